using System;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.ChartController
{
    /// <summary>
    /// Base controller of a chart window: it builds the chart's info panel and grid and saves
    /// them. The base builds a thread (design) chart, whose threads and details are kept in the
    /// chart's own file; the controllers of the other charts override SetInfoPanelView and SetGrid
    /// to build their own panel and grid.
    /// </summary>
    public class IChartController
    {
        #region Constants
        private const string MODULENAME = "IChartController.cs";
        #endregion

        #region Enums
        /// <summary>
        /// The same chart types, with the same numbers, as the chart views' ChartTypes.
        /// </summary>
        public enum ChartTypes
        {
            DesignChart,
            Inventory,
            Favorites,
            Manufacturers,
            Brands,
            Threads,
            ThreadSets,
            ThreadSetThreads,
            Categories,
            CategoryItems,
            Columns,
            MatchingThread,
            AvailableThreads
        }

        public enum Mode
        {
            Trial,
            Standard,
            Pro
        }
        #endregion

        #region Variables
        public ErrorLogger errorLogger = new ErrorLogger();

        public int panelToolBarHeight;
        public SuiteStatusBar suiteStatusBar;
        public Form mdiParent;
        public easyModule currentModule;
        public Panel parentToolBarPanel;

        public ChartTypes currentChartType = ChartTypes.DesignChart;
        public int currentChartTypeID;
        public int currentChartIndex;
        public int currentChartViewNumber;
        public int currentID;
        public string currentFilePath = "";
        public System.Data.DataTable currentDataTable;

        public IInfoPanelView currentInfoPanelView;
        public IDatagridView currentDatagridView;
        public IDatagridView currentChildDatagridView;

        private bool isDirty = false;
        private Mode currentMode = Mode.Trial;
        #endregion

        #region Properties
        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        public Mode CurrentMode
        {
            get { return currentMode; }
            set { currentMode = value; }
        }
        #endregion

        #region Constructors
        public IChartController()
        {
        }

        public IChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;

            currentChartTypeID = (int)ChartTypes.DesignChart;
        }
        #endregion

        #region Set Data Methods
        /// <summary>
        /// The chart's rows are read by its grid and info panel when they are built; here only the
        /// chart's slot is recorded.
        /// </summary>
        public virtual bool SetData()
        {
            return true;
        }

        public virtual bool SetData(int chartIndex)
        {
            currentChartIndex = chartIndex;
            return true;
        }

        public virtual bool SetInfoData()
        {
            return SetInfoData(currentChartIndex);
        }

        /// <summary>
        /// Reads the chart's details (title, design, picture ...) again, for example after the
        /// chart was saved under another file.
        /// </summary>
        public virtual bool SetInfoData(int chartIndex)
        {
            bool success = false;

            if (currentInfoPanelView != null && currentInfoPanelView.infoPanelController != null)
            {
                currentInfoPanelView.infoPanelController.currentChartIndex = chartIndex;
                currentInfoPanelView.infoPanelController.currentFilePath = currentFilePath;
                currentInfoPanelView.infoPanelController.InitializeData();
                currentInfoPanelView.SetChartInformationDataBounds();
                success = true;
            }

            return success;
        }

        public virtual bool SetButtonPanel()
        {
            return true;
        }
        #endregion

        #region Set InfoPanel Methods
        /// <summary>
        /// Builds the thread chart's info panel: its details are read from the chart's file, and a
        /// new chart gets the default title and its view number.
        /// </summary>
        public virtual IInfoPanelView SetInfoPanelView(int width)
        {
            currentInfoPanelView = new DesignChartInfoPanelView(
                                        suiteStatusBar,
                                        currentDatagridView,
                                        mdiParent,
                                        currentModule,
                                        currentChartViewNumber,
                                        parentToolBarPanel);
            currentInfoPanelView.currentFilePath = currentFilePath;

            if (currentInfoPanelView.infoPanelController != null)
            {
                // The panel's controller read an empty chart when it was built; it reads this
                // chart's file now.
                currentInfoPanelView.infoPanelController.currentChartIndex = currentChartIndex;
                currentInfoPanelView.infoPanelController.currentFilePath = currentFilePath;
                currentInfoPanelView.infoPanelController.InitializeData();
            }

            currentInfoPanelView.InitializePanel(panelToolBarHeight, currentChartIndex, currentChartViewNumber);

            int locationtop = 0;
            currentInfoPanelView.ResizePanel(width, locationtop);

            currentID = currentInfoPanelView.currentID;

            return currentInfoPanelView;
        }
        #endregion

        #region Set Datagrid Methods
        public virtual IDatagridView SetGrid(int width, int height, int top)
        {
            return SetGrid(width, height, top, currentChartIndex);
        }

        public virtual IDatagridView SetGrid(int width, int height, int top, int chartIndex)
        {
            IDatagridView datagridView = SetGrid(chartIndex);

            if (datagridView != null)
            {
                datagridView.resizeGrid(width, height, top);
            }

            return datagridView;
        }

        /// <summary>
        /// Builds the thread chart's grid from the threads in the chart's file.
        /// </summary>
        public virtual IDatagridView SetGrid(int chartIndex)
        {
            SystemUserDAO.DesignChartThreads designChartThreads = new SystemUserDAO.DesignChartThreads();

            currentDatagridView = new DesignChartDatagridView(
                                            designChartThreads.TABLE_NAME,
                                            suiteStatusBar,
                                            currentModule);
            currentDatagridView.CurrentEditionTypeName = Enum.Format(typeof(Mode), (int)CurrentMode, "g");
            currentDatagridView.mdiParent = mdiParent;
            currentDatagridView.currentFilePath = currentFilePath;
            currentDatagridView.Load(currentID, chartIndex);

            if (currentInfoPanelView != null)
            {
                currentDatagridView.Top = currentInfoPanelView.Top + currentInfoPanelView.Height;
            }

            currentDatagridView.Left = 0;

            designChartThreads = null;

            return currentDatagridView;
        }

        /// <summary>
        /// The base chart has no second grid.
        /// </summary>
        public virtual IDatagridView SetChildGrid(int chartIndex)
        {
            return currentChildDatagridView;
        }
        #endregion

        #region Save Methods
        /// <summary>
        /// Saves the info panel and the grid; both are clean afterwards when both saved.
        /// </summary>
        public virtual bool SaveChart()
        {
            bool success = true;

            if (currentInfoPanelView != null)
            {
                currentInfoPanelView.currentFilePath = currentFilePath;
                if (currentInfoPanelView.infoPanelController != null)
                {
                    currentInfoPanelView.infoPanelController.currentFilePath = currentFilePath;
                }
                success = currentInfoPanelView.Save();
            }

            if (currentDatagridView != null)
            {
                currentDatagridView.currentFilePath = currentFilePath;
                success = currentDatagridView.Save() && success;
            }

            if (success)
            {
                SetAllDirtyFlag(false);
            }

            return success;
        }

        public virtual bool SaveChartAs(string newFilePath)
        {
            currentFilePath = newFilePath;
            return SaveChart();
        }

        /// <summary>
        /// Keeps the grid's column headings, widths and alignment.
        /// </summary>
        public virtual bool SaveColumnData()
        {
            bool success = false;

            if (currentDatagridView != null && currentDatagridView.datagridController != null)
            {
                success = currentDatagridView.datagridController.SaveColumnData();
            }

            return success;
        }

        /// <summary>
        /// Remembers the chart's window as the placement of the next new chart.
        /// </summary>
        public virtual void SetPreferences(Point location, Size size, string windowState)
        {
            if (currentModule != null && currentModule.modulePreference != null)
            {
                currentModule.modulePreference.NewChart_Window_Location = location.ToString();
                currentModule.modulePreference.NewChart_Window_Size = size.ToString();
                currentModule.modulePreference.NewChart_Window_WindowState = windowState;
                currentModule.modulePreference.Save();
            }
        }

        /// <summary>
        /// True when the controller, the info panel or a grid holds unsaved changes.
        /// </summary>
        public bool IsSaveNeeded()
        {
            bool result = isDirty;

            if (!result && currentInfoPanelView != null)
            {
                result = currentInfoPanelView.IsDirty;
            }

            if (!result && currentDatagridView != null)
            {
                result = currentDatagridView.IsDirty;
            }

            if (!result && currentChildDatagridView != null)
            {
                result = currentChildDatagridView.IsDirty;
            }

            return result;
        }

        public void SetAllDirtyFlag(bool newValue)
        {
            isDirty = newValue;

            if (currentInfoPanelView != null)
            {
                currentInfoPanelView.IsDirty = newValue;
            }

            if (currentDatagridView != null)
            {
                currentDatagridView.IsDirty = newValue;
            }

            if (currentChildDatagridView != null)
            {
                currentChildDatagridView.IsDirty = newValue;
            }
        }
        #endregion

        #region Other Methods
        /// <summary>
        /// The column that identifies a row of the chart's grid: on a thread chart, the row's
        /// number (its colour stop).
        /// </summary>
        public virtual string GetRowIDColumnName()
        {
            string rowIDColumnName = "";

            if (currentDatagridView != null)
            {
                rowIDColumnName = currentDatagridView.COLUMNNAME_ROWID;
            }

            return rowIDColumnName;
        }

        public virtual int GetNumberOfRows()
        {
            int rows = 0;

            if (currentDatagridView != null && currentDatagridView.dataTable != null)
            {
                foreach (System.Data.DataRow dataRow in currentDatagridView.dataTable.Rows)
                {
                    if (dataRow.RowState != System.Data.DataRowState.Deleted)
                    {
                        rows++;
                    }
                }
            }

            return rows;
        }
        #endregion
    }
}
