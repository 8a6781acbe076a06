/*
 * Runs a multi-screen activation wizard for one module inside a single window that owns every
 * control. Load creates the managers, sets the titles, and builds one starting screen object
 * chosen by formTypeToOpen. SetVariables then hands that screen the form's controls and managers,
 * and the screen's own Load arranges them. Back and Next always delegate to the screen reached
 * through currentActivationWizard, wrapping each call in a wait state and then a restore via
 * SetMode. Resizing enforces a minimum size, lays out the shared controls, then lets the screen
 * lay out its own. Closing turns an activated module into DialogResult.OK and drops the managers;
 * ShouldOpenActivationWizard lets a caller decide, before showing the form, whether the wizard is
 * needed at all.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.Controllers;
using QuanoLix.easySuite.Controllers.ActivationController;
using QuanoLix.easySuite.Controllers.Logger;
using Config_System = QuanoLix.easySuite.UpdateDAO.Config_System;

namespace QuanoLix.easySuite.Views.ActivationWizard
{
	public class ActivationWizardForm : System.Windows.Forms.Form
	{
    // Declare variables.
    private const string MODULENAME = "ActivationWizard.cs";
    /// <summary>
    /// Starting screen object. In this class it is assigned only in Load, and navigation afterwards
    /// goes through its currentActivationWizard rather than through this field directly.
    /// </summary>
    public IActivationWizard activationWizard = null;
    /// <summary>
    /// Created by InitializeManagers, or on demand by SetModes(). While it is null, the checks in
    /// this class return false, an empty string or DialogResult.None instead of failing.
    /// </summary>
    public ActivationWizardManager activationWizardManager = null;
    /// <summary>
    /// These four managers are built for the same module ID as the wizard manager and are passed to
    /// the screen in SetVariables. This class does not call into them itself.
    /// </summary>
    public ActivationManager activationManager = null;
    public ActivationKeyManager activationKeyManager = null;
    public ConfirmationCodeManager confirmationCodeManager = null;
    public TrialManager trialManager = null;
    /// <summary>
    /// Receives the exceptions caught in Load, InitializeManagers and TerminateManagers, tagged
    /// with MODULENAME.
    /// </summary>
    public ErrorLogger errorLogger = new ErrorLogger();
    /// <summary>
    /// Chooses which screen class Load builds. The constructors may override the Welcome default.
    /// </summary>
    public IActivationWizard.ActivationWizardFormType formTypeToOpen = IActivationWizard.ActivationWizardFormType.Welcome;
    /// <summary>
    /// Nothing in this class changes it from None. It is copied into the starting screen's
    /// formType_From, so the first screen has no predecessor and Back closes the wizard from there.
    /// </summary>
    public IActivationWizard.ActivationWizardFormType currentFormType = IActivationWizard.ActivationWizardFormType.None;
    public IActivationWizard.ActivationWizardFormType formType_From = IActivationWizard.ActivationWizardFormType.None;
    public IActivationWizard.ActivationWizardFormType formType_To = IActivationWizard.ActivationWizardFormType.None;
    /// <summary>
    /// Passed to ActivationWizardManager and to the screen. SetLocation centres the form inside its
    /// client area when it is set.
    /// </summary>
    public Form mdiParent = null;
    /// <summary>
    /// Every manager and every included, active and activated check is keyed on this ID. It must be
    /// set before InitializeManagers runs.
    /// </summary>
    public int currentModuleID = 0;
    /// <summary>
    /// Written only by SetModes(int) in this class. ShouldOpenActivationWizard reads it to let
    /// Special-mode modules skip the wizard.
    /// </summary>
    public IActivationWizard.Mode currentMode = IActivationWizard.Mode.None;
    /// <summary>
    /// Copied to the screen in SetVariables. This class never reads it otherwise.
    /// </summary>
    public IActivationWizard.WorkingMode currentWorkingMode = IActivationWizard.WorkingMode.Trial;
    /// <summary>
    /// The three tables are passed unchanged to the ActivationWizardManager constructor, both in
    /// InitializeManagers and in SetModes(). They stay null unless the six-argument constructor
    /// supplies them.
    /// </summary>
    public DataTable modulesDataTable = null;
    public DataTable licensesDataTable = null;
    public DataTable usersDataTable = null;
    /// <summary>
    /// Copied to the screen in SetVariables. No constructor sets it, so it stays null unless a
    /// caller assigns it first.
    /// </summary>
    public Config_System config_System = null;
    
    /// <summary>
    /// When true, a Special-mode module that is not yet activated still opens the wizard.
    /// </summary>
    public bool isUpgrading = false;

    /// <summary>
    /// Each control below is created once in InitializeComponent and shared by reference with
    /// whichever screen is active. Most of them start hidden, and screens show only the ones they
    /// need.
    /// </summary>
    public PictureBox pictureBoxTop;
    public Panel panelLeftSide;
    public Panel panelDetails;
    public Label labelTitle;
    public Panel panelLine1;
    public Label labelDescription;
    public Label labelCurrentProcess;
    public Panel panelLine2;
    public RadioButton radioButtonActivate;
    public Label labelActivateKey;
    public TextBox textBoxActivationKey;
    public Panel panelLine3;
    public RadioButton radioButtonPurchase;
    public Panel panelLine4;
    public RadioButton radioButtonNoThanks;
    /// <summary>
    /// Sits at the same position, with the same text, as radioButtonNoThanks. Only
    /// radioButtonNoThanks takes part in the overlap check in ResizeCommonComponents.
    /// </summary>
    public RadioButton radioButtonUseTrialVersion;
    public Label labelDaysLeft;
    public Panel panelLine5;
    /// <summary>
    /// Starts disabled in the designer. It is enabled only by SetMode with defaultMode true or by
    /// SetDefault.
    /// </summary>
    public Button buttonBack;
    /// <summary>
    /// Opens the home URL returned by the manager. Its Top follows Next only while it is visible.
    /// </summary>
    public LinkLabel linkLabelVisitWebsite;
    /// <summary>
    /// Closes the wizard with DialogResult.Retry after asking the manager to open the module
    /// selecter.
    /// </summary>
    public Button buttonOpenModuleSelecter;
    public Button buttonNext;

    public Label labelRequired_Name;
    public Label labelName;
    public TextBox textBoxName;
    public Label labelCompany;
    public TextBox textBoxCompany;

    public Label labelAddress;
    public TextBox textBoxAddress;
    public Label labelCity;
    public TextBox textBoxCity;
    public Label labelStateUS;
    public ComboBox comboBoxStateUS;
    public Label labelStateNonUS;
    public TextBox textBoxState_NonUS;
    public Label labelCountry;
    public ComboBox comboBoxCountry;
    public Label labelZip;
    public TextBox textBoxZip;
    public Label labelPhone;
    public TextBox textBoxPhone;
    public Label labelPurchasePlace;
    public ComboBox comboBoxPurchasePlace;
    public Label labelRequired_Email;
    public Label labelEmail;
    public TextBox textBoxEmail;
    public Label labelRequired_ComputerName;
    public Label labelComputerName;
    public TextBox textBoxComputerName;
    public Label labelComputerNameDescription;
    
    public Label labelRequiredText;
    public Label labelRequiredAsterisk;

    public Label labelEmailTitle;
    public LinkLabel labelEmailAddress;
    public Label labelTelephoneTitle;
    public Label labelTelephoneDescription;

    public Label labelProvideInfo;
    public Label labelActivationKeyTitle;
    public Label labelActivationKey;
    public Label labelUserNameTitle;
    public Label labelUserName;
    public Label labelUserEmailTitle;
    public Label labelUserEmail;

    public Label labelConfirmationCodeDescription;
    public Label labelConfirmationCode;
    public TextBox textBoxConfirmationCode;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    public System.ComponentModel.Container components = null;

    #region Constructors

    /// <summary>
    /// Leaves the module ID at 0 and the starting screen at Welcome. The managers are not created
    /// until Load.
    /// </summary>
    public ActivationWizardForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Only the module ID is set. The managers are created later, in Load.
    /// </summary>
    public ActivationWizardForm(int moduleid)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      currentModuleID = moduleid;
    }

    /// <summary>
    /// Same as the module-only constructor, but also selects the starting screen.
    /// </summary>
    public ActivationWizardForm(int moduleid, IActivationWizard.ActivationWizardFormType formtypetoopen)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      currentModuleID = moduleid;
      formTypeToOpen = formtypetoopen;
    }

    /// <summary>
    /// The only constructor that creates managers immediately, so ShouldOpenActivationWizard can
    /// run against real data before the form is shown.
    /// </summary>
    public ActivationWizardForm(int moduleid, Form mdiparent, IActivationWizard.ActivationWizardFormType formtypetoopen, DataTable modulesdatatable, DataTable licensesdatatable, DataTable usersdatatable)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      currentModuleID = moduleid;
      mdiParent = mdiparent;
      formTypeToOpen = formtypetoopen;
      modulesDataTable = modulesdatatable;
      licensesDataTable = licensesdatatable;
      usersDataTable = usersdatatable;

      // Load calls InitializeManagers again, so these instances are replaced when the form opens.
      InitializeManagers();
    }

    #endregion

    #region Clean up any resources being used

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Components are disposed only on an explicit Dispose, not when called from a finalizer.
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      // Base disposal runs in both cases, releasing the window handle and child controls.
      base.Dispose( disposing );
    }
    #endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivationWizardForm));
      this.pictureBoxTop = new System.Windows.Forms.PictureBox();
      this.panelLeftSide = new System.Windows.Forms.Panel();
      this.panelDetails = new System.Windows.Forms.Panel();
      this.linkLabelVisitWebsite = new System.Windows.Forms.LinkLabel();
      this.labelTitle = new System.Windows.Forms.Label();
      this.panelLine1 = new System.Windows.Forms.Panel();
      this.labelDescription = new System.Windows.Forms.Label();
      this.labelCurrentProcess = new System.Windows.Forms.Label();
      this.panelLine2 = new System.Windows.Forms.Panel();
      this.panelLine5 = new System.Windows.Forms.Panel();
      this.buttonOpenModuleSelecter = new System.Windows.Forms.Button();
      this.buttonBack = new System.Windows.Forms.Button();
      this.buttonNext = new System.Windows.Forms.Button();
      this.radioButtonActivate = new System.Windows.Forms.RadioButton();
      this.labelActivateKey = new System.Windows.Forms.Label();
      this.textBoxActivationKey = new System.Windows.Forms.TextBox();
      this.panelLine3 = new System.Windows.Forms.Panel();
      this.radioButtonPurchase = new System.Windows.Forms.RadioButton();
      this.panelLine4 = new System.Windows.Forms.Panel();
      this.radioButtonNoThanks = new System.Windows.Forms.RadioButton();
      this.radioButtonUseTrialVersion = new System.Windows.Forms.RadioButton();
      this.labelDaysLeft = new System.Windows.Forms.Label();
      this.labelRequired_Name = new System.Windows.Forms.Label();
      this.labelName = new System.Windows.Forms.Label();
      this.textBoxName = new System.Windows.Forms.TextBox();
      this.labelCompany = new System.Windows.Forms.Label();
      this.textBoxCompany = new System.Windows.Forms.TextBox();
      this.labelAddress = new System.Windows.Forms.Label();
      this.textBoxAddress = new System.Windows.Forms.TextBox();
      this.labelCity = new System.Windows.Forms.Label();
      this.textBoxCity = new System.Windows.Forms.TextBox();
      this.labelStateUS = new System.Windows.Forms.Label();
      this.comboBoxStateUS = new System.Windows.Forms.ComboBox();
      this.labelStateNonUS = new System.Windows.Forms.Label();
      this.textBoxState_NonUS = new System.Windows.Forms.TextBox();
      this.labelCountry = new System.Windows.Forms.Label();
      this.comboBoxCountry = new System.Windows.Forms.ComboBox();
      this.labelZip = new System.Windows.Forms.Label();
      this.textBoxZip = new System.Windows.Forms.TextBox();
      this.labelPhone = new System.Windows.Forms.Label();
      this.textBoxPhone = new System.Windows.Forms.TextBox();
      this.labelPurchasePlace = new System.Windows.Forms.Label();
      this.comboBoxPurchasePlace = new System.Windows.Forms.ComboBox();
      this.labelRequired_Email = new System.Windows.Forms.Label();
      this.labelEmail = new System.Windows.Forms.Label();
      this.textBoxEmail = new System.Windows.Forms.TextBox();
      this.labelRequiredAsterisk = new System.Windows.Forms.Label();
      this.labelRequiredText = new System.Windows.Forms.Label();
      this.labelRequired_ComputerName = new System.Windows.Forms.Label();
      this.labelComputerName = new System.Windows.Forms.Label();
      this.textBoxComputerName = new System.Windows.Forms.TextBox();
      this.labelComputerNameDescription = new System.Windows.Forms.Label();
      this.labelEmailTitle = new System.Windows.Forms.Label();
      this.labelEmailAddress = new System.Windows.Forms.LinkLabel();
      this.labelTelephoneTitle = new System.Windows.Forms.Label();
      this.labelTelephoneDescription = new System.Windows.Forms.Label();
      this.labelProvideInfo = new System.Windows.Forms.Label();
      this.labelActivationKeyTitle = new System.Windows.Forms.Label();
      this.labelActivationKey = new System.Windows.Forms.Label();
      this.labelUserNameTitle = new System.Windows.Forms.Label();
      this.labelUserName = new System.Windows.Forms.Label();
      this.labelUserEmailTitle = new System.Windows.Forms.Label();
      this.labelUserEmail = new System.Windows.Forms.Label();
      this.labelConfirmationCodeDescription = new System.Windows.Forms.Label();
      this.labelConfirmationCode = new System.Windows.Forms.Label();
      this.textBoxConfirmationCode = new System.Windows.Forms.TextBox();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTop)).BeginInit();
      this.panelDetails.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelDetails
      // 
      this.panelDetails.BackColor = System.Drawing.SystemColors.Control;
      this.panelDetails.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.panelDetails.Controls.Add(this.buttonOpenModuleSelecter);
      this.panelDetails.Controls.Add(this.linkLabelVisitWebsite);
      this.panelDetails.Controls.Add(this.labelTitle);
      this.panelDetails.Controls.Add(this.panelLine1);
      this.panelDetails.Controls.Add(this.labelDescription);
      this.panelDetails.Controls.Add(this.labelCurrentProcess);
      this.panelDetails.Controls.Add(this.panelLine2);
      this.panelDetails.Controls.Add(this.panelLine5);
      this.panelDetails.Controls.Add(this.buttonBack);
      this.panelDetails.Controls.Add(this.buttonNext);
      this.panelDetails.Controls.Add(this.radioButtonActivate);
      this.panelDetails.Controls.Add(this.labelActivateKey);
      this.panelDetails.Controls.Add(this.textBoxActivationKey);
      this.panelDetails.Controls.Add(this.panelLine3);
      this.panelDetails.Controls.Add(this.radioButtonPurchase);
      this.panelDetails.Controls.Add(this.radioButtonNoThanks);
      this.panelDetails.Controls.Add(this.labelDaysLeft);
      this.panelDetails.Controls.Add(this.radioButtonUseTrialVersion);
      this.panelDetails.Controls.Add(this.labelRequired_Name);
      this.panelDetails.Controls.Add(this.labelName);
      this.panelDetails.Controls.Add(this.textBoxName);
      this.panelDetails.Controls.Add(this.labelCompany);
      this.panelDetails.Controls.Add(this.textBoxCompany);
      this.panelDetails.Controls.Add(this.labelAddress);
      this.panelDetails.Controls.Add(this.textBoxAddress);
      this.panelDetails.Controls.Add(this.labelCity);
      this.panelDetails.Controls.Add(this.textBoxCity);
      this.panelDetails.Controls.Add(this.labelStateUS);
      this.panelDetails.Controls.Add(this.comboBoxStateUS);
      this.panelDetails.Controls.Add(this.labelStateNonUS);
      this.panelDetails.Controls.Add(this.textBoxState_NonUS);
      this.panelDetails.Controls.Add(this.labelCountry);
      this.panelDetails.Controls.Add(this.comboBoxCountry);
      this.panelDetails.Controls.Add(this.labelZip);
      this.panelDetails.Controls.Add(this.textBoxZip);
      this.panelDetails.Controls.Add(this.labelPhone);
      this.panelDetails.Controls.Add(this.textBoxPhone);
      this.panelDetails.Controls.Add(this.labelPurchasePlace);
      this.panelDetails.Controls.Add(this.comboBoxPurchasePlace);
      this.panelDetails.Controls.Add(this.labelRequired_Email);
      this.panelDetails.Controls.Add(this.labelEmail);
      this.panelDetails.Controls.Add(this.textBoxEmail);
      this.panelDetails.Controls.Add(this.labelRequired_ComputerName);
      this.panelDetails.Controls.Add(this.labelComputerName);
      this.panelDetails.Controls.Add(this.textBoxComputerName);
      this.panelDetails.Controls.Add(this.labelComputerNameDescription);
      this.panelDetails.Controls.Add(this.labelRequiredAsterisk);
      this.panelDetails.Controls.Add(this.labelRequiredText);
      this.panelDetails.Controls.Add(this.labelDescription);
      this.panelDetails.Controls.Add(this.labelEmailTitle);
      this.panelDetails.Controls.Add(this.labelEmailAddress);
      this.panelDetails.Controls.Add(this.labelTelephoneTitle);
      this.panelDetails.Controls.Add(this.labelTelephoneDescription);
      this.panelDetails.Controls.Add(this.panelLine3);
      this.panelDetails.Controls.Add(this.labelConfirmationCodeDescription);
      this.panelDetails.Controls.Add(this.labelConfirmationCode);
      this.panelDetails.Controls.Add(this.textBoxConfirmationCode);
      this.panelDetails.Controls.Add(this.panelLine4);
      this.panelDetails.Controls.Add(this.labelProvideInfo);
      this.panelDetails.Controls.Add(this.labelActivationKeyTitle);
      this.panelDetails.Controls.Add(this.labelActivationKey);
      this.panelDetails.Controls.Add(this.labelUserNameTitle);
      this.panelDetails.Controls.Add(this.labelUserName);
      this.panelDetails.Controls.Add(this.labelUserEmailTitle);
      this.panelDetails.Controls.Add(this.labelUserEmail);
      this.panelDetails.Location = new System.Drawing.Point(90, 0);
      this.panelDetails.Name = "panelDetails";
      this.panelDetails.Size = new System.Drawing.Size(534, 368);
      this.panelDetails.TabIndex = 2;
      this.panelDetails.Resize += new System.EventHandler(this.panelDetails_Resize);
      // 
      // pictureBoxTop
      // 
      this.pictureBoxTop.BackColor = System.Drawing.SystemColors.Control;
      this.pictureBoxTop.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxTop.Image")));
      this.pictureBoxTop.Location = new System.Drawing.Point(0, 0);
      this.pictureBoxTop.Name = "pictureBoxTop";
      this.pictureBoxTop.Size = new System.Drawing.Size(90, 60);
      this.pictureBoxTop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pictureBoxTop.TabIndex = 18;
      this.pictureBoxTop.TabStop = false;
      // 
      // panelLeftSide
      // 
      this.panelLeftSide.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(121)), ((System.Byte)(96)), ((System.Byte)(118)));
      this.panelLeftSide.Location = new System.Drawing.Point(0, 60);
      this.panelLeftSide.Name = "panelLeftSide";
      this.panelLeftSide.Size = new System.Drawing.Size(90, 308);
      this.panelLeftSide.TabIndex = 1;
      // 
      // buttonOpenModuleSelecter
      // 
            this.buttonOpenModuleSelecter.Enabled = true;
            this.buttonOpenModuleSelecter.Visible = true;
            this.buttonOpenModuleSelecter.Location = new System.Drawing.Point(8, 336);
            this.buttonOpenModuleSelecter.Name = "buttonOpenModuleSelecter";
            this.buttonOpenModuleSelecter.Size = new System.Drawing.Size(150, 23);
            this.buttonOpenModuleSelecter.TabIndex = 43;
            this.buttonOpenModuleSelecter.Text = "&Open Module Selecter";
            this.buttonOpenModuleSelecter.Click += new System.EventHandler(this.buttonOpenModuleSelecter_Click);
            // 
            // linkLabelVisitWebsite
            // 
            this.linkLabelVisitWebsite.AutoSize = true;
            this.linkLabelVisitWebsite.Location = new System.Drawing.Point(225, 336);
            this.linkLabelVisitWebsite.Name = "linkLabelVisitWebsite";
            this.linkLabelVisitWebsite.Size = new System.Drawing.Size(83, 13);
            this.linkLabelVisitWebsite.TabIndex = 45;
            this.linkLabelVisitWebsite.TabStop = true;
            this.linkLabelVisitWebsite.Text = "Visit our website";
            this.linkLabelVisitWebsite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelVisitWebsite_LinkClicked);
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(8, 8);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(544, 24);
            this.labelTitle.TabIndex = 3;
            this.labelTitle.Text = "Welcome to easyThreads - The easy-to-use Thread Management + Conversion Program.";
            // 
            // panelLine1
            // 
            this.panelLine1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
            this.panelLine1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLine1.Enabled = false;
            this.panelLine1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
            this.panelLine1.Location = new System.Drawing.Point(8, 84);
            this.panelLine1.Name = "panelLine1";
            this.panelLine1.Size = new System.Drawing.Size(520, 4);
            this.panelLine1.TabIndex = 5;
            // 
            // labelDescription
            // 
            this.labelDescription.Location = new System.Drawing.Point(8, 32);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(524, 49);
            this.labelDescription.TabIndex = 4;
            this.labelDescription.Text = "There are different editions of easyThreads.  Please go to the website (http://ww" +
                "w.productsite.example) for more information about Editions.";
            // 
            // labelCurrentProcess
            // 
            this.labelCurrentProcess.Location = new System.Drawing.Point(8, 32);
            this.labelCurrentProcess.Name = "labelCurrentProcess";
            this.labelCurrentProcess.Size = new System.Drawing.Size(524, 49);
            this.labelCurrentProcess.TabIndex = 4;
            this.labelCurrentProcess.Text = "";
            this.labelCurrentProcess.Visible = false;
            // 
            // panelLine2
            // 
            this.panelLine2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
            this.panelLine2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLine2.Enabled = false;
            this.panelLine2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
            this.panelLine2.Location = new System.Drawing.Point(24, 84);
            this.panelLine2.Name = "panelLine2";
            this.panelLine2.Size = new System.Drawing.Size(520, 4);
            this.panelLine2.TabIndex = 43;
            // 
            // panelLine5
            // 
            this.panelLine5.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
            this.panelLine5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLine5.Enabled = false;
            this.panelLine5.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
            this.panelLine5.Location = new System.Drawing.Point(8, 320);
            this.panelLine5.Name = "panelLine5";
            this.panelLine5.Size = new System.Drawing.Size(520, 4);
            this.panelLine5.TabIndex = 40;
            // 
            // buttonBack
            // 
            this.buttonBack.Enabled = false;
            this.buttonBack.Location = new System.Drawing.Point(368, 336);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(75, 23);
            this.buttonBack.TabIndex = 43;
            this.buttonBack.Text = "<< &Back";
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Location = new System.Drawing.Point(448, 336);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 23);
            this.buttonNext.TabIndex = 44;
            this.buttonNext.Text = "&Next >>";
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // radioButtonActivate
            // 
            this.radioButtonActivate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.radioButtonActivate.Location = new System.Drawing.Point(8, 96);
            this.radioButtonActivate.Name = "radioButtonActivate";
            this.radioButtonActivate.Size = new System.Drawing.Size(392, 24);
            this.radioButtonActivate.TabIndex = 8;
            this.radioButtonActivate.Text = "I would like to activate easyThreads.";
            this.radioButtonActivate.Visible = false;
            // 
            // labelActivateKey
            // 
            this.labelActivateKey.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelActivateKey.Location = new System.Drawing.Point(24, 120);
            this.labelActivateKey.Name = "labelActivateKey";
            this.labelActivateKey.Size = new System.Drawing.Size(32, 16);
            this.labelActivateKey.TabIndex = 9;
            this.labelActivateKey.Text = "Key:";
            this.labelActivateKey.Visible = false;
            // 
            // textBoxActivationKey
            // 
            this.textBoxActivationKey.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.textBoxActivationKey.Location = new System.Drawing.Point(56, 120);
            this.textBoxActivationKey.Name = "textBoxActivationKey";
            this.textBoxActivationKey.Size = new System.Drawing.Size(448, 20);
            this.textBoxActivationKey.TabIndex = 10;
            this.textBoxActivationKey.Text = "";
            this.textBoxActivationKey.TextChanged += new System.EventHandler(this.textBoxActivationKey_TextChanged);
            this.textBoxActivationKey.Visible = false;
            // 
            // panelLine3
            // 
            this.panelLine3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
            this.panelLine3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLine3.Enabled = false;
            this.panelLine3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
            this.panelLine3.Location = new System.Drawing.Point(24, 152);
            this.panelLine3.Name = "panelLine3";
            this.panelLine3.Size = new System.Drawing.Size(488, 4);
            this.panelLine3.TabIndex = 40;
            this.panelLine3.Visible = false;
            // 
            // radioButtonPurchase
            // 
            this.radioButtonPurchase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.radioButtonPurchase.Location = new System.Drawing.Point(8, 160);
            this.radioButtonPurchase.Name = "radioButtonPurchase";
            this.radioButtonPurchase.Size = new System.Drawing.Size(400, 24);
            this.radioButtonPurchase.TabIndex = 37;
            this.radioButtonPurchase.Text = "I would like to purchase easyThreads.";
            this.radioButtonPurchase.Visible = false;
            // 
            // panelLine4
            // 
            this.panelLine4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
            this.panelLine4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLine4.Enabled = false;
            this.panelLine4.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
            this.panelLine4.Location = new System.Drawing.Point(26, 192);
            this.panelLine4.Name = "panelLine4";
            this.panelLine4.Size = new System.Drawing.Size(488, 4);
            this.panelLine4.TabIndex = 47;
            this.panelLine4.Visible = false;
            // 
            // radioButtonNoThanks
            // 
            this.radioButtonNoThanks.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.radioButtonNoThanks.Location = new System.Drawing.Point(8, 200);
            this.radioButtonNoThanks.Name = "radioButtonNoThanks";
            this.radioButtonNoThanks.Size = new System.Drawing.Size(400, 24);
            this.radioButtonNoThanks.TabIndex = 11;
            this.radioButtonNoThanks.Text = "I would like to continue using easyThreads trial version.";
            this.radioButtonNoThanks.Visible = false;
            // 
            // radioButtonUseTrialVersion
            // 
            this.radioButtonUseTrialVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.radioButtonUseTrialVersion.Location = new System.Drawing.Point(8, 200);
            this.radioButtonUseTrialVersion.Name = "radioButtonUseTrialVersion";
            this.radioButtonUseTrialVersion.Size = new System.Drawing.Size(400, 24);
            this.radioButtonUseTrialVersion.TabIndex = 11;
            this.radioButtonUseTrialVersion.Text = "I would like to continue using easyThreads trial version.";
            this.radioButtonUseTrialVersion.Visible = false;
            // 
            // labelDaysLeft
            // 
            this.labelDaysLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelDaysLeft.Location = new System.Drawing.Point(24, 224);
            this.labelDaysLeft.Name = "labelDaysLeft";
            this.labelDaysLeft.Size = new System.Drawing.Size(384, 16);
            this.labelDaysLeft.TabIndex = 18;
            this.labelDaysLeft.Text = "There are 14 days left in the trial period.";
            this.labelDaysLeft.Visible = false;
            // 
            // labelRequired_Name
            // 
            this.labelRequired_Name.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelRequired_Name.ForeColor = System.Drawing.Color.Red;
            this.labelRequired_Name.Location = new System.Drawing.Point(8, 90);
            this.labelRequired_Name.Name = "labelRequired_Name";
            this.labelRequired_Name.Size = new System.Drawing.Size(16, 16);
            this.labelRequired_Name.TabIndex = 6;
            this.labelRequired_Name.Text = "*";
            this.labelRequired_Name.Visible = false;
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(16, 92);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(48, 16);
            this.labelName.TabIndex = 7;
            this.labelName.Text = "Name:";
            this.labelName.BringToFront();
            this.labelName.Visible = false;
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(72, 90);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(176, 20);
            this.textBoxName.TabIndex = 8;
            this.textBoxName.Text = "";
            this.textBoxName.BringToFront();
            this.textBoxName.Visible = false;
            // 
            // labelCompany
            // 
            this.labelCompany.Location = new System.Drawing.Point(264, 92);
            this.labelCompany.Name = "labelCompany";
            this.labelCompany.Size = new System.Drawing.Size(56, 16);
            this.labelCompany.TabIndex = 9;
            this.labelCompany.Text = "Company:";
            this.labelCompany.Visible = false;
            // 
            // textBoxCompany
            // 
            this.textBoxCompany.Location = new System.Drawing.Point(344, 90);
            this.textBoxCompany.Name = "textBoxCompany";
            this.textBoxCompany.Size = new System.Drawing.Size(176, 20);
            this.textBoxCompany.TabIndex = 10;
            this.textBoxCompany.Text = "";
            this.textBoxCompany.BringToFront();
            this.textBoxCompany.Visible = false;
            // 
            // labelRequired_ComputerName
            // 
            this.labelRequired_ComputerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelRequired_ComputerName.ForeColor = System.Drawing.Color.Red;
            this.labelRequired_ComputerName.Location = new System.Drawing.Point(8, 122);
            this.labelRequired_ComputerName.Name = "labelRequired_ComputerName";
            this.labelRequired_ComputerName.Size = new System.Drawing.Size(16, 16);
            this.labelRequired_ComputerName.TabIndex = 11;
            this.labelRequired_ComputerName.Text = "*";
            this.labelRequired_ComputerName.Visible = false;
            // 
            // labelComputerName
            // 
            this.labelComputerName.Location = new System.Drawing.Point(16, 122);
            this.labelComputerName.Name = "labelComputerName";
            this.labelComputerName.Size = new System.Drawing.Size(56, 24);
            this.labelComputerName.TabIndex = 12;
            this.labelComputerName.Text = "Computer Name:";
            this.labelComputerName.BringToFront();
            this.labelComputerName.Visible = false;
            // 
            // textBoxComputerName
            // 
            this.textBoxComputerName.Location = new System.Drawing.Point(72, 120);
            this.textBoxComputerName.Name = "textBoxComputerName";
            this.textBoxComputerName.Size = new System.Drawing.Size(236, 20);
            this.textBoxComputerName.TabIndex = 13;
            this.textBoxComputerName.Text = "";
            this.textBoxComputerName.BringToFront();
            this.textBoxComputerName.Visible = false;
            // 
            // labelComputerNameDescription
            // 
            this.labelComputerNameDescription.Location = new System.Drawing.Point(320, 122);
            this.labelComputerNameDescription.Name = "labelComputerNameDescription";
            this.labelComputerNameDescription.Size = new System.Drawing.Size(226, 16);
            this.labelComputerNameDescription.TabIndex = 14;
            this.labelComputerNameDescription.Text = "(like My Desktop, or My Sewing Laptop)";
            this.labelComputerNameDescription.BringToFront();
            this.labelComputerNameDescription.Visible = false;
            // 
            // labelAddress
            // 
            this.labelAddress.Location = new System.Drawing.Point(16, 154);
            this.labelAddress.Name = "labelAddress";
            this.labelAddress.Size = new System.Drawing.Size(56, 16);
            this.labelAddress.TabIndex = 15;
            this.labelAddress.Text = "Address:";
            this.labelAddress.Visible = false;
            // 
            // textBoxAddress
            // 
            this.textBoxAddress.Location = new System.Drawing.Point(72, 152);
            this.textBoxAddress.Name = "textBoxAddress";
            this.textBoxAddress.Size = new System.Drawing.Size(448, 20);
            this.textBoxAddress.TabIndex = 16;
            this.textBoxAddress.Text = "";
            this.textBoxAddress.BringToFront();
            this.textBoxAddress.Visible = false;
            // 
            // labelCity
            // 
            this.labelCity.Location = new System.Drawing.Point(16, 186);
            this.labelCity.Name = "labelCity";
            this.labelCity.Size = new System.Drawing.Size(56, 16);
            this.labelCity.TabIndex = 17;
            this.labelCity.Text = "City:";
            this.labelCity.Visible = false;
            // 
            // textBoxCity
            // 
            this.textBoxCity.Location = new System.Drawing.Point(72, 184);
            this.textBoxCity.Name = "textBoxCity";
            this.textBoxCity.Size = new System.Drawing.Size(176, 20);
            this.textBoxCity.TabIndex = 18;
            this.textBoxCity.Text = "";
            this.textBoxCity.BringToFront();
            this.textBoxCity.Visible = false;
            // 
            // labelStateUS
            // 
            this.labelStateUS.Location = new System.Drawing.Point(264, 186);
            this.labelStateUS.Name = "labelStateUS";
            this.labelStateUS.Size = new System.Drawing.Size(88, 16);
            this.labelStateUS.TabIndex = 19;
            this.labelStateUS.Text = "State (US):";
            this.labelStateUS.Visible = false;
            // 
            // comboBoxStateUS
            // 
            this.comboBoxStateUS.Location = new System.Drawing.Point(344, 184);
            this.comboBoxStateUS.Name = "comboBoxStateUS";
            this.comboBoxStateUS.Size = new System.Drawing.Size(176, 21);
            this.comboBoxStateUS.TabIndex = 20;
            this.comboBoxStateUS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStateUS.BringToFront();
            this.comboBoxStateUS.Visible = false;
            // 
            // labelZip
            // 
            this.labelZip.Location = new System.Drawing.Point(16, 216);
            this.labelZip.Name = "labelZip";
            this.labelZip.Size = new System.Drawing.Size(56, 16);
            this.labelZip.TabIndex = 21;
            this.labelZip.Text = "Zip:";
            this.labelZip.Visible = false;
            // 
            // textBoxZip
            // 
            this.textBoxZip.Location = new System.Drawing.Point(72, 216);
            this.textBoxZip.Name = "textBoxZip";
            this.textBoxZip.Size = new System.Drawing.Size(176, 20);
            this.textBoxZip.TabIndex = 22;
            this.textBoxZip.Text = "";
            this.textBoxZip.BringToFront();
            this.textBoxZip.Visible = false;
            // 
            // labelStateNonUS
            // 
            this.labelStateNonUS.Location = new System.Drawing.Point(264, 218);
            this.labelStateNonUS.Name = "labelStateNonUS";
            this.labelStateNonUS.Size = new System.Drawing.Size(88, 16);
            this.labelStateNonUS.TabIndex = 23;
            this.labelStateNonUS.Text = "State (Non US):";
            this.labelStateNonUS.Visible = false;
            // 
            // textBoxState_NonUS
            // 
            this.textBoxState_NonUS.Location = new System.Drawing.Point(344, 216);
            this.textBoxState_NonUS.Name = "textBoxState_NonUS";
            this.textBoxState_NonUS.Size = new System.Drawing.Size(176, 20);
            this.textBoxState_NonUS.TabIndex = 24;
            this.textBoxState_NonUS.Text = "";
            this.textBoxState_NonUS.BringToFront();
            this.textBoxState_NonUS.Visible = false;
            // 
            // labelCountry
            // 
            this.labelCountry.Location = new System.Drawing.Point(16, 248);
            this.labelCountry.Name = "labelCountry";
            this.labelCountry.Size = new System.Drawing.Size(64, 16);
            this.labelCountry.TabIndex = 25;
            this.labelCountry.Text = "Country:";
            this.labelCountry.Visible = false;
            // 
            // comboBoxCountry
            // 
            this.comboBoxCountry.Location = new System.Drawing.Point(72, 248);
            this.comboBoxCountry.Name = "comboBoxCountry";
            this.comboBoxCountry.Size = new System.Drawing.Size(176, 21);
            this.comboBoxCountry.TabIndex = 26;
            this.comboBoxCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCountry.BringToFront();
            this.comboBoxCountry.Visible = false;
            // 
            // labelPurchasePlace
            // 
            this.labelPurchasePlace.Location = new System.Drawing.Point(264, 248);
            this.labelPurchasePlace.Name = "labelPurchasePlace";
            this.labelPurchasePlace.Size = new System.Drawing.Size(88, 24);
            this.labelPurchasePlace.TabIndex = 27;
            this.labelPurchasePlace.Text = "Purchased From:";
            this.labelPurchasePlace.Visible = false;
            // 
            // comboBoxPurchasePlace
            // 
            this.comboBoxPurchasePlace.Location = new System.Drawing.Point(344, 248);
            this.comboBoxPurchasePlace.Name = "comboBoxPurchasePlace";
            this.comboBoxPurchasePlace.Size = new System.Drawing.Size(176, 21);
            this.comboBoxPurchasePlace.TabIndex = 28;
            this.comboBoxPurchasePlace.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPurchasePlace.BringToFront();
            this.comboBoxPurchasePlace.Visible = false;
            // 
            // labelPhone
            // 
            this.labelPhone.Location = new System.Drawing.Point(16, 280);
            this.labelPhone.Name = "labelPhone";
            this.labelPhone.Size = new System.Drawing.Size(56, 16);
            this.labelPhone.TabIndex = 29;
            this.labelPhone.Text = "Phone:";
            this.labelPhone.Visible = false;
            // 
            // textBoxPhone
            // 
            this.textBoxPhone.Location = new System.Drawing.Point(72, 280);
            this.textBoxPhone.Name = "textBoxPhone";
            this.textBoxPhone.Size = new System.Drawing.Size(176, 20);
            this.textBoxPhone.TabIndex = 30;
            this.textBoxPhone.Text = "";
            this.textBoxPhone.BringToFront();
            this.textBoxPhone.Visible = false;
            // 
            // labelRequired_Email
            // 
            this.labelRequired_Email.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelRequired_Email.ForeColor = System.Drawing.Color.Red;
            this.labelRequired_Email.Location = new System.Drawing.Point(8, 90);
            this.labelRequired_Email.Name = "labelRequired_Email";
            this.labelRequired_Email.Size = new System.Drawing.Size(8, 16);
            this.labelRequired_Email.TabIndex = 6;
            this.labelRequired_Email.Text = "*";
            this.labelRequired_Email.Visible = false;
            // 
            // labelEmail
            // 
            this.labelEmail.Location = new System.Drawing.Point(8, 88);
            this.labelEmail.Name = "labelEmail";
            this.labelEmail.Size = new System.Drawing.Size(80, 16);
            this.labelEmail.TabIndex = 6;
            this.labelEmail.Text = "Email:";
            this.labelEmail.Visible = false;
            // 
            // textBoxEmail
            // 
            this.textBoxEmail.Location = new System.Drawing.Point(72, 280);
            this.textBoxEmail.Name = "textBoxEmail";
            this.textBoxEmail.Size = new System.Drawing.Size(176, 20);
            this.textBoxEmail.TabIndex = 30;
            this.textBoxEmail.Text = "";
            this.textBoxEmail.BringToFront();
            this.textBoxEmail.Visible = false;
            // 
            // labelEmailTitle
            // 
            this.labelEmailTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelEmailTitle.Location = new System.Drawing.Point(32, 88);
            this.labelEmailTitle.Name = "labelEmailTitle";
            this.labelEmailTitle.Size = new System.Drawing.Size(80, 16);
            this.labelEmailTitle.TabIndex = 6;
            this.labelEmailTitle.Text = "Email:";
            this.labelEmailTitle.Visible = false;
            // 
            // labelEmailAddress
            // 
            this.labelEmailAddress.Location = new System.Drawing.Point(136, 88);
            this.labelEmailAddress.Name = "labelEmailAddress";
            this.labelEmailAddress.Size = new System.Drawing.Size(248, 16);
            this.labelEmailAddress.TabIndex = 7;
            this.labelEmailAddress.Text = "activation@productsite.example";
            this.labelEmailAddress.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labelEmailAddress_LinkClicked);
            this.labelEmailAddress.Visible = false;
            // 
            // labelTelephoneTitle
            // 
            this.labelTelephoneTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelTelephoneTitle.Location = new System.Drawing.Point(32, 112);
            this.labelTelephoneTitle.Name = "labelTelephoneTitle";
            this.labelTelephoneTitle.Size = new System.Drawing.Size(78, 16);
            this.labelTelephoneTitle.TabIndex = 8;
            this.labelTelephoneTitle.Text = "Telephone:";
            this.labelTelephoneTitle.Visible = false;
            // 
            // labelTelephoneDescription
            // 
            this.labelTelephoneDescription.Location = new System.Drawing.Point(136, 112);
            this.labelTelephoneDescription.Name = "labelTelephoneDescription";
            this.labelTelephoneDescription.Size = new System.Drawing.Size(248, 16);
            this.labelTelephoneDescription.TabIndex = 9;
            this.labelTelephoneDescription.Text = "(555) 555-0100";
            this.labelTelephoneDescription.Visible = false;
            // 
            // panelLine3
            // 
            this.panelLine3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
            this.panelLine3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLine3.Enabled = false;
            this.panelLine3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
            this.panelLine3.Location = new System.Drawing.Point(24, 168);
            this.panelLine3.Name = "panelLine3";
            this.panelLine3.Size = new System.Drawing.Size(488, 4);
            this.panelLine3.TabIndex = 10;
            this.panelLine3.Visible = false;
            // 
            // labelProvideInfo
            // 
            this.labelProvideInfo.Location = new System.Drawing.Point(32, 152);
            this.labelProvideInfo.Name = "labelProvideInfo";
            this.labelProvideInfo.Size = new System.Drawing.Size(352, 16);
            this.labelProvideInfo.TabIndex = 11;
            this.labelProvideInfo.Text = "You will need to provide the information below.";
            this.labelProvideInfo.Visible = false;
            // 
            // labelActivationKeyTitle
            // 
            this.labelActivationKeyTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelActivationKeyTitle.Location = new System.Drawing.Point(32, 176);
            this.labelActivationKeyTitle.Name = "labelActivationKeyTitle";
            this.labelActivationKeyTitle.Size = new System.Drawing.Size(100, 16);
            this.labelActivationKeyTitle.TabIndex = 12;
            this.labelActivationKeyTitle.Text = "Activation Key:";
            this.labelActivationKeyTitle.Visible = false;
            // 
            // labelActivationKey
            // 
            this.labelActivationKey.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelActivationKey.Location = new System.Drawing.Point(136, 176);
            this.labelActivationKey.Name = "labelActivationKey";
            this.labelActivationKey.Size = new System.Drawing.Size(352, 16);
            this.labelActivationKey.TabIndex = 13;
            this.labelActivationKey.Text = "Activation Key";
            this.labelActivationKey.Visible = false;
            // 
            // labelUserNameTitle
            // 
            this.labelUserNameTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelUserNameTitle.Location = new System.Drawing.Point(32, 200);
            this.labelUserNameTitle.Name = "labelUserNameTitle";
            this.labelUserNameTitle.Size = new System.Drawing.Size(100, 16);
            this.labelUserNameTitle.TabIndex = 14;
            this.labelUserNameTitle.Text = "Name:";
            this.labelUserNameTitle.Visible = false;
            // 
            // labelUserName
            // 
            this.labelUserName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelUserName.Location = new System.Drawing.Point(136, 200);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(224, 16);
            this.labelUserName.TabIndex = 15;
            this.labelUserName.Text = "User's Name";
            this.labelUserName.Visible = false;
            // 
            // labelUserEmailTitle
            // 
            this.labelUserEmailTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelUserEmailTitle.Location = new System.Drawing.Point(32, 224);
            this.labelUserEmailTitle.Name = "labelUserEmailTitle";
            this.labelUserEmailTitle.Size = new System.Drawing.Size(100, 16);
            this.labelUserEmailTitle.TabIndex = 16;
            this.labelUserEmailTitle.Text = "Email:";
            this.labelUserEmailTitle.Visible = false;
            // 
            // labelUserEmail
            // 
            this.labelUserEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelUserEmail.Location = new System.Drawing.Point(136, 224);
            this.labelUserEmail.Name = "labelUserEmail";
            this.labelUserEmail.Size = new System.Drawing.Size(224, 16);
            this.labelUserEmail.TabIndex = 17;
            this.labelUserEmail.Text = "User's Email";
            this.labelUserEmail.Visible = false;
            // 
            // panelLine4
            // 
            this.panelLine4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
            this.panelLine4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLine4.Enabled = false;
            this.panelLine4.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
            this.panelLine4.Location = new System.Drawing.Point(24, 272);
            this.panelLine4.Name = "panelLine4";
            this.panelLine4.Size = new System.Drawing.Size(488, 4);
            this.panelLine4.TabIndex = 18;
            this.panelLine4.Visible = false;
            // 
            // labelConfirmationCodeDescription
            // 
            this.labelConfirmationCodeDescription.Location = new System.Drawing.Point(32, 264);
            this.labelConfirmationCodeDescription.Name = "labelConfirmationCodeDescription";
            this.labelConfirmationCodeDescription.Size = new System.Drawing.Size(544, 16);
            this.labelConfirmationCodeDescription.TabIndex = 19;
            this.labelConfirmationCodeDescription.Text = "You will receive a Confirmation Code.  Enter it in the box below and click on the " +
                "Next button.";
            this.labelConfirmationCodeDescription.Visible = false;
            // 
            // labelConfirmationCode
            // 
            this.labelConfirmationCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelConfirmationCode.Location = new System.Drawing.Point(32, 296);
            this.labelConfirmationCode.Name = "labelConfirmationCode";
            this.labelConfirmationCode.Size = new System.Drawing.Size(112, 16);
            this.labelConfirmationCode.TabIndex = 20;
            this.labelConfirmationCode.Text = "Confirmation Code:";
            this.labelConfirmationCode.Visible = false;
            // 
            // textBoxConfirmationCode
            // 
            this.textBoxConfirmationCode.Location = new System.Drawing.Point(144, 296);
            this.textBoxConfirmationCode.Name = "textBoxConfirmationCode";
            this.textBoxConfirmationCode.Size = new System.Drawing.Size(352, 20);
            this.textBoxConfirmationCode.TabIndex = 21;
            this.textBoxConfirmationCode.Text = "";
            this.textBoxConfirmationCode.Visible = false;
            // 
            // ActivationWizardForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(626, 367);
            this.Controls.Add(this.pictureBoxTop);
            this.Controls.Add(this.panelLeftSide);
            this.Controls.Add(this.panelDetails);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivationWizardForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Activation Wizard";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.ActivationWizard_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ActivationWizard_Closing);
            this.Resize += new System.EventHandler(this.ActivationWizard_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTop)).EndInit();
            this.panelDetails.ResumeLayout(false);
            this.panelDetails.PerformLayout();
            this.ResumeLayout(false);
		}
		#endregion

    #region ActivationWizard

    /// <summary>
    /// The order matters. SetTitles needs the managers. SetVariables must run after the screen
    /// object exists and before the screen's Load, which works on the shared controls it receives.
    /// </summary>
    public virtual void ActivationWizard_Load(object sender, System.EventArgs e)
    {
      try
      {
        // temp - turn off Maximized style.
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
        // The form stays hidden while the managers, titles and screen object are built. It is
        // shown again only after the screen's own Load has placed its controls, so partly laid-out
        // screens are not drawn.
        this.Visible = false;

        // temp - set to activate.
        if (radioButtonActivate != null)
        {
          // Activate is the default choice, so a user who only types a key and presses Next takes
          // the activation path.
          radioButtonActivate.Checked = true;
        }

        // Initialize managers.
        InitializeManagers();

        // Set configurable titles.
        SetTitles();

        // Determine what to do here.
        if (formTypeToOpen == IActivationWizard.ActivationWizardFormType.Welcome)
        {
          // Only Welcome, EditionUpgrade, ServiceAgreement and Registration are mapped here. The
          // constructors set formTypeToOpen, and it defaults to Welcome.
          activationWizard = new ActivationWizard_Welcome(currentModuleID, this);
        }
        else if (formTypeToOpen == IActivationWizard.ActivationWizardFormType.EditionUpgrade)
        {
          activationWizard = new ActivationWizard_EditionUpgrade(currentModuleID, this);
        }
        else if (formTypeToOpen == IActivationWizard.ActivationWizardFormType.ServiceAgreement)
        {
          activationWizard = new ActivationWizard_ServiceAgreement(currentModuleID, this);
        }
        else if (formTypeToOpen == IActivationWizard.ActivationWizardFormType.Registration)
        {
          activationWizard = new ActivationWizard_Registration(currentModuleID, this);
        }

        // Set the variables passed in.
        SetVariables(activationWizard);

        // Call the Welcome Load event... this will load the controls
        activationWizard.ActivationWizard_Load(sender, e);

        // Normal clears any maximized state, BringToFront raises the window above others, and
        // Refresh paints the finished layout immediately.
        this.Visible = true;
        this.WindowState = FormWindowState.Normal;
        this.BringToFront();
        this.Refresh();

        // Focus goes to the key box after the form is visible, because a hidden control cannot
        // take focus.
        this.textBoxActivationKey.Focus();

        // Resize items.
        ActivationWizard_Resize(sender, e);
      }
      catch (Exception ex)
      {
        // Visible is set to false at the start, so an exception thrown before the screen finishes
        // loading leaves the window hidden.
        errorLogger.LogError(MODULENAME, "ActivationWizard_Load()", ex.Message, ex.StackTrace, ex);
      }
    }

    /// <summary>
    /// Keeps a minimum window size for the current screen. Registration needs 599 x 409; Welcome
    /// and every other screen use 596 x 372. The window can grow beyond these but never shrinks
    /// below them.
    /// </summary>
    public void ActivationWizard_Resize(object sender, System.EventArgs e)
    {
      // Get UserWizard width and height.
      int calcWidth = 596;
      // For example, Registration with the window at 500 x 300 becomes 599 x 409. The same size on
      // Welcome becomes 596 x 372.
      int calcHeight = 372;
      if (activationWizard != null)
      {
        if (activationWizard.currentFormType == IActivationWizard.ActivationWizardFormType.Welcome)
        {
          calcWidth = 596;
          calcHeight = 372;
        }
        else if (activationWizard.currentFormType == IActivationWizard.ActivationWizardFormType.Registration)
        {
          calcWidth = 599;
          calcHeight = 409;
        }
      }

      // Setting Height or Width inside this handler can raise Resize again. The nested pass finds
      // the size already at the minimum and leaves it alone.
      if (this.Height < calcHeight)
      {
        this.Height = calcHeight;
      }
      if (this.Width < calcWidth)
      {
        this.Width = calcWidth;
      }

      if (panelLeftSide != null)
      {
        // The left strip and the details panel follow the client area, so the common layout is
        // recomputed against the new size.
        panelLeftSide.Size = new Size(panelLeftSide.Width, this.ClientSize.Height);
      }
      if (panelDetails != null)
      {
        // The panel fills the client area to the right of the left strip. For a client width of
        // 626 and a panel Left of 90, the panel becomes 536 wide. Changing its size raises
        // panelDetails_Resize, so the screen's panel layout runs before the common layout below.
        panelDetails.Size = new Size(this.ClientSize.Width - this.panelDetails.Left, this.ClientSize.Height);
      }

      // Resize common components.
      ResizeCommonComponents();

      // Form-wide layout runs first, then the screen's own layout, so the screen can position its
      // controls relative to the common ones.
      if (activationWizard != null)
      {
        // Resize form specific components.
        activationWizard.ActivationWizard_Resize(sender, e);
      }
    }

    public virtual void ActivationWizard_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // The dialog result is decided here. If the module is now activated the result becomes OK;
      // otherwise it keeps whatever was already set, such as Retry from the module selecter
      // button.
      this.Visible = false;

      // Return result.
      if (this.activationWizardManager != null)
      {
        if (this.activationWizardManager.IsModuleActivated() == true)
        {
          this.DialogResult = DialogResult.OK;
        }
        else
        {
          this.DialogResult = this.DialogResult;
        }
      }

      // Managers are dropped only after the activation check above, because that check needs
      // activationWizardManager.
      TerminateManagers();
      this.Refresh();
    }

    public virtual void buttonBack_Click(object sender, System.EventArgs e)
    {
      // The first call passes (false, true), which maps to SetMode(defaultMode: false, setButtons:
      // true). It shows the wait cursor and disables Back and Next while the screen handles the
      // click.
      bool formChanged = false;
      bool defaultMode = true;
      SetMode(formChanged, defaultMode);

      if (activationWizard != null)
      {
        // A screen with no previous screen recorded is the first one, so Back closes the wizard
        // instead of navigating.
        if (activationWizard.formType_From == IActivationWizard.ActivationWizardFormType.None)
        {
          // Close raises the Closing handler, which settles the dialog result and drops the
          // managers.
          this.Close();
        }
        else
        {
          // Launch the UserWizard.
          if (activationWizard != null)
          {
            // After the screen handles the click, the checks below read currentActivationWizard
            // again, so they test whichever screen it refers to at that point.
            if (activationWizard.currentActivationWizard != null)
            {
              // Controls are shared by all screens, so the current screen's controls are hidden
              // before the screen switches and shows its own.
              activationWizard.currentActivationWizard.HideControls();

              // Handle form changes here.
              activationWizard.currentActivationWizard.buttonBack_Click(sender, e);

              // For these screens the second SetMode call becomes SetMode(true, false). That
              // restores the cursor but leaves the buttons as the new screen set them; in all
              // other cases both buttons are enabled again.
              if (activationWizard.currentActivationWizard.formType_From == IActivationWizard.ActivationWizardFormType.Congratulations
                                 || activationWizard.currentActivationWizard.formType_From == IActivationWizard.ActivationWizardFormType.Welcome
                                 || activationWizard.currentActivationWizard.currentFormType == IActivationWizard.ActivationWizardFormType.Welcome)
              {
                defaultMode = false;
              }
              else
              {
                defaultMode = true;
              }
              formChanged = true;

              SetMode(formChanged, defaultMode);
            }
          }
        }
      }
    }

    public virtual void buttonNext_Click(object sender, System.EventArgs e)
    {
      // This follows the same two-step pattern as Back: wait state first, then restore once the
      // screen has handled the click.
      bool formChanged = false;
      bool defaultMode = true;
      SetMode(formChanged, defaultMode);

      if (activationWizard != null)
      {
        // Launch the UserWizard.
        if (activationWizard != null)
        {
          if (activationWizard.currentActivationWizard != null)
          {
            // Hide current controls.
            activationWizard.currentActivationWizard.HideControls();

            // Handle form changes here.
            activationWizard.currentActivationWizard.buttonNext_Click(sender, e);

            // Screens in this list manage their own Back/Next enabled state, so only the cursor is
            // reset for them.
            if (activationWizard.currentActivationWizard.currentFormType == IActivationWizard.ActivationWizardFormType.Congratulations
                               || activationWizard.currentActivationWizard.currentFormType == IActivationWizard.ActivationWizardFormType.Welcome
                               || activationWizard.currentActivationWizard.currentFormType == IActivationWizard.ActivationWizardFormType.EditionUpgrade
                               || activationWizard.currentActivationWizard.currentFormType == IActivationWizard.ActivationWizardFormType.ServiceAgreement
                               || activationWizard.currentActivationWizard.currentFormType == IActivationWizard.ActivationWizardFormType.Problem)
            {
              defaultMode = false;
            }
            else
            {
              defaultMode = true;
            }
            formChanged = true;

            SetMode(formChanged, defaultMode);
          }
        }
      }
    }

    public virtual void buttonOpenModuleSelecter_Click(object sender, System.EventArgs e)
    {
      if (activationWizardManager != null)
      {
        activationWizardManager.OpenModuleSelecter();
      }

      // Retry tells the caller that the user chose a different module rather than finishing or
      // cancelling.
      this.DialogResult = DialogResult.Retry;
      // Close raises Closing, which still replaces Retry with OK if the module has been activated
      // by then.
      this.Close();
    }

    public virtual void linkLabelVisitWebsite_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
      string url = "";
      // Nothing opens when the manager is missing or returns an empty URL.
      if (activationWizardManager != null)
      {
        // Get the URL
        url = activationWizardManager.GetWebsite_Home();

        // Open website.
        if (!String.IsNullOrEmpty(url))
        {
          activationWizardManager.OpenWebsite(url);
        }
      }
    }

    /// <summary>
    /// This fires on any change to the text, including deletions, so clearing the box also
    /// re-selects Activate.
    /// </summary>
    public void textBoxActivationKey_TextChanged(object sender, EventArgs e)
    {
      // Typing a key selects the activate option automatically.
      radioButtonActivate.Checked = true;
    }

    public void labelEmailAddress_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
    }

    public void panelDetails_Resize(object sender, EventArgs e)
    {
      if (this.activationWizard != null)
      {
        // The screen gets its own chance to lay out the panel each time the panel's size changes,
        // including the changes made in ActivationWizard_Resize and ResizeCommonComponents.
        this.activationWizard.panelDetails_Resize(sender, e);
      }
      // Keeps the details panel above the left strip and the top picture where they overlap.
      this.panelDetails.BringToFront();
    }

    #endregion
    #region Methods

    /// <summary>
    /// Returns true unless the module is already activated, or is in Special mode and not being
    /// upgraded. SetModes runs only after both the included check and the active check pass, and
    /// each failed check shows its own message.
    /// </summary>
    public bool ShouldOpenActivationWizard()
    {
      // Only the activated and Special-mode branches set this to false. A module that is not
      // included or not active still returns true, after its message. If no manager exists yet,
      // the included check fails before SetModes could create one, so the method returns true
      // without showing any message.
      bool open = true;

      // First Check if the module is included.
      if (IsModuleIncluded() != false)
      {

        // If it's included, check if it's active.
        if (IsModuleActive() != false)
        {

          // If active, set up the Activation Wizard to check if it is Trialware, Standard, or Pro.
          SetModes();

          // Check if module is activated.
          if (IsModuleActivated() != false)
          {
            open = false;
          }
          else
          {
            // A Special-mode module that is not activated still skips the wizard, unless
            // isUpgrading is set.
            if (currentMode == IActivationWizard.Mode.Special && !isUpgrading)
            {
              open = false;
            }
          }
        }
      }

      return open;
    }

    public void SetModes()
    {
      int packageTypeID = 0;
      // When no screen exists yet, the key stays empty and the package is looked up from an empty
      // key.
      string activationKey = "";
      if (activationWizard != null)
      {
        activationKey = activationWizard.currentActivationKey;
      }
      if (activationWizardManager == null)
      {
        // The manager is created here on demand, so this can be called before InitializeManagers.
        activationWizardManager = new ActivationWizardManager(currentModuleID, mdiParent, modulesDataTable, licensesDataTable, usersDataTable);
      }
      // The package ID comes from the manager for the current key, and SetModes(int) translates it
      // into currentMode.
      packageTypeID = activationWizardManager.GetPackage(activationKey);
      SetModes(packageTypeID);
    }

    /// <summary>
    /// Maps a package type ID to an edition mode. Standard maps to Standard; both ProUpgrade and
    /// Pro map to Pro. Any other ID leaves currentMode unchanged, which is None when nothing has
    /// set it.
    /// </summary>
    public void SetModes(int packageTypeID)
    {
      // Parsing the enum's own name back yields the same value as a direct cast, so this compares
      // against the enum's integer value.
      if (packageTypeID == (int)Enum.Parse(typeof(ActivationManager.ActivationType), ActivationManager.ActivationType.Standard.ToString()))
      {
        currentMode = IActivationWizard.Mode.Standard;
      }
      else if (packageTypeID == (int)Enum.Parse(typeof(ActivationManager.ActivationType), ActivationManager.ActivationType.ProUpgrade.ToString()))
      {
        currentMode = IActivationWizard.Mode.Pro;
      }
      else if (packageTypeID == (int)Enum.Parse(typeof(ActivationManager.ActivationType), ActivationManager.ActivationType.Pro.ToString()))
      {
        currentMode = IActivationWizard.Mode.Pro;
      }
    }
    
    public bool IsModuleIncluded()
    {
      bool included = false;
      // When the manager is missing this returns false, so the "not included" message is also
      // shown in that case.
      included = GetModuleIsIncluded();
      if (included == false)
      {
        string mesg = "This module is not included and therefore cannot be opened.";
        // DisplayMessage routes through the manager, so this message is shown only when a manager
        // exists.
        DisplayMessage(mesg);
      }

      return included;
    }

    public bool IsModuleActive()
    {
      bool active = false;
      active = GetModuleIsActive();
      if (active == false)
      {
        // Either URL is empty when the manager is missing, and the message then shows empty
        // parentheses.
        string websiteUpdates = GetWebsiteUrl_Updates();
        string websiteHome= GetWebsiteUrl_Home();
        string mesg = "This module is not available at the current time.  Please check the " + System.Environment.NewLine +
                      "update page at our website (" + websiteUpdates + ") " + System.Environment.NewLine +
                      "for updates.  Also, be sure to sign up for our newsletter at " + System.Environment.NewLine +
                      websiteHome + " so you will be notified when " + System.Environment.NewLine +
                      "new modules become available.";
        DisplayMessage(mesg);
      }

      return active;
    }

    public bool IsModuleActivated()
    {
      // This reports false rather than failing when the managers have not been created or have
      // already been terminated.
      bool activated = false;
      if (activationWizardManager != null)
      {
        activated = activationWizardManager.IsModuleActivated();
      }

      return activated;
    }

    /// <summary>
    /// Like the other getters below, this falls back to false or an empty string when no manager
    /// exists, so callers need no null check.
    /// </summary>
    public bool GetModuleIsIncluded()
    {
      bool included = false;
      if (activationWizardManager != null)
      {
        included = activationWizardManager.GetModuleIsIncluded(currentModuleID);
      }
      return included;
    }

    public bool GetModuleIsActive()
    {
      bool active = false;
      if (activationWizardManager != null)
      {
        active = activationWizardManager.GetModuleIsActive(currentModuleID);
      }
      return active;
    }

    public string GetWebsiteUrl_Home()
    {
      string home = "";
      if (activationWizardManager != null)
      {
        home = activationWizardManager.GetWebsite_Home();
      }
      return home;
    }

    public string GetWebsiteUrl_Updates()
    {
      string updates = "";
      if (activationWizardManager != null)
      {
        updates = activationWizardManager.GetWebsite_Updates();
      }
      return updates;
    }

    public virtual void InitializeManagers()
    {
      //Activation Wizard Manager.
      try
      {
        // Every manager is built for currentModuleID, so the module ID must be set before this
        // runs. On Load this runs again and replaces managers created by the six-argument
        // constructor. Any exception is logged and not rethrown, so some managers may stay null.
        activationWizardManager = new ActivationWizardManager(currentModuleID, mdiParent, modulesDataTable, licensesDataTable, usersDataTable);
        // The managers are created in this order. If one constructor throws, the managers after it
        // are not assigned and keep their previous values.
        activationManager = new ActivationManager(currentModuleID);
        activationKeyManager = new ActivationKeyManager(currentModuleID);
        confirmationCodeManager = new ConfirmationCodeManager(currentModuleID);
        trialManager = new TrialManager(currentModuleID);
      }
      catch (Exception ex)
      {
        errorLogger.LogError(MODULENAME, "InitializeManagers()", ex.Message, ex.StackTrace, ex);
      }
    }

    public virtual void SetTitles()
    {
      if (activationWizardManager != null)
      {
        // Set default info.
        string moduleName = activationWizardManager.GetModuleName(currentModuleID);
        // For a module name N and a description D, the title reads "Welcome to N - D." and both
        // radio choices name N.
        string moduleDescription = activationWizardManager.GetModuleDescription(currentModuleID);
        // The designer text is replaced with the module's name and description. If the manager is
        // missing, the designer defaults remain.
        labelTitle.Text = "Welcome to " + moduleName + " - " + moduleDescription + ".";
        labelDescription.Text = "There are different editions of " + moduleName + ".  Please visit our website by clicking on the link below for more information about Editions.";
        // The window caption switches from the designer's "Activation Wizard" to the module name.
        this.Text = moduleName;
        if (radioButtonActivate != null)
        {
          radioButtonActivate.Text = "I would like to activate " + moduleName + ".";
        }
        if (radioButtonPurchase != null)
        {
          radioButtonPurchase.Text = "I would like to purchase " + moduleName + ".";
        }
      }
    }

    /// <summary>
    /// Hands the form's controls and managers to a screen by reference. All screens therefore draw
    /// on the same control set, and a change made by one screen persists when the next screen takes
    /// over.
    /// </summary>
    public void SetVariables(IActivationWizard currentWizard)
    {
      if (currentWizard != null)
      {
        currentWizard.mdiParent = this.mdiParent;
        currentWizard.config_System = this.config_System;

        // From = the current (starting screen)
        // To =  The destination screen is set in the formTypeToOpen.
        currentWizard.formType_From = this.currentFormType;
        // The destination starts empty, and the screen sets it during its own navigation.
        currentWizard.formType_To = IActivationWizard.ActivationWizardFormType.None;

        currentWizard.currentModuleID = this.currentModuleID;
        currentWizard.currentWorkingMode = this.currentWorkingMode;

        currentWizard.pictureBoxTop = this.pictureBoxTop;
        currentWizard.panelLeftSide = this.panelLeftSide;
        currentWizard.panelDetails = this.panelDetails;
        currentWizard.linkLabelVisitWebsite = this.linkLabelVisitWebsite;
        currentWizard.labelTitle = this.labelTitle;
        currentWizard.labelDescription = this.labelDescription;
        currentWizard.labelCurrentProcess = this.labelCurrentProcess;
        currentWizard.panelLine1 = this.panelLine1;
        currentWizard.panelLine2 = this.panelLine2;
        currentWizard.panelLine3 = this.panelLine3;
        currentWizard.panelLine4 = this.panelLine4;
        currentWizard.panelLine5 = this.panelLine5;
        currentWizard.buttonOpenModuleSelecter = this.buttonOpenModuleSelecter;
        currentWizard.buttonBack = this.buttonBack;
        currentWizard.buttonNext = this.buttonNext;

        currentWizard.radioButtonActivate = this.radioButtonActivate;
        currentWizard.labelActivateKey = this.labelActivateKey;
        currentWizard.textBoxActivationKey = this.textBoxActivationKey;
        currentWizard.radioButtonPurchase = this.radioButtonPurchase;
        currentWizard.panelLine4 = this.panelLine4;
        currentWizard.radioButtonNoThanks = this.radioButtonNoThanks;
        currentWizard.radioButtonUseTrialVersion = this.radioButtonUseTrialVersion;
        currentWizard.labelDaysLeft = this.labelDaysLeft;
        currentWizard.labelRequired_Name = this.labelRequired_Name;
        currentWizard.labelName = this.labelName;
        currentWizard.textBoxName = this.textBoxName;
        currentWizard.labelCompany = this.labelCompany;
        currentWizard.textBoxCompany = this.textBoxCompany;
        currentWizard.labelAddress = this.labelAddress;
        currentWizard.textBoxAddress = this.textBoxAddress;
        currentWizard.labelCity = this.labelCity;
        currentWizard.textBoxCity = this.textBoxCity;
        currentWizard.labelStateUS = this.labelStateUS;
        currentWizard.comboBoxStateUS = this.comboBoxStateUS;
        currentWizard.labelStateNonUS = this.labelStateNonUS;
        currentWizard.textBoxState_NonUS = this.textBoxState_NonUS;
        currentWizard.labelZip = this.labelZip;
        currentWizard.textBoxZip = this.textBoxZip;
        currentWizard.labelCountry = this.labelCountry;
        currentWizard.comboBoxCountry = this.comboBoxCountry;
        currentWizard.labelPhone = this.labelPhone;
        currentWizard.textBoxPhone = this.textBoxPhone;
        currentWizard.labelRequired_Email = this.labelRequired_Email;
        currentWizard.labelEmail = this.labelEmail;
        currentWizard.textBoxEmail = this.textBoxEmail;
        currentWizard.labelPurchasePlace = this.labelPurchasePlace;
        currentWizard.comboBoxPurchasePlace = this.comboBoxPurchasePlace;
        currentWizard.labelRequired_ComputerName = this.labelRequired_ComputerName;
        currentWizard.labelComputerNameDescription = this.labelComputerNameDescription;
        currentWizard.labelComputerName = this.labelComputerName;
        currentWizard.textBoxComputerName = this.textBoxComputerName;
        currentWizard.labelRequiredAsterisk = this.labelRequiredAsterisk;
        currentWizard.labelRequiredText = this.labelRequiredText;
        currentWizard.labelEmailTitle = this.labelEmailTitle;
        currentWizard.labelEmailAddress = this.labelEmailAddress;
        currentWizard.labelTelephoneTitle = this.labelTelephoneTitle;
        currentWizard.labelTelephoneDescription = this.labelTelephoneDescription;
        currentWizard.panelLine3 = this.panelLine3;
        currentWizard.labelProvideInfo = this.labelProvideInfo;
        currentWizard.labelActivationKeyTitle = this.labelActivationKeyTitle;
        currentWizard.labelActivationKey = this.labelActivationKey;
        currentWizard.labelUserNameTitle = this.labelUserNameTitle;
        currentWizard.labelUserName = this.labelUserName;
        currentWizard.labelUserEmailTitle = this.labelUserEmailTitle;
        currentWizard.labelUserEmail = this.labelUserEmail;
        currentWizard.panelLine4 = this.panelLine4;
        currentWizard.labelConfirmationCodeDescription = this.labelConfirmationCodeDescription;
        currentWizard.labelConfirmationCode = this.labelConfirmationCode;
        currentWizard.textBoxConfirmationCode = this.textBoxConfirmationCode;

        // The screen keeps its own references. TerminateManagers later clears only this form's
        // fields, not the copies held by the screen.
        currentWizard.activationWizardManager = this.activationWizardManager;
        currentWizard.activationManager = this.activationManager;
        currentWizard.activationKeyManager = this.activationKeyManager;
        currentWizard.confirmationCodeManager = this.confirmationCodeManager;
        currentWizard.trialManager = this.trialManager;

        // Gives the screen a reference back to this form.
        currentWizard.activationWizardForm = this;
        // A screen starts as its own current screen. Back and Next on the form always go through
        // currentActivationWizard.
        currentWizard.currentActivationWizard = currentWizard;
      }
    }

    public virtual void Purchase()
    {
      // Opens the purchase URL from the manager. Nothing happens when the manager is missing or
      // the URL is empty.
      string url = "";
      if (activationWizardManager != null)
      {
        // Get the URL
        url = activationWizardManager.GetWebsite_Purchase();

        // Open website.
        if (!String.IsNullOrEmpty(url))
        {
          activationWizardManager.OpenWebsite(url);
        }
      }
    }

    public virtual bool ValidateForm()
    {
      bool validated = true;

      // mesg is always empty here, so no message is shown and the result is always true.
      string mesg = "";
      if (mesg != "")
      {
        if (activationWizardManager != null)
        {
          activationWizardManager.DisplayMessage(mesg);
        }
      }

      return validated;
    }

    public void SetMode(bool defaultMode)
    {
      // This overload always changes the buttons along with the cursor.
      bool setButtons = true;
      SetMode(defaultMode, setButtons);
    }

    /// <summary>
    /// With defaultMode true the normal cursor is shown; with false the wait cursor is shown. The
    /// buttons change only when setButtons is true.
    /// </summary>
    public void SetMode(bool defaultMode, bool setButtons)
    {
      if (defaultMode == true)
      {
        this.Cursor = System.Windows.Forms.Cursors.Default;
        if (setButtons == true)
        {
          this.buttonBack.Enabled = true;
          this.buttonNext.Enabled = true;
        }
      }
      else
      {
        this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
        if (setButtons == true)
        {
          this.buttonBack.Enabled = false;
          this.buttonNext.Enabled = false;
        }
      }
      // Refresh paints the new cursor and button state at once, rather than after the current
      // handler returns.
      this.Refresh();
    }

    /// <summary>
    /// Anchors the buttons to the bottom-right of the details panel with a 9-pixel margin. For a
    /// panel client area of 530 x 364 with 75 x 23 buttons: Next goes to Left 446, Top 332; Back
    /// goes to Left 366 (5 pixels to the left of Next); the bottom line sits at Top 314 (twice the
    /// margin above the buttons).
    /// </summary>
    public virtual void ResizeCommonComponents()
    {
      int padding = 9;

      this.buttonNext.Top = this.panelDetails.ClientSize.Height - padding - this.buttonNext.Height;
      this.buttonNext.Left = this.panelDetails.ClientSize.Width - padding - this.buttonNext.Width;
      this.buttonBack.Top = this.buttonNext.Top;
      this.buttonBack.Left = this.buttonNext.Left - 5 - this.buttonBack.Width;

      // Only visible controls are moved, so hidden ones keep their designer positions until a
      // screen shows them.
      if (linkLabelVisitWebsite != null)
      {
        if (linkLabelVisitWebsite.Visible == true)
        {
          this.linkLabelVisitWebsite.Top = this.buttonNext.Top;
        }
      }

      if (buttonOpenModuleSelecter != null)
      {
        if (buttonOpenModuleSelecter.Visible == true)
        {
          this.buttonOpenModuleSelecter.Top = this.buttonNext.Top;
        }
      }

      // Each divider line runs from its own Left to 9 pixels short of the right edge.
      this.panelLine5.Width = this.panelDetails.ClientSize.Width - padding - this.panelLine5.Left;
      this.panelLine5.Top = this.buttonNext.Top - padding * 2;

      this.panelLine1.Width = this.panelDetails.ClientSize.Width - padding - this.panelLine1.Left;
      if (panelLine2 != null)
      {
        this.panelLine2.Width = this.panelDetails.ClientSize.Width - padding - this.panelLine2.Left;
      }
      if (panelLine3 != null)
      {
        this.panelLine3.Width = this.panelDetails.ClientSize.Width - padding - this.panelLine3.Left;
      }
      if (panelLine4 != null)
      {
        this.panelLine4.Width = this.panelDetails.ClientSize.Width - padding - this.panelLine4.Left;
      }

      // Width is measured from the panel's left edge, not from the label's own Left. For a
      // 530-wide client area, the title becomes 521 wide.
      this.labelTitle.Width = this.panelDetails.ClientSize.Width - padding;
      this.labelDescription.Width = this.panelDetails.ClientSize.Width - padding;

      // The strip fills the rest of the form below the top picture. For a client height of 367 and
      // a Top of 60, its height is 307.
      this.panelLeftSide.Height = this.ClientSize.Height - this.panelLeftSide.Top;

      // Only visible radio buttons are widened, to the same width as the title.
      if (radioButtonActivate != null)
      {
        if (radioButtonActivate.Visible == true)
        {
          radioButtonActivate.Width = this.panelDetails.ClientSize.Width - padding;
        }
      }

      if (radioButtonPurchase != null)
      {
        if (radioButtonPurchase.Visible == true)
        {
          radioButtonPurchase.Width = this.panelDetails.ClientSize.Width - padding;
        }
      }

      if (radioButtonNoThanks != null)
      {
        if (radioButtonNoThanks.Visible == true)
        {
          radioButtonNoThanks.Width = this.panelDetails.ClientSize.Width - padding;
        }
      }

      if (radioButtonNoThanks != null)
      {
        // If the last radio choice would overlap the bottom line, the line and buttons move below
        // it. The panel and window then grow to fit. For a radio button at Top 200 with Height 24,
        // the line moves to 233 and Next to 246 (233 + 4 + 9).
        if (  this.panelLine5.Top < this.radioButtonNoThanks.Top + this.radioButtonNoThanks.Height + padding )
        {
          this.panelLine5.Top = this.radioButtonNoThanks.Top + this.radioButtonNoThanks.Height + padding;
          this.buttonNext.Top = this.panelLine5.Top + this.panelLine5.Height + padding;
          this.buttonBack.Top = this.buttonNext.Top;
          this.buttonBack.Left = this.buttonNext.Left - 5 - this.buttonBack.Width;

          if (this.panelDetails.Height < this.buttonBack.Top + this.buttonBack.Height + padding )
          {
            // Continuing the example, Back at Top 246 with Height 23 needs a panel at least 278
            // high (246 + 23 + 9).
            this.panelDetails.Height = this.buttonBack.Top + this.buttonBack.Height + padding;
          }
          if ( this.Height < this.panelDetails.Height + 43 )
          {
            // 43 is the extra window height allowed beyond the details panel when the window is
            // grown to fit it.
            this.Height = this.panelDetails.Height + 43;
          }
        }
      }
    }

    public virtual void ResizeFormSpecificComponents()
    {

    }

    public void SetCursor(Cursor newCursor)
    {
      this.Cursor = newCursor;
    }

    /// <summary>
    /// Same visible effect as SetMode(false, true): both buttons disabled, wait cursor, and an
    /// immediate repaint.
    /// </summary>
    public void SetWait()
    {
      this.buttonBack.Enabled = false;
      this.buttonNext.Enabled = false;
      SetCursor(Cursors.WaitCursor);
      this.Refresh();
    }

    /// <summary>
    /// Same visible effect as SetMode(true, true).
    /// </summary>
    public void SetDefault()
    {
      this.buttonBack.Enabled = true;
      this.buttonNext.Enabled = true;
      SetCursor(Cursors.Default);
      this.Refresh();
    }

    public void SetLocation()
    {
      if (this.mdiParent == null)
      {
        this.Location = new Point(50, 50);
      }
      else
      {
        // Centers the form within the MDI parent's client area. For a parent 800 x 600 and this
        // form 626 x 367, the location is (87, 116). Without a parent, the form goes to the fixed
        // point (50, 50).
        int left = (this.mdiParent.ClientSize.Width - this.ClientSize.Width) / 2;
        // A parent smaller than this form gives negative offsets. For example, a 500-wide parent
        // puts Left at -63.
        int top = (this.mdiParent.ClientSize.Height - this.ClientSize.Height) / 2;
        this.Location = new Point(left, top);
      }
    }

    public virtual void TerminateManagers()
    {
      //Activation Wizard Manager.
      try
      {
        // Only the references are cleared. After this, every check that goes through the managers
        // returns false or an empty string.
        activationWizardManager = null;
        activationManager = null;
        activationKeyManager = null;
        confirmationCodeManager = null;
        trialManager = null;
      }
      catch (Exception ex)
      {
        errorLogger.LogError(MODULENAME, "InitializeManagers()", ex.Message, ex.StackTrace, ex);
      }
    }

    public void SetText(string text)
    {
      this.Text = text;
    }

    /// <summary>
    /// A result set here can still be replaced by OK in the Closing handler if the module is
    /// activated when the window closes.
    /// </summary>
    public void SetDialogResult(DialogResult dialogResult)
    {
      this.DialogResult = dialogResult;
    }

    /// <summary>
    /// Displays a message using default values.
    /// </summary>
    /// <param name="message">Message to display.</param>
    /// <returns>DialogResult</returns>
    public DialogResult DisplayMessage(string message)
    {
      // Returns None without showing anything when no manager exists, because all overloads
      // delegate to activationWizardManager.
      DialogResult dialogResult = DialogResult.None;
      // The two shorter overloads fill in an empty caption and an OK-only button set, then forward
      // to the three-argument version.
      string caption = "";
      MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK;
      dialogResult = DisplayMessage(message, caption, messageBoxButtons);
      return dialogResult;
    }

    /// <summary>
    /// Displays a message using default values for the MessageBoxButtons.
    /// </summary>
    /// <param name="message">Message to display.</param>
    /// <param name="caption">Caption to display.</param>
    /// <returns>DialogResult</returns>
    public DialogResult DisplayMessage(string message, string caption)
    {
      DialogResult dialogResult = DialogResult.None;
      MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK;
      dialogResult = DisplayMessage(message, caption, messageBoxButtons);
      return dialogResult;
    }

    /// <summary>
    /// Displays the given message.
    /// </summary>
    /// <param name="message">Message to display.</param>
    /// <param name="caption">Caption to display.</param>
    /// <param name="messageBoxButtons">MessageBoxButtons.</param>
    /// <returns>DialogResult</returns>
    public DialogResult DisplayMessage(string message, string caption, MessageBoxButtons messageBoxButtons)
    {
      DialogResult dialogResult = DialogResult.None;
      if (activationWizardManager != null)
      {
        // The manager shows the message and returns the user's choice. This method only adds the
        // null guard.
        dialogResult = activationWizardManager.DisplayMessage(message, caption, messageBoxButtons);
      }
      return dialogResult;
    }

    #endregion
  }
}
