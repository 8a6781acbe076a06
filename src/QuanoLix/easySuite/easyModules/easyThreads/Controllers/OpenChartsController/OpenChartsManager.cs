/*
 * Keeps a registry of open chart windows for the threads module and drives opening, switching and
 * closing them, plus the menus, panel buttons and saved window placement that follow the current
 * chart. OpenChart runs the main path: parse the type ID, switch to an existing chart of that type
 * if there is one, build a view through GetCurrentChart, register it with initializeChart, load
 * it, then let switchToChart either commit it (MRU entry and opened-charts file) or give its slot
 * back. The state shared by almost every method is currentChartView, the openedCharts array and
 * the nextOpenedChartIndex counter. Many steps read currentChartView after an earlier step has
 * replaced it, so the order of calls inside OpenChart and CloseChart matters. Inventory rows added
 * or removed elsewhere are copied into every open chart's grid and into the options panel grid
 * through the UpdateInventory methods.
 */
#region System Namespaces
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

#endregion
#region IMPORT PACKAGES - YOUR CREATED PACKAGES
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.Controllers.MenuUtility;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;             //includes IChartView interface!
using QuanoLix.easySuite.easyModules.easyThreads.Views.PanelView;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
#endregion

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController
{
    /// <summary>
    /// Tracks every open chart window in an array, keeps one of them current, and keeps the
    /// File, Edit and Tools menus and the options panel buttons in step with whichever chart is
    /// current.
    /// </summary>
    public class OpenChartsManager
    {
        /// <summary>
        /// Passed to the error logger as the source name when SetCurrentChart catches an exception.
        /// </summary>
        private const string MODULENAME = "OpenChartsManager.cs";
        #region VARIABLES
        /// <summary>
        /// The chart the menus, status bar, associations panel and options panel follow.
        /// GetCurrentChart and SetCurrentChart replace it, and CloseChart sets it to null. While it
        /// is null, the Enable methods switch most menu items and both panel buttons off.
        /// </summary>
        public IChartView currentChartView;
        /// <summary>
        /// The host form. It gets the wait cursor while a chart opens and is refreshed so status
        /// text paints. setMdiParent makes it the MDI parent of ordinary charts when it is an MDI
        /// container, and only the owner of a matching thread chart.
        /// </summary>
        public Form mdiParent;
        /// <summary>
        /// Its Height is passed to each chart view constructor except the matching thread view,
        /// which gets 0. setCursor and loadChart also hand it to charts as their toolbar panel.
        /// Most factories return no chart when it is null.
        /// </summary>
        public Panel parentToolBarPanel;
        /// <summary>
        /// The options panel. It is told which grid is current, its grid is the source for matching
        /// threads after a panel click, and its info panel's add and remove thread buttons are
        /// toggled here.
        /// </summary>
        public AvailableThreadsPanelView availableThreadsPanelView;
        /// <summary>
        /// Receives the "Opening Chart..." and "Finding matching threads..." texts through
        /// updateCurrentProcessPanel.
        /// </summary>
        public SuiteStatusBar suiteStatusBar;
        /// <summary>
        /// Supplies preferences, configuration paths, menu utilities, the MRU list and the session
        /// ID. Nearly every use is guarded by a null check.
        /// </summary>
        public easyModule currentModule;
        /// <summary>
        /// Used only in SetCurrentChart's catch block to record the exception together with the
        /// index it was given.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();
        /// <summary>
        /// Starts with 100 slots and is doubled by initializeChart when the counter reaches its
        /// end. Slot 0 is never filled by initializeChart, because nextOpenedChartIndex is
        /// incremented before it is used, so the first chart lands in slot 1. Empty slots stay
        /// null, and every loop in this class skips them.
        /// </summary>
        public IChartView[] openedCharts = new IChartView[100];
        /// <summary>
        /// Set to true at the start of CloseChart(int, bool) for a filled slot and back to false at
        /// its end, so other code can read it to tell that a close is under way.
        /// </summary>
        public bool isClosingCurrentChart = false;
        /// <summary>
        /// Holds the slot number handed out most recently, not the next free one. initializeChart
        /// advances it before storing a chart, loadChart passes it to the chart as its index, and
        /// switchToChart steps it back by one when a load fails. Freed slots are not handed out
        /// again except by that step back.
        /// </summary>
        private int nextOpenedChartIndex = 0;
        /// <summary>
        /// Grows by one for each design chart load and never goes down. It is passed to the design
        /// chart as a second index, so the third design chart loaded gets 3 even after the first
        /// two were closed.
        /// </summary>
        private int nextDesignChartIndex = 0;
        #endregion
        #region METHODS - CONSTRUCTORS
        /// <summary>
        /// Leaves every collaborator null. The null checks in most methods then turn menu, panel
        /// and preference updates into no-ops.
        /// </summary>
        public OpenChartsManager() { /* Do nothing... */ }

        /// <summary>
        /// Only stores the references it is given. No chart is created until OpenChart is called.
        /// </summary>
        public OpenChartsManager(Panel parenttoolbarpanel, Form mdiparent, SuiteStatusBar suitestatusbar, AvailableThreadsPanelView availablethreadspanelview, easyModule currentmodule)
        {
            parentToolBarPanel = parenttoolbarpanel;
            mdiParent = mdiparent;
            suiteStatusBar = suitestatusbar;
            availableThreadsPanelView = availablethreadspanelview;
            currentModule = currentmodule;
        }
        #endregion
        #region METHODS - OPEN CHART
        /// <summary>
        /// Returns true when an existing chart of the type was brought forward. Otherwise it
        /// returns the result of the last step that ran. chartTypeID goes through Enum.Parse on its
        /// decimal text, so 3 is read as the ChartTypes member whose value is 3. The wait cursor
        /// set at the start is reset at the end on every path except the early return for an
        /// existing chart.
        /// </summary>
        public bool OpenChart(int chartTypeID, string fileName, string location, string size, string windowState)
        {
            // Reassigned by each later step, so only the last step that runs decides the result.
            bool returnValue = false;

            //Handle the progress bar & cursor
            setCursor(Cursors.WaitCursor, "Opening Chart...");

            //Initialize the chart type
            IChartView.ChartTypes chartType = (IChartView.ChartTypes)Enum.Parse(typeof(IChartView.ChartTypes), chartTypeID.ToString());

            //We want only ONE instance of a DesignChart open at a time.  If it's already open, then switch focus to it and skip the rest of this method.
            bool switchedToExistingChart = switchToExistingChart(chartType); if (switchedToExistingChart) { return true; }

            //NOTE: WindowState was not a previous configuration setting.  When loading older saved configuration settings, the default per module configuration setting is used
            FormWindowState defaultWindowState = getWindowState(chartType);

            //Identify the chart to open
            currentChartView = GetCurrentChart(chartType, fileName);

            //Load the chart
            if (currentChartView == null) { returnValue = false; }
            else
            {
                //Initialize
                returnValue = initializeChart(chartType);

                //Load the chart
                returnValue = loadChart(chartType, fileName, location, size, windowState);
            }

            //Switch/insert to the chart, or give back the slot of a chart that did not load
            if (currentChartView != null) { returnValue = switchToChart(chartType, fileName, location, size, windowState, returnValue); }

            // Refreshes the module's own menus. This is the private enableMenuItems, which is
            // separate from this class's public EnableMenuItems.
            enableMenuItems();

            // Only a chart that loaded and was committed by switchToChart gets the requested
            // placement. setCurrentWindowState then returns true, which becomes the method's
            // result.
            if (returnValue)
            {
                //Set the default chart location, size & window state to the current
                FormWindowState formWindowState = GetWindowState(windowState);
                // GetWindowState maps the text case-insensitively. "MAXIMIZED" becomes Maximized,
                // and empty or unknown text becomes Normal. The raw text is also passed along,
                // because setWindow parses it again itself.
                returnValue = setCurrentWindowState(chartType, fileName, location, size, formWindowState, windowState);
            }

            //Handle the progress bar & cursor
            setCursor(Cursors.Default, "");

            // False when no view could be built, when the load failed or when the opened-charts
            // record could not be written.
            return returnValue;
        }
        #endregion
        #region METHODS - CLOSE CHART

        //Use this method to close a specified chart
        public void CloseChart()
        {
            // Finds the slot that holds the current chart by reference and closes it with
            // closeChart false, so the form itself is not closed here. Only placement saving, the
            // MRU entry, slot release and choosing a new current chart happen. With no current
            // chart, the loop matches the first empty slot. For slot 0 that means only the
            // associations reset, the backward search (which finds nothing) and the menu refresh
            // run.
            if (openedCharts != null)
            {
                for (int i = 0; i < openedCharts.Length; i++)
                {
                    // The comparison is by reference, so only the very object stored in the array
                    // matches.
                    if (openedCharts[i] == currentChartView)
                    {
                        CloseChart(i, false);
                        break;
                    }
                }
            }
        }

        //Use this method to close a specified chart
        public void CloseChart(int chartIndex, bool closeChart)
        {
            // Closes the chart in a given slot. The steps run in this order: save its placement,
            // record it in the MRU, optionally close the form, empty the slot, clear
            // currentChartView, then pick an earlier chart as current. An index at or beyond the
            // array length skips everything except the menu refresh and the flag reset.
            bool returnValue = false;

            if (openedCharts != null)
            {
                // An index past the end of the array skips the whole close, including the choice
                // of a new current chart.
                if (openedCharts.Length > chartIndex)
                {
                    // An already empty slot skips saving and closing, but the associations reset
                    // and the backward search below still run.
                    if (openedCharts[chartIndex] != null)
                    {
                        // Raised before any saving starts and lowered only at the very end of the
                        // method.
                        isClosingCurrentChart = true;

                        IChartView chartView = openedCharts[chartIndex];

                        //Do not save a MatchingThread chart, because its not saved in MRU menu!!!
                        if (chartView.currentChartType != IChartView.ChartTypes.MatchingThread)
                        {
                            // Writes the closing window's placement into the module preferences
                            // first. The next new chart can then start from the same location,
                            // size and state.
                            returnValue = saveChartLocation_Size_WindowState(chartView);

                            // Copies the same three texts onto the file menu's defaults. This goes
                            // through the closing chart's own module, not the manager's module.
                            returnValue = setDefaultChartLocation_Size_WindowState(chartView);

                            // Records the closing chart's path in the MRU list. Design charts with
                            // no name or a temp-folder path are left out by addToMRU.
                            returnValue = addToMRU(chartView.currentChartType, chartView.currentFilePath);
                        }

                        // True from CloseChart(ChartTypes), which closes the form as well. False
                        // from CloseChart(), which does only the bookkeeping.
                        if (closeChart)
                        {
                            if (chartView != null)
                            {
                                chartView.Close();
                            }
                        }

                        if (chartIndex < openedCharts.Length)
                        {
                            // The slot stays empty afterwards. initializeChart hands out new slots
                            // from the counter, not from freed ones.
                            openedCharts[chartIndex] = null;
                        }
                        chartView = null;
                        // Cleared so that setPreviousChart alone decides what becomes current. If
                        // no chart sits below this slot, no chart is current afterwards.
                        currentChartView = null;
                    }

                    if (currentModule != null)
                    {
                        // Reset with 0 before a new chart is chosen. SetCurrentChart then refills
                        // the panel with the new chart's currentID.
                        currentModule.UpdateAssociationsPanel(0);
                    }

                    // Looks only at lower slots. With charts in slots 1, 2 and 3, closing slot 1
                    // finds nothing below it, so no chart is current even though slots 2 and 3 are
                    // still open.
                    returnValue = setPreviousChart(chartIndex);
                }
            }
            // Runs on every path, so the menus reflect the state after the close even when nothing
            // was closed.
            EnableMenuItems();

            isClosingCurrentChart = false;
        }

        /// <summary>
        /// Stores Point.ToString, Size.ToString and FormWindowState.ToString texts, such as
        /// "{X=10,Y=20}", "{Width=800, Height=600}" and "Normal". These are the marked forms that
        /// setWindow_Location and setWindow_Size parse. The values are written to modulePreference
        /// and persisted through systemPreference.Save. The method returns false without a module
        /// or a module preference.
        /// </summary>
        private bool saveChartLocation_Size_WindowState(IChartView chart)
        {
            bool returnValue = false;
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    currentModule.modulePreference.NewChart_Window_Location = chart.Location.ToString();
                    currentModule.modulePreference.NewChart_Window_Size = chart.Size.ToString();
                    currentModule.modulePreference.NewChart_Window_WindowState = chart.WindowState.ToString();

                    returnValue = currentModule.systemPreference.Save();
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Copies the chart's location, size and state texts, in the same formats as above, into
        /// the file menu utility's defaults. It returns true only when the chart, the chart's own
        /// module and that module's file menu utility are all present.
        /// </summary>
        private bool setDefaultChartLocation_Size_WindowState(QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView chart)
        {
            bool returnValue = false;
            if (chart != null)
            {
                if (chart.currentModule != null)
                {
                    if (chart.currentModule.fileMenuUtility != null)
                    {
                        IFileMenu fileMenuUtility = chart.currentModule.fileMenuUtility;
                        fileMenuUtility.defaultWindowLocation = chart.Location.ToString();
                        fileMenuUtility.defaultWindowSize = chart.Size.ToString();
                        fileMenuUtility.defaultWindowState = chart.WindowState.ToString();
                        returnValue = true;
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Walks downward from chartIndex - 1 to slot 0 and makes the first filled slot current.
        /// For example, with slots 1 and 4 filled and chartIndex 4, it checks 3, then 2, then 1,
        /// and picks 1. It returns false and leaves currentChartView untouched when every lower
        /// slot is empty.
        /// </summary>
        private bool setPreviousChart(int chartIndex)
        {
            bool returnValue = false;

            if (openedCharts != null)
            {
                int index = chartIndex - 1;
                for (int i = index; i >= 0; i--)
                {
                    if (openedCharts[i] != null)
                    {
                        SetCurrentChart(i);
                        returnValue = true;
                        break;
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Returns false without reading or changing any state.
        /// </summary>
        private bool resetCurrentChart()
        {
            bool returnValue = false;
            return returnValue;
        }

        /// <summary>
        /// Closes the form in the lowest slot whose chart has this type, together with its
        /// bookkeeping. Any further charts of the same type stay open.
        /// </summary>
        public void CloseChart(IChartView.ChartTypes chartType)
        {
            if (openedCharts != null)
            {
                for (int i = 0; i < openedCharts.Length; i++)
                {
                    if (openedCharts[i] != null)
                    {
                        if (openedCharts[i].currentChartType == chartType)
                        {
                            CloseChart(i, true);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the current chart's own state, so only a chart that is maximized right now gets
        /// the restore-and-maximize pass.
        /// </summary>
        public void ResetMaximizedForm()
        {
            if (currentChartView != null)
            {
                string windowState = currentChartView.WindowState.ToString();
                ResetMaximizedForm(windowState);
            }
        }

        /// <summary>
        /// Compares the text case-insensitively with "maximized". For that value it restores the
        /// form to Normal and maximizes it again, so a maximized form goes through a fresh maximize
        /// instead of keeping its present layout. Any other text, or no current chart, leaves the
        /// form alone.
        /// </summary>
        public void ResetMaximizedForm(string windowState)
        {
            if (currentChartView != null)
            {
                //Force the maximization of the current form
                if (windowState.ToLower() == "maximized")
                {
                    currentChartView.WindowState = FormWindowState.Normal;
                    currentChartView.WindowState = FormWindowState.Maximized;
                }
            }
        }
        #endregion
        #region METHODS - SWITCH TO CHART
        /// <summary>
        /// Increments the counter before returning it. initializeChart ignores the returned value
        /// and reads the field directly.
        /// </summary>
        private int GetNextOpenedChartIndex()
        {
            nextOpenedChartIndex++;
            return nextOpenedChartIndex;
        }

        /// <summary>
        /// Increments before returning. loadDesignChart ignores the returned value and reads the
        /// field instead.
        /// </summary>
        private int GetNextDesignChartIndex()
        {
            nextDesignChartIndex++;
            return nextDesignChartIndex;
        }

        /// <summary>
        /// Brings the chart in the given slot forward. It clears hasReset on the outgoing chart,
        /// captures the target's location, size and state, hides the target, makes it current,
        /// reapplies the placement, refreshes the grid's row and status texts, and then shows it.
        /// An out-of-range index or an empty slot does nothing beyond clearing hasReset.
        /// </summary>
        public void SwitchToChart(int index)
        {
            if (currentChartView != null)
            {
                currentChartView.hasReset = false;
            }

            if (openedCharts != null)
            {
                if (openedCharts.Length > index)
                {
                    if (openedCharts[index] != null)
                    {
                        //Get the chart from the previously opened charts
                        IChartView chart = openedCharts[index];

                        //Set the location, size & windowstate, so when the datagrids and infopanels are invisible the forms are resized properly
                        string location = chart.Location.X.ToString() + "," + chart.Location.Y.ToString();
                        string size = chart.Size.Height.ToString() + "," + chart.Size.Width.ToString();
                        // The state text is, for example, "Maximized" or "Normal". setWindow
                        // applies location and size only when this text gives Normal.
                        string windowState = chart.WindowState.ToString();

                        //Set visibility to false, while resetting the current chart and window, in order to avoid flashing of resized forms
                        chart.Visible = false;
                        // Must come before setWindow, because setWindow and its helpers act only
                        // on currentChartView.
                        SetCurrentChart(index);
                        // The location text is the plain "X,Y" form. For example, "120,45" splits
                        // into "120" and "45", the marker replacements change nothing, and the
                        // chart is placed at (120, 45).
                        setWindow(location, size, windowState);

                        //Set everything needed to initialize the current chart
                        if (currentChartView != null)
                        {
                            if (currentChartView.currentDatagridView != null)
                            {
                                // Re-applies the grid's own current row index and then its status
                                // bar text, so that they belong to the chart just switched to and
                                // not to the previous one.
                                currentChartView.currentDatagridView.SetCurrentRow(currentChartView.currentDatagridView.CurrentRowIndex);
                                currentChartView.currentDatagridView.SetStatusBar();
                            }

                            if (currentChartView.currentInfoPanelView != null)
                            {
                                currentChartView.currentInfoPanelView.SetStatusBar();
                            }
                        }
                        // Reads the slot rather than the local variable, but both hold the same
                        // object.
                        if (openedCharts[index].IsDisposed == false)
                        {
                            //Make the new current chart visible...
                            chart.Visible = true;
                            chart.BringToFront();
                            EnableMenuItems();
                        }
                        else
                        {
                            // A disposed form is dropped from the registry. SetCurrentChart(index
                            // - 1) then picks that lower slot, or searches forward from it through
                            // getNextChartView when it is empty. For example, with slots 1 and 2
                            // filled and slot 2 disposed, slot 2 is emptied and slot 1 becomes
                            // current.
                            openedCharts[index] = null;
                            SetCurrentChart(index - 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes a slot's chart current and syncs everything that depends on it. That covers the
        /// options panel grid, module activation, the associations panel, the edit buttons, the
        /// grid and info panel status and refresh, the menus and the panel buttons. An index beyond
        /// the array leaves currentChartView as it was, but the syncing still runs. Any exception
        /// is logged together with the index and is not rethrown.
        /// </summary>
        public void SetCurrentChart(int index)
        {
            try
            {
                if (openedCharts != null)
                {
                    if (openedCharts.Length > index)
                    {
                        // An empty slot gives null here, which the next step replaces by searching
                        // forward with a wrap-around.
                        currentChartView = openedCharts[index];

                        if (currentChartView == null)
                        {
                            // Searches from this slot upward, then once more from slot 0. The
                            // result is null only when every slot is empty.
                            currentChartView = getNextChartView(index);
                        }
                    }
                }

                if (currentChartView != null)
                {
                    if (availableThreadsPanelView != null)
                    {
                        // The options panel is pointed at the new current chart, so its grid work
                        // follows that chart.
                        availableThreadsPanelView.SetCurrentChartsDataGrid(currentChartView);
                    }

                    if (currentModule != null)
                    {
                        //ISSUE #17892 - When closing a window and selecting a new order from the Order grid, the order number does not display in the title
                        // A. This was happening because the Order grid was set to null... so we force the activate of the current module form in order to
                        //        set the value of the Order grid.
                        currentModule.Activate();
                        if (currentChartView != null)
                        {
                            // Passes the chart's currentID. CloseChart passes 0 instead, before
                            // any chart is chosen.
                            currentModule.UpdateAssociationsPanel(currentChartView.currentID);
                        }

                        // Runs only when both a chart and a module exist. With no chart, only the
                        // menu and panel button updates below take place.
                        currentModule.EnableEditButtons();
                    }

                    if (currentChartView != null)
                    {
                        if (currentChartView.currentDatagridView != null)
                        {
                            // The grid's status text is set before the grid is repainted.
                            currentChartView.currentDatagridView.SetStatusBar();

                            if (currentChartView.currentDatagridView != null)
                            {
                                currentChartView.currentDatagridView.Refresh();
                            }
                        }

                        if (currentChartView.currentInfoPanelView != null)
                        {
                            // The info panel gets the same status-then-refresh order as the grid.
                            currentChartView.currentInfoPanelView.SetStatusBar();

                            if (currentChartView.currentInfoPanelView != null)
                            {
                                currentChartView.currentInfoPanelView.Refresh();
                            }
                        }
                    }
                }
                // Both calls run even when no chart is current, which is how the menus and panel
                // buttons get switched off.
                EnableMenuItems();
                EnableOptionsPanelButtons();
            }
            catch (Exception ex)
            {
                // The logged message ends with the index, for example "index = 7", so the failing
                // slot can be seen.
                errorLogger.LogError(MODULENAME, "SetCurrentChart(int index)", ex.Message + Environment.NewLine + "index = " + index, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Prefers the first filled slot after the given index. Only if no chart is current
        /// afterwards does it fall back to the lowest filled slot. For example, with slots 1 and 3
        /// filled, index 3 and no current chart, the forward scan finds nothing and slot 1 becomes
        /// current. If a chart is already current and nothing lies after the index, the current
        /// chart is kept.
        /// </summary>
        public void SetNextChart(int index)
        {
            //Try setting a chart that occurs after the specified chart index...
            int tempIndex = index + 1;
            for (int i = tempIndex; i < openedCharts.Length; i++)
            {
                if (openedCharts[i] != null)
                {
                    SetCurrentChart(i);
                    break;
                }
            }

            //Otherwise, set a chart that occurs before the specified chart index...
            if (currentChartView == null)
            {
                for (int i = 0; i < openedCharts.Length; i++)
                {
                    if (openedCharts[i] != null)
                    {
                        SetCurrentChart(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Scans upward from index itself, which is inclusive. If that finds nothing, it recurses
        /// once with 0, and the index != 0 check stops any second recursion. For example, with only
        /// slot 2 filled and index 5, slots 5 to the end are empty, so the call with 0 returns slot
        /// 2.
        /// </summary>
        private IChartView getNextChartView(int index)
        {
            IChartView returnValue = null;

            for (int i = index; i < openedCharts.Length; i++)
            {
                if (openedCharts[i] != null)
                {
                    returnValue = openedCharts[i];
                    break;
                }
            }

            if (returnValue == null)
            {
                if (index != 0)
                {
                    returnValue = getNextChartView(0);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Builds a new view for the type. It stores the view in currentChartView as a side effect
        /// and returns it. It never looks for an already open chart. A type with no case here, such
        /// as AvailableThreads or Unknown, leaves currentChartView unchanged and returns that
        /// value.
        /// </summary>
        public IChartView GetCurrentChart(IChartView.ChartTypes chartType, string fileName)
        {
            switch (chartType)
            {
                case IChartView.ChartTypes.DesignChart:
                    currentChartView = GetCurrentChart_DesignChart(fileName);
                    break;
                case IChartView.ChartTypes.Inventory:
                    currentChartView = GetCurrentChart_Inventory();
                    break;

                case IChartView.ChartTypes.Favorites:
                    currentChartView = GetCurrentChart_Favorites();
                    break;

                case IChartView.ChartTypes.MatchingThread:
                    currentChartView = GetCurrentChart_MatchingThread();
                    break;

                case IChartView.ChartTypes.Manufacturers:
                    currentChartView = GetCurrentChart_Manufacturers();
                    break;

                case IChartView.ChartTypes.Brands:
                    currentChartView = GetCurrentChart_Brands();
                    break;

                case IChartView.ChartTypes.Threads:
                    currentChartView = GetCurrentChart_Threads();
                    break;
                case IChartView.ChartTypes.ThreadSets:
                    currentChartView = GetCurrentChart_ThreadSets();
                    break;
                case IChartView.ChartTypes.ThreadSetThreads:
                    currentChartView = GetCurrentChart_ThreadSetThreads();
                    break;
                case IChartView.ChartTypes.Categories:
                    currentChartView = GetCurrentChart_Categories();
                    break;
                case IChartView.ChartTypes.CategoryItems:
                    currentChartView = GetCurrentChart_CategoryItems();
                    break;
                case IChartView.ChartTypes.Columns:
                    currentChartView = GetCurrentChart_Columns();
                    break;

            }
            return currentChartView;
        }

        /// <summary>
        /// Returns null without a toolbar panel, which OpenChart treats as a failed open. The file
        /// path is set before loading, so loadDesignChart's LoadChart already sees the name.
        /// </summary>
        private IChartView GetCurrentChart_DesignChart(string fileName)
        {
            IChartView chartView = null;

            if (parentToolBarPanel != null)
            {
                chartView = new DesignChartChartView(parentToolBarPanel.Height, suiteStatusBar, mdiParent, currentModule);

                if (chartView != null)
                {
                    chartView.currentFilePath = fileName;

                    chartView.panelToolBar = parentToolBarPanel;
                }
            }

            return chartView;
        }

        /// <summary>
        /// Unlike the other factories, this one reads the toolbar panel's height without checking
        /// for null first.
        /// </summary>
        private IChartView GetCurrentChart_Inventory()
        {
            IChartView chartView = new InventoryChartView(parentToolBarPanel.Height, suiteStatusBar, mdiParent, currentModule);

            return chartView;
        }

        /// <summary>
        /// Returns null when there is no toolbar panel. Otherwise it builds a new Favorites view
        /// sized by the panel height.
        /// </summary>
        private IChartView GetCurrentChart_Favorites()
        {
            IChartView chartView = null;

            if (parentToolBarPanel != null)
            {
                chartView = new FavoritesChartView(parentToolBarPanel.Height, suiteStatusBar, mdiParent, currentModule);
            }

            return chartView;
        }

        /// <summary>
        /// Builds a matching thread chart for the row selected in a source grid. If no chart is
        /// current, the most recent chart below the counter is made current first, so that
        /// getPreviousGrid has a grid to return. Without a grid, or without a usable row, it
        /// returns null and OpenChart fails.
        /// </summary>
        private IChartView GetCurrentChart_MatchingThread()
        {
            IChartView chartView = null;

            //Get a new chart view, in order to generate the next nextOpenedChartIndex value...
            if (currentChartView == null)
            {
                //... which is initialized with the previously opened chart...
                setPreviousChart(nextOpenedChartIndex);
            }

            // This is either the options panel grid, after a panel click, or the current chart's
            // grid.
            IDatagridView previousGrid = getPreviousGrid();

            if (previousGrid != null)
            {
                if (previousGrid.threadedProgressView != null)
                {
                    previousGrid.threadedProgressView.InitializeProgress(0, 1, 10, "Finding matching threads ... ");
                    previousGrid.threadedProgressView.OpenProgress(0, 1, 10, "Finding matching threads ... ");
                }

                // May select row 0, or may show a message and return false when the grid has no
                // rows.
                bool rowAvailable = isRowAvailable(previousGrid);

                if (rowAvailable)
                {
                    updateCurrentProcessPanel("Finding matching threads...");

                    if (previousGrid.threadedProgressView != null)
                    {
                        // Built from the selected row's brand, colour and name. It is empty when
                        // any of those columns is missing.
                        string message = GetProgressMessage(previousGrid.CurrentDataRow);
                        previousGrid.threadedProgressView.UpdateProgress(message);
                        previousGrid.threadedProgressView.UpdateProgress(message);
                    }

                    // The saved option selections are cleared before the new view is built, unless
                    // the remember setting is stored as a number that converts to true.
                    bool rememberSettings = getRememberSettings();
                    if (rememberSettings == false)
                    {
                        resetConvertOptionSelections();
                    }

                    // Read before the view is built and copied onto it, which records the source
                    // grid's chart index on the new chart.
                    int previousChartIndex = previousGrid.CurrentChartIndex;
                    // Gets 0 instead of a toolbar height, and receives the source grid itself.
                    chartView = new MatchingThreadChartView(0, suiteStatusBar, mdiParent, currentModule, previousGrid);
                    if (chartView != null)
                    {
                        chartView.previousChartIndex = previousChartIndex;
                    }
                }
            }

            previousGrid = null;

            return chartView;
        }

        /// <summary>
        /// The source depends on the module's IsPanelOptionsClick. When true, it is the options
        /// panel's grid. Otherwise it is the current chart's grid. It returns null when there is no
        /// module, or when the chosen owner is missing.
        /// </summary>
        private IDatagridView getPreviousGrid()
        {
            IDatagridView returnValue = null;
            if (currentModule != null)
            {
                bool isPanelOptionsClick = currentModule.IsPanelOptionsClick();
                if (isPanelOptionsClick)
                {
                    if (availableThreadsPanelView != null)
                    {
                        returnValue = availableThreadsPanelView.currentDatagridView;
                    }
                }
                else
                {
                    if (currentChartView != null)
                    {
                        returnValue = currentChartView.currentDatagridView;
                    }
                }
            }
            return returnValue;
        }

        //ISSUE: #17411: Trying to show matching threads with no rows
        // The show matching threads opens a new chart form
        //      When the window is opened up, the grid reloads its data based on the filter criteria
        //      When the load is opened, are any current rows available, and the infopanel's properties are initialized
        // This is fine however, there is a period in-between the form opening and the infopanel loading, when the infopanel resorts to the currentrow in the panel's datagrid
        // The panel options infopanel and its datagrid queries will not run, because the isLoading variable is set to true
        // This is because the form opens prior to the infopanel loading
        //      Previously, the form was not opening up, until datagrid & infopanel had run their loading code
        //      However, this caused a window hang, which cause a wait cursor for 30 seconds or so
        // SOLUTION: Prior to opening the matched threads form, check to see if we are looking at the panel's datagrid... if so then require a selected row be present, before showing a matching thread form
        private bool isRowAvailable(IDatagridView previousGrid)
        {
            bool returnValue = false;
            if (previousGrid != null)
            {
                if (previousGrid.CurrentDataRow == null)
                {
                    if (previousGrid.CurrentDataView != null)
                    {    //Althought a row is current, the current dataview has no rows, so just tell the user to select a row
                        if (previousGrid.CurrentDataView.Count > 0)
                        {
                            // Selecting the first row gives the matching chart a source row
                            // without asking the user.
                            previousGrid.Select(0);
                            returnValue = true;
                        }
                        else
                        {
                            string message = "You must first select a thread, then select Show Matches.";
                            displayMessageBox(message, "Show Matches", MessageBoxButtons.OK);
                            // Restores the normal cursor so it is not left waiting behind the
                            // message box.
                            setCursor(Cursors.Default, "");
                        }
                    }
                }
                else
                {
                    returnValue = true;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Same pattern as the other factories: null without a toolbar panel, otherwise a new view
        /// sized by the panel height.
        /// </summary>
        private IChartView GetCurrentChart_Manufacturers()
        {
            IChartView chartView = null;

            if (parentToolBarPanel != null)
            {
                chartView = new ManufacturerChartView(parentToolBarPanel.Height, suiteStatusBar, mdiParent, currentModule);
            }

            return chartView;
        }

        /// <summary>
        /// Null without a toolbar panel. Otherwise it creates a new Brands view.
        /// </summary>
        private IChartView GetCurrentChart_Brands()
        {
            IChartView chartView = null;

            if (parentToolBarPanel != null)
            {
                chartView = new BrandChartView(parentToolBarPanel.Height, suiteStatusBar, mdiParent, currentModule);
            }

            return chartView;
        }

        /// <summary>
        /// Null without a toolbar panel. Otherwise it creates a new Threads view.
        /// </summary>
        private IChartView GetCurrentChart_Threads()
        {
            IChartView chartView = null;

            if (parentToolBarPanel != null)
            {
                chartView = new ThreadChartView(parentToolBarPanel.Height, suiteStatusBar, mdiParent, currentModule);
            }

            return chartView;
        }

        /// <summary>
        /// Null without a toolbar panel. Otherwise it creates a new ThreadSets view.
        /// </summary>
        private IChartView GetCurrentChart_ThreadSets()
        {
            IChartView chartView = null;

            if (parentToolBarPanel != null)
            {
                chartView = new ThreadSetChartView(parentToolBarPanel.Height, suiteStatusBar, mdiParent, currentModule);
            }

            return chartView;
        }

        /// <summary>
        /// Null without a toolbar panel. Otherwise it creates a new ThreadSetThreads view.
        /// </summary>
        private IChartView GetCurrentChart_ThreadSetThreads()
        {
            IChartView chartView = null;

            if (parentToolBarPanel != null)
            {
                chartView = new ThreadSetThreadChartView(parentToolBarPanel.Height, suiteStatusBar, mdiParent, currentModule);
            }

            return chartView;
        }

        /// <summary>
        /// Null without a toolbar panel. Otherwise it creates a new Categories view.
        /// </summary>
        private IChartView GetCurrentChart_Categories()
        {
            IChartView chartView = null;

            if (parentToolBarPanel != null)
            {
                chartView = new CategoryChartView(parentToolBarPanel.Height, suiteStatusBar, mdiParent, currentModule);
            }

            return chartView;
        }

        /// <summary>
        /// Null without a toolbar panel. Otherwise it creates a new CategoryItems view.
        /// </summary>
        private IChartView GetCurrentChart_CategoryItems()
        {
            IChartView chartView = null;

            if (parentToolBarPanel != null)
            {
                chartView = new CategoryItemChartView(parentToolBarPanel.Height, suiteStatusBar, mdiParent, currentModule);
            }

            return chartView;
        }

        /// <summary>
        /// Null without a toolbar panel. Otherwise it creates a new Columns view.
        /// </summary>
        private IChartView GetCurrentChart_Columns()
        {
            IChartView chartView = null;

            if (parentToolBarPanel != null)
            {
                chartView = new ColumnChartView(parentToolBarPanel.Height, suiteStatusBar, mdiParent, currentModule);
            }

            return chartView;
        }

        /// <summary>
        /// Moves the filled slots to the front in their existing order and keeps the array length.
        /// For example, [null, A, null, B] becomes [A, B, null, null]. The counter is not touched,
        /// so if it stood at 4, the next chart still goes into slot 5.
        /// </summary>
        public void ResetOpenedCharts()
        {
            if (openedCharts != null)
            {
                IChartView[] tempOpenedCharts = new IChartView[openedCharts.Length];
                int counter = 0;
                for (int i = 0; i < openedCharts.Length; i++)
                {
                    if (openedCharts[i] != null)
                    {
                        tempOpenedCharts[counter] = openedCharts[i];
                        counter++;
                    }
                }
                openedCharts = tempOpenedCharts;
            }
        }

        /// <summary>
        /// With an empty name, it matches by type, and a design chart never matches that way. With
        /// any other name, including null, it matches by exact file path.
        /// </summary>
        public bool isExistingOpenChart(string fileName, IChartView.ChartTypes chartType)
        {
            bool returnValue = false;

            if (fileName == "")
            {
                if (chartType != IChartView.ChartTypes.DesignChart)
                {
                    //Check to see if a chart of the same type already exists in the global IChartView[]...
                    if (isExistingOpenChart(chartType))
                    {
                        //If an existing chart exists, then set it as the current chart, sets the nextChartIndex & currentChart variables...
                        returnValue = true;
                    }
                }
            }
            else
            {
                //Check to see if a chart with the same file name currently exists in the global IChartView[]...
                if (isExistingOpenChart(fileName))
                {
                    //If an existing chart exists, then set it as the current chart, sets the nextChartIndex & currentChart variables...
                    returnValue = true;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Uses exact, case-sensitive string equality and ignores disposed forms. A path that
        /// differs only by letter case is not found.
        /// </summary>
        public bool isExistingOpenChart(string fileName)
        {
            bool returnValue = false;

            if (openedCharts != null)
            {
                for (int i = 0; i < openedCharts.Length; i++)
                {
                    if (openedCharts[i] != null)
                    {
                        if (openedCharts[i].currentFilePath == fileName)
                        {
                            if (!openedCharts[i].IsDisposed)
                            {
                                returnValue = true;
                                break;
                            }
                        }
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Unlike the path search, this does not skip disposed forms. switchToExistingChart relies
        /// on SwitchToChart to clear such a slot.
        /// </summary>
        public bool isExistingOpenChart(IChartView.ChartTypes chartType)
        {
            bool returnValue = false;

            if (openedCharts != null)
            {
                for (int i = 0; i < openedCharts.Length; i++)
                {
                    if (openedCharts[i] != null)
                    {
                        if (openedCharts[i].currentChartType == chartType)
                        {
                            returnValue = true;
                            break;
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the chart's own currentChartIndex, not its position in the array. Zero means
        /// either no match or a chart whose index is 0.
        /// </summary>
        public int GetChartIndex(string fileName)
        {
            int returnValue = 0;

            if (openedCharts != null)
            {
                for (int i = 0; i < openedCharts.Length; i++)
                {
                    if (openedCharts[i] != null)
                    {
                        if (openedCharts[i].currentFilePath == fileName)
                        {
                            returnValue = openedCharts[i].currentChartIndex;
                            break;
                        }
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Returns the currentChartIndex of the lowest-slot chart of the type, or 0 when none is
        /// open. switchToExistingChart uses this number as an array index.
        /// </summary>
        public int GetChartIndex(IChartView.ChartTypes chartType)
        {
            int returnValue = 0;

            if (openedCharts != null)
            {
                for (int i = 0; i < openedCharts.Length; i++)
                {
                    if (openedCharts[i] != null)
                    {
                        if (openedCharts[i].currentChartType == chartType)
                        {
                            returnValue = openedCharts[i].currentChartIndex;
                            break;
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Maps the chart type to its numeric enum value; the Parse round trip gives the same
        /// result as a plain cast. MatchingThread, AvailableThreads and Unknown have no case and return 0.
        /// </summary>
        public int GetChartTypeID(IChartView chart)
        {
            int returnValue = 0;

            switch (chart.currentChartType)
            {
                case IChartView.ChartTypes.DesignChart:
                    returnValue = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.DesignChart.ToString());
                    break;
                case IChartView.ChartTypes.Inventory:
                    returnValue = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Inventory.ToString());
                    break;
                case IChartView.ChartTypes.Favorites:
                    returnValue = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Favorites.ToString());
                    break;
                case IChartView.ChartTypes.Manufacturers:
                    returnValue = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Manufacturers.ToString());
                    break;
                case IChartView.ChartTypes.Brands:
                    returnValue = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Brands.ToString());
                    break;
                case IChartView.ChartTypes.Threads:
                    returnValue = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Threads.ToString());
                    break;
                case IChartView.ChartTypes.ThreadSets:
                    returnValue = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.ThreadSets.ToString());
                    break;
                case IChartView.ChartTypes.ThreadSetThreads:
                    returnValue = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.ThreadSetThreads.ToString());
                    break;
                case IChartView.ChartTypes.Categories:
                    returnValue = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Categories.ToString());
                    break;
                case IChartView.ChartTypes.CategoryItems:
                    returnValue = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.CategoryItems.ToString());
                    break;
                case IChartView.ChartTypes.Columns:
                    returnValue = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Columns.ToString());
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the chart's path unless it is empty or equals the user data directory. In those
        /// cases a design chart gets "", and the other listed types get the user data directory
        /// joined with their configured file name. Types with no case, such as MatchingThread, and
        /// setups without configuration keep the original text.
        /// </summary>
        public string GetChartCurrentFilePath(IChartView chart)
        {
            string returnValue = "";
            if (chart != null)
            {
                returnValue = chart.currentFilePath;

                string userDataDirectory = "";
                if (currentModule != null)
                {
                    userDataDirectory = currentModule.GetUserDataDirectory();
                }

                // A null path matches neither test and is returned as null.
                if (returnValue == "" || returnValue == userDataDirectory)
                {
                    switch (chart.currentChartType)
                    {
                        case IChartView.ChartTypes.DesignChart:
                            returnValue = "";
                            break;
                        case IChartView.ChartTypes.Inventory:
                            if (currentModule != null)
                            {
                                if (currentModule.systemConfig_System != null)
                                {
                                    if (currentModule != null)
                                    {
                                        if (currentModule.moduleConfig_Module != null)
                                        {
                                            // The directory and file name are joined by plain
                                            // concatenation, so any path separator has to come
                                            // from Directory_UserData itself. For example, a
                                            // directory text ending in a separator followed by the
                                            // configured inventory file name gives the full path.
                                            returnValue = currentModule.systemConfig_System.Directory_UserData + currentModule.moduleConfig_Module.File_Inventory;
                                        }
                                    }
                                }
                            }
                            break;
                        case IChartView.ChartTypes.Favorites:
                            if (currentModule != null)
                            {
                                if (currentModule.systemConfig_System != null)
                                {
                                    if (currentModule != null)
                                    {
                                        if (currentModule.moduleConfig_Module != null)
                                        {
                                            returnValue = currentModule.systemConfig_System.Directory_UserData + currentModule.moduleConfig_Module.File_Favorites;
                                        }
                                    }
                                }
                            }
                            break;
                        case IChartView.ChartTypes.Manufacturers:
                            if (currentModule != null)
                            {
                                if (currentModule.systemConfig_System != null)
                                {
                                    if (currentModule != null)
                                    {
                                        if (currentModule.moduleConfig_Module != null)
                                        {
                                            returnValue = currentModule.systemConfig_System.Directory_UserData + currentModule.moduleConfig_Module.File_UserManufacturersData;
                                        }
                                    }
                                }
                            }
                            break;
                        case IChartView.ChartTypes.Brands:
                            if (currentModule != null)
                            {
                                if (currentModule.systemConfig_System != null)
                                {
                                    if (currentModule != null)
                                    {
                                        if (currentModule.moduleConfig_Module != null)
                                        {
                                            returnValue = currentModule.systemConfig_System.Directory_UserData + currentModule.moduleConfig_Module.File_UserBrandsData;
                                        }
                                    }
                                }
                            }
                            break;
                        case IChartView.ChartTypes.Threads:
                            if (currentModule != null)
                            {
                                if (currentModule.systemConfig_System != null)
                                {
                                    if (currentModule != null)
                                    {
                                        if (currentModule.moduleConfig_Module != null)
                                        {
                                            returnValue = currentModule.systemConfig_System.Directory_UserData + currentModule.moduleConfig_Module.File_UserThreadsData;
                                        }
                                    }
                                }
                            }
                            break;
                        case IChartView.ChartTypes.ThreadSets:
                            if (currentModule != null)
                            {
                                if (currentModule.systemConfig_System != null)
                                {
                                    if (currentModule != null)
                                    {
                                        if (currentModule.moduleConfig_Module != null)
                                        {
                                            returnValue = currentModule.systemConfig_System.Directory_UserData + currentModule.moduleConfig_Module.File_UserThreadSetsData;
                                        }
                                    }
                                }
                            }
                            break;
                        case IChartView.ChartTypes.ThreadSetThreads:
                            if (currentModule != null)
                            {
                                if (currentModule.systemConfig_System != null)
                                {
                                    if (currentModule != null)
                                    {
                                        if (currentModule.moduleConfig_Module != null)
                                        {
                                            returnValue = currentModule.systemConfig_System.Directory_UserData + currentModule.moduleConfig_Module.File_UserThreadSetThreadsData;
                                        }
                                    }
                                }
                            }
                            break;
                        case IChartView.ChartTypes.Categories:
                            if (currentModule != null)
                            {
                                if (currentModule.systemConfig_System != null)
                                {
                                    if (currentModule != null)
                                    {
                                        if (currentModule.moduleConfig_Module != null)
                                        {
                                            returnValue = currentModule.systemConfig_System.Directory_UserData + currentModule.moduleConfig_Module.File_UserCategoriesData;
                                        }
                                    }
                                }
                            }
                            break;
                        case IChartView.ChartTypes.CategoryItems:
                            if (currentModule != null)
                            {
                                if (currentModule.systemConfig_System != null)
                                {
                                    if (currentModule != null)
                                    {
                                        if (currentModule.moduleConfig_Module != null)
                                        {
                                            returnValue = currentModule.systemConfig_System.Directory_UserData + currentModule.moduleConfig_Module.File_UserCategoryItemsData;
                                        }
                                    }
                                }
                            }
                            break;
                        case IChartView.ChartTypes.Columns:
                            if (currentModule != null)
                            {
                                if (currentModule.systemConfig_System != null)
                                {
                                    if (currentModule != null)
                                    {
                                        if (currentModule.moduleConfig_Module != null)
                                        {
                                            returnValue = currentModule.systemConfig_System.Directory_UserData + currentModule.moduleConfig_Module.File_UserColumnsData;
                                        }
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            return returnValue;
        }
        #endregion
        #region METHODS - MENU ITEMS
        /// <summary>
        /// Updates File, then Edit, then Tools. Each part decides on its own from currentChartView
        /// and its grid.
        /// </summary>
        public void EnableMenuItems()
        {
            EnableMenuItems_File();
            EnableMenuItems_Edit();
            EnableMenuItems_Tools();
        }

        /// <summary>
        /// Starts from everything enabled. With no current chart, or a chart without a grid, it
        /// turns off all items except Exit. Data refresh stays false on every path, and Save All is
        /// shown only for design, Inventory and Favorites charts.
        /// </summary>
        public void EnableMenuItems_File()
        {
            //Initialize to assume we will set all of the values to true...
            //File Menu
            bool enableNew = true;
            bool enableSave = true;
            bool enableSaveAs = true;
            bool enableClose = true;
            bool enableSaveAll = true;
            bool enableMRU = true;
            bool enableDataRefresh = false;
            bool enableExit = true;
            bool showSaveAll = false;

            //No child exists, then set everything to false...
            if (currentChartView == null)
            {
                enableNew = false;
                enableSave = false;
                enableSaveAs = false;
                enableClose = false;
                enableSaveAll = false;
                enableMRU = false;
                showSaveAll = false;
            }
            else
            {
                //Confirm that we are using an old infopanel that did not use a datagrid & do not worry about infopanel... no dirty checking needed
                if (currentChartView.currentDatagridView == null)
                {
                    //No dirty checking possible, then set only these values to false...
                    enableNew = false;
                    enableSave = false;
                    enableSaveAs = false;
                    enableClose = false;
                    enableSaveAll = false;
                    enableMRU = false;
                    showSaveAll = false;
                }
                else
                {
                    //Confirm both items are not null before checking dirty...
                    if (currentChartView.currentInfoPanelView != null)
                    {
                        //If the chart, datagrid, nor the infopanel are dirty, then disable the Save & SaveAll
                        if ((currentChartView.IsDirty == false) && (currentChartView.currentInfoPanelView.IsDirty == false) && (currentChartView.currentDatagridView.IsDirty == false))
                        {
                            // Save is switched off only when the chart, its info panel and its
                            // grid are all clean. If only the grid is dirty, Save stays on.
                            // Without an info panel, Save keeps its initial true.
                            enableSave = false;
                        }
                        else
                        {
                            enableSave = true;
                        }
                    }

                    // Only these three chart types show the Save All item. All other charts keep
                    // it hidden.
                    if (currentChartView.currentChartType == IChartView.ChartTypes.DesignChart || currentChartView.currentChartType == IChartView.ChartTypes.Inventory || currentChartView.currentChartType == IChartView.ChartTypes.Favorites)
                    {
                        showSaveAll = true;
                    }

                    //Enable refesh on chart
                    currentChartView.currentDatagridView.EnableMenuItems_File(enableSave);
                }
            }

            if (currentModule != null)
            {
                if (currentModule.fileMenuUtility != null)
                {
                    // This module-level call happens even after the grid's own
                    // EnableMenuItems_File, which received the computed Save flag.
                    currentModule.fileMenuUtility.EnableMenuItems(enableNew, enableSave, enableSaveAs, enableClose, enableSaveAll, enableMRU, enableDataRefresh, enableExit, showSaveAll);
                }
            }
        }

        /// <summary>
        /// When the current chart has a grid and findReplaceEligibleOpenCharts is true, the grid
        /// sets the Edit menu itself and the module call here is skipped. Otherwise the flags are
        /// pushed to the module's edit menu utility. Find Next and Sort Rows start false in every
        /// case.
        /// </summary>
        public void EnableMenuItems_Edit()
        {
            //When the datagrid handles the edit menu itself, the menu is not updated here
            bool updateEditMenu = true;

            //Initialize to assume we will set all of the values to true...
            //Edit Menu
            bool enableCutRow = true;
            bool enableCopyRow = true;
            bool enablePasteRow = true;
            bool enableSearch = true;
            bool enableFind = true;
            bool enableFindNext = false;
            bool enableFindPrevious = true;
            bool enableReplace = true;
            bool enableReplaceNext = true;
            bool enableSelectAll = true;
            bool enableSelectRow = true;
            bool enableSelectRows = true;
            bool enableDeleteRow = true;
            bool enableSortRows = false;

            //No child exists, then set everything to false...
            if (currentChartView == null)
            {
                // With no chart, every item goes off. Find Next and Sort Rows were already false.
                enableSelectAll = false;
                enableCutRow = false;
                enableCopyRow = false;
                enablePasteRow = false;
                enableSearch = false;
                enableFind = false;
                enableFindNext = false;
                enableFindPrevious = false;
                enableReplace = false;
                enableReplaceNext = false;
                enableSelectRow = false;
                enableSelectRows = false;
                enableDeleteRow = false;
            }
            else
            {
                //Confirm that we are using an old infopanel that did not use a datagrid & do not worry about infopanel... no dirty checking needed
                if (currentChartView.currentDatagridView == null)
                {
                    //No dirty check possible, then set only these values to false...
                    enablePasteRow = false;
                    // Without a grid, Cut Row, Copy Row, Find, Find Previous and Select All stay
                    // enabled. The others are turned off.
                    enableReplace = false;
                    enableReplaceNext = false;
                    enableSelectRow = false;
                    enableSelectRows = false;
                    enableDeleteRow = false;
                    enableSearch = false;
                }
                else
                {
                    // A grid-backed matching thread, design or Favorites chart only loses Delete
                    // Row and keeps the other defaults.
                    bool canReplace = findReplaceEligibleOpenCharts();
                    if (canReplace == false)
                    {
                        enableDeleteRow = false;
                    }
                    else
                    {
                        // The grid takes over the Edit menu, so the flags computed here are not
                        // pushed.
                        currentChartView.currentDatagridView.EnableMenuItems_Edit();
                        updateEditMenu = false;
                    }
                }
            }

            if (updateEditMenu)
            {
                if (currentModule != null)
                {
                    if (currentModule.editMenuUtility != null)
                    {
                        currentModule.editMenuUtility.EnableMenuItems(enableSelectAll, enableCutRow, enableCopyRow, enablePasteRow, enableSearch, enableFind, enableFindNext, enableFindPrevious, enableReplace, enableReplaceNext, enableSelectRow, enableSelectRows, enableDeleteRow, enableSortRows);
                    }
                }
            }
        }

        /// <summary>
        /// Like the Edit menu, the Tools menu is left to the grid whenever the current chart has
        /// one. Without a chart or a grid, every item, including code generation, is pushed as off.
        /// </summary>
        public void EnableMenuItems_Tools()
        {
            //When the datagrid handles the tools menu itself, the menu is not updated here
            bool updateToolsMenu = true;

            //Initialize to assume we will set all of the values to true...
            //Tools Menu
            bool enableSelectVisibility = true;
            bool enableCustomize = true;
            bool enableFormatColumns = true;
            bool enableFormatRows = true;
            bool enableResetAllColumnWidths = true;
            bool enableResetAllRowHeights = true;
            bool enableConvert = true;
            bool enableSortColumns = true;
            bool enableFilterRows = true;

            //Code
            bool enableGenerateCode = true;

            // The advanced system table items are pushed first, on every call, whether or not a
            // chart is current.
            EnableMenuItems_Tools_SystemTables();

            //No child exists, then set everything to false...
            if (currentChartView == null)
            {
                enableSelectVisibility = false;
                enableCustomize = false;
                enableFormatColumns = false;
                enableFormatRows = false;
                enableResetAllColumnWidths = false;
                enableResetAllRowHeights = false;
                enableConvert = false;
                enableSortColumns = false;
                enableFilterRows = false;

                //Code
                enableGenerateCode = false;
            }
            else
            {
                if (currentChartView.currentDatagridView == null)
                {
                    //No dirty checking, then set only these values to false...
                    enableSelectVisibility = false;
                    enableCustomize = false;
                    enableFormatColumns = false;
                    enableFormatRows = false;
                    enableResetAllColumnWidths = false;
                    enableResetAllRowHeights = false;
                    enableConvert = false;
                    enableSortColumns = false;
                    enableFilterRows = false;

                    //Code
                    enableGenerateCode = false;
                }
                else
                {
                    // The grid sets the Tools menu itself, so the module-level push below is
                    // skipped.
                    currentChartView.currentDatagridView.EnableMenuItems_Tools();
                    updateToolsMenu = false;
                }
            }

            if (updateToolsMenu)
            {
                if (currentModule != null)
                {
                    if (currentModule.toolsMenuUtility != null)
                    {
                        currentModule.toolsMenuUtility.EnableMenuItems(enableSelectVisibility, enableCustomize, enableFormatColumns, enableFormatRows, enableResetAllColumnWidths, enableResetAllRowHeights, enableConvert, enableSortColumns, enableFilterRows, enableGenerateCode);
                    }
                }
            }
        }

        /// <summary>
        /// The advanced system table tools are enabled and shown only in the working mode (the trial's). Every
        /// other mode switches them all off.
        /// </summary>
        public void EnableMenuItems_Tools_SystemTables()
        {
            //The following Tool Menu items should be unvisible if user does NOT have the "System User" Role...
            //Advanced Tools
            bool enableChangeDatabase = false;
            bool enableChangeForeignValue = false;
            bool enableReLinkForeignValues = false;
            bool enableCreateTables = false;
            bool enableFixDuplicateData = false;
            bool enableGenerateCode = false;
            bool showGenerateCode = false;

            // Without a module, nothing is pushed at all. With one, the seven-flag overload of the
            // tools utility receives all-false values in any mode other than Trial.
            if (currentModule != null)
            {
                if (currentModule.currentMode == easyModule.Mode.Trial)
                {
                    enableChangeDatabase = true;
                    enableChangeForeignValue = true;
                    enableReLinkForeignValues = true;
                    enableCreateTables = true;
                    enableFixDuplicateData = true;
                    enableGenerateCode = true;
                    showGenerateCode = true;
                }
                if (currentModule.toolsMenuUtility != null)
                {
                    currentModule.toolsMenuUtility.EnableMenuItems(enableChangeDatabase, enableChangeForeignValue, enableReLinkForeignValues, enableCreateTables, enableFixDuplicateData, enableGenerateCode, showGenerateCode);
                }
            }
        }

        public bool EnableOptionsPanelButtons()
        {
            bool returnValue = false;

            bool enableAddThreadButtons = false;
            bool enableRemoveThreadButton = false;
            if (currentChartView != null)
            {
                // Add-thread buttons are on for design, Inventory, Favorites and ThreadSetThreads
                // charts.
                if (currentChartView.currentChartType == IChartView.ChartTypes.DesignChart || currentChartView.currentChartType == IChartView.ChartTypes.Inventory || currentChartView.currentChartType == IChartView.ChartTypes.Favorites || currentChartView.currentChartType == IChartView.ChartTypes.ThreadSetThreads)
                {
                    enableAddThreadButtons = true;
                }

                // Remove-thread is on only for design and Favorites charts whose grid has a
                // current row. Favorites with no row selected gets add on and remove off.
                if (currentChartView.currentChartType == IChartView.ChartTypes.DesignChart || currentChartView.currentChartType == IChartView.ChartTypes.Favorites)
                {
                    if (currentChartView.currentDatagridView != null)
                    {
                        if (currentChartView.currentDatagridView.CurrentDataRow != null)
                        {
                            enableRemoveThreadButton = true;
                        }
                    }
                }
            }
            else
            {
                enableAddThreadButtons = false;
                enableRemoveThreadButton = false;
            }

            if (availableThreadsPanelView != null)
            {
                if (availableThreadsPanelView.currentInfoPanelView != null)
                {
                    // The flags reach only the options panel's info panel. The method returns
                    // false on every path.
                    availableThreadsPanelView.currentInfoPanelView.enableAddThreadButtons(enableAddThreadButtons, enableRemoveThreadButton);
                }
            }

            return returnValue;
        }

        public bool findReplaceEligibleOpenCharts()
        {
            bool returnValue = false;

            if (currentChartView != null)
            {
                // True for any current chart other than matching thread, design or Favorites. For
                // example, Inventory gives true, Favorites gives false, and no current chart gives
                // false.
                if (currentChartView.currentChartType != IChartView.ChartTypes.MatchingThread && currentChartView.currentChartType != IChartView.ChartTypes.DesignChart && currentChartView.currentChartType != IChartView.ChartTypes.Favorites)
                {
                    // The Replace Next should not be available if we are in Panel clicked and these charts or only open charts
                    //    - Matching Threads
                    //    - Design Sample
                    //    - Favorite Threads

                    //    This means that an Inventory or Threads chart is also open
                    returnValue = true;
                }
            }
            return returnValue;
        }
        #endregion
        #region METHODS - RESET BRAND COMBOBOXES
        /// <summary>
        /// Reloads the brand combo boxes in the info panels of every open Threads, ThreadSets or
        /// Unknown chart. It then reloads the brands table into the options panel's info panel
        /// before rebuilding its combo box. It returns true on every path.
        /// </summary>
        public bool ResetBrandComboBoxes()
        {
            bool returnValue = false;

            if (openedCharts != null)
            {
                foreach (IChartView chart in openedCharts)
                {
                    if (chart != null)
                    {
                        if (chart.currentChartType == IChartView.ChartTypes.Threads || chart.currentChartType == IChartView.ChartTypes.ThreadSets || chart.currentChartType == IChartView.ChartTypes.Unknown)
                        {
                            if (chart.currentInfoPanelView != null)
                            {
                                // Called with true for chart info panels, while the options panel
                                // below calls the parameterless LoadComboBox after its brands
                                // table has been replaced.
                                chart.currentInfoPanelView.LoadComboBox(true);
                            }
                        }
                    }
                }
            }

            Brands brandsFile = new Brands();

            if (availableThreadsPanelView != null)
            {
                if (availableThreadsPanelView.currentInfoPanelView != null)
                {
                    // A fresh load from the brands file replaces the panel's table, so brand edits
                    // reach the options panel combo box.
                    availableThreadsPanelView.currentInfoPanelView.brandsDataTable = brandsFile.Load(true);
                    availableThreadsPanelView.currentInfoPanelView.LoadComboBox();
                }
            }

            brandsFile = null;
            returnValue = true;

            return returnValue;
        }
        #endregion
        #region METHODS - MATCHING THREADS CONVERT OPTION SELECTIONS
        /// <summary>
        /// Sets each matching thread convert option back to its reset value: false for flags, ""
        /// for chart ID lists and 0 for IDs. It then writes the file. A key whose row Find does not
        /// return is skipped. The method returns the result of Save.
        /// </summary>
        private bool resetConvertOptionSelections()
        {
            bool returnValue = false;

            DataRow dataRow;

            //Get Config values...
            ConvertOptionSelections configFile = new ConvertOptionSelections();
            ConvertOptionSelection fieldNames = new ConvertOptionSelection();
            // Load runs before any Find on the same configFile, and the rows Find returns are the
            // ones Save writes back.
            DataTable dataTable = configFile.Load();

            dataRow = configFile.Find(fieldNames.FIELD_ADVANCED);
            if (dataRow != null)
            {
                dataRow[configFile.FIELD_KEYVALUE] = false;
            }
            dataRow = configFile.Find(fieldNames.FIELD_FAVORITECHARTIDS);
            if (dataRow != null)
            {
                dataRow[configFile.FIELD_KEYVALUE] = "";
            }
            dataRow = configFile.Find(fieldNames.FIELD_INCLUDEVARIEGATEDTHREAD);
            if (dataRow != null)
            {
                dataRow[configFile.FIELD_KEYVALUE] = false;
            }
            dataRow = configFile.Find(fieldNames.FIELD_INVENTORYCHARTIDS);
            if (dataRow != null)
            {
                dataRow[configFile.FIELD_KEYVALUE] = "";
            }
            dataRow = configFile.Find(fieldNames.FIELD_MATCHEACHTHREADCOLORFAMILY);
            if (dataRow != null)
            {
                dataRow[configFile.FIELD_KEYVALUE] = false;
            }
            dataRow = configFile.Find(fieldNames.FIELD_SELECT);
            if (dataRow != null)
            {
                dataRow[configFile.FIELD_KEYVALUE] = false;
            }
            dataRow = configFile.Find(fieldNames.FIELD_SHOWONLYINVENTORY);
            if (dataRow != null)
            {
                dataRow[configFile.FIELD_KEYVALUE] = false;
            }
            dataRow = configFile.Find(fieldNames.FIELD_SOURCEFORMATCH);
            if (dataRow != null)
            {
                dataRow[configFile.FIELD_KEYVALUE] = false;
            }
            dataRow = configFile.Find(fieldNames.FIELD_THREADBRANDID);
            if (dataRow != null)
            {
                dataRow[configFile.FIELD_KEYVALUE] = 0;
            }
            dataRow = configFile.Find(fieldNames.FIELD_THREADBRANDSPOOLID);
            if (dataRow != null)
            {
                dataRow[configFile.FIELD_KEYVALUE] = 0;
            }
            dataRow = configFile.Find(fieldNames.FIELD_THREADBRANDTYPEID);
            if (dataRow != null)
            {
                dataRow[configFile.FIELD_KEYVALUE] = 0;
            }
            dataRow = configFile.Find(fieldNames.FIELD_THREADBRANDWEIGHTID);
            if (dataRow != null)
            {
                dataRow[configFile.FIELD_KEYVALUE] = 0;
            }
            dataRow = configFile.Find(fieldNames.FIELD_THREADCOLORFAMILYID);
            if (dataRow != null)
            {
                dataRow[configFile.FIELD_KEYVALUE] = 0;
            }
            dataRow = configFile.Find(fieldNames.FIELD_USEMYFAVORITESFIRST);
            if (dataRow != null)
            {
                dataRow[configFile.FIELD_KEYVALUE] = false;
            }

            // Only this save persists the changes. Without it, the edited rows would stay in
            // memory.
            returnValue = configFile.Save();

            configFile = null;
            dataTable = null;
            return returnValue;
        }
        #endregion
        #region METHODS - MRU MENU
        /// <summary>
        /// Adds a chart's path to the module's MRU list unless it is a matching thread chart, or a
        /// design chart that has no name or lives under the file menu's temp directory. It returns
        /// true in every case.
        /// </summary>
        private bool addToMRU(IChartView.ChartTypes chartType, string fileName)
        {
            bool returnValue = false;
            bool validChart = true;

            //Prevent duplicate chat of the same type from being placed on the MRU menu
            if (chartType == IChartView.ChartTypes.MatchingThread)
            {
                validChart = false;
            }

            // A thread chart that only auto-save has written, to its temp folder, has no name yet either.
            if (chartType == IChartView.ChartTypes.DesignChart && (fileName == ""
                || (currentModule != null && currentModule.fileMenuUtility != null && fileName.StartsWith(currentModule.fileMenuUtility.tempDirectory))))
            {
                // A design chart whose fileName is "" or starts with the temp directory path never
                // reaches the MRU list.
                validChart = false;
            }

            if (validChart)
            {
                //Save the MRU items
                if (currentModule != null)
                {
                    if (currentChartView != null)
                    {
                        // The type ID recorded is taken from currentChartView, while the path is
                        // the one passed in.
                        currentModule.addMRUMenuItem(fileName, currentChartView.currentChartTypeID);
                    }
                }
            }

            returnValue = true;

            return returnValue;
        }
        #endregion
        #region METHODS - WINDOW SETTINGS - Location, Size & Window State
        /// <summary>
        /// Maps "normal", "minimized" and "maximized" in any letter case. Null, empty or any other
        /// text gives Normal.
        /// </summary>
        private FormWindowState GetWindowState(string windowStateText)
        {
            FormWindowState windowState = FormWindowState.Normal;

            if (!String.IsNullOrEmpty(windowStateText))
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

        public string GetConvertOptionSelectionsValue(string keyName)
        {
            string returnValue = "";

            ConvertOptionSelections configFile = new ConvertOptionSelections();
            // Uppercased before lookup, so "maxmatches" and "MaxMatches" find the same row. A
            // missing row gives "".
            keyName = keyName.ToUpper();
            DataRow dataRow = configFile.Find(keyName);
            if (dataRow != null)
            {
                returnValue = dataRow[configFile.FIELD_KEYVALUE].ToString();
            }

            configFile = null;
            return returnValue;
        }

        /// <summary>
        /// Passes the text to the system user handler and returns its answer unchanged.
        /// </summary>
        public bool ConvertStringToBoolean(string booleanText)
        {
            easyThreadsSystemUserDAO_Handler configFileHandler = new easyThreadsSystemUserDAO_Handler();
            bool returnValue = configFileHandler.ConvertStringToBoolean(booleanText);
            configFileHandler = null;
            return returnValue;
        }

        /// <summary>
        /// Returns true for anything Convert.ToInt32 or Convert.ToDecimal accepts under the current
        /// culture. For example, "42" and "12.5" give true, and "abc" gives false. A null string
        /// counts as a number, because Convert.ToInt32 turns a null string into 0.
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
                // Only reached when the integer parse threw, so decimal text such as "12.5" is
                // accepted here.
                try
                {
                    decimal number = Convert.ToDecimal(numberText);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Set the Window width, height, X (location left) & Y (location top)
        /// </summary>
        public virtual void setWindow(Point location, Size size, FormWindowState windowState)
        {
            // Turns the values into plain "X,Y" and "Width,Height" texts, without brace markers,
            // and hands them to the string overload, which does all the work.
            string locationText = location.X.ToString() + "," + location.Y.ToString();
            string sizeText = size.Width.ToString() + "," + size.Height.ToString();
            string windowStateText = windowState.ToString();

            setWindow(locationText, sizeText, windowStateText);
        }

        /// <summary>
        /// Set the Window width, height, X (location left) & Y (location top)
        /// </summary>
        public virtual void setWindow(string location, string size, string windowState)
        {
            //Set the window width, height & location
            if (string.IsNullOrEmpty(windowState) == false)
            {
                // Empty or null state text makes the whole call a no-op, including location and
                // size.
                if (currentChartView != null)
                {
                    currentChartView.WindowState = GetWindowState(windowState);

                    // Location and size are applied only when the resulting state is Normal. For
                    // Maximized or Minimized, the stored placement is left as it was.
                    if (currentChartView.WindowState == FormWindowState.Normal)
                    {
                        //Set Location
                        setWindow_Location(location);

                        //Set Size
                        setWindow_Size(size);
                    }
                }
            }
        }

        /// <summary>
        /// Accepts both "{X=10,Y=20}" and the plain "10,20". The first part loses "{X=", the second
        /// loses "Y=" and "}", and any part that is not a number becomes 0. For example,
        /// "{X=10,Y=20}" splits into "{X=10" and "Y=20}", which gives (10, 20).
        /// </summary>
        private void setWindow_Location(string location)
        {
            if (currentChartView != null)
            {
                string splitBy = ",";
                char[] splitDelimiter = splitBy.ToCharArray();
                if (String.IsNullOrEmpty(location) == false)
                {
                    string[] locationArray = location.Split(splitDelimiter);
                    int left = 0;
                    if (locationArray.Length > 0)
                    {
                        string leftText = locationArray[0].Replace("{X=", "");
                        if (isNumber(leftText))
                        {
                            left = Convert.ToInt32(leftText);
                        }
                    }

                    int top = 0;
                    if (locationArray.Length > 1)
                    {
                        // A missing second part leaves top at 0, so "35" alone places the chart at
                        // (35, 0).
                        string topText = locationArray[1].Replace("Y=", "").Replace("}", "");
                        if (isNumber(topText))
                        {
                            top = Convert.ToInt32(topText);
                        }
                    }

                    // The location is assigned only when it differs, which avoids a needless move.
                    if (currentChartView.Location != new Point(left, top))
                    {
                        currentChartView.Location = new Point(left, top);
                    }
                }
            }
        }

        /// <summary>
        /// Reads only the marked forms. The first part must contain "{Width=" or "{X=", and the
        /// second "Height=" or "Y=". For example, "{Width=800, Height=600}" splits into
        /// "{Width=800" and " Height=600}", giving 800 and " 600", which Convert.ToInt32 reads as
        /// 600 because surrounding spaces are allowed. A width or height of 0, including one left
        /// unparsed, leaves the size untouched.
        /// </summary>
        private void setWindow_Size(string size)
        {
            if (currentChartView != null)
            {
                string splitBy = ",";
                char[] splitDelimiter = splitBy.ToCharArray();
                if (String.IsNullOrEmpty(size) == false)
                {
                    int width = 0;
                    int height = 0;

                    string[] sizeArray = size.Split(splitDelimiter);
                    if (sizeArray.Length > 0)
                    {
                        string widthText = "";
                        if (sizeArray[0].Contains("{Width="))
                        {
                            widthText = sizeArray[0].Replace("{Width=", "");
                        }
                        else if (sizeArray[0].Contains("{X="))
                        {
                            widthText = sizeArray[0].Replace("{X=", "");
                        }
                        if (string.IsNullOrEmpty(widthText) == false)
                        {
                            if (isNumber(widthText))
                            {
                                width = Convert.ToInt32(widthText);
                            }
                        }
                    }
                    if (sizeArray.Length > 1)
                    {
                        string heightText = "";
                        if (sizeArray[1].Contains("Height="))
                        {
                            heightText = sizeArray[1].Replace("Height=", "").Replace("}", "");
                        }
                        else if (sizeArray[1].Contains("Y="))
                        {
                            heightText = sizeArray[1].Replace("Y=", "").Replace("}", "");
                        }

                        if (string.IsNullOrEmpty(heightText) == false)
                        {
                            if (isNumber(heightText))
                            {
                                height = Convert.ToInt32(heightText);
                            }
                        }
                    }

                    // Both numbers must be non-zero, so a half-parsed size text never shrinks the
                    // form to zero width or height.
                    if (width != 0 && height != 0)
                    {
                        if (currentChartView.Size != new Size(width, height))
                        {
                            currentChartView.Size = new Size(width, height);
                        }
                    }
                }
            }
        }
        #endregion
        #region METHODS - UPDATE IN OPENED CHARTS
        /// <summary>
        /// Copies an inventory add or remove into every open chart except Inventory charts,
        /// wherever a chart's grid DataSet holds the inventory table with a thread ID column.
        /// Adding inserts one row only when no row for that thread exists. Removing deletes every
        /// row for it. The method returns true on every path.
        /// </summary>
        public bool UpdateInventoryInOpenCharts(DataRow dataRow, bool addToInventory)
        {
            bool returnValue = false;

            // Zero when the row is null or has neither ID column.
            int threadID = GetThreadID(dataRow);

            InventoryThreads inventoryFile = new InventoryThreads();
            Threads threadFiles = new Threads();

            if (openedCharts != null)
            {
                foreach (IChartView chart in openedCharts)
                {
                    if (chart != null)
                    {

                        if (chart.currentChartType != IChartView.ChartTypes.Inventory)
                        {
                            if (chart.currentDatagridView != null)
                            {
                                if (chart.currentDatagridView.dataTable != null)
                                {
                                    if (chart.currentDatagridView.dataTable.DataSet != null)
                                    {
                                        if (chart.currentDatagridView.dataTable.DataSet.Tables != null)
                                        {
                                            if (chart.currentDatagridView.dataTable.DataSet.Tables[inventoryFile.TABLE_NAME] != null)
                                            {
                                                if (dataRow != null)
                                                {
                                                    DataRow[] dataRows = null;

                                                    //Find matching data rows where they exist...
                                                    if (chart.currentDatagridView.dataTable.DataSet.Tables[inventoryFile.TABLE_NAME].Columns.Contains(inventoryFile.FIELD_INVENTORYTHREADTHREADID))
                                                    {
                                                        // The filter converts the column to Int32 before
                                                        // comparing, so IDs stored as text still match. For
                                                        // example, a thread ID of 42 gives "Convert(<thread
                                                        // id column>, System.Int32) = 42".
                                                        dataRows = chart.currentDatagridView.dataTable.DataSet.Tables[inventoryFile.TABLE_NAME].Select("Convert(" + inventoryFile.FIELD_INVENTORYTHREADTHREADID + ", System.Int32) = " + threadID);

                                                        //The user adds a row to the inventory list...
                                                        if (addToInventory)
                                                        {
                                                            //Check to see if a data row does not exist in the InventoryThread table and add it where it doesn't exist...
                                                            //NOTE: The user may add more copies of the thread, so we don't check to see if that thread already exist in the infopanel
                                                            if (dataRows.Length == 0)
                                                            {
                                                                // The new row gets its values from whichever shape
                                                                // the source row has. A source with neither ID
                                                                // column adds a row holding only the table's
                                                                // defaults.
                                                                DataRow newDataRow = chart.currentDatagridView.dataTable.DataSet.Tables[inventoryFile.TABLE_NAME].NewRow();

                                                                //IMPORTANT: This code does not work for matching threads because they are populated in a separate table and passed to the table here as long lists of values
                                                                if (dataRow.Table.Columns.Contains(inventoryFile.FIELD_INVENTORYTHREADTHREADID))
                                                                {
                                                                    // An inventory-shaped source has all eight fields
                                                                    // copied across. A thread-shaped source instead gets
                                                                    // a fresh ID from GetNextID, its thread and brand,
                                                                    // amount "1", and empty location and notes.
                                                                    newDataRow[inventoryFile.FIELD_INVENTORYTHREADID] = dataRow[inventoryFile.FIELD_INVENTORYTHREADID];
                                                                    newDataRow[inventoryFile.FIELD_INVENTORYTHREADROWNUMBER] = dataRow[inventoryFile.FIELD_INVENTORYTHREADROWNUMBER];
                                                                    newDataRow[inventoryFile.FIELD_INVENTORYTHREADINVENTORYID] = dataRow[inventoryFile.FIELD_INVENTORYTHREADINVENTORYID];
                                                                    newDataRow[inventoryFile.FIELD_INVENTORYTHREADTHREADID] = dataRow[inventoryFile.FIELD_INVENTORYTHREADTHREADID];
                                                                    newDataRow[inventoryFile.FIELD_INVENTORYTHREADBRANDID] = dataRow[inventoryFile.FIELD_INVENTORYTHREADBRANDID];
                                                                    newDataRow[inventoryFile.FIELD_INVENTORYTHREADAMOUNT] = dataRow[inventoryFile.FIELD_INVENTORYTHREADAMOUNT];
                                                                    newDataRow[inventoryFile.FIELD_INVENTORYTHREADLOCATION] = dataRow[inventoryFile.FIELD_INVENTORYTHREADLOCATION];
                                                                    newDataRow[inventoryFile.FIELD_INVENTORYTHREADNOTES] = dataRow[inventoryFile.FIELD_INVENTORYTHREADNOTES];
                                                                }
                                                                else if (dataRow.Table.Columns.Contains(threadFiles.FIELD_THREADID))
                                                                {
                                                                    //Should never run unless copied from a new design chart
                                                                    newDataRow[inventoryFile.FIELD_INVENTORYTHREADID] = inventoryFile.GetNextID();
                                                                    newDataRow[inventoryFile.FIELD_INVENTORYTHREADINVENTORYID] = 48;
                                                                    newDataRow[inventoryFile.FIELD_INVENTORYTHREADTHREADID] = dataRow[threadFiles.FIELD_THREADID];
                                                                    newDataRow[inventoryFile.FIELD_INVENTORYTHREADBRANDID] = dataRow[threadFiles.FIELD_THREADBRANDID];
                                                                    newDataRow[inventoryFile.FIELD_INVENTORYTHREADAMOUNT] = "1";
                                                                    newDataRow[inventoryFile.FIELD_INVENTORYTHREADLOCATION] = "";
                                                                    newDataRow[inventoryFile.FIELD_INVENTORYTHREADNOTES] = "";
                                                                }

                                                                chart.currentDatagridView.dataTable.DataSet.Tables[inventoryFile.TABLE_NAME].Rows.Add(newDataRow);
                                                            }
                                                        }
                                                        else //The user removes a row from the inventory list...  Remove the data row from the InventoryThread table if it exists...
                                                        {
                                                            // Every matching row is removed, so duplicates for
                                                            // the same thread go too.
                                                            foreach (DataRow tempDataRow in dataRows)
                                                            {
                                                                chart.currentDatagridView.dataTable.DataSet.Tables[inventoryFile.TABLE_NAME].Rows.Remove(tempDataRow);
                                                            }
                                                        }

                                                        // Repaints the grid after both adding and removing,
                                                        // even when no row changed.
                                                        chart.currentDatagridView.Refresh();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            inventoryFile = null;
            threadFiles = null;

            returnValue = true;

            return returnValue;
        }
        #endregion
        #region METHODS - UPDATE IN AVAILABLE THREADS
        /// <summary>
        /// Works like UpdateInventoryInOpenCharts for the options panel grid, except that adding a
        /// thread already present increments the amount of the panel's row of that thread. Always
        /// returns true.
        /// </summary>
        public bool UpdateInventoryInAvailableThreads(DataRow dataRow, bool addToInventory)
        {
            bool returnValue = false;

            // Computed once and used as the filter value. A row with no ID column yields 0, which
            // matches only rows stored with thread ID 0.
            int threadID = GetThreadID(dataRow);

            InventoryThreads inventoryFile = new InventoryThreads();
            Threads threadFiles = new Threads();

            if (availableThreadsPanelView != null)
            {
                if (availableThreadsPanelView.currentDatagridView != null)
                {
                    if (availableThreadsPanelView.currentDatagridView.dataTable != null)
                    {
                        if (availableThreadsPanelView.currentDatagridView.dataTable.DataSet != null)
                        {
                            if (availableThreadsPanelView.currentDatagridView.dataTable.DataSet.Tables != null)
                            {
                                if (availableThreadsPanelView.currentDatagridView.dataTable.DataSet.Tables[inventoryFile.TABLE_NAME] != null)
                                {
                                    if (dataRow != null)
                                    {
                                        DataRow[] dataRows = null;

                                        //Find matching data rows where they exist...
                                        if (availableThreadsPanelView.currentDatagridView.dataTable.DataSet.Tables[inventoryFile.TABLE_NAME].Columns.Contains(inventoryFile.FIELD_INVENTORYTHREADTHREADID))
                                        {
                                            // Uses the same Int32-converting filter as
                                            // UpdateInventoryInOpenCharts.
                                            dataRows = availableThreadsPanelView.currentDatagridView.dataTable.DataSet.Tables[inventoryFile.TABLE_NAME].Select("Convert(" + inventoryFile.FIELD_INVENTORYTHREADTHREADID + ", System.Int32) = " + threadID);

                                            //The user adds a row to the inventory list...
                                            if (addToInventory)
                                            {
                                                //Check to see if a data row does not exist in the InventoryThread table and add it where it doesn't exist...
                                                //NOTE: The user may add more copies of the thread, so we don't check to see if that thread already exist in the infopanel
                                                if (dataRows.Length == 0)
                                                {
                                                    //Add the data row to the availablethread options infopanel chart's InventoryThread  information...
                                                    DataRow newDataRow = availableThreadsPanelView.currentDatagridView.dataTable.DataSet.Tables[inventoryFile.TABLE_NAME].NewRow();
                                                    //IMPORTANT: This code does not work for matching threads because they are populated in a separate table and passed to the table here as long lists of values
                                                    if (dataRow.Table.Columns.Contains(inventoryFile.FIELD_INVENTORYTHREADTHREADID))
                                                    {
                                                        newDataRow[inventoryFile.FIELD_INVENTORYTHREADID] = dataRow[inventoryFile.FIELD_INVENTORYTHREADID];
                                                        newDataRow[inventoryFile.FIELD_INVENTORYTHREADROWNUMBER] = dataRow[inventoryFile.FIELD_INVENTORYTHREADROWNUMBER];
                                                        newDataRow[inventoryFile.FIELD_INVENTORYTHREADINVENTORYID] = dataRow[inventoryFile.FIELD_INVENTORYTHREADINVENTORYID];
                                                        newDataRow[inventoryFile.FIELD_INVENTORYTHREADTHREADID] = dataRow[inventoryFile.FIELD_INVENTORYTHREADTHREADID];
                                                        newDataRow[inventoryFile.FIELD_INVENTORYTHREADBRANDID] = dataRow[inventoryFile.FIELD_INVENTORYTHREADBRANDID];
                                                        newDataRow[inventoryFile.FIELD_INVENTORYTHREADAMOUNT] = dataRow[inventoryFile.FIELD_INVENTORYTHREADAMOUNT];
                                                        newDataRow[inventoryFile.FIELD_INVENTORYTHREADLOCATION] = dataRow[inventoryFile.FIELD_INVENTORYTHREADLOCATION];
                                                        newDataRow[inventoryFile.FIELD_INVENTORYTHREADNOTES] = dataRow[inventoryFile.FIELD_INVENTORYTHREADNOTES];
                                                    }
                                                    else if (dataRow.Table.Columns.Contains(threadFiles.FIELD_THREADID))
                                                    {
                                                        //Should never run unless copied from a new design chart
                                                        newDataRow[inventoryFile.FIELD_INVENTORYTHREADID] = inventoryFile.GetNextID();
                                                        newDataRow[inventoryFile.FIELD_INVENTORYTHREADINVENTORYID] = 48;//7 is Design Chart, Make 48 Options infopanel inventory id...
                                                        newDataRow[inventoryFile.FIELD_INVENTORYTHREADTHREADID] = dataRow[threadFiles.FIELD_THREADID];
                                                        newDataRow[inventoryFile.FIELD_INVENTORYTHREADBRANDID] = dataRow[threadFiles.FIELD_THREADBRANDID];
                                                        newDataRow[inventoryFile.FIELD_INVENTORYTHREADAMOUNT] = "1";
                                                        newDataRow[inventoryFile.FIELD_INVENTORYTHREADLOCATION] = "";
                                                        newDataRow[inventoryFile.FIELD_INVENTORYTHREADNOTES] = "";
                                                    }
                                                    // Reached only when the thread had no row yet. An
                                                    // existing row takes the increment branch instead.
                                                    availableThreadsPanelView.currentDatagridView.dataTable.DataSet.Tables[inventoryFile.TABLE_NAME].Rows.Add(newDataRow);
                                                }
                                                else //Find the data row in the InventoryThread file that matches the Thread ID and increase its amount...
                                                {
                                                    // Empty or non-numeric amounts count as 0. So "3"
                                                    // becomes 4, while "" becomes 1.
                                                    int amount = 0;
                                                    if (dataRow != null)
                                                    {
                                                        if (dataRows[0][inventoryFile.FIELD_INVENTORYTHREADAMOUNT].ToString() != "")
                                                        {
                                                            string tempText = dataRows[0][inventoryFile.FIELD_INVENTORYTHREADAMOUNT].ToString();
                                                            if (isNumber(tempText))
                                                            {
                                                                amount = Convert.ToInt32(tempText);
                                                            }
                                                        }
                                                        // Only the first matching row is incremented, even
                                                        // when several rows share the thread ID.
                                                        dataRows[0][inventoryFile.FIELD_INVENTORYTHREADAMOUNT] = amount + 1;
                                                    }
                                                }
                                            }
                                            else //The user removes a row from the inventory list...  Remove the data row from the Availablethreads Options infopanel chart's InventoryThread table if it exists...
                                            {
                                                // Removal clears every row for the thread, whatever
                                                // its amount.
                                                foreach (DataRow tempDataRow in dataRows)
                                                {
                                                    availableThreadsPanelView.currentDatagridView.dataTable.DataSet.Tables[inventoryFile.TABLE_NAME].Rows.Remove(tempDataRow);
                                                }
                                            }
                                            // Runs after add, increment or remove, so the panel
                                            // grid shows the new amounts straight away.
                                            availableThreadsPanelView.currentDatagridView.Refresh();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            inventoryFile = null;
            threadFiles = null;

            returnValue = true;

            return returnValue;
        }

        /// <summary>
        /// Prefers the inventory thread ID column and falls back to the plain thread ID column. A
        /// null row, or a row with neither column, gives 0.
        /// </summary>
        private int GetThreadID(DataRow dataRow)
        {
            int returnValue = 0;
            if (dataRow != null)
            {
                InventoryThreads inventoryFile = new InventoryThreads();
                Threads threadFiles = new Threads();

                // The value goes through ToString and Convert.ToInt32, so IDs held as text or as
                // numbers both convert.
                if (dataRow.Table.Columns.Contains(inventoryFile.FIELD_INVENTORYTHREADTHREADID))
                {
                    returnValue = Convert.ToInt32(dataRow[inventoryFile.FIELD_INVENTORYTHREADTHREADID].ToString());
                }
                else if (dataRow.Table.Columns.Contains(threadFiles.FIELD_THREADID))
                {
                    returnValue = Convert.ToInt32(dataRow[threadFiles.FIELD_THREADID].ToString());
                }
                inventoryFile = null;
                threadFiles = null;
            }
            return returnValue;
        }
        #endregion
        #region METHODS - INVENTORY CHART
        /// <summary>
        /// Sets the thread foreign-key values on every open Inventory chart's table that has not
        /// had them yet. It can safely run after every design chart load.
        /// </summary>
        private void resetInventoryChart()
        {
            //Make sure our the foreign key values are reset on the inventory chart, which may run multiple times
            foreach (IChartView chart in openedCharts)
            {
                if (chart != null)
                {
                    if (chart.currentChartType == IChartView.ChartTypes.Inventory)
                    {
                        if (chart.currentDatagridView != null)
                        {
                            if (chart.currentDatagridView.dataTable != null)
                            {
                                // An empty Expression on the column at this fixed position is the
                                // sign that the foreign values have not been set. After setting
                                // them, later calls skip the table.
                                if (chart.currentDatagridView.dataTable.Columns[5].Expression == "")//if NOT already initialized...
                                {
                                    ForeignThreadValuesManager foreignThreadValuesManager = new ForeignThreadValuesManager();
                                    InventoryThreads inventoryFile = new InventoryThreads();
                                    // The returned table replaces the grid's own table.
                                    chart.currentDatagridView.dataTable = foreignThreadValuesManager.SetThreadForeignValues(chart.currentDatagridView.dataTable, inventoryFile.FIELD_INVENTORYTHREADBRANDID, inventoryFile.FIELD_INVENTORYTHREADTHREADID, false);
                                    foreignThreadValuesManager = null;
                                    inventoryFile = null;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region METHODS - WINDOWSTATE
        /// <summary>
        /// Starts from the preferred default state and takes the current chart's state instead,
        /// unless a matching thread chart is being opened or no chart is current.
        /// </summary>
        private FormWindowState getWindowState(IChartView.ChartTypes chartType)
        {
            FormWindowState returnValue = getDefaultWindowState();
            if (chartType != IChartView.ChartTypes.MatchingThread)
            {
                if (currentChartView != null)
                {
                    //Get the chart from the previously opened charts
                    returnValue = currentChartView.WindowState;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Parses the saved preference text. With no module or preference, or with unknown text, it
        /// gives Normal.
        /// </summary>
        private FormWindowState getDefaultWindowState()
        {
            FormWindowState returnValue = FormWindowState.Normal;
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    returnValue = GetWindowState(currentModule.modulePreference.NewChart_Window_WindowState);
                }
            }
            return returnValue;
        }
        #endregion
        #region METHODS - WINDOW
        /// <summary>
        /// For ordinary charts, a maximized form is restored and then set to the requested state.
        /// Any other form gets its location, size and state through setWindow, and then the chart's
        /// resize and move handlers are invoked directly with placeholder arguments. A matching
        /// thread chart is forced to Normal and brought to the front. The method returns true on
        /// every path.
        /// </summary>
        private bool setCurrentWindowState(IChartView.ChartTypes chartType, string fileName, string location, string size, FormWindowState windowState, string windowStateText)
        {
            bool returnValue = false;

            if (chartType != IChartView.ChartTypes.MatchingThread)
            {
                if (currentChartView != null)
                {
                    //Load the specified location, size & windowState
                    if (currentChartView.WindowState == FormWindowState.Maximized)
                    {
                        // In this branch the location and size texts are not used. Only the state
                        // changes.
                        currentChartView.WindowState = FormWindowState.Normal;
                        currentChartView.WindowState = windowState;
                    }
                    else
                    {
                        setWindow(location, size, windowStateText);
                    }

                    // Calls the handlers directly, so the chart's layout code runs even when the
                    // placement did not change and no Resize or Move event fired.
                    currentChartView.Form_Resize(new Object(), new EventArgs());
                    currentChartView.Form_Move(new Object(), new EventArgs());
                }
            }
            else
            {
                if (currentChartView != null)
                {
                    if (currentChartView.currentChartType == IChartView.ChartTypes.MatchingThread)
                    {
                        currentChartView.WindowState = FormWindowState.Normal;
                    }

                    currentChartView.BringToFront();
                }
            }

            returnValue = true;

            return returnValue;
        }

        /// <summary>
        /// Ordinary charts become MDI children only when the host is an MDI container. Matching
        /// thread charts stay separate windows owned by the host. The method returns true on every
        /// path.
        /// </summary>
        private bool setMdiParent(IChartView.ChartTypes chartType)
        {
            bool returnValue = false;

            if (chartType != IChartView.ChartTypes.MatchingThread)
            {
                if (mdiParent.IsMdiContainer)
                {
                    //Set the owner, otherwise focus will not remain on the chart when users attempt to use the charts menu items.
                    currentChartView.MdiParent = mdiParent;
                }
            }
            else
            {
                currentChartView.Owner = mdiParent;
            }

            returnValue = true;

            return returnValue;
        }
        #endregion
        #region METHODS - LOAD AND INITIALIZE CHART
        /// <summary>
        /// Design charts go through loadDesignChart. Other charts receive the toolbar panel and the
        /// slot number initializeChart has just assigned, then load with the requested placement.
        /// The method returns the chart's own load result.
        /// </summary>
        private bool loadChart(IChartView.ChartTypes chartType, string fileName, string location, string size, string windowState)
        {
            bool returnValue = false;
            if (chartType == IChartView.ChartTypes.DesignChart)
            {
                returnValue = loadDesignChart(fileName, location, size, windowState);
            }
            else
            {
                currentChartView.parentToolBarPanel = parentToolBarPanel;
                returnValue = currentChartView.LoadChart(nextOpenedChartIndex, fileName, location, size, windowState);
            }

            return returnValue;
        }

        /// <summary>
        /// Advances the design chart count, loads the current chart with both its slot number and
        /// its design number, puts currentChartView back to the reference held before the load, and
        /// then sets up inventory foreign values. It returns false when no chart is current.
        /// </summary>
        private bool loadDesignChart(string fileName, string location, string size, string windowState)
        {
            bool returnValue = false;

            //Increment the number of design charts...
            GetNextDesignChartIndex();

            //Save the current chart...
            IChartView tempCurrentChart = currentChartView;

            if (currentChartView != null)
            {
                currentChartView.parentToolBarPanel = parentToolBarPanel;
                // The design overload takes both the slot number and the design chart number.
                returnValue = currentChartView.LoadChart(nextOpenedChartIndex, nextDesignChartIndex, fileName, location, size, windowState);
            }

            //Reset the current chart back to the last inventory chart...
            currentChartView = tempCurrentChart;
            // Runs after every design chart load, and the Expression check inside keeps each
            // Inventory table from being set up twice.
            resetInventoryChart();

            return returnValue;
        }

        /// <summary>
        /// Registers the view GetCurrentChart just built. It hides the view, attaches it to the
        /// host, advances the counter and stores it in the new slot. For example, with 100 slots
        /// and the counter moving from 99 to 100, the array grows to 200 slots and the chart lands
        /// in slot 100.
        /// </summary>
        private bool initializeChart(IChartView.ChartTypes chartType)
        {
            bool returnValue = true;

            // At this point currentChartView is the new, unloaded view. So it is the new chart
            // that is hidden until SwitchToChart shows it.
            if (currentChartView != null)
            {
                //Hide the currently visible form, then show the chart that needs to be loaded
                currentChartView.Visible = false;
            }

            //Set the mdiparent VS setting the owner VS not mdichild form, etc.
            returnValue = setMdiParent(chartType);

            //Instantiate a new current chart view
            GetNextOpenedChartIndex();

            //Add the current chart to the gloabl array of openedcharts...
            if (openedCharts != null)
            {
                // Closed charts' slots are not handed out again, so the array grows when the
                // counter reaches its end.
                if (nextOpenedChartIndex >= openedCharts.Length)
                {
                    Array.Resize(ref openedCharts, openedCharts.Length * 2);
                }
                // After the resize this always holds, because doubling leaves room for an index
                // one past the old end.
                if (nextOpenedChartIndex < openedCharts.Length)
                {
                    openedCharts[nextOpenedChartIndex] = currentChartView;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Adds the current chart to the module's opened-charts records, with its type ID, resolved
        /// path, placement and session ID, and saves them. It returns false only when there is no
        /// chart or the chart has no module.
        /// </summary>
        private bool addToOpenedCharts(string location, string size, string windowState)
        {
            bool returnValue = false;

            //ADD THIS CHART VIEW TO THE USER'S OPENEDCHARTS FILE...
            OpenedCharts openedChartsFile = new OpenedCharts();

            if (currentChartView != null)
            {
                if (currentChartView.currentModule != null)
                {
                    // Loads the existing records for the module before adding, so Save writes the
                    // old entries together with the new one.
                    openedChartsFile.LoadByModule(currentChartView.currentModule.currentModuleID);
                    // Resolves empty or default paths into concrete data file paths, so a reopened
                    // chart finds its data file.
                    string currentFilePath = GetChartCurrentFilePath(currentChartView);
                    if (currentModule != null)
                    {
                        // Skipped when the manager has no module, but the save below still runs.
                        openedChartsFile.Add(currentChartView.currentModule.currentModuleID, currentChartView.currentChartTypeID, currentFilePath, location, size, windowState, currentModule.currentSessionID);
                    }
                    openedChartsFile.Save();
                    openedChartsFile = null;
                    returnValue = true;
                }
            }
            return returnValue;
        }
        #endregion
        #region METHODS - EVENTS
        /// <summary>
        /// Sets the host's cursor and pushes the text to the status bar. OpenChart calls this at
        /// the start and again at the end with the default cursor and an empty text.
        /// </summary>
        private void setCursor(Cursor cursor, string text)
        {
            if (mdiParent != null)
            {
                mdiParent.Cursor = cursor;
            }
            updateCurrentProcessPanel(text);
        }

        /// <summary>
        /// Control.Refresh repaints the host at once, so the text shows before the long work that
        /// follows.
        /// </summary>
        private void updateCurrentProcessPanel(string text)
        {
            if (suiteStatusBar != null)
            {
                suiteStatusBar.UpdateCurrentProcessPanel(text);
            }

            if (mdiParent != null)
            {
                mdiParent.Refresh();
            }
        }

        /// <summary>
        /// Lets the module refresh its own menus. This is separate from the File, Edit and Tools
        /// updates of the public EnableMenuItems.
        /// </summary>
        private void enableMenuItems()
        {
            if (currentModule != null)
            {
                currentModule.EnableMenuItems();
            }
        }
        #endregion
        #region METHODS - SWITCH TO EXISTING CHART
        /// <summary>
        /// Design charts never take this path, so each open request for them builds a new chart.
        /// For other types it switches to the open chart of that type and returns true only if that
        /// slot is still filled afterwards.
        /// </summary>
        private bool switchToExistingChart(IChartView.ChartTypes chartType)
        {
            bool returnValue = false;

            //Do not allow duplicate chart if the chart type is a design chart
            if (chartType != IChartView.ChartTypes.DesignChart)
            {
                //Check to see if a chart of the same type already exists in the global IChartView[]...
                if (isExistingOpenChart(chartType))
                {
                    //If an existing chart exists, then set it as the current chart, sets the nextChartIndex & currentChart variables...
                    int index = GetChartIndex(chartType);
                    // Uses the chart's currentChartIndex as the slot to switch to.
                    SwitchToChart(index);
                    // SwitchToChart empties the slot of a disposed form. In that case the method
                    // returns false and OpenChart goes on to build a new chart.
                    if (openedCharts[index] != null)
                    {
                        returnValue = true;
                    }
                }
            }

            return returnValue;
        }
        #endregion
        #region METHODS - SWITCH TO CHART
        /// <summary>
        /// Commits or rolls back a newly registered chart. On success it shows it, records it in
        /// the MRU list and adds it to the opened-charts file. On failure it empties the reserved
        /// slot, falls back to an earlier chart and steps the counter back, so the next chart
        /// reuses that slot number.
        /// </summary>
        private bool switchToChart(IChartView.ChartTypes chartType, string fileName, string location, string size, string windowState, bool previousMethodSuccess)
        {
            bool returnValue = false;

            //If the chart was not successfully initialized, then use the previous chart...
            if (previousMethodSuccess == false || currentChartView == null)
            {
                // Empties the slot initializeChart reserved, as long as the counter is inside the
                // array.
                if (nextOpenedChartIndex < openedCharts.Length) { openedCharts[nextOpenedChartIndex] = null; }
                currentChartView = null;
                // Makes the nearest lower filled slot current. For example, with the counter at 3
                // and slot 2 filled, slot 2 becomes current.
                setPreviousChart(nextOpenedChartIndex);
                // Stepping back lets the next registration reuse the freed slot number instead of
                // skipping it.
                nextOpenedChartIndex--;
                // Acts on the slot just below the failed one. If that slot is empty, SwitchToChart
                // does nothing.
                SwitchToChart(nextOpenedChartIndex);
                // Applies the requested placement to whichever chart is now current.
                setWindow(location, size, windowState);
                returnValue = false;
            }
            else
            {
                //Set the current index as the new chart...
                SwitchToChart(nextOpenedChartIndex);

                //Because the IChartView object may be new, ADD THIS CHART TO THE MRU...
                returnValue = addToMRU(chartType, fileName);

                //Because the IChartView object may be new, ADD THIS CHART TO THE OPENEDCHARTS FILE... 
                returnValue = addToOpenedCharts(location, size, windowState);
            }

            // On success, the opened-charts record result decides the outcome. On failure, the
            // result is false.
            return returnValue;
        }
        #endregion
        #region METHODS - DISPLAY MESSAGE BOX
        /// <summary>
        /// The current chart becomes the message box's owner unless it is missing or disposed, in
        /// which case no owner is passed.
        /// </summary>
        private DialogResult displayMessageBox(string message, string caption, MessageBoxButtons messageBoxButtons)
        {
            DialogResult returnValue = DialogResult.None;
            CommonFormFunctions commonFunctions = new CommonFormFunctions();
            IChartView chart = null;
            if (currentChartView != null)
            {
                if (!currentChartView.IsDisposed)
                {
                    chart = currentChartView;
                }
            }
            // Returns the button the user pressed, as reported by the common message box helper.
            returnValue = commonFunctions.MsgBox(chart, message, caption, MessageBoxButtons.OK);
            commonFunctions = null;
            return returnValue;
        }
        #endregion
        #region METHODS - MATCH ENABLED CHART
        /// <summary>
        /// Reads the maximum matches option. It returns 0 when the key is missing or its text is
        /// not a number.
        /// </summary>
        private int getMaxMatches()
        {
            int maxMatches = 0;
            ConvertOptionSelection fileFieldNames = new ConvertOptionSelection();
            string maxMatchesText = GetConvertOptionSelectionsValue(fileFieldNames.FIELD_MAXMATCHES);
            if (isNumber(maxMatchesText))
            {
                maxMatches = Convert.ToInt32(maxMatchesText);
            }
            fileFieldNames = null;
            return maxMatches;
        }

        /// <summary>
        /// The stored remember setting is converted only when its text is numeric. A value such as
        /// "true" never reaches the conversion and gives false, so the selections are reset.
        /// </summary>
        private bool getRememberSettings()
        {
            bool rememberSettings = false;
            ConvertOptionSelection fileFieldNames = new ConvertOptionSelection();
            string rememberSettingsText = GetConvertOptionSelectionsValue(fileFieldNames.FIELD_REMEMBERSETTINGS);
            if (isNumber(rememberSettingsText))
            {
                rememberSettings = ConvertStringToBoolean(rememberSettingsText);
            }
            fileFieldNames = null;
            return rememberSettings;
        }
        #endregion
        #region Methods - PROGRESS
        /// <summary>
        /// Builds the progress text from the row's brand, colour and name. For example, values B, C
        /// and N give "Finding matches for B C N ... ". It returns "" for a null row or when any of
        /// the three columns is missing.
        /// </summary>
        public string GetProgressMessage(DataRow dataRow)
        {
            string returnValue = "";
            if (dataRow != null)
            {
                Threads threadFiles = new Threads();

                if (tableContainsColumn(dataRow.Table, threadFiles.FIELD_BRANDNAME) && tableContainsColumn(dataRow.Table, threadFiles.FIELD_THREADCOLOR) && tableContainsColumn(dataRow.Table, threadFiles.FIELD_THREADNAME))
                {
                    returnValue = "Finding matches for " + dataRow[threadFiles.FIELD_BRANDNAME].ToString() + " " + dataRow[threadFiles.FIELD_THREADCOLOR].ToString() + " " + dataRow[threadFiles.FIELD_THREADNAME].ToString() + " ... ";
                }

                threadFiles = null;
            }
            return returnValue;
        }


        /// <summary>
        /// A null table gives false instead of throwing, so GetProgressMessage can test any row's
        /// table.
        /// </summary>
        private bool tableContainsColumn(DataTable dataTable, string columnName)
        {
            bool returnValue = false;
            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(columnName))
                {
                    returnValue = true;
                }
            }
            return returnValue;
        }
        #endregion
    }
}
