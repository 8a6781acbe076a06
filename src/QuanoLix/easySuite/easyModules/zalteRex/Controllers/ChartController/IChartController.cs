/*
 * Base class shared by the chart controllers: it holds window, module and chart state as public
 * fields and supplies overridable load and save hooks plus helpers to place, size and remember a
 * chart window. Subclasses only fill the fields through their constructors. Callers then use
 * GetLocation and GetHeight to fit the window inside mdiParent, and SetPreferences to write its
 * placement into the module preference and the opened-charts list. Most helpers check mdiParent,
 * currentModule or modulePreference for null and quietly do nothing or return a default when one
 * is missing.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing.Printing;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.ChartController
{
    public class  IChartController
    {
        #region Private Constants

        private const string MODULENAME = "IChartController.cs";

        #endregion

        #region Public Members

        public SuiteStatusBar suiteStatusBar;
        /// <summary>
        /// Created for every controller by the field initializer, which runs before any constructor
        /// body, including those of subclasses.
        /// </summary>
        public QuanoLix.easySuite.Controllers.Logger.ErrorLogger errorLogger = new QuanoLix.easySuite.Controllers.Logger.ErrorLogger();
        public Panel panelToolBar;
        public int optionsPanelWidth;
        public int panelToolBarHeight;
        /// <summary>
        /// The margins of 10 and 2 come from initializers rather than constructors, so every
        /// subclass starts with them.
        /// </summary>
        public int widthMargin = 10;
        public int heightMargin = 2;
        public bool hasReset = false;
        public bool previouslyMaximized = false;
        public string currentFilePath;
        public int previousChartIndex;
        public int currentChartIndex;
        public int currentChartNumber;
        /// <summary>
        /// Stored with the opened-charts entry by SetOpenedChartsPreferences.
        /// </summary>
        public int currentChartTypeID;
        public int currentID;
        public DataTable currentDataTable;
        /// <summary>
        /// Must be set, and have a non-null modulePreference, before any of the preference methods
        /// will write anything.
        /// </summary>
        public easyModule currentModule;
        /// <summary>
        /// Parent form used for centering, height limits and message boxes. When it is null,
        /// GetLocation falls back to (50, 50), GetHeight returns 0 and MsgBox shows nothing.
        /// </summary>
        public Form mdiParent;
        public string currentChartTitle;

        #endregion

        #region Constructors

        public IChartController() { }
        public IChartController(int charttypeid)
        {
            currentChartTypeID = charttypeid;
        }

        public IChartController(int paneltoolbarheight,
                                    SuiteStatusBar suitestatusbar,
                                    Form mdiparent,
                                    easyModule currentmodule,
                                    int charttypeid)
        {
            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            currentChartTypeID = charttypeid;
        }

        #endregion

        #region Public Standard Methods

        #region Load Methods

        public virtual bool setInfoData() { return true; }
        public virtual bool setInfoData(int chartIndex) { return true; }
        public virtual bool setData() { return true; }
        /// <summary>
        /// The default setData(int) forwards to setInfoData(int), so a subclass that overrides only
        /// setInfoData(int) changes this path too. The other hooks report success without doing
        /// anything.
        /// </summary>
        public virtual bool setData(int chartIndex) { return setInfoData(chartIndex); }
        public virtual bool setButtonPanel() { return true; }

        #endregion

        #region Save Methods

        public virtual bool SaveChartAs(string newFilePath) { return true; }

        #endregion

        #region Size And Location Methods

        public void ResetMaximizedForm() { }

        #region GetWindowState Methods

        /// <summary>
        /// Maps a window-state name to FormWindowState without regard to case, so "Maximized" and
        /// "MAXIMIZED" both match; any other text gives Normal. A null argument throws from
        /// ToLower.
        /// </summary>
        private FormWindowState GetWindowState(string windowStateText)
        {
            FormWindowState windowState = FormWindowState.Normal;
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
            return windowState;
        }

        #endregion

        #region SetPreferences Methods

        /// <summary>
        /// Builds the two points once and passes them to both writers, then calls
        /// modulePreference.Save after both have run. Save runs even when
        /// RememberOpenedChartsAndWindowPlacement is off and the writers have changed nothing.
        /// </summary>
        public void SetPreferences(int locationX,
            int locationY,
            int sizeWidth,
            int sizeHeight,
            string windowState)
        {
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    System.Drawing.Point location = new System.Drawing.Point(locationX, locationY);
                    System.Drawing.Point size = new System.Drawing.Point(sizeWidth, sizeHeight);

                    SetOpenedChartWindowPreferences(location, locationX, locationY,
                        size, sizeWidth, sizeHeight, windowState);
                    SetOpenedChartsPreferences(location, locationX, locationY,
                        size, sizeWidth, sizeHeight, windowState);

                    currentModule.modulePreference.Save();
                }
            }
        }

        public void SetOpenedChartWindowPreferences(System.Drawing.Point location,
            int locationX,
            int locationY,
            System.Drawing.Point size,
            int sizeWidth,
            int sizeHeight,
            string windowState)
        {
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    if (currentModule.modulePreference.RememberOpenedChartsAndWindowPlacement)
                    {
                        // One non-negative coordinate is enough, so (-5, 10) is still stored, as
                        // the System.Drawing text "{X=-5,Y=10}". The previous location is kept
                        // only when both coordinates are negative.
                        if (locationX >= 0 || locationY >= 0)
                        {
                            currentModule.modulePreference.NewChart_Window_Location = location.ToString();
                        }
                        if (sizeWidth >= 0 || sizeHeight >= 0)
                        {
                            // The size travels in a Point, so an 800 by 600 window is stored as
                            // "{X=800,Y=600}".
                            currentModule.modulePreference.NewChart_Window_Size = size.ToString();
                        }

                        // The window-state text is stored whatever the location and size checks
                        // decided.
                        currentModule.modulePreference.NewChart_Window_WindowState = windowState;
                    }
                }
            }
        }

        public void SetOpenedChartsPreferences(System.Drawing.Point location,
            int locationX,
            int locationY,
            System.Drawing.Point size,
            int sizeWidth,
            int sizeHeight,
            string windowState)
        {
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    if (currentModule.modulePreference.RememberOpenedChartsAndWindowPlacement)
                    {
                        QuanoLix.easySuite.easyModules.zalteRex.ConfigDAO.OpenedCharts openedCharts =
                                    new QuanoLix.easySuite.easyModules.zalteRex.ConfigDAO.OpenedCharts();
                        DataTable dtOpenedCharts = null;
                        if (currentModule != null)
                        {
                            // Loads the existing rows for this module; if that returns null, no
                            // entry is added or saved.
                            dtOpenedCharts = openedCharts.LoadByModule(currentModule.currentModuleID);
                        }

                        if (dtOpenedCharts != null)
                        {
                            // Appends this chart's type id, file path, location, size, window
                            // state and session to the loaded table, then writes it back through
                            // Save.
                            openedCharts.Add(dtOpenedCharts, currentModule.currentModuleID, currentChartTypeID,
                                            currentFilePath, location.ToString(), size.ToString(), windowState,
                                            currentModule.currentSessionID);
                            openedCharts.Save();
                        }
                        openedCharts = null;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// The inverse of GetWindowState, producing the lowercase names it accepts; any unlisted
        /// value gives "normal".
        /// </summary>
        private string getWindowState(FormWindowState windowState)
        {
            string windowstate = "normal";
            switch (windowState)
            {
                case FormWindowState.Normal:
                    windowstate = "normal";
                    break;
                case FormWindowState.Minimized:
                    windowstate = "minimized";
                    break;
                case FormWindowState.Maximized:
                    windowstate = "maximized";
                    break;
            }
            return windowstate;
        }

        #endregion 

        #region IsNumber Methods

        public virtual string getRowIDColumnName() { return ""; }

        #region isNumber Methods

        /// <summary>
        /// Success means Convert.ToInt32 did not throw. "42" gives true, while "12.5" and
        /// "3000000000" raise format or overflow errors and give false. A null string converts to 0
        /// and also gives true.
        /// </summary>
        public bool isNumber(string numberText)
        {
            try
            {
                int i = Convert.ToInt32(numberText);
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #endregion

        #region GetLocation Methods

        public System.Drawing.Point GetLocation(System.Drawing.Point currentLocation,
                                int clientSizeWidth,
                                int clientSizeHeight)
        {
            // currentLocation is never returned. Without a parent the result is (50, 50);
            // otherwise the window is centered in the parent's client area. For example, a
            // 1000x800 area and a 600x400 window give (200, 200), and a window larger than the
            // area gets a negative coordinate.
            System.Drawing.Point result = currentLocation;

            if (mdiParent == null)
            {
                result = new System.Drawing.Point(50, 50);
            }
            else
            {
                int x = (mdiParent.ClientSize.Width - clientSizeWidth) / 2;
                int y = (mdiParent.ClientSize.Height - clientSizeHeight) / 2;

                if (result != new System.Drawing.Point(x, y))
                {
                    result = new System.Drawing.Point(x, y);
                }
            }

            return result;
        }

        #endregion

        #region GetHeight Methods

        public int GetHeight(FormWindowState windowState,
                            int clientSizeWidth,
                            int clientSizeHeight,
                            int top)
        {
            // A result of 0 means no limit was computed: there is no parent, no status bar, or the
            // window already fits.
            int height = 0;

            if (mdiParent != null)
            {
                if (windowState == FormWindowState.Normal)
                {
                    if (suiteStatusBar != null)
                    {
                        // The second limit, measured from the window's top, overrides the first
                        // whenever it applies. With a parent height of 800, toolbar 30, status bar
                        // 20 and top 100, a client height of 760 is cut first to 750 and then to
                        // 680. A height of 700 also gives 680, and 600 leaves 0.
                        if (clientSizeHeight > mdiParent.ClientSize.Height - panelToolBarHeight - suiteStatusBar.Height)
                        {
                            height = mdiParent.ClientSize.Height - panelToolBarHeight - suiteStatusBar.Height;
                        }
                        if (clientSizeHeight > mdiParent.ClientSize.Height - top - suiteStatusBar.Height)
                        {
                            height = mdiParent.ClientSize.Height - top - suiteStatusBar.Height;
                        }
                    }
                }
                else
                {
                    // Minimized or maximized windows get the full parent client height, with
                    // nothing subtracted for the toolbar or status bar.
                    height = mdiParent.ClientSize.Height;
                }
            }

            return height;
        }

        #endregion

        #region Msgbox Methods

        public DialogResult MsgBox(string message,
                string caption,
                MessageBoxButtons messageBoxButtons)
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            DialogResult dialogResult = DialogResult.None;

            // Without a parent no dialog is shown and DialogResult.None is returned.
            if (mdiParent != null)
            {
                dialogResult = commonFormFunctions.MsgBox(mdiParent,
                                                    message,
                                                    caption,
                                                    messageBoxButtons);
            }
            commonFormFunctions = null;

            return dialogResult;
        }

        #endregion

        #endregion
    }
}
