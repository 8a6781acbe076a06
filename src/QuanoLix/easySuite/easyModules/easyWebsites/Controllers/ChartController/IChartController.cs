using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

using QuanoLix.easySuite;
using QuanoLix.easySuite.Controllers.Logger;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.ChartController
{
    /// <summary>
    /// Base class for every chart controller. Subclasses only set fields in their constructors and
    /// inherit the placement, sizing and message box helpers. Despite the name it is a concrete
    /// class, not an interface.
    /// </summary>
    public class IChartController
    {
        #region "Public Declaration"

        #region "Constant"
        private const string MODULENAME = "IChartController.cs";
        #endregion

        #region "Forms_UserControl"
        /// <summary>
        /// var for the main parent statusbar
        /// </summary>
        public QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suiteStatusBar;
        /// <summary>
        /// var for the main parent form's toolbar
        /// </summary>
        public System.Windows.Forms.Panel panelToolBar;
        #endregion

        #region "Preferences"
        /// <summary>
        /// var for the chart’s boxes width
        /// </summary>
        public int optionsPanelWidth;
        /// <summary>
        /// var for the toolbar's height
        /// </summary>
        public int panelToolBarHeight;
        /// <summary>
        /// var for current chart path
        /// </summary>
        public string currentFilePath;
        /// <summary>
        /// var for the previous chart type index
        /// </summary>
        public int previousChartIndex;
        /// <summary>
        /// var for the current chart type index
        /// </summary>
        public int currentChartIndex;
        /// <summary>
        /// var for the current chart number: Chart1 Chart2...
        /// </summary>
        public int currentChartNumber;
        /// <summary>
        /// var for the current chart type id
        /// </summary>
        public int currentChartTypeID;
        /// <summary>
        /// var for the current chart id
        /// </summary>
        public int currentID;
        #endregion

        #region "Other"
        /// <summary>
        /// var indicator that indicates that the datagridview has been cleared already
        /// </summary>
        public bool hasReset = false;
        /// <summary>
        /// var for the current data view
        /// </summary>
        public System.Data.DataTable currentDataTable;
        /// <summary>
        /// An indicator that indicates that the chart is in maximized state
        /// </summary>
        public bool previouslyMaximized = false;
        /// <summary>
        /// An object that will handle the error related functions
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();
        #endregion

        #region "parent form control"
        /// <summary>
        /// var for the mdi form part of the whole module
        /// </summary>
        public easyModule currentModule;
        /// <summary>
        /// var for the chart form that holds this control
        /// </summary>
        public System.Windows.Forms.Form mdiParent;

        /// <summary>
        /// Margin fields kept on the controller; nothing in this class reads them.
        /// </summary>
        public int widthMargin = 10;
        public int heightMargin = 2;

        public string currentChartTitle;
        #endregion

        #endregion

        #region "Constructor"
        /// <summary>
        /// Parameterless constructor so subclasses can assign fields themselves. currentModule,
        /// mdiParent and suiteStatusBar stay null until set, and the helpers below skip their work
        /// in that case.
        /// </summary>
        public IChartController()
        {
        }
        /// <summary>
        /// Set the current chart type ID
        /// </summary>
        /// <param name="charttypeid">The targeted chart type identifier</param>
        public IChartController(int charttypeid)
        {
            this.currentChartTypeID = charttypeid;
        }
        /// <summary>
        /// Constructor for IChartController which can set the most used properties
        /// </summary>
        /// <param name="paneltoolbarheight">the toolbar's height</param>
        /// <param name="suitestatusbar">ref to the parent's status bar</param>
        /// <param name="mdiparent">a ref of the mdi parent form</param>
        /// <param name="currentmodule">a ref of the parent module</param>
        /// <param name="charttypeid">the current chart type id </param>
        public IChartController(int paneltoolbarheight, QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar, System.Windows.Forms.Form mdiparent, easyModule currentmodule, int charttypeid)
        {
            this.panelToolBarHeight = paneltoolbarheight; 
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.currentChartTypeID = charttypeid;
        }
        #endregion

        #region "Virtual Functions"
        /// <summary>
        /// An option function used to set the data on the filter boxes of the charts
        /// </summary>
        /// <returns>true if success</returns>
        public virtual bool setInfoData()
        {
            return true;
        }
        /// <summary>
        /// An option function used to set the data on the filter boxes of the charts
        /// </summary>
        /// <param name="chartIndex">the index of the selected chart</param>
        /// <returns>true if success</returns>
        public virtual bool setInfoData(int chartIndex)
        {
            return true;
        }
        /// <summary>
        /// An option function used to fill the chart with data
        /// </summary>
        /// <returns>true if success</returns>
        public virtual bool setData()
        {
            return true;
        }
        /// <summary>
        /// An option function used to fill the chart with data
        /// </summary>
        /// <param name="chartIndex">the index of the selected chart</param>
        /// <returns>true if success</returns>
        public virtual bool setData(int chartIndex)
        {
            // The default fill only refreshes the filter boxes for the given index, so a subclass
            // that overrides setInfoData(int) changes what setData(int) does too.
            return setInfoData(chartIndex);
        }

        public virtual bool setButtonPanel()
        {
            return true;
        }

        /// <summary>
        /// Maps a stored state word to FormWindowState, ignoring case. Unknown text falls back to
        /// Normal. A null string throws on ToLower.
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

        public void ResetMaximizedForm()
        {
        }

        /// <summary>
        /// A virtual function designed for charts, intended as a way to save charts
        /// </summary>
        /// <param name="newFilePath">the new path where the chart will be saved onto</param>
        /// <returns>returns true if success</returns>
        public virtual bool SaveChartAs(string newFilePath)
        {
            return true;
        } 
        #endregion

        #region "Preferences related"
        /// <summary>
        /// Set the preference of the chart
        /// </summary>
        /// <param name="locationX">The location X position of the chart</param>
        /// <param name="locationY">The location Y position of the chart</param>
        /// <param name="sizeWidth">The size width of the chart</param>
        /// <param name="sizeHeight">The size height of the chart</param>
        /// <param name="windowState">The window state of the chart</param>
        public void SetPreferences(int locationX, int locationY, int sizeWidth, int sizeHeight, string windowState)
        {
            // Nothing is stored unless a module with a preference object is attached. The window
            // entry and the opened-charts entry are written first, and then the preferences are
            // saved once.
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    // Size is carried in a Point, so its ToString text has the same "{X=..,Y=..}"
                    // form as the location.
                    Point location = new Point(locationX, locationY);
                    Point size = new Point(sizeWidth, sizeHeight);

                    this.SetOpenedChartWindowPreferences(location, locationX, locationY, size, sizeWidth, sizeHeight, windowState);
                    this.SetOpenedChartsPreferences(location, locationX, locationY, size, sizeWidth, sizeHeight, windowState);
                    currentModule.modulePreference.Save();
                }
            }
        }
        /// <summary>
        /// Set the opened chart window preferences
        /// </summary>
        /// <param name="location">The location point of the chart</param>
        /// <param name="locationX">The location X position of the chart</param>
        /// <param name="locationY">The location Y position of the chart</param>
        /// <param name="size">The size point of the chart</param>
        /// <param name="sizeWidth">The size width of the chart</param>
        /// <param name="sizeHeight">The size height of the chart</param>
        /// <param name="windowState">The window state of the chart</param>
        public void SetOpenedChartWindowPreferences(Point location, int locationX, int locationY, Point size, int sizeWidth, int sizeHeight, string windowState)
        {
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    if (currentModule.modulePreference.RememberOpenedChartsAndWindowPlacement)
                    {
                        // The location is kept when at least one coordinate is non-negative. For
                        // example (-5, 20) is stored, while (-5, -3) keeps the earlier value.
                        if (locationX >= 0 || locationY >= 0)
                        {
                            currentModule.modulePreference.NewChart_Window_Location = location.ToString();
                        }
                        // The same either-axis rule applies to size. The window state is always
                        // written, even when location and size are skipped.
                        if (sizeWidth >= 0 || sizeHeight >= 0)
                        {
                            currentModule.modulePreference.NewChart_Window_Size = size.ToString();
                        }
                        currentModule.modulePreference.NewChart_Window_WindowState = windowState;
                    }
                }
            }
        }

        /// <summary>
        /// Set the opened chart preferences
        /// </summary>
        /// <param name="location">The location point of the chart</param>
        /// <param name="locationX">The location X position of the chart</param>
        /// <param name="locationY">The location Y position of the chart</param>
        /// <param name="size">The size point of the chart</param>
        /// <param name="sizeWidth">The size width of the chart</param>
        /// <param name="sizeHeight">The size height of the chart</param>
        /// <param name="windowState">The window state of the chart</param>
        public void SetOpenedChartsPreferences(Point location, int locationX, int locationY, Point size, int sizeWidth, int sizeHeight, string windowState)
        {
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    if (currentModule.modulePreference.RememberOpenedChartsAndWindowPlacement)
                    {
                        // A row for this chart is added only when the module's opened-charts table
                        // loads. If LoadByModule returns null, nothing is recorded and there is no
                        // error.
                        ConfigDAO.OpenedCharts openedCharts = new ConfigDAO.OpenedCharts();
                        System.Data.DataTable dataTable = null;
                        if (currentModule != null)
                        {
                            dataTable = openedCharts.LoadByModule(currentModule.currentModuleID);
                        }
                        if (dataTable != null)
                        {
                            // The row ties module, chart type, file path, placement and state to
                            // the current session.
                            openedCharts.Add(dataTable, currentModule.currentModuleID, this.currentChartTypeID, currentFilePath, location.ToString(), size.ToString(), windowState, currentModule.currentSessionID);
                            openedCharts.Save();
                        }
                        openedCharts = null;
                    }
                }
            }
        }


        /// <summary>
        /// This is the inverse of GetWindowState and produces the same lowercase words, so a value
        /// written here reads back to the same state.
        /// </summary>
        private string getWindowState(FormWindowState windowState)
        {
            string windState = "normal";
            switch (windowState)
            {
                case FormWindowState.Normal:
                    windState = "normal";
                    break;
                case FormWindowState.Minimized:
                    windState = "minimized";
                    break;
                case FormWindowState.Maximized:
                    windState = "maximized";
                    break;

            }
            return windState;
        }
        #endregion

        #region "Public Functions"
        /// <summary>
        /// A virtual function designed for charts, intended as a way to get the identifier column name
        /// </summary>
        /// <returns></returns>
        public virtual string getRowIDColumnName()
        {
            // The base returns an empty column name. Charts with row identifiers override this.
            return "";
        }
        /// <summary>
        /// A function that determines if the input parameter is a valid number
        /// </summary>
        /// <param name="numberText">The latter tobe determined if it is a valid number</param>
        /// <returns>returns true if success</returns>
        public bool isNumber(string numberText)
        {
            try
            {
                // Valid means it parses as a 32-bit int. Overflow, non-digits and empty text all
                // give false. Convert.ToInt32 turns null into 0, so null counts as a number.
                int i = Convert.ToInt32(numberText);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// A function that generates a location comparing the current location vs the generated one.
        /// </summary>
        /// <param name="currentLocation">The current location</param>
        /// <param name="clientSizeWidth">The width of the screen</param>
        /// <param name="clientSizeHeight">the height of s the screen</param>
        /// <returns>returns a point, a result of the comparison of the current and generated location</returns>
        public Point GetLocation(Point currentLocation, int clientSizeWidth, int clientSizeHeight)
        {
            // Centres the chart in the parent's client area and ignores the current location. For
            // example, a 1000x700 parent and a 600x400 chart give (200, 150). A chart larger than
            // the parent gives negative coordinates. Without a parent the chart goes to (50, 50).
            Point location = currentLocation;
            if (mdiParent == null)
            {
                location = new Point(50, 50);
            }
            else
            {
                int left = (mdiParent.ClientSize.Width - clientSizeWidth) / 2;
                int top = (mdiParent.ClientSize.Height - clientSizeHeight) / 2;
                if (location != new Point(left, top))
                {
                    location = new Point(left, top);
                }
            }
            return location;
        }
        /// <summary>
        /// A function returns the height of the resulting form
        /// </summary>
        /// <param name="windowState">The state of the window</param>
        /// <param name="clientSizeWidth">The width size of the object</param>
        /// <param name="clientSizeHeight">the height size of the object</param>
        /// <param name="top">the top position of the parent</param>
        /// <returns>returns an int, the height of the resulting form</returns>
        public int GetHeight(FormWindowState windowState, int clientSizeWidth, int clientSizeHeight, int top)
        {
            // Returns 0 when no clamp applies, so callers must treat 0 as "keep the requested
            // height".
            int height = 0;
            if (mdiParent != null)
            {
                if (windowState == FormWindowState.Normal)
                {
                    if (suiteStatusBar != null)
                    {
                        // For a normal window the height is clamped to the space between the
                        // toolbar and the status bar. For example, a 800 parent, 40 toolbar and 22
                        // status bar give 738.
                        if (clientSizeHeight > mdiParent.ClientSize.Height - panelToolBarHeight - suiteStatusBar.Height)
                        {
                            height = mdiParent.ClientSize.Height - panelToolBarHeight - suiteStatusBar.Height;
                        }
                        // The second check runs afterwards and overrides the first, clamping from
                        // the given top down to the status bar. For example, 800 - 100 - 22 gives
                        // 678.
                        if (clientSizeHeight > mdiParent.ClientSize.Height - top - suiteStatusBar.Height)
                        {
                            height = mdiParent.ClientSize.Height - top - suiteStatusBar.Height;
                        }
                    }
                }
                else
                {
                    // Minimized and maximized windows take the full client height of the parent.
                    height = mdiParent.ClientSize.Height;
                }
            }
            return height;
        }
        /// <summary>
        /// A function used to prompt a messagebox
        /// </summary>
        /// <param name="message">message to display</param>
        /// <param name="caption">caption of the messagebox</param>
        /// <param name="messageBoxButtons">combination of buttons to be shown on the messagebox</param>
        /// <returns>returns the chosen option as expressed by DialogResult</returns>
        public DialogResult MsgBox(string message, string caption, MessageBoxButtons messageBoxButtons)
        {
            // Returns DialogResult.None without showing anything when there is no parent form, so
            // a None result can mean the box never appeared.
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions commonFormFunction = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions();
            DialogResult o_pSelectedButton = DialogResult.None;
            if (mdiParent != null)
            {
                o_pSelectedButton = commonFormFunction.MsgBox(mdiParent, message, caption, messageBoxButtons);
            }
            commonFormFunction = null;
            return o_pSelectedButton;
        }
        #endregion

    }
}
