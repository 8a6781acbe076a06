/*
 * Shows a dialog for adding or editing a rating: a name, a value entered in the description box, a
 * read-only last-updated date, and an image file name and encoded image kept in two hidden labels.
 * Each constructor stores its arguments in the inherited fields and builds a
 * RatingAddEditItemController from the same arguments; the name-taking ones then ask the
 * controller for the rating id. SetData fills the controls, either from the strings given to the
 * richest constructor or from a data row that is passed in or loaded by that id. The picture
 * button updates the hidden labels, and validateForm requires both a name and a value.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.AddEditItemController;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.PictureView;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.AddEditItemView
{
	/// <summary>
	/// Summary description for RatingAddEditItemView.
	/// </summary>
	public class RatingAddEditItemView : IAddEditItemView
	{
		#region Fields

		/// <summary>
		/// Passed to the error logger as the source of exceptions caught in this form.
		/// </summary>
		private const string MODULENAME = "RatingAddEditItemView.cs";		

		#endregion

		#region Constructors
		
		public RatingAddEditItemView(DataRow datarow, string mode,
			int currentmoduleid, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();
			
			currentDataRow = datarow;
			currentModuleID = currentmoduleid;
			mdiParent = mdiparent;
			currentMode = GetMode(mode);
			currentModule = currentmodule;

			addEditItemController = new RatingAddEditItemController(datarow, mode,
				currentmoduleid, mdiparent, currentModule);
		}
		
		public RatingAddEditItemView(DataRow datarow, string mode,
			int currentmoduleid, int parentid, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();
			
			currentDataRow = datarow;
			currentModuleID = currentmoduleid;
			parentID = parentid;
			mdiParent = mdiparent;
			currentMode = GetMode(mode);
			currentModule = currentmodule;

			addEditItemController = new RatingAddEditItemController(datarow, mode,
				currentmoduleid, parentid, mdiparent, currentModule);
		}

		public RatingAddEditItemView(string mode, int currentmoduleid, 
			Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();

			currentModuleID = currentmoduleid;
			mdiParent = mdiparent;
			currentMode = GetMode(mode);
			currentModule = currentmodule;

			addEditItemController = new RatingAddEditItemController(mode,
				currentmoduleid, mdiparent, currentModule);
		}

		public RatingAddEditItemView(string mode, int currentmoduleid, 
			int parentid, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();

			currentModuleID = currentmoduleid;
			parentID = parentid;
			mdiParent = mdiparent;
			currentMode = GetMode(mode);
			currentModule = currentmodule;

			addEditItemController = new RatingAddEditItemController(mode,
				currentmoduleid, parentid, mdiparent, currentModule);
		}

		public RatingAddEditItemView(string mode, int currentmoduleid, 
			string name, Form mdiparent,easyModule currentmodule)
		{
			InitializeComponent();

			currentModuleID = currentmoduleid;			
			mdiParent = mdiparent;
			currentMode = GetMode(mode);
			currentModule = currentmodule;

			addEditItemController = new RatingAddEditItemController(mode,
				currentmoduleid, name, mdiparent, currentModule);

			// The controller has to exist before this call, because it resolves the name to the id
			// that SetData loads when no row and no field values were supplied.
			currentRatingID = addEditItemController.GetRatingID(name);
		}
		public RatingAddEditItemView(string mode, int currentmoduleid, 
			int parentid, string name, Form mdiparent,easyModule currentmodule)
		{
			InitializeComponent();

			currentModuleID = currentmoduleid;
			parentID = parentid;
			mdiParent = mdiparent;
			currentMode = GetMode(mode);
			currentModule = currentmodule;

			addEditItemController = new RatingAddEditItemController(mode,
				currentmoduleid, parentid, name, mdiparent, currentModule);

			currentRatingID = addEditItemController.GetRatingID(name);
		}

		/// <summary>
		/// Any non-empty value given here is copied straight into its control by SetData, which
		/// then skips the database lookup altogether.
		/// </summary>
		public RatingAddEditItemView(string mode, int currentmoduleid, 
			string ratingName, string ratingValue, 
			string lastUpdated, 
			string imageFileName, string embeddedImage, 
			Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();

			currentModuleID = currentmoduleid;
			currentRatingName = ratingName;
			currentRatingValue = ratingValue;			
			currentLastUpdated = lastUpdated;
			currentImageFileName = imageFileName;
			currentEmbeddedImage = embeddedImage;
			mdiParent = mdiparent;
			currentMode = GetMode(mode);
			currentModule = currentmodule;

			addEditItemController = new RatingAddEditItemController(
				mode, currentmoduleid, ratingName, ratingValue, 				
				lastUpdated, imageFileName, embeddedImage, mdiparent, currentModule);

			currentRatingID = addEditItemController.GetRatingID(ratingName);
		}

		#endregion
		
		/// <summary>
		/// labelImageFileName and labelEmbeddedImage are never shown; they only carry the picture
		/// data between the picture dialog, SetData and saving, so their shared position does not
		/// matter.
		/// </summary>
		public override void InitializeComponent()
		{			
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RatingAddEditItemView));
			this.SuspendLayout();

			// 
			// labelNameRequired
			//
			this.labelNameRequired = new System.Windows.Forms.Label();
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
			this.labelName = new System.Windows.Forms.Label();
			this.labelName.Location = new System.Drawing.Point(8, 10);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(80, 17);
			this.labelName.TabIndex = 0;
			this.labelName.Text = "Name:";
			this.labelName.Visible = true;
			// 
			// textBoxName
			// 			
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.textBoxName.Location = new System.Drawing.Point(88, 8);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(240, 20);
			this.textBoxName.TabIndex = 1;
			this.textBoxName.Text = "";
			this.textBoxName.Visible = true;

			// 
			// labelDescription
			// 
			this.labelDescription = new System.Windows.Forms.Label();
			this.labelDescription.Location = new System.Drawing.Point(8, 36);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(80, 17);
			this.labelDescription.TabIndex = 4;
			this.labelDescription.Text = "Description:";
			this.labelDescription.Visible = true;
			// 
			// textBoxDescription
			// 
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.textBoxDescription.Location = new System.Drawing.Point(88, 36);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxDescription.Size = new System.Drawing.Size(240, 20);
			this.textBoxDescription.TabIndex = 5;
			this.textBoxDescription.Text = "";
			this.textBoxDescription.Visible = true;
			
			//
			// labelLastUpdated
			//
			this.labelLastUpdated = new System.Windows.Forms.Label();
			this.labelLastUpdated.Location = new System.Drawing.Point(8, 65);
			this.labelLastUpdated.Name = "labelLastUpdated";
			this.labelLastUpdated.Size = new System.Drawing.Size(80, 17);
			this.labelLastUpdated.TabIndex = 5;
			this.labelLastUpdated.Text = "Last Updated:";
			this.labelLastUpdated.Visible = true;
			
			// 
			// textBoxLastUpdated
			// 
			this.textBoxLastUpdated = new System.Windows.Forms.TextBox();
			this.textBoxLastUpdated.Location = new System.Drawing.Point(88, 65);
			this.textBoxLastUpdated.Name = "textBoxLastUpdated";
			this.textBoxLastUpdated.Size = new System.Drawing.Size(240, 20);
			this.textBoxLastUpdated.TabIndex = 4;
			this.textBoxLastUpdated.Text = "";
			this.textBoxLastUpdated.Enabled = false;
			this.textBoxLastUpdated.Visible = true;

			// 
			// labelImageFileName
			// 
			this.labelImageFileName = new System.Windows.Forms.Label();
			this.labelImageFileName.Location = new System.Drawing.Point(8, 10);
			this.labelImageFileName.Name = "labelImageFileName";
			this.labelImageFileName.Size = new System.Drawing.Size(80, 17);
			this.labelImageFileName.TabIndex = 6;
			this.labelImageFileName.Text = "";
			this.labelImageFileName.Visible = false;
			//
			// labelEmbeddedImage
			//
			this.labelEmbeddedImage = new System.Windows.Forms.Label();
			this.labelEmbeddedImage.Location = new System.Drawing.Point(8, 10);
			this.labelEmbeddedImage.Name = "labelEmbeddedImage";
			this.labelEmbeddedImage.Size = new System.Drawing.Size(80, 17);
			this.labelEmbeddedImage.TabIndex = 7;
			this.labelEmbeddedImage.Text = "";
			this.labelEmbeddedImage.Visible = false;
			
			// 
			// labelRequiredText
			// 
			this.labelRequiredText = new System.Windows.Forms.Label();
			this.labelRequiredText.Location = new System.Drawing.Point(2, 141);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
			this.labelRequiredText.TabIndex = 6;
			this.labelRequiredText.Text = "* Required Field";
			this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
			this.labelRequiredText.Visible = true;

			// 
			// buttonPicture
			// 
			this.buttonPicture = new System.Windows.Forms.Button();
			this.buttonPicture.Location = new System.Drawing.Point(136, 113);
			this.buttonPicture.Name = "buttonPicture";
			this.buttonPicture.TabIndex = 8;
			this.buttonPicture.Text = "&Picture...";
			this.buttonPicture.Visible = true;
			this.buttonPicture.Click += new System.EventHandler(this.buttonPicture_Click);

			// 
			// buttonOK
			// 
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonOK.Location = new System.Drawing.Point(176, 113);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 6;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(256, 113);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// RatingAddEditItemView
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(450, 200);
			this.Controls.Add(this.labelNameRequired);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.textBoxDescription);
			this.Controls.Add(this.labelLastUpdated);
			this.Controls.Add(this.textBoxLastUpdated);
			this.Controls.Add(this.labelImageFileName);
			this.Controls.Add(this.labelEmbeddedImage);
			this.Controls.Add(this.buttonPicture);
			this.Controls.Add(this.labelRequiredText);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "RatingAddEditItemView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add/Edit Rating";
			this.Load += new System.EventHandler(this.AddEditItemView_Load);
			this.Activated += new System.EventHandler(this.AddEditItemView_Activated);
			this.Resize += new System.EventHandler(this.AddEditItemView_Resize);

			this.ResumeLayout(false);
		}

		#region Events

		public override void AddEditItemView_Load(object sender, 
			System.EventArgs e)
		{
			// Exceptions are logged and not rethrown, so the dialog still opens if any of these
			// steps fails.
			try
			{				
				bool setText = false;

				setText = SetText("Rating");
				SetLocation();

				// Set before SetFirstFocus is called, so that call sees the name box.
				firstTextBox = textBoxName;
				AddEditItemView_Resize(sender, e);
				SetFirstFocus();
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "AddEditItemView_Load()", 
					ex.Message, ex.StackTrace, ex);	
			}
		}	

		/// <summary>
		/// Cancel is pinned to the bottom-right corner and OK and Picture are placed leftward from
		/// it, so the buttons must be set in this order. For example, with a 450-wide client, a
		/// 75-wide Cancel and a margin of 8, Cancel.Left is 450 - 8 - 75 = 367.
		/// </summary>
		public override void AddEditItemView_Resize(object sender, System.EventArgs e)
		{
			buttonCancel.Left = this.ClientSize.Width - margin - buttonCancel.Width;
			buttonCancel.Top = this.ClientSize.Height - margin - buttonCancel.Height;

			buttonOK.Left = buttonCancel.Left - margin - buttonOK.Width;
			buttonOK.Top = buttonCancel.Top;

			buttonPicture.Left = buttonOK.Left - margin - buttonOK.Width;
			buttonPicture.Top = this.ClientSize.Height - margin - buttonPicture.Height;
			
			labelNameRequired.Left = margin;
			labelNameRequired.Top = margin;

			// Every later label takes its Left from labelName, so this value sets the left edge of
			// the whole label column.
			labelName.Left = labelNameRequired.Left + margin;
			labelName.Top = margin + labelOffset;
			textBoxName.Left = labelName.Left + labelName.Width + margin;
			textBoxName.Top = margin;
			textBoxName.Width = this.ClientSize.Width - margin - textBoxName.Left;
			
			labelDescription.Left = labelName.Left;
			labelDescription.Top = labelName.Top + labelName.Height + 
				margin + labelOffset;
			textBoxDescription.Left = labelDescription.Left + labelDescription.Width + margin;
			textBoxDescription.Top = textBoxName.Top + textBoxName.Height + margin;
			textBoxDescription.Width = this.ClientSize.Width - margin - 
				textBoxDescription.Left;
			// The description box takes whatever height remains once rows are kept for the
			// buttons, the required text and the last-updated box, so it is the only control that
			// grows with the form.
			textBoxDescription.Height = this.ClientSize.Height - margin - 
				buttonOK.Height - margin - 
				labelRequiredText.Height - margin -				
				textBoxLastUpdated.Height - margin - 
				textBoxDescription.Top;

			labelLastUpdated.Left = labelName.Left;
			// The last-updated row and the required text below it are placed after the description
			// height is known, because both hang under that box.
			labelLastUpdated.Top = textBoxDescription.Top + textBoxDescription.Height + 
				margin + labelOffset;
			textBoxLastUpdated.Left = labelLastUpdated.Left + labelLastUpdated.Width + margin;
			textBoxLastUpdated.Top = textBoxDescription.Top + textBoxDescription.Height + margin;
			textBoxLastUpdated.Width = this.ClientSize.Width - margin - 
				textBoxLastUpdated.Left;

			labelRequiredText.Left = margin;
			labelRequiredText.Top = labelLastUpdated.Top + labelLastUpdated.Height + margin;
		}

		public override void buttonPicture_Click(object sender, System.EventArgs e)
		{
			// The DAO is only used here for its field names when reading the current row.
			SystemUserDAO.Ratings ratingDAO = new SystemUserDAO.Ratings();
			
			string currentFileName = "";
			string currentEmbeddedImage = "";

			// A row that exists seeds the dialog with its stored values, while a new rating uses
			// the hidden labels.
			if(currentDataRow != null)
			{
				currentFileName = currentDataRow[ratingDAO.FIELD_RATINGIMAGEFILENAME].ToString();
				// Stored names encode apostrophes as &apos;, so they are decoded before display
				// and re-encoded when the result is saved.
				currentFileName = currentFileName.Replace("&apos;", "'");
				currentEmbeddedImage = currentDataRow[ratingDAO.FIELD_RATINGEMBEDDEDIMAGE].ToString();
			}
			else
			{
				currentFileName = labelImageFileName.Text;
				currentEmbeddedImage = labelEmbeddedImage.Text;
			}

			// pictureForm is a field, and the using block disposes the dialog once it has closed.
			using(pictureForm = new PictureForm(currentFileName, currentEmbeddedImage, mdiParent, currentModule))
			{
				// On Cancel the hidden labels keep their previous values.
				if(pictureForm.ShowDialog(this) == DialogResult.OK)
				{
					labelImageFileName.Text = pictureForm.textBoxFileName.Text.Replace("'", "&apos;");
					labelEmbeddedImage.Text = pictureForm.labelEmbeddedImage.Text;					
				}
			}

			ratingDAO = null;
		}

		#endregion

		#region Public Functions

		/// <summary>
		/// isNew stays true only when all five values equal the empty string. For example, if only
		/// the name is "Good", just the name box is filled and the database is not read.
		/// </summary>
		public override bool SetData()
		{
			bool returnValue = true;
			bool isNew = true;

			if(currentRatingName != "")
			{
				textBoxName.Text = currentRatingName;				
				isNew = false;
			}
			if(currentRatingValue != "")
			{
				textBoxDescription.Text = currentRatingValue;				
				isNew = false;
			}
			if(currentLastUpdated != "")
			{
				textBoxLastUpdated.Text = currentLastUpdated;
				isNew = false;
			}	
			if(currentImageFileName != "")
			{
				labelImageFileName.Text = currentImageFileName;
				isNew = false;
			}
			if(currentEmbeddedImage != "")
			{
				labelEmbeddedImage.Text = currentEmbeddedImage;
				isNew = false;
			}
			
			if(isNew == true)
			{
				SystemUserDAO.Ratings ratingsDAO = new SystemUserDAO.Ratings();

				// With no row passed in, the rating is loaded by currentRatingID and its first row
				// is used. If nothing is found, the controls are left unchanged.
				if(currentDataRow == null)
				{
					ratingsDataTable = ratingsDAO.Load(currentRatingID);
					if(ratingsDataTable != null)
					{
						if(ratingsDataTable.Rows.Count > 0)
						{
							currentDataRow = ratingsDataTable.Rows[0];
						}
					}			
				}
				if(currentDataRow != null)
				{
					// currentRatingID is refreshed from the row, so it matches the record that is
					// displayed.
					currentRatingID = Convert.ToInt32(currentDataRow[ratingsDAO.FIELD_RATINGID].ToString());
					textBoxName.Text = currentDataRow[ratingsDAO.FIELD_RATINGNAME].ToString();
					textBoxDescription.Text = currentDataRow[ratingsDAO.FIELD_RATINGVALUE].ToString();
					textBoxLastUpdated.Text = currentDataRow[ratingsDAO.FIELD_RATINGLASTUPDATED].ToString();
					labelImageFileName.Text = currentDataRow[ratingsDAO.FIELD_RATINGIMAGEFILENAME].ToString();
					labelEmbeddedImage.Text = currentDataRow[ratingsDAO.FIELD_RATINGEMBEDDEDIMAGE].ToString();
				}

				ratingsDAO = null;
			}

			return returnValue;
		}

		/// <summary>
		/// Both checks always run. If both boxes are empty, the value message overwrites the name
		/// message and focus ends on the description box, so only one message appears.
		/// </summary>
		public override bool validateForm()
		{
			bool validForm = true;
			string errorMessage = "";
			QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

			if(textBoxName.Text == "")
			{
				validForm = false;
				errorMessage = "You must enter a Name.";
				textBoxName.Focus();
			}
			if(textBoxDescription.Text == "")
			{
				validForm = false;
				errorMessage = "You must enter a Value.";
				textBoxDescription.Focus();
			}
			
			if(errorMessage != "")
			{
				commonFormFunctions.MsgBox(this, errorMessage, "", MessageBoxButtons.OK);
			}

			commonFormFunctions = null;

			return validForm;

		}

		#endregion
	}
}
