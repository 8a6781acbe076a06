/*
 * Dialog for adding or editing a column definition: a mapping name, a display name, a width from 0
 * to 1000 held in numericUpDownRed, and an alignment chosen in comboBoxParent. The constructor
 * stores the row, takes the mode from GetMode and creates a ColumnAddEditItemController, which
 * fills the alignment list on Load. SetData copies the stored row's values into those controls.
 * AddEditItemView_Resize stacks the label and input rows from the top and puts the buttons at the
 * bottom right.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditItemView
{
	public class ColumnAddEditItemView : IAddEditItemView
	{
		#region Constants
		private const string MODULENAME = "ColumnAddEditItemView.cs";
		#endregion Constants

		#region Constructors
		public ColumnAddEditItemView(DataRow datarow, string mode, easyModule currentmodule)
		{
			InitializeComponent();
			currentDataRow = datarow;
			currentMode = GetMode(mode);
			currentModule = currentmodule;
			addEditItemController = new ColumnAddEditItemController(datarow, mode, currentModule);
		}
		#endregion Constructors

		#region Methods
		#region Methods - InitializeComponent
		/// <summary>
		/// The controls keep their names but show the column's fields: labelRed reads "Width:" and
		/// labelParent reads "Alignment:". The alignment box is a DropDownList, so only listed
		/// values can be chosen.
		/// </summary>
		public override void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ColumnAddEditItemView));
			labelNameRequired = new Label();
			labelName = new Label();
			textBoxName = new TextBox();
			labelDisplayName = new Label();
			textBoxDisplayName = new TextBox();
			labelRed = new Label();
			numericUpDownRed = new NumericUpDown();
			labelParent = new Label();
			comboBoxParent = new ComboBox();
			labelRequiredText = new Label();
			buttonOK = new Button();
			buttonCancel = new Button();
			SuspendLayout();
			// 
			// labelNameRequired
			// 
			labelNameRequired.Location = new System.Drawing.Point(2, 10);
			labelNameRequired.Name = "labelNameRequired";
			labelNameRequired.Size = new System.Drawing.Size(6, 17);
			labelNameRequired.TabIndex = 0;
			labelNameRequired.Text = "*";
			labelNameRequired.ForeColor = System.Drawing.Color.Red;
			labelNameRequired.Visible = true;
			// 
			// labelName
			// 
			labelName.Location = new System.Drawing.Point(8, 10);
			labelName.Name = "labelName";
			labelName.Size = new System.Drawing.Size(80, 17);
			labelName.TabIndex = 0;
			labelName.Text = "Mapping Name:";
			labelName.Visible = true;
			// 
			// textBoxName
			// 
			textBoxName.Location = new System.Drawing.Point(88, 8);
			textBoxName.Name = "textBoxName";
			textBoxName.Size = new System.Drawing.Size(240, 20);
			textBoxName.TabIndex = 1;
			textBoxName.Text = "";
			textBoxName.Visible = true;
			textBoxName.BringToFront();
			// 
			// labelDisplayName
			// 
			labelDisplayName.Location = new System.Drawing.Point(8, 40);
			labelDisplayName.Name = "labelDisplayName";
			labelDisplayName.Size = new System.Drawing.Size(80, 17);
			labelDisplayName.TabIndex = 2;
			labelDisplayName.Text = "Name:";
			labelDisplayName.Visible = true;
			// 
			// textBoxDisplayName
			// 
			textBoxDisplayName.Location = new System.Drawing.Point(88, 38);
			textBoxDisplayName.Name = "textBoxDisplayName";
			textBoxDisplayName.Size = new System.Drawing.Size(240, 20);
			textBoxDisplayName.TabIndex = 3;
			textBoxDisplayName.Text = "";
			textBoxDisplayName.Visible = true;
			// 
			// labelRed
			// 
			labelRed.Location = new System.Drawing.Point(8, 66);
			labelRed.Name = "labelRed";
			labelRed.Size = new System.Drawing.Size(40, 17);
			labelRed.TabIndex = 4;
			labelRed.Text = "Width:";
			labelRed.Visible = true;
			// 
			// numericUpDownRed
			// 
			numericUpDownRed.Location = new System.Drawing.Point(88, 66);
			numericUpDownRed.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			numericUpDownRed.Name = "numericUpDownRed";
			numericUpDownRed.Size = new System.Drawing.Size(48, 20);
			numericUpDownRed.TabIndex = 5;
			numericUpDownRed.Visible = true;
			numericUpDownRed.Enter += new System.EventHandler(numericUpDownRed_Enter);
			// 
			// labelParent
			// 
			labelParent.Location = new System.Drawing.Point(8, 96);
			labelParent.Name = "labelParent";
			labelParent.Size = new System.Drawing.Size(80, 17);
			labelParent.TabIndex = 6;
			labelParent.Text = "Alignment:";
			labelParent.Visible = true;
			// 
			// comboBoxParent
			// 
			comboBoxParent.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxParent.ItemHeight = 13;
			comboBoxParent.Location = new System.Drawing.Point(88, 94);
			comboBoxParent.Name = "comboBoxParent";
			comboBoxParent.Size = new System.Drawing.Size(240, 21);
			comboBoxParent.TabIndex = 7;
			comboBoxParent.Visible = true;
			// 
			// labelRequiredText
			// 
			labelRequiredText.Location = new System.Drawing.Point(2, 151);
			labelRequiredText.Name = "labelRequiredText";
			labelRequiredText.Size = new System.Drawing.Size(100, 17);
			labelRequiredText.TabIndex = 6;
			labelRequiredText.Text = "* Required Field";
			labelRequiredText.ForeColor = System.Drawing.Color.Red;
			labelRequiredText.Visible = true;
			// 
			// buttonOK
			// 
			buttonOK.Location = new System.Drawing.Point(176, 123);
			buttonOK.Name = "buttonOK";
			buttonOK.TabIndex = 8;
			buttonOK.Text = "&OK";
			buttonOK.Click += new System.EventHandler(buttonOK_Click);
			// 
			// buttonCancel
			// 
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new System.Drawing.Point(256, 123);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.TabIndex = 9;
			buttonCancel.Text = "&Cancel";
			buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
			// 
			// ColumnAddEditItemView
			// 
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			ClientSize = new System.Drawing.Size(344, 154);
			Controls.Add(labelNameRequired);
			Controls.Add(labelName);
			Controls.Add(textBoxName);
			Controls.Add(labelDisplayName);
			Controls.Add(textBoxDisplayName);
			Controls.Add(labelRed);
			Controls.Add(numericUpDownRed);
			Controls.Add(labelParent);
			Controls.Add(comboBoxParent);
			Controls.Add(labelRequiredText);
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
			FormBorderStyle = FormBorderStyle.Sizable;
			Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			Name = "ColumnAddEditItemView";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Add/Edit Column";
			Load += new EventHandler(AddEditItemView_Load);
			Activated += new EventHandler(AddEditItemView_Activated);
			Resize += new System.EventHandler(AddEditItemView_Resize);
			ResumeLayout(false);
		}
		#endregion Methods - InitializeComponent

		#region Methods - Event Handlers
		#region Methods - Events - AddEditItemView_Load
		/// <summary>
		/// Fills the alignment choices before the mode text and position are set, and names
		/// textBoxName as firstTextBox before SetFirstFocus runs.
		/// </summary>
		public override void AddEditItemView_Load(object sender, System.EventArgs e)
		{
			try
			{
				bool isGood = false;
				// Populate the combo boxes
				if (addEditItemController != null)
				{
					addEditItemController.LoadColumnAlignmentComboBox(comboBoxParent);
				}
				// Set the add/edit mode 
				isGood = SetText("Column");
				SetLocation();
				// Set the first text box to be updated
				firstTextBox = textBoxName;
				AddEditItemView_Resize(sender, e);
				SetFirstFocus();
			}
			catch (Exception ex)
			{
				errorLogger.LogError(MODULENAME, "AddEditItemView_Load()", ex.Message, ex.StackTrace, ex);
			}
		}
		#endregion Methods - Events - AddEditItemView_Load

		#region Methods - Events - AddEditItemView_Resize
		/// <summary>
		/// Each row puts its label at the left and stretches its input to one margin from the right
		/// edge, and each row sits one margin below the one above. labelOffset moves the labels
		/// down relative to their inputs.
		/// </summary>
		public override void AddEditItemView_Resize(object sender, System.EventArgs e)
		{
			// Set the bottom line
			buttonCancel.Left = ClientSize.Width - margin - buttonCancel.Width;
			buttonCancel.Top = ClientSize.Height - margin - buttonCancel.Height;
			buttonOK.Left = buttonCancel.Left - margin - buttonOK.Width;
			buttonOK.Top = buttonCancel.Top;
			buttonPicture.Left = buttonOK.Left - margin - buttonOK.Width;
			buttonPicture.Top = ClientSize.Height - margin - buttonPicture.Height;
			labelRequiredText.Left = margin;
			labelRequiredText.Top = buttonOK.Top - margin - labelRequiredText.Height;
			// Set the top line
			labelNameRequired.Left = margin;
			labelNameRequired.Top = margin;
			labelName.Left = labelNameRequired.Left + margin;
			labelName.Top = margin + labelOffset;
			textBoxName.Left = labelName.Left + labelName.Width + margin;
			textBoxName.Top = margin;
			// For example, at the starting width 344 with a margin of 8 and labelName.Left 16, the
			// box starts at 16 + 80 + 8 = 104 and is 344 - 8 - 104 = 232 wide.
			textBoxName.Width = ClientSize.Width - margin - textBoxName.Left;
			// Set the second line
			labelDisplayName.Left = labelName.Left;
			labelDisplayName.Top = labelName.Top + labelName.Height + margin + labelOffset;
			textBoxDisplayName.Left = labelDisplayName.Left + labelDisplayName.Width + margin;
			textBoxDisplayName.Top = textBoxName.Top + textBoxName.Height + margin;
			textBoxDisplayName.Width = ClientSize.Width - margin - textBoxDisplayName.Left;
			// Set the third line
			labelParent.Left = labelName.Left;
			labelParent.Top = labelDisplayName.Top + labelDisplayName.Height + margin + labelOffset;
			comboBoxParent.Left = labelParent.Left + labelParent.Width + margin;
			comboBoxParent.Top = textBoxDisplayName.Top + textBoxDisplayName.Height + margin;
			comboBoxParent.Width = ClientSize.Width - margin - comboBoxParent.Left;
		}
		#endregion Methods - Events - AddEditItemView_Resize

		#region Methods - Events - numericUpDownRed_Enter
		/// <summary>
		/// Selects the whole shown value when the box gets focus, so typing replaces it; for a
		/// value of 120 the first three characters are selected.
		/// </summary>
		private void numericUpDownRed_Enter(object sender, System.EventArgs e)
		{
			if (numericUpDownRed != null)
			{
				numericUpDownRed.Select(0, numericUpDownRed.Value.ToString().Length);
			}
		}
		#endregion Methods - Events - numericUpDownRed_Enter

		#region Methods - Events - SetData
		/// <summary>
		/// Copies the row into the controls only when one was given, so a new item leaves them
		/// blank. It always returns true.
		/// </summary>
		public override bool SetData()
		{
			bool isGood = true;
			Columns columns = new Columns();
			if (currentDataRow != null)
			{
				textBoxName.Text = currentDataRow[columns.FIELD_COLUMNMAPPINGNAME].ToString();
				textBoxDisplayName.Text = currentDataRow[columns.FIELD_COLUMNNAME].ToString();
				// The width is parsed from the row's text. A value outside 0 to 1000 makes the
				// NumericUpDown assignment throw ArgumentOutOfRangeException, and text that is not
				// a number throws FormatException.
				numericUpDownRed.Value = Convert.ToInt32(currentDataRow[columns.FIELD_COLUMNWIDTH].ToString());
				comboBoxParent.SelectedItem = currentDataRow[columns.FIELD_COLUMNALIGNMENT].ToString();
			}
			// Clean Up
			columns = null;

			return isGood;
		}
		#endregion Methods - Events - SetData
		#endregion Methods - Event Handlers
		#endregion Methods
	}
}
