/*
 * Prints the chart by passing each PrintPage event to the grid and then to the links view, along
 * with the dialogs and printer settings held in the fields below.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.Drawing.Printing;

using QuanoLix.easySuite.easyModules;

#endregion


namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.ChartView
{
	public partial class IChartView
	{
		public PageSetupDialog pageSetupDialog;
		public PrintPreviewDialog printPreviewDialog ;
		public PrintDialog printDialog ;
		public PrintDocument printDocument = new PrintDocument();
		public PrinterSettings printerSettings;
		public bool printSourceMatchHeading =false;


		public virtual void document_PrintPage(System.Object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			if(printDocument != null) {
				if (chartController != null) {
					printDocument.DocumentName = chartController.currentChartTitle;
				}
			}

			// Settings from the print dialog take priority over those of the page setup dialog;
			// when neither dialog exists, the settings from an earlier page are kept.
			if (printDialog != null) {
				printerSettings = printDialog.PrinterSettings;
			} else if (pageSetupDialog != null) {
				printerSettings = pageSetupDialog.PrinterSettings;
			}
			
			if (currentGrid != null) {
				currentGrid.Print(sender, e, pageSetupDialog, printPreviewDialog, printDialog, printerSettings,
				                  printSourceMatchHeading);
			}
			
			if (currentLinksView != null) {
				currentLinksView.Print(sender, e, pageSetupDialog, printPreviewDialog, printDialog, printerSettings);
			}
			
		}

	}
}
