/*
 * Runs the side panel for the "Available Projects" list. It lays out a title, a Find box and Add,
 * Edit and Delete buttons, and keeps them in step with a tree view, a data grid, the status bar
 * and the module's File, Edit and Tools menus. Each constructor stores whichever tree view, grid,
 * status bar, module and parent form it is given, builds an AvailableProjectsInfoPanelController
 * from the same status bar, module and form, and then loads the category items table, so those
 * fields must be set before InitializeData runs. InitializePanel stacks the sub-panels top to
 * bottom, placing each from the bottom edge of the one above, and the ResizePanel overloads
 * recompute their sizes. The event handlers send find-box input to the tree view, combo box
 * choices to the grid filter, and deletes to the Projects or CategoryItems store, followed by
 * chart closing and panel reloads; the menu methods compute on/off flags and pass them to the
 * module's menu utilities.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel; 
using System.Drawing; 
using System.Data;
using System.Windows.Forms; 

using QuanoLix.easySuite.easyModules.zalteRex.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.DatagridView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.ImageViewerView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.LinksView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.PictureView; 
using QuanoLix.easySuite.easyModules.zalteRex.Views.TreeViewView; 
using QuanoLix.easySuite.Views.StatusBarView; 

using QuanoLix.easySuite.Controllers.CommonFunctions; 

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.InfoPanelView {
    /// <summary>
    /// Derives from IInfoPanelView and overrides its members. The controls, margins and shared
    /// fields used here, such as currentTreeViewView, currentDatagridView, categoryItemsDataTable
    /// and infoPanelController, are inherited from that base, and this class adds only a module
    /// name and the chosen category item's display name.
    /// </summary>
    public class AvailableProjectsInfoPanelView : IInfoPanelView {

        #region AvailableProjectsInfoPanel (Code Section)

        //Private Variables
        private const string MODULENAME = "AvailableProjectsInfoPanelView.cs";

        /// <summary>
        /// Display name of the category item last picked in the combo box. It is empty until a pick
        /// is made, keeps its last value when the combo box has no selection, and feeds both the
        /// wait-cursor message and the status bar text built in SetStatusBar.
        /// </summary>
        private string CurrentCategoryItemDisplayName = "";

        #endregion

        #region AvailableProjectsInfoPanelView Constructor (Function Section)
        /// <summary>
        /// With no tree view, InitializeData cannot borrow the tree view's table, so the data is
        /// loaded through CategoryItems using the projects category ID obtained from the
        /// controller.
        /// </summary>
        public AvailableProjectsInfoPanelView() {
            //Variable Initializations
            infoPanelController = new AvailableProjectsInfoPanelController();
            InitializeData();
        }

        /// <summary>
        /// Used when the panel sits beside a data grid; that grid is what
        /// comboBox_SelectedIndexChanged filters and what the thread and match buttons act on.
        /// </summary>
        public AvailableProjectsInfoPanelView(IDatagridView currentdatagrid, SuiteStatusBar suitestatusbar) {
            //Variable Initializations
            currentDatagridView = currentdatagrid;
            suiteStatusBar = suitestatusbar;
            infoPanelController = new AvailableProjectsInfoPanelController(suitestatusbar);
            InitializeData();
        }

        /// <summary>
        /// Same as the grid overload, also storing the parent form and passing it on to the
        /// controller.
        /// </summary>
        public AvailableProjectsInfoPanelView(IDatagridView currentdatagrid, SuiteStatusBar suitestatusbar, Form mdiparent) {
            //Variable Initializations
            currentDatagridView = currentdatagrid;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            infoPanelController = new AvailableProjectsInfoPanelController(suitestatusbar, mdiparent);
            InitializeData();
        }

        /// <summary>
        /// currentTreeViewView must be set before InitializeData, which then takes the tree view's
        /// categoryItemsDataTable and categoriesDataTable instead of loading them. Only this
        /// overload stores a module, which FindBox_TextChanged requires before it searches and
        /// which the delete handler uses to close and reload charts.
        /// </summary>
        public AvailableProjectsInfoPanelView(ITreeViewView currenttreeview, SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiparent) {
            //Variable Initializations
            currentTreeViewView = currenttreeview;
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            mdiParent = mdiparent;
            infoPanelController = new AvailableProjectsInfoPanelController(suitestatusbar, currentmodule, mdiparent);
            InitializeData();
        }

        #endregion

        #region Initialize Panel (Function Section)

        /// <summary>
        /// Order matters: the chart information panel gets its height first, the filters panel is
        /// placed below it, and the buttons panel below the filters, each reading the previous
        /// panel's Top and Height. InitializeData runs again here, but once the table is loaded it
        /// only reaches InitializeCurrentDataRow.
        /// </summary>
        public override void InitializePanel(int paneltoolbarheight) {
            this.Top = 0;
            panelToolBarHeight = paneltoolbarheight;

            InitializeData();

            InitializeChartInformation();
            InitializePicture();

            InitializeFilters();

            InitializeButtons();
            SetButtonsBounds(0);

            InitializeExpandCollapse();

            InitializeGroupHeadings();

            if (infoPanelController != null) {
                infoPanelController.SetStatusBar();
            }
        }

        /// <summary>
        /// The title is laid out first because the panel's height below is taken from the title's
        /// bounds.
        /// </summary>
        public override void InitializeChartInformation() {
            InitializeChartTitle();
            
            panelChartInformation.Visible = true;
            panelChartInformation.Location = new Point(2, 2);
            // Height is the title's bottom edge plus one margin: with the title at top 2, height
            // 23 and heightMargin 4, the panel is 29 high.
            panelChartInformation.Size = new Size(this.Width, labelChartTitle.Top + labelChartTitle.Height + heightMargin);

            panelChartInformation.BringToFront();
            panelChartInformation.Refresh();
        }

        /// <summary>
        /// The title spans the full control width at a fixed height of 23, and its text is always
        /// the same caption.
        /// </summary>
        public override void InitializeChartTitle() {
            labelChartTitle.Visible = true;

            labelChartTitle.Location = new Point(2, 2);
            labelChartTitle.Size = new Size(this.Width, 23);
            labelChartTitle.Text = "Available Projects";

            labelChartTitle.BringToFront();
            this.Refresh();
        }

        /// <summary>
        /// This panel shows no picture, so the design image panel is hidden.
        /// </summary>
        public override void InitializePicture() {
            panelDesignImage.Visible = false;
        }

        /// <summary>
        /// Places the filters panel one heightMargin below the chart information panel, so
        /// InitializeChartInformation must already have run. The combo box label stays hidden; only
        /// the Find label and box are shown.
        /// </summary>
        public override void InitializeFilters() {
            panelFilteringObjects.Location = new Point(2, panelChartInformation.Top + panelChartInformation.Height + heightMargin);

            labelComboBox.Visible = false;

            // The label sits 2 pixels lower than the box, which starts at heightMargin.
            labelFindBox.Location = new Point(widthMargin, heightMargin + 2);
            labelFindBox.Size = new Size(40, 23);
            labelFindBox.Text = "Find:";
            labelFindBox.Visible = true;
            labelFindBox.BringToFront();

            findBox.Location = new Point(labelFindBox.Left + labelFindBox.Width + widthMargin, heightMargin);
            // The box fills the width to the right of the label, leaving one margin at the edge:
            // with Width 300, widthMargin 5 and a label at left 5 and width 40, the box starts at
            // 50 and is 245 wide.
            findBox.Size = new Size(this.Width - findBox.Left - widthMargin, 23);
            findBox.Visible = true;
            labelFindBox.BringToFront();

            // Height is the box's bottom edge plus two margins: a box at top 4 with height 23 and
            // heightMargin 4 gives 35.
            panelFilteringObjects.Size = new Size(this.Width, findBox.Top + findBox.Height + heightMargin * 2);
            panelFilteringObjects.Visible = true;
        }

        /// <summary>
        /// Fills the combo box through the controller; nothing happens when there is no controller.
        /// </summary>
        public override void InitializeComboBox() {
            if (infoPanelController != null) {
                infoPanelController.LoadComboBox(comboBox);
            }
        }

        /// <summary>
        /// Shows Add, Edit and Delete in a row, each placed one widthMargin to the right of the
        /// previous button's right edge.
        /// </summary>
        public override void InitializeButtons() {
            buttonAdd.Visible = true;
            buttonEdit.Visible = true;
            buttonDelete.Visible = true;
            
            buttonAdd.Location = new Point(widthMargin, heightMargin);
            buttonEdit.Location = new Point(buttonAdd.Left + buttonAdd.Width + widthMargin, heightMargin);
            buttonDelete.Location = new Point(buttonEdit.Left + buttonEdit.Width + widthMargin, heightMargin);
            
            enableAddThreadButtons(true, true);
           
            // Goes one margin below the filters panel, so InitializeFilters must have run first.
            panelButtons.Location = new Point(2, panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin);
            // Height is the Add button's bottom edge plus two margins.
            panelButtons.Size = new Size(this.Width, buttonAdd.Top + buttonAdd.Height + heightMargin * 2);
            panelButtons.BringToFront();
        }

        /// <summary>
        /// This panel has no column headings, so that panel is hidden.
        /// </summary>
        public override void InitializeGroupHeadings() {
            panelGroupColumnHeadings.Visible = false;
        }

        /// <summary>
        /// Takes the table from the tree view when there is one; otherwise it loads the projects
        /// category's items from storage. The load runs only if the table is still null after the
        /// first step, and neither step runs once the table is set, so repeat calls only reach
        /// InitializeCurrentDataRow.
        /// </summary>
        public override void InitializeData() {
            if (categoryItemsDataTable == null) {
                if (currentTreeViewView != null) {
                    categoryItemsDataTable = currentTreeViewView.categoryItemsDataTable;
                }
            }

            if (categoryItemsDataTable == null) {
                // Stays 0 when there is no controller, and LoadByCategory then receives 0.
                int projectsCategoryID = 0;
                if (infoPanelController != null) {
                    // Gives the controller the tree view's categories table when it has none,
                    // before GetProjectsCategoryID is called.
                    if (infoPanelController.categoriesDataTable == null) {
                        if (currentTreeViewView != null) {
                            infoPanelController.categoriesDataTable = currentTreeViewView.categoriesDataTable;
                        }
                    }
                    projectsCategoryID = GetProjectsCategoryID();
                }
                CategoryItems categoryItems = new CategoryItems();
                categoryItemsDataTable = categoryItems.LoadByCategory(projectsCategoryID);
                categoryItems = null;
            }

            InitializeCurrentDataRow();
        }

        #endregion

        #region Event Functions
        /// <summary>
        /// Refreshes the panel and grid, turns the chosen name into a category item ID, filters the
        /// grid to that ID, selects its first row and updates the status bar.
        /// </summary>
        public override void comboBox_SelectedIndexChanged(object sender, EventArgs e) {
            this.Refresh();
            
            if (currentDatagridView != null) {
                currentDatagridView.Refresh();
            }

            if (comboBox.SelectedItem != null) {
                CurrentCategoryItemDisplayName = comboBox.SelectedItem.ToString();
            }

            // The wait cursor names the chosen item while the lookup and filter run; the cursor
            // goes back to default at the end.
            setCursor(Cursors.WaitCursor, "Changing to " + CurrentCategoryItemDisplayName + " ... ");

            int currentID = 0;
            if (infoPanelController != null) {
                // Each single quote is doubled before the lookup, so a name such as Kid's Room is
                // passed as Kid''s Room; without a controller the ID stays 0.
                currentID = infoPanelController.GetCategoryItemIDFromCategoryItemName(CurrentCategoryItemDisplayName.Replace("'", "''"));
            }

            // With no grid attached, only the cursor changes. The filter is applied before
            // CurrentParentID is stored and row 0 is selected.
            if (currentDatagridView != null) {
                currentDatagridView.ApplyFilter(currentID);
                currentDatagridView.CurrentParentID = currentID;
                currentDatagridView.SetCurrentRow(0);
                infoPanelController.SetStatusBar();
            }

            setCursor(Cursors.Default, "");
        }

        /// <summary>
        /// Searches only when the module and its preferences exist. Each change searches onward
        /// from the current tree node for the typed text, and when nothing matches the current node
        /// is selected again.
        /// </summary>
        public override void FindBox_TextChanged(object sender, EventArgs e) {
            if (currentModule != null) {
                if (currentModule.modulePreference != null) {
                    if (findBox.Text != "") {
                        if (currentTreeViewView != null) {
                            if (currentTreeViewView.treeViewController != null) {
                                TreeNode currentFoundTreeNode = currentTreeViewView.treeViewController.FindNextTreeNode(currentTreeViewView.Nodes, currentTreeViewView.CurrentTreeNode, findBox.Text);

                                if (currentFoundTreeNode == null) {
                                    currentFoundTreeNode = currentTreeViewView.CurrentTreeNode;
                                }

                                currentTreeViewView.SetCurrentTreeNode(currentFoundTreeNode);
                            }
                        }
                        // Returns focus to the find box so typing continues there after the tree
                        // selection moves.
                        findBox.Focus();
                    }
                    else {
                        // An emptied box resets the tree view's search state, found names and loop
                        // count, before the next non-empty text is searched.
                        if (currentTreeViewView != null) {
                            currentTreeViewView.foundTreeNodeNames = "";
                            currentTreeViewView.searchLoopCount = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enter looks up the typed project; Ctrl+Y and Ctrl+Z edit the typed text.
        /// </summary>
        public override void FindBox_KeyUp(object sender, KeyEventArgs e) {
            //If the Enter key is pressed, then search for the item in the Find box
            if (e.KeyCode == Keys.Return) {
                // The lookup runs only when the tree view has a charts tree view; otherwise Enter
                // just clears the box.
                if (currentTreeViewView != null) {
                    if (currentTreeViewView.currentChartsTreeViewView != null) {
                        // FindDataRow decides whether the project exists, and when it does,
                        // SetCurrentRow selects it by the same text.
                        DataRow currentFoundDataRow = currentTreeViewView.FindDataRow(findBox.Text);

                        if (currentFoundDataRow == null) {
                            //If the item is not found, then display a message.
                            string strType = "Not Found";
                            string strMessage = "That project does not exist.";

                            infoPanelController.DisplayMessage(strMessage, strType);
                        }
                        else {
                            //If the item is found, then select the row.
                            currentTreeViewView.SetCurrentRow(findBox.Text);
                        }
                    }
                }
                // The box is cleared after every Enter, whether or not a project was found.
                findBox.Text = "";
                findBox.Focus();
            }

            // Control counts as held when Control alone is the static modifier state or when the
            // key event reports Control.
            if (ModifierKeys == Keys.Control || e.Control) {
                if (e.KeyCode == Keys.Y) {
                    if (findBox.Text != "") {
                        // Ctrl+Y repeats the last character, so "ab" becomes "abb"; empty text is
                        // left alone.
                        string strFound = findBox.Text.Substring(findBox.Text.Length - 1, 1);
                        findBox.Text += strFound;
                    }
                }
                if (e.KeyCode == Keys.Z) {
                    string previousfindBoxText = findBox.Text;
                    // Ctrl+Z first tries the text box's own undo. When that leaves the text
                    // unchanged, the last character is dropped instead, so "abc" becomes "ab";
                    // empty text stays empty.
                    findBox.Undo();

                    if (findBox.Text == previousfindBoxText) {
                        if (findBox.Text != "") {
                            findBox.Text = findBox.Text.Substring(0, findBox.Text.Length - 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only moves the grid's current row: to row 0 when CurrentID is 0, then to the row
        /// matching the find box text when FindThreadsEnabled is off and the box is not empty. The
        /// second step needs a module with preferences.
        /// </summary>
        public override void buttonAddThreadToChart_Click(object sender, EventArgs e) {
            if (currentDatagridView != null) {
                if (currentDatagridView.currentChartsDataGrid != null) {
                    //If the current ThreadID is zero (0), then select the first row.
                    if (currentDatagridView.CurrentID == 0) {
                        currentDatagridView.SetCurrentRow(0);
                    }

                    if (currentModule != null) {
                        if (currentModule.modulePreference != null) {
                            if (!currentModule.modulePreference.FindThreadsEnabled) {
                                if (findBox.Text != "") {
                                    currentDatagridView.SetCurrentRow(findBox.Text);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves the current row as buttonAddThreadToChart_Click does, then adds a match at each
        /// selected row of the chart grid, all tied to the grid's CurrentID after those moves.
        /// </summary>
        public override void buttonAddMatchToChart_Click(object sender, EventArgs e) {
            if (currentDatagridView != null) {
                if (currentDatagridView.currentChartsDataGrid != null) {
                    //If the current ThreadID is zero (0), then select the first row.
                    if (currentDatagridView.CurrentID == 0) {
                        currentDatagridView.SetCurrentRow(0);
                    }

                    if (currentModule != null) {
                        if (currentModule.modulePreference != null) {
                            if (!currentModule.modulePreference.FindThreadsEnabled) {
                                if (findBox.Text != "") {
                                    currentDatagridView.SetCurrentRow(findBox.Text);
                                }
                            }
                        }
                    }
                    
                    // Refreshes currentSelectedRowIndexes from the grid's selection before the
                    // indexes are read.
                    currentDatagridView.currentChartsDataGrid.setCurrentSelectedRows();
                    int[] indexes = currentDatagridView.currentChartsDataGrid.currentSelectedRowIndexes;
                    foreach (int index in indexes) {
                        currentDatagridView.currentChartsDataGrid.AddMatch(index, currentDatagridView.CurrentID);
                    }
                }

            }
        }

        /// <summary>
        /// Opens the add form only while the Add button is both enabled and visible.
        /// </summary>
        public override void buttonAdd_Click(object sender, EventArgs e) {
            if (buttonAdd.Enabled && buttonAdd.Visible) {
                bool done = OpenCategoryItemAddEditItemViewForm("Add", null);
            }
        }

        public override void buttonEdit_Click(object sender, EventArgs e) {
            bool success = false;
            // Tools > Edit Category comes here too, and edits the selected category whatever
            // state the button is in (a chart such as My Inventory turns the panel's buttons off).
            if ((buttonEdit.Enabled && buttonEdit.Visible) || sender != buttonEdit) {
                //Get the current data row.
                if (currentTreeViewView != null) {
                    if (currentTreeViewView.CurrentTreeNode != null) {
                        // The selected node's Tag holds the DataRow to edit; a null Tag passes
                        // null to the form, and a Tag of another type throws InvalidCastException
                        // at this cast.
                        success = OpenCategoryItemAddEditItemViewForm("Edit", (DataRow)currentTreeViewView.CurrentTreeNode.Tag);
                    }
                }
            }

            // Menu items and buttons are refreshed only after a successful edit, and only when a
            // grid is attached.
            if (success) {
                if (currentDatagridView != null) {
                    currentDatagridView.EnableMenuItems();
                    EnableEditButtons();
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, deletes the selected tree node's row from the Projects or
        /// CategoryItems store, then resets this panel and closes and reloads the affected charts.
        /// </summary>
        public override void buttonDelete_Click(object sender, EventArgs e) {
            bool success = false;
            int id = 0;
            string name = "";
            
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            string strMessage = "Are you sure you want to delete this category or project?";
            if (currentTreeViewView != null) {
                // When there is a tree view, its own delete message replaces the generic one.
                strMessage = currentTreeViewView.GetDeleteMessage();
            }
            string strTitle = "Confirm Delete";

            DialogResult response;
            response = commonFormFunctions.MsgBox(null, strMessage, strTitle, MessageBoxButtons.YesNo);

            if (response == DialogResult.Yes) {
                setCursor(Cursors.WaitCursor, "Deleting Category ... ");
                
                DataRow currentCategoryDataRow = null;

                if (currentTreeViewView != null) {
                    if (currentTreeViewView.CurrentTreeNode != null) {
                        currentCategoryDataRow = (DataRow)currentTreeViewView.CurrentTreeNode.Tag;
                    }
                }

                if (currentCategoryDataRow != null) {
                    int indexOfCurrentID = 0;

                    // Rows from a table named "project", in any letter case, are deleted as
                    // projects; every other row is treated as a category item.
                    if (currentCategoryDataRow.Table.TableName.ToLower() == "project") {
                        Projects currentProjects = new Projects();
                        // The project ID is read from the row itself. Save runs whatever Remove
                        // returned, and the project's open charts are closed afterwards.
                        indexOfCurrentID = Convert.ToInt32(currentCategoryDataRow[currentProjects.FIELD_PROJECTID].ToString());
                        success = currentProjects.Remove(currentDataTable, indexOfCurrentID);
                        currentProjects.Save();
                        // id is set to 0 in both branches, so CloseChart below receives 0 together
                        // with the deleted entry's trimmed name.
                        id = 0;
                        name = currentCategoryDataRow[currentProjects.FIELD_PROJECTNAME].ToString().Trim();

                        if (currentModule != null) {
                            // The deleted project's form closes, as with Tools > Delete Project.
                            currentModule.CloseDeletedCharts(indexOfCurrentID);
                        }

                        currentProjects = null;
                    }
                    else {
                        CategoryItems currentCategoryItems = new CategoryItems();
                        indexOfCurrentID = Convert.ToInt32(currentCategoryDataRow[currentCategoryItems.FIELD_CATEGORYITEMID].ToString());
                        
                        // Category items are removed from a freshly loaded table of all category
                        // items, not from the tree view's table.
                        DataTable allCategoryItemsDataTable = currentCategoryItems.Load();
                        
                        success = currentCategoryItems.Remove(allCategoryItemsDataTable, indexOfCurrentID);
                        currentCategoryItems.Save();
                        id = 0;
                        name = currentCategoryDataRow[currentCategoryItems.FIELD_CATEGORYITEMNAME].ToString().Trim();

                        if (currentModule != null) {
                            // After the save, the open charts reload their category items.
                            currentModule.ReloadCategoryItemsInOpenCharts();
                        }

                        currentCategoryItems = null;
                    }

                }

                // The cursor goes back to normal whether or not a row was found.
                setCursor(Cursors.Default, "");

                // The follow-up runs only when Remove reported success; a declined confirmation or
                // a node without a row skips it.
                if (success) {
                    if (infoPanelController != null) {
                        infoPanelController.SetCurrentDataRow("");
                    }
                    SetChartInformationData();
                    SetChartInformationDataBounds();
                    // Clears the parent caption that SetChartInformationDataBounds has just set to
                    // "Available Projects".
                    this.Parent.Text = "";

                    if (currentTreeViewView != null) {
                        currentTreeViewView.EnableMenuItems();
                    }

                    EnableEditButtons();

                    if (currentModule != null) {
                        bool success2 = true;
                        bool success3 = true;
                        currentModule.CloseChart(id, name, success2, success3);
                        // The chart for the deleted entry is closed first and the available panel
                        // is reloaded after, so the reloaded list no longer shows the entry; an
                        // open Projects table takes in a project's delete.
                        currentModule.ReloadAvailablePanel();
                        currentModule.ReloadProjectsInOpenCharts();
                    }
                }
            }

            commonFormFunctions = null;
        }

        public override void buttonShowThreads_Click(object sender, EventArgs e) {

        }

        public override void buttonShowVariegated_Click(object sender, EventArgs e) {

        }
        #endregion

        #region Resize Panel (Function Section)

        /// <summary>
        /// Takes the new width, recomputes the chart information, buttons, expand/collapse and
        /// filter bounds, then sizes the panel to end two margins below the expand/collapse panel.
        /// With that panel at top 120, height 30 and heightMargin 4, the control is 158 high. The
        /// sub-panels are then raised in top-to-bottom order.
        /// </summary>
        public override void ResizePanel(int width, int paneltoolbarheight) {
            this.Width = width;

            SetChartInformationBounds();

            SetButtonsBounds(0);

            SetExpandCollapseBounds();

            SetFiltersBounds();

            //Resize the Component
            this.Height = panelExpandCollapse.Top + panelExpandCollapse.Height + heightMargin + heightMargin;

            panelChartInformation.BringToFront();
            panelFilteringObjects.BringToFront();
            panelButtons.BringToFront();
            panelExpandCollapse.BringToFront();
        }

        /// <summary>
        /// Same as the width overload, but keeps the current width and sets the filter bounds
        /// before the expand/collapse bounds.
        /// </summary>
        public override void ResizePanel(int paneltoolbarheight) {
            SetChartInformationBounds();

            SetButtonsBounds(0);

            SetFiltersBounds();

            SetExpandCollapseBounds();

            //Resize the Component
            this.Height = panelExpandCollapse.Top + panelExpandCollapse.Height + heightMargin + heightMargin;

            panelChartInformation.BringToFront();
            panelFilteringObjects.BringToFront();
            panelButtons.BringToFront();
            panelExpandCollapse.BringToFront();
        }

        /// <summary>
        /// Each bound is compared before it is assigned, so only values that differ are written.
        /// With Width 300 and both margins 4, the panel sits at left 4 and is 292 wide, and the
        /// title then leaves two widthMargins inside that.
        /// </summary>
        public override void SetChartInformationBounds() {
            //Verify that panelChartInformation.Top is set correctly, correct if needed.
            if (panelChartInformation.Top != heightMargin)
                panelChartInformation.Top = heightMargin;

            //Verify that panelChartInformation.Left is set correctly, correct if needed.
            if (panelChartInformation.Left != heightMargin)
                panelChartInformation.Left = heightMargin;

            //Verify that panelChartInformation.Width is set correctly, correct if needed.
            if (panelChartInformation.Width != (this.Width - panelChartInformation.Left - widthMargin))
                panelChartInformation.Width = this.Width - panelChartInformation.Left - widthMargin;

            //Verify that labelChartTitle.Width is set correctly, correct if needed.
            if (labelChartTitle.Width != panelChartInformation.Width - labelChartTitle.Left - widthMargin * 2)
                labelChartTitle.Width = panelChartInformation.Width - labelChartTitle.Left - widthMargin * 2;
            labelChartTitle.BringToFront();

            //Verify that panelLine.Top is set correctly, correct if needed.
            if (panelLine.Top != (labelChartTitle.Top + labelChartTitle.Height + heightMargin))
                panelLine.Top = (labelChartTitle.Top + labelChartTitle.Height + heightMargin);

            //Verify that panelLine.Width is set correctly, correct if needed.
            if (panelLine.Width != (panelChartInformation.Width - widthMargin * 2))
                panelLine.Width = (panelChartInformation.Width - widthMargin * 2);
            panelLine.BringToFront();

            //Change the height of panelChartInformation to the new height.
            int newHeight = GetHeightOfPanelControls(panelChartInformation);
            // Height wraps the panel's controls, as measured by GetHeightOfPanelControls, with one
            // heightMargin above and one below.
            if (panelChartInformation.Height != heightMargin + newHeight + heightMargin)
                panelChartInformation.Height = heightMargin + newHeight + heightMargin;

            panelChartInformation.BringToFront();

        }

        /// <summary>
        /// Restores the fixed caption on the title, on this control and on its parent when one
        /// exists, and empties the information label, because currentChartInformation is never
        /// given any value other than the empty string.
        /// </summary>
        public override void SetChartInformationDataBounds() {
            string currentChartInformation = "";

            labelChartTitle.Text = "Available Projects";
            this.Text = "Available Projects";

            if (this.Parent != null) {
                this.Parent.Text = "Available Projects";
            }

            labelChartInformationData.Text = currentChartInformation;

            labelChartTitle.BringToFront();

            labelChartInformationData.BringToFront();

            infoPanelController.SetStatusBar();
        }

        /// <summary>
        /// Widens the filters panel to the right edge less one margin, keeps the find box just
        /// right of its label and stretches it to the same edge, then fits the panel height to its
        /// controls with a margin above and below.
        /// </summary>
        public override void SetFiltersBounds() {
            //Verify that panelFilteringObjects.Width is set correctly, correct if needed.
            if (panelFilteringObjects.Width != (this.Width - panelFilteringObjects.Left - widthMargin))
                panelFilteringObjects.Width = this.Width - panelFilteringObjects.Left - widthMargin;

            panelFilteringObjects.BringToFront();

            //Verify that findBox.Left is set correctly, correct if needed. 
            if (findBox.Left != labelFindBox.Left + labelFindBox.Width + widthMargin)
                findBox.Left = labelFindBox.Left + labelFindBox.Width + widthMargin;

            //Verify that findBox.Width is set correctly, correct if needed.
            if (findBox.Width != this.Width - findBox.Left - widthMargin)
                findBox.Width = this.Width - findBox.Left - widthMargin;

            //Change the height of panelFilteringObjects to the new height.
            int newHeight = GetHeightOfPanelControls(panelFilteringObjects);
            if (panelFilteringObjects.Height != heightMargin + newHeight + heightMargin)
                panelFilteringObjects.Height = heightMargin + newHeight + heightMargin;

            findBox.BringToFront();
        }

        /// <summary>
        /// Places the buttons panel one margin below the filters panel, using that panel's Top and
        /// Height as they stand at the call, and lays the three buttons out in a row spaced by
        /// widthMargin.
        /// </summary>
        public override void SetButtonsBounds(int intLeft) {
            panelButtons.Top = panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin;
            
            panelButtons.Width = this.Width - widthMargin;
            
            buttonAdd.Location = new Point(heightMargin, heightMargin);
            buttonEdit.Location = new Point(buttonAdd.Left + buttonAdd.Width + widthMargin, heightMargin);
            buttonDelete.Location = new Point(buttonEdit.Left + buttonEdit.Width + widthMargin, heightMargin);

            enableAddThreadButtons(true, true);
           
            panelButtons.BringToFront();
        }
        #endregion

        #region Menu Functions
        /// <summary>
        /// Add and Delete are always enabled. Edit is enabled only when the tree view has a
        /// selected node, because buttonEdit_Click edits that node's row.
        /// </summary>
        public override void EnableEditButtons() {
            buttonAdd.Enabled = true;
            if (currentTreeViewView == null) {
                buttonEdit.Enabled = false;
            }
            else if (currentTreeViewView.CurrentTreeNode == null) {
                buttonEdit.Enabled = false;
            }
            else {
                buttonEdit.Enabled = true;
            }
            buttonDelete.Enabled = true;

            this.Refresh();
        }

        /// <summary>
        /// Writes "&lt;chosen name&gt; - &lt;row count&gt; Projects" to the status bar, for example
        /// "Winter - 12 Projects", counting the tree view's current DataView. Before any combo box
        /// pick, the text starts with " - ".
        /// </summary>
        public override void SetStatusBar() {
            if (currentTreeViewView != null) {
                if (currentTreeViewView.CurrentDataView != null) {
                    string newCurrentParentPanel = CurrentCategoryItemDisplayName + " - " + currentTreeViewView.CurrentDataView.Count + " Projects";
                    if (suiteStatusBar != null) {
                        suiteStatusBar.UpdateCurrentParentPanel(newCurrentParentPanel);

                    }
                }
            }
        }

        /// <summary>
        /// New follows isDirty. Backup turns on only in Pro mode, and Restore also needs the tree's
        /// Nodes. The nine flags are passed to fileMenuUtility by position, so their order must
        /// match its parameters.
        /// </summary>
        public override void EnableMenuItems_File(bool isDirty) {
            bool openMenuEnabled = true;
            bool newMenuEnabled = isDirty;
            bool saveMenuEnabled = true;
            bool saveAsMenuEnabled = true;
            bool printMenuEnabled = true;
            bool printPreviewMenuEnabled = true;
            bool propertiesMenuEnabled = true;
            bool backupMenuEnabled = false;
            bool restoreMenuEnabled = false;

            if (currentTreeViewView != null) {
                if (currentTreeViewView.currentModule != null) {
                    if (currentTreeViewView.currentModule.currentModeNumber == currentTreeViewView.mode_Pro) {
                        backupMenuEnabled = true;
                        if (currentTreeViewView.Nodes != null) {
                            restoreMenuEnabled = true;
                        }
                    }
                    if (currentTreeViewView.currentModule.fileMenuUtility != null) {
                        currentTreeViewView.currentModule.fileMenuUtility.EnableMenuItems(openMenuEnabled, newMenuEnabled, saveMenuEnabled, saveAsMenuEnabled, printMenuEnabled, printPreviewMenuEnabled, propertiesMenuEnabled, backupMenuEnabled, restoreMenuEnabled);
                    }
                }
            }
        }

        /// <summary>
        /// The findBox parameter hides the panel's own findBox, so Delete and Find depend on the
        /// box passed in and turn on only when it has selected text.
        /// </summary>
        public override void EnableMenuItems_Edit(TextBox findBox) {
            bool cutMenuEnabled = true;
            bool copyMenuEnabled = true;
            bool pasteMenuEnabled = true;
            bool deleteMenuEnabled = false;
            bool findMenuEnabled = false;
            bool pasteRecordMenuEnabled = false;
            bool copyAllMenuEnabled = false;
            bool selectAllMenuEnabled = true;
            bool markUnMarkMenuEnabled = true;
            bool markAllMenuEnabled = true;
            bool unMarkAllMenuEnabled = true;
            bool findReplaceMenuEnabled = true;
            bool findReplaceAllMenuEnabled = true;
            bool switchColumnRowCaptionMenuEnabled = false;

            if (findBox != null) {
                if (findBox.SelectionLength > 0) {
                    deleteMenuEnabled = true;
                    findMenuEnabled = true;
                }
            }

            // Paste Record is on when the clipboard holds text, or otherwise when the edit menu
            // utility holds at least one copied data row.
            if (Clipboard.ContainsText()) {
                pasteRecordMenuEnabled = true;
            }
            else {
                if (currentTreeViewView != null) {
                    if (currentTreeViewView.currentModule != null) {
                        if (currentTreeViewView.currentModule.editMenuUtility != null) {
                            if (currentTreeViewView.currentModule.editMenuUtility.clipboardDataRows != null) {
                                if (currentTreeViewView.currentModule.editMenuUtility.clipboardDataRows.Length > 0) {
                                    pasteRecordMenuEnabled = true;
                                }
                            }
                        }
                    }
                }

            }

            if (currentTreeViewView != null) {
                if (currentTreeViewView.currentModule != null) {
                    // Find/Replace and Find/Replace All turn off when the module reports no
                    // eligible open charts; the fourteen flags are then passed by position.
                    if (!currentTreeViewView.currentModule.findReplaceEligibleOpenCharts()) {
                        findReplaceMenuEnabled = false;
                        findReplaceAllMenuEnabled = false;
                    }

                    if (currentTreeViewView.currentModule.editMenuUtility != null) {
                        currentTreeViewView.currentModule.editMenuUtility.EnableMenuItems(cutMenuEnabled, copyMenuEnabled, pasteMenuEnabled, deleteMenuEnabled, findMenuEnabled, pasteRecordMenuEnabled, copyAllMenuEnabled, selectAllMenuEnabled, markUnMarkMenuEnabled, markAllMenuEnabled, unMarkAllMenuEnabled, findReplaceMenuEnabled, findReplaceAllMenuEnabled, switchColumnRowCaptionMenuEnabled);
                    }
                }
            }

        }

        /// <summary>
        /// The system table items are set first, through their own EnableMenuItems call. Most flags
        /// start on, and an empty table turns nine of them off, but the chart-type checks assign
        /// eight of those again, so only Show Project keeps the empty-table result. The Tools flags
        /// are sent only when both a tree view and a controller exist.
        /// </summary>
        public override void EnableMenuItems_Tools() {
            EnableMenuItems_Tools_SystemTables();

            bool fillSelectedCellMenuEnabled = true;
            bool fillSelectedRowMenuEnabled = true;
            bool fillDownMenuEnabled = true;
            bool findStartingEndingColorsMenuEnabled = true;
            bool updateFindBoxNextResultMenuEnabled = true;
            bool updateFindBoxPreviousResultMenuEnabled = true;
            bool stopFindingMenuEnabled = true;
            bool cropImageMenuEnabled = true;
            bool adjustBrightnessMenuEnabled = true;
            bool projectOptionsMenuEnabled = true;
            bool showProjectMenuEnabled = true;

            if (currentTreeViewView != null) {
                if (currentTreeViewView.CurrentDataView != null) {
                    if (currentTreeViewView.CurrentDataView.Table.Rows.Count == 0) {
                        fillSelectedCellMenuEnabled = false;
                        fillSelectedRowMenuEnabled = false;
                        fillDownMenuEnabled = false;
                        findStartingEndingColorsMenuEnabled = false;
                        updateFindBoxNextResultMenuEnabled = false;
                        updateFindBoxPreviousResultMenuEnabled = false;
                        stopFindingMenuEnabled = false;
                        showProjectMenuEnabled = false;
                        cropImageMenuEnabled = false;
                    }
                }
            }

            if (currentTreeViewView != null && infoPanelController != null) {
                // Fill Selected Cell and Next Result are on only for DesignChart and Favorites
                // charts.
                if (currentTreeViewView.CurrentChartTypeID == infoPanelController.GetChartTypeID("DesignChart") || currentTreeViewView.CurrentChartTypeID == infoPanelController.GetChartTypeID("Favorites")) {
                    fillSelectedCellMenuEnabled = true;
                    updateFindBoxNextResultMenuEnabled = true;
                }
                else {
                    fillSelectedCellMenuEnabled = false;
                    updateFindBoxNextResultMenuEnabled = false;
                }

                // Fill Selected Row is on for AvailableThreads, Favorites, Inventory and
                // DesignChart, and Fill Down for those types plus MatchingThread. A MatchingThread
                // chart therefore gets Fill Down and Find Starting/Ending Colors, but neither Fill
                // Selected Row nor Previous Result.
                if (currentTreeViewView.CurrentChartTypeID == infoPanelController.GetChartTypeID("AvailableThreads") || currentTreeViewView.CurrentChartTypeID == infoPanelController.GetChartTypeID("Favorites") || currentTreeViewView.CurrentChartTypeID == infoPanelController.GetChartTypeID("Inventory") || currentTreeViewView.CurrentChartTypeID == infoPanelController.GetChartTypeID("DesignChart")) {
                    fillSelectedRowMenuEnabled = true;
                    fillDownMenuEnabled = true;
                }
                else {
                    fillSelectedRowMenuEnabled = false;
                    if (currentTreeViewView.CurrentChartTypeID == infoPanelController.GetChartTypeID("MatchingThread")) {
                        fillDownMenuEnabled = true;
                    }
                    else {
                        fillDownMenuEnabled = false;
                    }
                }

                if (currentTreeViewView.CurrentChartTypeID == infoPanelController.GetChartTypeID("MatchingThread")) {
                    findStartingEndingColorsMenuEnabled = true;
                }
                else {
                    findStartingEndingColorsMenuEnabled = false;
                }

                // Previous Result is off for AvailableThreads and MatchingThread charts and on for
                // every other type.
                if (currentTreeViewView.CurrentChartTypeID == infoPanelController.GetChartTypeID("AvailableThreads") || currentTreeViewView.CurrentChartTypeID == infoPanelController.GetChartTypeID("MatchingThread")) {
                    updateFindBoxPreviousResultMenuEnabled = false;
                }
                else {
                    updateFindBoxPreviousResultMenuEnabled = true;
                }

                // Stop Finding and Crop Image are on only for Favorites, Inventory and DesignChart
                // charts.
                if (currentTreeViewView.CurrentChartTypeID == infoPanelController.GetChartTypeID("Favorites") || currentTreeViewView.CurrentChartTypeID == infoPanelController.GetChartTypeID("Inventory") || currentTreeViewView.CurrentChartTypeID == infoPanelController.GetChartTypeID("DesignChart")) {
                    stopFindingMenuEnabled = true;
                    cropImageMenuEnabled = true;
                }
                else {
                    stopFindingMenuEnabled = false;
                    cropImageMenuEnabled = false;
                }

                if (currentTreeViewView.currentModule != null) {
                    if (currentTreeViewView.currentModule.toolsMenuUtility != null) {
                        currentTreeViewView.currentModule.toolsMenuUtility.EnableMenuItems(fillSelectedCellMenuEnabled, fillSelectedRowMenuEnabled, fillDownMenuEnabled, findStartingEndingColorsMenuEnabled, updateFindBoxNextResultMenuEnabled, updateFindBoxPreviousResultMenuEnabled, stopFindingMenuEnabled, cropImageMenuEnabled, adjustBrightnessMenuEnabled, projectOptionsMenuEnabled, showProjectMenuEnabled);
                    }
                }
            }
        }

        /// <summary>
        /// The four system table items turn on only in Pro mode. They are sent through a
        /// four-argument EnableMenuItems on the tools menu utility, and nothing is sent when the
        /// tree view or its module is missing.
        /// </summary>
        public override void EnableMenuItems_Tools_SystemTables() {
            bool matchingFibersSystemTablesMenuEnabled = false;
            bool fiberCodesSystemTablesMenuEnabled = false;
            bool brandsSystemTablesMenuEnabled = false;
            bool colorSchemesSystemTablesMenuEnabled = false;

            if (currentTreeViewView != null) {
                if (currentTreeViewView.currentModule != null) {
                    if (currentTreeViewView.currentModule.currentModeNumber == currentTreeViewView.mode_Pro) {
                        matchingFibersSystemTablesMenuEnabled = true;
                        fiberCodesSystemTablesMenuEnabled = true;
                        brandsSystemTablesMenuEnabled = true;
                        colorSchemesSystemTablesMenuEnabled = true;
                    }

                    if (currentTreeViewView.currentModule.toolsMenuUtility != null) {
                        currentTreeViewView.currentModule.toolsMenuUtility.EnableMenuItems(matchingFibersSystemTablesMenuEnabled, fiberCodesSystemTablesMenuEnabled, brandsSystemTablesMenuEnabled, colorSchemesSystemTablesMenuEnabled);
                    }
                }
            }
        }

        #endregion
    }
}
