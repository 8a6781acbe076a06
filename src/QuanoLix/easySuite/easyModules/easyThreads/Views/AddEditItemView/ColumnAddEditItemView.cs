/*
 * Provides the add/edit dialog for a column: a mapping name, a display name, a width from 0 to
 * 1000 and an alignment picked from a list. As their labels show, numericUpDownRed holds the width
 * and comboBoxParent the alignment. The constructor builds the controls, keeps the data row (null
 * when adding), sets the mode and creates a controller that SetFields uses to fill the alignment
 * list. SetFields then copies an existing row's values into the controls, and the Resize handler
 * lays out the controls relative to the bottom-right buttons and the form width.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using QuanoLix.easySuite.easyModules.easyThreads.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;

using System.Resources;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.AddEditItemView
{
	#region ColumnAddEditItemView
	/// <summary>
	/// Summary description for ColumnAddEditItemView.
	/// </summary>
	public class ColumnAddEditItemView : IAddEditItemView
	{
		#region Member Variables
		private const string MODULENAME = "ColumnAddEditItemView.cs";
		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// ColumnAddEditItemView
		/// </summary>
		/// <param name="datarow">DataRow to view</param>
		/// <param name="mode">View mode (Add/Edit)</param>
		/// <param name="currentmodule">Current module</param>
		public ColumnAddEditItemView(DataRow datarow, string mode, easyModule currentmodule)
		{
			// Builds the controls first, so they exist before anything else uses them.
			InitializeComponent();
			currentDataRow = datarow;
			SetMode(mode);
			itemName = "Column";
			currentModule = currentmodule;
			// The controller gets the same row, mode and module; SetFields relies on it to load
			// the alignment choices.
			addEditItemController = new ColumnAddEditItemController(datarow, mode, currentModule);
		}
		#endregion // Constructors

		#region Methods

		#region InitializeComponent
		/// <since>5.5.x.x</since>
		/// <summary>Overridden.  Initializes compoents for the design surface.</summary>
		/// <returns>Does not return a value</returns>
		public override void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ColumnAddEditItemView));
			this.labelName = new Label();
			this.textBoxName = new TextBox();
			this.labelDisplayName = new Label();
			this.textBoxDisplayName = new TextBox();
			this.labelRed = new Label();
			this.numericUpDownRed = new NumericUpDown();
			this.labelParent = new Label();
			this.comboBoxParent = new ComboBox();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();
			//
			// labelName
			//
			this.labelName.Location = new System.Drawing.Point(8, 10);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(80, 17);
			this.labelName.TabIndex = 0;
			this.labelName.Text = @"Mapping Name:";
			this.labelName.Visible = true;
			//
			// textBoxName
			//
			this.textBoxName.Location = new System.Drawing.Point(88, 8);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(240, 20);
			this.textBoxName.TabIndex = 1;
			this.textBoxName.Text = @"";
			this.textBoxName.Visible = true;
			this.textBoxName.BringToFront();
			//
			// labelDisplayName
			//
			this.labelDisplayName.Location = new System.Drawing.Point(8, 40);
			this.labelDisplayName.Name = "labelDisplayName";
			this.labelDisplayName.Size = new System.Drawing.Size(80, 17);
			this.labelDisplayName.TabIndex = 2;
			this.labelDisplayName.Text = @"Name:";
			this.labelDisplayName.Visible = true;
			//
			// textBoxDisplayName
			//
			this.textBoxDisplayName.Location = new System.Drawing.Point(88, 38);
			this.textBoxDisplayName.Name = "textBoxDisplayName";
			this.textBoxDisplayName.Size = new System.Drawing.Size(240, 20);
			this.textBoxDisplayName.TabIndex = 3;
			this.textBoxDisplayName.Text = @"";
			this.textBoxDisplayName.Visible = true;
			//
			// labelRed
			//
			this.labelRed.Location = new System.Drawing.Point(8, 66);
			this.labelRed.Name = "labelRed";
			this.labelRed.Size = new System.Drawing.Size(40, 17);
			this.labelRed.TabIndex = 4;
			this.labelRed.Text = @"Width:";
			this.labelRed.Visible = true;
			//
			// numericUpDownRed
			//
			this.numericUpDownRed.Location = new System.Drawing.Point(88, 66);
			this.numericUpDownRed.Maximum = new decimal(new int[] {1000, 0, 0, 0});
			this.numericUpDownRed.Name = "numericUpDownRed";
			this.numericUpDownRed.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownRed.TabIndex = 5;
			this.numericUpDownRed.Visible = true;
			this.numericUpDownRed.Enter += new EventHandler(numericUpDownRed_Enter);
			//
			// labelParent
			//
			this.labelParent.Location = new System.Drawing.Point(8, 96);
			this.labelParent.Name = "labelParent";
			this.labelParent.Size = new System.Drawing.Size(80, 17);
			this.labelParent.TabIndex = 6;
			this.labelParent.Text = @"Alignment:";
			this.labelParent.Visible = true;
			//
			// comboBoxParent
			//
			this.comboBoxParent.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxParent.ItemHeight = 13;
			this.comboBoxParent.Location = new System.Drawing.Point(88, 94);
			this.comboBoxParent.Name = "comboBoxParent";
			this.comboBoxParent.Size = new System.Drawing.Size(240, 21);
			this.comboBoxParent.TabIndex = 7;
			this.comboBoxParent.Visible = true;
			//
			// buttonOK
			//
			this.buttonOK.Location = new System.Drawing.Point(176, 123);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 8;
			this.buttonOK.Text = @"&OK";
			this.buttonOK.Click += new EventHandler(buttonOK_Click);
			//
			// buttonCancel
			//
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(256, 123);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 9;
			this.buttonCancel.Text = @"&Cancel";
			this.buttonCancel.Click += new EventHandler(buttonCancel_Click);
			//
			// ColumnAddEditItemView
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(344, 154);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelDisplayName);
			this.Controls.Add(this.textBoxDisplayName);
			this.Controls.Add(this.labelRed);
			this.Controls.Add(this.numericUpDownRed);
			this.Controls.Add(this.labelParent);
			this.Controls.Add(this.comboBoxParent);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ColumnAddEditItemView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add/Edit Column";
			this.Load += new System.EventHandler(AddEditItemView_Load);
			this.Activated += new System.EventHandler(AddEditItemView_Activated);
			this.Resize += new System.EventHandler(AddEditItemView_Resize);
			this.ResumeLayout(false);
		}
		#endregion // InitializeComponent

		#region AddEditItemView_Resize
		/// <since>5.5.x.x</since>
		/// <summary>Override.  Event handler for Resize on the form.</summary>
		/// <param name="sender">Sender of event</param>
		/// <param name="e">EventArgs of event</param>
		/// <returns>Does not return a value</returns>
		public override void AddEditItemView_Resize(object sender, EventArgs e)
		{
			//
			// buttonCancel
			//
			buttonCancel.Left = ClientSize.Width - margin - buttonCancel.Width;
			// Cancel is placed at the bottom right. In the initial 344-wide client area with the
			// default button width of 75, its left edge is 344 - margin - 75.
			buttonCancel.Top = ClientSize.Height - margin - buttonCancel.Height;
			//
			// buttonOK
			//
			buttonOK.Left = buttonCancel.Left - margin - buttonOK.Width;
			buttonOK.Top = buttonCancel.Top;
			//
			// buttonPicture
			//
			buttonPicture.Left = buttonOK.Left - margin - buttonOK.Width;
			buttonPicture.Top = ClientSize.Height - margin - buttonPicture.Height;
			//
			// labelRequiredText
			//
			labelRequiredText.Left = margin;
			labelRequiredText.Top = buttonOK.Top - margin - labelRequiredText.Height;
			//
			// labelName
			//
			labelNameRequired.Left = margin;
			labelNameRequired.Top = margin;
			labelName.Left = labelNameRequired.Left + margin;
			// labelOffset moves the label below the box's top, so their texts line up.
			labelName.Top = margin + labelOffset;
			//
			// textBoxName
			//
			textBoxName.Left = labelName.Left + labelName.Width + margin;
			textBoxName.Top = margin;
			// Inputs stretch to the right edge minus one margin as the form widens.
			textBoxName.Width = ClientSize.Width - margin - textBoxName.Left;
			//
			// labelDisplayName
			//
			labelDisplayName.Left = labelName.Left;
			labelDisplayName.Top = labelName.Top + labelName.Height + margin + labelOffset;
			//
			// textBoxDisplayName
			//
			textBoxDisplayName.Left = labelDisplayName.Left + labelDisplayName.Width + margin;
			textBoxDisplayName.Top = textBoxName.Top + textBoxName.Height + margin;
			textBoxDisplayName.Width = ClientSize.Width - margin - textBoxDisplayName.Left;
			//
			// labelParent
			//
			labelParent.Left = labelName.Left;
			// Each label chains from the label above and each input from the input above, keeping
			// the rows in step.
			labelParent.Top = labelDisplayName.Top + labelDisplayName.Height + margin + labelOffset;
			//
			// comboBoxParent
			//
			comboBoxParent.Left = labelParent.Left + labelParent.Width + margin;
			comboBoxParent.Top = textBoxDisplayName.Top + textBoxDisplayName.Height + margin;
			// No height is derived from the form size, so making the form taller only adds space
			// above the buttons.
			comboBoxParent.Width = ClientSize.Width - margin - comboBoxParent.Left;
		}
		#endregion // AddEditItemView_Resize

		#region numericUpDownRed_Enter
		/// <since>5.5.x.x</since>
		/// <summary>Event handler for the NumericUpDownRed enter event.  This will highlight all
		/// the values in the object.</summary>
		/// <param name="sender">Sender of event</param>
		/// <param name="e">EventArgs of event</param>
		/// <returns>Does not return a value</returns>
		private void numericUpDownRed_Enter(object sender, EventArgs e)
		{
			// Selects the whole number text so typing replaces it; for a width of 150 the text
			// "150" has length 3, so characters 0 to 3 are selected.
			numericUpDownRed.Select(0, numericUpDownRed.Value.ToString().Length);
		}
		#endregion // numericUpDownRed_Enter

		#region SetFields
		/// <since>5.5.x.x</since>
		/// <summary>Override. Populates the designsurface with data if we are looking at an existing row.</summary>
		/// <returns>boolean, if this is true, then the edit went ok</returns>
		public override bool SetFields()
		{
			bool setfields = true;
			if (addEditItemController != null)
			{
				// The alignment list must be loaded before SelectedItem is set, or the stored text
				// has no item to match.
				addEditItemController.LoadColumnAlignmentComboBox(comboBoxParent);
			}
			if (currentDataRow != null)
			{
				//
				// Edit
				//
				Columns columns = new Columns();
				textBoxName.Text = currentDataRow[columns.FIELD_COLUMNMAPPINGNAME].ToString();
				textBoxDisplayName.Text = currentDataRow[columns.FIELD_COLUMNNAME].ToString();
				// Convert.ToInt32 throws on empty or non-numeric text, and NumericUpDown throws
				// ArgumentOutOfRangeException for widths above the 1000 maximum or below 0.
				numericUpDownRed.Value = Convert.ToInt32(currentDataRow[columns.FIELD_COLUMNWIDTH].ToString());
				// The stored alignment text is looked up among the loaded items to pick the
				// selection.
				comboBoxParent.SelectedItem = currentDataRow[columns.FIELD_COLUMNALIGNMENT].ToString();
				columns = null;
			}
			// Always returns true; errors surface as exceptions instead.
			return (setfields);
		}
		#endregion // SetFields

		#endregion // Methods
	}
	#endregion // ColumnAddEditItemView
}
