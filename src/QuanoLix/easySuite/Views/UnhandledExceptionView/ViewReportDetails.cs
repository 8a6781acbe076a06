/*
 * Shows the application name and the version and build of one module, as part of the error-report
 * dialogs. The caller passes a module ID and its own window position, and the form is placed 25
 * pixels right and down from that position. On load, the manager supplies the program name and the
 * module's data row, and the row's version and build fields fill the labels. One link closes this
 * dialog and opens ViewReportContents modally at this form's location. The other opens the
 * data-collection-policy address that the manager returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using QuanoLix.easySuite.Controllers.Logger;

namespace QuanoLix.easySuite.Views.UnhandledExceptionView
{
	/// <summary>
	/// Summary description for ViewReportDetails.
	/// </summary>
	public class ViewReportDetails : System.Windows.Forms.Form
	{
		private const string MODULENAME = "ViewReportDetails.cs";
		private ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// Both constructors create this. Load and the policy link read the program name, the
        /// module row and the website through it, and each checks it for null first.
        /// </summary>
        public QuanoLix.easySuite.Controllers.UnhandledExceptionController.ViewReportDetailsManager viewReportDetailsManager;
		/// <summary>
		/// Stays 0 when the parameterless constructor is used, and is passed unchanged to
		/// GetModuleDataRow on load.
		/// </summary>
		private int currentModuleID = 0;
        /// <summary>
        /// With the parameterless constructor this stays (0,0), so Load moves the form to (25,25).
        /// </summary>
        private Point previousLocation = new System.Drawing.Point(0, 0);


		private System.Windows.Forms.Label labelErrorSignatureHeader;
		private System.Windows.Forms.Panel panelErrorSignature;
		private System.Windows.Forms.Label labelAppNameHeader;
		private System.Windows.Forms.Label labelAppName;
		private System.Windows.Forms.Label labelModVerHeader;
		private System.Windows.Forms.Label labelModVer;
		private System.Windows.Forms.Label labelModBuildHeader;
		private System.Windows.Forms.Label labelModBuild;
		private System.Windows.Forms.Label labelReportingDetailsHeader;
		private System.Windows.Forms.Panel panelReportingDetails;
		private System.Windows.Forms.Label labelReportingDetailsText;
		private System.Windows.Forms.Label labelTechnicalInfo;
		private System.Windows.Forms.LinkLabel linkLabelTechnicalInfo;
		private System.Windows.Forms.Label labelDataCollectionPolicy;
		private System.Windows.Forms.LinkLabel linkLabelDataCollectionPolicy;
		private System.Windows.Forms.Button buttonClose;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ViewReportDetails()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            viewReportDetailsManager = new QuanoLix.easySuite.Controllers.UnhandledExceptionController.ViewReportDetailsManager();
		}

		public ViewReportDetails(int currentmoduleid, System.Drawing.Point location)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			currentModuleID = currentmoduleid;
            previousLocation = location;
            // For example, a caller at (100,200) places this form at (125,225).
            Location = new System.Drawing.Point(location.X + 25, location.Y + 25);

            viewReportDetailsManager = new QuanoLix.easySuite.Controllers.UnhandledExceptionController.ViewReportDetailsManager();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewReportDetails));
            this.labelErrorSignatureHeader = new System.Windows.Forms.Label();
            this.panelErrorSignature = new System.Windows.Forms.Panel();
            this.labelAppNameHeader = new System.Windows.Forms.Label();
            this.labelAppName = new System.Windows.Forms.Label();
            this.labelModVerHeader = new System.Windows.Forms.Label();
            this.labelModVer = new System.Windows.Forms.Label();
            this.labelModBuildHeader = new System.Windows.Forms.Label();
            this.labelModBuild = new System.Windows.Forms.Label();
            this.labelReportingDetailsHeader = new System.Windows.Forms.Label();
            this.panelReportingDetails = new System.Windows.Forms.Panel();
            this.labelReportingDetailsText = new System.Windows.Forms.Label();
            this.labelTechnicalInfo = new System.Windows.Forms.Label();
            this.linkLabelTechnicalInfo = new System.Windows.Forms.LinkLabel();
            this.labelDataCollectionPolicy = new System.Windows.Forms.Label();
            this.linkLabelDataCollectionPolicy = new System.Windows.Forms.LinkLabel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelErrorSignatureHeader
            // 
            this.labelErrorSignatureHeader.Location = new System.Drawing.Point(8, 2);
            this.labelErrorSignatureHeader.Name = "labelErrorSignatureHeader";
            this.labelErrorSignatureHeader.Size = new System.Drawing.Size(80, 16);
            this.labelErrorSignatureHeader.TabIndex = 0;
            this.labelErrorSignatureHeader.Text = "Error signature";
            // 
            // panelErrorSignature
            // 
            this.panelErrorSignature.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelErrorSignature.Location = new System.Drawing.Point(88, 8);
            this.panelErrorSignature.Name = "panelErrorSignature";
            this.panelErrorSignature.Size = new System.Drawing.Size(328, 4);
            this.panelErrorSignature.TabIndex = 1;
            // 
            // labelAppNameHeader
            // 
            this.labelAppNameHeader.Location = new System.Drawing.Point(24, 21);
            this.labelAppNameHeader.Name = "labelAppNameHeader";
            this.labelAppNameHeader.Size = new System.Drawing.Size(64, 16);
            this.labelAppNameHeader.TabIndex = 3;
            this.labelAppNameHeader.Text = "AppName:";
            // 
            // labelAppName
            // 
            this.labelAppName.Location = new System.Drawing.Point(88, 21);
            this.labelAppName.Name = "labelAppName";
            this.labelAppName.Size = new System.Drawing.Size(328, 16);
            this.labelAppName.TabIndex = 2;
            this.labelAppName.Text = "Easy Organizer Suite™";
            // 
            // labelModVerHeader
            // 
            this.labelModVerHeader.Location = new System.Drawing.Point(24, 40);
            this.labelModVerHeader.Name = "labelModVerHeader";
            this.labelModVerHeader.Size = new System.Drawing.Size(64, 16);
            this.labelModVerHeader.TabIndex = 4;
            this.labelModVerHeader.Text = "ModVer:";
            // 
            // labelModVer
            // 
            this.labelModVer.Location = new System.Drawing.Point(88, 40);
            this.labelModVer.Name = "labelModVer";
            this.labelModVer.Size = new System.Drawing.Size(64, 16);
            this.labelModVer.TabIndex = 5;
            this.labelModVer.Text = "3.0";
            this.labelModVer.Click += new System.EventHandler(this.labelModVer_Click);
            // 
            // labelModBuildHeader
            // 
            this.labelModBuildHeader.Location = new System.Drawing.Point(152, 40);
            this.labelModBuildHeader.Name = "labelModBuildHeader";
            this.labelModBuildHeader.Size = new System.Drawing.Size(64, 16);
            this.labelModBuildHeader.TabIndex = 6;
            this.labelModBuildHeader.Text = "ModBuild:";
            // 
            // labelModBuild
            // 
            this.labelModBuild.Location = new System.Drawing.Point(216, 40);
            this.labelModBuild.Name = "labelModBuild";
            this.labelModBuild.Size = new System.Drawing.Size(64, 16);
            this.labelModBuild.TabIndex = 7;
            this.labelModBuild.Text = "100";
            // 
            // labelReportingDetailsHeader
            // 
            this.labelReportingDetailsHeader.Location = new System.Drawing.Point(8, 56);
            this.labelReportingDetailsHeader.Name = "labelReportingDetailsHeader";
            this.labelReportingDetailsHeader.Size = new System.Drawing.Size(96, 16);
            this.labelReportingDetailsHeader.TabIndex = 8;
            this.labelReportingDetailsHeader.Text = "Reporting details";
            // 
            // panelReportingDetails
            // 
            this.panelReportingDetails.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelReportingDetails.Location = new System.Drawing.Point(96, 64);
            this.panelReportingDetails.Name = "panelReportingDetails";
            this.panelReportingDetails.Size = new System.Drawing.Size(320, 4);
            this.panelReportingDetails.TabIndex = 9;
            // 
            // labelReportingDetailsText
            // 
            this.labelReportingDetailsText.Location = new System.Drawing.Point(24, 80);
            this.labelReportingDetailsText.Name = "labelReportingDetailsText";
            this.labelReportingDetailsText.Size = new System.Drawing.Size(384, 160);
            this.labelReportingDetailsText.TabIndex = 10;
            this.labelReportingDetailsText.Text = resources.GetString("labelReportingDetailsText.Text");
            this.labelReportingDetailsText.Click += new System.EventHandler(this.labelReportingDetailsText_Click);
            // 
            // labelTechnicalInfo
            // 
            this.labelTechnicalInfo.Location = new System.Drawing.Point(8, 256);
            this.labelTechnicalInfo.Name = "labelTechnicalInfo";
            this.labelTechnicalInfo.Size = new System.Drawing.Size(264, 16);
            this.labelTechnicalInfo.TabIndex = 11;
            this.labelTechnicalInfo.Text = "To view technical information about the error report, ";
            // 
            // linkLabelTechnicalInfo
            // 
            this.linkLabelTechnicalInfo.Location = new System.Drawing.Point(276, 256);
            this.linkLabelTechnicalInfo.Name = "linkLabelTechnicalInfo";
            this.linkLabelTechnicalInfo.Size = new System.Drawing.Size(93, 23);
            this.linkLabelTechnicalInfo.TabIndex = 12;
            this.linkLabelTechnicalInfo.TabStop = true;
            this.linkLabelTechnicalInfo.Text = "click here.";
            this.linkLabelTechnicalInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelTechnicalInfo_LinkClicked);
            // 
            // labelDataCollectionPolicy
            // 
            this.labelDataCollectionPolicy.Location = new System.Drawing.Point(8, 272);
            this.labelDataCollectionPolicy.Name = "labelDataCollectionPolicy";
            this.labelDataCollectionPolicy.Size = new System.Drawing.Size(264, 16);
            this.labelDataCollectionPolicy.TabIndex = 13;
            this.labelDataCollectionPolicy.Text = "To see our data collection policy on the web,";
            // 
            // linkLabelDataCollectionPolicy
            // 
            this.linkLabelDataCollectionPolicy.Location = new System.Drawing.Point(244, 272);
            this.linkLabelDataCollectionPolicy.Name = "linkLabelDataCollectionPolicy";
            this.linkLabelDataCollectionPolicy.Size = new System.Drawing.Size(100, 23);
            this.linkLabelDataCollectionPolicy.TabIndex = 14;
            this.linkLabelDataCollectionPolicy.TabStop = true;
            this.linkLabelDataCollectionPolicy.Text = "click here.";
            this.linkLabelDataCollectionPolicy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelDataCollectionPolicy_LinkClicked);
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(344, 280);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 15;
            this.buttonClose.Text = "&Close";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // ViewReportDetails
            // 
            this.AcceptButton = this.buttonClose;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(424, 309);
            this.Controls.Add(this.linkLabelDataCollectionPolicy);
            this.Controls.Add(this.linkLabelTechnicalInfo);
            this.Controls.Add(this.labelDataCollectionPolicy);
            this.Controls.Add(this.labelTechnicalInfo);
            this.Controls.Add(this.labelModBuild);
            this.Controls.Add(this.labelModVer);
            this.Controls.Add(this.labelAppName);
            this.Controls.Add(this.labelModBuildHeader);
            this.Controls.Add(this.labelModVerHeader);
            this.Controls.Add(this.panelReportingDetails);
            this.Controls.Add(this.labelReportingDetailsHeader);
            this.Controls.Add(this.panelErrorSignature);
            this.Controls.Add(this.labelErrorSignatureHeader);
            this.Controls.Add(this.labelAppNameHeader);
            this.Controls.Add(this.labelReportingDetailsText);
            this.Controls.Add(this.buttonClose);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ViewReportDetails";
            this.Text = "Error Report Contents";
            this.Load += new System.EventHandler(this.ViewReportDetails_Load);
            this.ResumeLayout(false);

		}
		#endregion

		private void ViewReportDetails_Load(object sender, System.EventArgs e)
		{
            // This instance is used only for its field names, which index the module row.
            QuanoLix.easySuite.ConfigDAO.Modules modules = new QuanoLix.easySuite.ConfigDAO.Modules();
            string programName = "";
            System.Data.DataRow moduleDataRow = null;
            string moduleVersion = "";
            string moduleBuild = "";

			if (viewReportDetailsManager != null)
			{
				programName = viewReportDetailsManager.GetProgramName();
				moduleDataRow = viewReportDetailsManager.GetModuleDataRow(currentModuleID);
				// If the row is missing, version and build stay empty and replace the designer
				// texts "3.0" and "100". A null manager also leaves the app name empty.
				if (moduleDataRow != null)
				{
					moduleVersion = moduleDataRow[modules.FIELD_MODULEVERSION].ToString();
					moduleBuild = moduleDataRow[modules.FIELD_MODULEBUILD].ToString();
				}
			}
					
			labelAppName.Text = programName;
			labelModVer.Text = moduleVersion;
			labelModBuild.Text = moduleBuild;
			this.BringToFront();
            // Applies the same 25-pixel offset as the constructor again, now while the form is
            // loading.
            Location = new System.Drawing.Point(previousLocation.X + 25,
                previousLocation.Y + 25);

            //cleanup
			modules = null;
			moduleDataRow = null;

		}

		private void linkLabelTechnicalInfo_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Closes this dialog first, then opens the contents dialog at this form's current
			// position.
			this.Close();
			ShowReportContents(Location);
		}

		private void linkLabelDataCollectionPolicy_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			string website = "";
			if (viewReportDetailsManager != null)
			{
				website = viewReportDetailsManager.GetWebsite_DataCollectionPolicy();
			}
			// A null or empty address starts nothing. Otherwise Process.Start hands the address to
			// the system to open.
			if (!String.IsNullOrEmpty(website))
			{
				System.Diagnostics.Process.Start(website);
			}
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void labelModVer_Click(object sender, System.EventArgs e)
		{
		
		}

		private void labelReportingDetailsText_Click(object sender, System.EventArgs e)
		{
		
		}

		public void ShowReportContents(System.Drawing.Point location)
		{
			// The using block disposes the contents dialog once ShowDialog returns, whatever
			// result it gives.
			using (ViewReportContents viewReportContents = new ViewReportContents(location))
			{
				viewReportContents.ShowDialog();
			}
		}
	}
}
