/*
 * Draws one printed page of the add/edit form each time a PrintDocument raises its PrintPage
 * event. Print first lets the controller initialize printing from the event arguments, then
 * printForm rebuilds the pens and font, works out the line height, and picks the starting page on
 * the first pass. It then hands off to the header, page-data and footer writers in that order.
 * Page counters, the start page, font settings and printer settings live on the
 * AddEditFormPrintController that the constructor creates, while the view holds drawing resources
 * and layout fields. The header step reads the embedded image text from the form view's current
 * data row and passes it to the controller.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using easyModule = QuanoLix.easySuite.easyModules.easyModule;
using dao_UserFunctions = QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns;

using AddEditFormPrintController = QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditFormController.AddEditFormPrintController;
using IAddEditFormController = QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditFormController.IAddEditFormController;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditFormView
{
    public class AddEditFormPrintView
    {
		#region Variables
        //Constants
        private const string MODULENAME = "AddEditFormPrintView.cs";

        /// <summary>
        /// Supplies the current data row for the header's embedded image text; when it is null the
        /// header gets an empty string.
        /// </summary>
        private IAddEditFormView currentFormView;

        /// <summary>
        /// Holds the print state (current page, start page, font, printer settings) and does the
        /// actual writing; each use below checks it for null first.
        /// </summary>
        public AddEditFormPrintController addEditFormPrintController;
        public easyModule currentModule;

        public int currentPageWide = 0;
        public int[] arrFirstColumnOfPage = null;

        public int[] arrFirstRowOfPage = null;

        /// <summary>
        /// Rebuilt on each page when the controller reports a font size above zero, disposing the
        /// previous instance first; with a size of zero or less the font from an earlier page is
        /// kept.
        /// </summary>
        private System.Drawing.Font printFont = null;

        /// <summary>
        /// Font height on the page's Graphics plus 3 units of spacing, e.g. a height of 12 gives
        /// 15; it keeps its previous value while no font exists.
        /// </summary>
        public float currentLineHeight = 0;
        public float currentY = 0;

        public float leftMargin;
        public float rightMargin;
        public float footerHeight = 0;

        public float pageBottomYPos = 0;

        public bool printThisPage = true;
        /// <summary>
        /// Searched for the page number wrapped in the delimiter, so page 3 matches only ",3," and
        /// an entry ",13," does not count as page 3; entries therefore need a comma on each side.
        /// </summary>
        public string firstPages = "";
        private string delimiter = ",";
        public int previouslySelectedRowIndex = 0;
        public double largeMultiplier = 1.5;
        public double mediumLargeMultiplier = 1.2;
        public double mediumMultiplier = 1.1;
        public double smallMultiplier = 0.75;
        public int nextRow = 0;
        public bool hasMorePages = false;
        public int pageHeaderRows = 0;
        public int pageDataRows = 0;
        public string[,] arrPageHeaderRows;
        public string[,] arrPageDataLabelRows;
        public string[,] arrPageDataValueRows;
        public bool useMaxColumnTextWidths = false;
        public bool useCurrentWidths = false;
        public bool useMaxColumnWidths = false;

        //colors
        public Color colorGray;
        /// <summary>
        /// printForm builds the pens from these colors at the start of every page, so a change
        /// takes effect on the next page printed.
        /// </summary>
        public Color colorBlack;
        public Color colorWhite;

        /// <summary>
        /// Disposed and recreated at the start of every page, so an instance must not be held
        /// across pages.
        /// </summary>
        public Pen grayPen;
        public Pen blackPen;
        public Pen whitePen;
        #endregion ///End Of Variables
        #region Constructors
        /// <summary>
        /// The dialogs, printer settings and the three text grids (header rows, data labels, data
        /// values) go to the new controller, not to this view's own array fields.
        /// </summary>
        public AddEditFormPrintView
        (
            IAddEditFormView addEditFormView,
            PageSetupDialog pageSetupDialog,
            PrintPreviewDialog printPreviewDialog,
            PrintDialog printDialog,
            PrinterSettings printerSettings,
            string[,] pageheaderrows,
            string[,] pagedatalabelrows,
            string[,] pagedatavaluerows,
            easyModule currentmodule
        )
        {
            this.currentModule = currentmodule;

            this.addEditFormPrintController = new AddEditFormPrintController
            (
                pageSetupDialog,
                printPreviewDialog,
                printDialog,
                printerSettings,
                pageheaderrows,
                pagedatalabelrows,
                pagedatavaluerows,
                this.currentModule
            );



            this.currentFormView = addEditFormView;
        }

        #endregion ///End Of Constructors
        #region Methods

        /// <summary>
        /// Runs once per page, so the controller's initialization and the whole page layout are
        /// repeated for every page.
        /// </summary>
        public void Print(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            if (this.addEditFormPrintController != null)
            {
                this.addEditFormPrintController.initializePrinting(e);
            }


            this.printForm(sender, e);
        }

        /// <summary>
        /// preparation for the page to be printed, get main options
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void printForm(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Releases the previous page's pens before replacing them; on the first page they are
            // still null.
            if (this.grayPen != null) this.grayPen.Dispose();
            if (this.blackPen != null) this.blackPen.Dispose();
            if (this.whitePen != null) this.whitePen.Dispose();
            this.grayPen = new Pen(this.colorGray);
            this.blackPen = new Pen(this.colorBlack);
            this.whitePen = new Pen(this.colorWhite);
            Brush grayBrush = new SolidBrush(this.colorGray);
            Brush blackBrush = new SolidBrush(Color.FromArgb(0, 0, 0));

            StringFormat stringFormat = new StringFormat();

            int i, j;


            if (addEditFormPrintController != null)
            {
                if (addEditFormPrintController.fontSize > 0)
                {
                    if (this.printFont != null) this.printFont.Dispose();
                    this.printFont = new Font(addEditFormPrintController.fontName, (float)addEditFormPrintController.fontSize);
                }
            }

            if (this.printFont != null)
            {
                // GetHeight measures against the page's Graphics; without one the previous line
                // height stays in place.
                if (e.Graphics != null)
                {
                    this.currentLineHeight = printFont.GetHeight(e.Graphics) + 3;
                }
            }
            if (this.addEditFormPrintController != null)
            {
                // A current page of 999 marks the first pass, where the controller sets up its
                // first pages and the starting page is chosen from the print range.
                if (this.addEditFormPrintController.currentPage == 999)
                { // Initialize the first page
                    this.addEditFormPrintController.SetFirstPages();
                    if (this.addEditFormPrintController.printerSettings != null)
                    {
                        // All-pages and Selection both restart at page 1; any other range begins
                        // at the controller's startPage, e.g. a startPage of 4 makes page 4
                        // current.
                        if (this.addEditFormPrintController.printerSettings.PrintRange == System.Drawing.Printing.PrintRange.AllPages || this.addEditFormPrintController.printerSettings.PrintRange == System.Drawing.Printing.PrintRange.Selection)
                        {
                            this.addEditFormPrintController.currentPage = 1;
                            this.addEditFormPrintController.startPage = 1;
                        }
                        else
                        {
                            this.addEditFormPrintController.currentPage = this.addEditFormPrintController.startPage;
                            // A start page listed in firstPages restarts row output from row 0.
                            if (this.firstPages.IndexOf(this.delimiter + this.addEditFormPrintController.currentPage.ToString() + this.delimiter) != -1)
                            {
                                this.nextRow = 0;
                            }
                            else
                            {
                                if (this.arrFirstRowOfPage != null && this.addEditFormPrintController.currentPage < this.arrFirstRowOfPage.Length)
                                {
                                    i = this.addEditFormPrintController.currentPage + 1;
                                }
                            }
                        }
                    }
                }
            }
            //assumes we've 'initialized' the page above

            printHeaderInfo(sender, e);

            j = (int)this.leftMargin;
            if (this.addEditFormPrintController != null)
            {
                // Page data is written after the header, then the footer with the current page
                // number, called through IAddEditFormController.
                addEditFormPrintController.writePageData(e);

                ((IAddEditFormController)this.addEditFormPrintController).writeFooter(this.addEditFormPrintController.currentPage, e);
            }
            // Brushes and the StringFormat are created per page and released here, while the font
            // and pens stay in fields until the next page replaces them.
            grayBrush.Dispose();
            blackBrush.Dispose();
            stringFormat.Dispose();
        }
        #endregion ///End Of Methods



        #region sub-procedures

        /// <summary>
        /// Writes the first-page header, then the regular header that carries the embedded image
        /// text from the form's current row.
        /// </summary>
        public void printHeaderInfo(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            if (this.addEditFormPrintController != null)
            {
                this.addEditFormPrintController.writeFirstPageHeader(e);
            }

            // A new SewingPatterns object is created here only to read the
            // FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE key that indexes the current row below.
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns this_Daos = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns();

            //the embedded image text isn't accessible in the above call to insert the 'first page header' outside of the AddEditFormView
            string embeddedImageText = "";
            // Without a form view or a current row, the header receives an empty string.
            if (this.currentFormView != null)
            {
                if (this.currentFormView.currentDataRow != null)
                {
                    embeddedImageText = this.currentFormView.currentDataRow[this_Daos.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE].ToString();
                }
            }
            if (this.addEditFormPrintController != null)
            {
                this.addEditFormPrintController.writeHeader(embeddedImageText, e);
            }
            //clear it out afterwards
            this_Daos = null;
        }





        #endregion ///
    }
}
