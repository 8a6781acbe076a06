/*
 * Base panel for the embroidery-file module that holds an info panel, a grid or tree view, a panel
 * controller for data loading, save checks and messages, and shared printing objects.
 * InitializeComponent routes Resize, Move, Enter, Leave and GotFocus to virtual handlers that
 * subclasses override. The base LoadPanel(int, string) asks the controller for data, then builds
 * the info panel and then the grid. The set* hooks return true here, so that chain passes unless a
 * subclass overrides them. Closing prompts to save through the controller, and printing hands each
 * page to the current grid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Data;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.TreeViewView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.PanelController;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.PanelView
{
    public class IPanelView : Panel
    {
        public enum Mode { Trial, Standard, Pro };
        /// <summary>
        /// currentPanelType records one of these. The base LoadPanel(int, string) sets ThreadPanel,
        /// and AvailableDesignsPanelView sets AvailableDesigns.
        /// </summary>
        public enum PanelTypes { ThreadPanel, Inventory, Favorites,
                                 Manufacturers, Brands, Threads, ThreadSets, ThreadSetThreads,
                                 Categories, CategoryItems, Columns,
                                 Matches, AvailableThreads, AvailableDesigns };

        #region Constants
        private const string MODULENAME = "IPanelView.cs";
        #endregion

        #region Instance Properties
        /// <summary>
        /// Panel_Resize passes the info panel's bottom edge (Top + Height) to the grid and the tree
        /// view. It resizes them only while an info panel is present.
        /// </summary>
        public IInfoPanelView currentInfoPanelView;
        public SuiteStatusBar suiteStatusBar;
        public Panel parentToolBarPanel;
        /// <summary>
        /// Each panel gets its own logger. The event handlers catch exceptions and log them here
        /// instead of letting them leave the event.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();

        public int optionsPanelWidth;
        public int parentToolBarPanelHeight;
        public string currentFilePath;

        public int currentPanelIndex;
        public PanelTypes currentPanelType;

        public DataTable currentDataTable;

        public IDatagridView currentGrid;
        public ITreeViewView currentTreeViewView;

        private bool isDirty;
        public bool IsDirty { set { isDirty = value; } get { return isDirty; } }

        public easyModule currentModule;

        private int currentModeNumber;
        public int CurrentModeNumber { set { currentModeNumber = value; } get { return currentModeNumber; } }

        private Mode currentMode;
        public Mode CurrentMode { set { currentMode = value; } get { return currentMode; } }

        public Form mdiParent;

        public string currentPanelTitle;

        public IPanelController panelController;
        public DataTable categoriesDataTable;
        public DataTable chartTypesDataTable;
        #endregion

        #region Printing Properties
        /// <summary>
        /// Created with the panel. The dialogs and printerSettings below start null, and
        /// document_PrintPage reads whichever of them has been assigned.
        /// </summary>
        public System.Drawing.Printing.PrintDocument printDocument = new System.Drawing.Printing.PrintDocument();

        public System.Windows.Forms.PageSetupDialog pageSetupDialog;
        public System.Windows.Forms.PrintPreviewDialog printPreviewDialog;
        public System.Windows.Forms.PrintDialog printDialog;
        public System.Drawing.Printing.PrinterSettings printerSettings;
        public bool printSourceMatchHeading = false;
        #endregion

        #region Instance Constructors
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Runs for any subclass constructor that names no base constructor, so such subclasses
        /// start with a plain IPanelController that they may replace.
        /// </summary>
        public IPanelView()
        {
            InitializeComponent();
            panelController = new QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.PanelController.IPanelController();
        }

        /// <summary>
        /// Each constructor runs InitializeComponent first, so the event handlers are wired before
        /// any field is set. It then builds an IPanelController from the same arguments it stores.
        /// </summary>
        public IPanelView(int optionspanelwidth, string filepath, DataTable currentdatatable, QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar)
        {
            InitializeComponent();

            this.optionsPanelWidth = optionspanelwidth;
            this.currentFilePath = filepath;
            this.currentDataTable = currentdatatable;
            this.suiteStatusBar = suitestatusbar;
            this.panelController = new QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.PanelController.IPanelController(optionspanelwidth, filepath, currentdatatable, suitestatusbar);
        }

        public IPanelView(int parentToolBarPanelheight, string filepath, QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            InitializeComponent();

            this.parentToolBarPanelHeight = parentToolBarPanelheight;
            this.currentFilePath = filepath;
            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;
            this.panelController = new QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.PanelController.IPanelController(parentToolBarPanelheight, filepath, suitestatusbar, currentmodule);
        }

        public IPanelView(QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            InitializeComponent();

            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.panelController = new QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.PanelController.IPanelController(suitestatusbar, mdiparent, currentmodule);

        }

        public IPanelView(int parentToolBarPanelheight, string filepath, QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, DataTable categoriesdatatable, DataTable charttypesdatatable)
        {
            InitializeComponent();

            this.parentToolBarPanelHeight = parentToolBarPanelheight;
            this.currentFilePath = filepath;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.categoriesDataTable = categoriesdatatable;
            this.chartTypesDataTable = charttypesdatatable;

            this.panelController = new QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.PanelController.IPanelController(parentToolBarPanelheight, filepath, suitestatusbar, mdiparent, currentmodule);
        }
        #endregion

        #region Protected Methods
        /// <summary> 
        ///  Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Enter, Leave and GotFocus all go to Panel_Activated, so the status bar is refreshed
        /// whenever focus moves into or out of the panel. Resize and Move go to virtual handlers,
        /// so subclass overrides take effect. The client area starts at 292x266.
        /// </summary>
        public void InitializeComponent()
        {
            //
            // IPanel
            //
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IPanelView));
            this.SuspendLayout();
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Top = 0;
            this.Name = "IPanel";
            this.Text = "EmbroideryDesign Panel";
            this.Resize += new System.EventHandler(this.Panel_Resize);
            this.Move += new System.EventHandler(this.Panel_Move);
            this.Leave += new System.EventHandler(this.Panel_Activated);
            this.Enter += new System.EventHandler(this.Panel_Activated);
            this.GotFocus += new System.EventHandler(this.Panel_Activated);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        #region Instance Methods
        public virtual void Panel_Load(object sender, EventArgs e)
        {
            // Pages go to document_PrintPage only after this has run; InitializeComponent does not
            // wire Panel_Load to any event.
            printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.document_PrintPage);
            if (panelController != null)
            {
                panelController.WindowName = this.Text;
            }
        }
        public virtual void Panel_Activated(object sender, EventArgs e)
        {
            // The info panel first re-enables its buttons. Then the info panel, grid and tree view
            // each write the status bar in that order, and any that are null are skipped.
            try
            {
                if (currentInfoPanelView != null)
                {
                    currentInfoPanelView.EnableButtons();
                    currentInfoPanelView.SetStatusBar();
                }

                if (currentGrid != null)
                {
                    currentGrid.SetStatusBar();
                }

                if (currentTreeViewView != null)
                {
                    currentTreeViewView.SetStatusBar();
                }
            }
            catch (Exception p_ex)
            {
                errorLogger.LogError(MODULENAME, "Panel_Activated()", p_ex.Message, p_ex.StackTrace, p_ex);
            }
        }

        public virtual void Panel_Move(object sender, EventArgs e)
        {

        }

        public virtual void Panel_Resize(object sender, EventArgs e)
        {
            try
            {
                // The grid and tree view get the client width, the client height less the status
                // bar plus 2, and the info panel's bottom edge. With the default 292x266 client
                // area and a 22-pixel status bar, the height passed is 266 - 22 + 2 = 246.
                if (currentGrid != null)
                {
                    if (suiteStatusBar != null)
                    {
                        if (currentInfoPanelView != null)
                        {
                            currentGrid.resizeGrid(ClientSize.Width, ClientSize.Height - suiteStatusBar.Height + 2, currentInfoPanelView.Top + currentInfoPanelView.Height);
                        }
                    }
                }

                if (currentTreeViewView != null)
                {
                    if (suiteStatusBar != null)
                    {
                        if (currentInfoPanelView != null)
                        {
                            currentTreeViewView.resizeTreeViewView(ClientSize.Width, ClientSize.Height - suiteStatusBar.Height + 2, currentInfoPanelView.Top + currentInfoPanelView.Height);
                        }
                    }
                }

                // The info panel is resized only when a grid exists, because its third argument is
                // the grid's left spacer plus its row header width. A panel with only a tree view
                // leaves this to the subclass.
                if (currentInfoPanelView != null)
                {
                    if (currentGrid != null)
                    {
                        currentInfoPanelView.ResizePanel(Width, 0, currentGrid.spacerLeft + currentGrid.RowHeaderWidth);
                    }
                }
                this.Refresh();
            }
            catch (Exception p_ex)
            {
                errorLogger.LogError(MODULENAME, "Panel_Resize()", p_ex.Message, p_ex.StackTrace, p_ex);
            }
        }

        /// <summary>
        /// The CancelEventArgs is cancelled only when the user chose to save and the save
        /// failed. Otherwise closing goes ahead.
        /// </summary>
        public virtual void Panel_Closing(object sender, CancelEventArgs e)
        {
            bool p_saveflag = false;
            bool p_isSaveNeeded = false;

            // Without a controller no save is considered needed, so closing goes ahead with no
            // prompt.
            if (panelController != null)
            {
                p_isSaveNeeded = panelController.isSaveNeeded();
            }

            if (p_isSaveNeeded)
            {
                // The prompt text needs the info panel's chart title. With no info panel nothing
                // is asked, and closing proceeds even when a save is needed.
                if (currentInfoPanelView != null)
                {
                    string p_displaytext = "Do you want to save changes to " + currentInfoPanelView.labelChartTitle.Text + "?";
                    string p_caption = "Save";

                    // panelController is non-null here, since p_isSaveNeeded can only be true
                    // after the controller answered.
                    DialogResult p_result = panelController.DisplayMessage(p_displaytext, p_caption, MessageBoxButtons.YesNo);
                    if (p_result == DialogResult.Yes)
                    {
                        p_saveflag = panelController.SavePanel();
                        if (!p_saveflag) { e.Cancel = true; }
                    }
                    else
                    {
                        // Answering No clears all dirty flags through the controller and leaves
                        // e.Cancel untouched, so closing proceeds.
                        panelController.setAllDirtyFlag(false);
                    }
                }
            }
        }

        public virtual bool LoadPanel(string fileName)
        {
            bool p_returnflag = false;

            // Always loads panel index 0.
            p_returnflag = LoadPanel(0, fileName);
            return p_returnflag;
        }

        public virtual bool LoadPanel(int panelIndex, string fileName)
        {
            bool p_returnflag = false;

            // The index and path are stored before the controller is asked for data, and the type
            // is set to ThreadPanel whatever the subclass.
            this.currentPanelIndex = panelIndex;
            this.currentFilePath = fileName;
            this.currentPanelType = PanelTypes.ThreadPanel;
            if (panelController != null)
            {
                p_returnflag = panelController.setData(panelIndex);
            }

            // The info panel is built before the grid. If setData or setInfoPanelView fails, the
            // later steps are skipped, but the panel is still shown.
            if (p_returnflag)
            {
                p_returnflag = setInfoPanelView();
                if (p_returnflag)
                {
                    p_returnflag = setGrid();
                }
            }

            this.Visible = true;
            return p_returnflag;
        }

        public virtual bool LoadPanel()
        {
            // Reloads using the panel's current bounds. The result depends on the subclass
            // override of the three-argument LoadPanel, since the base one only returns true.
            return LoadPanel(Width, Height, Top);
        }

        /// <summary>
        /// These hooks do nothing and return true, so a subclass that leaves one unoverridden does
        /// not stop the load chain.
        /// </summary>
        public virtual bool LoadPanel(int optionsPanelWidth, int height)
        {
            return true;
        }

        public virtual bool LoadPanel(int optionsPanelWidth, int height, int top)
        {
            return true;
        }

        public virtual bool setInfoPanelView()
        {
            return true;
        }

        public virtual bool setInfoPanelView(int panelIndex)
        {
            return true;
        }

        public virtual bool setGrid()
        {
            return true;
        }

        public virtual bool setGrid(int panelIndex)
        {
            return true;
        }

        public virtual bool setTreeViewView()
        {
            return true;
        }

        public virtual bool setTreeViewView(int panelIndex)
        {
            return true;
        }

        /// <summary>
        /// Only forwards to the controller; with no controller nothing happens.
        /// </summary>
        public virtual void SetCurrentChartsDataGrid(QuanoLix.easySuite.easyModules.easyEmbFile.Views.ChartView.IChartView currentchart)
        {
            if (panelController != null)
            {
                panelController.SetCurrentChartsDataGrid(currentchart);
            }
        }

        public virtual void document_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Runs once per printed page and names the document after the panel's Text.
            if (printDocument != null)
            {
                printDocument.DocumentName = this.Text;
            }

            // The print dialog's settings take priority over the page-setup dialog's. If neither
            // exists, printerSettings keeps whatever it held before.
            if (printDialog != null)
            {
                printerSettings = printDialog.PrinterSettings;
            }
            else if (pageSetupDialog != null)
            {
                printerSettings = pageSetupDialog.PrinterSettings;
            }

            // Only the grid prints; with no grid the handler draws nothing on the page.
            if (currentGrid != null)
            {
                currentGrid.Print(sender, e, pageSetupDialog, printPreviewDialog, printDialog, printerSettings, printSourceMatchHeading);
            }
        }

        public virtual string getRowIDColumnName()
        {
            // Returns an empty string when there is no controller.
            string p_returnstring = "";

            if (panelController != null)
            {
                p_returnstring = panelController.getRowIDColumnName();
            }
            return p_returnstring;
        }
        #endregion
    }
}
