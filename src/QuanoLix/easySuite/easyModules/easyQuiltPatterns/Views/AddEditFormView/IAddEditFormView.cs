/*
 * Lays out one quilt pattern record's editing controls on a panel and tracks whether the user has
 * changed anything. Each edit handler sets IsDirty and asks the module to refresh its menu items.
 * Category items, keywords and ratings are read per module into DataTables held in fields, then
 * filtered through DataViews to rows not flagged deleted. The record's ticks come from the
 * add/edit item controller, which gets currentID before each tick pass. Most methods that clear,
 * fill or tick controls save IsDirty first and restore it afterwards, so filling a control in code
 * does not count as a user edit. ResizePanel places the controls from the panel's size, and Print
 * draws the fields on one page.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.AddEditItemView;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.AddEditFormView
{
    /// <summary>
    /// Base of the forms shown inside a chart window in place of a grid: one quilt pattern's
    /// fields, its category items and keywords as checked lists, and its rating. The lists are
    /// filled, and the links saved, through an add/edit item controller; a form subclass reads and
    /// writes its own record in SetData and Save.
    /// </summary>
    public class IAddEditFormView : System.Windows.Forms.Panel
    {
        private const string MODULENAME = "IAddEditFormView.cs";

        #region members
        public ErrorLogger errorLogger = new ErrorLogger();
        public CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
        /// <summary>
        /// Supplies the record's category and keyword links. When null, GetCategoryID returns 0 and
        /// no ticks are set. The TakeInSaved methods use it without a null check, so it must be set
        /// before they are called.
        /// </summary>
        public IAddEditItemController addEditItemController;
        public easyModule currentModule;
        public Form mdiParent;

        /// <summary>
        /// Copied into the controller before each tick pass, so the controller ticks links for this
        /// record.
        /// </summary>
        public int currentID = 0;
        /// <summary>
        /// Chooses which module's category items, keywords and ratings the loaders read.
        /// </summary>
        public int currentModuleID = 0;
        public DataRow currentDataRow;
        /// <summary>
        /// Read only on the first LoadCategoryItemListBox call and reused for every category after
        /// that. Set it to null to force a fresh read. TakeInSavedCategoryItems also looks up item
        /// names in it.
        /// </summary>
        public DataTable categoryItemsDataTable;
        /// <summary>
        /// Replaced on every LoadKeywordListBox call, either by the table passed in or by a fresh
        /// read.
        /// </summary>
        public DataTable keywordsDataTable;
        public DataTable ratingsDataTable;

        /// <summary>
        /// Spacing in pixels used everywhere in ResizePanel.
        /// </summary>
        public int margin = 8;
        /// <summary>
        /// Moves each label down so its text lines up with the taller field beside it. It also sets
        /// the gap under the list labels.
        /// </summary>
        public int labelOffset = 4;

        private bool isDirty = false;
        #endregion

        #region controls
        public Label labelName;
        public TextBox textBoxName;
        public Label labelUrl;
        public TextBox textBoxUrl;
        public Label labelQuiltPatternManufacturer;
        public ComboBox comboBoxQuiltPatternManufacturer;
        public Label labelQuiltPatternRating;
        public ComboBoxExView comboBoxQuiltPatternRating;
        public Label labelDescription;
        public TextBox textBoxDescription;
        public Label labelQuiltPatternCategoryItems;
        public CheckedListBox checkedListBoxQuiltPatternCategoryItems;
        public Label labelQuiltPatternKeywords;
        public CheckedListBox checkedListBoxQuiltPatternKeywords;
        public PictureBox pictureBoxQuiltPattern;
        #endregion

        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        public IAddEditFormView()
        {
            InitializeComponent();
        }

        #region initialize
        /// <summary>
        /// Creates and wires the controls but does not position them. The 90-pixel label width and
        /// the 130-pixel picture size set here are read back by ResizePanel to compute columns.
        /// </summary>
        public void InitializeComponent()
        {
            this.labelName = new Label();
            this.textBoxName = new TextBox();
            this.labelUrl = new Label();
            this.textBoxUrl = new TextBox();
            this.labelQuiltPatternManufacturer = new Label();
            this.comboBoxQuiltPatternManufacturer = new ComboBox();
            this.labelQuiltPatternRating = new Label();
            this.comboBoxQuiltPatternRating = new ComboBoxExView();
            this.labelDescription = new Label();
            this.textBoxDescription = new TextBox();
            this.labelQuiltPatternCategoryItems = new Label();
            this.checkedListBoxQuiltPatternCategoryItems = new CheckedListBox();
            this.labelQuiltPatternKeywords = new Label();
            this.checkedListBoxQuiltPatternKeywords = new CheckedListBox();
            this.pictureBoxQuiltPattern = new PictureBox();
            this.SuspendLayout();

            this.labelName.Text = "Name:";
            this.labelName.Size = new Size(90, 17);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.TextChanged += new EventHandler(this.control_Changed);
            this.labelUrl.Text = "Website:";
            this.labelUrl.Size = new Size(90, 17);
            this.textBoxUrl.Name = "textBoxUrl";
            this.textBoxUrl.TextChanged += new EventHandler(this.control_Changed);
            this.labelQuiltPatternManufacturer.Text = "Manufacturer:";
            this.labelQuiltPatternManufacturer.Size = new Size(90, 17);
            this.comboBoxQuiltPatternManufacturer.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxQuiltPatternManufacturer.Name = "comboBoxQuiltPatternManufacturer";
            this.comboBoxQuiltPatternManufacturer.SelectedIndexChanged += new EventHandler(this.control_Changed);
            this.labelQuiltPatternRating.Text = "Rating:";
            this.labelQuiltPatternRating.Size = new Size(90, 17);
            this.comboBoxQuiltPatternRating.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxQuiltPatternRating.Name = "comboBoxQuiltPatternRating";
            this.comboBoxQuiltPatternRating.SelectedIndexChanged += new EventHandler(this.control_Changed);
            this.labelDescription.Text = "Description:";
            this.labelDescription.Size = new Size(90, 17);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.ScrollBars = ScrollBars.Vertical;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.TextChanged += new EventHandler(this.control_Changed);
            this.labelQuiltPatternCategoryItems.Text = "Categories:";
            this.labelQuiltPatternCategoryItems.Size = new Size(90, 17);
            this.checkedListBoxQuiltPatternCategoryItems.CheckOnClick = true;
            this.checkedListBoxQuiltPatternCategoryItems.Name = "checkedListBoxQuiltPatternCategoryItems";
            this.checkedListBoxQuiltPatternCategoryItems.ItemCheck += new ItemCheckEventHandler(this.checkedListBox_ItemCheck);
            this.labelQuiltPatternKeywords.Text = "Keywords:";
            this.labelQuiltPatternKeywords.Size = new Size(90, 17);
            this.checkedListBoxQuiltPatternKeywords.CheckOnClick = true;
            this.checkedListBoxQuiltPatternKeywords.Name = "checkedListBoxQuiltPatternKeywords";
            this.checkedListBoxQuiltPatternKeywords.ItemCheck += new ItemCheckEventHandler(this.checkedListBox_ItemCheck);
            this.pictureBoxQuiltPattern.BorderStyle = BorderStyle.Fixed3D;
            this.pictureBoxQuiltPattern.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBoxQuiltPattern.Size = new Size(130, 130);

            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelUrl);
            this.Controls.Add(this.textBoxUrl);
            this.Controls.Add(this.labelQuiltPatternManufacturer);
            this.Controls.Add(this.comboBoxQuiltPatternManufacturer);
            this.Controls.Add(this.labelQuiltPatternRating);
            this.Controls.Add(this.comboBoxQuiltPatternRating);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.labelQuiltPatternCategoryItems);
            this.Controls.Add(this.checkedListBoxQuiltPatternCategoryItems);
            this.Controls.Add(this.labelQuiltPatternKeywords);
            this.Controls.Add(this.checkedListBoxQuiltPatternKeywords);
            this.Controls.Add(this.pictureBoxQuiltPattern);
            this.Name = "IAddEditFormView";
            this.ResumeLayout(false);
        }
        #endregion

        #region events
        /// <summary>
        /// Runs for changes made in code as well as by the user, which is why the loaders save and
        /// restore IsDirty around their work.
        /// </summary>
        public virtual void control_Changed(object sender, EventArgs e)
        {
            IsDirty = true;
            EnableMenuItems();
        }

        /// <summary>
        /// Raised before the tick actually changes. It counts as an edit in the same way a text
        /// change does.
        /// </summary>
        public virtual void checkedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            IsDirty = true;
            EnableMenuItems();
        }

        /// <summary>
        /// A change enables the module's Save for this form.
        /// </summary>
        public virtual void EnableMenuItems()
        {
            // Without a module, only the flag changes and no menu refresh happens.
            if (currentModule != null)
            {
                currentModule.EnableMenuItems();
            }
        }
        #endregion

        #region lists
        public virtual void ClearComboBox(ComboBox comboBox)
        {
            // Emptying the list for a reload is no change by the user.
            bool wasDirty = IsDirty;
            if (comboBox != null)
            {
                comboBox.Items.Clear();
            }
            // Clearing a combo box that had a selection can raise SelectedIndexChanged, which sets
            // the flag. Restoring the flag undoes that, but EnableMenuItems will already have run.
            IsDirty = wasDirty;
        }

        /// <summary>
        /// Unlike ClearComboBox, this leaves IsDirty in whatever state the clear leaves it.
        /// </summary>
        public virtual void ClearListBox(ListBox listBox)
        {
            if (listBox != null)
            {
                listBox.Items.Clear();
            }
        }

        public int GetCategoryID(string categoryName)
        {
            int categoryID = 0;

            if (addEditItemController != null)
            {
                // Returns 0 when no controller is set.
                categoryID = addEditItemController.GetCategoryID(categoryName);
            }

            return categoryID;
        }

        /// <summary>
        /// Lists the category's items that are not deleted, sorted by name, then ticks the ones
        /// the record is filed under.
        /// </summary>
        public virtual void LoadCategoryItemListBox(CheckedListBox checkedListBox, int categoryID)
        {
            CategoryItems categoryItems = new CategoryItems();

            // Because of this check, later calls for other categories filter the same cached
            // table.
            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItems.LoadByModule(currentModuleID);
            }

            if ((checkedListBox != null) && (categoryItemsDataTable != null))
            {
                // Convert lets the filter work whatever type the columns hold. For categoryID 3
                // the filter keeps rows whose category id equals 3 and whose deleted flag is
                // false.
                string rowFilter = "Convert(" + categoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryID
                    + " and Convert(" + categoryItems.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false";
                DataView dataView = new DataView(categoryItemsDataTable, rowFilter, categoryItems.FIELD_CATEGORYITEMNAME, DataViewRowState.CurrentRows);

                // Items are appended, not replaced. Callers must clear the list first or the names
                // will repeat.
                for (int i = 0; i < dataView.Count; i++)
                {
                    // TakeInSavedCategoryItems maps each displayed text back through
                    // FormatStringForSave to find its row by name.
                    checkedListBox.Items.Add(commonFormatFunctions.FormatStringForDisplay(dataView[i].Row[categoryItems.FIELD_CATEGORYITEMNAME].ToString()));
                }
            }

            categoryItems = null;

            // Runs even when no table could be read. In that case it ticks against whatever the
            // list already holds.
            SetCategoryItemsData();
        }

        public virtual void LoadKeywordListBox(CheckedListBox checkedListBox)
        {
            // Passing null makes the overload below read the keywords anew.
            keywordsDataTable = null;
            LoadKeywordListBox(checkedListBox, null);
        }

        /// <summary>
        /// Lists the module's keywords that are not deleted, sorted by name (from the given table,
        /// or read anew when it is null), then ticks the record's own.
        /// </summary>
        public virtual void LoadKeywordListBox(CheckedListBox checkedListBox, DataTable keywordsTable)
        {
            Keywords keywords = new Keywords();

            // The table passed in becomes the field, so keyword lookups in TakeInSavedKeywords use
            // the same table the list was filled from.
            keywordsDataTable = keywordsTable;
            if (keywordsDataTable == null)
            {
                keywordsDataTable = keywords.LoadByModule(currentModuleID);
            }

            if ((checkedListBox != null) && (keywordsDataTable != null))
            {
                // Keywords are filtered only on the deleted flag, not by category.
                string rowFilter = "Convert(" + keywords.FIELD_KEYWORDISDELETED + ", 'System.Boolean') = false";
                DataView dataView = new DataView(keywordsDataTable, rowFilter, keywords.FIELD_KEYWORDNAME, DataViewRowState.CurrentRows);

                for (int i = 0; i < dataView.Count; i++)
                {
                    checkedListBox.Items.Add(commonFormatFunctions.FormatStringForDisplay(dataView[i].Row[keywords.FIELD_KEYWORDNAME].ToString()));
                }
            }

            keywords = null;

            // Ticks the record's keywords after the list is filled. Like the category list, this
            // list is appended to and must be cleared by the caller first.
            SetKeywordsData();
        }

        /// <summary>
        /// Fills the ratings combo box and selects the record's rating.
        /// </summary>
        public virtual void LoadRatingsComboBox(ComboBox comboBox, int ratingID)
        {
            // Returns before reading, so ratingsDataTable keeps its previous value.
            if (comboBox == null)
            {
                return;
            }

            // Selecting the record's own rating is no change by the user.
            bool wasDirty = IsDirty;
            Ratings ratings = new Ratings();

            // Clearing happens inside the saved-flag window, so a SelectedIndexChanged raised by
            // the clear is undone at the end.
            comboBox.Items.Clear();
            ratingsDataTable = ratings.LoadByModule(currentModuleID);

            if (ratingsDataTable != null)
            {
                string rowFilter = "Convert(" + ratings.FIELD_RATINGISDELETED + ", 'System.Boolean') = false";
                // Ordered by rating value rather than by name, so the list runs in score order.
                DataView dataView = new DataView(ratingsDataTable, rowFilter, ratings.FIELD_RATINGVALUE, DataViewRowState.CurrentRows);

                for (int i = 0; i < dataView.Count; i++)
                {
                    string name = commonFormatFunctions.FormatStringForDisplay(dataView[i].Row[ratings.FIELD_RATINGNAME].ToString());
                    comboBox.Items.Add(name);
                    // Compares the two ids as strings, so the id column's type does not matter.
                    // For example, ratingID 4 matches a row whose id reads "4". If no row matches,
                    // for example when ratingID is 0, the box is left with no selection.
                    if (dataView[i].Row[ratings.FIELD_RATINGID].ToString() == ratingID.ToString())
                    {
                        // Selects by text. If two ratings share a display name, the first one in
                        // the list is selected.
                        comboBox.SelectedItem = name;
                    }
                }
            }

            ratings = null;
            // Drops the dirty flag that selecting the rating in code would have set through
            // control_Changed.
            IsDirty = wasDirty;
        }

        /// <summary>
        /// Ticks the category items the record is filed under.
        /// </summary>
        public virtual void SetCategoryItemsData()
        {
            // Ticking the record's own items is no change by the user.
            bool wasDirty = IsDirty;
            if (addEditItemController != null)
            {
                // Keeps the controller on the same record as this form before it ticks.
                addEditItemController.currentID = currentID;
                addEditItemController.SetCategoryItemsData(checkedListBoxQuiltPatternCategoryItems);
            }
            IsDirty = wasDirty;
        }

        /// <summary>
        /// After a reload of the category list, which read the record's links anew: each category the
        /// user has not ticked or unticked (ticked as the links the form had loaded have it) takes the
        /// link as stored, so one another chart stored or took away shows and the form's Save keeps it;
        /// a tick the user changed and has not saved stays.
        /// </summary>
        public virtual void TakeInSavedCategoryItems(DataTable loadedLinksDataTable)
        {
            bool wasDirty = IsDirty;
            CategoryItems categoryItems = new CategoryItems();

            // For example, take an item that was ticked because the form loaded a live link for
            // it, and that is still ticked. If another chart has since removed the link, the item
            // is unticked. If the user has unticked it instead, the tick no longer matches the
            // loaded link, so it stays unticked.
            for (int i = 0; i < checkedListBoxQuiltPatternCategoryItems.Items.Count; i++)
            {
                // Items whose name is not found in the cached table are skipped and keep their
                // tick.
                DataRow categoryItemRow = categoryItems.Find(categoryItemsDataTable, commonFormatFunctions.FormatStringForSave(checkedListBoxQuiltPatternCategoryItems.Items[i].ToString()));
                if (categoryItemRow != null)
                {
                    string categoryItemID = categoryItemRow[categoryItems.FIELD_CATEGORYITEMID].ToString();
                    if (checkedListBoxQuiltPatternCategoryItems.GetItemChecked(i) == IsLinked(loadedLinksDataTable, categoryItemID))
                    {
                        // The controller's table holds the freshly read links. SetItemChecked
                        // raises ItemCheck, which sets IsDirty, and the restore below clears it
                        // again.
                        checkedListBoxQuiltPatternCategoryItems.SetItemChecked(i, IsLinked(addEditItemController.moduleItemCategoryItemsDataTable, categoryItemID));
                    }
                }
            }

            categoryItems = null;
            // Taking in stored links is not a user edit, so the flag returns to its prior state.
            IsDirty = wasDirty;
        }

        /// <summary>
        /// True when the links hold a live one to the category item.
        /// </summary>
        private bool IsLinked(DataTable linksDataTable, string categoryItemID)
        {
            bool isLinked = false;
            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();

            // With no table, nothing counts as linked.
            if (linksDataTable != null)
            {
                foreach (DataRow linkRow in linksDataTable.Rows)
                {
                    // The deleted flag's text must read True or False, or Convert.ToBoolean
                    // throws. One live matching row is enough. Deleted link rows are ignored even
                    // if they match.
                    if ((linkRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString() == categoryItemID)
                        && !Convert.ToBoolean(linkRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString()))
                    {
                        isLinked = true;
                    }
                }
            }

            moduleItemCategoryItems = null;

            return isLinked;
        }

        /// <summary>
        /// As TakeInSavedCategoryItems, for the keywords after a reload of the keyword list: each keyword
        /// the user has not ticked or unticked takes the link as stored (one File > Import gave the
        /// record), a tick the user changed and has not saved stays.
        /// </summary>
        public virtual void TakeInSavedKeywords(DataTable loadedLinksDataTable)
        {
            bool wasDirty = IsDirty;
            Keywords keywords = new Keywords();
            ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();

            for (int i = 0; i < checkedListBoxQuiltPatternKeywords.Items.Count; i++)
            {
                DataRow keywordRow = keywords.Find(keywordsDataTable, commonFormatFunctions.FormatStringForSave(checkedListBoxQuiltPatternKeywords.Items[i].ToString()));
                // If the controller holds no keyword links, the tick is left alone.
                if ((keywordRow != null) && (addEditItemController.moduleItemKeywordsDataTable != null))
                {
                    // For keyword id 12, the filter matches live link rows pointing to keyword 12.
                    string linkFilter = "Convert(" + moduleItemKeywords.FIELD_MODULEITEMKEYWORDKEYWORDID + ", 'System.Int32') = " + keywordRow[keywords.FIELD_KEYWORDID].ToString()
                        + " and Convert(" + moduleItemKeywords.FIELD_MODULEITEMKEYWORDISDELETED + ", 'System.Boolean') = false";
                    // A null loaded table counts as not linked. A tick that is still clear is then
                    // treated as unchanged and takes the stored state.
                    if (checkedListBoxQuiltPatternKeywords.GetItemChecked(i) == ((loadedLinksDataTable != null) && (loadedLinksDataTable.Select(linkFilter).Length > 0)))
                    {
                        // Raises ItemCheck just as the category version does, and the flag is
                        // restored below.
                        checkedListBoxQuiltPatternKeywords.SetItemChecked(i, addEditItemController.moduleItemKeywordsDataTable.Select(linkFilter).Length > 0);
                    }
                }
            }

            keywords = null;
            moduleItemKeywords = null;
            IsDirty = wasDirty;
        }

        /// <summary>
        /// Ticks the keywords the record is given.
        /// </summary>
        public virtual void SetKeywordsData()
        {
            bool wasDirty = IsDirty;
            if (addEditItemController != null)
            {
                addEditItemController.currentID = currentID;
                addEditItemController.SetKeywordsData(checkedListBoxQuiltPatternKeywords);
            }
            IsDirty = wasDirty;
        }
        #endregion

        #region data
        public virtual bool SetData()
        {
            // The base version reads nothing and reports success.
            return true;
        }

        public virtual bool ValidateRequiredFields()
        {
            return true;
        }

        /// <summary>
        /// The base version saves nothing and reports success.
        /// </summary>
        public virtual bool Save()
        {
            return true;
        }

        public virtual void TakeInSavedData()
        {
        }
        #endregion

        #region layout
        /// <summary>
        /// Fills the chart under its info panel: labels on the left, fields to their right, the
        /// picture at the top right, and the two checked lists side by side at the bottom.
        /// </summary>
        public virtual void ResizePanel(int chartWidth, int chartHeight, int top)
        {
            // Keeps the panel at least 200 by 100 pixels, so the layout below never works with a
            // smaller size.
            this.Location = new Point(0, top);
            this.Size = new Size(Math.Max(chartWidth, 200), Math.Max(chartHeight - top, 100));

            // With margin 8 and a label width of 90, fields start at x = 106.
            int left = margin + labelName.Width + margin;
            // Leaves room for the picture on the right. For a width of 600, the result is 600 -
            // 106 - 130 - 24 = 340, with a floor of 80.
            int fieldWidth = Math.Max(Width - left - pictureBoxQuiltPattern.Width - margin * 3, 80);
            int y = margin;

            // For a width of 600, the picture's left edge is at 600 - 130 - 8 = 462.
            pictureBoxQuiltPattern.Location = new Point(Width - pictureBoxQuiltPattern.Width - margin, margin);

            foreach (Control[] row in new Control[][] {
                new Control[] { labelName, textBoxName }, new Control[] { labelUrl, textBoxUrl },
                new Control[] { labelQuiltPatternManufacturer, comboBoxQuiltPatternManufacturer }, new Control[] { labelQuiltPatternRating, comboBoxQuiltPatternRating } })
            {
                row[0].Location = new Point(margin, y + labelOffset);
                row[1].Location = new Point(left, y);
                row[1].Width = fieldWidth;
                // Each row moves down by its field's own height plus the margin, so taller fields
                // push the later rows down.
                y = y + row[1].Height + margin;
            }

            // Starts the description below the picture when the four rows end above it. With the
            // picture at y = 8, that means y = 146 or lower.
            y = Math.Max(y, pictureBoxQuiltPattern.Bottom + margin);
            labelDescription.Location = new Point(margin, y + labelOffset);
            textBoxDescription.Location = new Point(left, y);
            // The height is fixed at 60. The width runs to the right edge, under the picture.
            textBoxDescription.Size = new Size(Math.Max(Width - left - margin, 80), 60);
            y = textBoxDescription.Bottom + margin;

            // Splits the width into two columns. For a width of 600, each list is (600 - 24) / 2 =
            // 288 wide, and the keywords column starts at x = 304.
            int listWidth = Math.Max((Width - margin * 3) / 2, 80);
            labelQuiltPatternCategoryItems.Location = new Point(margin, y);
            labelQuiltPatternKeywords.Location = new Point(margin * 2 + listWidth, y);
            y = y + labelQuiltPatternCategoryItems.Height + labelOffset;

            // The lists fill the remaining height, but never less than 60, so on a short panel
            // they can run past its bottom edge.
            int listHeight = Math.Max(Height - y - margin, 60);
            checkedListBoxQuiltPatternCategoryItems.Location = new Point(margin, y);
            checkedListBoxQuiltPatternCategoryItems.Size = new Size(listWidth, listHeight);
            checkedListBoxQuiltPatternKeywords.Location = new Point(margin * 2 + listWidth, y);
            checkedListBoxQuiltPatternKeywords.Size = new Size(listWidth, listHeight);
        }

        /// <summary>
        /// Prints the record's fields, one label and value per line.
        /// </summary>
        public virtual void Print(object sender, PrintPageEventArgs e)
        {
            Font font = new Font("Microsoft Sans Serif", 10F);
            float y = e.MarginBounds.Top;
            float left = e.MarginBounds.Left;
            // Adds 4 pixels between lines on top of the font's own height.
            float lineHeight = font.GetHeight(e.Graphics) + 4;

            foreach (Control[] row in new Control[][] {
                new Control[] { labelName, textBoxName }, new Control[] { labelUrl, textBoxUrl },
                new Control[] { labelQuiltPatternManufacturer, comboBoxQuiltPatternManufacturer }, new Control[] { labelQuiltPatternRating, comboBoxQuiltPatternRating },
                new Control[] { labelDescription, textBoxDescription } })
            {
                PrintFunctions.DrawString(e.Graphics, row[0].Text, font, Brushes.Black, left, y);
                // Values start 120 units to the right of the margin, whatever each label's length.
                PrintFunctions.DrawString(e.Graphics, row[1].Text, font, Brushes.Black, left + 120, y);
                y += lineHeight;
            }

            // Only ticked items are printed, joined with commas in list order. If none are ticked,
            // an empty value is printed after the label.
            foreach (CheckedListBox listBox in new CheckedListBox[] { checkedListBoxQuiltPatternCategoryItems, checkedListBoxQuiltPatternKeywords })
            {
                string label = (listBox == checkedListBoxQuiltPatternCategoryItems) ? labelQuiltPatternCategoryItems.Text : labelQuiltPatternKeywords.Text;
                string checkedItems = "";
                foreach (object item in listBox.CheckedItems)
                {
                    checkedItems += ((checkedItems != "") ? ", " : "") + item.ToString();
                }
                PrintFunctions.DrawString(e.Graphics, label, font, Brushes.Black, left, y);
                PrintFunctions.DrawString(e.Graphics, checkedItems, font, Brushes.Black, left + 120, y);
                y += lineHeight;
            }

            // The font is created per page, so it is disposed here.
            font.Dispose();
            // Always one page. Lines that fall below the bottom margin are not carried over to
            // another page.
            e.HasMorePages = false;
        }
        #endregion
    }
}
