/*
 * Wizard page shown when an export fails. On load it records its page type and keeps Back and Next
 * enabled. It fills the shared labels with a failure text that ends with the errorMessage field,
 * and it relabels Next as Finish. Clicking Finish only closes the host form and leaves its
 * DialogResult as it was.
 */
using System;
using System.Windows.Forms;


namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ExportWizard
{
	using QuanoLix.easySuite.Controllers.Logger;

	public class ExportWizard_Problem : IExportWizard
	{
		private const string MODULENAME = "ExportWizard_Problem.cs";




	public ExportWizard_Problem()
		: base()
	{
	}


	public ExportWizard_Problem(int moduleid)
	{
		SetDelimiters();

		this.currentModuleID = moduleid;
	}


	public ExportWizard_Problem(TreeNodeCollection treenodes, int moduleid)
	{
		SetDelimiters();

		this.treeNodes = treenodes;
		this.currentModuleID = moduleid;
	}



	public override void SetControls()
	{
		if (this.buttonBack != null)
		{
			// Back stays enabled; the inherited buttonBack_Click opens the page named in
			// formType_From, which SetVariables set to the page that opened this one.
			this.buttonBack.Enabled = true;
		}

		if (this.buttonNext != null)
		{
			this.buttonNext.Enabled = true;
		}

		if (this.labelDescription != null)
		{
			this.labelDescription.Text = "Problem encountered.";
		}

		if (this.labelCurrentProcess != null)
		{
			// errorMessage is read as it stands when the page loads; when it is empty the text
			// ends right after the caption.
			this.labelCurrentProcess.Text = "There was a problem exporting the file.  " +
												"\n\nError message:  " + this.errorMessage;
			this.labelCurrentProcess.Visible = true;
		}

		if (this.buttonNext != null)
		{
			this.buttonNext.Text = this.buttonText_Finish;
		}

	} // end of SetControls()



	public override void HideControls()
	{
	} // end of HideControls()


	public override void Form_Load(Object sender, System.EventArgs e)
	{
		try
		{
			InitializeVariables();

			SetControls();
		}
		catch (Exception ex)
		{
			errorLogger.LogError(ExportWizard_Problem.MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
		}
	} // end of Form_Load()


	public override void buttonNext_Click(Object sender, System.EventArgs e)
	{
		if (this.exportWizardForm != null)
		{
			// Unlike the Congratulations page, no DialogResult is set here before closing.
			this.exportWizardForm.Close();
		}
	} // end of buttonNext_Click()


	public override void InitializeVariables()
	{
		this.currentFormType = IExportWizard.ExportWizardFormType.Problem;
	} // end of InitializeVariables()


	} // end of class ExportWizard_Problem
} // end of namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ExportWizard
