using System;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.Controllers.MenuUtility;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.MenuUtility
{
	/// <summary>
	/// The module's menu helper: the suite's menu utility (finding and enabling menu items,
	/// toolbar buttons and context menu items) for the module's menus.
	/// </summary>
	public class MenuUtility_Handler : IMenuUtility_Handler
	{
		public Form mdiParent;
		public easyModule currentModule;
		public SuiteStatusBar suiteStatusBar;

		public MenuUtility_Handler(easyModule currentmodule)
		{
			currentModule = currentmodule;
		}

		public MenuUtility_Handler(Form mdiparent, easyModule currentmodule)
		{
			mdiParent = mdiparent;
			currentModule = currentmodule;
		}

		public MenuUtility_Handler(Form mdiparent, SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			mdiParent = mdiparent;
			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;
		}

		/// <summary>
		/// Keeps the folder of the last opened or saved chart in the module's preferences. Of a
		/// comma separated list of paths only the first is kept.
		/// </summary>
		public void SetLastDirectory(string newDirectoryName)
		{
			if (currentModule != null && currentModule.modulePreference != null && newDirectoryName != null)
			{
				string directoryName = newDirectoryName;

				if (newDirectoryName.IndexOf(",") != -1)
				{
					directoryName = newDirectoryName.Split(',')[0];
				}

				currentModule.modulePreference.LastDirectory_ThreadCharts = directoryName;
				currentModule.modulePreference.Save();
			}
		}

		/// <summary>
		/// Sets the main window's cursor and the status bar's current process text; either is
		/// skipped when the handler was made without it.
		/// </summary>
		public void setCursor(Cursor cursor, string currentProcessText)
		{
			if (mdiParent != null)
			{
				mdiParent.Cursor = cursor;
			}

			if (suiteStatusBar != null)
			{
				suiteStatusBar.UpdateCurrentProcessPanel(currentProcessText);
			}
		}

		/// <summary>
		/// Gives the toolbar's buttons the height and width the module's menus use.
		/// </summary>
		public override void SetToolBarSize(int buttonHeight, int buttonWidth, ToolBar parentToolBar)
		{
			if (parentToolBar != null)
			{
				Size buttonSize = new Size(buttonWidth, buttonHeight);
				if (parentToolBar.ButtonSize != buttonSize)
				{
					parentToolBar.ButtonSize = buttonSize;
				}
			}
		}
	}
}
