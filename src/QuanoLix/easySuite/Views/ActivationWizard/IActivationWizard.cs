/*
 * Runs a multi-step activation wizard in which every page is an object of this type, and all pages
 * share one host ActivationWizardForm, one set of control references and one set of managers. Each
 * Open method builds a new page object and uses SetVariables to copy this object's controls, keys,
 * user details, error details and managers into it. It then makes that page the host form's
 * current wizard and calls the page's load handler directly. formType_From and formType_To on each
 * page decide where Back and Next lead, and a From of None makes Back close the wizard. Activation
 * reads stored keys and package type ids through ActivationWizardManager, checks them with
 * ActivationKeyManager and activates through ActivationManager's web service, then stores license
 * and user details and derives currentMode. Nearly every helper forwards to one of the managers or
 * to the host form and returns an empty or default value when that object is null.
 */
#region NAME SPACES

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;

#region easySuite Project Resources

using QuanoLix.easySuite.Controllers.ActivationController;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;

using QuanoLix.easySuite.ConfigDAO;
using Config_System = QuanoLix.easySuite.UpdateDAO.Config_System;
using Licenses = QuanoLix.easySuite.UpdateDAO.Licenses;

#endregion easySuite Project Resources

#endregion NAME SPACES

namespace QuanoLix.easySuite.Views.ActivationWizard
{
    /// <summary>
    /// Every member is public so that SetVariables on one instance can write straight into the
    /// fields of another. The virtual members (load, SetControls, ValidateForm, Activate, the
    /// resize methods and the event handlers) are the points where a derived page can change
    /// behaviour.
    /// </summary>
    public class IActivationWizard
    {
        #region CONSTANTS

        /// <summary>
        /// Passed as the first argument to every ErrorLogger call in this class, so log entries
        /// from any page name this source.
        /// </summary>
        private const string MODULENAME = "IActivationWizard.cs";

        #endregion CONSTANTS

        #region Activation Wizard View Components

        /// <summary>
        /// The host window shared by all pages. SetVariables copies this reference into each new
        /// page and points the form's activationWizard back at that page, so host events reach the
        /// page now shown. SetText, SetDialogResult, SetMode, Close and Refresh all do nothing
        /// while it is null.
        /// </summary>
        public ActivationWizardForm activationWizardForm;

        #endregion Activation Wizard View Components

        #region Programming Components

        #region PROGRAMMING COMPONENTS

        /// <summary>
        /// The page most recently opened by this instance's Open methods. SetVariables also sets
        /// each page's own field to the page itself, so on a freshly opened page this field refers
        /// to itself.
        /// </summary>
        public IActivationWizard currentActivationWizard;
        /// <summary>
        /// Most lookups and actions go through this manager. InitializeManagers creates it,
        /// SetVariables hands the same reference to each new page, and TerminateManagers clears it
        /// on this instance only.
        /// </summary>
        public ActivationWizardManager activationWizardManager;
        /// <summary>
        /// Performs activation through the web service. After a failed call, Activate(int) reads
        /// its errorCode, errorMessage, numberAllowed, computerNames and activationDates.
        /// </summary>
        public ActivationManager activationManager;
        /// <summary>
        /// Checks activation keys. While it is null, Activate(int) skips everything and returns
        /// false, and VerifyActivationKey returns false.
        /// </summary>
        public ActivationKeyManager activationKeyManager;
        public ConfirmationCodeManager confirmationCodeManager;
        /// <summary>
        /// Receives config_System in InitializeManagers. Apart from that, this class only passes it
        /// on to pages.
        /// </summary>
        public TrialManager trialManager;

        #endregion PROGRAMMING COMPONENTS

        /// <summary>
        /// Set by SetModes after a successful activation, and reset to Trial by Activate after a
        /// failed one. It is copied into each new page by SetVariables.
        /// </summary>
        public Mode currentMode;
        /// <summary>
        /// Only copied to pages here. See the WorkingMode aliases for why its values cannot
        /// separate Activate from Trial.
        /// </summary>
        public WorkingMode currentWorkingMode;
        public ServiceAgreementType currentServiceAgreementType;
        /// <summary>
        /// The page kind this instance stands for. The base InitializeVariables sets it to Welcome.
        /// It becomes the From value of pages opened from here, and the To value of the page
        /// reopened by OpenPreviousForm.
        /// </summary>
        public ActivationWizardFormType currentFormType;

        #endregion Programming Components

        #region FORM SPECIFIC COMPONENTS

        #region ActivationWizard_Welcome

        /// <summary>
        /// Each Open method replaces this reference with a fresh instance, so this object holds at
        /// most one Welcome page at a time. SetVariables passes this field to every page it fills
        /// as activationWizard_Welcome.
        /// </summary>
        public ActivationWizard_Welcome welcomeForm;

        #endregion ActivationWizard_Welcome

        #region ActivationWizard_Registration

        public ActivationWizard_Registration registrationForm;

        #endregion ActivationWizard_Registration

        #region ActivationWizard_EditionUpgrade

        public ActivationWizard_EditionUpgrade editionUpgradeForm;

        #endregion ActivationWizard_EditionUpgrade

        #region ActivationWizard_ServiceAgreement

        public ActivationWizard_ServiceAgreement serviceAgreementForm;

        #endregion ActivationWizard_ServiceAgreement

        #region ActivationWizard_AlternativeActivation

        public ActivationWizard_AlternativeActivationOptions alternativeActivationOptionsForm;

        #endregion ActivationWizard_AlternativeActivation

        #region ActivationWizard_ConfirmationCodeActivation

        public ActivationWizard_ConfirmationCodeActivation confirmationCodeForm;

        #endregion ActivationWizard_ConfirmationCodeActivation

        #region ActivationWizard_Congratulations

        public ActivationWizard_Congratulations congratulationsForm;

        #endregion ActivationWizard_Congratulations

        #region ActivationWizard_Deactivation

        public ActivationWizard_Deactivation deactivationForm;

        #endregion ActivationWizard_Deactivation

        #region ActivationWizard_Problem

        /// <summary>
        /// Filled by OpenProblem, which assigns the page's message before its variables are copied
        /// and before its load handler runs.
        /// </summary>
        public ActivationWizard_Problem problemForm;

        #endregion ActivationWizard_Problem

        #endregion FORM SPECIFIC COMPONENTS

        #region FORM VARIABLES

        /// <summary>
        /// Each instance creates its own logger. Errors are written from the load handler,
        /// InitializeManagers, Activate(int) and TerminateManagers, and an info entry is written
        /// before a restart with elevation.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// Character-array forms of the three delimiter strings below. They match those strings
        /// only as of the last SetDelimiters call, which both constructors make.
        /// </summary>
        public char[] charCommaDelimiter;
        public char[] charDashDelimiter;
        public char[] charSpecialDelimiter;

        public Point currentLocation = new Point(0, 0);

        /// <summary>
        /// Details of the last failed web activation. Activate(int) copies them from
        /// ActivationManager, or the seven-argument OpenAlternativeActivation sets them, and
        /// SetVariables forwards them so the alternative activation page receives them.
        /// </summary>
        public int errorCode = 0;
        public string errorMessage = "";
        public int numberAllowed = 0;
        public string computerNames = "";
        public string activationDates = "";
        public string message = "";

        public CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

        /// <summary>
        /// Navigation state of a page. A From of None makes Back close the host form; any other
        /// From reopens that page. To selects what OpenNextForm opens, and None, DeActivation or
        /// Problem there make Next open nothing.
        /// </summary>
        public ActivationWizardFormType formType_From = ActivationWizardFormType.None;
        public ActivationWizardFormType formType_To = ActivationWizardFormType.None;

        public string commaDelimiter = ",";
        public string dashDelimiter = "-";
        public string specialDelimiter = "x;x";

        public int currentModuleID = 0;
        /// <summary>
        /// Activate(int) picks one of these keys by type id: 1 uses currentActivationKey, 2 the pro
        /// edition key, 3 the service agreement key and 4 the pro upgrade key. Any other id uses
        /// currentActivationKey.
        /// </summary>
        public string currentActivationKey = "";
        public string currentProEditionUpgradeActivationKey = "";
        public string currentProEditionActivationKey = "";
        public string currentServiceAgreementActivationKey = "";
        public string currentConfirmationCode = "";

        /// <summary>
        /// Only copied between pages here. After a successful activation, Activate(int) records the
        /// type on activationWizardManager rather than in this field.
        /// </summary>
        public int currentActivationTypeID = 0;

        /// <summary>
        /// User details sent to the activation web service. SetCurrentUserInfo() fills them from
        /// the manager's user row when currentUserName is empty, and SetVariables and
        /// SetCurrentUserInfo(page) copy them onward.
        /// </summary>
        public string currentUserName = "";
        public string currentUserCompany = "";
        public string currentUserComputerName = "";
        public string currentUserAddress = "";
        public string currentUserCity = "";
        public string currentUserState = "";
        public string currentUserZip = "";
        public string currentUserCountry = "";
        public string currentUserPhone = "";
        public string currentUserEmail = "";
        public string currentUserPurchasedFrom = "";
        public string currentComputerName = "";

        public DialogResult currentDialogResult = DialogResult.None;
        public string buttonText_Finish = "&Finish";
        public bool isUpgrading = false;

        #endregion FORM VARIABLES

        #region Windows Generated Code

        #region VIEW COMPONENTS

        /// <summary>
        /// Set by SetVariables from the opener's welcomeForm, so it is null on pages filled by an
        /// instance that never opened a Welcome page. The closing handler uses it to set the host
        /// form's DialogResult and skips that step while it is null.
        /// </summary>
        public ActivationWizard_Welcome activationWizard_Welcome;

        /// <summary>
        /// Used only as an argument to the ActivationWizardManager constructor. SetVariables does
        /// not copy it, so a page has a value here only if something sets it directly.
        /// </summary>
        public Form mdiParent;

        /// <summary>
        /// Set by the four-argument constructor and handed to ActivationWizardManager. SetVariables
        /// does not copy these tables. After a service agreement activation, licensesDataTable is
        /// replaced with the manager's table.
        /// </summary>
        public DataTable modulesDataTable;
        public DataTable licensesDataTable;
        public DataTable usersDataTable;

        /// <summary>
        /// Supplies the program directory and file name used by the restart with elevation, and is
        /// handed to ActivationWizardManager and TrialManager. SetVariables does not copy it.
        /// </summary>
        public Config_System config_System;

        #endregion VIEW COMPONENTS

        /// <summary>
        /// Control references that SetVariables passes from page to page, so every page reads and
        /// moves the same control instances. Any of them may be null, which is why most code here
        /// checks before touching one.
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
        public RadioButton radioButtonUseTrialVersion;
        public Label labelDaysLeft;
        public Panel panelLine5;
        public Button buttonBack;
        public LinkLabel linkLabelVisitWebsite;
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
        /// Enumeration for this ActivationWizard window
        /// </summary>
        public enum ActivationWizardFormType
        {
            /// <summary>
            /// Page kinds one to nine each have their own Open method, except Problem, which opens
            /// only through OpenProblem. None (0) is the marker that closes the wizard on Back and
            /// makes Next do nothing.
            /// </summary>
            None = 0,
            Welcome = 1,
            Registration = 2,
            EditionUpgrade = 3,
            ServiceAgreement = 4,
            AlternativeActivation = 5,
            ConfirmationCodeActivation = 6,
            Congratulations = 7,
            DeActivation = 8,
            Problem = 9,
            // The names the menus and the About box open the wizard with
            ActivationWizardForm = Welcome,
            /// <summary>
            /// Each alias has the same number as the page it names, so a switch on this enum treats
            /// OrderForm exactly like Welcome. A second case label for an alias of an existing case
            /// would not compile.
            /// </summary>
            OrderForm = Welcome,
            EditionUpgradeForm = EditionUpgrade,
            ActivationWizard_EditionUpgradeForm = Welcome,
            AboutToActivateProOrServiceAgreement = Welcome,
            ActivationWizard_EditionForm = EditionUpgrade,
            ActivationWizard_ServiceAgreementForm = ServiceAgreement
        }

