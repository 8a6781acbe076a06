/*
 * Provides a Windows Forms dialog that adds or edits one inventory entry for a sewing pattern:
 * manufacturer, pattern, amount, size, rating and notes. The constructors store the ids, the
 * parent form and the module, and create a controller; the overloads that take a data row also
 * give that row to the controller, and the later methods read it from there. On load, the
 * manufacturer, pattern, size and rating combo boxes are filled in that order, and SetData then
 * copies the row's values into the controls. Whether the controller holds a row decides between
 * Add and Edit mode. The resize handlers place every control from the margins, the manufacturer
 * choice refills the pattern list, and the pattern choice sets the picture. Save reads names back
 * from the controls, hands them to the controller, and then refreshes the module's available panel
 * and open charts.
 */
#region USING DIRECTIVES
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easySewingPatterns;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditItemController;

using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
#endregion

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditItemView
{
    /// <summary>
    /// Summary description for MyInventorySewingPatternAddEditItemView.
    /// </summary>
    public class MyInventorySewingPatternAddEditItemView: IAddEditItemView
    {
        #region MEMBER VARIABLES
        #region CLASS MEMBERS
        /// <summary>
        /// Module name written into error-log entries, such as the one the Load handler makes when
        /// it catches an exception.
        /// </summary>
        private const string MODULENAME = "MyInventorySewingPatternAddEditItemView.cs";
        #endregion
        #region PRINTING VARIABLES
		/// <summary>
		/// Category items.
		/// </summary>
		public System.Data.DataTable moduleItemCategoryItemsDataTable;

		/// <summary>
		/// The item keywords data table.
		/// </summary>
		public System.Data.DataTable moduleItemKeywordsDataTable;
		#endregion
		
		#region GLOBAL VARIABLES
        #region DELIMINATION STRINGS
		/// <summary>
		/// Deliminating string used in SPs.
		/// </summary>
		public string delimStr = ",";
        #endregion
        #endregion
        #endregion

        #region METHODS
		#region CLASS FUNCTIONS
		#region CONSTRUCTOR		
		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="MyInventorySewingPatternAddEditItemView"/> class.
		/// </summary>
		/// <param name='currentid'>
		/// The current id.
		/// </param>
		/// <param name='mdiparent'>
		/// The parent form.
		/// </param>
		/// <param name='currentmodule'>
		/// The current selected module.
		/// </param>
        public MyInventorySewingPatternAddEditItemView(int currentid,
                                        Form mdiparent,
                                        easyModule currentmodule)
        {
            // Controls are built before any field is set, so the fields assigned below are ready
            // by the time the Load handler fills the controls with data.
            InitializeComponent();

            this.currentID = currentid;
            this.mdiParent = mdiparent;
            currentModule = currentmodule;

			// With a null module, currentModuleID is not assigned here and keeps whatever value it
			// already had.
			if (currentmodule != null)
			{
				this.currentModuleID = currentmodule.currentModuleID;
			}
			
			// This overload gives the controller no data row, yet the Load handler picks Add or
			// Edit from the controller's row, not from this view.
			addEditItemController = 
				new MyInventorySewPatternAddEditItemController(currentid,
	                                                                mdiparent,
	                                                                currentmodule);
        }
		
		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="MyInventorySewingPatternAddEditItemView"/> class.
		/// </summary>
		/// <param name='currentid'> 
		/// The current SewingPattern id.
		/// </param>		
		/// <param name='mdiparent'>
		/// The current form.
		/// </param> 
		/// <param name='currentmodule'>
		/// The current selected module.
		/// </param>
		/// <param name='currentdatarow'>
		/// The current data row.
		/// </param>
        public MyInventorySewingPatternAddEditItemView(int currentid, 
                                        Form mdiparent,
                                        easyModule currentmodule,
										DataRow currentdatarow)
        {
            InitializeComponent();
            this.currentID = currentid;
            this.mdiParent = mdiparent;
            currentModule = currentmodule;
			
			if (currentmodule != null)
			{
				this.currentModuleID = currentmodule.currentModuleID;
			}
			
			this.currentDataRow = currentdatarow;
			addEditItemController = 
				new MyInventorySewPatternAddEditItemController(currentid,
                                                            	mdiparent,
	                                                            currentmodule);
           // The row must reach the controller because Load, SetData and every Load...ComboBox
           // method read addEditItemController.currentDataRow, not this.currentDataRow.
           addEditItemController.currentDataRow = currentdatarow;
        }
		
		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="MyInventorySewingPatternAddEditItemView"/> class.
		/// </summary>
		/// <param name='currentid'> 
		/// The current SewingPattern id.
		/// </param>
        /// <param name='currentparentid'>
		/// The current parent id. This is the SewingPattern id; it is only used
		/// if the user is adding a note to a SewingPattern.
		/// </param>
        /// <param name='mdiparent'>
		/// The current form.
		/// </param> 
		/// <param name='currentmodule'>
		/// The current selected module.
		/// </param>
		/// <param name='currentdatarow'>
		/// The current data row.
		/// </param>
        public MyInventorySewingPatternAddEditItemView(int currentid,
                                        int currentparentid,                                        
                                        Form mdiparent,
                                        easyModule currentmodule,
										DataRow currentdatarow)
        {
            InitializeComponent();

            this.currentID = currentid;
            // Only this overload sets currentParentID, which Save passes to the controller as the
            // parent id; the other overloads leave it unassigned.
            this.currentParentID = currentparentid;
            this.mdiParent = mdiparent;
            currentModule = currentmodule;
			
			if (currentmodule != null)
			{
				this.currentModuleID = currentmodule.currentModuleID;
			}
			
			this.currentDataRow = currentdatarow;
			addEditItemController = 
				new MyInventorySewPatternAddEditItemController(currentid,
                                                            	mdiparent,
	                                                            currentmodule);
           // As in the overload above, the row is copied to the controller so the Load and SetData
           // paths can see it.
           addEditItemController.currentDataRow = currentdatarow;
        }
		#endregion

        #region WINDOWS CONTROLS
        #region InitializeComponent
        /// <summary>
        /// This method is called by the constructor to initialize the form. Modify this method (if necessary) to follow the coding
        /// convention of the development company.
        /// </summary>
        public override void InitializeComponent() 
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MyInventorySewingPatternAddEditItemView));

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
            this.comboBoxSewingPatternManufacturer.Text = "";
            this.comboBoxSewingPatternManufacturer.Visible = true;        
			this.comboBoxSewingPatternManufacturer.SelectedIndexChanged += 
				new System.EventHandler(this.comboBoxSewingPatternManufacturer_SelectedIndexChanged);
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
            this.labelSewingPattern.Text = "Sewing Pattern:";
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
			this.comboBoxSewingPattern.SelectedIndexChanged += 
				new System.EventHandler(this.comboBoxSewingPattern_SelectedIndexChanged);
			this.comboBoxSewingPattern.AutoSize = true;
            // 
            // pictureBoxSewingPattern
            // 
            this.pictureBoxSewingPattern.BorderStyle = 
				System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxSewingPattern.SizeMode = 
				System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxSewingPattern.Location = new System.Drawing.Point(340, 10);
            this.pictureBoxSewingPattern.Name = "pictureBoxSewingPattern";
            this.pictureBoxSewingPattern.Size = new System.Drawing.Size(200, 200);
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
            this.groupBoxSewingPattern.Size = new System.Drawing.Size(256, 200);
            this.groupBoxSewingPattern.TabIndex = 8;
            this.groupBoxSewingPattern.TabStop = false;
            this.groupBoxSewingPattern.Text = "SEWINGPATTERN";
			this.groupBoxSewingPattern.Resize += 
				new System.EventHandler(this.groupBoxSewingPattern_Resize);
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
			this.numericUpDownAmount.ValueChanged += 
				new System.EventHandler(this.numericUpDownAmount_ValueChanged);
			this.numericUpDownAmount.AutoSize = true;
            // 
            // labelSewingPatternSize
            // 
            this.labelSewingPatternSize.Location = new System.Drawing.Point(8, 10);
            this.labelSewingPatternSize.Name = "labelSewingPatternSize";
            this.labelSewingPatternSize.Size = new System.Drawing.Size(120, 17);
            this.labelSewingPatternSize.TabIndex = 1;
            this.labelSewingPatternSize.Text = "Sewing Pattern Size:";
            this.labelSewingPatternSize.Visible = true;
            this.labelSewingPatternSize.AutoSize = true;
            // 
            // comboBoxSewingPatternSize
            // 
            this.comboBoxSewingPatternSize.DropDownStyle = 
				System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSewingPatternSize.ItemHeight = 13;
            this.comboBoxSewingPatternSize.Location = new System.Drawing.Point(88, 276);
            this.comboBoxSewingPatternSize.Name = "comboBoxSewingPatternSize";
            this.comboBoxSewingPatternSize.Size = new System.Drawing.Size(230, 21);
            this.comboBoxSewingPatternSize.TabIndex = 7;
            this.comboBoxSewingPatternSize.Text = "";
            this.comboBoxSewingPatternSize.Visible = true;
            this.comboBoxSewingPatternSize.SelectedIndexChanged += 
				new System.EventHandler(this.comboBoxSewingPatternSize_SelectedIndexChanged);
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
            this.comboBoxSewingPatternRating.DropDownStyle = 
				System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSewingPatternRating.ItemHeight = 13;
            this.comboBoxSewingPatternRating.Location = new System.Drawing.Point(88, 276);
            this.comboBoxSewingPatternRating.Name = "comboBoxSewingPatternRating";
            this.comboBoxSewingPatternRating.Size = new System.Drawing.Size(240, 21);
            this.comboBoxSewingPatternRating.TabIndex = 7;
            this.comboBoxSewingPatternRating.Text = "";
            this.comboBoxSewingPatternRating.Visible = true; 
			this.comboBoxSewingPatternRating.SelectedIndexChanged += 
				new System.EventHandler(this.comboBoxSewingPatternRating_SelectedIndexChanged);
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
			this.groupBoxDetails.Resize += 
				new System.EventHandler(this.groupBoxDetails_Resize);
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
            this.textBoxNotes.ScrollBars = 
				System.Windows.Forms.ScrollBars.Both;
            this.textBoxNotes.Size = new System.Drawing.Size(240, 40);
            this.textBoxNotes.TabIndex = 38;
            this.textBoxNotes.Visible = true;
            this.textBoxNotes.TextChanged += 
				new System.EventHandler(this.textBoxNotes_TextChanged);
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
            this.buttonOK.Click += 
				new System.EventHandler(this.buttonOK_Click);
			this.buttonOK.AutoSize = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(256, 120);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.Click += 
				new System.EventHandler(this.buttonCancel_Click);
			this.buttonCancel.AutoSize = true;
            // 
            // MyInventorySewingPatternAddEditItemView
            // 
            this.ClientSize = new System.Drawing.Size(600, 625);			
            this.Load += new System.EventHandler(this.AddEditItemView_Load);
            this.Resize += 
				new System.EventHandler(this.AddEditItemView_Resize);
            this.Controls.Add(this.groupBoxSewingPattern);
            this.Controls.Add(this.groupBoxDetails);
            this.Controls.Add(this.labelNotes);
            this.Controls.Add(this.textBoxNotes);
            this.Controls.Add(this.labelRequiredText);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Name = "MyInventorySewingPatternAddEditItemView";
            this.Text = "Add/Edit My Inventory SewingPattern";

            this.groupBoxSewingPattern.ResumeLayout(false);
            this.groupBoxDetails.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
		
		#region CLASS METHODS
        #region AddEditItemView_Load
        /// <summary>
        /// AddEditItemView_Load
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event object.</param>
        public override void AddEditItemView_Load(object sender, System.EventArgs e)
        {
            // Any exception raised while loading is logged with MODULENAME and not rethrown, so
            // the dialog stays open with whatever had been filled in up to that point.
            try
            {
                bool result = false;
                if (addEditItemController != null)
				{
                	//manufacturer
                    result = addEditItemController.LoadSewingPatternData(currentID);

                    //sewingPattern comboboxes
                    LoadSewingPatternManufacturerComboBox();
                    // The pattern list is built after the manufacturer list because
                    // LoadSewingPatternComboBox takes its manufacturer from that combo's
                    // selection. It falls back to the row's pattern only when nothing is selected.
                    LoadSewingPatternComboBox();
                    // Size and rating lists are filled before SetData runs, because SetData
                    // selects names in them and a name can only be selected once it is in the
                    // list.
                    LoadSewingPatternSizesComboBox();
                    LoadSewingPatternRatingComboBox();
                    // With no row, SetData looks up the pattern and manufacturer names from
                    // this.currentSewingPatternID and sets amount 0 and empty size, rating and
                    // notes.
                    SetData();

                    // A null controller row means Add. In Edit, SetData runs a second time, and
                    // the result of that second call is the one kept.
                    if (addEditItemController.currentDataRow == null)
                    {
                        currentMode = IAddEditItemView.Mode.Add;
                        // This title and the Edit title below are both replaced by the fixed title
                        // set after the if block.
                        this.Text = "Add";
                    }
                    else
                    {
                        currentMode = IAddEditItemView.Mode.Edit;
                        this.Text = "Edit";
                        result = SetData();
                    }
                }

                this.Text = "Add/Edit My Inventory SewingPattern";

                // The resize handler is called directly so every control has its place before the
                // form is first shown. Focus is set after layout, once the amount box has its
                // final position.
                SetLocation();
                firstTextBox = null;
                AddEditItemView_Resize(sender, e);
                SetFirstFocus();

                // IsDirty is cleared only after all the values have been set in code, so the
                // values filled in while loading do not count as user edits.
                IsDirty = false;
				EnableMenuItems();
				
				// The view's menu items are enabled first, then the controller's own.
				if (addEditItemController != null) 
				{
					addEditItemController.EnableMenuItems();
				}
            }
            catch (Exception exc)
            {           
			errorLogger.LogError(MODULENAME,"AddEditItemView_Load()",
			                     exc.Message,exc.StackTrace,exc);
            }            
        }
        #endregion

        #region AddEditItemView_Resize
        /// <summary>
        /// AddEditItemView_Resize
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event object.</param>
        public override void AddEditItemView_Resize(object sender,
                                            System.EventArgs e)
        {
			//group box SewingPattern
            this.groupBoxSewingPattern.Left = 
				this.widthMargin;
            // Both group boxes start one margin from the top-left. Their width is the client width
            // minus a margin on each side; for example, a client width of 600 and a margin of 8
            // give 600 - 8 - 8 = 584.
            this.groupBoxSewingPattern.Top = 
				this.heightMargin;
            this.groupBoxSewingPattern.Width = 
                this.ClientSize.Width-this.widthMargin-
                this.groupBoxSewingPattern.Left;
            
            //group box details
            this.groupBoxDetails.Left = 
				this.widthMargin;
            // Setting Width above raises the group box's Resize event, and its handler sets the
            // box's Height. This Top therefore uses the height after that change.
            this.groupBoxDetails.Top = 
                this.groupBoxSewingPattern.Top +
                this.groupBoxSewingPattern.Height + 
				this.heightMargin;
            // Changing this width raises groupBoxDetails_Resize, which sets the details box's
            // height before the notes row below reads it.
            this.groupBoxDetails.Width = 
                this.ClientSize.Width-this.widthMargin-
                this.groupBoxDetails.Left;

			this.labelNotes.Left = this.widthMargin;
			// The notes label and the notes text box share one row, one margin below the details
			// box.
			this.labelNotes.Top = 
				this.groupBoxDetails.Top +
                this.groupBoxDetails.Height + 
				this.heightMargin;
			
			// The text box starts one margin to the right of the notes label, whatever width
			// AutoSize gave that label.
			this.textBoxNotes.Left = 
				this.labelNotes.Left + this.labelNotes.Width + 
				this.widthMargin;
			this.textBoxNotes.Top = 
				this.groupBoxDetails.Top +
                this.groupBoxDetails.Height + 
				this.heightMargin;
			this.textBoxNotes.Width = this.ClientSize.Width - 
				this.textBoxNotes.Left - this.widthMargin;
			// The notes box stretches down to one margin above the button row. For example, a
			// client height of 625, a margin of 8, a button height of 23 and a top of 300 give 625
			// - 8 - 23 - 8 - 300 = 286.
			this.textBoxNotes.Height = this.ClientSize.Height - 
				this.heightMargin - this.buttonOK.Height - 
				this.heightMargin - this.textBoxNotes.Top;
			
			this.labelRequiredText.Left = this.widthMargin;
			// The red required-field note sits in the bottom-left corner, on the same baseline
			// margin as the buttons.
			this.labelRequiredText.Top = 
				this.ClientSize.Height - this.labelRequiredText.Height - this.heightMargin;
            
            //cancel and ok buttons
            this.buttonCancel.Left = this.ClientSize.Width - this.buttonCancel.Width 
				- this.widthMargin;
            // Cancel is placed first in the bottom-right corner, and OK is then measured leftward
            // from Cancel's Left.
            this.buttonCancel.Top = this.ClientSize.Height - 
				this.buttonCancel.Height - this.heightMargin;
            
            this.buttonOK.Left = this.buttonCancel.Left - this.widthMargin 
				- this.buttonOK.Width;
            // OK's Top uses Cancel's height, so both buttons share one top even if AutoSize gives
            // them different heights.
            this.buttonOK.Top = this.ClientSize.Height - 
				this.buttonCancel.Height - this.heightMargin;
        }
        #endregion

        #region groupBoxSewingPattern_Resize
        /// <summary>
        /// Gets the group box sewingPattern resize control.
        /// </summary>
        /// <param name='sender'>
        /// The sender object.
        /// </param>
		/// <param name='e'>
        /// The event object.
        /// </param>
        public override void groupBoxSewingPattern_Resize(object sender, 
                                                System.EventArgs e)
        {
			//picture
			this.pictureBoxSewingPattern.Left = this.groupBoxSewingPattern.Width 
				- this.widthMargin - this.pictureBoxSewingPattern.Width;
			// The picture keeps its fixed size and is right-aligned inside the group box, three
			// margins from the top. The combo widths below are measured from the picture's Left.
			this.pictureBoxSewingPattern.Top = this.heightMargin * 3;

			// The manufacturer label is indented by the width of the red star, so it lines up with
			// the pattern label on the next row, which sits right of the star.
			this.labelSewingPatternManufacturer.Left = 
				this.widthMargin + this.labelSewingPatternRequired.Width + this.widthMargin;
			this.labelSewingPatternManufacturer.Top = this.heightMargin * 3;
			
			this.comboBoxSewingPatternManufacturer.Left = 
				this.labelSewingPatternManufacturer.Left +
				this.labelSewingPatternManufacturer.Width +
				this.widthMargin;
			this.comboBoxSewingPatternManufacturer.Top = 
				this.labelSewingPatternManufacturer.Top;
			// The combo fills the space up to three margins short of the picture's left edge.
			this.comboBoxSewingPatternManufacturer.Width = 
				this.pictureBoxSewingPattern.Left - (this.widthMargin * 3) 
				- this.comboBoxSewingPatternManufacturer.Left;
				
            // The red star marks the pattern row, one row below the manufacturer row. ValidateForm
            // and ValidateRequiredFields check the pattern combo only.
            this.labelSewingPatternRequired.Left = this.widthMargin;

            this.labelSewingPatternRequired.Top = 
				this.comboBoxSewingPatternManufacturer.Top +
				this.comboBoxSewingPatternManufacturer.Height + 
				this.heightMargin;

            this.labelSewingPattern.Left = 
				this.labelSewingPatternRequired.Left + 
				this.labelSewingPatternRequired.Width + this.widthMargin;

            this.labelSewingPattern.Top = 
				this.labelSewingPatternRequired.Top;

            // The pattern combo starts right of its own label, so its Left depends on the width of
            // the "Sewing Pattern:" label.
            this.comboBoxSewingPattern.Left = 
				this.labelSewingPattern.Left + 
				this.labelSewingPattern.Width + this.widthMargin;

            this.comboBoxSewingPattern.Top = 
				this.labelSewingPattern.Top;

            this.comboBoxSewingPattern.Width = 
				this.pictureBoxSewingPattern.Left - (this.widthMargin * 3) 
				- this.comboBoxSewingPattern.Left;

            this.comboBoxSewingPattern.BringToFront();
			// The manufacturer combo is moved to the pattern combo's Left so both combos share one
			// column even when the two labels differ in width. Its width is then recomputed from
			// the new Left.
			this.comboBoxSewingPatternManufacturer.Left = 
				this.comboBoxSewingPattern.Left;
			this.comboBoxSewingPatternManufacturer.Width = 
				this.pictureBoxSewingPattern.Left - (this.widthMargin * 3) 
				- this.comboBoxSewingPatternManufacturer.Left;
			
			// The box height fits the picture: top, plus height, plus one margin. With a margin of
			// 8 that is 24 + 200 + 8 = 232. Setting Height raises Resize again and re-enters this
			// handler, so the comparison stops the assignment from repeating once the height
			// matches.
			if (this.groupBoxSewingPattern.Height != 
				this.pictureBoxSewingPattern.Top + 
				this.pictureBoxSewingPattern.Height + this.heightMargin)
			{
				this.groupBoxSewingPattern.Height =
					this.pictureBoxSewingPattern.Top + 
					this.pictureBoxSewingPattern.Height + this.heightMargin;
			}
        }
        #endregion

        #region groupBoxDetails_Resize
        /// <summary>
        /// Gets the group box details resize control.
        /// </summary>
        /// <param name='sender'>
        /// The sender object.
        /// </param>
		/// <param name='e'>
        /// The event object.
        /// </param>
        public override void groupBoxDetails_Resize(object sender, 
                                                   System.EventArgs e)
        {
			//Amount           
            this.labelAmount.Left = this.widthMargin;
            // The amount row holds the amount box, fixed at 100 pixels wide, then the size label
            // and size combo on the same line.
            this.labelAmount.Top = this.heightMargin * 3;
            
            this.numericUpDownAmount.Left = 
				this.labelAmount.Left + 
				this.labelAmount.Width + this.widthMargin;
            this.numericUpDownAmount.Top = this.labelAmount.Top;
            this.numericUpDownAmount.Width = 100;
            
			//sewingPattern Size
            this.labelSewingPatternSize.Left = 
				this.numericUpDownAmount.Left + 
				this.numericUpDownAmount.Width + this.widthMargin;
            this.labelSewingPatternSize.Top = this.heightMargin * 3;
            
            this.comboBoxSewingPatternSize.Left = 
				this.labelSewingPatternSize.Left + 
				this.labelSewingPatternSize.Width + this.widthMargin;
            this.comboBoxSewingPatternSize.Top = 
				this.labelSewingPatternSize.Top;
            // The size combo takes whatever width is left in the box after the amount controls and
            // the size label.
            this.comboBoxSewingPatternSize.Width = 
                this.groupBoxDetails.Width - this.comboBoxSewingPatternSize.Left 
				- this.widthMargin;
            
			//sewingPattern Rating
            this.labelSewingPatternRating.Left = this.labelAmount.Left;
            // The rating row is one margin below the size combo. Its label lines up with the
            // amount label and its combo with the amount box.
            this.labelSewingPatternRating.Top = 
				this.comboBoxSewingPatternSize.Top +
				this.comboBoxSewingPatternSize.Height + this.heightMargin;
            
            this.comboBoxSewingPatternRating.Left = this.numericUpDownAmount.Left;
            this.comboBoxSewingPatternRating.Top = this.labelSewingPatternRating.Top;
            // The rating combo stretches from under the amount box to one margin short of the
            // box's right edge.
            this.comboBoxSewingPatternRating.Width = 
                this.groupBoxDetails.Width - this.widthMargin -
                this.comboBoxSewingPatternRating.Left;
			
			//adjust group box to needed height
			if (this.groupBoxDetails.Height != this.comboBoxSewingPatternRating.Top +
				this.comboBoxSewingPatternRating.Height + this.heightMargin)
			{
				// As with the pattern group box, the assignment raises Resize again, and the guard
				// ends that cycle once the height matches.
				this.groupBoxDetails.Height = this.comboBoxSewingPatternRating.Top +
					this.comboBoxSewingPatternRating.Height + this.heightMargin;
			}
        }
        #endregion
        #region comboBoxSewingPatternManufacturer_SelectedIndexChanged
        /// <summary>
        /// Triggers when the user changes the selected item in the combo box.
        /// </summary>
        /// <param name='sender'> 
        /// The sender object.
        /// </param>
		/// <param name='e'>
        /// The event object.
        /// </param>
		public override void comboBoxSewingPatternManufacturer_SelectedIndexChanged(
			object sender, System.EventArgs e)
        {
            // An id of 0 covers both no selection and a name that GetManufacturerID returns 0 for.
            // In either case the pattern combo is disabled and cleared.
            int manufacturerID = 0;
			
			if (this.comboBoxSewingPatternManufacturer.SelectedItem != null)
			{
				manufacturerID = addEditItemController.GetManufacturerID(
					this.comboBoxSewingPatternManufacturer.SelectedItem.ToString());
			}
			
			if (manufacturerID != 0)
			{
				// The manufacturer's patterns are loaded through the controller's two-argument
				// overload, and the combo it returns is assigned back to the field.
				this.comboBoxSewingPattern = 
					addEditItemController.LoadSewingPatternComboBox(
					this.comboBoxSewingPattern,manufacturerID);
    	        this.comboBoxSewingPattern.Enabled = true;
			}
			else 
			{
	            this.comboBoxSewingPattern.Enabled = false;
				// Clearing the selection raises the pattern combo's SelectedIndexChanged if an
				// item was selected, and that handler then removes the picture.
				this.comboBoxSewingPattern.SelectedItem = null;
			}
        }
        #endregion
        #region comboBoxSewingPattern_SelectedIndexChanged
        /// <summary>
        /// Triggers when the user changes the selected item in the combo box.
        /// </summary>
        /// <param name='sender'> 
        /// The sender object.
        /// </param>
		/// <param name='e'>
        /// The event object.
        /// </param>
		public override void comboBoxSewingPattern_SelectedIndexChanged(
			object sender, System.EventArgs e)
        {
            // The picture follows the pattern selection. An id of 0 clears and disables it;
            // otherwise the controller supplies the image.
            int sewingPatternID = 0;
			
			if (this.comboBoxSewingPattern.SelectedItem != null)
			{
	            sewingPatternID = addEditItemController.GetSewingPatternID(
	                    this.comboBoxSewingPattern.SelectedItem.ToString());
			}
			
			if (sewingPatternID != 0)
			{
				this.pictureBoxSewingPattern.Image = 
					addEditItemController.GetSewingPatternImage(sewingPatternID);
    	        this.pictureBoxSewingPattern.Enabled = true;
			}
			else 
			{
				this.pictureBoxSewingPattern.Image = null;
    	        this.pictureBoxSewingPattern.Enabled = false;
			}
			// Refresh redraws the picture box at once with the new image or with none.
			this.pictureBoxSewingPattern.Refresh();
        }
        #endregion
        #region SetData
        /// <summary>
        /// Sets the current data row.
        /// </summary>
		/// <returns>
        /// Success.
        /// </returns>
        public override bool SetData()
        {
            // SetData never sets result to false, so it returns true whenever it completes without
            // throwing.
            bool result = true;
			
            CommonFormatFunctions common = new CommonFormatFunctions();
            MyInventorySewingPatterns myInventorySewingPatterns = 
				new MyInventorySewingPatterns();
            // Without a row, the pattern shown comes from this.currentSewingPatternID, and the
            // remaining values keep the defaults below.
            int currentSewingPatternID = this.currentSewingPatternID;
            string sewingPatternName = "";
            int manufacturerID = 0;
            string manufacturerName = "";
            decimal amount = 0;
            string sewingPatternSize = "";
            string sewingPatternRating = "";
            string notes = "";
			
			if (addEditItemController != null)
			{
	            if (addEditItemController.currentDataRow != null)
	            {
	                // The id columns are read through ToString and Convert.ToInt32, so an empty or
	                // non-numeric value throws here. When SetData is called from Load, that
	                // exception ends in the error log.
	                currentSewingPatternID = Convert.ToInt32(addEditItemController.currentDataRow[
						myInventorySewingPatterns.FIELD_MYINVENTORYSEWINGPATTERNSEWINGPATTERNID].ToString());
	                // The amount is read only when isNumber accepts its text, so a blank amount
	                // leaves 0.
	                if (isNumber(addEditItemController.currentDataRow[
						myInventorySewingPatterns.FIELD_MYINVENTORYSEWINGPATTERNAMOUNT].ToString()))
	                {
	                    amount = Convert.ToDecimal(addEditItemController.currentDataRow[
							myInventorySewingPatterns.FIELD_MYINVENTORYSEWINGPATTERNAMOUNT].ToString());
	                }
	                // The row stores the size and rating as ids, but the combos hold names, so
	                // each id is turned into its display name.
	                sewingPatternSize = addEditItemController.GetCategoryItemName(
	                    Convert.ToInt32(addEditItemController.currentDataRow[
						myInventorySewingPatterns.FIELD_MYINVENTORYSEWINGPATTERNSIZEID].ToString()));
	                sewingPatternRating = addEditItemController.GetRatingName(
	                    Convert.ToInt32(addEditItemController.currentDataRow[
						myInventorySewingPatterns.FIELD_MYINVENTORYSEWINGPATTERNRATINGID].ToString()));	                    
	                notes = addEditItemController.currentDataRow[
						myInventorySewingPatterns.FIELD_MYINVENTORYSEWINGPATTERNDESCRIPTION].ToString();
	            }

	            //set non-editable fields
	            this.CurrentParentDisplayName = "";
	            // The manufacturer is not stored on the row. It is derived through the pattern:
	            // pattern id to manufacturer id to manufacturer name.
	            sewingPatternName = addEditItemController.GetSewingPatternName(currentSewingPatternID);
	            manufacturerID = addEditItemController.GetManufacturerFromSewingPattern(currentSewingPatternID);
	            manufacturerName = addEditItemController.GetManufacturerName(manufacturerID);
			}
			
			//set editable fields
			this.comboBoxSewingPatternManufacturer.SelectedItem = manufacturerName;
            // The manufacturer is selected first, because its SelectedIndexChanged handler reloads
            // the pattern list for that manufacturer. The pattern name is then selected from the
            // right list.
            this.comboBoxSewingPattern.SelectedItem = sewingPatternName;
            // The Maximum is raised to a stored amount above the default 100, so the value fits the
            // control's range.
            if (amount > this.numericUpDownAmount.Maximum)
            {
                this.numericUpDownAmount.Maximum = amount;
            }
            // Value must lie between Minimum and Maximum; only Maximum is adjusted above.
            this.numericUpDownAmount.Value = amount;
            this.comboBoxSewingPatternSize.SelectedItem = sewingPatternSize;
            this.comboBoxSewingPatternRating.SelectedItem = sewingPatternRating;
			this.textBoxNotes.Text = notes;
            
            common = null;
            myInventorySewingPatterns = null;
            return result;
        }
        #endregion

		#region SetFirstFocus
		/// <summary>
        /// Sets initial focus on first text box on form load.
        /// </summary>
		public override void SetFirstFocus()
		{
			// The setFocus flag makes the first-focus step happen once. Later calls do nothing
			// after the amount box has received focus.
			bool setFocus = this.setFocus;
			
			if (setFocus == false)
			{
				if (this.numericUpDownAmount != null)
				{
					this.numericUpDownAmount.Focus();
					
                    //put cursor at top of text
                    this.numericUpDownAmount.Select(0, 0);
					// The flag is set only when the amount box exists, so a missing box leaves
					// focus to be tried again on the next call.
					this.setFocus = true;
				}
			}
		}
		#endregion
		
        #region LoadSewingPatternManufacturerComboBox
        /// <summary>
        /// Loads the group manufacturer combo box.
        /// </summary>   
		public override void LoadSewingPatternManufacturerComboBox()
        {
			if (addEditItemController != null)
			{
		        // The controller fills the manufacturer combo and returns it, and it is stored
		        // back in the field.
		        this.comboBoxSewingPatternManufacturer = 
					this.addEditItemController.LoadSewingPatternManufacturerComboBox(
						this.comboBoxSewingPatternManufacturer);
	
	            int sewingPatternID = 0;
	            int manufacturerID = 0;
	            string manufacturerName = "";
				
				// In Edit, the manufacturer is found through the row's pattern id. An id of 0 from
				// that lookup leaves the name empty.
				if (addEditItemController.currentDataRow != null)
                {
                    MyInventorySewingPatterns myInventorySewingPatterns = 
						new MyInventorySewingPatterns();
                    sewingPatternID = 
						Convert.ToInt32(addEditItemController.currentDataRow[
						myInventorySewingPatterns.FIELD_MYINVENTORYSEWINGPATTERNSEWINGPATTERNID].ToString());
                    manufacturerID = addEditItemController.GetManufacturerFromSewingPattern(
						sewingPatternID);
					
					if (manufacturerID != 0)
					{
						manufacturerName = 
							addEditItemController.GetManufacturerName(manufacturerID);
					}
					myInventorySewingPatterns = null;
                }
	            // SetSelectedItem skips empty names, so Add leaves no manufacturer selected. A
	            // real selection raises SelectedIndexChanged and loads that manufacturer's
	            // patterns.
	            this.SetSelectedItem(this.comboBoxSewingPatternManufacturer,
	                                    manufacturerName);
			}
        }
        #endregion
        #region LoadSewingPatternComboBox
        /// <summary>
        /// Loads the group SewingPattern combo box.
        /// </summary>
        public override void LoadSewingPatternComboBox()
        {
			if (addEditItemController != null)
			{
	            int sewingPatternID = 0;
	            int manufacturerID = 0;

				if (addEditItemController.currentDataRow != null)
				{
	                MyInventorySewingPatterns myInventorySewingPatterns = 
						new MyInventorySewingPatterns();
		            sewingPatternID = 
						Convert.ToInt32(addEditItemController.currentDataRow[
						myInventorySewingPatterns.FIELD_MYINVENTORYSEWINGPATTERNSEWINGPATTERNID].ToString());
					myInventorySewingPatterns = null;
				}

	            // A manufacturer picked in the combo wins. Otherwise it is derived from the row's
	            // pattern id, which is 0 when there is no row.
	            if (comboBoxSewingPatternManufacturer != null  
					&& comboBoxSewingPatternManufacturer.SelectedItem != null)
	            {
	                manufacturerID = addEditItemController.GetManufacturerID(
	                                        comboBoxSewingPatternManufacturer.SelectedItem.ToString());
	            }
	            else
	            {
	               manufacturerID = addEditItemController.GetManufacturerFromSewingPattern(
	                                        sewingPatternID);               
	            }

                // The three-argument overload of LoadSewingPatternComboBox is used here and
                // receives the flag as true. The manufacturer handler uses the two-argument
                // overload.
                bool showPrimitiveFlag = true;

	            this.comboBoxSewingPattern = 
	                        addEditItemController.LoadSewingPatternComboBox(
	                                                    this.comboBoxSewingPattern,
	                                                    manufacturerID,
	                                                    showPrimitiveFlag);
	
	            string sewingPatternName = "";
	            // The name is looked up only for a nonzero pattern id, and an empty name leaves
	            // the selection unchanged.
	            if (sewingPatternID != 0)
	            {
	                sewingPatternName = addEditItemController.GetSewingPatternName(
	                        									sewingPatternID);
	            }
	            this.SetSelectedItem(comboBoxSewingPattern,sewingPatternName);
			}
        }
        #endregion
        #region LoadSewingPatternRatingComboBox
        /// <summary>
        /// Loads the group Rating combo box.
        /// </summary>
        public override void LoadSewingPatternRatingComboBox()
        {
			if (addEditItemController != null)
			{
				// The rating combo is emptied first. LoadRatingsComboBox then fills it and is
				// given the row's rating id, or 0 when there is no row.
				addEditItemController.ClearComboBox(this.comboBoxSewingPatternRating);
	            int ratingID = 0;

				if (addEditItemController.currentDataRow != null)
				{
	                MyInventorySewingPatterns myInventorySewingPatterns = 
						new MyInventorySewingPatterns();
		            ratingID = 
						Convert.ToInt32(addEditItemController.currentDataRow[
						myInventorySewingPatterns.FIELD_MYINVENTORYSEWINGPATTERNRATINGID].ToString());
					myInventorySewingPatterns = null;
				}
	            this.LoadRatingsComboBox(this.comboBoxSewingPatternRating,ratingID);
			}
        }
        #endregion
        #region LoadSewingPatternSizesComboBox
        /// <summary>
        /// Loads the group sewingPattern size combo box.
        /// </summary>
        public override void LoadSewingPatternSizesComboBox()
        {
			if (addEditItemController != null)
			{
	            // Unlike the rating combo, the size combo is filled by the controller, which
	            // returns it to be stored back in the field.
	            this.comboBoxSewingPatternSize = addEditItemController.LoadSewingPatternSizesComboBox(
	                                                                    this.comboBoxSewingPatternSize);
	            int sewingPatternSizeID = 0;
	            string sewingPatternSizeName = "";
				
				if (addEditItemController.currentDataRow != null)
				{
	                MyInventorySewingPatterns myInventorySewingPatterns = 
						new MyInventorySewingPatterns();
	                sewingPatternSizeID = 
						Convert.ToInt32(addEditItemController.currentDataRow[
						myInventorySewingPatterns.FIELD_MYINVENTORYSEWINGPATTERNSIZEID].ToString());
					// A size id of 0 means no size. Only a nonzero id is looked up and recorded in
					// currentSewingPatternSizeID.
					if (sewingPatternSizeID != 0)
					{
						sewingPatternSizeName = 
							addEditItemController.GetSewingPatternSizeName(sewingPatternSizeID);
						this.currentSewingPatternSizeID = sewingPatternSizeID;
					}
					myInventorySewingPatterns = null;
				}
	            this.SetSelectedItem(comboBoxSewingPatternSize,
	                                        sewingPatternSizeName);
			}
        }
        #endregion
		#region SetSelectedItem
        /// <summary>
        /// Sets the combo box selected item.
        /// </summary>
        /// <param name="comboBox">
        /// The current combo box.
        /// </param>
		/// <param name="selectedItem">
        /// The selected item of the combo box.
        /// </param>
        public void SetSelectedItem(ComboBox comboBox, string selectedItem)
        {
            // A null combo or an empty or null name leaves the current selection unchanged, which
            // is how Add mode keeps the combos blank.
            if (comboBox != null) { 
                if (!String.IsNullOrEmpty(selectedItem)) {
                    comboBox.SelectedItem = selectedItem;
                }
            }
        }
        #endregion
        #region ValidateForm
        /// <summary>
        /// Validates the form before updating
        /// </summary>
        /// <returns>
        /// Success.
        /// </returns>
        public override bool ValidateForm()
        {
            // The only check is that a pattern is selected. Focus moves to the pattern combo
            // before the message box opens.
            bool result = true;
        
            CommonFormFunctions form = new CommonFormFunctions();
            string msg = "";
            if (this.comboBoxSewingPattern.SelectedItem == null)
            {
                result = false;
                msg = "You must select a SewingPattern.";
                this.comboBoxSewingPattern.Focus();
            }
            
            // No message box appears when all checks pass.
            if (msg != "")
            {
                form.MsgBox(this, msg, "", MessageBoxButtons.OK);
            }
            form = null;
            return result;
        }
        #endregion 
        #region Save
        /// <summary>
        /// Adds/Updates the current record.
        /// </summary>
        /// <returns>Success.</returns>
        public override bool Save()
        {
            bool result = false;
            if (addEditItemController != null)
			{
	            bool isAdd = false;
	            // Add or update is decided by currentID being 0, not by currentMode.
	            if (this.currentID == 0)
	            {
	                isAdd = true;
	            }
	                
	            int sewingPatternID = 0;
	            string sewingPatternName = "";
	            // The pattern is optional at this point. With no selection the controller receives
	            // an empty name, and the id stays 0.
	            if (this.comboBoxSewingPattern != null 
					&& this.comboBoxSewingPattern.SelectedItem != null)
	            {
	                sewingPatternName = this.comboBoxSewingPattern.SelectedItem.ToString();
	                sewingPatternID = Convert.ToInt32(addEditItemController.GetSewingPatternID(
	                                        this.comboBoxSewingPattern.SelectedItem.ToString()));
	            }
	
	            // The amount always comes from the numeric box, whose value has 2 decimal places.
	            decimal amount = this.numericUpDownAmount.Value;
	
	            int sewingPatternSizeID = 0;
	            string sewingPatternSizeName = "";
	            // Size and rating are optional. An empty combo gives an empty name and id 0.
	            if (this.comboBoxSewingPatternSize.SelectedItem != null)
	            {
	                sewingPatternSizeName = 
						this.comboBoxSewingPatternSize.SelectedItem.ToString();
	                sewingPatternSizeID = 
						addEditItemController.GetSewingPatternSizeID(sewingPatternSizeName);
	            }

	            int ratingID = 0;
	            string ratingName = "";
	            if (this.comboBoxSewingPatternRating.SelectedItem != null)
	            {
	                ratingName = 
						this.comboBoxSewingPatternRating.SelectedItem.ToString();
	                ratingID = 
						addEditItemController.GetRatingID(ratingName);
	            }
	            string notes = this.textBoxNotes.Text;
                                
                if (addEditItemController != null)
				{
					// The controller receives names and combo boxes rather than ids, and the list
					// the entry goes on. The two checked list boxes are passed but not used by this
					// dialog.
					result = addEditItemController.Save(sewingPatternName,
	                                      amount,									 	
	                                      sewingPatternSizeName,
	                                      ratingName,
	                                      this.currentParentID,
	                                      notes,
	                                      this.checkedListBoxSewingPatternCategoryItems, //NA
	                                      this.checkedListBoxSewingPatternKeywords, //NA
	                                      this.comboBoxSewingPattern,
	                                      this.comboBoxSewingPatternSize,
	                                      this.comboBoxSewingPatternRating);
				}
	            // After a successful save, the record is found again by the id the controller
	            // saved it under, and currentID takes that id. For example, a new entry saved
	            // under id 42 sets currentID to 42, so a later Save from this dialog counts as an
	            // update.
	            if (result == true)
	            {
                    //get current ID, by the id the controller saved the entry under; this dialog
                    //makes no last-updated box of its own
                    MyInventorySewingPatterns myInventorySewingPatterns = 
                        new MyInventorySewingPatterns();
                    DataRow dataRow = myInventorySewingPatterns.Find(addEditItemController.currentID);
                    if (dataRow != null)
                    {
                        this.currentID = Convert.ToInt32(dataRow[
							myInventorySewingPatterns.FIELD_MYINVENTORYSEWINGPATTERNID].ToString());
                        if (this.textBoxLastUpdated != null)
                        {
                            this.textBoxLastUpdated.Text = dataRow[
							    myInventorySewingPatterns.FIELD_MYINVENTORYSEWINGPATTERNLASTUPDATED].ToString();
                        }
                    }

	                int chartTypeID = 0;
					if (addEditItemController != null)
					{
						// The chart type id is looked up by the fixed name "SewingPattern" and is
						// 0 without a controller.
						chartTypeID = addEditItemController.GetChartTypeID("SewingPattern");
					}
	                // A new record is added to the module's available panel; an existing one is
	                // updated there. Open charts are refreshed only if that step succeeded, and
	                // the result of the last step run is the one returned.
	                if (isAdd == true)
	                {
	                    result = currentModule.AddToAvailablePanel(chartTypeID,currentID);
	                }
	                else
	                {
	                    result = currentModule.UpdateAvailablePanel(chartTypeID,currentID);
	                }
	
	                if (result == true)
	                {
	                    result = currentModule.UpdateOpenCharts();
	                }
	                
                    myInventorySewingPatterns = null;
	            }
				else
				{
	                // A failed controller save shows this message and returns false. The panel and
	                // the charts are left as they were.
	                string msg = "There was a problem saving the record.";
	                string caption = "Record Not Saved";
	                this.DisplayMessage(msg,caption);
	                result = false;
	            }
			}
			// Without a controller nothing is saved, and false is returned.
			return result;
        }
        #endregion

		#region ValidateRequiredFields
		/// <summary>
        /// Validates the current sewingPattern field.
        /// </summary>
		/// <returns>
        /// Success.
        /// </returns>
		public override bool ValidateRequiredFields()
		{
			bool result = false;
			string msg = "";
			string caption = "Missing Required Field";
			Control control = null;
			// A selected pattern is the only required field. Any other choice, including no
			// manufacturer, passes.
			if (this.comboBoxSewingPattern.SelectedItem == null)
			{
				msg = "You must select a sewingPattern.";
				control = this.comboBoxSewingPattern;
			}
			else
			{
				result = true;
			}
			
			if (result == false)
			{
				// The control is always set when result is false, so Focus has a target. Unlike in
				// ValidateForm, focus moves after the message is shown.
				this.DisplayMessage(msg,caption);
				control.Focus();
			}
			return result;
		}
		#endregion
		#endregion
		#endregion
		#endregion
    }
}
