/*
 * Runs a check-for-updates wizard dialog. This form owns the shared controls (title, description,
 * progress text and bar, divider lines, Back/Next buttons) and lends them to an
 * ICheckForUpdatesWizard step object, which fills them in. On load it picks an auto-check or a
 * regular welcome step, copies its own state and control references into that step through
 * SetVariables, and then runs the step's Form_Load. Back and Next clicks and resizes are passed on
 * to the step held in currentCheckForUpdatesWizard. SetMode shows a wait cursor and disables the
 * buttons while a step works. On closing, the form can reset the auto-check date through the
 * CheckForUpdatesManager and close its owner.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CheckForUpdatesController;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.CheckForUpdatesWizard;

#endregion

namespace QuanoLix.easySuite.Views.CheckForUpdatesWizard {
    public class CheckForUpdatesWizardForm : Form {
        /// <summary>
        /// Passed as the module name to errorLogger.LogError in the catch blocks of Form_Load and
        /// Form_Resize.
        /// </summary>
        private const string MODULENAME = "CheckForUpdatesWizardForm.cs";

        public enum ServiceAgreementType {
            None = 0,
            Gold = 1,
            Silver = 2,
            Bronze = 3,
        }

        public enum CheckForUpdatesWizardFormType {
            None = 0,
            Welcome = 1,
            Download = 2,
            NoUpdates = 3,
            UpdatesNotAllowed = 4,
            Problem = 5,
            RunUpdate = 6,
            UnzipFile = 7,
        }

        // Needed for Create Checker
        public ErrorLogger errorLogger = new ErrorLogger();
        /// <summary>
        /// Created in every constructor, with the module id in the two that take one. SetVariables
        /// hands the same instance to the step, and the auto-check reset methods call into it.
        /// </summary>
        public CheckForUpdatesManager checkForUpdatesManager;

        // Declare variables
        public Point currentLocation = new Point(0, 0);

        /// <summary>
        /// When true, Form_Load starts the auto-check welcome step and Form_Closing resets the
        /// auto-check date. The value is also passed to the manager's reset calls.
        /// </summary>
        public bool isAutoChecking = false;
        public bool isCancelling = false;

        /// <summary>
        /// When true, closing this form also closes Owner (see Form_Closing and CloseOwner).
        /// SetVariables copies it into the step.
        /// </summary>
        public bool closeOwner = false;
        public string message = "";

        public bool isUpdateNeeded = false;

        public bool isUpdateAllowed = false;
        /*** ADDITIONAL INFORMATION FOR CLIENT ***/
        public string latestBuildDate = "";
        public string latestBuild = "";
        public string latestVersion = "";
        public bool hasProblem = false;
        public int errorCode = 0;
        public string errorMessage = "";

        /// <summary>
        /// Null until Form_Load creates the welcome step, which is why every handler checks it
        /// first. Its currentCheckForUpdatesWizard is the step that receives forwarded events.
        /// </summary>
        public ICheckForUpdatesWizard checkForUpdatesWizard;
        public Form mdiParent;

        public string buttonText_Back = "<< &Back";
        public string buttonText_Next = "&Next >>";
        public string buttonText_Finish = "&Finish";
        /// <summary>
        /// Temp path plus "easythreads" plus a trailing separator, so a file name can be appended
        /// directly. For a temp path of C:\Temp\ this gives C:\Temp\easythreads\.
        /// </summary>
        public string defaultDownloadFolderName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "easythreads") + System.IO.Path.DirectorySeparatorChar;

        /// <summary>
        /// While this is None, buttonBack_Click closes the dialog instead of passing the click to
        /// the step.
        /// </summary>
        public ICheckForUpdatesWizard.CheckForUpdatesWizardFormType formType_From = ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.None;
        public ICheckForUpdatesWizard.CheckForUpdatesWizardFormType formType_To = ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.None;
        /// <summary>
        /// SetVariables copies this into the step as both its from-type and its current type.
        /// </summary>
        public ICheckForUpdatesWizard.CheckForUpdatesWizardFormType currentFormType;

        // Forms
        public CheckForUpdatesWizard_Welcome welcomeForm;
        public CheckForUpdatesWizard_Welcome welcome_AutoCheckForm;
        public CheckForUpdatesWizard_Download downloadForm;
        public CheckForUpdatesWizard_UnzipFile unzipFileForm;
        public CheckForUpdatesWizard_RunUpdate runUpdateForm;
        public CheckForUpdatesWizard_NoUpdates noUpdatesForm;
        public CheckForUpdatesWizard_UpdatesNotAllowed updatesNotAllowedForm;
        public CheckForUpdatesWizard_Problem problemForm;

        public int neverActivated = 999999;

        public int currentModuleID = 0;
        public bool displayNewerVersionText = true;
        public bool displayNewerBuildText = true;
        private PictureBox pictureBoxTop;
        public Panel panelLeftSide;
        public Panel panelDetails;
        public Label labelTitle;
        public Panel panelLine1;
        public Label labelDescription;
        public Label labelCurrentProcess;
        public Panel panelLine5;
        public Button buttonTestBack;
        public Button buttonTestNext;
        public Button buttonBack;
        public Button buttonNext;
        public RadioButton radioButtonCheckNow;
        public RadioButton radioButtonCheckLater;
        public NumericUpDown numericUpDownAutoUpdates;
        public Label labelDays;
        public ProgressBar progressBar;

        // Required designer variable.
        public System.ComponentModel.Container components = null;

        /// <summary>
        /// Leaves mdiParent null and the module id at 0, so SetLocation later places the form at
        /// (50, 50).
        /// </summary>
        public CheckForUpdatesWizardForm() {
            // Required for Windows Form Designer support.
            InitializeComponent();

            checkForUpdatesManager = new CheckForUpdatesManager();
        }

        public CheckForUpdatesWizardForm(int moduleid, Form mdiparent) {
            // Required for Windows Form Designer support.
            InitializeComponent();
            mdiParent = mdiparent;
            currentModuleID = moduleid;

            checkForUpdatesManager = new CheckForUpdatesManager(moduleid);
        }

        /// <summary>
        /// Form_Load later calls SetLocation, which replaces the Location assigned here.
        /// </summary>
        public CheckForUpdatesWizardForm(int moduleid, Point location, Form mdiparent) {
            // Required for Windows Form Designer support.
            InitializeComponent();

            currentModuleID = moduleid;
            mdiParent = mdiparent;

            // Assign Current Location
            StartPosition = FormStartPosition.Manual;
            Location = location;

            checkForUpdatesManager = new CheckForUpdatesManager(moduleid);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Standard dispose pattern: the designer components are released only on an explicit
            // Dispose, not from the finalizer path.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Form Designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        public void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(CheckForUpdatesWizardForm));
            this.pictureBoxTop = new System.Windows.Forms.PictureBox();
            this.panelLeftSide = new System.Windows.Forms.Panel();
            this.panelDetails = new System.Windows.Forms.Panel();
            this.panelLine5 = new System.Windows.Forms.Panel();
            this.labelDays = new System.Windows.Forms.Label();
            this.numericUpDownAutoUpdates = new System.Windows.Forms.NumericUpDown();
            this.radioButtonCheckLater = new System.Windows.Forms.RadioButton();
            this.radioButtonCheckNow = new System.Windows.Forms.RadioButton();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.panelLine1 = new System.Windows.Forms.Panel();
            this.labelCurrentProcess = new System.Windows.Forms.Label();
            this.buttonTestBack = new System.Windows.Forms.Button();
            this.buttonTestNext = new System.Windows.Forms.Button();
            this.buttonBack = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTop)).BeginInit();
            this.panelDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAutoUpdates)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxTop
            // 
            this.pictureBoxTop.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBoxTop.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxTop.Image")));
            this.pictureBoxTop.Location = new System.Drawing.Point(0, 2);
            this.pictureBoxTop.Name = "pictureBoxTop";
            this.pictureBoxTop.Size = new System.Drawing.Size(90, 60);
            this.pictureBoxTop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxTop.TabIndex = 18;
            this.pictureBoxTop.TabStop = false;
            // 
            // panelLeftSide
            // 
            this.panelLeftSide.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(121)))), ((int)(((byte)(96)))), ((int)(((byte)(118)))));
            this.panelLeftSide.Location = new System.Drawing.Point(0, 60);
            this.panelLeftSide.Name = "panelLeftSide";
            this.panelLeftSide.Size = new System.Drawing.Size(90, 180);
            this.panelLeftSide.TabIndex = 1;
            // 
            // panelDetails
            // 
            this.panelDetails.BackColor = System.Drawing.SystemColors.Control;
            this.panelDetails.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelDetails.Controls.Add(this.panelLine5);
            this.panelDetails.Controls.Add(this.labelDays);
            this.panelDetails.Controls.Add(this.numericUpDownAutoUpdates);
            this.panelDetails.Controls.Add(this.radioButtonCheckLater);
            this.panelDetails.Controls.Add(this.radioButtonCheckNow);
            this.panelDetails.Controls.Add(this.progressBar);
            this.panelDetails.Controls.Add(this.labelTitle);
            this.panelDetails.Controls.Add(this.labelDescription);
            this.panelDetails.Controls.Add(this.panelLine1);
            this.panelDetails.Controls.Add(this.labelCurrentProcess);
            this.panelDetails.Controls.Add(this.buttonTestBack);
            this.panelDetails.Controls.Add(this.buttonTestNext);
            this.panelDetails.Controls.Add(this.buttonBack);
            this.panelDetails.Controls.Add(this.buttonNext);
            this.panelDetails.Location = new System.Drawing.Point(90, 0);
            this.panelDetails.Name = "panelDetails";
            this.panelDetails.Size = new System.Drawing.Size(398, 240);
            this.panelDetails.TabIndex = 2;
            // 
            // panelLine5
            // 
            this.panelLine5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.panelLine5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLine5.Enabled = false;
            this.panelLine5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.panelLine5.Location = new System.Drawing.Point(8, 192);
            this.panelLine5.Name = "panelLine5";
            this.panelLine5.Size = new System.Drawing.Size(376, 4);
            this.panelLine5.TabIndex = 40;
            // 
            // labelDays
            // 
            this.labelDays.Location = new System.Drawing.Point(186, 176);
            this.labelDays.Name = "labelDays";
            this.labelDays.Size = new System.Drawing.Size(46, 23);
            this.labelDays.TabIndex = 50;
            this.labelDays.Text = "days.";
            this.labelDays.Visible = false;
            // 
            // numericUpDownAutoUpdates
            // 
            this.numericUpDownAutoUpdates.Location = new System.Drawing.Point(145, 168);
            this.numericUpDownAutoUpdates.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.numericUpDownAutoUpdates.Name = "numericUpDownAutoUpdates";
            this.numericUpDownAutoUpdates.Size = new System.Drawing.Size(40, 20);
            this.numericUpDownAutoUpdates.TabIndex = 49;
            this.numericUpDownAutoUpdates.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownAutoUpdates.Value = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.numericUpDownAutoUpdates.Visible = false;
            // 
            // radioButtonCheckLater
            // 
            this.radioButtonCheckLater.Location = new System.Drawing.Point(48, 168);
            this.radioButtonCheckLater.Name = "radioButtonCheckLater";
            this.radioButtonCheckLater.Size = new System.Drawing.Size(104, 24);
            this.radioButtonCheckLater.TabIndex = 48;
            this.radioButtonCheckLater.Text = "Ask me again in ";
            this.radioButtonCheckLater.Visible = false;
            // 
            // radioButtonCheckNow
            // 
            this.radioButtonCheckNow.Checked = true;
            this.radioButtonCheckNow.Location = new System.Drawing.Point(48, 144);
            this.radioButtonCheckNow.Name = "radioButtonCheckNow";
            this.radioButtonCheckNow.Size = new System.Drawing.Size(104, 24);
            this.radioButtonCheckNow.TabIndex = 47;
            this.radioButtonCheckNow.TabStop = true;
            this.radioButtonCheckNow.Text = "Check now";
            this.radioButtonCheckNow.Visible = false;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(8, 112);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(376, 23);
            this.progressBar.TabIndex = 46;
            this.progressBar.Visible = false;
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(8, 8);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(376, 24);
            this.labelTitle.TabIndex = 3;
            this.labelTitle.Text = "Check For Updates";
            // 
            // labelDescription
            // 
            this.labelDescription.Location = new System.Drawing.Point(8, 32);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(376, 32);
            this.labelDescription.TabIndex = 4;
            this.labelDescription.Text = "Click the Next button to proceed.";
            // 
            // panelLine1
            // 
            this.panelLine1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.panelLine1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLine1.Enabled = false;
            this.panelLine1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.panelLine1.Location = new System.Drawing.Point(8, 64);
            this.panelLine1.Name = "panelLine1";
            this.panelLine1.Size = new System.Drawing.Size(376, 4);
            this.panelLine1.TabIndex = 5;
            // 
            // labelCurrentProcess
            // 
            this.labelCurrentProcess.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.labelCurrentProcess.Location = new System.Drawing.Point(8, 72);
            this.labelCurrentProcess.Name = "labelCurrentProcess";
            this.labelCurrentProcess.Size = new System.Drawing.Size(376, 112);
            this.labelCurrentProcess.TabIndex = 45;
            this.labelCurrentProcess.Text = "Current Process";
            // 
            // buttonTestBack
            // 
            this.buttonTestBack.Location = new System.Drawing.Point(8, 208);
            this.buttonTestBack.Name = "buttonTestBack";
            this.buttonTestBack.Size = new System.Drawing.Size(80, 23);
            this.buttonTestBack.TabIndex = 41;
            this.buttonTestBack.Text = "<< Test Back";
            this.buttonTestBack.Visible = false;
            // 
            // buttonTestNext
            // 
            this.buttonTestNext.Location = new System.Drawing.Point(96, 208);
            this.buttonTestNext.Name = "buttonTestNext";
            this.buttonTestNext.Size = new System.Drawing.Size(80, 23);
            this.buttonTestNext.TabIndex = 42;
            this.buttonTestNext.Text = "Test Next >>";
            this.buttonTestNext.Visible = false;
            // 
            // buttonBack
            // 
            this.buttonBack.Location = new System.Drawing.Point(224, 208);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(75, 23);
            this.buttonBack.TabIndex = 43;
            this.buttonBack.Text = "<< &Back";
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Location = new System.Drawing.Point(304, 208);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 23);
            this.buttonNext.TabIndex = 44;
            this.buttonNext.Text = "&Next >>";
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // CheckForUpdatesWizardForm
            // 
            this.AcceptButton = this.buttonNext;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(482, 240);
            this.Controls.Add(this.pictureBoxTop);
            this.Controls.Add(this.panelLeftSide);
            this.Controls.Add(this.panelDetails);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CheckForUpdatesWizardForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Check For Updates";
            this.TopMost = true;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Closing);
            this.Load += new System.EventHandler(this.Form_Load);
            this.Resize += new System.EventHandler(this.Form_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTop)).EndInit();
            this.panelDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAutoUpdates)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region Events for the Class (Load/Resize/Close)

        #region Methods for the Form

        /// <summary>
        /// Any exception is logged and swallowed, so the dialog may stay open with a partly set-up
        /// step.
        /// </summary>
        public virtual void Form_Load(object sender, EventArgs e) {
            try {
                InitializeVariables();
                SetLocation();

                if (isAutoChecking) {
                    checkForUpdatesWizard = new CheckForUpdatesWizard_Welcome_AutoCheck(currentModuleID, mdiParent, this);
                }
                else {
                    checkForUpdatesWizard = new CheckForUpdatesWizard_Welcome(currentModuleID, mdiParent, this);
                }

                // Must run before the step's Form_Load, because the step draws into the controls
                // and reads the state this call gives it.
                SetVariables(checkForUpdatesWizard);

                checkForUpdatesWizard.Form_Load(sender, e);

                Visible = true;
                BringToFront();
                // Refresh so that everything shows up on the form
                Refresh();
                // Runs after the step is ready so the first layout pass is also forwarded to the
                // step.
                Form_Resize(sender, e);
            }
            catch (Exception ex) {
                errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Pins the buttons and lower divider to the bottom right of panelDetails. For ClientSize
        /// 482x240 with panelDetails at left 90: width 392; buttonNext Top 240-23-6=211 and Left
        /// 392-10-75=307; buttonBack Left 307-10-75=222; panelLine5 Top 211-4-3=204 and width
        /// 392-10-8=374.
        /// </summary>
        public virtual void Form_Resize(object sender, EventArgs e) {
            try {
                int buttonPadding = 3; // distance between buttons and panelDetails
                int space = 10;

                panelLeftSide.Height = ClientSize.Height;
                panelDetails.Height = ClientSize.Height;
                panelDetails.Width = ClientSize.Width - panelDetails.Left;

                panelLine1.Width = panelDetails.Width - space - panelLine1.Left;
                buttonNext.Top = panelDetails.Height - buttonNext.Height - buttonPadding*2;
                buttonNext.Left = panelDetails.Width - space - buttonNext.Width;

                buttonBack.Top = panelDetails.Height - buttonBack.Height - buttonPadding*2;
                buttonBack.Left = buttonNext.Left - space - buttonBack.Width;

                panelLine5.Top = buttonNext.Top - panelLine5.Height - buttonPadding;
                panelLine5.Width = panelDetails.Width - space - panelLine5.Left;

                // The step is absent during designer-time resizes and before Form_Load, hence the
                // null checks.
                if (checkForUpdatesWizard != null) {
                    if (checkForUpdatesWizard.currentCheckForUpdatesWizard != null) {
                        checkForUpdatesWizard.currentCheckForUpdatesWizard.Form_Resize(sender, e);
                    }
                }

                BringToFront();
                // Refresh so that everything shows up on the form
                Refresh();
            }
            catch (Exception ex) {
                errorLogger.LogError(MODULENAME, "IForm_Resize()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// The form is hidden first and the close is never cancelled. The auto-check date is reset
        /// only for an auto-check run.
        /// </summary>
        public virtual void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            Visible = false;

            if (isAutoChecking) {
                ResetAutoCheckDate();
            }

            if (Owner != null) {
                Refresh();
            }

            if (closeOwner) {
                if (Owner != null) {
                    Owner.Close();
                }
            }
        }

        /// <summary>
        /// The step's own controls are hidden before its Back handler runs, so the step it shows
        /// next starts from a clear panel.
        /// </summary>
        public virtual void buttonBack_Click(object sender, EventArgs e) {
            if (formType_From == ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.None) {
                Close();
            }
            else {
                if (checkForUpdatesWizard != null) {
                    if (checkForUpdatesWizard.currentCheckForUpdatesWizard != null) {
                        checkForUpdatesWizard.currentCheckForUpdatesWizard.HideControls();
                        checkForUpdatesWizard.currentCheckForUpdatesWizard.buttonBack_Click(sender, e);
                    }
                }
            }
        }

        /// <summary>
        /// The first SetMode call shows the wait cursor and disables both buttons while the step
        /// handles the click. The second call restores the cursor.
        /// </summary>
        public virtual void buttonNext_Click(object sender, EventArgs e) {
            bool defaultMode = false;
            bool setButtons = true;

            SetMode(defaultMode, setButtons);

            if (checkForUpdatesWizard != null) {
                if (checkForUpdatesWizard.currentCheckForUpdatesWizard != null) {
                    checkForUpdatesWizard.currentCheckForUpdatesWizard.HideControls();
                    checkForUpdatesWizard.currentCheckForUpdatesWizard.buttonNext_Click(sender, e);
                }

                // Read after the click has been passed on, so it sees whichever step is current at
                // that point.
                if (checkForUpdatesWizard.currentCheckForUpdatesWizard.currentFormType
                    == ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.Welcome ||
                    checkForUpdatesWizard.currentCheckForUpdatesWizard.currentFormType
                    == ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.Problem) {
                    // For Welcome and Problem, SetMode leaves the buttons alone, so they stay
                    // disabled unless the step's handler enabled them.
                    setButtons = false;
                }
                else {
                    setButtons = true;
                }

                defaultMode = true;
                SetMode(defaultMode, setButtons);
            }
        }

        /// <summary>
        /// Passes the resize to the step, then raises panelDetails above sibling controls.
        /// </summary>
        public void panelDetails_Resize(object sender, EventArgs e) {
            if (checkForUpdatesWizard != null) {
                checkForUpdatesWizard.panelDetails_Resize(sender, e);
            }
            if (panelDetails != null) {
                panelDetails.BringToFront();
            }
        }

        #endregion

        #endregion

        #region Methods

        public void InitializeVariables() {
        }

        /// <summary>
        /// Gives the step this form's shared controls, manager and state, and points the step's
        /// currentCheckForUpdatesWizard at itself so that forwarded events reach it. A null
        /// argument is ignored. Values are copied at call time, so later changes to this form's
        /// fields, such as latestBuild, do not reach the step.
        /// </summary>
        public void SetVariables(ICheckForUpdatesWizard currentWizard) {
            if (currentWizard != null) {
                currentWizard.mdiParent = mdiParent;
                currentWizard.formType_From = this.currentFormType;
                currentWizard.formType_To = ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.None;
                currentWizard.currentFormType = this.currentFormType;
                currentWizard.currentLocation = this.currentLocation;
                currentWizard.currentModuleID = this.currentModuleID;
                currentWizard.pictureBoxTop = pictureBoxTop;
                currentWizard.panelLeftSide = panelLeftSide;
                currentWizard.panelDetails = panelDetails;
                currentWizard.buttonBack = buttonBack;
                currentWizard.buttonNext = buttonNext;
                currentWizard.labelCurrentProcess = labelCurrentProcess;
                currentWizard.labelDescription = labelDescription;
                currentWizard.labelTitle = labelTitle;
                currentWizard.panelLine1 = panelLine1;
                currentWizard.panelLine5 = panelLine5;
                currentWizard.progressBar = progressBar;
                currentWizard.latestBuild = latestBuild;
                currentWizard.latestVersion = latestVersion;
                currentWizard.latestBuildDate = latestBuildDate;
                currentWizard.displayNewerVersionText = displayNewerVersionText;
                currentWizard.displayNewerBuildText = displayNewerBuildText;
                currentWizard.message = message;
                currentWizard.closeOwner = closeOwner;
                currentWizard.checkForUpdatesWizardForm = this;
                currentWizard.checkForUpdatesManager = checkForUpdatesManager;
                currentWizard.currentCheckForUpdatesWizard = currentWizard;
            }
        }

        /// <summary>
        /// Does nothing when no manager exists. Otherwise the manager decides what to do based on
        /// isAutoChecking.
        /// </summary>
        public virtual void ResetAutoCheckDate() {
            if (checkForUpdatesManager != null) {
                checkForUpdatesManager.ResetAutoCheckDate(isAutoChecking);
            }
        }

        /// <summary>
        /// The days picker on this form allows 0 to 120 and starts at 7.
        /// </summary>
        public virtual void ResetAutoCheckDays(int numberOfDays) {
            if (checkForUpdatesManager != null) {
                checkForUpdatesManager.ResetAutoCheckDays(isAutoChecking, numberOfDays);
            }
        }

        /// <summary>
        /// Closes Owner only when closeOwner is set, but closes mdiParent whenever one was
        /// supplied.
        /// </summary>
        public void CloseOwner() {
            if (closeOwner) {
                if (Owner != null) {
                    Owner.Close();
                }
            }

            if (mdiParent != null) {
                mdiParent.Close();
            }
        }

        /// <summary>
        /// Shorthand that always changes the button state too.
        /// </summary>
        public void SetMode(bool defaultMode) {
            bool setButtons = true;
            SetMode(defaultMode, setButtons);
        }

        /// <summary>
        /// true gives the arrow cursor and enabled buttons; false gives the wait cursor and
        /// disabled buttons. With setButtons false, only the cursor changes. Refresh repaints at
        /// once, so the change shows before a step's work begins.
        /// </summary>
        public void SetMode(bool defaultMode, bool setButtons) {
            if (defaultMode) {
                Cursor = Cursors.Default;
                if (setButtons) {
                    buttonBack.Enabled = true;
                    buttonNext.Enabled = true;
                }
            }
            else {
                Cursor = Cursors.WaitCursor;
                if (setButtons) {
                    buttonBack.Enabled = false;
                    buttonNext.Enabled = false;
                }
            }

            // Refresh so that everything shows up on the form
            Refresh();
        }

        /// <summary>
        /// Centres the form inside mdiParent's client area. A 1000x700 parent and this 482x240 form
        /// give (259, 230). A parent smaller than the form gives negative coordinates. With no
        /// parent the form goes to (50, 50).
        /// </summary>
        public void SetLocation() {
            if (mdiParent == null) {
                Location = new Point(50, 50);
            }
            else {
                int x = (mdiParent.ClientSize.Width - ClientSize.Width)/2;
                int y = (mdiParent.ClientSize.Height - ClientSize.Height)/2;
                Location = new Point(x, y);
            }
        }
        #endregion
    }
}
