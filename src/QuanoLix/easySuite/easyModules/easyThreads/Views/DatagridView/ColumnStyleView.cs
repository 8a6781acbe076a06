/*
 * Paints and edits the cells of one grid column. Painting reads each cell's value through the
 * currency manager and draws it as formatted text, a percentage, an image decoded from the text,
 * or a color swatch split into equal bands. Editing lays a single hidden TextBox over the cell.
 * Edit places the box and opens the edit, TextChanged checks each change and rebuilds the thread
 * swatch, and Commit writes the text to the bound row and the grid's current DataRow before
 * marking the grid dirty. Commit writes nothing unless Edit opened an edit first.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using system = System;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
    
namespace QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView
{
	/// <summary>
	/// Custom DataGridColumnStyle. Cells are edited through a TextBox;
	/// painting handles text, percentages, color swatches and embedded images.
	/// </summary>
	public class ColumnStyleView : DataGridTextBoxColumn
	{
		/// <summary>
		/// Set in each constructor to a new ColumnStyleController after InitializeVariables;
		/// painting, validation and fonts in this class use the grid view's controller instead.
		/// </summary>
		public IDatagridController datagridController;
		public ErrorLogger errorLogger = new ErrorLogger();
		private const string MODULENAME = "ColumnStyle.cs";
		/// <summary>
		/// Grid view that hosts the text box and supplies the current row, per-row brushes, fonts,
		/// the controller and the dirty flag.
		/// </summary>
		private IDatagridView currentDatagridView;
		/// <summary>
		/// True only between an Edit on a visible, editable cell and the next Commit; while it is
		/// false, Commit returns true and writes nothing.
		/// </summary>
		private bool _inEdit = false;
		private string _oldValue = "";
		/// <summary>
		/// Source and row saved by Edit so TextChanged can compare the typed text with the stored
		/// cell value.
		/// </summary>
		private CurrencyManager m_Source;
		private int m_RowNum;
		private TextBox _textBox;

		/// <summary>
		/// Column names compared with MappingName; they are already upper case, so the ToUpper
		/// calls made on them elsewhere leave them unchanged. THREADSWATCH receives the
		/// comma-joined RGB text built by updateSwatch.
		/// </summary>
		private string columnName_ThreadRed = "THREADRED";
		private string columnName_ThreadGreen = "THREADGREEN";
		private string columnName_ThreadBlue = "THREADBLUE";
		private string columnName_Red = "RED";
		private string columnName_Green = "GREEN";
		private string columnName_Blue = "BLUE";
		private string columnName_ThreadSwatch = "THREADSWATCH";
		private string columnName_INVENTORYTHREADAMOUNT = "AMOUNT";

		/// <summary>
		/// Brushes set on each paint by setTextCell or setSwatchCell; the array pair holds one
		/// brush per band of a multi-color swatch and is null for a single color.
		/// </summary>
		private Brush _backBrush = null;
		private Brush _foreBrush = null;
		private Brush[] _backBrush1 = null;
		private Brush[] _foreBrush1 = null;
		private Font _font = new Font(FontFamily.GenericSansSerif, 8.25f);
		private Font _defaultFont = new Font(FontFamily.GenericSansSerif, 8.25f);
		/// <summary>
		/// Limits the invalid-image message box to one per column instance.
		/// </summary>
		private bool _invalidImageReported = false;

		/// <summary>
		/// The hidden text box is added to the grid's controls so it can be laid over a cell. A new
		/// TextBox is not read-only, so this constructor always takes the editable font and color
		/// from the grid's controller.
		/// </summary>
		public ColumnStyleView(IDatagridView datagridView): base()
		{
			_textBox = new TextBox();
			_textBox.TextChanged += new EventHandler(this._textBox_TextChanged);
			_textBox.Visible = false;
			//NOTE: we are adding the _textBox to the DataGrid control
			//and not the DataGridTextBoxColumnStyle
			datagridView.Controls.Add(_textBox);
			currentDatagridView = datagridView;
			if (_textBox.ReadOnly)
			{
				_textBox.Font = currentDatagridView.datagridController.GetUneditableFont();
				_textBox.ForeColor = currentDatagridView.datagridController.GetUneditableFontColor();
			}
			else
			{
				_textBox.Font = currentDatagridView.datagridController.GetEditableFont();
				_textBox.ForeColor = currentDatagridView.datagridController.GetEditableFontColor();
			}
			this.datagridController = new ColumnStyleController();
			this.datagridController.InitializeVariables();
		}

		/// <summary>
		/// Same as the other constructor, but readOnly is applied to the box first, chooses between
		/// the uneditable and editable font and color, and is passed on to ColumnStyleController.
		/// </summary>
		public ColumnStyleView(IDatagridView dataGrid, bool readOnly): base()
		{
			this._textBox = new TextBox();
			_textBox.TextChanged += new EventHandler(this._textBox_TextChanged);
			_textBox.Visible = false;
			//NOTE: we are adding the _textBox to the DataGrid control
			//and not the DataGridTextBoxColumnStyle
			dataGrid.Controls.Add(_textBox);
			currentDatagridView = dataGrid;
			_textBox.ReadOnly = readOnly;
			if(readOnly)
			{
				_textBox.Font = currentDatagridView.datagridController.GetUneditableFont();
				_textBox.ForeColor = currentDatagridView.datagridController.GetUneditableFontColor();
			}
			else
			{
				_textBox.Font = currentDatagridView.datagridController.GetEditableFont();
				_textBox.ForeColor = currentDatagridView.datagridController.GetEditableFontColor();
			}
		
			datagridController = new ColumnStyleController(readOnly);
			datagridController.InitializeVariables();
		}

		/// <summary>
		/// Occurs when we have to quit an edition.
		/// Nothing is done here.
		/// </summary>
		protected override void Abort(int rowNum)
		{
		}

		/// <summary>
		/// Commit is called when we are ready to bind the value of
		/// the entry control to the underlying databound DataView.
		/// We use the Source and RowNum to get access
		/// to the underlying DataView, and then replace the value in
		/// the specified row with the value in our text entry control.
		/// </summary>
		protected override bool Commit(CurrencyManager DataSource, int RowNum)
		{
			// returnValue records whether a write succeeded and gates the swatch update and dirty
			// marking. The method returns true unless an exception reaches the outer catch.
			bool returnValue = false;
			if (!_inEdit)
			{
				return true;
			}

			try
			{
				object value = null;
				if (_textBox != null)
				{
					value = _textBox.Text;
				}
				// Text equal to the column's NullText is stored as DBNull, so the grid's
				// placeholder never becomes data.
				if (NullText.Equals(value))
				{
					value = DBNull.Value;
				}
				//use the currency manager and rownum to get the underlying
				//DataView and commit the edit to that view.
				if (DataSource != null)
				{
					// Writes through the binding only while the currency manager still points at
					// the edited row; otherwise only the current DataRow below is written.
					if(DataSource.Position == RowNum)
					{
						try
						{
							SetColumnValueAtRow(DataSource, RowNum, value);
							returnValue = true;
						}
						catch (ReadOnlyException)
						{
							if( currentDatagridView != null 
								&& currentDatagridView.CurrentDataView != null )
							{
								// A read-only column is unlocked for a single write only when it
								// is not an expression column, then locked again if the column
								// still exists.
								if( String.IsNullOrEmpty( currentDatagridView.CurrentDataView.Table.Columns[this.MappingName].Expression ))
								{
									currentDatagridView.CurrentDataView.Table.Columns[this.MappingName].ReadOnly = false;
									try
									{
										SetColumnValueAtRow(DataSource, RowNum, value);
										returnValue = true;
									}
									catch (Exception ex)
									{
										string errorMessage = ex.Message;
										string stackTrace = ex.StackTrace;
									}

									if(currentDatagridView.CurrentDataView.Table.Columns.Contains(this.MappingName))
									{
										currentDatagridView.CurrentDataView.Table.Columns[this.MappingName].ReadOnly = true;
									}
								}
							}
						}
						catch (Exception ex)
						{
							string errorMessage = ex.Message;
							string stackTrace = ex.StackTrace;
						}
					}
				}

				// Second write, made directly to the grid's current DataRow and only when the
				// stored text differs from the box. Example: if the cell holds 12 and the box
				// holds 12, nothing is written here and returnValue keeps its earlier value.
				if (currentDatagridView != null)
				{
					DataRow currentDataRow = null;
					if (currentDatagridView != null)
					{
						currentDataRow = currentDatagridView.CurrentDataRow;
					}
					if (currentDataRow != null)
					{
						try
						{
							if (_textBox != null)
							{
								if (_textBox.Text == null)
								{
									if (!string.IsNullOrEmpty(currentDataRow[this.MappingName].ToString()))
									{
										currentDataRow[this.MappingName] = "";
										returnValue = true;
									}
								}
								else
								{
									if (currentDataRow[this.MappingName].ToString() != _textBox.Text)
									{
										currentDataRow[this.MappingName] = _textBox.Text;
										returnValue = true;
									}
								}
							}
						}
						catch (ReadOnlyException)
						{
							if( currentDatagridView.CurrentDataView != null )
							{
								if( String.IsNullOrEmpty( currentDatagridView.CurrentDataView.Table.Columns[this.MappingName].Expression ))
								{
									// Same unlock, write and relock as above; the finally block
									// relocks the column even if the write throws.
									currentDatagridView.CurrentDataView.Table.Columns[this.MappingName].ReadOnly = false;
									try
									{
									
									if (_textBox.Text == null)
									{
										if (!string.IsNullOrEmpty(currentDataRow[this.MappingName].ToString()))
										{
											currentDataRow[this.MappingName] = "";
											returnValue = true;
										}
									}
									else
									{
										if (currentDataRow[this.MappingName].ToString() != _textBox.Text)
										{
											currentDataRow[this.MappingName] = _textBox.Text;
											returnValue = true;
										}
									}
									}
									finally
									{
										currentDatagridView.CurrentDataView.Table.Columns[this.MappingName].ReadOnly = true;
									}
								}
							}
						}
						catch (Exception ex)
						{
							string errorMessage = ex.Message;
							string stackTrace = ex.StackTrace;
							// The exception is rethrown to the outer catch, which logs it and
							// returns false.
							throw;
						}
					}

					// After a successful write, the thread swatch is rebuilt from the RGB columns,
					// the grid is marked dirty, and open charts of the current chart type are
					// refreshed with the unsaved data.
					if (returnValue)
					{
						updateSwatch(currentDataRow);
						if (currentDatagridView != null)
						{
							currentDatagridView.IsDirty = true;
							if(currentDatagridView.currentModule != null)
							{
								currentDatagridView.currentModule.UpdateUnsavedDataInOpenCharts(currentDatagridView.CurrentChartTypeID);
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				errorLogger.LogError(MODULENAME, "Commit(CurrencyManager DataSource, int RowNum)", e.Message, e.StackTrace, e);
				return false;
			}
			finally
			{
				// Runs on every path, including a logged failure, so the editor is always closed
				// and hidden when Commit ends.
				_inEdit = false;
				if (_textBox != null)
				{
					_textBox.Hide();
				}
			}
			return true;
		}

		/// <summary>
		/// Edit is called when Windows Forms detect that
		/// the user is ready to edit a specified cell. We set all
		/// the variables that we need and show the TextBox over the cell.
		/// </summary>
		protected override void Edit(CurrencyManager Source,
			int Rownum,
			Rectangle Bounds,
			bool ReadOnly,
			string InstantText,
			bool CellIsVisible)
		{
			bool textChanged = false;
			try
			{
				m_Source = Source;
				m_RowNum = Rownum;

				Rectangle bounds = Bounds;

				_oldValue = _textBox.Text;

				// Nothing is shown for a hidden cell or when the column's own ReadOnly is set; the
				// ReadOnly argument is not consulted. In those cases _inEdit stays false, so
				// Commit ignores them.
				if(CellIsVisible)
				{
					if (!this.ReadOnly)
					{
						_textBox.Text = GetColumnValueAtRow(Source, Rownum).ToString();
						// InstantText is the text the grid passes when a keystroke opens the edit.
						// It replaces the cell value and the caret goes to its end; for example,
						// typing 7 over 200 leaves 7 with the caret after it. Without it, the
						// whole value is selected.
						if (InstantText != null)
						{
							if (_textBox.Text != InstantText)
							{
								_textBox.Text = InstantText;
								textChanged = true;
							}
							//place caret at end of the text
							int caretLocation = _textBox.Text.Length;
							_textBox.Select(caretLocation, 0);
						}
						else
						{
							_textBox.SelectAll();
						}
						
						_textBox.Bounds = Bounds;
						_textBox.Visible = true;
						_textBox.Focus();
				
						_inEdit = true;

						// Only text replaced by InstantText counts as a change here; loading the
						// cell's own value does not.
						if (textChanged)
						{
							if (currentDatagridView != null)
							{
								currentDatagridView.IsDirty = true;
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				errorLogger.LogError(MODULENAME, "Edit(CurrencyManager Source ,int Rownum,Rectangle Bounds, bool ReadOnly,string InstantText, bool CellIsVisible)", e.Message, e.StackTrace, e);
			}
		}

		/// <summary>
		/// Validates the text as it is typed; invalid values are undone,
		/// valid ones update the swatch of the current row.
		/// </summary>
		private void _textBox_TextChanged(object sender, EventArgs e)
		{
			// Text equal to NullText skips validation and the swatch update.
			if (Convert.ToString(_textBox.Text) != NullText)
			{
				// Undo reverts the last change, so a rejected keystroke returns the box to its
				// previous text. With a view and controller present, only AMOUNT and the thread
				// RGB columns can fail, and each gets its own message.
				if(!isValidValue(_textBox.Text))
				{
					string msgTxt = "";
					string msgCaption = "";
					if(this.MappingName == columnName_INVENTORYTHREADAMOUNT)
					{
						msgTxt = "Only numbers are allowed in this field.";
						msgCaption = "Invalid Value";
					}
					else if(this.MappingName == columnName_ThreadRed.ToUpper() || this.MappingName == columnName_ThreadGreen.ToUpper() || this.MappingName == columnName_ThreadBlue.ToUpper())
					{		
						msgTxt = "This is not a valid value.  Please enter a number between 0 and 255.";
						msgCaption = "Invalid RGB Value";
					}
					if (currentDatagridView != null)
					{
						if (currentDatagridView.datagridController != null)
						{
							currentDatagridView.datagridController.MsgBox(currentDatagridView.mdiParent, msgTxt, msgCaption, MessageBoxButtons.OK);
						}
					}
					_textBox.Undo();
					_textBox.SelectAll();
				}
				else
				{
					DataRow currentDataRow = null;
					if (currentDatagridView != null)
					{
						currentDataRow = currentDatagridView.CurrentDataRow;
					}
					updateSwatch(currentDataRow);
					// Text typed into the open cell marks the grid changed, as a typed key that opens it
					// does (Edit), so Save All and Close end the edit and store it. The cell's own value,
					// put into the box as its edit begins, changes nothing.
					if (currentDatagridView != null && m_Source != null && _textBox.Text != GetColumnValueAtRow(m_Source, m_RowNum).ToString())
					{
						currentDatagridView.IsDirty = true;
						currentDatagridView.EnableMenuItems();
					}
				}
			}
		}

		/// <summary>
		/// If the user is editing and leaves, we want to commit the changes.
		/// </summary>
		private void _textBox_LostFocus(object sender, EventArgs e)
		{
			// Uses the same NullText-to-DBNull mapping as Commit and writes only while the
			// currency manager is on the edited row. A failed write is ignored, and the box is
			// hidden either way.
			object value = _textBox.Text;
			if (NullText.Equals(value))
			{
				value = DBNull.Value;
			}

			if (m_Source.Position == m_RowNum)
			{
				try
				{
					SetColumnValueAtRow(m_Source, m_RowNum, value);
				}
				catch (Exception ex)
				{
					string errorMessage = ex.Message;
					string stackTrace = ex.StackTrace;
				}
			}

			_textBox.Hide();
		}

		/// <summary>
		/// Heights and size are fixed; PaintCell also stretches any shorter bounds to these 15
		/// pixels.
		/// </summary>
		protected override int GetMinimumHeight()
		{
			return 15;
		}

		/// <summary>
		/// Return a fixed height.
		/// </summary>
		protected override int GetPreferredHeight(Graphics g, object Value)
		{
			return 15;
		}

		/// <summary>
		/// Return a fixed size.
		/// </summary>
		protected override Size GetPreferredSize(Graphics g, object Value)
		{
			//Hard-coded...
			Size s = new Size(75, 15);
			return s;
		}

		/// <summary>
		/// Draw the cell here. All overloads are routed to PaintCell.
		/// </summary>
		protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum)
		{
			PaintCell(g, Bounds, Source, RowNum);
		}

		protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum, bool AlignToRight)
		{
			PaintCell(g, Bounds, Source, RowNum);
		}

		/// <summary>
		/// The grid's brushes and AlignToRight are ignored; colors come from setTextCell or
		/// setSwatchCell, and alignment comes from the controller.
		/// </summary>
		protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum, Brush BackBrush, Brush ForeBrush, bool AlignToRight)
		{
			PaintCell(g, Bounds, Source, RowNum);
		}
		
		private void PaintCell(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum)
		{
			string columnValueText = "";
			string[] variegatedRGBValues = null;
			// Brushes and font are reset on every paint, with black as the default. A row past
			// Source.Count keeps these defaults and paints black with no text.
			_font = _defaultFont;
			_backBrush = Brushes.Black;
			_foreBrush = Brushes.Black;
			_backBrush1 = null;
			_foreBrush1 = null;
			
			if (RowNum < Source.Count)
			{
				columnValueText = getColumnValueText(Source, RowNum);
				// A column whose name contains SWATCH paints color bands from its text. Any other
				// column takes its brushes and font from the grid for this row.
				if (this.MappingName.ToUpper().IndexOf("SWATCH") != -1)
				{
					variegatedRGBValues = setSwatchCell(columnValueText);
				}
				else
				{
					setTextCell(RowNum);
				}
			}

			if (Bounds.Height < GetMinimumHeight())
			{
				Bounds.Height = GetMinimumHeight();
			}

			PaintCellBackground(g, Bounds, variegatedRGBValues);
			// Multi-band swatches draw no text or image. A single-color swatch draws its RGB text
			// with a brush of the same color as its fill.
			if (_backBrush1 == null)
			{
				// EMBEDDEDIMAGE columns decode non-empty text into an image; an empty value falls
				// back to drawing the empty text.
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
			// Swatch brushes are created anew on each paint, so they are disposed here; brushes
			// taken from the grid by setTextCell are not disposed.
			if (variegatedRGBValues != null)
			{
				disposeSwatchBrushes();
			}
		}

		private void PaintCellText(Graphics g, string columnValueText, Rectangle Bounds)
		{
			StringFormat sfmt = getAlignment();
			CommonFormatFunctions formatFunctions = new CommonFormatFunctions();

			// The value passes through FormatStringForDisplay and is drawn on one unwrapped line
			// clipped to Bounds.
			g.DrawString(formatFunctions.FormatStringForDisplay(columnValueText.ToString()), _font, _foreBrush, Bounds, sfmt);
			formatFunctions = null;
		}

		private void PaintCellImage(Graphics g, string columnValueText, Rectangle Bounds)
		{
			StringFormat sfmt = getAlignment();
			CommonFormFunctions formFunctions = new CommonFormFunctions();

			Image retImage = null;
			try
			{
				// If decoding throws, retImage stays null and nothing is drawn in the cell.
				retImage = formFunctions.GetDecodedImage(columnValueText.ToString());
			}
			catch (system.Exception)
			{
				// If it's not an image.
				string msgText = "This is not a valid image.";
				string msgCaption = "Invalid Image";

				// The first value in this column that fails to decode shows a message box during
				// painting, and nothing is drawn in that case.
				if (!_invalidImageReported)
				{
					_invalidImageReported = true;
					formFunctions.MsgBox(null, msgText, msgCaption, MessageBoxButtons.OK);
				}
			}
			if (retImage != null)
			{
				// The image is stretched to the cell bounds and disposed after drawing, so it is
				// decoded again on every paint.
				g.DrawImage(retImage, Bounds);
				retImage.Dispose();
			}
			formFunctions = null;
		}

		/// <summary>
		/// Fills the whole cell with _backBrush, then overlays equal-width bands from left to right
		/// for a multi-band swatch. The band width uses integer division: a 100-pixel cell with 3
		/// bands gives 33-pixel bands at X+0, X+33 and X+66, and the last pixel keeps the base
		/// fill, which is the last band's color.
		/// </summary>
		private void PaintCellBackground(Graphics g, Rectangle Bounds, string[] variegatedRGBValues)
		{
			if (_backBrush != null)
			{
				//Draw background
				g.FillRectangle(_backBrush, Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
				if (_backBrush1 != null)
				{
					if (variegatedRGBValues != null)
					{
						for (int i = 0; i < variegatedRGBValues.Length; i++)
						{
							//Draw background
							Rectangle rect = new Rectangle(Bounds.X + (Bounds.Width / variegatedRGBValues.Length) * i, Bounds.Y, Bounds.Width / variegatedRGBValues.Length, Bounds.Height);
							g.FillRectangle(_backBrush1[i], rect.X, rect.Y, rect.Width, rect.Height);
						}
					}
				}
			}
		}

		/// <summary>
		/// Get the appropriate string from the underlying DataView.
		/// </summary>
		private string getColumnValueText(CurrencyManager Source, int RowNum)
		{
			string columnValueText = "";

			object value = null;
			try
			{
				// A failed read leaves value null, so the cell shows empty text.
				value = GetColumnValueAtRow(Source, RowNum);
			}
			catch (System.Exception ae)
			{
				string errorMessage = ae.Message;
				string stackTrace = ae.StackTrace;
				string allErrors = errorMessage + " " + stackTrace;
			}

			if (value != null)
			{
				columnValueText = Convert.ToString(value);
				// Columns whose name contains PERCENT are reformatted by the controller's
				// SetPercentageFormat.
				if (this.MappingName.ToUpper().IndexOf("PERCENT") != -1)
				{
					if (currentDatagridView != null)
					{
						if (currentDatagridView.datagridController != null)
						{
							columnValueText = currentDatagridView.datagridController.SetPercentageFormat(columnValueText);
						}
					}
				}
			}
			return columnValueText;
		}

		private void setTextCell(int RowNum)
		{
			if (currentDatagridView != null)
			{
				// Brushes are chosen per column and per row by the grid view, and the font follows
				// the column's ReadOnly.
				_backBrush = currentDatagridView.getBackBrush(this.MappingName, RowNum);
				_foreBrush = currentDatagridView.getForeBrush(this.MappingName, RowNum);
				if (currentDatagridView.datagridController != null)
				{
					if (this.ReadOnly)
					{
						_font = currentDatagridView.datagridController.GetUneditableFont();
					}
					else
					{
						_font = currentDatagridView.datagridController.GetEditableFont();
					}
				}
			}
		}

		private string[] setSwatchCell(string columnValueText)
		{
			string[] variegatedRGBValues = null;
			string strTmpValues = "";
			string colon = ",";
			char[] chaColon = colon.ToCharArray();
			string delimeter = "/";
			char[] chaDelimeter = delimeter.ToCharArray();

			strTmpValues = columnValueText;
			// Empty text and the literal RED,GREEN,BLUE both become white. Bands are split on
			// slashes and channels on commas, and a comma right after a slash is dropped. Example:
			// 255,0,0/,0,0,255 becomes 255,0,0/0,0,255, which gives two bands, red and blue.
			if ((strTmpValues == "") || (strTmpValues == "RED,GREEN,BLUE"))
			{
				strTmpValues = "255,255,255";
			}
			strTmpValues = strTmpValues.Replace(delimeter + colon, delimeter);

			variegatedRGBValues = strTmpValues.Split(chaDelimeter);
			_backBrush1 = new Brush[variegatedRGBValues.Length];
			_foreBrush1 = new Brush[variegatedRGBValues.Length];
			//Converts the rgb string values to red, green, and blue int values
			int red = 255;
			int green = 255;
			int blue = 255;
			for (int i = 0; i < variegatedRGBValues.Length; i++)
			{
				// Splits into at most three parts, so any text after a third comma stays in the
				// blue part passed to GetRGBValue. Missing channels keep 255; for example, 10,20
				// gives the color (10, 20, 255).
				string[] RGBValues = variegatedRGBValues[i].Split(chaColon, 3);
				if (RGBValues[0] != null)
				{
					if (RGBValues.Length > 0)
					{
						if (currentDatagridView != null)
						{
							if (currentDatagridView.datagridController != null)
							{
								red = currentDatagridView.datagridController.GetRGBValue(RGBValues[0]);
								if (RGBValues.Length > 1)
								{
									green = currentDatagridView.datagridController.GetRGBValue(RGBValues[1]);
									if (RGBValues.Length > 2)
									{
										blue = currentDatagridView.datagridController.GetRGBValue(RGBValues[2]);
									}
								}
							}
						}
					}
				}
				// Each band replaces _backBrush and _foreBrush and disposes the previous pair, so
				// only the last band's brushes remain for PaintCellBackground's base fill.
				if (i > 0)
				{
					_backBrush.Dispose();
					_foreBrush.Dispose();
				}
				// Color.FromArgb throws for channels outside 0 to 255, so GetRGBValue's results
				// must fall in that range.
				_backBrush = new SolidBrush(Color.FromArgb(red, green, blue));
				_foreBrush = new SolidBrush(Color.FromArgb(red, green, blue));

				// A single band clears the arrays, which tells PaintCell to draw text and
				// PaintCellBackground to skip the band loop.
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
				// Channels are reset to white so a band with fewer values does not inherit the
				// previous band's colors.
				red = 255;
				green = 255;
				blue = 255;
			}
			return variegatedRGBValues;
		}

		private void disposeSwatchBrushes()
		{
			// Disposes the last band's pair and every per-band brush; PaintCell calls this only
			// after setSwatchCell, which creates all of these brushes for the current paint.
			_backBrush.Dispose();
			_foreBrush.Dispose();
			if (_backBrush1 != null)
			{
				for (int i = 0; i < _backBrush1.Length; i++)
				{
					_backBrush1[i].Dispose();
					_foreBrush1[i].Dispose();
				}
			}
		}

		private StringFormat getAlignment()
		{
			// Horizontal alignment is chosen per column by the controller, and NoWrap keeps each
			// value on one line.
			StringFormat sfmt = new StringFormat();
			if(currentDatagridView != null)
			{
				if(currentDatagridView.datagridController != null)
				{
					sfmt.Alignment = currentDatagridView.datagridController.GetStringAlignment(this.MappingName);
				}
			}
			sfmt.FormatFlags = StringFormatFlags.NoWrap;
			return sfmt;
		}

		private void updateSwatch(DataRow dataRow)
		{
			if(dataRow != null)
			{
				// Editing any column of either RGB triple writes the comma-joined triple into
				// THREADSWATCH. For example, THREADRED 10, THREADGREEN 20 and THREADBLUE 30 give
				// 10,20,30, which setSwatchCell paints as one band.
				if (this.MappingName == columnName_ThreadRed.ToUpper() || this.MappingName == columnName_ThreadGreen.ToUpper() || this.MappingName == columnName_ThreadBlue.ToUpper())
				{
					dataRow[columnName_ThreadSwatch] = dataRow[columnName_ThreadRed] + "," + dataRow[columnName_ThreadGreen] + "," + dataRow[columnName_ThreadBlue];
				}
				else if (this.MappingName == columnName_Red.ToUpper() || this.MappingName == columnName_Green.ToUpper() || this.MappingName == columnName_Blue.ToUpper())
				{
					dataRow[columnName_ThreadSwatch] = dataRow[columnName_Red] + "," + dataRow[columnName_Green] + "," + dataRow[columnName_Blue];
				}
			}
		}

		private bool isValidValue(string text)
		{
			// Starts false, so every value is rejected when the view or its controller is null.
			// The checks read _textBox.Text rather than the text argument. AMOUNT must be a
			// number; thread RGB columns must be a number from 0 to 255, so 256 fails and 128
			// passes; all other columns pass.
			bool isValidValue = false; 
			if (currentDatagridView != null)
			{
				if (currentDatagridView.datagridController != null)
				{
					if (this.MappingName == columnName_INVENTORYTHREADAMOUNT)
					{
						if (!currentDatagridView.datagridController.IsNumber(_textBox.Text))
						{
							isValidValue = false;
						}
						else
						{
							isValidValue = true;
						}
					}
					else if (this.MappingName == columnName_ThreadRed.ToUpper() || this.MappingName == columnName_ThreadGreen.ToUpper() || this.MappingName == columnName_ThreadBlue.ToUpper())
					{
						if (currentDatagridView.datagridController.IsNumber(_textBox.Text))
						{
							int intValue = Convert.ToInt32(_textBox.Text);
							if (intValue >= 0 && intValue <= 255)
							{
								isValidValue = true;
							}
							else
							{
								isValidValue = false;
							}
						}
						else
						{
							isValidValue = false;
						}
					}
					else
					{
						isValidValue = true;
					}
				}
			}
			return isValidValue;
		}

	}
}
