using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyEmbFile.ConfigDAO;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ChartController
{
	/// <summary>
	/// Base class for every chart controller of easyEmbFile. Subclasses only set fields in their
	/// constructors and inherit the placement, preference and message box helpers.
	/// </summary>
	public class IChartController
	{
		private const string MODULENAME = "IChartController.cs";

		#region Variables
		public SuiteStatusBar suiteStatusBar;
		public int panelToolBarHeight;
		public int currentChartTypeID;
		public string currentFilePath;
		public string currentChartTitle;

		public easyModule currentModule;
		public Form mdiParent;
		#endregion

		#region Constructors
		public IChartController()
		{
		}

		public IChartController(int charttypeid)
		{
			currentChartTypeID = charttypeid;
		}

		public IChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
		{
			panelToolBarHeight = paneltoolbarheight;
			suiteStatusBar = suitestatusbar;
			mdiParent = mdiparent;
			currentModule = currentmodule;
			currentChartTypeID = charttypeid;
		}
		#endregion

		#region Virtual functions
		/// <summary>
		/// Sets the data of the chart's filter boxes; the base has none to set.
		/// </summary>
		public virtual bool setInfoData()
		{
			return true;
		}

		public virtual bool setInfoData(int chartIndex)
		{
			return true;
		}

		/// <summary>
		/// Charts of this module keep their data in the database, so there is no file to write.
		/// </summary>
		public virtual bool SaveChartAs(string newFilePath)
		{
			currentFilePath = newFilePath;
			return true;
		}
		#endregion

		#region Preferences
		/// <summary>
		/// Keeps the chart window's place, size and state as the new chart defaults and records the
		/// chart among the opened ones, when the module remembers opened charts.
		/// </summary>
		public void SetPreferences(int locationX, int locationY, int sizeWidth, int sizeHeight, string windowState)
		{
			if (currentModule != null)
			{
				if (currentModule.modulePreference != null)
				{
					if (currentModule.modulePreference.RememberOpenedChartsAndWindowPlacement)
					{
						Point location = new Point(locationX, locationY);
						Size size = new Size(sizeWidth, sizeHeight);

						if (locationX >= 0 || locationY >= 0)
						{
							currentModule.modulePreference.NewChart_Window_Location = location.ToString();
						}
						if (sizeWidth >= 0 || sizeHeight >= 0)
						{
							currentModule.modulePreference.NewChart_Window_Size = size.ToString();
						}
						currentModule.modulePreference.NewChart_Window_WindowState = windowState;

						OpenedCharts openedCharts = new OpenedCharts();
						DataTable dataTable = openedCharts.LoadByModule(currentModule.currentModuleID);
						if (dataTable != null)
						{
							openedCharts.Add(dataTable, currentModule.currentModuleID, currentChartTypeID, currentFilePath,
								location.ToString(), size.ToString(), windowState, currentModule.currentSessionID);
							openedCharts.Save();
						}
						openedCharts = null;
					}
					currentModule.modulePreference.Save();
				}
			}
		}
		#endregion

		#region Public functions
		/// <summary>
		/// True when the text parses as a 32-bit whole number.
		/// </summary>
		public bool isNumber(string numberText)
		{
			try
			{
				Convert.ToInt32(numberText);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// The place that centres a chart of the given client size in the parent's client area;
		/// (50, 50) when there is no parent.
		/// </summary>
		public Point GetLocation(Point currentLocation, int clientSizeWidth, int clientSizeHeight)
		{
			Point location = currentLocation;
			if (mdiParent == null)
			{
				location = new Point(50, 50);
			}
			else
			{
				int left = (mdiParent.ClientSize.Width - clientSizeWidth) / 2;
				int top = (mdiParent.ClientSize.Height - clientSizeHeight) / 2;
				location = new Point(left, top);
			}
			return location;
		}

		/// <summary>
		/// Shows a message box over the parent; gives DialogResult.None without a parent.
		/// </summary>
		public DialogResult MsgBox(string message, string caption, MessageBoxButtons messageBoxButtons)
		{
			DialogResult selectedButton = DialogResult.None;
			if (mdiParent != null)
			{
				CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
				selectedButton = commonFormFunctions.MsgBox(mdiParent, message, caption, messageBoxButtons);
				commonFormFunctions = null;
			}
			return selectedButton;
		}
		#endregion
	}
}
