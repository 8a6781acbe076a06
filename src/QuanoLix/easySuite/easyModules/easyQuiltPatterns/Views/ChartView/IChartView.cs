/*
 * Serves as the base window for every chart of the module: an MDI child form that arranges an info
 * panel above a grid, add/edit form or links view, and routes saving, printing, dirty tracking and
 * window placement through those views. Subclasses supply the views by overriding LoadChart(int)
 * and the setGrid/setForm hooks, which here do nothing and return true; LoadGridChart wires an
 * info panel to a grid in one call. Dirty state is the OR of the chart's own flag and each present
 * view's flag, and SaveChart clears all of them only after a good save. Settings, window
 * preferences, numeric parsing and column names go through chartController, so once Dispose nulls
 * it those calls fall back to false, empty or zero results.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.ChartController;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.LinksView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.TreeViewView;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.ChartView
{
    /// <summary>
    /// Base of every quilt patterns chart window: an MDI child holding an info panel at the top and,
    /// below it, a grid, an add/edit form or a links view. The subclasses create those views in
    /// LoadChart; this class lays them out, saves them, prints them and remembers the window.
    /// </summary>
    public class IChartView : System.Windows.Forms.Form
    {
        /// <summary>
        /// Passed to the error logger as the source name of every logged exception.
        /// </summary>
        private const string MODULENAME = "IChartView.cs";
        /// <summary>
        /// Returned by the base GetMenuItemName; subclasses that own a real menu entry override it
        /// so Form_Closing unchecks the right item.
        /// </summary>
        private const string MENU_ITEM_NAME = "&I";

        #region chart types and modes
        /// <summary>
        /// The chart types of the module, numbered as the CHARTTYPE table numbers them. Several
        /// names stand for the same chart (for example QuiltPattern, QuiltPatternChart and
        /// QuiltPatternLinksChart all name the single quilt pattern chart), so a switch may name
        /// only one of them.
        /// </summary>
        public enum ChartTypes
        {
            Manufacturers = 3,
            Manufacturer = 3,
            ManufacturersChart = 3,
            CategoryItems = 9,
            CategoryItem = 9,
            CategoryItemsChart = 9,
            Columns = 10,
            ColumnsChart = 10,
            Ratings = 17,
            Rating = 17,
            RatingsChart = 17,
            Keywords = 18,
            Keyword = 18,
            KeywordsChart = 18,
            /// <summary>
            /// Because many names share the value 30, ToString on a value of 30 may give any of
            /// these names; the code therefore compares enum values, never their names.
            /// </summary>
            QuiltPatterns = 30,
            QuiltPattern = 30,
            QuiltPatternChart = 30,
            QuiltPatternLinksChart = 30,
            QuiltPatternsListChart = 30,
            Default = 30,
            /// <summary>
            /// The value 31 differs from QuiltPatterns (30); both constructors start every chart as
            /// this type until a subclass sets its own.
            /// </summary>
            QuiltPatternsChart = 31,
            AvailableQuiltPatterns = 32,
            CategoryItemQuiltPatterns = 33,
            CategoryItemQuiltPatternsChart = 33,
            QuiltPatternsByCategory = 33,
            KeywordQuiltPatterns = 34,
            KeywordQuiltPatternsChart = 34,
            MyQuiltInventory = 35,
            MyInventory = 35,
            MyInventoryChartmyQuiltPatterns = 35,
            MyQuiltWishList = 36,
            MyWishList = 36,
            MyWishListChartsmyQuiltPatterns = 36,
            // Kinds of chart the module names but never opens; they only keep menu code apart.
            Blocks = 90,
            Controllers = 91,
            Matches = 92,
            ColorStops = 93,
            Patenes = 94,
            PieceItems = 95
        }

        /// <summary>
        /// Editions of the module; the grid receives the edition's name in LoadGridChart.
        /// </summary>
        public enum Mode
        {
            Trial = 0,
            Standard = 1,
            Pro = 2,
            // The working mode the module manager's menus test for (several charts open at once);
            // like easyModule.Mode's working modes (Normal, Edit) it is the mode the trial runs in.
            MULTI_THREAD_CHART_MODE = Trial
        }
        #endregion

        #region members
        /// <summary>
        /// Holds the chart's settings, preferences and helpers; many methods check it for null and
        /// return a default instead, which matters after Dispose has cleared it.
        /// </summary>
        public IChartController chartController;
        public ITreeViewView currentTreeViewView;
        public ILinksView currentLinksView;
        public IAddEditFormView currentForm;
        public IInfoPanelView currentInfoPanelView;
        public IDatagridView currentGrid;
        public easyModule currentModule;
        public ErrorLogger errorLogger = new ErrorLogger();
        public DataRow currentDataRow;
        public string currentFilePath;
        public string currentChartTitle;
        public Form mdiParent;
        public SuiteStatusBar suiteStatusBar;
        /// <summary>
        /// Starts equal to currentChartIndex in LoadChart and is overwritten only by the overload
        /// that takes a separate chart number.
        /// </summary>
        public int currentChartNumber;
        public bool hasReset = false;
        /// <summary>
        /// Stays 0 with the parameterless constructor; LoadGridChart hands it to the info panel,
        /// while Form_Move reads the controller's own copy instead.
        /// </summary>
        public int panelToolBarHeight;
        public Panel panelToolBarPanel;
        public int currentID;
        public int currentChartIndex;
        public PageSetupDialog pageSetupDialog;
        public PrintPreviewDialog printPreviewDialog;
        public PrintDocument printDocument = new PrintDocument();
        public PrintDialog printDialog;
        public PrinterSettings printerSettings;
        public bool printSourceMatchHeading = false;

        /// <summary>
        /// While true, Form_Closing skips the unsaved-changes prompt, so a chart being deleted
        /// closes without asking.
        /// </summary>
        public bool isDeleting = false;

        /// <summary>
        /// Only the chart's own part of the dirty state; the views keep their own flags, which
        /// isSaveNeeded combines with this one.
        /// </summary>
        private bool isDirty;
        private int currentModeNumber;
        private Mode currentMode;

        /// <summary>
        /// Same storage as the CurrentChartType property; code reads either.
        /// </summary>
        public ChartTypes currentChartType;
        public int currentChartTypeID;

        private System.ComponentModel.IContainer components = null;
        #endregion

        #region properties
        /// <summary>
        /// The chart holds unsaved changes when it, its info panel, grid, links view or form does;
        /// the module's Save follows it.
        /// </summary>
        public bool IsDirty
        {
            // Computed on each read, so it turns true as soon as any present view reports changes,
            // even if isDirty is false.
            get { return isSaveNeeded(); }
            // Sets only the chart's own flag; setting false leaves the views' flags as they are,
            // and only setAllDirtyFlag clears every one.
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

        #region constructors
        public IChartView()
        {
            InitializeComponent();

            CurrentChartType = IChartView.ChartTypes.QuiltPatternsChart;
            // Parsing the enum's own name yields its numeric value, here 31, the same number a
            // cast would give.
            CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.QuiltPatternsChart.ToString());

            // Without a status bar, parent or module this controller has no tool bar height, so
            // Form_Move later clamps Top at 0.
            chartController = new IChartController(CurrentChartTypeID);
        }

        public IChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            InitializeComponent();

            CurrentChartType = IChartView.ChartTypes.QuiltPatternsChart;
            CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.QuiltPatternsChart.ToString());

            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            // The controller gets the same tool bar height, status bar, parent and module as the
            // form, so both sides work from the same values.
            chartController = new IChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, CurrentChartTypeID);
        }

        /// <summary>
        /// Clean up any resources being used.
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

            // Cleared whether or not disposing is true; any later event handler finds it null and
            // takes its fallback path.
            chartController = null;

            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        public void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(IChartView));
            this.printDocument = new System.Drawing.Printing.PrintDocument();
            this.SuspendLayout();
            // 
            // printDocument
            // 
            this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.document_PrintPage);
            // 
            // Form
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "IChartView";
            this.ShowInTaskbar = false;
            this.Text = "Quilt Pattern ChartView";
            this.Activated += new System.EventHandler(this.Form_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Closing);
            this.Load += new System.EventHandler(this.Form_Load);
            this.Move += new System.EventHandler(this.Form_Move);
            this.TextChanged += new System.EventHandler(this.IChartView_TextChanged);
            this.Resize += new System.EventHandler(this.Form_Resize);
            this.ResumeLayout(false);
        }
        #endregion

        #region Form Events
        public virtual void Form_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Scrolling lets a chart smaller than its views still reach the grid's or form's
                // far edges.
                this.HScroll = true;
                this.VScroll = true;
                this.AutoScroll = true;
            }
            catch (Exception loadEx)
            {
                errorLogger.LogError(MODULENAME, "Form_Load()", loadEx.Message, loadEx.StackTrace, loadEx);
            }
        }

        public virtual void Form_Activated(object sender, System.EventArgs e)
        {
            try
            {
                // The module makes the chart in front its charts manager's current chart.
                if (currentModule != null)
                {
                    currentModule.Form_Activate(sender, e);
                }

                // The info panel is notified after the module has made this chart current, so it
                // sees the updated state.
                if (currentInfoPanelView != null)
                {
                    currentInfoPanelView.Form_Activated(sender, e);
                }

                // Keeps the activated chart above its MDI siblings.
                this.BringToFront();
            }
            catch (Exception activatedEx)
            {
                errorLogger.LogError(MODULENAME, "Form_Activated()", activatedEx.Message, activatedEx.StackTrace, activatedEx);
            }
        }

        /// <summary>
        /// Keeps a normal window below the main window's tool bar: Left is clamped at 0 and Top at
        /// the tool bar height. Any other window state takes the full client height of the main
        /// window.
        /// </summary>
        public virtual void Form_Move(object sender, System.EventArgs e)
        {
            try
            {
                if (this.WindowState == FormWindowState.Normal)
                {
                    int yLoc = 0;

                    if (chartController != null)
                    {
                        // The tool bar height comes from the controller; with no controller yLoc
                        // stays 0 and only negative Top values are corrected.
                        yLoc = chartController.panelToolBarHeight;
                    }

                    if (this.Left < 0)
                    {
                        this.Left = 0;
                    }

                    // Example: with a 48 pixel tool bar, a window dragged to Top 20 is pushed back
                    // to 48; one at Top 100 is left alone.
                    if (this.Top < yLoc)
                    {
                        this.Top = yLoc;
                    }
                }
                else if (this.WindowState == FormWindowState.Maximized)
                {
                    if (chartController != null)
                    {
                        if (chartController.mdiParent != null)
                        {
                            // Only the Maximized state is handled here; a minimized window keeps
                            // its size.
                            this.Height = chartController.mdiParent.ClientSize.Height;
                        }
                    }
                }
            }
            catch (Exception moveEx)
            {
                errorLogger.LogError(MODULENAME, "Form_Move()", moveEx.Message, moveEx.StackTrace, moveEx);
            }
        }

        /// <summary>
        /// Lays the child views out from the top down: the info panel first, then the grid, form
        /// or links view at its bottom edge. Widths are the client width less 8.
        /// </summary>
        public virtual void Form_Resize(object sender, System.EventArgs e)
        {
            try
            {
                int newHeight = this.ClientSize.Height;

                // Example: client height 700 and status bar height 22 give a layout height of 700
                // - 22 + 4 = 682 for the grid, form or links view.
                if ((WindowState == FormWindowState.Maximized) && (suiteStatusBar != null))
                {
                    // A maximized chart sits under the status bar, so its height is taken off.
                    newHeight = this.ClientSize.Height - suiteStatusBar.Height + 4;
                }

                int top = 0;

                if (currentInfoPanelView != null)
                {
                    int xLoc = 0;

                    if (currentGrid != null)
                    {
                        // The info panel's left offset lines its contents up with the grid's first
                        // data column, past the spacer and row headers.
                        xLoc = currentGrid.spacerLeft + currentGrid.RowHeaderWidth;
                    }

                    if (currentForm != null)
                    {
                        // A form overrides the grid's offset with a fixed 10, since the form has
                        // no row headers to clear.
                        xLoc = 10;
                    }

                    // The info panel gets height 0 here; only its own height then decides where
                    // the views below it start.
                    currentInfoPanelView.ResizePanel(this.ClientSize.Width - 8, 0, xLoc);
                    // top stays 0 when there is no info panel, so the lower view then starts at
                    // the form's top edge.
                    top = currentInfoPanelView.Top + currentInfoPanelView.Height;
                }

                if (currentGrid != null)
                {
                    currentGrid.resizeGrid(this.ClientSize.Width - 8, newHeight, top);
                }

                if (currentForm != null)
                {
                    currentForm.ResizePanel(this.ClientSize.Width - 8, newHeight, top);
                }

                if (currentLinksView != null)
                {
                    currentLinksView.resizeLinksView(this.ClientSize.Width - 8, newHeight, top);
                }

                if (currentInfoPanelView != null)
                {
                    // Runs after the grid has its new width, so the group columns follow the
                    // resized grid.
                    currentInfoPanelView.SetGroupColumnsBounds();
                }

                // Done last, because the resize can place the chart over the main window's tool
                // bar.
                BringPanelToolBarToFront();
            }
            catch (Exception resizeEx)
            {
                errorLogger.LogError(MODULENAME, "Form_Resize()", resizeEx.Message, resizeEx.StackTrace, resizeEx);
            }
        }

        /// <summary>
        /// Asks once about unsaved changes unless a delete is in progress; answering No clears
        /// every dirty flag. The close is not cancelled here. The module is then told the chart has
        /// gone, and the menu item of the chart is unchecked.
        /// </summary>
        public virtual void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A chart being deleted closes without any prompt, and its unsaved changes are
            // dropped.
            if (!isDeleting)
            {
                if (isSaveNeeded())
                {
                    // The prompt names the chart when the info panel has a title label, for
                    // example "Do you want to save changes to Quilt Patterns?".
                    DialogResult result = this.MsgBox(GetSaveMessage(), "Save", MessageBoxButtons.YesNo);

                    if (result == DialogResult.Yes)
                    {
                        SaveChart();
                    }
                    else
                    {
                        // Clearing the flags means that nothing later in the close will see the
                        // chart as dirty again.
                        setAllDirtyFlag(false);
                    }
                }
            }

            if (currentModule != null)
            {
                // The module drops this chart by its index, and the associations panel is reset to
                // id 0.
                currentModule.CloseCurrentMdiChild(currentChartIndex);
                currentModule.UpdateAssociationsPanel(0);

                if (currentModule.viewMenuUtility != null)
                {
                    currentModule.viewMenuUtility.SetCheckedStatus(GetMenuItemName(), false);
                }
                if (currentModule.toolsMenuUtility != null)
                {
                    currentModule.toolsMenuUtility.SetCheckedStatus(GetMenuItemName(), false);
                }
            }
        }

        public virtual void IChartView_TextChanged(object sender, System.EventArgs e)
        {
            if (chartController != null)
            {
                // Keeps the controller's title equal to the window caption whenever the caption
                // changes.
                chartController.currentChartTitle = this.Text;
            }
        }
        #endregion

        #region Charts
        public virtual bool LoadChart(string fileName, string location, string size, string windowState)
        {
            // The window is placed even when this load reports failure, unlike the overload that
            // takes a record id.
            bool loaded = LoadChart(fileName);
            setWindow(location, size, windowState);

            return loaded;
        }

        public virtual bool LoadChart(int chartIndex, string fileName, string location, string size, string windowState)
        {
            bool loaded = LoadChart(chartIndex, fileName);
            setWindow(location, size, windowState);

            return loaded;
        }

        public virtual bool LoadChart(int chartIndex, int currentid, string location, string size, string windowState)
        {
            this.currentID = currentid;
            currentChartIndex = chartIndex;
            currentChartNumber = chartIndex;

            // The record id and both chart counters are stored before the load, so the subclass's
            // LoadChart(int) can read them.
            bool loaded = LoadChart(chartIndex);
            // A failed load leaves the window where it is.
            if (loaded)
            {
                setWindow(location, size, windowState);
            }

            return loaded;
        }

        /// <summary>
        /// Loads a chart that keeps its own number among the charts of its type.
        /// </summary>
        public virtual bool LoadChart(int chartIndex, int chartNumber, int currentid, string location, string size, string windowState)
        {
            // The delegated call sets currentChartNumber to chartIndex, so the chart number has to
            // be assigned afterwards or it would be lost.
            bool loaded = LoadChart(chartIndex, currentid, location, size, windowState);
            this.currentChartNumber = chartNumber;

            return loaded;
        }

        public virtual bool LoadChart(string fileName)
        {
            // The base implementation loads nothing and reports success; subclasses override it to
            // build their views.
            return true;
        }

        public virtual bool LoadChart(int chartIndex, string fileName)
        {
            currentFilePath = fileName;
            bool loaded = LoadChart(chartIndex);

            return loaded;
        }

        public virtual bool LoadChart()
        {
            return LoadChart(0);
        }

        public virtual bool LoadChart(int chartIndex)
        {
            // The overload every other int-based LoadChart ends in; subclasses override it to
            // create and add their views.
            return true;
        }

        /// <summary>
        /// The info panel saves first; without it, or if its save fails, nothing else is saved.
        /// Then each view present saves, and the last one decides the outcome. A good save clears
        /// the dirty flags and reloads the module's open charts and its available panel.
        /// </summary>
        public virtual bool SaveChart()
        {
            bool saved = false;

            if (currentInfoPanelView != null)
            {
                // With no info panel, saved stays false and no other view is asked to save.
                saved = currentInfoPanelView.Save();
            }

            // The grid, form and links view save in this order, each call replacing saved, so the
            // last view present decides the result.
            if (saved == true)
            {
                if (currentGrid != null)
                {
                    saved = currentGrid.Save();
                }

                if (currentForm != null)
                {
                    saved = currentForm.Save();
                }

                if (currentLinksView != null)
                {
                    saved = currentLinksView.Save();
                }
            }

            if (saved == true)
            {
                // Clearing the flags before the reloads means the reloaded charts do not bring
                // back an unsaved state for this chart.
                setAllDirtyFlag(false);

                if (currentModule != null)
                {
                    // Only these charts change what the available panel shows.
                    if (this.CurrentChartType == ChartTypes.QuiltPatterns || this.CurrentChartType == ChartTypes.QuiltPatternsChart ||
                        this.CurrentChartType == ChartTypes.CategoryItems || this.CurrentChartType == ChartTypes.CategoryItemQuiltPatterns)
                    {
                        // For example, saving a Keywords chart (18) skips this step but still
                        // reaches the four reloads below.
                        currentModule.UpdateAvailablePanel();
                    }

                    // Every open chart of the module reloads its category items, quilt patterns,
                    // keywords and ratings, whatever type of chart was saved.
                    currentModule.ReloadCategoryItemsInOpenCharts();
                    currentModule.ReloadQuiltPatternsInOpenCharts();
                    currentModule.ReloadKeywordsInOpenCharts();
                    currentModule.ReloadRatingsInOpenCharts();
                }
            }

            return saved;
        }

        /// <summary>
        /// Puts the chart's info panel at the top and its grid below it, loads the grid, titles
        /// the window and shows both. The info panel works on the grid. Returns false, after
        /// closing the window, when either view is missing.
        /// </summary>
        public bool LoadGridChart(int chartIndex, IInfoPanelView infoPanelView, IDatagridView grid, string title)
        {
            bool result = false;

            this.currentChartIndex = chartIndex;
            this.currentInfoPanelView = infoPanelView;
            this.currentGrid = grid;

            if ((currentInfoPanelView != null) && (currentGrid != null))
            {
                // Edition value 0 has two names, Trial and MULTI_THREAD_CHART_MODE, so the literal
                // "Trial" fixes which name the grid receives for it.
                currentGrid.mdiParent = this.mdiParent;
                // The grid knows the editions by name; the trial's value also names the working mode.
                currentGrid.CurrentEditionTypeName = ((this.CurrentMode == Mode.Standard) || (this.CurrentMode == Mode.Pro)) ? Enum.Format(typeof(IChartView.Mode), this.CurrentMode, "g") : "Trial";
                // The grid loads its data before it is added to the form and before the info panel
                // is linked to it.
                currentGrid.Load();
                this.Controls.Add(currentGrid);

                currentInfoPanelView.mdiParent = this.mdiParent;
                // Linking the panel to the grid lets its buttons and status text act on this grid.
                currentInfoPanelView.currentDatagridView = currentGrid;
                currentInfoPanelView.labelChartTitle.Text = title;
                // The panel lays itself out using the tool bar height this chart was built with.
                currentInfoPanelView.InitializePanel(this.panelToolBarHeight);
                this.Controls.Add(currentInfoPanelView);

                this.currentChartTitle = title;
                this.Text = title;

                // This first layout matches what Form_Resize does for a grid chart, with the grid
                // starting at the info panel's bottom edge.
                currentInfoPanelView.ResizePanel(this.ClientSize.Width - 8, 0, currentGrid.spacerLeft + currentGrid.RowHeaderWidth);
                currentGrid.resizeGrid(this.ClientSize.Width - 8, this.ClientSize.Height, currentInfoPanelView.Top + currentInfoPanelView.Height);
                // Applies the grid's current parent filter, so the first view already shows only
                // that parent's rows.
                currentGrid.ApplyFilter(currentGrid.CurrentParentID, false);
                currentInfoPanelView.EnableEditButtons();
                currentInfoPanelView.SetStatusBar();

                currentGrid.Visible = true;
                currentInfoPanelView.Visible = true;
                this.Visible = true;
                result = true;
            }

            if (result == false)
            {
                // Closing runs Form_Closing, which tells the module this chart is gone even though
                // it never loaded.
                this.Close();
            }

            return result;
        }

        public virtual bool SaveChartAs(string newFilePath)
        {
            bool saved = false;

            if (chartController != null)
            {
                // Saving under a new path is left entirely to the controller; with no controller
                // the result is false.
                saved = chartController.SaveChartAs(newFilePath);
            }

            return saved;
        }

        public bool isSaveNeeded()
        {
            // Checks stop at the first dirty flag found, in this order: the chart, info panel,
            // grid, links view, then form.
            bool blnResult = isDirty;

            if ((blnResult == false) && (currentInfoPanelView != null))
            {
                blnResult = currentInfoPanelView.IsDirty;
            }
            if ((blnResult == false) && (currentGrid != null))
            {
                blnResult = currentGrid.IsDirty;
            }
            if ((blnResult == false) && (currentLinksView != null))
            {
                blnResult = currentLinksView.IsDirty;
            }
            if ((blnResult == false) && (currentForm != null))
            {
                blnResult = currentForm.IsDirty;
            }

            return blnResult;
        }

        public void setAllDirtyFlag(bool newValue)
        {
            // Unlike the IsDirty setter, this also reaches every present view.
            isDirty = newValue;

            if (currentInfoPanelView != null)
            {
                currentInfoPanelView.IsDirty = newValue;
            }
            if (currentGrid != null)
            {
                currentGrid.IsDirty = newValue;
            }
            if (currentLinksView != null)
            {
                currentLinksView.IsDirty = newValue;
            }
            if (currentForm != null)
            {
                currentForm.IsDirty = newValue;
            }
        }

        /// <summary>
        /// Runs once per printed page. Settings from the print dialog take precedence over those
        /// from the page setup dialog.
        /// </summary>
        public virtual void document_PrintPage(Object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // The document takes the window caption as its name, so the print queue shows the
            // chart's title.
            printDocument.DocumentName = this.Text;

            if (printDialog != null)
            {
                // The print dialog's settings win even when a page setup dialog also exists.
                printerSettings = printDialog.PrinterSettings;
            }
            else if (this.pageSetupDialog != null)
            {
                printerSettings = pageSetupDialog.PrinterSettings;
            }

            // Only one view prints: a grid before a form, and a form before a links view.
            if (currentGrid != null)
            {
                currentGrid.Print(sender, e, pageSetupDialog, printPreviewDialog, printDialog, printerSettings, printSourceMatchHeading);
            }
            else if (currentForm != null)
            {
                currentForm.Print(sender, e);
            }
            else if (currentLinksView != null)
            {
                currentLinksView.Print(sender, e, pageSetupDialog, printPreviewDialog, printDialog, printerSettings);
            }
        }
        #endregion

        #region Common
        /// <summary>
        /// Stores the current bounds, and the state as its enum name, for setWindow to read back.
        /// </summary>
        public void SetPreferences()
        {
            if (chartController != null)
            {
                // The file path is copied to the controller first, so the stored preferences
                // belong to the current file.
                chartController.currentFilePath = this.currentFilePath;
                // WindowState.ToString gives "Normal", "Maximized" or "Minimized", which
                // getWindowState reads back without regard to case.
                chartController.SetPreferences(Location.X, Location.Y, Size.Width, Size.Height, this.WindowState.ToString());
            }
        }

        public virtual bool setInfoData(int chartIndex)
        {
            bool blnResult = false;

            if (this.chartController != null)
            {
                // Without a controller nothing is set and false is returned.
                blnResult = this.chartController.setInfoData(chartIndex);
            }

            return blnResult;
        }

        public virtual bool setData(int chartIndex)
        {
            bool blnResult = false;

            if (chartController != null)
            {
                blnResult = chartController.setData(chartIndex);
            }

            return blnResult;
        }

        public virtual bool setInfoPanelView()
        {
            // Base hooks that do nothing and report success; subclasses override them to create
            // their views.
            return true;
        }

        public virtual bool setGrid(int chartIndex)
        {
            return true;
        }

        public virtual bool setForm(int chartIndex, int id)
        {
            return true;
        }

        /// <summary>
        /// Restores the window from strings in the form Point.ToString and Size.ToString give, for
        /// example "{X=40,Y=75}" and "{Width=600, Height=400}". Location and size are applied only
        /// when the restored state is Normal.
        /// </summary>
        public virtual void setWindow(String location, String size, String windowState)
        {
            try
            {
                // The state is applied first, and a Minimized or Maximized result leaves the
                // stored bounds unused.
                this.WindowState = this.getWindowState(windowState);

                if (this.WindowState == FormWindowState.Normal)
                {
                    // Splitting on commas gives two parts for both formats, for example "{X=40"
                    // and "Y=75}".
                    char[] splitChar = ",".ToCharArray();

                    if (!string.IsNullOrEmpty(location))
                    {
                        string[] locationStringArray = location.Split(splitChar);

                        int posX = 0;
                        // "{X=40" becomes "40"; a part that isNumber rejects leaves the coordinate
                        // at 0.
                        string posXString = locationStringArray[0].Replace("{X=", "").Trim();
                        if (isNumber(posXString))
                        {
                            posX = Convert.ToInt32(posXString);
                        }

                        int posY = 0;
                        if (locationStringArray.Length > 1)
                        {
                            // "Y=75}" becomes "75", giving the point (40, 75).
                            string posYString = locationStringArray[1].Replace("Y=", "").Replace("}", "").Trim();
                            if (isNumber(posYString))
                            {
                                posY = Convert.ToInt32(posYString);
                            }
                        }

                        // Assigned only when it differs, so an unchanged location does not raise
                        // another Move event.
                        if (this.Location != new Point(posX, posY))
                        {
                            this.Location = new Point(posX, posY);
                        }
                    }

                    if (!string.IsNullOrEmpty(size))
                    {
                        string[] sizeStringArray = size.Split(splitChar);

                        int width = 0;
                        // The "{X=" prefix is also stripped, so a size saved in point form such as
                        // "{X=600,Y=400}" still gives width 600.
                        string widthString = sizeStringArray[0].Replace("{Width=", "").Replace("{X=", "").Trim();
                        if (isNumber(widthString))
                        {
                            width = Convert.ToInt32(widthString);
                        }

                        int height = 0;
                        if (sizeStringArray.Length > 1)
                        {
                            // " Height=400}" becomes "400"; with "{Width=600" that gives a size of
                            // 600 by 400.
                            string heightString = sizeStringArray[1].Replace("Height=", "").Replace("Y=", "").Replace("}", "").Trim();
                            if (isNumber(heightString))
                            {
                                height = Convert.ToInt32(heightString);
                            }
                        }

                        // A size that did not parse keeps the window's own size.
                        if ((width > 0) && (height > 0) && (this.Size != new Size(width, height)))
                        {
                            this.Size = new Size(width, height);
                        }
                    }
                }
            }
            catch (Exception setEx)
            {
                // Any parse or placement error is logged, and the window keeps the state it was
                // given before the error.
                errorLogger.LogError(MODULENAME, "setWindow(string location, string size, string windowState)", setEx.Message, setEx.StackTrace, setEx);
            }
        }

        /// <summary>
        /// A null, empty or unknown text gives Normal; the match ignores case.
        /// </summary>
        private FormWindowState getWindowState(string windowStateText)
        {
            // Normal is the fallback, so a text such as "Restored" also gives a normal window.
            FormWindowState windowState = FormWindowState.Normal;

            if (!string.IsNullOrEmpty(windowStateText))
            {
                // Lowering the text makes "Maximized", "MAXIMIZED" and "maximized" match the same
                // case.
                switch (windowStateText.ToLower())
                {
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

        /// <summary>
        /// Keeps a normal window's bottom above the main window's status bar.
        /// </summary>
        public void SetHeight()
        {
            if (chartController != null)
            {
                // The controller works out the height from the state, client size and Top; a
                // result of 0 or less leaves the height as it is.
                int height = chartController.GetHeight(this.WindowState, this.ClientSize.Width, this.ClientSize.Height, this.Top);
                if (height > 0)
                {
                    this.Height = height;
                }
            }
        }

        public virtual string getRowIDColumnName()
        {
            string strResult = "";

            if (chartController != null)
            {
                strResult = chartController.getRowIDColumnName();
            }

            return strResult;
        }

        /// <summary>
        /// The text of the menu item that shows this chart; it is unchecked when the chart closes.
        /// </summary>
        public virtual string GetMenuItemName()
        {
            // In Windows Forms menus the ampersand marks the letter that follows as the access
            // key.
            return MENU_ITEM_NAME;
        }

        public DialogResult MsgBox(string message, string caption, MessageBoxButtons messageBoxButtons)
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            // The box is shown through the suite's helper with the MDI parent as its owner.
            DialogResult dialogResult = commonFormFunctions.MsgBox(mdiParent, message, caption, messageBoxButtons);
            commonFormFunctions = null;

            return dialogResult;
        }

        public virtual int getNumberOfRows()
        {
            int intResult = 0;

            if (currentGrid != null)
            {
                if (currentGrid.dataTable != null)
                {
                    intResult = currentGrid.dataTable.Rows.Count;
                }
            }

            return intResult;
        }

        /// <summary>
        /// Builds the text that Form_Closing shows in its prompt.
        /// </summary>
        public string GetSaveMessage()
        {
            // Used as is when there is no info panel or it has no title label.
            string strResult = "Do you want to save changes?";

            if (currentInfoPanelView != null)
            {
                if (currentInfoPanelView.labelChartTitle != null)
                {
                    strResult = "Do you want to save changes to " + currentInfoPanelView.labelChartTitle.Text + "?";
                }
            }

            return strResult;
        }

        public bool isNumber(string text)
        {
            bool blnResult = false;

            if (chartController != null)
            {
                // With no controller every text counts as not a number, so setWindow then falls
                // back to zero coordinates and keeps the current size.
                blnResult = chartController.isNumber(text);
            }

            return blnResult;
        }

        /// <summary>
        /// Raises the main window's tool bar panel over the chart again; the index is checked
        /// against Controls.Count before it is used.
        /// </summary>
        public void BringPanelToolBarToFront()
        {
            if (currentModule != null)
            {
                // The module looks up, by name, where the tool bar panel sits in the main window's
                // Controls.
                int controlIndex = currentModule.getControlIndex("panelToolBar");

                if (mdiParent != null)
                {
                    // An index at or beyond Controls.Count is skipped, so no control is raised.
                    if (controlIndex < mdiParent.Controls.Count)
                    {
                        mdiParent.Controls[controlIndex].BringToFront();
                    }
                }
            }
        }
        #endregion
    }
}
