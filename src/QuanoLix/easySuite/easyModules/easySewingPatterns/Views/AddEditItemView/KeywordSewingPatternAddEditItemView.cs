/*
 * A Windows Forms dialog that lets the user pick one sewing pattern from a list for a keyword,
 * with a preview of its picture beside the list. Each constructor builds the controls, stores the
 * parent ID, owner form and module, turns the mode string into Add or Edit, and creates a
 * KeywordSewingPatternAddEditItemController with the same arguments. On load the controller fills
 * the list box. SetData selects the pattern of the current row, and each selection looks the
 * displayed name up in sewingPatternsDataTable to set currentID and show the image. ValidateForm
 * accepts the dialog only when an item is selected, and Resize keeps the buttons at the lower
 * right while the list and picture share the width.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.PictureView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditItemController;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditItemView
{
	/// <summary>
	/// Summary description for KeywordSewingPatternAddEditItemView.
	/// </summary>
	public class KeywordSewingPatternAddEditItemView : IAddEditItemView
	{
		/// <summary>
		/// The module name is passed to errorLogger.LogError so that errors logged by the load and
		/// selection handlers name this source.
		/// </summary>
		private const string MODULENAME = "KeywordSewingPatternAddEditItemView.cs";

        // CONSTRUCTORS

        /// <summary>
        /// The construcotr for this class.
        /// </summary>
        public KeywordSewingPatternAddEditItemView( DataRow datarow, string mode,
            int currentkeywordid, Form mdiparent, easyModule currentmodule )
		{
            // This constructor takes an existing row, and the keyword ID also serves as the parent
            // ID; SetData later reads the row to preselect its pattern.
            InitializeComponent();
            currentDataRow = datarow;
            parentID = currentkeywordid;
            mdiParent = mdiparent;

            // The comparison ignores case, so "Add" or "ADD" give Mode.Add, and any other string,
            // including an empty one, gives Mode.Edit; a null mode throws NullReferenceException
            // before the controller is created.
            if( mode.ToLower() == "add" )
            {
                currentMode = Mode.Add;
            }
            else
            {
                currentMode = Mode.Edit;
            }
            currentModule = currentmodule;

            // The controller gets the raw mode string, not the parsed Mode, together with the same
            // row and IDs.
            addEditItemController = new KeywordSewingPatternAddEditItemController( datarow, mode,
                currentkeywordid, mdiparent, currentModule );
        }

        /// <summary>
        /// The construcotr for this class.
        /// </summary>
        public KeywordSewingPatternAddEditItemView( DataRow datarow, string mode,
            int currentkeywordid,
            int parentid,
            Form mdiparent, easyModule currentmodule )
        {
            // Unlike the first constructor, parentID comes from its own argument instead of the
            // keyword ID, and the controller receives both values separately.
            InitializeComponent();
            currentDataRow = datarow;
            parentID = parentid;
            mdiParent = mdiparent;

            if( mode.ToLower() == "add" )
            {
                currentMode = Mode.Add;
            }
            else
            {
                currentMode = Mode.Edit;
            }
            currentModule = currentmodule;

            addEditItemController = new KeywordSewingPatternAddEditItemController( datarow, mode,
                currentkeywordid, parentid, mdiparent, currentModule );
        }

        /// <summary>
        /// The construcotr for this class.
        /// </summary>
        public KeywordSewingPatternAddEditItemView(
            string mode,
            int currentkeywordid,
            Form mdiparent, easyModule currentmodule )
		{
            // No DataRow is passed, so currentDataRow is not assigned here; when it is null,
            // SetData loads the rows for currentKeywordID instead of reading a given row.
            InitializeComponent();
            parentID = currentkeywordid;
            mdiParent = mdiparent;
            if( mode.ToLower() == "add" )
            {
                currentMode = Mode.Add;
            }
            else
            {
                currentMode = Mode.Edit;
            }
            currentModule = currentmodule;
            addEditItemController = new KeywordSewingPatternAddEditItemController( mode,
                currentkeywordid, mdiparent, currentModule );
        }

        /// <summary>
        /// The construcotr for this class.
        /// </summary>
        public KeywordSewingPatternAddEditItemView(
            string mode,
            int currentkeywordid,
            int parentid,
            Form mdiparent, easyModule currentmodule )
		{
            InitializeComponent();
            parentID = parentid;
            mdiParent = mdiparent;
            if( mode.ToLower() == "add" )
            {
                currentMode = Mode.Add;
            }
            else
            {
                currentMode = Mode.Edit;
            }
            currentModule = currentmodule;
            addEditItemController = new KeywordSewingPatternAddEditItemController( mode,
                currentkeywordid, parentid, mdiparent, currentModule );
        }

        /// <summary>
        /// The construcotr for this class.
        /// </summary>
        public KeywordSewingPatternAddEditItemView(
            string mode,
            int currentkeywordid,
            string name,
            Form mdiparent, easyModule currentmodule )
		{
            InitializeComponent();
            parentID = currentkeywordid;
            mdiParent = mdiparent;
            if( mode.ToLower() == "add" )
            {
                currentMode = Mode.Add;
            }
            else
            {
                currentMode = Mode.Edit;
            }
            currentModule = currentmodule;
            addEditItemController = new KeywordSewingPatternAddEditItemController( mode,
                currentkeywordid, name, mdiparent, currentModule );
            // Only this constructor sets currentKeywordID, by asking the controller for the ID
            // that matches the name; SetData uses it to load rows when currentDataRow is null.
            currentKeywordID = addEditItemController.GetKeywordID(name);
        }

        /// <summary>
        /// The construcotr for this class.
        /// </summary>
        public KeywordSewingPatternAddEditItemView(
            string mode,
            int currentkeywordid,
            int parentid,
            string name,
            Form mdiparent, easyModule currentmodule )
        {
            InitializeComponent();
            currentModule = currentmodule;
            // Here the controller is built before parentID, mdiParent and the mode are stored, but
            // it receives those values as arguments, so the order does not affect it.
            addEditItemController = new KeywordSewingPatternAddEditItemController( mode, currentkeywordid,
                parentid, name, mdiparent, currentModule );
            parentID = parentid;
            mdiParent = mdiparent;
            currentMode = mode.ToLower() == "add" ? Mode.Add : Mode.Edit;
        }

        /// <summary>
        /// The construcotr for this class.
        /// </summary>
        public KeywordSewingPatternAddEditItemView(
            string mode,
            int currentkeywordid,
            int parentid,
            string name,
            string description,
            Form mdiparent, easyModule currentmodule )
        {
            InitializeComponent();
            currentModule = currentmodule;
            addEditItemController = new KeywordSewingPatternAddEditItemController( mode, 
                currentkeywordid, parentid, name, description, mdiparent, currentModule );
            parentID = parentid;
            mdiParent = mdiparent;
            currentMode = mode.ToLower() == "add" ? Mode.Add : Mode.Edit;
            // This class's InitializeComponent does not create textBoxName or textBoxDescription,
            // so the name and description are copied only when those fields are non-null.
            if( textBoxName != null )
            {
                textBoxName.Text = name;
            }
            if( textBoxDescription != null )
            {
                textBoxDescription.Text = description;
            }
        }

        /// <summary>
        /// This method is used to initialize the form's view controls.
        /// </summary>
        public override void InitializeComponent()
        {
            ResourceManager resources = new ResourceManager(typeof(KeywordSewingPatternAddEditItemView));

            this.labelSewingPatternRequired = new Label();
            this.labelSewingPattern = new Label();
            this.listBoxSewingPatterns = new System.Windows.Forms.ListBox();
            this.pictureBox = new PictureBox();
            this.labelRequiredText = new Label();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();

            // Set up the SewingPattern field.
            this.labelSewingPatternRequired.Location = new Point(2, 10);
            this.labelSewingPatternRequired.Name = "labelSewingPatternRequired";
            this.labelSewingPatternRequired.Size = new Size(6, 17);
            this.labelSewingPatternRequired.TabIndex = 0;
            this.labelSewingPatternRequired.Text = "*";
            this.labelSewingPatternRequired.ForeColor = Color.Red;
            this.labelSewingPatternRequired.Visible = true;

            this.labelSewingPattern.Location = new Point(8, 10);
            this.labelSewingPattern.Name = "labelSewingPattern";
            this.labelSewingPattern.Size = new Size(80, 17);
            this.labelSewingPattern.TabIndex = 0;
            this.labelSewingPattern.Text = "SewingPattern:";
            this.labelSewingPattern.Visible = true;

            this.listBoxSewingPatterns.ItemHeight = 13;
            this.listBoxSewingPatterns.Location = new System.Drawing.Point( 8, 39
            );
            this.listBoxSewingPatterns.Name = "listBoxSewingPatterns";
            this.listBoxSewingPatterns.Size = new System.Drawing.Size( 240, 130
            );
            this.listBoxSewingPatterns.TabIndex = 3;
            this.listBoxSewingPatterns.SelectedIndexChanged +=
                new System.EventHandler( this.listBox_SelectedIndexChanged );
            this.listBoxSewingPatterns.Visible = true;

            // Set up the picture
            this.pictureBox.BorderStyle = BorderStyle.Fixed3D;
            this.pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox.Location = new Point(340, 10);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new Size(130, 130);
            this.pictureBox.TabIndex = 3;
            this.pictureBox.Visible = true;

			this.labelRequiredText.Location = new Point(340, 10);
			this.labelRequiredText.Name = "labelRequiredText";
            this.labelRequiredText.Size = new Size(130, 130);
			this.labelRequiredText.TabIndex = 6;
            this.labelRequiredText.Text = "* Required Field";
			this.labelRequiredText.ForeColor = Color.Red;
			this.labelRequiredText.Visible = true;

            this.buttonOK.Location = new Point(176, 141);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 6;
			this.buttonOK.Text = "&OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);

            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new Point( 256, 141 );
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click +=
				new System.EventHandler(this.buttonCancel_Click);

			this.AutoScaleBaseSize = new Size(5, 13);
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(406, 172);
			this.Controls.Add(this.labelSewingPatternRequired);
			this.Controls.Add(this.labelSewingPattern);
			this.Controls.Add(this.listBoxSewingPatterns);
            this.Controls.Add(this.pictureBox);
			this.Controls.Add(this.labelRequiredText);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = (( Icon )( resources.GetObject( "$this.Icon" ) ) );
			this.Name = "KeywordSewingPatternAddEditItemView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add SewingPattern";
			this.Load += new System.EventHandler(this.AddEditItemView_Load);
			this.Activated += new System.EventHandler(this.AddEditItemView_Activated);
			this.Resize += new System.EventHandler(this.AddEditItemView_Resize);
			this.ResumeLayout(false);

		}

        /// <summary>
        /// Fills the list through the controller, sets the caption text and the form location, and
        /// runs the resize layout once so the controls fit the current client size before the form
        /// first appears. It then gives focus to the first control. Any exception is logged and not
        /// shown, so a failed load leaves the form open with whatever was filled.
        /// </summary>
        public override void AddEditItemView_Load(object sender, System.EventArgs e)
        {
            try
            {
                bool retVal = false;

                // Without a controller the list stays empty, so ValidateForm cannot succeed.
                if (addEditItemController != null)
                {
                    addEditItemController.LoadSewingPatternsListBox(listBoxSewingPatterns);
                }

                retVal = SetText("SewingPattern");
                SetLocation();
                listBoxSewingPatterns.Focus();
                AddEditItemView_Resize(sender, e);
                SetFirstFocus();
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "AddEditItemView_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// This method resizes the controls on the form.
        /// </summary>
        public override void AddEditItemView_Resize(object sender, System.EventArgs e)
        {
            // The layout works from the client edges inward. Take the initial 406 by 172 client
            // area, default 75 by 23 buttons and a margin of 8. Cancel lands at left 323, top 141,
            // and OK at 240, 141. The list starts at 10 (the required label at 2 plus the margin)
            // and its width is (406 - 16 - 10) / 2 = 190 by integer division. The picture then
            // runs from 208 to 398.
            this.buttonCancel.Left = this.ClientSize.Width - margin - this.buttonCancel.Width;
            this.buttonCancel.Top = this.ClientSize.Height - margin - this.buttonCancel.Height;
            this.buttonOK.Left = this.buttonCancel.Left - margin - this.buttonOK.Width;
            this.buttonOK.Top = this.buttonCancel.Top;

            // The list
            this.listBoxSewingPatterns.Left = this.labelSewingPatternRequired.Left + margin;
            this.listBoxSewingPatterns.Top = margin;
            this.listBoxSewingPatterns.Width = ( this.ClientSize.Width - ( margin * 2 ) - this.listBoxSewingPatterns.Left ) / 2;
            // The list height stops one margin above the buttons.
            this.listBoxSewingPatterns.Height = this.buttonOK.Top - margin - this.listBoxSewingPatterns.Top;

            // The Picture
            this.pictureBox.Top = this.listBoxSewingPatterns.Top;
            this.pictureBox.Left = this.listBoxSewingPatterns.Left + this.listBoxSewingPatterns.Width + margin;
            this.pictureBox.Width = this.ClientSize.Width - margin - this.pictureBox.Left;
            // The picture's height runs to the bottom edge of the client area, not to the top of
            // the buttons.
            this.pictureBox.Height = this.ClientSize.Height - margin - this.pictureBox.Top;

        }


        /// <summary>
        /// This method handles when selected items change in the pattern library list box.
        /// </summary>
        public override void listBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if( listBoxSewingPatterns != null )
            {
                if( listBoxSewingPatterns.SelectedItem != null )
                {
                    // The old image is detached first and then disposed. This keeps the picture
                    // box from drawing a disposed image and releases the GDI+ handle and any file
                    // held open by Image.FromFile before the next load.
                    Image oldImage = pictureBox.Image;
                    pictureBox.Image = null;
                    if( oldImage != null )
                    {
                        oldImage.Dispose();
                    }
                    SewingPatterns sewingPatterns = new SewingPatterns();
                    string sewingPatternName = listBoxSewingPatterns.SelectedItem.ToString();
                    // The row is found by the displayed name in sewingPatternsDataTable, all the patterns
                    // with their pictures, loaded at the first pick (an Add sets no data before it). If no row
                    // matches, currentID keeps its old value and no image is shown.
                    if( sewingPatternsDataTable == null )
                    {
                        sewingPatternsDataTable = sewingPatterns.Load();
                    }
                    DataRow foundRow = sewingPatterns.Find( sewingPatternsDataTable, sewingPatternName );
                    string imageFileName = "";
                    string embeddedImageSource = "";
                    if( foundRow != null )
                    {
                        // The picked pattern is recorded in currentID, not currentSewingPatternID;
                        // SetData sets currentSewingPatternID only from the incoming row.
                        currentID = Convert.ToInt32( foundRow[sewingPatterns.FIELD_SEWINGPATTERNID].ToString() );
                        imageFileName = foundRow[sewingPatterns.FIELD_MODULEITEMIMAGEIMAGEFILENAME].ToString();
                        embeddedImageSource = foundRow[sewingPatterns.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE].ToString();
                    }
                    string programDirectory = "";
                    Image image = null;
                    // An empty file name, from a missing row or a row without a file, skips
                    // loading, so the picture box stays blank after the disposal above.
                    if( imageFileName != "" )
                    {
                        // See if this is a program directory relative path
                        if( imageFileName.StartsWith( "/" ) == true )
                        {
                            // A leading slash marks a path relative to the program directory, so
                            // "/images/a.jpg" is joined to the directory returned by the
                            // controller. Without a controller, or for names without the slash,
                            // the name is used as given.
                            if( addEditItemController != null )
                            {
                                programDirectory = addEditItemController.GetProgramDirectory();
                            }
                        }
                        // Image.FromFile throws if the file is missing or is not an image; that is
                        // logged and no picture is shown. GDI+ keeps the file open while the image is in
                        // use.
                        try
                        {
                            image = Image.FromFile( programDirectory + imageFileName );
                        }
                        catch( Exception ex )
                        {
                            errorLogger.LogError( MODULENAME, "listBox_SelectedIndexChanged()", ex.Message, ex.StackTrace, ex );
                        }
                    }
                    // A failed or skipped load leaves image null, so the picture box stays empty.
                    if( image != null )
                    {
                        pictureBox.Image = image;
                    }
                    sewingPatterns = null;
                }
            }
        }

        /// <summary>
        /// This method is used to populate the views with
        /// the data.
        /// </summary>
        public override bool SetData()
        {
            // SetData has no failing path of its own, so it returns true whenever it returns.
            bool retVal = true;
            SewingPatterns sewingPatterns = new SewingPatterns();
            // With no row, the patterns for currentKeywordID are loaded and the first one becomes
            // currentDataRow, but nothing is selected in the list on this pass. The table stays in
            // sewingPatternsDataTable, so the selection handler later searches it instead of
            // loading its own.
            if( currentDataRow == null )
            {
                sewingPatternsDataTable = sewingPatterns.Load( currentKeywordID );
                if( sewingPatternsDataTable != null )
                {
                    if( sewingPatternsDataTable.Rows.Count > 0 )
                    {
                        currentDataRow = sewingPatternsDataTable.Rows[0];
                    }
                }
            }
            else
            {
                // With a row, its ID and name are stored. When selecting the name changes the
                // list's selection, SelectedIndexChanged runs, which loads the preview and sets
                // currentID.
                currentSewingPatternID =
                    Convert.ToInt32( currentDataRow[sewingPatterns.FIELD_SEWINGPATTERNID].ToString() );
                currentSewingPatternName = currentDataRow[sewingPatterns.FIELD_SEWINGPATTERNNAME].ToString();
                listBoxSewingPatterns.SelectedItem = currentSewingPatternName;
            }
            sewingPatterns = null;
            return retVal;
        }

        /// <summary>
        /// This method is used to validate that all required fields
        /// or in the required format.  It also cheecks to make sure
        /// that nothing in the database is corrupted.
        /// </summary>
        /// <returns></returns>
        public override bool ValidateForm()
        {
            // If the list box is null, retVal stays false and no message is shown.
            bool retVal = false;
            string errorString = "";
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

            if( listBoxSewingPatterns != null )
            {
                // SelectedIndex -1 means nothing is picked; focus returns to the list before the
                // message box appears.
                if( listBoxSewingPatterns.SelectedIndex == -1 )
                {
                    retVal = false;
                    errorString = "You must select a sewingPattern.";
                    listBoxSewingPatterns.Focus();
                }
                else
                {
                    retVal = true;
                }
            }

            if( errorString != "" )
            {
                // The message box is owned by this form and has an empty caption, so it stays over
                // the dialog until the user closes it.
                commonFormFunctions.MsgBox( this, errorString, "", System.Windows.Forms.MessageBoxButtons.OK );
            }

            commonFormFunctions = null;
            return retVal;
        }

    }
}
