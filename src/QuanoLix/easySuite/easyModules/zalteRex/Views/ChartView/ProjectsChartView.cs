/*
 * Shows the projects table as a child window: an info panel across the top and a
 * ProjectDatagridView beneath it, linked through a ProjectsChartController. Each LoadChart
 * overload ends in LoadChart(chartIndex), which runs setData, setInfoPanelView and setGrid in
 * order and closes the window at the first false result. The grid takes its parent ID and its top
 * edge from the panel, so the panel must be built first. Closing offers a save when there are
 * unsaved changes, then frees the window's slot in the module and unchecks the Projects menu item.
 */
#region References
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.ChartController;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.easyModules.zalteRex.Views.DatagridView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.TreeViewView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.LinksView;
using QuanoLix.easySuite.Views;
using QuanoLix.easySuite.Views.StatusBarView;
#endregion
namespace QuanoLix.easySuite.easyModules.zalteRex.Views.ChartView {
	///----------------------------------------------------------------------
	/// <summary>
	/// Summary description for ProjectsChart.
	/// </summary>
	public class ProjectsChartView : IChartView {
		#region Initialization
		private const string MODULENAME = "ProjectsChart.cs";
		private const string MENU_ITEM_NAME = "&Projects";

		public ProjectsChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule) {
			InitializeComponent();
			this.panelToolBarHeight = paneltoolbarheight;
			this.suiteStatusBar = suitestatusbar;
			this.mdiParent = mdiparent;
			this.currentModule = currentmodule;

			this.CurrentChartType = ChartTypes.Projects;
			// As in the keyword and project views, the ID is the underlying value of
			// ChartTypes.Projects.
			this.CurrentChartTypeID = (int)Enum.Parse (typeof (ChartTypes), ChartTypes.Projects.ToString());

			this.chartController = new ProjectsChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
		}//Constructor:IChartView
		#endregion

		#region Miscellaneous
		#region Form_Load
		public override void Form_Load(object sender, System.EventArgs e) {
			try {
				this.AllowDrop = false;
				this.printDocument.DocumentName = this.Text;

				this.HScroll = true;// Display horiz. scroll bar.
				this.VScroll = true;// Display vertical scroll bar.
				this.AutoScroll = true;

			} catch (Exception ex) {
				// Setup errors are logged under MODULENAME and are not rethrown.
				errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
			}
		}//Form_Load
		#endregion
		

		#region closingForm
		/// <summary>
		/// Same prompt as in the project view. The window stays open if the chosen save
		/// fails.
		/// </summary>
		public override void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			bool retValue = false;
			// This check does not look at isDeleting, so the prompt appears whenever isSaveNeeded
			// returns true.
			bool isSaveNeeded = this.isSaveNeeded();
			string message = "";
			DialogResult result;
			if (isSaveNeeded){
				message	= this.GetSaveMessage();
				result = this.MsgBox(message, "Save", MessageBoxButtons.YesNo);
				if (result == DialogResult.Yes) {
					retValue = this.SaveChart();
					if (!retValue) {
						e.Cancel = true;
						return;
					}//if
				} else {
					// On No, the dirty flags are cleared, and GetDataTable is called on the grid
					// if there is one.
					this.SetAllDirtyFlag(false);
					if (this.currentGrid != null) {
						this.currentGrid.GetDataTable();
					}//if
				}//if
			}//if

