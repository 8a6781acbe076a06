/*
 * Prints the designs of the linked view's current data view as a grid of framed panels, page by
 * page, through the PrintDocument PrintPage event. Each panel holds a design's image with its name
 * beneath. Print is the handler: it asks the LinksPrintController built in the constructor to set
 * up the page, copies that controller's layout values into this view, and then PrintLinkPanelData
 * lays out rows of panels until the page bottom is near. Drawing, headers, footers and the
 * vertical cursor live in the controller, and the methods here mostly forward to it and copy its
 * currentY back. startRowIndex, nextRow and currentPage stay in fields between PrintPage calls, so
 * each page resumes where the last one stopped, and a page break is signalled through
 * e.HasMorePages.
 */
using System;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.LinksController;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;
using System.Data;
using System.Drawing;
using QuanoLix.easySuite.IOFunctions;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.LinksView
{
	/// <summary>
	/// Description of LinksPrintView.
	/// </summary>
	public class LinksPrintView : ILinksView
    {
        /*
         * LinksPrintView implements ILinksView for printing a page of designs.
         * 
         */

		private const string MODULENAME = "LinksPrintView.cs";
		/// <summary>
		/// View whose CurrentDataView supplies the rows to print and whose currentEmbeddedImage is
		/// passed to the page header.
		/// </summary>
		private ILinksView currentLinksView;
        public easyModule currentModule;

        private System.Drawing.Rectangle[] arrColumns;
        public int[] arrFirstColumnOfPage;
        public int[] arrFirstRowOfPage;
        private System.Drawing.Font printFont;
		private bool printSourceMatchHeading;
        private bool columnsWiderThanPageWidth = false;
        public int currentPageWide = 0;

        // 20110219 19:30
        private string fontName = "Microsoft Sans Serif";
        /// <summary>
        /// Default size in points, used with fontName only while printFont has not been created;
        /// once the controller reports a positive fontSize, PrintLinkPanelData switches to the
        /// controller's font settings.
        /// </summary>
        private decimal fontSize = Convert.ToDecimal(8.25);

        // 20110223 11:43 changed margins to float
        public float leftMargin;
        /// <summary>
        /// Both margins are copied from the controller on each Print call; their difference is the
        /// printable width used for the header rule and for the number of panels per row.
        /// </summary>
        public float rightMargin;
        public string[,] arrPageHeaderRows;
        /// <summary>
        /// Full size of one panel, including image, three text lines and padding, recalculated by
        /// PrintRow and read by PrintLinkPanelData to move the cursor and test for a page break.
        /// </summary>
        public Size panelSize;

        private int totalNumberOfPages = 0;
        private int startPage = 0;
        private int endPage = 0;
        /// <summary>
        /// 999 marks that no page has been printed yet; PrintLinkPanelData turns it into 1 on the
        /// first page and keeps the controller's currentPage in step.
        /// </summary>
        public int currentPage = 999;
        private float lineHeight = 0;
        private float linesPerPage = 0;
        
        // 20080620 made topMargin float
        private float topMargin = 0;

        /// <summary>
        /// Font height plus 3, set on each page by PrintLinkPanelData; initializeFirstRowOfPages
        /// measures rows in units of this height.
        /// </summary>
        public float currentLineHeight = 0;
        public float currentY = 0;
        public float footerHeight = 0;
        /// <summary>
        /// Y position of the page bottom, taken from the controller; both the panel page break and
        /// initializeFirstRowOfPages compare against it.
        /// </summary>
        public float pageBottomYPos = 0;
        public bool printThisPage = true;
        public string firstPages = "";

        // 20080809 
        // There are two major colors—Web colors and named colors. Web colors are composed of a combination of three
        // color values and have a hexadecimal representation that corresponds to the RGB color model.
        // Named colors represent known colors.
        public Color colorGray;
        public Color colorBlack;
        public Color colorWhite;

        public Pen       grayPen;
        public Pen      blackPen;
        public Pen      whitePen;

		// 20080619
		private float yPos = 0;
		/// <summary>
		/// Data view position where the next page's loop begins; it lives in a field because each
		/// page is a separate PrintPage call.
		/// </summary>
		public int nextRow = 0;

		public bool hasMorePages = false;
		/// <summary>
		/// Position in the data view of the first design in the next row of panels; it grows by
		/// panelsPerRow for each printed row and carries over from one page to the next.
		/// </summary>
		public int startRowIndex = 0;
        public int numberOfPages = 1;
        public bool useMaxColumnTextWidths = false;
        public bool useCurrentWidths = false;
        public bool useMaxColumnWidths = false;

		/*
      Construction
     */

        public LinksPrintView(ILinksView linksview, PageSetupDialog pageSetupDialog, PrintPreviewDialog printPreviewDialog, PrintDialog printDialog, System.Drawing.Printing.PrinterSettings printerSettings, string[,] pageheaderrows,
                                easyModule currentmodule)
        {

            currentLinksView = linksview;

            this.pageSetupDialog = pageSetupDialog;
            this.printPreviewDialog = printPreviewDialog;
            this.printDialog = printDialog;
            this.printerSettings = printerSettings;

            // 20080730 header rows
            arrPageHeaderRows = pageheaderrows;

            currentModule = currentmodule;

            // 20080725
            this.linksController = new LinksPrintController(pageSetupDialog, printPreviewDialog, printDialog, printerSettings, pageheaderrows,
                currentmodule);

            this.printerSettings = printerSettings;
        }

		/// <summary>
		/// The controller computes the page layout from e first; the values are then copied here so
		/// that PrintLinkPanelData and PrintRow use the same line height, margins and page bottom
		/// as the controller's drawing methods. Without a controller the copies are skipped and
		/// PrintLinkPanelData returns at once.
		/// </summary>
		public void Print(object sender, System.Drawing.Printing.PrintPageEventArgs e) {

			// 20080725 
			if (linksController != null){

				// 20080725
				linksController.InitializePrinting(e);

				// 20080725 
				lineHeight = linksController.lineHeight;
				linesPerPage = linksController.linesPerPage;
				totalNumberOfPages = linksController.totalNumberOfPages;
				startPage = linksController.startPage;
				endPage = linksController.endPage;
				currentLineHeight = linksController.currentLineHeight;
				pageBottomYPos = linksController.pageBottomYPos;
				topMargin = linksController.topMargin;

				// 20080814 these must be picked up at startup in the linkscontroller initializeprinting method
				leftMargin = linksController.leftMargin;
			    rightMargin = linksController.rightMargin;
						
			}

            // 20080725
            PrintLinkPanelData(sender, e);
		}

        /// <summary>
        /// Prints one page. It draws the header and a rule below it, then prints rows of up to
        /// panelsPerRow designs starting at startRowIndex, moving down one panel height after each
        /// row. When no further panel fits, it writes the footer. If designs remain, it advances
        /// the page counters and stops with e.HasMorePages set, so the printing system calls Print
        /// again for the next page.
        /// </summary>
        public void PrintLinkPanelData(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            if (linksController == null)
            {
                return;
            }

            // The pens are public fields, so the previous page's pens are disposed before new ones
            // are built from the current colors.
            if (grayPen != null) grayPen.Dispose();
            if (blackPen != null) blackPen.Dispose();
            if (whitePen != null) whitePen.Dispose();
            grayPen = new Pen(colorGray);
            blackPen = new Pen(colorBlack);
            whitePen = new Pen(colorWhite);

            // 20080606 Brushes could not be a class variable
            Brush blackBrush = new SolidBrush(Color.FromArgb(0, 0, 0));
            Brush grayBrush = new SolidBrush(colorGray);

            // 20080812
            int columnIndex = 0;
            int dataSetRowIndex = 0;

            // 20080812 string format controls how to print things
            StringFormat stringFormat = new StringFormat();

            // 20080725 get font
            if (printFont == null)
            {
                // The font is created once; later pages reuse it unless the controller's font
                // settings differ, which is checked further down.
                printFont = linksController.SetPrintFont(fontName, fontSize);
            }

            // 20080725 set current line height
            if (printFont != null)
            {
                // Three units of spacing are added to the font height to get this page's line
                // height.
                currentLineHeight = printFont.GetHeight(e.Graphics) + 3;
            }

            // 20080624 Handle issue lost in constructors and recursion somehow.
            if (currentPage == 999)
            {
                // First page of a job: the sentinel becomes 1 here and in the controller, because
                // the controller numbers headers and footers from its own counter.
                currentPage = 1;
                linksController.currentPage = 1;
            }

            // 20080715 
            hasMorePages = false;

            // The controller writes the header and moves its own cursor below it; that position is
            // copied back so the rule and panels start under the header.
            printHeaderInfo(sender, e);
            currentY = linksController.currentY;

            // A one-unit-high rectangle across the printable width, drawn as the rule between the
            // header and the panels.
            Rectangle lineRectangle = new Rectangle((int)leftMargin, (int)currentY, ((int)rightMargin - (int)leftMargin), 1);
            Pen lineBlackPen = new Pen(blackBrush);
            linksController.WriteUnderlineColumn(lineRectangle, lineBlackPen, e);

            DataView dataView = null;
            DataTable dataTable = null;

            if (currentLinksView != null)
            {
                dataView = currentLinksView.CurrentDataView;
            }

            // Without a data view only the header and rule are printed, and no footer is written.
            if (dataView != null)
            {

                dataTable = dataView.Table;

                // 20110220
                if (linksController.fontSize > 0 && (printFont == null || printFont.OriginalFontName != linksController.fontName || printFont.Unit != GraphicsUnit.Point || printFont.Size != Convert.ToSingle(linksController.fontSize)))
                {
                    // Rebuilt in points whenever the controller's font name, size or unit differ
                    // from the current font, so design names follow the controller's font
                    // settings.
                    printFont = new System.Drawing.Font(linksController.fontName, Convert.ToSingle(linksController.fontSize), GraphicsUnit.Point);
                }

                // 20080814
                currentY = linksController.currentY;

                // Gap between panels and between a panel's border and its contents; PrintRow uses
                // the same value, and the two must match for the row count to fit the drawn
                // panels.
                int spaceBetweenPrintables = 10;
                Size imageSize = GetImageSize();
                // This local panelSize is used only for the row count.
                // PrintRow sets this.panelSize separately, and that one also includes three lines
                // of text height.
                Size panelSize = new Size(imageSize.Width + (spaceBetweenPrintables * 3), imageSize.Height + (spaceBetweenPrintables * 3));
                float panelWidth = rightMargin - leftMargin;
                // Integer division: a 500-unit printable width with 130-unit panels gives 3 panels
                // per row, and leftover width is left blank. If the image is wider than the
                // printable width one panel is still printed per row.
                int panelsPerRow = Math.Max(1, (int)panelWidth / panelSize.Width);
                // Set when the page-break branch has written the footer, so the end-of-job check
                // after the loop does not write a second footer on the same page.
                bool footerWritten = false;
                
                // Each pass prints one row of panels. The counter is set to startRowIndex at the
                // end of a pass and then incremented by the for statement, so another pass runs
                // only while startRowIndex + 1 is below dataView.Count.
                for (dataSetRowIndex = nextRow; dataSetRowIndex < dataView.Count; dataSetRowIndex++)
                {
                    // 20080812 left margin
                    int xOffset = (int)leftMargin;

                    // 20080812 Print the row
                    PrintRow(dataView, startRowIndex, startRowIndex + panelsPerRow, e);

                    // Moves the shared cursor down by the full panel height that PrintRow just
                    // set, plus one gap.
                    IncrementCurrentY(this.panelSize.Height + spaceBetweenPrintables);

                    // Page break when another panel would no longer fit above the page bottom.
                    // Example: with pageBottomYPos 1000 and a panel height of 200, the limit is
                    // 1000 - 200 - 10 = 790, so a cursor at 810 after the second row ends the
                    // page.
                    if (currentY >= pageBottomYPos - this.panelSize.Height - spaceBetweenPrintables)
                    {
                        // Lettering on bottom of page onward
                        linksController.WriteFooter(currentPage, e);
                        footerWritten = true;

                        // 20080626 
                        if (startRowIndex + panelsPerRow < dataView.Count)
                        {
                            // More designs follow: the cursor returns to the page top and the page
                            // number advances in both objects, so the next PrintPage call numbers
                            // its header and footer correctly.
                            SetCurrentY();
                            currentPage++;
                            linksController.currentPage++;
                            hasMorePages = true;
                            numberOfPages++;

                            // 20080625
                            startRowIndex += panelsPerRow;
                            // The row start and nextRow both move past the row just printed;
                            // nextRow is where the next page's loop begins.
                            dataSetRowIndex = startRowIndex;
                            nextRow = startRowIndex;

                            // 20080725
                            e.HasMorePages = hasMorePages;
                            linksController.hasMorePages = hasMorePages;
                            // Leaving the method ends this page; because e.HasMorePages is true,
                            // the printing system calls the handler again.
                            break;
                        }
                        else
                        {
                            // The last designs are on this page, so the job ends with it.
                            hasMorePages = false;
                        }
                    }

                    // 20080625
                    startRowIndex += panelsPerRow;
                    // Moves on to the next row of panels on the same page.
                    dataSetRowIndex = startRowIndex;

                    // 20080725
                    e.HasMorePages = hasMorePages;
                    linksController.hasMorePages = hasMorePages;
                }

                //20080813 end of print job
                if (!footerWritten && startRowIndex + panelsPerRow >= dataView.Count)
                {
                    // Lettering on bottom of page onward
                    linksController.WriteFooter(currentPage, e);
                }
            }

            // The brushes, format and rule pen are local and disposed on every page; the three pen
            // fields stay alive until the next page replaces them.
            blackBrush.Dispose();
            grayBrush.Dispose();
            stringFormat.Dispose();
            lineBlackPen.Dispose();
        }


        /// <summary>
        /// Draws one horizontal row of panels for data view positions from startIndex up to but not
        /// including endIndex, and skips positions past the end of the view. Each panel gets the
        /// design's image, the design name in a three-line area beneath it, and a border. The panel
        /// size is stored in this.panelSize for the caller's page-break test, and the method
        /// returns true once the row is drawn.
        /// </summary>
        private Boolean PrintRow(DataView dataView, int startIndex, int endIndex, System.Drawing.Printing.PrintPageEventArgs e)
        {

            Boolean success = false;

            // Used here only for the names of the design-name and embedded-image columns.
            SystemUserDAO.Designs designsDAO = new Designs();

            // Brushes could not be a class variable
            Brush blackBrush = new SolidBrush(Color.FromArgb(0, 0, 0));
            Pen blackPen = new Pen(blackBrush);
            StringFormat stringFormat = new StringFormat();

            int spaceBetweenPrintables = 10;
            int xOffset = (int)leftMargin;

            // 20080813
            int columnIndex = 0;

            // 20110219 calculate a panel
            Size imageSize = GetImageSize();
            // Example: a 100 by 100 image with a lineHeight of 12 gives a panel 10 + 100 + 10 =
            // 120 wide and 10 + 100 + 10 + 36 + 10 = 166 high.
            this.panelSize = new Size(spaceBetweenPrintables + imageSize.Width + spaceBetweenPrintables, spaceBetweenPrintables + (imageSize.Height) + spaceBetweenPrintables + ((int)lineHeight * 3) + spaceBetweenPrintables);

            //20110219 go over the range
            for (int rowIndex = startIndex; rowIndex < endIndex; rowIndex++)
            {

                // 20080624
                if (rowIndex < dataView.Count)
                {

                    // Get the value for the column in each row, and the design row. rowIndex is the number of the row, not the primary key.
                    // 20080821
                    string designName = "";
                    string designImageFilename = "";
                    string designEmbeddedImage = "";
                    // Rows are taken by position in the view, so its current sort and filter
                    // decide which designs appear and in what order.
                    DataRow designRow = dataView[rowIndex].Row;
                    designName = designRow[designsDAO.FIELD_DESIGNNAME].ToString();
                    designEmbeddedImage = designRow[designsDAO.FIELD_DESIGNEMBEDDEDIMAGE].ToString();

                    // 20090420 
                    Rectangle rect = new Rectangle(xOffset + spaceBetweenPrintables, (int)currentY + spaceBetweenPrintables, imageSize.Width, imageSize.Height);
                    // The embedded image text goes to the controller to be drawn inside rect,
                    // which starts one gap inside the panel's top-left corner.
                    if (string.IsNullOrEmpty(designEmbeddedImage) == false)
                    { 
                        // 20080821
                        writeEmbeddedImage(designEmbeddedImage, rect, e);
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(designImageFilename) == false)
                        {
                            string imageDirectory = "";
                            if(designImageFilename.StartsWith("/"))
                            {
                                imageDirectory = linksController.GetProgramDirectory();
                            }
                            using (Image image = Image.FromFile(imageDirectory + designImageFilename))
                            {
                                writeImage(image, rect, e);
                            }
                        }
                    }

                    // The name area starts one gap below the image, spans the panel width minus
                    // both side gaps, and is three lines high; in the example above it begins 120
                    // units below the panel top and measures 100 by 36.
                    Rectangle rect2 = new Rectangle(xOffset + spaceBetweenPrintables, (int)currentY + spaceBetweenPrintables + imageSize.Height + spaceBetweenPrintables, panelSize.Width-(spaceBetweenPrintables*2), (int)lineHeight * 3);
                    WriteTextColumn(designName, printFont, rect2, blackBrush, stringFormat, e);

                    // 20110219 BOX
                    Rectangle rect3 = new Rectangle(xOffset, (int)currentY, panelSize.Width, panelSize.Height);
                    // The border covers the whole panel, so it encloses both the image and the
                    // name.
                    WriteBox(rect3, blackPen, e);

                    // The next panel starts one gap to the right, so panels step by the image
                    // width plus 30, the same width PrintLinkPanelData divides into the printable
                    // width.
                    xOffset += panelSize.Width + spaceBetweenPrintables;

                }
            }

            // 20080624
            blackPen.Dispose();
            blackBrush.Dispose();
            stringFormat.Dispose();
            success = true;
            return success;

        }

        /// <summary>
        /// Drawing is forwarded only when both the controller and the linked view exist.
        /// </summary>
        public void writeEmbeddedImage(string embeddedImageText, Rectangle rectangle, System.Drawing.Printing.PrintPageEventArgs e)
        {
            if (linksController != null)
            {
                if (currentLinksView != null)
                {
                    linksController.WriteEmbeddedImage(embeddedImageText, rectangle, e);
                }
            }
        }

        public void writeImage(Image image, Rectangle rectangle, System.Drawing.Printing.PrintPageEventArgs e)
        {
            if (linksController != null)
            {
                linksController.WriteImage(image, rectangle, e);
            }
        }

        public void writeTextLine(string text, string fontName, decimal fontSize, FontStyle fontStyle, StringFormat stringFormat, System.Drawing.Printing.PrintPageEventArgs e)
        {
            if (linksController != null)
            {
                linksController.WriteTextLine(text, fontName, fontSize, fontStyle, stringFormat, e);
            }
        }

        public void writeTextLine(string text, string fontName, decimal fontSize, FontStyle fontStyle, StringFormat stringFormat, System.Drawing.Printing.PrintPageEventArgs e, Rectangle rect, int pageWidth, SizeF layoutArea)
        {
            if (linksController != null)
            {
                linksController.WriteTextLine(text, fontName, fontSize, fontStyle, stringFormat, e, rect, pageWidth, layoutArea);
            }
        }

        /// <summary>
        /// Forwards to the controller; without a controller nothing is drawn.
        /// </summary>
        public override void WriteTextColumn(string text, Font font, Rectangle rectangle, Brush foreBrush, StringFormat stringFormat, System.Drawing.Printing.PrintPageEventArgs e)
        {
            if (linksController != null)
            {
                linksController.WriteTextColumn(text, font, rectangle, foreBrush, stringFormat, e);
            }
        }

        public void WriteBox(Rectangle rectangle, Pen pen, System.Drawing.Printing.PrintPageEventArgs e)
        {
            if (linksController != null)
            {
                linksController.WriteBox(rectangle, pen, e);
            }
        }


        /*
         * 
         * Not printing methods
         * 
         */

        public void initializeFirstRowOfPages()
        {

            // 20080621 
            int rowIndex = 0;
            // Works out, counting in line heights rather than panel heights, the data view
            // position that starts each page, and hands the result to the controller. iss collects
            // these start positions as they are found, and its slot 0 stays 0 for page 1.
            int[] iss = new int[100];
            float printY = 0;
            int column = 1;
            bool printerSettingsPrintSelection = true;

            int bt = 0;
            // Nine line heights (bt from 0 to 8) are set aside for the page header before any row
            // is counted.
            for (bt = 0; bt <= 8; bt++)
            {
                printY = printY + currentLineHeight;
            }

            // 20080625 header rows
            if (arrPageHeaderRows != null)
            {
                // The loop stops below GetUpperBound(0), so a header array with 5 rows in its
                // first dimension adds 4 lines.
                for (rowIndex = 0; rowIndex < arrPageHeaderRows.GetUpperBound(0); rowIndex++)
                {
                    printY = printY + currentLineHeight;
                }
            }

            DataView dataView = null;
            if (currentLinksView != null)
            {
                dataView = currentLinksView.CurrentDataView;

                if (dataView != null)
                {

                    for (rowIndex = 0; rowIndex < dataView.Count; rowIndex++)
                    {
                        if (printerSettings != null)
                        {
                            // Both branches set the flag to true, so every row adds one line while
                            // printerSettings is present.
                            if (printerSettings.PrintRange == System.Drawing.Printing.PrintRange.Selection)
                            {
                                printerSettingsPrintSelection = true;
                            }
                            else
                            {
                                printerSettingsPrintSelection = true;
                            }
                            if (printerSettingsPrintSelection == true)
                            {
                                printY = printY + currentLineHeight;
                            }
                            // A new page starts when fewer than two lines of room remain. Example:
                            // with a line height of 15 and pageBottomYPos 300, the limit is 270;
                            // starting from 135, row 8 brings printY to 270, so page 2 begins at
                            // row 8, printY restarts at 45, and the next break falls at row 23.
                            if (printY >= pageBottomYPos - currentLineHeight - currentLineHeight)
                            {
                                // iss starts with 100 slots with slot 0 left at 0 for page one,
                                // and it grows when more page breaks are found.
                                if (column >= iss.Length)
                                {
                                    Array.Resize(ref iss, iss.Length * 2);
                                }
                                iss[column] = rowIndex;
                                column++;
                                printY = 0;
                                // 20080625 one for completeness, two for the column header, three for the column underline
                                printY = printY + currentLineHeight + currentLineHeight + currentLineHeight;
                            }
                        }
                    }
                }
            }

            // If the count ends past the limit, one more start is recorded from rowIndex, which
            // equals dataView.Count after the row loop.
            if (printY >= pageBottomYPos - currentLineHeight - currentLineHeight)
            {
                if (column >= iss.Length)
                {
                    Array.Resize(ref iss, iss.Length * 2);
                }
                iss[column] = rowIndex;
                column++;
            }


            // Trims the result to the number of starts found; column is at least 1, because slot 0
            // is always included.
            arrFirstRowOfPage = new int[column];
            for (int c = 0; c < column; c++)
            {
                arrFirstRowOfPage[c] = iss[c];
            }

            if (linksController != null)
            {
                // The controller receives this same array instance, not a copy.
                linksController.arrFirstRowOfPage = arrFirstRowOfPage;
            }

        }



        /// <summary>
        /// Resets the controller's cursor and copies it here, because PrintLinkPanelData tests
        /// currentY against the page bottom.
        /// </summary>
        public void SetCurrentY()
        {
            if (linksController != null)
            {
                linksController.SetCurrentY();
                currentY = linksController.currentY;
            }
        }

        public void IncrementCurrentY()
        {
            if (linksController != null)
            {
                linksController.IncrementCurrentY();
                currentY = linksController.currentY;
            }
        }

        /// <summary>
        /// Moves the controller's cursor down by the given height and copies the new position back.
        /// </summary>
        public void IncrementCurrentY(int panelHeight)
        {
            if (linksController != null)
            {
                linksController.IncrementCurrentY(panelHeight);
                currentY = linksController.currentY;
            }
        }

        /// <summary>
        /// Returns Regular when there is no controller.
        /// </summary>
        public FontStyle CFontStyle(string fontStyleText)
        {
            FontStyle result = FontStyle.Regular;
            if (linksController != null)
            {
                result = linksController.CFontStyle(fontStyleText);
            }
            return result;
        }

        /// <summary>
        /// Returns null when there is no controller.
        /// </summary>
        public System.Drawing.Image GetDecodedImage(string resource)
        {
            System.Drawing.Image result = null;
            if (linksController != null)
            {
                result = linksController.GetDecodedImage(resource);
            }
            return result;
        }

        /// <summary>
        /// Writes the page header through the controller. The first-page header is added only when
        /// firstPages contains the current page number with the delimiter on both sides. The
        /// regular header follows, carrying the linked view's current embedded image.
        /// </summary>
        public void printHeaderInfo(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // 20000731
            if (linksController != null)
            {
                linksController.SetFirstPages();
                firstPages = linksController.firstPages;

                if (firstPages.IndexOf(string.Concat(delimiter, currentPage, delimiter)) != -1)
                {
                    linksController.WriteFirstPageHeader(e);
                }

                // 20110224 20080730
                linksController.WriteHeader(this.currentLinksView.currentEmbeddedImage, null, e);
            }
        }
    }

}
