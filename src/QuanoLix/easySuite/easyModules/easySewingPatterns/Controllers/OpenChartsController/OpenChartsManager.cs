/*
 * Opens, switches between and closes the sewing pattern chart windows, and keeps menus, panels,
 * buttons and the status bar in step with the current chart. An open runs switchToExistingChart,
 * then a GetCurrentChart factory, then initializeChart to take the next slot and loadChart. After
 * that, switchToChart either commits, adding to the MRU and the saved opened-chart records, or
 * gives the slot back; the window state is applied last. currentChart is shared state that most
 * methods read; SetCurrentChart sets it from a slot and refreshes every view that follows it.
 * Closing saves the chart's geometry as the preference for new charts, then picks another open
 * slot to be current.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using easySewingPatternsConfigDAO = QuanoLix.easySuite.easyModules.easySewingPatterns.ConfigDAO;
using easySewingPatternsSystemUserDAO = QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ChartView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.PanelView;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.OpenChartsController
{
    /// <summary>
    /// Tracks the chart windows open in the MDI parent, which one is current, and the window
    /// preferences saved for new charts. Charts sit in an array of slots, and the slot number
    /// doubles as the chart's opened-chart index.
    /// </summary>
    public class OpenChartsManager
    {
        private const string MODULENAME = "OpenChartsManager.cs";

        public ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// The GetCurrentChart factories also overwrite this with a newly built chart that has no
        /// slot yet, so during an open it can point at a chart that is not in openedCharts.
        /// </summary>
        public IChartView currentChart;
        /// <summary>
        /// Starts with 100 slots and is doubled by initializeChart when the counter reaches its
        /// end. initializeChart increments nextOpenedChartIndex before storing, so the first chart
        /// goes into slot 1 and slot 0 is never filled by it. Closed slots are set back to null and
        /// are not reused, because the counter only goes down when an open fails.
        /// </summary>
        public IChartView[] openedCharts = new IChartView[100];

        /// <summary>
        /// Becomes the MdiParent of each chart that gets a slot, and its cursor shows the wait
        /// state during an open.
        /// </summary>
        public Form mdiParent;
        /// <summary>
        /// Every chart view is built with this panel's height; while it is null, no factory builds
        /// a chart.
        /// </summary>
        public Panel parentToolBarPanel;
        public AvailableSewingPatternsPanelView availableSewingPatternsPanelView;
        public SuiteStatusBar suiteStatusBar;

        /// <summary>
        /// Supplies the new-chart window preferences, the menus, the MRU list and the associations
        /// panel. The id-based OpenChart(chartTypeID, id) opens nothing without it.
        /// </summary>
        public easyModule currentModule;

        /// <summary>
        /// Set while CloseChart(int, bool) closes a chart, and cleared when that close completes.
        /// </summary>
        public bool isClosingCurrentChart = false;

        /// <summary>
        /// Highest slot handed out so far, and the index passed to LoadChart. It goes up in
        /// initializeChart and down by one only on switchToChart's failure path.
        /// </summary>
        private int nextOpenedChartIndex = 0;
        /// <summary>
        /// Counts only SewingPatterns detail charts. It goes up on each such load and never goes
        /// down.
        /// </summary>
        private int nextSewingPatternChartIndex = 0;

        /// <summary>
        /// Loaded on the first GetCategoryID call and reused for the manager's whole life.
        /// </summary>
        private DataTable categoriesDataTable;
        /// <summary>
        /// Loaded by the first GetCategoryItemID call, for that call's category, and reused
        /// afterwards.
        /// </summary>
        private DataTable categoryItemsDataTable;

        #region Constructors

        /// <summary>
        /// Leaves every collaborator null, so they must be assigned before charts can be built.
        /// </summary>
        public OpenChartsManager() { }

        public OpenChartsManager(Panel parenttoolbarpanel, Form mdiparent, SuiteStatusBar suitestatusbar, AvailableSewingPatternsPanelView availablesewingPatternspanelview, easyModule currentmodule)
        {
            this.parentToolBarPanel = parenttoolbarpanel;
            this.mdiParent = mdiparent;
            this.suiteStatusBar = suitestatusbar;
            this.availableSewingPatternsPanelView = availablesewingPatternspanelview;

            this.currentModule = currentmodule;
        }

        #endregion

        #region CRUD Methods
        //---------------------------------------CRUD methods----------------------------------------
        //-------------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------------

        public bool OpenChart(int chartTypeID, int id)
        {
            // Takes the location and size saved for new charts, but the window state of the chart
            // in front when there is one, so a chart opened over a maximized one also opens
            // maximized. Returns false without opening anything when there is no module or module
            // preference.
            bool success = false;

            IChartView.ChartTypes chartType = (IChartView.ChartTypes)Enum.Parse(typeof(IChartView.ChartTypes), chartTypeID.ToString());
            FormWindowState currentWindowState = getWindowState();

            if (currentModule != null && currentModule.modulePreference != null)
            {
                string location = currentModule.modulePreference.NewChart_Window_Location;
                string size = currentModule.modulePreference.NewChart_Window_Size;

                string windowStateText = currentModule.modulePreference.NewChart_Window_WindowState;
                if(currentChart != null)
                {
                    windowStateText = currentChart.WindowState.ToString();
                }

                success = OpenChart(chartTypeID, id, location, size, windowStateText);
            }
            return success;
        }

        public bool OpenChart(int chartTypeID, int id, string location, string size, string windowState)
        {
            bool success = false;

            // The wait cursor and status text stay until the reset near the end of this method.
            setCursor(Cursors.WaitCursor, "Opening Chart...");

            // A numeric string parses even when no member has that value; such a type then matches
            // no case in GetCurrentChart.
            IChartView.ChartTypes chartType = (IChartView.ChartTypes)Enum.Parse(typeof(IChartView.ChartTypes), chartTypeID.ToString());

            // Every type except SewingPatterns allows one window only. If one is already open, it
            // is brought forward and the method returns straight away. The cursor is left as the
            // wait cursor and the menus are not refreshed on that path.
            bool switched = switchToExistingChart(chartType, id);
            if (switched == true)
            {
                return switched;
            }

            // The factory both returns the new view and stores it in currentChart.
            currentChart = GetCurrentChart(chartType, id);
            if (currentChart == null)
            {
                success = false;
            }
            else
            {
                // The slot is taken before loading because loadChart passes nextOpenedChartIndex
                // to the view as its index; the value from initializeChart is replaced by
                // loadChart's.
                success = initializeChart(chartType);
                success = loadChart(chartType, location, size, windowState, id);
            }

            if (currentChart != null)
            {
                // On failure this gives the reserved slot back and makes an open chart current
                // again.
                success = switchToChart(chartType, location, size, windowState, success);
            }

            enableMenuItems();

            if (success)
            {
                // Empty or unrecognised text gives Normal here.
                FormWindowState windowStateNormalized = GetWindowState(windowState);
                success = setCurrentWindowState(chartType, location, size, windowStateNormalized, windowState);
            }

            if (currentChart != null && currentChart.currentGrid != null)
            {
                currentChart.currentGrid.setRowsToMinimumHeight();
            }

            if (currentChart != null && currentChart.currentLinksView != null)
            {
                // availableSewingPatternsPanelView must be set whenever a chart with a links view
                // opens, as it is used here without a check.
                availableSewingPatternsPanelView.currentTreeViewView.currentChartsLinksView = currentChart.currentLinksView;
            }

            setCursor(Cursors.Default, "");

            if (currentModule != null)
            {
                currentModule.EnableMenuItems();

                if(currentChart != null)
                {
                    // After a failed open this is the id of whichever chart switchToChart made
                    // current.
                    currentModule.UpdateAssociationsPanel(currentChart.currentID);
                }
            }

            return success;
        }

        /// <summary>
        /// Opens by id, then ticks the category item in the new chart's form; the value returned is
        /// setCategoryItem's.
        /// </summary>
        public bool OpenChart(int chartTypeID, int id, int categoryItemID)
        {
            bool success = OpenChart(chartTypeID, id);

            success = setCategoryItem(categoryItemID);

            return success;
        }

        public bool OpenChart(int chartTypeID, int id, int categoryItemID, string location, string size, string windowState)
        {
            bool success = OpenChart(chartTypeID, id, location, size, windowState);

            success = setCategoryItem(categoryItemID);

            return success;
        }

        /// <summary>
        /// Opens by file name, then ticks the category item; the value returned is
        /// setCategoryItem's.
        /// </summary>
        public bool OpenChart(int chartTypeID, string fileName, int categoryItemID, string location, string size, string windowState)
        {
            bool success = OpenChart(chartTypeID, fileName, location, size, windowState);

            success = setCategoryItem(categoryItemID);

            return success;
        }

        /// <summary>
        /// Same steps as the id-based overload, except that the window state is reapplied only when
        /// it differs. For the CategoryItemSewingPatterns lookup, id 0 is passed, so no category
        /// item is preselected.
        /// </summary>
        public bool OpenChart(int chartTypeID, string fileName, string location, string size, string windowState)
        {
            bool success = false;

            this.setCursor(Cursors.WaitCursor, "Opening Chart...");

            IChartView.ChartTypes chartType = (IChartView.ChartTypes)Enum.Parse(typeof(IChartView.ChartTypes), chartTypeID.ToString());

            // 0 is passed as the category item ID, so a reused CategoryItemSewingPatterns chart
            // gets an empty combo box selection.
            bool switched = switchToExistingChart(chartType, 0);
            if (switched == true)
            {
                return switched;
            }

            currentChart = GetCurrentChart(chartType, fileName);
            if (currentChart == null)
            {
                success = false;
            }
            else
            {
                // A pattern chart's file name is its pattern's id (the recent-file list keeps it
                // so), and the chart loads that pattern.
                int id = 0;
                // A name that is not a number leaves id at 0.
                int.TryParse(fileName, out id);

                success = initializeChart(chartType);
                success = loadChart(chartType, location, size, windowState, id);
            }

            if (currentChart != null)
            {
                success = switchToChart(chartType, location, size, windowState, success);
            }

            enableMenuItems();

            if (success)
            {
                FormWindowState windowStateNormalized = GetWindowState(windowState);
                if (currentChart.WindowState != windowStateNormalized)
                {
                    success = setCurrentWindowState(chartType, location, size, windowStateNormalized, windowState);
                }
            }

            if (currentChart != null && currentChart.currentGrid != null)
            {
                currentChart.currentGrid.setRowsToMinimumHeight();
            }

            this.setCursor(Cursors.Default, "");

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
            // Passes false, so the slot is released and the preferences are saved, but Close is
            // not called on the form.
            CloseChart(false);
        }

        /// <summary>
        /// Finds the current chart's slot by reference and closes that one; does nothing when
        /// currentChart is in no slot.
        /// </summary>
        public void CloseChart(bool closeChart)
        {
            int chartCount;

            if (this.openedCharts != null)
            {
                for (chartCount = 0; chartCount < openedCharts.Length; chartCount++)
                {
                    if (openedCharts[chartCount] != null)
                    {
                        if (openedCharts[chartCount] == currentChart)
                        {
                            CloseChart(chartCount, closeChart);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Close sequence for slot chartIndex: saves the geometry as the new-chart preference,
        /// updates the MRU, optionally closes the form, then chooses the next current chart and
        /// empties the slot. chartIndex must not be negative.
        /// </summary>
        public void CloseChart(int chartIndex, bool closeChart)
        {
            bool success = false;

            IChartView chart;
            IChartView keptChart = null;
            int chartCount;

            if (this.openedCharts != null)
            {
                if (chartIndex < this.openedCharts.Length)
                {
                    chart = this.openedCharts[chartIndex];
                    // A chart closed behind the current one (by its menu item) leaves the current one current.
                    if (chart != this.currentChart) keptChart = this.currentChart;

                    if (chart != null)
                    {
                        isClosingCurrentChart = true;

                        // The geometry is both stored in the module preference that OpenChart
                        // reads and copied to the file menu's default window fields.
                        this.saveWindowPreferences(chart);
                        this.setDefaultWindowPreferences(chart);
                        success = this.addToMRU(this.currentChart.CurrentChartType);

                        if (closeChart == true)
                        {
                            chart.Close();

                            if (this.currentModule != null)
                            {
                                this.currentModule.EnableMenuItems();
                                this.currentModule.UpdateAssociationsPanel(0);
                            }
                        }

                        chart = null;
                        // Cleared so that the searches below can choose a replacement.
                        // A chart current while another one is closed is made current again below.
                        currentChart = null;
                    }
                }

                // Searches downward from the closed slot first. Example: closing slot 4 with slots
                // 2 and 5 open makes slot 2 current; with only slot 5 open, the fallback below
                // picks 5.
                for (chartCount = (chartIndex - 1); chartCount >= 0; chartCount--)
                {
                    if (openedCharts[chartCount] != null)
                    {
                        SetCurrentChart(chartCount);
                        break;
                    }
                }

                // Falls back to the lowest open slot when none is found below. The closed slot is
                // still filled at this point, so it is skipped here.
                if (currentChart == null)
                {
                    for (chartCount = 0; chartCount < openedCharts.Length; chartCount++)
                    {
                        if (chartCount != chartIndex && openedCharts[chartCount] != null)
                        {
                            SetCurrentChart(chartCount);
                            break;
                        }
                    }
                }

                if (chartIndex < this.openedCharts.Length)
                {
                    openedCharts[chartIndex] = null;
                }
                // Array.IndexOf compares by reference, so the kept chart becomes current again
                // only if it still has a slot.
                if (keptChart != null && Array.IndexOf(this.openedCharts, keptChart) >= 0) SetCurrentChart(Array.IndexOf(this.openedCharts, keptChart));
            }
            this.EnableMenuItems();

            isClosingCurrentChart = false;
        }

        /// <summary>
        /// Closes the first open chart of chartType in slot order, form included; other charts of
        /// the same type stay open.
        /// </summary>
        public void CloseChart(IChartView.ChartTypes chartType)
        {
            int chartCount;

            if (openedCharts != null)
            {
                for (chartCount = 0; chartCount < openedCharts.Length; chartCount++)
                {
                    if (openedCharts[chartCount] != null)
                    {
                        if (openedCharts[chartCount].CurrentChartType == chartType)
                        {
                            CloseChart(chartCount, true);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reapplies the current chart's own state, so only a maximized chart is affected.
        /// </summary>
        public void ResetMaximizedForm()
        {
            if (currentChart != null)
            {
                string windowState = currentChart.WindowState.ToString();
                ResetMaximizedForm(windowState);
            }
        }

        /// <summary>
        /// Takes a maximized chart through Normal and back so that it is maximized afresh; any
        /// other state, and a null currentChart, are left alone. windowState must not be null.
        /// </summary>
        public void ResetMaximizedForm(string windowState)
        {
            if(currentChart != null)
            {
                if (windowState.ToLower() == "maximized")
                {
                    currentChart.WindowState = FormWindowState.Normal;
                    currentChart.WindowState = FormWindowState.Maximized;
                }
            }
        }

        /// <summary>
        /// Returns the chart's own currentChartIndex, which callers use to index openedCharts
        /// because it is the chart's slot number. Gives 0 when no chart has that path.
        /// </summary>
        public int GetChartIndex(string fileName)
        {
            int index = 0;

            if (openedCharts != null)
            {
                for (int chartCount = 0; chartCount < openedCharts.Length; chartCount++)
                {
                    if (openedCharts[chartCount] != null)
                    {
                        if (openedCharts[chartCount].currentFilePath == fileName)
                        {
                            index = openedCharts[chartCount].currentChartIndex;
                            break;
                        }
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// First chart of chartType in slot order, or 0 when none is open.
        /// </summary>
        public int GetChartIndex(IChartView.ChartTypes chartType)
        {
            int index = 0;

            if (openedCharts != null)
            {
                for (int chartCount = 0; chartCount < openedCharts.Length; chartCount++)
                {
                    if (openedCharts[chartCount] != null)
                    {
                        if (openedCharts[chartCount].CurrentChartType == chartType)
                        {
                            index = openedCharts[chartCount].currentChartIndex;
                            break;
                        }
                    }
                }
            }
            return index;
        }

        #endregion

        #region Search Methods
        //--------------------------------------Search methods---------------------------------------
        //-------------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------------

        private int GetNextOpenedChartIndex()
        {
            this.nextOpenedChartIndex = this.nextOpenedChartIndex + 1;
            return this.nextOpenedChartIndex;
        }

        private int GetNextSewingPatternChartIndex()
        {
            this.nextSewingPatternChartIndex = this.nextSewingPatternChartIndex + 1;
            return this.nextSewingPatternChartIndex;
        }

        /// <summary>
        /// Brings slot index forward and makes it current. It needs a current chart to start from:
        /// with currentChart null it does nothing. index must lie within the array.
        /// </summary>
        public void SwitchToChart(int index)
        {
            if (currentChart != null)
            {
                // The chart being left has its reset flag cleared before the switch.
                currentChart.hasReset = false;

                if (openedCharts != null)
                {
                    if ((openedCharts[index] != null) && (openedCharts[index].IsDisposed == false))
                    {
                        SetCurrentChart(index);

                        if (currentChart.currentGrid != null)
                        {
                            // Each sub-view reselects its own current row, node or data row and
                            // rewrites the status bar, so the status bar describes the chart just
                            // brought forward.
                            currentChart.currentGrid.SetCurrentRow(currentChart.currentGrid.CurrentRowIndex);
                            currentChart.currentGrid.SetStatusBar();
                        }
                        if (currentChart.currentLinksView != null)
                        {
                            currentChart.currentLinksView.SetCurrentDataRow();
                            currentChart.currentLinksView.SetStatusBar();
                        }
                        if (currentChart.currentTreeViewView != null)
                        {
                            currentChart.currentTreeViewView.SetCurrentRow(currentChart.currentTreeViewView.CurrentNodeIndex);
                            currentChart.currentTreeViewView.SetStatusBar();
                        }
                        if (currentChart.currentInfoPanelView != null)
                        {
                            currentChart.currentInfoPanelView.SetStatusBar();
                        }

                        if (openedCharts[index].IsDisposed == false)
                        {
                            // initializeChart builds charts hidden, so the first switch to a new
                            // chart is what makes it visible.
                            if (openedCharts[index].Visible == false)
                            {
                                openedCharts[index].Visible = true;
                            }
                            // Activated before it is brought forward: Mono deactivates the chart left
                            // only while that one is still in front, and a chart never deactivated
                            // raises no Activated again, so a click back on it left this one current.
                            openedCharts[index].Activate();
                            openedCharts[index].BringToFront();

                            EnableMenuItems();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes slot index current and refreshes everything that follows the current chart: the
        /// panel's grid and links views, the module's edit buttons, the status bar, the menus and
        /// the options panel buttons. An index past the end leaves currentChart unchanged but still
        /// refreshes; an empty slot makes currentChart null.
        /// </summary>
        public void SetCurrentChart(int index)
        {
            if (openedCharts != null)
            {
                if (index < openedCharts.Length)
                {
                    currentChart = openedCharts[index];
                }
            }

            if (availableSewingPatternsPanelView != null)
            {
                availableSewingPatternsPanelView.SetCurrentChartsDataGrid(currentChart);
                availableSewingPatternsPanelView.SetCurrentChartsLinksView(currentChart);
            }

            if (currentModule != null)
            {
                currentModule.Activate();
                currentModule.EnableEditButtons();
            }

            if (currentChart != null)
            {
                if (currentChart.currentGrid != null)
                {
                    currentChart.currentGrid.SetStatusBar();
                    currentChart.currentGrid.Refresh();
                }
                if (currentChart.currentLinksView != null)
                {
                    currentChart.currentLinksView.SetStatusBar();
                    currentChart.currentLinksView.Refresh();
                }
                if (currentChart.currentInfoPanelView != null)
                {
                    currentChart.currentInfoPanelView.SetStatusBar();
                    currentChart.currentInfoPanelView.Refresh();
                }
            }

            if (currentModule != null)
            {
                currentModule.EnableMenuItems();

                if(currentChart != null)
                {
                    currentModule.UpdateAssociationsPanel(currentChart.currentID);
                }
            }

            EnableMenuItems();
            EnableOptionsPanelButtons();
        }

        public void SetNextChart(int index)
        {
            int chartCount;

            // There is no break, so each open slot above index becomes current in turn and the
            // highest one is left current. Example: slots 1 and 3 open, SetNextChart(0) sets 1,
            // then 3.
            for (chartCount = (index + 1); chartCount < openedCharts.Length; chartCount++)
            {
                if (openedCharts[chartCount] != null)
                {
                    SetCurrentChart(chartCount);
                }
            }
            // Runs only when currentChart was already null and no slot above index is open; it
            // also ends on the highest open slot it finds.
            if (currentChart == null)
            {
                for (chartCount = 0; chartCount < openedCharts.Length; chartCount++)
                {
                    if (openedCharts[chartCount] != null)
                    {
                        SetCurrentChart(chartCount);
                    }
                }
            }
        }

        /// <summary>
        /// Factory by type: builds a new view, stores it in currentChart and returns it. Only
        /// SewingPatterns uses id. Blocks and Controllers build nothing and return the chart that
        /// was current.
        /// </summary>
        public IChartView GetCurrentChart(IChartView.ChartTypes chartType, int id)
        {
            switch (chartType)
            {
                case IChartView.ChartTypes.SewingPatterns:
                    currentChart = GetCurrentChart_SewingPatternChartView(id);
                    break;
                case IChartView.ChartTypes.SewingPatternsChart:
                    currentChart = GetCurrentChart_SewingPatternsChart();
                    break;
                case IChartView.ChartTypes.CategoryItemSewingPatterns:
                    currentChart = GetCurrentChart_CategoryItemSewingPatterns();
                    break;
                case IChartView.ChartTypes.KeywordSewingPatterns:
                    currentChart = GetCurrentChart_KeywordSewingPatterns();
                    break;
                case IChartView.ChartTypes.Keywords:
                    currentChart = GetCurrentChart_Keywords();
                    break;
                case IChartView.ChartTypes.Ratings:
                    currentChart = GetCurrentChart_Ratings();
                    break;
                case IChartView.ChartTypes.MyInventorySewingPattern:
                    currentChart = GetCurrentChart_MyInventorySewingPattern();
                    break;
                case IChartView.ChartTypes.MyWishListSewingPattern:
                    currentChart = GetCurrentChart_MyWishListSewingPattern();
                    break;
                case IChartView.ChartTypes.Blocks: break;
                case IChartView.ChartTypes.Manufacturers:
                    currentChart = GetCurrentChart_Manufacturers();
                    break;
                case IChartView.ChartTypes.CategoryItems:
                    currentChart = GetCurrentChart_CategoryItems();
                    break;
                case IChartView.ChartTypes.Columns:
                    currentChart = GetCurrentChart_Columns();
                    break;
                case IChartView.ChartTypes.Controllers: break;
            }
            return currentChart;
        }

        /// <summary>
        /// The file-name path maps CategoryItemSewingPatterns to the panel-based view.
        /// KeywordSewingPatterns, Blocks and unlisted types return the previous
        /// currentChart.
        /// </summary>
        public IChartView GetCurrentChart(IChartView.ChartTypes chartType, string fileName)
        {
            switch (chartType)
            {
                case IChartView.ChartTypes.SewingPatterns:
                    currentChart = GetCurrentChart_SewingPatternChartView();
                    break;
                case IChartView.ChartTypes.SewingPatternsChart:
                    currentChart = GetCurrentChart_SewingPatternsChart();
                    break;
                case IChartView.ChartTypes.MyInventorySewingPattern:
                    currentChart = GetCurrentChart_MyInventorySewingPattern();
                    break;
                case IChartView.ChartTypes.MyWishListSewingPattern:
                    currentChart = GetCurrentChart_MyWishListSewingPattern();
                    break;
                case IChartView.ChartTypes.CategoryItemSewingPatterns:
                    currentChart = GetCurrentChart_CategoryItemSewingPatternsChart();
                    break;
                case IChartView.ChartTypes.Keywords:
                    currentChart = GetCurrentChart_Keywords();
                    break;
                case IChartView.ChartTypes.Ratings:
                    currentChart = GetCurrentChart_Ratings();
                    break;
                case IChartView.ChartTypes.Blocks: break;
                case IChartView.ChartTypes.KeywordSewingPatterns: break;
                case IChartView.ChartTypes.Manufacturers:
                    currentChart = GetCurrentChart_Manufacturers();
                    break;
                case IChartView.ChartTypes.CategoryItems:
                    currentChart = GetCurrentChart_CategoryItems();
                    break;
                case IChartView.ChartTypes.Columns:
                    currentChart = GetCurrentChart_Columns();
                    break;
            }
            return currentChart;
        }

        /// <summary>
        /// Builds a pattern chart without an id; the pattern is given later through LoadChart.
        /// Returns null without a module or toolbar panel.
        /// </summary>
        private IChartView GetCurrentChart_SewingPatternChartView()
        {
            IChartView chart = null;

            if (currentModule != null)
            {
                int optionsPanelWidth = currentModule.getControlIndex("panelOptions");
                int suiteStatusBarWidth = 0;

                if (mdiParent != null)
                {
                    suiteStatusBarWidth = mdiParent.Controls[optionsPanelWidth].Width;
                }

                if (parentToolBarPanel != null)
                {
                    chart = new SewingPatternChartView(parentToolBarPanel.Height, suiteStatusBar, mdiParent, currentModule);
                }
            }
            return chart;
        }

        /// <summary>
        /// The id goes to the constructor here and again to LoadChart through loadChart.
        /// </summary>
        private IChartView GetCurrentChart_SewingPatternChartView(int id)
        {
            IChartView chart = null;

            if (currentModule != null)
            {
                int optionsPanelWidth = currentModule.getControlIndex("panelOptions");
                int suiteStatusBarWidth = 0;

                if (mdiParent != null)
                {
                    suiteStatusBarWidth = mdiParent.Controls[optionsPanelWidth].Width;
                }

                if (parentToolBarPanel != null)
                {
                    chart = new SewingPatternChartView(id, parentToolBarPanel.Height, suiteStatusBar, mdiParent, currentModule);
                }
            }
            return chart;
        }

        /// <summary>
        /// Returns null without a module or toolbar panel, as do the three factories that follow.
        /// </summary>
        private IChartView GetCurrentChart_SewingPatternsChart()
        {
            IChartView chart = null;

            if (currentModule != null)
            {
                int optionsPanelWidth = currentModule.getControlIndex("panelOptions");
                int suiteStatusBarWidth = 0;

                if (mdiParent != null)
                {
                    suiteStatusBarWidth = mdiParent.Controls[optionsPanelWidth].Width;
                }

                if (parentToolBarPanel != null)
                {
                    chart = new SewingPatternsChartView(parentToolBarPanel.Height, suiteStatusBar, mdiParent, currentModule);
                }
            }
            return chart;
        }

        private IChartView GetCurrentChart_MyInventorySewingPattern()
        {
            IChartView chart = null;

            if (currentModule != null)
            {
                int optionsPanelWidth = currentModule.getControlIndex("panelOptions");
                int suiteStatusBarWidth = 0;

                if (mdiParent != null)
                {
                    suiteStatusBarWidth = mdiParent.Controls[optionsPanelWidth].Width;
                }

                if (parentToolBarPanel != null)
                {
                    chart = new MyInventorySewingPatternChartView(parentToolBarPanel.Height, suiteStatusBar, mdiParent, currentModule);
                }
            }
            return chart;
        }

        private IChartView GetCurrentChart_MyWishListSewingPattern()
        {
            IChartView chart = null;

            if (currentModule != null)
            {
                int optionsPanelWidth = currentModule.getControlIndex("panelOptions");
                int suiteStatusBarWidth = 0;

                if (mdiParent != null)
                {
                    suiteStatusBarWidth = mdiParent.Controls[optionsPanelWidth].Width;
                }

                if (parentToolBarPanel != null)
                {
                    chart = new MyWishListSewingPatternChartView(parentToolBarPanel.Height, suiteStatusBar, mdiParent, currentModule);
                }
            }
            return chart;
        }

        private IChartView GetCurrentChart_CategoryItemSewingPatternsChart()
        {
            IChartView chart = null;

            if (currentModule != null)
            {
                int optionsPanelWidth = currentModule.getControlIndex("panelOptions");
                int suiteStatusBarWidth = 0;

                if (mdiParent != null)
                {
                    suiteStatusBarWidth = mdiParent.Controls[optionsPanelWidth].Width;
                }

                if (parentToolBarPanel != null)
                {
                    chart = new CategoryItemSewingPatternsChartView(parentToolBarPanel.Height, suiteStatusBar, mdiParent, currentModule, parentToolBarPanel);
                }
            }
            return chart;
        }

        /// <summary>
        /// The same view as GetCurrentChart_CategoryItemSewingPatternsChart, but needs only the
        /// toolbar panel, so currentModule may be null here; the factories below need only the
        /// panel too.
        /// </summary>
        private IChartView GetCurrentChart_CategoryItemSewingPatterns()
        {
            IChartView chart = null;

            if (parentToolBarPanel != null)
            {
                chart = new CategoryItemSewingPatternsChartView(parentToolBarPanel.Height, suiteStatusBar, mdiParent, currentModule, parentToolBarPanel);
            }
            return chart;
        }

        private IChartView GetCurrentChart_KeywordSewingPatterns()
        {
            IChartView chart = null;

            if (parentToolBarPanel != null)
            {
                chart = new KeywordSewingPatternsChartView(parentToolBarPanel.Height, suiteStatusBar, mdiParent, currentModule, parentToolBarPanel);
            }
            return chart;
        }

        private IChartView GetCurrentChart_CategoryItems()
        {
            IChartView chart = null;

            if (parentToolBarPanel != null)
            {
                chart = new CategoryItemChartView(parentToolBarPanel.Height, suiteStatusBar, mdiParent, currentModule);
            }
            return chart;
        }

        private IChartView GetCurrentChart_Keywords()
        {
            IChartView chart = null;

            if (parentToolBarPanel != null)
            {
                chart = new KeywordChartView(parentToolBarPanel.Height, suiteStatusBar, mdiParent, currentModule);
            }
            return chart;
        }

        private IChartView GetCurrentChart_Ratings()
        {
            IChartView chart = null;

            if (parentToolBarPanel != null)
            {
                chart = new RatingChartView(parentToolBarPanel.Height, suiteStatusBar, mdiParent, currentModule);
            }
            return chart;
        }

        private IChartView GetCurrentChart_Columns()
        {
            IChartView chart = null;

            if (parentToolBarPanel != null)
            {
                chart = new ColumnChartView(parentToolBarPanel.Height, suiteStatusBar, mdiParent, currentModule);
            }
            return chart;
        }

        private IChartView GetCurrentChart_Manufacturers()
        {
            IChartView chart = null;

            if (parentToolBarPanel != null)
            {
                chart = new ManufacturerChartView(parentToolBarPanel.Height, suiteStatusBar, mdiParent, currentModule);
            }
            return chart;
        }

        /// <summary>
        /// With an empty file name, the check is by chart type, and SewingPatterns always gives
        /// false because any number of them may be open. A non-empty name is matched against
        /// currentFilePath.
        /// </summary>
        public bool isExistingOpenChart(string fileName, IChartView.ChartTypes chartType)
        {
            bool isExisting = false;

            // Only the exact empty string counts as empty; a null name takes the path branch and
            // matches charts whose currentFilePath is null.
            if (fileName == "")
            {
                if (chartType != IChartView.ChartTypes.SewingPatterns)
                {
                    if (isExistingOpenChart(chartType) == true)
                    {
                        isExisting = true;
                    }
                }
            }
            else
            {
                if (isExistingOpenChart(fileName) == true)
                {
                    isExisting = true;
                }
            }

            return isExisting;
        }

        /// <summary>
        /// Disposed forms still in a slot do not count here, unlike in the type-based overload
        /// below.
        /// </summary>
        public bool isExistingOpenChart(string fileName)
        {
            bool isExistingOpenChart = false;

            for (int chartCount = 0; chartCount < openedCharts.Length; chartCount++)
            {
                if (openedCharts[chartCount] != null)
                {
                    if (openedCharts[chartCount].currentFilePath == fileName)
                    {
                        if (openedCharts[chartCount].IsDisposed == false)
                        {
                            isExistingOpenChart = true;
                            break;
                        }
                    }
                }
            }

            return isExistingOpenChart;
        }

        /// <summary>
        /// A disposed form still in its slot counts as open here; switchToExistingChart clears such
        /// a slot itself after switching.
        /// </summary>
        public bool isExistingOpenChart(IChartView.ChartTypes chartType)
        {
            bool isExistingOpenChart = false;

            for (int chartCount = 0; chartCount < openedCharts.Length; chartCount++)
            {
                if (openedCharts[chartCount] != null)
                {
                    if (openedCharts[chartCount].CurrentChartType == chartType)
                    {
                        isExistingOpenChart = true;
                        break;
                    }
                }
            }

            return isExistingOpenChart;
        }

        /// <summary>
        /// Returns 0 for a null chart.
        /// </summary>
        public int GetChartTypeID(IChartView chart)
        {
            int chartTypeID = 0;

            if (chart != null)
            {
                chartTypeID = GetChartTypeID(chart.CurrentChartType);
            }

            return chartTypeID;
        }

        /// <summary>
        /// Returns the enum's integer value. Blocks, KeywordSewingPatterns, Controllers and unlisted
        /// types give 0.
        /// </summary>
        public int GetChartTypeID(IChartView.ChartTypes chartType)
        {
            int chartTypeID = 0;

            switch (chartType)
            {
                case IChartView.ChartTypes.SewingPatterns:
                    chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.SewingPatterns.ToString());
                    break;
                case IChartView.ChartTypes.SewingPatternsChart:
                    chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.SewingPatternsChart.ToString());
                    break;
                case IChartView.ChartTypes.CategoryItemSewingPatterns:
                    chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.CategoryItemSewingPatterns.ToString());
                    break;
                case IChartView.ChartTypes.Keywords:
                    chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Keywords.ToString());
                    break;
                case IChartView.ChartTypes.Ratings:
                    chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Ratings.ToString());
                    break;
                case IChartView.ChartTypes.MyInventorySewingPattern:
                    chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.MyInventorySewingPattern.ToString());
                    break;
                case IChartView.ChartTypes.MyWishListSewingPattern:
                    chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.MyWishListSewingPattern.ToString());
                    break;
                case IChartView.ChartTypes.Blocks: break;
                case IChartView.ChartTypes.KeywordSewingPatterns: break;
                case IChartView.ChartTypes.Manufacturers:
                    chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Manufacturers.ToString());
                    break;
                case IChartView.ChartTypes.CategoryItems:
                    chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.CategoryItems.ToString());
                    break;
                case IChartView.ChartTypes.Columns:
                    chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Columns.ToString());
                    break;
                case IChartView.ChartTypes.Controllers: break;
            }
            return chartTypeID;
        }

        #endregion

        #region Menu Methods
        //--------------------------------------Menu methods-----------------------------------------
        //-------------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------------

        private void enableMenuItems()
        {
            // Sets only the module's own menus; EnableMenuItems below sets this manager's File,
            // Edit and Tools menus.
            if (currentModule != null)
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
        /// Every File item starts enabled except Print Items and the delete group, and the cases
        /// below switch items off.
        /// </summary>
        public void EnableMenuItems_File()
        {
            bool fileMenu = true;
            bool newItem = true;
            bool save = true;
            bool saveAs = true;
            bool refreshGrid = true;
            bool duplicate = true;
            bool close = true;
            bool printItems = false;
            bool print = true;
            bool enableDeleteGroup = false;

            // With no chart, Print stays enabled and the other items go off.
            if (currentChart == null)
            {
                newItem = false;
                save = false;
                saveAs = false;
                refreshGrid = false;
                duplicate = false;
                close = false;
                enableDeleteGroup = false;
            }
            else if (currentChart.currentGrid == null)
            {
                // A chart with a form but no grid keeps every item at its starting value.
                if (currentChart.currentForm == null)
                {
                    newItem = false;
                    // A links chart (View SewingPatterns By Category) keeps Save lit while its links view holds an unsaved change.
                    save = currentChart.currentLinksView != null && currentChart.currentLinksView.IsDirty;
                    saveAs = false;
                    refreshGrid = false;
                    duplicate = false;
                    close = false;
                    enableDeleteGroup = false;
                }
            }
            else if (currentChart.currentGrid != null)
            {
                // Save is lit only when the chart or its info panel holds a change and the grid
                // does not. Example: chart clean, info panel dirty, grid clean gives true; any
                // dirty grid gives false. Grid charts must have an info panel view.
                if ((!currentChart.IsDirty && !currentChart.currentInfoPanelView.IsDirty) || (currentChart.currentGrid.IsDirty))
                {
                    save = false;
                }
                else
                {
                    save = true;
                }

                // Only the two pattern list types get the delete group.
                if (currentChart.CurrentChartType == IChartView.ChartTypes.SewingPatterns || currentChart.CurrentChartType == IChartView.ChartTypes.SewingPatternsChart)
                {
                    enableDeleteGroup = true;
                }

                // The grid receives the same save flag for its own menu items.
                currentChart.currentGrid.EnableMenuItems(save);
            }

            if (fileMenu)
            {
                if (currentModule != null)
                {
                    if (currentModule.fileMenuUtility != null)
                    {
                        currentModule.fileMenuUtility.EnableMenuItems(newItem, save, saveAs,
                            refreshGrid, duplicate, close,
                            printItems, print, enableDeleteGroup);
                    }
                }
            }
        }

        public void EnableMenuItems_Edit()
        {
            bool menu = true;

            // Find and replace is limited to the types accepted by findReplaceEligibleOpenCharts. For
            // those types a grid (with no form) sets the edit menu itself, and the module's is skipped.
            if (currentChart != null && currentChart.currentGrid != null && currentChart.currentForm == null
                && findReplaceEligibleOpenCharts())
            {
                currentChart.currentGrid.EnableMenuItems();
                menu = false;
            }

            if (menu)
            {
                if (currentModule != null)
                {
                    // The module sets the edit menu by its own rules, so the menu is the same
                    // whichever way the chart came to the front.
                    currentModule.EnableMenuItems_Edit();
                }
            }
        }

        /// <summary>
        /// The system table items are set first and on their own. For a chart with a grid, the grid
        /// sets the rest of the Tools menu and the module's tools call below is skipped.
        /// </summary>
        public void EnableMenuItems_Tools()
        {
            bool menu = true;
            bool refresh = true;
            bool removeToolStrip = true;
            bool sort = true;
            bool delete = true;
            bool columnSettings = true;
            bool options = true;

            bool systemTablesPanel = false;
            bool addCategoryItem = false;
            bool editCategoryItem = false;
            bool deleteCategoryItem = false;

            EnableMenuItems_Tools_SystemTables();

            if (currentChart == null)
            {
                refresh = false;
                removeToolStrip = false;
                sort = false;
                delete = false;
                columnSettings = false;
                options = false;
            }
            else if (currentChart.currentGrid == null)
            {
                refresh = false;
                removeToolStrip = false;
                sort = false;
                delete = false;
                columnSettings = false;
                options = false;
            }
            else
            {
                currentChart.currentGrid.EnableMenuItems();
                menu = false;
            }

            if (currentModule != null)
            {
                // The system table and category item entries are on only in the module controller
                // mode.
                if (currentModule.currentMode == easyModule.Mode.easyModuleController)
                {
                    systemTablesPanel = true;
                    addCategoryItem = true;
                    deleteCategoryItem = true;
                    editCategoryItem = true;
                }

                if (menu == true)
                {
                    if (currentModule.toolsMenuUtility != null)
                    {
                        currentModule.toolsMenuUtility.EnableMenuItems(refresh, removeToolStrip, sort, delete, columnSettings, options, systemTablesPanel, addCategoryItem, editCategoryItem, deleteCategoryItem);
                    }
                }
            }
        }

        public void EnableMenuItems_Tools_SystemTables()
        {
            bool systemTablesPanel = false;
            bool addCategoryItem = false;
            bool deleteCategoryItem = false;
            bool editCategoryItem = false;

            if (currentModule != null)
            {
                if (currentModule.currentMode == easyModule.Mode.easyModuleController)
                {
                    systemTablesPanel = true;
                    addCategoryItem = true;
                    deleteCategoryItem = true;
                    editCategoryItem = true;
                }

                if (currentModule.toolsMenuUtility != null)
                {
                    currentModule.toolsMenuUtility.EnableMenuItems(systemTablesPanel, addCategoryItem, deleteCategoryItem, editCategoryItem);
                }
            }
        }

        /// <summary>
        /// Always returns false. Only the SewingPatterns and SewingPatternsChart types enable the
        /// inventory and wish-list buttons.
        /// </summary>
        public bool EnableOptionsPanelButtons()
        {
            bool enableButtons = false;
            bool enableAddToInventoryButtons = false;
            bool enableAddToMyWishListButtons = false;

            if (currentChart != null)
            {
                if (currentChart.CurrentChartType == IChartView.ChartTypes.SewingPatterns || currentChart.CurrentChartType == IChartView.ChartTypes.SewingPatternsChart)
                {
                    enableAddToMyWishListButtons = true;
                }

                if (currentChart.CurrentChartType == IChartView.ChartTypes.SewingPatterns || currentChart.CurrentChartType == IChartView.ChartTypes.SewingPatternsChart)
                {
                    enableAddToInventoryButtons = true;
                }
            }

            if (availableSewingPatternsPanelView != null)
            {
                if (availableSewingPatternsPanelView.currentInfoPanelView != null)
                {
                    // The wish-list flag is passed first and the inventory flag second.
                    availableSewingPatternsPanelView.currentInfoPanelView.enableAddThreadButtons(enableAddToMyWishListButtons, enableAddToInventoryButtons);
                }
            }

            return enableButtons;
        }

        /// <summary>
        /// The module has no find and replace window, so no open chart takes Edit -> Find or
        /// Replace.
        /// </summary>
        public bool findReplaceEligibleOpenCharts()
        {
            bool findAndReplace = false;

            return findAndReplace;
        }

        #endregion

        #region Private Methods
        //---------------------------------Private methods-------------------------------------------
        //-------------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------------
        private bool addToMRU(IChartView.ChartTypes chartType)
        {
            bool success = false;

            // SewingPatterns detail charts are never added. Other types add an entry with an empty
            // file name and the current chart's type ID, not the type passed in. Always returns
            // true.
            bool isMRUChartType = true;

            if (chartType == IChartView.ChartTypes.SewingPatterns)
            {
                isMRUChartType = false;
            }

            if (isMRUChartType == true)
            {
                if (currentModule != null)
                {
                    if (currentChart != null)
                    {
                        currentModule.addMRUMenuItem("", this.currentChart.CurrentChartTypeID);
                    }
                }
            }

            success = true;

            return success;
        }

        /// <summary>
        /// Case-insensitive. Example: "MAXIMIZED" gives Maximized; "Max", empty or null gives
        /// Normal.
        /// </summary>
        private FormWindowState GetWindowState(string windowStateText)
        {
            FormWindowState windowState = FormWindowState.Normal;

            if (string.IsNullOrEmpty(windowStateText) == false)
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

        /// <summary>
        /// Parses the text Point.ToString and Size.ToString produce, as saveWindowPreferences
        /// stores it. Example: "{X=10,Y=20}" gives 10 and 20; "{Width=800, Height=600}" splits into
        /// "{Width=800" and " Height=600}", giving 800 and " 600", which Convert.ToInt32 accepts
        /// with its leading space.
        /// </summary>
        public virtual void setWindow(string location, string size, string windowState)
        {
            try
            {
                // Location and size are applied only in the Normal state; a maximized or minimized
                // window keeps its geometry.
                currentChart.WindowState = GetWindowState(windowState);
                if (currentChart.WindowState == FormWindowState.Normal)
                {
                    string separator = ",";
                    char[] delimiter = separator.ToCharArray();

                    if (string.IsNullOrEmpty(location) == false)
                    {
                        string[] locationSplit = location.Split(delimiter);
                        int locationX = 0;
                        string locationXText = locationSplit[0].Replace("{X=", "");
                        // A part that is not a number leaves that value at 0, as does a missing
                        // second part.
                        if (this.isNumber(locationXText) == true)
                        {
                            locationX = Convert.ToInt32(locationXText);
                        }

                        int locationY = 0;
                        if (locationSplit.Length > 1)
                        {
                            string locationYText = locationSplit[1].Replace("Y=", "").Replace("}", "");
                            if (this.isNumber(locationYText) == true)
                            {
                                locationY = Convert.ToInt32(locationYText);
                            }
                        }
                        // Assigned only when different, so an unchanged window is not moved or
                        // resized.
                        if (currentChart.Location != new Point(locationX, locationY))
                        {
                            currentChart.Location = new Point(locationX, locationY);
                        }
                    }

                    if (string.IsNullOrEmpty(size) == false)
                    {
                        string[] sizeSplit = size.Split(delimiter);

                        int sizeWidth = 0;
                        if (sizeSplit.Length > 0)
                        {
                            string sizeWidthText = sizeSplit[0].Replace("{Width=", "");
                            if (this.isNumber(sizeWidthText) == true)
                            {
                                sizeWidth = Convert.ToInt32(sizeWidthText);
                            }
                        }

                        int sizeHeight = 0;
                        if (sizeSplit.Length > 1)
                        {
                            string sizeHeightText = sizeSplit[1].Replace("Height=", "").Replace("}", "");
                            if (this.isNumber(sizeHeightText) == true)
                            {
                                sizeHeight = Convert.ToInt32(sizeHeightText);
                            }
                        }
                        if (currentChart.Size != new Size(sizeWidth, sizeHeight))
                        {
                            currentChart.Size = new Size(sizeWidth, sizeHeight);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Any exception, such as one from a null currentChart, is logged rather than
                // thrown, and the window keeps what was set before it.
                this.errorLogger.LogError(MODULENAME, "setWindow(string location, string size, string windowState)", exc.Message, exc.StackTrace, exc);
            }
        }

        /// <summary>
        /// The current chart's state, or the new-chart preference when no chart is current.
        /// </summary>
        private FormWindowState getWindowState()
        {
            FormWindowState windowState = this.getDefaultWindowState();

            if (this.currentChart != null)
            {
                windowState = currentChart.WindowState;
            }

            return windowState;
        }

        private FormWindowState getDefaultWindowState()
        {
            FormWindowState windowState = FormWindowState.Normal;

            if (this.currentModule != null)
            {
                if (this.currentModule.modulePreference != null)
                {
                    windowState = this.GetWindowState(currentModule.modulePreference.NewChart_Window_WindowState);
                }
            }

            return windowState;
        }

        /// <summary>
        /// A maximized chart asked for another state goes through Normal first, and its resize and
        /// move handlers are called directly. A chart that is not maximized gets its state,
        /// location and size from setWindow. Always returns true.
        /// </summary>
        private bool setCurrentWindowState(IChartView.ChartTypes chartType, string location, string size, FormWindowState windowState, string windowStateText)
        {
            bool success = false;

            this.setCursor(Cursors.Default, "");

            if (currentChart != null)
            {
                if (currentChart.WindowState == FormWindowState.Maximized)
                {
                    if (currentChart.WindowState != windowState)
                    {
                        currentChart.WindowState = FormWindowState.Normal;
                        currentChart.WindowState = windowState;
                        currentChart.Form_Resize(new Object(), new EventArgs());
                        currentChart.Form_Move(new Object(), new EventArgs());
                    }
                }
                else
                {
                    setWindow(location, size, windowStateText);
                }
            }
            else
            {
                if (currentChart != null)
                {
                    currentChart.BringToFront();
                }
            }
            success = true;
            return success;
        }

        /// <summary>
        /// True when Convert.ToInt32 accepts the text. Null counts as a number because
        /// Convert.ToInt32 returns 0 for it; out-of-range text gives false.
        /// </summary>
        public bool isNumber(string numberText)
        {
            try
            {
                int number = Convert.ToInt32(numberText);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Ticks every entry whose name maps to categoryItemID in the SEWINGPATTERNS category. It
        /// never unticks, and it always returns false.
        /// </summary>
        private bool setCategoryItem(int categoryItemID)
        {
            bool success = false;

            int categoryID = this.GetCategoryID("SEWINGPATTERNS");

            if (currentChart != null)
            {
                if (currentChart.currentForm != null)
                {
                    if (currentChart.currentForm.checkedListBoxSewingPatternCategoryItems != null)
                    {
                        for (int itemIndex = 0; itemIndex < currentChart.currentForm.checkedListBoxSewingPatternCategoryItems.Items.Count; itemIndex++)
                        {
                            object item = currentChart.currentForm.checkedListBoxSewingPatternCategoryItems.Items[itemIndex];
                            string categoryItemName = item.ToString();
                            // Each listed item's name is looked up to its ID, one search of the
                            // cached items table per item.
                            int checkedCategoryItemID = this.GetCategoryItemID(categoryID, categoryItemName);
                            if (checkedCategoryItemID == categoryItemID)
                            {
                                currentChart.currentForm.checkedListBoxSewingPatternCategoryItems.SetItemChecked(itemIndex, true);
                            }
                        }
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Finds a category's ID by name in the cached categories table; gives 0 when no row
        /// matches.
        /// </summary>
        public int GetCategoryID(string categoryName)
        {
            int categoryID = 0;

            easySewingPatternsSystemUserDAO.Categories categories = new easySewingPatternsSystemUserDAO.Categories();

            if (this.categoriesDataTable == null)
            {
                this.categoriesDataTable = categories.Load();
            }

            DataRow categoryDataRow = categories.Find(this.categoriesDataTable, categoryName);

            if (categoryDataRow != null)
            {
                categoryID = Convert.ToInt32(categoryDataRow[categories.FIELD_CATEGORYID].ToString());
            }

            categories = null;

            return categoryID;
        }

        /// <summary>
        /// Finds an item's ID by name in the cached items table, whose category is the one passed
        /// on the first call; gives 0 when no row matches.
        /// </summary>
        public int GetCategoryItemID(int categoryID, string categoryItemName)
        {
            int categoryItemID = 0;

            easySewingPatternsSystemUserDAO.CategoryItems categoryItems = new easySewingPatternsSystemUserDAO.CategoryItems();

            if (this.categoryItemsDataTable == null)
            {
                this.categoryItemsDataTable = categoryItems.LoadByCategory(categoryID);
            }

            DataRow categoryItemDataRow = categoryItems.Find(this.categoryItemsDataTable, categoryItemName);

            if (categoryItemDataRow != null)
            {
                categoryItemID = Convert.ToInt32(categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
            }

            categoryItems = null;

            return categoryItemID;
        }

        public string GetCategoryItemName(int categoryItemID)
        {
            string categoryItemName = "";

            easySewingPatternsSystemUserDAO.CategoryItems categoryItems = new easySewingPatternsSystemUserDAO.CategoryItems();

            DataRow categoryItemDataRow = null;

            if (this.categoryItemsDataTable == null)
            {
                categoryItems.Find(categoryItemID);
            }
            else
            {
                categoryItems.Find(this.categoryItemsDataTable, categoryItemID);
            }

            if (categoryItemDataRow != null)
            {
                categoryItemName = categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString();
            }

            categoryItems = null;

            return categoryItemName;
        }

        /// <summary>
        /// SewingPatterns views also receive their own running pattern index. The other types
        /// receive only the slot index and id.
        /// </summary>
        private bool loadChart(IChartView.ChartTypes chartType, string location, string size, string windowState, int id)
        {
            bool success = false;

            if (chartType == IChartView.ChartTypes.SewingPatterns)
            {
                success = this.loadSewingPatternChartView(location, size, windowState, id);
            }
            else if (currentChart != null)
            {
                // The slot taken by initializeChart becomes the chart's index, which GetChartIndex
                // later reads back.
                success = currentChart.LoadChart(this.nextOpenedChartIndex, id, location, size, windowState);
            }

            return success;
        }

        private bool loadSewingPatternChartView(string location, string size, string windowState, int id)
        {
            bool success = false;

            // The pattern counter goes up before the load and is not given back if the load fails.
            GetNextSewingPatternChartIndex();

            if (currentChart != null)
            {
                success = currentChart.LoadChart(this.nextOpenedChartIndex, this.nextSewingPatternChartIndex, id, location, size, windowState);
            }

            return success;
        }

        /// <summary>
        /// Hides the new chart, parents it to the MDI form and stores it in the next slot. Always
        /// returns true.
        /// </summary>
        private bool initializeChart(IChartView.ChartTypes chartType)
        {
            bool success = true;

            if (currentChart != null)
            {
                this.currentChart.Visible = false;
                this.currentChart.MdiParent = this.mdiParent;

                this.GetNextOpenedChartIndex();

                // Closed charts' slots are not handed out again, so the array grows when the
                // counter reaches its end.
                if (this.nextOpenedChartIndex >= this.openedCharts.Length)
                {
                    // Example: with 100 slots, the chart that gets index 100 first doubles the
                    // array to 200.
                    Array.Resize(ref this.openedCharts, this.openedCharts.Length * 2);
                }
                this.openedCharts[this.nextOpenedChartIndex] = this.currentChart;
            }

            return success;
        }

        /// <summary>
        /// Records the open chart's type, file path and window geometry under the module and
        /// session in the configuration store. It loads the module's records, adds one and saves.
        /// Returns false without a chart or module.
        /// </summary>
        private bool addToOpenedCharts(string location, string size, string windowState)
        {
            bool success = false;

            easySewingPatternsConfigDAO.OpenedCharts openedCharts;

            if (currentChart != null)
            {
                if (currentChart.currentModule != null)
                {
                    openedCharts = new easySewingPatternsConfigDAO.OpenedCharts();

                    openedCharts.LoadByModule(currentChart.currentModule.currentModuleID);

                    openedCharts.Add(currentChart.currentModule.currentModuleID, currentChart.CurrentChartTypeID, currentChart.currentFilePath,
                        location, size, windowState, currentChart.currentModule.currentSessionID);

                    openedCharts.Save();

                    openedCharts = null;

                    success = true;
                }
            }

            return success;
        }

        /// <summary>
        /// Sets the parent's cursor and the status bar's process text together; either may be
        /// absent.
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
        /// The second argument is used as a category item ID only for CategoryItemSewingPatterns. It
        /// is displayed in the reused chart's combo box.
        /// </summary>
        private bool switchToExistingChart(IChartView.ChartTypes chartType, int categoryItemID)
        {
            // SewingPatterns charts are never reused. For any other type, an open chart of that
            // type is brought forward. If its form turns out to be disposed, the slot is cleared
            // and false is returned, so OpenChart builds a new one.
            bool switched = false;

            if (chartType != IChartView.ChartTypes.SewingPatterns)
            {
                if (isExistingOpenChart(chartType) == true)
                {
                    int index = GetChartIndex(chartType);
                    SwitchToChart(index);

                    // SwitchToChart does nothing while no chart is current, so false is returned
                    // here and a new chart is opened.
                    if(currentChart != null)
                    {
                        if(openedCharts[index].IsDisposed == true)
                        {
                            openedCharts[index] = null;
                            switched = false;
                            return switched;
                        }

                        if (chartType == IChartView.ChartTypes.CategoryItemSewingPatterns)
                        {
                            string selectedCategoryItem = "";
                            string categoryItemName = this.GetCategoryItemName(categoryItemID);

                            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

                            if (string.IsNullOrEmpty(categoryItemName) == false)
                            {
                                selectedCategoryItem = commonFormatFunctions.FormatStringForDisplay(categoryItemName);
                            }

                            if (currentChart != null)
                            {
                                if (currentChart.currentInfoPanelView != null)
                                {
                                    if (currentChart.currentInfoPanelView.comboBox != null)
                                    {
                                        currentChart.currentInfoPanelView.comboBox.SelectedItem = selectedCategoryItem;
                                    }
                                }
                            }

                            commonFormatFunctions = null;
                        }

                        switched = true;
                    }
                }
            }
            return switched;
        }

        private bool switchToChart(IChartView.ChartTypes chartType, string location, string size, string windowState, bool previousMethodSuccess)
        {
            bool success = false;

            // On failure the failed chart's slot is emptied and the reserved index is handed
            // back, the last open chart is made current and the previous slot is shown, and false
            // is returned.
            if ((previousMethodSuccess == false) || (this.currentChart == null))
            {
                this.openedCharts[this.nextOpenedChartIndex] = null;
                this.currentChart = null;
                this.SetNextChart(0);
                // Example: the failed chart held slot 6, so the counter returns to 5 and slot 5 is
                // switched to. SwitchToChart skips slot 5 if it is empty, and the next open takes
                // slot 6 again.
                this.nextOpenedChartIndex = this.nextOpenedChartIndex - 1;
                this.SwitchToChart(this.nextOpenedChartIndex);
                success = false;
            }
            else
            {
                // Shows the new chart, since it was built hidden. The result returned is that of
                // addToOpenedCharts.
                this.SwitchToChart(this.nextOpenedChartIndex);
                success = this.addToMRU(chartType);
                success = this.addToOpenedCharts(location, size, windowState);
            }
            return success;
        }

        private void saveWindowPreferences(IChartView chart)
        {
            if (chart != null)
            {
                if (this.currentModule != null)
                {
                    if(this.currentModule.modulePreference != null)
                    {
                        // Written with Point and Size ToString, the format setWindow parses. The
                        // preference is saved straight away.
                        currentModule.modulePreference.NewChart_Window_Location = chart.Location.ToString();
                        currentModule.modulePreference.NewChart_Window_Size = chart.Size.ToString();
                        currentModule.modulePreference.NewChart_Window_WindowState = chart.WindowState.ToString();

                        bool success = currentModule.modulePreference.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Copies the same three values to the file menu's default window fields, without saving
        /// them.
        /// </summary>
        private void setDefaultWindowPreferences(IChartView chart)
        {
            if (chart != null)
            {
                if (chart.currentModule != null)
                {
                    if(chart.currentModule.fileMenuUtility != null)
                    {
                        chart.currentModule.fileMenuUtility.defaultWindowLocation = chart.Location.ToString();
                        chart.currentModule.fileMenuUtility.defaultWindowSize = chart.Size.ToString();
                        chart.currentModule.fileMenuUtility.defaultWindowState = chart.WindowState.ToString();
                    }
                }
            }
        }

        #endregion
    }
}
