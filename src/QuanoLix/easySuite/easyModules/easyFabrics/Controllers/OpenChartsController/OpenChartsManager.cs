/*
 * Tracks a module's chart windows in a slot array and decides which one is current. It creates a
 * new chart view for each chart type, loads it, attaches it to the MDI parent and restores its
 * window location, size and state from saved preference strings. Opening first tries to reuse an
 * open chart of the same type, then runs GetCurrentChart, initializeChart, loadChart and
 * switchToChart in that order; initializeChart must assign the slot before loadChart passes that
 * slot number to the chart. Closing saves the closed chart's window settings as the defaults for
 * the next chart and picks another open chart as current. Each change of the current chart
 * refreshes the chart's grid, links and info views, the options panel and the File, Edit and Tools
 * menu states held by the module.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.PanelView;

using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyFabrics.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using QuanoLix.easySuite.Views.StatusBarView;
using System.Data;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.OpenChartsController
{
	/// <summary>
	/// Keeps track of the opened chart windows and switches between them.
	/// </summary>
	public class OpenChartsManager
	{
		/// <summary>
		/// Module name passed to the error logger when setWindow catches an exception.
		/// </summary>
		private const string MODULENAME = "OpenChartsManager.cs";

		public ErrorLogger		errorLogger				= new ErrorLogger();

		/// <summary>
		/// Slot array of open charts. initializeChart increments nextOpenedChartIndex before
		/// storing, so a fresh manager fills slots from 1 upward and slot 0 stays empty unless
		/// ResetOpenedCharts compacts the array. Closed charts leave null gaps that are not handed
		/// out again, except after a failed load.
		/// </summary>
		public IChartView[]		openedCharts			= new IChartView[100];
		/// <summary>
		/// Chart that the menus, panels and most methods act on. GetCurrentChart overwrites it with
		/// each newly created view before that view has a slot, and it is null when no chart is
		/// open.
		/// </summary>
		public IChartView		currentChart			= null;

		/// <summary>
		/// Set to true while CloseChart(int, bool) removes a chart and reset at its end, so other
		/// code can tell that a close is in progress.
		/// </summary>
		public bool				isClosingCurrentChart	= false;

		public Form				mdiParent				= null;
		public Panel			parentToolBarPanel		= null;
		public AvailableFabricsPanelView	availableFabricsPanelView	= null;
		public SuiteStatusBar				suiteStatusBar		= null;

		public easyModule		currentModule					= null;

		/// <summary>
		/// Last slot handed out by GetNextOpenedChartIndex, 0 before the first chart. switchToChart
		/// moves it back one after a failed load, so that slot is used again.
		/// </summary>
		private int				nextOpenedChartIndex	= 0;
		/// <summary>
		/// Count of fabric charts loaded, incremented once per fabric chart and passed to that
		/// chart as its fabric number.
		/// </summary>
		private int				nextFabricChartIndex	= 0;

		/// <summary>
		/// Caches filled on first use by GetCategoryID and GetCategoryItemID.
		/// categoryItemsDataTable holds the items of whichever category was asked for first and is
		/// reused for every later category ID.
		/// </summary>
		private DataTable categoriesDataTable					= null;
		private DataTable categoryItemsDataTable					= null;
		public OpenChartsManager()
		{
		}

		/// <summary>
		/// Stores the shared UI pieces. The parameterless constructor leaves them null, in which
		/// case OpenChart(int, int) opens nothing and the chart factories return null.
		/// </summary>
		public OpenChartsManager(Panel parenttoolbarpanel, Form mdiparent, SuiteStatusBar suitestatusbar, AvailableFabricsPanelView availablefabricspanelview, easyModule currentmodule)
		{
			parentToolBarPanel			= parenttoolbarpanel;
			mdiParent					= mdiparent;
			suiteStatusBar				= suitestatusbar;
			availableFabricsPanelView	= availablefabricspanelview;
			currentModule				= currentmodule;
		}

		#region Opened Chart(s) Controllers

		/// <summary>
		/// Opens a chart using the module's saved new-chart window location, size and state. When a
		/// chart is already current, its window state is used instead, so a new chart opens
		/// maximized if the current one is maximized. Without a module or a module preference
		/// nothing is opened and false is returned.
		/// </summary>
		public bool OpenChart(int chartTypeID, int id)
		{
			bool						success			= false; 
			IChartView.ChartTypes		chartType		= (IChartView.ChartTypes)System.Enum.Parse(typeof(IChartView.ChartTypes), chartTypeID.ToString());
			FormWindowState				windowState		= getWindowState();

			string						location		= "";
			string						size			= "";
			string						windowStateText	= "";

			if (currentModule != null && currentModule.modulePreference != null)
			{
				location		= currentModule.modulePreference.NewChart_Window_Location;
				size			= currentModule.modulePreference.NewChart_Window_Size;
				windowStateText	= currentModule.modulePreference.NewChart_Window_WindowState;

				if (currentChart != null)
				{
					windowStateText	= currentChart.WindowState.ToString();
				}

				success = OpenChart(chartTypeID, id, location, size, windowStateText);
			}
			return success;
		}

		/// <summary>
		/// Main open path by chart type number and record ID. If a non-fabric chart of the same
		/// type is already open, it is brought forward instead of opening a second one. Otherwise a
		/// new view is created, given a slot, loaded, shown and placed.
		/// </summary>
		public bool OpenChart(int chartTypeID, int id, string location, string size, string windowState)
		{
			bool						success		= false;
			setCursor(Cursors.WaitCursor, "Opening Chart...");

			IChartView.ChartTypes		chartType	= (IChartView.ChartTypes)System.Enum.Parse(typeof(IChartView.ChartTypes), chartTypeID.ToString());

			// The record ID is passed as the category item ID, which only matters for
			// CategoryItemFabricsChart, where it picks the combo box entry of the reused chart.
			// Returning here skips every step below.
			bool						switchToExistingChart	= this.switchToExistingChart(chartType, id);
			if (switchToExistingChart)
			{
				return true;
			}

			// Creates a new, not yet loaded view for the type. For a type that the switch does not
			// handle, the previous currentChart is returned unchanged.
			currentChart	= GetCurrentChart(chartType, id);

			if (currentChart == null)
			{
				success		= false;
			}
			else
			{
				// initializeChart must run before loadChart: it increments nextOpenedChartIndex
				// and stores the chart in that slot, and loadChart passes the same index to the
				// chart. Its result is replaced by loadChart's result.
				success			= initializeChart(chartType);

				success			= loadChart(chartType, location, size, windowState, id);
			}

			if (currentChart != null)
			{
				// On success this shows the chart and records it in the MRU list and in the
				// opened-charts config. On failure it empties the slot, returns to another open
				// chart and returns false.
				success		= switchToChart(chartType, location, size, windowState, success);
			}

			enableMenuItems();

			// Window placement is applied only after a successful load, once the chart is the
			// current MDI child.
			if (success)
			{
				FormWindowState fws		= GetWindowState(windowState);
				success					= setCurrentWindowState(chartType, location, size, fws, windowState);
			}

			if ((null != currentChart) && (null != currentChart.currentGrid))
			{
				currentChart.currentGrid.setRowsToMinimumHeight();
			}

			if ((null != currentChart) && (null != currentChart.currentLinksView))
			{
				// availableFabricsPanelView is not checked for null, so it must be set whenever
				// the new chart has a links view.
				availableFabricsPanelView.currentTreeViewView.currentChartsLinksView = currentChart.currentLinksView;
			}

			setCursor(Cursors.Default, "");

			if (currentModule != null)
			{
				currentModule.EnableMenuItems();

				if (currentChart != null)
				{
					// The associations panel follows the current chart's record ID.
					currentModule.UpdateAssociationsPanel(currentChart.currentID);
				}
			}

			return success;
		}

		/// <summary>
		/// Opens by type and ID, then ticks the given category item in the chart form's list. The
		/// value returned is the result of setCategoryItem, which replaces the open result.
		/// </summary>
		public bool OpenChart(int chartTypeID, int id, int categoryItemID)
		{
			bool		success	= OpenChart(chartTypeID, id);
			success				= setCategoryItem(categoryItemID);

			return success;
		}

		/// <summary>
		/// Same as the overload above, but with explicit window location, size and state strings.
		/// </summary>
		public bool OpenChart(int chartTypeID, int id,int categoryItemID, string location, string size, string windowState)
		{
			bool		success	= OpenChart(chartTypeID, id, location, size, windowState);
			success				= setCategoryItem(categoryItemID);

			return success;
		}

		/// <summary>
		/// File-name variant that also ticks the category item; it returns setCategoryItem's
		/// result.
		/// </summary>
		public bool OpenChart(int chartTypeID, string fileName, int categoryItemID, string location, string size, string windowState)
		{
			bool		success	= OpenChart(chartTypeID, fileName, location, size, windowState);
			success				= setCategoryItem(categoryItemID);

			return success;
		}

		/// <summary>
		/// File-name variant of the open path. The chart is reused or created by type alone and
		/// loaded with record ID 0, and the file name does not reach the chart factories. Unlike
		/// the ID variant, the window state is reapplied only when it differs from the chart's
		/// current state.
		/// </summary>
		public bool OpenChart(int chartTypeID, string fileName, string location, string size, string windowState)
		{
			bool								success			= false;
			setCursor(Cursors.WaitCursor, "Opening Chart...");

			IChartView.ChartTypes	chartType		= (IChartView.ChartTypes)System.Enum.Parse(typeof(IChartView.ChartTypes), chartTypeID.ToString());

			// 0 is passed as the category item ID, so a reused CategoryItemFabricsChart gets
			// whatever name GetCategoryItemName returns for 0 selected in its combo box.
			bool						switchToExistingChart	= this.switchToExistingChart(chartType, 0);
			if (switchToExistingChart)
			{
				return true;
			}

			currentChart		= GetCurrentChart(chartType, fileName);
			if (currentChart == null)
			{
				// there is no point in going forward.  We did not succeed in getting 
				//  the current chart with the fileName provided
				success		= false;
			}
			else
			{
				success			= initializeChart(chartType);

				success			= loadChart(chartType, location, size, windowState, 0);
			}

			if (currentChart != null)
			{
				success			= switchToChart(chartType, location, size, windowState, success);
			}

			enableMenuItems();

			if(success)
			{
				FormWindowState	fws	= GetWindowState(windowState);

				if(currentChart.WindowState != fws)
				{
					success		= setCurrentWindowState(chartType, location, size, fws, windowState);
				}
			}

			if ((null != currentChart) && (null != currentChart.currentGrid))
			{
				currentChart.currentGrid.setRowsToMinimumHeight();
			}

			setCursor(Cursors.Default, "");

			if (currentModule != null)
			{
				currentModule.EnableMenuItems();

				if (currentChart != null)
				{
					currentModule.UpdateAssociationsPanel(currentChart.currentID);
				}
			}

			return success;
		}

		public void CloseChart()
		{
			CloseChart(false);
		}

		/// <summary>
		/// Finds the slot holding currentChart and hands it to CloseChart(int, bool); nothing
		/// happens when no slot holds it. With closeChart false the window itself stays open and
		/// only the bookkeeping is done.
		/// </summary>
		public void CloseChart(bool closeChart)
		{
			if(openedCharts != null)
			{
				for (int i = 0; i < openedCharts.Length; i++)
				{
					if(openedCharts[i] != null)
					{
						if(openedCharts[i] == currentChart)
						{
							CloseChart(i, closeChart);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Removes the chart in slot chartIndex and picks a new current chart: first the nearest
		/// open slot below chartIndex, then the lowest other open slot. Example: slots 1, 2 and 3
		/// are open with 3 current. Closing 1 sets currentChart to null, finds nothing below slot 1
		/// and picks slot 2 by the forward scan. It then clears slot 1 and finally makes 3 current
		/// again through keptChart.
		/// </summary>
		public void CloseChart(int chartIndex, bool closeChart)
		{
			bool							success = false;
			IChartView						keptChart = null;
			if(openedCharts != null)
			{
				if(chartIndex < openedCharts.Length)
				{
					IChartView	chartView = openedCharts[chartIndex];
					// A chart closed behind the current one (by its menu item) leaves the current one current.
					if(chartView != currentChart) keptChart = currentChart;
					if(chartView != null)
					{
						isClosingCurrentChart = true;

						// save the window preferences, so that the next chart 
						//  opens with the same window size and location
						saveWindowPreferences(chartView);

						// remember the window settings of the chart as the defaults
						setDefaultWindowPreferences(chartView);

						// The MRU entry is taken from currentChart, not from chartView, and
						// addToMRU skips fabric charts; currentChart must be non-null at this
						// point.
						bool	wasAdded = addToMRU(currentChart.CurrentChartType);

						if(closeChart)
						{
							// Only with closeChart true is the window closed and the module's
							// menus and associations panel cleared. In both cases the slot is
							// emptied below.
							chartView.Close();
							if(currentModule != null)								
							{
								currentModule.EnableMenuItems();

								currentModule.UpdateAssociationsPanel(0);
							}
						}
						chartView = null;
						currentChart = null;
					}
				}

				// if there is currently no chart set as current, lets set the 
				//  previous chart as the current chart
				for(int i = chartIndex -1; i >= 0; i--)
				{
					// This backward scan runs whether or not a current chart remains. When the
					// slot was already empty, currentChart was not cleared, and the scan can still
					// replace it with an earlier chart.
					if(openedCharts[i] != null)
					{
						SetCurrentChart(i);
						break;
					}
				}

				// if we still did not find one, lets loop through the whole thing
				//  and set the first one that is not null, other than the one closed, as the current chart
				if(currentChart == null)
				{
					for (int i = 0; i < openedCharts.Length; i++)
					{
						// The closed slot is excluded here because it is not cleared until after
						// these scans.
						if(i != chartIndex && openedCharts[i] != null)
						{
							SetCurrentChart(i);
							break;
						}
					}
				}

				if(chartIndex < openedCharts.Length)
				{
					openedCharts[chartIndex] = null;
				}
				// Looks up the kept chart's slot again after the scans and makes it current, so
				// closing a chart behind the current one ends with the same chart current.
				if(keptChart != null && Array.IndexOf(openedCharts, keptChart) >= 0) SetCurrentChart(Array.IndexOf(openedCharts, keptChart));
			}
			EnableMenuItems();
			// Reset even when the slot was empty and the flag was never set.
			isClosingCurrentChart = false;
		}

		/// <summary>
		/// Closes, with its window, the first open chart of the given type in slot order; other
		/// charts of the same type stay open.
		/// </summary>
		public void CloseChart(IChartView.ChartTypes chartType)
		{
			if(openedCharts != null)
			{
				for (int i = 0; i < openedCharts.Length; i++)
				{
					if(openedCharts[i] != null)
					{
						if(openedCharts[i].CurrentChartType == chartType)
						{
							CloseChart(i, true);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Switches a maximized current chart to normal and back to maximized,
		/// so that it is shown correctly again.
		/// </summary>
		public void ResetMaximizedForm()
		{
			// Only the maximized case does anything, through the string overload.
			if(currentChart != null)
			{
				string		windowState		= currentChart.WindowState.ToString();
				ResetMaximizedForm(windowState);
			}
		}

		/// <summary>
		/// Setting Normal and then Maximized makes the MDI child lay itself out again. The
		/// comparison is case-insensitive, so both FormWindowState.ToString output and saved
		/// preference text match.
		/// </summary>
		public void ResetMaximizedForm(string windowState)
		{
			// fix for Maximized issue
			if(currentChart != null)
			{
				if(windowState.ToLower() == "maximized")
				{
					currentChart.WindowState		= FormWindowState.Normal;
					currentChart.WindowState		= FormWindowState.Maximized;
				}
			}
		}

		/// <summary>
		/// Returns the index the chart reports through currentChartIndex for the first chart with
		/// that path, not its array position. The result is 0 when nothing matches, which in a
		/// fresh array is the empty slot 0.
		/// </summary>
		public int GetChartIndex(string fileName)
		{
			int			index		= 0;
			if(openedCharts != null)
			{
				for(int i = 0; i < openedCharts.Length; i++)
				{
					if(openedCharts[i] != null)
					{
						if(openedCharts[i].currentFilePath == fileName)
						{
							index	= openedCharts[i].currentChartIndex;
							break;
						}
					}
				}
			}
			return index;
		}

		/// <summary>
		/// Same lookup by chart type, for the first matching chart; switchToExistingChart uses the
		/// result as a slot index into openedCharts.
		/// </summary>
		public int GetChartIndex(IChartView.ChartTypes chartType)
		{
			int			index		= 0;
			if(openedCharts != null)
			{
				for(int i = 0; i < openedCharts.Length; i++)
				{
					if(openedCharts[i] != null)
					{
						if(openedCharts[i].CurrentChartType == chartType)
						{
							index	= openedCharts[i].currentChartIndex;
							break;
						}
					}
				}
			}
			return index;
		}

		/// <summary>
		/// Pre-increment, so the first call returns 1; GetNextFabricChartIndex works the same way.
		/// </summary>
		private int GetNextOpenedChartIndex()
		{
			nextOpenedChartIndex++;
			return nextOpenedChartIndex;
		}

		private int GetNextFabricChartIndex()
		{
			nextFabricChartIndex++;
			return nextFabricChartIndex;
		}

		/// <summary>
		/// Does nothing unless a chart is already current, and index must lie inside openedCharts.
		/// Disposed charts are skipped. After SetCurrentChart, the grid, links, tree and info views
		/// re-select their current row and rewrite the status bar, then the window is made visible
		/// and brought to front.
		/// </summary>
		public void SwitchToChart(int index)
		{
			if(currentChart != null)
			{
				// Cleared on the chart being left, before currentChart changes.
				currentChart.hasReset		= false;
				if(openedCharts != null)
				{
					if((openedCharts[index] != null) &&
						(!openedCharts[index].IsDisposed))
					{
						SetCurrentChart(index);

						// Extra chart refreshes in case things got wonky
						// Otherwise, the chart has to be opened and closed to 
						//  return to the same state
						if (currentChart.currentGrid != null) {
							currentChart.currentGrid.SetCurrentRow(currentChart.currentGrid.CurrentRowIndex);
							currentChart.currentGrid.SetStatusBar();
						}

						if (currentChart.currentLinksView != null) {
							currentChart.currentLinksView.SetCurrentDataRow();
							currentChart.currentLinksView.SetStatusBar();
						}

						if (currentChart.currentTreeViewView != null) {
							currentChart.currentTreeViewView.SetCurrentRow(currentChart.currentTreeViewView.CurrentNodeIndex);
							currentChart.currentTreeViewView.SetStatusBar();
						}

						if (currentChart.currentInfoPanelView != null) {
							currentChart.currentInfoPanelView.SetStatusBar();
						}

						if (!openedCharts[index].IsDisposed)
						{
							if(!openedCharts[index].Visible)
							{
								openedCharts[index].Visible		= true;
							}
							openedCharts[index].BringToFront();
							EnableMenuItems();
						}
					}
				}
			}
		}

		/// <summary>
		/// Makes slot index current and brings every dependent view in line: the options panel's
		/// grid and links view, module activation and edit buttons, status bars, menus and options
		/// panel buttons. An index past the end keeps the old current chart. An empty slot makes
		/// currentChart null; the panel then receives null and the chart view refreshes are
		/// skipped.
		/// </summary>
		public void SetCurrentChart(int index)
		{
			if(openedCharts != null)
			{
				if(index < openedCharts.Length)
				{
					currentChart									= openedCharts[index];
				}
			}


			if (availableFabricsPanelView != null)
			{
				availableFabricsPanelView.SetCurrentChartsDataGrid(currentChart);
				availableFabricsPanelView.SetCurrentChartsLinksView(currentChart);
			}

			if (currentModule != null)
			{
				currentModule.Activate();
				currentModule.EnableEditButtons();
			}

			if(currentChart != null)
			{
				if(currentChart.currentGrid != null)
				{
					currentChart.currentGrid.SetStatusBar();
					currentChart.currentGrid.Refresh();
				}
				if(currentChart.currentLinksView != null)
				{
					currentChart.currentLinksView.SetStatusBar();
					currentChart.currentLinksView.Refresh();
				}
				if(currentChart.currentInfoPanelView != null)
				{
					currentChart.currentInfoPanelView.SetStatusBar();
					currentChart.currentInfoPanelView.Refresh();
				}
			}

			if (currentModule != null)
			{
				currentModule.EnableMenuItems();

				if (currentChart != null)
				{
					currentModule.UpdateAssociationsPanel(currentChart.currentID);
				}
			}

			EnableMenuItems();
			EnableOptionsPanelButtons();
		}

		/// <summary>
		/// Sets every non-null slot after index as current in turn without stopping, so the last
		/// open chart after index ends up current. Only while currentChart is still null does it
		/// scan from slot 0, again ending on the last open slot. Each step runs the full
		/// SetCurrentChart refresh, and openedCharts must not be null.
		/// </summary>
		public void SetNextChart(int index)
		{
			// try what is ahead first
			for(int i = (index + 1); i < openedCharts.Length; i++)
			{				
				if(openedCharts[i] != null)
				{
					SetCurrentChart(i);
				}
			}

			// if we still did not find one, lets loop throught the whole thing
			//  and set the first one that is not null as the current chart
			if(currentChart == null)
			{
				for (int i = 0; i < openedCharts.Length; i++)
				{
					if(openedCharts[i] != null)
					{
						SetCurrentChart(i);
					}
				}
			}
		}

		/// <summary>
		/// Creates a new view of the given type, stores it in currentChart and returns it; only the
		/// Fabric type uses id. A factory returns null when parentToolBarPanel is null, and several
		/// also need currentModule, so currentChart can become null. Types without a case leave
		/// currentChart as it was.
		/// </summary>
		public IChartView GetCurrentChart(IChartView.ChartTypes chartType, int id)
		{
			switch(chartType)
			{
				case IChartView.ChartTypes.Fabric:
					currentChart	= GetCurrentChart_FabricChartView(id);
					break;
				case IChartView.ChartTypes.Fabrics:
					currentChart	= GetCurrentChart_FabricsChart();
					break;
				case IChartView.ChartTypes.CategoryItems:
					currentChart	= GetCurrentChart_CategoryItems();
					break;
				case IChartView.ChartTypes.CategoryItemFabricsChart:
					currentChart	= GetCurrentChart_CategoryItemFabrics();
					break;
				case IChartView.ChartTypes.KeywordFabricsChart:
					currentChart	= GetCurrentChart_KeywordFabrics();
					break;
				case IChartView.ChartTypes.Columns:
					currentChart	= GetCurrentChart_Columns();
					break;
				case IChartView.ChartTypes.Keywords:
					currentChart	= GetCurrentChart_Keywords();
					break;
				case IChartView.ChartTypes.Ratings:
					currentChart	= GetCurrentChart_Ratings();
					break;
				case IChartView.ChartTypes.Manufacturers:
					currentChart	= GetCurrentChart_Manufacturers();
					break;
				case IChartView.ChartTypes.Lines:
					currentChart	= GetCurrentChart_Lines();
					break;
				case IChartView.ChartTypes.MyInventoryFabric:
					currentChart	= GetCurrentChart_MyInventoryFabric();
					break;
				case IChartView.ChartTypes.MyWishListFabric:
					currentChart	= GetCurrentChart_MyWishListFabric();
					break;
			}
			return currentChart;
		}

		/// <summary>
		/// Same creation by type without a record ID; fileName plays no part in choosing or
		/// creating the view. Types without a case here leave currentChart as it was.
		/// </summary>
		public IChartView GetCurrentChart(IChartView.ChartTypes chartType, string fileName)
		{
			switch(chartType)
			{
				case IChartView.ChartTypes.Fabric:
					currentChart	= GetCurrentChart_FabricChartView();
					break;
				case IChartView.ChartTypes.Fabrics:
					currentChart	= GetCurrentChart_FabricsChart();
					break;
				case IChartView.ChartTypes.MyInventoryFabric:
					currentChart	= GetCurrentChart_MyInventoryFabric();
					break;
				case IChartView.ChartTypes.MyWishListFabric:
					currentChart	= GetCurrentChart_MyWishListFabric();
					break;
				case IChartView.ChartTypes.CategoryItemFabricsChart:
					currentChart	= GetCurrentChart_CategoryItemFabricsChart();
					break;
				case IChartView.ChartTypes.CategoryItems:
					currentChart	= GetCurrentChart_CategoryItems();
					break;
				case IChartView.ChartTypes.Keywords:
					currentChart	= GetCurrentChart_Keywords();
					break;
				case IChartView.ChartTypes.Ratings:
					currentChart	= GetCurrentChart_Ratings();
					break;
				case IChartView.ChartTypes.Columns:
					currentChart	= GetCurrentChart_Columns();
					break;
				case IChartView.ChartTypes.Manufacturers:
					currentChart	= GetCurrentChart_Manufacturers();
					break;
				case IChartView.ChartTypes.Lines:
					currentChart	= GetCurrentChart_Lines();
					break;
			}
			return currentChart;
		}

		private IChartView GetCurrentChart_FabricChartView()
		{			
			IChartView			fChartView		= null;
			if(currentModule != null)
			{
				// The index from getControlIndex is used directly on mdiParent.Controls, so when
				// mdiParent is set it must hold a control at that index. The other factories that
				// look up panelOptions share this requirement.
				int		index		= currentModule.getControlIndex("panelOptions");
				int		width		= 0;
				if(mdiParent != null)
				{						
					width			= mdiParent.Controls[index].Width;
				}
				if(parentToolBarPanel != null)
				{
					fChartView		= new FabricChartView(
						parentToolBarPanel.Height, 
						suiteStatusBar, 
						mdiParent, 
						currentModule);
				}				
			}
			return fChartView;
		}

		/// <summary>
		/// Fabric view bound to a record ID; the factory above differs only in leaving out id.
		/// </summary>
		private IChartView GetCurrentChart_FabricChartView(int id)
		{			
			IChartView			fChartView		= null;
			if(currentModule != null)
			{
				int		index		= currentModule.getControlIndex("panelOptions");
				int		width		= 0;
				if(mdiParent != null)
				{						
					width			= mdiParent.Controls[index].Width;
				}
				if(parentToolBarPanel != null)
				{
					fChartView		= new FabricChartView(
						id,
						parentToolBarPanel.Height, 
						suiteStatusBar, 
						mdiParent, 
						currentModule);
				}				
			}
			return fChartView;
		}

		private IChartView GetCurrentChart_FabricsChart()
		{
			IChartView		fChart		= null;
			if(currentModule != null)
			{
				int		index		= currentModule.getControlIndex("panelOptions");
				int		width		= 0;
				if(mdiParent != null)
				{						
					width			= mdiParent.Controls[index].Width;
				}
				if(parentToolBarPanel != null)
				{
					fChart			= new FabricsChartView(
						parentToolBarPanel.Height, 
						suiteStatusBar, 
						mdiParent, 
						currentModule);
				}	
			}
			return fChart;			
		}

		private IChartView GetCurrentChart_MyInventoryFabric()
		{
			IChartView		fChart		= null;
			if(currentModule != null)
			{
				int		index		= currentModule.getControlIndex("panelOptions");
				int		width		= 0;
				if(mdiParent != null)
				{						
					width			= mdiParent.Controls[index].Width;
				}
				if(parentToolBarPanel != null)
				{
					fChart			= new MyInventoryFabricChartView(
						parentToolBarPanel.Height, 
						suiteStatusBar, 
						mdiParent, 
						currentModule);
				}	
			}
			return fChart;			
		}

		private IChartView GetCurrentChart_MyWishListFabric()
		{
			IChartView		fChart		= null;
			if(currentModule != null)
			{
				int		index		= currentModule.getControlIndex("panelOptions");
				int		width		= 0;
				if(mdiParent != null)
				{						
					width			= mdiParent.Controls[index].Width;
				}
				if(parentToolBarPanel != null)
				{
					fChart			= new MyWishListFabricChartView(
						parentToolBarPanel.Height, 
						suiteStatusBar, 
						mdiParent, 
						currentModule);
				}	
			}
			return fChart;			
		}

		/// <summary>
		/// Two factories build CategoryItemFabricsChartView. This one also requires currentModule,
		/// while the one below needs only parentToolBarPanel. Both pass the toolbar panel itself as
		/// well as its height.
		/// </summary>
		private IChartView GetCurrentChart_CategoryItemFabricsChart()
		{
			IChartView		fChart		= null;
			if(currentModule != null)
			{
				int		index		= currentModule.getControlIndex("panelOptions");
				int		width		= 0;
				if(mdiParent != null)
				{						
					width			= mdiParent.Controls[index].Width;
				}
				if(parentToolBarPanel != null)
				{
					fChart			= new CategoryItemFabricsChartView(
						parentToolBarPanel.Height, 
						suiteStatusBar, 
						mdiParent, 
						currentModule,
						parentToolBarPanel);
				}	
			}
			return fChart;
		}

		private IChartView GetCurrentChart_CategoryItemFabrics()
		{
			IChartView						cifChart		= null;
			if(parentToolBarPanel != null)
			{
				cifChart				= new CategoryItemFabricsChartView(
					parentToolBarPanel.Height, 
					suiteStatusBar, 
					mdiParent, 
					currentModule,
					parentToolBarPanel);
			}
			return cifChart;
		}

		/// <summary>
		/// The keyword fabrics view is created only through the ID overload of GetCurrentChart.
		/// </summary>
		private IChartView GetCurrentChart_KeywordFabrics()
		{
			IChartView		kfChart		= null;
			if(parentToolBarPanel != null)
			{
				kfChart			= new KeywordFabricsChartView(
					parentToolBarPanel.Height, 
					suiteStatusBar, 
					mdiParent, 
					currentModule,
					parentToolBarPanel);
			}
			return kfChart;
		}

		/// <summary>
		/// This factory and the ones below need only parentToolBarPanel. mdiParent and
		/// currentModule are passed as they are, possibly null.
		/// </summary>
		private IChartView GetCurrentChart_CategoryItems()
		{
			IChartView		ciChart			= null;
			if(parentToolBarPanel != null)
			{
				ciChart				= new CategoryItemChartView(
					parentToolBarPanel.Height, 
					suiteStatusBar, 
					mdiParent, 
					currentModule);
			}
			return ciChart;
		}

		private IChartView GetCurrentChart_Keywords()
		{
			IChartView		kChart			= null;
			if(parentToolBarPanel != null)
			{
				kChart				= new KeywordChartView(
					parentToolBarPanel.Height, 
					suiteStatusBar, 
					mdiParent, 
					currentModule);
			}
			return kChart;
		}

		private IChartView GetCurrentChart_Ratings()
		{
			IChartView		rChart			= null;
			if(parentToolBarPanel != null)
			{
				rChart				= new RatingChartView(
					parentToolBarPanel.Height, 
					suiteStatusBar, 
					mdiParent, 
					currentModule);
			}
			return rChart;
		}

		private IChartView GetCurrentChart_Columns()
		{
			IChartView		cChart			= null;
			if(parentToolBarPanel != null)
			{
				cChart				= new ColumnChartView(
					parentToolBarPanel.Height, 
					suiteStatusBar, 
					mdiParent, 
					currentModule);
			}
			return cChart;
		}

		private IChartView GetCurrentChart_Manufacturers()
		{
			IChartView		mChart			= null;
			if(parentToolBarPanel != null)
			{
				mChart		= new ManufacturerChartView(
					parentToolBarPanel.Height, 
					suiteStatusBar, 
					mdiParent, 
					currentModule);
			}
			return mChart;
		}

		private IChartView GetCurrentChart_Lines()
		{
			IChartView		lChart			= null;
			if(parentToolBarPanel != null)
			{
				lChart		= new LineChartView(
					parentToolBarPanel.Height, 
					suiteStatusBar, 
					mdiParent, 
					currentModule);
			}
			return lChart;
		}

		/// <summary>
		/// Moves the open charts to the front of a new array of the same length, keeping their
		/// order. Example: [null, A, null, B] becomes [A, B, null, null]. Neither
		/// nextOpenedChartIndex nor the charts' own currentChartIndex values are changed, so slot
		/// numbers and those values can differ afterwards.
		/// </summary>
		public void ResetOpenedCharts()
		{
			if(openedCharts != null)
			{
				IChartView[]	tempCharts = new IChartView[openedCharts.Length];
				int i = 0, j = 0;
				for(j=0; j < openedCharts.Length; j++)
				{
					if(openedCharts[j] != null)
					{
						tempCharts[i] = openedCharts[j];
						i++;
					}
				}
				openedCharts = tempCharts;
			}
		}

		/// <summary>
		/// Looks for an open chart by path when a file name is given, otherwise by type. A fabric
		/// chart with no file name is never reported as existing, matching switchToExistingChart,
		/// which never reuses a fabric chart either.
		/// </summary>
		public bool isExistingOpenChart(string fileName, IChartView.ChartTypes chartType)
		{
			bool		isExisting		= false;
			if(fileName == "")
			{
				// The file name is blank, so look the chart up by its type
				if(chartType != IChartView.ChartTypes.Fabric)
				{
					if(isExistingOpenChart(chartType))
					{
						isExisting	= true;
					}
				}
			}
			else
			{
				if(isExistingOpenChart(fileName))
				{
					isExisting		= true;
				}
			}
			return isExisting;
		}

		/// <summary>
		/// Disposed charts with a matching path are ignored.
		/// </summary>
		public bool isExistingOpenChart(string fileName)
		{
			bool		isOpen		= false;
			for(int i = 0; i < openedCharts.Length; i++)
			{
				if(openedCharts[i] != null)
				{
					if(openedCharts[i].currentFilePath == fileName)
					{
						if(!openedCharts[i].IsDisposed)
						{
							isOpen	= true;
							break;
						}
					}
				}
			}
			return isOpen;
		}

		/// <summary>
		/// Unlike the path check, a disposed chart of the type still counts; switchToExistingChart
		/// clears such a slot when it finds it.
		/// </summary>
		public bool isExistingOpenChart(IChartView.ChartTypes chartType)
		{
			bool		isOpen		= false;
			for(int i = 0; i < openedCharts.Length; i++)
			{
				if(openedCharts[i] != null)
				{
					if(openedCharts[i].CurrentChartType == chartType)
					{
						isOpen	= true;
						break;
					}
				}
			}
			return isOpen;
		}

		/// <summary>
		/// 0 for a null chart.
		/// </summary>
		public int GetChartTypeID(IChartView chart)
		{
			int										chartTypeID			= 0;
			if(chart != null)
			{
				chartTypeID		= GetChartTypeID(chart.CurrentChartType);
			}
			return chartTypeID;
		}

		/// <summary>
		/// Each case parses the type's own name back into the enum, so the result equals the type's
		/// numeric value. KeywordFabricsChart and any type without a case give 0.
		/// </summary>
		public int GetChartTypeID(IChartView.ChartTypes chartType)
		{
			int										chartTypeID	= 0;

			switch(chartType)
			{
				case IChartView.ChartTypes.Fabric:
					chartTypeID		= Convert.ToInt32(System.Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Fabric.ToString()));
					break;
				case IChartView.ChartTypes.Fabrics:
					chartTypeID		= Convert.ToInt32(System.Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Fabrics.ToString()));
					break;
				case IChartView.ChartTypes.CategoryItemFabricsChart:
					chartTypeID		= Convert.ToInt32(System.Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.CategoryItemFabricsChart.ToString()));
					break;
				case IChartView.ChartTypes.CategoryItems:
					chartTypeID		= Convert.ToInt32(System.Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.CategoryItems.ToString()));
					break;
				case IChartView.ChartTypes.Keywords:
					chartTypeID		= Convert.ToInt32(System.Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Keywords.ToString()));
					break;
				case IChartView.ChartTypes.Ratings:
					chartTypeID		= Convert.ToInt32(System.Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Ratings.ToString()));
					break;
				case IChartView.ChartTypes.Columns:
					chartTypeID		= Convert.ToInt32(System.Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Columns.ToString()));
					break;
				case IChartView.ChartTypes.Manufacturers:
					chartTypeID		= Convert.ToInt32(System.Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Manufacturers.ToString()));
					break;
				case IChartView.ChartTypes.Lines:
					chartTypeID		= Convert.ToInt32(System.Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Lines.ToString()));
					break;
				case IChartView.ChartTypes.MyInventoryFabric:
					chartTypeID		= Convert.ToInt32(System.Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.MyInventoryFabric.ToString()));
					break;
				case IChartView.ChartTypes.MyWishListFabric:
					chartTypeID		= Convert.ToInt32(System.Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.MyWishListFabric.ToString()));
					break;
				// The following chart should not be opened and should not need to be returned by this method
				case IChartView.ChartTypes.KeywordFabricsChart:
					break;
			}

			return chartTypeID;
		}


		/// <summary>
		/// Every case in the switch leaves an empty path empty, so the result is always
		/// chart.currentFilePath; chart must not be null.
		/// </summary>
		public string GetChartCurrentFilePath(IChartView chart)
		{
			string				path	= chart.currentFilePath;
			if(path == "")
			{
				switch(chart.CurrentChartType)
				{
					case IChartView.ChartTypes.Fabric:
						path			= "";
						break;
					case IChartView.ChartTypes.Fabrics:
						path			= "";
						break;
					case IChartView.ChartTypes.CategoryItems:
						path			= "";
						break;
					case IChartView.ChartTypes.Columns:
						path			= "";
						break;
				}
			}
			return path;
		}

		#endregion
		#region Menu Controllers
		/// <summary>
		/// Refreshes only the module-level menus. EnableMenuItems below computes the File, Edit and
		/// Tools states from the current chart.
		/// </summary>
		private void enableMenuItems()
		{
			if(currentModule != null)
			{
				currentModule.EnableMenuItems();
			}
		}

		public void EnableMenuItems()
		{
			EnableMenuItems_File();
			EnableMenuItems_Edit();
			EnableMenuItems_Tools();
		}

		/// <summary>
		/// Print is always off and Add New Fabric always on. With no chart, or a chart with neither
		/// grid nor form, the other file items are turned off, while a form-only chart keeps the
		/// defaults. With a grid, Save follows the dirty flags, and Add New Fabric Link is on only
		/// for Fabric and Fabrics charts.
		/// </summary>
		public void EnableMenuItems_File()
		{
			bool					enableMenuItems			= true;
			bool					fileNew					= true;
			bool					fileClose				= true;
			bool					fileSave				= true;
			bool					fileSaveAs				= true;
			bool					fileImport				= true;
			bool					fileExport				= true;
			bool					filePrint				= false;
			bool					fileAddNewFabric		= true;
			bool					fileAddNewFabricLink	= false;

			if(currentChart == null)
			{
				fileNew					= false;
				fileClose				= false;
				fileSave				= false;
				fileSaveAs				= false;
				fileImport				= false;
				fileExport				= false;
				fileAddNewFabricLink	= false;
			}
			else
			{
				if(currentChart.currentGrid == null)
				{
					if(currentChart.currentForm == null)
					{
						fileNew					= false;
						fileClose				= false;
						fileSave				= false;
						fileSaveAs				= false;
						fileImport				= false;
						fileExport				= false;
						fileAddNewFabricLink	= false;
					}
				}
				else
				{
					if(currentChart.currentGrid != null)
					{
						// Save is enabled when any of the chart, its info panel or its grid is
						// dirty, so currentInfoPanelView must be set whenever a grid is.
						if(
							(currentChart.IsDirty == false) && 
							(currentChart.currentInfoPanelView.IsDirty == false) &&
							(currentChart.currentGrid.IsDirty == false)) 
						{
							fileSave	= false;
						}
						else
						{
							fileSave	= true;
						}
						if(
							(currentChart.CurrentChartType == IChartView.ChartTypes.Fabric) ||
							(currentChart.CurrentChartType == IChartView.ChartTypes.Fabrics))
						{
							fileAddNewFabricLink	= true;
						}
						// The grid also gets the computed save state. The module file menu is
						// still updated below, because enableMenuItems stays true in this method.
						currentChart.currentGrid.EnableMenuItems(fileSave);
					}

				}
			}

			if(enableMenuItems)
			{
				if(currentModule != null)
				{
					if(currentModule.fileMenuUtility != null)
					{
						currentModule.fileMenuUtility.EnableMenuItems(
							fileNew,
							fileSave,
							fileSaveAs,
							fileClose,
							fileImport,
							fileExport,
							filePrint,
							fileAddNewFabric,
							fileAddNewFabricLink);
					}
				}
			}
		}
		/// <summary>
		/// With no chart, every edit item is off; Clear Selection and Preferences are off in all
		/// cases. Without a form, paste, delete, find and replace items are off. When both a grid
		/// and a form exist and the chart type allows replace, the grid sets the edit menu itself
		/// and the module edit menu is not called. Otherwise Replace Item is turned off.
		/// </summary>
		public void EnableMenuItems_Edit()
		{
			bool				enableMenuItems			= true;
			bool				editUndo				= true;
			bool				editCut					= true;
			bool				editCopy				= true;
			bool				editPaste				= true;
			bool				editDelete				= true;
			bool				editSelectAll			= true;
			bool				editClearSelection		= false;
			bool				editHasSelection		= true;
			bool				editFind				= true;
			bool				editFindNext			= true;
			bool				editFindPrevious		= true;
			bool				editReplace				= true;
			bool				editReplaceItem			= true;
			bool				editPreferences			= false;


			if(currentChart == null)
			{
				editUndo				= false;
				editCut					= false;
				editCopy				= false;
				editPaste				= false;
				editDelete				= false;
				editSelectAll			= false;
				editHasSelection		= false;
				editFind				= false;
				editFindNext			= false;
				editFindPrevious		= false;
				editReplace				= false;
				editReplaceItem			= false;
			}
			else
			{
				if(currentChart.currentGrid == null)
				{
					if(currentChart.currentForm == null)
					{
						editPaste				= false;
						editDelete				= false;
						editFind				= false;
						editFindNext			= false;
						editFindPrevious		= false;
						editReplace				= false;
						editReplaceItem			= false;
					}
				}
				else
				{
					if(currentChart.currentForm == null)
					{
						editPaste				= false;
						editDelete				= false;
						editFind				= false;
						editFindNext			= false;
						editFindPrevious		= false;
						editReplace				= false;
						editReplaceItem			= false;
					}
					else 
					{
						if(!findReplaceEligibleOpenCharts())
						{
							editReplaceItem		= false;
						}
						else
						{
							currentChart.currentGrid.EnableMenuItems();
							enableMenuItems			= false;
						}
					}
				}
			}

			if(enableMenuItems)
			{
				if(currentModule != null)
				{
					if(currentModule.editMenuUtility != null)
					{
						currentModule.editMenuUtility.EnableMenuItems(
							editUndo,
							editCut,
							editCopy,
							editPaste,
							editDelete,
							editSelectAll,
							editClearSelection,
							editHasSelection,
							editFind,
							editFindNext,
							editFindPrevious,
							editReplace,
							editReplaceItem,
							editPreferences);
					}
				}
			}
		}

		/// <summary>
		/// System-table items are set first in every case. Move and sort items need a grid. When
		/// one exists, the grid sets them itself and the module tools menu is not called here,
		/// which also skips the user-management states computed below.
		/// </summary>
		public void EnableMenuItems_Tools()
		{
			bool				enableMenuItems			= true;
			bool				moveToLeft				= true;
			bool				moveToRight				= true;
			bool				sortToLeft				= true;
			bool				sortToRight				= true;
			bool				moveToFirst				= true;
			bool				moveToLast				= true;
			bool				enableUserManagement	= false;
			bool				enableUserGroups		= false;
			bool				enableUserRights		= false;
			bool				enableUserSessions		= false;

			EnableMenuItems_Tools_SystemTables();

			if(currentChart == null)
			{
				moveToLeft				= false;
				moveToRight				= false;
				sortToLeft				= false;
				sortToRight				= false;
				moveToFirst				= false;
				moveToLast				= false;
			}
			else
			{
				if(currentChart.currentGrid == null)
				{
					moveToLeft				= false;
					moveToRight				= false;
					sortToLeft				= false;
					sortToRight				= false;
					moveToFirst				= false;
					moveToLast				= false;
				}
				else
				{
					currentChart.currentGrid.EnableMenuItems();
					enableMenuItems			= false;
				}
			}

			if(currentModule != null)
			{
				// User management, groups, rights and sessions are enabled only in Admin mode.
				if(currentModule.currentMode == easyModule.Mode.Admin)
				{
					enableUserManagement		= true;
					enableUserRights			= true;
					enableUserGroups			= true;
					enableUserSessions			= true;
				}					
			}

			if(enableMenuItems)
			{
				if(currentModule != null)
				{
					if(currentModule.toolsMenuUtility != null)
					{
						currentModule.toolsMenuUtility.EnableMenuItems(
						moveToLeft,
						moveToRight,
						sortToLeft,
						sortToRight,
						moveToFirst,
						moveToLast,
						enableUserManagement,
						enableUserGroups,
						enableUserRights,
						enableUserSessions);
					}
				}
			}
		}

		/// <summary>
		/// Line, manufacturer, location and item-category maintenance are enabled only in Admin
		/// mode, whether or not a chart is open. They are pushed whenever the tools menu utility
		/// exists.
		/// </summary>
		public void EnableMenuItems_Tools_SystemTables()
		{
			bool				enableLineMaintenance		= false;
			bool				enableManufacturers			= false;
			bool				enableLocations				= false;
			bool				enableItemCategories		= false;

			if(currentModule != null)
			{
				if(currentModule.currentMode == easyModule.Mode.Admin)
				{
					enableLineMaintenance		= true;
					enableManufacturers			= true;
					enableLocations				= true;
					enableItemCategories		= true;
				}

				if(currentModule.toolsMenuUtility != null)
				{
					currentModule.toolsMenuUtility.EnableMenuItems(
						enableLineMaintenance,
						enableManufacturers,
						enableLocations,
						enableItemCategories);
				}
			}
		}

		/// <summary>
		/// Both add buttons on the options panel are enabled only when the current chart is a
		/// Fabric or Fabrics chart; they are disabled when no chart is current.
		/// </summary>
		public bool EnableOptionsPanelButtons()
		{
			bool				success						= false;

			bool				addToFabric					= false;
			bool				addToForm					= false;

			if(currentChart != null)
			{
				if(
					(currentChart.CurrentChartType == IChartView.ChartTypes.Fabric) ||
					(currentChart.CurrentChartType == IChartView.ChartTypes.Fabrics)) 
				{
					addToFabric		= true;
				}
				if(
					(currentChart.CurrentChartType == IChartView.ChartTypes.Fabric) ||
					(currentChart.CurrentChartType == IChartView.ChartTypes.Fabrics)) 
				{
					addToForm		= true;
				}
			}
			if(availableFabricsPanelView != null)
			{
				if(availableFabricsPanelView.currentInfoPanelView != null)
				{
					availableFabricsPanelView.currentInfoPanelView.enableAddThreadButtons(addToFabric, addToForm);			
				}
			}
			return success;
		}

		/// <summary>
		/// 
		/// enable replace menu option if the open chart is one of the following chart types:
		/// FabricChart
		/// Fabrics
		/// CategoryItem
		/// 
		/// </summary>
		public bool findReplaceEligibleOpenCharts()
		{
			// Checks only the current chart, not every open chart.
			bool				success			= false;
			if(currentChart != null)
			{
				if(
					(currentChart.CurrentChartType == IChartView.ChartTypes.Fabric) ||
					(currentChart.CurrentChartType == IChartView.ChartTypes.Fabrics) ||
					(currentChart.CurrentChartType == IChartView.ChartTypes.CategoryItems))
				{
					success = true;
				}
			}
			return success;
		}

		/// <summary>
		/// Reloads the combo box of each open CategoryItems chart, each of which must have an info
		/// panel view. It then loads all category items of all categories into the options panel's
		/// info view and rebuilds that combo box. Always returns true.
		/// </summary>
		public bool ResetBrandComboBoxes()
		{
			bool					success						= false;
			
			if(openedCharts != null)
			{
				foreach(IChartView chart in openedCharts)
				{
					if(chart != null)
					{
						if(chart.CurrentChartType == IChartView.ChartTypes.CategoryItems)
						{
							chart.currentInfoPanelView.LoadComboBox(true);
						}
					}
				}
			}

			// => Load list with all category items for all categories
			CategoryItems				ci		= new CategoryItems();

			if(availableFabricsPanelView != null)
			{
				if(availableFabricsPanelView.currentInfoPanelView != null)
				{
					availableFabricsPanelView.currentInfoPanelView.categoryItemsDataTable		= ci.Load();
					availableFabricsPanelView.currentInfoPanelView.LoadComboBox();
				}
			}
			ci								= null;

			success							= true;

			return success;
		}
		#endregion

		#region all the private methods

		/// <summary>
		/// Fabric charts are not added. The entry is made with an empty path from currentChart's
		/// type ID, not from chartType, so the intended chart must be current. Returns true even
		/// when nothing is added.
		/// </summary>
		private bool addToMRU(IChartView.ChartTypes chartType)
		{
			bool		success			= false;
			
			bool		addToMRU		= true;
			if(chartType == IChartView.ChartTypes.Fabric)
			{
				addToMRU		= false;
			}

			if(addToMRU)
			{
				if(currentModule != null)
				{
					if(currentChart != null)
					{
						currentModule.addMRUMenuItem("", currentChart.CurrentChartTypeID);
					}
				}
			}
			
			success		= true;

			return success;
		}

		/// <summary>
		/// Takes a Window State as a string and converts it to 
		/// a System.Windows.Forms.FormWindowState
		/// </summary>
		/// <param name="windowStateText"></param>
		/// <returns></returns>
		private FormWindowState GetWindowState(string windowStateText)
		{
			// Case-insensitive. Null, empty or unknown text gives Normal. Example: "MAXIMIZED"
			// becomes Maximized.
			FormWindowState		ws				= FormWindowState.Normal;

			if(windowStateText != null)
			{
				if(windowStateText != "")
				{
					switch(windowStateText.ToLower())
					{
						case "normal":
							ws			= FormWindowState.Normal;
							break;
						case "minimized":
							ws			= FormWindowState.Minimized;
							break;
						case "maximized":
							ws			= FormWindowState.Maximized;
							break;
					}
				}
			}

			return ws;
		}

		/// <summary>
		/// Applies the window state, and only for Normal also the location and size. The strings
		/// are in the Point.ToString and Size.ToString forms that saveWindowPreferences stores,
		/// such as {X=12,Y=30} and {Width=800, Height=600}. Any part that is not an integer becomes
		/// 0, and exceptions are logged rather than thrown.
		/// </summary>
		public virtual void setWindow(string location, string size, string windowState)
		{
			try
			{
				currentChart.WindowState			= GetWindowState(windowState);
				if(currentChart.WindowState == System.Windows.Forms.FormWindowState.Normal)
				{
					string		locationDelim	= ",";
					char[]		delim			= locationDelim.ToCharArray();

					if(location != null)
					{
						if(location != "")
						{
							// Example: "{X=12,Y=30}" splits into "{X=12" and "Y=30}", giving x 12
							// and y 30; with no comma, y stays 0.
							string[] parameter		= location.Split(delim); //"{X=12,Y=30}".Split(delim);

							int x					= 0;
							string xvalue			= parameter[0].Replace("{X=", "");
							if(isNumber(xvalue))
							{
								x					= Convert.ToInt32(xvalue);
							}
							int y					= 0;
							if(parameter.Length > 1)
							{
								string yvalue			= parameter[1].Replace("Y=", "").Replace("}", "");
								if(isNumber(yvalue))
								{
									y					= Convert.ToInt32(yvalue);
								}
							}
							// Location and size are assigned only when they differ, so an
							// unchanged window is not moved or resized.
							if(currentChart.Location != new Point(x, y))
							{
								currentChart.Location	= new System.Drawing.Point(x, y);
							}
						}
					}
					if(size != null)
					{
						if(size != "")
						{
							// Size text has a space after the comma. The leftover " 600" still
							// converts, because integer parsing allows surrounding white space.
							string[] parameter		= size.Split(delim);
							int width				= 0;
							if(parameter.Length > 0)
							{
								string widthvalue	= parameter[0].Replace("{Width=", "");
								if(isNumber(widthvalue))
								{
									width			= Convert.ToInt32(widthvalue);
								}
							}
							int height				= 0;
							if(parameter.Length > 1)
							{
								string heightvalue	= parameter[1].Replace("Height=", "").Replace("}", "");
								if(isNumber(heightvalue))
								{
									height			= Convert.ToInt32(heightvalue);
								}
							}
							if(currentChart.Size != new Size(width, height))
							{
								currentChart.Size		= new Size(width, height);
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "setWindow(string location, string size, string windowState)", ex.Message, ex.StackTrace, ex);
			}
		}

		/// <summary>
		/// Current chart's state, or the saved new-chart state when no chart is current.
		/// </summary>
		private FormWindowState getWindowState()
		{
			FormWindowState windowState		= getDefaultWindowState();
			if(currentChart != null)
			{
				windowState					= currentChart.WindowState;
			}
			return windowState;
		}

		private FormWindowState getDefaultWindowState()
		{
			FormWindowState windowState		= FormWindowState.Normal;
			if(currentModule != null)
			{
				if(currentModule.modulePreference != null)
				{
					windowState				= GetWindowState(currentModule.modulePreference.NewChart_Window_WindowState);
				}
			}
			return windowState;
		}

		/// <summary>
		/// A maximized chart going to another state is set to Normal first and then to the target.
		/// Its Form_Resize and Form_Move handlers are then called directly with placeholder
		/// arguments so its layout follows. A maximized chart asked to stay maximized is left
		/// alone, and any other chart goes through setWindow with the text state. Always returns
		/// true.
		/// </summary>
		private bool setCurrentWindowState(IChartView.ChartTypes chartType, string location, string size, FormWindowState windowState, string windowStateText)
		{
			bool									success			= false;

			setCursor(Cursors.Default, "");

			if(currentChart != null)
			{
				if(currentChart.WindowState == FormWindowState.Maximized)
				{
					if(currentChart.WindowState != windowState)
					{
						currentChart.WindowState	= FormWindowState.Normal;
						currentChart.WindowState	= windowState;
						currentChart.Form_Resize(new Object(), new EventArgs());
						currentChart.Form_Move(new Object(), new EventArgs());
					}
				}
				else
				{
					setWindow(location, size, windowStateText);
				}
			}
			else if(currentChart != null)
			{
				currentChart.BringToFront();	// this is the refresh method!!!
			}

			success = true;

			return success;
		}

		/// <summary>
		/// A null string converts to 0 and counts as a number; text that does not parse or
		/// overflows an int gives false.
		/// </summary>
		public bool isNumber(string numberText)
		{
			try
			{
				int		numberValue		= Convert.ToInt32(numberText);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Ticks every entry of the form's fabric category item list whose name resolves, within
		/// the FABRICS category, to categoryItemID; other entries keep their checked state. Each
		/// entry costs a lookup in the cached item table.
		/// </summary>
		private bool setCategoryItem(int categoryItemID)
		{
			bool					success	= false;

			int						categoryID		= GetCategoryID("FABRICS");
			if(currentChart != null)
			{
				if(currentChart.currentForm != null)
				{
					if(currentChart.currentForm.checkedListBoxFabricCategoryItems != null)
					{
						for(int i = 0; i < currentChart.currentForm.checkedListBoxFabricCategoryItems.Items.Count; i++)
						{
							object		obj		= currentChart.currentForm.checkedListBoxFabricCategoryItems.Items[i];
							string		text	= obj.ToString();
							int			id		= GetCategoryItemID(categoryID, text);
							if(id == categoryItemID)
							{
								currentChart.currentForm.checkedListBoxFabricCategoryItems.SetItemChecked(i, true);
							}
						}
					}
				}
			}

			return success;
		}

		/// <summary>
		/// Categories are loaded once and cached, and later calls search the cache. Returns 0 when
		/// the name is not found.
		/// </summary>
		public int GetCategoryID(string categoryName)
		{
			int					categoryID		= 0;

			Categories				c				= new Categories();
			DataRow						dr				= default(DataRow);
			if(categoriesDataTable == null)
			{
				categoriesDataTable							= c.Load();
			}

			dr												= c.Find(categoriesDataTable, categoryName);
			if(dr != null) 
			{
				categoryID									= Convert.ToInt32(dr[c.FIELD_CATEGORYID].ToString());
			}
			c												= null;
			return categoryID;
		}

		/// <summary>
		/// The item table is loaded for the first categoryID requested and then cached, so later
		/// calls search that table even when given another category ID. Returns 0 when no item
		/// matches.
		/// </summary>
		public int GetCategoryItemID(int categoryID, string categoryItemName)
		{
			int					categoryItemID		= 0;

			CategoryItems				c				= new CategoryItems();
			DataRow							dr				= default(DataRow);
			if(categoryItemsDataTable == null)
			{
				categoryItemsDataTable					= c.LoadByCategory(categoryID);
			}
			dr												= c.Find(categoryItemsDataTable, categoryItemName);
			if(dr != null) 
			{
				categoryItemID							= Convert.ToInt32(dr[c.FIELD_CATEGORYITEMID].ToString());
			}
			c												= null;
			return categoryItemID;
		}

		/// <summary>
		/// Uses the cached item table when one is loaded, otherwise a direct lookup by ID. An
		/// unknown ID gives an empty name.
		/// </summary>
		public string GetCategoryItemName(int categoryItemID)
		{
			string					categoryItemName		= "";

			CategoryItems				c				= new CategoryItems();
			DataRow							dr				= null;
			if(categoryItemsDataTable == null)
			{
				dr										= c.Find(categoryItemID);
			}
			else
			{
				dr													= c.Find(categoryItemsDataTable, categoryItemID);
			}

			if(dr != null) 
			{
				categoryItemName							= dr[c.FIELD_CATEGORYITEMNAME].ToString();
			}
			c												= null;
			return categoryItemName;
		}

		/// <summary>
		/// Always returns true.
		/// </summary>
		private bool setMdiParent(IChartView.ChartTypes chartType)
		{
			bool		success			= false;

			if(currentChart != null)
			{
				currentChart.MdiParent	= mdiParent;
			}

			success		= true;

			return success;
		}

		/// <summary>
		/// Fabric charts also receive a fabric number; every other type is loaded with the slot
		/// number from initializeChart and the record ID. Example: if the third chart opened is the
		/// first fabric chart, it loads with slot 3 and fabric number 1.
		/// </summary>
		private bool loadChart(IChartView.ChartTypes chartType, string location, string size, string windowState, int id)
		{
			bool										success		= false;

			if(chartType == IChartView.ChartTypes.Fabric)
			{
				success									= loadFabricChartView(location, size, windowState, id);
			}
			else if(currentChart != null)
			{
				success									= currentChart.LoadChart(nextOpenedChartIndex, id, location, size, windowState);
			}

			return success;
		}

		private bool loadFabricChartView(string location, string size, string windowState, int id)
		{
			bool	success = false;

			// open new fabric_chart
			GetNextFabricChartIndex();

			if(currentChart != null)
			{
				success = currentChart.LoadChart(nextOpenedChartIndex, nextFabricChartIndex, id, location, size, windowState);
			}
			
			return success;
		}

		/// <summary>
		/// Hides the new view, attaches it to the MDI parent and stores it in the next slot;
		/// SwitchToChart shows it later. Example: with a 100-slot array and the counter at 99, the
		/// counter becomes 100, the array grows to 200 and the chart goes into slot 100. Always
		/// returns true.
		/// </summary>
		private bool initializeChart(IChartView.ChartTypes chartType)
		{
			bool										success		= true;

			if(currentChart != null)
			{
				currentChart.Visible					= false;
				currentChart.MdiParent					= mdiParent;

				GetNextOpenedChartIndex();
				// Closed charts' slots are not handed out again, so the array grows when the
				// counter reaches its end.
				if(nextOpenedChartIndex >= openedCharts.Length)
				{
					Array.Resize(ref openedCharts, openedCharts.Length * 2);
				}
				openedCharts[nextOpenedChartIndex]		= currentChart;
			}

			return success;
		}

		/// <summary>
		/// Records the chart in its module's opened-charts configuration with its type ID, file
		/// path, window strings and session ID, then saves. Returns false when the chart or its
		/// module is missing.
		/// </summary>
		private bool addToOpenedCharts(string location, string size, string windowState)
		{
			bool							success			= false;

			if(currentChart != null)
			{
				if(currentChart.currentModule != null)
				{
					OpenedCharts				openCharts		= new OpenedCharts();
					openCharts.LoadByModule(currentChart.currentModule.currentModuleID);
					openCharts.Add(
						currentChart.currentModule.currentModuleID, 
						currentChart.CurrentChartTypeID, 
						currentChart.currentFilePath, 
						location, 
						size, 
						windowState, 
						currentChart.currentModule.currentSessionID); 
					openCharts.Save();
					openCharts						= null;

					success		= true;
				}
			}
			return success;
		}

		/// <summary>
		/// Sets the cursor on the MDI parent and the process text on the status bar, each only when
		/// present.
		/// </summary>
		private void setCursor(Cursor cursor, string text)
		{
			if(mdiParent != null)
			{
				mdiParent.Cursor		= cursor;
			}
			if(suiteStatusBar != null)
			{
				suiteStatusBar.UpdateCurrentProcessPanel(text);
			}
		}

		/// <summary>
		/// Reuses an open chart of a non-fabric type by making it current. A disposed chart found
		/// in its slot is cleared, and false is returned so the caller creates a new one. For
		/// CategoryItemFabricsChart, the reused chart's combo box is set to the display form of the
		/// category item's name, or to an empty string when there is no name.
		/// </summary>
		private bool switchToExistingChart(IChartView.ChartTypes chartType, int categoryItemID)
		{
			bool						success		= false;
			if(chartType != IChartView.ChartTypes.Fabric)
			{
				if(isExistingOpenChart(chartType))
				{
					int					index		= GetChartIndex(chartType);
					SwitchToChart(index);
					if(currentChart != null)
					{
						if(openedCharts[index].IsDisposed)
						{
							openedCharts[index]	= null;
							success				= false;
						}
						else
						{
							if(chartType == IChartView.ChartTypes.CategoryItemFabricsChart)
							{
								string			tempCategoryItem		= "";
								string			categoryItemText		= GetCategoryItemName(categoryItemID);
								CommonFormatFunctions cff				= new CommonFormatFunctions();
								if(!string.IsNullOrEmpty(categoryItemText))
								{
									tempCategoryItem		= cff.FormatStringForDisplay(categoryItemText);
								}
								if(currentChart != null)
								{
									if(currentChart.currentInfoPanelView != null)
									{
										if(currentChart.currentInfoPanelView.comboBox != null)
										{
											currentChart.currentInfoPanelView.comboBox.SelectedItem = tempCategoryItem;
										}
									}
								}
								cff					= null;
							}
							success					= true;
						}
					}
				}
			}
			return success;
		}

		/// <summary>
		/// When loading failed, the failed chart's slot is emptied, the last open chart is made
		/// current and the slot counter is moved back one, so the next chart opened reuses the
		/// failed chart's slot; false is returned.
		/// </summary>
		private bool switchToChart(IChartView.ChartTypes chartType, string location, string size, string windowState, bool previousMethodSuccess)
		{
			// On success, the new chart is shown from slot nextOpenedChartIndex and then added to
			// the MRU list and the opened-charts config; the result is that of the config update.
			// Failure example: a load into slot 3 fails, slot 3 is emptied, SetNextChart makes the
			// last open chart current, the counter drops to 2 and slot 2 is switched to.
			bool						success		= false;

			if(!previousMethodSuccess || (currentChart == null))
			{
				// loading chart failed, make previous opened chart active again
				openedCharts[nextOpenedChartIndex]		= null;
				currentChart							= null;
				SetNextChart(0);
				nextOpenedChartIndex--;
				SwitchToChart(nextOpenedChartIndex);			
				success									= false;
			}
			else
			{
				// display chart
				SwitchToChart(nextOpenedChartIndex);

				// add new opened chart to the MRU queue
				success									= addToMRU(chartType);

				// update OpenedCharts list in config
				success									= addToOpenedCharts(location, size, windowState);
			}
			return success;
		}

		/// <summary>
		/// Writes the closing chart's location, size and state strings into the module preferences
		/// and saves them. These are the strings OpenChart(int, int) reads and setWindow parses.
		/// </summary>
		private void saveWindowPreferences(IChartView chart)
		{
			if(chart != null)
			{
				if(currentModule != null)
				{
					if(currentModule.modulePreference != null)
					{
						currentModule.modulePreference.NewChart_Window_Location		= chart.Location.ToString();
						currentModule.modulePreference.NewChart_Window_Size			= chart.Size.ToString();
						currentModule.modulePreference.NewChart_Window_WindowState	= chart.WindowState.ToString();
						bool															previousSaveSuccessful		= currentModule.modulePreference.Save();
					}
				}
			}
		}

		/// <summary>
		/// Copies the same strings into the file menu utility of the chart's own module as its
		/// default window settings.
		/// </summary>
		private void setDefaultWindowPreferences(IChartView chart)
		{
			if(chart != null)
			{
				if(chart.currentModule != null)
				{
					if(chart.currentModule.fileMenuUtility != null)
					{
						chart.currentModule.fileMenuUtility.defaultWindowLocation		= chart.Location.ToString();
						chart.currentModule.fileMenuUtility.defaultWindowSize			= chart.Size.ToString();
						chart.currentModule.fileMenuUtility.defaultWindowState			= chart.WindowState.ToString();
					}
				}
			}
		}
		#endregion
	}
}
