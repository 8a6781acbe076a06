/*
 * Serves as the base dialog for adding or editing one record, with virtual hooks a derived form
 * can fill. InitializeComponent creates every control, mostly hidden, and wires the buttons, text
 * boxes and form events to the virtual handlers here. On Load the form sets its title from
 * currentMode, positions itself, runs SetFields, lays out and focuses the first field. Edits reach
 * control_Changed, which sets the dirty flag and tells the controller to update its menus. OK
 * closes the form only when ValidateForm passes. LoadRatingsComboBox fills a ComboBoxExView with
 * rating names and pictures from a cached ratings table, and it leaves the dirty flag as it found
 * it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.PictureView;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditItemView
{
	/// <summary>
	/// The base window for adding or editing one item of the module; each subclass shows the
	/// fields of its own kind of item and hands them to its controller.
	/// </summary>
	public class IAddEditItemView : System.Windows.Forms.Form
	{
		private const string MODULENAME = "IAddEditItemView.cs";

		public IAddEditItemView()
		{
		}

		/// <summary>
		/// The order matters: the title depends on currentMode, firstTextBox is chosen after
		/// SetFields, and layout runs before focus is set.
		/// </summary>
		public virtual void AddEditItemView_Load(object sender, System.EventArgs e)
		{
			try
			{		
				if( this.currentMode == Mode.Add )
				{
					this.Text = "Add ";
				}
				else
				{
					this.Text = "Edit ";
				}
				this.Text += " Item";

				this.SetLocation();
				this.SetFields();

				// SetFirstFocus focuses this box, so a derived form that shows a different first
				// field must change it after this point.
				this.firstTextBox = textBoxName;

				// The resize handler is called directly so the layout runs once at load, even if
				// no Resize event fires.
				AddEditItemView_Resize( sender, e );
				this.SetFirstFocus();				
			}
			catch(Exception exc)
			{
				// Failures are logged under this module and method name instead of being thrown,
				// so the form can still open.
				errorLogger.LogError( MODULENAME, "AddEditItemView_Load()", exc.Message, exc.StackTrace, exc );
			}
		}

		/// <summary>
		/// Does nothing here. It is virtual so a derived form can arrange its visible controls, and
		/// Load calls it once.
		/// </summary>
		public virtual void AddEditItemView_Resize(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Most controls start with Visible = false. The three colour NumericUpDowns have a range
		/// of 0 to 255, and OK, Cancel, Pick Color, Picture and the form's Load, Activated and
		/// Resize events go to the virtual handlers of this class.
		/// </summary>
		public virtual void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IAddEditItemView));
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.labelDisplayName = new System.Windows.Forms.Label();
			this.textBoxDisplayName = new System.Windows.Forms.TextBox();
			this.labelFileNameRequired = new System.Windows.Forms.Label();
			this.labelFileName = new System.Windows.Forms.Label();
			this.textBoxFileName = new System.Windows.Forms.TextBox();
			this.labelFabricRating = new System.Windows.Forms.Label();
			this.listBoxFabricKeywords = new System.Windows.Forms.ListBox();
			this.labelDescription = new System.Windows.Forms.Label();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.labelRequiredText = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.labelImageFileName = new System.Windows.Forms.Label();
			this.labelEmbeddedImage = new System.Windows.Forms.Label();
			this.listBoxFabricCategoryItems = new System.Windows.Forms.ListBox();
			this.checkBoxIsIncluded = new System.Windows.Forms.CheckBox();
			this.comboBoxColorFamily = new System.Windows.Forms.ComboBox();
			this.labelColorFamily = new System.Windows.Forms.Label();
			this.labelSwatch = new System.Windows.Forms.Label();
			this.panelSwatch = new System.Windows.Forms.Panel();
			this.labelRed = new System.Windows.Forms.Label();
			this.labelGreen = new System.Windows.Forms.Label();
			this.labelBlue = new System.Windows.Forms.Label();
			this.checkBoxIsVariegated = new System.Windows.Forms.CheckBox();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.numericUpDownRed = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownGreen = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownBlue = new System.Windows.Forms.NumericUpDown();
			this.buttonPickColor = new System.Windows.Forms.Button();
			this.textBoxInventoryLocation = new System.Windows.Forms.TextBox();
			this.labelInventoryLocation = new System.Windows.Forms.Label();
			this.textBoxAmount = new System.Windows.Forms.TextBox();
			this.labelAmount = new System.Windows.Forms.Label();
			this.checkBoxIsInInventory = new System.Windows.Forms.CheckBox();
			this.textBoxNotes = new System.Windows.Forms.TextBox();
			this.labelNotes = new System.Windows.Forms.Label();
			this.comboBoxParent = new System.Windows.Forms.ComboBox();
			this.labelParent = new System.Windows.Forms.Label();
			this.textBoxLastUpdated = new System.Windows.Forms.TextBox();
			this.labelLastUpdated = new System.Windows.Forms.Label();
			this.buttonPicture = new System.Windows.Forms.Button();
			this.comboBoxFabricRating = new QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditItemView.ComboBoxExView();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRed)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownGreen)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownBlue)).BeginInit();
			this.SuspendLayout();
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(8, 10);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(80, 17);
			this.labelName.TabIndex = 2;
			this.labelName.Text = "Name:";
			this.labelName.Visible = false;
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(88, 8);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(240, 20);
			this.textBoxName.TabIndex = 3;
			this.textBoxName.Visible = false;
			// 
			// labelDisplayName
			// 
			this.labelDisplayName.Location = new System.Drawing.Point(8, 40);
			this.labelDisplayName.Name = "labelDisplayName";
			this.labelDisplayName.Size = new System.Drawing.Size(80, 17);
			this.labelDisplayName.TabIndex = 4;
			this.labelDisplayName.Text = "Display Name:";
			this.labelDisplayName.Visible = false;
			// 
			// textBoxDisplayName
			// 
			this.textBoxDisplayName.Location = new System.Drawing.Point(88, 40);
			this.textBoxDisplayName.Name = "textBoxDisplayName";
			this.textBoxDisplayName.Size = new System.Drawing.Size(240, 20);
			this.textBoxDisplayName.TabIndex = 5;
			this.textBoxDisplayName.Visible = false;
			// 
			// labelFileNameRequired
			// 
			this.labelFileNameRequired.Location = new System.Drawing.Point(0, 0);
			this.labelFileNameRequired.Name = "labelFileNameRequired";
			this.labelFileNameRequired.Size = new System.Drawing.Size(100, 23);
			this.labelFileNameRequired.TabIndex = 0;
			// 
			// labelFileName
			// 
			this.labelFileName.Location = new System.Drawing.Point(8, 75);
			this.labelFileName.Name = "labelFileName";
			this.labelFileName.Size = new System.Drawing.Size(80, 17);
			this.labelFileName.TabIndex = 6;
			this.labelFileName.Text = "File Name:";
			this.labelFileName.Visible = false;
			// 
			// textBoxFileName
			// 
			this.textBoxFileName.Location = new System.Drawing.Point(88, 73);
			this.textBoxFileName.Name = "textBoxFileName";
			this.textBoxFileName.Size = new System.Drawing.Size(240, 20);
			this.textBoxFileName.TabIndex = 7;
			this.textBoxFileName.Visible = false;
			// 
			// labelFabricRating
			// 
			this.labelFabricRating.Location = new System.Drawing.Point(0, 0);
			this.labelFabricRating.Name = "labelFabricRating";
			this.labelFabricRating.Size = new System.Drawing.Size(100, 23);
			this.labelFabricRating.TabIndex = 0;
			// 
			// listBoxFabricKeywords
			// 
			this.listBoxFabricKeywords.Location = new System.Drawing.Point(88, 168);
			this.listBoxFabricKeywords.Name = "listBoxFabricKeywords";
			this.listBoxFabricKeywords.Size = new System.Drawing.Size(240, 17);
			this.listBoxFabricKeywords.TabIndex = 15;
			this.listBoxFabricKeywords.Visible = false;
			// 
			// labelDescription
			// 
			this.labelDescription.Location = new System.Drawing.Point(8, 200);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(80, 17);
			this.labelDescription.TabIndex = 8;
			this.labelDescription.Text = "Description:";
			this.labelDescription.Visible = false;
			// 
			// textBoxDescription
			// 
			this.textBoxDescription.Location = new System.Drawing.Point(88, 200);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxDescription.Size = new System.Drawing.Size(240, 40);
			this.textBoxDescription.TabIndex = 9;
			this.textBoxDescription.Visible = false;
			// 
			// labelRequiredText
			// 
			this.labelRequiredText.Location = new System.Drawing.Point(0, 0);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new System.Drawing.Size(100, 23);
			this.labelRequiredText.TabIndex = 0;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(176, 576);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(256, 576);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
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
			// listBoxFabricCategoryItems
			// 
			this.listBoxFabricCategoryItems.Location = new System.Drawing.Point(88, 104);
			this.listBoxFabricCategoryItems.Name = "listBoxFabricCategoryItems";
			this.listBoxFabricCategoryItems.Size = new System.Drawing.Size(240, 17);
			this.listBoxFabricCategoryItems.TabIndex = 13;
			this.listBoxFabricCategoryItems.Visible = false;
			// 
			// checkBoxIsIncluded
			// 
			this.checkBoxIsIncluded.Location = new System.Drawing.Point(8, 336);
			this.checkBoxIsIncluded.Name = "checkBoxIsIncluded";
			this.checkBoxIsIncluded.Size = new System.Drawing.Size(104, 24);
			this.checkBoxIsIncluded.TabIndex = 16;
			this.checkBoxIsIncluded.Text = "Included?";
			this.checkBoxIsIncluded.Visible = false;
			// 
			// comboBoxColorFamily
			// 
			this.comboBoxColorFamily.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxColorFamily.ItemHeight = 13;
			this.comboBoxColorFamily.Location = new System.Drawing.Point(88, 280);
			this.comboBoxColorFamily.Name = "comboBoxColorFamily";
			this.comboBoxColorFamily.Size = new System.Drawing.Size(240, 21);
			this.comboBoxColorFamily.TabIndex = 18;
			this.comboBoxColorFamily.Visible = false;
			// 
			// labelColorFamily
			// 
			this.labelColorFamily.Location = new System.Drawing.Point(8, 280);
			this.labelColorFamily.Name = "labelColorFamily";
			this.labelColorFamily.Size = new System.Drawing.Size(80, 17);
			this.labelColorFamily.TabIndex = 17;
			this.labelColorFamily.Text = "Color Family:";
			this.labelColorFamily.Visible = false;
			// 
			// labelSwatch
			// 
			this.labelSwatch.Location = new System.Drawing.Point(8, 248);
			this.labelSwatch.Name = "labelSwatch";
			this.labelSwatch.Size = new System.Drawing.Size(80, 17);
			this.labelSwatch.TabIndex = 19;
			this.labelSwatch.Text = "Swatch:";
			this.labelSwatch.Visible = false;
			// 
			// panelSwatch
			// 
			this.panelSwatch.Location = new System.Drawing.Point(88, 248);
			this.panelSwatch.Name = "panelSwatch";
			this.panelSwatch.Size = new System.Drawing.Size(240, 24);
			this.panelSwatch.TabIndex = 20;
			// 
			// labelRed
			// 
			this.labelRed.Location = new System.Drawing.Point(8, 312);
			this.labelRed.Name = "labelRed";
			this.labelRed.Size = new System.Drawing.Size(40, 17);
			this.labelRed.TabIndex = 21;
			this.labelRed.Text = "Red:";
			this.labelRed.Visible = false;
			// 
			// labelGreen
			// 
			this.labelGreen.Location = new System.Drawing.Point(120, 312);
			this.labelGreen.Name = "labelGreen";
			this.labelGreen.Size = new System.Drawing.Size(40, 17);
			this.labelGreen.TabIndex = 23;
			this.labelGreen.Text = "Green:";
			this.labelGreen.Visible = false;
			// 
			// labelBlue
			// 
			this.labelBlue.Location = new System.Drawing.Point(240, 312);
			this.labelBlue.Name = "labelBlue";
			this.labelBlue.Size = new System.Drawing.Size(40, 17);
			this.labelBlue.TabIndex = 25;
			this.labelBlue.Text = "Blue:";
			this.labelBlue.Visible = false;
			// 
			// checkBoxIsVariegated
			// 
			this.checkBoxIsVariegated.Location = new System.Drawing.Point(8, 368);
			this.checkBoxIsVariegated.Name = "checkBoxIsVariegated";
			this.checkBoxIsVariegated.Size = new System.Drawing.Size(104, 24);
			this.checkBoxIsVariegated.TabIndex = 27;
			this.checkBoxIsVariegated.Text = "Variegated?";
			this.checkBoxIsVariegated.Visible = false;
			// 
			// numericUpDownRed
			// 
			this.numericUpDownRed.Location = new System.Drawing.Point(56, 312);
			this.numericUpDownRed.Maximum = new decimal(new int[] {
																	  255,
																	  0,
																	  0,
																	  0});
			this.numericUpDownRed.Name = "numericUpDownRed";
			this.numericUpDownRed.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownRed.TabIndex = 28;
			this.numericUpDownRed.Visible = false;
			// 
			// numericUpDownGreen
			// 
			this.numericUpDownGreen.Location = new System.Drawing.Point(168, 312);
			this.numericUpDownGreen.Maximum = new decimal(new int[] {
																		255,
																		0,
																		0,
																		0});
			this.numericUpDownGreen.Name = "numericUpDownGreen";
			this.numericUpDownGreen.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownGreen.TabIndex = 29;
			this.numericUpDownGreen.Visible = false;
			// 
			// numericUpDownBlue
			// 
			this.numericUpDownBlue.Location = new System.Drawing.Point(280, 312);
			this.numericUpDownBlue.Maximum = new decimal(new int[] {
																	   255,
																	   0,
																	   0,
																	   0});
			this.numericUpDownBlue.Name = "numericUpDownBlue";
			this.numericUpDownBlue.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownBlue.TabIndex = 30;
			this.numericUpDownBlue.Visible = false;
			// 
			// buttonPickColor
			// 
			this.buttonPickColor.Location = new System.Drawing.Point(256, 344);
			this.buttonPickColor.Name = "buttonPickColor";
			this.buttonPickColor.Size = new System.Drawing.Size(75, 23);
			this.buttonPickColor.TabIndex = 31;
			this.buttonPickColor.Text = "&Pick Color...";
			this.buttonPickColor.Click += new System.EventHandler(this.buttonPickColor_Click);
			// 
			// textBoxInventoryLocation
			// 
			this.textBoxInventoryLocation.Location = new System.Drawing.Point(88, 432);
			this.textBoxInventoryLocation.Name = "textBoxInventoryLocation";
			this.textBoxInventoryLocation.Size = new System.Drawing.Size(240, 20);
			this.textBoxInventoryLocation.TabIndex = 33;
			this.textBoxInventoryLocation.Visible = false;
			this.textBoxInventoryLocation.TextChanged += new System.EventHandler(this.textBoxInventoryLocation_TextChanged);
			// 
			// labelInventoryLocation
			// 
			this.labelInventoryLocation.Location = new System.Drawing.Point(8, 432);
			this.labelInventoryLocation.Name = "labelInventoryLocation";
			this.labelInventoryLocation.Size = new System.Drawing.Size(80, 17);
			this.labelInventoryLocation.TabIndex = 32;
			this.labelInventoryLocation.Text = "Location:";
			this.labelInventoryLocation.Visible = false;
			// 
			// textBoxAmount
			// 
			this.textBoxAmount.Location = new System.Drawing.Point(88, 400);
			this.textBoxAmount.Name = "textBoxAmount";
			this.textBoxAmount.Size = new System.Drawing.Size(240, 20);
			this.textBoxAmount.TabIndex = 35;
			this.textBoxAmount.Visible = false;
			this.textBoxAmount.TextChanged += new System.EventHandler(this.textBoxAmount_TextChanged);
			// 
			// labelAmount
			// 
			this.labelAmount.Location = new System.Drawing.Point(8, 400);
			this.labelAmount.Name = "labelAmount";
			this.labelAmount.Size = new System.Drawing.Size(80, 17);
			this.labelAmount.TabIndex = 34;
			this.labelAmount.Text = "Amount:";
			this.labelAmount.Visible = false;
			// 
			// checkBoxIsInInventory
			// 
			this.checkBoxIsInInventory.Location = new System.Drawing.Point(120, 336);
			this.checkBoxIsInInventory.Name = "checkBoxIsInInventory";
			this.checkBoxIsInInventory.Size = new System.Drawing.Size(104, 24);
			this.checkBoxIsInInventory.TabIndex = 36;
			this.checkBoxIsInInventory.Text = "In Inventory?";
			this.checkBoxIsInInventory.Visible = false;
			// 
			// textBoxNotes
			// 
			this.textBoxNotes.Location = new System.Drawing.Point(88, 464);
			this.textBoxNotes.Multiline = true;
			this.textBoxNotes.Name = "textBoxNotes";
			this.textBoxNotes.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxNotes.Size = new System.Drawing.Size(240, 40);
			this.textBoxNotes.TabIndex = 38;
			this.textBoxNotes.Visible = false;
			this.textBoxNotes.TextChanged += new System.EventHandler(this.textBoxNotes_TextChanged);
			// 
			// labelNotes
			// 
			this.labelNotes.Location = new System.Drawing.Point(8, 464);
			this.labelNotes.Name = "labelNotes";
			this.labelNotes.Size = new System.Drawing.Size(80, 17);
			this.labelNotes.TabIndex = 37;
			this.labelNotes.Text = "Notes:";
			this.labelNotes.Visible = false;
			// 
			// comboBoxParent
			// 
			this.comboBoxParent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxParent.ItemHeight = 13;
			this.comboBoxParent.Location = new System.Drawing.Point(88, 512);
			this.comboBoxParent.Name = "comboBoxParent";
			this.comboBoxParent.Size = new System.Drawing.Size(240, 21);
			this.comboBoxParent.TabIndex = 40;
			this.comboBoxParent.Visible = false;
			// 
			// labelParent
			// 
			this.labelParent.Location = new System.Drawing.Point(8, 512);
			this.labelParent.Name = "labelParent";
			this.labelParent.Size = new System.Drawing.Size(80, 17);
			this.labelParent.TabIndex = 39;
			this.labelParent.Text = "Parent:";
			this.labelParent.Visible = false;
			// 
			// textBoxLastUpdated
			// 
			this.textBoxLastUpdated.Location = new System.Drawing.Point(88, 544);
			this.textBoxLastUpdated.Name = "textBoxLastUpdated";
			this.textBoxLastUpdated.Size = new System.Drawing.Size(240, 20);
			this.textBoxLastUpdated.TabIndex = 42;
			this.textBoxLastUpdated.Visible = false;
			// 
			// labelLastUpdated
			// 
			this.labelLastUpdated.Location = new System.Drawing.Point(8, 544);
			this.labelLastUpdated.Name = "labelLastUpdated";
			this.labelLastUpdated.Size = new System.Drawing.Size(80, 17);
			this.labelLastUpdated.TabIndex = 41;
			this.labelLastUpdated.Text = "Last Updated:";
			this.labelLastUpdated.Visible = false;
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
			// comboBoxFabricRating
			// 
			this.comboBoxFabricRating.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxFabricRating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFabricRating.ImageList = null;
			this.comboBoxFabricRating.ItemHeight = 13;
			this.comboBoxFabricRating.Location = new System.Drawing.Point(88, 136);
			this.comboBoxFabricRating.Name = "comboBoxFabricRating";
			this.comboBoxFabricRating.Size = new System.Drawing.Size(240, 19);
			this.comboBoxFabricRating.TabIndex = 14;
			this.comboBoxFabricRating.Visible = false;
			// 
			// IAddEditItemView
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(336, 605);
			this.Controls.Add(this.buttonPicture);
			this.Controls.Add(this.textBoxLastUpdated);
			this.Controls.Add(this.textBoxNotes);
			this.Controls.Add(this.textBoxAmount);
			this.Controls.Add(this.textBoxInventoryLocation);
			this.Controls.Add(this.textBoxDescription);
			this.Controls.Add(this.textBoxFileName);
			this.Controls.Add(this.textBoxDisplayName);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelLastUpdated);
			this.Controls.Add(this.comboBoxParent);
			this.Controls.Add(this.labelParent);
			this.Controls.Add(this.labelNotes);
			this.Controls.Add(this.checkBoxIsInInventory);
			this.Controls.Add(this.labelAmount);
			this.Controls.Add(this.labelInventoryLocation);
			this.Controls.Add(this.buttonPickColor);
			this.Controls.Add(this.numericUpDownBlue);
			this.Controls.Add(this.numericUpDownGreen);
			this.Controls.Add(this.numericUpDownRed);
			this.Controls.Add(this.checkBoxIsVariegated);
			this.Controls.Add(this.labelBlue);
			this.Controls.Add(this.labelGreen);
			this.Controls.Add(this.labelRed);
			this.Controls.Add(this.panelSwatch);
			this.Controls.Add(this.labelSwatch);
			this.Controls.Add(this.checkBoxIsIncluded);
			this.Controls.Add(this.listBoxFabricKeywords);
			this.Controls.Add(this.comboBoxFabricRating);
			this.Controls.Add(this.listBoxFabricCategoryItems);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.labelFileName);
			this.Controls.Add(this.labelDisplayName);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "IAddEditItemView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add/Edit Information";
			this.Activated += new System.EventHandler(this.AddEditItemView_Activated);
			this.Load += new System.EventHandler(this.AddEditItemView_Load);
			this.Resize += new System.EventHandler(this.AddEditItemView_Resize);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownGreen)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownBlue)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Each of these combo box loaders is an empty virtual hook in this class.
		/// </summary>
		public virtual void LoadFabricComboBox()
		{
		}

		public virtual void LoadFabricLineComboBox()
		{ }

		public virtual void LoadFabricManufacturerComboBox()
		{ }

		public virtual void LoadFabricPreCutComboBox()
		{ }

		public virtual void LoadFabricRatingComboBox()
		{
		}

		public virtual void LoadMeasurementComboBox()
		{ }

		/// <summary>
		/// Returns false by default, so a form that does not override Save reports that nothing was
		/// saved.
		/// </summary>
		public virtual bool Save()
		{
			bool success = false;
			return success;
		}

		/// <summary>
		/// Returns true by default. SetText returns this result in Edit mode.
		/// </summary>
		public virtual bool SetData()
		{
			bool success = true;
			return success;
		}

		/// <summary>
		/// The check OK makes before closing the form. By default it is validateForm, which the
		/// simple item forms override.
		/// </summary>
		public virtual bool ValidateForm()
		{
			return validateForm();
		}

		/// <summary>
		/// Checks whether required fields contain valid data.
		/// </summary>
		/// <returns></returns>
		public virtual bool ValidateRequiredFields()
		{
			return true;
		}

		public virtual void comboBoxFabricLine_SelectedIndexChanged(object sender, EventArgs e)
		{ }

		public virtual void comboBoxFabricManufacturer_SelectedIndexChanged(object sender, EventArgs e)
		{ }

		/// <summary>
		/// Any change of fabric marks the form dirty through control_Changed.
		/// </summary>
		public virtual void comboBoxFabric_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.control_Changed(sender, e);
		}

		public virtual void groupBoxDetails_Resize(object sender, System.EventArgs e)
		{
		}

		public virtual void groupBoxFabric_Resize(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Used by the Load handler to record exceptions.
		/// </summary>
		public ErrorLogger errorLogger = new ErrorLogger();

		/// <summary>
		/// May be null. Every use in this class checks for null first.
		/// </summary>
		public IAddEditItemController addEditItemController;

		public DataRow currentDataRow;

		public easyModule currentModule;

		/// <summary>
		/// Chooses the "Add" or "Edit" title in Load and SetText. SetMode sets it from a text.
		/// </summary>
		public IAddEditItemView.Mode currentMode;

		public int currentID = 0;

		public int currentModuleID = 0;

		public int currentFabricID;

		public int margin = 8;

		public int labelOffset = 4;

		/// <summary>
		/// When set, SetLocation centres the form over this parent; otherwise the form goes to a
		/// fixed point.
		/// </summary>
		public System.Windows.Forms.Form mdiParent;

		public System.Windows.Forms.Label labelName;

		public System.Windows.Forms.TextBox textBoxName;

		public System.Windows.Forms.Label labelDisplayName;

		public System.Windows.Forms.TextBox textBoxDisplayName;

		public System.Windows.Forms.Label labelFileNameRequired;

		public System.Windows.Forms.Label labelFileName;

		public System.Windows.Forms.TextBox textBoxFileName;

		public System.Windows.Forms.ListBox listBoxFabricCategoryItems;

		public System.Windows.Forms.Label labelFabricRating;

		public ComboBoxExView comboBoxFabricRating;

		public System.Windows.Forms.ListBox listBoxFabricKeywords;

		public System.Windows.Forms.Label labelDescription;

		public System.Windows.Forms.TextBox textBoxDescription;

		public System.Windows.Forms.Label labelRequiredText;

		public System.Windows.Forms.PictureBox pictureBoxFabric;

		public System.Windows.Forms.Button buttonOK;

		public System.Windows.Forms.Button buttonCancel;

		public System.Windows.Forms.GroupBox groupBoxFabric;

		public System.Windows.Forms.GroupBox groupBoxDetails;

		public System.Windows.Forms.Label labelImageFileName;

		public System.Windows.Forms.Label labelEmbeddedImage;

		public System.Windows.Forms.TextBox firstTextBox;

		public System.Windows.Forms.ComboBox comboBoxColorFamily;

		public System.Windows.Forms.Label labelColorFamily;

		public System.Windows.Forms.Label labelSwatch;

		public System.Windows.Forms.Panel panelSwatch;

		public System.Windows.Forms.Label labelRed;

		public System.Windows.Forms.Label labelGreen;

		public System.Windows.Forms.Label labelBlue;

		public System.Windows.Forms.CheckBox checkBoxIsVariegated;

		public System.Windows.Forms.ColorDialog colorDialog1;

		public System.Windows.Forms.NumericUpDown numericUpDownRed;

		public System.Windows.Forms.NumericUpDown numericUpDownGreen;

		public System.Windows.Forms.NumericUpDown numericUpDownBlue;

		public System.Windows.Forms.Button buttonPickColor;

		public System.Windows.Forms.CheckBox checkBoxIsIncluded;

		public System.Windows.Forms.TextBox textBoxInventoryLocation;

		public System.Windows.Forms.Label labelInventoryLocation;

		public System.Windows.Forms.TextBox textBoxAmount;

		public System.Windows.Forms.Label labelAmount;

		public System.Windows.Forms.CheckBox checkBoxIsInInventory;

		public System.Windows.Forms.TextBox textBoxNotes;

		public System.Windows.Forms.Label labelNotes;

		public System.Windows.Forms.ComboBox comboBoxParent;

		public System.Windows.Forms.Label labelParent;

		public System.Windows.Forms.TextBox textBoxLastUpdated;

		public System.Windows.Forms.Label labelLastUpdated;

		public System.Windows.Forms.Button buttonPicture;

		public System.Windows.Forms.Label labelFabricRequired;

		public System.Windows.Forms.Label labelFabric;

		public System.Windows.Forms.ComboBox comboBoxFabric;

		public System.Windows.Forms.NumericUpDown numericUpDownAmount;

		public System.Windows.Forms.CheckedListBox checkedListBoxFabricCategoryItems;

		public System.Windows.Forms.CheckedListBox checkedListBoxFabricKeywords;

		public int currentParentID = 0;

		/// <summary>
		/// Set by control_Changed and passed to the controller by EnableMenuItems.
		/// LoadRatingsComboBox saves and restores the underlying field.
		/// </summary>
		public bool IsDirty
		{
			get
			{
				return isDirty;
			}
			set
			{
				isDirty = value;
			}
		}

		public string CurrentParentDisplayName
		{
			get
			{
				return currentParentDisplayName;
			}
			set
			{
				currentParentDisplayName = value;
			}
		}

		/// <summary>
		/// Activation tries to focus again. setFocus turns later calls into no-ops once a focus
		/// attempt has succeeded.
		/// </summary>
		public virtual void AddEditItemView_Activated(object sender, System.EventArgs e)
		{
			this.SetFirstFocus();
		}

		/// <summary>
		/// When validation fails the form stays open with its input unchanged.
		/// </summary>
		public virtual void buttonOK_Click(object sender, System.EventArgs e)
		{
			bool validForm = this.ValidateForm();
			if( validForm == true )
			{
				// DialogResult is set before Close so a caller using ShowDialog receives OK.
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		public virtual void buttonCancel_Click(object sender, System.EventArgs e)
		{			
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// A new dialog is made on each click and seeded with the current red, green and blue
		/// values.
		/// </summary>
		public virtual void buttonPickColor_Click(object sender, System.EventArgs e)
		{
			this.colorDialog1 = new ColorDialog();

			colorDialog1.AnyColor = true;
			colorDialog1.FullOpen = true;
			// Nothing happens unless all three colour boxes exist.
			if((numericUpDownRed!=null) && (numericUpDownGreen!=null) && (numericUpDownBlue!=null))
			{
				colorDialog1.Color = Color.FromArgb(Convert.ToInt32(numericUpDownRed.Value), Convert.ToInt32(numericUpDownGreen.Value), Convert.ToInt32(numericUpDownBlue.Value));
				colorDialog1.ShowDialog();

				// The values are read back from the dialog's Color whatever button closed it.
				numericUpDownRed.Value = Convert.ToInt32(colorDialog1.Color.R);
				numericUpDownGreen.Value = Convert.ToInt32(colorDialog1.Color.G);
				numericUpDownBlue.Value = Convert.ToInt32(colorDialog1.Color.B);

				panelSwatch.BackColor = Color.FromArgb(Convert.ToInt32(numericUpDownRed.Value), Convert.ToInt32(numericUpDownGreen.Value), Convert.ToInt32(numericUpDownBlue.Value));
				// The swatch's Tag keeps the colour as a comma-separated text such as "255,128,0".
				panelSwatch.Tag = "" + numericUpDownRed.Value.ToString() + "," + numericUpDownGreen.Value.ToString() + "," + numericUpDownBlue.Value.ToString();
			}
		}

		public virtual void buttonPicture_Click(object sender, System.EventArgs e)
		{
		}

		public virtual void textBoxAmount_TextChanged(object sender, System.EventArgs e)
		{
		}

		public virtual void textBoxInventoryLocation_TextChanged(object sender, System.EventArgs e)
		{
		}

		public virtual void textBoxNotes_TextChanged(object sender, System.EventArgs e)
		{
		}

		public virtual void numericUpDownAmount_ValueChanged(object sender, System.EventArgs e)
		{
			this.control_Changed(sender, e);
		}

		/// <summary>
		/// Changes the Dirty flag to True, and enables the Save button.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public virtual void control_Changed(object sender, System.EventArgs e)
		{
			this.IsDirty = true;
			if(addEditItemController != null)
			{
				addEditItemController.EnableMenuItems();
			}
		}

		/// <summary>
		/// Calls the control_Changed method to set up the Dirty flag and enable the Save button.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public virtual void comboBoxFabricRating_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.control_Changed(sender, e);
		}

		/// <summary>
		/// setFocus records whether Focus succeeded, so only the first successful call moves the
		/// focus. If both a first text box and a first NumericUpDown are set, the NumericUpDown is
		/// tried last. Select(0,0) puts the caret at the start with nothing selected.
		/// </summary>
		public virtual void SetFirstFocus()
		{
			if( setFocus == false )
			{
				if(firstTextBox != null)
				{
					setFocus = firstTextBox.Focus();
					firstTextBox.Select(0,0);
				}
				if(firstNumericUpDown != null)
				{
					setFocus = firstNumericUpDown.Focus();
					firstNumericUpDown.Select(0,0);
				}
			}
		}

		public virtual bool SetFields()
		{
			bool success = true;
			return success;
		}

		/// <summary>
		/// Without a parent the form goes to (50,50). Otherwise the client offset is centred and
		/// mapped to screen coordinates. For an 800x600 parent and a 336x605 form, (800-336)/2 =
		/// 232 and (600-605)/2 = -2, because integer division truncates toward zero, so the form
		/// can sit slightly above the parent's client area.
		/// </summary>
		public void SetLocation()
		{
			if( this.mdiParent == null )
			{
				this.Location = new Point(50,50);			
			}
			else
			{
				int width = (mdiParent.ClientSize.Width - this.ClientSize.Width)/2;
				int height = (mdiParent.ClientSize.Height - this.ClientSize.Height)/2;

				this.Location = mdiParent.PointToScreen(new Point(width,height));
			}
		}

		public virtual void LoadRatingsComboBox( ComboBoxExView comboBox, int ratingID )
		{
			// Selecting an item below can raise SelectedIndexChanged and mark the form dirty. The
			// saved flag is restored at the end so filling the list does not count as an edit.
			bool tempFlag = this.isDirty;

			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			Ratings ratings = new Ratings();
			
			// The ratings table is loaded once and kept in ratingsDataTable for later calls.
			if( this.ratingsDataTable == null )
			{
				this.ratingsDataTable = ratings.Load();
			}
			// Without a controller there are no images and no items are added; only the table is
			// loaded.
			if(this.addEditItemController != null)
			{
				System.Windows.Forms.ImageList ratingsImageList = this.addEditItemController.LoadRatingsImageList( this.ratingsDataTable );
				
				if( ratingsImageList != null )
				{
					comboBox.ImageList = null;
					comboBox.ImageList = ratingsImageList;
					comboBox.ItemHeight = ratingsImageList.ImageSize.Height;
					comboBox.Width = ratingsImageList.ImageSize.Width + 18;
					if( ratingsImageList.Images.Count > 0 )
					{
						// With no images, MaxDropDownItems keeps its previous value.
						comboBox.MaxDropDownItems = ratingsImageList.Images.Count;
					}
				}
				
				comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
							
				string tableName		= ratings.TABLE_NAME;
				string sortExpression	= ratings.FIELD_RATINGVALUE + " DESC";
				// Rows flagged as deleted are left out, and converting the flag to Boolean lets
				// the filter compare the column as true or false.
				string filterExpression = "Convert(" + ratings.FIELD_RATINGISDELETED + ", 'System.Boolean') = false";
				DataView dataView = new DataView( this.ratingsDataTable, filterExpression, sortExpression, DataViewRowState.CurrentRows );

				if( dataView != null )
				{
					for( int i = 0; i < dataView.Count; i++ )
					{	
						DataRow dataRow			= dataView[i].Row;
						string dataRowString	= dataRow[ ratings.FIELD_RATINGNAME ].ToString().Trim();
						// The item at sorted position i uses image i, so the controller's image
						// list must be in the same order as this view, sorted by rating value
						// descending.
						comboBox.Items.Add( new ComboBoxExItemView( dataRowString, i ) );
						int compRatingID		= Convert.ToInt32( dataRow[ ratings.FIELD_RATINGID ].ToString() );

						if( compRatingID == ratingID )
						{
							// The item just added is selected. If several rows share ratingID, the
							// last one wins, and if none match the selection is left unchanged.
							comboBox.SelectedIndex = comboBox.Items.Count - 1;
						}
					}
				}
				dataView = null;
			}
			this.isDirty = tempFlag;
			ratings = null;
			commonFormFunctions = null;
		}			

		/// <summary>
		/// Passes the current dirty flag so the controller can enable or disable its menu items.
		/// </summary>
		public virtual void EnableMenuItems()
		{
			if(addEditItemController!=null)
			{
				addEditItemController.EnableMenuItems( this.isDirty );
			}
		}

		/// <summary>
		/// Shows an OK-only message box owned by this form and returns the button pressed.
		/// </summary>
		public DialogResult DisplayMessage( string message, string caption )
		{
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			DialogResult result = commonFormFunctions.MsgBox( this, message, caption, MessageBoxButtons.OK );
			commonFormFunctions = null;
			return result;
		}

		public enum Mode
		{
			Add,
			Edit
		}

		public DataTable ratingsDataTable;

		public bool setFocus = false;

		public System.Windows.Forms.NumericUpDown firstNumericUpDown;

		private string currentParentDisplayName;

		/// <summary>
		/// isDirty is a flag to track whether there is unsaved record changes in effect.
		/// </summary>
		private bool isDirty = false;



		public System.Windows.Forms.Label labelFabricManufacturer;
		public System.Windows.Forms.ComboBox comboBoxFabricManufacturer;
		public System.Windows.Forms.Label labelFabricLine;
		public System.Windows.Forms.ComboBox comboBoxFabricLine;
		public System.Windows.Forms.Label labelMeasurement;
		public System.Windows.Forms.ComboBox comboBoxMeasurement;
		public System.Windows.Forms.Label labelPreCut;
		public System.Windows.Forms.ComboBox comboBoxPreCut;

		public int currentMeasurementID;

		public virtual void comboBoxMeasurement_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.control_Changed(sender, e);
		}

		public virtual void comboBoxPreCut_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.control_Changed(sender, e);
		}

        /// <summary>
        /// The default check always passes; ValidateForm calls this unless it is overridden.
        /// </summary>
        public virtual bool validateForm()
        {
            return true;
        }

        /// <summary>
        /// The check of a required box: an empty one takes the focus and the message is shown.
        /// </summary>
        protected bool validateRequiredText(TextBox textBox, string message)
        {
            // Only an exactly empty text fails, so a text of spaces passes. On failure the box
            // takes the focus and the message is shown with an empty caption.
            if (textBox.Text != "")
            {
                return true;
            }
            textBox.Focus();
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            commonFormFunctions.MsgBox(this, message, "", MessageBoxButtons.OK);
            return false;
        }

        public PictureForm pictureForm;

        public DataTable categoryItemsDataTable = null;

        public DataTable keywordsDataTable = null;

        public int currentCategoryItemID = 0;

        public int currentKeywordID = 0;

        public System.Windows.Forms.Label labelNameRequired;

        public int parentID = 0;

        /// <summary>
        /// "add" in any letter case gives Add, and any other text, including an empty one, gives
        /// Edit. A null name throws on ToLower.
        /// </summary>
        public IAddEditItemView.Mode GetMode(string modeName)
        {
            Mode mode = Mode.Add;
            if (modeName.ToLower() == "add")
            {
                mode = Mode.Add;
            }
            else
            {
                mode = Mode.Edit;
            }
            return mode;
        }

    /// <summary>
    /// In Add mode the Last Updated box, if present, is stamped with the current date and time and
    /// the result is true. In Edit mode the result comes from SetData. A name of "Fabric" gives the
    /// title "Add Fabric" or "Edit Fabric".
    /// </summary>
    public bool SetText(string name)
    {
        bool success = false;
        if (currentMode == IAddEditItemView.Mode.Add)
        {
            this.Text = "Add";
            if (textBoxLastUpdated != null)
            {
                textBoxLastUpdated.Text = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();
            }
            success = true;
        }
        else
        {
            this.Text = "Edit";
            success = SetData();
        }
        this.Text += " " + name;
        return success;
        }





		public System.Windows.Forms.Label labelURL;
		public System.Windows.Forms.TextBox textBoxURL;

        public virtual void listBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        public int currentRatingID = 0;

        public string currentRatingName = "";

        public string currentRatingValue = "";

        public string currentLastUpdated = "";

        public string currentImageFileName = "";

        public string currentEmbeddedImage = "";

        public PictureBox pictureBox;







        public DataTable fabricsDataTable = null;

        public string currentFabricName = "";

        public ListBox listBoxFabrics;







        public  string itemName = "";

        /// <summary>
        /// Uses the same mapping as GetMode but stores the result in currentMode.
        /// </summary>
        public void SetMode(string modeText)
        {
            if (modeText.ToLower() == "add")
            {
                currentMode = Mode.Add;
            }
            else
            {
                currentMode = Mode.Edit;
            }
        }

        /// <summary>
        /// In Add mode the given id is ignored and currentID is reset to 0.
        /// </summary>
        public void SetMode(string modeText, int currentid)
        {
            if (modeText.ToLower() == "add")
            {
                currentMode = Mode.Add;
                currentID   = 0;
            }
            else
            {
                currentMode = Mode.Edit;
                currentID   = currentid;
            }
        }

        /// <summary>
        /// Without a controller a name is never reported as a duplicate.
        /// </summary>
        public bool IsDuplicateName(string newName)
        {
            bool isDuplicate = false;
            if (addEditItemController != null)
            {
                isDuplicate = addEditItemController.IsDuplicateName(newName);
            }
            return isDuplicate;
        }


	}
}
