/*
 * Keeps the chart windows of a websites module in a slot array and handles opening, switching
 * between and closing them, and keeps the File, Edit and Tools menus and the options panel buttons
 * in step with the current chart. Opening turns an integer into a chart type and reuses an open
 * chart of that type if there is one, except for website chart views. Otherwise it builds a view
 * in GetCurrentChart, gives it the next slot in initializeChart and loads it. switchToChart then
 * shows it and records it, and the saved window state is applied last. Nearly every method reads
 * or writes the shared currentChart field. Closing a chart saves its geometry as the default for
 * the next new chart and then picks another open chart as current. Category lookups load their
 * DataTables once and reuse them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.PanelView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyWebsites.ConfigDAO;
using QuanoLix.easySuite.Views.StatusBarView;
using System.Data;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.OpenChartsController
{
	/// <summary>
	/// Holds one module's chart windows: the parent form, toolbar panel, status bar and side panel
	/// passed to each new view, and the slot array with its counters.
	/// </summary>
	public class OpenChartsManager
	{	
		#region DEFINITIONS
		//PROPERTIES
		public IChartView currentChart;

		public System.Windows.Forms.Form mdiParent;
		public System.Windows.Forms.Panel parentToolBarPanel;
		public AvailableWebsitesPanelView availableWebsitesPanelView;
		public SuiteStatusBar suiteStatusBar;
		public easyModule currentModule;

		/// <summary>
		/// True only while CloseChart(int, bool) runs; it is lowered again at that method's end.
		/// </summary>
		public bool isClosingCurrentChart = false;
		#endregion

		#region OPENED CHARTS
		/// <summary>
		/// Slot array indexed by nextOpenedChartIndex. It starts with 100 slots and initializeChart
		/// doubles it when the counter reaches the end. Closed charts leave null holes rather than
		/// shifting the others.
		/// </summary>
		public IChartView [] openedCharts = new IChartView[100];
		/// <summary>
		/// Incremented before use, so the first chart goes into slot 1 and slot 0 stays empty
		/// unless ResetOpenedCharts compacts the array. Only a failed open in switchToChart moves
		/// it back.
		/// </summary>
		private int nextOpenedChartIndex = 0;
		/// <summary>
		/// Counts loads of website chart views and is passed to their LoadChart. In the code shown
		/// it is only ever incremented.
		/// </summary>
		private int nextWebsiteChartIndex = 0;
		#endregion
		#region PRIVATE VARIABLES
		/// <summary>
		/// Cache filled on the first GetCategoryID call and reused by every later call.
		/// </summary>
		private DataTable categoriesDataTable;
		/// <summary>
		/// Cache filled by the first GetCategoryItemID call for the category it was given. Later
		/// calls reuse it whatever categoryID they pass, and GetCategoryItemName searches it once
		/// it exists.
		/// </summary>
		private DataTable categoryItemsDataTable;
		#endregion

		/// <summary>
		/// Leaves the parent form, panels, status bar and module null. Methods that need them check
		/// for null and skip that work.
		/// </summary>
		public OpenChartsManager()
		{
		}
		/// <summary>
		/// Stores the shared UI objects that every chart view built by GetCurrentChart receives.
		/// </summary>
		public OpenChartsManager(Panel parenttoolbarpanel,Form mdiparent, SuiteStatusBar suitestatusbar, AvailableWebsitesPanelView availablewebsitespanelview, easyModule currentmodule)
		{
			parentToolBarPanel = parenttoolbarpanel;
			mdiParent = mdiparent;
			suiteStatusBar = suitestatusbar;
			availableWebsitesPanelView = availablewebsitespanelview;
			currentModule = currentmodule;
		}

		//OPEN CHART
		public bool  OpenChart(int chartTypeID, int id)
		{
			// Stays false when there is no module or no module preference, and then no chart is
			// opened.
			bool success = false;
			// Enum.Parse reads the number's digits and does not throw for a numeric value outside
			// the enum.
			IChartView.ChartTypes chartType = (IChartView.ChartTypes)System.Enum.Parse(typeof(IChartView.ChartTypes),chartTypeID.ToString());

			FormWindowState windowState = this.getWindowState();
			if(currentModule != null)
			{
				if(currentModule.modulePreference != null)
				{
					// Location, size and window state saved from the last closed chart are used
					// for the new one.
					string location = currentModule.modulePreference.NewChart_Window_Location;
					string size = currentModule.modulePreference.NewChart_Window_Size;
					string windowStateText = currentModule.modulePreference.NewChart_Window_WindowState;

					// An open current chart overrides the saved state, so a new chart opens
					// maximized if the current one is maximized.
					if(currentChart != null)
					{
						windowStateText = currentChart.WindowState.ToString();
					}
					success = this.OpenChart(chartTypeID, id, location, size, windowStateText);
				}

			}
			return success;
		}

		/// <summary>
		/// Full open path: reuse an existing chart, or build, slot, load and show a new one. Then
		/// refresh the menus, apply the window geometry and update the associations panel for the
		/// new current chart.
		/// </summary>
		public bool  OpenChart(int chartTypeID, int id, string location, string size, string windowState)

		{
			bool success = false;
			this.setCursor(Cursors.WaitCursor, "Opening Chart...");

			IChartView.ChartTypes chartType = (IChartView.ChartTypes)System.Enum.Parse(typeof(IChartView.ChartTypes),chartTypeID.ToString());

			// id doubles as the category item to select when an open CATEGORY_ITEM_WEBSITES chart
			// is reused.
			bool switchToExisting = this.switchToExistingChart(chartType, id);
			if(switchToExisting)
			{
				return true;
			}
			// GetCurrentChart also assigns currentChart itself. It yields null when the toolbar
			// panel or module it needs is missing.
			currentChart = this.GetCurrentChart(chartType, id);

			if(currentChart == null)
			{
				success =  false;
			}
			else
			{
				// initializeChart always returns true, so the result that counts is loadChart's on
				// the next line.
				success = this.initializeChart(chartType);
				success = this.loadChart(chartType, location, size, windowState, id);
			}

			// After a failed load this empties the new slot and falls back to another chart. After
			// a successful load it shows the chart and records it, and addToOpenedCharts decides
			// the result.
			if(currentChart != null)
				success = this.switchToChart(chartType, location, size, windowState, success);

			this.enableMenuItems();

			// Window geometry is applied only after a successful show, because setWindow works on
			// currentChart.
			if(success)
			{
				// The text form is kept too, because setCurrentWindowState passes it on to
				// setWindow when the window is not maximized.
				FormWindowState formWindowState = this.GetWindowState(windowState);
				success = this.setCurrentWindowState(chartType, location, size,formWindowState, windowState);
			}

			//MISC
			if(currentChart != null)
			{
				if(currentChart.currentGrid != null)
				{
					// Runs on whatever chart is current, which after a failed open is the fallback
					// chart.
					currentChart.currentGrid.setRowsToMinimumHeight();
				}
			}
			this.setCursor(Cursors.Default,"");

			if(currentModule != null)
			{
				// The module's own menu refresh runs again after the geometry change, with the
				// final current chart.
				currentModule.EnableMenuItems();
				if(currentChart != null)
				{
					// The associations panel follows the ID of the chart that ended up current.
					currentModule.UpdateAssociationsPanel(currentChart.currentID);

				}
			}

			return success;
		}//end OpenChart

		//OpenChart
		public bool OpenChart(int chartTypeID, int id, int categoryItemID)
		{
			// The category item is checked after the open returns, on whichever chart is current
			// then.
			bool success = this.OpenChart(chartTypeID, id);
			success = this.setCategoryItem(categoryItemID);
			return success;
		}
		/// <summary>
		/// Same as above, with explicit window location, size and state.
		/// </summary>
		public bool OpenChart(int chartTypeID, int id, int categoryItemID, string location, string size, string windowState)
		{
			bool success = this.OpenChart(chartTypeID, id, location,size,windowState);
			success = this.setCategoryItem(categoryItemID);
			return success;
		}
		/// <summary>
		/// Opens by file name, then checks the given category item in the current chart's list.
		/// </summary>
		public bool OpenChart(int chartTypeID, string fileName, int categoryItemID, string location, string size, string windowState)
		{
			bool success = this.OpenChart(chartTypeID, fileName, location, size, windowState);
			success = this.setCategoryItem(categoryItemID);
			return success;
		}

		//OPEN CHART BY FILE NAME
		public bool OpenChart(int chartTypeID, string fileName, string location, string size, string windowState)
		{
			// Same steps as the id overload, but the id passed on is always 0.
			bool success = false;
			this.setCursor(Cursors.WaitCursor, "Opening Chart...");

			IChartView.ChartTypes chartType = (IChartView.ChartTypes)System.Enum.Parse(typeof(IChartView.ChartTypes),chartTypeID.ToString());

			// With 0 as category item, reusing a CATEGORY_ITEM_WEBSITES chart selects the name
			// found for ID 0.
			bool switchToExisting = this.switchToExistingChart(chartType, 0);
			if(switchToExisting)
			{
				return true;
			}

			// The file-name overload of GetCurrentChart has no case for CATEGORY_ITEM_WEBSITES or
			// KEYWORD_WEBSITES, so those types open nothing new here.
			currentChart = this.GetCurrentChart(chartType, fileName);

			if(currentChart == null)
			{
				success =  false;
			}
			else
			{
				success = this.initializeChart(chartType);
				// Website chart views get id 0 here.
				success = this.loadChart(chartType, location, size, windowState, 0);
			}

			if(currentChart != null)
				success = this.switchToChart(chartType, location, size, windowState, success);

			this.enableMenuItems();

			if(success)
			{
				FormWindowState formWindowState = this.GetWindowState(windowState);
				success = this.setCurrentWindowState(chartType, location, size, formWindowState, windowState);
			}

			if(currentChart != null)
			{
				if(currentChart.currentGrid != null)
				{
					currentChart.currentGrid.setRowsToMinimumHeight();
				}
			}

			//MISC
			this.setCursor(Cursors.Default,"");

			if(currentModule != null)
			{
				currentModule.EnableMenuItems();
				if(currentChart != null)
				{
					currentModule.UpdateAssociationsPanel(currentChart.currentID);
				}
			}

			return success;
		}//end OpenChart

		/// <summary>
		/// Does only the bookkeeping: preferences are saved and the slot is emptied, but the window
		/// itself is not closed.
		/// </summary>
		public void CloseChart()
		{
			this.CloseChart(false);
		}//end CloseChart
		/// <summary>
		/// Finds currentChart by reference and closes that slot. If currentChart is null or in no
		/// slot, nothing happens.
		/// </summary>
		public void CloseChart(bool closeChart)
		{
			//Get the index of chart to close
			if(openedCharts != null)
			{
				for(int i = 0; i < openedCharts.Length; i++)
				{
					if(openedCharts[i] != null)
					{
						if(openedCharts[i] == currentChart)
						{
							this.CloseChart(i, closeChart);
							break;
						}
					}
				}
			}

		}//end CloseChart

		/// <summary>
		/// Saves the chart's geometry and records the MRU entry. It closes the window when
		/// closeChart is true, then picks a successor and finally empties the slot. The successor
		/// is chosen before the slot is emptied, so the loops skip chartIndex explicitly or start
		/// below it.
		/// </summary>
		public void CloseChart(int chartIndex, bool closeChart)
		{
			bool addToMRUSuccess = false;
            IChartView chart;

			//LOOP THROUGH CHARTS
			if(openedCharts != null)
			{
				//SET CHART TO CLOSE
				if(chartIndex < openedCharts.Length)
				{
					// A chartIndex of Length or more skips the close but still runs the successor
					// search below.
					chart = openedCharts[chartIndex];

					if(chart != null)
					{
						this.isClosingCurrentChart = true;
						// Saves the closing chart's location, size and state as the module default
						// for the next new chart.
						this.saveWindowPreferences(chart); 
						this.setDefaultWindowPreferences(chart);
						// Uses currentChart's type, not the closed slot's chart's type, when
						// recording the MRU entry.
						addToMRUSuccess = this.addToMRU(currentChart.CurrentChartType);
						
						if(closeChart)
						{
							// The module's menus and associations panel are reset only when the
							// window is actually closed.
							chart.Close();
							if(this.currentModule != null)
							{
								this.currentModule.EnableMenuItems();
								this.currentModule.UpdateAssociationsPanel(0);
							}
						}
						chart = null;
						// currentChart is cleared even when the closed slot did not hold the
						// current chart. The search below then picks a new one.
						currentChart = null;
					}
				}

				//OPEN LAST CHART
				for(int i = chartIndex-1; i >= 0; i--)
				{
					if(openedCharts[i] != null)
					{
						this.SetCurrentChart(i);
						break;
					}
				}

				//SET FIRST FOUND ONE
				if(currentChart == null)
				{
					//loop through each window slot
					for(int i = 0; i < openedCharts.Length; i++)
					{
						//if a window exists here, other than the one closed
						if(i != chartIndex && openedCharts[i] != null)
						{
							this.SetCurrentChart(i);
							break;
						}
					}
				}

				if(chartIndex < openedCharts.Length)
				{
					// Emptied last, so the loops above still see the full array.
					openedCharts[chartIndex] = null; 
				}
			}

			// Refreshes menus for the new current chart, or disables them when no chart is left.
			this.EnableMenuItems();
			this.isClosingCurrentChart = false;

		}//end CloseChart

		/// <summary>
		/// Closes only the first slot holding a chart of this type, and always closes its window.
		/// </summary>
		public void CloseChart(IChartView.ChartTypes chartType)
		{
			//Get the index of chart to close
			if(openedCharts != null)
			{
				for(int i = 0; i < openedCharts.Length; i++)
				{
					if(openedCharts[i] != null)
					{
						if(openedCharts[i].CurrentChartType == chartType)
						{
							this.CloseChart(i, true);
							break;
						}
					}
				}
			}
		}//end CloseChart


		//RESET MAXIMIZED FORM
		public void ResetMaximizedForm()
		{
			if(currentChart != null)
			{
				// Reads the current state as text, for example "Maximized", and reuses the string
				// overload.
				string windowState = currentChart.WindowState.ToString();
				this.ResetMaximizedForm(windowState);
			}
			
		}//end ResetMaximizedForm

		public void ResetMaximizedForm(string windowState)
		{
			if (currentChart != null)
			{
				// Case-insensitive match, so "Maximized" and "maximized" both qualify. windowState
				// must not be null, since ToLower is called on it.
				if (windowState.ToLower() == "maximized")
				{
					// Setting Normal and then Maximized makes the window lay itself out again. Any
					// other state leaves the window as it is.
					currentChart.WindowState = FormWindowState.Normal;
					currentChart.WindowState = FormWindowState.Maximized;
				}
			}
		}//end ResetMaximizedForm

		/// <summary>
		/// Returns the index the matching chart reports about itself, not the loop position i.
		/// Returns 0 when no file path matches exactly or the array is null.
		/// </summary>
		public int GetChartIndex(string fileName)
		{
			int chartIndex = 0;
			if(this.openedCharts != null)
			{
				for(int i = 0; i < this.openedCharts.Length; i++)
				{
					if(this.openedCharts[i] != null)
					{
						if(this.openedCharts[i].currentFilePath == fileName)
						{
							// The first match in slot order wins.
							chartIndex = this.openedCharts[i].currentChartIndex;
							break;
						}
					}
				}
			}
			return chartIndex;
		}

		/// <summary>
		/// Like the file-name version, but matches on chart type. Returns 0 when no chart of that
		/// type is open.
		/// </summary>
		public int GetChartIndex(IChartView.ChartTypes chartType)
		{
			int chartIndex = 0;
			if(this.openedCharts != null)
			{
				for(int i = 0; i < this.openedCharts.Length; i++)
				{
					if(this.openedCharts[i] != null)
					{
						if(this.openedCharts[i].CurrentChartType == chartType)
						{
							chartIndex = this.openedCharts[i].currentChartIndex;
							break;
						}
					}
				}
			}
			return chartIndex;
		}

		//CHART INDEX COUNTERS
		private int GetNextOpenedChartIndex()
		{
			// Increment happens before return, so the first call gives 1 and the field always
			// holds the last index handed out.
			this.nextOpenedChartIndex++;
			return this.nextOpenedChartIndex;
		}//end GetNextOpenedChartIndex
		private int GetNextWebsiteChartIndex()
		{
			// The same pre-increment scheme as the opened chart counter: the first call gives 1.
			this.nextWebsiteChartIndex++;
			return this.nextWebsiteChartIndex;
		}//end GetNextWebsiteChartIndex

		//SWITCH TO CHART
		public void SwitchToChart(int index)
		{
			// Nothing happens when no chart is current, even if the target slot holds a chart.
			if(currentChart != null)
			{
				// Clears hasReset on the chart being left.
				currentChart.hasReset = false;

				if(openedCharts != null)
				{
					//HIDE THE CHART WHILE SWITCHING
					if(openedCharts[index] != null)
					{
						// The target is hidden while it becomes current and is shown again at the
						// end.
						openedCharts[index].Visible = false;
						this.SetCurrentChart(index);

						//MAKE OUR CHART THE ACTIVE ONE
						if(mdiParent != null)
						{
							// Finds the MDI child by window title. When two children share a
							// title, the first one in MdiChildren is used.
							Form[] forms = mdiParent.MdiChildren;
							foreach(Form frm in forms)
							{
								if(frm.Text == this.currentChart.currentChartTitle)
								{
									frm.Show();
									// Brings the form forward only when a different child is
									// active, and stops the search there.
									if(frm.MdiParent.ActiveMdiChild.Text != this.currentChart.currentChartTitle)
									{
										frm.MdiParent.BringToFront();
										frm.BringToFront();
										break;
									}
								}
							}
						}

						//SET DATAGRID CURRENT ROW
						if(currentChart.currentGrid != null)
						{
							// Reapplying the grid's own current row refreshes its selection and
							// the status bar for this chart.
							currentChart.currentGrid.SetCurrentRow(currentChart.currentGrid.CurrentRowIndex);
							currentChart.currentGrid.SetStatusBar();
						}// end if grid not null

						//SET TREE VIEW CURRENT ROW
						if(currentChart.currentTreeViewView != null)
						{
							// Same for a tree view: the current node index is applied again.
							currentChart.currentTreeViewView.SetCurrentRow(currentChart.currentTreeViewView.CurrentNodeIndex);
							currentChart.currentTreeViewView.SetStatusBar();
						}//end if tree view not null

						//SET INFO PANEL VIEW STATUS BAR
						if(currentChart.currentInfoPanelView != null)
						{
							currentChart.currentInfoPanelView.SetStatusBar();
						}//end if info panel view not null

						//SET WINDOW VISIBLE
						if(openedCharts[index] != null)
						{
							// A disposed window is left hidden, and the menus are not refreshed
							// here in that case.
							if(!openedCharts[index].IsDisposed)
							{
								openedCharts[index].Visible = true;
								openedCharts[index].BringToFront();
								this.EnableMenuItems();
							}
						}
					}
				}
			}//end if currentChart !=null

		}//end SwitchToChart
		/// <summary>
		/// An index at or past Length leaves currentChart unchanged, but everything below still
		/// runs. An empty slot makes currentChart null.
		/// </summary>
		public void SetCurrentChart(int index)
		{
			if(openedCharts != null)
			{
				if(index < openedCharts.Length)
				{
					currentChart = openedCharts[index];
				}
			}

			//SET TOOLBAR CURRENT CHART
			if(availableWebsitesPanelView != null)
			{
				// The side panel's chart grid is pointed at the new current chart, even when that
				// chart is null.
				availableWebsitesPanelView.SetCurrentChartsDataGrid(currentChart);
			}

			//SET CURRENT CHART FOCUS
			if(currentModule != null)
			{
				// Activates the module and turns its edit buttons on before the status bars are
				// refreshed.
				currentModule.Activate();
				currentModule.EnableEditButtons();
			}

			//SET CHART STATUS BAR
			if(currentChart != null)
			{
				if(currentChart.currentGrid != null)
				{
					currentChart.currentGrid.SetStatusBar();
					// Refresh redraws the grid after its status text has been set.
					currentChart.currentGrid.Refresh();
				}
				if(currentChart.currentInfoPanelView != null)
				{
					currentChart.currentInfoPanelView.SetStatusBar();
					currentChart.currentInfoPanelView.Refresh();
				}
			}

			if(currentModule != null)
			{
				currentModule.EnableMenuItems();
				if(currentChart != null)
				{
					currentModule.UpdateAssociationsPanel(currentChart.currentID);

				}
			}

			// Menu and options panel state follow the chart type that is now current.
			this.EnableMenuItems();
			this.EnableOptionsPanelButtons();
		}
		/// <summary>
		/// The loop does not stop at the first match. It calls SetCurrentChart for each open slot
		/// after index, so the last one wins. Example: with index 0 and slots 1 and 3 filled, slot
		/// 3 ends up current.
		/// </summary>
		public void SetNextChart(int index)
		{

			//Open the first chart to the right
			for(int i = index+1; i < this.openedCharts.Length; i++)
			{
				if(this.openedCharts[i] != null)
				{
					this.SetCurrentChart(i);
				}
			}

			// This runs only when nothing follows index and currentChart is already null. It then
			// ends on the last open slot in the whole array.
			if(currentChart == null)
			{
				//loop through each window slot
				for(int i = 0; i < this.openedCharts.Length; i++)
				{
					//if a window exists here
					if(this.openedCharts[i] != null)
					{
						this.SetCurrentChart(i);
					}
				}
			}

		}//end SetNextChart

		#region GET CHART

		//The below classes replicate a switch statement and return the current chart.
		//THIS IS USEFUL TO GET THE CURRENT CHART FROM A NON-DYNAMIC SOURCE, SUCH AS
		//AN OnClick EVENT.
		public IChartView GetCurrentChart(IChartView.ChartTypes chartType, int id)
		{
			// Each case builds a new view and stores it in currentChart. A type with no case
			// leaves currentChart as it was and returns it.
			switch(chartType)
			{
				case(IChartView.ChartTypes.WEBSITE_CHARTVIEW):
					currentChart = GetCurrentChart_WebsiteChartView(id);
					break;
				case(IChartView.ChartTypes.WEBSITES_CHART):
					// WEBSITES_CHART is also built as a WebsiteChartView, without an id.
					currentChart = GetCurrentChart_WebsitesChart();
					break;
				case(IChartView.ChartTypes.CATEGORY_ITEMS):
					currentChart = GetCurrentChart_CategoryItems();
					break;
				case(IChartView.ChartTypes.CATEGORY_ITEM_WEBSITES):
					currentChart = GetCurrentChart_CategoryItemWebsites();
					break;
				case(IChartView.ChartTypes.KEYWORD_WEBSITES):
					currentChart = GetCurrentChart_KeywordWebsites();
					break;
				case(IChartView.ChartTypes.COLUMNS):
					currentChart = GetCurrentChart_Columns();
					break;
				case(IChartView.ChartTypes.KEYWORDS):
					currentChart = GetCurrentChart_Keywords();
					break;
				case(IChartView.ChartTypes.RATINGS):
					currentChart = GetCurrentChart_Ratings();
					break;
			}
			return currentChart;
		}

		/// <summary>
		/// fileName is not passed to any view. This overload has fewer cases than the id overload.
		/// </summary>
		public IChartView GetCurrentChart(IChartView.ChartTypes chartType, string fileName)
		{
			switch(chartType)
			{
				case(IChartView.ChartTypes.WEBSITE_CHARTVIEW):
					// Uses the WebsiteChartView constructor without an id.
					currentChart = GetCurrentChart_WebsiteChartView();
					break;
				case(IChartView.ChartTypes.WEBSITES_CHART):
					currentChart = GetCurrentChart_WebsitesChart();
					break;
				case(IChartView.ChartTypes.CATEGORY_ITEMS):
					currentChart = GetCurrentChart_CategoryItems();
					break;
				case(IChartView.ChartTypes.KEYWORDS):
					currentChart = GetCurrentChart_Keywords();
					break;
				case(IChartView.ChartTypes.RATINGS):
					currentChart = GetCurrentChart_Ratings();
					break;
				case(IChartView.ChartTypes.COLUMNS):
					currentChart = GetCurrentChart_Columns();
					break;
			}
			return currentChart;
		}

		/// <summary>
		/// Returns null when the module or the toolbar panel is missing. The view gets the toolbar
		/// height so it can place itself below the toolbar.
		/// </summary>
		private IChartView GetCurrentChart_WebsiteChartView()
		{
			IChartView tmpCurrentChart = null;
			if(this.currentModule != null)
			{
				// The panel width is read from the parent form's controls at the index the module
				// reports for "panelOptions".
				int panelIndex = currentModule.getControlIndex("panelOptions");
				int panelWidth = 0;
				if(mdiParent != null)
				{
					panelWidth = mdiParent.Controls[panelIndex].Width;
				}
				if(parentToolBarPanel != null)
				{
					tmpCurrentChart = new WebsiteChartView(this.parentToolBarPanel.Height, this.suiteStatusBar, this.mdiParent, this.currentModule);
				}
			}
			return tmpCurrentChart;
		}
		/// <summary>
		/// Same as the version without an id, but the chart ID goes to the WebsiteChartView
		/// constructor.
		/// </summary>
		private IChartView GetCurrentChart_WebsiteChartView(int id)
		{
			IChartView tmpCurrentChart = null;
			if(this.currentModule != null)
			{
				int panelIndex = currentModule.getControlIndex("panelOptions");
				int panelWidth = 0;
				if(mdiParent != null)
				{
					panelWidth = mdiParent.Controls[panelIndex].Width;
				}
				if(parentToolBarPanel != null)
				{
					tmpCurrentChart = new WebsiteChartView(id, this.parentToolBarPanel.Height, this.suiteStatusBar, this.mdiParent, this.currentModule);
				}
			}
			return tmpCurrentChart;
		}
		/// <summary>
		/// Builds the same WebsiteChartView as the id-less website chart view method.
		/// </summary>
		private IChartView GetCurrentChart_WebsitesChart()
		{
			IChartView tmpCurrentChart = null;
			if(this.currentModule != null)
			{
				int panelIndex = currentModule.getControlIndex("panelOptions");
				int panelWidth = 0;
				if(mdiParent != null)
				{
					panelWidth = mdiParent.Controls[panelIndex].Width;
				}
				if(parentToolBarPanel != null)
				{
					tmpCurrentChart = new WebsiteChartView(this.parentToolBarPanel.Height, this.suiteStatusBar, this.mdiParent, this.currentModule);
				}
			}
			return tmpCurrentChart;
		}
		/// <summary>
		/// Unlike the website builders, this one needs only the toolbar panel, which it also
		/// receives itself.
		/// </summary>
		private IChartView GetCurrentChart_CategoryItemWebsites()
		{
			IChartView tmpCurrentChart = null;
			if(parentToolBarPanel != null)
			{
				tmpCurrentChart = new CategoryItemWebsitesChartView(this.parentToolBarPanel.Height, this.suiteStatusBar,this.mdiParent,this.currentModule, this.parentToolBarPanel);
			}
			return tmpCurrentChart;
		}
		/// <summary>
		/// Same pattern as the category item websites view: it also receives the toolbar panel.
		/// </summary>
		private IChartView GetCurrentChart_KeywordWebsites()
		{
			IChartView tmpCurrentChart = null;
			if(parentToolBarPanel != null)
			{
				tmpCurrentChart = new KeywordWebsitesChartView(this.parentToolBarPanel.Height, this.suiteStatusBar,this.mdiParent,this.currentModule, this.parentToolBarPanel);
			}
			return tmpCurrentChart;
		}
		/// <summary>
		/// Needs only the toolbar panel, whose height it receives.
		/// </summary>
		private IChartView GetCurrentChart_CategoryItems()
		{
			IChartView tmpCurrentChart = null;
			if(parentToolBarPanel != null)
			{
				tmpCurrentChart = new CategoryItemChartView(this.parentToolBarPanel.Height, this.suiteStatusBar,this.mdiParent,this.currentModule);
			}
			return tmpCurrentChart;
		}
		/// <summary>
		/// Needs only the toolbar panel, whose height it receives.
		/// </summary>
		private IChartView GetCurrentChart_Keywords()
		{
			IChartView tmpCurrentChart = null;
			if(parentToolBarPanel != null)
			{
				tmpCurrentChart = new KeywordChartView(this.parentToolBarPanel.Height, this.suiteStatusBar,this.mdiParent,this.currentModule);
			}
			return tmpCurrentChart;
		}
		/// <summary>
		/// Needs only the toolbar panel, whose height it receives.
		/// </summary>
		private IChartView GetCurrentChart_Ratings()
		{
			IChartView tmpCurrentChart = null;
			if(parentToolBarPanel != null)
			{
				tmpCurrentChart = new RatingChartView(this.parentToolBarPanel.Height, this.suiteStatusBar,this.mdiParent,this.currentModule);
			}
			return tmpCurrentChart;
		}
		/// <summary>
		/// Needs only the toolbar panel, whose height it receives.
		/// </summary>
		private IChartView GetCurrentChart_Columns()
		{
			IChartView tmpCurrentChart = null;
			if(parentToolBarPanel != null)
			{
				tmpCurrentChart = new ColumnChartView(this.parentToolBarPanel.Height, this.suiteStatusBar,this.mdiParent,this.currentModule);
			}
			return tmpCurrentChart;
		}

		#endregion

		//HELPER FUNCTIONS
		public void ResetOpenedCharts()
		{
			//Get ALL non-null charts
			if(this.openedCharts != null)
			{
				// Same length as before, so capacity does not change.
				IChartView [] tmpOpenedCharts = new IChartView[this.openedCharts.Length];
				int tmpIndex = 0;
				// Moves open charts to the front and keeps their order. Example: [null, A, null,
				// B] becomes [A, B, null, null]. The slot counter is not changed.
				for(int i = 0; i < this.openedCharts.Length; i++)
				{
					if(this.openedCharts[i] != null)
					{
						tmpOpenedCharts[tmpIndex] = this.openedCharts[i];
						tmpIndex++;
					}
				}
				this.openedCharts = tmpOpenedCharts;
			}
		}//end ResetOpenedCharts
		public bool isExistingOpenChart(string fileName, IChartView.ChartTypes chartType)
		{
			bool existingOpenChart = false;
			// An empty name means a lookup by type. Website chart views are never reported as
			// existing by type. A null name goes to the path comparison.
			if(fileName == "")
			{
				if(chartType != IChartView.ChartTypes.WEBSITE_CHARTVIEW)
				{
					if(isExistingOpenChart(chartType))
					{
						existingOpenChart = true;
					}
				}
			}
			else
			{
				if(isExistingOpenChart(fileName))
				{
					existingOpenChart = true;
				}
			}
			return existingOpenChart;
		}//end isExistingOpenChart
		/// <summary>
		/// Matches the path exactly. A chart whose window is disposed does not count.
		/// </summary>
		public bool isExistingOpenChart(string fileName)
		{
			bool existingOpenChart = false;
			for(int i = 0; i < this.openedCharts.Length; i++)
			{
				if(this.openedCharts[i] != null)
				{
					if(this.openedCharts[i].currentFilePath == fileName)
					{
						if(!this.openedCharts[i].IsDisposed)
						{
							existingOpenChart = true;
							break;
						}
					}
				}//end if null
			}//end loop through chart window list
			return existingOpenChart;
		}//end isExistingOpenChart
		/// <summary>
		/// Unlike the path check, this does not look at IsDisposed. switchToExistingChart handles a
		/// disposed match after switching.
		/// </summary>
		public bool isExistingOpenChart(IChartView.ChartTypes chartType)
		{
			bool existingOpenChart = false;
			for(int i = 0; i < this.openedCharts.Length; i++)
			{
				if(this.openedCharts[i] != null)
				{
					if(this.openedCharts[i].CurrentChartType == chartType)
					{
						existingOpenChart = true;
						break;
					}
				}//end if null
			}//end loop through chart window list
			return existingOpenChart;
		}//end isExistingOpenChart
		//GET CHART DETAILS METHODS
		public int GetChartTypeID(IChartView chart)
		{
			// Parsing the enum's own name back gives the same value as casting it. Types without a
			// case, such as KEYWORD_WEBSITES, give 0. chart must not be null.
			int chartTypeID = 0;
			switch(chart.CurrentChartType)
			{
				case(IChartView.ChartTypes.WEBSITE_CHARTVIEW):
					chartTypeID = (int)System.Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.WEBSITE_CHARTVIEW.ToString());
					break;
				case(IChartView.ChartTypes.WEBSITES_CHART):
					chartTypeID = (int)System.Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.WEBSITES_CHART.ToString());
					break;
				case(IChartView.ChartTypes.CATEGORY_ITEM_WEBSITES):
					chartTypeID = (int)System.Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.CATEGORY_ITEM_WEBSITES.ToString());
					break;
				case(IChartView.ChartTypes.CATEGORY_ITEMS):
					chartTypeID = (int)System.Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.CATEGORY_ITEMS.ToString());
					break;
				case(IChartView.ChartTypes.KEYWORDS):
					chartTypeID = (int)System.Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.KEYWORDS.ToString());
					break;
				case(IChartView.ChartTypes.RATINGS):
					chartTypeID = (int)System.Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.RATINGS.ToString());
					break;
				case(IChartView.ChartTypes.COLUMNS):
					chartTypeID = (int)System.Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.COLUMNS.ToString());
					break;
			}
			return chartTypeID;
		}
		/// <summary>
		/// Same mapping as the overload above, but taking the type directly: types without a case
		/// give 0.
		/// </summary>
		public int GetChartTypeID(IChartView.ChartTypes chartType)
		{
			int chartTypeID = 0;
			switch(chartType)
			{
				case(IChartView.ChartTypes.WEBSITE_CHARTVIEW):
					chartTypeID = (int)System.Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.WEBSITE_CHARTVIEW.ToString());
					break;
				case(IChartView.ChartTypes.WEBSITES_CHART):
					chartTypeID = (int)System.Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.WEBSITES_CHART.ToString());
					break;
				case(IChartView.ChartTypes.CATEGORY_ITEM_WEBSITES):
					chartTypeID = (int)System.Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.CATEGORY_ITEM_WEBSITES.ToString());
					break;
				case(IChartView.ChartTypes.CATEGORY_ITEMS):
					chartTypeID = (int)System.Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.CATEGORY_ITEMS.ToString());
					break;
				case(IChartView.ChartTypes.KEYWORDS):
					chartTypeID = (int)System.Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.KEYWORDS.ToString());
					break;
				case(IChartView.ChartTypes.RATINGS):
					chartTypeID = (int)System.Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.RATINGS.ToString());
					break;
				case(IChartView.ChartTypes.COLUMNS):
					chartTypeID = (int)System.Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.COLUMNS.ToString());
					break;
			}
			return chartTypeID;
		}

		public string GetChartCurrentFilePath(IChartView chart)
		{
			// Every case assigns the empty string the path already holds, so the result is always
			// chart.currentFilePath itself.
			string filePath = chart.currentFilePath;
			if(filePath == "")
			{
				switch(chart.CurrentChartType)
				{
					case(IChartView.ChartTypes.WEBSITE_CHARTVIEW):
						filePath = "";
						break;
					case(IChartView.ChartTypes.WEBSITES_CHART):
						filePath = "";
						break;
					case(IChartView.ChartTypes.CATEGORY_ITEMS):
						filePath = "";
						break;
					case(IChartView.ChartTypes.COLUMNS):
						filePath = "";
						break;
				}
			}

			return filePath;

		}//EMD getChartFilePath
		


		//ENABLE MENU ITEMS METHODS
		private void enableMenuItems()
		{
			// Asks only the module to refresh its menus. The public EnableMenuItems below sets
			// them from this manager's state instead.
			if(currentModule != null)
			{
				this.currentModule.EnableMenuItems();
			}
		}//end EnableMenuItems

		/// <summary>
		/// The Tools step also refreshes the system-table items, so all three menus follow
		/// currentChart.
		/// </summary>
		public void EnableMenuItems()
		{
			this.EnableMenuItems_File();
			
			this.EnableMenuItems_Edit();

			this.EnableMenuItems_Tools();

		}//end EnableMenuItems

		public void EnableMenuItems_File()
		{
			// Nothing in this method sets it to false, so the file menu update always runs when
			// the utility exists.
			bool formSuccess = true;

			// Starting values for a chart that has a form but no grid. Mail and Close All start
			// off.
			bool enableNewItemMenuItem				= true, 
				enableSaveMenuItem					= true,
				enableSaveAsMenuItem				= true,
				enableCloseMenuItem					= true,
				enableEditAssociationsMenuItem	   	= true,
				enableEditKeywordsMenuItem			= true,
				enableMailMenuItem					= false,
				enableProperties					= true,
				enableCloseAllCharts				= false;

			// With no chart, everything except Mail and Properties is turned off. Mail is already
			// off.
			if(currentChart == null)
			{
				enableNewItemMenuItem	= false;
				enableSaveAsMenuItem	= false;
				enableSaveMenuItem		= false;	
				enableCloseMenuItem		= false;
				enableEditKeywordsMenuItem = false;
				enableEditAssociationsMenuItem = false;
				enableCloseAllCharts			= false;
			}
			else
			{
				// A chart with neither grid nor form is treated like no chart. A chart with a form
				// but no grid keeps the defaults.
				if(currentChart.currentGrid == null)
				{					
					if(currentChart.currentForm == null)
					{
						enableNewItemMenuItem	= false;
						enableSaveAsMenuItem	= false;
						enableSaveMenuItem		= false;	
						enableCloseMenuItem		= false;
						enableEditKeywordsMenuItem = false;
						enableEditAssociationsMenuItem = false;
						enableCloseAllCharts			= false;
					}
				}

				else
				{
					if(currentChart.currentGrid != null)
					{
						//ENABLE SAVE MENU ITEM
						if(!currentChart.IsDirty && !currentChart.currentInfoPanelView.IsDirty && !currentChart.currentGrid.IsDirty)
						{
							enableSaveMenuItem = false;
						}
						else
						{
							enableSaveMenuItem = true;
						}

						//ENABLE CLOSE ALL CHARTS FOR WEBSITE CHARTS
						if(currentChart.CurrentChartType == IChartView.ChartTypes.WEBSITE_CHARTVIEW
							|| currentChart.CurrentChartType == IChartView.ChartTypes.WEBSITES_CHART)
						{
							enableCloseAllCharts = true;
						}

						// The grid also gets the save state for its own menu items.
						currentChart.currentGrid.EnableMenuItems(enableSaveMenuItem);

					}
				}
			}

			if(formSuccess)
			{
				if(this.currentModule != null)
				{
					if(this.currentModule.fileMenuUtility != null)
					{
						this.currentModule.fileMenuUtility.EnableMenuItems(
							enableNewItemMenuItem,
							enableSaveMenuItem,
							enableSaveAsMenuItem,
							enableCloseMenuItem,
							enableEditAssociationsMenuItem,
							enableEditKeywordsMenuItem,
							enableMailMenuItem,
							enableProperties,
							enableCloseAllCharts);
					}
				}
			}
		}//end EnableMenuItems_File

		public void EnableMenuItems_Edit()
		{
			// Set to false when the grid takes over the Edit menu, so the shared update is
			// skipped.
			bool formSuccess = true;

			bool enableCopyMenuItem			= true,
				enablePasteSpecialMenuItem	= false,
				enablePasteMenuItem			= true,
				enableCutMenuItem			= true;

			if(currentChart == null)
			{
				enableCopyMenuItem			= false;
				enablePasteSpecialMenuItem	= false;
				enablePasteMenuItem			= false;
				enableCutMenuItem			= false;
			}
			else if(currentChart.currentForm == null)
			{
				enablePasteMenuItem			= false;
				enableCutMenuItem			= false;
			}
			else if(currentChart.currentGrid != null && this.findReplaceEligibleOpenCharts())
			{
				currentChart.currentGrid.EnableMenuItems();

				formSuccess = false;
			}

			if(formSuccess)
			{
				if(this.currentModule != null)
				{
					if(this.currentModule.editMenuUtility != null)
					{
						// In IEditMenu's order: Undo and Redo keep the state the undo/redo handler gave
						// them; Clear, Select All, Find, Replace and Go To stay off, as their handlers in
						// IEditMenu are empty.
						this.currentModule.editMenuUtility.EnableMenuItems(
							this.currentModule.editMenuUtility.menuItemEditUndo.Enabled,
							this.currentModule.editMenuUtility.menuItemEditRedo.Enabled,
							currentChart != null,
							enableCutMenuItem,
							enableCopyMenuItem,
							enablePasteMenuItem,
							enablePasteSpecialMenuItem,
							currentChart != null,
							false,
							false,
							currentChart != null,
							false,
							false,
							false);
					}
				}
			}

		}//end EnableMenuItems_Edit

		public void EnableMenuItems_Tools()
		{
			bool updateToolsMenuItems = true;

			bool enableSpellingMenuItem				= true,
				enableSpellingOptionsMenuItem		= true,
				enableOptionsMenuItem				= true,
				enableSortMenuItem					= true,
				enableFilterMenuItem				= true,
				enableExportMenuItem				= true,
				enableValidateDOMMenuItem			= false,
				enableValidateXMLMenuItem			= false,
				i_DTD								= false,
				i_XSD								= false;


			//ENABLE SYSTEM TABLES MENU ITEMS BASED ON CHECKED SYSTEM TABLES
			this.EnableMenuItems_Tools_SystemTables();

			if(currentChart == null)
			{
				enableSpellingMenuItem			= false;
				enableSpellingOptionsMenuItem	= false;
				enableOptionsMenuItem			= false;
				enableSortMenuItem				= false;
				enableFilterMenuItem			= false;
				enableExportMenuItem			= false;
			}
			else
			{
				// A chart without a grid turns off the same items as no chart at all.
				if(currentChart.currentGrid == null)
				{
					enableSpellingMenuItem			= false;
					enableSpellingOptionsMenuItem	= false;
					enableOptionsMenuItem			= false;
					enableSortMenuItem				= false;
					enableFilterMenuItem			= false;
					enableExportMenuItem			= false;
				}
				else
				{
					// The grid sets the Tools menu itself, so the shared update below is skipped.
					currentChart.currentGrid.EnableMenuItems();
					updateToolsMenuItems = false;
				}
			}

			if(currentModule != null)
			{
				// The validation items depend only on Edit mode, not on the chart. They take
				// effect only when the shared update runs.
				if(currentModule.currentMode == easyModule.Mode.Edit)
				{
					enableValidateDOMMenuItem			= true;
					enableValidateXMLMenuItem			= true;
					i_XSD								= true;
					i_DTD								= true;
				}
				if(updateToolsMenuItems)
				{
					if(currentModule.toolsMenuUtility != null)
					{
						currentModule.toolsMenuUtility.EnableMenuItems(
							enableSpellingMenuItem,					
							enableSpellingOptionsMenuItem,
							enableOptionsMenuItem,
							enableSortMenuItem,
							enableFilterMenuItem,
							enableExportMenuItem,
							enableValidateDOMMenuItem,
							enableValidateXMLMenuItem,
							i_DTD,
							i_XSD);
					}
				}
			}
		}//end EnableMenuItems_Tools
		/// <summary>
		/// Keywords, categories, category items and ratings are on only in Edit mode. They are
		/// pushed whenever a module exists.
		/// </summary>
		public void EnableMenuItems_Tools_SystemTables()
		{
			//ENABLE SYSTEM TABLES MENU ITEMS IN EDIT MODE
			bool enableKeywords = false, enableCategories = false, enableCategoryItems = false, enableWebsiteRatings = false;

			if(currentModule != null)
			{
				if(currentModule.currentMode == easyModule.Mode.Edit)
				{
					enableKeywords = true;
					enableCategories = true;
					enableCategoryItems = true;
					enableWebsiteRatings = true;

				}

				if(currentModule.toolsMenuUtility != null)
				{
					currentModule.toolsMenuUtility.EnableMenuItems(
						enableKeywords,
						enableCategories,
						enableCategoryItems,
						enableWebsiteRatings);
				}
			}
		}//end EnableMenuItems_Tools_SystemTables


		//ENABLE BUTTONS OTHER THAN MENU ITEMS
		public bool EnableOptionsPanelButtons()
		{
			bool tmpSuccess = false;

			// Both buttons follow the same rule: they are on only for the two website chart types.
			bool addSubCategoryButton = false;
			bool addCategoryItemButton = false;
			if(currentChart != null)
			{
				if(currentChart.CurrentChartType == IChartView.ChartTypes.WEBSITE_CHARTVIEW
					|| currentChart.CurrentChartType == IChartView.ChartTypes.WEBSITES_CHART)
				{
					addSubCategoryButton = true;
				}
				if(currentChart.CurrentChartType == IChartView.ChartTypes.WEBSITE_CHARTVIEW
					|| currentChart.CurrentChartType == IChartView.ChartTypes.WEBSITES_CHART)
				{
					addCategoryItemButton = true;
				}
			}

			if(availableWebsitesPanelView != null)
			{
				if(availableWebsitesPanelView.currentInfoPanelView != null)
				{
					// The side panel's info view gets both flags, so the buttons turn off when no
					// chart is current.
					availableWebsitesPanelView.currentInfoPanelView.enableAddThreadButtons(addSubCategoryButton, addCategoryItemButton);
				}
			}


		

			// Nothing sets this to true, so the method returns false. SetCurrentChart ignores the
			// result.
			return tmpSuccess;
		}//end EnableOptionsPanelButtons

		//ENABLE FIND REPLACE METHODS
		public bool findReplaceEligibleOpenCharts()
		{
			bool eligible = false;
			if(this.currentChart != null)
			{
				// Website, websites and category item charts count. This decides whether the grid
				// takes over the Edit menu.
				if(this.currentChart.CurrentChartType == IChartView.ChartTypes.WEBSITE_CHARTVIEW
					|| this.currentChart.CurrentChartType == IChartView.ChartTypes.WEBSITES_CHART
					|| this.currentChart.CurrentChartType == IChartView.ChartTypes.CATEGORY_ITEMS)
				{
					eligible = true;
				}
			}
			return eligible;
		}//end findReplaceEligibleOpenCharts

		//RESET BRAND COBMO BOXES METHODS
		public bool ResetBrandComboBoxes()
		{
			bool success = false;
			if(this.openedCharts != null)
			{
				foreach(IChartView chart in this.openedCharts)
				{
					if(chart != null)
					{
						// Only category item charts reload their combo box. Their info panel must
						// not be null.
						if(chart.CurrentChartType == IChartView.ChartTypes.CATEGORY_ITEMS)
						{
							chart.currentInfoPanelView.LoadComboBox(true);
						}
					}
				}
			}

			CategoryItems categoryItems = new CategoryItems();
			if(availableWebsitesPanelView != null)
			{
				if(availableWebsitesPanelView.currentInfoPanelView != null)
				{
					// Loads a fresh category items table into the side panel. This manager's own
					// categoryItemsDataTable cache is left as it was.
					availableWebsitesPanelView.currentInfoPanelView.categoryItemsDataTable = categoryItems.Load();
					availableWebsitesPanelView.currentInfoPanelView.LoadComboBox();
				}
			}
			categoryItems = null;
			success = true;
			return success;
		}

		//PRIVATE OPENCHART METHODS
		private bool addToMRU(IChartView.ChartTypes chartType)
		{
			bool success = false;
			bool add = true;
			// Website chart views are not added to the MRU list.
			if(chartType == IChartView.ChartTypes.WEBSITE_CHARTVIEW)
			{
				add = false;
			}
			if(add)
			{
				if(this.currentModule != null)
				{
					if(this.currentChart != null)
					{
						// Uses currentChart's type ID with an empty name, not the chartType
						// argument.
						this.currentModule.addMRUMenuItem("", this.currentChart.CurrentChartTypeID);
					}
				}
			}

			// Returns true whether or not an entry was added.
			success = true;
			return success;
		}//end addToMRU

		private FormWindowState GetWindowState(string windowStateText)
		{
			// Null, empty or unknown text gives Normal. Matching ignores case, so the "Maximized"
			// that FormWindowState.ToString writes is read back as Maximized.
			FormWindowState windowState = FormWindowState.Normal;
			if (!string.IsNullOrEmpty(windowStateText))
			{
				switch (windowStateText.ToLower())
				{
					case "normal":
						windowState = FormWindowState.Normal;
						break;
					case "minimized":
						windowState = FormWindowState.Minimized;
						break;
					case "maximized":
						windowState = FormWindowState.Maximized;
						break;
				}
			}
			return windowState;
		}

		public virtual void setWindow(string location, string size, string windowState)
		{
			//*****************************
			//WINDOW WIDTH, HEIGHT, STATE
			//*****************************
			if(currentChart != null)
			{
				// The state is applied first. Location and size are applied only when the window
				// ends up Normal.
				currentChart.WindowState = this.GetWindowState(windowState);
				if(currentChart.WindowState == FormWindowState.Normal)
				{
					//*****************************
					//WINDOW LOCATION 
					//*****************************
					string delimiters = ",";
					char[] delimitersArray = delimiters.ToCharArray();

					if(!string.IsNullOrEmpty(location))
					{
						// Expects Point.ToString text. Example: "{X=10,Y=20}" splits into "{X=10"
						// and "Y=20}", giving x=10 and y=20. A part that is not a number gives 0.
						string [] locationArray = location.Split(delimitersArray);

						int x = 0;
						string tmpx = locationArray[0].Replace("{X=","");
						if(this.isNumber(tmpx))
						{
							x = Convert.ToInt32(tmpx);
						}
						int y = 0;
						if(locationArray != null)
						{
							if(locationArray.Length > 1)
							{
								string tmpy = locationArray[1].Replace("Y=","");
								tmpy = tmpy.Replace("}","");
								if(this.isNumber(tmpy))
								{
									y = Convert.ToInt32(tmpy);
								}
							}
						}

						// The window is moved only when the point actually differs.
						if(currentChart.Location != new Point(x,y))
						{
							currentChart.Location = new Point(x,y);
						}
					}

					//*****************************
					//WINDOW HEIGHT, WIDTH
					//*****************************
					if(!string.IsNullOrEmpty(size))
					{
						// Expects Size.ToString text. Example: "{Width=800, Height=600}" gives 800
						// and " 600", and Convert.ToInt32 accepts the leading space. There is no
						// isNumber guard, so text without a comma or number throws.
						string[] sizeArray = size.Split(delimitersArray);
						int width = Convert.ToInt32(sizeArray[0].Replace("{Width=",""));
						int height = Convert.ToInt32(sizeArray[1].Replace("Height=","").Replace("}",""));
						if(currentChart.Size != new Size(width, height))
						{
							currentChart.Size = new Size(width, height);
						}
					}
				}
			}

		}//end setWindow

		//GET CURRERNT STATES
		private FormWindowState getWindowState()
		{
			// The current chart's state wins. Without one, the module's saved default is used,
			// which is Normal when there is none.
			FormWindowState formWindowState = this.getDefaultWindowState();
			if(currentChart != null)
			{
				formWindowState = currentChart.WindowState;
			}
			return formWindowState;
		}//end getWindowState
		/// <summary>
		/// Returns Normal when there is no module or preference. Otherwise the saved text is parsed
		/// by GetWindowState.
		/// </summary>
		private FormWindowState getDefaultWindowState()
		{
			FormWindowState windowState = FormWindowState.Normal;
			if(this.currentModule != null)
			{
				if(this.currentModule.modulePreference != null)
				{
					windowState = this.GetWindowState(this.currentModule.modulePreference.NewChart_Window_WindowState);
				}
			}
			return windowState;
		}
		private bool setCurrentWindowState(IChartView.ChartTypes chartType, string location, string size, FormWindowState windowState, string windowStateText)
		{
			bool success = false;
			//WINDOW WIDTH, HEIGHT, STATE
			this.setCursor(Cursors.Default,"");

			if(currentChart != null)
			{
				// A maximized window is put through Normal before the new state is applied. Its
				// resize and move handlers are then called directly with a placeholder sender.
				if(currentChart.WindowState == FormWindowState.Maximized)
				{
					//MAKING THE WINDOW NORMAL BEFORE MAXIMIZING KEEPS THE GRID LINES DRAWN
					currentChart.WindowState = FormWindowState.Normal;
					currentChart.WindowState = windowState;
					currentChart.Form_Resize(new object(), new EventArgs());
					currentChart.Form_Move(new object(), new EventArgs());
				}
				else
				{
					// A window that is not maximized gets its state, location and size from the
					// text values.
					this.setWindow(location, size, windowStateText);
				}
			}
			else
			{
				if(currentChart != null)
				{
					this.currentChart.BringToFront();

				}
			}
			// Returns true in every branch.
			success = true;
			return success;
		}
		public bool isNumber(string numberText)
		{
			try
			{
				// Convert.ToInt32 returns 0 for a null string, so null counts as a number. Empty
				// text, letters or values outside the int range throw and give false. Example:
				// "12" gives true, "12a" gives false.
				int tmpInt = Convert.ToInt32(numberText);
				return true;
			}
			catch{return false;}

		}//end isNumber

		private bool setCategoryItem(int categoryItemID)
		{
			bool success = false;
			// Item names are looked up within the category named "WEBSITES".
			int categoryID = this.GetCategoryID("WEBSITES");

			if(this.currentChart != null)
			{
				if(this.currentChart.currentForm != null)
				{
					if(this.currentChart.currentForm.checkedListBoxWebsiteCategoryItems != null)
					{
						for(int i = 0; i < this.currentChart.currentForm.checkedListBoxWebsiteCategoryItems.Items.Count; i++)
						{
							Object itemToCheck = this.currentChart.currentForm.checkedListBoxWebsiteCategoryItems.Items[i];
							string itemName = itemToCheck.ToString();
							// Each list entry's text is turned back into an ID. A name that is not
							// found gives 0, so a categoryItemID of 0 checks every such entry.
							int selectedCategoryItemID = this.GetCategoryItemID(categoryID, itemName);
							if(selectedCategoryItemID == categoryItemID)
							{
								// Every entry whose ID matches is checked. Entries that are
								// already checked are not cleared.
								this.currentChart.currentForm.checkedListBoxWebsiteCategoryItems.SetItemChecked(i, true);
							}
						}
					}
				}
			}

			// Stays false even when an item is checked.
			return success;
		}

		public int GetCategoryID(string categoryName)
		{
			// Returns 0 when the name is not found.
			int categoryID = 0;
			Categories categories = new Categories();
			if(this.categoriesDataTable == null)
			{
				this.categoriesDataTable = categories.Load();
			}
			// The Categories object is used for its Find method and field name, while the rows
			// come from the cache.
			DataRow foundRow = categories.Find(this.categoriesDataTable, categoryName);
			if(foundRow != null)
			{
				categoryID = Convert.ToInt32(foundRow[categories.FIELD_CATEGORYID].ToString());
			}

			categories = null;
			return categoryID;
		}
		/// <summary>
		/// Returns 0 when the name is not found in the cached table.
		/// </summary>
		public int GetCategoryItemID(int categoryID, string categoryItemName)
		{
			int categoryItemID = 0;
			CategoryItems categoryItems = new CategoryItems();
			if(this.categoryItemsDataTable == null)
			{
				// Loaded only once, so the category of the first call decides which rows later
				// lookups search.
				this.categoryItemsDataTable = categoryItems.LoadByCategory(categoryID);
			}

			DataRow foundRow = categoryItems.Find(this.categoryItemsDataTable, categoryItemName);
			if(foundRow != null)
			{
				categoryItemID = Convert.ToInt32(foundRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
			}


			categoryItems = null;
			return categoryItemID;
		}
		/// <summary>
		/// Returns an empty string when no row matches.
		/// </summary>
		public string GetCategoryItemName(int categoryItemID)
		{
			string categoryItemName = "";
			CategoryItems categoryItems = new CategoryItems();
			DataRow foundRow = null;
			if(this.categoryItemsDataTable == null)
			{
				// Before the cache exists, the single-argument Find is used. Once it exists, only
				// the cached rows are searched.
				foundRow = categoryItems.Find(categoryItemID);
			}
			else
			{
				foundRow = categoryItems.Find(this.categoryItemsDataTable, categoryItemID);
			}

			if(foundRow != null)
			{
				categoryItemName = foundRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString();
			}
			categoryItems = null;
			return categoryItemName;
		}

		/// <summary>
		/// Sets the current chart's MDI parent and returns true, even when there is no chart.
		/// </summary>
		private bool setMdiParent(IChartView.ChartTypes chartType)
		{
			bool success = false;

			//SET FORM PARENT
			if(currentChart != null)
			{
				currentChart.MdiParent = mdiParent;
			}
			success = true;

			return success;
		}

		/// <summary>
		/// Website chart views also get a per-type counter. Other types get the slot index and the
		/// id.
		/// </summary>
		private bool loadChart(IChartView.ChartTypes chartType, string location, string size, string windowState, int id)
		{
			//OPEN FILE
			bool success = false;

			if(chartType == IChartView.ChartTypes.WEBSITE_CHARTVIEW)
			{
				success = this.loadWebsiteChartView(location, size, windowState, id);
			}
			else
			{
				if(currentChart != null)
				{
					// The slot index passed is the one initializeChart just used for this chart.
					success = currentChart.LoadChart(this.nextOpenedChartIndex, id, location, size, windowState);
				}
			}
			return success;
		}
		/// <summary>
		/// The website counter is raised before loading, so a failed load still uses up a number.
		/// </summary>
		private bool loadWebsiteChartView(string location, string size, string windowState, int id)
		{
			//OPEN FILE
			bool success = false;
			this.GetNextWebsiteChartIndex();
			if(currentChart != null)
			{
				success = currentChart.LoadChart(this.nextOpenedChartIndex, this.nextWebsiteChartIndex, id, location, size, windowState);
			}
			return success;
		}

		/// <summary>
		/// The chart stays hidden until switchToChart shows it. Example: when the counter reaches
		/// 100 in a 100-slot array, the array grows to 200 and the chart goes into slot 100.
		/// </summary>
		private bool initializeChart(IChartView.ChartTypes chartType)
		{
			//CHART SETTINGS
			bool success = true;
			if(currentChart != null)
			{
				currentChart.Visible = false;
				currentChart.MdiParent = mdiParent;
				this.GetNextOpenedChartIndex();
				// Closed charts' slots are not handed out again, so the array grows when the
				// counter reaches its end.
				if(this.nextOpenedChartIndex >= openedCharts.Length)
				{
					Array.Resize(ref openedCharts, openedCharts.Length * 2);
				}
				openedCharts[this.nextOpenedChartIndex] = currentChart;
			}
			return success;
		}

		/// <summary>
		/// The local store object shares the name openedCharts with the field but is a separate
		/// list. It loads the module's records, adds this chart with its geometry and session, and
		/// saves.
		/// </summary>
		private bool addToOpenedCharts(string location, string size, string windowState)
		{
			bool success = false;
			if(this.currentChart != null)
			{
				if(this.currentChart.currentModule != null)
				{
					OpenedCharts openedCharts = new OpenedCharts();
					openedCharts.LoadByModule(this.currentChart.currentModule.currentModuleID);
					openedCharts.Add(
						this.currentChart.currentModule.currentModuleID,
						this.currentChart.CurrentChartTypeID,
						this.currentChart.currentFilePath,
						location, 
						size, 
						windowState,
						this.currentChart.currentModule.currentSessionID);

					openedCharts.Save();
					openedCharts = null;
					success = true;
				}
			}
			// False when the chart has no module. switchToChart then reports failure even though
			// the chart is shown.
			return success;
		}//end addToOpenedCharts




		//SET CURSOR METHODS
		private void setCursor(Cursor cursor, string text)
		{
			// Shows the wait or default cursor on the parent form and the given text in the status
			// bar's process panel.
			if(this.mdiParent != null)
			{
				mdiParent.Cursor = cursor;
			}

			if(this.suiteStatusBar != null)
			{
				suiteStatusBar.UpdateCurrentProcessPanel(text);
			}            
		}

		//OPEN CHARTS
		private bool switchToExistingChart(IChartView.ChartTypes chartType, int categoryItemID)
		{
			// Website chart views always open a new window. For other types an open chart of the
			// same type is reused.
			bool existingChart = false;
			//if the chart is open- yes
			if(chartType != IChartView.ChartTypes.WEBSITE_CHARTVIEW)
			{
				if(this.isExistingOpenChart(chartType))
				{
					//switch to the chart
					int chartIndex = this.GetChartIndex(chartType);
					// SwitchToChart does nothing while currentChart is null. In that case this
					// returns false and a new chart is opened.
					this.SwitchToChart(chartIndex);
					if(this.currentChart != null)
					{
						//IS WINDOWS DISPOSED
						if(currentChart.IsDisposed)
						{
							this.openedCharts[chartIndex] = null;
							existingChart = false;
						}
						else
						{
							// A reused category item websites chart selects the requested item in
							// its combo box by its display-formatted name.
							if(chartType == IChartView.ChartTypes.CATEGORY_ITEM_WEBSITES)
							{
								string categoryItemNameText = "";
								string categoryItemName = this.GetCategoryItemName(categoryItemID);
								CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
								if(!string.IsNullOrEmpty(categoryItemName))
								{
									categoryItemNameText = commonFormatFunctions.FormatStringForDisplay(categoryItemName);
								}
								if(currentChart != null)
								{
									if(currentChart.currentInfoPanelView != null)
									{
										if(currentChart.currentInfoPanelView.comboBox != null)
										{
											currentChart.currentInfoPanelView.comboBox.SelectedItem = categoryItemNameText;
										}
									}
								}
								commonFormatFunctions = null;
							}

							existingChart = true;
						}
					}
				}
			}
			return existingChart;
		}//end switchToExistingChart

		//SWITCH TO NEW CHART
		private bool switchToChart(IChartView.ChartTypes chartType, string location, string size, string windowState, bool previousMethodSuccess)
		{
			// Returns only addToOpenedCharts' result on success, so the MRU result is overwritten.
			bool switchToChartSuccess = false;
			// On failure the failed chart's slot is emptied, the last open chart is made current and
			// the counter goes back to the previous slot; false is returned.
			if(previousMethodSuccess == false || currentChart == null)
			{
				//SWITCH TO LAST CHART
				this.openedCharts[this.nextOpenedChartIndex] = null;
				this.currentChart = null;
				this.SetNextChart(0);
				this.nextOpenedChartIndex--;
				this.SwitchToChart(this.nextOpenedChartIndex);
				switchToChartSuccess = false;
			}
			else
			{
				//SWITCH TO CLICKED CHART
				this.SwitchToChart(this.nextOpenedChartIndex);
				switchToChartSuccess = this.addToMRU(chartType);

				switchToChartSuccess = this.addToOpenedCharts(location, size, windowState);
			}
			return switchToChartSuccess;
		}//end switchToChart

		//SAVE CHARING PREFERENCES
		private void saveWindowPreferences(IChartView chart)
		{
			if(chart != null)
			{
				if(this.currentModule != null)
				{
					if(this.currentModule.modulePreference != null)
					{
						// Stored in Point and Size ToString form, which setWindow parses back when
						// the next chart opens.
						currentModule.modulePreference.NewChart_Window_Location = chart.Location.ToString();
						currentModule.modulePreference.NewChart_Window_Size = chart.Size.ToString();
						currentModule.modulePreference.NewChart_Window_WindowState = chart.WindowState.ToString();
						// Writes the module preference to its store immediately, on every close.
						this.currentModule.modulePreference.Save();
					}
				}
			}
		}//end saveWindowPreferences

		/// <summary>
		/// Copies the same geometry strings into the chart's module's file menu defaults. Nothing
		/// is saved here.
		/// </summary>
		private void setDefaultWindowPreferences(IChartView chart)
		{
			if(chart != null)
			{
				if(chart.currentModule != null)
				{
					if(chart.currentModule.fileMenuUtility != null)
					{
						chart.currentModule.fileMenuUtility.defaultWindowLocation = chart.Location.ToString();
						chart.currentModule.fileMenuUtility.defaultWindowSize = chart.Size.ToString();
						chart.currentModule.fileMenuUtility.defaultWindowState = chart.WindowState.ToString();
					}
				}
			}
		}//end setDefaultWindowPreferences
	}
}
