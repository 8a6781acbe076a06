/*
 * Base form for the module's chart windows. It holds a chart controller and forwards data loading,
 * saving, row queries and preferences to it. The grid and info panel views that the controller
 * returns become child controls. The file loaders run data, info panel and grid in that order,
 * stop at the first step that fails, and apply saved window placement afterwards. Resizing lays
 * the info panel across the top with the grid under it, and keeps a normal window below the
 * parent's toolbar band. On closing the form asks whether to save; once it is closed it tells the
 * owning module, so the module can update its unsaved-data state and its list of open charts.
 */
#region Using directives
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ChartController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ConvertView;
#endregion

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView
{
	/// <summary>
	/// Summary description for IChartView.
	/// </summary>
	public class IChartView : Form
	{
        #region MODULE FIELDS
        /// <summary>
        /// Passed as the source name with every error this class logs.
        /// </summary>
        private const string MODULENAME = "IChartView.cs";

        /// <summary>
        /// Each chart has its own logger; the event handlers here log exceptions through it instead
        /// of letting them leave the handler.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();
        #endregion

        #region CLASS FIELDS
        /// <summary>
        /// Does the chart's work. Every forwarding method below checks it for null and then returns
        /// false, an empty name or zero rows.
        /// </summary>
        public IChartController chartController;

        /// <summary>
        /// Set by SetInfoPanelView. Layout, the save question and closing read it, so it stays null
        /// until loading reaches that step.
        /// </summary>
        public IInfoPanelView currentInfoPanelView;
        public SuiteStatusBar suiteStatusBar;

        /// <summary>
        /// When it is set, its height goes to ResizePanel; nothing in this class assigns it, so
        /// that height is otherwise 0.
        /// </summary>
        public Panel panelToolBar;
        public ConvertOptionsView convertOptionsView;

        /// <summary>
        /// Set by Form_GotFocus and cleared by Form_LostFocus.
        /// </summary>
        public bool hasReset = false;
        public bool previouslyMaximized = false;

        public int widthMargin = 10;
        public int heightMargin = 2;
        public int optionsPanelWidth;
        /// <summary>
        /// Height of the parent's toolbar band. Form_Move and SetHeight keep a normal window's Top
        /// at or below it. It is 0 when the constructor used doesn't supply it.
        /// </summary>
        public int panelToolBarHeight;
        public string currentFilePath;
        public int previousChartIndex;
        /// <summary>
        /// Set by LoadChart(int, string), and passed to the module's ClearOpenedChartsItem once the
        /// chart closes.
        /// </summary>
        public int currentChartIndex;
        public int currentChartViewNumber;

        /// <summary>
        /// Member order matters: constructors store the numeric value in currentChartTypeID
        /// (DesignChart 0, AvailableThreads 12), so inserting a member shifts every ID after it.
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
            AvailableThreads,
            // Names no chart: no view of the module is of this type
            Unknown
        }

        public ChartTypes currentChartType;
        /// <summary>
        /// Sent to the module's UpdateUnsavedDataInOpenCharts when the chart closes.
        /// </summary>
        public int currentChartTypeID;
        public int currentID;
        public DataTable currentDataTable;

        /// <summary>
        /// Filled by SetChildGrid but, unlike the main grid, never added to the form's controls.
        /// </summary>
        public IDatagridView currentChildDatagridView;
        /// <summary>
        /// Main grid. SetGrid adds it to the form, Form_Resize places it below the info panel, and
        /// printing and Form_Closed use it.
        /// </summary>
        public IDatagridView currentDatagridView;

        public enum Mode
        {
            Trial,
            Standard,
            Pro
        }

        private bool isDirty = false;
        /// <summary>
        /// Only the view's own flag: IsSaveNeeded asks the controller instead, and SetAllDirtyFlag
        /// sets both.
        /// </summary>
        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        #endregion

        #region MODE FIELDS
        /// <summary>
        /// Owning module. It is null after the parameterless constructor, and every call on it is
        /// then skipped.
        /// </summary>
        public easyModule currentModule;
        // Set while the module closes the chart: the suite cannot keep the module, so a cancelled save doesn't keep the chart.
        public bool isModuleClosing = false;
        // Set when the chart's save question was last answered No: the edits go once the chart is closed.
        protected bool isSaveDeclined = false;

        private int currentModeNumber;
        public int CurrentModeNumber
        {
            get { return currentModeNumber; }
            set { currentModeNumber = value; }
        }

        private Mode currentMode;
        public Mode CurrentMode
        {
            get { return currentMode; }
            set { currentMode = value; }
        }
        #endregion

        /// <summary>
        /// Parent form. Its client area bounds the chart in SetHeight, SetLocation and Form_Move,
        /// and it owns the chart's message boxes.
        /// </summary>
        public Form mdiParent;
        public String currentChartViewTitle;

        #region PAGE SETUP FIELDS
        public PageSetupDialog pageSetupDialog;
        public System.Drawing.Printing.PrintDocument printDocument = new System.Drawing.Printing.PrintDocument();
        #endregion

        #region PRINT PREVIEW FIELDS
        public PrintPreviewDialog printPreviewDialog;
        #endregion

        #region PRINT FIELDS
        public PrintDialog printDialog;
        /// <summary>
        /// Replaced on each printed page by the print dialog's settings, or else the page setup
        /// dialog's; it keeps its last value when neither dialog is set.
        /// </summary>
        public PrinterSettings printerSettings;
        public bool printSourceMatchHeading = false;
        #endregion

        #region CLASS CONTROLS
        public System.Windows.Forms.Panel parentToolBarPanel;

        #region BUTTON PANEL CONTROLS
        /// <summary>
        /// InitializeComponent creates it hidden at 10 by 10, with all four buttons at the same
        /// point (2, 2) inside it.
        /// </summary>
        public System.Windows.Forms.Panel panelButtons;
        #region OpenChart
        public System.Windows.Forms.Button buttonFilterOptions;
        #endregion

        #region FindMatchingThread
        public System.Windows.Forms.Button buttonAcceptMatch;
        #endregion

        public System.Windows.Forms.Button buttonOK;
        public System.Windows.Forms.Button buttonCancel;
        #endregion
        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Builds a generic controller with no toolbar, status bar or module. The chart type ID
		/// keeps the field default 0, which is DesignChart's value.
		/// </summary>
		public IChartView()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            chartController = new QuanoLix.easySuite.easyModules.easyThreads.Controllers.ChartController.IChartController();
		}

		/// <summary>
		/// The controller receives the same four values this view stores.
		/// </summary>
		public IChartView(int paneltoolbarheight, 
                          SuiteStatusBar suitestatusbar,
                          Form mdiparent,
                          easyModule currentmodule)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            chartController = 
            new QuanoLix.easySuite.easyModules.easyThreads.Controllers.ChartController.IChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule);

            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;

            currentChartTypeID = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.DesignChart.ToString());
		}

		/// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only the designer container is disposed here; base.Dispose disposes the form and the
            // controls it holds.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		public void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IChartView));
			this.panelButtons = new System.Windows.Forms.Panel();
			this.buttonFilterOptions = new System.Windows.Forms.Button();
			this.buttonAcceptMatch = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.printDocument = new System.Drawing.Printing.PrintDocument();
			this.panelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelButtons
			// 
			this.panelButtons.BackColor = System.Drawing.SystemColors.Control;
			this.panelButtons.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelButtons.Controls.Add(this.buttonFilterOptions);
			this.panelButtons.Controls.Add(this.buttonAcceptMatch);
			this.panelButtons.Controls.Add(this.buttonOK);
			this.panelButtons.Controls.Add(this.buttonCancel);
			this.panelButtons.Location = new System.Drawing.Point(2, 2);
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(10, 10);
			this.panelButtons.TabIndex = 0;
			this.panelButtons.Visible = false;
			// 
			// buttonFilterOptions
			// 
			this.buttonFilterOptions.BackColor = System.Drawing.SystemColors.Control;
			this.buttonFilterOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonFilterOptions.Location = new System.Drawing.Point(2, 2);
			this.buttonFilterOptions.Name = "buttonFilterOptions";
			this.buttonFilterOptions.Size = new System.Drawing.Size(110, 23);
			this.buttonFilterOptions.TabIndex = 1;
			this.buttonFilterOptions.Text = "&Filter Options...";
			this.buttonFilterOptions.UseVisualStyleBackColor = false;
			this.buttonFilterOptions.Click += new System.EventHandler(this.buttonFilterOptions_Click);
			this.buttonFilterOptions.AutoSize = true;
			// 
			// buttonAcceptMatch
			// 
			this.buttonAcceptMatch.BackColor = System.Drawing.SystemColors.Control;
			this.buttonAcceptMatch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonAcceptMatch.Location = new System.Drawing.Point(2, 2);
			this.buttonAcceptMatch.Name = "buttonAcceptMatch";
			this.buttonAcceptMatch.Size = new System.Drawing.Size(110, 23);
			this.buttonAcceptMatch.TabIndex = 2;
			this.buttonAcceptMatch.Text = "&Accept Match";
			this.buttonAcceptMatch.UseVisualStyleBackColor = false;
			this.buttonAcceptMatch.Visible = false;
			this.buttonAcceptMatch.Click += new System.EventHandler(this.buttonAcceptMatch_Click);
			this.buttonAcceptMatch.AutoSize = true;
			// 
			// buttonOK
			// 
			this.buttonOK.BackColor = System.Drawing.SystemColors.Control;
			this.buttonOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonOK.Location = new System.Drawing.Point(2, 2);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(85, 23);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "&OK";
			this.buttonOK.UseVisualStyleBackColor = false;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			this.buttonOK.AutoSize = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.BackColor = System.Drawing.SystemColors.Control;
			this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonCancel.Location = new System.Drawing.Point(2, 2);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(85, 23);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.UseVisualStyleBackColor = false;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			this.buttonCancel.AutoSize = true;
			// 
			// printDocument
			// 
			this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.document_PrintPage);
			// 
			// IChartView
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.panelButtons);
			this.HelpButton = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "IChartView";
			this.ShowInTaskbar = false;
			this.Text = "Thread Chart";
			this.Load += new System.EventHandler(this.Form_Load);
			this.Activated += new System.EventHandler(this.Form_Activated);
			// Mono leaves out Activated for a chart picked from the Window menu that it never deactivated (one a recent entry or
			// File > New opened behind the chart in front); the focus it gives the chart makes it the current chart all the same.
			this.GotFocus += new System.EventHandler(this.Form_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Closing);
			this.Closed += new System.EventHandler(this.Form_Closed);
			this.Resize += new System.EventHandler(this.Form_Resize);
			this.TextChanged += new System.EventHandler(this.IChartView_TextChanged);
			this.panelButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        #region FORM METHODS
        /// <summary>
        /// Turns on scrolling so a grid larger than the client area can still be reached, then lays
        /// out once through Form_Resize.
        /// </summary>
        public virtual void Form_Load(System.Object sender, System.EventArgs e)
        {
            try
            {
                HScroll = true;
                VScroll = true;
                this.AutoScroll = true;
                this.Form_Resize(sender, e);
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// InitializeComponent also wires this to GotFocus, so one activation can run it twice.
        /// Each run tells the module first, then raises this chart above its siblings.
        /// </summary>
        public virtual void Form_Activated(System.Object sender, System.EventArgs e)
        {
            try
            {
                if (currentModule != null)
                {
                    currentModule.Form_Activate(sender, e);
                }

                this.BringToFront();
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Form_Activated()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Only the first call after a LostFocus changes anything; later calls find hasReset
        /// already set.
        /// </summary>
        public virtual void Form_GotFocus(System.Object sender, System.EventArgs e)
        {
            try
            {
                if (!hasReset)
                {
                    hasReset = true;
                }
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Form_GotFocus()", ex.Message, ex.StackTrace, ex);
            }
        }

        public virtual void Form_LostFocus(System.Object sender, System.EventArgs e)
        {
            try
            {
                hasReset = false;
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Form_LostFocus()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Called here from Form_Resize when a normal window's Top is above the toolbar band. In a
        /// normal window it raises Left to at least 0 and Top to at least panelToolBarHeight.
        /// Otherwise it sets the height to the parent's client height.
        /// </summary>
        public virtual void Form_Move(System.Object sender, System.EventArgs e)
        {
            try
            {
                int xmin, ymin;

                if (WindowState == FormWindowState.Normal)
                {
                    xmin = 0;
                    ymin = panelToolBarHeight;

                    if (Left < xmin)
                    {
                        Left = xmin;
                    }

                    if (Top < ymin)
                    {
                        Top = ymin;
                    }

                    // A window already below the band moves down one more band height and loses
                    // the band and status bar heights: Top 40, band 30, status bar 20 and Height
                    // 400 give Top 70 and Height 350.
                    if (Top > panelToolBarHeight)
                    {
                        Top = Top + panelToolBarHeight;
                        Height = Height - panelToolBarHeight - suiteStatusBar.Height;
                    }
                }
                else
                {
                    if (mdiParent != null)
                    {
                        Height = mdiParent.ClientSize.Height;
                    }
                }
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Form_Move()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Lays out in this order: info panel, grid below it, group column bounds, then the
        /// parent's toolbar brought to front. A normal window that ends up above the toolbar band
        /// is moved down and has its height capped.
        /// </summary>
        public virtual void Form_Resize(System.Object sender, System.EventArgs e)
        {
            try
            {
                int toolbarHeight, ydiff, topbarHeight;

                if (currentInfoPanelView != null)
                {
                    toolbarHeight = 0;
                    if (panelToolBar != null)
                        toolbarHeight = panelToolBar.Height;

                    if (currentDatagridView != null)
                    {
                        // The panel gets the client width less 8 pixels, the same width given to
                        // the grid below.
                        currentInfoPanelView.ResizePanel(ClientSize.Width - 8, toolbarHeight, currentDatagridView.spacerLeft + currentDatagridView.RowHeaderWidth);
                    }
                }

                if (currentDatagridView != null)
                {
                    topbarHeight = ClientSize.Height;
                    // When maximized, the grid height loses the status bar height less 4 pixels: a
                    // client height of 600 and a status bar of 22 give 582.
                    if (WindowState == FormWindowState.Maximized)
                    {
                        topbarHeight = ClientSize.Height - suiteStatusBar.Height + 4;
                    }
                    // The grid's top is the info panel's bottom, so the panel has to be resized
                    // before this call.
                    currentDatagridView.resizeGrid(ClientSize.Width - 8, topbarHeight, currentInfoPanelView.Top + currentInfoPanelView.Height);
                }

                if (currentInfoPanelView != null)
                {
                    currentInfoPanelView.SetGroupColumnsBounds();
                }

                if (currentModule != null)
                {
                    // Brings the parent's toolbar control back in front of this chart after the
                    // resize. An index at or past the parent's control count is skipped.
                    int index = currentModule.getControlIndex("panelToolBar");
                    if (mdiParent != null)
                    {
                        if (mdiParent.Controls.Count > index)
                        {
                            mdiParent.Controls[index].BringToFront();
                        }
                    }
                }

                if (Top < panelToolBarHeight && WindowState == FormWindowState.Normal)
                {
                    Form_Move(sender, e);
                    SetHeight();
                }
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Form_Resize()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Asks whether to save unsaved changes before the chart closes. Unless a save was
        /// cancelled, it clears the associations panel; it clears the status bar text.
        /// </summary>
        public virtual void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool cancelEvent = false;

            string tempMsg;
            bool saveIsNeeded;
            string saveMsg;
            DialogResult customResult;

            if (currentInfoPanelView != null)
            {
                tempMsg = "Closing Chart . . . ";
                currentInfoPanelView.SetStatusBar_Process(tempMsg);
            }

            // The question is asked only when the controller reports unsaved changes; a No answer
            // lets the close go on without saving.
            saveIsNeeded = IsSaveNeeded();
            if (saveIsNeeded)
            {
                saveMsg = GetSaveMessage();
                customResult = MsgBox(saveMsg, "Save", MessageBoxButtons.YesNo);
                // Declining the save drops the unsaved edits once the chart is closed (Form_Closed): a later
                // chart may still cancel File > Exit, and this one then keeps them, shown and stored alike.
                isSaveDeclined = customResult != DialogResult.Yes;
                if (customResult == DialogResult.Yes)
                {
                    if (currentModule != null)
                    {
                        // Without a file menu utility the save is skipped. A utility of another
                        // type makes the cast throw, and this handler catches nothing.
                        if (currentModule.fileMenuUtility != null)
                        {
                            // Saving goes the way of the module's File > Save, for this chart: the
                            // chart in front may be another, and while the suite or the module
                            // closes the menu item is not offered.
                            ((QuanoLix.easySuite.easyModules.easyThreads.Controllers.MenuUtility.FileMenu)currentModule.fileMenuUtility).SaveChart(this, sender, new System.EventArgs());
                        }
                    }

                    // A save cancelled in its dialog leaves the chart changed, and open, unless its module closes.
                    cancelEvent = IsSaveNeeded() && !isModuleClosing;
                    e.Cancel = cancelEvent;
                }
            }


            // So the associations panel is reset to 0 only for a chart whose close was not
            // cancelled.
            if (currentModule != null && !cancelEvent)
            {
                currentModule.UpdateAssociationsPanel(0);
            }

            if (currentInfoPanelView != null)
            {
                // Runs even for a cancelled close, so the "Closing Chart" text never stays behind.
                currentInfoPanelView.SetStatusBar_Process("");
            }
        }

        /// <summary>
        /// Drops the edits declined and tells the module the chart is gone, once it is closed: a chart
        /// that answered its question stays open, and one of the module's charts, with its edits, when
        /// a later chart cancels File > Exit.
        /// </summary>
        public virtual void Form_Closed(object sender, System.EventArgs e)
        {
            // Clears the dirty flags on the view and the controller first, so they are already
            // clear when UpdateUnsavedDataInOpenCharts runs below.
            if (isSaveDeclined)
            {
                SetAllDirtyFlag(false);
                if (currentDatagridView != null)
                {
                    currentDatagridView.GetDataTable();
                }
            }
            if (currentModule != null)
            {
                // The type ID and the index tell the module which chart this is. The index is 0
                // unless LoadChart(int, string) set it.
                currentModule.UpdateUnsavedDataInOpenCharts(currentChartTypeID);
                currentModule.ClearOpenedChartsItem(currentChartIndex);
            }
        }

        /// <summary>
        /// Keeps currentChartViewTitle in step with the caption whenever Text changes.
        /// </summary>
        public virtual void IChartView_TextChanged(object sender, System.EventArgs e)
        {
            currentChartViewTitle = this.Text;
        }
        #endregion

        #region CONTROL METHODS

        #region INFOPANEL CONTROL METHODS

        #region OpenChart
        public virtual void buttonFilterOptions_Click(object sender, System.EventArgs e)
        {
        }
        #endregion

        #region FindMatchingThread
        public virtual void buttonAcceptMatch_Click(object sender, System.EventArgs e)
        {
        }
        #endregion

        public virtual void buttonOK_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Close runs Form_Closing and its save question, as any other close does.
        /// </summary>
        public virtual void buttonCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }
        #endregion DATAGRID CONTROL METHODS
        #endregion

        #region LOAD CHART METHODS
        /// <summary>
        /// Window placement is applied even when loading fails, using the saved location, size and
        /// state text (see SetWindow).
        /// </summary>
        public virtual bool LoadChart(string fileName, string location, string size, string windowState)
        {
            bool success;

            success = LoadChart(fileName);
            SetWindow(location, size, windowState);

            return success;        
        }

        public virtual bool LoadChart(int chartIndex, string fileName, string location, string size, string windowState)
        {
            bool success;

            success = LoadChart(chartIndex, fileName);
            SetWindow(location, size, windowState);

            return success;      
        }

        public virtual bool LoadChart(int chartIndex, int chartNumber, string fileName, string location, string size, string windowState)
        {
            bool success;

            success = LoadChart(chartIndex, fileName);
            SetWindow(location, size, windowState);

            return success;
        }

        /// <summary>
        /// Loads from a file as an Inventory chart. Data, info panel and grid run in turn, each
        /// only if the one before succeeded. Unlike the indexed overload, this doesn't make the
        /// form visible.
        /// </summary>
        public virtual bool LoadChart(string fileName)
        {
            bool success = false;
            currentFilePath = fileName;
            currentChartType = ChartTypes.Inventory;

            success = SetData();
            if (success)
            {
                success = SetInfoPanelView();
            }
            if (success)
            {
                success = SetGrid();
            }

            return success;
        }

        /// <summary>
        /// Only the data step receives the index; the info panel and the grid use the overloads
        /// without it. The status bar is refreshed and the form shown even when a step failed.
        /// </summary>
        public virtual bool LoadChart(int chartIndex, string fileName)
        {
            bool success = false;
            currentChartIndex = chartIndex;
            currentFilePath = fileName;
            currentChartType = ChartTypes.DesignChart;

			success = SetData(chartIndex);
			if (success)
			{
				success = SetInfoPanelView();
			}
			if (success)
			{
				success = SetGrid();
			}

            if (currentInfoPanelView != null)
            {
                currentInfoPanelView.SetStatusBar();
            }
            this.Visible = true;

            return success;
        }

        /// <summary>
        /// This and the overloads below return true without doing anything;
        /// AvailableThreadsChartView overrides the three-int form.
        /// </summary>
        public virtual bool LoadChart(int chartIndex, int chartNumber, string fileName)
        {
            return true;
        }

        public virtual bool LoadChart()
        {
            return true;
		}

		public virtual bool LoadChart(int chartIndex)
		{
			return true;
		}

        public virtual bool LoadChart(int optionsPanelWidth, int height)
        {
            return true;
        }

        public virtual bool LoadChart(int optionsPanelWidth, int height, int top)
        {
            return true;
        }
        #endregion

        #region SAVE CHART METHODS
        /// <summary>
        /// Like every forwarding method here, it returns false when no controller is set.
        /// </summary>
        public virtual bool SaveColumnData()
        {
            bool success = false;

            if (chartController != null)
            {
                success = chartController.SaveColumnData();
            }


            return success;
        }
        #endregion

        #region SET DATA METHODS
        public virtual bool SetInfoData()
        {
            bool success = false;

            if (chartController != null)
            {
                success = chartController.SetInfoData();
            }

            return success;
        }

        public virtual bool SetInfoData(int chartIndex)
        {
            bool success = false;

            if (chartController != null)
            {
                success = chartController.SetInfoData(chartIndex);
            }

            return success;
        }

        public virtual bool SetData()
        {
            bool success = false;

            if (chartController != null)
            {
                success = chartController.SetData();
            }

            return success;
        }

        public virtual bool SetData(int chartIndex)
        {
            bool success = false;

            if (chartController != null)
            {
                success = chartController.SetData(chartIndex);
            }

            return success;
        }
        #endregion

        #region SET INFOPANEL METHODS
        /// <summary>
        /// Adds the panel the controller returns to the form's controls, sized to the client width.
        /// </summary>
        public virtual bool SetInfoPanelView()
        {
            bool success = false;

            if (chartController != null)
            {
                currentInfoPanelView = chartController.SetInfoPanelView(ClientSize.Width);
                this.Controls.Add(currentInfoPanelView);
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Passes the chart index where the overload without it passes the width.
        /// </summary>
        public virtual bool SetInfoPanelView(int chartIndex)
        {
            bool success = false;

            if (chartController != null)
            {
                currentInfoPanelView = chartController.SetInfoPanelView(chartIndex);
                this.Controls.Add(currentInfoPanelView);
                success = true;
            }

            return success;
        }
        #endregion

        #region SET DATAGRID METHODS
        /// <summary>
        /// Passes the whole form's Width, Height and Top, not the client size; Form_Resize later
        /// resizes the grid to the client area.
        /// </summary>
        public virtual bool SetGrid()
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

        public virtual bool SetGrid(int chartIndex)
        {
            bool success = false;

            if (chartController != null)
            {
                currentDatagridView = chartController.SetGrid(Width, Height, Top, chartIndex);
                this.Controls.Add(currentDatagridView);
                success = true;
            }

            return success;
        }

        /// <summary>
        /// The child grid is kept in currentChildDatagridView but not added to Controls.
        /// </summary>
        public virtual bool SetChildGrid(int chartIndex)
        {
            bool success = false;

            if (chartController != null)
            {
                currentChildDatagridView = chartController.SetChildGrid(chartIndex);

                success = true;
            }

            return success;
        }

        #endregion

        /// <summary>
        /// Applies the saved window state first. Only for a normal window does it then parse
        /// position and size text of the form {X=10,Y=20} and {Width=300,Height=200}. A minimized
        /// or maximized window keeps its current bounds, and empty text leaves that value
        /// unchanged.
        /// </summary>
        public virtual void SetWindow(string location, string size, string windowState)
        {
            string test;

            this.WindowState = GetWindowState(windowState);

            if (WindowState == FormWindowState.Normal)
            {
                string delimiterText = ",";
                char[] delimiter = delimiterText.ToCharArray();

                if (location != "")
                {
                    string[] locationSplit = location.Split(delimiter);

                    int x = 0;
                    // For example, "{X=10,Y=20}" splits at the comma into "{X=10" and "Y=20}",
                    // leaving "10" and "20". A part that is not a whole number, or a missing Y
                    // part, gives 0.
                    test = locationSplit[0].Replace("{X=", "");
                    if (isNumber(test))
                    {
                        x = Convert.ToInt32(test);
                    }

                    int y = 0;
                    if (locationSplit.Length > 1)
                    {
                        test = locationSplit[1].Replace("Y=", "").Replace("}", "");
                        if (isNumber(test))
                        {
                            y = Convert.ToInt32(test);
                        }
                    }

                    if (this.Location != new System.Drawing.Point(x, y))
                    {
                        this.Location = new System.Drawing.Point(x, y);
                    }
                }

                if (size != "")
                {
                    string[] sizeSplit = size.Split(delimiter);
                    // Size needs both parts; a single part leaves the size unchanged. A number
                    // with spaces around it, as in " Height=200}", still parses, because
                    // Convert.ToInt32 accepts leading and trailing white space.
                    if (sizeSplit.Length > 1)
                    {
                        int width = 0;
                        test = sizeSplit[0].Replace("{Width=", "");
                        if (isNumber(test))
                        {
                            width = Convert.ToInt32(test);
                        }

                        test = sizeSplit[1].Replace("Height=", "").Replace("}", "");

                        int height = 0;
                        if (isNumber(test))
                        {
                            height = Convert.ToInt32(test);
                        }

                        if (this.Size != new System.Drawing.Size(width, height))
                        {
                            this.Size = new System.Drawing.Size(width, height);
                        }
                    }
                }

            }
        }

        public virtual bool SetButtonPanel()
        {
            bool success = false;

            if (chartController != null)
            {
                success = chartController.SetButtonPanel();
            }

            return success;
        }

        /// <summary>
        /// Matches the text case-insensitively. Null, empty text or any other word gives Normal.
        /// getWindowState below writes the lower-case words this method reads.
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

        private string getWindowState(FormWindowState windowState)
        {
            string result = "normal";

            switch (windowState)
            {
                case FormWindowState.Normal:
                    result = "normal";
                    break;
                case FormWindowState.Minimized:
                    result = "minimized";
                    break;
                case FormWindowState.Maximized:
                    result = "maximized";
                    break;
            }

            return result;
        }

        public void ResetMaximizedForm()
        {
        }

        public virtual bool SaveChart()
        {
            bool success = false;

            if (chartController != null)
            {
                success = chartController.SaveChart();
            }

            return success;
        }

        public virtual bool SaveChartAs(string newFilePath)
        {
            bool success = false;

            if (chartController != null)
            {
                success = chartController.SaveChartAs(newFilePath);
            }

            return success;
        }

        /// <summary>
        /// Passes the current position and size, with the window state as the lower-case word
        /// GetWindowState accepts.
        /// </summary>
        public void SetPreferences()
        {
            if (chartController != null)
            {
                chartController.SetPreferences(Location, Size, getWindowState(WindowState));
            }
        }

        #region PAGE SETUP METHODS

        #region PRINT METHODS

        #region PRINT PREVIEW METHODS
        #endregion

        /// <summary>
        /// Runs for each page the print document prints. It names the document after the form
        /// caption, takes printer settings from the print dialog or else the page setup dialog, and
        /// leaves the drawing to the grid.
        /// </summary>
        public virtual void document_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            if (printDocument != null)
            {
                printDocument.DocumentName = this.Text;
            }

            if (printDialog != null)
            {
                printerSettings = printDialog.PrinterSettings;
            }
            else
            {
                if (pageSetupDialog != null)
                {
                    printerSettings = pageSetupDialog.PrinterSettings;
                }
            }

            if (currentDatagridView != null)
            {
                currentDatagridView.setHeaderInfo();
                currentDatagridView.Print(sender, e, pageSetupDialog, printPreviewDialog, printDialog, printerSettings, printSourceMatchHeading, currentDatagridView.pageHeaderRows);
            }
        }

        #endregion
        #endregion PAGE SETUP

        /// <summary>
        /// Centres the chart in the parent's client area: a parent of 800 by 600 and a chart of 292
        /// by 266 give (254, 167). Without a parent the chart goes to (50, 50). A chart larger than
        /// the parent gets a negative coordinate.
        /// </summary>
        public void SetLocation()
        {
            int x = 0;
            int y = 0;

            if (mdiParent == null)
            {
                x = 50;
                y = 50;
            }
            else
            {
                x = (mdiParent.ClientSize.Width - this.ClientSize.Width) / 2;
                y = (mdiParent.ClientSize.Height - this.ClientSize.Height) / 2;
            }

            if (Location != new System.Drawing.Point(x, y))
            {
                this.Location = new System.Drawing.Point(x, y);
            }
        }

        /// <summary>
        /// For a normal window it first caps the height to the parent's client height less the
        /// toolbar band and the status bar: 600 - 30 - 20 = 550. If the client area still reaches
        /// past the parent's bottom from the current Top, the height becomes the space below Top
        /// less the status bar. Any other window state gets the parent's full client height.
        /// </summary>
        public void SetHeight()
        {
            if (mdiParent != null)
            {

                if (WindowState == FormWindowState.Normal)
                {
                    if (ClientSize.Height > mdiParent.ClientSize.Height - panelToolBarHeight - suiteStatusBar.Height)
                    {
                        this.Height = mdiParent.ClientSize.Height - panelToolBarHeight - suiteStatusBar.Height;
                    }

                    if (ClientSize.Height > mdiParent.ClientSize.Height - this.Top)
                    {
                        this.Height = mdiParent.ClientSize.Height - this.Top - suiteStatusBar.Height;
                    }
                }
                else
                {
                    this.Height = mdiParent.ClientSize.Height;
                }
            }

        }

        /// <summary>
        /// Shows the box through CommonFormFunctions with the parent form as owner, and returns the
        /// button pressed.
        /// </summary>
        public DialogResult MsgBox(string message, string caption, MessageBoxButtons messageBoxButtons)
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            DialogResult result = commonFormFunctions.MsgBox(mdiParent, message, caption, messageBoxButtons);
            commonFormFunctions = null;

            return result;
        }

        /// <summary>
        /// Names the chart by the info panel's title label when there is one, e.g. "Do you want to
        /// save changes to Chart 1?".
        /// </summary>
        public string GetSaveMessage()
        {
            string saveMsg = "Do you want to save changes?";

            if (currentInfoPanelView != null)
            {
                if (currentInfoPanelView.labelChartTitle != null)
                {
                    saveMsg = "Do you want to save changes to " + currentInfoPanelView.labelChartTitle.Text + "?";
                }
            }

            return saveMsg;
        }

        /// <summary>
        /// Asks the controller, not IsDirty. It returns false without a controller, and closing
        /// then skips the save question.
        /// </summary>
        public bool IsSaveNeeded()
        {
            bool success = false;

            if (chartController != null)
            {
                success = chartController.IsSaveNeeded();
            }

            return success;
        }

        public void SetAllDirtyFlag(bool newValue)
        {
            IsDirty = newValue;

            if (chartController != null)
            {
                chartController.SetAllDirtyFlag(newValue);
            }
        }

        public virtual string GetRowIDColumnName()
        {
            string rowIDColumnName = "";

            if (chartController != null)
            {
                rowIDColumnName = chartController.GetRowIDColumnName();
            }

            return rowIDColumnName;
        }

        public virtual int GetNumberOfRows()
        {
            int rows = 0;

            if (chartController != null)
            {
                rows = chartController.GetNumberOfRows();
            }

            return rows;
        }

        #region PRIVATE METHODS
        /// <summary>
        /// True for any text Convert.ToInt32 accepts, including null, which converts to 0. Text
        /// that is not a whole number, or does not fit in an int, gives false.
        /// </summary>
        private bool isNumber(string numberText)
        {
            try
            {
                int number = Convert.ToInt32(numberText);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion PRIVATE METHODS
    }
}
