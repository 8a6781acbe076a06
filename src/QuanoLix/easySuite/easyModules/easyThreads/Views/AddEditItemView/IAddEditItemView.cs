/*
 * Provides a base Windows Forms dialog for adding or editing one record, where the field controls
 * are built by InitializeComponent (mostly hidden) and subclasses decide which to show. On Load
 * the form runs a fixed chain of virtual hooks: it sets the title, fills fields, places itself
 * over its parent, picks the first text box and focuses it. OK validates according to the current
 * Mode and closes with DialogResult.OK only on success. The RGB spinners, colour picker and swatch
 * panel share the panel's Tag as "r,g,b" text, and SetSwatch can replace the swatch with coloured
 * stripes read from the current data row. Typing into amount, location or notes ticks the
 * in-inventory box, and that box in turn enables those three text boxes.
 */
namespace QuanoLix.easySuite.easyModules.easyThreads.Views.AddEditItemView
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using System.Data;
    using System.Drawing.Drawing2D;
    using QuanoLix.easySuite.Controllers.Logger;
    using QuanoLix.easySuite.Controllers.CommonFunctions;
    using QuanoLix.easySuite.easyModules.easyThreads.Controllers.AddEditItemController;
    using QuanoLix.easySuite.easyModules.easyThreads.Views.PictureView;
    using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;

    /// <summary>
    /// Base add/edit dialog. Most controls are created hidden, and subclasses choose which ones to
    /// show and how to fill them through the virtual hooks.
    /// </summary>
    public class IAddEditItemView : System.Windows.Forms.Form
    {
        #region Modes
        /// <summary>
        /// Set through SetMode. Add makes buttonOK_Click run the parameterless ValidateForm, and
        /// Edit runs the overload that takes a flag.
        /// </summary>
        public enum Mode {Add, Edit};
        #endregion

        #region Variables
        /// <summary>
        /// Passed to ErrorLogger together with a per-method name, so each logged error records
        /// where it came from.
        /// </summary>
        private const string MODULENAME          = "IAddEditItemView.cs";
        /// <summary>
        /// Assigned only by the constructor that takes a module, which also hands the same module
        /// to the controller.
        /// </summary>
        public  easyModule currentModule;
        public  PictureForm pictureForm;
        public  ErrorLogger errorLogger          = new ErrorLogger();
        /// <summary>
        /// The field initializer and both constructors create a controller, so the constructor's
        /// instance is the one kept. getSwatchColor and IsDuplicateName check it for null before
        /// using it.
        /// </summary>
        public  IAddEditItemController addEditItemController = new IAddEditItemController();
        /// <summary>
        /// Source row for SetSwatch. While it is null, SetSwatch leaves the swatch panel unchanged.
        /// </summary>
        public  DataRow currentDataRow = null;
        /// <summary>
        /// Dispose drops this reference and categoryItemsDataTable, but it does not dispose them.
        /// </summary>
        public  DataTable categoriesDataTable = null;
        public  DataTable categoryItemsDataTable = null;
        public  DataTable inventoryThreadsDataTable = null;
        /// <summary>
        /// Stays 0 in Add mode because SetMode with an id resets it to 0. Only Edit mode keeps the
        /// caller's id.
        /// </summary>
        public  int currentID = 0;
        /// <summary>
        /// Becomes true only when Focus actually succeeds, so SetFirstFocus tries again on every
        /// Activated until one attempt works.
        /// </summary>
        public  bool setFocus = false;             // Set focus control though out form
        /// <summary>
        /// Backing store for TableName. It has no validation, and nothing else in this class reads
        /// it.
        /// </summary>
        private string tableName = "";
        /// <summary>
        /// Appended to the window title by SetText.
        /// </summary>
        public  string itemName = "";
        public  int currentCategoryID = 0;
        public  int currentCategoryItemID = 0;
        public  string currentBrandTypeName = "";
        public  string currentBrandWeightName = "";
        public  string currentBrandSpoolName = "";
        public  string currentColorFamilyName = "";
        public  string currentParentName = "";
        /// <summary>
        /// Until SetMode is called this holds the enum's default value, which is Add, the first
        /// member.
        /// </summary>
        public  Mode currentMode;
        /// <summary>
        /// When set, SetLocation centres the dialog over this form's client area. When null,
        /// SetLocation uses a fixed position.
        /// </summary>
        public  Form mdiParent;
        public  CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
        public  CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
        public  int margin = 8;
        public  int labelOffset = 4;
        public  string defaultChartTitle = "";

        /// <summary>
        /// InitializeComponent never creates this label, so it stays null unless a subclass assigns
        /// it. The same holds for the other Required labels, except labelFileNameRequired.
        /// </summary>
        public  Label labelNameRequired = null;
        public  Label labelName = null;
        public  TextBox textBoxName = null;
        public  Label labelDisplayNameRequired = null;
        public  Label labelDisplayName = null;
        public  TextBox textBoxDisplayName = null;
        public  Label labelFileNameRequired = null;
        public  Label labelFileName = null;
        public  TextBox textBoxFileName = null;
        public  Label labelBrandTypeRequired = null;
        public  Label labelBrandType = null;
        public  ComboBox comboBoxBrandType = null;
        public  Label labelBrandWeightRequired = null;
        public  Label labelBrandWeight = null;
        public  ComboBox comboBoxBrandWeight = null;
        public  Label labelBrandSpoolSizeRequired = null;
        public  Label labelBrandSpoolSize = null;
        public  ComboBox comboBoxBrandSpoolSize = null;
        public  Label labelDescription = null;
        public  TextBox textBoxDescription = null;
        public  Label labelRequiredText = null;
        public  Button buttonOK = null;
        public  Button buttonCancel = null;
        public  Label labelImageFileName = null;
        public  Label labelEmbeddedImage = null;
        /// <summary>
        /// Chosen by SetFirstControl and focused by SetFirstFocus. If it is null, no control gets
        /// the initial focus.
        /// </summary>
        public  TextBox firstTextBox = null;        // First TextBox on Fomr

        /// <summary>
        /// Of the colour controls, only panelSwatch and buttonPickColor are created visible. The
        /// others start hidden like the rest of the form.
        /// </summary>
        public  ComboBox comboBoxColorFamily = null;
        public  Label labelColorFamilyRequired = null;
        public  Label labelColorFamily = null;
        public  Label labelSwatchRequired = null;
        public  Label labelSwatch = null;
        public  Panel panelSwatch = null;
        public  Label labelRed = null;
        public  Label labelGreen = null;
        public  Label labelBlue = null;
        public  CheckBox checkBoxIsVariegated = null;
        /// <summary>
        /// buttonPickColor_Click replaces this with a new dialog on every click, so custom colours
        /// picked earlier are not carried over.
        /// </summary>
        public  ColorDialog colorDialog1 = null;
        public  NumericUpDown numericUpDownRed = null;
        public  NumericUpDown numericUpDownGreen = null;
        public  NumericUpDown numericUpDownBlue = null;
        public  Button buttonPickColor = null;
        public  CheckBox checkBoxIsIncluded = null;
        public  TextBox textBoxInventoryLocation = null;
        public  Label labelInventoryLocation = null;
        public  TextBox textBoxAmount = null;
        public  Label labelAmount = null;
        public  CheckBox checkBoxIsInInventory = null;
        public  TextBox textBoxNotes = null;
        public  Label labelNotes = null;
        public  ComboBox comboBoxParent = null;
        public  Label labelParent = null;
        public  TextBox textBoxLastUpdated = null;
        public  Label labelLastUpdated = null;
        /// <summary>
        /// Created hidden, and its click handler is empty in this class. A subclass has to show it
        /// and override buttonPicture_Click.
        /// </summary>
        public  Button buttonPicture = null;
        /// <summary>
        /// The components collection for the class.
        /// </summary>
        public System.ComponentModel.IContainer components = null;
        #endregion

        /// <summary>
        /// Neither constructor calls InitializeComponent, so every control field stays null until
        /// that public virtual method is called separately.
        /// </summary>
        public IAddEditItemView()
        {
            addEditItemController = new IAddEditItemController();
        }

        /// <summary>
        /// Stores the module and builds a controller bound to it. This replaces the controller made
        /// by the field initializer.
        /// </summary>
        public IAddEditItemView(easyModule currentmodule)
        {
            currentModule = currentmodule;
            addEditItemController = new IAddEditItemController(currentmodule);
        }

        #region Properties
        /// <summary>
        /// Plain read/write wrapper over tableName.
        /// </summary>
        public string TableName
        {
            get
            {
                return tableName;
            }
            set
            { 
                tableName = value;
            }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The data tables are only dropped here, not disposed. Whoever created them keeps
            // ownership.
            if (disposing == true)
            {
                // Nothing in this class assigns components, so this check protects against the
                // null default.
                if (components != null)
                {
                    components.Dispose();
                }
                // Dropping the references lets the tables be collected once their creator releases
                // them. Disposing them stays with that creator.
                categoriesDataTable = null;
                categoryItemsDataTable = null;
            }

            // Must run on both the disposing and finalizing paths so the Form base releases its
            // handle and child controls.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// This method initializes the Screen Widgets
        /// </summary>
        public virtual void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IAddEditItemView));
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelDisplayName = new System.Windows.Forms.Label();
            this.textBoxDisplayName = new System.Windows.Forms.TextBox();
            this.labelFileNameRequired = new System.Windows.Forms.Label();
            this.labelFileName = new System.Windows.Forms.Label();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.labelBrandType = new System.Windows.Forms.Label();
            this.labelBrandWeight = new System.Windows.Forms.Label();
            this.comboBoxBrandWeight = new System.Windows.Forms.ComboBox();
            this.labelBrandSpoolSize = new System.Windows.Forms.Label();
            this.comboBoxBrandSpoolSize = new System.Windows.Forms.ComboBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.labelRequiredText = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelImageFileName = new System.Windows.Forms.Label();
            this.labelEmbeddedImage = new System.Windows.Forms.Label();
            this.comboBoxBrandType = new System.Windows.Forms.ComboBox();
            this.checkBoxIsIncluded = new System.Windows.Forms.CheckBox();
            this.comboBoxColorFamily = new System.Windows.Forms.ComboBox();
            this.labelColorFamily = new System.Windows.Forms.Label();
            this.labelSwatch = new System.Windows.Forms.Label();
            this.panelSwatch = new System.Windows.Forms.Panel();
            this.labelRed = new System.Windows.Forms.Label();
            this.labelGreen = new System.Windows.Forms.Label();
            this.labelBlue = new System.Windows.Forms.Label();
            this.checkBoxIsVariegated = new System.Windows.Forms.CheckBox();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.numericUpDownRed = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownGreen = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownBlue = new System.Windows.Forms.NumericUpDown();
            this.buttonPickColor = new System.Windows.Forms.Button();
            this.textBoxInventoryLocation = new System.Windows.Forms.TextBox();
            this.labelInventoryLocation = new System.Windows.Forms.Label();
            this.textBoxAmount = new System.Windows.Forms.TextBox();
            this.labelAmount = new System.Windows.Forms.Label();
            this.checkBoxIsInInventory = new System.Windows.Forms.CheckBox();
            this.textBoxNotes = new System.Windows.Forms.TextBox();
            this.labelNotes = new System.Windows.Forms.Label();
            this.comboBoxParent = new System.Windows.Forms.ComboBox();
            this.labelParent = new System.Windows.Forms.Label();
            this.textBoxLastUpdated = new System.Windows.Forms.TextBox();
            this.labelLastUpdated = new System.Windows.Forms.Label();
            this.buttonPicture = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGreen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBlue)).BeginInit();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(8, 10);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(80, 17);
            this.labelName.TabIndex = 2;
            this.labelName.Text = "Name:";
            this.labelName.Visible = false;
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(88, 8);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(240, 20);
            this.textBoxName.TabIndex = 3;
            this.textBoxName.Visible = false;
            // 
            // labelDisplayName
            // 
            this.labelDisplayName.Location = new System.Drawing.Point(8, 40);
            this.labelDisplayName.Name = "labelDisplayName";
            this.labelDisplayName.Size = new System.Drawing.Size(80, 17);
            this.labelDisplayName.TabIndex = 4;
            this.labelDisplayName.Text = "Display Name:";
            this.labelDisplayName.Visible = false;
            // 
            // textBoxDisplayName
            // 
            this.textBoxDisplayName.Location = new System.Drawing.Point(88, 40);
            this.textBoxDisplayName.Name = "textBoxDisplayName";
            this.textBoxDisplayName.Size = new System.Drawing.Size(240, 20);
            this.textBoxDisplayName.TabIndex = 5;
            this.textBoxDisplayName.Visible = false;
            // 
            // labelFileName
            // 
            this.labelFileName.Location = new System.Drawing.Point(8, 75);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(80, 17);
            this.labelFileName.TabIndex = 6;
            this.labelFileName.Text = "File Name:";
            this.labelFileName.Visible = false;
            // 
            // textBoxFileName
            // 
            this.textBoxFileName.Location = new System.Drawing.Point(88, 73);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.Size = new System.Drawing.Size(240, 20);
            this.textBoxFileName.TabIndex = 7;
            this.textBoxFileName.Visible = false;
            // 
            // labelBrandType
            // 
            this.labelBrandType.Location = new System.Drawing.Point(8, 104);
            this.labelBrandType.Name = "labelBrandType";
            this.labelBrandType.Size = new System.Drawing.Size(80, 17);
            this.labelBrandType.TabIndex = 10;
            this.labelBrandType.Text = "Type:";
            this.labelBrandType.Visible = false;
            // 
            // labelBrandWeight
            // 
            this.labelBrandWeight.Location = new System.Drawing.Point(8, 136);
            this.labelBrandWeight.Name = "labelBrandWeight";
            this.labelBrandWeight.Size = new System.Drawing.Size(80, 17);
            this.labelBrandWeight.TabIndex = 11;
            this.labelBrandWeight.Text = "Weight:";
            this.labelBrandWeight.Visible = false;
            // 
            // comboBoxBrandWeight
            // 
            this.comboBoxBrandWeight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBrandWeight.ItemHeight = 13;
            this.comboBoxBrandWeight.Location = new System.Drawing.Point(88, 136);
            this.comboBoxBrandWeight.Name = "comboBoxBrandWeight";
            this.comboBoxBrandWeight.Size = new System.Drawing.Size(240, 21);
            this.comboBoxBrandWeight.TabIndex = 14;
            this.comboBoxBrandWeight.Visible = false;
            // 
            // labelBrandSpoolSize
            // 
            this.labelBrandSpoolSize.Location = new System.Drawing.Point(8, 168);
            this.labelBrandSpoolSize.Name = "labelBrandSpoolSize";
            this.labelBrandSpoolSize.Size = new System.Drawing.Size(80, 17);
            this.labelBrandSpoolSize.TabIndex = 12;
            this.labelBrandSpoolSize.Text = "Spool:";
            this.labelBrandSpoolSize.Visible = false;
            // 
            // comboBoxBrandSpoolSize
            // 
            this.comboBoxBrandSpoolSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBrandSpoolSize.ItemHeight = 13;
            this.comboBoxBrandSpoolSize.Location = new System.Drawing.Point(88, 168);
            this.comboBoxBrandSpoolSize.Name = "comboBoxBrandSpoolSize";
            this.comboBoxBrandSpoolSize.Size = new System.Drawing.Size(240, 21);
            this.comboBoxBrandSpoolSize.TabIndex = 15;
            this.comboBoxBrandSpoolSize.Visible = false;
            // 
            // labelDescription
            // 
            this.labelDescription.Location = new System.Drawing.Point(8, 200);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(80, 17);
            this.labelDescription.TabIndex = 8;
            this.labelDescription.Text = "Description:";
            this.labelDescription.Visible = false;
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(88, 200);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxDescription.Size = new System.Drawing.Size(240, 40);
            this.textBoxDescription.TabIndex = 9;
            this.textBoxDescription.Visible = false;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(176, 576);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "&OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(256, 576);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelImageFileName
            // 
            this.labelImageFileName.Location = new System.Drawing.Point(8, 10);
            this.labelImageFileName.Name = "labelImageFileName";
            this.labelImageFileName.Size = new System.Drawing.Size(80, 17);
            this.labelImageFileName.TabIndex = 2;
            this.labelImageFileName.Visible = false;
            // 
            // labelEmbeddedImage
            // 
            this.labelEmbeddedImage.Location = new System.Drawing.Point(8, 10);
            this.labelEmbeddedImage.Name = "labelEmbeddedImage";
            this.labelEmbeddedImage.Size = new System.Drawing.Size(80, 17);
            this.labelEmbeddedImage.TabIndex = 2;
            this.labelEmbeddedImage.Visible = false;
            // 
            // comboBoxBrandType
            // 
            this.comboBoxBrandType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBrandType.ItemHeight = 13;
            this.comboBoxBrandType.Location = new System.Drawing.Point(88, 104);
            this.comboBoxBrandType.Name = "comboBoxBrandType";
            this.comboBoxBrandType.Size = new System.Drawing.Size(240, 21);
            this.comboBoxBrandType.TabIndex = 13;
            this.comboBoxBrandType.Visible = false;
            // 
            // checkBoxIsIncluded
            // 
            this.checkBoxIsIncluded.Location = new System.Drawing.Point(8, 336);
            this.checkBoxIsIncluded.Name = "checkBoxIsIncluded";
            this.checkBoxIsIncluded.Size = new System.Drawing.Size(104, 24);
            this.checkBoxIsIncluded.TabIndex = 16;
            this.checkBoxIsIncluded.Text = "Included?";
            this.checkBoxIsIncluded.Visible = false;
            // 
            // comboBoxColorFamily
            // 
            this.comboBoxColorFamily.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxColorFamily.ItemHeight = 13;
            this.comboBoxColorFamily.Location = new System.Drawing.Point(88, 280);
            this.comboBoxColorFamily.Name = "comboBoxColorFamily";
            this.comboBoxColorFamily.Size = new System.Drawing.Size(240, 21);
            this.comboBoxColorFamily.TabIndex = 18;
            this.comboBoxColorFamily.Visible = false;
            // 
            // labelColorFamily
            // 
            this.labelColorFamily.Location = new System.Drawing.Point(8, 280);
            this.labelColorFamily.Name = "labelColorFamily";
            this.labelColorFamily.Size = new System.Drawing.Size(80, 17);
            this.labelColorFamily.TabIndex = 17;
            this.labelColorFamily.Text = "Color Family:";
            this.labelColorFamily.Visible = false;
            // 
            // labelSwatch
            // 
            this.labelSwatch.Location = new System.Drawing.Point(8, 248);
            this.labelSwatch.Name = "labelSwatch";
            this.labelSwatch.Size = new System.Drawing.Size(80, 17);
            this.labelSwatch.TabIndex = 19;
            this.labelSwatch.Text = "Swatch:";
            this.labelSwatch.Visible = false;
            // 
            // panelSwatch
            // 
            this.panelSwatch.Location = new System.Drawing.Point(88, 248);
            this.panelSwatch.Name = "panelSwatch";
            this.panelSwatch.Size = new System.Drawing.Size(240, 24);
            this.panelSwatch.TabIndex = 20;
            // 
            // labelRed
            // 
            this.labelRed.Location = new System.Drawing.Point(8, 312);
            this.labelRed.Name = "labelRed";
            this.labelRed.Size = new System.Drawing.Size(40, 17);
            this.labelRed.TabIndex = 21;
            this.labelRed.Text = "Red:";
            this.labelRed.Visible = false;
            // 
            // labelGreen
            // 
            this.labelGreen.Location = new System.Drawing.Point(120, 312);
            this.labelGreen.Name = "labelGreen";
            this.labelGreen.Size = new System.Drawing.Size(40, 17);
            this.labelGreen.TabIndex = 23;
            this.labelGreen.Text = "Green:";
            this.labelGreen.Visible = false;
            // 
            // labelBlue
            // 
            this.labelBlue.Location = new System.Drawing.Point(240, 312);
            this.labelBlue.Name = "labelBlue";
            this.labelBlue.Size = new System.Drawing.Size(40, 17);
            this.labelBlue.TabIndex = 25;
            this.labelBlue.Text = "Blue:";
            this.labelBlue.Visible = false;
            // 
            // checkBoxIsVariegated
            // 
            this.checkBoxIsVariegated.Location = new System.Drawing.Point(8, 368);
            this.checkBoxIsVariegated.Name = "checkBoxIsVariegated";
            this.checkBoxIsVariegated.Size = new System.Drawing.Size(104, 24);
            this.checkBoxIsVariegated.TabIndex = 27;
            this.checkBoxIsVariegated.Text = "Variegated?";
            this.checkBoxIsVariegated.Visible = false;
            // 
            // numericUpDownRed
            // 
            this.numericUpDownRed.Location = new System.Drawing.Point(56, 312);
            this.numericUpDownRed.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDownRed.Name = "numericUpDownRed";
            this.numericUpDownRed.Size = new System.Drawing.Size(48, 20);
            this.numericUpDownRed.TabIndex = 28;
            this.numericUpDownRed.Visible = false;
            // 
            // numericUpDownGreen
            // 
            this.numericUpDownGreen.Location = new System.Drawing.Point(168, 312);
            this.numericUpDownGreen.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDownGreen.Name = "numericUpDownGreen";
            this.numericUpDownGreen.Size = new System.Drawing.Size(48, 20);
            this.numericUpDownGreen.TabIndex = 29;
            this.numericUpDownGreen.Visible = false;
            // 
            // numericUpDownBlue
            // 
            this.numericUpDownBlue.Location = new System.Drawing.Point(280, 312);
            this.numericUpDownBlue.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDownBlue.Name = "numericUpDownBlue";
            this.numericUpDownBlue.Size = new System.Drawing.Size(48, 20);
            this.numericUpDownBlue.TabIndex = 30;
            this.numericUpDownBlue.Visible = false;
            // 
            // buttonPickColor
            // 
            this.buttonPickColor.Location = new System.Drawing.Point(256, 344);
            this.buttonPickColor.Name = "buttonPickColor";
            this.buttonPickColor.Size = new System.Drawing.Size(75, 23);
            this.buttonPickColor.TabIndex = 31;
            this.buttonPickColor.Text = "&Pick Color...";
            this.buttonPickColor.Click += new System.EventHandler(this.buttonPickColor_Click);
            // 
            // textBoxInventoryLocation
            // 
            this.textBoxInventoryLocation.Location = new System.Drawing.Point(88, 432);
            this.textBoxInventoryLocation.Name = "textBoxInventoryLocation";
            this.textBoxInventoryLocation.Size = new System.Drawing.Size(240, 20);
            this.textBoxInventoryLocation.TabIndex = 33;
            this.textBoxInventoryLocation.Visible = false;
            this.textBoxInventoryLocation.TextChanged += new System.EventHandler(this.textBoxInventoryLocation_TextChanged);
            // 
            // labelInventoryLocation
            // 
            this.labelInventoryLocation.Location = new System.Drawing.Point(8, 432);
            this.labelInventoryLocation.Name = "labelInventoryLocation";
            this.labelInventoryLocation.Size = new System.Drawing.Size(80, 17);
            this.labelInventoryLocation.TabIndex = 32;
            this.labelInventoryLocation.Text = "Location:";
            this.labelInventoryLocation.Visible = false;
            // 
            // textBoxAmount
            // 
            this.textBoxAmount.Location = new System.Drawing.Point(88, 400);
            this.textBoxAmount.Name = "textBoxAmount";
            this.textBoxAmount.Size = new System.Drawing.Size(240, 20);
            this.textBoxAmount.TabIndex = 35;
            this.textBoxAmount.Visible = false;
            this.textBoxAmount.TextChanged += new System.EventHandler(this.textBoxAmount_TextChanged);
            // 
            // labelAmount
            // 
            this.labelAmount.Location = new System.Drawing.Point(8, 400);
            this.labelAmount.Name = "labelAmount";
            this.labelAmount.Size = new System.Drawing.Size(80, 17);
            this.labelAmount.TabIndex = 34;
            this.labelAmount.Text = "Amount:";
            this.labelAmount.Visible = false;
            // 
            // checkBoxIsInInventory
            // 
            this.checkBoxIsInInventory.Location = new System.Drawing.Point(120, 336);
            this.checkBoxIsInInventory.Name = "checkBoxIsInInventory";
            this.checkBoxIsInInventory.Size = new System.Drawing.Size(104, 24);
            this.checkBoxIsInInventory.TabIndex = 36;
            this.checkBoxIsInInventory.Text = "In Inventory?";
            this.checkBoxIsInInventory.Visible = false;
            this.checkBoxIsInInventory.CheckedChanged += new System.EventHandler(this.checkBoxIsInInventory_CheckedChanged);
            // 
            // textBoxNotes
            // 
            this.textBoxNotes.Location = new System.Drawing.Point(88, 464);
            this.textBoxNotes.Multiline = true;
            this.textBoxNotes.Name = "textBoxNotes";
            this.textBoxNotes.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxNotes.Size = new System.Drawing.Size(240, 40);
            this.textBoxNotes.TabIndex = 38;
            this.textBoxNotes.Visible = false;
            this.textBoxNotes.TextChanged += new System.EventHandler(this.textBoxNotes_TextChanged);
            // 
            // labelNotes
            // 
            this.labelNotes.Location = new System.Drawing.Point(8, 464);
            this.labelNotes.Name = "labelNotes";
            this.labelNotes.Size = new System.Drawing.Size(80, 17);
            this.labelNotes.TabIndex = 37;
            this.labelNotes.Text = "Notes:";
            this.labelNotes.Visible = false;
            // 
            // comboBoxParent
            // 
            this.comboBoxParent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxParent.ItemHeight = 13;
            this.comboBoxParent.Location = new System.Drawing.Point(88, 512);
            this.comboBoxParent.Name = "comboBoxParent";
            this.comboBoxParent.Size = new System.Drawing.Size(240, 21);
            this.comboBoxParent.TabIndex = 40;
            this.comboBoxParent.Visible = false;
            // 
            // labelParent
            // 
            this.labelParent.Location = new System.Drawing.Point(8, 512);
            this.labelParent.Name = "labelParent";
            this.labelParent.Size = new System.Drawing.Size(80, 17);
            this.labelParent.TabIndex = 39;
            this.labelParent.Text = "Parent:";
            this.labelParent.Visible = false;
            // 
            // textBoxLastUpdated
            // 
            this.textBoxLastUpdated.Location = new System.Drawing.Point(88, 544);
            this.textBoxLastUpdated.Name = "textBoxLastUpdated";
            this.textBoxLastUpdated.Size = new System.Drawing.Size(240, 20);
            this.textBoxLastUpdated.TabIndex = 42;
            this.textBoxLastUpdated.Visible = false;
            // 
            // labelLastUpdated
            // 
            this.labelLastUpdated.Location = new System.Drawing.Point(8, 544);
            this.labelLastUpdated.Name = "labelLastUpdated";
            this.labelLastUpdated.Size = new System.Drawing.Size(80, 17);
            this.labelLastUpdated.TabIndex = 41;
            this.labelLastUpdated.Text = "Last Updated:";
            this.labelLastUpdated.Visible = false;
            // 
            // buttonPicture
            // 
            this.buttonPicture.Location = new System.Drawing.Point(8, 576);
            this.buttonPicture.Name = "buttonPicture";
            this.buttonPicture.Size = new System.Drawing.Size(75, 23);
            this.buttonPicture.TabIndex = 43;
            this.buttonPicture.Text = "&Picture...";
            this.buttonPicture.Visible = false;
            this.buttonPicture.Click += new System.EventHandler(this.buttonPicture_Click);
            // 
            // IAddEditItemView
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(336, 605);
            this.Controls.Add(this.buttonPicture);
            this.Controls.Add(this.textBoxLastUpdated);
            this.Controls.Add(this.textBoxNotes);
            this.Controls.Add(this.textBoxAmount);
            this.Controls.Add(this.textBoxInventoryLocation);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.textBoxFileName);
            this.Controls.Add(this.textBoxDisplayName);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelLastUpdated);
            this.Controls.Add(this.comboBoxParent);
            this.Controls.Add(this.labelParent);
            this.Controls.Add(this.labelNotes);
            this.Controls.Add(this.checkBoxIsInInventory);
            this.Controls.Add(this.labelAmount);
            this.Controls.Add(this.labelInventoryLocation);
            this.Controls.Add(this.buttonPickColor);
            this.Controls.Add(this.numericUpDownBlue);
            this.Controls.Add(this.numericUpDownGreen);
            this.Controls.Add(this.numericUpDownRed);
            this.Controls.Add(this.checkBoxIsVariegated);
            this.Controls.Add(this.labelBlue);
            this.Controls.Add(this.labelGreen);
            this.Controls.Add(this.labelRed);
            this.Controls.Add(this.panelSwatch);
            this.Controls.Add(this.labelSwatch);
            this.Controls.Add(this.comboBoxColorFamily);
            this.Controls.Add(this.labelColorFamily);
            this.Controls.Add(this.checkBoxIsIncluded);
            this.Controls.Add(this.comboBoxBrandSpoolSize);
            this.Controls.Add(this.comboBoxBrandWeight);
            this.Controls.Add(this.comboBoxBrandType);
            this.Controls.Add(this.labelBrandSpoolSize);
            this.Controls.Add(this.labelBrandWeight);
            this.Controls.Add(this.labelBrandType);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.labelFileName);
            this.Controls.Add(this.labelDisplayName);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "IAddEditItemView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add/Edit Information";
            this.Load += new System.EventHandler(this.AddEditItemView_Load);
            this.Activated += new System.EventHandler(this.AddEditItemView_Activated);
            this.Resize += new System.EventHandler(this.AddEditItemView_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGreen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBlue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Order matters here. The title and fields are filled before positioning. The first
        /// control must be chosen before SetFirstFocus uses it, and Resize runs once so layout
        /// overrides apply before focus is set.
        /// </summary>
        public virtual void AddEditItemView_Load(object sender, System.EventArgs e)
        {
            // Logged together with MODULENAME so errors can be traced to this handler.
            const string METHODNAME = "AddEditItemView_Load()";

            try
            {
                this.SetText();
                this.SetFields();
                this.SetLocation();
                this.SetFirstControl();
                // The Resize handler is called directly, reusing Load's sender and arguments. It
                // is empty here, so this matters only when a subclass overrides it.
                this.AddEditItemView_Resize(sender, e);
                // Focus can fail while the form is not yet visible. In that case setFocus stays
                // false and the Activated handler tries again.
                this.SetFirstFocus();
            }
            catch (Exception exc)
            {
                // Any failure during setup is logged, and the form still opens, possibly only half
                // filled.
                errorLogger.LogError(MODULENAME, METHODNAME, exc.Message, exc.StackTrace, exc);
            }
        }

        /// <summary>
        /// Activated is raised each time the form becomes active. After one successful focus,
        /// setFocus turns these calls into no-ops.
        /// </summary>
        public virtual void AddEditItemView_Activated(object sender, System.EventArgs e)
        {
            this.SetFirstFocus();
        }

        /// <summary>
        /// Empty layout hook. Subclasses override it to reposition the controls they show, and Load
        /// also calls it once.
        /// </summary>
        public virtual void AddEditItemView_Resize(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Add mode runs the name check. Edit mode calls the overload that takes a flag, and here
        /// that overload always accepts, so in this class Edit passes without checks unless a
        /// subclass overrides it.
        /// </summary>
        public virtual void buttonOK_Click(object sender, System.EventArgs e)
        {
            bool isValid = false;

            if (this.currentMode == Mode.Add)
            {
                isValid = this.ValidateForm();
            }
            else
            {
                isValid = this.ValidateForm(false);
            }
            if (isValid)
            {
                // Setting DialogResult tells ShowDialog callers the entry was accepted. When
                // validation fails the dialog stays open.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;   
                this.Close();
            }
        }

        /// <summary>
        /// The designer also makes this the CancelButton and gives it DialogResult.Cancel, so
        /// pressing Escape reaches this handler too.
        /// </summary>
        public virtual void buttonCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;     
            this.Close();
        }

        public virtual void buttonPickColor_Click(object sender, System.EventArgs e)
        {
            // A new dialog is built on each click. It allows any colour and opens with the
            // custom-colour section expanded.
            colorDialog1 = new ColorDialog();
            
            colorDialog1.AnyColor = true;
            colorDialog1.FullOpen = true;
            if (numericUpDownRed != null && numericUpDownGreen != null && numericUpDownBlue != null)
            {
                // The dialog is seeded with the spinner values so it opens on the current colour.
                // The spinners' 0..255 range keeps FromArgb valid.
                colorDialog1.Color = System.Drawing.Color.FromArgb(Convert.ToInt32(numericUpDownRed.Value), Convert.ToInt32(numericUpDownGreen.Value), Convert.ToInt32(numericUpDownBlue.Value));
                // Modal call. The code below runs only after the user closes the colour dialog.
                colorDialog1.ShowDialog();
                // ShowDialog's result is not checked. On Cancel the dialog keeps the colour it was
                // seeded with, so the spinners and swatch are simply rewritten with their current
                // values.
                numericUpDownRed.Value   =  Convert.ToInt32(colorDialog1.Color.R);
                numericUpDownGreen.Value =  Convert.ToInt32(colorDialog1.Color.G);
                numericUpDownBlue.Value  =  Convert.ToInt32(colorDialog1.Color.B);
                panelSwatch.BackColor    =  System.Drawing.Color.FromArgb(Convert.ToInt32(numericUpDownRed.Value), Convert.ToInt32(numericUpDownGreen.Value), Convert.ToInt32(numericUpDownBlue.Value));
                // Tag keeps the swatch as "r,g,b" text, the same single-colour form that SetSwatch
                // reads back. An example is "12,200,7".
                panelSwatch.Tag          =  numericUpDownRed.Value.ToString() + "," + numericUpDownGreen.Value.ToString() + "," + numericUpDownBlue.Value.ToString();
            }
        }

        /// <summary>
        /// Empty hook for subclasses that show buttonPicture.
        /// </summary>
        public virtual void buttonPicture_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Each of the three TextChanged handlers re-evaluates the in-inventory tick after every
        /// keystroke, including programmatic text changes made while filling the form.
        /// </summary>
        public virtual void textBoxAmount_TextChanged(object sender, System.EventArgs e)
        {
            UpdateIsInInventory();
        }

        public virtual void textBoxInventoryLocation_TextChanged(object sender, System.EventArgs e)
        {
            UpdateIsInInventory();
        }

        public virtual void textBoxNotes_TextChanged(object sender, System.EventArgs e)
        {
            UpdateIsInInventory();
        }

        #region Other Events

        /// <summary>
        /// Enabling follows the tick. Unticking disables amount, location and notes but keeps their
        /// text.
        /// </summary>
        public void checkBoxIsInInventory_CheckedChanged(object sender, System.EventArgs e)
        {
            // Subclasses may leave any of these controls unset, so the method does nothing unless
            // all four exist.
            if (checkBoxIsInInventory != null && textBoxAmount != null && textBoxInventoryLocation != null && textBoxNotes != null)
            {
                if (checkBoxIsInInventory.Checked == true)
                {
                    textBoxAmount.Enabled            = true;
                    textBoxInventoryLocation.Enabled = true;
                    textBoxNotes.Enabled             = true;
                }
                else
                {
                    textBoxAmount.Enabled            = false;
                    textBoxInventoryLocation.Enabled = false;
                    textBoxNotes.Enabled             = false;
                }
            }
        }
        #endregion

        #region Form Controller

        /// <summary>
        /// Builds the title from the mode and itemName. The title is later overwritten only if a
        /// subclass sets Text again.
        /// </summary>
        public void SetText()
        {
            if (currentMode == Mode.Add)
            {
                this.Text = "Add ";
            }
            else
            {
                this.Text = "Edit " ;
            }
            // This yields a double space, for example "Add  Thread", because the prefixes already
            // end in a space.
            this.Text  = this.Text + " " + itemName;
        }

        /// <summary>
        /// The default choice is textBoxName, which starts hidden. A subclass that keeps it hidden
        /// should pick another box, or Focus keeps returning false.
        /// </summary>
        public virtual void SetFirstControl()
        {
            // Set first textbox control for your form where you would like the focus to start
            firstTextBox = textBoxName;
        }

        /// <summary>
        /// setFocus ensures focus is placed only once, so later calls do not pull the caret back to
        /// the first box. Select(0,0) puts the caret at the start without selecting the text.
        /// </summary>
        public virtual void SetFirstFocus()
        {
            if (!setFocus)
            {
                if (firstTextBox != null)
                {
                    // Focus returns whether the control took focus, and that result gates every
                    // later attempt.
                    setFocus       = firstTextBox.Focus();
                    firstTextBox.Select(0,0);
                }
            }
        }

        /// <summary>
        /// Any text other than "add", in any letter case, selects Edit. A null modeText throws.
        /// </summary>
        public void SetMode(string modeText)
        {
            // Compares the lower-cased text, so "Add" and "ADD" both select Add.
            if (modeText.ToLower() == "add")
            {
                currentMode = Mode.Add;
            }
            else
            {
                currentMode = Mode.Edit;
            }
        }

        /// <summary>
        /// Add always resets currentID to 0, whatever id is passed in, so only Edit keeps the
        /// caller's id.
        /// </summary>
        public void SetMode(string modeText, int currentid)
        {
            if (modeText.ToLower() == "add")
            {
                currentMode = Mode.Add;
                currentID   = 0;
            }
            else
            {
                currentMode = Mode.Edit;
                currentID   = currentid;
            }
        }

        /// <summary>
        /// Default hook that fills nothing and reports true. Load ignores the return value.
        /// </summary>
        public virtual bool SetFields()
        {
            bool isChanged = false;
            isChanged = true;
            return isChanged;
        }

        /// <summary>
        /// Only one rule is checked here, so at most one message is collected and shown.
        /// </summary>
        public virtual bool ValidateForm()
        {
            bool isValid = true;
            string messageString = "";

            if (textBoxName != null)
            {
                // Only an exactly empty string is rejected; a name of spaces passes. When
                // textBoxName is null, validation always succeeds.
                if (textBoxName.Text == "")
                {
                    isValid = false;
                    messageString = "You must enter a Name.";
                    // Focus moves to the empty Name box, so the user can type straight away while
                    // the dialog stays open.
                    textBoxName.Focus();
                }
            }

            if (messageString != "")
            {
                // The message box appears only when a rule failed and set messageString.
                commonFormFunctions.MsgBox(this, messageString, "", MessageBoxButtons.OK);
            }
            return isValid;
        }

        /// <summary>
        /// The flag is ignored here. Subclasses override this method to apply their own Edit-mode
        /// checks.
        /// </summary>
        public virtual bool ValidateForm(bool shouldCheckForDuplicateName)
        {
            bool isValid = true;
            return isValid;
        }

        /// <summary>
        /// Empty hook. Subclasses receive the embedded image text and the image file name and
        /// decide how to show them.
        /// </summary>
        public virtual void UpdatePicture(string embeddedImage, string imageFileName)
        {
        }

        /// <summary>
        /// Ticks "in inventory" once any of amount, location or notes has text. This method never
        /// unticks the box, because everything inside runs only while it is unchecked. Setting
        /// Checked raises checkBoxIsInInventory_CheckedChanged, which enables the three boxes.
        /// </summary>
        public void UpdateIsInInventory()
        {
            // Every control involved must exist, because subclasses may leave any of them unset.
            if (checkBoxIsInInventory != null && textBoxAmount != null && textBoxInventoryLocation != null && textBoxNotes != null)
            {
                if (checkBoxIsInInventory.Checked == false)
                {
                    // Any one non-empty box is enough, for example Amount "3" with location and
                    // notes empty.
                    if (textBoxAmount.Text != "" || textBoxInventoryLocation.Text != "" || textBoxNotes.Text != "")
                    {
                        checkBoxIsInInventory.Checked = true;
                    }
                    else
                    {
                        if (textBoxAmount.Text == "" && textBoxInventoryLocation.Text == "" && textBoxNotes.Text == "")
                        {
                            checkBoxIsInInventory.Checked = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// This centres the dialog within the parent's client area. For a 1000x800 parent and this
        /// 336x605 form, the form goes to (332, 97). A negative x or y is possible when the parent
        /// is smaller. With no parent, the form is placed at (50,50).
        /// </summary>
        public void SetLocation()
        {
            // Called from Load, so mdiParent must be assigned before the form is shown for
            // centring to take effect.
            if (mdiParent == null)
            {
                this.Location   = new Point(50,50);
            }
            else
            {
                int x = (mdiParent.ClientSize.Width - this.ClientSize.Width) / 2;
                int y = (mdiParent.ClientSize.Height - this.ClientSize.Height) / 2;
                // PointToScreen turns the offset, which is relative to the parent's client area,
                // into screen coordinates.
                this.Location   = mdiParent.PointToScreen(new Point(x, y));    
            }
        }

        /// <summary>
        /// Shows the current spinner values in the swatch. It is not wired to any spinner event in
        /// InitializeComponent, so it runs only when code calls it.
        /// </summary>
        public void UpdateSwatch()
        {
            if (panelSwatch != null && numericUpDownRed != null && numericUpDownGreen != null && numericUpDownBlue != null)
            {
                panelSwatch.BackColor = System.Drawing.Color.FromArgb(Convert.ToInt32(numericUpDownRed.Value), Convert.ToInt32(numericUpDownGreen.Value), Convert.ToInt32(numericUpDownBlue.Value));
                // This must produce the same "r,g,b" text as buttonPickColor_Click, because
                // SetSwatch treats any Tag without '/' as a single colour.
                panelSwatch.Tag       = Convert.ToString(numericUpDownRed.Value) + "," + Convert.ToString(numericUpDownGreen.Value) + "," + Convert.ToString(numericUpDownBlue.Value);
            }
        }
        /// <summary>
        /// Draws the swatch for currentDataRow, either as one colour or as stripes. In the code
        /// shown, it always returns true.
        /// </summary>
        public bool SetSwatch()
        {
            bool isValid = true;
            // The instance is used only to read the swatch and RGB column names from the row, and
            // it is released at the end.
            Threads currentThreads = new Threads();
            int red = 0;
            int green = 0;
            int blue = 0;
            // '/' separates stripes and ',' separates the channels inside one stripe.
            char[] splitChars = "/".ToCharArray();
            char[] alsoSplitChars = ",".ToCharArray();

            if (panelSwatch != null)
            {
                if (currentDataRow != null)
                {
                    // The stored swatch text is copied into Tag first. Its form decides the path
                    // taken: a single colour is read from the separate red, green and blue fields,
                    // and several colours are read from the text itself.
                    panelSwatch.Tag     = currentDataRow[currentThreads.FIELD_THREADSWATCH].ToString();
                    // With no '/', the stored text counts as a single colour, even if it is empty.
                    if (panelSwatch.Tag.ToString().IndexOf("/") == -1)
                    {
                        // Each channel goes through getSwatchColor, so bad or out-of-range stored
                        // values cannot make Color.FromArgb throw.
                        red                = this.getSwatchColor(currentDataRow[currentThreads.FIELD_RED].ToString());
                        green              = this.getSwatchColor(currentDataRow[currentThreads.FIELD_GREEN].ToString());
                        blue               = this.getSwatchColor(currentDataRow[currentThreads.FIELD_BLUE].ToString());
                        panelSwatch.BackColor = System.Drawing.Color.FromArgb(red, green, blue);              
                    }
                    else
                    {
                        // A Tag containing '/' holds several "r,g,b" groups, one per stripe. Each
                        // group is split on ',' and read as [0], [1] and [2], so every group must
                        // carry three parts. With "10,20,30/40,50,60" on a 240-wide swatch, two
                        // stripes of 121 pixels are placed at left 0 and 120.
                        string[]  itemList = panelSwatch.Tag.ToString().Split(splitChars);
                        // Running x offset of the next stripe, measured inside panelSwatch.
                        int left           = 0;
                        for (int i = 0; i < itemList.Length; i++)
                        {
                            string[] newSwatch   = itemList[i].Split(alsoSplitChars);
                            Panel swatchPanel    = new Panel();         
                            // The extra pixel on each stripe overlaps the next one, so integer
                            // division leaves no gap. With 7 stripes on 240 pixels, each is 35
                            // wide while the step is 34.
                            swatchPanel.Size     = new Size((panelSwatch.Width / itemList.Length) + 1, panelSwatch.Height);
                            swatchPanel.Location = new Point(left, 0);
                            red                  = this.getSwatchColor(newSwatch[0]);
                            green                = this.getSwatchColor(newSwatch[1]);
                            blue                 = this.getSwatchColor(newSwatch[2]);
                            swatchPanel.BackColor = System.Drawing.Color.FromArgb(red, green, blue);
                            // The stripes are child panels, so they cover the parent panel's own
                            // BackColor.
                            panelSwatch.Controls.Add(swatchPanel);        
                            // The step uses the plain quotient without the extra pixel, so each
                            // stripe starts one pixel before the previous stripe ends.
                            left = left + (panelSwatch.Width / itemList.Length);
                        }
                        // A striped swatch cannot be expressed by one RGB triple, so the RGB
                        // spinners and the colour picker are locked. Nothing shown unlocks them
                        // again.
                        numericUpDownRed.Enabled   = false;
                        numericUpDownGreen.Enabled = false;
                        numericUpDownBlue.Enabled  = false;
                        buttonPickColor.Enabled    = false;
                    }
                }
            }
            // The local reference is cleared before returning.
            currentThreads = null;
            return isValid;
        }        

        /// <summary>
        /// Clamps a stored channel into 0..255. For example, "300" becomes 255, "-5" becomes 0, and
        /// non-numeric text becomes 0. When there is no controller, every input gives 0, because
        /// IsNumber cannot be consulted.
        /// </summary>
        private int getSwatchColor(string colorText)
        {
        // If valid number, return
        // If negative number, return 0
        // If greater than 255, return 255
        // If alpha, return 0
            
            int colorValue = 0;
            if (addEditItemController != null)
            {
                // Non-numeric text falls through with colorValue still 0.
                if (addEditItemController.IsNumber(colorText) == true)
                {
                    colorValue = Convert.ToInt32(colorText);
                    if (colorValue < 0)
                    {
                        colorValue = 0;
                    }
                    else
                    {
                        // Checked only for non-negative values, because the negative case is
                        // already handled above.
                        if (colorValue > 255)
                        {
                            colorValue = 255;
                        }    
                    }   
                }
            }
            return colorValue;
        }

        /// <summary>
        /// Reports false when there is no controller. Otherwise the answer comes entirely from the
        /// controller's own IsDuplicateName.
        /// </summary>
        public bool IsDuplicateName(string newName)
        {
            bool isDuplicate = false;
            if (addEditItemController != null)
            {
                // Nothing in this class calls this method. It is available for subclasses'
                // ValidateForm overrides.
                isDuplicate = addEditItemController.IsDuplicateName(newName);
            }
            return isDuplicate;
        }

        #endregion Form Controller

    }
}
