/*
 * Prints the rows of a grid's data view one page per PrintPage event, splitting the grid's columns
 * into column pages and its rows into row pages so that a wide grid spreads across several sheets.
 * Measuring, drawing and layout values come from an IDatagridController built in the constructor.
 * This class copies those values in, draws each row cell by cell, and mirrors its own paging state
 * (currentPage, currentPageWide, nextRow, hasMorePages) back into the controller. State survives
 * between PrintPage calls: currentPage of 999 marks the start of a job, the column and row page
 * tables are built lazily on that first page, and everything is reset once the last page is
 * reached.
 */
namespace QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView
{
	using QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController;
	using System;
	using System.Data;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.Resources;
	using System.Windows.Forms;
	using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;

	/// <summary>
	/// Summary description for DatagridViewPrint.
	/// </summary>
public class DatagridViewPrint
{
private const string MODULENAME = "DatagridViewPrint.cs";
/// <summary>
/// Page numbers are wrapped in this on both sides before searching firstPages, so for a list
/// written that way a search for page 1 does not match inside 11.
/// </summary>
private String delimiter = ",";

/// <summary>
/// Does the measuring and drawing; most methods here forward to it and copy back the values it
/// computes.
/// </summary>
public IDatagridController datagridController;
private IDatagridView currentDatagridView;
public easyModule currentModule;

private System.Windows.Forms.PageSetupDialog pageSetupDialog;
private System.Windows.Forms.PrintPreviewDialog printPreviewDialog;
private System.Windows.Forms.PrintDialog printDialog;
private System.Drawing.Printing.PrinterSettings printerSettings;

/// <summary>
/// Index of the first grid column on each column page, taken from the controller; null means it has
/// not been built for the current job.
/// </summary>
public int[] arrFirstColumnOfPage;
/// <summary>
/// Index into arrFirstColumnOfPage for the column page being printed now.
/// </summary>
public int currentPageWide = 0;

/// <summary>
/// Index of the first row on each row page; element 0 is always 0 because initializeFirstRowOfPages
/// starts filling at index 1.
/// </summary>
public int[] arrFirstRowOfPage;
private string fontName = "Microsoft Sans Serif";
private decimal fontSize = Convert.ToDecimal(8.25);
private float linesPerPage = 0;

private int totalNumberOfPages = 0;
private float topMargin = 0;
private System.Drawing.Font printFont;
private int startPage = 0; //start printing on this page
private int endPage = 0; //stop printing after this page

/// <summary>
/// 999 is a sentinel for "no job in progress"; PrintGridData sets up the start page when it sees it
/// and restores it when the job ends.
/// </summary>
public int currentPage = 999;
private float lineHeight = 0;
public float currentLineHeight = 0;
public float currentY = 0;
public float footerHeight = 0;

public float leftMargin;
public float rightMargin;
public float pageBottomYPos = 0;

public bool printThisPage = true;
public string firstPages = "";
public bool hasMorePages = false;
/// <summary>
/// Row of the data view at which the next page resumes.
/// </summary>
public int nextRow = 0;

public int previouslySelectedRowIndex = 0;

public double largeMultiplier = 1.5;
public double mediumLargeMultiplier = 1.2;
public double mediumMultiplier = 1.1;
public double smallMultiplier = 0.75;

public int pageHeaderRows = 0;
public string[,] arrPageHeaderRows;

public bool useMaxColumnTextWidths = false;
public bool useCurrentWidths = false;
public bool useMaxColumnWidths = false;
public Color colorGray;
public Color colorBlack;
public Color colorWhite;
public Pen grayPen;
public Pen blackPen;
public Pen whitePen;
private bool printSourceMatchHeading;


public DatagridViewPrint(IDatagridView dataGrid, 
	PageSetupDialog pageSetupDialog, 
	PrintPreviewDialog printPreviewDialog, 
	PrintDialog printDialog, 
	PrinterSettings printerSettings, 
	string[,] pageheaderrows,
	easyModule currentmodule)
{
currentDatagridView = dataGrid;
this.pageSetupDialog = pageSetupDialog;
this.printPreviewDialog = printPreviewDialog;
this.printDialog = printDialog;
this.printerSettings = printerSettings;
this.arrPageHeaderRows = pageheaderrows;
this.currentModule = currentmodule;

// The controller receives the same dialogs, settings and header rows, so its layout matches this
// view's.
datagridController = 
		new QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController.DatagridPrintController(pageSetupDialog, printDialog, printerSettings, pageheaderrows, currentmodule);
if(currentDatagridView != null)
{
datagridController.CurrentChartTypeID = currentDatagridView.CurrentChartTypeID;
}
}

/// <summary>
/// Entry point for a PrintPage handler; one call prints one page, and the controller's layout
/// values are copied in again on every page.
/// </summary>
public void Print(object sender, PrintPageEventArgs e, bool printSourceMatchHeading)
{
this.printSourceMatchHeading = printSourceMatchHeading;
if(datagridController != null)
{
// Must run before the fields below are read, since they are the values it has just computed for
// this page.
datagridController.InitializePrinting(e);

lineHeight = datagridController.lineHeight;
linesPerPage = datagridController.linesPerPage;
totalNumberOfPages= datagridController.totalNumberOfPages;
startPage = datagridController.startPage;
endPage = datagridController.endPage;

currentLineHeight= datagridController.currentLineHeight;
pageBottomYPos = datagridController.pageBottomYPos;
topMargin = datagridController.topMargin;
leftMargin = datagridController.leftMargin;
rightMargin= datagridController.rightMargin;
}
PrintGridData(sender, e);
}

/// <summary>
/// Prints one page: on the first call of a job it builds the page tables and picks the start row
/// and column page, then draws the header, the column headings and rows from nextRow until the page
/// is full, and finally sets e.HasMorePages and the resume point.
/// </summary>
public void PrintGridData(object sender, System.Drawing.Printing.PrintPageEventArgs e)
{
bool printThisRow = true;
int i;
int j;
int lastColumnIndexOfPage;
DataRowView dataRowView;
int tempPagesPrinted;
int tempMod;
int searchResult;
StringFormat stringFormat;
int arrViewNumIndex;

DataView sourceDataView;
DataTable sourceDataTable;

// Both tables are built lazily and cleared at the end of a job, so each new job measures the grid
// as it is then.
if(this.arrFirstColumnOfPage == null)
{
InitializeFirstColumnOfPages();
}

if(arrFirstRowOfPage	== null)
{
initializeFirstRowOfPages();
}

if(printerSettings.PrintRange != PrintRange.SomePages)
{
if(this.arrFirstRowOfPage != null && 
	this.arrFirstColumnOfPage != null)
{
// Unless a page range was chosen, the last page is row pages times column pages; for example 4 row
// pages and 3 column pages give 12.
endPage = arrFirstRowOfPage.Length * arrFirstColumnOfPage.Length;
}
}

if(this.currentPage == 999)
{
// Fills firstPages, which the searches below and the column page switch in the loop read.
this.SetFirstPages();
if(printerSettings != null)
{
if(printerSettings.PrintRange == PrintRange.AllPages || 
	printerSettings.PrintRange == PrintRange.Selection)
{
// Printing all pages or the selection always starts on page 1.
this.currentPage = 1;
this.startPage = 1;
//used for printing
if(datagridController != null)
{
datagridController.currentPage = 1;
datagridController.startPage = 1;
}
}
else
{
// For a chosen page range, printing starts at startPage as set by the controller.
this.currentPage = this.startPage;

tempMod = 0;
tempPagesPrinted = 0;
//We are checking to see if the currentPage is at the beginning of a new page width.  If it is, ie 
//should start printing from the first column, nextRow does not need to be set. If it is not, 
//it should start printing from column at which page ended.
searchResult = firstPages.IndexOf(this.delimiter + this.currentPage.ToString() + this.delimiter);
// A start page that begins a new width resumes at the first row.
if(searchResult != -1)
{
this.nextRow = 0;
}
else
{
//We are checking to see if currentpage is past the pages at which the
//width printing ended.
if(this.arrFirstRowOfPage != null)
{
// For a page number below the number of row pages, tempMod is currentPage, so the row taken
// below is arrFirstRowOfPage[currentPage - 1], the first row of that page.
if(currentPage < arrFirstRowOfPage.Length)
{
tempMod = currentPage;
}
else
{	
if(this.currentPage != 0)
{
// DivRem keeps the remainder in tempMod and drops the quotient. For example, 5 row pages and page
// 8 give 8 = 1 * 5 + 3, so tempMod is 3 and the row is arrFirstRowOfPage[2]. A remainder of 0
// (the last row page of a column page) fails the range check and falls back to the last row page.
tempPagesPrinted = System.Math.DivRem(currentPage, this.arrFirstRowOfPage.Length, out tempMod);
if(!(tempMod - 1 >= 0 && tempMod - 1 < arrFirstRowOfPage.Length))
{
tempMod = arrFirstRowOfPage.Length;
}
}
}

//the row at which the printing left off
this.nextRow = this.arrFirstRowOfPage[tempMod - 1];
}
}

//here we need to determine the column at which to start printing
if(this.currentPage != 0) //ie not the first page
{
	if(this.arrFirstColumnOfPage != null)
	{
		// The column page is the number of pages before the current page, divided by the
		// row page count. For example, 4 row pages and page 6 give tempMod 1. If it is out of
		// range, the last column page is used.
		tempMod = System.Math.DivRem(currentPage - 1, this.arrFirstRowOfPage.Length, out tempPagesPrinted);
		if(!(tempMod >= 0 && tempMod < arrFirstColumnOfPage.Length))
		{
			tempMod = arrFirstColumnOfPage.Length - 1;
		}
		currentPageWide = tempMod;

		//used for printing
		if(datagridController != null)
		{
			// The controller is told the start page and column page so its footers and layout
			// follow the same position.
			datagridController.currentPage = this.startPage;
			datagridController.currentPageWide = tempMod;
		}
	}
}
}
}
}

if(currentDatagridView != null)
{
if(currentDatagridView.dgTableStyle != null)
{
// The header is drawn before the column headings and rows, on every page.
PrintHeaderInfo(currentDatagridView.dgTableStyle.GridColumnStyles, currentDatagridView.currentEmbeddedImage, currentDatagridView.currentImage, sender, e);
}
}

grayPen = new Pen(this.colorGray);
blackPen = new Pen(this.colorBlack);
whitePen = new Pen(this.colorWhite);

lastColumnIndexOfPage = 0;
i = 0;
stringFormat = new StringFormat();
arrViewNumIndex = 1;

if(this.printFont == null)
{
if(datagridController != null)
{
// The font is created once per instance and reused on later pages.
this.printFont = datagridController.SetPrintFont(fontName, fontSize );
}
}

if(this.printFont != null)
{
if(e != null)
{
if(e.Graphics != null)
{
// Line spacing is the font height plus 3, replacing the value copied from the controller; a font
// 13 high gives 16, which sets the page break test below.
this.currentLineHeight = printFont.GetHeight(e.Graphics) + 3;
}
}
}

if(currentDatagridView != null)
{
// Must run before IsSelected is asked about rows in selection mode.
currentDatagridView.SetCurrentSelectedRows();
}

// Besides drawing, this moves currentY below the headings, where the first row is drawn.
WriteColumnHeadingRow(e);

sourceDataView = null;
sourceDataTable = null;

if(currentDatagridView != null)
{
sourceDataView = currentDatagridView.CurrentDataView;
if(sourceDataView != null)
{
sourceDataTable = sourceDataView.Table;
if(arrFirstColumnOfPage != null)
{
// lastColumnIndexOfPage is an exclusive end: the first column of the next column page, or the
// column count on the last one. With starts {0, 5, 9} and 12 columns, column page 1 prints 5 to 8
// and column page 2 prints 9 to 11.
if(currentPageWide + 1 < arrFirstColumnOfPage.Length)
{
lastColumnIndexOfPage = arrFirstColumnOfPage[currentPageWide + 1];
}
else
{
if(currentDatagridView.dgTableStyle != null)
{
if(currentDatagridView.dgTableStyle.GridColumnStyles != null)
{
lastColumnIndexOfPage = currentDatagridView.dgTableStyle.GridColumnStyles.Count;
}
}
}
}
}

if(datagridController != null)
{
this.printFont = datagridController.SetPrintFont(fontName, fontSize );
}


if(sourceDataView != null)
{

// A page resumes at nextRow. In selection mode, unselected rows are not drawn and take no
// vertical space, as initializeFirstRowOfPages counts them.
for(i=nextRow; i < sourceDataView.Count; i++)
{
printThisRow = true;
if(printerSettings != null)
{
if(printerSettings.PrintRange == PrintRange.Selection)
{
if(currentDatagridView.IsSelected(i))
{
printThisRow = true;
}
else
{
printThisRow = false;
}
}
}
if(printThisRow)
{
j = (int)this.leftMargin;
dataRowView = sourceDataView[i];
// Draws the cells from the current column page's first column up to lastColumnIndexOfPage.
PrintRow(dataRowView, lastColumnIndexOfPage, e);
// The controller owns the Y position; this advances it one line and copies it back.
IncrementCurrentY();
}

// The page is full once the next line would not fit above the bottom; with a bottom of 1000 and
// lines of 16, that is when currentY reaches 984.
if(currentY >= (pageBottomYPos - this.currentLineHeight))
{
if(datagridController != null)
{
datagridController.WriteFooter(this.currentPage, e);
}
// Y goes back to the top so the next page starts at its top.
SetCurrentY();
currentPage += 1;
if(datagridController != null)
{
datagridController.currentPage += 1;
}
if(i >= sourceDataView.Count)
{
nextRow	= 0;
currentPageWide += 1;
if(datagridController != null)
{
datagridController.nextRow = 0;
datagridController.currentPageWide += 1;
}
}
else
{
// The next page resumes at the row after the last one drawn.
nextRow = i + 1;
if(datagridController != null)
{
datagridController.nextRow = i + 1;
}
}

// Another page is requested only while the new page number is still inside the start and end
// range.
if(currentPage >= startPage && currentPage <= endPage)
{
hasMorePages = true;
arrViewNumIndex++;
if(datagridController != null)
{
datagridController.hasMorePages = true;
}
}
else
{
hasMorePages = false;
if(datagridController != null)
{
datagridController.hasMorePages = false;
}
}

// Ends this page; the print framework calls again while HasMorePages is true.
break;
}
}//end for(lower):next row

if(arrFirstColumnOfPage != null)
{
// All rows have printed for this column page, but more column pages remain. The page closes with a
// footer, and the next page either starts a new width from column page 0 or moves one column page
// to the right, from the first row.
if(i >= sourceDataView.Count && currentPageWide < arrFirstColumnOfPage.Length)
{
//print footer first
if(datagridController != null)
{
datagridController.WriteFooter(this.currentPage, e);
}
SetCurrentY();
currentPage += 1;
if(datagridController != null)
{
datagridController.currentPage += 1;
}
if(currentPage >= startPage && currentPage <= endPage)
{
hasMorePages = true;
if(datagridController != null)
{
datagridController.hasMorePages = true;
}
//if the next print page coincides with a width page, set the columnIndex
//else increment currentpagewide by 1 and start again from the first row
if(firstPages.IndexOf(this.delimiter+currentPage.ToString()+this.delimiter) != -1)
{
nextRow = 0;
currentPageWide = 0;
if(datagridController != null)
{
datagridController.nextRow = 0;
datagridController.currentPageWide = 0;
}
}
else
{
nextRow = 0;
currentPageWide += 1;
if(datagridController != null)
{
datagridController.nextRow = 0;
datagridController.currentPageWide += 1;
}
}
}
else
{
hasMorePages = false;
if(datagridController != null)
{
datagridController.hasMorePages = false;
}
}
}
// The last row of the last column page has printed, so the job ends here; the block above has
// written this last page's footer.
if(i >= sourceDataView.Count && currentPageWide >= arrFirstColumnOfPage.Length)
{
currentPageWide = 0;
nextRow = 0;
SetCurrentY();
hasMorePages = false;
if(datagridController != null)
{
datagridController.currentPageWide = 0;
datagridController.nextRow = 0;
datagridController.hasMorePages = false;
}
}
}//end currentPageWidth
}//end dataview


}//end datagridview null (for currentDatagridView != null)

// Tells the print framework whether to raise another PrintPage event.
e.HasMorePages = hasMorePages;

if(printerSettings != null)
{
// The job ends when no page follows, or when a range other than all pages has gone past endPage.
// For a range of 2 to 3, after page 3 prints currentPage is 4, so everything is reset and the next
// job starts fresh from the 999 sentinel.
if(!(printerSettings.PrintRange == PrintRange.AllPages || currentPage <= endPage) || !hasMorePages)
{
currentPage = 999;
currentPageWide = 0;
nextRow = 0;
arrFirstColumnOfPage = null;
arrFirstRowOfPage = null;
if(currentDatagridView != null)
{
// The saved selection is dropped together with the paging state.
currentDatagridView.resetCurrentSelectedRows();
}
//used for printing
if(datagridController != null)
{
datagridController.currentPage = 999;
datagridController.currentPageWide = 0;
datagridController.nextRow = 0;
datagridController.arrFirstColumnOfPage = null;
datagridController.arrFirstRowOfPage = null;
}			
}
}
}

/// <summary>
/// Draws one row's cells from left to right for the current column page, moving x by the column
/// width plus offset after each drawn cell; columns of width 0 are skipped and take no room. The
/// result is always true.
/// </summary>
private bool PrintRow(System.Data.DataRowView dataRowView, int lastColumnIndexOfPage, System.Drawing.Printing.PrintPageEventArgs e)
{
bool success = false;
int i;
int j;
DataRow dataRow = dataRowView.Row;
Rectangle myRect;
DataGridColumnStyle dataGridColumnStyle;
Brush [] arrRowBrush;
int k;
int int_red;
int int_blue;
int int_green;
Pen cp;
Brush currentBrush = new SolidBrush(Color.FromArgb(0, 0, 0));
StringFormat stringFormat = new StringFormat();
// Added to every column's width, both for the cell rectangle and for the step to the next cell.
int offset = 10; //space to the left of each column
int tempCol;

//This is for the virtual first column to eliminate indentation for first column.
i = (int)this.leftMargin;


// Without a column page table nothing is drawn for the row.
if(arrFirstColumnOfPage != null)
{
tempCol = arrFirstColumnOfPage[this.currentPageWide];

for(j=tempCol; j < lastColumnIndexOfPage; j++)
{
if(currentDatagridView != null)
{
if(currentDatagridView.dgTableStyle != null)
{
if(currentDatagridView.dgTableStyle.GridColumnStyles != null)
{
dataGridColumnStyle = currentDatagridView.dgTableStyle.GridColumnStyles[j];
if(dataGridColumnStyle != null)
{

if(dataGridColumnStyle.Width > 0)
{
// The cell's height is the controller's lineHeight, while the page break test uses
// currentLineHeight.
myRect = new Rectangle(i, (int)currentY, (dataGridColumnStyle.Width + offset), (int)lineHeight);

//this is the check for a swatch column
if(dataGridColumnStyle.MappingName.ToUpper().IndexOf("SWATCH") != -1)
{
// The cell text goes to SetRedGreenBlue, and the view's m_arrRed, m_arrGreen and m_arrBlue are
// read afterwards, one brush for each entry.
currentDatagridView.SetRedGreenBlue(dataRowView[dataGridColumnStyle.MappingName].ToString());
arrRowBrush = new Brush[1];
if(currentDatagridView.m_arrRed != null)
{
arrRowBrush = new Brush[currentDatagridView.m_arrRed.Length];
}


for(k=0; k < currentDatagridView.m_arrRed.Length; k++)
{
if(datagridController != null)
{
// Each component passes through SetColorValue before Color.FromArgb, which throws for values
// outside 0 to 255.
int_red = datagridController.SetColorValue(System.Convert.ToInt32(currentDatagridView.m_arrRed[k]));
int_green = datagridController.SetColorValue(System.Convert.ToInt32(currentDatagridView.m_arrGreen[k]));
int_blue = datagridController.SetColorValue(System.Convert.ToInt32(currentDatagridView.m_arrBlue[k]));
arrRowBrush[k] = new SolidBrush(Color.FromArgb(int_red, int_green, int_blue));
}
}

if(datagridController != null)
{
// The outline pen uses the first color entry.
int_red = datagridController.SetColorValue(Convert.ToInt32(currentDatagridView.m_arrRed[0]));
int_green = datagridController.SetColorValue(Convert.ToInt32(currentDatagridView.m_arrGreen[0]));
int_blue = datagridController.SetColorValue(Convert.ToInt32(currentDatagridView.m_arrBlue[0]));
cp = new System.Drawing.Pen(Color.FromArgb(int_red, int_green, int_blue));
datagridController.WriteColorColumn(arrRowBrush, cp, myRect, e);
}
}
else
{
// Maps the grid column's alignment onto the string format shared by this row's cells.
switch(dataGridColumnStyle.Alignment)
{
case HorizontalAlignment.Left: stringFormat.Alignment = System.Drawing.StringAlignment.Near;
break;
case HorizontalAlignment.Right: stringFormat.Alignment = System.Drawing.StringAlignment.Far;
break;
case HorizontalAlignment.Center: stringFormat.Alignment = System.Drawing.StringAlignment.Center;
break;
}

//determine if this is a check box, combo or text box column


QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Brands brands = new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Brands();
// These objects are created only for the field name constants compared with MappingName below.
QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Threads threads = new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Threads();
QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Categories categories = new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Categories();
QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.CategoryItems categoryItems = new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.CategoryItems();

// Check box columns are matched by a case-insensitive substring of the mapping name, so any name
// containing one of these words is printed as a check box.
if(dataGridColumnStyle.MappingName.ToLower().IndexOf("isdeleted") != -1 || 
	dataGridColumnStyle.MappingName.ToLower().IndexOf("ininventory") != -1 || 
	dataGridColumnStyle.MappingName.ToLower().IndexOf("isvariegated") != -1 ||
	dataGridColumnStyle.MappingName.ToLower().IndexOf("isincluded") != -1)
{
	if(datagridController != null)
	{
	datagridController.WriteCheckBoxColumn(dataRowView[dataGridColumnStyle.MappingName].ToString(), printFont, myRect, currentBrush, stringFormat, e);
	}
}
else if(dataGridColumnStyle.MappingName == brands.FIELD_BRANDTYPEID ||
	dataGridColumnStyle.MappingName == brands.FIELD_BRANDWEIGHTID ||
	dataGridColumnStyle.MappingName == brands.FIELD_BRANDSPOOLID ||
	dataGridColumnStyle.MappingName == threads.FIELD_THREADCOLORFAMILYID ||
	dataGridColumnStyle.MappingName == categories.FIELD_CATEGORYPARENTID ||
	dataGridColumnStyle.MappingName == categoryItems.FIELD_CATEGORYITEMPARENTID)
{
if(datagridController != null)
{
// The cell text must parse as an integer here, or Convert.ToInt32 throws; the controller turns the
// id into the text it shows.
datagridController.WriteDropDownColumn(Convert.ToInt32(dataRowView[dataGridColumnStyle.MappingName].ToString()), 
	dataGridColumnStyle.MappingName, printFont, myRect, currentBrush,
	stringFormat, e);
}
}
else
{
if(datagridController != null)
{
datagridController.WriteTextColumn(dataRowView[dataGridColumnStyle.MappingName].ToString(), printFont, myRect, currentBrush, stringFormat, e);	
}
}
	brands = null;
	threads = null;
	categories = null;
	categoryItems = null;
}

// x moves right only for columns of width greater than 0.
i += (dataGridColumnStyle.Width + offset);
}



}
}
}
}
}
}

success = true;
				
return success;
}

public void writeEmbeddedImage(string embeddedImageText, System.Drawing.Printing.PrintPageEventArgs e)
{
if(datagridController != null)
{
if(currentDatagridView != null)
{
// The embedded image text is drawn together with the view's current image.
datagridController.WriteEmbeddedImage(embeddedImageText, currentDatagridView.currentImage, e);

}
}
}

public void writeImage(System.Drawing.Printing.PrintPageEventArgs e)
{
if(datagridController != null)
{
datagridController.WriteImage(e);
}
}

public void WriteColumnHeadingRow(PrintPageEventArgs e)
{
if(datagridController != null)
{
if(currentDatagridView != null)
{
if(currentDatagridView.dgTableStyle != null)
{
datagridController.WriteColumnHeadingRow(currentDatagridView.PrintSourceMatchHeading, currentDatagridView.dgTableStyle.GridColumnStyles, e);
// Rows are drawn from the Y where the headings ended, so it is copied back here.
this.currentY = datagridController.currentY;
}
}
}
}

protected void writeMultiColumnHeadingRow(PrintPageEventArgs e)
{
if(datagridController != null)
{
if(currentDatagridView != null)
{
if(currentDatagridView.dgTableStyle != null)
{
datagridController.WriteMultiColumnHeadingRow(currentDatagridView.dgTableStyle.GridColumnStyles, e);
}
}
}
}

public void writeTextLine(string text, string fontName, decimal fontSize, FontStyle fontStyle, 
		StringFormat stringFormat, PrintPageEventArgs e)
{
if(datagridController != null)
{
datagridController.WriteTextLine(text, fontName, fontSize, fontStyle, stringFormat, e);
}
}

public void writeTextLine(string text, string fontName, decimal fontSize, FontStyle fontStyle, 
		StringFormat stringFormat, PrintPageEventArgs e, Rectangle rect, int pageWidth, SizeF layoutArea)
{
if(datagridController != null)
{
datagridController.WriteTextLine(text, fontName, fontSize, fontStyle, stringFormat, e, rect, pageWidth, layoutArea);
}
}

public void SetFirstPages()
{
if(datagridController != null)
{
datagridController.SetFirstPages();
// The controller builds the list and this copy is what PrintGridData searches.
firstPages = datagridController.firstPages;
}
}

public int GetNumberOfPrintableColumns()
{
int returnValue = 0;
if(datagridController != null)
{
if(currentDatagridView != null)
{
if(currentDatagridView.dgTableStyle != null)
{
returnValue = datagridController.GetNumberOfPrintableColumns(
		currentDatagridView.dgTableStyle.GridColumnStyles);
}
}
}
return returnValue;
}

public void InitializeFirstColumnOfPages()
{
if(datagridController != null)
{
if(currentDatagridView != null)
{
if(currentDatagridView.dgTableStyle != null)
{
// When the controller, view or table style is missing the table stays null, and the column paging
// steps in PrintGridData are skipped.
datagridController.InitializeFirstColumnOfPages(currentDatagridView.dgTableStyle.GridColumnStyles);
arrFirstColumnOfPage = datagridController.arrFirstColumnOfPage;
}
}
}
}

/// <summary>
/// Simulates a page's height to find the first row of each row page. The count starts at 9 lines,
/// plus header rows and an optional source match line; each printable row adds one line, and when
/// the total reaches the bottom less two lines, that row's index is recorded and the count restarts
/// at 3 lines.
/// </summary>
public void initializeFirstRowOfPages()
{
int i = 0;
// Starts with room for 100 entries and doubles when full.
int[] arrTempFirstRowOfPage = new int[100];
float currentPageHeight = 0;
int arrFirstRowOfPageIndex = 1;

bool printThisRow = true;
DataView dataView;
int j;

//figure out how many rows per page.
currentPageHeight = 0;

// Reserves 9 lines for the page's fixed top part.
for(j=0; j < 9; j++)
{
currentPageHeight += currentLineHeight;
}

if(arrPageHeaderRows != null)
{
// GetUpperBound(0) is one less than the row count, so 3 header rows add 2 lines.
for(i=0; i < arrPageHeaderRows.GetUpperBound(0); i++)
{
currentPageHeight += currentLineHeight;
}
}

if(currentDatagridView != null)
{

if(currentDatagridView.PrintSourceMatchHeading)
{
// One more line when the source match heading is printed.
currentPageHeight += currentLineHeight;
}

dataView = null;
dataView = currentDatagridView.CurrentDataView;
if(dataView != null)
{
for(i=0; i < dataView.Count; i++)
{
// If printerSettings is null no row is counted, so only the first page is recorded.
printThisRow = false;
if(printerSettings != null)
{
if(printerSettings.PrintRange == System.Drawing.Printing.PrintRange.Selection)
{
if(currentDatagridView.IsSelected(i))
{
printThisRow = true;
}
else
{
printThisRow = false;
}
}
else
{
printThisRow = true;
}
}

if(printThisRow)
{
currentPageHeight += currentLineHeight;
}

//create list of first lines.
if(currentPageHeight >= (pageBottomYPos - currentLineHeight - currentLineHeight))
{
if(arrFirstRowOfPageIndex >= arrTempFirstRowOfPage.Length)
{
Array.Resize(ref arrTempFirstRowOfPage, arrTempFirstRowOfPage.Length * 2);
}
// With a bottom of 1000 and lines of 16, the row that brings the height to 968 or more is
// recorded.
arrTempFirstRowOfPage[arrFirstRowOfPageIndex] = i;
arrFirstRowOfPageIndex++;
// A new page starts with 3 lines counted.
currentPageHeight = 0;
currentPageHeight += currentLineHeight;
currentPageHeight += currentLineHeight;
currentPageHeight += currentLineHeight;
}
}
}
}

// After the scan i equals the row count, so leftover height past the limit records the count as
// one more start.
if(currentPageHeight >= (pageBottomYPos - currentLineHeight - currentLineHeight))
{
if(arrFirstRowOfPageIndex >= arrTempFirstRowOfPage.Length)
{
Array.Resize(ref arrTempFirstRowOfPage, arrTempFirstRowOfPage.Length * 2);
}
arrTempFirstRowOfPage[arrFirstRowOfPageIndex] = i;
arrFirstRowOfPageIndex++;
}

// The copy keeps only the filled entries, so its length is the number of row pages, at least 1.
arrFirstRowOfPage = new int[arrFirstRowOfPageIndex];
for(j=0; j < arrFirstRowOfPageIndex; j++)
{
arrFirstRowOfPage[j] = arrTempFirstRowOfPage[j];
}
}

public int GetMaxColumnTextWidth(int columnIndex)
{
int returnValue = 0;
if(datagridController != null)
{
if(currentDatagridView != null)
{
if(currentDatagridView.dgTableStyle != null)
{
// The view's chart type is cast to the controller's enum, and a graphics object from the view is
// used to measure text.
returnValue = datagridController.GetMaxColumnTextWidth(columnIndex, currentDatagridView.dgTableStyle.GridColumnStyles,
		(IDatagridController.ChartTypes)currentDatagridView.CurrentChartType, currentDatagridView.CurrentDataView, currentDatagridView.CreateGraphics());

}
}
}

return returnValue;
}

public void SetCurrentY()
{
if(datagridController != null)
{
// The controller owns Y; this moves it to the top of a page and copies it back.
datagridController.SetCurrentY();
this.currentY = datagridController.currentY;
}
}

public void IncrementCurrentY()
{

if(datagridController != null)
{
// Advances the controller's Y by one line and keeps this copy in step.
datagridController.IncrementCurrentY();
this.currentY = datagridController.currentY;
}
}

public FontStyle CFontStyle(string fontStyleText)
{
FontStyle returnValue = FontStyle.Regular;
if(datagridController != null)
{
returnValue = datagridController.CFontStyle(fontStyleText);

}
return returnValue;
}

public Image GetDecodedImage(string resource)
{
Image returnValue = null;
if(datagridController != null)
{
returnValue = datagridController.GetDecodedImage(resource);
}
return returnValue;
}

public void PrintHeaderInfo(object sender, System.Drawing.Printing.PrintPageEventArgs e)
{
// When no view exists, an empty string and nulls are passed on to the overload below.
Image currentImage = null;
string currentEmbeddedImage = "";
GridColumnStylesCollection gridColumnStyles = null;

if(currentDatagridView != null)
{
currentImage = currentDatagridView.currentImage;
currentEmbeddedImage = currentDatagridView.currentEmbeddedImage;
if(currentDatagridView.dgTableStyle != null)
{
gridColumnStyles = currentDatagridView.dgTableStyle.GridColumnStyles;
}
}
PrintHeaderInfo(gridColumnStyles, currentEmbeddedImage, currentImage, sender, e);
}

public void PrintHeaderInfo(System.Windows.Forms.GridColumnStylesCollection gridColumnStyles, 
string embeddedImage, Image currentImage,
object sender, System.Drawing.Printing.PrintPageEventArgs e)
{
if(datagridController != null)
{
// Only forwards; without a controller no header is drawn.
datagridController.PrintHeaderInfo(gridColumnStyles, embeddedImage, currentImage, sender, e);
}

}

public string GetFriendlyFullProgramName()
{
string returnValue = "";
if(datagridController != null)
{
returnValue = datagridController.GetFriendlyFullProgramName();
}
return returnValue;
}
//end class
}

//end namespace
}
