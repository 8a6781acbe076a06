/*
 * Draws a grid chart onto printed pages: preferences for font, size and margins are read once, the
 * page geometry is measured, and the header, column headings, cells and footer are then written
 * while one shared vertical cursor, currentY, moves down the page. InitializePrinting has to run
 * before the writing methods, because it sets the margins, lineHeight, linesPerPage and
 * pageBottomYPos they use. InitializeFirstColumnOfPages splits the columns into page-wide strips
 * in arrFirstColumnOfPage; the heading methods and SetFirstPages read that array together with the
 * base class's arrFirstRowOfPage and currentPageWide. Each write moves currentY by
 * currentLineHeight, which is reset by whichever font was measured last, so the order of calls
 * decides the spacing.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.DatagridController
{
	/// <summary>
	/// Draws a chart's grid on printed pages for DatagridViewPrintView: header rows, column
	/// headings, text, check box and lookup cells, and the footer.
	/// </summary>
	public class DatagridPrintController : IDatagridController
	{
		private const string MODULENAME = "DatagridPrintController.cs";
		/// <summary>
		/// Mapping name of the column that splits source columns from match columns; its heading
		/// cell is drawn even when its heading text is empty.
		/// </summary>
		private const string SPACERCOLUMN = "SpacerSwatch";

		/// <summary>
		/// Taken from the page setup dialog; while it is null, the margins and linesPerPage keep
		/// their base class values.
		/// </summary>
		private PageSettings pageSettings;
		private Font printFont;
		/// <summary>
		/// Raw margins preference text, parsed by setMargins.
		/// </summary>
		private string marginText;
		/// <summary>
		/// Wraps each page number in firstPages so that searching for ",1," cannot match inside
		/// ",11,".
		/// </summary>
		private string delimiter = ",";

		private string fontName = "Microsoft Sans Serif";
		/// <summary>
		/// 0 means no size is set yet; getFontSize then falls back to 8.
		/// </summary>
		private decimal fontSize = 0;
		/// <summary>
		/// The derived sizes are kept as text and read back through toDecimal, which uses the body
		/// size when the text does not parse.
		/// </summary>
		private string largeFontSize;
		private string mediumLargeFontSize;
		private string smallFontSize;

		public Color colorGray;
		public Color colorBlack;
		public Color colorWhite;
		public Pen blackPen;

		/// <summary>
		/// Both flags make their setup run once per controller; the shown code never resets them.
		/// </summary>
		private bool printVariablesInitialized = false;
		private bool printingInitialized = false;

		public DatagridPrintController(PageSetupDialog pageSetupDialog, PrintPreviewDialog printPreviewDialog, PrintDialog printDialog,
			PrinterSettings printerSettings, string[,] pageheaderrows, easyModule currentmodule)
		{
			// Only stores the dialogs and header rows; nothing is measured until
			// InitializePrinting runs.
			this.pageSetupDialog = pageSetupDialog;
			this.printPreviewDialog = printPreviewDialog;
			this.printDialog = printDialog;
			this.printerSettings = printerSettings;
			this.arrPageHeaderRows = pageheaderrows;
			this.pageHeaderRows = pageheaderrows;
			this.currentModule = currentmodule;
		}

		#region "Initialization"
		/// <summary>
		/// Reads fonts and margins from the preferences and measures the page once per controller.
		/// </summary>
		public override void InitializePrinting(PrintPageEventArgs e)
		{
			if (printingInitialized)
			{
				return;
			}
			// The preferences have to be read first, since printFont is needed to measure the line
			// height.
			initializePrintVariables();
			if (printFont != null && e != null && e.Graphics != null)
			{
				// Measured again against the printer's graphics, which replaces the device-free
				// height from initializePrintVariables; the 3 adds a gap between lines.
				lineHeight = printFont.GetHeight(e.Graphics) + 3;
				currentLineHeight = lineHeight;
			}
			if (printerSettings != null)
			{
				// For pages 3 to 5 this gives 3 pages, start 3 and end 5; any other range starts
				// at page 1 and leaves the total and the end page at 0.
				if (printerSettings.PrintRange == PrintRange.SomePages)
				{
					totalNumberOfPages = printerSettings.ToPage - printerSettings.FromPage + 1;
					startPage = printerSettings.FromPage;
					endPage = printerSettings.ToPage;
				}
				else
				{
					totalNumberOfPages = 0;
					startPage = 1;
					endPage = 0;
				}
			}
			// Runs before the margins are read below: pageSettings is the same object as
			// pageSetupDialog.PageSettings, so the parsed margins are applied here.
			setMargins();
			if (pageSettings != null)
			{
				if (lineHeight > 0)
				{
					linesPerPage = (pageSettings.Bounds.Height - pageSettings.Margins.Top - pageSettings.Margins.Bottom) / lineHeight;
				}
				leftMargin = pageSettings.Margins.Left;
				// An x coordinate rather than a width: a page 850 wide with a right margin of 100
				// gives 750.
				rightMargin = pageSettings.Bounds.Width - pageSettings.Margins.Right;
				topMargin = pageSettings.Margins.Top;
				// The lowest y for body lines, which leaves room for the three-line footer and one
				// more line; a bottom of 1100, a margin of 100, a footer of 60 and a line of 20
				// give 920.
				pageBottomYPos = pageSettings.Bounds.Bottom - pageSettings.Margins.Bottom - footerHeight - currentLineHeight;
			}
			SetCurrentY();
			printingInitialized = true;
		}

		private void initializePrintVariables()
		{
			if (printVariablesInitialized)
			{
				return;
			}
			// With no module or no preferences, the default font name, a size of 0 (later 8) and
			// no margins text are used.
			if (currentModule != null && currentModule.systemPreference != null)
			{
				if (!string.IsNullOrEmpty(currentModule.systemPreference.DefaultFontName))
				{
					fontName = currentModule.systemPreference.DefaultFontName;
				}
				fontSize = Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
				marginText = currentModule.systemPreference.Margins;
			}
			fontSize = getFontSize(fontSize);
			// The multipliers come from the base class; a size of 10 and a multiplier of 1.5 give
			// a large size of 15, stored as text.
			largeFontSize = Convert.ToString(fontSize * (decimal)largeMultiplier);
			mediumLargeFontSize = Convert.ToString(fontSize * (decimal)mediumLargeMultiplier);
			smallFontSize = Convert.ToString(fontSize * (decimal)smallMultiplier);

			printFont = new Font(fontName, (float)fontSize);
			currentLineHeight = printFont.GetHeight() + 3;
			lineHeight = currentLineHeight;
			footerHeight = currentLineHeight * 3;

			if (pageSetupDialog != null)
			{
				pageSettings = pageSetupDialog.PageSettings;
			}
			// The print dialog's settings come first; those of the page setup dialog are used only
			// when there is no print dialog and none were passed in.
			if (printDialog != null)
			{
				printerSettings = printDialog.PrinterSettings;
			}
			else if (pageSetupDialog != null && printerSettings == null)
			{
				printerSettings = pageSetupDialog.PrinterSettings;
			}

			// Gray fills heading backgrounds; the pen draws rules and check boxes.
			colorGray = Color.FromArgb(200, 200, 200);
			colorBlack = Color.FromArgb(0, 0, 0);
			colorWhite = Color.FromArgb(255, 255, 255);
			blackPen = new Pen(colorBlack);
			printVariablesInitialized = true;
		}

		/// <summary>
		/// The margins preference reads like Margins.ToString(): "[Margins Left=.. Right=.. Top=.. Bottom=..]".
		/// An empty preference keeps the page setup's own margins.
		/// </summary>
		private void setMargins()
		{
			if (string.IsNullOrEmpty(marginText) || pageSetupDialog == null || pageSetupDialog.PageSettings == null)
			{
				return;
			}
			// "[Margins Left=50 Right=50 Top=60 Bottom=60]" splits into five parts, and parts[1]
			// "Left=50" becomes 50; any text with fewer parts keeps the existing margins.
			string[] parts = marginText.Split(' ');
			if (parts.Length < 5)
			{
				return;
			}
			try
			{
				int left = Convert.ToInt32(parts[1].Replace("Left=", "").Trim());
				int right = Convert.ToInt32(parts[2].Replace("Right=", "").Trim());
				int top = Convert.ToInt32(parts[3].Replace("Top=", "").Trim());
				int bottom = Convert.ToInt32(parts[4].Replace("Bottom=", "").Replace("]", "").Trim());
				pageSetupDialog.PageSettings.Margins = new Margins(left, right, top, bottom);
			}
			catch (FormatException ex)
			{
				// A part that is not a number is logged and the margins stay as they were.
				errorLogger.LogError(MODULENAME, "setMargins()", ex.Message + Environment.NewLine + "margins = " + marginText, ex.StackTrace, ex);
			}
		}
		#endregion

		#region "Header"
		/// <summary>
		/// Page one of each page-wide strip gets the title, the picture and the header rows;
		/// the other pages get the one-line mini header.
		/// </summary>
		public override void PrintHeaderInfo(GridColumnStylesCollection gridColumnStyles, string embeddedImage, Image currentImage, object sender, PrintPageEventArgs e)
		{
			// Rebuilt on each page; with ",1,5,9," pages 1, 5 and 9 get the full header.
			SetFirstPages();
			SetCurrentY();
			if (firstPages.IndexOf(delimiter + currentPage.ToString() + delimiter) != -1)
			{
				StringFormat titleFormat = new StringFormat();
				titleFormat.Alignment = StringAlignment.Center;
				// The title is the program name followed by " Chart", centred in the large size
				// and bold.
				WriteTextLine(GetProgramName() + " Chart", fontName, Convert.ToDecimal(largeFontSize), FontStyle.Bold, titleFormat, e);
				// The picture does not move currentY, so the header rows written next run beside
				// it.
				WriteEmbeddedImage(embeddedImage, currentImage, e);
				WriteImage(e);
			}
			else
			{
				writeMiniHeader(e);
			}
			// Resets to the body font so that cells are not drawn in the last header row's style.
			printFont = SetPrintFont(fontName, fontSize);
		}

		private void writeMiniHeader(PrintPageEventArgs e)
		{
			// Row 1 of the header array holds the title used on every page after the first of a
			// strip.
			const int titleRow = 1;
			if (arrPageHeaderRows != null && arrPageHeaderRows.GetLength(0) > titleRow && arrPageHeaderRows[titleRow, 0] != null)
			{
				WriteTextLine(arrPageHeaderRows[titleRow, 0], arrPageHeaderRows[titleRow, 1],
					toDecimal(arrPageHeaderRows[titleRow, 2]), CFontStyle(arrPageHeaderRows[titleRow, 3]),
					headerFormat(), e);
			}
			// A rule one unit high across the page under the mini header.
			WriteBorderColumn(new Rectangle((int)leftMargin, (int)currentY, (int)rightMargin - (int)leftMargin, 1), blackPen, e);
		}

		/// <summary>
		/// Draws the chart's picture at the right of the header: the picture shown in the grid,
		/// or else the one encoded in the text.
		/// </summary>
		public override void WriteEmbeddedImage(string embeddedImageText, Image currentimage, PrintPageEventArgs e)
		{
			Image image = currentimage;
			// The picture shown in the grid is preferred; the text is decoded only when there is
			// none.
			if (image == null && !string.IsNullOrEmpty(embeddedImageText))
			{
				image = GetDecodedImage(embeddedImageText);
			}
			if (image != null && e != null && e.Graphics != null)
			{
				e.Graphics.DrawImage(image, getImageRectangle(image));
			}
		}

		private Rectangle getImageRectangle(Image image)
		{
			int maxWidth = 88;
			int maxHeight = 72;
			int width = image.Width;
			int height = image.Height;
			// Fits the picture into 88 by 72 while keeping its proportions: 300 by 150 becomes 144
			// by 72 and then 88 by 44.
			if (height > maxHeight)
			{
				width = Convert.ToInt32(width * ((decimal)maxHeight / height));
				height = maxHeight;
			}
			if (width > maxWidth)
			{
				// Computed from the picture's own size, which keeps the same ratio as the first
				// step.
				height = Convert.ToInt32(image.Height * ((decimal)maxWidth / image.Width));
				width = maxWidth;
			}
			// With a width of 88 and rightMargin 750, x is 750 - 44 - 50 = 656; y centres a height
			// of 44 in a 144 band starting 10 above currentY, so currentY + 40.
			int x = Convert.ToInt32(rightMargin - (176 - width) / 2 - 50);
			int y = Convert.ToInt32(currentY) + (144 - height) / 2 - 10;
			return new Rectangle(x, y, width, height);
		}

		/// <summary>
		/// Writes the header rows: [row, 0] text, [row, 1] font name, [row, 2] font size, [row, 3] font style.
		/// </summary>
		public override void WriteImage(PrintPageEventArgs e)
		{
			if (arrPageHeaderRows == null)
			{
				return;
			}
			StringFormat stringFormat = headerFormat();
			for (int i = 0; i < arrPageHeaderRows.GetLength(0); i++)
			{
				// Rows at or past linesPerPage and rows without text are skipped; with 45 lines
				// per page, rows 45 and later never print.
				if (i < linesPerPage && arrPageHeaderRows[i, 0] != null)
				{
					WriteTextLine(arrPageHeaderRows[i, 0], arrPageHeaderRows[i, 1], toDecimal(arrPageHeaderRows[i, 2]),
						CFontStyle(arrPageHeaderRows[i, 3]), stringFormat, e);
				}
			}
		}

		private StringFormat headerFormat()
		{
			StringFormat stringFormat = new StringFormat();
			// Tab stop offsets are distances from the previous stop, so tabs fall at 40 and 120.
			stringFormat.SetTabStops(0.0F, new float[] { 40f, 80f });
			stringFormat.Alignment = StringAlignment.Near;
			return stringFormat;
		}
		#endregion

		#region "Column headings"
		public override void WriteColumnHeadingRow(bool printSourceMatchHeading, GridColumnStylesCollection gridColumnStyles, PrintPageEventArgs e)
		{
			const int paddingWidth = 10;
			if (printSourceMatchHeading)
			{
				WriteMultiColumnHeadingRow(gridColumnStyles, e);
			}
			// Only the current strip's columns are written, from its first column up to the next
			// strip's first column.
			if (gridColumnStyles != null && arrFirstColumnOfPage != null && currentPageWide < arrFirstColumnOfPage.Length)
			{
				StringFormat stringFormat = new StringFormat();
				stringFormat.Alignment = StringAlignment.Center;
				Brush blackBrush = new SolidBrush(colorBlack);
				Brush grayBrush = new SolidBrush(colorGray);
				Pen grayPen = new Pen(colorGray);
				Font boldFont = new Font(fontName, (float)fontSize, FontStyle.Bold);
				int lastColumn = lastColumnOfPage(gridColumnStyles);
				int xPos = (int)leftMargin;
				for (int column = arrFirstColumnOfPage[currentPageWide]; column < lastColumn; column++)
				{
					DataGridColumnStyle columnStyle = gridColumnStyles[column];
					// Zero-width columns take no space; a column with empty heading text still
					// moves x but leaves its place blank unless it is the spacer.
					if (columnStyle.Width > 0)
					{
						if (columnStyle.HeaderText != "" || columnStyle.MappingName == SPACERCOLUMN)
						{
							Rectangle rectangle = new Rectangle(xPos, (int)currentY, columnStyle.Width + paddingWidth, (int)lineHeight);
							WriteColorColumn(grayBrush, grayPen, rectangle, e);
							WriteTextColumn(columnStyle.HeaderText, boldFont, rectangle, blackBrush, stringFormat, e);
						}
						// Each cell is the column width plus 10 padding, so widths of 100 and 50
						// put the cells at leftMargin and leftMargin + 110.
						xPos += columnStyle.Width + paddingWidth;
					}
				}
			}
			if (printFont != null && e != null && e.Graphics != null)
			{
				// The line height goes back to the body font before moving down, since the band
				// above may have used a bigger font.
				currentLineHeight = printFont.GetHeight(e.Graphics) + 3;
			}
			IncrementCurrentY();
		}

		/// <summary>
		/// The band above the headings: the source heading over the columns before the spacer
		/// column, the match heading over the columns after it.
		/// </summary>
		public override void WriteMultiColumnHeadingRow(GridColumnStylesCollection gridColumnStyles, PrintPageEventArgs e)
		{
			const int paddingWidth = 10;
			if (gridColumnStyles == null || arrFirstColumnOfPage == null || currentPageWide >= arrFirstColumnOfPage.Length)
			{
				return;
			}
			string sourceHeadingText = "";
			string matchHeadingText = "";
			if (currentModule != null && currentModule.modulePreference != null)
			{
				sourceHeadingText = currentModule.modulePreference.SourceColumnHeadingText;
				matchHeadingText = currentModule.modulePreference.MatchColumnHeadingText;
			}
			int sourceWidth = 0, spacerWidth = 0, matchWidth = 0;
			bool hasSpacer = false;
			int lastColumn = lastColumnOfPage(gridColumnStyles);
			// Widths of 100, 80, spacer 20 and 60 give source 110 + 90 = 200, spacer 30 and match
			// 70; a spacer of width 0 still counts, as 10.
			for (int column = arrFirstColumnOfPage[currentPageWide]; column < lastColumn; column++)
			{
				DataGridColumnStyle columnStyle = gridColumnStyles[column];
				if (columnStyle.MappingName == SPACERCOLUMN)
				{
					hasSpacer = true;
					spacerWidth = columnStyle.Width + paddingWidth;
				}
				else if (columnStyle.Width > 0)
				{
					if (hasSpacer)
					{
						matchWidth += columnStyle.Width + paddingWidth;
					}
					else
					{
						sourceWidth += columnStyle.Width + paddingWidth;
					}
				}
			}
			// Without a spacer one untitled band spans the whole strip.
			if (!hasSpacer)
			{
				matchWidth = sourceWidth;
				sourceWidth = 0;
				matchHeadingText = "";
			}

			Font boldFont = new Font(fontName, (float)toDecimal(mediumLargeFontSize), FontStyle.Bold);
			if (e != null && e.Graphics != null)
			{
				// The band is as high as its medium-large bold font, and the cursor moves down
				// once before and once after drawing it.
				currentLineHeight = boldFont.GetHeight(e.Graphics) + 3;
			}
			IncrementCurrentY();
			Brush blackBrush = new SolidBrush(colorBlack);
			Brush grayBrush = new SolidBrush(colorGray);
			Pen grayPen = new Pen(colorGray);
			StringFormat stringFormat = new StringFormat();
			stringFormat.Alignment = StringAlignment.Near;
			int y = (int)currentY;
			int x = (int)leftMargin;
			string[] texts = { sourceHeadingText, "", matchHeadingText };
			int[] widths = { sourceWidth, spacerWidth, matchWidth };
			for (int i = 0; i < widths.Length; i++)
			{
				if (widths[i] > 0)
				{
					Rectangle rectangle = new Rectangle(x, y, widths[i], (int)currentLineHeight);
					WriteColorColumn(grayBrush, grayPen, rectangle, e);
					WriteTextColumn(texts[i], boldFont, rectangle, blackBrush, stringFormat, e);
					x += widths[i];
				}
			}
			IncrementCurrentY();
		}

		/// <summary>
		/// Exclusive end of the current strip: with {0, 4, 9}, strip 1 covers columns 4 to 8 and
		/// the last strip ends at Count.
		/// </summary>
		private int lastColumnOfPage(GridColumnStylesCollection gridColumnStyles)
		{
			if (currentPageWide + 1 < arrFirstColumnOfPage.Length)
			{
				return arrFirstColumnOfPage[currentPageWide + 1];
			}
			return gridColumnStyles.Count;
		}
		#endregion

		#region "Text"
		/// <summary>
		/// Writes text across the page from the left margin, wrapping at spaces; each drawn line
		/// moves currentY down one line.
		/// </summary>
		public override void WriteTextLine(string text, string fontname, decimal fontsize, FontStyle fontStyle, StringFormat stringFormat, PrintPageEventArgs e)
		{
			Rectangle rect = new Rectangle((int)leftMargin, (int)currentY, (int)rightMargin - (int)leftMargin, (int)currentLineHeight);
			SizeF layoutArea = new SizeF(rightMargin - leftMargin, currentLineHeight);
			WriteTextLine(text, fontname, fontsize, fontStyle, stringFormat, e, rect, (int)(rightMargin - leftMargin), layoutArea);
		}

		public override void WriteTextLine(string text, string fontname, decimal fontsize, FontStyle fontStyle, StringFormat stringFormat, PrintPageEventArgs e, Rectangle rect, int pageWidth, SizeF layoutArea)
		{
			// Both escaped "\r\n" text and real CRLF pairs become line breaks.
			text = (text ?? "").Replace("\\r\\n", "\n").Replace("\r\n", "\n");
			yPos = currentY;
			printFont = SetPrintFont(fontname, fontsize, fontStyle);
			Graphics graphics = (e != null) ? e.Graphics : null;
			if (graphics != null)
			{
				currentLineHeight = printFont.GetHeight(graphics) + 3;
			}
			rect.Y = (int)currentY;
			rect.Height = (int)currentLineHeight;
			layoutArea.Height = currentLineHeight;
			// When a tab appears after the first character, every drawn line after the first
			// starts with two tabs so it lines up under the tab stops.
			string indent = (text.IndexOf("\t") > 0) ? "\t\t" : "";
			bool firstLine = true;
			foreach (string paragraph in text.Split('\n'))
			{
				string rest = paragraph;
				do
				{
					string line = rest;
					if (graphics != null && rest.Length > 0)
					{
						int fitting, linesFilled;
						// The layout area is one line high, so "fitting" is the number of
						// characters that fit on one line.
						graphics.MeasureString(rest, printFont, layoutArea, stringFormat, out fitting, out linesFilled);
						if (fitting > 0 && fitting < rest.Length)
						{
							// Breaks at the last space before that count: "red cotton thread" with
							// 12 fitting gives "red cotton" and leaves "thread"; with no usable
							// space it breaks at the count itself.
							int lastSpace = rest.LastIndexOf(' ', fitting - 1);
							line = rest.Substring(0, (lastSpace > 0) ? lastSpace : fitting);
						}
					}
					// Without graphics, or when nothing fits, the whole remainder is taken as one
					// line.
					rest = rest.Substring(line.Length).TrimStart(' ');
					if (graphics != null)
					{
						PrintFunctions.DrawString(graphics, (firstLine ? "" : indent) + line, printFont, Brushes.Black, rect, stringFormat);
					}
					firstLine = false;
					// Each line moves the cursor, even an empty paragraph or one that was not
					// drawn.
					IncrementCurrentY();
					rect.Y = (int)currentY;
				}
				while (rest.Length > 0);
			}
		}
		#endregion

		#region "Cells"
		/// <summary>
		/// Lookup cells hold an id: a category (parent categories) or a category item (thread
		/// type, weight, spool, colour family, parent items). The name is printed.
		/// </summary>
		public override void WriteDropDownColumn(int numberValue, string mappingName, Font font, Rectangle rectangle, Brush foreBrush, StringFormat stringFormat, PrintPageEventArgs e)
		{
			string name = "";
			DataRow dataRow;
			Categories categories = new Categories();
			// Parent category columns look up the categories table and all other lookup columns
			// look up category items; an id that is not found prints empty text.
			if (mappingName == categories.FIELD_CATEGORYPARENTID)
			{
				dataRow = categories.Find(numberValue);
				if (dataRow != null)
				{
					name = dataRow[categories.FIELD_CATEGORYNAME].ToString();
				}
			}
			else
			{
				CategoryItems categoryItems = new CategoryItems();
				dataRow = categoryItems.Find(numberValue);
				if (dataRow != null)
				{
					name = dataRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString();
				}
			}
			WriteTextColumn(name, font, rectangle, foreBrush, stringFormat, e);
		}

		public override void WriteTextColumn(string text, Font font, Rectangle rectangle, Brush foreBrush, StringFormat stringFormat, PrintPageEventArgs e)
		{
			if (e != null && e.Graphics != null)
			{
				// Text passes through FormatStringForDisplay before it is drawn.
				PrintFunctions.DrawString(e.Graphics, new CommonFormatFunctions().FormatStringForDisplay(text), font, foreBrush, rectangle, stringFormat);
			}
		}

		public override void WriteColorColumn(Brush brush, Pen pen, Rectangle rectangle, PrintPageEventArgs e)
		{
			WriteColorColumn(new Brush[] { brush }, pen, rectangle, e);
		}

		/// <summary>
		/// A swatch of several colours (variegated threads) is split into equal parts.
		/// </summary>
		public override void WriteColorColumn(Brush[] brush, Pen pen, Rectangle rectangle, PrintPageEventArgs e)
		{
			if (brush == null || brush.Length == 0)
			{
				return;
			}
			// The width is divided as an integer: 100 wide with three colours gives three parts of
			// 33, with 1 left unfilled.
			rectangle.Width = rectangle.Width / brush.Length;
			for (int count = 0; count < brush.Length; count++)
			{
				if (count != 0)
				{
					rectangle.X += rectangle.Width;
				}
				// A null brush leaves its part unfilled, but its border is still drawn.
				if (e != null && e.Graphics != null && brush[count] != null)
				{
					e.Graphics.DrawRectangle(pen, rectangle);
					e.Graphics.FillRectangle(brush[count], rectangle);
				}
				WriteBorderColumn(rectangle, pen, e);
			}
		}

		/// <summary>
		/// A 10 by 10 box in the middle of the cell, crossed when the value is "True" or "1".
		/// </summary>
		public override void WriteCheckBoxColumn(string text, Font font, Rectangle rectangle, Brush foreBrush, StringFormat stringFormat, PrintPageEventArgs e)
		{
			const int size = 10;
			if (e != null && e.Graphics != null)
			{
				Pen pen = new Pen(colorBlack);
				// A cell at x 100 that is 40 wide puts the box at 100 + 20 - 5 = 115.
				int x = rectangle.X + rectangle.Width / 2 - size / 2;
				int y = rectangle.Y + rectangle.Height / 2 - size / 2;
				e.Graphics.DrawRectangle(pen, x, y, size, size);
				// Any other text, such as "False" or an empty value, leaves the box empty.
				if (text == "True" || text == "1")
				{
					e.Graphics.DrawLine(pen, x, y, x + size, y + size);
					e.Graphics.DrawLine(pen, x + size, y, x, y + size);
				}
			}
			WriteBorderColumn(rectangle, blackPen, e);
		}

		/// <summary>
		/// Cell borders are drawn in mid grey.
		/// </summary>
		public override void WriteBorderColumn(Rectangle rectangle, Pen pen, PrintPageEventArgs e)
		{
			if (e != null && e.Graphics != null)
			{
				// The pen argument is not used; every border gets this grey.
				e.Graphics.DrawRectangle(new Pen(Color.FromArgb(150, 150, 150)), rectangle);
			}
		}

		/// <summary>
		/// A rule, the page number and the copyright at the bottom of the page.
		/// </summary>
		public override void WriteFooter(int pageNumber, PrintPageEventArgs e)
		{
			// Starts one line below the body area that pageBottomYPos ends.
			currentY = pageBottomYPos + currentLineHeight;
			StringFormat stringFormat = new StringFormat();
			stringFormat.Alignment = StringAlignment.Center;
			WriteBorderColumn(new Rectangle((int)leftMargin, (int)currentY, (int)rightMargin - (int)leftMargin, 1), blackPen, e);
			float initialLineHeight = currentLineHeight;
			// A gap of only 3 units under the rule, after which the line height is restored.
			currentLineHeight = 3;
			IncrementCurrentY();
			currentLineHeight = initialLineHeight;
			WriteTextLine("Page " + Convert.ToString(pageNumber), fontName, fontSize, FontStyle.Regular, stringFormat, e);
			string copyright = "";
			if (currentModule != null && currentModule.systemConfig_System != null)
			{
				copyright = currentModule.systemConfig_System.Copyright;
			}
			WriteTextLine(copyright, fontName, toDecimal(smallFontSize), FontStyle.Italic, stringFormat, e);
			// The body font and top margin are restored for the next page.
			printFont = SetPrintFont(fontName, fontSize);
			SetCurrentY();
		}

		/// <summary>
		/// An empty name falls back to Microsoft Sans Serif and a size of zero or less to 8.
		/// </summary>
		public override Font SetPrintFont(string fontname, decimal fontsize, FontStyle fontstyle)
		{
			if (string.IsNullOrEmpty(fontname))
			{
				// The fallback is the fontName field, which holds the preference font when one was
				// set.
				fontname = fontName;
			}
			// This also replaces printFont, so later measurements use this font.
			printFont = new Font(fontname, (float)getFontSize(fontsize), fontstyle);
			return printFont;
		}
		#endregion

		#region "Paging"
		/// <summary>
		/// The pages that start a page-wide strip, each wrapped in the delimiter: ",1,5,9,".
		/// </summary>
		public override void SetFirstPages()
		{
			firstPages = delimiter + "1" + delimiter;
			if (arrFirstColumnOfPage != null && arrFirstRowOfPage != null)
			{
				for (int count = 1; count < arrFirstColumnOfPage.Length; count++)
				{
					// Pages run down every row page of a strip before the next strip: 4 row pages
					// and 3 strips give ",1,5,9,".
					firstPages += Convert.ToString(arrFirstRowOfPage.Length * count + 1) + delimiter;
				}
			}
		}

		/// <summary>
		/// The index of the last column that prints: swatches and hidden columns do not count.
		/// </summary>
		public override int GetNumberOfPrintableColumns(GridColumnStylesCollection gridColumnStyles)
		{
			int number = 0;
			if (gridColumnStyles != null)
			{
				for (int count = 0; count < gridColumnStyles.Count; count++)
				{
					DataGridColumnStyle column = gridColumnStyles[count];
					// Keeps the index of the last matching column rather than a count; if column 5
					// is a swatch, columns 0 to 5 give 4, and no match gives 0.
					if (column.Width != 0 && column.MappingName.ToUpper().IndexOf("SWATCH") == -1)
					{
						number = count;
					}
				}
			}
			return number;
		}

		/// <summary>
		/// Splits the columns into page-wide strips; arrFirstColumnOfPage holds the first column
		/// of each strip, which is also returned.
		/// </summary>
		public override int[] InitializeFirstColumnOfPages(GridColumnStylesCollection gridColumnStyles)
		{
			const int paddingWidth = 10;
			float pageWidth = rightMargin - leftMargin;
			System.Collections.Generic.List<int> firstColumns = new System.Collections.Generic.List<int>();
			// Column 0 always starts the first strip, so the result is never empty.
			firstColumns.Add(0);
			if (gridColumnStyles != null && pageWidth > 0)
			{
				int width = 0;
				for (int column = 0; column < gridColumnStyles.Count; column++)
				{
					int columnWidth = gridColumnStyles[column].Width;
					if (columnWidth <= 0)
					{
						continue;
					}
					columnWidth += paddingWidth;
					// With a page width of 700 and columns of 300, each padded to 310: 310, 620,
					// then 930 exceeds 700, so column 2 starts a new strip; a column wider than
					// the page gets a strip of its own.
					if (width > 0 && width + columnWidth > pageWidth)
					{
						firstColumns.Add(column);
						width = 0;
					}
					width += columnWidth;
				}
			}
			arrFirstColumnOfPage = firstColumns.ToArray();
			return arrFirstColumnOfPage;
		}

		/// <summary>
		/// The widest text of a column, its heading included, in the print font.
		/// </summary>
		public override int GetMaxColumnTextWidth(int columnIndex, GridColumnStylesCollection gridColumnStyles, ChartTypes currentChartType, DataView dataView, Graphics graphics)
		{
			float maxWidth = 0;
			// Returns 0 for a hidden column, an index past the end or missing graphics.
			if (gridColumnStyles == null || columnIndex >= gridColumnStyles.Count || graphics == null
				|| gridColumnStyles[columnIndex].Width == 0)
			{
				return 0;
			}
			Font boldFont = new Font(fontName, (float)getFontSize(fontSize), FontStyle.Bold);
			// The heading is measured in bold; the values use the print font, or bold when none is
			// set yet.
			Font bodyFont = printFont ?? boldFont;
			maxWidth = graphics.MeasureString(gridColumnStyles[columnIndex].HeaderText, boldFont).Width;
			string mappingName = gridColumnStyles[columnIndex].MappingName;
			if (dataView != null && dataView.Table != null && dataView.Table.Columns.Contains(mappingName))
			{
				foreach (DataRowView rowView in dataView)
				{
					maxWidth = Math.Max(maxWidth, graphics.MeasureString(rowView[mappingName].ToString(), bodyFont).Width);
				}
			}
			// Rounded to the nearest whole number.
			return Convert.ToInt32(maxWidth);
		}

		public override void SetCurrentY()
		{
			currentY = topMargin;
		}

		public override void IncrementCurrentY()
		{
			// Moves by the height of whichever font was measured last.
			currentY += currentLineHeight;
		}

		public override Image GetDecodedImage(string resource)
		{
			if (string.IsNullOrEmpty(resource))
			{
				return null;
			}
			try
			{
				return new CommonFormFunctions().GetDecodedImage(resource);
			}
			catch (FormatException ex)
			{
				// Text that cannot be decoded is logged and gives no picture.
				errorLogger.LogError(MODULENAME, "GetDecodedImage(string resource)", ex.Message, ex.StackTrace, ex);
				return null;
			}
		}
		#endregion

		#region "Helpers"
		private decimal getFontSize(decimal fontsize)
		{
			if (fontsize > 0)
			{
				return fontsize;
			}
			// A size of 0 with the field at 10 gives 10; when both are 0 the size is 8.
			return (fontSize > 0) ? fontSize : 8;
		}

		private decimal toDecimal(string text)
		{
			decimal value;
			if (decimal.TryParse(text, out value))
			{
				return value;
			}
			// Null or non-numeric text gives the body size.
			return fontSize;
		}
		#endregion
	
		/// <summary>
		/// The program's name, printed in the title of a chart's first page.
		/// </summary>
		private string GetProgramName()
		{
			string programName = "";
			if (currentModule != null)
			{
				if (currentModule.systemConfig_System != null)
				{
					programName = currentModule.systemConfig_System.ProgramName;
				}
			}
			// Empty without a module or config, which makes the title just " Chart".
			return programName;
		}
	}
}
