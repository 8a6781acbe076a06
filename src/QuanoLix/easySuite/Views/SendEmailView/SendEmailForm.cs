/*
 * Builds and runs a dialog for emailing support: the designer lays out labelled To, From, Cc,
 * Subject and attachment fields plus four multiline text boxes, and on load the form fills
 * defaults from a SendEmailFormController, lays itself out and centres itself. All lookups,
 * validation and sending go through that controller, which either constructor creates from the
 * current easyModule, using module ID 0 when none is given. Each handler that uses the controller
 * checks it for null first. Resize stacks the rows top to bottom with fixed margins and lets the
 * steps box take the spare height. Send validates the addresses, asks the controller whether files
 * are attached, passes every field to SendEmail and closes the form.
 */
namespace QuanoLix.easySuite.Views.SendEmailView
{
	using System;
	using QuanoLix.easySuite.Controllers.Logger;
	using QuanoLix.easySuite.Controllers.SendEmailController;
	using QuanoLix.easySuite.easyModules;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Drawing;

	/// <summary>
	/// Form for sending an email to support.
	/// </summary>
	public class SendEmailForm : System.Windows.Forms.Form
	{
		// Setup module name for error log
		private ErrorLogger errorLogger = new ErrorLogger();
		private const string MODULENAME = "SendEmailForm.cs";
	
		// Object to hold the current easymodule
		public easyModule currentModule;
		/// <summary>
		/// Stays null when the one-argument constructor is used, so SetLocation falls back to a
		/// fixed position.
		/// </summary>
		public System.Windows.Forms.Form mdiParent;

		// Email controller
		public SendEmailFormController sendEmailFormController; 

		// Delimiter Constant
		public string delimStr = ";";

		// Layout variables
		public int heightMargin = 8;
		/// <summary>
		/// Pixel gaps used by SendEmail_Resize between rows and from the client edges.
		/// </summary>
		public int widthMargin = 8;

		// More declarations for email form
		public System.Windows.Forms.Label labelFrom;
		public System.Windows.Forms.TextBox textBoxFrom;
		public System.Windows.Forms.Label labelTo;
		public System.Windows.Forms.TextBox textBoxTo;
		public System.Windows.Forms.Label labelCC;
		public System.Windows.Forms.TextBox textBoxCC;
		public System.Windows.Forms.Label labelSubject;
		public System.Windows.Forms.TextBox textBoxSubject;
		public System.Windows.Forms.TextBox textBoxMessage;
		public System.Windows.Forms.TextBox textBoxAttachments;
		public System.Windows.Forms.Button buttonAttach;
		public System.Windows.Forms.CheckBox checkBoxAttachLogFiles;
		public System.Windows.Forms.Button buttonSend;
		private System.Windows.Forms.Label labelYourMessage;
		private System.Windows.Forms.Label labelDescription;
		public System.Windows.Forms.TextBox textBoxDescription;
		private System.Windows.Forms.Label labelSteps;
		public System.Windows.Forms.TextBox textBoxSteps;
		private System.Windows.Forms.Label labelErrorMessage;
		public System.Windows.Forms.TextBox textBoxErrorMessage;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		public System.Windows.Forms.Button buttonCancel;		
		/// <summary>
		/// Checked for null in Dispose before it is disposed.
		/// </summary>
		public System.ComponentModel.Container components = null;

		/// <summary>
		/// Used without an MDI parent: the controller is built without one, and mdiParent stays
		/// null.
		/// </summary>
		public SendEmailForm(easyModule currentmodule)
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			currentModule = currentmodule;

			// Falls back to 0 so the controller can still be created when no module is supplied.
			int currentModuleID = 0;
			if (currentModule != null)
				currentModuleID = currentModule.currentModuleID;

			sendEmailFormController = new SendEmailFormController(currentModuleID, currentModule);
		}
		/// <summary>
		/// Same as the other constructor, but also keeps the parent for SetLocation and hands it to
		/// the controller.
		/// </summary>
		public SendEmailForm(easyModule currentmodule, System.Windows.Forms.Form mdiparent)
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			currentModule = currentmodule;

			int currentModuleID = 0;
			if (currentModule != null)
				currentModuleID = currentModule.currentModuleID;

			mdiParent = mdiparent;

