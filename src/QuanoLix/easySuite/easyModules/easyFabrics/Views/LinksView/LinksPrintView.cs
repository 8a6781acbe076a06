using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.LinksView
{
	/// <summary>
	/// Prints a links view: the page header rows, then the text of each link panel in the order
	/// the panels are shown, one page after another. One instance serves one print job.
	/// </summary>
	public class LinksPrintView
	{
		private const string MODULENAME = "LinksPrintView.cs";

		private ILinksView currentLinksView;
		public easyModule currentModule;
		public string[,] arrPageHeaderRows;

		private PageSetupDialog pageSetupDialog;
		private PrintPreviewDialog printPreviewDialog;
		private PrintDialog printDialog;
		private PrinterSettings printerSettings;

		private string fontName = "Microsoft Sans Serif";
		private float fontSize = 8.25F;

		/// <summary>
		/// The page being printed, from 1.
		/// </summary>
		public int currentPage = 999;

		/// <summary>
		/// The link the next page starts with.
		/// </summary>
		public int nextRow = 0;

		public LinksPrintView(ILinksView linksview, PageSetupDialog pageSetupDialog, PrintPreviewDialog printPreviewDialog, PrintDialog printDialog, PrinterSettings printerSettings, string[,] pageheaderrows, easyModule currentmodule)
		{
			this.currentLinksView = linksview;
			this.pageSetupDialog = pageSetupDialog;
			this.printPreviewDialog = printPreviewDialog;
			this.printDialog = printDialog;
			this.printerSettings = printerSettings;
			this.arrPageHeaderRows = pageheaderrows;
			this.currentModule = currentmodule;
		}

		/// <summary>
		/// Prints one page and sets e.HasMorePages while links are left.
		/// </summary>
		public void Print(object sender, PrintPageEventArgs e)
		{
			if (e == null || e.Graphics == null || currentLinksView == null)
			{
				return;
			}

			Graphics graphics = e.Graphics;
			Font printFont = new Font(fontName, fontSize);
			Font headingFont = new Font(fontName, fontSize, FontStyle.Bold);
			float lineHeight = printFont.GetHeight(graphics) + 3;
			float left = e.MarginBounds.Left;
			float y = e.MarginBounds.Top;
			float bottom = e.MarginBounds.Bottom;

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

			// the link panels in the order they are shown
			System.Collections.ArrayList panels = new System.Collections.ArrayList();
			foreach (Control control in currentLinksView.Controls)
			{
				if (control is Panel && !string.IsNullOrEmpty(control.Text))
				{
					panels.Add(control);
				}
			}
			panels.Sort(new PanelOrder());

			while (nextRow < panels.Count && y + lineHeight <= bottom)
			{
				PrintFunctions.DrawString(graphics, ((Control)panels[nextRow]).Text, printFont, Brushes.Black, left, y);
				y += lineHeight;
				nextRow++;
			}

			e.HasMorePages = (nextRow < panels.Count);
			currentPage++;

			printFont.Dispose();
			headingFont.Dispose();
		}

		/// <summary>
		/// Orders panels top to bottom, then left to right.
		/// </summary>
		private class PanelOrder : System.Collections.IComparer
		{
			public int Compare(object x, object y)
			{
				Control a = (Control)x;
				Control b = (Control)y;
				int result = a.Top.CompareTo(b.Top);
				if (result == 0)
				{
					result = a.Left.CompareTo(b.Left);
				}
				return result;
			}
		}
	}
}
