/*
 * Makes a boolean grid column that paints each cell as a checked or unchecked image and turns a
 * click on that image into an update of the underlying row. The grid calls Edit when a cell is
 * entered; Edit hit-tests the mouse against the 14x14 image area and, on a hit, runs the change
 * handler directly for the recorded row. The handler picks a controller update from the column's
 * mapping name, then marks the grid dirty and refreshes it, so Paint redraws from the updated row.
 * A hidden CheckBox carries the state that some branches pass to the controller.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView
{
	public class DatagridCheckBoxColumnView:System.Windows.Forms.DataGridBoolColumn
    {
        /// <summary>
        /// Stays empty when no module configuration is given, so the checkbox images are then
        /// loaded by bare file name, relative to the process's current directory.
        /// </summary>
        private string imageDirectory = "";


        
        #region Variables ############################################################################################

        #region Controller
        /// <summary>
        /// Public, but the constructor always replaces it with a DatagridCheckBoxColumnController
        /// for this column's mapping and header names.
        /// </summary>
        public IDatagridController datagridController;
        #endregion

        /// <summary>
        /// Never shown; it is added to the grid's Controls so the grid owns it, and its Checked
        /// value is what the IsIncluded and IsVariegated branches hand to the controller.
        /// </summary>
        private CheckBox _checkBox;
		private IDatagridView currentDatagridView;
        #endregion

        #region Constructors ############################################################################################
        public DatagridCheckBoxColumnView(string mappingName, string colName, IDatagridView datagridView, easyModule currentmodule)
		{
            if (currentmodule != null)
            {
                if (currentmodule.systemConfig_System != null)
                {
                    // Images are looked up in an "images/" folder under the program directory, so
                    // Directory_Program must end with a separator.
                    imageDirectory = currentmodule.systemConfig_System.Directory_Program + "images/";
                }
            }
            currentDatagridView = datagridView;
			_checkBox = new CheckBox();
			_checkBox.CheckedChanged += new System.EventHandler(_checkBox_CheckedChanged);
			_checkBox.Name = colName;
			_checkBox.Visible = false;

            if (currentDatagridView != null)
            {
                if (currentDatagridView.datagridController != null)
                {
                    // The hidden checkbox takes the grid's editable font and color only when the
                    // grid already has a controller at construction time.
                    _checkBox.Font = currentDatagridView.datagridController.GetEditableFont();
                    _checkBox.ForeColor = currentDatagridView.datagridController.GetEditableFontColor();
                }
            }
            // True and false map to the column's boolean values, and null is not allowed as a
            // third state.
            this.AllowNull = false;
			this.TrueValue = true;
			this.FalseValue = false;
			this.Alignment = HorizontalAlignment.Center;
			this.MappingName = mappingName;
			this.HeaderText = colName;
			this.ReadOnly = false;

			// Uses currentDatagridView without the null check made above, so a null grid view
			// fails here.
			currentDatagridView.Controls.Add(_checkBox);

            datagridController = new DatagridCheckBoxColumnController(mappingName, colName);
        }
        #endregion

        #region Data/Grid/GDI+ stuff.. ##############################################################################

        protected override void Abort(int rowNum)
		{
			// Nothing was written to the data source during the edit, so aborting only clears the
			// edit flag and hides the control.
			_inEdit = false;
			_checkBox.Hide();
		}

		protected override bool Commit(CurrencyManager dataSource, int rowNum)
		{
			// Commit writes nothing back because the handler has already updated the row through
			// the controller, so it always returns true.
			if (!_inEdit)
				return true;
			_inEdit = false;
			return true;
		}

		protected override void Edit(
			CurrencyManager source, 
			int rownum, 
			Rectangle bounds, 
			bool readOnly, 
			string instantText, 
			bool cellIsVisible)
		{
            try
            {
                // Hidden cells are never edited, so a click on an off-screen row does nothing.
                if (!cellIsVisible)
                    return;
                Point position = new Point(0, 0);
                if (currentDatagridView != null)
                {
                    position = currentDatagridView.getMousePositionPoint();
                }

                // This is the same 14x14 box that PaintCell draws the image into, and the two must
                // stay in step. For a cell at X=100 with Width=60, the box starts at 100+30-7=123
                // and covers X 123 to 137.
                bounds = new Rectangle(
                    bounds.X + bounds.Width/2 - 7,
                    bounds.Y + 2,
                    14,
                    14);
                // Recorded before the hit test so the handler indexes CurrentDataView with this
                // row even when a later click misses.
                currentRowNumber = rownum;
                // Strict comparisons mean a click exactly on the image's border counts as a miss,
                // and only a hit toggles anything.
                if (   position.X > bounds.X 
                    && position.X < bounds.X + bounds.Width
                    && position.Y > bounds.Y
                    && position.Y < bounds.Y + bounds.Height)
                {
                    // The handler is called directly rather than through Checked, so the hidden
                    // checkbox's own state is not changed here.
                    _checkBox_CheckedChanged(new object(), new EventArgs());
                    _inEdit = true;
                }
            }
            catch (Exception exception)
            {
                errorLogger.LogError(
                    MODULENAME,
                    "Edit(CurrencyManager source, int rownum, Rectangle bounds, " +
                    "bool readOnly, string instantText, bool cellIsVisible)",
                    exception.Message, exception.StackTrace, exception);
            }
		}
        #endregion

        private void _checkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            // The wait cursor is reset near the end, but only inside the grid-view branch.
            if (datagridController != null)
            {
                datagridController.SetCursor(Cursors.WaitCursor);
            }
            easyThreadsSystemUserDAO_Handler daoController = new easyThreadsSystemUserDAO_Handler();

            DataRowView currentRow = null;
            if (currentDatagridView != null)
            {
                if (currentDatagridView.CurrentDataView != null)
                {
                    currentRow = currentDatagridView.CurrentDataView[currentRowNumber];
                }

                DataRow currentDataRow = currentDatagridView.CurrentDataRow;

                // Branches are matched by a case-insensitive substring of the mapping name, and
                // the first match wins, so the order of these checks matters when one column name
                // contains another.
                if (this.MappingName.ToUpper().IndexOf(
                    currentDatagridView.COLUMNNAME_ISININVENTORY.ToUpper()) > -1)
                {
                    setStatusBar("Updating Inventory ...");

                    if (datagridController != null)
                    {
                        datagridController.SetData_IsInInventory(
							currentDataRow, 
							currentDatagridView.CurrentChartTypeID,
                            currentDatagridView.currentModule, 
                            currentDatagridView.COLUMNNAME_ISININVENTORY, 
							currentDatagridView.COLUMNNAME_BRANDID,
							currentDatagridView.COLUMNNAME_THREADID, 
							currentDatagridView.COLUMNNAME_MATCHBRANDID,
							currentDatagridView.COLUMNNAME_MATCHTHREADID);
                    }

                    setStatusBar("");
                }
                else if (this.MappingName.ToUpper().IndexOf(
                    currentDatagridView.COLUMNNAME_ISINCLUDED.ToUpper()) > -1)
                {
                    setStatusBar("Updating Brands ...");
                    // If the row's stored value differs from the checkbox, the checkbox is flipped
                    // to equal it. The handler is detached during the flip so setting Checked does
                    // not run this method again.
                    if (Convert.ToBoolean(
                        currentDataRow[currentDatagridView.COLUMNNAME_ISINCLUDED].ToString()) != this._checkBox.Checked)
                    {
                        this._checkBox.CheckedChanged -= new System.EventHandler(_checkBox_CheckedChanged);
                        this._checkBox.Checked = !this._checkBox.Checked;
                        this._checkBox.CheckedChanged += new System.EventHandler(_checkBox_CheckedChanged);
                    }

                    datagridController.SetData_IsIncluded(
                        currentDataRow, 
                        currentDatagridView.COLUMNNAME_ISINCLUDED, 
                        currentDatagridView.COLUMNNAME_BRANDID, 
                        this._checkBox.Checked);

                    setStatusBar("");
                }
                else if (this.MappingName.ToUpper().IndexOf(
                    currentDatagridView.COLUMNNAME_THREADISVARIEGATED.ToUpper()) > -1)
                {
                    setStatusBar("Updating Is Variegated ...");
                    // Brings the checkbox in line with the row's stored value before it is passed
                    // to SetData_IsVariegated.
                    if (Convert.ToBoolean(
                        currentDataRow[currentDatagridView.COLUMNNAME_THREADISVARIEGATED].ToString()) != this._checkBox.Checked)
                    {
                        this._checkBox.Checked = !this._checkBox.Checked;
                    }

                    if (datagridController != null)
                    {
                        datagridController.SetData_IsVariegated(
                            currentDataRow,
                            currentDatagridView.COLUMNNAME_THREADISVARIEGATED,
							currentDatagridView.COLUMNNAME_THREADID,
                            currentDatagridView.COLUMNNAME_THREADCOLORFAMILYID,
                            currentDatagridView.COLUMNNAME_THREADRED, 
                            currentDatagridView.COLUMNNAME_THREADGREEN, 
                            currentDatagridView.COLUMNNAME_THREADBLUE,
                            this._checkBox.Checked);
                    }
                    // After the thread's variegated flag changes, the module form is re-activated
                    // with the same sender and args this handler received.
                    if (currentDatagridView.currentModule != null)
                    {
                        currentDatagridView.currentModule.Form_Activate(sender, e);
                    }

                    setStatusBar("");
                }
                else if (this.MappingName.ToUpper().IndexOf(
                    currentDatagridView.COLUMNNAME_ISDELETED.ToUpper()) > -1)
                {
                    // The checkbox state only picks the status message; SetData_IsDeleted gets the
                    // row and column name, not the checkbox value.
                    if (this._checkBox.Checked)
                    {
                        setStatusBar("Deleting ...");
                    }
                    else
                    {
                        setStatusBar("Undeleting ...");
                    }

                    if (datagridController != null)
                    {
                        datagridController.SetData_IsDeleted(
                            currentDataRow,
                            currentDatagridView.COLUMNNAME_ISDELETED);
                    }
                    setStatusBar("");
                }

                // Runs for every column, including one that matches no branch, so the grid is
                // always marked dirty and repainted after a click.
                currentDatagridView.IsDirty = true;
                currentDatagridView.Refresh();

                daoController = null;

                if (datagridController != null)
                {
                    datagridController.SetCursor(Cursors.Default);
                }
            }
        }

        protected override void Paint(
			Graphics graphics, 
			Rectangle bounds, 
			CurrencyManager currentSource, 
			int rowNum)
		{
			// All three Paint overloads go to PaintCell, so alignment and the brushes passed in by
			// the grid are ignored.
			PaintCell(graphics, bounds, currentSource, rowNum);
		}

		protected override void Paint(
			Graphics graphics, 
			Rectangle bounds, 
			CurrencyManager currentSource, 
			int rowNum, 
			bool alignToRight)
		{
			PaintCell(graphics, bounds, currentSource, rowNum);
		}

		protected override void Paint(
			Graphics graphics, 
			Rectangle bounds, 
			CurrencyManager currentSource, 
			int rowNum, 
			Brush backBrush, 
			Brush foreBrush, 
			bool alignToRight)
		{
			PaintCell(graphics, bounds, currentSource, rowNum);
		}

		private void PaintCell(
			Graphics Graphics, 
			Rectangle Bounds, 
			CurrencyManager Source, 
			int RowNum)
        {
            bool isChecked = false;
            DataRowView currentDataRowView;
            int currentColumnIndex = currentDatagridView.GetCurrentColumnIndex();
            Brush currentBackBrush = Brushes.White;
            if (currentDatagridView != null)
            {
                // The cell background comes from the view for this column and row, which lets the
                // view color rows independently of the grid's own brushes.
                currentBackBrush = currentDatagridView.getBackBrush(this.MappingName, RowNum);
            }

            Brush whiteBrush = new SolidBrush(System.Drawing.Color.FromArgb(255, 255, 255));
            if (currentBackBrush != null && currentBackBrush != whiteBrush)
            {
                Graphics.FillRectangle(currentBackBrush, Bounds);
            }
            whiteBrush.Dispose();

            if (currentDatagridView != null)
            {
                // Rows past the end of the view, and empty values, paint as unchecked.
                if (currentDatagridView.CurrentDataView.Count > RowNum)
                {
                    currentDataRowView = currentDatagridView.CurrentDataView[RowNum];
                    if (currentDataRowView[this.MappingName].ToString() == "")
                    {
                        isChecked = false;
                    }
                    else
                    {
                        CommonConvertFunctions convertController = new CommonConvertFunctions();
                        // A non-empty value is parsed with ConvertStringToBoolean, so stored text
                        // as well as boolean values can drive the image.
                        isChecked = convertController.ConvertStringToBoolean(currentDataRowView[this.MappingName].ToString());
                        convertController = null;
                    }
                }
            }

            Image checkImage = null;

            if (isChecked)
            {
                // The image file is loaded on every paint and disposed right after drawing, so no
                // file handle is kept between paints.
                checkImage = Image.FromFile(
                    imageDirectory + "Checkbox_Checked.jpg");
            }
            else
            {
                checkImage = Image.FromFile(
                    imageDirectory + "Checkbox_Unchecked.jpg");
            }

            // Must match the hit box in Edit; for a cell at Y=40 the image is drawn from Y=42 to
            // 56.
            Rectangle checkBoxImageBounds = new Rectangle(
                Bounds.X + Bounds.Width / 2 - 7,
                Bounds.Y + 2,
                14,
                14);

            Graphics.DrawImage(checkImage, checkBoxImageBounds);
            checkImage.Dispose();
        }

        #region Status Bar ##########################################################

        /// <summary>
        /// Changes the cursor of the MDI parent form, not the grid, and does nothing without a
        /// parent.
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

        /// <summary>
        /// Sets tye status bar to message; if no there is no form or status
        /// bar, nothing gets on the status bar.
        /// </summary>
        /// <param name="message">Status bar message</param>
        private void setStatusBar(
            string message)
        {
            if (currentDatagridView != null)
            {
                if (currentDatagridView.mdiParent != null)
                {
                    // The MDI parent is checked, but the status bar used is the view's own
                    // suiteStatusBar.
                    currentDatagridView.suiteStatusBar.UpdateCurrentProcessPanel(message);
                }
            }
        }
        #endregion
		/// <summary>
		/// Set by Edit only when a click lands on the image, and cleared by Commit and Abort.
		/// </summary>
		private bool _inEdit = false;
		/// <summary>
		/// Row index shared between Edit, which sets it, and the change handler, which reads the
		/// data view at it.
		/// </summary>
		private int currentRowNumber = 0;

        public ErrorLogger errorLogger = new ErrorLogger();
        /// <summary>
        /// Passed as the source name with each error that errorLogger records from this column.
        /// </summary>
        private const string MODULENAME = "DatagridCheckBoxColumnView.cs";
    }
}
