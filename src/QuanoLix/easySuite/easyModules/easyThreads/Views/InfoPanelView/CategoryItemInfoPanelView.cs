namespace QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using QuanoLix.easySuite.Controllers.CommonFunctions;
    using QuanoLix.easySuite.easyModules.easyThreads.Controllers.InfoPanelController;
    using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
    using QuanoLix.easySuite.easyModules.easyThreads.Views.AddEditItemView;
    using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
    using QuanoLix.easySuite.Views.StatusBarView;
    
    
    #region #COMMENTEDOUT# 
    //<summary>
    //Summary description for CategoryItemInfoPanelView.
    //</summary>
    #endregion
    public class CategoryItemInfoPanelView : IInfoPanelView
    {
        #region #COMMENTEDOUT# 
        // <summary>
        // Initializes a new instance of the CategoryItemInfoPanelView class.
        // </summary>
        // <param name="suitestatusbar">
        // The status bar.
        // </param>
        // <param name="currentdatagrid">
        // The current datagrid.
        // </param>
        // <param name="currentmodule">
        // The current module.
        // </param>
        #endregion
        private const string MODULENAME = "CategoryItemInfoPanelView.cs";

        public CategoryItemInfoPanelView(SuiteStatusBar suitestatusbar, QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView.IDatagridView currentdatagrid, easyModule currentmodule)
            : base()
        {
            this.InitializeComponent();
            base.suiteStatusBar = suitestatusbar;
            base.currentDatagridView = currentdatagrid;
            base.currentModule = currentmodule;
            // The controller shares the same status bar and grid as this panel, so it reports to
            // the same places.
            base.infoPanelController = new CategoryItemInfoPanelController(suitestatusbar, currentdatagrid, currentModule);
        }

        public CategoryItemInfoPanelView(SuiteStatusBar suitestatusbar, QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView.IDatagridView currentdatagrid, int moduleid, easyModule currentmodule, Panel parenttoolbarpanel)
            : base()
        {
            this.InitializeComponent();
            base.suiteStatusBar = suitestatusbar;
            base.currentDatagridView = currentdatagrid;
            base.currentModuleID = moduleid;
            base.currentModule = currentmodule;
            base.parentToolBarPanel = parenttoolbarpanel;
            // This overload also passes the module ID, which LoadComboBox uses to load the
            // categories.
            base.infoPanelController = new CategoryItemInfoPanelController(suitestatusbar, currentdatagrid, moduleid, currentModule);
        }
        
        #region #COMMENTEDOUT# 
        //<summary>
        //Initializes the chart panel.
        //</summary>
        #endregion
        public override void InitializeChartInformation()
        {
            this.panelChartInformation.Location = new Point(2, panelToolBarHeight + heightMargin);
            // The chart information panel is as tall as the whole control. Later controls are
            // placed below its bottom edge.
            this.panelChartInformation.Size = new Size(this.Width - widthMargin * 2, this.Height);
            
            // Initialize chart title.
            this.InitializeChartTitle();

            // Intialize chart information label and chart information data
            this.InitializeInformationLabel();
            this.InitializeInformationData();

            this.panelChartInformation.BringToFront();
        }

        #region #COMMENTEDOUT# 
        //<summary>
        //Initializes the chart title panel.
        //</summary>
        #endregion
        public override void InitializeChartTitle()
        {
            Categories categoryDAO = new Categories();

            this.labelChartTitle.Visible = true;
            this.labelChartTitle.Location = new Point(widthMargin, heightMargin);
            this.labelChartTitle.Size = new Size(this.Width - this.labelChartTitle.Left - widthMargin, 23);
            
            if (this.currentDataRow != null)
            {
                // The title takes the category name only when a current row exists. Otherwise the
                // designer text stays.
                this.labelChartTitle.Text = this.currentDataRow[categoryDAO.FIELD_CATEGORYNAME].ToString();
            }

            this.labelChartTitle.BringToFront();

            // Intialize panel line
            this.panelLine.Visible = true;
            this.panelLine.Location = new Point(widthMargin, this.labelChartTitle.Top + this.labelChartTitle.Height + heightMargin);
            // The line fills the width from its left edge to the right margin, just below the
            // title.
            this.panelLine.Size = new Size(this.Width - this.panelLine.Left - widthMargin, 4);
            this.panelLine.BringToFront();
            categoryDAO = null;
        }

        #region #COMMENTEDOUT# 
        //<summary>
        //This routine initializes the chart information label section.
        //</summary>
        #endregion
        public override void InitializeInformationLabel()
        {
            // Do nothing
        }

        #region #COMMENTEDOUT# 
        //<summary>
        //This routine initializes the chart information data section.
        //</summary>
        #endregion
        public override void InitializeInformationData()
        {
            this.labelChartInformationData.Visible = true;
            this.labelChartInformationData.Location = new Point(this.labelChartInformationTitles.Left + this.labelChartInformationTitles.Width + widthMargin, this.panelLine.Top + this.panelLine.Height + heightMargin);
            // The data label fills the width left of the line after the titles label, and the
            // height from its top to the bottom of the control.
            this.labelChartInformationData.Size = new Size(this.panelLine.Width - this.labelChartInformationData.Left - widthMargin, this.Height - this.labelChartInformationData.Top);
            this.SetChartInformationDataBounds();
        }

        #region #COMMENTEDOUT# 
        //<summary>
        //This routine initializes the Picture section..
        //</summary>
        #endregion
        public override void InitializePicture()
        {
            this.panelDesignImage = null;
        }

        #region #COMMENTEDOUT# 
        //<summary>
        //This routine initialize the filtering section.
        //</summary>
        #endregion
        public override void InitializeFilters()
        {
            this.panelFilteringObjects.Location = new Point(2, this.panelChartInformation.Top + this.panelChartInformation.Height + heightMargin);
            // The filter panel takes half of the width that is left after one margin. For example,
            // a width of 400 with a margin of 4 gives (400 - 4) / 2 = 198.
            this.panelFilteringObjects.Size = new Size((this.Width - widthMargin) / 2, 40);

            // Set the size of the label to the width of the button
            this.labelComboBox.Size = new Size(75, 23);

            // For example, a 40-pixel panel and a 23-pixel label give 20 - 7 = 13, which places
            // the label near the vertical middle.
            this.labelComboBox.Location = new Point(2, this.panelFilteringObjects.Height / 2 - this.labelComboBox.Height / 3);
            this.labelComboBox.Text = "Category:";
            this.labelComboBox.Visible = true;

            // Initialize the combobox
            this.comboBox.Location = new Point(this.labelComboBox.Left + this.labelComboBox.Width, heightMargin);
            // The combo box stretches from just after the label to the right edge of the filter
            // panel.
            this.comboBox.Size = new Size(this.panelFilteringObjects.Width - this.comboBox.Left, 23);
            this.comboBox.Visible = true;
            this.comboBox.BringToFront();

            this.panelFilteringObjects.Visible = true;
        }

        #region #COMMENTEDOUT# 
        //<summary>
        //This routine initializes the button panel.
        //</summary>
        #endregion
        public override void InitializeButtons()
        {
            // Initialize the button panel
            this.panelButtons.Location = new Point(this.panelFilteringObjects.Left + this.panelFilteringObjects.Width + widthMargin, this.panelChartInformation.Top + this.panelChartInformation.Height + heightMargin);
            // The button panel sits to the right of the filter panel, at the same top, and is
            // about half the width.
            this.panelButtons.Size = new Size((this.Width - widthMargin * 2) / 2, 40);

            // Buttons are placed from right to left. Delete is anchored to the right edge, then
            // Edit and Add are each placed one margin to the left of the previous button. Moving
            // Delete first would shift the other two as well.
            this.buttonDelete.Location = new Point(this.panelButtons.Width - (widthMargin * 2) - this.buttonDelete.Width, heightMargin);

            this.buttonEdit.Location = new Point(this.buttonDelete.Left - widthMargin - this.buttonEdit.Width, heightMargin);

            this.buttonAdd.Location = new Point(this.buttonEdit.Left - widthMargin - this.buttonAdd.Width, heightMargin);

            this.buttonAdd.Visible = true;
            this.buttonEdit.Visible = true;
            this.buttonDelete.Visible = true;
            this.EnableEditButtons();
            this.panelButtons.BringToFront();
        }

        #region #COMMENTEDOUT# 
        //<summary>
        //This routine initializes the group column heading section.
        //</summary>
        #endregion
        public override void InitializeGroupHeadings()
        {
            // All sizes are zero, so the group heading panels are laid out with no width or
            // height.
            int width = 0, height = 0, spacer = 0;

            this.panelGroupColumnHeadings.Location = new Point(2, this.panelFilteringObjects.Top + this.panelFilteringObjects.Height + heightMargin);
            this.panelGroupColumnHeadings.Size = new Size(width + width + spacer, height);

            this.panelSource.Size = new Size(width, height);
            this.panelSource.Location = new Point(0, 0);

            this.panelSpacer.Size = new Size(spacer, height);
            this.panelSpacer.Location = new Point(this.panelSource.Left + this.panelSource.Width, heightMargin);

            this.panelMatch.Size = new Size(width, height);
            this.panelMatch.Location = new Point(this.panelSpacer.Left + this.panelSpacer.Width, heightMargin);

            this.panelGroupColumnHeadings.BringToFront();
        }

        #region #COMMENTEDOUT# 
        //<summary>
        //This routine initializes the combo box.
        //</summary>
        #endregion
        public override void LoadComboBox()
        {
            // The combo box is cleared before loading, so calling this again does not add
            // duplicate entries.
            this.ClearComboBox(this.comboBox);
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();
            Categories categoriesDAO = new Categories();

            // Check to see if we have to load the datatable
            if (this.parentDataTable == null)
            {
                // The category table is loaded from the module only once and then reused. Later
                // reloads filter the cached table instead of querying again. To pick up new data,
                // parentDataTable has to be set back to null first.
                this.parentDataTable = categoriesDAO.LoadByModule(this.currentModuleID);
                // This marks every loaded row as unchanged, so edits made later can be told apart
                // from the rows as they were loaded.
                this.parentDataTable.AcceptChanges();
            }

            // Both columns are converted before comparing, so the filter works whatever type the
            // columns hold. It leaves out the row with category ID 0 and every row flagged as
            // deleted.
            String dataSelectString = "Convert(" + categoriesDAO.FIELD_CATEGORYID + ", 'System.Int32') <> 0  and " + "Convert(" + categoriesDAO.FIELD_CATEGORYISDELETED + ", 'System.Boolean') = false";
            DataRow[] dataRowCollection = this.parentDataTable.Select(dataSelectString); 

            foreach (DataRow dataRow in dataRowCollection)
            {
                // Entries hold display-formatted names rather than IDs. Anything that maps a
                // selection back to a row has to match on this formatted text.
                comboBox.Items.Add(formatFunctions.FormatStringForDisplay(dataRow[categoriesDAO.FIELD_CATEGORYNAME].ToString()));
            }

            // Sorting is turned on after the items are added, so index 0 below is the first
            // category in alphabetical order, not the first one in the table.
            comboBox.Sorted = true;

            if (comboBox.Items.Count > 0)
            {
                comboBox.SelectedIndex = 0;
                // The handler is called directly so the views that depend on the selection update
                // to the first category. When the list is empty, nothing is selected and the
                // handler is not called.
                this.comboBox_SelectedIndexChanged(new object(), new EventArgs());
            }

            this.comboBox.Visible = true;

            formatFunctions = null;
            categoriesDAO = null;
        }

        #region #COMMENTEDOUT# 
        //<summary>
        //Reload the combo box and the current choice it was on.
        //</summary>
        #endregion
        public override void ReloadComboBox()
        {
            // Store the current selected category
            string currentsubmenuitem = null;

            if (this.comboBox != null)
            {
                if (this.comboBox.SelectedItem != null)
                {
                    currentsubmenuitem = this.comboBox.SelectedItem.ToString();
                }
            }

            this.LoadComboBox(true);

            if (this.comboBox != null)
            {
                // The previous choice is restored by matching its display text. If that category
                // is gone after the reload, the earlier selection is not found. When nothing was
                // selected before, this sets null.
                this.comboBox.SelectedItem = currentsubmenuitem;
                // The handler is called again so the dependent views follow the restored
                // selection.
                this.comboBox_SelectedIndexChanged(new object(), new EventArgs());
            }
        }

        #region #COMMENTEDOUT# 
        //<summary>
        //Handles the delete checkbox form.
        //</summary>
        //<param name="sender">
        //The sender object.
        //</param>
        //<param name="e">
        //The eventargs object.
        //</param>
        #endregion
        public override void checkBoxShowDeleted_CheckedChanged(object sender, EventArgs e)
        {
            if (this.currentDatagridView != null)
            {
                // The grid filter is applied to the current category, and includes deleted rows
                // only when the check box is checked.
                this.currentDatagridView.ApplyFilter(currentID, this.checkBoxShowDeleted.Checked);
            }
        }

        #region #COMMENTEDOUT# 
        //<summary>
        //Adds a new category item to the database.
        //</summary>
        //<param name="sender">
        //The sender object.
        //</param>
        //<param name="e">
        //The event object.
        //</param>
        #endregion
        public override void buttonAdd_Click(object sender, EventArgs e)
        {
            // The dialog is kept in the addEditItem field while it is open, and the using block
            // disposes it when the block ends.
            using (this.addEditItem = new CategoryItemAddEditItemView(null, "Add", this.currentID, this.mdiParent, currentModule))
            {
                if (this.addEditItem.ShowDialog(this) == DialogResult.OK)
                {
                    bool success = false;
                    if (this.infoPanelController != null)
                    {
                        // A parent ID of 0 is used when no parent is chosen in the dialog.
                        int currentparentid = 0;
                        if (addEditItem.comboBoxParent.SelectedItem != null) {
                            currentparentid = this.infoPanelController.GetCategoryItemID(this.currentID, addEditItem.comboBoxParent.SelectedItem.ToString());
                        }

                        // The grid lets go of its view while the item comes in and is bound to it
                        // again after: under Mono a grid bound to an empty view that gets a row
                        // ended in IndexOutOfRange at the Select below.
                        this.currentDatagridView.SetDataBinding(null, "");
                        success = this.infoPanelController.Add(this.currentID, addEditItem.textBoxName.Text, addEditItem.textBoxDescription.Text, currentparentid, this.addEditItem.labelImageFileName.Text, this.addEditItem.labelEmbeddedImage.Text);
                        this.currentDatagridView.SetDataBinding(this.currentDatagridView.CurrentDataView, "");
                    }

                    // The grid and the open charts are refreshed only when the controller reports
                    // that the add succeeded.
                    if (success)
                    {
                        this.IsDirty = true;
                        if (this.currentDatagridView != null)
                        {
                            this.currentDatagridView.IsDirty = true;

                            // Highlights the current row and then refresh the forms
                            this.currentDatagridView.UnselectAllRows();

                            if (this.currentDatagridView.CurrentDataView != null)
                            {
                                // The new row is taken to be the last one in the current view. For
                                // example, a view with 5 rows selects and scrolls to index 4.
                                this.currentDatagridView.SetCurrentRow(this.currentDatagridView.CurrentDataView.Count - 1);
                                this.currentDatagridView.Select(this.currentDatagridView.CurrentDataView.Count - 1);
                                this.currentDatagridView.ScrollToRow(this.currentDatagridView.CurrentDataView.Count - 1);
                            }

                            if (this.currentDatagridView.currentModule != null)
                            {
                                // Update the chart in the mdi children
                                this.currentDatagridView.currentModule.UpdateUnsavedDataInOpenCharts(this.currentDatagridView.CurrentChartTypeID, this.currentID);
                            }

                            // Enable the context menu items
                            this.currentDatagridView.EnableMenuItems();
                        }

                        this.EnableEditButtons();
                    }
                }
            }

            // The field is cleared so it does not keep pointing at the disposed dialog.
            this.addEditItem = null;
        }

        #region #COMMENTEDOUT# 
        //<summary>
        //Edits a category item to the database.
        //</summary>
        //<param name="sender">
        //The sender object.
        //</param>
        //<param name="e">
        //The event object.
        //</param>
        #endregion
        public override void buttonEdit_Click(object sender, EventArgs e)
        {
            // The dialog is filled from the grid's current row. The using block disposes the
            // dialog when the block ends.
            using (this.addEditItem = new CategoryItemAddEditItemView(this.currentDatagridView.CurrentDataRow, "Edit", this.currentID, this.mdiParent, currentModule))
            {
                if (this.addEditItem.ShowDialog(this) == DialogResult.OK)
                {
                    bool success = false;
                    if (this.infoPanelController != null)
                    {
                        CategoryItems categoryItemsDAO = new CategoryItems();
                        int currentparentid = 0;
                        if (addEditItem.comboBoxParent.SelectedItem != null)
                        {
                            currentparentid = this.infoPanelController.GetCategoryItemID(this.currentID, addEditItem.comboBoxParent.SelectedItem.ToString());
                        }

				        int currentitemid = 0;
				        if (this.currentDatagridView != null) 
				        {
					        if (this.currentDatagridView.CurrentDataRow != null) 
					        {
						        // The item ID is read from the current grid row. It stays 0 when
						        // there is no grid or no current row.
						        currentitemid = Convert.ToInt32(this.currentDatagridView.CurrentDataRow[categoryItemsDAO.FIELD_CATEGORYITEMID].ToString());
					        }
				        }
                        success = this.infoPanelController.Edit(currentitemid, this.currentID, addEditItem.textBoxName.Text, addEditItem.textBoxDescription.Text, currentparentid, this.addEditItem.labelImageFileName.Text, this.addEditItem.labelEmbeddedImage.Text);
                        categoryItemsDAO = null;
                    }

                    // This step and the grid refresh below run only when the controller reports
                    // that the edit succeeded.
                    if (success)
                    {
                    this.SetChartInformationData();
                    this.SetChartInformationDataBounds();
                                
                    this.IsDirty = true;
                    if (this.currentDatagridView != null)
                    {
                        this.currentDatagridView.IsDirty = true;
                        // may have to update charts if name changes
                        this.currentDatagridView.Refresh();

                        if (this.currentDatagridView.currentModule != null)
                        {
                            this.currentDatagridView.currentModule.UpdateUnsavedDataInOpenCharts(this.currentDatagridView.CurrentChartTypeID, this.currentID);
                        }

                        // Enable the context menu items
                        this.currentDatagridView.EnableMenuItems();
                    }

                    this.EnableEditButtons();
                    }
                }
            }

            // The field is cleared after disposal, as in buttonAdd_Click.
            this.addEditItem = null;
        }

        #region #COMMENTEDOUT# 
        //<summary>
        //Resize the entire control.
        //</summary>
        //<param name="chartWidth">
        //The chart width.
        //</param>
        //<param name="top">
        //The top of the panel.
        //</param>
        #endregion
        public override void ResizePanel(int chartWidth, int top)
        {
            // If the tool bar is present, need to resize it in a special way
            if (this.parentToolBarPanel != null)
            {
                // When a parent toolbar is present, the panel is kept directly below it whatever
                // top is passed in.
                if (this.Top != this.parentToolBarPanel.Height)
                    this.Top = this.parentToolBarPanel.Height;
            }

            // Resize the width - The width should match the width of the chart.
            // In this case the chart width will actually be the same for all of them, the width of the chart. But lets play it
            // as correct as possible
            if (this.Width != chartWidth)
            {
                // The child controls are laid out again only when the width actually changes. A
                // call with the same width leaves the layout as it is.
                this.Width = chartWidth;

                // Resize all of the controls inside the panel - should only be done if the width is changed
                this.SetPictureBounds();
                this.SetChartInformationBounds();
                this.SetSwatchBounds();
                this.SetGroupColumnsBounds();
                // Buttons must be placed before filters, because SetFiltersBounds positions the
                // filter panel from the bottom of the button panel.
                this.SetButtonsBounds(0);
                this.SetFiltersBounds();

                // Resize the height - The height should match the height of the control objects in the panel
                this.Height = this.panelFilteringObjects.Top + this.panelFilteringObjects.Height + heightMargin + heightMargin;

                this.panelChartInformation.BringToFront();
                this.panelButtons.BringToFront();
            }
        }

        #region #COMMENTEDOUT# 
        //<summary>
        //The resize panel.
        //</summary>
        //<param name="chartWidth">
        //The chart Width.
        //</param>
        //<param name="top">
        //The top.
        //</param>
        //<param name="spacerLeft">
        //The spacer left.
        //</param>
        #endregion
        public override void ResizePanel(int chartWidth, int top, int spacerLeft)
        {
            // The base layout is done first, then the group columns are placed again using the
            // spacer position.
            this.ResizePanel(chartWidth, top);

            // now resize groups accordingly
            this.SetGroupColumnsBounds(spacerLeft);
        }

        #region #COMMENTEDOUT# 
        //<summary>
        //This routine sets the chart panel boundaries
        //</summary>
        #endregion
        public override void SetChartInformationDataBounds()
        {
            string labelvalue = "";
            // This replaces the category name set in InitializeChartTitle.
            // InitializeChartInformation calls this after the title step, so the title ends up as
            // the fixed text.
            this.labelChartTitle.Text = "Category Items";
            this.Text = "Category Items";
            if (this.Parent != null)
            {
                this.Parent.Text = "Category Items";
            }

            this.labelChartInformationData.Text = labelvalue;

            this.SetImage("");

            this.labelChartTitle.BringToFront();
            this.labelChartInformationData.BringToFront();

            this.SetStatusBar();
        }

        #region #COMMENTEDOUT# 
        //<summary>
        //This routine sets the chart information data fields.
        //</summary>
        #endregion
        public override void SetChartInformationData()
        {
            // Do nothing
        }

        #region #COMMENTEDOUT# 
        //<summary>
        //This routine sets the bounds of the filtering section.
        //</summary>
        #endregion
        public override void SetFiltersBounds()
        {
            // The filter panel is placed one margin below the button panel. Each property is only
            // assigned when it differs, which avoids needless layout updates.
            if (this.panelFilteringObjects.Top != this.panelButtons.Top + this.panelButtons.Height + heightMargin)
                this.panelFilteringObjects.Top = this.panelButtons.Top + this.panelButtons.Height + heightMargin;

            if (this.panelFilteringObjects.Left != heightMargin) 
				this.panelFilteringObjects.Left = heightMargin;
                
            if (this.panelFilteringObjects.Width != this.Width - this.panelFilteringObjects.Left - widthMargin) 
				this.panelFilteringObjects.Width = this.Width - this.panelFilteringObjects.Left - widthMargin;

            // Adjust the checkboxshowdeleted position so that the checkbox is on the right side of the panel
            if (this.checkBoxShowDeleted.Left != this.panelFilteringObjects.Width - this.checkBoxShowDeleted.Width - widthMargin)
                this.checkBoxShowDeleted.Left = this.panelFilteringObjects.Width - this.checkBoxShowDeleted.Width - widthMargin;

            this.checkBoxShowDeleted.Visible = true;
            this.checkBoxShowDeleted.BringToFront();

            if (this.labelComboBox.Top != heightMargin * 2)
                this.labelComboBox.Top = heightMargin * 2;

            if (this.labelComboBox.Left != heightMargin)
                this.labelComboBox.Left = heightMargin;

            this.labelComboBox.Visible = true;
            this.labelComboBox.BringToFront();

            if (this.comboBox.Top != heightMargin)
                this.comboBox.Top = heightMargin;

            if (this.comboBox.Left != this.labelComboBox.Left + this.labelComboBox.Width + widthMargin)
                this.comboBox.Left = this.labelComboBox.Left + this.labelComboBox.Width + widthMargin;

            // The combo box fills the space between the label and the check box, with one margin
            // of gap on each side.
            if (this.comboBox.Width != this.checkBoxShowDeleted.Left - widthMargin - this.comboBox.Left)
                this.comboBox.Width = this.checkBoxShowDeleted.Left - widthMargin - this.comboBox.Left;

            int filteringitemsheight = this.GetHeightOfPanelControls(this.panelFilteringObjects);
            // The panel height is the height of its contents plus one margin above and one below.
            if (this.panelFilteringObjects.Height != heightMargin + filteringitemsheight + heightMargin)
                this.panelFilteringObjects.Height = heightMargin + filteringitemsheight + heightMargin;

            this.panelFilteringObjects.BringToFront();
            this.panelFilteringObjects.Visible = true;
        }

        #region #COMMENTEDOUT# 
        //<summary>
        //This method enables the edit buttons.
        //</summary>
        #endregion
        public override void EnableEditButtons()
        {
            this.buttonAdd.Enabled = true;

            this.buttonEdit.Enabled = true;
            this.buttonDelete.Enabled = true;
        }

        #region #COMMENTEDOUT# 
        //<summary>
        //Set the status bar.
        //</summary>
        #endregion
        public override void SetStatusBar()
        {
            // The status bar gets an empty name when there is no combo box or nothing is selected.
            string name = "";
            if (this.comboBox != null)
            {
                if (this.comboBox.SelectedItem != null)
                {
                    name = this.comboBox.SelectedItem.ToString();
                }
            }

            this.SetStatusBar(name);
        }
    }
}
