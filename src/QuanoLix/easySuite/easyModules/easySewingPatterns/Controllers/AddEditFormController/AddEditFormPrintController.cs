/*
 * Prints a sewing pattern chart's add/edit form as pages of header rows, label and value rows,
 * pictures and a footer. The caller passes three string arrays, each row holding text, font name,
 * font size and font style. initializePrinting must run first with the first page's event args; it
 * reads the base font and margins from the module's system preference and the page setup dialog.
 * The drawing methods share one cursor, currentY, and the x coordinates leftMargin and
 * rightMargin: each writeTextLine wraps its text and moves currentY down by currentLineHeight, and
 * writeHeader narrows rightMargin beside a picture and then restores it. firstPages decides which
 * pages get the full header and which get the mini header, and writeFooter puts the cursor back at
 * the top margin for the next page.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditFormController
{
    /// <summary>
    /// Most layout state is kept in public fields, which code outside the class can read or set
    /// between pages.
    /// </summary>
    public class AddEditFormPrintController : IAddEditFormController
    {
        private const string MODULENAME = "AddEditFormPrintController.cs";

        /// <summary>
        /// Taken from the page setup dialog by InitializePrintVariables; its Bounds and Margins
        /// give the margins, the lines per page and the footer position.
        /// </summary>
        public PageSettings pageSettings;
        public PageSetupDialog pageSetupDialog;
        public PrintPreviewDialog printPreviewDialog;
        public PrintDialog printDialog;
        /// <summary>
        /// Replaced in InitializePrintVariables by the print dialog's settings, or by the page
        /// setup dialog's when no print dialog was given; its PrintRange, FromPage and ToPage set
        /// startPage and endPage.
        /// </summary>
        public PrinterSettings printerSettings;
        /// <summary>
        /// Only the lengths of this array and the next are read here, by setFirstPages, to work out
        /// which page numbers start a new column page.
        /// </summary>
        public int[] arrFirstColumnOfPage;
        public int[] arrFirstRowOfPage;
        /// <summary>
        /// The current drawing font: writeTextLine replaces it with each line's font, and
        /// writeMiniHeader sets it back to the base font.
        /// </summary>
        private Font printFont;
        public string fontName;
        public decimal fontSize;
        /// <summary>
        /// Margin text from the system preference, parsed by SetMargins; it must hold at least five
        /// words separated by single spaces.
        /// </summary>
        private string marginText;
        /// <summary>
        /// Wraps each page number in firstPages, so a lookup for ",1," does not match inside
        /// ",11,".
        /// </summary>
        private string delimiter = ",";
        public int currentPageWide = 0;
        /// <summary>
        /// Printable height divided by lineHeight; the header and data loops skip row indexes at or
        /// past this count.
        /// </summary>
        private float linesPerPage = 0;
        private int totalNumberOfPages = 0;
        public int startPage = 0;
        private int endPage = 0;
        /// <summary>
        /// Compared with the numbers in firstPages by writeHeader to choose the full header or the
        /// mini header.
        /// </summary>
        public int currentPage = 999;
        /// <summary>
        /// Set once in initializePrinting from the base font plus 3 and used for linesPerPage.
        /// currentLineHeight, below, follows whichever font was used last and is the step
        /// incrementCurrentY takes.
        /// </summary>
        private float lineHeight = 0;
        public float currentLineHeight = 0;
        /// <summary>
        /// leftMargin and rightMargin are x coordinates, not widths: rightMargin is the page width
        /// less the right margin, so a text line spans rightMargin - leftMargin.
        /// </summary>
        public float leftMargin;
        public float rightMargin;
        private float topMargin;
        /// <summary>
        /// Top of the next line to draw; setCurrentY moves it to topMargin and incrementCurrentY
        /// moves it down one currentLineHeight.
        /// </summary>
        public float currentY = 0;
        /// <summary>
        /// Room for three base-font lines, kept at the page bottom for the footer.
        /// </summary>
        public float footerHeight = 0;
        /// <summary>
        /// Lowest y of the body text; writeFooter starts its rule one line below it.
        /// </summary>
        public float pageBottomYPos = 0;
        public bool printThisPage = true;
        /// <summary>
        /// Delimited list of the pages that get the full header, such as ",1," after SetFirstPages.
        /// </summary>
        public string firstPages = "";
        /// <summary>
        /// Top of the line writeTextLine is drawing, copied from currentY when it starts.
        /// </summary>
        private float yPos = 0;
        public int previouslySelectedRowIndex = 0;


        /// <summary>
        /// In each of the three arrays, columns 0 to 3 hold text, font name, font size and font
        /// style. The value array is read at the same row index as the label array, so the two must
        /// line up row for row.
        /// </summary>
        public string[,] arrPageHeaderRows;
        public string[,] arrPageDataLabelRows;
        public string[,] arrPageDataValueRows;
        /// <summary>
        /// The four scaled sizes are kept as strings and turned back into decimals where they are
        /// used; InitializePrintVariables fills them.
        /// </summary>
        private string largeFontSize;
        private string mediumLargeFontSize;
        private string mediumFontSize;
        private string smallFontSize;
        /// <summary>
        /// Scale the base font size: with a 10 point base, large is 15.0, medium large 12.0, medium
        /// 11.0 and small 7.50.
        /// </summary>
        public double largeMultiplier = 1.5;
        public double mediumLargeMultiplier = 1.2;
        public double mediumMultiplier = 1.1;
        public double smallMultiplier = .75;
        public Color colorGray;
        public Color colorBlack;
        public Color colorWhite;
        public Pen grayPen;
        public Pen blackPen;
        public Pen whitePen;
        public int nextRow = 0;
        public bool hasMorePages = false;
        public int pageHeaderRows = 0;
        public int pageDataRows = 0;
        public bool useMaxColumnTextWidths = false;
        public bool useCurrentWidths = false;
        public bool useMaxColumnWidths = false;
        /// <summary>
        /// Each flag lets its method run its body only once per controller, so later pages keep the
        /// values worked out for the first one.
        /// </summary>
        private bool printVariablesInitialized = false;
        private bool printingInitialized = false;

        /// <summary>
        /// Stores the dialogs and the three row arrays; nothing is measured here, since measuring
        /// waits for initializePrinting and the Graphics of a print page event.
        /// </summary>
        public AddEditFormPrintController(PageSetupDialog pageSetupDialog, PrintPreviewDialog printPreviewDialog, PrintDialog printDialog, PrinterSettings printerSettings, string[,] pageheaderrows, string[,] pagedatalabelrows, string[,] pagedatavaluerows, easyModule currentmodule)
        {
            this.pageSetupDialog = pageSetupDialog;
            this.printPreviewDialog = printPreviewDialog;
            this.printDialog = printDialog;
            this.printerSettings = printerSettings;
            arrPageHeaderRows = pageheaderrows;
            arrPageDataLabelRows = pagedatalabelrows;
            arrPageDataValueRows = pagedatavaluerows;
            // currentModule is an inherited member; the print variables read its systemPreference,
            // and the headers, footer and check mark read its configs.
            currentModule = currentmodule;
        }
        /// <summary>
        /// Call before drawing, with the first page's event args. It calls InitializePrintVariables
        /// first, because lineHeight and linesPerPage need printFont and pageSettings from it.
        /// Example: a page 1100 high with top and bottom margins of 100 and a line height of 20
        /// gives (1100 - 100 - 100) / 20 = 45 lines per page.
        /// </summary>
        public void initializePrinting(PrintPageEventArgs e)
        {
            if (printingInitialized == false)
            {
                InitializePrintVariables();

                if (printFont != null)
                {
                    if (e.Graphics != null)
                    {
                        // Line height measured for the printer's Graphics, plus 3 units of space
                        // between lines.
                        lineHeight = printFont.GetHeight(e.Graphics) + 3;
                    }
                }

                if (pageSettings != null)
                {
                    linesPerPage = (pageSettings.Bounds.Height - pageSettings.Margins.Top - pageSettings.Margins.Bottom) / lineHeight;
                }

                if (printerSettings != null)
                {
                    // A page range from the print dialog: printing pages 3 to 5 gives startPage 3,
                    // endPage 5 and a total of 3 pages.
                    if (printerSettings.PrintRange == PrintRange.SomePages)
                    {
                        totalNumberOfPages = printerSettings.ToPage - printerSettings.FromPage + 1;

                        startPage = printerSettings.FromPage;
                        endPage = printerSettings.ToPage;
                    }
                    else
                    {
                        // Any other range starts at page 1 and leaves the total and endPage at 0.
                        totalNumberOfPages = 0;
                        startPage = 1;
                        endPage = totalNumberOfPages;
                    }
                }

                //grab the true margin settings and ignore the ones in the settings dialog
                SetMargins();

                // Read after SetMargins has written the preference margins into the page setup
                // dialog's settings. rightMargin is measured from the left edge, so a page 850
                // wide with a right margin of 100 gives 750.
                if (pageSettings != null)
                {
                    leftMargin = pageSettings.Margins.Left;
                    rightMargin = pageSettings.Bounds.Width - pageSettings.Margins.Right;
                    topMargin = pageSettings.Margins.Top;
                }

                if (printFont != null)
                {
                    if (e.Graphics != null)
                    {
                        // Measured again with the printer's Graphics, replacing the value
                        // InitializePrintVariables got without one; setCurrentY then puts the
                        // cursor at the top margin.
                        currentLineHeight = printFont.GetHeight(e.Graphics) + 3;
                    }
                }
                setCurrentY();

                printingInitialized = true;
            }
        }
        /// <summary>
        /// Reads the base font name, size and margin text from the module's system preference, then
        /// derives the four scaled sizes, the print font and the footer geometry. Example: a page
        /// bottom of 1100, a bottom margin of 100 and a line height of 18 give footerHeight 54 and
        /// pageBottomYPos 1100 - 100 - 54 - 18 = 928.
        /// </summary>
        public void InitializePrintVariables()
        {
            if (printVariablesInitialized == false)
            {
                if (currentModule != null)
                {
                    if (currentModule.systemPreference != null)
                    {
                        fontName = currentModule.systemPreference.DefaultFontName;
                        fontSize = Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
                        marginText = currentModule.systemPreference.Margins;
                    }
                }

                

                largeFontSize = Convert.ToString(fontSize * (decimal)largeMultiplier);
                mediumLargeFontSize = Convert.ToString(fontSize * (decimal)mediumLargeMultiplier);
                mediumFontSize = Convert.ToString(fontSize * (decimal)mediumMultiplier);
                smallFontSize = Convert.ToString(fontSize * (decimal)smallMultiplier);

                // The base print font; its height plus 3 sets currentLineHeight and so the
                // three-line footer height.
                printFont = new Font(fontName, (Single)fontSize);
                if (printFont != null)
                {
                    currentLineHeight = printFont.GetHeight() + 3;
                }

                footerHeight = currentLineHeight * 3;

                if (pageSetupDialog != null)
                {
                    // The print dialog's printer settings take precedence over the page setup
                    // dialog's, and either is taken only when a page setup dialog was given.
                    pageSettings = pageSetupDialog.PageSettings;

                    if (printDialog != null)
                    {
                        printerSettings = printDialog.PrinterSettings;
                    }
                    else
                    {
                        printerSettings = pageSetupDialog.PrinterSettings;
                    }
                }

                if (pageSettings != null)
                {
                    // The footer band and one more line stay free above the bottom margin.
                    pageBottomYPos = pageSettings.Bounds.Bottom - pageSettings.Margins.Bottom - footerHeight - currentLineHeight;
                }

                printVariablesInitialized = true;
            }
        }
        /// <summary>
        /// Splits the margin text on single spaces and reads words 1 to 4 after removing their
        /// "Left=", "Right=", "Top=" and "Bottom=" prefixes and a closing "]"; word 0 is skipped.
        /// Example: "[Margins Left=50 Right=50 Top=60 Bottom=60]" gives left 50, right 50, top 60,
        /// bottom 60. Fewer than five words throws an index error, and a word that is not a whole
        /// number once stripped throws a format error.
        /// </summary>
        private void SetMargins()
        {
            string delimiterValue = " ";
            char[] splitter = delimiterValue.ToCharArray();
            string[] words = marginText.Split(splitter);
            Int32 margin_Prefix_Left = Convert.ToInt32(words[1].Replace("Left=", "").Trim());
            Int32 margin_Prefix_Right = Convert.ToInt32(words[2].Replace("Right=", "").Trim());
            Int32 margin_Prefix_Top = Convert.ToInt32(words[3].Replace("Top=", "").Trim());
            Int32 margin_Prefix_Bottom = Convert.ToInt32(words[4].Replace("Bottom=", "").Replace("]", "").Trim());

            Margins m = new Margins(margin_Prefix_Left, margin_Prefix_Right, margin_Prefix_Top, margin_Prefix_Bottom);
            if (pageSetupDialog != null)
            {
                if (pageSetupDialog.PageSettings != null)
                {
                    pageSetupDialog.PageSettings.Margins = m;
                }
            }
        }
        /// <summary>
        /// Writes the text as bold medium-size wrapped lines at the cursor and returns true;
        /// PrintTextBox below does the same.
        /// </summary>
        private bool PrintLabel(string text, PrintPageEventArgs e)
        {
            bool rv = false;

            StringFormat stringFormat = new StringFormat();

            writeTextLine(text, fontName, Convert.ToDecimal(mediumFontSize), FontStyle.Bold, stringFormat, e);

            rv = true;
            return rv;
        }
        private bool PrintTextBox(string text, PrintPageEventArgs e)
        {
            bool rv = false;

            StringFormat stringFormat = new StringFormat();
            writeTextLine(text, fontName, Convert.ToDecimal(mediumFontSize), FontStyle.Bold, stringFormat, e);

            rv = true;
            return rv;
        }
        /// <summary>
        /// Starts at the top margin and writes the program name, the module name and a fixed title,
        /// centered in bold large type, then a blank line; currentY moves down one line for each.
        /// </summary>
        public void writeFirstPageHeader(PrintPageEventArgs e)
        {
            setCurrentY();
            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Center;

            writeTextLine(GetFriendlyFullProgramName(), fontName, Convert.ToDecimal(largeFontSize), FontStyle.Bold, stringFormat, e);
            writeTextLine(GetFriendlyFullModuleName(), fontName, Convert.ToDecimal(largeFontSize), FontStyle.Bold, stringFormat, e);
            writeTextLine("Sewing Pattern Chart", fontName, Convert.ToDecimal(largeFontSize), FontStyle.Bold, stringFormat, e);
            writeTextLine("", fontName, Convert.ToDecimal(largeFontSize), FontStyle.Bold, stringFormat, e);
            stringFormat = null;
        }
        /// <summary>
        /// Pages listed in firstPages get the embedded picture at the top right and the header
        /// rows; any other page gets writeMiniHeader. The column indexes match the row arrays: 0
        /// text, 1 font name, 2 size, 3 style.
        /// </summary>
        public void writeHeader(string embeddedImageText, PrintPageEventArgs e)
        {
            int cValue = 0;
            int tValue = 1;
            int fSizeValue = 2;
            int fStyleValue = 3;

            StringFormat stringFormat = new StringFormat();
            float[] floatTabStops = { 40F, 80F };
            stringFormat.SetTabStops(0F, floatTabStops);
            stringFormat.Alignment = StringAlignment.Near;
            // Saved because writeEmbeddedImage moves rightMargin 186 to the left so the header
            // text wraps beside the picture; the restore at the end keeps that narrowing to the
            // header.
            float tempRightMargin = rightMargin;
            // Example: with firstPages ",1,,4," pages 1 and 4 take this branch, while page 2 gets
            // the mini header.
            if (firstPages.IndexOf(delimiter + currentPage.ToString() + delimiter) != -1)
            {
                writeEmbeddedImage(embeddedImageText, e);

                if (arrPageHeaderRows != null)
                {
                    for (int i = 0; i < arrPageHeaderRows.GetUpperBound(0); i++)
                    {
                        if (i < linesPerPage)
                        {
                            if (arrPageHeaderRows[i, cValue] != null)
                            {
                                if (i + 1 > arrPageHeaderRows.GetUpperBound(0))
                                {
                                    rightMargin = tempRightMargin;
                                }
                                writeTextLine(arrPageHeaderRows[i, cValue], arrPageHeaderRows[i, tValue],
                                Convert.ToDecimal(arrPageHeaderRows[i, fSizeValue]),
                                CFontStyle(arrPageHeaderRows[i, fStyleValue]), stringFormat, e);
                            }
                        }
                    }
                }
            }
            else
            {
                rightMargin = tempRightMargin;
                writeMiniHeader(e);
            }
            rightMargin = tempRightMargin;

            stringFormat = null;
        }
        /// <summary>
        /// Header for the pages outside firstPages: header row 3 and a rule across the text span
        /// under it.
        /// </summary>
        public void writeMiniHeader(PrintPageEventArgs e)
        {

            int cValue = 0;
            int tValue = 1;
            int fSizeValue = 2;
            int fStyleValue = 3;

            StringFormat stringFormat = new StringFormat();
            float[] floatTabStops = { 40F, 80F };
            stringFormat.SetTabStops(0F, floatTabStops);
            stringFormat.Alignment = StringAlignment.Near;
            int i;
            i = 3;

            if (arrPageHeaderRows != null)
            {
                // Row 3 is written only when the array has that row; the rule below is always
                // drawn.
                if (arrPageHeaderRows.GetUpperBound(0) >= i)
                {
                    writeTextLine(arrPageHeaderRows[i, cValue], arrPageHeaderRows[i, tValue],
                        Convert.ToDecimal(arrPageHeaderRows[i, fSizeValue]),
                        CFontStyle(arrPageHeaderRows[i, fStyleValue]), stringFormat, e);
                }
            }

            // The rule is a one-unit-high rectangle at the cursor, from leftMargin to rightMargin;
            // it does not move currentY.
            writeBorderColumn(new Rectangle((int)leftMargin, (int)currentY, (int)rightMargin - (int)leftMargin, 1), new Pen(Color.FromArgb(0, 0, 0)), e);

            // Sets printFont back to the base size and regular style, after writeTextLine left it
            // at the header row's font.
            if (fontSize > 0)
            {
                printFont = new Font(fontName, (Single)fontSize);
            }

            stringFormat = null;
        }
        /// <summary>
        /// Writes each label and value pair: the label in a 125 by 23 box at the left margin, the
        /// value in a box from leftMargin + 125 to rightMargin that is 23 high per value line.
        /// After each pair currentY moves down one currentLineHeight per value line, or one line
        /// when the value is empty. Example: the value "Cotton\r\nLinen" has 2 lines, so its box is
        /// 46 high and the cursor moves down two lines.
        /// </summary>
        public void writePageData(PrintPageEventArgs e)
        {
            int cValue = 0;
            int tValue = 1;
            int fSizeValue = 2;
            int fStyleValue = 3;

            StringFormat stringFormat = new StringFormat();
            float[] floatTabStops = { 40F, 80F };
            stringFormat.SetTabStops(0F, floatTabStops);
            stringFormat.Alignment = StringAlignment.Near;
            float tempRightMargin = rightMargin;
            // One black brush serves every label and value of the pass.
            System.Drawing.Brush foreBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(0, 0, 0));
            if (arrPageDataLabelRows != null)
            {
                for (int i = 0; i < arrPageDataLabelRows.GetUpperBound(0); i++)
                {
                    if (i < linesPerPage)
                    {
                        if (arrPageDataLabelRows[i, cValue] != null)
                        {
                            if (i + 1 > arrPageDataLabelRows.GetUpperBound(0))
                            {
                                rightMargin = tempRightMargin;
                            }

                            Rectangle labelRectangle = new Rectangle((int)leftMargin, (int)currentY, 125, 23);

                            // The label's font comes from the row's own name, size and style
                            // columns.
                            Font labelFont = new Font(arrPageDataLabelRows[i, tValue],
                            (float)Convert.ToDecimal(arrPageDataLabelRows[i, fSizeValue]), CFontStyle(arrPageDataLabelRows[i, fStyleValue]));

                            writeTextColumn(arrPageDataLabelRows[i, cValue], labelFont, labelRectangle, foreBrush, stringFormat, false, e);

                            int numberOfLines = 0;

                            if (arrPageDataValueRows != null)
                            {
                                // The value's line count sets both the height of its box and how
                                // far the cursor moves afterwards.
                                numberOfLines = GetNumberOfLines(arrPageDataValueRows[i, cValue]);

                                // The rating row is found by its exact label text, including the
                                // two trailing spaces.
                                if (arrPageDataLabelRows[i, cValue] == "Rating:  ")
                                {

                                    string delimiterValue = ";";
                                    char[] splitter = delimiterValue.ToCharArray();

                                    // The rating value has the form "imageText;text". Without a
                                    // ";" there is no image: the whole value is the text.
                                    string[] words = arrPageDataValueRows[i, cValue].Split(splitter);

                                    string imagePath = words.Length > 1 ? words[0] : "";
                                    // The rating picture is drawn at x 175 and its right edge
                                    // returned; the rating text starts 10 past that edge in a box
                                    // 325 narrower than the text span.
                                    Int32 imageWidthNew = writeRatingImage(imagePath, e);

                                    labelRectangle = new Rectangle(imageWidthNew + 10, (int)currentY, (int)rightMargin - (int)leftMargin - 325, 23 * numberOfLines);
                                    labelFont = new Font(arrPageDataValueRows[i, tValue],
                                        (float)Convert.ToDecimal(arrPageDataValueRows[i, fSizeValue]), CFontStyle(arrPageDataValueRows[i, fStyleValue]));

                                    string ratingValue = "";

                                    if (words.Length > 1)
                                    {
                                        ratingValue = words[1];
                                    }
                                    writeTextColumn(ratingValue, labelFont, labelRectangle, foreBrush, stringFormat, false, e);

                                    // A drawn picture moves the cursor one more line. Without a
                                    // picture, writeRatingImage returned 0 and the rating text
                                    // drawn was empty, so the whole value is written in the normal
                                    // value column.
                                    if (imagePath != "")
                                    {
                                        incrementCurrentY();
                                    }
                                    else
                                    {
                                        labelRectangle = new Rectangle((int)leftMargin + 125, (int)currentY,
                                        (int)rightMargin - (int)leftMargin - 125, 23 * numberOfLines);
                                        labelFont = new Font(arrPageDataValueRows[i, tValue],
                                            (float)Convert.ToDecimal(arrPageDataValueRows[i, fSizeValue]), CFontStyle(arrPageDataValueRows[i, fStyleValue]));

                                        writeTextColumn(arrPageDataValueRows[i, cValue], labelFont, labelRectangle, foreBrush, stringFormat, false, e);
                                    }

                                }
                                else
                                {
                                    labelRectangle = new Rectangle((int)leftMargin + 125, (int)currentY,
                                        (int)rightMargin - (int)leftMargin - 125, 23 * numberOfLines);
                                    labelFont = new Font(arrPageDataValueRows[i, tValue],
                                        (float)Convert.ToDecimal(arrPageDataValueRows[i, fSizeValue]), CFontStyle(arrPageDataValueRows[i, fStyleValue]));

                                    writeTextColumn(arrPageDataValueRows[i, cValue], labelFont, labelRectangle, foreBrush, stringFormat, false, e);
                                }
                            }

                            if (numberOfLines == 0)
                            {
                                incrementCurrentY();
                            }
                            else
                            {
                                // Each step is currentLineHeight, the height of the last font
                                // used, not the 23 of the value box.
                                for (int y = 0; y < (numberOfLines); y++)
                                {
                                    incrementCurrentY();
                                }
                            }
                        }
                    }
                }
            }
            // Restores rightMargin so a narrowing made during the pass does not reach later
            // drawing.
            rightMargin = tempRightMargin;
            stringFormat = null;
        }
        /// <summary>
        /// Decodes the base64 picture and fits it into a 176 by 144 frame at the cursor, 10 units
        /// inside rightMargin, then moves rightMargin 186 to the left so the header text wraps
        /// beside it. A null or empty text draws nothing and leaves rightMargin as it was.
        /// </summary>
        public void writeEmbeddedImage(string embeddedImageText, PrintPageEventArgs e)
        {
            if (embeddedImageText != null && embeddedImageText != "")
            {
                System.Drawing.Image image = GetDecodedImage(embeddedImageText);

                int newWidth = 176;
                int newHeight = 144;

                // A taller picture is scaled to 144 high, or to 176 wide when that height would
                // make it wider than 176. Example: 400 by 300 gives ratio 0.48 and width 192, too
                // wide, so ratio 0.44 gives 176 by 132; 200 by 288 gives ratio 0.5 and 100 by 144.
                // A picture no taller than 144 is drawn at the full 176 by 144.
                if (image.Height > newHeight)
                {
                    decimal heightRatio = newHeight;
                    decimal imageHeight = image.Height;
                    decimal ratio = heightRatio / imageHeight;

                    int newWidthForFit = Convert.ToInt32(image.Width * ratio);

                    if (newWidthForFit > newWidth)
                    {
                        decimal widthRatio = newWidth;
                        decimal imageWidth = image.Width;
                        decimal ratio2 = widthRatio / imageWidth;

                        newHeight = Convert.ToInt32(image.Height * ratio2);
                    }
                    else
                    {
                        newWidth = Convert.ToInt32(image.Width * ratio);
                    }
                }

                // Centers the picture in the frame: for 100 by 144, x is rightMargin - 148 and y
                // is currentY; for 176 by 132, y is currentY + 6.
                int newX = Convert.ToInt32(rightMargin - (176 - ((176 - newWidth) / 2)) - 10);
                int newY = Convert.ToInt32(currentY) + ((144 - newHeight) / 2);
                Rectangle rect2 = new Rectangle(newX, newY, newWidth, newHeight);

                if (e.Graphics != null)
                {
                    e.Graphics.DrawImage(image, rect2);

                    // The frame is always the full 176 by 144 box, whatever size the picture was
                    // drawn at.
                    Rectangle rect = new Rectangle(Convert.ToInt32(rightMargin - 176 - 10), Convert.ToInt32(currentY), 176, 144);
                    e.Graphics.DrawRectangle(new Pen(System.Drawing.Color.Black), rect);
                }
                image.Dispose();

                rightMargin = rightMargin - 176 - 10;
            }
        }
        /// <summary>
        /// Draws the base64 rating picture at x 175 on the cursor line, at most 34 high and 176
        /// wide, and returns its right edge, or 0 when there is no picture. Example: 100 by 68 is
        /// scaled by 0.5 to 50 by 34 and returns 225, while 60 by 20 is drawn as it is and returns
        /// 235.
        /// </summary>
        public Int32 writeRatingImage(string embeddedImageText, PrintPageEventArgs e)
        {
            Int32 returnImageWidth = 0;
            if (embeddedImageText != null && embeddedImageText != "")
            {
                System.Drawing.Image image = GetDecodedImage(embeddedImageText);

                int newWidth = 176;
                int newHeight = 34;

                if (image.Height > newHeight)
                {
                    decimal heightRatio = newHeight;
                    decimal imageHeight = image.Height;
                    decimal ratio = heightRatio / imageHeight;

                    int newWidthForFit = Convert.ToInt32(image.Width * ratio);

                    if (newWidthForFit > newWidth)
                    {
                        decimal widthRatio = newWidth;
                        decimal imageWidth = image.Width;
                        decimal ratio2 = widthRatio / imageWidth;

                        newHeight = Convert.ToInt32(image.Height * ratio2);
                    }
                    else
                    {
                        newWidth = Convert.ToInt32(image.Width * ratio);
                    }
                }
                else
                {
                    newHeight = image.Height;
                    newWidth = image.Width;
                }

                int newX = 175;
                int newY = Convert.ToInt32(currentY);
                Rectangle rect2 = new Rectangle(newX, newY, newWidth, newHeight);

                if (e.Graphics != null)
                {
                    e.Graphics.DrawImage(image, rect2);
                }

                returnImageWidth = newX + newWidth;
                image.Dispose();
            }
            return returnImageWidth;
        }
        /// <summary>
        /// Writes every header row, from index 0 to the array's last row, as wrapped text lines;
        /// rows with no text and rows at or past linesPerPage are skipped.
        /// </summary>
        public void writeImage(PrintPageEventArgs e)
        {
            int cValue = 0;
            int tValue = 1;
            int fSizeValue = 2;
            int fStyleValue = 3;

            StringFormat stringFormat = new StringFormat();
            float[] floatTabStops = { 40F, 80F };
            stringFormat.SetTabStops(0F, floatTabStops);
            stringFormat.Alignment = StringAlignment.Near;
            if (arrPageHeaderRows != null)
            {
                for (int i = 0; i < arrPageHeaderRows.GetLength(0); i++)
                {
                    if (i < linesPerPage)
                    {
                        if (arrPageHeaderRows[i, cValue] != null)
                        {
                            writeTextLine(arrPageHeaderRows[i, cValue], arrPageHeaderRows[i, tValue],
                                Convert.ToDecimal(arrPageHeaderRows[i, fSizeValue]),
                                CFontStyle(arrPageHeaderRows[i, fStyleValue]), stringFormat, e);
                        }
                    }
                }
            }

            stringFormat = null;
        }
        /// <summary>
        /// Draws text at the cursor in the given font, wrapped to the text span, one pass per
        /// printed line, moving currentY down a line after each. A size of 0 or less keeps the
        /// current printFont, and a null text prints one empty line and still moves the cursor.
        /// </summary>
        public void writeTextLine(string text, string fontName, decimal fontSize, FontStyle fontStyle, StringFormat stringFormat, PrintPageEventArgs e)
        {
            int charactersOnPage = 0;

            if(text == null)
            {
                text = "";
            }
            int lines = 0;
            yPos = currentY;

            if (fontSize > 0)
            {
                // The font being replaced is disposed once the new one is made.
                Font previousFont = printFont;
                printFont = new Font(fontName, (Single)fontSize, fontStyle);
                if (previousFont != null)
                {
                    previousFont.Dispose();
                }
            }

            if (printFont != null)
            {
                if (e.Graphics != null)
                {
                    currentLineHeight = printFont.GetHeight(e.Graphics) + 3;
                }
            }
            // The line rectangle spans the text width and one line height at the cursor, and moves
            // down with the cursor after each chunk.
            Rectangle rect = new Rectangle((int)leftMargin, (int)yPos, (int)rightMargin - (int)leftMargin, (int)currentLineHeight);

            int pageWidth = Convert.ToInt32(rightMargin - leftMargin);

            // The layout area is one line high, so MeasureString's charactersOnPage is how many
            // characters fit on the first line.
            SizeF layoutArea = new SizeF((rightMargin - leftMargin), currentLineHeight);

            SizeF sizeFText = new SizeF();

            if (printFont != null)
            {
                if (e.Graphics != null)
                {
                    sizeFText = e.Graphics.MeasureString(text, printFont, layoutArea, stringFormat, out charactersOnPage, out lines);

                    string textString = text;
                    string printString = "";
                    int startCharacter = 0;
                    int printLineLength = charactersOnPage;
                    string blankSign = "";

                    // Text with a tab after its first character gets each continuation line
                    // prefixed with two tabs.
                    if (textString.IndexOf("\t") > 0)
                    {
                        blankSign = "\t\t";
                    }
                    else
                    {
                        blankSign = "";
                    }
                    string lineFeedPattern = "&#10;";

                    // Both the literal backslash-r-backslash-n text and real CRLF pairs are turned
                    // into the "&#10;" marker, so line breaks can be located and kept during
                    // wrapping.
                    textString = textString.Replace(@"\r\n", "&#10;");
                    textString = textString.Replace("\r\n", "&#10;");

                    textString = textString.Replace(@"\r\n", "&#10;");

                    // Each pass takes the next chunk from startCharacter. Example: with 20
                    // characters fitting and the last space before index 20 at index 17, the first
                    // chunk is characters 0 to 16, and the next one begins at that space, which is
                    // dropped.
                    do
                    {
                        // When all the text fits, printLineLength stays at charactersOnPage and
                        // the whole text goes out in one pass.
                        if (charactersOnPage < textString.Length)
                        {
                            // Near the end, the chunk is cut to what is left of the text.
                            if (startCharacter + charactersOnPage > textString.Length)
                            {
                                printLineLength = textString.Length - startCharacter;
                            }
                            else
                            {
                                // Searches backward over the charactersOnPage characters ending at
                                // the last one that fits, so a line break inside that window ends
                                // the line there and its marker starts the next chunk.
                                int lineFeedIndex = textString.LastIndexOf(lineFeedPattern, startCharacter + charactersOnPage - 1, charactersOnPage);
                                if (lineFeedIndex >= 0)
                                {
                                    if ((lineFeedIndex + lineFeedPattern.Length) >= startCharacter)
                                    {
                                        printLineLength = lineFeedIndex - startCharacter;
                                    }
                                    else
                                    {
                                        printLineLength = textString.LastIndexOf(" ", startCharacter + charactersOnPage - 1) - startCharacter;
                                    }
                                }
                                else
                                {
                                    printLineLength = textString.LastIndexOf(" ", startCharacter + charactersOnPage - 1) - startCharacter;
                                }

                                // No space found, or a length out of range, falls back to the
                                // whole text, and the next check trims that to what is left after
                                // startCharacter.
                                if (printLineLength < 0 || printLineLength > textString.Length)
                                {
                                    printLineLength = textString.Length;
                                }

                                if (startCharacter + printLineLength > textString.Length)
                                {
                                    printLineLength = textString.Length - startCharacter;
                                }
                            }
                        }
                        // startCharacter indexes the text after the marker replacement, not the
                        // text passed in.
                        printString = textString.Substring(startCharacter, printLineLength);

                        if (startCharacter > 0)
                        {
                            if (printString != "")
                            {
                                if (printString.Substring(0, 1) == " ")
                                {
                                    printString = printString.Substring(1);
                                }
                            }
                            printString = blankSign + printString;
                        }

                        startCharacter = startCharacter + printLineLength;
                        // An empty chunk would leave startCharacter where it is, so it steps one
                        // character on and the loop moves forward.
                        if (printLineLength == 0)
                        {
                            if (printString == "\t\t" || printString == "")
                            {
                                startCharacter = startCharacter + 1;
                            }
                        }

                        // Markers are turned back into real CRLF pairs for drawing, and a "#10;"
                        // left without its "&" is dropped.
                        printString = printString.Replace("&#10;", @"\r\n");
                        printString = printString.Replace("#10;", "");
                        printString = printString.Replace(@"\r\n", "\r\n");

                        if (e.Graphics != null)
                        {
                            PrintFunctions.DrawString(e.Graphics, printString, printFont, System.Drawing.Brushes.Black, rect, stringFormat);
                        }
                        // The rectangle follows the cursor, so the next chunk is drawn one line
                        // lower.
                        incrementCurrentY();
                        rect.Y = (int)currentY;
                    } while (startCharacter < textString.Length);
                }
            }
        }
        /// <summary>
        /// Draws text wrapped at spaces in the rectangle and layout area the caller gives, with no
        /// line-break markers; it always builds the font from the given size and style, and moves
        /// the rectangle down with the cursor.
        /// </summary>
        public void writeTextLine(string text, string fontName, decimal fontSize, FontStyle fontStyle, StringFormat stringFormat, PrintPageEventArgs e, Rectangle rect, int pageWidth, SizeF layoutArea)
        {
            int charactersOnPage;
            int lines;
            yPos = currentY;

            printFont = new Font(fontName, (Single)fontSize, fontStyle);
            if (e.Graphics != null)
            {
                currentLineHeight = printFont.GetHeight(e.Graphics) + 3;
            }

            SizeF sizeFText = new SizeF();
            if (e.Graphics != null)
            {
                sizeFText = e.Graphics.MeasureString(text, printFont, layoutArea, stringFormat, out charactersOnPage, out lines);

                string textString = text;
                string printString = "";
                int startCharacter = 0;
                int printLineLength = charactersOnPage;
                string blankSign = "";

                if (textString.IndexOf("\t") > 0)
                {
                    blankSign = "\t\t";
                }
                else
                {
                    blankSign = "";
                }
                do
                {
                    if (charactersOnPage < text.Length)
                    {
                        if (startCharacter + printLineLength > textString.Length)
                        {
                            printLineLength = textString.Length - startCharacter;
                        }
                        else
                        {
                            printLineLength = textString.LastIndexOf(" ", startCharacter + printLineLength);
                            if (printLineLength < 0 || printLineLength > textString.Length)
                            {
                                printLineLength = textString.Length;
                            }

                            if (startCharacter + printLineLength > textString.Length)
                            {
                                printLineLength = textString.Length - startCharacter;
                            }
                        }
                    }
                    printString = textString.Substring(startCharacter, printLineLength);

                    if (startCharacter > 0)
                    {
                        if (printString.Substring(0, 1) == " ")
                        {
                            printString = printString.Substring(1);
                        }
                        printString = blankSign + printString;
                    }

                    startCharacter = startCharacter + printLineLength;
                    e.Graphics.DrawString(printString, printFont, System.Drawing.Brushes.Black, rect, stringFormat);
                    incrementCurrentY();
                    rect.Y = (int)currentY;
                } while (startCharacter < text.Length);
            }
        }
        /// <summary>
        /// Prints the name of the category item whose number is given, in a bordered column; an
        /// unknown number prints an empty text.
        /// </summary>
        protected void writeDropDownColumn(int numberValue, string mappingName, Font font, Rectangle rectangle, Brush foreBrush, StringFormat stringFormat, PrintPageEventArgs e)
        {
            string returnValue = "";

            CategoryItems categoryItems = new CategoryItems();
            DataRow row = categoryItems.Find(numberValue);
            if (row != null)
            {
                returnValue = row[categoryItems.FIELD_CATEGORYITEMNAME].ToString();
            }

            row = null;
            categoryItems = null;

            writeTextColumn(returnValue, font, rectangle, foreBrush, stringFormat, e);
        }
        protected void writeTextColumn(string text, Font font, Rectangle rectangle, Brush foreBrush, StringFormat stringFormat, PrintPageEventArgs e)
        {
            writeTextColumn(text, font, rectangle, foreBrush, stringFormat, true, e);
        }
        /// <summary>
        /// Formats the text for display before drawing it in the rectangle, and adds the border
        /// through writeBorderColumn when asked; the short overload above always asks for the
        /// border.
        /// </summary>
        protected void writeTextColumn(string text, Font font, Rectangle rectangle, Brush foreBrush, StringFormat stringFormat, bool writeBorder, PrintPageEventArgs e)
        {
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();
            text = formatFunctions.FormatStringForDisplay(text);

            if (e.Graphics != null)
            {
                PrintFunctions.DrawString(e.Graphics, text, font, foreBrush, rectangle, stringFormat);
            }

            if (writeBorder)
            {
                writeBorderColumn(rectangle, new Pen(colorBlack), e);
            }

            formatFunctions = null;
        }
        protected void writeColorColumn(Brush brush, Pen pen, Rectangle rectangle, PrintPageEventArgs e)
        {
            if (e.Graphics != null)
            {
                e.Graphics.DrawRectangle(pen, rectangle);
                e.Graphics.FillRectangle(brush, rectangle);
            }
            writeBorderColumn(rectangle, new Pen(colorBlack), e);
        }
        /// <summary>
        /// Splits the rectangle into equal cells side by side, one per brush. Integer division
        /// drops the remainder, so width 100 with 3 brushes gives cells 33 wide at X, X + 33 and X
        /// + 66. An empty array divides by zero.
        /// </summary>
        protected void writeColorColumn(Brush[] brush, Pen pen, Rectangle rectangle, PrintPageEventArgs e)
        {
            rectangle.Width = rectangle.Width / brush.Length;

            for (int i = 0; i < brush.Length; i++)
            {
                if (i != 0)
                {
                    rectangle.X = rectangle.X + rectangle.Width;
                }
                if (e.Graphics != null)
                {
                    e.Graphics.DrawRectangle(pen, rectangle);
                    e.Graphics.FillRectangle(brush[i], rectangle);
                }
                writeBorderColumn(rectangle, new Pen(colorBlack), e);
            }
        }
        /// <summary>
        /// Draws a 10 by 10 box centered in the rectangle and, for "True" or "1", a check mark read
        /// from images/CHECKMRK.ICO under the program directory into the same box; the column
        /// border follows.
        /// </summary>
        protected void writeCheckBoxColumn(string text, Font font, Rectangle rectangle, Brush foreBrush, StringFormat stringFormat, PrintPageEventArgs e)
        {
            Pen pen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(0, 0, 0));
            int imageWidth = 10;
            int imageHeight = 10;

            if (e.Graphics != null)
            {
                e.Graphics.DrawRectangle(pen, rectangle.X + rectangle.Width / 2 - imageWidth / 2, rectangle.Y + rectangle.Height / 2 - imageHeight / 2, imageWidth, imageHeight);

                if (text == "True" || text == "1")
                {
                    if (currentModule != null)
                    {
                        if (currentModule.systemConfig_System != null)
                        {
                            using (System.Drawing.Image checkImage = System.Drawing.Image.FromFile(currentModule.systemConfig_System.Directory_Program + @"images/CHECKMRK.ICO"))
                            {
                                e.Graphics.DrawImage(checkImage, rectangle.X + rectangle.Width / 2 - imageWidth / 2, rectangle.Y + rectangle.Height / 2 - imageHeight / 2, imageWidth, imageHeight);
                            }
                        }
                    }
                }
            }
            writeBorderColumn(rectangle, new Pen(colorBlack), e);
        }
        /// <summary>
        /// Outlines the rectangle with a gray (150, 150, 150) pen made and disposed for the call.
        /// </summary>
        protected void writeBorderColumn(Rectangle rectangle, Pen pen, PrintPageEventArgs e)
        {
            using (Pen pen2 = new System.Drawing.Pen(System.Drawing.Color.FromArgb(150, 150, 150)))
            {
                if (e.Graphics != null)
                {
                    e.Graphics.DrawRectangle(pen2, rectangle);
                }
            }
        }
        /// <summary>
        /// Draws a black line along the rectangle's top edge; writeUnderlineColumn below does the
        /// same along the bottom edge.
        /// </summary>
        protected void writeAbovelineColumn(Rectangle rectangle, Pen pen, PrintPageEventArgs e)
        {
            Pen pen2 = new System.Drawing.Pen(colorBlack);

            System.Drawing.Point pointStart = new Point(rectangle.X, rectangle.Y);
            System.Drawing.Point pointEnd = new Point(rectangle.X + rectangle.Width, rectangle.Y);
            if (e.Graphics != null)
            {
                e.Graphics.DrawLine(pen2, pointStart, pointEnd);
            }
        }
        protected void writeUnderlineColumn(Rectangle rectangle, Pen pen, PrintPageEventArgs e)
        {
            Pen pen2 = new System.Drawing.Pen(colorBlack);

            System.Drawing.Point pointStart = new Point(rectangle.X, rectangle.Y + rectangle.Height);
            System.Drawing.Point pointEnd = new Point(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height);
            if (e.Graphics != null)
            {
                e.Graphics.DrawLine(pen2, pointStart, pointEnd);
            }
        }
        /// <summary>
        /// Draws the rectangle's left edge with the pen passed in; writeRightBorderColumn does the
        /// right edge.
        /// </summary>
        protected void writeLeftBorderColumn(Rectangle rectangle, Pen pen, PrintPageEventArgs e)
        {
            Pen pen2 = new System.Drawing.Pen(colorGray);

            System.Drawing.Point pointStart = new Point(rectangle.X, rectangle.Y);
            System.Drawing.Point pointEnd = new Point(rectangle.X, rectangle.Y + rectangle.Height);
            if (e.Graphics != null)
            {
                e.Graphics.DrawLine(pen, pointStart, pointEnd);
            }
        }
        protected void writeRightBorderColumn(Rectangle rectangle, Pen pen, PrintPageEventArgs e)
        {
            Pen pen2 = new System.Drawing.Pen(colorGray);
            System.Drawing.Point pointStart = new Point(rectangle.X + rectangle.Width, rectangle.Y);
            System.Drawing.Point pointEnd = new Point(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height);
            if (e.Graphics != null)
            {
                e.Graphics.DrawLine(pen, pointStart, pointEnd);
            }
        }

        public override void writeFooter(int pageNumber, PrintPageEventArgs e)
        {
            currentY = pageBottomYPos + currentLineHeight;

            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Center;

            float tempRightMargin = rightMargin;
            if (pageSettings != null)
            {
                // The rectangle below takes rightMargin as its width, so it is set to the text
                // width for the rule. Example: a page 850 wide with margins of 100 gives a rule
                // 650 wide, from x 100 to 750.
                rightMargin = pageSettings.Bounds.Width - pageSettings.Margins.Right - pageSettings.Margins.Left;
            }

            writeBorderColumn(new Rectangle((int)leftMargin, (int)currentY, (int)rightMargin, 1), new Pen(Color.FromArgb(0, 0, 0)), e);
            rightMargin = tempRightMargin;

            float tempLineHeight = currentLineHeight;
            // A step of 3 units separates the rule from the page number without a full line.
            currentLineHeight = 3;
            incrementCurrentY();
            currentLineHeight = tempLineHeight;

            writeTextLine("Page " + Convert.ToString(pageNumber), fontName, fontSize, FontStyle.Regular, stringFormat, e);

            string front = "";
            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    front = currentModule.systemConfig_System.Copyright;
                }
            }

            writeTextLine(front, fontName,
                Convert.ToDecimal(smallFontSize), FontStyle.Italic, stringFormat, e);
            setCurrentY();
            stringFormat = null;
        }
        /// <summary>
        /// Marks page 1 alone for the full header; setFirstPages below also adds the later column
        /// pages.
        /// </summary>
        public void SetFirstPages()
        {
            firstPages = delimiter + "1" + delimiter;
        }
        public void setCurrentY()
        {
            currentY = topMargin;
        }
        public void incrementCurrentY()
        {
            currentY = currentY + (currentLineHeight);
        }
        /// <summary>
        /// Maps a style name to a FontStyle by comparing it with the enum's own names. Only single
        /// names match, so "Bold" gives Bold, while "Bold, Italic", null or any other text gives
        /// Regular.
        /// </summary>
        public FontStyle CFontStyle(string fontStyleText)
        {
            FontStyle rv = FontStyle.Regular;
            if (fontStyleText == System.Convert.ToString(FontStyle.Bold))
            {
                rv = FontStyle.Bold;
            }
            if (fontStyleText == System.Convert.ToString(FontStyle.Italic))
            {
                rv = FontStyle.Italic;
            }
            if (fontStyleText == System.Convert.ToString(FontStyle.Regular))
            {
                rv = FontStyle.Regular;
            }
            if (fontStyleText == System.Convert.ToString(FontStyle.Strikeout))
            {
                rv = FontStyle.Strikeout;
            }
            if (fontStyleText == System.Convert.ToString(FontStyle.Underline))
            {
                rv = FontStyle.Underline;
            }
            return rv;
        }

        /// <summary>
        /// Decodes a base64 text into an Image; the callers here dispose it after drawing.
        /// </summary>
        public System.Drawing.Image GetDecodedImage(string resource)
        {
            return (System.Drawing.Image)DecodeResource(resource, "System.Drawing.Image");
        }
        /// <summary>
        /// Spaces, tabs and line breaks are removed first, so base64 text split over lines still
        /// decodes.
        /// </summary>
        private static object DecodeResource(string Resource, string SystemType)
        {
          Resource = Resource.Replace("\n", "");
          Resource = Resource.Replace("\r", "");
          Resource = Resource.Replace("\t", "");
          Resource = Resource.Replace(" ", "");

          return DecodeResourceFromBase64(Resource, SystemType);
        }
        /// <summary>
        /// Builds the named type from the decoded bytes; an empty text or an unknown type name
        /// returns null, and text that is not valid base64 throws.
        /// </summary>
        private static object DecodeResourceFromBase64(string resource, string restype)
        {
            object rv = null;
            if (resource != "")
            {

                byte[] byteArray = Convert.FromBase64String(resource);
                MemoryStream s = new MemoryStream(byteArray);

                if (restype == "System.String")
                {
                    rv = System.Text.Encoding.UTF8.GetString(byteArray);
                }
                else if (restype == "System.Drawing.Image")
                {
                    // The stream is left open after Image.FromStream, because GDI+ requires that
                    // stream to stay open for the image's lifetime.
                    rv = System.Drawing.Image.FromStream(s);
                }
                else if (restype == "System.Drawing.Icon")
                {
                    rv = new System.Drawing.Icon(s);
                }
                else if (restype == "System.Windows.Forms.Cursor")
                {
                    rv = new System.Windows.Forms.Cursor(s);
                }

                // Streams behind strings, icons and cursors are closed at once; only an image
                // keeps its stream.
                if (!(rv is System.Drawing.Image))
                {
                    s.Close();
                }
            }
            return rv;
        }
        /// <summary>
        /// Lists page 1 plus one page per further column page, spaced one more than the row-page
        /// count apart. Example: 2 row pages and 3 column pages give ",1,,3,,6,". arrFirstRowOfPage
        /// must be set whenever arrFirstColumnOfPage has more than one entry.
        /// </summary>
        public void setFirstPages()
        {
            firstPages = delimiter + "1" + delimiter;

            if (arrFirstColumnOfPage != null)
            {
                for (int i = 1; i < arrFirstColumnOfPage.Length; i++)
                {
                    firstPages = firstPages + delimiter + Convert.ToString(((arrFirstRowOfPage.Length) + 1) * i) + delimiter;
                }
            }
        }
        /// <summary>
        /// Empty when the module or its system config is missing.
        /// </summary>
        public string GetFriendlyFullProgramName()
        {
            string returnValue = "";
            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    returnValue = currentModule.systemConfig_System.ProgramName;
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Reads ProgramName from the module's own config rather than the system config; empty when
        /// either is missing.
        /// </summary>
        public string GetFriendlyFullModuleName()
        {
            string returnValue = "";
            if (currentModule != null)
            {
                if (currentModule.moduleConfig_Module != null)
                {
                    returnValue = currentModule.moduleConfig_Module.ProgramName;
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Counts lines by finding Environment.NewLine. Text with no newline counts as 1 and empty
        /// text counts as 0. Otherwise the count is one more than the number of newlines, so the
        /// line after the last newline is counted, unless the text ends with a newline, as the
        /// category and keyword lists do. Example: "a\r\nb" and "a\r\nb\r\n" give 2. A
        /// null text throws on IndexOf.
        /// </summary>
        public int GetNumberOfLines(string text)
        {
            int returnValue = 0;
            if (text != "")
            {
                int i;
                if (text.IndexOf(Environment.NewLine) == -1)
                {
                    returnValue = 1;
                }
                else
                {
                    i = -1;
                    returnValue = 1;
                    do
                    {
                        // Each search starts one past the last hit, so each newline is counted
                        // once.
                        i = text.IndexOf(Environment.NewLine, i + 1);
                        if (i != -1)
                        {
                            returnValue++;
                        }
                    } while (i < text.Length && i != -1);
                    if (text.EndsWith(Environment.NewLine))
                    {
                        returnValue--;
                    }
                }
            }
            return returnValue;
        }
    }
}
