/*
 * Shows a dialog for adding or editing a fabric line, with a name, a manufacturer, a parent line,
 * a description and a disabled last-updated box. Load fills both combo boxes from the controller.
 * When adding with a nonzero currentParentID, it preselects that manufacturer, then lays out the
 * form and sets focus. Every resize places the buttons at the bottom and stacks the label/control
 * rows from the top. SetData copies only the columns the row actually has, and picks combo entries
 * by name, so those picks work only once the combos hold the names. validateForm checks only the
 * name.
 */
using System;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditItemView
{
	/// <summary>
	/// The dialog for adding or editing a fabric line: its name, its manufacturer, the line it
	/// belongs to and a description. The caller reads the chosen values from the controls after OK.
	/// </summary>
	public class LineAddEditItemView : IAddEditItemView
	{
		private const string MODULENAME = "LineAddEditItemView.cs";

		#region Constructors

		/// <summary>
		/// datarow is the line being edited, or null when a line is added.
		/// </summary>
		public LineAddEditItemView(DataRow datarow, string mode, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();

			currentDataRow = datarow;
			// Any mode other than "add", in any letter case, opens the dialog in Edit mode; a null
			// mode throws on ToLower.
			if (mode.ToLower() == "add")
				currentMode = Mode.Add;
			else
				currentMode = Mode.Edit;

			mdiParent = mdiparent;
			currentModule = currentmodule;
			// The controller gets the raw mode string, not the parsed currentMode.
			addEditItemController = new LineAddEditItemController(datarow, mode, mdiparent, currentmodule);
		}

		/// <summary>
		/// The same, with the id of the line being edited.
		/// </summary>
		public LineAddEditItemView(DataRow datarow, string mode, int currentid, Form mdiparent, easyModule currentmodule)
			: this(datarow, mode, mdiparent, currentmodule)
		{
			// This runs after the chained constructor, so the controller built there never
			// receives the id.
			currentID = currentid;
		}

		#endregion

		#region Component Designer generated code
		public override void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(LineAddEditItemView));
			this.SuspendLayout();

			// labelNameRequired
			this.labelNameRequired = new System.Windows.Forms.Label();
			this.labelNameRequired.Name = "labelNameRequired";
			this.labelNameRequired.Size = new System.Drawing.Size(6, 17);
			this.labelNameRequired.Text = "*";
			this.labelNameRequired.ForeColor = System.Drawing.Color.Red;
			// labelName
			this.labelName = new System.Windows.Forms.Label();
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(80, 17);
			this.labelName.Text = "Name:";
			// textBoxName
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(240, 20);
			this.textBoxName.TabIndex = 1;
			// labelFabricManufacturer
			this.labelFabricManufacturer = new System.Windows.Forms.Label();
			this.labelFabricManufacturer.Name = "labelFabricManufacturer";
			this.labelFabricManufacturer.Size = new System.Drawing.Size(80, 17);
			this.labelFabricManufacturer.Text = "Manufacturer:";
			// comboBoxFabricManufacturer
			this.comboBoxFabricManufacturer = new System.Windows.Forms.ComboBox();
			this.comboBoxFabricManufacturer.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxFabricManufacturer.Name = "comboBoxFabricManufacturer";
			this.comboBoxFabricManufacturer.Size = new System.Drawing.Size(240, 21);
			this.comboBoxFabricManufacturer.TabIndex = 2;
			// labelParent
			this.labelParent = new System.Windows.Forms.Label();
			this.labelParent.Name = "labelParent";
			this.labelParent.Size = new System.Drawing.Size(80, 17);
			this.labelParent.Text = "Parent:";
			// comboBoxParent
			this.comboBoxParent = new System.Windows.Forms.ComboBox();
			this.comboBoxParent.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxParent.Name = "comboBoxParent";
			this.comboBoxParent.Size = new System.Drawing.Size(240, 21);
			this.comboBoxParent.TabIndex = 3;
			// labelDescription
			this.labelDescription = new System.Windows.Forms.Label();
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(80, 17);
			this.labelDescription.Text = "Description:";
			// textBoxDescription
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxDescription.Size = new System.Drawing.Size(240, 40);
			this.textBoxDescription.TabIndex = 4;
			// labelLastUpdated
			this.labelLastUpdated = new System.Windows.Forms.Label();
			this.labelLastUpdated.Name = "labelLastUpdated";
			this.labelLastUpdated.Size = new System.Drawing.Size(80, 17);
			this.labelLastUpdated.Text = "Last Updated:";
			// textBoxLastUpdated
			this.textBoxLastUpdated = new System.Windows.Forms.TextBox();
			this.textBoxLastUpdated.Name = "textBoxLastUpdated";
			this.textBoxLastUpdated.Size = new System.Drawing.Size(240, 20);
			this.textBoxLastUpdated.Enabled = false;
			// labelRequiredText
			this.labelRequiredText = new System.Windows.Forms.Label();
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
			this.labelRequiredText.Text = "* Required Field";
			this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
			// buttonOK
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 5;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// buttonCancel
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 6;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// LineAddEditItemView
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(350, 230);
			this.Controls.Add(this.labelNameRequired);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelFabricManufacturer);
			this.Controls.Add(this.comboBoxFabricManufacturer);
			this.Controls.Add(this.labelParent);
			this.Controls.Add(this.comboBoxParent);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.textBoxDescription);
			this.Controls.Add(this.labelLastUpdated);
			this.Controls.Add(this.textBoxLastUpdated);
			this.Controls.Add(this.labelRequiredText);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "LineAddEditItemView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add/Edit Line";
			this.Load += new System.EventHandler(this.AddEditItemView_Load);
			this.Activated += new System.EventHandler(this.AddEditItemView_Activated);
			this.Resize += new System.EventHandler(this.AddEditItemView_Resize);
			this.ResumeLayout(false);
		}
		#endregion

		#region Load, Resize

		public override void AddEditItemView_Load(object sender, System.EventArgs e)
		{
			try
			{
				// The combos are filled first because the selections below and in SetData search
				// their Items by name.
				addEditItemController.LoadFabricManufacturerComboBox(this.comboBoxFabricManufacturer);
				addEditItemController.LoadParentLineComboBox(this.comboBoxParent);

				// A new line defaults its manufacturer to the one the caller was showing.
				if (currentMode == Mode.Add && currentParentID != 0)
				{
					// currentParentID is used as a manufacturer id here; if its name is not
					// listed, the DropDownList combo keeps no selection.
					string manufacturerName = addEditItemController.GetManufacturerName(currentParentID);
					if (comboBoxFabricManufacturer.Items.Contains(manufacturerName))
					{
						comboBoxFabricManufacturer.SelectedItem = manufacturerName;
					}
				}

				SetText("Line");
				SetLocation();

				this.firstTextBox = this.textBoxName;
				// Positions are set only in the Resize handler, so it is called once here to lay
				// out the form before it is shown.
				AddEditItemView_Resize(sender, e);
				SetFirstFocus();
			}
			catch (Exception ex)
			{
				// The exception is logged and not rethrown, so the dialog still opens with
				// whatever was set before the failure.
				errorLogger.LogError(MODULENAME, "AddEditItemView_Load()", ex.Message, ex.StackTrace, ex);
			}
		}

		/// <summary>
		/// Rows of label and control from the top, the description taking the height left above
		/// the last-updated row, the required note and the buttons.
		/// </summary>
		public override void AddEditItemView_Resize(object sender, System.EventArgs e)
		{
			this.buttonCancel.Left = this.ClientSize.Width - this.margin - this.buttonCancel.Width;
			this.buttonCancel.Top = this.ClientSize.Height - this.margin - this.buttonCancel.Height;
			this.buttonOK.Left = this.buttonCancel.Left - this.margin - this.buttonOK.Width;
			this.buttonOK.Top = this.buttonCancel.Top;

			this.labelNameRequired.Left = this.margin;
			this.labelNameRequired.Top = this.margin;

			// If margin were 8, this gives 8+8+80+8 = 104, and controlWidth on the 350-wide client
			// is 350-8-104 = 238.
			int controlLeft = this.labelNameRequired.Left + this.margin + this.labelName.Width + this.margin;
			int controlWidth = this.ClientSize.Width - this.margin - controlLeft;
			int top = this.margin;

			Control[,] rows = new Control[,] {
				{ this.labelName, this.textBoxName },
				{ this.labelFabricManufacturer, this.comboBoxFabricManufacturer },
				{ this.labelParent, this.comboBoxParent },
				{ this.labelDescription, this.textBoxDescription } };

			for (int i = 0; i < rows.GetLength(0); i++)
			{
				// Labels sit one margin right of the asterisk column; labelOffset moves them down
				// to line up with the control's text.
				rows[i, 0].Left = this.labelNameRequired.Left + this.margin;
				rows[i, 0].Top = top + this.labelOffset;
				rows[i, 1].Left = controlLeft;
				rows[i, 1].Top = top;
				rows[i, 1].Width = controlWidth;
				if (rows[i, 1] == this.textBoxDescription)
				{
					// The description fills the space between its top and the rows below it, with
					// a floor of 20. With margin 8, default 23-high buttons and the designer
					// heights, buttonOK.Top is 199 and the description starts at 94. That gives
					// 199-8-17-8-20-8-94 = 44.
					this.textBoxDescription.Height = Math.Max(20, this.buttonOK.Top - this.margin - this.labelRequiredText.Height - this.margin
						- this.textBoxLastUpdated.Height - this.margin - top);
				}
				// The next row starts below the control rather than the label, so the
				// description's new height pushes the last-updated row down.
				top = rows[i, 1].Top + rows[i, 1].Height + this.margin;
			}

			// The last-updated row goes where the loop stopped, directly below the description.
			this.labelLastUpdated.Left = this.labelName.Left;
			this.labelLastUpdated.Top = top + this.labelOffset;
			this.textBoxLastUpdated.Left = controlLeft;
			this.textBoxLastUpdated.Top = top;
			this.textBoxLastUpdated.Width = controlWidth;

			this.labelRequiredText.Left = this.margin;
			this.labelRequiredText.Top = this.textBoxLastUpdated.Top + this.textBoxLastUpdated.Height + this.margin;
		}

		#endregion

		#region SetData, validateForm

		/// <summary>
		/// Shows the line being edited: its name, manufacturer, parent line, description and the
		/// time it was last changed.
		/// </summary>
		public override bool SetData()
		{
			// The Lines instance is used only for its column names.
			Lines lines = new Lines();

			if (currentDataRow != null)
			{
				// Each column is checked first, so a row from a query lacking that column leaves
				// the control unchanged.
				if (currentDataRow.Table.Columns.Contains(lines.FIELD_LINENAME))
				{
					this.textBoxName.Text = currentDataRow[lines.FIELD_LINENAME].ToString();
				}
				if (currentDataRow.Table.Columns.Contains(lines.FIELD_LINEDESCRIPTION))
				{
					this.textBoxDescription.Text = currentDataRow[lines.FIELD_LINEDESCRIPTION].ToString();
				}
				if (currentDataRow.Table.Columns.Contains(lines.FIELD_LINELASTUPDATED))
				{
					this.textBoxLastUpdated.Text = currentDataRow[lines.FIELD_LINELASTUPDATED].ToString();
				}
				if (addEditItemController != null)
				{
					// The id is converted only after isNumber accepts its text; a DBNull value
					// prints as an empty string.
					if (currentDataRow.Table.Columns.Contains(lines.FIELD_LINEMANUFACTURERID) && addEditItemController.isNumber(currentDataRow[lines.FIELD_LINEMANUFACTURERID].ToString()))
					{
						string manufacturerName = addEditItemController.GetManufacturerName(Convert.ToInt32(currentDataRow[lines.FIELD_LINEMANUFACTURERID].ToString()));
						if (comboBoxFabricManufacturer.Items.Contains(manufacturerName))
						{
							comboBoxFabricManufacturer.SelectedItem = manufacturerName;
						}
					}
					if (currentDataRow.Table.Columns.Contains(lines.FIELD_LINEPARENTID) && addEditItemController.isNumber(currentDataRow[lines.FIELD_LINEPARENTID].ToString()))
					{
						// If several lines share this name, setting SelectedItem selects the first
						// matching entry.
						string parentName = addEditItemController.GetLineName(Convert.ToInt32(currentDataRow[lines.FIELD_LINEPARENTID].ToString()));
						if (comboBoxParent.Items.Contains(parentName))
						{
							comboBoxParent.SelectedItem = parentName;
						}
					}
				}
			}

			lines = null;
			// Returns true in every case; a null row leaves the controls as InitializeComponent
			// built them.
			return true;
		}

		/// <summary>
		/// A line needs a name.
		/// </summary>
		public override bool validateForm()
		{
			// Only the name is required; the manufacturer and parent may stay unselected.
			return validateRequiredText(this.textBoxName, "You must enter a Name.");
		}

		#endregion
	}
}
