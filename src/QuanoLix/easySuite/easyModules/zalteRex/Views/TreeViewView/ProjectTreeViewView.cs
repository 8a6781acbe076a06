/*
 * Shows projects in a tree alongside the category item rows that group them, and edits them. Each
 * constructor stores the status bar and module, builds a ProjectTreeViewController and gets its
 * chart type ID before the tree and tooltip are set up. Load calls InitializeVariables to map the
 * generic column names onto the project fields, loads the project and category item tables, and
 * builds a filtered DataView before reloading the tree. AddRow and DeleteTreeNode change those
 * tables and record undo entries through the controller. ApplyFilter rebuilds the row filter for a
 * parent ID, and the remaining methods set menu states, the status bar text and the delete
 * confirmation text.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

using System.Windows.Forms;

using System.Resources;


using QuanoLix.easySuite.easyModules.zalteRex.Controllers.TreeViewController;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;

//Logging

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.TreeViewView
{
    /// <summary>
    /// Specialises the shared tree view for projects; the fields and helpers it uses, such as
    /// dataTable, rowFilter and Reload, come from the base class.
    /// </summary>
    public class ProjectTreeViewView : TreeViewView.ITreeViewView
    {
        #region Class Constructors

        private const string MODULENAME = "ProjectTreeViewView.cs";
 
        /// <summary>
        /// CurrentChartType is set before the controller is built and asked for its chart type ID,
        /// and both happen before InitializeTreeViewView runs.
        /// </summary>
        public ProjectTreeViewView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
            : base()
        {
            InitializeComponent();

            CurrentChartType = ITreeViewView.ChartTypes.AvailableProjects;

            suiteStatusBar = suitestatusbar;

            currentModule = currentmodule;

            treeViewController = new ProjectTreeViewController(tableName, suitestatusbar, currentmodule);
            treeViewController.SetChartTypeID();

            InitializeTreeViewView();

            InitializeToolTip();
        }

        /// <summary>
        /// Same setup as the first constructor, but the MDI parent form is also kept in mdiParent
        /// and handed on to the controller.
        /// </summary>
        public ProjectTreeViewView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiparent)
            : base()
        {
            InitializeComponent();

            CurrentChartType = ITreeViewView.ChartTypes.AvailableProjects;

            suiteStatusBar = suitestatusbar;

            currentModule = currentmodule;

            mdiParent = mdiparent;

            treeViewController = new ProjectTreeViewController(tableName, suitestatusbar, currentmodule, mdiParent);
            treeViewController.SetChartTypeID();

            InitializeTreeViewView();

            InitializeToolTip();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns an empty string when no node is current; otherwise returns the current node's
        /// text after display formatting, whether the node is a project or a category.
        /// </summary>
        public string CurrentProjectName
        {
            get
            {
                string currentcategoryname = "";
                if (CurrentTreeNode != null)
                {
                    CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
                    if (CurrentTreeNode != null)
                    {
                        currentcategoryname = commonFormatFunctions.FormatStringForDisplay(CurrentTreeNode.Text);
                    }

                    commonFormatFunctions = null;
                }

                return currentcategoryname;
            }
        }
  
        #endregion

        #region Load

        /// <summary>
        /// InitializeVariables must run first, because the column names used by the filter below
        /// are only set there.
        /// </summary>
        public override void Load()
        {
            InitializeVariables();

            Projects projects = new Projects();
            dataTable = projects.Load();
            dataTable.TableName = projects.TABLE_NAME;
            TableName = projects.TABLE_NAME;

            CategoryItems categoryItems = new CategoryItems();
            parentDataTable = categoryItems.Load();
            parentDataTable.TableName = categoryItems.TABLE_NAME;

            // An empty sort string leaves the view in the table's own row order.
            sort = "";
            // The parent clause is only added when a parent is chosen (a nonzero ID) and the
            // project table actually has a parent column.
            if (CurrentParentID != 0)
            {
                if (dataTable.Columns.Contains(COLUMNNAME_PARENTID))
                {
                    // With a parent ID of 7 the clause reads Convert(<parent column>,
                    // 'System.Int32') = 7; the Convert call lets the comparison work whatever type
                    // the column holds.
                    rowFilter = "Convert(" + COLUMNNAME_PARENTID + ", '" + "System.Int32" + "') = " + CurrentParentID;
                }
            }

            // Rows flagged as deleted in the data are hidden. The flag is separate from the
            // DataRow's own deleted state, which CurrentRows below already excludes.
            if (dataTable.Columns.Contains(COLUMNNAME_ISDELETED))
            {
                // The two clauses are joined with "and" only when a parent clause exists, so a
                // lone deleted-flag clause has no leading "and".
                if (!string.IsNullOrEmpty(rowFilter))
                {
                    rowFilter = rowFilter + " and ";
                }
                rowFilter = rowFilter + "Convert(" + COLUMNNAME_ISDELETED + ", '" + "System.Boolean" + "') = false";
            }

            CurrentDataView = new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);

            // New rows go through AddRow, which turns AllowNew on only for the length of the add.
            SetAllowNew(false);

            this.AllowDrop = true;

            this.Dock = DockStyle.Fill;

            if (currentModule != null) { this.ContextMenu = currentModule.ContextMenu; }

            // After the tree is rebuilt, the current node is expanded and then selected again by
            // its text.
            Reload();
            TreeNode currenttreenode = GetCurrentTreeNode();
            if (currenttreenode != null)
                currenttreenode.Expand();
            if (currenttreenode != null)
                SetCurrentTreeNode(currenttreenode.Text);

            ScrollToRow(0);

            categoryItems = null;
            projects = null;
        }

        /// <summary>
        /// Points the generic column names at project fields. ID, row ID and project ID all use the
        /// same project ID field, and name and display name both use the project name.
        /// </summary>
        public override void InitializeVariables()
        {
            Projects projects;

            if (treeViewController != null)
                treeViewController.InitializeCategoryInfo();

            projects = new Projects();

            COLUMNNAME_PROJECTID = projects.FIELD_PROJECTID;
            COLUMNNAME_ID = projects.FIELD_PROJECTID;
            COLUMNNAME_ROWID = projects.FIELD_PROJECTID;
            COLUMNNAME_NAME = projects.FIELD_PROJECTNAME;
            COLUMNNAME_DISPLAYNAME = projects.FIELD_PROJECTNAME;
            COLUMNNAME_DESCRIPTION = projects.FIELD_PROJECTDESCRIPTION;
            COLUMNNAME_ISDELETED = projects.FIELD_PROJECTISDELETED;

            if (treeViewController != null)
                treeViewController.SetProgramDirectory();

            // Enum.Parse throws if CurrentEditionTypeName does not name an EditionType member.
            CurrentEditionType = (ITreeViewView.EditionType)Enum.Parse(typeof(ITreeViewView.EditionType), CurrentEditionTypeName);
            
            CurrentIDFieldName = projects.FIELD_PROJECTID;
            // Projects are treated as the top level here, so no parent or grandparent ID field
            // names are set.
            CurrentParentIDFieldName = "";
            CurrentGrandparentIDFieldName = "";

            projects = null;
        }
  
        #endregion

        #region Interface Methods

        #region resizeView

        /// <summary>
        /// Docking is turned off first, because a filled dock would override the explicit location
        /// and size set below.
        /// </summary>
        public override void resizeTreeViewView(int containerWidth, int containerHeight, int top)
        {
            this.Dock = DockStyle.None;

            Point newtreeviewLocation = new Point(0, top);
            // Location and Size are only assigned when they differ, which avoids extra layout and
            // resize work on repeated calls.
            if (this.Location != newtreeviewLocation)
            {
                this.Location = newtreeviewLocation;
            }

            // Left is already 0 at this point, so with a container of 800 by 600 and a top of 30
            // the size becomes 796 by 570.
            Size newtreeviewSize = new Size(containerWidth - 4 - this.Left, containerHeight - top);
            if (this.Size != newtreeviewSize)
            {
                this.Size = newtreeviewSize;
            }
        }

        #endregion

        #region Data Table Methods

        /// <summary>
        /// Appends a project row to dataTable and then places and selects it. A rowIndex of -1
        /// means the new row stays last; any other index moves it there from the end.
        /// </summary>
        public override void AddRow(int rowIndex, string name, string description, int ratingid, string imagefilename, string embeddedimage)
        {
            Projects projects = new Projects();

            bool result;
            string currentdata;
            string undodata;

            if (CurrentDataView != null)
            {
                // The view must accept new rows while projects.Add writes into its table, and it
                // is closed again straight after.
                CurrentDataView.AllowNew = true;

                result = projects.Add(dataTable, name, description, ratingid, imagefilename, embeddedimage);

                if (rowIndex == -1)
                {
                    // With five rows after the add, a rowIndex of -1 becomes 4.
                    rowIndex = CurrentDataView.Table.Rows.Count - 1; // Since it is an asynchronous call get value of the last row
                }
                else
                {
                    // With five rows after the add and a rowIndex of 2, the new row moves from
                    // position 4 to position 2.
                    MoveRow(CurrentDataView.Table.Rows.Count - 1, rowIndex);
                }

                CurrentDataView.AllowNew = false;
            }

            SetCurrentRow(rowIndex);

            IsDirty = true;

            EnableMenuItems();

            // The same snapshot of metadata plus the selected nodes' data is stored as both the
            // redo and the undo data for the add.
            currentdata = getUndoMetaData() + getUndoDataForSelectedTreeNodes();
            undodata = currentdata;

            if (treeViewController != null)
                treeViewController.AddToUndoRedoList(undoRedo_ActionIndex_AddRow, currentdata, undodata);

            projects = null;
        }

        #endregion

        #region DeleteTreeNode

        /// <summary>
        /// Removes every selected node from the tree and removes its backing row from the project
        /// or category item table, then records one undo entry for all of them.
        /// </summary>
        public override void DeleteTreeNode()
        {
            Projects projects = new Projects();
            CategoryItems categories = new CategoryItems();

            string undodata;
            string currentdata;
            // The undo data is taken before the nodes are removed, so it still describes them.
            undodata = getUndoDataForSelectedTreeNodes();
            setCurrentSelectedTreeNodes();

            if (CurrentSelectedTreeNodes != null)
            {
                TreeNode currenttreenode;
                DataRow datarow;
                string tablename;

                int numtreenodesselected = CurrentSelectedTreeNodes.Length;
                int treenodenum = numtreenodesselected - 1;
                // The loop walks the selection from the last node to the first.
                while (treenodenum >= 0)
                {
                    currenttreenode = CurrentSelectedTreeNodes[treenodenum];
                    if (Nodes != null) Nodes.Remove(currenttreenode);

                    // Each node's Tag holds its DataRow, and the row's table name decides which
                    // table the row is removed from. Rows from any other table are left alone.
                    datarow = (DataRow)currenttreenode.Tag;
                    if (datarow != null)
                    {
                        // The table name is upper-cased so the case labels match whatever casing
                        // the table name uses.
                        tablename = datarow.Table.TableName.ToUpper();
                        switch (tablename)
                        {
                            case "PROJECT":
                                projects.Remove(dataTable, Convert.ToInt32(datarow[projects.FIELD_PROJECTID].ToString())); break;
                            case "CATEGORYITEM":
                                categories.Remove(parentDataTable, Convert.ToInt32(datarow[categories.FIELD_CATEGORYITEMID].ToString())); break;
                        }
                    }
                    treenodenum--;
                }

                // An undo entry is only added when the selection produced undo data.
                if (undodata != "")
                {
                    undodata = getUndoMetaData() + undodata;

                    currentdata = undodata;

                    if (treeViewController != null)
                        treeViewController.AddToUndoRedoList(undoRedo_ActionIndex_DeleteRow, undodata, currentdata);
                }

                IsDirty = true;

                // The first remaining top-level node becomes selected, so the selection does not
                // stay on a removed node.
                if (Nodes != null)
                {
                    if (Nodes.Count > 0)
                    {
                        SelectedNode = Nodes[0];
                    }
                }

                EnableMenuItems();
            }
        }

        #endregion

        #region SetStatusBar Method

        public override void SetStatusBar()
        {
            // The status bar panel shows an empty string when no node is current.
            string statusbarstring = CurrentProjectName;
            if (suiteStatusBar != null) { suiteStatusBar.UpdateCurrentChildPanel(statusbarstring); }
        }

        #endregion

        #region Apply Filter

        /// <summary>
        /// Makes id the current parent and refilters the project view to that parent's rows that
        /// are not flagged deleted. An id of 0 shows all such rows.
        /// </summary>
        public override void ApplyFilter(int id)
        {
            Categories categories = new Categories();
            Projects projects = new Projects();

            CurrentParentID = id;
            // The display name is only updated when the ID is found in the category item table;
            // otherwise the previous name remains.
            DataRow categoryitem = categories.Find(parentDataTable, CurrentParentID);
            if (categoryitem != null)
            {
                CurrentParentDisplayName = commonFormatFunctions.FormatStringForDisplay(categoryitem[categories.FIELD_CATEGORYNAME].ToString());
            }

            categoryitem = null;

            // Unlike Load, the filter is rebuilt from empty here, and the deleted clause is always
            // appended. With an id of 0 it reads only Convert(<deleted field>, 'System.Boolean') =
            // false.
            rowFilter = "";
            if ((CurrentParentID != 0) && dataTable.Columns.Contains(COLUMNNAME_PARENTID))
            {
                rowFilter = "Convert(" + COLUMNNAME_PARENTID + ", '" + "System.Int32" + "') = " + CurrentParentID + " and ";
            }
            rowFilter = rowFilter + "Convert(" + projects.FIELD_PROJECTISDELETED +
                            ", '" + "System.Boolean" + "') = false";

            if (CurrentDataView != null)
            {
                // Assigning RowFilter to the existing view refilters it in place rather than
                // creating a new view.
                CurrentDataView.RowFilter = rowFilter;
            }

            if (Nodes != null)
            {
                if (Nodes.Count > 0)
                {
                    SelectedNode = Nodes[0];
                    ScrollToRow(0);
                    SetStatusBar();
                }
            }

            categories = null;
            projects = null;
        }

        #endregion

        #region Enable/Disable Menus

        /// <summary>
        /// Works out the tool menu states from the tree's contents and the current node's type,
        /// then hands all fourteen flags to the module. Refresh, find and go-to are always off, and
        /// replace, edit and visible are always on.
        /// </summary>
        public override void EnableMenuItems_Tools()
        {
            EnableMenuItems_Tools_SystemTables();

            bool editmenuitem = true;
            bool newmenuitem = true;

            bool automatemenuitem = true;
            bool visiblemenuitem = true;

            bool quickfindmenuitem = true;
            bool filtermenuitem = true;
            bool togglefiltermenuitem = true;

            bool addmenuitem = false;
            bool deletemenuitem = true;
            bool refreshmenuitem = false;
            bool findmenuitem = false;
            bool replacemenuitem = true;
            bool gotomenuitem = false;

            bool searchmenuitem = true;

            // When Nodes is null, or nodes exist but none is current, the defaults above are
            // passed unchanged.
            if (Nodes != null)
            {
                // An empty tree turns off everything that needs a node, including delete and
                // search.
                if (Nodes.Count == 0)
                {
                    newmenuitem = false;
                    automatemenuitem = false;

                    quickfindmenuitem = false;
                    filtermenuitem = false;
                    togglefiltermenuitem = false;

                    addmenuitem = false;
                    deletemenuitem = false;
                    searchmenuitem = false;
                }
                else if (CurrentTreeNode != null)
                {
                    // A category node allows New and Automate but no filtering. A project node is
                    // the reverse and also enables Add.
                    if (CurrentTreeNodeType == ITreeViewView.TreeNodeTypes.Category)
                    {
                        editmenuitem = true;
                        newmenuitem = true;
                        automatemenuitem = true;
                        visiblemenuitem = true;

                        quickfindmenuitem = false;
                        filtermenuitem = false;
                        togglefiltermenuitem = false;

                        addmenuitem = false;
                    }
                    else if (CurrentTreeNodeType == ITreeViewView.TreeNodeTypes.Project)
                    {
                        editmenuitem = true;
                        newmenuitem = false;
                        automatemenuitem = false;
                        visiblemenuitem = true;

                        quickfindmenuitem = true;
                        filtermenuitem = true;
                        togglefiltermenuitem = true;
                        addmenuitem = true;
                    }
                }
            }


            if (currentModule != null)
            {
                currentModule.EnableMenuItems_Tools(editmenuitem, newmenuitem,
                    automatemenuitem, visiblemenuitem, 
                    quickfindmenuitem, filtermenuitem, togglefiltermenuitem, 
                    addmenuitem, deletemenuitem, refreshmenuitem, 
                    findmenuitem, replacemenuitem, gotomenuitem, searchmenuitem);
            }
        }

        #endregion

        #region delete

        /// <summary>
        /// Builds the delete confirmation from the current selection. Up to two nodes are named one
        /// by one, while more than two are counted and described by type.
        /// </summary>
        public override string GetDeleteMessage()
        {
            Projects projects = new Projects();

            string andstring = " and the ";
            string message = "";
            string objecttype = " Project";
            bool foundcategory = false;
            bool foundproject = false;

            setCurrentSelectedTreeNodes();
            if (CurrentSelectedTreeNodes != null)
            {
                int numtreenodesselected = CurrentSelectedTreeNodes.Length;
                // Three or more nodes give text such as " these 5", and the type text starts as "
                // Categories and Projects" before being narrowed by the rows found.
                if (numtreenodesselected > 2)
                {
                    message = " these " + numtreenodesselected;
                    objecttype = " Categories and Projects";

                    int selectednum = numtreenodesselected - 1;
                    while (selectednum >= 0)
                    {
                        DataRow datarow = (DataRow)CurrentSelectedTreeNodes[selectednum].Tag;
                        if (datarow != null)
                        {
                            string tablename = datarow.Table.TableName;
                            // The table name minus its last character is searched for in the
                            // current type text, and a table whose stem already appears there is
                            // not counted again.
                            if (objecttype.ToLower().IndexOf(tablename.Substring(0, tablename.Length - 1).ToLower()) == -1)
                            {
                                switch (tablename.ToLower())
                                {
                                    case "categoryitem":
                                        foundcategory = true;
                                        break;
                                    case "project":
                                        foundproject = true;
                                        break;
                                }
                            }
                            if (foundcategory)
                            {
                                if (foundproject == false)
                                {
                                    objecttype = " Categories";
                                }
                            }
                            else
                            {
                                if (foundproject)
                                {
                                    objecttype = " Projects";
                                }
                            }
                        }
                        selectednum--;
                    }
                }
                else
                {
                    // The type text starts empty here, so the first recognised row always counts.
                    objecttype = "";
                    int selectednum = numtreenodesselected - 1;
                    while (selectednum >= 0)
                    {
                        DataRow datarow = null;
                        // A node in the selection may be null, so the Tag is only read when one is
                        // present.
                        if ((CurrentSelectedTreeNodes != null) && (CurrentSelectedTreeNodes.Length > 0) && (CurrentSelectedTreeNodes[selectednum] != null))
                            datarow = (DataRow)CurrentSelectedTreeNodes[selectednum].Tag;
                        if (datarow != null)
                        {
                            string tablename = datarow.Table.TableName;
                            if (objecttype.ToLower().IndexOf(tablename.Substring(0, tablename.Length - 1).ToLower()) == -1)
                            {
                                switch (tablename.ToLower())
                                {
                                    case "categoryitem":
                                        foundcategory = true;
                                        break;
                                    case "project":
                                        foundproject = true;
                                        break;
                                }
                            }

                            if (foundcategory)
                            {
                                if (foundproject == false)
                                {
                                    if (numtreenodesselected > 1)
                                    {
                                        // With two nodes, the first category seen gives "
                                        // Category", and a second one turns it into " Categories".
                                        if (objecttype.IndexOf("Category") == -1) { objecttype = " Category"; }
                                        else { objecttype = " Categories"; }
                                    }
                                    else
                                    {
                                        objecttype = " Category";
                                    }
                                }
                            }
                            else
                            {
                                if (foundproject)
                                {
                                    if (numtreenodesselected > 1)
                                    {
                                        if (objecttype.IndexOf("Project") == -1) { objecttype = " Project"; }
                                        else { objecttype = " Projects"; }
                                    }
                                    else
                                    {
                                        objecttype = " Project";
                                    }
                                }
                            }
                        }

                        // Each name is prefixed with andstring, giving for two nodes
                        // " and the B and the A", in reverse selection order.
                        message = message + andstring + CurrentSelectedTreeNodes[selectednum].Text.Trim();
                        // Moving backwards through the selection is why the names end up in
                        // reverse order in the message.
                        selectednum--;
                    }

                    // When no selected row was recognised, the type falls back to " Project".
                    if (objecttype == "") { objecttype = " Project"; }

                    if (message != "")
                    {
                        // Cutting the leading " and" keeps the space before the remaining text.
                        // For example, " and the Alpha" becomes " the Alpha".
                        if (message.StartsWith(andstring)) { message = message.Substring(" and".Length); }
                    }
                }
            }

            // For a single row from a table named Project with the text Alpha, this gives "Are you
            // sure you want to delete the Alpha Project?". With nothing selected it gives "Are you
            // sure you want to delete Project?".
            string deletemsg = "Are you sure you want to delete" + message + objecttype + "?";

            projects = null;

            return deletemsg;
        }
        #endregion 

        #endregion 
 
    }
}
