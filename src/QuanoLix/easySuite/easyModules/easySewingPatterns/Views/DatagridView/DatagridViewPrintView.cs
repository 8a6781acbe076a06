using System;
using System.Data;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Drawing;
using System.Drawing.Printing;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.DatagridView {
	/// <summary>
	/// Class for printing DatagridView contents.
	/// </summary>
	public partial class DatagridViewPrintView : IDatagridView {
		private const string MODULENAME = "DatagridViewPrintView.cs";

		/// <summary>
		/// Field to hold the DataGrid whose contents are to be printed.
		/// </summary>
		private IDatagridView currentDatagridView = null;

		public easyModule currentModule;
		private Rectangle[] arrColumns;
		/// <summary>
		/// Array of ints to hold the first columns to be printed on each page.
		/// </summary>
		public int[] arrFirstColumnOfPage;
		/// <summary>
		/// Array of ints to hold the first rows to be printed on each page.
		/// </summary>
		public int[] arrFirstRowOfPage;

		/// <summary>
		/// Field to hold the font used in printing.
		/// </summary>
		private Font printFont;

		/// <summary>
		/// Boolean flag to print with column headings or not.
		/// </summary>
		private Boolean printSourceMatchHeading;

		/// <summary>
		/// Boolean flag to account for columns wider than the page width.
		/// </summary>
		private bool columnsWiderThanPageWidth = false;
		/// <summary>
		/// Field to hold the current page width when printing wide datagrid tables.
		/// </summary>
		public int currentPageWide = 0;

		/// <summary>
		/// field to hold font name to be used in printing.
		/// </summary>
		private string fontName = "Microsoft Sans Serif";
		/// <summary>
		/// Field to hold font size to be used in printing.
		/// </summary>
		private Decimal fontSize = Convert.ToDecimal(8.25);
		/// <summary>
		/// Field to hold total number of pages to be printed.
		/// </summary>
		private int totalNumberOfPages = 0;
		/// <summary>
		/// Field to hold current page.
		/// </summary>
		public int currentPage = 999;
		/// <summary>
		/// Field to hold starting page number for printing
		/// </summary>
		private int startPage = 0;
		/// <summary>
		/// Field to hold ending page number for printing.
		/// </summary>
		private int endPage = 0;
		/// <summary>
		/// Field to hold currentLineHeight.
		/// </summary>
		private float lineHeight = 0;
		/// <summary>
		/// Field to hold current lines per page.
		/// </summary>
		private float linesPerPage = 0;
		/// <summary>
		/// Field to hold top margin.
		/// </summary>
		private float topMargin = 0;
		/// <summary>
		/// Field to hold current line height.
		/// </summary>
		public float currentLineHeight = 0;
		/// <summary>
		/// Field to hold the current Y position.
		/// </summary>
		public float currentY = 0;
		/// <summary>
		/// Field to hold the height of the footer.
		/// </summary>
		public float footerHeight = 0;
		/// <summary>
		/// Field to hold the left margin.
		/// </summary>
		public float leftMargin;
		/// <summary>
		/// Field to hold the right margin.
		/// </summary>
		public float rightMargin;
		/// <summary>
		/// Field to hold the pageBottomYPosition as calculated by DatagridPrintController.
		/// </summary>
		public float pageBottomYPos = 0;
		/// <summary>
		/// Boolean to control whether the current page is to be printed.
		/// </summary>
		public Boolean printThisPage = true;

		/// <summary>
		/// String of the first pages of each page layout.
		/// </summary>
		public string firstPages = "";

		/// <summary>
		/// Field to hold the y position of the current cell (row) to be printed.
		/// </summary>
		private float yPos = 0;

		/// <summary>
		/// 2-Dimensional string array to house page heading information.
		/// </summary>
		public string[,] arrPageHeaderRows;

		/// <summary>
		/// Field to hold Gray Color object.
		/// </summary>
		public Color colorGray;
		/// <summary>
		/// Field to hold Black Color object.
		/// </summary>
		public Color colorBlack;
		/// <summary>
		/// Field to hold White Color object.
		/// </summary>
		public Color colorWhite;

		/// <summary>
		/// Field to hold Gray Pen object.
		/// </summary>
		public Pen grayPen;
		/// <summary>
		/// Field to hold Black Pen object.
		/// </summary>
		public Pen blackPen;
		/// <summary>
		/// Field to hold White Pen object.
		/// </summary>
		public Pen whitePen;

		/// <summary>
		/// Field to hold current row.
		/// </summary>
		public int nextRow = 0;

		/// <summary>
		/// Boolean flag to know if there are more pages to print. 
		/// </summary>
		public bool hasMorePages = false;

		/// <summary>
		/// Boolean flag to know if printable columns should be determined
		/// by computing from maximum text width of column and cell entries in column.
		/// </summary>
		public bool useMaxColumnTextWidths = false;
		/// <summary>
		/// Boolean flag to know if printable columns should be determined
		/// by computing from current widths of columns in DataGrid.
		/// </summary>
		public bool useCurrentWidths = false;
		/// <summary>
		/// Boolean flag to know if printable columns should be determined
		/// by computing from maximum column widths of entries in column.
		/// </summary>
		public bool useMaxColumnWidths = false;

		/// <summary>
		/// Constructor for DatagridViewPrintView.
		/// </summary>
		/// <param name="dataGrid">DataGrid whose contents are to be printed.</param>
		/// <param name="pageSetupDialog">The PageSetupDialog managed by situ class.</param>
		/// <param name="printPreviewDialog">The PrintPreviewDialog managed by situ class.</param>
		/// <param name="printDialog">The PrintDiaog managed by situ class.</param>
		/// <param name="printerSettings">The PrinterSettings managed by situ class.</param>
		/// <param name="pageheaderrows">The header row information for printed pages.</param>
		/// <param name="currentmodule">The easyModule module currently in use.</param>
		public DatagridViewPrintView(IDatagridView dataGrid,
				PageSetupDialog pageSetupDialog, PrintPreviewDialog printPreviewDialog,
				PrintDialog printDialog, PrinterSettings printerSettings,
				string[,] pageheaderrows, easyModule currentmodule
			) {
			this.currentDatagridView = dataGrid;
			this.pageSetupDialog = pageSetupDialog;
			this.printPreviewDialog = printPreviewDialog;
			this.printDialog = printDialog;
			this.printerSettings = printerSettings;
			this.arrPageHeaderRows = pageheaderrows;
			this.currentModule = currentmodule;
			this.datagridController = new Controllers.DatagridController.DatagridPrintController(
				pageSetupDialog, printPreviewDialog, printDialog,
				printerSettings, pageheaderrows, currentmodule
			);
			this.printerSettings = printerSettings;
			this.currentDatagridView = dataGrid;
		}

		/// <summary>
		/// Initiates process to print Datagrid contents to printer.
		/// </summary>
		/// <param name="sender">object managed by situ module.</param>
		/// <param name="e">PrintPageEventArgs managed by situ module.</param>
		public void Print(object sender, PrintPageEventArgs e, bool printSourceMatchHeading) {
			this.printSourceMatchHeading = printSourceMatchHeading;
			if (this.datagridController != null) {
				this.datagridController.InitializePrinting(e);
				this.lineHeight = this.datagridController.lineHeight;
				this.linesPerPage = this.datagridController.linesPerPage;
				this.totalNumberOfPages = this.datagridController.totalNumberOfPages;
				this.startPage = this.datagridController.startPage;
				this.endPage = this.datagridController.endPage;
				this.currentLineHeight = this.datagridController.currentLineHeight;
				this.pageBottomYPos = this.datagridController.pageBottomYPos;
				this.topMargin = this.datagridController.topMargin;
				this.leftMargin = this.datagridController.leftMargin;
				this.rightMargin = this.datagridController.rightMargin;
			}
			this.PrintGridData(sender, e);
		}

		/// <summary>
		/// Does the actual generation of the string to be sent to printer.
		/// </summary>
		/// <param name="sender">object managed by situ module.</param>
		/// <param name="e">PrintPageEventsArgs managed by situ module.</param>
		public void PrintGridData(object sender, PrintPageEventArgs e) {
			Boolean printThisRow = true;
			if (this.arrFirstColumnOfPage == null) {
				this.InitializeFirstColumnOfPages();
			}
			if (this.arrFirstRowOfPage == null) {
				this.initializeFirstRowOfPages();
			}
			if (this.printerSettings != null) {
				if (this.printerSettings.PrintRange != PrintRange.SomePages) {
					// For any range other than SomePages the last page is the full grid of pages:
					// row-page count times column-page count, e.g. 4 row pages by 3 column pages
					// gives 12.
					this.endPage = (this.arrFirstRowOfPage.Length * this.arrFirstColumnOfPage.Length);
				}
			}
			// 999 marks that no print job is in progress; it is set back to 999 once the last page
			// of a job is printed, so this block runs only on the first page of each job.
			if (this.currentPage == 999) {
				if (this.datagridController != null) {
					this.datagridController.SetFirstPages();
					if (this.printerSettings != null) {
						if ((this.printerSettings.PrintRange == PrintRange.AllPages)
								|| (this.printerSettings.PrintRange == PrintRange.Selection)) {
							// AllPages and Selection always start at page 1, overriding whatever
							// start page the controller computed.
							this.currentPage = 1;
							this.startPage = 1;
							if (this.datagridController != null) {
								this.datagridController.currentPage = 1;
								this.datagridController.startPage = 1;
							}
						}
						else { // thisOwner.printerSettings == PrintRange.SomePages
							// For SomePages the job starts at the requested start page, so the
							// starting row and the column slice have to be worked out from that
							// page number.
							this.currentPage = startPage;
							int dividend = 0;
							int remainder = 0;
							// The delimiter on both sides keeps, say, page 1 from matching inside
							// 11 or 21.
							if (this.firstPages.IndexOf(this.delimiter + this.currentPage.ToString() + this.delimiter) != -1) {
								// handled by firstPages string
								this.nextRow = 0;
							}
							else if (this.arrFirstRowOfPage != null) {
								// A start page lower than the number of row pages indexes the
								// array directly; the -1 below makes this read the entry before
								// currentPage, e.g. page 2 reads arrFirstRowOfPage[1].
								if (this.currentPage < this.arrFirstRowOfPage.Length) {
									dividend = Math.Max(this.currentPage, 1);
								}
								else {
									if (this.currentPage != 0) {
										// Math.DivRem puts the remainder of the page by the row
										// page count in dividend; for 6 row pages and page 8 it
										// is 2, the second row page, and a remainder of 0 (the
										// last row page of a column slice) falls back to the last
										// row page.
										remainder = Math.DivRem(this.currentPage, this.arrFirstRowOfPage.Length, out dividend);
										if ((dividend - 1 < 0)
												|| (dividend - 1 >= this.arrFirstRowOfPage.Length)) {
											dividend = this.arrFirstRowOfPage.Length;
										}
									}
								}
								// By this point dividend is at least 1, which keeps the index from
								// going below zero.
								this.nextRow = this.arrFirstRowOfPage[dividend - 1];
							}
							
							if (this.currentPage != 0) {
								if (this.arrFirstColumnOfPage != null) {
									// The column slice is the number of pages before this one
									// divided by the row-page count, clamped to the last slice;
									// e.g. 4 row pages and page 6 give slice 1.
									dividend = Math.DivRem(this.currentPage - 1, this.arrFirstRowOfPage.Length, out remainder);
									if ((dividend < 0)
											|| (dividend >= this.arrFirstColumnOfPage.Length)) {
										dividend = this.arrFirstColumnOfPage.Length - 1;
									}
									this.currentPageWide = dividend;
									if (this.datagridController != null) {
										this.datagridController.currentPage = startPage;
										this.datagridController.currentPageWide = dividend;
									}
								}
							}
						}
					}
				}
			}
			// The header is drawn before the rows so that currentY has already moved past it when
			// row printing starts.
			this.printHeaderInfo(sender, e);
			if (this.grayPen != null) { this.grayPen.Dispose(); }
			if (this.blackPen != null) { this.blackPen.Dispose(); }
			if (this.whitePen != null) { this.whitePen.Dispose(); }
			this.grayPen = new Pen(this.colorGray);
			this.blackPen = new Pen(this.colorBlack);
			this.whitePen = new Pen(this.colorWhite);
			Brush brush = new SolidBrush(Color.FromArgb(0, 0, 0));
			Brush grayBrush = new SolidBrush(this.colorGray);

			int lastColumnIndexOfPage = 0;
			int rowIndex = 0;
			
			StringFormat stringFormat = new StringFormat();

			int thisOwner = 1;

			if (this.printFont == null) {
				if (this.datagridController != null) {
					this.printFont = this.datagridController.SetPrintFont(this.fontName, this.fontSize);
				}
			}
			if (this.printFont != null) {
				// Each line is the font height plus 3 units of spacing.
				this.currentLineHeight = this.printFont.GetHeight(e.Graphics) + 3;
			}
			if (this.currentDatagridView != null) {
				// The selected rows are captured before the loop because Selection printing
				// depends on IsSelected for every row.
				this.currentDatagridView.setCurrentSelectedRows();
			}
			if (this.datagridController != null) {
				if (this.currentDatagridView != null) {
					this.datagridController.WriteColumnHeadingRow(printSourceMatchHeading,
						this.currentDatagridView.dgTableStyle.GridColumnStyles, e);
				}
			}

			DataView currentDataView = null;
			DataTable dataTable = null;

			if (this.currentDatagridView != null) {
				currentDataView = this.currentDatagridView.CurrentDataView;
			}
			if (currentDataView != null) {
				dataTable = currentDataView.Table;

				if (this.arrFirstColumnOfPage != null) {
					// On the last column slice the page runs to the final column; on any other
					// slice it stops just before the first column of the next slice.
					if ((this.currentPageWide + 1) >= this.arrFirstColumnOfPage.Length) {
						if (this.currentDatagridView != null) {
							if (this.currentDatagridView.dgTableStyle != null) {
								if (this.currentDatagridView.dgTableStyle.GridColumnStyles != null) {
									lastColumnIndexOfPage = this.currentDatagridView.dgTableStyle.GridColumnStyles.Count;
								}
							}
						}
					}
					else {
						lastColumnIndexOfPage = this.arrFirstColumnOfPage[this.currentPageWide + 1];
					}
				}

				if (this.datagridController != null) {
					if (this.datagridController.fontSize > 0) {
						// The print font is rebuilt from the controller's font settings whenever a
						// positive size is set, overriding the font obtained above.
						if (this.printFont != null) { this.printFont.Dispose(); }
						this.printFont = new Font(this.datagridController.fontName, (float)this.datagridController.fontSize);
					}
				}
				// Rows start below the column headings, at the position the controller reached
				// after drawing them.
				this.currentY = this.datagridController.currentY;
			}
			if (currentDataView != null) {
				for (rowIndex = this.nextRow; rowIndex < currentDataView.Count; rowIndex++) {
					printThisRow = true;
					if (this.printerSettings != null) {
						if (this.printerSettings.PrintRange == PrintRange.Selection) {
							if (this.currentDatagridView != null) {
								if (this.currentDatagridView.IsSelected(rowIndex)) {
									printThisRow = true;
								}
								else {
									// In Selection mode an unselected row is not drawn and
									// does not advance currentY.
									printThisRow = false;
								}
							}
						}
					}
					if (printThisRow) {
						int x = (int)this.leftMargin;
						DataRowView dataRowView = currentDataView[rowIndex];

						this.PrintRow(dataRowView, lastColumnIndexOfPage, e);
					}
					if (printThisRow && (this.datagridController != null)) {
						this.IncrementCurrentY();
						// A page ends one line height before the bottom position so that room is
						// left for the footer.
						if (this.currentY >= (this.pageBottomYPos - this.currentLineHeight)) { // handle end-of-page events
							this.datagridController.WriteFooter(currentPage, e);
							this.SetCurrentY();
							this.currentPage++;
							this.datagridController.currentPage++;
							// Inside the loop rowIndex is always below Count, so this branch only
							// resumes on the next row of the same column slice.
							if (rowIndex >= currentDataView.Count) {
								this.nextRow = 0;
								this.currentPageWide++;
								this.datagridController.nextRow = 0;
								this.datagridController.currentPageWide += 1;
							}
							else {
								this.nextRow = rowIndex + 1;
								this.datagridController.nextRow = rowIndex + 1;
							}
							// More pages are requested only while the next page number stays
							// within the requested range.
							if ((this.currentPage >= this.startPage)
									&& (this.currentPage <= this.endPage)) {
								this.hasMorePages = true;
								// thisOwner counts pages within this call and is not read
								// afterwards.
								thisOwner++;
								this.datagridController.hasMorePages = true;
							}
							else {
								this.hasMorePages = false;
								this.datagridController.hasMorePages = false;
							}
							break;
						}
					}
				}

				if (this.arrFirstColumnOfPage != null) {
					// Once all rows are printed and column slices remain, the next page reprints
					// the rows from row 0 with the next slice of columns.
					if ((rowIndex >= currentDataView.Count)
							&& (this.currentPageWide < this.arrFirstColumnOfPage.Length)) { // Datatable wider than page width
						if (this.datagridController != null) {
							this.datagridController.WriteFooter(currentPage, e);
						}
						this.SetCurrentY();
						this.currentPage++;
						if (this.datagridController != null) {
							this.datagridController.currentPage++;
						}
						if (rowIndex >= currentDataView.Count) {
							this.nextRow = 0;
							this.currentPageWide++;
							if (this.datagridController != null) {
								this.datagridController.nextRow = 0;
								this.datagridController.currentPageWide += 1;
							}
						}
						else {
							this.nextRow = rowIndex + 1;
							if (this.datagridController != null) {
								this.datagridController.nextRow = rowIndex + 1;
							}
						}
						if ((this.currentPage >= this.startPage)
								&& (this.currentPage <= this.endPage)) {
							this.hasMorePages = true;
							thisOwner++;
							if (this.datagridController != null) {
								this.datagridController.hasMorePages = true;
							}
						}
						else {
							this.hasMorePages = false;
							if (this.datagridController != null) {
								this.datagridController.hasMorePages = false;
							}
						}
					}
				}

				// Once all rows and all column slices are printed, the position is reset and
				// printing stops; the block above has written this last page's footer.
				if ((rowIndex >= currentDataView.Count)
						&& (this.currentPageWide >= this.arrFirstColumnOfPage.Length)) {
					this.currentPageWide = 0;
					this.nextRow = 0;
					this.SetCurrentY();
					this.hasMorePages = false;
					if (this.datagridController != null) {
						this.datagridController.currentPageWide = 0;
						this.datagridController.nextRow = 0;
						this.datagridController.hasMorePages = false;
					}
				}
			}
			// PrintDocument fires PrintPage again only when HasMorePages is true.
			e.HasMorePages = this.hasMorePages;
			if (this.printerSettings != null) {
				// Clearing the page arrays and setting currentPage back to 999 lets the next job
				// rebuild its layout from the current data and settings.
				if (((this.printerSettings.PrintRange != PrintRange.AllPages)
							&& (this.currentPage > this.endPage))
						|| (this.hasMorePages == false)) {
					this.currentPage = 999;
					this.currentPageWide = 0;
					this.nextRow = 0;
					this.arrFirstColumnOfPage = null;
					this.arrFirstRowOfPage = null;
					if (this.currentDatagridView != null) {
						this.currentDatagridView.resetCurrentSelectedRows();
					}
					if (this.datagridController != null) {
						this.datagridController.currentPage = 999;
						this.datagridController.currentPageWide = 0;
						this.datagridController.nextRow = 0;
						this.datagridController.arrFirstColumnOfPage = null;
						this.datagridController.arrFirstRowOfPage = null;
					}
				}
			}
			brush.Dispose();
			grayBrush.Dispose();
			stringFormat.Dispose();
		}

		/// <summary>
		/// Prints a DataRow, accounting for the current page width, returns whether print action
		/// was successful or not.
		/// </summary>
		/// <param name="dataRowView">DataRowView to be printed.</param>
		/// <param name="lastColumnIndexOfPage">int of last column to be printed.</param>
		/// <param name="e">PrintPageEventsArgs managed by situ module.</param>
		/// <returns>Boolean indicator whether true of false.</returns>
		private bool PrintRow(DataRowView dataRowView, int lastColumnIndexOfPage,
				PrintPageEventArgs e) {
			bool returnValue = false;
			DataRow dataRow = dataRowView.Row;

			Brush brush = new SolidBrush(Color.FromArgb(0, 0, 0));
			StringFormat stringFormat = new StringFormat();
			// 10px fudge factor added to account for margin
			int fudgeFactor = 10;
			int x = (int)this.leftMargin;

			if (this.arrFirstColumnOfPage != null) {
				for (int column = (this.arrFirstColumnOfPage[this.currentPageWide]);
						column < lastColumnIndexOfPage;
						column++) {
					if (this.currentDatagridView != null) {
						if (this.currentDatagridView.dgTableStyle != null) {
							if (this.currentDatagridView.dgTableStyle.GridColumnStyles != null) {
								DataGridColumnStyle columnStyle = this.currentDatagridView.dgTableStyle.GridColumnStyles[column];
								if (columnStyle != null) {
									// Columns with width 0 are hidden columns; they take no space
									// and are not printed.
									if (columnStyle.Width > 0) {
										Rectangle rect = new Rectangle(x, (int)this.currentY,
											columnStyle.Width + fudgeFactor, (int)lineHeight);
										switch (columnStyle.Alignment) {
											case HorizontalAlignment.Left: {
													stringFormat.Alignment = StringAlignment.Near;
													break;
												}
											case HorizontalAlignment.Right: {
													stringFormat.Alignment = StringAlignment.Far;
													break;
												}
											case HorizontalAlignment.Center: {
													stringFormat.Alignment = StringAlignment.Center;
													break;
												}
										}

										SystemUserDAO.CategoryItems categoryItem = new SystemUserDAO.CategoryItems();
										SystemUserDAO.Categories category = new SystemUserDAO.Categories();

										if (this.datagridController != null) {
											// Columns whose mapping name contains isdeleted, in
											// any case, are printed as check boxes.
											if (columnStyle.MappingName.ToLower().IndexOf("isdeleted") != -1) {
												this.datagridController.WriteCheckBoxColumn(dataRowView[columnStyle.MappingName].ToString(),
													this.printFont, rect, brush, stringFormat, e);
											}
											else if (columnStyle.MappingName == category.FIELD_CATEGORYPARENTID 
														|| columnStyle.MappingName == categoryItem.FIELD_CATEGORYITEMPARENTID) {
												// Parent-id columns hold an integer key;
												// Convert.ToInt32 throws on a null or non-numeric
												// cell.
												this.datagridController.WriteDropDownColumn(Convert.ToInt32(dataRowView[columnStyle.MappingName].ToString()),
													columnStyle.MappingName, this.printFont, rect, brush, stringFormat, e);
											}
											else {
												this.datagridController.WriteTextColumn(dataRowView[columnStyle.MappingName].ToString(),
													this.printFont, rect, brush, stringFormat, e);
											}
										}
										categoryItem = null;
										category = null;

										// x moves by the same width used for the cell rectangle so
										// that columns line up.
										x += columnStyle.Width + fudgeFactor;
									}
								}
							}
						}
					}
				}
			}
			brush.Dispose();
			stringFormat.Dispose();
			returnValue = true;
			return returnValue;
		}

		/// <summary>
		/// Prints a embedded image into datagrid pages.
		/// </summary>
		/// <param name="embeddedImageText">String text of the embedded image.</param>
		/// <param name="e">PrintPageEventArgs managed by situ module.</param>
		public void writeEmbeddedImage(string embeddedImageText, PrintPageEventArgs e) {
			if (this.datagridController != null) {
				if (this.currentDatagridView != null) {
					this.datagridController.WriteEmbeddedImage(embeddedImageText, this.currentDatagridView.currentImage, e);
				}
			}
		}

		/// <summary>
		/// Prints an image into datagrid pages.
		/// </summary>
		/// <param name="e">PrintPageEventArgs managed by situ module.</param>
		public void writeImage(PrintPageEventArgs e) {
			if (this.datagridController != null) {
				this.datagridController.WriteImage(e);
			}
		}

		/// <summary>
		/// Prints the DataGridTableStyle object's column headings.
		/// </summary>
		/// <param name="e">PrintPageEventArgs managed by situ module.</param>
		public void WriteColumnHeadingRow(PrintPageEventArgs e) {
			if (this.datagridController != null) {
				if (this.currentDatagridView != null) {
					if (this.currentDatagridView.dgTableStyle != null) {
						this.datagridController.WriteColumnHeadingRow(this.currentDatagridView.PrintSourceMatchHeading,
							this.currentDatagridView.dgTableStyle.GridColumnStyles, e);
						this.currentY = this.datagridController.currentY;
					}
				}
			}
		}
		/// <summary>
		/// Prints the DataGridTableStyle object's column headings if multiple lines are
		/// involved in each of the column headings.
		/// </summary>
		/// <param name="e">PrintPageEventArgs managed by situ module.</param>
		protected void writeMultiColumnHeadingRow(PrintPageEventArgs e) {
			if (this.datagridController != null) {
				if (this.currentDatagridView != null) {
					if (this.currentDatagridView.dgTableStyle != null) {
						this.datagridController.WriteMultiColumnHeadingRow(this.currentDatagridView.dgTableStyle.GridColumnStyles, e);
					}
				}
			}
		}
		/// <summary>
		/// Prints a text line to use as column headings for multi-lined column headings.
		/// </summary>
		/// <param name="text">String of text to be printed.</param>
		/// <param name="fontName">String of fontname to be used.</param>
		/// <param name="fontSize">Decimal of fontsize.</param>
		/// <param name="fontStyle">FontStyle of fontstyle to be used.</param>
		/// <param name="stringFormat">StringFormat of column headings.</param>
		/// <param name="e">PrintPageEventArgs managed by situ module.</param>
		public void writeTextLine(string text, string fontName, decimal fontSize, FontStyle fontStyle,
				StringFormat stringFormat, PrintPageEventArgs e) {
			if (this.datagridController != null) {
				this.datagridController.WriteTextLine(text, fontName, fontSize, fontStyle, stringFormat, e);
			}
		}
		/// <summary>
		/// Prints a text line to use as column headings for multi-lined column headings within specified
		/// rectangle width; wraps the text if it extends to the next line.
		/// </summary>
		/// <param name="text">String of text to be printed.</param>
		/// <param name="fontName">String of fontname to be used.</param>
		/// <param name="fontSize">Decimal of fontsize.</param>
		/// <param name="fontStyle">FontStyle of fontstyle to be used.</param>
		/// <param name="stringFormat">StringFormat of column headings.</param>
		/// <param name="e">PrintPageEventArgs managed by situ module.</param>
		/// <param name="rect">Rectangle to be filled into with the text.</param>
		/// <param name="pageWidth">int of page width in pixels.</param>
		/// <param name="layoutArea">SizeF to hold measured size information of text to be printed.</param>
		public void writeTextLine(string text, string fontName, decimal fontSize, FontStyle fontStyle,
				StringFormat stringFormat, PrintPageEventArgs e, Rectangle rect, int pageWidth,
				SizeF layoutArea) {
			if (this.datagridController != null) {
				this.datagridController.WriteTextLine(text, fontName, fontSize, fontStyle, stringFormat, e,
					rect, pageWidth, layoutArea);
			}
		}

		/// <summary>
		/// Sets the columns' boundaries for printing reference.
		/// </summary>
		protected void setColumns() {
			int numColumns = 0;
			int columnWidth = 0;
			int currentPageWidth = 0;
			// fudge factor added to ensure text isn't overlapped in print
			int fudgeFactor = 10;
			int currentPageNumber = 1;
			int currentFirstColumnNumber = 1;
			int[] maxColumnWidths;
			DataView currentDataView;
			DataTable dataTable;

			if (this.currentDatagridView != null) {
				currentDataView = this.currentDatagridView.CurrentDataView;
				if (currentDataView != null) {
					dataTable = currentDataView.Table;
					if (dataTable != null) {
						this.arrColumns = new Rectangle[dataTable.Columns.Count];

						int xPos = (int)this.leftMargin;
						if ((this.currentDatagridView.dgTableStyle != null)
								&& (this.currentDatagridView.dgTableStyle.GridColumnStyles != null)) {
							numColumns = this.currentDatagridView.dgTableStyle.GridColumnStyles.Count;
							maxColumnWidths = this.currentDatagridView.maximumColumnWidths;
							int numberOfPrintableColumns = this.GetNumberOfPrintableColumns();

							this.arrColumns = new Rectangle[numColumns];
							for (int colCounter = 0; colCounter < numColumns; colCounter++) {
								DataGridColumnStyle gridColumnStyle = this.currentDatagridView.dgTableStyle.GridColumnStyles[colCounter];
								string headerText = gridColumnStyle.HeaderText;

								if (this.arrFirstColumnOfPage != null) {
									if (colCounter >= this.currentDatagridView.dgTableStyle.GridColumnStyles.Count) {
										columnWidth = 0;
									}
									else if (gridColumnStyle == null) {
										columnWidth = 0;
									}
									else if (gridColumnStyle.Width == 0) { // invisible dgcolumnstyle
										columnWidth = 0;
									}
									else {

										// With only one column page, the final printable column
										// stretches to fill what is left of the page width.
										if ((colCounter == numberOfPrintableColumns)
												&& (this.arrFirstColumnOfPage.Length == 1)) {
											columnWidth = (int)(this.rightMargin - this.leftMargin) - currentPageWidth;
										}
										else if (this.useMaxColumnTextWidths) {
											columnWidth = this.GetMaxColumnTextWidth(colCounter) + fudgeFactor;
										}
										else if (this.useCurrentWidths) {
											columnWidth = gridColumnStyle.Width + fudgeFactor;
										}
										else if (this.useMaxColumnWidths) {
											columnWidth = gridColumnStyle.Width + fudgeFactor;
										}
									}

									// A width equal to the fudge factor alone means the measured
									// text was empty, so the column takes no space.
									if (columnWidth == fudgeFactor) {
										columnWidth = 0;
									}

									currentPageWidth += columnWidth;

									// When a column would overflow the printable width it starts a
									// new column page and becomes that page's first column.
									if (currentPageWidth > (this.rightMargin - this.leftMargin)) { // new page
										currentPageNumber++;
										this.hasMorePages = true;
										this.columnsWiderThanPageWidth = true;
										if (this.arrFirstColumnOfPage == null) {
											this.InitializeFirstColumnOfPages();
										}
										// If this column already begins the previous page, 0 is
										// recorded as the slot for the next page.
										if (this.arrFirstColumnOfPage[currentFirstColumnNumber - 1] == colCounter) {
											this.arrFirstColumnOfPage[currentFirstColumnNumber] = 0;
										}
										else {
											this.arrFirstColumnOfPage[currentFirstColumnNumber] = colCounter;
										}
										currentFirstColumnNumber++;
										// The new page begins with the width of the column that
										// overflowed.
										currentPageWidth = columnWidth;
										yPos = this.currentY;
										xPos = (int)this.leftMargin;
									}
									this.yPos = this.currentY;
									if (currentFirstColumnNumber == 1) {
										if (colCounter == numberOfPrintableColumns) {
											// use the otherwise unusable space at the end of the page
											columnWidth += Convert.ToInt32(this.rightMargin - this.leftMargin) - currentPageWidth;
										}
									}
									arrColumns[colCounter] = new Rectangle(new Point(xPos, (int)yPos),
										new Size(columnWidth, (int)this.lineHeight)
									);
									xPos += columnWidth;
								}
								if (this.arrFirstColumnOfPage == null) {
									this.InitializeFirstColumnOfPages();
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Gets how many columns are to be printed
		/// used for computing the page widths
		/// to avoid trailing whitespace in the 
		/// columns to the right of the display.
		/// </summary>
		/// <returns>Int for the number of printable columns.</returns>
		public int GetNumberOfPrintableColumns() {
			int returnValue = 0;
			if (this.datagridController != null) {
				if (this.currentDatagridView != null) {
					if (this.currentDatagridView.dgTableStyle != null) {
						returnValue =
							this.datagridController.GetNumberOfPrintableColumns(this.currentDatagridView.dgTableStyle.GridColumnStyles);
					}
				}
			}
			return returnValue;
		}
		public void InitializeFirstColumnOfPages() {
			if (this.datagridController != null) {
				if (this.currentDatagridView != null) {
					if (this.currentDatagridView.dgTableStyle != null) {
						this.arrFirstColumnOfPage =
							this.datagridController.InitializeFirstColumnOfPages(this.currentDatagridView.dgTableStyle.GridColumnStyles);
					}
				}
			}
		}
		/// <summary>
		/// Computes the first row to be printed on each page.
		/// </summary>
		public void initializeFirstRowOfPages() {
			int rowCount = 0;
			// The array is sized to the row count once it is known; slot 0 stays 0 so that page 1
			// begins at row 0.
			int[] rowTotals = new int[100];
			float pageHeightCounter = 0;
			int pageNumberCounter = 1;
			Boolean printThisRow = true;

			// The first page reserves 9 line heights of header space before any rows.
			for (int buildRow = 0; buildRow < 9; buildRow++) {
				pageHeightCounter += this.currentLineHeight;
			}
			if (this.arrPageHeaderRows != null) {
				// GetUpperBound(0) is the last index, so this adds one line fewer than there are
				// header rows.
				for (rowCount = 0; rowCount < this.arrPageHeaderRows.GetUpperBound(0); rowCount++) {
					pageHeightCounter += this.currentLineHeight;
				}
			}
			if (this.currentDatagridView != null) {
				if (this.currentDatagridView.PrintSourceMatchHeading) {
					pageHeightCounter += this.currentLineHeight;
				}
			}

			DataView currentDataView = null;

			if (this.currentDatagridView != null) {
				currentDataView = this.currentDatagridView.CurrentDataView;
				if (currentDataView != null) {
					rowTotals = new int[currentDataView.Count + 2];
					for (rowCount = 0; rowCount < currentDataView.Count; rowCount++) {
						if (this.printerSettings != null) {
							if (this.printerSettings.PrintRange == PrintRange.Selection) {
								if (this.currentDatagridView.IsSelected(rowCount)) {
									printThisRow = true;
								}
								else {
									printThisRow = false;
								}
							}
							else {
								printThisRow = true;
							}
							if (printThisRow) {
								pageHeightCounter += this.currentLineHeight;
							}
							// Two line heights are kept free at the bottom for the footer.
							if (pageHeightCounter >= ((this.pageBottomYPos - this.currentLineHeight) - this.currentLineHeight)) {
								rowTotals[pageNumberCounter] = rowCount;
								pageNumberCounter++;
								// Later pages reserve 3 line heights for their header and
								// headings.
								pageHeightCounter = 0;
								pageHeightCounter += this.currentLineHeight;
								pageHeightCounter += this.currentLineHeight;
								pageHeightCounter += this.currentLineHeight;
							}
						}
					}
				}
			}
			// A final page that ends up full still needs room for its footer, so one more page
			// entry is added.
			if (pageHeightCounter >= ((this.pageBottomYPos - this.currentLineHeight) -
					this.currentLineHeight)) {
				// extra page for page footer
				rowTotals[pageNumberCounter] = rowCount;
				pageNumberCounter++;
			}

			this.arrFirstRowOfPage = new int[pageNumberCounter];
			for (int buildArray = 0; buildArray < pageNumberCounter; buildArray++) {
				this.arrFirstRowOfPage[buildArray] = rowTotals[buildArray];
			}

			if (this.datagridController != null) {
				// The controller shares this same array, so both sides see the same page breaks.
				this.datagridController.arrFirstRowOfPage = this.arrFirstRowOfPage;
			}
		}
		/// <summary>
		/// Gets the maximum text width of a Datagrid column; used for computing page
		/// widths to avoid trailing whitespace in the columns printed.
		/// </summary>
		/// <param name="columnIndex">Index of the column to measure.</param>
		/// <returns>Int of the maximum text width.</returns>
		public int GetMaxColumnTextWidth(int columnIndex) {
			int returnValue = 0;
			if (this.datagridController != null) {
				if (this.currentDatagridView != null) {
					if (this.currentDatagridView.dgTableStyle != null) {
						returnValue = this.datagridController.GetMaxColumnTextWidth(columnIndex,
							this.currentDatagridView.dgTableStyle.GridColumnStyles, (Controllers.DatagridController.IDatagridController.ChartTypes)this.currentDatagridView.CurrentChartType,
							this.currentDatagridView.CurrentDataView, this.currentDatagridView.CreateGraphics());
					}
				}
			}
			return returnValue;
		}
		public void SetCurrentY() {
			if (this.datagridController != null) {
				this.datagridController.SetCurrentY();
				this.currentY = this.datagridController.currentY;
			}
		}
		public void IncrementCurrentY() {
			if (this.datagridController != null) {
				this.datagridController.IncrementCurrentY();
				this.currentY = this.datagridController.currentY;
			}
		}
		public FontStyle CFontStyle(string fontStyleText) {
			FontStyle returnValue = FontStyle.Regular;
			if (this.datagridController != null) {
				returnValue = this.datagridController.CFontStyle(fontStyleText);
			}
			return returnValue;
		}
		public Image GetDecodedImage(string resource) {
			Image returnValue = null;
			if (this.datagridController != null) {
				returnValue = this.datagridController.GetDecodedImage(resource);
			}
			return returnValue;
		}
		public void printHeaderInfo(object sender, PrintPageEventArgs e) {
			if (this.arrFirstColumnOfPage == null) {
				this.InitializeFirstColumnOfPages();
			}
			if (this.datagridController != null) {
				this.datagridController.SetFirstPages();
				this.firstPages = this.datagridController.firstPages;
				// The first-page header is printed only on pages listed in firstPages; the normal
				// header is printed on every page.
				if (this.firstPages.IndexOf(this.delimiter + this.currentPage + this.delimiter) != -1) {
					this.datagridController.WriteFirstPageHeader(e);
				}
				this.datagridController.WriteHeader(this.currentDatagridView.currentEmbeddedImage,
					this.currentDatagridView.currentImage, e);
			}
		}
	}
}