			#region UpdateUnsaveDataInOpenCharts
			if (this.currentModule != null) {
				// The closed chart gives up its slot, as the Categories, Keywords and Ratings charts do,
				// so the Projects table opens anew.
				currentModule.CloseCurrentMdiChild(this.currentChartIndex);
				// Other open charts are told about unsaved data for this chart type.
				currentModule.UpdateUnsavedDataInOpenCharts(this.currentChartTypeID);
				if (this.currentModule.toolsMenuUtility != null) {
					this.currentModule.toolsMenuUtility.SetCheckedStatus(MENU_ITEM_NAME, false);

				}//if
			}//if
			#endregion
		}//Form_Closing
		#endregion

		#region load chart
		#region load Chart
		public override bool LoadChart(int chartIndex, int currentid, string location, string size, string windowState) {
			// Stores the ID, then runs the one-argument load.
			this.currentID = currentid;
			bool retValue = this.LoadChart(chartIndex);
			return retValue;
		}//LoadChart
		#endregion

		#region load Chart
		public override bool LoadChart(int chartIndex, string fileName) {
			bool retValue = false;
			this.currentChartIndex = chartIndex;
			this.currentFilePath = fileName;

			retValue = this.LoadChart(chartIndex);

			return retValue;
		}//LoadChart
		#endregion

		#region load Chart
		public override bool LoadChart(int chartIndex) {
			bool retValue = false;
			this.currentChartIndex = chartIndex;
			this.currentFilePath = "";
			
			retValue = this.setData(chartIndex);
			if (retValue) {
				retValue = this.setInfoPanelView();
				if (retValue) {
					retValue = this.setGrid(chartIndex);
					if (retValue) {
						if (this.currentInfoPanelView != null) {
							// The title comes from the panel's label and, unlike in the keyword
							// view, is not replaced afterwards by the controller's title.
							this.currentChartTitle = this.currentInfoPanelView.labelChartTitle.Text;
							this.Text = this.currentChartTitle;
							this.currentInfoPanelView.Visible = true;
							this.currentInfoPanelView.currentDatagridView = this.currentGrid;
							this.currentInfoPanelView.Refresh();
						}//if

						if (this.currentGrid != null) {
							this.currentGrid.Visible = true;
							// The grid is filtered by the panel's currentID.
							this.currentGrid.ApplyFilter(this.currentInfoPanelView.currentID, false);
						}//if
						
						if (this.currentInfoPanelView != null) {
							this.currentInfoPanelView.SetStatusBar();
						}//if

					}//if
				}//if
			}//if
			
			if (retValue) {
				this.Visible = true;
				
				int panelHeight = panelToolBarHeight;
				if (this.currentInfoPanelView != null) {
					if (this.currentGrid != null) {
						// The panel is indented by the grid's left spacer plus its row header
						// width, and the grid is sized to begin at the panel's bottom edge.
						this.currentInfoPanelView.ResizePanel(this.ClientSize.Width, panelHeight, (this.currentGrid.spacerLeft + this.currentGrid.RowHeaderWidth));
						this.currentGrid.resizeGrid(this.Width, this.Height, (this.currentInfoPanelView.Top + this.currentInfoPanelView.Height));
					}//if

				}//if
			} else {
				// A failed step closes the window.
				this.Close();
			}//if
			return retValue;
		}//LoadChart
		#endregion

		#region setInfoPanelView
		public override bool setInfoPanelView() {
			bool retValue = false;
			// The panel is built before the grid, so currentGrid here is whatever it held at that
			// point; LoadChart assigns the new grid afterwards through currentDatagridView.
			this.currentInfoPanelView = new ProjectsInfoPanelView (this.suiteStatusBar, this.currentGrid, this.panelToolBarPanel);
			if (this.currentInfoPanelView != null) {
				this.currentInfoPanelView.mdiParent = this.mdiParent;
				this.currentInfoPanelView.currentModule = this.currentModule;
				this.currentInfoPanelView.InitializePanel(panelToolBarHeight);
				this.Controls.Add (this.currentInfoPanelView);
				// A new panel is never null, so this method returns true unless one of its calls
				// throws.
				retValue = true;
			}//if
			return retValue;
		}//setInfoPanelView
		#endregion

		#region SetProjectsGrid
		public override bool setGrid(int chartIndex) {
			bool retValue = false;
			Projects projects = new Projects();
			this.currentGrid = new ProjectDatagridView (projects.TABLE_NAME, this.suiteStatusBar, this.currentModule);

			if (this.currentGrid != null) {
				if (this.currentInfoPanelView != null) {
					// The grid's parent ID is read from the panel, so setInfoPanelView has to run
					// first.
					this.currentGrid.CurrentParentID = this.currentInfoPanelView.currentID;
				}//if

				this.currentGrid.mdiParent = this.mdiParent;
				this.currentGrid.Load ();
				if (this.currentInfoPanelView != null) {
					this.currentGrid.Top = (this.currentInfoPanelView.Top + this.currentInfoPanelView.Height);
				}//if

				this.currentGrid.Left = 0;
				retValue = true;
				projects = null;
			}//if

			if (retValue) {
				// Format "g" writes the name of the CurrentMode member, or its number if no member
				// matches.
				this.currentGrid.CurrentEditionTypeName = Enum.Format (typeof (Mode), this.CurrentMode, "g");
				this.Controls.Add(this.currentGrid);
			}//if
			
			// Returns true in every case.
			return true;
		}//setGrid
		#endregion
		#endregion

		#region ColumnName
		public override string getRowIDColumnName() {
			string retValue = "";
			if (this.currentGrid != null) {
				// Rows are identified by the grid's project ID column; with no grid, the result is
				// an empty string.
				retValue = this.currentGrid.COLUMNNAME_PROJECTID;
			}//if
			return retValue;
		}//getRowIDCoulmnName
		#endregion

		#region getNumberOfRows
		public override int getNumberOfRows() {
			int retValue = 0;
			if (this.currentGrid != null) {
				// Counts the rows in the grid's data table; with no grid, the result is 0.
				retValue = this.currentGrid.dataTable.Rows.Count;
			}//if
			return retValue;
		}//getNumberOfRows
		#endregion
		#endregion
	}//ProjectsChartView
}//namespace QuanoLix.easySuite.easyModules.zalteRex.Views.ChartView
