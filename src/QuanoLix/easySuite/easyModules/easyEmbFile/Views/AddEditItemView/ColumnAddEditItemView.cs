/*
 * Shows a dialog for adding or editing one list column: a mapping name, a display name, a width
 * from 0 to 1000 and an alignment picked from a drop-down list. The constructor builds the
 * controls, keeps the data row and mode, and creates a ColumnAddEditItemController with the same
 * row and mode string. On Load the controller fills the alignment list, the base helpers set the
 * title and position, Resize lays out the controls once and focus goes to the mapping name.
 * SetData copies the row's four values into the controls, and the alignment can only be selected
 * once the list holds it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.AddEditItemController;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.AddEditItemView
{
    /// <summary>
    /// Dialog for adding or editing one list column: mapping name, display name, width and
    /// alignment.
    /// </summary>
    public class ColumnAddEditItemView : IAddEditItemView
    {
        #region Local Declarations
            private const string MODULENAME = "ColumnAddEditItemView.cs";
        #endregion Local Declarations

        #region Constructor
            /// <summary>
            /// InitializeComponent runs first so every control exists before any field or
            /// controller work touches the form.
            /// </summary>
            public ColumnAddEditItemView(DataRow datarow, string mode, easyModule currentmodule)
            {
                InitializeComponent();

                // Variable assignments
                currentDataRow = datarow;
                // The controller gets the raw mode string unchanged, while the view keeps only the
                // value GetMode derives from it.
                currentMode = GetMode(mode);
                currentModule = currentmodule;

                // Setup Controller
                addEditItemController = new ColumnAddEditItemController(datarow, mode, currentModule);
            }
        #endregion Constructor

        #region Initialization
            /// <summary>
            /// Every control is created before any property is set. The design-time locations are
            /// only a starting point, because Load calls Resize, which places everything again.
            /// </summary>
            public override void InitializeComponent()
            {
                System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ColumnAddEditItemView));

                labelNameRequired = new System.Windows.Forms.Label();
                labelName = new System.Windows.Forms.Label();
                textBoxName = new System.Windows.Forms.TextBox();
                labelDisplayName = new System.Windows.Forms.Label();
                textBoxDisplayName = new System.Windows.Forms.TextBox();
                labelRed = new System.Windows.Forms.Label();
                numericUpDownRed = new System.Windows.Forms.NumericUpDown();
                labelParent = new System.Windows.Forms.Label();
                comboBoxParent = new System.Windows.Forms.ComboBox();
                labelRequiredText = new System.Windows.Forms.Label();
                buttonOK = new System.Windows.Forms.Button();
                buttonCancel = new System.Windows.Forms.Button();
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
                this.numericUpDownRed.Enter += new System.EventHandler(this.numericUpDownRed_Enter);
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
                this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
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
                this.Load += new EventHandler(AddEditItemView_Load);
                this.Activated += new EventHandler(AddEditItemView_Activated);
                this.Resize += new EventHandler(AddEditItemView_Resize);
                this.ResumeLayout(false);

            }

            /// <summary>
            /// The alignment combo is filled before anything selects an entry in it, because a
            /// ComboBox cannot select a value it does not yet contain.
            /// </summary>
            public override void AddEditItemView_Load(Object sender, EventArgs e)
            {
                try
                {
                    bool itemFound = false;

                    // Without a controller the alignment list stays empty, so the alignment lookup
                    // in SetData can select nothing.
                    if(addEditItemController != null)
                        addEditItemController.LoadColumnAlignmentComboBox(this.comboBoxParent);

                    itemFound = SetText("Column");
                    SetLocation();

                    // firstTextBox must be set before SetFirstFocus reads it, and the direct
                    // Resize call lays the form out before any Resize event has fired.
                    firstTextBox = textBoxName;
                    AddEditItemView_Resize(sender, e);
                    SetFirstFocus();
                }
                catch(Exception exc)
                {
                    // Any failure is logged and swallowed, so the dialog still opens, possibly
                    // with an empty alignment list or the design-time layout.
                    errorLogger.LogError(MODULENAME, "AddEditItemView_Load()", exc.Message, exc.StackTrace, exc);
                }
            }

            /// <summary>
            /// Lays out bottom-up and right to left. Cancel sits in the bottom-right corner, OK
            /// sits to its left, and the inputs stretch to the right edge. This keeps the layout
            /// right after any resize.
            /// </summary>
            public override void AddEditItemView_Resize(Object sender, EventArgs e)
            {
                // Example with the 344x154 client area, a margin of 8 and standard 75x23 buttons:
                // Cancel lands at 261,123 and OK at 178,123.
                this.buttonCancel.Left = this.ClientSize.Width - margin - this.buttonCancel.Width;
                this.buttonCancel.Top = this.ClientSize.Height - margin - this.buttonCancel.Height;

                this.buttonOK.Left = this.buttonCancel.Left - margin - this.buttonOK.Width;
                this.buttonOK.Top = this.buttonCancel.Top;

                this.buttonPicture.Left = this.buttonOK.Left - margin - this.buttonOK.Width;
                this.buttonPicture.Top = this.ClientSize.Height - margin - this.buttonPicture.Height;


                this.labelRequiredText.Left = margin;
                // The required note sits one margin above the buttons, so in the example above its
                // top is 123 - 8 - 17 = 98.
                this.labelRequiredText.Top = this.buttonOK.Top - margin - this.labelRequiredText.Height;

                this.labelNameRequired.Left = margin;
                this.labelNameRequired.Top = margin;

                this.labelName.Left = this.labelNameRequired.Left + margin;
                // labelOffset moves each label down relative to its input so the label text lines
                // up with the input's text.
                this.labelName.Top = (margin + this.labelOffset);

                this.textBoxName.Left = this.labelName.Left + this.labelName.Width + margin;
                this.textBoxName.Top = margin;
                // The width runs from the box's left edge to the right margin, so widening the
                // form widens the box.
                this.textBoxName.Width = this.ClientSize.Width - margin - this.textBoxName.Left;

                this.labelDisplayName.Left = this.labelName.Left;
                this.labelDisplayName.Top = this.labelName.Top + this.labelName.Height + margin + this.labelOffset;

                this.textBoxDisplayName.Left = this.labelDisplayName.Left + this.labelDisplayName.Width + margin;
                // Inputs stack one margin below the input above them. With a margin of 8 and
                // 20-pixel text boxes, the display name starts at 36 and the alignment list at 64.
                this.textBoxDisplayName.Top = this.textBoxName.Top + this.textBoxName.Height + margin;
                this.textBoxDisplayName.Width = this.ClientSize.Width - margin - this.textBoxDisplayName.Left;

                this.labelParent.Left = this.labelName.Left;
                this.labelParent.Top = this.labelDisplayName.Top + this.labelDisplayName.Height + margin + this.labelOffset;

                this.comboBoxParent.Left = this.labelParent.Left + this.labelParent.Width + margin;
                this.comboBoxParent.Top = this.textBoxDisplayName.Top + this.textBoxDisplayName.Height + margin;
                this.comboBoxParent.Width = this.ClientSize.Width - margin - this.comboBoxParent.Left;

            }
        #endregion Initialization


        #region Event Handlers
            #region NumericUpDown
                /// <summary>
                /// Selects the whole shown value so typing replaces it instead of adding to it. For
                /// example, a value of 120 selects 3 characters.
                /// </summary>
                private void numericUpDownRed_Enter(System.Object sender, System.EventArgs e)
                {
                    // The whole shown value is selected, so typing replaces the width instead of
                    // adding digits to it.
                    if(this.numericUpDownRed != null)
                        this.numericUpDownRed.Select(0, this.numericUpDownRed.Value.ToString().Length);
                }
            #endregion NumericUpDown
        #endregion Event Handlers


        #region Implementation Specific
            /// <summary>
            /// In add mode there is no row, so the fields stay blank. This always reports success.
            /// </summary>
            public override bool SetData()
            {
                bool success = true;
                // The instance supplies only the column names used to index the row, and it is
                // released once the copy is done.
                Columns Columns = new Columns();

                // No row means add mode. Otherwise all four columns are read without checking that
                // they exist, so a row from a table missing any of them throws.
                if(currentDataRow != null)
                {
                    this.textBoxName.Text = currentDataRow[Columns.FIELD_COLUMNMAPPINGNAME].ToString();
                    this.textBoxDisplayName.Text = currentDataRow[Columns.FIELD_COLUMNNAME].ToString();
                    // The width is read as text. A non-numeric or empty value throws in
                    // Convert.ToInt32. A value outside 0..1000 throws when assigned, because the
                    // NumericUpDown Maximum is 1000.
                    this.numericUpDownRed.Value = (decimal)Convert.ToInt32(currentDataRow[Columns.FIELD_COLUMNWIDTH].ToString());
                    // The alignment is matched as a string against the combo items. If the stored
                    // text is not in the list, nothing is selected.
                    this.comboBoxParent.SelectedItem = currentDataRow[Columns.FIELD_COLUMNALIGNMENT].ToString();
                }

                Columns = null;

                return success;
            }
        #endregion Implementation Specific
    }
}
