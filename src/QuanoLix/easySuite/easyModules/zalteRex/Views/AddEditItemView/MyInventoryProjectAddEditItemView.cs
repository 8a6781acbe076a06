/*
 * A Windows Forms add/edit window for one inventory project record. It holds a project picker with
 * an image preview, an amount, size and rating pickers, and free-text notes. The constructors
 * store the record id, the parent form, the module and an optional data row, then build a
 * controller that does every lookup and the save itself. On Load, the combo boxes are filled
 * through the controller, SetData copies the row into the controls, and the layout is recomputed
 * in code from margin and labelOffset. Save reads the controls back and asks the controller to
 * store them, then refreshes the module's available panel and its open charts.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.zalteRex.Views.PictureView;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditItemView
{
    /// <summary>
    /// The fields used here but not declared here, such as currentID, margin, labelOffset, setFocus
    /// and addEditItemController, are inherited from the base type; the overridden handlers and
    /// functions are called by that base type as well as by this class.
    /// </summary>
    public class MyInventoryProjectAddEditItemView : IAddEditItemView
    {
        //File constants
        private const string MODULENAME = "MyInventoryProjectAddEditItemView.cs";

        public DataTable moduleItemCategoryItemsDataTable;
        public DataTable moduleItemKeywordsDataTable;

        public string delimStr = ",";   //delimiter for business rule chec9

        #region CONSTRUCTORS
        /// <summary>
        /// Constructor - Add/Edit mode
        /// </summary>
        public MyInventoryProjectAddEditItemView(int currentid, Form mdiparent, easyModule currentmodule  )
        {
            // Builds and wires the controls before any view state is set; the Load handler wired
            // there is what fills them later.
            InitializeComponent();

            //Set view properties
            currentID = currentid;
            mdiParent = mdiparent;
            currentModule = currentmodule;

            //Set properties
            if (currentmodule != null)
            {
                // With a null module, currentModuleID keeps its default value.
                currentModuleID = currentmodule.currentModuleID;
            }

            //Create the Controller
            addEditItemController = new MyInventoryProjectAddEditItemController(currentid, mdiparent, currentmodule);
        }

        /// <summary>
        /// Constructor - Add/Edit mode - with data
        /// </summary>
        public MyInventoryProjectAddEditItemView(int currentid, Form mdiparent, easyModule currentmodule, DataRow currentdatarow )
        {
            // Edit constructor: the row passed in is what later makes Load choose Edit mode.
            InitializeComponent();

            //Set view properties
            currentID = currentid;

            mdiParent = mdiparent;
            currentModule = currentmodule;

            //Set properties
            if (currentmodule != null)
            {
                currentModuleID = currentmodule.currentModuleID;
            }

            // The row is kept both on the view and on the controller; Load, SetData and the combo
            // loaders read only the controller's copy.
            currentDataRow = currentdatarow;

            //Create the Controller
            addEditItemController = new MyInventoryProjectAddEditItemController(currentid, mdiparent, currentmodule);
            addEditItemController.currentDataRow = currentdatarow;

        }

        /// <summary>
        /// Constructor - Add/Edit mode - with data - and Parent ID
        /// </summary>
        public MyInventoryProjectAddEditItemView(int currentid, int currentparentid, Form mdiparent, easyModule currentmodule, DataRow currentdatarow)
        {
            // Same as the data-row constructor, but also records a parent ID.
            InitializeComponent();

            //Set view properties
            currentID = currentid;
            // currentParentID is handed to the controller's Save unchanged.
            currentParentID = currentparentid;
            mdiParent = mdiparent;
            currentModule = currentmodule;

            //Set properties
            if (currentmodule != null)
            {
                currentModuleID = currentmodule.currentModuleID;
            }

            currentDataRow = currentdatarow;

            //Create the Controller
            addEditItemController = new MyInventoryProjectAddEditItemController(currentid, mdiparent, currentmodule);
            addEditItemController.currentDataRow = currentdatarow;

        }
        #endregion

        /// <summary>
        /// Most Location values set below are replaced by the Resize handlers, which position the
        /// controls from margin and labelOffset; each group box has its own Resize handler that
        /// lays out its children.
        /// </summary>
        public override void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MyInventoryProjectAddEditItemView));

            #region PROJECT GROUP BOX PROPERTIES
            //Project GroupBox Object
            this.groupBoxProject = new GroupBox();
            this.groupBoxProject.SuspendLayout();
            this.SuspendLayout();

            //Project Required Field Label Object
            this.labelProjectRequired = new Label();
            //
            // labelProjectRequired
            //
            this.labelProjectRequired.Location = new System.Drawing.Point(2, 10);
            this.labelProjectRequired.Name = "labelProjectRequired";
            this.labelProjectRequired.Size = new System.Drawing.Size(6, 17);
            this.labelProjectRequired.TabIndex = 0;
            this.labelProjectRequired.Text = "*";
            this.labelProjectRequired.ForeColor = System.Drawing.Color.Red;
            this.labelProjectRequired.Visible = true;

            //Project Product Label Object
            this.labelProject = new Label();
            //
            // labelProject
            //
            this.labelProject.Location = new System.Drawing.Point(8, 10);
            this.labelProject.Name = "labelProject";
            this.labelProject.Size = new System.Drawing.Size(75, 17);
            this.labelProject.TabIndex = 1;
            this.labelProject.Text = "Project:";
            this.labelProject.Visible = true;

            //Project Combo Box Object
            this.comboBoxProject = new ComboBox();
            //
            // comboBoxProject
            //
            this.comboBoxProject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProject.ItemHeight = 13;
            this.comboBoxProject.Location = new System.Drawing.Point(88, 276);
            this.comboBoxProject.Name = "comboBoxProject";
            this.comboBoxProject.Size = new System.Drawing.Size(240, 21);
            this.comboBoxProject.TabIndex = 7;
            this.comboBoxProject.Text = "";
            this.comboBoxProject.Visible = true;
            //Add a Combo Box change event handler
            this.comboBoxProject.SelectedIndexChanged += new System.EventHandler(comboBoxProject_SelectedIndexChanged);

            //Project Picture Box Object
            this.pictureBoxProject = new PictureBox();
            //
            // pictureBoxProject
            //
            this.pictureBoxProject.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxProject.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxProject.Location = new System.Drawing.Point(340, 10);
            this.pictureBoxProject.Name = "pictureBoxProject";
            this.pictureBoxProject.Size = new System.Drawing.Size(130, 130);
            this.pictureBoxProject.TabIndex = 3;
            this.pictureBoxProject.Visible = true;

            //Project Profile GroupBox
            //
            // groupBoxProject
            //
            this.groupBoxProject.Controls.Add(this.labelProjectRequired);
            this.groupBoxProject.Controls.Add(this.labelProject);
            this.groupBoxProject.Controls.Add(this.comboBoxProject);
            this.groupBoxProject.Controls.Add(this.pictureBoxProject);
            this.groupBoxProject.Location = new System.Drawing.Point(280, 40);
            this.groupBoxProject.Name = "groupBoxProject";
            this.groupBoxProject.Size = new System.Drawing.Size(128, 100);
            this.groupBoxProject.TabIndex = 8;
            this.groupBoxProject.TabStop = false;
            this.groupBoxProject.Text = "PROJECT";

            //Add a Resize event
            this.groupBoxProject.Resize += new EventHandler(groupBoxProject_Resize);
            #endregion

            #region DETAILS GROUP BOX PROPERTIES
            //Details GroupBox Object
            this.groupBoxDetails = new GroupBox();
            this.groupBoxDetails.SuspendLayout();

            //Project Amount Label Object
            this.labelAmount = new Label();
            //
            // labelAmount
            //
            this.labelAmount.Location = new System.Drawing.Point(8, 10);
            this.labelAmount.Name = "labelAmount";
            this.labelAmount.Size = new System.Drawing.Size(80, 17);
            this.labelAmount.TabIndex = 1;
            this.labelAmount.Text = "Amount:";
            this.labelAmount.Visible = true;

            //Amount Numeric Up Down
            this.numericUpDownAmount = new NumericUpDown();
            //
            // numericUpDownAmount
            //
            this.numericUpDownAmount.Location = new System.Drawing.Point(88, 36);
            this.numericUpDownAmount.Name = "numericUpDownAmount";
            this.numericUpDownAmount.Size = new System.Drawing.Size(240, 20);
            this.numericUpDownAmount.TabIndex = 3;
            this.numericUpDownAmount.Text = "";
            this.numericUpDownAmount.DecimalPlaces = 2;
            this.numericUpDownAmount.Maximum = Int32.MaxValue;
            this.numericUpDownAmount.Visible = true;
            //Add a ValueChanged event handler
            this.numericUpDownAmount.ValueChanged += new EventHandler(this.numericUpDownAmount_ValueChanged);

            //Project Size Label Object
            this.labelProjectSize = new Label();
            //
            // labelProjectSize
            //
            this.labelProjectSize.Location = new System.Drawing.Point(8, 10);
            this.labelProjectSize.Name = "labelProjectSize";
            this.labelProjectSize.Size = new System.Drawing.Size(80, 17);
            this.labelProjectSize.TabIndex = 1;
            this.labelProjectSize.Text = "ProjectSize:";
            this.labelProjectSize.Visible = true;

            //Project Size Combo Box Object
            this.comboBoxProjectSize = new ComboBox();
            //
            // comboBoxProjectSize
            //
            this.comboBoxProjectSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProjectSize.ItemHeight = 13;
            this.comboBoxProjectSize.Location = new System.Drawing.Point(88, 276);
            this.comboBoxProjectSize.Name = "comboBoxProjectSize";
            this.comboBoxProjectSize.Size = new System.Drawing.Size(240, 21);
            this.comboBoxProjectSize.TabIndex = 7;
            this.comboBoxProjectSize.Text = "";
            this.comboBoxProjectSize.Visible = true;
            //Add a Combo Box change event handler
            this.comboBoxProjectSize.SelectedIndexChanged += new System.EventHandler(comboBoxProjectSize_SelectedIndexChanged);

            //Project Rating Label Object
            this.labelProjectRating = new Label();
            //
            // labelProjectRating
            //
            this.labelProjectRating.Location = new System.Drawing.Point(8, 10);
            this.labelProjectRating.Name = "labelProjectRating";
            this.labelProjectRating.Size = new System.Drawing.Size(80, 17);
            this.labelProjectRating.TabIndex = 1;
            this.labelProjectRating.Text = "Rating:";
            this.labelProjectRating.Visible = true;

            //Project Rating Combo Box Object
            this.comboBoxProjectRating = new ComboBoxExView();
            //
            // comboBoxProjectRating
            //
            this.comboBoxProjectRating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProjectRating.ItemHeight = 13;
            this.comboBoxProjectRating.Location = new System.Drawing.Point(88, 276);
            this.comboBoxProjectRating.Name = "comboBoxProjectRating";
            this.comboBoxProjectRating.Size = new System.Drawing.Size(240, 21);
            this.comboBoxProjectRating.TabIndex = 7;
            this.comboBoxProjectRating.Text = "";
            this.comboBoxProjectRating.Visible = true;
            //Add a Combo Box change event handler
            this.comboBoxProjectRating.SelectedIndexChanged += new System.EventHandler(comboBoxProjectRating_SelectedIndexChanged);

            //Project Profile GroupBox
            //
            // groupBoxDetails
            //
            this.groupBoxDetails.Controls.Add(this.labelAmount);
            this.groupBoxDetails.Controls.Add(this.numericUpDownAmount);
            this.groupBoxDetails.Controls.Add(this.labelProjectSize);
            this.groupBoxDetails.Controls.Add(this.comboBoxProjectSize);
            this.groupBoxDetails.Controls.Add(this.labelProjectRating);
            this.groupBoxDetails.Controls.Add(this.comboBoxProjectRating);
            this.groupBoxDetails.Location = new System.Drawing.Point(280, 40);
            this.groupBoxDetails.Name = "groupBoxDetails";
            this.groupBoxDetails.Size = new System.Drawing.Size(128, 150);
            this.groupBoxDetails.TabIndex = 8;
            this.groupBoxDetails.TabStop = false;
            this.groupBoxDetails.Text = "DETAILS";

            //Add a Resize event
            this.groupBoxDetails.Resize += new EventHandler(groupBoxDetails_Resize);
            #endregion

            #region NOTES PROPERTIES
            //Notes Label Object
            this.labelNotes = new Label();
            //
            // labelNotes
            //
            this.labelNotes.Location = new System.Drawing.Point(8, 464);
            this.labelNotes.Name = "labelNotes";
            this.labelNotes.Size = new System.Drawing.Size(80, 17);
            this.labelNotes.TabIndex = 37;
            this.labelNotes.Text = "Notes:";
            this.labelNotes.Visible = true;

            //Notes Text Box Object
            this.textBoxNotes = new TextBox();
            //
            // textBoxNotes
            //
            this.textBoxNotes.Location = new System.Drawing.Point(88, 464);
            this.textBoxNotes.Multiline = true;
            this.textBoxNotes.Name = "textBoxNotes";
            this.textBoxNotes.ScrollBars = ScrollBars.Both;
            this.textBoxNotes.Size = new System.Drawing.Size(240, 40);
            this.textBoxNotes.TabIndex = 38;
            this.textBoxNotes.Visible = true;
            this.textBoxNotes.TextChanged += new EventHandler(this.textBoxNotes_TextChanged);
            #endregion

            #region REQUIRED TEXT LABEL
            //
            // labelRequiredText
            //
            this.labelRequiredText = new Label();
            this.labelRequiredText.Location = new System.Drawing.Point(2, 379);
            this.labelRequiredText.Name = "labelRequiredText";
            this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
            this.labelRequiredText.TabIndex = 20;
            this.labelRequiredText.Text = "* Required Field";
            this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
            this.labelRequiredText.Visible = true;
            #endregion

            #region BUTTONS PROPERTIES
            //OK Button Object
            this.buttonOK = new Button();
            //
            // buttonOK
            //
            this.buttonOK.Location = new System.Drawing.Point(176, 120);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "&OK";
            //Add an event handler
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);

            //Cancel Button Object
            this.buttonCancel = new Button();
            //
            // buttonCancel
            //
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(256, 120);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "&Cancel";
            //Add an event handler
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            #endregion

            #region VIEW PROPERTIES
            //
            // AddEditItemView
            //
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Load += new System.EventHandler(this.AddEditItemView_Load);
            this.Resize += new System.EventHandler(this.AddEditItemView_Resize);

            //
            // Controls to the form
            //
            this.Controls.Add(this.groupBoxProject);
            this.Controls.Add(this.groupBoxDetails);
            this.Controls.Add(this.labelNotes);
            this.Controls.Add(this.textBoxNotes);
            this.Controls.Add(this.labelRequiredText);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Name = "MyInventoryProjectAddEditItemView";
            this.Text = "Add/Edit My Inventory Project";
            #endregion

            this.groupBoxProject.ResumeLayout(false);
            this.groupBoxDetails.ResumeLayout(false);

            this.ResumeLayout(false);
        }

        #region EVENTS

        //Event Handlers
        public override void AddEditItemView_Load(object sender, EventArgs e)
        {
            // Any exception while loading is logged and not rethrown, so the window still opens
            // with whatever was filled before the failure.
            try
            {
                bool rtnvalue = false;

                //Load data for this project 
                if (addEditItemController != null)
                {
                    // The combo boxes must be filled before SetData runs, because setting
                    // SelectedItem to text that is not in a list leaves the selection unchanged.
                    rtnvalue = addEditItemController.LoadProjectData(currentID);

                    //Load the Combo Boxes
                    LoadProjectComboBox();
                    LoadProjectSizeComboBox();
                    LoadProjectRatingComboBox();

                    //Load the data for the current project
                    SetData();

                    // The mode is chosen only by whether the controller holds a data row, not by
                    // currentID.
                    if (addEditItemController.currentDataRow == null)
                    {
                        currentMode = Mode.Add;
                        this.Text = "Add";
                    }
                    else
                    {
                        currentMode = Mode.Edit;
                        this.Text = "Edit";
                        rtnvalue = SetData();
                    }

                }

                // Replaces the Add or Edit title set above, so the window always shows this fixed
                // title.
                this.Text = "Add/Edit My Inventory Project";

                //Set the location of the form on re-load
                SetLocation();

                //Reset the first text box to override it when needed. 
                firstTextBox = null;

                //Call the resize event to reset the anchor points of the controls.
                AddEditItemView_Resize(sender, e);

                //Set the first focus
                SetFirstFocus();

                //clear is dirty can't display actions
                IsDirty = false;

                //Enable/Disable the Actions Menu Itesm
                EnableMenuItems();

                // The form's own menu items are set first, then the controller's.
                if (addEditItemController != null)
                {
                    addEditItemController.EnableMenuItems();
                }

            }
            catch (Exception ex)
            {
                // The method name is logged with the message, stack trace and exception.
                errorLogger.LogError(MODULENAME, "AddEditItemView_Load()", ex.Message, ex.StackTrace, ex);
            }

        }

        //Resize Events
        public override void AddEditItemView_Resize(object sender, EventArgs e)
        {
            //CONTROL ANCHOR SETTINGS - Product GroupBox Properties
            groupBoxProject.Left = margin;
            groupBoxProject.Top = margin;
            // Fills the client width minus a margin on each side; with the 600-pixel client width
            // set in InitializeComponent and a margin of 8, the width is 584.
            groupBoxProject.Width = ClientSize.Width - (margin * 2);

            //CONTROL ANCHOR SETTINGS - Details GroupBox Properties
            groupBoxDetails.Left = margin;
            groupBoxDetails.Top = groupBoxProject.Top + groupBoxProject.Height + margin;
            // Setting the width raises groupBoxDetails_Resize, which fits the group's height
            // before the notes below read it.
            groupBoxDetails.Width = ClientSize.Width - (margin * 2);

            //CONTROL ANCHOR SETTINGS - Notes Properties 
            this.labelNotes.Left = margin;
            // The label is moved down by labelOffset so that its text lines up with the text box's
            // first line.
            this.labelNotes.Top = this.groupBoxDetails.Top + this.groupBoxDetails.Height + margin + labelOffset;

            this.textBoxNotes.Left = this.labelNotes.Left + this.labelNotes.Width + (margin * 2);
            this.textBoxNotes.Top = this.groupBoxDetails.Top + this.groupBoxDetails.Height + margin;
            this.textBoxNotes.Width = this.ClientSize.Width - this.textBoxNotes.Left - this.margin;
            // The notes box takes all height left over. For example, with a client height of 400,
            // a margin of 8, a 23-pixel button, a 17-pixel label and a top of 200, the height is
            // 400-8-23-8-17-8-200 = 136.
            this.textBoxNotes.Height = this.ClientSize.Height - this.margin - this.buttonOK.Height - this.margin - this.labelRequiredText.Height - this.margin
                                    - this.textBoxNotes.Top;

            //CONTROL ANCHOR SETTINGS - Required Text Field  Properties
            this.labelRequiredText.Left = margin;
            // The required-field label sits directly below the notes box, above the buttons.
            this.labelRequiredText.Top = this.textBoxNotes.Top + this.textBoxNotes.Height + margin;

            //CONTROL ANCHOR SETTINGS - Save/Cancel Buttons
            this.buttonCancel.Left = this.ClientSize.Width - this.buttonCancel.Width - this.margin;
            // Cancel is pinned to the bottom-right corner of the client area.
            this.buttonCancel.Top = this.ClientSize.Height - this.buttonCancel.Height - this.margin;

            this.buttonOK.Left = this.buttonCancel.Left - this.margin - this.buttonOK.Width;
            // OK shares Cancel's row; its top is taken from Cancel's height so both buttons line
            // up.
            this.buttonOK.Top = this.ClientSize.Height - this.buttonCancel.Height - this.margin;

        }

        /// <summary>
        /// Keeps the picture at the right edge of the group and stretches the project combo over
        /// the space between its label and the picture.
        /// </summary>
        public override void groupBoxProject_Resize(object sender, EventArgs e)
        {
            pictureBoxProject.Left = this.groupBoxProject.Width - this.margin - pictureBoxProject.Width;
            pictureBoxProject.Top = (margin * 2) + labelOffset;
            // Only the height follows the group; the picture's width stays at the 130 set in
            // InitializeComponent.
            pictureBoxProject.Height = this.groupBoxProject.Height - pictureBoxProject.Top - margin;

            labelProjectRequired.Left = margin;
            labelProjectRequired.Top = pictureBoxProject.Top;

            labelProject.Left = labelProjectRequired.Left + labelProjectRequired.Width + margin/2;
            labelProject.Top = pictureBoxProject.Top;

            comboBoxProject.Left = labelProject.Left + labelProject.Width + margin;
            comboBoxProject.Top = labelProject.Top;
            // The combo's width is the gap between the end of the label and the picture, less one
            // margin.
            comboBoxProject.Width = pictureBoxProject.Left - margin - comboBoxProject.Left;
        }

        /// <summary>
        /// Lays the details out in two rows, with the amount and size on the first and the rating
        /// on the second, then fits the group's height to the rating row.
        /// </summary>
        public override void groupBoxDetails_Resize(object sender, EventArgs e)
        {
            //Resize event
            labelAmount.Left = margin;
            labelAmount.Top = (margin * 2) + labelOffset;

            numericUpDownAmount.Left = labelAmount.Left + labelAmount.Width + margin;
            numericUpDownAmount.Top = labelAmount.Top;
            // The amount box keeps a fixed width of 100 pixels; the size combo takes the rest of
            // the row.
            numericUpDownAmount.Width = 100;

            //Project Size Label
            labelProjectSize.Left = numericUpDownAmount.Left + numericUpDownAmount.Width + margin;
            labelProjectSize.Top = (margin * 2) + labelOffset;

            comboBoxProjectSize.Left = labelProjectSize.Left + labelProjectSize.Width + margin;
            comboBoxProjectSize.Top = labelProjectSize.Top;
            comboBoxProjectSize.Width = this.groupBoxDetails.Width - comboBoxProjectSize.Left - margin;

            //Project Rating Label
            labelProjectRating.Left = labelAmount.Left;
            // The second row starts one margin below the size combo, moved down by labelOffset
            // like the first row.
            labelProjectRating.Top = comboBoxProjectSize.Top + comboBoxProjectSize.Height + margin + labelOffset;

            comboBoxProjectRating.Left = labelProjectRating.Left + labelProjectRating.Width + margin;
            comboBoxProjectRating.Top = labelProjectRating.Top;
            comboBoxProjectRating.Width = this.groupBoxDetails.Width - margin - comboBoxProjectRating.Left;

            //Change groupBox Height to it's controls
            if (this.groupBoxDetails.Height != this.comboBoxProjectRating.Top + this.comboBoxProjectRating.Height + margin)
            {
                this.groupBoxDetails.Height = this.comboBoxProjectRating.Top + this.comboBoxProjectRating.Height + margin;
            }
        }

        //Load the picture box
        public override void comboBoxProject_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ProjectID stays 0 when nothing is selected or when GetProjectID returns 0; then the
            // image is cleared and the picture box is disabled.
            int ProjectID = 0;

            if (comboBoxProject.SelectedItem != null)
            {
                ProjectID = addEditItemController.GetProjectID(comboBoxProject.SelectedItem.ToString());
            }

            if (ProjectID != 0)
            {
                pictureBoxProject.Image = addEditItemController.GetProjectImage(ProjectID);
                pictureBoxProject.Enabled = true;
            }
            else
            {
                pictureBoxProject.Image = null;
                pictureBoxProject.Enabled = false;
            }

            //refresh image
            pictureBoxProject.Refresh();

        }

        #endregion


        #region FUNCTIONS

        /// <summary>
        /// Set the data for the object
        /// </summary>
        public override bool SetData()
        {
            // Every path that does not throw returns true.
            bool rtnValue = true;

            CommonFormatFunctions commonformatfunctions = new CommonFormatFunctions();
            // The DAO is used only for its field-name members, to index the data row.
            MyInventoryProjects dao = new MyInventoryProjects();

            // Without a row, the project id comes from the inherited field, so Add mode looks up
            // the name of whatever id that field holds.
            int    currentProjectID     = this.currentProjectID;
            string currentProjectName   = "";
            decimal currentAmount       = 0;
            string currentProjectSize   = "";
            string currentRating        = "";
            string currentNotes         = "";

            if (addEditItemController != null)
            {
                if (addEditItemController.currentDataRow != null)
                {
                    // Ids are read as text and converted, so an empty or non-numeric value throws
                    // here, and the exception reaches the Load handler's catch.
                    currentProjectID = Convert.ToInt32(addEditItemController.currentDataRow[dao.FIELD_MYINVENTORYPROJECTPROJECTID].ToString());

                    // A non-numeric amount leaves the amount at 0.
                    if (isNumber(addEditItemController.currentDataRow[dao.FIELD_MYINVENTORYPROJECTAMOUNT].ToString()))
                    {
                        currentAmount = Convert.ToDecimal(addEditItemController.currentDataRow[dao.FIELD_MYINVENTORYPROJECTAMOUNT].ToString());
                    }

                    // Size and rating are stored as ids, but the combos hold display names, so
                    // each id is turned into its name.
                    currentProjectSize = addEditItemController.GetCategoryItemName(Convert.ToInt32(addEditItemController.currentDataRow[dao.FIELD_MYINVENTORYPROJECTPROJECTSIZEID].ToString()));
                    currentRating = addEditItemController.GetRatingName(Convert.ToInt32(addEditItemController.currentDataRow[dao.FIELD_MYINVENTORYPROJECTRATINGID].ToString()));
                    currentNotes = addEditItemController.currentDataRow[dao.FIELD_MYINVENTORYPROJECTDESCRIPTION].ToString();

                }

                //Override for display
                this.CurrentParentDisplayName = "";

                // Runs even without a row, using the id taken from the field above.
                currentProjectName = addEditItemController.GetProjectName(currentProjectID);

            }

            // Selection is by name; a name that is not in the list, including the empty default,
            // leaves the selection unchanged.
            comboBoxProject.SelectedItem = currentProjectName;
            // NumericUpDown.Value throws if the amount is outside the control's Minimum and
            // Maximum; Maximum is set to Int32.MaxValue in InitializeComponent.
            numericUpDownAmount.Value = currentAmount;
            comboBoxProjectSize.SelectedItem = currentProjectSize;
            comboBoxProjectRating.SelectedItem = currentRating;
            textBoxNotes.Text = currentNotes;

            //Reset variables
            commonformatfunctions = null;
            dao = null;

            return rtnValue;
        }

        /// <summary>
        /// Set the first focus
        /// </summary>
        public override void SetFirstFocus()
        {
            //Set focus on first text box
            if (!setFocus)
            {
                // Focus is set only once; after setFocus is true, later calls do nothing.
                if (numericUpDownAmount != null)
                {
                    numericUpDownAmount.Focus();
                    // Puts the caret at the start without selecting any text.
                    numericUpDownAmount.Select(0, 0);
                    setFocus = true;
                }
            }

        }

        /// <summary>
        /// Fills the project list through the controller, then selects the row's project by name.
        /// </summary>
        public override void LoadProjectComboBox()
        {
            if (addEditItemController != null)
            {
                int projectid = 0;

                if (addEditItemController.currentDataRow != null)
                {
                    MyInventoryProjects dao = new MyInventoryProjects();
                    // The project id is read from the row only in Edit mode; otherwise it stays 0.
                    projectid = Convert.ToInt32(addEditItemController.currentDataRow[dao.FIELD_MYINVENTORYPROJECTPROJECTID].ToString());
                    dao = null;
                }

                // False is passed to the controller's combo loader on every call.
                bool DirectProjectsOnly = false;
                //Load the combo box
                comboBoxProject = addEditItemController.LoadProjectComboBox(comboBoxProject, DirectProjectsOnly);

                //Default the value
                string currentProjectName = "";
                // An id of 0 skips the name lookup, so the empty name leaves nothing selected.
                if (projectid != 0)
                {
                    currentProjectName = addEditItemController.GetProjectName(projectid);
                }

                SetSelectedItem(comboBoxProject, currentProjectName);

            }
        }

        /// <summary>
        /// Clears the rating combo, then fills it through the inherited loader with the row's
        /// rating id, or 0 when there is no row.
        /// </summary>
        public override void LoadProjectRatingComboBox()
        {
            if (addEditItemController != null)
            {
                //Clear the combo box first
                addEditItemController.ClearComboBox(comboBoxProjectRating);

                int ratingID = 0;

                if (addEditItemController.currentDataRow != null)
                {
                    MyInventoryProjects dao = new MyInventoryProjects();
                    ratingID = Convert.ToInt32(addEditItemController.currentDataRow[dao.FIELD_MYINVENTORYPROJECTRATINGID].ToString());
                    dao = null;
                }

                LoadRatingsComboBox(comboBoxProjectRating, ratingID);

            }
        }

        /// <summary>
        /// Fills the size list through the controller and selects the row's size by name.
        /// </summary>
        public override void LoadProjectSizeComboBox()
        {
            if (addEditItemController != null)
            {

                //Load the combo box
                comboBoxProjectSize = addEditItemController.LoadProjectSizesComboBox(comboBoxProjectSize);

                int sizeID = 0;
                string currentSizeName = "";

                if (addEditItemController.currentDataRow != null)
                {
                    MyInventoryProjects dao = new MyInventoryProjects();
                    sizeID = Convert.ToInt32(addEditItemController.currentDataRow[dao.FIELD_MYINVENTORYPROJECTPROJECTSIZEID].ToString());
                    if (sizeID != 0)
                    {
                        currentSizeName = addEditItemController.GetProjectSizeName(sizeID);
                        // currentProjectSizeID is updated only when the row holds a nonzero size
                        // id.
                        this.currentProjectSizeID = sizeID;
                    }

                    dao = null;
                }


                SetSelectedItem(comboBoxProjectSize, currentSizeName);
            }
        }

        /// <summary>
        /// Selects an item by its text; a null or empty text leaves the current selection
        /// untouched.
        /// </summary>
        public void SetSelectedItem(ComboBox comboBox, string selectedItem)
        {
            if (comboBox != null)
            {
                if (!String.IsNullOrEmpty(selectedItem))
                {
                    //Select the correct item for the current Item
                    comboBox.SelectedItem = selectedItem;
                }
            }

        }

        //Validate the form
        public override bool ValidateForm()
        {
            // The only check is that a project is selected; a failure shows a message box and
            // moves focus to the project combo.
            bool rtnvalue = true;
            CommonFormFunctions commonformfunctions = new CommonFormFunctions();
            string msg = "";

            //Project dropdown is empty. 
            if (comboBoxProject.SelectedItem == null)
            {
                rtnvalue = false;
                msg = "You must select a Project.";
                comboBoxProject.Focus();
            }
            
            //Show the error message
            if (msg != "")
            {
                commonformfunctions.MsgBox(this, msg, "", MessageBoxButtons.OK);
            }

            commonformfunctions = null;
            return rtnvalue;
        }

        /// <summary>
        /// Save function
        /// </summary>
        public override bool Save()
        {
            // Returns the result of the last step reached: the controller's save, then the panel
            // update, then the chart refresh.
            bool rtnValue = false;

            if (addEditItemController != null)
            {
                bool add = false;

                // A currentID of 0 means a new record; this flag later chooses between adding and
                // updating the panel.
                if (currentID == 0)
                {
                    add = true;
                }

                //Get the project
                int currentProjectID = 0;
                string currentProject = "";
                if (comboBoxProject != null)
                {
                    if (comboBoxProject.SelectedItem != null)
                    {
                        currentProject = comboBoxProject.SelectedItem.ToString();
                        // The project id is looked up from the selected name.
                        currentProjectID = Convert.ToInt32(addEditItemController.GetProjectID(comboBoxProject.SelectedItem.ToString()));
                    }
                }

                //Get the amount
                decimal currentAmount = numericUpDownAmount.Value;

                int currentProjectSizeID = 0;
                string currentProjectSize = "";
                if (comboBoxProjectSize.SelectedItem != null)
                {
                    currentProjectSize = comboBoxProjectSize.SelectedItem.ToString();
                    currentProjectSizeID = addEditItemController.GetProjectSizeID(currentProjectSize);
                }

                //Get the rating ID
                int currentRatingID = 0;
                string currentRating = "";
                if (comboBoxProjectRating.SelectedItem != null)
                {
                    currentRating = comboBoxProjectRating.SelectedItem.ToString();
                    currentRatingID = addEditItemController.GetRatingID(currentRating);
                }

                //Get the notes for opinion
                string currentNotes = textBoxNotes.Text;

                //Save
                if (addEditItemController != null)
                {
                    // The controller receives display names rather than ids, together with the
                    // controls themselves.
                    rtnValue = addEditItemController.Save(currentProject, currentAmount, currentProjectSize, currentRating, currentParentID, currentNotes, this.checkedListBoxProjectCategoryItems, this.checkedListBoxProjectKeywords, this.comboBoxProject, this.comboBoxProjectSize, this.comboBoxProjectRating);
                }

                if (rtnValue == true)
                {

                    //Get the current ID from the table
                    SystemUserDAO.MyInventoryProjects projectdao = new MyInventoryProjects();
                    // The saved record is found again by the controller's currentID, which may
                    // differ from the view's.
                    System.Data.DataRow dr = projectdao.Find(addEditItemController.currentID);
                    if (dr != null)
                    {
                        // currentID and the last-updated text are only refreshed when Find returns
                        // a row; otherwise they keep their old values. This form makes no
                        // last-updated box of its own.
                        currentID = Convert.ToInt32(dr[projectdao.FIELD_MYINVENTORYPROJECTID].ToString());
                        if (this.textBoxLastUpdated != null)
                        {
                            this.textBoxLastUpdated.Text = dr[projectdao.FIELD_MYINVENTORYPROJECTLASTUPDATED].ToString();
                        }
                    }

                    //Get the chart type id
                    int charttype = 0;
                    if (addEditItemController != null)
                    {
                        // The chart type id is looked up by the fixed name "Project".
                        charttype = addEditItemController.GetChartTypeID("Project");
                    }

                    //Set the chart type id from the controller for adds and updates
                    if (add == true)
                    {
                        // New records are added to the module's available panel, and existing ones
                        // are updated there.
                        rtnValue = currentModule.AddToAvailablePanel(charttype, currentID);
                    }
                    else
                    {
                        rtnValue = currentModule.UpdateAvailablePanel(charttype, currentID);
                    }

                    //update the other controls - include a methodolgy for open charts in other views
                    if (rtnValue == true)
                    {
                        // Open charts are refreshed only when the panel step succeeded.
                        rtnValue = currentModule.UpdateOpenCharts();
                    }

                    
                    projectdao = null;
                }

                else
                {
                    // When the controller's save fails, a message is shown and Save returns false
                    // without touching the panels.
                    string message = "There was a problem saving the record.";
                    string title = "Record Not Saved";
                    DisplayMessage(message, title);

                    rtnValue = false;
                }
            }

            return rtnValue;
        }
        #endregion

        #region VALIDATION ROUTINES
        /// <summary>
        /// This function makes sure all required fields are set in the 
        /// appropriate way.
        /// </summary>
        public override bool ValidateRequiredFields()
        {
            // Starts false and becomes true only when a project is selected.
            bool rtnvalue = false;

            string message = "";
            string title = "Missing Required Field";
            Control control = null;

            //Check 1 
            if (comboBoxProject.SelectedItem == null)
            {
                message = "You must select a project.";
                control = comboBoxProject;
            }
            else
            {
                rtnvalue = true;
            }
            
            //Show the Error Message
            if (rtnvalue == false)
            {
                DisplayMessage(message, title);
                // control is never null here, because it is set in the same branch that leaves
                // rtnvalue false.
                control.Focus();
            }

            return rtnvalue;
        }
        #endregion    
    }
}
