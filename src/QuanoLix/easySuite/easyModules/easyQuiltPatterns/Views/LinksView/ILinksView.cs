using System;
using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.LinksView
{
    /// <summary>
    /// Base of a chart's links view: the panel that shows a chart's items as linked pictures
    /// instead of grid rows. It holds the view's table, current item and dirty state; the members
    /// that depend on what a view shows do nothing here and are overridden by each links view.
    /// The module's charts show their items in grids, so none of them holds a links view yet.
    /// </summary>
    public class ILinksView : System.Windows.Forms.Panel
    {
        private const string MODULENAME = "ILinksView.cs";

        public DataTable dataTable;
        public DataRow currentDataRow;
        public int currentDragID = 0;

        private int currentID = 0;
        private bool isDirty = false;

        public int CurrentID
        {
            get { return currentID; }
            set { currentID = value; }
        }

        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        public ILinksView()
        {
        }

        public virtual void ApplyFilter(int id)
        {
        }

        public virtual void Reload()
        {
        }

        public virtual void SetCurrentDataRow()
        {
        }

        public virtual void SetStatusBar()
        {
        }

        public virtual void OpenAddEditItem(string modeName)
        {
        }

        public virtual void Delete()
        {
        }

        public virtual bool Save()
        {
            return true;
        }

        /// <summary>
        /// Fills the space left under the info panel.
        /// </summary>
        public virtual void resizeLinksView(int containerWidth, int containerHeight, int top)
        {
            this.Top = top;
            this.Left = 0;
            this.Width = containerWidth;
            this.Height = Math.Max(containerHeight - top, 0);
        }

        public virtual void Print(object sender, PrintPageEventArgs e, PageSetupDialog pageSetupDialog, PrintPreviewDialog printPreviewDialog, PrintDialog printDialog, PrinterSettings printerSettings)
        {
        }
    }
}
