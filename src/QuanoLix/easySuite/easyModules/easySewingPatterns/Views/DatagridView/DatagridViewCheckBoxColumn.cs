/*
 * A boolean grid column that draws each cell as one of two image files and toggles a row's value
 * when the user clicks inside a centered 14x14 box. Edit compares the mouse position reported by
 * the grid view with that box. On a hit it runs the same handler that the hosted checkbox's
 * CheckedChanged event uses, and sets an edit flag that Commit and Abort clear. The handler
 * changes data only when this column maps to the view's deleted-flag column, and it always marks
 * the view dirty and refreshes it. The rowNum field carries the row from Edit to the handler.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;

using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.DatagridController;

using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.DatagridView
{
    public class DatagridViewCheckBoxColumn : DataGridBoolColumn
    {
        private const string MODULENAME = "DatagridViewCheckBoxColumn.cs";
        public easyModule currentModule;

        public IDatagridController datagridController;
        private IDatagridView currentDatagridView;
        public ErrorLogger errorLogger = new ErrorLogger();

        private bool _inEdit = false;
        private int rowNum = 0;

        public DatagridViewCheckBoxColumn(string mappingName, string colName, IDatagridView dataGrid, easyModule currentmodule)
        {
            // The controller owns the checkbox control that is wired, styled with the view's
            // editable font and colour, and added to the view's controls below.
            datagridController = new DatagridControllerCheckBoxColumn(mappingName, colName);
            currentDatagridView = dataGrid;
         
            datagridController._checkBox.CheckedChanged += new EventHandler(_checkBox_CheckedChanged);
            datagridController._checkBox.Font = currentDatagridView.datagridController.GetEditableFont();
            datagridController._checkBox.ForeColor = currentDatagridView.datagridController.GetEditableFontColor();

            AllowNull = false;
            TrueValue = true;
            FalseValue = false;

            Alignment = HorizontalAlignment.Center;
            MappingName = mappingName;
            HeaderText = colName;
            ReadOnly = false;

            currentModule = currentmodule;
            currentDatagridView.Controls.Add(datagridController._checkBox);
        }

        protected override void Abort(int rowNum)
        {
            _inEdit = false;
            datagridController._checkBox.Hide();
        }

        protected override bool Commit(CurrencyManager dataSource, int rowNum)
        {
            // Commit writes nothing to the data source and returns true either way, because the
            // handler has already written any change straight into the row.
            if (!_inEdit)
                return true;
            _inEdit = false;
            return true;
        }

        protected override void Edit(CurrencyManager source, int rownum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
        {
            if (!cellIsVisible) return;

            Point mousePoint = currentDatagridView.getMousePositionPoint();
             // Same formula as in PaintCell, so the click zone matches the drawn image; for bounds
             // X=100 and Width=60 the box spans X 123 to 137, starting 2 pixels below the cell
             // top.
             Rectangle box = new Rectangle(bounds.X + bounds.Width / 2 - 7, bounds.Y + 2, 14, 14);
             rowNum = rownum;

             // The strict comparisons exclude the box edges. A click elsewhere in the cell leaves
             // the value unchanged and _inEdit false.
             if (mousePoint.X > box.X && mousePoint.X < box.X + box.Width && mousePoint.Y > box.Y && mousePoint.Y < box.Y + box.Height)
             {
                 // The handler ignores its sender and arguments, so placeholders are passed.
                 _checkBox_CheckedChanged(new object(), new EventArgs());
                 _inEdit = true;
             }
        }

        private void _checkBox_CheckedChanged(object sender, EventArgs e)
        {
            setCursor(Cursors.WaitCursor);

            easySewingPatternsSystemUserDAO_Handler dbHandler 
                                    = new easySewingPatternsSystemUserDAO_Handler();

            DataRowView dbViewRow = currentDatagridView.CurrentDataView[rowNum];
            DataRow dbRow = currentDatagridView.CurrentDataRow;

            // A case-insensitive substring test, so any mapping name that contains the
            // deleted-flag column name takes this branch.
            if (MappingName.ToUpper().IndexOf(currentDatagridView.COLUMNNAME_ISDELETED.ToUpper()) != -1)
            {
                bool isDeleted = Convert.ToBoolean(dbRow[currentDatagridView.COLUMNNAME_ISDELETED]);
                String curMessage = "Deleting ... ";
                if (isDeleted)
                    curMessage = "Undeleting ... ";
                setStatusBar(curMessage);

                // isDeleted holds the value before the toggle, so DeleteRow runs only when a row
                // moves from not deleted to deleted.
                dbRow[currentDatagridView.COLUMNNAME_ISDELETED] = !isDeleted;
                if (!isDeleted)
                    currentDatagridView.DeleteRow();
                setStatusBar("");
            }

            // Runs for every column, including those outside the deleted-flag branch.
            currentDatagridView.IsDirty = true;
            currentDatagridView.Refresh();

            dbHandler = null;
            setCursor(Cursors.Default);
        }
        /// <summary>
        /// Each Paint overload ignores brushes and alignment and draws through PaintCell.
        /// </summary>
        protected override void
                   Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum)
        {
            PaintCell(g, Bounds, Source, RowNum);
        }
        protected override void
                   Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum, bool AlignToRight)
        {
            PaintCell(g, Bounds, Source, RowNum);
        }

        protected override void
                   Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum, Brush BackBrush, Brush ForeBrush, bool AlignToRight)
        {
            PaintCell(g, Bounds, Source, RowNum);
        }

        private void PaintCell(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum)
        {
            bool isChecked = false;
   
            DataRowView dbRow;
            int currentColIndex      = currentDatagridView.GetCurrentColumnIndex();

            // The view picks the brush per column and row; a null brush leaves the background
            // unfilled.
            Brush paintBackBrush = currentDatagridView.getBackBrush(MappingName, RowNum);
            // White cells are filled too: the grid paints no background under its cells.
            if (paintBackBrush != null)
            {
                g.FillRectangle(paintBackBrush, Bounds);
            }
            // Without a module or its system config, the image file names are used with no
            // directory prefix.
            String myEasyModuleDir = "";
            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    myEasyModuleDir = currentModule.systemConfig_System.Directory_Program + "images/";
                }
            }

            dbRow = currentDatagridView.CurrentDataView[RowNum];
            // An empty cell value paints as unchecked; any other text goes through the
            // string-to-boolean conversion.
            if (dbRow[MappingName].ToString() == "") { isChecked = false; }
            else
            {
                CommonConvertFunctions commons = new CommonConvertFunctions();
                isChecked = commons.ConvertStringToBoolean(dbRow[MappingName].ToString());
                commons = null;
            }

            Image i;
            // The image is read from disk on every paint; the using block below disposes it after
            // drawing.
            if (isChecked) { i = Image.FromFile(myEasyModuleDir + "Checkbox_Checked.jpg"); }
            else { i = Image.FromFile(myEasyModuleDir + "Checkbox_Unchecked.jpg"); }

            Rectangle box = new Rectangle(Bounds.X + Bounds.Width / 2 - 7, Bounds.Y + 2, 14, 14);
            using (i)
            {
                g.DrawImage(i, box);
            }
        }

        /// <summary>
        /// Does nothing when the view or its MDI parent is missing.
        /// </summary>
        private void setCursor(Cursor cursor)
        {
            if (currentDatagridView != null)
            {
                if (currentDatagridView.mdiParent != null)
                {
                    currentDatagridView.mdiParent.Cursor = cursor;
                }
            }
        }
        private void setStatusBar(String message)
        {
            if (currentDatagridView != null)
            {
                if (currentDatagridView.mdiParent != null)
                {
                    // The update runs only when the MDI parent is present, even though the status
                    // bar is read from the view itself.
                    currentDatagridView.suiteStatusBar.UpdateCurrentProcessPanel(message);
                }
            }
        }
    }
}
