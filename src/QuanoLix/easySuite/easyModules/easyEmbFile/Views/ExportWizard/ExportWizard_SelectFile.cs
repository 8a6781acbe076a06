/*
 * First wizard page, where the user gives the output file path. On load it hides the host form,
 * records its page type, and shows the file name label, text box and browse button. It then copies
 * any preset fileName into the text box, shows the host form again and focuses the text box.
 * Clicking Next checks that a path was entered and switches the page to a waiting state. It stores
 * the text as both fileName and filePath, asks the export manager for a file type based on the
 * name, and calls the inherited ExportData, which moves on to the Congratulations or Problem page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ExportWizard
{
	using QuanoLix.easySuite.Controllers.Logger;

	public class ExportWizard_SelectFile : IExportWizard
	{
		private const string MODULENAME = "ExportWizard_SelectFile.cs";

		
	public ExportWizard_SelectFile()
		: base()
	{
		// Each constructor points currentExportWizard at this instance, so this page counts as the
		// active one from creation.
		this.currentExportWizard = this;
	}


	public ExportWizard_SelectFile(int moduleid)
	{
		SetDelimiters();

		this.currentModuleID = moduleid;
		this.currentExportWizard = this;
	}


	public ExportWizard_SelectFile(TreeNodeCollection treenodes, int moduleid)
	{
		SetDelimiters();

		this.treeNodes = treenodes;
		this.currentModuleID = moduleid;
		this.currentExportWizard = this;
	}


	public ExportWizard_SelectFile(TreeNodeCollection treenodes, int moduleid, Form mdiparent)
	{
		SetDelimiters();

		this.treeNodes = treenodes;
		this.currentModuleID = moduleid;
		this.mdiParent = mdiparent;
		this.currentExportWizard = this;
	}


	/// <summary>
	/// Only this constructor receives the host form and the page's own file controls; with the
	/// other constructors they stay null and the null-checked steps below skip them.
	/// </summary>
	public ExportWizard_SelectFile(TreeNodeCollection treenodes, int moduleid, Form mdiparent,
										ExportWizardForm exportwizardform,
										Label labelfilename, TextBox textboxfilename, Button buttonbrowse)
	{
		SetDelimiters();

		this.treeNodes = treenodes;
		this.currentModuleID = moduleid;
		this.mdiParent = mdiparent;
		this.exportWizardForm = exportwizardform;
		this.labelFileName = labelfilename;
		this.textBoxFileName = textboxfilename;
		this.buttonBrowse = buttonbrowse;
		this.currentExportWizard = this;
	}


	public override void SetControls()
	{
		string programName;

		if (this.labelDescription != null)
		{
			this.labelDescription.Text = "Click Next to export the categories and designs from the Available Designs Tree.";
		}

		if (this.labelCurrentProcess != null)
		{
			this.labelCurrentProcess.Visible = true;

			// programName starts empty so the text can still be built when no export manager is
			// set.
			programName = "";
			if (this.exportManager != null)
			{
				programName = this.exportManager.GetProgramName();
			}

			this.labelCurrentProcess.Text = "This wizard will allow you to export the categories and designs from the Available Designs Tree " +
											"in " + programName + ".  Select the path and name of the exported file.  Click the Next button below to begin exporting.";
		}

		if (this.labelFileName != null)
		{
			this.labelFileName.Visible = true;
			this.labelFileName.BringToFront();
		}

		if (this.textBoxFileName != null)
		{
			// This shifts the text box 20 pixels left on each SetControls call; Form_Resize later
			// sets Left absolutely from the label's position.
			this.textBoxFileName.Left = this.textBoxFileName.Left - 20;
			this.textBoxFileName.Visible = true;
			this.textBoxFileName.BringToFront();
		}

		if (this.buttonBrowse != null)
		{
			this.buttonBrowse.Visible = true;
			this.buttonBrowse.BringToFront();
		}

		if (this.buttonBack != null)
		{
			this.buttonBack.Enabled = false;
		}

	} // end of SetControls()



	public override void HideControls()
	{
		this.labelFileName.Visible = false;
		this.textBoxFileName.Visible = false;
		this.buttonBrowse.Visible = false;

		this.Refresh();
	}


	public override void Form_Load(Object sender, System.EventArgs e)
	{
		try
		{
			if (this.exportWizardForm != null)
			{
				// The host form is hidden while controls are shown and moved, then shown again, so
				// the in-between layout is not drawn.
				this.exportWizardForm.Visible = false;
			}

			InitializeVariables();

			SetControls();

			SetFormFieldValues();

			if (this.exportWizardForm != null)
			{
				this.exportWizardForm.Visible = true;
				this.exportWizardForm.BringToFront();
			}

			this.Refresh();

			if (this.textBoxFileName != null)
			{
				this.textBoxFileName.Focus();
			}
		}
		catch (Exception ex)
		{
			errorLogger.LogError(ExportWizard_SelectFile.MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
		}
	} // end of Form_Load()


	public override void Form_Resize(Object sender, System.EventArgs e)
	{
		try
		{
			int labelWidth;

			if (this.labelCurrentProcess != null)
			{
				// Everything below is laid out top-down from panelLine1, one heightMargin apart.
				this.labelCurrentProcess.Left = this.widthMargin;

				if (this.panelLine1 != null)
					this.labelCurrentProcess.Top = this.panelLine1.Top + this.panelLine1.Height + this.heightMargin;

				if (this.panelDetails != null)
				{
					// With widthMargin 10 and a panelDetails 400 wide, labelWidth = 400 - 10 - 10
					// = 380. A MaximumSize height of 0 leaves the height unlimited, so the label
					// wraps at that width.
					labelWidth = this.panelDetails.Width - this.widthMargin - this.labelCurrentProcess.Left;

					this.labelCurrentProcess.MaximumSize = new System.Drawing.Size(labelWidth, 0);
					this.labelCurrentProcess.Width = labelWidth;
				}
			}

			if (this.buttonBrowse != null)
			{
				if (this.panelDetails != null)
					this.buttonBrowse.Left = this.panelDetails.Width - this.widthMargin - this.buttonBrowse.Width;

				if (this.labelCurrentProcess != null)
					this.buttonBrowse.Top = this.labelCurrentProcess.Top + this.labelCurrentProcess.Height + this.heightMargin;
			}

			if (this.labelFileName != null)
			{
				this.labelFileName.Left = this.widthMargin;

				if (this.buttonBrowse != null)
					this.labelFileName.Top = this.buttonBrowse.Top;

				if (this.textBoxFileName != null)
				{
					// The text box fills the gap between the label and Browse. For example, label
					// Left 10 and Width 60 give text box Left 80, and with Browse at 315 its Width
					// is 315 - 10 - 80 = 225.
					this.textBoxFileName.Left = this.labelFileName.Left + this.labelFileName.Width + this.widthMargin;

					if (this.buttonBrowse != null)
					{
						this.textBoxFileName.Top = this.buttonBrowse.Top;
						this.textBoxFileName.Width = this.buttonBrowse.Left - this.widthMargin - this.textBoxFileName.Left;
					}
				}
			}
		}
		catch (Exception ex)
		{
			errorLogger.LogError(ExportWizard_SelectFile.MODULENAME, "Form_Resize()", ex.Message, ex.StackTrace, ex);
		}
	} // end of Form_Resize()



	public override void buttonNext_Click(Object sender, System.EventArgs e)
	{
		// The override only checks that the text box is not empty; on failure it has already shown
		// a message, and nothing else changes.
		bool validForm = validateForm();

		if (validForm == true)
		{
			if (this.labelDescription != null)
			{
				this.labelDescription.Text = "Please wait while the file is validated.";
			}

			if (this.labelCurrentProcess != null)
			{
				this.labelCurrentProcess.Text = "Validating file ...";
			}

			if (this.labelFileName != null)
			{
				this.labelFileName.Visible = false;
			}

			if (this.textBoxFileName != null)
			{
				this.textBoxFileName.Visible = false;
			}

			if (this.buttonBrowse != null)
			{
				this.buttonBrowse.Visible = false;
			}

			// The repaint is forced here so the waiting text shows before the export runs on this
			// same thread.
			this.Refresh();

			if (this.textBoxFileName != null)
			{
				// The typed text serves as both fileName and filePath. ExportData passes filePath
				// to the export manager and does nothing while filePath is empty.
				this.fileName = this.textBoxFileName.Text;
			}

			if (this.fileName != "")
			{
				if (this.textBoxFileName != null)
				{
					this.filePath = this.textBoxFileName.Text;
				}

				if (this.exportManager != null)
				{
					// Without an export manager, fileType keeps its earlier value: CSV by default,
					// or whatever a radio button set.
					this.fileType = this.exportManager.GetFileType(this.fileName);
				}

				// ExportData hides this page's file controls and loads the Congratulations page on
				// success or the Problem page on failure.
				bool exportSuccess = ExportData();
			}
		}
	} // end of buttonNext_Click()


	public override void InitializeVariables()
	{
		this.currentFormType = IExportWizard.ExportWizardFormType.SelectFile;
	} // end of InitializeVariables()


	public override void SetFormFieldValues()
	{
		// Copies a fileName set earlier, for example by Browse or a handover, into the box; a null
		// fileName shows as empty text.
		if (this.textBoxFileName != null)
		{
			this.textBoxFileName.Text = this.fileName;
		}
	} // end of SetFormFieldValues()


	/// <summary>
	/// Returns false only when the text box exists and is empty. Focus moves to the box first, then
	/// the message is shown with the host form as owner.
	/// </summary>
	public override bool validateForm()
	{
		bool validForm = true;
		string message = "";

		if (this.textBoxFileName != null)
		{
			if (this.textBoxFileName.Text == "")
			{
				message = "You must select a file to export to.";

				this.textBoxFileName.Focus();

				validForm = false;
			}
		}

		if (message != "")
		{
			if (this.exportManager != null)
			{
				this.exportManager.DisplayMessage(this.exportWizardForm, message, MessageBoxButtons.OK);
			}
		}

		return validForm;
	} // end of ValidateForm()


	} // end of class ExportWizard_SelectFile
} // end of namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ExportWizard
