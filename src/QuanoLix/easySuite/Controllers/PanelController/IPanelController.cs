/*
 * Base class for panel controllers, despite the interface-style name: it holds the shared state as
 * public fields and gives virtual defaults that subclasses override. Constructors fill subsets of
 * those fields, and anything not passed stays null or zero. Unsaved-change tracking uses two
 * flags, the controller's own and the attached info panel view's. IsSaveNeeded reads both, and
 * SetAllDirtyFlag writes both. Print objects and an error logger also live here, so each
 * controller instance carries its own.
 */
using System.Windows.Forms;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.Views.InfoPanelView;

namespace QuanoLix.easySuite.Controllers.PanelController
{
    public class IPanelController
    {
        #region CONSTRUCTORS
        public IPanelController()
        {
        }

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

        /// <summary>
        /// Chains to the three-argument constructor so the status bar, parent form and module are
        /// set first; this body then adds height and file path.
        /// </summary>
        public IPanelController(int parentToolBarPanelheight, string filepath, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
            : this (suitestatusbar, mdiparent, currentmodule)
        {
            parentToolBarPanelHeight = parentToolBarPanelheight;
            currentFilePath = filepath;
        }
        #endregion CONSTRUCTORS

        #region ENUMERATIONS
        /// <summary>
        /// Only one member exists, so currentPanelType defaults to AvailableAssociations, the zero
        /// value, unless assigned.
        /// </summary>
        public enum PanelTypes { AvailableAssociations }
        /// <summary>
        /// currentMode starts as Trial, the zero value, until CurrentMode is set.
        /// </summary>
        public enum Mode { Trial, Standard, Pro }
        #endregion ENUMERATIONS

        #region MEMBER DATA
        const string MODULENAME = "IPanelController.cs";
        #region CONTROL AND VIEW DATA MEMBERS
        public IInfoPanelView currentInfoPanelView;
        public SuiteStatusBar suiteStatusBar;
        public Panel parentToolBarPanel;
        public int optionsPanelWidth;
        /// <summary>
        /// Holds a copied number, not a link to parentToolBarPanel, so it does not change if that
        /// panel is resized later.
        /// </summary>
        public int parentToolBarPanelHeight;    // parent's Height
        public string currentFilePath;
        public int currentPanelIndex;
        public PanelTypes currentPanelType;
        public DataTable currentDataTable;
        private bool isDirty;
        public easyModule currentModule;
        private int currentModeNumber;
        private Mode currentMode;
        public Form mdiParent;
        public string currentPanelTitle;
        #endregion CONTROL AND VIEW DATA MEMBERS

        #region COMMON DATA MEMBERS
        /// <summary>
        /// Created per instance at construction, before any constructor body runs.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();
        #endregion
        #region PRINTING DATA MEMBERS
        public System.Windows.Forms.PageSetupDialog pageSetupDialog;
        public System.Windows.Forms.PrintPreviewDialog printPreviewDialog;
        public System.Windows.Forms.PrintDialog printDialog;
        /// <summary>
        /// Only the print document is created eagerly; the dialogs and printer settings start null
        /// and must be assigned before use.
        /// </summary>
        public System.Drawing.Printing.PrintDocument printDocument = new System.Drawing.Printing.PrintDocument();
        public System.Drawing.Printing.PrinterSettings printerSettings;
        public bool printSourceMatchHeading = false; 
        #endregion PRINTING DATA MEMBERS
        #endregion MEMBER DATA

        #region ACCESSORS
        /// <summary>
        /// Reads and writes only the controller's own flag; the view's flag is not included, which
        /// IsSaveNeeded does.
        /// </summary>
        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        /// <summary>
        /// Stored independently of CurrentMode; this class never derives one from the other.
        /// </summary>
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
        #endregion ACCESSORS

        #region METHODS
        //this is meant to be overridden by child panel to handle button enabling/disabling behaviours.
        public virtual void EnableEditButtons()
        {
            if (currentInfoPanelView != null)
            {
                currentInfoPanelView.EnableButtons();
            }
        }
        /// <summary>
        /// Default returns true without writing anything, so a panel that does not override this
        /// reports success.
        /// </summary>
        public virtual bool SavePanel()
        {
            return true;
        }

        public virtual bool SavePanelAs(string newFilePath)
        {
            return true;
        }

        /// <summary>
        /// The view is asked only when the controller's own flag is false and a view is attached.
        /// Example: own flag false and view IsDirty true gives true; own flag true gives true
        /// without touching the view.
        /// </summary>
        public bool IsSaveNeeded()
        {
            bool changesmade = isDirty;

            if (!changesmade)
            {
                if (this.currentInfoPanelView != null)
                {
                    changesmade = this.currentInfoPanelView.IsDirty;
                }
            }

            return changesmade;
        }

        /// <summary>
        /// Sets both flags together so the two sources IsSaveNeeded reads agree; with no view
        /// attached, only the controller's flag changes.
        /// </summary>
        public void SetAllDirtyFlag(bool newValue)
        {
            isDirty = newValue;
            if (currentInfoPanelView != null)
            {
                currentInfoPanelView.IsDirty = newValue;
            }
        }

        /// <summary>
        /// The base returns an empty string; subclasses supply a real column name.
        /// </summary>
        public virtual string GetRowIDColumnName()
        {
            return "";
        }

        /// <summary>
        /// Empty when there is no view or no title label. Otherwise, a title of "Sales" gives "Do
        /// you want to save changes to Sales?"
        /// </summary>
        public virtual string GetSaveMessage()
        {
            string message = "";
            if (this.currentInfoPanelView != null)
            {
                if (this.currentInfoPanelView.labelChartTitle != null)
                {
                    message = "Do you want to save changes to " + this.currentInfoPanelView.labelChartTitle.Text + "?";
                }
            }
            return message;
        }     

        /// <summary>
        /// Passes a null owner window and returns whatever MsgBox returns, replacing the
        /// DialogResult.None starting value.
        /// </summary>
        public DialogResult DisplayMessage(string message, string caption, MessageBoxButtons buttons)
        {
            DialogResult displayResult = DialogResult.None;
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            displayResult = commonFormFunctions.MsgBox((IWin32Window)null, message, caption, buttons);
            commonFormFunctions = null;
            return displayResult;
        }
        #endregion METHODS
    }
}
