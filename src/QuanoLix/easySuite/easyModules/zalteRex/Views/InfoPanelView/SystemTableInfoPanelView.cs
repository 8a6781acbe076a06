using System;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.zalteRex.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.InfoPanelView
{
	/// <summary>
	/// The panel above a system table's grid (keywords, category items, ratings, columns): the
	/// table's title and the Add, Edit and Delete buttons. The rows are edited in the grid; Add
	/// is up to each table's panel, Edit moves into the grid's current row, and Delete marks the
	/// selected rows deleted. The grid saves the table when the chart is saved.
	/// </summary>
	public class SystemTableInfoPanelView : IInfoPanelView
	{
		private const string MODULENAME = "SystemTableInfoPanelView.cs";

		private string tableTitle = "";

		public SystemTableInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule, Panel paneltoolbarpanel, string title)
		{
			InitializeComponent();

			suiteStatusBar = suitestatusbar;
			currentDatagridView = currentdatagrid;
			currentModule = currentmodule;
			panelToolBarPanel = paneltoolbarpanel;
			tableTitle = title;
			if (currentmodule != null)
			{
				currentModuleID = currentmodule.currentModuleID;
			}

			infoPanelController = new IInfoPanelController(suitestatusbar);
			infoPanelController.currentModule = currentmodule;
			infoPanelController.currentModuleID = currentModuleID;
		}

		#region Initialize
		public override void InitializePanel(int paneltoolbarheight)
		{
			panelToolBarHeight = paneltoolbarheight;
			InitializeChartInformation();
			InitializeButtons();
			SetButtonsBounds(0);
			SetStatusBar();
		}

		public override void InitializeChartInformation()
		{
			panelChartInformation.Visible = true;
			panelChartInformation.Location = new Point(2, heightMargin);
			InitializeChartTitle();
			panelChartInformation.Size = new Size(this.Width - widthMargin * 2, panelLine.Top + panelLine.Height + heightMargin);
			panelChartInformation.BringToFront();
		}

		public override void InitializeChartTitle()
		{
			labelChartTitle.Visible = true;
			labelChartTitle.Location = new Point(widthMargin, heightMargin);
			labelChartTitle.Size = new Size(this.Width - widthMargin * 3, 23);
			labelChartTitle.Text = tableTitle;
			this.Text = tableTitle;

			panelLine.Visible = true;
			panelLine.Location = new Point(widthMargin, labelChartTitle.Top + labelChartTitle.Height + heightMargin);
			panelLine.Size = new Size(labelChartTitle.Width, 4);
		}

		public override void InitializeButtons()
		{
			buttonAdd.Visible = IsAddAllowed();
			buttonEdit.Visible = true;
			buttonDelete.Visible = true;
			panelButtons.Visible = true;
			EnableEditButtons();
		}
		#endregion

		#region Resize
		public override void ResizePanel(int width, int paneltoolbarheight)
		{
			this.Width = width;
			SetChartInformationBounds();
			SetButtonsBounds(0);
			this.Height = panelButtons.Top + panelButtons.Height + heightMargin;
		}

		public override void SetChartInformationBounds()
		{
			panelChartInformation.Width = Math.Max(0, this.Width - widthMargin * 2);
			labelChartTitle.Width = Math.Max(0, panelChartInformation.Width - widthMargin * 2);
			panelLine.Width = labelChartTitle.Width;
		}

		/// <summary>
		/// The buttons sit at the right, under the title.
		/// </summary>
		public override void SetButtonsBounds(int intLeft)
		{
			int left = widthMargin;
			foreach (Button button in new Button[] { buttonAdd, buttonEdit, buttonDelete })
			{
				if (button.Visible)
				{
					button.Location = new Point(left, heightMargin);
					left = left + button.Width + widthMargin;
				}
			}
			panelButtons.Size = new Size(left, buttonDelete.Height + heightMargin * 2);
			panelButtons.Location = new Point(Math.Max(2, this.ClientSize.Width - panelButtons.Width - widthMargin), panelChartInformation.Top + panelChartInformation.Height + heightMargin);
			panelButtons.BringToFront();
		}
		#endregion

		#region Buttons
		/// <summary>
		/// Whether the table takes new rows from this panel.
		/// </summary>
		public virtual bool IsAddAllowed()
		{
			return true;
		}

		public override void EnableEditButtons()
		{
			bool hasRows = (currentDatagridView != null && currentDatagridView.CurrentDataView != null && currentDatagridView.CurrentDataView.Count > 0);
			buttonAdd.Enabled = IsAddAllowed();
			buttonEdit.Enabled = hasRows;
			buttonDelete.Enabled = hasRows;
		}

		/// <summary>
		/// Adds a row to the table; each table's panel does its own.
		/// </summary>
		public virtual bool AddRow()
		{
			return false;
		}

		/// <summary>
		/// Runs add, which puts a row into the grid's table. A grid on an empty view lets go of it while the
		/// first row comes in and is bound to it again after, as easyFabrics' ColumnInfoPanelView's does: Mono's
		/// grid, bound to an empty view that gets a row, fails to make that row current and then moves its
		/// current row no more (a click, Edit and Delete stayed on that row).
		/// </summary>
		protected void addToGrid(Action add)
		{
			if (currentDatagridView.CurrentDataView.Count == 0)
			{
				currentDatagridView.SetDataBinding(null, "");
			}
			add();
			if (currentDatagridView.DataSource == null)
			{
				currentDatagridView.SetDataBinding(currentDatagridView.CurrentDataView, "");
			}
		}

		public override void buttonAdd_Click(object sender, EventArgs e)
		{
			if (buttonAdd.Enabled && buttonAdd.Visible)
			{
				if (AddRow())
				{
					IsDirty = true;
					if (currentDatagridView != null)
					{
						currentDatagridView.IsDirty = true;
						// The row added is the table's last row; the view, sorted by name, shows it where its name falls.
						System.Data.DataTable table = currentDatagridView.CurrentDataView.Table;
						for (int i = 0; i < currentDatagridView.CurrentDataView.Count; i++)
						{
							if (currentDatagridView.CurrentDataView[i].Row == table.Rows[table.Rows.Count - 1])
							{
								currentDatagridView.SetCurrentRow(i);
							}
						}
						currentDatagridView.EnableMenuItems();
					}
					EnableEditButtons();
				}
			}
		}

		/// <summary>
		/// Moves into the name cell of the grid's current row, where its values are edited.
		/// </summary>
		public override void buttonEdit_Click(object sender, EventArgs e)
		{
			if (currentDatagridView != null)
			{
				currentDatagridView.Focus();
				currentDatagridView.BeginEdit(currentDatagridView.dgTableStyle.GridColumnStyles[currentDatagridView.COLUMNNAME_NAME], currentDatagridView.CurrentRowIndex);
			}
		}

		public override void buttonDelete_Click(object sender, EventArgs e)
		{
			if (currentDatagridView != null)
			{
				DialogResult result = DisplayMessage(currentDatagridView.GetDeleteMessage(), "Confirm Delete", MessageBoxButtons.YesNo);
				if (result == DialogResult.Yes)
				{
					currentDatagridView.DeleteRow();
					IsDirty = true;
					EnableEditButtons();
				}
			}
		}
		#endregion

		#region Status Bar
		public override void SetStatusBar()
		{
			if (suiteStatusBar != null)
			{
				suiteStatusBar.UpdateCurrentParentPanel(tableTitle);
			}
			if (currentDatagridView != null)
			{
				currentDatagridView.SetStatusBar();
			}
		}
		#endregion

		/// <summary>
		/// The rows are saved by the grid.
		/// </summary>
		public override bool Save()
		{
			IsDirty = false;
			return true;
		}
	}
}
