/*
 * Shows the Columns chart as an MDI child. It builds a ColumnChartController for the Columns chart
 * type. LoadChart asks that controller for the chart's data, then builds a ColumnInfoPanelView
 * with a ColumnDatagridView below it, links the two and lays them out. The info panel's currentID
 * is also the grid's parent ID and filter, so the panel has to exist before the grid. Saving goes
 * through the info panel first and then the grid and any form. Closing asks to save dirty parts,
 * then has the module drop the window and unchecks its menu item through toolsMenuUtility.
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
	/// Summary description for ColumnChartView.
	/// </summary>
	public class ColumnChartView : IChartView {
		#region Initialization
		private const string MODULENAME = "ColumnChartView.cs";
		/// <summary>
		/// Menu text unchecked through the module's toolsMenuUtility when this window closes; the
		/// ampersand marks the access key.
		/// </summary>
		private const string MENU_ITEM_NAME = "C&olumns";
		///----------------------------------------------------------------------
		public ColumnChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule) {
			// The parameterless IChartView constructor has already run here and set the Projects
			// type and an IChartController; this call wires the form's controls and events, and
			// the lines below replace the type and controller.
			InitializeComponent();
			this.panelToolBarHeight = paneltoolbarheight;
			this.suiteStatusBar = suitestatusbar;
			this.mdiParent = mdiparent;
			this.currentModule = currentmodule;

			this.CurrentChartType = ChartTypes.Columns;
			// Parsing the name of the same enum member gives back that member, so this equals
			// (int)ChartTypes.Columns.
			this.CurrentChartTypeID = (int)Enum.Parse (typeof (ChartTypes), ChartTypes.Columns.ToString());

			// Since Columns is 10, the controller is built for chart type ID 10 and takes the
			// place of the one the base constructor made.
			this.chartController = new ColumnChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
		}//Constructor:IChartView
		#endregion

		#region Miscellaneous
		#region Form_Load
		/// <summary>
		/// Overrides the base handler without calling it, so it repeats the scrolling setup and
		/// adds the drop setting and the print document's name, taken from whatever Text holds at
		/// load time.
		/// </summary>
		public override void Form_Load(object sender, System.EventArgs e) {
			try {
				this.AllowDrop = false;
				this.printDocument.DocumentName = this.Text;

				this.HScroll = true;// Display horiz. scroll bar.
				this.VScroll = true;// Display vertical scroll bar.
				this.AutoScroll = true;

			} catch (Exception ex) {
				// An exception here is logged under this file's module name, and the window still
				// opens.
				errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
			}
		}//Form_Load
		#endregion
		#region closingForm
		/// <summary>
		/// The save prompt is skipped while a delete is in progress. The menu and panel cleanup
		/// below runs whenever the window closes, whether or not anything was saved.
		/// </summary>
		public override void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			bool retValue = false;
			bool isSaveNeeded = false;
			string message = "";
			DialogResult result;
			// The close is cancelled when the chosen save fails, so the unsaved edits stay in the
			// window.
			if (!this.isDeleting) {
				isSaveNeeded = this.isSaveNeeded();
				if (isSaveNeeded) {
					if ((this.chartController != null) && (this.currentInfoPanelView != null)) {
						message = "Do you want to save changes?";
						if (this.currentInfoPanelView.labelChartTitle != null) {
							message = "Do you want to save changes to " + this.currentInfoPanelView.labelChartTitle.Text + "?";
						}//if

						// The question goes through the controller's MsgBox; answering No clears
						// the dirty flags of the window and all its parts before the close goes
						// on.
						result = this.chartController.MsgBox(message, "Save", MessageBoxButtons.YesNo);
						if (result == DialogResult.Yes) {
							retValue = this.SaveChart();
							if (!retValue) {
								e.Cancel = true;
								return;
							}//if
						} else {
							this.setAllDirtyFlag(false);
						}//if
					}//if
				}//if
			}//if
			#region UpdateAvailablePanel
			// The module is told to drop the child at currentChartIndex, and the associations
			// panel is reset with 0.
			if (this.chartController != null) {
				if (this.chartController.currentModule != null) {
					this.chartController.currentModule.CloseCurrentMdiChild(currentChartIndex);
					this.chartController.currentModule.UpdateAssociationsPanel(0);
					if (this.chartController.currentModule.toolsMenuUtility != null) {
						this.chartController.currentModule.toolsMenuUtility.SetCheckedStatus(MENU_ITEM_NAME, false);
					}//if
				}//if
			}//if
			#endregion
		}//Form_Closing
		#endregion

		#region load chart
		#region load Chart
		/// <summary>
		/// Each step runs only if the one before it succeeded. setData has the controller load the
		/// chart's info data, setInfoPanelView builds the panel, and setGrid builds the grid with
		/// the panel's currentID as its parent ID, so these steps must keep this order.
		/// </summary>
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
							this.currentChartTitle = this.currentInfoPanelView.labelChartTitle.Text;
							this.Text = this.currentChartTitle;
							this.currentInfoPanelView.Visible = true;
							// The panel was built before the grid existed, so it is handed the
							// grid here.
							this.currentInfoPanelView.currentDatagridView = this.currentGrid;
							this.currentInfoPanelView.Refresh();
						}//if

						if (this.currentGrid != null) {
							this.currentGrid.Visible = true;
							// Filters the grid's rows by the same ID the panel took from the
							// module.
							this.currentGrid.ApplyFilter(this.currentInfoPanelView.currentID, false);
						}//if
						
						if (this.currentInfoPanelView != null) {
							this.currentInfoPanelView.SetStatusBar();
						}//if

					}//if
				}//if
			}//if
			
			if (retValue) {
				if (this.chartController != null) {
					// If the Text set above changed, the TextChanged handler has already copied it
					// into the controller's title, so this writes the same text back.
					this.Text = this.chartController.currentChartTitle;
				}//if

				this.Visible = true;
				
				// The panel is placed at the toolbar height and indented by the grid's left spacer
				// plus its row header width; the grid is then sized to start at the panel's bottom
				// edge.
				int panelHeight = panelToolBarHeight;
				if (this.currentGrid != null) {
					if (this.currentInfoPanelView != null) {
						this.currentInfoPanelView.ResizePanel(this.ClientSize.Width, panelHeight, (this.currentGrid.spacerLeft + this.currentGrid.RowHeaderWidth));
						this.currentGrid.resizeGrid(this.Width, this.Height, (this.currentInfoPanelView.Top + this.currentInfoPanelView.Height));
					}//if
				}//if
			} else {
				// Close runs Form_Closing, so the module still drops this window and unchecks its
				// menu item when loading fails.
				this.Close();
			}//if

			// Runs whether or not the chart loaded.
			if (this.currentModule != null) {
				this.currentModule.EnableMenuItems();
			}//if
			return retValue;
		}//LoadChart
		#endregion

		#region setInfoPanelView
		/// <summary>
		/// Builds a new ColumnInfoPanelView, gives it the module's currentModuleID as its ID, and
		/// adds it at the top edge; LoadChart later moves it down to the toolbar height.
		/// </summary>
		public override bool setInfoPanelView() {
			bool retValue = false;
			this.currentInfoPanelView = new ColumnInfoPanelView (this.suiteStatusBar, this.currentGrid, this.currentModule, this.panelToolBarPanel);
			if (this.currentInfoPanelView != null) {
				this.currentInfoPanelView.mdiParent = this.mdiParent;

				if (this.currentModule != null) {
					this.currentInfoPanelView.currentID = this.currentModule.currentModuleID;
				}//if

				this.currentInfoPanelView.InitializePanel (panelToolBarHeight);
				retValue = true;
				if (retValue) {
					int top = 0;
					this.currentInfoPanelView.ResizePanel (this.Width, top);
					this.Controls.Add (this.currentInfoPanelView);
				}//if

			}//if

			return retValue;
		}//setInfoPanelView
		#endregion

		#region SetKeywordsGrid
		/// <summary>
		/// Must run after setInfoPanelView, because the grid takes the panel's currentID as its
		/// parent ID and is placed at the panel's bottom edge.
		/// </summary>
		public override bool setGrid(int chartIndex) {
			bool retValue = false;
			Columns columnsDAO = new Columns();
			this.currentGrid = new ColumnDatagridView (columnsDAO.TABLE_NAME, this.suiteStatusBar, this.currentModule);

			if (this.currentGrid != null) {
				if (this.currentInfoPanelView != null) {
					this.currentGrid.CurrentParentID = this.currentInfoPanelView.currentID;
				}//if

				this.currentGrid.mdiParent = this.mdiParent;
				this.currentGrid.Load ();
				if (this.currentInfoPanelView != null) {
					this.currentGrid.Top = (this.currentInfoPanelView.Top + this.currentInfoPanelView.Height);
				}//if

				this.currentGrid.Left = 0;
				// The Columns instance is only needed for its table name.
				columnsDAO = null;
				retValue = true;

				if (retValue) {
					// The "g" format gives the Mode member's name, so a CurrentMode left at its
					// default of Trial gives "Trial".
					this.currentGrid.CurrentEditionTypeName = Enum.Format (typeof (Mode), this.CurrentMode, "g");
					this.Controls.Add(this.currentGrid);
				}//if

			}//if

			return true;
		}//setGrid
		#endregion
		#endregion

		#region SaveChart
		/// <summary>
		/// The grid and form are saved only if the info panel saved. The result is the grid's save
		/// when a grid exists, the form's own result is not used, and dirty flags are cleared only
		/// on success. Unlike the base SaveChart, this version saves no links view and reloads no
		/// other open charts.
		/// </summary>
		public override bool SaveChart() {
			bool retValue = false;
			if (this.currentInfoPanelView != null) {
				retValue = this.currentInfoPanelView.Save();
			}//if
			if (retValue) {
				if (this.currentGrid != null) {
					retValue = this.currentGrid.Save();
				}//if
				if (this.currentForm != null) {
					this.currentForm.Save();
					if (this.currentModule != null) {
						this.currentModule.UpdateAvailablePanel();
					}//if
				}//if
			}//if

			if (retValue) {
				this.setAllDirtyFlag(false);
			}//if
			return retValue;
		}//SaveChart
		#endregion

		#region ColumnName
		/// <summary>
		/// Returns the grid's ID column name, or an empty string while no grid has been built.
		/// </summary>
		public override string getRowIDColumnName() {
			string retValue = "";
			if (this.currentGrid != null) {
				retValue = this.currentGrid.COLUMNNAME_ID;
			}//if
			return retValue;
		}//getRowIDCoulmnName
		#endregion
		#endregion
	}//ColumnChartView
}//namespace QuanoLix.easySuite.easyModules.zalteRex.Views.ChartView
