using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.PanelController
{
	/// <summary>
	/// Base controller of easyEmbFile's side panels: it keeps the panel's settings and unsaved
	/// state, follows the chart that is current, and offers the data and save hooks the panels'
	/// controllers override.
	/// </summary>
	public class IPanelController
	{
		private const string MODULENAME = "IPanelController.cs";

		#region Variables
		public SuiteStatusBar suiteStatusBar;
		public Form mdiParent;
		public easyModule currentModule;
		public Panel parentToolBarPanel;

		public int optionsPanelWidth;
		public int parentToolBarPanelHeight;
		public string currentFilePath;
		public DataTable currentDataTable;

		/// <summary>
		/// The name of the panel's window, as its caption shows it.
		/// </summary>
		public string WindowName = "";

		/// <summary>
		/// The grid of the chart that is current, which the panel's items go to.
		/// </summary>
		public IDatagridView currentChartsDataGrid;

		private bool isDirty = false;
		#endregion

		#region Constructors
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

		public IPanelController(int parentToolBarPanelheight, string filepath, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
		{
			parentToolBarPanelHeight = parentToolBarPanelheight;
			currentFilePath = filepath;
			suiteStatusBar = suitestatusbar;
			mdiParent = mdiparent;
			currentModule = currentmodule;
		}
		#endregion

		#region Data
		public virtual bool setData()
		{
			return true;
		}

		public virtual bool setData(int panelIndex)
		{
			return true;
		}

		public virtual bool SavePanel()
		{
			isDirty = false;
			return true;
		}

		public virtual string getRowIDColumnName()
		{
			return "";
		}

		/// <summary>
		/// Follows the chart that is current: its grid becomes the one the panel's items go to,
		/// and it becomes the module's current window.
		/// </summary>
		public virtual void SetCurrentChartsDataGrid(IChartView currentchart)
		{
			if (currentchart != null)
			{
				if (currentChartsDataGrid != currentchart.currentGrid)
				{
					currentChartsDataGrid = currentchart.currentGrid;
					if (currentModule != null)
					{
						currentModule.SetCurrentMdiChild(currentchart.currentChartIndex);
					}
				}
			}
		}
		#endregion

		#region State
		public bool isSaveNeeded()
		{
			return isDirty;
		}

		public void setAllDirtyFlag(bool newValue)
		{
			isDirty = newValue;
		}

		public DialogResult DisplayMessage(string message, string caption, MessageBoxButtons messageBoxButtons)
		{
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			DialogResult dialogResult = commonFormFunctions.MsgBox(mdiParent, message, caption, messageBoxButtons);
			commonFormFunctions = null;
			return dialogResult;
		}
		#endregion
	}
}
