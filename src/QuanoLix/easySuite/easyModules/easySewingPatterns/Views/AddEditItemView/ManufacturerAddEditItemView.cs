/*
 * Builds a dialog for adding or editing one manufacturer, with a required name, a website URL, a
 * multi-line description, and OK and Cancel buttons. The constructor creates the controls first
 * and then stores the row, mode, main window and module. It also creates a
 * ManufacturerAddEditItemController from the same row, mode and parent. SetFields copies three
 * columns of the row into the text boxes. The resize handler places every control from the current
 * client size. ValidateForm turns down a blank name.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;


namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditItemView
{

	/// <summary>
	/// Summary description for AddEditItemView.
	/// </summary>
	public class ManufacturerAddEditItemView : IAddEditItemView
	{
		private const string MODULENAME = "ManufacturerAddEditItemView.cs";

		// CONSTRUCTORS

		/// <summary>
        /// The construcotr for this class.
		/// </summary>
			public
            ManufacturerAddEditItemView( DataRow datarow, string mode, Form mdiparent, easyModule currentmodule )
                : base()
		{
            // The controls are created before anything else is stored, so they already exist when
            // SetMode runs and when later calls fill them.
            InitializeComponent();
			currentDataRow = datarow;
            SetMode( mode );
            mdiParent = mdiparent;
            itemName = "Manufacturer";
            currentModule = currentmodule;
            // The controller is given the same row, mode and main window as this view, so both
            // work on the same record.
            addEditItemController = new ManufacturerAddEditItemController( datarow, mode, mdiparent, currentModule );
        }

        /// <summary>
        /// This method is used to initialize the form's view controls.
        /// </summary>
        public override void InitializeComponent()
        {
            ResourceManager resources = new ResourceManager(typeof(ManufacturerAddEditItemView));

            this.labelUrl = new Label();
            this.textBoxUrl = new TextBox();
            this.labelNameRequired = new Label();
            this.labelName = new Label();
            this.textBoxName = new TextBox();
            this.labelDescription = new Label();
            this.textBoxDescription = new TextBox();
            this.labelRequiredText = new Label();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();

            // Required labels
            this.labelNameRequired.Location = new Point( 2, 10 );
            this.labelNameRequired.Name = "labelNameRequired";
            this.labelNameRequired.Size = new Size( 6, 17 );
            this.labelNameRequired.TabIndex = 0;
            this.labelNameRequired.Text = "*";
            this.labelNameRequired.ForeColor = Color.Red;
            this.labelNameRequired.Visible = true;

            this.labelName.Location = new Point( 8, 10 );
            this.labelName.Name = "labelName";
            this.labelName.Size = new Size(80, 17);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name:";
            this.labelName.Visible = true;

            this.textBoxName.Location = new Point( 88, 8 );
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new Size( 240, 20 );
            this.textBoxName.TabIndex = 1;
            this.textBoxName.Text = "";
            this.textBoxName.Visible = true;

            this.labelUrl.Location = new Point( 8, 36 );
            this.labelUrl.Name = "labelUrl";
            this.labelUrl.Size = new Size(80, 17);
            this.labelUrl.TabIndex = 2;
            this.labelUrl.Text = "Website URL:";
            this.labelUrl.Visible = true;

            this.textBoxUrl.Location = new Point( 88, 36 );
            this.textBoxUrl.Name = "textBoxUrl";
            this.textBoxUrl.Size = new Size( 240, 20 );
            this.textBoxUrl.TabIndex = 3;
            this.textBoxUrl.Text = "";
            this.textBoxUrl.Visible = true;

            this.labelDescription.Location = new Point( 8, 64 );
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new Size( 80, 17 );
            this.labelDescription.TabIndex = 4;
            this.labelDescription.Text = "Description:";
            this.labelDescription.Visible = true;

            this.textBoxDescription.Location = new Point( 88, 64 );
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxDescription.Size = new System.Drawing.Size( 240, 40 );
            this.textBoxDescription.TabIndex = 5;
            this.textBoxDescription.Text = "";
            this.textBoxDescription.Visible = true;
            
			this.labelRequiredText.Location = new Point(2, 130);
			this.labelRequiredText.Name = "labelRequiredText";
            this.labelRequiredText.Size = new Size(100, 17);
			this.labelRequiredText.TabIndex = 6;
            this.labelRequiredText.Text = "* Required Field";
			this.labelRequiredText.ForeColor = Color.Red;
			this.labelRequiredText.Visible = true;

			this.buttonOK.Location = new Point(176, 120);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 6;
			this.buttonOK.Text = "&OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);

            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new Point( 256, 120 );
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click +=
				new System.EventHandler(this.buttonCancel_Click);

			this.AutoScaleBaseSize = new Size(5, 13);
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(450, 250);
			this.Controls.Add(this.labelNameRequired);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelUrl);
			this.Controls.Add(this.textBoxUrl);
            this.Controls.Add( this.labelDescription );
            this.Controls.Add( this.textBoxDescription );
			this.Controls.Add(this.labelRequiredText);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = (( Icon )( resources.GetObject( "$this.Icon" ) ) );
			this.Name = "ManufacturerAddEditItemView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add/Edit Manufacturer";
			this.Load += new System.EventHandler(this.AddEditItemView_Load);
			this.Activated += new System.EventHandler(this.AddEditItemView_Activated);
			this.Resize += new System.EventHandler(this.AddEditItemView_Resize);
			this.ResumeLayout(false);
		}
        /// <summary>
        /// This method resizes the controls on the form.
        /// </summary>
        public override void AddEditItemView_Resize( object sender, System.EventArgs e )
        {
            // Cancel is anchored a margin in from the bottom-right corner, and OK sits one margin
            // to its left.
            this.buttonCancel.Left = this.ClientSize.Width - margin - this.buttonCancel.Width;
            this.buttonCancel.Top = this.ClientSize.Height - margin - this.buttonCancel.Height;
            // Worked example: on the 450-wide starting client, with the standard 75-pixel button
            // width, Cancel's left edge is 375 minus margin and OK's left edge is 300 minus twice
            // margin.
            this.buttonOK.Left = this.buttonCancel.Left - margin - this.buttonOK.Width;
            this.buttonOK.Top = this.buttonCancel.Top;
            this.labelRequiredText.Left = margin;
            // The required-field note sits one margin above the button row, and the description
            // box is sized down to it.
            this.labelRequiredText.Top = this.buttonOK.Top - margin - this.labelRequiredText.Height;

            // Set up the labels
            this.labelNameRequired.Left = margin;
            // The red asterisk starts the name row at one margin from the top-left corner.
            this.labelNameRequired.Top = margin;

            this.labelName.Left = this.labelNameRequired.Left + margin;
            // Each label sits labelOffset lower than the text box beside it.
            this.labelName.Top = margin + labelOffset;

            // The 80-wide name label starts at 2 × margin, so the box starts at 80 + 3 × margin.
            // On a 450-wide client that leaves the box 370 − 4 × margin wide.
            this.textBoxName.Left = this.labelName.Left + this.labelName.Width + margin;
            this.textBoxName.Top = margin;
            // Each text box stretches to one margin from the right edge, so only the boxes grow as
            // the window widens.
            this.textBoxName.Width = this.ClientSize.Width - margin - this.textBoxName.Left;

            this.labelUrl.Left = this.labelName.Left;
            // Each row's top is the row above's top plus that row's height plus one margin. The
            // label column and the box column are each worked out from the control above them.
            this.labelUrl.Top = this.labelName.Top + this.labelName.Height + margin + labelOffset;

            this.textBoxUrl.Left = this.labelUrl.Left + this.labelUrl.Width + margin;
            this.textBoxUrl.Top = this.textBoxName.Top + this.textBoxName.Height + margin;
            this.textBoxUrl.Width = this.ClientSize.Width - margin - this.textBoxUrl.Left;

            this.labelDescription.Left = this.labelName.Left;
            this.labelDescription.Top = this.labelUrl.Top + this.labelUrl.Height + margin + labelOffset;

            // All three labels share the name label's left edge and its 80-pixel width, so the
            // three text boxes line up on one left edge.
            this.textBoxDescription.Left = this.labelDescription.Left + this.labelDescription.Width + margin;
            this.textBoxDescription.Top = this.textBoxUrl.Top + this.textBoxUrl.Height + margin;
            this.textBoxDescription.Width = this.ClientSize.Width - margin - this.textBoxDescription.Left;
            // The description box takes all the height between the URL box and the required-field
            // note.
            this.textBoxDescription.Height = this.labelRequiredText.Top - margin - this.textBoxDescription.Top;
        }

        /// <summary>
        /// This method is used to set the fields from a passed in
        /// data row object.
        /// </summary>
        public override bool SetFields()
        {
            // retVal is never changed, so SetFields returns true whether or not there is a row.
            bool retVal = true;
            // In add mode there is no row, so the fields keep the empty text set in
            // InitializeComponent.
            if( currentDataRow != null )
            {
                // The Manufacturers object only supplies the three column names and is released
                // once they have been read.
                Manufacturers manufacturer = new Manufacturers();
                // A DBNull column turns into an empty string through ToString, so empty database
                // fields show as blank boxes.
                textBoxName.Text = currentDataRow[manufacturer.FIELD_MANUFACTURERNAME].ToString();
                textBoxDescription.Text = currentDataRow[manufacturer.FIELD_MANUFACTURERDESCRIPTION].ToString();
                textBoxUrl.Text = currentDataRow[manufacturer.FIELD_MANUFACTURERWEBSITEURL].ToString();
                manufacturer = null;
            }
            return retVal;
        }

        /// <summary>
        /// A manufacturer needs a name: its folder takes it.
        /// </summary>
        public override bool ValidateForm()
        {
            // Trimming means a name made only of spaces counts as empty.
            bool isValid = textBoxName.Text.Trim() != "";
            if (!isValid)
            {
                CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
                // The message box is owned by this dialog, and focus then returns to the name box
                // so the user can type the missing name.
                commonFormFunctions.MsgBox(this, "Please enter a name.", "Add Manufacturer", MessageBoxButtons.OK);
                textBoxName.Focus();
            }
            return isValid;
        }
    }
}
