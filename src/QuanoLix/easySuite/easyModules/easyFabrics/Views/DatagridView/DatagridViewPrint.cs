using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.DatagridView
{
	/// <summary>
	/// Prints a chart's grid: the page header rows, then the column headings and the rows of the
	/// grid's current view, in the columns and widths of its table style, one page after another.
	/// One instance serves one print job; it keeps the row at which the next page starts.
	/// </summary>
	public class DatagridViewPrint
	{
		private const string MODULENAME = "DatagridViewPrint.cs";

		private IDatagridView currentDatagridView;
		public easyModule currentModule;

		private PageSetupDialog pageSetupDialog;
		private PrintPreviewDialog printPreviewDialog;
		private PrintDialog printDialog;
		private PrinterSettings printerSettings;

		public string[,] arrPageHeaderRows;

		private string fontName = "Microsoft Sans Serif";
		private float fontSize = 8.25F;

		/// <summary>
		/// The view row the next page starts with.
		/// </summary>
		public int nextRow = 0;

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
		}

		/// <summary>
		/// Prints one page and sets e.HasMorePages while rows are left.
		/// </summary>
		public void Print(object sender, PrintPageEventArgs e, bool printSourceMatchHeading)
		{
			if (e == null || e.Graphics == null || currentDatagridView == null)
			{
				return;
			}

			Graphics graphics = e.Graphics;
			Font printFont = new Font(fontName, fontSize);
			Font headingFont = new Font(fontName, fontSize, FontStyle.Bold);
			float lineHeight = printFont.GetHeight(graphics) + 3;
			float left = e.MarginBounds.Left;
			float right = e.MarginBounds.Right;
			float y = e.MarginBounds.Top;
			float bottom = e.MarginBounds.Bottom;

			// page header rows: the first column holds the text, the others its font name, size and style
			if (arrPageHeaderRows != null)
			{
				for (int i = 0; i < arrPageHeaderRows.GetLength(0); i++)
				{
					string text = arrPageHeaderRows[i, 0];
					if (!string.IsNullOrEmpty(text))
					{
						PrintFunctions.DrawString(graphics, text, headingFont, Brushes.Black, left, y);
						y += lineHeight;
					}
				}
				y += lineHeight / 2;
			}

			// the columns printed: the visible column styles, scaled to the page width when wider
			string[] mappingNames;
			string[] headings;
			float[] widths;
			getColumns(out mappingNames, out headings, out widths);

			float totalWidth = 0;
			foreach (float width in widths)
			{
				totalWidth += width;
			}
			float scale = 1;
			if (totalWidth > (right - left) && totalWidth > 0)
			{
				scale = (right - left) / totalWidth;
			}

			float x = left;
			for (int j = 0; j < headings.Length; j++)
			{
				PrintFunctions.DrawString(graphics, headings[j], headingFont, Brushes.Black, new RectangleF(x, y, widths[j] * scale, lineHeight));
				x += widths[j] * scale;
			}
			y += lineHeight;
			graphics.DrawLine(Pens.Black, left, y, right, y);
			y += 2;

			DataView dataView = currentDatagridView.CurrentDataView;
			int rowCount = (dataView != null) ? dataView.Count : 0;

			while (nextRow < rowCount && y + lineHeight <= bottom)
			{
				DataRowView dataRowView = dataView[nextRow];
				x = left;
				for (int j = 0; j < mappingNames.Length; j++)
				{
					string text = "";
					if (dataView.Table.Columns.Contains(mappingNames[j]))
					{
						text = dataRowView[mappingNames[j]].ToString();
					}
					PrintFunctions.DrawString(graphics, text, printFont, Brushes.Black, new RectangleF(x, y, widths[j] * scale, lineHeight));
					x += widths[j] * scale;
				}
				y += lineHeight;
				nextRow++;
			}

			e.HasMorePages = (nextRow < rowCount);
			if (!e.HasMorePages)
			{
				nextRow = 0;
			}

			printFont.Dispose();
			headingFont.Dispose();
		}

		/// <summary>
		/// The grid's visible column styles, or the columns of its table when it has no style.
		/// </summary>
		private void getColumns(out string[] mappingNames, out string[] headings, out float[] widths)
		{
			System.Collections.ArrayList names = new System.Collections.ArrayList();
			System.Collections.ArrayList texts = new System.Collections.ArrayList();
			System.Collections.ArrayList sizes = new System.Collections.ArrayList();

			if (currentDatagridView.dgTableStyle != null && currentDatagridView.dgTableStyle.GridColumnStyles.Count > 0)
			{
				foreach (DataGridColumnStyle columnStyle in currentDatagridView.dgTableStyle.GridColumnStyles)
				{
					if (columnStyle.Width > 0)
					{
						names.Add(columnStyle.MappingName);
						texts.Add(columnStyle.HeaderText);
						sizes.Add((float)columnStyle.Width);
					}
				}
			}
			else if (currentDatagridView.CurrentDataView != null)
			{
				foreach (DataColumn dataColumn in currentDatagridView.CurrentDataView.Table.Columns)
				{
					names.Add(dataColumn.ColumnName);
					texts.Add(dataColumn.Caption);
					sizes.Add(100F);
				}
			}

			mappingNames = (string[])names.ToArray(typeof(string));
			headings = (string[])texts.ToArray(typeof(string));
			widths = (float[])sizes.ToArray(typeof(float));
		}
	}
}
