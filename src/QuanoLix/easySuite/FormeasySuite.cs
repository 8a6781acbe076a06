/*
 * Hosts the suite's main MDI window: Main applies a one-instance-at-a-time rule and runs it, and
 * Form_Load then takes it through a chain of startup steps, each running only if the previous one
 * returned true, while the splash screen owned by moduleManager shows progress. The menus and
 * toolbars are filled from the menu utility objects, and each of those objects is also handed to
 * moduleManager. Opening a module goes through SetCurrentModule and OpenModule: the activation
 * wizard's answer decides between building the module with ModulePicker, showing the selector, or
 * falling back to the module that was open before. On close, the window and print preferences are
 * written back through moduleManager unless isForceClosing is set. The form and moduleManager
 * share state: the current module and its ID, the session ID, the config and preferences, and the
 * flag that skips the saves on close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Security.Principal;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;

using System.IO;

using QuanoLix.easySuite.Controllers.ModuleController;
using QuanoLix.easySuite.Controllers.MenuUtility;
using QuanoLix.easySuite.Views.ActivationWizard;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.CheckForUpdatesWizard;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModulesIoC;
using QuanoLix.easySuite.Views.EmbroideryDesignView;
using QuanoLix.easySuite.Views.ModuleSelecterView;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Views.UnhandledExceptionView;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using Config_System = QuanoLix.easySuite.UpdateDAO.Config_System;
using Licenses = QuanoLix.easySuite.UpdateDAO.Licenses;
using D7DiscIO;
using System.Windows.Controls.Ribbon;

namespace QuanoLix.easySuite
{
	/// <summary>
	/// Modules place their own windows inside this form by calling SetMdiParent, so this form stays
	/// the owner of the menus and toolbars that every module uses.
	/// </summary>
	public class FormeasySuite : System.Windows.Forms.Form
	{
		#region "Variables"

		/// <summary>
		/// Tag passed to the ErrorLogger calls in this form, so that their log entries show where
		/// they came from.
		/// </summary>
		private const string MODULENAME = "easySuite.cs";

		/// <summary>
		/// Show-command values for the Win32 ShowWindow call. Main uses SW_SHOWMAXIMIZED when it
		/// brings an instance that is already running to the front.
		/// </summary>
		public const int SW_SHOWNORMAL = 1;
		public const int SW_SHOWMAXIMIZED = 3;

		/// <summary>
		/// Set in the constructor and never replaced in this file, yet nearly every method checks
		/// it for null before using it.
		/// </summary>
		ModuleManager moduleManager;

		#region "imported from v1"

		private ErrorLogger errorLogger = new ErrorLogger();

		/// <summary>
		/// Each opened module ID is stored wrapped in delimiters. Opening 3 and then 7 gives
		/// ",3,,7,". OpenModule searches for ",7,", so ID 7 can never match inside ",17,".
		/// </summary>
		public string previousOpenedModuleIDsList = "";
		public string delimiter = ",";

		/// <summary>
		/// Set when startup finds missing preference data or relaunches with elevation.
		/// Form_Closing then skips the backup and the preference save.
		/// </summary>
		public bool isForceClosing = false;

		public System.Windows.Forms.OpenFileDialog openFileDialog;
		public ActivationWizardForm activationWizard_Welcome;
		public CheckForUpdatesWizardForm checkForUpdatesWizardForm;
		public ModuleSelecterForm moduleSelecter;

		private FileMenu fileMenuUtility;
		private EditMenu editMenuUtility;
		private ViewMenu viewMenuUtility;
		private ToolsMenu toolsMenuUtility;
		private ModulesMenu modulesMenuUtility;
		private WindowMenu windowMenuUtility;
		private HelpMenu helpMenuUtility;

		public Preference systemPreference;
		public Config_System systemConfig_System;

		/// <summary>
		/// COM object created in InitializeVariables. OpenModule hands it to each module it opens,
		/// and Form_Closing drops it.
		/// </summary>
		public clsDiscIO embroideryDesignConverter;

		/// <summary>
		/// These five update fields are copied from moduleManager in autoUpdate and then handed to
		/// the update wizard in openCheckForUpdates.
		/// </summary>
		public bool isUpdateNeeded = false;
		public bool isUpdateAllowed = false;
		public string latestBuildDate = "";
		public string latestVersion = "";
		public string latestBuild = "";

		/// <summary>
		/// Makes sure InitializeVariables registers the controls at most once for each form
		/// instance.
		/// </summary>
		private bool attemptRegisterOCX = false;
		/// <summary>
		/// Pixels left above and below the tallest toolbar when panelToolBar_Resize sets the
		/// panel's height.
		/// </summary>
		public int heightMargin = 2;
		/// <summary>
		/// Holds 0 when there is no module to fall back to. SetCurrentModule sets it just before it
		/// closes the current module.
		/// </summary>
		private int previousModuleID = 0;

		easyModule currentModule;
		private int currentModuleID;
		/// <summary>
		/// Copied from moduleManager right after the activation wizard, and passed to the module in
		/// OpenModule.
		/// </summary>
		private easyModule.Mode currentModuleMode;
		easyModule mainModule;

		/// <summary>
		/// Filled by Initialize from moduleManager.InitializeSessionID and passed to ModulePicker
		/// for every module that is opened.
		/// </summary>
		private int sessionID;
		#endregion

		#region "Designer"
		private System.Windows.Forms.MainMenu mainMenueasySuite;
		private System.Windows.Forms.MenuItem menuItemFile;

		private System.Windows.Forms.MenuItem menuItemEdit;
		private System.Windows.Forms.MenuItem menuItemView;
		private System.Windows.Forms.MenuItem menuItemTools;
		private System.Windows.Forms.MenuItem menuItemModules;
		private System.Windows.Forms.MenuItem menuItemWindow;
		private System.Windows.Forms.MenuItem menuItemHelp;
		public System.Windows.Forms.Panel panelToolBar;
		public System.Windows.Forms.ToolBar toolBarAll;
		public System.Windows.Forms.ToolBar toolBarFile;
		private System.Windows.Forms.ToolBar toolBarEdit;
		private System.Windows.Forms.ToolBar toolBarTools;
		private System.Windows.Forms.ToolBar toolBarModules;
		public System.Windows.Forms.ToolBar toolBarFiller;

		public Ribbon menuRibbon;

		public System.Windows.Forms.ToolTip toolTip1;
		public SuiteStatusBar suiteStatusBar;
		private System.ComponentModel.IContainer components;

		#region "SplitterAndHelpProvider"
		private System.Windows.Forms.Splitter splitter1;
		private Splitter splitter2;
		private System.Windows.Forms.HelpProvider helpProvider1;
		public System.Windows.Forms.Panel panelOptions;
		public Panel panelAssociations;
		public System.Windows.Forms.PageSetupDialog pageSetupDialog;
		private ImageList imageListMenus;
		private ImageList imageListToolbars;
		#endregion

        #endregion

		#endregion

		#region "C# Shared Library Section"

		/// <summary>
		/// These two user32 calls are used only by Main, to restore the window of the instance that
		/// is already running and move it to the front.
		/// </summary>
		[DllImport("user32.dll")]

		public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow) ;

		[DllImport("user32.dll")]
		public static extern bool SetForegroundWindow(IntPtr hWnd);

		#endregion

		#region "Properties"

		public easyModule CurrentModule
		{
			get { return this.currentModule; }
			set { this.currentModule = value; }
		}

		public int CurrentModuleID
		{
			get { return this.currentModuleID; }
			set { this.currentModuleID = value; }
		}

		public easyModule MainModule
		{
			get { return this.mainModule; }
			set { this.mainModule = value; }
		}

		public int SessionID
		{
			get { return this.sessionID; }
			set { this.sessionID = value; }
		}
		#endregion

		#region "Constructors"
		/// <summary>
		/// ModuleManager receives suiteStatusBar, which InitializeComponent creates, so these two
		/// lines must stay in this order. In reverse order the manager would get null.
		/// </summary>
		public FormeasySuite()
		{
			InitializeComponent(); 
			moduleManager = new ModuleManager(this.suiteStatusBar, this);
		}
		#endregion

		#region "Disposal"
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if( components != null )
					components.Dispose();
			}

			base.Dispose( disposing );
		}
		#endregion

		#region "InitializeComponent"

		/// <summary>
		/// Builds the designer layout. InitializeToolbar, setWindow and panelToolBar_Resize later
		/// overwrite most of the sizes and positions set here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormeasySuite));
			this.mainMenueasySuite = new System.Windows.Forms.MainMenu(this.components);
			this.menuItemFile = new System.Windows.Forms.MenuItem();
			this.menuItemEdit = new System.Windows.Forms.MenuItem();
			this.menuItemView = new System.Windows.Forms.MenuItem();
			this.menuItemTools = new System.Windows.Forms.MenuItem();
			this.menuItemModules = new System.Windows.Forms.MenuItem();
			this.menuItemWindow = new System.Windows.Forms.MenuItem();
			this.menuItemHelp = new System.Windows.Forms.MenuItem();
			this.panelToolBar = new System.Windows.Forms.Panel();
			this.toolBarFile = new System.Windows.Forms.ToolBar();
			this.toolBarEdit = new System.Windows.Forms.ToolBar();
			this.toolBarTools = new System.Windows.Forms.ToolBar();
			this.toolBarModules = new System.Windows.Forms.ToolBar();
			this.toolBarFiller = new System.Windows.Forms.ToolBar();
			this.toolBarAll = new System.Windows.Forms.ToolBar();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.panelOptions = new System.Windows.Forms.Panel();
			this.panelAssociations = new System.Windows.Forms.Panel();
			this.imageListMenus = new System.Windows.Forms.ImageList(this.components);
			this.imageListToolbars = new System.Windows.Forms.ImageList(this.components);
			this.suiteStatusBar = new SuiteStatusBar();
			this.panelToolBar.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenueasySuite
			// 
			this.mainMenueasySuite.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemFile,
            this.menuItemEdit,
            this.menuItemView,
            this.menuItemTools,
            this.menuItemModules,
            this.menuItemWindow,
            this.menuItemHelp});
			// 
			// menuItemFile
			// 
			this.menuItemFile.Index = 0;
			this.menuItemFile.Text = "&File";
			// 
			// menuItemEdit
			// 
			this.menuItemEdit.Index = 1;
			this.menuItemEdit.Text = "&Edit";
			// 
			// menuItemView
			// 
			this.menuItemView.Index = 2;
			this.menuItemView.Text = "&View";
			// 
			// menuItemTools
			// 
			this.menuItemTools.Index = 3;
			this.menuItemTools.Text = "&Tools";
			// 
			// menuItemModules
			// 
			this.menuItemModules.Index = 4;
			this.menuItemModules.Text = "&Modules";
			// 
			// menuItemWindow
			// 
			this.menuItemWindow.Index = 5;
			this.menuItemWindow.MdiList = true;
			this.menuItemWindow.Text = "&Window";
			// 
			// menuItemHelp
			// 
			this.menuItemHelp.Index = 6;
			this.menuItemHelp.Text = "&Help";
			// 
			// panelToolBar
			// 
			this.panelToolBar.AutoSize = true;
			this.panelToolBar.BackColor = System.Drawing.SystemColors.Control;
			this.panelToolBar.Controls.Add(this.toolBarFile);
			this.panelToolBar.Controls.Add(this.toolBarEdit);
			this.panelToolBar.Controls.Add(this.toolBarTools);
			this.panelToolBar.Controls.Add(this.toolBarModules);
			this.panelToolBar.Controls.Add(this.toolBarFiller);
			this.panelToolBar.ForeColor = System.Drawing.SystemColors.ControlText;
			this.panelToolBar.Location = new System.Drawing.Point(0, 0);
			this.panelToolBar.Name = "panelToolBar";
			this.panelToolBar.Size = new System.Drawing.Size(699, 47);
			this.panelToolBar.TabIndex = 1;
			// 
			// toolBarFile
			// 
			this.toolBarFile.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarFile.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.toolBarFile.Dock = System.Windows.Forms.DockStyle.None;
			this.toolBarFile.DropDownArrows = true;
			this.toolBarFile.Location = new System.Drawing.Point(0, 0);
			this.toolBarFile.Name = "toolBarFile";
			this.toolBarFile.ShowToolTips = true;
			this.toolBarFile.Size = new System.Drawing.Size(136, 44);
			this.toolBarFile.TabIndex = 1;
			this.toolBarFile.Wrappable = false;
			// 
			// toolBarEdit
			// 
			this.toolBarEdit.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarEdit.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.toolBarEdit.Dock = System.Windows.Forms.DockStyle.None;
			this.toolBarEdit.DropDownArrows = true;
			this.toolBarEdit.Location = new System.Drawing.Point(136, 0);
			this.toolBarEdit.Name = "toolBarEdit";
			this.toolBarEdit.ShowToolTips = true;
			this.toolBarEdit.Size = new System.Drawing.Size(24, 44);
			this.toolBarEdit.TabIndex = 2;
			this.toolBarEdit.Wrappable = false;
			// 
			// toolBarTools
			// 
			this.toolBarTools.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarTools.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.toolBarTools.Dock = System.Windows.Forms.DockStyle.None;
			this.toolBarTools.DropDownArrows = true;
			this.toolBarTools.Location = new System.Drawing.Point(288, 0);
			this.toolBarTools.Name = "toolBarTools";
			this.toolBarTools.ShowToolTips = true;
			this.toolBarTools.Size = new System.Drawing.Size(1, 44);
			this.toolBarTools.TabIndex = 3;
			this.toolBarTools.Wrappable = false;
			// 
			// toolBarModules
			// 
			this.toolBarModules.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarModules.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.toolBarModules.Dock = System.Windows.Forms.DockStyle.None;
			this.toolBarModules.DropDownArrows = true;
			this.toolBarModules.Location = new System.Drawing.Point(312, 0);
			this.toolBarModules.Name = "toolBarModules";
			this.toolBarModules.ShowToolTips = true;
			this.toolBarModules.Size = new System.Drawing.Size(24, 44);
			this.toolBarModules.TabIndex = 4;
			this.toolBarModules.Wrappable = false;
			// 
			// toolBarFiller
			// 
			this.toolBarFiller.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarFiller.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.toolBarFiller.ButtonSize = new System.Drawing.Size(23, 22);
			this.toolBarFiller.Dock = System.Windows.Forms.DockStyle.None;
			this.toolBarFiller.DropDownArrows = true;
			this.toolBarFiller.Location = new System.Drawing.Point(392, 0);
			this.toolBarFiller.Name = "toolBarFiller";
			this.toolBarFiller.ShowToolTips = true;
			this.toolBarFiller.Size = new System.Drawing.Size(304, 30);
			this.toolBarFiller.TabIndex = 4;
			this.toolBarFiller.Wrappable = false;
			// 
			// toolBarAll
			// 
			this.toolBarAll.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarAll.DropDownArrows = true;
			this.toolBarAll.Location = new System.Drawing.Point(0, 0);
			this.toolBarAll.Name = "toolBarAll";
			this.toolBarAll.ShowToolTips = true;
			this.toolBarAll.Size = new System.Drawing.Size(0, 42);
			this.toolBarAll.TabIndex = 0;
			this.toolBarAll.Wrappable = false;
			// 
			// helpProvider1
			// 
			this.helpProvider1.HelpNamespace = "Help/easySuite.chm";
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(288, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 0);
			this.splitter1.TabIndex = 26;
			this.splitter1.TabStop = false;
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitter2.Location = new System.Drawing.Point(928, 0);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(3, 0);
			this.splitter2.TabIndex = 26;
			this.splitter2.TabStop = false;
			// 
			// panelOptions
			// 
			this.panelOptions.BackColor = System.Drawing.SystemColors.Control;
			this.panelOptions.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelOptions.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelOptions.Location = new System.Drawing.Point(0, 0);
			this.panelOptions.Name = "panelOptions";
			this.panelOptions.Size = new System.Drawing.Size(288, 0);
			this.panelOptions.TabIndex = 2;
			// 
			// panelAssociations
			// 
			this.panelAssociations.BackColor = System.Drawing.SystemColors.Control;
			this.panelAssociations.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelAssociations.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelAssociations.Location = new System.Drawing.Point(931, 0);
			this.panelAssociations.Name = "panelAssociations";
			this.panelAssociations.Size = new System.Drawing.Size(174, 0);
			this.panelAssociations.TabIndex = 2;
			// 
			// imageListMenus
			// 
			this.imageListMenus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListMenus.ImageStream")));
			this.imageListMenus.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListMenus.Images.SetKeyName(0, "New");
			this.imageListMenus.Images.SetKeyName(1, "Open");
			this.imageListMenus.Images.SetKeyName(2, "Close");
			this.imageListMenus.Images.SetKeyName(3, "Save");
			this.imageListMenus.Images.SetKeyName(4, "Preview");
			this.imageListMenus.Images.SetKeyName(5, "Print");
			this.imageListMenus.Images.SetKeyName(6, "Information");
			this.imageListMenus.Images.SetKeyName(7, "Undo");
			this.imageListMenus.Images.SetKeyName(8, "Redo");
			this.imageListMenus.Images.SetKeyName(9, "Cut");
			this.imageListMenus.Images.SetKeyName(10, "Copy");
			this.imageListMenus.Images.SetKeyName(11, "Paste");
			this.imageListMenus.Images.SetKeyName(12, "Find");
			this.imageListMenus.Images.SetKeyName(13, "Help");
			this.imageListMenus.Images.SetKeyName(14, "Information");
			this.imageListMenus.Images.SetKeyName(15, "Delete Row");
			this.imageListMenus.Images.SetKeyName(16, "Convert");
			this.imageListMenus.Images.SetKeyName(17, "Show Matches");
			this.imageListMenus.Images.SetKeyName(18, "View Swatches");
			this.imageListMenus.Images.SetKeyName(19, "Accept Match");
			this.imageListMenus.Images.SetKeyName(20, "Separator");
			this.imageListMenus.Images.SetKeyName(21, "");
			this.imageListMenus.Images.SetKeyName(22, "");
			this.imageListMenus.Images.SetKeyName(23, "Remove Match");
			this.imageListMenus.Images.SetKeyName(24, "Undo");
			this.imageListMenus.Images.SetKeyName(25, "Redo");
			this.imageListMenus.Images.SetKeyName(26, "Cut");
			this.imageListMenus.Images.SetKeyName(27, "Copy");
			this.imageListMenus.Images.SetKeyName(28, "Paste");
			this.imageListMenus.Images.SetKeyName(29, "Print");
			this.imageListMenus.Images.SetKeyName(30, "Save");
			this.imageListMenus.Images.SetKeyName(31, "Open");
			this.imageListMenus.Images.SetKeyName(32, "Close");
			this.imageListMenus.Images.SetKeyName(33, "");
			this.imageListMenus.Images.SetKeyName(34, "Remove Match");
			this.imageListMenus.Images.SetKeyName(35, "Convert");
			this.imageListMenus.Images.SetKeyName(36, "Help");
			this.imageListMenus.Images.SetKeyName(37, "Save As");
			this.imageListMenus.Images.SetKeyName(38, "SubItem16");
			this.imageListMenus.Images.SetKeyName(39, "Threads Organizer");
			this.imageListMenus.Images.SetKeyName(40, "easyThreads");
			this.imageListMenus.Images.SetKeyName(41, "EmbroideryFileOrganizerModulePack.ico");
			this.imageListMenus.Images.SetKeyName(42, "easyEmbroideryFileOrganizer.ico");
			this.imageListMenus.Images.SetKeyName(43, "Projects Organizer");
			this.imageListMenus.Images.SetKeyName(44, "zalteRex Organizer");
			this.imageListMenus.Images.SetKeyName(45, "easyPeople Organizer");
			this.imageListMenus.Images.SetKeyName(46, "Sewing Organizer");
			this.imageListMenus.Images.SetKeyName(47, "easyFabrics Organizer");
			this.imageListMenus.Images.SetKeyName(48, "easyPatterns Organizer");
			this.imageListMenus.Images.SetKeyName(49, "easyNotions Organizer");
			this.imageListMenus.Images.SetKeyName(50, "Library Organizer");
			this.imageListMenus.Images.SetKeyName(51, "easyBooks Organizer");
			this.imageListMenus.Images.SetKeyName(52, "easyMagazine Organizer");
			this.imageListMenus.Images.SetKeyName(53, "Notepad Organizer");
			this.imageListMenus.Images.SetKeyName(54, "easyNotes Organizer");
			this.imageListMenus.Images.SetKeyName(55, "easyLists Organizer");
			this.imageListMenus.Images.SetKeyName(56, "easyTasks Organizer");
			this.imageListMenus.Images.SetKeyName(57, "Internet Organizer");
			this.imageListMenus.Images.SetKeyName(58, "easyWebsites Organizer");
			this.imageListMenus.Images.SetKeyName(59, "easyPassword Organizer");
			this.imageListMenus.Images.SetKeyName(60, "Food Organizer");
			this.imageListMenus.Images.SetKeyName(61, "easyRecipes Organzier");
			this.imageListMenus.Images.SetKeyName(62, "easyMeals Organizer");
			this.imageListMenus.Images.SetKeyName(63, "easyGroceryList Organizer");
			this.imageListMenus.Images.SetKeyName(64, "easyPicture Organizer");
			this.imageListMenus.Images.SetKeyName(65, "");
			this.imageListMenus.Images.SetKeyName(66, "add.png");
			this.imageListMenus.Images.SetKeyName(67, "EDIT");
			this.imageListMenus.Images.SetKeyName(68, "ADD");
			this.imageListMenus.Images.SetKeyName(69, "easyQuiltPatterns.ico");
			this.imageListMenus.Images.SetKeyName(70, "zalteRex.ico");
			this.imageListMenus.Images.SetKeyName(71, "easySewingPatterns.ico");
			// 
			// imageListToolbars
			// 
			this.imageListToolbars.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListToolbars.ImageStream")));
			this.imageListToolbars.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListToolbars.Images.SetKeyName(0, "");
			this.imageListToolbars.Images.SetKeyName(1, "");
			this.imageListToolbars.Images.SetKeyName(2, "");
			this.imageListToolbars.Images.SetKeyName(3, "");
			this.imageListToolbars.Images.SetKeyName(4, "");
			this.imageListToolbars.Images.SetKeyName(5, "");
			this.imageListToolbars.Images.SetKeyName(6, "");
			this.imageListToolbars.Images.SetKeyName(7, "");
			this.imageListToolbars.Images.SetKeyName(8, "");
			this.imageListToolbars.Images.SetKeyName(9, "");
			this.imageListToolbars.Images.SetKeyName(10, "");
			this.imageListToolbars.Images.SetKeyName(11, "");
			this.imageListToolbars.Images.SetKeyName(12, "");
			this.imageListToolbars.Images.SetKeyName(13, "");
			this.imageListToolbars.Images.SetKeyName(14, "");
			this.imageListToolbars.Images.SetKeyName(15, "");
			this.imageListToolbars.Images.SetKeyName(16, "");
			this.imageListToolbars.Images.SetKeyName(17, "");
			this.imageListToolbars.Images.SetKeyName(18, "");
			this.imageListToolbars.Images.SetKeyName(19, "");
			this.imageListToolbars.Images.SetKeyName(20, "");
			this.imageListToolbars.Images.SetKeyName(21, "");
			this.imageListToolbars.Images.SetKeyName(22, "Seperator");
			this.imageListToolbars.Images.SetKeyName(23, "");
			this.imageListToolbars.Images.SetKeyName(24, "");
			this.imageListToolbars.Images.SetKeyName(25, "");
			this.imageListToolbars.Images.SetKeyName(26, "");
			this.imageListToolbars.Images.SetKeyName(27, "");
			this.imageListToolbars.Images.SetKeyName(28, "");
			this.imageListToolbars.Images.SetKeyName(29, "");
			this.imageListToolbars.Images.SetKeyName(30, "");
			this.imageListToolbars.Images.SetKeyName(31, "");
			this.imageListToolbars.Images.SetKeyName(32, "");
			this.imageListToolbars.Images.SetKeyName(33, "");
			this.imageListToolbars.Images.SetKeyName(34, "");
			this.imageListToolbars.Images.SetKeyName(35, "");
			this.imageListToolbars.Images.SetKeyName(36, "");
			this.imageListToolbars.Images.SetKeyName(37, "");
			this.imageListToolbars.Images.SetKeyName(38, "");
			this.imageListToolbars.Images.SetKeyName(39, "");
			this.imageListToolbars.Images.SetKeyName(40, "");
			this.imageListToolbars.Images.SetKeyName(41, "EmbroideryFileOrganizerModulePack.ico");
			this.imageListToolbars.Images.SetKeyName(42, "easyEmbroideryFileOrganizer.ico");
			this.imageListToolbars.Images.SetKeyName(43, "");
			this.imageListToolbars.Images.SetKeyName(44, "");
			this.imageListToolbars.Images.SetKeyName(45, "");
			this.imageListToolbars.Images.SetKeyName(46, "");
			this.imageListToolbars.Images.SetKeyName(47, "easyFabrics.ico");
			this.imageListToolbars.Images.SetKeyName(48, "");
			this.imageListToolbars.Images.SetKeyName(49, "");
			this.imageListToolbars.Images.SetKeyName(50, "");
			this.imageListToolbars.Images.SetKeyName(51, "");
			this.imageListToolbars.Images.SetKeyName(52, "");
			this.imageListToolbars.Images.SetKeyName(53, "");
			this.imageListToolbars.Images.SetKeyName(54, "");
			this.imageListToolbars.Images.SetKeyName(55, "");
			this.imageListToolbars.Images.SetKeyName(56, "");
			this.imageListToolbars.Images.SetKeyName(57, "");
			this.imageListToolbars.Images.SetKeyName(58, "");
			this.imageListToolbars.Images.SetKeyName(59, "");
			this.imageListToolbars.Images.SetKeyName(60, "");
			this.imageListToolbars.Images.SetKeyName(61, "");
			this.imageListToolbars.Images.SetKeyName(62, "");
			this.imageListToolbars.Images.SetKeyName(63, "");
			this.imageListToolbars.Images.SetKeyName(64, "");
			this.imageListToolbars.Images.SetKeyName(65, "");
			this.imageListToolbars.Images.SetKeyName(66, "");
			this.imageListToolbars.Images.SetKeyName(67, "");
			this.imageListToolbars.Images.SetKeyName(68, "ADD.ICO");
			this.imageListToolbars.Images.SetKeyName(69, "easyQuiltPatterns.ico");
			this.imageListToolbars.Images.SetKeyName(70, "zalteRex.ico");
			this.imageListToolbars.Images.SetKeyName(71, "easySewingPatterns.ico");
			// 
			// suiteStatusBar
			// 
			this.suiteStatusBar.Dock = System.Windows.Forms.DockStyle.None;
			this.suiteStatusBar.Location = new System.Drawing.Point(0, 435);
			this.suiteStatusBar.Name = "suiteStatusBar";
			this.suiteStatusBar.ShowPanels = true;
			this.suiteStatusBar.Size = new System.Drawing.Size(696, 22);
			this.suiteStatusBar.TabIndex = 27;
			// 
			// FormeasySuite
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.ClientSize = new System.Drawing.Size(1105, 0);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panelOptions);
			this.Controls.Add(this.splitter2);
			this.Controls.Add(this.panelAssociations);
			this.Controls.Add(this.suiteStatusBar);
			this.Controls.Add(this.panelToolBar);
			this.HelpButton = true;
			this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TableOfContents);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.Menu = this.mainMenueasySuite;
			this.Name = "FormeasySuite";
			this.helpProvider1.SetShowHelp(this, true);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Easy Organizer Suite";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Closing);
			this.Load += new System.EventHandler(this.Form_Load);
			this.MdiChildActivate += new System.EventHandler(this.Form_MdiChildActivated);
			this.Resize += new System.EventHandler(this.Form_Resize);
			this.panelToolBar.ResumeLayout(false);
			this.panelToolBar.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region "Start"
		/// <summary>
		/// Windows Forms and the COM converter both need the UI thread to be single-threaded
		/// apartment.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			try
			{
				// The handlers are registered before any form is created. ThreadException catches
				// exceptions on the UI thread, and the AppDomain handler catches exceptions thrown
				// on other threads.
				Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
				// CatchException sends UI-thread exceptions to Application_ThreadException instead
				// of letting them end the process unhandled.
				Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
				AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(LastChanceHandler);

				// The list includes this process itself, so a length above 1 means at least one
				// other process with the same name is running.
				Process[] allProcesses = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);

				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);

				if( allProcesses.Length > 1 )
				{
					Process currentProcess = Process.GetCurrentProcess();

					// Process.ToString includes the process name in parentheses. A name ending in
					// .vshost skips the one-instance rule and starts the form directly.
					if( currentProcess.ToString().EndsWith(".vshost)") )
					{
						Application.Run(new FormeasySuite());
					}
					else
					{
						// An administrator ends every other instance and continues starting up.
						// Any other user gets a message, the first listed instance is maximized
						// and brought forward, and this process quits.
						WindowsPrincipal wp = new WindowsPrincipal(WindowsIdentity.GetCurrent());
						bool isAdmin = wp.IsInRole(WindowsBuiltInRole.Administrator);
						bool shouldQuitProgram = true;

						// Failures while ending another process are swallowed, so the new instance
						// starts even if an old one survives.
						if( isAdmin )
						{
							shouldQuitProgram = false;

							foreach( Process p in allProcesses )
							{
								if( p.Id != currentProcess.Id )
								{
									try
									{
										p.Kill();
									}
									catch
									{}
								}
							}
						}
						else
						{
							// Errors from the message box or the window calls are swallowed,
							// because this process quits anyway.
							try
							{
								MessageBox.Show("Only one instance of Easy Organizer Suite can be run at a time.");
								ShowWindow(allProcesses[0].MainWindowHandle, SW_SHOWMAXIMIZED);
								SetForegroundWindow(allProcesses[0].MainWindowHandle);
							}
							catch( System.Exception )
							{}
						}

						// Application.Exit is called before Run has started, so Main simply
						// returns and the process ends.
						if( shouldQuitProgram )
						{
							Application.Exit();
						}
						else
						{
							Application.Run(new FormeasySuite());
						}
					}
				}
				else
				{
					Application.Run(new FormeasySuite());
				}
			}
			catch( System.Exception ex )
			{
				// An exception that escapes Run or the startup checks gets the same treatment as a
				// terminating unhandled exception: it is logged, the error dialog is shown, all
				// files are saved and the process exits.
				LastChanceHandler(new object(), new UnhandledExceptionEventArgs(ex, true));
			}
		}
			#endregion

		#region "Event Handling"
		/// <summary>
		/// Every call ends the process: the finally block runs File &gt; Save All on a new FileMenu
		/// and then calls Environment.Exit(0), even when IsTerminating is false.
		/// </summary>
		static void LastChanceHandler(object sender, UnhandledExceptionEventArgs args)
		{
			ErrorLogger errorLogger = new ErrorLogger();

			try
			{
				try
				{
					// If ExceptionObject is not an Exception, the cast throws. The inner catch
					// logs that failure, and the finally block still saves and exits.
					System.Exception e = (System.Exception) args.ExceptionObject;
					errorLogger.LogError("", "", "UNHANDLED EXCEPTION: " + e.Message + Environment.NewLine + "Exception String: " + e.ToString(),
						e.StackTrace, e);

					// The UnhandledException dialog is shown only when the runtime reports that it
					// is terminating. A non-terminating exception is only logged before the exit.
					if(args.IsTerminating)
					{
						errorLogger.LogError("", "", "The application is terminating.", "", e);

						UnhandledException unhandledException;
						using (unhandledException = new UnhandledException())
						{
							unhandledException.ShowDialog();
						}
					}
					else
					{
						errorLogger.LogError("", "", "The application is not terminating.", "", e);
					}
				}
				catch(Exception e)
				{
					errorLogger.LogError(MODULENAME, "LastChanceHandler()", "UNHANDLED EXCEPTION in unhandled exception handler: " + e.Message
						+ Environment.NewLine + "Exception String: " + e.ToString(),
						e.StackTrace, e);
				}
			}
			finally
			{
				// This runs even if the logging above failed. A fresh FileMenu is used because
				// this static handler has no reference to the form's own menu utilities.
				FileMenu fileMenu = new FileMenu();

				fileMenu.menuItemFileSaveAll_Click(new object(), new EventArgs());

				// The exit code is 0 whatever the error was.
				Environment.Exit(0);
			}
		}

		/// <summary>
		/// Every UI-thread exception that reaches this handler is fatal: it is logged, the dialog
		/// is shown, all files are saved and Environment.Exit(0) ends the process.
		/// </summary>
		static void Application_ThreadException(object sender, ThreadExceptionEventArgs t) 
		{     
			ErrorLogger errorLogger = new ErrorLogger();

			try
			{
				try
				{

					System.Exception e = t.Exception;
					errorLogger.LogError("", "", "UNHANDLED EXCEPTION: " + e.Message + Environment.NewLine + "Exception String: " + e.ToString(),
						e.StackTrace, e);
					UnhandledException unhandledException;
					// The using block disposes the dialog after the modal ShowDialog returns.
					using (unhandledException = new UnhandledException())
					{
						unhandledException.ShowDialog();
					}
				}         
				catch 
				{             
					errorLogger.LogError(MODULENAME, "Application_ThreadException()", "UNHANDLED EXCEPTION in Application_ThreadException: " + t.Exception.Message + Environment.NewLine
						+ "Exception String: " + t.Exception.ToString(),
						t.Exception.StackTrace, t.Exception);
				}
			}
			finally
			{
				FileMenu fileMenu = new FileMenu();

				fileMenu.menuItemFileSaveAll_Click(new object(), new EventArgs());

				Environment.Exit(0);
			}
		}
		#endregion

		#region "Event Methods"
		/// <summary>
		/// Startup is a chain of steps, and each step runs only while bValid is still true:
		/// checking system components, Initialize, LoadMenus, the config, the preferences, the
		/// backup, and the update check. After that the window and COM variables are set up, and
		/// finally the default module or the selector is opened.
		/// </summary>
		private void Form_Load(object sender, System.EventArgs e)
		{
			try
			{
				panelOptions.Dock = DockStyle.Left;
				openFileDialog = new OpenFileDialog();
				bool bValid = true;

				// The form stays hidden while the splash screen is shown. Module opening or the
				// selector path makes it visible again.
				this.Visible = false;

				// The splash form's parent must be set before ShowSplashScreen.
				moduleManager.threadedSplashForm.mdiParent = this;

				Modules modules = new Modules();
				DataTable modulesDataTable = modules.Load();

				// Licenses needs moduleManager's config before Load is called. Both tables are
				// passed to the splash screen.
				Licenses licenses = new Licenses();
				licenses.config_System = this.moduleManager.config_System;
				DataTable licensesDataTable = licenses.Load();

				moduleManager.threadedSplashForm.ShowSplashScreen(this.currentModuleID, modulesDataTable, licensesDataTable);
				
				moduleManager.threadedSplashForm.updateSplashScreen("Checking System Components ...");

				// If moduleManager were null, bValid would keep its starting value of true and
				// startup would continue without the component check.
				if( moduleManager != null )
				{
					bValid = moduleManager.CheckSystemComponents();
				}

				if( bValid )
				{
					moduleManager.threadedSplashForm.updateSplashScreen("Initializing ...");
					bValid = Initialize();
				}
 
				if( bValid )
				{
					moduleManager.threadedSplashForm.updateSplashScreen("Loading Menus ...");
					bValid = LoadMenus();
				}

				if( bValid )
				{
					moduleManager.threadedSplashForm.updateSplashScreen("Loading System Config ...");
					bValid = this.LoadSystemConfig();
				}

				if( bValid)
				{
					moduleManager.threadedSplashForm.updateSplashScreen("Loading System Preferences ...");
					bValid = this.LoadSystemPreferences();
				}
				
				// The backup and the update check share this block. The result of autoUpdate
				// decides whether startup goes on.
				if( bValid )
				{
					if( moduleManager != null )
					{
						moduleManager.threadedSplashForm.updateSplashScreen("Checking for Auto Backup ...");
						bValid = moduleManager.AutoBackup();
					}

					moduleManager.threadedSplashForm.updateSplashScreen("Checking For Updates ...");
					// autoUpdate returns false when the update wizard has disposed this form. The
					// rest of startup is then skipped.
					bValid = autoUpdate();
				}

				if( bValid )
				{
					mainModule = new easyModule();

					// A default ID of 0 means no default module is set, and the module selector
					// opens instead.
					int defaultModuleID = 0;

					if( moduleManager != null )
					{
						defaultModuleID = moduleManager.GetDefaultModuleID();
					}

					moduleManager.threadedSplashForm.updateSplashScreen("Initializing Window ...");
					// InitializeWindow has already run once inside Initialize. This second call
					// applies the saved window state again after the menus, config and update
					// steps.
					InitializeWindow();

					moduleManager.threadedSplashForm.updateSplashScreen("Initializing Variables ...");
					bValid = InitializeVariables();

					// isForceClosing can be set during startup by InitializeWindow, setMargins or
					// HasPrivileges.
					if( isForceClosing )
					{
						this.Close();
					}

					// The splash screen is closed before any module or selector window appears.
					// The finally block calls CloseSplashScreen again on every path.
					moduleManager.threadedSplashForm.CloseSplashScreen();

					if( bValid )
					{
						if( defaultModuleID == 0 )
						{
							if( moduleManager != null )
							{
								moduleManager.OpenModuleSelecter();
							}
						}
						else
						{
							this.SetCurrentModule(defaultModuleID);
						}
					}
				}

				if( bValid )
				{
					if( moduleManager != null )
					{
						moduleManager.UpdateCurrentProcessPanel("");
					}
				}
			}
			catch(System.MissingFieldException Excep)
			{
				// A MissingFieldException or an OleDbException ends the session cleanly: it is
				// logged, the user sees a message and the form closes. Any other exception is
				// logged and rethrown to the handlers set up in Main.
				errorLogger.LogError(MODULENAME, "Form_Load()", Excep.Message, Excep.StackTrace, Excep);

				string errorMessage =  "One of the system files has a missing field.  The program cannot continue and must close.  " + Environment.NewLine
					+ "Please reinstall the program to get a clean system file." + Environment.NewLine + Environment.NewLine
					+ "DETAILS:  " + (Excep.Message);
				MessageBox.Show(null, errorMessage, "Application terminating", MessageBoxButtons.OK);
				this.Close();
			}
			catch(System.Data.OleDb.OleDbException Excep)
			{
				// OleDb errors here are reported to the user as a corrupted database.
				errorLogger.LogError(MODULENAME, "Form_Load()", Excep.Message, Excep.StackTrace, Excep);

				string errorMessage =  "The database has been corrupted." + Environment.NewLine
					+ Environment.NewLine + "DETAILS:  " + (Excep.Message);
				MessageBox.Show(null, errorMessage, "Application terminating", MessageBoxButtons.OK);
				this.Close();
			}
			catch(System.Exception Excep)
			{
				// throw without an argument keeps the original stack trace for the handlers set up
				// in Main.
				errorLogger.LogError(MODULENAME, "Form_Load()", Excep.Message, Excep.StackTrace, Excep);
				throw;
			}
			finally
			{
				// The splash screen is closed on success, on every caught error and before the
				// rethrow, so it can never stay on screen over a failed startup.
				if(moduleManager != null && moduleManager.threadedSplashForm != null)
				{
					moduleManager.threadedSplashForm.CloseSplashScreen();
				}
			}
		}

		/// <summary>
		/// Copies the update state from moduleManager so the wizard can read it from this form.
		/// An update check blocks startup only when the update the wizard ran has closed the suite.
		/// </summary>
		private bool autoUpdate()
		{
			bool bValid = false;

			// moduleManager reads this ID during the update check. At this point in Form_Load this
			// form has not opened a module yet.
			moduleManager.CurrentModuleID = this.currentModuleID;
			bool isCheckForUpdatesNeeded = false;

			if( moduleManager != null )
			{
				isCheckForUpdatesNeeded = moduleManager.IsCheckForUpdatesNeeded();
			}

			if( isCheckForUpdatesNeeded )
			{
				bool bUpdateAvailable = false;

				if( moduleManager != null )
				{
					// IsUpdateAvailable fills moduleManager's update fields, so they are copied
					// only after that call.
					bUpdateAvailable = moduleManager.IsUpdateAvailable();
					this.isUpdateNeeded = moduleManager.isUpdateNeeded;
					this.isUpdateAllowed = moduleManager.isUpdateAllowed;
					this.latestBuildDate = moduleManager.latestBuildDate;
					this.latestVersion = moduleManager.latestVersion;
					this.latestBuild = moduleManager.latestBuild;
				}

				if( bUpdateAvailable )
				{
					this.openCheckForUpdates();
				}

				// An update the wizard ran has closed the suite: startup stops, and the closed window's
				// menu is taken off, which Mono would set on it again after Load.
				bValid = !this.IsDisposed;
				if( !bValid )
				{
					this.Menu = null;
				}
			}
			else
			{
				bValid = true;
			}
			
			return bValid;
		}

		/// <summary>
		/// Forwards activation to the current module, if there is one. Errors are logged and not
		/// rethrown, so a failing module cannot break activation.
		/// </summary>
		public virtual void Form_Activated(object sender, System.EventArgs e)
		{
			try
			{
				if( this.CurrentModule != null )
				{
					this.CurrentModule.Form_Activate(sender, e);
				}
			}
			catch(Exception Excep)
			{
				errorLogger.LogError(MODULENAME, "Form_Activated()", Excep.Message, Excep.StackTrace, Excep);
			}
		}

		/// <summary>
		/// The module is reactivated only while some child window is active. When the last child
		/// closes, ActiveMdiChild is null and nothing is called.
		/// </summary>
		public virtual void Form_MdiChildActivated(object sender, System.EventArgs e)
		{
			try
			{
				if( this.ActiveMdiChild != null )
				{
					if( this.CurrentModule != null )
					{
						this.CurrentModule.Activate();
					}
				}
			}
			catch(Exception Excep)
			{
				errorLogger.LogError(MODULENAME, "Form_MdiChildActivated()", Excep.Message, Excep.StackTrace, Excep);
			}
		}

		/// <summary>
		/// Sizes the options panel to the client height less the status bar, lays the toolbars out
		/// again, and has the status bar resize itself.
		/// </summary>
		public void Form_Resize(object sender, System.EventArgs e)
		{
			int offset = 30;
			int statusBarHeight = 0;

			statusBarHeight = 0;

			if(this.suiteStatusBar != null)
			{
				// Despite its name, this value is the height left for the options panel. For
				// example, a client height of 700 with a 22-pixel status bar gives 678.
				statusBarHeight = this.ClientSize.Height - this.suiteStatusBar.Height;
			}
			
			if(panelOptions.Height != statusBarHeight)
			{
				panelOptions.Height = statusBarHeight;
			}

			panelToolBar_Resize();

			int panelOptionsWidth = panelOptions.Width - offset/6;
			
			if(this.suiteStatusBar != null)
			{
				// The status bar is given the left edge of splitter1, so its layout can follow the
				// width of the options panel.
				this.suiteStatusBar.ResizeStatusBar(this.ClientSize.Height, this.ClientSize.Width, this.splitter1.Left);
			}
		}

		/// <summary>
		/// Unless isForceClosing is set, this runs the backup when moduleManager says one is due,
		/// saves the preferences and drops the converter. In every case the current module then
		/// gets its own closing call.
		/// </summary>
		private void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				// A forced close skips the backup and the preference save, so preferences that
				// were missing or broken at startup are not written back.
				if(!isForceClosing)
				{
					bool bAutoBackup = false;

					if( moduleManager != null )
					{
						bAutoBackup = moduleManager.IsAutoBackupNeeded();
					}

					if(bAutoBackup)
					{
						if( moduleManager != null )
						{
							moduleManager.BackupUserDataFiles();
						}
					}

					this.SetPreferences();
					this.embroideryDesignConverter = null;
				}

				if( this.currentModule != null )
				{
					// The module receives a new CancelEventArgs, so setting Cancel inside the
					// module does not stop the suite from closing.
					this.currentModule.Form_Closing(new object(), new System.ComponentModel.CancelEventArgs());
				}
			}
			catch(Exception Excep)
			{
				errorLogger.LogError(MODULENAME, "Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)", Excep.Message, Excep.StackTrace, Excep);
			}
		}
		#endregion

		#region "Initialization"

		/// <summary>
		/// The session ID comes first, and each later step runs only while bValid is true. Only
		/// InitializeSessionID and InitializeWindow can change bValid. The form, toolbar, printer
		/// and dialog setup steps leave it as it is.
		/// </summary>
		protected bool Initialize()
		{
			bool bValid = false;

			if( moduleManager != null )
			{
				// If moduleManager is null, bValid stays false and none of the later steps run.
				bValid = moduleManager.InitializeSessionID();
				this.sessionID = moduleManager.SessionID;
			}

			if(bValid)
			{
				bValid = this.InitializeWindow();
			}

			if(bValid)
			{
				this.InitializeForm();
			}

			if( bValid )
			{
				this.InitializeToolbar();
			}

			if(bValid)
			{
				this.InitializePrinterSettings();
			}

			if(bValid)
			{
				if( moduleManager != null )
				{
					moduleManager.InitializePrintPreviewDialog();
				}
			}

			if(bValid)
			{
				if( moduleManager != null )
				{
					moduleManager.InitializePrintDialog();
				}
			}

			if( bValid )
			{
				if( this.suiteStatusBar != null )
				{
					this.suiteStatusBar.progressBar.Visible = false;
				}
			}

			return bValid;
		}

		/// <summary>
		/// Applies the saved or default location, size, window state and options panel width. A
		/// null saved location is treated as unusable preferences, and the form force-closes.
		/// </summary>
		protected bool InitializeWindow()
		{
			bool bValid = false;

			try
			{
				if(moduleManager != null)
				{
					if(moduleManager.systemPreference != null)
					{
						// Closing here with isForceClosing set keeps Form_Closing from saving the
						// bad preferences back.
						if(moduleManager.systemPreference.MainWindow_Location == null)
						{
							this.isForceClosing = true;
							this.Close();
							return false;
						}

						// The defaults use the same text format that SetMainWindowPreferences
						// writes, which is Point.ToString and Size.ToString, so setWindow can
						// parse both.
						string main_location = "{X=1,Y=1}";
						string main_size = "{Width=864, Height=691}";
						string main_windowState = "normal";
						string main_panelSize = "{Width=288, Height=637}";

						// When the user chose not to remember the window, the defaults above are
						// used and the saved values are ignored.
						if(moduleManager.systemPreference.RememberMainWindowSizeAndPosition)
						{
							main_location = moduleManager.systemPreference.MainWindow_Location;
							main_size = moduleManager.systemPreference.MainWindow_Size;
							main_windowState = moduleManager.systemPreference.MainWindow_WindowState;
							main_panelSize = moduleManager.systemPreference.MainWindow_PanelSize;
						}

						setWindow(this, main_location, main_size, main_windowState, main_panelSize);

						if(!moduleManager.systemPreference.RememberMainWindowSizeAndPosition)
						{
							FormWindowState formWindowState = this.WindowState;
							this.WindowState = FormWindowState.Maximized;
							this.WindowState = formWindowState;
						}
					
						// The window never starts minimized. A saved minimized state is shown
						// maximized instead.
						if(this.WindowState == FormWindowState.Minimized)
						{
							this.WindowState = FormWindowState.Maximized;
						}

						panelOptions.Visible = true;

						panelAssociations.Visible = true;
					}
				}
			}
			catch(System.InvalidOperationException Excep)
			{
				// An InvalidOperationException brings up the Access DB engine alert. While the
				// alert returns true, this method calls itself again and retries the whole setup.
				errorLogger.LogError(MODULENAME, "InitializeWindow()", Excep.Message, Excep.StackTrace, Excep);

				if( moduleManager != null )
				{
					bValid = moduleManager.openAccessDBEngineAlert();
				}

				if(bValid)
				{
					bValid = this.InitializeWindow();
				}
			}
			catch(System.Data.OleDb.OleDbException Excep)
			{
				// An OleDbException while reading the preferences means the Access DB engine is
				// too old. The user is told to update it by hand, and the form closes.
				errorLogger.LogError(MODULENAME, "InitializeWindow()", Excep.Message, Excep.StackTrace, Excep);
				string message = "The Access DB Engine is not up to date.  Please run the update program manually.  You can find more information on our website at http://www.product-site.example/HowTo/HowToUpdateManually.";

				if( moduleManager != null )
				{
					moduleManager.DisplayMessage(message, "Installation Error", MessageBoxButtons.OK);
				}
				
				this.Close();
			}
			catch(Exception Excep)
			{
				errorLogger.LogError(MODULENAME, "InitializeWindow()", Excep.Message, Excep.StackTrace, Excep);
			}

			bValid = true;

			return bValid;
		}

		/// <summary>
		/// Sizes the status bar from the form width and the options panel width, creates the tool
		/// tips, sets the title and points the help provider at the help file.
		/// </summary>
		protected void InitializeForm()
		{
			string fullName = "";

			if( moduleManager != null )
			{
				moduleManager.InitializeStatusBar(this.Width, panelOptions.Width);
				fullName = moduleManager.GetFriendlyFullProgramName();
			}

			setToolTips();

			// The trademark sign is removed from the title, so "Name™ Suite" becomes "Name Suite".
			// If moduleManager is null, fullName stays empty and so does the title.
			this.Text = fullName.Replace("™", "");

			this.InitializeHelpProvider();
		}

		/// <summary>
		/// Pins the toolbar panel to the top left and gives it a height of 32 pixels. The filler
		/// toolbar stretches to the right edge: a client width of 1105 with the filler at 392 gives
		/// a width of 713.
		/// </summary>
		protected void InitializeToolbar()
		{
			try
			{
				int imageSize = 16;
				int toolBarHeight = 32;

				this.panelToolBar.Size = new Size(ClientSize.Width, toolBarHeight);
				// This width is only a first guess. panelToolBar_Resize later resets the filler to
				// end 5 pixels short of the panel's edge.
				this.toolBarFiller.Size = new Size(ClientSize.Width - this.toolBarFiller.Left, toolBarHeight);

				Point origin = new Point(0, 0);

				if(this.panelToolBar.Location != origin)
				{
					this.panelToolBar.Location = origin;
				}

				panelToolBar.Width = ClientSize.Width;

				panelToolBar.BringToFront();
				panelToolBar.Refresh();
				this.Refresh();
			}
			catch(System.Exception Excep)
			{
				errorLogger.LogError(MODULENAME, "InitializeToolbar()", Excep.Message, Excep.StackTrace, Excep);
			}
		}

		/// <summary>
		/// A new provider replaces the one from the designer, and its namespace becomes the program
		/// directory joined to the configured help file name.
		/// </summary>
		protected void InitializeHelpProvider()
		{
			this.helpProvider1 = new HelpProvider();

			if(moduleManager != null)
			{
				if(this.helpProvider1 != null)
				{
					if(moduleManager.config_System != null)
					{
						// The two strings are joined without a separator, so Directory_Program
						// must end with one for the path to be valid. The same applies to the Help
						// menu handlers.
						this.helpProvider1.HelpNamespace = moduleManager.config_System.Directory_Program + moduleManager.config_System.File_Help;
					}
					
					this.helpProvider1.SetHelpNavigator(this, HelpNavigator.TableOfContents);
				}
			}
		}

		public void InitializeData()
		{}
		#endregion

		#region "Form Methods"
		/// <summary>
		/// The argument is cast to Control, so passing anything else throws InvalidCastException.
		/// </summary>
		public void AddControlToOptionsPanel(Object newObject)
		{
			this.panelOptions.Controls.Add((System.Windows.Forms.Control) newObject);
		}

		/// <summary>
		/// Parses strings in the Point and Size ToString format. For example, "{X=10,Y=20}" splits
		/// at the comma into "{X=10" and "Y=20}", which gives 10 and 20.
		/// </summary>
		private void setWindow(System.Windows.Forms.Form form, string Location, string size, string strWindowState, string panelSize)
		{
			if(form != null)
			{
				string locationDelimiter = ",";
				char[] chars;
				string[] parts;

				chars = locationDelimiter.ToCharArray();
				// A string without a comma leaves parts with a single entry, and parts[1] then
				// throws IndexOutOfRangeException. InitializeWindow's general catch logs that
				// error.
				parts = Location.Split(chars);

				string xValue = parts[0];
				int x = Convert.ToInt32(xValue.Replace("{X=", ""));

				string yValue = parts[1];
				// Negative positions parse as well: "{X=-8" becomes -8. The leading space in "
				// Height=691}" is accepted by Convert.ToInt32.
				int y = Convert.ToInt32(yValue.Replace("Y=", "").Replace("}", ""));

				// The saved place wins over the designer's CenterScreen, which some runtimes apply
				// only after Load.
				form.StartPosition = FormStartPosition.Manual;
				form.Location = new System.Drawing.Point(x, y);

				parts = size.Split(chars);

				string widthValue = parts[0];
				int width = Convert.ToInt32(widthValue.Replace("{Width=", ""));

				string heightValue = parts[1];
				int height = Convert.ToInt32(heightValue.Replace("Height=", "").Replace("}", ""));

				form.Size = new System.Drawing.Size(width, height);

				// Panel sizes apply only to the main form. Every other form gets only its
				// location, size and window state.
				if(form == this)
				{
					parts = panelSize.Split(chars);

					widthValue = parts[0];
					width = Convert.ToInt32(widthValue.Replace("{Width=", ""));

					heightValue = parts[1];
					height = Convert.ToInt32(heightValue.Replace("Height=", "").Replace("}", ""));

					// A saved panel width of 0 or less would hide the options panel, so it is
					// reset to 100 pixels.
					if(width <= 0)
					{
						width = 100;
					}

					// Both side panels get the height that is left between the toolbar panel and
					// the status bar.
					panelOptions.Size = new Size(width, this.ClientSize.Height - this.panelToolBar.Height
						- this.suiteStatusBar.Height);
					panelOptions.Visible = true;

					panelAssociations.Size = new Size(174, this.ClientSize.Height - this.panelToolBar.Height - this.suiteStatusBar.Height);
					panelAssociations.Visible = true;
				}

				if( moduleManager != null )
				{
					// The state string is lowercased before moduleManager maps it, so "Maximized"
					// and "maximized" give the same result.
					form.WindowState = moduleManager.SetWindowStateString(strWindowState.ToLower());
				}
			}
		}

		/// <summary>
		/// Switches modules: the current module is closed through moduleManager and its menu
		/// handlers are removed, then the new module is opened. Afterwards the cursor is reset on
		/// the new module's parent.
		/// </summary>
		public void SetCurrentModule(int moduleID)
		{
			if(this.CurrentModule != null)
			{
				easyModule previousModule = this.CurrentModule;

				// previousModuleID is recorded before the close, so that OpenModule can fall back
				// to this module if the activation wizard refuses the new one.
				this.previousModuleID = this.currentModuleID;

				if( moduleManager != null )
				{
					moduleManager.CloseModule(previousModule, previousModuleID);
				}
				// The old module's click handlers must come off the shared suite menus before the
				// new module adds its own. Otherwise one click would reach both modules.
				previousModule.RemoveMenuClickEvents();
				
				bool bSuccessful = OpenModule(moduleID);
			}
			else
			{
				OpenModule(moduleID);
			}

			if(this.CurrentModule != null)
			{
				if(this.CurrentModule.mdiParent != null)
				{
					this.CurrentModule.mdiParent.Cursor = System.Windows.Forms.Cursors.Default;
				}
			}
		}

		/// <summary>
		/// The result of the activation wizard decides the path. OK builds and loads the module,
		/// Retry shows the selector, and any other answer falls back to the previous module or
		/// closes the suite. Only the OK path returns true.
		/// </summary>
		public bool OpenModule(int moduleID)
		{
			bool bValid = false;
			DialogResult dialogResult = System.Windows.Forms.DialogResult.None;

			if( moduleManager != null )
			{
				// moduleManager sets currentModuleMode while the wizard runs, so the mode is
				// copied right after the call.
				dialogResult = moduleManager.OpenActivationWizard(moduleID);
				this.currentModuleMode = moduleManager.currentModuleMode;
			}

			if(dialogResult == DialogResult.OK)
			{
				// ModulePicker is built from moduleManager's four tables. If moduleManager were
				// null this line would throw, even though the checks around it allow null.
				ModulePicker modulePicker = new ModulePicker(moduleManager.modulesDataTable, moduleManager.licensesDataTable,
					moduleManager.usersDataTable, moduleManager.chartTypesDataTable);
				currentModule = modulePicker.GetCurrentModule(moduleID, this.suiteStatusBar, this, this.sessionID, openFileDialog,
					moduleManager.threadedSplashForm);

				if(currentModule != null)
				{
					// The suite's one config holds the open module's settings (its name in About and
					// Check For Updates), not those of the module whose trial began last.
					this.systemConfig_System.LoadByModule(moduleID);
					currentModule.systemConfig_System = this.systemConfig_System;

					if( moduleManager != null )
					{
						moduleManager.currentModule = currentModule;

						if(moduleManager.moduleSelecter != null)
						{
							moduleManager.moduleSelecter.currentModule = currentModule;
						}
					}

					currentModule.currentModuleID = moduleID;
					currentModuleID = moduleID;
					this.Tag = moduleID;

					currentModule.currentMode = currentModuleMode;
					// The enum's name is parsed back to get its number. For example, a mode whose
					// value is 2 gives currentModeNumber 2.
					currentModule.currentModeNumber = (int) Enum.Parse(typeof(easyModule.Mode), this.currentModuleMode.ToString());

					//optimize charts used: the module's menus are hooked anew, since the earlier module's
					// handlers were taken off the suite's menus when it closed (SetCurrentModule).
					if(previousOpenedModuleIDsList.IndexOf(delimiter + moduleID + delimiter) == -1)
					{
						// A module is marked as not opened before only the first time it is opened
						// during this form's lifetime. Later opens leave the value the module
						// already has.
						currentModule.modulePreviouslyOpened = false;
						previousOpenedModuleIDsList = previousOpenedModuleIDsList + delimiter + moduleID + delimiter;
					}
				}

				modulePicker = null;

				if( currentModule != null )
				{
					// The shared config, preferences and converter are set before the module's
					// Form_Load, so its load code can use them. SetMdiParent comes after the load.
					currentModule.systemConfig_System = this.systemConfig_System;
					currentModule.systemPreference = this.systemPreference;
					currentModule.embroideryDesignConverter = this.embroideryDesignConverter;

					// The module is loaded with a new object as its sender, not with this form.
					currentModule.Form_Load(new object(), new EventArgs());
					currentModule.SetMdiParent(this);

					// The selector gives way to the module's windows. While a maximized window
					// stays in front, Mono shows a copy of the menus taken when it was maximized,
					// so the module's own menu items would not show.
					if(moduleManager != null && moduleManager.moduleSelecter != null && !moduleManager.moduleSelecter.IsDisposed)
					{
						moduleManager.moduleSelecter.Close();
					}
				}

				panelOptions.Visible = true;
				panelAssociations.Visible = true;

				bValid = true;
			}
			else if(dialogResult == DialogResult.Retry)
			{
				// Retry means the user asked to pick another module. The selector opens and
				// nothing is changed.
				if( moduleManager != null )
				{
					moduleManager.OpenModuleSelecter();
				}
				return false;
			}
			else
			{
				// A previousModuleID of 0 means there is nothing to fall back to. If only one
				// module is active the suite closes. Otherwise the selector opens and the suite is
				// brought forward.
				if(this.previousModuleID == 0)
				{
					int numberOfActiveModules = 0;

					if( moduleManager != null )
					{
						numberOfActiveModules = moduleManager.GetNumberOfActiveModules();
					}

					// With exactly one active module there is nothing else to choose, so closing
					// is the only way out.
					if(numberOfActiveModules == 1)
					{
						this.Close();
					}
					else
					{
						if( moduleManager != null )
						{
							moduleManager.UpdateCurrentProcessPanel("");
							moduleManager.OpenModuleSelecter();
							this.Visible = true;
							this.BringToFront();
						}
					}
				}
				else
				{
					// Falls back to the module that was open before. That module was already
					// closed, and previousModuleID is cleared first, so a second refusal goes to
					// the selector path above.
					int fallbackModuleID = this.previousModuleID;
					this.previousModuleID = 0;
					this.currentModule = null;
					this.SetCurrentModule(fallbackModuleID);
				}
			}
			
			return bValid;
		}
		#endregion

		#region "toolbars"
		#region " LoadMenus "
		/// <summary>
		/// Each menu utility adds its items to a new shared context menu, in the order File, Edit,
		/// View, Tools, Modules, Window, Help. Once one loader fails, the &amp;&amp; skips the
		/// rest. The toolbar layout runs in every case.
		/// </summary>
		protected bool LoadMenus()
		{
			this.ContextMenu = new System.Windows.Forms.ContextMenu();

			// Every LoadMenu_ method in this file returns true, so the chain can only stop through
			// an exception.
			bool bValid = LoadMenu_File();

			if(bValid
				&& LoadMenu_Edit())
			{}
			else
			{
				bValid = false;
			}

			if(bValid
				&& LoadMenu_View())
			{}
			else
			{
				bValid = false;
			}

			if(bValid
				&& LoadMenu_Tools())
			{}
			else
			{
				bValid = false;
			}

			if(bValid
				&& LoadMenu_Modules())
			{}
			else
			{
				bValid = false;
			}

			if(bValid
				&& LoadMenu_Window())
			{}
			else
			{
				bValid = false;
			}

			if(bValid
				&& LoadMenu_Help())
			{}
			else
			{
				bValid = false;
			}

			// The toolbars are laid out again now that their buttons have set their widths.
			panelToolBar_Resize();

			return bValid;
		}

		/// <summary>
		/// Builds the File items, buttons and context items, then adds each group only when it
		/// contains no null entry. The utility is also handed to moduleManager so other code can
		/// reach it.
		/// </summary>
		protected bool LoadMenu_File()
		{
			this.fileMenuUtility = new FileMenu(this.toolBarFile);
			this.fileMenuUtility.CreateMenuItems();
			this.fileMenuUtility.CreateToolBarButtons();
			this.fileMenuUtility.CreateContextMenuItems();

			// The lookup uses the exact designer text "&File". If that text changed, the lookup
			// would return null and the AddRange below would throw NullReferenceException.
			MenuItem mainMenuFile = GetMainMenuItem(this.Menu, "&File");

			// hasNullObjects also returns true for a null array, so a utility that created no
			// items is skipped without error.
			if(!hasNullObjects(this.fileMenuUtility.menuItems))
			{
				mainMenuFile.MenuItems.AddRange(this.fileMenuUtility.menuItems);
			}

			if(!hasNullObjects(this.fileMenuUtility.toolBarButtons))
			{
				this.toolBarFile.Buttons.AddRange(this.fileMenuUtility.toolBarButtons);
			}

			if(this.fileMenuUtility.contextMenuItems != null)
			{
				if(this.fileMenuUtility.contextMenuItems.Length > 0)
				{
					if(!hasNullObjects(this.fileMenuUtility.contextMenuItems))
					{
						this.ContextMenu.MenuItems.AddRange(this.fileMenuUtility.contextMenuItems);
					}
				}
			}

			this.toolBarFile.Location = new System.Drawing.Point(0, 0);

			if( moduleManager != null )
			{
				moduleManager.fileMenuUtility = this.fileMenuUtility;
			}

			return true;
		}

		protected bool LoadMenu_Edit()
		{
			this.editMenuUtility = new QuanoLix.easySuite.Controllers.MenuUtility.EditMenu(this.toolBarEdit);
			this.editMenuUtility.CreateMenuItems();
			this.editMenuUtility.CreateToolBarButtons();
			this.editMenuUtility.CreateContextMenuItems();

			MenuItem mainMenuEdit = GetMainMenuItem(this.Menu, "&Edit");

			if(!hasNullObjects(this.editMenuUtility.menuItems))
			{
				mainMenuEdit.MenuItems.AddRange(this.editMenuUtility.menuItems);
			}

			if(!hasNullObjects(this.editMenuUtility.toolBarButtons))
			{
				this.toolBarEdit.Buttons.AddRange(this.editMenuUtility.toolBarButtons);
				// The Edit toolbar grows by 10 pixels once its buttons are added.
				this.toolBarEdit.Size = new Size(this.toolBarEdit.Size.Width + 10, this.toolBarEdit.Size.Height);
			}

			if(this.editMenuUtility.contextMenuItems != null )
			{
				if(this.editMenuUtility.contextMenuItems.Length > 0)
				{
					if(!hasNullObjects(this.editMenuUtility.contextMenuItems))
					{
						this.ContextMenu.MenuItems.AddRange(this.editMenuUtility.contextMenuItems);
					}
				}
			}

			// This places Edit right after File. panelToolBar_Resize later adds a 5-pixel gap
			// between them.
			this.toolBarEdit.Location = new System.Drawing.Point(this.toolBarFile.Left + this.toolBarFile.Width, 0);

			if( moduleManager != null )
			{
				moduleManager.editMenuUtility = this.editMenuUtility;
			}

			return true;
		}

		protected bool LoadMenu_View()
		{
			this.viewMenuUtility = new ViewMenu();
			this.viewMenuUtility.CreateMenuItems();
			this.viewMenuUtility.CreateToolBarButtons();
			this.viewMenuUtility.CreateContextMenuItems();

			MenuItem mainMenuView = GetMainMenuItem(this.Menu, "&View");

			if(!hasNullObjects(this.viewMenuUtility.menuItems))
			{
				mainMenuView.MenuItems.AddRange(this.viewMenuUtility.menuItems);
			}

			if(this.viewMenuUtility.contextMenuItems != null)
			{
				if(this.viewMenuUtility.contextMenuItems.Length > 0)
				{
					if(!hasNullObjects(this.viewMenuUtility.contextMenuItems))
					{
						this.ContextMenu.MenuItems.AddRange(this.viewMenuUtility.contextMenuItems);
					}
				}
			}

			if( moduleManager != null )
			{
				moduleManager.viewMenuUtility = this.viewMenuUtility;
			}

			return true;
		}

		protected bool LoadMenu_Tools()
		{
			this.toolsMenuUtility = new ToolsMenu(this.toolBarTools);
			this.toolsMenuUtility.CreateMenuItems();
			this.toolsMenuUtility.CreateToolBarButtons();
			this.toolsMenuUtility.CreateContextMenuItems();

			MenuItem mainMenuTools = GetMainMenuItem(this.Menu, "&Tools");

			if(!hasNullObjects(this.toolsMenuUtility.menuItems))
			{
				mainMenuTools.MenuItems.AddRange(this.toolsMenuUtility.menuItems);
			}

			if(!hasNullObjects(this.toolsMenuUtility.toolBarButtons))
			{
				// An empty Tools toolbar is shrunk to 0 by 0. panelToolBar_Resize then sees its
				// width of 0 and places Modules right after Edit.
				if(this.toolsMenuUtility.toolBarButtons.Length > 0)
				{
					this.toolBarTools.Buttons.AddRange(this.toolsMenuUtility.toolBarButtons);
				}
				else
				{
					this.toolBarTools.Size = new Size(0, 0);
				}
			}

			if(this.toolsMenuUtility.contextMenuItems != null)
			{
				if(this.toolsMenuUtility.contextMenuItems.Length > 0)
				{
					if(!hasNullObjects(this.toolsMenuUtility.contextMenuItems))
					{
						this.ContextMenu.MenuItems.AddRange(this.toolsMenuUtility.contextMenuItems);
					}
				}
			}

			this.toolBarTools.Location = new System.Drawing.Point(this.toolBarEdit.Left + this.toolBarEdit.Width, 0);

			if( moduleManager != null )
			{
				moduleManager.toolsMenuUtility = this.toolsMenuUtility;
			}

			return true;
		}

		/// <summary>
		/// The Modules menu is built from moduleManager's module table, so the method does nothing
		/// when moduleManager is null.
		/// </summary>
		protected bool LoadMenu_Modules()
		{
			if( moduleManager != null )
			{
				//Organizer Modules Menu Utility
				this.modulesMenuUtility = new ModulesMenu(this.toolBarModules, moduleManager.modulesDataTable);
				// The module items are added only when the array is non-empty and contains no null
				// entry.
				this.modulesMenuUtility.CreateMenuItems();
				this.modulesMenuUtility.CreateToolBarButtons();
				this.modulesMenuUtility.CreateContextMenuItems();

				MenuItem mainMenuModules = GetMainMenuItem(this.Menu, "&Modules");

				if(toolBarModules != null)
				{
					if(mainMenuModules != null )
					{
						if(this.modulesMenuUtility.menuItems != null && this.modulesMenuUtility.menuItems.Length > 0)
						{
							if(!hasNullObjects(this.modulesMenuUtility.menuItems))
							{
								mainMenuModules.MenuItems.AddRange(this.modulesMenuUtility.menuItems);
							}
						}

						if(this.modulesMenuUtility.toolBarButtons != null && this.modulesMenuUtility.toolBarButtons.Length > 0)
						{
							if(!hasNullObjects(this.modulesMenuUtility.toolBarButtons))
							{
								this.toolBarModules.Buttons.AddRange(this.modulesMenuUtility.toolBarButtons);
							}
						}

						// Module buttons are 32 by 32 pixels, larger than the other toolbars'
						// buttons, and this toolbar's height feeds the panel height in
						// panelToolBar_Resize.
						this.toolBarModules.ButtonSize = new Size(32, 32);

						if(this.modulesMenuUtility.contextMenuItems != null && this.modulesMenuUtility.contextMenuItems.Length > 0)
						{
							if(!hasNullObjects(this.modulesMenuUtility.contextMenuItems))
							{
								this.ContextMenu.MenuItems.AddRange(this.modulesMenuUtility.contextMenuItems);
							}
						}

						if(mainMenuModules != null )
						{
							foreach(MenuItem menuItem in mainMenuModules.MenuItems)
							{
								// The item whose text is exactly "Module Selector" opens the
								// selector. Every other item, and each of its direct children,
								// opens the module named by its own text.
								if(menuItem.Text == "Module Selector")
								{
									menuItem.Click += new EventHandler(menuItemModuleSelector_Click);
								}
								else
								{
									menuItem.Click += new EventHandler(menuItemModules_Click);

									// Handlers are added only one level down. Grandchild items do
									// not get the module handler.
									for(int i = 0; i < menuItem.MenuItems.Count; i++)
									{
										MenuItem menuItemChild = menuItem.MenuItems[i];
										menuItemChild.Click += new EventHandler(menuItemModules_Click);
									}
								}
							}
						}
					}

					// This handler is added on each call. LoadMenus runs only from Form_Load, so
					// it is added once.
					this.toolBarModules.ButtonClick += new ToolBarButtonClickEventHandler(toolBarModules_ButtonClick);

					this.toolBarModules.Location = new System.Drawing.Point(this.toolBarTools.Left + this.toolBarTools.Width, 0);
				}

				moduleManager.modulesMenuUtility = this.modulesMenuUtility;
			}

			return true;
		}

		protected bool LoadMenu_Window()
		{
			this.windowMenuUtility = new WindowMenu();
			this.windowMenuUtility.CreateMenuItems();
			this.windowMenuUtility.CreateToolBarButtons();
			this.windowMenuUtility.CreateContextMenuItems();

			MenuItem mainMenuWindow = GetMainMenuItem(this.Menu, "&Window");

			if(!hasNullObjects(this.windowMenuUtility.menuItems))
			{
				mainMenuWindow.MenuItems.AddRange(this.windowMenuUtility.menuItems);
			}

			if(this.windowMenuUtility.contextMenuItems != null)
			{
				if(this.windowMenuUtility.contextMenuItems.Length > 0)
				{
					if(!hasNullObjects(this.windowMenuUtility.contextMenuItems))
					{
						this.ContextMenu.MenuItems.AddRange(this.windowMenuUtility.contextMenuItems);
					}
				}
			}

			if( moduleManager != null )
			{
				moduleManager.windowMenuUtility = this.windowMenuUtility;
			}

			return true;
		}

		protected bool LoadMenu_Help()
		{
			this.helpMenuUtility = new HelpMenu();
			this.helpMenuUtility.CreateMenuItems();
			this.helpMenuUtility.CreateToolBarButtons();
			this.helpMenuUtility.CreateContextMenuItems();

			MenuItem mainMenuHelp = GetMainMenuItem(this.Menu, "&Help");

			if(!hasNullObjects(this.helpMenuUtility.menuItems))
			{
				mainMenuHelp.MenuItems.AddRange(this.helpMenuUtility.menuItems);
			}

			if(this.helpMenuUtility.contextMenuItems != null)
			{
				if(this.helpMenuUtility.contextMenuItems.Length > 0)
				{
					if(!hasNullObjects(this.helpMenuUtility.contextMenuItems))
					{
						this.ContextMenu.MenuItems.AddRange(this.helpMenuUtility.contextMenuItems);
					}
				}
			}

			if( moduleManager != null )
			{
				moduleManager.helpMenuUtility = this.helpMenuUtility;
			}

			return true;
		}

		/// <summary>
		/// Returns the first top-level item whose text matches exactly, ampersand included. Returns
		/// null when the menu is null or nothing matches.
		/// </summary>
		protected MenuItem GetMainMenuItem(MainMenu mainMenu, string menuItemName)
		{
			MenuItem returnMenuItem = null;

			if(mainMenu != null)
			{
				foreach(MenuItem menuItem in mainMenu.MenuItems)
				{
					if(menuItem.Text == menuItemName)
					{
						returnMenuItem = menuItem;
						break;
					}
				}
			}

			return returnMenuItem;
		}
		#endregion

		#region "Tool Bar Button Event Handling"
		private void menuItemModuleSelector_Click(object sender, EventArgs e)
		{
			if( moduleManager != null )
			{
				moduleManager.OpenModuleSelecter();
			}
		}

		/// <summary>
		/// Gets the module name from a toolbar button's Tag or a menu item's Text, then switches to
		/// that module. When no name is found, the selector opens instead.
		/// </summary>
		private void menuItemModules_Click(object sender, System.EventArgs e)
		{
			string moduleName = "";

			try
			{
				if(sender != null)
				{
					// The check compares exact type names, so a subclass of ToolBarButton or
					// MenuItem leaves the name empty and opens the selector.
					if(sender.GetType().FullName == "System.Windows.Forms.ToolBarButton")
					{
						ToolBarButton toolBarButton =  (ToolBarButton) sender;
						if(toolBarButton != null)
						{
							if(toolBarButton.Tag != null)
							{
								moduleName = toolBarButton.Tag.ToString();
							}
						}
					}
					else if(sender.GetType().FullName == "System.Windows.Forms.MenuItem")
					{
						MenuItem menuItem =  (MenuItem) sender;
						if(menuItem != null)
						{
							moduleName = menuItem.Text;
						}
					}
				}
			}
			catch(System.Exception Excep)
			{
				errorLogger.LogError(MODULENAME, "menuItemModules_Click(object sender, System.EventArgs e)", Excep.Message, Excep.StackTrace, Excep);
			}

			// An empty name also covers an exception thrown while reading the sender, which the
			// catch above has already logged.
			if(string.IsNullOrEmpty(moduleName))
			{
				if( moduleManager != null )
				{
					moduleManager.OpenModuleSelecter();
				}
			}
			else
			{
				if( moduleManager != null )
				{
					moduleManager.UpdateCurrentProcessPanel("Loading " + moduleName + " ... ");

					// moduleManager turns the displayed name into a module ID. The process panel
					// shows "Loading <name> ... " before the switch.
					int moduleID = moduleManager.GetModuleID(moduleName);

					this.SetCurrentModule(moduleID);

					if(moduleManager.moduleSelecter != null)
					{
						moduleManager.moduleSelecter.currentModule = this.currentModule;
					}
				}
				
			}
		}

		/// <summary>
		/// A button whose Tag is "ModuleSelecter" opens the selector. Any other tagged button is
		/// passed on as the sender, so its Tag becomes the module name. Buttons without a Tag are
		/// ignored.
		/// </summary>
		public void toolBarModules_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			if( e != null )
			{
				if(e.Button != null)
				{
					if(e.Button.Tag != null)
					{
						switch(e.Button.Tag.ToString())
						{
							case "ModuleSelecter":
								menuItemModuleSelector_Click(sender, new EventArgs());
								break;
							default:
								menuItemModules_Click(e.Button, new EventArgs());
								break;
						}
					}
				}
			}
		}

		#endregion "Tool Bar Button Event Handling"
		#region " Panel Resize "
		/// <summary>
		/// Lays the toolbars out from left to right with 5-pixel gaps and lets the filler take the
		/// rest of the width. The panel's height is set to the tallest toolbar plus heightMargin
		/// above and below.
		/// </summary>
		public void panelToolBar_Resize()
		{
			int spaceBetweenButtons = 5;
			int totalHeight = 0;

			if(this.panelToolBar.Location != new System.Drawing.Point(0, 0))
				this.panelToolBar.Location = new System.Drawing.Point(0, 0);

			if(this.panelToolBar.Width != this.ClientSize.Width)
				this.panelToolBar.Width = this.ClientSize.Width;

			MenuUtility_Handler menuUtility_Handler = new MenuUtility_Handler();

			// With File at 0 and 136 pixels wide, Edit moves to 141. If File has width 0, Edit
			// keeps its current position.
			if(this.toolBarFile.Width > 0)
			{
				if(this.toolBarEdit.Left != this.toolBarFile.Left + this.toolBarFile.Width + spaceBetweenButtons)
					this.toolBarEdit.Left = this.toolBarFile.Left + this.toolBarFile.Width + spaceBetweenButtons;
			}
			
			if(totalHeight < this.toolBarFile.Height)
				totalHeight = this.toolBarFile.Height;

			if(this.toolBarEdit.Width > 0)
			{
				if(this.toolBarTools.Left != this.toolBarEdit.Left + this.toolBarEdit.Width + spaceBetweenButtons)
					this.toolBarTools.Left = this.toolBarEdit.Left + this.toolBarEdit.Width + spaceBetweenButtons;
			}

			if(totalHeight < this.toolBarEdit.Height)
				totalHeight = this.toolBarEdit.Height;

			// When Tools has width 0, Modules follows Edit instead, so the empty Tools bar leaves
			// no extra gap.
			if(this.toolBarTools.Width > 0)
			{
				if(this.toolBarModules.Left != this.toolBarTools.Left + this.toolBarTools.Width + spaceBetweenButtons)
					this.toolBarModules.Left = this.toolBarTools.Left + this.toolBarTools.Width + spaceBetweenButtons;
			}
			else
			{
				if(this.toolBarEdit.Width > 0)
				{
					if(this.toolBarModules.Left != this.toolBarEdit.Left + this.toolBarEdit.Width + spaceBetweenButtons)
						this.toolBarModules.Left = this.toolBarEdit.Left + this.toolBarEdit.Width + spaceBetweenButtons;
				}
			}

			if(totalHeight < this.toolBarTools.Height)
				totalHeight = this.toolBarTools.Height;

			if(totalHeight < this.toolBarModules.Height)
				totalHeight = this.toolBarModules.Height;

			// The filler always follows Modules. For example, Modules at 180 and 60 pixels wide
			// puts the filler at 245.
			if(this.toolBarFiller.Left != this.toolBarModules.Left + this.toolBarModules.Width + spaceBetweenButtons)
				this.toolBarFiller.Left = this.toolBarModules.Left + this.toolBarModules.Width + spaceBetweenButtons;

			// The filler ends 5 pixels short of the panel's edge. A panel 1105 wide with the
			// filler at 245 gives the filler a width of 855.
			if(this.toolBarFiller.Width != this.panelToolBar.Width - this.toolBarFiller.Left
				- spaceBetweenButtons)
				this.toolBarFiller.Width = this.panelToolBar.Width - this.toolBarFiller.Left
					- spaceBetweenButtons;

			// With a tallest toolbar of 44 and heightMargin 2, the panel becomes 48 pixels high.
			if(this.panelToolBar.Height != heightMargin + totalHeight + heightMargin)
				this.panelToolBar.Height = heightMargin + totalHeight + heightMargin;

			panelToolBar.BringToFront();
		}
		#endregion

		#region "Window Menu"
		/// <summary>
		/// These four handlers arrange the MDI child windows.
		/// </summary>
		private void menuItemWindowTileHorizontal_Click(object sender, System.EventArgs e)
		{
			this.LayoutMdi(MdiLayout.TileHorizontal);
		}

		private void menuItemWindowTileVertical_Click(object sender, System.EventArgs e)
		{
			this.LayoutMdi(MdiLayout.TileVertical);
		}

		private void menuItemWindowCascade_Click(object sender, System.EventArgs e)
		{
			this.LayoutMdi(MdiLayout.Cascade);
		}

		private void menuItemWindowArrangeIcons_Click(object sender, System.EventArgs e)
		{
			this.LayoutMdi(MdiLayout.ArrangeIcons);
		}
		#endregion "Window Menu"

		#region "Help"
		/// <summary>
		/// Each of the three Help handlers opens the configured help file at a different page:
		/// contents, search or index. They do nothing when moduleManager or its config is null.
		/// </summary>
		private void menuItemHelpContents_Click(object sender, System.EventArgs e)
		{
			if(moduleManager != null)
			{
				if(moduleManager.config_System != null)
				{
					Help.ShowHelp(this, moduleManager.config_System.Directory_Program + moduleManager.config_System.File_Help, HelpNavigator.TableOfContents);
				}
			}
		}

		private void menuItemHelpSearch_Click(object sender, System.EventArgs e)
		{
			if(moduleManager != null)
			{
				if(moduleManager.config_System != null)
				{
					Help.ShowHelp(this, moduleManager.config_System.Directory_Program + moduleManager.config_System.File_Help, HelpNavigator.Find);
				}
			}
		}

		private void menuItemHelpIndex_Click(object sender, System.EventArgs e)
		{
			if(moduleManager != null)
			{
				if(moduleManager.config_System != null)
				{
					Help.ShowHelp(this, moduleManager.config_System.Directory_Program + moduleManager.config_System.File_Help, HelpNavigator.Index);
				}
			}
		}

		#endregion "Help"

		/// <summary>
		/// Returns true for a null array or for any null entry, and false for an empty array. The
		/// menu loaders call AddRange only when this returns false.
		/// </summary>
		private bool hasNullObjects(ToolBarButton[] toolBarButtons)
		{
			bool bReturn = false;

			if(toolBarButtons != null)
			{
				foreach(ToolBarButton toolBarButton in toolBarButtons)
				{
					if(toolBarButton == null)
					{
						bReturn = true;
						break;
					}
				}
			}
			else
			{
				bReturn = true;
			}
			
			return bReturn;
		}

		/// <summary>
		/// Works the same way as the ToolBarButton overload: a null array counts as containing
		/// nulls, and an empty array does not.
		/// </summary>
		private bool hasNullObjects(MenuItem[] menuItems)
		{
			bool bReturn = false;

			if(menuItems != null)
			{
				foreach(MenuItem menuItem in menuItems)
				{
					if(menuItem == null)
					{
						bReturn = true;
						break;
					}
				}
			}
			else
			{
				bReturn = true;
			}
			
			return bReturn;
		}

		/// <summary>
		/// Shows the update wizard as a modal dialog in auto-check mode and gives it the latest
		/// build details copied in autoUpdate. The wizard is disposed when the using block ends.
		/// Returns true whenever the dialog was shown without throwing.
		/// </summary>
		private bool openCheckForUpdates()
		{
			bool bValid = false;

			if(this.checkForUpdatesWizardForm != null)
			{
				// A reference to a disposed wizard is dropped. The using statement below replaces
				// it with a new wizard in every case.
				if(this.checkForUpdatesWizardForm.IsDisposed)
				{
					this.checkForUpdatesWizardForm = null;
				}
			}

			using (this.checkForUpdatesWizardForm = new CheckForUpdatesWizardForm(this.currentModuleID, this))
			{

				this.checkForUpdatesWizardForm.mdiParent = this;
				this.checkForUpdatesWizardForm.isAutoChecking = true;
				this.checkForUpdatesWizardForm.checkForUpdatesManager.systemPreference = this.systemPreference;
				this.checkForUpdatesWizardForm.latestBuildDate = this.latestBuildDate;
				this.checkForUpdatesWizardForm.latestBuild = this.latestBuild;
				this.checkForUpdatesWizardForm.latestVersion = this.latestVersion;

				// If the update process has already disposed this form, the wizard is shown
				// without an owner, because a disposed form cannot own a dialog.
				if(this.IsDisposed)
				{
					this.checkForUpdatesWizardForm.ShowDialog();
				}
				else
				{
					this.checkForUpdatesWizardForm.ShowDialog(this);
				}

				bValid = true;
			}

			return bValid;
		}

		#region "SetPreferences"
		/// <summary>
		/// Writes the main window values into the system preference and saves it, then saves the
		/// module preference after the list of opened charts has been stored in it. Nothing is
		/// saved when moduleManager is null.
		/// </summary>
		public void SetPreferences()
		{
			bool bValid = false;

			if( moduleManager != null )
			{
				if(moduleManager.systemPreference != null)
				{
					this.SetMainWindowPreferences(moduleManager.systemPreference);
					bValid = moduleManager.systemPreference.Save();
				}

				// The opened charts are stored in the module preference before Save, so they are
				// part of what gets written.
				if(moduleManager.modulePreference != null)
				{
					//optimize charts used:
					bValid = moduleManager.SetOpenedCharts(moduleManager.modulePreference);

					bValid = moduleManager.modulePreference.Save();
				}
			}
		}

		/// <summary>
		/// Writes the window location, size, state and options panel size as text in the same
		/// format that setWindow parses, for example "{X=10,Y=20}" and "{Width=864, Height=691}".
		/// </summary>
		public void SetMainWindowPreferences(Preference pref)
		{
			if(pref != null)
			{
				//save
				if(this.Location.X >= 0 || this.Location.Y >= 0)
				{
					// The location is written when at least one coordinate is 0 or more. Only a
					// window with both coordinates negative keeps its old saved location.
					pref.MainWindow_Location = this.Location.ToString();
				}

				if(this.Size.Width >= 0 || this.Size.Height >= 0)
				{
					// When the window is maximized or minimized, RestoreBounds supplies the
					// normal-state size, so the size saved is the one the window returns to.
					pref.MainWindow_Size = (this.WindowState == FormWindowState.Normal ? this.Size : this.RestoreBounds.Size).ToString();
				}

				if( moduleManager != null )
				{
					pref.MainWindow_WindowState = moduleManager.GetWindowState(this.WindowState);
				}

				// The panel's current size is saved in Size.ToString format, and setWindow later
				// reads only its width back.
				pref.MainWindow_PanelSize = this.panelOptions.Size.ToString();
			}
		}
		#endregion "SetPreferences"

		#region "PageSettings"
		/// <summary>
		/// Each call installs new page and printer settings, then applies the saved margins and the
		/// saved orientation.
		/// </summary>
		protected void InitializePrinterSettings()
		{
			if(this.pageSetupDialog == null)
			{
				this.pageSetupDialog = new PageSetupDialog();
			}

			// The margins in setMargins are written into this PageSettings object, so it must
			// exist before setMargins runs.
			this.pageSetupDialog.PageSettings = new System.Drawing.Printing.PageSettings();
			this.pageSetupDialog.PrinterSettings = new System.Drawing.Printing.PrinterSettings();
			this.pageSetupDialog.ShowNetwork = false;

			this.setMargins();

			if( moduleManager != null )
			{
				if(moduleManager.systemPreference != null)
				{
					this.pageSetupDialog.PageSettings.Landscape = moduleManager.systemPreference.Landscape;
				}
			}
		}

		/// <summary>
		/// Parses a margins string in the Margins.ToString format, such as "[Margins Left=100
		/// Right=100 Top=100 Bottom=100]". It splits on spaces, skips the first part, and reads the
		/// values from parts 1 to 4.
		/// </summary>
		private void setMargins()
		{
			string[] parts;
			string stringMargins = "";

			if( moduleManager != null )
			{
				if(moduleManager.systemPreference != null)
				{
					stringMargins = moduleManager.systemPreference.Margins;
				}
			}

			const string DELIMITER_BETWEEN_VALUES = " ";
			char[] charSetupMargins = DELIMITER_BETWEEN_VALUES.ToCharArray();

			// A null margins string is treated as broken preferences: the form force-closes and
			// the page margins stay at their defaults.
			if(stringMargins == null)
			{
				this.isForceClosing = true;
				this.Close();
			}
			else
			{
				parts = stringMargins.Split(charSetupMargins);
				int left = 0;
				// Any missing part becomes 0. For example, "[Margins Left=50" gives left 50 and 0
				// for right, top and bottom.
				if(parts.Length > 1)
				{
					left = Convert.ToInt32(parts[1].Replace("Left=", "").Trim());
				}

				int right = 0;
				if(parts.Length > 2)
				{
					right = Convert.ToInt32(parts[2].Replace("Right=", "").Trim());
				}

				int top = 0;
				if(parts.Length > 3)
				{
					top = Convert.ToInt32(parts[3].Replace("Top=", "").Trim());
				}

				int bottom = 0;
				if(parts.Length > 4)
				{
					// The closing bracket is removed only from the last value, where
					// Margins.ToString puts it.
					bottom = Convert.ToInt32(parts[4].Replace("Bottom=", "").Replace("]", "").Trim());
				}

				// The Margins constructor takes its values in the order left, right, top, bottom,
				// the same order the string uses.
				System.Drawing.Printing.Margins margins = new System.Drawing.Printing.Margins(left, right, top, bottom);
				this.pageSetupDialog.PageSettings.Margins = margins;
			}
		}
		#endregion "PageSettings"

		#region "include code from forms/forminit"
		/// <summary>
		/// The tool tip is created here, because InitializeComponent never creates toolTip1.
		/// </summary>
		private void setToolTips()
		{
			this.toolTip1 = new System.Windows.Forms.ToolTip();
			this.toolTip1.AutoPopDelay = 10000;
			this.toolTip1.InitialDelay = 0;
			this.toolTip1.ReshowDelay = 0;
			this.toolTip1.AutomaticDelay = 0;
			// ShowAlways lets tips appear even while the suite window is not the active window.
			this.toolTip1.ShowAlways = true;
		}
		#endregion

		#region "include code from FormInitialize2"
		/// <summary>
		/// Creates the COM converter. On a first COMException, if the user is an administrator, the
		/// controls are registered and creation is tried once more. A user who is not an
		/// administrator is offered an elevated relaunch, and the method returns false.
		/// </summary>
		public bool InitializeVariables()
		{
			bool bValid = false;
			
			try
			{
				this.embroideryDesignConverter = new D7DiscIO.clsDiscIOClass();
				bValid = true;
			}
			catch(System.Runtime.InteropServices.COMException Excep)
			{
				// attemptRegisterOCX is set only after a registration attempt. A later
				// COMException then logs "more than once" and does not try again.
				if(!this.attemptRegisterOCX)
				{
					// HasPrivileges returns false after it has either started the relaunch or
					// force-closed the form, so bValid stays false.
					if(this.HasPrivileges())
					{
						this.registerOCXs();
						this.attemptRegisterOCX = true;

						// This second try happens once. A failure is logged with its own message,
						// and the method returns false.
						try
						{
							this.embroideryDesignConverter = new D7DiscIO.clsDiscIOClass();
							bValid = true;
						}
						catch (System.Runtime.InteropServices.COMException ex)
						{
							errorLogger.LogError(MODULENAME, "InitializeVariables()", "ATTEMPTED A SECOND TIME" + Environment.NewLine + ex.Message, ex.StackTrace, ex);
							bValid = false;
						}
					}
				}
				else
				{
					errorLogger.LogError(MODULENAME, "InitializeVariables()", "ATTEMPTED MORE THAN ONCE" + Environment.NewLine + Excep.Message, Excep.StackTrace, Excep);
					bValid = false;
				}
			}
			catch(System.InvalidCastException Excep)
			{
				// An InvalidCastException is taken to mean the converter component has the wrong
				// version. The user sees a message and startup stops.
				string message = "The version of the D7 components are not correct.  \r\nPlease contact the Support Department.";
				MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK;
				this.DisplayMessage(message, messageBoxButtons);
				errorLogger.LogError(MODULENAME, "InitializeVariables()", Excep.Message, Excep.StackTrace, Excep);
				bValid = false;
			}
			catch(Exception Excep)
			{
				errorLogger.LogError(MODULENAME, "InitializeVariables()", Excep.Message, Excep.StackTrace, Excep);
				bValid = false;
			}

			return bValid;
		}

		/// <summary>
		/// Registers the controls from the program directory through EmbroideryDesignForm. Returns
		/// true whenever RegisterOCXs returns without throwing.
		/// </summary>
		private bool registerOCXs()
		{
			bool bValid = false;

			var embroideryDesignForm = new EmbroideryDesignForm();
			// moduleManager is used here without a null check, unlike in most of this form.
			embroideryDesignForm.ProgramDirectory = moduleManager.GetProgramDirectory();
			embroideryDesignForm.RegisterOCXs();
			embroideryDesignForm = null;

			bValid = true;

			return bValid;
		}

		/// <summary>
		/// Forwards to the overload below with an empty caption.
		/// </summary>
		public DialogResult DisplayMessage(string message, MessageBoxButtons messageBoxButtons)
		{
			string messageBoxCaption = "";
			DialogResult dialogResult = this.DisplayMessage(message, messageBoxCaption, messageBoxButtons);

			return dialogResult;
		}

		public DialogResult DisplayMessage(string message, string caption, MessageBoxButtons messageBoxButtons)
		{
			DialogResult dialogResult = DialogResult.Cancel;

			// A null or empty message shows nothing and returns Cancel. Callers testing for Yes
			// treat that the same as No.
			if(!string.IsNullOrEmpty(message))
			{
				CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
				dialogResult = commonFormFunctions.MsgBox(null, message, caption, messageBoxButtons);
				commonFormFunctions = null;
			}

			return dialogResult;
		}

		/// <summary>
		/// Both loaders copy a reference from moduleManager. They return false only when
		/// moduleManager is null, which stops the startup chain in Form_Load.
		/// </summary>
		public bool LoadSystemPreferences()
		{
			bool bValid = false;

			if( moduleManager != null )
			{
				this.systemPreference = moduleManager.systemPreference;
				bValid = true;
			}
			
			return bValid;
		}

		public bool LoadSystemConfig()
		{
			bool bValid = false;

			if( moduleManager != null )
			{
				this.systemConfig_System = moduleManager.config_System;
				bValid = true;
			}
			
			return bValid;
		}

		/// <summary>
		/// Returns true only for members of the Administrators role. Any other user is asked
		/// whether to relaunch with elevation, and both answers lead to a return value of false.
		/// </summary>
		public bool HasPrivileges()
		{
			bool bValid = false;

			WindowsPrincipal wp = new WindowsPrincipal(WindowsIdentity.GetCurrent());

			if(!wp.IsInRole(WindowsBuiltInRole.Administrator))
			{
				string caption = "Easy Organizer Suite";
				string message = "The program must register some files in order to run, and needs administrator privileges.  Would you like to reopen the program with administrator privileges?";

				DialogResult dialogResult = this.DisplayMessage(message, caption, MessageBoxButtons.YesNo);

				// Yes starts the elevated relaunch, which also closes this form. No force-closes
				// the form without saving preferences.
				if(dialogResult == DialogResult.Yes)
				{
					this.ReopenWithAdministratorPrivileges();
				}
				else
				{
					this.isForceClosing = true;
					this.Close();
				}
			}
			else
			{
				bValid = true;
			}

			return bValid;
		}

		/// <summary>
		/// Force-closes this form so nothing is saved, then starts the program file again with the
		/// "runas" verb, which asks Windows to elevate it.
		/// </summary>
		public void ReopenWithAdministratorPrivileges()
		{
			// The flag is set before Close so that Form_Closing skips the backup and the
			// preference save.
			this.isForceClosing = true;

			this.Close();

			string programPath = this.GetProgramDirectory();
			string programFileName = this.GetProgramFileName();

			Process process = new Process();
			process.StartInfo.FileName = programPath + programFileName;
			errorLogger.LogInfo(MODULENAME, "ReopenWithAdministratorPrivileges()", "Restarting Easy Organizer Suite with administrator privileges.", "process.StartInfo.FileName = " + process.StartInfo.FileName);
			// The path is the program directory joined to the file name from systemConfig_System.
			// Without a config, both parts are empty.
			process.StartInfo.Verb = "runas";

			try
			{
				process.Start();
			}
			catch(System.ComponentModel.Win32Exception Excep)
			{
				// If the user declines the elevation prompt, Start throws Win32Exception. The
				// error is logged and no new instance starts, while this one is already closing.
				errorLogger.LogError(MODULENAME, "ReopenWithAdministratorPrivileges()", Excep.Message, Excep.StackTrace, Excep);
			}
		}

		/// <summary>
		/// Returns an empty string when no config is loaded. ReopenWithAdministratorPrivileges
		/// builds its path from this value and GetProgramFileName.
		/// </summary>
		public string GetProgramDirectory()
		{
			string programPath = "";

			if(this.systemConfig_System != null)
			{
				programPath = this.systemConfig_System.Directory_Program;
			}
			return programPath;
		}

		public string GetProgramFileName()
		{
			string programFileName = "";

			if(this.systemConfig_System != null)
			{
				programFileName = this.systemConfig_System.File_Program;
			}

			return programFileName;
		}

		/// <summary>
		/// Sleeps on the calling thread, so calling it on the UI thread freezes the window for
		/// pauseTime milliseconds.
		/// </summary>
		private void pause(int pauseTime)
		{
			System.Threading.Thread.Sleep(pauseTime);
		}
		#endregion
    }
		#endregion
}
