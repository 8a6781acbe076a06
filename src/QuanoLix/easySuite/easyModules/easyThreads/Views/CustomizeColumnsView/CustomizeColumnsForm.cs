/*
 * Edits a chart grid's column name, width and alignment one column at a time, while
 * CustomizeColumnsFormController holds the column data and the current column index. On load the
 * form places itself, initializes the controller and shows the current column, or moves to the
 * next column if the current one is not visible. It then lays out its controls. Each field edit is
 * written straight into the controller. Apply copies the controller's columns to the grid and
 * marks the chart dirty, and OK does the same before closing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.CustomizeColumnsController;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.CustomizeColumnsView {
	/// <summary>
	/// Summary description for CustomizeColumnsForm.
	/// </summary>
	public class CustomizeColumnsForm : Form {
		public Label labelName;
		public TextBox textBoxName;
		public Label labelWidth;
		public Label labelAlignment;
		public ComboBox comboBoxAlignment;
		public NumericUpDown numericUpDownWidth;
		public Button buttonPreviousColumn;
		public Button buttonNextColumn;
		public Button buttonOK;
		public Button buttonCancel;
		public Button buttonApply;
		public Panel panelLine1;
		public Button buttonResetToDefault;
		/// <summary>
		/// Stays null when the parameterless constructor is used, so buttonApply_Click checks it
		/// before marking the chart dirty.
		/// </summary>
		public IChartView currentChart;
		/// <summary>
		/// Read only by _SetLocation: the form is centred in this form's client area, or placed at
		/// (50, 50) when it is null.
		/// </summary>
		public Form mdiParent;
		public CustomizeColumnsFormController customizeColumnsFormController;
		/// <summary>
		/// Pixel gaps that Form_Resize keeps between the controls and the client edges.
		/// </summary>
		public int heightMargin = 8, widthMargin = 8;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Passed to every LogError call to name where the error came from.
		/// </summary>
		private const string MODULENAME = "CustomizeColumnsForm.cs";
		public ErrorLogger errorLogger = new ErrorLogger();

		/// <summary>
		/// The controller is built without a chart here, and currentChart stays null.
		/// </summary>
		public CustomizeColumnsForm() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			customizeColumnsFormController = new CustomizeColumnsFormController();
		}

		public CustomizeColumnsForm(IChartView currentchart) {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			currentChart = currentchart;
			// The form and its controller share the same chart reference.
			customizeColumnsFormController = new CustomizeColumnsFormController(currentchart);
		}

		public CustomizeColumnsForm(IChartView currentchart, Form mdiparent) {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();


			currentChart = currentchart;
			mdiParent = mdiparent;
			customizeColumnsFormController = new CustomizeColumnsFormController(currentchart);
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Child components are disposed only on an explicit Dispose, not from a finalizer.
			if( disposing ) {
				if ( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		public void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomizeColumnsForm));
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.labelWidth = new System.Windows.Forms.Label();
			this.labelAlignment = new System.Windows.Forms.Label();
			this.comboBoxAlignment = new System.Windows.Forms.ComboBox();
			this.numericUpDownWidth = new System.Windows.Forms.NumericUpDown();
			this.buttonPreviousColumn = new System.Windows.Forms.Button();
			this.buttonNextColumn = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonApply = new System.Windows.Forms.Button();
			this.buttonResetToDefault = new System.Windows.Forms.Button();
			this.panelLine1 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownWidth)).BeginInit();
			this.SuspendLayout();
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(8, 7);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(40, 23);
			this.labelName.TabIndex = 0;
			this.labelName.Text = "Name:";
			// 
			// textBoxName
			// 
			this.textBoxName.HideSelection = false;
			this.textBoxName.Location = new System.Drawing.Point(56, 8);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(360, 20);
			this.textBoxName.TabIndex = 1;
			this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
			// 
			// labelWidth
			// 
			this.labelWidth.Location = new System.Drawing.Point(8, 40);
			this.labelWidth.Name = "labelWidth";
			this.labelWidth.Size = new System.Drawing.Size(40, 16);
			this.labelWidth.TabIndex = 2;
			this.labelWidth.Text = "Width:";
			// 
			// labelAlignment
			// 
			this.labelAlignment.Location = new System.Drawing.Point(232, 40);
			this.labelAlignment.Name = "labelAlignment";
			this.labelAlignment.Size = new System.Drawing.Size(64, 16);
			this.labelAlignment.TabIndex = 3;
			this.labelAlignment.Text = "Alignment:";
			// 
			// comboBoxAlignment
			// 
			this.comboBoxAlignment.Items.AddRange(new object[] {
                                                                   "Left",
                                                                   "Center",
                                                                   "Right"});
			this.comboBoxAlignment.Location = new System.Drawing.Point(296, 40);
			this.comboBoxAlignment.Name = "comboBoxAlignment";
			this.comboBoxAlignment.Size = new System.Drawing.Size(120, 21);
			this.comboBoxAlignment.TabIndex = 4;
			this.comboBoxAlignment.SelectedIndexChanged += new System.EventHandler(this.comboBoxAlignment_SelectedIndexChanged);
			// 
			// numericUpDownWidth
			// 
			this.numericUpDownWidth.Location = new System.Drawing.Point(56, 38);
			this.numericUpDownWidth.Maximum = new System.Decimal(new int[] {
                                                                               500,
                                                                               0,
                                                                               0,
                                                                               0});
			this.numericUpDownWidth.Name = "numericUpDownWidth";
			this.numericUpDownWidth.Size = new System.Drawing.Size(72, 20);
			this.numericUpDownWidth.TabIndex = 5;
			this.numericUpDownWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericUpDownWidth.ValueChanged += new System.EventHandler(this.numericUpDownWidth_ValueChanged);
			this.numericUpDownWidth.Leave += new System.EventHandler(this.numericUpDownWidth_ValueChanged);
			this.numericUpDownWidth.LostFocus += new System.EventHandler(this.numericUpDownWidth_ValueChanged);
			// 
			// buttonPreviousColumn
			// 
			this.buttonPreviousColumn.Location = new System.Drawing.Point(8, 72);
			this.buttonPreviousColumn.Name = "buttonPreviousColumn";
			this.buttonPreviousColumn.Size = new System.Drawing.Size(112, 24);
			this.buttonPreviousColumn.TabIndex = 6;
			this.buttonPreviousColumn.Text = "&Previous Column";
			this.buttonPreviousColumn.Click += new System.EventHandler(this.buttonPreviousColumn_Click);
			// 
			// buttonNextColumn
			// 
			this.buttonNextColumn.Location = new System.Drawing.Point(128, 72);
			this.buttonNextColumn.Name = "buttonNextColumn";
			this.buttonNextColumn.Size = new System.Drawing.Size(112, 24);
			this.buttonNextColumn.TabIndex = 7;
			this.buttonNextColumn.Text = "&Next Column";
			this.buttonNextColumn.Click += new System.EventHandler(this.buttonNextColumn_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(208, 112);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(64, 23);
			this.buttonOK.TabIndex = 8;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(280, 112);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(64, 23);
			this.buttonCancel.TabIndex = 9;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonApply
			// 
			this.buttonApply.Location = new System.Drawing.Point(352, 112);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.Size = new System.Drawing.Size(64, 23);
			this.buttonApply.TabIndex = 10;
			this.buttonApply.Text = "&Apply";
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// buttonResetToDefault
			// 
			this.buttonResetToDefault.Location = new System.Drawing.Point(8, 112);
			this.buttonResetToDefault.Name = "buttonResetToDefault";
			this.buttonResetToDefault.Size = new System.Drawing.Size(168, 24);
			this.buttonResetToDefault.TabIndex = 11;
			this.buttonResetToDefault.Text = "&Reset All Columns To Default";
			this.buttonResetToDefault.Click += new System.EventHandler(this.buttonResetToDefault_Click);
			// 
			// panelLine1
			// 
			this.panelLine1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.panelLine1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelLine1.Enabled = false;
			this.panelLine1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.panelLine1.Location = new System.Drawing.Point(8, 104);
			this.panelLine1.Name = "panelLine1";
			this.panelLine1.Size = new System.Drawing.Size(408, 4);
			this.panelLine1.TabIndex = 12;
			// 
			// CustomizeColumnsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(424, 142);
			this.Controls.Add(this.panelLine1);
			this.Controls.Add(this.buttonResetToDefault);
			this.Controls.Add(this.buttonApply);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonNextColumn);
			this.Controls.Add(this.buttonPreviousColumn);
			this.Controls.Add(this.numericUpDownWidth);
			this.Controls.Add(this.comboBoxAlignment);
			this.Controls.Add(this.labelAlignment);
			this.Controls.Add(this.labelWidth);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelName);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "CustomizeColumnsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Customize Columns";
			this.Load += new System.EventHandler(this.Form_Load);
			this.Resize += new System.EventHandler(this.Form_Resize);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownWidth)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The order matters: the controller must be initialized before any field is read, and
		/// layout runs last. Any exception is logged rather than thrown.
		/// </summary>
		public virtual void Form_Load(System.Object sender, System.EventArgs e) {
			try {
				// _SetLocation
				_SetLocation();


				if(customizeColumnsFormController!=null) {
					customizeColumnsFormController.Initialize();

					// setFormField
					if(!customizeColumnsFormController.isVisibleColumn(customizeColumnsFormController.currentColumnIndex)) {
						// The Next handler returns early if its button is hidden or disabled, and
						// then the fields are not filled.
						buttonNextColumn_Click(sender, e);
					} else {
						SetFormField();
					}
				}

				Form_Resize(sender, e);
			} catch(Exception _error) {
				// Log Error
				errorLogger.LogError(MODULENAME, "Form_Load()", _error.Message, _error.StackTrace, _error);
			}
		}

		/// <summary>
		/// Positions are measured from the client size, so the layout follows any resize. With the
		/// designer's 424x142 client size and 8-pixel margins, textBoxName gets Left 56 and Width
		/// 424-8-56 = 360, Apply gets Left 352 and Top 142-8-23 = 111, and Cancel and OK step left
		/// to 280 and 208.
		/// </summary>
		public virtual void Form_Resize(System.Object sender, System.EventArgs e) {
			try {
				// labelName
				labelName.Left = widthMargin;
				labelName.Top = heightMargin;

				// textBoxName
				textBoxName.Left = labelName.Left + labelName.Width + widthMargin;
				textBoxName.Top = heightMargin;
				textBoxName.Width = this.ClientSize.Width - widthMargin - textBoxName.Left;

				// labelWidth
				labelWidth.Left = widthMargin;
				labelWidth.Top = textBoxName.Top + textBoxName.Height + heightMargin;

				// numericUpDownWidth
				numericUpDownWidth.Left = textBoxName.Left;
				numericUpDownWidth.Top = textBoxName.Top + textBoxName.Height + heightMargin;

				// labelAlignment
				labelAlignment.Left = this.ClientSize.Width / 2;
				labelAlignment.Top = numericUpDownWidth.Top;

				// comboBoxAlignment
				comboBoxAlignment.Left = labelAlignment.Left + labelAlignment.Width + widthMargin;
				comboBoxAlignment.Top = numericUpDownWidth.Top;
				comboBoxAlignment.Width = this.ClientSize.Width - widthMargin - comboBoxAlignment.Left;

				// buttonApply
				buttonApply.Top = this.ClientSize.Height - heightMargin - buttonApply.Height;
				buttonApply.Left = this.ClientSize.Width - widthMargin - buttonApply.Width;

				// buttonCancel
				buttonCancel.Top = buttonApply.Top;
				buttonCancel.Left = buttonApply.Left - widthMargin - buttonCancel.Width;

				// buttonOK
				buttonOK.Top = buttonCancel.Top;
				buttonOK.Left = buttonCancel.Left - widthMargin - buttonOK.Width;

				// buttonResetToDefault
				buttonResetToDefault.Top = buttonOK.Top;
				buttonResetToDefault.Left = widthMargin;

				// panelLine1
				panelLine1.Left = widthMargin;
				// The separator and the navigation row stack upward from the bottom buttons: panel
				// Top 111-8-4 = 99, then the navigation buttons at 99-8-24 = 67.
				panelLine1.Top = buttonApply.Top - heightMargin - panelLine1.Height;
				panelLine1.Width = this.ClientSize.Width - widthMargin - panelLine1.Left;

				// buttonPreviousColumn
				buttonPreviousColumn.Top = panelLine1.Top - heightMargin - buttonPreviousColumn.Height;
				buttonPreviousColumn.Left = widthMargin;

				// buttonNextColumn
				buttonNextColumn.Top = buttonPreviousColumn.Top;
				buttonNextColumn.Left = buttonPreviousColumn.Left + buttonPreviousColumn.Width + widthMargin;
			} catch(Exception _error) {
				// Log Error
				errorLogger.LogError(MODULENAME, "Form_Resize()", _error.Message, _error.StackTrace, _error);
			}
		}

		/// <summary>
		/// This handler, like the width and alignment handlers, can also fire when SetFormField
		/// assigns a value, which writes the loaded value back into the controller.
		/// </summary>
		public virtual void textBoxName_TextChanged(object sender, System.EventArgs e) {
			if(customizeColumnsFormController!=null) {
				customizeColumnsFormController.SetField_Name(textBoxName.Text);
				customizeColumnsFormController.SetCurrentColumn(customizeColumnsFormController.currentColumnIndex, false);
			}
		}

		/// <summary>
		/// Wired to ValueChanged, Leave and LostFocus, so a width typed into the spinner is stored
		/// even if ValueChanged has not fired yet.
		/// </summary>
		public virtual void numericUpDownWidth_ValueChanged(object sender, System.EventArgs e) {
			if(customizeColumnsFormController!=null) {
				customizeColumnsFormController.SetField_Width(Convert.ToInt32(numericUpDownWidth.Value));
				customizeColumnsFormController.SetCurrentColumn(customizeColumnsFormController.currentColumnIndex, false);
			}
		}

		public virtual void comboBoxAlignment_SelectedIndexChanged(object sender, System.EventArgs e) {
			// The handler skips the call when nothing is selected, so no null reaches ToString.
			if(( customizeColumnsFormController != null )  &&  ( comboBoxAlignment != null )  &&  ( comboBoxAlignment.SelectedItem != null )) {
				customizeColumnsFormController.SetField_Alignment(comboBoxAlignment.SelectedItem.ToString());
				customizeColumnsFormController.SetCurrentColumn(customizeColumnsFormController.currentColumnIndex, false);
			}
		}

		/// <summary>
		/// The guard lets Form_Load call this handler directly without moving past a disabled end.
		/// </summary>
		public virtual void buttonPreviousColumn_Click(object sender, System.EventArgs e) {
			// do not anything if the button is disabled.
			if(!buttonPreviousColumn.Visible  ||  !buttonPreviousColumn.Enabled)	return;

			int columnIndex;	

			if(customizeColumnsFormController!=null) {
				columnIndex = customizeColumnsFormController.GetPreviousColumnIndex();
				customizeColumnsFormController.SetCurrentColumn(columnIndex, false);
			}

			// setFormField
			SetFormField();
		}

		public virtual void buttonNextColumn_Click(object sender, System.EventArgs e) {
			// do not anything if the button is disabled.
			if(!buttonNextColumn.Visible  ||  !buttonNextColumn.Enabled)	return;

			int columnIndex;

			if(customizeColumnsFormController!=null) {
				columnIndex = customizeColumnsFormController.GetNextColumnIndex();
				// Next passes true here, where Previous passes false.
				customizeColumnsFormController.SetCurrentColumn(columnIndex, true);
			}

			// setFormField
			SetFormField();
		}

		/// <summary>
		/// Cancel closes without calling SetDataGridColumns, so field edits reach the grid only
		/// through Apply or OK.
		/// </summary>
		public virtual void buttonOK_Click(object sender, System.EventArgs e) {
			buttonApply_Click(sender, e);

			this.Close();
		}

		public virtual void buttonCancel_Click(object sender, System.EventArgs e) {
			this.Close();
		}

		public virtual void buttonApply_Click(object sender, System.EventArgs e) {
			// Set DataGrid
			if(customizeColumnsFormController != null) {
				customizeColumnsFormController.SetDataGridColumns();
			}

			// SetAllDirtyFlag
			if(currentChart != null) { 
				// Runs after the grid columns are set, so the redraw uses the new columns.
				currentChart.SetAllDirtyFlag(true);
			}
		}

		public virtual void buttonResetToDefault_Click(object sender, System.EventArgs e) {
			if(customizeColumnsFormController != null) {
				// Runs after the controller reset, so the fields show the restored values of the
				// current column.
				customizeColumnsFormController.ResetToDefault();
			}

			// SetFormField
			SetFormField();
		}

		public void SetFormField() {
			// The fields show the row of the grid's current column, found by its mapping name (the
			// list leaves out the grid's hidden columns). A column with no row keeps the old values.
			System.Data.DataRow currentRow = customizeColumnsFormController == null ? null : customizeColumnsFormController.findDataRow(customizeColumnsFormController.currentColumnMappingName);
			if(currentRow != null) {
				string columnName = currentRow[customizeColumnsFormController.columns.FIELD_COLUMNNAME].ToString();
				string columnWidth = currentRow[customizeColumnsFormController.columns.FIELD_COLUMNWIDTH].ToString();
				string columnAlignment = currentRow[customizeColumnsFormController.columns.FIELD_COLUMNALIGNMENT].ToString();

				SetFormField(columnName, columnWidth, columnAlignment);
			}
		}

		public void SetFormField(string columnName, string columnWidth, string columnAlignment) {
			this.textBoxName.Text = columnName;
			// A width that is not a number leaves the spinner unchanged. A number above 500 makes
			// the spinner show its range limit, because the value is clamped here.
			if(customizeColumnsFormController!=null && customizeColumnsFormController.isNumber(columnWidth)) {
				// Example: a stored width of "750" becomes Min(500, 750) = 500, and a negative
				// width rises to the spinner's minimum.
				this.numericUpDownWidth.Value = Math.Max(this.numericUpDownWidth.Minimum, Math.Min(this.numericUpDownWidth.Maximum, Convert.ToInt32(columnWidth)));
			}
			this.comboBoxAlignment.SelectedItem = columnAlignment;

			// setFormButtons
			EnableFormButtons();

			// refresh
			textBoxName.Refresh();
			numericUpDownWidth.Refresh();
			comboBoxAlignment.Refresh();

			// BringToFront
			this.BringToFront();
		}

		/// <summary>
		/// At the first visible column Previous is disabled, and at the last Next is disabled. A
		/// single visible column disables both, so the click handlers return early.
		/// </summary>
		public void EnableFormButtons() {
			if(customizeColumnsFormController!=null) {
				// previous
				if(customizeColumnsFormController.isFirstVisibleColumn(customizeColumnsFormController.currentColumnIndex)) {
					buttonPreviousColumn.Enabled = false;
				} else {
					buttonPreviousColumn.Enabled = true;
				}

				if(customizeColumnsFormController.isLastVisibleColumn(customizeColumnsFormController.currentColumnIndex)) {
					buttonNextColumn.Enabled = false;
				} else {
					buttonNextColumn.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Example: a parent client area of 800x600 and this form's 424x142 give Location
		/// ((800-424)/2, (600-142)/2) = (188, 229).
		/// </summary>
		public void _SetLocation() {
			if(mdiParent == null) {
				this.Location = new System.Drawing.Point(50, 50);
			}

			if(mdiParent != null) {
				int left = ( mdiParent.ClientSize.Width - this.ClientSize.Width ) / 2;
				int top = ( mdiParent.ClientSize.Height - this.ClientSize.Height ) / 2;
				this.Location = new System.Drawing.Point(left, top);
			}
		}
	}
}