        /// <summary>
        /// Enumeration for this Mode.
        /// </summary>
        public enum Mode
        {
            /// <summary>
            /// Trial (0) is where GetMode starts and what a failed activation falls back to. None
            /// is -1, outside the 0 to 6 range of the real modes. ProUpgrade (4) is compared with
            /// package type ids in GetPackageTypeID.
            /// </summary>
            Trial = 0,
            Standard = 1,
            Pro = 2,
            Demo = 3,
            ProUpgrade = 4,
            Special = 5,
            TrialExpired = 6,
            None = -1,
            // The names the module manager reads the mode under
            FreeTrial = Trial,
            /// <summary>
            /// Because aliases share values, ToString on Mode.Standard may return either of its
            /// names. The Enum.Parse round trips used below still yield the number 1, the same as a
            /// plain cast.
            /// </summary>
            Personal = Standard,
            Professional = Pro,
            SpecialEdition = Special
        }

        /// <summary>
        /// Enumeration for this ServiceAgreement Type.
        /// </summary>
        public enum ServiceAgreementType
        {
            None = 0,
            Gold = 1,
            Silver = 2,
            Bronze = 3
        }

        /// <summary>
        /// Enumeration for this Working Mode.
        /// </summary>
        public enum WorkingMode
        {
            /// <summary>
            /// Trial and ChangeLicenseInfo share the numbers 0 and 1 with Activate and Edit, so any
            /// comparison on currentWorkingMode cannot tell an alias from its target.
            /// </summary>
            Activate = 0,
            Edit = 1,
            Trial = Activate,
            ChangeLicenseInfo = Edit
        }

        #endregion Windows Generated Code

        /// <summary>
        /// Builds only the delimiter arrays. The module id stays 0 and the tables stay null until
        /// the caller or SetVariables supplies them (SetVariables copies the module id but not the
        /// tables).
        /// </summary>
        public IActivationWizard()
        {
            SetDelimiters();
        }

        /// <summary>
        /// Stores the module id and the three tables that InitializeManagers later passes to
        /// ActivationWizardManager. mdiParent and config_System must be assigned separately before
        /// the load handler runs if the managers need them.
        /// </summary>
        public IActivationWizard(int moduleid, DataTable modulesdatatable, DataTable licensesdatatable, DataTable usersdatatable)
        {
            currentModuleID = moduleid;

            SetDelimiters();

            modulesDataTable = modulesdatatable;
            licensesDataTable = licensesdatatable;
            usersDataTable = usersdatatable;
        }

        #region SET CONTROLS

        /// <summary>
        /// Restores the default state, with Activate selected and the key box focused.
        /// Activate(int) also calls it after a key fails verification, so the user lands back on
        /// the key entry.
        /// </summary>
        public virtual void SetControls()
        {
            if (radioButtonActivate != null)
            {
                radioButtonActivate.Checked = true;
            }

            if (textBoxActivationKey != null)
            {
                textBoxActivationKey.Focus();
            }

            Refresh();
        }

        #endregion SET CONTROLS

        #region HIDE CONTROLS

        /// <summary>
        /// This function hides some controls on the WIndow.
        /// </summary>
        public virtual void HideControls()
        {
        }

        #endregion HIDE CONTROLS

        #region FORM EVENT FUNCTIONS

        #region ActivationWizard_Load

