using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.OpenChartsController;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.MenuUtility
{
	/// <summary>
	/// The projects module's edit functions: the suite's text cut, copy and paste (on the focused
	/// text box or grid cell editor), plus the selected grid row of the current chart, which the Edit
	/// menu cuts, copies and pastes as whole rows.
	/// </summary>
	public class EditMenuFunctions : QuanoLix.easySuite.easyModules.Controllers.MenuUtility.EditMenuFunctions
	{
		public OpenChartsManager openChartsManager;
		public EditMenu editMenu;
		public ToolsMenu toolsMenu;

		/// <summary>
		/// The current chart's grid row while rows are selected in the grid; null otherwise.
		/// </summary>
		public DataRow currentControl_DataRow = null;

		public EditMenuFunctions(EditMenu editmenu, ToolsMenu toolsmenu, OpenChartsManager openchartsmanager)
			: base(editmenu, toolsmenu)
		{
			this.editMenu = editmenu;
			this.toolsMenu = toolsmenu;
			this.openChartsManager = openchartsmanager;
		}

		/// <summary>
		/// Takes the current chart's grid row as the current control when the grid has focus and
		/// rows are selected, so the Edit menu works on rows; else leaves it null and the text
		/// functions act on the focused text box.
		/// </summary>
		public void SetCurrentControl()
		{
			this.currentControl_DataRow = null;

			if (this.openChartsManager != null && this.openChartsManager.currentChart != null)
			{
				QuanoLix.easySuite.easyModules.zalteRex.Views.DatagridView.IDatagridView grid = this.openChartsManager.currentChart.currentGrid;

				if (grid != null && grid.ContainsFocus && grid.CurrentDataView != null)
				{
					grid.setCurrentSelectedRows();

					if (grid.currentSelectedRowIndexes.Length > 0)
					{
						int rowIndex = grid.currentSelectedRowIndexes[0];
						if (rowIndex >= 0 && rowIndex < grid.CurrentDataView.Count)
						{
							this.currentControl_DataRow = grid.CurrentDataView[rowIndex].Row;
						}
					}
				}
			}
		}

		public void clearCurrentControls()
		{
			this.currentControl_DataRow = null;
		}
	}
}
