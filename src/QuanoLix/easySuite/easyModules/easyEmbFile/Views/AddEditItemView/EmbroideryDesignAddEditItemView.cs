/*
 * Provides the dialog for adding or editing one embroidery design record. The constructor stores
 * the record row, id, parent form and module, converts the mode text, and builds a controller that
 * fills the rating combo box and both list boxes on Load. After loading, the form sets its title
 * and position, lays out the buttons and inputs, and moves focus to the name box. SetData copies
 * the name, file location, rating and description from the row into the controls. validateForm
 * then checks that Name and Display Name are not empty and shows a message for the first empty
 * one.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Resources;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.AddEditItemController;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.AddEditItemView
{
	/// <summary>
	/// EmbroideryDesignAddEditItem View
	/// </summary>
	public class EmbroideryDesignAddEditItemView : IAddEditItemView
	{
		/// <summary>
		/// Reported as the module name in every error log entry from this form.
		/// </summary>
		private const string MODULENAME = "EmbroideryDesignAddEditItemView.cs"; // filename for error logging

        /// <summary>
        /// The controller is given the raw mode string, while this view keeps only the value that
        /// GetMode returns.
        /// </summary>
        public EmbroideryDesignAddEditItemView(DataRow datarow, string mode, int currentid, Form mdiparent, easyModule currentmodule)
		{
			// Required for Win Form Designer support
			InitializeComponent();

			currentDataRow = datarow;
			currentID = currentid;
			mdiParent = mdiparent;
            currentMode = GetMode(mode);
			// currentModule must be assigned before the next line, because the controller is built
			// from this field and not from the constructor parameter.
			currentModule = currentmodule;
            addEditItemController = new EmbroideryDesignAddEditItemController(datarow, mode, currentid, mdiparent, currentModule);
		}

		/// <summary>
		/// Initialize Components
		/// </summary>
		public override void InitializeComponent() 
		{  
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EmbroideryDesignAddEditItemView));
			this.labelNameRequired = new System.Windows.Forms.Label();
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.labelDisplayNameRequired = new System.Windows.Forms.Label();
			this.labelDisplayName = new System.Windows.Forms.Label();
			this.textBoxDisplayName = new System.Windows.Forms.TextBox();
			this.labelStitchCount = new System.Windows.Forms.Label();
			this.textBoxStitchCount = new System.Windows.Forms.TextBox();
			this.labelDesignSize = new System.Windows.Forms.Label();
			this.labelDesignSize_Width = new System.Windows.Forms.Label();
			this.textBoxDesignSize_Width = new System.Windows.Forms.TextBox();
			this.labelDesignSize_Height = new System.Windows.Forms.Label();
			this.textBoxDesignSize_Height = new System.Windows.Forms.TextBox();
			this.labelDesignedBy = new System.Windows.Forms.Label();
			this.textBoxDesignedBy = new System.Windows.Forms.TextBox();
			this.labelCompanyName = new System.Windows.Forms.Label();
			this.textBoxCompanyName = new System.Windows.Forms.TextBox();
			this.labelEmbroideryDesignTypeRequired = new System.Windows.Forms.Label();
			this.labelEmbroideryDesignType = new System.Windows.Forms.Label();
			this.comboBoxEmbroideryDesignRating = new System.Windows.Forms.ComboBox();
			this.labelEmbroideryDesignWeightRequired = new System.Windows.Forms.Label();
			this.labelEmbroideryDesignWeight = new System.Windows.Forms.Label();
			this.listBoxEmbroideryDesignCategoryItems = new System.Windows.Forms.ListBox();
			this.labelEmbroideryDesignSpoolSizeRequired = new System.Windows.Forms.Label();
			this.labelEmbroideryDesignSpoolSize = new System.Windows.Forms.Label();
			this.listBoxEmbroideryDesignKeywords = new System.Windows.Forms.ListBox();
			this.labelDescription = new System.Windows.Forms.Label();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.checkBoxIsIncluded = new System.Windows.Forms.CheckBox();
			this.labelRequiredText = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelNameRequired
            // 
            this.labelNameRequired.Location = new System.Drawing.Point(2, 10);
            this.labelNameRequired.Name = "labelNameRequired";
            this.labelNameRequired.Size = new System.Drawing.Size(6, 17);
            this.labelNameRequired.TabIndex = 0;
            this.labelNameRequired.Text = "*";
            this.labelNameRequired.ForeColor = System.Drawing.Color.Red;
            this.labelNameRequired.Visible = true;
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(8, 10);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(80, 17);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name:";
            this.labelName.Visible = true;
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(88, 8);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(240, 20);
            this.textBoxName.TabIndex = 1;
            this.textBoxName.Text = "";
            this.textBoxName.Visible = true;
            // 
            // labelDisplayNameRequired
            // 
            this.labelDisplayNameRequired.Location = new System.Drawing.Point(2, 38);
            this.labelDisplayNameRequired.Name = "labelDisplayNameRequired";
            this.labelDisplayNameRequired.Size = new System.Drawing.Size(6, 17);
            this.labelDisplayNameRequired.TabIndex = 0;
            this.labelDisplayNameRequired.Text = "*";
            this.labelDisplayNameRequired.ForeColor = System.Drawing.Color.Red;
            this.labelDisplayNameRequired.Visible = true;
            // 
            // labelDisplayName
            // 
            this.labelDisplayName.Location = new System.Drawing.Point(8, 38);
            this.labelDisplayName.Name = "labelDisplayName";
            this.labelDisplayName.Size = new System.Drawing.Size(80, 17);
            this.labelDisplayName.TabIndex = 2;
            this.labelDisplayName.Text = "DisplayName:";
            this.labelDisplayName.Visible = true;
            // 
            // textBoxDisplayName
            // 
            this.textBoxDisplayName.Location = new System.Drawing.Point(88, 36);
            this.textBoxDisplayName.Name = "textBoxDisplayName";
            this.textBoxDisplayName.Size = new System.Drawing.Size(240, 20);
            this.textBoxDisplayName.TabIndex = 3;
            this.textBoxDisplayName.Text = "";
            this.textBoxDisplayName.Visible = true;
            // 
            // labelStitchCount
            // 
            this.labelStitchCount.Location = new System.Drawing.Point(8, 38);
            this.labelStitchCount.Name = "labelStitchCount";
            this.labelStitchCount.Size = new System.Drawing.Size(80, 17);
            this.labelStitchCount.TabIndex = 2;
            this.labelStitchCount.Text = "Stitch Count:";
            this.labelStitchCount.Visible = true;
            // 
            // textBoxStitchCount
            // 
            this.textBoxStitchCount.Location = new System.Drawing.Point(88, 36);
            this.textBoxStitchCount.Name = "textBoxStitchCount";
            this.textBoxStitchCount.Size = new System.Drawing.Size(240, 20);
            this.textBoxStitchCount.TabIndex = 3;
            this.textBoxStitchCount.Text = "";
            this.textBoxStitchCount.Visible = true;
            // 
            // labelDesignSize
            // 
            this.labelDesignSize.Location = new System.Drawing.Point(8, 38);
            this.labelDesignSize.Name = "labelDesignSize";
            this.labelDesignSize.Size = new System.Drawing.Size(80, 17);
            this.labelDesignSize.TabIndex = 2;
            this.labelDesignSize.Text = "Design Size:";
            this.labelDesignSize.Visible = true;
            // 
            // labelDesignSize_Width
            // 
            this.labelDesignSize_Width.Location = new System.Drawing.Point(8, 38);
            this.labelDesignSize_Width.Name = "labelDesignSize_Width";
            this.labelDesignSize_Width.Size = new System.Drawing.Size(80, 17);
            this.labelDesignSize_Width.TabIndex = 2;
            this.labelDesignSize_Width.Text = "Width:";
            this.labelDesignSize_Width.Visible = true;
            // 
            // textBoxDesignSize_Width
            // 
            this.textBoxDesignSize_Width.Location = new System.Drawing.Point(88, 36);
            this.textBoxDesignSize_Width.Name = "textBoxDesignSize_Width";
            this.textBoxDesignSize_Width.Size = new System.Drawing.Size(240, 20);
            this.textBoxDesignSize_Width.TabIndex = 3;
            this.textBoxDesignSize_Width.Text = "";
            this.textBoxDesignSize_Width.Visible = true;
            // 
            // labelDesignSize_Height
            // 
            this.labelDesignSize_Height.Location = new System.Drawing.Point(8, 38);
            this.labelDesignSize_Height.Name = "labelDesignSize_Height";
            this.labelDesignSize_Height.Size = new System.Drawing.Size(80, 17);
            this.labelDesignSize_Height.TabIndex = 2;
            this.labelDesignSize_Height.Text = "Height:";
            this.labelDesignSize_Height.Visible = true;
            // 
            // textBoxDesignSize_Height
            // 
            this.textBoxDesignSize_Height.Location = new System.Drawing.Point(88, 36);
            this.textBoxDesignSize_Height.Name = "textBoxDesignSize_Height";
            this.textBoxDesignSize_Height.Size = new System.Drawing.Size(240, 20);
            this.textBoxDesignSize_Height.TabIndex = 3;
            this.textBoxDesignSize_Height.Text = "";
            this.textBoxDesignSize_Height.Visible = true;
            // 
            // labelDesignedBy
            // 
            this.labelDesignedBy.Location = new System.Drawing.Point(8, 38);
            this.labelDesignedBy.Name = "labelDesignedBy";
            this.labelDesignedBy.Size = new System.Drawing.Size(80, 17);
            this.labelDesignedBy.TabIndex = 2;
            this.labelDesignedBy.Text = "File Location:";
            this.labelDesignedBy.Visible = true;
            // 
            // textBoxDesignedBy
            // 
            this.textBoxDesignedBy.Location = new System.Drawing.Point(88, 36);
            this.textBoxDesignedBy.Name = "textBoxDesignedBy";
            this.textBoxDesignedBy.Size = new System.Drawing.Size(240, 20);
            this.textBoxDesignedBy.TabIndex = 3;
            this.textBoxDesignedBy.Text = "";
            this.textBoxDesignedBy.Visible = true;
            // 
            // labelCompanyName
            // 
            this.labelCompanyName.Location = new System.Drawing.Point(8, 38);
            this.labelCompanyName.Name = "labelCompanyName";
            this.labelCompanyName.Size = new System.Drawing.Size(80, 17);
            this.labelCompanyName.TabIndex = 2;
            this.labelCompanyName.Text = "Company:";
            this.labelCompanyName.Visible = true;
            // 
            // textBoxCompanyName
            // 
            this.textBoxCompanyName.Location = new System.Drawing.Point(88, 36);
            this.textBoxCompanyName.Name = "textBoxCompanyName";
            this.textBoxCompanyName.Size = new System.Drawing.Size(240, 20);
            this.textBoxCompanyName.TabIndex = 3;
            this.textBoxCompanyName.Text = "";
            this.textBoxCompanyName.Visible = true;
            // 
            // labelEmbroideryDesignTypeRequired
            // 
            this.labelEmbroideryDesignTypeRequired.Location = new System.Drawing.Point(2, 64);
            this.labelEmbroideryDesignTypeRequired.Name = "labelEmbroideryDesignTypeRequired";
            this.labelEmbroideryDesignTypeRequired.Size = new System.Drawing.Size(6, 17);
            this.labelEmbroideryDesignTypeRequired.TabIndex = 0;
            this.labelEmbroideryDesignTypeRequired.Text = "*";
            this.labelEmbroideryDesignTypeRequired.ForeColor = System.Drawing.Color.Red;
            this.labelEmbroideryDesignTypeRequired.Visible = true;
            // 
            // labelEmbroideryDesignType
            // 
            this.labelEmbroideryDesignType.Location = new System.Drawing.Point(8, 64);
            this.labelEmbroideryDesignType.Name = "labelEmbroideryDesignType";
            this.labelEmbroideryDesignType.Size = new System.Drawing.Size(80, 17);
            this.labelEmbroideryDesignType.TabIndex = 6;
            this.labelEmbroideryDesignType.Text = "Type:";
            this.labelEmbroideryDesignType.Visible = true;
            // 
            // comboBoxEmbroideryDesignRating
            // 
            this.comboBoxEmbroideryDesignRating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEmbroideryDesignRating.ItemHeight = 13;
            this.comboBoxEmbroideryDesignRating.Location = new System.Drawing.Point(88, 62);
            this.comboBoxEmbroideryDesignRating.Name = "comboBoxEmbroideryDesignRating";
            this.comboBoxEmbroideryDesignRating.Size = new System.Drawing.Size(240, 21);
            this.comboBoxEmbroideryDesignRating.TabIndex = 7;
            this.comboBoxEmbroideryDesignRating.Text = "";
            this.comboBoxEmbroideryDesignRating.Visible = true;
            // 
            // labelEmbroideryDesignWeightRequired
            // 
            this.labelEmbroideryDesignWeightRequired.Location = new System.Drawing.Point(2, 93);
            this.labelEmbroideryDesignWeightRequired.Name = "labelEmbroideryDesignWeightRequired";
            this.labelEmbroideryDesignWeightRequired.Size = new System.Drawing.Size(6, 17);
            this.labelEmbroideryDesignWeightRequired.TabIndex = 0;
            this.labelEmbroideryDesignWeightRequired.Text = "*";
            this.labelEmbroideryDesignWeightRequired.ForeColor = System.Drawing.Color.Red;
            this.labelEmbroideryDesignWeightRequired.Visible = true;
            // 
            // labelEmbroideryDesignWeight
            // 
            this.labelEmbroideryDesignWeight.Location = new System.Drawing.Point(8, 93);
            this.labelEmbroideryDesignWeight.Name = "labelEmbroideryDesignWeight";
            this.labelEmbroideryDesignWeight.Size = new System.Drawing.Size(80, 17);
            this.labelEmbroideryDesignWeight.TabIndex = 8;
            this.labelEmbroideryDesignWeight.Text = "Weight:";
            this.labelEmbroideryDesignWeight.Visible = true;
            // 
            // listBoxEmbroideryDesignCategoryItems
            // 
            this.listBoxEmbroideryDesignCategoryItems.Location = new System.Drawing.Point(88, 91);
            this.listBoxEmbroideryDesignCategoryItems.Name = "listBoxEmbroideryDesignCategoryItems";
            this.listBoxEmbroideryDesignCategoryItems.Size = new System.Drawing.Size(240, 21);
            this.listBoxEmbroideryDesignCategoryItems.TabIndex = 9;
            this.listBoxEmbroideryDesignCategoryItems.Text = "";
            this.listBoxEmbroideryDesignCategoryItems.Visible = true;
            // 
            // labelEmbroideryDesignSpoolSizeRequired
            // 
            this.labelEmbroideryDesignSpoolSizeRequired.Location = new System.Drawing.Point(2, 122);
            this.labelEmbroideryDesignSpoolSizeRequired.Name = "labelEmbroideryDesignSpoolSizeRequired";
            this.labelEmbroideryDesignSpoolSizeRequired.Size = new System.Drawing.Size(6, 17);
            this.labelEmbroideryDesignSpoolSizeRequired.TabIndex = 0;
            this.labelEmbroideryDesignSpoolSizeRequired.Text = "*";
            this.labelEmbroideryDesignSpoolSizeRequired.ForeColor = System.Drawing.Color.Red;
            this.labelEmbroideryDesignSpoolSizeRequired.Visible = true;
            // 
            // labelEmbroideryDesignSpoolSize
            // 
            this.labelEmbroideryDesignSpoolSize.Location = new System.Drawing.Point(8, 122);
            this.labelEmbroideryDesignSpoolSize.Name = "labelEmbroideryDesignSpoolSize";
            this.labelEmbroideryDesignSpoolSize.Size = new System.Drawing.Size(80, 17);
            this.labelEmbroideryDesignSpoolSize.TabIndex = 10;
            this.labelEmbroideryDesignSpoolSize.Text = "SpoolSize:";
            this.labelEmbroideryDesignSpoolSize.Visible = true;
            // 
            // listBoxEmbroideryDesignKeywords
            // 
            this.listBoxEmbroideryDesignKeywords.Location = new System.Drawing.Point(88, 120);
            this.listBoxEmbroideryDesignKeywords.Name = "listBoxEmbroideryDesignKeywords";
            this.listBoxEmbroideryDesignKeywords.Size = new System.Drawing.Size(240, 21);
            this.listBoxEmbroideryDesignKeywords.TabIndex = 11;
            this.listBoxEmbroideryDesignKeywords.Text = "";
            this.listBoxEmbroideryDesignKeywords.Visible = true;
            // 
            // labelDescription
            // 
            this.labelDescription.Location = new System.Drawing.Point(8, 151);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(80, 17);
            this.labelDescription.TabIndex = 12;
            this.labelDescription.Text = "Description:";
            this.labelDescription.Visible = true;
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(88, 149);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxDescription.Size = new System.Drawing.Size(240, 40);
            this.textBoxDescription.TabIndex = 13;
            this.textBoxDescription.Text = "";
            this.textBoxDescription.Visible = true;
            // 
            // checkBoxIsIncluded
            // 
            this.checkBoxIsIncluded.Location = new System.Drawing.Point(8, 182);
            this.checkBoxIsIncluded.Name = "checkBoxIsIncluded";
            this.checkBoxIsIncluded.Size = new System.Drawing.Size(104, 24);
            this.checkBoxIsIncluded.TabIndex = 14;
            this.checkBoxIsIncluded.Text = "Included?";
            this.checkBoxIsIncluded.Visible = true;
            // 
            // labelRequiredText
            // 
            this.labelRequiredText.Location = new System.Drawing.Point(2, 207);
            this.labelRequiredText.Name = "labelRequiredText";
            this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
            this.labelRequiredText.TabIndex = 6;
            this.labelRequiredText.Text = "* Required Field";
            this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
            this.labelRequiredText.Visible = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(176, 197);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 15;
            this.buttonOK.Text = "&OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(256, 197);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 16;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // EmbroideryDesignAddEditItemView
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(336, 228);
            this.Controls.Add(this.labelNameRequired);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelDisplayNameRequired);
            this.Controls.Add(this.labelDisplayName);
            this.Controls.Add(this.textBoxDisplayName);
            this.Controls.Add(this.labelEmbroideryDesignTypeRequired);
            this.Controls.Add(this.labelEmbroideryDesignType);
            this.Controls.Add(this.comboBoxEmbroideryDesignRating);
            this.Controls.Add(this.labelEmbroideryDesignWeightRequired);
            this.Controls.Add(this.labelEmbroideryDesignWeight);
            this.Controls.Add(this.listBoxEmbroideryDesignCategoryItems);
            this.Controls.Add(this.labelEmbroideryDesignSpoolSizeRequired);
            this.Controls.Add(this.labelEmbroideryDesignSpoolSize);
            this.Controls.Add(this.listBoxEmbroideryDesignKeywords);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.checkBoxIsIncluded);
            this.Controls.Add(this.labelRequiredText);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EmbroideryDesignAddEditItemView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add/Edit EmbroideryDesign";
            this.Load += new System.EventHandler(this.AddEditItemView_Load);
            this.Activated += new System.EventHandler(this.AddEditItemView_Activated);
            this.ResumeLayout(false);
        }  // end InitializeComponent

        /// <summary>
        /// EmbroideryDesignAddEditItemView Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void AddEditItemView_Load(object sender, System.EventArgs e)
        {
            try
            {
                bool success = false;

                // When there is no controller, the lists stay empty but titling, layout and focus
                // still run.
                if (addEditItemController != null)
                {
                    // The lists are filled before any record values are applied, so a later
                    // selection by name can find a matching entry.
                    addEditItemController.LoadEmbroideryDesignCategoryItemsListBox(listBoxEmbroideryDesignCategoryItems);
                    addEditItemController.LoadEmbroideryDesignRatingComboBox(comboBoxEmbroideryDesignRating);
                    addEditItemController.LoadEmbroideryDesignKeywordsListBox(listBoxEmbroideryDesignKeywords);
                }

                success = SetText("EmbroideryDesign");
                SetLocation();
                // firstTextBox must be set before SetFirstFocus, which moves focus to it.
                firstTextBox = textBoxName;    // set first textbox for focus
                // Layout is run once here by hand because the size set in InitializeComponent is
                // not reapplied through the resize handler.
                AddEditItemView_Resize(sender, e);
                SetFirstFocus();   // set the focus to first text box
            }
            catch (Exception ex)
            {
                // Load failures are logged and not rethrown, so the form still opens with whatever
                // was filled before the error.
                errorLogger.LogError(MODULENAME, "AddEditItemView_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// EmbroideryDesignAddEditItemView Resize
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void AddEditItemView_Resize(object sender, System.EventArgs e)
        {
            // Buttons are anchored to the bottom-right corner: Cancel sits one margin from the
            // right and bottom edges, and OK sits one margin to its left on the same row.
            buttonCancel.Left = ClientSize.Width - margin - buttonCancel.Width;
            // OK is placed relative to Cancel's new Left, so Cancel's position has to be computed
            // first.
            buttonOK.Left = buttonCancel.Left - margin - buttonOK.Width;
            buttonCancel.Top = ClientSize.Height - margin - buttonCancel.Height;
            // Both buttons share a row because OK copies Cancel's Top.
            buttonOK.Top = buttonCancel.Top;

            // Each input stretches from its fixed left edge to one margin short of the right edge,
            // so widening the form widens the fields and not the labels.
            textBoxName.Width = ClientSize.Width - margin - textBoxName.Left;
            // For example, a client width of 336 with a margin of 8 gives a width of 336 - 8 - 88
            // = 240, which matches the width set in the designer.
            textBoxDisplayName.Width = ClientSize.Width - margin - textBoxDisplayName.Left;
            comboBoxEmbroideryDesignRating.Width = ClientSize.Width - margin - comboBoxEmbroideryDesignRating.Left;
            listBoxEmbroideryDesignCategoryItems.Width = ClientSize.Width - margin - listBoxEmbroideryDesignCategoryItems.Left;
            listBoxEmbroideryDesignKeywords.Width = ClientSize.Width - margin - listBoxEmbroideryDesignKeywords.Left;
            textBoxDescription.Width = ClientSize.Width - margin - textBoxDescription.Left;
        } // end EmbroideryDesignAddEditItemView Resize		

        /// <summary>
        /// This method sets the data for the form fields from the datarow.
        /// </summary>
        /// <returns></returns>
        public override bool SetData()
        {
            bool success = true;
            // This object is used only to look up column names in the row.
            Designs designs = new Designs();

            // With no row, as when adding a new entry, the fields keep their empty defaults and
            // the method still returns true.
            if (currentDataRow != null)
            {
                // A DBNull cell turns into an empty string through ToString, so the box is cleared
                // rather than failing.
                textBoxName.Text = currentDataRow[designs.FIELD_DESIGNNAME].ToString();
                // The display name box is filled from the file location field of the record.
                textBoxDisplayName.Text = currentDataRow[designs.FIELD_DESIGNFILELOCATION].ToString();
                // Selection matches by item value, so if the name returned is not among the loaded
                // items the combo box stays unselected; a null rating cell fails the Int32
                // conversion.
                comboBoxEmbroideryDesignRating.SelectedItem = addEditItemController.GetRatingName(Convert.ToInt32(currentDataRow[designs.FIELD_DESIGNRATINGID].ToString()));
                // The description is copied with no length limit into the multiline box.
                textBoxDescription.Text = currentDataRow[designs.FIELD_DESIGNDESCRIPTION].ToString();
            }

            designs = null;
            return success;
        } // End SetData()

        /// <summary>
        /// This method validates the form fields.
        /// </summary>
        /// <returns></returns>
        public override bool validateForm()
        {
            bool success = true;
            // An empty message means no check has failed yet, and later checks are gated on it.
            string message = "";
            CommonFormFunctions cff = new CommonFormFunctions();

            // check that the user has entered something in the textBoxName
            if (textBoxName.Text == "")
            {
                success = false;
                message = "You must enter a Name.";
                textBoxName.Focus();
            }

            // check that the user has entered something in the textBoxDisplayName
            if (message == "")
            {
                // This check runs only when Name passed, so just the first missing field is
                // reported and receives focus.
                if (textBoxDisplayName.Text == "")
                {
                    success = false;
                    message = "You must enter a Display Name.";
                    textBoxDisplayName.Focus();
                }
            }

            // At most one message box appears, and it has an empty caption.
            if (message != "")
            {
                cff.MsgBox(this, message, "", MessageBoxButtons.OK);
            }

            cff = null;
            // A false result means a required box was empty and focus has been moved to that box.
            return success;
        } // End validateForm()
	} // End class EmbroideryDesignAddEditItemView
} // End Namespace
