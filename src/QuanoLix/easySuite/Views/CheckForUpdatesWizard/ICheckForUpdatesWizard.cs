/*
 * Base class for the pages of a check-for-updates wizard, and the navigator between them. One set
 * of controls is shared by every page: SetVariables hands these references, plus the update
 * results and the manager, from the page being left to a newly built page, and points the host
 * form at that page. Each Open method builds a page, records where Back (formType_From) and Next
 * (formType_To) lead, copies state into the page and calls its Form_Load. Form_Load runs
 * InitializeVariables, SetControls, SetTitles and then the layout pass, in that order. Most query
 * methods forward to CheckForUpdatesManager and return a fixed default when no manager is set.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CheckForUpdatesController;
using QuanoLix.easySuite.Controllers.Logger;

namespace QuanoLix.easySuite.Views.CheckForUpdatesWizard
{
	public class ICheckForUpdatesWizard
	{
		#region "class variables"
        private const string MODULENAME = "ICheckForUpdatesWizard.cs";
        /// <summary>
        /// Receives every exception caught in Form_Load and Form_Resize, tagged with MODULENAME and
        /// the method name.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();
        /// <summary>
        /// Created by every constructor and passed on unchanged by SetVariables, so all pages of
        /// one run share one manager and the results it holds.
        /// </summary>
        public CheckForUpdatesManager checkForUpdatesManager;

        /// <summary>
        /// Host window that owns the shared controls; Refresh, Close, CloseOwner and SetMode do
        /// nothing while it is null.
        /// </summary>
        public CheckForUpdatesWizardForm checkForUpdatesWizardForm;
        /// <summary>
        /// Page that currently drives the wizard; the Open methods set it, and SetVariables points
        /// a new page at itself.
        /// </summary>
        public ICheckForUpdatesWizard currentCheckForUpdatesWizard;

        public Form mdiParent;

		/// <summary>
		/// Page identifiers used in formType_From and formType_To; OpenPreviousForm and
		/// OpenNextForm switch on them to choose the page to build.
		/// </summary>
		public enum CheckForUpdatesWizardFormType : int
		{
            None = 0,
            Welcome = 1,
            Download = 2,
            NoUpdates = 3,
            UpdatesNotAllowed = 4,
            Problem = 5,
            RunUpdate = 6,
            UnzipFile = 7
		}
        /// <summary>
        /// Passed as the Back target by the NoUpdates, UpdatesNotAllowed, RunUpdate and Problem
        /// branches of OpenPreviousForm and OpenNextForm; nothing in this class sets it, so it
        /// stays None unless a page assigns it.
        /// </summary>
        public CheckForUpdatesWizardFormType currentFormType;

        /// <summary>
        /// GetServiceAgreementType casts the manager's integer to this enum, so a value outside 0
        /// to 3 becomes an unnamed enum value rather than an error.
        /// </summary>
        public enum ServiceAgreementType : int
        {
            None = 0,
            Gold = 1,
            Silver = 2,
            Bronze = 3
        }

        /// <summary>
        /// Each Open method drops the old reference and builds a new page, so a page never keeps
        /// state from an earlier visit except what SetVariables copies in.
        /// </summary>
        public CheckForUpdatesWizard_Welcome welcomeForm;
        public CheckForUpdatesWizard_Welcome welcome_AutoCheckForm;

        public CheckForUpdatesWizard_Download downloadForm;

        public CheckForUpdatesWizard_UnzipFile unzipFileForm;

        public CheckForUpdatesWizard_RunUpdate runUpdateForm;
        public CheckForUpdatesWizard_NoUpdates noUpdatesForm;

        public CheckForUpdatesWizard_UpdatesNotAllowed updatesNotAllowedForm;

        public CheckForUpdatesWizard_Problem problemForm;

        /// <summary>
        /// Used only by the six-argument constructor, which passes them to the manager;
        /// SetVariables does not copy them to later pages.
        /// </summary>
        public UpdateDAO.Config_System config_System;
        public ConfigDAO.Preference systemPreference;
        public DataTable licensesDataTable;
        public DataTable usersDataTable;

        //  display panels
        public PictureBox pictureBoxTop;
        /// <summary>
        /// Shared layout controls; SetVariables copies these references to each new page, and
        /// panelDetails_Resize reads them with no null checks.
        /// </summary>
        public Panel panelLeftSide;
        public Panel panelDetails;
        public Label labelTitle;
        public Panel panelLine1;
        public Label labelDescription;
        public Label labelCurrentProcess;
        public Panel panelLine5;

        //  buttons
        public Button buttonTestBack;
        /// <summary>
        /// buttonBack and buttonNext are copied by SetVariables; buttonTestBack and buttonTestNext
        /// are not.
        /// </summary>
        public Button buttonTestNext;
        public Button buttonBack;
        public Button buttonNext;

        /// <summary>
        /// SetVariables does not copy these four option controls, so they are null on a new page
        /// unless that page sets them, which is why HideControls checks each one.
        /// </summary>
        public RadioButton radioButtonCheckNow;
        public RadioButton radioButtonCheckLater;

        public NumericUpDown numericUpDownAutoUpdates;
        public Label labelDays;

        public ProgressBar progressBar;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        public System.ComponentModel.Container components = null;

        /// <summary>
        /// When true, OpenWelcome routes to OpenWelcome_AutoCheck, and the ResetAutoCheck methods
        /// pass the flag to the manager.
        /// </summary>
        public bool isAutoChecking = false;
        public bool isCancelling = false;
        /// <summary>
        /// Copied between pages by SetVariables; OpenDownload takes it from the new download page,
        /// and SetVariables then writes it back to that page.
        /// </summary>
        public bool closeOwner = false;

        //  parameters
        public Point currentLocation = new Point(0, 0);

        /// <summary>
        /// Text for the problem page, set by OpenProblem and copied forward by SetVariables.
        /// </summary>
        public string message = "";

        /// <summary>
        /// IsUpdateAvailable fills these from the manager, but SetVariables copies only
        /// latestBuild, latestVersion and latestBuildDate, so a new page starts with the defaults
        /// for the other fields.
        /// </summary>
        public bool isUpdateNeeded = false;
        public bool isUpdateAllowed = false;
        public string latestBuildDate = "";
        public string latestBuild = "";
        public string latestVersion = "";

        /// <summary>
        /// IsUpdateAvailable sets errorCode and errorMessage from the manager; nothing in this
        /// class sets hasProblem.
        /// </summary>
        public bool hasProblem = false;
        public int errorCode = 0;
        public string errorMessage = "";

        /// <summary>
        /// The ampersand makes the next letter the keyboard access key of the button, for example
        /// Alt+B for Back.
        /// </summary>
        public string buttonText_Back = "<< &Back";
        public string buttonText_Next = "&Next >>";
        public string buttonText_Finish = "&Finish";
        public string buttonText_Close = "&Close";

        /// <summary>
        /// The temp folder with "easythreads" appended and a trailing separator;
        /// ValidateFileExistence passes it to the manager as the folder to look in.
        /// </summary>
        public string defaultDownloadFolderName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "easythreads") + System.IO.Path.DirectorySeparatorChar;

        /// <summary>
        /// Back goes to formType_From and Next to formType_To; each Open method overwrites both
        /// before SetVariables copies them to the new page and the host form.
        /// </summary>
        public CheckForUpdatesWizardFormType formType_From = CheckForUpdatesWizardFormType.None;
        public CheckForUpdatesWizardFormType formType_To = CheckForUpdatesWizardFormType.None;

        /// <summary>
        /// Sentinel days-since-activation value that GetDaysSinceActivation returns when no manager
        /// is set.
        /// </summary>
        public int neverActivated = 999999;
        public int currentModuleID = 0;

        /// <summary>
        /// OpenDownload can change displayNewerVersionText, and GetWebsite_Update passes it to the
        /// manager to choose the page address.
        /// </summary>
        public bool displayNewerVersionText = true;
        public bool displayNewerBuildText = true;
		#endregion

		#region constructors
        public ICheckForUpdatesWizard()
        {
            // The manager is created without a module id here, while currentModuleID stays 0 for
            // the module-based queries.
            checkForUpdatesManager = new CheckForUpdatesManager();
        }
        public ICheckForUpdatesWizard(int moduleid, Form mdiparent)
        {
            this.mdiParent = mdiparent;
            this.currentModuleID = moduleid;

            // Every query that takes a module id uses currentModuleID, so it must match the id
            // given to this manager.
            this.checkForUpdatesManager = new CheckForUpdatesManager(moduleid);
        }
        /// <summary>
        /// The location argument is not stored; only the module id and parent are used.
        /// </summary>
        public ICheckForUpdatesWizard(int moduleid, Point location, Form mdiparent)
        {
            this.currentModuleID = moduleid;
            this.mdiParent = mdiparent;

            this.checkForUpdatesManager = new CheckForUpdatesManager(moduleid);
        }
        public ICheckForUpdatesWizard(
            int moduleid,
            Form mdiparent,
            UpdateDAO.Config_System config_system,
            ConfigDAO.Preference systempreference,
            DataTable licensesdatatable,
            DataTable usersdatatable
            )
        {
            this.currentModuleID = moduleid;
            this.mdiParent = mdiparent;
            this.config_System = config_system;
            this.systemPreference = systempreference;
            this.licensesDataTable = licensesdatatable;
            this.usersDataTable = usersdatatable;

            // The manager receives the same configuration, preference and tables, so they are also
            // kept on this page.
            this.checkForUpdatesManager = new CheckForUpdatesManager(moduleid, config_system, systempreference, licensesdatatable, usersdatatable);
        }
		#endregion

		#region "methods - virtual"
        /// <summary>
        /// Default behaviour only gives focus to Next so Enter advances; pages override it to show
        /// their own controls.
        /// </summary>
        public virtual void SetControls()
        {
            //  buttons
            if (this.buttonNext != null)
            {
                this.buttonNext.Focus();
            }

            this.Refresh();
        }
        /// <summary>
        /// Each control is checked for null because SetVariables does not hand these controls to
        /// new pages.
        /// </summary>
        public virtual void HideControls()
        {
            //  system preferences
            if (this.radioButtonCheckNow != null)
            {
                this.radioButtonCheckNow.Visible = false;
            }
            if (this.radioButtonCheckLater != null)
            {
                this.radioButtonCheckLater.Visible = false;
            }
            if (this.numericUpDownAutoUpdates != null)
            {
                this.numericUpDownAutoUpdates.Visible = false;
            }
            if (this.labelDays != null)
            {
                this.labelDays.Visible = false;
            }

            //  status
            if (this.labelCurrentProcess != null)
            {
                this.labelCurrentProcess.Visible = false;
            }

            this.Refresh();
        }
        /// <summary>
        /// The order matters: InitializeVariables runs first so SetControls and SetTitles see the
        /// page's state, and the layout runs last once control visibility is settled; any exception
        /// is logged instead of thrown.
        /// </summary>
        public virtual void Form_Load(object sender, System.EventArgs e)
        {
            try
            {
                this.InitializeVariables();
                this.SetControls();

                this.SetTitles();

                this.Form_Resize(sender, e);
            }
            catch (Exception exp)
            {
                this.errorLogger.LogError(MODULENAME, "IForm_Load()", exp.Message, exp.StackTrace, exp);
            }
        }
        /// <summary>
        /// Any exception from the layout, such as a shared control still being null, is logged here
        /// and the previous layout remains.
        /// </summary>
        public virtual void Form_Resize(object sender, System.EventArgs e)
        {
            try
            {
                this.panelDetails_Resize(sender, e);
            }
            catch (Exception exp)
            {
                this.errorLogger.LogError(MODULENAME, "Form_Resize()", exp.Message, exp.StackTrace, exp);
            }
        }

        /// <summary>
        /// With no Back target recorded (None) the click is ignored; otherwise the page named by
        /// formType_From is rebuilt.
        /// </summary>
        public virtual void buttonBack_Click(System.Object sender, System.EventArgs e)
        {
            if (this.formType_From == CheckForUpdatesWizardFormType.None)
            {
                return;
            }
            
            this.OpenPreviousForm();
        }
        /// <summary>
        /// Next advances only when ValidateForm returns true; the base version always returns
        /// false, so pages must override it to move forward.
        /// </summary>
        public virtual void buttonNext_Click(System.Object sender, System.EventArgs e)
        {
            bool allowToContinue = this.ValidateForm();
            if (allowToContinue)
            {
                this.OpenNextForm();
            }
        }

        /// <summary>
        /// Positions the shared controls against panelDetails. buttonNext must be placed first
        /// because buttonBack and panelLine5 are measured from its new position. Example with
        /// panelDetails 500 by 400 and both buttons 75 by 23: both Tops are 400 - 23 - 6 = 371,
        /// buttonNext.Left is 500 - 10 - 75 = 415, buttonBack.Left is 415 - 10 - 75 = 330, and
        /// panelLine5.Top is 371 minus its height minus 3.
        /// </summary>
        public virtual void panelDetails_Resize(object sender, System.EventArgs e)
		{
            int distanceY = 9;
            int distanceY2 = 3;
            int distanceX = 10;

            //  labelCurrentProcess
            this.labelCurrentProcess.Top = this.panelLine1.Top + this.panelLine1.Height + distanceY;
            // The right margin here and for the progress bar is distanceY (9), while panelLine1
            // and panelLine5 use distanceX (10).
            this.labelCurrentProcess.Width = this.panelDetails.ClientSize.Width - distanceY - this.labelCurrentProcess.Left;

            //  progressBar
            this.progressBar.Width = this.panelDetails.ClientSize.Width - distanceY - this.progressBar.Left;


            //  panelLine1
            this.panelLine1.Width = this.panelDetails.Width - distanceX - this.panelLine1.Left;


            //  buttonNext
            this.buttonNext.Top = this.panelDetails.Height - this.buttonNext.Height - distanceY2 * 2;
            this.buttonNext.Left = this.panelDetails.Width - distanceX - this.buttonNext.Width;
            this.buttonNext.BringToFront();
            //  buttonBack
            this.buttonBack.Top = this.panelDetails.Height - this.buttonBack.Height - distanceY2 * 2;
            this.buttonBack.Left = this.buttonNext.Left - distanceX - this.buttonBack.Width;
            this.buttonBack.BringToFront();


            //  panelLine5
            this.panelLine5.Top = this.buttonNext.Top - this.panelLine5.Height - distanceY2;
            this.panelLine5.Width = this.panelDetails.Width - distanceX - this.panelLine5.Left;


            this.Refresh();
        }

        /// <summary>
        /// Empty hook that Form_Load calls before SetControls, so pages can prepare their fields
        /// first.
        /// </summary>
        public virtual void InitializeVariables()
		{
		}
        /// <summary>
        /// Repaints the host form if one is set; most methods here end with it so changes to shared
        /// controls show at once.
        /// </summary>
        public void Refresh()
        {
            if (this.checkForUpdatesWizardForm != null)
            {
                this.checkForUpdatesWizardForm.Refresh();
            }
        }
        public virtual void SetTitles()
        {
            this.Refresh();
        }
        /// <summary>
        /// messageToDisplay stays empty here, so the base version shows nothing and always blocks
        /// Next.
        /// </summary>
        public virtual bool ValidateForm()
        {
            bool allowToContinue = false;
            string messageToDisplay = "";

            if (!String.IsNullOrEmpty(messageToDisplay))
            {
                if (this.checkForUpdatesManager != null)
                {
                    this.checkForUpdatesManager.DisplayMessage(messageToDisplay, MessageBoxButtons.OK);
                }
            }

            return allowToContinue;
        }

        /// <summary>
        /// Both reset methods do nothing when no manager is set; the manager receives
        /// isAutoChecking together with the request.
        /// </summary>
        public virtual void ResetAutoCheckDate()
        {
            if (this.checkForUpdatesManager != null)
            {
                this.checkForUpdatesManager.ResetAutoCheckDate(this.isAutoChecking);
            }
        }
        public virtual void ResetAutoCheckDays(int numberOfDays)
        {
            if (this.checkForUpdatesManager != null)
            {
                this.checkForUpdatesManager.ResetAutoCheckDays(this.isAutoChecking, numberOfDays);
            }
        }
		#endregion

		#region methods
        #region methods - general
        /// <summary>
        /// Builds a fresh welcome page; formType_From and formType_To are not changed here, so
        /// SetVariables hands the current values to the page.
        /// </summary>
        public void OpenWelcome()
        {
            this.Refresh();

            //  since this is called frequently, it determines whether or not it
            //  is called from the main module - creating a seamless, automatic
            //  set of form calls;
            //  however, it can also be used verbatim manually
            if (this.isAutoChecking)
            {
                // Auto-check runs go to the separate welcome page that carries isAutoChecking =
                // true.
                this.OpenWelcome_AutoCheck();
                return;
            }

            if (this.welcomeForm != null)
            {
                this.welcomeForm = null;
            }
            this.welcomeForm = new CheckForUpdatesWizard_Welcome(this.currentModuleID, this.mdiParent);
            this.SetVariables(this.welcomeForm);

            this.currentCheckForUpdatesWizard = this.welcomeForm;

            this.welcomeForm.Form_Load(new object(), new EventArgs());
        }
        /// <summary>
        /// Same steps as OpenWelcome, but the flag is set before SetVariables and Form_Load, so the
        /// page sees it during loading.
        /// </summary>
        public void OpenWelcome_AutoCheck()
        {
            if (this.welcome_AutoCheckForm != null)
            {
                this.welcome_AutoCheckForm = null;
            }
            this.welcome_AutoCheckForm = new CheckForUpdatesWizard_Welcome(this.currentModuleID, this.mdiParent);
            this.welcome_AutoCheckForm.isAutoChecking = true;
            this.SetVariables(this.welcome_AutoCheckForm);

            this.currentCheckForUpdatesWizard = this.welcome_AutoCheckForm;

            this.welcome_AutoCheckForm.Form_Load(new object(), new EventArgs());
        }

        /// <summary>
        /// Uses today's short date, in the current culture's format, as the build date when the
        /// caller has none.
        /// </summary>
        public void OpenDownload()
        {
            //  since some forms don't know which build is next, set it here
            //  to current date; it will be replaced during newer checkups
            //  automatically, and generally doesn't effect the rest of the
            //  application
            string latestBuildDate = System.DateTime.Now.ToShortDateString();

            this.OpenDownload(latestBuildDate, this.displayNewerVersionText);
        }
        public void OpenDownload(string latestbuilddate)
        {
            this.OpenDownload(latestbuilddate, this.displayNewerVersionText);
        }
        /// <summary>
        /// The Back target becomes the page this wizard was heading to (formType_To), and the Next
        /// target becomes Download.
        /// </summary>
        public void OpenDownload(string latestbuilddate, bool displaynewerversiontext)
        {
            CheckForUpdatesWizardFormType formtype_from = this.formType_To;
            CheckForUpdatesWizardFormType formtype_to = ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.Download;
            this.OpenDownload(formtype_from, formtype_to, latestbuilddate, displaynewerversiontext);
        }
        /// <summary>
        /// These values are stored on this page first because SetVariables copies them from here
        /// into the new download page before its Form_Load runs.
        /// </summary>
        public void OpenDownload(
            CheckForUpdatesWizardFormType formtype_from, 
            CheckForUpdatesWizardFormType formtype_to, 
            string latestbuilddate,
            bool displaynewerversiontext
            )
        {
            if (this.downloadForm != null)
            {
                this.downloadForm = null;
            }
            this.downloadForm = new CheckForUpdatesWizard_Download(this.currentModuleID);
            this.latestBuildDate = latestbuilddate;
            this.displayNewerVersionText = displaynewerversiontext;
            this.formType_From = formtype_from;
            this.formType_To = formtype_to;
            // Takes the new page's own closeOwner value, so the copy made by SetVariables keeps
            // that value and does not impose this page's value.
            this.closeOwner = this.downloadForm.closeOwner;

            this.SetVariables(this.downloadForm);

            this.currentCheckForUpdatesWizard = this.downloadForm;

            this.downloadForm.Form_Load(new object(), new EventArgs());
        }

        /// <summary>
        /// Like the download path: the Back target becomes the current formType_To and the Next
        /// target becomes UnzipFile.
        /// </summary>
        public void OpenUnzipFile()
        {
            CheckForUpdatesWizardFormType formtype_from = this.formType_To;
            CheckForUpdatesWizardFormType formtype_to = ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.UnzipFile;
            this.OpenUnzipFile(formtype_from, formtype_to);
        }
        public void OpenUnzipFile(
            CheckForUpdatesWizardFormType formtype_from, 
            CheckForUpdatesWizardFormType formtype_to
            )
        {
            if (this.unzipFileForm != null)
            {
                this.unzipFileForm = null;
            }
            this.unzipFileForm = new CheckForUpdatesWizard_UnzipFile(this.currentModuleID);
            this.formType_From = formtype_from;
            this.formType_To = formtype_to;

            this.SetVariables(this.unzipFileForm);

            this.currentCheckForUpdatesWizard = this.unzipFileForm;

            this.unzipFileForm.Form_Load(new object(), new EventArgs());
        }

        /// <summary>
        /// The Back target becomes the current formType_To and the Next target becomes RunUpdate.
        /// </summary>
        public void OpenRunUpdate()
        {
            CheckForUpdatesWizardFormType formtype_from = this.formType_To;
            CheckForUpdatesWizardFormType formtype_to = ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.RunUpdate;
            this.OpenRunUpdate(formtype_from, formtype_to);
        }
        public void OpenRunUpdate(
            CheckForUpdatesWizardFormType formtype_from, 
            CheckForUpdatesWizardFormType formtype_to
            )
        {
            if (this.runUpdateForm != null)
            {
                this.runUpdateForm = null;
            }
            this.runUpdateForm = new CheckForUpdatesWizard_RunUpdate(this.currentModuleID);
            this.formType_From = formtype_from;
            this.formType_To = formtype_to;

            this.SetVariables(this.runUpdateForm);

            this.currentCheckForUpdatesWizard = this.runUpdateForm;

            this.runUpdateForm.Form_Load(new object(), new EventArgs());
        }

        /// <summary>
        /// Unlike Download, UnzipFile and RunUpdate, this page and the two below have no short
        /// overload; callers always give both targets.
        /// </summary>
        public void OpenUpdatesNotAllowed(
            CheckForUpdatesWizardFormType formtype_from, 
            CheckForUpdatesWizardFormType formtype_to
            )
        {
            if (this.updatesNotAllowedForm != null)
            {
                this.updatesNotAllowedForm = null;
            }
            this.updatesNotAllowedForm = new CheckForUpdatesWizard_UpdatesNotAllowed(this.currentModuleID);
            this.formType_From = formtype_from;
            this.formType_To = formtype_to;

            this.SetVariables(this.updatesNotAllowedForm);

            this.currentCheckForUpdatesWizard = this.updatesNotAllowedForm;

            this.updatesNotAllowedForm.Form_Load(new object(), new EventArgs());
        }

        public void OpenNoUpdates(
            CheckForUpdatesWizardFormType formtype_from, 
            CheckForUpdatesWizardFormType formtype_to
            )
        {
            if (this.noUpdatesForm != null)
            {
                this.noUpdatesForm = null;
            }
            this.noUpdatesForm = new CheckForUpdatesWizard_NoUpdates(this.currentModuleID);
            this.formType_From = formtype_from;
            this.formType_To = formtype_to;

            this.SetVariables(this.noUpdatesForm);

            this.currentCheckForUpdatesWizard = this.noUpdatesForm;

            this.noUpdatesForm.Form_Load(new object(), new EventArgs());
        }
        /// <summary>
        /// Same as the two-argument overload, but also stores the build date so SetVariables passes
        /// it to the page.
        /// </summary>
        public void OpenNoUpdates(
            CheckForUpdatesWizardFormType formtype_from,
            CheckForUpdatesWizardFormType formtype_to,
            string latestBuildDate
            )
        {
            if (this.noUpdatesForm != null)
            {
                this.noUpdatesForm = null;
            }
            this.noUpdatesForm = new CheckForUpdatesWizard_NoUpdates(this.currentModuleID);
            this.formType_From = formtype_from;
            this.formType_To = formtype_to;
            this.latestBuildDate = latestBuildDate;

            this.SetVariables(this.noUpdatesForm);

            this.currentCheckForUpdatesWizard = this.noUpdatesForm;

            this.noUpdatesForm.Form_Load(new object(), new EventArgs());
        }

        /// <summary>
        /// The message is stored on this page before SetVariables, which copies it into the problem
        /// page.
        /// </summary>
        public void OpenProblem(
            string message,
            CheckForUpdatesWizardFormType formtype_from,
            CheckForUpdatesWizardFormType formtype_to
            )
        {
            if (this.noUpdatesForm != null)
            {
                this.noUpdatesForm = null;
            }
            this.problemForm = new CheckForUpdatesWizard_Problem(this.currentModuleID);
            this.message = message;
            this.formType_From = formtype_from;
            this.formType_To = formtype_to;

            this.SetVariables(this.problemForm);

            this.currentCheckForUpdatesWizard = this.problemForm;

            this.problemForm.Form_Load(new object(), new EventArgs());
        }

        /// <summary>
        /// Follows the Back target recorded by the last Open call.
        /// </summary>
        public void OpenPreviousForm()
        {
            this.OpenPreviousForm(this.formType_From);
        }
        /// <summary>
        /// None, UnzipFile and any other unmatched value fall into default and open the welcome
        /// page. Download reopens with today's date as the build date. The remaining branches pass
        /// currentFormType as the new Back target and keep formType_To unchanged.
        /// </summary>
        public void OpenPreviousForm(CheckForUpdatesWizardFormType previousForm)
        {
            switch (previousForm)
            {
                default:
                    this.OpenWelcome();
                    break;
                case CheckForUpdatesWizardFormType.Welcome:
                    this.OpenWelcome();
                    break;
                case CheckForUpdatesWizardFormType.Download:
                    this.OpenDownload();
                    break;
                case CheckForUpdatesWizardFormType.NoUpdates:
                    this.OpenNoUpdates(this.currentFormType, this.formType_To);
                    break;
                case CheckForUpdatesWizardFormType.UpdatesNotAllowed:
                    this.OpenUpdatesNotAllowed(this.currentFormType, this.formType_To);
                    break;
                case CheckForUpdatesWizardFormType.RunUpdate:
                    this.OpenRunUpdate(this.currentFormType, this.formType_To);
                    break;
                case CheckForUpdatesWizardFormType.Problem:
                    this.OpenProblem("", this.currentFormType, this.formType_To);
                    break;
            }
        }

        /// <summary>
        /// Follows the Next target recorded by the last Open call.
        /// </summary>
        public void OpenNextForm()
        {
            this.OpenNextForm(this.formType_To);
        }
        /// <summary>
        /// Same mapping as OpenPreviousForm: unmatched values, including None and UnzipFile, open
        /// the welcome page.
        /// </summary>
        public void OpenNextForm(CheckForUpdatesWizardFormType nextForm)
        {
            switch (nextForm)
            {
                default:
                    this.OpenWelcome();
                    break;
                case CheckForUpdatesWizardFormType.Welcome:
                    this.OpenWelcome();
                    break;
                case CheckForUpdatesWizardFormType.Download:
                    this.OpenDownload();
                    break;
                case CheckForUpdatesWizardFormType.NoUpdates:
                    this.OpenNoUpdates(this.currentFormType, this.formType_To);
                    break;
                case CheckForUpdatesWizardFormType.UpdatesNotAllowed:
                    this.OpenUpdatesNotAllowed(this.currentFormType, this.formType_To);
                    break;
                case CheckForUpdatesWizardFormType.RunUpdate:
                    this.OpenRunUpdate(this.currentFormType, this.formType_To);
                    break;
                case CheckForUpdatesWizardFormType.Problem:
                    this.OpenProblem("", this.currentFormType, this.formType_To);
                    break;
            }
        }

        /// <summary>
        /// Hands the shared controls, update results, manager and host form to the page about to be
        /// shown. It also makes the host form route its events to that page and keeps the form's
        /// Back and Next targets in step. A null page is ignored.
        /// </summary>
        public void SetVariables(ICheckForUpdatesWizard currentWizard)
        {
            if (currentWizard != null)
            {
                //  parent
                currentWizard.mdiParent = this.mdiParent;

                //  formtype
                currentWizard.formType_From = this.formType_From;
                currentWizard.formType_To = this.formType_To;

                //  display panels
                currentWizard.pictureBoxTop = this.pictureBoxTop;
                currentWizard.panelLeftSide = this.panelLeftSide;
                currentWizard.panelDetails = this.panelDetails;
                //  buttons
                currentWizard.buttonBack = this.buttonBack;
                currentWizard.buttonNext = this.buttonNext;
                //  control winsows
                currentWizard.labelCurrentProcess = this.labelCurrentProcess;
                currentWizard.labelDescription = this.labelDescription;
                currentWizard.labelTitle = this.labelTitle;
                currentWizard.panelLine1 = this.panelLine1;
                currentWizard.panelLine5 = this.panelLine5;
                currentWizard.progressBar = this.progressBar;

                //  parameters
                currentWizard.latestBuild = this.latestBuild;
                currentWizard.latestVersion = this.latestVersion;
                currentWizard.latestBuildDate = this.latestBuildDate;
                currentWizard.displayNewerVersionText = this.displayNewerVersionText;
                currentWizard.displayNewerBuildText = this.displayNewerBuildText;

                currentWizard.message = this.message;

                currentWizard.closeOwner = this.closeOwner;

                //  the main form
                currentWizard.checkForUpdatesWizardForm = this.checkForUpdatesWizardForm;

                //  controller
                currentWizard.checkForUpdatesManager = this.checkForUpdatesManager;

                if (this.checkForUpdatesWizardForm != null)
                {
                    // From here on the host form talks to the new page, so the Open methods must
                    // call this before Form_Load.
                    this.checkForUpdatesWizardForm.checkForUpdatesWizard = currentWizard;
                    this.checkForUpdatesWizardForm.formType_From = this.formType_From;
                    this.checkForUpdatesWizardForm.formType_To = this.formType_To;
                }

                //  current form
                currentWizard.currentCheckForUpdatesWizard = currentWizard;
            }
        }

        public void Close()
        {
            if (this.checkForUpdatesWizardForm != null)
            {
                this.checkForUpdatesWizardForm.Close();
            }
        }
        /// <summary>
        /// Closing of the owner is left to the host form's CloseOwner; nothing happens without a
        /// host form.
        /// </summary>
        public void CloseOwner()
        {
            if (this.checkForUpdatesWizardForm != null)
            {
                this.checkForUpdatesWizardForm.CloseOwner();
            }
        }
        public void SetMode(bool defaultMode)
        {
            if (this.checkForUpdatesWizardForm != null)
            {
                this.checkForUpdatesWizardForm.SetMode(defaultMode);
            }
        }
        #endregion

        #region methods - check for updates methods
        /// <summary>
        /// Returns false when there is no manager; otherwise the manager decides eligibility for
        /// currentModuleID.
        /// </summary>
        public bool IsEligibleForUpdates()
        {
            bool mIsEligibleForUpdates = false;
            
            //  service agreement
            if (this.checkForUpdatesManager != null)
            {
                mIsEligibleForUpdates = this.checkForUpdatesManager.IsEligibleForUpdates(this.currentModuleID);
            }

            return mIsEligibleForUpdates;
        }
        public ServiceAgreementType GetServiceAgreementType()
        {
            ServiceAgreementType mServiceAgreementType = ServiceAgreementType.None;

            //  service agreement
            if (this.checkForUpdatesManager != null)
            {
                // The manager's integer is cast directly, so the enum numbers must match the
                // manager's numbering.
                mServiceAgreementType = (ServiceAgreementType)this.checkForUpdatesManager.GetServiceAgreementType(this.currentModuleID);
            }

            return mServiceAgreementType;
        }

        /// <summary>
        /// With no manager the result is the neverActivated sentinel, 999999, not zero.
        /// </summary>
        public int GetDaysSinceActivation()
        {
            int mDaysSinceActivation = this.neverActivated;

            //  service agreement
            if (this.checkForUpdatesManager != null)
            {
                mDaysSinceActivation = this.checkForUpdatesManager.GetDaysSinceActivation(this.currentModuleID);
            }

            return mDaysSinceActivation;
        }

        /// <summary>
        /// Copies the manager's error, need, permission and latest build details onto this page
        /// after the check, so later Open calls can pass them on.
        /// </summary>
        public bool IsUpdateAvailable()
        {
            bool mIsUpdateAvailable = false;

            //  service agreement
            if (this.checkForUpdatesManager != null)
            {
                mIsUpdateAvailable = this.checkForUpdatesManager.IsUpdateAvailable(this.currentModuleID);

                //  check results, handle error
                this.errorCode = this.checkForUpdatesManager.errorCode;
                this.errorMessage = this.checkForUpdatesManager.errorMessage;

                this.isUpdateNeeded = this.checkForUpdatesManager.isUpdateNeeded;
                this.isUpdateAllowed = this.checkForUpdatesManager.isUpdateAllowed;

                this.latestBuildDate = this.checkForUpdatesManager.latestBuildDate;
                this.latestVersion = this.checkForUpdatesManager.latestVersion;
                this.latestBuild = this.checkForUpdatesManager.latestBuild;
            }

            return mIsUpdateAvailable;
        }

        public void Purchase()
        {
            if (this.checkForUpdatesManager != null)
            {
                this.checkForUpdatesManager.Purchase();
            }
        }
        #endregion

        #region methods - utilities
        /// <summary>
        /// Prepares the bar and shrinks labelCurrentProcess to a single 16-pixel line so the bar
        /// has room.
        /// </summary>
        public void InitializeProgressBar(string text, int minimum, int maximum, int step)
        {
            if (this.progressBar != null)
            {
                this.progressBar.Minimum = minimum;
                this.progressBar.Maximum = maximum;
                this.progressBar.Step = step;
                // Value starts at the minimum; later values given to UpdateProgressBar have to
                // fall between Minimum and Maximum.
                this.progressBar.Value = minimum;
                this.progressBar.Visible = true;
            }

            if (this.labelCurrentProcess != null)
            {
                this.labelCurrentProcess.Size = new Size(376, 16);
                this.labelCurrentProcess.Text = text;
            }

            this.Refresh();
        }
        /// <summary>
        /// Shows the text, clamps the percentage into 0 to 100 and sets the bar. For example -5
        /// becomes 0 and 130 becomes 100. A Maximum below 100 set by InitializeProgressBar can
        /// still reject the clamped value.
        /// </summary>
        public void UpdateProgressBar(string text, int percentDone)
        {
            if (this.labelCurrentProcess != null)
            {
                this.labelCurrentProcess.Text = text;
            }
            this.Refresh();
            
            if (percentDone < 0)
            {
                percentDone = 0;
            }
            if (percentDone > 100)
            {
                percentDone = 100;
            }

            if (this.progressBar != null)
            {
                this.progressBar.Value = percentDone;
            }

            // Processes pending window messages so the label and bar repaint while the caller
            // keeps working on the UI thread.
            Application.DoEvents();
        }
        /// <summary>
        /// Zeros and hides the bar and grows labelCurrentProcess back to 104 pixels high to fill
        /// the space the bar used.
        /// </summary>
        public void TerminateProgressBar()
        {
            if (this.progressBar != null)
            {
                this.progressBar.Minimum = 0;
                this.progressBar.Maximum = 0;
                this.progressBar.Step = 0;
                this.progressBar.Value = 0;
                this.progressBar.Visible = false;
            }

            if (this.labelCurrentProcess != null)
            {
                this.labelCurrentProcess.Size = new Size(376, 104);
            }

            this.Refresh();
        }
        
        public string FormatDate(DateTime dateTime)
        {
            string mFormatedDate = "";

            if (this.checkForUpdatesManager != null)
            {
                mFormatedDate = this.checkForUpdatesManager.FormatDate(dateTime);
            }

            return mFormatedDate;
        }
        public bool IsNumber(string numberText)
        {
            bool mIsNumber = false;

            if (this.checkForUpdatesManager != null)
            {
                mIsNumber = this.checkForUpdatesManager.IsNumber(numberText);
            }

            return mIsNumber;
        }
        /// <summary>
        /// An empty message is not shown and the result is Cancel; Cancel is also returned when
        /// there is no manager.
        /// </summary>
        public DialogResult DisplayMessage(string message, MessageBoxButtons messageBoxButtons)
        {
            DialogResult mDialogResult = DialogResult.Cancel;

            if (message != "")
            {
                if (this.checkForUpdatesManager != null)
                {
                    mDialogResult = checkForUpdatesManager.DisplayMessage(message, messageBoxButtons);
                }
            }

            return mDialogResult;
        }

        public string GetProgramName()
        {
            string mProgramName = "";

            if (this.checkForUpdatesManager != null)
            {
                mProgramName = this.checkForUpdatesManager.GetProgramName();
            }

            return mProgramName;
        }
        public string GetWebsite_DownloadUpdate()
        {
            string mWebsiteToDownloadUpdate = "";

            if (this.checkForUpdatesManager != null)
            {
                mWebsiteToDownloadUpdate = this.checkForUpdatesManager.GetWebsite_DownloadUpdate();
            }

            return mWebsiteToDownloadUpdate;
        }
        public string GetWebsite_DownloadUpgrade()
        {
            string mWebsiteToDownloadUpgrade = "";

            if (this.checkForUpdatesManager != null)
            {
                mWebsiteToDownloadUpgrade = this.checkForUpdatesManager.GetWebsite_DownloadUpgrade();
            }

            return mWebsiteToDownloadUpgrade;
        }
        public string GetWebsite_Home()
        {
            string mWebsiteToDownloadUpdate = "";

            if (this.checkForUpdatesManager != null)
            {
                mWebsiteToDownloadUpdate = this.checkForUpdatesManager.GetWebsite_Home();
            }

            return mWebsiteToDownloadUpdate;
        }
        /// <summary>
        /// The address depends on displayNewerVersionText, so it can differ after OpenDownload
        /// changes that flag.
        /// </summary>
        public string GetWebsite_Update()
        {
            string mWebsiteToCheckForUpdate = "";

            if (this.checkForUpdatesManager != null)
            {
                mWebsiteToCheckForUpdate = this.checkForUpdatesManager.GetUpdateWebsitePage(this.displayNewerVersionText);
            }

            return mWebsiteToCheckForUpdate;
        }
        public string GetFileName(string valueName)
        {
            string mFileName = "";

            if (this.checkForUpdatesManager != null)
            {
                mFileName = this.checkForUpdatesManager.GetFileName(valueName);
            }

            return mFileName;
        }

        public string GetServiceAgreementPackage()
        {
            string mServiceAgraeementPackage = "";

            //  service agreement
            if (this.checkForUpdatesManager != null)
            {
                mServiceAgraeementPackage = this.checkForUpdatesManager.GetServiceAgreementPackage(this.currentModuleID);
            }

            return mServiceAgraeementPackage;
        }
        public string GetServiceAgreementActivationKey()
        {
            string mServiceAgraeementActivationKey = "";

            //  service agreement
            if (this.checkForUpdatesManager != null)
            {
                mServiceAgraeementActivationKey = this.checkForUpdatesManager.GetServiceAgreementActivationKey(this.currentModuleID);
            }

            return mServiceAgraeementActivationKey;
        }
        public string GetUserVersion()
        {
            string mUserVersion = "";
            
            if (this.checkForUpdatesManager != null)
            {
                mUserVersion = this.checkForUpdatesManager.GetUserVersion(this.currentModuleID);
            }

            return mUserVersion;
        }
        public string GetUserBuild()
        {
            string mUserBuild = "";

            if (this.checkForUpdatesManager != null)
            {
                mUserBuild = this.checkForUpdatesManager.GetUserBuild(this.currentModuleID);
            }

            return mUserBuild;
        }

        public bool IsNewerVersionAvailable()
        {
            bool mIsNewerVersionAvailable = false;

            if (this.checkForUpdatesManager != null)
            {
                mIsNewerVersionAvailable = this.checkForUpdatesManager.IsNewerVersionAvailable(this.currentModuleID);
            }

            return mIsNewerVersionAvailable;
        }

        /// <summary>
        /// Returns null when no manager is set, so callers must check before reading columns.
        /// </summary>
        public DataRow GetModuleDataRow()
        {
            DataRow mModuleDataRow = null;

            if (this.checkForUpdatesManager != null)
            {
                mModuleDataRow = this.checkForUpdatesManager.GetModuleDataRow(this.currentModuleID);
            }

            return mModuleDataRow;
        }
        public string GetModuleDescription()
        {
            string mModuleDescription = "";
            
            if (this.checkForUpdatesManager != null)
            {
                mModuleDescription = this.checkForUpdatesManager.GetModuleDescription(this.currentModuleID);
            }

            return mModuleDescription;
        }

        /// <summary>
        /// Looks for the file in defaultDownloadFolderName, the temp subfolder, rather than in a
        /// folder given by the caller.
        /// </summary>
        public bool ValidateFileExistence(string fileName)
        {
            bool mFileExists = false;

            if (this.checkForUpdatesManager != null)
            {
                mFileExists = this.checkForUpdatesManager.ValidateFileExistence(fileName, this.defaultDownloadFolderName);
            }

            return mFileExists;
        }
        #endregion
		#endregion
	}
}
