/*
 * Builds and runs a dialog for adding or editing one brand record. The constructor creates the
 * controls, keeps the data row, mode and id, and hands the same arguments to a brand controller.
 * SetFields asks that controller to fill the type, weight and spool-size lists, then copies the
 * row's name, display name, list choices, description and included flag into the controls. The
 * Resize handler places every control from the client size, margin and labelOffset, and
 * ValidateForm checks the required fields before showing one message. Controller steps are skipped
 * when the controller is null, and row values are skipped when the row is null.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using System.Data;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.AddEditItemView
{
/// <summary>
/// Summary description for BrandAddEditItemView.
/// </summary>
public class BrandAddEditItemView : IAddEditItemView
{
	private const string MODULENAME	= "BrandAddEditItemView.cs";

	/// <summary>
	/// Builds the brand dialog. The controls must exist before the fields below are set, and the
	/// controller gets the same row, mode and id as the view.
	/// </summary>
	public BrandAddEditItemView(DataRow datarow, string mode, int currentid, Form mdiparent, easyModule currentmodule)
	{
		// Creating the controls here also hooks up the Load, Activated and Resize handlers and the
		// button clicks, so they are ready before the form is shown.
		InitializeComponent();

		// The row is stored as given and read later by SetFields. A null row leaves every control
		// at its empty starting value.
		currentDataRow = datarow;
		SetMode(mode, currentid);
		mdiParent = mdiparent;
		itemName = "Brand";
		currentModule = currentmodule;
		// The controller receives the currentModule field set on the line above, so that
		// assignment must stay before this one.
		addEditItemController = new QuanoLix.easySuite.easyModules.easyThreads.Controllers.AddEditItemController.BrandAddEditItemController( datarow, mode, currentid, mdiparent, currentModule );
	}

	/// <summary>
	/// Initialize the form.
	/// </summary>
	public override void InitializeComponent()
	{
		ResourceManager resources = new ResourceManager(typeof(BrandAddEditItemView));
		this.labelNameRequired = new System.Windows.Forms.Label();
		this.labelName = new System.Windows.Forms.Label();
		this.textBoxName = new System.Windows.Forms.TextBox();
		this.labelDisplayNameRequired = new System.Windows.Forms.Label();
		this.labelDisplayName = new System.Windows.Forms.Label();
		this.textBoxDisplayName = new System.Windows.Forms.TextBox();
		this.labelBrandTypeRequired = new System.Windows.Forms.Label();
		this.labelBrandType = new System.Windows.Forms.Label();
		this.comboBoxBrandType = new System.Windows.Forms.ComboBox();
		this.labelBrandWeightRequired = new System.Windows.Forms.Label();
		this.labelBrandWeight = new System.Windows.Forms.Label();
		this.comboBoxBrandWeight = new System.Windows.Forms.ComboBox();
		this.labelBrandSpoolSizeRequired = new System.Windows.Forms.Label();
		this.labelBrandSpoolSize = new System.Windows.Forms.Label();
		this.comboBoxBrandSpoolSize = new System.Windows.Forms.ComboBox();
		this.labelDescription = new System.Windows.Forms.Label();
		this.textBoxDescription = new System.Windows.Forms.TextBox();
		this.checkBoxIsIncluded = new System.Windows.Forms.CheckBox();
		this.labelRequiredText = new System.Windows.Forms.Label();
		this.buttonOK = new System.Windows.Forms.Button();
		this.buttonCancel = new System.Windows.Forms.Button();
		this.SuspendLayout();

		// labelNameRequired
		this.labelNameRequired.Location = new System.Drawing.Point( 2, 10 );
		this.labelNameRequired.Name = "labelNameRequired";
		this.labelNameRequired.Size = new System.Drawing.Size( 6, 17 );
		this.labelNameRequired.TabIndex = 0;
		this.labelNameRequired.Text = "*";
		this.labelNameRequired.ForeColor = System.Drawing.Color.Red;
		this.labelNameRequired.Visible = true;

		// labelName
		this.labelName.Location = new System.Drawing.Point( 8, 10 );
		this.labelName.Name = "labelName";
		this.labelName.Size = new System.Drawing.Size( 80, 17 );
		this.labelName.TabIndex = 0;
		this.labelName.Text = "Name:";
		this.labelName.Visible = true;

		// textBoxName
		this.textBoxName.Location = new System.Drawing.Point( 88, 8 );
		this.textBoxName.Name = "textBoxName";
		this.textBoxName.Size = new System.Drawing.Size( 240, 20 );
		this.textBoxName.TabIndex = 1;
		this.textBoxName.Text = "";
		this.textBoxName.Visible = true;

		// labelDisplayNameRequired
		this.labelDisplayNameRequired.Location = new System.Drawing.Point( 2, 38 );
		this.labelDisplayNameRequired.Name = "labelDisplayNameRequired";
		this.labelDisplayNameRequired.Size = new System.Drawing.Size( 6, 17 );
		this.labelDisplayNameRequired.TabIndex = 0;
		this.labelDisplayNameRequired.Text = "*";
		this.labelDisplayNameRequired.ForeColor = System.Drawing.Color.Red;
		this.labelDisplayNameRequired.Visible = true;

		// labelDisplayName
		this.labelDisplayName.Location = new System.Drawing.Point( 8, 38 );
		this.labelDisplayName.Name = "labelDisplayName";
		this.labelDisplayName.Size = new System.Drawing.Size( 80, 17 );
		this.labelDisplayName.TabIndex = 2;
		this.labelDisplayName.Text = "DisplayName:";
		this.labelDisplayName.Visible = true;

		// textBoxDisplayName
		this.textBoxDisplayName.Location = new System.Drawing.Point( 88, 36 );
		this.textBoxDisplayName.Name = "textBoxDisplayName";
		this.textBoxDisplayName.Size = new System.Drawing.Size( 240, 20 );
		this.textBoxDisplayName.TabIndex = 3;
		this.textBoxDisplayName.Text = "";
		this.textBoxDisplayName.Visible = true;

		// labelBrandTypeRequired
		this.labelBrandTypeRequired.Location = new System.Drawing.Point( 2, 64 );
		this.labelBrandTypeRequired.Name = "labelBrandTypeRequired";
		this.labelBrandTypeRequired.Size = new System.Drawing.Size( 6, 17 );
		this.labelBrandTypeRequired.TabIndex = 0;
		this.labelBrandTypeRequired.Text = "*";
		this.labelBrandTypeRequired.ForeColor = System.Drawing.Color.Red;
		this.labelBrandTypeRequired.Visible = true;

		// labelBrandType
		this.labelBrandType.Location = new System.Drawing.Point( 8, 64 );
		this.labelBrandType.Name = "labelBrandType";
		this.labelBrandType.Size = new System.Drawing.Size( 80, 17 );
		this.labelBrandType.TabIndex = 6;
		this.labelBrandType.Text = "Type:";
		this.labelBrandType.Visible = true;

		// comboBoxBrandType
		this.comboBoxBrandType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.comboBoxBrandType.ItemHeight = 13;
		this.comboBoxBrandType.Location = new System.Drawing.Point( 88, 62 );
		this.comboBoxBrandType.Name = "comboBoxBrandType";
		this.comboBoxBrandType.Size = new System.Drawing.Size( 240, 21 );
		this.comboBoxBrandType.TabIndex = 7;
		this.comboBoxBrandType.Text = "";
		this.comboBoxBrandType.Visible = true;

		// labelBrandWeightRequired
		this.labelBrandWeightRequired.Location = new System.Drawing.Point( 2, 93 );
		this.labelBrandWeightRequired.Name = "labelBrandWeightRequired";
		this.labelBrandWeightRequired.Size = new System.Drawing.Size( 6, 17 );
		this.labelBrandWeightRequired.TabIndex = 0;
		this.labelBrandWeightRequired.Text = "*";
		this.labelBrandWeightRequired.ForeColor = System.Drawing.Color.Red;
		this.labelBrandWeightRequired.Visible = true;

		// labelBrandWeight
		this.labelBrandWeight.Location = new System.Drawing.Point( 8, 93 );
		this.labelBrandWeight.Name = "labelBrandWeight";
		this.labelBrandWeight.Size = new System.Drawing.Size( 80, 17 );
		this.labelBrandWeight.TabIndex = 8;
		this.labelBrandWeight.Text = "Weight:";
		this.labelBrandWeight.Visible = true;

		// comboBoxBrandWeight
		this.comboBoxBrandWeight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.comboBoxBrandWeight.Location = new System.Drawing.Point( 88, 91 );
		this.comboBoxBrandWeight.Name = "comboBoxBrandWeight";
		this.comboBoxBrandWeight.Size = new System.Drawing.Size( 240, 21 );
		this.comboBoxBrandWeight.TabIndex = 9;
		this.comboBoxBrandWeight.Text = "";
		this.comboBoxBrandWeight.Visible = true;

		// labelBrandSpoolSizeRequired
		this.labelBrandSpoolSizeRequired.Location = new System.Drawing.Point( 2, 122 );
		this.labelBrandSpoolSizeRequired.Name = "labelBrandSpoolSizeRequired";
		this.labelBrandSpoolSizeRequired.Size = new System.Drawing.Size( 6, 17 );
		this.labelBrandSpoolSizeRequired.TabIndex = 0;
		this.labelBrandSpoolSizeRequired.Text = "*";
		this.labelBrandSpoolSizeRequired.ForeColor = System.Drawing.Color.Red;
		this.labelBrandSpoolSizeRequired.Visible = true;

		// labelBrandSpoolSize
		this.labelBrandSpoolSize.Location = new System.Drawing.Point( 8, 122 );
		this.labelBrandSpoolSize.Name = "labelBrandSpoolSize";
		this.labelBrandSpoolSize.Size = new System.Drawing.Size( 80, 17 );
		this.labelBrandSpoolSize.TabIndex = 10;
		this.labelBrandSpoolSize.Text = "SpoolSize:";
		this.labelBrandSpoolSize.Visible = true;

		// comboBoxBrandSpoolSize
		this.comboBoxBrandSpoolSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.comboBoxBrandSpoolSize.Location = new System.Drawing.Point( 88, 120 );
		this.comboBoxBrandSpoolSize.Name = "comboBoxBrandSpoolSize";
		this.comboBoxBrandSpoolSize.Size = new System.Drawing.Size( 240, 21 );
		this.comboBoxBrandSpoolSize.TabIndex = 11;
		this.comboBoxBrandSpoolSize.Text = "";
		this.comboBoxBrandSpoolSize.Visible = true;

		// labelDescription
		this.labelDescription.Location = new System.Drawing.Point( 8, 151 );
		this.labelDescription.Name = "labelDescription";
		this.labelDescription.Size = new System.Drawing.Size( 80, 17 );
		this.labelDescription.TabIndex = 12;
		this.labelDescription.Text = "Description:";
		this.labelDescription.Visible = true;

		// textBoxDescription
		this.textBoxDescription.Location = new System.Drawing.Point( 88, 149 );
		this.textBoxDescription.Multiline = true;
		this.textBoxDescription.Name = "textBoxDescription";
		this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
		this.textBoxDescription.Size = new System.Drawing.Size( 240, 40 );
		this.textBoxDescription.TabIndex = 13;
		this.textBoxDescription.Text = "";
		this.textBoxDescription.Visible = true;

		// checkBoxIsIncluded
		this.checkBoxIsIncluded.Location = new System.Drawing.Point( 8, 182 );
		this.checkBoxIsIncluded.Name = "checkBoxIsIncluded";
		this.checkBoxIsIncluded.Size = new System.Drawing.Size( 104, 24 );
		this.checkBoxIsIncluded.TabIndex = 14;
		this.checkBoxIsIncluded.Text = "Included?";
		this.checkBoxIsIncluded.Visible = true;

		// labelRequiredText
		this.labelRequiredText.Location = new System.Drawing.Point( 2, 207 );
		this.labelRequiredText.Name = "labelRequiredText";
		this.labelRequiredText.Size = new System.Drawing.Size( 100, 17 );
		this.labelRequiredText.TabIndex = 6;
		this.labelRequiredText.Text = "* Required Field";
		this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
		this.labelRequiredText.Visible = true;

		// buttonOK
		this.buttonOK.Location = new System.Drawing.Point( 176, 197 );
		this.buttonOK.Name = "buttonOK";
		this.buttonOK.TabIndex = 15;
		this.buttonOK.Text = "&OK";
		this.buttonOK.Click += new System.EventHandler( this.buttonOK_Click );

		// buttonCancel
		this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.buttonCancel.Location = new System.Drawing.Point( 256, 197 );
		this.buttonCancel.Name = "buttonCancel";
		this.buttonCancel.TabIndex = 16;
		this.buttonCancel.Text = "&Cancel";
		this.buttonCancel.Click += new System.EventHandler( this.buttonCancel_Click );

		// BrandAddEditItemView
		this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
		this.AcceptButton = this.buttonOK;
		this.CancelButton = this.buttonCancel;
		this.ClientSize = new System.Drawing.Size( 525, 375 );
		this.Controls.AddRange( new System.Windows.Forms.Control[] {
		this.labelNameRequired,
		this.labelName,
		this.textBoxName,
		this.labelDisplayNameRequired,
		this.labelDisplayName,
		this.textBoxDisplayName,
		this.labelBrandTypeRequired,
		this.labelBrandType,
		this.comboBoxBrandType,
		this.labelBrandWeightRequired,
		this.labelBrandWeight,
		this.comboBoxBrandWeight,
		this.labelBrandSpoolSizeRequired,
		this.labelBrandSpoolSize,
		this.comboBoxBrandSpoolSize,
		this.labelDescription,
		this.textBoxDescription,
		this.checkBoxIsIncluded,
		this.labelRequiredText,
		this.buttonOK,
		this.buttonCancel} );
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
		this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
		this.Name = "BrandAddEditItemView";
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Add/Edit Brand";
		this.Load += new System.EventHandler( this.AddEditItemView_Load );
		this.Activated += new System.EventHandler( this.AddEditItemView_Activated );
		this.Resize += new System.EventHandler( this.AddEditItemView_Resize );

		this.ResumeLayout(false);
	}


	/// <summary>
	/// Lays out the bottom buttons first, then the rows from the top down. Each row's Top comes
	/// from the row above it, so these statements must keep their order.
	/// </summary>
	public override void AddEditItemView_Resize(object sender, System.EventArgs e)
	{
		// position the buttons
		buttonCancel.Left = ClientSize.Width - margin - buttonCancel.Width;
		buttonCancel.Top = ClientSize.Height - margin - buttonCancel.Height;
		// OK reads Cancel's Left and Top, so those two lines must come first. With the default
		// 75-pixel button width, and if margin were 8 and width 525: Cancel Left = 525 - 8 - 75 =
		// 442, and OK Left = 442 - 8 - 75 = 359.
		buttonOK.Left = buttonCancel.Left - margin - buttonOK.Width;
		buttonOK.Top = buttonCancel.Top;

		// position the label & text boxes
		labelNameRequired.Left = margin;
		// The red marker sits one margin in from the left, and its label sits one margin to the
		// right of it. The label is pushed down by labelOffset, while its text box stays at
		// margin.
		labelNameRequired.Top = margin;
		labelName.Left = labelNameRequired.Left + margin;
		labelName.Top = margin + labelOffset;
		textBoxName.Left = labelName.Left + labelName.Width + margin;
		textBoxName.Top = margin;
		// Stretches the box to the right edge, leaving one margin.
		textBoxName.Width = ClientSize.Width - margin - textBoxName.Left;

		labelDisplayNameRequired.Left = margin;
		// Labels and inputs form two separate chains. Each label's Top comes from the label above
		// it, and each input's Top comes from the input above it, so a change to a label height
		// does not move the inputs.
		labelDisplayNameRequired.Top = labelName.Top + labelName.Height + margin + labelOffset;
		labelDisplayName.Left = labelDisplayNameRequired.Left + margin;
		labelDisplayName.Top = labelName.Top + labelName.Height + margin + labelOffset;
		textBoxDisplayName.Left = labelDisplayName.Left + labelDisplayName.Width + margin;
		textBoxDisplayName.Top = textBoxName.Top + textBoxName.Height + margin;
		textBoxDisplayName.Width = ClientSize.Width - margin - textBoxDisplayName.Left;

		labelBrandTypeRequired.Left = margin;
		labelBrandTypeRequired.Top = labelDisplayName.Top + labelDisplayName.Height + margin + labelOffset;
		// From this row down, the label's Left is copied from labelName instead of being worked
		// out from its marker. Both ways give margin + margin.
		labelBrandType.Left = labelName.Left;
		labelBrandType.Top = labelDisplayName.Top + labelDisplayName.Height + margin + labelOffset;
		comboBoxBrandType.Left = labelBrandType.Left + labelBrandType.Width + margin;
		comboBoxBrandType.Top = textBoxDisplayName.Top + textBoxDisplayName.Height + margin;
		comboBoxBrandType.Width = ClientSize.Width - margin - comboBoxBrandType.Left;
																	
		labelBrandWeightRequired.Left = margin;
		labelBrandWeightRequired.Top = labelBrandType.Top + labelBrandType.Height + margin + labelOffset;
		labelBrandWeight.Left = labelName.Left;
		labelBrandWeight.Top = labelBrandType.Top + labelBrandType.Height + margin + labelOffset;
		comboBoxBrandWeight.Left = labelBrandWeight.Left + labelBrandWeight.Width + margin;
		comboBoxBrandWeight.Top = comboBoxBrandType.Top + comboBoxBrandType.Height + margin;
		comboBoxBrandWeight.Width = ClientSize.Width - margin - comboBoxBrandWeight.Left;

		labelBrandSpoolSizeRequired.Left = margin;
		labelBrandSpoolSizeRequired.Top = labelBrandWeight.Top + labelBrandWeight.Height + margin + labelOffset;
		labelBrandSpoolSize.Left = labelName.Left;
		labelBrandSpoolSize.Top = labelBrandWeight.Top + labelBrandWeight.Height + margin + labelOffset;
		comboBoxBrandSpoolSize.Left = labelBrandSpoolSize.Left + labelBrandSpoolSize.Width + margin;
		comboBoxBrandSpoolSize.Top = comboBoxBrandWeight.Top + comboBoxBrandWeight.Height + margin;
		comboBoxBrandSpoolSize.Width = ClientSize.Width - margin - comboBoxBrandSpoolSize.Left;

		// The description row has no required marker.
		labelDescription.Left = labelName.Left;
		labelDescription.Top = labelBrandSpoolSize.Top + labelBrandSpoolSize.Height + margin + labelOffset;
		textBoxDescription.Left = labelDescription.Left + labelDescription.Width + margin;
		textBoxDescription.Top = comboBoxBrandSpoolSize.Top + comboBoxBrandSpoolSize.Height + margin;
		textBoxDescription.Width = ClientSize.Width - margin - textBoxDescription.Left;
		// The description takes the height left between its top and the OK button, the
		// required-field label and three margins. If margin were 8, with height 375, button 23,
		// label 17 and top 120: 375 - 8 - 23 - 8 - 17 - 8 - 120 = 191.
		textBoxDescription.Height = ClientSize.Height - margin - buttonOK.Height - margin - labelRequiredText.Height - margin - textBoxDescription.Top;

		// The check box and the required-field label are placed below the description, so they
		// depend on the height worked out just above.
		checkBoxIsIncluded.Left = margin;
		checkBoxIsIncluded.Top = textBoxDescription.Top + textBoxDescription.Height + margin;

		labelRequiredText.Left = margin;
		labelRequiredText.Top = checkBoxIsIncluded.Top + checkBoxIsIncluded.Height + margin;

	}

	/// <returns>'true' if initialization was successful, 'false' otherwise.</returns>
	public override bool SetFields()
	{
		// 'true' if initialization was successful, 'false' otherwise.
		bool successfulInitialization = false;

		// Populate Controls
		if (addEditItemController != null)
		{
			// The lists are filled before the values below are selected, because a ComboBox only
			// selects an item already in its list.
			addEditItemController.LoadBrandTypeComboBox(comboBoxBrandType);
			addEditItemController.LoadBrandWeightComboBox(comboBoxBrandWeight);
			addEditItemController.LoadBrandSpoolSizeComboBox(comboBoxBrandSpoolSize);
		}

		// Set Values
		if (currentDataRow != null)
		{
			// The Brands object is created only to read the column names it exposes for indexing
			// the row.
			QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Brands EasyThreadsBrandDAO = new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Brands();

			// ToString turns a DBNull column into an empty string, so a missing text value leaves
			// its box empty instead of throwing.
			textBoxName.Text = currentDataRow[EasyThreadsBrandDAO.FIELD_BRANDNAME].ToString();
			textBoxDisplayName.Text = currentDataRow[EasyThreadsBrandDAO.FIELD_BRANDDISPLAYNAME].ToString();
			// With no controller, the three lists are left with nothing selected, and ValidateForm
			// will then reject the form until the user picks each one.
			if (addEditItemController != null)
			{
				// Each id is read as text and parsed. An empty or DBNull value gives an empty
				// string, and Convert.ToInt32 then throws FormatException.
				comboBoxBrandType.SelectedItem = addEditItemController.GetCategoryItemName(Convert.ToInt32(currentDataRow[EasyThreadsBrandDAO.FIELD_BRANDTYPEID].ToString()));
				comboBoxBrandWeight.SelectedItem = addEditItemController.GetCategoryItemName(Convert.ToInt32(currentDataRow[EasyThreadsBrandDAO.FIELD_BRANDWEIGHTID].ToString()));
				comboBoxBrandSpoolSize.SelectedItem = addEditItemController.GetCategoryItemName(Convert.ToInt32(currentDataRow[EasyThreadsBrandDAO.FIELD_BRANDSPOOLID].ToString()));
			}
			// A DBNull description becomes an empty box, just as the name fields do.
			textBoxDescription.Text = currentDataRow[EasyThreadsBrandDAO.FIELD_BRANDDESCRIPTION].ToString();
			// Convert.ToBoolean accepts only "True" or "False" here, in any case. Any other text,
			// including an empty value, throws FormatException.
			checkBoxIsIncluded.Checked = Convert.ToBoolean(currentDataRow[EasyThreadsBrandDAO.FIELD_BRANDISINCLUDED].ToString());

			EasyThreadsBrandDAO = null;
			// Only a supplied row counts as success. With no row the lists are still filled, but
			// false is returned.
			successfulInitialization = true;
		}

		return successfulInitialization;
	}

	/// <summary>
	/// Validates without the duplicate-name option.
	/// </summary>
	public override bool ValidateForm()
	{
		// 'true' if the form is valid; 'false' otherwise.
		bool ValidForm = false;
		ValidForm = ValidateForm(false);
		return ValidForm;
	}

	/// <summary>
	/// Checks run in screen order and stop at the first failure, which gets the focus and the only
	/// message. Only an empty string fails a text check, so spaces count as entered.
	/// </summary>
	public override bool ValidateForm(bool shouldCheckForDuplicateName)
	{
		// 'true' if the form is valid; 'false' otherwise.
		bool ValidForm = true;

		// Error message pertaining to any problems with the form.
		string ErrorMessage = "";

		// Strings cannot be empty.
		if (textBoxName.Text == "")
		{
			ValidForm = false;
			ErrorMessage = "You must enter a Name.";
			textBoxName.Focus();
		}
		// Focus moves only in the branch that fails, so a valid form keeps whichever control had
		// focus before.
		if (ErrorMessage == "")
		{
			if (textBoxDisplayName.Text == "")
			{
				ValidForm = false;
				ErrorMessage = "You must enter a Display Name.";
				textBoxDisplayName.Focus();
			}
			if (ErrorMessage == "")
			{
				// At least one member from these ComboBoxes must be selected.
				if (comboBoxBrandType.SelectedItem == null)
				{
					// These lists use DropDownList style, so no text can be typed into them. A
					// null SelectedItem therefore means no list entry is chosen.
					ValidForm = false;
					ErrorMessage = "You must enter a Type.";
					comboBoxBrandType.Focus();
				}
				if (ErrorMessage == "")
				{
					if (comboBoxBrandWeight.SelectedItem == null)
					{
						ValidForm = false;
						ErrorMessage = "You must enter a Weight.";
						comboBoxBrandWeight.Focus();
					}
					if (ErrorMessage == "")
					{
						if (comboBoxBrandSpoolSize.SelectedItem == null)
						{
							ValidForm = false;
							ErrorMessage = "You must enter a Spool Size.";
							comboBoxBrandSpoolSize.Focus();
						}
					}
				}
			}
		}

		// At least one of the above requirements failed.
		if (ErrorMessage != "")
		{
			// The message goes to commonFormFunctions.MsgBox with the form, an empty string and an
			// OK-only button set, and its return value is not used.
			commonFormFunctions.MsgBox( this, ErrorMessage, "", MessageBoxButtons.OK);
		}

		// ValidForm and ErrorMessage always change together, so the result is false exactly when a
		// message was shown.
		return ValidForm;
	}

	} // end class BrandAddEditItemView
} // end namespace QuanoLix.easySuite.easyModules.easyThreads.Views.AddEditItemView
