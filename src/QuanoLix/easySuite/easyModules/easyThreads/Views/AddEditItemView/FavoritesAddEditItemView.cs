/*
 * Shows a resizable dialog for adding or editing one Favorites list entry, with a required name,
 * free-form notes, a read-only last-updated stamp and an optional picture. The constructor stores
 * the row and mode and builds a FavoritesAddEditItemController on the same row. SetFields copies
 * row values into the controls, and ValidateForm checks the name before anything is accepted.
 * Picture state is carried in two hidden labels: SetFields seeds them, buttonPicture_Click passes
 * them to PictureForm, and on OK it writes the result back to the labels and, when a row exists,
 * to the row. AddEditItemView_Resize recomputes every position from ClientSize.
 */
using System;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.PictureView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.AddEditItemView
{
	/// <summary>
	/// Add/edit dialog for one Favorites list row; a null row means there is no existing row to
	/// read from or write the picture back to.
	/// </summary>
	public class FavoritesAddEditItemView : IAddEditItemView 
	{
		private const string MODULENAME = "FavoritesAddEditItemView.cs";

		/// <summary>
		/// InitializeComponent runs before the fields are stored, so no designer-time handler sees
		/// currentDataRow or mode yet.
		/// </summary>
		public FavoritesAddEditItemView(DataRow datarow, string mode, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();

            currentDataRow = datarow;
            SetMode(mode);
            mdiParent = mdiparent;
            itemName = "Favorites List";
            currentModule = currentmodule;

            // The controller gets the same row, mode and parent as the view so both work on one
            // record.
            addEditItemController = new FavoritesAddEditItemController(datarow, mode, mdiparent, currentModule);
        }

        /// <summary>
        /// Builds the controls at designer positions that AddEditItemView_Resize later replaces.
        /// SuspendLayout and ResumeLayout(false) batch the additions so no layout pass runs per
        /// control. Through AcceptButton, Enter triggers OK, and Escape or the Cancel button closes
        /// the dialog with DialogResult.Cancel. The last-updated box is disabled, so it only
        /// displays the stored stamp. The three buttons get no Size, so they keep the default
        /// Button size, which keeps the Picture offset in Resize aligned.
        /// </summary>
        public override void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FavoritesAddEditItemView));

            this.labelNameRequired = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelNotes = new System.Windows.Forms.Label();
            this.textBoxNotes = new System.Windows.Forms.TextBox();
            this.labelImageFileName = new System.Windows.Forms.Label();
            this.labelEmbeddedImage = new System.Windows.Forms.Label();
            this.textBoxLastUpdated = new System.Windows.Forms.TextBox();
            this.labelLastUpdated = new System.Windows.Forms.Label();
            this.labelRequiredText = new System.Windows.Forms.Label();
            this.buttonPicture = new System.Windows.Forms.Button();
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
            this.labelNameRequired.ForeColor = Color.Red;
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
            // labelNotes
            // 
            this.labelNotes.Location = new System.Drawing.Point(8, 36);
            this.labelNotes.Name = "labelNotes";
            this.labelNotes.Size = new System.Drawing.Size(80, 17);
            this.labelNotes.TabIndex = 2;
            this.labelNotes.Text = "Notes:";
            this.labelNotes.Visible = true;
            // 
            // textBoxNotes
            // 
            this.textBoxNotes.Location = new System.Drawing.Point(88, 36);
            this.textBoxNotes.Multiline = true;
            this.textBoxNotes.Name = "textBoxNotes";
            this.textBoxNotes.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxNotes.Size = new System.Drawing.Size(240, 40);
            this.textBoxNotes.TabIndex = 3;
            this.textBoxNotes.Text = "";
            this.textBoxNotes.Visible = true;
            // 
            // textBoxLastUpdated
            // 
            this.textBoxLastUpdated.Location = new System.Drawing.Point(88, 84);
            this.textBoxLastUpdated.Name = "textBoxLastUpdated";
            this.textBoxLastUpdated.Size = new System.Drawing.Size(240, 20);
            this.textBoxLastUpdated.TabIndex = 4;
            this.textBoxLastUpdated.Text = "";
            this.textBoxLastUpdated.Enabled = false;
            this.textBoxLastUpdated.Visible = true;
            // 
            // labelLastUpdated
            // 
            this.labelLastUpdated.Location = new System.Drawing.Point(8, 84);
            this.labelLastUpdated.Name = "labelLastUpdated";
            this.labelLastUpdated.Size = new System.Drawing.Size(80, 17);
            this.labelLastUpdated.TabIndex = 5;
            this.labelLastUpdated.Text = "Last Updated:";
            this.labelLastUpdated.Visible = true;
            // 
            // labelImageFileName
            // 
            this.labelImageFileName.Location = new System.Drawing.Point(8, 10);
            this.labelImageFileName.Name = "labelImageFileName";
            this.labelImageFileName.Size = new System.Drawing.Size(80, 17);
            this.labelImageFileName.TabIndex = 6;
            this.labelImageFileName.Text = "";
            this.labelImageFileName.Visible = false;
            // 
            // labelEmbeddedImage
            // 
            this.labelEmbeddedImage.Location = new System.Drawing.Point(8, 10);
            this.labelEmbeddedImage.Name = "labelEmbeddedImage";
            this.labelEmbeddedImage.Size = new System.Drawing.Size(80, 17);
            this.labelEmbeddedImage.TabIndex = 7;
            this.labelEmbeddedImage.Text = "";
            this.labelEmbeddedImage.Visible = false;
            // 
            // labelRequiredText
            // 
            this.labelRequiredText.Location = new System.Drawing.Point(2, 207);
            this.labelRequiredText.Name = "labelRequiredText";
            this.labelRequiredText.Size = new System.Drawing.Size(120, 17);
            this.labelRequiredText.TabIndex = 6;
            this.labelRequiredText.Text = "* Required Field";
            this.labelRequiredText.ForeColor = Color.Red;
            this.labelRequiredText.Visible = true;
            // 
            // buttonPicture
            // 
            this.buttonPicture.Location = new System.Drawing.Point(8, 114);
            this.buttonPicture.Name = "buttonPicture";
            this.buttonPicture.TabIndex = 8;
            this.buttonPicture.Text = "&Picture...";
            this.buttonPicture.Visible = true;
            this.buttonPicture.Click += new System.EventHandler(this.buttonPicture_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(176, 114);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 9;
            this.buttonOK.Text = "&OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(256, 114);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // FavoritesAddEditItemView
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(336, 145);
            this.Controls.Add(this.labelNameRequired);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelNotes);
            this.Controls.Add(this.textBoxNotes);
            this.Controls.Add(this.labelLastUpdated);
            this.Controls.Add(this.textBoxLastUpdated);
            this.Controls.Add(this.labelRequiredText);
            this.Controls.Add(this.buttonPicture);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FavoritesAddEditItemView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add/Edit Favorites List";
            this.Load += new System.EventHandler(this.AddEditItemView_Load);
            this.Activated += new System.EventHandler(this.AddEditItemView_Activated);
            this.Resize += new System.EventHandler(this.AddEditItemView_Resize);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Lays the form out from the bottom-right corner; margin and labelOffset come from the
        /// base view.
        /// </summary>
        public override void AddEditItemView_Resize(object sender, System.EventArgs e)
        {
            // Cancel is placed first because OK and Picture are positioned from it. With a margin
            // of 8 and the default 75-pixel button width, a 336-wide client puts Cancel at 336 - 8
            // - 75 = 253.
            buttonCancel.Left = (ClientSize.Width - margin - buttonCancel.Width);
            buttonCancel.Top = (ClientSize.Height - margin - buttonCancel.Height);
            // OK sits one margin left of Cancel and shares its top.
            buttonOK.Left = (buttonCancel.Left - margin - buttonOK.Width);
            buttonOK.Top = buttonCancel.Top;
            // Picture is offset by OK's width rather than its own, so it lines up only while both
            // buttons are the same width.
            buttonPicture.Left = (buttonOK.Left - margin - buttonOK.Width);
            // Picture takes its top from the form height directly, not from OK, so the two match
            // only while both buttons are equally tall.
            buttonPicture.Top = (ClientSize.Height - margin - buttonPicture.Height);
            labelNameRequired.Left = margin;
            labelNameRequired.Top = margin;
            // The 6-pixel asterisk sits at the left margin and the Name label one margin further
            // right, so the asterisk fits as long as margin is at least its width.
            labelName.Left = (labelNameRequired.Left + margin);
            labelName.Top = (margin + labelOffset);
            textBoxName.Left = (labelName.Left + labelName.Width + margin);
            textBoxName.Top = margin;
            // Each text box stretches to one margin short of the right edge, so widening the form
            // widens Name, Notes and Last Updated by the same amount.
            textBoxName.Width = (ClientSize.Width - margin - textBoxName.Left);
            labelNotes.Left = labelName.Left;
            labelNotes.Top = (labelName.Top + labelName.Height + margin + labelOffset);
            textBoxNotes.Left = (labelNotes.Left + labelNotes.Width + margin);
            textBoxNotes.Top = (textBoxName.Top + textBoxName.Height + margin);
            textBoxNotes.Width = (ClientSize.Width - margin - textBoxNotes.Left);
            // Notes takes whatever height is left after the buttons, the required-field note and
            // the last-updated box, so it is the only control that grows with the form.
            textBoxNotes.Height = (ClientSize.Height - margin - buttonOK.Height - margin - labelRequiredText.Height - margin - textBoxLastUpdated.Height - margin - textBoxNotes.Top);
            labelLastUpdated.Left = labelName.Left;
            // Last-updated fields follow Notes, so this must run after Notes' height is set.
            labelLastUpdated.Top = (textBoxNotes.Top + textBoxNotes.Height + margin + labelOffset);
            textBoxLastUpdated.Left = (labelLastUpdated.Left + labelLastUpdated.Width + margin);
            textBoxLastUpdated.Top = (textBoxNotes.Top + textBoxNotes.Height + margin);
            textBoxLastUpdated.Width = (ClientSize.Width - margin - textBoxLastUpdated.Left);
            labelRequiredText.Left = margin;
            // The required-field note is placed last because its top depends on the final position
            // of the last-updated label.
            labelRequiredText.Top = (labelLastUpdated.Top + labelLastUpdated.Height + margin);
        }

        public override void buttonPicture_Click(object sender, System.EventArgs e)
        {
            SystemUserDAO.Favorites favoritesDAO;
            string imageFileName;
            string embeddedImage;

            // The DAO instance is used only for its column-name fields, to index the row.
            favoritesDAO = new SystemUserDAO.Favorites();

            imageFileName = "";
            embeddedImage = "";

            if (currentDataRow != null)
            {
                // Stored file names hold apostrophes as "&apos;", decoded here before showing
                // them.
                imageFileName = currentDataRow[favoritesDAO.FIELD_FAVORITEIMAGEFILENAME].ToString().Replace("&apos;", "'");
                embeddedImage = currentDataRow[favoritesDAO.FIELD_FAVORITEEMBEDDEDIMAGE].ToString();
            }

            // The hidden labels overwrite the row values, so edits made earlier in this dialog win
            // over the stored row.
            imageFileName = labelImageFileName.Text.Replace("&apos;", "'");
            embeddedImage = labelEmbeddedImage.Text;

            // pictureForm is a field of the base view. The using block disposes the picture dialog
            // once it returns, whatever the result.
            using (pictureForm = new PictureForm(imageFileName, embeddedImage, mdiParent, currentModule))
	        {
                if (pictureForm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    // Apostrophes are re-encoded to "&apos;" before the name is kept in the label
                    // or the row.
                    labelImageFileName.Text = pictureForm.textBoxFileName.Text.Replace("'", "&apos;");
                    // The embedded-image text is copied as is, with no apostrophe encoding.
                    labelEmbeddedImage.Text = pictureForm.labelEmbeddedImage.Text;

                    // Without a row the picture lives only in the hidden labels until the
                    // controller saves.
                    if (currentDataRow != null)
                    {
                        // The row is updated as soon as the picture dialog returns OK, whichever
                        // button later closes this dialog.
                        currentDataRow[favoritesDAO.FIELD_FAVORITEIMAGEFILENAME] = labelImageFileName.Text;
                        currentDataRow[favoritesDAO.FIELD_FAVORITEEMBEDDEDIMAGE] = labelEmbeddedImage.Text;
                    }
                }

                favoritesDAO = null;
	        }
        }

        // Fill in fields with current data
        public override Boolean SetFields()
        {
            // success is never set to false here, so SetFields always returns true.
            Boolean success = true;
            SystemUserDAO.Favorites favoritesDAO = new SystemUserDAO.Favorites();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            // With a null row, every control keeps the empty text set in InitializeComponent.
            if (currentDataRow != null)
            {
                textBoxName.Text = commonFormatFunctions.FormatStringForDisplay(currentDataRow[favoritesDAO.FIELD_FAVORITENAME].ToString());
                textBoxNotes.Text = commonFormatFunctions.FormatStringForDisplay(currentDataRow[favoritesDAO.FIELD_FAVORITENOTES].ToString());
                // The timestamp is shown as the column's ToString text and does not go through
                // FormatStringForDisplay.
                textBoxLastUpdated.Text = currentDataRow[favoritesDAO.FIELD_FAVORITELASTUPDATED].ToString();
                // The hidden labels hold the picture state for buttonPicture_Click and the save
                // path.
                labelImageFileName.Text = commonFormatFunctions.FormatStringForDisplay(currentDataRow[favoritesDAO.FIELD_FAVORITEIMAGEFILENAME].ToString());
                // The embedded-image column is copied verbatim, unlike the file name, which goes
                // through FormatStringForDisplay.
                labelEmbeddedImage.Text = currentDataRow[favoritesDAO.FIELD_FAVORITEEMBEDDEDIMAGE].ToString();
            }
                
            favoritesDAO = null;
            commonFormatFunctions = null;
            return success;
        }

        /// <summary>
        /// Plain validation checks only that a name is present; callers must ask for the duplicate
        /// check.
        /// </summary>
        public override Boolean ValidateForm()
        {
            // Set shouldCheckForDuplicateName to false by default
            Boolean shouldCheckForDuplicateName = false;
            Boolean success = ValidateForm(shouldCheckForDuplicateName);
            return success;
        }
		
        /// <summary>
        /// Returns false and shows one message box when the name is empty, or, when the caller
        /// asks, when IsDuplicateName reports the name as already used.
        /// </summary>
        public override Boolean ValidateForm(Boolean shouldCheckForDuplicateName)
        {
            Boolean success = true;
            string caption = "";
            string msgToDisplay = "";

            // If the name box does not exist, no check runs and validation passes with no message.
            if (textBoxName != null)
            {
                // Only an empty string fails; a name of spaces passes.
                if (textBoxName.Text == "")
                {
                    success = false;
                    caption = "Missing Name";
                    msgToDisplay = "You must enter a Name.";
                    // Focus moves to the name box only for a missing name, not for a duplicate
                    // one.
                    textBoxName.Focus();
                }
                else if (shouldCheckForDuplicateName == true)
                {
                    // The duplicate lookup runs only after the empty-name test has passed, so it
                    // never receives an empty string.
                    if (IsDuplicateName(textBoxName.Text))
                    {
                        success = false;
                        caption = "Duplicate Name";
                        msgToDisplay = "There is already a My Favorites List with that name.  \r\nPlease select another name.";
                    }
                }
            }
			
            // At most one message is shown, since the missing-name check skips the duplicate
            // check.
            if (msgToDisplay != "")
            {
                // The message box is shown with this dialog as its owner and offers only an OK
                // button.
                commonFormFunctions.MsgBox(this, msgToDisplay, caption, MessageBoxButtons.OK);
            }

            // The same false is returned for a missing name and for a duplicate one, so a caller
            // cannot tell from the return value which check failed.
            return success;
        }
	}
}
