#region Using Directives

using System;
using System.Drawing;
using System.Data;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.easyModules.ConfigDAO;
using QuanoLix.easySuite.easyModules.Controllers.MenuUtility;
using QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Views.PanelView;
using QuanoLix.easySuite.Views.LinkView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.MenuUtility;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.UndoRedoManager;
using QuanoLix.easySuite.easyModules.easyEmbFile.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.LinksView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.PanelView;
using QuanoLix.easySuite.Views.ThreadedProgressView;
using QuanoLix.easySuite.Views.ThreadedSplashView;
using Config_System = QuanoLix.easySuite.UpdateDAO.Config_System;
using Licenses = QuanoLix.easySuite.UpdateDAO.Licenses;
using Preference = QuanoLix.easySuite.easyModules.easyEmbFile.ConfigDAO.Preference;
using QuanoLix.easySuite.Views.SAExpiredView;

#endregion

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ModuleController
{
	/// <summary>
	/// Title: ModuleManager Class
	/// Description: Main class to control the module actions.
	/// </summary>
	public class ModuleManager
	{
		#region Variables

		/// <summary>
		/// Source name written into log entries, so entries from setDirectory can be traced to this
		/// class.
		/// </summary>
		private const string MODULENAME = "ModuleManager.cs";

		/// <summary>
		/// Read only by CheckServiceAgreement, which passes it to the Licenses DAO. Nothing in this
		/// class assigns it, so its value must be set from outside before that check runs.
		/// </summary>
		public Config_System config_System = null;

		#endregion

		#region Main Forms

		public ThreadedSplashForm threadedSplashForm = null;
		/// <summary>
		/// Written by setCursor and AutoSave. AutoSave uses it without a null check, so it must be
		/// set before an auto save can fire.
		/// </summary>
		public SuiteStatusBar suiteStatusBar = null;
		public ThreadedProgressViewForm threadedProgressView = new ThreadedProgressViewForm();
        /// <summary>
        /// Created on first use by AddToUndoRedoList and bound to whatever openChartsManager is at
        /// that moment. A manager created later by LoadOpenChartsManager is not passed to an
        /// existing handler.
        /// </summary>
        public UndoRedoHandler undoRedoHandler = null;

		#endregion

		#region Main Controllers

		/// <summary>
		/// Used by setDirectory to record directory problems as info entries under MODULENAME.
		/// </summary>
		private ErrorLogger errorLogger = new ErrorLogger();
		/// <summary>
		/// Created by LoadOpenChartsManager, or by OpenChart when it is still null, and replaced on
		/// every LoadOpenChartsManager call. Almost every chart-related method here checks it for
		/// null and then does nothing.
		/// </summary>
		public OpenChartsManager openChartsManager = null;
        
		#endregion

		#region Panels

        /// <summary>
        /// Set from outside. Its tree view shows category and design nodes, and each node's Tag is
        /// a DataRow; the menu and selection code decides whether a node is a design by that row's
        /// table name ("DESIGN", compared in upper case).
        /// </summary>
        public AvailableDesignsPanelView availableDesignsPanelView = null;
        /// <summary>
        /// Associations panel set from outside; UpdateAssociationsPanel filters its link view by
        /// module item and EnableEditButtons forwards to it.
        /// </summary>
        public AvailableAssociationsPanelView availableAssociationsPanel = null;

		#endregion

		#region AutoSave

		/// <summary>
		/// Time of the last auto save. It starts as DateTime.MinValue, so the first AutoSave check
		/// with a positive interval sees an elapsed time of millions of minutes and saves at once.
		/// </summary>
		private DateTime timer_AutoSave;
		/// <summary>
		/// Auto-save interval in minutes, read from the system preference only in
		/// LoadModuleStartOptions. While it is 0 or negative, AutoSave never saves.
		/// </summary>
		private int autoSaveMinutes = 0;

		#endregion

		#region Child Forms

		/// <summary>
		/// Host MDI form. The constructor reads its Menu, so it must not be null there;
		/// SetOpenedCharts walks its MdiChildren and GetControlIndex scans its Controls.
		/// </summary>
		public Form mdiParent = null;

		#endregion

		#region HashTable Variables

		/// <summary>
		/// Set once in the constructor from the easyEMBFile enum value and then used as the module
		/// key for every DAO load, clear and filter in this class.
		/// </summary>
		public int currentModuleID;
		public int currentSessionID;
		public easyModule currentModule;
		/// <summary>
		/// Compared with IChartView.Mode.Pro to unlock import, export, convert and the system-table
		/// menu items. It is not set here, so it stays 0 until a caller assigns it.
		/// </summary>
		public int currentModeNumber;
		private string commaDelimiter = ",";
		/// <summary>
		/// Splits the stored panel size text, such as "{Width=300, Height=400}", into its width and
		/// height parts.
		/// </summary>
		private char[] charCommaDelimiter = { ',' };

		#endregion

		#region DataTables

		/// <summary>
		/// Cached tables: a method loads one only when it is null and reuses it afterwards, so
		/// later database changes are not seen until the field is reset.
		/// </summary>
		public DataTable modulesDataTable;
		public DataTable licensesDataTable;
		public DataTable usersDataTable;
		public DataTable categoriesDataTable;
		public DataTable associationsDataTable;
		public DataTable chartTypesDataTable;
		public DataTable openedChartsDataTable;

		#endregion

		#region MenuUtility
		/// <summary>
		/// Menu helpers assigned from outside. The EnableMenuItems methods skip any that are null,
		/// but LoadModuleStartOptions and AutoSave call fileMenuUtility without a check.
		/// </summary>
		public FileMenu fileMenuUtility = null;
		public EditMenu editMenuUtility = null;
		public ViewMenu viewMenuUtility = null;
		public ToolsMenu toolsMenuUtility = null;
		public WindowMenu windowMenuUtility = null;
		public HelpMenu helpMenuUtility = null;

		/// <summary>
		/// Taken from mdiParent.Menu in the constructor. SetMdiParent does not refresh it, and
		/// GetMenuItem(string) searches it.
		/// </summary>
		public Menu parentMenu = null;
		public ToolBar parentToolBar = null;
		/// <summary>
		/// Found by its control name "panelToolBar" on the host form and handed to each new
		/// OpenChartsManager.
		/// </summary>
		public Panel parentToolBarPanel = null;
		#endregion

		#region Constructor

		/// <summary>
		/// Constructor for the Class
		/// </summary>
		/// <param name="suitestatusbar"></param>
		/// <param name="mdiparent"></param>
		/// <param name="currentsessionid"></param>
		/// <param name="modulesdatatable"></param>
		/// <param name="licensesdatatable"></param>
		/// <param name="usersdatatable"></param>
		/// <param name="charttypesdatatable"></param>
		/// <param name="threadedsplashform"></param>
		public ModuleManager(SuiteStatusBar suitestatusbar, Form mdiparent, int currentsessionid, easyModule currentModule, DataTable modulesdatatable, DataTable licensesdatatable, DataTable usersdatatable, DataTable charttypesdatatable, ThreadedSplashForm threadedsplashform)
		{
			// Stores the collaborators as given; no table is loaded here, the lazy loaders fill
			// the ones left null.
			suiteStatusBar = suitestatusbar;

			mdiParent = mdiparent;
			// Reading Menu here means a null mdiparent throws during construction.
			parentMenu = mdiParent.Menu;

			currentSessionID = currentsessionid;
			// The module id comes from the enum rather than from the currentModule argument, so
			// every DAO call is keyed to this module even if the passed module object says
			// otherwise.
			currentModuleID = (int)easyModule.Modules.easyEMBFile;
			this.currentModule = currentModule;

			modulesDataTable = modulesdatatable;
			licensesDataTable = licensesdatatable;
			usersDataTable = usersdatatable;
			chartTypesDataTable = charttypesdatatable;

			threadedSplashForm = threadedsplashform;
		}
		#endregion

		#region Database functions
		/// <summary>
		/// Loads this module's associations once and caches them; later calls return the same table
		/// without querying again.
		/// </summary>
		public DataTable LoadAssociations()
		{
			if(associationsDataTable == null)
			{
				Associations associations = new Associations();
				associationsDataTable = associations.LoadByModule(currentModuleID);
				associations = null;
			}
			
			return associationsDataTable;
		}
		#endregion

		#region Module Panels and openCharts
		public bool LoadOpenChartsManager()
		{
			// Nothing in this class assigns parentToolBar, so unless a caller does, the tool bar
			// panel is looked up on every call.
			if(parentToolBar == null)
			{
				parentToolBarPanel = FindParentToolBarPanel(mdiParent);
			}

            // Each call builds a new manager and drops the old one. It captures
            // availableDesignsPanelView as it is now, so the panel must be assigned before this
            // call for the manager to see it. The method returns true in every path.
            openChartsManager = new OpenChartsManager(parentToolBarPanel, mdiParent, suiteStatusBar, availableDesignsPanelView, currentModule);

			return true;
		}
		#endregion

		#region Module Behavior

		/// <summary>
		/// Function to load Module StartOptions
		/// </summary>
		/// <returns></returns>
		public bool LoadModuleStartOptions()
		{
			// Restores the session at startup. It reads the auto-save interval, loads the stored
			// list of open charts for this module, reopens each listed chart once, and opens a
			// blank chart through the File menu when the flags below say one is still needed.
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

			// didOpenChart ends as the result of the last OpenChart call. Despite its name,
			// hasOpenedChart ends true when a blank chart still has to be created.
			bool didOpenChart = false;
			bool hasOpenedChart = false;

			OpenedCharts openedChartsDAO = new OpenedCharts();

			#region Get autoSaveMinutes
			// The interval is only read here, so AutoSave stays disabled until this method runs
			// with a system preference present.
			if(currentModule != null && currentModule.systemPreference != null)
			{
				autoSaveMinutes = currentModule.systemPreference.AutoSaveMinutes;
			}
			#endregion

			#region Get openedChartsDataTable
			if(openedChartsDataTable == null)
			{
				// Loaded only when null; on a second call the cached table is reused, so rows
				// saved since then are not read.
				openedChartsDataTable = openedChartsDAO.LoadByModule(currentModuleID);
			}
			#endregion

			#region Open a new chart
			// With NewChartOnStartup set, a blank chart is requested unless the restore loop below
			// clears the flag.
			if(currentModule != null && currentModule.modulePreference != null)
			{
				if(currentModule.modulePreference.NewChartOnStartup == true)
				{
					hasOpenedChart = true;
				}
			}
			#endregion

			#region Open ThreadChart(s)
			bool remember = false;
			if(currentModule != null && currentModule.modulePreference != null)
			{
				remember = currentModule.modulePreference.RememberOpenedChartsAndWindowPlacement;
			}
			// When remembering is off, or the table has no rows, hasOpenedChart keeps the
			// NewChartOnStartup value.
			if(remember == true)
			{
				string floatItems = "";
				string comma = ",";

				// The table must be non-null here; the loop reads it without a check.
				foreach(DataRow dataRow in openedChartsDataTable.Rows)
				{
					// The flag is reset for each row, so its final value depends only on the last
					// row: for rows A opened and B failing it ends true and a blank chart follows,
					// while for A failing and B opened it ends false.
					hasOpenedChart = false;

					// The stored "file path" column holds the chart's record id as text, written
					// by SetOpenedCharts from currentInfoPanelView.currentID. Text such as "12"
					// becomes 12; text that isNumber rejects, such as "12.5", leaves 0 and the row
					// is skipped.
					string currentChartFilePath = commonFormatFunctions.FormatStringForDisplay(dataRow[openedChartsDAO.FIELD_OPENEDCHARTFILEPATH].ToString());
					int currentChartFilePathIndex = 0;
					if(isNumber(currentChartFilePath))
					{
						currentChartFilePathIndex = Convert.ToInt32(currentChartFilePath);
					}

					if(currentChartFilePathIndex != 0)
					{
						string currentChartLocation = dataRow[openedChartsDAO.FIELD_OPENEDCHARTLOCATION].ToString();
						string currentChartSize = dataRow[openedChartsDAO.FIELD_OPENEDCHARTSIZE].ToString();
						string currentChartWindowState = dataRow[openedChartsDAO.FIELD_OPENEDCHARTWINDOWSTATE].ToString();
						// The chart type column is converted without the isNumber guard, so a
						// non-numeric value throws and stops the restore.
						int currentChartTypeID = Convert.ToInt32(dataRow[openedChartsDAO.FIELD_OPENEDCHARTCHARTTYPEID].ToString());

						// Each reopened chart is recorded as ",type-id," so a duplicate row is
						// skipped. The leading comma matters: ",1-12," is not found inside
						// ",11-12,", while "1-12," would be.
						if(!floatItems.Contains(comma + currentChartTypeID + "-" + currentChartFilePathIndex + comma))
						{
							if(openChartsManager != null && openChartsManager.currentModule != null)
							{
								// Handed over before opening so the chart's module object carries
								// the View menu helper.
								openChartsManager.currentModule.viewMenuUtility = viewMenuUtility;
								didOpenChart = openChartsManager.OpenChart(currentChartTypeID, currentChartFilePathIndex, currentChartLocation, currentChartSize, currentChartWindowState);

								// The key is recorded even when OpenChart fails, so a failing
								// duplicate row is not retried.
								floatItems = floatItems + comma + currentChartTypeID + "-" + currentChartFilePathIndex + comma;

								if(!didOpenChart)
								{
									hasOpenedChart = true;
								}
								else
								{
									hasOpenedChart = false;
									// Switching to Normal and then back to Maximized makes the
									// maximized state be applied again to the chart that was just
									// opened.
									if(currentChartWindowState.ToLower() == "maximized")
									{
										if(openChartsManager.currentChart != null)
										{
											openChartsManager.currentChart.WindowState = FormWindowState.Normal;
											openChartsManager.currentChart.WindowState = FormWindowState.Maximized;
										}
									}
								}
							}
						}
					}
				}
			}
			#endregion

			#region No Open Charts To Load At Startup
			// Simulates a File > New click; fileMenuUtility must be set whenever a blank chart is
			// needed.
			if(hasOpenedChart == true)
			{
				fileMenuUtility.menuItemFileNew_Click(new Object(),new System.EventArgs());
			}
			#endregion

			#region Auto Resize Grid
			if(openChartsManager != null)
			{
				if(openChartsManager.currentChart != null)
				{
					// Calls the chart's resize handler directly so its layout is computed for the
					// final window size after the restore.
					openChartsManager.currentChart.Form_Resize(new Object(),new System.EventArgs());
				}
			}
			#endregion

			commonFormatFunctions = null;
			openedChartsDAO = null;
            
			// False when no chart was reopened, or when the last reopen attempt failed.
			return didOpenChart;
		}

		/// <summary>
		/// Function to check User Directories
		/// </summary>
		/// <returns></returns>
		public bool CheckUserDirectories()
		{
			// Checks two folders: the auto backup folder and the default charts folder. If a
			// stored preference still equals the configured default path, it is replaced by the
			// resolved real path and the folder is created. The charts folder is then created if
			// missing; every helper used returns true, so the result is always true.
			bool isUserDirectoryOk = false;

			#region Variables
			string currentDirectory = "";
			string systemDirectory = "";
			string realDirectory = "";
			string preferencesFieldName = "";
			string directoryName = "";
			#endregion

			#region Check Backup Directories
			if(currentModule != null)
			{
				if(currentModule.systemPreference != null)
				{
					// The locals carry over between the two sections below, so a module part that
					// is null leaves the value from the backup section in place.
					currentDirectory = currentModule.systemPreference.AutoBackup_Directory;
				}
			}

			systemDirectory = "";
			realDirectory = "";

			if(currentModule != null)
			{
				if(currentModule.systemConfig_System != null)
				{
					// For the backup folder the configured default is used both as the value to
					// compare and as the real path, so a match only saves the same text again and
					// makes sure the folder exists.
					systemDirectory = currentModule.systemConfig_System.Directory_Default_Backup;
					realDirectory = currentModule.systemConfig_System.Directory_Default_Backup;
				}
			}

			preferencesFieldName = "";
			if(currentModule != null)
			{
				if(currentModule.systemPreference != null)
				{
					preferencesFieldName = currentModule.systemPreference.FIELD_AUTOBACKUP_DIRECTORY;
				}
			}

			directoryName = "Auto Backup";

			// The result is overwritten by each later step; only the final setDirectory value is
			// returned.
			isUserDirectoryOk = checkDirectory(currentDirectory, systemDirectory, realDirectory, preferencesFieldName, directoryName);
			#endregion

			#region Check UserData Directories
			if(currentModule != null)
			{
				if(currentModule.modulePreference != null)
				{
					currentDirectory = currentModule.modulePreference.DefaultThreadChartsDirectory;
				}

				if(currentModule.moduleConfig_Module != null)
				{
					// If moduleConfig_Module is null, systemDirectory still holds the backup
					// default from above, and the Replace call below needs it to be non-null.
					systemDirectory = currentModule.moduleConfig_Module.Directory_UserData;
				}
			
				// Builds the real path under the user's Personal folder. For a configured value of
				// "/My Documents/Charts" the result is the Personal path + "\" + "Charts" + "\".
				realDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\" + systemDirectory.Replace(@"/My Documents/","") + @"\";

				if(currentModule.modulePreference != null)
				{
					preferencesFieldName = currentModule.modulePreference.FIELD_DEFAULTTHREADCHARTSDIRECTORY;
				}
			}
			
			// Friendly name used only in the log text written by setDirectory.
			directoryName = "Default EmbroideryDesign Charts";

			isUserDirectoryOk = checkDirectory(currentDirectory, systemDirectory, realDirectory, preferencesFieldName, directoryName);

			// checkDirectory receives its strings by value, so its own substitution does not reach
			// this method; the same comparison is repeated here so that setDirectory below creates
			// the resolved path instead of the configured one.
			if(currentDirectory == systemDirectory || currentDirectory == systemDirectory.Replace(@"\", "/"))
			{
				currentDirectory = realDirectory;
			}

			#endregion

			isUserDirectoryOk = setDirectory(currentDirectory, directoryName);

			return isUserDirectoryOk;
		}

		/// <summary>
		/// Replaces a preference that still equals the configured default with the real path, saves
		/// it and creates the folder. It compares twice, first as given and then with backslashes
		/// turned into forward slashes, so a stored "C:/Data" matches a configured "C:\Data". It
		/// returns true in every path.
		/// </summary>
		private bool checkDirectory(string currentDirectory, string systemDirectory, string realDirectory, string preferencesFieldName, string friendlyDirectoryName)
		{
			bool isDefaultDirectoryOk = false;

			if(currentDirectory == systemDirectory)
			{
				currentDirectory = realDirectory;
				// savePreferenceValue looks the field up in systemPreference for both callers,
				// including the field name that came from modulePreference.
				isDefaultDirectoryOk = savePreferenceValue(preferencesFieldName, currentDirectory);
				isDefaultDirectoryOk = setDirectory(currentDirectory, friendlyDirectoryName);
			}
			else
			{
				systemDirectory = systemDirectory.Replace(@"\", "/");
				if(currentDirectory == systemDirectory)
				{
					currentDirectory = realDirectory;
					isDefaultDirectoryOk = savePreferenceValue(preferencesFieldName, currentDirectory);
					isDefaultDirectoryOk = setDirectory(currentDirectory, friendlyDirectoryName);
				}
			}
			isDefaultDirectoryOk = true;
			return isDefaultDirectoryOk;
		}

		/// <summary>
		/// Initialize the Documents Directory if missing
		/// </summary>
		/// <param name="currentDirectory"></param>
		/// <param name="friendlyDirectoryName"></param>
		/// <returns></returns>
		private bool setDirectory(string currentDirectory, string friendlyDirectoryName)
		{
			bool blnDone = false;
			FolderFunctions folderFunctions = new FolderFunctions();
			String log = "";

			if(!folderFunctions.IsExistingDirectory(currentDirectory))
			{
				log = log + "The easyEmbFile " + friendlyDirectoryName + " directory (" + currentDirectory + ") was missing.  The system added the missing directory." + System.Environment.NewLine;
				try
				{
					folderFunctions.CreateDirectory(currentDirectory);
				}
				catch(Exception e)
				{
					log = "The easyEmbFile " + friendlyDirectoryName + " directory (" + currentDirectory + ") was missing.  The system attempted to add the missing directory, however, it encountered a problem." + System.Environment.NewLine
						+ "ERROR: " + e.Message + System.Environment.NewLine
						+ "STACK TRACE: " + e.StackTrace + System.Environment.NewLine;
				}
			}

			// Nothing is logged when the folder already existed.
			if(log != "")
			{
                errorLogger.LogInfo(MODULENAME, "setDirectory()", friendlyDirectoryName + " Directory Issue Encountered", log);
			}

			folderFunctions = null;
			blnDone = true;
			return blnDone;
		}

		/// <summary>
		/// Save the Documents Directory if missing
		/// </summary>
		/// <param name="preferencesFieldName"></param>
		/// <param name="newValue"></param>
		/// <returns></returns>
		private bool savePreferenceValue(string preferencesFieldName, string newValue)
		{
			bool blnDone = false;
			DataRow drPreference;

			if(currentModule != null)
				if(currentModule.systemPreference != null)
			{
				drPreference = currentModule.systemPreference.Find(preferencesFieldName);
				drPreference[currentModule.systemPreference.FIELD_KEYVALUE] = newValue;
				currentModule.systemPreference.Save();

				blnDone = true;
			}
			
			return blnDone;
		}

		/// <summary>
		/// Function to check Service Agreement
		/// </summary>
		/// <returns></returns>
		public bool CheckServiceAgreement()
		{
			bool isServiceAgreementOk = false;

			Licenses licenses = new Licenses(config_System);

			// Loaded once and cached; the table must not be null after loading, since Rows is read
			// next without a check.
			if(licensesDataTable == null)
			{
				licensesDataTable = licenses.Load(currentModuleID);
			}

			DataRow drLicenses = null;

			// Only the first license row is considered.
			if(licensesDataTable.Rows.Count > 0)
			{
				drLicenses = licensesDataTable.Rows[0];
			}

			if(drLicenses == null)
			{
				isServiceAgreementOk = true;
			}
			else
			{
				if(!string.IsNullOrEmpty(drLicenses[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString()))
				{
                    isServiceAgreementOk = true;
				}
				else
				{
					if(!string.IsNullOrEmpty(drLicenses[licenses.FIELD_LICENSEID].ToString()))
					{
						// The license id must be numeric text here, or Convert throws.
						bool isExpired = licenses.IsExpired(Convert.ToInt32(drLicenses[licenses.FIELD_LICENSEID].ToString()));
						if (isExpired)
						{
							if(currentModule != null)
								if(currentModule.modulePreference != null)
							{
								// The dialog appears only while AskSAExpired is false, so the
								// check runs on each call until that preference becomes true.
								if(currentModule.modulePreference.AskSAExpired == false)
								{
									SAExpiredForm saExpiredForm=new SAExpiredForm(currentModuleID, mdiParent);

									try
									{
										saExpiredForm.ShowDialog();
									}
									finally
									{
										// Runs in finally so the modal form is disposed even when
										// ShowDialog throws.
										if (saExpiredForm!=null) ((IDisposable) saExpiredForm).Dispose();
									}
								}
							}
						}
					}
                    isServiceAgreementOk = true;
				}
			}

			licenses = null;
			drLicenses = null;

			return isServiceAgreementOk;
		}
		#endregion

		#region Panels
		/// <summary>
		/// Function to check Panels
		/// </summary>
		/// <returns></returns>
		public bool CheckPanels()
		{
			bool panelsChecked = false;

            if (availableDesignsPanelView != null)
            {
                if (availableDesignsPanelView.Width <= 0)
                {
                    availableDesignsPanelView.Width = 20;
                }
            }

			if(availableAssociationsPanel != null)
			{
				if(availableAssociationsPanel.Width <= 0)
				{
					availableAssociationsPanel.Width = 20;
				}
			}

			panelsChecked = true;

			return panelsChecked;
		}

        public void OpenModule(int moduleID, int moduleItemID)
        {
        }

		/// <summary>
		/// Function to close the module
		/// </summary>
		/// <returns></returns>
		public void CloseModule()
		{
			SetPreferences();

			if(openChartsManager != null)
			{
				foreach(IChartView currentChart in openChartsManager.openedCharts)
				{
					if(currentChart != null)
					{
						currentChart.Close();
					}
				}
			}

            if (availableDesignsPanelView != null)
            {
                if (availableDesignsPanelView.Controls != null)
                {
                    availableDesignsPanelView.Controls.Clear();
                }
            }

			// GetControlIndex returns 0 both for a control at index 0 and for no match, so without
			// a "panelOptions" control the control at index 0 loses its last child.
			int indexOfPanelOptions = GetControlIndex("panelOptions");
			if(mdiParent != null)
			{
				if(indexOfPanelOptions < mdiParent.Controls.Count)
				{
					// The target control must hold at least one child, or Count-1 is -1 and the
					// indexer throws.
					mdiParent.Controls[indexOfPanelOptions].Controls.Remove(mdiParent.Controls[indexOfPanelOptions].Controls[mdiParent.Controls[indexOfPanelOptions].Controls.Count-1]);
				}
			}
		}

		/// <summary>
		/// Gets the currently clicked MainMenu menu object.
		/// </summary>
		/// <param name="mainMenu"></param>
		/// <param name="menuItemName"></param>
		/// <returns></returns>
		public MenuItem GetMainMenuItem(MainMenu mainMenu, string menuItemName)
		{
			MenuItem menuItem = null;

			if(mainMenu != null)
			{
				foreach(MenuItem currentChild in mainMenu.MenuItems)
				{
					if(currentChild.Text == menuItemName)
					{
						menuItem = currentChild;
						break;
					}
				}
			}

			return menuItem;
		}

		/// <summary>
		/// Gets the currently clicked Menu menu object.
		/// </summary>
		/// <param name="menu"></param>
		/// <param name="menuItemName"></param>
		/// <returns></returns>
		public MenuItem GetMenuItem(Menu menu, string menuItemName)
		{
			MenuItem menuItem = null;

			if(menu != null)
			{
				foreach(MenuItem currentChild in menu.MenuItems)
				{
					if(currentChild.Text == menuItemName)
					{
						menuItem = currentChild;
						break;
					}
				}
			}

			return menuItem;
		}

		/// <summary>
		/// Function to find the Tool Bar in the Form Controls
		/// </summary>
		/// <param name="form"></param>
		/// <param name="toolBarName"></param>
		/// <returns></returns>
		public ToolBar FindToolBar(Form form, string toolBarName)
		{
			ToolBar toolBar = null;

			if(form != null)
			{
				foreach(Control ctrl in form.Controls)
				{
					if(ctrl.Name.ToString() == "panelToolBar")
					{
						foreach(Control ctrl2 in ctrl.Controls)
						{
							if(ctrl2.Name.ToString() == toolBarName)
							{
								toolBar = (ToolBar)ctrl2;
								// This break leaves only the inner loop; the check below then
								// stops the outer loop.
								break;
							}
						}
					}

					if(toolBar != null)
					{	
						break;
					}
				}
			}

			return toolBar;
		}

		/// <summary>
		/// Function to find the ParentToolBarPanel in the Form Controls
		/// </summary>
		/// <param name="form"></param>
		/// <returns></returns>
		public Panel FindParentToolBarPanel(Form form)
		{
			Panel panel = null;

			if(form != null)
			{
				foreach(Control ctrl in form.Controls)
				{
					if(ctrl.Name.ToString() == "panelToolBar")
					{
						panel = (Panel)ctrl;
						break;
					}
				}
			}

			return panel;
		}

		/// <summary>
		/// Sets the Mdi Parent for the Form
		/// </summary>
		/// <param name="mdiparent"></param>
		public void SetMdiParent(Form mdiparent)
		{
			// The tool bar panel is looked up again on the new form, but parentMenu keeps the menu
			// of the form given to the constructor.
			mdiParent = mdiparent;
			parentToolBarPanel = FindParentToolBarPanel(mdiParent);

			if(openChartsManager != null && openChartsManager.openedCharts != null)
			{
				// Empty slots are skipped, so charts after a cleared slot also get the new
				// parent.
				for(int i = 0;i<openChartsManager.openedCharts.Length;i++)
				{
					if(openChartsManager.openedCharts[i] != null)
					{
						((Form)openChartsManager.openedCharts[i]).MdiParent = mdiparent;
					}
					else
					{
						if(i != 0)
						{
							continue;
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets the specific index of a control in the MDI Parent
		/// </summary>
		/// <param name="controlName"></param>
		/// <returns></returns>
		public int GetControlIndex(string controlName)
		{
			int index = 0;

			if(mdiParent != null)
			{
				for(int i=0;i<mdiParent.Controls.Count;i++)
				{
					Control ctrl = mdiParent.Controls[i];
			
					if(ctrl.Name == controlName)
					{
						index = i;
						break;
					}
				}
			}

			return index;
		}

		/// <summary>
		/// Gets the currently clicked menu object.
		/// </summary>
		/// <param name="menuItemName"></param>
		/// <returns></returns>
		public MenuItem GetMenuItem(string menuItemName)
		{
			Menu menu = parentMenu;
			MenuItem menuItem = null;

			if(mdiParent != null)
			{
				if(menu != null)
				{
					for(int i = 0;i<menu.MenuItems.Count;i++)
					{
						MenuItem currentChild = menu.MenuItems[i];
				
						if(currentChild.Name == menuItemName)
						{
							menuItem = currentChild;
							break;
						}

						if(currentChild.MenuItems.Count > 0)
						{
							for(int x = 0; x < currentChild.MenuItems.Count; x++)
							{
								MenuItem childsChild = currentChild.MenuItems[x];
								
								if(childsChild.Name == menuItemName)
								{
									menuItem = childsChild;
									break;
								}
							}
						}
					}

				}
			}

			return menuItem;
		}

		/// <summary>
		/// Selects the current chart in the tab page
		/// </summary>
		/// <param name="index"></param>
		public void SetCurrentMdiChild(int index)
		{
			if(openChartsManager != null)
			{
                if(openChartsManager.currentChart != openChartsManager.openedCharts[index])
				{
					openChartsManager.SwitchToChart(index);
				}
			}
		}

		/// <summary>
		/// Closes the currently active chart in the tab page
		/// </summary>
		/// <param name="index"></param>
		public void CloseCurrentMdiChild(int index)
		{
			if(openChartsManager != null)
			{
				if(openChartsManager.openedCharts[index] != null)
				{
					if(openChartsManager.currentChart != openChartsManager.openedCharts[index])
					{
						openChartsManager.SetCurrentChart(index);
					}

					if(openChartsManager.isClosingCurrentChart == false)
					{
						openChartsManager.CloseChart();
					}

					if(openChartsManager.currentChart == null)
					{
						// With no chart left the status bar comes from the designs panel, whose
						// info and tree views must exist here.
						availableDesignsPanelView.currentInfoPanelView.SetStatusBar();
						availableDesignsPanelView.currentTreeViewView.SetStatusBar();
					}
					else
					{
						if(openChartsManager.currentChart.currentGrid != null)
						{
							openChartsManager.currentChart.currentGrid.SetStatusBar();
						}
									
						if(openChartsManager.currentChart.currentInfoPanelView != null)
						{
							openChartsManager.currentChart.currentInfoPanelView.SetStatusBar();
						}
					}
				}
				else
				{
					openChartsManager.SetNextChart(index);
				}
			}
		}

		/// <summary>
		/// Closes the currently active chart in the tab page
		/// </summary>
		/// <param name="index"></param>
		/// <param name="previousIndex"></param>
		public void CloseCurrentMdiChild(int index, int previousIndex)
		{
			// The switch to previousIndex happens after the close, even when index had no chart.
			CloseCurrentMdiChild(index);

			if(openChartsManager != null)
			{
				openChartsManager.SwitchToChart(previousIndex);
			}
		}

		/// <summary>
		/// Clears a specific chart from the OpenCharts Array list
		/// </summary>
		/// <param name="index"></param>
		public void ClearOpenedChartsItem(int index)
		{
			if(openChartsManager != null)
			{
                if (openChartsManager.openedCharts != null)
				{
					if(openChartsManager.openedCharts.Length > index)
					{
                        openChartsManager.openedCharts[index] = null;
					}
				}
			}
		}

        /// <summary>
        /// Enable Edit Buttons
        /// </summary>
		public void EnableEditButtons()
		{
			if(openChartsManager != null)
			{
				if(openChartsManager.currentChart != null)
				{
					if(openChartsManager.currentChart.currentInfoPanelView != null)
					{
						openChartsManager.currentChart.currentInfoPanelView.enableEditButtons();
					}
				}
			}

            if (availableDesignsPanelView != null)
            {
                if (availableDesignsPanelView.currentInfoPanelView != null)
                {
                    availableDesignsPanelView.currentInfoPanelView.enableEditButtons();
                }
            }
			
			if(availableAssociationsPanel != null)
			{
				availableAssociationsPanel.EnableEditButtons();
			}
		}
        #endregion

		#region MenuItems
		/// <summary>
		/// Refreshes every menu group in turn; each group computes its own state independently.
		/// </summary>
		public void EnableMenuItems()
		{
			EnableMenuItems_File();
			EnableMenuItems_Edit();
			EnableMenuItems_View();
			EnableMenuItems_Tools();
			EnableMenuItems_Window();
			EnableMenuItems_Help();
		}

		public void EnableMenuItems_File()
		{
			// Defaults assume a chart is open. When openChartsManager is null they stay on,
			// because the chart checks below are skipped.
			bool menuItemFileClose = true;
			bool menuItemFileSave = true;
			bool menuItemFileSaveAll = true;
			bool menuItemFileSaveAs = true;
			bool menuItemFilePrintPreview = true;
			bool menuItemFilePrint = true;
			bool menuItemFileInformation = true;
			bool menuItemFileImport = false;
			bool menuItemFileExport = false;

			// Import needs the Pro mode; Export also needs the design tree to have a node
			// collection.
			if(currentModeNumber == Convert.ToInt32(IChartView.Mode.Pro))
			{
				menuItemFileImport = true;

				if(availableDesignsPanelView != null)
				{
                    if (availableDesignsPanelView.currentTreeViewView != null)
					{
						if(availableDesignsPanelView.currentTreeViewView.Nodes != null)
						{
							menuItemFileExport = true;
						}
					}
				}
			}

			if(openChartsManager != null)
			{
				if(openChartsManager.currentChart == null)
				{
					menuItemFileClose = false;
					menuItemFileSave = false;
					menuItemFileSaveAll = false;
					menuItemFileSaveAs = false;
					menuItemFilePrintPreview = false;
					menuItemFilePrint = false;
					menuItemFileInformation = false;
				}
				else
				{
					// Save is on when the chart or any of its form, grid or links view is dirty,
					// checked in that order; for a clean chart with no form and a dirty grid, Save
					// ends true.
					menuItemFileSave = openChartsManager.currentChart.IsDirty;
					if(!menuItemFileSave)
					{
						if(openChartsManager.currentChart.currentForm != null)
							menuItemFileSave = openChartsManager.currentChart.currentForm.IsDirty;
					}
					if(!menuItemFileSave)
					{
						if(openChartsManager.currentChart.currentGrid != null)
							menuItemFileSave = openChartsManager.currentChart.currentGrid.IsDirty;
					}
					if(!menuItemFileSave)
					{
						if(openChartsManager.currentChart.currentLinksView != null)
							menuItemFileSave = openChartsManager.currentChart.currentLinksView.IsDirty;
					}
				}
			}

			if(fileMenuUtility != null)
			{
				fileMenuUtility.EnableMenuItems(menuItemFileClose, menuItemFileSave, menuItemFileSaveAll, menuItemFileSaveAs, menuItemFilePrintPreview, menuItemFilePrint, menuItemFileInformation, menuItemFileImport, menuItemFileExport);
			}
		}

		/// <summary>
		/// Same rules as the overload without arguments, but starting from values the caller
		/// supplies. The tree view is read here without null checks, so in Pro mode the
		/// designs panel and its tree must exist.
		/// </summary>
		public void EnableMenuItems_File(bool blnEnableFileClose, bool blnEnableFileSave, bool blnEnableFileSaveAll, bool blnEnableFileSaveAs, bool blnEnableFilePrintPreview, bool blnEnableFilePrint, bool blnEnableFileInformation, bool blnEnableFileImport, bool blnEnableFileExport)
		{
			if(currentModeNumber == Convert.ToInt32(IChartView.Mode.Pro))
			{
				blnEnableFileImport = true;

                if (availableDesignsPanelView.currentTreeViewView.Nodes != null)
				{
					blnEnableFileExport = true;
				}
			}

			// A caller's Save value is always replaced by the dirty check while a chart is open,
			// and every chart item is turned off when none is.
			if(openChartsManager != null)
			{
				if(openChartsManager.currentChart == null)
				{
					blnEnableFileClose = false;
					blnEnableFileSave = false;
					blnEnableFileSaveAll = false;
					blnEnableFileSaveAs = false;
					blnEnableFilePrintPreview = false;
					blnEnableFilePrint = false;
					blnEnableFileInformation = false;
				}
				else
				{
					blnEnableFileSave = openChartsManager.currentChart.IsDirty;
					if(!blnEnableFileSave)
					{
						if(openChartsManager.currentChart.currentForm != null)
							blnEnableFileSave = openChartsManager.currentChart.currentForm.IsDirty;
					}
					if(!blnEnableFileSave)
					{
						if(openChartsManager.currentChart.currentGrid != null)
							blnEnableFileSave = openChartsManager.currentChart.currentGrid.IsDirty;
					}
					if(!blnEnableFileSave)
					{
						if(openChartsManager.currentChart.currentLinksView != null)
							blnEnableFileSave = openChartsManager.currentChart.currentLinksView.IsDirty;
					}
				}
			}

			if(fileMenuUtility != null)
			{
				fileMenuUtility.EnableMenuItems(blnEnableFileClose, blnEnableFileSave, blnEnableFileSaveAll, blnEnableFileSaveAs, blnEnableFilePrintPreview, blnEnableFilePrint, blnEnableFileInformation, blnEnableFileImport, blnEnableFileExport);
			}
		}

		public void EnableMenuItems_Edit()
		{
			// Clear and Move Threads start off; with no current chart every item is turned off.
			// When openChartsManager is null the defaults pass through unchanged.
			bool menuItemEditSeparator1 = true;
			bool menuItemEditCut = true;
			bool menuItemEditCopy = true;
			bool menuItemEditPaste = true;
			bool menuItemEditPasteSpecial = true;
			bool menuItemEditSeparator2 = true;
			bool menuItemEditClear = false;
			bool menuItemEditSelectAll = true;
			bool menuItemEditSeparator3 = true;
			bool menuItemEditFind = true;
			bool menuItemEditReplace = true;
			bool menuItemEditGoTo = true;
			bool menuItemEditReorderColorStops = true;
			bool menuItemEditMoveThreads = false;

			if(openChartsManager != null)
			{
				if(openChartsManager.currentChart == null)
				{
					menuItemEditSeparator1 = false;
					menuItemEditCut = false;
					menuItemEditCopy = false;
					menuItemEditPaste = false;
					menuItemEditPasteSpecial = false;
					menuItemEditSeparator2 = false;
					menuItemEditClear = false;
					menuItemEditSelectAll = false;
					menuItemEditSeparator3 = false;
					menuItemEditFind = false;
					menuItemEditReplace = false;
					menuItemEditGoTo = false;
					menuItemEditReorderColorStops = false;
					menuItemEditMoveThreads = false;
				}
				else
				{
					// Reordering color stops does not apply to an embroidery design chart.
					if(openChartsManager.currentChart.CurrentChartType == IChartView.ChartTypes.EmbroideryDesignChart)
					{     
						menuItemEditReorderColorStops = false;
					}
				}
			}

			if(editMenuUtility != null)
			{
				// Undo and Redo keep the state the undo/redo handler gave them; this Edit menu has no
				// reorder color stops or move threads items.
				editMenuUtility.EnableMenuItems(editMenuUtility.menuItemEditUndo.Enabled, editMenuUtility.menuItemEditRedo.Enabled,
					menuItemEditSeparator1, menuItemEditCut, menuItemEditCopy, menuItemEditPaste,
                    menuItemEditPasteSpecial, menuItemEditSeparator2, menuItemEditClear, menuItemEditSelectAll, menuItemEditSeparator3,
					menuItemEditFind, menuItemEditReplace, menuItemEditGoTo);
			}
		}

		public void EnableMenuItems_View()
		{
			// The View items are enabled in every case.
			bool menuItemViewInformationPanel = true;
			bool menuItemViewSliderControl = true;
			bool menuItemViewTreeViewPanel = true;

			if(viewMenuUtility != null)
			{
				viewMenuUtility.EnableMenuItems(menuItemViewInformationPanel, menuItemViewSliderControl, menuItemViewTreeViewPanel);
			}
		}

		public void EnableMenuItems_Tools()
		{
			// In this overload Convert is always off, and the system-table items depend only on
			// Pro mode.
			bool menuItemToolsConvert = false;
			bool menuItemToolsAddCategory = true;
			bool menuitemToolsEditCategory = true;
			bool menuitemToolsDeleteCategory = true;
			bool menuItemToolsAddEmbroideryDesign = true;
			bool menuItemToolsEditEmbroideryDesign = true;
			bool menuItemToolsDeleteEmbroideryDesign = true;
			bool menuitemToolsViewCategoryItemDesigns = true;
			bool menuitemToolsViewKeywordDesigns = true;
			bool menuItemToolsDeleteRow = true;
			bool menuItemToolsReorderColorStops = true;
			bool menuItemToolsMoveThreads = true;
			bool menuItemToolsCustomizeColumns = true;
			bool menuItemToolsHideColumn = true;
			bool menuItemToolsSort = true;

			bool menuItemToolsSystemTablesCategoryItems = false;
			bool menuItemToolsSystemTablesKeywords = false;
			bool menuItemToolsSystemTablesRatings = false;
			bool menuItemToolsSystemTablesColumns = false;

			if(currentModeNumber == Convert.ToInt32(IChartView.Mode.Pro))
			{
				menuItemToolsSystemTablesCategoryItems = true;
				menuItemToolsSystemTablesRatings = true;
				menuItemToolsSystemTablesKeywords = true;
				menuItemToolsSystemTablesColumns = true;
			}

			if(openChartsManager != null)
			{
				if(openChartsManager.currentChart == null)
				{
					menuItemToolsDeleteRow = false;
					menuItemToolsReorderColorStops = false;
					menuItemToolsMoveThreads = false;
					menuItemToolsCustomizeColumns = false;
					menuItemToolsHideColumn = false;
					menuItemToolsSort = false;
				}
				else
				{
					// Grid row and column tools are disabled for a chart without a grid: the design
					// form, the designs list and the designs by category or keyword.
					if(openChartsManager.currentChart.currentGrid == null)
					{
						menuItemToolsDeleteRow = false;
						menuItemToolsReorderColorStops = false;
						menuItemToolsMoveThreads = false;
						menuItemToolsCustomizeColumns = false;
						menuItemToolsHideColumn = false;
						menuItemToolsSort = false;
					}
				}
			}

			// The tree selection decides between design and category actions. With no selected
			// node, or a node without a row, all four edit and delete items keep their default of
			// on.
			if(availableDesignsPanelView != null)
			{
				if(availableDesignsPanelView.currentTreeViewView != null)
				{
					if(availableDesignsPanelView.currentTreeViewView.CurrentTreeNode != null)
					{
						DataRow drTag = (DataRow)availableDesignsPanelView.currentTreeViewView.CurrentTreeNode.Tag;
					
						if(drTag != null)
						{
							if(drTag.Table != null)
							{
								// Any table other than DESIGN is treated as a category row.
								if(drTag.Table.TableName.ToUpper() == "DESIGN")
								{
									menuitemToolsEditCategory = false;
									menuitemToolsDeleteCategory = false;
									menuItemToolsEditEmbroideryDesign = true;
									menuItemToolsDeleteEmbroideryDesign = true;
								}
								else
								{
									menuitemToolsEditCategory = true;
									menuitemToolsDeleteCategory = true;
									menuItemToolsEditEmbroideryDesign = false;
									menuItemToolsDeleteEmbroideryDesign = false;
									menuitemToolsViewCategoryItemDesigns = true;
									menuitemToolsViewKeywordDesigns = true;
								}
							}
						}
					}
				}
			}

			if(toolsMenuUtility != null)
			{
				toolsMenuUtility.EnableMenuItems(menuItemToolsConvert, menuItemToolsAddCategory, menuitemToolsEditCategory, menuitemToolsDeleteCategory, menuItemToolsAddEmbroideryDesign, menuItemToolsEditEmbroideryDesign, menuItemToolsDeleteEmbroideryDesign, menuitemToolsViewCategoryItemDesigns, menuitemToolsViewKeywordDesigns, menuItemToolsDeleteRow, menuItemToolsReorderColorStops, menuItemToolsMoveThreads, menuItemToolsCustomizeColumns, menuItemToolsHideColumn, menuItemToolsSort, menuItemToolsSystemTablesCategoryItems, menuItemToolsSystemTablesKeywords, menuItemToolsSystemTablesRatings, menuItemToolsSystemTablesColumns);
			}
		}

		public void EnableMenuItems_Tools(bool enableToolsConvert, bool enableToolsAddCategory, bool enableToolsEditCategory, bool enableToolsDeleteCategory, bool enableToolsAddEmbroideryDesign, bool enableToolsEditEmbroideryDesign, bool enableToolsDeleteEmbroideryDesign, bool enableToolsViewCategoryItemDesigns, bool enableToolsViewKeywordDesigns, bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveThreads, bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort)
		{
			// Convert is set only while a manager exists: on in Pro mode, off otherwise. Without a
			// manager the caller's value is kept.
			if(openChartsManager != null)
			{
				if(currentModeNumber == Convert.ToInt32(IChartView.Mode.Pro))
				{
					enableToolsConvert = true;
				}
				else
				{
					enableToolsConvert = false;
				}

				if(openChartsManager.currentChart == null)
				{	
					enableToolsDeleteRow = false;
					enableToolsReorderColorStops = false;
					enableToolsMoveThreads = false;
					enableToolsCustomizeColumns = false;
					enableToolsHideColumn = false;
					enableToolsSort = false;
				}
				else
				{
					// Here grid tools are switched off by chart type, not by whether the chart has
					// a grid as in the overload without arguments.
					if(openChartsManager.currentChart.CurrentChartType == IChartView.ChartTypes.EmbroideryDesignChart || openChartsManager.currentChart.CurrentChartType == IChartView.ChartTypes.DesignsChart)
					{
						enableToolsDeleteRow = false;
						enableToolsReorderColorStops = false;
						enableToolsMoveThreads = false;
						enableToolsCustomizeColumns = false;
						enableToolsHideColumn = false;
						enableToolsSort = false;
					}
				}
			}

			// The tree selection is applied only when the options panel was the source of the
			// click; currentModule must not be null here.
			if(currentModule.IsPanelOptionsClick())
			{
				if(availableDesignsPanelView != null)
				{
					if(availableDesignsPanelView.currentTreeViewView != null)
					{
						if(availableDesignsPanelView.currentTreeViewView.CurrentTreeNode != null)
						{
							DataRow drTag = (DataRow)availableDesignsPanelView.currentTreeViewView.CurrentTreeNode.Tag;
							
							if(drTag != null)
							{
								if(drTag.Table != null)
								{
									if(drTag.Table.TableName.ToUpper() == "DESIGN")
									{
										enableToolsEditEmbroideryDesign = true;
										enableToolsDeleteEmbroideryDesign = true;
										enableToolsEditCategory = false;
										enableToolsDeleteCategory = false;
									}
									else
									{
										enableToolsEditEmbroideryDesign = false;
										enableToolsDeleteEmbroideryDesign = false;
										enableToolsEditCategory = true;
										enableToolsDeleteCategory = true;
										enableToolsViewCategoryItemDesigns = true;
										enableToolsViewKeywordDesigns = true;
									}
								}
							}
						}
					}
				}
			}

			if(toolsMenuUtility != null)
			{
				// This overload passes fifteen flags, so the system-table items keep whatever
				// state the Tools helper already has.
				toolsMenuUtility.EnableMenuItems(enableToolsConvert, enableToolsAddCategory, enableToolsEditCategory, enableToolsDeleteCategory, enableToolsAddEmbroideryDesign, enableToolsEditEmbroideryDesign, enableToolsDeleteEmbroideryDesign, enableToolsViewCategoryItemDesigns, enableToolsViewKeywordDesigns, enableToolsDeleteRow, enableToolsReorderColorStops, enableToolsMoveThreads, enableToolsCustomizeColumns, enableToolsHideColumn, enableToolsSort);
			}
		}

		/// <summary>
		/// This 19-flag overload also turns on the system-table items in Pro mode. It never
		/// turns them off, so values the caller passes in otherwise stay as they are.
		/// </summary>
		public void EnableMenuItems_Tools(bool enableToolsConvert, bool enableToolsAddCategory, bool enableToolsEditCategory, bool enableToolsDeleteCategory, bool enableToolsAddEmbroideryDesign, bool enableToolsEditEmbroideryDesign, bool enableToolsDeleteEmbroideryDesign, bool blnEnableToolsViewCategoryItemDesigns, bool blnEnableToolsViewKeywordDesigns, bool blnEnableToolsDeleteRow, bool blnEnableToolsReorderColorStops, bool blnEnableToolsMoveThreads, bool blnEnableToolsCustomizeColumns, bool blnEnableToolsHideColumn, bool blnEnableToolsSort, bool blnEnableToolsSystemTablesCategoryItems, bool blnEnableToolsSystemTablesKeywords, bool blnEnableToolsSystemTablesRatings, bool blnEnableToolsSystemTablesColumns)
		{
			// Unlike the fifteen-flag overload, Convert passes through as given, and the tree
			// selection below is applied without the panel-click condition.
			if(openChartsManager != null)
			{
				if(openChartsManager.currentChart == null)
				{	
					blnEnableToolsDeleteRow = false;
					blnEnableToolsReorderColorStops = false;
					blnEnableToolsMoveThreads = false;
					blnEnableToolsCustomizeColumns = false;
					blnEnableToolsHideColumn = false;
					blnEnableToolsSort = false;
				}
				else
				{
					if(openChartsManager.currentChart.CurrentChartType == IChartView.ChartTypes.EmbroideryDesignChart || openChartsManager.currentChart.CurrentChartType == IChartView.ChartTypes.DesignsChart)
					{
						blnEnableToolsDeleteRow = false;
						blnEnableToolsReorderColorStops = false;
						blnEnableToolsMoveThreads = false;
						blnEnableToolsCustomizeColumns = false;
						blnEnableToolsHideColumn = false;
						blnEnableToolsSort = false;
					}
				}
			}

			if(currentModeNumber == Convert.ToInt32(IChartView.Mode.Pro))
			{
				blnEnableToolsSystemTablesCategoryItems = true;
				blnEnableToolsSystemTablesRatings = true;
				blnEnableToolsSystemTablesKeywords = true;
				blnEnableToolsSystemTablesColumns = true;
			}

			if(availableDesignsPanelView != null)
			{
				if(availableDesignsPanelView.currentTreeViewView != null)
				{
					if(availableDesignsPanelView.currentTreeViewView.CurrentTreeNode != null)
					{
						DataRow drTag = (DataRow)availableDesignsPanelView.currentTreeViewView.CurrentTreeNode.Tag;
						
						if(drTag != null)
						{
							if(drTag.Table != null)
							{
								if(drTag.Table.TableName.ToUpper() == "DESIGN")
								{
									enableToolsEditEmbroideryDesign = true;
									enableToolsDeleteEmbroideryDesign = true;
									enableToolsEditCategory = false;
									enableToolsDeleteCategory = false;
								}
								else
								{
									enableToolsEditEmbroideryDesign = false;
									enableToolsDeleteEmbroideryDesign = false;
									enableToolsEditCategory = true;
									enableToolsDeleteCategory = true;
									blnEnableToolsViewCategoryItemDesigns = true;
									blnEnableToolsViewKeywordDesigns = true;
								}
							}
						}
					}
				}
			}

			if(toolsMenuUtility != null)
			{
				toolsMenuUtility.EnableMenuItems(enableToolsConvert, enableToolsAddCategory, enableToolsEditCategory, enableToolsDeleteCategory, enableToolsAddEmbroideryDesign, enableToolsEditEmbroideryDesign, enableToolsDeleteEmbroideryDesign, blnEnableToolsViewCategoryItemDesigns, blnEnableToolsViewKeywordDesigns, blnEnableToolsDeleteRow, blnEnableToolsReorderColorStops, blnEnableToolsMoveThreads, blnEnableToolsCustomizeColumns, blnEnableToolsHideColumn, blnEnableToolsSort, blnEnableToolsSystemTablesCategoryItems, blnEnableToolsSystemTablesKeywords, blnEnableToolsSystemTablesRatings, blnEnableToolsSystemTablesColumns);
			}
		}

		/// <summary>
		/// Like the four-flag overload, this only raises flags in Pro mode and otherwise
		/// passes the caller's values through.
		/// </summary>
		public void EnableMenuItems_Tools(bool blnEnableToolsSystemTablesCategoryItems, bool blnEnableToolsSystemTablesKeywords, bool blnEnableToolsSystemTablesRatings)
		{
			if(currentModeNumber == Convert.ToInt32(IChartView.Mode.Pro))
			{
				blnEnableToolsSystemTablesCategoryItems = true;
				blnEnableToolsSystemTablesRatings = true;
				blnEnableToolsSystemTablesKeywords = true;
			}

			if(toolsMenuUtility != null)
			{
				toolsMenuUtility.EnableMenuItems(blnEnableToolsSystemTablesCategoryItems, blnEnableToolsSystemTablesKeywords, blnEnableToolsSystemTablesRatings);
			}
		}

		/// <summary>
		/// Four-flag variant that also covers the columns item: in Pro mode all four are forced on,
		/// otherwise the caller's values go to the Tools helper unchanged.
		/// </summary>
		public void EnableMenuItems_Tools(bool blnEnableToolsSystemTablesCategoryItems, bool blnEnableToolsSystemTablesKeywords, bool blnEnableToolsSystemTablesRatings, bool blnEnableToolsSystemTablesColumns)
		{
			if(currentModeNumber == Convert.ToInt32(IChartView.Mode.Pro))
			{
				blnEnableToolsSystemTablesCategoryItems = true;
				blnEnableToolsSystemTablesRatings = true;
				blnEnableToolsSystemTablesKeywords = true;
				blnEnableToolsSystemTablesColumns = true;
			}

			if(toolsMenuUtility != null)
			{
				toolsMenuUtility.EnableMenuItems(blnEnableToolsSystemTablesCategoryItems, blnEnableToolsSystemTablesKeywords, blnEnableToolsSystemTablesRatings, blnEnableToolsSystemTablesColumns);
			}
		}

		public void EnableMenuItems_Window()
		{
			// The Window items are enabled in every case.
			bool menuItemWindowNewSameSettings = true;
			bool menuItemWindowCaseCascade = true;
			bool menuItemWindowCaseTileVertical = true;
			bool menuItemWindowCaseTileHorizontal = true;
			bool menuItemWindowCaseArrangeIcons = true;

			if(windowMenuUtility != null)
			{
				windowMenuUtility.EnableMenuItems(menuItemWindowNewSameSettings, menuItemWindowCaseCascade, menuItemWindowCaseTileVertical, menuItemWindowCaseTileHorizontal, menuItemWindowCaseArrangeIcons);
			}
		}

		public void EnableMenuItems_Help()
		{
			// The Help items are enabled in every case.
			bool menuItemHelpHomepage = true;
			bool menuItemHelpForums = true;
			bool menuItemHelpHelp = true;
			bool menuItemHelpKnowledgeBase = true;
			bool menuItemHelpTutorials = true;
			bool menuItemHelpSupport = true;
			bool menuItemHelpOnlineSupport = true;
			bool menuItemHelpAbout = true;

			if(helpMenuUtility != null)
			{
				helpMenuUtility.EnableMenuItems(menuItemHelpHomepage, menuItemHelpForums, menuItemHelpHelp, menuItemHelpKnowledgeBase, menuItemHelpTutorials, menuItemHelpSupport, menuItemHelpOnlineSupport, menuItemHelpAbout);
			}
		}

		/// <summary>
		/// Delegates to the chart manager; false when there is none.
		/// </summary>
		public bool EnableOptionsPanelButtons()
		{
			bool blnDone = false;

			if(openChartsManager != null)
			{
				blnDone = openChartsManager.EnableOptionsPanelButtons();
			}

			return blnDone;
		}

		/// <summary>
		/// Delegates to the chart manager; false when there is none.
		/// </summary>
		public bool FindReplaceEligibleOpenCharts()
		{
			bool blnDone = false;

			if(openChartsManager != null)
			{
				blnDone = openChartsManager.findReplaceEligibleOpenCharts();
			}

			return blnDone;
		}
		#endregion

		#region Module Preferences 
		/// <summary>
		/// SetPreferences for the module
		/// </summary>
		public void SetPreferences()
		{
			if(currentModule != null)
			{
				if(currentModule.modulePreference != null)
				{
					if(currentModule.modulePreference.RememberOpenedChartsAndWindowPlacement == true)
					{
						if(openChartsManager != null)
						{
							if(openChartsManager.currentChart != null)
							{
								currentModule.modulePreference.NewChart_Window_Size = openChartsManager.currentChart.Size.ToString();
								currentModule.modulePreference.NewChart_Window_Location = openChartsManager.currentChart.Location.ToString();
								currentModule.modulePreference.NewChart_Window_WindowState = openChartsManager.currentChart.WindowState.ToString();
							}

							SetOpenedCharts();
						}
					}

					currentModule.modulePreference.Save();
				}
			}
		}

		/// <summary>
		/// Saves the OpenedCharts DataTable to keep the Charts Opened on startup
		/// </summary>
		private void SetOpenedCharts()
		{
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

			OpenedCharts openedChartsDAO = new OpenedCharts();
			DataTable openedChartsDataTable = openedChartsDAO.LoadByModule(currentModuleID);

			bool result = openedChartsDAO.Clear(currentModuleID);

			// Load() replaces the table read above, so the rows are added to the table as it
			// stands after the clear.
			openedChartsDataTable = openedChartsDAO.Load();

			// mdiParent must be set; each MDI child is examined, not only the charts tracked by
			// the manager.
			foreach(Form chartForm in mdiParent.MdiChildren)
			{
				#region Check if Charts to save
				if(chartForm.GetType().FullName != @"QuanoLix.easySuite.Views.ModuleSelecterView.ModuleSelecterForm")
				{
					// A form qualifies by its type's namespace prefix and is then cast to
					// IChartView, so every form in that namespace must implement it.
					if(chartForm.GetType().FullName.StartsWith(@"QuanoLix.easySuite.easyModules.easyEmbFile.Views.ChartView"))
					{
						IChartView openChart = (IChartView)chartForm;
						string defaultChartTitle = "";
						if(currentModule != null)
							if(currentModule.modulePreference != null)
						{
							// Default title is the preference title plus the chart number: a title
							// "Chart" and number 3 give "Chart 3".
							defaultChartTitle = (string)(currentModule.modulePreference.Title_DefaultChart + " " + openChart.currentChartNumber);
						}
						int noOfRows = openChart.getNumberOfRows();

						// An empty chart that still has its default title is not remembered; an
						// empty chart renamed to "Roses", or any chart with rows, is.
						if(noOfRows > 0 || openChart.currentChartTitle != defaultChartTitle)
						{
							int chartTypeID = 0;
							if(openChartsManager != null)
							{
								chartTypeID = openChartsManager.GetChartTypeID(openChart);
							}

							// The info panel's record id goes into the "file path" column that
							// LoadModuleStartOptions reads back as the chart to reopen;
							// currentInfoPanelView must exist.
							string idInDB = openChart.currentInfoPanelView.currentID.ToString();

							result = openedChartsDAO.Add(openedChartsDataTable, currentModuleID, chartTypeID, idInDB, openChart.Location.ToString(), openChart.Size.ToString(), openChart.WindowState.ToString(), currentSessionID);
						}
					}
				}
				#endregion
			}

			result = openedChartsDAO.Save();
			
			commonFormatFunctions = null;
			openedChartsDAO = null;
		}
		#endregion

		#region Auto Save
		/// <summary>
		/// Automatically Save All Open Charts
		/// </summary>
		public void AutoSave()
		{
			bool needToDoAutoSave = false;

			if(System.Convert.ToInt32(autoSaveMinutes) > 0)
			{
				TimeSpan currentTimeDifference = DateTime.Now.Subtract(this.timer_AutoSave);
				int currentDifferenceInMinutes = (int)currentTimeDifference.TotalMinutes;

				if(currentDifferenceInMinutes >= System.Convert.ToInt32(autoSaveMinutes))
				{
					needToDoAutoSave = true;
				}
			}
			
			if(needToDoAutoSave == true)
			{
				string currentProcessText = "Auto saving all open charts ... ";
				suiteStatusBar.UpdateCurrentProcessPanel(currentProcessText);

				// The flag is raised around the Save All click so the File helper can tell an
				// automatic save from a user one.
				fileMenuUtility.isAutoSaving = true;

				fileMenuUtility.menuItemFileSaveAll_Click(new Object(),new System.EventArgs());

				fileMenuUtility.isAutoSaving = false;

				// The clock restarts only after a save, so the next one comes a full interval
				// later.
				timer_AutoSave = DateTime.Now;

				suiteStatusBar.UpdateCurrentProcessPanel("");
			}
		}
        #endregion

        #region Included Brands Limit
        /// <summary>
        /// Returns true in every case.
        /// </summary>
        public bool CheckIncludedBrandsLimit()
        {
            bool isOk = true;

            return isOk;
        }
        #endregion

		#region Main Window Preference Functions
		/// <summary>
		/// Gets the size for the Available Threads Panel Width
		/// </summary>
		/// <returns></returns>
		private int getMainWindow_PanelSize_Width()
		{
			int intAvailableThreadsPanelWidth = 0;
			string WIDTH = "{Width=";

			if(currentModule != null)
				if(currentModule.systemPreference != null)
			{
				string mainWindow_PanelSize = currentModule.systemPreference.MainWindow_PanelSize;

				string[] panelDimensions = mainWindow_PanelSize.Split(charCommaDelimiter);

				if(panelDimensions.Length > 0)
				{
					if(panelDimensions[0].StartsWith(WIDTH))
					{
						string width = panelDimensions[0].Substring(WIDTH.Length);
						if(isNumber(width))
						{
							intAvailableThreadsPanelWidth = Convert.ToInt32(width);
						}
					}
				}
			}

			if(intAvailableThreadsPanelWidth == 0)
			{
				intAvailableThreadsPanelWidth = 25;
			}

			//Return the Width of the Available Threads Panel View
			return intAvailableThreadsPanelWidth;
		}

		/// <summary>
		/// Gets the size for the Available Threads Panel Height
		/// </summary>
		/// <returns></returns>
		private int getMainWindow_PanelSize_Height()
		{
			int intAvailableThreadsPanelHeight = 0;
			// The second part after the split still starts with a space, as in " Height=400}", so
			// that space is trimmed before the prefix check.
			string HEIGHT = "Height=";

			if(currentModule != null)
				if(currentModule.systemPreference != null)
			{
				string mainWindow_PanelSize = currentModule.systemPreference.MainWindow_PanelSize;

				string[] panelDimensions = mainWindow_PanelSize.Split(charCommaDelimiter);

				// The height needs at least two parts after the split; otherwise, as for a zero or
				// non-numeric value, 25 is used.
				if(panelDimensions.Length > 1)
				{
					if(panelDimensions[1].TrimStart().StartsWith(HEIGHT))
					{
						string height = panelDimensions[1].TrimStart().Substring(HEIGHT.Length).TrimEnd('}');
						if(isNumber(height))
						{
							intAvailableThreadsPanelHeight = Convert.ToInt32(height);
						}
					}
				}
			}

			if(intAvailableThreadsPanelHeight == 0)
			{
				intAvailableThreadsPanelHeight = 25;
			}

			//Return the Height of the Available Threads Panel View
			return intAvailableThreadsPanelHeight;
		}
		#endregion

		#region Undo and Redo functions
		/// <summary>
		/// Adds the specified Undo/Redo items to the Undo/Redo List.
		/// </summary>
		/// <param name="actionTypeNumber"></param>
		/// <param name="undoData"></param>
		/// <param name="redoData"></param>
		public void AddToUndoRedoList(int actionTypeNumber, string undoData, string redoData)
		{
			IUndoRedoHandler.ActionType actionType = (IUndoRedoHandler.ActionType) Enum.Parse(typeof(IUndoRedoHandler.ActionType), actionTypeNumber.ToString());			
			if(undoRedoHandler == null)
			{
				undoRedoHandler = new UndoRedoHandler(openChartsManager);
			}

			undoRedoHandler.AddToUndoList(actionType, undoData);
			undoRedoHandler.AddToRedoList(actionType, redoData);

			if(editMenuUtility != null)
			{
				// Undo and Redo are forced on, and every other Edit item is passed back with its
				// current Enabled state, so only those two change.
				editMenuUtility.EnableMenuItems(true, true, editMenuUtility.menuItemEditSeparator1.Enabled, editMenuUtility.menuItemEditCut.Enabled, editMenuUtility.menuItemEditCopy.Enabled, editMenuUtility.menuItemEditPaste.Enabled, editMenuUtility.menuItemEditPasteSpecial.Enabled, editMenuUtility.menuItemEditSeparator2.Enabled, editMenuUtility.menuItemEditClear.Enabled, editMenuUtility.menuItemEditSelectAll.Enabled, editMenuUtility.menuItemEditSeparator3.Enabled, editMenuUtility.menuItemEditFind.Enabled, editMenuUtility.menuItemEditReplace.Enabled, editMenuUtility.menuItemEditGoTo.Enabled);
			}
		}
		#endregion

		#region MRU
		/// <summary>
		/// Used to add a dynamic file history item using the menu 
		/// File->History. 
		/// </summary>
		/// <param name="mruFileName"></param>
        public void AddMRUMenuItem(string mruFileName, int mruChartTypeID)
        {
            string directory_UserData = "";
            if (currentModule != null)
                if (currentModule.systemConfig_System != null)
                {
                    directory_UserData = currentModule.systemConfig_System.Directory_UserData;
                }

            // The number must name a chart type or parse as a number, or Enum.Parse throws.
            switch ((IChartView.ChartTypes)Enum.Parse(typeof(IChartView.ChartTypes), mruChartTypeID.ToString()))
            {
                case IChartView.ChartTypes.EmbroideryDesignChart:
                    break;
                case IChartView.ChartTypes.CategoryItems:
                    if (currentModule != null)
                        if (currentModule.moduleConfig_Module != null)
                    {
                        mruFileName = directory_UserData + currentModule.moduleConfig_Module.File_UserCategoryItemsData;
                    }
                    break;
                case IChartView.ChartTypes.Ratings:
                    if (currentModule != null)
                        if (currentModule.moduleConfig_Module != null)
                    {
                        mruFileName = directory_UserData + currentModule.moduleConfig_Module.File_UserRatingsData;
                    }
                    break;
                case IChartView.ChartTypes.Keywords:
                    if (currentModule != null)
                        if (currentModule.moduleConfig_Module != null)
                    {
                        mruFileName = directory_UserData + currentModule.moduleConfig_Module.File_UserKeywordsData;
                    }
                    break;
                case IChartView.ChartTypes.DesignsChart:
                    break;
                case IChartView.ChartTypes.Columns:
                    break;
            }

            if (fileMenuUtility != null)
            {
                fileMenuUtility.AddMRUMenuItem(mruFileName, fileMenuUtility.GetMRUMenuName(mruFileName), mruChartTypeID);
            }    
        }
		#endregion

		#region Default Directory
		/// <summary>
		/// Get Default Open/Save Directory
		/// </summary>
		/// <returns></returns>
		public string GetDefaultDirectory()
		{
			string defaultDirectory = "";
			if(currentModule != null)
				if(currentModule.modulePreference != null)
			{
				defaultDirectory = currentModule.modulePreference.DefaultThreadChartsDirectory;
			}
			return defaultDirectory;
		}
		#endregion

		#region DragIDs
		/// <summary>
		/// Set Drag Info
		/// </summary>
		/// <param name="parentDragID"></param>
		/// <param name="dragID"></param>
		public void SetDragIDs(int parentDragID, int dragID)
		{
			if(openChartsManager != null)
			{
				if(openChartsManager.openedCharts != null)
				{
					foreach(IChartView currentChart in openChartsManager.openedCharts)
					{
						if(currentChart != null)
						{
							if(currentChart.currentGrid != null)
							{
								currentChart.currentGrid.currentDragID = dragID;
								currentChart.currentGrid.currentParentDragID = parentDragID;
							}
						}
					}
				}
			}
		}
		#endregion

		#region Message Box function
		/// <summary>
		///  Displays the message to the user.
		/// </summary>
		/// <param name="caption">Caption of the message</param>
		/// <param name="message">Message to be displayed to user</param>
		/// <param name="buttons">Message box button style</param>
		public DialogResult DisplayMessage(string caption, string message, MessageBoxButtons buttons)
		{
            CommonFormFunctions common = new CommonFormFunctions();
            DialogResult dialogResult = common.MsgBox(null, message, caption, buttons);
            common = null;
            return dialogResult;
		}
		#endregion
		
		#region Charts functions
		/// <summary>
		/// Updates Open Charts with the New Payload
		/// </summary>
		/// <returns></returns>
		public bool UpdateOpenCharts()
		{
			bool blnDone = false;

			if(openChartsManager != null)
			{
				foreach(IChartView currentChart in openChartsManager.openedCharts)
				{
					if(currentChart != null)
					{
						if(currentChart.CurrentChartType == IChartView.ChartTypes.EmbroideryDesignChart)
						{
							// The keyword list of each design form is rebuilt from the database so it
							// shows edits made elsewhere (its category list below); the form's ticks,
							// saved or not, are set again and it stays as changed as it was.
							CheckedListBox keywordsListBox = currentChart.currentForm.checkedListBoxEmbroideryDesignKeywords;
							// The ticked items are copied first because CheckedItems reflects the
							// list box, which ClearListBox empties.
							object[] checkedKeywords = new object[keywordsListBox.CheckedItems.Count];
							keywordsListBox.CheckedItems.CopyTo(checkedKeywords, 0);
							bool isDirty = currentChart.currentForm.IsDirty;

							currentChart.currentForm.keywordsDataTable = null;
							currentChart.currentForm.ClearListBox(currentChart.currentForm.checkedListBoxEmbroideryDesignKeywords);
							currentChart.currentForm.LoadKeywordListBox(currentChart.currentForm.checkedListBoxEmbroideryDesignKeywords);
							foreach(object checkedKeyword in checkedKeywords)
							{
								// Ticks are matched by text, so a keyword renamed elsewhere no
								// longer matches and is left unticked.
								int checkedKeywordIndex = keywordsListBox.Items.IndexOf(checkedKeyword.ToString());
								if(checkedKeywordIndex >= 0)
								{
									keywordsListBox.SetItemChecked(checkedKeywordIndex, true);
								}
							}
							// The earlier dirty state is written back to both the form and its
							// controller, so a reload alone never marks a design as changed.
							currentChart.currentForm.IsDirty = currentChart.currentForm.addEditFormController.IsDirty = isDirty;
							currentChart.currentForm.checkedListBoxEmbroideryDesignKeywords.Refresh();

							blnDone = true;
						}

						if(currentChart.CurrentChartType == IChartView.ChartTypes.DesignsChart)
						{
							if(currentChart.currentLinksView != null)
							{
								currentChart.currentLinksView.ApplyFilter(currentChart.currentLinksView.CurrentID);
							}
							blnDone = true;
						}
					}
				}
				// Runs once after the loop whenever a manager exists, even with no design chart
				// open.
				ReloadCategoryItemsInOpenCharts();
			}

			return blnDone;
		}

		/// <summary>
		/// Closes a deleted chart
		/// </summary>
		/// <param name="embroideryDesignID"></param>
		public bool CloseDeletedCharts(int embroideryDesignID)
		{
			bool isDone = false;

			if(openChartsManager != null)
			{
				foreach(IChartView currentChart in openChartsManager.openedCharts)
				{
					if(currentChart != null)
					{	
						if(currentChart.CurrentChartType == IChartView.ChartTypes.EmbroideryDesignChart)
						{
							if(currentChart.currentForm != null)
							{
								if(currentChart.currentForm.currentID == embroideryDesignID)
								{
									// Closed without the save prompt, which would store the deleted design's form.
									currentChart.isDeleting = true;
									currentChart.Close();
								}
							}
						}

						if(currentChart.CurrentChartType == IChartView.ChartTypes.DesignsChart || currentChart.CurrentChartType == IChartView.ChartTypes.CategoryItemDesignsChart
							|| currentChart.CurrentChartType == IChartView.ChartTypes.KeywordDesignsChart)
						{
							if(currentChart.currentLinksView != null)
							{
								// The cached table is dropped so ApplyFilter reloads from the
								// database rather than showing the deleted row; a category chart
								// keeps its unsaved adds and flags the deleted design's row instead.
								if(currentChart.CurrentChartType == IChartView.ChartTypes.CategoryItemDesignsChart && currentChart.currentLinksView.dataTable != null)
								{
									Designs designs = new Designs();
									// Selects the rows for this design by id; AcceptChanges then
									// marks each flagged row unchanged, so the flag is not treated
									// as a pending edit.
									foreach(DataRow dataRow in currentChart.currentLinksView.dataTable.Select(designs.FIELD_DESIGNID + " = " + embroideryDesignID))
									{
										dataRow[designs.FIELD_DESIGNISDELETED] = true;
										dataRow.AcceptChanges();
									}
								}
								else
								{
									currentChart.currentLinksView.dataTable = null;
								}
								// Category and keyword views filter by their parent id, not by the
								// design id.
								currentChart.currentLinksView.ApplyFilter(currentChart.currentLinksView.CurrentParentID);
							}
						}
					}
				}	
			}

			return isDone;
		}
		#endregion
		
		#region AvailablePanelView Function
		/// <summary>
		/// Function to AddToAvailablePanel
		/// </summary>
		/// <param name="chartTypeID"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public bool AddToAvailablePanel(int chartTypeID, int id)
		{
			bool isDone = false;
			DataRow currentDataRow = null;
			string currentTableName = "";
			int[] parentIDs = new int[0];

			TreeNode currentTreeNode = null;
			if(availableDesignsPanelView != null && availableDesignsPanelView.currentTreeViewView != null)
			{
				if(availableDesignsPanelView.currentTreeViewView.treeViewController != null)
				{
					currentTreeNode = availableDesignsPanelView.currentTreeViewView.treeViewController.FindTreeNode(availableDesignsPanelView.currentTreeViewView.Nodes,id);
				}
			}
			
			if(currentTreeNode == null)
			{
				switch(chartTypeID)
				{
					case (int)IChartView.ChartTypes.EmbroideryDesignChart:
						Designs designsDAO = new Designs();
						currentDataRow = designsDAO.Find(id);
						currentTableName = designsDAO.TABLE_NAME;
						
						parentIDs = getCategoryItems(id);

						designsDAO = null;

						break;
					case (int)IChartView.ChartTypes.CategoryItems:
						CategoryItems categoryItemsDAO = new CategoryItems();
						currentDataRow = categoryItemsDAO.Find(id);
						currentTableName = categoryItemsDAO.TABLE_NAME;
						
						parentIDs = new int[1];
						// For a category item, Find must return a row; a null row throws here,
						// before the null check below.
						parentIDs[0] = Convert.ToInt32(currentDataRow[categoryItemsDAO.FIELD_CATEGORYITEMPARENTID].ToString());

						categoryItemsDAO = null;

						break;
				}

				if(currentDataRow != null)
				{
					// The DataRow overload looks the node up again by table name and id and works
					// out the parents itself.
					isDone = AddToAvailablePanel(currentDataRow, chartTypeID, id);
				}
			}
			else
			{
				isDone = UpdateAvailablePanel(chartTypeID, id);
			}

			return isDone;
		}

		/// <summary>
		/// Function to AddToAvailablePanel
		/// </summary>
		/// <param name="dataRow"></param>
		/// <param name="chartTypeID"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public bool AddToAvailablePanel(DataRow dataRow, int chartTypeID, int id)
		{
			bool isDone = false;
			string currentTableName = "";
			int[] parentIDs = new int[0];

			TreeNode currentTreeNode = null;
			if(availableDesignsPanelView != null && availableDesignsPanelView.currentTreeViewView != null)
			{
				if(availableDesignsPanelView.currentTreeViewView.treeViewController != null)
				{
					if(dataRow != null)
						if(dataRow.Table != null)
					{
						currentTreeNode = availableDesignsPanelView.currentTreeViewView.treeViewController.FindTreeNode(availableDesignsPanelView.currentTreeViewView.Nodes,dataRow.Table.TableName, id);
					}
				}
			}
			
			if(currentTreeNode == null)
			{
				switch(chartTypeID)
				{
					case (int)IChartView.ChartTypes.EmbroideryDesignChart:
						Designs designsDAO = new Designs();
						currentTableName = designsDAO.TABLE_NAME;
						
						// A design linked to categories 3 and 7 gets two nodes; a design with no
						// links gets none, and the result stays false.
						parentIDs = getCategoryItems(id);

						designsDAO = null;

						break;
					case (int)IChartView.ChartTypes.CategoryItems:
						CategoryItems categoryItemsDAO = new CategoryItems();
						currentTableName = categoryItemsDAO.TABLE_NAME;
						
						if (dataRow != null)
						{
							parentIDs = new int[1];
							parentIDs[0] = Convert.ToInt32(dataRow[categoryItemsDAO.FIELD_CATEGORYITEMPARENTID].ToString());
						}

						categoryItemsDAO = null;

						break;
				}

				if (dataRow != null)
				{
					foreach(int currentParentID in parentIDs)
					{
						TreeNode currentTreeNodeParent = null;
					
						if(availableDesignsPanelView != null && availableDesignsPanelView.currentTreeViewView != null)
						{
							currentTreeNodeParent = availableDesignsPanelView.currentTreeViewView.AddTreeNode(dataRow, currentParentID);
						}

						if(currentTreeNodeParent != null)
						{
							if(chartTypeID == (int)IChartView.ChartTypes.CategoryItems)
							{
								// A new category item's parent is expanded so the added item can
								// be seen.
								currentTreeNodeParent.Expand();
							}

							isDone = true;
						}
					}
				}
			}
			else
			{
				isDone = UpdateAvailablePanel(chartTypeID, id);
			}

			return isDone;
		}

		/// <summary>
		/// Function to UpdateAvailablePanel
		/// </summary>
		/// <returns></returns>
		public bool UpdateAvailablePanel()
		{
			bool isDone = false;

            if (availableDesignsPanelView != null && availableDesignsPanelView.currentTreeViewView != null)
            {
                availableDesignsPanelView.currentTreeViewView.Reload();
            }

			isDone = true;

			return isDone;
		}

		/// <summary>
		/// Function to UpdateAvailablePanel
		/// </summary>
		/// <param name="chartTypeID"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public bool UpdateAvailablePanel(int chartTypeID, int id)
		{
			bool isDone = false;

			DataRow currentDataRow = null;
		
			TreeNode currentTreeNode = null;
			if(availableDesignsPanelView != null && availableDesignsPanelView.currentTreeViewView != null)
			{
				if(availableDesignsPanelView.currentTreeViewView.treeViewController != null)
				{
					currentTreeNode = availableDesignsPanelView.currentTreeViewView.treeViewController.FindTreeNode(availableDesignsPanelView.currentTreeViewView.Nodes,id);
				}
			}

			if(currentTreeNode != null)
			{
				switch(chartTypeID)
				{
					case (int)IChartView.ChartTypes.EmbroideryDesignChart:
						Designs designsDAO = new Designs();
						currentDataRow = designsDAO.Find(id);
						designsDAO = null;
						break;
					case (int)IChartView.ChartTypes.CategoryItems:
						CategoryItems categoryItemsDAO = new CategoryItems();
						currentDataRow = categoryItemsDAO.Find(id);
						categoryItemsDAO = null;
						break;
				}

				if(currentDataRow != null)
				{
					isDone = UpdateAvailablePanel(currentDataRow, chartTypeID, id);
				}
			}

			return isDone;
		}

		/// <summary>
		/// Function to UpdateAvailablePanel
		/// </summary>
		/// <param name="chartTypeID"></param>
		/// <param name="tableName"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public bool UpdateAvailablePanel(int chartTypeID, string tableName, int id)
		{
			bool isDone = false;

			DataRow currentDataRow = null;
		
			TreeNode currentTreeNode = availableDesignsPanelView.currentTreeViewView.treeViewController.FindTreeNode(availableDesignsPanelView.currentTreeViewView.Nodes,tableName, id);

			if(currentTreeNode != null)
			{
				switch(chartTypeID)
				{
					case (int)IChartView.ChartTypes.EmbroideryDesignChart:
						Designs designsDAO = new Designs();
						currentDataRow = designsDAO.Find(id);
						designsDAO = null;
						break;
					case (int)IChartView.ChartTypes.CategoryItems:
						CategoryItems categoryItemsDAO = new CategoryItems();
						currentDataRow = categoryItemsDAO.Find(id);
						categoryItemsDAO = null;
						break;
				}

				if(currentDataRow != null)
				{
					isDone = UpdateAvailablePanel(currentDataRow, chartTypeID, id);
				}
			}

			return isDone;
		}

		/// <summary>
		/// Function to UpdateAvailablePanel
		/// </summary>
		/// <param name="dataRow"></param>
		/// <param name="chartTypeID"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public bool UpdateAvailablePanel(DataRow dataRow, int chartTypeID, int id)
		{
			bool isDone = false;
			TreeNode currentTreeNode = null;
			
			if(availableDesignsPanelView != null && availableDesignsPanelView.currentTreeViewView != null)
			{
				if(availableDesignsPanelView.currentTreeViewView.treeViewController != null)
				{
					currentTreeNode = availableDesignsPanelView.currentTreeViewView.treeViewController.FindTreeNode(availableDesignsPanelView.currentTreeViewView.Nodes,dataRow.Table.TableName, id);
				}
			}

			if(currentTreeNode != null)
			{
				switch(chartTypeID)
				{
					case (int)IChartView.ChartTypes.EmbroideryDesignChart:
						if(dataRow != null)
						{
							Designs designsDAO = new Designs();
							ModuleItemCategoryItems moduleItemCategoryItemsDAO = new ModuleItemCategoryItems();
							// Each category link of the design is handled separately, so the
							// design's node under each category is kept in step with that link.
							DataTable designTable = moduleItemCategoryItemsDAO.LoadByModuleItem(currentModuleID, id);
							foreach(DataRow currentDataRow in designTable.Rows)
							{
								int currentParentId = Convert.ToInt32(currentDataRow[moduleItemCategoryItemsDAO.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString());
								string currentDesignName = dataRow[designsDAO.FIELD_DESIGNNAME].ToString();
								string currentDesignFileName = dataRow[designsDAO.FIELD_DESIGNFILELOCATION].ToString();
								string currentDesignEmbeddedImage = dataRow[designsDAO.FIELD_DESIGNEMBEDDEDIMAGE].ToString();
								string currentDesignDescription = dataRow[designsDAO.FIELD_DESIGNDESCRIPTION].ToString();

								bool mapping_IsDeleted = Convert.ToBoolean(currentDataRow[moduleItemCategoryItemsDAO.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString());
								if(mapping_IsDeleted == true)
								{
									// FindTreeNode can return null when no node exists under that
									// parent, and that null is passed to DeleteTreeNode.
									TreeNode currentTreeNode2 = availableDesignsPanelView.currentTreeViewView.treeViewController.FindTreeNode(availableDesignsPanelView.currentTreeViewView.Nodes,dataRow.Table.TableName, id, currentParentId);
									availableDesignsPanelView.currentTreeViewView.DeleteTreeNode(currentTreeNode2);
								}
								else
								{
									// The design's node in this category is updated, or added when it has none there yet.
									TreeNode currentTreeNode2 = availableDesignsPanelView.currentTreeViewView.treeViewController.FindTreeNode(availableDesignsPanelView.currentTreeViewView.Nodes,dataRow.Table.TableName, id, currentParentId);
									if(currentTreeNode2 == null)
									{
										availableDesignsPanelView.currentTreeViewView.AddTreeNode(dataRow, currentParentId);
									}
									else
									{
										// The design name is used for both the node text and its
										// tooltip, with no image file name.
										availableDesignsPanelView.currentTreeViewView.UpdateTreeNode(currentTreeNode2, dataRow, currentDesignName, currentDesignName, currentDesignEmbeddedImage, "", false);
									}
								}
							}

							designsDAO = null;
							moduleItemCategoryItemsDAO = null;
						}
						break;
					case (int)IChartView.ChartTypes.CategoryItems:
						if(dataRow != null)
						{
							CategoryItems categoryItemsDAO = new CategoryItems();
							string currentNodeText = dataRow[categoryItemsDAO.FIELD_CATEGORYITEMNAME].ToString();
							string currentNodeToolTipText = dataRow[categoryItemsDAO.FIELD_CATEGORYITEMNAME].ToString();
							string currentEmbeddedImage = dataRow[categoryItemsDAO.FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString();
							string currentImageFileName = dataRow[categoryItemsDAO.FIELD_CATEGORYITEMIMAGEFILENAME].ToString();

							if(availableDesignsPanelView != null && availableDesignsPanelView.currentTreeViewView != null)
							{
								// The category item's name is also its tooltip; the final flag is
								// true here and false for designs.
								availableDesignsPanelView.currentTreeViewView.UpdateTreeNode(currentTreeNode, dataRow, currentNodeText, currentNodeToolTipText, currentEmbeddedImage, currentImageFileName, true);
							}

							categoryItemsDAO = null;
						}
						break;
				}

				isDone = true;
			}

			return isDone;
		}

		/// <summary>
		/// Function to DeleteFromAvailablePanel
		/// </summary>
		/// <param name="tableName"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public bool DeleteFromAvailablePanel(string tableName, int id)
		{
			bool isDone = false;

			TreeNode currentTreeNode = new TreeNode();
			do
			{
				if(availableDesignsPanelView != null && availableDesignsPanelView.currentTreeViewView != null)
				{
					if(availableDesignsPanelView.currentTreeViewView.treeViewController != null)
					{
						currentTreeNode = availableDesignsPanelView.currentTreeViewView.treeViewController.FindTreeNode(availableDesignsPanelView.currentTreeViewView.Nodes, tableName, id);
					}
				}
				else
				{
					currentTreeNode = null;
				}

				if(currentTreeNode != null)
				{	
					if(availableDesignsPanelView != null && availableDesignsPanelView.currentTreeViewView != null)
					{
						availableDesignsPanelView.currentTreeViewView.DeleteTreeNode(currentTreeNode);
						isDone = true;
					}
				}
			}
			while(currentTreeNode != null);

			return isDone;
		}
		#endregion

		#region ExpandTreeNodes function
		/// <summary>
		/// Expands the specified nodes in the Available Designs Panel View
		/// </summary>
		/// <param name="names"></param>
		/// <returns></returns>
		public bool ExpandTreeNodes(string[] names)
		{
			bool isDone = false;

			if(availableDesignsPanelView != null && availableDesignsPanelView.currentTreeViewView != null)
			{
				availableDesignsPanelView.currentTreeViewView.SetExpandedTreeNodes(names);
				isDone = true;
			}

			return isDone;
		}

		/// <summary>
		/// Function to ExpandTreeNodes
		/// </summary>
		/// <param name="treeNodeName"></param>
		/// <param name="isSelected"></param>
		/// <returns></returns>
		public bool ExpandTreeNodes(string treeNodeName, bool isSelected)
		{
			bool isDone = false;

			if(availableDesignsPanelView != null && availableDesignsPanelView.currentTreeViewView != null)
			{
				availableDesignsPanelView.currentTreeViewView.ExpandTreeNodes(treeNodeName, isSelected);
				isDone = true;
			}

			return isDone;
		}
		#endregion

		#region SelectAvailablePanelNode function
		/// <summary>
		/// Function to SelectAvailablePanelNode
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public bool SelectAvailablePanelNode(int id)
		{
			bool isDone = false;
		
			int parentID = 0;
			int[] parentIDs = getCategoryItems(id);

			if(parentIDs.Length > 0)
			{
				parentID = parentIDs[parentIDs.Length - 1];
			}

			isDone = SelectAvailablePanelNode(id, parentID);

			return isDone;
		}

		/// <summary>
		/// Function to SelectAvailablePanelNode
		/// </summary>
		/// <param name="id"></param>
		/// <param name="parentID"></param>
		/// <returns></returns>
		public bool SelectAvailablePanelNode(int id, int parentID)
		{
			bool isDone = false;
		
			// These overloads always look the node up in the DESIGN table.
			string tableName = "DESIGN";

			isDone = SelectAvailablePanelNode(tableName, id, parentID);

			return isDone;
		}

		/// <summary>
		/// Function to SelectAvailablePanelNode
		/// </summary>
		/// <param name="tableName"></param>
		/// <param name="id"></param>
		/// <param name="parentID"></param>
		/// <returns></returns>
		public bool SelectAvailablePanelNode(string tableName, int id, int parentID)
		{
			// Selects the node when one matches table name, id and parent; the result is true in
			// every case, found or not.
			bool isDone = false;
			DataRow currentDataRow = null;

			TreeNode currentTreeNode = null;
			if(availableDesignsPanelView != null && availableDesignsPanelView.currentTreeViewView != null)
			{
				if(availableDesignsPanelView.currentTreeViewView.treeViewController != null)
				{
					currentTreeNode = availableDesignsPanelView.currentTreeViewView.treeViewController.FindTreeNode(availableDesignsPanelView.currentTreeViewView.Nodes,tableName, id, parentID);
				}
			}
			
			if(currentTreeNode != null)
			{
				availableDesignsPanelView.currentTreeViewView.SetCurrentTreeNode(currentTreeNode);
			}

			isDone = true;

			return isDone;
		}
		#endregion

		#region Available Associations Panel
		/// <summary>
		/// Function to UpdateAssociationsPanel
		/// </summary>
		/// <param name="moduleItemID"></param>
		/// <returns></returns>
		public bool UpdateAssociationsPanel(int moduleItemID)
		{
			bool isDone = false;

			if(availableAssociationsPanel != null)
			{
				if(availableAssociationsPanel.currentLinkView != null)
				{
					if(availableAssociationsPanel.currentLinkView.currentModuleItemID != moduleItemID)
					{
						availableAssociationsPanel.currentLinkView.ApplyFilter(currentModuleID, moduleItemID);
					}
				}

				availableAssociationsPanel.Focus();
			}

			isDone = true;

			return isDone;
		}
		#endregion

		#region Title
		/// <summary>
		/// Function to Update the Title bar preference
		/// </summary>
		/// <param name="newTitle"></param>
		public void UpdateTitles(string newTitle)
		{
			// Built from the current chart number, so a preference title "Chart" on chart 2 gives
			// "Chart 2".
			string defaultChartTitle = GetDefaultChartTitle();

			if(openChartsManager != null)
			{
				if(openChartsManager.currentChart != null)
				{
					if(openChartsManager.currentChart.currentInfoPanelView != null)
					{
						if(openChartsManager.currentChart.currentInfoPanelView.labelChartTitle != null)
						{
							if(openChartsManager.currentChart.currentInfoPanelView.labelChartTitle.Text != newTitle)
							{	
								if(newTitle == "")
								{
									// An empty title resets only the label to the default; the
									// window text stays as it was.
									openChartsManager.currentChart.currentInfoPanelView.labelChartTitle.Text = defaultChartTitle;
								}
								else
								{
									openChartsManager.currentChart.currentInfoPanelView.labelChartTitle.Text = newTitle;
									openChartsManager.currentChart.Text = newTitle;
								}

								openChartsManager.currentChart.currentInfoPanelView.IsDirty = true;
        
								if(openChartsManager.currentChart.currentForm != null)
								{
									openChartsManager.currentChart.currentForm.IsDirty = true;
								}

								openChartsManager.currentChart.currentInfoPanelView.EnableButtons();
							}
						}
					}
				}
			}
		}
		#endregion

		#region Add To Available Threads
		/// <summary>
		/// Function adds a brand to the combo box in the Info Panel of the Available Designs panel.
		/// </summary>
		/// <param name="brandName"></param>
		public void AddBrandToAvailableThreads(string brandName)
		{
            if (availableDesignsPanelView != null)
            {
                if (availableDesignsPanelView.currentInfoPanelView != null)
                {
                    if (availableDesignsPanelView.currentInfoPanelView.comboBox != null)
                    {
                        availableDesignsPanelView.currentInfoPanelView.comboBox.Items.Add(brandName);
                    }
                }
            }
		}
		#endregion

		#region Open/Close Charts
		/// <summary>
		/// Open A Chart
		/// </summary>
		/// <param name="id"></param>
		public void OpenChart(int id)
		{
			// This gives the integer value of EmbroideryDesignChart.
			int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), ((int)IChartView.ChartTypes.EmbroideryDesignChart).ToString());

			OpenChart(chartTypeID, id);
		}

		/// <summary>
		/// Opens the designated chart.
		/// </summary>
		/// <param name="chartTypeID"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public void OpenChart(int chartTypeID, int id)
		{
			if(openChartsManager == null)
			{
				LoadOpenChartsManager();
			}

			if(openChartsManager != null)
			{
				openChartsManager.OpenChart(chartTypeID, id);

				if(fileMenuUtility != null)
				{
					fileMenuUtility.openChartsManager = openChartsManager;
				}
			}
		}

		/// <summary>
		/// Opens the designated chart.
		/// </summary>
		/// <param name="chartTypeID"></param>
		/// <param name="id"></param>
		/// <param name="categoryItemID"></param>
		/// <returns></returns>
		public void OpenChart(int chartTypeID, int id, int categoryItemID)
		{
			// Same as the two-argument version, also passing the category item to the manager.
			if(openChartsManager == null)
			{
				LoadOpenChartsManager();
			}

			if(openChartsManager != null)
			{
				openChartsManager.OpenChart(chartTypeID, id, categoryItemID);

				if(fileMenuUtility != null)
				{
					fileMenuUtility.openChartsManager = openChartsManager;
				}
			}
		}

		/// <summary>
		/// Function to close chart
		/// </summary>
		public void CloseCurrentChart()
		{
			// Closes the manager's current chart; does nothing without a manager.
			if(openChartsManager != null)
			{
                openChartsManager.CloseChart();
            }
        }

		/// <summary>
		/// Function to close chart
		/// </summary>
		/// <param name="closeChart"></param>
		public void CloseCurrentChart(bool closeChart)
		{
			// Same as the overload without arguments, passing closeChart to the manager.
			if(openChartsManager != null)
			{
				openChartsManager.CloseChart(closeChart);
            }
        }

		/// <summary>
		/// Function to close chart
		/// </summary>
		/// <param name="closeChart"></param>
		/// <param name="isDeleting"></param>
		public void CloseCurrentChart(bool closeChart, bool isDeleting)
		{
			// isDeleting is set on the current chart before the close, so the chart's close
			// handling can see it.
			if(openChartsManager != null)
			{
                if(openChartsManager.currentChart != null)
                {
				    openChartsManager.currentChart.isDeleting = isDeleting;
                }

				openChartsManager.CloseChart(closeChart);
            }
		}

        /// <summary>
        /// Closes with closeChart false.
        /// </summary>
        public void CloseChart(int chartIndex)
        {
            CloseChart(chartIndex, false);
        }

        /// <summary>
        /// Matches charts by their own currentChartIndex, not by their position in the array, and
        /// passes that index to the manager. Every matching chart triggers a call.
        /// </summary>
        public void CloseChart(int chartIndex, bool closeChart)
        {
            if (openChartsManager != null)
            {
                if (openChartsManager.openedCharts != null)
                {
                    for (int y = 0; y < openChartsManager.openedCharts.Length; y++)
                    {
                        IChartView currentChart = openChartsManager.openedCharts[y];

                        if (currentChart != null)
                        {
                            if (currentChart.currentChartIndex == chartIndex)
                            {
                                openChartsManager.CloseChart(chartIndex, closeChart);
                            }
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Function to close chart
		/// </summary>
		/// <param name="chartTypeID"></param>
		/// <param name="chartTitle"></param>
		public void CloseChart(int chartTypeID, string chartTitle)
		{
			// Closes with closeChart false.
			CloseChart(chartTypeID, chartTitle, false);
		}

		/// <summary>
		/// Function to close chart
		/// </summary>
		/// <param name="chartTypeID"></param>
		/// <param name="chartTitle"></param>
		public void CloseChart(int chartTypeID, string chartTitle, bool closeChart)
		{
			// Closes every open chart whose type id and exact title (case-sensitive) match,
			// passing its array position to the manager.
			if(openChartsManager != null)
			{
				if(openChartsManager.openedCharts != null)
				{
					for(int y=0;y<openChartsManager.openedCharts.Length;y++)
					{
						IChartView currentChart = (IChartView)openChartsManager.openedCharts[y];

						if(currentChart != null)
						{
							if(currentChart.CurrentChartTypeID == chartTypeID)
							{
								if(currentChart.currentChartTitle == chartTitle)
								{
									openChartsManager.CloseChart(y, closeChart);
							
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Function to close chart
		/// </summary>
		/// <param name="chartTypeID"></param>
		/// <param name="chartTitle"></param>
		/// <param name="closeChart"></param>
		/// <param name="isDeleting"></param>
		public void CloseChart(int chartTypeID, string chartTitle, bool closeChart, bool isDeleting)
		{
			// Same matching as the three-argument overload; isDeleting is set on each matched
			// chart before it is closed.
			if(openChartsManager != null)
			{
				if(openChartsManager.openedCharts != null)
				{
					for(int y=0;y<openChartsManager.openedCharts.Length;y++)
					{
						IChartView currentChart = (IChartView)openChartsManager.openedCharts[y];

						if(currentChart != null)
						{
							if(currentChart.CurrentChartTypeID == chartTypeID)
							{
								if(currentChart.currentChartTitle == chartTitle)
								{
									currentChart.isDeleting = isDeleting;
									openChartsManager.CloseChart(y, closeChart);
							
								}
							}
						}
					}
				}
			}
		}
		#endregion

		#region Reload AvailableThreadsPanel Function
		/// <summary>
		/// Function to reload the Available Threads
		/// </summary>
		/// <returns></returns>
		public void ReloadAvailablePanel()
		{
			// Rebuilds the designs tree when its view exists.
			if(availableDesignsPanelView != null && availableDesignsPanelView.currentTreeViewView != null)
			{
				availableDesignsPanelView.currentTreeViewView.Reload();
			}
		}
		#endregion

        #region Reload CategoryItems in Open Charts
        /// <summary>
        /// Reload CategoryItems In Open Charts
        /// </summary>
        public void ReloadCategoryItemsInOpenCharts()
        {
            // Passing null makes each form reload its category items from the database.
            ReloadCategoryItemsInOpenCharts(null);
        }
            
        /// <summary>
        /// Reload CategoryItems In Open Charts
        /// </summary>
        public void ReloadCategoryItemsInOpenCharts(DataView currentDataView)
        {
            setCursor(Cursors.WaitCursor, "Reloading Categories ... ");

            if (openChartsManager != null)
            {
                if (openChartsManager.openedCharts != null)
                {
                    for (int y = 0; y < openChartsManager.openedCharts.Length; y++)
                    {
                        IChartView currentChart = (IChartView)openChartsManager.openedCharts[y];

                        if (currentChart != null)
                        {
                            if (currentChart.CurrentChartType == IChartView.ChartTypes.EmbroideryDesignChart)
                            {
                                // The form's ticks, saved or not, are set again after the reload: a
                                // ticked category by its id, so it stays ticked when renamed.
                                CheckedListBox categoryItemsListBox = currentChart.currentForm.checkedListBoxEmbroideryDesignCategoryItems;
                                object[] checkedItems = new object[categoryItemsListBox.CheckedItems.Count];
                                categoryItemsListBox.CheckedItems.CopyTo(checkedItems, 0);
                                // The controller's table from before the reload, kept to turn
                                // ticked names into ids.
                                DataTable checkedItemsDataTable = currentChart.currentForm.addEditFormController.categoryItemsDataTable;
                                bool isDirty = currentChart.currentForm.IsDirty;

                                currentChart.currentForm.ClearListBox(currentChart.currentForm.checkedListBoxEmbroideryDesignCategoryItems);
                                // Category items are loaded for the category named "Designs".
                                int categoryID = currentChart.currentForm.GetCategoryID("Designs");

                                if (currentDataView == null)
                                {
                                    currentChart.currentForm.categoryItemsDataTable = null;
                                }
                                else
                                {
                                    currentChart.currentForm.categoryItemsDataTable = currentDataView.Table;
                                }

                                currentChart.currentForm.LoadCategoryItemListBox(currentChart.currentForm.checkedListBoxEmbroideryDesignCategoryItems, categoryID);

                                CategoryItems categoryItemsDAO = new CategoryItems();
                                foreach (object checkedItem in checkedItems)
                                {
                                    string checkedItemName = checkedItem.ToString();
                                    // A ticked name is looked up in the old table, and its id then
                                    // gives the current name in the reloaded table. For example,
                                    // "Roses" with id 4 renamed "Red Roses" ticks "Red Roses". An
                                    // id that no longer exists gives "" and stays unticked, and a
                                    // name not in the old table is matched as it stands.
                                    DataRow checkedItemDataRow = categoryItemsDAO.Find(checkedItemsDataTable, checkedItemName);
                                    if (checkedItemDataRow != null)
                                    {
                                        checkedItemDataRow = categoryItemsDAO.Find(currentChart.currentForm.addEditFormController.categoryItemsDataTable, Convert.ToInt32(checkedItemDataRow[categoryItemsDAO.FIELD_CATEGORYITEMID].ToString()));
                                        checkedItemName = checkedItemDataRow == null ? "" : checkedItemDataRow[categoryItemsDAO.FIELD_CATEGORYITEMNAME].ToString();
                                    }
                                    int checkedItemIndex = categoryItemsListBox.Items.IndexOf(checkedItemName);
                                    if (checkedItemIndex >= 0)
                                    {
                                        categoryItemsListBox.SetItemChecked(checkedItemIndex, true);
                                    }
                                }
                                // The earlier dirty state is written back to both the form and its
                                // controller, so a reload never marks the design as changed.
                                currentChart.currentForm.IsDirty = currentChart.currentForm.addEditFormController.IsDirty = isDirty;
                                currentChart.currentForm.checkedListBoxEmbroideryDesignCategoryItems.Refresh();
                                currentChart.currentForm.Refresh();
                            }
                        }
                    }
                }
            }

            setCursor(Cursors.Default, "");
        }
        #endregion

        #region Reload Keywords in Open Charts
        /// <summary>
        /// Reload Keywords In Open Charts
        /// </summary>
        public void ReloadKeywordsInOpenCharts()
        {
            ReloadKeywordsInOpenCharts(null);
        }

        /// <summary>
        /// Reload Keywords In Open Charts
        /// </summary>
        public void ReloadKeywordsInOpenCharts(DataView currentDataView)
        {
            setCursor(Cursors.WaitCursor, "Reloading Keywords ... ");

            Keywords keywordsDAO = new Keywords();
            string keyWordName = keywordsDAO.FIELD_KEYWORDNAME;

            if (openChartsManager != null)
            {
                if (openChartsManager.openedCharts != null)
                {
                    for (int y = 0; y < openChartsManager.openedCharts.Length; y++)
                    {
                        IChartView currentChart = (IChartView)openChartsManager.openedCharts[y];

                        if (currentChart != null)
                        {
                            if (currentChart.CurrentChartType == IChartView.ChartTypes.EmbroideryDesignChart)
                            {
                                currentChart.currentForm.ClearListBox(currentChart.currentForm.checkedListBoxEmbroideryDesignKeywords);

                                if (currentDataView == null)
                                {
                                    currentChart.currentForm.keywordsDataTable = null;
                                }
                                else
                                {
                                    currentChart.currentForm.keywordsDataTable = currentDataView.Table;
                                }

                                currentChart.currentForm.LoadKeywordListBox(currentChart.currentForm.checkedListBoxEmbroideryDesignKeywords, currentChart.currentForm.keywordsDataTable);
                                currentChart.currentForm.checkedListBoxEmbroideryDesignKeywords.Refresh();
                                currentChart.currentForm.Refresh();
                            }
                            else
                            {
                                if (currentChart.CurrentChartType == IChartView.ChartTypes.Keywords)
                                {
                                    if (currentChart != openChartsManager.currentChart)
                                    {
                                        currentChart.currentGrid.Load();
                                    }
                                }
                            }
                        }
                    }
                }
            }

            keywordsDAO = null;

            setCursor(Cursors.Default, "");
        }
        #endregion

        #region Reload Ratings in Open Charts
        /// <summary>
        /// Reload ratings In Open Charts
        /// </summary>
        public void ReloadRatingsInOpenCharts()
        {
            ReloadRatingsInOpenCharts(null);
        }

        /// <summary>
        /// Reload ratings In Open Charts
        /// </summary>
        public void ReloadRatingsInOpenCharts(DataView currentDataView)
        {
            setCursor(Cursors.WaitCursor, "Reloading Ratings ... ");

            if (openChartsManager != null)
            {
                if (openChartsManager.openedCharts != null)
                {
                    for (int y = 0; y < openChartsManager.openedCharts.Length; y++)
                    {
                        IChartView currentChart = (IChartView)openChartsManager.openedCharts[y];

                        if (currentChart != null)
                        {
                            if (currentChart.CurrentChartType == IChartView.ChartTypes.EmbroideryDesignChart)
                            {
                                currentChart.currentForm.ClearComboBox(currentChart.currentForm.comboBoxEmbroideryDesignRating);

                                int rating = 0;
                                if(currentChart.currentForm.currentDataRow != null)
                                {
                                    Designs designsDAO = new Designs();
                                    rating = Convert.ToInt32(currentChart.currentForm.currentDataRow[designsDAO.FIELD_DESIGNRATINGID].ToString());
                                    designsDAO = null;
                                }

                                if(currentDataView == null)
                                {
                                    currentChart.currentForm.ratingsDataTable = null;
                                }
                                else
                                {
                                    currentChart.currentForm.ratingsDataTable = currentDataView.Table;
                                }

                                currentChart.currentForm.LoadRatingsComboBox(currentChart.currentForm.comboBoxEmbroideryDesignRating, rating);
                                currentChart.currentForm.comboBoxEmbroideryDesignRating.Refresh();
                                currentChart.currentForm.Refresh();
                            }
                        }
                    }
                }
            }

            setCursor(Cursors.Default, "");
        }
        #endregion

		#region Get Selected ID
		/// <summary>
		/// Function to GetAvailablePanelSelectedID
		/// </summary>
		/// <returns></returns>
		public int GetAvailablePanelSelectedID()
		{
			int selectedID = 0;

			if(availableDesignsPanelView != null)
			{
				if(availableDesignsPanelView.currentTreeViewView != null)
				{
					if(availableDesignsPanelView.currentTreeViewView.CurrentTreeNode != null)
					{
						DataRow drTag = (DataRow)availableDesignsPanelView.currentTreeViewView.CurrentTreeNode.Tag;
                        if(drTag != null)
						    if(drTag.Table != null)
							if(drTag.Table.TableName.ToUpper() == "DESIGN")
						    {
									Designs designsDAO = new Designs();
									selectedID = Convert.ToInt32(drTag[designsDAO.FIELD_DESIGNID].ToString());
									designsDAO = null;
						    }
					}
				}
			}

			return selectedID;
		}
		#endregion

		#region Default Chart Title
		/// <summary>
		/// Function to GetDefaultChartTitle
		/// </summary>
		/// <returns></returns>
		public string GetDefaultChartTitle()
		{
			string defaultChartTitle = "";

			if(currentModule != null)
				if(currentModule.modulePreference != null)
			{
				defaultChartTitle = currentModule.modulePreference.Title_DefaultChart;
			}

			defaultChartTitle = defaultChartTitle + " " + GetChartNumber();

			return defaultChartTitle;
		}

		/// <summary>
		/// Function to GetChartNumber
		/// </summary>
		/// <returns></returns>
		public int GetChartNumber()
		{
			int chartNumber = 1;

			if(openChartsManager != null)
			{
				if(openChartsManager.currentChart != null)
				{
					chartNumber = openChartsManager.currentChart.currentChartNumber;
				}
			}

			return chartNumber;
		}
		#endregion

		#region GetChartTypeID function
		/// <summary>
		/// Function to get Chart Type ID
		/// </summary>
		/// <param name="chartType"></param>
		/// <returns></returns>
		public int GetChartTypeID(IChartView.ChartTypes chartType)
		{
			int chartTypeID = 0;

			if(openChartsManager != null)
			{
				chartTypeID = openChartsManager.GetChartTypeID(chartType);
			}

			return chartTypeID;
		}
		#endregion

		#region SetCursor function
		/// <summary>
		/// Function to update the cursor and current processes status bar text
		/// </summary>
		/// <param name="cursor"></param>
		/// <param name="currentProcessText"></param>
		public void setCursor(Cursor cursor, string currentProcessText)
		{
			if(mdiParent != null)
			{
				mdiParent.Cursor = cursor;
				if(suiteStatusBar != null)
				{
					suiteStatusBar.UpdateCurrentProcessPanel(currentProcessText);
				}
			}
		}
		#endregion

		#region IsNumber function
		/// <summary>
		/// Returns True if the parameter is a number
		/// </summary>
		/// <param name="numberText"></param>
		/// <returns></returns>
		public bool isNumber(string numberText)
		{
			try
			{			
				int number = Convert.ToInt32(numberText);

				return true;
			}
			catch
			{
				return false;
			}
		}
		#endregion

		#region GetVersionAndBuild function
		/// <summary>
		/// Gets the Version and Build Numbers of an easySuite Module
		/// </summary>
		/// <param name="moduleID"></param>
		/// <returns></returns>
		public string[] GetVersionAndBuild(int moduleID)
		{
			string[] versionAndBuild = new string[2];

			versionAndBuild[0] = "";
			versionAndBuild[1] = "";

			Modules modules = new Modules();
				
			if(modulesDataTable == null)
			{
				modules.Load(currentModuleID);
				modulesDataTable = modules.currentDataTable;
			}

			if(modulesDataTable != null)
			{
				if(modulesDataTable.Rows.Count > 0)
				{
					DataRow[] drModules = modulesDataTable.Select(modules.FIELD_MODULEID + " = " + moduleID);
					if(drModules != null)
						if(drModules.Length > 0)
					{
						versionAndBuild[0] = drModules[0][modules.FIELD_MODULEVERSION].ToString();
						versionAndBuild[1] = drModules[0][modules.FIELD_MODULEBUILD].ToString();
					}
				}
			}
			return versionAndBuild;
		}
		#endregion

		#region Module Database Functions
		/// <summary>
		/// Loads all categories once and returns the cached table afterwards.
		/// </summary>
		public DataTable LoadCategories()
		{
			Categories categoriesDAO = new Categories();

            if (categoriesDataTable == null)
            {
				categoriesDataTable = categoriesDAO.Load();
			}

			categoriesDAO = null;
			
			return categoriesDataTable;
		}

		/// <summary>
		/// Retrieves the associated CategoryItemID's of a Design record.
		/// </summary>
		/// <param name="moduleItemID"></param>
		/// <returns></returns>
		private int[] getCategoryItems(int moduleItemID)
		{
			int[] modulesCategoryItemIDs = new int[0];

			ModuleItemCategoryItems moduleItemCategoryItemsDAO = new ModuleItemCategoryItems();

			DataTable dtCategoryItems = moduleItemCategoryItemsDAO.LoadByModuleItem(currentModuleID, moduleItemID);

			modulesCategoryItemIDs = new int[dtCategoryItems.Rows.Count];
				
			int i = 0;
			foreach(DataRow drCategoryItemRow in dtCategoryItems.Rows)
			{
				modulesCategoryItemIDs[i] = Convert.ToInt32(drCategoryItemRow[moduleItemCategoryItemsDAO.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString());
					
				i++;
			}

			moduleItemCategoryItemsDAO = null;

			return modulesCategoryItemIDs;
		}
		#endregion

		#region ConfigDAO
		/// <summary>
		/// Creates and loads the module preferences only when none exist yet; existing ones count
		/// as loaded. The result is false when currentModule is null.
		/// </summary>
		public bool LoadModulePreferences(int moduleID)
		{
			bool isDone = false;
            if (currentModule != null)
            {
                if (currentModule.modulePreference == null)
                {
                    currentModule.modulePreference = new Preference();
                    bool loadIDFromSystemPreference = true;
                    isDone = currentModule.modulePreference.LoadByModule(loadIDFromSystemPreference);
                }
                else
                {
                    isDone = true;
                }
            }
			return isDone;
		}

        /// <summary>
        /// Creates and loads the module configuration only when none exists yet; the result is
        /// false when currentModule is null.
        /// </summary>
        public bool LoadModuleConfig(int moduleID)
        {
            bool isDone = false;
            if (currentModule != null)
            {
                if (currentModule.moduleConfig_Module == null)
                {
                    currentModule.moduleConfig_Module = new Config_Module_easyEmbFile();
                    isDone = currentModule.moduleConfig_Module.Load();
                }
                else
                {
                    isDone = true;
                }
            }
            return isDone;
        }
        #endregion
    }
}
