/*
 * Builds a hidden ComboBox in DropDownList style for a grid column, bound to a DataTable through
 * the given display and value members. When the inherited grid is present, it widens the drop-down
 * list to fit the longest display text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.DatagridController;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.DatagridController
{
	/// <summary>
	/// Summary description for DatagridControllerComboBoxColumn.
	/// </summary>
	public class DatagridControllerComboBoxColumn : IDatagridController
	{
		private const string MODULENAME			= "DatagridControllerComboBoxColumn.cs";

		#region Class Construction, Destruction
		public DatagridControllerComboBoxColumn(string colName,
												DataTable dataSource,
												string displayMember,
												string valueMember) : base()
		{
			float	maxWidth;
			SizeF	stringSize;
			Graphics graphs;

			_comboBox					= new ComboBox();

			this._comboBox.Name			= colName;
			this._comboBox.Visible		= false;
			this._comboBox.DataSource	= dataSource;
			this._comboBox.DisplayMember= displayMember;
			this._comboBox.ValueMember	= valueMember;
			this._comboBox.DropDownStyle= ComboBoxStyle.DropDownList;
			
			// Each row's display text is measured in the grid's font and the widest width is kept.
			// For example, widths 40.2 and 87.3 give a drop-down width of Math.Ceiling(87.3) = 88.
			if(dataGrid != null) 
			{
				graphs = dataGrid.CreateGraphics();
				maxWidth		= 0;
				stringSize		= new SizeF(0,0);
				
				if(dataSource != null)
				{
					foreach(DataRow row in dataSource.Rows)
					{
						stringSize = graphs.MeasureString(row[displayMember].ToString(),
														  dataGrid.Font);

						if(stringSize.Width > maxWidth) 
						{
							maxWidth = stringSize.Width;
						}
					}
				}

				// The Graphics object from CreateGraphics is released once measuring is done.
				graphs.Dispose();

				// With no rows or no data source, maxWidth stays 0 and the default drop-down width
				// is kept.
				if(maxWidth != 0) 
				{
					this._comboBox.DropDownWidth = (int)Math.Ceiling(maxWidth);
				}
			}
		}
		#endregion
	}
}
