/*
 * Base class for the module's chart controllers. It holds the context each chart needs (status
 * bar, parent form, module, chart type id, file path and data) and offers virtual hooks whose
 * defaults report success. SetPreferences persists a chart window: if the module preference asks
 * to remember placement, it writes the placement into the new-chart window settings and adds a row
 * for the chart to the module's opened-charts table; the preference is then saved either way.
 * GetHeight fits a chart window to the parent's client area, and MsgBox shows dialogs owned by the
 * parent form.
 */
using System;
using System.Drawing;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;

using System.Windows.Forms;
using System.Data;

using QuanoLix.easySuite.easyModules.easySewingPatterns.ConfigDAO;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.ChartController
{
    public class IChartController
    {
        private const string MODULENAME = "IChartController.cs";        
        public SuiteStatusBar suiteStatusBar;

        public int optionsPanelWidth;
        public int panelToolBarHeight;
        public string currentFilePath;

        public int widthMargin = 10;
        public int heightMargin = 2;

        public int currentChartIndex;
        public int currentChartNumber;
        public int currentChartTypeID;
        public int currentID;
        public DataTable currentDataTable;
        public easyModule currentModule;
        public bool hasReset = false;

        public Form mdiParent;

        public string currentChartTitle;

        /// <summary>
        /// Created with every instance before any constructor body runs, so derived constructors
        /// that only set context still get a logger.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// Derived constructors that name no base constructor chain to this one, which is why they
        /// set the context fields themselves.
        /// </summary>
        public IChartController()
        {
        }

        public IChartController(int charttypeid)
        {
            currentChartTypeID = charttypeid;
        }

        public IChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
        {
            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            currentChartTypeID = charttypeid;
        }

        public virtual bool setInfoData() { return true; }
        public virtual bool setInfoData(int chartIndex) { return true; }

        public virtual bool setData() { return true; }
        /// <summary>
        /// Returns whatever setInfoData(chartIndex) returns, so a subclass that overrides only
        /// setInfoData(int) changes this result too; the base version gives true.
        /// </summary>
        public virtual bool setData(int chartIndex) 
        {
            bool isSetInfoData = setInfoData(chartIndex);

            return isSetInfoData; 
        }

        /// <summary>
        /// Lowercases the text before matching, so "Maximized" and "MAXIMIZED" both give Maximized;
        /// any text other than the three names gives Normal.
        /// </summary>
        private FormWindowState GetWindowState(string windowStateText)
        {
            FormWindowState windowState = FormWindowState.Normal;

            switch (windowStateText.ToLower())
            {
                case "normal":
                    {
                        windowState = FormWindowState.Normal;
                    }
                    break;

                case "minimized":
                    {
                        windowState = FormWindowState.Minimized;
                    }
                    break;

                case "maximized":
                    {
                        windowState = FormWindowState.Maximized;
                    }
                    break;
            }

            return windowState;
        }
        
        public void ResetMaximizedForm()
        {
                           
        }

        public virtual bool SaveChartAs(string newFilePath) { return true; }

        public void SetPreferences(int locationX, int locationY, int sizeWidth, int sizeHeight, string windowState)
        {
            // save chart preferences
            if (currentModule != null)
                if (currentModule.modulePreference != null)
                {
                    // Size is held in a Point as well, so both strings come from Point.ToString;
                    // for example, 800 by 600 becomes "{X=800,Y=600}".
                    Point location = new Point(locationX, locationY);
                    Point size = new Point(sizeWidth, sizeHeight);

                    // Both setters check RememberOpenedChartsAndWindowPlacement themselves; the
                    // preference below is saved even when neither of them writes anything.
                    SetOpenedChartWindowPreferences(location, locationX, locationY, size, sizeWidth, sizeHeight, windowState);

                    SetOpenedChartsPreferences(location, locationX, locationY, size, sizeWidth, sizeHeight, windowState);

                    currentModule.modulePreference.Save();
                }
        }

        public void SetOpenedChartWindowPreferences(Point location, int locationX, int locationY, Point size, int sizeWidth, int sizeHeight, String windowState)
        {
            if (currentModule != null)
                if (currentModule.modulePreference != null)
                {
                    if (currentModule.modulePreference.RememberOpenedChartsAndWindowPlacement)
                    {
                        // Written unless both coordinates are negative: (-5, 20) is stored, while
                        // (-5, -5) leaves the previous location in place.
                        if ((locationX >= 0) || (locationY >= 0))
                            currentModule.modulePreference.NewChart_Window_Location = location.ToString();

                        if ((sizeWidth >= 0) || (sizeHeight >= 0))
                            currentModule.modulePreference.NewChart_Window_Size = size.ToString();

                        // The state text is stored as given, with no check against the names
                        // GetWindowState accepts.
                        currentModule.modulePreference.NewChart_Window_WindowState = windowState;                        
                    }
                }
        }
        
        public void SetOpenedChartsPreferences(Point location, int locationX, int locationY, Point size, int sizeWidth, int sizeHeight, String windowState)
        {
            if (currentModule != null)
                if (currentModule.modulePreference != null)
                {
                    if (currentModule.modulePreference.RememberOpenedChartsAndWindowPlacement)
                    {
                        OpenedCharts openedCharts = new OpenedCharts();
                        DataTable currentDataTableNB = null;

                        if (currentModule != null)
                        {
                            // Reads the module's opened-charts rows; if this gives null, no row is
                            // added and nothing is saved.
                            currentDataTableNB = openedCharts.LoadByModule(currentModule.currentModuleID);
                        }

                        if (currentDataTableNB != null)
                        {
                            // Records this chart by module, chart type, file path and session,
                            // using the same Point strings as the window settings.
                            openedCharts.Add(currentDataTableNB, currentModule.currentModuleID, currentChartTypeID, currentFilePath, location.ToString(), size.ToString(), windowState, currentModule.currentSessionID);

                            openedCharts.Save();
                        }

                        openedCharts = null;
                    }
                }
        }

        /// <summary>
        /// Inverse of GetWindowState: turns the enum into the lowercase text that method matches,
        /// with "normal" as the fallback.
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

        /// <summary>
        /// The base version names no row id column and returns an empty string.
        /// </summary>
        public virtual string getRowIDColumnName() { return ""; }

        /// <summary>
        /// True for text Convert.ToInt32 accepts, such as "42". "1.5" fails with a format error and
        /// "99999999999" overflows, and both give false. Null gives true, because Convert.ToInt32
        /// turns a null string into 0.
        /// </summary>
        public bool isNumber(string numberText)
        {
            try
            {
                int ni = Convert.ToInt32(numberText);

                return true;
            }
            catch
            {
                return false;
            }                
        }

        /// <summary>
        /// Returns 0 when no height limit applies: there is no parent form, no status bar, or a
        /// normal window already fits. Minimized and maximized windows get the parent's full client
        /// height.
        /// </summary>
        public int GetHeight(FormWindowState windowState, int clientSizeWidth, int clientSizeHeight, int top)
        {
            int height = 0;

            if (mdiParent != null)
            {
                if (windowState == FormWindowState.Normal)
                {
                    if (suiteStatusBar != null)
                    {
                        // Worked example: parent client height 700, toolbar 30, status bar 20, top
                        // 100, window 660. The toolbar limit of 650 is exceeded, so height becomes
                        // 650; the top limit of 580 is also exceeded and replaces it, giving 580.
                        // With top 10 the top limit is 670, it is not exceeded, and 650 stands.
                        if (clientSizeHeight > (mdiParent.ClientSize.Height - panelToolBarHeight - suiteStatusBar.Height))
                        {
                            height = mdiParent.ClientSize.Height - panelToolBarHeight - suiteStatusBar.Height;
                        }

                        if (clientSizeHeight > (mdiParent.ClientSize.Height - top - suiteStatusBar.Height))
                        {
                            height = mdiParent.ClientSize.Height - top - suiteStatusBar.Height;
                        }
                    }
                }
                else
                {
                    height = mdiParent.ClientSize.Height;
                }
            }

            return height;
        }

        /// <summary>
        /// The dialog is owned by the parent form; without a parent no dialog is shown and
        /// DialogResult.None is returned.
        /// </summary>
        public DialogResult MsgBox(string message, string caption, MessageBoxButtons messageBoxButtons) 
        {
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions commonFormFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions();

            DialogResult dialogResult = DialogResult.None;

            if (mdiParent != null)
            {
                dialogResult = commonFormFunctions.MsgBox((IWin32Window)mdiParent, message, caption, messageBoxButtons);
            }

            commonFormFunctions = null;

            return dialogResult;
        }

    }
}