			sendEmailFormController = new SendEmailFormController(currentModuleID, mdiparent, currentModule);
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not from the finalizer
			// path.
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
			labelTo = new System.Windows.Forms.Label();
			textBoxTo = new System.Windows.Forms.TextBox();
			labelCC = new System.Windows.Forms.Label();
			textBoxCC = new System.Windows.Forms.TextBox();
			labelSubject = new System.Windows.Forms.Label();
			textBoxSubject = new System.Windows.Forms.TextBox();
			buttonAttach = new System.Windows.Forms.Button();
			textBoxAttachments = new System.Windows.Forms.TextBox();
			checkBoxAttachLogFiles = new System.Windows.Forms.CheckBox();
			textBoxMessage = new System.Windows.Forms.TextBox();
			buttonSend = new System.Windows.Forms.Button();
			buttonCancel = new System.Windows.Forms.Button();
			textBoxFrom = new System.Windows.Forms.TextBox();
			labelFrom = new System.Windows.Forms.Label();
			labelYourMessage = new System.Windows.Forms.Label();
			labelDescription = new System.Windows.Forms.Label();
			textBoxDescription = new System.Windows.Forms.TextBox();
			labelSteps = new System.Windows.Forms.Label();
			textBoxSteps = new System.Windows.Forms.TextBox();
			labelErrorMessage = new System.Windows.Forms.Label();
			textBoxErrorMessage = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// labelTo
			// 
			this.labelTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelTo.Location = new System.Drawing.Point(8, 10);
			this.labelTo.Name = "labelTo";
			this.labelTo.Size = new System.Drawing.Size(56, 16);
			this.labelTo.TabIndex = 1;
			this.labelTo.Text = "To:";
			// 
			// textBoxTo
			// 
			this.textBoxTo.Location = new System.Drawing.Point(72, 8);
			this.textBoxTo.Name = "textBoxTo";
			this.textBoxTo.Size = new System.Drawing.Size(542, 20);
			this.textBoxTo.TabIndex = 2;
			this.textBoxTo.Text = "support@helpdesk.example";
			// 
			// labelCC
			// 
			this.labelCC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelCC.Location = new System.Drawing.Point(8, 60);
			this.labelCC.Name = "labelCC";
			this.labelCC.Size = new System.Drawing.Size(56, 16);
			this.labelCC.TabIndex = 5;
			this.labelCC.Text = "Cc:";
			// 
			// textBoxCC
			// 
			this.textBoxCC.Location = new System.Drawing.Point(72, 60);
			this.textBoxCC.Name = "textBoxCC";
			this.textBoxCC.Size = new System.Drawing.Size(542, 20);
			this.textBoxCC.TabIndex = 6;
			// 
			// labelSubject
			// 
			this.labelSubject.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSubject.Location = new System.Drawing.Point(8, 88);
			this.labelSubject.Name = "labelSubject";
			this.labelSubject.Size = new System.Drawing.Size(56, 16);
			this.labelSubject.TabIndex = 7;
			this.labelSubject.Text = "Subject:";
			// 
			// textBoxSubject
			// 
			this.textBoxSubject.Location = new System.Drawing.Point(72, 86);
			this.textBoxSubject.Name = "textBoxSubject";
			this.textBoxSubject.Size = new System.Drawing.Size(542, 20);
			this.textBoxSubject.TabIndex = 8;
			this.textBoxSubject.Text = "In need of help";
			// 
			// buttonAttach
			// 
			this.buttonAttach.Location = new System.Drawing.Point(8, 111);
			this.buttonAttach.Name = "buttonAttach";
			this.buttonAttach.Size = new System.Drawing.Size(56, 23);
			this.buttonAttach.TabIndex = 9;
			this.buttonAttach.Text = "Attach...";
			this.buttonAttach.Click += new System.EventHandler(this.buttonAttach_Click);
			// 
			// textBoxAttachments
			// 
			this.textBoxAttachments.Location = new System.Drawing.Point(72, 112);
			this.textBoxAttachments.Name = "textBoxAttachments";
			this.textBoxAttachments.Size = new System.Drawing.Size(542, 20);
			this.textBoxAttachments.TabIndex = 10;
			// 
			// checkBoxAttachLogFiles
			// 
			this.checkBoxAttachLogFiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.checkBoxAttachLogFiles.Location = new System.Drawing.Point(72, 138);
			this.checkBoxAttachLogFiles.Name = "checkBoxAttachLogFiles";
			this.checkBoxAttachLogFiles.Size = new System.Drawing.Size(189, 24);
			this.checkBoxAttachLogFiles.TabIndex = 12;
			this.checkBoxAttachLogFiles.Text = "Attach My Log Files";
			// 
			// textBoxMessage
			// 
			this.textBoxMessage.AcceptsReturn = true;
			this.textBoxMessage.AcceptsTab = true;
			this.textBoxMessage.Location = new System.Drawing.Point(8, 189);
			this.textBoxMessage.Multiline = true;
			this.textBoxMessage.Name = "textBoxMessage";
			this.textBoxMessage.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxMessage.Size = new System.Drawing.Size(606, 64);
			this.textBoxMessage.TabIndex = 14;
			// 
			// buttonSend
			// 
			this.buttonSend.Location = new System.Drawing.Point(238, 545);
			this.buttonSend.Name = "buttonSend";
			this.buttonSend.Size = new System.Drawing.Size(75, 22);
			this.buttonSend.TabIndex = 21;
			this.buttonSend.Text = "&Send";
			this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(326, 545);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 22);
			this.buttonCancel.TabIndex = 22;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// textBoxFrom
			// 
			this.textBoxFrom.Location = new System.Drawing.Point(72, 34);
			this.textBoxFrom.Name = "textBoxFrom";
			this.textBoxFrom.Size = new System.Drawing.Size(542, 20);
			this.textBoxFrom.TabIndex = 4;
			// 
			// labelFrom
			// 
			this.labelFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelFrom.Location = new System.Drawing.Point(8, 37);
			this.labelFrom.Name = "labelFrom";
			this.labelFrom.Size = new System.Drawing.Size(56, 16);
			this.labelFrom.TabIndex = 3;
			this.labelFrom.Text = "From:";
			// 
			// labelYourMessage
			// 
			this.labelYourMessage.AutoSize = true;
			this.labelYourMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelYourMessage.Location = new System.Drawing.Point(8, 170);
			this.labelYourMessage.Name = "labelYourMessage";
			this.labelYourMessage.Size = new System.Drawing.Size(91, 13);
			this.labelYourMessage.TabIndex = 13;
			this.labelYourMessage.Text = "Your Message:";
			// 
			// labelDescription
			// 
			this.labelDescription.AutoSize = true;
			this.labelDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelDescription.Location = new System.Drawing.Point(8, 262);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(212, 13);
			this.labelDescription.TabIndex = 15;
			this.labelDescription.Text = "Detailed Description of the Problem:";
			// 
			// textBoxDescription
			// 
			this.textBoxDescription.AcceptsReturn = true;
			this.textBoxDescription.AcceptsTab = true;
			this.textBoxDescription.Location = new System.Drawing.Point(8, 281);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxDescription.Size = new System.Drawing.Size(606, 64);
			this.textBoxDescription.TabIndex = 16;
			// 
			// labelSteps
			// 
			this.labelSteps.AutoSize = true;
			this.labelSteps.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSteps.Location = new System.Drawing.Point(11, 450);
			this.labelSteps.Name = "labelSteps";
			this.labelSteps.Size = new System.Drawing.Size(114, 13);
			this.labelSteps.TabIndex = 19;
			this.labelSteps.Text = "Steps to Recreate:";
			// 
			// textBoxSteps
			// 
			this.textBoxSteps.AcceptsReturn = true;
			this.textBoxSteps.AcceptsTab = true;
			this.textBoxSteps.Location = new System.Drawing.Point(11, 469);
			this.textBoxSteps.Multiline = true;
			this.textBoxSteps.Name = "textBoxSteps";
			this.textBoxSteps.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxSteps.Size = new System.Drawing.Size(606, 64);
			this.textBoxSteps.TabIndex = 20;
			// 
			// labelErrorMessage
			// 
			this.labelErrorMessage.AutoSize = true;
			this.labelErrorMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelErrorMessage.Location = new System.Drawing.Point(11, 354);
			this.labelErrorMessage.Name = "labelErrorMessage";
			this.labelErrorMessage.Size = new System.Drawing.Size(92, 13);
			this.labelErrorMessage.TabIndex = 17;
			this.labelErrorMessage.Text = "Error Message:";
			// 
			// textBoxErrorMessage
			// 
			this.textBoxErrorMessage.AcceptsReturn = true;
			this.textBoxErrorMessage.AcceptsTab = true;
			this.textBoxErrorMessage.Location = new System.Drawing.Point(8, 379);
			this.textBoxErrorMessage.Multiline = true;
			this.textBoxErrorMessage.Name = "textBoxErrorMessage";
			this.textBoxErrorMessage.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxErrorMessage.Size = new System.Drawing.Size(606, 64);
			this.textBoxErrorMessage.TabIndex = 18;
			// 
			// SendEmailForm
			// 
			this.AcceptButton = this.buttonSend;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(626, 579);
			this.Controls.Add(this.labelSteps);
			this.Controls.Add(this.textBoxSteps);
			this.Controls.Add(this.labelErrorMessage);
			this.Controls.Add(this.textBoxErrorMessage);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.textBoxDescription);
			this.Controls.Add(this.labelYourMessage);
			this.Controls.Add(this.textBoxFrom);
			this.Controls.Add(this.labelFrom);
			this.Controls.Add(this.checkBoxAttachLogFiles);
			this.Controls.Add(this.buttonAttach);
			this.Controls.Add(this.textBoxMessage);
			this.Controls.Add(this.textBoxSubject);
			this.Controls.Add(this.textBoxCC);
			this.Controls.Add(this.textBoxTo);
			this.Controls.Add(this.textBoxAttachments);
			this.Controls.Add(this.labelSubject);
			this.Controls.Add(this.labelCC);
			this.Controls.Add(this.labelTo);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonSend);
			this.Name = "SendEmail";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Send Email To Support";
			this.Load += new System.EventHandler(this.SendEmail_Load);
			this.Resize += new System.EventHandler(this.SendEmail_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.SendEmail_Closing);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Runs once when the form first loads and replaces the designer's default field texts with
		/// values from the controller.
		/// </summary>
		private void SendEmail_Load(object sender, System.EventArgs e)
		{
			try
			{			
				string supportEmail = "";
				string loggedInUserEmail = "";
				
				// Without a controller both addresses stay empty, and validateForm will then
				// reject the form.
				if (sendEmailFormController != null)
				{
					supportEmail = sendEmailFormController.GetEmail_Support();
					loggedInUserEmail = sendEmailFormController.GetUserEmail();
				}

				// Default Text into various fields
				textBoxFrom.Text = loggedInUserEmail;
				textBoxTo.Text = supportEmail;
				textBoxCC.Text = "";
				// Overwrites the subject text set in InitializeComponent.
				textBoxSubject.Text = "In need of some help";		
				textBoxAttachments.Text = "";
				// Log files are attached by default; areFilesAttached may clear this again when
				// Send is clicked.
				checkBoxAttachLogFiles.Checked = true;
				textBoxMessage.Text = "";			
	
				// Must run after the defaults are set; it reads this form's ClientSize and, if
				// set, the parent's.
				SetLocation();

				this.BringToFront();
				this.Refresh();
				textBoxMessage.Focus();

				// Runs the layout once at load, because the Resize event has not yet arranged the
				// controls from the designer positions.
				SendEmail_Resize(sender, e);
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "SendEmail_Load()", ex.Message, ex.StackTrace, ex);
				// Unlike the other handlers, load errors are logged and then rethrown, so the form
				// does not open half initialised.
				throw;
			}
		}
		/// <summary>
		/// Recomputes every control's position from the current ClientSize. Each row sits
		/// heightMargin below the one above it, so the order of these statements matters. For
		/// example, with a client width of 626 and labelTo 56 wide, textBoxTo.Left = 8 + 56 + 8 =
		/// 72 and its width = 626 - 8 - 72 = 546.
		/// </summary>
		public virtual void SendEmail_Resize(object sender, System.EventArgs e)
		{
			try
			{			
				labelTo.Left = widthMargin;
				labelTo.Top = heightMargin;
				textBoxTo.Left = labelTo.Left + labelTo.Width + widthMargin;
				textBoxTo.Top = heightMargin;
				textBoxTo.Width = this.ClientSize.Width - widthMargin - textBoxTo.Left;


				// From is placed below To here, even though the designer puts it at a different
				// position.
				labelFrom.Left = widthMargin;
				labelFrom.Top = textBoxTo.Top + textBoxTo.Height + heightMargin;
				textBoxFrom.Left = textBoxTo.Left;
				textBoxFrom.Top = textBoxTo.Top + textBoxTo.Height + heightMargin;
				textBoxFrom.Width = this.ClientSize.Width - widthMargin - textBoxFrom.Left;

				labelCC.Left = widthMargin;
				labelCC.Top = textBoxFrom.Top + textBoxFrom.Height + heightMargin;
				textBoxCC.Left = textBoxTo.Left;
				textBoxCC.Top = textBoxFrom.Top + textBoxFrom.Height + heightMargin;
				textBoxCC.Width = this.ClientSize.Width - widthMargin - textBoxCC.Left;

				labelSubject.Left = widthMargin;
				labelSubject.Top = textBoxCC.Top + textBoxCC.Height + heightMargin;
				textBoxSubject.Left = textBoxTo.Left;
				textBoxSubject.Top = textBoxCC.Top + textBoxCC.Height + heightMargin;
				textBoxSubject.Width = this.ClientSize.Width - widthMargin - textBoxSubject.Left;

				buttonAttach.Left = widthMargin;
				buttonAttach.Top = textBoxSubject.Top + textBoxSubject.Height + heightMargin;
				textBoxAttachments.Left = textBoxTo.Left;
				textBoxAttachments.Top = textBoxSubject.Top + textBoxSubject.Height + heightMargin;
				textBoxAttachments.Width = this.ClientSize.Width - widthMargin - textBoxAttachments.Left;

				// Aligned with the text boxes rather than the left margin, and its width is left
				// as designed.
				checkBoxAttachLogFiles.Left = textBoxTo.Left;
				checkBoxAttachLogFiles.Top = textBoxAttachments.Top + textBoxAttachments.Height + heightMargin;
			
				labelYourMessage.Left = widthMargin;
				labelYourMessage.Top = checkBoxAttachLogFiles.Top + checkBoxAttachLogFiles.Height + heightMargin;
				// The multiline boxes start at the left margin and span the full width, unlike the
				// label-and-field rows above.
				textBoxMessage.Left = widthMargin;
				textBoxMessage.Top = labelYourMessage.Top + labelYourMessage.Height + heightMargin;
				textBoxMessage.Width = this.ClientSize.Width - widthMargin - textBoxMessage.Left;

				labelDescription.Left = widthMargin;
				labelDescription.Top = textBoxMessage.Top + textBoxMessage.Height + heightMargin;
				textBoxDescription.Left = widthMargin;
				textBoxDescription.Top = labelDescription.Top + labelDescription.Height + heightMargin;
				textBoxDescription.Width = this.ClientSize.Width - widthMargin - textBoxDescription.Left;

				labelErrorMessage.Left = widthMargin;
				labelErrorMessage.Top = textBoxDescription.Top + textBoxDescription.Height + heightMargin;
				textBoxErrorMessage.Left = widthMargin;
				textBoxErrorMessage.Top = labelErrorMessage.Top + labelErrorMessage.Height + heightMargin;
				textBoxErrorMessage.Width = this.ClientSize.Width - widthMargin - textBoxErrorMessage.Left;

				labelSteps.Left = widthMargin;
				labelSteps.Top = textBoxErrorMessage.Top + textBoxErrorMessage.Height + heightMargin;
				textBoxSteps.Left = widthMargin;
				textBoxSteps.Top = labelSteps.Top + labelSteps.Height + heightMargin;
				textBoxSteps.Width = this.ClientSize.Width - widthMargin - textBoxSteps.Left;
			
				// Centres the two buttons around the middle of the form, widthMargin apart. With a
				// width of 626, Send.Left = 313 - 4 - 75 = 234 and Cancel.Left = 313 + 4 = 317.
				buttonSend.Left = (this.ClientSize.Width / 2) - (widthMargin/2) - buttonSend.Width;
				// Pins the buttons to the bottom edge. With a height of 579, Top = 579 - 8 - 22 =
				// 549.
				buttonSend.Top = this.ClientSize.Height - heightMargin - buttonSend.Height;
				buttonCancel.Left = (this.ClientSize.Width / 2) + (widthMargin/2);
				buttonCancel.Top = buttonSend.Top;
			
				// The steps box absorbs whatever height is left above the buttons, so
				// buttonSend.Top must be set first. A very small form can make this value zero or
				// negative.
				textBoxSteps.Height = buttonSend.Top - heightMargin - textBoxSteps.Top;
		
			}
			catch(Exception ex)
			{
				// Layout errors are logged but not rethrown, so a failed resize leaves the
				// controls where they were.
				errorLogger.LogError(MODULENAME, "SendEmail_Resize()", ex.Message, ex.StackTrace, ex);
			}
		}

		private void SendEmail_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}
		/// <summary>
		/// Replaces any text already in the attachments box with whatever the controller returns;
		/// nothing is appended.
		/// </summary>
		private void buttonAttach_Click(object sender, System.EventArgs e)
		{
			try
			{
				string attachmentPath = "";
				if (sendEmailFormController != null)
				{
					attachmentPath = sendEmailFormController.GetAttachments();
				}
				textBoxAttachments.Text = attachmentPath;
				this.Refresh();
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "buttonAttach_Click()", ex.Message, ex.StackTrace, ex);
			}
		}
		/// <summary>
		/// Public so it can be invoked from outside the form; the designer also binds it to the
		/// Send button and to Enter through AcceptButton.
		/// </summary>
		public void buttonSend_Click(object sender, System.EventArgs e)
		{
			bool validForm = validateForm();
		
			// When validation fails the form stays open so the user can correct the fields.
			if (validForm == true)
			{
				// May uncheck the log-files box before its value is read below.
				bool filesAttached = areFilesAttached();

				if (sendEmailFormController != null)
				{
					string to_text = textBoxTo.Text;
					string from_text = textBoxFrom.Text;
					string cc_text = textBoxCC.Text;
					string subject_text = textBoxSubject.Text;
					string message_text = textBoxMessage.Text;
					string description_text = textBoxDescription.Text;
					string errormessage_text = textBoxErrorMessage.Text;
					string steps_text = textBoxSteps.Text;
					bool attachLogFiles = checkBoxAttachLogFiles.Checked;
					string attachments = textBoxAttachments.Text;
					bool sent = false;

					sent = sendEmailFormController.SendEmail(to_text, from_text, cc_text, subject_text, message_text,
						description_text,errormessage_text,steps_text,attachLogFiles,attachments);
				}
				// The form closes once validation passes, even when there is no controller and
				// nothing was sent.
				this.Close();
			}			
		}
		/// <summary>
		/// The button also has DialogResult Cancel and is the form's CancelButton, so Escape closes
		/// the form as well.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// Close Me
			this.Close();
		}

		// Validate Form
		private bool validateForm()
		{
			// Checks every field instead of stopping at the first error, so several messages can
			// build up; they are joined with no separator.
			bool valid = true;
			
			string displayMessage = "";
	
			if (sendEmailFormController != null)
			{
				// Validate Email Address Fields
				if (sendEmailFormController.IsValidEmailAddress(textBoxTo.Text) == false)
				{
					valid = false;
					displayMessage += "You must enter a valid email address to send the email to.";
					// Each failing check moves focus, so the last failing field (CC, then From,
					// then To) ends up focused.
					textBoxTo.Focus();
				}
				if (sendEmailFormController.IsValidEmailAddress(textBoxFrom.Text) == false)
				{
					valid = false;
					displayMessage += "You must enter a valid email address in the From box.";
					textBoxFrom.Focus();
				}
				// An empty CC is allowed; only a non-empty CC must be a valid address.
				if (textBoxCC.Text != "")
				{
					if (sendEmailFormController.IsValidEmailAddress(textBoxCC.Text) == false)
					{
						valid = false;
						displayMessage += "You must enter a valid email address in the CC field.";
						textBoxCC.Focus();
					}
				}
			} 
			else
			{
				// This message is never shown, because displaying it also needs the controller;
				// the form just stays open.
				displayMessage = "Unable to validate the form fields.";
				valid = false;
			}
			
			if (displayMessage != "")
			{
				if (sendEmailFormController != null)
				{
					// Shows all collected messages together in one box with an empty caption.
					sendEmailFormController.DisplayMessage(displayMessage, "", System.Windows.Forms.MessageBoxButtons.OK);
				}
			}
			return valid;
		}
		/// <summary>
		/// Writes the controller's answer back into the checkbox, so the checkbox always matches
		/// what is sent. Without a controller it is cleared and false is returned.
		/// </summary>
		private bool areFilesAttached()
		{
			bool filesAttached = false;

			if (sendEmailFormController != null)
			{
				filesAttached = sendEmailFormController.AreFilesAttached(checkBoxAttachLogFiles.Checked);
			}

			checkBoxAttachLogFiles.Checked = filesAttached;
			return filesAttached;
		}

		// Sets the location of the email form based on the size of the mdi parent area
		public void SetLocation()
		{
			// Uses the client sizes of the parent and the form. For a 1000x800 parent and a
			// 626x579 form, x = (1000 - 626) / 2 = 187 and y = (800 - 579) / 2 = 110. A parent
			// smaller than the form gives negative coordinates.
			if (mdiParent == null)
				// if no parent, set an arbitrary location
				this.Location = new Point(50, 50);
			else
			{
				// Update the x and y values to be right in the middle
				int x = ((mdiParent.ClientSize.Width - this.ClientSize.Width) / 2);
				int y = ((mdiParent.ClientSize.Height - this.ClientSize.Height) / 2);
		
				this.Location = new Point(x, y);
			}
		}
		
	}
}
