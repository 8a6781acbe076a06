#region Using Directives

using System;
using System.Data;
using System.Text;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.Views.ActivationWizard;
using QuanoLix.easySuite.Controllers.AboutController;
using Licenses = QuanoLix.easySuite.UpdateDAO.Licenses;

#endregion

namespace QuanoLix.easySuite.Views.AboutView
{
    /// <summary>
    /// Shows the program, version, license and key information.
    /// </summary>
    public class AboutForm : System.Windows.Forms.Form
    {
        #region Properties And Variables

        /// <summary>
        /// Passed as the first argument to every LogError call so logged errors identify this form.
        /// </summary>
        private const string MODULENAME = "AboutForm.cs";
        /// <summary>
        /// Shared by every catch block; all of them except the one in About_Resize rethrow after
        /// logging.
        /// </summary>
        private Controllers.Logger.ErrorLogger errorLogger = new Controllers.Logger.ErrorLogger();

        /// <summary>
        /// Indicates which module is currently using this form.
        /// </summary>
        private easyModule currentModule;

        /// <summary>
        /// The module's ID (as used in the database).
        /// </summary>
        private int currentModuleID = 0;

        /// <summary>
        /// The parent form, used to center this screen.
        /// </summary>
        public Form mdiParent;

        /// <summary>
        /// Acts as the project controller for this AboutForm
        /// </summary>
        public AboutFormController aboutFormController;

        /// <summary>
        /// Optionally set. If the calling module already has a 
        /// copy of the current Licenses, Users and Modules tables, 
        /// it should pass them into these variables.  This saves 
        /// going out to the database again.  If the Licenses table 
        /// is not passed in, it is read from the database.
        /// </summary>
        public DataTable licensesDataTable;
        /// <summary>
        /// Neither this nor modulesDataTable is read by this form itself; both are handed to the
        /// controller at load and to the activation wizard on Change.
        /// </summary>
        public DataTable usersDataTable;
        public DataTable modulesDataTable;

        /// <summary>
        /// Pixel gaps used throughout About_Resize; changing them has effect only at the next
        /// layout pass.
        /// </summary>
        public int heightMargin = 8;
        public int widthMargin = 8;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// The positions set for these controls in InitializeComponent are replaced by About_Resize
        /// at load and on every resize.
        /// </summary>
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Panel panelLine1;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Panel panelLeftSide;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label labelProductName;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel13;
        private System.Windows.Forms.Label labelCopyright;
        private System.Windows.Forms.Label labelLicensedToTitle;
        private System.Windows.Forms.Label labelKeysTitle;
        private System.Windows.Forms.Label labelLicensedTo;
        private System.Windows.Forms.Label labelBuild;
        private System.Windows.Forms.Button buttonChangeLicenseInfo;
        private System.Windows.Forms.Button buttonCopyKeyInfo;
        private System.Windows.Forms.ListBox listBoxKeyInfo;
        private System.Windows.Forms.Label labelWarning;
        private System.Windows.Forms.Panel panelLine2;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Panel panel14;
        private System.Windows.Forms.Panel panel15;
        private System.Windows.Forms.Panel panel16;
        private System.Windows.Forms.Panel panelLine3;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel17;
        private System.Windows.Forms.Panel panel18;
        private System.Windows.Forms.Panel panel19;
        private System.Windows.Forms.Panel panel20;
        private System.Windows.Forms.Button buttonOK;
        
        #endregion
        
        #region Constructors and Init

        /// <summary>
        /// Leaves currentModule null and currentModuleID at 0, so setModuleInfo looks up module 0,
        /// the trial-mode branch in setUserInfo never runs, and setLocation places the form at (50,
        /// 50).
        /// </summary>
        public AboutForm()
        {
            InitializeComponent();
            aboutFormController = new AboutFormController();
        }

