/*
 * Lays out website records as a grid of image tiles, one page per call from a PrintPage event, and
 * hands every draw and measurement to a LinksPrintController built in the constructor. Print lets
 * the controller set up the page and copies its margins, line height and page bottom into local
 * fields. It then calls PrintLinkPanelData, which writes the headers and fills rows of tiles from
 * the source view's DataView through PrintRow until the page or the data runs out. The vertical
 * position lives in the controller, and each Y helper here copies it back after moving it. nextRow
 * and currentPage carry over between page events so the next call knows where to resume.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using QuanoLix.easySuite;


namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.LinksView
{
    /// <summary>
    /// Holds the on-screen links view as the data source and the controller that does all drawing.
    /// </summary>
    public class LinksPrintView : ILinksView
    {

        /*****************************************
         * Takes a Link view and formats the data
         * for printing.
         *****************************************/

        private const string MODULENAME = "LinksPrintView.cs";
        /// <summary>
        /// Supplies the rows (CurrentDataView) and the header image (currentEmbeddedImage); when it
        /// is null, no tiles are printed.
        /// </summary>
        private ILinksView currentLinksView;
        public easyModule currentModule;

        //number of columns
        public int currentPageWide = 0;

        //List used to hold arrays
        public int[] arrFirstColumnOfPage;
        /// <summary>
        /// Filled by initializeFirstRowOfPages. Index 0 is the first page's starting row and stays
        /// 0; each later entry is the record at which a page begins. The same array is given to the
        /// controller.
        /// </summary>
        public int[] arrFirstRowOfPage;

        /// <summary>
        /// Built on the first page from fontName and fontSize, then replaced by a font from the
        /// controller's fontName and fontSize whenever that size is positive.
        /// </summary>
        private System.Drawing.Font printFont = null;
        private string fontName = "Microsoft Sans Serif";
        private decimal fontSize = System.Convert.ToDecimal(8.25);
        /// <summary>
        /// These three page counts are copied from the controller on every page in Print.
        /// </summary>
        private int totalNumberOfPages = 0;
        private int startPage = 0;
        private int endPage = 0;

        /// <summary>
        /// Stays at this placeholder until PrintLinkPanelData sees nextRow == 0 and resets it to 1;
        /// it then goes up by one for each page that has a successor.
        /// </summary>
        public int currentPage = 999;

        /// <summary>
        /// The controller's line height. PrintRow truncates it to int before tripling it to size
        /// the title area under each image.
        /// </summary>
        private float lineHeight = 0f;
        private float linesPerPage = 0f;
        private float topMargin = 0f;
        public float leftMargin = 0f;
        public float rightMargin = 0f;
        /// <summary>
        /// Font height plus 3 units of spacing; initializeFirstRowOfPages uses it as its unit when
        /// it estimates page breaks.
        /// </summary>
        public float currentLineHeight = 0f;
        /// <summary>
        /// Copy of the controller's vertical position, refreshed after the header is written and
        /// after each Y move.
        /// </summary>
        public float currentY = 0f;
        public float footerHeight = 0f;
        /// <summary>
        /// Lowest Y the controller allows for content. A new tile row is drawn only while a full
        /// tile height plus gap still fits above it.
        /// </summary>
        public float pageBottomYPos = 0f;

        public string[,] arrPageHeaderRows;
        public Color colorGray;
        public Color colorBlack;
        public Color colorWhite;

        public Pen grayPen;
        public Pen blackPen;
        public Pen whitePen;

        public bool printThisPage = true;
        /// <summary>
        /// Delimited list of page numbers, built by the controller, on which the first-page header
        /// is printed.
        /// </summary>
        public string firstPages = "";

        /// <summary>
        /// Index of the first record for the next page. A value of 0 means a new run is starting,
        /// and the page counter resets.
        /// </summary>
        public int nextRow = 0;

        /// <summary>
        /// Set to true only when a page fills before the data ends. It is copied into
        /// e.HasMorePages so another page event is raised.
        /// </summary>
        public bool hasMorePages = false;

        public bool useMaxColumnTextWidths = false;
        public bool useCurrentWidths = false;
        public bool useMaxColumnWidths = false;
        /// <summary>
        /// Full tile size including the title area. PrintRow sets it, and PrintLinkPanelData then
        /// reads it to move Y down and to test for the page bottom.
        /// </summary>
        public System.Drawing.Size panelSize;

        /// <summary>
        /// Stores the dialogs and settings and builds a LinksPrintController from the same
        /// arguments. That controller does all later drawing and measuring.
        /// </summary>
        public LinksPrintView(ILinksView dataGrid, PageSetupDialog pageSetupDialog, PrintPreviewDialog printPreviewDialog, PrintDialog printDialog, PrinterSettings printerSettings, string[,] pageheaderrows, easyModule currentmodule)
        {
            currentLinksView = dataGrid;
            this.pageSetupDialog = pageSetupDialog;
            this.printPreviewDialog = printPreviewDialog;
            this.printDialog = printDialog;
            this.printerSettings = printerSettings;
            arrPageHeaderRows = pageheaderrows;
            currentModule = currentmodule;
            linksController = new Controllers.LinksController.LinksPrintController(pageSetupDialog, printPreviewDialog, printDialog, printerSettings, pageheaderrows, currentmodule);
            this.printerSettings = printerSettings;
            this.currentLinksView = dataGrid;
        }

        /// <summary>
        /// PrintPage handler, called once per page. InitializePrinting must run first so the values
        /// copied below match this page's graphics. currentPage is pushed to the controller so the
        /// header and footer carry the right number.
        /// </summary>
        public void Print(object sender, PrintPageEventArgs e)
        {
            if (linksController != null)
            {
                linksController.InitializePrinting(e);

                //Get the values from linksController
                lineHeight = linksController.lineHeight;
                linesPerPage = linksController.linesPerPage;
                totalNumberOfPages = linksController.totalNumberOfPages;
                startPage = linksController.startPage;
                endPage = linksController.endPage;
                currentLineHeight = linksController.currentLineHeight;
                pageBottomYPos = linksController.pageBottomYPos;
                topMargin = linksController.topMargin;
                leftMargin = linksController.leftMargin;
                rightMargin = linksController.rightMargin;
                linksController.currentPage = currentPage;
            }

            // Runs even without a controller, but PrintLinkPanelData then draws nothing.
            PrintLinkPanelData(sender, e);
        }
        /// <summary>
        /// Draws one page: the header, a rule under it, then rows of tiles starting at nextRow.
        /// Each pass prints numPanelsPerRow tiles and moves Y down by the tile height plus 10. When
        /// another row would cross pageBottomYPos, or the records run out, the footer is written
        /// and the paging state is saved for the next call.
        /// </summary>
        public void PrintLinkPanelData(object sender, PrintPageEventArgs e)
        {
            Brush blackBrush;
            Brush fillBrush;

            int i = 0;
            StringFormat columnStrFormat = new StringFormat();
            int thispage = 1;

            //this updates the info in printView so that we don't have to keep passing variables around
            if (linksController != null)
            {
                grayPen = new System.Drawing.Pen(colorGray);
                this.blackPen = new System.Drawing.Pen(colorBlack);
                whitePen = new System.Drawing.Pen(colorWhite);

                blackBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(0, 0, 0));

                fillBrush = new System.Drawing.SolidBrush(colorGray);

                if ((printFont == null))
                {
                    printFont = linksController.SetPrintFont(fontName, fontSize);
                }
                if ((printFont != null))
                {
                    // The spacing comes from the font's height on this page's Graphics plus 3, so
                    // it follows the printer's resolution.
                    this.currentLineHeight = (printFont.GetHeight(e.Graphics) + 3);
                }

                // A zero nextRow means no page of a run is pending, so numbering restarts at 1
                // here and in the controller.
                if (nextRow == 0)
                {
                    currentPage = 1;
                    linksController.currentPage = 1;
                }

                printHeaderInfo(sender, e);
                // Writing the header moves the controller's Y, so the local copy is refreshed
                // before the rule is drawn beneath it.
                this.currentY = linksController.currentY;

                //Draw the line under the titles
                System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle((int)this.leftMargin, (int)this.currentY, (int)this.rightMargin - (int)this.leftMargin, 1);

                Pen blackPen = new Pen(blackBrush);
                linksController.WriteUnderlineColumn(rectangle, blackPen, e);

                DataView dataView = null;
                DataTable dataTable = null;

                if (currentLinksView != null)
                {
                    dataView = currentLinksView.CurrentDataView;
                }
                if (dataView != null)
                {
                    dataTable = dataView.Table;

                    // When the controller holds a positive font size, its font replaces the
                    // default for the tile titles.
                    if ((linksController.fontSize > 0))
                    {
                        System.Drawing.Font newPrintFont = new System.Drawing.Font(linksController.fontName, (float)linksController.fontSize);

                        this.printFont = newPrintFont;
                    }
                    this.currentY = linksController.currentY;

                    //First set the size of the panels to be displayed

                    int pnlLeftMargin = 10;

                    System.Drawing.Size pnlImageSize = GetImageSize();

                    // This size is used only to count tiles per row. For example, a 100x100
                    // image gives 130x130.
                    System.Drawing.Size pnlSize = new System.Drawing.Size(pnlImageSize.Width + (pnlLeftMargin * 3), pnlImageSize.Height + (pnlLeftMargin * 3));

                    //Determine if the panel will fit on the page
                    float viewableWidth = (rightMargin - leftMargin);

                    // The width is cast to int before the division, and any partial tile is
                    // dropped. For example, 520 units of width and 130-unit tiles (a 100-unit
                    // image) give 4 tiles per row. The divisor equals PrintRow's horizontal
                    // stride: the image width + 20 for the tile, plus a 10 gap.
                    int numPanelsPerRow = (int)viewableWidth / pnlSize.Width;

                    //Keeps track of the next row to process
                    int startRow = nextRow;
                    // i mirrors startRow; both advance together by numPanelsPerRow after each row.
                    i = nextRow;

                    while (i < dataView.Count)
                    {
                        int leftPosition = (int)leftMargin;
                        PrintRow(dataView, startRow, startRow + numPanelsPerRow, e);

                        // Moves down by the tile height PrintRow has just set, plus a 10-unit gap
                        // between rows.
                        IncrementCurrentY(panelSize.Height + pnlLeftMargin);

                        // Ends the page when one more row, with its gap, would reach past
                        // pageBottomYPos, or when this row reached the last record. For example,
                        // with pageBottomYPos 1000 and a tile height of 175, the page ends once
                        // currentY reaches 815.
                        if (currentY >= ((pageBottomYPos - (panelSize.Height) - pnlLeftMargin)) || ((startRow + numPanelsPerRow)) >= dataView.Count)
                        {
                            // Running out of records decides the outcome: even if the page is also
                            // full, no further page is requested.
                            if ((((startRow + numPanelsPerRow)) >= dataView.Count))
                            {
                                hasMorePages = false;
                            }
                            else
                            {
                                hasMorePages = true;
                            }
                            linksController.WriteFooter(currentPage, e);
                            if ((hasMorePages))
                            {
                                // Moves Y back to the controller's top position for the next page
                                // and raises both page counters so they stay equal.
                                SetCurrentY();
                                currentPage = (currentPage + 1);
                                this.linksController.currentPage = (this.linksController.currentPage + 1);
                                thispage = (thispage + 1);
                            }

                            e.HasMorePages = hasMorePages;
                            linksController.hasMorePages = hasMorePages;
                            startRow += numPanelsPerRow;
                            i = startRow;
                            // Saving startRow lets the next page event resume at the first
                            // unprinted record. Resetting to 0 on the last page makes a later run
                            // start again at row 0 and page 1.
                            nextRow = hasMorePages ? startRow : 0;

                            break;
                        }
                        startRow += numPanelsPerRow;
                        i = startRow;
                    }
                }
            }
        }

        /// <summary>
        /// Draws tiles for records startIndex through endIndex - 1, side by side from the left
        /// margin at the current Y. Indexes past the end of the view are skipped, so the last row
        /// may be only partly filled. Always returns true.
        /// </summary>
        private bool PrintRow(DataView dataView, int startIndex, int endIndex, System.Drawing.Printing.PrintPageEventArgs e)
        {
            bool printedRow = false;

            SystemUserDAO.Websites dbWebsites = new SystemUserDAO.Websites();

            System.Drawing.Brush blackBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(0, 0, 0));

            System.Drawing.Pen blackPen = new System.Drawing.Pen(blackBrush);

            StringFormat columnStrFormat = new StringFormat();

            int pnlLeftMargin = 10;

            int startXPosition = (int)leftMargin;

            System.Drawing.Size pnlImageSize = GetImageSize();

            // A tile is a 10 margin, the image, a 10 margin, a three-line title area and a 10
            // margin. For a 100x100 image and a line height of 15, the tile is 120 wide and 175
            // tall.
            panelSize = new System.Drawing.Size(pnlLeftMargin + pnlImageSize.Width + pnlLeftMargin, pnlLeftMargin + pnlImageSize.Height + pnlLeftMargin + (int)lineHeight * 3 + pnlLeftMargin);

            for (int x = startIndex; x < endIndex; x++)
            {
                if (x < dataView.Count)
                {
                    string websiteName = "";
                    string websiteImageFileName = "";
                    string websiteEmbeddedImage = "";

                    DataRow dataRow = dataView[x].Row;
                    websiteName = dataRow[dbWebsites.FIELD_WEBSITENAME].ToString();
                    websiteImageFileName = dataRow[dbWebsites.FIELD_WEBSITEIMAGEFILENAME].ToString();
                    websiteEmbeddedImage = dataRow[dbWebsites.FIELD_WEBSITEEMBEDDEDIMAGE].ToString();

                    //Create rectangle for image
                    System.Drawing.Rectangle rectImage = new System.Drawing.Rectangle((int)startXPosition + pnlLeftMargin, (int)this.currentY + pnlLeftMargin, pnlImageSize.Width, pnlImageSize.Height);

                    // An embedded image wins over a file name. A record with neither gets only its
                    // title and its border.
                    if (string.IsNullOrEmpty(websiteEmbeddedImage))
                    {
                        if (!string.IsNullOrEmpty(websiteImageFileName))
                        {
                            string directory = "";
                            // A name starting with "/" is prefixed with the program directory; any
                            // other name goes to Image.FromFile as it stands. The using block
                            // disposes the loaded image once it is drawn.
                            if (websiteImageFileName.StartsWith("/"))
                            {
                                directory = linksController.GetProgramDirectory();
                            }
                            using (System.Drawing.Image image = System.Drawing.Image.FromFile(directory + websiteImageFileName))
                            {
                                this.writeImage(image, rectImage, e);
                            }
                        }
                    }
                    else
                    {
                        this.writeEmbeddedImage(websiteEmbeddedImage, rectImage, e);
                    }

                    //Create title rectangle below the image
                    rectImage = new System.Drawing.Rectangle((int)startXPosition + pnlLeftMargin, (int)this.currentY + pnlLeftMargin + pnlImageSize.Height + pnlLeftMargin, panelSize.Width - (pnlLeftMargin * 2), (int)lineHeight * 3);

                    // The title sits 10 below the image, inset 10 on each side and three lines
                    // tall. The box drawn next encloses the whole tile from the current Y.
                    this.WriteTextColumn(websiteName, printFont, rectImage, blackBrush, columnStrFormat, e);

                    rectImage = new Rectangle((int)startXPosition, (int)this.currentY, panelSize.Width, panelSize.Height);
                    this.WriteBox(rectImage, blackPen, e);

                    // The next tile starts one tile width plus a 10 gap to the right, the same
                    // stride used to count tiles per row.
                    startXPosition = startXPosition + panelSize.Width + pnlLeftMargin;
                }
            }
            printedRow = true;
            return printedRow;
        }

        /// <summary>
        /// Forwards to the controller only when both the controller and the source view exist;
        /// otherwise nothing is drawn.
        /// </summary>
        public void writeEmbeddedImage(string embeddedImageText, System.Drawing.Rectangle rectangle, System.Drawing.Printing.PrintPageEventArgs e)
        {
            if (!(linksController == null))
            {
                if (currentLinksView != null)
                {
                    linksController.WriteEmbeddedImage(embeddedImageText, rectangle, e);
                }
            }
        }

        /// <summary>
        /// Each forwarder from here on passes its arguments to the controller's method of the same
        /// name and does nothing without a controller.
        /// </summary>
        public void writeImage(System.Drawing.Image image, System.Drawing.Rectangle rectangle, System.Drawing.Printing.PrintPageEventArgs e)
        {
            if (!(linksController == null))
            {
                linksController.WriteImage(image, rectangle, e);
            }
        }

        public void writeTextLine(string text, string fontName, decimal fontSize, System.Drawing.FontStyle fontStyle, StringFormat stringFormat, PrintPageEventArgs e)
        {
            if (!(linksController == null))
            {
                linksController.WriteTextLine(text, fontName, fontSize, fontStyle, stringFormat, e);
            }
        }
        public void writeTextLine(string text, string fontName, decimal fontSize, System.Drawing.FontStyle fontStyle, StringFormat stringFormat, PrintPageEventArgs e, System.Drawing.Rectangle rect, int pageWidth, SizeF layoutArea)
        {
            if (!(linksController == null))
            {
                linksController.WriteTextLine(text, fontName, fontSize, fontStyle, stringFormat, e, rect, pageWidth, layoutArea);
            }
        }

        /// <summary>
        /// Overrides the inherited WriteTextColumn so tile titles go through the controller.
        /// </summary>
        public override void WriteTextColumn(string text, System.Drawing.Font font, System.Drawing.Rectangle rectangle, System.Drawing.Brush foreBrush, StringFormat stringFormat, PrintPageEventArgs e)
        {
            if (!(linksController == null))
            {
                linksController.WriteTextColumn(text, font, rectangle, foreBrush, stringFormat, e);
            }
        }

        public void WriteBox(Rectangle rectangle, Pen pen, PrintPageEventArgs e)
        {
            if (!(linksController == null))
            {
                linksController.WriteBox(rectangle, pen, e);
            }
        }

        /// <summary>
        /// Estimates where each page starts by counting one line per record. It reserves nine lines
        /// for the header, plus one per header-row index below the upper bound, then adds a line
        /// for each record. Once the total reaches pageBottomYPos minus two lines, it stores the
        /// current index as a page start and restarts the count at three lines.
        /// </summary>
        public void initializeFirstRowOfPages()
        {

            int i = 0;
            int w = 0;
            // Scratch buffer of 100 slots; r counts the slots in use, starting after slot 0.
            int[] arrFirstRowOfPages = new int[100];
            float currentHeight = 0f;
            int r = 1;
            bool tf = true;

            for (w = 1; w <= 9; w++)
            {
                currentHeight += currentLineHeight;
            }

            if (arrPageHeaderRows != null)
            {
                // The loop stops below GetUpperBound(0), so a header array with 3 rows adds 2
                // lines.
                for (i = 0; i < arrPageHeaderRows.GetUpperBound(0); i++)
                {
                    currentHeight += currentLineHeight;
                }
            }

            DataView dataView = null;
            if (currentLinksView != null)
            {
                dataView = currentLinksView.CurrentDataView;
                if (dataView != null)
                {
                    i = 0;
                    while (i < dataView.Count)
                    {
                        // Records are counted only while printerSettings is set; without it, no
                        // breaks are found.
                        if (printerSettings != null)
                        {
                            if (printerSettings.PrintRange == System.Drawing.Printing.PrintRange.Selection)
                            {
                                tf = true;
                            }
                            else
                            {
                                tf = true;
                            }

                            if (tf)
                            {
                                currentHeight += currentLineHeight;
                            }
                            // For example, with a line height of 16, pageBottomYPos 1000 and a
                            // starting height of 176, the threshold is 968. It is reached after
                            // record 49 (176 + 50 × 16 = 976), so 49 is stored.
                            if ((currentHeight >= pageBottomYPos - currentLineHeight - currentLineHeight))
                            {
                                arrFirstRowOfPages[r] = i;
                                r++;
                                currentHeight = 0f;
                                currentHeight += currentLineHeight;
                                currentHeight += currentLineHeight;
                                currentHeight += currentLineHeight;
                            }
                        }
                        i = (i + 1);
                    }
                }
            }

            // If the total after the last record still reaches the threshold, one more entry is
            // added holding the record count.
            if (currentHeight >= pageBottomYPos - currentLineHeight - currentLineHeight)
            {
                arrFirstRowOfPages[r] = i;
                r++;
            }

            // Copies the r slots in use into an array of exactly that length and shares it with
            // the controller.
            arrFirstRowOfPage = new int[r];

            for (int x = 0; x < r; x++)
            {
                arrFirstRowOfPage[x] = arrFirstRowOfPages[x];
            }
            if (linksController != null)
            {
                linksController.arrFirstRowOfPage = arrFirstRowOfPage;
            }
        }


        /// <summary>
        /// SetCurrentY and the IncrementCurrentY overloads move the controller's Y and copy it
        /// back, so currentY here matches where the controller will draw.
        /// </summary>
        public void SetCurrentY()
        {
            if ((this.linksController != null))
            {
                linksController.SetCurrentY();
                currentY = linksController.currentY;
            }
        }

        public void IncrementCurrentY()
        {
            if ((this.linksController != null))
            {
                linksController.IncrementCurrentY();
                currentY = linksController.currentY;
            }
        }

        /// <summary>
        /// Moves Y by an explicit amount; PrintLinkPanelData passes a tile height plus the row gap.
        /// </summary>
        public void IncrementCurrentY(int panelHeight)
        {
            if ((this.linksController != null))
            {
                linksController.IncrementCurrentY(panelHeight);
                currentY = linksController.currentY;
            }
        }


        /// <summary>
        /// Returns Regular when there is no controller; otherwise returns the controller's mapping
        /// of the style text.
        /// </summary>
        public FontStyle CFontStyle(string fontStyleText)
        {
            FontStyle fontStyle = FontStyle.Regular;
            if ((this.linksController != null))
            {
                fontStyle = linksController.CFontStyle(fontStyleText);
            }
            return fontStyle;
        }

        /// <summary>
        /// Returns null when there is no controller.
        /// </summary>
        public Image GetDecodedImage(string resource)
        {
            System.Drawing.Image image = null;
            if ((this.linksController != null))
            {
                image = linksController.GetDecodedImage(resource);
            }
            return image;
        }

        /// <summary>
        /// Rebuilds firstPages and writes the first-page header only when currentPage appears there
        /// with a delimiter on both sides. It then always writes the general header with the source
        /// view's current embedded image, so currentLinksView must be non-null here.
        /// </summary>
        public void printHeaderInfo(object sender, PrintPageEventArgs e)
        {
            if (linksController != null)
            {
                linksController.SetFirstPages();
                firstPages = linksController.firstPages;

                if (firstPages.IndexOf(delimiter + currentPage + delimiter) != -1)
                {
                    linksController.WriteFirstPageHeader(e);
                }

                linksController.WriteHeader(this.currentLinksView.currentEmbeddedImage, null, e);

            }
        }
    }
}
