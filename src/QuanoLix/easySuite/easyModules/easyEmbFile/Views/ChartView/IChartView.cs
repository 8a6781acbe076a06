/*
 * Main declaration of the chart form. It holds the chart controller, the child views, the module
 * and MDI context, and the dirty, mode and chart-type state used by the other partial files. Both
 * constructors build the designer layout, set the chart type to DesignsChart and the type ID to
 * 14, and create the controller. The second constructor also stores the toolbar height, status
 * bar, MDI parent and module and passes them on to the controller.
 */
#region Using directives

using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;

using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ChartController;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.TreeViewView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.LinksView;
using QuanoLix.easySuite.Views.StatusBarView;
using System.Drawing.Printing;




#endregion

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ChartView
{
	public partial class IChartView : System.Windows.Forms.Form
	{
		private const string MODULENAME = "IChartView.cs";
		private const string MENU_ITEM_NAME = "&I";
		
		#region Variables
		public IChartController chartController;
		public ITreeViewView currentTreeViewView;
		public ILinksView currentLinksView;
		public IAddEditFormView currentForm;
        public IInfoPanelView currentInfoPanelView;
        public IDatagridView currentGrid;

        #region Chart data
        public easyModule currentModule;
        public DataRow currentDataRow;
        public string currentFilePath;
        public string currentChartTitle;
        #endregion
		
		
        public Form mdiParent;
    	public SuiteStatusBar suiteStatusBar;
    	public int currentChartNumber;

        public int panelToolBarHeight;
        public Panel panelToolBarPanel;
		public int currentID;
		public int currentChartIndex;

		/// <summary>
		/// The form's own dirty flag; isSaveNeeded checks it before the child views.
		/// </summary>
		private bool isDirty;
        private int currentModeNumber;
        private Mode currentMode;
        private ChartTypes currentChartType;
        /// <summary>
        /// SaveColumnData loads its column rows by this ID.
        /// </summary>
        private int currentChartTypeID;
		#endregion
		
		#region Properties
		public bool IsDirty
		{
			get { return isDirty; }
			set { isDirty = value; }
		}
		
		public int CurrentModeNumber
		{
			get { return currentModeNumber; }
			set { currentModeNumber = value; }
		}
		
		public Mode CurrentMode
		{
			get { return currentMode; }
			set { currentMode = value; }
		}
		
		public ChartTypes CurrentChartType
		{
			get { return currentChartType; }
			set { currentChartType = value; }
		}
		
		public int CurrentChartTypeID
		{
			get { return currentChartTypeID; }
			set { currentChartTypeID = value; }
		}
		#endregion
		
		public ErrorLogger errorLogger = new ErrorLogger();
		public bool hasReset = false;
		/// <summary>
		/// When set, Form_Closing skips the save prompt.
		/// </summary>
		public bool isDeleting = false;
		
		/// <summary>
		/// This constructor leaves mdiParent, suiteStatusBar and currentModule unset, so the
		/// handlers' null checks skip that work.
		/// </summary>
		public IChartView() 
		{
			// This call is required by designer.
			InitializeComponent();
	        currentChartType = ChartTypes.DesignsChart;
	        // Parsing the enum name back gives the same value, so the ID is
	        // EmbroideryDesignChart's 14 even though the type is DesignsChart (15).
	        currentChartTypeID = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.EmbroideryDesignChart.ToString());
	        chartController = new IChartController(currentChartTypeID);
		}

		public IChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent,
		                  easyModule currentmodule)
		{
			// This call is required by designer.
			InitializeComponent();
	        currentChartType = ChartTypes.DesignsChart;
	        currentChartTypeID = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.EmbroideryDesignChart.ToString());
	        
            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            chartController = new IChartController(paneltoolbarheight, suitestatusbar, mdiparent, 
                                                      currentmodule, currentChartTypeID);
		}

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            // The controller reference is dropped on every Dispose call, whether or not disposing
            // is true; the handlers check it for null.
            chartController = null;
            base.Dispose(disposing);
        }
        #endregion Dispose
		
		
		#region Enumerator for ChartTypes
        /// <summary>
        /// Values are explicit, and casting them to int gives the stored type ID. Form_Closing
        /// chooses what to reload by these types.
        /// </summary>
        public enum ChartTypes
        {
            EmbroideryDesignChart = 14,
            DesignsChart = 15,
            CategoryItems = 9,
            Columns = 10,
            AvailableDesigns = 16,
            Ratings = 17,
            Keywords = 18,
            CategoryItemDesignsChart = 19,
            KeywordDesignsChart = 20
        }
        #endregion
		
		#region Enumerator for Mode
        public enum Mode
        {
            Trial,
            Standard,
            Pro
        }
        #endregion
		

		#region Set & Get Chart Preferences
		/// <summary>
		/// WindowState.ToString() gives text such as "Maximized", which getWindowState(string)
		/// reads back without regard to case.
		/// </summary>
		public void SetPreferences()
	    {
	    	if (chartController != null) {
				chartController.SetPreferences(this.Location.X, this.Location.Y,
				                               this.Size.Width, this.Size.Height, this.WindowState.ToString());
			}
	    }
		#endregion Set & Get Chart Preferences
		

		
	}
}
