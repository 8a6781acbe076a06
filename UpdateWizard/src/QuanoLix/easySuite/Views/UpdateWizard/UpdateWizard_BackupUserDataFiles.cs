using System;
using System.Windows.Forms;

namespace QuanoLix.easySuite.Views.UpdateWizard
{
	/// <summary>
	/// Update wizard step that backs up the user data files.
	/// </summary>
	public class UpdateWizard_BackupUserDataFiles : IUpdateWizard
	{
		// Meta-data
		private const String MODULENAME = "UpdateWizard_BackupUserDataFiles.cs";
		
		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public UpdateWizard_BackupUserDataFiles() 
		{
		}

		
		/// <summary>
		/// Constructor
		/// </summary>
		public UpdateWizard_BackupUserDataFiles( int moduleid )
		{
			// This matches the base constructor. The delimiter arrays must be built, because the
			// base constructor that builds them is not chained.
			SetDelimiters();
			currentModuleID = moduleid;
		}

		#endregion


		#region User Defined Forms-Level Methods

		#endregion

		#region Events

		/// <summary>
		/// buttonNext_Click event
		/// Backs up the user data files, then opens the next form
		/// </summary>
		public override void buttonNext_Click( System.Object sender, System.EventArgs e )
		{
			bool successfulOperation = false;
			if( updateManager != null )
			{
				// A failed backup stops here, so system files are not updated without a backup.
				successfulOperation = updateManager.BackupUserDataFiles();
				if( !successfulOperation )
				{
					MessageBox.Show( "Your data files could not be backed up." );
					return;
				}
			}

			// Refresh the window
			Refresh();

			// Open next form
			OpenUpdateSystemFiles( this.currentFormType, UpdateWizardFormType.UpdateUserDataFiles );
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
			// Only the step type is set, so the base SetUpgradeVariables check does not run for
			// this step.
			this.currentFormType = UpdateWizardFormType.BackupUserDataFiles;
		}


		/// <summary>
		/// SetTitles
		/// Sets the titles of the browser form 
		/// </summary>
		public override void SetTitles()
		{
			String backupUpDirectory;
			
			// Check if user has an older version of Easy Organizer that saves data to the installation directory
			// Then, set the User Data Directory to the installation directory so we don't break the user's data integrity
			if( updateManager != null )
			{
				// Installs at version 3 or lower with a build below 156 both qualify. Version 3
				// with build 155 qualifies, while version 3 with build 156 does not. For these
				// installs UserDataDirectory is pointed at the program directory before the backup
				// path is read.
				int currentBuild = updateManager.GetCurrentBuildNumber();
				decimal currentVersion = updateManager.GetCurrentVersionNumber();
				// Test for Pegasus3 and lower
				if( currentVersion <= Convert.ToDecimal( 3 ) && currentBuild < 156 )
				{
					string progDirectory = updateManager.GetProgramDirectory();
					string subkey = @"SOFTWARE\QuanoLix\Easy Organizer Suite";
					string specificKey = "UserDataDirectory";
					string directory = progDirectory;
					updateManager.SetRegistryKeyValue( specificKey, directory );
				}
			}
			// This is read after the registry write above, so the message shows the backup
			// directory as it is currently configured.
			backupUpDirectory = GetAutoBackup_Directory();

			if( labelDescription != null )
			{
				labelDescription.Text = "Click Next to back up your data files.";
			}
			if( labelCurrentProcess != null )
			{
				labelCurrentProcess.Text = "";
				labelCurrentProcess.Text  = "Your data files will be backed up to " + backupUpDirectory + ".  Please click Next to back up your files.";
			}
			Refresh();
		}

		#endregion
	}
}
