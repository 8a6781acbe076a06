/*
 * Runs a Windows Forms dialog for adding or editing one wish-list sewing pattern entry: the user
 * picks a manufacturer, then a pattern from that manufacturer's list with its picture, and enters
 * an amount, size, rating and notes. Each constructor creates a
 * MyWishListSewingPatternAddEditItemController, which holds the current data row and does all
 * lookups and storage; whether that row is null decides between Add and Edit mode. On Load the
 * combos are filled in a fixed order, the row's values are copied in by SetData, and the layout is
 * computed by the Resize handlers from widthMargin and heightMargin. Save reads the controls back,
 * has the controller store them, re-reads the stored row for its ID, then updates the module's
 * available panel and open charts.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using errorLogger = QuanoLix.easySuite.Controllers.Logger.ErrorLogger;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditItemController;
using PictureView = QuanoLix.easySuite.easyModules.easySewingPatterns.Views.PictureView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditItemView
{
    /// <summary>
    /// Summary description for AddEditItemView.
    /// </summary>
    public class MyWishListSewingPatternAddEditItemView : IAddEditItemView
    {
        // Set the name of the module IAddEditItemForm is being used with.
        private const string MODULENAME = "MyWishListSewingPatternAddEditItemView.cs";

        public DataTable moduleItemCategoryItemsDataTable;
        public DataTable moduleItemKeywordsDataTable;
        public string delimStr = ",";
        #region Constructors

        /// <summary>
        /// Takes no data row, so the view never sets the controller's currentDataRow here; the Load
        /// handler later picks Add or Edit from whatever row the controller holds.
        /// </summary>
        public MyWishListSewingPatternAddEditItemView(int currentid, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
        {
            // Builds the controls and wires their events before any field is set; the Load handler
            // that uses the fields runs only later, when the form loads.
            InitializeComponent();
            currentID = currentid;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            // With a null module the controller is still created, but currentModuleID keeps its
            // earlier value.
            if (currentmodule != null)
            {
                currentModuleID = currentmodule.currentModuleID;
            }
            addEditItemController = new MyWishListSewingPatternAddEditItemController(currentid, mdiparent, currentmodule);
        }

        /// <summary>
        /// Hands the row to both the view and the controller, because SetData and the combo loaders
        /// read it through addEditItemController.currentDataRow, not through the view's own field.
        /// </summary>
        public MyWishListSewingPatternAddEditItemView(int currentid, System.Windows.Forms.Form mdiparent, easyModule currentmodule, DataRow currentdatarow)
        {
            InitializeComponent();
            currentID = currentid;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            if (currentmodule != null)
            {
                currentModuleID = currentmodule.currentModuleID;
            }
            currentDataRow = currentdatarow;
            addEditItemController = new MyWishListSewingPatternAddEditItemController(currentid, mdiparent, currentmodule);
            addEditItemController.currentDataRow = currentdatarow;
        }

        /// <summary>
        /// Also sets currentParentID, which Save passes to the controller as the list the entry
        /// goes on; the other constructors leave it at its existing value.
        /// </summary>
        public MyWishListSewingPatternAddEditItemView(int currentid, int currentparentid, System.Windows.Forms.Form mdiparent, easyModule currentmodule, DataRow currentdatarow)
        {
            InitializeComponent();
            currentID = currentid;
            currentParentID = currentparentid;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            if (currentmodule != null)
            {
                currentModuleID = currentmodule.currentModuleID;
            }
            currentDataRow = currentdatarow;
            addEditItemController = new MyWishListSewingPatternAddEditItemController(currentid, mdiparent, currentmodule);
            addEditItemController.currentDataRow = currentdatarow;
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// The Location and Size values set here are only starting values: AddEditItemView_Resize
        /// and the two group box Resize handlers recompute every position from the margins. The
        /// Amount box shows two decimal places, the three combos are DropDownList style so only
        /// listed items can be selected, and the Cancel button carries DialogResult.Cancel.
        /// </summary>
        public override void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MyWishListSewingPatternAddEditItemView));

            this.groupBoxSewingPattern = new System.Windows.Forms.GroupBox();
            this.labelSewingPatternManufacturer = new System.Windows.Forms.Label();
            this.comboBoxSewingPatternManufacturer = new System.Windows.Forms.ComboBox();
            this.labelSewingPatternRequired = new System.Windows.Forms.Label();
            this.labelSewingPattern = new System.Windows.Forms.Label();
            this.comboBoxSewingPattern = new System.Windows.Forms.ComboBox();
            this.pictureBoxSewingPattern = new System.Windows.Forms.PictureBox();
            this.groupBoxDetails = new System.Windows.Forms.GroupBox();
            this.labelAmount = new System.Windows.Forms.Label();
            this.numericUpDownAmount = new System.Windows.Forms.NumericUpDown();
            this.labelSewingPatternSize = new System.Windows.Forms.Label();
            this.comboBoxSewingPatternSize = new System.Windows.Forms.ComboBox();
            this.labelSewingPatternRating = new System.Windows.Forms.Label();
            this.comboBoxSewingPatternRating = new ComboBoxExView();
            this.labelNotes = new System.Windows.Forms.Label();
            this.textBoxNotes = new System.Windows.Forms.TextBox();
            this.labelRequiredText = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();

            this.groupBoxSewingPattern.SuspendLayout();
            this.groupBoxDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelSewingPatternManufacturer
            // 
            this.labelSewingPatternManufacturer.Location = new System.Drawing.Point(8, 10);
            this.labelSewingPatternManufacturer.Name = "labelSewingPatternManufacturer";
            this.labelSewingPatternManufacturer.Size = new System.Drawing.Size(100, 17);
            this.labelSewingPatternManufacturer.TabIndex = 1;
            this.labelSewingPatternManufacturer.Text = "Manufacturer:";
            this.labelSewingPatternManufacturer.Visible = true;
            this.labelSewingPatternManufacturer.AutoSize = true;
            // 
            // comboBoxSewingPatternManufacturer
            // 
            this.comboBoxSewingPatternManufacturer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSewingPatternManufacturer.ItemHeight = 13;
            this.comboBoxSewingPatternManufacturer.Location = new System.Drawing.Point(88, 276);
            this.comboBoxSewingPatternManufacturer.Name = "comboBoxSewingPatternManufacturer";
            this.comboBoxSewingPatternManufacturer.Size = new System.Drawing.Size(240, 21);
            this.comboBoxSewingPatternManufacturer.TabIndex = 7;
            comboBoxSewingPatternManufacturer.Text = "";
            this.comboBoxSewingPatternManufacturer.Visible = true;
            this.comboBoxSewingPatternManufacturer.SelectedIndexChanged += new System.EventHandler(this.comboBoxSewingPatternManufacturer_SelectedIndexChanged);
            this.comboBoxSewingPatternManufacturer.AutoSize = true;
            // 
            // labelSewingPatternRequired
            // 
            this.labelSewingPatternRequired.Location = new System.Drawing.Point(2, 10);
            this.labelSewingPatternRequired.Name = "labelSewingPatternRequired";
            this.labelSewingPatternRequired.Size = new System.Drawing.Size(6, 17);
            this.labelSewingPatternRequired.TabIndex = 0;
            this.labelSewingPatternRequired.Text = "*";
            this.labelSewingPatternRequired.ForeColor = System.Drawing.Color.Red;
            this.labelSewingPatternRequired.Visible = true;
            this.labelSewingPatternRequired.AutoSize = true;
            // 
            // labelSewingPattern
            // 
            this.labelSewingPattern.Location = new System.Drawing.Point(8, 10);
            this.labelSewingPattern.Name = "labelSewingPattern";
            this.labelSewingPattern.Size = new System.Drawing.Size(100, 17);
            this.labelSewingPattern.TabIndex = 1;
            this.labelSewingPattern.Text = "SewingPattern:";
            this.labelSewingPattern.Visible = true;
            this.labelSewingPattern.AutoSize = true;
            // 
            // comboBoxSewingPattern
            // 
            this.comboBoxSewingPattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSewingPattern.ItemHeight = 13;
            this.comboBoxSewingPattern.Location = new System.Drawing.Point(88, 276);
            this.comboBoxSewingPattern.Name = "comboBoxSewingPattern";
            this.comboBoxSewingPattern.Size = new System.Drawing.Size(240, 21);
            this.comboBoxSewingPattern.TabIndex = 7;
            this.comboBoxSewingPattern.Text = "";
            this.comboBoxSewingPattern.Visible = true;
            this.comboBoxSewingPattern.SelectedIndexChanged += new System.EventHandler(this.comboBoxSewingPattern_SelectedIndexChanged);
            this.comboBoxSewingPattern.AutoSize = true;
            // 
            // pictureBoxSewingPattern
            // 
            this.pictureBoxSewingPattern.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxSewingPattern.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxSewingPattern.Location = new System.Drawing.Point(340, 10);
            this.pictureBoxSewingPattern.Name = "pictureBoxSewingPattern";
            this.pictureBoxSewingPattern.Size = new System.Drawing.Size(130, 130);
            this.pictureBoxSewingPattern.TabIndex = 3;
            this.pictureBoxSewingPattern.Visible = true;
            // 
            // groupBoxSewingPattern
            // 
            this.groupBoxSewingPattern.Controls.Add(this.labelSewingPatternManufacturer);
            this.groupBoxSewingPattern.Controls.Add(this.comboBoxSewingPatternManufacturer);
            this.groupBoxSewingPattern.Controls.Add(this.labelSewingPatternRequired);
            this.groupBoxSewingPattern.Controls.Add(this.labelSewingPattern);
            this.groupBoxSewingPattern.Controls.Add(this.comboBoxSewingPattern);
            this.groupBoxSewingPattern.Controls.Add(this.pictureBoxSewingPattern);
            this.groupBoxSewingPattern.Location = new System.Drawing.Point(280, 40);
            this.groupBoxSewingPattern.Name = "groupBoxSewingPattern";
            this.groupBoxSewingPattern.Size = new System.Drawing.Size(128, 100);
            this.groupBoxSewingPattern.TabIndex = 8;
            this.groupBoxSewingPattern.TabStop = false;
            this.groupBoxSewingPattern.Text = "SEWINGPATTERN";
            this.groupBoxSewingPattern.Resize += new System.EventHandler(this.groupBoxSewingPattern_Resize);
            // 
            // labelAmount
            // 
            this.labelAmount.Location = new System.Drawing.Point(8, 10);
            this.labelAmount.Name = "labelAmount";
            this.labelAmount.Size = new System.Drawing.Size(80, 17);
            this.labelAmount.TabIndex = 1;
            this.labelAmount.Text = "Amount:";
            this.labelAmount.Visible = true;
            this.labelAmount.AutoSize = true;
            // 
            // numericUpDownAmount
            // 
            this.numericUpDownAmount.Location = new System.Drawing.Point(88, 36);
            this.numericUpDownAmount.Name = "numericUpDownAmount";
            this.numericUpDownAmount.Size = new System.Drawing.Size(240, 20);
            this.numericUpDownAmount.TabIndex = 3;
            this.numericUpDownAmount.Text = "";
            this.numericUpDownAmount.DecimalPlaces = 2;
            this.numericUpDownAmount.Visible = true;
            this.numericUpDownAmount.ValueChanged += new System.EventHandler(this.numericUpDownAmount_ValueChanged);
            this.numericUpDownAmount.AutoSize = true;
            // 
            // labelSewingPatternSize
            // 
            this.labelSewingPatternSize.Location = new System.Drawing.Point(8, 10);
            this.labelSewingPatternSize.Name = "labelSewingPatternSize";
            this.labelSewingPatternSize.Size = new System.Drawing.Size(120, 17);
            this.labelSewingPatternSize.TabIndex = 1;
            this.labelSewingPatternSize.Text = "SewingPatternSize:";
            this.labelSewingPatternSize.Visible = true;
            this.labelSewingPatternSize.AutoSize = true;
            // 
            // comboBoxSewingPatternSize
            // 
            this.comboBoxSewingPatternSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSewingPatternSize.ItemHeight = 13;
            this.comboBoxSewingPatternSize.Location = new System.Drawing.Point(88, 276);
            this.comboBoxSewingPatternSize.Name = "comboBoxSewingPatternSize";
            this.comboBoxSewingPatternSize.Size = new System.Drawing.Size(240, 21);
            this.comboBoxSewingPatternSize.TabIndex = 7;
            this.comboBoxSewingPatternSize.Text = "";
            this.comboBoxSewingPatternSize.Visible = true;
            this.comboBoxSewingPatternSize.SelectedIndexChanged += new System.EventHandler(this.comboBoxSewingPatternSize_SelectedIndexChanged);
            this.comboBoxSewingPatternSize.AutoSize = true;
            // 
            // labelSewingPatternRating
            // 
            this.labelSewingPatternRating.Location = new System.Drawing.Point(8, 10);
            this.labelSewingPatternRating.Name = "labelSewingPatternRating";
            this.labelSewingPatternRating.Size = new System.Drawing.Size(80, 17);
            this.labelSewingPatternRating.TabIndex = 1;
            this.labelSewingPatternRating.Text = "Rating:";
            this.labelSewingPatternRating.Visible = true;
            this.labelSewingPatternRating.AutoSize = true;
            // 
            // comboBoxSewingPatternRating
            // 
            this.comboBoxSewingPatternRating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSewingPatternRating.ItemHeight = 13;
            this.comboBoxSewingPatternRating.Location = new System.Drawing.Point(88, 276);
            this.comboBoxSewingPatternRating.Name = "comboBoxSewingPatternRating";
            this.comboBoxSewingPatternRating.Size = new System.Drawing.Size(240, 21);
            this.comboBoxSewingPatternRating.TabIndex = 7;
            this.comboBoxSewingPatternRating.Text = "";
            this.comboBoxSewingPatternRating.Visible = true;
            this.comboBoxSewingPatternRating.SelectedIndexChanged += new System.EventHandler(this.comboBoxSewingPatternRating_SelectedIndexChanged);
            this.comboBoxSewingPatternRating.AutoSize = true;
            // 
            // groupBoxDetails
            // 
            this.groupBoxDetails.Controls.Add(this.labelAmount);
            this.groupBoxDetails.Controls.Add(this.numericUpDownAmount);
            this.groupBoxDetails.Controls.Add(this.labelSewingPatternSize);
            this.groupBoxDetails.Controls.Add(this.comboBoxSewingPatternSize);
            this.groupBoxDetails.Controls.Add(this.labelSewingPatternRating);
            this.groupBoxDetails.Controls.Add(this.comboBoxSewingPatternRating);
            this.groupBoxDetails.Location = new System.Drawing.Point(280, 40);
            this.groupBoxDetails.Name = "groupBoxDetails";
            this.groupBoxDetails.Size = new System.Drawing.Size(128, 150);
            this.groupBoxDetails.TabIndex = 8;
            this.groupBoxDetails.TabStop = false;
            this.groupBoxDetails.Text = "DETAILS";
            this.groupBoxDetails.Resize += new System.EventHandler(this.groupBoxDetails_Resize);
            // 
            // labelNotes
            // 
            this.labelNotes.Location = new System.Drawing.Point(8, 464);
            this.labelNotes.Name = "labelNotes";
            this.labelNotes.Size = new System.Drawing.Size(80, 17);
            this.labelNotes.TabIndex = 37;
            this.labelNotes.Text = "Notes:";
            this.labelNotes.Visible = true;
            this.labelNotes.AutoSize = true;
            // 
            // textBoxNotes
            // 
            this.textBoxNotes.Location = new System.Drawing.Point(88, 464);
            this.textBoxNotes.Multiline = true;
            this.textBoxNotes.Name = "textBoxNotes";
            this.textBoxNotes.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxNotes.Size = new System.Drawing.Size(240, 40);
            this.textBoxNotes.TabIndex = 38;
            this.textBoxNotes.Visible = true;
            this.textBoxNotes.TextChanged += new System.EventHandler(this.textBoxNotes_TextChanged);
            // 
            // labelRequiredText
            // 
            this.labelRequiredText.Location = new System.Drawing.Point(2, 379);
            this.labelRequiredText.Name = "labelRequiredText";
            this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
            this.labelRequiredText.TabIndex = 20;
            this.labelRequiredText.Text = "* Required Field";
            this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
            this.labelRequiredText.Visible = true;
            this.labelRequiredText.AutoSize = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(176, 120);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "&OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            this.buttonOK.AutoSize = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(256, 120);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.buttonCancel.AutoSize = true;
            // 
            // MyWishListSewingPatternAddEditItemView
            // 
            this.ClientSize = new System.Drawing.Size(600, 625);
            this.Load += new System.EventHandler(this.AddEditItemView_Load);
            this.Resize += new System.EventHandler(this.AddEditItemView_Resize);
            this.Controls.Add(this.groupBoxSewingPattern);
            this.Controls.Add(this.groupBoxDetails);
            this.Controls.Add(this.labelNotes);
            this.Controls.Add(this.textBoxNotes);
            this.Controls.Add(this.labelRequiredText);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Name = "MyWishListSewingPatternAddEditItemView";
            this.Text = "Add/Edit My WishList SewingPattern";

            this.groupBoxSewingPattern.ResumeLayout(false);
            this.groupBoxDetails.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Event Handler for AddEditItemView_Load
        /// </summary>
        public override void AddEditItemView_Load(object sender, System.EventArgs e)
        {
            try
            {
                bool bSuccess = false;

                if (addEditItemController != null)
                {
                    // Has the controller load its data for currentID first, so the name and ID
                    // lookups used by the combo loaders below have data to work on.
                    bSuccess = addEditItemController.LoadSewingPatternData(currentID);

                    // The manufacturer combo must be filled before the pattern combo, because
                    // LoadSewingPatternComboBox takes its manufacturer from the manufacturer
                    // combo's selection when there is one.
                    LoadSewingPatternManufacturerComboBox();
                    LoadSewingPatternComboBox();
                    LoadSewingPatternSizesComboBox();
                    LoadSewingPatternRatingComboBox();

                    // SetData runs in both modes, so Add mode still shows the pattern named by
                    // currentSewingPatternID and its manufacturer.
                    SetData();
                    // No row on the controller means a new entry (Add); a row means an existing
                    // entry (Edit), which is then copied into the controls once more.
                    if (addEditItemController.currentDataRow == null)
                    {
                        currentMode = Mode.Add;
                        this.Text = "Add";
                    }
                    else
                    {
                        currentMode = Mode.Edit;
                        this.Text = "Edit";

                        bSuccess = SetData();

                    }
                } // if (addEditItemController != null)

                // Whichever branch ran, the caption ends up as this combined title.
                this.Text = "Add/Edit My WishList SewingPattern";

                SetLocation();
                // firstTextBox is cleared before SetFirstFocus, which sets focus on the Amount box
                // instead.
                firstTextBox = null;
                // Calls the Resize handler directly so the layout is computed once before the user
                // first sees the form, not only when it is resized.
                this.AddEditItemView_Resize(sender, e);
                this.SetFirstFocus();
                // Reset only after every control has been filled and laid out, so whatever the
                // fill steps set before this point does not carry over.
                IsDirty = false;
                this.EnableMenuItems();

                if (addEditItemController != null)
                {
                    addEditItemController.EnableMenuItems();
                }
            } // try (AddEditItemView_Load(object sender, System.EventArgs e))
            catch (System.Exception ex_general)
            {
                // Any exception during loading is logged with this file's name and the method name
                // and is not rethrown, so the form stays open in whatever state loading reached.
                errorLogger.LogError(MODULENAME, "AddEditItemView_Load()", ex_general.Message, ex_general.StackTrace, ex_general);
            }
        } // private void AddEditItemView_Load(object sender, System.EventArgs e)


        /// <summary>
        /// Event Handler for AddEditItemView_Resize
        /// </summary>
        public override void AddEditItemView_Resize(object sender, System.EventArgs e)
        {
            // size groupBoxSewingPattern
            this.groupBoxSewingPattern.Left = this.widthMargin;
            // Both group boxes span the client width with one widthMargin on each side; e.g. with
            // a margin of 8 and the 600-pixel client width, Left is 8 and Width is 600 - 8 - 8 =
            // 584.
            this.groupBoxSewingPattern.Top = this.heightMargin;
            // Setting this width raises the pattern group's Resize event when the width changes,
            // and that handler fixes the group's height; the next box's Top below depends on that
            // height, so this order matters.
            this.groupBoxSewingPattern.Width = this.ClientSize.Width - this.widthMargin - this.groupBoxSewingPattern.Left;

            // size groupBoxDetails
            this.groupBoxDetails.Left = this.widthMargin;
            // Stacked one heightMargin below the pattern group; setting the width on the next line
            // likewise lets the details group fix its own height before the notes are placed under
            // it.
            this.groupBoxDetails.Top = this.groupBoxSewingPattern.Top + this.groupBoxSewingPattern.Height + this.heightMargin;
            this.groupBoxDetails.Width = this.ClientSize.Width - this.widthMargin - this.groupBoxDetails.Left;

            // size labelNotes
            this.labelNotes.Left = this.widthMargin;
            this.labelNotes.Top = this.groupBoxDetails.Top + this.groupBoxDetails.Height + this.heightMargin;

            // size textBoxNotes
            this.textBoxNotes.Left = this.labelNotes.Left + this.labelNotes.Width + this.widthMargin;
            // The notes box starts on the same row as its label, to the right of the label.
            this.textBoxNotes.Top = this.groupBoxDetails.Top + this.groupBoxDetails.Height + this.heightMargin;
            this.textBoxNotes.Width = this.ClientSize.Width - this.textBoxNotes.Left - this.widthMargin;
            // The notes box takes all remaining height down to one margin above the buttons; e.g.
            // client height 625, margin 8, a 23-pixel OK button and Top 300 give 625 - 8 - 23 - 8
            // - 300 = 286.
            this.textBoxNotes.Height = this.ClientSize.Height - this.heightMargin - this.buttonOK.Height - this.heightMargin - this.textBoxNotes.Top;

            // size labelRequiredText
            this.labelRequiredText.Left = this.widthMargin;
            // Anchored to the bottom-left corner, on the same bottom line as the buttons.
            this.labelRequiredText.Top = this.ClientSize.Height - this.labelRequiredText.Height - this.heightMargin;

            // size buttonCancel
            this.buttonCancel.Left = this.ClientSize.Width - this.buttonCancel.Width - this.widthMargin;
            // Cancel sits in the bottom-right corner, one margin in from each edge.
            this.buttonCancel.Top = this.ClientSize.Height - this.buttonCancel.Height - this.heightMargin;

            // size buttonOK
            this.buttonOK.Left = buttonCancel.Left - this.widthMargin - this.buttonOK.Width;
            // Uses Cancel's height for the Top so both buttons share one row; OK sits one margin
            // to the left of Cancel.
            this.buttonOK.Top = this.ClientSize.Height - this.buttonCancel.Height - this.heightMargin;
        } // private void AddEditItemView_Resize(object sender, System.EventArgs e)

        /// <summary>
        /// Event Handler for groupBoxSewingPattern_Resize
        /// </summary>
        public override void groupBoxSewingPattern_Resize(object sender, System.EventArgs e)
        {
            // size pictureBoxSewingPattern
            this.pictureBoxSewingPattern.Left = this.groupBoxSewingPattern.Width - this.widthMargin - this.pictureBoxSewingPattern.Width;
            // The picture box is pinned to the group's right edge; its Top of three margins leaves
            // room for the group caption, as do the label Tops below.
            this.pictureBoxSewingPattern.Top = this.heightMargin * 3;

            // size labelSewingPatternManufacturer
            this.labelSewingPatternManufacturer.Left = this.widthMargin + this.labelSewingPatternRequired.Width + this.widthMargin;
            this.labelSewingPatternManufacturer.Top = this.heightMargin * 3;

            // size comboBoxSewingPatternManufacturer
            this.comboBoxSewingPatternManufacturer.Left = this.labelSewingPatternManufacturer.Left + this.labelSewingPatternManufacturer.Width + this.widthMargin;
            this.comboBoxSewingPatternManufacturer.Top = this.labelSewingPatternManufacturer.Top;
            // Each combo stops three margins short of the picture box, so the combos shrink and
            // grow with the group width.
            this.comboBoxSewingPatternManufacturer.Width = this.pictureBoxSewingPattern.Left - this.widthMargin * 3 - this.comboBoxSewingPatternManufacturer.Left;

            // size labelSewingPatternRequired
            this.labelSewingPatternRequired.Left = this.widthMargin;
            // The asterisk marks the pattern row as required and sits one margin below the
            // manufacturer combo.
            this.labelSewingPatternRequired.Top = this.comboBoxSewingPatternManufacturer.Top + this.comboBoxSewingPatternManufacturer.Height + this.heightMargin;

            this.labelSewingPattern.Left = this.labelSewingPatternRequired.Left + this.labelSewingPatternRequired.Width + this.widthMargin;
            this.labelSewingPattern.Top = this.labelSewingPatternRequired.Top;

            // size comboBoxSewingPattern
            this.comboBoxSewingPattern.Left = this.labelSewingPattern.Left + this.labelSewingPattern.Width + this.widthMargin;
            this.comboBoxSewingPattern.Top = this.labelSewingPattern.Top;
            this.comboBoxSewingPattern.Width = this.pictureBoxSewingPattern.Left - this.widthMargin * 3 - this.comboBoxSewingPattern.Left;
            // Puts the pattern combo on top of the z-order inside the group box, so it is drawn
            // over any sibling it overlaps.
            comboBoxSewingPattern.BringToFront();

            // Realigns the manufacturer combo to the pattern combo's Left so both combos start at
            // the same x even though their labels differ in width; its Width is then recomputed
            // from the new Left.
            this.comboBoxSewingPatternManufacturer.Left = this.comboBoxSewingPattern.Left;
            comboBoxSewingPatternManufacturer.Width = pictureBoxSewingPattern.Left - widthMargin * 3 - comboBoxSewingPatternManufacturer.Left;

            // size groupBoxSewingPattern
            if (this.groupBoxSewingPattern.Height != this.pictureBoxSewingPattern.Top + this.pictureBoxSewingPattern.Height + this.heightMargin)
            {
                // Sizes the group to end one margin below the picture; e.g. with a margin of 8 it
                // is 24 + 130 + 8 = 162. Setting Height raises Resize again, and on that pass the
                // inequality check fails, so the handler does not keep calling itself.
                this.groupBoxSewingPattern.Height = this.pictureBoxSewingPattern.Top + this.pictureBoxSewingPattern.Height + this.heightMargin;
            }
        } // private void groupBoxSewingPattern_Resize(object sender, System.EventArgs e)

        /// <summary>
        /// Event Handler for groupBoxDetails_Resize
        /// </summary>
        public override void groupBoxDetails_Resize(object sender, System.EventArgs e)
        {

            // size labelAmount
            this.labelAmount.Left = this.widthMargin;
            // First row: the Amount label, then the Amount box at a fixed width of 100, then the
            // size label and a size combo that stretches to the group's right edge.
            this.labelAmount.Top = this.heightMargin * 3;

            // size numericUpDownAmount
            this.numericUpDownAmount.Left = this.labelAmount.Left + this.labelAmount.Width + this.widthMargin;
            this.numericUpDownAmount.Top = this.labelAmount.Top;
            this.numericUpDownAmount.Width = 100;

            // size labelSewingPatternSize
            this.labelSewingPatternSize.Left = this.numericUpDownAmount.Left + this.numericUpDownAmount.Width + this.widthMargin;
            this.labelSewingPatternSize.Top = this.heightMargin * 3;

            // size comboBoxSewingPatternSize
            this.comboBoxSewingPatternSize.Left = this.labelSewingPatternSize.Left + this.labelSewingPatternSize.Width + this.widthMargin;
            this.comboBoxSewingPatternSize.Top = this.labelSewingPatternSize.Top;
            this.comboBoxSewingPatternSize.Width = this.groupBoxDetails.Width - this.comboBoxSewingPatternSize.Left - this.widthMargin;

            // size labelSewingPatternRating
            this.labelSewingPatternRating.Left = this.labelAmount.Left;
            // Second row: the Rating label under the Amount label, with the rating combo lined up
            // with the Amount box's Left and stretching to the right edge.
            this.labelSewingPatternRating.Top = this.comboBoxSewingPatternSize.Top + this.comboBoxSewingPatternSize.Height + this.heightMargin;

            // size comboBoxSewingPatternRating
            this.comboBoxSewingPatternRating.Left = this.numericUpDownAmount.Left;
            this.comboBoxSewingPatternRating.Top = this.labelSewingPatternRating.Top;
            this.comboBoxSewingPatternRating.Width = this.groupBoxDetails.Width - this.widthMargin - this.comboBoxSewingPatternRating.Left;

            // size groupBoxDetails
            if (this.groupBoxDetails.Height != this.comboBoxSewingPatternRating.Top + this.comboBoxSewingPatternRating.Height + this.heightMargin)
            {
                // Same guarded height fit as the pattern group, here ending one margin below the
                // rating combo.
                this.groupBoxDetails.Height = this.comboBoxSewingPatternRating.Top + this.comboBoxSewingPatternRating.Height + this.heightMargin;
            }
        } // private void groupBoxDetails_Resize(object sender, System.EventArgs e)
        /// <summary>
        /// Event Handler for comboBoxSewingPatternManufacturer_SelectedIndexChanged
        /// </summary>
        public override void comboBoxSewingPatternManufacturer_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // An ID of 0 stands for no manufacturer, both when nothing is selected and when the
            // controller finds no ID for the selected text.
            int manufacturerID = 0;
            if (comboBoxSewingPatternManufacturer.SelectedItem != null)
            {
                manufacturerID = addEditItemController.GetManufacturerID(comboBoxSewingPatternManufacturer.SelectedItem.ToString());
            }
            if (manufacturerID != 0)
            {
                // Refills the pattern list with that manufacturer's patterns and enables it; the
                // field keeps whatever combo the controller returns.
                comboBoxSewingPattern = addEditItemController.LoadSewingPatternComboBox(comboBoxSewingPattern, manufacturerID);
                comboBoxSewingPattern.Enabled = true;
            }
            else
            {
                comboBoxSewingPattern.Enabled = false;
                // Without a manufacturer the pattern combo is disabled and its selection cleared,
                // so no pattern from an earlier manufacturer stays selected.
                comboBoxSewingPattern.SelectedItem = null;
            }
        } // private void comboBoxSewingPatternManufacturer_SelectedIndexChanged(object sender, System.EventArgs e)

        /// <summary>
        /// Event Handler for comboBoxSewingPattern_SelectedIndexChanged
        /// </summary>
        public override void comboBoxSewingPattern_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int sewingPatternID = 0;
            if (comboBoxSewingPattern.SelectedItem != null)
            {
                // The pattern ID is looked up by its display text, so two patterns with the same
                // name cannot be told apart here.
                sewingPatternID = addEditItemController.GetSewingPatternID(comboBoxSewingPattern.SelectedItem.ToString());
            }
            if (sewingPatternID != 0)
            {
                // With a pattern found, the picture box shows the image the controller returns for
                // it; otherwise the picture is cleared and the box disabled.
                pictureBoxSewingPattern.Image = addEditItemController.GetSewingPatternImage(sewingPatternID);
                pictureBoxSewingPattern.Enabled = true;
            }
            else
            {
                pictureBoxSewingPattern.Image = null;
                pictureBoxSewingPattern.Enabled = false;
            }
            // Forces an immediate redraw so the new or cleared image shows at once.
            pictureBoxSewingPattern.Refresh();
        } // private void comboBoxSewingPattern_SelectedIndexChanged(object sender, System.EventArgs e)
        /// <summary>
        /// SetData() sets the control values from the current data row.
        /// </summary>
        public override bool SetData()
        {
            // Initialize variables
            bool bSuccess = true;
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            // SewingPattern Object
            MyWishListSewingPatterns myWishListSewingPatternTable = new MyWishListSewingPatterns();

            // Starts from currentSewingPatternID, so in Add mode, with no row, the pattern and
            // manufacturer shown come from that field.
            int sewingPatternID = currentSewingPatternID;
            string sewingPatternDescription = "";
            int manufacturerID = 0;
            string manufacturerName = "";
            decimal sewingPatternAmount = 0;
            string sewingPatternSizeName = "";
            string sewingPatternRatingName = "";
            string notes = "";

            if (addEditItemController != null)
            {
                if (addEditItemController.currentDataRow != null)
                {
                    // The ID columns are converted from their text with Convert.ToInt32; a DBNull
                    // column yields an empty string, on which Convert.ToInt32 throws, and when
                    // SetData runs from the Load handler that exception reaches its catch and log.
                    sewingPatternID = Convert.ToInt32(addEditItemController.currentDataRow[myWishListSewingPatternTable.FIELD_MYWISHLISTSEWINGPATTERNSEWINGPATTERNID].ToString());
                    // The amount is converted only when isNumber accepts its text, so a blank or
                    // non-numeric amount leaves 0.
                    if (isNumber(addEditItemController.currentDataRow[myWishListSewingPatternTable.FIELD_MYWISHLISTSEWINGPATTERNAMOUNT].ToString()))
                    {
                        sewingPatternAmount = Convert.ToDecimal(addEditItemController.currentDataRow[myWishListSewingPatternTable.FIELD_MYWISHLISTSEWINGPATTERNAMOUNT].ToString());
                    }
                    // Size and rating IDs in the row are turned into display names, because the
                    // combos are selected by name, not by ID.
                    sewingPatternSizeName = addEditItemController.GetCategoryItemName(Convert.ToInt32(addEditItemController.currentDataRow[myWishListSewingPatternTable.FIELD_MYWISHLISTSEWINGPATTERNSIZEID].ToString()));
                    sewingPatternRatingName = addEditItemController.GetCategoryItemName(Convert.ToInt32(addEditItemController.currentDataRow[myWishListSewingPatternTable.FIELD_MYWISHLISTSEWINGPATTERNRATINGID].ToString()));
                    // The notes box shows the row's description column.
                    notes = addEditItemController.currentDataRow[myWishListSewingPatternTable.FIELD_MYWISHLISTSEWINGPATTERNDESCRIPTION].ToString();
                }
                CurrentParentDisplayName = "";
                // Chains pattern ID to pattern name, pattern ID to manufacturer ID, and
                // manufacturer ID to manufacturer name.
                sewingPatternDescription = addEditItemController.GetSewingPatternName(sewingPatternID);
                manufacturerID = addEditItemController.GetManufacturerFromSewingPattern(sewingPatternID);
                manufacturerName = addEditItemController.GetManufacturerName(manufacturerID);
            }
            // The manufacturer is selected before the pattern because a change of manufacturer can
            // raise its SelectedIndexChanged handler, which refills the pattern list for that
            // manufacturer; the pattern name is then chosen from that list.
            comboBoxSewingPatternManufacturer.SelectedItem = manufacturerName;
            comboBoxSewingPattern.SelectedItem = sewingPatternDescription;
            // The Maximum is raised to a stored amount above the default 100, so the value fits the
            // control's range.
            if (sewingPatternAmount > numericUpDownAmount.Maximum)
            {
                numericUpDownAmount.Maximum = sewingPatternAmount;
            }
            // Only the upper bound is widened above; Value must still lie between Minimum and
            // Maximum or NumericUpDown throws ArgumentOutOfRangeException.
            numericUpDownAmount.Value = sewingPatternAmount;
            comboBoxSewingPatternSize.SelectedItem = sewingPatternSizeName;
            comboBoxSewingPatternRating.SelectedItem = sewingPatternRatingName;
            textBoxNotes.Text = notes;

            commonFormatFunctions = null;
            myWishListSewingPatternTable = null;

            // bSuccess is never set to false, so SetData returns true unless it throws.
            return bSuccess;
        } // public override bool SetData()

        /// <summary>
        /// SetFirstFocus() sets the focus to the first input control on the form.
        /// </summary>
        public override void SetFirstFocus()
        {
            // setFocus makes this a one-time step: once the Amount box has taken focus, later
            // calls do nothing.
            if (!setFocus)
            {
                if (this.numericUpDownAmount != null)
                {
                    this.numericUpDownAmount.Focus();
                    // Puts the caret at the start of the Amount text with nothing selected.
                    this.numericUpDownAmount.Select(0, 0);
                    setFocus = true;
                }
            }
        } // public void SetFirstFocus()

        /// <summary>
        /// LoadSewingPatternManufacturerComboBox()
        /// </summary>
        public override void LoadSewingPatternManufacturerComboBox()
        {
            if (addEditItemController != null)
            {
                // The controller fills the list; the code below then works out which manufacturer
                // to select.
                comboBoxSewingPatternManufacturer = addEditItemController.LoadSewingPatternManufacturerComboBox(comboBoxSewingPatternManufacturer);

                int sewingPatternID = 0;
                int manufacturerID = 0;
                string manufacturer = "";
                if (addEditItemController.currentDataRow != null)
                {
                    MyWishListSewingPatterns myWishListSewingPatternTable = new MyWishListSewingPatterns();
                    sewingPatternID = Convert.ToInt32(addEditItemController.currentDataRow[myWishListSewingPatternTable.FIELD_MYWISHLISTSEWINGPATTERNSEWINGPATTERNID].ToString());

                    manufacturerID = addEditItemController.GetManufacturerFromSewingPattern(sewingPatternID);
                    // A manufacturer ID of 0 leaves the name empty, and SetSelectedItem then keeps
                    // whatever selection the controller left.
                    if (manufacturerID != 0)
                    {
                        manufacturer = addEditItemController.GetManufacturerName(manufacturerID);
                    }

                    myWishListSewingPatternTable = null;
                } // if (addEditItemController.currentDataRow != null)
                SetSelectedItem(comboBoxSewingPatternManufacturer, manufacturer);
            }
        } // private void LoadSewingPatternManufacturerComboBox()

        /// <summary>
        /// LoadSewingPatternComboBox()
        /// </summary>
        public override void LoadSewingPatternComboBox()
        {
            if (addEditItemController != null)
            {
                int sewingPatternID = 0;
                int manufacturerID = 0;
                if (addEditItemController.currentDataRow != null)
                {
                    MyWishListSewingPatterns myWishListSewingPatternTable = new MyWishListSewingPatterns();
                    sewingPatternID = Convert.ToInt32(addEditItemController.currentDataRow[myWishListSewingPatternTable.FIELD_MYWISHLISTSEWINGPATTERNSEWINGPATTERNID].ToString());
                    myWishListSewingPatternTable = null;
                }
                // Prefers the manufacturer currently selected in the manufacturer combo and falls
                // back to the manufacturer of the row's pattern; in Add mode with no selection
                // that fallback uses pattern ID 0.
                if ((comboBoxSewingPatternManufacturer != null) && (comboBoxSewingPatternManufacturer.SelectedItem != null))
                {
                    manufacturerID = addEditItemController.GetManufacturerID(comboBoxSewingPatternManufacturer.SelectedItem.ToString());
                }
                else
                {
                    manufacturerID = addEditItemController.GetManufacturerFromSewingPattern(sewingPatternID);
                }

                bool loadSubitems = true;
                // This call passes loadSubitems as true, unlike the two-argument call in the
                // manufacturer change handler.
                comboBoxSewingPattern = addEditItemController.LoadSewingPatternComboBox(comboBoxSewingPattern, manufacturerID, loadSubitems);

                string sewingPatternDescription = "";
                // A pattern name is looked up only for a real ID; with 0 it stays empty and the
                // selection is left as the loader set it.
                if (sewingPatternID != 0)
                {
                    sewingPatternDescription = addEditItemController.GetSewingPatternName(sewingPatternID);
                }

                SetSelectedItem(comboBoxSewingPattern, sewingPatternDescription);
            }
        } // private void LoadSewingPatternComboBox()

        /// <summary>
        /// LoadSewingPatternRatingComboBox()
        /// </summary>
        public override void LoadSewingPatternRatingComboBox()
        {
            if (addEditItemController != null)
            {
                // The rating combo is cleared here before being filled, unlike the other combos,
                // which the controller's loaders fill.
                addEditItemController.ClearComboBox(comboBoxSewingPatternRating);

                int sewingPatternRatingID = 0;
                if (addEditItemController.currentDataRow != null)
                {
                    MyWishListSewingPatterns myWishListSewingPatternTable = new MyWishListSewingPatterns();
                    sewingPatternRatingID = Convert.ToInt32(addEditItemController.currentDataRow[myWishListSewingPatternTable.FIELD_MYWISHLISTSEWINGPATTERNRATINGID].ToString());
                    myWishListSewingPatternTable = null;
                }
                // Passes the stored rating ID, or 0 when there is no row.
                LoadRatingsComboBox(comboBoxSewingPatternRating, sewingPatternRatingID);
            }
        } // private void LoadSewingPatternRatingComboBox()

        /// <summary>
        /// LoadSewingPatternSizesComboBox()
        /// </summary>
        public override void LoadSewingPatternSizesComboBox()
        {
            if (addEditItemController != null)
            {
                comboBoxSewingPatternSize = addEditItemController.LoadSewingPatternSizesComboBox(comboBoxSewingPatternSize);

                int sewingPatternSizeID = 0;
                string sewingPatternSize = "";
                if (addEditItemController.currentDataRow != null)

                {MyWishListSewingPatterns myWishListSewingPatternTable = new MyWishListSewingPatterns();
                    sewingPatternSizeID = Convert.ToInt32(addEditItemController.currentDataRow[myWishListSewingPatternTable.FIELD_MYWISHLISTSEWINGPATTERNSIZEID].ToString());
                    if (sewingPatternSizeID != 0)
                    {
                        sewingPatternSize = addEditItemController.GetSewingPatternSizeName(sewingPatternSizeID);
                        // currentSewingPatternSizeID is updated only for a non-zero stored size.
                        currentSewingPatternSizeID = sewingPatternSizeID;
                    }
                    myWishListSewingPatternTable = null;
                }
                SetSelectedItem(comboBoxSewingPatternSize, sewingPatternSize);
            }
        } // private void LoadSewingPatternSizesComboBox()


        /// <summary>
        /// Set Selected Item. Let's us set the selected item even if the comboBox may not be enabled at the time.
        /// </summary>
        public void SetSelectedItem(ComboBox comboBox, string selectedItem)
        {
            // A null combo or an empty name changes nothing, so loaders can call this without
            // checks in Add mode, where the names stay empty.
            if (comboBox != null)
            {
                if (!string.IsNullOrEmpty(selectedItem))
                {
                    comboBox.SelectedItem = selectedItem;
                }
            }
        }

        /// <summary>
        /// ValidateForm() performs a number of checks to ensure that all data entered is valid.
        /// </summary>
        /// <returns>Boolean</returns>
        public override bool ValidateForm()
        {
            bool isValid = true;

            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

            #region Validate MyWishListSewingPattern data
            string displayMessage = "";

            // A selected pattern is the only rule checked; the other fields may stay empty.
            if (comboBoxSewingPattern.SelectedItem == null)
            {
                isValid = false;
                displayMessage = "You must select a SewingPattern.";
                // Focus moves to the pattern combo so the user lands on the field to fix.
                comboBoxSewingPattern.Focus();
            }

            #endregion

            #region Display message if isValid is false
            // The message is non-empty exactly when a check failed, so the box appears only for
            // invalid input.
            if (displayMessage != "")
            {
                commonFormFunctions.MsgBox(this, displayMessage, "", MessageBoxButtons.OK);
            }
            #endregion

            commonFormFunctions = null;

            return isValid;
        }


        /// <summary>
        /// Save updated item
        /// </summary>
        public override bool Save()
        {
            bool bSuccess = false;

            if (addEditItemController != null)
            {
                // Concerning bRecordSaved. This is to determine if the record has already
                // been saved. If true, then we know to do an update instead of an insert.
                bool bRecordSaved = false;
                // A currentID of 0 means the entry has not been stored yet.
                if (currentID != 0)
                {
                    bRecordSaved = true;
                }

                int sewingPatternID = 0;
                string sewingPatternDescription = "";
                // With no pattern selected, the description stays empty and the ID 0.
                if (comboBoxSewingPattern.SelectedItem != null)
                {
                    sewingPatternDescription = comboBoxSewingPattern.SelectedItem.ToString();
                    sewingPatternID = Convert.ToInt32(addEditItemController.GetSewingPatternID(comboBoxSewingPattern.SelectedItem.ToString()));
                }
                decimal sewingPatternAmount = numericUpDownAmount.Value;
                int sewingPatternSizeID = 0;
                string sewingPatternSizeName = "";
                // Size and rating follow the same rule: empty name and ID 0 when nothing is
                // selected, otherwise the ID is looked up from the selected text.
                if (comboBoxSewingPatternSize.SelectedItem != null)
                {
                    sewingPatternSizeName = comboBoxSewingPatternSize.SelectedItem.ToString();
                    sewingPatternSizeID = addEditItemController.GetSewingPatternSizeID(sewingPatternSizeName);
                }

                int sewingPatternRatingID = 0;
                string sewingPatternRating = "";
                if (comboBoxSewingPatternRating.SelectedItem != null)
                {
                    sewingPatternRating = comboBoxSewingPatternRating.SelectedItem.ToString();
                    sewingPatternRatingID = addEditItemController.GetRatingID(sewingPatternRating);
                }
                string notes = textBoxNotes.Text;

                // Save MyWishListSewingPattern
                if (addEditItemController != null)
                {
                    // The controller receives the combos as well as the display names, and the list
                    // the entry goes on.
                    bSuccess = addEditItemController.Save(sewingPatternDescription, sewingPatternAmount, sewingPatternSizeName,
                            sewingPatternRating, currentParentID, notes, checkedListBoxSewingPatternCategoryItems, checkedListBoxSewingPatternKeywords, comboBoxSewingPattern,
                            comboBoxSewingPatternSize, comboBoxSewingPatternRating);
                }

                // Get currentID for MyWishListSewingPattern
                if (bSuccess)
                {
                    MyWishListSewingPatterns myWishListSewingPatternTable = new MyWishListSewingPatterns();
                    // The saved row is looked up again by the ID the controller saved it under, to
                    // read back its ID (and its last-updated time, where there is a box for it:
                    // this dialog makes none of its own).
                    DataRow sewingPatternDataRow = myWishListSewingPatternTable.Find(addEditItemController.currentID);

                    // If no row is found, currentID keeps its old value.
                    if (sewingPatternDataRow != null)
                    {
                        // Storing the new ID means a later Save from the same dialog sees a
                        // non-zero currentID and counts as an update.
                        currentID = Convert.ToInt32(sewingPatternDataRow[myWishListSewingPatternTable.FIELD_MYWISHLISTSEWINGPATTERNID].ToString());
                        if (textBoxLastUpdated != null)
                        {
                            textBoxLastUpdated.Text = sewingPatternDataRow[myWishListSewingPatternTable.FIELD_MYWISHLISTSEWINGPATTERNLASTUPDATED].ToString();
                        }
                    }

                    int chartTypeID = 0;
                    if (addEditItemController != null)
                    {
                        // The chart type is looked up by the fixed name "SewingPattern".
                        chartTypeID = addEditItemController.GetChartTypeID("SewingPattern");
                    }

                    // A new entry is added to the module's available panel; an existing one is
                    // updated there.
                    if (!bRecordSaved)
                    {
                        bSuccess = currentModule.AddToAvailablePanel(chartTypeID, currentID);
                    }
                    else
                    {
                        bSuccess = currentModule.UpdateAvailablePanel(chartTypeID, currentID);
                    }

                    if (bSuccess)
                    {
                        // Open charts are refreshed only if the panel step succeeded, so bSuccess
                        // ends false at the first failing step.
                        bSuccess = currentModule.UpdateOpenCharts();
                    }
                    myWishListSewingPatternTable = null;
                }
                else
                {
                    // Error Message
                    string displayMessage = "There was a problem saving the record.";
                    string displayTitle = "Record Not Saved";
                    // Shown only when the controller's save reports failure; the panel and charts
                    // are then left alone.
                    DisplayMessage(displayMessage, displayTitle);
                    bSuccess = false;
                }
            }
            // Returns false without showing anything when there is no controller.
            return bSuccess;
        } // Save()


        /// <summary>
        /// Validate that the required fields are entered.
        /// </summary>
        public override bool ValidateRequiredFields()
        {
            bool requiredFieldsEntered = false;
            string message = "";
            string title = "Missing Required Field";

            Control control = null;

            // Applies the same single rule as ValidateForm, but reports it through DisplayMessage
            // with its own title.
            if (comboBoxSewingPattern.SelectedItem == null)
            {
                message = "You must select a sewingPattern.";
                control = comboBoxSewingPattern;
            }
            else
            { requiredFieldsEntered = true; }


            // Display message if requiredFieldsEntered is false
            if (!requiredFieldsEntered)
            {
                DisplayMessage(message, title);
                // control is never null here, because it is set in the only branch that leaves
                // requiredFieldsEntered false.
                control.Focus();
            }

            return requiredFieldsEntered;
        } // private bool ValidateRequiredFields()

        #endregion Event Handlers
    } // public class MyWishListSewingPatternAddEditItemView : IAddEditItemView
} // namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditItemView
