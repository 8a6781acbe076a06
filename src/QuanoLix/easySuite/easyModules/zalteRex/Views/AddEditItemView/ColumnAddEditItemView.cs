/*
 * Shows a dialog for editing a column's mapping name, display name, width and alignment. The
 * constructor passes the data row and mode to a ColumnAddEditItemController, which fills the
 * alignment list on Load. SetData copies the row's four fields into the controls. The resize
 * handler stacks the three input rows from the top and keeps the buttons in the bottom-right
 * corner.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditItemView
{
	public class ColumnAddEditItemView:
		IAddEditItemView
    {
        #region Constants
        private const string MODULENAME = "ColumnAddEditItemView.cs";
        #endregion

		#region Constructors and Destructors
		public ColumnAddEditItemView(DataRow datarow, string mode, easyModule currentmodule)
		{
			InitializeComponent();
			currentDataRow = datarow;
			currentMode = GetMode(mode);
			currentModule = currentmodule;
			this.addEditItemController = new Controllers.AddEditItemController.ColumnAddEditItemController(datarow, mode, this.currentModule);
		}
		#endregion
		
		#region Windows Forms Designer Generated Code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		public override void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ColumnAddEditItemView));
			this.labelNameRequired = new System.Windows.Forms.Label();
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.labelDisplayName = new System.Windows.Forms.Label();
			this.textBoxDisplayName = new System.Windows.Forms.TextBox();
			this.labelRed = new System.Windows.Forms.Label();
			this.numericUpDownRed = new System.Windows.Forms.NumericUpDown();
			this.labelParent = new System.Windows.Forms.Label();
			this.comboBoxParent = new System.Windows.Forms.ComboBox();
			this.labelRequiredText = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			
			this.SuspendLayout();
			// 
			// labelNameRequired
			// 
			this.labelNameRequired.Location = new System.Drawing.Point(2, 10);
			this.labelNameRequired.Name = "labelNameRequired";
			this.labelNameRequired.Size = new System.Drawing.Size(6, 17);
			this.labelNameRequired.TabIndex = 0;
			this.labelNameRequired.Text = "*";
			this.labelNameRequired.ForeColor = Color.Red;
			this.labelNameRequired.Visible = true;
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(8, 10);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(80, 17);
			this.labelName.TabIndex = 0;
			this.labelName.Text = "Mapping Name:";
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
			this.textBoxName.BringToFront();
			// 
			// labelDisplayName
			// 
			this.labelDisplayName.Location = new System.Drawing.Point(8, 40);
			this.labelDisplayName.Name = "labelDisplayName";
			this.labelDisplayName.Size = new System.Drawing.Size(80, 17);
			this.labelDisplayName.TabIndex = 2;
			this.labelDisplayName.Text = "Name:";
			this.labelDisplayName.Visible = true;
			// 
			// textBoxDisplayName
			// 
			this.textBoxDisplayName.Location = new System.Drawing.Point(88, 38);
			this.textBoxDisplayName.Name = "textBoxDisplayName";
			this.textBoxDisplayName.Size = new System.Drawing.Size(240, 20);
			this.textBoxDisplayName.TabIndex = 3;
			this.textBoxDisplayName.Text = "";
			this.textBoxDisplayName.Visible = true;
			// 
			// labelRed
			// 
			this.labelRed.Location = new System.Drawing.Point(8, 66);
			this.labelRed.Name = "labelRed";
			this.labelRed.Size = new System.Drawing.Size(40, 17);
			this.labelRed.TabIndex = 4;
			this.labelRed.Text = "Width:";
			this.labelRed.Visible = true;
			// 
			// numericUpDownRed
			// 
			this.numericUpDownRed.Location = new System.Drawing.Point(88, 66);
			this.numericUpDownRed.Maximum = new System.Decimal(new int[] {
																			 1000,
																			 0,
																			 0,
																			 0});
			this.numericUpDownRed.Name = "numericUpDownRed";
			this.numericUpDownRed.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownRed.TabIndex = 5;
			this.numericUpDownRed.Visible = true;
			this.numericUpDownRed.Enter += new System.EventHandler(numericUpDownRed_Enter);
			// 
			// labelParent
			// 
			this.labelParent.Location = new System.Drawing.Point(8, 96);
			this.labelParent.Name = "labelParent";
			this.labelParent.Size = new System.Drawing.Size(80, 17);
			this.labelParent.TabIndex = 6;
			this.labelParent.Text = "Alignment:";
			this.labelParent.Visible = true;
			// 
			// comboBoxParent
			// 
			this.comboBoxParent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxParent.ItemHeight = 13;
			this.comboBoxParent.Location = new System.Drawing.Point(88, 94);
			this.comboBoxParent.Name = "comboBoxParent";
			this.comboBoxParent.Size = new System.Drawing.Size(240, 21);
			this.comboBoxParent.TabIndex = 7;
			this.comboBoxParent.Visible = true;
			// 
			// labelRequiredText
			// 
			this.labelRequiredText.Location = new System.Drawing.Point(2, 151);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
			this.labelRequiredText.TabIndex = 6;
			this.labelRequiredText.Text = "* Required Field";
			this.labelRequiredText.ForeColor = Color.Red;
			this.labelRequiredText.Visible = true;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(176, 123);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 8;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(256, 123);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 9;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// ColumnAddEditItemView
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(344, 154);
			this.Controls.Add(this.labelNameRequired);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelDisplayName);
			this.Controls.Add(this.textBoxDisplayName);
			this.Controls.Add(this.labelRed);
			this.Controls.Add(this.numericUpDownRed);
			this.Controls.Add(this.labelParent);
			this.Controls.Add(this.comboBoxParent);
			this.Controls.Add(this.labelRequiredText);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ColumnAddEditItemView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add/Edit Column";
			this.Load += new System.EventHandler(this.AddEditItemView_Load);
			this.Activated += new System.EventHandler(this.AddEditItemView_Activated);
			this.Resize += new System.EventHandler(this.AddEditItemView_Resize);
			this.ResumeLayout(false);
		}
		#endregion
		
		#region Overriden Methods
		/// <summary>
		/// Has the controller fill the alignment choices, lays out the form, and makes the
		/// mapping-name box firstTextBox before SetFirstFocus runs. Exceptions are logged and
		/// swallowed.
		/// </summary>
		public override void AddEditItemView_Load(object sender, System.EventArgs e)
		{
			try
			{
				bool blnReturnValue = false;
				if(this.addEditItemController != null)
				{
					this.addEditItemController.LoadColumnAlignmentComboBox(this.comboBoxParent);
				}
				// load any UI objects for this form
				blnReturnValue = SetText("Column");
				// Set Locations of UI objects for this form
				SetLocation();
				firstTextBox = this.textBoxName;
				AddEditItemView_Resize(sender, e);
				// set first focus for the form
				SetFirstFocus();
			}
			catch(Exception err)
			{
				errorLogger.LogError(MODULENAME,"AddEditItemView_Load()", err.Message, err.StackTrace, err);
			}
		}


		/// <summary>
		/// Keeps the buttons at the bottom right with the required note one margin above them. The
		/// rows stack from the top, with labels shifted down by labelOffset and each input
		/// stretched to one margin from the right edge. Each line reads positions set above it, so
		/// the order matters.
		/// </summary>
		public override void AddEditItemView_Resize(object sender, System.EventArgs e)
		{
			// "Esc" cancel button 
			buttonCancel.Left = this.ClientSize.Width - margin - buttonCancel.Width;
			buttonCancel.Top = this.ClientSize.Height - margin - buttonCancel.Height;

			// OK button 
			buttonOK.Left = buttonCancel.Left - margin - buttonOK.Width;
			buttonOK.Top = buttonCancel.Top;

			// "pictureButton" Picture button if it exists
			if(this.buttonPicture != null)
			{
				// When present, the picture button is placed one margin plus the OK button's width
				// to the left of OK.
				buttonPicture.Left = buttonOK.Left - margin - buttonOK.Width;
				buttonPicture.Top = this.ClientSize.Height - margin - buttonPicture.Height;
			}

			// "Required Field" Text Label
			labelRequiredText.Left = margin; 
			labelRequiredText.Top = buttonOK.Top - margin - labelRequiredText.Height;

			// "Name" Label
			labelNameRequired.Left = margin;
			labelNameRequired.Top = margin;

			labelName.Left = labelNameRequired.Left + margin;
			labelName.Top = margin + labelOffset;

			// "Name" Text box
			textBoxName.Left = labelName.Left + labelName.Width + margin; 
			textBoxName.Top = margin;
			textBoxName.Width = this.ClientSize.Width - margin - textBoxName.Left;

			// "DisplayName" Label
			labelDisplayName.Left = labelName.Left;
			labelDisplayName.Top = labelName.Top + labelName.Height + margin + labelOffset;

			// "DisplayName" Text box
			textBoxDisplayName.Left = labelDisplayName.Left + labelDisplayName.Width + margin; 
			textBoxDisplayName.Top = textBoxName.Top + textBoxName.Height + margin;
			textBoxDisplayName.Width = this.ClientSize.Width - margin - textBoxDisplayName.Left;

			// "Parent" Label
			labelParent.Left = labelName.Left;
			labelParent.Top = labelDisplayName.Top + labelDisplayName.Height + margin + labelOffset;

			// "Parent" Combo box
			comboBoxParent.Left = labelParent.Left + labelParent.Width + margin; 
			comboBoxParent.Top = textBoxDisplayName.Top + textBoxDisplayName.Height + margin;
			comboBoxParent.Width = this.ClientSize.Width - margin - comboBoxParent.Left;
		}

		#endregion

		#region Control Event Handlers


		/// <summary>
		/// Selects the whole number when the field is entered, so typing replaces it; a value of
		/// 120, for instance, selects three characters.
		/// </summary>
		private void numericUpDownRed_Enter(object sender, System.EventArgs e)
		{
			if(this.numericUpDownRed != null)
			{
				numericUpDownRed.Select(0,numericUpDownRed.Value.ToString().Length);
			}
		}
		#endregion

		#region Overrideable Methods

		/// <summary>
		/// Always returns true, and with no row the controls stay blank. The width must be an
		/// integer from 0 to 1000, the range set in InitializeComponent, or assigning Value throws.
		/// The alignment is selected by its text.
		/// </summary>
		public override bool SetData()
		{
			bool blnReturnValue = true;
			Columns objColumn = new Columns();

			if(currentDataRow != null)
			{
				// Set data from the current data row
				textBoxName.Text = currentDataRow[objColumn.FIELD_COLUMNMAPPINGNAME].ToString();
				textBoxDisplayName.Text = currentDataRow[objColumn.FIELD_COLUMNNAME].ToString();
				numericUpDownRed.Value = (decimal)Convert.ToInt32(currentDataRow[objColumn.FIELD_COLUMNWIDTH].ToString());
				comboBoxParent.SelectedItem = (object)currentDataRow[objColumn.FIELD_COLUMNALIGNMENT].ToString();
			}
			objColumn = null;
			return blnReturnValue;
		}

		#endregion
	}
}
