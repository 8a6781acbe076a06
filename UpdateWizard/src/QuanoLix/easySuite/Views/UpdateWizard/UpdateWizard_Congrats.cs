using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace QuanoLix.easySuite.Views.UpdateWizard
{
	/// <summary>
	/// Implements UpdateWizard_Congrats
	/// </summary>
	public class UpdateWizard_Congrats : IUpdateWizard
	{
		// Meta-data
		private const String MODULENAME = "UpdateWizard_Congrats.cs";
		
		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public UpdateWizard_Congrats() 
		{
		}


		/// <summary>
		/// Constructor
		/// </summary>
		public UpdateWizard_Congrats( int moduleid )
		{
			SetDelimiters();
			currentModuleID = moduleid;
		}

		#endregion

		#region Forms-Level Methods

		/// <summary>
		/// SetControls
		/// Overrode this method to show change the button sequence
		/// </summary>
		public override void SetControls()
		{
			
			// Set Form Panels
			if( buttonBack != null )
			{
				// Back is disabled because the update has already been applied and there is no
				// earlier step to return to.
				buttonBack.Enabled = false;
			}
			if( buttonNext != null )
			{
				buttonNext.Enabled = true;
			}
			if( labelCurrentProcess != null )
			{
				labelCurrentProcess.Visible = true;
			}
			if( checkBoxOpenProgram != null )
			{
				checkBoxOpenProgram.Visible = true;
			}

			// Set defaults for current user control
			if( buttonNext != null )
			{
				buttonNext.Focus();
			}

			// Refresh form
			Refresh();
		}


		/// <summary>
		/// HideControls()
		/// Overrode this method to show change the button sequence
		/// </summary>
		public override void HideControls()
		{
			// Make sure the user cannot see the checkbox prompt anymore
			labelCurrentProcess.Visible = false;
			checkBoxOpenProgram.Visible = false;

			// Refresh
			Refresh();
		}

		#endregion

		#region Events
		
		/// <summary>
		/// buttonNext_Click event
		/// Optionally opens the program, removes the update files, then closes the wizard
		/// </summary>
		public override void buttonNext_Click( System.Object sender, System.EventArgs e )
		{
			if( checkBoxOpenProgram != null )
			{
				if( checkBoxOpenProgram.Checked )
				{
					// Run program launcher
					string prgDirectory = GetDirectory_Program();
					string prgFile = GetFile_Program();
					// The directory and file name are joined with no separator, so the configured
					// directory needs a trailing backslash. The program is launched before the
					// update files are removed.
					System.Diagnostics.Process.Start( prgDirectory + prgFile );
				}
			}

			// The order is launch, then remove the update files, then close. Without an
			// updateManager the temporary files are left in place.
			if( updateManager != null )
			{
				// Remove folders and files used by the update process
				updateManager.RemoveFiles();
			}

			// Close the Update Wizard
			this.Close();
		}


		/// <summary>
		/// panelDetails_Resize
		/// Resizes form to fit the user's screen resolution
		/// </summary>
		public override void panelDetails_Resize( System.Object sender, System.EventArgs e )
		{
			int offset = 9;
			
			if( labelCurrentProcess != null )
			{
				if( panelLine1 != null )
				{
					// Every reference is null-checked here, unlike the base version, so the resize
					// can run before all shared controls are assigned.
					labelCurrentProcess.Top = panelLine1.Top + panelLine1.Height + offset;
				}
			}
			if( labelCurrentProcess != null )
			{
				if( panelDetails != null )
				{
					labelCurrentProcess.Width = panelDetails.ClientSize.Width - offset - labelCurrentProcess.Left;
				}
			}


			if( checkBoxOpenProgram != null )
			{
				if( labelCurrentProcess != null )
				{
					// The checkbox sits twice the offset, 18 px, below the label. For example, a
					// label with Top 71 and Height 104 puts the checkbox at 193.
					checkBoxOpenProgram.Top = labelCurrentProcess.Top + labelCurrentProcess.Height + offset * 2;
				}
				if( buttonBack != null )
				{
					// The checkbox width stops 9 px left of the Back button, so the two never
					// overlap.
					checkBoxOpenProgram.Width = buttonBack.Left - offset - checkBoxOpenProgram.Left;
				}
			}
			
			Refresh();
		}

		#endregion
		
		#region User-Defined Events Methods

		#endregion

		#region Methods

		/// <summary>
		/// InitializeVariables()
		/// Initializes variables that determine the wizard forms path 
		/// </summary>
		public override void InitializeVariables()
		{
			this.currentFormType = UpdateWizardFormType.Congrats;
		}


		/// <summary>
		/// SetTitles
		/// Sets the titles of the browser form 
		/// </summary>
		public override void SetTitles()
		{
			// Set the button
			this.buttonNext.Text = buttonText_Finish;

			// Initialize variables
			string programName = this.GetProgramName();
			
			// Update all labels
			labelDescription.Text = "Congratulations!";
			// SetTitles dereferences these controls without null checks, so they must already be
			// assigned by SetVariables.
			labelCurrentProcess.Text = "You have successfully updated your " + programName + " program.  Click the Finish button to close the Update Wizard.";
			checkBoxOpenProgram.Text = "Open " + programName;
			// Relaunching is on by default. Unticking the box makes Finish only clean up and
			// close.
			checkBoxOpenProgram.Checked = true;
			this.Refresh();
		}




		/// <summary>
		/// uninstall()
		/// Silently uninstalls the product through msiexec
		/// </summary>
		private void uninstall()
		{
			string directory = "C:\\WINDOWS\\System32\\";
			string fileName = "msiexec.exe";
			bool fileExists = this.ValidateFileExistence( directory, fileName ); 

			if( fileExists )
			{
				// msiexec's /x removes the product with the given code, and /qn runs it with no
				// user interface. RunFile is called with hidden false and waitForExit false, so it
				// returns without waiting.
				string args = " /x " + "{615BFDB4-18F6-4F0D-9057-3FF1235E60A4}" + " /qn ";
				fileExists = this.RunFile( directory, fileName, args, false, false );
			}
		}

		#endregion
	}
}
