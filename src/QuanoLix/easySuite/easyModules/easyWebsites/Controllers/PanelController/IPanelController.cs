using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Printing;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;

using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules.easyWebsites.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.TreeViewView;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.PanelController
{
    public class IPanelController
    {
        #region Defines
        private const string MODULENAME = "IPanel.cs";
        
        #endregion
        
        #region Enums
        public enum Mode { Trial = 0, Standard = 1, Pro = 2 };
        public enum PanelTypes { ThreadPanel = 0, Inventory = 1, Favorites = 2, Manufacturers = 3, Brands = 4, Threads = 5, ThreadSets = 6, ThreadSetThreads = 7,
                                 Categories = 8, CategoryItems = 9, Columns = 10, Matches = 11, AvailableThreads = 12, AvailableWebsites = 13 }
        #endregion

        #region Variables
        // Error Logging
        public ErrorLogger errorLogger = new ErrorLogger();	// Error Logger

        // Local Variables
        public IInfoPanelView currentInfoPanelView = null;  // Mini-form that displays information about the particular Record that was selected
        public SuiteStatusBar suiteStatusBar = null;        // Status Bar at the bottom of the Form

        public Panel parentToolBarPanel = null;             // Panel in which the Information Panel will be Located

        public int optionsPanelWidth = 0;                   // Width of the Datagrid and Information Panel
        public int parentToolBarPanelHeight = 0;            // Height of the Datagrid and Information Panel

        public string currentFilePath = "";                 // File Path of the Current Document (or Record)
        public int currentPanelIndex = 0;                   // Index of the Panel that the User is workign with

        public PanelTypes currentPanelType;
        //For Data Manager
        public DataTable currentDataTable = null;           // Holds the current dataset that is either loaded in the Datagrid or the Treeview
        public IDatagridView currentGrid = null;            // Reference to the current displayed DataGrid 
        public ITreeViewView currentTreeViewView = null;    // Reference to the current displayed TreeView
        private bool isDirty = false;                       // Determines whether the current document has been changed
        //For Data Manager

        public easyModule currentModule = null; // Reference to the module that created this Controller
        /// <summary>
        /// Kept next to currentMode but set separately; the setters do not keep the two in step.
        /// </summary>
        private int currentModeNumber = (int)Mode.Trial;    // Determines the mode of this application
        private Mode currentMode = Mode.Trial;              // Determines the mode of this application

        // Print Settings & Options
        public Form mdiParent = null;                       // Reference to the MDI parent Form
        public string currentPanelTitle;                    // Reference to the Title of the Form to be printed

        public PrintDocument printDocument = new PrintDocument(); // Reference the Print Document

        public PageSetupDialog pageSetupDialog;             // Reference to the Print Page Setup WIndow
        public PrintPreviewDialog printPreviewDialog;       // Reference to the Print Preview Window
        public PrintDialog printDialog;                     // Reference to the Print Window
        public PrinterSettings printerSettings;             // Reference to the Printer Settings

        public bool printSourceMatchHeading = false;        // Default Source Match Headings to false
        public String WindowName = "";                      // Default to empty, this gets set in other areas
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
        #endregion

        #region Constructors
        public IPanelController()
        {}
        /// <summary>
        /// Each constructor sets only the fields it is given; all others keep their field defaults.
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
        public IPanelController(int parentToolBarPanelheight, string filepath, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            parentToolBarPanelHeight = parentToolBarPanelheight;
            currentFilePath = filepath;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        #endregion
        
        #region Methods
        /// <summary>
        /// Writes the current grid's column headers, widths and alignments back to the stored
        /// column layout for this panel type; returns whether the save succeeded.
        /// </summary>
        public virtual bool SaveColumnData()
        {
            bool retValue = false;

            Columns columns = new Columns();

            int panelType = 0;

            DataTable resultTable;

            // The enum value is round-tripped through its name, so the number passed to Columns is
            // the PanelTypes value, e.g. AvailableWebsites gives 13.
            panelType = (int)Enum.Parse(typeof(PanelTypes), currentPanelType.ToString());
            // Columns are loaded before the loop so that Find can locate the stored rows for this
            // panel type.
            resultTable = columns.Load(panelType);

            if (currentGrid != null)
            {
                if (currentGrid.dgTableStyle != null)
                {
                    if (currentGrid.dgTableStyle.GridColumnStyles != null)
                    {
                        for (int i = 0; i < currentGrid.dgTableStyle.GridColumnStyles.Count; i++)
                        {
                            DataGridColumnStyle columnStyle = currentGrid.dgTableStyle.GridColumnStyles[i];
                            // Only columns that already have a stored row are updated; a grid
                            // column with no matching row is skipped and no row is added.
                            DataRow currentRow = columns.Find(panelType, columnStyle.MappingName);
                            if (currentRow != null)
                            {
                                currentRow[columns.FIELD_COLUMNNAME] = columnStyle.HeaderText;
                                currentRow[columns.FIELD_COLUMNWIDTH] = columnStyle.Width;
                                currentRow[columns.FIELD_COLUMNALIGNMENT] = columnStyle.Alignment;
                            }
                        }
                        // Save runs once after all rows are updated, and only when the grid, table
                        // style and column styles all exist; otherwise the method returns false
                        // without saving.
                        retValue = columns.Save();
                    }
                }
            }

            return retValue;
        }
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
        /// Links the current grid to the datagrid of the given chart
        /// </summary>
        /// <param name="currentchart"></param>
        public virtual void SetCurrentChartsDataGrid(IChartView currentchart)
        {
            // This will be used to print the datagrid associated with this chart
            if (currentchart != null)
            {
                if (currentGrid != null)
                {
                    // The link, and the switch of MDI child, happens only when the chart's grid
                    // differs from the one already linked, so repeating the call with the same
                    // chart does nothing.
                    if (currentGrid.currentChartsDataGrid != currentchart.currentGrid)
                    {
                        currentGrid.currentChartsDataGrid = currentchart.currentGrid;

                        if (currentModule != null)
                        {
                            // The active MDI child is set to the chart's index so the linked grid
                            // is the one that gets printed.
                            currentModule.SetCurrentMdiChild(currentchart.currentChartIndex);
                        }
                    }
                }
            }
        }
        public virtual bool SavePanel()
        {
            return true;
        }
        public virtual bool SavePanelAs(string newFilePath)
        {
            return true;
        }
        /// <summary>
        /// Reports whether anything needs saving; the controller, info panel, grid and tree view
        /// flags are all consulted.
        /// </summary>
        public bool isSaveNeeded()
        {
            // The controller's own flag is checked first; the info panel, grid and tree view are consulted
            // only while nothing has been found dirty, so the first true wins.
            bool retvalue = isDirty;

            if (!(retvalue))
            {
                // Determine if anything has changed
                if (currentInfoPanelView != null)
                    retvalue = currentInfoPanelView.IsDirty;

                if (!(retvalue))
                {
                    if (currentGrid != null)
                        retvalue = currentGrid.IsDirty;
                }

                if (!(retvalue))
                {
                    if (currentTreeViewView != null)
                        retvalue = currentTreeViewView.IsDirty;
                }
            }
            return retvalue;
        }
        /// <summary>
        /// Sets the same flag on the controller and on every attached view that is not null, for
        /// example clearing all of them after a save.
        /// </summary>
        public void setAllDirtyFlag(bool newValue)
        {
            isDirty = newValue;

            if (currentInfoPanelView != null)
                currentInfoPanelView.IsDirty = newValue;
            if (currentGrid != null)
                currentGrid.IsDirty = newValue;
            if (currentTreeViewView != null)
                currentTreeViewView.IsDirty = newValue;
        }
        /// <summary>
        /// The base returns an empty name; derived controllers return their own row-ID column.
        /// </summary>
        public virtual string getRowIDColumnName()
        {
            string columnname = "";
            return columnname;
        }
        public DialogResult DisplayMessage(string message, string caption, MessageBoxButtons messageBoxButtons)
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            // A null owner is passed to MsgBox, so the message is not tied to a particular form.
            DialogResult retValue = commonFormFunctions.MsgBox(null, message, caption, messageBoxButtons);
            commonFormFunctions = null;
            return retValue;
        }
        /// <summary>
        /// Prints the current grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void document_PrintPage(object sender, PrintPageEventArgs e)
        {
            //Print document
            if (printDocument != null)
            {
                printDocument.DocumentName = WindowName;
            }
            // Printer settings come from the print dialog when there is one, else from the page
            // setup dialog; if neither exists the earlier printerSettings value is kept.
            if (printDialog != null)
            {
                printerSettings = printDialog.PrinterSettings;
            }
            else if (pageSetupDialog != null)
            {
                printerSettings = pageSetupDialog.PrinterSettings;
            }

            // Nothing is drawn on the page when no grid is attached.
            if (currentGrid != null)
            {
                currentGrid.Print(sender, e,
                                  pageSetupDialog, printPreviewDialog,printDialog,
                                  printerSettings, printSourceMatchHeading);
            }

        }
        #endregion
    }
}
