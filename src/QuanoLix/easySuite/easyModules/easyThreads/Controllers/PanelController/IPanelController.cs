/*
 * Serves as the base class for the module's panel controllers and holds the state they share: the
 * info panel and datagrid views, data table, status bar, owning module, MDI parent, mode and print
 * objects. Subclasses set currentPanelType and override the virtual save and row-ID methods.
 * Unsaved changes are tracked by three flags, the controller's own and one on each view;
 * IsSaveNeeded reads them and SetAllDirtyFlag writes them together. Save links these flags to a
 * yes/no prompt, while SaveColumnData writes the grid's column layout back to Columns rows keyed
 * by the panel type's integer value.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Printing;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.PanelController
{
    public class IPanelController
    {
        private const string MODULENAME = "IPanelController.cs";

        /// <summary>
        /// Members take the values 0 to 12 in declaration order (ThreadPanel is 0, AvailableThreads
        /// is 12). SaveColumnData uses that value as the table ID, so inserting or reordering
        /// members changes which stored column rows a panel reads and writes.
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
        }

        #region Variables
        
        public IInfoPanelView currentInfoPanelView;
        public SuiteStatusBar suiteStatusBar;

        public ErrorLogger errorLogger = new ErrorLogger();

        public Panel parentToolBarPanel;
        public int optionsPanelWidth;
        public int parentToolBarPanelHeight;

        public string currentFilePath;
        public int currentPanelIndex;
        public PanelTypes currentPanelType;

        public DataTable currentDataTable;
        public IDatagridView currentDatagridView;

        /// <summary>
        /// Holds only the controller's own change flag; IsSaveNeeded also checks the two views, so
        /// a false here does not mean nothing is unsaved.
        /// </summary>
        private bool isDirty;
        public bool IsDirty
        {
            get 
            { 
                return isDirty; 
            }
            set 
            { 
                isDirty = value;
            }
        }

        public easyModule currentModule;

        /// <summary>
        /// CurrentModeNumber and CurrentMode are separate fields; setting one does not update the
        /// other.
        /// </summary>
        private int currentModeNumber;

        public int CurrentModeNumber
        {
            get { return currentModeNumber; }
            set { currentModeNumber = value; }
        }

        /// <summary>
        /// Trial is 0, so Standard and Pro are 1 and 2, and a new controller starts in Trial
        /// because the field defaults to 0.
        /// </summary>
        public enum Mode
        {
            Trial = 0,
            Standard,
            Pro,
        }

        private IPanelController.Mode currentMode;

        public IPanelController.Mode CurrentMode
        {
            get { return currentMode; }
            set { currentMode = value; }
        }
        
        public Form mdiParent;

        /// <summary>
        /// Each controller gets its own PrintDocument, while the page setup, preview and print
        /// dialogs and printerSettings start null.
        /// </summary>
        public PrintDocument printDocument = new PrintDocument();
        public string currentPanelTitle;
        public bool printSourceMatchHeading = false;

        public PageSetupDialog pageSetupDialog;
        public PrintPreviewDialog printPreviewDialog;
        public PrintDialog printDialog;
        public PrinterSettings printerSettings;
        #endregion

        #region Constructor

        public IPanelController()
        {
        }

        /// <summary>
        /// Each constructor fills a different set of fields; anything not passed stays null or 0,
        /// and currentPanelType stays ThreadPanel (0) unless it is set afterwards.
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

        #region Virtual Methods

        /// <summary>
        /// Loads the column rows for this panel type and copies each grid column style's header
        /// text, width and alignment into the row found by table ID and MappingName. It then saves
        /// through the same Columns instance and returns that result.
        /// </summary>
        public virtual bool SaveColumnData()
        {
            bool isSaveOk = false;
            Columns columns = new Columns();
            int tableID = 0;
            DataTable dt;
            GridColumnStylesCollection gridColumnStyles;
            DataRow dataRow;

            // The panel type's integer value is used as the table ID.
            if (IsNumber(((int)currentPanelType).ToString()) == true)
            {
                // For AvailableThreads this gives a tableID of 12.
                tableID = Convert.ToInt32(((int)currentPanelType).ToString());
            }

            // Column rows are loaded for tableID, the integer value of the panel type.
            dt = columns.Load(tableID);

            // With no datagrid view or no table style, no rows change, but Save still runs and its
            // result is returned.
            if (currentDatagridView != null)
            {
                if (currentDatagridView.dgTableStyle != null)
                {
                    gridColumnStyles = currentDatagridView.dgTableStyle.GridColumnStyles;
                    for (int i = 0; i < gridColumnStyles.Count; i++)
                    {
                        dataRow = columns.Find(dt, tableID, gridColumnStyles[i].MappingName);

                        dataRow[columns.FIELD_COLUMNNAME] = gridColumnStyles[i].HeaderText;
                        dataRow[columns.FIELD_COLUMNWIDTH] = gridColumnStyles[i].Width;
                        dataRow[columns.FIELD_COLUMNALIGNMENT] = gridColumnStyles[i].Alignment;
                    }
                }
            }

            isSaveOk = columns.Save();

            return isSaveOk;
        }

        /// <summary>
        /// Points the controller's grid view at the chart's grid view. Only when that link actually
        /// changes does it ask the module to make the chart's MDI child current by its
        /// currentChartIndex. A null chart or grid view makes this a no-op, and a null module skips
        /// just the MDI step.
        /// </summary>
        public virtual void SetCurrentChartsDataGrid(IChartView currentchart)
        {
            if (currentchart != null)
            {
                if (currentDatagridView != null)
                {
                    if (currentDatagridView.currentChartsDatagridView != currentchart.currentDatagridView)
                    {
                        currentDatagridView.currentChartsDatagridView = currentchart.currentDatagridView;

                        if (currentModule != null)
                        {
                            currentModule.SetCurrentMdiChild(currentchart.currentChartIndex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Prompts only when IsSaveNeeded reports a change and an info panel view exists, because
        /// the message uses its chart title label; with no info panel view nothing happens, even if
        /// the grid is dirty.
        /// </summary>
        public virtual void Save()
        {
            bool isSaveOk = false;
            
            bool isSaveNeeded = IsSaveNeeded();

            if (isSaveNeeded == true)
            {
                if (currentInfoPanelView != null)
                {
                    string message = "Do you want to save changes to " + currentInfoPanelView.labelChartTitle.Text + "?";
                    string caption = "Save";

                    DialogResult result = DisplayMessageBox(message, caption, MessageBoxButtons.YesNo);

                    if (result == DialogResult.Yes)
                    {
                        isSaveOk = SavePanel();
                    }
                    else
                    {
                        // Declining clears all three flags, so IsSaveNeeded returns false until
                        // something marks a change again.
                        SetAllDirtyFlag(false);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true without writing anything; subclasses override this method and SavePanelAs
        /// to persist their data.
        /// </summary>
        public virtual bool SavePanel()
        {
            return true;
        }

        public virtual bool SavePanelAs(string newFilePath)
        {
            return true;
        }
        #endregion

        #region Other Methods
        public virtual string GetRowIDColumnName()
        {
            return "";
        }

        /// <summary>
        /// Checks the flags in order (controller, then info panel, then grid) and stops at the
        /// first true; a null view counts as clean. Example: own flag false, no info panel, grid
        /// dirty gives true.
        /// </summary>
        public bool IsSaveNeeded()
        {
            bool result = isDirty;

            if (result == false)
            {
                if (currentInfoPanelView != null)
                {
                    result = currentInfoPanelView.IsDirty;
                }

                if (result == false)
                {
                    if (currentDatagridView != null)
                    {
                        result = currentDatagridView.IsDirty;
                    }
                }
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
        }

        /// <summary>
        /// Creates a CommonFormFunctions helper for each call, passes null as the first argument,
        /// and returns whatever its MsgBox gives back.
        /// </summary>
        public DialogResult DisplayMessageBox(string message, string caption, MessageBoxButtons messageBoxButtons)
        {
            DialogResult result = DialogResult.None;
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

            result = commonFormFunctions.MsgBox(null, message, caption, messageBoxButtons);
            commonFormFunctions = null;

            return result;
        }

        /// <summary>
        /// Tries an Int32 conversion first, then a decimal conversion, using the current culture.
        /// Example: "12" passes as an int; "99999999999" overflows Int32 but parses as a decimal
        /// and returns true; "abc" fails both and returns false; a null string converts to 0 and
        /// returns true.
        /// </summary>
        public bool IsNumber(string numberText)
        {
            try
            {
                Convert.ToInt32(numberText);

                return true;
            }
            catch
            {
                try
                {
                    Convert.ToDecimal(numberText);

                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }
        #endregion
    }
}
