/*
 * Shows a modal preferences dialog for one module and keeps the module's systemPreference and
 * modulePreference objects in step with seven tabs of controls. On Load, the setTabControls_
 * methods copy stored values into the controls, and the controller fills the three combo boxes and
 * formats font text. Edits stay in the controls until Apply, which runs the setPreferences_
 * methods in a fixed chain and then hands the save to the controller. OK runs that same Apply and
 * closes only on success. Shared state includes the autoSaveTime memory for the auto-save toggle,
 * the day-count sentinel used by the update and backup tabs, and applyChanges_Fonts, which the
 * font dialogs raise and the font save step checks.
 */
#region "Imports"

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.PreferencesView;
using QuanoLix.easySuite.easyModules.easyWebsites;
using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.PreferencesController;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.ThreadedProgressView;
using QuanoLix.easySuite.Controllers.CommonFunctions;

#endregion

namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.PreferencesView
{
	/// <summary>
	/// Most state is held in public fields, so a caller can read success and the applyChanges_
	/// flags after the dialog closes. The controls are private and are reached only through this
	/// class's handlers.
	/// </summary>
	public class PreferencesForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Passed as the first argument to errorLogger.LogError, so logged errors name this form as
		/// their source.
		/// </summary>
		private const string MODULENAME = "PreferencesForm.cs";

		#region Global Variables

		/// <summary>
		/// Used only by the catch in Preferences_Load. No other handler here logs its failures.
		/// </summary>
		public ErrorLogger errorLogger = new ErrorLogger();
		/// <summary>
		/// Created once per form and reused by every Apply. Each Apply opens and closes it, and OK
		/// calls CloseProgress once more after Apply returns.
		/// </summary>
		public ThreadedProgressViewForm threadedProgressView = new ThreadedProgressViewForm();
		/// <summary>
		/// Source of every value loaded into the tabs and target of every value written back. Apply
		/// changes its preference objects in place before the controller saves them.
		/// </summary>
		public easyModule currentModule;
		/// <summary>
		/// Set only by the three- and four-argument constructors. When it is null, SetLocation
		/// places the form at a fixed point instead of centring it.
		/// </summary>
		public Form mdiParent;
		/// <summary>
		/// Stored only by the four-argument constructor, which also passes it to the controller.
		/// With any other constructor it stays 0.
		/// </summary>
		public int currentModuleID;
		/// <summary>
		/// Holds the most recent UpdateProgress result. buttonApply_Click, setPreferences_Modules
		/// and setPreferences_ImageSizeTypes each overwrite it before deciding whether to go on.
		/// </summary>
		public bool isCancelling = false;
		/// <summary>
		/// Outcome of the most recent Apply. buttonOK_Click reads it to decide whether to close.
		/// </summary>
		public bool success = false;

		public CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
		/// <summary>
		/// The editable and uneditable font handlers use it to turn a FontStyle's text back into a
		/// FontStyle.
		/// </summary>
		public CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();

		/// <summary>
		/// Sentinel written to AutoUpdateDays and AutoBackupDays when the matching check box is
		/// ticked, in place of a day count. Both spin boxes stop at 120, so a real interval can
		/// never equal it, and the load methods tell the two cases apart by comparing against it.
		/// </summary>
		private int autoUpdateOnStartup = 99999;
		/// <summary>
		/// Last non-zero auto-save interval. Unticking auto save forces the spin box to 0, and
		/// ticking it again puts this value back, so the user's interval survives a toggle.
		/// </summary>
		private int autoSaveTime = 0;

		/// <summary>
		/// Both strings are turned into the char array fields at the start of Preferences_Load.
		/// </summary>
		private string delimiter = ",";
		private string semiColonDelimiter = ";";
		private char[] charDelimiter;
		private char[] charSemiColonDelimiter;

		/// <summary>
		/// Built in every constructor from the same context the form stores. It fills the combo
		/// boxes, formats font text and sizes, converts styles and colours, maps module names to
		/// IDs and back, and performs the final save.
		/// </summary>
		public PreferencesFormController preferencesFormController;

		/// <summary>
		/// No code in this class resets these flags. Once raised, they stay true for the life of
		/// the form, so a later Apply that changes nothing still writes fonts if an earlier dialog
		/// was accepted.
		/// </summary>
		public bool applyChanges_IncludedBrands = false;
		public bool applyChanges_AvailableBrands = false;
		public bool applyChanges_Brands = false;
		public bool applyChanges_Fonts = false;
		public bool applyChanges_File = false;
		public bool applyChanges_ImageSizes = false;

		#endregion

		/// <summary>
		/// Preferences_Resize sets its size from the form, and its own Resize handler then sizes
		/// the tab pages, which in turn resize their group boxes.
		/// </summary>
		private TabControl tabControlPreferences;

		private TabPage tabPageModules;
		private GroupBox groupBoxDefaultModule;
		private Label labelDefaultModule;
		private ComboBox comboBoxDefaultModule;

		private TabPage tabPageFile;
		/// <summary>
		/// Pixel gap used by every layout handler, between the controls and around the edges.
		/// Changing it moves the buttons, the tab control and every group box together.
		/// </summary>
		private int margin = 8;
		private CheckBox checkBoxCreateNew;

		private GroupBox groupBoxAutoSaveTime;
		private Label labelAutoSaveTime;
		private NumericUpDown numericUpDownAutoSaveTime;

		private TabPage tabPageWorkspace;

		private GroupBox groupBoxWindowSettings;
		private CheckBox checkBoxRememberMainWindowSizeAndPosition;
		private CheckBox checkBoxRememberOpenedChartsAndWindowPlacement;

		public string SelectedTabName = "";
		private FontDialog fontDialogDefault;
		private TabPage tabPageFonts;
		private GroupBox groupBoxDefaultFont;
		private Label labelDefaultFont;
		private TextBox textBoxDefaultFont;
		private Button buttonDefaultFont;
		private Label labelDefaultFontColor;
		private TextBox textBoxDefaultFontColor;
		private Button buttonDefaultFontColor;
		private GroupBox groupBoxEditableFonts;
		private Label labelEditableFont;
		private TextBox textBoxEditableFont;
		private Button buttonEditableFont;
		private TextBox textBoxEditableFontColor;
		private Button buttonEditableFontColor;
		private Label labelEditableFontColor;
		private GroupBox groupBoxUneditableFont;
		private Label labelUneditableFont;
		private TextBox textBoxUneditableFont;
		private Button buttonUneditableFont;
		private TextBox textBoxUneditableFontColor;
		private Button buttonUneditableFontColor;
		private Label labelUneditableFontColor;
		private ColorDialog colorDialog1;

		/// <summary>
		/// setTabControls_Fonts passes the controller's own FontType values, not this enum, when it
		/// asks for font text.
		/// </summary>
		public enum FontType { Default, Editable, Uneditable }

		private TabPage tabPageImageSizeType;
		private GroupBox groupBoxTreeImageSizeType;
		private Label labelTreeImageSizeType;
		private ComboBox comboBoxTreeImageSizeType;
		private GroupBox groupBoxLinkPanelImageSizeType;
		private Label labelLinkPanelImageSizeType;
		private ComboBox comboBoxLinkPanelImageSizeType;

		private TabPage tabPageUpdates;
		private GroupBox groupBoxAutoUpdate;
		private CheckBox checkBoxAutoUpdateOnStartup;
		private Label labelAutoUpdate;
		private NumericUpDown numericUpDownAutoUpdates;

		private TabPage tabPageAutoBackup;
		private GroupBox groupBoxAutoBackup;
		private CheckBox checkBoxAutoBackup;
		private Label labelAutoBackup;
		private NumericUpDown numericUpDownAutoBackup;
		private Label labelAutoBackupDirectory;
		private TextBox textBoxAutoBackupDirectory;
		private Button buttonAutoBackupDirectoryBrowse;

		private FolderBrowserDialog folderBrowserDialogDefault;

		/// <summary>
		/// Display text that stands for module ID 0. setTabControls_Module selects it for a stored
		/// 0, so the controller's list must contain an item with exactly this text.
		/// </summary>
		public string defaultModuleOptionNone = "-- None --";
		private Button buttonOK;
		private Button buttonCancel;
		private int labelOffset = 4;//maximum offset position must be 4
		private CheckBox checkBoxAutoSave;
		private Button buttonApply;
		/// <summary>
		/// InitializeComponent never assigns this, so Dispose passes over it and disposes only
		/// through the base class.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Constructors

		/// <summary>
		/// All four constructors build the controller from the same arguments they store. They
		/// differ only in how much context (tab name, MDI parent, module ID) the caller supplies.
		/// </summary>
		public PreferencesForm(easyModule currentmodule)
		{
			// The controls are created first. Nothing in the constructors touches them, and
			// filling them waits for Load, by which time currentModule is set.
			InitializeComponent();

			this.currentModule = currentmodule;
			// The field is passed after it is assigned, so the controller receives the same module
			// reference the form reads and writes.
			this.preferencesFormController = new PreferencesFormController(currentModule);
		}

		public PreferencesForm(string selectedtabname, easyModule currentmodule)
		{
			InitializeComponent();
			// Matched later against each tab's Text by setSelectedTab, not against the page's
			// Name.
			this.SelectedTabName = selectedtabname;
			this.currentModule = currentmodule;

			this.preferencesFormController = new PreferencesFormController(selectedtabname, currentModule);
		}

		public PreferencesForm(string selectedtabname, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();
			this.SelectedTabName = selectedtabname;
			// SetLocation centres the form on this parent's client size when Load runs.
			this.mdiParent = mdiparent;
			this.currentModule = currentmodule;

			this.preferencesFormController = new PreferencesFormController(selectedtabname, mdiparent, currentModule);
		}

		public PreferencesForm(string selectedtabname, System.Windows.Forms.Form mdiparent, int currentmoduleid, easyModule currentmodule)
		{
			InitializeComponent();

			this.SelectedTabName = selectedtabname;
			this.mdiParent = mdiparent;
			this.currentModuleID = currentmoduleid;
			this.currentModule = currentmodule;

			// The controller receives the same four values the form keeps, in the same order.
			this.preferencesFormController = new PreferencesFormController(selectedtabname, mdiparent, currentmoduleid, currentModule);
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Follows the standard Form dispose pattern: managed components are released only when
		/// disposing is true, and then the base class releases the window and its child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		/// <summary>
		/// Builds every control and wires its events. The auto-save spin box runs from 0 to 60 with
		/// a default of 1, and the backup and update spin boxes run from 0 to 120 in steps of 7
		/// with a default of 30. Both image size group boxes are placed at the same point, and
		/// their resize handlers move them apart. Layout is suspended while properties are set and
		/// resumed at the end, so the Resize handlers wired here do not run until the controls are
		/// fully built.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreferencesForm));
			this.tabControlPreferences = new System.Windows.Forms.TabControl();
			this.tabPageModules = new System.Windows.Forms.TabPage();
			this.groupBoxDefaultModule = new System.Windows.Forms.GroupBox();
			this.comboBoxDefaultModule = new System.Windows.Forms.ComboBox();
			this.labelDefaultModule = new System.Windows.Forms.Label();
			this.tabPageFile = new System.Windows.Forms.TabPage();
			this.groupBoxAutoSaveTime = new System.Windows.Forms.GroupBox();
			this.checkBoxAutoSave = new System.Windows.Forms.CheckBox();
			this.numericUpDownAutoSaveTime = new System.Windows.Forms.NumericUpDown();
			this.labelAutoSaveTime = new System.Windows.Forms.Label();
			this.checkBoxCreateNew = new System.Windows.Forms.CheckBox();
			this.tabPageWorkspace = new System.Windows.Forms.TabPage();
			this.groupBoxWindowSettings = new System.Windows.Forms.GroupBox();
			this.checkBoxRememberOpenedChartsAndWindowPlacement = new System.Windows.Forms.CheckBox();
			this.checkBoxRememberMainWindowSizeAndPosition = new System.Windows.Forms.CheckBox();
			this.tabPageFonts = new System.Windows.Forms.TabPage();
			this.groupBoxDefaultFont = new System.Windows.Forms.GroupBox();
			this.textBoxDefaultFontColor = new System.Windows.Forms.TextBox();
			this.buttonDefaultFontColor = new System.Windows.Forms.Button();
			this.labelDefaultFontColor = new System.Windows.Forms.Label();
			this.textBoxDefaultFont = new System.Windows.Forms.TextBox();
			this.buttonDefaultFont = new System.Windows.Forms.Button();
			this.labelDefaultFont = new System.Windows.Forms.Label();
			this.groupBoxUneditableFont = new System.Windows.Forms.GroupBox();
			this.textBoxUneditableFontColor = new System.Windows.Forms.TextBox();
			this.buttonUneditableFontColor = new System.Windows.Forms.Button();
			this.labelUneditableFontColor = new System.Windows.Forms.Label();
			this.textBoxUneditableFont = new System.Windows.Forms.TextBox();
			this.buttonUneditableFont = new System.Windows.Forms.Button();
			this.labelUneditableFont = new System.Windows.Forms.Label();
			this.groupBoxEditableFonts = new System.Windows.Forms.GroupBox();
			this.textBoxEditableFontColor = new System.Windows.Forms.TextBox();
			this.buttonEditableFontColor = new System.Windows.Forms.Button();
			this.labelEditableFontColor = new System.Windows.Forms.Label();
			this.textBoxEditableFont = new System.Windows.Forms.TextBox();
			this.buttonEditableFont = new System.Windows.Forms.Button();
			this.labelEditableFont = new System.Windows.Forms.Label();
			this.tabPageImageSizeType = new System.Windows.Forms.TabPage();
			this.groupBoxTreeImageSizeType = new System.Windows.Forms.GroupBox();
			this.comboBoxTreeImageSizeType = new System.Windows.Forms.ComboBox();
			this.labelTreeImageSizeType = new System.Windows.Forms.Label();
			this.groupBoxLinkPanelImageSizeType = new System.Windows.Forms.GroupBox();
			this.comboBoxLinkPanelImageSizeType = new System.Windows.Forms.ComboBox();
			this.labelLinkPanelImageSizeType = new System.Windows.Forms.Label();
			this.tabPageAutoBackup = new System.Windows.Forms.TabPage();
			this.groupBoxAutoBackup = new System.Windows.Forms.GroupBox();
			this.labelAutoBackupDirectory = new System.Windows.Forms.Label();
			this.buttonAutoBackupDirectoryBrowse = new System.Windows.Forms.Button();
			this.textBoxAutoBackupDirectory = new System.Windows.Forms.TextBox();
			this.checkBoxAutoBackup = new System.Windows.Forms.CheckBox();
			this.numericUpDownAutoBackup = new System.Windows.Forms.NumericUpDown();
			this.labelAutoBackup = new System.Windows.Forms.Label();
			this.tabPageUpdates = new System.Windows.Forms.TabPage();
			this.groupBoxAutoUpdate = new System.Windows.Forms.GroupBox();
			this.checkBoxAutoUpdateOnStartup = new System.Windows.Forms.CheckBox();
			this.numericUpDownAutoUpdates = new System.Windows.Forms.NumericUpDown();
			this.labelAutoUpdate = new System.Windows.Forms.Label();
			this.folderBrowserDialogDefault = new System.Windows.Forms.FolderBrowserDialog();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.fontDialogDefault = new System.Windows.Forms.FontDialog();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.buttonApply = new System.Windows.Forms.Button();
			this.tabControlPreferences.SuspendLayout();
			this.tabPageModules.SuspendLayout();
			this.groupBoxDefaultModule.SuspendLayout();
			this.tabPageFile.SuspendLayout();
			this.groupBoxAutoSaveTime.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownAutoSaveTime)).BeginInit();
			this.tabPageWorkspace.SuspendLayout();
			this.groupBoxWindowSettings.SuspendLayout();
			this.tabPageFonts.SuspendLayout();
			this.groupBoxDefaultFont.SuspendLayout();
			this.groupBoxUneditableFont.SuspendLayout();
			this.groupBoxEditableFonts.SuspendLayout();
			this.tabPageAutoBackup.SuspendLayout();
			this.groupBoxAutoBackup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownAutoBackup)).BeginInit();
			this.tabPageUpdates.SuspendLayout();
			this.groupBoxAutoUpdate.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownAutoUpdates)).BeginInit();
			this.SuspendLayout();
			// 
			// tabControlPreferences
			// 
			this.tabControlPreferences.Controls.Add(this.tabPageModules);
			this.tabControlPreferences.Controls.Add(this.tabPageFile);
			this.tabControlPreferences.Controls.Add(this.tabPageWorkspace);
			this.tabControlPreferences.Controls.Add(this.tabPageFonts);
			this.tabControlPreferences.Controls.Add(this.tabPageImageSizeType);
			this.tabControlPreferences.Controls.Add(this.tabPageAutoBackup);
			this.tabControlPreferences.Controls.Add(this.tabPageUpdates);
			this.tabControlPreferences.Location = new System.Drawing.Point(8, 8);
			this.tabControlPreferences.Name = "tabControlPreferences";
			this.tabControlPreferences.SelectedIndex = 0;
			this.tabControlPreferences.Size = new System.Drawing.Size(408, 328);
			this.tabControlPreferences.TabIndex = 0;
			this.tabControlPreferences.Resize += new System.EventHandler(this.tabControlPreferences_Resize);
			// 
			// tabPageModules
			// 
			this.tabPageModules.Controls.Add(this.groupBoxDefaultModule);
			this.tabPageModules.Location = new System.Drawing.Point(4, 22);
			this.tabPageModules.Name = "tabPageModules";
			this.tabPageModules.Size = new System.Drawing.Size(400, 302);
			this.tabPageModules.TabIndex = 6;
			this.tabPageModules.Text = "Modules";
			// 
			// groupBoxDefaultModule
			// 
			this.groupBoxDefaultModule.Controls.Add(this.comboBoxDefaultModule);
			this.groupBoxDefaultModule.Controls.Add(this.labelDefaultModule);
			this.groupBoxDefaultModule.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBoxDefaultModule.Location = new System.Drawing.Point(8, 16);
			this.groupBoxDefaultModule.Name = "groupBoxDefaultModule";
			this.groupBoxDefaultModule.Size = new System.Drawing.Size(384, 56);
			this.groupBoxDefaultModule.TabIndex = 1;
			this.groupBoxDefaultModule.TabStop = false;
			this.groupBoxDefaultModule.Text = " Default Module";
			// 
			// comboBoxDefaultModule
			// 
			this.comboBoxDefaultModule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDefaultModule.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.comboBoxDefaultModule.Location = new System.Drawing.Point(120, 24);
			this.comboBoxDefaultModule.Name = "comboBoxDefaultModule";
			this.comboBoxDefaultModule.Size = new System.Drawing.Size(256, 21);
			this.comboBoxDefaultModule.TabIndex = 1;
			// 
			// labelDefaultModule
			// 
			this.labelDefaultModule.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelDefaultModule.Location = new System.Drawing.Point(8, 26);
			this.labelDefaultModule.Name = "labelDefaultModule";
			this.labelDefaultModule.Size = new System.Drawing.Size(112, 16);
			this.labelDefaultModule.TabIndex = 0;
			this.labelDefaultModule.Text = "Default Module:";
			// 
			// tabPageFile
			// 
			this.tabPageFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tabPageFile.Controls.Add(this.groupBoxAutoSaveTime);
			this.tabPageFile.Controls.Add(this.checkBoxCreateNew);
			this.tabPageFile.Location = new System.Drawing.Point(4, 22);
			this.tabPageFile.Name = "tabPageFile";
			this.tabPageFile.Size = new System.Drawing.Size(400, 302);
			this.tabPageFile.TabIndex = 0;
			this.tabPageFile.Text = "File";
			this.tabPageFile.Resize += new System.EventHandler(this.tabPageFile_Resize);
			// 
			// groupBoxAutoSaveTime
			// 
			this.groupBoxAutoSaveTime.Controls.Add(this.checkBoxAutoSave);
			this.groupBoxAutoSaveTime.Controls.Add(this.numericUpDownAutoSaveTime);
			this.groupBoxAutoSaveTime.Controls.Add(this.labelAutoSaveTime);
			this.groupBoxAutoSaveTime.Location = new System.Drawing.Point(16, 48);
			this.groupBoxAutoSaveTime.Name = "groupBoxAutoSaveTime";
			this.groupBoxAutoSaveTime.Size = new System.Drawing.Size(376, 80);
			this.groupBoxAutoSaveTime.TabIndex = 2;
			this.groupBoxAutoSaveTime.TabStop = false;
			this.groupBoxAutoSaveTime.Text = "Auto Save";
			// 
			// checkBoxAutoSave
			// 
			this.checkBoxAutoSave.Location = new System.Drawing.Point(8, 24);
			this.checkBoxAutoSave.Name = "checkBoxAutoSave";
			this.checkBoxAutoSave.Size = new System.Drawing.Size(360, 24);
			this.checkBoxAutoSave.TabIndex = 4;
			this.checkBoxAutoSave.Text = "Automatically Save Charts";
			this.checkBoxAutoSave.CheckedChanged += new System.EventHandler(this.checkBoxAutoSave_CheckedChanged);
			// 
			// numericUpDownAutoSaveTime
			// 
			this.numericUpDownAutoSaveTime.Location = new System.Drawing.Point(200, 52);
			this.numericUpDownAutoSaveTime.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
			this.numericUpDownAutoSaveTime.Name = "numericUpDownAutoSaveTime";
			this.numericUpDownAutoSaveTime.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownAutoSaveTime.TabIndex = 2;
			this.numericUpDownAutoSaveTime.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownAutoSaveTime.ValueChanged += new System.EventHandler(this.numericUpDownAutoSaveTime_ValueChanged);
			// 
			// labelAutoSaveTime
			// 
			this.labelAutoSaveTime.Location = new System.Drawing.Point(8, 54);
			this.labelAutoSaveTime.Name = "labelAutoSaveTime";
			this.labelAutoSaveTime.Size = new System.Drawing.Size(184, 23);
			this.labelAutoSaveTime.TabIndex = 1;
			this.labelAutoSaveTime.Text = "Automatic Save Time (in Minutes):";
			// 
			// checkBoxCreateNew
			// 
			this.checkBoxCreateNew.Location = new System.Drawing.Point(16, 16);
			this.checkBoxCreateNew.Name = "checkBoxCreateNew";
			this.checkBoxCreateNew.Size = new System.Drawing.Size(248, 24);
			this.checkBoxCreateNew.TabIndex = 0;
			this.checkBoxCreateNew.Text = "Create a new chart on startup";
			// 
			// tabPageWorkspace
			// 
			this.tabPageWorkspace.Controls.Add(this.groupBoxWindowSettings);
			this.tabPageWorkspace.Location = new System.Drawing.Point(4, 22);
			this.tabPageWorkspace.Name = "tabPageWorkspace";
			this.tabPageWorkspace.Size = new System.Drawing.Size(400, 302);
			this.tabPageWorkspace.TabIndex = 1;
			this.tabPageWorkspace.Text = "Workspace";
			this.tabPageWorkspace.Resize += new System.EventHandler(this.tabPageWorkspace_Resize);
			// 
			// groupBoxWindowSettings
			// 
			this.groupBoxWindowSettings.Controls.Add(this.checkBoxRememberOpenedChartsAndWindowPlacement);
			this.groupBoxWindowSettings.Controls.Add(this.checkBoxRememberMainWindowSizeAndPosition);
			this.groupBoxWindowSettings.Location = new System.Drawing.Point(8, 8);
			this.groupBoxWindowSettings.Name = "groupBoxWindowSettings";
			this.groupBoxWindowSettings.Size = new System.Drawing.Size(384, 72);
			this.groupBoxWindowSettings.TabIndex = 2;
			this.groupBoxWindowSettings.TabStop = false;
			this.groupBoxWindowSettings.Text = "Window Settings";
			// 
			// checkBoxRememberOpenedChartsAndWindowPlacement
			// 
			this.checkBoxRememberOpenedChartsAndWindowPlacement.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxRememberOpenedChartsAndWindowPlacement.Location = new System.Drawing.Point(16, 40);
			this.checkBoxRememberOpenedChartsAndWindowPlacement.Name = "checkBoxRememberOpenedChartsAndWindowPlacement";
			this.checkBoxRememberOpenedChartsAndWindowPlacement.Size = new System.Drawing.Size(288, 24);
			this.checkBoxRememberOpenedChartsAndWindowPlacement.TabIndex = 1;
			this.checkBoxRememberOpenedChartsAndWindowPlacement.Text = "Remember Opened Charts And Window Placement";
			this.checkBoxRememberOpenedChartsAndWindowPlacement.UseVisualStyleBackColor = false;
			// 
			// checkBoxRememberMainWindowSizeAndPosition
			// 
			this.checkBoxRememberMainWindowSizeAndPosition.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxRememberMainWindowSizeAndPosition.Location = new System.Drawing.Point(16, 16);
			this.checkBoxRememberMainWindowSizeAndPosition.Name = "checkBoxRememberMainWindowSizeAndPosition";
			this.checkBoxRememberMainWindowSizeAndPosition.Size = new System.Drawing.Size(288, 24);
			this.checkBoxRememberMainWindowSizeAndPosition.TabIndex = 0;
			this.checkBoxRememberMainWindowSizeAndPosition.Text = "Remember Main Window Size And Position";
			this.checkBoxRememberMainWindowSizeAndPosition.UseVisualStyleBackColor = false;
			// 
			// tabPageFonts
			// 
			this.tabPageFonts.Controls.Add(this.groupBoxDefaultFont);
			this.tabPageFonts.Controls.Add(this.groupBoxUneditableFont);
			this.tabPageFonts.Controls.Add(this.groupBoxEditableFonts);
			this.tabPageFonts.Location = new System.Drawing.Point(4, 22);
			this.tabPageFonts.Name = "tabPageFonts";
			this.tabPageFonts.Size = new System.Drawing.Size(400, 302);
			this.tabPageFonts.TabIndex = 4;
			this.tabPageFonts.Text = "Fonts";
			this.tabPageFonts.Resize += new System.EventHandler(this.tabPageFonts_Resize);
			// 
			// groupBoxDefaultFont
			// 
			this.groupBoxDefaultFont.Controls.Add(this.textBoxDefaultFontColor);
			this.groupBoxDefaultFont.Controls.Add(this.buttonDefaultFontColor);
			this.groupBoxDefaultFont.Controls.Add(this.labelDefaultFontColor);
			this.groupBoxDefaultFont.Controls.Add(this.textBoxDefaultFont);
			this.groupBoxDefaultFont.Controls.Add(this.buttonDefaultFont);
			this.groupBoxDefaultFont.Controls.Add(this.labelDefaultFont);
			this.groupBoxDefaultFont.Location = new System.Drawing.Point(8, 16);
			this.groupBoxDefaultFont.Name = "groupBoxDefaultFont";
			this.groupBoxDefaultFont.Size = new System.Drawing.Size(384, 88);
			this.groupBoxDefaultFont.TabIndex = 6;
			this.groupBoxDefaultFont.TabStop = false;
			this.groupBoxDefaultFont.Text = "Default Font for Printing";
			// 
			// textBoxDefaultFontColor
			// 
			this.textBoxDefaultFontColor.Enabled = false;
			this.textBoxDefaultFontColor.Location = new System.Drawing.Point(72, 56);
			this.textBoxDefaultFontColor.Name = "textBoxDefaultFontColor";
			this.textBoxDefaultFontColor.Size = new System.Drawing.Size(264, 20);
			this.textBoxDefaultFontColor.TabIndex = 7;
			this.textBoxDefaultFontColor.Text = "Font Color...";
			// 
			// buttonDefaultFontColor
			// 
			this.buttonDefaultFontColor.Location = new System.Drawing.Point(352, 56);
			this.buttonDefaultFontColor.Name = "buttonDefaultFontColor";
			this.buttonDefaultFontColor.Size = new System.Drawing.Size(24, 23);
			this.buttonDefaultFontColor.TabIndex = 8;
			this.buttonDefaultFontColor.Text = "...";
			this.buttonDefaultFontColor.Click += new System.EventHandler(this.buttonDefaultFontColor_Click);
			// 
			// labelDefaultFontColor
			// 
			this.labelDefaultFontColor.Location = new System.Drawing.Point(8, 56);
			this.labelDefaultFontColor.Name = "labelDefaultFontColor";
			this.labelDefaultFontColor.Size = new System.Drawing.Size(64, 16);
			this.labelDefaultFontColor.TabIndex = 6;
			this.labelDefaultFontColor.Text = "Font Color:";
			// 
			// textBoxDefaultFont
			// 
			this.textBoxDefaultFont.Enabled = false;
			this.textBoxDefaultFont.Location = new System.Drawing.Point(72, 24);
			this.textBoxDefaultFont.Name = "textBoxDefaultFont";
			this.textBoxDefaultFont.Size = new System.Drawing.Size(264, 20);
			this.textBoxDefaultFont.TabIndex = 1;
			this.textBoxDefaultFont.Text = "Font...";
			// 
			// buttonDefaultFont
			// 
			this.buttonDefaultFont.Location = new System.Drawing.Point(352, 24);
			this.buttonDefaultFont.Name = "buttonDefaultFont";
			this.buttonDefaultFont.Size = new System.Drawing.Size(24, 23);
			this.buttonDefaultFont.TabIndex = 2;
			this.buttonDefaultFont.Text = "...";
			this.buttonDefaultFont.Click += new System.EventHandler(this.buttonDefaultFont_Click);
			// 
			// labelDefaultFont
			// 
			this.labelDefaultFont.Location = new System.Drawing.Point(8, 26);
			this.labelDefaultFont.Name = "labelDefaultFont";
			this.labelDefaultFont.Size = new System.Drawing.Size(32, 16);
			this.labelDefaultFont.TabIndex = 0;
			this.labelDefaultFont.Text = "Font:";
			// 
			// groupBoxUneditableFont
			// 
			this.groupBoxUneditableFont.Controls.Add(this.textBoxUneditableFontColor);
			this.groupBoxUneditableFont.Controls.Add(this.buttonUneditableFontColor);
			this.groupBoxUneditableFont.Controls.Add(this.labelUneditableFontColor);
			this.groupBoxUneditableFont.Controls.Add(this.textBoxUneditableFont);
			this.groupBoxUneditableFont.Controls.Add(this.buttonUneditableFont);
			this.groupBoxUneditableFont.Controls.Add(this.labelUneditableFont);
			this.groupBoxUneditableFont.Location = new System.Drawing.Point(8, 208);
			this.groupBoxUneditableFont.Name = "groupBoxUneditableFont";
			this.groupBoxUneditableFont.Size = new System.Drawing.Size(384, 88);
			this.groupBoxUneditableFont.TabIndex = 5;
			this.groupBoxUneditableFont.TabStop = false;
			this.groupBoxUneditableFont.Text = "Font for Uneditable Content";
			// 
			// textBoxUneditableFontColor
			// 
			this.textBoxUneditableFontColor.Enabled = false;
			this.textBoxUneditableFontColor.Location = new System.Drawing.Point(72, 56);
			this.textBoxUneditableFontColor.Name = "textBoxUneditableFontColor";
			this.textBoxUneditableFontColor.Size = new System.Drawing.Size(264, 20);
			this.textBoxUneditableFontColor.TabIndex = 7;
			this.textBoxUneditableFontColor.Text = "Font Color...";
			// 
			// buttonUneditableFontColor
			// 
			this.buttonUneditableFontColor.Location = new System.Drawing.Point(352, 56);
			this.buttonUneditableFontColor.Name = "buttonUneditableFontColor";
			this.buttonUneditableFontColor.Size = new System.Drawing.Size(24, 23);
			this.buttonUneditableFontColor.TabIndex = 8;
			this.buttonUneditableFontColor.Text = "...";
			this.buttonUneditableFontColor.Click += new System.EventHandler(this.buttonUneditableFontColor_Click);
			// 
			// labelUneditableFontColor
			// 
			this.labelUneditableFontColor.Location = new System.Drawing.Point(8, 56);
			this.labelUneditableFontColor.Name = "labelUneditableFontColor";
			this.labelUneditableFontColor.Size = new System.Drawing.Size(64, 16);
			this.labelUneditableFontColor.TabIndex = 6;
			this.labelUneditableFontColor.Text = "Font Color:";
			// 
			// textBoxUneditableFont
			// 
			this.textBoxUneditableFont.Enabled = false;
			this.textBoxUneditableFont.Location = new System.Drawing.Point(72, 24);
			this.textBoxUneditableFont.Name = "textBoxUneditableFont";
			this.textBoxUneditableFont.Size = new System.Drawing.Size(264, 20);
			this.textBoxUneditableFont.TabIndex = 1;
			this.textBoxUneditableFont.Text = "Font...";
			// 
			// buttonUneditableFont
			// 
			this.buttonUneditableFont.Location = new System.Drawing.Point(352, 24);
			this.buttonUneditableFont.Name = "buttonUneditableFont";
			this.buttonUneditableFont.Size = new System.Drawing.Size(24, 23);
			this.buttonUneditableFont.TabIndex = 2;
			this.buttonUneditableFont.Text = "...";
			this.buttonUneditableFont.Click += new System.EventHandler(this.buttonUneditableFont_Click);
			// 
			// labelUneditableFont
			// 
			this.labelUneditableFont.Location = new System.Drawing.Point(8, 26);
			this.labelUneditableFont.Name = "labelUneditableFont";
			this.labelUneditableFont.Size = new System.Drawing.Size(32, 16);
			this.labelUneditableFont.TabIndex = 0;
			this.labelUneditableFont.Text = "Font:";
			// 
			// groupBoxEditableFonts
			// 
			this.groupBoxEditableFonts.Controls.Add(this.textBoxEditableFontColor);
			this.groupBoxEditableFonts.Controls.Add(this.buttonEditableFontColor);
			this.groupBoxEditableFonts.Controls.Add(this.labelEditableFontColor);
			this.groupBoxEditableFonts.Controls.Add(this.textBoxEditableFont);
			this.groupBoxEditableFonts.Controls.Add(this.buttonEditableFont);
			this.groupBoxEditableFonts.Controls.Add(this.labelEditableFont);
			this.groupBoxEditableFonts.Location = new System.Drawing.Point(8, 112);
			this.groupBoxEditableFonts.Name = "groupBoxEditableFonts";
			this.groupBoxEditableFonts.Size = new System.Drawing.Size(384, 88);
			this.groupBoxEditableFonts.TabIndex = 4;
			this.groupBoxEditableFonts.TabStop = false;
			this.groupBoxEditableFonts.Text = "Font for Editable Content";
			// 
			// textBoxEditableFontColor
			// 
			this.textBoxEditableFontColor.Enabled = false;
			this.textBoxEditableFontColor.Location = new System.Drawing.Point(72, 56);
			this.textBoxEditableFontColor.Name = "textBoxEditableFontColor";
			this.textBoxEditableFontColor.Size = new System.Drawing.Size(264, 20);
			this.textBoxEditableFontColor.TabIndex = 4;
			this.textBoxEditableFontColor.Text = "Font Color...";
			// 
			// buttonEditableFontColor
			// 
			this.buttonEditableFontColor.Location = new System.Drawing.Point(352, 56);
			this.buttonEditableFontColor.Name = "buttonEditableFontColor";
			this.buttonEditableFontColor.Size = new System.Drawing.Size(24, 23);
			this.buttonEditableFontColor.TabIndex = 5;
			this.buttonEditableFontColor.Text = "...";
			this.buttonEditableFontColor.Click += new System.EventHandler(this.buttonEditableFontColor_Click);
			// 
			// labelEditableFontColor
			// 
			this.labelEditableFontColor.Location = new System.Drawing.Point(8, 56);
			this.labelEditableFontColor.Name = "labelEditableFontColor";
			this.labelEditableFontColor.Size = new System.Drawing.Size(64, 16);
			this.labelEditableFontColor.TabIndex = 3;
			this.labelEditableFontColor.Text = "Font Color:";
			// 
			// textBoxEditableFont
			// 
			this.textBoxEditableFont.Enabled = false;
			this.textBoxEditableFont.Location = new System.Drawing.Point(72, 24);
			this.textBoxEditableFont.Name = "textBoxEditableFont";
			this.textBoxEditableFont.Size = new System.Drawing.Size(264, 20);
			this.textBoxEditableFont.TabIndex = 1;
			this.textBoxEditableFont.Text = "Font...";
			// 
			// buttonEditableFont
			// 
			this.buttonEditableFont.Location = new System.Drawing.Point(352, 24);
			this.buttonEditableFont.Name = "buttonEditableFont";
			this.buttonEditableFont.Size = new System.Drawing.Size(24, 23);
			this.buttonEditableFont.TabIndex = 2;
			this.buttonEditableFont.Text = "...";
			this.buttonEditableFont.Click += new System.EventHandler(this.buttonEditableFont_Click);
			// 
			// labelEditableFont
			// 
			this.labelEditableFont.Location = new System.Drawing.Point(8, 26);
			this.labelEditableFont.Name = "labelEditableFont";
			this.labelEditableFont.Size = new System.Drawing.Size(32, 16);
			this.labelEditableFont.TabIndex = 0;
			this.labelEditableFont.Text = "Font:";
			// 
			// tabPageImageSizeType
			// 
			this.tabPageImageSizeType.Controls.Add(this.groupBoxTreeImageSizeType);
			this.tabPageImageSizeType.Controls.Add(this.groupBoxLinkPanelImageSizeType);
			this.tabPageImageSizeType.Location = new System.Drawing.Point(4, 22);
			this.tabPageImageSizeType.Name = "tabPageImageSizeType";
			this.tabPageImageSizeType.Size = new System.Drawing.Size(400, 302);
			this.tabPageImageSizeType.TabIndex = 6;
			this.tabPageImageSizeType.Text = "Image Sizes";
			this.tabPageImageSizeType.Resize += new System.EventHandler(this.tabPageImageSizeType_Resize);
			// 
			// groupBoxTreeImageSizeType
			// 
			this.groupBoxTreeImageSizeType.Controls.Add(this.comboBoxTreeImageSizeType);
			this.groupBoxTreeImageSizeType.Controls.Add(this.labelTreeImageSizeType);
			this.groupBoxTreeImageSizeType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBoxTreeImageSizeType.Location = new System.Drawing.Point(8, 16);
			this.groupBoxTreeImageSizeType.Name = "groupBoxTreeImageSizeType";
			this.groupBoxTreeImageSizeType.Size = new System.Drawing.Size(384, 56);
			this.groupBoxTreeImageSizeType.TabIndex = 1;
			this.groupBoxTreeImageSizeType.TabStop = false;
			this.groupBoxTreeImageSizeType.Text = " TREE IMAGE SIZES ";
			this.groupBoxTreeImageSizeType.Resize += new System.EventHandler(this.groupBoxTreeImageSizeType_Resize);
			// 
			// comboBoxTreeImageSizeType
			// 
			this.comboBoxTreeImageSizeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTreeImageSizeType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.comboBoxTreeImageSizeType.Location = new System.Drawing.Point(120, 24);
			this.comboBoxTreeImageSizeType.Name = "comboBoxTreeImageSizeType";
			this.comboBoxTreeImageSizeType.Size = new System.Drawing.Size(256, 21);
			this.comboBoxTreeImageSizeType.TabIndex = 1;
			// 
			// labelTreeImageSizeType
			// 
			this.labelTreeImageSizeType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelTreeImageSizeType.Location = new System.Drawing.Point(8, 26);
			this.labelTreeImageSizeType.Name = "labelTreeImageSizeType";
			this.labelTreeImageSizeType.Size = new System.Drawing.Size(112, 16);
			this.labelTreeImageSizeType.TabIndex = 0;
			this.labelTreeImageSizeType.Text = "Tree Image Sizes:";
			// 
			// groupBoxLinkPanelImageSizeType
			// 
			this.groupBoxLinkPanelImageSizeType.Controls.Add(this.comboBoxLinkPanelImageSizeType);
			this.groupBoxLinkPanelImageSizeType.Controls.Add(this.labelLinkPanelImageSizeType);
			this.groupBoxLinkPanelImageSizeType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBoxLinkPanelImageSizeType.Location = new System.Drawing.Point(8, 16);
			this.groupBoxLinkPanelImageSizeType.Name = "groupBoxLinkPanelImageSizeType";
			this.groupBoxLinkPanelImageSizeType.Size = new System.Drawing.Size(384, 56);
			this.groupBoxLinkPanelImageSizeType.TabIndex = 1;
			this.groupBoxLinkPanelImageSizeType.TabStop = false;
			this.groupBoxLinkPanelImageSizeType.Text = " LINKS IMAGE SIZES ";
			this.groupBoxLinkPanelImageSizeType.Resize += new System.EventHandler(this.groupBoxLinkPanelImageSizeType_Resize);
			// 
			// comboBoxLinkPanelImageSizeType
			// 
			this.comboBoxLinkPanelImageSizeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLinkPanelImageSizeType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.comboBoxLinkPanelImageSizeType.Location = new System.Drawing.Point(120, 24);
			this.comboBoxLinkPanelImageSizeType.Name = "comboBoxLinkPanelImageSizeType";
			this.comboBoxLinkPanelImageSizeType.Size = new System.Drawing.Size(256, 21);
			this.comboBoxLinkPanelImageSizeType.TabIndex = 1;
			// 
			// labelLinkPanelImageSizeType
			// 
			this.labelLinkPanelImageSizeType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelLinkPanelImageSizeType.Location = new System.Drawing.Point(8, 26);
			this.labelLinkPanelImageSizeType.Name = "labelLinkPanelImageSizeType";
			this.labelLinkPanelImageSizeType.Size = new System.Drawing.Size(112, 16);
			this.labelLinkPanelImageSizeType.TabIndex = 0;
			this.labelLinkPanelImageSizeType.Text = "Links Image Sizes:";
			// 
			// tabPageAutoBackup
			// 
			this.tabPageAutoBackup.Controls.Add(this.groupBoxAutoBackup);
			this.tabPageAutoBackup.Location = new System.Drawing.Point(4, 22);
			this.tabPageAutoBackup.Name = "tabPageAutoBackup";
			this.tabPageAutoBackup.Size = new System.Drawing.Size(400, 302);
			this.tabPageAutoBackup.TabIndex = 7;
			this.tabPageAutoBackup.Text = "Backup";
			// 
			// groupBoxAutoBackup
			// 
			this.groupBoxAutoBackup.Controls.Add(this.labelAutoBackupDirectory);
			this.groupBoxAutoBackup.Controls.Add(this.buttonAutoBackupDirectoryBrowse);
			this.groupBoxAutoBackup.Controls.Add(this.textBoxAutoBackupDirectory);
			this.groupBoxAutoBackup.Controls.Add(this.checkBoxAutoBackup);
			this.groupBoxAutoBackup.Controls.Add(this.numericUpDownAutoBackup);
			this.groupBoxAutoBackup.Controls.Add(this.labelAutoBackup);
			this.groupBoxAutoBackup.Location = new System.Drawing.Point(10, 8);
			this.groupBoxAutoBackup.Name = "groupBoxAutoBackup";
			this.groupBoxAutoBackup.Size = new System.Drawing.Size(380, 144);
			this.groupBoxAutoBackup.TabIndex = 4;
			this.groupBoxAutoBackup.TabStop = false;
			this.groupBoxAutoBackup.Text = "Auto Backup";
			// 
			// labelAutoBackupDirectory
			// 
			this.labelAutoBackupDirectory.Location = new System.Drawing.Point(8, 88);
			this.labelAutoBackupDirectory.Name = "labelAutoBackupDirectory";
			this.labelAutoBackupDirectory.Size = new System.Drawing.Size(100, 16);
			this.labelAutoBackupDirectory.TabIndex = 6;
			this.labelAutoBackupDirectory.Text = "Backup Directory:";
			// 
			// buttonAutoBackupDirectoryBrowse
			// 
			this.buttonAutoBackupDirectoryBrowse.Location = new System.Drawing.Point(296, 112);
			this.buttonAutoBackupDirectoryBrowse.Name = "buttonAutoBackupDirectoryBrowse";
			this.buttonAutoBackupDirectoryBrowse.Size = new System.Drawing.Size(72, 24);
			this.buttonAutoBackupDirectoryBrowse.TabIndex = 5;
			this.buttonAutoBackupDirectoryBrowse.Text = "Browse...";
			this.buttonAutoBackupDirectoryBrowse.Click += new System.EventHandler(this.buttonAutoBackupDirectoryBrowse_Click);
			// 
			// textBoxAutoBackupDirectory
			// 
			this.textBoxAutoBackupDirectory.Location = new System.Drawing.Point(112, 88);
			this.textBoxAutoBackupDirectory.Name = "textBoxAutoBackupDirectory";
			this.textBoxAutoBackupDirectory.Size = new System.Drawing.Size(256, 20);
			this.textBoxAutoBackupDirectory.TabIndex = 4;
			this.textBoxAutoBackupDirectory.Text = "Backup Directory";
			// 
			// checkBoxAutoBackup
			// 
			this.checkBoxAutoBackup.Location = new System.Drawing.Point(8, 24);
			this.checkBoxAutoBackup.Name = "checkBoxAutoBackup";
			this.checkBoxAutoBackup.Size = new System.Drawing.Size(360, 24);
			this.checkBoxAutoBackup.TabIndex = 3;
			this.checkBoxAutoBackup.Text = "Automatically Backup Data Files when Closing Application";
			this.checkBoxAutoBackup.CheckedChanged += new System.EventHandler(this.checkBoxAutoBackup_CheckedChanged);
			// 
			// numericUpDownAutoBackup
			// 
			this.numericUpDownAutoBackup.Increment = new decimal(new int[] {
            7,
            0,
            0,
            0});
			this.numericUpDownAutoBackup.Location = new System.Drawing.Point(264, 56);
			this.numericUpDownAutoBackup.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
			this.numericUpDownAutoBackup.Name = "numericUpDownAutoBackup";
			this.numericUpDownAutoBackup.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownAutoBackup.TabIndex = 2;
			this.numericUpDownAutoBackup.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericUpDownAutoBackup.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
			// 
			// labelAutoBackup
			// 
			this.labelAutoBackup.Location = new System.Drawing.Point(8, 56);
			this.labelAutoBackup.Name = "labelAutoBackup";
			this.labelAutoBackup.Size = new System.Drawing.Size(256, 23);
			this.labelAutoBackup.TabIndex = 1;
			this.labelAutoBackup.Text = "Automatically Backup Data Files every (in Days):";
			// 
			// tabPageUpdates
			// 
			this.tabPageUpdates.Controls.Add(this.groupBoxAutoUpdate);
			this.tabPageUpdates.Location = new System.Drawing.Point(4, 22);
			this.tabPageUpdates.Name = "tabPageUpdates";
			this.tabPageUpdates.Size = new System.Drawing.Size(400, 302);
			this.tabPageUpdates.TabIndex = 5;
			this.tabPageUpdates.Text = "Updates";
			this.tabPageUpdates.Resize += new System.EventHandler(this.tabPageUpdates_Resize);
			// 
			// groupBoxAutoUpdate
			// 
			this.groupBoxAutoUpdate.Controls.Add(this.checkBoxAutoUpdateOnStartup);
			this.groupBoxAutoUpdate.Controls.Add(this.numericUpDownAutoUpdates);
			this.groupBoxAutoUpdate.Controls.Add(this.labelAutoUpdate);
			this.groupBoxAutoUpdate.Location = new System.Drawing.Point(12, 16);
			this.groupBoxAutoUpdate.Name = "groupBoxAutoUpdate";
			this.groupBoxAutoUpdate.Size = new System.Drawing.Size(380, 88);
			this.groupBoxAutoUpdate.TabIndex = 3;
			this.groupBoxAutoUpdate.TabStop = false;
			this.groupBoxAutoUpdate.Text = "Auto Update";
			// 
			// checkBoxAutoUpdateOnStartup
			// 
			this.checkBoxAutoUpdateOnStartup.Location = new System.Drawing.Point(8, 24);
			this.checkBoxAutoUpdateOnStartup.Name = "checkBoxAutoUpdateOnStartup";
			this.checkBoxAutoUpdateOnStartup.Size = new System.Drawing.Size(272, 24);
			this.checkBoxAutoUpdateOnStartup.TabIndex = 3;
			this.checkBoxAutoUpdateOnStartup.Text = "Automatically Check for Updates on Startup";
			this.checkBoxAutoUpdateOnStartup.CheckedChanged += new System.EventHandler(this.checkBoxAutoUpdateOnStartup_CheckedChanged);
			// 
			// numericUpDownAutoUpdates
			// 
			this.numericUpDownAutoUpdates.Increment = new decimal(new int[] {
            7,
            0,
            0,
            0});
			this.numericUpDownAutoUpdates.Location = new System.Drawing.Point(240, 56);
			this.numericUpDownAutoUpdates.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
			this.numericUpDownAutoUpdates.Name = "numericUpDownAutoUpdates";
			this.numericUpDownAutoUpdates.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownAutoUpdates.TabIndex = 2;
			this.numericUpDownAutoUpdates.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericUpDownAutoUpdates.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
			// 
			// labelAutoUpdate
			// 
			this.labelAutoUpdate.Location = new System.Drawing.Point(8, 56);
			this.labelAutoUpdate.Name = "labelAutoUpdate";
			this.labelAutoUpdate.Size = new System.Drawing.Size(224, 23);
			this.labelAutoUpdate.TabIndex = 1;
			this.labelAutoUpdate.Text = "Automatically Check for Updates (in Days):";
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(160, 344);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 24);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(248, 344);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 24);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonApply
			// 
			this.buttonApply.Location = new System.Drawing.Point(336, 344);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.Size = new System.Drawing.Size(80, 24);
			this.buttonApply.TabIndex = 3;
			this.buttonApply.Text = "&Apply";
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// PreferencesForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(424, 373);
			this.Controls.Add(this.buttonApply);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.tabControlPreferences);
			this.HelpButton = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PreferencesForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Preferences";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Preferences_Closing);
			this.Load += new System.EventHandler(this.Preferences_Load);
			this.Resize += new System.EventHandler(this.Preferences_Resize);
			this.tabControlPreferences.ResumeLayout(false);
			this.tabPageModules.ResumeLayout(false);
			this.groupBoxDefaultModule.ResumeLayout(false);
			this.tabPageFile.ResumeLayout(false);
			this.groupBoxAutoSaveTime.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownAutoSaveTime)).EndInit();
			this.tabPageWorkspace.ResumeLayout(false);
			this.groupBoxWindowSettings.ResumeLayout(false);
			this.tabPageFonts.ResumeLayout(false);
			this.groupBoxDefaultFont.ResumeLayout(false);
			this.groupBoxDefaultFont.PerformLayout();
			this.groupBoxUneditableFont.ResumeLayout(false);
			this.groupBoxUneditableFont.PerformLayout();
			this.groupBoxEditableFonts.ResumeLayout(false);
			this.groupBoxEditableFonts.PerformLayout();
			this.tabPageImageSizeType.ResumeLayout(false);
			this.groupBoxTreeImageSizeType.ResumeLayout(false);
			this.groupBoxLinkPanelImageSizeType.ResumeLayout(false);
			this.tabPageAutoBackup.ResumeLayout(false);
			this.groupBoxAutoBackup.ResumeLayout(false);
			this.groupBoxAutoBackup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownAutoBackup)).EndInit();
			this.tabPageUpdates.ResumeLayout(false);
			this.groupBoxAutoUpdate.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownAutoUpdates)).EndInit();
			this.ResumeLayout(false);

		}

		#region Preferences Form Events


		/// <summary>
		/// Order matters. Every tab is filled before a tab is selected and the layout pass runs.
		/// Any exception is logged and the remaining steps are skipped, leaving those tabs at their
		/// designer defaults.
		/// </summary>
		private void Preferences_Load(object sender, System.EventArgs e)
		{
			// A single try covers every step, so the first exception ends loading. The tabs filled
			// before it keep their values, and any later tabs keep their designer text.
			try
			{
				// Runs before anything is filled. ClientSize already holds the designer size here,
				// which the centring arithmetic needs.
				this.SetLocation();
                // These arrays are built once per Load from the delimiter fields.
                charDelimiter = this.delimiter.ToCharArray();
				charSemiColonDelimiter = this.semiColonDelimiter.ToCharArray();

				// The two setTabControls methods that return a bool have their results ignored
				// here, so a failed combo load does not stop the remaining tabs from loading.
				setTabControls_Module();
				setTabControls_File();
				setTabControls_Workspace();
				setTabControls_Fonts();
				setTabControls_ImageSizeType();
				setTabControls_Updates();
				setTabControls_AutoBackup();

				// Selecting a tab after the tabs are filled means the chosen page is shown with
				// its loaded values on first paint.
				setSelectedTab();
				// Calling the handler directly applies the bottom-right layout once, whether or
				// not a Resize event fires while the form is shown.
				this.Preferences_Resize(sender, e);
			}
			catch (System.Exception exc)
			{
				// Only logged. The user sees no message, and the dialog opens with whatever was
				// filled before the failure.
				errorLogger.LogError(MODULENAME, "Preferences_Load()", exc.Message, exc.StackTrace, exc);
			}
		}

		/// <summary>
		/// Lays out from the bottom-right corner. With the designer sizes (client 424x373, margin
		/// 8, buttons 80x24), OK.Top = 373 - 8 - 24 = 341, and the lefts are Apply 336, Cancel 248
		/// and OK 160. The tab control becomes 408 wide and 341 - 8 - 8 = 325 high.
		/// </summary>
		private void Preferences_Resize(object sender, System.EventArgs e)
		{
			// Margins
			buttonOK.Top = this.ClientSize.Height - margin - buttonOK.Height;
			// Cancel and Apply share OK's Top, so the three buttons stay in one row at any height.
			buttonCancel.Top = buttonOK.Top;
			buttonApply.Top = buttonOK.Top;

			buttonApply.Left = this.ClientSize.Width - margin - buttonApply.Width;
			// Each button is placed one margin to the left of its right-hand neighbour, so the
			// order from left to right is always OK, Cancel, Apply.
			buttonCancel.Left = buttonApply.Left - margin - buttonCancel.Width;
			buttonOK.Left = buttonCancel.Left - margin - buttonOK.Width;

			// Keeps the tab control's left offset on both sides. With a client width of 424 and
			// Left 8, the width is 424 - 16 = 408.
			int width = this.ClientSize.Width - this.tabControlPreferences.Left * 2;
			int height = buttonOK.Top - margin - this.tabControlPreferences.Top;
			// Setting Size raises the tab control's Resize event, which in turn resizes the pages
			// and their contents.
			this.tabControlPreferences.Size = new Size(width, height);
		}

		/// <summary>
		/// The helper objects are released here. The font handlers use commonConvertFunctions, so
		/// they must not run after closing.
		/// </summary>
		private void Preferences_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.commonConvertFunctions = null;
			this.commonFormatFunctions = null;
		}
		#endregion

		#region Fonts Tab Page Events

		/// <summary>
		/// Each font button seeds the dialog with the text box's current font. Accepting marks
		/// fonts as changed so setPreferences_Fonts writes all three sets.
		/// </summary>
		private void buttonDefaultFont_Click(object sender, System.EventArgs e)
		{
			// Hides the script selector in the font dialog, so only name, size and style can
			// change.
			this.fontDialogDefault.AllowScriptChange = false;
			// Seeds the dialog with the sample box's font, so reopening it starts from the last
			// accepted choice rather than a fixed default.
			this.fontDialogDefault.Font = this.textBoxDefaultFont.Font;

			// Any result other than OK leaves the text, the font and the change flag untouched.
			DialogResult result = fontDialogDefault.ShowDialog();
			decimal fontSize = decimal.Zero;

			if (result == System.Windows.Forms.DialogResult.OK)
			{
				if (this.preferencesFormController != null)
				{
					if (currentModule != null)
					{
						if (currentModule.systemPreference != null)
						{
							fontSize = System.Convert.ToDecimal(this.preferencesFormController.GetFontSize(currentModule.systemPreference.DefaultFontSize.ToString()));
						}
					}

					// The controller builds the readable description from the name, size text,
					// style text and the strikeout and underline bits. This text is for display
					// only.
					this.textBoxDefaultFont.Text = this.preferencesFormController.GetFontText(this.fontDialogDefault.Font.Name, this.fontDialogDefault.Font.Size.ToString(), this.fontDialogDefault.Font.Style.ToString(), this.fontDialogDefault.Font.Strikeout, this.fontDialogDefault.Font.Underline);
					// The text box font takes the dialog's name, size and style.
					// setPreferences_Fonts saves from Font, not Text.
					this.textBoxDefaultFont.Font = new System.Drawing.Font(fontDialogDefault.Font.Name, this.fontDialogDefault.Font.Size, this.fontDialogDefault.Font.Style);

					// Raised only on OK, so merely opening and cancelling a dialog does not cause
					// fonts to be written at Apply.
					this.applyChanges_Fonts = true;
				}
			}
		}

		private void buttonEditableFont_Click(object sender, System.EventArgs e)
		{
			this.fontDialogDefault.AllowScriptChange = false;
			this.fontDialogDefault.Font = this.textBoxEditableFont.Font;

			DialogResult result = fontDialogDefault.ShowDialog();
			decimal fontSize;

			if (result == System.Windows.Forms.DialogResult.OK)
			{
				// The editable handler passes the size through decimal and back to float before
				// building the font.
				fontSize = System.Convert.ToDecimal(this.fontDialogDefault.Font.Size);

				if (this.preferencesFormController != null)
				{
					this.textBoxEditableFont.Text = this.preferencesFormController.GetFontText(this.fontDialogDefault.Font.Name, this.fontDialogDefault.Font.Size.ToString(), this.fontDialogDefault.Font.Style.ToString(), this.fontDialogDefault.Font.Strikeout, this.fontDialogDefault.Font.Underline);
					// Unlike the default-font handler, the style goes through its text form and
					// commonConvertFunctions.ConvertFontStyle. That converter has to accept
					// FontStyle.ToString output, such as "Bold, Italic", for the style to survive.
					this.textBoxEditableFont.Font = new System.Drawing.Font(fontDialogDefault.Font.Name, (float)fontSize, this.commonConvertFunctions.ConvertFontStyle(this.fontDialogDefault.Font.Style.ToString()));

					this.applyChanges_Fonts = true;
				}
			}
		}

		private void buttonUneditableFont_Click(object sender, System.EventArgs e)
		{
			this.fontDialogDefault.AllowScriptChange = false;
			this.fontDialogDefault.Font = this.textBoxUneditableFont.Font;

			DialogResult result = fontDialogDefault.ShowDialog();
			decimal fontSize;

			if (result == DialogResult.OK)
			{
				// Here the size is first turned to text and then parsed as a decimal. Both steps
				// use the current culture, so they agree on the decimal separator.
				fontSize = System.Convert.ToDecimal(System.Convert.ToString(this.fontDialogDefault.Font.Size));

				if (this.preferencesFormController != null)
				{
					this.textBoxUneditableFont.Text = this.preferencesFormController.GetFontText(this.fontDialogDefault.Font.Name, this.fontDialogDefault.Font.Size.ToString(), this.fontDialogDefault.Font.Style.ToString(), this.fontDialogDefault.Font.Strikeout, this.fontDialogDefault.Font.Underline);
					// The font name is passed through Convert.ToString, which returns the same
					// string for a non-null name.
					this.textBoxUneditableFont.Font = new System.Drawing.Font(System.Convert.ToString(this.fontDialogDefault.Font.Name), (float)fontSize, this.commonConvertFunctions.ConvertFontStyle(this.fontDialogDefault.Font.Style.ToString()));

					this.applyChanges_Fonts = true;
				}
			}
		}

		private void buttonDefaultFontColor_Click(object sender, System.EventArgs e)
		{
			// Seeds the colour dialog with the colour currently shown, so reopening starts from
			// the last accepted choice.
			this.colorDialog1.Color = this.textBoxDefaultFontColor.ForeColor;

			DialogResult result = this.colorDialog1.ShowDialog();

			if (result == DialogResult.OK)
			{
				// The colour is applied to both the font sample and the colour box, so the sample
				// text previews it.
				this.textBoxDefaultFont.ForeColor = this.colorDialog1.Color;
				this.textBoxDefaultFontColor.ForeColor = this.colorDialog1.Color;
				// Shown as decimal "R,G,B", for example "0,128,255". setPreferences_Fonts hands
				// this text to SetColor.
				this.textBoxDefaultFontColor.Text = System.Convert.ToString(this.colorDialog1.Color.R.ToString() + "," + this.colorDialog1.Color.G.ToString() + "," + this.colorDialog1.Color.B.ToString());

				this.applyChanges_Fonts = true;
			}
		}

		private void buttonEditableFontColor_Click(object sender, System.EventArgs e)
		{
			this.colorDialog1.Color = this.textBoxEditableFontColor.ForeColor;

			DialogResult result = this.colorDialog1.ShowDialog();

			if (result == DialogResult.OK)
			{
				this.textBoxEditableFont.ForeColor = this.colorDialog1.Color;
				this.textBoxEditableFontColor.ForeColor = this.colorDialog1.Color;
				// Uses the same decimal "R,G,B" text as the default colour, with no alpha, because
				// setPreferences_Fonts passes it to SetColor in the same way.
				this.textBoxEditableFontColor.Text = System.Convert.ToString(this.colorDialog1.Color.R.ToString() + "," + this.colorDialog1.Color.G.ToString() + "," + this.colorDialog1.Color.B.ToString());

				this.applyChanges_Fonts = true;
			}
		}

		private void buttonUneditableFontColor_Click(object sender, System.EventArgs e)
		{
			this.colorDialog1.Color = this.textBoxUneditableFontColor.ForeColor;

			DialogResult result = this.colorDialog1.ShowDialog();

			if (result == DialogResult.OK)
			{
				this.textBoxUneditableFont.ForeColor = this.colorDialog1.Color;
				this.textBoxUneditableFontColor.ForeColor = this.colorDialog1.Color;
				// Same three-box update as the other two colour handlers, for the
				// uneditable-content font.
				this.textBoxUneditableFontColor.Text = System.Convert.ToString(this.colorDialog1.Color.R.ToString() + "," + this.colorDialog1.Color.G.ToString() + "," + this.colorDialog1.Color.B.ToString());

				this.applyChanges_Fonts = true;
			}
		}
		#endregion

		#region File Tab Page Events

		/// <summary>
		/// Ticking either "on startup" or "when closing" replaces the day interval with the
		/// sentinel. The interval controls are therefore disabled while the box is ticked, the
		/// reverse of the auto-save box.
		/// </summary>
		private void checkBoxAutoBackup_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.checkBoxAutoBackup.Checked == true)
			{
				// The spin box keeps its value while disabled. setPreferences_AutoBackup ignores
				// that value and stores the sentinel for as long as the box is ticked.
				this.numericUpDownAutoBackup.Enabled = false;
				this.labelAutoBackup.Enabled = false;
			}
			else
			{
				this.numericUpDownAutoBackup.Enabled = true;
				this.labelAutoBackup.Enabled = true;
			}
		}

		private void checkBoxAutoUpdateOnStartup_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (this.checkBoxAutoUpdateOnStartup.Checked == true)
			{
				// Mirrors the backup box. While it is ticked, setPreferences_Updates stores the
				// sentinel, and the disabled spin box value is not saved.
				this.numericUpDownAutoUpdates.Enabled = false;
				this.labelAutoUpdate.Enabled = false;
			}
			else
			{
				this.numericUpDownAutoUpdates.Enabled = true;
				this.labelAutoUpdate.Enabled = true;
			}
		}

		private void checkBoxAutoSave_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.checkBoxAutoSave.Checked == false)
			{
				// Disabling comes before zeroing. The resulting ValueChanged sees 0 and leaves
				// autoSaveTime unchanged.
				this.numericUpDownAutoSaveTime.Enabled = false;
				this.labelAutoSaveTime.Enabled = false;
				// Zero is what gets saved as AutoSaveMinutes when auto save is off.
				// setTabControls_File reads a stored 0 back as unticked.
				this.numericUpDownAutoSaveTime.Value = 0;
			}
			else
			{
				// Re-enabling comes before restoring the value, so the user sees the remembered
				// interval in an active spin box.
				this.numericUpDownAutoSaveTime.Enabled = true;
				this.labelAutoSaveTime.Enabled = true;
				// If no non-zero interval has been seen since load, this restores 0 even though
				// the box is ticked.
				this.numericUpDownAutoSaveTime.Value = (decimal)autoSaveTime;
			}
		}
		#endregion

		#region Backup and Directory Browse Button Click Events

		private void buttonAutoBackupDirectoryBrowse_Click(object sender, System.EventArgs e)
		{
			// No starting folder is set here. A cancelled dialog leaves the directory text as it
			// was.
			DialogResult result = this.folderBrowserDialogDefault.ShowDialog();

			if (result == DialogResult.OK)
			{
				// The path lands in a normal text box that the user can also edit by hand.
				// setPreferences_AutoBackup stores whatever text is there at Apply.
				this.textBoxAutoBackupDirectory.Text = this.folderBrowserDialogDefault.SelectedPath;
			}
		}
		#region Apply/Cancel

		/// <summary>
		/// Apply runs synchronously first. The form closes with DialogResult.OK only if every step
		/// and the save succeeded. Otherwise it stays open so the user can correct or cancel.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Called directly on the same thread, so by the next line Apply has finished and
			// this.success holds its result.
			this.buttonApply_Click(sender, e);

			if (this.threadedProgressView != null)
			{
				// Apply has already closed the progress view inside its controller block. This
				// second close covers the path where no controller existed and the view was never
				// opened.
				this.threadedProgressView.CloseProgress();
			}

			if (this.success == true)
			{
				// DialogResult is set before Close, so a caller using ShowDialog receives OK.
				DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		/// <summary>
		/// Each tab's values are copied into the preference objects in a fixed order, and
		/// savePreferences runs last. A step runs only if the one before returned true and the
		/// progress view did not report cancelling. The first failure or cancel leaves this.success
		/// false and skips the save, but values copied by the earlier steps stay in the preference
		/// objects.
		/// </summary>
		private void buttonApply_Click(object sender, System.EventArgs e)
		{
			// The result is reset before work starts, so a success from an earlier Apply cannot
			// let OK close the form after a failed one.
			bool success = false;

			this.success = success;

			// Disables OK, Cancel and Apply for the duration, so a second click cannot start
			// another apply while this one runs. SetMode(true) at the end re-enables them on every
			// path.
			this.SetMode(false);
			 
			// Without a controller nothing is applied and success stays false. OK then never
			// closes the form.
			if (this.preferencesFormController != null)
			{
				// The view is opened and initialised with the same arguments before the first
				// progress message is sent.
				this.threadedProgressView.OpenProgress(0, 1, 100, "Applying changes to preferences ... ");
				this.threadedProgressView.InitializeProgress(0, 1, 100, "Applying changes to preferences ... ");

				// UpdateProgress returns true when the user has asked to cancel, and every later
				// step checks that result.
				this.isCancelling = this.threadedProgressView.UpdateProgress("Applying module changes to preferences ... ");

				// Each step below runs only if nobody cancelled at the check just before it and
				// the previous step returned true. The first false result skips every later step,
				// and the save with them.
				if (this.isCancelling == false)
				{
					// CASE 1: CHANGES TO SYSTEM PREFERENCES ON THE MODULES OF THE PREFERENCESFORM
					success = this.setPreferences_Modules();

					// setPreferences_Modules calls UpdateProgress itself, so a cancel can also
					// arrive inside it and show up here as a false result.
					if (success != false)
					{
						this.isCancelling = this.threadedProgressView.UpdateProgress("Applying file changes to preferences ... ");

						if (this.isCancelling == false)
						{
							// CASE 2: CHANGES TO SYSTEM PREFERENCES ON THE FILE OF THE PREFERENCESFORM
							success = this.setPreferences_File();

							// A missing modulePreference or systemPreference makes
							// setPreferences_File return false, which ends the chain at this
							// point.
							if (success != false)
							{
								this.isCancelling = this.threadedProgressView.UpdateProgress("Applying workspace changes to preferences ... ");

								if (this.isCancelling == false)
								{
									// CASE 3: CHANGES TO SYSTEM PREFERENCES ON THE WORKSPACE OF THE PREFERENCESFORM
									success = this.setPreferences_Workspace();

									if (success != false)
									{
										this.isCancelling = this.threadedProgressView.UpdateProgress("Applying fonts changes to preferences ... ");

										if (this.isCancelling == false)
										{
											// CASE 4: CHANGES TO SYSTEM PREFERENCES ON THE FONTS OF THE PREFERENCESFORM
											success = this.setPreferences_Fonts();

											// setPreferences_Fonts returns true when no font
											// dialog was accepted, so the chain normally passes
											// here untouched.
											if (success != false)
											{
												this.isCancelling = this.threadedProgressView.UpdateProgress("Applying image size changes to preferences ... ");

												if (this.isCancelling == false)
												{
													// CASE 5: CHANGES TO SYSTEM PREFERENCES ON THE IMAGE SIZE TYPES OF THE PREFERENCESFORM
													success = this.setPreferences_ImageSizeTypes();

													// Like the module step,
													// setPreferences_ImageSizeTypes polls for a cancel
													// itself before it writes anything.
													if (success != false)
													{
														this.isCancelling = this.threadedProgressView.UpdateProgress("Applying updates changes to preferences ... ");

														if (this.isCancelling == false)
														{
															// CASE 6: CHANGES TO SYSTEM PREFERENCES ON THE UPDATES OF THE PREFERENCESFORM
															success = this.setPreferences_Updates();

															if (success != false)
															{
																this.isCancelling = this.threadedProgressView.UpdateProgress("Applying automatic backup changes to preferences ... ");

																if (this.isCancelling == false)
																{
																	// CASE 7: CHANGES TO SYSTEM PREFERENCES ON THE AUTOBACKUP OF THE PREFERENCESFORM
																	success = this.setPreferences_AutoBackup();

																	// The save is reached only after all seven copy
																	// steps have succeeded. It alone writes the changed
																	// objects to storage.
																	if (success != false)
																	{
																		// CASE 8: NOW THAT THE CHANGES TO EACH SYSTEM PREFERENCES ON THEIR RESPECTIVE MODULES OF THE PREFERENCESFORM ARE APPLIED ... SAVE THE CHANGES
																		success = this.savePreferences();
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}

				// Runs on every path through the controller block, whether the chain completed,
				// failed or was cancelled.
				this.threadedProgressView.CloseProgress();
			}

			// The local result is copied back, so the field is true only when savePreferences
			// itself returned true.
			this.success = success;

			this.SetMode(true);
			
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// Closes without undoing anything. Values already saved by an earlier Apply stay
			// saved, and a modal caller receives DialogResult.Cancel.
			Close();
		}

		#endregion

		#endregion

		#region Tab Control Events

		/// <summary>
		/// tabPageModules is not resized here. The selected tab is captured before the page sizes
		/// are set and restored afterwards.
		/// </summary>
		private void tabControlPreferences_Resize(object sender, System.EventArgs e)
		{
			TabPage selectedTab = this.tabControlPreferences.SelectedTab;

			// Each page is one margin smaller on every side than the tab control. A 408 by 325
			// control gives 392 by 309 pages.
			int width = this.tabControlPreferences.Width - margin * 2;
			int height = this.tabControlPreferences.Height - margin * 2;

			// Each assignment raises that page's Resize handler, which then fits its group boxes
			// to the new page size.
			this.tabPageFile.Size = new Size(width, height);
			this.tabPageWorkspace.Size = new Size(width, height);
			this.tabPageFonts.Size = new Size(width, height);
			this.tabPageImageSizeType.Size = new Size(width, height);
			this.tabPageAutoBackup.Size = new Size(width, height);
			this.tabPageUpdates.Size = new Size(width, height);


			// Restoring the selection keeps the page that was open before the resize, so the user
			// is not moved to another tab.
			this.tabControlPreferences.SelectedTab = selectedTab;
		}

		private void tabPageFile_Resize(object sender, System.EventArgs e)
		{
			// The group box stretches to one margin from the right edge. With a page 392 wide and
			// a box at Left 16, the width is 392 - 8 - 16 = 368.
			this.groupBoxAutoSaveTime.Width = this.tabPageFile.Width - margin - this.groupBoxAutoSaveTime.Left;
		}

		private void tabPageWorkspace_Resize(object sender, System.EventArgs e)
		{
			// Same right-edge rule as the File tab. With a box at Left 8 in a page 392 wide, the
			// width is 376.
			this.groupBoxWindowSettings.Width = this.tabPageWorkspace.Width - margin - this.groupBoxWindowSettings.Left;
		}

		private void tabPageFonts_Resize(object sender, System.EventArgs e)
		{
			// Margins
			this.groupBoxDefaultFont.Width = this.tabPageFonts.Width - margin - this.groupBoxDefaultFont.Left;
			// The chain runs from the right: group width, then button Left, then text box width.
			// On a page 392 wide the group is 376, the button sits at 376 - 8 - 24 = 344, and the
			// text box is 344 - 8 - 72 = 264 wide.
			this.buttonDefaultFont.Left = this.groupBoxDefaultFont.Width - margin - this.buttonDefaultFont.Width;
			this.textBoxDefaultFont.Width = this.buttonDefaultFont.Left - margin - this.textBoxDefaultFont.Left;
			this.buttonDefaultFontColor.Left = this.groupBoxDefaultFont.Width - margin - this.buttonDefaultFontColor.Width;
			// The colour text box is sized from the font button's Left, not the colour button's.
			// These agree only while both buttons keep the same width.
			this.textBoxDefaultFontColor.Width = this.buttonDefaultFont.Left - margin - this.textBoxDefaultFontColor.Left;

			this.groupBoxEditableFonts.Width = this.tabPageFonts.Width - margin - this.groupBoxEditableFonts.Left;
			// The editable group uses the same arithmetic, so all three groups stay aligned at any
			// width.
			this.buttonEditableFont.Left = this.groupBoxEditableFonts.Width - margin - this.buttonEditableFont.Width;
			this.textBoxEditableFont.Width = this.buttonEditableFont.Left - margin - this.textBoxEditableFont.Left;
			this.buttonEditableFontColor.Left = this.groupBoxEditableFonts.Width - margin - this.buttonEditableFontColor.Width;
			this.textBoxEditableFontColor.Width = this.buttonEditableFont.Left - margin - this.textBoxEditableFontColor.Left;

			this.groupBoxUneditableFont.Width = this.tabPageFonts.Width - margin - this.groupBoxUneditableFont.Left;
			// The uneditable group follows the same right-to-left chain as the other two.
			this.buttonUneditableFont.Left = this.groupBoxUneditableFont.Width - margin - this.buttonUneditableFont.Width;
			this.textBoxUneditableFont.Width = this.buttonUneditableFont.Left - margin - this.textBoxUneditableFont.Left;
			this.buttonUneditableFontColor.Left = this.groupBoxUneditableFont.Width - margin - this.buttonUneditableFontColor.Width;
			this.textBoxUneditableFontColor.Width = this.buttonUneditableFont.Left - margin - this.textBoxUneditableFontColor.Left;
		}

		/// <summary>
		/// Both group boxes are designed at the same position (8, 16). This handler is what places
		/// the links box below the tree box: Top = 8 + 56 + 8 + 8 = 80 with the designer height.
		/// Without it the two overlap.
		/// </summary>
		private void tabPageImageSizeType_Resize(object sender, System.EventArgs e)
		{
			// Margins
			this.groupBoxTreeImageSizeType.Left = margin;
			// The tree box is pinned to the top-left margin, whatever its designer position.
			this.groupBoxTreeImageSizeType.Top = margin;
			this.groupBoxTreeImageSizeType.Width = this.tabPageImageSizeType.Width - margin - this.groupBoxTreeImageSizeType.Left;

			this.groupBoxLinkPanelImageSizeType.Left = margin;
			// The links box's Top depends on the tree box's height. If that height changes, the
			// links box follows it.
			this.groupBoxLinkPanelImageSizeType.Top = this.groupBoxTreeImageSizeType.Top + this.groupBoxTreeImageSizeType.Height + margin + margin;
			this.groupBoxLinkPanelImageSizeType.Width = this.tabPageImageSizeType.Width - margin - this.groupBoxLinkPanelImageSizeType.Left;
		}

		/// <summary>
		/// The label sits labelOffset lower than the combo so its text lines up with the taller
		/// combo: label Top 28, combo Top 24. With the designer label width of 112, the combo
		/// starts at 8 + 112 + 8 = 128 and stretches to margin from the right edge.
		/// </summary>
		private void groupBoxTreeImageSizeType_Resize(object sender, System.EventArgs e)
		{
			// offset positions = 4 (maximum)
			this.labelTreeImageSizeType.Top = (margin * 3) + this.labelOffset;
			// Both rows use margin * 3 = 24 as the combo Top, well below the group box caption.
			this.labelTreeImageSizeType.Left = margin;
			this.comboBoxTreeImageSizeType.Top = margin * 3;
			this.comboBoxTreeImageSizeType.Left = this.labelTreeImageSizeType.Left + this.labelTreeImageSizeType.Width + margin;
			// The combo takes up the rest of the row. In a group 376 wide it is 376 - 8 - 128 =
			// 240 wide.
			this.comboBoxTreeImageSizeType.Width = this.groupBoxTreeImageSizeType.Width - margin - this.comboBoxTreeImageSizeType.Left;
		}

		private void groupBoxLinkPanelImageSizeType_Resize(object sender, System.EventArgs e)
		{
			// offset positions = 4 (maximum)
			this.labelLinkPanelImageSizeType.Top = (margin * 3) + this.labelOffset;
			this.labelLinkPanelImageSizeType.Left = margin;
			this.comboBoxLinkPanelImageSizeType.Top = margin * 3;
			this.comboBoxLinkPanelImageSizeType.Left = this.labelLinkPanelImageSizeType.Left + this.labelLinkPanelImageSizeType.Width + margin;
			// The links group uses the same arithmetic as the tree group, so both combos line up.
			this.comboBoxLinkPanelImageSizeType.Width = this.groupBoxLinkPanelImageSizeType.Width - margin - this.comboBoxLinkPanelImageSizeType.Left;
		}

		private void tabPageUpdates_Resize(object sender, System.EventArgs e)
		{
			// Only the width is adjusted. The controls inside the Auto Update box keep their
			// designer positions.
			this.groupBoxAutoUpdate.Width = this.tabPageUpdates.Width - margin - this.groupBoxAutoUpdate.Left;
		}
		#endregion

		#region TabControl Methods

		/// <summary>
		/// A DefaultModuleID of 0 selects the "-- None --" entry, whatever display name the
		/// controller returns for 0. SelectedItem matches by the entry's text, so the display name
		/// must equal a loaded combo item to be selected.
		/// </summary>
		private bool setTabControls_Module()
		{
			// The returned value reflects only whether the controller filled the combo. It says
			// nothing about whether a stored module was found and selected.
			bool success = false;

			// The combo is filled before a selection is attempted, because SelectedItem can only
			// match an item already in the list.
			success = this.loadComboBox_DefaultModule();

			int defaultModuleID = 0;
			string defaultModule;

			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					// Stays 0 when the module or its systemPreference is missing, which leads to
					// the "-- None --" entry below.
					defaultModuleID = System.Convert.ToInt32(currentModule.systemPreference.DefaultModuleID);
				}
			}

			defaultModule = "";

			if (this.preferencesFormController != null)
			{
				// The controller is still asked for a display name when the ID is 0, but the
				// result is replaced just below.
				defaultModule = this.preferencesFormController.GetModuleDisplayName(defaultModuleID);
			}

			if (defaultModuleID == 0)
			{
				defaultModule = this.defaultModuleOptionNone;
			}

			this.comboBoxDefaultModule.SelectedItem = defaultModule;

			// Repaints the form at once while Load is still running.
			this.Refresh();

			return success;
		}

		private void setTabControls_File()
		{

			if (currentModule != null)
			{
				if (currentModule.modulePreference != null)
				{
					// Stays unticked, as designed, when modulePreference is missing.
					this.checkBoxCreateNew.Checked = System.Convert.ToBoolean(currentModule.modulePreference.NewChartOnStartup);
				}

				if (currentModule.systemPreference != null)
				{
					// When systemPreference is missing, autoSaveTime keeps its current value (0 on
					// first load), so auto save is shown as off.
					autoSaveTime = System.Convert.ToInt32(currentModule.systemPreference.AutoSaveMinutes);
				}
			}

			// The value must lie within the spin box range of 0 to 60, or the assignment throws.
			// Preferences_Load catches and logs that, and the remaining tabs are then left
			// unloaded. Setting Value also raises ValueChanged, which records a non-zero value in
			// autoSaveTime.
			this.numericUpDownAutoSaveTime.Value = autoSaveTime;

			if (autoSaveTime == 0)
			{
				this.checkBoxAutoSave.Checked = false;
				// The box starts unticked, so assigning false raises no CheckedChanged. The
				// handler is called directly so the spin box and label are disabled for a stored
				// 0.
				this.checkBoxAutoSave_CheckedChanged(new System.Object(), new System.EventArgs());
			}
			else
			{
				// Ticking raises CheckedChanged, which writes autoSaveTime back into the spin box.
				// That is the same value set just above.
				this.checkBoxAutoSave.Checked = true;
			}
		}

		private void setTabControls_Workspace()
		{
			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					// Each check box is loaded only when its own preference object exists.
					// Otherwise it keeps its designer state.
					this.checkBoxRememberMainWindowSizeAndPosition.Checked = System.Convert.ToBoolean(currentModule.systemPreference.RememberMainWindowSizeAndPosition);
				}

				if (currentModule.modulePreference != null)
				{
					this.checkBoxRememberOpenedChartsAndWindowPlacement.Checked = System.Convert.ToBoolean(currentModule.modulePreference.RememberOpenedChartsAndWindowPlacement);
				}
			}
		}

		private void setTabControls_Fonts()
		{
			decimal defaultFontSize, editableFontSize, uneditableFontSize;

			if (this.preferencesFormController != null)
			{
				if (currentModule != null)
				{
					if (currentModule.systemPreference != null)
					{
						// Display text comes from the controller by font kind, while the sample
						// Font and ForeColor are built directly from the stored name, size, style
						// and colour.
						this.textBoxDefaultFont.Text = this.preferencesFormController.GetFontText(QuanoLix.easySuite.easyModules.easyWebsites.Controllers.PreferencesController.PreferencesFormController.FontType.Default);
						// The stored size is passed as text and returned as a decimal, then
						// narrowed to float for the Font constructor.
						defaultFontSize = preferencesFormController.GetFontSize(currentModule.systemPreference.DefaultFontSize.ToString());
						this.textBoxDefaultFont.Font = new System.Drawing.Font(currentModule.systemPreference.DefaultFontName, (float)defaultFontSize, this.preferencesFormController.ConvertFontStyle(currentModule.systemPreference.DefaultFontStyle));
						this.textBoxDefaultFont.ForeColor = this.preferencesFormController.ConvertFontColor(currentModule.systemPreference.DefaultFontColor);
						// The colour box is given the same font as the sample, so its colour text
						// is drawn in the chosen font.
						this.textBoxDefaultFontColor.Font = new System.Drawing.Font(currentModule.systemPreference.DefaultFontName, (float)defaultFontSize, this.preferencesFormController.ConvertFontStyle(currentModule.systemPreference.DefaultFontStyle));
						this.textBoxDefaultFontColor.ForeColor = this.preferencesFormController.ConvertFontColor(currentModule.systemPreference.DefaultFontColor);
						// Shows the stored colour text as it is. If no colour dialog is accepted,
						// this same text is passed to SetColor at Apply.
						this.textBoxDefaultFontColor.Text = currentModule.systemPreference.DefaultFontColor;

						this.textBoxEditableFont.Text = this.preferencesFormController.GetFontText(QuanoLix.easySuite.easyModules.easyWebsites.Controllers.PreferencesController.PreferencesFormController.FontType.Editable);
						editableFontSize = preferencesFormController.GetFontSize(currentModule.systemPreference.EditableFontSize.ToString());
						// Same five steps as the default font, fed from the stored editable-font
						// fields.
						this.textBoxEditableFont.Font = new System.Drawing.Font(currentModule.systemPreference.EditableFontName, (float)editableFontSize, this.preferencesFormController.ConvertFontStyle(currentModule.systemPreference.EditableFontStyle));
						this.textBoxEditableFont.ForeColor = this.preferencesFormController.ConvertFontColor(currentModule.systemPreference.EditableFontColor);
						this.textBoxEditableFontColor.Font = new System.Drawing.Font(currentModule.systemPreference.EditableFontName, (float)editableFontSize, this.preferencesFormController.ConvertFontStyle(currentModule.systemPreference.EditableFontStyle));
						this.textBoxEditableFontColor.ForeColor = this.preferencesFormController.ConvertFontColor(currentModule.systemPreference.EditableFontColor);
						this.textBoxEditableFontColor.Text = currentModule.systemPreference.EditableFontColor;

						this.textBoxUneditableFont.Text = this.preferencesFormController.GetFontText(QuanoLix.easySuite.easyModules.easyWebsites.Controllers.PreferencesController.PreferencesFormController.FontType.Uneditable);
						uneditableFontSize = preferencesFormController.GetFontSize(currentModule.systemPreference.UneditableFontSize.ToString());
						// Same five steps again, for the uneditable-content font.
						this.textBoxUneditableFont.Font = new System.Drawing.Font(currentModule.systemPreference.UneditableFontName, (float)uneditableFontSize, this.preferencesFormController.ConvertFontStyle(currentModule.systemPreference.UneditableFontStyle));
						this.textBoxUneditableFont.ForeColor = this.preferencesFormController.ConvertFontColor(currentModule.systemPreference.UneditableFontColor);
						this.textBoxUneditableFontColor.Font = new System.Drawing.Font(currentModule.systemPreference.UneditableFontName, (float)uneditableFontSize, this.preferencesFormController.ConvertFontStyle(currentModule.systemPreference.UneditableFontStyle));
						this.textBoxUneditableFontColor.ForeColor = this.preferencesFormController.ConvertFontColor(currentModule.systemPreference.UneditableFontColor);
						this.textBoxUneditableFontColor.Text = currentModule.systemPreference.UneditableFontColor;
					}
				}
			}
		}

		private bool setTabControls_ImageSizeType()
		{
			bool success = false;

			success = this.loadComboBox_TreeImageSizeType();
			success = this.loadComboBox_LinkPanelImageSizeType();

			// MEDIUM is used whenever there is no module or no modulePreference.
			string treeImageSizeType = "MEDIUM";

			if (currentModule != null && currentModule.modulePreference != null)
			{
				treeImageSizeType = currentModule.modulePreference.TreeImageSizeType;
			}

			// The combo is filled just above, so SelectedItem can match one of its entries.
			if (this.comboBoxTreeImageSizeType != null)
			{
				// Stored values carry no hyphen, and each X gets one here to match the list text.
				// For example "XSMALL" shows as "X-SMALL". setPreferences_ImageSizeTypes strips
				// the hyphens and upper-cases to store it again. The stored string must not be
				// null, because Replace is called on it.
				this.comboBoxTreeImageSizeType.SelectedItem = treeImageSizeType.Replace("X", "X-");
			}

			string linkPanelImageSizeType = "MEDIUM";

			if (currentModule != null && currentModule.modulePreference != null)
			{
				// Taken from modulePreference when present, otherwise left at MEDIUM.
				linkPanelImageSizeType = currentModule.modulePreference.LinkPanelImageSizeType;
			}

			if (this.comboBoxLinkPanelImageSizeType != null)
			{
				// The links combo gets the same hyphen mapping as the tree combo, so "XLARGE"
				// shows as "X-LARGE".
				this.comboBoxLinkPanelImageSizeType.SelectedItem = linkPanelImageSizeType.Replace("X", "X-");
			}

			this.Refresh();

			return success;
		}

		private void setTabControls_Updates()
		{
			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					// A stored sentinel means "check on startup" rather than a number of days.
					if (currentModule.systemPreference.AutoUpdateDays == this.autoUpdateOnStartup)
					{
						this.checkBoxAutoUpdateOnStartup.Checked = true;
						// Ticking raises CheckedChanged, which disables the spin box. The 0 shown
						// there is never saved while the box stays ticked.
						this.numericUpDownAutoUpdates.Value = decimal.Zero;
					}
					else
					{
						// Unticking enables the spin box again through CheckedChanged before the
						// stored day count is shown.
						this.checkBoxAutoUpdateOnStartup.Checked = false;
						// Any other stored value must be within 0 to 120, the spin box range, or
						// the assignment throws.
						this.numericUpDownAutoUpdates.Value = System.Convert.ToInt32(currentModule.systemPreference.AutoUpdateDays);
					}
				}
			}
		}

		private void setTabControls_AutoBackup()
		{
			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					// Shares the update sentinel. A ticked "backup when closing" box is stored as
					// that value instead of a day interval, so the spin box is zeroed and
					// disabled.
					if (currentModule.systemPreference.AutoBackupDays == this.autoUpdateOnStartup)
					{
						this.checkBoxAutoBackup.Checked = true;
						this.numericUpDownAutoBackup.Value = decimal.Zero;
					}
					else
					{
						this.checkBoxAutoBackup.Checked = false;
						this.numericUpDownAutoBackup.Value = System.Convert.ToInt32(currentModule.systemPreference.AutoBackupDays);
					}

					// The stored directory is shown as it is. A null value leaves the text box
					// empty.
					this.textBoxAutoBackupDirectory.Text = currentModule.systemPreference.AutoBackup_Directory;
				}
			}
		}

		#endregion

		#region GUI Updates

		/// <summary>
		/// Matches on the tab's Text (for example "Fonts"), not its Name. "Fonts" is the fourth
		/// page, so it resolves to index 3. A name that matches no page runs the counter to Count
		/// and falls back to the first tab.
		/// </summary>
		private void setSelectedTab()
		{
			// An empty name leaves the designer's first tab selected.
			if (this.SelectedTabName != "")
			{
				int selectedTab = 0;

				foreach (TabPage page in this.tabControlPreferences.TabPages)
				{
					// The comparison is exact and case-sensitive, so "fonts" matches no page.
					if (page.Text == this.SelectedTabName)
					{
						break;
					}
					selectedTab++;
				}

				if (selectedTab >= this.tabControlPreferences.TabPages.Count)
				{
					selectedTab = 0;
				}

				// Selecting by index shows the matching page, or the first page when no name
				// matched.
				this.tabControlPreferences.SelectedTab = this.tabControlPreferences.TabPages[selectedTab];
			}
		}

		#endregion

		#region Module Methods

		private bool loadComboBox_DefaultModule()
		{
			bool success = false;

			// The controller fills the combo it is given, and its true or false result is passed
			// straight back.
			success = this.preferencesFormController.LoadComboBox_DefaultModule(this.comboBoxDefaultModule);
			return success;
		}

		private bool loadComboBox_TreeImageSizeType()
		{
			bool success = false;

			// Tree image sizes are filled by their own controller method.
			success = this.preferencesFormController.LoadComboBox_TreeImageSizeType(this.comboBoxTreeImageSizeType);
			return success;
		}

		private bool loadComboBox_LinkPanelImageSizeType()
		{
			bool success = false;

			// Link panel image sizes are filled by their own controller method.
			success = this.preferencesFormController.LoadComboBox_LinkPanelImageSizeType(this.comboBoxLinkPanelImageSizeType);
			return success;
		}

		#endregion
		#region Save Methods

		/// <summary>
		/// Returns true even when no default module is selected. It fails only when there is no
		/// progress view or the user cancels.
		/// </summary>
		private bool setPreferences_Modules()
		{
			bool success = false;

			if (this.threadedProgressView != null)
			{
				this.isCancelling = this.threadedProgressView.UpdateProgress("Applying default module changes to preferences ... ");

				if (this.isCancelling == false)
				{
					// With nothing selected, the stored DefaultModuleID is left as it was.
					if (this.comboBoxDefaultModule.SelectedItem != null)
					{
						if (this.preferencesFormController != null)
						{
							if (currentModule != null)
							{
								if (currentModule.systemPreference != null)
								{
									// The selected display text is mapped back to an ID by the
									// controller, the reverse of GetModuleDisplayName at load.
									currentModule.systemPreference.DefaultModuleID = preferencesFormController.GetModuleID(comboBoxDefaultModule.SelectedItem.ToString());
								}
							}
						}

					}

					success = true;
				}
			}

			return success;
		}

		/// <summary>
		/// Succeeds only when both modulePreference and systemPreference exist. If either is
		/// missing, it returns false and the Apply chain stops here.
		/// </summary>
		private bool setPreferences_File()
		{
			bool success = false;

			if (currentModule != null)
			{
				if (currentModule.modulePreference != null)
				{
					// Always written, and the flag is raised even when the value did not change.
					currentModule.modulePreference.NewChartOnStartup = this.checkBoxCreateNew.Checked;
					applyChanges_File = true;

					success = true;
				}

				if (success != false)
				{
					if (currentModule.systemPreference != null)
					{
						// Comparing first means the flag is raised only when the interval actually
						// changed. An unticked box arrives here as 0.
						if (currentModule.systemPreference.AutoSaveMinutes != System.Convert.ToInt32(this.numericUpDownAutoSaveTime.Value))
						{
							currentModule.systemPreference.AutoSaveMinutes = System.Convert.ToInt32(this.numericUpDownAutoSaveTime.Value);
							applyChanges_File = true;

							success = true;
						}
						else
						{
							// An unchanged value still counts as success.
							success = true;
						}
					}
					else
					{
						// A missing systemPreference turns the earlier success back into failure,
						// which stops the Apply chain.
						success = false;
					}
				}
			}
			return success;
		}

		private bool setPreferences_Workspace()
		{
			bool success = false;

			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					// Each value is written only if its own preference object exists. A missing
					// object is skipped silently.
					currentModule.systemPreference.RememberMainWindowSizeAndPosition = this.checkBoxRememberMainWindowSizeAndPosition.Checked;
				}
				if (currentModule.modulePreference != null)
				{
					currentModule.modulePreference.RememberOpenedChartsAndWindowPlacement = this.checkBoxRememberOpenedChartsAndWindowPlacement.Checked;
				}
			}

			// Always true, so this step never stops the Apply chain.
			success = true;
			return success;
		}

		/// <summary>
		/// Writes fonts only when a font or colour dialog was accepted; otherwise it reports
		/// success without touching the stored fonts. With the flag set but no systemPreference, it
		/// returns false, which stops the Apply chain before the save.
		/// </summary>
		private bool setPreferences_Fonts()
		{
			bool success = false;

			if (this.applyChanges_Fonts == true)
			{
				if (currentModule != null)
				{
					if (currentModule.systemPreference != null)
					{
						// Every value is read from the sample box's Font and colour text, not from
						// its display text. All three sets are written even if only one changed.
						currentModule.systemPreference.DefaultFontName = this.textBoxDefaultFont.Font.Name;
                        // The size passes through text, so a float of 9.75 becomes "9.75" and then
                        // the decimal 9.75.
                        currentModule.systemPreference.DefaultFontSize = System.Convert.ToDecimal(this.textBoxDefaultFont.Font.Size.ToString());
						// The text box holds "R,G,B" as written by the colour buttons (for example
						// "255,0,0"), or the stored colour text set at load. SetColor turns it
						// into the stored form.
						currentModule.systemPreference.DefaultFontColor = this.preferencesFormController.SetColor(this.textBoxDefaultFontColor.Text);
						// The style is stored as FontStyle text, for example "Bold, Italic".
						// ConvertFontStyle has to read that form back at load.
						currentModule.systemPreference.DefaultFontStyle = this.textBoxDefaultFont.Font.Style.ToString();
						// Strikeout and Underline are stored as separate booleans, alongside the
						// style text that already includes them.
						currentModule.systemPreference.DefaultFontStrikeout = this.textBoxDefaultFont.Font.Strikeout;
						currentModule.systemPreference.DefaultFontUnderline = this.textBoxDefaultFont.Font.Underline;

						currentModule.systemPreference.EditableFontName = this.textBoxEditableFont.Font.Name;
                        currentModule.systemPreference.EditableFontSize = System.Convert.ToDecimal(this.textBoxEditableFont.Font.Size.ToString());
						// The editable colour text goes through SetColor in the same way as the
						// default colour.
						currentModule.systemPreference.EditableFontColor = this.preferencesFormController.SetColor(this.textBoxEditableFontColor.Text);
						currentModule.systemPreference.EditableFontStyle = this.textBoxEditableFont.Font.Style.ToString();
						currentModule.systemPreference.EditableFontStrikeout = this.textBoxEditableFont.Font.Strikeout;
						currentModule.systemPreference.EditableFontUnderline = this.textBoxEditableFont.Font.Underline;

						currentModule.systemPreference.UneditableFontName = this.textBoxUneditableFont.Font.Name;
                        currentModule.systemPreference.UneditableFontSize = System.Convert.ToDecimal(this.textBoxUneditableFont.Font.Size.ToString());
						// The uneditable set is written last, in the same shape as the other two.
						currentModule.systemPreference.UneditableFontColor = this.preferencesFormController.SetColor(this.textBoxUneditableFontColor.Text);
						currentModule.systemPreference.UneditableFontStyle = this.textBoxUneditableFont.Font.Style.ToString();
						currentModule.systemPreference.UneditableFontStrikeout = this.textBoxUneditableFont.Font.Strikeout;
						currentModule.systemPreference.UneditableFontUnderline = this.textBoxUneditableFont.Font.Underline;

						success = true;
					}
				}
			}
			else
			{
				// With no accepted dialog, the stored fonts are left exactly as loaded, and this
				// step still succeeds.
				success = true;
			}

			return success;
		}

		/// <summary>
		/// Like setPreferences_Modules, this fails only when there is no progress view or the user
		/// cancels. Missing preferences or empty selections still return true.
		/// </summary>
		private bool setPreferences_ImageSizeTypes()
		{
			bool success = false;

			if (this.threadedProgressView != null)
			{
				this.isCancelling = this.threadedProgressView.UpdateProgress("Applying image size changes to preferences ... ");

				if (this.isCancelling == false)
				{
					if (currentModule != null && currentModule.modulePreference != null)
					{
						if (this.comboBoxTreeImageSizeType.SelectedItem != null)
						{
							// Reverses the display form: "X-SMALL" becomes "XSMALL". The change
							// flag is raised only when the result differs from what is stored.
							if (currentModule.modulePreference.TreeImageSizeType != this.comboBoxTreeImageSizeType.SelectedItem.ToString().Replace("-", "").ToUpper())
							{
								currentModule.modulePreference.TreeImageSizeType = this.comboBoxTreeImageSizeType.SelectedItem.ToString().Replace("-", "").ToUpper();
								applyChanges_ImageSizes = true;
							}
						}

						if (this.comboBoxLinkPanelImageSizeType.SelectedItem != null)
						{
							if (currentModule.modulePreference.LinkPanelImageSizeType != this.comboBoxLinkPanelImageSizeType.SelectedItem.ToString().Replace("-", "").ToUpper())
							{
								// Same reverse mapping and change check as the tree size, applied
								// to the links size.
								currentModule.modulePreference.LinkPanelImageSizeType = this.comboBoxLinkPanelImageSizeType.SelectedItem.ToString().Replace("-", "").ToUpper();
								applyChanges_ImageSizes = true;
							}
						}
					}

					// Reached whether or not anything changed, so only a cancel or a missing
					// progress view fails this step.
					success = true;
				}
			}

			return success;
		}

		/// <summary>
		/// Stores the sentinel when "check on startup" is ticked, otherwise the day count from 0 to
		/// 120.
		/// </summary>
		private bool setPreferences_Updates()
		{
			bool success = false;

			if (this.currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					if (this.checkBoxAutoUpdateOnStartup.Checked == true)
					{
						// The sentinel goes into the same integer field as a day count, and
						// setTabControls_Updates tells the two apart on the next load.
						currentModule.systemPreference.AutoUpdateDays = this.autoUpdateOnStartup;
					}
					else
					{
						// The spin box holds whole numbers from 0 to 120, so the conversion gives
						// the exact day count.
						currentModule.systemPreference.AutoUpdateDays = System.Convert.ToInt32(this.numericUpDownAutoUpdates.Value);
					}

					// Fails only when the module or its systemPreference is missing.
					success = true;
				}
			}

			return success;
		}

		private bool setPreferences_AutoBackup()
		{
			bool success = false;

			if (this.currentModule != null)
			{
				if (this.currentModule.systemPreference != null)
				{
					if (this.checkBoxAutoBackup.Checked == true)
					{
						// The same sentinel as updates marks a ticked "backup when closing" box,
						// and setTabControls_AutoBackup reads it back.
						currentModule.systemPreference.AutoBackupDays = this.autoUpdateOnStartup;
					}
					else
					{
						// Unticked, the day count from 0 to 120 is stored.
						currentModule.systemPreference.AutoBackupDays = System.Convert.ToInt32(this.numericUpDownAutoBackup.Value);
					}

					// The directory is written as it stands in the text box, whether it came from
					// the browse dialog or was typed.
					currentModule.systemPreference.AutoBackup_Directory = this.textBoxAutoBackupDirectory.Text;

					success = true;
				}
			}

			return success;
		}

		/// <summary>
		/// The controller saves systemPreference, then the module's preference.
		/// </summary>
		private bool savePreferences()
		{
			bool success = false;

			if (this.preferencesFormController != null)
			{
				if (this.currentModule != null)
				{
					if (currentModule.systemPreference != null)
					{
						// The controller does the actual save, and its result alone decides
						// whether OK may close the form.
						success = preferencesFormController.SavePreferences();
					}
				}
			}

			return success;
		}

		#endregion

		/// <summary>
		/// A value of 0 is ignored so that unticking auto save, which writes 0 here, does not
		/// overwrite the remembered interval. For example, set 15, untick (spin box 0, field still
		/// 15), tick again and the spin box returns to 15.
		/// </summary>
		private void numericUpDownAutoSaveTime_ValueChanged(object sender, EventArgs e)
		{
			// Every non-zero value, whether typed, spun or set by the load code, becomes the
			// remembered interval.
			if (System.Convert.ToInt32(this.numericUpDownAutoSaveTime.Value) != 0)
			{
				autoSaveTime = System.Convert.ToInt32(this.numericUpDownAutoSaveTime.Value);
			}
		}

        /// <summary>
        /// false shows the wait cursor and disables the three buttons; true restores them. Refresh
        /// repaints at once, since Apply runs on the calling thread.
        /// </summary>
        public void SetMode(bool defaultMode)
        {
			if (defaultMode == true)
			{
				// Restores the normal cursor at the end of an Apply.
				Cursor = Cursors.Default;

				this.buttonOK.Enabled = true;
				this.buttonCancel.Enabled = true;
				this.buttonApply.Enabled = true;
			}
			else
			{
				Cursor = Cursors.WaitCursor;

				this.buttonOK.Enabled = false;
				this.buttonCancel.Enabled = false;
				this.buttonApply.Enabled = false;
			}

			// Repaints now, so the cursor and button states show while the work runs.
			this.Refresh();
        }

		/// <summary>
		/// Centres on the parent's client area using this form's client size, not its outer size.
		/// For example, a 1024x768 parent client and a 424x373 form client give (300, 197). With no
		/// parent, the form is placed at a fixed (50, 50).
		/// </summary>
		public void SetLocation()
		{
			if (this.mdiParent == null)
			{
				// The fixed position does not depend on any other window.
				this.Location = new Point(50, 50);
			}
			else
			{
				// Integer division rounds down, so an odd difference loses half a pixel. If the
				// parent's client area is smaller than this form, the result is negative.
				int centerWidth = (this.mdiParent.ClientSize.Width - this.ClientSize.Width) / 2;
				int centerHeight = (this.mdiParent.ClientSize.Height - this.ClientSize.Height) / 2;

				this.Location = new Point(centerWidth, centerHeight);
			}
		}
	}
}
