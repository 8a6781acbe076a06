using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyEmbFile.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.PanelView;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.OpenChartsController
{
	/// <summary>
	/// Keeps easyEmbFile's open charts (the MDI children of the module) in numbered slots: it
	/// makes and loads a chart of the asked type, brings a chart that is already open forward
	/// instead of opening it twice, follows the current chart, and closes charts, keeping the
	/// window placement for the next one.
	/// </summary>
	public class OpenChartsManager
	{
		private const string MODULENAME = "OpenChartsManager.cs";

		public ErrorLogger errorLogger = new ErrorLogger();

		/// <summary>
		/// The open charts by slot; empty slots are null. Slot numbers start at 1.
		/// </summary>
		public IChartView[] openedCharts = new IChartView[100];
		public IChartView currentChart = null;

		public bool isClosingCurrentChart = false;

		public Form mdiParent = null;
		public Panel parentToolBarPanel = null;
		public AvailableDesignsPanelView availableDesignsPanelView = null;
		public SuiteStatusBar suiteStatusBar = null;
		public easyModule currentModule = null;

		private int nextOpenedChartIndex = 0;
		private DataTable categoriesDataTable = null;

		#region Constructors
		public OpenChartsManager(Panel parenttoolbarpanel, Form mdiparent, SuiteStatusBar suitestatusbar, AvailableDesignsPanelView availabledesignspanelview, easyModule currentmodule)
		{
			parentToolBarPanel = parenttoolbarpanel;
			mdiParent = mdiparent;
			suiteStatusBar = suitestatusbar;
			availableDesignsPanelView = availabledesignspanelview;
			currentModule = currentmodule;
		}
		#endregion

		#region Open charts
		/// <summary>
		/// Opens the chart of the type for the item of the id (0 for a new one), in the window
		/// placement of the module's preferences; an open chart keeps giving its window state.
		/// </summary>
		public bool OpenChart(int chartTypeID, int id)
		{
			string location = "";
			string size = "";
			string windowState = "";

			if (currentModule != null && currentModule.modulePreference != null)
			{
				location = currentModule.modulePreference.NewChart_Window_Location;
				size = currentModule.modulePreference.NewChart_Window_Size;
				windowState = currentModule.modulePreference.NewChart_Window_WindowState;
			}
			if (currentChart != null)
			{
				windowState = currentChart.WindowState.ToString();
			}

			return OpenChart(chartTypeID, id, location, size, windowState);
		}

		public bool OpenChart(int chartTypeID, int id, int categoryItemID)
		{
			bool success = OpenChart(chartTypeID, id);
			setCategoryItem(categoryItemID);
			return success;
		}

		/// <summary>
		/// Opens the chart of the type for the item of the id, in the given window placement.
		/// </summary>
		public bool OpenChart(int chartTypeID, int id, string location, string size, string windowState)
		{
			bool success = false;
			setCursor(Cursors.WaitCursor, "Opening Chart...");

			IChartView.ChartTypes chartType = (IChartView.ChartTypes)chartTypeID;

			if (switchToExistingChart(chartType, id, 0))
			{
				setCursor(Cursors.Default, "");
				return true;
			}

			IChartView newChart = createChart(chartType, id);
			if (newChart != null)
			{
				currentChart = newChart;
				initializeChart();
				success = currentChart.LoadChart(nextOpenedChartIndex, id, location, size, windowState);
				success = finishOpening(chartType, location, size, windowState, success);
			}

			setCursor(Cursors.Default, "");
			return success;
		}

		public bool OpenChart(int chartTypeID, string fileName, int categoryItemID, string location, string size, string windowState)
		{
			bool success = false;
			IChartView.ChartTypes chartType = (IChartView.ChartTypes)chartTypeID;

			if (categoryItemID != 0 && isCategoryItemChart(chartType))
			{
				// The designs of a category item are a chart of that category item.
				success = OpenChart(chartTypeID, categoryItemID, location, size, windowState);
			}
			else
			{
				success = OpenChart(chartTypeID, fileName, location, size, windowState);
				setCategoryItem(categoryItemID);
			}

			return success;
		}

		/// <summary>
		/// Opens a new chart of the type (the charts of this module are not kept in files, so the
		/// file name only names it), in the given window placement.
		/// </summary>
		public bool OpenChart(int chartTypeID, string fileName, string location, string size, string windowState)
		{
			bool success = false;
			setCursor(Cursors.WaitCursor, "Opening Chart...");

			IChartView.ChartTypes chartType = (IChartView.ChartTypes)chartTypeID;

			if (switchToExistingChart(chartType, 0, 0))
			{
				setCursor(Cursors.Default, "");
				return true;
			}

			IChartView newChart = createChart(chartType, 0);
			if (newChart != null)
			{
				currentChart = newChart;
				initializeChart();
				success = currentChart.LoadChart(nextOpenedChartIndex, fileName ?? "", location, size, windowState);
				success = finishOpening(chartType, location, size, windowState, success);
			}

			setCursor(Cursors.Default, "");
			return success;
		}

		/// <summary>
		/// Makes a chart of the type: the design (its id, or a new one), the designs of a category
		/// item or keyword, or the keywords, ratings, category items or columns table. Gives null
		/// for a type this module does not open as a chart.
		/// </summary>
		private IChartView createChart(IChartView.ChartTypes chartType, int id)
		{
			IChartView chart = null;
			int toolBarHeight = (parentToolBarPanel != null) ? parentToolBarPanel.Height : 0;

			switch (chartType)
			{
				case IChartView.ChartTypes.EmbroideryDesignChart:
					if (id != 0)
					{
						chart = new EmbroideryDesignChartView(id, toolBarHeight, suiteStatusBar, mdiParent, currentModule, parentToolBarPanel);
					}
					else
					{
						chart = new EmbroideryDesignChartView(toolBarHeight, suiteStatusBar, mdiParent, currentModule, parentToolBarPanel);
					}
					break;
				case IChartView.ChartTypes.DesignsChart:
					chart = new DesignsChartView(toolBarHeight, suiteStatusBar, mdiParent, currentModule, parentToolBarPanel);
					break;
				case IChartView.ChartTypes.Keywords:
					chart = new KeywordChartView(toolBarHeight, suiteStatusBar, mdiParent, currentModule, parentToolBarPanel);
					break;
				case IChartView.ChartTypes.Ratings:
					chart = new RatingChartView(toolBarHeight, suiteStatusBar, mdiParent, currentModule, parentToolBarPanel);
					break;
				case IChartView.ChartTypes.CategoryItems:
					chart = new CategoryItemChartView(toolBarHeight, suiteStatusBar, mdiParent, currentModule, parentToolBarPanel);
					break;
				case IChartView.ChartTypes.Columns:
					chart = new ColumnChartView(toolBarHeight, suiteStatusBar, mdiParent, currentModule, parentToolBarPanel);
					break;
				case IChartView.ChartTypes.CategoryItemDesignsChart:
					chart = new CategoryItemDesignsChartView(toolBarHeight, suiteStatusBar, mdiParent, currentModule, parentToolBarPanel);
					break;
				case IChartView.ChartTypes.KeywordDesignsChart:
					chart = new KeywordDesignsChartView(toolBarHeight, suiteStatusBar, mdiParent, currentModule, parentToolBarPanel);
					break;
			}

			return chart;
		}

		/// <summary>
		/// The charts that show one item (a design, or the designs of a category item or keyword):
		/// one is open per item; the other types are open once.
		/// </summary>
		private bool isItemChart(IChartView.ChartTypes chartType)
		{
			return chartType == IChartView.ChartTypes.EmbroideryDesignChart
				|| chartType == IChartView.ChartTypes.CategoryItemDesignsChart
				|| chartType == IChartView.ChartTypes.KeywordDesignsChart;
		}

		private bool isCategoryItemChart(IChartView.ChartTypes chartType)
		{
			return chartType == IChartView.ChartTypes.CategoryItemDesignsChart || chartType == IChartView.ChartTypes.DesignsChart;
		}

		/// <summary>
		/// Hides the new chart while it loads, makes it the MDI parent's child and gives it the next
		/// slot.
		/// </summary>
		private void initializeChart()
		{
			currentChart.Visible = false;
			currentChart.MdiParent = mdiParent;

			nextOpenedChartIndex++;
			if (nextOpenedChartIndex >= openedCharts.Length)
			{
				Array.Resize(ref openedCharts, openedCharts.Length * 2);
			}
			openedCharts[nextOpenedChartIndex] = currentChart;
			currentChart.currentChartIndex = nextOpenedChartIndex;
		}

		/// <summary>
		/// Shows the loaded chart (or goes back to the previous one when it did not load), records
		/// it among the opened charts and in the recent list, and sets its window state.
		/// </summary>
		private bool finishOpening(IChartView.ChartTypes chartType, string location, string size, string windowState, bool loaded)
		{
			bool success = loaded;

			if (!loaded || currentChart == null || currentChart.IsDisposed)
			{
				openedCharts[nextOpenedChartIndex] = null;
				nextOpenedChartIndex--;
				currentChart = null;
				SetNextChart(0);
				success = false;
			}
			else
			{
				SwitchToChart(nextOpenedChartIndex);
				addToMRU(chartType);
				addToOpenedCharts(location, size, windowState);

				if (!string.IsNullOrEmpty(windowState) && windowState.ToLower() == "maximized")
				{
					currentChart.WindowState = FormWindowState.Normal;
					currentChart.WindowState = FormWindowState.Maximized;
				}
				currentChart.Form_Resize(new object(), new EventArgs());
			}

			EnableMenuItems();
			if (currentModule != null && currentChart != null)
			{
				currentModule.UpdateAssociationsPanel(currentChart.currentID);
			}

			return success;
		}

		/// <summary>
		/// A chart of the type that is already open (for the same item, when it shows one) is
		/// brought forward instead of a second being opened.
		/// </summary>
		private bool switchToExistingChart(IChartView.ChartTypes chartType, int id, int categoryItemID)
		{
			bool success = false;

			for (int i = 0; i < openedCharts.Length; i++)
			{
				IChartView chart = openedCharts[i];
				if (chart != null && chart.CurrentChartType == chartType)
				{
					if (chart.IsDisposed)
					{
						openedCharts[i] = null;
					}
					else if (!isItemChart(chartType) || (id != 0 && chart.currentID == id))
					{
						SwitchToChart(i);
						success = true;
						break;
					}
				}
			}

			return success;
		}
		#endregion

		#region Close charts
		public void CloseChart()
		{
			CloseChart(false);
		}

		/// <summary>
		/// Closes the current chart (or, without closeChart, only lets go of it).
		/// </summary>
		public void CloseChart(bool closeChart)
		{
			for (int i = 0; i < openedCharts.Length; i++)
			{
				if (openedCharts[i] != null && openedCharts[i] == currentChart)
				{
					CloseChart(i, closeChart);
					break;
				}
			}
		}

		/// <summary>
		/// Lets go of the chart in the slot: its window placement becomes the default for the next
		/// chart, it is closed when asked, and the previous open chart (else the first) becomes
		/// current.
		/// </summary>
		public void CloseChart(int chartIndex, bool closeChart)
		{
			isClosingCurrentChart = true;

			if (chartIndex >= 0 && chartIndex < openedCharts.Length)
			{
				IChartView chartView = openedCharts[chartIndex];
				if (chartView != null)
				{
					saveWindowPreferences(chartView);

					openedCharts[chartIndex] = null;
					if (chartView == currentChart)
					{
						currentChart = null;
					}

					if (closeChart && !chartView.IsDisposed)
					{
						chartView.Close();
					}
				}

				if (currentChart == null)
				{
					for (int i = chartIndex - 1; i >= 0 && currentChart == null; i--)
					{
						if (openedCharts[i] != null)
						{
							SetCurrentChart(i);
						}
					}
				}
				if (currentChart == null)
				{
					SetNextChart(chartIndex);
				}
			}

			EnableMenuItems();
			if (currentModule != null)
			{
				currentModule.UpdateAssociationsPanel((currentChart != null) ? currentChart.currentID : 0);
			}
			isClosingCurrentChart = false;
		}
		#endregion

		#region Current chart
		/// <summary>
		/// Makes the chart in the slot current and brings it forward.
		/// </summary>
		public void SwitchToChart(int index)
		{
			if (index >= 0 && index < openedCharts.Length && openedCharts[index] != null && !openedCharts[index].IsDisposed)
			{
				if (currentChart != null)
				{
					currentChart.hasReset = false;
				}

				SetCurrentChart(index);

				if (!currentChart.Visible)
				{
					currentChart.Visible = true;
				}
				currentChart.BringToFront();
				currentChart.Activate();
			}
		}

		/// <summary>
		/// Makes the chart in the slot current: the panel follows its grid, and the status bar,
		/// buttons and menus are set for it.
		/// </summary>
		public void SetCurrentChart(int index)
		{
			if (index >= 0 && index < openedCharts.Length)
			{
				currentChart = openedCharts[index];
			}

			if (availableDesignsPanelView != null)
			{
				availableDesignsPanelView.SetCurrentChartsDataGrid(currentChart);
			}

			if (currentChart != null)
			{
				if (currentChart.currentGrid != null)
				{
					currentChart.currentGrid.SetStatusBar();
				}
				if (currentChart.currentLinksView != null)
				{
					currentChart.currentLinksView.SetStatusBar();
				}
				if (currentChart.currentInfoPanelView != null)
				{
					currentChart.currentInfoPanelView.SetStatusBar();
				}
			}

			if (currentModule != null)
			{
				currentModule.EnableEditButtons();
				if (currentChart != null)
				{
					currentModule.UpdateAssociationsPanel(currentChart.currentID);
				}
			}

			EnableMenuItems();
			EnableOptionsPanelButtons();
		}

		/// <summary>
		/// Makes the first open chart after the slot current, else the first open chart.
		/// </summary>
		public void SetNextChart(int index)
		{
			for (int i = index + 1; i < openedCharts.Length && currentChart == null; i++)
			{
				if (openedCharts[i] != null)
				{
					SetCurrentChart(i);
				}
			}
			for (int i = 0; i < openedCharts.Length && currentChart == null; i++)
			{
				if (openedCharts[i] != null)
				{
					SetCurrentChart(i);
				}
			}
		}
		#endregion

		#region Chart types
		public int GetChartTypeID(IChartView chart)
		{
			int chartTypeID = 0;
			if (chart != null)
			{
				chartTypeID = GetChartTypeID(chart.CurrentChartType);
			}
			return chartTypeID;
		}

		public int GetChartTypeID(IChartView.ChartTypes chartType)
		{
			return (int)chartType;
		}
		#endregion

		#region Menus and buttons
		/// <summary>
		/// Sets the module's menus for the current chart.
		/// </summary>
		public void EnableMenuItems()
		{
			if (currentModule != null)
			{
				currentModule.EnableMenuItems();
			}
		}

		/// <summary>
		/// The available-designs panel offers to add its design to a chart only while the current
		/// chart shows designs.
		/// </summary>
		public bool EnableOptionsPanelButtons()
		{
			bool addToChart = false;

			if (currentChart != null)
			{
				addToChart = (currentChart.CurrentChartType == IChartView.ChartTypes.DesignsChart
					|| currentChart.CurrentChartType == IChartView.ChartTypes.CategoryItemDesignsChart
					|| currentChart.CurrentChartType == IChartView.ChartTypes.KeywordDesignsChart);
			}
			if (availableDesignsPanelView != null && availableDesignsPanelView.currentInfoPanelView != null)
			{
				availableDesignsPanelView.currentInfoPanelView.enableAddThreadButtons(addToChart, false);
			}

			return addToChart;
		}

		/// <summary>
		/// Find and replace work on the charts with a grid.
		/// </summary>
		public bool findReplaceEligibleOpenCharts()
		{
			return (currentChart != null && currentChart.currentGrid != null);
		}
		#endregion

		#region Lookups
		/// <summary>
		/// The id of the category of the given name; 0 when there is none.
		/// </summary>
		public int GetCategoryID(string categoryName)
		{
			int categoryID = 0;

			Categories categories = new Categories();
			if (categoriesDataTable == null)
			{
				categoriesDataTable = categories.Load();
			}
			DataRow dataRow = categories.Find(categoriesDataTable, categoryName);
			if (dataRow != null)
			{
				categoryID = Convert.ToInt32(dataRow[categories.FIELD_CATEGORYID].ToString());
			}
			categories = null;

			return categoryID;
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Ticks the category item among the current design form's categories.
		/// </summary>
		private void setCategoryItem(int categoryItemID)
		{
			if (categoryItemID != 0 && currentChart != null && currentChart.currentForm != null
				&& currentChart.currentForm.checkedListBoxEmbroideryDesignCategoryItems != null)
			{
				CategoryItems categoryItems = new CategoryItems();
				DataRow dataRow = categoryItems.Find(categoryItemID);
				if (dataRow != null)
				{
					CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
					string name = commonFormatFunctions.FormatStringForDisplay(dataRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString());
					CheckedListBox checkedListBox = currentChart.currentForm.checkedListBoxEmbroideryDesignCategoryItems;
					int index = checkedListBox.Items.IndexOf(name);
					if (index >= 0)
					{
						checkedListBox.SetItemChecked(index, true);
					}
					commonFormatFunctions = null;
				}
				categoryItems = null;
			}
		}

		/// <summary>
		/// The module's recent list takes the chart's type.
		/// </summary>
		private void addToMRU(IChartView.ChartTypes chartType)
		{
			if (currentModule != null && currentChart != null && chartType != IChartView.ChartTypes.EmbroideryDesignChart)
			{
				currentModule.addMRUMenuItem("", currentChart.CurrentChartTypeID);
			}
		}

		/// <summary>
		/// Records the chart among the module's opened charts, to open it again at the next start.
		/// </summary>
		private void addToOpenedCharts(string location, string size, string windowState)
		{
			if (currentChart != null && currentModule != null)
			{
				OpenedCharts openedChartsDAO = new OpenedCharts();
				DataTable dataTable = openedChartsDAO.LoadByModule(currentModule.currentModuleID);
				if (dataTable != null)
				{
					openedChartsDAO.Add(dataTable, currentModule.currentModuleID, currentChart.CurrentChartTypeID,
						currentChart.currentID.ToString(), location, size, windowState, currentModule.currentSessionID);
					openedChartsDAO.Save();
				}
				openedChartsDAO = null;
			}
		}

		/// <summary>
		/// The chart's place, size and state become the new chart defaults.
		/// </summary>
		private void saveWindowPreferences(IChartView chart)
		{
			if (currentModule != null && currentModule.modulePreference != null)
			{
				currentModule.modulePreference.NewChart_Window_Location = chart.Location.ToString();
				currentModule.modulePreference.NewChart_Window_Size = chart.Size.ToString();
				currentModule.modulePreference.NewChart_Window_WindowState = chart.WindowState.ToString();
				currentModule.modulePreference.Save();
			}
			if (currentModule != null && currentModule.fileMenuUtility != null)
			{
				currentModule.fileMenuUtility.defaultWindowLocation = chart.Location.ToString();
				currentModule.fileMenuUtility.defaultWindowSize = chart.Size.ToString();
				currentModule.fileMenuUtility.defaultWindowState = chart.WindowState.ToString();
			}
		}

		private void setCursor(Cursor cursor, string text)
		{
			if (mdiParent != null)
			{
				mdiParent.Cursor = cursor;
			}
			if (suiteStatusBar != null)
			{
				suiteStatusBar.UpdateCurrentProcessPanel(text);
			}
		}
		#endregion
	}
}
