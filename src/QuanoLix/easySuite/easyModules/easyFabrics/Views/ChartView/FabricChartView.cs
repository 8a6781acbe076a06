using System;
using System.Windows.Forms;
using System.Drawing.Printing;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.ChartController;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.ChartView
{
	/// <summary>
	/// Fabric chart view
	/// </summary>
	public class FabricChartView : IChartView
	{
		// Module name for debugging purpose
		private const string MODULENAME = "FabricChartView.cs";

		// Module name for window item name on menu
		private const string MENU_ITEM_NAME = "&Fabric";				

		/// <summary>
		/// FabricChart constructor
		/// </summary>
		/// <param name="paneltoolbarheight">Toolbar panel height</param>
		/// <param name="suitestatusbar">Suite status bar view</param>
		/// <param name="mdiparent">MDI parent form</param>
		/// <param name="currentmodule">Current module</param>
		public FabricChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule) : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			CurrentChartType = IChartView.ChartTypes.Fabric;
			// Parsing the enum's own name back gives the same value as casting Fabric to int
			// directly.
			CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Fabric.ToString());

			panelToolBarHeight = paneltoolbarheight;
			suiteStatusBar = suitestatusbar;
			mdiParent = mdiparent;
			currentModule = currentmodule;
			// The controller is built without an ID here, so this constructor suits a window
			// opened with no existing fabric.
			chartController = new FabricChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, CurrentChartTypeID);
		}

		/// <summary>
		/// Constructor for opening a chart with an ID
		/// </summary>
		/// <param name="id">ID of chart</param>
		/// <param name="paneltoolbarheight">Toolbar panel height</param>
		/// <param name="suitestatusbar">Suite status bar view</param>
		/// <param name="mdiparent">MDI parent form</param>
		/// <param name="currentmodule">Current module</param>
		public FabricChartView(int id, int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule) : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			currentID = id;
			CurrentChartType = IChartView.ChartTypes.Fabric;
			CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Fabric.ToString());

			panelToolBarHeight = paneltoolbarheight;
			suiteStatusBar = suitestatusbar;
			mdiParent = mdiparent;
			currentModule = currentmodule;
			// The ID goes to both the view and the controller, so each of them starts on the same
			// fabric.
			chartController = new FabricChartController(id, paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, CurrentChartTypeID);
		}

		/// <summary>
		/// Form_Load event procedure for Fabric chart view
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event parameters</param>
		public override void Form_Load(Object sender, EventArgs e)
		{
			// A failure here is only logged, so the window still opens with whatever properties
			// were set before the error.
			try
			{
				AllowDrop = false;
				// The print job takes the window title as it is at load time. Printing sets it
				// again in case the title has changed since.
				printDocument.DocumentName = Text;
				HScroll = true;
				VScroll = true;
				AutoScroll = true;
			}
			catch(Exception args)
			{
				errorLogger.LogError(MODULENAME, "Form_Load()", args.Message, args.StackTrace, args);
			}
		}

		/// <summary>
		/// Form_Resize event procedure for Fabric chart view
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event parameters</param>
		public override void Form_Resize(Object sender, EventArgs e)
		{
			int intChartHeight;

			try
			{
				if (currentInfoPanelView != null)
				{
					int x, y;

					x = 0;
					y = 0;

					// With an edit form below it, the info panel is pushed down 10 pixels instead
					// of sitting at the top.
					if (currentForm != null)
					{
						y = 10;
					}

					// The 8 pixels taken from the width leave room for the window border or the
					// scroll bar.
					currentInfoPanelView.ResizePanel(ClientSize.Width - 8, x, y);
				}

				if (currentForm != null)
				{
					// The form's height is the client height unless the window is maximized. Then
					// the status bar height is taken off, less 4. For example, a client height of
					// 600 with a 24-pixel bar gives 580.
					intChartHeight = ClientSize.Height;
					
					if (WindowState == FormWindowState.Maximized)
					{
						if (chartController != null)
						{
							if (chartController.suiteStatusBar != null)
							{
								intChartHeight = ClientSize.Height - chartController.suiteStatusBar.Height + 4;
							}
						}
					}

					if (currentInfoPanelView != null)
					{
						// The form starts just under the info panel, so the panel must be resized
						// first for its Top and Height to be current.
						currentForm.ResizePanel(ClientSize.Width - 8, intChartHeight, currentInfoPanelView.Top + currentInfoPanelView.Height);
					}
				}

				if (currentInfoPanelView != null)
				{
					currentInfoPanelView.SetGroupColumnsBounds();
				}

				BringPanelToolBarToFront();

				if (chartController != null)
				{
					// A normal-state window whose top edge is above the toolbar height is moved
					// down and its height recalculated, so the toolbar does not cover it.
					if (Top < chartController.panelToolBarHeight && WindowState == FormWindowState.Normal)
					{
						Form_Move(sender, e);
						SetHeight();
					}
				}
			}
			catch(Exception args)
			{
				errorLogger.LogError(MODULENAME, "Form_Resize()", args.Message, args.StackTrace, args);
			}
		}

		/// <summary>
		/// Form_Closing event procedure for Fabric chart view
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event parameters</param>
		public override void Form_Closing(Object sender, System.ComponentModel.CancelEventArgs e)
		{
			bool saved = false;
			bool isSaveNeeded = false;
			string strSaveMessage;

			DialogResult dlgResult;

			// When nothing is dirty, or the fabric is being deleted (as IChartView.Form_Closing
			// skips it then), no prompt is shown and closing goes straight to the module updates
			// below.
			isSaveNeeded = !isDeleting && this.isSaveNeeded();

			if (isSaveNeeded == true)
			{
				strSaveMessage = GetSaveMessage();
				dlgResult = MsgBox(strSaveMessage, "Save", MessageBoxButtons.YesNo);

				if (dlgResult == DialogResult.Yes)
				{
					// The close is cancelled when the save returns false, so the unsaved edits
					// stay in the window.
					saved = SaveChart();

					if (saved == false)
					{
						e.Cancel = true;
						return;
					}
				}
				else
				{
					// Choosing No clears the dirty flags and reloads the grid's table, which
					// throws away the edits held in memory.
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
				// Other open charts are told this chart type's unsaved state may have changed.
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
		/// <param name="chartIndex">Chart index of current user selected on Opener window</param>
		/// <param name="id">Current ID of the database table</param>
		/// <returns>true is returned if it is successfully loaded, false otherwise</returns>
		public override bool LoadChart(int chartIndex, int id)
		{
			bool returnValue = false;

			currentChartIndex = chartIndex;
			currentID = id;

			// currentID must be set before the single-argument overload runs, because that
			// overload passes it on to the info panel and the form.
			returnValue = LoadChart(chartIndex);

			return returnValue;
		}

		/// <summary>
		/// Loads chart view
		/// </summary>
		/// <param name="chartIndex">Chart index of current user selected on Opener window</param>
		/// <returns>true is returned if it is successfully loaded, false otherwise</returns>
		public override bool LoadChart(int chartIndex)
		{
			bool returnValue = false;

			currentChartIndex = chartIndex;
			// The file path is always cleared, so a chart loaded through here never keeps an
			// earlier path.
			currentFilePath = "";

			// Load data
			returnValue = setData(chartIndex);
			if (returnValue == true)
			{
				// Load info panel view
				returnValue = setInfoPanelView(chartIndex, currentID);
				// The form depends on the info panel's position and is built only after the panel
				// succeeds.
				if (returnValue == true)
				{
					// Load add/edit form view
					returnValue = setForm(chartIndex, currentID);
					if (returnValue == true)
					{
						if (currentInfoPanelView != null)
						{
							// The window title comes from the info panel's title label. On success
							// it is replaced below by the controller's title.
							currentChartTitle = this.currentInfoPanelView.labelChartTitle.Text;
							this.Text = currentChartTitle;
							currentInfoPanelView.Visible = true;
							// The panel gets the form only after both exist. The panel's
							// constructor was given currentForm before the form had been built
							// here.
							currentInfoPanelView.currentForm = currentForm;
							currentInfoPanelView.Refresh();

							if (currentForm != null)
							{
								currentForm.Visible = true;
							}
					
							currentInfoPanelView.SetStatusBar();
						}
					}
				}
			}

			if (returnValue == true)
			{
				if (chartController != null)
				{
					this.Text = chartController.currentChartTitle;
				}

				if (currentInfoPanelView != null)
				{
					int yLocation;

					yLocation = 0;
					currentInfoPanelView.ResizePanel(this.ClientSize.Width, yLocation, 10);

					if (currentForm != null)
					{
						currentForm.ResizePanel(this.Width, this.Height, currentInfoPanelView.Top + currentInfoPanelView.Height);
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
		/// Initializes add/edit form view
		/// </summary>
		/// <param name="chartIndex">Chart Index of current user selected on Opener window</param>
		/// <param name="id">Current ID of the database table</param>
		/// <returns>true is returned if it is successfully loaded, false otherwise</returns>
		public override bool setForm(int chartIndex, int id)
		{
			QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics fabrics;

			fabrics = new Fabrics();

			// currentDataRow is passed as it stands, so setData must have filled it first.
			currentForm = new FabricAddEditFormView(id, mdiParent, currentModule, currentDataRow);

			if (currentForm != null)
			{
				currentForm.Load();

				if (currentInfoPanelView != null)
				{
					// The form is placed under the info panel only when the panel already exists.
					// Otherwise it keeps its default position.
					currentForm.Top = currentInfoPanelView.Top + currentInfoPanelView.Height;
					currentForm.Left = 0;
				}

				Controls.Add(currentForm);
			}

			fabrics = null;

			// This always returns true, so a form that fails to load does not stop LoadChart.
			return true;
		}

		/// <summary>
		/// Sets info panel view
		/// </summary>
		/// <param name="chartIndex">Chart Index of current user selected on Opener window</param>
		/// <returns>true is returned if it is successfully loaded, false otherwise</returns>
		public override bool setInfoPanelView(int chartIndex)
		{
			// This overload uses the stored currentID, unlike the overload that takes an ID.
			currentInfoPanelView = new FabricInfoPanelView(currentID, suiteStatusBar, currentForm, currentChartNumber, currentModule, mdiParent);

			if (currentInfoPanelView != null)
			{
				currentInfoPanelView.InitializePanel(panelToolBarHeight);

				int yLocation;
				yLocation = 0;
				currentInfoPanelView.ResizePanel(this.Width, yLocation);

				Controls.Add((Control)currentInfoPanelView);
			}

			return true;
		}

		/// <summary>
		/// Initializes info panel view
		/// </summary>
		/// <param name="chartIndex">Chart Index of current user selected on Opener window</param>
		/// <param name="id">Current ID of the database table</param>
		/// <returns>true is returned if it is successfully loaded, false otherwise</returns>
		public override bool setInfoPanelView(int chartIndex, int id)
		{
			currentInfoPanelView = new FabricInfoPanelView(id, suiteStatusBar, currentForm, currentChartNumber, currentModule, mdiParent);

			if (currentInfoPanelView != null)
			{
				currentInfoPanelView.InitializePanel(panelToolBarHeight);

				int yLocation;
				yLocation = 0;
				currentInfoPanelView.ResizePanel(this.Width, yLocation);

				Controls.Add(currentInfoPanelView);
			}

			// This always returns true, so LoadChart's check after this call never fails.
			return true;
		}

		/// <summary>
		/// Printing event procedure
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments including graphics</param>
		public override void document_PrintPage(object sender, PrintPageEventArgs e)
		{
			printDocument.DocumentName = Text;

			// The print dialog's printer settings win over the page setup dialog's. When neither
			// dialog exists, the earlier printerSettings are kept.
			if (printDialog != null)
			{
				printerSettings = printDialog.PrinterSettings;
			}
			else if (pageSetupDialog != null)
			{
				printerSettings = pageSetupDialog.PrinterSettings;
			}

			// Printing Form
			if (currentForm != null)
			{
				currentForm.Print(sender, e, pageSetupDialog, printPreviewDialog, printDialog, printerSettings);
			}
		}

		/// <summary>
		/// Returns column name of ID column
		/// </summary>
		/// <returns>Column name of ID column</returns>
		public override string getRowIDColumnName()
		{
			// This always returns an empty string, because this chart has no grid whose ID column
			// could be named.
			string columnName = "";

			return columnName;
		}
		
		/// <summary>
		/// Saves changes on form
		/// </summary>
		/// <returns>true is returned if save is successful, false otherwise</returns>
		public override bool SaveChart()
		{
			bool returnValue = false;

			// Saves info panel
			if (currentInfoPanelView != null)
			{
				// The info panel is saved first. If it fails, or no panel exists, the form is not
				// saved at all.
				returnValue = currentInfoPanelView.Save();
			}

			if (returnValue == true)
			{
				// Saves add/edit form
				if (currentForm != null)
				{
					returnValue = currentForm.Save();

					// Update ID on info panel when adding new fabric from form
					if (returnValue == true)
					{
						if (currentInfoPanelView != null)
						{
							// A newly added fabric gets its ID when the form is saved. It is
							// copied to the panel so later saves update that record instead of
							// adding a new one.
							currentInfoPanelView.currentID = currentForm.currentID;
						}
					}
				}
			}

			if (returnValue == true)
			{
				setAllDirtyFlag(false);
				// currentModule is not null-checked here, unlike in Form_Closing.
				returnValue = currentModule.UpdateAvailablePanel();
				if (returnValue == true)
				{
					returnValue = currentModule.UpdateOpenCharts();
				}
			}

			return returnValue;
		}
	}
}
