/*
 * Four MDI chart windows for the fabrics module, each a subclass of IChartView that differs mainly
 * in which controller, info panel and lower view it builds. A constructor stores the toolbar
 * height, status bar, MDI parent and module, fixes the chart type and passes its integer id to a
 * new controller. LoadChart runs setData, then builds the info panel, then the links view or grid
 * beneath it, stopping at the first step that returns false. The panel must exist first because
 * the lower view takes its parent id and top position from it. After the two are wired together
 * and filtered by the panel's current id, they are sized, and a failed load closes the form; on
 * closing, unsaved changes prompt a save and the module is told the window is gone.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.ChartController;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.TreeViewView;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.LinksView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.ChartView
{
	/// <summary>
	/// Summary description for MyInventoryFabricChartView.
	/// </summary>
	public class MyInventoryFabricChartView : IChartView
	{
		/// <summary>
		/// Source name handed to the error logger when Form_Load throws.
		/// </summary>
		private const string MODULENAME = "MyInventoryFabricChart.cs";
		/// <summary>
		/// Text of the view menu entry whose check mark Form_Closing clears.
		/// </summary>
		private const string MENU_ITEM_NAME	= "View My &Inventory Fabrics";

		/// <summary>
		/// Stores the window context that LoadChart and the panel builders read later, then creates
		/// the inventory controller with the same context plus the chart type id.
		/// </summary>
		public MyInventoryFabricChartView( int paneltoolbarheight, SuiteStatusBar suitestatusbar, System.Windows.Forms.Form mdiparent, easyModule currentmodule )
		{
			InitializeComponent();

			this.panelToolBarHeight	= paneltoolbarheight;
			this.suiteStatusBar		= suitestatusbar;
			this.mdiParent			= mdiparent;
			this.currentModule		= currentmodule;
			this.CurrentChartType	= IChartView.ChartTypes.MyInventoryFabric;
			// Parsing the member's name back through ChartTypes yields its underlying integer; if
			// the member were declared as 5, the id handed to the controller would be 5.
			this.CurrentChartTypeID = (int)System.Enum.Parse(typeof(ChartTypes), (IChartView.ChartTypes.MyInventoryFabric).ToString());

			// instantiate controller
			chartController = new MyInventoryFabricChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, CurrentChartTypeID);
		}

		#region events

		/// <summary>
		/// Turns on dropping onto the form and automatic scrolling, and names the print document
		/// after the window caption. Any exception is logged under MODULENAME and not rethrown.
		/// </summary>
		public override void Form_Load(object sender, EventArgs e)
		{
			try
			{
				this.AllowDrop					= true;
				this.printDocument.DocumentName = this.Text;

				this.HScroll			= true;
				this.VScroll			= true;
				this.AutoScroll			= true;
			}
			catch(System.Exception exc)
			{
				errorLogger.LogError(MODULENAME, "Form_Load()", exc.Message, exc.StackTrace, exc);
			}
		}

		/// <summary>
		/// This handler never sets e.Cancel, so the user's only choice is whether to save before
		/// the window goes.
		/// </summary>
		public override void Form_Closing(object sender, CancelEventArgs e)
		{
			bool bSave		= false;

			// While a delete is in progress the save prompt is skipped entirely.
			if(!isDeleting)
			{
				if(isSaveNeeded())
				{
					// Without a controller or an info panel there is no prompt, even if
					// isSaveNeeded reported changes; the message box itself is shown through the
					// controller.
					if(chartController != null && currentInfoPanelView != null)
					{
						string strMsg = "Do you want to save changes?";
							
						// The prompt names the chart when a title label exists, e.g. "Do you want
						// to save changes to Fall Prints?"; otherwise the generic question is
						// kept.
						if(currentInfoPanelView.labelChartTitle != null)
						{
							strMsg = "Do you want to save changes to " + currentInfoPanelView.labelChartTitle.Text + "?";
						}

						System.Windows.Forms.DialogResult msgBoxResult = chartController.MsgBox(strMsg, "Save", System.Windows.Forms.MessageBoxButtons.YesNo);

						if( msgBoxResult == System.Windows.Forms.DialogResult.Yes )
						{
							bSave = SaveChart();
						}
						else
						{
							// Declining clears all dirty flags without saving anything.
							setAllDirtyFlag(false);
						}
					}
				}
			}

			// Whatever the save answer, the module closes this MDI child by its chart index,
			// resets the associations panel with 0 and unchecks the menu entry.
			if( chartController != null && chartController.currentModule != null )
			{
				chartController.currentModule.CloseCurrentMdiChild(currentChartIndex);
				chartController.currentModule.UpdateAssociationsPanel(0);

				if(chartController.currentModule.viewMenuUtility != null)
				{
					chartController.currentModule.viewMenuUtility.SetCheckedStatus(MENU_ITEM_NAME, false);
				}
			}
		}

		#endregion

		#region gui functions

		/// <summary>
		/// Loads like the single-argument overload but keeps the file path; that overload blanks
		/// currentFilePath, so the path is assigned again after it returns.
		/// </summary>
		public override bool LoadChart(int chartIndex, string fileName)
		{
			bool bRetVal	= false;

			this.currentChartIndex	= chartIndex;
			this.currentFilePath	= fileName;

			bRetVal = LoadChart(chartIndex);

			this.currentFilePath	= fileName;

			return bRetVal;
		}

		/// <summary>
		/// Builds the chart in a fixed chain: setData, then the info panel, then the links view,
		/// each only if the previous one returned true. On success the caption takes the panel's
		/// title, the panel receives the links view, and the links view is filtered by the panel's
		/// current id before the status bar is updated.
		/// </summary>
		public override bool LoadChart(int chartIndex)
		{
			bool bRetVal	= false;

			this.currentChartIndex	= chartIndex;
			// A plain chart load has no backing file, so the path is cleared here.
			this.currentFilePath	= "";


			bRetVal = setData(chartIndex);
			
			if( bRetVal == true )
			{
				bRetVal = setInfoPanelView();

				if( bRetVal == true )
				{
					bRetVal = setLinksView(chartIndex);

					if( bRetVal == true )
					{
						if( currentInfoPanelView != null )
						{
							currentChartTitle		= currentInfoPanelView.labelChartTitle.Text;
							this.Text				= currentChartTitle;

							currentInfoPanelView.Visible			= true;
							// The panel was built before this load's links view existed, so it is
							// handed the links view only now.
							currentInfoPanelView.currentLinksView	= currentLinksView;
							currentInfoPanelView.Refresh();
						}

						if( currentLinksView != null )
						{
							currentLinksView.Visible = true;
							currentLinksView.ApplyFilter(currentInfoPanelView.currentID, false);
						}

						if( currentInfoPanelView != null )
							currentInfoPanelView.SetStatusBar();
					}
				}
			}

			// Sizing happens only after both controls exist; a failure anywhere in the chain
			// closes the form and false still goes back to the caller.
			if(bRetVal)
			{
				this.Visible = true;

				int iPaneltoolbarheight = panelToolBarHeight;
				
				if( currentInfoPanelView != null && currentLinksView != null )
				{
					currentInfoPanelView.ResizePanel(this.ClientSize.Width, iPaneltoolbarheight, currentLinksView.spacerLeft);
					// The links view gets the space left under the panel: with a client height of
					// 700 and a panel 120 high it receives 580, starting at offset 120.
					currentLinksView.resizeLinksView(this.Width, this.ClientSize.Height - currentInfoPanelView.Height, currentInfoPanelView.Height);
				}
			}
			else
			{
				this.Close();
			}
			return bRetVal;
		}

		/// <summary>
		/// Creates the inventory info panel, gives it the MDI parent and, when a module is present,
		/// its module id, then lets it lay itself out for the toolbar height before adding it to
		/// the form's controls.
		/// </summary>
		public override bool setInfoPanelView()
		{
			bool bRetVal	= false;

			currentInfoPanelView = new MyInventoryFabricInfoPanelView(suiteStatusBar, currentLinksView, currentModule);

			if(currentInfoPanelView != null)
			{
				currentInfoPanelView.mdiParent = mdiParent;

				if(currentModule != null)
				{
					currentInfoPanelView.currentModuleID		= currentModule.currentModuleID;
				}

				currentInfoPanelView.InitializePanel(panelToolBarHeight);

				this.Controls.Add(currentInfoPanelView);

				bRetVal = true;
			}

			return bRetVal;
		}

		/// <summary>
		/// Builds the links view under the info panel. Its parent id comes from the panel, so
		/// setInfoPanelView must have run first, and it is loaded before being positioned and
		/// sized.
		/// </summary>
		public override bool setLinksView(int chartIndex)
		{
			bool bRetVal					= false;

			currentLinksView = new MyInventoryFabricLinksView(suiteStatusBar, currentModule);

			if(currentLinksView != null)
			{
				if(currentInfoPanelView != null)
				{
					currentLinksView.CurrentParentID = currentInfoPanelView.currentID;
				}

				currentLinksView.mdiParent = mdiParent;
				currentLinksView.Load();

				if(currentInfoPanelView != null)
				{
					// Top sits below the panel plus the toolbar: a panel at 0 with height 50 and a
					// 30-pixel toolbar give 80.
					currentLinksView.Top	= currentInfoPanelView.Top + currentInfoPanelView.Height + panelToolBarHeight;
				}

				if(suiteStatusBar != null)
				{
					// Height shrinks by its own Top and the status bar: a 600-pixel view at Top 80
					// with a 22-pixel status bar becomes 498.
					currentLinksView.Height	= currentLinksView.Height - currentLinksView.Top - suiteStatusBar.Height;
				}
				
				// The width is cut by a fixed 23 pixels and the view is pinned to the left edge.
				currentLinksView.Width	= currentLinksView.Width - 23;
				currentLinksView.Left	= 0;
		
				this.Controls.Add(currentLinksView);

				bRetVal = true;
			}

			return bRetVal;
		}

		/// <summary>
		/// Returns the links view's id column name, or an empty string before a links view has been
		/// built.
		/// </summary>
		public override string getRowIDColumnName()
		{
			string strRetVal = "";

			if(currentLinksView != null)
			{
				strRetVal = currentLinksView.COLUMNNAME_ID;
			}

			return strRetVal;
		}

		/// <summary>
		/// Counts rows in the links view's data table; 0 when no links view exists yet.
		/// </summary>
		public override int getNumberOfRows()
		{
			int iRetVal = 0;

			if(currentLinksView != null)
			{
				iRetVal = currentLinksView.dataTable.Rows.Count;
			}

			return iRetVal;
		}

		#endregion
	}

	/// <summary>
	/// Summary description for MyWishListFabricChartView.
	/// </summary>
	public class MyWishListFabricChartView : IChartView
	{
		/// <summary>
		/// Source name the error logger records for failures in Form_Load.
		/// </summary>
		private const string MODULENAME = "MyWishListFabricChart.cs";
		/// <summary>
		/// Caption of the wishlist entry in the view menu, unchecked on close.
		/// </summary>
		private const string MENU_ITEM_NAME	= "View My &Wishlist Fabrics";

		/// <summary>
		/// Same setup as the inventory view, but with the wishlist chart type and controller.
		/// </summary>
		public MyWishListFabricChartView( int paneltoolbarheight, SuiteStatusBar suitestatusbar, System.Windows.Forms.Form mdiparent, easyModule currentmodule )
		{
			InitializeComponent();

			this.panelToolBarHeight	= paneltoolbarheight;
			this.suiteStatusBar		= suitestatusbar;
			this.mdiParent			= mdiparent;
			this.currentModule		= currentmodule;
			this.CurrentChartType	= IChartView.ChartTypes.MyWishListFabric;
			this.CurrentChartTypeID = (int)System.Enum.Parse(typeof(ChartTypes), (IChartView.ChartTypes.MyWishListFabric).ToString());

			// instantiate controller
			chartController = new MyWishListFabricChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, CurrentChartTypeID);
		}

		#region events

		/// <summary>
		/// Enables dropping and scrolling and copies the caption to the print document; errors are
		/// logged, not rethrown.
		/// </summary>
		public override void Form_Load(object sender, EventArgs e)
		{
			try
			{
				this.AllowDrop					= true;
				this.printDocument.DocumentName = this.Text;

				this.HScroll			= true;
				this.VScroll			= true;
				this.AutoScroll			= true;
			}
			catch(System.Exception exc)
			{
				errorLogger.LogError(MODULENAME, "Form_Load()", exc.Message, exc.StackTrace, exc);
			}
		}

		/// <summary>
		/// Asks about saving unless a delete is under way, then releases the window from the module
		/// whatever the answer.
		/// </summary>
		public override void Form_Closing(object sender, CancelEventArgs e)
		{
			bool bSave		= false;

			if(!isDeleting)
			{
				if(isSaveNeeded())
				{
					if(chartController != null && currentInfoPanelView != null)
					{
						string strMsg = "Do you want to save changes?";
							
						if(currentInfoPanelView.labelChartTitle != null)
						{
							strMsg = "Do you want to save changes to " + currentInfoPanelView.labelChartTitle.Text + "?";
						}

						System.Windows.Forms.DialogResult msgBoxResult = chartController.MsgBox(strMsg, "Save", System.Windows.Forms.MessageBoxButtons.YesNo);

						if( msgBoxResult == System.Windows.Forms.DialogResult.Yes )
						{
							bSave = SaveChart();
						}
						else
						{
							setAllDirtyFlag(false);
						}
					}
				}
			}

			if( chartController != null && chartController.currentModule != null )
			{
				chartController.currentModule.CloseCurrentMdiChild(currentChartIndex);
				chartController.currentModule.UpdateAssociationsPanel(0);

				if(chartController.currentModule.viewMenuUtility != null)
				{
					chartController.currentModule.viewMenuUtility.SetCheckedStatus(MENU_ITEM_NAME, false);
				}
			}
		}

		#endregion

		#region gui functions

		/// <summary>
		/// Keeps fileName after the load, since LoadChart(int) resets the path to an empty string.
		/// </summary>
		public override bool LoadChart(int chartIndex, string fileName)
		{
			bool bRetVal	= false;

			this.currentChartIndex	= chartIndex;
			this.currentFilePath	= fileName;

			bRetVal = LoadChart(chartIndex);

			this.currentFilePath	= fileName;

			return bRetVal;
		}

		/// <summary>
		/// Same chain as the inventory view, with data, the wishlist info panel and the wishlist
		/// links view, each step gated on the one before and the form closed if any fails.
		/// </summary>
		public override bool LoadChart(int chartIndex)
		{
			bool bRetVal	= false;

			this.currentChartIndex	= chartIndex;
			this.currentFilePath	= "";


			bRetVal = setData(chartIndex);
			
			if( bRetVal == true )
			{
				bRetVal = setInfoPanelView();

				if( bRetVal == true )
				{
					bRetVal = setLinksView(chartIndex);

					if( bRetVal == true )
					{
						if( currentInfoPanelView != null )
						{
							currentChartTitle		= currentInfoPanelView.labelChartTitle.Text;
							this.Text				= currentChartTitle;

							currentInfoPanelView.Visible			= true;
							currentInfoPanelView.currentLinksView	= currentLinksView;
							currentInfoPanelView.Refresh();
						}

						if( currentLinksView != null )
						{
							currentLinksView.Visible = true;
							// Filters the links view by the id the info panel currently shows.
							currentLinksView.ApplyFilter(currentInfoPanelView.currentID, false);
						}

						if( currentInfoPanelView != null )
							currentInfoPanelView.SetStatusBar();
					}
				}
			}

			if(bRetVal)
			{
				this.Visible = true;

				int iPaneltoolbarheight = panelToolBarHeight;
				
				if( currentInfoPanelView != null && currentLinksView != null )
				{
					currentInfoPanelView.ResizePanel(this.ClientSize.Width, iPaneltoolbarheight, currentLinksView.spacerLeft);
					currentLinksView.resizeLinksView(this.Width, this.ClientSize.Height - currentInfoPanelView.Height, currentInfoPanelView.Height);
				}
			}
			else
			{
				this.Close();
			}
			return bRetVal;
		}

		/// <summary>
		/// Builds the wishlist info panel; the module id is copied only when a module was supplied.
		/// </summary>
		public override bool setInfoPanelView()
		{
			bool bRetVal	= false;

			currentInfoPanelView = new MyWishListFabricInfoPanelView(suiteStatusBar, currentLinksView, currentModule);

			if(currentInfoPanelView != null)
			{
				currentInfoPanelView.mdiParent = mdiParent;

				if(currentModule != null)
				{
					currentInfoPanelView.currentModuleID		= currentModule.currentModuleID;
				}

				currentInfoPanelView.InitializePanel(panelToolBarHeight);

				this.Controls.Add(currentInfoPanelView);

				bRetVal = true;
			}

			return bRetVal;
		}

		/// <summary>
		/// Creates and loads the wishlist links view, then places it below the info panel and fits
		/// it above the status bar.
		/// </summary>
		public override bool setLinksView(int chartIndex)
		{
			bool bRetVal					= false;

			currentLinksView = new MyWishListFabricLinksView(suiteStatusBar, currentModule);

			if(currentLinksView != null)
			{
				if(currentInfoPanelView != null)
				{
					currentLinksView.CurrentParentID = currentInfoPanelView.currentID;
				}

				currentLinksView.mdiParent = mdiParent;
				currentLinksView.Load();

				if(currentInfoPanelView != null)
				{
					// The offset includes the toolbar height, so the links view starts below both
					// the panel and the toolbar.
					currentLinksView.Top	= currentInfoPanelView.Top + currentInfoPanelView.Height + panelToolBarHeight;
				}

				if(suiteStatusBar != null)
				{
					currentLinksView.Height	= currentLinksView.Height - currentLinksView.Top - suiteStatusBar.Height;
				}
				
				currentLinksView.Width	= currentLinksView.Width - 23;
				currentLinksView.Left	= 0;
		
				this.Controls.Add(currentLinksView);

				bRetVal = true;
			}

			return bRetVal;
		}

		public override string getRowIDColumnName()
		{
			string strRetVal = "";

			if(currentLinksView != null)
			{
				strRetVal = currentLinksView.COLUMNNAME_ID;
			}

			return strRetVal;
		}

		/// <summary>
		/// Returns 0 when no links view exists, otherwise its data table's row count.
		/// </summary>
		public override int getNumberOfRows()
		{
			int iRetVal = 0;

			if(currentLinksView != null)
			{
				iRetVal = currentLinksView.dataTable.Rows.Count;
			}

			return iRetVal;
		}

		#endregion
	}

	/// <summary>
	/// Summary description for LineChartView.
	/// </summary>
	public class LineChartView : IChartView
	{
		/// <summary>
		/// Logger source name for this view.
		/// </summary>
		private const string MODULENAME = "LineChartView.cs";
		/// <summary>
		/// Tools menu entry unchecked when this chart closes.
		/// </summary>
		private const string MENU_ITEM_NAME	= "&Lines";

		/// <summary>
		/// Sets up the line chart with a LineChartController; unlike the fabric lists, this view
		/// builds a grid rather than a links view.
		/// </summary>
		public LineChartView( int paneltoolbarheight, SuiteStatusBar suitestatusbar, System.Windows.Forms.Form mdiparent, easyModule currentmodule )
		{
			InitializeComponent();

			this.panelToolBarHeight	= paneltoolbarheight;
			this.suiteStatusBar		= suitestatusbar;
			this.mdiParent			= mdiparent;
			this.currentModule		= currentmodule;
			this.CurrentChartType	= IChartView.ChartTypes.Lines;
			this.CurrentChartTypeID = (int)System.Enum.Parse(typeof(ChartTypes), (IChartView.ChartTypes.Lines).ToString());

			// instantiate controller
			chartController = new LineChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, CurrentChartTypeID);
		}

		#region events

		public override void Form_Load(object sender, EventArgs e)
		{
			try
			{
				// Dropping is disabled here, unlike the inventory and wishlist charts.
				this.AllowDrop					= false;
				this.printDocument.DocumentName = this.Text;

				this.HScroll			= true;
				this.VScroll			= true;
				this.AutoScroll			= true;
			}
			catch(System.Exception exc)
			{
				errorLogger.LogError(MODULENAME, "Form_Load()", exc.Message, exc.StackTrace, exc);
			}
		}

		/// <summary>
		/// Prompts with GetSaveMessage whenever changes are pending; there is no delete check and
		/// no controller requirement as in the fabric lists.
		/// </summary>
		public override void Form_Closing(object sender, CancelEventArgs e)
		{
			bool bSave			= false;
			bool bNeedsSaving	= isSaveNeeded();

			if(bNeedsSaving)
			{
				string strMsg = GetSaveMessage();
							
				System.Windows.Forms.DialogResult msgBoxResult = MsgBox(strMsg, "Save", System.Windows.Forms.MessageBoxButtons.YesNo);

				if( msgBoxResult == System.Windows.Forms.DialogResult.Yes )
				{
					bSave = SaveChart();
				}
				else
				{
					// Declining saves nothing and clears the dirty flags.
					SetAllDirtyFlag(false);

					// re-pull from database such that
					// filenames are reset properly
					if(currentGrid != null)
					{
						currentGrid.GetDataTable();
					}
				}
			}

			if(currentModule != null)
			{
				// The module is told about unsaved data in open charts of this type before the
				// child window is closed.
				currentModule.UpdateUnsavedDataInOpenCharts(currentChartTypeID);
				// The chart leaves the module's opened charts, so its menu item opens it again.
				currentModule.CloseCurrentMdiChild(currentChartIndex);
	
				if(currentModule.toolsMenuUtility != null)
				{
					currentModule.toolsMenuUtility.SetCheckedStatus(MENU_ITEM_NAME, false);
				}
			}
		}

		#endregion

		#region gui functions

		/// <summary>
		/// Stores currentid before running the standard load for chartIndex.
		/// </summary>
		public override bool LoadChart(int chartIndex, int currentid, string location, string size, string windowState)
		{
			currentID = currentid;

			bool retVal = LoadChart(chartIndex);

			return retVal;
		}

		/// <summary>
		/// Same gated chain as the fabric views, but with a grid: setData, the info panel, then
		/// setGrid. On success the grid becomes the panel's datagrid view and is filtered by the
		/// panel's current id.
		/// </summary>
		public override bool LoadChart(int chartIndex)
		{
			bool bRetVal	= false;

			this.currentChartIndex	= chartIndex;
			this.currentFilePath	= "";


			bRetVal = setData(chartIndex);
			
			if( bRetVal == true )
			{
				bRetVal = setInfoPanelView();

				if( bRetVal == true )
				{
					bRetVal = setGrid(chartIndex);

					if( bRetVal == true )
					{
						bRetVal							= true;
						currentChartTitle				= currentInfoPanelView.labelChartTitle.Text;
						this.Text						= currentChartTitle;

						if( currentInfoPanelView != null )
						{
							currentInfoPanelView.Visible			= true;
							currentInfoPanelView.currentDatagridView= currentGrid;
							currentInfoPanelView.Refresh();
							currentGrid.Visible						= true;
						}

						if( currentGrid != null )
						{
							currentGrid.ApplyFilter(currentInfoPanelView.currentID, false);
						}

						if( currentInfoPanelView != null )
							currentInfoPanelView.SetStatusBar();
					}
				}
			}

			// When a controller exists, its currentChartTitle replaces the caption taken from the
			// panel label.
			if(bRetVal)
			{
				if( chartController != null )
					this.Text						= chartController.currentChartTitle;

				this.Visible = true;

				int iPaneltoolbarheight = panelToolBarHeight;
				
				if( currentInfoPanelView != null && currentGrid != null )
				{
					// The panel's left offset adds the grid's row header width to its spacer, e.g.
					// a spacer of 10 and a header of 40 give 50.
					currentInfoPanelView.ResizePanel(this.ClientSize.Width, iPaneltoolbarheight, currentGrid.spacerLeft + currentGrid.RowHeaderWidth);
					// The grid starts right under the panel, at the panel's Top plus its Height.
					currentGrid.resizeGrid(this.Width, this.Height, currentInfoPanelView.Top + currentInfoPanelView.Height);
				}
			}
			else
			{
				this.Close();
			}

			// Menu items are re-enabled after every load attempt, whether it succeeded or not.
			if(currentModule != null)
			{
				currentModule.EnableMenuItems();
			}

			return bRetVal;
		}

		/// <summary>
		/// Builds the line info panel from the module's id, gives it the MDI parent and the module,
		/// lays it out for the toolbar height, then sizes it to the form width with a toolbar
		/// height of 0 before adding it.
		/// </summary>
		public override bool setInfoPanelView()
		{
			bool bRetVal = false;

			currentInfoPanelView = new LineInfoPanelView(suiteStatusBar, currentGrid, currentModule.currentModuleID);

			if(currentInfoPanelView != null)
			{
				this.currentInfoPanelView.mdiParent = this.mdiParent;	
				this.currentInfoPanelView.currentModule = currentModule;	

				this.currentInfoPanelView.InitializePanel(panelToolBarHeight);

				int iPaneltoolbarheight = 0;
				this.currentInfoPanelView.ResizePanel(this.Width, iPaneltoolbarheight);
				this.Controls.Add(currentInfoPanelView);

				bRetVal = true;
			}

			return bRetVal;
		}

		/// <summary>
		/// Creates the grid for the Lines table, takes its parent id from the info panel, loads it
		/// and places it directly under the panel at the left edge.
		/// </summary>
		public override bool setGrid(int chartIndex)
		{
			bool bRetVal = false;
	
			Lines systemView			= new Lines();
			currentGrid					= new LineDatagridView(systemView.TABLE_NAME, suiteStatusBar, currentModule);

			if(currentGrid != null)
			{
				if(currentInfoPanelView != null)
				{
					currentGrid.CurrentParentID	= this.currentInfoPanelView.currentID;
				}

				currentGrid.mdiParent		= this.mdiParent;
				currentGrid.Load();

				if(currentInfoPanelView != null)
				{
					currentGrid.Top				= currentInfoPanelView.Top + currentInfoPanelView.Height;
				}

				currentGrid.Left			= 0;

				bRetVal = true;
			}

			if(bRetVal)
			{
				// The current mode's enum name, formatted with "g", is passed to the grid as text.
				currentGrid.CurrentEditionTypeName = (Enum.Format(typeof(Mode), this.CurrentMode, "g"));
		
				this.Controls.Add(currentGrid);
			}

			return true;
		}

		/// <summary>
		/// Saves the info panel first and the grid only if that succeeded; dirty flags are cleared
		/// only when both saves report true. Without an info panel nothing is saved and false is
		/// returned.
		/// </summary>
		public override bool SaveChart()
		{
			bool bRetVal = false;

			if(currentInfoPanelView != null)
			{
				bRetVal = currentInfoPanelView.Save();
			}

			if(bRetVal)
			{
				if(currentGrid != null)
				{
					bRetVal = currentGrid.Save();
				}
			}

			if(bRetVal)
			{
				setAllDirtyFlag(false);
			}

			return bRetVal;
		}

		/// <summary>
		/// Name of the grid's id column, or an empty string when no grid exists.
		/// </summary>
		public override string getRowIDColumnName()
		{
			string strRetVal = "";

			if(currentGrid != null)
			{
				strRetVal = currentGrid.COLUMNNAME_ID;
			}

			return strRetVal;
		}

		#endregion
	}

	/// <summary>
	/// Summary description for KeywordFabricsChartView.
	/// </summary>
	public class KeywordFabricsChartView : IChartView
	{
		/// <summary>
		/// Logger source name for this view.
		/// </summary>
		private const string MODULENAME = "KeywordFabricsChartView.cs";
		private const string MENU_ITEM_NAME	= "&Keyword Fabrics";

		/// <summary>
		/// Builds the keyword fabrics chart with its controller; this overload leaves
		/// panelToolBarPanel unset.
		/// </summary>
		public KeywordFabricsChartView( int paneltoolbarheight, SuiteStatusBar suitestatusbar, System.Windows.Forms.Form mdiparent, easyModule currentmodule )
		{
			InitializeComponent();

			this.panelToolBarHeight		= paneltoolbarheight;
			this.suiteStatusBar			= suitestatusbar;
			this.mdiParent				= mdiparent;
			this.currentModule			= currentmodule;
			this.CurrentChartType		= IChartView.ChartTypes.KeywordFabricsChart;
			this.CurrentChartTypeID		= (int)System.Enum.Parse(typeof(ChartTypes), (IChartView.ChartTypes.KeywordFabricsChart).ToString());

			// instantiate controller
			chartController = new KeywordFabricsChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, CurrentChartTypeID);
		}
		
		/// <summary>
		/// Same as the other constructor, but also keeps the supplied toolbar panel.
		/// </summary>
		public KeywordFabricsChartView( int paneltoolbarheight, SuiteStatusBar suitestatusbar, System.Windows.Forms.Form mdiparent, easyModule currentmodule, System.Windows.Forms.Panel paneltoolbarpanel )
		{
			InitializeComponent();

			this.panelToolBarHeight		= paneltoolbarheight;
			this.suiteStatusBar			= suitestatusbar;
			this.mdiParent				= mdiparent;
			this.currentModule			= currentmodule;
			this.panelToolBarPanel		= paneltoolbarpanel;
			this.CurrentChartType		= IChartView.ChartTypes.KeywordFabricsChart;
			this.CurrentChartTypeID		= (int)System.Enum.Parse(typeof(ChartTypes), (IChartView.ChartTypes.KeywordFabricsChart).ToString());
			
			// instantiate controller
			chartController = new KeywordFabricsChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, CurrentChartTypeID);
		}
	
		#region events

		public override void Form_Load(object sender, EventArgs e)
		{
			try
			{
				// Dropping is off, while scrolling is on as in the other charts.
				this.AllowDrop					= false;
				this.printDocument.DocumentName = this.Text;

				this.HScroll			= true;
				this.VScroll			= true;
				this.AutoScroll			= true;
			}
			catch(System.Exception exc)
			{
				errorLogger.LogError(MODULENAME, "Form_Load()", exc.Message, exc.StackTrace, exc);
			}
		}

		#endregion

		#region gui functions

		/// <summary>
		/// Same gated chain of setData, info panel and links view. On success the panel takes this
		/// view's currentID, and when that id is 0 the panel's first combo entry is selected and
		/// the id it then reports is adopted. The links view is then filtered by that id.
		/// </summary>
		public override bool LoadChart(int chartIndex)
		{
			bool bRetVal	= false;

			this.currentChartIndex	= chartIndex;
			this.currentFilePath	= "";

			bRetVal = setData(chartIndex);
		
			if( bRetVal == true )
			{
				bRetVal = setInfoPanelView();

				if( bRetVal == true )
				{
					bRetVal = setLinksView(chartIndex);

					if( bRetVal == true )
					{
						bRetVal							= true;
						currentChartTitle				= currentInfoPanelView.labelChartTitle.Text;
						this.Text						= currentChartTitle;

						if( currentInfoPanelView != null )
						{
							currentInfoPanelView.Visible			= true;
							currentInfoPanelView.currentLinksView	= currentLinksView;
							currentInfoPanelView.currentID			= this.currentID;
							// With no keyword chosen, the first one is shown, as the category
							// chart does with its first category item.
							if( this.currentID == 0 )
							{
								if( currentInfoPanelView.comboBox != null && currentInfoPanelView.comboBox.Items.Count > 0 )
								{
									currentInfoPanelView.comboBox.SelectedIndex	= 0;
									// The id is read back from the panel, so whatever the
									// selection set there becomes this view's currentID.
									this.currentID							= currentInfoPanelView.currentID;
								}
							}
							currentInfoPanelView.Refresh();

							if( currentLinksView != null )
							{
								currentLinksView.Visible = true;
								currentLinksView.ApplyFilter(currentID);
							}

							currentInfoPanelView.SetStatusBar();
						}
					}
				}
			}

			if(bRetVal == true)
			{
				// The controller's title, when present, overrides the caption taken from the
				// panel.
				if( chartController != null )
					this.Text						= chartController.currentChartTitle;

				this.Visible = true;

				// Here the panel is resized with a toolbar height of 0 instead of
				// panelToolBarHeight.
				int iPaneltoolbarheight = 0;
				
				if( currentInfoPanelView != null && currentLinksView != null )
				{
					currentInfoPanelView.ResizePanel(this.ClientSize.Width, iPaneltoolbarheight, currentLinksView.spacerLeft);
					// The links view starts just below the panel and is sized from the full form
					// width and height.
					currentLinksView.resizeLinksView(this.Width, this.Height, currentInfoPanelView.Top + currentInfoPanelView.Height);
				}
			}
			else
			{
				this.Close();
			}

			return bRetVal;
		}

		/// <summary>
		/// The keyword panel is created with the Fabric chart type id rather than this chart's own,
		/// plus the current id, then laid out and added like the line chart panel.
		/// </summary>
		public override bool setInfoPanelView()
		{
			bool bRetVal			= false;
			int iChartType			= (int)System.Enum.Parse(typeof(ChartTypes), (IChartView.ChartTypes.Fabric).ToString());

			currentInfoPanelView = new KeywordFabricsInfoPanelView(suiteStatusBar, currentLinksView, currentModule, iChartType, currentID);

			if(currentInfoPanelView != null)
			{
				this.currentInfoPanelView.mdiParent = this.mdiParent;	
				this.currentInfoPanelView.InitializePanel(panelToolBarHeight);

				int iPaneltoolbarheight = 0;
				this.currentInfoPanelView.ResizePanel(this.Width, iPaneltoolbarheight);
				this.Controls.Add(currentInfoPanelView);

				bRetVal = true;
			}

			return bRetVal;
		}

		/// <summary>
		/// Creates the keyword links view and positions it like the fabric lists: below the panel
		/// and toolbar, shortened by its top and the status bar, 23 pixels narrower and
		/// left-aligned.
		/// </summary>
		public override bool setLinksView(int chartIndex)
		{
			bool bRetVal					= false;

			currentLinksView = new KeywordFabricsLinksView(suiteStatusBar, currentModule);

			if(currentLinksView != null)
			{
				if(currentInfoPanelView != null)
				{
					currentLinksView.CurrentParentID = currentInfoPanelView.currentID;
				}

				currentLinksView.mdiParent = mdiParent;
				currentLinksView.Load();

				if(currentInfoPanelView != null)
				{
					currentLinksView.Top	= currentInfoPanelView.Top + currentInfoPanelView.Height + panelToolBarHeight;
				}

				if(suiteStatusBar != null)
				{
					currentLinksView.Height	= currentLinksView.Height - currentLinksView.Top - suiteStatusBar.Height;
				}
				
				currentLinksView.Width	= currentLinksView.Width - 23;
				currentLinksView.Left	= 0;
		
				this.Controls.Add(currentLinksView);

				bRetVal		= true;
			}

			return bRetVal;
		}

		/// <summary>
		/// Empty string until a links view exists, otherwise its id column name.
		/// </summary>
		public override string getRowIDColumnName()
		{
			string strRetVal = "";

			if(currentLinksView != null)
			{
				strRetVal = currentLinksView.COLUMNNAME_ID;
			}

			return strRetVal;
		}

		#endregion
	}
}
