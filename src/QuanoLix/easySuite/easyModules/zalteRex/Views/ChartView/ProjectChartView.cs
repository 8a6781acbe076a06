/*
 * Shows one project record as a child window: an info panel across the top and a
 * ProjectAddEditFormView below it, linked through a ProjectChartController. A project ID is stored
 * in currentID before loading, either by the second constructor or by LoadChart(chartIndex, id),
 * because LoadChart(chartIndex) passes that field to both the panel and the form. Loading runs
 * setData, setInfoPanelView and setForm in order and closes the window if any of them returns
 * false. Resizing keeps the form under the panel, and printing is handed to the form. Saving goes
 * through the panel, then the form, then the module's available-panel and open-chart updates.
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
	/// Summary description for ProjectChartView.
	/// </summary>
	public class ProjectChartView : IChartView {
		#region Initialization
		private const string MODULENAME = "ProjectChartView.cs";
		private const string MENU_ITEM_NAME = "&Project";
	
		public ProjectChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule) {
			this.InitializeComponent();
			this.CurrentChartType = ChartTypes.Project;
			this.CurrentChartTypeID = (int)Enum.Parse (typeof (ChartTypes), ChartTypes.Project.ToString());

			this.panelToolBarHeight = paneltoolbarheight;
			this.suiteStatusBar = suitestatusbar;
			this.mdiParent = mdiparent;
			this.currentModule = currentmodule;

			// This constructor leaves currentID as it is, so the record to show has to come
			// through LoadChart(chartIndex, id).
			this.chartController = new ProjectChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
		}//cONSTRUCTOR:IChartView

		public ProjectChartView(int id, int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule) {
			this.InitializeComponent();
			this.currentID = id; 
			this.CurrentChartType = ChartTypes.Project;
			this.CurrentChartTypeID = (int)Enum.Parse (typeof (ChartTypes), ChartTypes.Project.ToString());

			this.panelToolBarHeight = paneltoolbarheight;
			this.suiteStatusBar = suitestatusbar;
			this.mdiParent = mdiparent;
			this.currentModule = currentmodule;

			// The same ID is passed to the controller, together with the chart type ID.
			this.chartController = new ProjectChartController(id, paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);

		}//Constructor:IChartView
		#endregion
		#region Miscellaneous
		#region Form_Load
		public override void Form_Load(object sender, System.EventArgs e) {
			try {
				this.AllowDrop = false;
				this.printDocument.DocumentName = this.Text;
				
				this.HScroll = true;				// Display horiz. scroll bar.
				this.VScroll = true;				// Display vertical scroll bar.
				this.AutoScroll = true;

			} catch (Exception ex) {
				// Setup errors are logged under this file's name and are not rethrown.
				errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
			}
		}//Form_Load
		#endregion

		#region Form_Resize
		public override void Form_Resize(object sender, System.EventArgs e) {
			try {
				//Position the panel at the top of the form.			
				if (this.currentInfoPanelView != null) {
					int top = 0;
					int panelLeft = 0;
					if (this.currentForm != null) {
						// The panel is indented by 10 only while a form is present. Both the panel
						// and the form are given the client width minus 8.
						panelLeft = 10;
					}//if

					this.currentInfoPanelView.ResizePanel(this.ClientSize.Width - 8, top, panelLeft);
				}//if

				if (this.currentForm != null) {
					int formHeight = this.ClientSize.Height;

					if (this.WindowState == FormWindowState.Maximized) {
						if (this.chartController != null) {
							if (this.chartController.suiteStatusBar != null) {
								// When the window is maximized, the form's height leaves out the
								// status bar but adds 4. For example, a 600-pixel client area with
								// a 22-pixel bar gives 600 - 22 + 4 = 582.
								formHeight = this.ClientSize.Height - this.chartController.suiteStatusBar.Height + 4;
							}//if

						}//if

					}//if

					if (this.currentInfoPanelView != null) {
						// The form begins at the panel's bottom edge.
						this.currentForm.ResizePanel(this.ClientSize.Width - 8, formHeight, (this.currentInfoPanelView.Top + this.currentInfoPanelView.Height));
				
					}//if

				}//if

				if (this.currentInfoPanelView != null) {
					this.currentInfoPanelView.SetGroupColumnsBounds();
				}//if

				this.BringPanelToolBarToFront();

				if (this.chartController != null) {
					// If a window in the normal state has its top above the controller's toolbar
					// height, the move handler and SetHeight run again for the new position.
					if ((this.Top < this.chartController.panelToolBarHeight) && (this.WindowState == System.Windows.Forms.FormWindowState.Normal)) {
						this.Form_Move(sender, e);
						this.SetHeight();
					}//if
				}//if

			} catch (Exception ex) {
				// Resize errors are logged and are not rethrown.
				errorLogger.LogError(MODULENAME, "Form_Resize()", ex.Message, ex.StackTrace, ex);
			}
		}//Form_Resize
		#endregion

		#region closingForm
		public override void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			bool retValue = false;
			// As in the keyword view, a form closed by its project's delete is not asked about.
			bool isSaveNeeded = !this.isDeleting && this.isSaveNeeded();
			string message = "";
			DialogResult result;
			if (isSaveNeeded){
				message	= this.GetSaveMessage();
				// The prompt text comes from GetSaveMessage and is shown through the view's own
				// MsgBox.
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
				// The closed form gives up its slot, as the Projects table does, so Save All leaves it.
				this.currentModule.CloseCurrentMdiChild(this.currentChartIndex);
				// Open charts are then told about unsaved data for this chart type, and the
				// Project menu item is unchecked.
				this.currentModule.UpdateUnsavedDataInOpenCharts(this.currentChartTypeID);
				if (this.currentModule.toolsMenuUtility != null) {
					this.currentModule.toolsMenuUtility.SetCheckedStatus(MENU_ITEM_NAME, false);
				}//if
			}//if
			#endregion
	}//Form_Closing
		#endregion
		
		#region LoadChart
		public override bool LoadChart(int chartIndex, int id) {
			bool retValue = false;
			this.currentChartIndex = chartIndex;
			// The ID is stored before delegating because the one-argument overload reads currentID
			// for both the panel and the form.
			this.currentID = id;

			retValue = this.LoadChart(chartIndex);
			return retValue;
		}//LoadChart
		#endregion

		#region LoadChart
		public override bool LoadChart(int chartIndex) {
			bool retValue = false;
			this.currentChartIndex = chartIndex;
			this.currentFilePath = "";
			
			retValue = this.setData(chartIndex);
			if (retValue) {
				retValue = this.setInfoPanelView(chartIndex, this.currentID);
				if (retValue) {
					retValue = this.setForm(chartIndex, this.currentID);
					if (retValue) {
						if (this.currentInfoPanelView != null) {
							this.currentChartTitle = this.currentInfoPanelView.labelChartTitle.Text;
							this.Text = this.currentChartTitle;
							this.currentInfoPanelView.Visible = true;
							// The panel was constructed before the form existed, so the new form
							// is handed to it here.
							this.currentInfoPanelView.currentForm = this.currentForm;
							this.currentInfoPanelView.Refresh();

							if (this.currentForm != null) {
								this.currentForm.Visible = true;
							}//if
							
							this.currentInfoPanelView.SetStatusBar();
						}//if

					}//if
				}//if
			}//if
			
			if (retValue) {
				if (this.chartController != null) {
					this.Text = this.chartController.currentChartTitle;
				}//if

				if (this.currentInfoPanelView != null) {
					int panelHeight = 0;
					// The panel sits at the top with a left offset of 10, and the form fills the
					// client area beneath it.
					this.currentInfoPanelView.ResizePanel(this.ClientSize.Width, panelHeight, 10);

					if (this.currentForm != null) {
						this.currentForm.ResizePanel(this.ClientSize.Width, this.ClientSize.Height, this.currentInfoPanelView.Top + this.currentInfoPanelView.Height);
					}//if

				}//if
			} else {
				// A failed step closes the window.
				this.Close();
			}//if

			return retValue;
		}//LoadChart
		#endregion
		
		#region set Form
		public override bool setForm(int chartIndex, int id) {
			Projects projects = new Projects();
            // The form receives the ID and the current data row. It is placed under the panel only
            // when a panel exists.
            this.currentForm = new ProjectAddEditFormView(id, this.mdiParent, this.currentModule, this.currentDataRow);
			if (this.currentForm != null) {
				this.currentForm.Load();
				if (this.currentInfoPanelView != null) {
					this.currentForm.Top = (this.currentInfoPanelView.Top + this.currentInfoPanelView.Height);
					this.currentForm.Left = 0;
				}//if

				this.Controls.Add(this.currentForm);
			}//if

			projects = null;
			// Returns true in every case.
			return true;
		}//setForm

		#endregion

		#region setInfoPanelView
		public override bool setInfoPanelView(int chartIndex) {
			// This overload reads the stored currentID. The two-argument overload below takes the
			// ID explicitly, and that is the one LoadChart uses. Both return true in every case.
			this.currentInfoPanelView = new ProjectInfoPanelView (this.currentID, this.suiteStatusBar, this.currentForm, this.currentChartNumber, this.currentModule, this.mdiParent, this.panelToolBarPanel);
			if (this.currentInfoPanelView != null) {
				this.currentInfoPanelView.InitializePanel (this.panelToolBarHeight, chartIndex, this.currentChartNumber);
				int top = 0;
				this.currentInfoPanelView.ResizePanel (this.Width, top);
				this.Controls.Add (this.currentInfoPanelView);
			}//if
			return true;
		}//setInfoPanelView
		#endregion

		#region setInfoPanelView
		public override bool setInfoPanelView(int chartIndex, int id) {
			this.currentInfoPanelView = new ProjectInfoPanelView (id, this.suiteStatusBar, this.currentForm, this.currentChartNumber, this.currentModule, this.mdiParent, this.panelToolBarPanel);
			if (this.currentInfoPanelView != null) {
				this.currentInfoPanelView.InitializePanel (this.panelToolBarHeight, chartIndex, this.currentChartNumber);
				int top = 0;
				this.currentInfoPanelView.ResizePanel (this.Width, top);
				this.Controls.Add (this.currentInfoPanelView);
			}//if
			return true;
		}//setInfoPanelView
		#endregion
		#endregion

		#region Printing
		#region document_PrintPage
		public override void document_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e) {
			this.printDocument.DocumentName = this.Text;
			if (this.printDialog != null) {
				// Printer settings come from the print dialog when one exists, and otherwise from
				// the page setup dialog; the page itself is drawn by the form.
				this.printerSettings = this.printDialog.PrinterSettings;
			} else if (this.pageSetupDialog != null) {
				this.printerSettings = this.pageSetupDialog.PrinterSettings;
			}//if

			if (this.currentForm != null) {
				this.currentForm.Print(sender, e,this.pageSetupDialog, this.printPreviewDialog, this.printDialog, this.printerSettings);
			}//if
		}//document_PrintPage
		#endregion
		#endregion

		#region ColumnName
		public override string getRowIDColumnName() {
			string retValue = "";
			if (this.currentForm != null) {
			}//if
			// Returns an empty string in every case.
			return retValue;
		}//getRowIDCoulmnName
		#endregion

		#region Save
		public override bool SaveChart() {
			bool retValue = false;
			if (this.currentInfoPanelView != null) {
				retValue = this.currentInfoPanelView.Save();
			}//if

			if (retValue) {
				if (this.currentForm != null) {
					retValue = this.currentForm.Save();
					if (retValue) {
						if (this.currentInfoPanelView != null) {
							// After a successful form save, the panel takes the form's currentID,
							// so both refer to the same record.
							this.currentInfoPanelView.currentID = this.currentForm.currentID;
						}//if
					}//if
				}//if
			}//if

			if (retValue) {
				this.setAllDirtyFlag(false);
				// The result also depends on the module updates. A save whose available-panel or
				// open-chart update fails returns false, even though the dirty flags are already
				// cleared.
				retValue = this.currentModule.UpdateAvailablePanel();
				if (retValue) {
					retValue = this.currentModule.UpdateOpenCharts();
				}//if
			}//if
			return retValue;
		}//Save
		#endregion
	}//ProjectChartView
}//namespace QuanoLix.easySuite.easyModules.zalteRex.Views.ChartView
