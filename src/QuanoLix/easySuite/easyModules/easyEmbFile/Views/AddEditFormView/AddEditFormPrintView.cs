using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.AddEditFormController;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.AddEditFormView
{
	/// <summary>
	/// Prints a design's form: the first page header, the header with the design's picture, the
	/// form's labels and values and the footer, through an AddEditFormPrintController kept for
	/// the whole print job.
	/// </summary>
	public class AddEditFormPrintView
	{
		private const string MODULENAME = "AddEditFormPrintView.cs";

		private IAddEditFormView currentFormView;

		public AddEditFormPrintController addEditFormPrintController;
		public easyModule currentModule;

		public AddEditFormPrintView(IAddEditFormView addEditFormView, PageSetupDialog pageSetupDialog, PrintPreviewDialog printPreviewDialog,
			PrintDialog printDialog, PrinterSettings printerSettings, string[,] pageheaderrows, string[,] pagedatalabelrows,
			string[,] pagedatavaluerows, easyModule currentmodule)
		{
			currentModule = currentmodule;
			currentFormView = addEditFormView;
			addEditFormPrintController = new AddEditFormPrintController(pageSetupDialog, printPreviewDialog, printDialog, printerSettings,
				pageheaderrows, pagedatalabelrows, pagedatavaluerows, currentModule);
		}

		/// <summary>
		/// Prints one page: its headers, the form's data and the footer.
		/// </summary>
		public void Print(object sender, PrintPageEventArgs e)
		{
			if (addEditFormPrintController != null)
			{
				addEditFormPrintController.initializePrinting(e);

				if (addEditFormPrintController.currentPage == 999)
				{
					addEditFormPrintController.SetFirstPages();
					addEditFormPrintController.currentPage = 1;
					addEditFormPrintController.startPage = 1;
				}

				addEditFormPrintController.writeFirstPageHeader(e);

				// The picture is the design's embedded image, from the form's current row.
				string embeddedImageText = "";
				if (currentFormView != null && currentFormView.currentDataRow != null)
				{
					Designs designs = new Designs();
					if (currentFormView.currentDataRow.Table.Columns.Contains(designs.FIELD_DESIGNEMBEDDEDIMAGE))
					{
						embeddedImageText = currentFormView.currentDataRow[designs.FIELD_DESIGNEMBEDDEDIMAGE].ToString();
					}
					designs = null;
				}
				addEditFormPrintController.writeHeader(embeddedImageText, e);

				addEditFormPrintController.writePageData(e);
				addEditFormPrintController.writeFooter(addEditFormPrintController.currentPage, e);
			}
		}
	}
}
