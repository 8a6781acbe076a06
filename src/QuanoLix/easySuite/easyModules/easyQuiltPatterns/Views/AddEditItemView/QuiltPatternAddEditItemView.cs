/*
 * Presents an add/edit dialog for one quilt pattern row and keeps the controls, the DataRow and a
 * controller in step. The constructor builds the controls, stores the row, mode and ids, and then
 * creates the controller that the other methods call for combo box data and name lookups. On Load
 * the manufacturer and rating lists are filled first, and then SetFields selects the row's values
 * in them and fills the text boxes. Resize places the buttons from the bottom edge and the fields
 * from the top, and the description box takes the space left between them. The Picture button
 * keeps the chosen file name and embedded image in two hidden labels and also writes them into the
 * row when there is one.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Diagnostics;

using Microsoft.Win32;

using QuanoLix.easySuite.Controllers.CommonFunctions;

using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.PictureView;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.AddEditItemView
{
	/// <summary>
	/// Add/Edit functions for QuiltPattern table.
	/// </summary>
	public class QuiltPatternAddEditItemView : IAddEditItemView
	{
		/// <summary>
		/// Passed to the error logger so that a logged Load failure names this source file.
		/// </summary>
		private const string MODULENAME = "QuiltPatternAddEditItemView.cs";

		public QuiltPatternAddEditItemView( DataRow datarow, string mode, int currentid, Form mdiparent, easyModule currentmodule )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			currentDataRow = datarow;
			SetMode( mode );

			mdiParent = mdiparent;
			itemName = "QuiltPattern";

			currentModule = currentmodule;
			currentID = currentid;
			
			// The controller gets the same row, mode, id, parent form and module, so it must exist
			// before currentModuleID can be read from it.
			addEditItemController = new QuiltPatternAddEditItemController ( datarow, mode, currentID, mdiparent, currentModule );
			// The ratings list is read for this module.
			currentModuleID = addEditItemController.currentModuleID;
		}

		/// <summary>
		/// Initializes the view component.
		/// </summary>
		public override void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(QuiltPatternAddEditItemView));
			this.labelQuiltPatternManufacturerRequired = new System.Windows.Forms.Label();
			this.labelQuiltPatternManufacturer = new System.Windows.Forms.Label();
			this.comboBoxQuiltPatternManufacturer = new System.Windows.Forms.ComboBox();
			this.labelNameRequired = new System.Windows.Forms.Label();
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.labelUrl = new System.Windows.Forms.Label();
			this.textBoxUrl = new System.Windows.Forms.TextBox();
			this.labelQuiltPatternRating = new System.Windows.Forms.Label();
			this.comboBoxQuiltPatternRating = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.AddEditItemView.ComboBoxExView();
			this.labelDescription = new System.Windows.Forms.Label();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.labelRequiredText = new System.Windows.Forms.Label();
			this.buttonPicture = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.labelImageFileName = new System.Windows.Forms.Label();
			this.labelEmbeddedImage = new System.Windows.Forms.Label();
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
			this.labelName.TabIndex = 1;
			this.labelName.Text = "Name:";
			this.labelName.Visible = true;
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(88, 8);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(240, 20);
			this.textBoxName.TabIndex = 2;
			this.textBoxName.Text = "";
			this.textBoxName.Visible = true;
			// 
			// labelUrl
			// 
			this.labelUrl.Location = new System.Drawing.Point(8, 64);
			this.labelUrl.Name = "labelUrl";
			this.labelUrl.Size = new System.Drawing.Size(80, 17);
			this.labelUrl.TabIndex = 3;
			this.labelUrl.Text = "Website:";
			this.labelUrl.Visible = true;
			// 
			// textBoxUrl
			// 
			this.textBoxUrl.Location = new System.Drawing.Point(88, 64);
			this.textBoxUrl.Multiline = false;
			this.textBoxUrl.Name = "textBoxUrl";
			this.textBoxUrl.ScrollBars = ScrollBars.Both;
			this.textBoxUrl.Size = new System.Drawing.Size(240, 40);
			this.textBoxUrl.TabIndex = 4;
			this.textBoxUrl.Text = "";
			this.textBoxUrl.Visible = true;
			// 
			// labelQuiltPatternManufacturerRequired
			// 
			this.labelQuiltPatternManufacturerRequired.Location = new System.Drawing.Point(2, 10);
			this.labelQuiltPatternManufacturerRequired.Name = "labelQuiltPatternManufacturerRequired";
			this.labelQuiltPatternManufacturerRequired.Size = new System.Drawing.Size(6, 17);
			this.labelQuiltPatternManufacturerRequired.TabIndex = 5;
			this.labelQuiltPatternManufacturerRequired.Text = "*";
			this.labelQuiltPatternManufacturerRequired.ForeColor = Color.Red;
			this.labelQuiltPatternManufacturerRequired.Visible = true;
			// 
			// labelQuiltPatternManufacturer
			// 
			this.labelQuiltPatternManufacturer.Location = new System.Drawing.Point(8, 104);
			this.labelQuiltPatternManufacturer.Name = "labelQuiltPatternManufacturer";
			this.labelQuiltPatternManufacturer.Size = new System.Drawing.Size(80, 17);
			this.labelQuiltPatternManufacturer.TabIndex = 6;
			this.labelQuiltPatternManufacturer.Text = "Manufacturer:";
			this.labelQuiltPatternManufacturer.Visible = true;
			// 
			// comboBoxQuiltPatternManufacturer
			// 
			this.comboBoxQuiltPatternManufacturer.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxQuiltPatternManufacturer.ItemHeight = 13;
			this.comboBoxQuiltPatternManufacturer.Location = new System.Drawing.Point(88, 136);
			this.comboBoxQuiltPatternManufacturer.Name = "comboBoxQuiltPatternManufacturer";
			this.comboBoxQuiltPatternManufacturer.Size = new System.Drawing.Size(240, 21);
			this.comboBoxQuiltPatternManufacturer.TabIndex = 7;
			this.comboBoxQuiltPatternManufacturer.Visible = true;
			// 
			// labelQuiltPatternRating
			// 
			this.labelQuiltPatternRating.Location = new System.Drawing.Point(8, 10);
			this.labelQuiltPatternRating.Name = "labelQuiltPatternRating";
			this.labelQuiltPatternRating.Size = new System.Drawing.Size(80, 17);
			this.labelQuiltPatternRating.TabIndex = 10;
			this.labelQuiltPatternRating.Text = "Rating:";
			this.labelQuiltPatternRating.Visible = true;
			// 
			// comboBoxQuiltPatternRating
			// 
			this.comboBoxQuiltPatternRating.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxQuiltPatternRating.ItemHeight = 13;
			this.comboBoxQuiltPatternRating.Location = new System.Drawing.Point(88, 276);
			this.comboBoxQuiltPatternRating.Name = "comboBoxQuiltPatternRating";
			this.comboBoxQuiltPatternRating.Size = new System.Drawing.Size(240, 21);
			this.comboBoxQuiltPatternRating.TabIndex = 11;
			this.comboBoxQuiltPatternRating.Text = "";
			this.comboBoxQuiltPatternRating.Visible = true;
			this.comboBoxQuiltPatternRating.SelectedIndexChanged += new EventHandler( this.comboBoxQuiltPatternRating_SelectedIndexChanged );
			// 
			// labelDescription
			// 
			this.labelDescription.Location = new System.Drawing.Point(8, 64);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(80, 17);
			this.labelDescription.TabIndex = 12;
			this.labelDescription.Text = "Description:";
			this.labelDescription.Visible = true;
			// 
			// textBoxDescription
			// 
			this.textBoxDescription.Location = new System.Drawing.Point(88, 64);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.ScrollBars = ScrollBars.Both;
			this.textBoxDescription.Size = new System.Drawing.Size(240, 40);
			this.textBoxDescription.TabIndex = 13;
			this.textBoxDescription.Text = "";
			this.textBoxDescription.Visible = true;
			// 
			// labelRequiredText
			// 
			this.labelRequiredText.Location = new System.Drawing.Point(2, 130);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
			this.labelRequiredText.TabIndex = 14;
			this.labelRequiredText.Text = "* Required Field";
			this.labelRequiredText.ForeColor = Color.Red;
			this.labelRequiredText.Visible = true;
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
			// buttonPicture
			// 
			this.buttonPicture.Location = new System.Drawing.Point(136, 141);
			this.buttonPicture.Name = "buttonPicture";
			this.buttonPicture.TabIndex = 15;
			this.buttonPicture.Text = "&Picture...";
			this.buttonPicture.Visible = true;
			this.buttonPicture.Click += new EventHandler( this.buttonPicture_Click );
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(176, 120);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 16;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new EventHandler( this.buttonOK_Click );
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(256, 120);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 17;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new EventHandler( this.buttonCancel_Click );
			// 
			// QuiltPatternAddEditItemView
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(550, 340);
			this.Controls.Add( this.labelNameRequired );
			this.Controls.Add( this.labelName );
			this.Controls.Add( this.textBoxName );
			this.Controls.Add( this.labelQuiltPatternManufacturerRequired );
			this.Controls.Add( this.labelQuiltPatternManufacturer );
			this.Controls.Add( this.comboBoxQuiltPatternManufacturer );
			this.Controls.Add( this.labelUrl );
			this.Controls.Add( this.textBoxUrl );
			this.Controls.Add( this.labelQuiltPatternRating );
			this.Controls.Add( this.comboBoxQuiltPatternRating );
			this.Controls.Add( this.labelDescription );
			this.Controls.Add( this.textBoxDescription );
			this.Controls.Add( this.labelRequiredText );
			this.Controls.Add( this.labelImageFileName );
			this.Controls.Add( this.labelEmbeddedImage );
			this.Controls.Add( this.buttonPicture );
			this.Controls.Add( this.buttonOK );
			this.Controls.Add( this.buttonCancel );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.Name = "QuiltPatternAddEditItemView";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Add/Edit QuiltPattern";
			this.Load += new EventHandler (this.AddEditItemView_Load);
			this.Activated += new EventHandler (this.AddEditItemView_Activated);
			this.Resize += new EventHandler (this.AddEditItemView_Resize);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Loads the AddEditItemView form.
		/// </summary>
		/// <param name="sender">Object</param>
		/// <param name="e">EventArgs</param>
		public override void AddEditItemView_Load(object sender, EventArgs e)
		{
			try
			{
				// Without a controller nothing is filled, but the title, layout, focus and dirty
				// flag are still set below.
				if ( addEditItemController != null )
				{
					// Both lists are filled before SetFields so that the SelectedItem values it
					// assigns can match items already in the boxes.
					this.LoadQuiltPatternManufacturerComboBox();
					this.LoadQuiltPatternRatingComboBox();

					this.SetFields();

					// The mode comes from the controller's copy of the row: a null row means Add,
					// and any row means Edit.
					if (addEditItemController.currentDataRow == null)
					{
						currentMode = IAddEditItemView.Mode.Add;
						this.Text = "Add";
					}
					else
					{
						currentMode = IAddEditItemView.Mode.Edit;
						this.Text = "Edit";
					}
				}

				this.Text = "Add/Edit QuiltPattern";

				this.SetLocation();

				// The name box is recorded as the first text box before SetFirstFocus runs.
				this.firstTextBox = this.textBoxName;

				// Calling the resize handler directly lays out the controls for the initial client
				// size before the form is first shown.
				AddEditItemView_Resize(sender, e);
				this.SetFirstFocus();

				// The flag is cleared only after the fields are filled, so the loaded values count
				// as the unchanged state.
				this.IsDirty = false;
				this.EnableMenuItems();

				if ( addEditItemController != null )
				{
					addEditItemController.EnableMenuItems();
				}
			}
			catch (Exception err)
			{
				// The error is logged and not rethrown, so the form stays open with whatever had
				// been filled before the failure.
				errorLogger.LogError( MODULENAME, "AddEditItemView_Load()", err.Message, err.StackTrace, err );
			}
		}

		/// <summary>
		/// Handles the re-sizing of the AddEditItemView.
		/// </summary>
		/// <param name="sender">Object</param>
		/// <param name="e">EventArgs</param>
		public override void AddEditItemView_Resize(object sender, EventArgs e)
		{
			// Positions are worked out again from ClientSize on each resize. For example, at
			// 550x340 the Cancel button's Left is 550 minus margin minus its width, and OK sits
			// one margin to the left of Cancel.
			this.buttonPicture.Left = margin;
			this.buttonPicture.Top = ClientSize.Height - margin - buttonPicture.Height;

			this.buttonCancel.Left = ClientSize.Width - margin - buttonCancel.Width;
			this.buttonCancel.Top = ClientSize.Height - margin - buttonCancel.Height;

			this.buttonOK.Left = buttonCancel.Left - margin - buttonOK.Width;
			this.buttonOK.Top = buttonCancel.Top;

			this.labelRequiredText.Left = margin;
			// The required-text label sits one margin above the buttons, and its Top sets the
			// lower limit of the description box.
			this.labelRequiredText.Top = buttonOK.Top - margin - labelRequiredText.Height;

			this.labelNameRequired.Left = margin;
			this.labelNameRequired.Top = margin;

			this.labelName.Left = labelNameRequired.Left + margin;
			this.labelName.Top = margin + labelOffset;
			this.textBoxName.Left = labelName.Left + labelName.Width + margin;
			this.textBoxName.Top = margin;
			this.textBoxName.Width = ClientSize.Width - margin - textBoxName.Left;

			this.labelUrl.Left = labelName.Left;
			this.labelUrl.Top = labelName.Top + labelName.Height + margin + labelOffset;
			this.textBoxUrl.Left = labelUrl.Left + labelUrl.Width + margin;
			this.textBoxUrl.Top = textBoxName.Top + textBoxName.Height + margin;
			this.textBoxUrl.Width = ClientSize.Width - margin - textBoxUrl.Left;

			this.labelQuiltPatternManufacturerRequired.Left = margin;
			this.labelQuiltPatternManufacturerRequired.Top = labelUrl.Top + labelUrl.Height + margin;

			this.labelQuiltPatternManufacturer.Left = labelName.Left;
			this.labelQuiltPatternManufacturer.Top = labelUrl.Top + labelUrl.Height + margin + labelOffset;
			this.comboBoxQuiltPatternManufacturer.Left = labelQuiltPatternManufacturer.Left + labelQuiltPatternManufacturer.Width + margin;
			this.comboBoxQuiltPatternManufacturer.Top = textBoxUrl.Top + textBoxUrl.Height + margin;
			this.comboBoxQuiltPatternManufacturer.Width = ClientSize.Width - margin - comboBoxQuiltPatternManufacturer.Left;

			this.labelQuiltPatternRating.Left = labelName.Left;
			this.labelQuiltPatternRating.Top = labelQuiltPatternManufacturer.Top + labelQuiltPatternManufacturer.Height + margin + labelOffset;
			this.comboBoxQuiltPatternRating.Left = labelQuiltPatternRating.Left + labelQuiltPatternRating.Width + margin;
			this.comboBoxQuiltPatternRating.Top = comboBoxQuiltPatternManufacturer.Top + comboBoxQuiltPatternManufacturer.Height + margin;
			this.comboBoxQuiltPatternRating.Width = ClientSize.Width - margin - comboBoxQuiltPatternRating.Left;

			this.labelDescription.Left = labelName.Left;
			this.labelDescription.Top = labelQuiltPatternRating.Top + labelQuiltPatternRating.Height + margin + labelOffset;
			this.textBoxDescription.Left = labelDescription.Left + labelDescription.Width + margin;
			this.textBoxDescription.Top = comboBoxQuiltPatternRating.Top + comboBoxQuiltPatternRating.Height + margin;
			this.textBoxDescription.Width = ClientSize.Width - margin - textBoxDescription.Left;
			// This line reads labelRequiredText.Top, so it must come after that label is placed
			// higher up in this method.
			this.textBoxDescription.Height = labelRequiredText.Top - margin - textBoxDescription.Top;
		}

		/// <summary>
		/// Controls the button click of the Picture button.  Event handler.
		/// </summary>
		/// <param name="sender">Object</param>
		/// <param name="e">EventArgs</param>
		public override void buttonPicture_Click(object sender, EventArgs e)
		{
			SystemUserDAO.QuiltPatterns tableobj = new SystemUserDAO.QuiltPatterns();

			string filename = "";
			string tempfile = "";
			if ( currentDataRow != null )
			{
				filename = currentDataRow[tableobj.FIELD_QUILTPATTERNIMAGEFILENAME].ToString().Replace("&apos;", "'");
				tempfile = currentDataRow[tableobj.FIELD_QUILTPATTERNEMBEDDEDIMAGE].ToString();
			}

			// The picture form opens with the hidden labels' values, which SetFields loads from
			// the row and earlier picture choices replace.
			filename = this.labelImageFileName.Text.Replace("&apos;", "'");
			tempfile = this.labelEmbeddedImage.Text;

			// The using block disposes the picture form once its dialog closes, whatever result it
			// returns.
			using( pictureForm = new PictureForm( filename, tempfile, this.mdiParent, currentModule ) )
			{
				if ( pictureForm.ShowDialog( this ) == DialogResult.OK )
				{
					// Apostrophes are stored as &apos; in the label and the row, and turned back
					// into ' when read for the picture form above. Both directions must change
					// together.
					this.labelImageFileName.Text = pictureForm.textBoxFileName.Text.Replace("'", "&apos;");
					this.labelEmbeddedImage.Text = pictureForm.labelEmbeddedImage.Text;

					// In Add mode there is no row, so the choice lives only in the hidden labels.
					if ( currentDataRow != null )
					{
						currentDataRow[tableobj.FIELD_QUILTPATTERNIMAGEFILENAME] = this.labelImageFileName.Text;
						currentDataRow[tableobj.FIELD_QUILTPATTERNEMBEDDEDIMAGE] = this.labelEmbeddedImage.Text;
					}
				}
			}  // end of using pictureForm

			tableobj = null;
		}

		/// <summary>
		/// Sets the fields.
		/// </summary>
		/// <returns></returns>
		public override bool SetFields()
		{
			// No path in this method sets this to false.
			bool rc = true;

			if ( currentDataRow != null )
			{
				SystemUserDAO.QuiltPatterns tableobj = new SystemUserDAO.QuiltPatterns();
				CommonFormatFunctions formatfunctions = new CommonFormatFunctions();

				// The parent id is taken from the row when none was given, so the manufacturer
				// lookup below finds the row's own manufacturer.
				if ( currentParentID == 0 )
				{
					// A manufacturer id that is empty or not numeric makes Convert.ToInt32 throw
					// here, and the Load handler then logs the error.
					currentParentID = Convert.ToInt32( currentDataRow[ tableobj.FIELD_QUILTPATTERNMANUFACTURERID ].ToString() );
				}

				textBoxName.Text = formatfunctions.FormatStringForDisplay( currentDataRow[ tableobj.FIELD_QUILTPATTERNNAME ].ToString() );
				textBoxUrl.Text = formatfunctions.FormatStringForDisplay( currentDataRow[ tableobj.FIELD_QUILTPATTERNURL ].ToString() );

				// An empty or non-numeric rating id leaves the rating selection as loaded.
				if ( isNumber( currentDataRow[ tableobj.FIELD_QUILTPATTERNRATINGID ].ToString() ) )
				{
					comboBoxQuiltPatternRating.SelectedItem = addEditItemController.GetRatingName( Convert.ToInt32( currentDataRow[ tableobj.FIELD_QUILTPATTERNRATINGID ].ToString() ) );
				}

				textBoxDescription.Text = formatfunctions.FormatStringForDisplay( currentDataRow[ tableobj.FIELD_QUILTPATTERNDESCRIPTION ].ToString() );

				labelImageFileName.Text = formatfunctions.FormatStringForDisplay( currentDataRow[ tableobj.FIELD_QUILTPATTERNIMAGEFILENAME ].ToString() );
				labelEmbeddedImage.Text = currentDataRow[ tableobj.FIELD_QUILTPATTERNEMBEDDEDIMAGE ].ToString();

				tableobj = null;
				formatfunctions = null;
			}

			// This runs in both modes; with no row, currentParentID keeps whatever value it held
			// before the call.
			string name = addEditItemController.GetManufacturerName( currentParentID );
			this.comboBoxQuiltPatternManufacturer.SelectedItem = name;

			return (rc);
		}

		/// <summary>
		/// Loads the QuiltPattern Manufacturer ComboBox.
		/// </summary>
		public override void LoadQuiltPatternManufacturerComboBox()
		{
			if ( addEditItemController != null )
			{
				// The field is replaced with the combo box the controller returns.
				this.comboBoxQuiltPatternManufacturer = addEditItemController.LoadQuiltPatternManufacturerComboBox( comboBoxQuiltPatternManufacturer );
			}
		}

		/// <summary>
		/// Loads the QuiltPattern Rating ComboBox.
		/// </summary>
		public override void LoadQuiltPatternRatingComboBox()
		{
			// The id stays 0 when there is no row or when the rating id is not numeric, and that 0
			// is what LoadRatingsComboBox receives.
			int id = 0;

			if ( addEditItemController != null )
			{
				addEditItemController.ClearComboBox( comboBoxQuiltPatternRating );

				//get id for this item
				if ( addEditItemController.currentDataRow != null )
				{
					SystemUserDAO.QuiltPatterns tableobj = new SystemUserDAO.QuiltPatterns();

					// A DBNull field gives an empty string from ToString, so this check stops
					// Convert.ToInt32 from throwing on a missing rating.
					if ( isNumber( addEditItemController.currentDataRow[tableobj.FIELD_QUILTPATTERNRATINGID].ToString() ) == true )
					{
						id = Convert.ToInt32( addEditItemController.currentDataRow[tableobj.FIELD_QUILTPATTERNRATINGID].ToString() );		
					}

					tableobj = null;
				}

				this.LoadRatingsComboBox( comboBoxQuiltPatternRating, id );
			}
		}
	}
}