        /// <summary>
        /// This event fires when the activation wizard window is loaded.
        /// </summary>
        public virtual void ActivationWizard_Load(object sender, EventArgs e)
        {
            try
            {
                // The order matters: InitializeVariables sets currentFormType first,
                // InitializeManagers must come before SetTitles because titles read module names
                // through activationWizardManager, and SetControls comes last.
                InitializeVariables();
                InitializeManagers();
                SetTitles();
                SetControls();
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so a failure in one step leaves the
                // later steps unrun while the page stays open.
                errorLogger.LogError(MODULENAME, "ActivationWizard_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        #endregion ActivationWizard_Load

        #region ActivationWizard_Resize

        /// <summary>
        /// This event is raised when the form is resized (maximized, minimized, or set to normal).
        /// </summary>
        public virtual void ActivationWizard_Resize(object sender, EventArgs e)
        {
            // Window resizes reuse the panel layout so both events move the controls the same way.
            panelDetails_Resize(sender, e);
        }

        #endregion ActivationWizard_Resize

        #region ActivationWizard_Closing

        /// <summary>
        /// This event fires when this window is closed (Top right X).
        /// </summary>
        public virtual void ActivationWizard_Closing(object sender, CancelEventArgs e)
        {
            // Reports to the wizard's caller whether the module ended up activated: OK if it is,
            // Cancel otherwise. This is set on the host form reached through the Welcome page, and
            // the step is skipped without a manager or Welcome page.
            if (activationWizardManager != null)
            {
                if (activationWizard_Welcome != null)
                {
                    if (activationWizardManager.IsModuleActivated())
                    {
                        activationWizard_Welcome.activationWizardForm.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        activationWizard_Welcome.activationWizardForm.DialogResult = DialogResult.Cancel;
                    }
                }
            }

            // Clears only this instance's manager references. Other pages that received the same
            // managers through SetVariables keep theirs.
            TerminateManagers();

            Refresh();
        }

        #endregion ActivationWizard_Closing

        #region panelDetails_Resize

        /// <summary>
        /// This event fires when the panel containing the details is resized.
        /// </summary>
        public virtual void panelDetails_Resize(object sender, EventArgs e)
        {
            ResizeCommonComponents();
            ResizeFormSpecificComponents();
        }

        #endregion panelDetails_Resize

        #region textBoxActivationKey_TextChanged

        /// <summary>
        /// This event fires when the text if in the activation key textbox is changed.
        /// </summary>
        public virtual void textBoxActivationKey_TextChanged(object sender, EventArgs e)
        {
        }

        #endregion textBoxActivationKey_TextChanged

        #region buttonBack_Click

        /// <summary>
        /// This event fires when the back button is clicked next.
        /// </summary>
        public virtual void buttonBack_Click(object sender, EventArgs e)
        {
            // A page opened with From None, such as the first page or one reopened by
            // OpenPreviousForm, closes the host form instead of going back.
            if (formType_From == ActivationWizardFormType.None)
            {
                Close();
            }
            else
            {
                OpenPreviousForm();
            }
        }

        #endregion buttonBack_Click

        #region buttonNext_Click

        /// <summary>
        /// This event fires when the button next is clicked next.
        /// </summary>
        public virtual void buttonNext_Click(object sender, EventArgs e)
        {
            // ValidateForm is virtual. A false result keeps the user on the current page, and
            // OpenNextForm then chooses the next page from formType_To.
            bool validated = ValidateForm();

            if (validated)
            {
                OpenNextForm();
            }
        }

        #endregion buttonNext_Click

        #region buttonOpenModuleSelecter_Click

        /// <summary>
        /// This event fires when the Open Module Selecter button is clicked on.
        /// </summary>
        public virtual void buttonOpenModuleSelecter_Click(object sender, EventArgs e)
        {
            if (activationWizardManager != null)
            {
                // The module selector is opened before the wizard closes, so it does not depend on
                // this form staying open.
                activationWizardManager.OpenModuleSelecter();
            }

            // Retry tells the code that showed the wizard that the user chose the module selector,
            // as opposed to the OK or Cancel set when closing.
            SetDialogResult(DialogResult.Retry);
            Close();
        }

        #endregion buttonOpenModuleSelecter_Click

        #region linkLabelVisitWebsite_LinkClicked

        /// <summary>
        /// This event fires when the link to the website is clicked on.
        /// </summary>
        public virtual void linkLabelVisitWebsite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string websiteUrl = "";

            if (activationWizardManager != null)
            {
                // The home page address comes from the manager. Without a manager, or with an
                // empty address, the click does nothing.
                websiteUrl = activationWizardManager.GetWebsite_Home();

                if (!string.IsNullOrEmpty(websiteUrl))
                {
                    activationWizardManager.OpenWebsite(websiteUrl);
                }
            }
        }

        #endregion linkLabelVisitWebsite_LinkClicked

        #endregion FORM EVENT FUNCTIONS

        #region INITIALIZE FUNCTIONS

        public virtual void InitializeManagers()
        {
            try
            {
                // The wizard manager is built first from the module id, parent form and tables,
                // and config_System is given to it right after construction. The other managers
                // need only the module id.
                activationWizardManager = new ActivationWizardManager(currentModuleID, mdiParent, modulesDataTable, licensesDataTable, usersDataTable);
                activationWizardManager.config_System = config_System;

                activationManager = new ActivationManager(currentModuleID);
                activationKeyManager = new ActivationKeyManager(currentModuleID);
                confirmationCodeManager = new ConfirmationCodeManager(currentModuleID);
                trialManager = new TrialManager(currentModuleID);
                trialManager.config_System = config_System;
            }
            catch (Exception ex)
            {
                // Managers created before an exception stay in place and later ones are not
                // created, so callers must allow for any of them being null.
                errorLogger.LogError(MODULENAME, "InitializeManagers()", ex.Message, ex.StackTrace, ex);
            }
        }

        #region InitializeVariables

        public virtual void InitializeVariables()
        {
            // Marks this instance as the Welcome page. It is virtual so a derived page can report
            // its own kind.
            currentFormType = ActivationWizardFormType.Welcome;
        }

        #endregion InitializeVariables

        #endregion INITIALIZE FUNCTIONS

        #region SET FUNCTIONS

        #region SetTitles

        /// <summary>
        /// This function sets the title.
        /// </summary>
        public virtual void SetTitles()
        {
            // Without a manager, no text is changed. Each control is checked separately because a
            // page may not have every control.
            if (activationWizardManager != null)
            {
                string moduleName = activationWizardManager.GetModuleName(currentModuleID);
                string description = activationWizardManager.GetModuleDescription(currentModuleID);

                if (labelTitle != null)
                {
                    // With module name "Alpha" and description "Tools", the title reads "Welcome
                    // to Alpha - Tools.".
                    labelTitle.Text = "Welcome to " + moduleName + " - " + description + ".";
                }

                if (labelDescription != null)
                {
                    labelDescription.Text = "There are different editions of " + moduleName + ".  Please visit our website by clicking on the link below for more information about Editions.";
                }

                // Passes the module name to the host form's SetText, which does nothing when there
                // is no host form.
                SetText(moduleName);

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

        #endregion SetTitles

        #region SetDelimiters

        /// <summary>
        /// This function sets the delimiters.
        /// </summary>
        public void SetDelimiters()
        {
            charCommaDelimiter = commaDelimiter.ToCharArray();
            charDashDelimiter = dashDelimiter.ToCharArray();
            // Used as a separator array for string splitting, "x;x" becomes the three characters
            // 'x', ';' and 'x', and each of them splits on its own rather than the three-character
            // sequence.
            charSpecialDelimiter = specialDelimiter.ToCharArray();
        }

        #endregion SetDelimiters

        #endregion SET FUNCTIONS

        #region GET FUNCTIONS

        #region GetMode

        public Mode GetMode()
        {
            // Trial is returned when the previous page is neither Registration nor EditionUpgrade,
            // including when formType_From is None.
            Mode mode = Mode.Trial;

            string productActivationKey = GetProductActivationKey();
            string editionActivationKey = GetEditionActivationKey();

            switch (formType_From)
            {
                case ActivationWizardFormType.Registration:
                    // Coming from Registration, the mode follows the package type of the stored
                    // product and edition keys. For example, a package type id of 1 gives
                    // Standard.
                    int packageTypeID = GetPackageTypeID(productActivationKey, editionActivationKey);
                    mode = GetMode(packageTypeID);
                    break;

                case ActivationWizardFormType.EditionUpgrade:
                    mode = Mode.Pro;
                    break;
            }

            return mode;
        }

        public Mode GetMode(int packageTypeID)
        {
            // Only package type 1 (Standard) yields Standard. Every other value, 0 and 4 included,
            // yields Pro, so Trial is never returned from this overload.
            Mode mode = Mode.Trial;

            if (packageTypeID == (int)Enum.Parse(typeof(Mode), Mode.Standard.ToString()))
            {
                mode = Mode.Standard;
            }
            else
            {
                mode = Mode.Pro;
            }

            return mode;
        }

        #endregion GetMode

        #region GetProgramName

        /// <summary>
        /// This function gets the PROGRAM NAME.
        /// </summary>
        public string GetProgramName()
        {
            // Like the other wrappers in this region, this returns its empty default when
            // activationWizardManager is null, so callers cannot tell a missing manager from an
            // empty value.
            string programName = "";

            if (activationWizardManager != null)
            {
                programName = activationWizardManager.GetProgramName();
            }

            return programName;
        }

        #endregion GetProgramName

        #region GetModuleName

        /// <summary>
        /// This function gets the MODULE NAME.
        /// </summary>
        public string GetModuleName()
        {
            string moduleName = "";

            if (activationWizardManager != null)
            {
                moduleName = activationWizardManager.GetModuleName(currentModuleID);
            }

            return moduleName;
        }

        #endregion GetModuleName

        #region GetModuleIsIncluded

        /// <summary>
        /// This function gets the boolean value from Modules Table. This field determines whether a module is included in the program.
        /// </summary>
        public bool GetModuleIsIncluded()
        {
            bool moduleIsIncluded = false;

            if (activationWizardManager != null)
            {
                // Both module flags are looked up in the module data for currentModuleID.
                moduleIsIncluded = activationWizardManager.GetModuleIsIncluded(currentModuleID);
            }

            return moduleIsIncluded;
        }

        #endregion GetModuleIsIncluded

        #region GetModuleIsActive

        /// <summary>
        /// This function gets the boolean value from Modules Table. This field determines whether a module is actually available.
        /// </summary>
        public bool GetModuleIsActive()
        {
            bool moduleIsActive = false;

            if (activationWizardManager != null)
            {
                moduleIsActive = activationWizardManager.GetModuleIsActive(currentModuleID);
            }

            return moduleIsActive;
        }

        #endregion GetModuleIsActive

        #region IsModuleIncluded

        /// <summary>
        /// This function tells whether the module is included for the current program.
        /// </summary>
        public bool IsModuleIncluded()
        {
            bool moduleIsIncluded = false;

            moduleIsIncluded = GetModuleIsIncluded();

            // The message goes through DisplayMessage, which shows nothing without a manager. In
            // that case the method returns false silently.
            if (!moduleIsIncluded)
            {
                string message = "This module is not included and therefore cannot be opened.";
                DisplayMessage(message);
            }

            return moduleIsIncluded;
        }

        #endregion IsModuleIncluded

        #region IsModuleActive

        /// <summary>
        /// This function gets whether the Module is active.
        /// </summary>
        public bool IsModuleActive()
        {
            bool moduleIsActive = false;

            moduleIsActive = GetModuleIsActive();

            if (!moduleIsActive)
            {
                // Both addresses are embedded in the message as returned, so without a manager
                // they would be empty. In that case the message is not shown anyway.
                string websiteUrl_Updates = GetWebsiteUrl_Updates();
                string websiteUrl_Home = GetWebsiteUrl_Home();

                string message = "This module is not available at the current time.  Please check the " + Environment.NewLine +
                "update page at our website (" + websiteUrl_Updates + ") " + Environment.NewLine +
                "for updates.  Also, be sure to sign up for our newsletter at " + Environment.NewLine +
                websiteUrl_Home + " so you will be notified when " + Environment.NewLine +
                "new modules become available.";
                DisplayMessage(message);
            }

            return moduleIsActive;
        }

        #endregion IsModuleActive

        #region GetModuleVersion

        /// <summary>
        /// This function gets the version.
        /// </summary>
        public string GetModuleVersion()
        {
            string moduleVersion = "";

            if (activationWizardManager != null)
            {
                moduleVersion = activationWizardManager.GetModuleVersion(currentModuleID);
            }

            return moduleVersion;
        }

        #endregion GetModuleVersion

        #region GetModuleBuild

        /// <summary>
        /// This function gets the build.
        /// </summary>
        public string GetModuleBuild()
        {
            string moduleBuild = "";

            if (activationWizardManager != null)
            {
                moduleBuild = activationWizardManager.GetModuleBuild(currentModuleID);
            }

            return moduleBuild;
        }

        #endregion GetModuleBuild

        #region GetIPAddress

        /// <summary>
        /// This function returns the IP address.
        /// </summary>
        public string GetIPAddress()
        {
            string ipAddress = "";

            if (activationWizardManager != null)
            {
                ipAddress = activationWizardManager.GetIPAddress();
            }

            return ipAddress;
        }

        #endregion GetIPAddress

        #region IsModuleActivated

        /// <summary>
        /// This function gets a boolean indicating whether the module is currently activated.
        /// </summary>
        public bool IsModuleActivated()
        {
            bool moduleIsActivated = false;

            if (activationWizardManager != null)
            {
                // Without a manager, the module counts as not activated.
                moduleIsActivated = activationWizardManager.IsModuleActivated();
            }

            return moduleIsActivated;
        }

        #endregion IsModuleActivated

        #region GetPackage

        public int GetPackage()
        {
            int packageTypeID = 0;

            if (activationWizardManager != null)
            {
                // Uses currentActivationKey, so the result depends on which key was last stored
                // there, for example by VerifyActivationKey().
                packageTypeID = activationWizardManager.GetPackage(currentActivationKey);
            }

            return packageTypeID;
        }

        /// <summary>
        /// Although the parameter is named confirmationCode, this overload is called with
        /// activation keys throughout this class. It returns 0 without a manager.
        /// </summary>
        public int GetPackage(string confirmationCode)
        {
            int packageTypeID = 0;

            if (activationWizardManager != null)
            {
                packageTypeID = activationWizardManager.GetPackage(confirmationCode);
            }

            return packageTypeID;
        }

        #endregion GetPackage

        #region GetPackageTypeID

        public int GetPackageTypeID()
        {
            // Reads both stored keys itself and then applies the same rule as the two-argument
            // overload below.
            int packageTypeID = 0;

            string productActivationKey = GetProductActivationKey();
            string editionActivationKey = GetEditionActivationKey();

            if (activationWizardManager != null)
            {
                string upgradeActivationKey = "";
                int packageTypeIDFromActivationKey = GetPackage(editionActivationKey);

                // When the edition key's own package id is 4 (Mode.ProUpgrade), the same key is
                // also passed as the upgrade key. For package ids 2 or 0, the upgrade key is sent
                // as an empty string.
                if (packageTypeIDFromActivationKey == (int)Mode.ProUpgrade)
                {
                    upgradeActivationKey = editionActivationKey;
                }

                // The manager combines all three keys into one package type id, and this method
                // returns 0 while the manager is null.
                packageTypeID = activationWizardManager.GetPackageTypeID(productActivationKey, upgradeActivationKey, editionActivationKey);
            }

            return packageTypeID;
        }

        public int GetPackageTypeID(string productionActivationKey, string editionActivationKey)
        {
            int packageTypeID = 0;

            if (activationWizardManager != null)
            {
                string upgradeActivationKey = "";
                int packageTypeIDFromActivationKey = GetPackage(editionActivationKey);

                if (packageTypeIDFromActivationKey == (int)Mode.ProUpgrade)
                {
                    upgradeActivationKey = editionActivationKey;
                }

                packageTypeID = activationWizardManager.GetPackageTypeID(productionActivationKey, upgradeActivationKey, editionActivationKey);
            }

            return packageTypeID;
        }

        #endregion GetPackageTypeID

        #region Activate

        /// <summary>
        /// This function activates the standard edition and opens the next form.
        /// </summary>
        public virtual bool Activate()
        {
            bool activated = false;

            // Parsing the enum value's name back gives its numeric value, the same number a cast
            // would give, and that number is used as the activation type id.
            int activationTypeID = (int)Enum.Parse(typeof(ActivationManager.ActivationType), ActivationManager.ActivationType.StandardVersion.ToString());

            activated = Activate(activationTypeID);

            if (activated)
            {
                // On success, the mode is derived from the type id and the wizard moves on to the
                // page named by formType_To.
                SetModes(activationTypeID);
                OpenNextForm();
            }
            else
            {
                // After a failed activation the wizard stays on the current page in Trial mode.
                currentMode = Mode.Trial;
            }

            return activated;
        }

        /// <summary>
        /// This function activates the given activation type via the web service.
        /// </summary>
        public virtual bool Activate(int activationTypeID)
        {
            bool activated = false;

            if (activationKeyManager != null)
            {
                // Default key for any type id not matched below, including 0 and 5.
                string activationKey = currentActivationKey;

                // Mapping from type id to stored key: 1 uses currentActivationKey, 2
                // currentProEditionActivationKey, 3 currentServiceAgreementActivationKey and 4
                // currentProEditionUpgradeActivationKey.
                if (activationTypeID == 1)
                {
                    activationKey = currentActivationKey;
                }
                else if (activationTypeID == 2)
                {
                    activationKey = currentProEditionActivationKey;
                }
                else if (activationTypeID == 3)
                {
                    activationKey = currentServiceAgreementActivationKey;
                }
                else if (activationTypeID == 4)
                {
                    activationKey = currentProEditionUpgradeActivationKey;
                }

                bool verified = false;

                // Type 5 skips key checking entirely and type 0 never passes. Any other id, for
                // example 7, is verified against the key chosen above using that same id.
                if (activationTypeID == 5)
                {
                    verified = true;
                }
                else if (activationTypeID != 0)
                {
                    verified = VerifyActivationKey(activationKey, activationTypeID);
                }

                // User details are loaded from the users table only when none are held yet, and
                // this happens before the verification result is examined.
                if (string.IsNullOrEmpty(currentUserName))
                {
                    SetCurrentUserInfo();
                }

                if (verified)
                {
                    if (activationManager != null)
                    {
                        try
                        {
                            string ipAddress = GetIPAddress();
                            string moduleVersion = GetModuleVersion();
                            string moduleBuild = GetModuleBuild();

                            // The key, the user's contact details, the IP address, the computer
                            // name and the module version and build all go to the web service in
                            // one call. Its boolean result decides the rest of the method.
                            activated = activationManager.ActivateViaWebService(activationKey, currentUserEmail, ipAddress, currentUserComputerName, moduleVersion, moduleBuild, currentUserAddress, currentUserCity, currentUserCompany, currentUserCountry, currentUserPhone, currentUserPurchasedFrom, currentUserState, currentUserZip);
                        }
                        catch (Exception ex)
                        {
                            // Any exception from the web call is logged and treated as a failed
                            // activation, which falls through to the error-copy branch below.
                            errorLogger.LogError(MODULENAME, "Activate(int activationTypeID)", ex.Message, ex.StackTrace, ex);
                            activated = false;
                        }
                    }

                    if (activated)
                    {
                        if (activationWizardManager != null)
                        {
                            // The activation type is stored on the manager before license
                            // information is written.
                            activationWizardManager.currentActivationTypeID = activationTypeID;
                        }

                        // A service agreement activation (type 3) also writes its key into the
                        // service agreement column of the manager's license row, if such a row
                        // exists. The local table reference is then refreshed from the manager.
                        if (activationTypeID == 3)
                        {
                            if (activationWizardManager != null)
                            {
                                Licenses licenses = new Licenses();
                                DataRow licenseDataRow = activationWizardManager.GetLicenseDataRow();

                                if (licenseDataRow != null)
                                {
                                    licenseDataRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY] = activationKey;
                                }

                                licensesDataTable = activationWizardManager.licensesDataTable;
                                licenses = null;
                            }
                        }

                        // Activation only counts as successful if the license and user information
                        // is also saved, so a save failure turns a successful web activation into
                        // false.
                        activated = SetUserLicenseInfo(activationKey);

                        if (!activated)
                        {
                            // A failed save leads to the administrator check, which may offer to
                            // restart the program elevated. Whatever the user answers, activated
                            // stays false.
                            HasPrivileges();
                        }

                        if (activated)
                        {
                            // The mode is derived from the activation type id only after both the
                            // web activation and the save have succeeded.
                            SetModes(activationTypeID);
                        }
                    }
                    else
                    {
                        if (activationManager != null)
                        {
                            // The failure details are copied here so that SetVariables can pass
                            // them to the next page, such as the alternative activation page.
                            errorCode = activationManager.errorCode;
                            errorMessage = activationManager.errorMessage;
                            numberAllowed = activationManager.numberAllowed;
                            computerNames = activationManager.computerNames;
                            activationDates = activationManager.activationDates;
                        }

                        currentMode = Mode.Trial;
                    }
                }
                else
                {
                    // With an unverified key nothing is sent. SetControls reselects Activate and
                    // refocuses the key box.
                    SetControls();
                }
            }

            return activated;
        }

        #endregion Activate

        #region VerifyActivationKey

        /// <summary>
        /// This function verifies the stored product or edition activation key.
        /// </summary>
        public bool VerifyActivationKey()
        {
            bool verified = false;

            string productActivationKey = GetProductActivationKey();
            string editionActivationKey = GetEditionActivationKey();

            // The package type of the stored keys decides which key is checked. A type matching
            // StandardVersion uses the product key, and any other type uses the edition key.
            int packageTypeID = GetPackageTypeID(productActivationKey, editionActivationKey);

            if (packageTypeID == (int)Enum.Parse(typeof(ActivationManager.ActivationType), ActivationManager.ActivationType.StandardVersion.ToString()))
            {
                // The chosen key is stored in currentActivationKey, so later calls to GetPackage()
                // and SetModes() use it.
                currentActivationKey = productActivationKey;
            }
            else
            {
                currentActivationKey = editionActivationKey;
            }

            // The package type id doubles as the activation type for the key check.
            verified = VerifyActivationKey(currentActivationKey, packageTypeID);

            return verified;
        }

        /// <summary>
        /// This function verifies the current activation key.
        /// </summary>
        public bool VerifyActivationKey(int activationTypeID)
        {
            bool verified = false;

            // Checks currentActivationKey against the type given by the caller.
            verified = VerifyActivationKey(currentActivationKey, activationTypeID);

            return verified;
        }

        /// <summary>
        /// This function verifies an activation key for the given activation type.
        /// </summary>
        public bool VerifyActivationKey(string activationKey, int activationTypeID)
        {
            bool verified = false;

            if (activationKeyManager != null)
            {
                // Returns false without contacting anything while activationKeyManager is null.
                verified = activationKeyManager.verifyActivationKey(activationKey, activationTypeID);
            }

            return verified;
        }

        /// <summary>
        /// This function verifies a standard or pro edition activation key.
        /// </summary>
        public bool VerifyActivationKey(string activationKey)
        {
            bool verified = false;

            int packageTypeID = GetPackage(activationKey);

            // Only package ids 1 (Standard) and 2 (Pro) are checked, and the package id is passed
            // as the activation type. For example, a key whose package id is 4 is rejected here
            // with a message and false.
            if (packageTypeID == (int)Enum.Parse(typeof(Mode), Mode.Standard.ToString()) || packageTypeID == (int)Enum.Parse(typeof(Mode), Mode.Pro.ToString()))
            {
                if (activationKeyManager != null)
                {
                    verified = activationKeyManager.verifyActivationKey(activationKey, packageTypeID);
                }
            }
            else
            {
                string message = "This is not a valid activation key.";

                // For module ids 1 and 7 the message names the two editions and the module.
                // Because of the Mode aliases, the edition names printed depend on which name
                // Enum.Format picks for each value.
                if (currentModuleID == 1 || currentModuleID == 7)
                {
                    string moduleName = GetModuleName();
                    message = "This is not a valid " + Enum.Format(typeof(Mode), Mode.Standard, "g") + " or " + Enum.Format(typeof(Mode), Mode.Pro, "g") + " Edition " + moduleName + " activation key.";
                }

                DisplayMessage(message);
            }

            return verified;
        }

        #endregion VerifyActivationKey

        #region SetModes

        /// <summary>
        /// This function sets the mode from the current activation key.
        /// </summary>
        public void SetModes()
        {
            // Derives the mode from currentActivationKey, so the key must be stored before this is
            // called.
            int packageTypeID = GetPackage(currentActivationKey);
            SetModes(packageTypeID);
        }

        /// <summary>
        /// This function sets the mode from the package type.
        /// </summary>
        public void SetModes(int packageTypeID)
        {
            // StandardVersion maps to Standard, and both ProVersion_Upgrade and ProVersion map to
            // Pro. Any other value, including 0, leaves currentMode unchanged.
            if (packageTypeID == (int)Enum.Parse(typeof(ActivationManager.ActivationType), ActivationManager.ActivationType.StandardVersion.ToString()))
            {
                currentMode = Mode.Standard;
            }
            else if (packageTypeID == (int)Enum.Parse(typeof(ActivationManager.ActivationType), ActivationManager.ActivationType.ProVersion_Upgrade.ToString()))
            {
                currentMode = Mode.Pro;
            }
            else if (packageTypeID == (int)Enum.Parse(typeof(ActivationManager.ActivationType), ActivationManager.ActivationType.ProVersion.ToString()))
            {
                currentMode = Mode.Pro;
            }
        }

        #endregion SetModes

        #region GetActivationKey

        /// <summary>
        /// This function gets the activation key from the user.
        /// </summary>
        public string GetActivationKey()
        {
            string activationKey = "";

            // Priority order is edition key, then edition upgrade key, then product key. Both null
            // and empty count as missing, and the result is empty when all three are missing.
            activationKey = GetEditionActivationKey();

            if (string.IsNullOrEmpty(activationKey))
            {
                activationKey = GetEditionUpgradeActivationKey();
            }

            if (string.IsNullOrEmpty(activationKey))
            {
                activationKey = GetProductActivationKey();
            }

            return activationKey;
        }

        #endregion GetActivationKey

        #region GetProductActivationKey

        /// <summary>
        /// This function gets the product activation key.
        /// </summary>
        public string GetProductActivationKey()
        {
            string productActivationKey = "";

            if (activationWizardManager != null)
            {
                // Product, edition and edition upgrade keys, and the product and edition
                // confirmation codes, are looked up for currentModuleID.
                productActivationKey = activationWizardManager.GetProductActivationKey(currentModuleID);
            }

            return productActivationKey;
        }

        #endregion GetProductActivationKey

        #region GetEditionUpgradeActivationKey

        /// <summary>
        /// This function gets the edition upgrade activation key.
        /// </summary>
        public string GetEditionUpgradeActivationKey()
        {
            string editionUpgradeActivationKey = "";

            if (activationWizardManager != null)
            {
                editionUpgradeActivationKey = activationWizardManager.GetEditionUpgradeActivationKey(currentModuleID);
            }

            return editionUpgradeActivationKey;
        }

        #endregion GetEditionUpgradeActivationKey

        #region GetEditionActivationKey

        /// <summary>
        /// This function gets the edition activation key.
        /// </summary>
        public string GetEditionActivationKey()
        {
            string editionActivationKey = "";

            if (activationWizardManager != null)
            {
                editionActivationKey = activationWizardManager.GetEditionActivationKey(currentModuleID);
            }

            return editionActivationKey;
        }

        #endregion GetEditionActivationKey

        #region GetServiceAgreementActivationKey

        /// <summary>
        /// This function gets the service agreement key.
        /// </summary>
        public string GetServiceAgreementActivationKey()
        {
            string serviceAgreementActivationKey = "";

            if (activationWizardManager != null)
            {
                // Unlike the product and edition getters, the service agreement key and
                // confirmation code are requested without a module id.
                serviceAgreementActivationKey = activationWizardManager.GetServiceAgreementActivationKey();
            }

            return serviceAgreementActivationKey;
        }

        #endregion GetServiceAgreementActivationKey

        #region GetProductConfirmationCode

        /// <summary>
        /// This function gets the product confirmation code.
        /// </summary>
        public string GetProductConfirmationCode()
        {
            string productConfirmationCode = "";

            if (activationWizardManager != null)
            {
                productConfirmationCode = activationWizardManager.GetProductConfirmationCode(currentModuleID);
            }

            return productConfirmationCode;
        }

        #endregion GetProductConfirmationCode

        #region GetEditionConfirmationCode

        /// <summary>
        /// This function gets the edition confirmation code.
        /// </summary>
        public string GetEditionConfirmationCode()
        {
            string editionConfirmationCode = "";

            if (activationWizardManager != null)
            {
                editionConfirmationCode = activationWizardManager.GetEditionConfirmationCode(currentModuleID);
            }

            return editionConfirmationCode;
        }

        #endregion GetEditionConfirmationCode

        #region GetServiceAgreementConfirmationCode

        /// <summary>
        /// This function gets the service agreement confirmation code.
        /// </summary>
        public string GetServiceAgreementConfirmationCode()
        {
            string serviceAgreementConfirmationCode = "";

            if (activationWizardManager != null)
            {
                serviceAgreementConfirmationCode = activationWizardManager.GetServiceAgreementConfirmationCode();
            }

            return serviceAgreementConfirmationCode;
        }

        #endregion GetServiceAgreementConfirmationCode

        #region GetActivationTypeText

        /// <summary>
        /// This function returns the activation type for this wizard.
        /// </summary>
        public string GetActivationTypeText()
        {
            // Each text begins with a space so it can be appended directly after a module name.
            // Pages other than the three handled below get " Standard Edition".
            string activationTypeText = " Standard Edition";

            switch (formType_From)
            {
                case ActivationWizardFormType.Registration:
                    string productActivationKey = GetProductActivationKey();
                    string editionActivationKey = GetEditionActivationKey();

                    // Coming from Registration, the package type of the stored keys decides the
                    // text: 1 gives Standard and 2 gives Pro. Any other id keeps the Standard
                    // default.
                    int packageTypeID = GetPackageTypeID(productActivationKey, editionActivationKey);

                    if (packageTypeID == (int)Enum.Parse(typeof(Mode), Mode.Standard.ToString()))
                    {
                        activationTypeText = " Standard Edition";
                    }
                    else if (packageTypeID == (int)Enum.Parse(typeof(Mode), Mode.Pro.ToString()))
                    {
                        activationTypeText = " Pro Edition";
                    }
                    break;

                case ActivationWizardFormType.EditionUpgrade:
                    activationTypeText = " Pro Edition Upgrade";
                    break;

                case ActivationWizardFormType.ServiceAgreement:
                    activationTypeText = " Service Agreement";
                    break;
            }

            return activationTypeText;
        }

        #endregion GetActivationTypeText

        #region GetQueryString

        /// <summary>
        /// This function gets the query string.
        /// </summary>
        public virtual string GetQueryString()
        {
            string queryString = "";

            if (activationWizardManager != null)
            {
                // All three query string overloads return an empty string without a manager.
                queryString = activationWizardManager.GetQueryString();
            }

            return queryString;
        }

        /// <summary>
        /// This function gets the query string.
        /// </summary>
        public virtual string GetQueryString(string name, string companyName, string emailAddress, string address, string city, string state, string zipCode, string country, string phone, string purchasedFrom, string computerName, string activationKey, string upgradeActivationKey, string proEditionActivationKey, string serviceAgreementActivationKey, int activationTypeID)
        {
            string queryString = "";

            if (activationWizardManager != null)
            {
                // Arguments are passed in the same order they arrive, so any change to the
                // manager's parameter list must be mirrored here.
                queryString = activationWizardManager.GetQueryString(
                    name,
                    companyName,
                    emailAddress,
                    address,
                    city,
                    state,
                    zipCode,
                    country,
                    phone,
                    purchasedFrom,
                    computerName,
                    activationKey,
                    upgradeActivationKey,
                    proEditionActivationKey,
                    serviceAgreementActivationKey,
                    activationTypeID);
            }

            return queryString;
        }

        /// <summary>
        /// This function gets the query string.
        /// </summary>
        public virtual string GetQueryString_Deactivate()
        {
            string queryString = "";

            if (activationWizardManager != null)
            {
                queryString = activationWizardManager.GetQueryString_Deactivate();
            }

            return queryString;
        }

        #endregion GetQueryString

        #region GetWebsiteUrl

        #region GetWebsiteUrl_Purchase

        /// <summary>
        /// This function gets the web site purchase url.
        /// </summary>
        public string GetWebsiteUrl_Purchase()
        {
            string websiteUrl_Purchase = "";

            if (activationWizardManager != null)
            {
                websiteUrl_Purchase = activationWizardManager.GetWebsite_Purchase();
            }

            return websiteUrl_Purchase;
        }

        #endregion GetWebsiteUrl_Purchase

        #region GetWebsiteUrl_PurchaseEditionUpgrade

        /// <summary>
        /// This function gets the web site purchase edition upgrade url.
        /// </summary>
        public string GetWebsiteUrl_PurchaseEditionUpgrade()
        {
            string websiteUrl_PurchaseEditionUpgrade = "";

            if (activationWizardManager != null)
            {
                websiteUrl_PurchaseEditionUpgrade = activationWizardManager.GetWebsite_PurchaseEditionUpgrade();
            }

            return websiteUrl_PurchaseEditionUpgrade;
        }

        #endregion GetWebsiteUrl_PurchaseEditionUpgrade

        #region GetWebsiteUrl_PurchaseServiceAgreement

        /// <summary>
        /// This function gets the web site purchase service agreement url.
        /// </summary>
        public string GetWebsiteUrl_PurchaseServiceAgreement()
        {
            string websiteUrl_PurchaseServiceAgreement = "";

            if (activationWizardManager != null)
            {
                websiteUrl_PurchaseServiceAgreement = activationWizardManager.GetWebsite_PurchaseServiceAgreement();
            }

            return websiteUrl_PurchaseServiceAgreement;
        }

        #endregion GetWebsiteUrl_PurchaseServiceAgreement

        #region GetWebsiteUrl_Activate

        /// <summary>
        /// This function gets the web site activate url.
        /// </summary>
        public string GetWebsiteUrl_Activate()
        {
            string websiteUrl_Activate = "";

            if (activationWizardManager != null)
            {
                websiteUrl_Activate = activationWizardManager.GetWebsite_Activate();
            }

            return websiteUrl_Activate;
        }

        #endregion GetWebsiteUrl_Activate

        #region GetWebsiteUrl_Home

        /// <summary>
        /// This function gets the web site home url.
        /// </summary>
        public string GetWebsiteUrl_Home()
        {
            string websiteUrl_Home = "";

            if (activationWizardManager != null)
            {
                websiteUrl_Home = activationWizardManager.GetWebsite_Home();
            }

            return websiteUrl_Home;
        }

        #endregion GetWebsiteUrl_Home

        #region GetWebsiteUrl_Updates

        /// <summary>
        /// This function gets the web site updates url.
        /// </summary>
        public string GetWebsiteUrl_Updates()
        {
            string websiteUrl_Updates = "";

            if (activationWizardManager != null)
            {
                websiteUrl_Updates = activationWizardManager.GetWebsite_Updates();
            }

            return websiteUrl_Updates;
        }

        #endregion GetWebsiteUrl_Updates

        #region OpenWebsite

        /// <summary>
        /// This function opens the web site.
        /// </summary>
        public virtual void OpenWebsite(string websiteUrl)
        {
            // Empty addresses are ignored, as are calls made while there is no manager, so the
            // purchase buttons do nothing when no URL is configured.
            if (!string.IsNullOrEmpty(websiteUrl))
            {
                if (activationWizardManager != null)
                {
                    activationWizardManager.OpenWebsite(websiteUrl);
                }
            }
        }

        #endregion OpenWebsite

        #endregion GetWebsiteUrl

        #region GetPurchaseUrl

        /// <summary>
        /// This function opens the web site for purchase.
        /// </summary>
        public virtual void Purchase()
        {
            // The purchase address is looked up and opened in one step. An empty address leaves
            // nothing opened.
            string websiteUrl_Purchase = GetWebsiteUrl_Purchase();
            OpenWebsite(websiteUrl_Purchase);
        }

        /// <summary>
        /// This function opens the web site for purchase edition upgrade.
        /// </summary>
        public virtual void PurchaseEditionUpgrade()
        {
            string websiteUrl_PurchaseEditionUpgrade = GetWebsiteUrl_PurchaseEditionUpgrade();
            OpenWebsite(websiteUrl_PurchaseEditionUpgrade);
        }

        /// <summary>
        /// This function goes to Service Agreement window.
        /// </summary>
        public virtual void NoThanks()
        {
            // Declining leads to the service agreement step, which itself skips straight to
            // Congratulations when a service agreement key is already stored.
            OpenServiceAgreement();
        }

        #endregion GetPurchaseUrl

        #region SetMode

        /// <summary>
        /// This function sets the mode of the activation wizard window.
        /// </summary>
        public void SetMode(bool defaultMode)
        {
            if (activationWizardForm != null)
            {
                // Forwarded to the host form. Without one the call does nothing.
                activationWizardForm.SetMode(defaultMode);
            }
        }

        #endregion SetMode

        #endregion GET FUNCTIONS

        #region VALIDATE FUNCTIONS

        #region ValidateForm

        /// <summary>
        /// This function gets a boolean indicating whether there was a activate or no selection, as well as activation key.
        /// </summary>
        public virtual bool ValidateForm()
        {
            bool passedValidation = true;
            string message = "";

            if (message != "")
            {
                if (activationWizardManager != null)
                {
                    activationWizardManager.DisplayMessage(message);
                }
            }

            return passedValidation;
        }

        #endregion ValidateForm

        #endregion VALIDATE FUNCTION

        #region OPEN NEXT AND PREVIOUS FORMS

        #region OpenWelcome

        public void OpenWelcome()
        {
            // The new Welcome page comes from this page and leads to Registration on Next.
            OpenWelcome(currentFormType, ActivationWizardFormType.Registration);
        }

        public void OpenWelcome(ActivationWizardFormType formtype_from, ActivationWizardFormType formtype_to)
        {
            // The old reference is dropped rather than reused, so each visit gets a new page
            // object with fresh state.
            if (welcomeForm != null)
            {
                welcomeForm = null;
            }

            // The Welcome page is the only page whose constructor also receives the host form.
            welcomeForm = new ActivationWizard_Welcome(currentModuleID, activationWizardForm);
            // The order is needed: variables must be copied before the page becomes current and
            // before its load handler reads the managers and controls.
            SetVariables(welcomeForm, formtype_from, formtype_to);
            currentActivationWizard = welcomeForm;
            // The load handler is called directly with placeholder arguments rather than raised by
            // the host form. In its base version it rebuilds managers from the page's own fields.
            welcomeForm.ActivationWizard_Load(new object(), new EventArgs());
        }

        public void OpenWelcome(ActivationWizardFormType formtype_from, ActivationWizardFormType formtype_to, string activationKey)
        {
            if (welcomeForm != null)
            {
                welcomeForm = null;
            }

            welcomeForm = new ActivationWizard_Welcome(currentModuleID, activationWizardForm);
            SetVariables(welcomeForm, formtype_from, formtype_to);
            SetCurrentUserInfo(welcomeForm);
            currentActivationWizard = welcomeForm;
            welcomeForm.ActivationWizard_Load(new object(), new EventArgs());
        }

        private void setVariables(ActivationWizardFormType formtype_from, ActivationWizardFormType formtype_to, string activationKey)
        {
            activationWizard_Welcome.formType_From = formtype_from;
            activationWizard_Welcome.formType_To = formtype_to;

            if (activationKey != "")
            {
                activationWizard_Welcome.radioButtonActivate.Checked = true;
                activationWizard_Welcome.textBoxActivationKey.Text = activationKey;
                SetModes();
                activationWizard_Welcome.currentMode = currentMode;
            }
        }

        private void setVariables(ActivationWizardFormType formtype_from, ActivationWizardFormType formtype_to, string activationKey, string confirmationCodeKey)
        {
            activationWizard_Welcome.formType_From = formtype_from;
            activationWizard_Welcome.formType_To = formtype_to;

            if (activationKey != "")
            {
                activationWizard_Welcome.radioButtonActivate.Checked = true;
                activationWizard_Welcome.textBoxActivationKey.Text = activationKey;
                activationWizard_Welcome.currentActivationKey = activationKey;
                SetModes();
                activationWizard_Welcome.currentMode = currentMode;
            }

            if (confirmationCodeKey != null)
            {
                activationWizard_Welcome.currentConfirmationCode = confirmationCodeKey;
            }
        }

        #endregion OpenWelcome

        #region OpenRegistration

        public void OpenRegistration()
        {
            // The default route is Registration leading on to EditionUpgrade.
            OpenRegistration(currentFormType, ActivationWizardFormType.EditionUpgrade);
        }

        public void OpenRegistration(ActivationWizardFormType formtype_from, ActivationWizardFormType formtype_to)
        {
            if (registrationForm != null)
            {
                registrationForm = null;
            }

            // The same build, copy, make current and load sequence as OpenWelcome. User details
            // are copied again after SetVariables.
            registrationForm = new ActivationWizard_Registration(currentModuleID);
            SetVariables(registrationForm, formtype_from, formtype_to);
            SetCurrentUserInfo(registrationForm);
            currentActivationWizard = registrationForm;
            registrationForm.ActivationWizard_Load(new object(), new EventArgs());
        }

        #endregion OpenRegistration

        #region OpenEditionUpgrade

        public void OpenEditionUpgrade()
        {
            OpenEditionUpgrade(currentFormType, ActivationWizardFormType.ServiceAgreement);
        }

        public void OpenEditionUpgrade(ActivationWizardFormType formtype_from, ActivationWizardFormType formtype_to)
        {
            if (editionUpgradeForm != null)
            {
                editionUpgradeForm = null;
            }

            editionUpgradeForm = new ActivationWizard_EditionUpgrade(currentModuleID);
            SetVariables(editionUpgradeForm, formtype_from, formtype_to);
            SetCurrentUserInfo(editionUpgradeForm);
            currentActivationWizard = editionUpgradeForm;
            editionUpgradeForm.ActivationWizard_Load(new object(), new EventArgs());

            // After the page loads, the stored keys decide whether it is needed at all.
            string productActivationKey = GetProductActivationKey();
            string editionActivationKey = GetEditionActivationKey();

            if (!string.IsNullOrEmpty(editionActivationKey))
            {
                int packageTypeID = GetPackageTypeID(productActivationKey, editionActivationKey);

                // When a stored edition key belongs to the full Pro version, the upgrade page is
                // passed over at once by running its Next handler. The key is stored on this
                // instance after the page had already received its copy of currentActivationKey.
                if (packageTypeID == (int)Enum.Parse(typeof(ActivationManager.ActivationType), ActivationManager.ActivationType.ProVersion.ToString()))
                {
                    currentActivationKey = editionActivationKey;
                    editionUpgradeForm.buttonNext_Click(new object(), new EventArgs());
                }
            }
        }

        #endregion OpenEditionUpgrade

        #region OpenServiceAgreement

        public void OpenServiceAgreement()
        {
            OpenServiceAgreement(currentFormType, ActivationWizardFormType.Congratulations);
        }

        public void OpenServiceAgreement(ActivationWizardFormType formtype_from, ActivationWizardFormType formtype_to)
        {
            // A stored service agreement key means the agreement step has already been done, so
            // the wizard goes straight to Congratulations and the requested From and To values are
            // not used.
            string serviceAgreementActivationKey = GetServiceAgreementActivationKey();

            if (string.IsNullOrEmpty(serviceAgreementActivationKey))
            {
                if (serviceAgreementForm != null)
                {
                    serviceAgreementForm = null;
                }

                serviceAgreementForm = new ActivationWizard_ServiceAgreement(currentModuleID);
                SetVariables(serviceAgreementForm, formtype_from, formtype_to);
                SetCurrentUserInfo(serviceAgreementForm);
                currentActivationWizard = serviceAgreementForm;
                serviceAgreementForm.ActivationWizard_Load(new object(), new EventArgs());
            }
            else
            {
                OpenCongratulations();
            }
        }

        #endregion OpenServiceAgreement

        #region OpenCongratulations

        public void OpenCongratulations()
        {
            // Congratulations leads back to EditionUpgrade on Next by default.
            OpenCongratulations(currentFormType, ActivationWizardFormType.EditionUpgrade);
        }

        public void OpenCongratulations(ActivationWizardFormType formtype_from, ActivationWizardFormType formtype_to)
        {
            if (congratulationsForm != null)
            {
                congratulationsForm = null;
            }

            congratulationsForm = new ActivationWizard_Congratulations(currentModuleID);
            SetVariables(congratulationsForm, formtype_from, formtype_to);
            SetCurrentUserInfo(congratulationsForm);
            currentActivationWizard = congratulationsForm;
            congratulationsForm.ActivationWizard_Load(new object(), new EventArgs());
        }

        #endregion OpenCongratulations

        #region OpenAlternativeActivation

        public void OpenAlternativeActivation()
        {
            // The short form opens the page with no error details and Congratulations as the next
            // step.
            OpenAlternativeActivation(currentFormType, ActivationWizardFormType.Congratulations, 0, "");
        }

        public void OpenAlternativeActivation(ActivationWizardFormType formtype_from, ActivationWizardFormType formtype_to, int errorcode, string errormessage)
        {
            if (alternativeActivationOptionsForm != null)
            {
                alternativeActivationOptionsForm = null;
            }

            alternativeActivationOptionsForm = new ActivationWizard_AlternativeActivationOptions(currentModuleID);
            SetVariables(alternativeActivationOptionsForm, formtype_from, formtype_to);
            SetCurrentUserInfo(alternativeActivationOptionsForm);
            currentActivationWizard = alternativeActivationOptionsForm;
            alternativeActivationOptionsForm.ActivationWizard_Load(new object(), new EventArgs());
        }

        public void OpenAlternativeActivation(ActivationWizardFormType formtype_from, ActivationWizardFormType formtype_to, int errorcode, string errormessage, int numberallowed, string computernames, string activationdates)
        {
            if (alternativeActivationOptionsForm != null)
            {
                alternativeActivationOptionsForm = null;
            }

            alternativeActivationOptionsForm = new ActivationWizard_AlternativeActivationOptions(currentModuleID);
            // The error details are stored on this instance first so that SetVariables forwards
            // them to the new page.
            errorCode = errorcode;
            errorMessage = errormessage;
            numberAllowed = numberallowed;
            computerNames = computernames;
            activationDates = activationdates;

            SetVariables(alternativeActivationOptionsForm, formtype_from, formtype_to);
            SetCurrentUserInfo(alternativeActivationOptionsForm);
            currentActivationWizard = alternativeActivationOptionsForm;
            alternativeActivationOptionsForm.ActivationWizard_Load(new object(), new EventArgs());
        }

        #endregion OpenAlternativeActivation

        #region OpenConfirmationCodeActivation

        public void OpenConfirmationCodeActivation()
        {
            // Both confirmation code routes target Congratulations here, while OpenNextForm sends
            // this page on to AlternativeActivation.
            OpenConfirmationCodeActivation(currentFormType, ActivationWizardFormType.Congratulations);
        }

        public void OpenConfirmationCodeActivation(ActivationWizardFormType formtype_from, ActivationWizardFormType formtype_to)
        {
            if (confirmationCodeForm != null)
            {
                confirmationCodeForm = null;
            }

            confirmationCodeForm = new ActivationWizard_ConfirmationCodeActivation(currentModuleID);
            SetVariables(confirmationCodeForm, formtype_from, formtype_to);
            SetCurrentUserInfo(confirmationCodeForm);
            currentActivationWizard = confirmationCodeForm;
            confirmationCodeForm.ActivationWizard_Load(new object(), new EventArgs());
        }

        #endregion OpenConfirmationCodeActivation

        #region OpenDeactivation

        public void OpenDeactivation()
        {
            // Deactivation is reachable only through these methods; neither OpenNextForm nor
            // OpenPreviousForm opens it.
            OpenDeactivation(currentFormType, ActivationWizardFormType.Congratulations);
        }

        public void OpenDeactivation(ActivationWizardFormType formtype_from, ActivationWizardFormType formtype_to)
        {
            if (deactivationForm != null)
            {
                deactivationForm = null;
            }

            deactivationForm = new ActivationWizard_Deactivation(currentModuleID);
            SetVariables(deactivationForm, formtype_from, formtype_to);
            SetCurrentUserInfo(deactivationForm);
            currentActivationWizard = deactivationForm;
            deactivationForm.ActivationWizard_Load(new object(), new EventArgs());
        }

        #endregion OpenDeactivation

        #region OpenPreviousForm

        public void OpenPreviousForm()
        {
            // The reopened page gets From None and To equal to this page's currentFormType. Next
            // on it returns here, and Back on it closes the wizard. DeActivation and Problem are
            // not reopened, and From None does nothing here.
            switch (formType_From)
            {
                case ActivationWizardFormType.Welcome:
                    OpenWelcome(ActivationWizardFormType.None, currentFormType);
                    break;

                case ActivationWizardFormType.Registration:
                    OpenRegistration(ActivationWizardFormType.None, currentFormType);
                    break;

                case ActivationWizardFormType.EditionUpgrade:
                    OpenEditionUpgrade(ActivationWizardFormType.None, currentFormType);
                    break;

                case ActivationWizardFormType.ServiceAgreement:
                    OpenServiceAgreement(ActivationWizardFormType.None, currentFormType);
                    break;

                case ActivationWizardFormType.ConfirmationCodeActivation:
                    OpenConfirmationCodeActivation(ActivationWizardFormType.None, currentFormType);
                    break;

                case ActivationWizardFormType.AlternativeActivation:
                    OpenAlternativeActivation(ActivationWizardFormType.None, currentFormType, 0, "");
                    break;

                case ActivationWizardFormType.Congratulations:
                    OpenCongratulations(ActivationWizardFormType.None, currentFormType);
                    break;
            }
        }

        #endregion OpenPreviousForm

        #region OpenProblem

        public void OpenProblem(string message, ActivationWizardFormType formtype_from, ActivationWizardFormType formtype_to)
        {
            if (problemForm != null)
            {
                problemForm = null;
            }

            // The message is set before SetVariables so it is already in place when the page's
            // load handler runs.
            problemForm = new ActivationWizard_Problem(currentModuleID);
            problemForm.message = message;
            // The single-argument SetVariables gives the Problem page From equal to
            // currentFormType and To None, so Back returns to this page and Next opens nothing.
            SetVariables(problemForm);
            currentActivationWizard = problemForm;
            problemForm.ActivationWizard_Load(new object(), new EventArgs());
        }

        #endregion OpenProblem

        #region SetVariables

        /// <summary>
        /// This function sets the variables of the current activation wizard form to that of this form (Main Form).
        /// </summary>
        public void SetVariables(IActivationWizard currentWizard)
        {
            // Used when the target should lead nowhere: To is None and From is this page's kind.
            ActivationWizardFormType formtype_from = currentFormType;
            ActivationWizardFormType formtype_to = ActivationWizardFormType.None;

            SetVariables(currentWizard, formtype_from, formtype_to);
        }

        /// <summary>
        /// This function sets the variables of the current activation wizard form to that of this form (Main Form).
        /// </summary>
        public void SetVariables(IActivationWizard currentWizard, ActivationWizardFormType formtype_from, ActivationWizardFormType formtype_to)
        {
            // A null target is ignored. Otherwise every shared control, key, error detail and user
            // detail, plus the host form and managers, moves to the target. mdiParent, the data
            // tables, config_System and currentServiceAgreementType are not copied.
            if (currentWizard != null)
            {
                currentWizard.formType_From = formtype_from;
                currentWizard.formType_To = formtype_to;

                currentWizard.currentModuleID = currentModuleID;
                currentWizard.currentWorkingMode = currentWorkingMode;

                // Only references are copied, so all pages move and fill the same control
                // instances rather than their own copies.
                currentWizard.pictureBoxTop = pictureBoxTop;
                currentWizard.panelLeftSide = panelLeftSide;
                currentWizard.panelDetails = panelDetails;
                currentWizard.linkLabelVisitWebsite = linkLabelVisitWebsite;
                currentWizard.labelTitle = labelTitle;
                currentWizard.panelLine1 = panelLine1;
                currentWizard.labelDescription = labelDescription;
                currentWizard.labelCurrentProcess = labelCurrentProcess;
                currentWizard.panelLine1 = panelLine1;
                currentWizard.panelLine2 = panelLine2;
                currentWizard.panelLine3 = panelLine3;
                currentWizard.panelLine4 = panelLine4;
                currentWizard.panelLine5 = panelLine5;
                currentWizard.buttonOpenModuleSelecter = buttonOpenModuleSelecter;
                currentWizard.buttonBack = buttonBack;
                currentWizard.buttonNext = buttonNext;

                currentWizard.radioButtonActivate = radioButtonActivate;
                currentWizard.labelActivateKey = labelActivateKey;
                currentWizard.textBoxActivationKey = textBoxActivationKey;
                currentWizard.radioButtonPurchase = radioButtonPurchase;
                currentWizard.panelLine4 = panelLine4;
                currentWizard.radioButtonNoThanks = radioButtonNoThanks;
                currentWizard.radioButtonUseTrialVersion = radioButtonUseTrialVersion;
                currentWizard.labelDaysLeft = labelDaysLeft;

                currentWizard.labelRequired_Name = labelRequired_Name;
                currentWizard.labelName = labelName;
                currentWizard.textBoxName = textBoxName;
                currentWizard.labelCompany = labelCompany;
                currentWizard.textBoxCompany = textBoxCompany;
                currentWizard.labelAddress = labelAddress;
                currentWizard.textBoxAddress = textBoxAddress;
                currentWizard.labelCity = labelCity;
                currentWizard.textBoxCity = textBoxCity;
                currentWizard.labelStateUS = labelStateUS;
                currentWizard.comboBoxStateUS = comboBoxStateUS;
                currentWizard.labelStateNonUS = labelStateNonUS;
                currentWizard.textBoxState_NonUS = textBoxState_NonUS;
                currentWizard.labelZip = labelZip;
                currentWizard.textBoxZip = textBoxZip;
                currentWizard.labelCountry = labelCountry;
                currentWizard.comboBoxCountry = comboBoxCountry;
                currentWizard.labelPhone = labelPhone;
                currentWizard.textBoxPhone = textBoxPhone;

                currentWizard.labelRequired_Email = labelRequired_Email;
                currentWizard.labelEmail = labelEmail;
                currentWizard.textBoxEmail = textBoxEmail;
                currentWizard.labelPurchasePlace = labelPurchasePlace;
                currentWizard.comboBoxPurchasePlace = comboBoxPurchasePlace;

                currentWizard.labelRequired_ComputerName = labelRequired_ComputerName;
                currentWizard.labelComputerNameDescription = labelComputerNameDescription;
                currentWizard.labelComputerName = labelComputerName;
                currentWizard.textBoxComputerName = textBoxComputerName;

                currentWizard.labelRequiredAsterisk = labelRequiredAsterisk;
                currentWizard.labelRequiredText = labelRequiredText;
                currentWizard.labelEmailTitle = labelEmailTitle;
                currentWizard.labelEmailAddress = labelEmailAddress;
                currentWizard.labelTelephoneTitle = labelTelephoneTitle;
                currentWizard.labelTelephoneDescription = labelTelephoneDescription;

                currentWizard.panelLine3 = panelLine3;

                currentWizard.labelProvideInfo = labelProvideInfo;
                currentWizard.labelActivationKeyTitle = labelActivationKeyTitle;
                currentWizard.labelActivationKey = labelActivationKey;
                currentWizard.labelUserNameTitle = labelUserNameTitle;
                currentWizard.labelUserName = labelUserName;
                currentWizard.labelUserEmailTitle = labelUserEmailTitle;
                currentWizard.labelUserEmail = labelUserEmail;

                currentWizard.panelLine4 = panelLine4;
                currentWizard.labelConfirmationCodeDescription = labelConfirmationCodeDescription;
                currentWizard.labelConfirmationCode = labelConfirmationCode;
                currentWizard.textBoxConfirmationCode = textBoxConfirmationCode;

                currentWizard.currentMode = currentMode;
                currentWizard.currentModuleID = currentModuleID;
                currentWizard.currentActivationKey = currentActivationKey;
                currentWizard.currentProEditionUpgradeActivationKey = currentProEditionUpgradeActivationKey;
                currentWizard.currentProEditionActivationKey = currentProEditionActivationKey;
                currentWizard.currentServiceAgreementActivationKey = currentServiceAgreementActivationKey;
                currentWizard.currentConfirmationCode = currentConfirmationCode;
                currentWizard.currentActivationTypeID = currentActivationTypeID;

                currentWizard.errorCode = errorCode;
                currentWizard.errorMessage = errorMessage;
                currentWizard.numberAllowed = numberAllowed;
                currentWizard.computerNames = computerNames;
                currentWizard.activationDates = activationDates;

                currentWizard.currentUserName = currentUserName;
                currentWizard.currentUserCompany = currentUserCompany;
                currentWizard.currentUserAddress = currentUserAddress;
                currentWizard.currentUserCity = currentUserCity;
                currentWizard.currentUserState = currentUserState;
                currentWizard.currentUserZip = currentUserZip;
                currentWizard.currentUserCountry = currentUserCountry;
                currentWizard.currentUserPhone = currentUserPhone;
                currentWizard.currentUserEmail = currentUserEmail;
                currentWizard.currentUserPurchasedFrom = currentUserPurchasedFrom;
                currentWizard.currentUserComputerName = currentUserComputerName;

                // The host form is pointed at the new page so that its events and the closing
                // logic reach the page now shown.
                currentWizard.activationWizardForm = activationWizardForm;
                if (activationWizardForm != null)
                {
                    activationWizardForm.activationWizard = currentWizard;
                }
                // The same manager objects are shared, so state set on a manager by one page, such
                // as currentActivationTypeID, is visible to the others.
                currentWizard.activationWizardManager = activationWizardManager;
                currentWizard.activationManager = activationManager;
                currentWizard.activationKeyManager = activationKeyManager;
                currentWizard.confirmationCodeManager = confirmationCodeManager;
                currentWizard.trialManager = trialManager;
                // Pages receive the opener's Welcome page, which may be null, and the closing
                // handler relies on this reference.
                currentWizard.activationWizard_Welcome = welcomeForm;
                // Each page's current wizard is the page itself.
                currentWizard.currentActivationWizard = currentWizard;
            }
        }

        #endregion SetVariables

        #region OpenNextForm

        public void OpenNextForm()
        {
            // Fixed route: Welcome, Registration, EditionUpgrade, ServiceAgreement,
            // Congratulations, then back to EditionUpgrade. ConfirmationCodeActivation leads to
            // AlternativeActivation, which leads to Congratulations.
            switch (formType_To)
            {
                case ActivationWizardFormType.Welcome:
                    OpenWelcome(currentFormType, ActivationWizardFormType.Registration);
                    break;

                case ActivationWizardFormType.Registration:
                    OpenRegistration(currentFormType, ActivationWizardFormType.EditionUpgrade);
                    break;

                case ActivationWizardFormType.EditionUpgrade:
                    OpenEditionUpgrade(currentFormType, ActivationWizardFormType.ServiceAgreement);
                    break;

                case ActivationWizardFormType.ServiceAgreement:
                    OpenServiceAgreement(currentFormType, ActivationWizardFormType.Congratulations);
                    break;

                case ActivationWizardFormType.ConfirmationCodeActivation:
                    OpenConfirmationCodeActivation(currentFormType, ActivationWizardFormType.AlternativeActivation);
                    break;

                case ActivationWizardFormType.AlternativeActivation:
                    OpenAlternativeActivation(currentFormType, ActivationWizardFormType.Congratulations, 0, "");
                    break;

                case ActivationWizardFormType.Congratulations:
                    OpenCongratulations(currentFormType, ActivationWizardFormType.EditionUpgrade);
                    break;
            }
        }

        #endregion OpenNextForm

        #endregion OPEN NEXT AND PREVIOUS FORMS

        #region USER INFORMATION FUNCTIONS

        #region SetCurrentUserInfo

        /// <summary>
        /// This function sets the recorded information for the user.
        /// </summary>
        public void SetCurrentUserInfo(IActivationWizard currentActivationWizardForm)
        {
            // The target must not be null, since it is written to without a check. Its computer
            // name is taken from currentUserComputerName, not currentComputerName.
            currentActivationWizardForm.currentUserName = currentUserName;
            currentActivationWizardForm.currentUserCompany = currentUserCompany;
            currentActivationWizardForm.currentUserComputerName = currentUserComputerName;
            currentActivationWizardForm.currentUserAddress = currentUserAddress;
            currentActivationWizardForm.currentUserCity = currentUserCity;
            currentActivationWizardForm.currentUserState = currentUserState;
            currentActivationWizardForm.currentUserZip = currentUserZip;
            currentActivationWizardForm.currentUserCountry = currentUserCountry;
            currentActivationWizardForm.currentUserPhone = currentUserPhone;
            currentActivationWizardForm.currentUserEmail = currentUserEmail;
            currentActivationWizardForm.currentUserPurchasedFrom = currentUserPurchasedFrom;
        }

        /// <summary>
        /// This function sets the recorded information for the user.
        /// </summary>
        public void SetCurrentUserInfo()
        {
            // Reads the current user row from the manager and overwrites the held details. When
            // there is no row or no manager, the existing values are kept.
            Users Users = new Users();
            DataRow userDataRow = GetUserDataRow();

            if (userDataRow != null)
            {
                currentUserName = userDataRow[Users.FIELD_USERNAME].ToString();
                currentUserCompany = userDataRow[Users.FIELD_USERCOMPUTERNAME].ToString();
                currentUserComputerName = userDataRow[Users.FIELD_USERCOMPUTERNAME].ToString();
                currentUserAddress = userDataRow[Users.FIELD_USERADDRESS].ToString();
                currentUserCity = userDataRow[Users.FIELD_USERCITY].ToString();
                currentUserState = userDataRow[Users.FIELD_USERSTATE].ToString();
                currentUserZip = userDataRow[Users.FIELD_USERZIP].ToString();
                currentUserCountry = userDataRow[Users.FIELD_USERCOUNTRY].ToString();
                currentUserPhone = userDataRow[Users.FIELD_USERPHONE].ToString();
                currentUserEmail = userDataRow[Users.FIELD_USEREMAIL].ToString();
                currentUserPurchasedFrom = userDataRow[Users.FIELD_USERPURCHASEDFROM].ToString();
            }

            // Clearing these locals only drops this method's references; the row itself is left
            // untouched.
            userDataRow = null;
            Users = null;
        }

        #endregion SetCurrentUserInfo

        #region SetUserLicenseInfo

        /// <summary>
        /// This function sets the user license information.
        /// </summary>
        public bool SetUserLicenseInfo()
        {
            // Every overload asks the manager to store the activation key as well
            // (setActivationKey true). By default it uses currentActivationKey and
            // currentConfirmationCode.
            bool setUserInfo = false;
            bool setActivationKey = true;

            string activationKey = currentActivationKey;
            string confirmationCode = currentConfirmationCode;

            setUserInfo = SetUserLicenseInfo(setActivationKey, activationKey, confirmationCode);

            return setUserInfo;
        }

        /// <summary>
        /// This function sets the user license information.
        /// </summary>
        public bool SetUserLicenseInfo(string activationKey)
        {
            bool setUserInfo = false;
            bool setActivationKey = true;

            string confirmationCode = currentConfirmationCode;

            setUserInfo = SetUserLicenseInfo(setActivationKey, activationKey, confirmationCode);

            return setUserInfo;
        }

        /// <summary>
        /// This function sets the user license information.
        /// </summary>
        public bool SetUserLicenseInfo(string activationKey, int activationTypeID)
        {
            bool setUserInfo = false;
            bool setActivationKey = true;

            string confirmationCode = currentConfirmationCode;

            if (activationWizardManager != null)
            {
                // The activation type is recorded on the shared manager before the save, as
                // Activate(int) does.
                activationWizardManager.currentActivationTypeID = activationTypeID;
            }

            setUserInfo = SetUserLicenseInfo(setActivationKey, activationKey, confirmationCode);

            return setUserInfo;
        }

        /// <summary>
        /// This function sets the user license information.
        /// </summary>
        public bool SetUserLicenseInfo(string activationKey, string confirmationCode)
        {
            bool setUserInfo = false;
            bool setActivationKey = true;

            setUserInfo = SetUserLicenseInfo(setActivationKey, activationKey, confirmationCode);

            return setUserInfo;
        }

        /// <summary>
        /// This function sets the user license information.
        /// </summary>
        public bool SetUserLicenseInfo(bool setActivationKey, string activationKey, string confirmationCode)
        {
            bool setUserInfo = false;

            if (activationWizardManager != null)
            {
                // Returns false without a manager, and Activate(int) treats that as a failed
                // activation.
                setUserInfo = activationWizardManager.SetUserLicenseInfo(setActivationKey, activationKey, confirmationCode);
            }

            return setUserInfo;
        }

        #endregion SetUserLicenseInfo

        #region Getters For Current User

        /// <summary>
        /// This function returns a copy of the datarow of currently selected row in the Users table.
        /// </summary>
        public DataRow GetUserDataRow()
        {
            DataRow userDataRow = null;

            if (activationWizardManager != null)
            {
                // Returns null without a manager, and SetCurrentUserInfo() then keeps its existing
                // values.
                userDataRow = activationWizardManager.GetUserDataRow();
            }

            return userDataRow;
        }

        /// <summary>
        /// This function gets the current user name.
        /// </summary>
        public string GetUserName()
        {
            string userName = "";

            if (activationWizardManager != null)
            {
                userName = activationWizardManager.GetUserName();
            }

            return userName;
        }

        /// <summary>
        /// This function gets the current user email.
        /// </summary>
        public string GetUserEmail()
        {
            string userEmail = "";

            if (activationWizardManager != null)
            {
                userEmail = activationWizardManager.GetUserEmail();
            }

            return userEmail;
        }

        /// <summary>
        /// This function gets the current user state.
        /// </summary>
        public string GetUserState()
        {
            string userState = "";

            if (activationWizardManager != null)
            {
                userState = activationWizardManager.GetUserState();
            }

            return userState;
        }

        public string GetUserCountry()
        {
            string userCountry = "";

            if (activationWizardManager != null)
            {
                userCountry = activationWizardManager.GetUserCountry();
            }

            return userCountry;
        }

        /// <summary>
        /// This function gets where the current user purchased from.
        /// </summary>
        public string GetUserPurchasedFrom()
        {
            string userPurchasedFrom = "";

            if (activationWizardManager != null)
            {
                userPurchasedFrom = activationWizardManager.GetUserPurchasedFrom();
            }

            return userPurchasedFrom;
        }

        public virtual void SetUserInfo()
        {
            // Passes the held details in the manager's order: name, company, email, address, city,
            // state, zip, country, phone and computer name.
            SetUserInfo(currentUserName, currentUserCompany, currentUserEmail, currentUserAddress, currentUserCity, currentUserState, currentUserZip, currentUserCountry, currentUserPhone, currentUserComputerName);
        }

        public virtual void SetUserInfo(string name, string company, string email, string address, string city, string state, string zip, string country, string phone, string computerName)
        {
            if (activationWizardManager != null)
            {
                activationWizardManager.SetUserInfo(name, company, email, address, city, state, zip, country, phone, computerName);
            }
        }

        #endregion Getters For Current User

        #endregion USER INFORMATION FUNCTIONS

        #region RESIZE FUNCTIONS

        #region ResizeCommonComponents

        /// <summary>
        /// This function resizes the common components.
        /// </summary>
        public virtual void ResizeCommonComponents()
        {
            // All positions are measured from panelDetails' client area with a 9-pixel margin.
            // buttonNext is the anchor, so panelDetails must be set whenever buttonNext is, and
            // buttonNext must be set before the controls that read its Top.
            int borderSpace = 9;

            if (buttonNext != null)
            {
                // For example, a 500 by 400 client area and a 75 by 23 Next button give Top 400 -
                // 9 - 23 = 368 and Left 500 - 9 - 75 = 416.
                buttonNext.Top = panelDetails.ClientSize.Height - borderSpace - buttonNext.Height;
                buttonNext.Left = panelDetails.ClientSize.Width - borderSpace - buttonNext.Width;
            }
            if (buttonBack != null)
            {
                buttonBack.Top = buttonNext.Top;
                // Back sits 5 pixels left of Next. With a 75-pixel Back button, Left becomes 416 -
                // 5 - 75 = 336.
                buttonBack.Left = buttonNext.Left - 5 - buttonBack.Width;
            }

            if (linkLabelVisitWebsite != null)
            {
                if (linkLabelVisitWebsite.Visible)
                {
                    linkLabelVisitWebsite.Top = buttonNext.Top;
                }
            }

            if (buttonOpenModuleSelecter != null)
            {
                if (buttonOpenModuleSelecter.Visible)
                {
                    buttonOpenModuleSelecter.Top = buttonNext.Top;
                }
            }

            if (panelLine5 != null)
            {
                panelLine5.Width = panelDetails.ClientSize.Width - borderSpace - panelLine5.Left;
                // The bottom rule line sits two margins above the buttons, so in the example its
                // Top is 368 - 18 = 350.
                panelLine5.Top = buttonNext.Top - borderSpace * 2;
            }

            if (panelLine1 != null)
            {
                // Each rule line stretches from its own Left to 9 pixels short of the right edge.
                panelLine1.Width = panelDetails.ClientSize.Width - borderSpace - panelLine1.Left;
            }
            if (panelLine2 != null)
            {
                panelLine2.Width = panelDetails.ClientSize.Width - borderSpace - panelLine2.Left;
            }
            if (panelLine3 != null)
            {
                panelLine3.Width = panelDetails.ClientSize.Width - borderSpace - panelLine3.Left;
            }
            if (panelLine4 != null)
            {
                panelLine4.Width = panelDetails.ClientSize.Width - borderSpace - panelLine4.Left;
            }

            if (labelTitle != null && panelDetails != null)
            {
                // Title and description span the full client width minus one margin, so the label
                // text can wrap.
                labelTitle.Width = panelDetails.ClientSize.Width - borderSpace;
            }
            if (labelDescription != null)
            {
                labelDescription.Width = panelDetails.ClientSize.Width - borderSpace;
            }
            if (radioButtonActivate != null)
            {
                if (radioButtonActivate.Visible)
                {
                    radioButtonActivate.Width = panelDetails.ClientSize.Width - borderSpace;
                }
            }
            if (radioButtonPurchase != null)
            {
                if (radioButtonPurchase.Visible)
                {
                    radioButtonPurchase.Width = panelDetails.ClientSize.Width - borderSpace;
                }
            }
            if (radioButtonNoThanks != null)
            {
                if (radioButtonNoThanks.Visible)
                {
                    if (panelDetails != null)
                    {
                        radioButtonNoThanks.Width = panelDetails.ClientSize.Width - borderSpace;
                    }
                }
            }

            if (radioButtonNoThanks != null)
            {
                if (panelLine5 != null)
                {
                    // If the No Thanks option would overlap the bottom rule, the rule and buttons
                    // are pushed below it. For example, with No Thanks at Top 340 and Height 17,
                    // the rule moves from 350 to 366, and with a rule Height of 2 the buttons move
                    // to 366 + 2 + 9 = 377.
                    if (panelLine5.Top < radioButtonNoThanks.Top + radioButtonNoThanks.Height + borderSpace)
                    {
                        panelLine5.Top = radioButtonNoThanks.Top + radioButtonNoThanks.Height + borderSpace;
                        buttonNext.Top = panelLine5.Top + panelLine5.Height + borderSpace;
                        if (buttonBack != null)
                        {
                            buttonBack.Top = buttonNext.Top;
                            buttonBack.Left = buttonNext.Left - 5 - buttonBack.Width;
                        }
                        if (panelDetails != null && buttonBack != null)
                        {
                            if (panelDetails.Height < (buttonBack.Top + buttonBack.Height + borderSpace))
                            {
                                // The panel grows to fit the moved buttons. Continuing the
                                // example, 377 + 23 + 9 = 409 exceeds 400, so Height becomes 409.
                                // The panel is only ever enlarged here, never shrunk.
                                panelDetails.Height = (buttonBack.Top + buttonBack.Height + borderSpace);
                            }
                        }
                    }
                }
            }
        }

        #endregion ResizeCommonComponents

        #region ResizeFormSpecificComponents

        /// <summary>
        /// This function resizes the form specific components.
        /// </summary>
        public virtual void ResizeFormSpecificComponents()
        {
        }

        #endregion ResizeFormSpecificComponents

        #endregion RESIZE FUNCTIONS

        #region TERMINATE MANAGERS

        #region TerminateManagers

        public virtual void TerminateManagers()
        {
            try
            {
                // Only this instance's references are cleared, and every wrapper then falls back
                // to its empty default. The manager objects stay alive while other pages still
                // refer to them.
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

        #endregion TerminateManagers

        #endregion TERMINATE MANAGERS

        #region Form Control Functions

        #region SetText

        public void SetText(string text)
        {
            if (activationWizardForm != null)
            {
                // The host form decides what the text is used for. Without a host form nothing
                // changes.
                activationWizardForm.SetText(text);
            }
        }

        #endregion SetText

        #region SetDialogResult

        public void SetDialogResult(DialogResult dialogResult)
        {
            if (activationWizardForm != null)
            {
                // The result is set on the host form so that whoever showed the wizard can read it
                // after the window closes.
                activationWizardForm.SetDialogResult(dialogResult);
            }
        }

        #region DisplayMessage

        /// <summary>
        /// This function displays a message.
        /// </summary>
        public DialogResult DisplayMessage(string message)
        {
            DialogResult dialogResult = DialogResult.None;

            // The short overloads fill in an empty caption and an OK button.
            string caption = "";
            MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK;

            dialogResult = DisplayMessage(message, caption, messageBoxButtons);

            return dialogResult;
        }

        /// <summary>
        /// This function displays a message.
        /// </summary>
        public DialogResult DisplayMessage(string message, string caption)
        {
            DialogResult dialogResult = DialogResult.None;

            MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK;

            dialogResult = DisplayMessage(message, caption, messageBoxButtons);

            return dialogResult;
        }

        /// <summary>
        /// This function displays a message.
        /// </summary>
        public DialogResult DisplayMessage(string message, string caption, MessageBoxButtons messageBoxButtons)
        {
            DialogResult dialogResult = DialogResult.None;

            if (activationWizardManager != null)
            {
                // Messages are shown only through the manager. Without one nothing appears and
                // None is returned, so a caller testing for Yes gets false.
                dialogResult = activationWizardManager.DisplayMessage(message, caption, messageBoxButtons);
            }

            return dialogResult;
        }

        #endregion DisplayMessage

        #endregion SetDialogResult

        #region Close

        /// <summary>
        /// This function closes the form.
        /// </summary>
        public void Close()
        {
            if (activationWizardForm != null)
            {
                // Closes the host form and so the whole wizard, not just this page. It does
                // nothing when there is no host form.
                activationWizardForm.Close();
            }
        }

        #endregion Close

        #region Refresh

        /// <summary>
        /// This function refreshes all the controls.
        /// </summary>
        public void Refresh()
        {
            if (activationWizardForm != null)
            {
                // Repaints the host form and its controls. Without a host form the call does
                // nothing.
                activationWizardForm.Refresh();
            }
        }

        #endregion Refresh

        #region FormatDate

        /// <summary>
        /// This function formats the date.
        /// </summary>
        public string FormatDate(string dateText)
        {
            string formattedDateText = "";

            CommonFormatFunctions formatTools = new CommonFormatFunctions();

            // The whole formatting is done by CommonFormatFunctions; this method only passes the
            // text through.
            formattedDateText = formatTools.FormatDate(dateText);

            formatTools = null;

            return formattedDateText;            
        }

        #endregion FormatDate

        #endregion Form Control Functions

        #region ADMINISTRATOR RIGHTS

        #region HasPrivileges

        /// <summary>
        /// This function gets whether the current user has administrator privileges.
        /// </summary>
        private bool HasPrivileges()
        {
            bool hasPrivileges = false;

            // Tests membership in the built-in Administrators role for the identity running the
            // process. Under UAC an unelevated process reports false even for an administrator
            // account.
            WindowsPrincipal pricipal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            bool hasAdministrativeRight = pricipal.IsInRole(WindowsBuiltInRole.Administrator);

            if (!hasAdministrativeRight)
            {
                string message = "To retrieve an image of this embroidery design, the program needs administrator privileges.  Would you like to reopen the program with administrator privileges?";
                // Yes restarts the program elevated. No leaves the program running without
                // elevation, and the method returns false either way unless the process already
                // had the role.
                DialogResult dialogResult = DisplayMessage(message, "Restart Easy Organizer Suite", MessageBoxButtons.YesNo);

                if (dialogResult == DialogResult.Yes)
                {
                    ReopenWithAdministratorPrivileges();
                }
            }
            else
            {
                hasPrivileges = true;
            }

            return hasPrivileges;
        }

        #endregion HasPrivileges

        #region ReopenWithAdministratorPrivileges

        /// <summary>
        /// This function reopens the program with administrator privileges.
        /// </summary>
        public void ReopenWithAdministratorPrivileges()
        {
            // The wizard's host form is closed before the new process starts. This method does not
            // end the current process.
            Close();

            string programDirectory = GetProgramDirectory();
            string programFileName = GetProgramFileName();

            System.Diagnostics.Process process = new System.Diagnostics.Process();

            // Directory and file name are joined without a separator, so Directory_Program must
            // end with one. Without config_System both are empty.
            process.StartInfo.FileName = programDirectory + programFileName;
            errorLogger.LogInfo(MODULENAME, "ReopenWithAdministratorPrivileges()", "Restarting Easy Organizer Suite with administrator privileges.", "process.StartInfo.FileName = " + process.StartInfo.FileName);
            // The runas verb asks Windows for elevation and takes effect only when the start goes
            // through the shell (ProcessStartInfo.UseShellExecute true). If the user declines the
            // prompt, Process.Start throws a Win32Exception to the caller.
            process.StartInfo.Verb = "runas";
            process.Start();
        }

        #endregion ReopenWithAdministratorPrivileges

        #endregion ADMINISTRATOR RIGHTS

        #region System Configuration Functions

        #region GetProgramDirectory

        /// <summary>
        /// This function gets the program directory.
        /// </summary>
        public string GetProgramDirectory()
        {
            string programDirectory = "";

            if (config_System != null)
            {
                // Returns an empty string when config_System was never assigned to this instance,
                // and SetVariables does not supply it.
                programDirectory = config_System.Directory_Program;
            }

            return programDirectory;
        }

        #endregion GetProgramDirectory

        #region GetProgramFileName

        /// <summary>
        /// This function gets the program file name.
        /// </summary>
        public string GetProgramFileName()
        {
            string programFileName = "";

            if (config_System != null)
            {
                programFileName = config_System.File_Program;
            }

            return programFileName;
        }

        #endregion GetProgramFileName

        #endregion System Configuration Functions

        #region Pause Functions

        /// <summary>
        /// This function pauses execution of the thread for a period of time.
        /// </summary>
        private void pause(int pauseTime)
        {
            Thread.Sleep(pauseTime);  // value in milliseconds
        }

        #endregion Pause Functions
    }
}
