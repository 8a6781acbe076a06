/*
 * Lets a user add or edit one inventory entry that ties a quilt pattern to an amount, a quilt
 * size, a rating and free-text notes. The constructors store the record ID, parent form and
 * module, plus the data row when editing. Each constructor creates a controller that does every
 * lookup and the actual save. On Load the manufacturer, pattern, size and rating lists are filled
 * through the controller, then SetData copies the row's values into the controls. Manufacturer is
 * filled first because the pattern list is filled using the selected manufacturer's ID. The Resize
 * handlers place every control from margin and labelOffset, and Save reads the controls back,
 * passes them to the controller, then refreshes the module's available panel and open charts.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.AddEditItemView
{
    /// <summary>
    /// 
    ///   MyInventoryQuiltPatternAddEditItemView.cs
    ///   
    ///   Description   : AddEditItemView user control for MyInventoryQuiltPatternAddEditItemView
    ///   
    ///   Design Patterns: View
    ///   
    ///
    ///                      -----------------AddEditItemController-----------------
    ///                      |                            |
    ///  SystemUserDAO --> ( MyInventoryQuiltPatternAddEditItemController ) <--> MyInventoryQuiltPatternAddEditItemView.cs
    ///                        |                            |
    ///                        |     ---CommonFormFunctions--        |        ------AddEditItemView------
    ///                        |     |                         |        |        |
    ///                  SystemDAOClass                     easySuite.easyFunctions     (MyInventoryQuiltPatternAddEditItemView.Designer)
    ///                        |
    ///                  CommonFunctions
    ///               
    /// 
    /// </summary>
    public class MyInventoryQuiltPatternAddEditItemView : IAddEditItemView
    {
        /// <summary>
        /// Passed to errorLogger as the source name when loading fails.
        /// </summary>
        private const string MODULENAME = "MyInventoryQuiltPatternAddEditItemView.cs";
        public DataTable moduleItemCategoryItemsDataTable;
        public DataTable moduleItemKeywordsDataTable;
        public string delimStr = ",";
        
        /// <summary>
        /// Add-mode constructor: no data row is given, so the controller's currentDataRow stays
        /// unset here and the Load handler treats a null row as Add mode.
        /// </summary>
        public MyInventoryQuiltPatternAddEditItemView(int currentid, Form mdiparent, easyModule currentmodule)
        {
            // Must run first, because every later step and event handler works on the controls it
            // creates.
            InitializeComponent();

            this.currentID = currentid;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;

            // currentModuleID is copied only when a module is given; with a null module it is left
            // as it was.
            if (currentmodule != null)
            {
                this.currentModuleID = currentmodule.currentModuleID;
            }
            // The controller gets the same ID, parent form and module, and does all data access
            // for this view.
            this.addEditItemController = new MyInventoryQuiltPatternAddEditItemController(currentid, mdiparent, currentmodule);
        }

        /// <summary>
        /// Edit-mode constructor: the row is given to both the view and the controller.
        /// </summary>
        public MyInventoryQuiltPatternAddEditItemView(int currentid, Form mdiparent, easyModule currentmodule, DataRow currentdatarow)
        {
            InitializeComponent();

            this.currentID = currentid;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;

            if (currentmodule != null)
            {
                this.currentModuleID = currentmodule.currentModuleID;
            }
            this.currentDataRow = currentdatarow;
            this.addEditItemController = new MyInventoryQuiltPatternAddEditItemController(currentid, mdiparent, currentmodule);
            // The Load handler, SetData and the Load*ComboBox methods read the row from the
            // controller, not from this.currentDataRow, so this assignment is what makes the form
            // open in Edit mode.
            this.addEditItemController.currentDataRow = currentdatarow;
        }

        /// <summary>
        /// Same as the edit constructor, but also records currentParentID, which Save later passes
        /// to the controller's Save.
        /// </summary>
        public MyInventoryQuiltPatternAddEditItemView(int currentid, int currentparentid, Form mdiparent, easyModule currentmodule, DataRow currentdatarow)
        {
            InitializeComponent();

            this.currentID = currentid;
            this.currentParentID = currentparentid;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;

            if (currentmodule != null)
            {
                this.currentModuleID = currentmodule.currentModuleID;
            }
            this.currentDataRow = currentdatarow;

            this.addEditItemController = new MyInventoryQuiltPatternAddEditItemController(currentid, mdiparent, currentmodule);
            this.addEditItemController.currentDataRow = currentdatarow;
        }

        /// <summary>
        /// Initialize the view's components.
        /// </summary>
        override public void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MyInventoryQuiltPatternAddEditItemView));
            this.groupBoxQuiltPattern = new System.Windows.Forms.GroupBox();
            this.labelQuiltPatternManufacturer = new System.Windows.Forms.Label();
            this.comboBoxQuiltPatternManufacturer = new System.Windows.Forms.ComboBox();
            this.labelQuiltPatternRequired = new System.Windows.Forms.Label();
            this.labelQuiltPattern = new System.Windows.Forms.Label();
            this.comboBoxQuiltPattern = new System.Windows.Forms.ComboBox();
            this.pictureBoxQuiltPattern = new System.Windows.Forms.PictureBox();
            this.groupBoxDetails = new System.Windows.Forms.GroupBox();
            this.labelAmount = new System.Windows.Forms.Label();
            this.numericUpDownAmount = new System.Windows.Forms.NumericUpDown();
            this.labelQuiltSize = new System.Windows.Forms.Label();
            this.comboBoxQuiltSize = new System.Windows.Forms.ComboBox();
            this.labelQuiltPatternRating = new System.Windows.Forms.Label();
            this.comboBoxQuiltPatternRating = new ComboBoxExView();
            this.labelNotes = new System.Windows.Forms.Label();
            this.textBoxNotes = new System.Windows.Forms.TextBox();
            this.labelRequiredText = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxQuiltPattern.SuspendLayout();
            this.groupBoxDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelQuiltPatternManufacturer
            // 
            this.labelQuiltPatternManufacturer.Location = new System.Drawing.Point(8, 10);
            this.labelQuiltPatternManufacturer.Name = "labelQuiltPatternManufacturer";
            this.labelQuiltPatternManufacturer.Size = new System.Drawing.Size(80, 17);
            this.labelQuiltPatternManufacturer.TabIndex = 1;
            this.labelQuiltPatternManufacturer.Text = "Manufacturer:";
            this.labelQuiltPatternManufacturer.Visible = true;
            // 
            // comboBoxQuiltPatternManufacturer
            // 
            this.comboBoxQuiltPatternManufacturer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxQuiltPatternManufacturer.ItemHeight = 13;
            this.comboBoxQuiltPatternManufacturer.Location = new System.Drawing.Point(88, 276);
            this.comboBoxQuiltPatternManufacturer.Name = "comboBoxQuiltPatternManufacturer";
            this.comboBoxQuiltPatternManufacturer.Size = new System.Drawing.Size(240, 21);
            this.comboBoxQuiltPatternManufacturer.TabIndex = 7;
            this.comboBoxQuiltPatternManufacturer.Text = "";
            this.comboBoxQuiltPatternManufacturer.Visible = true;
            this.comboBoxQuiltPatternManufacturer.SelectedIndexChanged += new System.EventHandler(this.comboBoxQuiltPatternManufacturer_SelectedIndexChanged);
            // 
            // labelQuiltPatternRequired
            // 
            this.labelQuiltPatternRequired.Location = new System.Drawing.Point(2, 10);
            this.labelQuiltPatternRequired.Name = "labelQuiltPatternRequired";
            this.labelQuiltPatternRequired.Size = new System.Drawing.Size(6, 17);
            this.labelQuiltPatternRequired.TabIndex = 0;
            this.labelQuiltPatternRequired.Text = "*";
            this.labelQuiltPatternRequired.ForeColor = System.Drawing.Color.Red;
            this.labelQuiltPatternRequired.Visible = true;
            // 
            // labelQuiltPattern
            // 
            this.labelQuiltPattern.Location = new System.Drawing.Point(8, 10);
            this.labelQuiltPattern.Name = "labelQuiltPattern";
            this.labelQuiltPattern.Size = new System.Drawing.Size(75, 17);
            this.labelQuiltPattern.TabIndex = 1;
            this.labelQuiltPattern.Text = "QuiltPattern:";
            this.labelQuiltPattern.Visible = true;
            // 
            // comboBoxQuiltPattern
            // 
            this.comboBoxQuiltPattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxQuiltPattern.ItemHeight = 13;
            this.comboBoxQuiltPattern.Location = new System.Drawing.Point(88, 276);
            this.comboBoxQuiltPattern.Name = "comboBoxQuiltPattern";
            this.comboBoxQuiltPattern.Size = new System.Drawing.Size(240, 21);
            this.comboBoxQuiltPattern.TabIndex = 7;
            this.comboBoxQuiltPattern.Text = "";
            this.comboBoxQuiltPattern.Visible = true;
            this.comboBoxQuiltPattern.SelectedIndexChanged += new System.EventHandler(this.comboBoxQuiltPattern_SelectedIndexChanged);
            // 
            // pictureBoxQuiltPattern
            // 
            this.pictureBoxQuiltPattern.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxQuiltPattern.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxQuiltPattern.Location = new System.Drawing.Point(340, 10);
            this.pictureBoxQuiltPattern.Name = "pictureBoxQuiltPattern";
            this.pictureBoxQuiltPattern.Size = new System.Drawing.Size(130, 130);
            this.pictureBoxQuiltPattern.TabIndex = 3;
            this.pictureBoxQuiltPattern.Visible = true;
            // 
            // groupBoxQuiltPattern
            // 
            this.groupBoxQuiltPattern.Controls.Add(this.labelQuiltPatternManufacturer);
            this.groupBoxQuiltPattern.Controls.Add(this.comboBoxQuiltPatternManufacturer);
            this.groupBoxQuiltPattern.Controls.Add(this.labelQuiltPatternRequired);
            this.groupBoxQuiltPattern.Controls.Add(this.labelQuiltPattern);
            this.groupBoxQuiltPattern.Controls.Add(this.comboBoxQuiltPattern);
            this.groupBoxQuiltPattern.Controls.Add(this.pictureBoxQuiltPattern);
            this.groupBoxQuiltPattern.Location = new System.Drawing.Point(280, 40);
            this.groupBoxQuiltPattern.Name = "groupBoxQuiltPattern";
            this.groupBoxQuiltPattern.Size = new System.Drawing.Size(128, 100);
            this.groupBoxQuiltPattern.TabIndex = 8;
            this.groupBoxQuiltPattern.TabStop = false;
            this.groupBoxQuiltPattern.Text = "QUILTPATTERN";
            this.groupBoxQuiltPattern.Resize += new System.EventHandler(this.groupBoxQuiltPattern_Resize);
            // 
            // labelAmount
            // 
            this.labelAmount.Location = new System.Drawing.Point(8, 10);
            this.labelAmount.Name = "labelAmount";
            this.labelAmount.Size = new System.Drawing.Size(80, 17);
            this.labelAmount.TabIndex = 1;
            this.labelAmount.Text = "Amount:";
            this.labelAmount.Visible = true;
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
            // 
            // labelQuiltSize
            // 
            this.labelQuiltSize.Location = new System.Drawing.Point(8, 10);
            this.labelQuiltSize.Name = "labelQuiltSize";
            this.labelQuiltSize.Size = new System.Drawing.Size(80, 17);
            this.labelQuiltSize.TabIndex = 1;
            this.labelQuiltSize.Text = "QuiltSize:";
            this.labelQuiltSize.Visible = true;
            // 
            // comboBoxQuiltSize
            // 
            this.comboBoxQuiltSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxQuiltSize.ItemHeight = 13;
            this.comboBoxQuiltSize.Location = new System.Drawing.Point(88, 276);
            this.comboBoxQuiltSize.Name = "comboBoxQuiltSize";
            this.comboBoxQuiltSize.Size = new System.Drawing.Size(240, 21);
            this.comboBoxQuiltSize.TabIndex = 7;
            this.comboBoxQuiltSize.Text = "";
            this.comboBoxQuiltSize.Visible = true;
            this.comboBoxQuiltSize.SelectedIndexChanged += new System.EventHandler(this.comboBoxQuiltSize_SelectedIndexChanged);
            // 
            // labelQuiltPatternRating
            // 
            this.labelQuiltPatternRating.Location = new System.Drawing.Point(8, 10);
            this.labelQuiltPatternRating.Name = "labelQuiltPatternRating";
            this.labelQuiltPatternRating.Size = new System.Drawing.Size(80, 17);
            this.labelQuiltPatternRating.TabIndex = 1;
            this.labelQuiltPatternRating.Text = "Rating:";
            this.labelQuiltPatternRating.Visible = true;
            // 
            // comboBoxQuiltPatternRating
            // 
            this.comboBoxQuiltPatternRating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxQuiltPatternRating.ItemHeight = 13;
            this.comboBoxQuiltPatternRating.Location = new System.Drawing.Point(88, 276);
            this.comboBoxQuiltPatternRating.Name = "comboBoxQuiltPatternRating";
            this.comboBoxQuiltPatternRating.Size = new System.Drawing.Size(240, 21);
            this.comboBoxQuiltPatternRating.TabIndex = 7;
            this.comboBoxQuiltPatternRating.Text = "";
            this.comboBoxQuiltPatternRating.Visible = true;
            this.comboBoxQuiltPatternRating.SelectedIndexChanged += new System.EventHandler(this.comboBoxQuiltPatternRating_SelectedIndexChanged);
            // 
            // groupBoxDetails
            // 
            this.groupBoxDetails.Controls.Add(this.labelAmount);
            this.groupBoxDetails.Controls.Add(this.numericUpDownAmount);
            this.groupBoxDetails.Controls.Add(this.labelQuiltSize);
            this.groupBoxDetails.Controls.Add(this.comboBoxQuiltSize);
            this.groupBoxDetails.Controls.Add(this.labelQuiltPatternRating);
            this.groupBoxDetails.Controls.Add(this.comboBoxQuiltPatternRating);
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
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(176, 120);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "&OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(256, 120);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // MyInventoryQuiltPatternAddEditItemView
            // 
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Load += new System.EventHandler(this.AddEditItemView_Load);
            this.Resize += new System.EventHandler(this.AddEditItemView_Resize);
            this.Controls.Add(this.groupBoxQuiltPattern);
            this.Controls.Add(this.groupBoxDetails);
            this.Controls.Add(this.labelNotes);
            this.Controls.Add(this.textBoxNotes);
            this.Controls.Add(this.labelRequiredText);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Name = "MyInventoryQuiltPatternAddEditItemView";
            this.Text = "Add/Edit My Inventory QuiltPattern";
            this.groupBoxQuiltPattern.ResumeLayout(false);
            this.groupBoxDetails.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Initialize the view.  This is the handler for the AddEditItemView Load event.
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">EventArgs e</param>
        override public void AddEditItemView_Load(object sender, EventArgs e)
        {
            // Any exception while loading is logged and not rethrown, so the form can still open
            // with only some fields filled.
            try
            {
                bool success = false;

                if (this.addEditItemController != null)
                {
                    // Loads the pattern data for currentID through the controller before any list
                    // is filled.
                    success = this.addEditItemController.LoadQuiltPatternData(this.currentID);
                    // Order matters: the manufacturer list and its selection must exist before
                    // LoadQuiltPatternComboBox, which reads the selected manufacturer to get the
                    // ID it fills the pattern list with.
                    LoadQuiltPatternManufacturerComboBox();
                    LoadQuiltPatternComboBox();
                    LoadQuiltSizeComboBox();
                    LoadQuiltPatternRatingComboBox();
                    // Runs in both modes; with no row, SetData falls back to currentQuiltPatternID
                    // and empty defaults.
                    SetData();
                    
                    // The mode depends only on whether the controller holds a row, not on
                    // currentID.
                    if (this.addEditItemController.currentDataRow == null)
                    {
                        this.currentMode = IAddEditItemView.Mode.Add;
                        this.Text = "Add";
                    }
                    else
                    {
                        this.currentMode = IAddEditItemView.Mode.Edit;
                        this.Text = "Edit";
                        // In Edit mode SetData runs a second time, and its result is kept in
                        // success.
                        success = this.SetData();
                    }
                }

                // Replaces the "Add" or "Edit" title set above, so the window always shows this
                // fixed title.
                this.Text = "Add/Edit My Inventory QuiltPattern";
                SetLocation();
                firstTextBox = null;
                // Calls the resize handler directly so the layout is applied once before the form
                // is first shown.
                this.AddEditItemView_Resize(sender, e);
                SetFirstFocus();
                // Cleared after all the values above were set by code, so the form starts with no
                // unsaved changes.
                this.IsDirty = false;
                EnableMenuItems();

                // The controller gets its own chance to enable menu items once the view has done
                // so.
                if (this.addEditItemController != null)
                {
                    this.addEditItemController.EnableMenuItems();
                }
            }
            catch (Exception exc)
            {
                // Logs the method name, message, stack trace and exception; the error goes no
                // further.
                errorLogger.LogError(MODULENAME, "AddEditItemView_Load()", exc.Message, exc.StackTrace, exc);
            }
        }
        /// <summary>
        /// This is the handler for the Form Resize event.
        /// 
        /// To maintain a nice looking form, sizes and placements will automtaically be
        /// adjusted after other have changed.
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">EventArgs e</param>
        override public void AddEditItemView_Resize(object sender, System.EventArgs e)
        {

            // Stacks the parts from top to bottom: pattern group, details group, notes,
            // required-field label, then the buttons. With a margin of 8 and a client width of
            // 600, each group box is 600 - 16 = 584 wide.
            groupBoxQuiltPattern.Left = margin;
            groupBoxQuiltPattern.Top = margin;
            groupBoxQuiltPattern.Width = this.ClientSize.Width - (margin * 2);

            groupBoxDetails.Left = margin;
            // The details group starts one margin below wherever the pattern group ends, so a
            // change in the pattern group's height moves everything below it.
            groupBoxDetails.Top = groupBoxQuiltPattern.Top + groupBoxQuiltPattern.Height + margin;
            groupBoxDetails.Width = this.ClientSize.Width - (margin * 2);

            labelNotes.Left = margin;
            // labelOffset moves the label down so its text lines up with the text box beside it.
            labelNotes.Top = groupBoxDetails.Top + groupBoxDetails.Height + margin + labelOffset;

            // The notes box starts two margins to the right of its label.
            textBoxNotes.Left = labelNotes.Left + labelNotes.Width + (margin * 2);
            textBoxNotes.Top = groupBoxDetails.Top + groupBoxDetails.Height + margin;
            textBoxNotes.Width = this.ClientSize.Width - textBoxNotes.Left - margin;
            // The notes box takes whatever height is left above the required-field label and the
            // buttons. For example, with client height 400, margin 8, button height 23, label
            // height 17 and top 200, the result is 400 - 8 - 23 - 8 - 17 - 8 - 200 = 136.
            textBoxNotes.Height = this.ClientSize.Height - margin - buttonOK.Height - margin - labelRequiredText.Height - margin - textBoxNotes.Top;

            labelRequiredText.Left = margin;
            labelRequiredText.Top = textBoxNotes.Top + textBoxNotes.Height + margin;

            // Cancel is anchored to the bottom-right corner; OK is then placed one margin to its
            // left.
            buttonCancel.Left = this.ClientSize.Width - buttonCancel.Width - margin;
            buttonCancel.Top = this.ClientSize.Height - buttonCancel.Height - margin;

            buttonOK.Left = buttonCancel.Left - margin - buttonOK.Width;
            // OK uses Cancel's height for its top, so both buttons share one row.
            buttonOK.Top = this.ClientSize.Height - buttonCancel.Height - margin;

            // If window is set to a small size.
            if (this.Height < labelRequiredText.Top + labelRequiredText.Height + margin + margin + buttonOK.Height + margin)
            {
                this.Height = labelRequiredText.Top + labelRequiredText.Height + margin + margin + buttonOK.Height + margin;
            }
            
        }

        /// <summary>
        /// This is the handler for the GroupBox GroupBoxQuiltPattern Resize event.
        /// 
        /// To maintain a nice looking form, sizes and placements will automtaically be
        /// adjusted after other have changed.
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">EventArgs e</param>
        override public void groupBoxQuiltPattern_Resize(object sender, System.EventArgs e)
        {
            // The picture is right-aligned in the group, and both combo boxes stretch up to one
            // margin short of it.
            pictureBoxQuiltPattern.Left = groupBoxQuiltPattern.Width - margin - pictureBoxQuiltPattern.Width;
            pictureBoxQuiltPattern.Top = (margin * 2) + labelOffset;

            labelQuiltPatternManufacturer.Left = margin;
            labelQuiltPatternManufacturer.Top = (margin * 2) + labelOffset;

            comboBoxQuiltPatternManufacturer.Left = labelQuiltPatternManufacturer.Left + labelQuiltPatternManufacturer.Width + margin;
            comboBoxQuiltPatternManufacturer.Top = labelQuiltPatternManufacturer.Top;
            comboBoxQuiltPatternManufacturer.Width = pictureBoxQuiltPattern.Left - margin - comboBoxQuiltPatternManufacturer.Left;

            labelQuiltPatternRequired.Left = margin;
            // Second row: the red asterisk sits at the left edge, one margin below the
            // manufacturer row.
            labelQuiltPatternRequired.Top = labelQuiltPatternManufacturer.Top + labelQuiltPatternManufacturer.Height + margin + labelOffset;

            // The pattern label is pushed right by the asterisk's width plus half a margin. This
            // is integer division, so a margin of 8 gives 4 and a margin of 5 gives 2.
            labelQuiltPattern.Left = labelQuiltPatternRequired.Left + labelQuiltPatternRequired.Width + (margin / 2);
            labelQuiltPattern.Top = labelQuiltPatternManufacturer.Top + labelQuiltPatternManufacturer.Height + margin + labelOffset;

            // Lines up with the manufacturer combo's left edge, so both combos start in the same
            // column.
            comboBoxQuiltPattern.Left = comboBoxQuiltPatternManufacturer.Left;
            comboBoxQuiltPattern.Top = labelQuiltPattern.Top;
            comboBoxQuiltPattern.Width = pictureBoxQuiltPattern.Left - margin - comboBoxQuiltPattern.Left;

            // The picture is stretched down to the bottom of the pattern combo, so the image spans
            // both rows.
            pictureBoxQuiltPattern.Height = (comboBoxQuiltPattern.Top + comboBoxQuiltPattern.Height) - pictureBoxQuiltPattern.Top;

            // The Height is set only when it differs. Setting it raises this Resize handler again,
            // and this check is what ends that cycle.
            if (groupBoxQuiltPattern.Height != (pictureBoxQuiltPattern.Top + pictureBoxQuiltPattern.Height + margin))
            {
                groupBoxQuiltPattern.Height = pictureBoxQuiltPattern.Top + pictureBoxQuiltPattern.Height + margin;
            }
        }

        /// <summary>
        /// This is the handler for the GroupBox GroupBoxDetails Resize event.
        /// 
        /// To maintain a nice looking form, sizes and placements will automtaically be
        /// adjusted after other have changed.
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">EventArgs e</param>
        override public void groupBoxDetails_Resize(object sender, System.EventArgs e)
        {
            labelAmount.Left = margin;
            labelAmount.Top = (margin * 2) + labelOffset;

            numericUpDownAmount.Left = labelAmount.Left + labelAmount.Width + margin;
            numericUpDownAmount.Top = labelAmount.Top;
            // The amount box has a fixed width of 100, and quilt size follows it on the same row.
            numericUpDownAmount.Width = 100;

            labelQuiltSize.Left = numericUpDownAmount.Left + numericUpDownAmount.Width + margin;
            labelQuiltSize.Top = (margin * 2) + labelOffset;

            comboBoxQuiltSize.Left = labelQuiltSize.Left + labelQuiltSize.Width + margin;
            comboBoxQuiltSize.Top = labelQuiltSize.Top;
            // The size combo fills the rest of the first row up to one margin from the group's
            // right edge.
            comboBoxQuiltSize.Width = groupBoxDetails.Width - comboBoxQuiltSize.Left - margin;

            labelQuiltPatternRating.Left = labelAmount.Left;
            // The rating row starts one margin below the size combo, at the amount label's left
            // edge.
            labelQuiltPatternRating.Top = comboBoxQuiltSize.Top + comboBoxQuiltSize.Height + margin + labelOffset;

            comboBoxQuiltPatternRating.Left = labelQuiltPatternRating.Left + labelQuiltPatternRating.Width + margin;
            comboBoxQuiltPatternRating.Top = labelQuiltPatternRating.Top;
            comboBoxQuiltPatternRating.Width = groupBoxDetails.Width - margin - comboBoxQuiltPatternRating.Left;


            // The group's height fits the rating row. As with the pattern group, it is only set
            // when it differs, which stops the Resize handler from re-entering itself.
            if (groupBoxDetails.Height != (comboBoxQuiltPatternRating.Top + comboBoxQuiltPatternRating.Height + margin))
            {
                groupBoxDetails.Height = comboBoxQuiltPatternRating.Top + comboBoxQuiltPatternRating.Height + margin;
            }
        }

        /// <summary>
        /// Runs on every manufacturer change, including ones made by code. The displayed name is
        /// turned into an ID through the controller.
        /// </summary>
        override public void comboBoxQuiltPatternManufacturer_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int manufacturerid = 0;

            if (comboBoxQuiltPatternManufacturer.SelectedItem != null)
            {
                manufacturerid = this.addEditItemController.GetManufacturerID(comboBoxQuiltPatternManufacturer.SelectedItem.ToString());
            }

            // An ID of 0 means there is no selection or the name has no ID. In that case the
            // pattern combo is disabled and its selection cleared, which can raise the pattern
            // handler and so clear the picture.
            if (manufacturerid != 0)
            {
                // The controller refills the pattern list for this manufacturer and returns the
                // combo, which is stored back into the field.
                comboBoxQuiltPattern = this.addEditItemController.LoadQuiltPatternComboBox(comboBoxQuiltPattern, manufacturerid);
                comboBoxQuiltPattern.Enabled = true;
            }
            else
            {
                comboBoxQuiltPattern.Enabled = false;
                comboBoxQuiltPattern.SelectedItem = null;
            }
        }

        /// <summary>
        /// Shows the image for the selected pattern; with no selection or an ID of 0, the picture
        /// is emptied and disabled.
        /// </summary>
        override public void comboBoxQuiltPattern_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int quiltpatternid = 0;

            if (comboBoxQuiltPattern.SelectedItem != null)
            {
                quiltpatternid = this.addEditItemController.GetQuiltPatternID(comboBoxQuiltPattern.SelectedItem.ToString());
            }

            if (quiltpatternid != 0)
            {
                pictureBoxQuiltPattern.Image = this.addEditItemController.GetQuiltPatternImage(quiltpatternid);
                pictureBoxQuiltPattern.Enabled = true;
            }
            else
            {
                pictureBoxQuiltPattern.Image = null;
                pictureBoxQuiltPattern.Enabled = false;
            }
            // Forces a redraw so the new image, or its absence, is shown at once.
            pictureBoxQuiltPattern.Refresh();
        }

        /// <summary>
        /// This function will load the MyInventoryQuiltPatternAddEditItemView's data into the GUI
        /// for editing.
        /// </summary>
        /// <returns>true if success, failed otherwise.</returns>
        override public bool SetData()
        {
            // success is never changed below, so the method returns true unless an exception is
            // thrown.
            bool success = true;
            CommonFormatFunctions cff = new CommonFormatFunctions();

            MyInventoryQuiltPatterns mydao = new MyInventoryQuiltPatterns();

            // Used as the pattern ID when there is no row, as in Add mode.
            int quiltpatternid = this.currentQuiltPatternID;
            string quiltpatternname = "";
            int manufacturerid = 0;
            string manufacturername = "";
            decimal amount = 0.0M;
            string quiltsize = "";
            string quiltpatternrating = "";
            string itemdescription = "";

            if (this.addEditItemController != null)
            {
                if (this.addEditItemController.currentDataRow != null)
                {
                    // The field's text is converted with Convert.ToInt32, so an empty value
                    // throws; from the Load handler that exception is logged.
                    quiltpatternid = Convert.ToInt32(this.addEditItemController.currentDataRow[mydao.FIELD_MYINVENTORYQUILTPATTERNQUILTPATTERNID].ToString());

                    // The amount is parsed only when isNumber accepts the text; otherwise it stays
                    // 0.
                    if (isNumber(this.addEditItemController.currentDataRow[mydao.FIELD_MYINVENTORYQUILTPATTERNAMOUNT].ToString()))
                    {
                        amount = Convert.ToDecimal(this.addEditItemController.currentDataRow[mydao.FIELD_MYINVENTORYQUILTPATTERNAMOUNT].ToString());
                    }

                    // The stored size and rating IDs are turned into names, because the combo
                    // boxes hold names.
                    quiltsize = this.addEditItemController.GetCategoryItemName(Convert.ToInt32(this.addEditItemController.currentDataRow[mydao.FIELD_MYINVENTORYQUILTPATTERNQUILTSIZEID].ToString()));
                    quiltpatternrating = this.addEditItemController.GetRatingName(Convert.ToInt32(this.addEditItemController.currentDataRow[mydao.FIELD_MYINVENTORYQUILTPATTERNRATINGID].ToString()));
                    itemdescription = this.addEditItemController.currentDataRow[mydao.FIELD_MYINVENTORYQUILTPATTERNDESCRIPTION].ToString();
                }

                this.CurrentParentDisplayName = "";
                // The pattern name and its manufacturer are both derived from the pattern ID,
                // whether that ID came from the row or from currentQuiltPatternID.
                quiltpatternname = this.addEditItemController.GetQuiltPatternName(quiltpatternid);
                manufacturerid = this.addEditItemController.GetManufacturerFromQuiltPattern(quiltpatternid);
                manufacturername = this.addEditItemController.GetManufacturerName(manufacturerid);
            }

            // The manufacturer is set before the pattern. Its change handler refills the pattern
            // list, so the pattern name is then selected in the refreshed list.
            comboBoxQuiltPatternManufacturer.SelectedItem = manufacturername;
            comboBoxQuiltPattern.SelectedItem = quiltpatternname;
            // The Maximum is raised to a stored amount above the default 100, so the value fits the
            // control's range.
            if (amount > numericUpDownAmount.Maximum)
            {
                numericUpDownAmount.Maximum = amount;
            }
            // Only the upper bound is widened above; Minimum is left as it was.
            numericUpDownAmount.Value = amount;
            comboBoxQuiltSize.SelectedItem = quiltsize;
            comboBoxQuiltPatternRating.SelectedItem = quiltpatternrating;
            textBoxNotes.Text = itemdescription;

            cff = null;
            mydao = null;

            return success;
        }

        /// <summary>
        /// Sets the focus control to the first control on the form.
        /// </summary>
        override public void SetFirstFocus()
        {
            // setFocus makes this take effect only once. It is set only when the amount box exists
            // and has been focused.
            if (setFocus == false)
            {
                if (numericUpDownAmount != null)
                {
                    numericUpDownAmount.Focus();
                    // Puts the caret at the start of the amount text with nothing selected.
                    numericUpDownAmount.Select(0, 0);
                    setFocus = true;
                }
            }
        }

        /// <summary>
        /// This method will populate the quiltpatternmanufacturer ComboBox with any 
        /// available user created QuiltPattern Manufacturer items.  
        /// 
        /// The default QuiltPattern Manufacturer items, along with any changes made to
        /// those items, will be used if no user created QuiltPattern Manufacturer items
        /// exist in the database.
        /// </summary>
        override public void LoadQuiltPatternManufacturerComboBox()
        {
            if (this.addEditItemController != null)
            {
                // The controller fills the list and returns the combo, which is stored back into
                // the field.
                comboBoxQuiltPatternManufacturer = this.addEditItemController.LoadQuiltPatternManufacturerComboBox(comboBoxQuiltPatternManufacturer);

                int quiltpatternid = 0;
                int manufacturerid = 0;
                string manufacturername = "";

                // In Edit mode the manufacturer is derived from the row's pattern, because the row
                // holds no manufacturer ID of its own.
                if (this.addEditItemController.currentDataRow != null)
                {
                    MyInventoryQuiltPatterns mydao = new MyInventoryQuiltPatterns();
                    quiltpatternid = Convert.ToInt32(this.addEditItemController.currentDataRow[mydao.FIELD_MYINVENTORYQUILTPATTERNQUILTPATTERNID].ToString());
                    manufacturerid = this.addEditItemController.GetManufacturerFromQuiltPattern(quiltpatternid);

                    // An ID of 0 leaves the name empty. SetSelectedItem ignores empty names, so no
                    // manufacturer is selected.
                    if (manufacturerid != 0)
                    {
                        manufacturername = this.addEditItemController.GetManufacturerName(manufacturerid);
                    }

                    mydao = null;
                }

                // Selecting a manufacturer here raises its change handler, which loads the pattern
                // list; LoadQuiltPatternComboBox then loads that list again.
                SetSelectedItem(comboBoxQuiltPatternManufacturer, manufacturername);
            }
        }

        /// <summary>
        /// This method will populate the quiltpatternname ComboBox with any 
        /// available user created QuiltPattern Name items.  
        /// 
        /// The default QuiltPattern Name items, along with any changes made to
        /// those items, will be used if no user created QuiltPattern Name items
        /// exist in the database.
        /// </summary>
        override public void LoadQuiltPatternComboBox()
        {
            if (this.addEditItemController != null)
            {
                int quiltpatternid = 0;
                int manufacturerid = 0;

                if (this.addEditItemController.currentDataRow != null)
                {
                    MyInventoryQuiltPatterns mydao = new MyInventoryQuiltPatterns();
                    quiltpatternid = Convert.ToInt32(this.addEditItemController.currentDataRow[mydao.FIELD_MYINVENTORYQUILTPATTERNQUILTPATTERNID].ToString());
                    mydao = null;
                }

                // The selected manufacturer is preferred. With no selection, the manufacturer is
                // derived from the row's pattern ID, which is 0 in Add mode.
                if (comboBoxQuiltPatternManufacturer != null && comboBoxQuiltPatternManufacturer.SelectedItem != null)
                {
                    manufacturerid = this.addEditItemController.GetManufacturerID(comboBoxQuiltPatternManufacturer.SelectedItem.ToString());
                }
                else
                {
                    manufacturerid = this.addEditItemController.GetManufacturerFromQuiltPattern(quiltpatternid);
                }

                // Passed as the third argument of the controller's LoadQuiltPatternComboBox,
                // unlike the manufacturer change handler, which uses the two-argument call.
                bool includeall = true;

                comboBoxQuiltPattern = this.addEditItemController.LoadQuiltPatternComboBox(comboBoxQuiltPattern, manufacturerid, includeall);

                string quiltpatternname = "";

                // The pattern name is looked up only when the row gave a pattern ID, so Add mode
                // leaves the list unselected.
                if (quiltpatternid != 0)
                {
                    quiltpatternname = this.addEditItemController.GetQuiltPatternName(quiltpatternid);
                }

                SetSelectedItem(comboBoxQuiltPattern, quiltpatternname);
            }
        }

        /// <summary>
        /// This function will load the QuiltPatternRatingsView items into the GUI
        /// QuiltPatternRatingsView ComboBox.
        /// </summary>
        override public void LoadQuiltPatternRatingComboBox()
        {
            if (this.addEditItemController != null)
            {
                // The rating combo is cleared through the controller before it is filled again.
                this.addEditItemController.ClearComboBox(comboBoxQuiltPatternRating);

                int ratingid = 0;

                if (this.addEditItemController.currentDataRow != null)
                {
                    MyInventoryQuiltPatterns mydao = new MyInventoryQuiltPatterns();
                    ratingid = Convert.ToInt32(this.addEditItemController.currentDataRow[mydao.FIELD_MYINVENTORYQUILTPATTERNRATINGID].ToString());
                    mydao = null;
                }

                // Passes the row's rating ID, or 0 in Add mode, along with the combo to fill.
                LoadRatingsComboBox(comboBoxQuiltPatternRating, ratingid);
            }
        }

        /// <summary>
        /// This method will populate the quiltsize ComboBox with any 
        /// available user created Member Of items.  
        /// 
        /// The default Member Of items, along with any changes made to
        /// those items, will be used if no user created Member Of items
        /// exist in the database.
        /// </summary>
        override public void LoadQuiltSizeComboBox()
        {
            if (this.addEditItemController != null)
            {
                // The controller fills the size list and returns the combo, which is stored back
                // into the field.
                comboBoxQuiltSize = this.addEditItemController.LoadQuiltSizesComboBox(comboBoxQuiltSize);

                int quiltsizeid = 0;
                string quiltsize = "";

                if (this.addEditItemController.currentDataRow != null)
                {
                    MyInventoryQuiltPatterns mydao = new MyInventoryQuiltPatterns();
                    quiltsizeid = Convert.ToInt32(this.addEditItemController.currentDataRow[mydao.FIELD_MYINVENTORYQUILTPATTERNQUILTSIZEID].ToString());

                    // currentQuiltSizeID is recorded only for a nonzero ID; with 0 it is left
                    // unchanged and the name stays empty.
                    if (quiltsizeid != 0)
                    {
                        quiltsize = this.addEditItemController.GetQuiltSizeName(quiltsizeid);
                        this.currentQuiltSizeID = quiltsizeid;
                    }

                    mydao = null;
                }

                SetSelectedItem(comboBoxQuiltSize, quiltsize);
            }
        }

        /// <summary>
        /// SetSelectedItem will set the ComboBox's selected item to the 
        /// "selectedItem" string.
        /// </summary>
        /// <param name="comboBox">ComboBox comboBox</param>
        /// <param name="selectedItem">string selectedItem</param>
        public void SetSelectedItem(System.Windows.Forms.ComboBox comboBox, string selectedItem)
        {
            if (comboBox != null)
            {
                // A null or empty name leaves the current selection as it is, so callers can pass
                // "" when there is nothing to select.
                if (!string.IsNullOrEmpty(selectedItem))
                {
                    comboBox.SelectedItem = selectedItem;
                }
            }
        }

        /// <summary>
        /// This function will validate the data in the GUI.
        /// </summary>
        /// <returns>true if the data is valid, false otherwise.</returns>
        override public bool ValidateForm()
        {
            bool success = true;

            CommonFormFunctions cff = new CommonFormFunctions();
            string msg = "";

            // The pattern is the only required field; on failure focus moves to it and the message
            // is shown with an empty caption.
            if (comboBoxQuiltPattern.SelectedItem == null)
            {
                success = false;
                msg = "You must select a QuiltPattern.";
                comboBoxQuiltPattern.Focus();
            }

            if (msg != "")
            {
                cff.MsgBox(this, msg, "", MessageBoxButtons.OK);
            }

            cff = null;

            return success;
        }

        /// <summary>
        /// Save will save the current MyInventoryQuiltPatternAddEditItemView (GUI) data.
        /// The save can either be adding a new MyInventoryQuiltPatternAddEditItemView or
        /// editing an existing one.
        /// </summary>
        /// <returns>true of success, false otherwise.</returns>
        override public bool Save()
        {
            bool success = false;

            if (this.addEditItemController != null)
            {
                bool isnew = false;

                // A currentID of 0 marks a new record. This decides below whether the panel entry
                // is added or updated.
                if (this.currentID == 0)
                {
                    isnew = true;
                }

                int quiltpatternid = 0;
                string quiltpatternname = "";

                if (comboBoxQuiltPattern != null && comboBoxQuiltPattern.SelectedItem != null)
                {
                    quiltpatternname = comboBoxQuiltPattern.SelectedItem.ToString();
                    // A pattern name that cannot be resolved gives an ID of 0.
                    quiltpatternid = Convert.ToInt32(this.addEditItemController.GetQuiltPatternID(comboBoxQuiltPattern.SelectedItem.ToString()));
                }

                // The amount is read as a decimal and is limited to the control's Minimum and
                // Maximum.
                decimal amount = numericUpDownAmount.Value;

                int quiltsizeid = 0;
                string quiltsizename = "";

                // With no size selected, an empty name and an ID of 0 are used; the same holds for
                // the rating below.
                if (comboBoxQuiltSize.SelectedItem != null)
                {
                    quiltsizename = comboBoxQuiltSize.SelectedItem.ToString();
                    quiltsizeid = this.addEditItemController.GetQuiltSizeID(quiltsizename);
                }

                int ratingid = 0;
                string rating = "";

                if (comboBoxQuiltPatternRating.SelectedItem != null)
                {
                    rating = comboBoxQuiltPatternRating.SelectedItem.ToString();
                    ratingid = this.addEditItemController.GetRatingID(rating);
                }

                string itemdescription = textBoxNotes.Text;

                if (this.addEditItemController != null)
                {
                    // THIS IS THE CALL TO SAVE THE DATA
                    success = this.addEditItemController.Save(quiltpatternname, amount, quiltsizename, rating, this.currentParentID, itemdescription, checkedListBoxQuiltPatternCategoryItems, checkedListBoxQuiltPatternKeywords, comboBoxQuiltPattern, comboBoxQuiltSize, comboBoxQuiltPatternRating);
                }

                if (success)
                {
                    // After a save the inventory entry is looked up again by the ID the controller
                    // saved it under, not the pattern's, to read back its ID (this dialog has no
                    // last-updated box to fill). If nothing is found, currentID keeps its earlier
                    // value.
                    MyInventoryQuiltPatterns mydao = new MyInventoryQuiltPatterns();

                    DataRow myDataRow = mydao.Find(this.addEditItemController.currentID);

                    if (myDataRow != null)
                    {
                        currentID = Convert.ToInt32(myDataRow[mydao.FIELD_MYINVENTORYQUILTPATTERNID].ToString());
                    }

                    int charttypeid = 0;
                    if (this.addEditItemController != null)
                    {
                        // The chart type ID is looked up by the fixed name "QuiltPattern" and used
                        // for both panel calls.
                        charttypeid = this.addEditItemController.GetChartTypeID("QuiltPattern");
                    }

                    // New records are added to the module's available panel; existing ones are
                    // updated there, keyed by the resolved currentID.
                    if (isnew)
                    {
                        success = currentModule.AddToAvailablePanel(charttypeid, currentID);
                    }
                    else
                    {
                        // If we are not in add mode, update the ComboBox items available.
                        success = currentModule.UpdateAvailablePanel(charttypeid, currentID);
                    }

                    // If something has changed, refresh any open CHARTS
                    if (success)
                    {
                        // Open charts are refreshed only if the panel step succeeded, and this
                        // result becomes Save's return value.
                        success = currentModule.UpdateOpenCharts();
                    }

                    mydao = null;
                }
                else 
                {
                    // Shown only when the controller's Save returns false; the panel and charts
                    // are left as they were.
                    string message = "There was a problem saving the record.";
                    string caption = "Record Not Saved";
                    DisplayMessage(message, caption);
                    success = false;
                }

            }

            return success;
        }

        /// <summary>
        /// This function determines if required fields exist in the view prior to
        /// saving.
        /// 
        /// For example:  This current view requires at least one quiltpattern.  This
        /// method will ensure that the quiltpattern ComboBox has a selection.
        /// </summary>
        /// <returns>bool true if success, false othewise.</returns>
        override public bool ValidateRequiredFields()
        {
            // Starts as false and becomes true only when a pattern is selected. Because that is
            // the only check, control is always set whenever success is false.
            bool success = false;

            string msg = "";
            string title = "Missing Required Field";
            Control control = null;

            //  Test for required QuiltPattern.
            if (comboBoxQuiltPattern.SelectedItem == null)
            {
                msg = "You must select a quiltPattern.";
                control = comboBoxQuiltPattern;
            }
            else
            {
                success = true;
            }

            if (!success)
            {
                DisplayMessage(msg, title);
                // Focus moves to the missing field after the message is closed, so the user can
                // fix it at once.
                control.Focus();
            }

            return success;
        }
    }
}
