/*
 * Prints a grid as a chart of pages using System.Drawing printing: header rows with an optional
 * base64 image, one or two column heading rows, cell content (text, lookup values, colour bands,
 * checkboxes), borders and a footer. InitializePrinting has to run first, and its body runs only
 * once per instance. It loads the font and margin preferences, takes page and printer settings
 * from the dialogs, and sets the margins, line heights and page range. The writers share a
 * vertical cursor, currentY. SetCurrentY resets it to topMargin, and IncrementCurrentY moves it
 * down by currentLineHeight, which each text writer recomputes from the font it has just set.
 * InitializeFirstColumnOfPages and SetColumns split the columns into horizontal strips held in
 * arrFirstColumnOfPage. SetFirstPages then records which page numbers start a strip, and
 * WriteHeader reads that record to choose between the full header and the mini header.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.LinksController
{

	/// <summary>
	/// Summary description for LinksPrintController.
	/// </summary>
	public class LinksPrintController : ILinksController
	{

		#region variables
		/// <summary>
		/// Module name passed to the error logger when a resource cannot be decoded.
		/// </summary>
		private const string MODULENAME = "LinksPrintController.cs";
        /// <summary>
        /// Taken from pageSetupDialog.PageSettings. While it is null, the values derived from page
        /// size (linesPerPage, pageBottomYPos and the margins) are left as they were.
        /// </summary>
        private PageSettings pageSettings;

        /// <summary>
        /// One rectangle per grid column, built by SetColumns. The x positions restart at
        /// leftMargin at the start of each horizontal strip.
        /// </summary>
        private Rectangle[] arrColumns;
        /// <summary>
        /// The current font. SetPrintFont replaces it on every text line, so after any
        /// WriteTextLine it holds that line's font. Later measurements made with printFont use that
        /// font.
        /// </summary>
        private Font printFont;

        /// <summary>
        /// Raw margin preference text, parsed by SetMargins into left, right, top and bottom
        /// values.
        /// </summary>
        private string marginText;

        /// <summary>
        /// These colours are assigned in InitializePrintVariables and keep their default value
        /// until then.
        /// </summary>
        public Color colorGray;
        public Color colorBlack;
        public Color colorWhite;

        /// <summary>
        /// The pens are created in InitializePrintVariables and created again at the start of
        /// WriteColumnHeadingRow.
        /// </summary>
        public Pen grayPen;
        public Pen blackPen;
        public Pen whitePen;

        /// <summary>
        /// SetColumns tests these width modes in this order, and the first one that is true wins.
        /// When only useMaxColumnWidths is set, each column keeps the width computed for the column
        /// before it.
        /// </summary>
        public bool useMaxColumnTextWidths = false;
        public bool useCurrentWidths = false;
        public bool useMaxColumnWidths = false;

        /// <summary>
        /// Once-only guards for the two initialisers. Nothing in this class sets them back to
        /// false, so preferences are read only once per instance.
        /// </summary>
        private bool printVariablesInitialized = false;
        private bool printingInitialized = false;

		#endregion

		#region constructors
        /// <summary>
        /// Only stores the dialogs, the settings, the header row table and the module. Each header
        /// row holds text, font name, font size and font style in columns 0 to 3. No measuring
        /// happens until InitializePrinting.
        /// </summary>
        public LinksPrintController(
				PageSetupDialog pageSetupDialog, PrintPreviewDialog printPreviewDialog, PrintDialog printDialog,
				PrinterSettings printerSettings, string[,] pageheaderrows, easyModule currentmodule)
		{
			this.pageSetupDialog = pageSetupDialog;
			this.printPreviewDialog = printPreviewDialog;
			this.printDialog = printDialog;
			this.printerSettings = printerSettings;
			this.arrPageHeaderRows = pageheaderrows;
			this.currentModule = currentmodule;
		}
		#endregion

		#region print functions

        /// <summary>
        /// Initializes print variables needed for print methods.
        /// Gets font size and name from preferences.
        /// MUST be called before PrintAlignmentChart.
        /// </summary>
        public override void InitializePrinting(PrintPageEventArgs e)
        {
	        // On later calls nothing happens, so the page range, margins and line heights all come
	        // from the first PrintPageEventArgs.
	        if (printingInitialized == false)
	        {
		        // This must come first, because it creates printFont and loads pageSettings and
		        // printerSettings, which the steps below read.
		        InitializePrintVariables();
		        if (printFont != null)
		        {
			        if (e.Graphics != null)
			        {
				        // The font height on the printer graphics plus a 3-unit gap. For example,
				        // a font 12.5 units high gives 15.5. Column heading cells and linesPerPage
				        // use this value.
				        lineHeight = printFont.GetHeight(e.Graphics) + 3;
			        }
		        }
		        if (pageSettings != null)
		        {
			        // Example: bounds height 1100 with top and bottom margins of 100 gives 900 /
			        // 15.5, which is about 58.06 lines. These are the margins as they were before
			        // SetMargins runs below.
			        linesPerPage = (pageSettings.Bounds.Height - pageSettings.Margins.Top - pageSettings.Margins.Bottom) / lineHeight;
		        }
		        if (printerSettings != null)
		        {
			        // Example: FromPage 2 and ToPage 5 give totalNumberOfPages 4, startPage 2 and
			        // endPage 5.
			        if (printerSettings.PrintRange == PrintRange.SomePages)
			        {
				        totalNumberOfPages = printerSettings.ToPage - printerSettings.FromPage + 1;
				        startPage = printerSettings.FromPage;
				        endPage = printerSettings.ToPage;
			        }
			        else
			        {
				        // For any range other than SomePages, the page count and endPage are both
				        // 0. GetNumberOfPrintableColumns reads a count of 0 as no limit on width.
				        totalNumberOfPages = 0;
				        startPage = 1;
				        endPage = totalNumberOfPages;
			        }
		        }
		        // Writes the preference margins into the dialog's PageSettings. pageSettings
		        // refers to that same PageSettings object, so the lines below read the new
		        // margins, and this call has to stay before them.
		        SetMargins();
		        if (pageSettings != null)
		        {
			        if (pageSettings.Margins != null && pageSettings.Bounds != null)
			        {
				        // rightMargin is an x coordinate, not a width. For example, page width 850
				        // with a right margin of 50 gives 800.
				        leftMargin = pageSettings.Margins.Left;
				        rightMargin = pageSettings.Bounds.Width - pageSettings.Margins.Right;
				        topMargin = pageSettings.Margins.Top;
			        }
		        }
				if (printFont != null)
				{
					if (e != null)
					{
						if (e.Graphics != null)
						{
							// Replaces the screen-based height set in InitializePrintVariables
							// with the height on the printer graphics.
							currentLineHeight = printFont.GetHeight(e.Graphics) + 3;
						}
					}
				}
		        // Puts the cursor at topMargin for the first line.
		        SetCurrentY();
		        this.printingInitialized = true;
	        }
        }

        /// <summary>
        /// Initilaized printer variables. Gets variables from preferences.
        /// MUST be called before beginning printing.
        /// This is accessed by two seperate initialization methods:
        /// InitializePrinting(PrintPageEventArgs e) and otherwise.
        /// </summary>
        private void InitializePrintVariables()
        {
	        // Runs its body only once; the flag is set only when currentModule was available.
	        if (printVariablesInitialized == false)
	        {
		        // When the module is null nothing is loaded and the flag stays false, so the next
		        // call tries again.
		        if (currentModule != null)
		        {
			        if (currentModule.systemPreference != null)
			        {
				        fontName = currentModule.systemPreference.DefaultFontName;
				        // The font size preference is held as a decimal; the derived sizes below
				        // are scaled from it.
				        fontSize = System.Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
				        marginText = currentModule.systemPreference.Margins;
			        }

			        // The derived sizes are stored as decimal strings. For example, if fontSize is
			        // 10 and largeMultiplier is 1.5, largeFontSize becomes "15.0". Header and
			        // footer code parses them back with Convert.ToDecimal.
			        largeFontSize = Convert.ToString(this.fontSize * (decimal)largeMultiplier);
			        mediumLargeFontSize = Convert.ToString(this.fontSize * (decimal)mediumLargeMultiplier);
			        mediumFontSize = Convert.ToString(this.fontSize * (decimal)mediumMultiplier);
			        smallFontSize = Convert.ToString(this.fontSize * (decimal)smallMultiplier);

			        printFont = new Font(fontName, (float)fontSize);
			        // GetHeight without a Graphics measures at screen resolution.
			        // InitializePrinting later replaces this value with the printer-based height.
			        currentLineHeight = printFont.GetHeight() + 3;
			        // Three lines are reserved for the footer block at the bottom of the page.
			        footerHeight = currentLineHeight * 3;

			        //initialize margins
			        if (pageSetupDialog != null)
			        {
				        // Holds a reference to the dialog's own PageSettings object, so margin
				        // changes made through the dialog are seen here.
				        pageSettings = pageSetupDialog.PageSettings;
			        }

			        // Printer settings come from the print dialog first, then from the page setup
			        // dialog. If there is neither, the constructor's value is kept.
			        if (printDialog != null)
			        {
				        printerSettings = printDialog.PrinterSettings;
			        }
			        else if (pageSetupDialog != null)
			        {
				        printerSettings = pageSetupDialog.PrinterSettings;
			        }

			        if (pageSettings != null)
			        {
				        // The lowest y for content. Example: bounds bottom 1100, bottom margin
				        // 100, footerHeight 45 and line height 15 give 940. WriteFooter starts one
				        // line below this.
				        pageBottomYPos = pageSettings.Bounds.Bottom - pageSettings.Margins.Bottom
											- footerHeight - currentLineHeight;
			        }

			        // Light gray is used for heading cell fills and black for outlines.
			        colorGray = Color.FromArgb(200, 200, 200);
			        colorBlack = Color.FromArgb(0, 0, 0);
			        colorWhite = Color.FromArgb(255, 255, 255);

			        grayPen = new Pen(colorGray);
			        blackPen = new Pen(colorBlack);
			        whitePen = new Pen(colorWhite);

					printVariablesInitialized = true;
				}
	        }
        }

        /// <summary>
        /// Sets margins from int values gather from 'marginText' value.
        /// marginText must contain 4 values separated by spaces.
        /// Used to initialize margins with values from preferences.
        /// </summary>
        private void SetMargins()
        {
	        // The margin text is split on single spaces.
	        String split = " ";
	        char[] splitArray = split.ToCharArray();
	        // With no margin text the array stays empty, so all four margins become 0.
	        string[] strMarginText = new string[0];
	        if (!string.IsNullOrEmpty(marginText))
	        {
		        strMarginText = marginText.Split(splitArray);
	        }
	
	        // The text is expected in the form Margins.ToString produces, "[Margins Left=..
	        // Right=.. Top=.. Bottom=..]". Token 0 is skipped, and the closing bracket is stripped
	        // from the last token. A missing token leaves that margin at 0, and a non-numeric
	        // value makes Convert.ToInt32 throw.
	        int marginLeft = 0, marginRight = 0, marginTop = 0, marginBottom = 0;
	        //parse left
	        if (strMarginText.Length > 1) marginLeft = System.Convert.ToInt32(strMarginText[1].Replace("Left=", "").Trim());
	        //parse right
	        if (strMarginText.Length > 2) marginRight = System.Convert.ToInt32(strMarginText[2].Replace("Right=", "").Trim());
	        //parse top
	        if (strMarginText.Length > 3) marginTop = System.Convert.ToInt32(strMarginText[3].Replace("Top=", "").Trim());
	        //parse bottom
	        if (strMarginText.Length > 4) marginBottom = System.Convert.ToInt32(strMarginText[4].Replace("Bottom=", "").Replace("]", "").Trim());

	        //save margins to pageSetupDialog
	        Margins margins = new Margins(marginLeft, marginRight, marginTop, marginBottom);
	        // If the dialog or its PageSettings is null, the parsed margins are discarded.
	        if (pageSetupDialog != null)
	        {
		        if (pageSetupDialog.PageSettings != null)
		        {
			        pageSetupDialog.PageSettings.Margins = margins;
		        }
	        }
        }

        /// <summary>
        /// Writes the header for first page only.
        /// </summary>
        /// <param name="e"></param>
        public override void WriteFirstPageHeader(PrintPageEventArgs e)
        {
	        // The title always starts at the top margin, whatever earlier output moved the cursor.
	        SetCurrentY();
	        StringFormat stringFormat = new StringFormat();
	        stringFormat.Alignment = StringAlignment.Center;
	        // A null largeFontSize parses to 0, and SetPrintFont then falls back to 8 points.
	        WriteTextLine(GetFriendlyFullProgramName() + " Chart", fontName, System.Convert.ToDecimal(largeFontSize), FontStyle.Bold, stringFormat, e);
	        // Printing an empty string still moves the cursor down one large-font line, which
	        // leaves a gap under the title.
	        WriteTextLine("", fontName, System.Convert.ToDecimal(largeFontSize), FontStyle.Bold, stringFormat, e);
	        stringFormat = null;
        }

        /// <summary>
        /// Writes the header for all pages.
        /// </summary>
        /// <param name="e"></param>
        public override void WriteHeader(string embeddedImageText, Image currentImage, PrintPageEventArgs e)
        {
	        //headerRows[x, 0] = "text";
	        //headerRows[x, 1] = "fontname";
	        //headerRows[x, 2] = "fontsize";
	        //headerRows[x, 3] = "fontstyle";
	        int headerRows_text = 0;
	        // Column indexes into each header row: text, font name, font size, font style.
	        int headerRows_fontname = 1;
	        int headerRows_fontsize = 2;
	        int headerRows_fontstyle = 3;

	        StringFormat stringFormatHeader = new StringFormat();
	        // With SetTabStops, the first stop is 40 from the start and the next is 80 beyond
	        // that. WriteTextLine indents wrapped lines with two tabs, which reach that second
	        // stop.
	        float[] tabStopHeader = {40f, 80f};

	        //initial rightmargin
	        float initialRightMargin = rightMargin;

	        stringFormatHeader.SetTabStops(0.0F, tabStopHeader);
	        stringFormatHeader.Alignment = StringAlignment.Near;
	        // When firstPages has not been built, neither the full header nor the mini header is
	        // printed.
	        if (firstPages != null)
	        {
		        // The page number is wrapped in the delimiter before searching, so page 1 cannot
		        // match inside 11.
		        if (firstPages.IndexOf(delimiter + currentPage.ToString() + delimiter) != -1)
		        {
			        // The image is drawn at the current y without moving the cursor, so the first
			        // header row starts at the same height.
			        WriteEmbeddedImage(embeddedImageText, e);
			        if (arrPageHeaderRows != null)
			        {
				        // GetLength(0) is the number of rows, so every header row is printed,
				        // as in WriteImage.
				        for (int i = 0; i < arrPageHeaderRows.GetLength(0); i++)
				        {
					        // Header rows beyond linesPerPage are skipped.
					        if (i < linesPerPage)
					        {
						        // Rows with null text are skipped entirely and take no vertical
						        // space.
						        if (arrPageHeaderRows[i, headerRows_text] != null)
						        {
							        // True only for the last row, where rightMargin is reset to
							        // the saved value before writing.
							        if (i + 1 > arrPageHeaderRows.GetUpperBound(0))
							        {
								        rightMargin = initialRightMargin;
							        }
							        // A null font size string parses to 0, which SetPrintFont
							        // turns into 8. A non-numeric size string throws.
							        WriteTextLine(arrPageHeaderRows[i, headerRows_text],
											        arrPageHeaderRows[i, headerRows_fontname],
											        System.Convert.ToDecimal(arrPageHeaderRows[i, headerRows_fontsize]),
											        CFontStyle(arrPageHeaderRows[i, headerRows_fontstyle]),
											        stringFormatHeader, e);
						        }
					        }
				        }
			        }
		        }
		        else
		        {
			        // Pages that do not start a horizontal strip get the shorter header.
			        rightMargin = initialRightMargin;
			        writeMiniHeader(e);
		        }
	        }
	        rightMargin = initialRightMargin;
	        stringFormatHeader = null;
        }

        /// <summary>
        /// Writes the mini-header to print.  Happens on pages without the detailed header. 
        /// Called by WriteHeader method.
        /// </summary>
        /// <param name="e"></param>
        private void writeMiniHeader(PrintPageEventArgs e)
        {
	        //headerRows[x, 0] = "text";
	        //headerRows[x, 1] = "fontname";
	        //headerRows[x, 2] = "fontsize";
	        //headerRows[x, 3] = "fontstyle";
	        int headerRows_text = 0;
	        int headerRows_fontname = 1;
	        int headerRows_fontsize = 2;
	        int headerRows_fontstyle = 3;

	        StringFormat stringFormatHeader = new StringFormat();
	        float[] tabStopHeader = {40, 80};

	        stringFormatHeader.SetTabStops(0.0F, tabStopHeader);
	        stringFormatHeader.Alignment = StringAlignment.Near;

	        // Row 1 of the header table is the only row repeated on these pages.
	        const int tr_chartorientationfooter_title = 1;

	        if (arrPageHeaderRows != null)
	        {
		        // GetLength(0) counts only the rows of the 2D array. With two or more rows,
		        // row 1 always exists.
		        if (arrPageHeaderRows.GetLength(0) > tr_chartorientationfooter_title)
		        {
			        WriteTextLine(	arrPageHeaderRows[tr_chartorientationfooter_title, headerRows_text],
									arrPageHeaderRows[tr_chartorientationfooter_title, headerRows_fontname],
									System.Convert.ToDecimal(arrPageHeaderRows[tr_chartorientationfooter_title, headerRows_fontsize]),
									CFontStyle(arrPageHeaderRows[tr_chartorientationfooter_title, headerRows_fontstyle]),
									stringFormatHeader, e);
		        }
	        }

	        // A rectangle one unit high works as a rule across the page under the header text,
	        // drawn in mid-gray by WriteBorderColumn.
	        WriteBorderColumn(new Rectangle((int)leftMargin, (int)currentY, (int)rightMargin - (int)leftMargin, 1),
								new Pen(Color.FromArgb(0, 0, 0)), e);

	        // The body font is restored after the header row's font replaced printFont, so later
	        // cell text and measurements use the default face.
	        string currentFontName = getFontName(fontName);

	        decimal currentFontSize = getFontSize(fontSize);

	        printFont = SetPrintFont(currentFontName, currentFontSize);

	        stringFormatHeader = null;
        }

        /// <summary>
        /// Writes the image stored in string 'embeddedImageText' at current y position.
        /// </summary>
        /// <param name="embeddedImageText"></param>
        /// <param name="e"></param>
        public override void WriteEmbeddedImage(string embeddedImageText, PrintPageEventArgs e)
        {
	        // Nothing is drawn for an empty or null string.
	        if (!string.IsNullOrEmpty(embeddedImageText))
	        {
		        // A failed decode yields null. getImageRectangle then returns an empty rectangle
		        // and WriteImage draws nothing.
		        Image imagetoPrint = GetDecodedImage(embeddedImageText);
		        Rectangle rectangle = getImageRectangle(imagetoPrint);
		        WriteImage(imagetoPrint, rectangle, e);
	        }
        }

        /// <summary>
        /// Writes an image based on a given rectangle and adds a box around the given image.
        /// </summary>
        /// <param name="embeddedImageText"></param>
        /// <param name="rectangle"></param>
        /// <param name="e"></param>
        public override void WriteEmbeddedImage(string embeddedImageText, Rectangle rectangle, PrintPageEventArgs e)
        {
	        // Same as the other overload, but the caller's rectangle is used and a box is drawn
	        // around it.
	        if (!string.IsNullOrEmpty(embeddedImageText))
	        {
		        Image imagetoPrint = GetDecodedImage(embeddedImageText);
		        WriteImage(imagetoPrint, rectangle, e);
		        WriteBox(rectangle, blackPen, e);
	        }
        }

        /// <summary>
        /// Creates a rectangle based on size of given image.
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        private Rectangle getImageRectangle(Image image)
        {
	        // A null image yields an empty rectangle at the origin.
	        Rectangle rectangle = new Rectangle(0, 0, 0, 0);
	        if (image != null)
	        {
		        //176 X 144
		        int maxpicturewidth = 176;
		        // The image is fitted into half of a 176 by 144 area, that is 88 by 72. An image
		        // no taller than 72 is drawn stretched into the full 88 by 72.
		        int maxpictureheight = 144;
		        int maxwidth = maxpicturewidth / 2;
		        int maxHeight = maxpictureheight / 2;
		        // Example: a 200x100 image scales by 72/100 to 144 wide, which exceeds 88, so it
		        // is rescaled by 88/200, giving 88x44. A 50x144 image scales by 0.5 to 25x72.
		        if (image.Height > maxHeight)
		        {
			        decimal fHeightNume = maxHeight;
			        decimal fHeightDeno = image.Height;
			        decimal fHeightCal = fHeightNume / fHeightDeno;
			        int nNewWidth = System.Convert.ToInt32(image.Width * fHeightCal);
			        if (nNewWidth > maxwidth)
			        {
				        decimal fWidthNume = maxwidth;
				        decimal fWidthDeno = image.Width;
				        decimal fWidthCal = fWidthNume / fWidthDeno;
				        maxHeight = System.Convert.ToInt32(image.Height * fWidthCal);
			        }
			        else
			        {
				        maxwidth = System.Convert.ToInt32(image.Width * fHeightCal);
			        }
		        }

		        //set image in header.
		        int xImage = System.Convert.ToInt32(rightMargin - (maxpicturewidth - maxwidth) / 2 - 50);
		        // The image is centred vertically within 144 and then raised by 10. A height of 44
		        // lands at currentY + 40.
		        int yImage = System.Convert.ToInt32(currentY) + (maxpictureheight - maxHeight) / 2 - 10;
		        rectangle = new Rectangle(xImage, yImage, maxwidth, maxHeight);
	        }
	        return rectangle;
        }

        /// <summary>
        /// Writes image.
        /// </summary>
        /// <param name="image"></param>
        /// <param name="rectangle"></param>
        /// <param name="e"></param>
        public override void WriteImage(Image image, Rectangle rectangle, PrintPageEventArgs e)
        {
	        // A null image or null event argument draws nothing; the image is stretched to fill
	        // the rectangle.
	        if (image != null && e != null)
	        {
		        if (e.Graphics != null)
		        {
			        e.Graphics.DrawImage(image, rectangle);
		        }
	        }
        }

        /// <summary>
        /// Writes the header for all pages.
        /// </summary>
        /// <param name="e"></param>
        public override void WriteImage(PrintPageEventArgs e)
        {
	        //headerRows[x, 0] = "text";
	        //headerRows[x, 1] = "fontname";
	        //headerRows[x, 2] = "fontsize";
	        //headerRows[x, 3] = "fontstyle";
	        int headerRows_text = 0;
	        // Same header-row layout as in WriteHeader. This overload prints every row without an
	        // image and without checking whether the page starts a strip.
	        int headerRows_fontname = 1;
	        int headerRows_fontsize = 2;
	        int headerRows_fontstyle = 3;

	        StringFormat stringFormatHeader = new StringFormat();
	        float[] tabStopHeader = {40, 80};

	        stringFormatHeader.SetTabStops(0.0F, tabStopHeader);
	        stringFormatHeader.Alignment = StringAlignment.Near;
	        if (arrPageHeaderRows != null)
	        {
		        // Like WriteHeader, this loop covers every header row, including the last.
		        for (int i = 0; i < arrPageHeaderRows.GetLength(0); i++)
		        {
			        if (i < linesPerPage)
			        {
				        if (arrPageHeaderRows[i, headerRows_text] != null)
				        {
					        WriteTextLine(arrPageHeaderRows[i, headerRows_text],
											arrPageHeaderRows[i, headerRows_fontname],
											System.Convert.ToDecimal(arrPageHeaderRows[i, headerRows_fontsize]),
											CFontStyle(arrPageHeaderRows[i, headerRows_fontstyle]),
											stringFormatHeader, e);
				        }
			        }
		        }
	        }
	        stringFormatHeader = null;
        }

        /// <summary>
        /// Writes the initial column header row to print.  Determines which columns will be visible 
        /// from the column header text.  If text is blank, then do not print this column.
        /// </summary>
        /// <param name="e"></param>
        public override void WriteColumnHeadingRow(bool printSourceMatchHeading, GridColumnStylesCollection gridColumnStyles, PrintPageEventArgs e)
        {
	        // starting_column is the end of the current strip, exclusive. paddingWidth is added to
	        // each column, as SetColumns does.
	        int column, starting_column = 0;
	        int paddingWidth = 10;
	        // The pens are recreated on every heading row.
	        grayPen = new Pen(colorGray);
	        blackPen = new Pen(colorBlack);
	        whitePen = new Pen(colorWhite);

	        StringFormat stringFormatHeader = new StringFormat();
	        stringFormatHeader.Alignment = StringAlignment.Center;

	        Brush blackBrush = new SolidBrush(Color.FromArgb(0, 0, 0));
	        Brush grayBrush = new SolidBrush(colorGray);
	        Pen gradyPen = new Pen(colorGray);

	        string currentFontName = getFontName(fontName);
	        decimal currentFontSize = getFontSize(fontSize);
	        Font boldFont = new Font(currentFontName, (float)currentFontSize, FontStyle.Bold);

	        Rectangle headerRectangle;   // x, y, width, height
	        // Heading cells are laid out left to right from the left margin.
	        int xPos = (int)leftMargin;

	        // The optional group heading row moves the cursor down by itself before these
	        // headings.
	        if (printSourceMatchHeading == true)
	        {
		        writeMultiColumnHeadingRow(gridColumnStyles, e);
	        }

	        // With no strip table, no headings are drawn, but the cursor still moves down one
	        // line.
	        if (arrFirstColumnOfPage != null)
	        {
		        //determine starting column.
		        if (currentPageWide + 1 >= arrFirstColumnOfPage.Length)
		        {
			        starting_column = gridColumnStyles.Count;
		        }
		        else
		        {
			        starting_column = arrFirstColumnOfPage[currentPageWide + 1];
		        }

		        //print column headings
		        for (column = arrFirstColumnOfPage[currentPageWide]; column < starting_column; column++)
		        {
			        DataGridColumnStyle currentGridColumnStyles = gridColumnStyles[column];

			        // Zero-width columns take no space.
			        if (currentGridColumnStyles.Width > 0)
			        {
				        // A blank header still uses its width, so later headings line up with the
				        // cells. The SpacerSwatch column is drawn even when its header is blank.
				        if (currentGridColumnStyles.HeaderText == "" && currentGridColumnStyles.MappingName != "SpacerSwatch")
				        {
					        //don't show headers of blank columns.
				        }
				        else
				        {
					        // The cell height is lineHeight from InitializePrinting, not the
					        // current line height.
					        headerRectangle = new Rectangle(xPos, (int)currentY, currentGridColumnStyles.Width + paddingWidth, (int)lineHeight);
					        WriteColorColumn(grayBrush, gradyPen, headerRectangle, e);
					        WriteTextColumn(currentGridColumnStyles.HeaderText, boldFont, headerRectangle, blackBrush, stringFormatHeader, e);
				        }
				        xPos += currentGridColumnStyles.Width + paddingWidth;
			        }
		        }
	        }
	        stringFormatHeader = null;
	        blackBrush = null;
	        grayBrush = null;
	        gradyPen = null;

	        // The next line is spaced by whatever font printFont holds at this point.
	        if (printFont != null)
	        {
		        currentLineHeight = printFont.GetHeight(e.Graphics) + 3;
	        }
	        IncrementCurrentY();
        }

        /// <summary>
        /// If the grid contains vendor columns and we need to print two headers, then write 
        /// the first (multi cell) header row.  'type' determines whether we write the match
        /// column heading is in the first column or centered above the three match columns.
        /// </summary>
        private void writeMultiColumnHeadingRow(GridColumnStylesCollection gridColumnStyles, PrintPageEventArgs e)
        {
	        // Both heading texts come from module preferences and stay empty when those are
	        // missing.
	        string sourceHeadingText = "";
	        string matchHeadingText = "";
	        if (currentModule != null)
	        {
		        if (currentModule.modulePreference != null)
		        {
			        sourceHeadingText = currentModule.modulePreference.SourceColumnHeadingText;
			        matchHeadingText = currentModule.modulePreference.MatchColumnHeadingText;
		        }
	        }

	        StringFormat stringFormatHeader = new StringFormat();

	        // count is the width of the source group before the spacer, spacerWidth the spacer's
	        // width, and matchWidth the width after it. count1 is the spacer's index and starts at
	        // columnCount, meaning no spacer has been found.
	        int column, count = 0, count1 = 0, spacerWidth = 0, matchWidth = 0, start_column = 0, paddingWidth = 10;
	        Brush blackBrush = new SolidBrush(Color.FromArgb(0, 0, 0));
	        Brush grayBrush = new SolidBrush(colorGray);
	        Pen gradyPen = new Pen(colorGray);

	        string currentFontName = getFontName(fontName);
	        decimal currentFontSize = getFontSize(fontSize);
	        Font boldFont = new Font(currentFontName, (float)currentFontSize, FontStyle.Bold);

	        int columnCount = 0;
	        if (gridColumnStyles != null)
	        {
		        columnCount = gridColumnStyles.Count;
	        }

	        count1 = columnCount;

	        if (arrFirstColumnOfPage != null)
	        {
		        //determine starting column.
		        if (currentPageWide + 1 >= arrFirstColumnOfPage.Length)
		        {
			        start_column = columnCount;
		        }
		        else
		        {
			        start_column = arrFirstColumnOfPage[currentPageWide + 1];
		        }

		        // The loop runs to columnCount, but only columns before start_column, which belong
		        // to the current strip, are measured.
		        for (column = arrFirstColumnOfPage[currentPageWide]; column < columnCount; column++)
		        {

			        DataGridColumnStyle currentGridColumnStyles = gridColumnStyles[column];

			        if (column < start_column)
			        {
				        if (column < gridColumnStyles.Count)
				        {
					        // Once the SpacerSwatch column is found, columns before it belong to
					        // source, the spacer to padding and later columns to match. The spacer
					        // gets width + 10 even when its width is 0.
					        if (currentGridColumnStyles.MappingName == "SpacerSwatch")
					        {
						        count1 = column;
					        }
					        if (column < count1)
					        {
						        if (currentGridColumnStyles.Width > 0)
						        {
							        count += currentGridColumnStyles.Width + paddingWidth;
						        }
					        }
					        else
					        {
						        if (column == count1)
						        {
							        spacerWidth = currentGridColumnStyles.Width + paddingWidth;
						        }
						        else
						        {
							        if (currentGridColumnStyles.Width > 0)
							        {
								        matchWidth += currentGridColumnStyles.Width + paddingWidth;
							        }
						        }
					        }
				        }
			        }
		        }
	        }

	        // With no spacer on this strip, the whole width becomes one match band without text.
	        // Example: columns 100 and 50 give 110 + 60 = 170 for the band.
	        if (count1 == columnCount)
	        {
		        matchWidth = count;
		        count = 0;
		        spacerWidth = 0;
	        }

	        currentFontName = getFontName(fontName);
	        // The row uses the medium-large size. An empty size string gives 0, and getFontSize
	        // then falls back to fontSize or 8.
	        if (string.IsNullOrEmpty(mediumLargeFontSize))
	        {
		        currentFontSize = new decimal(0);
	        }
	        else
	        {
		        currentFontSize = Convert.ToDecimal(mediumLargeFontSize);
	        }

	        currentFontSize = getFontSize(currentFontSize);
	        boldFont = new Font(currentFontName, (float)currentFontSize, FontStyle.Bold);

	        if (e != null)
	        {
		        if (e.Graphics != null)
		        {
			        currentLineHeight = boldFont.GetHeight(e.Graphics) + 3;
		        }
	        }
	        // The cursor moves down one medium-large line before the bands are drawn, which leaves
	        // a gap of that height above them.
	        IncrementCurrentY();

	        // Example: source widths 100 and 50, a spacer of 20, and match widths 80 and 80 give
	        // bands 170, 30 and 180 wide at offsets 0, 170 and 200.
	        int sourceParseTabY = Convert.ToInt32(currentY);
	        //Create rectangles.
	        Rectangle sourceParseRectangle = new Rectangle(new Point((int)leftMargin, sourceParseTabY), new Size(count, (int)currentLineHeight));
	        Rectangle paddingRectangle = new Rectangle(new Point((int)leftMargin + count, sourceParseTabY), new Size(spacerWidth, (int)currentLineHeight));
	        Rectangle matchParseRectangle = new Rectangle(new Point((int)leftMargin + count + spacerWidth, sourceParseTabY), new Size(matchWidth, (int)currentLineHeight));

	        stringFormatHeader.Alignment = StringAlignment.Near;

	        if (sourceParseRectangle.Width > 0)
	        {
		        WriteColorColumn(grayBrush, gradyPen, sourceParseRectangle, e);
		        WriteTextColumn(sourceHeadingText, boldFont, sourceParseRectangle, blackBrush, stringFormatHeader, e);
	        }

	        if (paddingRectangle.Width > 0)
	        {
		        WriteColorColumn(grayBrush, gradyPen, paddingRectangle, e);
		        WriteTextColumn("", boldFont, paddingRectangle, blackBrush, stringFormatHeader, e);
	        }

	        if (matchParseRectangle.Width > 0)
	        {
		        WriteColorColumn(grayBrush, gradyPen, matchParseRectangle, e);
		        // The match heading text is written only when a spacer was found on this strip.
		        if (count1 != columnCount)
		        {
			        WriteTextColumn(matchHeadingText, boldFont, matchParseRectangle, blackBrush, stringFormatHeader, e);
		        }
	        }

	        if (e != null)
	        {
		        if (e.Graphics != null)
		        {
			        currentLineHeight = boldFont.GetHeight(e.Graphics) + 3;
		        }
	        }
	        // Moves the cursor below the bands so the column headings start underneath.
	        IncrementCurrentY();

	        stringFormatHeader.Alignment = StringAlignment.Center;
	        currentFontName = getFontName(fontName);
	        currentFontSize = getFontSize(fontSize);
	        boldFont = new Font(currentFontName, (float)currentFontSize, FontStyle.Bold);
	        stringFormatHeader = null;

	        blackBrush = null;
	        grayBrush = null;
	        gradyPen = null;
        }

        /// <summary>
        /// writes a text row to print.  Print the text horizontally with the stringFormat alignment specified by
        /// the stringFormat variable.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="e"></param>
        /// <param name="fontname"></param>
        /// <param name="fontsize"></param>
        /// <param name="fontStyle"></param>
        public override void WriteTextLine(string text, string fontname, decimal fontsize, FontStyle fontStyle, StringFormat stringFormat, PrintPageEventArgs e)
        {
	        // Null text is treated as an empty string, so one empty line is still printed and the
	        // cursor still moves down.
	        if (text == null)
	        {
		        text = "";
	        }
	        int lastTextIndex = 0, lastsplitindex = 0;
	        // The shared yPos follows the start of this line.
	        yPos = currentY;

	        // Replaces the shared printFont, so this line's font stays in effect for later
	        // callers.
	        printFont = SetPrintFont(fontname, fontsize, fontStyle);

	        if (e != null)
	        {
		        if (e.Graphics != null)
		        {
			        currentLineHeight = printFont.GetHeight(e.Graphics) + 3;
		        }
	        }
	        // One line high across the full printable width, between leftMargin and rightMargin.
	        Rectangle rect = new Rectangle((int)leftMargin, (int)yPos, (int)rightMargin - (int)leftMargin, (int)currentLineHeight);
	        int printingHeight = System.Convert.ToInt32(rightMargin - leftMargin);
	        SizeF layoutArea = new SizeF(rightMargin - leftMargin, currentLineHeight);
	        int totalChars = 0;
	        int linesFilled;
	        SizeF measuredSize = new SizeF();
	        if (e != null)
	        {
		        if (e.Graphics != null)
		        {
			        // With a one-line layout area, totalChars becomes the number of characters
			        // that fit on one line. Without graphics it stays 0.
			        measuredSize = e.Graphics.MeasureString(text, printFont, layoutArea, stringFormat, out totalChars, out linesFilled);
		        }
	        }

	        string splitText = text;
	        string s = "";
	        int splitIndex = 0;
	        int thisPagesCharCount = totalChars;
	        string numbersInString = "";
	        // A tab after the first character causes wrapped continuation lines to be indented by
	        // two tabs, so they line up past the tab stops. A tab at index 0 does not count.
	        if (splitText.IndexOf("\t") > 0)
	        {
		        numbersInString = "\t\t";
	        }
	        else
	        {
		        numbersInString = "";
	        }

	        // Both literal backslash-r-backslash-n text and real CRLF pairs become the marker
	        // "&#10;". This lengthens the text relative to the measured count.
	        string delimiter = "&#10;";
	        splitText = splitText.Replace("\\r\\n", "&#10;");
	        splitText = splitText.Replace("\r\n", "&#10;");
	        splitText = splitText.Replace("\\r\\n", "&#10;");

	        do
	        {
		        // If everything fits on one line, the whole text is printed in a single pass.
		        if (totalChars < splitText.Length)
		        {
			        // The final piece takes whatever characters remain.
			        if (splitIndex + totalChars > splitText.Length)
			        {
				        //take the remaining characters.
				        thisPagesCharCount = splitText.Length - splitIndex;
			        }
			        else
			        {
				        //find new line characters
				        if (splitText.Length > splitIndex + totalChars - 1 && splitIndex + totalChars - 1 >= 0)
				        {
					        // Looks back from the end of the measured window for the last
					        // line-break marker.
					        lastsplitindex = splitText.LastIndexOf(delimiter, splitIndex + totalChars - 1, totalChars);
				        }

				        if (lastsplitindex >= 0)
				        {
					        if (lastsplitindex + delimiter.Length >= splitIndex)
					        {
						        // A marker at the current start is consumed on its own, printing
						        // as a line break. Otherwise the piece ends just before the
						        // marker.
						        thisPagesCharCount = lastsplitindex == splitIndex ? delimiter.Length : lastsplitindex - splitIndex;
					        }
					        else
					        {
						        if (splitText.Length > splitIndex + totalChars - 1)
						        {
							        //if last space is less than splitindex, find next space.
							        thisPagesCharCount = splitText.LastIndexOf(" ", splitIndex + totalChars - 1) - splitIndex;
						        }
					        }
				        }
				        else
				        {
					        //if last space is less than splitindex, find next space.
					        thisPagesCharCount = splitText.LastIndexOf(" ", splitIndex + totalChars - 1) - splitIndex;
				        }

				        // With no space found, the rest of the text is taken as one piece, clamped
				        // below to what remains.
				        if (thisPagesCharCount < 0 || thisPagesCharCount > splitText.Length)
				        {
					        thisPagesCharCount = splitText.Length;
				        }

				        if (splitIndex + thisPagesCharCount > splitText.Length)
				        {
					        thisPagesCharCount = splitText.Length - splitIndex;
				        }
			        }
		        }
		        s = splitText.Substring(splitIndex, thisPagesCharCount);
		        // Continuation pieces lose one leading space and get the two-tab indent when the
		        // text had a tab.
		        if (splitIndex > 0)
		        {
			        if (s != "")
			        {
				        if (s.Substring(0, 1) == " ")
				        {
					        s = s.Substring(1);
				        }
			        }
			        //Add two tabs.
			        s = numbersInString + s;
		        }
		        splitIndex += thisPagesCharCount;

		        // A piece that is only the tab indent with nothing consumed moves the index
		        // forward by one, so it is not repeated.
		        if (thisPagesCharCount == 0)
		        {
			        if (s == "\t\t")
			        {
				        splitIndex++;
			        }
		        }

		        //Switch character code to carage return for printing.
		        s = s.Replace("&#10;", "\\r\\n");
		        // Any "#10;" not preceded by "&", such as part of a marker cut between two pieces,
		        // is deleted.
		        s = s.Replace("#10;", "");
		        // Markers become real CRLF before drawing.
		        s = s.Replace("\\r\\n", "\r\n");

		        if (e != null)
		        {
			        if (e.Graphics != null)
			        {
				        PrintFunctions.DrawString(e.Graphics, s, printFont, Brushes.Black, rect, stringFormat);
			        }
		        }
		        // Each piece moves the cursor down one line height, and the rectangle follows it.
		        IncrementCurrentY();
		        rect.Y = (int)currentY;
		        // If a pass consumed nothing, the rest of the text is skipped so the loop cannot
		        // repeat forever.
		        if (lastTextIndex == splitIndex)
		        {
			        splitIndex = splitText.Length;
		        }
		        lastTextIndex = splitIndex;
	        }
	        while (splitIndex < splitText.Length);
        }

        /// <summary>
        /// Writes a text row to print on a specific rectangle. Print the text to the rectangle with the 
        /// stringFormat alignment specified by the stringFormat variable.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="e"></param>
        /// <param name="fontname"></param>
        /// <param name="fontsize"></param>
        /// <param name="fontStyle"></param>
        /// <param name="stringFormat"></param>
        /// <param name="rect"></param>
        /// <param name="pageWidth"></param>
        /// <param name="layoutArea"></param>
        public override void WriteTextLine(string text, string fontname, decimal fontsize, FontStyle fontStyle, StringFormat stringFormat, PrintPageEventArgs e, Rectangle rect, int pageWidth, SizeF layoutArea)
        {
	        // Like the other overload, but the caller supplies the rectangle and layout area, and
	        // no line-break markers are handled.
	        yPos = currentY;
	        printFont = SetPrintFont(fontname, fontsize, fontStyle);
	        if (e != null)
	        {
		        if (e.Graphics != null)
		        {
			        currentLineHeight = printFont.GetHeight(e.Graphics) + 3;
		        }
	        }
	        int totalChars = 0;
	        int linesFilled;
	        SizeF measuredSize = new SizeF();
	        if (e != null)
	        {
		        if (e.Graphics != null)
		        {
			        // Without graphics, totalChars stays 0, and the first piece is chosen by the
			        // space search below.
			        measuredSize = e.Graphics.MeasureString(text, printFont, layoutArea, stringFormat, out totalChars, out linesFilled);
		        }
	        }

	        string splitText = text;
	        int splitIndex = 0;
	        int thisPagesCharCount = totalChars;
	        string s;
	        string numbersInString = "";
	        if (splitText.IndexOf("\t") > 0)
	        {
		        numbersInString = "\t\t";
	        }
	        else
	        {
		        numbersInString = "";
	        }

	        do
	        {
		        // If the measured count covers the whole text, one pass prints it all.
		        if (totalChars < splitText.Length)
		        {
			        if (splitIndex + thisPagesCharCount > splitText.Length)
			        {
				        //take the remaining characters.
				        thisPagesCharCount = splitText.Length - splitIndex;
			        }
			        else
			        {
				        //find the last space in here and calculate numCharsToDraw from there so we don't
				        //split a line in the middle of the word.
				        thisPagesCharCount = splitText.LastIndexOf(" ", splitIndex + thisPagesCharCount) - splitIndex;
				        // After the first piece, the window for the space search is the previous
				        // piece's length rather than the measured count. A non-positive result
				        // takes the rest of the text.
				        if (thisPagesCharCount <= 0 || thisPagesCharCount > splitText.Length)
				        {
					        thisPagesCharCount = splitText.Length;
				        }

				        if (splitIndex + thisPagesCharCount > splitText.Length)
				        {
					        thisPagesCharCount = splitText.Length - splitIndex;
				        }
			        }
		        }
		        // Same example as the other overload: "alpha beta gamma" with 11 fitting prints
		        // "alpha beta" and then "gamma".
		        s = splitText.Substring(splitIndex, thisPagesCharCount);
		        if (splitIndex > 0)
		        {
			        if (s.Substring(0, 1) == " ")
			        {
				        s = s.Substring(1);
			        }
			        //Add two tabs.
			        s = numbersInString + s;
		        }
		        // The loop ends once the index passes the original text length, since this
		        // overload does not change the text.
		        splitIndex += thisPagesCharCount;
		        if (e != null)
		        {
			        if (e.Graphics != null)
			        {
				        PrintFunctions.DrawString(e.Graphics, s, printFont, Brushes.Black, rect, stringFormat);
			        }
		        }
		        IncrementCurrentY();
		        rect.Y = (int)currentY;
	        }
	        while (splitIndex < text.Length);
        }

        /// <summary>
        /// Writes database value ID numberValue to rectangle for a drop down column 
        /// (aka illustrations, vendors, tr_department lookup).  Return string
        /// representation of value and call WriteTextColumn.
        /// </summary>
        /// <param name="numberValue"></param>
        /// <param name="mappingName"></param>
        /// <param name="font"></param>
        /// <param name="rectangle"></param>
        /// <param name="foreBrush"></param>
        /// <param name="stringFormat"></param>
        /// <param name="e"></param>
        public override void WriteDropDownColumn(int numberValue, string mappingName, Font font,  
						Rectangle rectangle, Brush foreBrush, StringFormat stringFormat, PrintPageEventArgs e)
        {
	        // An unknown ID leaves the cell text empty, which is still drawn.
	        string formattedValue = "";
	        CategoryItems categoryItems = new CategoryItems();
	        // Looks up the category item by its ID and shows its name field.
	        DataRow cellValue = categoryItems.Find(numberValue);
	        if (cellValue != null)
	        {
		        formattedValue = cellValue[categoryItems.FIELD_CATEGORYITEMNAME].ToString();
	        }
	        cellValue = null;
	        categoryItems = null;
	        WriteTextColumn(formattedValue, font, rectangle, foreBrush, stringFormat, e);
        }

        /// <summary>
        /// Writes a row for a standard column with strings.  Uses .NET display, 
        /// which does some value checking.
        /// </summary>
        public override void WriteTextColumn(
						string text, Font font, 
						Rectangle rectangle, 
						Brush foreBrush, StringFormat stringFormat, PrintPageEventArgs e)
        {
	        // The text goes through FormatStringForDisplay before it is drawn.
	        CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
	        text = commonFormatFunctions.FormatStringForDisplay(text);

	        if (e != null)
	        {
		        if (e.Graphics != null)
		        {
			        PrintFunctions.DrawString(e.Graphics, text, font, foreBrush, rectangle, stringFormat);
		        }
	        }
	        commonFormatFunctions = null;
        }

        /// <summary>
        /// Writes a row for a color column.
        /// </summary>
        public override void WriteColorColumn(Brush brush, Pen pen, Rectangle rectangle, 
						PrintPageEventArgs e)
        {
	        if (e != null)
	        {
		        if (e.Graphics != null)
		        {
			        // The outline is drawn first and then filled. The mid-gray border from
			        // WriteBorderColumn is drawn last, so it shows over the fill.
			        e.Graphics.DrawRectangle(pen, rectangle);
			        e.Graphics.FillRectangle(brush, rectangle);
		        }
	        }
	        WriteBorderColumn(rectangle, new Pen(colorBlack), e);
        }

        /// <summary>
        /// Writes a row for a color column with two colors in different segments.
        /// </summary>
        public override void WriteColorColumn(Brush[] brush, Pen pen, Rectangle rectangle, 
						PrintPageEventArgs e)
        {
	        // The rectangle is split evenly by integer division. Example: width 100 with 3 brushes
	        // gives three 33-wide segments at x + 0, x + 33 and x + 66. An empty array draws
	        // nothing.
	        if (brush.Length > 0)
	        {
		        rectangle.Width = rectangle.Width / brush.Length;
	        }

	        for (int count = 0; count < brush.Length; count++)
	        {
		        if (count != 0)
		        {
			        // Each later segment starts where the previous one ended.
			        rectangle.X += rectangle.Width;
		        }
		        if (e != null)
		        {
			        if (e.Graphics != null)
			        {
				        e.Graphics.DrawRectangle(pen, rectangle);
				        e.Graphics.FillRectangle(brush[count], rectangle);
			        }
		        }
		        WriteBorderColumn(rectangle, new Pen(colorBlack), e);
	        }
        }

        /// <summary>
        /// Writes checkbox.
        /// </summary>
        public override void WriteCheckBoxColumn(string text, Font font, Rectangle rectangle, Brush foreBrush, StringFormat stringFormat, PrintPageEventArgs e)
        {
	        Pen blackPen = new Pen(Color.FromArgb(0, 0, 0));
	        // The checkbox is a 10 by 10 square centred in the cell.
	        int width = 10;
	        int height = 10;
	        if (e != null)
	        {
		        if (e.Graphics != null)
		        {
			        //Draw checkbox
			        e.Graphics.DrawRectangle(blackPen, rectangle.X + rectangle.Width / 2 - width / 2, rectangle.Y + rectangle.Height / 2 - height / 2, width, height);
			        // Only the exact strings "True" and "1" count as checked; the comparison is
			        // case-sensitive.
			        if (text == "True" || text == "1")
			        {
				        if (currentModule != null)
				        {
					        if (currentModule.systemConfig_System != null)
					        {
						        // The check mark icon is read from the program directory's images
						        // folder for every checked cell and disposed after drawing.
						        using (Image checkMark = global::System.Drawing.Image.FromFile(currentModule.systemConfig_System.Directory_Program + "images/CHECKMRK.ICO"))
						        {
							        e.Graphics.DrawImage(checkMark, rectangle.X + rectangle.Width / 2 - width / 2, rectangle.Y + rectangle.Height / 2 - height / 2, width, height);
						        }
					        }
				        }
			        }
		        }
	        }

	        // The cell border is drawn whether or not the box is checked.
	        WriteBorderColumn(rectangle, new Pen(colorBlack), e);
        }

        /// <summary>
        /// Writes a border around a cell.
        /// </summary>
        public override void WriteBorderColumn(Rectangle rectangle, 
						Pen pen, 
						PrintPageEventArgs e)
        {
	        // Borders are drawn in mid-gray (150,150,150) with a pen created and disposed here.
	        Pen myPen = new Pen(Color.FromArgb(150, 150, 150));
	        if (e != null)
	        {
		        if (e.Graphics != null)
		        {
			        e.Graphics.DrawRectangle(myPen, rectangle);
		        }
	        }
	        myPen.Dispose();
        }
        /// <summary>
        /// Draws a black line along the rectangle's top edge only.
        /// </summary>
        public override void WriteAbovelineColumn(Rectangle rectangle, Pen pen, PrintPageEventArgs e)
        {
	        Pen myPen = new Pen(colorBlack);

	        Point point1 = new Point(rectangle.X, rectangle.Y);
	        Point point2 = new Point(rectangle.X + rectangle.Width, rectangle.Y);
	        if (e != null)
	        {
		        if (e.Graphics != null)
		        {
			        e.Graphics.DrawLine(myPen, point1, point2);
		        }
	        }
        }

        /// <summary>
        /// Draws a black line along the rectangle's bottom edge only.
        /// </summary>
        public override void WriteUnderlineColumn(Rectangle rectangle, Pen pen, PrintPageEventArgs e)
        {
	        Pen myPen = new Pen(colorBlack);

	        Point point1 = new Point(rectangle.X, rectangle.Y + rectangle.Height);
	        Point point2 = new Point(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height);
	        if (e != null)
	        {
		        if (e.Graphics != null)
		        {
			        e.Graphics.DrawLine(myPen, point1, point2);
		        }
	        }

        }

        /// <summary>
        /// Draws only the left vertical edge, using the caller's pen.
        /// </summary>
        public override void WriteLeftBorderColumn(Rectangle rectangle, Pen pen, PrintPageEventArgs e)
        {
	        Pen myPen = new Pen(colorGray);
	        Point point1 = new Point(rectangle.X, rectangle.Y);
	        Point point2 = new Point(rectangle.X, rectangle.Y + rectangle.Height);
	        if (e != null)
	        {
		        if (e.Graphics != null)
		        {
			        e.Graphics.DrawLine(pen, point1, point2);
		        }
	        }
        }

        /// <summary>
        /// Draws only the right vertical edge, using the caller's pen.
        /// </summary>
        public override void WriteRightBorderColumn(Rectangle rectangle, Pen pen, PrintPageEventArgs e)
        {
	        Pen myPen = new Pen(colorGray);
	        Point point1 = new Point(rectangle.X + rectangle.Width, rectangle.Y);
	        Point point2 = new Point(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height);
	        if (e != null)
	        {
		        if (e.Graphics != null)
		        {
			        e.Graphics.DrawLine(pen, point1, point2);
		        }
	        }
        }

        /// <summary>
        /// Only one edge of each helper rectangle is drawn, so their small widths and heights do
        /// not matter. The sides use the caller's pen, and the top and bottom come out black from
        /// WriteAbovelineColumn.
        /// </summary>
        public override void WriteBox(Rectangle rectangle, Pen pen, PrintPageEventArgs e)
        {
	        Pen myPen = new Pen(colorGray);
	        //left
	        Rectangle rec = new Rectangle(rectangle.X, rectangle.Y, 2, rectangle.Height);
	        // The left and right sides are drawn with WriteLeftBorderColumn, which draws only the
	        // left vertical edge of each rectangle. The top and bottom use WriteAbovelineColumn.
	        WriteLeftBorderColumn(rec, pen, e);
	        //top
	        rec = new Rectangle(rectangle.X, rectangle.Y, rectangle.Width, 5);
	        // The top edge is drawn at the image rectangle's y.
	        WriteAbovelineColumn(rec, pen, e);
	        //bottom
	        rec = new Rectangle(rectangle.X, rectangle.Y + rectangle.Height, rectangle.Width, 10);
	        // The bottom line is the top edge of a rectangle starting at y + height.
	        WriteAbovelineColumn(rec, pen, e);
	        //right
	        rec = new Rectangle(rectangle.X + rectangle.Width, rectangle.Y, 2, rectangle.Height);
	        // The right side is the left edge of a rectangle starting at x + width.
	        WriteLeftBorderColumn(rec, pen, e);
        }

        /// <summary>
        /// Writes footer.
        /// </summary>
        /// <param name="pageNumber"></param>
        /// <param name="e"></param>
        public override void WriteFooter(int pageNumber, PrintPageEventArgs e)
        {
	        // The footer position does not depend on where content stopped; it is always one line
	        // below pageBottomYPos.
	        currentY = pageBottomYPos + currentLineHeight;    // set to right above footer
	        StringFormat stringFormatFooter = new StringFormat();
	        stringFormatFooter.Alignment = StringAlignment.Center;

			float initialRightMargin = rightMargin;
			if (pageSettings != null)
			{
				if (pageSettings.Margins != null)
				{
					// rightMargin temporarily becomes a width, because the rule rectangle takes a
					// width. Example: 850 - 50 - 50 = 750. It is restored right after.
					rightMargin = pageSettings.Bounds.Width - pageSettings.Margins.Right - pageSettings.Margins.Left;
				}
			}
			WriteBorderColumn(new Rectangle((int)leftMargin, (int)currentY, 
												(int)rightMargin, 1), 
												new Pen(Color.FromArgb(0, 0,0)), e);
			rightMargin = initialRightMargin;
			
			float initialLineHeight = currentLineHeight;
			// A 3-unit gap separates the rule from the page number.
			currentLineHeight = 3;
			IncrementCurrentY();
			currentLineHeight = initialLineHeight;

			string currentFontName = getFontName(fontName);
			decimal currentFontSize = getFontSize(fontSize);

			//Paint page info in the middle, at the bottom.
			WriteTextLine("Page " + Convert.ToString(pageNumber), currentFontName, currentFontSize, FontStyle.Regular, stringFormatFooter, e);

			//Paint copyright in the middle, at the bottom.
			string copyright = "";
			if (currentModule != null)
			{
				if (currentModule.systemConfig_System != null)
				{
					copyright = currentModule.systemConfig_System.Copyright;
				}
			}
			if (smallFontSize == null)
			{
				smallFontSize = "1";
			}
			WriteTextLine(copyright, fontName, Convert.ToDecimal(smallFontSize), FontStyle.Italic, stringFormatFooter, e);
	        // The cursor returns to the top margin for the next page.
	        SetCurrentY();
	        stringFormatFooter = null;
        }

        /// <summary>
        /// Sets font size and returns font, then returns font.
        /// </summary>
        /// <returns></returns>
        public override Font SetPrintFont(string fontname, decimal fontsize, FontStyle fontstyle)
        {
	        // An empty font name falls back to Microsoft Sans Serif, and a size of zero or less
	        // falls back to 8. The result is also stored in printFont.
	        if (string.IsNullOrEmpty(fontname))
	        {
		        fontname = "Microsoft Sans Serif";
	        }
	        if (fontsize <= 0)
	        {
		        fontsize = 8;
	        }
	        printFont = new Font(fontname, (float)fontsize, fontstyle);
	        return printFont;
        }

        /// <summary>
        /// Creates string containing page and column position where you can 
        /// find new pages.
        /// Called from InitializeFirstColumnOfPages.
        /// </summary>
        public override void SetFirstPages()
        {
	        // Page 1 always starts a strip.
	        firstPages = delimiter + "1" + delimiter;
	        if (arrFirstColumnOfPage != null)
	        {
		        for (int count = 1; count < arrFirstColumnOfPage.Length; count++)
		        {
			        if (arrFirstRowOfPage != null)
			        {
				        // Each later strip's first page is (rows + 1) × strip index. Example: 3
				        // row pages and 3 strips give pages 1, 4 and 8, each wrapped in the
				        // delimiter.
				        firstPages += delimiter + Convert.ToString((arrFirstRowOfPage.Length + 1) * count) + delimiter;
			        }
		        }
	        }
        }

        /// <summary>
        /// Sets the x and y coordinates for the start of each column + header.
        /// Includes blank header columns.
        /// </summary>
        public override void SetColumns(System.Data.DataView dataView, GridColumnStylesCollection gridColumnStyles,
													ILinksController.ChartTypes currentChartType, Graphics graphics)
        {
	        int columnTotalWidth = 0;
	        int count = 0;
	        int width = 0;
	        int paddingWidth = 10;
	        int page = 1;
	        int currentPage2 = 1;
	        // Only the table's column count and, for text-width mode, its rows are used here.
	        DataView currentdataview = dataView;
	        if (currentdataview != null)
	        {
		        DataTable currentTable = currentdataview.Table;
		        if (currentTable != null)
		        {
			        arrColumns = new Rectangle[currentTable.Columns.Count];
			        int r = (int)leftMargin;     //y

			        if (gridColumnStyles != null)
			        {
				        int columnCount = gridColumnStyles.Count;
				        // This is the index of the last printable column, not a count.
				        int numberOfColumToPrint = GetNumberOfPrintableColumns(gridColumnStyles);
				        arrColumns = new Rectangle[columnCount];
				        foreach (DataGridColumnStyle column in gridColumnStyles)
				        {
					        string currentcolumnname = column.HeaderText;
					        // While no strip table exists, no rectangles are built. The first call
					        // only creates the table at the end, and a later call builds the
					        // rectangles.
					        if (arrFirstColumnOfPage != null)
					        {
						        if (count >= gridColumnStyles.Count)
						        {
							        width = 0;
						        }
						        else if (column == null)
						        {
							        width = 0;
						        }
						        else if (column.Width == 0)
						        {
							        width = 0;
						        }
						        else
						        {
							        // On a chart that is a single strip, the last printable column
							        // takes all remaining width. Example: 700 available with 520
							        // used gives 180.
							        if (count == numberOfColumToPrint && arrFirstColumnOfPage.Length == 1)
							        {
								        width = (int)(rightMargin - leftMargin) - columnTotalWidth;
							        }
							        else
							        {
								        if (useMaxColumnTextWidths == true)
								        {
									        width = GetMaxColumnTextWidth(count, gridColumnStyles, currentChartType, dataView, graphics) + paddingWidth;
								        }
								        else if (useCurrentWidths == true)
								        {
									        width = column.Width + paddingWidth;
								        }
								        else if (useMaxColumnWidths == true)
								        {
									        //do nothing.
								        }
								        else
								        {
									        width = column.Width + paddingWidth;
								        }
							        }
						        }

						        // A width equal to the padding alone, for instance when the
						        // measured text width is 0, is treated as a hidden column.
						        if (width == paddingWidth)
						        {
							        width = 0;
						        }
						        columnTotalWidth += width;

						        // Example: 700 available with widths 300, 300 and 200 overflows at
						        // the third column. The next strip then starts at that column, and
						        // its rectangle returns to leftMargin.
						        if (columnTotalWidth > (rightMargin - leftMargin))
						        {
							        page++;
							        hasMorePages = true;
							        if (arrFirstColumnOfPage == null)
							        {
								        InitializeFirstColumnOfPages(gridColumnStyles);
							        }
							        if (arrFirstColumnOfPage != null)
							        {
								        // If the previous strip also began at this column, 0 is
								        // stored instead.
								        if (arrFirstColumnOfPage[currentPage2 - 1] == count)
								        {
									        arrFirstColumnOfPage[currentPage2] = 0;
								        }
								        else
								        {
									        arrFirstColumnOfPage[currentPage2] = count;
								        }
							        }
							        currentPage2++;
							        columnTotalWidth = width;
							        r = (int)leftMargin;
						        }

						        yPos = currentY;
						        // On the first strip, the last printable column is widened by the
						        // space that remains.
						        if (currentPage2 == 1)
						        {
							        if (count == numberOfColumToPrint)
							        {
								        width += System.Convert.ToInt32(rightMargin - leftMargin) - columnTotalWidth;
							        }
						        }
						        // Rectangles use the y position at the time of this call and
						        // lineHeight as their height.
						        arrColumns[count] = new Rectangle(
									        new Point(r, (int)yPos), 
									        new Size(width, (int)lineHeight));
						        r += width;
					        }
					        count++;
				        }
				        if (arrFirstColumnOfPage == null)
				        {
					        InitializeFirstColumnOfPages(gridColumnStyles);
				        }
			        }
		        }
	        }
        }

        /// <summary>
        /// Get the number of columns used for display.
        /// </summary>
        /// <returns></returns>
        public override int GetNumberOfPrintableColumns(GridColumnStylesCollection gridColumnStyles)
        {
	        // Returns the index of the last column that has a nonzero width and no "SWATCH" in its
	        // mapping name, case-insensitive, or 0 if there is none.
	        int number = 0;
	        int widthForHeading = 0;

	        if (gridColumnStyles != null)
	        {
		        for (int count = 0; count < gridColumnStyles.Count;count++)
		        {
			        DataGridColumnStyle column = gridColumnStyles[count];
			        // Example: widths 100, 0, 200, a swatch column and 150 qualify at indexes 0, 2
			        // and 4, so the result is 4.
			        if (column.Width != 0 && column.MappingName.ToUpper().IndexOf("SWATCH") == -1)
			        {
				        if (totalNumberOfPages > 0)
				        {
					        widthForHeading += column.Width;
					        // With a page range set, columns count only while their summed widths
					        // fit the printable width times endPage. For example, 700 and endPage
					        // 2 give a limit of 1400.
					        if (widthForHeading <= (rightMargin - leftMargin) * endPage)
					        {
						        number = count;
					        }
				        }
				        else
				        {
					        number = count;
				        }
			        }
		        }
	        }

	        return number;
        }

        /// <summary>
        /// Sets number of columns to be printed by page. Saves as a string representation
        /// of integers in firstColumnOfPages(x, 0).  Parse to analyze.
        /// </summary>
        public override int[] InitializeFirstColumnOfPages(GridColumnStylesCollection gridColumnStyles)
        {
	        int columnCount = 0;
	        int tempWidth = 0;
	        int pageTempWidth = 1;
	        int printLength;
	        int paddingWidth = 10;
	        int allColumnsWidth = 0;
	        int newPageColumn = 1;

	        if (gridColumnStyles != null)
	        {
		        columnCount = gridColumnStyles.Count;

		        for (int count = 0; count < columnCount; count++)
		        {
			        // The first pass estimates the number of strips from all columns, including
			        // hidden ones, each padded by 10.
			        allColumnsWidth += gridColumnStyles[count].Width + paddingWidth;
		        }
		        tempWidth = allColumnsWidth;
	        }
	        if (allColumnsWidth > (rightMargin - leftMargin))
	        {
		        printLength = tempWidth;
		        if (printLength > (rightMargin - leftMargin))
		        {
			        pageTempWidth++;
		        }
		        do
		        {
			        // Example: a total of 1600 with 700 available gives 3 strips (1600, 900, 200),
			        // and exactly 1400 gives 2.
			        printLength = System.Convert.ToInt32(printLength - (rightMargin - leftMargin));
			        if (printLength > (rightMargin - leftMargin))
			        {
				        pageTempWidth++;
			        }
		        }
		        while (printLength > (rightMargin - leftMargin));
	        }

	        // A total that fits within one page width leaves a single strip starting at column 0.
	        arrFirstColumnOfPage = new int[pageTempWidth];
	        arrFirstColumnOfPage[0] = 0;
	        int width = 0;
	        allColumnsWidth = 0;
	        int numberOfColumToPrint = GetNumberOfPrintableColumns(gridColumnStyles);
	        // Columns before the last printable index are placed, and the last of those fills the
	        // remaining width.
	        for (int columnCounter = 0; columnCounter < numberOfColumToPrint; columnCounter++)
	        {
		        if (gridColumnStyles != null)
		        {
			        if (columnCounter >= gridColumnStyles.Count)
			        {
				        width = 0;
			        }
			        else if (gridColumnStyles[columnCounter].Width == 0)
			        {
				        width = 0;
			        }
			        else
			        {
				        if (columnCounter == numberOfColumToPrint - 1)
				        {
					        width = (int)(rightMargin - leftMargin) - allColumnsWidth;
				        }
				        else
				        {
					        width = gridColumnStyles[columnCounter].Width + paddingWidth;
				        }
			        }
		        }

		        if (width == paddingWidth)
		        {
			        width = 0;
		        }

		        allColumnsWidth += width;
		        if (allColumnsWidth > (rightMargin - leftMargin))
		        {
			        // The column that overflows starts the next strip, and the running total
			        // restarts with its width.
			        arrFirstColumnOfPage[newPageColumn] = columnCounter;
			        allColumnsWidth = width;
			        newPageColumn++;
		        }
	        }
	        // The page count becomes the number of strips actually found.
	        totalNumberOfPages = newPageColumn;
	        if (arrFirstColumnOfPage.Length > 1 && arrFirstColumnOfPage[arrFirstColumnOfPage.Length - 1] == 0)
	        {
		        // An unused last slot is set to the last printable column index.
		        arrFirstColumnOfPage[arrFirstColumnOfPage.Length - 1] = numberOfColumToPrint;     //make last page last column.
	        }

	        return arrFirstColumnOfPage;
        }

        /// <summary>
        /// Returns the max text width of the grid column values including the header text!  Returns '0'
        /// if invalid inforamtion is passed in or a null string has been measured.
        /// </summary>
        public override int GetMaxColumnTextWidth(int columnIndex, GridColumnStylesCollection gridColumnStyles, ILinksController.ChartTypes currentChartType, DataView dataView, Graphics graphics)
        {
	        float maxMeasureStringWidth = 0;
	        if (gridColumnStyles != null)
	        {
		        // An index outside the column collection measures as 0.
		        if (columnIndex >= gridColumnStyles.Count)
		        {
			        return 0;
		        }
		        if (currentChartType != ILinksController.ChartTypes.AvailableSewingPatterns)
		        {
			        // Hidden columns measure as zero, except for the AvailableSewingPatterns chart.
			        if (gridColumnStyles[columnIndex].Width == 0)
			        {
				        return 0;
			        }
		        }
		        DataView currentdataview = dataView;
		        if (currentdataview != null)
		        {
			        DataTable currentTable = currentdataview.Table;
			        if (currentTable != null)
			        {
				        // The header is measured in bold at the preference font. Values are
				        // measured in the current printFont.
				        Font currentFont = new Font(fontName, (float)fontSize, FontStyle.Bold);
				        string columnMappingName = gridColumnStyles[columnIndex].MappingName;

				        //measure column values
				        Graphics g = graphics;
				        SizeF stringSize = new SizeF(0, 0);
				        maxMeasureStringWidth = g.MeasureString(gridColumnStyles[columnIndex].HeaderText.ToString(), currentFont).Width;
				        // Every row of the underlying table is measured, including rows filtered
				        // out of the DataView.
				        foreach (DataRow row in currentTable.Rows)
				        {
					        stringSize = g.MeasureString(row[columnMappingName].ToString(), printFont);
					        if (stringSize.Width > maxMeasureStringWidth)
					        {
						        maxMeasureStringWidth = stringSize.Width;
					        }
				        }
			        }
		        }
	        }

	        // The widest measurement is rounded to an integer.
	        return System.Convert.ToInt32(maxMeasureStringWidth);
        }

        /// <summary>
        /// Sets current y position for primary vertical printer usage.
        /// </summary>
        public override void SetCurrentY()
        {
	        // Starts a new page's content at the top margin.
	        currentY = topMargin;
        }

        /// <summary>
        /// Increments currentY for primary vertical printer usage.
        /// </summary>
        public override void IncrementCurrentY()
        {
	        // Moves down by the line height most recently set by a text writer.
	        currentY += currentLineHeight;
        }

        /// <summary>
        /// Increments currentY for primary vertical printer usage.
        /// </summary>
        public override void IncrementCurrentY(int panelHeight)
        {
	        // Moves down by an explicit height instead of the line height.
	        currentY += panelHeight;
        }

        #endregion

        #region private methods

        /// <summary>
        /// decodes string 'resource' to cast to 'SystemType'.
        /// </summary>
        /// <param name="resource"></param>
        /// <param name="restype"></param>
        /// <returns></returns>
        private object decodeResource(string Resource, string SystemType)
        {
	        // in case we've got line-breaks or tabs or spaces inside the string, remove them.
	        Resource = Resource.Replace("\n", "");
	        // Whitespace is stripped so that wrapped base64 text still decodes.
	        Resource = Resource.Replace("\r", "");
	        Resource = Resource.Replace("\t", "");
	        Resource = Resource.Replace(" ", "");
	        return decodeResourceFromBase64(Resource, SystemType);
        }
		#endregion

		#region util methods

        /// <summary>
        /// Returns stream of bytes from string intended for one pictures.  
        /// String has been encoded 
        /// offline and passed here.   Returns object.  
        /// </summary>
        /// <param name="resource"></param>
        /// <param name="restype"></param>
        /// <returns></returns>
        private Object decodeResourceFromBase64(string resource, string restype)
        {
	        Object res = null;
	        if (!string.IsNullOrEmpty(resource))
	        {
		        // Invalid base64 makes FromBase64String throw outside the try block, so that
		        // exception reaches the caller.
		        byte[] data = Convert.FromBase64String(resource);
		        MemoryStream memoryStream = new MemoryStream(data);

		        // The string type decodes the bytes as UTF-8 text.
		        if (restype == "System.String")
		        {
			        res = Encoding.UTF8.GetString(data);
		        }
		        else
		        {
			        // Image, icon and cursor decode errors are logged and leave the result null;
			        // type names that are not recognised also give null.
			        try
			        {
				        if (restype == "System.Drawing.Image")
				        {
					        res = Image.FromStream(memoryStream);
				        }
				        if (restype == "System.Drawing.Icon")
				        {
					        res = new Icon(memoryStream);
				        }
				        if (restype == "System.Windows.Forms.Cursor")
				        {
					        res = new Cursor(memoryStream);
				        }

			        }
			        catch (Exception e)
			        {
				        errorLogger.LogError(MODULENAME, "decodeResourceFromBase64(string resource, string restype)", e.Message + Environment.NewLine + "resource = " + resource + Environment.NewLine + "restype = " + restype, e.StackTrace, e);
			        }
		        }
		        // An image keeps reading from its stream, so the stream stays open for it.
		        if (!(res is Image)) memoryStream.Close();
	        }
	        return res;
        }

        /// <summary>
        /// Returns the decoded image, or null if decoding failed.
        /// </summary>
        public override Image GetDecodedImage(string resource)
        {
	        return (System.Drawing.Image)decodeResource(resource, "System.Drawing.Image");
        }

        /// <summary>
        /// Gets fontsize from method parameter, common variable fontSize, or defaults to 8.
        /// </summary>
        /// <param name="fontsize"></param>
        /// <returns></returns>
        private decimal getFontSize(decimal fontsize)
        {
	        // Precedence is the argument, then the fontSize field, then 8. Example: an argument of
	        // 0 with fontSize 10 gives 10.
	        decimal currentFontSize = new decimal(8);
	        if (fontsize > 0)
	        {
		        currentFontSize = fontsize;
	        }
	        else if (fontSize > 0)
	        {
		        currentFontSize = fontSize;
	        }
	        return currentFontSize;
        }

        /// <summary>
        /// Gets font name from method parameter, common variable fontName, or defaults to 'Microsoft San Serif'.  
        /// </summary>
        /// <param name="fontname"></param>
        /// <returns></returns>
        private string getFontName(string fontname)
        {
	        // Precedence is the argument, then the fontName field, then Microsoft Sans Serif.
	        string currentFontName = "Microsoft Sans Serif";
	        if (!string.IsNullOrEmpty(fontname))
	        {
		        currentFontName = fontname;
	        }
	        else
	        {
		        if (!string.IsNullOrEmpty(fontName))
		        {
			        currentFontName = fontName;
		        }
	        }
	        return currentFontName;
        }

        /// <summary>
        /// Returns the program name from the system configuration, or an empty string.
        /// </summary>
        /// <returns></returns>
        public string GetFriendlyFullProgramName()
        {
	        // Used for the chart title on the first page.
	        string programName = "";
	        if (currentModule != null)
	        {
		        if (currentModule.systemConfig_System != null)
		        {
			        programName = currentModule.systemConfig_System.ProgramName;
		        }
	        }
	        return programName;
        }

		#endregion

	}

}
