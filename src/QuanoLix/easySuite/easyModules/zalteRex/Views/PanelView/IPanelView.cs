using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Resources;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.zalteRex.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.DatagridView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.TreeViewView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.ChartView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.PanelView;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.PanelController;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.Logger;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.PanelView
{
	/// <summary>
	/// Summary description for IPanelView.
	/// </summary>
	public class IPanelView : System.Windows.Forms.Panel
	{
		private const string MODULENAME = "IPanelView.cs";
		/// <summary>
		/// Error Logger
		/// </summary>
		public ErrorLogger errorLogger = new ErrorLogger();
		/// <summary>
		/// InfoPanel - A special/unique InfoPanel which 
		///  can display information pertaining to the parent
		///  of various grids, and to display the specific 
		///  error messages appropriate to the grids.
		/// </summary>
		public IInfoPanelView currentInfoPanelView;
		/// <summary>
		/// access to the status bar through this pointer
		/// </summary>
		public SuiteStatusBar suiteStatusBar;
		/// <summary>
		/// A reference to the suite's toolbar
		/// </summary>
		public System.Windows.Forms.Panel parentToolBarPanel;
		public int optionsPanelWidth;
		/// <summary>
		/// The height of the suite's toolbar
		/// </summary>
		public int parentToolBarPanelHeight;
		/// <summary>
		/// currentFilePath - the pathname for this .Project
		/// </summary>
		public string currentFilePath;
		/// <summary>
		/// currentPanelIndex - the Projects.PanelIndexes value of this Panel
		/// </summary>
		public int currentPanelIndex;
		/// <summary>
		/// currentPanelType - the current type of panel
		/// </summary>
		public PanelTypes currentPanelType;
		/// <summary>
		/// currentdatatable - Local reference
		/// </summary>
		public DataTable currentDataTable;
		/// <summary>
		/// currentgrid - Local reference to the Grid
		/// </summary>
		public IDatagridView currentGrid;
		/// <summary>
		/// currentTreeViewView - Local reference to the treeview
		/// </summary>
		public ITreeViewView currentTreeViewView;
		/// <summary>
		/// The Current Mode (Trial/Standard/Pro) of the application
		/// </summary>
		public enum Mode
		{
			Trial,
			Standard,
			Pro
		}
		/// <summary>
		/// The type of threadPanel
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
			AvailableProjects
		}
		/// <summary>
		/// Has the Panel been modified?
		/// </summary>
		private bool isDirty;
		/// <summary>
		/// Has the Panel been modified?
		/// </summary>
		public bool IsDirty
		{
			get {return isDirty;}
			set {isDirty = value;}
		}
		/// <summary>
		/// Local reference to the Module that created this Panel
		/// </summary>
		public easyModule currentModule;
		/// <summary>
		/// What is the current mode (0-Trial, 1-Standard, 2-Pro)?
		/// </summary>
		private int currentModeNumber;
		/// <summary>
		/// What is the current mode (0-Trial, 1-Standard, 2-Pro)?
		/// </summary>
		public int CurrentModeNumber
		{
			get {return currentModeNumber;}
			set {currentModeNumber = value;}
		}
		/// <summary>
		/// What is the current mode (0-Trial, 1-Standard, 2-Pro)?
		/// </summary>
		private Mode currentMode;
		/// <summary>
		/// What is the current mode (0-Trial, 1-Standard, 2-Pro)?
		/// </summary>
		public Mode CurrentMode
		{
			get {return currentMode;}
			set {currentMode = value;}
		}
		/// <summary>
		/// A reference to the MDIParent
		/// </summary>
		public System.Windows.Forms.Form mdiParent;
		//--------------------------------------------------------------------
		//PRINTING
		public System.Drawing.Printing.PrintDocument printDocument = new System.Drawing.Printing.PrintDocument();
		public string currentPanelTitle;
		public System.Windows.Forms.PageSetupDialog pageSetupDialog;
		public System.Windows.Forms.PrintPreviewDialog printPreviewDialog;
		public System.Windows.Forms.PrintDialog printDialog;
		public System.Drawing.Printing.PrinterSettings printerSettings;
		public bool printSourceMatchHeading = false;
		public IPanelController panelController;
		#region Windows Form Designer generated code
		private System.ComponentModel.IContainer components = null;

		public IPanelView()
		{
			InitializeComponent();

			//INITIALIZATION---------------------------------------------------
			panelController = new IPanelController();
		}
		public IPanelView(int optionspanelwidth, string filepath, DataTable currentdatatable, SuiteStatusBar suitestatusbar)
		{
			InitializeComponent();

			//INITIALIZATION---------------------------------------------------
			optionsPanelWidth = optionspanelwidth;
			currentFilePath = filepath;
			currentDataTable = currentdatatable;
			suiteStatusBar = suitestatusbar;

			panelController = new IPanelController(optionspanelwidth, filepath, currentdatatable, suitestatusbar);
		}
		public IPanelView(int parentToolBarPanelheight, string filepath, SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			InitializeComponent();

			//INITIALIZATION---------------------------------------------------
			parentToolBarPanelHeight = parentToolBarPanelheight;
			currentFilePath = filepath;
			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;

			panelController = new IPanelController(parentToolBarPanelheight, filepath, suitestatusbar, currentmodule);
		}
		public IPanelView(SuiteStatusBar suitestatusbar, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();
			//INITIALIZATION---------------------------------------------------
			suiteStatusBar = suitestatusbar;

			mdiParent = mdiparent;

			currentModule = currentmodule;			

			panelController = new IPanelController(suitestatusbar, mdiparent, currentmodule);
		}
		public IPanelView(int parentToolBarPanelheight, string filepath, SuiteStatusBar suitestatusbar, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();

			//INITIALIZATION---------------------------------------------------
			this.parentToolBarPanelHeight = parentToolBarPanelheight;

			currentFilePath = filepath;

			suiteStatusBar = suitestatusbar;

			mdiParent = mdiparent;

			currentModule = currentmodule;			

			panelController = new IPanelController(parentToolBarPanelheight, filepath, suitestatusbar, mdiparent, currentmodule);
		}
		//FORM DISPOSAL----------------------------------------------------------------------------------
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		//FORM DESIGN--------------------------------------------------------------------------------
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		public void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IPanelView));
			this.SuspendLayout();
			// 
			// IPanel
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Top = 0;
			this.Name = "IPanel";
			this.Text = "Project Panel";
			// 
			// Panel_Resize Method
			// 
			this.Resize += new System.EventHandler(this.Panel_Resize);
			// 
			// Panel_Move Method
			// 
			this.Move += new System.EventHandler(Panel_Move);
			this.Leave += new System.EventHandler(this.Panel_Activated);
			this.Enter += new System.EventHandler(this.Panel_Activated);
			this.GotFocus += new System.EventHandler(this.Panel_Activated);
			this.ResumeLayout(false);
		}
		#endregion

		public virtual void Panel_Load(object sender, System.EventArgs e)
		{
			//PRINTING
			printDocument.PrintPage += new PrintPageEventHandler(this.document_PrintPage);
			//SET ATTRIBUTES
			if(panelController != null) {panelController.WindowName = this.Text;}
		}//*** END Panel_Load

		/// <summary>
		/// Refreshes the status bar and info panel buttons for whichever child views exist. Any
		/// missing view is skipped, so this can run before loading finishes.
		/// </summary>
		public virtual void Panel_Activated(object sender, System.EventArgs e)
		{
			try
			{
				//TOP DATAGRID EVENTS
				if (this.currentInfoPanelView != null)
				{
					this.currentInfoPanelView.EnableButtons();
					currentInfoPanelView.SetStatusBar();
				}
				//MIDDLE DATAGRID EVENTS
				if (this.currentGrid != null)
				{
					currentGrid.SetStatusBar();
				}
			
				//TREEVIEW EVENTS
				if (this.currentTreeViewView != null)
				{
					currentTreeViewView.SetStatusBar();
				}
			}//*** END TRY
			catch(Exception excp)
			{
				errorLogger.LogError(MODULENAME, "Panel_Activated()", excp.Message, excp.StackTrace, excp);
			}//*** END CATCH
		}//*** END Panel_Activated

		public virtual void Panel_Move(object sender, System.EventArgs e)
		{

		}//*** END Panel_Move

		public virtual void Panel_Resize(object sender, System.EventArgs e)
		{
			try
			{
				//GRID
				if (this.currentGrid != null)
				{
					if (this.suiteStatusBar != null)
					{
						if (currentInfoPanelView != null)
						{
							// The grid fills the client width. Its height is the client height
							// minus the status bar height plus 2, and it starts below the info
							// panel. For example, a 300-pixel client with a 22-pixel status bar
							// gives a height of 280.
							currentGrid.resizeGrid(
								this.ClientSize.Width, 
								this.ClientSize.Height - this.suiteStatusBar.Height + 2, 
								currentInfoPanelView.Top + currentInfoPanelView.Height);
						}//*** END currentInfoPanelView
					}//*** END suiteStatusBar
				}//*** END currentGrid

				//TREEVIEW
				if (this.currentTreeViewView != null)
				{
					if (this.suiteStatusBar != null)
					{
						if (currentInfoPanelView != null)
						{
							currentTreeViewView.resizeTreeViewView(
								this.ClientSize.Width, 
								this.ClientSize.Height - this.suiteStatusBar.Height + 2, 
								currentInfoPanelView.Top + currentInfoPanelView.Height);
						}//*** END currentInfoPanelView
					}//*** END suiteStatusBar
				}//*** END currentTreeViewView

				//INFOPANEL
				if (currentInfoPanelView != null)
				{
					if (currentGrid != null)
					{
						// The info panel is indented by the grid's left spacer plus its row header
						// width, so its contents line up with the grid's data columns.
						currentInfoPanelView.ResizePanel(this.Width, 0, currentGrid.spacerLeft + currentGrid.RowHeaderWidth);
					}//*** END currentGrid
				}//*** END currentInfoPanelView
				
				//REFRESH ALL
				this.Refresh();
				
			}
			catch(Exception excp)
			{
				errorLogger.LogError(MODULENAME, "Panel_Resize()", excp.Message, excp.StackTrace, excp);
			}
		}//*** END Panel_Resize

		/// <summary>
		/// Prompts only when the controller reports unsaved changes and an info panel exists, since
		/// the info panel's chart title is used in the question.
		/// </summary>
		public virtual void Panel_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			bool result = false;
			bool dirty = false;
			if (this.panelController != null) {dirty = this.panelController.isSaveNeeded();}
			//CHECK AND SEE IF DIRTY
			if (dirty == true)
			{
				//MESSAGEBOX
				if (this.currentInfoPanelView != null)
				{
					string message = "Do you want to save changes to " + currentInfoPanelView.labelChartTitle.Text + "?"; 
					string caption = "Save";
					DialogResult messageResult = this.panelController.DisplayMessage(message, caption, MessageBoxButtons.YesNo);

					if(messageResult == DialogResult.Yes)
					{
						result = this.panelController.SavePanel();
						if (result == false) {e.Cancel = true;}
					}
					else
					{
						// Answering No clears every dirty flag, so later checks do not prompt
						// again for the same changes.
						panelController.setAllDirtyFlag(false);
					}
				}
			}//*** END if dirty
		}//*** END Panel_Closing

		/// <summary>
		/// Load the panel
		/// </summary>
		/// <param name="fileName">the filename of the panel</param>
		/// <returns>true if successful, false otherwise</returns>
		public virtual bool LoadPanel(string fileName)
		{
			bool result = false;
			// Loads using panel index 0.
			result = LoadPanel(0,fileName);
			
			return result;
		}//*** END LoadPanel

		/// <summary>
		/// Load the panel
		/// </summary>
		/// <param name="panelIndex">the index of the current panel</param>
		/// <param name="fileName">the filename of the panel</param>
		/// <returns>true if successful, false otherwise</returns>
		public virtual bool LoadPanel(int panelIndex, string fileName)
		{
			bool result = false;
			currentPanelIndex = panelIndex;
			currentFilePath = fileName;
			// Marks this panel as a thread panel; derived panels set their own type.
			currentPanelType = IPanelView.PanelTypes.ThreadPanel;

			//Get the data
			if(panelController != null) {result = panelController.setData(panelIndex);}
			// Each step runs only if the previous one succeeded: data first, then the info panel,
			// then the grid. The panel is made visible even when a step fails.
			if(result == true)
			{
				result = this.setInfoPanelView();
				if(result == true)
				{
					result = this.setGrid();
				}//*** END if
			}//*** END if

			// make the form visible
			this.Visible = true;
			return result;
		}//*** END LoadPanel

		/// <summary>
		/// Load the panel
		/// </summary>
		/// <returns>true if successful, false otherwise</returns>
		public virtual bool LoadPanel()
		{
			// Reloads using the panel's current width, height and top.
			bool result = LoadPanel(this.Width, this.Height, this.Top);
			return result;
		}//*** END LoadPanel

		/// <summary>
		/// Load the panel
		/// </summary>
		/// <param name="optionsPanelWidth">the width of the window panel</param>
		/// <param name="height">the height of the window panel</param>
		/// <returns>true if successful, false otherwise</returns>
		public virtual bool LoadPanel(int optionsPanelWidth, int height)
		{
			// The base version does nothing and reports success; derived panels override it to do
			// the real loading.
			return true;
		}//*** END LoadPanel

		/// <summary>
		/// Load the panel
		/// </summary>
		/// <param name="optionsPanelWidth">the width of the window panel</param>
		/// <param name="height">the height of the window panel</param>
		/// <param name="top">the vertical starting point of the top of the panel</param>
		/// <returns>true if successful, false otherwise</returns>
		public virtual bool LoadPanel(int optionsPanelWidth, int height, int top)
		{
			return true;
		}//*** END LoadPanel

		/// <summary>
		/// Get data for the properties panel, produce the properties panel
		/// </summary>
		public virtual bool setInfoPanelView()
		{
			bool result = true;

			return result;
		}//*** END setInfoPanelView

		/// <summary>
		/// Get data for the properties panel, produce the properties panel
		/// </summary>
		public virtual bool setInfoPanelView(int panelIndex)
		{
			bool result = true;

			return result;
		}//*** END setInfoPanelView

		/// <summary>
		/// Get data for the grid, produce the grid
		/// </summary>
		public virtual bool setGrid()
		{
			bool result = true;
			return result;
		}//*** END setGrid

		/// <summary>
		/// Get data for the grid, produce the grid
		/// </summary>
		public virtual bool setGrid(int panelIndex)
		{
			bool result = true;
			return result;
		}//*** END setGrid

		/// <summary>
		/// Get data for the Treeview, produce the Treeview
		/// </summary>
		public virtual bool setTreeViewView()
		{
			bool result = true;
			return result;
		}//*** END setTreeViewView

		/// <summary>
		/// Get data for the Treeview, produce the Treeview
		/// </summary>
		public virtual bool setTreeViewView(int panelIndex)
		{
			bool result = true;
			return result;
		}//*** END setTreeViewView

		/// <summary>
		/// Get data for datagrid attached to chart
		/// </summary>
		public virtual void SetCurrentChartsDataGrid(IChartView currentchart)
		{
			if (panelController != null)
			{
				panelController.SetCurrentChartsDataGrid(currentchart);
			}
		}//*** END SetCurrentChartsDataGrid

		/// <summary>
		/// Get LinksView attached to chart
		/// </summary>
		public virtual void SetCurrentChartsLinksView(IChartView currentchart)
		{
			if (panelController != null)
			{
				panelController.SetCurrentChartsLinksView(currentchart);
			}
		}//*** END SetCurrentChartsLinksView
		//------------------------------------------------------------------------------------------------
		//PRINT METHODS
		public virtual void document_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			// Each page takes the window text as its document name.
			if (this.printDocument != null)
			{
				printDocument.DocumentName = this.Text;
			}//*** END printDocument
			// Settings from the print dialog are used when it exists; otherwise the page setup
			// dialog's settings are used. If neither exists, the last settings are kept.
			if (this.printDialog != null)
			{
				this.printerSettings = this.printDialog.PrinterSettings;
			}//*** END PRINT DIALOG
			else if (this.pageSetupDialog != null)
			{
				this.printerSettings = this.pageSetupDialog.PrinterSettings;
			}//*** END PAGESETUP DIALOG
			//Grid Specific
			if (this.currentGrid != null)
			{
				// Only a grid is printed, so a panel without a grid prints an empty page.
				this.currentGrid.Print(sender, e, this.pageSetupDialog, this.printPreviewDialog, this.printDialog, this.printerSettings, printSourceMatchHeading);
			}//*** END IF
		}//*** END PrintingMethods

		//------------------------------------------------------------------------------------------------
		//DATABASE METHODS
		/// <summary>
		/// get the name of the row ID column associated with this Panel
		/// </summary>
		/// <returns>the name of the row ID column associated with this Panel</returns>
		public virtual string getRowIDColumnName()
		{
			string result = "";
			if(panelController != null) result = panelController.getRowIDColumnName();
			return result;
		}//*** END getRowIDColumnName
	}//*** END IPanelView
}//*** END QuanoLix.easySuite.easyModules.zalteRex.Views.PanelView
