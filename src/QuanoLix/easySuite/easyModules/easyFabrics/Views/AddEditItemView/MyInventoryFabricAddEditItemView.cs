/*
 * Runs a Windows Forms dialog for adding or editing one inventory fabric entry. It has a fabric
 * group with manufacturer, line and fabric drop-downs beside a picture, a details group with
 * amount, measurement, pre-cut and rating, and a notes box. Each constructor stores the ids,
 * parent form and module, then creates a controller that holds the current data row; every lookup,
 * list fill and the save itself go through that controller. On load the lists are filled in
 * cascade order before SetData selects the stored values, and the resize handlers place every
 * control from the form and group widths. Save turns the selections back into names, hands them to
 * the controller, then updates the module's available panel and open charts.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using D = System.Diagnostics;

using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditItemController;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditItemView
{
	/// <summary>
	/// Summary description for MyInventoryFabricAddEditItemView.
	/// </summary>
	public class MyInventoryFabricAddEditItemView : IAddEditItemView
	{
        #region Constants

        /// <summary>
        /// Passed to the error logger when loading fails, so logged errors carry this source name.
        /// </summary>
        private const string MODULENAME = "MyInventoryFabricAddEditItemView.cs";

        #endregion

		#region Class Variables

        public DataTable moduleItemCategoryItemsDataTable;
        public DataTable moduleItemKeywordsDataTable;

		public string delimStr = ",";

        #endregion

        #region Constructors

        /// <summary>
        /// Unlike the other two constructors, this one sets no data row on the controller, so the
        /// load path decides Add or Edit from whatever row the controller holds.
        /// </summary>
        public MyInventoryFabricAddEditItemView(int currentid, Form mdiparent, easyModule currentmodule)
        {
            // Runs first so every control exists before the fields are set and the controller is
            // created.
            InitializeComponent();

            currentID = currentid;
            mdiParent = mdiparent;
            currentModule = currentmodule;

            // A null module is accepted here, and currentModuleID then keeps its default.
            if (currentmodule != null)
            {
                currentModuleID = currentmodule.currentModuleID;
            }

            // The controller gets the same id, parent form and module; the load, lookup and save
            // methods below all call into it.
            addEditItemController = new MyInventoryFabricAddEditItemController(currentid, mdiparent, currentmodule);
        }

        /// <summary>
        /// The row is stored on both the view and the controller. The Load methods and SetData read
        /// it only from the controller, so setting it there is what opens the form in Edit mode.
        /// </summary>
        public MyInventoryFabricAddEditItemView(int currentid, Form mdiparent, easyModule currentmodule, DataRow currentdatarow)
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
            addEditItemController = new MyInventoryFabricAddEditItemController(currentid, mdiparent, currentmodule);
            addEditItemController.currentDataRow = currentdatarow;
        }

        /// <summary>
        /// Also records the parent id, which Save later passes to the controller; the controller's
        /// constructor itself is not given it.
        /// </summary>
        public MyInventoryFabricAddEditItemView(int currentid, int currentparentid, Form mdiparent, easyModule currentmodule, DataRow currentdatarow)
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
            addEditItemController = new MyInventoryFabricAddEditItemController(currentid, mdiparent, currentmodule);
            addEditItemController.currentDataRow = currentdatarow;
        }

        #endregion

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        public override void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MyInventoryFabricAddEditItemView));

            this.groupBoxFabric = new GroupBox();
            this.labelFabricManufacturer = new Label();
            this.comboBoxFabricManufacturer = new ComboBox();
            this.labelFabricLine = new Label();
            this.comboBoxFabricLine = new ComboBox();
            this.labelFabricRequired = new Label();
            this.labelFabric = new Label();
            this.comboBoxFabric = new ComboBox();
            this.pictureBoxFabric = new PictureBox();

            this.groupBoxDetails = new GroupBox();
            this.labelAmount = new Label();
            this.numericUpDownAmount = new NumericUpDown();
            this.labelMeasurement = new Label();
            this.comboBoxMeasurement = new ComboBox();
            this.labelPreCut = new Label();
            this.comboBoxPreCut = new ComboBox();
            this.labelFabricRating = new Label();
            this.comboBoxFabricRating = new ComboBoxExView();

            this.labelNotes = new Label();
            this.textBoxNotes = new TextBox();

            this.labelRequiredText = new Label();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            
            this.groupBoxFabric.SuspendLayout();
            this.groupBoxDetails.SuspendLayout();

            this.SuspendLayout();

            //labelFabricManufacturer
            this.labelFabricManufacturer.Location = new System.Drawing.Point(8, 10);
            this.labelFabricManufacturer.Name = "labelFabricManufacturer";
            this.labelFabricManufacturer.Size = new System.Drawing.Size(80, 17);
            this.labelFabricManufacturer.TabIndex = 1;
            this.labelFabricManufacturer.Text = "Manufacturer:";
            this.labelFabricManufacturer.Visible = true;

            //comboBoxFabricManufacturer
            this.comboBoxFabricManufacturer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFabricManufacturer.ItemHeight = 13;
            this.comboBoxFabricManufacturer.Location = new System.Drawing.Point(88, 276);
            this.comboBoxFabricManufacturer.Name = "comboBoxFabricManufacturer";
            this.comboBoxFabricManufacturer.Size = new System.Drawing.Size(240, 21);
            this.comboBoxFabricManufacturer.TabIndex = 7;
            this.comboBoxFabricManufacturer.Text = "";
            this.comboBoxFabricManufacturer.Visible = true;
            this.comboBoxFabricManufacturer.SelectedIndexChanged += new EventHandler(this.comboBoxFabricManufacturer_SelectedIndexChanged);

            //labelFabricLine
            this.labelFabricLine.Location = new System.Drawing.Point(8, 10);
            this.labelFabricLine.Name = "labelFabricLine";
            this.labelFabricLine.Size = new System.Drawing.Size(80, 17);
            this.labelFabricLine.TabIndex = 1;
            this.labelFabricLine.Text = "Line:";
            this.labelFabricLine.Visible = true;

            //comboBoxFabricLine
            this.comboBoxFabricLine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFabricLine.ItemHeight = 13;
            this.comboBoxFabricLine.Location = new System.Drawing.Point(88, 276);
            this.comboBoxFabricLine.Name = "comboBoxFabricLine";
            this.comboBoxFabricLine.Size = new System.Drawing.Size(240, 21);
            this.comboBoxFabricLine.TabIndex = 7;
            this.comboBoxFabricLine.Text = "";
            this.comboBoxFabricLine.Visible = true;
            this.comboBoxFabricLine.SelectedIndexChanged += new EventHandler(this.comboBoxFabricLine_SelectedIndexChanged);

            //labelFabricRequired
            this.labelFabricRequired.Location = new System.Drawing.Point(2, 10);
            this.labelFabricRequired.Name = "labelFabricRequired";
            this.labelFabricRequired.Size = new System.Drawing.Size(6, 17);
            this.labelFabricRequired.TabIndex = 0;
            this.labelFabricRequired.Text = "*";
            this.labelFabricRequired.ForeColor = Color.Red;
            this.labelFabricRequired.Visible = true;
            
            //labelFabric
            this.labelFabric.Location = new System.Drawing.Point(8, 10);
            this.labelFabric.Name = "labelFabric";
            this.labelFabric.Size = new System.Drawing.Size(75, 17);
            this.labelFabric.TabIndex = 1;
            this.labelFabric.Text = "Fabric:";
            this.labelFabric.Visible = true;

            //comboBoxFabric
            this.comboBoxFabric.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFabric.ItemHeight = 13;
            this.comboBoxFabric.Location = new System.Drawing.Point(88, 276);
            this.comboBoxFabric.Name = "comboBoxFabric";
            this.comboBoxFabric.Size = new System.Drawing.Size(240, 21);
            this.comboBoxFabric.TabIndex = 7;
            this.comboBoxFabric.Text = "";
            this.comboBoxFabric.Visible = true;
            this.comboBoxFabric.SelectedIndexChanged += new EventHandler(this.comboBoxFabric_SelectedIndexChanged);
            
            //pictureBoxFabric
            this.pictureBoxFabric.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxFabric.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxFabric.Location = new System.Drawing.Point(340, 10);
            this.pictureBoxFabric.Name = "pictureBoxFabric";
            this.pictureBoxFabric.Size = new System.Drawing.Size(130, 130);
            this.pictureBoxFabric.TabIndex = 3;
            this.pictureBoxFabric.Visible = true;

            //groupBoxFabric
            this.groupBoxFabric.Controls.Add(this.labelFabricManufacturer);
            this.groupBoxFabric.Controls.Add(this.comboBoxFabricManufacturer);
            this.groupBoxFabric.Controls.Add(this.labelFabricLine);
            this.groupBoxFabric.Controls.Add(this.comboBoxFabricLine);
            this.groupBoxFabric.Controls.Add(this.labelFabricRequired);
            this.groupBoxFabric.Controls.Add(this.labelFabric);
            this.groupBoxFabric.Controls.Add(this.comboBoxFabric);
            this.groupBoxFabric.Controls.Add(this.pictureBoxFabric);
            this.groupBoxFabric.Location = new System.Drawing.Point(280, 40);
            this.groupBoxFabric.Name = "groupBoxFabric";
            this.groupBoxFabric.Size = new System.Drawing.Size(128, 100);
            this.groupBoxFabric.TabIndex = 8;
            this.groupBoxFabric.TabStop = false;
            this.groupBoxFabric.Text = "FABRIC";
            this.groupBoxFabric.Resize += new EventHandler(this.groupBoxFabric_Resize);

            //labelAmount
            this.labelAmount.Location = new System.Drawing.Point(8, 10);
            this.labelAmount.Name = "labelAmount";
            this.labelAmount.Size = new System.Drawing.Size(80, 17);
            this.labelAmount.TabIndex = 1;
            this.labelAmount.Text = "Amount:";
            this.labelAmount.Visible = true;

            //numericUpDownAmount
            this.numericUpDownAmount.Location = new System.Drawing.Point(88, 36);
            this.numericUpDownAmount.Name = "numericUpDownAmount";
            this.numericUpDownAmount.Size = new System.Drawing.Size(240, 20);
            this.numericUpDownAmount.TabIndex = 3;
            this.numericUpDownAmount.DecimalPlaces = 2;
            this.numericUpDownAmount.Text = "";
            this.numericUpDownAmount.Visible = true;
            this.numericUpDownAmount.ValueChanged += new EventHandler(this.numericUpDownAmount_ValueChanged);

            //labelMeasurement
            this.labelMeasurement.Location = new System.Drawing.Point(8, 10);
            this.labelMeasurement.Name = "labelMeasurement";
            this.labelMeasurement.Size = new System.Drawing.Size(80, 17);
            this.labelMeasurement.TabIndex = 1;
            this.labelMeasurement.Text = "Measurement:";
            this.labelMeasurement.Visible = true;

            //comboBoxMeasurement
            this.comboBoxMeasurement.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMeasurement.ItemHeight = 13;
            this.comboBoxMeasurement.Location = new System.Drawing.Point(88, 276);
            this.comboBoxMeasurement.Name = "comboBoxMeasurement";
            this.comboBoxMeasurement.Size = new System.Drawing.Size(240, 21);
            this.comboBoxMeasurement.TabIndex = 7;
            this.comboBoxMeasurement.Text = "";
            this.comboBoxMeasurement.Visible = true;
            this.comboBoxMeasurement.SelectedIndexChanged += new EventHandler(this.comboBoxMeasurement_SelectedIndexChanged);

            //labelPreCut
            this.labelPreCut.Location = new System.Drawing.Point(8, 10);
            this.labelPreCut.Name = "labelPreCut";
            this.labelPreCut.Size = new System.Drawing.Size(80, 17);
            this.labelPreCut.TabIndex = 1;
            this.labelPreCut.Text = "PreCut:";
            this.labelPreCut.Visible = true;

            //comboBoxPreCut
            this.comboBoxPreCut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPreCut.ItemHeight = 13;
            this.comboBoxPreCut.Location = new System.Drawing.Point(88, 276);
            this.comboBoxPreCut.Name = "comboBoxPreCut";
            this.comboBoxPreCut.Size = new System.Drawing.Size(240, 21);
            this.comboBoxPreCut.TabIndex = 7;
            this.comboBoxPreCut.Text = "";
            this.comboBoxPreCut.Visible = true;
            this.comboBoxPreCut.SelectedIndexChanged += new EventHandler(this.comboBoxPreCut_SelectedIndexChanged);

            //labelFabricRating
            this.labelFabricRating.Location = new System.Drawing.Point(8, 10);
            this.labelFabricRating.Name = "labelFabricRating";
            this.labelFabricRating.Size = new System.Drawing.Size(80, 17);
            this.labelFabricRating.TabIndex = 1;
            this.labelFabricRating.Text = "Rating:";
            this.labelFabricRating.Visible = true;

            //comboBoxFabricRating
            this.comboBoxFabricRating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFabricRating.ItemHeight = 13;
            this.comboBoxFabricRating.Location = new System.Drawing.Point(88, 276);
            this.comboBoxFabricRating.Name = "comboBoxFabricRating";
            this.comboBoxFabricRating.Size = new System.Drawing.Size(240, 21);
            this.comboBoxFabricRating.TabIndex = 7;
            this.comboBoxFabricRating.Text = "";
            this.comboBoxFabricRating.Visible = true;
            this.comboBoxFabricRating.SelectedIndexChanged += new EventHandler(this.comboBoxFabricRating_SelectedIndexChanged);

            //groupBoxDetails
            this.groupBoxDetails.Controls.Add(this.labelAmount);
            this.groupBoxDetails.Controls.Add(this.numericUpDownAmount);
            this.groupBoxDetails.Controls.Add(this.labelMeasurement);
            this.groupBoxDetails.Controls.Add(this.comboBoxMeasurement);
            this.groupBoxDetails.Controls.Add(this.labelPreCut);
            this.groupBoxDetails.Controls.Add(this.comboBoxPreCut);
            this.groupBoxDetails.Controls.Add(this.labelFabricRating);
            this.groupBoxDetails.Controls.Add(this.comboBoxFabricRating);
            this.groupBoxDetails.Location = new System.Drawing.Point(280, 40);
            this.groupBoxDetails.Name = "groupBoxDetails";
            this.groupBoxDetails.Size = new System.Drawing.Size(128, 150);
            this.groupBoxDetails.TabIndex = 8;
            this.groupBoxDetails.TabStop = false;
            this.groupBoxDetails.Text = "DETAILS";
            this.groupBoxDetails.Resize += new EventHandler(this.groupBoxDetails_Resize);

            //labelNotes
            this.labelNotes.Location = new System.Drawing.Point(8, 464);
            this.labelNotes.Name = "labelNotes";
            this.labelNotes.Size = new System.Drawing.Size(80, 17);
            this.labelNotes.TabIndex = 37;
            this.labelNotes.Text = "Notes:";
            this.labelNotes.Visible = true;

            //textBoxNotes
            this.textBoxNotes.Location = new System.Drawing.Point(88, 464);
            this.textBoxNotes.Multiline = true;
            this.textBoxNotes.Name = "textBoxNotes";
            this.textBoxNotes.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxNotes.Size = new System.Drawing.Size(240, 40);
            this.textBoxNotes.TabIndex = 38;
            this.textBoxNotes.Visible = true;
            this.textBoxNotes.TextChanged += new EventHandler(this.textBoxNotes_TextChanged);

            //labelRequiredText
            this.labelRequiredText.Location = new System.Drawing.Point(2, 379);
            this.labelRequiredText.Name = "labelRequiredText";
            this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
            this.labelRequiredText.TabIndex = 20;
            this.labelRequiredText.Text = "* Required Field";
            this.labelRequiredText.ForeColor = Color.Red;
            this.labelRequiredText.Visible = true;
            
            //buttonOK
            this.buttonOK.Location = new System.Drawing.Point(176, 120);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "&OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            
            //buttonCancel
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(256, 120);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);

            //MyInventoryFabricAddEditItemView
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Load += new System.EventHandler(this.AddEditItemView_Load);
            this.Resize += new System.EventHandler(this.AddEditItemView_Resize);
            this.Controls.Add(this.groupBoxFabric);
            this.Controls.Add(this.groupBoxDetails);
            this.Controls.Add(this.labelNotes);
            this.Controls.Add(this.textBoxNotes);
            this.Controls.Add(this.labelRequiredText);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Name = "MyInventoryFabricAddEditItemView";
            this.Text = "Add/Edit My Inventory Fabric";

            this.groupBoxFabric.ResumeLayout(false);
            this.groupBoxDetails.ResumeLayout(false);

            this.ResumeLayout(false);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads the controller's fabric data for currentID, fills the lists and selects the stored
        /// values. It then sets the mode, lays out the form, sets the first focus and enables the
        /// menu items of both the view and the controller.
        /// </summary>
        public override void AddEditItemView_Load(object sender, System.EventArgs e)
        {
            try
            {
                bool retVal = false;

                if (addEditItemController != null)
                {
                    retVal = addEditItemController.LoadFabricData(currentID);

                    // The order matters: the line list is filtered by the row's manufacturer, and
                    // LoadFabricComboBox reads the line combo's selection, so manufacturer and
                    // line must be filled before fabric.
                    LoadFabricManufacturerComboBox();
                    LoadFabricLineComboBox();
                    LoadFabricComboBox();
                    LoadMeasurementComboBox();
                    LoadFabricPreCutComboBox();
                    LoadFabricRatingComboBox();

                    // Selects the row's values, or the values derived from currentFabricID when
                    // there is no row.
                    SetData();

                    // The mode follows the controller's row: no row means Add, a row means Edit.
                    // In Edit mode SetData runs again and its result is kept in retVal.
                    if (addEditItemController.currentDataRow == null)
                    {
                        currentMode = IAddEditItemView.Mode.Add;
                        this.Text = "Add";
                    }
                    else
                    {
                        currentMode = IAddEditItemView.Mode.Edit;
                        this.Text = "Edit";

                        retVal = SetData();
                    }
                }

                // Replaces the Add or Edit title set above, so the caption is the same in both
                // modes.
                this.Text = "Add/Edit My Inventory Fabric";

                SetLocation();
                firstTextBox = null;

                // Calls the resize handler directly so the layout is computed before the form is
                // shown, not only after a size change.
                AddEditItemView_Resize(sender, e);
                SetFirstFocus();

                // Set only after every control has been filled, so values set while loading do not
                // count as user changes.
                IsDirty = false;
                EnableMenuItems();

                if (addEditItemController != null)
                {
                    addEditItemController.EnableMenuItems();
                }
            }
            catch (Exception er)
            {
                // Any exception during load is logged with the method name and stack trace and
                // then swallowed; the form stays open with whatever was filled before the failure.
                this.errorLogger.LogError(MODULENAME, "AddEditItemView_Load()", er.Message, er.StackTrace, er);
            }
        }

        /// <summary>
        /// Stacks the form from top to bottom: fabric group, details group, notes, the
        /// required-field label, then the two buttons in the bottom right corner. Both groups span
        /// the client width less one margin on each side.
        /// </summary>
        public override void AddEditItemView_Resize(object sender, System.EventArgs e)
        {
            groupBoxFabric.Left = this.margin;
            groupBoxFabric.Top = this.margin;
            groupBoxFabric.Width = this.ClientSize.Width - (this.margin * 2);

            groupBoxDetails.Left = this.margin;
            groupBoxDetails.Top = groupBoxFabric.Top + groupBoxFabric.Height + this.margin;
            groupBoxDetails.Width = this.ClientSize.Width - (this.margin * 2);

            labelNotes.Left = this.margin;
            // The label sits labelOffset lower than the notes box on the same row, so its text
            // lines up with the box's text.
            labelNotes.Top = groupBoxDetails.Top + groupBoxDetails.Height + this.margin + this.labelOffset;

            textBoxNotes.Left = labelNotes.Left + labelNotes.Width + (this.margin * 2);
            textBoxNotes.Top = groupBoxDetails.Top + groupBoxDetails.Height + this.margin;
            textBoxNotes.Width = this.ClientSize.Width - textBoxNotes.Left - this.margin;
            // The notes box takes whatever height is left above the required label and the
            // buttons. For example, with margin 8, a client height of 400, a 23-high button, a
            // 17-high label and a top of 200, the height is 400-8-23-8-17-8-200 = 136.
            textBoxNotes.Height = this.ClientSize.Height - this.margin - this.buttonOK.Height - this.margin - labelRequiredText.Height - this.margin - textBoxNotes.Top;

            labelRequiredText.Left = this.margin;
            labelRequiredText.Top = textBoxNotes.Top + textBoxNotes.Height + this.margin;

            buttonCancel.Left = this.ClientSize.Width - buttonCancel.Width - this.margin;
            buttonCancel.Top = this.ClientSize.Height - buttonCancel.Height - this.margin;

            // OK sits one margin left of Cancel, and both share the bottom row.
            buttonOK.Left = buttonCancel.Left - this.margin - buttonOK.Width;
            buttonOK.Top = this.ClientSize.Height - buttonCancel.Height - this.margin;

            // Sets a minimum form height: if the form is shorter than the bottom of the required
            // label plus the button row and its margins, it is grown to that height. Changing
            // Height raises Resize again, which runs this layout once more.
            if (this.Height < labelRequiredText.Top + labelRequiredText.Height + this.margin + this.margin + buttonOK.Height + this.margin)
            {
                this.Height = labelRequiredText.Top + labelRequiredText.Height + this.margin + this.margin + buttonOK.Height + this.margin;
            }
        }

        /// <summary>
        /// Puts the picture at the group's right edge and the three label and combo rows on the
        /// left, with each combo stretched to one margin short of the picture.
        /// </summary>
        public override void groupBoxFabric_Resize(object sender, System.EventArgs e)
        {
            pictureBoxFabric.Left = groupBoxFabric.Width - this.margin - pictureBoxFabric.Width;
            pictureBoxFabric.Top = this.margin*2 + this.labelOffset;

            labelFabricManufacturer.Left = this.margin;
            labelFabricManufacturer.Top = this.margin*2 + this.labelOffset;

            comboBoxFabricManufacturer.Left = labelFabricManufacturer.Left + labelFabricManufacturer.Width + this.margin;
            comboBoxFabricManufacturer.Top = labelFabricManufacturer.Top;
            comboBoxFabricManufacturer.Width = pictureBoxFabric.Left - this.margin - comboBoxFabricManufacturer.Left;

            labelFabricLine.Left = this.margin;
            labelFabricLine.Top = labelFabricManufacturer.Top + labelFabricManufacturer.Height + this.margin + this.labelOffset;

            comboBoxFabricLine.Left = labelFabricLine.Left + labelFabricLine.Width + this.margin;
            comboBoxFabricLine.Top = labelFabricLine.Top;
            comboBoxFabricLine.Width = pictureBoxFabric.Left - this.margin - comboBoxFabricLine.Left;

            // The red star sits at the left margin and pushes the Fabric label half a margin past
            // it, marking fabric as the required field.
            labelFabricRequired.Left = this.margin;
            labelFabricRequired.Top = labelFabricLine.Top + labelFabricLine.Height + this.margin + this.labelOffset;

            labelFabric.Left = labelFabricRequired.Left + labelFabricRequired.Width + this.margin / 2;
            labelFabric.Top = labelFabricLine.Top + labelFabricLine.Height + this.margin + this.labelOffset;

            // Aligned with the line combo rather than with its own label, so all three combos
            // start at the same x.
            comboBoxFabric.Left = comboBoxFabricLine.Left;
            comboBoxFabric.Top = labelFabric.Top;
            comboBoxFabric.Width = pictureBoxFabric.Left - this.margin - comboBoxFabric.Left;

            // Stretches the picture from its top to the bottom of the fabric combo, so it spans
            // all three rows.
            pictureBoxFabric.Height = comboBoxFabric.Top + comboBoxFabric.Height - pictureBoxFabric.Top;

            // Fits the group's height to the picture plus one margin. It is only assigned when it
            // differs, because setting it raises this handler again, and on that second run the
            // check stops the repeat.
            if (groupBoxFabric.Height != pictureBoxFabric.Top + pictureBoxFabric.Height + this.margin)
            {
                groupBoxFabric.Height = pictureBoxFabric.Top + pictureBoxFabric.Height + this.margin;
            }
        }

        /// <summary>
        /// Puts amount, which is a fixed 100 wide, and measurement on the first row, then pre-cut
        /// and rating on rows of their own. Each combo is stretched to one margin short of the
        /// group's right edge.
        /// </summary>
        public override void groupBoxDetails_Resize(object sender, System.EventArgs e)
        {
            labelAmount.Left = this.margin;
            labelAmount.Top = this.margin*2 + this.labelOffset;

            numericUpDownAmount.Left = labelAmount.Left + labelAmount.Width + this.margin;
            numericUpDownAmount.Top = labelAmount.Top;
            numericUpDownAmount.Width = 100;

            labelMeasurement.Left = numericUpDownAmount.Left + numericUpDownAmount.Width + this.margin;
            labelMeasurement.Top = this.margin*2 + this.labelOffset;

            comboBoxMeasurement.Left = labelMeasurement.Left + labelMeasurement.Width + this.margin;
            comboBoxMeasurement.Top = labelMeasurement.Top;
            comboBoxMeasurement.Width = groupBoxDetails.Width - comboBoxMeasurement.Left - this.margin;

            labelPreCut.Left = labelAmount.Left;
            labelPreCut.Top = comboBoxMeasurement.Top + comboBoxMeasurement.Height + this.margin + this.labelOffset;

            comboBoxPreCut.Left = labelPreCut.Left + labelPreCut.Width + this.margin;
            comboBoxPreCut.Top = labelPreCut.Top;
            comboBoxPreCut.Width = groupBoxDetails.Width - this.margin - comboBoxPreCut.Left;

            labelFabricRating.Left = labelAmount.Left;
            labelFabricRating.Top = comboBoxPreCut.Top + comboBoxPreCut.Height + this.margin + this.labelOffset;

            comboBoxFabricRating.Left = labelFabricRating.Left + labelFabricRating.Width + this.margin;
            comboBoxFabricRating.Top = labelFabricRating.Top;
            comboBoxFabricRating.Width = groupBoxDetails.Width - this.margin - comboBoxFabricRating.Left;

            // Same guard as in the fabric group: the height is only set when it differs, which
            // ends the Resize repeat it triggers.
            if (groupBoxDetails.Height != comboBoxFabricRating.Top + comboBoxFabricRating.Height + margin)
            {
                groupBoxDetails.Height = comboBoxFabricRating.Top + comboBoxFabricRating.Height + margin;
            }
        }

        ///// Event Handlers

        public override void comboBoxFabricManufacturer_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The selected manufacturer name is mapped to an id by the controller. An id of 0,
            // from no selection or a name the controller does not know, disables the line combo
            // and clears its selection; any other id reloads the lines for that manufacturer.
            int manufacturerid = 0;

            if (comboBoxFabricManufacturer.SelectedItem != null)
            {
                manufacturerid = addEditItemController.GetManufacturerID(comboBoxFabricManufacturer.SelectedItem.ToString());
            }

            if (manufacturerid != 0)
            {
                // The controller returns the combo it filled, and that is assigned back to the
                // field.
                comboBoxFabricLine = addEditItemController.LoadFabricLineComboBox(comboBoxFabricLine, manufacturerid);
                comboBoxFabricLine.Enabled = true;
            }
            else
            {
                comboBoxFabricLine.Enabled = false;
                comboBoxFabricLine.SelectedItem = null;
            }
        }

        public override void comboBoxFabricLine_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int lineid = 0;

            if (comboBoxFabricLine.SelectedItem != null)
            {
                // The line id is resolved from the manufacturer combo's current text together with
                // the selected line name, because GetLineID needs the manufacturer id as well as
                // the name.
                lineid = addEditItemController.GetLineID(addEditItemController.GetManufacturerID(comboBoxFabricManufacturer.Text), comboBoxFabricLine.SelectedItem.ToString());
            }

            if (lineid != 0)
            {
                comboBoxFabric = addEditItemController.LoadFabricComboBox(comboBoxFabric, lineid);
                comboBoxFabric.Enabled = true;
            }
            else
            {
                // With no line, the fabric combo is disabled and cleared, then LoadFabricComboBox
                // refills it with the all-fabrics flag, using the line of the row's fabric when
                // nothing is selected in the line combo.
                comboBoxFabric.Enabled = false;
                comboBoxFabric.SelectedItem = null;
                
                LoadFabricComboBox();
            }
        }

        public override void comboBoxFabric_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int fabricid = 0;

            if (comboBoxFabric.SelectedItem != null)
            {
                fabricid = addEditItemController.GetFabricID(comboBoxFabric.SelectedItem.ToString());
            }

            // A fabric id of 0 clears and disables the picture; any other id shows the image the
            // controller returns.
            if (fabricid != 0)
            {
                pictureBoxFabric.Image = addEditItemController.GetFabricImage(fabricid);
                pictureBoxFabric.Enabled = true;
            }
            else
            {
                pictureBoxFabric.Image = null;
                pictureBoxFabric.Enabled = false;
            }

            // Repaints the picture at once, also when the image was just cleared.
            pictureBoxFabric.Refresh();
        }

        /// <summary>
        /// Fills every control but the rating (LoadFabricRatingComboBox selects it by its id) from the
        /// controller's data row. With no row, only the fabric id from
        /// currentFabricID is used and every other control gets empty or zero values.
        /// </summary>
        public override bool SetData()
        {
            bool retVal = true;

            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
            MyInventoryFabrics myInventoryFabrics = new MyInventoryFabrics();

            // In Add mode this is the only source of the fabric, and the line and manufacturer are
            // then derived from it below.
            int fabricID = currentFabricID;
            string fabricName = "";
            int lineid = 0;
            string lineName = "";
            int manufacturerID = 0;
            string manufacturerName = "";
            decimal amount = 0;
            string measurementName = "";
            string precutName = "";
            string notesStr = "";

            if (addEditItemController != null)
            {
                if (addEditItemController.currentDataRow != null)
                {
                    // Each cell is read as text and parsed with Convert, so an id cell must hold a
                    // number; a DBNull cell gives empty text, which throws.
                    fabricID = Convert.ToInt32(addEditItemController.currentDataRow[myInventoryFabrics.FIELD_MYINVENTORYFABRICFABRICID].ToString());
                    amount = Convert.ToDecimal(addEditItemController.currentDataRow[myInventoryFabrics.FIELD_MYINVENTORYFABRICAMOUNT].ToString());
                    measurementName = addEditItemController.GetCategoryItemName(Convert.ToInt32(addEditItemController.currentDataRow[myInventoryFabrics.FIELD_MYINVENTORYFABRICMEASUREMENTID].ToString()));
                    precutName = addEditItemController.GetCategoryItemName(Convert.ToInt32(addEditItemController.currentDataRow[myInventoryFabrics.FIELD_MYINVENTORYFABRICPRECUTID].ToString()));
                    notesStr = addEditItemController.currentDataRow[myInventoryFabrics.FIELD_MYINVENTORYFABRICDESCRIPTION].ToString();
                }

                // The line and manufacturer always come from the fabric, walking from fabric to
                // line to manufacturer, so the three selections stay consistent with each other.
                this.CurrentParentDisplayName = "";
                fabricName = addEditItemController.GetFabricName(fabricID);
                lineid = addEditItemController.GetLineFromFabric(fabricID);
                lineName = addEditItemController.GetLineName(lineid);
                manufacturerID = addEditItemController.GetManufacturerFromLine(lineid);
                manufacturerName = addEditItemController.GetManufacturerName(manufacturerID);
            }

            // Setting SelectedItem raises SelectedIndexChanged when the index changes. Selecting
            // the manufacturer therefore reloads the lines, and selecting the line reloads the
            // fabrics, before the next assignment runs; these three lines follow that cascade.
            comboBoxFabricManufacturer.SelectedItem = manufacturerName;
            comboBoxFabricLine.SelectedItem = lineName;
            comboBoxFabric.SelectedItem = fabricName;
            // Setting Value outside Minimum to Maximum throws, so the maximum is raised to fit a
            // stored amount. For example, with the default maximum of 100, an amount of 250 lifts
            // the maximum to 250 before Value is set.
            if (amount > numericUpDownAmount.Maximum)
            {
                numericUpDownAmount.Maximum = amount;
            }
            numericUpDownAmount.Value = amount;
            comboBoxMeasurement.SelectedItem = measurementName;
            comboBoxPreCut.SelectedItem = precutName;
            textBoxNotes.Text = notesStr;

            commonFormatFunctions = null;
            myInventoryFabrics = null;

            return retVal;
        }

        /// <summary>
        /// Fills the manufacturer list through the controller and, in Edit mode, selects the
        /// manufacturer of the row's fabric. With no row, or a manufacturer id of 0, the name stays
        /// empty and SetSelectedItem leaves the selection as it is.
        /// </summary>
        public override void LoadFabricManufacturerComboBox()
        {
            if (addEditItemController != null)
            {
                comboBoxFabricManufacturer = addEditItemController.LoadFabricManufacturerComboBox(comboBoxFabricManufacturer);

                int fabricid = 0;
                int manufacturerid = 0;
                string manufacturerName = "";

                if (addEditItemController.currentDataRow != null)
                {
                    MyInventoryFabrics myInventoryFabrics = new MyInventoryFabrics();
                    fabricid = Convert.ToInt32(addEditItemController.currentDataRow[myInventoryFabrics.FIELD_MYINVENTORYFABRICFABRICID].ToString());
                    manufacturerid = addEditItemController.GetManufacturerFromFabric(fabricid);
                    if (manufacturerid != 0)
                    {
                        manufacturerName = addEditItemController.GetManufacturerName(manufacturerid);
                    }

                    myInventoryFabrics = null;
                }

                SetSelectedItem(comboBoxFabricManufacturer, manufacturerName);
            }
        }

        /// <summary>
        /// Fills the line list for the manufacturer of the row's fabric. With no row the
        /// manufacturer id passed is 0, and what the list then holds is up to the controller. The
        /// row's line is selected only when it resolves to a non-zero id.
        /// </summary>
        public override void LoadFabricLineComboBox()
        {
            if (addEditItemController != null)
            {
                int fabricid = 0;
                int lineid = 0;
                int manufacturerid = 0;

                MyInventoryFabrics myInventoryFabrics = new MyInventoryFabrics();

                if (addEditItemController.currentDataRow != null)
                {
                    fabricid = Convert.ToInt32(addEditItemController.currentDataRow[myInventoryFabrics.FIELD_MYINVENTORYFABRICFABRICID].ToString());
                    lineid = addEditItemController.GetLineFromFabric(fabricid);
                    manufacturerid = addEditItemController.GetManufacturerFromFabric(fabricid);
                }

                comboBoxFabricLine = addEditItemController.LoadFabricLineComboBox(comboBoxFabricLine, manufacturerid);

                string lineName = "";
                if (addEditItemController.currentDataRow != null)
                {
                    if (lineid != 0)
                    {
                        lineName = addEditItemController.GetLineName(lineid);
                    }
                }

                SetSelectedItem(comboBoxFabricLine, lineName);

                myInventoryFabrics = null;
            }
        }

        /// <summary>
        /// Picks the line that filters the fabric list: the line currently selected in the line
        /// combo, resolved with the manufacturer combo's text, or else the line of the row's
        /// fabric, which is fabric id 0 when there is no row.
        /// </summary>
        public override void LoadFabricComboBox()
        {
            if (addEditItemController != null)
            {
                int fabricid = 0;
                int lineid = 0;

                if (addEditItemController.currentDataRow != null)
                {
                    MyInventoryFabrics myInventoryFabrics = new MyInventoryFabrics();
                    fabricid = Convert.ToInt32(addEditItemController.currentDataRow[myInventoryFabrics.FIELD_MYINVENTORYFABRICFABRICID].ToString());

                    myInventoryFabrics = null;
                }

                if (comboBoxFabricLine != null && comboBoxFabricLine.SelectedItem != null)
                {
                    lineid = addEditItemController.GetLineID(addEditItemController.GetManufacturerID(comboBoxFabricManufacturer.Text), comboBoxFabricLine.SelectedItem.ToString());
                }
                else
                {
                    lineid = addEditItemController.GetLineFromFabric(fabricid);
                }
                
                // Here the three-argument overload is called with the flag set to true, unlike the
                // two-argument call in comboBoxFabricLine_SelectedIndexChanged; how the flag
                // changes the list is decided in the controller.
                bool allfabrics = true;
                comboBoxFabric = addEditItemController.LoadFabricComboBox(comboBoxFabric, lineid, allfabrics);

                string fabricName = "";
                if (fabricid != 0)
                {
                    fabricName = addEditItemController.GetFabricName(fabricid);
                }

                SetSelectedItem(comboBoxFabric, fabricName);
            }
        }

        /// <summary>
        /// Clears the rating combo, then lets LoadRatingsComboBox fill it and select by id, passing
        /// 0 when there is no row. Unlike the other lists, no name is looked up here.
        /// </summary>
        public override void LoadFabricRatingComboBox()
        {
            if (addEditItemController != null)
            {
                addEditItemController.ClearComboBox(comboBoxFabricRating);

                int ratingid = 0;
                if (addEditItemController.currentDataRow != null)
                {
                    MyInventoryFabrics myInventoryFabrics = new MyInventoryFabrics();
                    ratingid = Convert.ToInt32(addEditItemController.currentDataRow[myInventoryFabrics.FIELD_MYINVENTORYFABRICRATINGID].ToString());

                    myInventoryFabrics = null;
                }

                LoadRatingsComboBox(comboBoxFabricRating, ratingid);
            }
        }

        /// <summary>
        /// Fills the measurement list and, for a row with a non-zero measurement id, selects its
        /// name.
        /// </summary>
        public override void LoadMeasurementComboBox()
        {
            if (addEditItemController != null)
            {
                comboBoxMeasurement = addEditItemController.LoadMeasurementsComboBox(comboBoxMeasurement);

                int measurementID = 0;
                string measurementName = "";

                if (addEditItemController.currentDataRow != null)
                {
                    MyInventoryFabrics myInventoryFabrics = new MyInventoryFabrics();
                    measurementID = Convert.ToInt32(addEditItemController.currentDataRow[myInventoryFabrics.FIELD_MYINVENTORYFABRICMEASUREMENTID].ToString());
                    if (measurementID != 0)
                    {
                        measurementName = addEditItemController.GetMeasurementName(measurementID);
                        // currentMeasurementID changes only for a non-zero stored id, so with no
                        // row or an id of 0 it keeps its earlier value.
                        currentMeasurementID = measurementID;
                    }

                    myInventoryFabrics = null;
                }

                SetSelectedItem(comboBoxMeasurement, measurementName);
            }
        }

        /// <summary>
        /// Fills the pre-cut list and selects the row's pre-cut. Its name comes from
        /// GetCategoryItemName, the same lookup SetData uses for both measurement and pre-cut.
        /// </summary>
        public override void LoadFabricPreCutComboBox()
        {
            if (addEditItemController != null)
            {
                comboBoxPreCut = addEditItemController.LoadPreCutsComboBox(comboBoxPreCut);

                int precutid = 0;
                string precutName = "";

                if (addEditItemController.currentDataRow != null)
                {
                    MyInventoryFabrics myInventoryFabrics = new MyInventoryFabrics();
                    precutid = Convert.ToInt32(addEditItemController.currentDataRow[myInventoryFabrics.FIELD_MYINVENTORYFABRICPRECUTID].ToString());
                    if (precutid != 0)
                    {
                        precutName = addEditItemController.GetCategoryItemName(precutid);
                    }

                    myInventoryFabrics = null;
                }

                SetSelectedItem(comboBoxPreCut, precutName);
            }
        }

        /// <summary>
        /// Selects by name only when a name is given. A null combo, or a null or empty name, leaves
        /// the current selection as it is rather than clearing it, which is how the Load methods
        /// skip selection in Add mode.
        /// </summary>
        public void SetSelectedItem(ComboBox comboBox, string selectedItem)
        {
            if (comboBox != null)
            {
                if (!String.IsNullOrEmpty(selectedItem))
                {
                    comboBox.SelectedItem = selectedItem;
                }
            }
        }

        /// <summary>
        /// Fabric is the only field checked. With none selected, focus moves to the fabric combo
        /// and a message box is shown before false is returned; all the other fields may be left
        /// empty.
        /// </summary>
        public override bool ValidateForm()
        {
            bool retVal = true;
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

            string message = "";
            if (comboBoxFabric.SelectedItem == null)
            {
                retVal = false;

                message = "You must select a Fabric.";
                comboBoxFabric.Focus();
            }

            if (message != "")
            {
                commonFormFunctions.MsgBox(this, message, "", MessageBoxButtons.OK);
            }

            commonFormFunctions = null;

            return retVal;
        }

        public override bool Save()
        {
            bool retVal = false;

            if (addEditItemController != null)
            {
                bool isAddMode = false;
                // Add or update is decided by currentID being 0, not by currentMode. The flag is
                // taken first because currentID may be replaced with the saved row's id further
                // down.
                if (base.currentID == 0)
                {
                    isAddMode = true;
                }

                int fabricID = 0;
                string fabricName = "";
                if (comboBoxFabric != null)
                {
                    if (comboBoxFabric.SelectedItem != null)
                    {
                        fabricName = comboBoxFabric.SelectedItem.ToString();
                        // The id is taken before saving.
                        fabricID = Convert.ToInt32(addEditItemController.GetFabricID(comboBoxFabric.SelectedItem.ToString()));
                    }
                }

                decimal amount = numericUpDownAmount.Value;

                // For measurement, pre-cut and rating, no selection leaves the name empty and the
                // id at 0.
                int measurementid = 0;
                string measurementName = "";

                if (comboBoxMeasurement.SelectedItem != null)
                {
                    measurementName = comboBoxMeasurement.SelectedItem.ToString();
                    measurementid = addEditItemController.GetMeasurementID(measurementName);
                }

                int precutid = 0;
                string precutName = "";

                if (comboBoxPreCut.SelectedItem != null)
                {
                    precutName = comboBoxPreCut.SelectedItem.ToString();
                    precutid = addEditItemController.GetPreCutID(precutName);
                }

                int ratingid = 0;
                string ratingName = "";

                if (comboBoxFabricRating.SelectedItem != null)
                {
                    ratingName = comboBoxFabricRating.SelectedItem.ToString();
                    ratingid = addEditItemController.GetRatingID(ratingName);
                }

                string notesStr = textBoxNotes.Text;

                if (addEditItemController != null)
                {
                    // The controller gets the names, the parent id, the notes and the controls
                    // themselves, and returns whether the record was stored.
                    retVal = addEditItemController.Save(fabricName, amount, measurementName, precutName, ratingName, currentParentID, notesStr, checkedListBoxFabricCategoryItems, checkedListBoxFabricKeywords, comboBoxFabric, comboBoxMeasurement, comboBoxPreCut, comboBoxFabricRating);
                }

                if (retVal)
                {
                    MyInventoryFabrics myFabrics = new MyInventoryFabrics();

                    // The entry is looked up by the id the controller saved it under. If no row is
                    // found, currentID and the last-updated text stay as they were, but the panels
                    // are still updated with the old currentID. This form makes no last-updated box
                    // of its own.
                    DataRow updatedDataRow = myFabrics.Find(addEditItemController.currentID);
                    if (updatedDataRow != null)
                    {
                        base.currentID = Convert.ToInt32(updatedDataRow[myFabrics.FIELD_MYINVENTORYFABRICID].ToString());
                        if (this.textBoxLastUpdated != null)
                        {
                            this.textBoxLastUpdated.Text = updatedDataRow[myFabrics.FIELD_MYINVENTORYFABRICLASTUPDATED].ToString();
                        }
                    }

                    // The panel and chart updates use the chart type id that the controller
                    // returns for the name Fabric.
                    int chartTypeID = 0;
                    if (addEditItemController != null)
                    {
                        chartTypeID = addEditItemController.GetChartTypeID("Fabric");
                    }

                    // A new record is added to the module's available panel, and an existing one
                    // is updated there. Open charts are refreshed only if that step succeeded, and
                    // the method returns the result of the last step that ran.
                    if (isAddMode == true)
                    {
                        retVal = base.currentModule.AddToAvailablePanel(chartTypeID, base.currentID);
                    }
                    else
                    {
                        retVal = base.currentModule.UpdateAvailablePanel(chartTypeID, base.currentID);
                    }

                    if (retVal)
                    {
                        retVal = base.currentModule.UpdateOpenCharts();
                    }

                    myFabrics = null;
                }
                else
                {
                    // A failed save shows this message and returns false, and no panel or chart is
                    // touched.
                    string message = "There was a problem saving the record.";
                    string caption = "Record Not Saved";
                    
                    DisplayMessage(message, caption);

                    retVal = false;
                }

            }

            return retVal;
        }

        /// <summary>
        /// Makes the same fabric check as ValidateForm, but reports through DisplayMessage with a
        /// caption and moves the focus after the message.
        /// </summary>
        public override bool ValidateRequiredFields()
        {
            bool retVal = false;

            string message = "";
            string caption = "Missing Required Field";

            Control control = null;

            if (comboBoxFabric.SelectedItem == null)
            {
                message = "You must select a fabric.";
                control = comboBoxFabric;
            }
            else
            {
                retVal = true;
            }

            // control is set whenever retVal is false, so Focus is only called on the fabric
            // combo.
            if (retVal == false)
            {
                DisplayMessage(message, caption);

                control.Focus();
            }

            return retVal;
        }

        #endregion
    }
}
