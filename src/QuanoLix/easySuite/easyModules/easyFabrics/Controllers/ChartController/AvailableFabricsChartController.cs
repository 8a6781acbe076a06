using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;
using System.Data;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.ChartController
{
    /// <summary>
    /// Controller for the available fabrics chart. It is the only one that takes its data table
    /// when it is built and that can be made without a module.
    /// </summary>
    public class AvailableFabricsChartController : IChartController
    {
        #region "Constant"
        private const string MODULENAME = "AvailableFabricsChartController.cs";
        #endregion
        #region "Constructor"
        /// <summary>
        /// Set the current chart type ID
        /// </summary>
        /// <param name="charttypeid">The targeted chart type identifier</param>
        public AvailableFabricsChartController(int charttypeid)
        {
            // Only the chart type is set. Status bar, parent and module stay null, so the
            // placement, height and message box helpers do nothing.
            this.currentChartTypeID = charttypeid;
        }
        /// <summary>
        /// Constructor for AvailableFabricsChartController that initializes most used properties
        /// </summary>
        /// <param name="paneltoolbarheight">the toolbar's height</param>
        /// <param name="currentdatatable">the current data</param>
        /// <param name="suitestatusbar">ref to the parent's status bar</param>
        /// <param name="mdiparent">a ref of the mdi parent form</param>
        /// <param name="charttypeid">the current chart type id </param>
        public AvailableFabricsChartController(int paneltoolbarheight, System.Data.DataTable currentdatatable, SuiteStatusBar suitestatusbar, System.Windows.Forms.Form mdiparent, int charttypeid)
        {
            this.panelToolBarHeight = paneltoolbarheight; 
            this.currentDataTable = currentdatatable; 
            this.suiteStatusBar = suitestatusbar;
            // No module is given, so SetPreferences never saves preferences for charts built this
            // way.
            this.mdiParent = mdiparent; this.currentChartTypeID = charttypeid;
        }
        /// <summary>
        /// Constructor for AvailableFabricsChartController that initializes most used properties
        /// </summary>
        /// <param name="suitestatusbar">ref to the parent's status bar></param>
        /// <param name="mdiparent">a ref of the mdi parent form</param>
        /// <param name="charttypeid">the current chart type id </param>
        public AvailableFabricsChartController(SuiteStatusBar suitestatusbar, System.Windows.Forms.Form mdiparent, int charttypeid)
        {
            // Leaves panelToolBarHeight at 0, so GetHeight clamps without any toolbar space taken
            // off.
            this.suiteStatusBar = suitestatusbar; 
            this.mdiParent = mdiparent; 
            this.currentChartTypeID = charttypeid; 
        }
        #endregion
    }
}
