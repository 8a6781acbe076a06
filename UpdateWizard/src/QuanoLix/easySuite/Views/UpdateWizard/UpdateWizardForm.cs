/*
 * Runs the update wizard as a single-instance Windows Forms application and serves as the host
 * window that the wizard's individual steps drive. Main registers crash handlers, then either
 * starts the form or brings an already running copy to the front. On load, the form gives its
 * label, progress bar and itself to an UpdateManager built for one module ID. It then creates the
 * Welcome step and passes its controls and state to that step through SetVariables. From then on,
 * the Back and Next buttons forward each click to whichever step is current. Most other methods
 * wrap UpdateManager calls and return empty or false results when no manager is set.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.UpdateController;
using QuanoLix.easySuite.Views.UnhandledExceptionView;

namespace QuanoLix.easySuite.Views.UpdateWizard
{
    public class UpdateWizardForm : System.Windows.Forms.Form
    {
        #region A. Declarations

        #region 1. Constants
        /// <summary>
        /// Module name passed to ErrorLogger.LogError by the handlers here, so log entries can be
        /// traced back to this form.
        /// </summary>
        private const string MODULENAME = "UpdateWizardForm.cs";
        public const int SW_SHOWNORMAL = 1;
        /// <summary>
        /// Passed to ShowWindow in Main to show an already running instance maximized.
        /// </summary>
        public const int SW_SHOWMAXIMIZED = 3;
        #endregion 1. Constants

        #region 2. Resource Variables

        /// <summary>
        /// Created in every constructor, so it already exists when Form_Load calls
        /// InitializeVariables and SetUpgradeVariables.
        /// </summary>
        public QuanoLix.easySuite.Controllers.UpdateController.UpdateManager updateManager;
        /// <summary>
        /// The Welcome step created in Form_Load; its currentUpdateWizard field is the step that
        /// the Back and Next handlers forward clicks to.
        /// </summary>
        public IUpdateWizard updateWizard;

        public IUpdateWizard.UpdateWizardFormType currentFormType;
        public UpdateWizard_Welcome welcomeForm;
        public UpdateWizard_BackupUserDataFiles backupUserDataFilesForm;
        public UpdateWizard_UpdateSystemFiles updateSystemFilesForm;
        public UpdateWizard_UpdateUserDataFiles updateUserDataFilesForm;
        public UpdateWizard_RunSetup runSetup;
        public UpdateWizard_Download downloadForm;
        public UpdateWizard_UnzipFile unzipFileForm;
        public UpdateWizard_UpgradeNotAllowed upgradeNotAllowedForm;
        public UpdateWizard_Problem problemForm;
        public UpdateWizard_Congrats congratsForm;
        #endregion 2. Resource Variables



        /// <summary>
        /// Filled by SetDelimiters from the string delimiter fields below, so they can be passed to
        /// String.Split.
        /// </summary>
        public char[] charDashDelimiter;
        public char[] charPeriodDelimiter;
        public char[] charSpecialDelimiter;
        public char[] charSlashDelimiter;

        #region 3. Controls
        private System.Windows.Forms.PictureBox pictureBoxTop;
        public System.Windows.Forms.Panel panelLeftSide;
        public System.Windows.Forms.Panel panelDetails;
        public System.Windows.Forms.Label labelTitle;
        public System.Windows.Forms.Panel panelLine1;
        public System.Windows.Forms.Label labelDescription;
        public System.Windows.Forms.Label labelCurrentProcess;
        public System.Windows.Forms.Panel panelLine5;
        public System.Windows.Forms.Button buttonBack;
        public System.Windows.Forms.Button buttonNext;
        public System.Windows.Forms.CheckBox checkBoxOpenProgram;
        private System.Windows.Forms.Button button1;
        public System.Windows.Forms.ProgressBar progressBar;
        #endregion 3. Controls

        #region 4. Variables
        /// <summary>
        /// Instance logger used by Form_Load; the static handlers create their own because they
        /// cannot reach this field.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();
        public Point currentLocation = new Point(0, 0);
        public bool upgradeNeeded = false;
        public bool eligibleForUpgrade = false;
        public bool isCancelling = false;
        public string message = "";
        public string errorMessage = "";
        public string buttonText_Back = "<< &Back";
        public string buttonText_Next = "&Next >>";
        public string buttonText_Finish = "&Finish";
        /// <summary>
        /// Ends with a backslash so a file name can be appended directly, as ValidateFileExistence
        /// and RunFile expect.
        /// </summary>
        public string defaultDownloadFolderName = "C:\\Temp\\EasyOrganizerSuite\\";
        /// <summary>
        /// Copied into each step by SetVariables; Form_Load sets Welcome to BackupUserDataFiles
        /// before the first step loads.
        /// </summary>
        public IUpdateWizard.UpdateWizardFormType formType_From = IUpdateWizard.UpdateWizardFormType.None;
        public IUpdateWizard.UpdateWizardFormType formType_To = IUpdateWizard.UpdateWizardFormType.None;
        public string dashDelimiter = "-";
        public string periodDelimiter = ".";
        public string specialDelimiter = "x;x";
        public string slashDelimiter = "-";
        /// <summary>
        /// Defaults to 1, the module the parameterless constructor (the one Main uses) builds its
        /// UpdateManager for.
        /// </summary>
        public int currentModuleID = 1;
        public string latestVersion = "";
        /// <summary>
        /// Set by IsNewerVersionAvailable from updateManager.hasProblem; when true, errorMessage
        /// holds the manager's message.
        /// </summary>
        public bool hasProblem = false;
        public System.ComponentModel.Container components = null;
        #endregion 4. Variables

        #endregion A. Declarations



        #region B. Constructors

        /// <summary>
        /// Uses the default module ID 1 for the UpdateManager, and leaves the start position as set
        /// in InitializeComponent.
        /// </summary>
        public UpdateWizardForm()
        {
            InitializeComponent();
            SetDelimiters();
            updateManager = new QuanoLix.easySuite.Controllers.UpdateController.UpdateManager(currentModuleID);
        }

        /// <summary>
        /// Stores the module ID before building the UpdateManager so that the field and the manager
        /// refer to the same module.
        /// </summary>
        public UpdateWizardForm(int moduleid)
        {
            InitializeComponent();
            SetDelimiters();
            this.currentModuleID = moduleid;

            updateManager = new QuanoLix.easySuite.Controllers.UpdateController.UpdateManager(moduleid);
        }

        /// <summary>
        /// Setting StartPosition to Manual keeps this location; SetLocation only moves the form to
        /// (50, 50) when the position is not Manual.
        /// </summary>
        public UpdateWizardForm(int moduleid, Point location)
        {
            InitializeComponent();
            SetDelimiters();
            this.currentModuleID = moduleid;

            this.StartPosition = FormStartPosition.Manual;
            this.Location = location;

            updateManager = new QuanoLix.easySuite.Controllers.UpdateController.UpdateManager(moduleid);
        }
        #endregion B. Constructors



        #region C. Dispose

        /// <summary>
        /// Disposes the designer component container, then lets the base form dispose its child
        /// controls.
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

        #endregion C. Dispose



        #region D. InitializeComponent

        /// <summary>
        /// Builds the controls and places them inside panelDetails. The form is TopMost with no
        /// maximize or minimize box and scales by font. Back, Next, the picture's double-click and
        /// Load are wired to the handlers below; the Uninstall button and progress bar start
        /// hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateWizardForm));
            this.pictureBoxTop = new System.Windows.Forms.PictureBox();
            this.panelLeftSide = new System.Windows.Forms.Panel();
            this.panelDetails = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.checkBoxOpenProgram = new System.Windows.Forms.CheckBox();
            this.panelLine5 = new System.Windows.Forms.Panel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.panelLine1 = new System.Windows.Forms.Panel();
            this.labelCurrentProcess = new System.Windows.Forms.Label();
            this.buttonBack = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTop)).BeginInit();
            this.panelDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxTop
            // 
            this.pictureBoxTop.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBoxTop.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxTop.Image")));
            this.pictureBoxTop.Location = new System.Drawing.Point(0, 3);
            this.pictureBoxTop.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pictureBoxTop.Name = "pictureBoxTop";
            this.pictureBoxTop.Size = new System.Drawing.Size(135, 92);
            this.pictureBoxTop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxTop.TabIndex = 18;
            this.pictureBoxTop.TabStop = false;
            this.pictureBoxTop.DoubleClick += new System.EventHandler(this.pictureBoxTop_DoubleClick);
            // 
            // panelLeftSide
            // 
            this.panelLeftSide.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(121)))), ((int)(((byte)(96)))), ((int)(((byte)(118)))));
            this.panelLeftSide.Location = new System.Drawing.Point(0, 92);
            this.panelLeftSide.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panelLeftSide.Name = "panelLeftSide";
            this.panelLeftSide.Size = new System.Drawing.Size(135, 277);
            this.panelLeftSide.TabIndex = 1;
            // 
            // panelDetails
            // 
            this.panelDetails.BackColor = System.Drawing.SystemColors.Control;
            this.panelDetails.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelDetails.Controls.Add(this.button1);
            this.panelDetails.Controls.Add(this.checkBoxOpenProgram);
            this.panelDetails.Controls.Add(this.panelLine5);
            this.panelDetails.Controls.Add(this.progressBar);
            this.panelDetails.Controls.Add(this.labelTitle);
            this.panelDetails.Controls.Add(this.labelDescription);
            this.panelDetails.Controls.Add(this.panelLine1);
            this.panelDetails.Controls.Add(this.labelCurrentProcess);
            this.panelDetails.Controls.Add(this.buttonBack);
            this.panelDetails.Controls.Add(this.buttonNext);
            this.panelDetails.Location = new System.Drawing.Point(135, 0);
            this.panelDetails.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panelDetails.Name = "panelDetails";
            this.panelDetails.Size = new System.Drawing.Size(595, 367);
            this.panelDetails.TabIndex = 2;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(16, 320);
            this.button1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(112, 35);
            this.button1.TabIndex = 48;
            this.button1.Text = "Uninstall";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // checkBoxOpenProgram
            // 
            this.checkBoxOpenProgram.Location = new System.Drawing.Point(60, 209);
            this.checkBoxOpenProgram.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.checkBoxOpenProgram.Name = "checkBoxOpenProgram";
            this.checkBoxOpenProgram.Size = new System.Drawing.Size(336, 37);
            this.checkBoxOpenProgram.TabIndex = 47;
            this.checkBoxOpenProgram.Text = "Open easythreads";
            this.checkBoxOpenProgram.Visible = false;
            // 
            // panelLine5
            // 
            this.panelLine5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.panelLine5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLine5.Enabled = false;
            this.panelLine5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.panelLine5.Location = new System.Drawing.Point(12, 295);
            this.panelLine5.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panelLine5.Name = "panelLine5";
            this.panelLine5.Size = new System.Drawing.Size(562, 4);
            this.panelLine5.TabIndex = 40;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 211);
            this.progressBar.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(564, 35);
            this.progressBar.TabIndex = 46;
            this.progressBar.Visible = false;
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(12, 12);
            this.labelTitle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(564, 37);
            this.labelTitle.TabIndex = 3;
            this.labelTitle.Text = "Update Wizard";
            // 
            // labelDescription
            // 
            this.labelDescription.Location = new System.Drawing.Point(12, 49);
            this.labelDescription.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(564, 49);
            this.labelDescription.TabIndex = 4;
            this.labelDescription.Text = "Click the Next button to proceed.";
            // 
            // panelLine1
            // 
            this.panelLine1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.panelLine1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLine1.Enabled = false;
            this.panelLine1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.panelLine1.Location = new System.Drawing.Point(12, 98);
            this.panelLine1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panelLine1.Name = "panelLine1";
            this.panelLine1.Size = new System.Drawing.Size(562, 4);
            this.panelLine1.TabIndex = 5;
            // 
            // labelCurrentProcess
            // 
            this.labelCurrentProcess.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCurrentProcess.Location = new System.Drawing.Point(12, 111);
            this.labelCurrentProcess.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelCurrentProcess.Name = "labelCurrentProcess";
            this.labelCurrentProcess.Size = new System.Drawing.Size(564, 172);
            this.labelCurrentProcess.TabIndex = 45;
            this.labelCurrentProcess.Text = "This program will update Easy Organizer Suite™ to the latest version.  Click the " +
    "Next button below to begin.";
            // 
            // buttonBack
            // 
            this.buttonBack.Location = new System.Drawing.Point(336, 320);
            this.buttonBack.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(112, 35);
            this.buttonBack.TabIndex = 43;
            this.buttonBack.Text = "<< &Back";
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Location = new System.Drawing.Point(456, 320);
            this.buttonNext.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(112, 35);
            this.buttonNext.TabIndex = 44;
            this.buttonNext.Text = "&Next >>";
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // UpdateWizardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(723, 369);
            this.Controls.Add(this.pictureBoxTop);
            this.Controls.Add(this.panelLeftSide);
            this.Controls.Add(this.panelDetails);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateWizardForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Update Wizard";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTop)).EndInit();
            this.panelDetails.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion D. InitializeComponent

        #region E. Main
        /// <summary>
        /// Win32 call used by Main to restore or maximize another instance's main window.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Win32 call used by Main to give keyboard focus to the other instance once it is shown.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
        /// <summary>
        /// Windows Forms needs the entry thread to be single-threaded apartment for its controls
        /// and dialogs.
        /// </summary>
        [System.STAThread]
        public static void Main()
        {
            try
            {
                // All three handlers are registered before any window exists, because
                // SetUnhandledExceptionMode throws once a control has been created.
                Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
                // With CatchException, exceptions on the UI thread go to
                // Application_ThreadException instead of straight to the AppDomain handler.
                Application.SetUnhandledExceptionMode(System.Windows.Forms.UnhandledExceptionMode.CatchException); 
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(LastChanceHandler);
                // The result includes this process, so a count above one means another copy with
                // the same process name is running.
                Process[] p = System.Diagnostics.Process.GetProcessesByName(System.Diagnostics.Process.GetCurrentProcess().ProcessName);
                if (p.Length > 1)
                {
                    Process current = Process.GetCurrentProcess();
                    // A process name ending in .vshost always starts its own form, even when other
                    // copies exist.
                    if (current.ProcessName.EndsWith(".vshost"))
                    {
                        Application.Run(new UpdateWizardForm());
                    }
                    else
                    {
                        // Activates only the first other instance found; this copy then exits
                        // without creating a form.
                        foreach (Process process in Process.GetProcessesByName(current.ProcessName))
                        {
                            // Ignore the current process
                            if (process.Id != current.Id)
                            {
                                // The window is shown maximized before it is brought to the
                                // foreground.
                                ShowWindow(process.MainWindowHandle, SW_SHOWMAXIMIZED);
                                // Activate the window.
                                SetForegroundWindow(process.MainWindowHandle);
                                break;
                            }
                        }
                        Application.Exit();
                    }
                }
                else
                {
                    Application.Run(new UpdateWizardForm());
                }
            }
            catch (System.ObjectDisposedException oEx)
            {
                // An ObjectDisposedException ends Main quietly; it is not logged and does not
                // reach LastChanceHandler.
                string strMessage = oEx.Message;
                string strStackTrace = oEx.StackTrace;
            }
            catch (System.Exception appEx)
            {
                // Calls the AppDomain handler directly with IsTerminating true, so the crash
                // dialog is shown and the process exits.
                UpdateWizardForm.LastChanceHandler(new object(), new System.UnhandledExceptionEventArgs(appEx, true));
            }
        }

        #endregion E. Main

        #region F. EVENTS

        /// <summary>
        /// Logs the exception, and shows the crash dialog only when the runtime reports that the
        /// process is terminating. The finally block always calls Environment.Exit(0), so the
        /// process ends with code 0 even for non-terminating reports. If logging or the dialog
        /// fails, that second exception is logged with MODULENAME before the exit.
        /// </summary>
        private static void LastChanceHandler(object sender, UnhandledExceptionEventArgs args)
        {
            ErrorLogger errorLogger = new ErrorLogger();
            try
            {
                Exception e = (Exception)args.ExceptionObject;

                errorLogger.LogError("", "", "UNHANDLED EXCEPTION: " + e.Message + System.Environment.NewLine + "Exception String: " + e.ToString(), e.StackTrace, e);

                if (args.IsTerminating)
                {
                    errorLogger.LogError("", "", "The application is terminating.", "", e);

                    using (UnhandledExceptionView.UnhandledException unhandledExceptionForm = new UnhandledException("Update Wizard", "Update.exe"))
                    {
                        unhandledExceptionForm.ShowDialog();
                    }
                }
                else
                {
                    errorLogger.LogError("", "", "The application is not terminating.", "", e);
                }
            }
            catch(Exception ex)
            {
                errorLogger.LogError(MODULENAME, "LastChanceHandler()", "UNHANDLED EXCEPTION in unhandled exception handler: " + ex.Message + System.Environment.NewLine + "Exception String: " + ex.ToString(), ex.StackTrace, ex);
            }
            finally
            {
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Handles UI-thread exceptions, including the test exception from
        /// pictureBoxTop_DoubleClick. It logs the exception, shows the crash dialog and then always
        /// exits with code 0. If the dialog itself throws, the original exception is logged again
        /// with the module and method name.
        /// </summary>
        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs t)
        {
            ErrorLogger errorLogger = new ErrorLogger();
            try
            {
                Exception ex = t.Exception;

                errorLogger.LogError("", "", "UNHANDLED EXCEPTION: " + ex.Message + System.Environment.NewLine + "Exception String: " + ex.ToString(), ex.StackTrace, ex);

                using (UnhandledExceptionView.UnhandledException unhandledExceptionForm = new UnhandledException("Update Wizard", "Update.exe"))
                {
                    unhandledExceptionForm.ShowDialog();
                }
            }
            catch
            {
                errorLogger.LogError(MODULENAME, "Application_ThreadException()", "UNHANDLED EXCEPTION in Application_ThreadException: " + t.Exception.Message + System.Environment.NewLine + "Exception String: " + t.Exception.ToString(), t.Exception.StackTrace, t.Exception);
            }
            finally
            {
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Startup order matters. InitializeVariables hands the label and progress bar to
        /// updateManager before the welcome step is built, so the version checks can already report
        /// progress. SetLocation places the form at (50, 50) unless a location was passed to the
        /// constructor.
        /// </summary>
        public virtual void Form_Load(Object sender, EventArgs e)
        {
            try
            {
                InitializeVariables();
                SetLocation();

                // The Welcome step receives this form so it can call back into it; the From and To
                // values set next are what SetVariables copies into it.
                updateWizard = new UpdateWizard_Welcome(currentModuleID, this);
                formType_From = IUpdateWizard.UpdateWizardFormType.Welcome;
                formType_To = IUpdateWizard.UpdateWizardFormType.BackupUserDataFiles;

                // Must run before the step's Form_Load, because the step works through the shared
                // controls and updateManager that this call assigns.
                SetVariables(updateWizard);
                updateWizard.Form_Load(sender, e);

                // Makes the form visible, raises it and repaints it, so the welcome content set by
                // the step appears at once.
                this.Visible = true;
                this.BringToFront();
                this.Refresh();
            }
            catch (System.Exception ex)
            {
                errorLogger.LogError(MODULENAME, "IForm_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Hides the form first, then repaints the owner, if there is one, so no leftover image of
        /// this window remains on it.
        /// </summary>
        public virtual void Form_Closing(Object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.Visible = false;

            if (Owner != null)
            {
                Owner.Refresh();
            }
        }

        public virtual void buttonBack_Click(object sender, EventArgs e)
        {
            // Form_Load sets formType_From to Welcome, so the form closes here only when it is
            // still None, for example if loading failed before that assignment.
            if (formType_From == IUpdateWizard.UpdateWizardFormType.None)
            {
                Close();
            }
            else
            {
                if (updateWizard != null)
                {
                    if (updateWizard.currentUpdateWizard != null)
                    {
                        // The current step hides its own controls before running its Back logic,
                        // so the next step starts from a cleared panel.
                        updateWizard.currentUpdateWizard.HideControls();
                        updateWizard.currentUpdateWizard.buttonBack_Click(sender, e);
                    }
                }
            }
        }

        /// <summary>
        /// Switches to wait mode with both buttons disabled, runs the current step's Next logic,
        /// and then switches back to the default cursor. If updateWizard or its current step is
        /// null, the form stays in wait mode.
        /// </summary>
        public virtual void buttonNext_Click(object sender, EventArgs e)
        {
            bool showDefaultMode = false;
            bool setButtons = true;
            SetMode(showDefaultMode, setButtons);
            if (updateWizard != null)
            {
                if (updateWizard.currentUpdateWizard != null)
                {
                    updateWizard.currentUpdateWizard.HideControls();
                    updateWizard.currentUpdateWizard.buttonNext_Click(sender, e);

                    // currentUpdateWizard is read again after the click. If it now points to a
                    // Welcome, Problem or Congrats step, the buttons keep whatever state that step
                    // set; otherwise both are re-enabled.
                    if (updateWizard.currentUpdateWizard.currentFormType == IUpdateWizard.UpdateWizardFormType.Welcome || updateWizard.currentUpdateWizard.currentFormType == IUpdateWizard.UpdateWizardFormType.Problem || updateWizard.currentUpdateWizard.currentFormType == IUpdateWizard.UpdateWizardFormType.Congrats)
                    {
                        setButtons = false;
                    }
                    else
                    {
                        setButtons = true;
                    }

                    showDefaultMode = true;
                    SetMode(showDefaultMode, setButtons);
                }
            }
        }

        /// <summary>
        /// Test hook: choosing OK throws an exception on the UI thread, which
        /// Application_ThreadException logs before exiting the process.
        /// </summary>
        private void pictureBoxTop_DoubleClick(object sender, EventArgs e)
        {
            string strMessage = "This will throw a NullReferenceException.  This is used for testing purposes only.  If you press the OK button, the program will abruptly end and you will lose any and all unsaved data.  Proceed at your own risk.";
            string strCaption = "TEST NullReferenceException";
            System.Windows.Forms.DialogResult fsResult = System.Windows.Forms.MessageBox.Show(this, strMessage, strCaption, MessageBoxButtons.OKCancel);
            if (fsResult == DialogResult.OK)
            {
                throw new NullReferenceException();
            }
        }

        #endregion F. EVENTS

        #region G. Functions

        #region 1. Set items
        /// <summary>
        /// The upgrade checks run first. The label, progress bar and form are then given to
        /// updateManager so it can report progress directly on this window.
        /// </summary>
        public virtual void InitializeVariables()
        {
            SetUpgradeVariables();
            if (updateManager != null)
            {
                updateManager.labelCurrentProcess = this.labelCurrentProcess;
                updateManager.progressBar = this.progressBar;
                updateManager.updateWizardForm = this;
            }
        }

        /// <summary>
        /// Eligibility is queried only when an upgrade is needed; otherwise eligibleForUpgrade
        /// keeps its current value, false unless set elsewhere.
        /// </summary>
        public void SetUpgradeVariables()
        {
            if (updateManager != null)
            {
                upgradeNeeded = updateManager.isUpgradeNeeded();
                if (upgradeNeeded)
                {
                    eligibleForUpgrade = updateManager.isEligibleForUpgrade();
                }
            }
        }

        /// <summary>
        /// With module name N, description D and home URL U, the title becomes "Welcome to N - D."
        /// and the window caption becomes N. Any value missing because updateManager is null shows
        /// as empty text.
        /// </summary>
        public virtual void SetTitles()
        {
            string strModuleName = GetModuleName();
            string strModuleDescription = GetModuleDescription();
            string strWebsiteHomeUrl = GetWebsiteHomeUrl();
            this.labelTitle.Text = "Welcome to " + strModuleName + " - " + strModuleDescription + ".";
            this.labelDescription.Text = "There are different editions of " + strModuleName + ".  Please go to the website (" + strWebsiteHomeUrl + ") for more information about Editions.";
            this.Text = strModuleName;
        }

        /// <summary>
        /// ToCharArray splits each delimiter into single characters. The three-character special
        /// delimiter becomes three separators, so Split on it breaks the text at every one of those
        /// characters, not at the whole sequence.
        /// </summary>
        public void SetDelimiters()
        {
            charPeriodDelimiter = periodDelimiter.ToCharArray();
            charDashDelimiter = dashDelimiter.ToCharArray();
            charSpecialDelimiter = specialDelimiter.ToCharArray();
            charSlashDelimiter = slashDelimiter.ToCharArray();
        }

        /// <summary>
        /// Gives the step the same control instances, so changes it makes appear on this form. The
        /// changeable values are copied at call time, so later edits to this form's latestVersion
        /// or message do not reach the step. A null step is ignored.
        /// </summary>
        public void SetVariables(IUpdateWizard currentWizard)
        {
            if (currentWizard != null)
            {
                currentWizard.formType_From = formType_From;
                currentWizard.formType_To = formType_To;

                // Variables that do not change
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
                currentWizard.checkBoxOpenProgram = checkBoxOpenProgram;

                // Variables that may change
                currentWizard.currentModuleID = currentModuleID;
                currentWizard.latestVersion = latestVersion;
                currentWizard.message = message;
                currentWizard.updateWizardForm = this;
                currentWizard.updateManager = updateManager;
                // The step is set as its own current step, which is what the Back and Next
                // handlers forward clicks to.
                currentWizard.currentUpdateWizard = currentWizard;
            }
        }
        #endregion 1. Set items

        #region 2. Validation functions
        public virtual bool validateForm()
        {
            bool bolValidated = true;
            string strErrorMessage = "";

            if (strErrorMessage != "")
            {
                if (updateManager != null)
                {
                    updateManager.DisplayMessage(strErrorMessage, MessageBoxButtons.OK);
                }
            }

            return bolValidated;
        }
        #endregion 2. Validation functions

        #region 3. Set Mode
        /// <summary>
        /// Shortcut that always lets the mode change affect the Back and Next buttons.
        /// </summary>
        public void SetMode(bool defaultMode)
        {
            bool setButtons = true;
            SetMode(defaultMode, setButtons);
        }

        /// <summary>
        /// false means busy: wait cursor and, if setButtons is true, both buttons disabled; true
        /// restores the default cursor and re-enables them. When setButtons is false, the buttons
        /// keep their current state.
        /// </summary>
        public void SetMode(bool defaultMode, bool setButtons)
        {
            if (defaultMode)
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;

                if (setButtons)
                {
                    buttonBack.Enabled = true;
                    buttonNext.Enabled = true;
                }
            }
            else
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                if (setButtons)
                {
                    buttonBack.Enabled = false;
                    buttonNext.Enabled = false;
                }

            }
            // Refresh repaints immediately, so the cursor and button changes are visible before
            // the step's work runs on the UI thread.
            this.Refresh();
        }

        #endregion 3. Set Mode

        #region 4. Do File Stuffs
        /// <summary>
        /// The path is plain concatenation, so filePath needs a trailing separator: a folder path
        /// ending with a backslash plus "a.zip" forms a full path. Returns false when there is no
        /// updateManager.
        /// </summary>
        public bool ValidateFileExistence(string filePath, string fileName)
        {
            bool bolExists = false;

            if (updateManager != null)
            {
                if (updateManager.IsExistingFile(filePath + fileName))
                {
                    bolExists = true;
                }
            }

            return bolExists;
        }

        /// <summary>
        /// Returns true whenever Start does not throw; exceptions from Start reach the caller. With
        /// waitForExit set, the UI thread blocks until the child process ends. Leaving the using
        /// block releases the Process object but does not stop the child.
        /// </summary>
        public bool RunFile(string filePath, string fileName, string arguments, bool hidden, bool waitForExit)
        {
            bool bolRun = false;

            using (Process p = new Process())
            {
                p.StartInfo.FileName = filePath + fileName;
                p.StartInfo.Arguments = arguments;

                if (hidden)
                {
                    p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                }

                p.Start();

                if (waitForExit)
                {
                    p.WaitForExit();
                }
            }

            bolRun = true;
            return bolRun;
        }
        #endregion 4. Do File Stuffs

        #region 5. GET Stuffs
        /// <summary>
        /// Like the other getters here, it returns an empty result when updateManager is null
        /// instead of throwing.
        /// </summary>
        public string GetProductCode(int productCodeType)
        {
            string strProductCode = "";

            if (updateManager != null)
            {
                strProductCode = updateManager.GetProductCode(productCodeType);
            }

            return strProductCode;
        }

        /// <summary>
        /// Month and day are not zero-padded, so month 3 and day 7 give "3/7/" followed by the
        /// year.
        /// </summary>
        public string FormatDate(DateTime dateTime)
        {
            string strMonth = dateTime.Month.ToString();
            string strDay = dateTime.Day.ToString();
            string strYear = dateTime.Year.ToString();

            string strReturn = strMonth + "/" + strDay + "/" + strYear;
            return strReturn;
        }

        /// <summary>
        /// Convert.ToInt32 throws on text that is empty, non-numeric or outside the int range. So
        /// "12" gives true, while "1a", "" and "2147483648" give false.
        /// </summary>
        public bool IsNumber(string strNumber)
        {
            try
            {
                int num = Convert.ToInt32(strNumber);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Runs MsiExec from the system folder with /x and /qn, meaning uninstall with no user
        /// interface, for the product code held in strGUID. It is hidden and does not wait for the
        /// uninstall to finish.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            string strGUID = "{615BFDB4-18F6-4F0D-9057-3FF1235E60A4}";
            System.Diagnostics.Process p = new System.Diagnostics.Process();

            p.StartInfo.FileName = System.Environment.SystemDirectory + "\\MsiExec.exe";
            p.StartInfo.Arguments = "/x " + strGUID + " /qn ";
            p.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            p.Start();
        }

        /// <summary>
        /// Read before the null check in IsNewerVersionAvailable; it returns "" when there is no
        /// updateManager.
        /// </summary>
        public string GetUserVersion()
        {
            string strUserVersion = "";
            if (updateManager != null)
            {
                strUserVersion = updateManager.GetUserVersion();
            }
            return strUserVersion;
        }

        public string GetUserBuild()
        {
            string strUserBuild = "";
            if (updateManager != null)
            {
                strUserBuild = updateManager.GetUserBuild();
            }
            return strUserBuild;
        }

        /// <summary>
        /// Only the first dot-separated part, the major version, is compared. User version "3.2"
        /// against latest "4.0" gives 3 &lt; 4, so true; "3.2" against "3.9" gives false. If either
        /// part is not a number, for example an empty user version, the result is false. On a
        /// reported problem, errorMessage is copied and eligibleForUpgrade is left unchanged.
        /// </summary>
        public bool IsNewerVersionAvailable()
        {
            bool bolNewerVersionFound = false;
            string strDelimiter = ".";
            char[] periodDelimiter = strDelimiter.ToCharArray();
            int versionCheckFlag = 0; // 0=MajorVersion, 1=MinorVersion, 2=BuildVersion, 3=RevisionNumber, e.g.[0].[1].[2].[3]
            string stringUserVersion = GetUserVersion();

            if (updateManager != null)
            {
                // The checks that follow read hasProblem, latestVersion, isUpdateAllowed and
                // errorMessage from updateManager after this call returns.
                bool response = updateManager.isUpdateAvailable();
                this.hasProblem = updateManager.hasProblem;
                if (!this.hasProblem)
                {
                    string[] strUserVerArray = stringUserVersion.Split(periodDelimiter);
                    string[] strLatestVerArray = updateManager.latestVersion.Split(periodDelimiter);
                    if (IsNumber(strUserVerArray[versionCheckFlag]) && IsNumber(strLatestVerArray[versionCheckFlag]))
                    {
                        if (Convert.ToInt32(strUserVerArray[versionCheckFlag]) < Convert.ToInt32(strLatestVerArray[versionCheckFlag]))
                        {
                            bolNewerVersionFound = true;
                        }
                    }
                    this.eligibleForUpgrade = updateManager.isUpdateAllowed;
                }
                else
                {
                    this.errorMessage = updateManager.errorMessage;
                }
            }

            return bolNewerVersionFound;
        }

        public string GetProgramName()
        {
            string strProgramName = "";

            if (updateManager != null)
            {
                strProgramName = updateManager.GetProgramName();
            }

            return strProgramName;
        }

        public string GetWebsite_DownloadUpgrade()
        {
            string strWebsite = "";
            if (updateManager != null)
            {
                strWebsite = updateManager.GetWebsite_DownloadUpgrade();
            }
            return strWebsite;
        }

        public string GetWebsiteHomeUrl()
        {
            string strWebsiteHomeUrl = "";
            if (updateManager != null)
            {
                strWebsiteHomeUrl = updateManager.GetWebsiteHomeUrl();
            }
            return strWebsiteHomeUrl;
        }

        public string GetFileName(string valueName)
        {
            string strFileName = "";

            if (updateManager != null)
            {
                strFileName = updateManager.GetFileName(valueName);
            }

            return strFileName;
        }

        /// <summary>
        /// Returns null, not an empty row, when there is no updateManager; callers must check
        /// before indexing it.
        /// </summary>
        public DataRow GetModuleDataRow()
        {
            DataRow drModule = null;

            if (updateManager != null)
            {
                drModule = updateManager.GetModuleDataRow(currentModuleID);
            }

            return drModule;
        }

        /// <summary>
        /// Looks the name up for the module ID this form was built with, which SetTitles uses for
        /// both the heading and the window caption.
        /// </summary>
        public string GetModuleName()
        {
            string strModuleName = "";

            if (updateManager != null)
            {
                strModuleName = updateManager.GetModuleName(currentModuleID);
            }

            return strModuleName;
        }

        public string GetModuleDescription()
        {
            string strModuleDescription = "";

            if (updateManager != null)
            {
                strModuleDescription = updateManager.GetModuleDescription(currentModuleID);
            }

            return strModuleDescription;
        }
        #endregion 5. GET Stuffs


        /// <summary>
        /// Fixed screen position. It is applied on load unless the constructor set a location.
        /// </summary>
        public void SetLocation()
        {
            if (this.StartPosition != FormStartPosition.Manual)
            {
                this.Location = new Point(50, 50);
            }
        }
        #endregion G. Functions

        #region H. Enums
        /// <summary>
        /// This enum is nested in the form, but the fields and handlers here use
        /// IUpdateWizard.UpdateWizardFormType, a separate type, so the two cannot be used
        /// interchangeably without conversion.
        /// </summary>
        public enum UpdateWizardFormType
        {
            None,
            Welcome,
            Download,
            Unzip,
            BackupUserDataFiles,
            UpdateSystemFiles,
            UpdateUserDataFiles,
            UpdateThreadCharts,
            NoUpdates,
            UpgradeNotAllowed,
            Problem,
            Congrats,
            RunSetup
        }
        #endregion H. Enums
    }
}
