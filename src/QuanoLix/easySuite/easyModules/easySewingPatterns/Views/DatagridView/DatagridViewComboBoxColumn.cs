/*
 * Keeps an id in the bound row, but paints the text that the combo box's DataTable holds for that
 * id. The constructor builds the controller that owns the combo box, hooks the box's events and
 * adds the box to the grid. Edit places the box over the cell and sets isEditing. Commit writes
 * the picked value back only while isEditing is set, and marks the grid dirty when the value
 * changes. Abort, Commit and the Leave handler all hide the box. Painting and sizing both read
 * their text from GetDisplayText.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.DatagridController;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.DatagridView
{
	/// <summary>
	/// Grid column that stores a value (an id) and shows the text the list holds for it, edited
	/// through the drop-down list of its controller (DatagridControllerComboBoxColumn). The list's
	/// DataSource can be replaced, as the patterns and category items grids do when their parent changes.
	/// </summary>
	public class DatagridViewComboBoxColumn : DataGridColumnStyle
	{
		private const string MODULENAME = "DatagridViewComboBoxColumn.cs";

		public DatagridControllerComboBoxColumn datagridController;
		public ErrorLogger errorLogger = new ErrorLogger();

		private IDatagridView currentDatagridView;
		/// <summary>
		/// isEditing is what makes Commit and Leave act at all. editingRowNum is -1 until the first
		/// Edit, and afterwards it keeps the last row that was opened.
		/// </summary>
		private bool isEditing = false;
		private int editingRowNum = -1;

		public DatagridViewComboBoxColumn(string colName, DataTable dataSource, string displayMember, string valueMember, IDatagridView dataGrid)
		{
			datagridController = new DatagridControllerComboBoxColumn(colName, dataSource, displayMember, valueMember);
			currentDatagridView = dataGrid;

			datagridController._comboBox.SelectionChangeCommitted += new EventHandler(this.comboBox_SelectionChangeCommitted);
			datagridController._comboBox.Leave += new EventHandler(this.comboBox_Leave);

			if(currentDatagridView != null)
			{
				if(currentDatagridView.datagridController != null)
				{
					datagridController._comboBox.Font = currentDatagridView.datagridController.GetEditableFont();
				}
				// The box is a child of the grid, so the cell bounds that Edit receives place it
				// directly over the cell.
				currentDatagridView.Controls.Add(datagridController._comboBox);
			}
		}

		/// <summary>
		/// The text the list shows for the value, the value itself when the list does not hold it.
		/// </summary>
		public string GetDisplayText(object value)
		{
			string text = "";
			// Null and DBNull both give an empty string.
			if(value != null && value != DBNull.Value)
			{
				text = value.ToString();
				DataTable dataTable = datagridController._comboBox.DataSource as DataTable;
				if(dataTable != null)
				{
					string valueMember = datagridController._comboBox.ValueMember;
					string displayMember = datagridController._comboBox.DisplayMember;
					foreach(DataRow dataRow in dataTable.Rows)
					{
						// Values are compared as text, so an int id matches a string column. The
						// first matching row wins. For example, value 4 with a row whose value
						// member is "4" and display member is "Red" gives "Red". Value 9 with no
						// such row gives "9".
						if(dataRow[valueMember].ToString() == value.ToString())
						{
							text = dataRow[displayMember].ToString();
							break;
						}
					}
				}
			}
			return text;
		}

		protected override void Abort(int rowNum)
		{
			isEditing = false;
			datagridController._comboBox.Hide();
		}

		/// <summary>
		/// Writes the picked value back into the row.
		/// </summary>
		protected override bool Commit(CurrencyManager dataSource, int rowNum)
		{
			// A Commit with no Edit before it returns true and leaves the row alone.
			if(isEditing)
			{
				isEditing = false;
				try
				{
					object value = datagridController._comboBox.SelectedValue;
					// When nothing is picked, nothing is written, but the box is still hidden and
					// Commit returns true.
					if(value != null)
					{
						object oldValue = GetColumnValueAtRow(dataSource, rowNum);
						// The row is written only when the text differs, so picking the same item
						// again does not mark the grid dirty.
						if(oldValue == null || oldValue.ToString() != value.ToString())
						{
							SetColumnValueAtRow(dataSource, rowNum, value);
							if(currentDatagridView != null)
							{
								currentDatagridView.IsDirty = true;
							}
						}
					}
				}
				catch(Exception ex)
				{
					errorLogger.LogError(MODULENAME, "Commit()", ex.Message, ex.StackTrace, ex);
					// On failure Commit returns false and the box is not hidden.
					return false;
				}
				datagridController._comboBox.Hide();
			}
			return true;
		}

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
			// Read-only or off-screen cells do not open the box, and isEditing stays false.
			if(readOnly || this.ReadOnly || !cellIsVisible)
			{
				return;
			}

			editingRowNum = rowNum;
			object value = GetColumnValueAtRow(source, rowNum);
			if(value != null && value != DBNull.Value)
			{
				datagridController._comboBox.SelectedValue = value;
			}
			datagridController._comboBox.Bounds = bounds;
			datagridController._comboBox.Visible = true;
			datagridController._comboBox.BringToFront();
			datagridController._comboBox.Focus();
			isEditing = true;
		}

		protected override Size GetPreferredSize(Graphics g, object value)
		{
			Size size = Size.Ceiling(g.MeasureString(GetDisplayText(value), datagridController._comboBox.Font));
			// For example, text measured 80.3 wide is rounded up to 81, and adding 20 gives 101.
			size.Width += 20;
			return size;
		}

		protected override int GetMinimumHeight()
		{
			// The row height follows the box's preferred height, so the box fits inside the cell.
			return datagridController._comboBox.PreferredHeight;
		}

		protected override int GetPreferredHeight(Graphics g, object value)
		{
			return datagridController._comboBox.PreferredHeight;
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum)
		{
			Paint(g, bounds, source, rowNum, false);
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, bool alignToRight)
		{
			Brush backBrush = new SolidBrush(SystemColors.Window);
			Brush foreBrush = new SolidBrush(SystemColors.WindowText);
			// Without a grid the window colours are used. With one, the grid's brushes mark the
			// selected and current rows.
			if(currentDatagridView != null)
			{
				backBrush = currentDatagridView.getBackBrush(MappingName, rowNum);
				foreBrush = currentDatagridView.getForeBrush(MappingName, rowNum);
			}
			Paint(g, bounds, source, rowNum, backBrush, foreBrush, alignToRight);
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			string text = GetDisplayText(GetColumnValueAtRow(source, rowNum));
			g.FillRectangle(backBrush, bounds);
			StringFormat stringFormat = new StringFormat();
			stringFormat.FormatFlags = StringFormatFlags.NoWrap;
			// Left alignment keeps the default near alignment of StringFormat.
			if(Alignment == HorizontalAlignment.Right)
			{
				stringFormat.Alignment = StringAlignment.Far;
			}
			else if(Alignment == HorizontalAlignment.Center)
			{
				stringFormat.Alignment = StringAlignment.Center;
			}
			// The text is drawn on one line, 2 pixels below the top of the cell.
			g.DrawString(text, datagridController._comboBox.Font, foreBrush, new RectangleF(bounds.X, bounds.Y + 2, bounds.Width, bounds.Height), stringFormat);
		}

		private void comboBox_SelectionChangeCommitted(object sender, EventArgs e)
		{
			// This tells the grid the cell is being edited, so the grid later ends the edit
			// through Commit.
			ColumnStartedEditing(datagridController._comboBox);
		}

		private void comboBox_Leave(object sender, EventArgs e)
		{
			// Leaving the box ends the edit for the row that was opened. The current cell is saved
			// before EndEdit and set back after it.
			if(isEditing && currentDatagridView != null && editingRowNum >= 0)
			{
				DataGridCell currentCell = currentDatagridView.CurrentCell;
				currentDatagridView.EndEdit(this, editingRowNum, false);
				currentDatagridView.CurrentCell = currentCell;
			}
			datagridController._comboBox.Hide();
		}
	}
}
