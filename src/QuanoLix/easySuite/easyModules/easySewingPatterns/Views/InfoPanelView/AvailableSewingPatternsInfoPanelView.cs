using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ChartView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.TreeViewView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.InfoPanelView
{
    /// <summary>
    /// The info panel over the available sewing patterns tree. Its Add, Edit and Delete buttons
    /// act on the category items of the tree (a new item goes under the selected one), its find
    /// box selects the next node whose name holds the text typed, and its My Inventory and My
    /// Wish List buttons put the selected sewing pattern on one of the user's lists.
    /// </summary>
    public class AvailableSewingPatternsInfoPanelView : IInfoPanelView
    {
        private const string MODULENAME = "AvailableSewingPatternsInfoPanelView.cs";

        public ITreeViewView currentTreeViewView;
        public TextBox findBox;
        public Button buttonAddToMyInventory;
        public Button buttonAddToMyWishList;

        public AvailableSewingPatternsInfoPanelView(SuiteStatusBar suitestatusbar, ITreeViewView treeviewview, Form mdiparent, easyModule currentmodule)
        {
            InitializeComponent();

            suiteStatusBar = suitestatusbar;
            currentTreeViewView = treeviewview;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            if (currentmodule != null)
            {
                currentModuleID = currentmodule.currentModuleID;
            }

            buttonAddToMyInventory = new Button();
            buttonAddToMyInventory.Size = new Size(110, 23);
            buttonAddToMyInventory.Text = "My &Inventory...";
            buttonAddToMyInventory.Enabled = false;
            buttonAddToMyInventory.Click += new EventHandler(this.buttonAddToMyInventory_Click);
            buttonAddToMyWishList = new Button();
            buttonAddToMyWishList.Size = new Size(110, 23);
            buttonAddToMyWishList.Text = "My &Wish List...";
            buttonAddToMyWishList.Enabled = false;
            buttonAddToMyWishList.Click += new EventHandler(this.buttonAddToMyWishList_Click);
            findBox = new TextBox();
            findBox.Name = "findBox";
            findBox.KeyUp += new KeyEventHandler(this.FindBox_KeyUp);
            panelFilteringObjects.Controls.Add(findBox);
            panelFilteringObjects.Controls.Add(buttonAddToMyInventory);
            panelFilteringObjects.Controls.Add(buttonAddToMyWishList);

            labelChartTitle.Text = CATEGORYNAME_SEWINGPATTERNS;
            checkBoxShowDeleted.Visible = false;
        }

        public override void InitializeFilters()
        {
            base.InitializeFilters();
            checkBoxShowDeleted.Visible = false;
            panelFilteringObjects.Visible = true;
        }

        public override void SetFiltersBounds()
        {
            panelFilteringObjects.Location = new Point(2, panelButtons.Top + panelButtons.Height);
            panelFilteringObjects.Size = new Size(Math.Max(Width - 4, 120), 60);
            findBox.Location = new Point(widthMargin, 4);
            findBox.Width = Math.Max(panelFilteringObjects.Width - widthMargin * 2, 40);
            buttonAddToMyInventory.Location = new Point(widthMargin, findBox.Bottom + 4);
            buttonAddToMyWishList.Location = new Point(buttonAddToMyInventory.Right + widthMargin, findBox.Bottom + 4);
        }

        public override void EnableEditButtons()
        {
            buttonAdd.Enabled = true;

            bool isCategoryItem = (getSelectedRow("CATEGORYITEM") != null);
            buttonEdit.Enabled = isCategoryItem;
            buttonDelete.Enabled = isCategoryItem;

            // A selected sewing pattern can be put on the user's lists.
            enableAddThreadButtons(true, true);
        }

        /// <summary>
        /// The list buttons are on only while a sewing pattern is selected and the module allows
        /// adding to that list.
        /// </summary>
        public void enableAddThreadButtons(bool enableAddToMyWishListButtons, bool enableAddToInventoryButtons)
        {
            bool isSewingPattern = (getSelectedRow("SEWINGPATTERN") != null);
            buttonAddToMyWishList.Enabled = enableAddToMyWishListButtons && isSewingPattern;
            buttonAddToMyInventory.Enabled = enableAddToInventoryButtons && isSewingPattern;
        }

        /// <summary>
        /// The selected tree node's row when it comes from the given table, else null.
        /// </summary>
        private DataRow getSelectedRow(string tableName)
        {
            DataRow dataRow = null;

            if ((currentTreeViewView != null) && (currentTreeViewView.SelectedNode != null))
            {
                dataRow = currentTreeViewView.SelectedNode.Tag as DataRow;
                if ((dataRow != null) && (dataRow.Table.TableName.ToUpper() != tableName))
                {
                    dataRow = null;
                }
            }

            return dataRow;
        }

        /// <summary>
        /// Adds a category item to the category SewingPatterns, under the selected item if there is
        /// one, and shows it in the tree.
        /// </summary>
        public override void buttonAdd_Click(object sender, EventArgs e)
        {
            int categoryID = (currentTreeViewView != null) ? currentTreeViewView.treeViewController.getCategoryID("SewingPatterns") : 0;

            using (CategoryItemAddEditItemView dialog = new CategoryItemAddEditItemView("Add", categoryID, mdiParent, currentModule))
            {
                if (dialog.ShowDialog(mdiParent) == DialogResult.OK)
                {
                    CategoryItems categoryItems = new CategoryItems();
                    CommonFormatFunctions formatFunctions = new CommonFormatFunctions();

                    int parentID = 0;
                    DataRow parentRow = getSelectedRow("CATEGORYITEM");
                    if (parentRow != null)
                    {
                        parentID = Convert.ToInt32(parentRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
                    }

                    DataTable table = categoryItems.Load();

                    if (categoryItems.Add(table, categoryID, formatFunctions.FormatStringForSave(dialog.textBoxName.Text.Trim()), formatFunctions.FormatStringForSave(dialog.textBoxDescription.Text), parentID, DateTime.Now, dialog.labelImageFileName.Text, dialog.labelEmbeddedImage.Text)
                        && categoryItems.Save(table))
                    {
                        reloadTree();
                    }

                    categoryItems = null;
                    formatFunctions = null;
                }
            }
            EnableEditButtons();
        }

        /// <summary>
        /// Renames, or redescribes, the selected category item.
        /// </summary>
        public override void buttonEdit_Click(object sender, EventArgs e)
        {
            DataRow selectedRow = getSelectedRow("CATEGORYITEM");
            if (selectedRow == null)
            {
                return;
            }

            CategoryItems categoryItems = new CategoryItems();
            int id = Convert.ToInt32(selectedRow[categoryItems.FIELD_CATEGORYITEMID].ToString());

            int categoryID = Convert.ToInt32(selectedRow[categoryItems.FIELD_CATEGORYITEMCATEGORYID].ToString());

            using (CategoryItemAddEditItemView dialog = new CategoryItemAddEditItemView("Edit", categoryID, mdiParent, currentModule))
            {
                dialog.textBoxName.Text = selectedRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString();
                dialog.textBoxDescription.Text = selectedRow[categoryItems.FIELD_CATEGORYITEMDESCRIPTION].ToString();
                int.TryParse(selectedRow[categoryItems.FIELD_CATEGORYITEMPARENTID].ToString(), out dialog.currentParentID);

                if (dialog.ShowDialog(mdiParent) == DialogResult.OK)
                {
                    CommonFormatFunctions formatFunctions = new CommonFormatFunctions();
                    DataTable table = categoryItems.Load();
                    DataRow dataRow = categoryItems.Find(table, id);

                    if (dataRow != null)
                    {
                        dataRow[categoryItems.FIELD_CATEGORYITEMNAME] = formatFunctions.FormatStringForSave(dialog.textBoxName.Text.Trim());
                        dataRow[categoryItems.FIELD_CATEGORYITEMDESCRIPTION] = formatFunctions.FormatStringForSave(dialog.textBoxDescription.Text);
                        dataRow[categoryItems.FIELD_CATEGORYITEMLASTUPDATED] = DateTime.Now;
                        if (categoryItems.Save(table))
                        {
                            reloadTree();
                        }
                    }

                    formatFunctions = null;
                }
            }

            categoryItems = null;
        }

        /// <summary>
        /// Marks the selected category item deleted once the user confirms; its sewing patterns
        /// stay in the catalogue.
        /// </summary>
        public override void buttonDelete_Click(object sender, EventArgs e)
        {
            DataRow selectedRow = getSelectedRow("CATEGORYITEM");
            if (selectedRow == null)
            {
                return;
            }

            CategoryItems categoryItems = new CategoryItems();
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            string name = selectedRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString();

            if (commonFormFunctions.MsgBox(mdiParent, "Are you sure you want to delete the category " + name + "?", "Confirm Delete", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                int id = Convert.ToInt32(selectedRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
                DataTable table = categoryItems.Load();
                DataRow dataRow = categoryItems.Find(table, id);

                if (dataRow != null)
                {
                    dataRow[categoryItems.FIELD_CATEGORYITEMISDELETED] = true;
                    if (categoryItems.Save(table))
                    {
                        reloadTree();
                    }
                }
            }

            categoryItems = null;
            commonFormFunctions = null;
            EnableEditButtons();
        }

        /// <summary>
        /// Opens the My Inventory dialog for the selected sewing pattern; OK adds the entry to the list
        /// shown in the open My Inventory chart, as a pattern dropped on it, or saves it on the first
        /// inventory list, the one View My Inventory opens on.
        /// </summary>
        public void buttonAddToMyInventory_Click(object sender, EventArgs e)
        {
            DataRow patternRow = getSelectedRow("SEWINGPATTERN");
            if (patternRow == null)
            {
                return;
            }

            IChartView chart = getOpenChart(IChartView.ChartTypes.MyInventory);
            if (chart != null)
            {
                chart.currentLinksView.OpenAddEditItem("Add", Convert.ToInt32(patternRow[new SewingPatterns().FIELD_SEWINGPATTERNID].ToString()));
                return;
            }

            MyInventoryLists myInventoryLists = new MyInventoryLists();
            int listID = getFirstListID(selectModuleRows(myInventoryLists.Load(), myInventoryLists.FIELD_MYINVENTORYLISTMODULEID), myInventoryLists.FIELD_MYINVENTORYLISTID, myInventoryLists.FIELD_MYINVENTORYLISTISDELETED);
            using (MyInventorySewingPatternAddEditItemView dialog = new MyInventorySewingPatternAddEditItemView(0, listID, mdiParent, currentModule, null))
            {
                dialog.currentSewingPatternID = Convert.ToInt32(patternRow[new SewingPatterns().FIELD_SEWINGPATTERNID].ToString());
                if ((dialog.ShowDialog(mdiParent) == DialogResult.OK) && dialog.Save() && (currentModule != null))
                {
                    currentModule.ReloadSewingPatternsInOpenCharts();
                }
            }
        }

        /// <summary>
        /// Opens the My Wish List dialog for the selected sewing pattern; OK adds the entry to the list
        /// shown in the open My Wish List chart, as a pattern dropped on it, or saves it on the first
        /// wish list, the one View My Wish List opens on.
        /// </summary>
        public void buttonAddToMyWishList_Click(object sender, EventArgs e)
        {
            DataRow patternRow = getSelectedRow("SEWINGPATTERN");
            if (patternRow == null)
            {
                return;
            }

            IChartView chart = getOpenChart(IChartView.ChartTypes.MyWishList);
            if (chart != null)
            {
                chart.currentLinksView.OpenAddEditItem("Add", Convert.ToInt32(patternRow[new SewingPatterns().FIELD_SEWINGPATTERNID].ToString()));
                return;
            }

            MyWishListLists myWishListLists = new MyWishListLists();
            int listID = getFirstListID(selectModuleRows(myWishListLists.Load(), myWishListLists.FIELD_MYWISHLISTLISTMODULEID), myWishListLists.FIELD_MYWISHLISTLISTID, myWishListLists.FIELD_MYWISHLISTLISTISDELETED);
            using (MyWishListSewingPatternAddEditItemView dialog = new MyWishListSewingPatternAddEditItemView(0, listID, mdiParent, currentModule, null))
            {
                dialog.currentSewingPatternID = Convert.ToInt32(patternRow[new SewingPatterns().FIELD_SEWINGPATTERNID].ToString());
                if ((dialog.ShowDialog(mdiParent) == DialogResult.OK) && dialog.Save() && (currentModule != null))
                {
                    currentModule.ReloadSewingPatternsInOpenCharts();
                }
            }
        }

        /// <summary>
        /// The module's open chart of the given type, or null.
        /// </summary>
        private IChartView getOpenChart(IChartView.ChartTypes chartType)
        {
            easySewingPattern module = currentModule as easySewingPattern;
            if ((module != null) && (module.openChartsManager != null) && (module.openChartsManager.openedCharts != null))
            {
                foreach (IChartView chart in module.openChartsManager.openedCharts)
                {
                    if ((chart != null) && (chart.CurrentChartType == chartType))
                    {
                        return chart;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The id of the first list not deleted, as the list charts' list box shows them; 0 when
        /// there is none.
        /// </summary>
        private int getFirstListID(DataTable lists, string idFieldName, string isDeletedFieldName)
        {
            foreach (DataRow dataRow in lists.Rows)
            {
                bool isDeleted = false;
                bool.TryParse(dataRow[isDeletedFieldName].ToString(), out isDeleted);
                if (!isDeleted)
                {
                    return Convert.ToInt32(dataRow[idFieldName].ToString());
                }
            }
            return 0;
        }

        /// <summary>
        /// Enter selects the next node of the tree whose name holds the text of the find box;
        /// Ctrl+Z undoes the last change to the find box's text.
        /// </summary>
        public void FindBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData == (Keys.Z | Keys.Control))
            {
                findBox.Undo();
            }
            else if ((e.KeyCode == Keys.Enter) && (currentTreeViewView != null) && (currentTreeViewView.treeViewController != null) && (findBox.Text.Trim() != ""))
            {
                TreeNode treeNode = currentTreeViewView.treeViewController.FindNextTreeNode(currentTreeViewView.Nodes, currentTreeViewView.SelectedNode, findBox.Text.Trim());
                if (treeNode != null)
                {
                    currentTreeViewView.SelectedNode = treeNode;
                    treeNode.EnsureVisible();
                }
            }
        }

        private void reloadTree()
        {
            if (currentTreeViewView != null)
            {
                currentTreeViewView.Reload();
            }
            if (currentModule != null)
            {
                currentModule.ReloadCategoryItemsInOpenCharts();
            }
        }

        public override void SetStatusBar(string categoryItemName)
        {
            if (currentTreeViewView != null)
            {
                currentTreeViewView.SetStatusBar();
            }
        }
    }
}
