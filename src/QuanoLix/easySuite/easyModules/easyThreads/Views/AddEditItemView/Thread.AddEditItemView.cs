/*
 * Drives a dialog that adds or edits one thread record: it builds the controls, lays them out from
 * the client size, copies a DataRow into them and checks the entries before they are accepted. The
 * constructor stores the row and mode and creates a ThreadAddEditItemController from the same
 * arguments. SetFields and ValidateForm rely on that controller for the colour-family list,
 * inventory lookups and the number check, and skip those steps when it is null. The three colour
 * spinners call UpdateSwatch whenever their values change or a key is released. Resize recomputes
 * every position, so the coordinates set in InitializeComponent are replaced each time it runs.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;


using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.PictureView;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.AddEditItemView
{
	/// <summary>
	/// The class calls base() and overrides its members, so the fields it uses without declaring
	/// them are inherited. These include currentDataRow, addEditItemController, margin and
	/// labelOffset.
	/// </summary>
	public class ThreadAddEditItemView : IAddEditItemView
	{
		#region Variables
		private const String MODULENAME = "ThreadAddEditItemView.cs";

		#endregion


		/// <summary>
		/// The mode is applied before the controller is built. The controller gets the same row,
		/// mode and parent so that it works on the same record as the view.
		/// </summary>
		public ThreadAddEditItemView(System.Data.DataRow datarow, string mode, Form mdiparent, easyModule currentmodule) : base()
		{
			InitializeComponent();
			currentDataRow = datarow;
			SetMode(mode);
			mdiParent = mdiparent;
			itemName = "Thread";
			currentModule = currentmodule;

			addEditItemController = new ThreadAddEditItemController(datarow, mode, mdiparent, currentModule);
		}

		/// <summary>
		/// Sets fixed sizes and positions, wires the events, and loads the window icon from the
		/// form's resources. Each spinner's Maximum uses the decimal(int[]) bits constructor: low
		/// word 255, middle and high words 0, flags 0, which gives 255 with scale 0. Minimum stays
		/// at its default of 0. The three spinners share the KeyUp and ValueChanged handlers, but
		/// each has its own Enter handler. AcceptButton makes Enter press OK, and CancelButton lets
		/// Escape close the form with DialogResult.Cancel.
		/// </summary>
		public override void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ThreadAddEditItemView));

			this.labelSwatch = new System.Windows.Forms.Label();
			this.panelSwatch = new System.Windows.Forms.Panel();
			this.labelDisplayNameRequired = new System.Windows.Forms.Label();
			this.labelDisplayName = new System.Windows.Forms.Label();
			this.textBoxDisplayName = new System.Windows.Forms.TextBox();
			this.labelNameRequired = new System.Windows.Forms.Label();
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.labelColorFamilyRequired = new System.Windows.Forms.Label();
			this.labelColorFamily = new System.Windows.Forms.Label();
			this.comboBoxColorFamily = new System.Windows.Forms.ComboBox();
			this.labelRed = new System.Windows.Forms.Label();
			this.numericUpDownRed = new System.Windows.Forms.NumericUpDown();
			this.labelGreen = new System.Windows.Forms.Label();
			this.numericUpDownGreen = new System.Windows.Forms.NumericUpDown();
			this.labelBlue = new System.Windows.Forms.Label();
			this.numericUpDownBlue = new System.Windows.Forms.NumericUpDown();
			this.checkBoxIsVariegated = new System.Windows.Forms.CheckBox();
			this.buttonPickColor = new System.Windows.Forms.Button();
			this.checkBoxIsInInventory = new System.Windows.Forms.CheckBox();
			this.labelAmount = new System.Windows.Forms.Label();
			this.textBoxAmount = new System.Windows.Forms.TextBox();
			this.labelInventoryLocation = new System.Windows.Forms.Label();
			this.textBoxInventoryLocation = new System.Windows.Forms.TextBox();
			this.labelNotes = new System.Windows.Forms.Label();
			this.textBoxNotes = new System.Windows.Forms.TextBox();
			this.labelRequiredText = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelSwatch
			// 
			this.labelSwatch.Location = new System.Drawing.Point(8, 10);
			this.labelSwatch.Name = "labelSwatch";
			this.labelSwatch.Size = new System.Drawing.Size(80, 17);
			this.labelSwatch.TabIndex = 0;
			this.labelSwatch.Text = "Swatch:";
			this.labelSwatch.Visible = true;
			// 
			// panelSwatch
			// 
			this.panelSwatch.Location = new System.Drawing.Point(88, 8);
			this.panelSwatch.Name = "panelSwatch";
			this.panelSwatch.Size = new System.Drawing.Size(240, 24);
			this.panelSwatch.TabIndex = 1;
			this.panelSwatch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelSwatch.Visible = true;
			// 
			// labelDisplayNameRequired
			// 
			this.labelDisplayNameRequired.Location = new System.Drawing.Point(2, 42);
			this.labelDisplayNameRequired.Name = "labelDisplayNameRequired";
			this.labelDisplayNameRequired.Size = new System.Drawing.Size(6, 17);
			this.labelDisplayNameRequired.TabIndex = 0;
			this.labelDisplayNameRequired.Text = "*";
			this.labelDisplayNameRequired.ForeColor = System.Drawing.Color.Red;
			this.labelDisplayNameRequired.Visible = true;
			// 
			// labelDisplayName
			// 
			this.labelDisplayName.Location = new System.Drawing.Point(8, 42);
			this.labelDisplayName.Name = "labelDisplayName";
			this.labelDisplayName.Size = new System.Drawing.Size(80, 17);
			this.labelDisplayName.TabIndex = 2;
			this.labelDisplayName.Text = "Color:";
			this.labelDisplayName.Visible = true;
			// 
			// textBoxDisplayName
			// 
			this.textBoxDisplayName.Location = new System.Drawing.Point(88, 42);
			this.textBoxDisplayName.Name = "textBoxDisplayName";
			this.textBoxDisplayName.Size = new System.Drawing.Size(240, 20);
			this.textBoxDisplayName.TabIndex = 3;
			this.textBoxDisplayName.Text = "";
			this.textBoxDisplayName.Visible = true;
			// 
			// labelNameRequired
			// 
			this.labelNameRequired.Location = new System.Drawing.Point(2, 70);
			this.labelNameRequired.Name = "labelNameRequired";
			this.labelNameRequired.Size = new System.Drawing.Size(6, 17);
			this.labelNameRequired.TabIndex = 0;
			this.labelNameRequired.Text = "*";
			this.labelNameRequired.ForeColor = System.Drawing.Color.Red;
			this.labelNameRequired.Visible = true;
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(8, 70);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(80, 17);
			this.labelName.TabIndex = 4;
			this.labelName.Text = "Name:";
			this.labelName.Visible = true;
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(88, 70);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(240, 20);
			this.textBoxName.TabIndex = 5;
			this.textBoxName.Text = "";
			this.textBoxName.Visible = true;
			// 
			// labelColorFamilyRequired
			// 
			this.labelColorFamilyRequired.Location = new System.Drawing.Point(2, 98);
			this.labelColorFamilyRequired.Name = "labelColorFamilyRequired";
			this.labelColorFamilyRequired.Size = new System.Drawing.Size(6, 17);
			this.labelColorFamilyRequired.TabIndex = 0;
			this.labelColorFamilyRequired.Text = "*";
			this.labelColorFamilyRequired.ForeColor = System.Drawing.Color.Red;
			this.labelColorFamilyRequired.Visible = true;
			// 
			// labelColorFamily
			// 
			this.labelColorFamily.Location = new System.Drawing.Point(8, 98);
			this.labelColorFamily.Name = "labelColorFamily";
			this.labelColorFamily.Size = new System.Drawing.Size(80, 17);
			this.labelColorFamily.TabIndex = 6;
			this.labelColorFamily.Text = "Color Family:";
			this.labelColorFamily.Visible = true;
			// 
			// comboBoxColorFamily
			// 
			this.comboBoxColorFamily.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxColorFamily.ItemHeight = 13;
			this.comboBoxColorFamily.Location = new System.Drawing.Point(88, 98);
			this.comboBoxColorFamily.Name = "comboBoxColorFamily";
			this.comboBoxColorFamily.Size = new System.Drawing.Size(240, 21);
			this.comboBoxColorFamily.TabIndex = 7;
			this.comboBoxColorFamily.Visible = true;
			// 
			// labelRed
			// 
			this.labelRed.Location = new System.Drawing.Point(8, 127);
			this.labelRed.Name = "labelRed";
			this.labelRed.Size = new System.Drawing.Size(40, 17);
			this.labelRed.TabIndex = 8;
			this.labelRed.Text = "Red:";
			this.labelRed.Visible = true;
			// 
			// numericUpDownRed
			// 
			this.numericUpDownRed.Location = new System.Drawing.Point(56, 127);
			this.numericUpDownRed.Maximum = new decimal(new int[] {
																	  255,
																	  0,
																	  0,
																	  0});
			this.numericUpDownRed.Name = "numericUpDownRed";
			this.numericUpDownRed.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownRed.TabIndex = 9;
			this.numericUpDownRed.Visible = true;
			this.numericUpDownRed.Enter += new System.EventHandler(this.numericUpDownRed_Enter);
			this.numericUpDownRed.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDownColor_KeyUp);
			this.numericUpDownRed.ValueChanged += new System.EventHandler(this.numericUpDownColor_ValueChanged);
			// 
			// labelGreen
			// 
			this.labelGreen.Location = new System.Drawing.Point(120, 127);
			this.labelGreen.Name = "labelGreen";
			this.labelGreen.Size = new System.Drawing.Size(40, 17);
			this.labelGreen.TabIndex = 10;
			this.labelGreen.Text = "Green:";
			this.labelGreen.Visible = true;
			// 
			// numericUpDownGreen
			// 
			this.numericUpDownGreen.Location = new System.Drawing.Point(168, 127);
			this.numericUpDownGreen.Maximum = new decimal(new int[] {
																		255,
																		0,
																		0,
																		0});
			this.numericUpDownGreen.Name = "numericUpDownGreen";
			this.numericUpDownGreen.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownGreen.TabIndex = 11;
			this.numericUpDownGreen.Visible = true;
			this.numericUpDownGreen.Enter += new System.EventHandler(this.numericUpDownGreen_Enter);
			this.numericUpDownGreen.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDownColor_KeyUp);
			this.numericUpDownGreen.ValueChanged += new System.EventHandler(this.numericUpDownColor_ValueChanged);
			// 
			// labelBlue
			// 
			this.labelBlue.Location = new System.Drawing.Point(240, 127);
			this.labelBlue.Name = "labelBlue";
			this.labelBlue.Size = new System.Drawing.Size(40, 17);
			this.labelBlue.TabIndex = 12;
			this.labelBlue.Text = "Blue:";
			this.labelBlue.Visible = true;
			// 
			// numericUpDownBlue
			// 
			this.numericUpDownBlue.Location = new System.Drawing.Point(280, 127);
			this.numericUpDownBlue.Maximum = new decimal(new int[] {
																	   255,
																	   0,
																	   0,
																	   0});
			this.numericUpDownBlue.Name = "numericUpDownBlue";
			this.numericUpDownBlue.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownBlue.TabIndex = 13;
			this.numericUpDownBlue.Visible = true;
			this.numericUpDownBlue.Enter += new System.EventHandler(this.numericUpDownBlue_Enter);
			this.numericUpDownBlue.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDownColor_KeyUp);
			this.numericUpDownBlue.ValueChanged += new System.EventHandler(this.numericUpDownColor_ValueChanged);
			// 
			// checkBoxIsVariegated
			// 
			this.checkBoxIsVariegated.Location = new System.Drawing.Point(8, 155);
			this.checkBoxIsVariegated.Name = "checkBoxIsVariegated";
			this.checkBoxIsVariegated.TabIndex = 14;
			this.checkBoxIsVariegated.Text = "Variegated?";
			this.checkBoxIsVariegated.Visible = true;
			// 
			// buttonPickColor
			// 
			this.buttonPickColor.Location = new System.Drawing.Point(256, 157);
			this.buttonPickColor.Name = "buttonPickColor";
			this.buttonPickColor.TabIndex = 15;
			this.buttonPickColor.Text = "&Pick Color...";
			this.buttonPickColor.Click += new System.EventHandler(this.buttonPickColor_Click);
			// 
			// checkBoxIsInInventory
			// 
			this.checkBoxIsInInventory.Location = new System.Drawing.Point(8, 189);
			this.checkBoxIsInInventory.Size = new System.Drawing.Size(104, 24);
			this.checkBoxIsInInventory.Name = "checkBoxIsInInventory";
			this.checkBoxIsInInventory.TabIndex = 16;
			this.checkBoxIsInInventory.Text = "Is In Inventory?";
			this.checkBoxIsInInventory.Visible = true;
			this.checkBoxIsInInventory.CheckedChanged += new System.EventHandler(this.checkBoxIsInInventory_CheckedChanged);
			// 
			// labelAmount
			// 
			this.labelAmount.Location = new System.Drawing.Point(8, 221);
			this.labelAmount.Name = "labelAmount";
			this.labelAmount.Size = new System.Drawing.Size(80, 17);
			this.labelAmount.TabIndex = 17;
			this.labelAmount.Text = "Amount:";
			this.labelAmount.Visible = true;
			// 
			// textBoxAmount
			// 
			this.textBoxAmount.Location = new System.Drawing.Point(88, 223);
			this.textBoxAmount.Name = "textBoxAmount";
			this.textBoxAmount.Size = new System.Drawing.Size(240, 20);
			this.textBoxAmount.TabIndex = 18;
			this.textBoxAmount.Text = "";
			this.textBoxAmount.Visible = true;
			this.textBoxAmount.TextChanged += new System.EventHandler(this.textBoxAmount_TextChanged);
			// 
			// labelInventoryLocation
			// 
			this.labelInventoryLocation.Location = new System.Drawing.Point(8, 249);
			this.labelInventoryLocation.Name = "labelInventoryLocation";
			this.labelInventoryLocation.Size = new System.Drawing.Size(80, 17);
			this.labelInventoryLocation.TabIndex = 19;
			this.labelInventoryLocation.Text = "Location:";
			this.labelInventoryLocation.Visible = true;
			// 
			// textBoxInventoryLocation
			// 
			this.textBoxInventoryLocation.Location = new System.Drawing.Point(88, 249);
			this.textBoxInventoryLocation.Name = "textBoxInventoryLocation";
			this.textBoxInventoryLocation.Size = new System.Drawing.Size(240, 20);
			this.textBoxInventoryLocation.TabIndex = 20;
			this.textBoxInventoryLocation.Text = "";
			this.textBoxInventoryLocation.Visible = true;
			this.textBoxInventoryLocation.TextChanged += new System.EventHandler(this.textBoxInventoryLocation_TextChanged);
			// 
			// labelNotes
			// 
			this.labelNotes.Location = new System.Drawing.Point(8, 277);
			this.labelNotes.Name = "labelNotes";
			this.labelNotes.Size = new System.Drawing.Size(80, 17);
			this.labelNotes.TabIndex = 21;
			this.labelNotes.Text = "Notes:";
			this.labelNotes.Visible = true;
			// 
			// textBoxNotes
			// 
			this.textBoxNotes.Location = new System.Drawing.Point(88, 277);
			this.textBoxNotes.Multiline = true;
			this.textBoxNotes.Name = "textBoxNotes";
			this.textBoxNotes.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxNotes.Size = new System.Drawing.Size(240, 40);
			this.textBoxNotes.TabIndex = 22;
			this.textBoxNotes.Text = "";
			this.textBoxNotes.Visible = true;
			this.textBoxNotes.TextChanged += new System.EventHandler(this.textBoxNotes_TextChanged);
			// 
			// labelRequiredText
			// 
			this.labelRequiredText.Location = new System.Drawing.Point(2, 335);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
			this.labelRequiredText.TabIndex = 6;
			this.labelRequiredText.Text = "* Required Field";
			this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
			this.labelRequiredText.Visible = true;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(176, 325);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 23;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(256, 325);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 24;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// ThreadAddEditItemView
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(575, 400);
			this.Controls.Add(this.labelSwatch);
			this.Controls.Add(this.panelSwatch);
			this.Controls.Add(this.labelDisplayNameRequired);
			this.Controls.Add(this.labelDisplayName);
			this.Controls.Add(this.textBoxDisplayName);
			this.Controls.Add(this.labelNameRequired);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelColorFamilyRequired);
			this.Controls.Add(this.labelColorFamily);
			this.Controls.Add(this.comboBoxColorFamily);
			this.Controls.Add(this.labelRed);
			this.Controls.Add(this.numericUpDownRed);
			this.Controls.Add(this.labelGreen);
			this.Controls.Add(this.numericUpDownGreen);
			this.Controls.Add(this.labelBlue);
			this.Controls.Add(this.numericUpDownBlue);
			this.Controls.Add(this.checkBoxIsVariegated);
			this.Controls.Add(this.buttonPickColor);
			this.Controls.Add(this.checkBoxIsInInventory);
			this.Controls.Add(this.labelAmount);
			this.Controls.Add(this.textBoxAmount);
			this.Controls.Add(this.labelInventoryLocation);
			this.Controls.Add(this.textBoxInventoryLocation);
			this.Controls.Add(this.labelNotes);
			this.Controls.Add(this.textBoxNotes);
			this.Controls.Add(this.labelRequiredText);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ThreadAddEditItemView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add/Edit Thread";
			this.Load += new System.EventHandler(this.AddEditItemView_Load);
			this.Activated += new System.EventHandler(this.AddEditItemView_Activated);
			this.Resize += new System.EventHandler(this.AddEditItemView_Resize);
			this.ResumeLayout(false);
		}


		#region Form Events, etc.

		/// <summary>
		/// Every Top and Left is derived from controls placed earlier in this method, so reordering
		/// statements makes a control read a stale position. For example, with margin 8 and the
		/// default 75-pixel button width, a 575-wide client puts Cancel at 575 - 8 - 75 = 492 and
		/// OK at 492 - 8 - 75 = 409.
		/// </summary>
		public override void AddEditItemView_Resize(object sender, System.EventArgs e)
		{
			// Cancel is anchored to the bottom-right corner, and OK is placed to its left one
			// margin away.
			buttonCancel.Left = this.ClientSize.Width - margin - buttonCancel.Width;
			buttonCancel.Top = this.ClientSize.Height - margin - buttonCancel.Height;

			buttonOK.Left = buttonCancel.Left - margin - buttonOK.Width;
			buttonOK.Top = buttonCancel.Top;

			// The swatch label is indented by two margins so it lines up with the field labels,
			// which sit one margin to the right of the one-margin-wide required asterisks.
			labelSwatch.Left = margin + margin;
			labelSwatch.Top = margin + labelOffset;

			panelSwatch.Left = labelSwatch.Left + labelSwatch.Width + margin;
			panelSwatch.Top = margin;
			// Wide controls stretch to the right edge minus one margin, so they grow with the
			// form.
			panelSwatch.Width = this.ClientSize.Width - margin - panelSwatch.Left;

			labelDisplayNameRequired.Left = margin;
			// Each label row adds labelOffset to the previous label's Top, which already includes
			// it. Input rows stack on the previous input's bottom with no offset, so labels and
			// boxes follow two separate vertical chains.
			labelDisplayNameRequired.Top = labelSwatch.Top + labelSwatch.Height + margin + labelOffset;

			labelDisplayName.Left = labelDisplayNameRequired.Left + margin;
			labelDisplayName.Top = labelSwatch.Top + labelSwatch.Height + margin + labelOffset;

			textBoxDisplayName.Left = labelDisplayName.Left + labelDisplayName.Width + margin;
			textBoxDisplayName.Top = panelSwatch.Top + panelSwatch.Height + margin;
			textBoxDisplayName.Width = this.ClientSize.Width - margin - textBoxDisplayName.Left;

			labelNameRequired.Left = margin;
			labelNameRequired.Top = labelDisplayNameRequired.Top + labelDisplayNameRequired.Height + margin + labelOffset;

			labelName.Left = labelNameRequired.Left + margin;
			labelName.Top = labelDisplayName.Top + labelDisplayName.Height + margin + labelOffset;

			textBoxName.Left = labelName.Left + labelName.Width + margin;
			textBoxName.Top = textBoxDisplayName.Top + textBoxDisplayName.Height + margin;
			textBoxName.Width = this.ClientSize.Width - margin - textBoxName.Left;

			labelColorFamilyRequired.Left = margin;
			labelColorFamilyRequired.Top = labelNameRequired.Top + labelNameRequired.Height + margin + labelOffset;

			labelColorFamily.Left = labelDisplayName.Left;
			labelColorFamily.Top = labelName.Top + labelName.Height + margin + labelOffset;

			comboBoxColorFamily.Left = labelColorFamily.Left + labelColorFamily.Width + margin;
			comboBoxColorFamily.Top = textBoxName.Top + textBoxName.Height + margin;
			comboBoxColorFamily.Width = this.ClientSize.Width - margin - comboBoxColorFamily.Left;

			// The Red label starts at the input column rather than the label column, so the colour
			// row sits under the combo box. Green and Blue each follow the previous spinner's
			// right edge.
			labelRed.Left = comboBoxColorFamily.Left;
			labelRed.Top = labelColorFamily.Top + labelColorFamily.Height + margin + labelOffset;

			numericUpDownRed.Left = labelRed.Left + labelRed.Width + margin;
			numericUpDownRed.Top = comboBoxColorFamily.Top + comboBoxColorFamily.Height + margin;

			labelGreen.Left = numericUpDownRed.Left + numericUpDownRed.Width + margin;
			labelGreen.Top = labelColorFamily.Top + labelColorFamily.Height + margin + labelOffset;

			numericUpDownGreen.Left = labelGreen.Left + labelGreen.Width + margin;
			numericUpDownGreen.Top = comboBoxColorFamily.Top + comboBoxColorFamily.Height + margin;

			labelBlue.Left = numericUpDownGreen.Left + numericUpDownGreen.Width + margin;
			labelBlue.Top = labelColorFamily.Top + labelColorFamily.Height + margin + labelOffset;

			numericUpDownBlue.Left = labelBlue.Left + labelBlue.Width + margin;
			numericUpDownBlue.Top = comboBoxColorFamily.Top + comboBoxColorFamily.Height + margin;

			// Pick Color is right-aligned on the spinner row, and its position does not depend on
			// where the Blue spinner ends.
			buttonPickColor.Left = this.ClientSize.Width - margin - buttonPickColor.Width;
			buttonPickColor.Top = comboBoxColorFamily.Top + comboBoxColorFamily.Height + margin;

			labelAmount.Left = labelDisplayName.Left;
			labelAmount.Top = labelRed.Top + labelRed.Height + margin + labelOffset;

			textBoxAmount.Left = labelAmount.Left + labelAmount.Width + margin;
			textBoxAmount.Top = numericUpDownRed.Top + numericUpDownRed.Height + margin;
			textBoxAmount.Width = this.ClientSize.Width - margin - textBoxAmount.Left;

			labelInventoryLocation.Left = labelDisplayName.Left;
			labelInventoryLocation.Top = labelAmount.Top + labelAmount.Height + margin + labelOffset;

			textBoxInventoryLocation.Left = labelInventoryLocation.Left + labelInventoryLocation.Width + margin;
			textBoxInventoryLocation.Top = textBoxAmount.Top + textBoxAmount.Height + margin;
			textBoxInventoryLocation.Width = this.ClientSize.Width - margin - textBoxInventoryLocation.Left;

			labelNotes.Left = labelDisplayName.Left;
			// The Notes label drops only half a label offset because its text box is multiline and
			// taller than a single-line box.
			labelNotes.Top = labelInventoryLocation.Top + labelInventoryLocation.Height + margin + labelOffset / 2;

			textBoxNotes.Left = labelNotes.Left + labelNotes.Width + margin;
			textBoxNotes.Top = textBoxInventoryLocation.Top + textBoxInventoryLocation.Height + margin;
			textBoxNotes.Width = this.ClientSize.Width - margin - textBoxNotes.Left;
			// Notes takes whatever height is left after reserving, from the bottom up, the OK
			// button, the required-field label and the variegated checkbox row, each with a margin
			// gap. A client area too short for these makes the height negative or tiny.
			textBoxNotes.Height = this.ClientSize.Height - margin - buttonOK.Height - margin - labelRequiredText.Height - margin - checkBoxIsVariegated.Height - margin - textBoxNotes.Top;

			checkBoxIsVariegated.Left = textBoxNotes.Left;
			// The variegated and inventory checkboxes sit on one row under Notes. They are placed
			// after Notes has been sized so they follow its bottom edge.
			checkBoxIsVariegated.Top = textBoxNotes.Top + textBoxNotes.Height + margin;

			// The inventory checkbox is right-aligned on the same row where the variegated
			// checkbox starts at the Notes column.
			checkBoxIsInInventory.Left = this.ClientSize.Width - margin - checkBoxIsInInventory.Width;
			checkBoxIsInInventory.Top = textBoxNotes.Top + textBoxNotes.Height + margin;

			labelRequiredText.Left = margin;
			labelRequiredText.Top = checkBoxIsVariegated.Top + checkBoxIsVariegated.Height + margin;
		}

		/// <summary>
		/// Every Value change repaints the swatch, whether it comes from the arrows, from committed
		/// typed text or from code such as SetFields.
		/// </summary>
		private void numericUpDownColor_ValueChanged(object sender, System.EventArgs e)
		{
			this.UpdateSwatch();
		}

		/// <summary>
		/// KeyUp refreshes the swatch while digits are typed, since ValueChanged alone may not fire
		/// until the typed text is committed.
		/// </summary>
		private void numericUpDownColor_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			this.UpdateSwatch();
		}

		private void numericUpDownRed_Enter(object sender, System.EventArgs e)
		{
			// Selecting the whole value on entry lets typing replace it instead of adding digits
			// to it; for example, a value of 128 selects 3 characters.
			numericUpDownRed.Select(0, numericUpDownRed.Value.ToString().Length);
		}

		/// <summary>
		/// Same whole-value selection as the Red spinner.
		/// </summary>
		private void numericUpDownGreen_Enter(object sender, System.EventArgs e)
		{
			numericUpDownGreen.Select(0, numericUpDownGreen.Value.ToString().Length);
		}

		private void numericUpDownBlue_Enter(object sender, System.EventArgs e)
		{
			numericUpDownBlue.Select(0, numericUpDownBlue.Value.ToString().Length);
		}

		/// <summary>
		/// Success is never set to false, so the method returns true whenever it finishes. With no
		/// row, only the colour-family list is loaded and the other fields keep their initial
		/// values.
		/// </summary>
		public override bool SetFields()
		{
			bool success = true;

			if (addEditItemController != null)
			{
				// The combo has to be filled before the row's colour family is selected below, or
				// the selection has nothing to match.
				addEditItemController.LoadColorFamilyComboBox(comboBoxColorFamily);
			}

			if (currentDataRow != null)
			{
				// Only the FIELD_ name members of this instance are read, to index the row's
				// columns.
				SystemUserDAO.Threads currentThreadDAO = new Threads();

				// SetSwatch runs before the spinners are filled. Each spinner value set below that
				// differs from the current one raises ValueChanged, which calls UpdateSwatch
				// again.
				SetSwatch();
				textBoxDisplayName.Text = currentDataRow[currentThreadDAO.FIELD_THREADCOLOR].ToString();
				textBoxName.Text = currentDataRow[currentThreadDAO.FIELD_THREADNAME].ToString();

				// RED
				Int32 redValue = System.Convert.ToInt32(currentDataRow[currentThreadDAO.FIELD_RED].ToString());
				// Out-of-range stored values are skipped rather than clamped, because setting a
				// NumericUpDown Value outside 0..255 throws. A skipped channel keeps its previous
				// value, zero on a fresh form.
				if (redValue >= 0 && redValue <= 255)
				{
					numericUpDownRed.Value = (Decimal)redValue;
				}

				// GREEN
				Int32 greenValue = System.Convert.ToInt32(currentDataRow[currentThreadDAO.FIELD_GREEN].ToString());
				if (greenValue >= 0 && greenValue <= 255)
				{
					numericUpDownGreen.Value = (Decimal)greenValue;
				}

				// BLUE
				Int32 blueValue = System.Convert.ToInt32(currentDataRow[currentThreadDAO.FIELD_BLUE].ToString());
				if (blueValue >= 0 && blueValue <= 255)
				{
					numericUpDownBlue.Value = (Decimal)blueValue;
				}
				
				// Convert.ToBoolean on a string accepts "True" or "False" in any letter case,
				// which is what a bool column's ToString yields.
				checkBoxIsVariegated.Checked = System.Convert.ToBoolean(currentDataRow[currentThreadDAO.FIELD_THREADISVARIEGATED].ToString());

				if (addEditItemController != null)
				{
					// The family id is stored on the row, but the combo holds names, so the id is
					// turned into its name before selecting. If the name is not among the loaded
					// items, nothing is selected and validation will then ask for a Color Family.
					comboBoxColorFamily.SelectedItem = addEditItemController.GetCategoryItemName(System.Convert.ToInt32(currentDataRow[currentThreadDAO.FIELD_THREADCOLORFAMILYID].ToString()));
					// The thread id is read and converted again for each of the four controller
					// lookups that use it.
					checkBoxIsInInventory.Checked = addEditItemController.IsInInventory(System.Convert.ToInt32(currentDataRow[currentThreadDAO.FIELD_THREADID].ToString()));

					// Amount, location and notes are only loaded for threads that are in
					// inventory. Otherwise those boxes keep whatever they held.
					if (checkBoxIsInInventory.Checked == true)
					{
						textBoxAmount.Text = addEditItemController.GetInventoryAmount(System.Convert.ToInt32(currentDataRow[currentThreadDAO.FIELD_THREADID].ToString()));
						textBoxInventoryLocation.Text = addEditItemController.GetInventoryLocation(System.Convert.ToInt32(currentDataRow[currentThreadDAO.FIELD_THREADID].ToString()));
						textBoxNotes.Text = addEditItemController.GetInventoryNotes(System.Convert.ToInt32(currentDataRow[currentThreadDAO.FIELD_THREADID].ToString()));
					}
				}

				// The DAO instance only supplies field names for reading this row, and is released
				// once they are read.
				currentThreadDAO = null;
			}

			return success;
		}

		public override bool ValidateForm()
		{
			// The parameterless overload never asks for the duplicate-name check. The flag itself
			// is not read anywhere in the check below.
			bool shouldCheckForDuplicateName = false;
			bool isValid = ValidateForm(shouldCheckForDuplicateName);

			return isValid;
		}

		/// <summary>
		/// Checks run in order (Color, Name, Color Family, Amount) and stop at the first failure.
		/// Only that message is shown, and focus goes to the failing field. Blank text counts as
		/// empty, but whitespace does not.
		/// </summary>
		public override bool ValidateForm(bool shouldCheckForDuplicateName)
		{
			// An empty sErrorMessage means no check has failed yet. Each later check runs only
			// while it is still empty, so at most one message and one focus change happen.
			bool isValid = true;
			string sErrorMessage = "";

			if (textBoxDisplayName.Text == "") 
			{
				isValid = false;
				sErrorMessage  = "You must enter a Color.";
				textBoxDisplayName.Focus();
			}

			if (sErrorMessage == "")
			{
				if (textBoxName.Text == "")
				{
					isValid = false;
					sErrorMessage = "You must enter a Name.";
					textBoxName.Focus();
				}

				if (sErrorMessage == "")
				{
					if (comboBoxColorFamily.SelectedItem == null)
					{
						isValid = false;
						sErrorMessage = "You must enter a Color Family.";
						comboBoxColorFamily.Focus();
					}

					if (sErrorMessage == "")
					{
						// When the thread is not marked in inventory, Amount is not checked at
						// all.
						if (checkBoxIsInInventory.Checked == true)
						{
							// An empty Amount is accepted even when the thread is marked in
							// inventory. Only non-empty text has to be numeric.
							if (textBoxAmount.Text != "")
							{
								// Without a controller the numeric check is skipped, so any Amount
								// text passes.
								if (addEditItemController != null)
								{
									if (addEditItemController.IsNumber(textBoxAmount.Text) == false)
									{
										isValid = false;
										sErrorMessage = "You must enter a number for the Amount.";
										textBoxAmount.Focus();
									}
								}
							}
						}
					}
				}
			}

			if (sErrorMessage != "")
			{
				// The message is shown with the form as owner and an empty caption, after focus
				// has already moved to the failing control.
				commonFormFunctions.MsgBox(this, sErrorMessage, "", MessageBoxButtons.OK);
			}

			// isValid is false exactly when one of the checks above set a message.
			return isValid;
		}

		#endregion


	}
}
