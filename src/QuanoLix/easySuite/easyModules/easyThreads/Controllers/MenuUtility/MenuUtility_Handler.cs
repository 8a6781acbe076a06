/*
 * Builds the open and save dialogs for thread chart files and keeps track of the folders they
 * start in. The program name and file extension come from the module config, which is loaded fresh
 * on every call. After an open, the folder of the first chosen file is written back to the
 * preferences as the last directory. Save dialogs start in initialDirectory, which
 * GetInitialDirectory sets from a new folder, the current value, or the module's default thread
 * charts folder. ShouldReset checks a folder against the preference default, and setCursor shows
 * busy state on whichever of the MDI parent and status bar were supplied.
 */
using System;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO;
using QuanoLix.easySuite.easyModules.Controllers.MenuUtility;
using QuanoLix.easySuite.CommonDialogFunctions;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.MenuUtility
{
	public class MenuUtility_Handler : IMenuUtility_Handler
	{
		/// <summary>
		/// Each of these fields stays null unless the chosen constructor sets it. setCursor checks
		/// the form and status bar for null, but the dialog methods pass currentModule on
		/// unchecked.
		/// </summary>
		public Form mdiParent;
		public easyModule currentModule;
		public SuiteStatusBar suiteStatusBar;

		public MenuUtility_Handler()
		{
		}

		public MenuUtility_Handler(easyModule currentmodule)
		{
			currentModule = currentmodule;
		}

		public MenuUtility_Handler(Form mdiparent)
		{
			mdiParent = mdiparent;
		}

		public MenuUtility_Handler(Form mdiparent, easyModule currentmodule)
		{
			mdiParent = mdiparent;
			currentModule = currentmodule;
		}

		public MenuUtility_Handler(Form mdiparent, SuiteStatusBar suitestatusbar)
		{
			mdiParent = mdiparent;
			suiteStatusBar = suitestatusbar;
		}

		public MenuUtility_Handler(Form mdiparent, SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			mdiParent = mdiparent;
			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;
		}

		public override string OpenAFileDialog()
		{
			CommonOpenDialogFunctions commonOpenDialogFunctions = new CommonOpenDialogFunctions(currentModule);
			string title = "Open File";
			string programName = GetProgramName();
			string defaultExtension = GetDefaultExtension();
			string lastDirectory = GetLastDirectory();
			// Pairs of description and pattern are joined by "|". For example, program name X and
			// extension abc give "X Thread Chart files (*.abc)|*.abc|All files (*.*)|*.*".
			string filter = programName + " Thread Chart files (*." + defaultExtension + ")|*." + defaultExtension + "|All files (*.*)|*.*";
			bool supportMultiselect = true;
			string text = commonOpenDialogFunctions.OpenAFileDialog(title, defaultExtension, lastDirectory, filter, supportMultiselect);
			if (!string.IsNullOrEmpty(text))
			{
				// With multiselect the result is split on commas, so only the folder of the first
				// selected file is stored as the last directory.
				SetLastDirectory(GetDirectoryFromFileName(text.Split(',')[0]));
			}
			return text;
		}

		public override string OpenSaveFileDialog()
		{
			string title = "Save File";
			string programName = GetProgramName();
			string defaultExtension = GetDefaultExtension();
			string filter = programName + " Thread Chart files (*." + defaultExtension + ")|*." + defaultExtension + "|All files (*.*)|*.*";
			string text = OpenSaveFileDialog(title, filter);
			return text;
		}

		public override string OpenSaveFileDialog(string fileName)
		{
			string title = "Save File";
			Config_Module_easyThreads config_Module_easyThreads = new Config_Module_easyThreads();
			config_Module_easyThreads.Load();
			// Loads the config once and reads both values from it, rather than calling
			// GetProgramName and GetDefaultExtension, which would each load it again.
			string filter = config_Module_easyThreads.ProgramName + " Thread Chart files (*." + config_Module_easyThreads.Extension_ThreadCharts + ")|*." + config_Module_easyThreads.Extension_ThreadCharts + "|All files (*.*)|*.*";
			string text = OpenSaveFileDialog(title, filter, fileName);
			config_Module_easyThreads = null;
			return text;
		}

		public override string OpenSaveFileDialog(string title, string filter)
		{
			// An empty file name means the dialog opens with no name filled in.
			string text = OpenSaveFileDialog(title, filter, "");
			return text;
		}

		public override string OpenSaveFileDialog(string title, string filter, string fileName)
		{
			string text = "";
			CommonSaveDialogFunctions commonSaveDialogFunctions = new CommonSaveDialogFunctions(currentModule);
			string defaultExtension = GetDefaultExtension();
			// Uses initialDirectory as it stands, so callers that want it refreshed must call
			// GetInitialDirectory first.
			text = commonSaveDialogFunctions.SaveFileDialog(title, defaultExtension, initialDirectory, filter, fileName);
			commonSaveDialogFunctions = null;
			return text;
		}

		public string GetProgramName()
		{
			string result = "";
			Config_Module_easyThreads config_Module_easyThreads = new Config_Module_easyThreads();
			config_Module_easyThreads.Load();
			result = config_Module_easyThreads.ProgramName;
			config_Module_easyThreads = null;
			return result;
		}

		public string GetDefaultExtension()
		{
			string result = "";
			Config_Module_easyThreads config_Module_easyThreads = new Config_Module_easyThreads();
			config_Module_easyThreads.Load();
			result = config_Module_easyThreads.Extension_ThreadCharts;
			config_Module_easyThreads = null;
			return result;
		}

		/// <summary>
		/// Order of choice: a non-empty newDirectory, then a non-empty initialDirectory, then the
		/// module default. If currentModule or its modulePreference is null, this returns "" and
		/// leaves initialDirectory unchanged.
		/// </summary>
		public override string GetInitialDirectory(string newDirectory)
		{
			string result = "";
			if (!(null == currentModule))
			{
				if (!(null == currentModule.modulePreference))
				{
					if (!(newDirectory != ""))
					{
						if (!(initialDirectory != ""))
						{
							result = currentModule.modulePreference.DefaultThreadChartsDirectory;
						}
						else
						{
							result = initialDirectory;
						}
					}
					else
					{
						result = newDirectory;
					}
					// Collapses a run of three backslashes, and a "/\" pair, into one backslash.
					// For example, "C:\\\Charts" becomes "C:\Charts".
					result = result.Replace(@"\\\", @"\").Replace(@"/\", @"\");
					initialDirectory = result;
				}
			}
			return result;
		}

		public string GetLastDirectory()
		{
			string result = "";
			Preference preference = new Preference();
			// If the preferences fail to load, this returns "".
			if (preference.Load())
			{
				result = preference.LastDirectory_ThreadCharts;
			}
			preference = null;
			return result;
		}

		public void SetLastDirectory(string newDirectoryName)
		{
			Preference preference = new Preference();
			if (preference.Load())
			{
				string text = newDirectoryName;
				string text2 = ",";
				// Keeps only the text before the first comma, so a multiselect string still stores
				// a single folder.
				if (newDirectoryName.IndexOf(text2) != -1)
				{
					char[] separator = text2.ToCharArray();
					string[] array = newDirectoryName.Split(separator);
					text = array[0];
				}
				preference.LastDirectory_ThreadCharts = text;
				// Saves only when the load succeeded, so a failed load never overwrites the stored
				// preferences.
				preference.Save();
			}
			preference = null;
		}

		public override bool ShouldReset(string currentDirectory)
		{
			bool result = false;
			Preference preference = new Preference();
			preference.Load();
			string defaultThreadChartsDirectory = preference.DefaultThreadChartsDirectory;
			// Trimming trailing separators lets "C:\Charts\" match "C:\Charts" and its subfolders.
			string defaultDirectory = defaultThreadChartsDirectory.TrimEnd('\\', '/');
			// Returns false when no default is set, or when the folder is the default or lies
			// under it. "C:\Charts\Sub" gives false, but "C:\ChartsOld" gives true because a
			// separator must follow the default.
			if (defaultThreadChartsDirectory == "" || currentDirectory == defaultDirectory || currentDirectory.StartsWith(defaultDirectory + "\\") || currentDirectory.StartsWith(defaultDirectory + "/"))
			{
				result = false;
			}
			else
			{
				result = true;
			}
			preference = null;
			return result;
		}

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

		public override string GetDirectoryFromFileName(string filePath)
		{
			string empty = string.Empty;
			if (!(filePath == ""))
			{
				// The last backslash wins. A forward slash is searched for only when the path has
				// no backslash. For example, "C:\a\b.tc" gives "C:\a", and a bare "b.tc" gives "".
				int num = filePath.LastIndexOf("\\");
				if (num == -1)
				{
					num = filePath.LastIndexOf("/");
				}
				if (num != -1 && num >= 0)
				{
					empty = filePath.Substring(0, num);
				}
			}
			return empty;
		}

		public bool isNumber(string numberText)
		{
			try
			{
				// Text outside the Int32 range, such as "3000000000", returns false. A null string
				// returns true, because Convert.ToInt32 turns null into 0.
				Convert.ToInt32(numberText);
				return true;
			}
			catch
			{
				return false;
			}
		}
	}
}
