using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditFormView
{
	/// <summary>
	/// Prints a project form: the form's header lines at the top of the first page, then its
	/// fields as label and value rows, continued on as many pages as they need. A print job uses
	/// one instance from its first page to its last.
	/// </summary>
	public class AddEditFormPrintView
	{
		private const string MODULENAME = "AddEditFormPrintView.cs";

		// The columns of a header row: text, font name, font size, font style.
		private const int textColumn = 0;
		private const int fontNameColumn = 1;
		private const int fontSizeColumn = 2;
		private const int fontStyleColumn = 3;

		private IAddEditFormView currentFormView;
		public easyModule currentModule;

		public string[,] arrPageHeaderRows;
		public string[,] arrPageDataLabelRows;
		public string[,] arrPageDataValueRows;

		/// <summary>
		/// The next data row to print; it carries over from page to page.
		/// </summary>
		public int nextRow = 0;
		public int currentPage = 0;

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
			this.currentFormView = addEditFormView;
			this.arrPageHeaderRows = pageheaderrows;
			this.arrPageDataLabelRows = pagedatalabelrows;
			this.arrPageDataValueRows = pagedatavaluerows;
			this.currentModule = currentmodule;
		}

		/// <summary>
		/// Prints one page and says in e.HasMorePages whether another follows.
		/// </summary>
		public void Print(object sender, PrintPageEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle bounds = e.MarginBounds;
			float y = bounds.Top;
			this.currentPage++;

			Font defaultFont = (this.currentFormView != null) ? this.currentFormView.Font : SystemFonts.DefaultFont;

			if (this.currentPage == 1 && this.arrPageHeaderRows != null)
			{
				for (int i = 0; i < this.arrPageHeaderRows.GetLength(0); i++)
				{
					using (Font font = GetFont(this.arrPageHeaderRows, i, defaultFont))
					{
						string text = this.arrPageHeaderRows[i, textColumn] ?? "";
						PrintFunctions.DrawString(g, text, font, Brushes.Black, new RectangleF(bounds.Left, y, bounds.Width, font.GetHeight(g) + 2));
						y += font.GetHeight(g) + 2;
					}
				}
			}

			int rowCount = (this.arrPageDataLabelRows != null) ? this.arrPageDataLabelRows.GetLength(0) : 0;
			float labelWidth = bounds.Width / 3f;
			while (this.nextRow < rowCount)
			{
				using (Font labelFont = GetFont(this.arrPageDataLabelRows, this.nextRow, defaultFont))
				using (Font valueFont = GetFont(this.arrPageDataValueRows, this.nextRow, defaultFont))
				{
					string label = this.arrPageDataLabelRows[this.nextRow, textColumn] ?? "";
					string value = "";
					if (this.arrPageDataValueRows != null && this.nextRow < this.arrPageDataValueRows.GetLength(0))
					{
						value = this.arrPageDataValueRows[this.nextRow, textColumn] ?? "";
					}

					SizeF valueSize = g.MeasureString(value, valueFont, (int)(bounds.Width - labelWidth));
					float height = Math.Max(labelFont.GetHeight(g), valueSize.Height) + 2;
					if (y + height > bounds.Bottom && y > bounds.Top)
					{
						break;
					}

					PrintFunctions.DrawString(g, label, labelFont, Brushes.Black, new RectangleF(bounds.Left, y, labelWidth, height));
					PrintFunctions.DrawString(g, value, valueFont, Brushes.Black, new RectangleF(bounds.Left + labelWidth, y, bounds.Width - labelWidth, height));
					y += height;
				}
				this.nextRow++;
			}

			using (Font footerFont = new Font(defaultFont.FontFamily, Math.Max(6f, defaultFont.Size - 1)))
			{
				string footer = "Page " + this.currentPage;
				SizeF footerSize = g.MeasureString(footer, footerFont);
				PrintFunctions.DrawString(g, footer, footerFont, Brushes.Black, bounds.Right - footerSize.Width, bounds.Bottom + 2);
			}

			e.HasMorePages = (this.nextRow < rowCount);
		}

		/// <summary>
		/// The font of a row: its font name, size and style columns where they are filled in,
		/// otherwise the form's own font.
		/// </summary>
		private Font GetFont(string[,] rows, int rowIndex, Font defaultFont)
		{
			string fontName = defaultFont.FontFamily.Name;
			float fontSize = defaultFont.Size;
			FontStyle fontStyle = FontStyle.Regular;

			if (rows != null && rowIndex < rows.GetLength(0))
			{
				int columns = rows.GetLength(1);
				if (columns > fontNameColumn && !string.IsNullOrEmpty(rows[rowIndex, fontNameColumn]))
				{
					fontName = rows[rowIndex, fontNameColumn];
				}
				float size;
				if (columns > fontSizeColumn && float.TryParse(rows[rowIndex, fontSizeColumn], out size) && size > 0)
				{
					fontSize = size;
				}
				if (columns > fontStyleColumn && !string.IsNullOrEmpty(rows[rowIndex, fontStyleColumn]))
				{
					try
					{
						fontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), rows[rowIndex, fontStyleColumn]);
					}
					catch (ArgumentException)
					{
						fontStyle = FontStyle.Regular;
					}
				}
			}
			return new Font(fontName, fontSize, fontStyle);
		}
	}
}
