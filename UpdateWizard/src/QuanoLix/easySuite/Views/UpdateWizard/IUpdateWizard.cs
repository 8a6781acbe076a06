/*
 * Base class for every update wizard step: it holds references to the host form's shared controls
 * and to the update manager, and passes them on to each step it opens. Every Open method follows
 * the same pattern: it builds a fresh step, copies this step's state into it with SetVariables,
 * sets the step's from and to values, makes it current, and calls its Form_Load. Form_Load runs
 * InitializeVariables, SetControls, SetTitles and then the resize logic, and subclasses override
 * those methods to fill the shared controls. Back navigation reads formType_From. Queries go to
 * the update manager and return empty or false defaults when no manager is set.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.UpdateController;
using QuanoLix.easySuite.UpdateDAO;

namespace QuanoLix.easySuite.Views.UpdateWizard
{
	/// <summary>
	///  IUpdateWizard
	///  Inherited by all UpdateWizard Forms
	/// </summary>
	public class IUpdateWizard
	{
		#region IUpdateWizard Enum Definition
		/// <summary>
		/// Enumerated type of available forms
		/// </summary>
		public enum UpdateWizardFormType
		{
			/// <summary>
			/// None means no previous step is recorded, so buttonBack_Click closes the wizard
			/// instead of navigating back.
			/// </summary>
			None,
			Welcome,
			Download,
			Unzip,
			BackupUserDataFiles,
			UpdateSystemFiles,
			UpdateUserDataFiles,
			UpdateThreadCharts,
			NoUpdates,
			UpgradeNotAllowed,
			Problem,
			Congrats,
			RunSetup
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public IUpdateWizard()
		{
		}
		
		/// <summary>
		/// Constructor - passes in unique identifier identifying the module being updated
		/// </summary>
		public IUpdateWizard( int moduleid )
		{
			// Fills the char-array delimiter fields from their string fields. The parameterless
			// constructor skips this and leaves them null, yet IsNewerVersionAvailable splits on
			// charPeriodDelimiter.
			SetDelimiters();
			currentModuleID = moduleid;
		}

		#endregion

		#region Module-Level Variable Declaration
		// Meta-data
		private const String MODULENAME = "IUpdateWizard.cs";
		
		// Forms
		public UpdateWizardForm updateWizardForm;
		/// <summary>
		/// The step now shown. The Open methods point it at the new step, and SetVariables makes
		/// each new step refer to itself.
		/// </summary>
		public IUpdateWizard currentUpdateWizard;
		/// <summary>
		/// Source of upgrade state, file checks, names and messages. The wrapper methods below
		/// return empty or false defaults when it is null.
		/// </summary>
		public UpdateManager updateManager;
		/// <summary>
		/// Each step's InitializeVariables override sets this during Form_Load. The parameterless
		/// Open methods read it as the from value, so it names the step doing the opening.
		/// </summary>
		public UpdateWizardFormType currentFormType = UpdateWizardFormType.None;

		// Update Wizard Specific Forms
		public UpdateWizard_Welcome welcomeForm;
		public UpdateWizard_BackupUserDataFiles backupUserDataFilesForm;
		public UpdateWizard_UpdateSystemFiles updateSystemFilesForm;
		public UpdateWizard_UpdateUserDataFiles updateUserDataFilesForm;
		public UpdateWizard_RunSetup runSetup;
		public UpdateWizard_Download downloadForm;
		public UpdateWizard_UnzipFile unzipFileForm;
		public UpdateWizard_UpgradeNotAllowed upgradeNotAllowedForm;
		public UpdateWizard_Problem problemForm;
		public UpdateWizard_Congrats congratsForm;

		// UpdateWizardForm Controls
		public PictureBox pictureBoxTop;
		/// <summary>
		/// These controls belong to the host form. SetVariables hands the same references to every
		/// step, so a change made by one step is still there in the next.
		/// </summary>
		public Panel panelLeftSide;
		public Panel panelDetails;
		public Label labelTitle;
		public Panel panelLine1;
		public Label labelDescription;
		public Label labelCurrentProcess;
		public Panel panelLine5;
		public Button buttonBack;
		public Button buttonNext;
		public CheckBox checkBoxOpenProgram;
		public Button button1;
		public ProgressBar progressBar;
		
		// Loggers
		public ErrorLogger errorLogger = new ErrorLogger();

		// Module-level Variables
		public Point currentLocation = new Point( 0, 0 ); 
		/// <summary>
		/// SetUpgradeVariables fills these flags, and IsNewerVersionAvailable also overwrites
		/// eligibleForUpgrade.
		/// </summary>
		public bool upgradeNeeded = false;
		public bool eligibleForUpgrade = false;
		public bool isCancelling = false;
		public String message = "";
		public String errorMessage = "";
		public String buttonText_Back = "<< &Back";
		public String buttonText_Next = "&Next >>";
		public String buttonText_Finish = "&Finish";
		public String defaultDownloadFolderName = "C:\\Temp\\EasyOrganizerSuite\\";
		/// <summary>
		/// Navigation pair: formType_From is the step Back returns to and formType_To the step
		/// meant to follow. Each Open method sets both on the new step after SetVariables has
		/// copied the caller's values.
		/// </summary>
		public UpdateWizardFormType formType_From = UpdateWizardFormType.None;
		public UpdateWizardFormType formType_To = UpdateWizardFormType.None;
		public char[] charDashDelimiter;
		public char[] charPeriodDelimiter;
		public char[] charSpecialDelimiter;
		public char[] charSlashDelimiter;
		public String dashDelimiter = "-";
		public String periodDelimiter = ".";
		public String specialDelimiter = "x;x";
		public String slashDelimiter = "-";
		public int currentModuleID = 1;
		
		/// <summary>
		/// SetVariables copies latestVersion to each new step. IsNewerVersionAvailable refreshes
		/// hasProblem from the update manager.
		/// </summary>
		public String latestVersion = "";
		public bool hasProblem = false;

		// Purpose: Components collection object needed for setting the LicenseContext
		public System.ComponentModel.Container components = null;
	
		#endregion

		#region User Defined Form-Level Methods
		/// <summary>
		/// SetControls
		/// Set control values and visibility 
		/// </summary>
		public virtual void SetControls()
		{
			
			// Set Form Panels
			if( buttonBack != null )
			{
				// Default step layout: both buttons enabled and the process label shown. Each
				// control is null-checked because a step may not yet hold the host's controls. The
				// Congrats override disables Back and shows the checkbox instead.
				buttonBack.Enabled = true;
			}
			if( buttonNext != null )
			{
				buttonNext.Enabled = true;
			}
			if( labelCurrentProcess != null )
			{
				labelCurrentProcess.Visible = true;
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
		/// HideControls
		/// Hides current user controls 
		/// </summary>
		public virtual void HideControls()
		{
			// Make sure the user cannot see the checkbox prompt anymore
			labelCurrentProcess.Visible = false;

			// Refresh
			Refresh();
		}

	
		#endregion

		#region Events
		/// <summary>
		/// Form_Load
		/// Executes when the module loads 
		/// </summary>
		public virtual void Form_Load( System.Object sender, System.EventArgs e )
		{
			// InitializeVariables runs first so the step's own state exists before SetControls and
			// SetTitles fill the shared controls, and layout comes last. An exception in any call
			// is logged, and the calls after it are skipped.
			try
			{
				// Find specific variables in the main form
				InitializeVariables();

				// Set field values and visibility
				SetControls();

				// Set specific form titles
				SetTitles();	
				
				// Set form resize events
				Form_Resize( sender, e );
			}
			catch( Exception ex )
			{
				errorLogger.LogError( MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex );
			}
		}

		/// <summary>
		/// Form_Resize
		/// Resizes module to fit user's screen resolution
		/// </summary>
		public virtual void Form_Resize( Object sender, EventArgs e )
		{
			try
			{
				// This wrapper adds only logging, so a null control inside panelDetails_Resize is
				// logged rather than thrown to the caller.
				panelDetails_Resize( sender, e );
			}
			catch( Exception ex )
			{
				errorLogger.LogError( MODULENAME, "Form_Resize()", ex.Message, ex.StackTrace, ex );
			}
		}


		/// <summary>
		/// Form_Closing event
		/// Closes the form
		/// </summary>
		public virtual void Form_Closing( System.Object sender, CancelEventArgs e )
		{
			// The cancel arguments are not used. Close closes the host form if one is set.
			this.Close();
		}

		
		
		
		

		/// <summary>
		/// buttonBack_Click
		/// Goes to the previous form to display 
		/// </summary>
		public virtual void buttonBack_Click( Object sender, EventArgs e )
		{
			// With no previous step recorded, Back works as cancel and closes the wizard.
			if( formType_From == UpdateWizardFormType.None )
			{
				this.Close();
			}
			else
			{
				OpenPreviousForm();
			}
		}


		/// <summary>
		/// buttonNext_Click
		/// Validates the form, then closes the update wizard dialog box 
		/// </summary>
		public virtual void buttonNext_Click( Object sender, EventArgs e )
		{
			// The base ValidateForm always returns true, so by default Next closes the wizard.
			// Steps such as the backup step override this handler to advance instead.
			bool success = ValidateForm();
			if( success )
			{
				this.Close();
			}
		}

		
		

		#endregion
		
		#region Modules

		private void pictureBoxTop_DoubleClick( Object sender, EventArgs e )
		{
			// Test hook: if the user confirms with OK, an unhandled NullReferenceException is
			// thrown on purpose. Cancel does nothing.
			string message = "This will throw a NullReferenceException.  This is used for testing purposes only.  If you press the OK button, the program will abruptly end and you will lose any and all unsaved data.  Proceed at your own risk.";
			string caption = "TEST NullReferenceException";
			DialogResult dgr = MessageBox.Show( updateWizardForm, message, caption, MessageBoxButtons.OKCancel );
			if( dgr == DialogResult.OK )
			{
				throw new NullReferenceException();
			}
		}


		private void button1_Click(object sender, System.EventArgs e)
		{
			// Runs MsiExec from the system directory with /x, this product code and /qn in a
			// hidden window. Start returns without waiting for the process to end.
			string productCode = "{615BFDB4-18F6-4F0D-9057-3FF1235E60A4}";

			System.Diagnostics.Process proc = new System.Diagnostics.Process();
			proc.StartInfo.FileName = System.Environment.SystemDirectory + "\\MsiExec.exe";
			proc.StartInfo.Arguments = "/x " + productCode + " /qn ";
			proc.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
			proc.Start();
		}
		
		#endregion



		#region Command Modules

		/// <summary>
		/// panelDetails_Resize
		/// Resizes form to fit the user's screen resolution
		/// </summary>
		public virtual void panelDetails_Resize( object sender, System.EventArgs e )
		{
			// Places labelCurrentProcess offset pixels below panelLine1 and ends it offset pixels
			// short of panelDetails' right client edge. Example: panelLine1 Top 40 and Height 2
			// give Top 51, and client width 400 with Left 16 gives Width 375. Nothing here is
			// null-checked.
			int offset = 9;
			
			// Align controls on the Update Wizard General Control
			labelCurrentProcess.Top = panelLine1.Top + panelLine1.Height + offset;
			labelCurrentProcess.Width = panelDetails.ClientSize.Width - offset - labelCurrentProcess.Left;
				
			Refresh();
		}

		#endregion

		#region Methods
		#region Form Initializers/Reintializers/Resetters

		/// <summary>
		/// InitializeVariables
		/// Initializes variables that determine the wizard forms path 
		/// </summary>
		public virtual void InitializeVariables()
		{
			// The base version only loads the upgrade flags. The backup and congrats overrides
			// replace it entirely to set currentFormType and do not call it.
			SetUpgradeVariables();
		}


		/// <summary>
		/// SetUpgradeVariables
		/// Checks if upgrade is needed 
		/// </summary>
		public void SetUpgradeVariables()
		{
			if( updateManager != null )
			{
				// Eligibility is requested only when an upgrade is needed; otherwise
				// eligibleForUpgrade keeps its earlier value, which is false by default.
				upgradeNeeded = updateManager.isUpgradeNeeded();
				if( upgradeNeeded )
				{
					eligibleForUpgrade = updateManager.isEligibleForUpgrade();
				}
			}			
		}

		#endregion

		#region Controller Methods
		/// <summary>
		///	Sets up the code delimiter so users can update codes in database
		/// </summary>
		public void SetDelimiters()
		{
			charPeriodDelimiter = periodDelimiter.ToCharArray();
			charDashDelimiter = dashDelimiter.ToCharArray();
			// The string "x;x" becomes three single characters, so splitting with
			// charSpecialDelimiter breaks on any 'x' or ';', not on the whole three-character
			// sequence.
			charSpecialDelimiter = specialDelimiter.ToCharArray();
			charSlashDelimiter = slashDelimiter.ToCharArray();
		}

		/// <summary>
		///	Refreshes the module 
		/// </summary>
		public void Refresh()
		{
			// Repaints only through the host form; with no host set this does nothing.
			if( updateWizardForm != null )
			{
				updateWizardForm.Refresh();
			}
		}

		/// <summary>
		/// SetTitles
		/// Sets the titles of the browser form 
		/// </summary>
		public virtual void SetTitles()
		{
			Refresh();
		}


		/// <summary>
		/// ValidateForm
		/// Validate if the current form is validated 
		/// </summary>
		public virtual bool ValidateForm()
		{
			// The base never fills message, so it shows nothing and returns true. Overrides supply
			// the real checks and can report a failure through the update manager's message box.
			bool success = true;
			string message = "";

			if( message != "" )
			{
				if( updateManager != null )
				{
					updateManager.DisplayMessage( message, MessageBoxButtons.OK );
				}
			}

			return success;
		}
		#endregion
		


		#region Open Forms in Wizard
		public void OpenWelcome()
		{
			if( welcomeForm != null )
			{
				welcomeForm = null;
			}
			// The welcome step receives the host form through its constructor. Unlike the other
			// Open methods, its from and to values are not set here, so it keeps whatever
			// SetVariables copied from the caller.
			welcomeForm = new UpdateWizard_Welcome( currentModuleID, updateWizardForm );
			SetVariables( welcomeForm );
			currentUpdateWizard = welcomeForm;
			welcomeForm.Form_Load( new System.Object(), new System.EventArgs() );
		}


		// After UpdateWizard_Download Form
		public void OpenBackupUserDataFiles()
		{
			// Passes the caller's currentFormType as the from value, so Back on the backup step
			// returns to the step that opened it, with UpdateSystemFiles as the intended next
			// step.
			UpdateWizardFormType formType_From = this.currentFormType;
			UpdateWizardFormType formType_To = UpdateWizardFormType.UpdateSystemFiles;
			OpenBackupUserDataFiles( formType_From, formType_To );
		}


		public void OpenBackupUserDataFiles( UpdateWizardFormType formType_From, UpdateWizardFormType formType_To )
		{
			// The old instance is only dropped. Each visit builds a new step, so state held by the
			// previous one is lost except for what SetVariables copies.
			if( backupUserDataFilesForm != null )
			{
				backupUserDataFilesForm = null;
			}
			backupUserDataFilesForm = new UpdateWizard_BackupUserDataFiles( currentModuleID );
			// SetVariables runs before the two assignments below, so the explicit arguments
			// replace the navigation values copied from the caller.
			SetVariables( backupUserDataFilesForm );
			backupUserDataFilesForm.formType_From = formType_From;
			backupUserDataFilesForm.formType_To = formType_To;
			currentUpdateWizard = backupUserDataFilesForm;
			// Form_Load is called directly with placeholder sender and event arguments. It runs
			// the new step's InitializeVariables, SetControls, SetTitles and resize against the
			// shared controls.
			backupUserDataFilesForm.Form_Load( new System.Object(), new System.EventArgs() );
		}


		// After UpdateWizard_Download Form
		public void OpenUnzipFile()
		{
			// Unlike its siblings, this takes the from value from this step's formType_To field
			// rather than from currentFormType.
			UpdateWizardFormType formType_From = this.formType_To;
			UpdateWizardFormType formType_To = UpdateWizardFormType.Unzip;
			OpenUnzipFile( formType_From, formType_To );
		}


		public void OpenUnzipFile( UpdateWizardFormType formType_From, UpdateWizardFormType formType_To )
		{
			if( unzipFileForm != null )
			{
				unzipFileForm = null;
			}
			unzipFileForm = new UpdateWizard_UnzipFile( currentModuleID );
			SetVariables( unzipFileForm );
			unzipFileForm.formType_From = formType_From;
			unzipFileForm.formType_To = formType_To;
			currentUpdateWizard = unzipFileForm;
			unzipFileForm.Form_Load( new System.Object(), new System.EventArgs() );
		}


		// After UpdateWizard_UnzipFile Form
		public void OpenRunSetup()
		{
			UpdateWizardFormType formType_From = this.currentFormType;
			UpdateWizardFormType formType_To = UpdateWizardFormType.RunSetup;
			OpenRunSetup( formType_From, formType_To );
		}


		public void OpenRunSetup( UpdateWizardFormType formType_From, UpdateWizardFormType formType_To )
		{
			if( runSetup != null )
			{
				runSetup = null;
			}
			runSetup = new UpdateWizard_RunSetup( currentModuleID );
			SetVariables( runSetup );
			runSetup.formType_From = formType_From;
			runSetup.formType_To = formType_To;
			currentUpdateWizard = runSetup;
			runSetup.Form_Load( new System.Object(), new System.EventArgs() );
		}


		// After UpdateWizard_UpdateSystemFiles Form
		public void OpenDownload()
		{
			UpdateWizardFormType formType_From = this.currentFormType;
			// Default chain set by the parameterless Open methods: Download leads to
			// BackupUserDataFiles, then UpdateSystemFiles, then UpdateUserDataFiles, then
			// UpdateThreadCharts.
			UpdateWizardFormType formType_To = UpdateWizardFormType.BackupUserDataFiles;
			OpenDownload( formType_From, formType_To );
		}


		public void OpenDownload( UpdateWizardFormType formType_From, UpdateWizardFormType formType_To )
		{
			if( downloadForm != null )
			{
				downloadForm = null;
			}
			downloadForm = new UpdateWizard_Download( currentModuleID );
			SetVariables( downloadForm );
			downloadForm.formType_From = formType_From;
			downloadForm.formType_To = formType_To;
			currentUpdateWizard = downloadForm;
			downloadForm.Form_Load( new System.Object(), new System.EventArgs() );
		}


		// After UpdateWizard_BackupUserDataFiles Form
		public void OpenUpdateSystemFiles()
		{
			UpdateWizardFormType formType_From = this.currentFormType;
			UpdateWizardFormType formType_To = UpdateWizardFormType.UpdateUserDataFiles;
			OpenUpdateSystemFiles( formType_From, formType_To );
		}


		public void OpenUpdateSystemFiles( UpdateWizardFormType formType_From, UpdateWizardFormType formType_To )
		{
			if( updateSystemFilesForm != null )
			{
				updateSystemFilesForm = null;
			}
			updateSystemFilesForm = new UpdateWizard_UpdateSystemFiles( currentModuleID );
			SetVariables( updateSystemFilesForm );
			updateSystemFilesForm.formType_From = formType_From;
			updateSystemFilesForm.formType_To = formType_To;
			currentUpdateWizard = updateSystemFilesForm;
			updateSystemFilesForm.Form_Load( new System.Object(), new System.EventArgs() );
		}


		// After UpdateWizard_UpdateSystemFiles Form
		public void OpenUpdateUserDataFiles()
		{
			UpdateWizardFormType formType_From = this.currentFormType;
			UpdateWizardFormType formType_To = UpdateWizardFormType.UpdateThreadCharts;
			OpenUpdateUserDataFiles( formType_From, formType_To );
		}


		public void OpenUpdateUserDataFiles( UpdateWizardFormType formType_From, UpdateWizardFormType formType_To )
		{
			if( updateUserDataFilesForm != null )
			{
				updateUserDataFilesForm = null;
			}
			updateUserDataFilesForm = new UpdateWizard_UpdateUserDataFiles( currentModuleID );
			SetVariables( updateUserDataFilesForm );
			updateUserDataFilesForm.formType_From = formType_From;
			updateUserDataFilesForm.formType_To = formType_To;
			currentUpdateWizard = updateUserDataFilesForm;
			updateUserDataFilesForm.Form_Load( new System.Object(), new System.EventArgs() );
		}


		// Can be from any form
		public void OpenUpgradeNotAllowed()
		{
			UpdateWizardFormType formType_From = this.currentFormType;
			UpdateWizardFormType formType_To = UpdateWizardFormType.UpgradeNotAllowed;
			OpenUpgradeNotAllowed( formType_From, formType_To );
		}


		public void OpenUpgradeNotAllowed( UpdateWizardFormType formType_From, UpdateWizardFormType formType_To )
		{
			if( upgradeNotAllowedForm != null )
			{
				upgradeNotAllowedForm = null;
			}
			upgradeNotAllowedForm = new UpdateWizard_UpgradeNotAllowed( currentModuleID );
			SetVariables( upgradeNotAllowedForm );
			upgradeNotAllowedForm.formType_From = formType_From;
			upgradeNotAllowedForm.formType_To = formType_To;
			currentUpdateWizard = upgradeNotAllowedForm;
			upgradeNotAllowedForm.Form_Load( new System.Object(), new System.EventArgs() );
		}


		// Can be from any form
		public void OpenProblem( string message, UpdateWizardFormType formType_From, UpdateWizardFormType formType_To )
		{
			if( problemForm != null )
			{
				problemForm = null;
			}
			problemForm = new UpdateWizard_Problem( currentModuleID );
			SetVariables( problemForm );
			// Set after SetVariables, so the given text replaces the caller's message that
			// SetVariables copied.
			problemForm.message = message;
			problemForm.formType_From = formType_From;
			problemForm.formType_To = formType_To;
			currentUpdateWizard = problemForm;
			problemForm.Form_Load( new System.Object(), new System.EventArgs() );
		}


		// After UpdateWizard_Download Form
		public void OpenCongrats( UpdateWizardFormType formType_From )
		{
			if( congratsForm != null )
			{
				congratsForm = null;
			}
			congratsForm = new UpdateWizard_Congrats( currentModuleID );
			SetVariables( congratsForm );
			
			// Only the from value is a parameter here; the to value comes from this step's own
			// formType_To field.
			congratsForm.message = this.message;
			congratsForm.formType_From = formType_From;
			congratsForm.formType_To = formType_To;
			currentUpdateWizard = congratsForm;
			congratsForm.Form_Load( new System.Object(), new System.EventArgs() );
		}

		#endregion

		#region Navigational Modules

		/// <summary>
		/// OpenPreviousForm()
		/// Opens the previous form
		/// </summary>
		public void OpenPreviousForm()
		{
			// Maps the recorded previous step to its Open method. Welcome, backup, system-file and
			// user-data steps use their default navigation, while UpgradeNotAllowed, Problem and
			// Congrats get this step as their from value. Every other value, including None,
			// Download, Unzip, UpdateThreadCharts, NoUpdates and RunSetup, reopens Welcome.
			switch( formType_From )
			{
				case UpdateWizardFormType.Welcome:
					OpenWelcome();
					break;
				case UpdateWizardFormType.BackupUserDataFiles:
					OpenBackupUserDataFiles();
					break;
				case UpdateWizardFormType.UpdateUserDataFiles:
					OpenUpdateUserDataFiles();
					break;
				case UpdateWizardFormType.UpdateSystemFiles:
					OpenUpdateSystemFiles();
					break;
				case UpdateWizardFormType.UpgradeNotAllowed:
					OpenUpgradeNotAllowed( this.currentFormType, this.formType_To );
					break;
				case UpdateWizardFormType.Problem:
					// A problem step reopened this way gets an empty message string.
					OpenProblem( "", this.currentFormType, this.formType_To );
					break;
				case UpdateWizardFormType.Congrats:
					OpenCongrats( this.currentFormType );
					break;
				default:
					OpenWelcome();
					break;
			}
		}

		/// <summary>
		/// OpenForm( UpdateWizardFormType formToOpen )
		/// Opens the requested form
		/// </summary>
		public void OpenForm( UpdateWizardFormType formToOpen )
		{
			// Same mapping as OpenPreviousForm, but keyed on the requested step. Values without a
			// case, such as Download or RunSetup, open Welcome.
			switch( formToOpen )
			{
				case UpdateWizardFormType.Welcome:
					OpenWelcome();
					break;
				case UpdateWizardFormType.BackupUserDataFiles:
					OpenBackupUserDataFiles();
					break;
				case UpdateWizardFormType.UpdateUserDataFiles:
					OpenUpdateUserDataFiles();
					break;
				case UpdateWizardFormType.UpdateSystemFiles:
					OpenUpdateSystemFiles();
					break;
				case UpdateWizardFormType.UpgradeNotAllowed:
					OpenUpgradeNotAllowed( this.currentFormType, this.formType_To );
					break;
				case UpdateWizardFormType.Problem:
					OpenProblem( "", this.currentFormType, this.formType_To );
					break;
				case UpdateWizardFormType.Congrats:
					OpenCongrats( this.currentFormType );
					break;
				default:
					OpenWelcome();
					break;
			}
		}
		#endregion

		#region Set Variables Modules

		/// <summary>
		/// SetVariables( IUpdateWizard currentWizard )
		/// Passes control variables to the next form to open
		/// </summary>
		public void SetVariables( IUpdateWizard currentWizard )
		{
			// A null step is ignored and nothing is copied.
			if( currentWizard != null )
			{
				// Variables
				currentWizard.formType_From = formType_From;
				currentWizard.formType_To = formType_To;

				// UpdateWizard Controls
				currentWizard.pictureBoxTop = pictureBoxTop;
				currentWizard.panelLeftSide = panelLeftSide;
				currentWizard.panelDetails = panelDetails;
				currentWizard.buttonBack = buttonBack;
				currentWizard.buttonNext = buttonNext;
				currentWizard.labelCurrentProcess = this.labelCurrentProcess;
				currentWizard.labelDescription = this.labelDescription;
				currentWizard.labelTitle = this.labelTitle;
				currentWizard.panelLine1 = this.panelLine1;
				currentWizard.panelLine5 = this.panelLine5;
				currentWizard.progressBar = this.progressBar;
				currentWizard.checkBoxOpenProgram = checkBoxOpenProgram;
				currentWizard.currentModuleID = currentModuleID;
				currentWizard.latestVersion = this.latestVersion;
				currentWizard.message = this.message;
				currentWizard.updateWizardForm = this.updateWizardForm;
				// After this the host form's updateWizard refers to the new step instead of the
				// caller.
				if( updateWizardForm != null )
				{
					updateWizardForm.updateWizard = currentWizard;
				}				
				
				currentWizard.updateManager = this.updateManager;
				currentWizard.currentUpdateWizard = currentWizard;
			}			
		}

		#endregion

		#region Progress Bar Modules

		public void InitializeProgressBar( String text, int minimum, int maximum, int step )
		{
			if( progressBar != null )
			{
				// Range and step are set before Value, so setting Value to minimum falls inside
				// the new range. Example: minimum 0, maximum 100 and step 1 give an empty bar
				// ready for UpdateProgressBar values 0 to 100. The label is cut to 376 by 16
				// pixels while the bar is shown.
				progressBar.Minimum = minimum;
				progressBar.Maximum = maximum;
				progressBar.Step = step;
				progressBar.Value = minimum;
				progressBar.Visible = true;
			}
			if( labelCurrentProcess != null )
			{
				labelCurrentProcess.Size = new System.Drawing.Size( 376, 16 );
				labelCurrentProcess.Text = text;
			}
			Refresh();
		}


		public void UpdateProgressBar( String text, int percentDone )
		{
			if( labelCurrentProcess != null )
			{
				labelCurrentProcess.Text = text;
			}
			Refresh();
			if( progressBar != null )
			{
				// percentDone must lie within the Minimum and Maximum set by
				// InitializeProgressBar, or ProgressBar throws ArgumentOutOfRangeException. By
				// then the label text has already changed.
				progressBar.Value = percentDone;
			}
		}


		public void TerminateProgressBar()
		{
			if( progressBar != null )
			{
				// Zeroing the range and hiding the bar undoes InitializeProgressBar, and the label
				// gets back its 104-pixel height.
				progressBar.Minimum = 0;
				progressBar.Maximum = 0;
				progressBar.Step = 0;
				progressBar.Value = 0;
				progressBar.Visible = false;
			}
			if( labelCurrentProcess != null )
			{
				labelCurrentProcess.Size = new System.Drawing.Size( 376, 104 );
			}
			Refresh();
		}
		#endregion

		#region File Methods

		public bool ValidateFileExistence( String filePath, String fileName )
		{
			bool isExisting = false;
			if( updateManager != null )
			{
				// Path and name are joined with no separator, so filePath must end with a
				// backslash, as in "C:\Dir\" plus "a.exe". The result is false when no update
				// manager is set.
				if( updateManager.IsExistingFile( filePath + fileName ) )
				{
					isExisting = true;
				}
			}
			return isExisting;
		}

		public bool RunFile( String filePath, String fileName, String arguments, bool hidden, bool waitForExit )
		{
			bool success = false;
			
			// Start the child process.
			System.Diagnostics.Process proc = new System.Diagnostics.Process();
			// The process object is disposed in finally whether or not Start succeeds. An
			// exception from Start leaves the method before success is set, so any value that is
			// returned is true.
			try
			{

			// Run the file with parameters
			proc.StartInfo.FileName = filePath + fileName;
			proc.StartInfo.Arguments = arguments;
			if( hidden )
			{
				proc.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
			}
			proc.Start();
			
			if( waitForExit )
			{
				// With waitForExit set, the calling thread blocks until the child process ends, so
				// a call from a button handler freezes the wizard meanwhile.
				proc.WaitForExit();
			}
			}
			finally
			{
				proc.Dispose();
			}

			success = true;
			return success;
		}

		#endregion

		#region Application Methods
		public String GetProductCode( int productCodeType )
		{
			// This and the accessors below forward to updateManager and return an empty string, or
			// null for the data row, when it is not set.
			String productCode = "";
			if( updateManager != null )
			{
				productCode = updateManager.GetProductCode( productCodeType );
			}
			return productCode;
		}

		/// <summary>
		/// FormatDate()
		/// Formats the date passed in into a var char format
		/// </summary>
		public string FormatDate( System.DateTime dateTime )
		{
			// Parts are not zero-padded and come in month/day/year order: month 3 and day 5 give
			// "3/5/" followed by the full year.
			string varCharDate = "";

			// String representations
			string month = dateTime.Month.ToString();
			string day = dateTime.Day.ToString();
			string year = dateTime.Year.ToString();

			// Format the day
			varCharDate = month + "/" + day + "/" + year;
			return varCharDate;
		}
		
		/// <summary>
		/// Identify if the string value can be a number
		/// </summary>
		public bool IsNumber( string strNumber )
		{
			try
			{
				// Convert.ToInt32 throws FormatException for text such as "1a" or "", and
				// OverflowException beyond the Int32 range, and both give false. A null string
				// converts to 0, so null gives true.
				int testInt = Convert.ToInt32( strNumber );
				return true;
			}
			catch
			{
				return false;
			}
		}


		/// <summary>
		/// Gets the current version
		/// </summary>
		public String GetUserVersion()
		{
			String version = "";
			if( updateManager != null )
			{
				version = updateManager.GetUserVersion();
			}
			return version;
		}


		/// <summary>
		/// Gets the current build number
		/// </summary>
		public String GetUserBuild()
		{
			String build = "";
			if( updateManager != null )
			{
				build = updateManager.GetUserBuild();
			}
			return build;
		}


		/// <summary>
		/// IsNewerVersionAvailable()
		/// Identifies if there is an updated version
		/// </summary>
		public bool IsNewerVersionAvailable()
		{
			bool isNewerVersionAvailable = false;
			// Only the first period-separated component is compared. User "2.5" against latest
			// "3.0" compares 2 with 3 and returns true; "3.1" against "3.9" compares 3 with 3 and
			// returns false.
			int numIndex = 0;
			String userVersion = this.GetUserVersion();

			if( updateManager != null )
			{
				bool hasUpdates = updateManager.isUpdateAvailable();

				hasProblem = updateManager.hasProblem;
										
				// When the manager reports a problem, its errorMessage is copied and false is
				// returned without comparing versions.
				if( !hasProblem )
				{
					
					String[] usrVersions = userVersion.Split( this.charPeriodDelimiter );
					String[] latVersions = updateManager.latestVersion.Split( this.charPeriodDelimiter );

					// Check if the initial version component is a number or not
					if( this.IsNumber( usrVersions[numIndex] ) && this.IsNumber( latVersions[numIndex] ) )
					{
						if( Convert.ToInt32( usrVersions[numIndex] ) < Convert.ToInt32( latVersions[numIndex] ) )
						{
							isNewerVersionAvailable = true;
						}
					}
					// eligibleForUpgrade comes from the manager whether or not a newer version was
					// found.
					this.eligibleForUpgrade = updateManager.isUpdateAllowed;
				}
				else
				{
					this.errorMessage = updateManager.errorMessage;
				}
			}
			return isNewerVersionAvailable;
		}

		
		/// <summary>
		///	GetProgramName()
		///	Returns program name
		/// </summary>
		public String GetProgramName()
		{
			String programName = "";
			if( updateManager != null )
			{
				programName = updateManager.GetProgramName();
			}
			return programName;
		}
		
		
		/// <summary>
		///	GetWebsite_DownloadUpgrade()
		///	Returns url to download upgrade
		/// </summary>
		public String GetWebsite_DownloadUpgrade()
		{
			String downloadUpgrade_Url = "";
			if( updateManager != null )
			{
				downloadUpgrade_Url = updateManager.GetWebsite_DownloadUpgrade();
			}
			return downloadUpgrade_Url;
		}


		/// <summary>
		///	GetWebsiteHomeUrl()
		///	Returns url to website home page
		/// </summary>
		public String GetWebsiteHomeUrl()
		{
			String websiteHomeUrl = "";
			if( updateManager != null )
			{
				websiteHomeUrl = updateManager.GetWebsiteHomeUrl();
			}
			return websiteHomeUrl;
		}

		
		/// <summary>
		///	GetFileName()
		///	Returns the formated file name for the file the user will download
		/// </summary>
		public String GetFileName( String valueName )
		{
			String fileName = "";
			if( updateManager != null )
			{ 
				fileName = updateManager.GetFileName( valueName );
			}
			return fileName; 
		}

		/// <summary>
		///	GetServiceAgreementActivationKey()
		///	Gets the corresponding service agreement activation key label for the module name
		/// </summary>
		public String GetServiceAgreementActivationKey()
		{
			string moduleActivationKey = "";
			if( updateManager != null )
			{
				// Calls GetModuleName with currentModuleID, so the result equals what
				// GetModuleName() returns.
				moduleActivationKey = updateManager.GetModuleName( currentModuleID );
			}
			return moduleActivationKey;
		}

		
		/// <summary>
		///	GetModuleDataRow()
		///	Gets the data row with column names and descriptions of how to update to new version
		/// </summary>
		public DataRow GetModuleDataRow()
		{
			DataRow moduleDataRow = null;
			if( updateManager != null )
			{
				moduleDataRow = updateManager.GetModuleDataRow( currentModuleID );
			}
			return moduleDataRow;
		}
		

		/// <summary>
		///	GetModuleName()
		///	Gets the name of the module
		/// </summary>
		public String GetModuleName()
		{
			string moduleName = "";
			if( updateManager != null )
			{
				moduleName = updateManager.GetModuleName( currentModuleID );
			}
			return moduleName;
		}


		/// <summary>
		///	GetModuleDescription()
		///	Gets the description of the module
		/// </summary>
		public String GetModuleDescription()
		{
			string moduleDescription = "";
			if( updateManager != null )
			{
				moduleDescription = updateManager.GetModuleDescription( currentModuleID );
			}
			return moduleDescription;
		}

		
		/// <summary>
		///	GetAutoBackup_Directory()
		///	Gets the auto backup directory
		/// </summary>
		public String GetAutoBackup_Directory()
		{
			String directory = "";

			// A new Preference is loaded on every call, and AutoBackup_Directory is read whatever
			// Load returns.
			Preference preference = new Preference();
			bool success = preference.Load();
			directory = preference.AutoBackup_Directory;
			
			// Clean memory reference
			preference = null;
			
			return directory;
		}

		/// <summary>
		///	GetDirectory_Program()
		///	Gets the program directory
		/// </summary>
		public String GetDirectory_Program()
		{
			String directory = "";
			
			// GetDirectory_Program and GetFile_Program each load their own Config_System. The
			// congrats step joins the two results by plain concatenation, so the directory value
			// needs a trailing separator.
			Config_System configSystem = new Config_System();
			bool success = configSystem.Load();
			directory = configSystem.Directory_Program;

			// Clean memory reference
			configSystem = null;
			
			return directory;
		}

		/// <summary>
		///	GetFile_Program()
		///	Gets the program launcher file
		/// </summary>
		public String GetFile_Program()
		{
			String file = "";
			
			Config_System configSystem = new Config_System();
			bool success = configSystem.Load();
			file = configSystem.File_Program;

			// Clean memory reference
			configSystem = null;

			return file;
		}


		
		/// <summary>
		/// Close
		/// </summary>
		public void Close()
		{
			// Closing goes through the host form; with no host set this does nothing.
			if( updateWizardForm != null )
			{
				updateWizardForm.Close();
			}
		}		
		#endregion
	
	
		#endregion
	}
}
