/*
 * Drives a step-by-step wizard that converts embroidery design files from one set of formats to
 * another. Each step is a separate IConvertWizard-derived object built by an Open... method. That
 * method copies the shared state and the shared control references into the step through
 * SetVariables, makes it currentConvertWizard, and calls its Form_Load, so SetVariables has to run
 * before Form_Load. Back and Next read formType_From and formType_To to pick the step to open. The
 * conversion itself starts in ConvertEmbroideryDesigns, which takes either a folder tree
 * (recursively through ProcessFolder) or a list of files. Each matching file goes to
 * ConvertManager while this class updates the shared progress bar and preview picture.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Security.Principal;
using System.Windows.Forms;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ConvertController;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.OpenChartsController;
using QuanoLix.easySuite.Views.EmbroideryDesignView;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ConvertWizard
{
    /// <summary>
    /// Serves as the base of every wizard step and as the hub that opens them; virtual handlers
    /// such as Form_Load, ValidateForm and HideControls are the hooks a step overrides, while the
    /// public fields carry state from one step instance to the next.
    /// </summary>
    public class IConvertWizard
    {
        #region "Constants"

        /// <summary>
        /// Passed as the source name to errorLogger when Form_Load or Form_Resize catches an
        /// exception.
        /// </summary>
        private const string MODULENAME = "IConvertWizard.cs";
        /// <summary>
        /// Consecutive positions 0 to 5, one per chart information field.
        /// </summary>
        public const int INFO_CHARTNAME = 0;
        public const int INFO_CHARTSETNAME = 1;
        public const int INFO_CHARTDESIGNEDBY = 2;
        public const int INFO_CHARTCOMPANY = 3;
        public const int INFO_CHARTCOPYRIGHT = 4;
        public const int INFO_CHARTNOTES = 5;

        #endregion

        #region "Variables"

        #region "Module Variables"

        /// <summary>
        /// Created with the instance and used only by the catch blocks of Form_Load and
        /// Form_Resize, so logged exceptions do not propagate to the caller.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();
        /// <summary>
        /// Supplies file checks, dialogs, the extension list and the actual conversion; nearly
        /// every method here tests it for null first and skips its work when it is missing, and
        /// SetVariables hands the same instance to each new step.
        /// </summary>
        public ConvertManager convertManager;
        /// <summary>
        /// The host form; when it is set, SetVariables repoints its convertWizard at each newly
        /// opened step, and the format steps read their check boxes from it.
        /// </summary>
        public ConvertWizardForm convertWizardForm;

        /// <summary>
        /// Points at the step currently in charge; each Open... method sets it to the object it
        /// just created, and SetVariables also makes that step point at itself.
        /// </summary>
        public IConvertWizard currentConvertWizard;
        /// <summary>
        /// These private fields are not assigned here; SetDefaultEmbroideryDesignFormats declares
        /// locals with the same names that hide them.
        /// </summary>
        private string delimiter;
        private char[] charDelimiter;

        public OpenChartsManager openChartsManager;
        public Form mdiParent;
        /// <summary>
        /// Files to convert when sourceType is FromFile; passed by reference to each step and then
        /// to ConvertEmbroideryDesigns.
        /// </summary>
        public string[] fileNamesList;
        /// <summary>
        /// Set by the source-type radio buttons or SetSourceType and copied into every step by
        /// SetVariables; it decides between the folder and file routes of the conversion.
        /// </summary>
        public ConvertManager.SourceType sourceType;
        /// <summary>
        /// Format arrays are copied by reference in SetVariables, so a check box edit made in one
        /// step through SetEmbroideryDesignFormat is seen by every step that holds the same array.
        /// </summary>
        public ConvertManager.EmbroideryDesignFormat[] embroideryDesignFormats_FROM;
        public ConvertManager.EmbroideryDesignFormat[] embroideryDesignFormats_TO;
        /// <summary>
        /// Chooses which format array the check box handlers edit (FROM only for
        /// SelectEmbroideryFormats_FROM) and becomes the formType_From of the next step in
        /// SetVariables.
        /// </summary>
        public ConvertWizardForm.ConvertWizardFormType currentFormType;
        /// <summary>
        /// Step instances; each Open... call replaces the matching field with a brand new object,
        /// so no state survives in the old one except what SetVariables copies back in.
        /// </summary>
        public ConvertWizard_SelectSourceType selectSourceTypeForm;
        public ConvertWizard_SelectFolder selectFolderForm;
        public ConvertWizard_SelectFile selectFileForm;
        public ConvertWizard_SelectEmbroideryDesignFormat_FROM selectEmbroideryDesignFormats_FROMForm;
        public ConvertWizard_SelectEmbroideryDesignFormat_TO selectEmbroideryDesignFormats_TOForm;
        public ConvertWizard_Convert convertForm;
        public ConvertWizard_Problem problemForm;
        public ConvertWizard_Congratulations congratsForm;
        public ConvertManager.FileType fileType;

        #region "Characters"

        /// <summary>
        /// Filled by SetDelimiters from the three delimiter strings; they stay null for an instance
        /// made with the parameterless constructor.
        /// </summary>
        public char[] charDashDelimiter;
        public char[] charSpecialDelimiter;
        public char[] charSlashDelimiter;

        #endregion

        #region "Dynamically set variables"
        /// <summary>
        /// Provides the embroidery design converter used by GetEmbroideryDesign and the reopen
        /// request made by CheckAdministratorPrivileges.
        /// </summary>
        public easyModule currentModule;
        public string[] infoArray;

        public int currentCategoryID;
        /// <summary>
        /// Records the source type of the last ConvertEmbroideryDesigns call.
        /// </summary>
        private ConvertManager.SourceType currentSourceType;
        private System.Data.DataTable categoryItemsDataTable;
        private System.Data.DataTable moduleItemCategoryItemsDataTable;
        private System.Data.DataTable designsDataTable;
		/// <summary>
		/// Created lazily by GetEmbroideryDesign on first use and then reused to read every design
		/// file.
		/// </summary>
		public EmbroideryDesignForm embroideryDesignForm;
        #endregion

        #endregion

        #region "Security"
        #endregion

        #region "View/General"

        #region "View/Convert Wizard/Form/General"
        /// <summary>
        /// Shared wizard controls, created by SetControls and passed by reference to each step
        /// through SetVariables, so all steps draw into the same panel.
        /// </summary>
        public PictureBox pictureBoxTop;
        public Panel panelLeftSide;
        public Panel panelDetails;
        public Label labelTitle;
        public Panel panelLine1;
        public Label labelDescription;
        public Label labelCurrentProcess;
        public Panel panelLine5;
        public Button buttonBack;
        public Button buttonNext;
        #endregion

        #region "View/Convert Wizard/Form/SelectSourceType"
        /// <summary>
        /// Both radio buttons start hidden; their CheckedChanged handlers write sourceType.
        /// </summary>
        public RadioButton radioButtonSourceType_FromFolder;
        public RadioButton radioButtonSourceType_FromFile;
        #endregion

        #region "View/Convert Wizard/Form/SelectEmbroideryDesignFormat_FROM"

        /// <summary>
        /// One check box per design format; each CheckedChanged handler adds or removes its format
        /// in the array chosen by GetEmbroideryDesignFormats.
        /// </summary>
        public CheckBox checkBoxEmbroideryDesignFormat_JEF;
        public CheckBox checkBoxEmbroideryDesignFormat_PCS;
        public CheckBox checkBoxEmbroideryDesignFormat_PES;
        public CheckBox checkBoxEmbroideryDesignFormat_SEW;
        public CheckBox checkBoxEmbroideryDesignFormat_XXX;
        public CheckBox checkBoxEmbroideryDesignFormat_DST;

        #endregion

        #region "View/Convert Wizard/Form/SelectFolder"

        /// <summary>
        /// The file pair and the folder pair sit at the same coordinates and both start hidden, so
        /// a step showing one pair must keep the other hidden.
        /// </summary>
        public Label labelFileName;
        public TextBox textBoxFileName;
        public Label labelFolderName;
        public TextBox textBoxFolderName;
        public Button buttonBrowse;

        #endregion

        #region "View/Convert Wizard/Form/Convert"

        /// <summary>
        /// Hidden until InitializeProgressBar shows it and hidden again by TerminateProgressBar.
        /// </summary>
        public ProgressBar progressBar;
        /// <summary>
        /// Not created by SetControls; it arrives through SetVariables and must be assigned before
        /// SetEmbroideryDesignPicture or the string-path ConvertEmbroideryDesign runs, since both
        /// dereference it.
        /// </summary>
        public PictureBox pictureBoxDesignImage;

        #endregion

        #endregion

        #region "Controller/General"
        #endregion

        #region "Model/General"
        #endregion

        #endregion

        #region "Server Constants"

        #endregion

        #region "Server Variables"

        #region "Database"
        #endregion

        #region "Methods"
        public Point currentLocation = new Point(0, 0);
        public string filePath = "";
        public string folderPath = "";
        public string selectedList = "";
        /// <summary>
        /// Caller-visible flag.
        /// </summary>
        public bool isCancelling = false;
        /// <summary>
        /// OpenProblem writes its message into both message and errorMessage of the problem step.
        /// </summary>
        public string message = "";
        public int errorCode = 0;
        public string errorMessage = "";
        /// <summary>
        /// Caption texts; the ampersand marks the keyboard access letter of each button.
        /// </summary>
        public string buttonText_Back = "<< &Back";
        public string buttonText_Next = "&Next >>";
        public string buttonText_Finish = "&Finish";
        /// <summary>
        /// formType_From drives Back and formType_To drives Next; a formType_From of None makes
        /// buttonBack_Click do nothing.
        /// </summary>
        public ConvertWizardForm.ConvertWizardFormType formType_From = ConvertWizardForm.ConvertWizardFormType.None;
        public ConvertWizardForm.ConvertWizardFormType formType_To = ConvertWizardForm.ConvertWizardFormType.None;
        public int neverActivated = 999999;
        /// <summary>
        /// SetDelimiters turns each string into a char array; "x;x" becomes 'x', ';', 'x', so
        /// splitting on that array breaks at any of those characters, not at the three-character
        /// sequence. slashDelimiter holds the same "-" as dashDelimiter.
        /// </summary>
        public string dashDelimiter = "-";
        public string specialDelimiter = "x;x";
        public string slashDelimiter = "-";
        #endregion

        #endregion

        #region "\n// Constructors/Destructors\n"

        /// <summary>
        /// Leaves the delimiter char arrays null because SetDelimiters is not called here.
        /// </summary>
        public IConvertWizard()
        {

        }

        /// <summary>
        /// Builds the delimiter char arrays before storing the module id.
        /// </summary>
        public IConvertWizard(int moduleid)
        {
            SetDelimiters();
            currentModuleID = moduleid;
        }

        /// <summary>
        /// Same as the module-id constructor, and also keeps the MDI parent that SetVariables
        /// passes to each step.
        /// </summary>
        public IConvertWizard(int moduleid, Form mdiparent)
        {
            SetDelimiters();
            currentModuleID = moduleid;
            mdiParent = mdiparent;
        }

        #endregion

        #region "Properties"

        #endregion

        #region "Methods/Constants"

        /// <summary>
        /// Module id handed to each step's constructor and copied again by SetVariables.
        /// </summary>
        public int currentModuleID = 0;
        public int heightMargin = 10;
        public int widthMargin = 10;
        /// <summary>
        /// Last conversion report; SetVariables passes it to each step and refreshes it from
        /// convertManager, and the string-path ConvertEmbroideryDesign overwrites it after each
        /// file.
        /// </summary>
        public string convertFileResults = "";

        #endregion

        #region "Methods/Variables"

        #region "Methods/Variables/Objects"

        #region "Methods/Variables/Objects/General"
        #endregion

        #region "Methods/Variables/Objects/View"
        #endregion

        #region "Methods/Variables/Objects/Security"
        #endregion

        #region "Methods/Variables/Objects/Server"
        #endregion

        #endregion

        #endregion

        #region "Methods/Components"

        /// <summary>
        /// Component container, null until assigned elsewhere.
        /// </summary>
        public System.ComponentModel.Container components = null;

        #endregion

        #region "Methods/General"

        /// <summary>
        /// Rebinds four shared fields to controls the caller supplies, replacing any created by
        /// SetControls; SetVariables will then pass these to later steps.
        /// </summary>
        public void InitializeCommonControls(Label labeldescription, Button buttonback, Button buttonnext, Label labelcurrentprocess)
        {
            labelDescription = labeldescription;
            buttonBack = buttonback;
            buttonNext = buttonnext;
            labelCurrentProcess = labelcurrentprocess;
        }

        /// <summary>
        /// Builds a fresh set of wizard controls, lays them out and wires their events to this
        /// instance's virtual handlers. Only panelDetails receives children here; pictureBoxTop and
        /// panelLeftSide are created but not parented, so the caller has to place them along with
        /// panelDetails. Calling it again discards the references to the previous controls.
        /// </summary>
        public virtual void SetControls()
        {
            // Images are looked up in the resources of ConvertWizardForm, so the named resource
            // keys must exist there.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConvertWizardForm));
            //
            // pictureBoxTop
            //
            this.pictureBoxTop = new System.Windows.Forms.PictureBox();
            //
            // panelLeftSide
            //
            this.panelLeftSide = new System.Windows.Forms.Panel();
            //
            // panelDetails
            //
            this.panelDetails = new System.Windows.Forms.Panel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.panelLine1 = new System.Windows.Forms.Panel();
            this.labelCurrentProcess = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.buttonBack = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.labelFileName = new System.Windows.Forms.Label();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.labelFolderName = new System.Windows.Forms.Label();
            this.textBoxFolderName = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.radioButtonSourceType_FromFolder = new System.Windows.Forms.RadioButton();
            this.radioButtonSourceType_FromFile = new System.Windows.Forms.RadioButton();
            this.checkBoxEmbroideryDesignFormat_JEF = new System.Windows.Forms.CheckBox();
            this.checkBoxEmbroideryDesignFormat_PCS = new System.Windows.Forms.CheckBox();
            this.checkBoxEmbroideryDesignFormat_PES = new System.Windows.Forms.CheckBox();
            this.checkBoxEmbroideryDesignFormat_SEW = new System.Windows.Forms.CheckBox();
            this.checkBoxEmbroideryDesignFormat_XXX = new System.Windows.Forms.CheckBox();
            this.checkBoxEmbroideryDesignFormat_DST = new System.Windows.Forms.CheckBox();
            this.panelLine5 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTop)).BeginInit();
            // Layout of panelDetails is suspended while its children are added and positioned.
            this.panelDetails.SuspendLayout();
            // 
            // pictureBoxTop
            // 
            this.pictureBoxTop.BackColor = System.Drawing.SystemColors.Control;
            // The header image is read from ConvertWizardForm's resources by key.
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
            this.panelLeftSide.BackColor = System.Drawing.Color.White;
            // Placed directly under the 60-pixel-high top picture, filling the left column down to
            // y = 241.
            this.panelLeftSide.Location = new System.Drawing.Point(0, 60);
            this.panelLeftSide.Name = "panelLeftSide";
            this.panelLeftSide.Size = new System.Drawing.Size(90, 181);
            this.panelLeftSide.TabIndex = 1;
            // 
            // panelDetails
            // 
            this.panelDetails.BackColor = System.Drawing.SystemColors.Control;
            this.panelDetails.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            // Earlier entries in a Controls collection are drawn in front, so labelCurrentProcess
            // (added before progressBar) covers the bar where they overlap; InitializeProgressBar
            // shrinks the label for that reason.
            this.panelDetails.Controls.Add(this.labelTitle);
            this.panelDetails.Controls.Add(this.labelDescription);
            this.panelDetails.Controls.Add(this.panelLine1);
            this.panelDetails.Controls.Add(this.labelCurrentProcess);
            this.panelDetails.Controls.Add(this.progressBar);
            this.panelDetails.Controls.Add(this.buttonBack);
            this.panelDetails.Controls.Add(this.buttonNext);
            this.panelDetails.Controls.Add(this.labelFileName);
            this.panelDetails.Controls.Add(this.textBoxFileName);
            this.panelDetails.Controls.Add(this.labelFolderName);
            this.panelDetails.Controls.Add(this.textBoxFolderName);
            this.panelDetails.Controls.Add(this.buttonBrowse);
            this.panelDetails.Controls.Add(this.radioButtonSourceType_FromFolder);
            this.panelDetails.Controls.Add(this.radioButtonSourceType_FromFile);
            this.panelDetails.Controls.Add(this.checkBoxEmbroideryDesignFormat_JEF);
            this.panelDetails.Controls.Add(this.checkBoxEmbroideryDesignFormat_PCS);
            this.panelDetails.Controls.Add(this.checkBoxEmbroideryDesignFormat_PES);
            this.panelDetails.Controls.Add(this.checkBoxEmbroideryDesignFormat_SEW);
            this.panelDetails.Controls.Add(this.checkBoxEmbroideryDesignFormat_XXX);
            this.panelDetails.Controls.Add(this.checkBoxEmbroideryDesignFormat_DST);
            this.panelDetails.Controls.Add(this.panelLine5);
            // Starts at x = 90 beside the 90-pixel left column, so the wizard is 90 + 398 = 488
            // pixels wide and 241 high.
            this.panelDetails.Location = new System.Drawing.Point(90, 0);
            this.panelDetails.Name = "panelDetails";
            this.panelDetails.Size = new System.Drawing.Size(398, 241);
            this.panelDetails.TabIndex = 2;
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(8, 8);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(376, 24);
            this.labelTitle.TabIndex = 3;
            this.labelTitle.Text = "Convert Wizard";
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
            this.labelCurrentProcess.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCurrentProcess.Location = new System.Drawing.Point(8, 72);
            this.labelCurrentProcess.Name = "labelCurrentProcess";
            this.labelCurrentProcess.Size = new System.Drawing.Size(376, 112);
            this.labelCurrentProcess.TabIndex = 45;
            this.labelCurrentProcess.Text = "Current Process";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(8, 112);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(376, 23);
            this.progressBar.TabIndex = 46;
            // Hidden until a conversion calls InitializeProgressBar.
            this.progressBar.Visible = false;
            // 
            // buttonBack
            // 
            this.buttonBack.Location = new System.Drawing.Point(224, 208);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(75, 23);
            this.buttonBack.TabIndex = 43;
            this.buttonBack.Text = "<< &Back";
            // Wired to the virtual handler, so a step's override runs when it owns these controls.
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
            // labelFileName
            // 
            this.labelFileName.AutoSize = true;
            this.labelFileName.Location = new System.Drawing.Point(8, 114);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(57, 13);
            this.labelFileName.TabIndex = 53;
            this.labelFileName.Text = "File Name:";
            this.labelFileName.Visible = false;
            // 
            // textBoxFileName
            // 
            this.textBoxFileName.Location = new System.Drawing.Point(71, 112);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.Size = new System.Drawing.Size(228, 20);
            this.textBoxFileName.TabIndex = 51;
            this.textBoxFileName.Visible = false;
            // 
            // labelFolderName
            // 
            this.labelFolderName.AutoSize = true;
            this.labelFolderName.Location = new System.Drawing.Point(8, 114);
            this.labelFolderName.Name = "labelFolderName";
            this.labelFolderName.Size = new System.Drawing.Size(70, 13);
            this.labelFolderName.TabIndex = 53;
            this.labelFolderName.Text = "Folder Name:";
            this.labelFolderName.Visible = false;
            // 
            // textBoxFolderName
            // 
            this.textBoxFolderName.Location = new System.Drawing.Point(71, 112);
            this.textBoxFolderName.Name = "textBoxFolderName";
            this.textBoxFolderName.Size = new System.Drawing.Size(228, 20);
            this.textBoxFolderName.TabIndex = 51;
            this.textBoxFolderName.Visible = false;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(309, 110);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowse.TabIndex = 52;
            this.buttonBrowse.Text = "Browse ...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Visible = false;
            // Opens the file dialog through convertManager and writes the chosen name into
            // textBoxFileName.
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // radioButtonSourceType_FromFolder
            // 
            this.radioButtonSourceType_FromFolder.Location = new System.Drawing.Point(71, 138);
            this.radioButtonSourceType_FromFolder.Name = "radioButtonSourceType_FromFolder";
            this.radioButtonSourceType_FromFolder.Size = new System.Drawing.Size(228, 24);
            this.radioButtonSourceType_FromFolder.TabIndex = 3;
            this.radioButtonSourceType_FromFolder.TabStop = true;
            this.radioButtonSourceType_FromFolder.Text = "From Folder";
            this.radioButtonSourceType_FromFolder.Visible = false;
            // Only the checked state matters in the handler; the event fired when the button is
            // unchecked is ignored.
            this.radioButtonSourceType_FromFolder.CheckedChanged += new System.EventHandler(this.radioButtonSourceType_FromFolder_CheckedChanged);
            // 
            // radioButtonSourceType_FromFile
            // 
            this.radioButtonSourceType_FromFile.Location = new System.Drawing.Point(71, 90);
            this.radioButtonSourceType_FromFile.Name = "radioButtonSourceType_FromFile";
            this.radioButtonSourceType_FromFile.Size = new System.Drawing.Size(228, 24);
            this.radioButtonSourceType_FromFile.TabIndex = 1;
            this.radioButtonSourceType_FromFile.TabStop = true;
            this.radioButtonSourceType_FromFile.Text = "From File";
            this.radioButtonSourceType_FromFile.Visible = false;
            this.radioButtonSourceType_FromFile.CheckedChanged += new System.EventHandler(this.radioButtonSourceType_FromFile_CheckedChanged);
            // 
            // checkBoxEmbroideryDesignFormat_JEF
            // 
            this.checkBoxEmbroideryDesignFormat_JEF.Location = new System.Drawing.Point(71, 90);
            this.checkBoxEmbroideryDesignFormat_JEF.Name = "checkBoxEmbroideryDesignFormat_JEF";
            this.checkBoxEmbroideryDesignFormat_JEF.Size = new System.Drawing.Size(228, 24);
            this.checkBoxEmbroideryDesignFormat_JEF.TabIndex = 1;
            this.checkBoxEmbroideryDesignFormat_JEF.Text = "JEF";
            this.checkBoxEmbroideryDesignFormat_JEF.Visible = false;
            this.checkBoxEmbroideryDesignFormat_JEF.CheckedChanged += new System.EventHandler(this.checkBoxEmbroideryDesignFormat_JEF_CheckedChanged);
            // 
            // checkBoxEmbroideryDesignFormat_PCS
            // 
            this.checkBoxEmbroideryDesignFormat_PCS.Location = new System.Drawing.Point(71, 140);
            this.checkBoxEmbroideryDesignFormat_PCS.Name = "checkBoxEmbroideryDesignFormat_PCS";
            this.checkBoxEmbroideryDesignFormat_PCS.Size = new System.Drawing.Size(228, 24);
            this.checkBoxEmbroideryDesignFormat_PCS.TabIndex = 1;
            this.checkBoxEmbroideryDesignFormat_PCS.Text = "PCS";
            this.checkBoxEmbroideryDesignFormat_PCS.Visible = false;
            this.checkBoxEmbroideryDesignFormat_PCS.CheckedChanged += new System.EventHandler(this.checkBoxEmbroideryDesignFormat_PCS_CheckedChanged);
            // 
            // checkBoxEmbroideryDesignFormat_PES
            // 
            this.checkBoxEmbroideryDesignFormat_PES.Location = new System.Drawing.Point(71, 190);
            this.checkBoxEmbroideryDesignFormat_PES.Name = "checkBoxEmbroideryDesignFormat_PES";
            this.checkBoxEmbroideryDesignFormat_PES.Size = new System.Drawing.Size(228, 24);
            this.checkBoxEmbroideryDesignFormat_PES.TabIndex = 1;
            this.checkBoxEmbroideryDesignFormat_PES.Text = "PES";
            this.checkBoxEmbroideryDesignFormat_PES.Visible = false;
            this.checkBoxEmbroideryDesignFormat_PES.CheckedChanged += new System.EventHandler(this.checkBoxEmbroideryDesignFormat_PES_CheckedChanged);
            // 
            // checkBoxEmbroideryDesignFormat_SEW
            // 
            this.checkBoxEmbroideryDesignFormat_SEW.Location = new System.Drawing.Point(71, 240);
            this.checkBoxEmbroideryDesignFormat_SEW.Name = "checkBoxEmbroideryDesignFormat_SEW";
            this.checkBoxEmbroideryDesignFormat_SEW.Size = new System.Drawing.Size(228, 24);
            this.checkBoxEmbroideryDesignFormat_SEW.TabIndex = 1;
            this.checkBoxEmbroideryDesignFormat_SEW.Text = "SEW";
            this.checkBoxEmbroideryDesignFormat_SEW.Visible = false;
            this.checkBoxEmbroideryDesignFormat_SEW.CheckedChanged += new System.EventHandler(this.checkBoxEmbroideryDesignFormat_SEW_CheckedChanged);
            // 
            // checkBoxEmbroideryDesignFormat_XXX
            // 
            this.checkBoxEmbroideryDesignFormat_XXX.Location = new System.Drawing.Point(71, 290);
            this.checkBoxEmbroideryDesignFormat_XXX.Name = "checkBoxEmbroideryDesignFormat_XXX";
            this.checkBoxEmbroideryDesignFormat_XXX.Size = new System.Drawing.Size(228, 24);
            this.checkBoxEmbroideryDesignFormat_XXX.TabIndex = 1;
            this.checkBoxEmbroideryDesignFormat_XXX.Text = "XXX";
            this.checkBoxEmbroideryDesignFormat_XXX.Visible = false;
            this.checkBoxEmbroideryDesignFormat_XXX.CheckedChanged += new System.EventHandler(this.checkBoxEmbroideryDesignFormat_XXX_CheckedChanged);
            // 
            // checkBoxEmbroideryDesignFormat_DST
            // 
            this.checkBoxEmbroideryDesignFormat_DST.Location = new System.Drawing.Point(71, 340);
            this.checkBoxEmbroideryDesignFormat_DST.Name = "checkBoxEmbroideryDesignFormat_DST";
            this.checkBoxEmbroideryDesignFormat_DST.Size = new System.Drawing.Size(228, 24);
            this.checkBoxEmbroideryDesignFormat_DST.TabIndex = 1;
            this.checkBoxEmbroideryDesignFormat_DST.Text = "DST";
            this.checkBoxEmbroideryDesignFormat_DST.Visible = false;
            this.checkBoxEmbroideryDesignFormat_DST.CheckedChanged += new System.EventHandler(this.checkBoxEmbroideryDesignFormat_DST_CheckedChanged);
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
        }

        /// <summary>
        /// Empty hook that buttonBack_Click calls before opening the previous step, letting a step
        /// hide its own controls first.
        /// </summary>
        public virtual void HideControls()
        {

        }

        #region "Methods/Events/Form"

        /// <summary>
        /// Runs InitializeVariables before SetControls so a step's control setup can rely on its
        /// variables. Any exception is logged and swallowed, so the Open... method that called it
        /// carries on as if the load succeeded.
        /// </summary>
        public virtual void Form_Load(object sender, System.EventArgs e)
        {
            try
            {
                InitializeVariables();
                SetControls();
            }
            catch (Exception ex)
            {
				// Logged under the method name "IForm_Load()" rather than the handler's own name.
				errorLogger.LogError(MODULENAME, "IForm_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// The try block is empty, so resizing currently does nothing.
        /// </summary>
        public virtual void Form_Resize(object sender, System.EventArgs e)
        {
            try
            {

            }
            catch (Exception ex)
            {
				errorLogger.LogError(MODULENAME, "Form_Resize()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// None means there is no earlier step, so Back is ignored; otherwise the current step
        /// hides its controls and the step named by formType_From is rebuilt.
        /// </summary>
        public virtual void buttonBack_Click(object sender, System.EventArgs e)
        {
            if(formType_From == ConvertWizardForm.ConvertWizardFormType.None)
            {
                return;
            }
            HideControls();
            OpenPreviousForm();
        }

        /// <summary>
        /// Moves forward only when the step's ValidateForm accepts; the base version accepts every
        /// form, so steps that need checks override it.
        /// </summary>
        public virtual void buttonNext_Click(object sender, System.EventArgs e)
        {
            bool isformValid = ValidateForm();
            if (isformValid)
            {
                OpenNextForm();
            }
        }

        /// <summary>
        /// Builds a dialog filter of description|pattern pairs. With an extension list shaped like
        /// "*.jef;*.pes" the first entry becomes "Embroidery Design File
        /// (*.jef;*.pes)|*.jef;*.pes", followed by text, CSV and all-files entries. Without
        /// convertManager the list is empty and no dialog opens.
        /// </summary>
        public virtual void buttonBrowse_Click(object sender, System.EventArgs e)
        {
            string title = "Convert File";
            string extensionList = "";
            if (convertManager != null)
            {
                extensionList = convertManager.GetEmbroideryExtensionList();
            }
            string filter = "Embroidery Design File (" + extensionList + ")|" + extensionList + "|Text File (*.txt)|*.txt|Comma Separated Values (*.csv)|*.csv|All files (*.*)|*.*";
            string fileName = "";
            if (convertManager != null)
            {
                fileName = convertManager.OpenFileDialog(title, filter);
            }
            if (textBoxFileName != null)
            {
                // The result is written even when empty, so a cancelled or skipped dialog clears
                // the text box.
                textBoxFileName.Text = fileName;
            }
        }

        /// <summary>
        /// Sets sourceType only when this button becomes checked; its unchecked event leaves the
        /// value to the other button's handler.
        /// </summary>
        public virtual void radioButtonSourceType_FromFolder_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonSourceType_FromFolder != null)
            {
                if (radioButtonSourceType_FromFolder.Checked)
                {
                    this.sourceType = ConvertManager.SourceType.FromFolder;
                }
            }
        }

        /// <summary>
        /// Mirror of the folder handler for the file option.
        /// </summary>
        public virtual void radioButtonSourceType_FromFile_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonSourceType_FromFile != null)
            {
                if (radioButtonSourceType_FromFile.Checked)
                {
                    this.sourceType = ConvertManager.SourceType.FromFile;
                }
            }
        }

        /// <summary>
        /// GetEmbroideryDesignFormats returns the live FROM or TO array, and
        /// SetEmbroideryDesignFormat edits it in place, which is why its return value can be
        /// ignored. That array must not be null while convertManager is set, since the edit reads
        /// its Length.
        /// </summary>
        public virtual void checkBoxEmbroideryDesignFormat_JEF_CheckedChanged(object sender, EventArgs e)
        {            
            ConvertManager.EmbroideryDesignFormat[] currentEmbroideryDesignFormat = GetEmbroideryDesignFormats();
            if (checkBoxEmbroideryDesignFormat_JEF.Checked)
            {
                SetEmbroideryDesignFormat(currentEmbroideryDesignFormat, ConvertManager.EmbroideryDesignFormat.JEF, true);
            }
            else
            {
                SetEmbroideryDesignFormat(currentEmbroideryDesignFormat, ConvertManager.EmbroideryDesignFormat.JEF, false);
            }
        }

        /// <summary>
        /// Same add-or-remove logic as the JEF handler, for PCS.
        /// </summary>
        public virtual void checkBoxEmbroideryDesignFormat_PCS_CheckedChanged(object sender, EventArgs e)
        {            
            ConvertManager.EmbroideryDesignFormat[] currentEmbroideryDesignFormat = GetEmbroideryDesignFormats();
            if (checkBoxEmbroideryDesignFormat_PCS.Checked)
            {
                SetEmbroideryDesignFormat(currentEmbroideryDesignFormat, ConvertManager.EmbroideryDesignFormat.PCS, true);
            }
            else
            {
                SetEmbroideryDesignFormat(currentEmbroideryDesignFormat, ConvertManager.EmbroideryDesignFormat.PCS, false);
            }
        }

        /// <summary>
        /// Same add-or-remove logic, for PES.
        /// </summary>
        public virtual void checkBoxEmbroideryDesignFormat_PES_CheckedChanged(object sender, EventArgs e)
        {            
            ConvertManager.EmbroideryDesignFormat[] currentEmbroideryDesignFormat = GetEmbroideryDesignFormats();
            if (checkBoxEmbroideryDesignFormat_PES.Checked)
            {
                SetEmbroideryDesignFormat(currentEmbroideryDesignFormat, ConvertManager.EmbroideryDesignFormat.PES, true);
            }
            else
            {
                SetEmbroideryDesignFormat(currentEmbroideryDesignFormat, ConvertManager.EmbroideryDesignFormat.PES, false);
            }
        }

        /// <summary>
        /// Same add-or-remove logic, for SEW.
        /// </summary>
        public virtual void checkBoxEmbroideryDesignFormat_SEW_CheckedChanged(object sender, EventArgs e)
        {            
            ConvertManager.EmbroideryDesignFormat[] currentEmbroideryDesignFormat = GetEmbroideryDesignFormats();
            if (checkBoxEmbroideryDesignFormat_SEW.Checked)
            {
                SetEmbroideryDesignFormat(currentEmbroideryDesignFormat, ConvertManager.EmbroideryDesignFormat.SEW, true);
            }
            else
            {
                SetEmbroideryDesignFormat(currentEmbroideryDesignFormat, ConvertManager.EmbroideryDesignFormat.SEW, false);
            }
        }

        /// <summary>
        /// Same add-or-remove logic, for XXX.
        /// </summary>
        public virtual void checkBoxEmbroideryDesignFormat_XXX_CheckedChanged(object sender, EventArgs e)
        {            
            ConvertManager.EmbroideryDesignFormat[] currentEmbroideryDesignFormat = GetEmbroideryDesignFormats();
            if (checkBoxEmbroideryDesignFormat_XXX.Checked)
            {
                SetEmbroideryDesignFormat(currentEmbroideryDesignFormat, ConvertManager.EmbroideryDesignFormat.XXX, true);
            }
            else
            {
                SetEmbroideryDesignFormat(currentEmbroideryDesignFormat, ConvertManager.EmbroideryDesignFormat.XXX, false);
            }
        }

        /// <summary>
        /// Same add-or-remove logic, for DST.
        /// </summary>
        public virtual void checkBoxEmbroideryDesignFormat_DST_CheckedChanged(object sender, EventArgs e)
        {            
            ConvertManager.EmbroideryDesignFormat[] currentEmbroideryDesignFormat = GetEmbroideryDesignFormats();
            if (checkBoxEmbroideryDesignFormat_DST.Checked)
            {
                SetEmbroideryDesignFormat(currentEmbroideryDesignFormat, ConvertManager.EmbroideryDesignFormat.DST, true);
            }
            else
            {
                SetEmbroideryDesignFormat(currentEmbroideryDesignFormat, ConvertManager.EmbroideryDesignFormat.DST, false);
            }
        }
        #endregion

        #region "Methods/Functions/View"

        /// <summary>
        /// Empty hook that Form_Load calls before SetControls.
        /// </summary>
        public virtual void InitializeVariables()
        {

        }

        /// <summary>
        /// Empty hook for steps that fill their fields from saved state.
        /// </summary>
        public virtual void SetFormFieldValues()
        {

        }

        /// <summary>
        /// Reads the radio buttons into sourceType; when neither is checked, or either control is
        /// missing, sourceType keeps its previous value, and From Folder wins if both report
        /// checked.
        /// </summary>
        public virtual void SetSourceType()
        {
            if (radioButtonSourceType_FromFolder != null && radioButtonSourceType_FromFile != null)
            {
                if (radioButtonSourceType_FromFolder.Checked)
                {
                    sourceType = ConvertManager.SourceType.FromFolder;
                }
                else if (radioButtonSourceType_FromFile.Checked)
                {
                    sourceType = ConvertManager.SourceType.FromFile;
                }
            }
        }

        /// <summary>
        /// Must run before any code splits on the char arrays; both numbered constructors call it
        /// first.
        /// </summary>
        public void SetDelimiters()
        {
            charDashDelimiter = dashDelimiter.ToCharArray();
            charSpecialDelimiter = specialDelimiter.ToCharArray();
            charSlashDelimiter = slashDelimiter.ToCharArray();
        }
        #endregion

        #region "Methods/Functions/Control"

        /// <summary>
        /// Base validation accepts the form; steps override this to block Next.
        /// </summary>
        public virtual bool ValidateForm()
        {
            bool isformValid = true;
            string message = "";
            if (message != "")
            {
                if (convertManager != null)
                {
                    convertManager.DisplayMessage(message, MessageBoxButtons.OK);
                }
            }
            return isformValid;
        }        


        /// <summary>
        /// Parameterless route used by OpenPreviousForm and OpenNextForm; the step gets the module
        /// id only and receives its controls and mdiParent afterwards from SetVariables.
        /// </summary>
        public void OpenSelectFolder()
        {
            if (selectFolderForm != null)
            {
                // Dropping the old reference means every visit starts from a new step object
                // populated by SetVariables.
                selectFolderForm = null;
            }

            selectFolderForm = new ConvertWizard_SelectFolder(currentModuleID);

            // Shared state is copied before Form_Load so the step's load sees the current source
            // type, paths and controls.
            SetVariables(selectFolderForm);

            currentConvertWizard = selectFolderForm;
            selectFolderForm.Form_Load(new Object(), new System.EventArgs());
        }

        /// <summary>
        /// Passes the folder label, text box and Browse button straight to the constructor.
        /// </summary>
        public void OpenSelectFolder(ConvertManager.SourceType sourceType)
        {
            if (selectFolderForm != null)
            {
                selectFolderForm = null;
            }

            selectFolderForm = new ConvertWizard_SelectFolder(currentModuleID, mdiParent, convertWizardForm, this.labelFolderName, this.textBoxFolderName, this.buttonBrowse);

            SetVariables(selectFolderForm);

            // Written after SetVariables, because SetVariables copies this.sourceType into the
            // step and would otherwise replace the argument.
            this.selectFolderForm.sourceType = sourceType;
            currentConvertWizard = selectFolderForm;
            selectFolderForm.Form_Load(new Object(), new System.EventArgs());
        }

        /// <summary>
        /// Parameterless route used by back and next navigation.
        /// </summary>
        public void OpenSelectFile()
        {
            if (selectFileForm != null)
            {
                selectFileForm = null;
            }

            selectFileForm = new ConvertWizard_SelectFile(currentModuleID);

            SetVariables(selectFileForm);

            currentConvertWizard = selectFileForm;
            selectFileForm.Form_Load(new Object(), new System.EventArgs());
        }

        public void OpenSelectFile(ConvertManager.SourceType sourcetype)
        {
            if (selectFileForm != null)
            {
                selectFileForm = null;
            }

            selectFileForm = new ConvertWizard_SelectFile(currentModuleID, mdiParent, convertWizardForm, this.labelFileName, this.textBoxFileName, this.buttonBrowse);

            // Unlike the folder overload, the argument is stored on this instance before
            // SetVariables, so both this object and the step end up with it.
            this.sourceType = sourcetype;

            SetVariables(selectFileForm);

            currentConvertWizard = selectFileForm;
            selectFileForm.Form_Load(new Object(), new System.EventArgs());
        }
        /// <summary>
        /// Reopens the FROM format step using whatever source type is already stored.
        /// </summary>
        public void OpenSelectEmbroideryDesignFormats_FROM()
        {
            OpenSelectEmbroideryDesignFormats_FROM(this.sourceType);
        }

        public void OpenSelectEmbroideryDesignFormats_FROM(ConvertManager.SourceType sourceType)
        {
            if (selectEmbroideryDesignFormats_FROMForm != null)
            {
                selectEmbroideryDesignFormats_FROMForm = null;
            }

            // Hands over the host form's check boxes, so convertWizardForm must be set before this
            // runs.
            selectEmbroideryDesignFormats_FROMForm = new ConvertWizard_SelectEmbroideryDesignFormat_FROM(currentModuleID, mdiParent, convertWizardForm, convertWizardForm.checkBoxEmbroideryDesignFormat_JEF, convertWizardForm.checkBoxEmbroideryDesignFormat_PCS, convertWizardForm.checkBoxEmbroideryDesignFormat_PES, convertWizardForm.checkBoxEmbroideryDesignFormat_SEW, convertWizardForm.checkBoxEmbroideryDesignFormat_XXX, convertWizardForm.checkBoxEmbroideryDesignFormat_DST);

            // Set before SetVariables so the new step's Next goes to the Convert step.
            formType_To = ConvertWizardForm.ConvertWizardFormType.Convert;

            SetVariables(selectEmbroideryDesignFormats_FROMForm);

            this.selectEmbroideryDesignFormats_FROMForm.sourceType = sourceType;

            currentConvertWizard = selectEmbroideryDesignFormats_FROMForm;
            this.selectEmbroideryDesignFormats_FROMForm.Form_Load(new Object(), new System.EventArgs());
        }

        public void OpenSelectEmbroideryDesignFormats_TO()
        {
            OpenSelectEmbroideryDesignFormats_TO(this.sourceType);
        }

        /// <summary>
        /// Builds the TO format step on the host form's check boxes; Next from it leads to Convert.
        /// </summary>
        public void OpenSelectEmbroideryDesignFormats_TO(ConvertManager.SourceType sourceType)
        {
            if (selectEmbroideryDesignFormats_TOForm != null)
            {
                selectEmbroideryDesignFormats_TOForm = null;
            }

            selectEmbroideryDesignFormats_TOForm = new ConvertWizard_SelectEmbroideryDesignFormat_TO(currentModuleID, mdiParent, convertWizardForm, convertWizardForm.checkBoxEmbroideryDesignFormat_JEF, convertWizardForm.checkBoxEmbroideryDesignFormat_PCS, convertWizardForm.checkBoxEmbroideryDesignFormat_PES, convertWizardForm.checkBoxEmbroideryDesignFormat_SEW, convertWizardForm.checkBoxEmbroideryDesignFormat_XXX, convertWizardForm.checkBoxEmbroideryDesignFormat_DST);

            formType_To = ConvertWizardForm.ConvertWizardFormType.Convert;
            
            SetVariables(selectEmbroideryDesignFormats_TOForm);

            this.selectEmbroideryDesignFormats_TOForm.sourceType = sourceType;

            currentConvertWizard = selectEmbroideryDesignFormats_TOForm;
            this.selectEmbroideryDesignFormats_TOForm.Form_Load(new Object(), new System.EventArgs());
        }

        /// <summary>
        /// Takes formType_From from the caller; it is recorded on this instance, while the step's
        /// own formType_From still comes from currentFormType in SetVariables.
        /// </summary>
        public void OpenSelectEmbroideryDesignFormats_TO(ConvertManager.SourceType sourceType, ConvertWizardForm.ConvertWizardFormType formtype_from, ConvertWizardForm.ConvertWizardFormType formtype_to)
        {
            if (selectEmbroideryDesignFormats_TOForm != null)
            {
                selectEmbroideryDesignFormats_TOForm = null;
            }

            formType_From = formtype_from;
            formType_To = formtype_to;

            selectEmbroideryDesignFormats_TOForm = new ConvertWizard_SelectEmbroideryDesignFormat_TO(currentModuleID, mdiParent, convertWizardForm, convertWizardForm.checkBoxEmbroideryDesignFormat_JEF, convertWizardForm.checkBoxEmbroideryDesignFormat_PCS, convertWizardForm.checkBoxEmbroideryDesignFormat_PES, convertWizardForm.checkBoxEmbroideryDesignFormat_SEW, convertWizardForm.checkBoxEmbroideryDesignFormat_XXX, convertWizardForm.checkBoxEmbroideryDesignFormat_DST);

            formType_To = ConvertWizardForm.ConvertWizardFormType.Convert;
            
            SetVariables(selectEmbroideryDesignFormats_TOForm);

            this.selectEmbroideryDesignFormats_TOForm.sourceType = sourceType;

            currentConvertWizard = selectEmbroideryDesignFormats_TOForm;
            this.selectEmbroideryDesignFormats_TOForm.Form_Load(new Object(), new System.EventArgs());
        }

        /// <summary>
        /// Parameterless route; the step is built from currentModule only and its Next leads to
        /// Congratulations.
        /// </summary>
        public void OpenConvert()
        {
            if (convertForm != null)
            {
                convertForm = null;
            }

            convertForm = new ConvertWizard_Convert(currentModule);

            formType_To = ConvertWizardForm.ConvertWizardFormType.Congratulations;
            
            SetVariables(convertForm);

            currentConvertWizard = convertForm;
            convertForm.Form_Load(new Object(), new System.EventArgs());
        }

        /// <summary>
        /// Stores both navigation targets before SetVariables so the step inherits formtype_To.
        /// </summary>
        public void OpenConvert(ConvertWizardForm.ConvertWizardFormType formtype_From, ConvertWizardForm.ConvertWizardFormType formtype_To)
        {
            if (convertForm != null)
            {
                convertForm = null;
            }

            convertForm = new ConvertWizard_Convert(currentModuleID, currentModule);

            this.formType_From = formtype_From;
            this.formType_To = formtype_To;

            SetVariables(convertForm);

            this.convertForm.sourceType = this.sourceType;

            currentConvertWizard = convertForm;
            convertForm.Form_Load(new Object(), new System.EventArgs());
        }

        /// <summary>
        /// The source-type step is the default fallback of both navigation switches, and its Next
        /// leads to SelectFolder.
        /// </summary>
        public void OpenSelectSourceType()
        {
            if (selectSourceTypeForm != null)
            {
                selectSourceTypeForm = null;
            }

            selectSourceTypeForm = new ConvertWizard_SelectSourceType(currentModuleID);

            formType_To = ConvertWizardForm.ConvertWizardFormType.SelectFolder;

            SetVariables(selectSourceTypeForm);

            currentConvertWizard = selectSourceTypeForm;
            selectSourceTypeForm.Form_Load(new Object(), new System.EventArgs());
        }

        /// <summary>
        /// The same text lands in both message fields of the problem step; navigation targets come
        /// from the arguments.
        /// </summary>
        public void OpenProblem(string message, ConvertWizardForm.ConvertWizardFormType formtype_From, ConvertWizardForm.ConvertWizardFormType formtype_To)
        {
            if (problemForm != null)
            {
                problemForm = null;
            }

            problemForm = new ConvertWizard_Problem(currentModuleID);

            problemForm.message = message;
            problemForm.errorMessage = message;
            problemForm.sourceType = this.sourceType;

            formType_From = formtype_From;
            formType_To = formtype_To;

            SetVariables(problemForm);

            currentConvertWizard = problemForm;
            problemForm.Form_Load(new Object(), new System.EventArgs());
        }

        /// <summary>
        /// Clears formType_To to None, so pressing Next from the congratulations step falls through
        /// to the default branch of OpenNextForm and restarts at the source-type step.
        /// </summary>
        public void OpenCongrats(ConvertWizardForm.ConvertWizardFormType formType_From, ConvertWizardForm.ConvertWizardFormType formType_To)
        {
            if (congratsForm != null)
            {
                congratsForm = null;
            }

            congratsForm = new ConvertWizard_Congratulations(currentModuleID, currentModule);

            this.formType_To = ConvertWizardForm.ConvertWizardFormType.None;

            SetVariables(congratsForm);

            currentConvertWizard = congratsForm;
            congratsForm.Form_Load(new Object(), new System.EventArgs());
        }

        /// <summary>
        /// Rebuilds the step named by formType_From with the parameterless overloads; Problem is
        /// reopened with an empty message, and None or any unlisted value falls back to the
        /// source-type step.
        /// </summary>
        public void OpenPreviousForm()
        {
            switch (formType_From)
            {
                case ConvertWizardForm.ConvertWizardFormType.SelectSourceType:
                    OpenSelectSourceType();
                    break;
                case ConvertWizardForm.ConvertWizardFormType.SelectFolder:
                    OpenSelectFolder();
                    break;
                case ConvertWizardForm.ConvertWizardFormType.SelectFile:
                    OpenSelectFile();
                    break;
                case ConvertWizardForm.ConvertWizardFormType.SelectEmbroideryFormats_FROM:
                    OpenSelectEmbroideryDesignFormats_FROM();
                    break;
                case ConvertWizardForm.ConvertWizardFormType.SelectEmbroideryFormats_TO:
                    OpenSelectEmbroideryDesignFormats_TO();
                    break;
                case ConvertWizardForm.ConvertWizardFormType.Convert:
                    OpenConvert();
                    break;
                case ConvertWizardForm.ConvertWizardFormType.Problem:
                    OpenProblem("", currentFormType, formType_To);
                    break;
                default:
                    OpenSelectSourceType();
                    break;
            }
        }

        /// <summary>
        /// Same dispatch as OpenPreviousForm but keyed on formType_To; for example, after
        /// OpenCongrats sets it to None, Next lands on the default branch and opens the source-type
        /// step.
        /// </summary>
        public void OpenNextForm()
        {
            switch (formType_To)
            {
                case ConvertWizardForm.ConvertWizardFormType.SelectSourceType:
                    OpenSelectSourceType();
                    break;
                case ConvertWizardForm.ConvertWizardFormType.SelectFolder:
                    OpenSelectFolder();
                    break;
                case ConvertWizardForm.ConvertWizardFormType.SelectFile:
                    OpenSelectFile();
                    break;
                case ConvertWizardForm.ConvertWizardFormType.SelectEmbroideryFormats_FROM:
                    OpenSelectEmbroideryDesignFormats_FROM();
                    break;
                case ConvertWizardForm.ConvertWizardFormType.SelectEmbroideryFormats_TO:
                    OpenSelectEmbroideryDesignFormats_TO();
                    break;
                case ConvertWizardForm.ConvertWizardFormType.Convert:
                    OpenConvert();
                    break;
                case ConvertWizardForm.ConvertWizardFormType.Problem:
                    OpenProblem("", currentFormType, formType_To);
                    break;
                default:
                    OpenSelectSourceType();
                    break;
            }
        }

        /// <summary>
        /// Copies this object's state into a newly created step. Arrays, the module and all
        /// controls are passed by reference, so every step works on the same shared objects. The
        /// step's formType_From is taken from currentFormType and its formType_To from
        /// this.formType_To. A null step is ignored.
        /// </summary>
        public void SetVariables(IConvertWizard currentWizard)
        {
            if (currentWizard != null)
            {
                currentWizard.mdiParent = mdiParent;
                currentWizard.formType_From = currentFormType;
                currentWizard.formType_To = formType_To;
                currentWizard.folderPath = folderPath;
                currentWizard.fileNamesList = fileNamesList;
                currentWizard.sourceType = sourceType;
                currentWizard.infoArray = infoArray;
                currentWizard.embroideryDesignFormats_FROM = this.embroideryDesignFormats_FROM;
                currentWizard.embroideryDesignFormats_TO = this.embroideryDesignFormats_TO;
                currentWizard.currentModule = currentModule;
                currentWizard.currentModuleID = currentModuleID;
                currentWizard.panelDetails = panelDetails;
                currentWizard.buttonBack = buttonBack;
                currentWizard.buttonNext = buttonNext;
                currentWizard.labelCurrentProcess = labelCurrentProcess;
                currentWizard.labelDescription = labelDescription;
                currentWizard.progressBar = progressBar;
                currentWizard.pictureBoxDesignImage = pictureBoxDesignImage;
                currentWizard.panelLine1 = panelLine1;
                currentWizard.panelLine5 = panelLine5;
                currentWizard.radioButtonSourceType_FromFile = radioButtonSourceType_FromFile;
                currentWizard.radioButtonSourceType_FromFolder = radioButtonSourceType_FromFolder;
                currentWizard.labelFileName = labelFileName;
                currentWizard.labelFileName = labelFileName;
                currentWizard.textBoxFileName = textBoxFileName;
                currentWizard.buttonBrowse = buttonBrowse;
                currentWizard.labelFolderName = labelFolderName;
                currentWizard.textBoxFolderName = textBoxFolderName;
        
                // When a host form exists, it is pointed at the new step, and its own formType_To
                // is reset to None.
                if (convertWizardForm != null)
                {
                    convertWizardForm.convertWizard = currentWizard;
                    currentWizard.convertWizardForm = convertWizardForm;
                    convertWizardForm.formType_From = currentFormType;
                    convertWizardForm.formType_To = ConvertWizardForm.ConvertWizardFormType.None;
                }

                currentWizard.currentConvertWizard = currentWizard;

                // The step receives the value held before the refresh below; the newer value from
                // convertManager lands only on this instance.
                currentWizard.convertFileResults = convertFileResults;
                currentWizard.convertManager = convertManager;
                if (convertManager != null)
                {
                    // An empty report from the manager leaves the stored value untouched.
                    if (!string.IsNullOrEmpty(convertManager.convertFileResults))
                    {
                        if (convertFileResults != convertManager.convertFileResults)
                        {
                            convertFileResults = convertManager.convertFileResults;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the range and starts the bar at minimum, then shrinks labelCurrentProcess to 16
        /// pixels. At y = 72 the label then ends at 88, clear of the bar at y = 112 that it would
        /// otherwise cover. Step is used only by PerformStep; UpdateProgressBar sets Value
        /// directly.
        /// </summary>
        public void InitializeProgressBar(string text, int minimum, int maximum, int step)
        {
            if (progressBar != null)
            {
                progressBar.Minimum = minimum;
                progressBar.Maximum = maximum;
                progressBar.Step = step;
                progressBar.Value = minimum;

                progressBar.Visible = true;
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Size = new System.Drawing.Size(376, 16);
                labelCurrentProcess.Text = text;
            }
        }

        /// <summary>
        /// A value outside the range resets the bar instead of throwing; with range 0 to 100, 150
        /// shows 0. Application.DoEvents lets the label and bar repaint during a long loop on the
        /// UI thread, and it also lets queued clicks run before this returns.
        /// </summary>
        public void UpdateProgressBar(string text, int percentDone)
        {
            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Text = text;
            }
            
            if (progressBar != null)
            {
                if (percentDone >= progressBar.Minimum && percentDone <= progressBar.Maximum)
                {
                    progressBar.Value = percentDone;
                }
                else
                {
                    progressBar.Value = progressBar.Minimum;
                }
            }
            Application.DoEvents();
        }

        /// <summary>
        /// Zeroes and hides the bar and gives the label back 104 pixels of height, so it spans y =
        /// 72 to 176 and stays above the separator at 192.
        /// </summary>
        public void TerminateProgressBar()
        {
            if (progressBar != null)
            {
                progressBar.Minimum = 0;
                progressBar.Maximum = 0;
                progressBar.Step = 0;
                progressBar.Value = 0;
                progressBar.Visible = false;
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Size = new System.Drawing.Size(376, 104);
            }
        }

        #region "ShowChart"

        /// <summary>
        /// Returns "FromFolder" or "FromFile"; any other value gives an empty string.
        /// </summary>
        public string GetSourceName(ConvertManager.SourceType sourcetype)
        {
            string sourceName = "";
            switch (sourcetype)
            {
                case ConvertManager.SourceType.FromFolder:
                    sourceName = "FromFolder";
                    break;
                case ConvertManager.SourceType.FromFile:
                    sourceName = "FromFile";
                    break;
                default:
                    break;
            }
            return sourceName;
        }

        #endregion

        /// <summary>
        /// Repaints the host form, if any.
        /// </summary>
        public void Refresh()
        {
            if (convertWizardForm != null)
            {
                convertWizardForm.Refresh();
            }
        }

        /// <summary>
        /// Refreshes the host form's own panelDetails, not this object's field.
        /// </summary>
        public void RefreshPanelDetails()
        {
            if (convertWizardForm != null)
            {
                convertWizardForm.panelDetails.Refresh();
            }
        }

        /// <summary>
        /// Replaces the array with one entry per extension from convertManager. For a list
        /// "*.jef;*.pes" the steps give "jef;pes", then "JEF;PES", then {JEF, PES}. Names that do
        /// not parse become the enum's default value. With no manager or an empty list, the input
        /// array is returned unchanged.
        /// </summary>
        public ConvertManager.EmbroideryDesignFormat[] SetDefaultEmbroideryDesignFormats(ConvertManager.EmbroideryDesignFormat[] embroideryDesignFormats)
        {
            string extensionList = "";

            if (convertManager != null)
            {
                extensionList = convertManager.GetEmbroideryExtensionList();
            }

            if (!string.IsNullOrEmpty(extensionList))
            {
                string delimiter = ";";
                char[] charDelimiter = delimiter.ToCharArray();

                extensionList = extensionList.Replace("*.", "");
                extensionList = extensionList.ToUpper();

                // A trailing ";" would add an empty item, which GetExtensionEmbroideryDesignFormat
                // turns into the default value.
                string[] itemList = extensionList.Split(charDelimiter);
                embroideryDesignFormats = new ConvertManager.EmbroideryDesignFormat[itemList.Length];

                for (int i = 0; i < itemList.Length; i++)
                {
                    ConvertManager.EmbroideryDesignFormat currentEmbroideryDesignFormat = GetExtensionEmbroideryDesignFormat(itemList[i]);
                    embroideryDesignFormats[i] = currentEmbroideryDesignFormat;
                }
            }
            return embroideryDesignFormats;
        }

        /// <summary>
        /// Runs one whole conversion between InitializeProgressBar and TerminateProgressBar,
        /// choosing the folder or file route from sourceType. An unlisted source type returns false
        /// with nothing converted.
        /// </summary>
        public bool ConvertEmbroideryDesigns(ConvertManager.SourceType sourceType, string folderPath, string[] fileNamesList, ConvertManager.EmbroideryDesignFormat[] embroiderydesignformats_FROM, ConvertManager.EmbroideryDesignFormat[] embroiderydesignformats_TO)
        {
            bool isSuccessful = false;
            // Range 0 to 100 with step 1, matching the percentages that UpdateProgressBar accepts.
            InitializeProgressBar("Converting Embroidery Designs ...", 0, 100, 1);

            this.currentSourceType = sourceType;
            switch (this.currentSourceType)
            {
                case ConvertManager.SourceType.FromFolder:
                    isSuccessful = ConvertEmbroideryDesign_FromFolder(folderPath, embroiderydesignformats_FROM, embroiderydesignformats_TO);
                    break;
                case ConvertManager.SourceType.FromFile:
                    isSuccessful = ConvertEmbroideryDesign_FromFile(fileNamesList, embroiderydesignformats_FROM, embroiderydesignformats_TO);
                    break;
                default:
                    break;
            }
            // Only the folder route saves here, and only after it succeeded; the file route saves
            // once per file inside ConvertEmbroideryDesign_FromFile.
            if (this.currentSourceType == ConvertManager.SourceType.FromFolder)
            {
                if (isSuccessful)
                {
                    if (convertManager != null)
                    {
                        isSuccessful = convertManager.Save();
                    }
                }
            }

            // Runs on every return path that does not throw, resetting the bar and restoring the
            // label height.
            TerminateProgressBar();
            return isSuccessful;
        }

        /// <summary>
        /// A null or empty path returns false without touching the disk.
        /// </summary>
        public bool ConvertEmbroideryDesign_FromFolder(string folderPath, ConvertManager.EmbroideryDesignFormat[] embroiderydesignformats_FROM, ConvertManager.EmbroideryDesignFormat[] embroiderydesignformats_TO)
        {
            bool isSuccessful = false;
            if (!string.IsNullOrEmpty(folderPath))
            {
                DirectoryInfo mainDirectoryInfo = new DirectoryInfo(folderPath);
                isSuccessful = ProcessFolder(mainDirectoryInfo, embroiderydesignformats_FROM, embroiderydesignformats_TO);
            }
            return isSuccessful;
        }

        /// <summary>
        /// Converts the files directly in this folder, then, if it has subfolders, calls
        /// ConvertEmbroideryDesignsFromFolder, which calls back into this method for each one,
        /// giving a depth-first walk of the whole tree. The file-pass result is replaced by true,
        /// so any non-null folder reports success and per-file outcomes do not reach the caller.
        /// </summary>
        public bool ProcessFolder(DirectoryInfo directoryInfo, ConvertManager.EmbroideryDesignFormat[] embroiderydesignformats_FROM, ConvertManager.EmbroideryDesignFormat[] embroiderydesignformats_TO)
        {
            bool isSuccessful = false;

            DirectoryInfo objFolder = directoryInfo;
            if (objFolder != null)
            {
                string currentFolderName = objFolder.Name;
                string currentFolderPath = objFolder.FullName;
                string parentfolderName = "";
                if (objFolder.Parent != null)
                {
                    parentfolderName = objFolder.Parent.Name;
                }

                isSuccessful = ConvertEmbroideryDesignsFromFolderPath(currentFolderPath, embroiderydesignformats_FROM, embroiderydesignformats_TO);

                if (objFolder.GetDirectories().Length > 0)
                {
                    //Process Folder
                    ConvertEmbroideryDesignsFromFolder(objFolder, embroiderydesignformats_FROM, embroiderydesignformats_TO);
                }
                isSuccessful = true;
            }
            return isSuccessful;
        }

        /// <summary>
        /// Converts every file in order but keeps only the last file's result; {a ok, b failed}
        /// gives false while {a failed, b ok} gives true. A null or empty list returns false.
        /// </summary>
        public bool ConvertEmbroideryDesign_FromFile(string[] arrFileNames, ConvertManager.EmbroideryDesignFormat[] embroiderydesignformats_FROM, ConvertManager.EmbroideryDesignFormat[] embroiderydesignformats_TO)
        {
            bool isSuccessful = false;
            if (arrFileNames != null)
            {
                foreach (string fileName in arrFileNames)
                {
                    isSuccessful = ConvertEmbroideryDesign_FromFile(fileName, embroiderydesignformats_FROM, embroiderydesignformats_TO);
                }
            }
            return isSuccessful;
        }

        /// <summary>
        /// Converts one file only when it exists, its extension is an embroidery format and that
        /// format is selected in the FROM list; otherwise it returns false. convertManager.Save
        /// runs for every non-empty path whenever the manager is present, whether or not anything
        /// was converted.
        /// </summary>
        public bool ConvertEmbroideryDesign_FromFile(string filePath, ConvertManager.EmbroideryDesignFormat[] embroiderydesignformats_FROM, ConvertManager.EmbroideryDesignFormat[] embroiderydesignformats_TO)
        {
            bool isSuccessful = false;
            if (!string.IsNullOrEmpty(filePath))
            {
                if (convertManager != null)
                {
                    if (convertManager.IsExistingFile(filePath))
                    {
                        string currentFileName = System.IO.Path.GetFileName(filePath);
                        string extension = convertManager.GetExtension(filePath);
                        if (convertManager.IsEmbroideryDesign(extension))
                        {
                            if (convertManager.IsSelectedEmbroideryDesignFormat(embroiderydesignformats_FROM, extension))
                            {
                                isSuccessful = ConvertEmbroideryDesign(currentFileName, filePath, embroiderydesignformats_FROM, embroiderydesignformats_TO);
                            }
                        }
                    }
                    convertManager.Save();
                }
            }
            return isSuccessful;
        }

        /// <summary>
        /// Walks the immediate subfolders through ProcessFolder and returns the last one's result;
        /// a folder with no subfolders returns false.
        /// </summary>
        public bool ConvertEmbroideryDesignsFromFolder(DirectoryInfo directoryInfo, ConvertManager.EmbroideryDesignFormat[] embroiderydesignformats_FROM, ConvertManager.EmbroideryDesignFormat[] embroiderydesignformats_TO)
        {
            bool isSuccessful = false;
            DirectoryInfo subFolder;
            DirectoryInfo[] arrSubFolder = directoryInfo.GetDirectories();
            for (int i = 0; i < arrSubFolder.Length; i++)
            {
                subFolder = (DirectoryInfo)arrSubFolder[i];
                isSuccessful = ProcessFolder(subFolder, embroiderydesignformats_FROM, embroiderydesignformats_TO);
            }
            return isSuccessful;
        }

        /// <summary>
        /// Converts only the files directly in this folder; "*.*" matches every file, including
        /// ones with no extension. The last file's result is returned, so an empty folder gives
        /// false.
        /// </summary>
        public bool ConvertEmbroideryDesignsFromFolderPath(string folderPath, ConvertManager.EmbroideryDesignFormat[] embroiderydesignformats_FROM, ConvertManager.EmbroideryDesignFormat[] embroiderydesignformats_TO)
        {
            bool isSuccessful = false;

            if (convertManager != null)
            {
                if (convertManager.IsExistingFolder(folderPath))
                {
                    DirectoryInfo objFolder = new DirectoryInfo(folderPath);
                    FileInfo objFile;

                    FileInfo[] arrFile = objFolder.GetFiles("*.*");
                    for (int i = 0; i < arrFile.Length; i++)
                    {
                        objFile = (FileInfo)arrFile[i];
                        isSuccessful = ConvertEmbroideryDesign(objFile, embroiderydesignformats_FROM, embroiderydesignformats_TO);
                    }
                }
            }
            return isSuccessful;
        }

        /// <summary>
        /// Folder-route conversion of one file. An extension not in the FROM list counts as
        /// success, so skipped files do not turn the result false. When the design can be read, its
        /// embedded image is shown and convertManager's progress text is updated, but the
        /// conversion runs even if it cannot be read.
        /// </summary>
        public bool ConvertEmbroideryDesign(FileInfo objFile, ConvertManager.EmbroideryDesignFormat[] embroiderydesignformats_FROM, ConvertManager.EmbroideryDesignFormat[] embroiderydesignformats_TO)
        {
            bool isSuccessful = false;
            if (convertManager != null)
            {
                if (convertManager.IsExistingFile(objFile.FullName))
                {
                    // GetExtension keeps the dot, e.g. ".jef"; GetExtensionEmbroideryDesignFormat
                    // strips it and upper-cases the rest.
                    string extension = System.IO.Path.GetExtension(objFile.Name);
                    bool isSelectedExtension = IsSelectedExtension(embroiderydesignformats_FROM, extension);
                    EmbroideryDesignModel objEmbroideryDesignModel = null;
                    if (isSelectedExtension)
                    {
                        objEmbroideryDesignModel = GetEmbroideryDesign(objFile);
                        if (objEmbroideryDesignModel != null)
                        {
                            SetEmbroideryDesignPicture(objEmbroideryDesignModel.EmbroideryDesignEmbeddedImage);
                            convertManager.UpdateProgressBar("Converting the " + objEmbroideryDesignModel.EmbroideryDesignName + " embroidery design ... ");
                        }
                        isSuccessful = convertManager.ConvertEmbroideryDesigns(objFile, embroiderydesignformats_FROM, embroiderydesignformats_TO);
                    }
                    else
                    {
                        isSuccessful = true;
                    }
                }                
            }            
            return isSuccessful;
        }

        /// <summary>
        /// File-route conversion of one file. Unlike the FileInfo overload, an unselected extension
        /// returns false. The preview box is forced visible before the image is loaded, and the
        /// manager's report is copied into convertFileResults after each conversion.
        /// </summary>
        public bool ConvertEmbroideryDesign(string fileName, string filePath, ConvertManager.EmbroideryDesignFormat[] embroiderydesignformats_FROM, ConvertManager.EmbroideryDesignFormat[] embroiderydesignformats_TO)
        {
            bool isSuccessful = false;
            if (convertManager != null)
            {
                if (convertManager.IsExistingFile(filePath))
                {
                    string extension = System.IO.Path.GetExtension(fileName);
                    bool isSelectedExtension = IsSelectedExtension(embroiderydesignformats_FROM, extension);
                    EmbroideryDesignModel objEmbroideryDesignModel = null;
                    if (isSelectedExtension)
                    {
                        if (this.pictureBoxDesignImage.Visible == false)
                        {
                            this.pictureBoxDesignImage.Visible = true;
                        }

                        objEmbroideryDesignModel = GetEmbroideryDesign(filePath);
                        if (objEmbroideryDesignModel != null)
                        {
                            System.Drawing.Image embroideryDesignImage = convertManager.GetImageFromEmbeddedImage(objEmbroideryDesignModel.EmbroideryDesignEmbeddedImage);
                            // Assigned even when the decoded image is null, which leaves an empty
                            // but visible preview.
                            this.pictureBoxDesignImage.Image = embroideryDesignImage;
                            convertManager.UpdateProgressBar("Converting the " + objEmbroideryDesignModel.EmbroideryDesignName + " embroidery design ... ");
                        }
                        
                        isSuccessful = convertManager.ConvertEmbroideryDesign(filePath, embroiderydesignformats_FROM, embroiderydesignformats_TO);

                        this.convertFileResults = convertManager.convertFileResults;
                    }
                }
            }
            return isSuccessful;
        }

        /// <summary>
        /// True when any non-NONE entry of the FROM list equals the format parsed from the
        /// extension; for {JEF, NONE, PES} and ".pes" the PES entry matches. A null list returns
        /// false.
        /// </summary>
        public bool IsSelectedExtension(ConvertManager.EmbroideryDesignFormat[] embroiderydesignformats_FROM, string extension)
        {
            bool isSelectedExtension = false;
            if (embroiderydesignformats_FROM != null)
            {
                foreach (ConvertManager.EmbroideryDesignFormat selectedEmbroideryDesignFormat in embroiderydesignformats_FROM)
                {
                    if (selectedEmbroideryDesignFormat != ConvertManager.EmbroideryDesignFormat.NONE)
                    {
                        ConvertManager.EmbroideryDesignFormat currentEmbroideryDesignFormat = GetExtensionEmbroideryDesignFormat(extension);
                        if (selectedEmbroideryDesignFormat == currentEmbroideryDesignFormat)
                        {
                            isSelectedExtension = true;
                            break;
                        }
                    }
                }
            }
            return isSelectedExtension;
        }

        #region "EmbroideryDesign"

        /// <summary>
        /// Reads the design by the file's full path.
        /// </summary>
        public EmbroideryDesignModel GetEmbroideryDesign(System.IO.FileInfo objFile)
        {
            EmbroideryDesignModel objEmbroideryDesignModel = GetEmbroideryDesign(objFile.FullName);
            return objEmbroideryDesignModel;
        }

        /// <summary>
        /// Creates the EmbroideryDesignForm from currentModule on the first call and reuses it
        /// afterwards, so currentModule must be set before the first non-empty path arrives. A null
        /// or empty path returns null without reading anything.
        /// </summary>
        public EmbroideryDesignModel GetEmbroideryDesign(string filePath)
        {
            EmbroideryDesignModel objEmbroideryDesignModel = null;
            if (!string.IsNullOrEmpty(filePath))
            {
                if (this.embroideryDesignForm == null)
                {
                    if (this.currentModule != null)
                    {
                        this.embroideryDesignForm = new EmbroideryDesignForm(currentModule, currentModule.embroideryDesignConverter);
                    }
                }
                objEmbroideryDesignModel = this.embroideryDesignForm.GetEmbroideryDesignFromFile(filePath);
            }
            return objEmbroideryDesignModel;
        }
        #endregion

        /// <summary>
        /// Returns true only when the current Windows identity is in the built-in Administrators
        /// role; under UAC an unelevated process fails this test. Answering Yes asks the module to
        /// reopen with higher rights, and the method still returns false.
        /// </summary>
        public bool CheckAdministratorPrivileges()
        {
            bool isOK = false;
            if (!(new System.Security.Principal.WindowsPrincipal(System.Security.Principal.WindowsIdentity.GetCurrent()).IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator)))
            {
                string message = @"To use the Convert Wizard, the program needs administrator privileges.  Would you like to reopen the program with administrator privileges?";
                DialogResult result = DisplayMessage(message, MessageBoxButtons.YesNo);
                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    if (this.currentModule != null)
                    {
                        this.currentModule.ReopenWithAdministratorPrivileges();
                    }
                }
            }
            else
            {
                isOK = true;
            }
            return isOK;
        }

        /// <summary>
        /// An empty or null message shows nothing and returns Cancel; otherwise the box has no
        /// owner window and an empty caption.
        /// </summary>
        public DialogResult DisplayMessage(string message, MessageBoxButtons messageBoxButtons)
        {
            DialogResult dr = DialogResult.Cancel;
            if (!string.IsNullOrEmpty(message))
            {
                CommonFormFunctions objCommonFormFunctions = new CommonFormFunctions();
                dr = objCommonFormFunctions.MsgBox(null, message, "", messageBoxButtons);
                objCommonFormFunctions = null;
            }
            return dr;
        }

        #region "Methods/Functions/Controller"

        /// <summary>
        /// Edits the given array in place and returns it. Adding does nothing if the format is
        /// already present; otherwise it fills the first slot equal to the enum's default value,
        /// and nothing changes if no such slot exists. Removing resets only the first matching slot
        /// to that default. With {JEF, d, d}, adding PES gives {JEF, PES, d}, and removing JEF then
        /// gives {d, PES, d}. Nothing is edited when convertManager is null.
        /// </summary>
        public ConvertManager.EmbroideryDesignFormat[] SetEmbroideryDesignFormat(ConvertManager.EmbroideryDesignFormat[] embroideryDesignFormats, ConvertManager.EmbroideryDesignFormat currentEmbroideryDesignFormat, bool shouldAdd)
        {
            bool hasExisted = false;

            if (convertManager != null)
            {
                for (int i = 0; i < embroideryDesignFormats.Length; i++)
                {
                    if (embroideryDesignFormats[i] == currentEmbroideryDesignFormat)
                    {
                        if (shouldAdd)
                        {
                            hasExisted = true;
                            break;
                        }
                        else
                        {
                            embroideryDesignFormats[i] = new ConvertManager.EmbroideryDesignFormat();
                            break;
                        }
                    }
                }

                if (shouldAdd && !hasExisted)
                {
                    for (int i = 0; i < embroideryDesignFormats.Length; i++)
                    {
                        if (embroideryDesignFormats[i] == new ConvertManager.EmbroideryDesignFormat())
                        {
                            embroideryDesignFormats[i] = currentEmbroideryDesignFormat;
                            break;
                        }
                    }
                }
            }
            return embroideryDesignFormats;
        }

        #endregion

        #region "Methods/Functions/Model"

        /// <summary>
        /// An empty string leaves the preview untouched; otherwise the picture is decoded through
        /// convertManager and the box is hidden whenever no image results, including when there is
        /// no manager.
        /// </summary>
        public void SetEmbroideryDesignPicture(string embeddedImage)
        {
            if (!string.IsNullOrEmpty(embeddedImage))
            {
                System.Drawing.Image embroideryDesignImage = null;
                if (convertManager != null)
                {
                    embroideryDesignImage = convertManager.GetImageFromEmbeddedImage(embeddedImage);
                }
                this.pictureBoxDesignImage.Image = embroideryDesignImage;
                if (embroideryDesignImage == null)
                {
                    pictureBoxDesignImage.Visible = false;
                }
                else
                {
                    pictureBoxDesignImage.Visible = true;
                }
            }
        }
        #endregion

        #endregion

        #region "Methods/Functions/Initialize"

        #region "ConvertWizardForm"

        /// <summary>
        /// Returns the live FROM array only while the current step is SelectEmbroideryFormats_FROM
        /// and the TO array for every other type, so callers that edit the result change the field
        /// itself.
        /// </summary>
        public ConvertManager.EmbroideryDesignFormat[] GetEmbroideryDesignFormats()
        {
            ConvertManager.EmbroideryDesignFormat[] currentEmbroideryDesignFormat = null;
            if (currentFormType == ConvertWizardForm.ConvertWizardFormType.SelectEmbroideryFormats_FROM)
            {
                currentEmbroideryDesignFormat = this.embroideryDesignFormats_FROM;
            }
            else
            {
                currentEmbroideryDesignFormat = this.embroideryDesignFormats_TO;
            }
            return currentEmbroideryDesignFormat;
        }

        /// <summary>
        /// Falls back to the enum's default value when there is no convertManager.
        /// </summary>
        public ConvertManager.EmbroideryDesignFormat GetSelectedFileEmbroideryDesignFormat(string filePath)
        {
            ConvertManager.EmbroideryDesignFormat currentEmbroideryDesignFormat = new ConvertManager.EmbroideryDesignFormat();
            if (convertManager != null)
            {
                currentEmbroideryDesignFormat = convertManager.GetSelectedFileEmbroideryDesignFormat(filePath);
            }
            return currentEmbroideryDesignFormat;
        }

        /// <summary>
        /// Removes every dot and upper-cases the rest before parsing, so ".jef" parses as JEF.
        /// Enum.Parse also accepts numeric strings and comma-joined names. An unknown name, an
        /// empty string or a null extension throws, and the catch returns the default value without
        /// logging the exception.
        /// </summary>
        public ConvertManager.EmbroideryDesignFormat GetExtensionEmbroideryDesignFormat(string extension)
        {
            ConvertManager.EmbroideryDesignFormat currentEmbroideryDesignFormat = new ConvertManager.EmbroideryDesignFormat();
            try
            {
                currentEmbroideryDesignFormat = (ConvertManager.EmbroideryDesignFormat)Enum.Parse(typeof(ConvertManager.EmbroideryDesignFormat), extension.Replace(".", "").ToUpper());
            }
            catch (Exception ex)
            {
                currentEmbroideryDesignFormat = new ConvertManager.EmbroideryDesignFormat();
                string message = ex.Message;
                string stackTrace = ex.StackTrace;
            }
            return currentEmbroideryDesignFormat;
        }

        /// <summary>
        /// Returns six slots set to the default value, then fills slot i from the extension of file
        /// i, leaving empty names at default; {"a.jef", "", "b.pes"} gives {JEF, d, PES, d, d, d}.
        /// The list must not be null, because its Length is read before the loop.
        /// </summary>
        public ConvertManager.EmbroideryDesignFormat[] SetEmbroideryDesignFormats(string[] filenameslist)
        {
            ConvertManager.EmbroideryDesignFormat[] embroideryDesignFormats = new ConvertManager.EmbroideryDesignFormat[6];
            embroideryDesignFormats[0] = new ConvertManager.EmbroideryDesignFormat();
            embroideryDesignFormats[1] = new ConvertManager.EmbroideryDesignFormat();
            embroideryDesignFormats[2] = new ConvertManager.EmbroideryDesignFormat();
            embroideryDesignFormats[3] = new ConvertManager.EmbroideryDesignFormat();
            embroideryDesignFormats[4] = new ConvertManager.EmbroideryDesignFormat();
            embroideryDesignFormats[5] = new ConvertManager.EmbroideryDesignFormat();
            for (int i = 0; i < filenameslist.Length; i++)
            {
                if (!string.IsNullOrEmpty(filenameslist[i]))
                {
                    string extension = System.IO.Path.GetExtension(filenameslist[i]);
                    ConvertManager.EmbroideryDesignFormat currentEmbroideryDesignFormat = GetExtensionEmbroideryDesignFormat(extension);
                    embroideryDesignFormats[i] = currentEmbroideryDesignFormat;
                }
            }
            return embroideryDesignFormats;
        }

        #endregion

        #endregion

        #endregion
    }
}
