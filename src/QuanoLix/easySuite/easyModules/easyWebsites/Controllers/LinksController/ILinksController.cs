/*
 * Base controller for a panel of website links, holding the module context (currentModule,
 * mdiParent, status bar), cached lookup tables and printing state that derived controllers share.
 * Lookups by name or id fill their table from the data layer on first use and reuse it afterwards.
 * The one concrete data change is Add(categoryItemID, websiteID): it copies a website row into
 * websitesDataTable, writes a link record into currentDataTable through AddModuleItemCategoryItem,
 * then copies the new link id back onto the website row. Image, font, color and menu helpers read
 * preferences through currentModule and fall back to empty or default values when it is null.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite;

using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules.easyWebsites;

using QuanoLix.easySuite.Controllers.Logger;

using QuanoLix.easySuite.Controllers.CommonFunctions;

using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;


namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.LinksController
{
    #region ILinksController Class
    /// <summary>
    /// Most state is held in public fields that callers read and write directly, so nothing here
    /// checks them. Many virtual members have empty bodies or return a constant (false, 0, null or
    /// ""), so calling them on this class has no effect.
    /// </summary>
    public class ILinksController
    {//Class Starts
        #region MODULE NAME
        private const string MODULENAME = "ILinksController.cs";
        #endregion

        #region ENUMERATIONS
        /// <summary>
        /// The numeric values are explicit and not sequential, so any code that stores or compares
        /// a chart type as a number depends on these exact values.
        /// </summary>
        public enum ChartTypes
        {
            Website = 37,
            Websites = 38,
            CategoryItems = 9,
            Columns = 10,
            AvailableWebsites = 39,
            Ratings = 17,
            Keywords = 18,
            CategoryItemWebsitesChart = 40,
            KeywordWebsitesChart = 26,
            MyInventoryWebsite = 41,
            MyWishListWebsite = 42,
        }

        /// <summary>
        /// GetImageSizeType never returns None, and GetImageSize turns each other member into a
        /// square pixel size.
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
        #endregion ENUMERATIONS


        #region CONSTANTS

        /// <summary>
        /// Windows message number for a key press (0x0100).
        /// </summary>
        private const int WM_KEYDOWN = 256;

        #endregion CONSTANTS


        #region PUBLIC VARIABLES
        /// <summary>
        /// GetDefaultImage writes image load failures here instead of letting them propagate.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// Stays empty until InitializeVariables copies the value returned by GetProgramDirectory.
        /// </summary>
        public string programDirectory = "";

        public int spacerLeft = 0;

        public bool preProcessMessage = false;

        /// <summary>
        /// Holds data from the table
        /// </summary>
        public DataSet dataSet;

        public DataTable currentDataTable;

        public DataTable categoriesDataTable;
        public DataTable categoryItemsDataTable;
        public DataTable websitesDataTable;
        public DataTable websiteSizesDataTable;
        public DataTable ratingsDataTable;

        public DataRow currentDataRow;

        public MouseButtons currentMouseButton;

        /// <summary>
        /// setCursor changes this form's cursor and skips the change when it is null; MsgBox passes
        /// it as the owner of the message box.
        /// </summary>
        public Form mdiParent;

        /// <summary>
        /// When null, the font, color, directory and preference helpers return their empty
        /// defaults, and the undo and menu calls do nothing.
        /// </summary>
        public easyModule currentModule;
        public string currentEmbeddedImage;

        public int currentWebsiteID;
        /// <summary>
        /// GetImage passes this to GetDefaultImage as its fallback, and AddModuleItemCategoryItem
        /// stores it on each new link record.
        /// </summary>
        public int currentModuleID;
        public int currentModuleItemID;
        private string rowFilter;
        private string sort;

        /// <summary>
        /// EnableMenuItems_Tools_SystemTables compares currentModule.currentModeNumber with this
        /// value to decide whether the schema and data compare items are enabled.
        /// </summary>
        public int mode_Pro = 2;

        /// <summary>
        /// Action type numbers; AddToUndoRedoList passes whichever number it is given to the module
        /// unchanged.
        /// </summary>
        public int undoRedo_ActionIndex_Text = 0;
        public int undoRedo_ActionIndex_AddRow = 1;
        public int undoRedo_ActionIndex_DeleteRow = 3;
        public int undoRedo_ActionIndex_ClearRows = 6;

        /// <summary>
        /// setCursor(cursor, text) writes the text to this bar when the bar is not null.
        /// </summary>
        public SuiteStatusBar suiteStatusBar;

        //Printing
        public PageSetupDialog pageSetupDialog;
        public PrintPreviewDialog printPreviewDialog;
        public PrintDialog printDialog;
        public PrinterSettings printerSettings;

        /// <summary>
        /// Holds default widths of the columns
        /// </summary>
        public int[] defaultColumnWidths;

        /// <summary>
        /// Holds default max widths of the columns
        /// </summary>
        public int[] maximumColumnWidths;

        /// <summary>
        /// Holds Names of columns
        /// </summary>
        public string[] columnNames;

        /// <summary>
        /// Holds the indexes of read only columns.
        /// </summary>
        public int[] readOnlyColumnIndexes;

        //Printing    
        /// <summary>
        /// Holds all header rows of the columns for each page
        /// For ex Values(0,0) gets row 1 column 1 value, 
        /// Values(1,0) gets row 2 column 1 value
        /// Values(1,2) gets row 2 column 3 value
        /// </summary>
        public string[,] pageHeaderRows;

        public string largeFontSize;
        public string mediumLargeFontSize;
        public string mediumFontSize;
        public string smallFontSize;

        /// <summary>
        /// Holds info about how many columns have been printed for the table
        /// </summary>
        public int[] arrFirstColumnOfPage;

        /// <summary>
        /// Holds info about how many rows have been printed for the table
        /// </summary>
        public int[] arrFirstRowOfPage;

        public string fontName;

        /// <summary>
        /// Held as decimal; SetPrintFont converts sizes to float when it builds a Font.
        /// </summary>
        public decimal fontSize;
        public float topMargin;
        public float leftMargin;
        public float rightMargin;
        public string[,] arrPageHeaderRows;
        public int pageHeaderRowsCount = 0;
        public int firstColumnOfPage = 0;
        public int firstRowOfPage = 0;
        public int currentPageWide = 0;

        /// <summary>
        /// Multiplier for resizing fonts to a bigger size
        /// </summary>
        public double largeMultiplier = 1.50;

        /// <summary>
        /// Multiplier for resizing fonts to a bigger size
        /// </summary>
        public double mediumLargeMultiplier = 1.20;

        /// <summary>
        /// Multiplier for resizing fonts to a bigger size
        /// </summary>
        public double mediumMultiplier = 1.10;

        /// <summary>
        /// Multiplier for resizing fonts to a smaller size
        /// </summary>
        public double smallMultiplier = 0.75;

        /// <summary>
        /// Holds current height of the line used to calculate where to start the new line or first line of print
        /// </summary>
        public float currentLineHeight = 0;
        
        /// <summary>
        /// Holds starting page number for multiplge pages
        /// </summary>
        public int startPage = 0;

        /// <summary>
        /// Holds end page number up to which pages should be printed
        /// </summary>
        public int endPage = 0;
        
        /// <summary>
        /// Holds info about curret page for printing
        /// </summary>
        public int currentPage = 999;

        /// <summary>
        /// Holds curent lineHeight for Font being used for printing
        /// </summary>
        public float lineHeight = 0;
        
        /// <summary>
        /// Holds current Y position to start printing next line
        /// </summary>
        public float currentY = 0;
        
        /// <summary>
        /// Holds info about height of the page footer
        /// </summary>
        public float footerHeight = 0;

        /// <summary>
        /// Holds pageBottomYPosFinal value
        /// </summary>
        public float pageBottomYPos = 0;

        /// <summary>
        /// Holds Y initial position to start the print
        /// </summary>
        public float yPos = 0;
        
        /// <summary>
        /// Holds total number of lines per page info
        /// </summary>
        public float linesPerPage = 0;

        /// <summary>
        /// Holds total number of pages to print
        /// </summary>
        public int totalNumberOfPages = 0;

        /// <summary>
        /// Holds whether the current page is printed
        /// </summary>
        public bool printThisPage = true;

        public string firstPages = "";

        /// <summary>
        /// Holds Next Row value
        /// </summary>
        public int nextRow = 0;

        /// <summary>
        /// holds has more pages value
        /// </summary>
        public bool hasMorePages = false;

        /// <summary>
        /// The constructors copy this into charDelimiter once, so a later change here does not
        /// change charDelimiter.
        /// </summary>
        public string delimiter = ",";

        /// <summary>
        /// Separates the fields built by getUndoMetaData.
        /// </summary>
        public string undoRedoDelimiter = ";";

        /// <summary>
        /// Character form of delimiter, set by each constructor at the time it runs.
        /// </summary>
        public char[] charDelimiter;

        /// <summary>
        /// EnableMenuItems_File uses this flag to enable the Save item.
        /// </summary>
        private bool isDirty = false;

        /// <summary>
        /// When true, EnableMenuItems_Tools enables the extract RGB and get color value items.
        /// </summary>
        public bool isAPanelSelected = false;
        #endregion PUBLIC VARIABLES



        #region COLUMN NAME VARIABLES
        /// <summary>
        /// Names of the row id and row number columns; they are instance fields, so a derived
        /// controller can change them.
        /// </summary>
        public string COLUMNNAME_ROWID = "ROWID";
        public string COLUMNNAME_ROWNUMBER = "ROWNUMBER";
        #endregion COLUMN NAME VARIABLES


        #region XREF COLUMN NAME VARIABLES
        /// <summary>
        /// Parent and child sets of column names for a link record, each holding module id, item
        /// id, name, image file name and embedded image.
        /// </summary>
        public string COLUMNNAME_ASSOCIATIONID = "ASSOCIATIONID";

        public string COLUMNNAME_ASSOCIATIONPARENTMODULEID = "ASSOCIATIONPARENTMODULEID";
        public string COLUMNNAME_ASSOCIATIONPARENTMODULEITEMID = "ASSOCIATIONPARENTMODULEITEMID";
        public string COLUMNNAME_ASSOCIATIONPARENTMODULEITEMNAME = "ASSOCIATIONPARENTMODULEITEMNAME";
        public string COLUMNNAME_ASSOCIATIONPARENTMODULEITEMIMAGEFILENAME = "ASSOCIATIONPARENTMODULEITEMIMAGEFILENAME";
        public string COLUMNNAME_ASSOCIATIONPARENTMODULEITEMEMBEDDEDIMAGE = "ASSOCIATIONPARENTMODULEITEMEMBEDDEDIMAGE";

        public string COLUMNNAME_ASSOCIATIONCHILDMODULEID = "ASSOCIATIONCHILDMODULEID";
        public string COLUMNNAME_ASSOCIATIONCHILDMODULEITEMID = "ASSOCIATIONCHILDMODULEITEMID";
        public string COLUMNNAME_ASSOCIATIONCHILDMODULEITEMNAME = "ASSOCIATIONCHILDMODULEITEMNAME";
        public string COLUMNNAME_ASSOCIATIONCHILDMODULEITEMIMAGEFILENAME = "ASSOCIATIONCHILDMODULEITEMIMAGEFILENAME";
        public string COLUMNNAME_ASSOCIATIONCHILDMODULEITEMEMBEDDEDIMAGE = "ASSOCIATIONCHILDMODULEITEMEMBEDDEDIMAGE";

        public string COLUMNNAME_ASSOCIATIONLASTUPDATED = "ASSOCIATIONLASTUPDATED";
        public string COLUMNNAME_ASSOCIATIONISDELETED = "ASSOCIATIONTYPEISDELETED";
        #endregion XREF COLUMN NAME VARIABLES

        #region DEFAUL COLUMN NAME VARIABLES
        /// <summary>
        /// COLUMNNAME_ID and COLUMNNAME_LASTUPDATED hold the same text as COLUMNNAME_ASSOCIATIONID
        /// and COLUMNNAME_ASSOCIATIONLASTUPDATED.
        /// </summary>
        public string COLUMNNAME_ID = "ASSOCIATIONID";
        public string COLUMNNAME_NAME = "ASSOCIATIONNAME";
        public string COLUMNNAME_IMAGEFILENAME = "ASSOCIATIONIMAGEFILENAME";
        public string COLUMNNAME_EMBEDDEDIMAGE = "ASSOCIATIONEMBEDDEDIMAGE";
        private int currentID;
        public string COLUMNNAME_LASTUPDATED = "ASSOCIATIONLASTUPDATED";
        public string COLUMNNAME_ISDELETED = "ASSOCIATIONISDELETED";
        #endregion DEFAUL COLUMN NAME VARIABLES

        /// <summary>
        /// Plain accessor over the private currentID field, with no checks.
        /// </summary>
        public int CurrentID
        {
            get { return currentID; }
            set { currentID = value; }
        }

        private int currentParentID;


        public int CurrentParentID
        {
            get { return currentParentID; }
            set { currentParentID = value; }
        }

        private string currentParentDisplayName;


        public string CurrentParentDisplayName
        {
            get { return currentParentDisplayName; }
            set { currentParentDisplayName = value; }
        }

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

        private bool showDeleted;


        private DataView currentDataView;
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

        private Panel currentLinkPanel;

        /// <summary>
        /// Kept apart from CurrentSelectedLinkPanel; getDataFromPanel and
        /// getUndoDataForSelectedLink read the selected panel, not this one.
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


    

        #region PUBLIC PROPERTIES

        /// <summary>
        /// Wraps the public field currentModuleID, so setting either the field or this property
        /// changes the same value.
        /// </summary>
        public int CurrentModuleID
        {
            get { return currentModuleID; }
            set { currentModuleID = value; }
        }

        public int CurrentModuleItemID
        {
            get { return currentModuleItemID; }
            set { currentModuleItemID = value; }
        }

        public string RowFilter
        {
            get { return rowFilter; }
            set { rowFilter = value; }
        }

        public string Sort
        {
            get { return sort; }
            set { sort = value; }
        }

        /// <summary>
        /// Setting this does not rebuild charDelimiter, which keeps the delimiter the constructor
        /// found.
        /// </summary>
        protected string Delimiter
        {
            get { return delimiter; }
            set { delimiter = value; }
        }

        /// <summary>
        /// Public backing field, so a caller can bypass the property and assign the selected panel
        /// directly.
        /// </summary>
        public Panel currentSelectedLinkPanel;
        public Panel CurrentSelectedLinkPanel
        {
            get
            {
                return currentSelectedLinkPanel;
            }
            set
            {
                currentSelectedLinkPanel = value;
            }
        }  // End of CurrentSelectedLinkPanel property
        #endregion PUBLIC PROPERTIES


    

        #region CONSTRUCTORS
        /// <summary>
        /// Each constructor builds charDelimiter from the default "," before anything else, so
        /// charDelimiter is never null after construction.
        /// </summary>
        public ILinksController()
        {
            charDelimiter = delimiter.ToCharArray();
        }

        /// <summary>
        /// currentModuleID stays 0 with this constructor, so the default image fallback in GetImage
        /// finds no default and returns null.
        /// </summary>
        public ILinksController(easyModule currentmodule)
        {
            charDelimiter = delimiter.ToCharArray();
            currentModule = currentmodule;
        }        

        /// <summary>
        /// currentModule stays null with this constructor, so the preference, font, directory and
        /// menu helpers return defaults or do nothing until it is set.
        /// </summary>
        public ILinksController(int currentmoduleid)
        {
            charDelimiter = delimiter.ToCharArray();
            currentModuleID = currentmoduleid;
        }
        #endregion CONSTRUCTORS

        #region PASSTHROUGH METHODS
        /// <summary>
        /// EnableMenuItems_File reads the backing field, so a change here shows up in the Save item
        /// the next time the menus are refreshed.
        /// </summary>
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
        /// Empty body; calling it on this class adds no panel.
        /// </summary>
        public virtual void AddLinkPanel(int parentmoduleid, int parentmoduleitemid, int childmoduleid, int childmoduleitemid, string childname, string imagefilename, string embeddedimage)
        {

        }

        #endregion PASSTHROUGH METHODS

        #region HELPER METHODS
        /// <summary>
        /// Picks an image in this order: the embedded text if it is not "", otherwise the file if
        /// its name is not blank, otherwise the module default. For example, an embedded image of
        /// "" with the name "/img/a.png" loads the program directory followed by "/img/a.png".
        /// </summary>
        public virtual Image GetImage(string imageFileName, string embeddedImage)
        {
            Image currentImage = null;

            CommonFormFunctions oCmnFunctions;
            string imageFile;


            // An embedded image wins even when a file name is also given, and the file name is
            // then ignored.
            if (embeddedImage != "")
            {
                oCmnFunctions = new CommonFormFunctions();
                currentImage = oCmnFunctions.GetDecodedImage(embeddedImage);
                oCmnFunctions = null;
            }
            else
            {

                if (imageFileName.Trim() != "")
                {

                    imageFile = "";

                    // Only names that start with "/" get the program directory in front. Other
                    // names go to Image.FromFile as they are, so they resolve as absolute paths or
                    // relative to the process's current directory.
                    if (imageFileName.StartsWith("/"))
                    {
                        imageFile = GetProgramDirectory();
                    }
                    // A missing or unreadable file throws from Image.FromFile, and this method
                    // does not catch it, so the exception reaches the caller.
                    currentImage = Image.FromFile(imageFile + imageFileName);
                }
            }

            // Reached when decoding gave null or the file name was blank, and also covers a
            // default that is itself null.
            if (currentImage == null)
            {
                currentImage = GetDefaultImage(currentModuleID);
            }

            return currentImage;
        }

        /// <summary>
        /// Returns null for every moduleID except 13, and also when the module has no configured
        /// default, when the load fails, or when the path is not rooted at the program directory.
        /// </summary>
        public virtual Image GetDefaultImage(int moduleID)
        {

            Image currentImage = null;

            string imageFileName = "";

            switch (moduleID)
            {

                // Only this module id reads a default image name, and it reads it from
                // currentModule.moduleConfig_Module.DefaultImage.
                case 13:

                    if (currentModule != null)
                    {
                        if (currentModule.moduleConfig_Module != null)
                        {
                            imageFileName = currentModule.moduleConfig_Module.DefaultImage;
                        }
                    }

                    if (imageFileName != "")
                    {
                        string imageFile;

                        imageFile = "";
                        if (imageFileName.StartsWith("/"))
                        {
                            imageFile = GetProgramDirectory();
                        }
                        
                        // Turns slashes into backslashes and drops the first character. For
                        // example, "/images/x.png" becomes "\images\x.png" and then
                        // "images\x.png". Any further leading separator is removed by the check
                        // below, so a name like "//x.png" also ends as "x.png".
                        imageFileName = imageFileName.Replace("/", "\\").Substring(1);

                        if (imageFileName.StartsWith("/") || imageFileName.StartsWith("\\"))
                        {
                            imageFileName = imageFileName.Substring(1);
                        }
                        
                        try
                        {
                            // imageFile is only non-empty for names that started with "/" and a
                            // non-empty program directory, so any other name loads nothing and
                            // null is returned.
                            if (!string.IsNullOrEmpty(imageFile))
                            {
                                currentImage = Image.FromFile(imageFile + imageFileName);
                            }
                        }
                        catch (Exception oException)
                        {
                            // A failed load is logged with the full path and stack trace, and
                            // currentImage stays null.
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
        #endregion HELPER METHODS

        #region INITIALIZATIONS
        /// <summary>
        /// Caches the program directory in programDirectory; it reads currentModule, so it must run
        /// after the module is set to get a non-empty value.
        /// </summary>
        public virtual void InitializeVariables()
        {
            programDirectory = GetProgramDirectory();
        }

        /// <summary>
        /// Creates an empty table only when none is set, so an existing table and its rows are
        /// kept.
        /// </summary>
        public virtual void InitializeDataTable()
        {
            if (currentDataTable == null)
            {
                currentDataTable = new DataTable();
            }
        }

        /// <summary>
        /// Call InitializeDataTable first so currentDataTable is not null. A DataTable can belong
        /// to only one DataSet, so adding a table already held by another set throws.
        /// </summary>
        private void InitializeDataSet()
        {
            dataSet = new DataSet();
            dataSet.Tables.Add(currentDataTable);
        }
        #endregion INIZIALIZATIONS

        #region GET DATA BY SQL FUNCTIONS
        /// <summary>
        /// Lays out a link panel to the given control's width and returns the y position where the
        /// next panel can start. The width argument is not read; sizes come from control.Width. A
        /// child with one of the matched names but of another control type fails its cast and
        /// throws.
        /// </summary>
        public virtual int resizeLinkPanelControls(int width, Control control)
        {
            int spacing = 2;
            int bottomPosition = 0;

            Label label = null;
            Panel panel = null;
            LinkLabel linkLabel = null;

            int top = 0;

            // Leaves five spacings (10 pixels) of slack. For example, a control 201 wide gives
            // panelWidth 191.
            int panelWidth = control.Width - spacing * 5;
            foreach (Control childControl in control.Controls)
            {
                switch (childControl.Name)
                {
                    case "labelType":
                        label = (Label)childControl;
                        // A property is written only when its value differs, so controls already
                        // at the right size or position are left as they are.
                        if (childControl.Width != panelWidth)
                        {
                            childControl.Width = panelWidth;
                            childControl.Left = spacing;
                        }
                        break;

                    case "panelDesignImage":
                        panel = (Panel)childControl;
                        // The image panel is a square half of panelWidth. Convert.ToInt32 rounds
                        // halves to even, so 191 * 0.50 = 95.5 gives 96, while 189 * 0.50 = 94.5
                        // gives 94.
                        Size newSizeImage = new Size(Convert.ToInt32(panelWidth * 0.50), Convert.ToInt32(panelWidth * 0.50));
                        if (childControl.Size != newSizeImage)
                        {
                            childControl.Size = newSizeImage;
                            // Centers the image panel in the control. With a control 201 wide and
                            // an image 96 wide, Left = (201 - 96) / 2 = 52, since integer division
                            // drops the half.
                            childControl.Left = (control.Width - childControl.Width) / 2;
                        }

                        foreach (Control panelDesignImageControl in childControl.Controls)
                        {
                            if (panelDesignImageControl.Name ==  "pictureBoxDesignImage")
                            {
                                if (panelDesignImageControl.Size != newSizeImage)
                                {
                                    panelDesignImageControl.Size = newSizeImage;
                                    // Centers the picture box inside the image panel; since both
                                    // get the same size, Left becomes 0.
                                    panelDesignImageControl.Left = (childControl.Width - panelDesignImageControl.Width) / 2;
                                }
                            }
                        }
                        break;

                    case "linkLabelTitle":
                        linkLabel = (LinkLabel)childControl;
                        if (childControl.Width != panelWidth)
                        {
                            childControl.Width = panelWidth;
                            childControl.Left = spacing;
                        }
                        break;
                }
            }

            // Stacks the title two pixels below the image panel, for example a panel at Top 20
            // with Height 96 puts the title at Top 118. Without both controls the title keeps its
            // position.
            if (linkLabel != null && panel != null)
            {
                top = panel.Top + panel.Height + spacing;
                if (linkLabel.Top != top)
                {
                    linkLabel.Top = top;
                }
            }

            // Grows or shrinks the control to end two pixels below the title. With no title the
            // height is left as it is.
            if (control != null && linkLabel != null)
            {
                if (control.Height != linkLabel.Top + linkLabel.Height + spacing)
                {
                    control.Height = linkLabel.Top + linkLabel.Height + spacing;
                }
            }

            // Adds one more spacing under the control. For example, Top 10 and Height 150 return
            // 162.
            bottomPosition = control.Top + control.Height + spacing;

            return bottomPosition;


        }

        #endregion GET DATA BY SQL FUNCTIONS

        #region EVENT TRIGGERS

        /// <summary>
        /// Drops the entry when there is no module; otherwise the module receives the three values
        /// as given.
        /// </summary>
        public void AddToUndoRedoList(int actionTypeNumber, string undoData, string redoData)
        {
            if (currentModule != null)
            {
                currentModule.AddToUndoRedoList(actionTypeNumber, undoData, redoData);
            }
        }

        public virtual string getUndoMetaData()
        {
            // With the default ";" delimiter this returns "1;Associations;0;", including the
            // trailing delimiter.
            string undoMetaData = "1" + undoRedoDelimiter + "Associations" + undoRedoDelimiter + "0" + undoRedoDelimiter;
            return undoMetaData;
        }

        /// <summary>
        /// Returns "" when no link panel is selected; otherwise it returns the same text as
        /// getDataFromPanel.
        /// </summary>
        public virtual string getUndoDataForSelectedLink()
        {
            string undoData = "";

            
            if (CurrentSelectedLinkPanel != null)
            {
                undoData = getDataFromPanel(CurrentSelectedLinkPanel);
            }
            

            return undoData;
        }

        /// <summary>
        /// Shortcut that reads the currently selected link panel.
        /// </summary>
        public string getDataFromPanel()
        {
            return getDataFromPanel(CurrentSelectedLinkPanel);
        }

        /// <summary>
        /// The link data is whatever the panel's Tag holds, turned into text; returns "" when the
        /// panel or its Tag is null.
        /// </summary>
        public string getDataFromPanel(Panel panel)
        {
            string returnValue = "";
            
            if (panel != null)
            {
                if (panel.Tag != null)
                {
                    returnValue = panel.Tag.ToString();
                }
            }

            return returnValue;
        }
        #endregion EVENT TRIGGERS

        #region HELPER FUNCTIONS
        /// <summary>
        /// Makes a new CommonFormFunctions for each call and shows the box with mdiParent as its
        /// owner.
        /// </summary>
        public void MsgBox(string message, string caption, MessageBoxButtons buttons)
        {
            CommonFormFunctions cff = new CommonFormFunctions();
            cff.MsgBox(mdiParent, message, caption, buttons);
            cff = null;
        }

        /// <summary>
        /// Returns null when there is no module, no system preference, or an editable font size of
        /// 0 or less, so callers must handle a null font.
        /// </summary>
        public System.Drawing.Font GetEditableFont()
        {
            System.Drawing.Font currentFont = null;
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions cff = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    if (currentModule.systemPreference.EditableFontSize > 0)
                    {
                        // The preference size goes through decimal to float, and the style text is
                        // mapped by CommonFormatFunctions, not by the CFontStyle method of this
                        // class.
                        currentFont = new System.Drawing.Font(currentModule.systemPreference.EditableFontName, (float)Convert.ToDecimal(currentModule.systemPreference.EditableFontSize), cff.CFontStyle(currentModule.systemPreference.EditableFontStyle));
                    }
                }
            }
            cff = null;

            return currentFont;
        }

        /// <summary>
        /// Same rules as GetEditableFont, using the uneditable name, size and style; it also
        /// returns null when any of them is missing.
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

        public System.Drawing.Color GetEditableFontColor()
        {
            // new Color() is Color.Empty, which is returned when there is no module or no system
            // preference.
            System.Drawing.Color currentColor = new System.Drawing.Color();
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions cff = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    currentColor = cff.CFontColor(currentModule.systemPreference.EditableFontColor);
                }
            }
            cff = null;

            return currentColor;
        }

        public System.Drawing.Color GetUneditableFontColor()
        {
            System.Drawing.Color currentColor = new System.Drawing.Color();
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions cff = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    currentColor = cff.CFontColor(currentModule.systemPreference.UneditableFontColor);
                }
            }
            cff = null;

            return currentColor;
        }
        #endregion HELPER FUNCTIONS

        #region TOOLBAR, MENU CONTROLS


        /// <summary>
        /// Refreshes the File, Edit and Tools menus in that order; each part returns early without
        /// a module.
        /// </summary>
        public virtual void EnableMenuItems()
        {
            EnableMenuItems_File();
            EnableMenuItems_Edit();
            EnableMenuItems_Tools();
        }


        public virtual void EnableMenuItems_File()
        {
            bool newEnabled = true;
            // Save is the only File item that follows state; the other File flags are fixed here.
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

                // The nine flags are passed by position, so their order must match the parameter
                // order of the module's method.
                currentModule.EnableMenuItems_File(newEnabled, saveEnabled, importEnabled, exportEnabled, printEnabled, printPreviewEnabled, pageSetupEnabled, lockEnabled, moduleinfoEnabled);
            }
        }


        public virtual void EnableMenuItems_Edit()
        {

            // Every Edit flag is fixed: find and clear1key are off and all others are on, whatever
            // the current state.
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

        public virtual void EnableMenuItems_Tools()
        {
            // Runs first and calls the three-flag overload of the module's EnableMenuItems_Tools,
            // before the fourteen-flag call at the end of this method.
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
            bool mergeWebsites = false;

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
                currentModule.EnableMenuItems_Tools(circularEnabled, keepInFlowEnabled, createColors, createColorsLab, extractRGBEnabled, getColorValueEnabled, fabricYardage, yardage, recalculate, makeNew, createEstimates, recreateManepower, calculate, mergeWebsites);
            }
        }


        public virtual void EnableMenuItems_Tools_SystemTables()
        {
            bool compareSchemaToDatabaseEnabled = false;
            bool compareConfigSchemaToDatabaseEnabled = false;
            bool compareDataEnabled = false;

            if (currentModule != null)
            {
                // The compare items are on only in the mode equal to mode_Pro (2) and off in every
                // other mode.
                if (currentModule.currentModeNumber == mode_Pro)
                {
                    compareSchemaToDatabaseEnabled = true;
                    compareConfigSchemaToDatabaseEnabled = true;
                    compareDataEnabled = true;
                }
                currentModule.EnableMenuItems_Tools(compareSchemaToDatabaseEnabled, compareConfigSchemaToDatabaseEnabled, compareDataEnabled);
            }
        }
        #endregion TOOLBAR MENU CONTROLS

        #region ADD, EDIT, DELETE
        /// <summary>
        /// Tries Convert.ToInt32 and reports whether it threw. "42" and " 42 " give true; "12.5",
        /// "abc" and "3000000000" give false. A null string converts to 0, so null gives true.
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
        /// Returns false without saving anything.
        /// </summary>
        public virtual bool Save(DataTable datatable)
        {
            return false;
        }

        /// <summary>
        /// Adds the website row to websitesDataTable and links the website to the category item
        /// </summary>
        public virtual bool Add(int categoryItemID, int websiteID)
        {
            // Stays false unless both the website row and the link record are added.
            bool Success = false;           
            Websites oWebsites = new Websites();
            // Looks the website up by id in the shared data, not in websitesDataTable. If it is
            // not found, nothing is added and the method returns false.
            DataRow websiteDataRow = oWebsites.Find(websiteID);

            if (websiteDataRow != null)
            {
                if (websitesDataTable != null)
                {
                    // The new row takes websitesDataTable's schema; name, description and image
                    // fields are copied from the found website as text.
                    DataRow row = websitesDataTable.NewRow();
                    row[oWebsites.FIELD_WEBSITEID] = websiteID;
                    row[oWebsites.FIELD_WEBSITENAME] = websiteDataRow[oWebsites.FIELD_WEBSITENAME].ToString();
                    row[oWebsites.FIELD_WEBSITEDESCRIPTION] = websiteDataRow[oWebsites.FIELD_WEBSITEDESCRIPTION].ToString();
                    row[oWebsites.FIELD_WEBSITERATINGID] = 0;
                    // The rating defaults to 0 and is replaced only when the source value is not
                    // empty; a value that is not a whole number makes Convert.ToInt32 throw.
                    if (!String.IsNullOrEmpty(websiteDataRow[oWebsites.FIELD_WEBSITERATINGID].ToString())) row[oWebsites.FIELD_WEBSITERATINGID] = Convert.ToInt32(websiteDataRow[oWebsites.FIELD_WEBSITERATINGID].ToString());
                    row[oWebsites.FIELD_WEBSITEIMAGEFILENAME] = websiteDataRow[oWebsites.FIELD_WEBSITEIMAGEFILENAME].ToString();
                    row[oWebsites.FIELD_WEBSITEEMBEDDEDIMAGE] = websiteDataRow[oWebsites.FIELD_WEBSITEEMBEDDEDIMAGE].ToString();
                    // The copy is always marked not deleted and tied to the given category item,
                    // whatever the source row held.
                    row[oWebsites.FIELD_WEBSITEISDELETED] = false;
                    row[oWebsites.FIELD_CATEGORYITEMID] = categoryItemID;
                    // Set to "0" here and overwritten below once the link record exists; if
                    // linking fails the row keeps "0".
                    row[oWebsites.FIELD_MODULEITEMCATEGORYITEMID] = "0";
                    websitesDataTable.Rows.Add(row);
                    Success = true;
                }
                if (Success)
                {
                    // The link is added only after the website row is in websitesDataTable. If
                    // websitesDataTable is null, no row is added, Success stays false, and no link
                    // is written.
                    Success = AddModuleItemCategoryItem(categoryItemID, websiteID);
                    if (Success)
                    {
                        // Takes the last row of currentDataTable as the new link record and reads
                        // its first column as the link id.
                        DataRow currentRow = currentDataTable.Rows[currentDataTable.Rows.Count - 1];
                        int moduleItemCategoryItemID = Convert.ToInt32(currentRow[0].ToString());
                        // The website row added above is assumed to still be the last row of
                        // websitesDataTable, so nothing may add to that table between the two
                        // steps. The id is stored back as text so the website row can later name
                        // its link record.
                        DataRow websiteRow = websitesDataTable.Rows[websitesDataTable.Rows.Count - 1];
                        websiteRow[oWebsites.FIELD_MODULEITEMCATEGORYITEMID] = moduleItemCategoryItemID.ToString();
                    }
                }
            }

            return Success;
        }

        /// <summary>
        /// This and the following Add overloads return false without adding anything.
        /// </summary>
        public virtual bool Add(string name, string description, string imageFileName, string embeddedImage)
        {
            return false;
        }

        public virtual bool Add(int categoryID, string name, string description, int parentID, string imageFileName, string embeddedImage)
        {
            return false;
        }

        public virtual bool Add(DataTable dataTable, string name, string description, int ratingID, string imageFileName, string embeddedImage)
        {
            return false;
        }

        public virtual bool Add(DataTable dataTable, int websiteID, decimal amount, int websiteSizeid, int ratingid, string description)
        {
            return false;
        }

        /// <summary>
        /// Passes currentDataTable and currentModuleID along with the two ids, so both must be set
        /// before the call; the result is whatever ModuleItemCategoryItems.Add returns.
        /// </summary>
        public virtual bool AddModuleItemCategoryItem(int categoryItemID, int websiteID)
        {
            bool Success = false;
            ModuleItemCategoryItems oModuleItemCategoryItems = new ModuleItemCategoryItems();
            Success = oModuleItemCategoryItems.Add(currentDataTable, categoryItemID, currentModuleID, websiteID); 
            oModuleItemCategoryItems = null;
            return Success;
        }

        /// <summary>
        /// This and the other Edit overloads return false without changing data.
        /// </summary>
        public virtual bool Edit(int id, string name, string description, string imageFileName, string embeddedImage)
        {
            return false;
        }

        public virtual bool Edit(int id, string name, int ratingID, string imageFileName, string embeddedImage, string description)
        {
            return false;
        }

        public virtual bool Edit(int categoryItemID, int categoryID, string name, string description, int parentID, string imageFileName, string embeddedImage)
        {
            return false;
        }

        public virtual bool Edit(DataTable dataTable, int id, int websiteID, decimal amount, int websiteSizeid, int ratingid, string description)
        {
            
            return false;
        }

        /// <summary>
        /// Each Delete overload returns false without removing anything.
        /// </summary>
        public virtual bool Delete()
        {
            return false;
        }

        public virtual bool Delete(DataTable dataTable, int websiteID)
        {
            return false;
        }

        public virtual bool Delete(int websiteID)
        {
            return false;
        }

        public virtual bool Delete(int categoryItemID,int websiteID)
        {
            return false;
        }
        #endregion ADD, EDIT, DELETE

        #region BATCH PROCESS FUNCTIONS

        /// <summary>
        /// Returns "" here for any link name.
        /// </summary>
        public virtual string GetDeleteMessage(string linkName)
        {
            return "";
        }        
        #endregion BATCH PROCESS FUNCTIONS

        #region SET CURSOR FUNCTION
        /// <summary>
        /// Does nothing when there is no parent form.
        /// </summary>
        public void setCursor(Cursor cursor)
        {
            if (mdiParent != null)
            {
                mdiParent.Cursor = cursor;
            }
        }

        /// <summary>
        /// Sets the cursor and the status text independently, so either part still happens when the
        /// other target is null.
        /// </summary>
        public void setCursor(Cursor cursor, string currentProcessText)
        {
            if (mdiParent != null)
            {   
                mdiParent.Cursor = cursor;
            }

            if (suiteStatusBar != null)
            {
                suiteStatusBar.UpdateCurrentProcessPanel(currentProcessText);
            }
        }
        #endregion SET CURSOR FUNCTION

        #region SYSTEM FUNCTIONS
        /// <summary>
        /// Returns "" when there is no module or no system configuration. The value is joined to
        /// image names with plain string concatenation, so no separator is added between them.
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
        #endregion SYSTEM FUNCTIONS

        #region GET ITEM FUNCTIONS
        /// <summary>
        /// Returns 0 when the website is not found.
        /// </summary>
        public int GetWebsiteID(string websiteName)
        {
            int websiteID = 0;
       
            Websites oWebsites = new Websites();
            // The websites table is loaded only when null and then kept, so later lookups search
            // the cached rows and do not see later changes in the data store.
            if (websitesDataTable == null)
            {
                websitesDataTable = oWebsites.Load();
            }
            DataRow websiteRow = oWebsites.Find(websitesDataTable, websiteName);
            if (websiteRow != null)
            {
                websiteID = Convert.ToInt32(websiteRow[oWebsites.FIELD_WEBSITEID].ToString());
            }
            oWebsites = null;

            return websiteID;
        }

        /// <summary>
        /// Looks up by id in the same cached table and returns "" when no row matches.
        /// </summary>
        public string GetWebsiteName(int websiteID)
        {
            string websiteName = "";
       
            Websites oWebsites = new Websites();
            if (websitesDataTable == null)
            {
                websitesDataTable = oWebsites.Load();
            }
            DataRow websiteRow = oWebsites.Find(websitesDataTable, websiteID);
            if (websiteRow != null)
            {
                websiteName = websiteRow[oWebsites.FIELD_WEBSITENAME].ToString();
            }
            
            oWebsites = null;

            return websiteName;
        }

        /// <summary>
        /// Loads all categories once and returns 0 when the name is not found.
        /// </summary>
        public int GetCategoryID(string categoryName)
        {
            int categoryID = 0;
      
            Categories oCategories = new Categories();
            if (categoriesDataTable == null)
            {
                categoriesDataTable = oCategories.Load();
            }
            DataRow categoryRow = oCategories.Find(categoriesDataTable, categoryName);
            if (categoryRow != null)
            {
                categoryID = Convert.ToInt32(categoryRow[oCategories.FIELD_CATEGORYID].ToString());
            }
            oCategories = null;

            return categoryID;
        }

        public int GetCategoryItemID(int categoryID, string categoryItemName)
        {
            int categoryItemID = 0;
       
            CategoryItems oCategoryItems = new CategoryItems();
            // Loaded only when null, so the table holds the items of whichever categoryID was
            // asked for first; a later call with another categoryID searches that same table.
            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = oCategoryItems.LoadByCategory(categoryID);
            }
            DataRow categoryItemRow = oCategoryItems.Find(categoryItemsDataTable, categoryItemName);
            if (categoryItemRow != null)
            {
                categoryItemID = Convert.ToInt32(categoryItemRow[oCategoryItems.FIELD_CATEGORYITEMID].ToString());
            }
            oCategoryItems = null;

            return categoryItemID;
        }

        /// <summary>
        /// Shares the category items cache with GetCategoryItemID and returns "" when the id is not
        /// found.
        /// </summary>
        public string GetCategoryItemName(int categoryID, int categoryItemID)
        {
            string categoryItemName = "";
            CategoryItems oCategoryItems = new CategoryItems();
            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = oCategoryItems.LoadByCategory(categoryID);
            }
            DataRow categoryItemRow = oCategoryItems.Find(categoryItemsDataTable, categoryItemID);
            if (categoryItemRow != null)
            {
                categoryItemName = categoryItemRow[oCategoryItems.FIELD_CATEGORYITEMNAME].ToString();
            }
            oCategoryItems = null;

            return categoryItemName;
        }

        public int GetWebsiteSizeID(string websiteSizeName)
        {
            int websiteSizeID = 0;
            // Website sizes are kept as items of the category named "WEBSITESIZES". Returns 0 if
            // the category or the item is missing.
            int categoryID = GetCategoryID("WEBSITESIZES");
            websiteSizeID = GetCategoryItemID(categoryID, websiteSizeName);

            return websiteSizeID;
        }

        /// <summary>
        /// Loads ratings once into ratingsDataTable and returns 0 for an unknown name.
        /// </summary>
        public int GetRatingID(string ratingName)
        {
            int ratingID = 0;
         
            Ratings oRatings = new Ratings();
            if (ratingsDataTable == null)
            {
                ratingsDataTable = oRatings.Load();
            }
            DataRow ratingRow = oRatings.Find(ratingsDataTable, ratingName);
            if (ratingRow != null)
            {
                ratingID = Convert.ToInt32(ratingRow[oRatings.FIELD_RATINGID].ToString());
            }
            oRatings = null;

            return ratingID;

        }
        #endregion GET ITEM FUNCTIONS
        #region PRINT PAGE

        /// <summary>
        /// This method and the following printing methods have empty bodies here, so calling them
        /// on this class draws nothing and changes no printing state.
        /// </summary>
        public virtual void InitializePrinting(PrintPageEventArgs e)
        {
        }

        public virtual void WriteFirstPageHeader(PrintPageEventArgs e)
        {
        }


        public virtual void WriteHeader(string embeddedImageText, Image currentImage, PrintPageEventArgs e)
        {
        }

        public virtual void WriteEmbeddedImage(string embeddedImageText, Image currentimage, PrintPageEventArgs e)
        {

        }

        public virtual void WriteEmbeddedImage(string embeddedImageText, PrintPageEventArgs e)
        {

        }

        public virtual void WriteEmbeddedImage(string embeddedImageText, Rectangle rectangle, PrintPageEventArgs e)
        {

        }

        public virtual void WriteImage(Image image, Rectangle rectangle, PrintPageEventArgs e)
        {

        }

        public virtual void WriteImage(PrintPageEventArgs e)
        {
        }

        public virtual void WriteColumnHeadingRow(bool printSourceMatchHeading, GridColumnStylesCollection gridColumnStyles, PrintPageEventArgs e)
        {
        }

        public virtual void WriteMultiColumnHeadingRow(GridColumnStylesCollection gridColumnStyles, PrintPageEventArgs e)
        {
        }

        public virtual void WriteTextLine(string text, string fontName,
            decimal fontSize, FontStyle fontStyle, StringFormat stringFormat, PrintPageEventArgs e)
        {
        }

        public virtual void WriteTextLine(string text, string fontName,
            decimal fontSize, FontStyle fontStyle, StringFormat stringFormat, PrintPageEventArgs e, System.Drawing.Rectangle rect, int pageWidth, SizeF layoutArea)
        {

        }


        public virtual void WriteDropDownColumn(int numberValue, string mappingName, Font font, Rectangle rectangle, System.Drawing.Brush foreBrush, StringFormat stringFormat, PrintPageEventArgs e)
        {
        }

        public virtual void WriteTextColumn(string text, Font font, Rectangle rectangle, System.Drawing.Brush foreBrush, StringFormat stringFormat, PrintPageEventArgs e)
        {
        }

        public virtual void WriteColorColumn(System.Drawing.Brush brush, Pen pen, System.Drawing.Rectangle rectangle, PrintPageEventArgs e)
        {
        }

        public virtual void WriteColorColumn(System.Drawing.Brush[] brush, Pen pen, System.Drawing.Rectangle rectangle, PrintPageEventArgs e)
        {
        }

        public virtual void WriteCheckBoxColumn(string text, Font font, Rectangle rectangle, System.Drawing.Brush foreBrush, StringFormat stringFormat, PrintPageEventArgs e)
        {
        }

        public virtual void WriteBorderColumn(System.Drawing.Rectangle rectangle, Pen pen, PrintPageEventArgs e)
        {
        }

        public virtual void WriteAbovelineColumn(System.Drawing.Rectangle rectangle, Pen pen, PrintPageEventArgs e)
        {
        }

        public virtual void WriteUnderlineColumn(System.Drawing.Rectangle rectangle, Pen pen, PrintPageEventArgs e)
        {
        }

        public virtual void WriteLeftBorderColumn(System.Drawing.Rectangle rectangle, Pen pen,
            PrintPageEventArgs e)
        {
        }

        public virtual void WriteRightBorderColumn(System.Drawing.Rectangle rectangle, Pen pen,
            PrintPageEventArgs e)
        {
        }

        public virtual void WriteBox(System.Drawing.Rectangle rectangle, Pen pen, PrintPageEventArgs e)
        {
        }

        public virtual void WriteFooter(int pageNumber, PrintPageEventArgs e)
        {
        }

        /// <summary>
        /// Uses the regular style.
        /// </summary>
        public virtual Font SetPrintFont(string fontname, decimal fontsize)
        {
            return SetPrintFont(fontname, fontsize, FontStyle.Regular);
        }

        /// <summary>
        /// The decimal size is converted to float, for example 10.5m becomes 10.5f.
        /// </summary>
        public virtual Font SetPrintFont(string fontname, decimal fontsize, FontStyle fontstyle)
        {
            return new Font(fontname, Convert.ToSingle(fontsize), fontstyle);
        }

        public virtual void SetFirstPages()
        {
        }

        public virtual void SetColumns(DataView dataView, GridColumnStylesCollection gridColumnStyles, ChartTypes currentChartType, Graphics graphics)
        {
        }

        public void AddTableStyle()
        {
        }

        /// <summary>
        /// Returns 0 here, and InitializeFirstColumnOfPages below returns null, so callers on this
        /// class get no columns.
        /// </summary>
        public virtual int GetNumberOfPrintableColumns(GridColumnStylesCollection gridColumnStyles)
        {
            return 0;
        }

        public virtual int[] InitializeFirstColumnOfPages(GridColumnStylesCollection gridColumnStyles)
        {

            return null;
        }



        public virtual int GetMaxColumnTextWidth(int columnIndex, GridColumnStylesCollection gridColumnStyles, ChartTypes currentChartType, DataView dataView, Graphics graphics)
        {
            return 0;
        }


        public virtual void SetCurrentY()
        {

        }


        public virtual void IncrementCurrentY()
        {
        }

        public virtual void IncrementCurrentY(int panelHeight)
        {
        }

        /// <summary>
        /// Compares the text with the enum names "Bold", "Italic", "Regular", "Strikeout" and
        /// "Underline", case-sensitive. Anything else, including "bold", null or a combined value
        /// such as "Bold, Italic", gives Regular.
        /// </summary>
        public virtual System.Drawing.FontStyle CFontStyle(string fontStyleText)
        {
            System.Drawing.FontStyle fontStyleValue = System.Drawing.FontStyle.Regular;

            if (fontStyleText == System.Convert.ToString(System.Drawing.FontStyle.Bold))
            {
                fontStyleValue = System.Drawing.FontStyle.Bold;
            }

            if (fontStyleText == System.Convert.ToString(System.Drawing.FontStyle.Italic))
            {
                fontStyleValue = System.Drawing.FontStyle.Italic;
            }

            if (fontStyleText == System.Convert.ToString(System.Drawing.FontStyle.Regular))
            {
                fontStyleValue = System.Drawing.FontStyle.Regular;
            }

            if (fontStyleText == System.Convert.ToString(System.Drawing.FontStyle.Strikeout))
            {
                fontStyleValue = System.Drawing.FontStyle.Strikeout;
            }

            if (fontStyleText == System.Convert.ToString(System.Drawing.FontStyle.Underline))
            {
                fontStyleValue = System.Drawing.FontStyle.Underline;
            }

            return fontStyleValue;
        }

        /// <summary>
        /// Returns null here; GetImage does not call it and decodes through CommonFormFunctions
        /// instead.
        /// </summary>
        public virtual Image GetDecodedImage(string resource)
        {
            return null;
        }

        public virtual void PrintHeaderInfo(
            GridColumnStylesCollection gridColumnStyles,
            string embeddedImage,
            Image currentImage,
            object sender,
            PrintPageEventArgs e)
        {
          
        }

        /// <summary>
        /// Returns "" when there is no module or no system preference.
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
        /// Returns 0 when there is no module or no system preference; otherwise the preference
        /// value goes through Convert.ToDecimal.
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
        /// Returns the margins text exactly as stored, or "" when there is no module or no system
        /// preference.
        /// </summary>
        public string GetDefaultMargins()
        {
            string margins = "";

            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    margins = currentModule.systemPreference.Margins;
                }
            }

            return margins;
        }

        /// <summary>
        /// Reads the module preference without regard to case, so "large" gives Large. A missing
        /// module, a missing preference, an empty value or an unknown value all give Medium.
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
        /// Maps the size type to a square: XSmall 32, Small 48, Medium 64, Large 128, XLarge 256
        /// pixels. For example, the preference "xlarge" gives 256 x 256.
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
                // Covers None, which GetImageSizeType never returns, so the default size is in
                // practice the same as Medium.
                default:
                    imageSize = new Size(64, 64);
                    break;

            }

            return imageSize;
        }
        #endregion PRINT PAGE

    }  // End of Controller Class
    #endregion ILinksController Class
}
