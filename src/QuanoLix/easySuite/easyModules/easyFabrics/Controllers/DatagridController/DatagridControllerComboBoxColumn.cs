/*
 * Builds a hidden combo box in drop-down-list style, bound to a table through the given display
 * and value columns, for use as a grid column. When a grid is attached, it measures each row's
 * display text in the grid's font and widens the drop-down to fit the longest text.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.DatagridController
{
	public class DatagridControllerComboBoxColumn : IDatagridController 
	{
		#region	Member Variables
		private const string MODULENAME = "DatagridControllerComboBoxColumn.cs";
		#endregion

		#region	Constructors
		public DatagridControllerComboBoxColumn(string colName, DataTable dataSource,
			string displayMember, string valueMember)
		{
			_comboBox = new ComboBox();
			_comboBox.Name = colName;
			_comboBox.Visible = false;
			_comboBox.DataSource = dataSource;
			_comboBox.DisplayMember = displayMember;
			_comboBox.ValueMember = valueMember;
			_comboBox.DropDownStyle = ComboBoxStyle.DropDownList;

			//Widen Dropdown if longest text extends width
			Graphics g;
			float maxWidth;
			SizeF sizeF;
			if(this.dataGrid != null)
			{
				g = this.dataGrid.CreateGraphics();
						
				//Find biggest item
				maxWidth = 0.0F;
				sizeF = new SizeF(0.0F, 0.0F);
				if(dataSource != null)
				{
					foreach(DataRow row in dataSource.Rows)
					{
						sizeF = g.MeasureString(row[displayMember].ToString(), this.dataGrid.Font);
						if(sizeF.Width > maxWidth)
						{
							maxWidth = sizeF.Width;
						}
					}
				}

				//set DropDownWidth property of combobox
				if(maxWidth != 0.0F)
				{
					// The width is rounded up, so a widest text of 120.3 pixels gives a
					// DropDownWidth of 121. When no row was measured, or all measured 0 wide, the
					// default width stays.
					_comboBox.DropDownWidth = Convert.ToInt32(Math.Ceiling(maxWidth));
				}
			}
		}
		#endregion
	}
}
