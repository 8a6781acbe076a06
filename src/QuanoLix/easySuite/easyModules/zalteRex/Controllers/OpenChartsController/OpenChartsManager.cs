/*
 * Keeps the chart windows open in one module in a slot array and tracks which one is current, so
 * that menus, option buttons and side panels follow that chart. Opening a chart of a type other
 * than ProjectChart first looks for an open window of that type and brings it forward. Otherwise a
 * view is built by chart type, hidden, stored in the next slot, loaded, and then either shown and
 * recorded in the MRU list and the opened-charts store, or rolled back. Closing saves the window's
 * placement as the new-chart preference, empties its slot and picks another current chart. The
 * fields currentChart, openedCharts and nextOpenedChartIndex are shared by these paths, and the
 * window placement strings saved on close are parsed back by setWindow on a later open.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.zalteRex.Views.ChartView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.PanelView;
using QuanoLix.easySuite.easyModules.zalteRex.ConfigDAO;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.easyModules.zalteRex.Views.InfoPanelView;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.OpenChartsController
{
	
	/// <summary>
	/// Chart window manager for one module; the module, its preferences and its menu utilities are
	/// reached through currentModule.
	/// </summary>
	public class OpenChartsManager
	{
		/// <summary>
		/// Source name given to errorLogger when setWindow catches an exception.
		/// </summary>
		private const string MODULENAME = "OpenChartsManager.cs";
		public ErrorLogger errorLogger = new ErrorLogger();
		/// <summary>
		/// The chart that menus and panels reflect; GetCurrentChart assigns a newly built view here
		/// before it has a slot, and CloseChart and a failed open set it back to null or to another
		/// open chart.
		/// </summary>
		public IChartView currentChart;
		/// <summary>
		/// Pool of 100 slots at first, doubled by initializeChart when the counter reaches its end.
		/// Charts are stored at the slot given by nextOpenedChartIndex, which is always incremented
		/// before use, so slot 0 is never filled by opening a chart. Closed slots are set to null
		/// and are not reused by later opens.
		/// </summary>
		public IChartView[] openedCharts = new IChartView[100];
		/// <summary>
		/// Parent form: each chart is made its MDI child, and its cursor shows the wait state while
		/// a chart opens.
		/// </summary>
		public Form mdiParent;
		/// <summary>
		/// Its Height is passed to every chart view constructor; when it is null no view can be
		/// built, so the open fails.
		/// </summary>
		public Panel parentToolBarPanel;
		/// <summary>
		/// Side panel that is told the current chart's grid and links view, and whose info panel
		/// gets button states and reloaded combo boxes.
		/// </summary>
		public AvailableProjectsPanelView availableProjectsPanelView;
		/// <summary>
		/// Receives the process text ("Opening Chart..." and then empty) through setCursor.
		/// </summary>
		public SuiteStatusBar suiteStatusBar;
		/// <summary>
		/// Owning module: supplies window preferences, menu utilities and the Admin mode, and is
		/// asked to refresh menus and the associations panel.
		/// </summary>
		public easyModule currentModule;
		/// <summary>
		/// True only while CloseChart(int, bool) runs; it is reset to false at the end of that
		/// method.
		/// </summary>
		public bool isClosingCurrentChart = false;

		/// <summary>
		/// Number of the last slot handed out; incremented before use, passed to LoadChart as the
		/// chart's index, and decremented when an open fails. After three successful opens it is 3
		/// and the charts sit in slots 1 to 3.
		/// </summary>
		private int nextOpenedChartIndex = 0;
		/// <summary>
		/// Counts ProjectChart loads only; it is incremented before each such load, whether or not
		/// the load succeeds, and is never decremented.
		/// </summary>
		private int nextProjectChartIndex = 0;

		/// <summary>
		/// Categories table, loaded from the store on the first GetCategoryID call and reused for
		/// the life of the manager.
		/// </summary>
		private DataTable categoriesDataTable;
		/// <summary>
		/// Filled by the first GetCategoryItemID call for that call's category; later calls search
		/// this same table whatever category they pass, and GetCategoryItemName uses it once it is
		/// loaded.
		/// </summary>
		private DataTable categoryItemsDataTable;

		/// <summary>
		/// Leaves every collaborator null; the methods that check for null then skip menu, panel
		/// and cursor updates, and no chart view can be built.
		/// </summary>
		public OpenChartsManager()
		{
		}

		/// <summary>
		/// Only stores the references; no chart is opened and no table is loaded here.
		/// </summary>
		public OpenChartsManager(Panel parenttoolbarpanel, Form mdiparent, SuiteStatusBar suitestatusbar, AvailableProjectsPanelView availableprojectspanelview, easyModule currentmodule)
		{
			parentToolBarPanel = parenttoolbarpanel;
			mdiParent = mdiparent;
			suiteStatusBar = suitestatusbar;
			availableProjectsPanelView = availableprojectspanelview;
			currentModule = currentmodule;
		}

		/// <summary>
		/// Opens with the module's saved new-chart location, size and state. Returns false, and
		/// opens nothing, when currentModule or its modulePreference is null.
		/// </summary>
		public bool OpenChart(int chartTypeID, int id)
		{
			bool success = false;
			IChartView.ChartTypes chartType = (IChartView.ChartTypes)Enum.Parse(typeof(IChartView.ChartTypes), chartTypeID.ToString());

			FormWindowState windowState = this.getWindowState();
			if (currentModule != null)
			{
				if (currentModule.modulePreference != null)
				{
					string location = currentModule.modulePreference.NewChart_Window_Location;
					string size = currentModule.modulePreference.NewChart_Window_Size;
					string windowStateString = currentModule.modulePreference.NewChart_Window_WindowState;
					// When a chart is current, its window state replaces the saved one so the new
					// chart matches it; for example, a maximized current chart passes "Maximized".
					if (currentChart != null)
					{
						windowStateString = currentChart.WindowState.ToString();
					}
					success = this.OpenChart(chartTypeID, id, location, size, windowStateString);
				}
			}
			return success;
		}

		/// <summary>
		/// Main open path; every other OpenChart overload with an int id ends here. The steps are:
		/// reuse an existing window, else build a view, reserve a slot, load it, show it or roll it
		/// back, apply the window state, then refresh the grid and the module.
		/// </summary>
		public bool OpenChart(int chartTypeID, int id, string location, string size, string windowState)
		{
			bool success = false;
			// Shows the wait cursor and process text; both are reset further down, after loading
			// and switching.
			this.setCursor(Cursors.WaitCursor, "Opening Chart...");
			IChartView.ChartTypes chartType = (IChartView.ChartTypes)Enum.Parse(typeof(IChartView.ChartTypes), chartTypeID.ToString());

			// The id is passed on as a category item id, so for a reused CategoryItemProjectsChart
			// it picks the combo box item. ProjectChart is never reused, so each id gets its own
			// window.
			bool switchedToExistingChart = this.switchToExistingChart(chartType, id);
			if (switchedToExistingChart)
			{
				return true;
			}

			// Builds the view for the type and makes it currentChart; it holds no slot yet.
			currentChart = this.GetCurrentChart(chartType, id);
			if (currentChart == null)
			{
				success = false;
			}
			else
			{
				// Hides the view and stores it in the next slot; its result is overwritten, so
				// only the load result decides success.
				success = this.initializeChart(chartType);
				success = this.loadChart(chartType, location, size, windowState, id);
			}

			if (currentChart != null)
			{
				// On failure this gives the reserved slot back and makes an open chart current
				// again.
				success = this.switchToChart(chartType, location, size, windowState, success);
			}
			// Only the module's own menu refresh; this manager's menu rules run through
			// EnableMenuItems inside SwitchToChart.
			this.enableMenuItems();
			if (success)
			{
				// The state text is matched without regard to case, and unknown or empty text
				// gives Normal.
				FormWindowState windowStateFormWindowState = this.GetWindowState(windowState);
				success = this.setCurrentWindowState(chartType, location, size, windowStateFormWindowState, windowState);
			}

			if (currentChart != null)
			{
				// Shrinks the rows of the loaded chart's grid to their minimum height.
				if (currentChart.currentGrid != null)
				{
					currentChart.currentGrid.setRowsToMinimumHeight();
				}
				// Hands the chart's links view to the projects panel's tree view so that both
				// refer to the same view.
				if (currentChart.currentLinksView != null)
				{
					availableProjectsPanelView.currentTreeViewView.currentChartsLinksView = currentChart.currentLinksView;
				}
			}

			this.setCursor(Cursors.Default, "");

			if (currentModule != null)
			{
				this.currentModule.EnableMenuItems();
				if (currentChart != null)
				{
					this.currentModule.UpdateAssociationsPanel(this.currentChart.currentID);
				}
			}
			return success;
		}

		/// <summary>
		/// Opens as above, then ticks the given category item in the chart form's list. The ticking
		/// runs whether or not the open succeeded, against whichever chart is then current, and its
		/// result replaces the open result.
		/// </summary>
		public bool OpenChart(int chartTypeID, int id, int categoryItemID)
		{
			bool success = this.OpenChart(chartTypeID, id);
			success = this.setCategoryItem(categoryItemID);
			return success;
		}

		/// <summary>
		/// Same as the overload above, but with an explicit window location, size and state.
		/// </summary>
		public bool OpenChart(int chartTypeID, int id, int categoryItemID, string location, string size, string windowState)
		{
			bool success = this.OpenChart(chartTypeID, id, location, size, windowState);
			success = this.setCategoryItem(categoryItemID);
			return success;
		}

		/// <summary>
		/// File-name form of the category overload; it ticks the item after the open in the same
		/// way.
		/// </summary>
		public bool OpenChart(int chartTypeID, string fileName, int categoryItemID, string location, string size, string windowState)
		{
			bool success = this.OpenChart(chartTypeID, fileName, location, size, windowState);
			success = this.setCategoryItem(categoryItemID);
			return success;
		}

		/// <summary>
		/// The view is built from the chart type alone and loaded with id 0, so the file name only
		/// selects this overload. Unlike the id form, it does not pass a links view to the projects
		/// panel.
		/// </summary>
		public bool OpenChart(int chartTypeID, string fileName, string location, string size, string windowState)
		{
			bool success = false;
			this.setCursor(Cursors.WaitCursor, "Opening Chart...");
			IChartView.ChartTypes chartType = (IChartView.ChartTypes)Enum.Parse(typeof(IChartView.ChartTypes), chartTypeID.ToString());

			// Reuses an open window of the same type, with category item id 0.
			bool switchedToExistingChart = this.switchToExistingChart(chartType, 0);
			if (switchedToExistingChart)
			{
				return true;
			}

			currentChart = this.GetCurrentChart(chartType, fileName);
			if (currentChart == null)
			{
				success = false;
			}
			else
			{
				success = this.initializeChart(chartType);
				success = this.loadChart(chartType, location, size, windowState, 0);
			}

			if (currentChart != null)
			{
				success = this.switchToChart(chartType, location, size, windowState, success);
			}
			this.enableMenuItems();
			if (success)
			{
				FormWindowState windowStateFormWindowState = this.GetWindowState(windowState);
				// The window state is applied only when it differs from the chart's. A Normal
				// chart asked to stay Normal therefore keeps the placement it got from LoadChart,
				// and the location and size passed in are not applied again.
				if (currentChart.WindowState != windowStateFormWindowState)
				{
					success = this.setCurrentWindowState(chartType, location, size, windowStateFormWindowState, windowState);
				}
			}

			if (currentChart != null)
			{
				if (currentChart.currentGrid != null)
				{
					currentChart.currentGrid.setRowsToMinimumHeight();
				}
			}

			this.setCursor(Cursors.Default, "");
			if (this.currentModule != null)
			{
				this.currentModule.EnableMenuItems();
				if (this.currentChart != null)
				{
					this.currentModule.UpdateAssociationsPanel(this.currentChart.currentID);
				}
			}
			return success;
		}

		/// <summary>
		/// Passes false, so only the bookkeeping runs and the window itself is not closed.
		/// </summary>
		public void CloseChart()
		{
			this.CloseChart(false);
		}

		/// <summary>
		/// Finds the slot that holds currentChart by reference. When currentChart is null or in no
		/// slot, nothing is closed.
		/// </summary>
		public void CloseChart(bool closeChart)
		{
			if (this.openedCharts != null)
			{
				for (int i = 0; i < this.openedCharts.Length; i++)
				{
					if (this.openedCharts[i] != null)
					{
						if (this.openedCharts[i] == this.currentChart)
						{
							this.CloseChart(i, closeChart);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Closes the chart in a slot and picks the next current chart: first the nearest filled
		/// slot below it, then the first filled slot from 0, and at the end the chart that was
		/// current before, if it was not the one closed. With slots 1 to 3 filled, 3 current, and
		/// slot 1 closed: slot 1 is emptied, the downward search finds nothing, the forward search
		/// picks 2, and then 3 is restored as current.
		/// </summary>
		public void CloseChart(int chartIndex, bool closeChart)
		{
			bool success = false;
			IChartView chart;
			IChartView keptChart = null;

			if (this.openedCharts != null)
			{
				if (chartIndex < openedCharts.Length)
				{
					chart = this.openedCharts[chartIndex];
					// A chart closed behind the current one (by its menu item) leaves the current one current.
					if (chart != this.currentChart) keptChart = this.currentChart;
					// An empty slot is still cleared and the next chart is still chosen below.
					if (chart != null)
					{
						this.isClosingCurrentChart = true;
						// The closed window's placement becomes the module's new-chart preference,
						// so a later OpenChart(int, int) opens at that location, size and state.
						this.saveWindowPreferences(chart);
						this.setDefaultWindowPreferences(chart);
						// The MRU entry is taken from currentChart, which is the closed chart only
						// when the current chart is the one being closed.
						success = this.addToMRU(this.currentChart.CurrentChartType);
						// Only when closing is asked for is the form closed and the module's menus
						// and associations panel (cleared with id 0) refreshed here.
						if (closeChart)
						{
							chart.Close();
							if (this.currentModule != null)
							{
								this.currentModule.EnableMenuItems();
								this.currentModule.UpdateAssociationsPanel(0);
							}
						}
						chart = null;
						// Cleared even when a background chart was closed; keptChart puts the
						// right chart back below.
						this.currentChart = null;
					}
					// The slot is cleared before the next current chart is picked, so the chart
					// closed is not picked again.
					this.openedCharts[chartIndex] = null;
				}

				// Looks down from the closed slot first, so the chart opened just before the
				// closed one becomes current.
				for (int i = chartIndex - 1; i >= 0; i--)
				{
					if (this.openedCharts[i] != null)
					{
						this.SetCurrentChart(i);
						break;
					}
				}
				// No filled slot below the closed one, so the search starts over from slot 0.
				if (this.currentChart == null)
				{
					for (int i = 0; i < openedCharts.Length; i++)
					{
						if (this.openedCharts[i] != null)
						{
							this.SetCurrentChart(i);
							break;
						}
					}
				}
				// SetCurrentChart runs again here, which refreshes the panels and menus a second
				// time.
				if (keptChart != null && Array.IndexOf(this.openedCharts, keptChart) >= 0) this.SetCurrentChart(Array.IndexOf(this.openedCharts, keptChart));
			}
			
			// Menus are re-evaluated even when nothing was closed.
			this.EnableMenuItems();
			this.isClosingCurrentChart = false;
		}

		/// <summary>
		/// Closes the window of the first open chart of the given type, in slot order, and closes
		/// that form as well.
		/// </summary>
		public void CloseChart(IChartView.ChartTypes chartType)
		{
			if (this.openedCharts != null)
			{
				for (int i = 0; i < this.openedCharts.Length; i++)
				{
					if (this.openedCharts[i] != null)
					{
						if (this.openedCharts[i].CurrentChartType == chartType)
						{
							this.CloseChart(i, true);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Uses the current chart's own state, whose ToString gives "Maximized" for a maximized
		/// window.
		/// </summary>
		public void ResetMaximizedForm()
		{
			if (this.currentChart != null)
			{
				string windowState = this.currentChart.WindowState.ToString();
				ResetMaximizedForm(windowState);
			}
		}

		public void ResetMaximizedForm(string windowState)
		{
			if (this.currentChart != null)
			{
				// Going Normal and then Maximized again makes a maximized child window lay itself
				// out anew; any other state is left as it is.
				if (windowState.ToLower() == "maximized")
				{
					this.currentChart.WindowState = FormWindowState.Normal;
					this.currentChart.WindowState = FormWindowState.Maximized;
				}
			}			
		}

		/// <summary>
		/// Returns the matching chart's own currentChartIndex, not the loop position; 0, a slot
		/// never filled by opening, means no chart has that path.
		/// </summary>
		public int GetChartIndex(string fileName)
		{
			int chartIndex = 0;
			if (this.openedCharts != null)
			{
				for (int i = 0; i < openedCharts.Length; i++)
				{
					if (this.openedCharts[i] != null)
					{
						if (this.openedCharts[i].currentFilePath == fileName)
						{
							chartIndex = this.openedCharts[i].currentChartIndex;
							break;
						}
					}
				}
			}
			return chartIndex;
		}

		/// <summary>
		/// First chart of the type in slot order. switchToExistingChart indexes openedCharts with
		/// the result, so a chart's currentChartIndex must match its slot.
		/// </summary>
		public int GetChartIndex(IChartView.ChartTypes chartType)
		{
			int chartIndex = 0;
			if (this.openedCharts != null)
			{
				for (int i = 0; i < openedCharts.Length; i++)
				{
					if (this.openedCharts[i] != null)
					{
						if (this.openedCharts[i].CurrentChartType == chartType)
						{
							chartIndex = this.openedCharts[i].currentChartIndex;
							break;
						}
					}
				}
			}
			return chartIndex;
		}

		/// <summary>
		/// Pre-increment: the first call returns 1, so slot 0 stays empty.
		/// </summary>
		private int GetNextOpenedChartIndex()
		{
			this.nextOpenedChartIndex++;
			return this.nextOpenedChartIndex;
		}

		/// <summary>
		/// Same pattern for the ProjectChart counter; the first ProjectChart load gets 1.
		/// </summary>
		private int GetNextProjectChartIndex()
		{
			this.nextProjectChartIndex++;
			return this.nextProjectChartIndex;
		}

		/// <summary>
		/// Does nothing when no chart is current, even if the target slot is occupied. The index is
		/// not range checked, so a value past the array's end throws.
		/// </summary>
		public void SwitchToChart(int index)
		{
			// The guard reads the outgoing chart: its hasReset flag is cleared before the target
			// slot is checked.
			if (this.currentChart != null)
			{
				this.currentChart.hasReset = false;
			
				if (this.openedCharts != null)
				{
					// An empty or disposed slot leaves the current chart and the menus unchanged.
					if ((this.openedCharts[index] != null) && (!this.openedCharts[index].IsDisposed))
					{
						this.SetCurrentChart(index);
						// After the switch, the grid, links view, tree view and info panel each
						// re-select their current row or data and rewrite the status bar for the
						// new chart.
						if (this.currentChart.currentGrid != null)
						{
							this.currentChart.currentGrid.SetCurrentRow(this.currentChart.currentGrid.CurrentRowIndex);
							this.currentChart.currentGrid.SetStatusBar();
						}
						if (this.currentChart.currentLinksView != null)
						{
							this.currentChart.currentLinksView.SetCurrentDataRow();
							this.currentChart.currentLinksView.SetStatusBar();
						}
						if (this.currentChart.currentTreeViewView != null)
						{
							this.currentChart.currentTreeViewView.SetCurrentRow(this.currentChart.currentTreeViewView.CurrentNodeIndex);
							this.currentChart.currentTreeViewView.SetStatusBar();
						}
						if (this.currentChart.currentInfoPanelView != null)
						{
							this.currentChart.currentInfoPanelView.SetStatusBar();
						}
					
						// Checked again because the refresh calls above run before the window is
						// shown.
						if (!this.openedCharts[index].IsDisposed)
						{
							// initializeChart hides each new chart, so this is where a freshly
							// opened chart first becomes visible.
							if (!this.openedCharts[index].Visible)
							{
								this.openedCharts[index].Visible = true;
							}
							this.openedCharts[index].BringToFront();
							this.EnableMenuItems();
						}
					}
				}
			}
		}

		/// <summary>
		/// Clears currentChart when the slot is null. An index past the array's end leaves currentChart
		/// unchanged, but the panels, menus and buttons are still refreshed.
		/// </summary>
		public void SetCurrentChart(int index)
		{
			// When openedCharts is null or the index is past its end, currentChart is left as it
			// was, but every refresh below still runs.
			if (this.openedCharts != null)
			{
				if (index < openedCharts.Length)
				{
					this.currentChart = this.openedCharts[index];
				}
			}

			// Runs even when currentChart is null, passing null to the panel.
			if (this.availableProjectsPanelView != null)
			{
				this.availableProjectsPanelView.SetCurrentChartsDataGrid(this.currentChart);
				this.availableProjectsPanelView.SetCurrentChartsLinksView(this.currentChart);
			}
			if (this.currentModule != null)
			{
				// The module is activated and its edit buttons refreshed before the chart's own
				// views update the status bar.
				this.currentModule.Activate();
				this.currentModule.EnableEditButtons();
			}
			if (this.currentChart != null)
			{
				if (this.currentChart.currentGrid != null)
				{
					this.currentChart.currentGrid.SetStatusBar();
					this.currentChart.currentGrid.Refresh();
				}
				if (this.currentChart.currentLinksView != null)
				{
					this.currentChart.currentLinksView.SetStatusBar();
					this.currentChart.currentLinksView.Refresh();
				}
				if (this.currentChart.currentInfoPanelView != null)
				{
					this.currentChart.currentInfoPanelView.SetStatusBar();
					this.currentChart.currentInfoPanelView.Refresh();
				}
			}
			if (this.currentModule != null)
			{
				this.currentModule.EnableMenuItems();
				if (this.currentChart != null)
				{
					this.currentModule.UpdateAssociationsPanel(this.currentChart.currentID);
				}
			}
			// This manager's File, Edit and Tools rules, followed by the New and Edit buttons in
			// the projects panel.
			this.EnableMenuItems();
			this.EnableOptionsPanelButtons();
		}

		/// <summary>
		/// Makes the last filled slot above index current; no break is used, so each filled slot on
		/// the way also triggers a full refresh. With slots 1, 3 and 5 filled and index 0,
		/// SetCurrentChart runs for 1, 3 and 5, and 5 ends up current.
		/// </summary>
		public void SetNextChart(int index)
		{
			for (int i = index + 1; i < openedCharts.Length; i++)
			{
				if (this.openedCharts[i] != null)
				{
					this.SetCurrentChart(i);
				}
			}
			// Only when no later slot was filled and no chart is current: the last filled slot in
			// the whole array becomes current. With a chart already current and no later slot
			// filled, nothing changes.
			if (this.currentChart == null)
			{
				for (int i = 0; i < openedCharts.Length; i++)
				{
					if (this.openedCharts[i] != null)
					{
						this.SetCurrentChart(i);
					}
				}
			}
		}

		/// <summary>
		/// Builds a new view for the type and stores it straight into currentChart. Only
		/// ProjectChart receives the id. A type with no case leaves currentChart as it was and
		/// returns it.
		/// </summary>
		public IChartView GetCurrentChart(IChartView.ChartTypes chartType, int id)
		{
			switch (chartType)
			{
				case IChartView.ChartTypes.ProjectChart:					
					currentChart = this.GetCurrentChart_ProjectChartView(id);
					break;
				case IChartView.ChartTypes.ProjectsChart:					
					currentChart = this.GetCurrentChart_ProjectsChart();
					break;
				case IChartView.ChartTypes.MyInventoryProject:
					currentChart = this.GetCurrentChart_MyInventoryProject();
					break;
				case IChartView.ChartTypes.MyWishListProject:
					currentChart = this.GetCurrentChart_MyWishListProject();
					break;
				case IChartView.ChartTypes.CategoryItemProjectsChart:
					currentChart = this.GetCurrentChart_CategoryItemProjects();
					break;
				case IChartView.ChartTypes.KeywordProjectsChart:
					currentChart = this.GetCurrentChart_KeywordProjects();
					break;
				case IChartView.ChartTypes.CategoryItemsChart:
					currentChart = this.GetCurrentChart_CategoryItems();
					break;
				case IChartView.ChartTypes.KeywordsChart:
					currentChart = this.GetCurrentChart_Keywords();
					break;
				case IChartView.ChartTypes.RatingsChart:
					currentChart = this.GetCurrentChart_Ratings();
					break;
				case IChartView.ChartTypes.ColumnsChart:
					currentChart = this.GetCurrentChart_Columns();
					break;
			}

			return this.currentChart;
		}

		/// <summary>
		/// This file-name variant has no case for KeywordProjectsChart.
		/// Its ProjectChart case builds a view without a record id.
		/// </summary>
		public IChartView GetCurrentChart(IChartView.ChartTypes chartType, string fileName)
		{
			// The ProjectChart case uses the builder without an id.
			switch (chartType)
			{
				case IChartView.ChartTypes.ProjectChart:					
					currentChart = this.GetCurrentChart_ProjectChartView();
					break;
				case IChartView.ChartTypes.ProjectsChart:					
					currentChart = this.GetCurrentChart_ProjectsChart();
					break;
				case IChartView.ChartTypes.MyInventoryProject:
					currentChart = this.GetCurrentChart_MyInventoryProject();
					break;
				case IChartView.ChartTypes.MyWishListProject:
					currentChart = this.GetCurrentChart_MyWishListProject();
					break;
				// Uses the builder that also requires currentModule, unlike the one used by the id
				// form.
				case IChartView.ChartTypes.CategoryItemProjectsChart:
					currentChart = this.GetCurrentChart_CategoryItemProjectsChart();
					break;
				case IChartView.ChartTypes.CategoryItemsChart:
					currentChart = this.GetCurrentChart_CategoryItems();
					break;
				case IChartView.ChartTypes.KeywordsChart:
					currentChart = this.GetCurrentChart_Keywords();
					break;
				case IChartView.ChartTypes.RatingsChart:
					currentChart = this.GetCurrentChart_Ratings();
					break;
				case IChartView.ChartTypes.ColumnsChart:
					currentChart = this.GetCurrentChart_Columns();
					break;
			}

			return this.currentChart;
		}
		
		/// <summary>
		/// Returns null when currentModule or parentToolBarPanel is null; otherwise the view gets
		/// the toolbar height, status bar, parent form and module.
		/// </summary>
		private IChartView GetCurrentChart_ProjectChartView()
		{
			IChartView chart = null;
			if (this.currentModule != null)
			{
				int optionsControlIndex = this.currentModule.getControlIndex("panelOptions");
				int startingWidth = 0;

				if (mdiParent != null)
				{
					startingWidth = mdiParent.Controls[optionsControlIndex].Width;
				}

				if (this.parentToolBarPanel != null)
				{
					chart = new ProjectChartView(this.parentToolBarPanel.Height, this.suiteStatusBar, this.mdiParent, this.currentModule);
				}
			}
			return chart;
		}

		/// <summary>
		/// Same checks as above; the record id is passed to the ProjectChartView constructor.
		/// </summary>
		private IChartView GetCurrentChart_ProjectChartView(int id)
		{
			IChartView chart = null;
			if (this.currentModule != null)
			{
				int optionsControlIndex = this.currentModule.getControlIndex("panelOptions");
				int startingWidth = 0;

				if (mdiParent != null)
				{
					startingWidth = mdiParent.Controls[optionsControlIndex].Width;
				}

				if (this.parentToolBarPanel != null)
				{
					chart = new ProjectChartView(id, this.parentToolBarPanel.Height, this.suiteStatusBar, this.mdiParent, this.currentModule);
				}
			}
			return chart;
		}

		/// <summary>
		/// Same null checks; builds the all-projects view.
		/// </summary>
		private IChartView GetCurrentChart_ProjectsChart()
		{
			IChartView chart = null;
			if (this.currentModule != null)
			{
				int optionsControlIndex = this.currentModule.getControlIndex("panelOptions");
				int startingWidth = 0;

				if (mdiParent != null)
				{
					startingWidth = mdiParent.Controls[optionsControlIndex].Width;
				}

				if (this.parentToolBarPanel != null)
				{
					chart = new ProjectsChartView(this.parentToolBarPanel.Height, this.suiteStatusBar, this.mdiParent, this.currentModule);
				}
			}
			return chart;
		}

		/// <summary>
		/// Same null checks; builds the inventory project view.
		/// </summary>
		private IChartView GetCurrentChart_MyInventoryProject()
		{
			IChartView chart = null;
			if (this.currentModule != null)
			{
				int optionsControlIndex = this.currentModule.getControlIndex("panelOptions");
				int startingWidth = 0;

				if (mdiParent != null)
				{
					startingWidth = mdiParent.Controls[optionsControlIndex].Width;
				}

				if (this.parentToolBarPanel != null)
				{
					chart = new MyInventoryProjectChartView(this.parentToolBarPanel.Height, this.suiteStatusBar, this.mdiParent, this.currentModule);
				}
			}
			return chart;
		}

		/// <summary>
		/// Same null checks; builds the wish-list project view.
		/// </summary>
		private IChartView GetCurrentChart_MyWishListProject()
		{
			IChartView chart = null;
			if (this.currentModule != null)
			{
				int optionsControlIndex = this.currentModule.getControlIndex("panelOptions");
				int startingWidth = 0;

				if (mdiParent != null)
				{
					startingWidth = mdiParent.Controls[optionsControlIndex].Width;
				}

				if (this.parentToolBarPanel != null)
				{
					chart = new MyWishListProjectChartView(this.parentToolBarPanel.Height, this.suiteStatusBar, this.mdiParent, this.currentModule);
				}
			}
			return chart;
		}

		/// <summary>
		/// Requires currentModule, and also passes the toolbar panel itself to the view.
		/// </summary>
		private IChartView GetCurrentChart_CategoryItemProjectsChart()
		{
			IChartView chart = null;
			if (this.currentModule != null)
			{
				int optionsControlIndex = this.currentModule.getControlIndex("panelOptions");
				int startingWidth = 0;

				if (mdiParent != null)
				{
					startingWidth = this.mdiParent.Controls[optionsControlIndex].Width;
				}

				if (this.parentToolBarPanel != null)
				{
					chart = new CategoryItemProjectsChartView(this.parentToolBarPanel.Height, this.suiteStatusBar, this.mdiParent, this.currentModule, this.parentToolBarPanel);
				}
			}
			return chart;
		}

		/// <summary>
		/// Needs only parentToolBarPanel; currentModule is passed on even when it is null.
		/// </summary>
		private IChartView GetCurrentChart_CategoryItemProjects()
		{
			IChartView chart = null;
			if (this.parentToolBarPanel != null)
			{
				chart = new CategoryItemProjectsChartView(this.parentToolBarPanel.Height, this.suiteStatusBar, this.mdiParent, this.currentModule, this.parentToolBarPanel);
			}
			return chart;
		}

		/// <summary>
		/// Needs only parentToolBarPanel, and passes the panel itself as well as its height.
		/// </summary>
		private IChartView GetCurrentChart_KeywordProjects()
		{
			IChartView chart = null;
			if (this.parentToolBarPanel != null)
			{
				chart = new KeywordProjectsChartView(this.parentToolBarPanel.Height, this.suiteStatusBar, this.mdiParent, this.currentModule, this.parentToolBarPanel);
			}
			return chart;
		}

		/// <summary>
		/// The builders from here on need only parentToolBarPanel and pass its height.
		/// </summary>
		private IChartView GetCurrentChart_CategoryItems()
		{
			IChartView chart = null;
			if (this.parentToolBarPanel != null)
			{
				chart = new CategoryItemChartView(this.parentToolBarPanel.Height, this.suiteStatusBar, this.mdiParent, this.currentModule);
			}
			return chart;
		}

		private IChartView GetCurrentChart_Keywords()
		{
			IChartView chart = null;
			if (this.parentToolBarPanel != null)
			{
				chart = new KeywordChartView(this.parentToolBarPanel.Height, this.suiteStatusBar, this.mdiParent, this.currentModule);
			}
			return chart;
		}

		private IChartView GetCurrentChart_Ratings()
		{
			IChartView chart = null;
			if (this.parentToolBarPanel != null)
			{
				chart = new RatingChartView(this.parentToolBarPanel.Height, this.suiteStatusBar, this.mdiParent, this.currentModule);
			}
			return chart;
		}

		private IChartView GetCurrentChart_Columns()
		{
			IChartView chart = null;
			if (this.parentToolBarPanel != null)
			{
				chart = new ColumnChartView(this.parentToolBarPanel.Height, this.suiteStatusBar, this.mdiParent, this.currentModule);
			}
			return chart;
		}
		
		/// <summary>
		/// Packs the open charts to the front of a new array of the same length, keeping their
		/// order. With slots 1 and 3 filled, they move to 0 and 1. nextOpenedChartIndex and each
		/// chart's currentChartIndex are not changed.
		/// </summary>
		public void ResetOpenedCharts()
		{
			if (this.openedCharts != null)
			{
				// New array, so code holding the old array keeps the old layout.
				IChartView[] moveCharts = new IChartView[this.openedCharts.Length];
				int j = 0;
				for (int i = 0; i < this.openedCharts.Length; i++)
				{
					if (this.openedCharts[i] != null)
					{
						moveCharts[j] = this.openedCharts[i];
						j++;
					}
				}
				this.openedCharts = moveCharts;
			}
		}

		/// <summary>
		/// An empty file name matches by type, except for ProjectChart, which returns false because
		/// several of them can be open. Any other name, null included, is matched by path.
		/// </summary>
		public bool isExistingOpenChart(string fileName, IChartView.ChartTypes chartType)
		{
			bool exists = false;
			if (fileName == "")
			{
				if (chartType != IChartView.ChartTypes.ProjectChart)
				{
					if (this.isExistingOpenChart(chartType))
					{
						exists = true;
					}
				}
			}
			else
			{
				if (this.isExistingOpenChart(fileName))
				{
					exists = true;
				}
			}

			return exists;
		}

		/// <summary>
		/// Compares paths exactly; a disposed chart with the path does not count.
		/// </summary>
		public bool isExistingOpenChart(string fileName)
		{
			bool exists = false;
			for (int i = 0; i < openedCharts.Length; i++)
			{
				if (this.openedCharts[i] != null)
				{
					if (this.openedCharts[i].currentFilePath == fileName)
					{
						if (!this.openedCharts[i].IsDisposed)
						{
							exists = true;
							break;
						}
					}
				}
			}
			return exists;
		}

		/// <summary>
		/// Unlike the path check, a disposed chart still counts here; switchToExistingChart handles
		/// that case afterwards.
		/// </summary>
		public bool isExistingOpenChart(IChartView.ChartTypes chartType)
		{
			bool exists = false;
			for (int i = 0; i < openedCharts.Length; i++)
			{
				if (this.openedCharts[i] != null)
				{
					if (this.openedCharts[i].CurrentChartType == chartType)
					{
						
						exists = true;
						break;
						
					}
				}
			}
			return exists;
		}

		/// <summary>
		/// Returns 0 for a null chart.
		/// </summary>
		public int GetChartTypeID(IChartView chart)
		{
			int chartTypeID = 0;
			if (chart != null)
			{
				chartTypeID = this.GetChartTypeID(chart.CurrentChartType);
			}
			return chartTypeID;
		}

		/// <summary>
		/// Parsing a value's name and casting it gives the value's number, the same as casting
		/// chartType directly. KeywordProjectsChart has no case and gives 0.
		/// </summary>
		public int GetChartTypeID(IChartView.ChartTypes chartType)
		{
			int chartTypeID = 0;

			switch (chartType)
			{
				case IChartView.ChartTypes.ProjectChart:
					chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.ProjectChart.ToString());
					break;
				case IChartView.ChartTypes.ProjectsChart:
					chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.ProjectsChart.ToString());
					break;
				case IChartView.ChartTypes.CategoryItemProjectsChart:
					chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.CategoryItemProjectsChart.ToString());
					break;
				case IChartView.ChartTypes.CategoryItemsChart:
					chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.CategoryItemsChart.ToString());
					break;
				case IChartView.ChartTypes.KeywordsChart:
					chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.KeywordsChart.ToString());
					break;
				case IChartView.ChartTypes.RatingsChart:
					chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.RatingsChart.ToString());
					break;
				case IChartView.ChartTypes.ColumnsChart:
					chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.ColumnsChart.ToString());
					break;
				case IChartView.ChartTypes.MyInventoryProject:
					chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.MyInventoryProject.ToString());
					break;
				case IChartView.ChartTypes.MyWishListProject:
					chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.MyWishListProject.ToString());
					break;
				default:
					break;
			}

			return chartTypeID;
		}

		/// <summary>
		/// Uses the chart's path, or a readable title for four types when the path is empty; other
		/// types keep the empty string.
		/// </summary>
		public string GetChartCurrentFilePath(IChartView chart)
		{
			string filePath = chart.currentFilePath;
			if (filePath == "")
			{
				switch (chart.CurrentChartType)
				{
					case IChartView.ChartTypes.ProjectChart:
						filePath = "Project Chart";
						break;
					case IChartView.ChartTypes.ProjectsChart:
						filePath = "Projects Chart";
						break;
					case IChartView.ChartTypes.CategoryItemsChart:
						filePath = "Category Items Chart";
						break;
					case IChartView.ChartTypes.ColumnsChart:
						filePath = "Columns Chart";
						break;
				}
			}
			return filePath;
		}

		/// <summary>
		/// Only the module's menu refresh, unlike EnableMenuItems, which applies this manager's
		/// rules.
		/// </summary>
		private void enableMenuItems()
		{
			if (this.currentModule != null)
			{
				this.currentModule.EnableMenuItems();
			}
		}

		/// <summary>
		/// Runs the File, Edit and Tools rules in that order, each from currentChart.
		/// </summary>
		public void EnableMenuItems()
		{
			this.EnableMenuItems_File();
			this.EnableMenuItems_Edit();
			this.EnableMenuItems_Tools();
		}

		/// <summary>
		/// With no chart, every File item is off except Open Folder; Page Setup is off in every
		/// case. A chart with a form but no grid keeps the defaults, with Login off. With a grid,
		/// Save follows the dirty flags and Login is on only for the two project chart types.
		/// </summary>
		public void EnableMenuItems_File()
		{
			bool enableRefresh = true;
			bool enableQuery = true;
			bool enableSave = true;
			bool enableUpload = true;
			bool enableExportExcel = true;
			bool enablePrint = true;
			bool enablePrintPreview = true;
			bool enabledPageSetup = false;
			bool enableOpenFolder = true;
			bool enableLogin = false;
			
			// No chart: Refresh stays true, so the file menu utility is still updated, with these
			// items off.
			if (this.currentChart == null)
			{
				enableQuery = false;
				enableSave = false;
				enableUpload = false;
				enableExportExcel = false;
				enablePrint = false;
				enablePrintPreview = false;
				enableLogin = false;
			}
			else
			{
				// Without a grid, only a chart that also has no form turns the items off; a chart
				// with a form keeps them on.
				if (this.currentChart.currentGrid == null)
				{
					if (this.currentChart.currentForm == null)
					{
						enableQuery = false;
						enableSave = false;
						enableUpload = false;
						enableExportExcel = false;
						enablePrint = false;
						enablePrintPreview = false;
						enableLogin = false;
					}
				}
				else
				{
					// Save is on if the chart, its info panel or its grid has unsaved changes.
					if ((currentChart.IsDirty) || 
						(currentChart.currentInfoPanelView.IsDirty) ||
						(this.currentChart.currentGrid.IsDirty))
					{
						enableSave = true;
					}
					else
					{
						enableSave = false;
					}
					if ((this.currentChart.CurrentChartType == IChartView.ChartTypes.ProjectChart) ||
						(this.currentChart.CurrentChartType == IChartView.ChartTypes.ProjectsChart))
					{
						enableLogin = true;
					}
					// The grid receives the Save state too, so it can set its own items.
					this.currentChart.currentGrid.EnableMenuItems(enableSave);
				}
			}

			// Refresh is true on every path here, so the file menu utility is updated whenever it
			// exists.
			if (enableRefresh)
			{
				if (this.currentModule != null)
				{
					if (this.currentModule.fileMenuUtility != null)
					{
						this.currentModule.fileMenuUtility.EnableMenuItems(enableQuery, enableSave, 
														enableUpload, enableExportExcel, enablePrint, 
														enablePrintPreview, enabledPageSetup, enableOpenFolder, enableLogin);
					}
				}
			}
		}

		/// <summary>
		/// Add Section and Replace Links are off in every case. For an eligible chart type with
		/// both a grid and a form, the grid sets the edit menu itself and the utility is not
		/// called.
		/// </summary>
		public void EnableMenuItems_Edit()
		{
			bool enableRefresh = true;
			bool enableCut = true;
			bool enableCopy = true;
			bool enablePaste = true;
			bool enableFind = true;
			bool enableReplace = true;
			bool enableDelete = true;
			bool enableAddSection = false;
			bool enableAddRow = true;
			bool enableDeleteRows = true;
			bool enableTransferDownRows = true;
			bool enableTransferDownAllRows = true;
			bool enableTransferUpRows = true;
			bool enableTransferUpAllRows = true;
			bool enableReplaceLinks = false;
			
			// No chart: every item is off.
			if (this.currentChart == null)
			{
				enableCut = false;
				enableCopy = false;
				enablePaste = false;
				enableFind = false;
				enableReplace = false;
				enableDelete = false;
				enableAddSection = false;
				enableAddRow = false;
				enableDeleteRows = false;
				enableTransferDownRows = false;
				enableTransferDownAllRows = false;
				enableTransferUpRows = false;
				enableTransferUpAllRows = false;
			}
			else
			{
				// Cut, Copy, Paste, Delete and Add Row stay on in the branches below; only find,
				// replace, row deletion and row transfers depend on the form.
				if (this.currentChart.currentGrid == null)
				{
					if (this.currentChart.currentForm == null)
					{
						enableFind = false;
						enableReplace = false;
						enableDeleteRows = false;
						enableTransferDownRows = false;
						enableTransferDownAllRows = false;
						enableTransferUpRows = false;
						enableTransferUpAllRows = false;
					}
				}
				else
				{
					// A grid without a form gets the same limits as a chart with neither.
					if (this.currentChart.currentForm == null)
					{
						enableFind = false;
						enableReplace = false;
						enableDeleteRows = false;
						enableTransferDownRows = false;
						enableTransferDownAllRows = false;
						enableTransferUpRows = false;
						enableTransferUpAllRows = false;
					}
					else
					{
						// ProjectChart, ProjectsChart and CategoryItemsChart hand the menu to
						// their grid, so the values set here are not sent.
						if (this.findReplaceEligibleOpenCharts())
						{
							this.currentChart.currentGrid.EnableMenuItems();
							enableRefresh = false;
						}
						else
						{
							// Other types with a grid and a form keep every item on except
							// Transfer Up All Rows.
							enableTransferUpAllRows = false;
						}
					}
				}
			}

			if (enableRefresh)
			{
				if (this.currentModule != null)
				{
					if (this.currentModule.editMenuUtility != null)
					{
						this.currentModule.editMenuUtility.EnableMenuItems(enableCut, enableCopy, enablePaste, enableFind, 
														enableReplace, enableDelete, enableAddSection, enableAddRow,
													    enableDeleteRows, enableTransferDownRows, enableTransferDownAllRows, enableTransferUpRows, 
													    enableTransferUpAllRows, enableReplaceLinks);
					}
				}
			}
		}

		/// <summary>
		/// The system-table items are set first. Tool actions need a grid; when a grid exists it
		/// sets the menu itself, so the Admin-only items below are sent only for charts without a
		/// grid or when no chart is open.
		/// </summary>
		public void EnableMenuItems_Tools()
		{
			bool enableRefresh = true;
			bool enableToolsForm = true;
			bool enableToolActionsSubMenu = true;
			bool enableToolActionsAdd = true;
			bool enableToolActionsEdit = true;
			bool enableToolActionsDelete = true;
			bool enableToolActionsCopy = true;
			bool enableTransferProjectsBetweenInventoryWishlist = false;
			bool enableMultipleSearch = false;
			bool enableTransferLinkInvestment = false;
			bool enableReport = false;

			// Independent of the chart; it depends only on the module's mode.
			this.EnableMenuItems_Tools_SystemTables();

			if (this.currentChart == null)
			{
				enableToolsForm = false;
				enableToolActionsSubMenu = false;
				enableToolActionsAdd = false;
				enableToolActionsEdit = false;
				enableToolActionsDelete = false;
				enableToolActionsCopy = false;
			}
			else
			{
				// A chart without a grid turns every tool action off.
				if (this.currentChart.currentGrid == null)
				{
					enableToolsForm = false;
					enableToolActionsSubMenu = false;
					enableToolActionsAdd = false;
					enableToolActionsEdit = false;
					enableToolActionsDelete = false;
					enableToolActionsCopy = false;
				}
				else
				{
					// The grid sets the tools menu, so the utility call below is skipped.
					this.currentChart.currentGrid.EnableMenuItems();
					enableRefresh = false;
				}
			}

			if (this.currentModule != null)
			{
				// Admin mode turns on the transfer, multiple search, link investment and report
				// items. For example, in Admin mode with no chart open they are sent as on while
				// the tool actions are sent as off.
				if (this.currentModule.currentMode == easyModule.Mode.Admin)
				{
					enableTransferProjectsBetweenInventoryWishlist = true;
					enableTransferLinkInvestment = true;
					enableMultipleSearch = true;
					enableReport = true;
				}

				if (enableRefresh)
				{
					if (this.currentModule.toolsMenuUtility != null)
					{
						this.currentModule.toolsMenuUtility.EnableMenuItems(enableToolsForm, enableToolActionsSubMenu, enableToolActionsAdd, 
														    enableToolActionsEdit, enableToolActionsDelete, enableToolActionsCopy,
														    enableTransferProjectsBetweenInventoryWishlist, enableMultipleSearch, 
														    enableTransferLinkInvestment, enableReport);
					}
				}
			}
		}

		/// <summary>
		/// The four transfer items for system tables are on only in Admin mode and off otherwise,
		/// including when the module has another mode. They go through the four-argument
		/// EnableMenuItems of the tools utility.
		/// </summary>
		public void EnableMenuItems_Tools_SystemTables()
		{
			bool enableTransferProjectCategories = false;
			bool enableTransferProjectCategoryItems = false;
			bool enableTransferProjectRatings = false;
			bool enableTransferProjectConflicts = false;

			if (this.currentModule != null)
			{
				if (this.currentModule.currentMode == easyModule.Mode.Admin)
				{
					enableTransferProjectCategories = true;
					enableTransferProjectCategoryItems = true;
					enableTransferProjectRatings = true;
					enableTransferProjectConflicts = true;
				}

				if (this.currentModule.toolsMenuUtility != null)
				{
					
					this.currentModule.toolsMenuUtility.EnableMenuItems(enableTransferProjectCategories, enableTransferProjectCategoryItems, 
																		enableTransferProjectRatings, enableTransferProjectConflicts);
				}
			}
		}

		/// <summary>
		/// Both the Edit and New thread buttons are on only when the current chart is a
		/// ProjectChart or a ProjectsChart, so the two always share one state.
		/// </summary>
		public bool EnableOptionsPanelButtons()
		{
			bool success = false;

			bool enableEditButton = false;
			bool enableNewButton = false;
			
			if (this.currentChart != null)
			{
				if ((this.currentChart.CurrentChartType == IChartView.ChartTypes.ProjectChart) ||
					(this.currentChart.CurrentChartType == IChartView.ChartTypes.ProjectsChart))
				{
					enableEditButton = true;
				}
				if ((this.currentChart.CurrentChartType == IChartView.ChartTypes.ProjectChart) ||
					(this.currentChart.CurrentChartType == IChartView.ChartTypes.ProjectsChart))
				{
					enableNewButton = true;
				}
			}

			if (this.availableProjectsPanelView != null)
			{
				if (this.availableProjectsPanelView.currentInfoPanelView != null)
				{
					this.availableProjectsPanelView.currentInfoPanelView.enableAddThreadButtons(enableEditButton, enableNewButton);
				}
			}

			return success;
		}

		/// <summary>
		/// True only for ProjectChart, ProjectsChart and CategoryItemsChart; it decides whether the
		/// grid takes over the edit menu.
		/// </summary>
		public bool findReplaceEligibleOpenCharts()
		{
			bool eligible = false;

			if (this.currentChart != null)
			{
				if ((this.currentChart.CurrentChartType == IChartView.ChartTypes.ProjectChart) ||
					(this.currentChart.CurrentChartType == IChartView.ChartTypes.ProjectsChart) ||
					(this.currentChart.CurrentChartType == IChartView.ChartTypes.CategoryItemsChart))
				{
					eligible = true;
				}
			}

			return eligible;
		}

		/// <summary>
		/// Reloads the combo box on every open CategoryItemsChart's info panel. It then loads the
		/// category items table again from the store into the projects panel's info panel and
		/// reloads that combo box. Always returns true.
		/// </summary>
		public bool ResetBrandComboBoxes()
		{
			bool success = false;

			if (this.openedCharts != null)
			{
				foreach (IChartView chart in this.openedCharts)
				{
					if (chart != null)
					{
						if (chart.CurrentChartType == IChartView.ChartTypes.CategoryItemsChart)
						{
							chart.currentInfoPanelView.LoadComboBox(true);
						}
					}
				}
			}

			// A fresh load; this does not refresh the manager's own categoryItemsDataTable cache.
			CategoryItems categoryItems = new CategoryItems();

			if (this.availableProjectsPanelView != null)
			{
				if (this.availableProjectsPanelView.currentInfoPanelView != null)
				{
					this.availableProjectsPanelView.currentInfoPanelView.categoryItemsDataTable = categoryItems.Load();
					this.availableProjectsPanelView.currentInfoPanelView.LoadComboBox();
				}
			}
			categoryItems = null;
			success = true;
			return success;
		}

		/// <summary>
		/// ProjectChart is never added to the MRU list. Other types add an entry with an empty path
		/// and the type id of currentChart, not of the chartType passed. Always returns true.
		/// </summary>
		private bool addToMRU(IChartView.ChartTypes chartType)
		{
			bool success = false;

			bool openedAllProjects = true;
			if (chartType == IChartView.ChartTypes.ProjectChart)
			{
				openedAllProjects = false;
			}
			if (openedAllProjects)
			{
				if (this.currentModule != null)
				{
					if (this.currentChart != null)
					{
						this.currentModule.addMRUMenuItem("", this.currentChart.CurrentChartTypeID);
					}
				}
			}
			success = true;
			return success;
		}
		
		/// <summary>
		/// Matches "normal", "minimized" and "maximized" without regard to case; null, empty or
		/// other text gives Normal. FormWindowState.ToString output such as "Maximized"
		/// round-trips.
		/// </summary>
		private FormWindowState GetWindowState(string windowStateText)
		{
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
					default:
						break;
				}
			}

			return windowState;
		}

		/// <summary>
		/// Sets the window state, and only for Normal applies a location and size parsed from the
		/// Point and Size ToString forms saved by saveWindowPreferences. Any exception is logged
		/// and not rethrown, so the chart keeps whatever was set before it.
		/// </summary>
		public virtual void setWindow(string location, string size, string windowState)
		{
			try
			{
				// The state is set first, so location and size below are applied only to a Normal
				// window.
				this.currentChart.WindowState = this.GetWindowState(windowState);
				if (this.currentChart.WindowState == FormWindowState.Normal)
				{
					string splitter = ",";
					char[] splitChars = splitter.ToCharArray();
					if (!string.IsNullOrEmpty(location))
					{
						// "{X=10,Y=20}" splits at the comma into "{X=10" and "Y=20}", and
						// stripping the labels and brace gives 10 and 20. A part that is not an
						// integer, or a missing Y, gives 0.
						string[] locSplit = location.Split(splitChars);
						int tempLocX = 0;
						string tempX = locSplit[0].Replace("{X=", "");
						if (this.isNumber(tempX))
						{
							tempLocX = Convert.ToInt32(tempX);
						}

						int tempLocY = 0;
						if (locSplit.Length > 1)
						{
							string tempY = locSplit[1].Replace("Y=", "").Replace("}", "");
							if (this.isNumber(tempY))
							{
								tempLocY = Convert.ToInt32(tempY);
							}
						}

						if (this.currentChart.Location != new Point(tempLocX, tempLocY))
						{
							this.currentChart.Location = new Point(tempLocX, tempLocY);
						}
					}
					if (!string.IsNullOrEmpty(size))
					{
						// Size.ToString puts a space after the comma: "{Width=800, Height=600}"
						// yields "800" and " 600". Convert.ToInt32 accepts the surrounding space,
						// so the size becomes 800 by 600.
						string[] sizeSplit = size.Split(splitChars);
						int tempWidth = 0;
						if (sizeSplit.Length > 0)
						{
							string tempW = sizeSplit[0].Replace("{Width=", "");
							if (this.isNumber(tempW))
							{
								tempWidth = Convert.ToInt32(tempW);
							}
						}

						int tempHeight = 0;
						if (sizeSplit.Length > 1)
						{
							string tempH = sizeSplit[1].Replace("Height=", "").Replace("}", "");
							if (this.isNumber(tempH))
							{
								tempHeight = Convert.ToInt32(tempH);
							}
						}
						if (this.currentChart.Size != new Size(tempWidth, tempHeight))
						{
							this.currentChart.Size = new Size(tempWidth, tempHeight);
						}
					}
				}
			}
			catch (Exception eSys)
			{
				// Logs with this class's source name and the method's signature as the location.
				errorLogger.LogError(MODULENAME, "setWindow(string location, string size, string windowState)", eSys.Message, eSys.StackTrace, eSys);
			}
		}

		/// <summary>
		/// The current chart's state, or the saved new-chart state when no chart is current.
		/// </summary>
		private FormWindowState getWindowState()
		{
			FormWindowState windowState = getDefaultWindowState();
			if (this.currentChart != null)
			{
				windowState = this.currentChart.WindowState;
			}
			return windowState;
		}

		/// <summary>
		/// Normal when the module or its preferences are missing, or when the saved text is
		/// unknown.
		/// </summary>
		private FormWindowState getDefaultWindowState()
		{
			FormWindowState windowState = FormWindowState.Normal;
			if (currentModule != null)
			{
				if (currentModule.modulePreference != null)
				{
					windowState = GetWindowState(currentModule.modulePreference.NewChart_Window_WindowState);
				}
			}
			return windowState;
		}

		/// <summary>
		/// A maximized chart whose target state differs is moved through Normal to the target state
		/// and its resize and move handlers are called by hand. A chart that is not maximized gets
		/// location, size and state through setWindow. Always returns true.
		/// </summary>
		private bool setCurrentWindowState(IChartView.ChartTypes chartType, string location, string size, 
										   FormWindowState windowState, string windowStateText)
		{
			bool success = false;
			this.setCursor(Cursors.Default, "");

			if (this.currentChart != null)
			{
				if (this.currentChart.WindowState == FormWindowState.Maximized)
				{
					// A maximized chart asked to stay maximized is left alone, and the location
					// and size are ignored.
					if (this.currentChart.WindowState != windowState)
					{
						this.currentChart.WindowState = FormWindowState.Normal;
						this.currentChart.WindowState = windowState;
						// Placeholder sender and event arguments; the handlers are called
						// directly, not raised by the form.
						this.currentChart.Form_Resize(new object(), new EventArgs());
						this.currentChart.Form_Move(new object(), new EventArgs());
					}
				}
				else
				{
					// For example, a Normal chart with "{X=10,Y=20}", "{Width=800, Height=600}"
					// and "Normal" is moved to 10,20 and sized 800 by 600.
					this.setWindow(location, size, windowStateText);
				}
			}
			else
			{
				if (this.currentChart != null)
				{
					this.currentChart.BringToFront();
				}				
			}
			success = true;
			return success;
		}

		/// <summary>
		/// True when Convert.ToInt32 accepts the text. Text that is not an integer, or too large
		/// for an int such as "99999999999", gives false, and the caller keeps 0.
		/// </summary>
		public bool isNumber(string numberText)
		{
			try
			{
				int t = Convert.ToInt32(numberText);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Ticks each entry in the form's project category list whose name maps to the given id
		/// within the "PROJECTS" category. A name that is not found maps to 0, so an id of 0 ticks
		/// each such entry.
		/// </summary>
		private bool setCategoryItem(int categoryItemID)
		{
			bool success = false;
			// The category id is looked up once per call; the item lookups below use the cached
			// items table.
			int categoryID = GetCategoryID("PROJECTS");

			if (currentChart != null)
			{
				if (currentChart.currentForm != null)
				{
					if (currentChart.currentForm.checkedListBoxProjectCategoryItems != null)
					{
						for (int i = 0; i < currentChart.currentForm.checkedListBoxProjectCategoryItems.Items.Count; i++)
						{
							object item = currentChart.currentForm.checkedListBoxProjectCategoryItems.Items[i];
							string itemName = item.ToString();
							// Names are matched through categoryItemsDataTable, which holds the
							// items of the category it was first loaded for.
							int itemID = this.GetCategoryItemID(categoryID, itemName);
							if (itemID == categoryItemID)
							{
								currentChart.currentForm.checkedListBoxProjectCategoryItems.SetItemChecked(i, true);
							}
						}
					}
				}
			}
			return success;
		}

		/// <summary>
		/// Returns 0 when no category has the name. The table is loaded once and then reused.
		/// </summary>
		public int GetCategoryID(string categoryName)
		{
			int categoryID = 0;
			Categories categories = new Categories();

			if (this.categoriesDataTable == null)
			{
				this.categoriesDataTable = categories.Load();
			}
			DataRow row = categories.Find(this.categoriesDataTable, categoryName);
			if (row != null)
			{
				categoryID = Convert.ToInt32(row[categories.FIELD_CATEGORYID].ToString());
			}
			categories = null;

			return categoryID;
		}

		/// <summary>
		/// Returns 0 when the name is not in the cached table.
		/// </summary>
		public int GetCategoryItemID(int categoryID, string categoryItemName)
		{
			int categoryItemID = 0;
			CategoryItems categoryItems = new CategoryItems();

			// Loaded only on the first call, with that call's category id.
			if (this.categoryItemsDataTable == null)
			{
				this.categoryItemsDataTable = categoryItems.LoadByCategory(categoryID);
			}
			DataRow rowCategoryItem = categoryItems.Find(this.categoryItemsDataTable, categoryItemName);
			if (rowCategoryItem != null)
			{
				categoryItemID = Convert.ToInt32(rowCategoryItem[categoryItems.FIELD_CATEGORYITEMID].ToString());
			}
			categoryItems = null;

			return categoryItemID;
		}

		/// <summary>
		/// Returns an empty string when the id is not found.
		/// </summary>
		public string GetCategoryItemName(int categoryItemID)
		{
			string categoryItemName = "";
			CategoryItems categoryItems = new CategoryItems();
			DataRow rowCategoryItem = null;

			// Before the items table is cached, the id is looked up directly through
			// CategoryItems; afterwards it is searched in the cached table.
			if (this.categoryItemsDataTable == null)
			{
				rowCategoryItem = categoryItems.Find(categoryItemID);
			}
			else
			{
				rowCategoryItem = categoryItems.Find(this.categoryItemsDataTable, categoryItemID);
			}
			if (rowCategoryItem != null)
			{
				categoryItemName = rowCategoryItem[categoryItems.FIELD_CATEGORYITEMNAME].ToString();
			}
			categoryItems = null;

			return categoryItemName;
		}

		/// <summary>
		/// Makes the current chart an MDI child of mdiParent; always returns true.
		/// </summary>
		private bool setMdiParent(IChartView.ChartTypes chartType)
		{
			bool success = false;

			if (this.currentChart != null)
			{
				currentChart.MdiParent = mdiParent;
			}

			success = true;
			return success;
		}

		/// <summary>
		/// ProjectChart loads also receive the project counter; other types get only the slot index
		/// and the id.
		/// </summary>
		private bool loadChart(IChartView.ChartTypes chartType, string location, string size, string windowState, int id)
		{
			bool success = false;

			if (chartType == IChartView.ChartTypes.ProjectChart)
			{
				success = this.loadProjectChartView(location, size, windowState, id);
			}
			else
			{
				if (this.currentChart != null)
				{
					success = this.currentChart.LoadChart(this.nextOpenedChartIndex, id, location, size, windowState);
				}
			}
			return success;
		}

		/// <summary>
		/// The counter advances before the load, even when no chart is current or the load fails.
		/// </summary>
		private bool loadProjectChartView(string location, string size, string windowState, int id)
		{
			bool success = false;

			this.GetNextProjectChartIndex();
			if (this.currentChart != null)
			{
				success = this.currentChart.LoadChart(this.nextOpenedChartIndex, this.nextProjectChartIndex, id, location, size, windowState);
			}
			return success;
		}

		/// <summary>
		/// Hides the chart so it is shown only by SwitchToChart after a successful load, attaches
		/// it to the MDI parent and reserves the next slot. Always returns true.
		/// </summary>
		private bool initializeChart(IChartView.ChartTypes chartType)
		{
			bool success = true;

			if (this.currentChart != null)
			{
				this.currentChart.Visible = false;
				this.currentChart.MdiParent = this.mdiParent;
				// With the starting 100 slots, the call that takes the counter to 100 doubles the
				// array to 200 and stores the chart in slot 100.
				this.GetNextOpenedChartIndex();
				// Closed charts' slots are not handed out again, so the array grows when the
				// counter reaches its end.
				if (this.nextOpenedChartIndex >= this.openedCharts.Length)
				{
					Array.Resize(ref this.openedCharts, this.openedCharts.Length * 2);
				}
				this.openedCharts[this.nextOpenedChartIndex] = this.currentChart;
			}

			return success;
		}

		/// <summary>
		/// Records the chart in the module's opened-charts store with its type, path, placement and
		/// the module's session id, then saves. Returns false when there is no chart or the chart
		/// has no module.
		/// </summary>
		private bool addToOpenedCharts(string location, string size, string windowState)
		{
			bool success = false;

			if (this.currentChart != null)
			{
				if (this.currentChart.currentModule != null)
				{
					OpenedCharts openedCharts = new OpenedCharts();
					// The module's existing rows are loaded before the new one is added and saved.
					openedCharts.LoadByModule(this.currentChart.currentModule.currentModuleID);
					openedCharts.Add(this.currentChart.currentModule.currentModuleID, this.currentChart.CurrentChartTypeID, 
									 this.currentChart.currentFilePath, location, size, windowState, 
									 this.currentChart.currentModule.currentSessionID);
					openedCharts.Save();
					openedCharts = null;
					success = true;
				}
			}

			return success;
		}

		/// <summary>
		/// Either target may be missing; each is updated only when set.
		/// </summary>
		private void setCursor(Cursor cursor, string text)
		{
			if (this.mdiParent != null)
			{
				this.mdiParent.Cursor = cursor;
			}
			if (this.suiteStatusBar != null)
			{
				this.suiteStatusBar.UpdateCurrentProcessPanel(text);
			}
		}

		/// <summary>
		/// For types other than ProjectChart, brings forward the first open chart of the type.
		/// Returns false when none is open, no chart is current, or the found chart was disposed;
		/// in that last case its slot is cleared so the caller builds a new one.
		/// </summary>
		private bool switchToExistingChart(IChartView.ChartTypes chartType, int categoryItemID)
		{
			bool success = false;

			if (chartType != IChartView.ChartTypes.ProjectChart)
			{
				if (this.isExistingOpenChart(chartType))
				{
					int chartIndex = this.GetChartIndex(chartType);
					this.SwitchToChart(chartIndex);
					if (this.currentChart != null)
					{
						// A disposed window still counts in the type check, so its slot is freed
						// here.
						if (this.openedCharts[chartIndex].IsDisposed)
						{
							this.openedCharts[chartIndex] = null;
							success = false;
						}
						else
						{
							// For category item project charts, the id's name is formatted for
							// display and selected in the info panel's combo box. An id with no
							// name selects the empty string.
							if (chartType == IChartView.ChartTypes.CategoryItemProjectsChart)
							{
								string categoryItemName = "";
								string tempCategoryItemName = this.GetCategoryItemName(categoryItemID);
								CommonFormatFunctions cff = new CommonFormatFunctions();
								if (!string.IsNullOrEmpty(tempCategoryItemName))
								{
									categoryItemName = cff.FormatStringForDisplay(tempCategoryItemName);
								}
								if (this.currentChart != null)
								{
									if (this.currentChart.currentInfoPanelView != null)
									{
										if (this.currentChart.currentInfoPanelView.comboBox != null)
										{
											this.currentChart.currentInfoPanelView.comboBox.SelectedItem = categoryItemName;
										}
									}
								}
								cff = null;
							}
							success = true;
						}
					}
				}
			}

			return success;
		}

		/// <summary>
		/// After a failed load, the failed chart's slot is emptied, the last open chart is made
		/// current, the index steps back one and the chart in the previous slot is shown; false is
		/// returned. On success, the result of the opened charts store replaces the MRU result.
		/// </summary>
		private bool switchToChart(IChartView.ChartTypes chartType, string location, string size, string windowState, 
								   bool previousMethodSuccess)
		{
			// For example, with slots 1 and 2 filled, a failed open into slot 3 empties slot 3,
			// makes slot 2 current, sets the counter back to 2 and brings slot 2 to the front.
			bool success = false;

			if (!previousMethodSuccess || (this.currentChart == null))
			{
				this.openedCharts[this.nextOpenedChartIndex] = null;
				this.currentChart = null;
				this.SetNextChart(0);
				this.nextOpenedChartIndex--;
				this.SwitchToChart(this.nextOpenedChartIndex);
				success = false;
			}
			else
			{
				// Shows the new chart, which initializeChart hid, and brings it to the front.
				this.SwitchToChart(this.nextOpenedChartIndex);
				success = this.addToMRU(chartType);
				success = this.addToOpenedCharts(location, size, windowState);
			}

			return success;
		}
		
		/// <summary>
		/// Stores location, size and state in the ToString forms that setWindow parses, then saves
		/// the preferences; the save result is not used.
		/// </summary>
		private void saveWindowPreferences(IChartView chart)
		{
			bool success;

			if (chart != null)
			{
				if (this.currentModule != null)
				{
					if (this.currentModule.modulePreference != null)
					{
						// Point.ToString produces the "{X=..,Y=..}" form that setWindow expects.
						this.currentModule.modulePreference.NewChart_Window_Location = chart.Location.ToString();
						this.currentModule.modulePreference.NewChart_Window_Size = chart.Size.ToString();
						this.currentModule.modulePreference.NewChart_Window_WindowState = chart.WindowState.ToString();
						success = this.currentModule.modulePreference.Save();
					}
				}
			}
		}

		/// <summary>
		/// Copies the same location, size and state strings into the file menu utility of the
		/// chart's module as its default window values.
		/// </summary>
		private void setDefaultWindowPreferences(IChartView chart)
		{
			if (chart != null)
			{
				if (chart.currentModule != null)
				{
					if (chart.currentModule.fileMenuUtility != null)
					{
						chart.currentModule.fileMenuUtility.defaultWindowLocation = chart.Location.ToString();
						chart.currentModule.fileMenuUtility.defaultWindowSize = chart.Size.ToString();
						chart.currentModule.fileMenuUtility.defaultWindowState = chart.WindowState.ToString();
					}
				}
			}
		}
		
	}
}
