using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.zalteRex.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.DatagridView; 
using QuanoLix.easySuite.easyModules.zalteRex.Views.TreeViewView;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.PanelController;
using QuanoLix.easySuite.Views.StatusBarView; 
using QuanoLix.easySuite.Controllers.Logger;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.PanelView
{
	/// <summary>
	/// Summary description for AvailableProjectsPanelView.
	/// </summary>
	public class AvailableProjectsPanelView : IPanelView
	{
		/// <summary>
		/// Shows the available projects as a tree with an info panel above it; there is no grid.
		/// </summary>
		private const string MODULENAME = "AvailableProjectsPanelView.cs";
		#region Windows Form Designer generated code
		//NO MDI
		public AvailableProjectsPanelView(int parentToolBarPanelheight, DataTable currentdatatable, SuiteStatusBar suitestatusbar, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();

			//INITIALIZATION---------------------------------------------------
			this.parentToolBarPanelHeight = parentToolBarPanelheight;

			this.currentDataTable = currentdatatable;

			suiteStatusBar = suitestatusbar;

			this.mdiParent = mdiparent;

			this.currentModule = currentmodule;

			// This constructor receives a data table and no toolbar panel, so the Top adjustment
			// in Panel_Resize is skipped.
			this.panelController = new AvailableProjectsPanelController(parentToolBarPanelheight, currentdatatable, suitestatusbar, mdiparent, currentmodule);
		}
		//MDI
		public AvailableProjectsPanelView(SuiteStatusBar suitestatusbar, System.Windows.Forms.Form mdiparent, easyModule currentmodule, System.Windows.Forms.Panel parenttoolbarpanel)
		{
			InitializeComponent();

			//INITIALIZATION---------------------------------------------------
			suiteStatusBar = suitestatusbar;

			mdiParent = mdiparent;

			currentModule = currentmodule;

			this.parentToolBarPanel = parenttoolbarpanel;

			// This constructor receives the toolbar panel, whose height then fixes the panel's
			// Top.
			panelController = new AvailableProjectsPanelController(suitestatusbar, mdiparent, currentmodule, parenttoolbarpanel);
		}
		#endregion

		//NO MENU
		/// <summary>
		/// Panel Load Event 
		/// </summary>
		public override void Panel_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Load only records the panel type; unlike the base version, it does not hook up
				// printing.
				this.currentPanelType = PanelTypes.AvailableProjects;
			}//*** END TRY
			catch(Exception excp)
			{
				errorLogger.LogError(MODULENAME, "Panel_Load()", excp.Message, excp.StackTrace, excp);
			}//*** END CATCH
		}//*** END Panel_Load

		/// <summary>
		/// Panel Resize Event 
		/// </summary>
		public override void Panel_Resize(object sender, System.EventArgs e)
		{
			try
			{	//SUITEMENUBAR
				if (this.parentToolBarPanel != null)
				{
					// Keeps the panel directly below the toolbar. Top is assigned only when it
					// differs, which avoids moving the panel on every resize.
					if (this.Top != this.parentToolBarPanel.Height) this.Top = this.parentToolBarPanel.Height;
				}//*** END suiteMenubar
				//LEFT NAVIGATION
				if (this.Width < 25)//Should be the width of only the toolbar
				{
					this.Width = 25;
				}//*** END IF
				
				//Resize InfoPanel and DataGrid to match new size
				//INFOPANEL
				if (currentInfoPanelView != null)
				{
					// The info panel is sized before the tree, because the tree's top offset is
					// the info panel's bottom.
					currentInfoPanelView.ResizePanel(this.Width, 0);
				}//*** END if

				if (this.currentTreeViewView != null)
				{
					if (this.suiteStatusBar != null)
					{
						if (currentInfoPanelView != null)
						{
							// Unlike the base class, this uses the outer Width and Height rather
							// than ClientSize.
							currentTreeViewView.resizeTreeViewView(
								this.Width, 
								this.Height - this.suiteStatusBar.Height + 2, 
								currentInfoPanelView.Top + currentInfoPanelView.Height);
						}//*** END currentInfoPanelView
					}//*** END suiteStatusBar
				}//*** END currentTreeViewView
			}//*** END TRY
			catch(Exception excp)
			{
				errorLogger.LogError(MODULENAME, "Panel_Resize()", excp.Message, excp.StackTrace, excp);
			}//*** END CATCH
		}//*** END Panel_Resize

		public override void Panel_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}//*** END AvailableProjectsPanelView_Closing

		//NO MENU
		/// <summary>
		/// Load the panel
		/// </summary>
		/// <param name="optionsPanelWidth">the width of the window panel</param>
		/// <param name="height">the height of the window panel</param>
		/// <param name="top">the vertical starting point of the top of the panel</param>
		/// <returns>true if successful, false otherwise</returns>
		public override bool LoadPanel(int optionsPanelWidth, int height, int top)
		{
			bool resultHolder = false;
			//INITIALIZE--------------------------------------------------------
			if(panelController != null) {panelController.WindowName = this.Text;}
			// A width of zero or less falls back to 100 pixels.
			if (optionsPanelWidth <= 0) {optionsPanelWidth = 100;}
			this.Location = new System.Drawing.Point(2, top);
			this.Size = new System.Drawing.Size(optionsPanelWidth, height);			
			this.currentPanelType = PanelTypes.AvailableProjects;
			//GET DATA
			if(panelController != null) {resultHolder = panelController.setData();}
			//CHECK
			if(resultHolder == true)
			{
				// The tree is built before the info panel, because the info panel is constructed
				// with a reference to the tree.
				resultHolder = this.setTreeViewView();
				if(resultHolder == true)
				{
					resultHolder = this.setInfoPanelView();
				}//*** END if
			}//*** END if
			//RESIZE
			//CHECK
			if (resultHolder == true)
			{
				// Resizing directly positions the info panel before the tree is sized against it.
				this.Panel_Resize(new Object(), new System.EventArgs());
				if (this.currentTreeViewView != null)
				{
					if (this.suiteStatusBar != null)
					{
						if (currentInfoPanelView != null)
						{
							// This reserves 30 pixels more than Panel_Resize does. For example,
							// with a height of 500 and a 22-pixel status bar, the tree height is
							// 450.
							currentTreeViewView.resizeTreeViewView(
								this.Width, 
								this.Height - this.suiteStatusBar.Height + 2 - 30, 
								currentInfoPanelView.Top + currentInfoPanelView.Height);
						}//*** END currentInfoPanelView
					}//*** END suiteStatusBar

					//INITIALIZE
					currentTreeViewView.SetCurrentRow(0);
				}//*** END currentTreeViewView
			}//*** END if
			//SHOW
			this.Visible = true;
			//Force REFRESH
			this.Refresh();
			//DONE
			return resultHolder;
		}//*** END LoadPanel

		/// <summary>
		/// Get data for the properties panel, produce the properties panel
		/// </summary>
		/// <returns>true if successful, false otherwise</returns>
		public override bool setInfoPanelView()
		{
			bool result = false;
			//GET DATA
			currentInfoPanelView = new AvailableProjectsInfoPanelView(currentTreeViewView, this.suiteStatusBar, currentModule, mdiParent);
			if (currentInfoPanelView != null)
			{
				//INITIALIZE
				currentInfoPanelView.InitializePanel(0);
				//PLACE PANEL
				currentInfoPanelView.ResizePanel(0);
				
				//SHOW PANEL
				this.Controls.Add(currentInfoPanelView);
				result = true;
			}//*** END IF
			//REDRAW PANEL
			this.Refresh();

			//DONE
			return result;
		}//*** END setInfoPanelView


		//NO MENU
		/// <summary>
		/// set and show the tree view
		/// </summary>
		/// <returns>true if successful, false otherwise</returns>
		public override bool setTreeViewView()
		{
			bool result = false;

			//CREATE TREEVIEW
			currentTreeViewView = new ProjectTreeViewView("PROJECT", this.suiteStatusBar, currentModule, this.mdiParent);
			//CHECK
			if(currentTreeViewView != null)
			{
				//INITIALIZE
				currentTreeViewView.Load();
				//PLACE
				this.Controls.Add(currentTreeViewView);
				result = true;
			}//*** END if
			//DONE
			return result;
		}//*** END setTreeViewView
	}//*** END AvailableProjectsPanelView
}//*** END QuanoLix.easySuite.easyModules.zalteRex.Views.PanelView
