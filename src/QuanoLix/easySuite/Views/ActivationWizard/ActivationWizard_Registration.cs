/*
 * Runs the registration step of the activation wizard. It shows a form for the user's details and
 * fills it from values remembered in memory, or else from the stored user row. It checks the name
 * and email, then copies the entries into this object's fields and into the manager. In edit mode
 * it saves the details and can optionally re-send them. Otherwise it activates and opens the next
 * wizard step. ActivationWizard_Load sets the order: InitializeVariables, then SetControls (which
 * loads the lists before SetTitles fills the fields), then the layout pass.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite;
using QuanoLix.easySuite.ConfigDAO;

namespace QuanoLix.easySuite.Views.ActivationWizard
{
	public class ActivationWizard_Registration : IActivationWizard
	{
		/// <summary>
		/// Passed as the module label to errorLogger when loading fails.
		/// </summary>
		private const string MODULENAME = "ActivationWizard_Registration.cs";

		#region Constructors
		/// <summary>
		/// Sets no working mode and no form reference, so the working mode keeps its default and
		/// ActivationWizard_Load skips asking a parent form to resize.
		/// </summary>
		public ActivationWizard_Registration(int moduleid) : base()
		{
			SetDelimiters();
			currentModuleID = moduleid;
		}

		public ActivationWizard_Registration(int moduleid, int workingmode) : base()
		{
			SetDelimiters();
			currentModuleID = moduleid;
			// The integer is turned into its decimal string and parsed as an enum value;
			// Enum.Parse accepts numeric strings, so for example 1 becomes the member whose value
			// is 1.
			currentWorkingMode = (IActivationWizard.WorkingMode)Enum.Parse(typeof(IActivationWizard.WorkingMode),workingmode.ToString());
		}
		
		/// <summary>
		/// Keeps the hosting form so ActivationWizard_Load can ask it to resize after this step
		/// lays itself out.
		/// </summary>
		public ActivationWizard_Registration(int moduleid, ActivationWizardForm activationwizardform) : base()
		{
			SetDelimiters();
			currentModuleID = moduleid;
			activationWizardForm = activationwizardform;
		}
		#endregion

		#region Modifiers
		/// <summary>
		/// Every control is null-checked before it is shown, so this can run even if some controls
		/// are absent; the lists are loaded before SetTitles so the values it selects are already
		/// among the items.
		/// </summary>
		public override void SetControls()
		{
			if (labelRequired_Name != null)
			{
				labelRequired_Name.Visible = true;
			}
			if (labelName != null)
			{
				labelName.Visible = true;
			}
			if (textBoxName != null)
			{
				textBoxName.Visible = true;
			}
			if (labelCompany != null)
			{
				labelCompany.Visible = true;
			}
			if (textBoxCompany != null)
			{
				textBoxCompany.Visible = true;
			}
			if (labelRequired_ComputerName != null)
			{
				labelRequired_ComputerName.Visible = true;
			}
			if (labelComputerName != null)
			{
				labelComputerName.Visible = true;
			}
			if (textBoxComputerName != null)
			{
				textBoxComputerName.Visible = true;
			}
			if (labelComputerNameDescription != null)
			{
				labelComputerNameDescription.Visible = true;
			}
			if (labelAddress != null)
			{
				labelAddress.Visible = true;
			}
			if (textBoxAddress != null)
			{
				textBoxAddress.Visible = true;
			}
			if (labelCity != null)
			{
				labelCity.Visible = true;
			}
			if (textBoxCity != null)
			{
				textBoxCity.Visible = true;
			}
			if (labelStateUS != null)
			{
				labelStateUS.Visible = true;
			}
			if (comboBoxStateUS != null)
			{
				comboBoxStateUS.Visible = true;
			}
			if (labelZip != null)
			{
				labelZip.Visible = true;
			}
			if (textBoxZip != null)
			{
				textBoxZip.Visible = true;
			}
			if (labelStateNonUS != null)
			{
				labelStateNonUS.Visible = true;
			}
			if (textBoxState_NonUS != null)
			{
				textBoxState_NonUS.Visible = true;
			}
			if (labelCountry != null)
			{
				labelCountry.Visible = true;
			}
			if (comboBoxCountry != null)
			{
				comboBoxCountry.Visible = true;
			}
			if (labelPurchasePlace != null)
			{
				labelPurchasePlace.Visible = true;
			}
			if (comboBoxPurchasePlace != null)
			{
				comboBoxPurchasePlace.Visible = true;
			}
			if (labelPhone != null)
			{
				labelPhone.Visible = true;
			}
			if (textBoxPhone != null)
			{
				textBoxPhone.Visible = true;
			}
			if (labelRequired_Email != null)
			{
				labelRequired_Email.Visible = true;
			}
			if (labelEmail != null)
			{
				labelEmail.Visible = true;
			}
			if (textBoxEmail != null)
			{
				textBoxEmail.Visible = true;
			}
			if (labelRequiredAsterisk != null)
			{
				labelRequiredAsterisk.Visible = true;
			}
			if (labelRequiredText != null)
			{
				labelRequiredText.Visible = true;
			}
			
			// Each loader clears and refills its list, which also drops any current selection;
			// SetTitles then chooses the items again.
			LoadStateComboBox();
			LoadCountryComboBox();
			LoadPurchasedFromComboBox();

			if (textBoxName != null)
			{
				textBoxName.Focus();
			}

			// Edit mode locks the name and relabels the buttons to Cancel and OK, matching what
			// buttonBack_Click and buttonNext_Click do in that mode; the ampersand marks the
			// access-key letter.
			if (currentWorkingMode == IActivationWizard.WorkingMode.Edit)
			{
				if (textBoxName != null)
				{
					textBoxName.Enabled = false;
				}

				if (buttonBack != null)
				{
					buttonBack.Text = "&Cancel";
				}

				if (buttonNext != null)
				{
					buttonNext.Text = "&OK";
				}
			}

			// Both buttons are enabled on every pass, whatever the working mode.
			if (buttonBack != null)
			{
				buttonBack.Enabled = true;
			}

			if (buttonNext != null)
			{
				buttonNext.Enabled = true;
			}
			
			SetTitles();
			Refresh();
		}

		/// <summary>
		/// Unlike SetControls there are no null checks here, so every control named must exist;
		/// panelLine4 is hidden here but never shown by SetControls.
		/// </summary>
		public override void HideControls()
		{
			labelRequired_Name.Visible = false;
			labelName.Visible = false;
			textBoxName.Visible = false;
			labelCompany.Visible = false;
			textBoxCompany.Visible = false;
			labelAddress.Visible = false;
			textBoxAddress.Visible = false;
			labelCity.Visible = false;
			textBoxCity.Visible = false;
			labelStateUS.Visible = false;
			comboBoxStateUS.Visible = false;
			labelStateNonUS.Visible = false;
			textBoxState_NonUS.Visible = false;
			labelCountry.Visible = false;
			comboBoxCountry.Visible = false;
			labelZip.Visible = false;
			textBoxZip.Visible = false;
			labelPhone.Visible = false;
			textBoxPhone.Visible = false;
			labelPurchasePlace.Visible = false;
			comboBoxPurchasePlace.Visible = false;
			labelRequired_Email.Visible = false;
			labelEmail.Visible = false;
			textBoxEmail.Visible = false;
			labelRequiredAsterisk.Visible = false;
			labelRequiredText.Visible = false;
			labelRequired_ComputerName.Visible = false;
			labelComputerName.Visible = false;
			textBoxComputerName.Visible = false;
			labelComputerNameDescription.Visible = false;
			panelLine4.Visible = false;
			Refresh();
		}
		#endregion

		#region Events
		/// <summary>
		/// Any exception from setup or layout is logged with this module's name and not rethrown,
		/// so the step stays open even if setup only partly ran.
		/// </summary>
		public override void ActivationWizard_Load(object sender, System.EventArgs e)
		{
			try
			{
				InitializeVariables();
				SetControls();
				// The layout handler ignores its sender and arguments, so placeholder objects are
				// enough to run it directly.
				panelDetails_Resize(new object(), new EventArgs());
				if (activationWizardForm != null)
				{
					activationWizardForm.ActivationWizard_Resize(sender,e);
				}
			}
			catch (Exception ex)
			{
				errorLogger.LogError( MODULENAME , "ActivationWizard_Load()" , ex.Message , ex.StackTrace , ex );
			}
		}

		/// <summary>
		/// Entries are saved to memory first, so reopening registration later shows them again,
		/// since SetTitles prefers the in-memory values; in edit mode the window closes without
		/// SetUserInfo being called.
		/// </summary>
		public override void buttonBack_Click(object sender, System.EventArgs e)
		{
			setCurrentUserInfo();
			if (currentWorkingMode == IActivationWizard.WorkingMode.Edit)
			{
				Close();
			}
			else
			{
				OpenWelcome( IActivationWizard.ActivationWizardFormType.Registration , IActivationWizard.ActivationWizardFormType.None , currentActivationKey );
			}
		}
		
		/// <summary>
		/// Nothing moves forward until ValidateForm passes; the entered values are copied to memory
		/// before either branch uses them.
		/// </summary>
		public override void buttonNext_Click(object sender, System.EventArgs e)
		{
			bool activationSuccessful = false;
			bool formValidated = ValidateForm();
			string message;
			DialogResult result;
			bool closeForm;
			if (formValidated)
			{
				setCurrentUserInfo();
				if (currentWorkingMode == IActivationWizard.WorkingMode.Edit)
				{
					// Edit mode saves through SetUserInfo before asking; answering Yes fetches the
					// key and activates, and the window closes only if that succeeds, while
					// answering No closes with an OK result.
					SetUserInfo();
					message = "Would you like to send your updated registration information to the Support Department for their records?";
					result = DisplayMessage(message , "" , MessageBoxButtons.YesNo);
					closeForm = false;
					if (result == DialogResult.Yes)
					{
						currentActivationKey = GetActivationKey();
						activationSuccessful = Activate();
						if (activationSuccessful)
						{
							message = "Congratulations!  You have successfully updated your registration information with the Support Department.";
							SetDialogResult(DialogResult.OK);
							closeForm = true;
						}
						else
						{
							message = "There was a problem updating your registration information.";
						}
					}
					else
					{
						message = "Congratulations!  You have successfully updated your registration information.";
						closeForm = true;
						SetDialogResult(DialogResult.OK);
					}

					// Every path through the edit branch sets a message, so one is always shown
					// before any close.
					if (!string.IsNullOrEmpty(message))
					{
						DisplayMessage(message);
					}

					if (closeForm)
					{
						Close();
					}
				}
				else
				{
					SetUserInfo();
					// The label is changed and the form is repainted before the call to Activate,
					// so the wait notice shows while the handler is still running.
					labelDescription.Text = "Please wait while the system attempts to activate.  This may take awhile.";
					Refresh();
					activationSuccessful = Activate();

					if (activationSuccessful)
					{
						// Package type 2 leads to the service-agreement congratulations; any other
						// value, for example 3, keeps EditionUpgrade.
						int packageType = GetPackage(currentActivationKey);
						IActivationWizard.ActivationWizardFormType congratulationsType = IActivationWizard.ActivationWizardFormType.EditionUpgrade;
						if (packageType == 2)
						{
							congratulationsType = IActivationWizard.ActivationWizardFormType.ServiceAgreement;
						}
                        
						OpenCongratulations( IActivationWizard.ActivationWizardFormType.Registration , congratulationsType );
					}
					else
					{
						// Error code 200 sends the user to deactivation with Welcome as the return
						// step; any other failure passes the shared error fields on to the
						// alternative activation step.
						if (errorCode == 200)
						{
							OpenDeactivation( IActivationWizard.ActivationWizardFormType.Registration , IActivationWizard.ActivationWizardFormType.Welcome );
						}
						else
						{
							OpenAlternativeActivation( IActivationWizard.ActivationWizardFormType.Registration , IActivationWizard.ActivationWizardFormType.EditionUpgrade , errorCode , errorMessage , numberAllowed , computerNames , activationDates );
						}
					}
				}
			}
			else
			{
				// ValidateForm has already shown its messages; rerunning SetControls reloads the
				// lists and fills the fields again.
				SetControls();
			}
		}
		#endregion

		#region Initializers
		/// <summary>
		/// Runs in ActivationWizard_Load before SetControls, so the form type is set before any
		/// control is shown.
		/// </summary>
		public override void InitializeVariables()
		{
			currentFormType = IActivationWizard.ActivationWizardFormType.Registration;
		}
		#endregion

		#region Getters and Setters
		/// <summary>
		/// Nothing is set unless the manager exists. Each field takes the in-memory value if it is
		/// non-empty, else the matching column of the stored user row, else it is left as is. For
		/// example, an empty currentUserCity and a row city of "Boston" put "Boston" in the box.
		/// </summary>
		public override void SetTitles()
		{
			string moduleName;
			ConfigDAO.Users user;
			DataRow dataRow = null;
			if (activationWizardManager != null)
			{
				moduleName = activationWizardManager.GetModuleName(currentModuleID);
				SetText(moduleName + " Registration");
				labelTitle.Text = moduleName + " Registration";
				labelDescription.Text = "Please enter your registration information below.";
				panelLine2.Visible = false;

				// The Users instance is used only for its column-name fields when reading the row.
				user = new ConfigDAO.Users();
				dataRow = activationWizardManager.GetUserDataRow();

				if (!string.IsNullOrEmpty(currentUserName))
				{
					textBoxName.Text = currentUserName;
				}
				else if (dataRow != null)
				{
					textBoxName.Text = dataRow[user.FIELD_USERNAME].ToString();
				}
				if (!string.IsNullOrEmpty(currentUserCompany))
				{
					textBoxCompany.Text = currentUserCompany;
				}
				else if (dataRow != null)
				{
					textBoxCompany.Text = dataRow[user.FIELD_USERCOMPANY].ToString();
				}
				if (!string.IsNullOrEmpty(currentUserEmail))
				{
					textBoxEmail.Text = currentUserEmail;
				}
				else if (dataRow != null)
				{
					textBoxEmail.Text = dataRow[user.FIELD_USEREMAIL].ToString();
				}
				if (!string.IsNullOrEmpty(currentUserAddress))
				{
					textBoxAddress.Text = currentUserAddress;
				}
				else if (dataRow != null)
				{
					textBoxAddress.Text = dataRow[user.FIELD_USERADDRESS].ToString();
				}
				if (!string.IsNullOrEmpty(currentUserCity))
				{
					textBoxCity.Text = currentUserCity;
				}
				else if (dataRow != null)
				{
					textBoxCity.Text = dataRow[user.FIELD_USERCITY].ToString();
				}
				// The state goes to the list only when the country is exactly "UNITED STATES" (the
				// match is case-sensitive); otherwise the next block puts it in the free-text box.
				// The country tested comes from the same source as the state. For example, state
				// "ON" with country "CANADA" fills textBoxState_NonUS and leaves the list alone.
				if (!string.IsNullOrEmpty(currentUserState))
				{
					if (currentUserCountry == "UNITED STATES")
					{
						comboBoxStateUS.SelectedItem = currentUserState;
					}
				}
				else if (dataRow != null)
				{
					if (dataRow[user.FIELD_USERCOUNTRY].ToString() == "UNITED STATES")
					{
						comboBoxStateUS.SelectedItem = dataRow[user.FIELD_USERSTATE].ToString();
					}
				}
				if (!string.IsNullOrEmpty(currentUserState))
				{
					if (currentUserCountry != "UNITED STATES")
					{
						textBoxState_NonUS.Text = currentUserState;
					}
				}
				else if (dataRow != null)
				{
					if (dataRow[user.FIELD_USERCOUNTRY].ToString() != "UNITED STATES")
					{
						textBoxState_NonUS.Text = dataRow[user.FIELD_USERSTATE].ToString();
					}
				}
				if (!string.IsNullOrEmpty(currentUserCountry))
				{
					comboBoxCountry.SelectedItem = currentUserCountry;
				}
				else if (dataRow != null)
				{
					comboBoxCountry.SelectedItem = dataRow[user.FIELD_USERCOUNTRY].ToString();
				}
				
				if (!string.IsNullOrEmpty(currentUserZip))
				{
					textBoxZip.Text = currentUserZip;
				}
				else if (dataRow != null)
				{
					textBoxZip.Text = dataRow[user.FIELD_USERZIP].ToString();
				}
				if (!string.IsNullOrEmpty(currentUserPhone))
				{
					textBoxPhone.Text = currentUserPhone;
				}
				else if (dataRow != null)
				{
					textBoxPhone.Text = dataRow[user.FIELD_USERPHONE].ToString();
				}
				if (!string.IsNullOrEmpty(currentUserComputerName))
				{
					textBoxComputerName.Text = currentUserComputerName;
				}
				else if (dataRow != null)
				{
					textBoxComputerName.Text = dataRow[user.FIELD_USERCOMPUTERNAME].ToString();
				}
				if (!string.IsNullOrEmpty(currentUserPurchasedFrom))
				{
					comboBoxPurchasePlace.SelectedItem = currentUserPurchasedFrom;
				}
				else if (dataRow != null)
				{
					comboBoxPurchasePlace.SelectedItem = dataRow[user.FIELD_USERPURCHASEDFROM].ToString();
				}
				// Keeps the description and divider drawn above any controls that overlap them.
				labelDescription.BringToFront();
				panelLine1.BringToFront();
			}
		}

	
		/// <summary>
		/// GetPackage reads the current key. In edit mode the key is also copied into the slot for
		/// its package type: 2, 3 or 4 go to their own fields, and 1 leaves it in
		/// currentActivationKey. The work then goes to the Activate overload that takes the package
		/// type.
		/// </summary>
		public override bool Activate()
		{
			bool result = false;
			int packageType = GetPackage(currentActivationKey);
			if (currentWorkingMode == IActivationWizard.WorkingMode.Edit)
			{
				if (packageType == 1)
				{
					currentActivationKey = currentActivationKey;
				}
				else if (packageType == 2)
				{
					currentProEditionActivationKey = currentActivationKey;
				}
				else if (packageType == 3)
				{
					currentServiceAgreementActivationKey = currentActivationKey;
				}
				else if (packageType == 4)
				{
					currentProEditionUpgradeActivationKey = currentActivationKey;
				}
			}

			result = Activate(packageType);
			return result;
		}
		#endregion

		#region Click Events
		#endregion

		#region Resize Events
		/// <summary>
		/// Lays out two columns with 9 pixels of padding. The right column starts at half the
		/// panel's client width, and left-column boxes stretch up to it. For example, with a client
		/// width of 600 the right labels sit at 300, and textBoxCompany gets a width of 600 minus 9
		/// minus its left edge.
		/// </summary>
		public override void panelDetails_Resize(object sender, System.EventArgs e)
		{
			int padding = 9;

			//Line 1
			panelLine1.Top = labelDescription.Top + labelDescription.Height + padding;

			labelCompany.Top = panelLine1.Top + panelLine1.Height + padding;
			labelCompany.Left = panelDetails.ClientSize.Width / 2;
			textBoxCompany.Left = labelCompany.Left + labelCompany.Width + padding;
			textBoxCompany.Top = labelCompany.Top;
			textBoxCompany.Width = panelDetails.ClientSize.Width - padding - textBoxCompany.Left;
			
			// The name sits on the same row as the company, both just below panelLine1.
			labelRequired_Name.Top = panelLine1.Top + panelLine1.Height + padding;
			labelName.Top = labelRequired_Name.Top;
			textBoxName.Left = labelName.Left + labelName.Width + padding;
			textBoxName.Top = labelRequired_Name.Top;
			textBoxName.Width = labelCompany.Left - padding - textBoxName.Left;

			//Line 2
			labelRequired_ComputerName.Top = labelName.Top + labelName.Height + padding*2;
			labelComputerName.Top = labelRequired_ComputerName.Top;			
			labelComputerNameDescription.Top = labelRequired_ComputerName.Top;
			labelComputerNameDescription.Left = panelDetails.ClientSize.Width / 2;
			labelComputerNameDescription.Width = panelDetails.ClientSize.Width - padding - labelComputerNameDescription.Left;

			textBoxComputerName.Top = labelRequired_ComputerName.Top;
			textBoxComputerName.Width = labelComputerNameDescription.Left - padding - textBoxComputerName.Left;
			
			labelAddress.Top = labelComputerName.Top + labelComputerName.Height + padding;
			textBoxAddress.Top = labelAddress.Top;
			textBoxAddress.Width = panelDetails.ClientSize.Width - padding - textBoxAddress.Left;

			// The right column chains its own rows: US state under address, non-US state under
			// that, purchase place next, email last. The left column chains city, zip and country,
			// then phone under purchase place.
			labelStateUS.Top = labelAddress.Top + labelAddress.Height + padding;
			labelStateUS.Left = panelDetails.ClientSize.Width / 2;
			comboBoxStateUS.Top = labelStateUS.Top;
			comboBoxStateUS.Left = labelStateUS.Left + labelStateUS.Width + padding;
			comboBoxStateUS.Width = panelDetails.ClientSize.Width - padding - comboBoxStateUS.Left;
			
			labelCity.Top = labelAddress.Top + labelAddress.Height + padding;
			textBoxCity.Top = labelCity.Top;
			textBoxCity.Width = labelStateUS.Left - padding - textBoxCity.Left;

			labelStateNonUS.Top = labelStateUS.Top + labelStateUS.Height + padding;
			labelStateNonUS.Left = panelDetails.ClientSize.Width / 2;
			textBoxState_NonUS.Top = labelStateNonUS.Top;
			textBoxState_NonUS.Left = labelStateUS.Left + labelStateNonUS.Width + padding;
			textBoxState_NonUS.Width = panelDetails.ClientSize.Width - padding - textBoxState_NonUS.Left;
			
			labelZip.Top = labelCity.Top + labelCity.Height + padding;
			textBoxZip.Top = labelZip.Top;
			textBoxZip.Width = labelStateNonUS.Left - padding - textBoxZip.Left;

			labelPurchasePlace.Top = labelStateNonUS.Top + labelStateNonUS.Height + padding;
			labelPurchasePlace.Left = panelDetails.ClientSize.Width / 2;
			comboBoxPurchasePlace.Top = labelPurchasePlace.Top;
			comboBoxPurchasePlace.Left = labelPurchasePlace.Left + labelPurchasePlace.Width + padding;
			comboBoxPurchasePlace.Width = panelDetails.ClientSize.Width - padding - comboBoxPurchasePlace.Left;
			
			labelCountry.Top = labelZip.Top + labelZip.Height + padding;
			comboBoxCountry.Top = labelCountry.Top;
			comboBoxCountry.Width = labelPurchasePlace.Left - padding - comboBoxCountry.Left;

			labelRequired_Email.Top = labelPurchasePlace.Top + labelPurchasePlace.Height + padding;
			labelRequired_Email.Left = panelDetails.ClientSize.Width / 2;
			labelEmail.Top = labelRequired_Email.Top;
			// The email label sits right after the required marker with no padding between them.
			labelEmail.Left = labelRequired_Email.Left + labelRequired_Email.Width;
			textBoxEmail.Top = labelRequired_Email.Top;
			textBoxEmail.Left = labelEmail.Left + labelEmail.Width + padding;
			textBoxEmail.Width = panelDetails.ClientSize.Width - padding - textBoxEmail.Left;

			labelPhone.Top = labelPurchasePlace.Top + labelPurchasePlace.Height + padding;
			textBoxPhone.Top = labelPhone.Top;
			textBoxPhone.Width = labelRequired_Email.Left - padding - textBoxPhone.Left;

			// The required-field legend goes under the phone row and spans the panel minus
			// padding.
			labelRequiredAsterisk.Top = labelPhone.Top + labelPhone.Height + padding;
			labelRequiredText.Top = labelRequiredAsterisk.Top;
			labelRequiredText.Width = panelDetails.ClientSize.Width - padding;
		}
		#endregion

		#region Validators
		/// <summary>
		/// All failures are gathered into one message before any is shown. The email needs an "@"
		/// that is not first and a "." somewhere that is not first; the two positions are not
		/// compared. So "a.b@c" passes, while "a@b" and ".a@b" fail. A name of only spaces passes.
		/// </summary>
		public override bool ValidateForm()
		{
			bool result = true;
			string message = "";
			if (textBoxName != null)
			{
				if (string.IsNullOrEmpty(textBoxName.Text))
				{
					result = false;
					message = message + "You must enter a name." + Environment.NewLine;
				}
			}

			if (textBoxEmail != null)
			{
			    if (string.IsNullOrEmpty(textBoxEmail.Text))
				{
					result = false;
					message = message + "You must enter an email address." + Environment.NewLine;
				}
				else
				{
					string emailAddress = textBoxEmail.Text;
					int firstAtLocation = emailAddress.IndexOf("@");
					int dotLocation = emailAddress.IndexOf(".");
					if (firstAtLocation == -1)
					{
						result = false;
						message = message + "You must enter a valid email address." + Environment.NewLine;						
					}
					else if (firstAtLocation == 0)
					{
						result = false;
						message = message + "You must enter a valid email address." + Environment.NewLine;						
					}
					else if (dotLocation == -1)
					{
						result = false;
						message = message + "You must enter a valid email address." + Environment.NewLine;						
					}
					else if (dotLocation == 0)
					{
						result = false;
						message = message + "You must enter a valid email address." + Environment.NewLine;						
					}
				}
			}
            
			// Without a manager the messages are not shown, but the result is still false.
			if (!string.IsNullOrEmpty(message))
			{
				if (activationWizardManager != null)
				{
					activationWizardManager.DisplayMessage(message);
				}
			}
			
			return result;
		}
		#endregion

		#region Get Info Methods
		/// <summary>
		/// Reloads the US states from the States table. If GetUserState returns a value, it is
		/// written as SelectedText; the boolean from LoadComboBox is always true, and SetControls
		/// ignores it.
		/// </summary>
		private bool LoadStateComboBox()
		{
			ConfigDAO.States state = new ConfigDAO.States();
			DataTable dataTable = state.Load();
			bool result = LoadComboBox( dataTable , comboBoxStateUS );
			string userState = GetUserState();
			if (!string.IsNullOrEmpty(userState))
			{
				comboBoxStateUS.SelectedText = userState;
			}
			state = null;
			dataTable = null;
			return result;
		}
		/// <summary>
		/// When GetUserCountry returns any non-empty value, the constant "UNITED STATES" is what
		/// gets selected; an empty value leaves nothing selected until SetTitles runs.
		/// </summary>
		private bool LoadCountryComboBox()
		{
			ConfigDAO.Countries country = new ConfigDAO.Countries();
			DataTable dataTable = country.Load();
			bool result = LoadComboBox( dataTable , comboBoxCountry );
			string userCountry = GetUserCountry();
			const string defaultCountry = "UNITED STATES";
			if (!string.IsNullOrEmpty(userCountry))
			{
				userCountry = defaultCountry;
				comboBoxCountry.SelectedItem = userCountry;
			}			
			country = null;
			dataTable = null;
			return result;
		}
        
		/// <summary>
		/// Same pattern: any non-empty value from GetUserPurchasedFrom selects the constant
		/// default, and an empty value leaves the list unselected.
		/// </summary>
		private bool LoadPurchasedFromComboBox()
		{
			ConfigDAO.PurchasedFroms pf = new ConfigDAO.PurchasedFroms();
			DataTable dataTable = pf.Load();
			bool result = LoadComboBox( dataTable , comboBoxPurchasePlace );
			const string defaultPurchaseFrom = "Online at the Easy Organizer Suite website";
			string userPurchaseFrom = GetUserPurchasedFrom();
			if (!string.IsNullOrEmpty(userPurchaseFrom))
			{
				userPurchaseFrom = defaultPurchaseFrom;
				comboBoxPurchasePlace.SelectedItem = userPurchaseFrom;
			}
			pf = null;
			dataTable = null;
			return result;
		}

		/// <summary>
		/// Only the first column of each row is used, as text; turning on Sorted orders the items
		/// alphabetically, so the table's order does not matter; the result is always true once the
		/// loop ends.
		/// </summary>
		private bool LoadComboBox(DataTable dataTable , ComboBox comboBox)
		{
			bool result = false;
			ClearComboBox(comboBox);
			foreach (DataRow dataRow in dataTable.Rows)
			{
				comboBox.Items.Add(dataRow[0].ToString());
			}
			comboBox.Sorted = true;
			result = true;
			return result;
		}

		public void ClearComboBox(ComboBox comboBox)
		{
			comboBox.Items.Clear();
		}

		/// <summary>
		/// Reads the form into the currentUser fields and mirrors the same values to the manager.
		/// The state comes from the US list unless the country is not "UNITED STATES", in which
		/// case the free-text box wins. No selected country counts as non-US. For example, "FRANCE"
		/// with "TX" in the list and "Normandy" in the box gives "Normandy".
		/// </summary>
		private void setCurrentUserInfo()
		{
			string userState = "";
			if (comboBoxStateUS != null)
			{
				if (comboBoxStateUS.SelectedItem != null)
				{
					userState = comboBoxStateUS.SelectedItem.ToString();
				}
			}
			string userCountry = "";
			if (comboBoxCountry != null)
			{
				if (comboBoxCountry.SelectedItem != null)
				{
					userCountry = comboBoxCountry.SelectedItem.ToString();
				}
				if (userCountry != "UNITED STATES")
				{
					if (textBoxState_NonUS != null)
					{
						userState = textBoxState_NonUS.Text;
					}
				}
			}
			string userPurchasedFrom = "";
			if (comboBoxPurchasePlace != null)
			{
				if (comboBoxPurchasePlace.SelectedItem != null)
				{
					userPurchasedFrom = comboBoxPurchasePlace.SelectedItem.ToString();
				}
			}

			if (textBoxName != null)
			{
				currentUserName = textBoxName.Text;
			}

			if (textBoxCompany != null)
			{
				currentUserCompany = textBoxCompany.Text;
			}

			if (textBoxEmail != null)
			{
				currentUserEmail = textBoxEmail.Text;
			}

			if (textBoxAddress != null)
			{
				currentUserAddress = textBoxAddress.Text;
			}

			if (textBoxCity != null)
			{
				currentUserCity = textBoxCity.Text;
			}

			// State, country and purchase place are always overwritten, with an empty string when
			// nothing is selected; the text fields keep their old values when their control is
			// null.
			currentUserState = userState;

			if (textBoxZip != null)
			{
				currentUserZip = textBoxZip.Text;
			}

			currentUserCountry = userCountry;

			if (textBoxPhone != null)
			{
				currentUserPhone = textBoxPhone.Text;
			}

			currentUserPurchasedFrom = userPurchasedFrom;

			if (textBoxComputerName != null)
			{
				currentUserComputerName = textBoxComputerName.Text;
			}

			//Manager Assignments
			if (activationWizardManager != null)
			{
				if (textBoxName != null)
				{
					activationWizardManager.currentUserName = textBoxName.Text;
				}

				if (textBoxCompany != null)
				{
					activationWizardManager.currentUserCompany = textBoxCompany.Text;
				}

				if (textBoxEmail != null)
				{
					activationWizardManager.currentUserEmail = textBoxEmail.Text;
				}

				if (textBoxAddress != null)
				{
					activationWizardManager.currentUserAddress = textBoxAddress.Text;
				}

				if (textBoxCity != null)
				{
					activationWizardManager.currentUserCity = textBoxCity.Text;
				}

				activationWizardManager.currentUserState = userState;

				if (textBoxZip != null)
				{
					activationWizardManager.currentUserZip = textBoxZip.Text;
				}

				activationWizardManager.currentUserCountry = userCountry;

				if (textBoxPhone != null)
				{
					activationWizardManager.currentUserPhone = textBoxPhone.Text;
				}

				activationWizardManager.currentUserPurchasedFrom = userPurchasedFrom;

				if (textBoxComputerName != null)
				{
					activationWizardManager.currentUserComputerName = textBoxComputerName.Text;
				}
			}
		}
		#endregion
	}
}
