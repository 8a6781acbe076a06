/*
 * Windows Forms window that hosts one chart and ties together up to four sub-views held in public
 * fields (info panel, data grid, add/edit form, links view) plus a chart controller carrying the
 * toolbar height, status bar, parent form and module. Resize lays the views out from the bottom of
 * the info panel downward. Save and dirty checks walk the views in a fixed order, and each print
 * page event is handed to the grid and links view. Window geometry is restored from Point/Size
 * text through setWindow. Closing asks to save when any view is dirty, then tells the module to
 * drop the chart. Many LoadChart, set* and button members are virtual and only return true or do
 * nothing here, which derived charts can override.
 */
using System;
using System.Resources;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.ComponentModel;
using System.Drawing.Printing;
using System.Diagnostics;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.ChartController;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.TreeViewView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.LinksView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.DatagridView;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.ChartView
{
	/// <summary>
	/// Summary description for IChartView.
	/// </summary>
	public class IChartView : System.Windows.Forms.Form
	{
		/// <summary>
		/// Module name passed to every ErrorLogger.LogError call, so logged failures can be traced
		/// to this form.
		/// </summary>
		private const string MODULENAME = "IChartView.cs";
		/// <summary>
		/// Menu text whose checked mark Form_Closing clears through the module's viewMenuUtility.
		/// </summary>
		private const string MENU_ITEM_NAME = "&I";

		/// <summary>
		/// Most handlers read the toolbar height, status bar, parent form and module from this
		/// controller rather than from the form's own fields, and check it for null first because
		/// Dispose clears it.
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
		/// Set by several LoadChart overloads; one of them copies chartIndex into it.
		/// </summary>
		public int currentChartNumber;
		/// <summary>
		/// Set by Form_GotFocus and cleared by Form_LostFocus.
		/// </summary>
		public bool hasReset = false;
		public int panelToolBarHeight;
		/// <summary>
		/// Form_Resize compares the window's Top against this panel's height to decide whether to
		/// re-run Form_Move; nothing happens while it is null.
		/// </summary>
		public Panel panelToolBarPanel;
		public int currentID;
		/// <summary>
		/// Passed to the module's CloseCurrentMdiChild when the window closes.
		/// </summary>
		public int currentChartIndex;
		public PageSetupDialog pageSetupDialog;
		public PrintPreviewDialog printPreviewDialog;
		public PrintDocument printDocument = new PrintDocument();
		public PrintDialog printDialog;
		public PrinterSettings printerSettings;
		/// <summary>
		/// Passed only to the grid's Print call, not to the links view's.
		/// </summary>
		public bool printSourceMatchHeading = false;

		/// <summary>
		/// When true, Form_Closing skips the save prompt and goes straight to the module cleanup.
		/// </summary>
		public bool isDeleting = false;

		/// <summary>
		/// Form-level dirty flag; isSaveNeeded checks it before the sub-views' own flags.
		/// </summary>
		private bool isDirty;
		private int currentModeNumber;
		private Mode currentMode;

		public ChartTypes currentChartType;
		public int currentChartTypeID;

		public bool IsDirty
		{
			get { return isDirty; } 
			set { isDirty = value;  }
		}

		public int CurrentModeNumber
		{
			get { return currentModeNumber; } 
			set { currentModeNumber = value;  }
		}

		public Mode CurrentMode
		{
			get { return currentMode; } 
			set { currentMode = value;  }
		}

		public ChartTypes CurrentChartType
		{
			get { return currentChartType; } 
			set { currentChartType = value;  }
		}

		public int CurrentChartTypeID
		{
			get { return currentChartTypeID; } 
			set { currentChartTypeID = value;  }
		}

		public enum Mode
		{
			Trial,
			Standard,
			Pro
		}

		/// <summary>
		/// Explicit values are cast to int and used as chart type IDs, for example to load column
		/// settings in SaveColumnData.
		/// </summary>
		public enum ChartTypes
		{
			Fabric = 22,      
			Fabrics = 23,          
			CategoryItems = 9,          
			Columns = 10,          
			AvailableFabrics = 24,
			Ratings = 17,
			Keywords = 18,
			CategoryItemFabricsChart = 25,
			KeywordFabricsChart = 26,
			Manufacturers = 3,
			Lines = 27,
			MyInventoryFabric = 28,
			MyWishListFabric = 29
		}

		// controls
		public System.Windows.Forms.Panel panelButtons;
		public System.Windows.Forms.Button buttonFilterOptions;
		public System.Windows.Forms.Button buttonAcceptMatch;
		public System.Windows.Forms.Button buttonOK;
		public System.Windows.Forms.Button buttonCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Parsing the name "Fabric" back into the enum and casting gives 22, the ID handed to the
		/// controller. The type itself is set to Fabrics (23).
		/// </summary>
		public IChartView()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			CurrentChartType = IChartView.ChartTypes.Fabrics;
			CurrentChartTypeID = (int) Enum.Parse( typeof( IChartView.ChartTypes ), IChartView.ChartTypes.Fabric.ToString() );

			chartController = new IChartController(CurrentChartTypeID);
		}
	
		/// <summary>
		/// The toolbar height, status bar, parent form and module are kept on the form and also
		/// passed to the controller, whose copies the layout handlers read.
		/// </summary>
		public IChartView( int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			CurrentChartType = IChartView.ChartTypes.Fabrics;
			CurrentChartTypeID = (int) Enum.Parse( typeof( IChartView.ChartTypes ), IChartView.ChartTypes.Fabric.ToString() );

			panelToolBarHeight = paneltoolbarheight;
			suiteStatusBar = suitestatusbar;
			mdiParent = mdiparent;
			currentModule = currentmodule;
			chartController = new IChartController( paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, CurrentChartTypeID );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			// Cleared whether or not disposing is true; later events that check the controller for
			// null then skip their controller work.
			chartController = null;

			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		public void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(IChartView));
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
			this.buttonFilterOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonFilterOptions.Location = new System.Drawing.Point(2, 2);
			this.buttonFilterOptions.Name = "buttonFilterOptions";
			this.buttonFilterOptions.Size = new System.Drawing.Size(110, 23);
			this.buttonFilterOptions.TabIndex = 1;
			this.buttonFilterOptions.Text = "&Filter Options...";
			this.buttonFilterOptions.UseVisualStyleBackColor = false;
			this.buttonFilterOptions.Click += new System.EventHandler(this.buttonFilterOptions_Click);
			// 
			// buttonAcceptMatch
			// 
			this.buttonAcceptMatch.BackColor = System.Drawing.SystemColors.Control;
			this.buttonAcceptMatch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonAcceptMatch.Location = new System.Drawing.Point(2, 2);
			this.buttonAcceptMatch.Name = "buttonAcceptMatch";
			this.buttonAcceptMatch.Size = new System.Drawing.Size(110, 23);
			this.buttonAcceptMatch.TabIndex = 2;
			this.buttonAcceptMatch.Text = "&Accept Match";
			this.buttonAcceptMatch.UseVisualStyleBackColor = false;
			this.buttonAcceptMatch.Visible = false;
			this.buttonAcceptMatch.Click += new System.EventHandler(this.buttonAcceptMatch_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.BackColor = System.Drawing.SystemColors.Control;
			this.buttonOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonOK.Location = new System.Drawing.Point(2, 2);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(85, 23);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "&OK";
			this.buttonOK.UseVisualStyleBackColor = false;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.BackColor = System.Drawing.SystemColors.Control;
			this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonCancel.Location = new System.Drawing.Point(2, 2);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(85, 23);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.UseVisualStyleBackColor = false;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// printDocument
			// 
			this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.document_PrintPage);
			// 
			// Form
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.panelButtons);
			this.HelpButton = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "IChartView";
			this.ShowInTaskbar = false;
			this.Text = "Fabric ChartView";
			this.Activated += new System.EventHandler(this.Form_Activated);
			// Mono leaves out Activated for a chart picked again from the Window menu after another was picked while the
			// focus was outside the charts; the focus it gives the chart makes it the current chart all the same.
			this.GotFocus += new System.EventHandler(this.Form_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Closing);
			this.Load += new System.EventHandler(this.Form_Load);
			this.TextChanged += new System.EventHandler(this.IChartView_TextChanged);
			this.Resize += new System.EventHandler(this.Form_Resize);
			this.panelButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region "Form Events"
		/// <summary>
		/// Turns on both scroll bars and auto-scroll so child views larger than the client area
		/// stay reachable. Any exception is logged, not thrown.
		/// </summary>
		public virtual void Form_Load(object sender, System.EventArgs e)
		{
			try
			{
				this.HScroll = true;
				this.VScroll = true;
				this.AutoScroll = true;
			}
			catch(Exception loadEx) 
			{
				errorLogger.LogError(MODULENAME, "Form_Load()", loadEx.Message, loadEx.StackTrace, loadEx);
			}
		}

		/// <summary>
		/// Wired to both Activated and GotFocus. It forwards activation to the controller's module
		/// and to the info panel, then raises this window above its siblings.
		/// </summary>
		public virtual void Form_Activated(object sender, System.EventArgs e) 
		{
			try 
			{
				if (chartController != null) 
				{
					if (chartController.currentModule != null) 
					{
						chartController.currentModule.Form_Activate(sender, e);
					}
				}

				if (currentInfoPanelView != null) 
				{
					currentInfoPanelView.Form_Activated(sender, e);
				}

				this.BringToFront();
			}
			catch(Exception activatedEx) 
			{
				errorLogger.LogError(MODULENAME, "Form_Activated()", activatedEx.Message, activatedEx.StackTrace, activatedEx);
			}
			
		}	

		/// <summary>
		/// Sets hasReset the first time focus arrives; Form_LostFocus clears it again.
		/// </summary>
		public virtual void Form_GotFocus(object sender, System.EventArgs e)
		{
			try 
			{
				if( !hasReset )
				{
					hasReset = true;
				}
			}
			catch(Exception gotFocusEx) 
			{
				errorLogger.LogError(MODULENAME, "Form_GotFocus()", gotFocusEx.Message, gotFocusEx.StackTrace, gotFocusEx);
			}
		}

		public virtual void Form_LostFocus(object sender, System.EventArgs e)
		{
			try 
			{
				hasReset = false;
			}
			catch(Exception lostFocusEx) 
			{
				errorLogger.LogError(MODULENAME, "Form_LostFocus()", lostFocusEx.Message, lostFocusEx.StackTrace, lostFocusEx);
			}
		}

		/// <summary>
		/// In Normal state, clamps the window so its left edge is not negative and its top is not
		/// above the toolbar. A window below the toolbar is pushed down a further toolbar height
		/// and shrunk by toolbar plus status bar height. Example: toolbar 30, status bar 22, Top
		/// 50, Height 400 gives Top 80 and Height 348, while Top 10 is only clamped to 30. In any
		/// other state the height is set to the parent's client height.
		/// </summary>
		public virtual void Form_Move(object sender, System.EventArgs e)
		{ 
			try
			{
				if( this.WindowState == FormWindowState.Normal )
				{
					int yLoc;
					int xLoc;
					xLoc = 0;
					yLoc = 0;
					
					if( chartController != null )
					{
						yLoc = chartController.panelToolBarHeight;
					}
				
					if( this.Left < xLoc ) 
					{
						this.Left = xLoc;
					}

					if( this.Top < yLoc ) 
					{
						this.Top = yLoc;
					}

					if(chartController != null)
					{
						// The comparison is strict, so a window sitting exactly at the toolbar
						// height is not shifted again.
						if(this.Top > chartController.panelToolBarHeight)
						{
							this.Top += chartController.panelToolBarHeight;

							if(chartController.suiteStatusBar != null)
							{
								this.Height = this.Height - chartController.panelToolBarHeight - chartController.suiteStatusBar.Height;
							}
						}
					}
				}
				else
				{
					if(chartController != null)
					{
						if(chartController.mdiParent != null)
						{
							this.Height = chartController.mdiParent.ClientSize.Height;
						}
					}
				}
			}
			catch(Exception moveEx) 
			{
				errorLogger.LogError(MODULENAME, "Form_Move()", moveEx.Message, moveEx.StackTrace, moveEx);
			}
		}
	
		/// <summary>
		/// Lays out children top-down. The info panel goes at the toolbar height, or 0 when
		/// maximized. The grid, form and links view start at the info panel's bottom edge, and all
		/// are 8 pixels narrower than the client area. Example: client 800x600, maximized, status
		/// bar 22 gives widths of 792 and a child height of 600 - 22 + 4 = 582. The grid, form and
		/// links view are only resized when an info panel exists.
		/// </summary>
		public virtual void Form_Resize(object sender, System.EventArgs e)
		{
			try 
			{
				int index;
				int newHeight;
				int newWidth;

				if(currentInfoPanelView != null) 
				{
					int newTop;
					newTop = 0;

					if(WindowState != FormWindowState.Maximized) 
					{
						if(chartController != null) 
						{
							newTop = chartController.panelToolBarHeight;
						}
					}
					else 
					{
						newTop = 0;
					}

					int xLoc;
					xLoc = 0;

					// The info panel's left offset lines up with the grid's first data column
					// (spacer plus row header width). When an add/edit form is present it is
					// replaced by a fixed 10.
					if(currentGrid != null) 
					{
						xLoc = currentGrid.spacerLeft + currentGrid.RowHeaderWidth;
					}

					if(currentForm != null)
					{
						xLoc = 10;
					}

					currentInfoPanelView.ResizePanel(this.ClientSize.Width - 8, newTop, xLoc);
					
				}

				if(currentGrid != null) 
				{
					newHeight = this.ClientSize.Height;

					if(WindowState == FormWindowState.Maximized) 
					{
						if(chartController != null) 
						{
							if(chartController.suiteStatusBar != null) 
							{
								newHeight = this.ClientSize.Height - chartController.suiteStatusBar.Height + 4;
							}
						}
					}

					if(currentInfoPanelView != null) 
					{
						currentGrid.resizeGrid(this.ClientSize.Width - 8, newHeight, currentInfoPanelView.Top + currentInfoPanelView.Height);
					}
				}

				if(currentForm != null) 
				{
					newHeight = this.ClientSize.Height;

					if(WindowState == FormWindowState.Maximized) 
					{
						if(chartController != null) 
						{
							if(chartController.suiteStatusBar != null) 
							{
								newHeight = this.ClientSize.Height - chartController.suiteStatusBar.Height + 4;
							}
						}
					}

					if(currentInfoPanelView != null) 
					{
						currentForm.ResizePanel(this.ClientSize.Width - 8, newHeight, currentInfoPanelView.Top + currentInfoPanelView.Height);
					}
				}

				if(currentInfoPanelView != null) 
				{
					// Run after the grid or form has been resized, so group column bounds follow
					// the new layout.
					currentInfoPanelView.SetGroupColumnsBounds();
				}

				if(currentLinksView != null) 
				{
					newHeight = this.ClientSize.Height;

					if(WindowState == FormWindowState.Maximized) 
					{
						if(chartController != null) 
						{
							if(chartController.suiteStatusBar != null) 
							{
								newHeight = this.ClientSize.Height - chartController.suiteStatusBar.Height + 4;
							}
						}
					}

					if(currentInfoPanelView != null) 
					{
						currentLinksView.resizeLinksView(this.ClientSize.Width - 8, newHeight, currentInfoPanelView.Top + currentInfoPanelView.Height);
					}
				}

				if(chartController !=  null) 
				{
					if(chartController.currentModule != null) 
					{
						// The toolbar is looked up by name in the module and raised above this
						// window, guarded so an index past the parent's control count is skipped.
						index = chartController.currentModule.getControlIndex("panelToolBar");					
					
						if(chartController.mdiParent != null) 
						{
							if(chartController.mdiParent.Controls.Count > index) 
							{
								chartController.mdiParent.Controls[index].BringToFront();
							}
						}
					}

					if(panelToolBarPanel != null) 
					{
						// A normal window whose top has moved under the toolbar is pushed back
						// down through Form_Move.
						if(this.Top < panelToolBarPanel.Height && WindowState == FormWindowState.Normal)
						{
							Form_Move(sender, e);
							SetHeight();
						}
					}
				}
			}
			catch(Exception resizeEx) 
			{
				errorLogger.LogError(MODULENAME, "Form_Resize()", resizeEx.Message, resizeEx.StackTrace, resizeEx);
			}
		}

		/// <summary>
		/// Asks to save only when not deleting, a save is needed and both the controller and info
		/// panel exist. Yes runs SaveChart, No clears every dirty flag. The close is never
		/// cancelled here, whatever the answer or the save result; the module is then told to close
		/// this child, the associations panel is reset with 0 and the menu item is unchecked.
		/// </summary>
		public virtual void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			bool blnResult;
			blnResult = false;

			if( !isDeleting ) 
			{
				if(isSaveNeeded())
				{
					if(chartController != null && currentInfoPanelView != null) 
					{
						string strMessage;
						strMessage = "Do you want to save changes?";

						// Uses the same wording as GetSaveMessage, naming the chart title when the
						// info panel has a title label.
						if(currentInfoPanelView.labelChartTitle != null)
						{
							strMessage = "Do you want to save changes to " + currentInfoPanelView.labelChartTitle.Text + "?";
						}

						System.Windows.Forms.DialogResult result;
						result = chartController.MsgBox( strMessage, "Save", System.Windows.Forms.MessageBoxButtons.YesNo);
	        
						if( result == System.Windows.Forms.DialogResult.Yes )
						{
							blnResult = SaveChart();
						}
						else
						{
							setAllDirtyFlag(false);
						}
					}
				}
			}     

			if(chartController != null) 
			{
				if(chartController.currentModule != null) 
				{
					chartController.currentModule.CloseCurrentMdiChild(currentChartIndex);
					chartController.currentModule.UpdateAssociationsPanel(0);

					if(chartController.currentModule.viewMenuUtility != null) 
					{
						chartController.currentModule.viewMenuUtility.SetCheckedStatus(MENU_ITEM_NAME, false);
					}
				}
			}
		}

		/// <summary>
		/// Mirrors the window caption into the controller, which document_PrintPage then uses as
		/// the print document's name.
		/// </summary>
		public virtual void IChartView_TextChanged( object sender, System.EventArgs e) 
		{
			if(chartController != null) 
			{
				chartController.currentChartTitle = this.Text;
			}
		}

		public virtual void buttonFilterOptions_Click(object sender, System.EventArgs e)
		{

		}

		public virtual void buttonAcceptMatch_Click(object sender, System.EventArgs e)
		{

		}

		public virtual void buttonOK_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Closing goes through Form_Closing, so Cancel still prompts to save unsaved changes.
		/// </summary>
		public virtual void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();	
		}
		#endregion

		#region "Charts"

		/// <summary>
		/// Loads by file name, then restores the window's position, size and state from text. The
		/// result is that of the inner load only.
		/// </summary>
		public virtual bool LoadChart( string fileName, string location, string size, string windowState ) 
		{
			bool loaded;
			loaded = LoadChart( fileName );
			setWindow(location, size, windowState);

			return loaded;
		}

		public virtual bool LoadChart( int chartIndex, string fileName, string location, string size, string windowState ) 
		{
			bool loaded;
			loaded = LoadChart( chartIndex, fileName );
			setWindow(location, size, windowState);

			return loaded;
		}

		/// <summary>
		/// fileName is accepted but not passed on; loading is by chartIndex alone, after which the
		/// chart number is stored.
		/// </summary>
		public virtual bool LoadChart( int chartIndex, int chartNumber, string fileName, string location, string size, string windowState ) 
		{
			bool loaded;
			loaded = LoadChart( chartIndex );
			this.currentChartNumber = chartNumber;
			setWindow(location, size, windowState);

			return loaded;
		}

		/// <summary>
		/// Stores the record ID and uses chartIndex as both the index and the chart number before
		/// loading and placing the window.
		/// </summary>
		public virtual bool LoadChart( int chartIndex, int currentID, string location, string size, string windowState ) 
		{
			this.currentID = currentID;
			currentChartIndex = chartIndex;
			currentChartNumber = chartIndex;

			bool loaded;
			loaded = LoadChart(chartIndex);
			setWindow(location, size, windowState);

			return loaded;
		}

		/// <summary>
		/// Unlike the other overloads taking window text, this one does not call setWindow, so
		/// location, size and windowState are not applied.
		/// </summary>
		public virtual bool LoadChart( int chartIndex, int chartnumber, int currentid, string location, string size, string windowState ) 
		{
			this.currentID = currentid;
			this.currentChartIndex = chartIndex;
			this.currentChartNumber = chartnumber;
			
			bool loaded;
			loaded = LoadChart(chartIndex);

			return loaded;
		}

		public virtual bool LoadChart( string fileName ) 
		{
			return true;
		}

		/// <summary>
		/// Records the file path and shows the window. It returns true whatever the index-based
		/// load reports.
		/// </summary>
		public virtual bool LoadChart( int chartIndex, string fileName ) 
		{
			currentFilePath = fileName;
			bool loaded;
			loaded = LoadChart(chartIndex);
			this.Visible = true;

			return true;
		}

		public virtual bool LoadChart( int chartIndex, int chartNumber, string fileName ) 
		{
			currentChartNumber = chartNumber;
			currentFilePath = fileName;
			bool loaded;
			loaded = LoadChart(chartIndex);
	
			return loaded;
		}

		/// <summary>
		/// Loads chart index 0 and returns true regardless of the inner result.
		/// </summary>
		public virtual bool LoadChart() 
		{
			bool loaded;
			loaded = LoadChart(0);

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

		/// <summary>
		/// The info panel must save first; without an info panel, or if its save fails, nothing
		/// else is saved and false is returned. After that the grid, form and links view save in
		/// that order, and each result overwrites the last. The final value is therefore that of
		/// the last view present.
		/// </summary>
		public virtual bool SaveChart() 
		{
			bool saved;
			saved = false;

			if( currentInfoPanelView != null ) 
			{
				saved = currentInfoPanelView.Save();
			}

			if(saved == true) 
			{
				if( currentGrid != null ) 
				{
					saved = saved = currentGrid.Save();
				}

				if( currentForm != null ) 
				{
					saved = currentForm.Save();
				}

				if( currentLinksView != null ) 
				{
					saved = currentLinksView.Save();
				}

				if( saved == true ) 
				{
					// Only these four chart types refresh the module's available panel, using the
					// form's own currentModule field rather than the controller's.
					if( this.CurrentChartType == IChartView.ChartTypes.Fabric || this.CurrentChartType == IChartView.ChartTypes.Fabrics ||
						this.CurrentChartType == IChartView.ChartTypes.CategoryItems || this.CurrentChartType == IChartView.ChartTypes.CategoryItemFabricsChart ) 
					{
						currentModule.UpdateAvailablePanel();
					}
				}
			}
				
			// A successful save clears every dirty flag and asks the module to reload category
			// items, fabrics, keywords, lines and ratings in all open charts, so other windows
			// show the new data.
			if( saved == true ) 
			{
				setAllDirtyFlag(false);
				if(chartController != null) 
				{
					if(chartController.currentModule != null) 
					{
						chartController.currentModule.ReloadCategoryItemsInOpenCharts();
						chartController.currentModule.ReloadFabricsInOpenCharts();
						chartController.currentModule.ReloadKeywordsInOpenCharts();
						chartController.currentModule.ReloadLinesInOpenCharts();
						chartController.currentModule.ReloadRatingsInOpenCharts();
					}
				}
			}
		
			return saved;
		}

		/// <summary>
		/// Delegates entirely to the controller and returns false when there is none.
		/// </summary>
		public virtual bool SaveChartAs(string newFilePath) 
		{
			bool blnResult;
			blnResult = false;

			if(chartController != null) 
			{
				blnResult = chartController.SaveChartAs(newFilePath);
			}

			return blnResult;
		}

		/// <summary>
		/// Stops at the first dirty source, checked in this order: the form flag, info panel, grid,
		/// links view, add/edit form. Missing views count as clean.
		/// </summary>
		public bool isSaveNeeded() 
		{
			bool blnResult = isDirty;

			if(blnResult == false) 
			{
				if(currentInfoPanelView != null) 
				{
					blnResult = currentInfoPanelView.IsDirty;
				}

				if(blnResult == false) 
				{
					if(currentGrid != null) 
					{
						blnResult = currentGrid.IsDirty;
					}
				}

				if(blnResult == false) 
				{
					if(currentLinksView != null) 
					{
						blnResult = currentLinksView.IsDirty;
					}
				}

				if(blnResult == false) 
				{
					if(currentForm != null) 
					{
						blnResult = currentForm.IsDirty;
					}
				}
			}

			return blnResult;
		}

		/// <summary>
		/// Sets the flag on the form and on every view present, so isSaveNeeded reports the same
		/// value afterwards.
		/// </summary>
		public void setAllDirtyFlag(bool newValue) 
		{
			isDirty = newValue;

			if(currentInfoPanelView != null) 
			{
				currentInfoPanelView.IsDirty = newValue;
			}

			if(currentGrid != null) 
			{
				currentGrid.IsDirty = newValue;
			}

			if(currentLinksView != null) 
			{
				currentLinksView.IsDirty = newValue;
			}

			if(currentForm != null) 
			{
				currentForm.IsDirty = newValue;
			}
		}
		
		/// <summary>
		/// Requires chartController to be set, since it reads the chart title directly. Printer
		/// settings come from the print dialog if there is one, otherwise from the page setup
		/// dialog, otherwise the previous settings are kept. When both grid and links view exist,
		/// both draw on the same page event.
		/// </summary>
		public virtual void document_PrintPage(Object sender, System.Drawing.Printing.PrintPageEventArgs e){
			printDocument.DocumentName = this.chartController.currentChartTitle;

			if(printDialog != null) 
			{
				printerSettings = printDialog.PrinterSettings;
			}
			else 
			{
				if(this.pageSetupDialog != null) 
				{
					printerSettings = pageSetupDialog.PrinterSettings;
				}
			}

			if(currentGrid != null) 
			{
				currentGrid.Print(sender, e, pageSetupDialog, printPreviewDialog, printDialog, printerSettings, printSourceMatchHeading);
			}

			if(currentLinksView != null) 
			{
				currentLinksView.Print(sender, e, pageSetupDialog, printPreviewDialog, printDialog, printerSettings);
			}
		}

		#endregion

		#region "Common"
		
		/// <summary>
		/// Hands the current position, size and window state name to the controller to store.
		/// </summary>
		public void SetPreferences() 
		{
			if(chartController != null) 
			{
				chartController.SetPreferences(Location.X, Location.Y, Size.Width, Size.Height, this.WindowState.ToString());
			}
		}

		/// <summary>
		/// For each column style in the grid, finds the matching row by mapping name in the column
		/// table loaded for this chart type ID. It writes header text, width and alignment into
		/// that row, then saves the table once. Returns false when there is no grid or table style.
		/// </summary>
		public virtual bool SaveColumnData() 
		{
			bool blnResult;
			blnResult = false;

			Columns chartColumnTable = new Columns();
			
			DataTable dataTable = chartColumnTable.Load(this.currentChartTypeID);

			if(currentGrid != null) 
			{
				if(currentGrid.dgTableStyle != null) 
				{
					if(currentGrid.dgTableStyle.GridColumnStyles != null) 
					{
						for(int i = 0; i < currentGrid.dgTableStyle.GridColumnStyles.Count; i++) 
						{
							System.Windows.Forms.DataGridColumnStyle grdColumnStyle;
							grdColumnStyle = currentGrid.dgTableStyle.GridColumnStyles[i];

							DataRow dataRow = chartColumnTable.Find( grdColumnStyle.MappingName );

							dataRow[chartColumnTable.FIELD_COLUMNNAME] = grdColumnStyle.HeaderText;
							dataRow[chartColumnTable.FIELD_COLUMNWIDTH] = grdColumnStyle.Width;
							dataRow[chartColumnTable.FIELD_COLUMNALIGNMENT] = grdColumnStyle.Alignment;
						}

						blnResult = chartColumnTable.Save();
					}
				}
			}

			chartColumnTable = null;
			dataTable = null;
			
			return blnResult;
		}

		public virtual bool setInfoData(int chartIndex)
		{
			bool blnResult;
			blnResult = false;

			if(this.chartController != null) 
			{
				blnResult = this.chartController.setInfoData(chartIndex);
			}

			return blnResult;
		}

		public virtual bool setData() 
		{
			bool blnResult;
			blnResult = false;

			if(chartController != null) 
			{
				blnResult = chartController.setInfoData();
			}

			return blnResult;
		}

		public virtual bool setData(int chartIndex) 
		{
			bool blnResult;
			blnResult = false;

			if(chartController != null) 
			{
				blnResult = chartController.setInfoData(chartIndex);
			}

			return blnResult;
		}

		public virtual bool setInfoPanelView() 
		{
			return true;
		}

		public virtual bool setInfoPanelView(int chartIndex) 
		{
			return true;
		}

		public virtual bool setInfoPanelView(int chartIndex, int id) 
		{
			return true;
		}
		
		public virtual bool setGrid() 
		{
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

		public virtual bool setLinksView(int chartIndex) 
		{
			return true;
		}

		/// <summary>
		/// Applies text in Point.ToString and Size.ToString form. Example: "{X=10,Y=20}" splits on
		/// the comma into "{X=10" and "Y=20}", and stripping the labels gives 10 and 20. Location
		/// and size are only applied when the parsed state is Normal.
		/// </summary>
		public virtual void setWindow(String location, String size, String windowState) 
		{
			try
			{
				this.WindowState = this.getWindowState(windowState);

				if(this.WindowState == FormWindowState.Normal) 
				{
					string locationString;
					locationString = ",";
					char [] splitChar;
					splitChar = locationString.ToCharArray();

					if(!string.IsNullOrEmpty(location)) 
					{
						string[] locationStringArray;
						locationStringArray = location.Split( splitChar );
				
						int posX;
						posX = 0;
						string posXString;
						posXString = locationStringArray[0].Replace("{X=", "");

						// A part that isNumber rejects stays 0, and isNumber rejects everything
						// when there is no controller. A missing second part leaves Y or the
						// height at 0.
						if(isNumber(posXString)) 
						{
							posX = Convert.ToInt32(posXString);
						}

						int posY;
						posY = 0;
					
						if(locationStringArray.Length > 1) 
						{
							string posYString;
							posYString = locationStringArray[1].Replace("Y=", "").Replace("}", "");

							if(isNumber(posYString)) 
							{
								posY = Convert.ToInt32(posYString);
							}
						}

						// Only assigned when it differs, which avoids raising Move or Resize
						// handlers needlessly.
						if(this.Location != new Point( posX, posY )) 
						{
							this.Location = new Point( posX, posY );
						}
					}

					if(!string.IsNullOrEmpty(size)) 
					{
						string[] sizeStringArray;
						sizeStringArray = size.Split( splitChar );

						int width;
						width = 0;

						if(sizeStringArray.Length > 0) 
						{
							string widthString;
							widthString = sizeStringArray[0].Replace("{Width=", "");

							if(isNumber(widthString)) 
							{
								width = Convert.ToInt32(widthString);
							}
						}
					
						int height;
						height = 0;

						if(sizeStringArray.Length > 1) 
						{
							string heightString;
							heightString = sizeStringArray[1].Replace("Height=", "").Replace("}", "");

							if(isNumber(heightString)) 
							{
								height = Convert.ToInt32(heightString);
							}
						}

						if(this.Size != new Size(width, height)) 
						{
							this.Size = new Size(width, height);
						}
					}
				}
			}
			catch(Exception sewEx) 
			{
				errorLogger.LogError(MODULENAME, "setWindow(string location, string size, string windowState)", sewEx.Message, sewEx.StackTrace, sewEx);
			}
		}

		public void SetLocation() 
		{
			if(chartController != null) 
			{
				this.Location = chartController.GetLocation(this.Location, this.ClientSize.Width, this.ClientSize.Height);
			}
		}

		public void SetHeight() 
		{
			if(chartController != null) 
			{
			}
		}

		/// <summary>
		/// Converts a window state to the lower-case text that the string overload reads; any
		/// unlisted state yields "normal".
		/// </summary>
		private string getWindowState(System.Windows.Forms.FormWindowState windowState) 
		{
			string windowStateText;
			windowStateText = "normal";

			switch(windowState) 
			{
				case System.Windows.Forms.FormWindowState.Normal:
					windowStateText = "normal";
					break;

				case System.Windows.Forms.FormWindowState.Minimized:
					windowStateText = "minimized";
					break;

				case System.Windows.Forms.FormWindowState.Maximized:
					windowStateText = "maximized";
					break;
			}

			return windowStateText;
		}

		/// <summary>
		/// Matching ignores case. Null, empty or unknown text falls back to Normal.
		/// </summary>
		private System.Windows.Forms.FormWindowState getWindowState(string windowStateText) 
		{
			System.Windows.Forms.FormWindowState windowState;
			windowState = System.Windows.Forms.FormWindowState.Normal;

			if(!string.IsNullOrEmpty(windowStateText)) 
			{
				switch(windowStateText.ToLower()) 
				{
					case "normal":
						windowState = System.Windows.Forms.FormWindowState.Normal;
						break;

					case "minimized":
						windowState = System.Windows.Forms.FormWindowState.Minimized;
						break;

					case "maximized":
						windowState = System.Windows.Forms.FormWindowState.Maximized;
						break;
				}
			}

			return windowState;
		}

		public virtual string getRowIDColumnName() 
		{
			string strResult;
			strResult = "";
			
			return strResult;
		}

		/// <summary>
		/// Shows the box through CommonFormFunctions with mdiParent as owner. Form_Closing uses the
		/// controller's MsgBox instead.
		/// </summary>
		public System.Windows.Forms.DialogResult MsgBox( string message, string caption, System.Windows.Forms.MessageBoxButtons messageBoxButtons)
		{
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			System.Windows.Forms.DialogResult dialogResult = commonFormFunctions.MsgBox(mdiParent, message, caption, messageBoxButtons);
			commonFormFunctions = null;

			return dialogResult;
		} //MsgBox

		#endregion

		#region Get

		/// <summary>
		/// Counts rows in the grid's data table, or 0 when there is no grid or table.
		/// </summary>
		public virtual int getNumberOfRows() 
		{
			int intResult;
			intResult = 0;

			if(currentGrid != null) 
			{
				if(currentGrid.dataTable != null) 
				{
					intResult = currentGrid.dataTable.Rows.Count;
				}
			}

			return intResult;
		}

		public string GetSaveMessage() 
		{
			string strResult = "Do you want to save changes?";

			if(currentInfoPanelView != null) 
			{
				if(currentInfoPanelView.labelChartTitle != null) 
				{
					strResult = "Do you want to save changes to " + currentInfoPanelView.labelChartTitle.Text + "?";
				}
			}

			return strResult;
		}

		#endregion

		#region Set



		/// <summary>
		/// Unlike setAllDirtyFlag, this one leaves the links view and add/edit form flags
		/// untouched.
		/// </summary>
		public void SetAllDirtyFlag(bool newValue) 
		{
			this.isDirty = newValue;

			if(currentInfoPanelView != null) 
			{
				currentInfoPanelView.IsDirty = newValue;
			}

			if(currentGrid != null) 
			{
				currentGrid.IsDirty = newValue;
			}
		}

		#endregion

		#region "utility"

		/// <summary>
		/// Delegates to the controller and returns false when none is set, which makes setWindow
		/// treat every value as 0.
		/// </summary>
		public bool isNumber(string text) 
		{
			bool blnResult;
			blnResult = false;

			if(chartController != null) 
			{
				blnResult = chartController.isNumber(text);
			}

			return blnResult;
		}

		/// <summary>
		/// Same raise as at the end of Form_Resize: looks the toolbar up by name in the module and
		/// brings it to the front of the parent form when the index is within its control count.
		/// </summary>
		public void BringPanelToolBarToFront() 
		{
			if(chartController != null) 
			{
				if(chartController.currentModule != null) 
				{
					int controlIndex;
					controlIndex = chartController.currentModule.getControlIndex("panelToolBar");

					if(chartController.mdiParent != null) 
					{
						if(controlIndex < chartController.mdiParent.Controls.Count) 
						{
							chartController.mdiParent.Controls[controlIndex].BringToFront();
						}
					}
				}
			}
		}
		#endregion

	}
}
