using System;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.TreeViewView;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.PanelView
{
	/// <summary>
	/// The options panel of the module, at the left of the main window: an info panel with the
	/// category buttons over the tree of the available fabrics. The tree follows the grid and the
	/// links view of the chart in front, so keys pressed over the panel reach that chart.
	/// </summary>
	public class AvailableFabricsPanelView : System.Windows.Forms.Panel
	{
		private const string MODULENAME = "AvailableFabricsPanelView.cs";

		public ErrorLogger errorLogger = new ErrorLogger();
		public ITreeViewView currentTreeViewView;
		public IInfoPanelView currentInfoPanelView;
		public SuiteStatusBar suiteStatusBar;
		public Form mdiParent;
		public easyModule currentModule;
		public Panel parentToolBarPanel;

		public AvailableFabricsPanelView(SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, Panel parenttoolbarpanel)
		{
			suiteStatusBar = suitestatusbar;
			mdiParent = mdiparent;
			currentModule = currentmodule;
			parentToolBarPanel = parenttoolbarpanel;

			Fabrics fabrics = new Fabrics();
			currentTreeViewView = new FabricTreeViewView(fabrics.TABLE_NAME, suitestatusbar, currentmodule, mdiparent);
			fabrics = null;

			currentInfoPanelView = new AvailableFabricsInfoPanelView(currentTreeViewView, suitestatusbar, currentmodule, mdiparent);
			currentInfoPanelView.mdiParent = mdiparent;

			this.Name = "IPanel";
			this.Controls.Add(currentTreeViewView);
			this.Controls.Add(currentInfoPanelView);
			this.Resize += new EventHandler(this.panel_Resize);
			// The info panel measures its visible controls, which read as hidden until the
			// options panel is shown: lay it out again then.
			this.VisibleChanged += new EventHandler(this.panel_Resize);
			currentTreeViewView.AfterSelect += new TreeViewEventHandler(this.treeView_AfterSelect);
		}

		/// <summary>
		/// Sizes the panel to its host, fills the tree and lays the two views out.
		/// </summary>
		public void LoadPanel(int width, int height)
		{
			this.Location = new Point(0, (parentToolBarPanel != null) ? parentToolBarPanel.Height : 0);
			this.Size = new Size(width, height);

			try
			{
				currentInfoPanelView.InitializePanel(0);
				currentTreeViewView.Load();
			}
			catch (Exception excep)
			{
				errorLogger.LogError(MODULENAME, "LoadPanel(int width, int height)", excep.Message, excep.StackTrace, excep);
			}
			panel_Resize(this, EventArgs.Empty);
		}

		/// <summary>
		/// The info panel keeps its own height at the top; the tree fills the rest.
		/// </summary>
		public void panel_Resize(object sender, EventArgs e)
		{
			if (currentInfoPanelView != null)
			{
				currentInfoPanelView.ResizePanel(this.ClientSize.Width, 0);
			}

			if (currentTreeViewView != null)
			{
				int top = (currentInfoPanelView != null) ? currentInfoPanelView.Bottom : 0;
				// The tree fills its host when loaded; this undocks it and puts it under the panel.
				currentTreeViewView.resizeTreeViewView(this.ClientSize.Width + 4, Math.Max(this.ClientSize.Height, top), top);
			}
		}

		/// <summary>
		/// The category buttons and the menus follow the node selected.
		/// </summary>
		public void treeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (currentInfoPanelView != null)
			{
				// The info panel's own rule: Edit needs the node selected in the tree.
				currentInfoPanelView.enableEditButtons();
			}
			if (currentModule != null)
			{
				currentModule.EnableMenuItems();
			}
		}

		/// <summary>
		/// Points the tree at the grid of the chart now in front, and makes that chart the
		/// module's current window when it changed.
		/// </summary>
		public void SetCurrentChartsDataGrid(IChartView currentchart)
		{
			if (currentchart != null && currentTreeViewView != null)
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
		/// Points the tree at the links view of the chart now in front (null for a grid chart).
		/// </summary>
		public void SetCurrentChartsLinksView(IChartView currentchart)
		{
			if (currentchart != null && currentTreeViewView != null)
			{
				currentTreeViewView.currentChartsLinksView = currentchart.currentLinksView;
			}
		}
	}
}
