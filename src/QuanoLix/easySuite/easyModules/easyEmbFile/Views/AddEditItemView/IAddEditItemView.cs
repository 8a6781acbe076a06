/*
 * Base Windows Forms dialog for adding or editing one record, which subclasses extend by revealing
 * and arranging the fields they need. The constructors only create the controller. Because the
 * Load, Activated, Resize and button handlers are wired inside InitializeComponent, nothing
 * responds until that method has run. A caller sets currentMode and mdiParent, and SetText writes
 * the title and, in Edit mode, fills the controls through SetData. Load later replaces that title
 * with "Add  Item" or "Edit  Item", so SetText's title survives only if it is called after Load or
 * Load is overridden. OK closes only when validateForm returns true.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.PictureView;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.AddEditItemView
{
    /// <summary>
    /// Base dialog for adding or editing one record. Every data field is created hidden in
    /// InitializeComponent; a subclass shows the fields it needs and overrides the virtual hooks
    /// for validation, loading data, resizing and the picture button.
    /// </summary>
    public class IAddEditItemView : System.Windows.Forms.Form
    {
        #region (private) Fields (62)
        
        /// <summary>
        /// Passed as the module argument to errorLogger.LogError, which in this class is called
        /// only from AddEditItemView_Load.
        /// </summary>
        private const string MODULENAME = "IAddEditItemView.cs";
        
        /// <summary>
        /// Created by whichever constructor runs, so it receives the module only when the
        /// module-taking constructor is used.
        /// </summary>
        public IAddEditItemController addEditItemController;
        public PictureForm pictureForm;
        public DataRow currentDataRow = null;
        public DataTable categoriesDataTable = null;
        public DataTable categoryItemsDataTable = null;
        public DataTable designsDataTable = null;
        public DataTable keywordsDataTable = null;
        public DataTable ratingsDataTable = null;

        /// <summary>
        /// This is null when the form is built with the parameterless constructor, and that null is
        /// passed to PictureForm.
        /// </summary>
        public easyModule currentModule;

        /// <summary>
        /// Turns true only when firstTextBox.Focus() succeeds. If focusing fails, it stays false so
        /// that a later Activated event can try again.
        /// </summary>
        public bool setFocus = false;
        /// <summary>
        /// Read by AddEditItemView_Load and SetText to choose the title wording and, in SetText,
        /// whether SetData runs. GetMode can turn a text name into this value.
        /// </summary>
        public Mode currentMode = Mode.Add;
        /// <summary>
        /// Reached only through the TableName property. No code in this class reads it, so its
        /// meaning is up to subclasses.
        /// </summary>
        private string tableName = "";
        public int currentCategoryItemID = 0;
        public int currentKeywordID = 0;
        public int currentRatingID = 0;
        public int currentEmbroideryDesignID = 0;
        public string currentEmbroideryDesignName = "";
        public string currentEmbroideryDesignFileLocation = "";
        public string currentEmbroideryDesignDescription = "";
        public string currentEmbroideryDesignRating = "";
        public int[] currentEmbroideryDesignCategoryItems;
        public int currentEmbroideryDesignKeywords = 0;
        public Form mdiParent;
        public System.Windows.Forms.Label labelNameRequired;
        public System.Windows.Forms.Label labelName;
        public System.Windows.Forms.TextBox textBoxName;
        public System.Windows.Forms.Label labelDisplayNameRequired;
        public System.Windows.Forms.Label labelDisplayName;
        public System.Windows.Forms.TextBox textBoxDisplayName;
        public System.Windows.Forms.Label labelFileNameRequired;
        public System.Windows.Forms.Label labelFileName;
        public System.Windows.Forms.TextBox textBoxFileName;
        public System.Windows.Forms.Label labelStitchCount;
        public System.Windows.Forms.TextBox textBoxStitchCount;
        public System.Windows.Forms.Label labelDesignSize;
        public System.Windows.Forms.Label labelDesignSize_Width;
        public System.Windows.Forms.TextBox textBoxDesignSize_Width;
        public System.Windows.Forms.Label labelDesignSize_Height;
        public System.Windows.Forms.TextBox textBoxDesignSize_Height;
        public System.Windows.Forms.Label labelDesignedBy;
        public System.Windows.Forms.TextBox textBoxDesignedBy;
        public System.Windows.Forms.Label labelCompanyName;
        public System.Windows.Forms.TextBox textBoxCompanyName;
        public System.Windows.Forms.Label labelEmbroideryDesignTypeRequired;
        public System.Windows.Forms.Label labelEmbroideryDesignType;
        public System.Windows.Forms.ListBox listBoxEmbroideryDesignCategoryItems;
        public System.Windows.Forms.Label labelEmbroideryDesignWeightRequired;
        public System.Windows.Forms.Label labelEmbroideryDesignWeight;
        public System.Windows.Forms.ComboBox comboBoxEmbroideryDesignRating;
        public System.Windows.Forms.Label labelEmbroideryDesignSpoolSizeRequired;
        public System.Windows.Forms.Label labelEmbroideryDesignSpoolSize;
        public System.Windows.Forms.ListBox listBoxEmbroideryDesignKeywords;
        public System.Windows.Forms.Label labelDescription;
        public System.Windows.Forms.TextBox textBoxDescription;
        public System.Windows.Forms.Label labelRequiredText;
        public System.Windows.Forms.Button buttonOK;
        public System.Windows.Forms.Button buttonCancel;
        public System.Windows.Forms.Label labelImageFileName;
        public System.Windows.Forms.Label labelEmbeddedImage;
        /// <summary>
        /// AddEditItemView_Load sets this to textBoxName. SetFirstFocus does nothing while it is
        /// null.
        /// </summary>
        public TextBox firstTextBox;
        public ComboBox comboBoxColorFamily;
        public Label labelColorFamilyRequired;
        public Label labelColorFamily;
        public Label labelSwatchRequired;
        public Label labelSwatch;
        public Panel panelSwatch;
        public Label labelRed;
        public Label labelGreen;
        public Label labelBlue;
        public CheckBox checkBoxIsVariegated;
        public ColorDialog colorDialog1;
        public NumericUpDown numericUpDownRed;
        public NumericUpDown numericUpDownGreen;
        public NumericUpDown numericUpDownBlue;
        public Button buttonPickColor;
        public CheckBox checkBoxIsIncluded;
        public TextBox textBoxInventoryLocation;
        public Label labelInventoryLocation;
        public TextBox textBoxAmount;
        public Label labelAmount;
        public CheckBox checkBoxIsInInventory;
        public TextBox textBoxNotes;
        public Label labelNotes;
        public ComboBox comboBoxParent;
        public Label labelParent;
        public TextBox textBoxLastUpdated;
        public Label labelLastUpdated;
        public int currentID = 0;
        public int currentModuleID = 0;
        public int parentID = 0;
        /// <summary>
        /// These are spacing values in pixels that subclasses can use when they lay out the fields
        /// they reveal.
        /// </summary>
        public int margin = 8;
        public int labelOffset = 4;
        public string currentRatingName = "";
        public string currentRatingValue = "";
        public string currentLastUpdated = "";
        public Button buttonPicture;
        public Label labelEmbroideryDesignRequired;
        public Label labelEmbroideryDesign;
        public ListBox listBoxDesigns;
        public string currentImageFileName = "";
        public string currentEmbeddedImage = "";
        public PictureBox pictureBox;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// Errors log.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();
        
        #endregion Fields
        
        #region Constructors (2)
        
        /// <summary>
        /// currentModule stays null here. Neither constructor calls InitializeComponent, so every
        /// control field stays null until a subclass calls it.
        /// </summary>
        public IAddEditItemView()
        {
            addEditItemController = new IAddEditItemController();
        }
        
        /// <summary>
        /// The module is stored before the controller is built, so the controller and later
        /// PictureForm instances get the same module reference.
        /// </summary>
        public IAddEditItemView(easyModule currentmodule)
        {
            currentModule = currentmodule;
            addEditItemController = new IAddEditItemController(currentModule);
        }
        
        #endregion Constructors
        
        #region Enums (1)
        
        /// <summary>
        /// GetMode maps any text other than "add" to Edit, so a stored mode name only needs to tell
        /// Add apart from everything else.
        /// </summary>
        public enum Mode { Add, Edit }
        
        #endregion Enums
        
        #region Properties (1)
        
        /// <summary>
        /// Plain wrapper with no checks, defaulting to an empty string.
        /// </summary>
        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }

        #endregion Properties

        #region Methods (30)

        // Protected Methods (1) 
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // When called from the finalizer (disposing false), managed members are left alone and
            // only the base class cleans up.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // Only these two table references are cleared. The other tables and currentDataRow
                // stay referenced until the form itself is collected.
                categoriesDataTable = null;
                categoryItemsDataTable = null;
            }
            // Runs last, so the form's own child controls are released after the components
            // container.
            base.Dispose(disposing);
        }
        
        // Public Methods (29) 
        
        public virtual void AddEditItemView_Activated(object sender, EventArgs e)
        {
            // Activated fires every time the dialog regains activation, but SetFirstFocus does
            // work only until focus has been taken once.
            SetFirstFocus();
        }
        
        /// <summary>
        /// Any exception here is logged rather than thrown, so the dialog still opens even if setup
        /// is only partly done.
        /// </summary>
        public virtual void AddEditItemView_Load(object sender, EventArgs e)
        {
            try
            {
                if (currentMode == Mode.Add)
                {
                    // The trailing space plus the " Item" added below give a double space, for
                    // example "Add  Item".
                    this.Text = "Add ";
                }
                else
                {
                    this.Text = "Edit ";
                }
                this.Text += " Item";
                // Needs mdiParent to be set before the form loads, or the fixed fallback position
                // is used.
                SetLocation();
                // firstTextBox has to be set before SetFirstFocus runs, or no control gets focus.
                // A subclass that wants a different first field must set it after this base call.
                firstTextBox = textBoxName;
                // Runs the subclass layout once on load, because the Resize event does not fire
                // for the starting size.
                AddEditItemView_Resize(sender, e);
                // During Load the form is not yet visible, and textBoxName starts hidden unless a
                // subclass shows it. Focus can therefore fail here, leaving setFocus false so that
                // the Activated handler retries.
                SetFirstFocus();
            }
            catch (Exception ex)
            {
                string methodName = "AddEditItemView_Load()";
                // The method then returns normally, so the form keeps loading with whatever state
                // was reached before the exception.
                errorLogger.LogError(MODULENAME, methodName, ex.Message, ex.StackTrace, ex);
            }
        }
        
        /// <summary>
        /// Empty in the base class. Load calls it once with its own sender and arguments, and the
        /// Resize event calls it on every size change, so an override must cope with being run
        /// repeatedly.
        /// </summary>
        public virtual void AddEditItemView_Resize(object sender, EventArgs e)
        {
        }
        
        public virtual void buttonOK_Click(object sender, EventArgs e)
        {
           // The dialog closes with OK only when validateForm passes. If it fails, the form stays
           // open and DialogResult is left unset.
           bool isFormValid = validateForm();
           if (isFormValid == true)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
        
        public virtual void buttonCancel_Click(object sender, EventArgs e)
        {
            // The Cancel button already has DialogResult.Cancel, so setting it here again matters
            // only when the handler is called directly.
            DialogResult = DialogResult.Cancel;
            Close();
        }
        
        /// <summary>
        /// Keeps three things in step: the RGB spinners, the swatch's BackColor and the swatch's
        /// Tag text.
        /// </summary>
        public virtual void buttonPickColor_Click(object sender, EventArgs e)
        {
            // A new dialog is made on every click, which replaces the one from
            // InitializeComponent, so custom colours picked earlier are not kept.
            colorDialog1 = new ColorDialog();
            colorDialog1.AnyColor = true;
            colorDialog1.FullOpen = true;
            // The spinners must exist before they can seed the dialog. If a subclass leaves any of
            // them null, the button does nothing.
            if ((numericUpDownRed != null) && (numericUpDownGreen != null) && (numericUpDownBlue != null))
            {
                // FromArgb with three arguments gives full opacity. The spinners use the default
                // Minimum of 0 and the Maximum of 255 set in InitializeComponent, so the values
                // are valid channels; for example spinners at 10, 20 and 30 seed the dialog with
                // that colour.
                colorDialog1.Color =
                    Color.FromArgb(
                    Convert.ToInt32(numericUpDownRed.Value),
                    Convert.ToInt32(numericUpDownGreen.Value),
                    Convert.ToInt32(numericUpDownBlue.Value));
                // The dialog's result is ignored. On Cancel the dialog still holds the colour
                // seeded above, so the spinners and swatch get their old values back and nothing
                // changes.
                colorDialog1.ShowDialog();
                // ColorDialog gives channels from 0 to 255, which fits the spinner Maximum of 255,
                // so these assignments cannot go out of range.
                numericUpDownRed.Value = (decimal)Convert.ToInt32(colorDialog1.Color.R);
                numericUpDownGreen.Value = (decimal)Convert.ToInt32(colorDialog1.Color.G);
                numericUpDownBlue.Value = (decimal)Convert.ToInt32(colorDialog1.Color.B);
                // The swatch is rebuilt from the spinners, not from colorDialog1.Color, so the
                // panel always shows exactly the values the spinners hold.
                panelSwatch.BackColor =
                    Color.FromArgb(
                    Convert.ToInt32(numericUpDownRed.Value),
                    Convert.ToInt32(numericUpDownGreen.Value),
                    Convert.ToInt32(numericUpDownBlue.Value));
                // The swatch Tag keeps the colour as text in the form "R,G,B", for example
                // "255,128,0", so the chosen colour can be read back without going through
                // BackColor.
                panelSwatch.Tag =
                    numericUpDownRed.Value.ToString() + "," +
                    numericUpDownGreen.Value.ToString() + "," +
                    numericUpDownBlue.Value.ToString();
            }
        }
        
        /// <summary>
        /// Empty in the base class. The Picture button starts hidden, so a subclass has to show it
        /// and override this for it to do anything.
        /// </summary>
        public virtual void buttonPicture_Click(object sender, EventArgs e)
        {
        }
        
        /// <summary>
        /// InitializeComponent wires this and the two hooks below to the TextChanged events of the
        /// Amount, Location and Notes boxes. They fire on every edit, including text set from code.
        /// </summary>
        public virtual void textBoxAmount_TextChanged(object sender, EventArgs e)
        {
        }
        
        public virtual void textBoxInventoryLocation_TextChanged(object sender, EventArgs e)
        {
        }
        
        public virtual void textBoxNotes_TextChanged(object sender, EventArgs e)
        {
        }
        
        /// <summary>
        /// InitializeComponent attaches this to no list box, so a subclass that overrides it also
        /// has to subscribe it to the list boxes it uses.
        /// </summary>
        public virtual void listBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        
        /// <summary>
        /// setFocus makes this happen only once, so calling it again from Activated will not move
        /// the caret away from where the user is typing. Select(0, 0) puts the caret at the start
        /// and leaves no text selected.
        /// </summary>
        public virtual void SetFirstFocus()
        {
            if (setFocus == false)
            {
                if (firstTextBox != null)
                {
                    // Control.Focus returns false when the box cannot take focus, for example
                    // while it or the form is hidden. In that case the flag stays false and the
                    // next call tries again.
                    setFocus = firstTextBox.Focus();
                    firstTextBox.Select(0, 0);
                }
            }
        }
        
        /// <summary>
        /// The default does nothing and returns true. Subclasses fill the controls from
        /// currentDataRow and return false if that fails.
        /// </summary>
        public virtual bool SetData()
        {
            // Edit mode takes SetText's result from here, so an override that returns false makes
            // SetText return false.
            bool success = true;
            return success;
        }
        
        /// <summary>
        /// The default accepts every input. Subclasses override this to check required fields
        /// before OK closes the form.
        /// </summary>
        public virtual bool validateForm()
        {
            return true;
        }
        
        /// <summary>
        /// The parameter order here is embeddedImage then imageFileName, the reverse of
        /// OpenPictureForm, so callers must match each signature.
        /// </summary>
        public virtual void UpdatePicture(string embeddedImage, string imageFileName)
        {
        }
        public void OpenPictureForm(string imageFileName, string embeddedImage)
        {
            // The picture form is opened modeless and owned by mdiParent, so this dialog stays
            // usable while it is open.
            PictureForm frm = new PictureForm(imageFileName, embeddedImage, mdiParent, currentModule);
            frm.Show(mdiParent);
            // Clearing the local reference does not close the window. It stays open as an owned
            // form of mdiParent until the user closes it.
            frm = null;
        }
        
        /// <summary>
        /// Location has no effect unless StartPosition is Manual. InitializeComponent sets it to
        /// CenterParent.
        /// </summary>
        public void SetLocation()
        {
            // Offsets are measured in mdiParent's client coordinates and then turned into screen
            // coordinates, because a top-level form's Location is in screen space.
            if (mdiParent != null)
            {
                // Centres the form on the parent's client area. For example, a 1000x800 parent and
                // a 336x605 form give (332, 97). If the form is larger than the parent, the result
                // is negative.
                int x = (mdiParent.ClientSize.Width - ClientSize.Width) / 2;
                int y = (mdiParent.ClientSize.Height - ClientSize.Height) / 2;
                Location = mdiParent.PointToScreen(new Point(x, y));
            }
            else
            {
                // Without a parent, the form goes to a fixed point 50 pixels from the top-left of
                // the screen.
                Location = new Point(50, 50);
            }
        }
        
        /// <summary>
        /// Any name other than "add", in any case, maps to Edit, and that includes misspellings. A
        /// null modeName throws.
        /// </summary>
        public IAddEditItemView.Mode GetMode(string modeName)
        {
            // This starting value is always overwritten by one of the two branches below.
            Mode mode = Mode.Add;
            if (modeName.ToLower() == "add")
            {
                mode = Mode.Add;
            }
            else
            {
                mode = Mode.Edit;
            }
            return mode;
        }

    /// <summary>
    /// In Add mode the form fills the Last Updated box with the current local date and time, and
    /// the result is always true. In Edit mode the result is whatever SetData returns. Either way
    /// the title becomes "Add &lt;name&gt;" or "Edit &lt;name&gt;".
    /// </summary>
    public bool SetText(string name)
    {
        // Starts false, but both branches assign it before it is returned.
        bool success = false;
        if (currentMode == IAddEditItemView.Mode.Add)
        {
            this.Text = "Add";
            // textBoxLastUpdated is null until InitializeComponent has run, and this check lets
            // SetText work without it.
            if (textBoxLastUpdated != null)
            {
                // Uses the current culture's short date and short time patterns joined by one
                // space. This is the only field the base class fills in Add mode.
                textBoxLastUpdated.Text = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();
            }
            success = true;
        }
        else
        {
            this.Text = "Edit";
            // The Edit title is written whether or not SetData succeeds, so a false result still
            // leaves the title changed.
            success = SetData();
        }
        // For example, SetText("Thread") in Add mode gives the title "Add Thread" with a single
        // space. That differs from the double-spaced "Add  Item" that Load writes.
        this.Text += " " + name;
        return success;
        }

        /// <summary>
        /// Builds every field at a fixed position in a 336x605 client area. Most controls start
        /// hidden, but panelSwatch, buttonPickColor, OK and Cancel are visible by default. Several
        /// labels are created but never added to Controls. TabIndex values run in layout order,
        /// with OK and Cancel at 0 and 1.
        /// </summary>
        public virtual void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(IAddEditItemView));
        this.labelName = new System.Windows.Forms.Label();
        this.textBoxName = new System.Windows.Forms.TextBox();
        this.labelDisplayName = new System.Windows.Forms.Label();
        this.textBoxDisplayName = new System.Windows.Forms.TextBox();
        this.labelFileNameRequired = new System.Windows.Forms.Label();
        this.labelFileName = new System.Windows.Forms.Label();
        this.textBoxFileName = new System.Windows.Forms.TextBox();
        this.labelEmbroideryDesignType = new System.Windows.Forms.Label();
        this.labelEmbroideryDesignWeight = new System.Windows.Forms.Label();
        this.comboBoxEmbroideryDesignRating = new System.Windows.Forms.ComboBox();
        this.labelEmbroideryDesignSpoolSize = new System.Windows.Forms.Label();
        this.listBoxEmbroideryDesignKeywords = new System.Windows.Forms.ListBox();
        this.labelDescription = new System.Windows.Forms.Label();
        this.textBoxDescription = new System.Windows.Forms.TextBox();
        this.labelRequiredText = new System.Windows.Forms.Label();
        this.buttonOK = new System.Windows.Forms.Button();
        this.buttonCancel = new System.Windows.Forms.Button();
        this.labelImageFileName = new System.Windows.Forms.Label();
        this.labelEmbeddedImage = new System.Windows.Forms.Label();
        this.listBoxEmbroideryDesignCategoryItems = new System.Windows.Forms.ListBox();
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
        // labelFileNameRequired
        // 
        this.labelFileNameRequired.Location = new System.Drawing.Point(0, 0);
        this.labelFileNameRequired.Name = "labelFileNameRequired";
        this.labelFileNameRequired.Size = new System.Drawing.Size(100, 23);
        this.labelFileNameRequired.TabIndex = 0;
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
        // labelEmbroideryDesignType
        // 
        this.labelEmbroideryDesignType.Location = new System.Drawing.Point(8, 104);
        this.labelEmbroideryDesignType.Name = "labelEmbroideryDesignType";
        this.labelEmbroideryDesignType.Size = new System.Drawing.Size(80, 17);
        this.labelEmbroideryDesignType.TabIndex = 10;
        this.labelEmbroideryDesignType.Text = "Type:";
        this.labelEmbroideryDesignType.Visible = false;
        // 
        // labelEmbroideryDesignWeight
        // 
        this.labelEmbroideryDesignWeight.Location = new System.Drawing.Point(8, 136);
        this.labelEmbroideryDesignWeight.Name = "labelEmbroideryDesignWeight";
        this.labelEmbroideryDesignWeight.Size = new System.Drawing.Size(80, 17);
        this.labelEmbroideryDesignWeight.TabIndex = 11;
        this.labelEmbroideryDesignWeight.Text = "Weight:";
        this.labelEmbroideryDesignWeight.Visible = false;
        // 
        // comboBoxEmbroideryDesignRating
        // 
        this.comboBoxEmbroideryDesignRating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxEmbroideryDesignRating.ItemHeight = 13;
        this.comboBoxEmbroideryDesignRating.Location = new System.Drawing.Point(88, 136);
        this.comboBoxEmbroideryDesignRating.Name = "comboBoxEmbroideryDesignRating";
        this.comboBoxEmbroideryDesignRating.Size = new System.Drawing.Size(240, 21);
        this.comboBoxEmbroideryDesignRating.TabIndex = 14;
        this.comboBoxEmbroideryDesignRating.Visible = false;
        // 
        // labelEmbroideryDesignSpoolSize
        // 
        this.labelEmbroideryDesignSpoolSize.Location = new System.Drawing.Point(8, 168);
        this.labelEmbroideryDesignSpoolSize.Name = "labelEmbroideryDesignSpoolSize";
        this.labelEmbroideryDesignSpoolSize.Size = new System.Drawing.Size(80, 17);
        this.labelEmbroideryDesignSpoolSize.TabIndex = 12;
        this.labelEmbroideryDesignSpoolSize.Text = "Spool:";
        this.labelEmbroideryDesignSpoolSize.Visible = false;
        // 
        // listBoxEmbroideryDesignKeywords
        // 
        this.listBoxEmbroideryDesignKeywords.Location = new System.Drawing.Point(88, 168);
        this.listBoxEmbroideryDesignKeywords.Name = "listBoxEmbroideryDesignKeywords";
        this.listBoxEmbroideryDesignKeywords.Size = new System.Drawing.Size(240, 17);
        this.listBoxEmbroideryDesignKeywords.TabIndex = 15;
        this.listBoxEmbroideryDesignKeywords.Visible = false;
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
        // labelRequiredText
        // 
        this.labelRequiredText.Location = new System.Drawing.Point(0, 0);
        this.labelRequiredText.Name = "labelRequiredText";
        this.labelRequiredText.Size = new System.Drawing.Size(100, 23);
        this.labelRequiredText.TabIndex = 0;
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
        // listBoxEmbroideryDesignCategoryItems
        // 
        this.listBoxEmbroideryDesignCategoryItems.Location = new System.Drawing.Point(88, 104);
        this.listBoxEmbroideryDesignCategoryItems.Name = "listBoxEmbroideryDesignCategoryItems";
        this.listBoxEmbroideryDesignCategoryItems.Size = new System.Drawing.Size(240, 17);
        this.listBoxEmbroideryDesignCategoryItems.TabIndex = 13;
        this.listBoxEmbroideryDesignCategoryItems.Visible = false;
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
        this.Controls.Add(this.listBoxEmbroideryDesignKeywords);
        this.Controls.Add(this.comboBoxEmbroideryDesignRating);
        this.Controls.Add(this.listBoxEmbroideryDesignCategoryItems);
        this.Controls.Add(this.labelEmbroideryDesignSpoolSize);
        this.Controls.Add(this.labelEmbroideryDesignWeight);
        this.Controls.Add(this.labelEmbroideryDesignType);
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
        this.Activated += new System.EventHandler(this.AddEditItemView_Activated);
        this.Load += new System.EventHandler(this.AddEditItemView_Load);
        this.Resize += new System.EventHandler(this.AddEditItemView_Resize);
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRed)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGreen)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBlue)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion Methods
    }
}
