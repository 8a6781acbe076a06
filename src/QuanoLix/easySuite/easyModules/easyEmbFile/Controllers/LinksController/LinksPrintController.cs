using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.LinksController
{
	/// <summary>
	/// Prints a links panel: the page set-up (fonts, margins, lines per page), the header with the
	/// item's picture and header rows, the text lines and boxes of each design, and the footer with
	/// the page number and copyright.
	/// </summary>
	public class LinksPrintController : ILinksController
	{
		private const string MODULENAME = "LinksPrintController.cs";

		private PageSettings pageSettings;
		private Font printFont;
		private string marginText;
		private Color colorBlack = Color.FromArgb(0, 0, 0);
		private bool printingInitialized = false;

		public LinksPrintController(PageSetupDialog pageSetupDialog, PrintPreviewDialog printPreviewDialog, PrintDialog printDialog,
			PrinterSettings printerSettings, string[,] pageheaderrows, easyModule currentmodule)
		{
			this.pageSetupDialog = pageSetupDialog;
			this.printPreviewDialog = printPreviewDialog;
			this.printDialog = printDialog;
			this.printerSettings = printerSettings;
			this.arrPageHeaderRows = pageheaderrows;
			this.currentModule = currentmodule;
		}

		#region Set-up
		/// <summary>
		/// Works out the fonts, margins, lines per page and pages to print, once per print job.
		/// </summary>
		public override void InitializePrinting(PrintPageEventArgs e)
		{
			if (printingInitialized)
			{
				return;
			}

			if (currentModule != null && currentModule.systemPreference != null)
			{
				fontName = currentModule.systemPreference.DefaultFontName;
				fontSize = Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
				marginText = currentModule.systemPreference.Margins;
			}
			largeFontSize = Convert.ToString(GetFontSize() * (decimal)largeMultiplier);
			mediumFontSize = Convert.ToString(GetFontSize() * (decimal)mediumMultiplier);
			smallFontSize = Convert.ToString(GetFontSize() * (decimal)smallMultiplier);

			printFont = SetPrintFont(fontName, fontSize);
			lineHeight = ((e != null && e.Graphics != null) ? printFont.GetHeight(e.Graphics) : printFont.GetHeight()) + 3;
			currentLineHeight = lineHeight;
			footerHeight = currentLineHeight * 3;

			if (pageSetupDialog != null)
			{
				pageSettings = pageSetupDialog.PageSettings;
			}
			else if (e != null)
			{
				pageSettings = e.PageSettings;
			}
			if (printDialog != null)
			{
				printerSettings = printDialog.PrinterSettings;
			}
			else if (pageSetupDialog != null)
			{
				printerSettings = pageSetupDialog.PrinterSettings;
			}

			SetMargins();

			if (pageSettings != null)
			{
				leftMargin = pageSettings.Margins.Left;
				rightMargin = pageSettings.Bounds.Width - pageSettings.Margins.Right;
				topMargin = pageSettings.Margins.Top;
				linesPerPage = (pageSettings.Bounds.Height - pageSettings.Margins.Top - pageSettings.Margins.Bottom) / lineHeight;
				pageBottomYPos = pageSettings.Bounds.Bottom - pageSettings.Margins.Bottom - footerHeight - currentLineHeight;
			}

			if (printerSettings != null && printerSettings.PrintRange == PrintRange.SomePages)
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

			SetCurrentY();
			printingInitialized = true;
		}

		/// <summary>
		/// Takes the margins of the preferences ("[Left=.. Right=.. Top=.. Bottom=..]", as
		/// Margins.ToString writes them) into the page settings; the page's own margins stay when
		/// none are set.
		/// </summary>
		private void SetMargins()
		{
			if (string.IsNullOrEmpty(marginText) || pageSettings == null)
			{
				return;
			}

			string[] marginParts = marginText.Split(' ');
			if (marginParts.Length > 4)
			{
				int marginLeft = Convert.ToInt32(marginParts[1].Replace("Left=", "").Trim());
				int marginRight = Convert.ToInt32(marginParts[2].Replace("Right=", "").Trim());
				int marginTop = Convert.ToInt32(marginParts[3].Replace("Top=", "").Trim());
				int marginBottom = Convert.ToInt32(marginParts[4].Replace("Bottom=", "").Replace("]", "").Trim());
				pageSettings.Margins = new Margins(marginLeft, marginRight, marginTop, marginBottom);
			}
		}

		/// <summary>
		/// Page 1 gets the full header.
		/// </summary>
		public override void SetFirstPages()
		{
			firstPages = delimiter + "1" + delimiter;
		}

		public override void SetCurrentY()
		{
			currentY = topMargin;
		}

		public override void IncrementCurrentY()
		{
			currentY += currentLineHeight;
		}

		public override void IncrementCurrentY(int panelHeight)
		{
			currentY += panelHeight;
		}
		#endregion

		#region Header and footer
		/// <summary>
		/// The program's name as the title of the first page, with an empty line under it.
		/// </summary>
		public override void WriteFirstPageHeader(PrintPageEventArgs e)
		{
			SetCurrentY();
			StringFormat stringFormat = new StringFormat();
			stringFormat.Alignment = StringAlignment.Center;
			string programName = "";
			if (currentModule != null && currentModule.systemConfig_System != null)
			{
				programName = currentModule.systemConfig_System.ProgramName;
			}
			WriteTextLine(programName + " Chart", fontName, Convert.ToDecimal(largeFontSize), FontStyle.Bold, stringFormat, e);
			WriteTextLine("", fontName, Convert.ToDecimal(largeFontSize), FontStyle.Bold, stringFormat, e);
		}

		/// <summary>
		/// On a first page: the item's picture at the right and every header row (text, font name,
		/// size and style); on the other pages only the title row with a rule under it.
		/// </summary>
		public override void WriteHeader(string embeddedImageText, Image currentImage, PrintPageEventArgs e)
		{
			StringFormat stringFormatHeader = new StringFormat();
			stringFormatHeader.SetTabStops(0.0F, new float[] { 40f, 80f });
			stringFormatHeader.Alignment = StringAlignment.Near;

			if (arrPageHeaderRows != null)
			{
				if (firstPages.IndexOf(delimiter + currentPage.ToString() + delimiter) != -1)
				{
					if (!string.IsNullOrEmpty(embeddedImageText))
					{
						Image image = GetDecodedImage(embeddedImageText);
						if (image != null)
						{
							int height = 72;
							int width = Math.Min(88, Convert.ToInt32(image.Width * (height / (decimal)image.Height)));
							WriteImage(image, new Rectangle((int)rightMargin - width, (int)currentY, width, height), e);
						}
					}
					for (int i = 0; i < arrPageHeaderRows.GetLength(0); i++)
					{
						if (arrPageHeaderRows[i, 0] != null && i < linesPerPage)
						{
							WriteTextLine(arrPageHeaderRows[i, 0], arrPageHeaderRows[i, 1],
								Convert.ToDecimal(arrPageHeaderRows[i, 2]), CFontStyle(arrPageHeaderRows[i, 3]),
								stringFormatHeader, e);
						}
					}
				}
				else if (arrPageHeaderRows.GetLength(0) > 1)
				{
					WriteTextLine(arrPageHeaderRows[1, 0], arrPageHeaderRows[1, 1],
						Convert.ToDecimal(arrPageHeaderRows[1, 2]), CFontStyle(arrPageHeaderRows[1, 3]),
						stringFormatHeader, e);
					WriteUnderlineColumn(new Rectangle((int)leftMargin, (int)currentY, (int)rightMargin - (int)leftMargin, 1), new Pen(colorBlack), e);
				}
			}

			printFont = SetPrintFont(fontName, fontSize);
		}

		/// <summary>
		/// A rule over the page width, the page number and the copyright, at the foot of the page;
		/// the next page then starts at the top margin.
		/// </summary>
		public override void WriteFooter(int pageNumber, PrintPageEventArgs e)
		{
			currentY = pageBottomYPos + currentLineHeight;

			StringFormat stringFormatFooter = new StringFormat();
			stringFormatFooter.Alignment = StringAlignment.Center;

			WriteUnderlineColumn(new Rectangle((int)leftMargin, (int)currentY, (int)rightMargin - (int)leftMargin, 1), new Pen(colorBlack), e);
			currentY += 3;

			WriteTextLine("Page " + Convert.ToString(pageNumber), fontName, GetFontSize(), FontStyle.Regular, stringFormatFooter, e);

			string copyright = "";
			if (currentModule != null && currentModule.systemConfig_System != null)
			{
				copyright = currentModule.systemConfig_System.Copyright;
			}
			WriteTextLine(copyright, fontName, Convert.ToDecimal(smallFontSize ?? "1"), FontStyle.Italic, stringFormatFooter, e);

			SetCurrentY();
		}
		#endregion

		#region Writing
		/// <summary>
		/// The image encoded in the text, drawn into the rectangle with a box around it.
		/// </summary>
		public override void WriteEmbeddedImage(string embeddedImageText, Rectangle rectangle, PrintPageEventArgs e)
		{
			if (!string.IsNullOrEmpty(embeddedImageText))
			{
				WriteImage(GetDecodedImage(embeddedImageText), rectangle, e);
				WriteBox(rectangle, new Pen(colorBlack), e);
			}
		}

		public override void WriteImage(Image image, Rectangle rectangle, PrintPageEventArgs e)
		{
			if (image != null && e != null && e.Graphics != null)
			{
				e.Graphics.DrawImage(image, rectangle);
			}
		}

		/// <summary>
		/// Writes the text from the left margin at the current line, wrapping it at spaces over as
		/// many lines as it needs; each line moves the current line down.
		/// </summary>
		public override void WriteTextLine(string text, string fontname, decimal fontsize, FontStyle fontStyle, StringFormat stringFormat, PrintPageEventArgs e)
		{
			printFont = SetPrintFont(fontname, fontsize, fontStyle);
			if (e != null && e.Graphics != null)
			{
				currentLineHeight = printFont.GetHeight(e.Graphics) + 3;
			}
			int width = (int)(rightMargin - leftMargin);
			WriteTextLine(text, fontname, fontsize, fontStyle, stringFormat, e,
				new Rectangle((int)leftMargin, (int)currentY, width, (int)currentLineHeight), width, new SizeF(width, currentLineHeight));
		}

		/// <summary>
		/// Writes the text into the rectangle's width, wrapping it at spaces (or where a word does
		/// not fit) over as many lines as it needs; each line moves the current line down.
		/// </summary>
		public override void WriteTextLine(string text, string fontname, decimal fontsize, FontStyle fontStyle, StringFormat stringFormat, PrintPageEventArgs e, Rectangle rect, int pageWidth, SizeF layoutArea)
		{
			text = (text ?? "").Replace("\r\n", "\n");
			printFont = SetPrintFont(fontname, fontsize, fontStyle);

			string remaining = text;
			do
			{
				int charsFitted = remaining.Length;
				int linesFilled;
				if (e != null && e.Graphics != null && remaining.Length > 0)
				{
					e.Graphics.MeasureString(remaining, printFont, layoutArea, stringFormat, out charsFitted, out linesFilled);
				}

				string line = remaining;
				if (charsFitted < remaining.Length)
				{
					int breakIndex = remaining.LastIndexOf(' ', Math.Max(charsFitted - 1, 0));
					line = remaining.Substring(0, (breakIndex > 0) ? breakIndex : Math.Max(charsFitted, 1));
				}
				int newLine = line.IndexOf('\n');
				if (newLine >= 0)
				{
					line = line.Substring(0, newLine + 1);
				}
				remaining = remaining.Substring(line.Length).TrimStart(' ');

				if (e != null && e.Graphics != null)
				{
					PrintFunctions.DrawString(e.Graphics, line.TrimEnd('\n'), printFont, Brushes.Black, new Rectangle(rect.X, (int)currentY, rect.Width, rect.Height), stringFormat);
				}
				IncrementCurrentY();
			}
			while (remaining.Length > 0);
		}

		public override void WriteTextColumn(string text, Font font, Rectangle rectangle, Brush foreBrush, StringFormat stringFormat, PrintPageEventArgs e)
		{
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
			text = commonFormatFunctions.FormatStringForDisplay(text);
			if (e != null && e.Graphics != null)
			{
				PrintFunctions.DrawString(e.Graphics, text, font, foreBrush, rectangle, stringFormat);
			}
			commonFormatFunctions = null;
		}

		/// <summary>
		/// A line along the rectangle's bottom edge.
		/// </summary>
		public override void WriteUnderlineColumn(Rectangle rectangle, Pen pen, PrintPageEventArgs e)
		{
			if (e != null && e.Graphics != null)
			{
				e.Graphics.DrawLine(pen ?? new Pen(colorBlack), rectangle.X, rectangle.Y + rectangle.Height, rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height);
			}
		}

		public override void WriteBox(Rectangle rectangle, Pen pen, PrintPageEventArgs e)
		{
			if (e != null && e.Graphics != null)
			{
				e.Graphics.DrawRectangle(pen ?? new Pen(colorBlack), rectangle);
			}
		}
		#endregion

		/// <summary>
		/// The print size: the preferences' size, else 8 points.
		/// </summary>
		private decimal GetFontSize()
		{
			return (fontSize > 0) ? fontSize : 8;
		}
	}
}
