/*
 * Draws and edits the cells of one DataGrid text column, with special drawing for colour swatches,
 * embedded images and percentages. Each constructor creates a controller and adds its text box to
 * the grid's controls, so that one box serves every row of the column. Edit loads a cell into the
 * box, places it over the cell and marks the grid dirty. Commit writes the box text back through
 * SetColumnValueAtRow and then into the grid's current DataRow, briefly lifting a read-only column
 * flag if needed. Every Paint overload goes through PaintCell, which picks text, swatch or image
 * drawing by substrings of MappingName and refills the shared brush and font fields on each call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Data;

using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.DatagridController;
using QuanoLix.easySuite.Controllers.Logger;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.DatagridView
{
    public class ColumnStyleView : DataGridTextBoxColumn
    {
        private const string MODULENAME = "ColumnStyle.cs";
        /// <summary>
        /// Commit and Edit use this logger to record the exceptions they catch, with MODULENAME and
        /// the method signature as context.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();

        #region Objects

        /// <summary>
        /// Each constructor sets this to a new ColumnStyleController, and its _textBox is the
        /// single editing control shared by all rows of this column.
        /// </summary>
        public IDatagridController datagridController;

        #endregion

        #region Control Variables
        /// <summary>
        /// Edit sets this only when the column is writable and the cell is visible. Commit writes
        /// nothing while it is false.
        /// </summary>
        bool _inEdit = false;
        /// <summary>
        /// Holds the text-box text from just before Edit reloads the box with the new cell's value.
        /// </summary>
        string _oldValue = "";
        /// <summary>
        /// Once set, this stays true for the life of the column instance. Repainting therefore
        /// shows the invalid-image message at most once per column, however many bad cells are
        /// drawn.
        /// </summary>
        bool _invalidImageReported = false;
        #endregion


        /// <summary>
        /// The grid passed to the constructor. Commit, Edit, SetTextCell and setAlignment read it
        /// without a null check, so it must be set before editing or painting.
        /// </summary>
        private IDatagridView currentDatagridView;
        /// <summary>
        /// Edit records the source and row here so _textBox_LostFocus can write back without
        /// receiving them as arguments.
        /// </summary>
        private CurrencyManager m_Source;
        private int m_RowNum;
        

        #region Brushes

        /// <summary>
        /// PaintCell resets these two brushes to black on every call. Text cells then take the
        /// grid's brushes, and swatch cells take a SolidBrush of the last parsed colour.
        /// </summary>
        private Brush _backBrush = null;
        private Brush _foreBrush = null;

        /// <summary>
        /// These arrays are non-null only after SetSwatchCell has parsed more than one colour. They
        /// then hold one brush per stripe, and PaintCell draws no text over the stripes.
        /// </summary>
        private Brush[] _backBrush1 = null;
        private Brush[] _foreBrush1 = null;

        #endregion

        #region Fonts

        /// <summary>
        /// Reassigned during painting to the grid's editable or uneditable font. PaintCell restores
        /// it from _defaultFont before each cell.
        /// </summary>
        private Font _font = new Font(FontFamily.GenericSansSerif, 8.25f);
        private readonly Font _defaultFont = new Font(FontFamily.GenericSansSerif, 8.25f);

        #endregion


        #region Constructors

        /// <summary>
        /// The box's font and colour follow its current ReadOnly state, which this constructor does
        /// not set. They come from the grid's controller only when both the grid and that
        /// controller are present.
        /// </summary>
        public ColumnStyleView(IDatagridView dataGrid)
        {
           
            _font = new Font(FontFamily.GenericSansSerif, 8.25f);

            datagridController = new ColumnStyleController();
            
            if (datagridController != null)
            {
                datagridController._textBox.TextChanged += new EventHandler(_textBox_TextChanged);

                if (dataGrid != null)
                {
                    dataGrid.Controls.Add(datagridController._textBox);
                }
                currentDatagridView = dataGrid;

                if (currentDatagridView != null)
                {
                    if (currentDatagridView.datagridController != null)
                    {
                        if (datagridController._textBox.ReadOnly)
                        {
                            datagridController._textBox.Font = currentDatagridView.datagridController.GetUneditableFont();
                            datagridController._textBox.ForeColor = currentDatagridView.datagridController.GetUneditableFontColor();
                        }
                        else
                        {
                            datagridController._textBox.Font = currentDatagridView.datagridController.GetEditableFont();
                            datagridController._textBox.ForeColor = currentDatagridView.datagridController.GetEditableFontColor();
                        }
                    }
                }
            }

            
        }

        /// <summary>
        /// The readOnly argument sets ReadOnly on the editing text box and picks its font. It is
        /// not the column's own ReadOnly property, which Edit and SetTextCell check.
        /// </summary>
        public ColumnStyleView(IDatagridView dataGrid, bool readOnly)
        {
            

            _font = new Font(FontFamily.GenericSansSerif, 8.25f);

            datagridController = new ColumnStyleController();       
            if (datagridController != null)
            {
                datagridController._textBox.TextChanged += new EventHandler(_textBox_TextChanged);

                if (dataGrid != null)
                {
                    dataGrid.Controls.Add(datagridController._textBox);
                }
                currentDatagridView = dataGrid;
                datagridController._textBox.ReadOnly = readOnly;

                if (currentDatagridView != null)
                {
                    if (currentDatagridView.datagridController != null)
                    {
                        if (readOnly)
                        {
                            datagridController._textBox.Font = currentDatagridView.datagridController.GetUneditableFont();
                            datagridController._textBox.ForeColor = currentDatagridView.datagridController.GetUneditableFontColor();
                        }
                        else
                        {
                            datagridController._textBox.Font = currentDatagridView.datagridController.GetEditableFont();
                            datagridController._textBox.ForeColor = currentDatagridView.datagridController.GetEditableFontColor();
                        }
                    }
                }
            }
        }

        #endregion

        #region Behaviors

        /// <summary>
        /// With this empty override, an aborted edit leaves _inEdit and the visible text box as
        /// they are until the next Commit runs.
        /// </summary>
        protected override void Abort(int RowNum)
        {
            //Do Nothing
        }

        /// <summary>
        /// Returns true when no edit is pending or the write succeeds. It returns false after any
        /// exception reaches the outer catch and is logged. For example, with the box text "12" and
        /// Position equal to RowNum, the value is stored once through SetColumnValueAtRow and again
        /// into CurrentDataRow.
        /// </summary>
        protected override bool Commit(CurrencyManager DataSource, int RowNum)
        {
            object val;
            Exception exception;
            string message;
            string trace;
            DataRow dataRow;

            // This return comes before the try, so the finally below does not run and the text box
            // is not hidden.
            if (!_inEdit)
            {
                return true;
            }
            try
            {
                val = datagridController._textBox.Text;
                if (NullText.Equals(val))
                {
                    val = Convert.DBNull;
                }
                // A row that is not the currency manager's current position gets no write at all,
                // and Commit still returns true.
                if (DataSource.Position == RowNum)
                {
                    try
                    {                                                
                        SetColumnValueAtRow(DataSource, RowNum, val);
                    }
                    catch (System.Data.ReadOnlyException)
                    {
                        // A read-only column is briefly made writable for this one assignment and
                        // then set back to read-only. If the second write throws, the flag is
                        // still set back and the outer catch logs the error.
                        currentDatagridView.CurrentDataView.Table.Columns[MappingName].ReadOnly = false;
                        try
                        {
                            SetColumnValueAtRow(DataSource, RowNum, val);
                        }
                        finally
                        {
                            currentDatagridView.CurrentDataView.Table.Columns[MappingName].ReadOnly = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The locals only copy details. The rethrow passes the original exception
                        // to the outer catch, which logs it and returns false.
                        exception = ex;
                        message = exception.Message;
                        trace = exception.StackTrace;
                        throw;
                    }
                }

                
                // Writes the raw text straight into the grid's current DataRow. This is a second
                // write of the same cell, so it is skipped when the position check above skipped
                // the first one or when the value was stored as DBNull.
                if (DataSource.Position != RowNum || Convert.IsDBNull(val))
                {
                    return true;
                }
                // The second write targets the grid's CurrentDataRow, not the row found through
                // DataSource.
                dataRow = currentDatagridView.CurrentDataRow;
                 try
                {
                    if (datagridController._textBox.Text == null)
                    {
                        dataRow[MappingName] = "";
                    }
                    else
                    {
                        dataRow[MappingName] = datagridController._textBox.Text;
                    }    
                }
                    catch (System.Data.ReadOnlyException)
                {
                    // Unlike the first retry, this one has no finally. The read-only flag is
                    // restored only after a successful write, and an exception from the write goes
                    // to the outer catch.
                    currentDatagridView.CurrentDataView.Table.Columns[MappingName].ReadOnly = false;
                    if (datagridController._textBox.Text == null)
                    {
                        dataRow[MappingName] = "";
                    }
                    else
                    {
                        dataRow[MappingName] = datagridController._textBox.Text;
                    } 

                    currentDatagridView.CurrentDataView.Table.Columns[MappingName].ReadOnly = true;
                }
                 catch (Exception ex)
                 {
                     exception = ex;
                     message = exception.Message;
                     trace = exception.StackTrace;
                     throw;
                 }

            }
            catch (Exception ex)
            {
                // Returning false tells the DataGrid the commit failed. The finally below still
                // ends the edit and hides the box.
                exception = ex;
                errorLogger.LogError(MODULENAME, "Commit(CurrencyManager DataSource, int RowNum)", exception.Message, exception.StackTrace, exception);
                return false;
            }
            finally
            {
                // Runs on both the success and failure paths once the try has been entered, so a
                // failed commit also leaves edit mode.
                _inEdit = false;

                datagridController._textBox.Hide();
            }
            return true;
        }

        /// <summary>
        /// Only the column's own ReadOnly property gates editing. The ReadOnly parameter is not
        /// consulted.
        /// </summary>
        protected override void Edit(CurrencyManager Source, int Rownum, Rectangle Bounds, bool ReadOnly, string InstantText, bool CellIsVisible)
        {
            int length;
            try
            {
                m_Source = Source;
                m_RowNum = Rownum;

                Rectangle textBoxBounds = Bounds;
                _oldValue = datagridController._textBox.Text;

                // For an invisible cell Edit returns before _inEdit is set, so a following Commit
                // returns true without writing.
                if (!CellIsVisible) return;

                if (!this.ReadOnly)
                {

                    // A DBNull value becomes an empty string through ToString. A null value throws
                    // here and is logged by the catch below.
                    datagridController._textBox.Text = GetColumnValueAtRow(Source, Rownum).ToString();

                    // InstantText is text typed to start the edit, and the caret goes after it.
                    // For example, "7" gives length 1 and Select(1, 0). Without InstantText the
                    // whole value is selected so that typing replaces it.
                    if (InstantText != null)
                    {
                        datagridController._textBox.Text = InstantText;
                        length = datagridController._textBox.Text.Length;
                        datagridController._textBox.Select(length, 0);
                    }
                    else
                        datagridController._textBox.SelectAll();

                    datagridController._textBox.Bounds = Bounds;

                    datagridController._textBox.Visible = true;
                    datagridController._textBox.Focus();

                    _inEdit = true;
                    // The grid is marked dirty as soon as editing starts, even if the value is
                    // never changed.
                    currentDatagridView.IsDirty = true;
                }
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Edit(CurrencyManager Source ,int Rownum,Rectangle Bounds, bool ReadOnly,string InstantText, bool CellIsVisible)", ex.Message, ex.StackTrace, ex);
            }
        }

        private void _textBox_TextChanged(object sender, EventArgs e)
        {
            bool valid;

            if (Convert.ToString(datagridController._textBox.Text) != NullText)
            {
                valid = isValidValue(datagridController._textBox.Text);
                if (!valid)
                {
                }
                else
                {
                }
            }
        }

        /// <summary>
        /// Uses the source and row saved by Edit, so Edit must have run first. It has the same
        /// NullText-to-DBNull rule and position check as Commit, but no _inEdit check or error
        /// handling.
        /// </summary>
        private void _textBox_LostFocus(object sender, EventArgs e)
        {
            object val = datagridController._textBox.Text;
            if (NullText.Equals(val))
            {
                val = Convert.DBNull;
            }
            if (m_Source.Position == m_RowNum)
            {
                SetColumnValueAtRow(m_Source, m_RowNum, val);
            }
            datagridController._textBox.Hide();
        }

        /// <summary>
        /// PaintCell raises any shorter cell bounds to this height before drawing.
        /// </summary>
        protected override int GetMinimumHeight()
        {
            return 15;
        }

        protected override int GetPreferredHeight(Graphics g, object Value)
        {

            return 15;
        }

        protected override Size GetPreferredSize(Graphics g, object Value)
        {
            Size preferredSize = new Size(75, 15);

            return preferredSize;
        }

        /// <summary>
        /// All three Paint overloads ignore AlignToRight and any brushes passed in. Colours come
        /// from the grid or the swatch value, and alignment comes from setAlignment.
        /// </summary>
        protected override void Paint(Graphics g, System.Drawing.Rectangle Bounds, System.Windows.Forms.CurrencyManager Source, int RowNum)
        {
            PaintCell(g, Bounds, Source, RowNum);
        }

        protected override void Paint(System.Drawing.Graphics g, System.Drawing.Rectangle Bounds,
            System.Windows.Forms.CurrencyManager Source, int RowNum, bool AlignToRight)
        {

            PaintCell(g, Bounds, Source, RowNum);
        }

        protected override void Paint(Graphics g, System.Drawing.Rectangle Bounds, CurrencyManager Source, int RowNum, Brush BackBrush, Brush ForeBrush, bool AlignToRight)
        {
            PaintCell(g, Bounds, Source, RowNum);
        }

        private void PaintCell(System.Drawing.Graphics g, System.Drawing.Rectangle Bounds, CurrencyManager Source, int RowNum)
        {
            string columnValueText = "";
            string[] variegatedRGBValues = null;

            // Resetting the font, the brushes and the stripe arrays first keeps a previous cell's
            // swatch or font from carrying over, since these fields are shared across calls.
            _font = _defaultFont;
            _backBrush = Brushes.Black;
            _foreBrush = Brushes.Black;

            _backBrush1 = null;
            _foreBrush1 = null;

            // For RowNum at or past Source.Count the cell keeps empty text and the black brushes
            // set above.
            if (RowNum < Source.Count)
            {
                columnValueText = GetColumnValueText(Source, RowNum);

                // The match is a case-insensitive substring test, so a mapping name such as
                // "FabricSwatch" is drawn as a swatch.
                if (this.MappingName.ToUpper().IndexOf("SWATCH") != -1)
                {
                    variegatedRGBValues = SetSwatchCell(columnValueText);
                }
                else
                {
                    SetTextCell(RowNum);
                }
            }

            // Bounds is a struct parameter, so raising its height affects only this paint call.
            if (Bounds.Height < GetMinimumHeight())
            {
                Bounds.Height = GetMinimumHeight();
            }

            PaintCellBackground(g, Bounds, variegatedRGBValues);

            // When a swatch has several colours the stripes fill the cell and no text or image is
            // drawn over them.
            if (_backBrush1 == null)
            {
                // An empty value in an image column is drawn as empty text instead of being sent
                // to the decoder.
                if (this.MappingName.ToUpper().IndexOf("EMBEDDEDIMAGE") != -1)
                {
                    if (columnValueText == "")
                    {
                        PaintCellText(g, columnValueText, Bounds);
                    }
                    else
                    {
                        PaintCellImage(g, columnValueText, Bounds);
                    }

                }
                else
                {
                    PaintCellText(g, columnValueText, Bounds);
                }
            }
        }

        private void PaintCellText(Graphics g, String columnValueText, Rectangle Bounds)
        {
            // Long text is clipped to a single line, since setAlignment sets NoWrap. The text
            // passes through FormatStringForDisplay before it is drawn.
            StringFormat stringFormat = setAlignment();

            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions myCommonFormatFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
            g.DrawString(myCommonFormatFunctions.FormatStringForDisplay(columnValueText.ToString()), _font, _foreBrush, Bounds, stringFormat);
            myCommonFormatFunctions = null;

        }

        private void PaintCellImage(Graphics g, String columnValueText, Rectangle Bounds)
        {
            StringFormat stringFormat = setAlignment();
            

            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions myCommonFormFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions();
            Image imageCell = null;
            // Any decode exception leaves imageCell null, so nothing is drawn over the background
            // for that cell.
            try
            {
                imageCell = myCommonFormFunctions.GetDecodedImage(columnValueText.ToString());
            }
            catch (Exception)
            {
                string message = "This is not a valid image.";
                string caption = "Invalid Image";

                if (!_invalidImageReported)
                {
                    _invalidImageReported = true;
                    myCommonFormFunctions.MsgBox(null, message, caption, MessageBoxButtons.OK);
                }

            }

            if (imageCell != null)
            {
                g.DrawImage(imageCell, Bounds);
                // The image is decoded afresh on every paint, so it is disposed as soon as it has
                // been drawn.
                imageCell.Dispose();
            }

            myCommonFormFunctions = null;
        }

        /// <summary>
        /// The whole cell is filled with _backBrush first and the stripes are drawn over it. With
        /// width 100 and 3 colours, integer division gives stripes 33 wide at offsets 0, 33 and 66.
        /// The last pixel column shows _backBrush, which holds the last colour.
        /// </summary>
        private void PaintCellBackground(System.Drawing.Graphics g, Rectangle Bounds, String[] variegatedRGBValues)
        {
            if (_backBrush != null)
            {
                g.FillRectangle(_backBrush, Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);

                if (_backBrush1 != null)
                {
                    for (int i = 0; i < variegatedRGBValues.Length; i++)
                    {
                        Rectangle rectangle = new Rectangle(Bounds.X + Bounds.Width / variegatedRGBValues.Length * i, Bounds.Y,
                                                            Bounds.Width / variegatedRGBValues.Length, Bounds.Height);

                        g.FillRectangle(_backBrush1[i], rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
                    }
                }
            }
        }

        private String GetColumnValueText(CurrencyManager Source, int RowNum)
        {
            string columnValueText = "";
            object columnValue = null;

            // Exceptions from GetColumnValueAtRow are swallowed here, and the cell then shows an
            // empty string.
            try
            {
                columnValue = GetColumnValueAtRow(Source, RowNum);
                
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                string trace = ex.StackTrace;
                String error = message + " " + trace;
            }

            if (columnValue != null)
            {
                columnValueText = Convert.ToString(columnValue);

                // Percentage formatting runs outside the try. Text that is not a decimal number
                // throws out of this method and out of the paint call.
                if (this.MappingName.ToUpper().IndexOf("PERCENT") != -1)
                {
                    columnValueText = setPercentageFormat(columnValueText);
                }
            }
            

            return columnValueText;
        }

        private void SetTextCell(int RowNum)
        {
            // The grid supplies brushes per mapping name and row. The font follows the column's
            // ReadOnly property, not the text box's.
            _backBrush = currentDatagridView.getBackBrush(this.MappingName, RowNum);
            _foreBrush = currentDatagridView.getForeBrush(this.MappingName, RowNum);

            if (this.ReadOnly)
            {
                _font = currentDatagridView.datagridController.GetUneditableFont();
            }
            else
            {
                _font = currentDatagridView.datagridController.GetEditableFont();
            }
        }

        /// <summary>
        /// Colours are separated by "/" and components by ",". For example, "255,0,0/,0,0,255"
        /// first has "/," replaced by "/", which gives "255,0,0/0,0,255", and then splits into two
        /// colours.
        /// </summary>
        private String[] SetSwatchCell(String columnValueText)
        {
            String[] variegatedRGBValues = null;
            string variegatedRGBString = "";

            string seperatorString = ",";
            char[] seperators = seperatorString.ToCharArray();

            string colorSeperatorString = "/";
            char[] colorSeperator = colorSeperatorString.ToCharArray();

            variegatedRGBString = columnValueText;

            // An empty value or the literal "RED,GREEN,BLUE" is drawn as white.
            if (variegatedRGBString == "" || variegatedRGBString == "RED,GREEN,BLUE")
            {
                variegatedRGBString = "255,255,255";
            }

            variegatedRGBString = variegatedRGBString.Replace(colorSeperatorString + seperatorString, colorSeperatorString);
            variegatedRGBValues = variegatedRGBString.Split(colorSeperator);

            _backBrush1 = new Brush[variegatedRGBValues.Length];
            _foreBrush1 = new Brush[variegatedRGBValues.Length];

            // These start at 255 and are declared outside the loop. A missing component therefore
            // keeps the previous colour's value: "10,20,30/40" gives 10,20,30 and then 40,20,30.
            // An empty component resets it to 255.
            int red = 255;
            int green = 255;
            int blue = 255;

            for (int i = 0; i < variegatedRGBValues.Length; i++)
            {
                String[] rgbValues = variegatedRGBValues[i].Split(seperators, 3);

                if (rgbValues[0] != null)
                {
                    if (rgbValues[0] == "")
                    {
                        red = 255;
                    }
                    else
                    {
                        // A non-numeric component makes Convert.ToInt32 throw, and a value outside
                        // 0 to 255 makes Color.FromArgb throw. There is no catch on the paint
                        // path.
                        red = Convert.ToInt32(rgbValues[0]);
                    }

                    if (rgbValues.Length > 1)
                    {
                        if (rgbValues[1] == "")
                        {
                            green = 255;
                        }
                        else
                        {
                            green = Convert.ToInt32(rgbValues[1]);
                        }

                        if (rgbValues.Length > 2)
                        {
                            if (rgbValues[2] == "")
                            {
                                blue = 255;
                            }
                            else
                            {
                                blue = Convert.ToInt32(rgbValues[2]);
                            }
                        }
                    }
                }

                // This is overwritten on each pass, so after the loop the base brush holds the
                // last colour. PaintCellBackground relies on that for its fill.
                _backBrush = new SolidBrush(Color.FromArgb(red, green, blue));
                _foreBrush = new SolidBrush(Color.FromArgb(red, green, blue));

                // A single colour leaves the arrays null, so PaintCell draws it as a plain fill
                // and then draws text over it.
                if (variegatedRGBValues.Length == 1)
                {
                    _backBrush1 = null;
                    _foreBrush1 = null;
                }
                else
                {
                    _backBrush1[i] = new SolidBrush(Color.FromArgb(red, green, blue));
                    _foreBrush1[i] = new SolidBrush(Color.FromArgb(red, green, blue));
                }
            }
            return variegatedRGBValues;
        }

        /// <summary>
        /// Scales a fraction to a percentage with two decimals. For example, "0.5" becomes 50.0,
        /// and since the "." is second from the end one "0" is added, giving "50.00%". A value of
        /// "1" gives "100", which has no "." and becomes "100.00%". Empty text is returned
        /// unchanged.
        /// </summary>
        private string setPercentageFormat(string columnValueText)
        {
            if (columnValueText != "")
            {
                columnValueText = Convert.ToString(Math.Round(Convert.ToDecimal(columnValueText) * 100, 2));

                if (columnValueText.IndexOf(".") == -1)
                {
                    columnValueText += ".00";
                }
                else
                {
                    if (columnValueText.IndexOf(".") == columnValueText.Length - 2)
                    {
                        columnValueText += "0";
                    }
                }

                columnValueText += "%";
            }

            return columnValueText;

        }
        
        /// <summary>
        /// The grid's controller chooses the alignment by mapping name. NoWrap keeps each cell to
        /// one line.
        /// </summary>
        private StringFormat setAlignment()
        {
            StringFormat stringFormat = new StringFormat();

            stringFormat.Alignment = currentDatagridView.datagridController.GetStringAlignment(this.MappingName);
            stringFormat.FormatFlags = StringFormatFlags.NoWrap;

            return stringFormat;
        }

        private void updateSwatch(DataRow dataRow)
        {
        }
        /// <summary>
        /// Unlike PaintCellImage, which passes a null owner, this uses the grid's mdiParent as the
        /// owner of the message box.
        /// </summary>
        private DialogResult msgBox(string message, string caption, MessageBoxButtons messageBoxButtons)
        {

            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions myCommonFormFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions();
            DialogResult dialogResult = myCommonFormFunctions.MsgBox(currentDatagridView.mdiParent, message, caption, messageBoxButtons);
            myCommonFormFunctions = null;
            return dialogResult;
        }

        private bool isValidValue(String text)
        {
            bool valid = false;

            return valid;
        }

        #endregion
    }
}
