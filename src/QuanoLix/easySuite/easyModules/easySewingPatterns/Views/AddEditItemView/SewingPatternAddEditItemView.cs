/*
 * Lets a user add or edit one sewing pattern: its number, name, manufacturer, rating, description
 * and picture. The constructor stores the row, mode, ID and module and builds a controller from
 * the same values. The Load handler then has the controller fill the lists, copies the row into
 * the fields, lays out the controls and sets focus. Resize places controls from the bottom buttons
 * upward and from the top fields downward, and the description box fills the gap between them. The
 * picture button opens a PictureForm, reserving an ID for a new item first, and brings back either
 * an image table or file-name and embedded-image text kept in hidden labels.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Resources;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.PictureView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditItemView
{
	/// <summary>
	/// Its methods are declared override, so IAddEditItemView is a base class; fields used here but
	/// not declared, such as currentDataRow, margin, labelOffset and errorLogger, come from it.
	/// </summary>
	public class SewingPatternAddEditItemView : IAddEditItemView
	{
		/// <summary>
		/// Passed to the error logger so a logged error names where it came from.
		/// </summary>
		private const string MODULENAME = "SewingPatternAddEditItemView.cs";

		public SewingPatternAddEditItemView(DataRow datarow, string mode, int currentid, Form mdiparent, easyModule currentmodule)
		{
			//
			// Required for Windows Form Designer support.
			//
			InitializeComponent();

			// InitializeComponent must run before these assignments so the controls already exist
			// when later handlers use them.
			currentDataRow = datarow;
			SetMode(mode);
			mdiParent = mdiparent;
			itemName = "SewingPattern";
			currentModule = currentmodule;
			currentID = currentid;

			// The controller gets the same row, mode and ID as the view; Load and the list loaders
			// read the row back through it.
			addEditItemController = new SewingPatternAddEditItemController(datarow, mode, currentID, mdiparent, currentModule);
		}

		/// <summary>
		/// Many controls get the same starting Location here, but Resize sets every position again,
		/// so sizes, tab order and text are what remain from this setup.
		/// </summary>
		public override void InitializeComponent()
		{
			//
			// Required for Windows Form Designer support.
			//
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof (SewingPatternAddEditItemView));
			this.SuspendLayout();

			// 
			// SewingPatternManufacturerRequired
			// 
			this.labelSewingPatternManufacturerRequired = new System.Windows.Forms.Label();
			this.labelSewingPatternManufacturerRequired.Location = new System.Drawing.Point(2, 10);
			this.labelSewingPatternManufacturerRequired.Name = "labelSewingPatternManufacturerRequired";
			this.labelSewingPatternManufacturerRequired.Size = new System.Drawing.Size(6, 17);
			this.labelSewingPatternManufacturerRequired.TabIndex = 6;
			this.labelSewingPatternManufacturerRequired.Text = "*";
			this.labelSewingPatternManufacturerRequired.ForeColor = Color.Red;
			this.labelSewingPatternManufacturerRequired.Visible = true;

			// 
			// SewingPatternManufacturer
			// 
			this.labelSewingPatternManufacturer = new System.Windows.Forms.Label();
			this.labelSewingPatternManufacturer.Location = new System.Drawing.Point(8, 104);
			this.labelSewingPatternManufacturer.Name = "labelSewingPatternManufacturer";
			this.labelSewingPatternManufacturer.Size = new System.Drawing.Size(80, 17);
			this.labelSewingPatternManufacturer.TabIndex = 7;
			this.labelSewingPatternManufacturer.Text = "Manufacturer:";
			this.labelSewingPatternManufacturer.Visible = true;

			// 
			// comboBoxSewingPatternManufacturer
			// 
			this.comboBoxSewingPatternManufacturer = new System.Windows.Forms.ComboBox();
			this.comboBoxSewingPatternManufacturer.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxSewingPatternManufacturer.ItemHeight = 13;
			this.comboBoxSewingPatternManufacturer.Location = new System.Drawing.Point(88, 136);
			this.comboBoxSewingPatternManufacturer.Name = "comboBoxSewingPatternManufacturer";
			this.comboBoxSewingPatternManufacturer.Size = new System.Drawing.Size(240, 21);
			this.comboBoxSewingPatternManufacturer.TabIndex = 8;
			this.comboBoxSewingPatternManufacturer.Visible = true;

			// 
			// NumberRequired
			// 
			this.labelNumberRequired = new System.Windows.Forms.Label();
			this.labelNumberRequired.Location = new System.Drawing.Point(2, 10);
			this.labelNumberRequired.Name = "labelNumberRequired";
			this.labelNumberRequired.Size = new System.Drawing.Size(6, 17);
			this.labelNumberRequired.TabIndex = 0;
			this.labelNumberRequired.Text = "*";
			this.labelNumberRequired.ForeColor = Color.Red;
			this.labelNumberRequired.Visible = true;

			// 
			// Number
			// 
			this.labelNumber = new System.Windows.Forms.Label();
			this.labelNumber.Location = new System.Drawing.Point(8, 64);
			this.labelNumber.Name = "labelNumber";
			this.labelNumber.Size = new System.Drawing.Size(80, 17);
			this.labelNumber.TabIndex = 1;
			this.labelNumber.Text = "Number:";
			this.labelNumber.Visible = true;

			// 
			// textBoxNumber
			// 
			this.textBoxNumber = new System.Windows.Forms.TextBox();
			this.textBoxNumber.Location = new System.Drawing.Point(88, 64);
			this.textBoxNumber.Multiline = false;
			this.textBoxNumber.Name = "textBoxNumber";
			this.textBoxNumber.ScrollBars = ScrollBars.Both;
			this.textBoxNumber.Size = new System.Drawing.Size(240, 40);
			this.textBoxNumber.TabIndex = 2;
			this.textBoxNumber.Text = "";
			this.textBoxNumber.Visible = true;

			// 
			// NameRequired
			// 
			this.labelNameRequired = new System.Windows.Forms.Label();
			this.labelNameRequired.Location = new System.Drawing.Point(2, 10);
			this.labelNameRequired.Name = "labelNameRequired";
			this.labelNameRequired.Size = new System.Drawing.Size(6, 17);
			this.labelNameRequired.TabIndex = 3;
			this.labelNameRequired.Text = "*";
			this.labelNameRequired.ForeColor = Color.Red;
			this.labelNameRequired.Visible = true;

			// 
			// Name
			// 
			this.labelName = new System.Windows.Forms.Label();
			this.labelName.Location = new System.Drawing.Point(8, 10);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(80, 17);
			this.labelName.TabIndex = 4;
			this.labelName.Text = "Name:";
			this.labelName.Visible = true;

			// 
			// textBoxName
			// 
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.textBoxName.Location = new System.Drawing.Point(88, 8);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(240, 20);
			this.textBoxName.TabIndex = 5;
			this.textBoxName.Text = "";
			this.textBoxName.Visible = true;

			// 
			// SewingPatternRating
			// 
			this.labelSewingPatternRating = new System.Windows.Forms.Label();
			this.labelSewingPatternRating.Location = new System.Drawing.Point(8, 10);
			this.labelSewingPatternRating.Name = "labelSewingPatternRating";
			this.labelSewingPatternRating.Size = new System.Drawing.Size(80, 17);
			this.labelSewingPatternRating.TabIndex = 9;
			this.labelSewingPatternRating.Text = "Rating:";
			this.labelSewingPatternRating.Visible = true;

			// 
			// comboBoxSewingPatternRating
			// 
			this.comboBoxSewingPatternRating = new ComboBoxExView();
			this.comboBoxSewingPatternRating.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxSewingPatternRating.ItemHeight = 13;
			this.comboBoxSewingPatternRating.Location = new System.Drawing.Point(88, 276);
			this.comboBoxSewingPatternRating.Name = "comboBoxSewingPatternRating";
			this.comboBoxSewingPatternRating.Size = new System.Drawing.Size(240, 21);
			this.comboBoxSewingPatternRating.TabIndex = 10;
			this.comboBoxSewingPatternRating.Text = "";
			this.comboBoxSewingPatternRating.Visible = true;
			this.comboBoxSewingPatternRating.SelectedIndexChanged += new System.EventHandler(this.comboBoxSewingPatternRating_SelectedIndexChanged);

			// 
			// Description
			// 
			this.labelDescription = new System.Windows.Forms.Label();
			this.labelDescription.Location = new System.Drawing.Point(8, 64);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(80, 17);
			this.labelDescription.TabIndex = 11;
			this.labelDescription.Text = "Description:";
			this.labelDescription.Visible = true;

			// 
			// textBoxDescription
			// 
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.textBoxDescription.Location = new System.Drawing.Point(88, 64);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.ScrollBars = ScrollBars.Both;
			this.textBoxDescription.Size = new System.Drawing.Size(240, 40);
			this.textBoxDescription.TabIndex = 12;
			this.textBoxDescription.Text = "";
			this.textBoxDescription.Visible = true;

			// 
			// labelRequiredText
			// 
			this.labelRequiredText = new System.Windows.Forms.Label();
			this.labelRequiredText.Location = new System.Drawing.Point(2, 130);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
			this.labelRequiredText.TabIndex = 13;
			this.labelRequiredText.Text = "* Required Field";
			this.labelRequiredText.ForeColor = Color.Red;
			this.labelRequiredText.Visible = true;

			// 
			// labelImageFileName
			// 
			this.labelImageFileName = new System.Windows.Forms.Label();
			this.labelImageFileName.Location = new System.Drawing.Point(8, 10);
			this.labelImageFileName.Name = "labelImageFileName";
			this.labelImageFileName.Size = new System.Drawing.Size(80, 17);
			this.labelImageFileName.TabIndex = 14;
			this.labelImageFileName.Text = "";
			this.labelImageFileName.Visible = false;

			// 
			// labelEmbeddedImage
			// 
			this.labelEmbeddedImage = new System.Windows.Forms.Label();
			this.labelEmbeddedImage.Location = new System.Drawing.Point(8, 10);
			this.labelEmbeddedImage.Name = "labelEmbeddedImage";
			this.labelEmbeddedImage.Size = new System.Drawing.Size(80, 17);
			this.labelEmbeddedImage.TabIndex = 15;
			this.labelEmbeddedImage.Text = "";
			this.labelEmbeddedImage.Visible = false;

			// 
			// buttonPicture
			// 
			this.buttonPicture = new System.Windows.Forms.Button();
			this.buttonPicture.Location = new System.Drawing.Point(136, 141);
			this.buttonPicture.Name = "buttonPicture";
			this.buttonPicture.TabIndex = 16;
			this.buttonPicture.Text = "&Picture...";
			this.buttonPicture.Visible = true;
			this.buttonPicture.Click += new System.EventHandler(this.buttonPicture_Click);
			
			// 
			// buttonOK
			// 
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonOK.Location = new System.Drawing.Point(176, 120);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 17;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);

			// 
			// buttonCancel
			// 
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(256, 120);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 18;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);

			// 
			// SewingPatternAddEditItemView
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(550, 340);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
										  this.labelNumberRequired,
										  this.labelNumber,
										  this.textBoxNumber,
										  this.labelNameRequired,
										  this.labelName,
										  this.textBoxName,
										  this.labelSewingPatternManufacturerRequired,
										  this.labelSewingPatternManufacturer,
										  this.comboBoxSewingPatternManufacturer,
										  this.labelSewingPatternRating,
										  this.comboBoxSewingPatternRating,
										  this.labelDescription,
										  this.textBoxDescription,
										  this.labelRequiredText,
										  this.labelImageFileName,
										  this.labelEmbeddedImage,
										  this.buttonPicture,
										  this.buttonOK,
										  this.buttonCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SewingPatternAddEditItemView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add/Edit SewingPattern";
			this.Load += new System.EventHandler(this.AddEditItemView_Load);
			this.Activated += new System.EventHandler(this.AddEditItemView_Activated);
			this.Resize += new System.EventHandler(this.AddEditItemView_Resize);
			this.ResumeLayout(false);

		}

		public override void AddEditItemView_Load(Object sender, System.EventArgs e)
		{
			// An exception here skips every later step, so the dirty flag may stay set and the
			// menus may not be enabled.
			try
			{
				//
				// ADD EDIT ITEM CONTROLLER
				//
				if (addEditItemController != null)
				{
					// Lists must be filled before SetFields, which selects items by name from
					// them.
					LoadSewingPatternManufacturerComboBox();
					LoadSewingPatternRatingComboBox();
					LoadSewingPatternSizesComboBox();
					
					SetFields();
				
					//
					// Set the mode
					//
					if (addEditItemController.currentDataRow == null)
					{
						// The mode follows whether the controller holds a row: a null row means a
						// new item, whatever mode string the constructor received.
						currentMode = Mode.Add;
						this.Text = "Add";
					}
					else
					{
						currentMode = Mode.Edit;
						this.Text = "Edit";
					}
				}
				//
				// Set Add/Edit title
				//
				this.Text = "Add/Edit SewingPattern";

				//
				// Set the form location on the screen
				//
				SetLocation();

				//
				// Set firstTextBox so control focus is placed there first
				//
				firstTextBox = textBoxName;
				// Called once by hand so fields are laid out before focus is set and before the
				// first user resize.
				AddEditItemView_Resize(sender, e);
				// Relies on firstTextBox being assigned just above.
				SetFirstFocus();
			
				//
				// Clear the dirty flag set by other methods
				//
				this.IsDirty = false;

				//
				// Since the controls have been created for this view, enable item menus
				//
				EnableMenuItems();

				if (addEditItemController != null)
				{
					// Runs after the view's own EnableMenuItems, so the controller's menu settings
					// are applied last.
					addEditItemController.EnableMenuItems();
				}
			}
			catch (Exception ex)
			{
				// Load errors are logged only, so the dialog can still open with partly filled
				// fields.
				errorLogger.LogError(MODULENAME, "AddEditItemView_Load()" , ex.Message, ex.StackTrace, ex);
			}
		}

		/// <summary>
		/// Works in two passes: the bottom row (buttons, then the required-text label) is placed
		/// from the client height, and the fields stack down from the top margin.
		/// </summary>
		public override void AddEditItemView_Resize(Object sender, System.EventArgs e)
		{
			//
			// PICTURE
			//
			buttonPicture.Left = margin;
			// Buttons are placed first because the required-text label and the description box are
			// positioned from their tops, so this order must hold.
			buttonPicture.Top = this.ClientSize.Height - margin - buttonPicture.Height;

			//
			// OK AND CANCEL
			//
			buttonCancel.Left = this.ClientSize.Width - margin - buttonCancel.Width;
			// Cancel sits in the bottom-right corner; OK goes one margin to its left on the same
			// top.
			buttonCancel.Top = this.ClientSize.Height - margin - buttonCancel.Height;
			buttonOK.Left = buttonCancel.Left - margin - buttonOK.Width;
			buttonOK.Top = buttonCancel.Top;

			//
			// REQUIRED TEXT
			// 
			labelRequiredText.Left = margin;
			// Example: client height 340, margin 8 and the default button height of 23 put the
			// picture button top at 309; a 17-pixel label then gets top 309 - 17 - 8 = 284.
			labelRequiredText.Top = buttonPicture.Top - labelRequiredText.Height - margin;

			//
			// NUMBER
			// 
			labelNumberRequired.Left = margin;
			// The number row is the first row, so every later row is placed from its top.
			labelNumberRequired.Top = margin;
			labelNumber.Left = labelNumberRequired.Left + margin;
			labelNumber.Top = margin;
			textBoxNumber.Left = labelNumber.Left + labelNumber.Width + margin;
			textBoxNumber.Top = labelNumber.Top;
			// Number box gets half the remaining width. Example: client width 550, margin 8, left
			// 100 gives (550 - 8 - 100) / 2 = 221.
			textBoxNumber.Width = (this.ClientSize.Width - margin - textBoxNumber.Left) / 2;

			//
			// NAME
			// 
			labelNameRequired.Left = margin;
			// The name row is placed from the number label's height, not from the 40-pixel number
			// box, so the two boxes can overlap.
			labelNameRequired.Top = labelNumber.Top + labelNumber.Height + margin;
			labelName.Left = labelNameRequired.Left + margin;
			labelName.Top = labelNameRequired.Top;
			textBoxName.Left = labelName.Left + labelName.Width + margin;
			textBoxName.Top = labelNameRequired.Top;
			textBoxName.Width = this.ClientSize.Width - margin - textBoxName.Left;

			//
			// SEWING_PATTERN_MANUFACTURER_NAME
			//
			labelSewingPatternManufacturerRequired.Left = margin;
			labelSewingPatternManufacturerRequired.Top = labelName.Top + labelName.Height + margin;
			labelSewingPatternManufacturer.Left = labelName.Left;
			// labelOffset shifts each label down relative to its field so label text lines up with
			// the taller combo or text box beside it.
			labelSewingPatternManufacturer.Top = labelName.Top + labelName.Height + margin + labelOffset;
			comboBoxSewingPatternManufacturer.Left = labelSewingPatternManufacturer.Left + labelSewingPatternManufacturer.Width + margin;
			// Each field is stacked under the field above it, while its label is stacked under the
			// label above it plus labelOffset, so fields and labels follow separate chains.
			comboBoxSewingPatternManufacturer.Top = textBoxName.Top + textBoxName.Height + margin;
			comboBoxSewingPatternManufacturer.Width = this.ClientSize.Width - margin - comboBoxSewingPatternManufacturer.Left;

			//
			// RATING
			// 
			labelSewingPatternRating.Left = labelName.Left;
			labelSewingPatternRating.Top = labelSewingPatternManufacturer.Top + labelSewingPatternManufacturer.Height + margin + labelOffset;
			comboBoxSewingPatternRating.Left = labelSewingPatternRating.Left + labelSewingPatternRating.Width + margin;
			// The rating row follows the manufacturer row in both chains.
			comboBoxSewingPatternRating.Top = comboBoxSewingPatternManufacturer.Top + comboBoxSewingPatternManufacturer.Height + margin;
			comboBoxSewingPatternRating.Width = this.ClientSize.Width - margin - comboBoxSewingPatternRating.Left;
		
			//
			// DESCRIPTION
			// 
			labelDescription.Left = labelName.Left;
			labelDescription.Top = labelSewingPatternRating.Top + labelSewingPatternRating.Height + margin + labelOffset;
			textBoxDescription.Left = labelDescription.Left + labelDescription.Width + margin;
			textBoxDescription.Top = comboBoxSewingPatternRating.Top + comboBoxSewingPatternRating.Height + margin;
			textBoxDescription.Width = this.ClientSize.Width - margin - textBoxDescription.Left;
			// Description takes the leftover height down to the required-text label; a very small
			// window can make this negative.
			textBoxDescription.Height = labelRequiredText.Top - margin - textBoxDescription.Top;
		}

		public override void buttonPicture_Click(object sender, System.EventArgs e)
		{
			SewingPatterns displayFields = new SewingPatterns();
			string imageFileName = "";
			string embeddedImage = "";

			//
			// Set image fields
			//
			if (currentDataRow != null)
			{
				imageFileName = currentDataRow[displayFields.FIELD_MODULEITEMIMAGEIMAGEFILENAME].ToString().Replace("&apos;", "'");
				embeddedImage = currentDataRow[displayFields.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE].ToString();
			}

			//
			// Set image based on what was in the image fields before the
			// picture form is shown
			//
			imageFileName = labelImageFileName.Text.Replace("&apos;", "'");
			// The hidden labels hold the picture state shown on the form, filled by SetFields or
			// by an earlier picture dialog.
			embeddedImage = labelEmbeddedImage.Text;
			
			// The using block disposes the picture form when it ends, although the pictureForm
			// field still refers to it.
			using (pictureForm = new PictureForm(imageFileName, embeddedImage, mdiParent, currentModule))
			{
				// A new item has no ID yet, so one is reserved here so the picture form can tie
				// images to it; later clicks reuse it.
				if (currentID == 0)
				{
					currentID = GetNextID();
				}
				pictureForm.currentModuleItemID = currentID;
				// The current image table goes into the dialog so image changes from an earlier
				// dialog carry over.
				pictureForm.moduleItemImagesDataTable = moduleItemImagesDataTable;
				
				// Any result other than OK leaves the labels, the row and the image table as they
				// were.
				if (pictureForm.ShowDialog(this) == DialogResult.OK)
				{
					// When the picture form returns an image table, the file name and
					// embedded-image labels are left unchanged.
					if (pictureForm.moduleItemImagesDataTable != null)
					{
						moduleItemImagesDataTable = pictureForm.moduleItemImagesDataTable;
					}
					else
					{
						// Apostrophes are stored as "&apos;" and turned back into "'" when read,
						// so both directions must use the same replacement.
						labelImageFileName.Text = pictureForm.textBoxFileName.Text.Replace("'", "&apos;");
						labelEmbeddedImage.Text = pictureForm.labelEmbeddedImage.Text;
						
						if (currentDataRow != null)
						{
							// Edit mode writes the picture straight into the row, so it changes
							// even if the dialog is later cancelled.
							currentDataRow[displayFields.FIELD_MODULEITEMIMAGEIMAGEFILENAME] = labelImageFileName.Text;
							currentDataRow[displayFields.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE] = labelEmbeddedImage.Text;
						}
					}
				}
			}
			displayFields = null;
		}

		public override bool SetFields()
		{
			// Never changed below, so this method returns true whenever it returns.
			bool result = true;
			SewingPatterns displayFields;
			CommonFormatFunctions formatObject;

			//
			// DISPLAY ROW
			//
			if (currentDataRow != null)
			{
				displayFields = new SewingPatterns();
				formatObject = new CommonFormatFunctions();

				//
				// If a parentID is set, store the parentID of the current row
				//
				if (currentParentID != 0)
				{
					// The parent ID is replaced from the row only when it is already nonzero, so a
					// zero stays zero; Convert.ToInt32 throws FormatException on an empty value,
					// which the catch in Load logs.
					currentParentID = Convert.ToInt32(currentDataRow[displayFields.FIELD_SEWINGPATTERNMANUFACTURERID].ToString());
				}

				//
				// DISPLAY THE FIELDS
				//
				textBoxNumber.Text = formatObject.FormatStringForDisplay(currentDataRow[displayFields.FIELD_SEWINGPATTERNNUMBER].ToString());
				// Values go through FormatStringForDisplay before they are shown; the
				// embedded-image text below is copied as it is.
				textBoxName.Text = formatObject.FormatStringForDisplay(currentDataRow[displayFields.FIELD_SEWINGPATTERNNAME].ToString());
				// Selection only works if LoadSewingPatternRatingComboBox has already filled the
				// list; an empty or non-numeric rating ID leaves the rating selection as loaded.
				if (isNumber(currentDataRow[displayFields.FIELD_SEWINGPATTERNRATINGID].ToString()))
				{
					comboBoxSewingPatternRating.SelectedItem = addEditItemController.GetRatingName(Convert.ToInt32(currentDataRow[displayFields.FIELD_SEWINGPATTERNRATINGID].ToString()));
				}
				textBoxDescription.Text = formatObject.FormatStringForDisplay(currentDataRow[displayFields.FIELD_SEWINGPATTERNDESCRIPTION].ToString());
				labelImageFileName.Text = formatObject.FormatStringForDisplay(currentDataRow[displayFields.FIELD_MODULEITEMIMAGEIMAGEFILENAME].ToString());
				labelEmbeddedImage.Text = currentDataRow[displayFields.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE].ToString();
				displayFields = null;
				formatObject = null;
			}

			//
			// USE PARENT ID TO SET MANUFACTURER NAME
			//
			string manufacturerName = addEditItemController.GetManufacturerName(currentParentID);
			// This runs outside the row check, so in Add mode the manufacturer is still chosen
			// from currentParentID.
			comboBoxSewingPatternManufacturer.SelectedItem = manufacturerName;

			return result;
		}

		public override void LoadSewingPatternManufacturerComboBox()
		{
			if (addEditItemController != null)
			{
				// The combo box the controller returns is stored back into the field, so later
				// code uses whatever instance comes back.
				comboBoxSewingPatternManufacturer = addEditItemController.LoadSewingPatternManufacturerComboBox(comboBoxSewingPatternManufacturer);
			}
		}

		/**
		 * Load the ratings combo
		 */
		public override void LoadSewingPatternRatingComboBox()
		{
			int currentRatingID;
			QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns sewingPatternObject;

			if (addEditItemController != null)
			{
				// Clearing first keeps a second load from adding the ratings twice.
				addEditItemController.ClearComboBox(comboBoxSewingPatternRating);

				//
				// Get the current rating ID if one is available
				//
				currentRatingID = 0;
				if (addEditItemController.currentDataRow != null)
				{
					sewingPatternObject = new SewingPatterns();

					// The rating ID is checked before conversion so an empty or non-numeric value
					// falls back to 0.
					if (isNumber(addEditItemController.currentDataRow[sewingPatternObject.FIELD_SEWINGPATTERNRATINGID].ToString()))
					{
						currentRatingID = Convert.ToInt32(addEditItemController.currentDataRow[sewingPatternObject.FIELD_SEWINGPATTERNRATINGID].ToString());
					}

					sewingPatternObject = null;
				}
				// Gets 0 when there is no row or no numeric rating ID.
				LoadRatingsComboBox(comboBoxSewingPatternRating, currentRatingID);
			}

		}

		/**
		 * Get the next sewing pattern ID
		 */
		public int GetNextID()
		{
			// The ID comes straight from SewingPatterns.GetNextID; the 0 here is only its starting
			// value.
			int returnID = 0;
			SewingPatterns sewingPatternsObject = new SewingPatterns();

			// The next ID is taken from sewingPatternsDataTable, so it depends on what that table
			// holds when this is called.
			returnID = sewingPatternsObject.GetNextID(sewingPatternsDataTable);
			sewingPatternsObject = null;

			return returnID;
		}
	}
}
