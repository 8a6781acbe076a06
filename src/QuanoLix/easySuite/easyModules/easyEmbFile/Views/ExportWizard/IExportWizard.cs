/*
 * Base class shared by every export wizard page. It holds the export state (tree nodes, file path
 * and name, file type, page types), references to the host form, the export manager and the shared
 * controls, and the virtual hooks that pages override. To navigate, one page creates the next page
 * object and calls SetVariables, which hands over state and controls and repoints the host form at
 * the new page; it then calls that page's Form_Load. formType_From records which page opened the
 * current one, and Back uses it. ExportData runs the export and picks the Congratulations or
 * Problem page.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;



namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ExportWizard
{
	using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ExportController;
	using QuanoLix.easySuite.Controllers.Logger;

	public class IExportWizard
	{
		private const string MODULENAME = "IExportWizard.cs";



	//*************************************
	//   Nested Declarations
	//*************************************
	#region Nested Declarations

		public enum ExportWizardFormType
		{
			/// <summary>
			/// None is the start value of currentFormType and of both from/to fields; Back does
			/// nothing while formType_From is None.
			/// </summary>
			None = 0,
			SelectFile = 1,
			SelectFolder = 2,
			SelectFileType = 3,
			Problem = 4,
			Congratulations = 5
		}


	#endregion





	//*************************************
	//   Public Variables
	//*************************************
	#region Public Variables

		public ErrorLogger errorLogger = new ErrorLogger();


		public const int INFO_CHARTNAME = 0;
		public const int INFO_CHARTSETNAME = 1;
		public const int INFO_CHARTDESIGNEDBY = 2;
		public const int INFO_CHARTCOMPANY = 3;
		public const int INFO_CHARTCOPYRIGHT = 4;
		public const int INFO_CHARTNOTES = 5;

		/// <summary>
		/// Copied from page to page by SetVariables. Every call made through it in these pages is
		/// null-checked, so without it no export, dialog or message happens.
		/// </summary>
		public ExportManager exportManager;
		public ExportWizardForm exportWizardForm;
		/// <summary>
		/// Points to the active page; SetVariables sets it on a new page to that page itself.
		/// </summary>
		public IExportWizard currentExportWizard;
		public TreeNodeCollection treeNodes;
		public Form mdiParent;


		public System.Drawing.Point currentLocation = new System.Drawing.Point(0,0);

		/// <summary>
		/// filePath starts as an empty string so ExportData skips the export until a path is
		/// stored; fileName starts null.
		/// </summary>
		public string filePath = "";
		public string fileName;
		public string fileExtension;

		/// <summary>
		/// CSV is the default until a radio button handler or the export manager's GetFileType
		/// changes it.
		/// </summary>
		public ExportManager.FileType fileType = ExportManager.FileType.CSV;

		public string defaultFileName = "easyEmbFileData";

		public bool isCancelling = false;

		/// <summary>
		/// Each page's InitializeVariables sets its own type; SetVariables copies it into the next
		/// page's formType_From.
		/// </summary>
		public IExportWizard.ExportWizardFormType currentFormType = IExportWizard.ExportWizardFormType.None;

		/// <summary>
		/// Page objects created by the open methods and kept on the page that opened them.
		/// </summary>
		public ExportWizard_SelectFile selectFileForm;
		public ExportWizard_Congratulations congratulationsForm;
		public ExportWizard_Problem problemForm;

		public string message = "";
		public int errorCode = 0;
		public string errorMessage = "";

		/// <summary>
		/// The ampersand marks the keyboard mnemonic letter in WinForms button text.
		/// </summary>
		public string buttonText_Back = "<< &Back";
		public string buttonText_Next = "&Next >>";
		public string buttonText_Finish = "&Finish";

		/// <summary>
		/// SetVariables resets formType_To to None at each handover, so openNextForm falls to its
		/// default unless the field has been set since.
		/// </summary>
		public IExportWizard.ExportWizardFormType formType_From = IExportWizard.ExportWizardFormType.None;
		public IExportWizard.ExportWizardFormType formType_To = IExportWizard.ExportWizardFormType.None;

		/// <summary>
		/// SetDelimiters turns these strings into char arrays, and a multi-character string becomes
		/// an array of its separate characters.
		/// </summary>
		public string dashDelimiter = "-";
		public string specialDelimiter = "x;x";
		public string slashDelimiter = "-";
		public char[] charDashDelimiter;
		public char[] charSpecialDelimiter;
		public char[] charSlashDelimiter;

		public string[] infoArray;

		public int currentModuleID = 0;

		/// <summary>
		/// Pixel gaps used by the Form_Resize layouts.
		/// </summary>
		public int heightMargin = 10;
		public int widthMargin = 10;





		#region Side Panel

			public System.Windows.Forms.PictureBox pictureBoxTop;
			public System.Windows.Forms.Panel panelLeftSide;

		#endregion

		#region Fields

			/// <summary>
			/// These controls belong to the host form. Pages hold them by reference, through
			/// SetVariables, InitializeCommonControls or a constructor, so a change made by one
			/// page shows on the shared form.
			/// </summary>
			public System.Windows.Forms.Panel panelDetails;

				public System.Windows.Forms.Label labelTitle;
				public System.Windows.Forms.Panel panelLine1;
				public System.Windows.Forms.Label labelDescription;
				public System.Windows.Forms.Label labelCurrentProcess;
				public System.Windows.Forms.Panel panelLine5;

				public System.Windows.Forms.Button buttonBack;
				public System.Windows.Forms.Button buttonNext;

				public System.Windows.Forms.Label labelFileName;
				public System.Windows.Forms.TextBox textBoxFileName;
				public System.Windows.Forms.Button buttonBrowse;
				public System.Windows.Forms.ProgressBar progressBar;
				public System.Windows.Forms.RadioButton radioButtonFileType_CSV;
				public System.Windows.Forms.RadioButton radioButtonFileType_TabDelimited;

		#endregion

		public System.ComponentModel.Container components = null;

	#endregion





	//*************************************
	//   Contructor
	//*************************************
	#region Constructor


		public IExportWizard()
		{
		}


		public IExportWizard(int moduleid, easyModule currentmodule)
		{
			// Each parameterized constructor runs SetDelimiters first; the parameterless one
			// leaves the char arrays null.
			SetDelimiters();
			this.currentModuleID = moduleid;
		}


		public IExportWizard(TreeNodeCollection treenodes, int moduleid, System.Drawing.Point location)
		{
			SetDelimiters();
			this.treeNodes = treenodes;
			this.currentModuleID = moduleid;
		}


		public IExportWizard(TreeNodeCollection treenodes, int moduleid, Form mdiparent)
		{
			SetDelimiters();
			this.treeNodes = treenodes;
			this.currentModuleID = moduleid;
			this.mdiParent = mdiparent;
		}


	#endregion



	//*************************************
	//   Event Handlers for Control Events
	//*************************************
	#region Control Event Handlers

		public virtual void Form_Load(Object sender, System.EventArgs e)
		{
			// The base load clears and hides the process label; errors are logged, not rethrown.
			try
			{
				InitializeVariables();

				if (this.labelCurrentProcess != null)
				{
					this.labelCurrentProcess.Text = "";
					this.labelCurrentProcess.Visible = false;
				}
			}
			catch (Exception ex)
			{
				errorLogger.LogError(IExportWizard.MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
			}
		} // end of Form_Load()


		/// <summary>
		/// The base layout places only the process label; see the SelectFile override for the
		/// worked numbers.
		/// </summary>
		public virtual void Form_Resize(Object sender, System.EventArgs e)
		{
			try
			{
				int labelWidth;

				if (this.labelCurrentProcess != null)
				{
					this.labelCurrentProcess.Left = this.widthMargin;

					if (this.panelLine1 != null)
						this.labelCurrentProcess.Top = this.panelLine1.Top + this.panelLine1.Height + this.heightMargin;

					if (this.panelDetails != null)
					{
						labelWidth = this.panelDetails.Width - this.widthMargin - this.labelCurrentProcess.Left;

						this.labelCurrentProcess.MaximumSize = new System.Drawing.Size(labelWidth, 0);
						this.labelCurrentProcess.Width = labelWidth;
					}
				}

			}
			catch (Exception ex)
			{
				errorLogger.LogError(IExportWizard.MODULENAME, "Form_Resize()", ex.Message, ex.StackTrace, ex);
			}
		} // end of Form_Resize()


		public virtual void Form_Closing(Object sender, System.ComponentModel.CancelEventArgs e)
		{
		} // end of Form_Closing()


		public virtual void buttonBack_Click(Object sender, System.EventArgs e)
		{
			// Back does nothing on a page whose formType_From is still None, such as the first
			// page created directly.
			if (this.formType_From == IExportWizard.ExportWizardFormType.None)
				return;

			openPreviousForm();
		}


		public virtual void buttonNext_Click(Object sender, System.EventArgs e)
		{
			// The base validateForm always returns true, so here Next advances unless an override
			// rejects the page.
			bool validForm = validateForm();

			if (validForm == true)
			{
				openNextForm();
			}
		}


		public virtual void buttonBrowse_Click(Object sender, System.EventArgs e)
		{
			string location = "Export As";
			string filter = "Comma Separated Values (*.csv)|*.csv|Tab Delimited (*.txt)|*.txt|All files (*.*)|*.*";
			string filename = "easyEmbFileData.csv";

			if (this.exportManager != null)
			{
				// The export manager's save dialog result replaces fileName and is shown in the
				// text box; without a manager the box shows the earlier fileName.
				this.fileName = this.exportManager.OpenSaveFileDialog(location, filter, filename);
			}

			this.textBoxFileName.Text = this.fileName;
		}


		public virtual void radioButtonFileType_CSV_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.radioButtonFileType_CSV != null)
			{
				// CheckedChanged also fires on the button being unchecked, so only the newly
				// checked button sets fileType.
				if (this.radioButtonFileType_CSV.Checked)
				{
					this.fileType = ExportManager.FileType.CSV;
				}
			}
		}


		public virtual void radioButtonFileType_TabDelimited_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.radioButtonFileType_TabDelimited != null)
			{
				if (this.radioButtonFileType_TabDelimited.Checked)
				{
					this.fileType = ExportManager.FileType.TabDelimited;
				}
			}
		}


	#endregion




	//*************************************
	//   Public functions
	//*************************************
	#region Public Functions

		public virtual void InitializeVariables()
		{
		} // end of InitializeVariables()


		public virtual void SetFormFieldValues()
		{
		} // end of SetFormFieldValues()


		/// <summary>
		/// Fills the char arrays from the delimiter strings; it has to run before those arrays are
		/// read.
		/// </summary>
		public void SetDelimiters()
		{
			this.charDashDelimiter = this.dashDelimiter.ToCharArray();
			this.charSpecialDelimiter = this.specialDelimiter.ToCharArray();
			this.charSlashDelimiter = this.slashDelimiter.ToCharArray();
		} // end of SetDelimiters()


		/// <summary>
		/// In the base version, message stays empty, so nothing is shown and every page is
		/// accepted. Overrides set a message to show it through the export manager and return
		/// false.
		/// </summary>
		public virtual bool validateForm()
		{
			bool validForm = true;
			string message = "";

			if (message != "")
			{
				if (this.exportManager != null)
				{
					this.exportManager.DisplayMessage(null, message, MessageBoxButtons.OK);
				}
			}

			return validForm;
		} // end of validateForm()


		public void openSelectFile()
		{
			// The current page hides its own controls first. SetVariables must run before
			// Form_Load, because the new page's controls, manager and host form are null until
			// copied.
			this.HideControls();

			this.selectFileForm = new ExportWizard_SelectFile(this.treeNodes, this.currentModuleID, this.mdiParent);

			this.SetVariables(this.selectFileForm);
			this.currentExportWizard = this.selectFileForm;

			selectFileForm.Form_Load(new Object(), new System.EventArgs());
		}


		public void openCongratulations()
		{
			this.HideControls();

			this.congratulationsForm = new ExportWizard_Congratulations(this.treeNodes, this.currentModuleID);

			this.SetVariables(this.congratulationsForm);
			this.currentExportWizard = this.congratulationsForm;

			this.congratulationsForm.Form_Load(new Object(), new System.EventArgs());
		}


		public void openProblem(string message, ExportWizardFormType formType_From, ExportWizardFormType formType_To)
		{
			this.HideControls();

			this.problemForm = new ExportWizard_Problem(this.treeNodes, this.currentModuleID);
			// The failure text goes into the new page's message field before the handover and
			// load.
			this.problemForm.message = message;

			this.SetVariables(this.problemForm);
			this.currentExportWizard = this.problemForm;

			this.problemForm.Form_Load(new Object(), new System.EventArgs());
		}


		/// <summary>
		/// Types with no case, such as None, SelectFolder and SelectFileType, fall to the default
		/// and open SelectFile.
		/// </summary>
		public void openPreviousForm()
		{
			switch (this.formType_From)
			{
				case IExportWizard.ExportWizardFormType.SelectFile:
					openSelectFile();
					break;

				case IExportWizard.ExportWizardFormType.Congratulations:
					openCongratulations();
					break;

				case IExportWizard.ExportWizardFormType.Problem:
					openProblem("", this.currentFormType, this.formType_To);
					break;

				default:
					openSelectFile();
					break;
			}
		}


		/// <summary>
		/// Routes on formType_To the same way openPreviousForm routes on formType_From, and also
		/// falls back to SelectFile.
		/// </summary>
		public void openNextForm()
		{
			switch (this.formType_To)
			{
				case IExportWizard.ExportWizardFormType.SelectFile:
					openSelectFile();
					break;

				case IExportWizard.ExportWizardFormType.Congratulations:
					openCongratulations();
					break;

				case IExportWizard.ExportWizardFormType.Problem:
					openProblem("", this.currentFormType, this.formType_To);
					break;

				default:
					openSelectFile();
					break;
			}
		}


		/// <summary>
		/// Hands this page's state and shared controls to the next page and marks it as coming from
		/// this page's type. It also repoints the host form's exportWizard and currentExportWizard
		/// at it. infoArray and the controls are passed by reference, so both pages share the same
		/// objects.
		/// </summary>
		public void SetVariables(IExportWizard currentWizard)
		{
			if (currentWizard != null)
			{
				currentWizard.mdiParent = this.mdiParent;
				currentWizard.formType_From = this.currentFormType;
				currentWizard.formType_To = IExportWizard.ExportWizardFormType.None;

				currentWizard.filePath = this.filePath;
				currentWizard.fileName = this.fileName;
				currentWizard.fileExtension = this.fileExtension;

				currentWizard.infoArray = this.infoArray;

				currentWizard.panelDetails = this.panelDetails;
				currentWizard.buttonBack = this.buttonBack;
				currentWizard.buttonNext = this.buttonNext;
				currentWizard.labelCurrentProcess = this.labelCurrentProcess;
				currentWizard.labelDescription = this.labelDescription;
				currentWizard.progressBar = this.progressBar;

				currentWizard.panelLine1 = this.panelLine1;
				currentWizard.panelLine5 = this.panelLine5;

				if (this.exportWizardForm != null)
				{
					this.exportWizardForm.exportWizard = currentWizard;
					this.exportWizardForm.currentExportWizard = currentWizard;
					this.exportWizardForm.formType_From = this.currentFormType;
					this.exportWizardForm.formType_To = IExportWizard.ExportWizardFormType.None;
				}

				currentWizard.exportManager = this.exportManager;
				currentWizard.exportWizardForm = this.exportWizardForm;
				currentWizard.currentExportWizard = currentWizard;
			}
		} // end of SetVariables()


		/// <summary>
		/// The progress bar starts at minimum, and the process label shrinks to a single 376 by 16
		/// line to make room; TerminateProgressBar restores the 104 height.
		/// </summary>
		public void InitializeProgressBar(string text, int minimum, int maximum, int step)
		{
			if (this.progressBar != null)
			{
				this.progressBar.Minimum = minimum;
				this.progressBar.Maximum = maximum;
				this.progressBar.Step = step;
				this.progressBar.Value = minimum;
				this.progressBar.Visible = true;
			}

			if (this.labelCurrentProcess != null)
			{
				this.labelCurrentProcess.Size = new System.Drawing.Size(376, 16);
				this.labelCurrentProcess.Text = text;
			}
		}


		/// <summary>
		/// percentDone must lie between the bar's Minimum and Maximum or ProgressBar.Value throws.
		/// DoEvents processes pending window messages so the label and bar repaint during a long
		/// run on the UI thread.
		/// </summary>
		public void UpdateProgressBar(string text, int percentDone)
		{
			if (this.labelCurrentProcess != null)
			{
				this.labelCurrentProcess.Text = text;
			}

			if (this.progressBar != null)
			{
				this.progressBar.Value = percentDone;
			}

			Application.DoEvents();
		}


		/// <summary>
		/// Zeroes and hides the bar and gives the process label back its full multi-line height.
		/// </summary>
		public void TerminateProgressBar()
		{
			if (this.progressBar != null)
			{
				this.progressBar.Minimum = 0;
				this.progressBar.Maximum = 0;
				this.progressBar.Step = 0;
				this.progressBar.Value = 0;
				this.progressBar.Visible = false;
			}

			if (this.labelCurrentProcess != null)
			{
				this.labelCurrentProcess.Size = new System.Drawing.Size(376, 104);
			}
		}


		/// <summary>
		/// With an empty filePath it returns false and stays on the current page. Otherwise a
		/// missing export manager counts as a failure and opens the Problem page.
		/// </summary>
		public bool ExportData()
		{
			bool exportSuccess = false;
			string message;

			if (this.filePath != "")
			{
				if (this.exportManager != null)
				{
					exportSuccess = this.exportManager.ExportFile(this.treeNodes, this.filePath, this.fileType);
				}

				if (exportSuccess == true)
				{
					openCongratulations();
				}
				else
				{
					message = "There was a problem exporting the categories and designs from the Available Designs Tree.";
					openProblem(message, IExportWizard.ExportWizardFormType.SelectFile, IExportWizard.ExportWizardFormType.None);
				}
			}
			return exportSuccess;
		} // end of ExportData()


		/// <summary>
		/// Lets a caller supply the four controls every page shares, before pages hand them on
		/// through SetVariables.
		/// </summary>
		public void InitializeCommonControls( Label labeldescription,
											Button buttonback, Button buttonnext,
											Label labelcurrentprocess)
		{
			this.labelDescription = labeldescription;
			this.buttonBack = buttonback;
			this.buttonNext = buttonnext;
			this.labelCurrentProcess = labelcurrentprocess;
		}


		/// <summary>
		/// Empty hooks that pages override to show, fill and place their controls.
		/// </summary>
		public virtual void SetControls()
		{

		} // end of SetControls()


		public virtual void SetControls(Form exportwizardform)
		{
		} // end of SetControls()


		public virtual void SetControls(Label labelfilename, TextBox textboxfilename, Button buttonbrowse)
		{
		} // end of SetControls()


		public virtual void SetControls(	RadioButton radioButtonFileType_CSV, RadioButton radioButtonFileType_TabDelimited,
											Label labelCurrentProcess, ProgressBar progressBar)
		{
		} // end of SetControls()


		public virtual void HideControls()
		{
		} // end of HideControls()


		/// <summary>
		/// Repaints the whole host form; RefreshPanelDetails below repaints only its details panel.
		/// </summary>
		public void Refresh()
		{
			if (this.exportWizardForm != null)
			{
				this.exportWizardForm.Refresh();
			}
		}


		public void RefreshPanelDetails()
		{
			if (this.exportWizardForm != null)
			{
				this.exportWizardForm.panelDetails.Refresh();
			}
		}


	#endregion



	} // end of class IExportWizard
} // end of namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ExportWizard
