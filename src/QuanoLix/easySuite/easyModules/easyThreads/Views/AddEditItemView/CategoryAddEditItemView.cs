/*
 * Builds a form for adding or editing a category with a name, a parent choice and a description.
 * The constructor creates the controls, keeps the data row and mode, and creates a category
 * controller. SetFields has the controller fill the parent list, then copies the row's values into
 * the controls. The resize handler anchors the buttons to the bottom-right corner and stretches
 * the inputs to the client width.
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
/// Summary description for CategoryAddEditItemView.
/// </summary>
public class CategoryAddEditItemView : IAddEditItemView
{
	private const string MODULENAME	= "CategoryAddEditItemView.cs";

	public CategoryAddEditItemView(DataRow datarow, string mode, easyModule currentmodule)
	{
		// Controls are created first so that later setup and the controller work on existing
		// controls.
		InitializeComponent();

		currentDataRow = datarow;
		SetMode(mode);
		itemName = "Category";
		currentModule = currentmodule;
		// The controller gets the same row and mode as the view.
		addEditItemController = new QuanoLix.easySuite.easyModules.easyThreads.Controllers.AddEditItemController.CategoryAddEditItemController( datarow, mode, currentModule );
	}

	/// <summary>
	/// Initialize the form.
	/// </summary>
	public override void InitializeComponent()
	{
		ResourceManager resources = new ResourceManager(typeof(CategoryAddEditItemView));
		this.labelNameRequired = new System.Windows.Forms.Label();
		this.labelName = new System.Windows.Forms.Label();
		this.textBoxName = new System.Windows.Forms.TextBox();
		this.labelParent = new System.Windows.Forms.Label();
		this.comboBoxParent = new System.Windows.Forms.ComboBox();
		this.labelDescription = new System.Windows.Forms.Label();
		this.textBoxDescription = new System.Windows.Forms.TextBox();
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

		// labelParent
		this.labelParent.Location = new System.Drawing.Point( 8, 40 );
		this.labelParent.Name = "labelParent";
		this.labelParent.Size = new System.Drawing.Size( 80, 17 );
		this.labelParent.TabIndex = 2;
		this.labelParent.Text = "Parent:";
		this.labelParent.Visible = true;

		// comboBoxParent
		this.comboBoxParent.Location = new System.Drawing.Point( 88, 40 );
		this.comboBoxParent.Name = "comboBoxParent";
		this.comboBoxParent.Size = new System.Drawing.Size( 240, 21 );
		this.comboBoxParent.TabIndex = 3;
		this.comboBoxParent.Visible = true;

		// labelDescription
		this.labelDescription.Location = new System.Drawing.Point( 8, 73 );
		this.labelDescription.Name = "labelDescription";
		this.labelDescription.Size = new System.Drawing.Size( 80, 17 );
		this.labelDescription.TabIndex = 4;
		this.labelDescription.Text = "Description:";
		this.labelDescription.Visible = true;

		// textBoxDescription
		this.textBoxDescription.Location = new System.Drawing.Point( 88, 73 );
		this.textBoxDescription.Multiline = true;
		this.textBoxDescription.Name = "textBoxDescription";
		this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
		this.textBoxDescription.Size = new System.Drawing.Size( 240, 40 );
		this.textBoxDescription.TabIndex = 5;
		this.textBoxDescription.Text = "";
		this.textBoxDescription.Visible = true;

		// labelRequiredText
		this.labelRequiredText.Location = new System.Drawing.Point( 2, 207 );
		this.labelRequiredText.Name = "labelRequiredText";
		this.labelRequiredText.Size = new System.Drawing.Size( 120, 17 );
		this.labelRequiredText.TabIndex = 6;
		this.labelRequiredText.Text = "* Required Field";
		this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
		this.labelRequiredText.Visible = true;

		// buttonOK
		this.buttonOK.Location = new System.Drawing.Point( 176, 120 );
		this.buttonOK.Name = "buttonOK";
		this.buttonOK.TabIndex = 6;
		this.buttonOK.Text = "&OK";
		this.buttonOK.Click += new System.EventHandler( this.buttonOK_Click );

		// buttonCancel
		this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.buttonCancel.Location = new System.Drawing.Point( 256, 120 );
		this.buttonCancel.Name = "buttonCancel";
		this.buttonCancel.TabIndex = 7;
		this.buttonCancel.Text = "&Cancel";
		this.buttonCancel.Click += new System.EventHandler( this.buttonCancel_Click );

		// CategoryAddEditItemView
		this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
		this.AcceptButton = this.buttonOK;
		this.CancelButton = this.buttonCancel;
		this.ClientSize = new System.Drawing.Size( 344, 149 );
		this.Controls.AddRange( new System.Windows.Forms.Control[] {
		this.labelNameRequired,
		this.labelName,
		this.textBoxName,
		this.labelParent,
		this.comboBoxParent,
		this.labelDescription,
		this.textBoxDescription,
		this.labelRequiredText,
		this.buttonOK,
		this.buttonCancel} );
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
		this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
		this.Name = "CategoryAddEditItemView";
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Add/Edit Category";
		this.Load += new System.EventHandler( this.AddEditItemView_Load );
		this.Activated += new System.EventHandler( this.AddEditItemView_Activated );
		this.Resize += new System.EventHandler( this.AddEditItemView_Resize );

		this.ResumeLayout(false);
	}


	public override void AddEditItemView_Resize(object sender, System.EventArgs e)
	{
		// position the buttons
		buttonCancel.Left = ClientSize.Width - margin - buttonCancel.Width;
		// For a 344-wide client area, a 75-wide Cancel button and a margin of 8, Cancel's left is
		// 344-8-75=261 and OK's is 261-8-75=178.
		buttonCancel.Top = ClientSize.Height - margin - buttonCancel.Height;
		buttonOK.Left = buttonCancel.Left - margin - buttonOK.Width;
		buttonOK.Top = buttonCancel.Top;
		buttonPicture.Left = buttonOK.Left - margin - buttonOK.Width;
		buttonPicture.Top = ClientSize.Height - margin - buttonPicture.Height;

		// position the label and textboxes
		labelRequiredText.Left = margin;
		labelRequiredText.Top = buttonOK.Top - margin - labelRequiredText.Height;

		labelNameRequired.Left = margin;
		labelNameRequired.Top = margin;
		labelName.Left = labelNameRequired.Left + margin;
		labelName.Top = margin + labelOffset;
		textBoxName.Left = labelName.Left + labelName.Width + margin;
		textBoxName.Top = margin;
		textBoxName.Width = ClientSize.Width - margin - textBoxName.Left;
		labelParent.Left = labelName.Left;
		labelParent.Top = labelName.Top + labelName.Height + margin + labelOffset;
		comboBoxParent.Left = labelParent.Left + labelParent.Width + margin;
		comboBoxParent.Top = textBoxName.Top + textBoxName.Height + margin;
		comboBoxParent.Width = ClientSize.Width - margin - comboBoxParent.Left;
		labelDescription.Left = labelName.Left;
		labelDescription.Top = labelParent.Top + labelParent.Height + margin + labelOffset;
		textBoxDescription.Left = labelDescription.Left + labelDescription.Width + margin;
		textBoxDescription.Top = comboBoxParent.Top + comboBoxParent.Height + margin;
		textBoxDescription.Width = ClientSize.Width - margin - textBoxDescription.Left;
		// The description box takes the leftover height between the parent combo and the
		// required-field label.
		textBoxDescription.Height = labelRequiredText.Top - margin - textBoxDescription.Top;
	}

	/// <returns>Always 'true'.</returns>
	public override bool SetFields()
	{
		bool successfulInitialization = true;

		// Populate Controls
		if (addEditItemController != null)
		{
			addEditItemController.LoadCategoryParentComboBox(comboBoxParent);
		}

		// Set Values
		if (currentDataRow != null)
		{
			QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Categories EasyThreadsCategoryDAO = new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Categories();

			textBoxName.Text = currentDataRow[EasyThreadsCategoryDAO.FIELD_CATEGORYNAME].ToString();
			// An empty parent value, for example from a database null, leaves no parent selected.
			if (currentDataRow[EasyThreadsCategoryDAO.FIELD_CATEGORYPARENTID].ToString() != "")
			{
				if (addEditItemController != null)
				{
					// The parent id is converted to an int, and the controller's name for that id
					// becomes the combo's selected item.
					comboBoxParent.SelectedItem = addEditItemController.GetCategoryName(Convert.ToInt32(currentDataRow[EasyThreadsCategoryDAO.FIELD_CATEGORYPARENTID].ToString()));
				}
			}
			textBoxDescription.Text = currentDataRow[EasyThreadsCategoryDAO.FIELD_CATEGORYDESCRIPTION].ToString();

			EasyThreadsCategoryDAO = null;
		}

		return successfulInitialization;
	}

	} // end class CategoryAddEditItemView
} // end namespace QuanoLix.easySuite.easyModules.easyThreads.Views.AddEditItemView
