/*
 * Final wizard page, shown after a successful export. On load it records its page type and sets
 * the shared buttons and labels: Back is disabled, Next is enabled and relabelled Finish, and the
 * process label shows the success text. Clicking Finish sets the host form's DialogResult to OK,
 * refreshes the MDI parent when one was handed over, and closes the host form. The shared controls
 * and host form arrive through the base class's SetVariables before Form_Load runs, and any
 * control still null is skipped.
 */
using System;
using System.Windows.Forms;


namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ExportWizard
{
	using QuanoLix.easySuite.Controllers.Logger;

	public class ExportWizard_Congratulations : IExportWizard
	{
		private const string MODULENAME = "ExportWizard_Congratulations.cs";

	public ExportWizard_Congratulations()
		: base()
	{
	}


	/// <summary>
	/// Only the delimiter arrays and module id are set here; controls, host form and export manager
	/// are copied in later by SetVariables.
	/// </summary>
	public ExportWizard_Congratulations(int moduleid)
	{
		SetDelimiters();

		this.currentModuleID = moduleid;
	}


	public ExportWizard_Congratulations(TreeNodeCollection treenodes, int moduleid)
	{
		SetDelimiters();

		this.treeNodes = treenodes;
		this.currentModuleID = moduleid;
	}


	public override void SetControls()
	{
		// Back is disabled because the export has already run, so there is no earlier step to
		// return to.
		if (this.buttonBack != null)
		{
			this.buttonBack.Enabled = false;
		}

		if (this.buttonNext != null)
		{
			this.buttonNext.Enabled = true;
			this.buttonNext.Text = this.buttonText_Finish;
		}

		if (this.labelDescription != null)
		{
			this.labelDescription.Text = "Click Finish to close the Export Wizard.";
		}

		if (this.labelCurrentProcess != null)
		{
			this.labelCurrentProcess.Text = "Congratulations, the categories and designs in the Available Designs have been successfully exported.";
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
			// The error is logged and not rethrown, so a failure leaves the page only partly set
			// up.
			errorLogger.LogError(ExportWizard_Congratulations.MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
		}
	} // end of Form_Load()


	public override void buttonNext_Click(Object sender, System.EventArgs e)
	{
		if (this.exportWizardForm != null)
		{
			// DialogResult is set before Close so a caller that showed the wizard as a dialog
			// reads OK.
			this.exportWizardForm.DialogResult = DialogResult.OK;

			if (this.mdiParent != null)
			{
				this.mdiParent.Refresh();
			}

			this.exportWizardForm.Close();
		}
	} // end of buttonNext_Click()


	public override void InitializeVariables()
	{
		this.currentFormType = IExportWizard.ExportWizardFormType.Congratulations;
	} // end of InitializeVariables()



	} // end of class ExportWizard_Congratulations
} // end of namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ExportWizard
