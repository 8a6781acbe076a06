/*
 * Builds and keeps a WinForms tree of category items with the quilt patterns filed under them,
 * read through the CategoryItems, QuiltPatterns and ModuleItemCategoryItems data access classes.
 * Reload records which root nodes are expanded, clears the nodes and the cached tables, then calls
 * LoadCategoryItems. That method places the items parent-first and then calls LoadQuiltPatterns,
 * which copies each linked, live pattern into quiltPatternsDataTable and hangs its node under the
 * item through AddTreeNode and findCategoryItemNode. The tables are shared with the tree view
 * controller, which ClearTables also resets. Edits look a node up through the controller and
 * rebuild the whole tree when none matches. Selection drives the status bar and the module's
 * menus, and a double-click asks the module to open a chart.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.TreeViewController;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.LinksView;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.TreeViewView
{
    /// <summary>
    /// The tree of the available quilt patterns: the category items of the module's category
    /// QuiltPatterns (nested by their parent item), each holding the quilt patterns filed under
    /// it. A node's Tag is its row: a CATEGORYITEM row, or a QUILTPATTERN row that also carries
    /// the category item it sits under (MODULEITEMCATEGORYITEMCATEGORYITEMID), which is what the
    /// tree view controller's searches read. Double-clicking a quilt pattern opens its chart, and
    /// a category item opens the chart of its quilt patterns.
    /// </summary>
    public class ITreeViewView : System.Windows.Forms.TreeView
    {
        private const string MODULENAME = "ITreeViewView.cs";
        /// <summary>
        /// Name passed to the controller's getCategoryID, so only items of this category are placed
        /// in the tree.
        /// </summary>
        private const string CATEGORYNAME_QUILTPATTERNS = "QuiltPatterns";

        #region members
        /// <summary>
        /// Supplies the image list, the category id lookup and FindTreeNode; it also caches the
        /// tables that ClearTables resets.
        /// </summary>
        public ITreeViewController treeViewController;
        public ErrorLogger errorLogger = new ErrorLogger();
        public SuiteStatusBar suiteStatusBar;
        public easyModule currentModule;
        public Form mdiParent;

        public IDatagridView currentChartsDataGrid;
        public ILinksView currentChartsLinksView;

        /// <summary>
        /// Every category item of the module as LoadByModule returns it, not only the filtered rows
        /// that become nodes.
        /// </summary>
        public DataTable categoryItemsDataTable;
        /// <summary>
        /// One row per live link between a pattern and a category item, so a pattern filed under
        /// two items has two rows here and two nodes, each tagged with its own row.
        /// </summary>
        public DataTable quiltPatternsDataTable;

        private bool isDirty = false;
        #endregion

        #region properties
        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        public TreeNode CurrentTreeNode
        {
            get { return this.SelectedNode; }
            set { this.SelectedNode = value; }
        }

        /// <summary>
        /// The index of the selected node among its siblings, 0 when nothing is selected.
        /// </summary>
        public int CurrentNodeIndex
        {
            get { return (this.SelectedNode != null) ? this.SelectedNode.Index : 0; }
        }
        #endregion

        public ITreeViewView(ITreeViewController treeviewcontroller, SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiparent)
        {
            treeViewController = treeviewcontroller;
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            mdiParent = mdiparent;

            // Keeps the selected node highlighted while another control has the focus.
            this.HideSelection = false;
            this.ShowNodeToolTips = true;
            // Sorting orders each level by node text, so the order in which the loaders add nodes
            // does not decide what the user sees.
            this.Sorted = true;
            // The constructor uses indexes 1 and 2 as the tree's default images, so the list must
            // hold at least three images; with fewer, the nodes show no images.
            if ((treeViewController != null) && (treeViewController.currentImageList != null) && (treeViewController.currentImageList.Images.Count > 2))
            {
                this.ImageList = treeViewController.currentImageList;
                this.ImageIndex = 1;
                this.SelectedImageIndex = 2;
            }

            this.DoubleClick += new EventHandler(this.treeView_DoubleClick);
            this.AfterSelect += new TreeViewEventHandler(this.treeView_AfterSelect);
        }

        #region load
        /// <summary>
        /// Forgets the tables read for the tree, so the next Reload reads them again.
        /// </summary>
        public bool ClearTables()
        {
            categoryItemsDataTable = null;
            quiltPatternsDataTable = null;
            // The controller's cached tables, including the link table, are reset too, so both
            // sides read fresh data on the next load; the method returns true in every case.
            if (treeViewController != null)
            {
                treeViewController.categoryItemsDataTable = null;
                treeViewController.quiltPatternsDataTable = null;
                treeViewController.moduleItemCategoryItemDataTable = null;
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the tree from the database, keeping the root nodes that were expanded open.
        /// </summary>
        public virtual void Reload()
        {
            // Taken before the nodes are cleared, because clearing loses the expanded state; only
            // root nodes are recorded, so expanded nested items come back collapsed.
            string[] expandedNames = GetExpandedTreeNodeNames();

            // BeginUpdate holds repainting until the rebuild is done; the expansion is reapplied
            // after EndUpdate, against the new nodes.
            BeginUpdate();
            Nodes.Clear();
            // Mono's tree keeps a selected node taken away with its parent as SelectedNode, where
            // .NET's has none left once its nodes are cleared.
            SelectedNode = null;
            ClearTables();
            LoadCategoryItems();
            EndUpdate();

            SetExpandedTreeNodes(expandedNames);
        }

        /// <summary>
        /// Adds a node for every live category item of the category QuiltPatterns, under its
        /// parent item, and under each one the quilt patterns filed there.
        /// </summary>
        public virtual void LoadCategoryItems()
        {
            CategoryItems categoryItems = new CategoryItems();
            // Without a module or a controller the ids fall back to 0, and the filter then looks
            // for items of category 0.
            int moduleID = (currentModule != null) ? currentModule.currentModuleID : 0;
            int categoryID = (treeViewController != null) ? treeViewController.getCategoryID(CATEGORYNAME_QUILTPATTERNS) : 0;

            categoryItemsDataTable = categoryItems.LoadByModule(moduleID);
            // When nothing can be read, the tree stays empty and the patterns are not loaded
            // either.
            if (categoryItemsDataTable == null)
            {
                return;
            }

            // The columns are converted inside the filter so it works whatever type they are read
            // as; with categoryID 5 it reads Convert(idColumn, 'System.Int32') = 5 and
            // Convert(deletedColumn, 'System.Boolean') = false, and the rows come back sorted by
            // name.
            string rowFilter = "Convert(" + categoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryID
                + " and Convert(" + categoryItems.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false";
            DataRow[] itemRows = categoryItemsDataTable.Select(rowFilter, categoryItems.FIELD_CATEGORYITEMNAME);

            // The parents first: an item is added once its parent's node exists, and an item whose
            // parent is not in the list goes to the root.
            System.Collections.Generic.List<DataRow> pending = new System.Collections.Generic.List<DataRow>(itemRows);
            // Passes repeat while items remain and the last pass placed at least one; items that
            // wait on each other's nodes, such as a pair each naming the other as parent, are
            // never placed and end the loop.
            bool added = true;
            // Example: A (id 1, parent 0), B (id 2, parent 3) and C (id 3, parent 1), in that
            // order. Pass one places A at the root, skips B because its parent C is still pending,
            // and places C under A. Pass two places B under C.
            while ((pending.Count > 0) && added)
            {
                added = false;
                for (int i = 0; i < pending.Count; i++)
                {
                    DataRow itemRow = pending[i];
                    int parentID = 0;
                    // A parent id that is empty or not a number stays 0, so the item goes to the
                    // root.
                    int.TryParse(itemRow[categoryItems.FIELD_CATEGORYITEMPARENTID].ToString(), out parentID);

                    TreeNode parentNode = null;
                    bool parentListed = false;
                    if (parentID != 0)
                    {
                        // Searches the whole tree, not only the root, since parents can be nested
                        // items.
                        parentNode = findCategoryItemNode(Nodes, parentID);
                        foreach (DataRow other in pending)
                        {
                            if (other[categoryItems.FIELD_CATEGORYITEMID].ToString() == parentID.ToString())
                            {
                                parentListed = true;
                            }
                        }
                    }

                    // The parent will get a node in this pass or a later one, so the item waits; a
                    // parent that is not in the filtered list (deleted, or in another category)
                    // sends the item to the root.
                    if ((parentNode == null) && parentListed)
                    {
                        continue;
                    }

                    TreeNode itemNode = CreateTreeNode(itemRow, itemRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString(),
                        itemRow[categoryItems.FIELD_CATEGORYITEMDESCRIPTION].ToString(), true);
                    if (parentNode != null)
                    {
                        parentNode.Nodes.Add(itemNode);
                    }
                    else
                    {
                        Nodes.Add(itemNode);
                    }

                    // After RemoveAt the next item shifts into index i, and i-- makes the loop
                    // read it instead of skipping it.
                    pending.RemoveAt(i);
                    i--;
                    added = true;
                }
            }

            // Patterns come after every item node exists, so AddTreeNode can find each pattern's
            // category item.
            LoadQuiltPatterns();

            categoryItems = null;
        }

        /// <summary>
        /// Adds each live quilt pattern under every category item it is filed under.
        /// </summary>
        public virtual void LoadQuiltPatterns()
        {
            QuiltPatterns quiltPatterns = new QuiltPatterns();
            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
            int moduleID = (currentModule != null) ? currentModule.currentModuleID : 0;

            // Load reads the patterns with no module argument, while the links are read for this
            // module only; the patterns that get nodes are those this module's links name.
            DataTable patterns = quiltPatterns.Load();
            DataTable links = moduleItemCategoryItems.LoadByModule(moduleID);

            // With either table missing, no pattern nodes are added and quiltPatternsDataTable
            // keeps its previous value, which is null after ClearTables.
            if ((patterns == null) || (links == null))
            {
                return;
            }

            // Clone copies the schema only. The table name set here is what AddTreeNode,
            // findCategoryItemNode and the double-click handler compare to tell the kinds of node
            // apart.
            quiltPatternsDataTable = patterns.Clone();
            quiltPatternsDataTable.TableName = quiltPatterns.TABLE_NAME;
            quiltPatternsDataTable.Columns.Add(moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID, typeof(int));

            foreach (DataRow linkRow in links.Rows)
            {
                // Deleted links are skipped; the flag is read through its text, which
                // Convert.ToBoolean accepts only as True or False.
                if (Convert.ToBoolean(linkRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString()))
                {
                    continue;
                }

                int quiltPatternID = Convert.ToInt32(linkRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMMODULEITEMID].ToString());
                int categoryItemID = Convert.ToInt32(linkRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString());

                // Links whose pattern cannot be found or is marked deleted add nothing.
                DataRow patternRow = quiltPatterns.Find(patterns, quiltPatternID);
                if ((patternRow == null) || Convert.ToBoolean(patternRow[quiltPatterns.FIELD_QUILTPATTERNISDELETED].ToString()))
                {
                    continue;
                }

                // The row is copied column by column because a row can belong to only one table,
                // and it gets the linked category item id in the added column.
                DataRow treeRow = quiltPatternsDataTable.NewRow();
                foreach (DataColumn column in patterns.Columns)
                {
                    treeRow[column.ColumnName] = patternRow[column.ColumnName];
                }
                treeRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID] = categoryItemID;
                quiltPatternsDataTable.Rows.Add(treeRow);

                // When categoryItemID has no node, for example an item outside the category
                // QuiltPatterns, the pattern goes to the root.
                AddTreeNode(treeRow, categoryItemID);
            }

            quiltPatterns = null;
            moduleItemCategoryItems = null;
        }
        #endregion

        #region nodes
        /// <summary>
        /// A node showing the row, with its tool tip; category items show the folder images.
        /// </summary>
        public TreeNode CreateTreeNode(DataRow dataRow, string text, string toolTipText, bool isCategoryItem)
        {
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
            TreeNode treeNode = new TreeNode(commonFormatFunctions.FormatStringForDisplay(text));

            // The Tag holds the row object itself, so later writes through the Tag change the row
            // in its table.
            treeNode.Tag = dataRow;
            treeNode.ToolTipText = commonFormatFunctions.FormatStringForDisplay(toolTipText);
            // Index 3 is the pattern image, so images are set per node only when the list holds at
            // least four; otherwise the node uses the tree's defaults.
            if ((this.ImageList != null) && (this.ImageList.Images.Count > 3))
            {
                treeNode.ImageIndex = isCategoryItem ? 1 : 3;
                treeNode.SelectedImageIndex = isCategoryItem ? 2 : 3;
            }

            commonFormatFunctions = null;

            return treeNode;
        }

        /// <summary>
        /// Adds a node for a quilt pattern or category item row under the category item
        /// categoryItemID (at the root when that item has no node).
        /// </summary>
        public virtual TreeNode AddTreeNode(DataRow dataRow, int categoryItemID)
        {
            TreeNode treeNode = null;

            if (dataRow != null)
            {
                // The kind is decided by table name, in any case; a row from any other table is
                // read with the quilt pattern field names. A null row adds nothing and returns
                // null.
                bool isCategoryItem = (dataRow.Table.TableName.ToUpper() == "CATEGORYITEM");
                string text;
                string toolTipText;

                if (isCategoryItem)
                {
                    CategoryItems categoryItems = new CategoryItems();
                    text = dataRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString();
                    toolTipText = dataRow[categoryItems.FIELD_CATEGORYITEMDESCRIPTION].ToString();
                    categoryItems = null;
                }
                else
                {
                    QuiltPatterns quiltPatterns = new QuiltPatterns();
                    text = dataRow[quiltPatterns.FIELD_QUILTPATTERNNAME].ToString();
                    toolTipText = dataRow[quiltPatterns.FIELD_QUILTPATTERNDESCRIPTION].ToString();
                    quiltPatterns = null;
                }

                treeNode = CreateTreeNode(dataRow, text, toolTipText, isCategoryItem);

                // The item is looked up anywhere in the tree, and a row of either kind can be
                // placed under it.
                TreeNode parentTreeNode = findCategoryItemNode(Nodes, categoryItemID);
                if (parentTreeNode != null)
                {
                    parentTreeNode.Nodes.Add(treeNode);
                }
                else
                {
                    Nodes.Add(treeNode);
                }
            }

            return treeNode;
        }

        public virtual TreeNode UpdateTreeNode(TreeNode treeNode, DataRow dataRow, string text, string toolTipText, string embeddedImage, string imageFileName, bool useDefaultImage)
        {
            // Only the text, the tool tip (both formatted for display) and the Tag are set; a null
            // node is returned unchanged.
            if (treeNode != null)
            {
                CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
                treeNode.Text = commonFormatFunctions.FormatStringForDisplay(text);
                treeNode.Tag = dataRow;
                treeNode.ToolTipText = commonFormatFunctions.FormatStringForDisplay(toolTipText);
                commonFormatFunctions = null;
            }

            return treeNode;
        }

        /// <summary>
        /// Shows a quilt pattern's new values on its node under the given category item.
        /// </summary>
        public virtual void UpdateTreeNode(int rowIndex, int quiltPatternID, int categoryItemID, string name, string url, string imageFileName, string embeddedImage, string description)
        {
            TreeNode treeNode = null;

            if (treeViewController != null)
            {
                QuiltPatterns quiltPatterns = new QuiltPatterns();
                // The controller searches for the node by table name, pattern id and category item
                // id, which it reads from the extra column on each pattern row.
                treeNode = treeViewController.FindTreeNode(Nodes, quiltPatterns.TABLE_NAME, quiltPatternID, categoryItemID);
                quiltPatterns = null;
            }

            if (treeNode != null)
            {
                // The Tag is expected to be a DataRow or null; the cast throws on anything else.
                DataRow dataRow = (DataRow)treeNode.Tag;
                if (dataRow != null)
                {
                    QuiltPatterns quiltPatterns = new QuiltPatterns();
                    // These writes change only the row of this one link; nodes of the same pattern
                    // under other category items keep their old values until the next reload.
                    dataRow[quiltPatterns.FIELD_QUILTPATTERNNAME] = name;
                    dataRow[quiltPatterns.FIELD_QUILTPATTERNURL] = url;
                    dataRow[quiltPatterns.FIELD_QUILTPATTERNIMAGEFILENAME] = imageFileName;
                    dataRow[quiltPatterns.FIELD_QUILTPATTERNEMBEDDEDIMAGE] = embeddedImage;
                    dataRow[quiltPatterns.FIELD_QUILTPATTERNDESCRIPTION] = description;
                    quiltPatterns = null;
                }

                UpdateTreeNode(treeNode, dataRow, name, description, embeddedImage, imageFileName, false);
            }
            else
            {
                // No node for that pattern under that item, for example a pattern just filed
                // there, so the whole tree is rebuilt.
                Reload();
            }
        }

        public virtual void DeleteTreeNode(TreeNode treeNode)
        {
            if (treeNode != null)
            {
                // Remove detaches the node together with its children; the rows remain in the
                // tables.
                treeNode.Remove();
            }
        }

        public TreeNode GetCurrentTreeNode()
        {
            return this.SelectedNode;
        }

        /// <summary>
        /// Selects the root node at the index given, when there is one.
        /// </summary>
        public void SetCurrentRow(int rowIndex)
        {
            // The index counts root nodes only; an out-of-range index leaves the selection as it
            // is.
            if ((rowIndex >= 0) && (rowIndex < Nodes.Count))
            {
                this.SelectedNode = Nodes[rowIndex];
            }
        }

        /// <summary>
        /// Expands the root nodes whose text is one of the names.
        /// </summary>
        public void SetExpandedTreeNodes(string[] names)
        {
            if (names == null)
            {
                return;
            }

            foreach (TreeNode treeNode in Nodes)
            {
                foreach (string name in names)
                {
                    // Matching is by text, so every root whose text equals a saved name is
                    // expanded.
                    if (treeNode.Text == name)
                    {
                        treeNode.Expand();
                    }
                }
            }
        }

        /// <summary>
        /// The texts of the root nodes that are expanded.
        /// </summary>
        public string[] GetExpandedTreeNodeNames()
        {
            System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();

            foreach (TreeNode treeNode in Nodes)
            {
                if (treeNode.IsExpanded)
                {
                    names.Add(treeNode.Text);
                }
            }

            return names.ToArray();
        }

        /// <summary>
        /// Depth-first search in node order that returns the first category item node whose id
        /// matches. The ids are compared as text, so an id column holding 5 matches categoryItemID
        /// 5. Nodes of other kinds are skipped, but their children are still searched.
        /// </summary>
        private TreeNode findCategoryItemNode(TreeNodeCollection nodes, int categoryItemID)
        {
            CategoryItems categoryItems = new CategoryItems();
            TreeNode found = null;

            foreach (TreeNode treeNode in nodes)
            {
                DataRow dataRow = treeNode.Tag as DataRow;
                if ((dataRow != null) && (dataRow.Table.TableName.ToUpper() == "CATEGORYITEM")
                    && (dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString() == categoryItemID.ToString()))
                {
                    found = treeNode;
                }
                else
                {
                    found = findCategoryItemNode(treeNode.Nodes, categoryItemID);
                }

                if (found != null)
                {
                    break;
                }
            }

            categoryItems = null;

            return found;
        }
        #endregion

        #region events
        /// <summary>
        /// Runs on every selection change: the status bar shows the new node and the module
        /// re-enables its menu items for it.
        /// </summary>
        public virtual void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            SetStatusBar();
            if (currentModule != null)
            {
                currentModule.EnableMenuItems();
            }
        }

        /// <summary>
        /// Opens the quilt pattern chart of a quilt pattern node, or the chart of a category
        /// item's quilt patterns for a category item node.
        /// </summary>
        public virtual void treeView_DoubleClick(object sender, EventArgs e)
        {
            // Works on the selected node, which a click selects before the double-click arrives;
            // nothing happens without a selection or a module.
            TreeNode treeNode = this.SelectedNode;

            if ((treeNode == null) || (currentModule == null))
            {
                return;
            }

            DataRow dataRow = treeNode.Tag as DataRow;
            if (dataRow == null)
            {
                return;
            }

            // The table name of the tagged row picks the chart; rows from any other table open
            // nothing.
            switch (dataRow.Table.TableName.ToUpper())
            {
                case "QUILTPATTERN":
                    QuiltPatterns quiltPatterns = new QuiltPatterns();
                    // The id is read through its text, and the chart type enum is passed as its
                    // int value.
                    currentModule.OpenChart((int)ITreeViewController.ChartTypes.QuiltPattern, Convert.ToInt32(dataRow[quiltPatterns.FIELD_QUILTPATTERNID].ToString()));
                    quiltPatterns = null;
                    break;

                case "CATEGORYITEM":
                    CategoryItems categoryItems = new CategoryItems();
                    currentModule.OpenChart((int)ITreeViewController.ChartTypes.CategoryItemQuiltPatternsChart, Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString()));
                    categoryItems = null;
                    break;
            }
        }

        /// <summary>
        /// Shows the selected node's text in the status bar.
        /// </summary>
        public virtual void SetStatusBar()
        {
            if (suiteStatusBar != null)
            {
                // An empty text clears the panel when nothing is selected.
                string text = (this.SelectedNode != null) ? this.SelectedNode.Text : "";
                suiteStatusBar.UpdateCurrentParentPanel(text);
            }
        }
        #endregion
    }
}
