using System;
using System.Data;
using System.Windows.Forms;

using System.Drawing;
using System.Resources;

using QuanoLix.easySuite.easyModules.easyThreads;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.AddEditItemView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.AddEditItemView {
	/// <summary>
	/// Add/Edit Variegated Thread view for easyThreads.
	/// </summary>
	/// <remarks>This form is used to add and edit variegated threads in the database for the
	///  easyThreads module.</remarks>
	public class VariegatedThreadAddEditItemView : IAddEditItemView {

		private const string MODULENAME = "VariegatedThreadAddEditItemView.cs";

		/// <summary>
	/// Constructor for view
	/// </summary>
		/// <param name="datarow">Datarow containing all current information</param>
		/// <param name="mode">Mode: add or edit</param>
		public VariegatedThreadAddEditItemView( DataRow datarow, string mode, Form mdiparent, easyModule currentmodule ) {
			InitializeComponent();
			// defaults
			currentDataRow = datarow;
			SetMode( mode );
			mdiParent = mdiparent;
			itemName = "Variegated Thread";
			currentModule = currentmodule;
			// instantiate controller
			addEditItemController = new VariegatedThreadAddEditItemController( datarow, mode, mdiparent, currentModule );
		}

		/// <summary>
	/// The InitializeComponent() method contains all the UI components
	///  for the view. Do not alter the order of the components or their
	///  name.
	/// </summary>
		public override void InitializeComponent() {
			// load images for toolbar
			ResourceManager resources = new ResourceManager( typeof( VariegatedThreadAddEditItemView ) );
			
			// create components for each user interface element in the view
			labelSwatch = new Label();
			panelSwatch = new Panel();
			labelColorFamily = new Label();
			comboBoxColorFamily = new ComboBox();
			labelRed = new Label();
			numericUpDownRed = new NumericUpDown();
			labelGreen = new Label();
			numericUpDownGreen = new NumericUpDown();
			labelBlue = new Label();
			numericUpDownBlue = new NumericUpDown();
			checkBoxIsVariegated = new CheckBox();
			buttonPickColor = new Button();
			checkBoxIsInInventory = new CheckBox();
			labelAmount = new Label();
			textBoxAmount = new TextBox();
			labelInventoryLocation = new Label();
			textBoxInventoryLocation = new TextBox();
			labelNotes = new Label();
			textBoxNotes = new TextBox();
			buttonOK = new Button();
			buttonCancel = new Button();
			
			// set up initial look of layout
			SuspendLayout();
			
			// set up swatch
			labelSwatch.Location = new System.Drawing.Point( 8, 10 );
			labelSwatch.Name = "labelSwatch";
			labelSwatch.Size = new System.Drawing.Size( 80, 17 );
			labelSwatch.TabIndex = 0;
			labelSwatch.Text = "Swatch:";
			labelSwatch.Visible = true;
			// panel
			panelSwatch.Location = new System.Drawing.Point( 88, 8 );
			panelSwatch.Name = "panelSwatch";
			panelSwatch.Size = new Size( 240, 24 );
			panelSwatch.TabIndex = 1;
			panelSwatch.BorderStyle = BorderStyle.FixedSingle;
			panelSwatch.Visible = true;
			
			// set up color family
			labelColorFamily.Location = new Point( 8, 42 );
			labelColorFamily.Name = "labelColorFamily";
			labelColorFamily.Size = new Size( 80, 17 );
			labelColorFamily.TabIndex = 2;
			labelColorFamily.Text = "Color Family:";
			labelColorFamily.Visible = true;
			// combo box
			comboBoxColorFamily.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxColorFamily.ItemHeight = 13;
			comboBoxColorFamily.Location = new Point( 88, 40 );
			comboBoxColorFamily.Name = "comboBoxColorFamily";
			comboBoxColorFamily.Size = new System.Drawing.Size( 240, 21 );
			comboBoxColorFamily.TabIndex = 3;
			comboBoxColorFamily.Visible = true;
			
			// set up red label
			labelRed.Location = new Point( 8, 71 );
			labelRed.Name = "labelRed";
			labelRed.Size = new Size( 40, 17 );
			labelRed.TabIndex = 4;
			labelRed.Text = "Red:";
			labelRed.Visible = true;
			// numeric up down
			numericUpDownRed.Location = new Point( 56, 71 );
			numericUpDownRed.Maximum = new Decimal( new int[] {
																  255,
																  0,
																  0,
																  0} );
			numericUpDownRed.Name = "numericUpDownRed";
			numericUpDownRed.Size = new Size( 48, 20 );
			numericUpDownRed.TabIndex = 5;
			numericUpDownRed.Visible = true;
			numericUpDownRed.Enter += new EventHandler( numericUpDownRed_Enter );
			numericUpDownRed.KeyUp += new KeyEventHandler( numericUpDownColor_KeyUp );
			numericUpDownRed.ValueChanged += new EventHandler( numericUpDownColor_ValueChanged );
			
			// set up green label
			labelGreen.Location = new Point( 120, 71 );
			labelGreen.Name = "labelGreen";
			labelGreen.Size = new Size( 40, 17 );
			labelGreen.TabIndex = 6;
			labelGreen.Text = "Green:";
			labelGreen.Visible = true;
			// numeric up down
			numericUpDownGreen.Location = new Point( 168, 71 );
			numericUpDownGreen.Maximum = new Decimal( new int[] {
																	255,
																	0,
																	0,
																	0} );
			numericUpDownGreen.Name = "numericUpDownGreen";
			numericUpDownGreen.Size = new Size( 48, 20 );
			numericUpDownGreen.TabIndex = 7;
			numericUpDownGreen.Visible = true;
			numericUpDownGreen.Enter += new EventHandler( numericUpDownGreen_Enter );
			numericUpDownGreen.KeyUp += new KeyEventHandler( numericUpDownColor_KeyUp );
			numericUpDownGreen.ValueChanged += new EventHandler( numericUpDownColor_ValueChanged );

			// blue label
			labelBlue.Location = new Point( 240, 71 );
			labelBlue.Name = "labelBlue";
			labelBlue.Size = new Size( 40, 17 );
			labelBlue.TabIndex = 8;
			labelBlue.Text = "Blue:";
			labelBlue.Visible = true;
			// numeric up down
			numericUpDownBlue.Location = new Point( 280, 71 );
			numericUpDownBlue.Maximum = new Decimal( new int[] {
																  255,
																  0,
																  0,
																  0} );
			numericUpDownBlue.Name = "numericUpDownBlue";
			numericUpDownBlue.Size = new Size( 48, 20 );
			numericUpDownBlue.TabIndex = 9;
			numericUpDownBlue.Visible = true;
			numericUpDownBlue.Enter += new EventHandler( numericUpDownBlue_Enter );
			numericUpDownBlue.KeyUp += new KeyEventHandler( numericUpDownColor_KeyUp );
			numericUpDownBlue.ValueChanged += new EventHandler( numericUpDownColor_ValueChanged );

			// set up pick color button
			buttonPickColor.Location = new Point( 256, 99 );
			buttonPickColor.Name = "buttonPickColor";
			buttonPickColor.TabIndex = 10;
			buttonPickColor.Text = "&Pick Color...";
			buttonPickColor.Click += new EventHandler( buttonPickColor_Click );
			
			// set up ok button
			buttonOK.Location = new Point( 176, 131 );
			buttonOK.Name = "buttonOK";
			buttonOK.TabIndex = 11;
			buttonOK.Text = "&OK";
			buttonOK.Click += new EventHandler( buttonOK_Click );
			
			// set up cancel button
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point( 256, 131 );
			buttonCancel.Name = "buttonCancel";
			buttonCancel.TabIndex = 12;
			buttonCancel.Text = "&Cancel";
			buttonCancel.Click += new EventHandler( buttonCancel_Click );
			
			// set up form
			AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			ClientSize = new System.Drawing.Size( 344, 163 );
			Controls.Add( labelSwatch );
			Controls.Add( panelSwatch );
			Controls.Add( labelColorFamily );
			Controls.Add( comboBoxColorFamily );
			Controls.Add( labelRed );
			Controls.Add( numericUpDownRed );
			Controls.Add( labelGreen );
			Controls.Add( numericUpDownGreen );
			Controls.Add( labelBlue );
			Controls.Add( numericUpDownBlue );
			Controls.Add( buttonPickColor );
			Controls.Add( buttonOK );
			Controls.Add( buttonCancel );
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			Icon = ( ( System.Drawing.Icon )( resources.GetObject( "$this.Icon" ) ) );
			Name = "VariegatedThreadAddEditItemView";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Add/Edit Thread";
			Load += new EventHandler( AddEditItemView_Load );
			Activated += new EventHandler( AddEditItemView_Activated );
			Resize += new EventHandler( AddEditItemView_Resize );
			ResumeLayout( false );
		}

		/// <summary>
		/// Form resize event
		/// </summary>
		public override void AddEditItemView_Resize( object sender, EventArgs e ) {
			// picture button
			buttonPicture.Left = margin;
			buttonPicture.Top = ClientSize.Height - margin - buttonPicture.Height;

			// cancel button
			buttonCancel.Left = ClientSize.Width - margin - buttonCancel.Width;
			buttonCancel.Top = ClientSize.Height - margin - buttonCancel.Height;
			
			// ok button
			buttonOK.Left = buttonCancel.Left - margin - buttonOK.Width;
			// This step reads buttonCancel.Left and Top, so the cancel button must be placed
			// first.
			buttonOK.Top = buttonCancel.Top;

			// required text
			labelRequiredText.Left = margin;
			// The label sits one margin above the OK button, so the OK button must be placed
			// first.
			labelRequiredText.Top = buttonOK.Top - margin - labelRequiredText.Height;

			// swatch color
			panelSwatch.Left = margin;
			panelSwatch.Top = margin;
			// Stretches the panel to the right margin, e.g. a width of 344 and a margin of 8 gives
			// 328.
			panelSwatch.Width = ClientSize.Width - margin - panelSwatch.Left;

			// color family
			labelColorFamily.Left = panelSwatch.Left;
			// labelOffset moves the label down to line up with the text in the combo box on the
			// same row.
			labelColorFamily.Top = panelSwatch.Top + panelSwatch.Height + margin + labelOffset;
			comboBoxColorFamily.Left = labelColorFamily.Left + labelColorFamily.Width + margin;
			comboBoxColorFamily.Top = panelSwatch.Top + panelSwatch.Height + margin;
			comboBoxColorFamily.Width = ClientSize.Width - margin - comboBoxColorFamily.Left;
		}

		/// <summary>
		/// Event handler for numericUpDown value changed
		/// </summary>
		private void numericUpDownColor_ValueChanged( object sender, EventArgs e ) {
			UpdateSwatch();
		}

		/// <summary>
		/// Event handler for numericUpDown key up
		/// </summary>
		private void numericUpDownColor_KeyUp( object sender, KeyEventArgs e ) {
			// Typed digits do not raise ValueChanged until the control commits them, so key up
			// refreshes the swatch as well.
			UpdateSwatch();
		}

		/// <summary> 
		/// Event handler for red numericUpDown get focus event
		/// </summary>
		private void numericUpDownRed_Enter( object sender, EventArgs e ) {
			// Selects the whole current value, e.g. three characters for 255, so typing replaces
			// it rather than appending to it.
			numericUpDownRed.Select( 0, numericUpDownRed.Value.ToString().Length );
		}

		/// <summary> 
		/// Event handler for green numericUpDown get focus event
		/// </summary>
		private void numericUpDownGreen_Enter( object sender, EventArgs e ) {
			numericUpDownGreen.Select( 0, numericUpDownGreen.Value.ToString().Length );
		}

		/// <summary> 
		/// Event handler for blue numericUpDown get focus event
		/// </summary>
		private void numericUpDownBlue_Enter( object sender, EventArgs e ) {
			numericUpDownBlue.Select( 0, numericUpDownBlue.Value.ToString().Length );
		}

		/// <summary>
		/// Sets fields based on mode
		/// </summary>
		public override bool SetFields() {
			// indicator
			bool isokay = true;

			// load color families
			if( addEditItemController != null ) {
				// The list must be loaded before a stored family name can be selected from it
				// further down.
				addEditItemController.LoadColorFamilyComboBox( comboBoxColorFamily );
			}

			// setup for edit or add
			if( currentDataRow != null ) {
				// instantiate new DAO
				Variegateds dao = new Variegateds();

				// set values based on data row
				panelSwatch.Tag = currentDataRow[ dao.FIELD_COLORSWATCH ].ToString();
				// Color.FromArgb throws ArgumentException if any component lies outside 0 to 255.
				panelSwatch.BackColor = Color.FromArgb( Convert.ToInt32( currentDataRow[ dao.FIELD_COLORRED ].ToString() ), Convert.ToInt32( currentDataRow[ dao.FIELD_COLORGREEN ].ToString() ), Convert.ToInt32( currentDataRow[ dao.FIELD_COLORBLUE ].ToString() ) );
				if( addEditItemController != null ) {
					// This only takes effect if the controller returns a name that matches an item
					// already loaded in the list.
					comboBoxColorFamily.SelectedItem = addEditItemController.GetCategoryItemName( Convert.ToInt32( currentDataRow[ dao.FIELD_COLORCOLORFAMILYID ].ToString() ) );
				}
				// Each assignment raises ValueChanged and so refreshes the swatch. Values above
				// the 255 maximum throw ArgumentOutOfRangeException, and non-numeric text makes
				// Convert.ToInt32 throw FormatException.
				numericUpDownRed.Value = Convert.ToInt32( currentDataRow[ dao.FIELD_COLORRED ].ToString() );
				numericUpDownGreen.Value = Convert.ToInt32( currentDataRow[ dao.FIELD_COLORGREEN ].ToString() );
				numericUpDownBlue.Value = Convert.ToInt32( currentDataRow[ dao.FIELD_COLORBLUE ].ToString() );

				// release resources
				dao = null;
			}

			// return indicator
			return isokay;
		}
	}
}
