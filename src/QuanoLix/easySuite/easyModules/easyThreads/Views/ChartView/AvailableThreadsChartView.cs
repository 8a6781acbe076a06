/*
 * Shows one chart type on the shared chart form. Each constructor records the chart type and
 * creates its own AvailableThreadsChartController, and the overrides below pass filling the data,
 * the grid and the info panel to that controller. A caller builds the view, then calls LoadChart
 * with the space the view may use. LoadChart places and sizes the form, asks the controller for
 * data, then adds the grid and the info panel as child controls. Closing uses only the base
 * Form_Closed, because Form_Closing is overridden empty.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ChartController;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView
{
    public class AvailableThreadsChartView : IChartView
    {

        #region MODULE FIELDS
        private const string MODULENAME = "AvailableThreadsChartView.cs";
        #endregion

        public AvailableThreadsChartView()
        {
            InitializeComponent();

            // Parsing the member's own name gives back its value, so the ID is the member's
            // position in ChartTypes: 12 for AvailableThreads. Form_Closed in the base sends this
            // ID to the module.
            currentChartTypeID = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.AvailableThreads.ToString());
            // The base constructor runs first and makes a generic controller; every constructor
            // here replaces it with this chart's controller.
            chartController = new AvailableThreadsChartController();
        }

        /// <summary>
        /// The base layout code reads the toolbar height and the status bar. It uses them to keep a
        /// normal window below the parent's toolbar band and above the status bar.
        /// </summary>
        public AvailableThreadsChartView(int paneltoolbarheight,
                          DataTable currentdatatable,
                          SuiteStatusBar suitestatusbar,
                          Form mdiparent)
        {
            InitializeComponent();

            panelToolBarHeight = paneltoolbarheight;
            currentDataTable = currentdatatable;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;

            currentChartTypeID = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.AvailableThreads.ToString());
            chartController = new AvailableThreadsChartController();
        }

        /// <summary>
        /// Leaves the toolbar height at 0 and the data table null.
        /// </summary>
        public AvailableThreadsChartView(SuiteStatusBar suitestatusbar,
                          Form mdiparent)
        {
            InitializeComponent();

            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;

            currentChartTypeID = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.AvailableThreads.ToString());
            chartController = new AvailableThreadsChartController();
        }

        #region FORM METHODS
        /// <summary>
        /// Only records the chart type. It doesn't call the base Form_Load, so the base's scrolling
        /// setup and first resize don't run for this chart. Exceptions are logged, not thrown.
        /// </summary>
        public override void Form_Load(System.Object sender, System.EventArgs e)
        {
            try
            {
                currentChartType = ChartTypes.AvailableThreads;
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Overrides the base handler with nothing, so closing this chart asks no save question and
        /// leaves the associations panel and status text as they are.
        /// </summary>
        public override void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Each step runs only if the one before succeeded, and the form is shown whatever the
        /// result. Unlike the base loaders, this adds the grid before the info panel, and both are
        /// sized from the Width and Height set here.
        /// </summary>
        public override bool LoadChart(int optionsPanelWidth, int height, int top)
        {
            bool success = false;
            Location = new System.Drawing.Point(2, 2);
            Size = new System.Drawing.Size(optionsPanelWidth, height);

            success = SetData();

            if (success)
            {
                success = SetGrid();
            }

            if (success)
            {
                success = SetInfoPanelView();
            }

            Visible = true;

            return success;
        }

        public override bool SetInfoData()
        {
            bool success = false;

            if (chartController != null)
            {
                success = chartController.SetInfoData();
            }

            return success;
        }

        public override bool SetData()
        {
            bool success = false;

            if (chartController != null)
            {
                success = chartController.SetInfoData();
            }

            return success;
        }

        public override bool SetInfoPanelView()
        {
            bool success = false;

            if (chartController != null)
            {
                // The panel is sized to the full form Width, where the base uses ClientSize.Width.
                currentInfoPanelView = chartController.SetInfoPanelView(Width);
                this.Controls.Add(currentInfoPanelView);
                success = true;
            }

            return success;
        }

        public override bool SetGrid()
        {
            bool success = false;

            if (chartController != null)
            {
                currentDatagridView = chartController.SetGrid(Width, Height, Top);
                this.Controls.Add(currentDatagridView);
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Returns an empty string when no controller is set.
        /// </summary>
        public override string GetRowIDColumnName()
        {
            string rowIDColumnName = "";

            if (chartController != null)
            {
                rowIDColumnName = chartController.GetRowIDColumnName();
            }

            return rowIDColumnName;
        }

        #endregion FORM METHODS
    }
}
