/*
 * Shows a Windows Forms dialog for adding or editing a category's name, parent and description.
 * Each constructor turns the mode string into Add or Edit, keeps the data row and builds a
 * CategoryAddEditItemController from the same arguments. On Load, the controller fills the parent
 * combo, then the window text and position are set, the layout runs once and focus goes to the
 * name box. SetData copies the row's values into the controls.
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
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.AddEditItemView
{
	/// <summary>
	/// Summary description for CategoryAddEditItemView.
	/// </summary>
	public class CategoryAddEditItemView : IAddEditItemView
	{
		/// <summary>
		/// Passed to the error logger so that logged failures name this view.
		/// </summary>
		private const string MODULENAME="CategoryAddEditItemView.cs";

		/// <summary>
		/// Any mode equal to "add" in any letter case gives Add, and every other value, "edit"
		/// included, gives Edit; the controller still gets the raw string.
		/// </summary>
		public CategoryAddEditItemView(DataRow datarow, string mode)
		{
			InitializeComponent();

			currentDataRow = datarow;
			if (mode.ToLower() == "add")
				currentMode = Mode.Add;
			else
				currentMode = Mode.Edit;

			addEditItemController = new CategoryAddEditItemController(datarow, mode);
		}

		/// <summary>
		/// Does the same as the two-argument constructor, but also stores the module and hands it
		/// to the controller.
		/// </summary>
		public CategoryAddEditItemView(DataRow datarow, string mode, easyModule currentmodule)
		{
			InitializeComponent();

			currentDataRow = datarow;
			if (mode.ToLower() == "add")
				currentMode = Mode.Add;
			else
				currentMode = Mode.Edit;
			currentModule = currentmodule;

			addEditItemController = new CategoryAddEditItemController(datarow, mode, currentModule);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		public override void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(CategoryAddEditItemView));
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
			this.labelParent.Location = new System.Drawing.Point(8, 40);
			this.labelParent.Name = "labelParent";
			this.labelParent.Size = new System.Drawing.Size(80, 17);
			this.labelParent.TabIndex = 2;
			this.labelParent.Text = "Parent:";
			this.labelParent.Visible = true;
			// comboBoxParent
			this.comboBoxParent = new System.Windows.Forms.ComboBox();
			this.comboBoxParent.Location = new System.Drawing.Point(88, 40);
			this.comboBoxParent.Name = "comboBoxParent";
			this.comboBoxParent.Size = new System.Drawing.Size(240, 21);
			this.comboBoxParent.TabIndex = 3;
			this.comboBoxParent.Visible = true;
			// labelDescription
			this.labelDescription = new System.Windows.Forms.Label();
			this.labelDescription.Location = new System.Drawing.Point(8, 73);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(80, 17);
			this.labelDescription.TabIndex = 4;
			this.labelDescription.Text = "Description:";
			this.labelDescription.Visible = true;
			// textBoxDescription
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.textBoxDescription.Location = new System.Drawing.Point(88, 73);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxDescription.Size = new System.Drawing.Size(240, 40);
			this.textBoxDescription.TabIndex = 5;
			this.textBoxDescription.Text = "";
			this.textBoxDescription.Visible = true;
			// labelRequiredText
			this.labelRequiredText = new System.Windows.Forms.Label();
			this.labelRequiredText.Location = new System.Drawing.Point(2, 207);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new System.Drawing.Size(120, 17);
			this.labelRequiredText.TabIndex = 6;
			this.labelRequiredText.Text = "* Required Field";
			this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
			this.labelRequiredText.Visible = true;
			// buttonOK
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonOK.Location = new System.Drawing.Point(176, 120);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 6;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// buttonCancel
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(256, 120);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// CategoryAddEditItemView
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(344, 149);
			this.Controls.Add(this.labelNameRequired);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelParent);
			this.Controls.Add(this.comboBoxParent);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.textBoxDescription);
			this.Controls.Add(this.labelRequiredText);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "CategoryAddEditItemView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add/Edit Category";
			this.Load += new System.EventHandler(this.AddEditItemView_Load);
			this.Activated += new System.EventHandler(this.AddEditItemView_Activated);
			this.Resize += new System.EventHandler(this.AddEditItemView_Resize);
			this.ResumeLayout(false);
		}
		#endregion

		#region Private Functions (AddEditItemView_Load, AddEditItemView_Resize)

		/// <summary>
		/// Exceptions are logged and not rethrown, so a failing step skips the steps after it while
		/// the form still opens.
		/// </summary>
		public override void AddEditItemView_Load(object sender, System.EventArgs e)
		{
			try
			{
				bool result = false;
				
				// Load controller
				if(addEditItemController != null)
				{
					// With no controller the combo stays empty, but the rest of Load still runs.
					addEditItemController.LoadCategoryParentComboBox(comboBoxParent);
				}

				// Set Text of Forms
				result = SetText("Category");
				SetLocation();

				// Keep these lines
				this.firstTextBox = this.textBoxName;
				// Runs the layout once so that the controls fit the initial client size before any
				// user resize.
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
		/// Anchors Cancel in the bottom-right corner, with OK and then the picture button to its
		/// left, each one margin apart; with the default 75-wide button, Cancel.Left is
		/// ClientSize.Width - margin - 75. The fields stack down from the top and stretch to the
		/// right edge.
		/// </summary>
		public override void AddEditItemView_Resize(object sender, System.EventArgs e)
		{
			this.buttonCancel.Left = this.ClientSize.Width - this.margin - this.buttonCancel.Width;
			this.buttonCancel.Top = this.ClientSize.Height - this.margin - this.buttonCancel.Height;
			
			this.buttonOK.Left = this.buttonCancel.Left - this.margin - this.buttonOK.Width;
			this.buttonOK.Top = this.buttonCancel.Top;

			this.buttonPicture.Left = this.buttonOK.Left - this.margin - this.buttonPicture.Width;
			this.buttonPicture.Top = this.ClientSize.Height - this.margin - this.buttonPicture.Height;

			this.labelRequiredText.Left = this.margin;
			this.labelRequiredText.Top = this.buttonOK.Top - this.margin - this.labelRequiredText.Height;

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
			// The description fills the space between the combo and the required-field label, so
			// it is the control that grows when the form is made taller.
			this.textBoxDescription.Height = this.labelRequiredText.Top - this.margin - this.textBoxDescription.Top;
		}
		#endregion

		#region Public Functions (SetData)

		/// <summary>
		/// Load data from dataRow to textbox.
		/// </summary>
		/// <returns>Returns true.</returns>
		public override bool SetData()
		{
			// Always true; nothing here can report a failure.
			bool result = true;

			Categories categories = new Categories();

			// Set data in controllers
			if(currentDataRow != null)
			{
				// This is edit mode, populate fields
				this.textBoxName.Text = currentDataRow[categories.FIELD_CATEGORYNAME].ToString();
				
				// A DBNull parent ID gives "" here, so a category without a parent leaves the
				// combo untouched.
				if(currentDataRow[categories.FIELD_CATEGORYPARENTID].ToString() != "")
				{
					if(this.comboBoxParent != null)
					{
						// The row holds a numeric parent ID while the combo holds names, so the
						// controller maps the ID to its name before it is selected.
						this.comboBoxParent.SelectedItem = addEditItemController.GetCategoryName(Convert.ToInt32(currentDataRow[categories.FIELD_CATEGORYPARENTID].ToString()));
					}
				}
					
				this.textBoxDescription.Text = currentDataRow[categories.FIELD_CATEGORYDESCRIPTION].ToString();
			}

			return result;
		}
		#endregion

	}
}
