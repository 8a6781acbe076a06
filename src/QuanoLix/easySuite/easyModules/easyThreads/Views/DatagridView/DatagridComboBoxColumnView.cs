using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Collections;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView
{
    /// <summary>
    /// Grid column that edits a lookup value through a hosted drop-down list and paints the display
    /// text for the stored value.
    /// </summary>
    public class DatagridComboBoxColumnView : DataGridColumnStyle
    {
        #region Variables ############################################################################################

        #region Controller
        public IDatagridController datagridController;
        #endregion

        /// <summary>
        /// Source and row of the latest Edit, kept so the lost-focus handler can write the value
        /// back after the grid has moved on.
        /// </summary>
        private CurrencyManager	m_Source	= null;
        private int			m_RowNum		= -1;

        public ComboBox		_comboBox;
        private DataTable	_dataTable;
        private string		_displayMember;
        private string		_valueMember;
        private int			_xMargin	= 2;
        private int			_yMargin	= 1;
        private Brush		_backBrush;
        private Brush       _foreBrush;
        private Font		_font;

        private IDatagridView currentDatagridView;

        private string		_oldValue = "";
        private bool		_inEdit = false;
        #endregion Variables #########################################################################################

        #region Constructors #########################################################################################
        public DatagridComboBoxColumnView(
			string colName, 
			DataTable dataSource, 
			string displayMember, 
			string valueMember, 
			IDatagridView dataGrid)
            : base()
        {

            // Create ComboBox
            _comboBox = new ComboBox();
            _comboBox.Name = colName;
            _comboBox.SelectedIndexChanged += new System.EventHandler(this._comboBox_SelectedIndexChanged);
            _comboBox.LostFocus += new System.EventHandler(this._comboBox_LostFocus);
            _comboBox.Visible = false;
            _comboBox.DataSource = dataSource;
            _dataTable = dataSource;
            _comboBox.DisplayMember = displayMember;
            _displayMember = displayMember;
            _valueMember = valueMember;
            _comboBox.ValueMember = valueMember;
            _comboBox.DropDownStyle = ComboBoxStyle.DropDownList;

            // get the max width of the ComboBox.DisplayMember string fields
            // and set the ComboBox.DropDownWidth to accomodate the widest 
            // string
            Graphics gr = dataGrid.CreateGraphics();
            float maxPixelWidth = 0;
            SizeF currentSizeF = new SizeF(0, 0);
            foreach (DataRow row in dataSource.Rows)
            {
                currentSizeF = gr.MeasureString(row[displayMember].ToString(), dataGrid.Font);
                if (currentSizeF.Width > maxPixelWidth)
                    maxPixelWidth = currentSizeF.Width;
            }
            gr.Dispose();

            if (maxPixelWidth != 0)
            {
                _comboBox.DropDownWidth = (int)Math.Ceiling((double) maxPixelWidth);
            }
            Width = _comboBox.DropDownWidth + 25;

            MappingName = colName;
            HeaderText = colName;

            // The combo box must be a child of the grid so its bounds set in Edit are grid
            // coordinates.
            dataGrid.Controls.Add(_comboBox);

            currentDatagridView = dataGrid;

            if (currentDatagridView != null)
            {
                if (currentDatagridView.datagridController != null)
                {
                    _comboBox.Font = currentDatagridView.datagridController.GetEditableFont();
                    _comboBox.ForeColor = currentDatagridView.datagridController.GetEditableFontColor();
                }
            }

            // Any controller assigned before this line is replaced by a new combo box column
            // controller.
            datagridController = new DatagridComboBoxColumnController();
        }
        #endregion Constructors ######################################################################################

        #region Data/Grid/GDI+ stuff.. ###############################################################################
        /// <summary>
        /// Abort the current edit procedure
        /// </summary>
        /// <param name="rowNum">
        /// Number of the row to abort edit procedure for
        /// </param>
        protected override void Abort(int rowNum)
        {
            _inEdit = false;
            _comboBox.Hide();
        }

        /// <summary>
        /// End the current edit Process.  Write the changes back to the data source.
        /// </summary>
        /// <param name="dataSource">Link back to caller</param>
        /// <param name="rowNum">Extraction point</param>
        /// <returns>
        /// Indicates whether value was actually committed to the data source.  
        /// Returns false if the value could not be committed for whatever reason.  
        /// </returns>
        protected override bool Commit(CurrencyManager dataSource, int rowNum)
        {
            if (!_inEdit)
                return true;
            try
            {
                Object value = _comboBox.SelectedValue;
                // Selecting the null text entry stores DBNull rather than that text.
                if (NullText.Equals(value))
                    value = Convert.DBNull;
                // The value is only written when the currency manager is still on the edited row,
                // so a commit after the position has moved is dropped silently. A failure inside
                // the write is reported as a failed commit.
                if (dataSource.Position == rowNum)
                {
                    try
                    {
                        SetColumnValueAtRow(dataSource, rowNum, value);
                    }
                    catch (System.Exception exception)
                    {
                        string message = exception.Message;
                        string stack = exception.StackTrace;
                        return false;
                    }
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                _inEdit = false;
                _comboBox.Hide();
            }
            return true;
        }

        /// <summary>
        /// Prepare column for editing
        /// </summary>
        /// <param name="source">
        /// Currency manager of the column being edited
        /// </param>
        /// <param name="rownum">
        /// Row number of the cell to be edited
        /// </param>
        /// <param name="bounds">
        /// Displayable surface of the cell
        /// </param>
        /// <param name="readOnly">
        /// Indicates read ability of the cell
        /// </param>
        /// <param name="instantText">"
        /// Initial value to apply to the editable area of the cell
        /// </param>
        /// <param name="cellIsVisible">
        /// Indicates whether the cell is visible on the grid. If a cell is not 
        /// visible, it will not be edited.
        /// </param>
        protected override void Edit(
            CurrencyManager source,
            int rowNum,
            Rectangle bounds,
            bool readOnly,
            string instantText,
            bool cellIsVisible)
        {
            try
            {
                m_Source = source;
                m_RowNum = rowNum;

                // The text is cleared before the visibility check, so an invisible cell still
                // resets the combo box and records an empty old value.
                _comboBox.Text = "";
                Rectangle rect = bounds;
                _oldValue = _comboBox.Text;

                if (!cellIsVisible)
                    return;
                // The editor is shrunk by the margins: for a 100 by 20 cell at (10, 40) it sits at
                // (12, 41), 96 by 19.
                bounds.Offset(_xMargin, _yMargin);
                bounds.Width -= _xMargin * 2;
                bounds.Height -= _yMargin;
                _comboBox.Bounds = bounds;
                _comboBox.Visible = true;
                string sText;
                bool isNumber;
                int selectedIndex;
                try
                {
                    //try and set the ComboBox.SelectedValue assuming the
                    //    value to be an int
                    sText = "";
                    isNumber = false;
                    if (datagridController != null)
                    {
                        sText = datagridController.GetText(GetColumnValueAtRow(source, rowNum), NullText);
                        isNumber = datagridController.IsNumber(sText);
                        // Numeric stored values are matched by SelectedValue; other text is turned
                        // into an index by the controller. If either throws, the raw text is tried
                        // as the selected item, and a failure there is swallowed so the edit still
                        // opens.
                        if (isNumber)
                        {
                            _comboBox.SelectedValue = datagridController.GetText(GetColumnValueAtRow(source, rowNum), NullText);
                        }
                        else
                        {
                             selectedIndex = datagridController.GetSelectedIndex(_comboBox, sText);
                             _comboBox.SelectedIndex = selectedIndex;
                        }
                    }
                }
                catch (System.Exception)
                {
                    try
                    {
                        if (datagridController != null)
                        {
                            _comboBox.SelectedItem = datagridController.GetText(GetColumnValueAtRow(source, rowNum), NullText);
                        }
                    }
                    catch (System.Exception innerException)
                    {
                        string message = innerException.Message;
                        string stack = innerException.StackTrace;
                    }
                }
                // Typed text that is numeric overrides the stored value. The caret is then put at
                // the end so typing does not replace the selection.
                if (instantText != null)
                {
                    isNumber = false;
                    if (datagridController != null)
                    {
                        isNumber = datagridController.IsNumber(instantText);
                    }
                    if (isNumber)
                    {
                        _comboBox.SelectedValue = instantText;
                    }
                    int len = _comboBox.Text.Length;
                    _comboBox.Select(len, 0);
                }
                else
                {
                    _comboBox.SelectAll();
                }
                _inEdit = true;
            }
            catch (System.Exception exception)
            {
                errorLogger.LogError(
                    MODULENAME,
                    "Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)",
                    exception.Message, exception.StackTrace, exception);
            }
        }

        private void _comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            DataRow currentDataRow;
            string currentChildIDFieldName;
            // Only real selections are written; the null text and empty values, including the
            // clearing in Edit, are skipped.
            if (   System.Convert.ToString(_comboBox.SelectedValue) != NullText
                && System.Convert.ToString(_comboBox.SelectedValue) != "")
            {
                if (currentDatagridView != null)
                {
                    // The value goes into the view's child id field on its current data row, not
                    // into this column's own mapping.
                    if (currentDatagridView.CurrentChildIDFieldName != null)
                    {
                        currentDataRow = currentDatagridView.CurrentDataRow;
                        currentChildIDFieldName = currentDatagridView.CurrentChildIDFieldName;
                        if (_comboBox.SelectedValue == null)
                        {
                            currentDataRow[currentChildIDFieldName] = 0;
                        }
                        else
                        {
                            try
                            {
                                currentDataRow[currentChildIDFieldName] = _comboBox.SelectedValue.ToString();
                            }
                            catch
                            {
                                // The retry repeats the same assignment once; a second failure is
                                // logged and the grid is scrolled back to the row.
                                try
                                {
                                    currentDataRow[currentChildIDFieldName] = _comboBox.SelectedValue.ToString();
                                }
                                catch (System.Exception exception)
                                {
                                    errorLogger.LogError(
                                        MODULENAME,
                                        "_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)",
                                        exception.Message, exception.StackTrace, exception);
                                }
                                currentDatagridView.ScrollToRow(currentDatagridView.CurrentRowIndex);
                            }
                        }
                    }
                    currentDatagridView.IsDirty = true;
                }
            }
        }

        private void _comboBox_LostFocus(object sender, System.EventArgs e)
        {
            Object value = _comboBox.SelectedValue;
            if (NullText.Equals(value))
                value = Convert.DBNull;
            // If Edit has never run, m_Source is null and this throws.
            if (m_Source.Position == m_RowNum)
            {
                try
                {
                    SetColumnValueAtRow(m_Source, m_RowNum, value);
                }
                catch (System.Exception exception)
                {
                    string message = exception.Message;
                    string stack = exception.StackTrace;
                }
            }
            _comboBox.Hide();
        }

        /// <summary>
        /// Gets the height of the editable area of the cell
        /// </summary>
        /// <returns>
        /// Minimum value of the combo box edit control
        /// </returns> 
        protected override int GetMinimumHeight()
        {
            // The cell must be tall enough to show the combo box plus the top margin.
            return _comboBox.PreferredHeight + _yMargin;
        }

        /// <summary>
        /// Conmutes the preferred height of the cell's content
        /// </summary>
        /// <param name="g">
        /// Graphics with which the preferred size is measured
        /// </param>
        /// <param name="val">
        /// Textual contents of the cell
        /// </param>
        /// <returns>
        /// Preferred height for the cell 
        /// </returns>
        protected override int GetPreferredHeight(Graphics g, object val)
        {
            return FontHeight + _yMargin;
        }

        /// <summary>
        /// Mesures the preferred size of the hosted combo box
        /// </summary>
        /// <param name="g">
        /// Graphics with which the preferred size is measured
        /// </param>
        /// <param name="val">
        /// Textual contents of the cell
        /// </param>
        /// <returns>
        /// Preferred size for the cell
        /// </returns>
        protected override Size GetPreferredSize(Graphics g, object val)
        {
            Size size = new Size(0, 0);
            if (datagridController != null)
            {
                if (DataGridTableStyle != null)
                {
                    if (DataGridTableStyle.DataGrid != null)
                    {
                        size = Size.Ceiling(g.MeasureString(datagridController.GetText(val, NullText), DataGridTableStyle.DataGrid.Font));
                        size.Width += _xMargin * 2;
                        size.Height += _yMargin;
                    }
                }
            }
            return size;
        }

        /// <summary>
        /// Paint the cell asks the current value to get the associated text
        /// using the bounds provided by the control
        /// </summary>
        /// <param name="g">
        /// Graphics with which the preferred size is measured
        /// </param>
        /// <param name="bounds">
        /// Rectangle to paint the cell content in
        /// </param>
        /// <param name="source">
        /// Currency Manager of the cell which is being painted
        /// </param>
        /// <param name="rowNum">
        /// Row number of the cell being painted
        /// </param>
        protected override void Paint(
            Graphics g,
            Rectangle bounds,
            CurrencyManager source,
            int rowNum)
        {
            Paint(g, bounds, source, rowNum, false);
        }

        /// <summary>
        /// Same a above for RightToLeft property
        /// </summary>
        /// <param name="g">
        /// Graphics with which the preferred size is measured
        /// </param>
        /// <param name="bounds">
        /// Rectangle to paint the cell content in
        /// </param>
        /// <param name="source">
        /// Currency Manager of the cell which is being painted
        /// </param>
        /// <param name="rowNum">
        /// Row number of the cell being painted
        /// </param>
        /// <param name="alignToRight">
        /// Indicates if text should be right aligned
        /// </param>
        protected override void Paint(
            Graphics g,
            Rectangle bounds,
            CurrencyManager source,
            int rowNum,
            bool alignToRight)
        {
            string text = "";
            if (datagridController != null)
            {
                // The stored value is turned back into display text by a linear search of the
                // lookup table for the first row whose value matches. If none matches, the raw
                // value text is painted.
                text = datagridController.GetText(GetColumnValueAtRow(source, rowNum), NullText);
            }
            IEnumerator myEnumerator4 = _dataTable.Rows.GetEnumerator();
            try
            {
                while (myEnumerator4.MoveNext())
                {
                    DataRow dr = (DataRow)myEnumerator4.Current;
                    if (dr[_valueMember].ToString() == text)
                    {
                        text = dr[_displayMember].ToString();
                        break;
                    }
                }
            }
            finally
            {
                IDisposable disposable1 = myEnumerator4 as IDisposable;
                if (disposable1 != null)
                    disposable1.Dispose();
            }
            int currentColumnIndex = 0;
            if (currentDatagridView != null)
            {
                currentColumnIndex = currentDatagridView.GetCurrentColumnIndex();
                // Brushes are cached in fields, so text is drawn with whatever foreground brush
                // the view last returned.
                _backBrush = currentDatagridView.getBackBrush(this.MappingName, rowNum);
                _foreBrush = currentDatagridView.getForeBrush(this.MappingName, rowNum);
            }
            PaintCell(g, bounds, source, rowNum);
            PaintText(g, bounds, text, alignToRight);
        }

        /// <summary>
        /// Paints the Combo Box parent cell, sets the backcolor for a selected
        /// cell accordingly..
        /// </summary>
        /// <param name="g">
        /// Graphics with which the preferred size is measured
        /// </param>
        /// <param name="bounds">
        /// Rectangle to paint the cell content in
        /// </param>
        /// <param name="source">
        /// Currency Manager of the cell which is being painted
        /// </param>
        /// <param name="rowNum">
        /// Row number of the cell being painted
        /// </param>
        private void PaintCell(
            Graphics g,
            Rectangle bounds,
            CurrencyManager source,
            int rowNum)
        {
            int currentColumnIndex = 0;
            if (currentDatagridView != null)
            {
                currentColumnIndex = currentDatagridView.GetCurrentColumnIndex();
                _backBrush = currentDatagridView.getBackBrush(this.MappingName, rowNum);
            }
            if (_backBrush != null)
            {
                g.FillRectangle(_backBrush, bounds);
            }
        }

        /// <summary>
        /// Paints the Combo Box parent cell, sets the backcolor for a selected
        /// cell accordingly..
        /// </summary>
        /// <param name="g">
        /// Graphics with which the preferred size is measured
        /// </param>
        /// <param name="text">
        /// Text of the cell being painted
        /// </param>
        /// <param name="alignToRight">
        /// Indicates if text should be right aligned
        /// </param>
        /// <param name="bounds">
        /// Rectangle to paint the cell content in
        /// </param>
        private void PaintText(
            Graphics g,
            Rectangle bounds,
            string text,
            bool alignToRight)
        {
            Rectangle rect = bounds;
            StringFormat format1 = new StringFormat();
            if (alignToRight)
            {
                // This flag is combined with NoWrap a few lines down.
                format1.FormatFlags = StringFormatFlags.DirectionRightToLeft;
            }
            if (currentDatagridView != null)
            {
                if (currentDatagridView.datagridController != null)
                {
                    format1.Alignment = currentDatagridView.datagridController.GetStringAlignment(this.MappingName);
                }
            }
            format1.FormatFlags |= StringFormatFlags.NoWrap;
            // The text is drawn into the rectangle shrunk by the top margin.
            rect.Offset(0, _yMargin);
            rect.Height -= _yMargin;

            if (currentDatagridView != null)
            {
                if (currentDatagridView.datagridController != null)
                {
                    _font = currentDatagridView.datagridController.GetEditableFont();
                }
            }

            g.DrawString(text, _font, _foreBrush, (RectangleF)rect, format1);

            format1.Dispose();
        }
        #endregion
        public ErrorLogger errorLogger = new ErrorLogger();
        private const string MODULENAME = "DatagridComboBoxColumnView.cs";
    }
}
