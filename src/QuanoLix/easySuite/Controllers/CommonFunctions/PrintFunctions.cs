using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.Controllers.CommonFunctions
{
    /// <summary>
    /// File > Print Preview and Print of the charts, and the text of their pages, so that under Mono the printer's
    /// page shows what the preview shows (on Windows each call does just what it names):
    /// - Mono's PrintDocument keeps the print controller it was last given (a preview's, or the print dialog's
    ///   wrapped round the one before): a Print after a preview sends no job, a preview after a Print prints again.
    ///   Preview and Print each start from the standard controller.
    /// - Mono's preview draws a landscape page on a portrait picture (cut at the right): the preview gets the paper
    ///   turned instead, of the same size.
    /// - On Mono's printer page (libgdiplus) the page counts in hundredths of an inch but its text is placed and
    ///   sized in points, 100/72 of where the preview shows it, and text drawn into a box is left out: there the text
    ///   is drawn scaled back to the page and clipped to its box by the page, its whole lines only.
    /// </summary>
    public static class PrintFunctions
    {
        // Points in a hundredth of an inch.
        private const float DisplayToPoints = 72F / 100F;

        private static bool isMono = Type.GetType("Mono.Runtime") != null;

        /// <summary>
        /// Prints the document on its printer.
        /// </summary>
        public static void Print(PrintDocument document)
        {
            if (isMono)
            {
                document.PrintController = new StandardPrintController();
            }
            document.Print();
        }

        /// <summary>
        /// Shows the preview of the dialog's document.
        /// </summary>
        public static DialogResult ShowPreview(PrintPreviewDialog printPreviewDialog)
        {
            PrintDocument document = printPreviewDialog.Document;
            PageSettings pageSettings = document.DefaultPageSettings;
            if (isMono)
            {
                document.PrintController = new StandardPrintController();
            }
            if (isMono && pageSettings.Landscape)
            {
                PageSettings turned = (PageSettings)pageSettings.Clone();
                turned.Landscape = false;
                turned.PaperSize = new PaperSize(pageSettings.PaperSize.PaperName, pageSettings.PaperSize.Height, pageSettings.PaperSize.Width);
                document.DefaultPageSettings = turned;
            }
            try
            {
                return printPreviewDialog.ShowDialog();
            }
            finally
            {
                document.DefaultPageSettings = pageSettings;
            }
        }

        public static void DrawString(Graphics graphics, string text, Font font, Brush brush, RectangleF layoutRectangle)
        {
            DrawString(graphics, text, font, brush, layoutRectangle, null);
        }

        public static void DrawString(Graphics graphics, string text, Font font, Brush brush, RectangleF layoutRectangle, StringFormat format)
        {
            if (!isMonoPrinterPage(graphics))
            {
                graphics.DrawString(text, font, brush, layoutRectangle, format);
                return;
            }
            StringFormat noClip = (format != null) ? (StringFormat)format.Clone() : new StringFormat();
            noClip.FormatFlags |= StringFormatFlags.NoClip | StringFormatFlags.LineLimit;
            GraphicsState state = graphics.Save();
            graphics.SetClip(layoutRectangle);
            graphics.ScaleTransform(DisplayToPoints, DisplayToPoints);
            graphics.DrawString(text, font, brush, layoutRectangle, noClip);
            graphics.Restore(state);
        }

        public static void DrawString(Graphics graphics, string text, Font font, Brush brush, float x, float y)
        {
            if (!isMonoPrinterPage(graphics))
            {
                graphics.DrawString(text, font, brush, x, y);
                return;
            }
            GraphicsState state = graphics.Save();
            graphics.ScaleTransform(DisplayToPoints, DisplayToPoints);
            graphics.DrawString(text, font, brush, x, y);
            graphics.Restore(state);
        }

        /// <summary>
        /// libgdiplus's printer page: a page in hundredths of an inch without visible bounds.
        /// </summary>
        private static bool isMonoPrinterPage(Graphics graphics)
        {
            return isMono && graphics.PageUnit == GraphicsUnit.Display && graphics.VisibleClipBounds.IsEmpty;
        }
    }
}
