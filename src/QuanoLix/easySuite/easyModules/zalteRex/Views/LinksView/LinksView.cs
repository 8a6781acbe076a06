/*
 * Shows the projects linked to one category item as a column of image-and-name tiles, and prints
 * those tiles as a grid across pages. The first class loads project rows into a DataTable and
 * filters them by parent id and deleted flags into a DataView sorted by name. It builds one
 * centred tile per row, and after add, delete or save it either takes the controller's table or
 * drops its own before rebuilding. It also fills a seven-row page header grid. The print class
 * reads that view's CurrentDataView on each PrintPage event, copies layout metrics from its print
 * controller and prints rows of tiles until the page bottom. It keeps startRowIndex and
 * currentPage between events so the next page resumes at the next row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Printing;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.LinksController;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditItemView;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.LinksView
{
    /// <summary>
    /// Tile view for the projects linked to the category item in CurrentParentID. Setting dataTable
    /// to null makes the next LoadProjects read the table from the store again, while a non-null,
    /// named table is reused as it stands.
    /// </summary>
    public class CategoryItemProjectsLinksView : ILinksView
    {
    #region Local Variables
        const string MODULENAME = "CategoryItemProjectsLinksView.cs";
    #endregion Local Variables

    #region Properties
        /// <summary>
        /// Returns the current link panel's text run through the display formatter, or an empty
        /// string when no panel is current; SetStatusBar shows this value.
        /// </summary>
        public string CurrentAssociationName
        {
            get
            {
                string retVal = "";
                if (this.CurrentLinkPanel != null)
                {
                    QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions cff = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions() ;
                    retVal = cff.FormatStringForDisplay(this.CurrentLinkPanel.Text) ;
                    cff = null;
                }
                return retVal;
            }
        }
    #endregion Properties

    #region Constructor
        /// <summary>
        /// Components and fields are set before the controller is built with the same status bar
        /// and module, and InitializeLinksView runs after that.
        /// </summary>
        public CategoryItemProjectsLinksView(SuiteStatusBar suitestatusbar, QuanoLix.easySuite.easyModules.easyModule currentmodule)
        {
            InitializeComponent();

            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;
            this.linksController = new CategoryItemProjectsLinksController(suitestatusbar, currentmodule);

            InitializeLinksView();  
            InitializeToolTip();
        }
    #endregion Constructor

    #region Load
        /// <summary>
        /// Controller variables are initialized before the first Reload. The right dock lasts only
        /// until resizeLinksView switches to manual placement.
        /// </summary>
        public override void Load() 
        {
            if (this.linksController != null)
            {
                this.linksController.InitializeVariables();
            }

            this.Dock = DockStyle.Right;
            
            Reload();
        }
    #endregion Load

  #region Reload
        /// <summary>
        /// The wait cursor and status text surround the whole rebuild. Clearing the panel first
        /// keeps tiles from an earlier load from staying next to the new ones.
        /// </summary>
        public override void Reload()
        {
            this.setCursor(Cursors.WaitCursor, "Loading projects ... ");
            this.ClearPanel();
            LoadProjects();
            SetStatusBar();
            EnableMenuItems();
            this.setCursor(Cursors.Default, "");
        }
    #endregion Reload

    #region LoadProjects
        /// <summary>
        /// The table is read from the store only when it is null or has an empty TableName. A table
        /// handed over by the controller after Add or Delete is kept, so the tiles show changes
        /// that are not yet saved.
        /// </summary>
        public void LoadProjects()
        {
            Projects projects = new Projects() ;
            bool loadDataTable = false;
            if (this.dataTable == null)
            {
                loadDataTable = true;
            }
            else
            {
                if (this.dataTable.TableName == "")
                {
                    loadDataTable = true;
                }
            }
            if (loadDataTable)
            {
                this.dataTable = projects.Load() ;
            }         

            // With ShowDeleted off, the filter lets a row through unless both the project flag and
            // the link flag are true, because the two tests are joined by OR. The loop below then
            // drops rows where either flag is true. For example, a deleted project on a live link
            // passes the filter but is skipped at the per-row check.
            if (this.ShowDeleted)
            {
                this.RowFilter = "";
            }
            else
            {
                this.RowFilter = "(Convert(" + projects.FIELD_PROJECTISDELETED + ", System.Boolean) = false OR Convert(" + projects.FIELD_MODULEITEMCATEGORYITEMISDELETED + ", System.Boolean) = false) AND ";
            }
            // The parent clause is always appended. With ShowDeleted on, it is the whole filter:
            // for parent id 5 the filter is the id column converted to Int32 compared with 5.
            this.RowFilter = this.RowFilter + "Convert(" + projects.FIELD_CATEGORYITEMID + ", System.Int32) = " + this.CurrentParentID;

            // Sorting by project name ascending sets the order of both the tiles and the printed
            // grid, since the print view reads CurrentDataView.
            this.Sort = projects.FIELD_PROJECTNAME + " ASC";
            // CurrentRows leaves out rows marked deleted in the table, so a link removed through
            // the table disappears before Save.
            this.CurrentDataView = new DataView(this.dataTable, this.RowFilter, this.Sort, DataViewRowState.CurrentRows);

            // Tiles are stacked downward with a 2 pixel gap. Each tile is centred in the view
            // width less 32: a 300 wide view and a 200 wide tile give x = (300 - 200 - 32) / 2 =
            // 34.
            int nextTop = 0;
            int spacer = 2;
            int widthAdjustment = 32;
            if (this.CurrentDataView != null)
            {
                QuanoLix.easySuite.Controllers.CommonFunctions.CommonConvertFunctions cfcnf = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonConvertFunctions();
                foreach (DataRowView sr in this.CurrentDataView)
                {
                    DataRow dr = sr.Row;
                    bool skipRow = false;
                    if (!this.ShowDeleted)
                    {
                        if (cfcnf.ConvertStringToBoolean(dr[projects.FIELD_PROJECTISDELETED].ToString()) || cfcnf.ConvertStringToBoolean(dr[projects.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString()))
                        {
                            skipRow = true;
                        }
                    }
                    if (!skipRow)
                    {
                        string imageFileName = "";
                        string embeddedImage = "";

                        // Image fields are read only when the project id is found in the loaded
                        // table; otherwise the tile gets empty image strings.
                        DataRow projectDataRow = projects.Find(this.dataTable, Convert.ToInt32(dr[projects.FIELD_PROJECTID].ToString()));
                        if (projectDataRow != null)
                        {
                            imageFileName = dr[projects.FIELD_PROJECTIMAGEFILENAME].ToString();
                            embeddedImage = dr[projects.FIELD_PROJECTEMBEDDEDIMAGE].ToString();
                        }

                        // An empty link id, for example a DBNull value whose ToString is empty,
                        // leaves the id at 0 instead of failing in Convert.ToInt32.
                        int moduleItemCategoryItemID = 0;
                        if (!String.IsNullOrEmpty(dr[projects.FIELD_MODULEITEMCATEGORYITEMID].ToString()))
                        {
                            moduleItemCategoryItemID = Convert.ToInt32(dr[projects.FIELD_MODULEITEMCATEGORYITEMID].ToString());
                        }

                        // Tiles are keyed by the link id. A null panel is skipped without moving
                        // nextTop, so no gap is left.
                        Panel thePanel = this.CreatePanel(moduleItemCategoryItemID, imageFileName, embeddedImage, dr[projects.FIELD_PROJECTNAME].ToString());
                        if (thePanel != null)
                        {
                            thePanel.Location = new System.Drawing.Point((this.Width - thePanel.Width - widthAdjustment) / 2, nextTop);
                            this.Controls.Add(thePanel);
                            thePanel.BringToFront();
                            // The next tile starts 2 pixels below this one. The scroll flag is
                            // recomputed for every tile, so the value after the last tile is the
                            // one that remains.
                            nextTop = thePanel.Top + thePanel.Height + spacer;
                            if (this.Height < nextTop)
                            {
                                this.HorizontalScroll.Enabled = true;
                            }
                            else
                            {
                                this.HorizontalScroll.Enabled = false;
                            }
                        }
                    }
                }
                cfcnf = null;
            }
            // Tile layout is adjusted once, after all tiles exist.
            this.resizeLinkPanels();
            projects = null;
        }
    #endregion LoadProjects

    #region resizeLinksView
        /// <summary>
        /// Undocking lets Location and Size take effect. The view sits heightMargin below top, and
        /// its size is the container width less 15 and less its left edge, by the container height
        /// less top and 30. For example, an 800 by 600 container with top 100 and left 0 gives 785
        /// by 470. Each assignment is skipped when the value is unchanged.
        /// </summary>
        public override void resizeLinksView(int containerWidth, int containerHeight, int top)
        {
            this.Dock = DockStyle.None;
            System.Drawing.Point theLocation = new System.Drawing.Point(0, top + this.heightMargin);
            if (this.Location != theLocation)
            {
                this.Location = theLocation;
            }
            System.Drawing.Size theSize = new Size(containerWidth - 15 - this.Left, containerHeight - top - 30);
            if (this.Size != theSize)
            {
                this.Size = theSize;
            }
            this.resizeLinkPanels();
        }
    #endregion resizeLinksView

    #region SetStatusBar
        /// <summary>
        /// The status bar child panel shows the current association name, which is empty when no
        /// link panel is current.
        /// </summary>
        public override void SetStatusBar()
        {
            string assocName = this.CurrentAssociationName;
            if (this.suiteStatusBar != null)
            {
                this.suiteStatusBar.UpdateCurrentChildPanel(assocName);
            }
        }
    #endregion SetStatusBar

    #region ApplyFilter
        /// <summary>
        /// Nothing happens when neither the parent id nor the deleted flag changed, so selecting
        /// the same item again does not reload. Otherwise the view and the controller get the same
        /// id and flag. The parent display name used by GetDeleteMessage is looked up under the
        /// "PROJECT" category, and the table is dropped so Reload reads fresh rows for the new
        /// parent.
        /// </summary>
        public override void ApplyFilter(int id, bool showDeleted)
        {
            if ((this.CurrentParentID != id) || (this.ShowDeleted != showDeleted))
            {
                this.CurrentParentID = id;
                this.CurrentID = id;
                this.ShowDeleted = showDeleted;
                if (this.linksController != null)
                {
                    this.linksController.CurrentParentID = id;
                    this.linksController.CurrentID = id;
                    this.linksController.ShowDeleted = showDeleted;
                    int categoryID = this.linksController.GetCategoryID("PROJECT");
                    this.CurrentParentDisplayName = this.linksController.GetCategoryItemName(categoryID, id);
                    this.linksController.CurrentParentDisplayName = this.CurrentParentDisplayName;
                }
                this.dataTable = null;
                this.Reload();
            }
        }
    #endregion ApplyFilter

    #region Save
        /// <summary>
        /// The controller saves the view's table. Only on success is the table dropped and reread;
        /// after a failure the unsaved table stays in view.
        /// </summary>
        public override bool Save()
        {
            bool retVal = false;
            if (this.linksController != null)
            {
                retVal = this.linksController.Save(this.dataTable);
            }
            // The tiles are read as stored, so the tile of an Add that gave way to the link a project's form
            // stored since names that link, and the chart's Delete takes it away.
            if (retVal)
            {
                this.dataTable = null;
                this.Reload();
            }
            return retVal;
        }
    #endregion Save

    #region Add
        /// <summary>
        /// The controller's projectsDataTable is taken only when the add succeeded. The dirty flags
        /// and the rebuild happen either way. The panel found for projectID then becomes current.
        /// </summary>
        public override bool Add(int categoryItemID, int projectID)
        {
            bool retVal = false;

            if (this.linksController != null)
            {
                retVal = linksController.Add(categoryItemID, projectID);
            }
            if (retVal)
            {
                this.dataTable = this.linksController.projectsDataTable;
            }

            this.SetIsDirtyFlags(true);
            this.Reload();
            Panel addedPanel = this.FindPanel(projectID);
            this.SetCurrentPanel(addedPanel);

            return retVal;
        }
    #endregion Add

    #region Delete
        /// <summary>
        /// The tile index is taken before the delete. When it equals the panel count it is lowered
        /// by two, for example 5 panels and index 5 give 3. After the rebuild the tile at that
        /// index is selected.
        /// </summary>
        public override bool Delete(int moduleItemCategoryItemID)
        {
            bool retVal = false;
            int panelIndexBeforeDelete = this.GetPanelIndex(moduleItemCategoryItemID);
            int numberOfPanels = this.GetNumberOfPanels();
            if (panelIndexBeforeDelete == numberOfPanels)
            {
                panelIndexBeforeDelete = numberOfPanels - 2;
            }

            if (this.linksController != null)
            {
                retVal = linksController.Delete(moduleItemCategoryItemID);
                // Here the controller's table replaces the view's table whatever the delete
                // returned, so the rebuild shows the controller's rows.
                this.dataTable = this.linksController.projectsDataTable;
            }

            this.SetIsDirtyFlags(true);
            this.Reload();
            this.SelectPanelByIndex(panelIndexBeforeDelete);

            return retVal;
        }
        /// <summary>
        /// This overload keys the delete by category item and project and does not take the
        /// controller's table, so Reload rebuilds from the table the view already holds.
        /// </summary>
        public override bool Delete(int categoryItemID, int projectID)
        {
            bool retVal = false;
            int panelIndexBeforeDelete = this.GetPanelIndex(projectID);
            int numberOfPanels = this.GetNumberOfPanels();
            if (panelIndexBeforeDelete == numberOfPanels)
            {
                panelIndexBeforeDelete = numberOfPanels - 2;
            }

            if (this.linksController != null)
            {
                retVal = linksController.Delete(categoryItemID, projectID);
            }

            this.SetIsDirtyFlags(true);
            this.Reload();
            this.SelectPanelByIndex(panelIndexBeforeDelete);

            return retVal;
        }
    #endregion Delete

    #region GetDeleteMessage
        /// <summary>
        /// Falls back to a generic question when no tile is selected. Otherwise it names the
        /// selected tile and the parent display name set by ApplyFilter.
        /// </summary>
        public override string GetDeleteMessage()
        {
            string deleteMessage = "Are you sure you want to delete this link?";
            if (currentSelectedLinkPanel != null)
            {
                deleteMessage = "Are you sure you want to delete the " + currentSelectedLinkPanel.Text + " link from the " + this.CurrentParentDisplayName + " category?";
            }
            return deleteMessage;
        }
    #endregion GetDeleteMessage

    #region OpenAddEditItem
        /// <summary>
        /// Add mode clears CurrentID and the current row so that the CurrentID == 0 test below
        /// sends the dialog result to Add. The dialog is disposed by the using block when it
        /// closes.
        /// </summary>
        public override void OpenAddEditItem(string modeName)
        {
            bool retVal = false;
            if (modeName == "Add")
            {
                this.CurrentID = 0;
                this.currentDataRow = null;
            }

            this.addEditItem = new CategoryItemProjectAddEditItemView(modeName, this.CurrentParentID, this.currentModule.mdiParent, this.currentModule);
            using (IAddEditItemView theAddEditItem = this.addEditItem)
            {
                if (((Form)this.addEditItem).ShowDialog(this) == DialogResult.OK)
                {
                    // The project id stays 0 when no list entry is selected; otherwise the
                    // controller resolves it from the selected entry's text.
                    int projectID = 0;
                    if (this.addEditItem.listBoxProjects.SelectedItem != null)
                    {
                        if (this.linksController != null)
                        {
                            projectID = this.linksController.GetProjectID(this.addEditItem.listBoxProjects.SelectedItem.ToString());
                        }
                    }

                    // The controller's parent id is brought in line with the view's before Add
                    // uses it.
                    if (this.linksController.CurrentParentID != this.CurrentParentID)
                    {
                        this.linksController.CurrentParentID = this.CurrentParentID;
                    }
                    if (this.CurrentID == 0)
                    {
	                    retVal = this.Add(this.CurrentParentID, projectID);
                    }
                    if (retVal)
                    {
                        this.SelectPanel(this.CurrentID);
                    }
                }
            }
        }
        /// <summary>
        /// Adds the given project to the current parent without a dialog; the result of Add is not
        /// used.
        /// </summary>
        public override void OpenAddEditItem(string modeName, int projectid)
        {
            bool retVal = this.Add(this.CurrentParentID, projectid);
        }
    #endregion OpenAddEditItem

    #region SetHeaderInfo
        /// <summary>
        /// Builds a 7-row by 4-column string grid holding text, font name, font size and font
        /// style. Every row first gets empty text in the default font at regular style, then rows
        /// 1, 2, 4 and 5 are overwritten. Row 1 is the bold item name, row 2 is 100 underscores,
        /// row 4 is the last-updated line and row 5 is 200 underscores, with rows 0, 3 and 6 left
        /// blank.
        /// </summary>
        public override void SetHeaderInfo()
        {
            string empty = "";
            // The literal holds a tab character; two of them separate the label from the date in
            // row 4.
            string tabString = "	";
            string lowerBarString = "_";
            char lowerBar = Convert.ToChar(lowerBarString);
            int colText = 0;
            int colFontName = 1;
            int colFontSize = 2;
            int colFontStyle = 3;

            string defaultFontName = this.GetDefaultFontName();
            decimal defaultTitleFontSize = this.GetDefaultFontSize();

            this.pageHeaderRowsCount = 7;
            this.pageHeaderRows = new string[pageHeaderRowsCount, 4];
            int i = 0;
            while (i < this.pageHeaderRowsCount)
            {
                this.pageHeaderRows[i, colText] = empty;
                this.pageHeaderRows[i, colFontName] = defaultFontName;
                this.pageHeaderRows[i, colFontSize] = Convert.ToString(defaultTitleFontSize);
                this.pageHeaderRows[i, colFontStyle] = Convert.ToString(FontStyle.Regular);
                i++;
            }

            string titleFontSize = "";
            string headingFontSize = "";
            int pageHeaderRow = 0;

            // Title and heading sizes are the default size times the large and medium multipliers,
            // stored as strings. For example, 8.25 with a multiplier of 2 gives "16.5".
            titleFontSize = Convert.ToString(defaultTitleFontSize * Convert.ToDecimal(this.largeMultiplier));
            headingFontSize = Convert.ToString(defaultTitleFontSize * Convert.ToDecimal(this.mediumMultiplier));

            CategoryItems categoryItems = new CategoryItems();
            // Rows are loaded for the current parent id. The first row is used when any exist, and
            // Find is tried only when the table is empty.
            DataTable dt = categoryItems.Load(this.CurrentParentID);
            categoryItems.currentDataTable = dt;
            DataRow dr = null;
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    dr = dt.Rows[0];
                }
                else
                {
                    dr = categoryItems.Find(dt, this.CurrentParentID);
                }
            }
            string currentName = "";
            string lastUpdated = "";
            string embeddedImage = "";
            string imageFile = "";
            if (dr != null)
            {
                currentName = dr[categoryItems.FIELD_CATEGORYITEMNAME].ToString();
                lastUpdated = dr[categoryItems.FIELD_CATEGORYITEMLASTUPDATED].ToString();
                imageFile = dr[categoryItems.FIELD_CATEGORYITEMIMAGEFILENAME].ToString();
                embeddedImage = dr[categoryItems.FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString();
                // When only an image file name is stored, the image is loaded and converted to
                // embedded text. The file name and that text are kept in currentImageFileName and
                // currentEmbeddedImage, which the print view's header reads.
                if ((String.IsNullOrEmpty(embeddedImage)) && (!String.IsNullOrEmpty(imageFile)))
                {                        
                    System.Drawing.Image image = this.GetImage(imageFile, embeddedImage);
                    embeddedImage = this.getEmbeddedImage(image);
                }
                this.currentImageFileName = imageFile;
                this.currentEmbeddedImage = embeddedImage;
            }
            
            this.pageHeaderRows[pageHeaderRow, colText] = empty;
            pageHeaderRow++;

            this.pageHeaderRows[pageHeaderRow, colText] = currentName;
            this.pageHeaderRows[pageHeaderRow, colFontSize] = titleFontSize;
            this.pageHeaderRows[pageHeaderRow, colFontStyle] = Convert.ToString(FontStyle.Bold);
            pageHeaderRow++;

            // PadRight pads the single underscore out to 100 underscores in all.
            this.pageHeaderRows[pageHeaderRow, colText] = lowerBarString.PadRight(100, lowerBar);
            pageHeaderRow++;

            this.pageHeaderRows[pageHeaderRow, colText] = empty;
            pageHeaderRow++;

            this.pageHeaderRows[pageHeaderRow, colText] = "Last Updated:" + tabString + tabString + lastUpdated;
            this.pageHeaderRows[pageHeaderRow, colFontSize] = headingFontSize;
            pageHeaderRow++;

            this.pageHeaderRows[pageHeaderRow, colText] = lowerBarString.PadRight(200, lowerBar);
            pageHeaderRow++;

            this.pageHeaderRows[pageHeaderRow, colText] = empty;
            pageHeaderRow++;

            categoryItems = null;
        }
    #endregion SetHeaderInfo
    }

    /// <summary>
    /// Prints the tiles of another links view. PrintPageEventArgs drive the paging, and the print
    /// controller owns the y position, fonts and drawing, while this class decides which rows go on
    /// each page.
    /// </summary>
    public class LinksPrintView : ILinksView
    {
        #region Local Variables
        const string MODULENAME = "LinksPrintView.cs";
        /// <summary>
        /// Source of CurrentDataView for the rows and of currentEmbeddedImage for the header.
        /// </summary>
        ILinksView currentLinksView;
        public easyModule currentModule;
        public int currentPageWide = 0;
        private string fontName = "Microsoft Sans Serif";
        private decimal fontSize = Convert.ToDecimal(8.25);
        private int totalNumberOfPages = 0;
        private int startPage = 0;
        private int endPage = 0;
        /// <summary>
        /// Starts at 999. It is pushed to the controller at every Print call, and both copies are
        /// incremented when another page follows.
        /// </summary>
        public int currentPage = 999;
        public int[] arrFirstColumnOfPage;
        public int[] arrFirstRowOfPage;
        private Font printFont;
        private float lineHeight = 0;
        private float linesPerPage = 0;
        private float topMargin = 0;
        public float leftMargin;
        public float rightMargin;
        public float currentLineHeight = 0;
        public float currentY = 0;
        public float footerHeight = 0;
        public float pageBottomYPos = 0;
        public bool printThisPage = true;
        public string firstPages = "";
        public string[,] arrPageHeaderRows = null;
        public System.Drawing.Color colorGray;
        public System.Drawing.Color colorBlack;
        public System.Drawing.Color colorWhite;
        public System.Drawing.Pen grayPen;
        public System.Drawing.Pen blackPen;
        public System.Drawing.Pen whitePen;
        private float yPos = 0;
        /// <summary>
        /// startRowIndex survives between PrintPage events and is the first view row of the next
        /// tile row to print.
        /// </summary>
        public int nextRow = 0;
        public int startRowIndex = 0;
        public bool hasMorePages = false;
        public bool useMaxColumnTextWidths = false;
        public bool useCurrentWidths = false;
        public bool useMaxColumnWidths = false;
        private bool printSourceMatchHeading;
        /// <summary>
        /// Set by PrintRow and read by PrintLinkPanelData to advance y after each tile row.
        /// </summary>
        public Size panelSize;
        #endregion Local Variables

        #region Constructor
        /// <summary>
        /// The controller gets the same dialogs, printer settings, header rows and module as the
        /// view, so both work from the same page setup.
        /// </summary>
        public LinksPrintView(ILinksView linksview, PageSetupDialog pageSetupDialog, PrintPreviewDialog printPreviewDialog, PrintDialog printDialog, PrinterSettings printerSettings, string[,] pageheaderrows, easyModule currentmodule)
        {
            this.currentLinksView = linksview;
            this.pageSetupDialog = pageSetupDialog;
            this.printPreviewDialog = printPreviewDialog;
            this.printDialog = printDialog;
            this.printerSettings = printerSettings;
            this.arrPageHeaderRows = pageheaderrows;
            this.currentModule = currentmodule;
            this.linksController = new LinksPrintController(pageSetupDialog, printPreviewDialog, printDialog, printerSettings, pageheaderrows, currentmodule);
            this.printerSettings = printerSettings;
        }
        #endregion Constructor

        #region Print
        /// <summary>
        /// PrintPage handler. The controller recomputes the page metrics from e on every page, and
        /// they are copied into fields. The view's page number is pushed to the controller so its
        /// header and footer match before any drawing.
        /// </summary>
        public void Print(object sender, PrintPageEventArgs e)
        {
            if (this.linksController != null)
            {
                this.linksController.InitializePrinting(e);
                this.lineHeight = this.linksController.lineHeight;
                this.linesPerPage = this.linksController.linesPerPage;
                this.totalNumberOfPages = this.linksController.totalNumberOfPages;
                this.startPage = this.linksController.startPage;
                this.endPage = this.linksController.endPage;
                this.currentLineHeight = this.linksController.currentLineHeight;
                this.pageBottomYPos = this.linksController.pageBottomYPos;
                this.topMargin = this.linksController.topMargin;
                this.leftMargin = this.linksController.leftMargin;
                this.rightMargin = this.linksController.rightMargin;
                this.linksController.currentPage = this.currentPage;
            }

            this.PrintLinkPanelData(sender, e);
        }
        #endregion Print

        #region PrintLinkPanelData
        /// <summary>
        /// Pens are disposed and recreated on every page from the current colours. The print font
        /// is created only once, and the line height is the font height plus 3.
        /// </summary>
        public void PrintLinkPanelData(object sender, PrintPageEventArgs e)
        {
            if (this.linksController != null)
            {
                if (this.grayPen != null)
                {
                    this.grayPen.Dispose();
                }
                if (this.blackPen != null)
                {
                    this.blackPen.Dispose();
                }
                if (this.whitePen != null)
                {
                    this.whitePen.Dispose();
                }
                this.grayPen = new Pen(colorGray);
                this.blackPen = new Pen(colorBlack);
                this.whitePen = new Pen(colorWhite);
                System.Drawing.Brush fontBrush = new SolidBrush(System.Drawing.Color.FromArgb(0, 0, 0));
                System.Drawing.Brush grayBrush = new SolidBrush(colorGray);

                int nextRow = 0;
                StringFormat stringFormat = new StringFormat();

                int printedPages = 1;
                if (this.printFont == null)
                {
                    this.printFont = this.linksController.SetPrintFont(this.fontName, this.fontSize);
                }
                if (this.printFont != null)
                {
                    currentLineHeight = this.printFont.GetHeight(e.Graphics) + 3;
                }

                // The header goes first, then a 1 pixel high underline rectangle from the left to
                // the right margin at the current y.
                this.printHeaderInfo(sender, e);
                Rectangle rect = new Rectangle((int)leftMargin, (int)currentY, (int)rightMargin - (int)leftMargin, 1);
                System.Drawing.Pen pen = new System.Drawing.Pen(fontBrush);
                this.linksController.WriteUnderlineColumn(rect, pen, e);

                DataView dv = null;
                DataTable dt = null;
                if (this.currentLinksView != null)
                {
                    dv = this.currentLinksView.CurrentDataView;
                }
                if (dv != null)
                {
                    dt = dv.Table;
                    // A positive controller font size replaces printFont for the tile names.
                    if (this.linksController.fontSize > 0)
                    {
                        printFont = new Font(this.linksController.fontName, Convert.ToSingle(this.linksController.fontSize));
                    }
                    currentY = this.linksController.currentY;
                    int spaceBetween = 10;
                    System.Drawing.Size imageSize = this.GetImageSize();
                    // Each tile slot is the image plus 30 in each direction, and the number of
                    // tiles per row is the usable width divided by the slot width, truncated. For
                    // example, 700 usable with a 100 wide image gives 700 / 130 = 5.
                    System.Drawing.Size pagePanelSize = new System.Drawing.Size(imageSize.Width + (spaceBetween * 3), imageSize.Height + (spaceBetween * 3));
                    float panelArea = rightMargin - leftMargin;
                    int numPanelsWide = (Int32)panelArea / pagePanelSize.Width;

                    nextRow = this.nextRow;
                    // Each pass prints one row of numPanelsWide tiles starting at startRowIndex,
                    // then moves y down by the tile height plus 10.
                    for (; nextRow < dv.Count; nextRow++)
                    {
                        int left = (int)leftMargin;

                        this.PrintRow(dv, startRowIndex, startRowIndex + numPanelsWide, e);

                        this.IncrementCurrentY(this.panelSize.Height + spaceBetween);
                        // The page ends when y comes within a slot height plus 10 of the page
                        // bottom, or when the row just printed reached the end of the view. More
                        // pages are requested only if rows remain.
                        if ((currentY >= (pageBottomYPos - pagePanelSize.Height) - spaceBetween) || (startRowIndex + numPanelsWide >= dv.Count))
                        {
                            if (startRowIndex + numPanelsWide < dv.Count)
                            {
                                hasMorePages = true;
                            }
                            else
                            {
                                hasMorePages = false;
                            }

                            this.linksController.WriteFooter(currentPage, e);
                            if (hasMorePages)
                            {
                                // For a further page, y is reset and the page number is advanced
                                // in both the view and the controller, so the next event prints
                                // the right header and footer.
                                this.SetCurrentY();
                                currentPage++;
                                this.linksController.currentPage++;
                                printedPages++;
                            }

                            // e.HasMorePages makes the print document raise PrintPage again.
                            // startRowIndex is advanced before the break, so that event continues
                            // with the next tile row.
                            e.HasMorePages = hasMorePages;
                            this.linksController.hasMorePages = hasMorePages;

                            startRowIndex = startRowIndex + numPanelsWide ;
                            nextRow = startRowIndex;
                            break;
                        }
                        // nextRow is set one below startRowIndex because the loop increment brings
                        // it back up. With 5 tiles per row, startRowIndex goes from 0 to 5 and
                        // nextRow from 4 to 5.
                        startRowIndex = startRowIndex + numPanelsWide ;
                        nextRow = startRowIndex - 1;
                    }
                }
                fontBrush.Dispose();
                grayBrush.Dispose();
                stringFormat.Dispose();
                pen.Dispose();
            }
        }
        /// <summary>
        /// Prints view items from startIndex up to but not including endIndex, skipping indices at
        /// or past Count, so the last row may be partial. A tile is the image plus 20 wide and the
        /// image plus 30 plus three text lines high: a 100 by 100 image with a line height of 14
        /// gives 120 by 172. The method always returns true.
        /// </summary>
        private bool PrintRow(System.Data.DataView dataView, int startIndex, int endIndex, System.Drawing.Printing.PrintPageEventArgs e)
        {
            bool retVal = false;
            
            Projects projects = new Projects();
            System.Drawing.Brush fontBrush = new SolidBrush(System.Drawing.Color.FromArgb(0, 0, 0));
            System.Drawing.Pen pen = new System.Drawing.Pen(fontBrush);
            System.Drawing.StringFormat stringFormat = new StringFormat();

            int spaceBetween = 10;
            int left = (int)leftMargin;
            System.Drawing.Size imageSize = this.GetImageSize();
            panelSize = new System.Drawing.Size(spaceBetween + imageSize.Width + spaceBetween, spaceBetween + imageSize.Height + spaceBetween + (Int32)lineHeight * 3 + spaceBetween);
            for (int i = startIndex; i < endIndex; i++)
            {
                string projectName = "";
                string embeddedImage = "";
                string imageFileName = "";
                if (i < dataView.Count)
                {
                    DataRow dr = dataView[i].Row;
                    projectName = dr[projects.FIELD_PROJECTNAME].ToString();
                    imageFileName = dr[projects.FIELD_PROJECTIMAGEFILENAME].ToString();
                    embeddedImage = dr[projects.FIELD_PROJECTEMBEDDEDIMAGE].ToString();

                    Rectangle imageRect = new Rectangle(left + spaceBetween, (Int32)currentY + spaceBetween, imageSize.Width, imageSize.Height);
                    // Embedded image text is preferred; the image file is used only when there is
                    // no embedded text.
                    if (String.IsNullOrEmpty(embeddedImage))
                    {
                        if (!String.IsNullOrEmpty(imageFileName))
                        {
                            string directory = "";
                            // A file name starting with "/" is prefixed with the program
                            // directory, and any other name is opened as given. The loaded image
                            // is disposed once drawn.
                            if (imageFileName.StartsWith(@"/"))
                            {
                                directory = this.linksController.GetProgramDirectory();
                            }
                            using (System.Drawing.Image image = System.Drawing.Image.FromFile(directory + imageFileName))
                            {
                                this.writeImage(image, imageRect, e);
                            }
                        }
                    }
                    else
                    {
                        this.writeEmbeddedImage(embeddedImage, imageRect, e);
                    }

                    // The name box sits below the image, spans the tile width less both gaps and
                    // is three lines high. The outline is drawn around the whole tile, and the
                    // next tile starts one tile width plus 10 to the right.
                    Rectangle rect = new Rectangle(left + spaceBetween, (Int32)currentY + spaceBetween + imageSize.Height + spaceBetween, panelSize.Width - (spaceBetween * 2), (Int32)lineHeight * 3);
                    this.WriteTextColumn(projectName, this.printFont, rect, fontBrush, stringFormat, e);

                    rect = new Rectangle(left, (Int32)currentY, panelSize.Width, panelSize.Height);
                    this.WriteBox(rect, pen, e);
                    left = left + panelSize.Width + spaceBetween;
                }
            }
            fontBrush.Dispose();
            pen.Dispose();
            stringFormat.Dispose();
            retVal = true;
            return retVal;
        }
        /// <summary>
        /// Draws only when both the controller and the source view are set.
        /// </summary>
        public void writeEmbeddedImage(string embeddedImageText, Rectangle rectangle, PrintPageEventArgs e)
        {
            if (this.linksController != null)
            {
                if (this.currentLinksView != null)
                {
                    this.linksController.WriteEmbeddedImage(embeddedImageText, rectangle, e);
                }
            }
        }
        public void writeImage(System.Drawing.Image image, Rectangle rectangle, PrintPageEventArgs e)
        {
            if (this.linksController != null)
            {
                this.linksController.WriteImage(image, rectangle, e);
            }
        }
        public void writeTextLine(string text, string fontName, decimal fontSize, FontStyle fontStyle, StringFormat stringFormat, PrintPageEventArgs e)
        {
            if (this.linksController != null)
            {
                this.linksController.WriteTextLine(text, fontName, fontSize, fontStyle, stringFormat, e);
            }
        }
        public void writeTextLine(string text, string fontName, decimal fontSize, FontStyle fontStyle, StringFormat stringFormat, PrintPageEventArgs e, Rectangle rect, int pageWidth, SizeF layoutArea)
        {
            if (this.linksController != null)
            {
                this.linksController.WriteTextLine(text, fontName, fontSize, fontStyle, stringFormat, e, rect, pageWidth, layoutArea);
            }
        }
        public override void WriteTextColumn(string text, Font font, Rectangle rectangle, System.Drawing.Brush foreBrush, StringFormat stringFormat, PrintPageEventArgs e)
        {
            if (this.linksController != null)
            {
                this.linksController.WriteTextColumn(text, font, rectangle, foreBrush, stringFormat, e);
            }
        }
        public void WriteBox(System.Drawing.Rectangle rectangle, Pen pen, PrintPageEventArgs e)
        {
            if (this.linksController != null)
            {
                this.linksController.WriteBox(rectangle, pen, e);
            }
        }
        /// <summary>
        /// Estimates the first data row of each page by adding line heights. It starts from 9 lines
        /// plus one per header row up to GetUpperBound(0), which is 6 for a 7-row header. It adds
        /// one line per data row while printer settings exist. When the total reaches the page
        /// bottom less two lines, it records that row for the next page and restarts at three
        /// lines. Entry 0 stays 0, and the filled part is copied to an array of exact length and
        /// shared with the controller.
        /// </summary>
        public void initializeFirstRowOfPages()
        {
            int r = 0;
            int[] tempArrFirstRowOfPage = new int[100];
            float height = 0;
            int pg = 1;
            bool isFirstColumn = true;
            for (int i = 0; i < 9; i++)
            {
                height = height + currentLineHeight;
            }

            if (arrPageHeaderRows != null)
            {
                for (int i = 0; i < arrPageHeaderRows.GetUpperBound(0); i++)
                {
                    height = height + currentLineHeight;
                }
            }

            DataView dv = null;
            if (this.currentLinksView != null)
            {
                dv = this.currentLinksView.CurrentDataView;
                if (dv != null)
                {
                    for (r = 0; r < dv.Count; r++)
                    {
                        if (printerSettings != null)
                        {
                            if (printerSettings.PrintRange == PrintRange.Selection)
                            {
                                isFirstColumn = true;
                            }
                            else
                            {
                                isFirstColumn = true;
                            }
                            if (isFirstColumn)
                            {
                                height = height + currentLineHeight;
                            }

                            if (height >= (pageBottomYPos - currentLineHeight) - currentLineHeight)
                            {
                                tempArrFirstRowOfPage[pg] = r;
                                pg++;
                                height = 0;
                                height = height + currentLineHeight;
                                height = height + currentLineHeight;
                                height = height + currentLineHeight;
                            }
                        }
                    }
                }
            }

            // After the loop r equals the row count, so a full last page records the row count as
            // the start of one more page.
            if (height >= (pageBottomYPos - currentLineHeight) - currentLineHeight)
            {
                tempArrFirstRowOfPage[pg] = r;
                pg++;
            }

            arrFirstRowOfPage = new int[pg];
            for (int i = 0; i < pg; i++)
            {
                arrFirstRowOfPage[i] = tempArrFirstRowOfPage[i];
            }

            if (this.linksController != null)
            {
                this.linksController.arrFirstRowOfPage = arrFirstRowOfPage;
            }
        }
        /// <summary>
        /// The controller owns the y position; each of these methods lets it reset or advance y and
        /// then copies the value back so both agree.
        /// </summary>
        public void SetCurrentY()
        {
            if (this.linksController != null)
            {
                this.linksController.SetCurrentY();
                this.currentY = this.linksController.currentY;
            }
        }
        public void IncrementCurrentY()
        {
            if (this.linksController != null)
            {
                this.linksController.IncrementCurrentY();
                this.currentY = this.linksController.currentY;
            }
        }
        public void IncrementCurrentY(int panelHeight)
        {
            if (this.linksController != null)
            {
                this.linksController.IncrementCurrentY(panelHeight);
                this.currentY = this.linksController.currentY;
            }
        }
        /// <summary>
        /// Regular is returned when there is no controller to parse the style text.
        /// </summary>
        public FontStyle CFontStyle(string fontStyleText)
        {
            FontStyle fontStyle = FontStyle.Regular;
            if (this.linksController != null)
            {
                fontStyle = this.linksController.CFontStyle(fontStyleText);
            }
            return fontStyle;
        }
        public System.Drawing.Image GetDecodedImage(string resource)
        {
            System.Drawing.Image imageOut = null;
            if (this.linksController != null)
            {
                imageOut = this.linksController.GetDecodedImage(resource);
            }
            return imageOut;
        }
        /// <summary>
        /// firstPages is a delimited list of page numbers. The first-page header is written only
        /// when the current page number appears with a delimiter on each side, for example page 3
        /// written as delimiter, 3, delimiter. The normal header with the source view's embedded
        /// image follows on every page.
        /// </summary>
        public void printHeaderInfo(object sender, PrintPageEventArgs e)
        {
            if (this.linksController != null)
            {
                this.linksController.SetFirstPages();
                firstPages = this.linksController.firstPages;
                if (firstPages.IndexOf(delimiter + currentPage.ToString() + delimiter) != -1)
                {
                    this.linksController.WriteFirstPageHeader(e);
                }
                this.linksController.WriteHeader(this.currentLinksView.currentEmbeddedImage, null, e);
            }
        }
        #endregion PrintLinkPanelData
    }
}
