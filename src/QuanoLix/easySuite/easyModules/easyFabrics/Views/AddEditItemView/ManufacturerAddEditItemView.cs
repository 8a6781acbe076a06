using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyFabrics;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditItemView
{
	/// <summary>
	/// The form for adding and editing a Manufacturer Item. It extends the AddEditItemView
	/// class and overrides some functions.
	/// </summary>
	public class ManufacturerAddEditItemView : IAddEditItemView
	{
		//
		// Declare constants
		//
        private const string MODULENAME = "ManufacturerAddEditItemView.cs";

		/// <summary>
		/// Constructor for the add/edit manufacturer view, takes quite a few parameters.
		/// One of the parameters is a string showing the mode the screen will be in.
		/// </summary>
		/// <param name="datarow">DataRow of the manufacturer to be edited</param>
		/// <param name="mode">Mode to open this form</param>
		/// <param name="mdiparent">The MDI Parent so we can use common resources</param>
		/// <param name="currentmodule">The actual module object that creates this form</param>
		public ManufacturerAddEditItemView(DataRow datarow, string mode, Form mdiparent, easyModule currentmodule)
		{
			// Controls are built here before any field is assigned.
			InitializeComponent();
			currentDataRow = datarow;
			SetMode(mode);
			mdiParent = mdiparent;
			itemName = "Manufacturer";
			// This must stay before the controller is built, because the controller receives the
			// currentModule field, not the parameter.
			currentModule = currentmodule;
			addEditItemController = new ManufacturerAddEditItemController(datarow, mode, mdiparent, currentModule);
		}

		/// <summary>
		/// InitializeComponent for the form and control positioning
		/// </summary>
		public override void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ManufacturerAddEditItemView));

			// initialize control labels
			this.labelNameRequired = new Label();
			this.labelName = new Label();
			this.textBoxName = new TextBox();
			this.labelDescription = new Label();
			this.textBoxDescription = new TextBox();
			this.labelFileName = new Label();
			this.textBoxFileName = new TextBox();
			this.labelRequiredText = new Label();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();
			
			// labelNameRequired
			this.labelNameRequired.Location = new System.Drawing.Point(2, 10);
			this.labelNameRequired.Name = "labelNameRequired";
			this.labelNameRequired.Size = new System.Drawing.Size(6, 17);
			this.labelNameRequired.TabIndex = 0;
			this.labelNameRequired.Text = "*";
			this.labelNameRequired.ForeColor = System.Drawing.Color.Red;
			this.labelNameRequired.Visible = true;

			// labelName
			this.labelName.Location = new System.Drawing.Point(8, 10);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(80, 17);
			this.labelName.TabIndex = 0;
			this.labelName.Text = "Name:";
			this.labelName.Visible = true;
			
			// textBoxName
			this.textBoxName.Location = new System.Drawing.Point(88, 8);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(240, 20);
			this.textBoxName.TabIndex = 1;
			this.textBoxName.Text = "";
			this.textBoxName.Visible = true;

			// labelFileName
			this.labelFileName.Location = new System.Drawing.Point(8, 36);
			this.labelFileName.Name = "labelFileName";
			this.labelFileName.Size = new System.Drawing.Size(80, 17);
			this.labelFileName.TabIndex = 2;
			this.labelFileName.Text = "Website URL:";
			this.labelFileName.Visible = true;
	
			// textBoxFileName
			this.textBoxFileName.Location = new System.Drawing.Point(88, 36);
			this.textBoxFileName.Name = "textBoxFileName";
			this.textBoxFileName.Size = new System.Drawing.Size(240, 20);
			this.textBoxFileName.TabIndex = 3;
			this.textBoxFileName.Text = "";
			this.textBoxFileName.Visible = true;

			// labelDescription
			this.labelDescription.Location = new System.Drawing.Point(8, 64);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(80, 17);
			this.labelDescription.TabIndex = 4;
			this.labelDescription.Text = "Description:";
			this.labelDescription.Visible = true;
			
			// textBoxDescription
			this.textBoxDescription.Location = new System.Drawing.Point(88, 64);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.ScrollBars = ScrollBars.Both;
			this.textBoxDescription.Size = new System.Drawing.Size(240, 40);
			this.textBoxDescription.TabIndex = 5;
			this.textBoxDescription.Text = "";
			this.textBoxDescription.Visible = true;

			// labelRequiredText
			this.labelRequiredText.Location = new System.Drawing.Point(2, 130);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
			this.labelRequiredText.TabIndex = 6;
			this.labelRequiredText.Text = "* Required Field";
			this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
			this.labelRequiredText.Visible = true;

			// buttonOK
			this.buttonOK.Location = new System.Drawing.Point(176, 120);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 6;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new EventHandler(buttonOK_Click);

			// buttonCancel
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(256, 120);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new EventHandler(buttonCancel_Click);
			
			// Form Attributes
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(344, 152);
		
			// Add Controls
			this.Controls.Add(this.labelNameRequired);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelFileName);
			this.Controls.Add(this.textBoxFileName);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.textBoxDescription);
			this.Controls.Add(this.labelRequiredText);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ManufacturerAddEditItemView";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Add/Edit Manufacturer";
			this.Load += new EventHandler(AddEditItemView_Load);
			this.Activated += new EventHandler(AddEditItemView_Activated);
			this.Resize += new EventHandler(AddEditItemView_Resize);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Positions the control
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="e">event data</param>
		public override void AddEditItemView_Resize(object sender, System.EventArgs e)
		{
			// Adjust the OK and Cancel button locations
			this.buttonCancel.Left = this.ClientSize.Width - this.margin - this.buttonCancel.Width;
			// Buttons are placed first because the description height below depends on
			// buttonOK.Height.
			this.buttonCancel.Top = this.ClientSize.Height - this.margin - this.buttonCancel.Height;
			// OK sits one margin to the left of Cancel.
			this.buttonOK.Left = this.buttonCancel.Left - this.margin - this.buttonOK.Width;
			this.buttonOK.Top = this.buttonCancel.Top;
			
			// Required field arrangement
			this.labelNameRequired.Left = this.margin;
			this.labelNameRequired.Top = this.margin;
			
			// Name Box Arrangement
			this.labelName.Left = this.labelNameRequired.Left + this.margin;
			// labelOffset moves the label down to line up with the text inside the box.
			this.labelName.Top = this.margin + this.labelOffset;
			this.textBoxName.Left = this.labelName.Left + this.labelName.Width + this.margin;
			this.textBoxName.Top = this.margin;	
			this.textBoxName.Width = this.ClientSize.Width - this.margin - this.textBoxName.Left;
			
			// Description Box Arrangement
			this.labelDescription.Left = this.labelName.Left;
			this.labelDescription.Top = this.labelName.Top + this.labelName.Height + this.margin + this.labelOffset;
			this.textBoxDescription.Left = this.labelDescription.Left + this.labelDescription.Width + this.margin;
			this.textBoxDescription.Top = this.textBoxName.Top + this.textBoxName.Height + this.margin;
			this.textBoxDescription.Width = this.ClientSize.Width - this.margin - this.textBoxDescription.Left;
			// The description takes whatever height is left above the URL box, the required text
			// and the buttons. With margin 8: 152-8-23-8-17-8-20-8-36 = 24.
			this.textBoxDescription.Height = this.ClientSize.Height - this.margin - buttonOK.Height - this.margin - this.labelRequiredText.Height
				- this.margin - this.textBoxFileName.Height - this.margin - textBoxDescription.Top;
			
			// Filename Box Arrangement
			this.labelFileName.Left = this.labelName.Left;
			// The URL row follows the description, so it must come after the height above is set.
			this.labelFileName.Top = this.textBoxDescription.Top + this.textBoxDescription.Height + this.margin + this.labelOffset;
			this.textBoxFileName.Left = this.labelFileName.Left + this.labelFileName.Width + this.margin;
			this.textBoxFileName.Top = this.textBoxDescription.Top + this.textBoxDescription.Height + this.margin;
			this.textBoxFileName.Width = this.ClientSize.Width - this.margin - this.textBoxFileName.Left;

			// OK and Cancel buttons are arranged above
			this.labelRequiredText.Left = this.margin;
			this.labelRequiredText.Top = this.labelFileName.Top + this.labelFileName.Height + margin;
		}

		/// <summary>
		/// Override the SetFields function that sets the value for all the controls on the
		/// form. Because the way to set the fields are slightly different than the other modules.
		/// </summary>
        /// <returns>Always true</returns>
		public override bool SetFields()
		{
			// A null row means a new record: the boxes keep the empty text set in
			// InitializeComponent, and the method still returns true.
			bool doOK = true;
			if (currentDataRow != null)
			{
				// The Manufacturers instance is used only for its column names.
				Manufacturers mfc = new Manufacturers();
				// Set fields
				this.textBoxName.Text = currentDataRow[mfc.FIELD_MANUFACTURERNAME].ToString();
				this.textBoxDescription.Text = currentDataRow[mfc.FIELD_MANUFACTURERDESCRIPTION].ToString();
				this.textBoxFileName.Text = currentDataRow[mfc.FIELD_MANUFACTURERWEBSITEURL].ToString();
				mfc = null;
			}
			return doOK;
		}

		/// <summary>
		/// A manufacturer needs a name.
		/// </summary>
		public override bool validateForm()
		{
			return validateRequiredText(this.textBoxName, "You must enter a Name.");
		}
	}
}
