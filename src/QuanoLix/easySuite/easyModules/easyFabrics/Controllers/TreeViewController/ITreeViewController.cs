/*
 * Base controller for the fabric tree views. It holds shared state such as the module, the parent
 * form, the status bar and cached DataTables for chart types, categories, category items, keywords
 * and module keyword links. It also offers lookups over WinForms trees whose nodes carry a DataRow
 * in their Tag. Id searches tell rows apart by their table name, "FABRIC" or "CATEGORYITEM", and
 * compare id columns named by the DAO field constants. Text searches match node text and also
 * fabric keywords through hasKeyword, and FindNextTreeNode records each returned node name in
 * foundTreeNodeNames so repeated calls step through the matches. Save, InitializeImageList and
 * InitializeCategoryInfo are virtual so derived controllers can replace them.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using QuanoLix.easySuite.Views.ThreadedProgressView;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.TreeViewController
{
	/// <summary>
	/// The base of the tree controllers: finds nodes and rows of the available fabrics tree (by
	/// category item, by fabric, by text or keyword) and supplies its images and lookups.
	/// </summary>
	public class ITreeViewController
	{
		/// <summary>
		/// Passed as the source name when FindDataRow logs a failed select.
		/// </summary>
		private const string MODULENAME = "ITreeViewController.cs";

		public ITreeViewController()
		{
		}

        /// <summary>
        /// The base version stores nothing, ignores the table and reports success.
        /// </summary>
        public virtual bool Save(DataTable datatable)
        {
            //override in derived class

            return true;
        }
	
        /// <summary>
        /// SetChartTypeID looks these members up by name, and IsAddRowPermitted compares against
        /// Fabric.
        /// </summary>
        public enum ChartTypes
        {
            Fabric = 22,
            Fabrics = 23,
            CategoryItems = 9,
            Columns = 10,
            AvailableFabrics = 24,
            Ratings = 17,
            Keywords = 18,
            CategoryItemFabricsChart = 25,
            KeywordFabricsChart = 26,
            Manufacturers = 3,
            Lines = 27,
            MyInventoryFabric = 28,
            MyWishListFabric = 29
        }

        public string ParentTableName
        {
            get
            {
                return parentTableName;
            }
            set
            {
                parentTableName = value;
            }
        }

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

        /// <summary>
        /// Must be set before SetChartTypeID runs, because that method resolves the id from this
        /// value's name.
        /// </summary>
        public ChartTypes CurrentChartType
        {
            get
            {
                return currentChartType;
            }
            set
            {
                currentChartType = value;
            }
        }

        /// <summary>
        /// Each call builds a new list. Image indexes follow the order of the Add calls: 0
        /// clearpixel.gif, 1 CLSDFOLD.ICO, 2 OPENFOLD.ICO, and 3 and 4 both ie.ico. Inserting or
        /// reordering images therefore shifts every later index.
        /// </summary>
        public virtual void InitializeImageList()
        {
            currentImageList = new ImageList();

            SetProgramDirectory();

            // With no program directory the new list stays empty. If a file is missing,
            // Image.FromFile throws out of this method and leaves the list holding only the images
            // added so far.
            if (!string.IsNullOrEmpty(programDirectory))
            {
                System.Drawing.Image theImage;

                //clearpixel
                theImage = System.Drawing.Image.FromFile(programDirectory + @"/images/clearpixel.gif");
                currentImageList.Images.Add(theImage);

                theImage = System.Drawing.Image.FromFile(programDirectory + @"/images/CLSDFOLD.ICO");
                currentImageList.Images.Add(theImage);

                theImage = System.Drawing.Image.FromFile(programDirectory + @"/images/OPENFOLD.ICO");
                currentImageList.Images.Add(theImage);

                theImage = System.Drawing.Image.FromFile(programDirectory + @"/images/ie.ico");
                currentImageList.Images.Add(theImage);

                theImage = System.Drawing.Image.FromFile(programDirectory + @"/images/ie.ico");
                currentImageList.Images.Add(theImage);
                
            }

        }

        //sets the chart type id
        public void SetChartTypeID()
        {
            // The id is resolved only while it is still 0, so changing CurrentChartType afterwards
            // has no effect unless CurrentChartTypeID is reset to 0 first. The lookup uses the
            // enum member's name, such as "AvailableFabrics", not its number, and leaves the
            // id at 0 when no row matches.
            if (currentChartTypeID == 0)
            {
                QuanoLix.easySuite.UpdateDAO.ChartTypes
                    chartTypes = new QuanoLix.easySuite.UpdateDAO.ChartTypes();

                // The chart types table is loaded on the first resolution and kept in the public
                // field, so later resolutions reuse it.
                if (chartTypesDataTable == null)
                {
                    chartTypesDataTable = chartTypes.Load();
                }

                DataRow dr = chartTypes.Find(chartTypesDataTable, currentChartType.ToString());
                if (dr != null)
                {
                    currentChartTypeID = Convert.ToInt32(dr[chartTypes.FIELD_CHARTTYPEID].ToString());
                }
                dr = null;
                chartTypes = null;
            }
        }

        /// <summary>
        /// Status bar whose current-process panel setCursor updates when one is assigned.
        /// </summary>
        public SuiteStatusBar suiteStatusBar;

        /// <summary>
        /// Owner of the message boxes shown by MsgBox and target of setCursor; both tolerate null.
        /// </summary>
        public Form mdiParent;

        /// <summary>
        /// Source of config, preferences, mode and module id. hasKeyword and GetKeywordIDs read
        /// currentModuleID without a null check, so this must be set before any keyword search.
        /// </summary>
        public easyModule currentModule;

        public DataTable chartTypesDataTable;

        private ChartTypes currentChartType;

        /// <summary>
        /// 0 means the id has not been resolved yet; SetChartTypeID only looks it up while it is 0.
        /// </summary>
        private int currentChartTypeID = 0;

        private string tableName;

        private string parentTableName;

        /// <summary>
        /// Leaves programDirectory unchanged when the module or its config is missing, so an
        /// earlier value survives.
        /// </summary>
        public void SetProgramDirectory()
        {
            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    programDirectory = currentModule.systemConfig_System.Directory_Program;
                }
            }
        }

        /// <summary>
        /// Base folder for the image files; filled by SetProgramDirectory.
        /// </summary>
        public string programDirectory;

        public ImageList currentImageList;

        /// <summary>
        /// Cache of the Fabrics category items, filled by GetCategoryItemsDataTable and read by
        /// GetCategoryItemDisplayName.
        /// </summary>
        public DataTable categoryItemsDataTable;

        public DataTable moduleItemCategoryItemDataTable;

        /// <summary>
        /// Loads the categories only while the categories field is null. getCategoryID fills
        /// categoriesDataTable on its own without setting that field, so a later call here can load
        /// the table again.
        /// </summary>
        public virtual void InitializeCategoryInfo()
        {
            if (categories == null)
            {
                categories = new Categories();
                categoriesDataTable = categories.Load();
            }
        }

        /// <summary>
        /// Creates an empty table only when none exists. Its column count drives getDataFromRow and
        /// its row count drives IsAddRowPermitted.
        /// </summary>
        public void InitializeDataTable()
        {
            if (dataTable == null)
            {
                dataTable = new DataTable();
            }
        }

        /// <summary>
        /// Does nothing without a module; otherwise the module keeps the undo and redo entries.
        /// </summary>
        public void AddToUndoRedoList(int actionTypeNumber, string undoData, string redoData)
        {
            if (currentModule != null)
            {
                currentModule.AddToUndoRedoList(actionTypeNumber, undoData, redoData);
            }
        }

        /// <summary>
        /// Joins the row's values, each followed by the delimiter, so values 5 and "Red" give
        /// "5,Red,". The number of columns comes from dataTable rather than the row's own table,
        /// and columns the row lacks are skipped. Deleted rows return "" because reading their
        /// values would throw.
        /// </summary>
        public string getDataFromRow(DataRow dataRow)
        {
            int i = 0;
            string finalString = "";

            if (dataRow != null)
            {
                if (dataRow.RowState != DataRowState.Deleted)
                {
                    if (dataTable != null)
                    {
                        for (i = 0; i < dataTable.Columns.Count; i++)
                        {
                            if (dataRow.ItemArray.Length > i)
                            {
                                finalString += dataRow[i].ToString() + this.delimiter;
                            }
                        }
                    }
                }
            }
            return finalString;
        }

        public string getDataFromRow(DataRowView dataRowView)
        {
            string finalString = "";

            if (dataRowView != null)
                finalString = getDataFromRow(dataRowView.Row);

            return finalString;
        }

        /// <summary>
        /// Returns exactly what getDataFromRow returns; nothing is removed from the text.
        /// </summary>
        public string getDataFromRowWithoutRowIndex(DataRow dataRow)
        {
            string finalString = this.getDataFromRow(dataRow);
            return finalString;
        }

        public string getDataFromRowWithoutRowIndex(DataRowView dataRowView)
        {
            string finalString = this.getDataFromRow(dataRowView);

            return finalString;
        }

        /// <summary>
        /// Looks up a non-deleted fabric row by name using DataTable.Select wildcards. The user's
        /// "?" becomes "_" and "*" becomes "%", and single quotes are dropped so the text cannot
        /// end the literal early. A trailing "%" is added for a prefix search, so "Log*Cab" becomes
        /// LIKE 'Log%Cab%'.
        /// </summary>
        public DataRow FindDataRow(string findText)
        {
            DataRow foundDataRow = null;

            Fabrics fabrics = new Fabrics();

            string findString = findText;

            findString = findString.Replace("?", "_");
            findString = findString.Replace("*", "%");
            findString = findString.Replace("'", "");

            if (findString.Length > 0)
            {
                if(findString.Substring(findString.Length - 1, 1) != "%")
                    findString = findString + "%";
            }

            // The filter also drops rows whose deleted flag, converted to a boolean, is true.
            string theSelectQuery = fabrics.FIELD_FABRICNAME + " LIKE '" + findString + "' AND Convert(" + fabrics.FIELD_FABRICISDELETED + ", 'System.Boolean') = false";

            //sorted to find closest to text
            string theSortQuery = "";
            DataRow[] foundRows = null;
            // Without a CurrentDataView nothing is searched and the result is null. Rows come from
            // the view's table in the view's sort order, so the sort decides which match comes
            // first.
            if (CurrentDataView != null)
            {
                theSortQuery = CurrentDataView.Sort;
                // A filter that DataTable.Select rejects is logged and treated as no match.
                try
                {
                    foundRows = CurrentDataView.Table.Select(theSelectQuery, theSortQuery);
                }
                catch (Exception theException)
                {
                    errorLogger.LogError(MODULENAME, "FindDataRow(string findText)", theException.Message, theException.StackTrace, theException);
                }
            }

            if (foundRows != null)
            {    
                // Rows are tried in sort order, and the first row that equals findText, starts
                // with it (both ignoring case) or contains it (case-sensitive) wins. There is no
                // ranking across rows: with "Red Dot" sorted before "Red", a search for "red"
                // returns "Red Dot". These checks use the raw text, wildcards included.
                foreach (DataRow foundRow in foundRows)
                {
                    if (foundRow[fabrics.FIELD_FABRICNAME].ToString().ToLower() == findText.ToLower())
                    {
                        foundDataRow = foundRow;
                        break;
                    }

                    if (foundRow[fabrics.FIELD_FABRICNAME].ToString().Length >= findText.Length)
                    {
                        if (foundRow[fabrics.FIELD_FABRICNAME].ToString().Substring(0, findText.Length).ToLower() == findText.ToLower())
                        {
                            foundDataRow = foundRow;
                            break;
                        }

                        if (foundRow[fabrics.FIELD_FABRICNAME].ToString().IndexOf(findText) != -1)
                        {
                            foundDataRow = foundRow;
                            break;
                        }
                    }

                    if (foundRow[fabrics.FIELD_FABRICNAME].ToString().Length >= findText.Length)
                    {
                        string foundRowItem = foundRow[fabrics.FIELD_FABRICNAME].ToString().Substring(0, findText.Length).ToLower();
                        if (foundRow[fabrics.FIELD_FABRICNAME].ToString().Substring(0, findText.Length).ToLower() == findText.ToLower())
                        {
                            foundDataRow = foundRow;
                            break;
                        }
                        if (foundRow[fabrics.FIELD_FABRICNAME].ToString().IndexOf(findText) != -1)
                        {
                            foundDataRow = foundRow;
                            break;
                        }
                    }
                }
                // When no row passes the text checks, for example because the search text held "*"
                // or "?", the first selected row is returned.
                if (foundDataRow == null)
                {
                    if (foundRows.Length > 0)
                    {
                        foundDataRow = foundRows[0];
                    }
                }
            }

            fabrics = null;

            return foundDataRow;
        }

        /// <summary>
        /// The box is owned by mdiParent, which may be null.
        /// </summary>
        public void MsgBox(string message, string caption, MessageBoxButtons buttons)
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            commonFormFunctions.MsgBox(mdiParent, message, caption, buttons);
            commonFormFunctions = null;
        }

        /// <summary>
        /// Returns null when there is no module or preferences, or when the font size is 0 or less.
        /// The style text is turned into a FontStyle by CFontStyle.
        /// </summary>
        public Font GetUneditableFont()
        {
            Font theFont = null;
            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    if (currentModule.systemPreference.UneditableFontSize > 0)
                    {
                        theFont = new Font(currentModule.systemPreference.UneditableFontName, (float)Convert.ToDecimal(currentModule.systemPreference.UneditableFontSize), commonFormatFunctions.CFontStyle(currentModule.systemPreference.UneditableFontStyle));
                    }
                }
            }
            return theFont;
        }

        /// <summary>
        /// Maps the preference to square pixel sizes; any value without a case, such as None, falls
        /// back to 48 by 48.
        /// </summary>
        public Size GetImageSize()
        {
            Size theSize = new Size(0, 0);
            switch (GetImageSizeType())
            {
                case ImageSizeType.XSmall:
                    theSize = new Size(16, 16);
                    break;
                case ImageSizeType.Small:
                    theSize = new Size(32, 32);
                    break;
                case ImageSizeType.Medium:
                    theSize = new Size(48, 48);
                    break;
                case ImageSizeType.Large:
                    theSize = new Size(64, 64);
                    break;
                case ImageSizeType.XLarge:
                    theSize = new Size(128, 128);
                    break;
                default: theSize = new Size(48, 48); break;
            }
            return theSize;
        }

        /// <summary>
        /// Loads, once, the category items of the category named "Fabrics". If that category
        /// is missing, getCategoryID returns 0 and items are loaded for category 0.
        /// </summary>
        public DataTable GetCategoryItemsDataTable()
        {
            if (categoryItemsDataTable == null)
            {
                int categoryID = getCategoryID("Fabrics");
                
                CategoryItems categoryItems = new CategoryItems();
                categoryItemsDataTable = categoryItems.LoadByCategory(categoryID);

                categoryItems = null;
            }
            return categoryItemsDataTable;
        }

        /// <summary>
        /// Does nothing without a parent form.
        /// </summary>
        public void setCursor(Cursor cursor)
        {
            if (mdiParent != null)
            {
                mdiParent.Cursor = cursor;
            }
        }

        /// <summary>
        /// The cursor and the status text are updated independently, so either can happen without
        /// the other.
        /// </summary>
        public void setCursor(Cursor cursor, string currentProcessText)
        {
            if (mdiParent != null)
            {
                mdiParent.Cursor = cursor;
            }
            if (suiteStatusBar != null)
            {
                suiteStatusBar.UpdateCurrentProcessPanel(currentProcessText);
            }
        }

        //return first instance of TreeNode with parentid
        public TreeNode FindTreeNode(TreeNodeCollection nodes, int parentid)
        {
            TreeNode currentTreeNode = null;

            Fabrics fabrics = new Fabrics();
            CategoryItems categoryItems = new CategoryItems();

            // Each root goes to findTreeNode, which calls back into this overload for that node's
            // children. The two methods alternate down the tree until a node matches, and the
            // first match ends the search.
            if (nodes != null)
            {
                foreach (TreeNode treeNode in nodes)
                {
                    currentTreeNode = findTreeNode(treeNode, parentid);
                    if (currentTreeNode != null)
                    {
                        break;
                    }
                }
            }
            fabrics = null;
            categoryItems = null;
            return currentTreeNode;
        }

        /// <summary>
        /// Searches each root node and then each of its direct children. The deeper levels are
        /// covered by the recursion inside findTreeNode_Fabric and findTreeNode_CategoryItem.
        /// The first match ends the search.
        /// </summary>
        public TreeNode FindTreeNode(TreeNodeCollection nodes, string tableName, int parentid)
        {
            TreeNode currentTreeNode = null;

            Fabrics fabrics = new Fabrics();
            CategoryItems categoryItems = new CategoryItems();

            if (nodes != null)
            {
                foreach (TreeNode treeNode in nodes)
                {
                    if (currentTreeNode == null)
                    {
                        currentTreeNode = findTreeNode(treeNode, tableName, parentid);
                        if (currentTreeNode == null)
                        {
                            foreach (TreeNode childNode in treeNode.Nodes)
                            {
                                currentTreeNode = findTreeNode(childNode, tableName, parentid);
                                if (currentTreeNode != null)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            fabrics = null;
            categoryItems = null;
            return currentTreeNode;
        }

        /// <summary>
        /// Finds the node for fabric id under category parentid. A FABRIC match needs both
        /// the fabric id and the row's module-item category-item id to equal the arguments,
        /// because the same fabric can appear under several categories. Nodes from other tables
        /// are not compared but are descended into. Nodes with a null Tag are skipped entirely,
        /// including their children.
        /// </summary>
        public TreeNode FindTreeNode(TreeNodeCollection nodes, string tableName, int id, int parentid)
        {
            TreeNode currentTreeNode = null;

            Fabrics fabrics = new Fabrics();
            CategoryItems categoryItems = new CategoryItems();
            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();

            if (nodes != null)
            {
                foreach (TreeNode objnode in nodes)
                {
                    TreeNode treeNode = objnode;

                    DataRow dataRow = (DataRow)treeNode.Tag;
                    if (dataRow != null)
                    {
                        if (dataRow.Table.TableName == tableName)
                        {
                            switch (tableName)
                            {
                                case "FABRIC":
                                        if (dataRow.Table.Columns.Contains(fabrics.FIELD_FABRICID))
                                        {
                                            // This reads the module-item category-item column
                                            // without checking that it exists, so FABRIC
                                            // rows reaching this point must have that column or
                                            // the indexer throws.
                                            if ((Convert.ToInt32(dataRow[fabrics.FIELD_FABRICID].ToString()) == id)
                                                && (Convert.ToInt32(dataRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString()) == parentid))
                                            {
                                                currentTreeNode = treeNode;
                                            }
                                            else
                                            {
                                                currentTreeNode = FindTreeNode(treeNode.Nodes, tableName, parentid);
                                            }
                                        }
                                    break;
                                case "CATEGORYITEM":
                                        if (dataRow.Table.Columns.Contains(categoryItems.FIELD_CATEGORYITEMID))
                                        {
                                            if (Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString()) == parentid)
                                            {
                                                currentTreeNode = treeNode;
                                            }
                                            else
                                            {
                                                currentTreeNode = FindTreeNode(treeNode.Nodes, tableName, parentid);
                                            }
                                        }
                                    break;
                            }
                        }
                        else
                        {
                            // A node from another table is not compared. Its children are searched
                            // with the three-argument overload, which compares only against
                            // parentid and not against id.
                            currentTreeNode = FindTreeNode(treeNode.Nodes, tableName, parentid);
                        }
                        if (currentTreeNode != null)
                        {
                            break;
                        }
                    }
                }
            }
            fabrics = null;
            categoryItems = null;
            moduleItemCategoryItems = null;

            return currentTreeNode;
        }

        /// <summary>
        /// Matches the text exactly and case-sensitively and skips null entries. Child nodes are
        /// searched with the collection overload, which also accepts keyword matches.
        /// </summary>
        public TreeNode FindTreeNode(TreeNode[] nodes, string parentName)
        {

            TreeNode currentTreeNode = null;
            if (nodes != null)
            {
                foreach (TreeNode treeNode in nodes)
                {
                    if(treeNode != null)
                    {
                        if(treeNode.Text == parentName)
                        {
                            currentTreeNode = treeNode;
                        }
                        else
                        {
                            currentTreeNode = FindTreeNode(treeNode.Nodes, parentName);
                        }

                        if (currentTreeNode != null)
                        {
                            break;
                        }
                    }
                }
            }
            
            return currentTreeNode;
        }

        /// <summary>
        /// Depth-first search by exact, case-sensitive node text. A node whose fabric has a
        /// matching keyword counts as a hit too. The first hit in tree order is returned.
        /// </summary>
        public TreeNode FindTreeNode(TreeNodeCollection nodes, string parentName)
        {
            TreeNode currentTreeNode = null;

            if (nodes != null)
            {
                foreach (TreeNode treeNode in nodes)
                {
                    if (treeNode.Text == parentName)
                    {
                        currentTreeNode = treeNode;
                    }
                    else
                    {
                        bool hasKeyword;
                        hasKeyword = this.hasKeyword(treeNode, parentName);
                        if (hasKeyword)
                        {
                            currentTreeNode = treeNode;
                        }
                        else
                        {
                            currentTreeNode = FindTreeNode(treeNode.Nodes, parentName);
                        }
                    }
                    if (currentTreeNode != null)
                    {
                        break;
                    }
                }
            }
            return currentTreeNode;
        }

        /// <summary>
        /// Searches only the descendants of treeNode, not treeNode itself, in depth-first order. A
        /// node matches when its text contains parentName ignoring case, so "red" matches "Barn
        /// Red", or when its fabric has a matching keyword.
        /// </summary>
        public TreeNode FindTreeNode(TreeNode treeNode, string parentName)
        {
            TreeNode currentTreeNode = null;

            if (treeNode != null)
            {
                foreach (TreeNode childNode in treeNode.Nodes)
                {
                    if (childNode.Text.ToLower().IndexOf(parentName.ToLower())!=-1)
                    {
                        currentTreeNode = childNode;
                        break;
                    }
                    else
                    {
                        bool hasKeyword;
                        hasKeyword = this.hasKeyword(childNode, parentName);
                        if (hasKeyword)
                        {
                            currentTreeNode = childNode;
                            break;
                        }
                        else
                        {
                            currentTreeNode = FindTreeNode(childNode, parentName);
                            if (currentTreeNode != null)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            return currentTreeNode;
        }

        /// <summary>
        /// Finds a match under treeNode other than currentTreeNode and not yet listed in
        /// foundTreeNodeNames. A text match that is skipped for either reason is not descended
        /// into. A keyword match among currentTreeNode's siblings counts only when it comes after
        /// currentTreeNode.
        /// </summary>
        public TreeNode FindTreeNode(TreeNode currentTreeNode, TreeNode treeNode, string parentName)
        {
            TreeNode currentFoundTreeNode = null;

            // The text is kept in currentFindText, and the recursive call below passes that field
            // on.
            if (currentFindText != parentName)
            {
                currentFindText = parentName;
            }

            if (treeNode != null)
            {
                foreach (TreeNode childNode in treeNode.Nodes)
                {
                    if (childNode.Text.ToLower().IndexOf(parentName.ToLower()) != -1)
                    {
                        if (childNode != currentTreeNode)
                        {
                            // A text match is accepted only while foundTreeNodeNames is not null;
                            // the field starts as "".
                            if (foundTreeNodeNames != null)
                            {
                                if (foundTreeNodeNames.IndexOf(delimiter + childNode.Text + delimiter) == -1)
                                {
                                    currentFoundTreeNode = childNode;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        bool hasKeyword;
                        hasKeyword = this.hasKeyword(childNode, parentName);
                        if (hasKeyword)
                        {
                            // currentTreeNode is dereferenced here, so it must not be null when a
                            // keyword match is reached.
                            if (childNode.Parent == currentTreeNode.Parent)
                            {
                                if (childNode.Index > currentTreeNode.Index)
                                {
                                    currentFoundTreeNode = childNode;
                                }
                            }
                            else
                            {
                                currentFoundTreeNode = childNode;
                            }
                        }
                        else
                        {
                            currentFoundTreeNode = FindTreeNode(currentTreeNode, childNode, currentFindText);
                        }
                        if (currentFoundTreeNode != null)
                        {
                            // Names found through keywords or recursion are recorded here in lower
                            // case, wrapped in delimiters.
                            if (foundTreeNodeNames.IndexOf(delimiter + currentFoundTreeNode.Text.ToLower() + delimiter) == -1)
                            {
                                foundTreeNodeNames = foundTreeNodeNames + delimiter + currentFoundTreeNode.Text.ToLower() + delimiter;
                            }
                            break;
                        }
                    }
                }
            }

            return currentFoundTreeNode;
        }

        /// <summary>
        /// Reads the config directly and does not touch the programDirectory field.
        /// </summary>
        public string GetProgramDirectory()
        {
            string directory = "";
            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    directory = currentModule.systemConfig_System.Directory_Program;
                }
            }
            return directory;
        }

        /// <summary>
        /// GetImageSizeType parses these values from the TreeImageSizeType preference, and
        /// GetImageSize turns them into pixel sizes.
        /// </summary>
        public enum ImageSizeType
        {
            /// <summary>
            /// None
            /// </summary>
            None = 0,
            /// <summary>
            /// 16 x 16
            /// </summary>
            XSmall = 1,
            /// <summary>
            /// 32 x 32
            /// </summary>
            Small = 2,
            /// <summary>
            /// 48 x 48
            /// </summary>
            Medium = 3,
            /// <summary>
            /// 64 x 64
            /// </summary>
            Large = 4,
            /// <summary>
            /// 128 x 128
            /// </summary>
            XLarge = 5
        }

        /// <summary>
        /// Used by FindDataRow to record failed selects.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// Turns the stored font style text into a FontStyle for GetUneditableFont.
        /// </summary>
        public QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions
            commonFormatFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

        /// <summary>
        /// Set only by InitializeCategoryInfo; getCategoryID uses a local object of the same type
        /// instead.
        /// </summary>
        public Categories categories;

        /// <summary>
        /// Shared categories cache, filled by whichever of InitializeCategoryInfo or getCategoryID
        /// runs first.
        /// </summary>
        public DataTable categoriesDataTable;

        /// <summary>
        /// The last text passed to the three-argument node FindTreeNode.
        /// </summary>
        public string currentFindText = "";

        /// <summary>
        /// Ends each value in getDataFromRow output and wraps each name in foundTreeNodeNames.
        /// After finding "Red" the list holds ",Red,".
        /// </summary>
        public string delimiter = ",";

        /// <summary>
        /// Names already returned by the step-through searches, each wrapped in delimiters, for
        /// example ",Red,,Blue,". FindNextTreeNode clears it when it wraps back to the top.
        /// </summary>
        public string foundTreeNodeNames = "";

        /// <summary>
        /// FindDataRow searches this view's table using the view's Sort.
        /// </summary>
        public DataView CurrentDataView
        {
            get { return currentDataView; }
            set { currentDataView = value; }
        }

        /// <summary>
        /// The preference text is compared ignoring case. A missing, empty or unknown value such as
        /// "huge" gives Medium, so None is never returned.
        /// </summary>
        public ImageSizeType GetImageSizeType()
        {
            ImageSizeType theSizeType = ImageSizeType.Medium;
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    string theImageSize = currentModule.modulePreference.TreeImageSizeType;
                    if (!string.IsNullOrEmpty(theImageSize))
                    {
                        switch (theImageSize.ToUpper())
                        {
                            case "XSMALL":
                                theSizeType = ImageSizeType.XSmall;
                                break;
                            case "SMALL":
                                theSizeType = ImageSizeType.Small;
                                break;
                            case "MEDIUM":
                                theSizeType = ImageSizeType.Medium;
                                break;
                            case "LARGE":
                                theSizeType = ImageSizeType.Large;
                                break;
                            case "XLARGE":
                                theSizeType = ImageSizeType.XLarge;
                                break;
                            default: theSizeType = ImageSizeType.Medium; break;
                        }
                    }
                }
            }
            return theSizeType;
        }

        /// <summary>
        /// Returns the id of the first category whose name matches exactly. Single quotes are
        /// doubled for the filter, so "Kid's" becomes 'Kid''s'. The result is 0 when the table is
        /// empty or nothing matches. The categories table is loaded once into the shared field.
        /// </summary>
        public int getCategoryID(string categoryName)
        {
            int categoryID = 0;

            Categories categories = new Categories();
            if (categoriesDataTable == null)
            {
                categoriesDataTable = categories.Load();
            }

            if (categoriesDataTable.Rows.Count > 0)
            {
                DataRow[] foundRows;
                foundRows = categoriesDataTable.Select(categories.FIELD_CATEGORYNAME + " = '" + (categoryName ?? "").Replace("'", "''") + "'");
            
                if ((foundRows != null))
                {
                    if (foundRows.Length > 0)
                    {
                        categoryID = Convert.ToInt32(foundRows[0][categories.FIELD_CATEGORYID]);
                    }
                }

            }
            categories = null;
            return categoryID;
        }

        /// <summary>
        /// Matches by the node's own table: a FABRIC node compares its fabric id and a
        /// CATEGORYITEM node compares its category item id, both against parentid. So the same
        /// number can match a fabric or a category, whichever comes first in the tree. Nodes from
        /// any other table, or with a null Tag, stop the descent below them.
        /// </summary>
        private TreeNode findTreeNode(TreeNode node, int parentid)
        {

            TreeNode currentTreeNode = null;
            if (node != null)
            {
                DataRow dataRow = (DataRow)node.Tag;

                if (dataRow != null)
                {
                    string nodeTableName = dataRow.Table.TableName;
                    switch (nodeTableName)
                    {
                        case "FABRIC":
                            {
                                Fabrics fabrics = new Fabrics();
                                if (dataRow.Table.Columns.Contains(fabrics.FIELD_FABRICID))
                                {
                                    if (Convert.ToInt32(dataRow[fabrics.FIELD_FABRICID].ToString()) == parentid)
                                    {
                                        currentTreeNode = node;
                                    }
                                    else
                                    {
                                        currentTreeNode = FindTreeNode(node.Nodes, parentid);
                                    }
                                }
                                fabrics = null;
                                break;
                            }
                        case "CATEGORYITEM":
                            {
                                CategoryItems categoryItems = new CategoryItems();
                                if (dataRow.Table.Columns.Contains(categoryItems.FIELD_CATEGORYITEMID))
                                {
                                    if (Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString()) == parentid)
                                    {
                                        currentTreeNode = node;
                                    }
                                    else
                                    {
                                        currentTreeNode = FindTreeNode(node.Nodes, parentid);
                                    }
                                }
                                categoryItems = null;
                                break;
                            }
                    }
                }
            }
            return currentTreeNode;
        }

        /// <summary>
        /// Dispatches on the requested table name, not the node's own table. A FABRIC search
        /// therefore applies the fabric id test to any node whose row has a fabric id column. A
        /// null Tag, an unknown table name or a row without the needed column returns null, and
        /// that node's subtree is not searched from here.
        /// </summary>
        private TreeNode findTreeNode(TreeNode node, string tableName, int parentid)
        {
            TreeNode currentTreeNode = null;

            if (node != null)
            {
                DataRow dataRow = (DataRow)node.Tag;
                if (dataRow != null)
                {
                    switch (tableName)
                    {
                        case "FABRIC":
                            currentTreeNode = findTreeNode_Fabric(node, tableName, parentid,  dataRow);                           
                            break;
                        case "CATEGORYITEM":
                            currentTreeNode = findTreeNode_CategoryItem(node, tableName, parentid,  dataRow);
                            break;
                    }
                }
            }
            return currentTreeNode;
        }

        /// <summary>
        /// True when the node's fabric is linked to any keyword whose text matches parentName,
        /// using the keyword DAO's FindLike. Both the module keyword links and the keyword list are
        /// loaded once and cached in fields, so keywords added later are not seen until those
        /// fields are cleared. A null node or an empty search text returns false without touching
        /// the database.
        /// </summary>
        public bool hasKeyword(TreeNode treeNode, string parentName)
        {
            bool hasKeyword = false;

            if((treeNode != null)&&(!string.IsNullOrEmpty(parentName)))
            { 
                ModuleItemKeywords moduleItemkeywords = new ModuleItemKeywords ();

                if(moduleItemKeywordsDataTable == null)
                {
                    moduleItemKeywordsDataTable = moduleItemkeywords.LoadByModule(currentModule.currentModuleID);
                }

                int id;
                // Nodes whose row has no fabric id column give 0 here, and that id is then looked
                // up like any other.
                id = GetFabricID((DataRow)treeNode.Tag);

                int[] keywordIDs;
                // The search text is resolved to every keyword id that FindLike matches. The node
                // matches if its fabric is linked to any of them in the current module. For
                // example, keyword ids 4 and 9 give a match when either link row exists.
                keywordIDs = GetKeywordIDs(parentName);
                if (keywordIDs.Length > 0)
                {
                    foreach (int keywordID in keywordIDs)
                    {
                        DataRow[] modelItemKeywordRows;
                        modelItemKeywordRows = moduleItemkeywords.Find(moduleItemKeywordsDataTable, currentModule.currentModuleID, id, keywordID);
                        if ((modelItemKeywordRows != null) && (modelItemKeywordRows.Length > 0))
                        {
                            hasKeyword = true;
                            break;
                        }
                    }
                }
                moduleItemkeywords = null;
            }

            return hasKeyword;
        }

        /// <summary>
        /// Rows of the current chart. IsAddRowPermitted counts them, and getDataFromRow takes its
        /// column count from this table.
        /// </summary>
        public DataTable dataTable;

        /// <summary>
        /// Module keyword links, loaded on the first keyword search for the current module id and
        /// kept afterwards.
        /// </summary>
        public DataTable moduleItemKeywordsDataTable = null;

        private DataView currentDataView;

        /// <summary>
        /// When the category item id is not a number, for example an empty value, the node is not
        /// compared but its children are still searched. A row without the id column returns null
        /// with no descent.
        /// </summary>
        private TreeNode findTreeNode_CategoryItem(TreeNode node, string tableName, int parentid, System.Data.DataRow dataRow)
        {
            TreeNode currentTreeNode = null;
            CategoryItems categoryItems = new CategoryItems();
            if (dataRow.Table.Columns.Contains(categoryItems.FIELD_CATEGORYITEMID))
            {
                if (isNumber(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString()))
                {
                    if (Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString()) == parentid)
                    {
                        currentTreeNode = node;
                    }
                    else
                    {
                        currentTreeNode = FindTreeNode(node.Nodes, tableName, parentid);
                    }
                }
                else
                {
                    currentTreeNode = FindTreeNode(node.Nodes, tableName, parentid);
                }
            }
            categoryItems = null;
            return currentTreeNode;
        }

        /// <summary>
        /// Returns an empty array, never null, for empty text or no matches, so callers can test
        /// Length directly. Keywords are loaded once per controller into keywordsDataTable.
        /// </summary>
        public int[] GetKeywordIDs(string keyword)
        {
            int[] keywordIDs = new int[0];

            if (!string.IsNullOrEmpty(keyword))
            {
                Keywords keywords = new Keywords();

                if (keywordsDataTable == null)
                {
                    keywordsDataTable = keywords.LoadByModule(currentModule.currentModuleID);
                }

                DataRow[] keywordRows;
                keywordRows = keywords.FindLike(keywordsDataTable, currentModule.currentModuleID, keyword);

                if (keywordRows != null)
                {
                    if (keywordRows.Length > 0)
                    {
                        keywordIDs = new int[keywordRows.Length];

                        for (int i = 0; i < keywordRows.Length; i++)
                        {
                            keywordIDs[i] = System.Convert.ToInt32(keywordRows[i][keywords.FIELD_KEYWORDID].ToString());
                        }
                    }
                }
                keywords = null;
            }

            return keywordIDs;
        }

        /// <summary>
        /// Keyword cache for the current module, filled by the first GetKeywordIDs call.
        /// </summary>
        public DataTable keywordsDataTable = null;

        /// <summary>
        /// True for any text that Convert.ToInt32 accepts, including surrounding spaces such as "
        /// 42 ". "", "4.2" and values outside the int range give false, because the exception is
        /// caught.
        /// </summary>
        public bool isNumber(string numberText)
        {
            try
            {
                int number = Convert.ToInt32(numberText);
                return true;
            }
            catch
            {
                return false;
            }
        }



        public DataTable fabricsDataTable;

        /// <summary>
        /// Returns 0 when the row is null or its table has no fabric id column, so rows from other
        /// tables can be passed safely. A non-numeric value in that column throws.
        /// </summary>
        /// <summary>
        /// Every node of the tree whose row is the fabric with this id (a fabric can sit under
        /// several category items); null when there is none.
        /// </summary>
        public TreeNode[] FindTreeNodes(TreeNodeCollection nodes, int fabricID)
        {
            System.Collections.Generic.List<TreeNode> found = new System.Collections.Generic.List<TreeNode>();
            collectFabricTreeNodes(nodes, fabricID, found);
            return (found.Count > 0) ? found.ToArray() : null;
        }

        /// <summary>
        /// Pre-order walk that keeps descending below a match, so fabric nodes nested under fabric
        /// nodes are all collected. The table name is compared ignoring case, and Tags that are not
        /// DataRows are skipped rather than cast.
        /// </summary>
        private void collectFabricTreeNodes(TreeNodeCollection nodes, int fabricID, System.Collections.Generic.List<TreeNode> found)
        {
            if (nodes == null)
            {
                return;
            }
            foreach (TreeNode treeNode in nodes)
            {
                System.Data.DataRow dataRow = treeNode.Tag as System.Data.DataRow;
                if ((dataRow != null) && (dataRow.Table != null) && (dataRow.Table.TableName.ToUpper() == "FABRIC") && (GetFabricID(dataRow) == fabricID))
                {
                    found.Add(treeNode);
                }
                collectFabricTreeNodes(treeNode.Nodes, fabricID, found);
            }
        }

        /// <summary>
        /// The column is found by comparing names with ==, so a column whose name differs only in
        /// case is not used.
        /// </summary>
        public int GetFabricID(System.Data.DataRow dataRow)
        {
            int result = 0;

            Fabrics fabrics = new Fabrics();
            DataColumn column;

            if (dataRow != null)
            {
                foreach (object cloumn in dataRow.Table.Columns)
                {
                    column = (DataColumn)cloumn;
                    if (column.ColumnName == fabrics.FIELD_FABRICID)
                    {
                        result = System.Convert.ToInt32(dataRow[fabrics.FIELD_FABRICID].ToString());
                        break;
                    }
                }
            }
            fabrics = null;
            return result;
        }

        /// <summary>
        /// Mirrors findTreeNode_CategoryItem, using the fabric id column.
        /// </summary>
        private TreeNode findTreeNode_Fabric(TreeNode node, string tableName, int parentid, System.Data.DataRow dataRow)
        {
            TreeNode currentTreeNode = null;
            Fabrics fabrics = new Fabrics();
            if (dataRow.Table.Columns.Contains(fabrics.FIELD_FABRICID))
            {
                if (isNumber(dataRow[fabrics.FIELD_FABRICID].ToString()))
                {
                    if (Convert.ToInt32(dataRow[fabrics.FIELD_FABRICID].ToString()) == parentid)
                    {
                        currentTreeNode = node;
                    }
                    else
                    {
                        currentTreeNode = FindTreeNode(node.Nodes, tableName, parentid);
                    }
                }
                else
                {
                    currentTreeNode = FindTreeNode(node.Nodes, tableName, parentid);
                }
            }
            fabrics = null;
            return currentTreeNode;
        }



        public string GetCategoryItemDisplayName(int categoryItemID)
        {
            string displayName = "";
            if (categoryItemID != 0)
            {
                QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.CategoryItems
                    categoryItems = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.CategoryItems();

                // Fills the shared category items cache from the Fabrics category when it is
                // empty.
                if (categoryItemsDataTable == null)
                {
                    categoryItemsDataTable = GetCategoryItemsDataTable();
                }


                DataRow categoryItemRow = categoryItems.Find(categoryItemsDataTable, categoryItemID);
                if (categoryItemRow != null)
                {
                    displayName = categoryItemRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString();
                }
                else
                {
                    //didn't find it probably new
                    //reload data table and try again
                    categoryItemsDataTable = GetCategoryItemsDataTable();

                    categoryItemRow = categoryItems.Find(categoryItemsDataTable, categoryItemID);
                    if (categoryItemRow != null)
                    {
                        displayName = categoryItemRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString();
                    }
                }
                categoryItems = null;
                categoryItemRow = null;
            }
            return displayName;
        }

        /// <summary>
        /// Returns "" for id 0 or an unknown manufacturer.
        /// </summary>
        public string GetManufacturerName(int manufacturerID)
        {
            string manufacturerName = "";
            if (manufacturerID != 0)
            {
                Manufacturers manufacturers = new Manufacturers();

                // Nothing is cached here; each call uses a new Manufacturers object to find the
                // row.
                DataRow manufacturerRow = manufacturers.Find(manufacturerID);
                if (manufacturerRow != null)
                {
                    manufacturerName = manufacturerRow[manufacturers.FIELD_MANUFACTURERNAME].ToString();
                }
                manufacturers = null;
                manufacturerRow = null;
            }
            return manufacturerName;
        }

        /// <summary>
        /// Copies the non-null entries in their original order, so [a, null, b] becomes [a, b].
        /// Returns null rather than an empty array when there are none.
        /// </summary>
        public TreeNode[] CleanTreeNode(TreeNode[] treeNodes)
        {
            TreeNode[] foundTreeNodes = null;

            int count = getTreeNodeCount(treeNodes);

            if (count > 0)
            {
                foundTreeNodes = new TreeNode[count];

                int index = 0;

                foreach (TreeNode treeNode in treeNodes)
                {
                    if (treeNode != null)
                    {
                        foundTreeNodes[index] = treeNode;
                        index++;
                    }
                }
            }

            return foundTreeNodes; 
        }

        /// <summary>
        /// Counts the non-null entries; a null or empty array gives 0.
        /// </summary>
        private int getTreeNodeCount(TreeNode[] treeNodes)
        {
            int count = 0;
            if ((treeNodes != null) && (treeNodes.Length > 0))
            {
                foreach (TreeNode treeNode in treeNodes)
                {
                    if (treeNode != null)
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        private int getTreeNodeCount(TreeNodeCollection treeNodes)
        {
            int count = 0;
            
            foreach (TreeNode node in treeNodes)
            {
                if (node != null)
                {
                    count++;
                    foreach (TreeNode childNode in node.Nodes)
                    {
                        count += getTreeNodeCount(childNode.Nodes);
                    }
                }
            }
            return count;
        }



        /// <summary>
        /// Same rule as GetFabricID, but for the inventory category-item column.
        /// </summary>
        public int GetFabricCategoryItemID(System.Data.DataRow dataRow)
        {
            int result = 0;

            MyInventoryFabrics myFabrics = new MyInventoryFabrics ();
            DataColumn column;

            if (dataRow != null)
            {
                foreach (object cloumn in dataRow.Table.Columns)
                {
                    column = (DataColumn)cloumn;
                    if (column.ColumnName == myFabrics.FIELD_MYINVENTORYFABRICCATEGORYITEMID)
                    {
                        result = System.Convert.ToInt32(dataRow[myFabrics.FIELD_MYINVENTORYFABRICCATEGORYITEMID].ToString());
                        break;
                    }
                }
            }
            myFabrics = null;
            return result;
        }

        /// <summary>
        /// When the limit check fails, the message is shown and the result becomes
        /// DisplayRowLimitExceededMessage's return value, which is true.
        /// </summary>
        public bool AddRowPermitted(int rowLimit)
        {
            bool permitted = IsAddRowPermitted(rowLimit);
            if (!permitted)
            {
                //show row limit exceeded message
                permitted = DisplayRowLimitExceededMessage();
            }
            return permitted;
        }

        /// <summary>
        /// Only restricts trial mode on the Fabric chart with a nonzero limit, and only once the
        /// count exceeds the limit. With a limit of 50, 50 rows are still allowed and 51 are not. A
        /// limit of 0 means no limit.
        /// </summary>
        public bool IsAddRowPermitted(int rowLimit)
        {
            bool permitted = true;
            if (rowLimit != 0)
            {
                if (currentModule != null)
                {
                    if (currentModule.currentMode == easyModule.Mode.Trial)
                    {
                        if (currentChartType == ChartTypes.Fabric)
                        {
                            if (dataTable != null)
                            {
                                if (dataTable.Rows.Count > rowLimit)
                                {
                                    permitted = false;
                                }
                            }
                        }
                    }
                }
            }
            return permitted;
        }

        /// <summary>
        /// The text comes from the module config and is "" without one; the box has no owner and
        /// always reports true.
        /// </summary>
        public bool DisplayRowLimitExceededMessage()
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

            string rowLimitExceededMessage = "";

            if (currentModule != null)
            {
                if (currentModule.moduleConfig_Module != null)
                {
                    rowLimitExceededMessage = currentModule.moduleConfig_Module.RowLimit_Message;
                }
            }

            string caption = "Row Limit Exceeded";
            commonFormFunctions.MsgBox(null, rowLimitExceededMessage, caption, MessageBoxButtons.OK);

            commonFormFunctions = null;

            return true;
        }



        /// <summary>
        /// Number of times FindNextTreeNode has wrapped back to the first root. That method only
        /// increments it, so another wrap needs it set back below maxSearchLoopCount.
        /// </summary>
        public int searchLoopCount = 0;

        /// <summary>
        /// With the value 1, a search that reaches the end restarts from the top once and then
        /// gives up.
        /// </summary>
        public int maxSearchLoopCount = 1;

        /// <summary>
        /// Finds the next node after currentTreeNode whose text contains nextNodeName
        /// (case-insensitive) or whose fabric carries a matching keyword. Every node it returns is
        /// recorded in foundTreeNodeNames, wrapped in delimiters, so repeated calls move forward
        /// through the matches instead of returning the same node again. A null currentTreeNode
        /// means the search starts from the first root node.
        /// </summary>
        public TreeNode FindNextTreeNode(TreeNodeCollection nodes, TreeNode currentTreeNode, string nextNodeName)
        {
            TreeNode nextTreeNode = null;
            bool found = false;
            if (nodes != null)
            {
                if (currentTreeNode == null)
                {
                    if (nodes.Count > 0)
                    {
                        currentTreeNode = nodes[0];
                    }
                }
                // Only the top-level collection is walked here. Roots before the starting node are
                // skipped, and the starting root itself is tested once it is reached.
                for (int i = 0; i < nodes.Count; i++)
                {
                    TreeNode treeNode = nodes[i];
                    if(!found && treeNode == currentTreeNode)
                    {
                        found = true;
                    }
                    if (found)
                    {
                        // A text match is recorded with its original case. If the name is already
                        // recorded, the loop moves on to the next root without searching below
                        // that one.
                        if (treeNode.Text.ToLower().IndexOf(nextNodeName.ToLower()) != -1)
                        {
                            if (foundTreeNodeNames.IndexOf(delimiter + treeNode.Text + delimiter) == -1)
                            {
                                foundTreeNodeNames = foundTreeNodeNames + delimiter + treeNode.Text + delimiter;
                                nextTreeNode = treeNode;
                                break;
                            }
                        }
                        else
                        {
                            bool hasKeyword;
                            hasKeyword = this.hasKeyword(treeNode, nextNodeName);
                            if (hasKeyword)
                            {
                                nextTreeNode = treeNode;
                            }
                            else
                            {
                                // When neither the text nor a keyword matches, the root's subtree
                                // is searched for an unrecorded match other than currentTreeNode.
                                nextTreeNode = FindTreeNode(currentTreeNode, treeNode, nextNodeName);
                            }
                            if (nextTreeNode != null)
                            {
                                foundTreeNodeNames = foundTreeNodeNames + delimiter + nextTreeNode.Text + delimiter;
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (treeNode == currentTreeNode)
                        {
                            i--;
                            found = true;
                        }
                        else
                        {
                            // When currentTreeNode is a direct child of this root, i-- makes the
                            // loop visit the same root again with found set, so the search resumes
                            // inside it. A deeper current node is not recognized here.
                            foreach (TreeNode childNode in treeNode.Nodes)
                            {
                                if (childNode == currentTreeNode)
                                {
                                    i--;
                                    found = true;
                                    break;
                                }
                            }
                        }

                    }
                }
            }
            // With no match, the recorded names are cleared and the search restarts from the first
            // root, as long as searchLoopCount is below maxSearchLoopCount.
            if (nextTreeNode == null)
            {
                if (searchLoopCount < maxSearchLoopCount)
                {
                    foundTreeNodeNames = "";
                    searchLoopCount = searchLoopCount + 1;
                    nextTreeNode = FindNextTreeNode(nodes, null, nextNodeName);
                }
            }
            return nextTreeNode;
        }
	}
}