        /// <summary>
        /// A null module is accepted; currentModuleID then stays 0 and the controller still
        /// receives the null module.
        /// </summary>
        public AboutForm(easyModule currentmodule, System.Windows.Forms.Form mdiparent)
        {
            InitializeComponent();
            currentModule = currentmodule;

            if(currentModule != null)
            {
                // Copied once here, so later changes to the module's ID are not seen by this form.
                currentModuleID = currentModule.currentModuleID;
            }

            mdiParent = mdiparent;
            // The table fields are still null at this point; they reach the controller only in
            // About_Load, so callers must set them before the form is shown.
            aboutFormController = new AboutFormController(currentmodule, mdiparent);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The true branch runs for an explicit Dispose call; managed components are released
            // only then, and the base form is disposed either way.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
		
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.panelLeftSide = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.labelProductName = new System.Windows.Forms.Label();
            this.labelBuild = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.labelCopyright = new System.Windows.Forms.Label();
            this.panelLine1 = new System.Windows.Forms.Panel();
            this.labelLicensedToTitle = new System.Windows.Forms.Label();
            this.labelLicensedTo = new System.Windows.Forms.Label();
            this.buttonChangeLicenseInfo = new System.Windows.Forms.Button();
            this.panelLine2 = new System.Windows.Forms.Panel();
            this.labelKeysTitle = new System.Windows.Forms.Label();
            this.listBoxKeyInfo = new System.Windows.Forms.ListBox();
            this.buttonCopyKeyInfo = new System.Windows.Forms.Button();
            this.panelLine3 = new System.Windows.Forms.Panel();
            this.labelWarning = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // panelLeftSide
            // 
            this.panelLeftSide.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(121)))), ((int)(((byte)(96)))), ((int)(((byte)(118)))));
            this.panelLeftSide.Location = new System.Drawing.Point(0, 56);
            this.panelLeftSide.Name = "panelLeftSide";
            this.panelLeftSide.Size = new System.Drawing.Size(90, 264);
            this.panelLeftSide.TabIndex = 1;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(0, 0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(90, 60);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 2;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.DoubleClick += new System.EventHandler(this.pictureBox2_DoubleClick);
            // 
            // labelProductName
            // 
            this.labelProductName.AutoSize = true;
            this.labelProductName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelProductName.Location = new System.Drawing.Point(96, 8);
            this.labelProductName.Name = "labelProductName";
            this.labelProductName.Size = new System.Drawing.Size(141, 15);
            this.labelProductName.TabIndex = 3;
            this.labelProductName.Text = "Easy Organizer Suite";
            // 
            // labelBuild
            // 
            this.labelBuild.AutoSize = true;
            this.labelBuild.BackColor = System.Drawing.Color.Transparent;
            this.labelBuild.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBuild.ForeColor = System.Drawing.Color.Black;
            this.labelBuild.Location = new System.Drawing.Point(392, 8);
            this.labelBuild.Name = "labelBuild";
            this.labelBuild.Size = new System.Drawing.Size(68, 15);
            this.labelBuild.TabIndex = 4;
            this.labelBuild.Text = "Build 100";
            this.labelBuild.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.BackColor = System.Drawing.Color.Transparent;
            this.labelVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelVersion.ForeColor = System.Drawing.Color.Black;
            this.labelVersion.Location = new System.Drawing.Point(312, 8);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(79, 15);
            this.labelVersion.TabIndex = 5;
            this.labelVersion.Text = "Version 2.0";
            this.labelVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCopyright
            // 
            this.labelCopyright.AutoSize = true;
            this.labelCopyright.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCopyright.Location = new System.Drawing.Point(96, 38);
            this.labelCopyright.Name = "labelCopyright";
            this.labelCopyright.Size = new System.Drawing.Size(38, 9);
            this.labelCopyright.TabIndex = 6;
            this.labelCopyright.Text = "Copyright";
            // 
            // panelLine1
            // 
            this.panelLine1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.panelLine1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLine1.Enabled = false;
            this.panelLine1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.panelLine1.Location = new System.Drawing.Point(96, 56);
            this.panelLine1.Name = "panelLine1";
            this.panelLine1.Size = new System.Drawing.Size(394, 4);
            this.panelLine1.TabIndex = 7;
            // 
            // labelLicensedToTitle
            // 
            this.labelLicensedToTitle.AutoSize = true;
            this.labelLicensedToTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLicensedToTitle.ForeColor = System.Drawing.Color.Black;
            this.labelLicensedToTitle.Location = new System.Drawing.Point(96, 64);
            this.labelLicensedToTitle.Name = "labelLicensedToTitle";
            this.labelLicensedToTitle.Size = new System.Drawing.Size(179, 15);
            this.labelLicensedToTitle.TabIndex = 8;
            this.labelLicensedToTitle.Text = "This product is licensed to:";
            // 
            // labelLicensedTo
            // 
            this.labelLicensedTo.AutoSize = true;
            this.labelLicensedTo.BackColor = System.Drawing.SystemColors.Control;
            this.labelLicensedTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLicensedTo.ForeColor = System.Drawing.Color.Black;
            this.labelLicensedTo.Location = new System.Drawing.Point(99, 84);
            this.labelLicensedTo.Name = "labelLicensedTo";
            this.labelLicensedTo.Size = new System.Drawing.Size(173, 13);
            this.labelLicensedTo.TabIndex = 9;
            this.labelLicensedTo.Text = "The user\'s name and email address";
            // 
            // buttonChangeLicenseInfo
            // 
            this.buttonChangeLicenseInfo.AutoSize = true;
            this.buttonChangeLicenseInfo.Location = new System.Drawing.Point(418, 107);
            this.buttonChangeLicenseInfo.Name = "buttonChangeLicenseInfo";
            this.buttonChangeLicenseInfo.Size = new System.Drawing.Size(74, 24);
            this.buttonChangeLicenseInfo.TabIndex = 10;
            this.buttonChangeLicenseInfo.Text = "C&hange";
            this.buttonChangeLicenseInfo.Click += new System.EventHandler(this.buttonChangeLicenseInfo_Click);
            // 
            // panelLine2
            // 
            this.panelLine2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.panelLine2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLine2.Enabled = false;
            this.panelLine2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.panelLine2.Location = new System.Drawing.Point(100, 143);
            this.panelLine2.Name = "panelLine2";
            this.panelLine2.Size = new System.Drawing.Size(394, 4);
            this.panelLine2.TabIndex = 11;
            // 
            // labelKeysTitle
            // 
            this.labelKeysTitle.AutoSize = true;
            this.labelKeysTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelKeysTitle.ForeColor = System.Drawing.Color.Black;
            this.labelKeysTitle.Location = new System.Drawing.Point(96, 160);
            this.labelKeysTitle.Name = "labelKeysTitle";
            this.labelKeysTitle.Size = new System.Drawing.Size(74, 15);
            this.labelKeysTitle.TabIndex = 12;
            this.labelKeysTitle.Text = "Your Keys:";
            // 
            // listBoxKeyInfo
            // 
            this.listBoxKeyInfo.Location = new System.Drawing.Point(96, 176);
            this.listBoxKeyInfo.Name = "listBoxKeyInfo";
            this.listBoxKeyInfo.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxKeyInfo.Size = new System.Drawing.Size(313, 56);
            this.listBoxKeyInfo.TabIndex = 13;
            // 
            // buttonCopyKeyInfo
            // 
            this.buttonCopyKeyInfo.AutoSize = true;
            this.buttonCopyKeyInfo.Location = new System.Drawing.Point(418, 205);
            this.buttonCopyKeyInfo.Name = "buttonCopyKeyInfo";
            this.buttonCopyKeyInfo.Size = new System.Drawing.Size(74, 23);
            this.buttonCopyKeyInfo.TabIndex = 14;
            this.buttonCopyKeyInfo.Text = "&Copy";
            this.buttonCopyKeyInfo.Click += new System.EventHandler(this.buttonCopyKeyInfo_Click);
            // 
            // panelLine3
            // 
            this.panelLine3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.panelLine3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLine3.Enabled = false;
            this.panelLine3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.panelLine3.Location = new System.Drawing.Point(100, 236);
            this.panelLine3.Name = "panelLine3";
            this.panelLine3.Size = new System.Drawing.Size(394, 4);
            this.panelLine3.TabIndex = 15;
            // 
            // labelWarning
            // 
            this.labelWarning.AutoSize = true;
            this.labelWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelWarning.ForeColor = System.Drawing.Color.Black;
            this.labelWarning.Location = new System.Drawing.Point(96, 256);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(968, 9);
            this.labelWarning.TabIndex = 16;
            this.labelWarning.Text = resources.GetString("labelWarning.Text");
            // 
            // buttonOK
            // 
            this.buttonOK.AutoSize = true;
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonOK.Location = new System.Drawing.Point(418, 242);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(74, 23);
            this.buttonOK.TabIndex = 17;
            this.buttonOK.Text = "&OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // AboutForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(800, 400);
            this.Controls.Add(this.panelLeftSide);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.labelProductName);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelBuild);
            this.Controls.Add(this.labelCopyright);
            this.Controls.Add(this.panelLine1);
            this.Controls.Add(this.labelLicensedToTitle);
            this.Controls.Add(this.labelLicensedTo);
            this.Controls.Add(this.buttonChangeLicenseInfo);
            this.Controls.Add(this.panelLine2);
            this.Controls.Add(this.labelKeysTitle);
            this.Controls.Add(this.listBoxKeyInfo);
            this.Controls.Add(this.buttonCopyKeyInfo);
            this.Controls.Add(this.panelLine3);
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowInTaskbar = false;
            this.Text = "About";
            this.Load += new System.EventHandler(this.About_Load);
            this.Resize += new System.EventHandler(this.About_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #endregion

        #region Helper Functions

        /// <summary>
        /// Runs once when the form loads, before it is first shown, and fills every section. Each
        /// set method either returns true or logs and rethrows, so the bSuccess checks pass
        /// whenever they are reached.
        /// </summary>
        private void About_Load(object sender, System.EventArgs e)
        {
            try
            {
                bool bSuccess = false;

                // Must run before any controller lookup; a table the caller did not set is passed
                // through as null.
                if(aboutFormController != null)
                {
                    aboutFormController.licensesDataTable = licensesDataTable;
                    aboutFormController.usersDataTable = usersDataTable;
                    aboutFormController.modulesDataTable = modulesDataTable;
                }

                // Runs before population and before the first layout, so centring uses the
                // designer client size of 800 by 400.
                setLocation();

                // Get the appropriate information and populate the screen.
                bSuccess = setProgramName();

                if(bSuccess)
                {
                    bSuccess = setModuleInfo();
                }

                if(bSuccess)
                {
                    bSuccess = setCopyrightInfo();
                }

                if(bSuccess)
                {
                    bSuccess = setUserInfo();
                }

                if(bSuccess)
                {
                    string fullProgramName = "";

                    if(aboutFormController != null)
                    {
                        // Stays empty without a controller, in which case service-agreement lines
                        // start with a space.
                        fullProgramName = aboutFormController.GetFriendlyFullProgramName();
                    }

                    bSuccess = setLicenseInfo(fullProgramName);
                }

                // Called directly so the layout uses the label sizes produced by the new texts;
                // for example, a licensee label grown to three lines pushes everything below it
                // down.
                About_Resize(sender, e);
            }
            catch(Exception ex)
            {
                errorLogger.LogError(MODULENAME, "About_Load()", ex.Message, ex.StackTrace, ex);
                // Rethrows, so a failure anywhere in population leaves the Load handler with the
                // exception after it is logged.
                throw;
            }
        }

        /// <summary>
        /// No need to lookup database information.  It's in the DLL.
        /// </summary>
        private bool setProgramName()
        {
            // With a name such as X, the title bar reads "About X" and the product label reads
            // "X"; without a controller both get an empty name.
            bool bSuccess = false;

            try
            {
                string programName = "";

                if(aboutFormController != null)
                {
                    programName = aboutFormController.GetFriendlyFullProgramName();
                }

                this.Text = "About " + programName;
                this.labelProductName.Text = programName;

                bSuccess = true;
            }
            catch(Exception ex)
            {
                errorLogger.LogError(MODULENAME, "setProgramName()", ex.Message, ex.StackTrace, ex);
                throw;
            }

            return bSuccess;
        }

        /// <summary>
        /// Retrieves the necessary information out of the Modules table 
        /// and populates the contents of the About screen.
        /// </summary>
        private bool setModuleInfo()
        {
            // When no row comes back for currentModuleID, the labels read "Version " and "Build "
            // with nothing after them.
            bool bSuccess = false;

            try
            {
                Modules modules = new Modules();
                DataRow thisDataRow = null;
                String moduleVersion = "";
                String moduleBuild = "";

                if(aboutFormController != null)
                {
                    thisDataRow = aboutFormController.GetModuleDataRow(currentModuleID);

                    if(thisDataRow != null)
                    {
                        // Column names come from fields of a new Modules instance, and the row's
                        // values are turned into text with ToString.
                        moduleVersion = thisDataRow[modules.FIELD_MODULEVERSION].ToString();
                        moduleBuild = thisDataRow[modules.FIELD_MODULEBUILD].ToString();
                    }
                }

                labelVersion.Text = "Version " + moduleVersion;
                labelBuild.Text = "Build " + moduleBuild;

                bSuccess = true;
            }
            catch(Exception ex)
            {
                errorLogger.LogError(MODULENAME, "setModuleInfo()", ex.Message, ex.StackTrace, ex);
                throw;
            }

            return bSuccess;
        }

        /// <summary>
        /// No need to go grab anything from the database because this 
        /// information is all in the program itself.
        /// </summary>
        private bool setCopyrightInfo()
        {
            bool bSuccess = false;

            try
            {
                string copyrightMessage = "";

                // The year comes from the system clock each time the form loads.
                copyrightMessage = "Copyright © " + System.DateTime.Now.Year.ToString() + " Brightfield Apps Ltd. | All rights reserved";
                labelCopyright.Text = copyrightMessage;

                string warning = "";

                if(aboutFormController != null)
                {
                    // Replaces the designer's resource text for the warning; without a controller
                    // the label becomes empty.
                    warning = aboutFormController.GetWarning();
                }
                labelWarning.Text = warning;

                bSuccess = true;
            }
            catch(Exception ex)
            {
                errorLogger.LogError(MODULENAME, "setCopyrightInfo()", ex.Message, ex.StackTrace, ex);
                throw;
            }

            return bSuccess;
        }

        /// <summary>
        /// Figures out who the current application has been licensed to.
        /// </summary>
        private bool setUserInfo()
        {
            // Called at load and again after the activation wizard returns OK, so it must be safe
            // to run more than once on the same controls.
            bool bSuccess = false;

            try
            {
                Users users = new Users();
                DataRow thisDataRow = null;
                String userName = "";
                String userEmail = "";

                if(aboutFormController != null)
                {
                    thisDataRow = aboutFormController.GetUserDataRow();

                    if(thisDataRow != null)
                    {
                        userName = thisDataRow[users.FIELD_USERNAME].ToString();
                        userEmail = thisDataRow[users.FIELD_USEREMAIL].ToString();
                        // Only written when a user row exists; otherwise the label keeps whatever
                        // text it already had.
                        labelLicensedTo.Text = userName + Environment.NewLine + userEmail;
                    }
                }

                // A disabled label is drawn in the greyed system style but still shows its text.
                labelLicensedTo.Enabled = false;

                // In trial mode the key list and both the Change and Copy buttons are disabled,
                // and the label keeps the text set above.
                if(currentModule != null && currentModule.currentMode == easyModule.Mode.Trial)
                {
                    listBoxKeyInfo.Enabled = false;
                    buttonChangeLicenseInfo.Enabled = false;
                    buttonCopyKeyInfo.Enabled = false;
                }
                else
                {
                    // Outside trial mode, including when currentModule is null, the text is
                    // rebuilt with a trailing line break, which adds a line of height to the
                    // AutoSize label. If no user row was found, the text becomes only the two line
                    // breaks. About_Resize places the Change button and the second divider from
                    // this height.
                    labelLicensedTo.Text = userName + Environment.NewLine + userEmail + Environment.NewLine;
                }

                bSuccess = true;
            }
            catch(Exception ex)
            {
                errorLogger.LogError(MODULENAME, "setUserInfo()", ex.Message, ex.StackTrace, ex);
                throw;
            }

            return bSuccess;
        }

        /// <summary>
        /// Adds up to four list lines for each license row: an edition key and date, with Pro
        /// taking precedence over Standard, and a service-agreement key and date. Items are
        /// appended without clearing the list first.
        /// </summary>
        private bool setLicenseInfo(string programName)
        {
            bool bSuccess = false;

            try
            { 
                Licenses licenses = new Licenses();

                DataRow currentRow;
                string tempModuleName;
                string activationKey;
                string activationDate;
                string productActivationKey;
                string productActivationDate;
                string serviceAgreementActivationKey;
                int currentServiceAgreementType = 0;
                string currentServiceAgreement;
                string serviceAgreementActivationDate;
                string currentServiceAgreementName;

                // If for some reason this table was not passed in from the calling
                // module, go get the table from the database.
                if(licensesDataTable == null)
                {
                    // The loaded table is kept in the field, so the activation wizard later
                    // receives it as well.
                    licensesDataTable = aboutFormController.GetLicenseDataTable();
                }

                if(licensesDataTable != null)
                {
                    foreach(DataRow row in licensesDataTable.Rows)
                    {
                        currentRow = row;
                        tempModuleName = "";

                        if(aboutFormController != null)
                        {
                            // The module name is resolved from the row by the controller and is
                            // empty without one.
                            tempModuleName = aboutFormController.GetModuleName(currentRow);
                        }

                        activationKey = currentRow[licenses.FIELD_LICENSEEDITIONACTIVATIONKEY].ToString();
                        activationDate = currentRow[licenses.FIELD_LICENSEEDITIONACTIVATIONDATE].ToString();

                        // When the Pro key is present, the Standard columns are never read; a row
                        // holding both keys lists only the two Pro lines.
                        if(activationKey != "")
                        {
                            listBoxKeyInfo.Items.Add(tempModuleName + " Pro Edition Activation Key:  " + activationKey);
                            listBoxKeyInfo.Items.Add(tempModuleName + " Pro Edition Activation Date:  " + activationDate);
                        }
                        else
                        {
                            productActivationKey = currentRow[licenses.FIELD_LICENSEPRODUCTACTIVATIONKEY].ToString();
                            productActivationDate = currentRow[licenses.FIELD_LICENSEPRODUCTACTIVATIONDATE].ToString();
                            
                            if(productActivationKey != "")
                            {
                                listBoxKeyInfo.Items.Add(tempModuleName + " Standard Edition Activation Key:  " + productActivationKey);
                                listBoxKeyInfo.Items.Add(tempModuleName + " Standard Edition Activation Date:  " + productActivationDate);
                            }
                        }

                        serviceAgreementActivationKey = currentRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString();

                        // Service-agreement lines need both a key and a non-empty package value; a
                        // key with an empty package adds nothing.
                        if(serviceAgreementActivationKey != "")
                        {
                            // Reset for each row, so a package value the controller does not treat
                            // as a number falls back to type 0 for the name lookup.
                            currentServiceAgreementType = 0;
                            currentServiceAgreement = currentRow[licenses.FIELD_LICENSESERVICEAGREEMENTPACKAGE].ToString();

                            if(currentServiceAgreement != "")
                            {
                                if(aboutFormController != null)
                                {
                                    if(aboutFormController.IsNumber(currentServiceAgreement))
                                    {
                                        currentServiceAgreementType = System.Convert.ToInt32(currentServiceAgreement);
                                    }
                                }

                                currentServiceAgreementName = "";

                                if(aboutFormController != null)
                                {
                                    currentServiceAgreementName = aboutFormController.GetServiceAgreementName(currentServiceAgreementType);
                                }

                                serviceAgreementActivationDate = currentRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE].ToString();

                                // These lines are labelled with the program name passed in, not
                                // the module name used for edition keys.
                                listBoxKeyInfo.Items.Add(programName + " " + currentServiceAgreementName + " Service Agreement Key:  " + serviceAgreementActivationKey);
                                listBoxKeyInfo.Items.Add(programName + " " + currentServiceAgreementName + " Service Agreement Activation Date:  " + serviceAgreementActivationDate);
                            }
                        }
                    }
                }

                licenses = null;

                bSuccess = true;
            }
            catch(Exception ex)
            {
                errorLogger.LogError(MODULENAME, "setLicenseInfo()", ex.Message, ex.StackTrace, ex);
                throw;
            }

            return bSuccess;
        }

        /// <summary>
        /// Stacks the sections top to bottom, each control's Top being the previous control's
        /// bottom plus heightMargin, and right-aligns buttons and version text against the client
        /// width. With margins of 8 and the 90-pixel side panel, the content column starts at 8 +
        /// 90 + 8 = 106. With an 800-pixel client width and a 68-pixel build label, the build label
        /// sits at 800 - 8 - 68 = 724, and a 79-pixel version label at 724 - 8 - 79 = 637.
        /// </summary>
        public virtual void About_Resize(object sender, System.EventArgs e)
        {
            try
            {
                panelLeftSide.Top = heightMargin;
                panelLeftSide.Left = widthMargin;
                // Because Top equals heightMargin, this leaves a margin at both ends; a 400-pixel
                // client height gives 384.
                panelLeftSide.Height = this.ClientSize.Height - heightMargin - panelLeftSide.Top;

                pictureBox2.Top = heightMargin;
                pictureBox2.Left = widthMargin;
                // The picture shares the panel's top-left corner, so it is brought forward to stay
                // drawn over the panel.
                pictureBox2.BringToFront();

                labelProductName.Left = panelLeftSide.Left + panelLeftSide.Width + widthMargin;
                labelProductName.Top = heightMargin;

                labelBuild.Left = this.ClientSize.Width - widthMargin - labelBuild.Width;
                labelBuild.Top = heightMargin;

                labelVersion.Left = labelBuild.Left - widthMargin - labelVersion.Width;
                labelVersion.Top = heightMargin;

                labelCopyright.Left = labelProductName.Left;
                labelCopyright.Top = labelProductName.Top + labelProductName.Height + heightMargin;
                labelCopyright.Width = ClientSize.Width - widthMargin - labelCopyright.Left;

                panelLine1.Left = labelProductName.Left;
                panelLine1.Top = labelCopyright.Top + labelCopyright.Height + heightMargin;
                panelLine1.Width = ClientSize.Width - widthMargin - panelLine1.Left;

                labelLicensedToTitle.Left = labelProductName.Left;
                labelLicensedToTitle.Top = panelLine1.Top + panelLine1.Height + heightMargin;
                labelLicensedToTitle.Width = ClientSize.Width - widthMargin - labelLicensedToTitle.Left;

                // The button must be placed before the licensee label's width is derived from its
                // Left.
                buttonChangeLicenseInfo.Left = ClientSize.Width - widthMargin - buttonChangeLicenseInfo.Width;

                labelLicensedTo.Left = labelProductName.Left;
                labelLicensedTo.Top = labelLicensedToTitle.Top + labelLicensedToTitle.Height + heightMargin;
                int myX = buttonChangeLicenseInfo.Left - widthMargin - labelLicensedTo.Left;
                // A maximum width with zero height makes the AutoSize label wrap at myX and grow
                // downward without limit. With an 800-pixel client and a 74-pixel button, the
                // button sits at 718 and myX is 718 - 8 - 106 = 604.
                this.labelLicensedTo.MaximumSize = new Size(myX, 0);
                labelLicensedTo.Width = myX;

                // Aligns the button's bottom edge with the bottom of the licensee text.
                buttonChangeLicenseInfo.Top = labelLicensedTo.Top + labelLicensedTo.Height - buttonChangeLicenseInfo.Height;

                panelLine2.Left = labelProductName.Left;
                panelLine2.Top = labelLicensedTo.Top + labelLicensedTo.Height + heightMargin;
                panelLine2.Width = ClientSize.Width - widthMargin - panelLine2.Left;

                labelKeysTitle.Left = labelProductName.Left;
                labelKeysTitle.Top = panelLine2.Top + panelLine2.Height + heightMargin;
                labelKeysTitle.Width = ClientSize.Width - widthMargin - labelKeysTitle.Left;

                // Placed before the list so the list's width can end one margin left of it.
                buttonCopyKeyInfo.Left = ClientSize.Width - widthMargin - buttonCopyKeyInfo.Width;

                listBoxKeyInfo.Left = labelProductName.Left;
                listBoxKeyInfo.Top = labelKeysTitle.Top + labelKeysTitle.Height + heightMargin;
                listBoxKeyInfo.Width = buttonCopyKeyInfo.Left - widthMargin - listBoxKeyInfo.Left;

                buttonCopyKeyInfo.Top = listBoxKeyInfo.Top + listBoxKeyInfo.Height - buttonChangeLicenseInfo.Height;

                panelLine3.Left = labelProductName.Left;
                panelLine3.Top = listBoxKeyInfo.Top + listBoxKeyInfo.Height + heightMargin;
                panelLine3.Width = ClientSize.Width - widthMargin - panelLine3.Left;

                buttonOK.Left = ClientSize.Width - widthMargin - buttonOK.Width;
                // Pinned to the bottom-right corner of the client area, independent of the
                // sections above it.
                buttonOK.Top = ClientSize.Height - heightMargin - buttonOK.Height;

                labelWarning.Left = labelProductName.Left;
                labelWarning.Top = panelLine3.Top + panelLine3.Height + heightMargin;

                // The warning wraps to the space left of the OK button, derived the same way as
                // the licensee label's width.
                myX = buttonOK.Left - widthMargin - labelWarning.Left;
                this.labelWarning.MaximumSize = new Size(myX, 0);
                labelWarning.Width = myX;

            }
            catch(Exception ex)
            {
                // Logs without rethrowing, so a failed layout pass leaves controls where they were
                // and the form stays usable.
                errorLogger.LogError(MODULENAME, "About_Resize()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Hides this form while the wizard is shown modally and shows it again whatever the wizard
        /// returns.
        /// </summary>
        private void buttonChangeLicenseInfo_Click(object sender, System.EventArgs e)
        {
            this.Visible = false;

            // The using block disposes the wizard once its dialog has closed.
            using(ActivationWizardForm activationWizardForm = new ActivationWizardForm(currentModuleID, IActivationWizard.ActivationWizardFormType.AboutToActivateProOrServiceAgreement))
            {
                if(currentModule != null)
                {
                    // The module's mode is converted to the wizard's mode enum by its underlying
                    // value.
                    activationWizardForm.currentMode = (IActivationWizard.Mode)currentModule.currentMode;
                }

                // Always use the ChangeLicenseInfo view if you're accessing 
                // this from the About screen.
                activationWizardForm.currentWorkingMode = IActivationWizard.WorkingMode.ChangeLicenseInfo;
                // Passes this form's table fields, including a license table that setLocation's
                // later step setLicenseInfo may have loaded itself.
                activationWizardForm.licensesDataTable = licensesDataTable;
                activationWizardForm.usersDataTable = usersDataTable;
                activationWizardForm.modulesDataTable = modulesDataTable;
                DialogResult dialogResult = activationWizardForm.ShowDialog(this);

                if(dialogResult == DialogResult.OK)
                {
                    // Only the licensee text is refreshed. The key list keeps its items, and no
                    // layout pass runs here, so positions stay as the last resize left them.
                    setUserInfo();
                    this.Refresh();
                }
            }

            this.Visible = true;
        }

        /// <summary>
        /// Copies the selected key lines, or every line when none is selected. Each line ends with
        /// a line break, so two selected lines A and B become A, newline, B, newline.
        /// </summary>
        private void buttonCopyKeyInfo_Click(object sender, System.EventArgs e)
        {
            string formattedOutput = "";
            int i;

            // The list allows extended multi-selection, so any subset of lines can be chosen.
            if(listBoxKeyInfo.SelectedItems.Count > 0)
            {
                for(i = 0; i < listBoxKeyInfo.SelectedItems.Count; i++)
                {
                    formattedOutput = formattedOutput + listBoxKeyInfo.SelectedItems[i].ToString() + System.Environment.NewLine;
                }

                System.Windows.Forms.Clipboard.SetDataObject(formattedOutput);
            }
            else
            {
                // With nothing selected, the whole list is copied; an empty list yields an empty
                // string, and the confirmation still follows.
                for(i = 0; i < listBoxKeyInfo.Items.Count; i++)
                {
                    formattedOutput = formattedOutput + listBoxKeyInfo.Items[i].ToString() + System.Environment.NewLine;
                }

                System.Windows.Forms.Clipboard.SetDataObject(formattedOutput);
            }

            string message = "The Activation Key information has been copied into the Clipboard.";

            // The confirmation is shown through the controller after either branch and is skipped
            // without one.
            if(aboutFormController != null)
            {
                aboutFormController.DisplayMessage(message);
            }
        }

        /// <summary>
        /// The OK button is both the accept and the cancel button, so Enter and Escape also close
        /// the form, with a dialog result of Cancel.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Double-clicking the logo asks for confirmation and, on OK, throws a
        /// NullReferenceException out of the event handler, as its message text states.
        /// </summary>
        private void pictureBox2_DoubleClick(object sender, System.EventArgs e)
        {
            string message = "This will throw a NullReferenceException.  " +
                "This is used for testing purposes only.  If you press the OK button, " +
                "the program will abruptly end and you will lose any and all unsaved data.  " +
                "Proceed at your own risk.";
            string caption = "TEST NullReferenceException";

            DialogResult dialogResult = MessageBox.Show(this, message, caption, MessageBoxButtons.OKCancel);
            if(dialogResult == DialogResult.OK)
            {
                throw new NullReferenceException();
            }
        }
        
        /// <summary>
        /// Centres the form within the parent's client area, so a 1024 by 768 parent and an 800 by
        /// 400 form give (112, 184); a parent smaller than the form gives negative coordinates.
        /// </summary>
        private void setLocation()
        {
            // Set the location of this screen
            if(this.mdiParent == null)
            {
                // Without a parent, the form is placed at a fixed point of (50, 50).
                this.Location = new Point(50, 50);
            }
            else
            {
                int centeredX = (mdiParent.ClientSize.Width - this.ClientSize.Width) / 2;
                int centeredY = (mdiParent.ClientSize.Height - this.ClientSize.Height) / 2;
                this.Location = new Point(centeredX, centeredY);
            }
        } 

        #endregion
    }
}
