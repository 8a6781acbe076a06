/*
 * Serves as the base panel for the sewing-pattern add/edit forms: it builds a fixed set of name,
 * URL, category, keyword, rating, manufacturer and description controls, tracks unsaved edits in
 * IsDirty, and hands lookups, list filling, saving of new category items and keywords, and menu
 * enabling to an IAddEditFormController created in the constructor. Change handlers on the
 * controls all funnel into control_Changed, which marks the form dirty and refreshes the
 * controller's menu state. Neither constructor calls InitializeComponent, so the control fields
 * stay null until a caller or subclass runs it, and AddEditFormView_Load, reached directly or
 * through Load, must come after that. Many virtual members are empty or return fixed values and
 * only do real work when a subclass overrides them.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Data.OleDb;
using System.Diagnostics;
using QuanoLix.easySuite.easyModules.easySewingPatterns;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditFormView
{
	///<summary>
	///	Base Class for Add/EditFromView ( class AddEditFormView : System.Windows.Forms.Panel).
	///</summary>
	/// <remarks>
	/// All Add/Edit Forms inherit from this Class that contains all of their similar data and functionality.
	/// </remarks>
	public class IAddEditFormView : System.Windows.Forms.Panel
	{
		#region Constructors (2) 

		public IAddEditFormView()
		{
         // Without a module the controller is built without one, currentModule stays null and
         // currentModuleID stays 0, so every module-dependent step below is skipped.
         addEditFormController = new Controllers.AddEditFormController.IAddEditFormController();
        }//end AddEditFormView()

      public IAddEditFormView(easyModule currentmodule)
      {
         // The same module object goes both to the controller and to currentModule, so view and
         // controller act on one module.
         addEditFormController = new Controllers.AddEditFormController.IAddEditFormController(currentmodule);
         currentModule = currentmodule;
         // A null module is accepted; currentModuleID then keeps its default of 0, which is what
         // OpenKeywordAddEditItemViewForm passes on.
         if (currentmodule != null)
          currentModuleID = currentmodule.currentModuleID;
      }//end AddEditFormView() 

		#endregion Constructors 

	
		#region Destructors (1) 

		///<summary>
		///	Dispose of anything created by AddEditFormView that is still hanging around.
		///</summary>

		// Clean up any resources being used.
		protected override void Dispose(bool disposing)
		{
			// Managed cleanup runs only on an explicit Dispose; the finalizer path just reaches
			// the base call.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			// Only the category tables are released here; the other DataTable fields keep their
			// references until the panel itself is collected.
			categoriesDataTable = null;
			categoryItemsDataTable = null;
			}
			base.Dispose(disposing);
		}//end Dispose()

		#endregion Destructors 

		#region Component Designer generated code

		///<summary>
		///	Required method for Designer support.
		///</summary>
		public virtual void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IAddEditFormView));
			this.labelNameRequired = new System.Windows.Forms.Label();
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.labelUrlRequired = new System.Windows.Forms.Label();
			this.labelUrl = new System.Windows.Forms.Label();
			this.textBoxUrl = new System.Windows.Forms.TextBox();
			this.buttonVisit = new System.Windows.Forms.Button();
			this.labelSewingPatternRating = new System.Windows.Forms.Label();
			this.labelSewingPatternManufacturer = new System.Windows.Forms.Label();
			this.comboBoxSewingPatternRating = new ComboBoxExView();
			this.comboBoxSewingPatternManufacturer = new System.Windows.Forms.ComboBox();
			this.linkLabelSewingPatternKeywords = new System.Windows.Forms.LinkLabel();
			this.checkedListBoxSewingPatternKeywords = new System.Windows.Forms.CheckedListBox();
			this.labelSewingPatternCategoryItemsRequired = new System.Windows.Forms.Label();
			this.linkLabelSewingPatternCategoryItems = new System.Windows.Forms.LinkLabel();
			this.checkedListBoxSewingPatternCategoryItems = new System.Windows.Forms.CheckedListBox();
			this.labelDescription = new System.Windows.Forms.Label();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.labelRequiredText = new System.Windows.Forms.Label();
			this.textBoxLastUpdated = new System.Windows.Forms.TextBox();
			this.labelLastUpdated = new System.Windows.Forms.Label();
			this.labelImageFileName = new System.Windows.Forms.Label();
			this.labelEmbeddedImage = new System.Windows.Forms.Label();
			this.buttonPicture = new System.Windows.Forms.Button();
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
			this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
			// 
			// labelUrlRequired
			// 
			this.labelUrlRequired.Location = new System.Drawing.Point(2, 38);
			this.labelUrlRequired.Name = "labelUrlRequired";
			this.labelUrlRequired.Size = new System.Drawing.Size(6, 17);
			this.labelUrlRequired.TabIndex = 0;
			this.labelUrlRequired.Text = "*";
			this.labelUrlRequired.ForeColor = System.Drawing.Color.Red;
			this.labelUrlRequired.Visible = true;
			// 
			// labelUrl
			// 
			this.labelUrl.Location = new System.Drawing.Point(8, 38);
			this.labelUrl.Name = "labelUrl";
			this.labelUrl.Size = new System.Drawing.Size(80, 17);
			this.labelUrl.TabIndex = 2;
			this.labelUrl.Text = "Url:";
			this.labelUrl.Visible = true;
			// 
			// textBoxUrl
			// 
			this.textBoxUrl.Location = new System.Drawing.Point(88, 36);
			this.textBoxUrl.Name = "textBoxUrl";
			this.textBoxUrl.Size = new System.Drawing.Size(240, 20);
			this.textBoxUrl.TabIndex = 3;
			this.textBoxUrl.Text = "";
			this.textBoxUrl.Visible = true;
			this.textBoxUrl.TextChanged += new System.EventHandler(this.textBoxUrl_TextChanged);
			// 
			// buttonVisit
			// 
			this.buttonVisit.Location = new System.Drawing.Point(328, 36);
			this.buttonVisit.Name = "buttonVisit";
			this.buttonVisit.Size = new System.Drawing.Size(75, 23);
			this.buttonVisit.TabIndex = 43;
			this.buttonVisit.Text = "&Visit";
			this.buttonVisit.Visible = true;
			this.buttonVisit.Click += new System.EventHandler(this.buttonVisit_Click);
			// 
			// labelSewingPatternCategoryItemsRequired
			// 
			this.labelSewingPatternCategoryItemsRequired.Location = new System.Drawing.Point(2, 64);
			this.labelSewingPatternCategoryItemsRequired.Name = "labelSewingPatternCategoryItemsRequired";
			this.labelSewingPatternCategoryItemsRequired.Size = new System.Drawing.Size(6, 17);
			this.labelSewingPatternCategoryItemsRequired.TabIndex = 0;
			this.labelSewingPatternCategoryItemsRequired.Text = "*";
			this.labelSewingPatternCategoryItemsRequired.ForeColor = System.Drawing.Color.Red;
			this.labelSewingPatternCategoryItemsRequired.Visible = true;
			// 
			// linkLabelSewingPatternCategoryItems
			// 
			this.linkLabelSewingPatternCategoryItems.Location = new System.Drawing.Point(8, 64);
			this.linkLabelSewingPatternCategoryItems.Name = "linkLabelSewingPatternCategoryItems";
			this.linkLabelSewingPatternCategoryItems.Size = new System.Drawing.Size(80, 17);
			this.linkLabelSewingPatternCategoryItems.TabIndex = 8;
			this.linkLabelSewingPatternCategoryItems.Text = "Categories:";
			this.linkLabelSewingPatternCategoryItems.Visible = true;
			this.linkLabelSewingPatternCategoryItems.Click += new System.EventHandler(this.linkLabelSewingPatternCategoryItems_Click);
			// 
			// checkedListBoxSewingPatternCategoryItems
			// 
			this.checkedListBoxSewingPatternCategoryItems.Location = new System.Drawing.Point(88, 64);
			this.checkedListBoxSewingPatternCategoryItems.Name = "checkedListBoxSewingPatternCategoryItems";
			this.checkedListBoxSewingPatternCategoryItems.Size = new System.Drawing.Size(240, 210);
			this.checkedListBoxSewingPatternCategoryItems.TabIndex = 9;
			this.checkedListBoxSewingPatternCategoryItems.Text = "";
			this.checkedListBoxSewingPatternCategoryItems.CheckOnClick = true;
			this.checkedListBoxSewingPatternCategoryItems.Visible = true;
			this.checkedListBoxSewingPatternCategoryItems.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxSewingPatternCategoryItems_MouseUp);
			this.checkedListBoxSewingPatternCategoryItems.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxSewingPatternCategoryItems_ItemCheck);
			// 
			// linkLabelSewingPatternKeywords
			// 
			this.linkLabelSewingPatternKeywords.Location = new System.Drawing.Point(8, 64);
			this.linkLabelSewingPatternKeywords.Name = "linkLabelSewingPatternKeywords";
			this.linkLabelSewingPatternKeywords.Size = new System.Drawing.Size(80, 17);
			this.linkLabelSewingPatternKeywords.TabIndex = 8;
			this.linkLabelSewingPatternKeywords.Text = "Keywords:";
			this.linkLabelSewingPatternKeywords.Visible = true;
			this.linkLabelSewingPatternKeywords.Click += new System.EventHandler(this.linkLabelSewingPatternKeywords_Click);
			// 
			// checkedListBoxSewingPatternKeywords
			// 
			this.checkedListBoxSewingPatternKeywords.Location = new System.Drawing.Point(88, 62);
			this.checkedListBoxSewingPatternKeywords.Name = "checkedListBoxSewingPatternKeywords";
			this.checkedListBoxSewingPatternKeywords.Size = new System.Drawing.Size(240, 210);
			this.checkedListBoxSewingPatternKeywords.TabIndex = 9;
			this.checkedListBoxSewingPatternKeywords.Text = "";
			this.checkedListBoxSewingPatternKeywords.CheckOnClick = true;
			this.checkedListBoxSewingPatternKeywords.Visible = true;
			this.checkedListBoxSewingPatternKeywords.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxSewingPatternKeywords_MouseUp);
			this.checkedListBoxSewingPatternKeywords.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxSewingPatternKeywords_ItemCheck);
			// 
			// labelSewingPatternRating
			// 
			this.labelSewingPatternRating.Location = new System.Drawing.Point(8, 278);
			this.labelSewingPatternRating.Name = "labelSewingPatternRating";
			this.labelSewingPatternRating.Size = new System.Drawing.Size(80, 17);
			this.labelSewingPatternRating.TabIndex = 6;
			this.labelSewingPatternRating.Text = "Rating:";
			this.labelSewingPatternRating.Visible = true;
			// 
			// labelSewingPatternManufacturer
			// 
			this.labelSewingPatternManufacturer.Location = new System.Drawing.Point(8, 278);
			this.labelSewingPatternManufacturer.Name = "labelSewingPatternManufacturer";
			this.labelSewingPatternManufacturer.Size = new System.Drawing.Size(80, 17);
			this.labelSewingPatternManufacturer.TabIndex = 6;
			this.labelSewingPatternManufacturer.Text = "Manufacturer:";
			this.labelSewingPatternManufacturer.Visible = true;
			// 
			// comboBoxSewingPatternRating
			// 
			this.comboBoxSewingPatternRating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSewingPatternRating.ItemHeight = 13;
			this.comboBoxSewingPatternRating.Location = new System.Drawing.Point(88, 276);
			this.comboBoxSewingPatternRating.Name = "comboBoxSewingPatternRating";
			this.comboBoxSewingPatternRating.Size = new System.Drawing.Size(240, 21);
			this.comboBoxSewingPatternRating.TabIndex = 7;
			this.comboBoxSewingPatternRating.Text = "";
			this.comboBoxSewingPatternRating.Visible = true;
			this.comboBoxSewingPatternRating.SelectedIndexChanged += new System.EventHandler(this.comboBoxSewingPatternRating_SelectedIndexChanged);
			// 
			// comboBoxSewingPatternManufacturer
			// 
			this.comboBoxSewingPatternManufacturer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSewingPatternManufacturer.ItemHeight = 13;
			this.comboBoxSewingPatternManufacturer.Location = new System.Drawing.Point(88, 276);
			this.comboBoxSewingPatternManufacturer.Name = "comboBoxSewingPatternManufacturer";
			this.comboBoxSewingPatternManufacturer.Size = new System.Drawing.Size(240, 21);
			this.comboBoxSewingPatternManufacturer.TabIndex = 7;
			this.comboBoxSewingPatternManufacturer.Text = "";
			this.comboBoxSewingPatternManufacturer.Visible = true;
			this.comboBoxSewingPatternManufacturer.SelectedIndexChanged += new System.EventHandler(this.comboBoxSewingPatternManufacturer_SelectedIndexChanged);
			// 
			// labelDescription
			// 
			this.labelDescription.Location = new System.Drawing.Point(8, 311);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(80, 17);
			this.labelDescription.TabIndex = 12;
			this.labelDescription.Text = "Description:";
			this.labelDescription.Visible = true;
			// 
			// textBoxDescription
			// 
			this.textBoxDescription.Location = new System.Drawing.Point(88, 309);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxDescription.Size = new System.Drawing.Size(240, 63);
			this.textBoxDescription.TabIndex = 13;
			this.textBoxDescription.Text = "";
			this.textBoxDescription.Visible = true;
			this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);
			// 
			// labelLastUpdated
			// 
			this.labelLastUpdated.Location = new System.Drawing.Point(8, 379);
			this.labelLastUpdated.Name = "labelLastUpdated";
			this.labelLastUpdated.Size = new System.Drawing.Size(80, 17);
			this.labelLastUpdated.TabIndex = 41;
			this.labelLastUpdated.Text = "Last Updated:";
			this.labelLastUpdated.Visible = true;
			// 
			// textBoxLastUpdated
			// 
			this.textBoxLastUpdated.Location = new System.Drawing.Point(88, 379);
			this.textBoxLastUpdated.Name = "textBoxLastUpdated";
			this.textBoxLastUpdated.Size = new System.Drawing.Size(240, 20);
			this.textBoxLastUpdated.TabIndex = 42;
			this.textBoxLastUpdated.Visible = true;
			this.textBoxLastUpdated.Enabled = false;
			// 
			// labelImageFileName
			// 
			this.labelImageFileName.Location = new System.Drawing.Point(8, 10);
			this.labelImageFileName.Name = "labelImageFileName";
			this.labelImageFileName.Size = new System.Drawing.Size(80, 17);
			this.labelImageFileName.TabIndex = 2;
			this.labelImageFileName.Visible = false;
			// 
			// labelEmbeddedImage
			// 
			this.labelEmbeddedImage.Location = new System.Drawing.Point(8, 10);
			this.labelEmbeddedImage.Name = "labelEmbeddedImage";
			this.labelEmbeddedImage.Size = new System.Drawing.Size(80, 17);
			this.labelEmbeddedImage.TabIndex = 2;
			this.labelEmbeddedImage.Visible = false;
			// 
			// labelRequiredText
			// 
			this.labelRequiredText.Location = new System.Drawing.Point(2, 379);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
			this.labelRequiredText.TabIndex = 6;
			this.labelRequiredText.Text = "* Required Field";
			this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
			this.labelRequiredText.Visible = true;
			// 
			// buttonPicture
			// 
			this.buttonPicture.Location = new System.Drawing.Point(8, 576);
			this.buttonPicture.Name = "buttonPicture";
			this.buttonPicture.Size = new System.Drawing.Size(75, 23);
			this.buttonPicture.TabIndex = 43;
			this.buttonPicture.Text = "&Picture...";
			this.buttonPicture.Visible = false;
			this.buttonPicture.Click += new System.EventHandler(this.buttonPicture_Click);
			// 
			// IAddEditFormView
			// 
			this.ClientSize = new System.Drawing.Size(336, 605);
			this.Controls.Add(this.buttonPicture);
			this.Controls.Add(this.textBoxLastUpdated);
			this.Controls.Add(this.textBoxDescription);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.textBoxUrl);
			this.Controls.Add(this.buttonVisit);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelLastUpdated);
			this.Controls.Add(this.checkedListBoxSewingPatternKeywords);
			this.Controls.Add(this.comboBoxSewingPatternRating);
			this.Controls.Add(this.comboBoxSewingPatternManufacturer);
			this.Controls.Add(this.checkedListBoxSewingPatternCategoryItems);
			this.Controls.Add(this.linkLabelSewingPatternCategoryItems);
			this.Controls.Add(this.labelSewingPatternRating);
			this.Controls.Add(this.labelSewingPatternManufacturer);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.labelUrl);
			this.Controls.Add(this.labelName);
			this.Name = "IAddEditFormView";
			this.Text = "Add/Edit Information";
			this.Resize += new System.EventHandler(this.AddEditFormView_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();
		}//end InitializeComponent()

		#endregion Component Designer generated code

		#region Delegates and Events (12) 

		#region Events (12) 

		// Events (12) 

		///<summary>
		///	Load the Information for the Sewing Pattern.
		///</summary>
		///
		public virtual void AddEditFormView_Load(object sender, System.EventArgs e)
		{	
		  // Any exception during load is logged and swallowed, so a failure partway through leaves
		  // the form partly set up rather than stopping the caller.
		  try
		  {
			if (this.currentMode == Mode.Add)
			  this.Text = "Add ";
			else
			  this.Text = "Edit ";
		   this.Text = "Add/Edit Item";
		   
			// The panel is pinned to the top-left corner of its container before it is laid out.
			SetLocation();
			// firstTextBox must be set before SetFirstFocus runs, because SetFirstFocus does
			// nothing while it is null.
			firstTextBox = textBoxName;

			// The resize handler is called directly so subclasses that override it lay out their
			// controls once at load, not only when a resize event fires.
			AddEditFormView_Resize(sender, e);
			SetFirstFocus();
			// Dirty state is cleared after layout and focus, so the form starts unchanged and any
			// change handler that fired earlier is forgotten.
			IsDirty = false;
         
			// Two controller calls follow: this one passes the current dirty flag, and the next
			// uses the controller's parameterless overload.
			EnableMenuItems();
			if (addEditFormController != null)
				addEditFormController.EnableMenuItems();
		  }
		  catch (Exception error)
		  {
			 errorLogger.LogError(MODULENAME, "AddEditFormView_Load()", error.Message, error.StackTrace, error);
		  }
		}//end AddEditFormView_Load()

		///<summary>
		///	The current AddEditFormView has been was activated.
		///</summary>
		///
		public virtual void AddEditFormView_Activated(object sender, System.EventArgs e)
		{
           // Activation repeats the menu refresh from load, so menus follow whichever form is
           // active.
           EnableMenuItems();
           if (addEditFormController != null)
           {
               addEditFormController.EnableMenuItems();
           }
        }//end AddEditFormView_Activated()

		///<summary>
		///	Resize all of the components on the AddEditFormView.
		///</summary>
		///
		public virtual void AddEditFormView_Resize(object sender, System.EventArgs e)
		{
		}//end AddEditFormView_Resize()

		///<summary>
		///	Ok button was clicked - validate the Form.
		///</summary>
		///
		public virtual void buttonOK_Click(object sender, System.EventArgs e)
		{
			// The base validateForm always returns true and the success branch is empty;
			// subclasses supply both.
			if (this.validateForm())
			{
			}
		}//end ButtonOK_Click()

		///<summary>
		///	Cancel the current Add,Modify, Delete or LinkUnLink Form.
		///</summary>
		///
		public virtual void buttonCancel_Click(object sender, System.EventArgs e)
		{
		}//end buttonCancel_Click()

		///<summary>
		///	Picture button was clicked.
		///</summary>
		///
		public virtual void buttonPicture_Click(object sender, System.EventArgs e)
		{
		}//end buttonPicture_Click()

		public virtual void buttonVisit_Click(object sender, System.EventArgs e)
		{
		}//end buttonVisit_Click()

		public virtual void textBoxAmount_TextChanged(object sender, System.EventArgs e)
		{
		}//end textBoxAmount_TextChanged()

		public virtual void textBoxInventoryLocation_TextChanged(object sender, System.EventArgs e)
		{
		}//end textBoxInventoryLocation_TextChanged()

		public virtual void textBoxNotes_TextChanged(object sender, System.EventArgs e)
		{
		}//end textBoxNotes_TextChanged()

		public virtual void Load()
		{
			// Lets callers run the load logic without a real event; a new object stands in as
			// sender, and any override of AddEditFormView_Load is what runs.
			this.AddEditFormView_Load(new Object(), new System.EventArgs());
		}//end Load()

		public virtual void textBoxNumber_TextChanged(object sender, System.EventArgs e)
		{
			control_Changed(sender, e);
		}//end textBoxNumber_TextChanged()

		public virtual void textBoxName_TextChanged(object sender, System.EventArgs e)
		{
			// Marking dirty comes first, then the module's titles are updated with the current
			// name on every keystroke.
			control_Changed(sender, e);
			if (currentModule != null)
				currentModule.UpdateTitles(textBoxName.Text);
		}//end textBoxName_TextChanged()

		public virtual void textBoxUrl_TextChanged(object sender, System.EventArgs e)
		{
			control_Changed(sender, e);
		}//end textBoxUrl_TextChanged()

		public virtual void checkedListBoxSewingPatternKeywords_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}//end checkedListBoxSewingPatternKeywords_MouseUp()

		public virtual void checkedListBoxSewingPatternKeywords_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			// ItemCheck fires before the check state changes, and the form is marked dirty whether
			// an item is being checked or unchecked.
			control_Changed(sender, e);
		}//end checkedListBoxSewingPatternKeywords_ItemCheck()

		public virtual void checkedListBoxSewingPatternCategoryItems_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}//end checkedListBoxSewingPatternCategoryItems_MouseUp()

		public virtual void checkedListBoxSewingPatternCategoryItems_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			control_Changed(sender, e);
		}//end checkedListBoxSewingPatternCategoryItems_ItemCheck()

		public virtual void linkLabelSewingPatternCategoryItems_Click(object sender, System.EventArgs e)
		{
		}//end linkLabelSewingPatternCategoryItems_Click()

		public virtual void linkLabelSewingPatternKeywords_Click(object sender, System.EventArgs e)
		{
		}//end linkLabelSewingPatternKeywords_Click()

		public virtual void comboBoxSewingPatternRating_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			control_Changed(sender, e);
		}//end comboBoxSewingPatternRating_SelectedIndexChanged()

		public virtual void comboBoxSewingPatternManufacturer_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// An empty selection is turned into an empty name rather than null, and the ID comes
			// from the controller; with no controller it falls back to 0.
			control_Changed(sender, e);
			string manufacturerName = "";
			if (comboBoxSewingPatternManufacturer.SelectedItem != null)
				manufacturerName = comboBoxSewingPatternManufacturer.SelectedItem.ToString();

			currentManufacturerID = GetManufacturerID(manufacturerName);
		}//end comboBoxSewingPatternManufacturer_SelectedIndexChanged()

		public virtual void comboBoxSewingPatternColorFamily_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			control_Changed(sender, e);
		}//end comboBoxSewingPatternColorFamily_SelectedIndexChanged()

		public virtual void textBoxDescription_TextChanged(object sender, System.EventArgs e)
		{
			control_Changed(sender, e);
		}//end textBoxDescription_TextChanged()

		public virtual void comboBoxSewingPattern_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			control_Changed(sender, e);
		}//end comboBoxSewingPattern_SelectedIndexChanged()

		public virtual void numericUpDownAmount_ValueChanged(object sender, System.EventArgs e)
		{
			control_Changed(sender, e);
		}//end numericUpDownAmount_ValueChanged()

		public virtual void comboBoxSewingSize_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			control_Changed(sender, e);
		}//end comboBoxSewingSize_SelectedIndexChanged()

		#endregion Events 

		#endregion Delegates and Events 

		#region Methods (25) 

		// Public Methods (23) 

		///<summary>
		///	Catch all of the IAddEditFormView controls changes to see if the user is making any changes that will require and update to the database.
		///</summary>
		///
		public virtual void control_Changed(object sender, System.EventArgs e)
		{
		  // Every tracked edit makes the form dirty and lets the controller re-evaluate which menu
		  // items apply; the flag is only cleared again by load or by code that sets IsDirty.
		  IsDirty = true;
		  if (addEditFormController != null)
			addEditFormController.EnableMenuItems();
		}//end control_Changed()

		///<summary>
		///	Set the focus on the first text box.
		///</summary>
		///
		public virtual void SetFirstFocus()
		{
			// setFocus makes this a one-time action: the first call with a non-null firstTextBox
			// focuses it, and later calls do nothing.
			if (setFocus == false)
			{
				if (firstTextBox != null)
				{
					firstTextBox.Focus();
					// Selecting a zero-length range at position 0 puts the caret at the start
					// without highlighting the existing text.
					firstTextBox.Select(0, 0);
					setFocus = true;
				}
			}
		}//end SetFirstFocus()

		///<summary>
		///	Update the current record data.
		///</summary>
		///
		public virtual bool SetData()
		{
		  // The base version reports success without doing anything; subclasses that hold record
		  // data override it.
		  bool rtnValue = true;
		  return rtnValue;
		}//end SetData()

		///<summary>
		///	Resizing the Panel the AddEditFormView is displayed in..
		///</summary>
		///
		public virtual void ResizePanel(int chartWidth, int chartHeight, int top)
		{
		  // Top is moved only when it differs, avoiding needless relayout.
		  if (this.Top != top)
			this.Top = top;
		  // Resize handling and BringToFront run only when the size actually changes; a call with
		  // the same size but a new top only moves the panel.
		  if (this.Width != chartWidth || this.Height != chartHeight)
		  {
			this.Size = new Size(chartWidth, chartHeight);
			AddEditFormView_Resize(new Object(), new System.EventArgs());
			this.BringToFront();
		  }
		  
		}//end ResizePanel()

		public virtual void ClearComboBox(System.Windows.Forms.ComboBox comboBox)
		{
		  if (addEditFormController != null)
			addEditFormController.ClearComboBox(comboBox);
		}//end ClearComboBox()

		///<summary>
		///	Load the ratings into the combo box and select the given rating.
		///</summary>
		///
		public virtual void LoadRatingsComboBox(ComboBoxExView comboBox, int ratingID)
		{
            // Adding items and setting SelectedIndex can raise SelectedIndexChanged, which on the
            // rating combo box is wired to control_Changed; the dirty flag is saved here and
            // restored at the end so filling the list does not count as a user edit.
            bool isDirtyState = isDirty;

            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
          
            Ratings ratings = new Ratings();
            
            // The ratings table is loaded once and cached in ratingsDataTable; later calls reuse
            // it, so ratings added since then appear only after the field is set to null.
            if (ratingsDataTable == null)
            {
					ratingsDataTable = ratings.Load();
            }
            
			// All image setup and item loading sits inside this check, so without a controller the
			// combo box is left untouched apart from the dirty flag restore.
			if (addEditFormController != null)
			{
				ImageList theImageList = addEditFormController.LoadRatingsImageList(ratingsDataTable);
                
				if (theImageList != null)
				{
					comboBox.ImageList = null;
                    comboBox.ImageList = theImageList;
                    // Item size follows the images: for a 90x16 image list the item height becomes
                    // 16 and the width 90 + 18 = 108.
                    comboBox.ItemHeight = theImageList.ImageSize.Height;
                    comboBox.Width = theImageList.ImageSize.Width + 18;
                    // MaxDropDownItems must be at least 1 in WinForms, so it is set only when the
                    // list has images, giving one visible row per rating image.
                    if (theImageList.Images.Count > 0)
                    {
                        comboBox.MaxDropDownItems = theImageList.Images.Count;
                    }
                }
                
                comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                
                string frameTable = ratings.TABLE_NAME;
                // Ratings are shown highest value first.
                string ratingSort = ratings.FIELD_RATINGVALUE + " DESC";
                // The filter expression converts the deleted flag to Boolean so rows whose flag is
                // stored in another type still compare against false, and only non-deleted ratings
                // are listed.
                string ratingFilter = "Convert(" + ratings.FIELD_RATINGISDELETED + ", 'System.Boolean') = false";
                
                DataView ratingsView = new DataView(ratingsDataTable, ratingFilter, ratingSort, DataViewRowState.CurrentRows);

                if (ratingsView != null)
                {
                   // Items are appended to whatever the combo box already holds; callers clear it
                   // first, for example through ClearComboBox, when reloading.
                   for (int i = 0; i < ratingsView.Count; i++)
                   {
                      DataRow  currentRow = ratingsView[i].Row; 
                      string ratingName = currentRow[ratings.FIELD_RATINGNAME].ToString().Trim();
                  
					  // Each item takes the trimmed rating name and i, the row's position in the
					  // sorted view.
					  comboBox.Items.Add(new ComboBoxExItemView(ratingName, i));

                      // The ID is parsed from the cell's string form; when it matches ratingID the
                      // just-added item, at Items.Count - 1, is selected. With no match the
                      // selection is left as it was.
                      int theRatingID = Convert.ToInt32(currentRow[ratings.FIELD_RATINGID].ToString());
                      if (theRatingID == ratingID)
                          comboBox.SelectedIndex = comboBox.Items.Count-1;
                   
                   }
                }
                ratingsView = null;
                }
            // Restores the dirty state saved on entry, undoing any change raised while the list
            // was filled.
            isDirty = isDirtyState;
            ratings = null;
            commonFormFunctions = null;

        }//end LoadRatingsComboBox()

		public virtual void LoadSewingPatternRatingComboBox()
		{
		}//end LoadSewingPatternRatingComboBox()

		public virtual void LoadSewingPatternManufacturerComboBox()
		{
		}//end LoadSewingPatternManufacturerComboBox()
		
		public virtual void LoadSewingSizeComboBox()
		{
		}//end LoadSewingSizeComboBox()
		
		public virtual void SetCategoryItemsData()
		{
		}//end SetCategoryItemsData()

		public virtual void SetKeywordsData()
		{
		}//end SetKeywordsData()

		public virtual void TakeInSavedData()
		{
		}//end TakeInSavedData()

		public virtual void TakeInSavedCategoryItems()
		{
		}//end TakeInSavedCategoryItems()

		public virtual void TakeInSavedKeywords()
		{
		}//end TakeInSavedKeywords()

		public virtual void ClearListBox(System.Windows.Forms.ListBox listBox)
		{
		  if (addEditFormController != null)
			addEditFormController.ClearListBox(listBox);
		}//end ClearListBox()

		public virtual void LoadCategoryItemListBox(System.Windows.Forms.ListBox listBox, int categoryID)
		{
		  if (addEditFormController != null)
		  {
			// The view's own category items table, which may be null, is pushed into the
			// controller before loading, so the controller fills the list from this view's data.
			addEditFormController.categoryItemsDataTable = categoryItemsDataTable;
			addEditFormController.LoadCategoryItemListBox(listBox, categoryID);
		  }
		}//end LoadCategoryItemListBox()

		public virtual void LoadKeywordListBox(System.Windows.Forms.ListBox listBox)
		{
		  if (addEditFormController != null)
			addEditFormController.LoadKeywordListBox(listBox);
		}//end LoadKeywordListBox()

		public virtual void LoadKeywordListBox(System.Windows.Forms.ListBox listBox, DataTable keywordsDataTable)
		{
		  if (addEditFormController != null)
		  {
			// This overload replaces the controller's keyword table with the one given before
			// filling the list; the other overload uses whatever table the controller already
			// holds.
			addEditFormController.keywordsDataTable = keywordsDataTable;
			addEditFormController.LoadKeywordListBox(listBox);
		  }
		}//end LoadKeywordListBox()

		///<summary>
		///	Validate the Single AddEditFormView Dialog box.
		///</summary>

		public virtual bool validateForm()
		{
			// The base form always validates; subclasses add their field checks.
			bool rtnValue = true;
			return rtnValue;
		}//end validateForm()


		public virtual void UpdatePicture(string embeddedImage, string imageFileName)
		{
		}//end UpdatePicture()

		/// <summary>
		/// Open and display any picture for the current item.
		/// </summary>
		public void OpenPictureForm(string imageFileName, string embeddedImage)
		{
		    // The picture form is shown modeless with mdiParent as owner; only the local reference
		    // is dropped, and the pictureForm field is not set.
		    PictureView.PictureForm pictureForm = new PictureView.PictureForm(imageFileName, embeddedImage, mdiParent, currentModule);
			pictureForm.Show( mdiParent);
			pictureForm = null;
		}//end OpenPictureForm() 

		///<summary>
		///	Save the data on the Form to the database.
		///</summary>
		///
		///<returns>
		///true if successful, false otherwise
		///</returns>
		///
		public virtual bool Save()
		{
			// The base Save reports failure, so a form that does not override it never counts as
			// saved.
			bool rtnValue = false;
			return rtnValue;
		}//end Save()

		///<summary>
		///	SetLocation
		///</summary>
		///
		public void SetLocation()
		{
			this.Location = new Point(0,0);
		}//end SetLocation()

		///<summary>
		///	DisplayMessage
		///</summary>
		///
		///<returns>
		///DialogResult
		///</returns>
		///
		public System.Windows.Forms.DialogResult DisplayMessage(string message, string caption)
		{
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

		  // The message box offers only an OK button, so the result is OK unless the helper
		  // returns something else.
		  System.Windows.Forms.DialogResult theDialogResult = commonFormFunctions.MsgBox(this, message, caption, MessageBoxButtons.OK) ;
			commonFormFunctions = null;
		  return theDialogResult;
		}//end DisplayMessage()

		///<summary>
		///	Display message if any required field is empty.
		///</summary>
		///
		public virtual bool ValidateRequiredFields()
		{
			// The base check passes every time; subclasses test their own required fields.
			bool rtnValue = true;
			return rtnValue;
		}//end ValidateRequiredFields()

		///<summary>
		///	Print the current record.
		///</summary>
		public virtual void Print(object sender, System.Drawing.Printing.PrintPageEventArgs e, PageSetupDialog pageSetupDialog,
		                          PrintPreviewDialog printPreviewDialog, PrintDialog printDialog, PrinterSettings printerSettings)
		{ 
		}//end Print()

		///<summary>
		///	Set the header information to print.
		///</summary>
		///
		public virtual void setHeaderInfo()
		{
		}//end setHeaderInfo()

		///<summary>
		///	Set the page data information to print.
		///</summary>
		///
		public virtual void setPageDataInfo()
		{
		}//end setPageDataInfo()

		///<summary>
		///	Delete message is returned and displayed when the Item is deleted from the Configuration.
		///</summary>
		///
		public virtual string GetDeleteMessage()
		{
		  // This default text is returned when there is no controller or no name text box;
		  // otherwise the controller builds the message from the current name.
		  string deleteMessage = "Are you sure you want to delete this item?";
		  
		  if (addEditFormController != null)
		  {
			  if (textBoxName != null)
			     deleteMessage = addEditFormController.GetDeleteMessage(textBoxName.Text);
		  }
		  return deleteMessage;
		}//end GetDeleteMessage()

      	public virtual void EnableMenuItems()
		{
		  // The controller gets the current dirty flag so it can decide which menu items apply.
		  if (addEditFormController != null)
			addEditFormController.EnableMenuItems(isDirty);
		}//end EnableMenuItems()

		public int GetCategoryID(string categoryName)
		{		  
		  // 0 is returned when there is no controller to look up the name.
		  int categoryID = 0;

		  if (addEditFormController != null)
			categoryID = addEditFormController.GetCategoryID(categoryName);

		  return categoryID;
		}//end GetCategoryID()

		public System.Windows.Forms.DialogResult OpenCategoryItemAddEditItemViewForm(CheckedListBox categoryItemsCheckedListBox)
		{
			DialogResult theDialogResult;
		  int categoryID = 0;
		  
 		  // The category is looked up by the fixed name "SewingPatterns"; without a controller the
 		  // dialog is opened with ID 0.
 		  if (addEditFormController != null)
 		  	categoryID = addEditFormController.GetCategoryID("SewingPatterns");
		  
		  if (categoryItemAddEditItemView != null)
		    categoryItemAddEditItemView = null;
			
			// The dialog is created in a using block so it is disposed when the block ends;
			// ShowDialog blocks until the user closes it.
			using(categoryItemAddEditItemView = 
			 new AddEditItemView.CategoryItemAddEditItemView("Add", categoryID, mdiParent, currentModule))
            {
                categoryItemAddEditItemView.ShowDialog(mdiParent);
                theDialogResult = categoryItemAddEditItemView.DialogResult;

				if (theDialogResult == DialogResult.OK)
				{
					// The dialog's field values are read here, after it has closed but before
					// disposal; a missing parent selection becomes an empty string.
					string parentName = "";
					if (categoryItemAddEditItemView.comboBoxParent.SelectedItem != null)
						parentName = categoryItemAddEditItemView.comboBoxParent.SelectedItem.ToString();
						
					string name = categoryItemAddEditItemView.textBoxName.Text;
					string description = categoryItemAddEditItemView.textBoxDescription.Text;
                    string imageFileName = categoryItemAddEditItemView.labelImageFileName.Text;
                    string embeddedImage = categoryItemAddEditItemView.labelEmbeddedImage.Text;
                    
                    bool saveSuccessful = false;

					if (addEditFormController != null)
                    {
                        // The new category item is saved through the controller; without a
                        // controller the save counts as failed.
                        saveSuccessful = addEditFormController.SaveCategoryItem(parentName, name, description, imageFileName, embeddedImage);
                    }

					// Only on a successful save is the name added, unchecked, to the caller's list
					// and the module's available panel refreshed; a cancelled or failed dialog
					// leaves both unchanged.
					if (saveSuccessful)
					{
						categoryItemsCheckedListBox.Items.Add(name);
                        
                        if (currentModule != null)
						   currentModule.UpdateAvailablePanel();
					}
                   
                }
				categoryItemAddEditItemView = null;
			}
			categoryItemAddEditItemView = null;
			return theDialogResult;
		}//end OpenCategoryItemAddEditItemViewForm()
		
		

		public System.Windows.Forms.DialogResult OpenKeywordAddEditItemViewForm(CheckedListBox keywordsCheckedListBox)
		{
		  DialogResult theDialogResult;

		  if (keywordAddEditItemView != null)
		    keywordAddEditItemView = null;
			
			// Unlike the category dialog, the keyword dialog gets the module ID instead of a
			// category ID.
			using(keywordAddEditItemView = 
			 new AddEditItemView.KeywordAddEditItemView("Add", currentModuleID, mdiParent, currentModule))
			 {
				 keywordAddEditItemView.ShowDialog(mdiParent);			 
				theDialogResult = keywordAddEditItemView.DialogResult;
				if (theDialogResult == DialogResult.OK)
				{
					string name = keywordAddEditItemView.textBoxName.Text;

					bool saveSuccessful = false;

					if (addEditFormController != null)
						saveSuccessful = addEditFormController.SaveKeyword(name);

					// A saved keyword is added unchecked to the caller's list; no module panel
					// refresh is made here.
					if (saveSuccessful)
					{
						keywordsCheckedListBox.Items.Add(name);					    
					}
				}
			}
			keywordAddEditItemView = null;
			return theDialogResult;
		}//end OpenKeywordAddEditItemViewForm()

		public int GetCurrentManufacturerID()
		{
		  // The ID is read from the controller's current row, not the view's own currentDataRow
		  // field, and stays 0 when there is no controller or no row.
		  int manufacturerID = 0;

		  if (addEditFormController != null)
		  {
			if (addEditFormController.currentDataRow != null)
			{
			  SewingPatterns sewingPatterns = new SewingPatterns();
			  // The stored ID is parsed from its string form; a DBNull value leaves the ID at 0.
			  if (!addEditFormController.currentDataRow.IsNull(sewingPatterns.FIELD_SEWINGPATTERNMANUFACTURERID))
			    manufacturerID = Convert.ToInt32(addEditFormController.currentDataRow[sewingPatterns.FIELD_SEWINGPATTERNMANUFACTURERID].ToString());
			sewingPatterns = null;
			}
		  }
		  return manufacturerID;
		}//end GetCurrentManufacturerID()

		public int GetManufacturerID(string manufacturerName)
		{		  
		  int manufacturerID = 0;

		  if (addEditFormController != null)
			manufacturerID = addEditFormController.GetManufacturerID(manufacturerName);

		  return manufacturerID;
		}//end GetManufacturerID()

		///<remarks>
		///Checks if entered text is a valid number without raising any exception.
		///This function could throw exception but our prime intention is not
		///to validate Integer or Double but to validate string.
		///This can be used as a validatio for integer as well! 
		///</remarks>
		public bool IsNumber(string numberText)
		{
		  // Integer parsing is tried first, then decimal; for example "42" passes the first try,
		  // "3.5" fails it and passes the second, and "abc" or "" fails both and returns false. A
		  // null string converts to 0 and returns true.
		  try
		  {
			int i = Convert.ToInt32(numberText);
			return true;
		  }
		  catch { }

		  try
		  {
			// Decimal parsing uses the current culture, so which decimal and group separators are
			// accepted depends on the user's settings.
			decimal d = Convert.ToDecimal(numberText);
			return true;
		  }
		  catch { }

		  return false;
		}//end IsNumber()
		#endregion Methods 

		#region Enums (2) 

		///<summary>
		///	ChartTypes references the current ChartType being displayed in the system.
		///</summary>
		public enum ChartTypes
		{
		  /// <summary>
		  /// Each member's value is given explicitly rather than by position, so reordering members
		  /// keeps their numbers while editing a number changes what it matches.
		  /// </summary>
		  SewingPattern = 44,
		  SewingPatterns = 45,
		  
		  CategoryItems = 9,
		  Columns = 10,
		  AvailableSewingPatterns = 46,
		  
		  Ratings = 17,
		  Keywords = 18,
		  
		  CategoryItemSewingPatternsChart = 47,
		  KeywordSewingPatternsChart = 48,
		  
		  Manufacturers = 3,
		  
		  MyInventorySewingPattern = 49,
		  MyWishListSewingPattern = 50,		  
		}

		///<summary>
		///	Mode references is the current AddEditFormView Mode Add or Edit.
		///</summary>
		///
		public enum Mode
		{
			Add,
			Edit
		}
        #endregion Enums 

		#region Class Fields (8) 

		/// <summary>
		/// Passed to the error logger as the source name for exceptions caught here.
		/// </summary>
		const string MODULENAME = "IAddEditFormView.cs";

        /// <summary>
        /// Every use of the controller is null-checked, so code here keeps running without one,
        /// mostly by skipping steps or returning defaults.
        /// </summary>
        public Controllers.AddEditFormController.IAddEditFormController addEditFormController;
		
		public easyModule currentModule;
		
		public PictureView.PictureForm pictureForm;
		public AddEditItemView.KeywordAddEditItemView keywordAddEditItemView;
		public AddEditItemView.CategoryItemAddEditItemView categoryItemAddEditItemView;
		
		public DataRow currentDataRow;
		public DataRow[] currentCategoryItemsDataRows;
		public DataRow[] currentKeywordsDataRows;

		public DataTable categoriesDataTable;
		public DataTable categoryItemsDataTable;
	    /// <summary>
	    /// Holds the ratings cache filled by LoadRatingsComboBox; setting it to null forces a
	    /// reload on the next call.
	    /// </summary>
	    public DataTable ratingsDataTable;
		public DataTable keywordsDataTable;
		public DataTable sewingPatternsDataTable;

		public int pageHeaderRowsCount = 0;
		public int pageDataRowsCount = 0;
		public double largeMultiplier = 1.5;
		public double mediumLargeMultiplier = 1.2;
		public double mediumMultiplier = 1.1;
		public double smallMultiplier = 0.75;

		public ErrorLogger errorLogger = new ErrorLogger();

		/// <summary>
		/// Set once SetFirstFocus has given focus; resetting it to false lets the next call focus
		/// again.
		/// </summary>
		public bool setFocus = false;
		public Mode currentMode = Mode.Add;

		string tableName;

		public int currentID = 0;
		public int currentModuleID = 0;
		public int currentCategoryItemID = 0;
		public int currentSewingSizeID = 0;
		public int currentManufacturerID = 0;

		public string currentSewingPatternNumber;
		public string currentSewingPatternName;
		public string currentSewingPatternDescription;
		public string currentSewingPatternRating;
		public int[] currentSewingPatternCategoryItems = null;
		public int currentSewingPatternKeywords = 0;

		public int margin = 8;
		public int widthMargin = 2;
		public int heightMargin = 8;
		public int labelOffset = 2;

		public int mode_Pro = 2;

		private int currentChartTypeID = 0;

		public System.Windows.Forms.Form mdiParent;

		//==========================================================//
		// Fields - Shared Information mask                   //
		//==========================================================//
	    private bool isDirty = false;

	    public string CurrentParentDisplayName
	    {
	      get { return currentParentDisplayName; }
	      set { currentParentDisplayName = value; }
	    }

	    public string TableName
	    {
	      get { return tableName; }
	      set { tableName = value; }
	    }
	    public bool IsDirty
	    {
	      get { return isDirty; }
	      set { isDirty = value; }
	    }
        public int CurrentChartTypeID
        {
          get { return currentChartTypeID; }
          set { currentChartTypeID = value; }
        }
        #endregion Class Fields 

		#region Fields (56) 

		#region Fields - General Information (2) 

		/// <summary>
		/// These number controls are not created in this class's InitializeComponent and stay null
		/// unless a subclass creates them.
		/// </summary>
		public System.Windows.Forms.Label labelNumberRequired;

		public System.Windows.Forms.Label labelNumber;
		public System.Windows.Forms.TextBox textBoxNumber;
		#endregion Fields - General Information 

		#region Fields - General Information  (14) 

		public System.Windows.Forms.Label labelNameRequired;
		public System.Windows.Forms.Label labelName;
		public System.Windows.Forms.TextBox textBoxName;

		public System.Windows.Forms.Label labelUrlRequired;
		public System.Windows.Forms.Label labelUrl;
		public System.Windows.Forms.TextBox textBoxUrl;
		/// <summary>
		/// File name, pattern, amount and size controls are likewise not created here and stay null
		/// unless a subclass creates them.
		/// </summary>
		public System.Windows.Forms.Label labelFileNameRequired;
		public System.Windows.Forms.Label labelFileName;
		public System.Windows.Forms.TextBox textBoxFileName;
		public System.Windows.Forms.Button buttonVisit;

		public System.Windows.Forms.Label labelSewingPatternRequired;
		public System.Windows.Forms.Label labelSewingPattern;
		public System.Windows.Forms.ComboBox comboBoxSewingPattern;

		public System.Windows.Forms.Label labelAmount;
		public System.Windows.Forms.NumericUpDown numericUpDownAmount;

		public System.Windows.Forms.Label labelSewingSize;
		public System.Windows.Forms.ComboBox comboBoxSewingSize;

		#endregion Fields - General Information 

		#region Fields - Categories & Keywords  (12) 

		public System.Windows.Forms.Label labelSewingPatternRatingRequired;
		public System.Windows.Forms.Label labelSewingPatternRating;
		public System.Windows.Forms.Label labelSewingPatternManufacturer;

		public System.Windows.Forms.CheckedListBox checkedListBoxSewingPatternCategoryItems;
		public System.Windows.Forms.Label labelSewingPatternCategoryItemsRequired;
		/// <summary>
		/// Declared as Label although InitializeComponent assigns a LinkLabel, so LinkLabel-only
		/// members need a cast.
		/// </summary>
		public System.Windows.Forms.Label linkLabelSewingPatternCategoryItems;
		public System.Windows.Forms.CheckedListBox checkedListBoxSewingPatternKeywords;
		public System.Windows.Forms.Label linkLabelSewingPatternKeywords;

		public ComboBoxExView comboBoxSewingPatternRating;
		public System.Windows.Forms.ComboBox comboBoxSewingPatternManufacturer;

		public System.Windows.Forms.Label labelDescription;
		public System.Windows.Forms.TextBox textBoxDescription;
		#endregion Fields - Categories & Keywords 

		#region Fields - Shared  (8) 

		public System.Windows.Forms.Label labelRequiredText;
		public System.Windows.Forms.Label labelImageFileName;
		public System.Windows.Forms.Label labelEmbeddedImage;
		
		/// <summary>
		/// Set during load to textBoxName; SetFirstFocus focuses whatever it refers to.
		/// </summary>
		public System.Windows.Forms.TextBox firstTextBox;

		public System.Windows.Forms.TextBox textBoxLastUpdated;
		public System.Windows.Forms.Label labelLastUpdated;
		public System.Windows.Forms.Button buttonPicture;
		#endregion Fields - Shared 

		public System.Windows.Forms.CheckedListBox checkedListBoxSewingPatterns;

		public String[,] pageHeaderRows = null;
		public String[,] pageDataLabelRows = null;
		public String[,] pageDataValueRows = null;

        private string currentParentDisplayName;

		/// <summary>
		/// Not assigned in this class, so Dispose skips it unless a subclass creates the container.
		/// </summary>
		private System.ComponentModel.IContainer components = null;//Required designer variable.

		#endregion Fields 
    }//end IAddEditFormView (class)
}//end namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditFormView
