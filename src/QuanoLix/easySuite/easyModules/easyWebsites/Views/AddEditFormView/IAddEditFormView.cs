/*
 * Provides a Windows Forms panel for adding or editing a website record, with name, URL, rating,
 * category and keyword fields, and delegates data work to an IAddEditFormController. A constructor
 * creates the controller and may copy the module ID. Load then positions the panel, runs the
 * resize hook, focuses the name box and clears the dirty flag. After that, each field edit sets
 * IsDirty and asks the controller to refresh the menu items. LoadRatingsComboBox caches the
 * module's ratings table and fills a ComboBoxExView with one image per rating. The two dialog
 * methods open modal forms and add each saved name to a checked list.
 */
using System;
using System.Diagnostics;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.AddEditFormController;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.PictureView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.AddEditItemView;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.AddEditFormView
{
    /// <summary>
    /// Nearly every member is virtual, so a derived form can replace any of these handlers or hooks
    /// and still receive the events wired in InitializeComponent.
    /// </summary>
    public class IAddEditFormView : System.Windows.Forms.Panel
    {
        #region - Constructors -
        /// <summary>
        /// currentModule stays null and currentModuleID stays 0 here, so LoadRatingsComboBox and
        /// the keyword dialog both pass module ID 0 along.
        /// </summary>
        public IAddEditFormView()
        {
            addEditFormController = new IAddEditFormController();
        }
        /// <summary>
        /// A null module is accepted: the module ID then stays 0, and the name box no longer marks
        /// the form dirty.
        /// </summary>
        public IAddEditFormView(easyModule currentmodule)
        {
            // The controller is created from the same module object that is stored next, so both
            // hold one reference.
            addEditFormController = new IAddEditFormController(currentmodule);
            currentModule = currentmodule;
            if (currentmodule != null)
            {
                // The ID is copied once here; a later change to the module's ID is not seen by
                // this panel.
                currentModuleID = currentmodule.currentModuleID;
            }
        }
        #endregion - Constructors -

        #region - Enums -
        /// <summary>
        /// The values are explicit and do not start at zero; casting gives these numbers, for
        /// example (int)ChartTypes.Ratings is 17.
        /// </summary>
        public enum ChartTypes
        {
            CategoryItems = 9,
            Columns = 10,
            WebsiteChart = 14,
            WebsitesChart = 15,
            AvailableWebsites = 16,
            Ratings = 17,
            Keywords = 18,
            CategoryItemWebsitesChart = 19,
        }
        /// <summary>
        /// AddEditFormView_Load reads currentMode, and it defaults to Add.
        /// </summary>
        public enum Mode
        {
            Add = 0,
            Edit = 1
        }
        #endregion - Enums -

        #region - Fields -
        private const string MODULENAME = "IAddEditFormView.cs";
        /// <summary>
        /// Each panel creates its own logger, which the catch in AddEditFormView_Load uses.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();
        public int currentID = 0;
        public int currentModuleID = 0;
        public int margin = 8;
        public int widthMargin = 2;
        public int heightMargin = 8;
        public int mode_Pro = 2;
        /// <summary>
        /// Most members check this for null before use, so a null controller turns those calls into
        /// no-ops instead of exceptions.
        /// </summary>
        public IAddEditFormController addEditFormController;
        public easyModule currentModule = null;
        public PictureForm pictureForm = null;
        public KeywordAddEditItemView keywordAddEditItemView = null;
        public CategoryItemAddEditItemView categoryItemAddEditItemView = null;
        public DataRow currentDataRow = null;
        public DataRow[] currentCategoryItemsDataRows;
        public DataRow[] currentKeywordsDataRows;
        /// <summary>
        /// The four tables below act as caches. Dispose clears the categories and category items
        /// tables but leaves ratingsDataTable and keywordsDataTable set.
        /// </summary>
        public DataTable categoriesDataTable = null;
        public DataTable categoryItemsDataTable = null;
        /// <summary>
        /// LoadRatingsComboBox fills this on first use and reuses it after that, so setting it to
        /// null forces a reload on the next call.
        /// </summary>
        public DataTable ratingsDataTable = null;
        public DataTable keywordsDataTable = null;
        /// <summary>
        /// A one-shot flag for SetFirstFocus. Once it is true, later loads do not move the focus
        /// again.
        /// </summary>
        public bool setFocus = false;
        public Mode currentMode = Mode.Add;
        private int currentChartTypeID = 0;
        #endregion - Fields -

        #region - Properties -
        /// <summary>
        /// Backed by the private tableName field declared with the member variables.
        /// </summary>
        public string TableName
        {
            get { return this.tableName; }
            set { this.tableName = value; }
        }
        /// <summary>
        /// The setter only stores the value and does not refresh menus. Callers that change it call
        /// EnableMenuItems themselves, and LoadRatingsComboBox writes the isDirty field directly.
        /// </summary>
        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }
        public int CurrentChartTypeID
        {
            get { return currentChartTypeID; }
            set { currentChartTypeID = value; }
        }

        public string CurrentParentDisplayName
        {
            get { return currentParentDisplayName; }
            set { currentParentDisplayName = value; }
        }
        #endregion - Properties -

        #region - Clear -
        /// <summary>
        /// Drops the references to the category tables along with the designer components, so the
        /// disposed panel no longer holds them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disposing is true only when called through Dispose(), the only case in which other
            // managed objects may be released.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                categoriesDataTable = null;
                categoryItemsDataTable = null;
            }
            // The base call disposes the panel itself and the child controls in its Controls
            // collection.
            base.Dispose(disposing);
        }

#endregion - Clear -

        #region - Windows Generated Code -
        /// <summary>
        /// Starts null and InitializeComponent does not assign it, so the null check in Dispose
        /// skips it unless a subclass sets it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// These counts sit beside the pageHeaderRows and page data arrays declared with the member
        /// variables, which setHeaderInfo and setPageDataInfo can fill.
        /// </summary>
        public int pageHeaderRowsCount = 0;
        public int pageDataRowsCount = 0;
        /// <summary>
        /// The float literals widen exactly: 1.5 and 0.75 are stored without rounding.
        /// </summary>
        public double largeMultiplier = 1.5f;
        /// <summary>
        /// These are double literals, so 1.2 and 1.1 hold the nearest double directly; no float is
        /// widened here.
        /// </summary>
        public double mediumLargeMultiplier = 1.2;
        public double mediumMultiplier = 1.1;
        public double smallMultiplier = 0.75f;
        /// <summary>
        /// Builds the child controls with fixed pixel positions and wires each control event to a
        /// virtual handler of this class. The panel's client size is 336 by 605. The picture
        /// button, image labels and last-updated box start hidden or disabled, and the name, URL
        /// and category link label each get a red asterisk.
        /// </summary>
        public virtual void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IAddEditFormView));
            this.labelNameRequired = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelUrlRequired = new System.Windows.Forms.Label();
            this.labelUrl = new System.Windows.Forms.Label();
            this.textBoxUrl = new System.Windows.Forms.TextBox();
            this.buttonVisit = new System.Windows.Forms.Button();
            this.labelWebsiteRating = new System.Windows.Forms.Label();
            this.comboBoxWebsiteRating = new QuanoLix.easySuite.easyModules.easyWebsites.Views.AddEditFormView.ComboBoxExView();
            this.linkLabelWebsiteKeywords = new System.Windows.Forms.LinkLabel();
            this.checkedListBoxWebsiteKeywords = new System.Windows.Forms.CheckedListBox();
            this.labelWebsiteCategoryItemsRequired = new System.Windows.Forms.Label();
            this.linkLabelWebsiteCategoryItems = new System.Windows.Forms.LinkLabel();
            this.checkedListBoxWebsiteCategoryItems = new System.Windows.Forms.CheckedListBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.labelRequiredText = new System.Windows.Forms.Label();
            this.textBoxLastUpdated = new System.Windows.Forms.TextBox();
            this.labelLastUpdated = new System.Windows.Forms.Label();
            this.labelImageFileName = new System.Windows.Forms.Label();
            this.labelEmbeddedImage = new System.Windows.Forms.Label();
            this.buttonPicture = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelNameRequired
            // 
            this.labelNameRequired.Location = new System.Drawing.Point(2, 10);
            this.labelNameRequired.Name = "labelNameRequired";
            this.labelNameRequired.Size = new System.Drawing.Size(6, 17);
            this.labelNameRequired.TabIndex = 0;
            this.labelNameRequired.Text = "*";
            this.labelNameRequired.ForeColor = System.Drawing.Color.Red;
            this.labelNameRequired.Visible = true;
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(8, 10);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(80, 17);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name:";
            this.labelName.Visible = true;
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(88, 8);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(240, 20);
            this.textBoxName.TabIndex = 1;
            this.textBoxName.Text = "";
            this.textBoxName.Visible = true;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            // 
            // labelUrlRequired
            // 
            this.labelUrlRequired.Location = new System.Drawing.Point(2, 38);
            this.labelUrlRequired.Name = "labelUrlRequired";
            this.labelUrlRequired.Size = new System.Drawing.Size(6, 17);
            this.labelUrlRequired.TabIndex = 0;
            this.labelUrlRequired.Text = "*";
            this.labelUrlRequired.ForeColor = System.Drawing.Color.Red;
            this.labelUrlRequired.Visible = true;
            // 
            // labelUrl
            // 
            this.labelUrl.Location = new System.Drawing.Point(8, 38);
            this.labelUrl.Name = "labelUrl";
            this.labelUrl.Size = new System.Drawing.Size(80, 17);
            this.labelUrl.TabIndex = 2;
            this.labelUrl.Text = "Url:";
            this.labelUrl.Visible = true;
            // 
            // textBoxUrl
            // 
            this.textBoxUrl.Location = new System.Drawing.Point(88, 36);
            this.textBoxUrl.Name = "textBoxUrl";
            this.textBoxUrl.Size = new System.Drawing.Size(240, 20);
            this.textBoxUrl.TabIndex = 3;
            this.textBoxUrl.Text = "";
            this.textBoxUrl.Visible = true;
            this.textBoxUrl.TextChanged += new System.EventHandler(this.textBoxUrl_TextChanged);
            // 
            // buttonVisit
            // 
            this.buttonVisit.Location = new System.Drawing.Point(328, 36);
            this.buttonVisit.Name = "buttonVisit";
            this.buttonVisit.Size = new System.Drawing.Size(75, 23);
            this.buttonVisit.TabIndex = 43;
            this.buttonVisit.Text = "&Visit";
            this.buttonVisit.Visible = true;
            this.buttonVisit.AutoSize = true;
            this.buttonVisit.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.buttonVisit.Click += new System.EventHandler(this.buttonVisit_Click);
            // 
            // labelWebsiteCategoryItemsRequired
            // 
            this.labelWebsiteCategoryItemsRequired.Location = new System.Drawing.Point(2, 64);
            this.labelWebsiteCategoryItemsRequired.Name = "labelWebsiteCategoryItemsRequired";
            this.labelWebsiteCategoryItemsRequired.Size = new System.Drawing.Size(6, 17);
            this.labelWebsiteCategoryItemsRequired.TabIndex = 0;
            this.labelWebsiteCategoryItemsRequired.Text = "*";
            this.labelWebsiteCategoryItemsRequired.ForeColor = System.Drawing.Color.Red;
            this.labelWebsiteCategoryItemsRequired.Visible = true;
            // 
            // linkLabelWebsiteCategoryItems
            // 
            this.linkLabelWebsiteCategoryItems.Location = new System.Drawing.Point(8, 64);
            this.linkLabelWebsiteCategoryItems.Name = "linkLabelWebsiteCategoryItems";
            this.linkLabelWebsiteCategoryItems.Size = new System.Drawing.Size(80, 17);
            this.linkLabelWebsiteCategoryItems.TabIndex = 8;
            this.linkLabelWebsiteCategoryItems.Text = "Categories:";
            this.linkLabelWebsiteCategoryItems.Visible = true;
            this.linkLabelWebsiteCategoryItems.Click += new System.EventHandler(this.linkLabelWebsiteCategoryItems_Click);
            // 
            // checkedListBoxWebsiteCategoryItems
            // 
            this.checkedListBoxWebsiteCategoryItems.Location = new System.Drawing.Point(88, 64);
            this.checkedListBoxWebsiteCategoryItems.Name = "checkedListBoxWebsiteCategoryItems";
            this.checkedListBoxWebsiteCategoryItems.Size = new System.Drawing.Size(240, 210);
            this.checkedListBoxWebsiteCategoryItems.TabIndex = 9;
            this.checkedListBoxWebsiteCategoryItems.Text = "";
            this.checkedListBoxWebsiteCategoryItems.CheckOnClick = true;
            this.checkedListBoxWebsiteCategoryItems.Visible = true;
            this.checkedListBoxWebsiteCategoryItems.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxWebsiteCategoryItems_MouseUp);
            this.checkedListBoxWebsiteCategoryItems.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxWebsiteCategoryItems_ItemCheck);
            // 
            // linkLabelWebsiteKeywords
            // 
            this.linkLabelWebsiteKeywords.Location = new System.Drawing.Point(8, 64);
            this.linkLabelWebsiteKeywords.Name = "linkLabelWebsiteKeywords";
            this.linkLabelWebsiteKeywords.Size = new System.Drawing.Size(80, 17);
            this.linkLabelWebsiteKeywords.TabIndex = 8;
            this.linkLabelWebsiteKeywords.Text = "Keywords:";
            this.linkLabelWebsiteKeywords.Visible = true;
            this.linkLabelWebsiteKeywords.Click += new System.EventHandler(this.linkLabelWebsiteKeywords_Click);
            // 
            // checkedListBoxWebsiteKeywords
            // 
            this.checkedListBoxWebsiteKeywords.Location = new System.Drawing.Point(88, 62);
            this.checkedListBoxWebsiteKeywords.Name = "checkedListBoxWebsiteKeywords";
            this.checkedListBoxWebsiteKeywords.Size = new System.Drawing.Size(240, 210);
            this.checkedListBoxWebsiteKeywords.TabIndex = 9;
            this.checkedListBoxWebsiteKeywords.Text = "";
            this.checkedListBoxWebsiteKeywords.CheckOnClick = true;
            this.checkedListBoxWebsiteKeywords.Visible = true;
            this.checkedListBoxWebsiteKeywords.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxWebsiteKeywords_MouseUp);
            this.checkedListBoxWebsiteKeywords.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxWebsiteKeywords_ItemCheck);
            // 
            // labelWebsiteRating
            // 
            this.labelWebsiteRating.Location = new System.Drawing.Point(8, 278);
            this.labelWebsiteRating.Name = "labelWebsiteRating";
            this.labelWebsiteRating.Size = new System.Drawing.Size(80, 17);
            this.labelWebsiteRating.TabIndex = 6;
            this.labelWebsiteRating.Text = "Rating:";
            this.labelWebsiteRating.Visible = true;
            // 
            // comboBoxWebsiteRating
            // 
            this.comboBoxWebsiteRating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWebsiteRating.ItemHeight = 13;
            this.comboBoxWebsiteRating.Location = new System.Drawing.Point(88, 276);
            this.comboBoxWebsiteRating.Name = "comboBoxWebsiteRating";
            this.comboBoxWebsiteRating.Size = new System.Drawing.Size(240, 21);
            this.comboBoxWebsiteRating.TabIndex = 7;
            this.comboBoxWebsiteRating.Text = "";
            this.comboBoxWebsiteRating.Visible = true;
            this.comboBoxWebsiteRating.SelectedIndexChanged += new System.EventHandler(this.comboBoxWebsiteRating_SelectedIndexChanged);
            // 
            // labelDescription
            // 
            this.labelDescription.Location = new System.Drawing.Point(8, 311);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(80, 17);
            this.labelDescription.TabIndex = 12;
            this.labelDescription.Text = "Description:";
            this.labelDescription.Visible = true;

            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(88, 309);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ScrollBars = ScrollBars.Both;

            this.textBoxDescription.Size = new System.Drawing.Size(240, 63);
            this.textBoxDescription.TabIndex = 13;
            this.textBoxDescription.Text = "";
            this.textBoxDescription.Visible = true;
            this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);
            // 
            // labelLastUpdated
            // 
            this.labelLastUpdated.Location = new System.Drawing.Point(8, 379);
            this.labelLastUpdated.Name = "labelLastUpdated";
            this.labelLastUpdated.Size = new System.Drawing.Size(80, 17);
            this.labelLastUpdated.TabIndex = 41;
            this.labelLastUpdated.Text = "Last Updated:";
            this.labelLastUpdated.Visible = true;

            // 
            // textBoxLastUpdated
            // 
            this.textBoxLastUpdated.Location = new System.Drawing.Point(88, 379);
            this.textBoxLastUpdated.Name = "textBoxLastUpdated";
            this.textBoxLastUpdated.Size = new System.Drawing.Size(240, 20);
            this.textBoxLastUpdated.TabIndex = 42;
            this.textBoxLastUpdated.Visible = true;
            this.textBoxLastUpdated.Enabled = false;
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
            // labelRequiredText
            // 
            this.labelRequiredText.Location = new System.Drawing.Point(2, 379);
            this.labelRequiredText.Name = "labelRequiredText";
            this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
            this.labelRequiredText.TabIndex = 6;
            this.labelRequiredText.Text = "* Required Field";
            this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
            this.labelRequiredText.Visible = true;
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
            // IAddEditFormView
            // 
            this.ClientSize = new System.Drawing.Size(336, 605);
            this.Controls.Add(this.buttonPicture);
            this.Controls.Add(this.textBoxLastUpdated);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.textBoxFileName);
            this.Controls.Add(this.textBoxUrl);
            this.Controls.Add(this.buttonVisit);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelLastUpdated);
            this.Controls.Add(this.checkedListBoxWebsiteKeywords);
            this.Controls.Add(this.comboBoxWebsiteRating);
            this.Controls.Add(this.checkedListBoxWebsiteCategoryItems);
            this.Controls.Add(this.linkLabelWebsiteCategoryItems);
            this.Controls.Add(this.labelWebsiteRating);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.labelFileName);
            this.Controls.Add(this.labelUrl);
            this.Controls.Add(this.labelName);
            this.Name = "IAddEditFormView";
            this.Text = "Add/Edit Information";
            this.Resize += new System.EventHandler(this.AddEditFormView_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion - Windows Generated Code -

        #region - Loads -
        /// <summary>
        /// Prepares the panel each time it is loaded: sets location, runs layout, focuses the first
        /// field, then clears IsDirty. Clearing the flag after setup keeps setup work from counting
        /// as an edit.
        /// </summary>
        public virtual void AddEditFormView_Load(object sender, EventArgs e)
        {
            // The whole load runs inside this try, so an exception from layout, focus or menus is
            // logged and not passed to the caller.
            try
            {
                if (currentMode == Mode.Add)
                {
                    this.Text = "Add ";
                }
                else
                {
                    this.Text = "Edit ";
                }
                this.Text = "Add/Edit Item";
                // SetLocation places the panel at 0,0 within its parent.
                SetLocation();
                // Must be set before SetFirstFocus. If textBoxName is still null, firstTextBox is
                // null and SetFirstFocus does nothing.
                firstTextBox = textBoxName;
                // The resize hook is called directly with the load's arguments so overrides can
                // lay out controls for the current size.
                AddEditFormView_Resize(sender, e);
                SetFirstFocus();
                // Must stay after SetFirstFocus and the resize, so any change events they raise do
                // not leave the form dirty.
                this.IsDirty = false;
                // Two different refreshes run here: this call passes the just-cleared flag (false)
                // to the controller, then the controller's parameterless overload runs.
                this.EnableMenuItems();
                if (addEditFormController != null)
                {
                    addEditFormController.EnableMenuItems();
                }

            }
            catch (Exception ex)
            {
                // Logs the module name, the method name, the message, the stack trace and the
                // exception itself.
                errorLogger.LogError(MODULENAME,"AddEditFormView_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Re-applies the same two menu refreshes as the load whenever the form is activated.
        /// </summary>
        public virtual void AddEditFormView_Activated(object sender, EventArgs e)
        {
            this.EnableMenuItems();
            if (addEditFormController != null)
            {
                addEditFormController.EnableMenuItems();
            }
        }

        /// <summary>
        /// Empty in this class. AddEditFormView_Load and ResizePanel both call it, so an override
        /// receives each size change.
        /// </summary>
        public virtual void AddEditFormView_Resize(object sender, EventArgs e)
        {
        }
        #endregion - Loads -

        #region - Button Events -
        /// <summary>
        /// Saves nothing when valid; the base validateForm always returns true.
        /// </summary>
        public virtual void buttonOK_Click(object sender, EventArgs e)
        {
            bool valid = this.validateForm();
            if (valid == true)
            {
            }
        }

        public virtual void buttonCancel_Click(object sender, EventArgs e)
        {
        }

        public virtual void buttonPicture_Click(object sender, EventArgs e)
        { 
        }

        public virtual void buttonVisit_Click(object sender, EventArgs e)
        {
        }
        #endregion - Button Events -

        #region - Text Change Events -
        public virtual void textBoxAmount_TextChanged(object sender, EventArgs e)
        {
        }

        public virtual void textBoxInventoryLocation_TextChanged(object sender, EventArgs e)
        {
        }

        public virtual void textBoxNotes_TextChanged(object sender, EventArgs e)
        {
        }
        #endregion - Text Change Events -

        #region - Methods -
        /// <summary>
        /// Runs the load handler with a placeholder sender, so overrides must not rely on the
        /// sender.
        /// </summary>
        public virtual void Load()
        {
            // A fresh object is passed as the sender, so it never compares equal to a control.
            this.AddEditFormView_Load(new object(), new System.EventArgs());
        }

        /// <summary>
        /// Name edits update the module titles and mark the form dirty only when a module was
        /// passed to the constructor. With the parameterless constructor, typing a name leaves
        /// IsDirty unchanged.
        /// </summary>
        public virtual void textBoxName_TextChanged(object sender, EventArgs e)
        {
            if (currentModule != null)
            {
                // Each keystroke sends the whole current name to the module to refresh its titles.
                currentModule.UpdateTitles(textBoxName.Text);
                this.IsDirty = true;
                if (addEditFormController != null)
                {
                    addEditFormController.EnableMenuItems();
                }
            }
        }
        /// <summary>
        /// Every edit handler below follows the same rule: mark the form dirty, then let the
        /// controller refresh the menu items.
        /// </summary>
        public virtual void textBoxUrl_TextChanged(object sender, EventArgs e)
        {
            this.IsDirty = true;
            if (addEditFormController != null)
            {
                addEditFormController.EnableMenuItems();
            }
        }

        public virtual void checkedListBoxWebsiteKeywords_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        { 
        }

        /// <summary>
        /// ItemCheck fires before the check state changes, so only the dirty flag is set here; the
        /// new state is not read.
        /// </summary>
        public virtual void checkedListBoxWebsiteKeywords_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            this.IsDirty = true;
            if (addEditFormController != null)
            {
                addEditFormController.EnableMenuItems();
            }
        }

        public virtual void checkedListBoxWebsiteCategoryItems_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        public virtual void checkedListBoxWebsiteCategoryItems_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            // ItemCheck is also raised when items are checked from code, so checking items while
            // loading a record marks the form dirty too.
            this.IsDirty = true;
            if (addEditFormController != null)
            {
                addEditFormController.EnableMenuItems();
            }
        }

        public virtual void linkLabelWebsiteCategoryItems_Click(object sender, System.EventArgs e)
        {
        }

        public virtual void linkLabelWebsiteKeywords_Click(object sender, System.EventArgs e)
        {
        }

        public virtual void comboBoxWebsiteRating_SelectedIndexChanged(object sender, EventArgs e)
        {
            // LoadRatingsComboBox raises this while filling the combo, so controller menus are
            // refreshed during the fill, while the flag is true.
            this.IsDirty = true;
            if (addEditFormController != null)
            {
                addEditFormController.EnableMenuItems();
            }
        }

        public virtual void textBoxDescription_TextChanged(object sender, EventArgs e)
        {
            this.IsDirty = true;
            if (addEditFormController != null)
            {
                addEditFormController.EnableMenuItems();
            }
        }

        /// <summary>
        /// Gives focus to the first text box only once per form instance. The setFocus flag stays
        /// false until a first text box exists.
        /// </summary>
        public virtual void SetFirstFocus()
        {
            // setFocus turns true only after the focus call below runs, so a load with no text box
            // can try again later.
            if (setFocus == false)
            {
                if (firstTextBox != null)
                {
                    firstTextBox.Focus();
                    // Puts the caret at the start without selecting any text, so the first
                    // keystroke does not replace the field.
                    firstTextBox.Select(0, 0);
                    setFocus = true;
                }
            }
        }

        /// <summary>
        /// Returns true in this class; a derived form returns false to report a failure.
        /// </summary>
        public virtual bool SetData()
        {
            bool result = true;
            return result;
        }

        /// <summary>
        /// Moves and resizes the panel to fit the host area. Layout and BringToFront run only when
        /// the size actually changes; a move alone only sets Top.
        /// </summary>
        public virtual void ResizePanel(int chartWidth, int chartHeight, int top)
        {
            // Top is compared first, so an unchanged position never sets the property.
            if (this.Top != top)
            {
                this.Top = top;
            }
            // Example: a 336 by 605 panel asked for 336 by 605 skips this block, but 400 by 605
            // sets the new size, runs the resize hook and raises the panel above its siblings.
            if ((this.Width != chartWidth) ||
                (this.Height != chartHeight))
            {
                this.Size = new Size(chartWidth, chartHeight);
                // Runs with a placeholder sender, like Load, so the resize hook must not depend on
                // its sender.
                AddEditFormView_Resize(new object(), new System.EventArgs());
                this.BringToFront();
            }
        }

        public virtual void ClearComboBox(System.Windows.Forms.ComboBox comboBox)
        {
            // Without a controller the combo is left unchanged.
            if (addEditFormController != null)
            {
                addEditFormController.ClearComboBox(comboBox);
            }
        }

        /// <summary>
        /// Fills the rating drop-down from the ratings table, with an image for each rating, and
        /// selects the row whose ID equals ratingID. Loading counts as a change to the record only
        /// if the form was already dirty beforehand.
        /// </summary>
        public virtual void LoadRatingsComboBox(ComboBoxExView comboBox, int ratingID)
        {
            // Setting SelectedIndex below raises SelectedIndexChanged, which marks the form dirty.
            // The flag is saved here and restored at the end so that filling the list alone never
            // leaves the form dirty.
            bool oldIsDirty = this.isDirty;
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            Ratings ratingsDAO = new Ratings();
            // The ratings table is read once and cached in this field. Later calls reuse it until
            // the field is set back to null.
            // Only the module's own ratings are offered.
            if (ratingsDataTable == null)
            {
                // Uses currentModuleID, which is 0 when no module was passed to the constructor.
                ratingsDataTable = ratingsDAO.LoadByModule(this.currentModuleID);
            }

            if (addEditFormController != null)
            {
                // The controller builds the images from the same cached table. On null, the combo
                // keeps its previous image list, item height and width.
                ImageList ratingsImageList = addEditFormController.LoadRatingsImageList(ratingsDataTable);
                if (ratingsImageList != null)
                {
                    comboBox.ImageList = null;
                    comboBox.ImageList = ratingsImageList;
                    // Each item row is as tall as one rating image. The width adds 18 pixels to
                    // the image width, so a 100-pixel image gives a 118-pixel box.
                    comboBox.ItemHeight = (ratingsImageList.ImageSize.Height);
                    comboBox.Width = ratingsImageList.ImageSize.Width + 18;
                    // This lets the drop-down show every rating image without scrolling.
                    comboBox.MaxDropDownItems = ratingsImageList.Images.Count;

                }
                // DropDownList lets the user pick only a listed rating and not type free text.
                comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                string myTableName = ratingsDAO.TABLE_NAME;
                // Highest rating value first.
                string mySortString = ratingsDAO.FIELD_RATINGVALUE + " DESC";
                // The deleted flag is converted to Boolean before comparing, so rows marked as
                // deleted are left out of the list.
                string myFilter =   "Convert(" + ratingsDAO.FIELD_RATINGISDELETED + ", 'System.Boolean') = false";

                // CurrentRows leaves out rows deleted from the DataTable itself, on top of the
                // deleted-flag filter.
                DataView dataView = new DataView(ratingsDataTable, myFilter, mySortString, DataViewRowState.CurrentRows);
                if (dataView != null)
                {
                    // New items are appended to whatever the combo already holds. Example: three
                    // undeleted ratings with values 5, 3 and 1 become items 0, 1 and 2 in that
                    // order, with image indexes 0, 1 and 2.
                    for (int index = 0; index < dataView.Count; index++)
                    {
                        DataRow dataRow = dataView[index].Row;
                        // Trim removes leading and trailing spaces from the stored name before it
                        // is shown.
                        string displayMember = dataRow[ratingsDAO.FIELD_RATINGNAME].ToString().Trim();
                        // The item keeps its position in the sorted, filtered view, not the rating
                        // ID.
                        comboBox.Items.Add(new ComboBoxExItemView(displayMember, index));
                        // The ID is parsed through its string form; Convert.ToInt32 throws on
                        // non-numeric text, and nothing here catches it.
                        int myCategoryID = Convert.ToInt32(dataRow[ratingsDAO.FIELD_RATINGID].ToString());
                        // The item just added is the last one, so Count - 1 is its index. If no
                        // row matches ratingID, nothing is selected.
                        if (myCategoryID == ratingID)
                        {
                            // Assigning an unchanged index is skipped so the change event is not
                            // raised again.
                            if (comboBox.SelectedIndex != comboBox.Items.Count - 1)
                            {
                                // Example: if ratingID is 7 and the third row of the view has ID
                                // 7, SelectedIndex becomes 2.
                                comboBox.SelectedIndex = comboBox.Items.Count - 1;
                            }
                        }
                    }
                }
                dataView = null;
            }
            // Restored only after the loop ends, so it also undoes the change events raised for
            // the selection.
            this.isDirty = oldIsDirty;
            ratingsDAO = null;
            commonFormFunctions = null;
        }

        public virtual void LoadWebsiteRatingComboBox()
        {
        }

        public virtual void SetCategoryItemsData()
        {
        }

        public virtual void SetKeywordsData()
        {
        }

        public virtual void ClearListBox(System.Windows.Forms.ListBox listBox)
        {
            if (addEditFormController != null)
            {
                // Without a controller the list box is left unchanged.
                addEditFormController.ClearListBox(listBox);
            }
        }

        /// <summary>
        /// Hands the panel's cached category items table to the controller before loading, so the
        /// list uses the same data as the panel.
        /// </summary>
        public virtual void LoadCategoryItemListBox(System.Windows.Forms.ListBox listBox, int categoryID)
        {
            if (addEditFormController != null)
            {
                // DataTable is a reference type, so the controller now works on the same table
                // object this panel caches, not a copy.
                addEditFormController.categoryItemsDataTable = categoryItemsDataTable;
                addEditFormController.LoadCategoryItemListBox(listBox, categoryID);
            }
        }

        public virtual  void LoadKeywordListBox(System.Windows.Forms.ListBox listBox)
        {
            if (addEditFormController != null)
            {
                // Uses whatever keyword table the controller already holds, possibly one set by
                // the two-argument overload.
                addEditFormController.LoadKeywordListBox(listBox);
            }
        }

        /// <summary>
        /// Replaces the controller's keyword table with the one passed in before loading the list.
        /// </summary>
        public virtual  void LoadKeywordListBox(System.Windows.Forms.ListBox listBox, DataTable keywordsDataTable)
        {
            if (addEditFormController != null)
            {
                // Replaces the controller's table for later calls too, so the one-argument
                // overload then reuses this table.
                addEditFormController.keywordsDataTable = keywordsDataTable;
                addEditFormController.LoadKeywordListBox(listBox);
            }
        }

        /// <summary>
        /// Returns true in this class, so buttonOK_Click treats every form as valid unless a
        /// subclass overrides this.
        /// </summary>
        public virtual bool validateForm()
        {
            bool result = true;
            return result;
        }

        public virtual void UpdatePicture(String embeddedImage, String imageFileName)
        {
        }

        /// <summary>
        /// Opens the picture form without blocking, owned by mdiParent. mdiParent must be set to a
        /// Form before this is called, or the cast fails.
        /// </summary>
        public void OpenPictureForm(String imageFileName, String embeddedImage)
        {
            // The picture form receives both image values and the current module, and mdiParent
            // becomes its parent form.
            PictureForm newPictureForm = new PictureForm(imageFileName, embeddedImage, (Form)this.mdiParent, this.currentModule);
            // Show returns at once. The new form is owned by mdiParent, so it stays above that
            // form and closes with it.
            newPictureForm.Show((Form)this.mdiParent);
            // Clearing the local reference does not close the form; it stays open on its own.
            newPictureForm = null;
        }

        public virtual bool Save()
        {
            bool result = false;
            return result;
        }

        public void SetLocation()
        {
            Point location = new Point(0, 0);
            // Zero offsets put the panel at the top-left corner of its parent's client area.
            this.Location = location;
        }

        public DialogResult DisplayMessage(string message, string caption)
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            // The box is shown with this panel as owner and offers only an OK button.
            DialogResult dialogResult = commonFormFunctions.MsgBox(this, message, caption, MessageBoxButtons.OK);
            commonFormFunctions = null;
            return dialogResult;
        }

        public virtual bool ValidateRequiredFields()
        {
            // Returns true in this class; a derived form supplies the real required-field checks.
            bool result = true;
            return result;
        }

        public virtual void Print(object sender,System.Drawing.Printing.PrintPageEventArgs e, PageSetupDialog pageSetupDialog, PrintPreviewDialog printPreviewDialog, PrintDialog printDialog, System.Drawing.Printing.PrinterSettings printerSettings)
        {
        }

        public virtual void setHeaderInfo()
        {
        }

        public virtual void setPageDataInfo()
        {
        }

        /// <summary>
        /// Falls back to the generic question when there is no controller or no name box; otherwise
        /// the controller builds the message from the current name.
        /// </summary>
        public virtual string GetDeleteMessage()
        {
            // The default question is kept when there is no controller or no name box.
            string message = "Are you sure you want to delete this item?";
            if (addEditFormController != null)
            {
                if (this.textBoxName != null)
                {
                    // The controller builds the question from the name as currently typed, even if
                    // the user has not saved it yet.
                    message = addEditFormController.GetDeleteMessage(this.textBoxName.Text);
                }
            }
            return message;
        }
        /// <summary>
        /// The menu state depends on the dirty flag, so this runs after every change to IsDirty in
        /// the handlers.
        /// </summary>
        public virtual void EnableMenuItems()
        {
            if (addEditFormController != null)
            {
                // This overload receives the flag directly, while the edit handlers call the
                // parameterless one after setting IsDirty.
                addEditFormController.EnableMenuItems(this.isDirty);
            }
        }

        #region - " Working Methods - "
        #region - Common -
        /// <summary>
        /// Returns 0 when there is no controller.
        /// </summary>
        public int GetCategoryID(string categoryName)
        {
            // Stays 0 when there is no controller, so callers cannot tell a missing controller
            // from a name that was not found.
            int categoryID = 0;
            if (addEditFormController != null)
            {
                // Looks the category up by its display name.
                categoryID = addEditFormController.GetCategoryID(categoryName);
            }
            return categoryID;
        }
        #endregion - Common -

        #region - Item -
        /// <summary>
        /// Opens a modal dialog to create a category item under the "Websites" category. The new
        /// name is added to the given list only when the dialog returns OK and the controller
        /// reports a successful save. The dialog result is returned either way.
        /// </summary>
        public DialogResult OpenCategoryItemAddEditItemViewForm(System.Windows.Forms.CheckedListBox categoryItemsCheckedListBox)
        {
            DialogResult dialogResult;
            if (categoryItemAddEditItemView != null)
            {
                // The previous dialog reference is only dropped here, not disposed.
                categoryItemAddEditItemView = null;
            }
            int currentCategoryID = 0;
            if (addEditFormController != null)
            {
                // The parent category ID stays 0 when there is no controller.
                currentCategoryID = addEditFormController.GetCategoryID("Websites");
            }

            // The using block disposes the dialog when it exits, including when an exception is
            // thrown inside it.
            using (this.categoryItemAddEditItemView = new CategoryItemAddEditItemView("Add", currentCategoryID, (Form)this.mdiParent, this.currentModule))
            {

                // Blocks until the dialog closes. mdiParent must hold a Form, or the cast throws.
                categoryItemAddEditItemView.ShowDialog((Form)this.mdiParent);
                // Read after the dialog closes; it holds the same value that ShowDialog returned.
                dialogResult = categoryItemAddEditItemView.DialogResult;
                if (dialogResult == DialogResult.OK)
                {
                    string categoryName = "";
                    // With no parent selected, an empty category name is passed to the save.
                    if (categoryItemAddEditItemView.comboBoxParent.SelectedItem != null)
                    {
                        categoryName = categoryItemAddEditItemView.comboBoxParent.SelectedItem.ToString();
                    }
                    string myName = categoryItemAddEditItemView.textBoxName.Text;
                    string myDescription = categoryItemAddEditItemView.textBoxDescription.Text;
                    // The dialog's two hidden labels carry the chosen picture's file name and
                    // embedded image text into the save.
                    string myImageFileName = categoryItemAddEditItemView.labelImageFileName.Text;
                    string myEmbeddedImage = categoryItemAddEditItemView.labelEmbeddedImage.Text;
                    bool saveCategoryItem = false;

                    if (addEditFormController != null)
                    {
                        // saveCategoryItem stays false when there is no controller, so nothing is
                        // added to the list.
                        saveCategoryItem = addEditFormController.SaveCategoryItem(categoryName, myName, myDescription, myImageFileName, myEmbeddedImage);
                    }
                    if (saveCategoryItem == true)
                    {
                        // Items.Add adds the new name unchecked; the user still has to tick it.
                        categoryItemsCheckedListBox.Items.Add(myName);
                        if (currentModule != null)
                        {
                            // Refreshes the module's available panel so the new item appears there
                            // too.
                            currentModule.UpdateAvailablePanel();
                        }
                    }
                }
            }
            // The field is cleared after the using block, which has already disposed the dialog,
            // so nothing holds a disposed form.
            categoryItemAddEditItemView = null;

            // OK is returned even when the save failed, so callers must check the list to know
            // whether an item was added.
            return dialogResult;
        }

        /// <summary>
        /// Same flow as the category dialog. A keyword name is added to the list only when the
        /// dialog returns OK and the keyword is saved.
        /// </summary>
        public DialogResult OpenKeywordAddEditItemViewForm(System.Windows.Forms.CheckedListBox keywordsCheckedListBox)
        {
            DialogResult dialogResult;
            if (keywordAddEditItemView != null)
            {
                keywordAddEditItemView = null;
            }
            // Unlike the category dialog, this one gets the module ID and does not look up a
            // category.
            using (this.keywordAddEditItemView = new KeywordAddEditItemView("Add", this.currentModuleID, (Form)this.mdiParent, this.currentModule))
            {
                keywordAddEditItemView.ShowDialog((Form)this.mdiParent);
                dialogResult = keywordAddEditItemView.DialogResult;
                if (dialogResult == DialogResult.OK)
                {
                    string myName = keywordAddEditItemView.textBoxName.Text;
                    bool saveKeyword = false;
                    if (addEditFormController != null)
                    {
                        // saveKeyword stays false when there is no controller, so the list is left
                        // unchanged.
                        saveKeyword = addEditFormController.SaveKeyword(myName);
                    }
                    if (saveKeyword == true)
                    {
                        // Like the category dialog, the new keyword is added unchecked.
                        keywordsCheckedListBox.Items.Add(myName);
                    }
                }
            }
            // Cleared after the using block has disposed the dialog, so the field never points at
            // a disposed form.
            keywordAddEditItemView = null;
            return dialogResult;

        }
        #endregion - Item -
        #endregion - " Working Methods - "

        #region - Member Variables -
        private String tableName;

        public int currentCategoryItemID;
        public string currentWebsiteName;
        public string currentWebsiteUrl;
        public string currentWebsiteDescription;
        public string currentWebsiteRating;
        public int[] currentWebsiteCategoryItems;
        public int currentWebsiteKeywords;

        /// <summary>
        /// The backing field for IsDirty. LoadRatingsComboBox reads and restores it directly,
        /// bypassing the property.
        /// </summary>
        private bool isDirty = false;

        /// <summary>
        /// OpenPictureForm and both item dialogs cast this to Form and use it as owner, so it must
        /// be set before any of them runs.
        /// </summary>
        public System.Windows.Forms.Form mdiParent;

        public System.Windows.Forms.Label labelNameRequired;
        public System.Windows.Forms.Label labelName;
        public System.Windows.Forms.TextBox textBoxName;

        public System.Windows.Forms.Label labelUrlRequired;
        public System.Windows.Forms.Label labelUrl;
        public System.Windows.Forms.TextBox textBoxUrl;
        public System.Windows.Forms.Button buttonVisit;

        public System.Windows.Forms.Label labelFileNameRequired;
        public System.Windows.Forms.Label labelFileName;
        public System.Windows.Forms.TextBox textBoxFileName;

        public System.Windows.Forms.Label labelWebsiteRatingRequired;
        public System.Windows.Forms.Label labelWebsiteRating;
        public System.Windows.Forms.CheckedListBox checkedListBoxWebsiteCategoryItems;
        public System.Windows.Forms.Label labelWebsiteCategoryItemsRequired;
        public System.Windows.Forms.Label linkLabelWebsiteCategoryItems;
        public System.Windows.Forms.CheckedListBox checkedListBoxWebsiteKeywords;
        public System.Windows.Forms.Label linkLabelWebsiteKeywords;
        public ComboBoxExView comboBoxWebsiteRating;
        public System.Windows.Forms.Label labelDescription;
        public System.Windows.Forms.TextBox textBoxDescription;
        public System.Windows.Forms.Label labelRequiredText;

        public System.Windows.Forms.Label labelImageFileName;
        public System.Windows.Forms.Label labelEmbeddedImage;
        /// <summary>
        /// SetFirstFocus focuses this box; AddEditFormView_Load points it at textBoxName.
        /// </summary>
        public TextBox firstTextBox;
        public System.Windows.Forms.TextBox textBoxLastUpdated;
        public System.Windows.Forms.Label labelLastUpdated;

        public Button buttonPicture;
        public string[,] pageHeaderRows;
        public string[,] pageDataLabelRows;
        public string[,] pageDataValueRows;

        /// <summary>
        /// The backing field for CurrentParentDisplayName; nothing else in this class reads it.
        /// </summary>
        private string currentParentDisplayName;
        #endregion - Member Variables -
        #endregion - Methods -
    }
}
