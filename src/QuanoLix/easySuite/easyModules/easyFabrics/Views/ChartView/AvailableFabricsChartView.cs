/*
 * Builds the chart window for the Available Fabrics chart type. Each constructor fixes the chart
 * type and its integer ID, then creates an AvailableFabricsChartController with that ID and
 * whatever context the caller supplied. LoadChart runs the inherited data and grid steps and adds
 * an AvailableFabricsInfoPanelView. It then places and shows the window. getRowIDColumnName names
 * the key column by reading it from a Fabrics data object.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.TreeViewController;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.TreeViewView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.LinksView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.ChartController;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.ChartView;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.ChartView
{
    /// <summary>
    /// Represents the view for displaying the available Fabrics.
    /// </summary>
    public class AvailableFabricsChartView : IChartView
    {
        private const string MODULENAME = "AvailableFabricsChartView.cs";
        private const string MENU_ITEM_NAME = "&Available Fabrics";

        public AvailableFabricsChartView()
            : base()
        {
            InitializeComponent();

            this.CurrentChartType = IChartView.ChartTypes.AvailableFabrics;
            // Parsing the member's own name gives back the same member, so CurrentChartTypeID ends
            // up as the underlying integer of ChartTypes.AvailableFabrics. The controller is built
            // with that ID, so the ID must be set before the next line.
            CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.AvailableFabrics.ToString());
            this.chartController = new AvailableFabricsChartController(this.CurrentChartTypeID);
        }

        /// <summary>
        /// Passes the toolbar height, data table, status bar and MDI parent straight to the
        /// controller; this constructor does not store them on the view itself.
        /// </summary>
        public AvailableFabricsChartView(int paneltoolbarheight, DataTable currentdatatable, SuiteStatusBar suitestatusbar, System.Windows.Forms.Form mdiparent)
            : base()
        {
            InitializeComponent();

            this.CurrentChartType = IChartView.ChartTypes.AvailableFabrics;
            CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.AvailableFabrics.ToString());
            this.chartController = new AvailableFabricsChartController(paneltoolbarheight, currentdatatable, suitestatusbar, mdiparent, this.CurrentChartTypeID);
        }

        /// <summary>
        /// Overload for callers that have no toolbar height or table: only the status bar and MDI
        /// parent reach the controller.
        /// </summary>
        public AvailableFabricsChartView(SuiteStatusBar suitestatusbar, System.Windows.Forms.Form mdiparent)
            : base()
        {
            InitializeComponent();

            this.CurrentChartType = IChartView.ChartTypes.AvailableFabrics;
            CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.AvailableFabrics.ToString());
            this.chartController = new AvailableFabricsChartController(suitestatusbar, mdiparent, this.CurrentChartTypeID);
        }

        #region Event Handlers

        /// <summary>
        /// Empty override: nothing runs when this chart loads, and the base version is not called.
        /// </summary>
        public override void Form_Load(object sender, EventArgs e)
        {
        }

        public override void Form_Closing(object sender, CancelEventArgs e)
        {
        }

        #endregion Event Handlers

        /// <summary>
        /// Load the chart.
        /// </summary>
        /// <returns>A value indicating whether the chart was created successfully.</returns>
        public override bool LoadChart(int optionsPanelWidth, int height, int top)
        {
            bool returnValue = false;

            returnValue = setData(); 
            // `&=` on a bool still evaluates its right-hand side, so setGrid and setInfoPanelView
            // run even after an earlier step returned false. The final result is true only when
            // all three steps returned true.
            returnValue &= setGrid();
            returnValue &= setInfoPanelView();

            // The window sits 2 pixels in from the container's top-left corner, with the caller's
            // width and height.
            this.Location = new Point(2, 2);
            this.Size = new System.Drawing.Size(optionsPanelWidth, height);

            this.Visible = true;
            return returnValue;
        }

        /// <summary>
        /// Gives the new panel the tree view, status bar, module and MDI parent held by the view.
        /// It then initialises the panel, sizes it to the view's current width and adds it as a
        /// child control. Returns true in every case, so this step never makes LoadChart report
        /// failure.
        /// </summary>
        public override bool setInfoPanelView()
        {
            this.currentInfoPanelView = new AvailableFabricsInfoPanelView(this.currentTreeViewView,
                                                                 this.suiteStatusBar,
                                                                 currentModule,
                                                                 this.mdiParent);

            if (this.currentInfoPanelView != null)
            {
                this.currentInfoPanelView.mdiParent = this.mdiParent;
                this.currentInfoPanelView.InitializePanel();
                this.currentInfoPanelView.ResizePanel(this.Width);
                this.Controls.Add(this.currentInfoPanelView);
            }
            return true;
        }

        public override string getRowIDColumnName()
        {
            string returnValue = "";
            // A Fabrics data object is created only to read its FIELD_FABRICID column name, and it
            // is released straight after.
            Fabrics daoFabrics = new Fabrics();
            returnValue = daoFabrics.FIELD_FABRICID;
            daoFabrics = null;
            return returnValue;

        }
    }
}
