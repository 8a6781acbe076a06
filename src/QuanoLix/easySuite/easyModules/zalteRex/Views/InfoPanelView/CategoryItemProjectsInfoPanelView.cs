/*
 * Drives a Windows Forms info panel that lets the user pick, add, edit and delete the item lists
 * of the "PROJECTS" category and filters a linked list view to the picked list. InitializePanel
 * lays out the panel from top to bottom: data first, then the title and information area, the
 * buttons, the filter row with the combo box, and the collapsed group headings. ResizePanel
 * repeats that layout for a new width and shrinks the panel's height to end just below the
 * buttons. The combo box handler and the Add, Edit and Delete handlers share currentID,
 * currentDataRow and parentDataTable with the controller, and after each change they refresh the
 * title, the buttons, the status bar and the dirty flags. Database work is handed to
 * CategoryItemProjectsInfoPanelController, and the add and edit dialogs are
 * CategoryItemAddEditItemView forms.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.TreeViewController;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.DatagridView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.ImageViewerView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.LinksView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.PictureView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.TreeViewView;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.InfoPanelView
{
    /// <summary>
    /// Info panel for the project categories.
    /// </summary>
    public class CategoryItemProjectsInfoPanelView : IInfoPanelView
    {
            /// <summary>
            /// Holds this file's name as a string; nothing shown in this class reads it.
            /// </summary>
            private const string MODULENAME = "CategoryItemProjectsInfoPanelView.cs";

        /// <summary>
        /// Default Initializer.
        /// </summary>
        public CategoryItemProjectsInfoPanelView(SuiteStatusBar suitestatusbar, ILinksView currentlinkview)
        {
            // The designer controls must exist before any of the fields below or later layout
            // calls touch them.
            InitializeComponent();

            suiteStatusBar = suitestatusbar;

            currentLinksView = currentlinkview;
            // This overload sets no module or current ID, so the controller gets only the status
            // bar and currentID keeps its default value.
            infoPanelController = new CategoryItemProjectsInfoPanelController(suitestatusbar);
        }

        /// <summary>
        /// Default Initializer.
        /// </summary>
        public CategoryItemProjectsInfoPanelView(SuiteStatusBar suitestatusbar, ILinksView currentlinkview, easyModule currentmodule, int projectcharttypeid, int currentid)
        {
            InitializeComponent();

            suiteStatusBar = suitestatusbar;

            currentLinksView = currentlinkview;
            currentModule = currentmodule;
            currentID = currentid;
            // The chart type ID is passed to the controller and not kept on the view; handlers
            // that need the projects category call GetProjectsCategoryID instead.
            infoPanelController = new CategoryItemProjectsInfoPanelController(suitestatusbar, currentmodule, projectcharttypeid, currentid);


        }

        /// <summary>
        /// Default Initializer.
        /// </summary>
        public CategoryItemProjectsInfoPanelView(SuiteStatusBar suitestatusbar, ILinksView currentlinkview, easyModule currentmodule, int embroideryProjectcharttypeid, int currentid, Panel paneltoolbarpanel)
        {
            InitializeComponent();


            suiteStatusBar = suitestatusbar;

            currentLinksView = currentlinkview;
            currentModule = currentmodule;
            currentID = currentid;
            panelToolBarPanel = paneltoolbarpanel;
            // Unlike the other overloads, this one also keeps the toolbar panel the host passes
            // in.
            infoPanelController = new CategoryItemProjectsInfoPanelController(suitestatusbar, currentmodule, embroideryProjectcharttypeid, currentid);
        }

        /// <summary>
        /// Constructs the panel
        /// </summary>
        /// <param name="paneltoolbarheight"></param>
        public override void InitializePanel(int paneltoolbarheight)
        {

            // Later layout steps read panelToolBarHeight, so it has to be stored before they run.
            panelToolBarHeight = paneltoolbarheight;

            // Data loads first because InitializeChartTitle reads the controller's current row for
            // the title text.
            InitializeData();

            InitializeChartInformation();
            InitializePicture();
            InitializeButtons();
            // Mode 0 lines the buttons up from the right edge of panelButtons, which now sits
            // below the information panel.
            SetButtonsBounds(0);
            

            // The filter row is placed after the buttons, so InitializeButtons sees
            // panelFilteringObjects at its old position; SetButtonsBounds has already moved
            // panelButtons back under the information panel.
            InitializeFilters();

            if (infoPanelController != null)
            {
                // The combo box is filled only after InitializeFilters has placed it and made it
                // visible.
                infoPanelController.LoadComboBox(comboBox);
            }

            InitializeGroupHeadings();

            if (infoPanelController != null)
            {
                // The status bar is updated last, after the combo box is loaded and the headings
                // are placed.
                infoPanelController.SetStatusBar();
            }
        }

        /// <summary>
        /// Initializes Chart Information
        /// </summary>
        public override void InitializeChartInformation()
        {
            // The panel starts just below the host's toolbar; at this point its height is the
            // whole panel's height, and SetChartInformationBounds recomputes it later from the
            // controls it holds.
            panelChartInformation.Location = new Point(2, panelToolBarHeight + heightMargin);
            panelChartInformation.Size = new Size(this.Width - widthMargin * 2, this.Height);
            // The three steps depend on each other in this order: the title places panelLine, the
            // titles label sits under panelLine, and the data label sits to the right of the
            // titles label.
            InitializeChartTitle();
            InitializeInformationLabel();
            InitializeInformationData();

            panelChartInformation.BringToFront();
        }

        /// <summary>
        /// Initializes Item Title
        /// </summary>
        public override void InitializeChartTitle()
        {
            // The CategoryItems instance is used only for its field-name constants.
            CategoryItems categoryItems = new CategoryItems();

            labelChartTitle.Visible = true;
            labelChartTitle.Location = new Point(widthMargin, heightMargin);
            // The title runs from the left margin to one margin short of the panel's right edge,
            // at a fixed height of 23.
            labelChartTitle.Size = new Size(this.Width - labelChartTitle.Left - widthMargin, 23);

            if (infoPanelController != null) 
            {
                if (infoPanelController.currentDataRow != null)
                {
                    // The title shows the current row's item name; with no controller or no row,
                    // the label keeps its previous text.
                    labelChartTitle.Text = infoPanelController.currentDataRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString();                    
                }
            }

            labelChartTitle.BringToFront();

            panelLine.Visible = true;
            // panelLine is a 4-pixel rule drawn one margin below the title.
            panelLine.Location = new Point(widthMargin, labelChartTitle.Top + labelChartTitle.Height + heightMargin);
            panelLine.Size = new Size(this.Width - panelLine.Left - widthMargin, 4);
            panelLine.BringToFront();

            categoryItems = null;
        }

        /// <summary>
        /// Initializes Information Label.
        /// </summary>
        public override void InitializeInformationLabel()
        {
            // The titles label is left empty, so it only reserves a fixed-width column.
            string strInfoText = "";

            labelChartInformationTitles.Visible = true;
            labelChartInformationTitles.Location = new Point(widthMargin, panelLine.Top + panelLine.Height + heightMargin);
            // The column is 140 pixels less one margin wide and reaches down to one margin above
            // the panel's bottom.
            labelChartInformationTitles.Size = new Size(140 - widthMargin, this.Height - labelChartInformationTitles.Top - heightMargin);
            labelChartInformationTitles.Text = strInfoText;
            labelChartInformationTitles.BringToFront();
        }

        /// <summary>
        /// Initializes Informmation Data label size.
        /// </summary>
        public override void InitializeInformationData()
        {
            labelChartInformationData.Visible = true;
            // The data label starts one margin to the right of the titles column, on the same top
            // line just under panelLine.
            labelChartInformationData.Location = new Point(labelChartInformationTitles.Left + labelChartInformationTitles.Width + widthMargin, panelLine.Top + panelLine.Height + heightMargin);
            labelChartInformationData.Size = new Size(panelLine.Width - labelChartInformationData.Left - widthMargin, this.Height - labelChartInformationData.Top);            
            // SetChartInformationDataBounds fills in the title and data text once the labels are
            // in place.
            SetChartInformationDataBounds();
        }


        /// <summary>
        /// Initializes the Picture
        /// </summary>
        public override void InitializePicture()
        {
             // With panelDesignImage set to null, this panel shows no picture, and
             // SetPictureBounds never reaches its positioning branch.
             panelDesignImage = null;
        }

        /// <summary>
        /// Initializes the filtering tools
        /// </summary>
        public override void InitializeFilters()
        {
            // The filter row starts one margin below the information panel, and its height is
            // fixed at 40 here.
            panelFilteringObjects.Location = new Point(2, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            panelFilteringObjects.Size = new Size(this.Width - widthMargin, 40);

            labelComboBox.Size = new Size(75, 23);
            // This centres the label roughly in the row; with a height of 40 and a label height of
            // 23, the top is 20 - 7 = 13.
            labelComboBox.Location = new Point(2, panelFilteringObjects.Height / 2 - labelComboBox.Height / 3);
            labelComboBox.Text = "Category:";
            labelComboBox.Visible = true;

            comboBox.Location = new Point(labelComboBox.Left + labelComboBox.Width, heightMargin);
            // The combo box fills the row from the end of the label to the panel's right edge;
            // SetFiltersBounds later narrows it to make room for the Show Deleted check box.
            comboBox.Size = new Size(panelFilteringObjects.Width - comboBox.Left, 23);
            comboBox.Visible = true;
            comboBox.BringToFront();

            panelFilteringObjects.Visible = true;
        }


        /// <summary>
        /// Initializes Buttons
        /// </summary>
        public override void InitializeButtons()
        {
            // On first layout the buttons panel is placed one margin below the filter row.
            panelButtons.Location = new Point(2, panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin);
            panelButtons.Size = new Size(this.Width - widthMargin * 2, 40);


            // The buttons are placed from right to left: Delete two margins in from the right
            // edge, then Edit and Add each one margin to the left of the button after them.
            buttonDelete.Location = new Point(panelButtons.Width - widthMargin * 2 - buttonDelete.Width, heightMargin);
            buttonEdit.Location = new Point(buttonDelete.Left - widthMargin - buttonEdit.Width, heightMargin);
            buttonAdd.Location = new Point(buttonEdit.Left - widthMargin - buttonAdd.Width, heightMargin);
            

            buttonAdd.Visible = true;
            buttonEdit.Visible = true;
            buttonDelete.Visible = true;
            // Edit and Delete are enabled only when the combo box already holds lists.
            EnableEditButtons();

            panelButtons.BringToFront();
        }

        /// <summary>
        /// Initializes the labels for the Group Heading Row
        /// </summary>
        public override void InitializeGroupHeadings()
        {
            // The zero widths and height below collapse every group-heading column, because this
            // panel shows no grouped columns.
            int intHeight = 0;
            int intWidthMatch = 0; 
            int intWidthSpacer = 0;

            panelGroupColumnHeadings.Location = new Point(2, panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin);
            // A zero-size panel takes no space; SetGroupColumnsBounds later hides it as well.
            panelGroupColumnHeadings.Size = new Size(0, 0);

            panelSource.Size = new Size(0, 0);            
            panelSource.Location = new Point(0, 0);

            panelSpacer.Size = new Size(intWidthSpacer, intHeight);            
            // Spacer and match are placed one after the other from panelSource's right edge, which
            // is 0 here.
            panelSpacer.Location = new Point(panelSource.Left + panelSource.Width, heightMargin);

            panelMatch.Size = new Size(intWidthMatch, intHeight);            
            panelMatch.Location = new Point(panelSpacer.Left + panelSpacer.Width, heightMargin);

            panelGroupColumnHeadings.BringToFront();           
        }

        /// <summary>
        /// Initializes the current data row to bind on the viewer and the parent data table.
        /// </summary>
        public override void InitializeData()
        {
            // The category items table is loaded only once; later calls reuse it and only pick the
            // current row again.
            if (parentDataTable == null)
            {
                // The controller looks up the category ID for the name "PROJECTS", and the table
                // is then filled with that category's items.
                int projectsCategoryID = infoPanelController.GetCategoryID("PROJECTS");
                CategoryItems categoryItems = new CategoryItems();
                parentDataTable = categoryItems.LoadByCategory(projectsCategoryID);
                categoryItems = null;
            }

            // InitializeCurrentDataRow is called whether or not the table was just loaded.
            InitializeCurrentDataRow();
        }


        /// <summary>
        /// Highlighs the Selected ListItem 
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args e.</param>
        public override void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            
            // With nothing selected, the current row and currentID stay as they were, but the
            // links view, buttons and status bar are still refreshed below.
            if (comboBox.SelectedItem != null)
            {
                CategoryItems categoryItems = new CategoryItems();
                string strTemp = "";

                if (comboBox.SelectedItem != null) 
                {
                    // Doubling single quotes keeps a name such as Bob's valid inside the quoted
                    // Select filter below, where it becomes 'Bob''s'.
                    strTemp = comboBox.SelectedItem.ToString().Replace("'", "''") ;
                }
                
                DataRow row = categoryItems.Find(parentDataTable, strTemp);

                // The row is matched by exact item name; if several rows share a name, the first
                // one is taken.
                DataRow[] foundRows = parentDataTable.Select(categoryItems.FIELD_CATEGORYITEMNAME + " = '" + strTemp + "'");            

                if (foundRows.Length > 0)
                {
                    if (infoPanelController != null)
                    {
                        infoPanelController.currentDataRow = foundRows[0];
                        // The ID column's value is turned into text and parsed, so currentID
                        // follows the selected list and is what the links view filters on.
                        currentID = Convert.ToInt32(infoPanelController.currentDataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
                        // The panel's Edit and Delete take the category picked from this row.
                        this.currentDataRow = infoPanelController.currentDataRow;
                    }
                }
                
                categoryItems = null;

            }
            
            // The title, the window text and the parent's text are rebuilt from the newly current
            // row.
            SetChartInformationDataBounds();

            if (currentLinksView != null)
            {                
                // The links view is filtered to the selected list, with the Show Deleted check box
                // deciding whether deleted entries are included, and then redrawn.
                currentLinksView.ApplyFilter(currentID, checkBoxShowDeleted.Checked);
                currentLinksView.Refresh();
            }

            EnableEditButtons();

            if (infoPanelController != null)
            {
                infoPanelController.SetStatusBar();
            }
        }

        /// <summary>
        /// Controls the display or Hiding of the Deleted Data.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args e.</param>
        public override void checkBoxShowDeleted_CheckedChanged(object sender, EventArgs e)
        {            
            if (currentLinksView != null)
            {
                // The filter is re-applied to the same list with the new Show Deleted state.
                currentLinksView.ApplyFilter(currentID, checkBoxShowDeleted.Checked);

            }
        }

        /// <summary>
        /// Opens the Add dialog.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        public override void buttonAdd_Click(object sender, EventArgs e)
        {
            if (infoPanelController != null)
            {
                // New items are always created under the projects category ID.
                int intProjectCharType = GetProjectsCategoryID();

                // We need to to open the dialog window.
                addEditItem = new CategoryItemAddEditItemView("Add", intProjectCharType, mdiParent, currentModule);
                // The using block disposes the dialog when the handler finishes, whatever the
                // dialog returns.
                using (IAddEditItemView addedititem = addEditItem)
                {
                    // Nothing is changed unless the user closes the dialog with OK.
                    if (addEditItem.ShowDialog(this) == DialogResult.OK)
                    {
                        CategoryItems categoryItems = new CategoryItems();
                        int intCategoryId = 0;

                        if (currentDataRow != null) 
                        {
                            intCategoryId = Convert.ToInt32(currentDataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());                            
                        }                        
                                                
                        string strName = addEditItem.textBoxName.Text;
                        string strDesc = addEditItem.textBoxDescription.Text;

                        int intParentId = 0;
                        if (addEditItem.comboBoxParent.SelectedItem != null)
                        {
                            // The parent chosen in the dialog is shown by name, so the controller
                            // turns that name back into an item ID within the projects category;
                            // with no parent chosen, 0 is passed.
                            intParentId = infoPanelController.GetCategoryItemID(intProjectCharType, addEditItem.comboBoxParent.SelectedItem.ToString());
                        }
                        string strImageFileName = addEditItem.labelImageFileName.Text;
                        string strImageEmbedded = addEditItem.labelEmbeddedImage.Text;

                        // The controller adds the item and reports success; on failure the panel
                        // is left as it was.
                        bool blnIsAdded = infoPanelController.Add(intProjectCharType, strName, strDesc, intParentId, strImageFileName, strImageEmbedded);

                        if (blnIsAdded)
                        {
                            // The controller's refreshed table replaces the view's copy, so later
                            // lookups by name find the new item.
                            parentDataTable = infoPanelController.parentDataTable;

                            if (parentDataTable != null)
                            {
                                if (parentDataTable.Rows.Count > 0)
                                {
                                    // The new item is taken to be the last row of the refreshed
                                    // table, and it becomes the current row.
                                    currentDataRow = parentDataTable.Rows[parentDataTable.Rows.Count - 1];
                                }
                            }

                            if (comboBox != null) 
                            {
                                comboBox.Items.Add(addEditItem.textBoxName.Text);
                                // The new name is added to the combo box and selected there, so it
                                // becomes the chosen list.
                                comboBox.SelectedItem = addEditItem.textBoxName.Text;
                            }

                            SetChartInformationData();
                            SetChartInformationDataBounds();

                            // SetDirtyFlags marks both this panel and the links view as having
                            // unsaved changes.
                            SetDirtyFlags(true);

                            EnableMenuItems();
                            EnableEditButtons();
                        }


                        categoryItems = null;

                        
                    }
                }
            }
            // The field is cleared because the using block has already disposed the dialog.
            addEditItem = null;
        }

        /// <summary>
        /// Opens the Edit dialog.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        public override void buttonEdit_Click(object sender, EventArgs e)
        {
            if (infoPanelController != null)
            {
                int intProjectCharType = GetProjectsCategoryID();

                // The dialog is opened on the controller's current row, which the combo box
                // handler keeps equal to the view's current row.
                addEditItem = new CategoryItemAddEditItemView(infoPanelController.currentDataRow, "Edit", intProjectCharType, mdiParent, currentModule);
                using (IAddEditItemView addedititem = addEditItem)
                {
                    if (addEditItem.ShowDialog(this) == DialogResult.OK)
                    {
                        CategoryItems categoryItems = new CategoryItems();
                        int intCategoryId = 0;

                        // The ID of the item being edited comes from the view's current row; with
                        // no row it stays 0.
                        if (currentDataRow != null)
                        {
                            intCategoryId = Convert.ToInt32(currentDataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
                        }

                        string strName = addEditItem.textBoxName.Text;
                        string strDesc = addEditItem.textBoxDescription.Text;

                        int intParentId = 0;
                        if (addEditItem.comboBoxParent.SelectedItem != null)
                        {                            
                            // As in Add, the parent is picked by name and looked up as an item ID
                            // within the projects category.
                            intParentId = infoPanelController.GetCategoryItemID(intProjectCharType, addEditItem.comboBoxParent.SelectedItem.ToString());                            
                        }

                        string strImageFileName = addEditItem.labelImageFileName.Text;
                        string strImageEmbedded = addEditItem.labelEmbeddedImage.Text;

                        // The controller updates the item by its ID with the values from the
                        // dialog.
                        bool blnIsEdited = infoPanelController.Edit(intCategoryId, intProjectCharType, strName, strDesc, intParentId, strImageFileName, strImageEmbedded);

                        if (blnIsEdited)
                        {
                            parentDataTable = infoPanelController.parentDataTable;
                            
                            if (comboBox != null) 
                            {
                                // The combo box entry is renamed in place, so the list keeps its
                                // position and stays selected.
                                comboBox.Items[comboBox.SelectedIndex] = addEditItem.textBoxName.Text;
                            }

                            SetChartInformationData();
                            SetChartInformationDataBounds();

                            SetDirtyFlags(true);

                            EnableMenuItems();
                            EnableEditButtons();
                        }


                        categoryItems = null;
                    }
                }
            }

            addEditItem = null;
        }

        /// <summary>
        /// Deletes the current category item
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        public override void buttonDelete_Click(object sender, EventArgs e)
        {
            CategoryItems categoryItems = new CategoryItems();
            string strCategory = "";

            // The selected name is put into the confirmation text, so the user sees which list is
            // about to go.
            if (comboBox != null && comboBox.SelectedItem != null)
            {
                strCategory = comboBox.SelectedItem.ToString();
            }


            string strMessage = "Are you sure you want to delete the " + strCategory + " list and all of its projects?";
            string strCaption = "Confirm Delete";

            // With a combo box but no selection, only an information message is shown and nothing
            // is deleted.
            if (comboBox != null && comboBox.SelectedItem == null) 
            {
                strMessage = "Please select a list to delete.";
                strCaption = "No List Selected";

                DisplayMessage(strMessage, strCaption, MessageBoxButtons.OK);
            }
            else 
            {
                // Deletion goes ahead only when the user answers Yes.
                DialogResult result = DisplayMessage(strMessage, strCaption, MessageBoxButtons.YesNo);

                if (result == DialogResult.Yes)
                {
                    int intCatgeoryId = 0;
                    // The item ID comes from the view's current row; with no row it stays 0.
                    if (currentDataRow != null)
                    {
                        intCatgeoryId = Convert.ToInt32(currentDataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
                    }

                    // The controller's current row is set to the same row before Delete is called.
                    infoPanelController.currentDataRow = currentDataRow;

                    bool blnIsDeleted = false;
                    if (infoPanelController != null)
                    {
                        int intCharType = GetProjectsCategoryID();

                        blnIsDeleted = infoPanelController.Delete(intCatgeoryId);

                        if (blnIsDeleted)
                        {
                            // The controller's refreshed table replaces the view's copy, so the
                            // deleted item no longer resolves by name.
                            parentDataTable = infoPanelController.parentDataTable;

                            int intDesiredIndex = comboBox.SelectedIndex;
                            // The index is saved before the entry is removed, so the next
                            // selection can be worked out from where the deleted item sat.
                            comboBox.Items.Remove(comboBox.SelectedItem.ToString());

                           
                            // The list before the deleted one is chosen, or the first list when
                            // the deleted one was first. For example, deleting index 2 selects
                            // index 1, and deleting index 0 selects the entry that moved into
                            // index 0.
                            if(intDesiredIndex - 1 < 0){
                                intDesiredIndex = 0;
                            } else {
                                intDesiredIndex = intDesiredIndex - 1;
                            }

                            bool app = false;
                            if(checkBoxShowDeleted != null){
                                app = checkBoxShowDeleted.Checked;
                            }
                            

                            // Setting SelectedIndex lets the combo box's index-change handling
                            // load the newly chosen row and filter the links view to it.
                            if (comboBox.Items.Count > 0)
                            {
                                comboBox.SelectedIndex = intDesiredIndex;
                            }
                            else 
                            {
                                if(currentLinksView != null){
                                  // With no lists left, the links view is filtered to ID 0,
                                  // keeping the Show Deleted setting.
                                  currentLinksView.ApplyFilter(0, app);
                                }
                            }

                            SetChartInformationData();
                            SetChartInformationDataBounds();

                            SetDirtyFlags(true);

                            EnableMenuItems();
                            EnableEditButtons();

                        }
                    }
                }
            }
           
            categoryItems = null;

        }

        /// <summary>
        /// Resizes the panel
        /// </summary>
        /// <param name="chartWidth">The width of the panel.</param>
        /// <param name="top">The location of the top.</param>
        public override void ResizePanel(int chartWidth, int top)
        {
            // Each property is written only when its value differs, which avoids needless relayout
            // and repainting.
            if (this.Top != top + heightMargin) this.Top = top + heightMargin;
            if (this.Width != chartWidth) this.Width = chartWidth;
            SetPictureBounds();
            // The information panel is sized before the buttons and the filter row, because both
            // of them are placed from its Top and Height.
            SetChartInformationBounds();
            SetSwatchBounds();
            SetGroupColumnsBounds();
            SetButtonsBounds(0);
            // SetFiltersBounds calls SetButtonsBounds again with widthMargin, so this last call
            // decides where the buttons and the filter row finally sit.
            SetFiltersBounds();

                // The panel's height ends one margin below the buttons panel, which is the lowest
                // part placed here.
                int intHeightToDisplay = panelButtons.Top + panelButtons.Height + heightMargin;
                if (this.Height != intHeightToDisplay) this.Height = intHeightToDisplay;

            panelChartInformation.BringToFront();
            panelButtons.BringToFront();

        }

        /// <summary>
        /// Resizes the panel.
        /// </summary>
        /// <param name="chartWidth">The width of the panel.</param>
        /// <param name="top">The location of the top.</param>
        /// <param name="spacerLeft">The left location of the spacer</param>
        public override void ResizePanel(int chartWidth, int top, int spacerLeft)
        {
            // The spacer position is applied after the base resize, so it is not overwritten by
            // the layout above.
            ResizePanel(chartWidth, top);
            SetGroupColumnsBounds(spacerLeft);
        }

        /// <summary>
        /// Sets the size and location of the Picture display on the Left.
        /// </summary>
        public override void SetPictureBounds()
        {
            // The picture panel and the enlarge link are hidden first; because the check below
            // needs the picture panel to be visible, this class never moves the picture.
            if (panelDesignImage != null) panelDesignImage.Visible = false;
            if (linkLabelEnlargePicture != null) linkLabelEnlargePicture.Visible = false;

            if (pictureBoxDesignImage != null && pictureBoxDesignImage.Visible && panelDesignImage != null && panelDesignImage.Visible)
            {
                // This branch would right-align the picture panel two margins in from the edge and
                // centre the picture box inside it.
                int intLeft = this.Width - panelDesignImage.Width - widthMargin * 2;
                if (panelDesignImage.Left != intLeft) panelDesignImage.Left = intLeft;

                int intPictureBoxLeft = (panelDesignImage.Width - pictureBoxDesignImage.Width) / 2;
                if (pictureBoxDesignImage.Left != intPictureBoxLeft) pictureBoxDesignImage.Left = intPictureBoxLeft;

                panelDesignImage.Refresh();

                return;
            }

        }

        /// <summary>
        /// Changes the size and location of the ChartInformation Panel
        /// </summary>
        public override void SetChartInformationBounds()
        {
            if (panelChartInformation != null)
            {


                // The information panel is kept one margin from the top, and its width reaches to
                // one margin short of the panel's right edge.
                if (panelChartInformation.Top != heightMargin) panelChartInformation.Top = heightMargin;
                if (panelChartInformation.Width != this.Width - panelChartInformation.Left - widthMargin) panelChartInformation.Width = this.Width - panelChartInformation.Left - widthMargin;


                // GetHeightOfPanelControls measures the controls inside the panel, and five
                // margins are added to that height: one above and four below.
                int intLabelInformationTitlesHeight = GetHeightOfPanelControls(panelChartInformation);

                if (panelChartInformation.Height != heightMargin + intLabelInformationTitlesHeight + heightMargin * 4)
                    panelChartInformation.Height = heightMargin + intLabelInformationTitlesHeight + heightMargin * 4;


                if (labelChartTitle.Width != panelChartInformation.Width - labelChartTitle.Left - widthMargin) labelChartTitle.Width = panelChartInformation.Width - labelChartTitle.Left - widthMargin;
                labelChartTitle.BringToFront();

                // The data label leaves two margins at its right edge, while the title leaves one.
                if (labelChartInformationData.Width != panelChartInformation.Width - labelChartInformationData.Left - widthMargin * 2) labelChartInformationData.Width = panelChartInformation.Width - labelChartInformationData.Left - widthMargin * 2;


                // On resize, the rule sits four margins below the title, compared with one margin
                // in InitializeChartTitle.
                if (panelLine.Top != labelChartTitle.Top + labelChartTitle.Height + heightMargin * 4) panelLine.Top = labelChartTitle.Top + labelChartTitle.Height + heightMargin * 4;
                if (panelLine.Width != panelChartInformation.Width - panelLine.Left - widthMargin) panelLine.Width = panelChartInformation.Width - panelLine.Left - widthMargin;
                panelLine.BringToFront();

                panelChartInformation.BringToFront();
            }
        }


        /// <summary>
        /// Sets Details about the Item's Details
        /// </summary>
        public override void SetChartInformationDataBounds()
        {
            string strData = "";
            // "Category Items" is shown whenever there is no controller or no current row.
            string strName = "Category Items";

            if (infoPanelController != null)
            {
                if (infoPanelController.currentDataRow != null)
                {                   
                    CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
                     
                    CategoryItems categoryItems = new CategoryItems();
                     
                    //Code the Label.                    
                    strName = commonFormatFunctions.FormatStringForDisplay(infoPanelController.currentDataRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString());


                    commonFormatFunctions = null;
                    categoryItems = null; 

                }
            }


            labelChartTitle.Text = strName;

            // The same name is written to this panel's Text and, when there is a parent, to the
            // parent's Text as well.
            this.Text = strName;

            if (this.Parent != null)
            {
                this.Parent.Text = strName;
            }

            // strData is never filled, so this always clears the data label.
            labelChartInformationData.Text = strData;

            labelChartTitle.BringToFront();
            labelChartInformationData.BringToFront();

            if (infoPanelController != null)
            {
                infoPanelController.SetStatusBar();
            }
        }

        /// <summary>
        /// Sets the item data.
        /// </summary>
        public override void SetChartInformationData()
        {
            
        }

        /// <summary>
        /// Set the filter bounds.
        /// </summary>
        public override void SetFiltersBounds()
        {
            // Passing widthMargin selects the left-to-right mode of SetButtonsBounds, unless
            // widthMargin is 0 or 1, which select the two right-aligned modes.
            int intLeft = widthMargin;
            SetButtonsBounds(intLeft);

            int intTop = panelChartInformation.Top + panelChartInformation.Height + heightMargin;

            // The filter row shares the buttons' top line, just below the information panel.
            if (panelFilteringObjects.Top != intTop) panelFilteringObjects.Top = intTop;
            intLeft = heightMargin;
            if (panelFilteringObjects.Left != intLeft) panelFilteringObjects.Left = intLeft;
            // The filter row ends one margin before the buttons panel starts, so the two sit side
            // by side; heightMargin is used for this horizontal gap.
            int intWidth = panelButtons.Left - heightMargin;
            if (panelFilteringObjects.Width != intWidth) panelFilteringObjects.Width = intWidth;
            // The filter row is made as tall as the buttons panel.
            int intHeight = panelButtons.Height;
            if (panelFilteringObjects.Height != intHeight) panelFilteringObjects.Height = intHeight;
            panelFilteringObjects.BringToFront();
            panelFilteringObjects.Visible = true;


            // The Show Deleted check box is right-aligned one margin in from the filter row's
            // right edge.
            int intFilteringLeft = panelFilteringObjects.Width - checkBoxShowDeleted.Width - widthMargin;
            if (checkBoxShowDeleted.Left != intFilteringLeft) checkBoxShowDeleted.Left = intFilteringLeft;
            int intFilteringTop = heightMargin * 4;
            if (checkBoxShowDeleted.Top != intFilteringTop) checkBoxShowDeleted.Top = intFilteringTop;
            checkBoxShowDeleted.Visible = true;
            checkBoxShowDeleted.BringToFront();


            int intComboBoxLeft = widthMargin;
            if (labelComboBox.Left != intComboBoxLeft) labelComboBox.Left = intComboBoxLeft;
            int intComboBoxTop = heightMargin * 4;
            if (labelComboBox.Top != intComboBoxTop) labelComboBox.Top = intComboBoxTop;



            // The combo box starts one margin after the "Category:" label and sits one margin
            // higher than the label and the check box.
            int intLookUpLeft = labelComboBox.Left + labelComboBox.Width + widthMargin;
            if (comboBox.Left != intLookUpLeft) comboBox.Left = intLookUpLeft;
            int intLookUpTop = heightMargin * 3;
            if (comboBox.Top != intLookUpTop) comboBox.Top = intLookUpTop;


            // The combo box stretches to one margin before the check box; a width of zero or less
            // leaves it unchanged.
            int intComboBoxWidth = checkBoxShowDeleted.Left - widthMargin - comboBox.Left;
            if (intComboBoxWidth > 0 && comboBox.Width != intComboBoxWidth) comboBox.Width = intComboBoxWidth;
        }

        /// <summary>
        /// Changes the size and location of the GroupColumns Panel
        /// </summary>
        public override void SetGroupColumnsBounds()
        {            
            // The headings panel is collapsed to zero size and hidden, because this panel shows no
            // group columns.
            panelGroupColumnHeadings.Top = 0;
            panelGroupColumnHeadings.Left = 0;
            panelGroupColumnHeadings.Width = 0;
            panelGroupColumnHeadings.Height = 0;
            
            panelGroupColumnHeadings.Visible = false;
        }


        /// <summary>
        /// Sets the Size and Location of the Buttons
        /// </summary>
        public override void SetButtonsBounds(int intLeft)
        {

            // The buttons' top line is one margin below the information panel.
            int intTop = panelChartInformation.Top + panelChartInformation.Height + heightMargin;
            if (panelButtons.Top != intTop) panelButtons.Top = intTop;

            if (buttonDelete != null)
            {
                // The buttons are moved only when Delete is visible. The parameter picks the mode:
                // 0 right-aligns with one margin, 1 right-aligns with two margins, and any other
                // value is a left start for a left-to-right row.
                if (buttonDelete.Visible)
                {
                    if (intLeft == 0)
                    {
                        // Worked example with widthMargin 5, buttons 75 wide and a panel 245 wide:
                        // Delete is at 165, Edit at 85 and Add at 5. All three are at y = 8.
                        intLeft = panelButtons.Width - widthMargin - buttonDelete.Width;
                        buttonDelete.Location = new Point(intLeft, 8);
                        
                        intLeft = intLeft - widthMargin - buttonEdit.Width;
                        buttonEdit.Location = new Point(intLeft, 8);

                        intLeft = intLeft - widthMargin - buttonAdd.Width;
                        buttonAdd.Location = new Point(intLeft, 8);
                        
                    }
                    else
                    {
                        if (intLeft == 1)
                        {
                            intLeft = panelButtons.Width - widthMargin * 2 - buttonDelete.Width;
                            buttonDelete.Location = new Point(intLeft, 8);

                            intLeft = intLeft - widthMargin - buttonEdit.Width;
                            buttonEdit.Location = new Point(intLeft, 8);

                            intLeft = intLeft - widthMargin - buttonAdd.Width;
                            buttonAdd.Location = new Point(intLeft, 8);

                        }
                        else
                        {
                            // In this mode Add starts at the given left, and Edit and Delete
                            // follow, each one margin further right.
                            buttonAdd.Location = new Point(intLeft, 8);

                            intLeft = intLeft + buttonAdd.Width + widthMargin;
                            buttonEdit.Location = new Point(intLeft, 8);

                            intLeft = intLeft + buttonEdit.Width + widthMargin;
                            buttonDelete.Location = new Point(intLeft, 8);
                        }
                    }
                }
            }

            // The panel's width is made to fit exactly the three buttons with four margins between
            // and around them; in the example above that is 245.
            if (panelButtons.Width != widthMargin + buttonAdd.Width + widthMargin + buttonEdit.Width + widthMargin + buttonDelete.Width + widthMargin) 
                panelButtons.Width = widthMargin + buttonAdd.Width + widthMargin + buttonEdit.Width + widthMargin + buttonDelete.Width + widthMargin;


            // The buttons panel is right-aligned one margin in from the client area's edge.
            if (panelButtons.Left != this.ClientSize.Width - panelButtons.Width - widthMargin) 
                panelButtons.Left = this.ClientSize.Width - panelButtons.Width - widthMargin;


            int intButtonHeight = GetHeightOfPanelControls(panelButtons);


            // The height is the controls' height plus four margins.
            if (panelButtons.Height != heightMargin + intButtonHeight + heightMargin + heightMargin + heightMargin)
                panelButtons.Height = heightMargin + intButtonHeight + heightMargin + heightMargin + heightMargin;
           
            panelButtons.BringToFront();
        }

        /// <summary>
        /// Controls the state of the Edit buttons
        /// </summary>
        public override void EnableEditButtons()
        {
            // Add is always available; Edit and Delete are enabled only when the combo box lists
            // at least one item, whether or not one is selected.
            buttonAdd.Enabled = true;
            buttonEdit.Enabled = false;
            buttonDelete.Enabled = false;
            
            if (comboBox != null && comboBox.Items.Count > 0)
            {                
                buttonEdit.Enabled = true;
                buttonDelete.Enabled = true;
            }
        }

        /// <summary>
        /// Saves the item
        /// </summary>
        public override bool Save()
        {
            bool blnIsDataSaved = false;
            if (infoPanelController != null)
            {
                // Saving is left to the controller; with no controller the method returns false.
                blnIsDataSaved = infoPanelController.Save();
            }

            return blnIsDataSaved;
        }

        /// <summary>
        /// Sets the StatusBar
        /// </summary>
        /// <param name="combobox">The combobox to show in the status bar.</param>
        public override void SetStatusBar(ComboBox combobox)
        {

         // The status bar is updated only when a links view is attached.
         if (currentLinksView != null)
            {
                //show the current panel in the status bar.
                string currentparent = "";
                if (combobox != null)
                {
                    if (combobox.SelectedItem != null)
                    {
                        currentparent = combobox.SelectedItem.ToString();
                    }
                }
               
                // The selected list's name is shown as the current parent, or an empty string when
                // nothing is selected.
                suiteStatusBar.UpdateCurrentParentPanel(currentparent);
            
            }

        }

        /// <summary>
        /// Sets the dirty flags
        /// </summary>
        /// <param name="isdirty"></param>
        public override void SetDirtyFlags(bool isdirty)
        {
            // Both this panel and the attached links view are set to dirty, whatever value is
            // passed in.
            IsDirty = true;
            if (currentLinksView != null)
            {
                currentLinksView.IsDirty = true;
            }

        }

    }
}
