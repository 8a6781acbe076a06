using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.easyModules.zalteRex.Views.PictureView;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditItemView
{
	public class ProjectAddEditItemView : IAddEditItemView
	{
		private const string MODULENAME = "ProjectAddEditItemView.cs";
		
		// Constructor
		public ProjectAddEditItemView(DataRow datarow, string mode, int currentid, Form mdiparent,
						easyModule currentmodule)
		{
			InitializeComponent();
			
			currentDataRow = datarow;
			SetMode(mode);
			mdiParent = mdiparent;
			itemName = "Project";
			currentModule = currentmodule;
			currentID = currentid;
							
			addEditItemController = new easyModules.zalteRex.Controllers.AddEditItemController.ProjectAddEditItemController(
														datarow, mode, currentID, mdiparent,
														currentModule);
					
		}
		
		/// <summary>
		/// Procedure to initialize all the controls on the form
		/// </summary>
		public override void InitializeComponent()
		{
			//Resource Manager Reference
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof (ProjectAddEditItemView));

			//Labels
			this.labelNameRequired = new System.Windows.Forms.Label();
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.labelProjectRating = new System.Windows.Forms.Label();
			this.comboBoxProjectRating = new easyModules.zalteRex.Views.AddEditItemView.ComboBoxExView();
			this.labelDescription = new System.Windows.Forms.Label();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.labelRequiredText = new System.Windows.Forms.Label();
		
			this.buttonPicture = new System.Windows.Forms.Button();			
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
		
			this.labelImageFileName = new System.Windows.Forms.Label();
			this.labelEmbeddedImage = new System.Windows.Forms.Label();
			
			this.SuspendLayout();		
			
			// Create required label for name
			this.labelNameRequired.Location = new System.Drawing.Point(2, 10);
			this.labelNameRequired.Name = "labelNameRequired";
			this.labelNameRequired.Size = new System.Drawing.Size(6, 17);
			this.labelNameRequired.TabIndex = 0;
			this.labelNameRequired.Text = "*";
			this.labelNameRequired.ForeColor = System.Drawing.Color.Red;
			this.labelNameRequired.Visible = true;
			
			// Create label for name
			this.labelName.Location = new System.Drawing.Point(8, 10);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(80, 17);
			this.labelName.TabIndex = 1;
			this.labelName.Text = "Name:";
			this.labelName.Visible = true;			
					
            // Create text box for Name
			this.textBoxName.Location = new System.Drawing.Point(88, 8);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(240, 20);
			this.textBoxName.TabIndex = 2;
			this.textBoxName.Text = "";
			this.textBoxName.Visible = true;	
			
			// Create label for project rating
			this.labelProjectRating.Location = new System.Drawing.Point(8, 10);
			this.labelProjectRating.Name = "labelProjectRating";
			this.labelProjectRating.Size = new System.Drawing.Size(80, 17);
			this.labelProjectRating.TabIndex = 10;
			this.labelProjectRating.Text = "Rating:";
			this.labelProjectRating.Visible = true;
	
			// Create combo box for project rating
			this.comboBoxProjectRating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxProjectRating.ItemHeight = 13;
			this.comboBoxProjectRating.Location = new System.Drawing.Point(88, 276);
			this.comboBoxProjectRating.Name = "comboBoxProjectRating";
			this.comboBoxProjectRating.Size = new System.Drawing.Size(240, 21);
			this.comboBoxProjectRating.TabIndex = 11;
			this.comboBoxProjectRating.Text = "";
			this.comboBoxProjectRating.Visible = true;
			this.comboBoxProjectRating.SelectedIndexChanged += new System.EventHandler(this.comboBoxProjectRating_SelectedIndexChanged);
			
			// Create label for description
			this.labelDescription.Location = new System.Drawing.Point(8, 64);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(80, 17);
			this.labelDescription.TabIndex = 12;
			this.labelDescription.Text = "Description:";
			this.labelDescription.Visible = true;			
					
            // Create text box for description
			this.textBoxDescription.Location = new System.Drawing.Point(88, 64);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxDescription.Size = new System.Drawing.Size(240, 40);
			this.textBoxDescription.TabIndex = 13;
			this.textBoxDescription.Text = "";
			this.textBoxDescription.Visible = true;	
			
			// Create label for required text
			this.labelRequiredText.Location = new System.Drawing.Point(2, 130);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
			this.labelRequiredText.TabIndex = 14;
			this.labelRequiredText.Text = "* Required Field";
			this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
			this.labelRequiredText.Visible = true;
			
			// Create label for Image File Name
			this.labelImageFileName.Location = new System.Drawing.Point(8, 10);
			this.labelImageFileName.Name = "labelImageFileName";
			this.labelImageFileName.Size = new System.Drawing.Size(80, 17);
			this.labelImageFileName.TabIndex = 6;
			this.labelImageFileName.Text = "";	
			this.labelImageFileName.Visible = false;
			
			//Create label for Embedded Image
			this.labelEmbeddedImage.Location = new System.Drawing.Point(8, 10);
			this.labelEmbeddedImage.Name = "labelEmbeddedImage";
			this.labelEmbeddedImage.Size = new System.Drawing.Size(80, 17);
			this.labelEmbeddedImage.TabIndex = 7;
			this.labelEmbeddedImage.Text = "";
			this.labelEmbeddedImage.Visible = false;
			
			
			buttonPicture.Location = new System.Drawing.Point(136, 141);
			buttonPicture.Name = "buttonPicture";
			buttonPicture.TabIndex = 15;
			buttonPicture.Text = "&Picture...";		
			buttonPicture.Visible = true;
			buttonPicture.Click += new System.EventHandler(buttonPicture_Click);
			
			buttonOK.Location = new System.Drawing.Point(176, 120);
			buttonOK.Name = "buttonOK";
			buttonOK.TabIndex = 16;
			buttonOK.Text = "&OK";		
			buttonOK.Click += new System.EventHandler(buttonOK_Click);
			
			buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			buttonCancel.Location = new System.Drawing.Point(256, 120);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.TabIndex = 17;
			buttonCancel.Text = "&Cancel";		
			buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
						
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AcceptButton = buttonOK;
			this.CancelButton = buttonCancel;
			this.ClientSize = new System.Drawing.Size(550, 340);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.labelNameRequired,
																		  this.labelName,																		  
																		  this.textBoxName,
																		  this.labelProjectRating,
																		  this.comboBoxProjectRating,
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
			this.Name = "ProjectAddEditItemView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add/Edit Project";
			this.Load += new System.EventHandler(this.AddEditItemView_Load);
			this.Activated += new System.EventHandler(this.AddEditItemView_Activated);
			this.Resize += new System.EventHandler(this.AddEditItemView_Resize);
			this.ResumeLayout(false);
		}
		
		/// <summary>
		/// Procedure triggered when the Add/Edit Item Form is loaded.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void AddEditItemView_Load(object sender, System.EventArgs e)
		{
			try
			{
				// With no controller, the rating list and fields are not loaded, but layout and
				// focus still run.
				if(addEditItemController != null)
				{
					//Load Project Rating Combo Box
					LoadProjectRatingComboBox();

					//Set the field values of the Add/Edit Item Form.
					SetFields();

					//Set the current mode of the
					//form if not set.
					if(addEditItemController.currentDataRow == null)
					{
						// The mode here comes from the controller's row and replaces the one set
						// by the constructor's SetMode.
						currentMode = IAddEditItemView.Mode.Add;
						this.Text = "Add";
					}
					else
					{
						currentMode = IAddEditItemView.Mode.Edit;
						this.Text = "Edit";
					}
				}
				this.Text = "Add/Edit Project";

				//Set the location of the controls.
				SetLocation();

				//Determine which textbox needs first focus.
				firstTextBox = textBoxName;
				// Runs the resize layout once on load, so the Location values set in
				// InitializeComponent are replaced before the form is first shown.
				AddEditItemView_Resize(sender, e);
				SetFirstFocus();
				// This is cleared only after the fields and layout are set, so the loaded values
				// start as unchanged.
				IsDirty = false;

				//Enable Menu Items/Tabs
				EnableMenuItems();
                
                if(addEditItemController!=null)
				{
					//Enable the menu items on the MDIParent.
					addEditItemController.EnableMenuItems();			
				}
			}
			catch(Exception err)
			{
                // The error is logged and not rethrown, so the form stays open with whatever steps
                // completed.
                errorLogger.LogError(MODULENAME, 
				                     "AddEditItemView_Load()",
				                     err.Message,
				                     err.StackTrace,
				                      err);
			}
		}
    
        /// <summary>
        /// Procedure to manipulate sizable controls on form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void AddEditItemView_Resize(object sender, System.EventArgs e)
        {
            //Reposition Buttons
			buttonPicture.Left = margin;
			buttonPicture.Top = ClientSize.Height - margin - buttonPicture.Height;
			
			buttonCancel.Left = ClientSize.Width - margin - buttonCancel.Width;
			buttonCancel.Top = ClientSize.Height - margin - buttonCancel.Height;
			
			buttonOK.Left = buttonCancel.Left - margin - buttonOK.Width;
			buttonOK.Top = buttonCancel.Top;					
			
			//Resize labels
			labelRequiredText.Left = margin;
			labelRequiredText.Top = buttonOK.Top - margin - labelRequiredText.Height;
			
			labelNameRequired.Left = margin;
			labelNameRequired.Top = margin;
			
			labelName.Left = labelNameRequired.Left + margin;
			labelName.Top = margin + labelOffset;
									
			textBoxName.Left = labelName.Left + labelName.Width + margin;
			textBoxName.Top = margin;
			textBoxName.Width = ClientSize.Width - margin - textBoxName.Left;
			
			labelProjectRating.Left = labelName.Left;
			// The label column is chained from labelName, and the control column is chained from
			// textBoxName. Each label adds labelOffset, so the two columns are positioned
			// independently.
			labelProjectRating.Top = labelName.Top + labelName.Height + margin
                                   + labelOffset;
						
			comboBoxProjectRating.Left = labelProjectRating.Left + labelProjectRating.Width + margin;
			comboBoxProjectRating.Top = textBoxName.Top + textBoxName.Height + margin;
			comboBoxProjectRating.Width = ClientSize.Width - margin - comboBoxProjectRating.Left;
			
			labelDescription.Left = labelName.Left;
			labelDescription.Top = labelProjectRating.Top + labelProjectRating.Height + margin
                                 + labelOffset;
						
			textBoxDescription.Left = labelDescription.Left + labelDescription.Width + margin;
			textBoxDescription.Top = comboBoxProjectRating.Top + comboBoxProjectRating.Height
                                   + margin;
			textBoxDescription.Width = ClientSize.Width - margin - textBoxDescription.Left;
			// The steps above must stay in this order. The description box fills the space down to
			// the required-text label, whose top depends on the OK button, which in turn follows
			// Cancel and the client height.
			textBoxDescription.Height = labelRequiredText.Top - margin - textBoxDescription.Top;
        }

		/// <summary>
		/// Event procedure that triggers when the project picture is updated.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void buttonPicture_Click(object sender, System.EventArgs e)
		{
			//Create a reference for the Projects Table.
			Projects projectsTable = new Projects();
						
			//Initialize the file name and embedded image variables.
			string projectsImageFileName = "";
			string projectsImageEmbedded = "";
			
			//Set the default project image file name and the project
			//embeded image if the currentDataRow is not null.
			if(currentDataRow != null)
			{
				projectsImageFileName = currentDataRow[projectsTable.FIELD_PROJECTIMAGEFILENAME].ToString().Replace("&apos;", "'");
				projectsImageEmbedded = currentDataRow[projectsTable.FIELD_PROJECTEMBEDDEDIMAGE].ToString();		
			}
						
			//Set the picture file name and the embedded image.
			projectsImageFileName = labelImageFileName.Text.Replace("&apos;", "'");
			// The hidden labels hold the picture values passed to the picture dialog. The file
			// name is stored with apostrophes as "&apos;" and is unescaped here for display.
			projectsImageEmbedded = labelEmbeddedImage.Text;
			
			//Create instance of picture view form.
			//Add 'using' to close picture forms once done
			using(pictureForm = new PictureForm(projectsImageFileName, 
									projectsImageEmbedded, mdiParent, 
									currentModule))
			{
				// Only OK updates the labels and the row. Cancel leaves both unchanged.
				if(pictureForm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
				{
					// Apostrophes are escaped again before the name is stored in the label and the
					// row.
					labelImageFileName.Text = pictureForm.textBoxFileName.Text.Replace("'", "&apos;");
					labelEmbeddedImage.Text = pictureForm.labelEmbeddedImage.Text;
					
					// In Add mode there is no row, so the picture is kept only in the hidden
					// labels.
					if(currentDataRow != null)
					{
						currentDataRow[projectsTable.FIELD_PROJECTIMAGEFILENAME] = labelImageFileName.Text;
						currentDataRow[projectsTable.FIELD_PROJECTEMBEDDEDIMAGE] = labelEmbeddedImage.Text;
					}
				}
			}
			projectsTable = null;
		}
		
		/// <summary>
		/// Procedure that sets the fields on the Add/Edit Item Form
		/// </summary>
		public override bool SetFields()
		{
			bool setFieldsStatus = true;
			
			//Determine if the current data row is not null.
			if(currentDataRow != null)
			{
				//Create a reference to the projects table.
				Projects projectsTable = new Projects();
				//Create reference to common format function.
				CommonFormatFunctions commonFormat = new CommonFormatFunctions();
				
				//Set the text of each control on the Add/Edit Item Form
				//with information from the selected data row.
				textBoxName.Text =
					commonFormat.FormatStringForDisplay(currentDataRow[projectsTable.FIELD_PROJECTNAME].ToString());
					
				// An empty or non-numeric rating ID leaves the rating selection as loaded.
				if(isNumber(currentDataRow[projectsTable.FIELD_PROJECTRATINGID].ToString()))
				{
					comboBoxProjectRating.SelectedItem = addEditItemController.GetRatingName(Convert.ToInt32(currentDataRow[projectsTable.FIELD_PROJECTRATINGID].ToString()));
				}
			
				textBoxDescription.Text =
					commonFormat.FormatStringForDisplay(currentDataRow[projectsTable.FIELD_PROJECTDESCRIPTION].ToString());
				
				// These hidden labels carry the picture values that buttonPicture_Click reads and
				// updates.
				labelImageFileName.Text =
					commonFormat.FormatStringForDisplay(currentDataRow[projectsTable.FIELD_PROJECTIMAGEFILENAME].ToString());
				
				labelEmbeddedImage.Text = currentDataRow[projectsTable.FIELD_PROJECTEMBEDDEDIMAGE].ToString();
				
				projectsTable = null;
				commonFormat = null;
			}
			
			return setFieldsStatus;
		}
		
		/// <summary>
		/// Procedure to load project rating combo box
		/// </summary>
		public override void LoadProjectRatingComboBox()
		{
			int projectRatingID;
			Projects projectsTable;
			
			if(addEditItemController != null)
			{
				// The combo box is cleared before loading so that a repeated load starts from an
				// empty list.
				addEditItemController.ClearComboBox(this.comboBoxProjectRating);
			
				//Get the Rating ID, if not set, it becomes 0
				projectRatingID = 0;
				if(addEditItemController.currentDataRow != null)
				{
					projectsTable = new Projects();
				
					// An empty or non-numeric rating ID keeps projectRatingID at 0.
					if(isNumber(addEditItemController.currentDataRow[projectsTable.FIELD_PROJECTRATINGID].ToString()))
					{
						projectRatingID = Convert.ToInt32(addEditItemController.currentDataRow[projectsTable.FIELD_PROJECTRATINGID].ToString());
					}
					
					projectsTable = null;
				}
			
				//Load the Rating ComboBox
				LoadRatingsComboBox(this.comboBoxProjectRating, projectRatingID);
			}
		}
	}
}
