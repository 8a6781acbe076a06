using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditFormView
{
	/// <summary>
	/// Prints one item form: the page header rows, then each label of the form with its value,
	/// one page after another. One instance serves one print job; it keeps the row the next page
	/// starts with.
	/// </summary>
	public class AddEditFormPrintView
	{
		#region Variables
		private const string MODULENAME = "AddEditFormPrintView.cs";

		private IAddEditFormView currentFormView;
		public easyModule currentModule;

		private PageSetupDialog pageSetupDialog;
		private PrintPreviewDialog printPreviewDialog;
		private PrintDialog printDialog;
		private PrinterSettings printerSettings;

		public string[,] arrPageHeaderRows;
		public string[,] arrPageDataLabelRows;
		public string[,] arrPageDataValueRows;

		private string fontName = "Microsoft Sans Serif";
		private float fontSize = 8.25F;

		/// <summary>
		/// The data row the next page starts with.
		/// </summary>
		public int nextRow = 0;
		#endregion

		#region Constructors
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
			this.pageSetupDialog = pageSetupDialog;
			this.printPreviewDialog = printPreviewDialog;
			this.printDialog = printDialog;
			this.printerSettings = printerSettings;
			this.arrPageHeaderRows = pageheaderrows;
			this.arrPageDataLabelRows = pagedatalabelrows;
			this.arrPageDataValueRows = pagedatavaluerows;
			this.currentModule = currentmodule;
		}
		#endregion

		#region Methods
		/// <summary>
		/// PrintPage handler: prints one page and sets e.HasMorePages while rows are left.
		/// </summary>
		public void Print(object sender, PrintPageEventArgs e)
		{
			if (e == null || e.Graphics == null)
			{
				return;
			}

			Graphics graphics = e.Graphics;
			Font printFont = new Font(fontName, fontSize);
			Font labelFont = new Font(fontName, fontSize, FontStyle.Bold);
			float lineHeight = printFont.GetHeight(graphics) + 3;
			float left = e.MarginBounds.Left;
			float width = e.MarginBounds.Width;
			float y = e.MarginBounds.Top;
			float bottom = e.MarginBounds.Bottom;
			float labelWidth = width / 4;

			if (arrPageHeaderRows != null)
			{
				for (int i = 0; i < arrPageHeaderRows.GetLength(0); i++)
				{
					string text = arrPageHeaderRows[i, 0];
					if (!string.IsNullOrEmpty(text))
					{
						PrintFunctions.DrawString(graphics, text, labelFont, Brushes.Black, left, y);
						y += lineHeight;
					}
				}
				y += lineHeight / 2;
			}

			int rowCount = (arrPageDataLabelRows != null) ? arrPageDataLabelRows.GetLength(0) : 0;
			while (nextRow < rowCount && y + lineHeight <= bottom)
			{
				string label = arrPageDataLabelRows[nextRow, 0];
				string value = "";
				if (arrPageDataValueRows != null && nextRow < arrPageDataValueRows.GetLength(0))
				{
					value = arrPageDataValueRows[nextRow, 0];
				}

				// A long value wraps within the value column; the row is as high as its text.
				SizeF valueSize = graphics.MeasureString(value ?? "", printFont, (int)(width - labelWidth));
				float rowHeight = Math.Max(lineHeight, valueSize.Height);
				if (y + rowHeight > bottom && y > e.MarginBounds.Top)
				{
					break;
				}

				PrintFunctions.DrawString(graphics, label ?? "", labelFont, Brushes.Black, new RectangleF(left, y, labelWidth, rowHeight));
				PrintFunctions.DrawString(graphics, value ?? "", printFont, Brushes.Black, new RectangleF(left + labelWidth, y, width - labelWidth, rowHeight));
				y += rowHeight;
				nextRow++;
			}

			e.HasMorePages = (nextRow < rowCount);

			printFont.Dispose();
			labelFont.Dispose();
		}
		#endregion
	}
}
