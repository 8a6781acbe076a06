/*
 * Base class for the module's panel controllers, holding the view, model, printing and mode
 * references that panels share as public fields set by constructors or callers. Its parameterless
 * data hooks, their panelIndex overloads and SavePanel report success without doing anything, so
 * subclasses override only what they need. Unsaved-change state is spread over the controller's
 * own flag and the flags of its info panel, grid and tree view, and two methods read or write
 * these together. SaveColumnData writes the grid's current column layout back to Columns records
 * keyed by panel type. document_PrintPage chooses printer settings from whichever dialog is set
 * and hands the page to the grid.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Printing;
using QuanoLix.easySuite;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.zalteRex;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.DatagridView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.TreeViewView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.ChartView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.LinksView;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;



namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.PanelController
{
    public class IPanelController
    {
        private const string MODULENAME = "IPanel.cs";
        #region Controller Members and Enumerations
        /// <summary>
        /// The integer value of each member is the key SaveColumnData uses for Columns records, so
        /// inserting or reordering members shifts the keys of every later type; AvailableProjects
        /// is 13 as listed.
        /// </summary>
        public enum PanelTypes
        {
            ThreadPanel,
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
            Matches,
            AvailableThreads,
            AvailableProjects,
        }
        #endregion
        /// <summary>
        /// Each controller instance creates its own logger.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();

        #region View Members
        public IInfoPanelView currentInfoPanelView;
        public SuiteStatusBar suiteStatusBar;
        public Panel parentToolBarPanel;
        public int optionsPanelWidth;
        public int parentToolBarPanelHeight;
        public string currentFilePath;
        public int currentPanelIndex;
        public PanelTypes currentPanelType;
        public DataTable currentDataTable;
        /// <summary>
        /// Stays null until a caller assigns a grid, which is why every grid-using method here
        /// checks for null first.
        /// </summary>
        public IDatagridView currentGrid = null;
        public ITreeViewView currentTreeViewView;
        /// <summary>
        /// The controller's own unsaved-change flag, separate from the flags on its views;
        /// isSaveNeeded combines them.
        /// </summary>
        private bool isDirty;
        #endregion // View Members

        #region Model Members
        public easyModule currentModule;
        #endregion // Model Members

        /// <summary>
        /// CurrentModeNumber and CurrentMode are stored independently, so setting one does not
        /// update the other.
        /// </summary>
        private int currentModeNumber;
        private Mode currentMode;
        public enum Mode
        {
            Trial = 0,
            Standard = 1,
            Pro = 2
        }

        #region Private Interface Members and Constructors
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

        //  Form members added to the IPanelController class as
        //  Print Command lets us print from here instead of the main menu
        public Form mdiParent;
        public string currentPanelTitle;

        #region Printing Members
        public PageSetupDialog pageSetupDialog;
        public PrintPreviewDialog printPreviewDialog;
        public PrintDialog printDialog;
        /// <summary>
        /// Created per instance so document_PrintPage can always name it; the dialogs above stay
        /// null unless assigned.
        /// </summary>
        public PrintDocument printDocument = new PrintDocument();
        public System.Drawing.Printing.PrinterSettings printerSettings;
        #endregion  Printing Members
        /// <summary>
        /// Passed unchanged to the grid's Print call.
        /// </summary>
        public bool printSourceMatchHeading = false;
        #endregion Private Interface Members and Constructors
        /// <summary>
        /// Copied into printDocument.DocumentName on every printed page.
        /// </summary>
        public string WindowName = "";

        //  Additional constructors here and the moment are
        //  to overcome the limitations of each form having
        //  different members that we initialize in the constructor
        //  but the base class initializes.
        public IPanelController()
        { }
        /// <summary>
        /// Each constructor fills a different subset of fields; anything not set keeps its
        /// initializer or default value (null or 0).
        /// </summary>
        public IPanelController(int optionspanelwidth, string filepath, DataTable currentdatatable, SuiteStatusBar suitestatusbar)
        {
            optionsPanelWidth = optionspanelwidth;
            currentFilePath = filepath;
            currentDataTable = currentdatatable;
            suiteStatusBar = suitestatusbar;
        }
        public IPanelController(int parentToolBarPanelheight, string filepath, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            parentToolBarPanelHeight = parentToolBarPanelheight;
            currentFilePath = filepath;
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
        }
        public IPanelController(SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        public IPanelController(int parentToolBarPanelheight, string filepath, SuiteStatusBar suitestatusbar,
                               Form mdiparent, easyModule currentmodule)
        {
            parentToolBarPanelHeight = parentToolBarPanelheight;
            currentFilePath = filepath;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }

        #region Data Handling Methods
        /// <summary>
        /// Returns false unless the grid, its table style and its column styles all exist and
        /// tc.Save succeeds.
        /// </summary>
        public virtual bool SaveColumnData()
        {
            bool retVal = false;
            Columns tc = new Columns();
            //use the panelType to keep the table namess separate...
            int s = (int)Enum.Parse(typeof(PanelTypes), currentPanelType.ToString());
            DataTable dt = tc.Load(s);
            // levels of checking that the grid and the style are there
            if (currentGrid != null)
            {
                if (currentGrid.dgTableStyle != null)
                {
                    if (currentGrid.dgTableStyle.GridColumnStyles != null)
                    {
                        for (int i = 0; i < currentGrid.dgTableStyle.GridColumnStyles.Count; i++)
                        {
                            System.Windows.Forms.DataGridColumnStyle dcs = currentGrid.dgTableStyle.GridColumnStyles[i];

                            // A column with no stored record for this panel type is skipped; no
                            // new record is added for it.
                            DataRow dr = tc.Find(s, dcs.MappingName);
                            if (dr != null)
                            {
                                dr[tc.FIELD_COLUMNNAME] = dcs.HeaderText;
                                dr[tc.FIELD_COLUMNWIDTH] = dcs.Width;
                                dr[tc.FIELD_COLUMNALIGNMENT] = dcs.Alignment;
                            }
                        }
                        // Saved once after the loop, and only when the column styles collection
                        // exists.
                        retVal = tc.Save();
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Default hooks succeed without doing anything; subclasses override the overload they use.
        /// </summary>
        public virtual bool setInfoData()
        {
            return true;
        }
        public virtual bool setInfoData(int panelIndex)
        {
            return true;
        }
        public virtual bool setData()
        {
            return true;
        }
        public virtual bool setData(int panelIndex)
        {
            return true;
        }
        /// <summary>
        /// Acts only when the chart's grid differs from the one already recorded, so repeated calls
        /// with the same chart do not call SetCurrentMdiChild again.
        /// </summary>
        public virtual void SetCurrentChartsDataGrid(IChartView currentchart)
        {
            if ((currentchart != null) && (currentTreeViewView != null))
            {
                if (currentTreeViewView.currentChartsDataGrid != currentchart.currentGrid)
                {
                    currentTreeViewView.currentChartsDataGrid = currentchart.currentGrid;
                    if (currentModule != null)
                    {
                        currentModule.SetCurrentMdiChild(currentchart.currentChartIndex);
                    }
                }
            }
        }
        /// <summary>
        /// Same pattern as SetCurrentChartsDataGrid, applied to the chart's links view.
        /// </summary>
        public virtual void SetCurrentChartsLinksView(IChartView currentchart)
        {
            if ((currentchart != null) && (currentTreeViewView != null))
            {
                if (currentTreeViewView.currentChartsLinksView != currentchart.currentLinksView)
                {
                    currentTreeViewView.currentChartsLinksView = currentchart.currentLinksView;
                    if (currentModule != null)
                    {
                        currentModule.SetCurrentMdiChild(currentchart.currentChartIndex);
                    }
                }
            }
        }
        public virtual bool SavePanel()
        {
            return true;
        }
        /// <summary>
        /// Checks the controller flag, then the info panel, then the grid, stopping at the first
        /// true; the tree view's flag is not consulted here, though setAllDirtyFlag writes it.
        /// Example: isDirty false, info panel dirty, so the grid is never read.
        /// </summary>
        public bool isSaveNeeded()
        {
            bool retVal = isDirty;
            if (!retVal)
            {
                if (currentInfoPanelView != null)
                {
                    retVal = currentInfoPanelView.IsDirty;
                }
                if (!retVal)
                {
                    if (currentGrid != null)
                    {
                        retVal = currentGrid.IsDirty;
                    }
                }
            }
            return retVal;
        }
        /// <summary>
        /// Writes the same value to the controller and to each view that is present, so passing
        /// false marks everything saved in one call.
        /// </summary>
        public void setAllDirtyFlag(bool newValue)
        {
            isDirty = newValue;
            if (currentInfoPanelView != null)
            {
                currentInfoPanelView.IsDirty = newValue;
            }
            if (currentGrid != null)
            {
                currentGrid.IsDirty = newValue;
            }
            if (currentTreeViewView != null)
            {
                currentTreeViewView.IsDirty = newValue;
            }
        }
        /// <summary>
        /// Empty string unless a subclass names its key column.
        /// </summary>
        public virtual string getRowIDColumnName()
        {
            return "";
        }
        /// <summary>
        /// Wraps CommonFormFunctions.MsgBox with a null first argument and returns the button the
        /// user chose.
        /// </summary>
        public DialogResult DisplayMessage(string message, string caption, MessageBoxButtons messageBoxButtons)
        {
            CommonFormFunctions f = new CommonFormFunctions();
            DialogResult dr = f.MsgBox(null, message, caption, messageBoxButtons);
            f = null;
            return dr;
        }
        /// <summary>
        /// Handles each page request: names the document, picks printer settings, then lets the
        /// grid draw the page.
        /// </summary>
        public virtual void document_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            //  Encapsulate all of the PrintSettings here instead of in the main menu
            //  as that means we need to maintain more crap in more than one place for
            //  each form type that can have data transformed into printed copy.
            //  We do need to expose the method here as a virtual so the subs may override
            //  and inherit this event behavior.
            if (printDocument != null)
            {
                printDocument.DocumentName = WindowName;
            }
            if (printDialog != null)
            {
                // PrintDialog settings take precedence over page-setup settings; if neither dialog
                // is set, printerSettings keeps its earlier value.
                printerSettings = printDialog.PrinterSettings;
            }
            else if (pageSetupDialog != null)
            {
                //  Maybe we won't be able to print precisely, but there may be a way
                //  to print approximately?
                printerSettings = pageSetupDialog.PrinterSettings;
            }
            if (currentGrid != null)
            {
                // With no grid, this handler draws nothing for the page.
                currentGrid.Print(sender, e, pageSetupDialog, printPreviewDialog, printDialog, printerSettings, printSourceMatchHeading);
            }
        }
        #endregion Data Handling Methods
    }
}
