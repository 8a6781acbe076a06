/*
 * Shows a Windows Forms dialog for adding or editing a category item: name, parent, description, a
 * read-only last-updated field and an image chosen in a PictureForm. The constructors differ in
 * whether they take a data row, a separate parent ID or initial name and description text, and
 * each passes its arguments on to a CategoryItemAddEditItemController. Load fills the parent combo
 * through the controller, then lays out the form and focuses the name box. The image choice lives
 * in two hidden labels: SetData fills them from the row, the picture button updates them, and
 * apostrophes in the file name are kept as "&apos;".
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using QuanoLix.easySuite.easyModules.easyEmbFile;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.AddEditItemController;
using System.Data;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.PictureView;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.AddEditItemView
{
	/// <summary>
	/// Summary description for CategoryItemAddEditItemView.
	/// </summary>
	public class CategoryItemAddEditItemView : IAddEditItemView
	{
		/// <summary>
		/// Passed to the error logger so that logged failures name this view.
		/// </summary>
		private const string MODULENAME="CategoryItemAddEditItemView.cs";
		#region Constructors

		/// <summary>
		/// Constructor for edit mode.
		/// </summary>
		/// <param name="datarow">Data row</param>
		/// <param name="mode">Mode, a string to say "edit"</param>
		/// <param name="currentcategoryid">Current Category ID</param>
		public CategoryItemAddEditItemView(DataRow datarow, string mode, int currentcategoryid, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();

			currentDataRow = datarow;
			if(mode.ToLower() == "add")
				currentMode = Mode.Add;
			else
				currentMode = Mode.Edit;

			// With no separate parent ID given, the current category ID also serves as the parent
			// ID.
			parentID = currentcategoryid;
			mdiParent = mdiparent;

				currentModule = currentmodule;
			addEditItemController = new CategoryItemAddEditItemController(datarow, mode, currentcategoryid, mdiparent, currentModule);
		}

		/// <summary>
		/// Constructor for edit mode.
		/// </summary>
		/// <param name="datarow">Data row</param>
		/// <param name="mode">Mode, a string to say "edit"</param>
		/// <param name="currentcategoryid">Current Category ID</param>
		/// <param name="parentid">Record's parenat ID</param>
		public CategoryItemAddEditItemView(DataRow datarow, string mode, int currentcategoryid, int parentid, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();

			currentDataRow = datarow;
			if(mode.ToLower() == "add")
				currentMode = Mode.Add;
			else
				currentMode = Mode.Edit;

			// Here the parent ID comes from its own argument; the current category ID goes only to
			// the controller.
			parentID = parentid;
			mdiParent = mdiparent;

				currentModule = currentmodule;
			addEditItemController = new CategoryItemAddEditItemController(datarow, mode, currentcategoryid, parentid, mdiparent, currentModule);
		}

        /// <summary>
        /// Constructor for edit mode.
        /// </summary>
        /// <param name="mode">Mode, a string to say "edit"</param>
        /// <param name="currentcategoryid">Current Category ID</param>
        public CategoryItemAddEditItemView(string mode, int currentcategoryid, Form mdiparent, easyModule currentmodule)
        {
            // This constructor stores no data row, so SetData takes its load-by-ID branch.
            InitializeComponent();
            
            parentID = currentcategoryid;
            mdiParent = mdiparent;

            if (mode.ToLower() == "add")
            {
                currentMode = Mode.Add;
            }
            else
            {
                currentMode = Mode.Edit;
            }
			currentModule = currentmodule;
            addEditItemController = new CategoryItemAddEditItemController(mode, currentcategoryid, mdiparent, currentModule);
        }

		public CategoryItemAddEditItemView(string mode, int currentcategoryid, int parentid, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();
            
			parentID = parentid;
			mdiParent = mdiparent;

			if (mode.ToLower() == "add")
			{
				currentMode = Mode.Add;
			}
			else
			{
				currentMode = Mode.Edit;
			}
				currentModule = currentmodule;
			addEditItemController = new CategoryItemAddEditItemController(mode, currentcategoryid, parentid, mdiparent, currentModule);
		}

		public CategoryItemAddEditItemView(string mode, int currentcategoryid, int parentid, string name, string description, Form mdiparent, easyModule currentmodule)
		{
			// Only the module and controller are set on the view; mode, parent ID and MDI parent
			// go to the controller alone.
			InitializeComponent();
			currentModule = currentmodule;
			addEditItemController = new CategoryItemAddEditItemController(mode, currentcategoryid, parentid, name, description, mdiparent, currentModule);
			
			// Runs after InitializeComponent, because the text boxes do not exist before it.
			textBoxName.Text = name;
			textBoxDescription.Text = description;

		}

		#endregion


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		public override void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(CategoryItemAddEditItemView));
			this.SuspendLayout();

			// labelNameRequired
			this.labelNameRequired = new System.Windows.Forms.Label();
			this.labelNameRequired.Location = new System.Drawing.Point(2, 10);
			this.labelNameRequired.Name = "labelNameRequired";
			this.labelNameRequired.Size = new System.Drawing.Size(6, 17);
			this.labelNameRequired.TabIndex = 0;
			this.labelNameRequired.Text = "*";
			this.labelNameRequired.ForeColor = System.Drawing.Color.Red;
			this.labelNameRequired.Visible = true;
			// labelName
			this.labelName = new System.Windows.Forms.Label();
			this.labelName.Location = new System.Drawing.Point(8, 10);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(80, 17);
			this.labelName.TabIndex = 0;
			this.labelName.Text = "Name:";
			this.labelName.Visible = true;
			// textBoxName
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.textBoxName.Location = new System.Drawing.Point(88, 8);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(240, 20);
			this.textBoxName.TabIndex = 1;
			this.textBoxName.Text = "";
			this.textBoxName.Visible = true;
			// labelParent
			this.labelParent = new System.Windows.Forms.Label();
			this.labelParent.Location = new System.Drawing.Point(8, 36);
			this.labelParent.Name = "labelParent";
			this.labelParent.Size = new System.Drawing.Size(80, 17);
			this.labelParent.TabIndex = 2;
			this.labelParent.Text = "Parent:";
			this.labelParent.Visible = true;
			// comboBoxParent
			this.comboBoxParent = new System.Windows.Forms.ComboBox();
			this.comboBoxParent.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxParent.ItemHeight = 13;
			this.comboBoxParent.Location = new System.Drawing.Point(88, 36);
			this.comboBoxParent.Name = "comboBoxParent";
			this.comboBoxParent.Size = new System.Drawing.Size(240, 21);
			this.comboBoxParent.TabIndex = 3;
			this.comboBoxParent.Visible = true;
			// labelDescription
			this.labelDescription = new System.Windows.Forms.Label();
			this.labelDescription.Location = new System.Drawing.Point(8, 65);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(80, 17);
			this.labelDescription.TabIndex = 4;
			this.labelDescription.Text = "Description:";
			this.labelDescription.Visible = true;
			// textBoxDescription
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.textBoxDescription.Location = new System.Drawing.Point(88, 65);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxDescription.Size = new System.Drawing.Size(240, 40);
			this.textBoxDescription.TabIndex = 5;
			this.textBoxDescription.Text = "";
			this.textBoxDescription.Visible = true;
			// labelLastUpdated
			this.labelLastUpdated = new System.Windows.Forms.Label();
			this.labelLastUpdated.Location = new System.Drawing.Point(8, 113);
			this.labelLastUpdated.Name = "labelLastUpdated";
			this.labelLastUpdated.Size = new System.Drawing.Size(80, 17);
			this.labelLastUpdated.TabIndex = 5;
			this.labelLastUpdated.Text = "Last Updated:";
			this.labelLastUpdated.Visible = true;
	
			// textBoxLastUpdated
			this.textBoxLastUpdated = new System.Windows.Forms.TextBox();
			this.textBoxLastUpdated.Location = new System.Drawing.Point(88, 113);
			this.textBoxLastUpdated.Name = "textBoxLastUpdated";
			this.textBoxLastUpdated.Size = new System.Drawing.Size(240, 20);
			this.textBoxLastUpdated.TabIndex = 4;
			this.textBoxLastUpdated.Text = "";
			this.textBoxLastUpdated.Enabled = false;
			this.textBoxLastUpdated.Visible = true;

			// labelImageFileName
			this.labelImageFileName = new System.Windows.Forms.Label();
			this.labelImageFileName.Location = new System.Drawing.Point(8, 10);
			this.labelImageFileName.Name = "labelImageFileName";
			this.labelImageFileName.Size = new System.Drawing.Size(80, 17);
			this.labelImageFileName.TabIndex = 6;
			this.labelImageFileName.Text = "";
			this.labelImageFileName.Visible = false;
			// labelEmbeddedImage
			this.labelEmbeddedImage = new System.Windows.Forms.Label();
			this.labelEmbeddedImage.Location = new System.Drawing.Point(8, 10);
			this.labelEmbeddedImage.Name = "labelEmbeddedImage";
			this.labelEmbeddedImage.Size = new System.Drawing.Size(80, 17);
			this.labelEmbeddedImage.TabIndex = 7;
			this.labelEmbeddedImage.Text = "";
			this.labelEmbeddedImage.Visible = false;


			// labelRequiredText
			this.labelRequiredText = new System.Windows.Forms.Label();
			this.labelRequiredText.Location = new System.Drawing.Point(2, 151);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
			this.labelRequiredText.TabIndex = 6;
			this.labelRequiredText.Text = "* Required Field";
			this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
			this.labelRequiredText.Visible = true;
			// buttonPicture
			this.buttonPicture = new System.Windows.Forms.Button();
			this.buttonPicture.Location = new System.Drawing.Point(136, 141);
			this.buttonPicture.Name = "buttonPicture";
			this.buttonPicture.TabIndex = 8;
			this.buttonPicture.Text = "&Picture...";
			this.buttonPicture.Visible = true;
			this.buttonPicture.Click += new System.EventHandler(this.buttonPicture_Click);
			// buttonOK
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonOK.Location = new System.Drawing.Point(176, 141);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 6;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// buttonCancel
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(256, 141);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// CategoryItemAddEditItemView
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(350, 200);
			this.Controls.Add(this.labelNameRequired);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelParent);
			this.Controls.Add(this.comboBoxParent);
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
			this.Name = "CategoryItemAddEditItemView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add/Edit Category";
			this.Load += new System.EventHandler(this.AddEditItemView_Load);
			this.Activated += new System.EventHandler(this.AddEditItemView_Activated);
			this.Resize += new System.EventHandler(this.AddEditItemView_Resize);
			this.ResumeLayout(false);
		}
		#endregion

		#region Private Functions (AddEditItemView_Load, AddEditItemView_Resize, buttonPicture_Click)

		/// <summary>
		/// Unlike the category view, there is no null check on the controller; any exception is
		/// logged, and the layout and focus steps after it are skipped.
		/// </summary>
		public override void AddEditItemView_Load(object sender, System.EventArgs e)
		{
			try
			{
				bool result = false;
				
				// Load controller
				addEditItemController.LoadCategoryItemParentComboBox(this.comboBoxParent);

				// Set Text of Forms
				result = SetText("Category");
				SetLocation();

				// Keep these lines
				this.firstTextBox = this.textBoxName;
				AddEditItemView_Resize(sender, e);
				SetFirstFocus();
			}
			catch(Exception ex)
			{
				errorLogger.LogError(
					MODULENAME,
					"AddEditItemView_Load()",
					ex.Message,
					ex.StackTrace,
					ex);
			}
		}

		/// <summary>
		/// Anchors the buttons bottom-right and stacks the fields from the top. The description
		/// takes whatever height is left after the rows below it are reserved.
		/// </summary>
		public override void AddEditItemView_Resize(object sender, System.EventArgs e)
		{
			this.buttonCancel.Left = this.ClientSize.Width - this.margin - this.buttonCancel.Width;
			this.buttonCancel.Top = this.ClientSize.Height - this.margin - this.buttonCancel.Height;
			
			this.buttonOK.Left = this.buttonCancel.Left - this.margin - this.buttonOK.Width;
			this.buttonOK.Top = this.buttonCancel.Top;

			this.buttonPicture.Left = this.buttonOK.Left - this.margin - this.buttonOK.Width;
			this.buttonPicture.Top = this.ClientSize.Height - this.margin - this.buttonPicture.Height;

			this.labelNameRequired.Left = this.margin;
			this.labelNameRequired.Top = this.margin;

			this.labelName.Left = this.labelNameRequired.Left + this.margin;
			this.labelName.Top = this.margin + this.labelOffset;

			this.textBoxName.Left = this.labelName.Left + this.labelName.Width + this.margin;
			this.textBoxName.Top = this.margin;
			this.textBoxName.Width = this.ClientSize.Width - this.margin - this.textBoxName.Left;

			this.labelParent.Left = this.labelName.Left;
			this.labelParent.Top = this.labelName.Top + this.labelName.Height + this.margin + this.labelOffset;

			this.comboBoxParent.Left = this.labelParent.Left + this.labelParent.Width + this.margin;
			this.comboBoxParent.Top = this.textBoxName.Top + this.textBoxName.Height + this.margin;
			this.comboBoxParent.Width = this.ClientSize.Width - this.margin - this.comboBoxParent.Left;

			this.labelDescription.Left = this.labelName.Left;
			this.labelDescription.Top = this.labelParent.Top + this.labelParent.Height + this.margin + this.labelOffset;

			this.textBoxDescription.Left = this.labelDescription.Left + this.labelDescription.Width + this.margin;
			this.textBoxDescription.Top = this.comboBoxParent.Top + this.comboBoxParent.Height + this.margin;
			this.textBoxDescription.Width = this.ClientSize.Width - this.margin - this.textBoxDescription.Left;
			// Reserves, from the bottom, the button row, the required-field label and the
			// last-updated box, with one margin each. With ClientSize 350x200, the default 23-high
			// buttons, a 17-high label and a 20-high box, the result is 140 - 4*margin -
			// textBoxDescription.Top.
			this.textBoxDescription.Height = this.ClientSize.Height - this.margin - this.buttonOK.Height - this.margin - 
				this.labelRequiredText.Height - this.margin - this.textBoxLastUpdated.Height - this.margin - this.textBoxDescription.Top;

			this.labelLastUpdated.Left = this.labelName.Left;
			// The last-updated row sits directly below the description, and its label is shifted
			// by labelOffset like the other labels.
			this.labelLastUpdated.Top = this.textBoxDescription.Top + this.textBoxDescription.Height + this.margin + this.labelOffset;

			this.textBoxLastUpdated.Left = this.labelLastUpdated.Left + this.labelLastUpdated.Width + this.margin;
			this.textBoxLastUpdated.Top = this.textBoxDescription.Top + this.textBoxDescription.Height + this.margin;
			this.textBoxLastUpdated.Width = this.ClientSize.Width - this.margin - this.textBoxLastUpdated.Left;

			this.labelRequiredText.Left = this.margin;
			// Following the height formula above, this label's bottom lands exactly one margin
			// above the OK button's top.
			this.labelRequiredText.Top = this.textBoxLastUpdated.Top + this.textBoxLastUpdated.Height + this.margin;
		}

		/// <summary>
		/// Opens the picture dialog with the current hidden-label values, after turning
		/// "&amp;apos;" back into apostrophes. The labels change only if the dialog returns OK; the
		/// using block disposes the dialog afterwards.
		/// </summary>
		public override void buttonPicture_Click(object sender, System.EventArgs e)
		{
			CategoryItems categoryitem = new CategoryItems();
			string itemimagefilename = "";
			string itemembeddedimage = "";

			// While a data row exists, the hidden labels hold the row's stored values or the
			// pending choice. Otherwise they carry the choice for a new item.
			if(currentDataRow != null)
			{
				// This is edit mode
				itemimagefilename = this.labelImageFileName.Text.Replace("&apos;", "'");
				itemembeddedimage = this.labelEmbeddedImage.Text;
			}
			else
			{
				itemimagefilename = this.labelImageFileName.Text.Replace("&apos;", "'");
				itemembeddedimage = this.labelEmbeddedImage.Text;
			}

			using(this.pictureForm = new PictureForm(
					  itemimagefilename, 
					  itemembeddedimage, this.mdiParent, this.currentModule))
			{
				if(this.pictureForm.ShowDialog(this) == DialogResult.OK)
				{
					// Apostrophes are encoded again before storage, so a chosen file named
					// it's.png is held as it&apos;s.png.
					this.labelImageFileName.Text = this.pictureForm.textBoxFileName.Text.Replace("'", "&apos;");
					this.labelEmbeddedImage.Text = this.pictureForm.labelEmbeddedImage.Text;
				}
			}
		}

		#endregion


		#region Public Functions (SetData, validateForm)

		/// <summary>
		/// Load data from dataRow to textbox.
		/// </summary>
		/// <returns>Returns true.</returns>
		public override bool SetData()
		{
			// Always true; nothing here can report a failure.
			bool result = true;

			CategoryItems categoryitems = new CategoryItems();

			// Set data in controllers
			if(currentDataRow == null)
			{
				// Without a row, the item is loaded by currentCategoryItemID and its first row
				// becomes currentDataRow. No control is filled on this call, only on a later call
				// that takes the else branch.
				this.categoryItemsDataTable = categoryitems.Load(this.currentCategoryItemID);
				if(this.categoryItemsDataTable != null)
				{
					if(this.categoryItemsDataTable.Rows.Count > 0)
					{
						this.currentDataRow = this.categoryItemsDataTable.Rows[0];
					}
				}
			}
			else
			{
				// This is edit mode, populate fields
				if(currentDataRow.Table.Columns.Contains(categoryitems.FIELD_CATEGORYITEMID))
				{
					// Each field is guarded by Columns.Contains, so a row whose table lacks a
					// column leaves that control as it was instead of throwing.
					this.currentCategoryItemID = Convert.ToInt32(currentDataRow[categoryitems.FIELD_CATEGORYITEMID].ToString());
				}
				if(currentDataRow.Table.Columns.Contains(categoryitems.FIELD_CATEGORYITEMNAME))
				{
					this.textBoxName.Text = currentDataRow[categoryitems.FIELD_CATEGORYITEMNAME].ToString();
				}
				if(this.addEditItemController != null)
				{
					if(currentDataRow.Table.Columns.Contains(categoryitems.FIELD_CATEGORYITEMPARENTID))
					{
						// The row holds a numeric parent ID, and the controller maps it to the
						// name shown in the combo; the combo is a DropDownList, so only listed
						// names can be selected.
						this.comboBoxParent.SelectedItem = this.addEditItemController.GetCategoryItemName(Convert.ToInt32(currentDataRow[categoryitems.FIELD_CATEGORYITEMPARENTID].ToString()));
					}
				}
				if(currentDataRow.Table.Columns.Contains(categoryitems.FIELD_CATEGORYITEMDESCRIPTION))
				{
					this.textBoxDescription.Text = currentDataRow[categoryitems.FIELD_CATEGORYITEMDESCRIPTION].ToString();
				}
				if(currentDataRow.Table.Columns.Contains(categoryitems.FIELD_CATEGORYITEMLASTUPDATED))
				{
					this.textBoxLastUpdated.Text = currentDataRow[categoryitems.FIELD_CATEGORYITEMLASTUPDATED].ToString();
				}
				if(currentDataRow.Table.Columns.Contains(categoryitems.FIELD_CATEGORYITEMIMAGEFILENAME))
				{
					// The file name is copied exactly as stored, and the picture button decodes
					// "&apos;" when it reads it back.
					this.labelImageFileName.Text = currentDataRow[categoryitems.FIELD_CATEGORYITEMIMAGEFILENAME].ToString();
				}
				if(currentDataRow.Table.Columns.Contains(categoryitems.FIELD_CATEGORYITEMEMBEDDEDIMAGE))
				{
					this.labelEmbeddedImage.Text = currentDataRow[categoryitems.FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString();
				}
			}

			return result;
		}

		/// <summary>
		/// Validates user inputs for minimum requirements.
		/// </summary>
		/// <returns>Return true if valid. Otherwise, show a message box and returns false.</returns>
		public override bool validateForm()
		{
			// The only rule is a non-empty name; a name made only of spaces passes because the
			// check compares against "".
			bool result = true;
			string errorMessage = "";
			CommonFormFunctions cff = new CommonFormFunctions();

			if(this.textBoxName.Text == "")
			{
				result = false;
				errorMessage = "You must enter a Name.";
				// Moves focus to the name box so that the user can correct it right after closing
				// the message.
				this.textBoxName.Focus();
			}

			if(errorMessage != "")
			{
              	// Shows the message through the shared helper with an empty caption, and only when
              	// a rule has failed.
              	cff.MsgBox(this, errorMessage, "", MessageBoxButtons.OK);
			}

			return result;
		}
		#endregion
	}
}
