using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.ChartController;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.ChartView
{	
	/// <summary>
	/// Fabrics chart view
	/// </summary>
	public class FabricsChartView : IChartView
	{
		// Module name for debugging purpose
		private const string MODULENAME = "FabricsChart.cs";

		// Module name for window item name on menu
		private const string MENU_ITEM_NAME = "&Fabrics";				

		/// <summary>
		/// FabricsChart constructor
		/// </summary>
		/// <param name="paneltoolbarheight">Toolbar panel height</param>
		/// <param name="suitestatusbar">Suite status bar view</param>
		/// <param name="mdiparent">MDI parent form</param>
		/// <param name="currentmodule">Current module</param>
		public FabricsChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule) : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			panelToolBarHeight = paneltoolbarheight;
			suiteStatusBar = suitestatusbar;
			mdiParent = mdiparent;
			currentModule = currentmodule;
			
			CurrentChartType = IChartView.ChartTypes.Fabrics;
			// Parsing the enum's own name back gives the same value as casting Fabrics to int
			// directly.
			CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Fabrics.ToString());

			chartController = new FabricsChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, CurrentChartTypeID);
		}

		/// <summary>
		/// Form_Load event procedure for form
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event parameter</param>
		public override void Form_Load(Object sender, EventArgs e)
		{
			try
			{
				AllowDrop = false;
				printDocument.DocumentName = Text;
				HScroll = true;
				VScroll = true;
				AutoScroll = true;
			}
			catch(Exception args)
			{
				// A failure here is only logged, so the window still opens with whatever
				// properties were set before the error.
				errorLogger.LogError(MODULENAME, "Form_Load()", args.Message, args.StackTrace, args);
			}
		}

		/// <summary>
		/// Form_Closing event procedure
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event argument</param>
		public override void Form_Closing(Object sender, System.ComponentModel.CancelEventArgs e)
		{
			bool saved = false;
			bool isSaveNeeded = false;
			string strSaveMessage;

			DialogResult dlgResult;

			isSaveNeeded = this.isSaveNeeded();

			if (isSaveNeeded == true)
			{
				strSaveMessage = GetSaveMessage();
				dlgResult = MsgBox(strSaveMessage, "Save", MessageBoxButtons.YesNo);

				if (dlgResult == DialogResult.Yes)
				{
					saved = SaveChart();

					if (saved == false)
					{
						e.Cancel = true;
						return;
					}
				}
				else
				{
					// Choosing No clears the dirty flags and reloads the grid's table, so the grid
					// shows the stored data again.
					SetAllDirtyFlag(false);

					if (currentGrid != null)
					{
						currentGrid.GetDataTable();
					}
				}
			}

			// This runs on every close, whether the user saved, declined or had nothing to save.
			if (currentModule != null)
			{
				currentModule.UpdateUnsavedDataInOpenCharts(currentChartTypeID);
				// The chart leaves the module's opened charts, so another one becomes current.
				currentModule.CloseCurrentMdiChild(currentChartIndex);

				if (currentModule.toolsMenuUtility != null)
				{
					currentModule.toolsMenuUtility.SetCheckedStatus(MENU_ITEM_NAME, false);
				}
			}
		}

		/// <summary>
		/// Loads chart view
		/// </summary>
		/// <param name="chartIndex">Chart Index</param>
		/// <param name="currentid">Current ID</param>
		/// <param name="location">Window Location</param>
		/// <param name="size">Window Size</param>
		/// <param name="windowState">Window State</param>
		/// <returns>true is returned if successfully loaded, false otherwise</returns>
		public override bool LoadChart(int chartIndex, int currentid, string location, string size, string windowState)
		{
			bool returnValue = false;

			// The location, size and window state arguments are ignored here. Only the ID is used
			// before the load.
			currentID = currentid;
			returnValue = LoadChart(chartIndex);

			return returnValue;
		}

		/// <summary>
		/// Loads chart view
		/// </summary>
		/// <param name="chartIndex">Chart Index</param>
		/// <param name="fileName">Last chart file name</param>
		/// <returns>true is returned if successfully loaded, false otherwise</returns>
		public override bool LoadChart(int chartIndex, string fileName)
		{
			bool returnValue = false;

			currentChartIndex = chartIndex;
			// The path set here is cleared by LoadChart(chartIndex), so it is set again after
			// the load.
			currentFilePath = fileName;
			returnValue = LoadChart(chartIndex);
			currentFilePath = fileName;

			return returnValue;
		}

		/// <summary>
		/// Loads chart view
		/// </summary>
		/// <param name="chartIndex">Chart Index</param>		
		/// <returns>true is returned if successfully loaded, false otherwise</returns>
		public override bool LoadChart(int chartIndex)
		{
			bool returnValue = false;

			currentChartIndex = chartIndex;
			currentFilePath = "";

			// Load data
			returnValue = setData(chartIndex);
			if (returnValue == true)
			{
				// Load info panel view
				returnValue = this.setInfoPanelView();
				if (returnValue == true)
				{
					// Load grid
					returnValue = this.setGrid(chartIndex);

					if (returnValue == true)
					{
						if (currentInfoPanelView != null)
						{
							currentChartTitle = this.currentInfoPanelView.labelChartTitle.Text;
							this.Text = currentChartTitle;
							this.currentInfoPanelView.Visible = true;
							// The grid is linked to the panel here, because the grid did not exist
							// when the panel was built.
							this.currentInfoPanelView.currentDatagridView = currentGrid;
							this.currentInfoPanelView.Refresh();
						}

						if (currentGrid != null)
						{
							currentGrid.Visible = true;
							// The grid is filtered by the panel's currentID. This assumes the info
							// panel exists, since it is not null-checked here.
							currentGrid.ApplyFilter(currentInfoPanelView.currentID, false);
						}

						if (currentInfoPanelView != null)
						{
							currentInfoPanelView.SetStatusBar();
						}
					}
				}
			}

			if (returnValue == true)
			{
				this.Visible = true;
				int yLocation;
				// This list is laid out under the toolbar height, while the single-fabric window
				// starts at 0.
				yLocation = panelToolBarHeight;

				if (currentInfoPanelView != null)
				{
					if (currentGrid != null)
					{
						// The third argument lines the panel up with the grid's left spacer plus
						// its row header width.
						currentInfoPanelView.ResizePanel(this.ClientSize.Width, yLocation, currentGrid.spacerLeft + currentGrid.RowHeaderWidth);
						currentGrid.resizeGrid(this.Width, this.Height, currentInfoPanelView.Top + currentInfoPanelView.Height);
					}
				}
			}
			else
			{
				// Any failed step closes the window, so callers must not use the view after a
				// false return.
				this.Close();
			}

			return returnValue;
		}

		/// <summary>
		/// Sets info panel view
		/// </summary>
		/// <returns>true is returned if successfully loaded, false otherwise</returns>
		public override bool setInfoPanelView()
		{
			bool returnValue = false;

			currentInfoPanelView = new FabricsInfoPanelView(suiteStatusBar, currentGrid);

			if (currentInfoPanelView != null)
			{
				currentInfoPanelView.mdiParent = mdiParent;
				currentInfoPanelView.currentModule = currentModule;
				currentInfoPanelView.InitializePanel(panelToolBarHeight);
				this.Controls.Add((Control)currentInfoPanelView);
				returnValue = true;
			}

			return returnValue;
		}

		/// <summary>
		/// Sets grid
		/// </summary>
		/// <param name="chartIndex">Chart Index</param>
		/// <returns>true is returned</returns>
		public override bool setGrid(int chartIndex)
		{
			bool returnValue = false;
			QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics fabrics;

			fabrics = new Fabrics();

			currentGrid = new FabricDatagridView(fabrics.TABLE_NAME, suiteStatusBar, currentModule);
			
			if (currentGrid != null)
			{
				if (currentInfoPanelView != null)
				{
					// The grid is filtered to the info panel's ID when the panel already exists,
					// which is why setInfoPanelView runs first.
					currentGrid.CurrentParentID = currentInfoPanelView.currentID;
				}

				currentGrid.mdiParent = mdiParent;
				currentGrid.Load();
			
				if (currentInfoPanelView != null)
				{
					currentGrid.Top = currentInfoPanelView.Top + currentInfoPanelView.Height;
				}

				currentGrid.Left = 0;
				returnValue = true;
				fabrics = null;
			}

			if (returnValue == true)
			{
				// The edit mode's name, such as its "g" string format, is passed to the grid as
				// text.
				currentGrid.CurrentEditionTypeName = Enum.Format(typeof(Mode), CurrentMode, "g");
				Controls.Add((Control)currentGrid);
			}

			// This always returns true, even though returnValue tracks whether the grid was set
			// up.
			return true;
		}

		/// <summary>
		/// Returns column name of ID column
		/// </summary>
		/// <returns>Column name of ID column</returns>
		public override string getRowIDColumnName()
		{
			string columnName = "";

			if (currentGrid != null)
			{
				columnName = currentGrid.COLUMNNAME_FABRICID;
			}

			return columnName;
		}

		/// <summary>
		/// Returns number of rows
		/// </summary>
		/// <returns>Number of rows</returns>
		public override int getNumberOfRows()
		{
			int numRows = 0;

			if (currentGrid != null)
			{
				// The count is of rows in the data table, which can differ from the rows shown
				// once a filter is applied.
				numRows = currentGrid.dataTable.Rows.Count;
			}

			return numRows;
		}
	}
}
