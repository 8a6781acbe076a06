/*
 * Shows one item of the websites category as a titled header, then a strip with a category combo
 * box and a show-deleted check box, then Add, Edit and Delete buttons, all lined up below the
 * header. InitializePanel must run after construction: it loads the category table once, picks the
 * current row, lays out the controls and has the controller fill the combo box. Choosing a combo
 * entry finds the matching row, stores it as the controller's current row and its ID in currentID,
 * and that ID filters the shared links view. Add, Edit and Delete act on that links view with
 * currentID as parent and the selected link panel's Tag as child, then mark panel and links view
 * dirty and refresh the module's menu items. ResizePanel works out the layout again from the panel
 * width and a top offset, and most setters only assign when the value differs.
 */
#region Using Directives

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.LinksView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.PictureView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.TreeViewView;
using QuanoLix.easySuite.Views.StatusBarView;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

#endregion

namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.InfoPanelView
{
    /// <summary>
    /// Info panel for one website category: it picks the category, filters the linked websites, adds,
    /// opens or deletes links, and lays out its own controls on resize.
    /// </summary>
    public class CategoryItemWebsitesInfoPanelView: IInfoPanelView
	{
        private const string MODULENAME = "CategoryItemWebsitesInfoPanelView.cs";
        /// <summary>
        /// This lightest constructor sets only the status bar and links view. It leaves
        /// currentModule, currentID, websiteChartTypeID and panelToolBarPanel as the base holds
        /// them, and the controller it builds knows only the status bar.
        /// </summary>
        public CategoryItemWebsitesInfoPanelView(SuiteStatusBar suitestatusbar, ILinksView currentlinkview)
            : base()
        {
            this.InitializeComponent();
            this.suiteStatusBar = suitestatusbar;
            this.currentLinksView = currentlinkview;

            this.infoPanelController = new CategoryItemWebsitesInfoPanelController(suitestatusbar);
		} //CategoryItemWebsitesInfoPanelView

        /// <summary>
        /// Hands the same module, chart type and item ID to both this view and its controller, so
        /// both start from the same current item until a combo selection replaces currentID here.
        /// </summary>
        public CategoryItemWebsitesInfoPanelView(SuiteStatusBar suitestatusbar, ILinksView currentlinkview,
            easyModule currentmodule, int websitecharttypeid, int currentid)
            : base()
        {
            this.InitializeComponent();
            this.suiteStatusBar = suitestatusbar;
            this.currentLinksView = currentlinkview;
            this.currentModule = currentmodule;
            this.currentID = currentid;
            this.websiteChartTypeID = websitecharttypeid;

            this.infoPanelController = new CategoryItemWebsitesInfoPanelController(
                suitestatusbar, currentmodule, websitecharttypeid, currentid);        
        } //CategoryItemWebsitesInfoPanelView
    
        /// <summary>
        /// Same as the five-argument constructor, and it also keeps the toolbar panel given by the
        /// host.
        /// </summary>
        public CategoryItemWebsitesInfoPanelView(SuiteStatusBar suitestatusbar, ILinksView currentlinkview, 
            easyModule currentmodule, int websitecharttypeid, int currentid, Panel paneltoolbarpanel)
            : base()
        {
            this.InitializeComponent();
            this.suiteStatusBar = suitestatusbar;
            this.currentLinksView = currentlinkview;
            this.currentModule = currentmodule;
            this.currentID = currentid;
            this.websiteChartTypeID = websitecharttypeid;
            this.panelToolBarPanel = paneltoolbarpanel;

            this.infoPanelController = new CategoryItemWebsitesInfoPanelController(suitestatusbar, currentmodule, websitecharttypeid, currentid);
        } //CategoryItemWebsitesInfoPanelView


        /// <summary>
        /// Order matters here. The data is loaded first because the title reads the controller's
        /// current row. The chart information is placed before the buttons and filters because both
        /// take their top from its bottom. The status bar is set last so it reflects what was
        /// loaded.
        /// </summary>
        public override void InitializePanel(int paneltoolbarheight)
        {
            this.panelToolBarHeight = paneltoolbarheight;
            this.InitializeData();
            this.InitializeChartInformation();
            this.InitializePicture();
            this.InitializeButtons();
            // Right after InitializeButtons, this moves panelButtons under panelChartInformation.
            // It replaces the top InitializeButtons took from panelFilteringObjects, which
            // InitializeFilters has not placed yet at this point.
            this.SetButtonsBounds(0);

            this.InitializeFilters();
            if (infoPanelController != null)
            {
                // The combo box is filled only after InitializeFilters, so by then it already has
                // its final place and width.
                infoPanelController.LoadComboBox(this.comboBox);
            }

            this.InitializeGroupHeadings();

            if (infoPanelController != null)
            {
                this.infoPanelController.SetStatusBar();
            }
        } //InitializePanel
        
        /// <summary>
        /// The information panel starts just under the toolbar height plus one margin and is first
        /// made as tall as the whole view. SetChartInformationBounds later shrinks it to fit its
        /// contents. Title, label and data are set up in this order because each one takes its
        /// position from the previous one.
        /// </summary>
        public override void InitializeChartInformation()
        {
            this.panelChartInformation.Location = new System.Drawing.Point(
                2, this.panelToolBarHeight + this.heightMargin);
            this.panelChartInformation.Size = new System.Drawing.Size(
                this.Width - this.widthMargin*2, this.Height);
            this.InitializeChartTitle();
            this.InitializeInformationLabel();
            this.InitializeInformationData();
            this.panelChartInformation.BringToFront();
        } //InitializeChartInformation


        /// <summary>
        /// The CategoryItems instance only supplies the column name for the title. Without a
        /// controller or current row, the title keeps whatever text it already had.
        /// </summary>
        public override void InitializeChartTitle()
        {
            CategoryItems itemsDAO = new CategoryItems();
            this.labelChartTitle.Visible = true;
            this.labelChartTitle.Location = new System.Drawing.Point(this.widthMargin, this.heightMargin);
            this.labelChartTitle.Size = new System.Drawing.Size(this.Width - this.labelChartTitle.Left - this.widthMargin, 23);
            if (this.infoPanelController != null)
            {
                if (this.infoPanelController.currentDataRow != null)
                {
                    this.labelChartTitle.Text = this.infoPanelController.currentDataRow[itemsDAO.FIELD_CATEGORYITEMNAME].ToString();
                }
            }
            this.labelChartTitle.BringToFront();

            // A 4-pixel bar sits one margin under the title; the titles and data labels below take
            // their top from its bottom.
            this.panelLine.Visible = true;
            this.panelLine.Location = new System.Drawing.Point(
                this.widthMargin, this.labelChartTitle.Top + this.labelChartTitle.Height + this.heightMargin);
            this.panelLine.Size = new System.Drawing.Size(this.Width - this.panelLine.Left - this.widthMargin, 4);
            this.panelLine.BringToFront();

            itemsDAO = null;
        } //InitializeChartTitle

        /// <summary>
        /// The captions column gets a fixed width of 140 minus one margin, e.g. 135 when
        /// widthMargin is 5, and empty text. Its height runs to the bottom margin of the view.
        /// </summary>
        public override void InitializeInformationLabel()
        {
            string strInformationLabel = "";
            this.labelChartInformationTitles.Visible = true;
            this.labelChartInformationTitles.Location = new System.Drawing.Point(this.widthMargin,
                this.panelLine.Top + this.panelLine.Height + this.heightMargin);
            this.labelChartInformationTitles.Size = new System.Drawing.Size(
                140 - this.widthMargin,
                this.Height - this.labelChartInformationTitles.Top - this.heightMargin);
            this.labelChartInformationTitles.Text = strInformationLabel;
            this.labelChartInformationTitles.BringToFront();
        } //InitializeInformationLabel

        /// <summary>
        /// The data label starts one margin right of the captions column and ends one margin before
        /// the line's right edge. E.g. line Left 5 and Width 290 with captions 5+135: Left 145,
        /// Width 290-145-5 = 140.
        /// </summary>
        public override void InitializeInformationData()
        {
            this.labelChartInformationData.Visible = true;
            this.labelChartInformationData.Location = new System.Drawing.Point(
                this.labelChartInformationTitles.Left + this.labelChartInformationTitles.Width + this.widthMargin, 
                this.panelLine.Top + this.panelLine.Height + this.heightMargin);
            this.labelChartInformationData.Size = new System.Drawing.Size(
                this.panelLine.Width - this.labelChartInformationData.Left - this.widthMargin,
                this.Height - this.labelChartInformationData.Top);

            // Fills the title, the view's Text and the data label from the current row once the
            // label bounds are known.
            this.SetChartInformationDataBounds();
        } //InitializeInformationData

        /// <summary>
        /// Dropping the image panel reference means the null checks in SetPictureBounds skip hiding
        /// it and skip the picture layout.
        /// </summary>
        public override void InitializePicture()
        {
            this.panelWebsiteImage = null;
        } //InitializePicture


        /// <summary>
        /// The filter strip is 40 pixels high and sits one margin under the information panel. With
        /// integer division the label's top is 40/2 - 23/3 = 20 - 7 = 13. The combo box starts
        /// right after the 75-pixel label and fills the rest of the strip.
        /// </summary>
        public override void InitializeFilters()
        {
            this.panelFilteringObjects.Location = new System.Drawing.Point(
                2, this.panelChartInformation.Top + this.panelChartInformation.Height + this.heightMargin);
            this.panelFilteringObjects.Size = new System.Drawing.Size(this.Width - this.widthMargin, 40);

            this.labelComboBox.Size = new System.Drawing.Size(75, 23);
            this.labelComboBox.Location = new System.Drawing.Point(2, 
                this.panelFilteringObjects.Height/2 - this.labelComboBox.Height/3);
            this.labelComboBox.Text = "Category:";
            this.labelComboBox.Visible = true;

            this.comboBox.Location = new System.Drawing.Point(
                this.labelComboBox.Left + this.labelComboBox.Width, this.heightMargin);
            this.comboBox.Size = new System.Drawing.Size(
                this.panelFilteringObjects.Width - this.comboBox.Left, 23);
            this.comboBox.Visible = true;
            this.comboBox.BringToFront();

            this.panelFilteringObjects.Visible = true;
        } //InitializeFilters

        /// <summary>
        /// Buttons are placed right to left: Delete at the panel's right edge less two margins,
        /// then Edit and Add each one margin further left. enableEditButtons then sets their
        /// enabled state from the links view.
        /// </summary>
        public override void InitializeButtons()
        {
            this.panelButtons.Location = new System.Drawing.Point(
                2, this.panelFilteringObjects.Top + this.panelFilteringObjects.Height + this.heightMargin);
            this.panelButtons.Size = new System.Drawing.Size(this.Width - this.widthMargin*2, 40);

            this.buttonDelete.Location = new System.Drawing.Point(
                this.panelButtons.Width - this.widthMargin * 2 - this.buttonDelete.Width, this.heightMargin);
            this.buttonEdit.Location = new System.Drawing.Point(
                this.buttonDelete.Left - this.widthMargin - this.buttonEdit.Width, this.heightMargin);
            this.buttonAdd.Location = new System.Drawing.Point(
                this.buttonEdit.Left - this.widthMargin - this.buttonAdd.Width, this.heightMargin);
            this.buttonAdd.Visible = true;
            this.buttonEdit.Visible = true;
            this.buttonDelete.Visible = true;
            this.enableEditButtons();
            this.panelButtons.BringToFront();
        } //InitializeButtons

        public override void InitializeGroupHeadings()
        {
            // All three local sizes are zero. The spacer and match panels therefore get zero size,
            // each placed at the right edge of the one before it, so the column headings take no
            // room.
            int sectionHeading_heightMargin = 0;
            int sectionHeading_widthMargin = 0;
            int spacer_widthMargin = 0;

            this.panelGroupColumnHeadings.Location = new System.Drawing.Point(
                2, this.panelFilteringObjects.Top + this.panelFilteringObjects.Height + this.heightMargin);
            this.panelGroupColumnHeadings.Size = new System.Drawing.Size(0,0);

            this.panelSource.Size = new System.Drawing.Size(0,0);
            this.panelSource.Location = new System.Drawing.Point(0, 0);
            this.panelSpacer.Size = new System.Drawing.Size(spacer_widthMargin, sectionHeading_heightMargin);
            this.panelSpacer.Location = new System.Drawing.Point(this.panelSource.Left + this.panelSource.Width, this.heightMargin);
            this.panelMatch.Size = new System.Drawing.Size(sectionHeading_widthMargin, sectionHeading_heightMargin);
            this.panelMatch.Location = new System.Drawing.Point(this.panelSpacer.Left + this.panelSpacer.Width, this.heightMargin);

            this.panelGroupColumnHeadings.BringToFront();
        } //InitializeGroupHeadings


        /// <summary>
        /// The category table is loaded only on the first call and then reused; the WEBSITES
        /// category ID comes from the controller. InitializeCurrentDataRow runs on every call, even
        /// when the table was kept.
        /// </summary>
        public override void InitializeData()
        {
            if (parentDataTable == null)
            {
                int categoryid = infoPanelController.GetCategoryID("WEBSITES");

                CategoryItems itemsDAO = new CategoryItems();
                parentDataTable = itemsDAO.LoadByCategory(categoryid);
                itemsDAO = null;
            }

            InitializeCurrentDataRow();
        } //InitializeData


        /// <summary>
        /// Only a non-null selection changes the current row. When Find returns no row, the
        /// controller's row and currentID stay as they were, so the filter below runs again for the
        /// previous category.
        /// </summary>
        public override void comboBox_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            if (comboBox.SelectedItem != null)
            {
                CategoryItems itemsDAO = new CategoryItems();

                string strWhere = "";
                if (comboBox.SelectedItem != null)
                {
                    // Single quotes are doubled, as in quoted literals of DataTable and SQL filter
                    // text. For example, Kids' Games becomes Kids'' Games before it is passed to
                    // Find.
                    strWhere = comboBox.SelectedItem.ToString().Replace("'","''");                    
                }

                DataRow foundRow = itemsDAO.Find(parentDataTable, strWhere);                
                if (foundRow != null)
                {
                    if (infoPanelController != null)
                    {
                        infoPanelController.currentDataRow = foundRow;
                        // The ID goes through ToString and Convert.ToInt32, so a non-numeric ID
                        // column value would throw here.
                        currentID = System.Convert.ToInt32(infoPanelController.currentDataRow[itemsDAO.FIELD_CATEGORYITEMID].ToString());
                    }
                }
                
                itemsDAO = null;
            }

            // This runs even with no selection. In that case the title falls back to "Websites By
            // Category" when no row is current.
            this.SetChartInformationDataBounds();

            if (currentLinksView != null)
            {
                // Restricts the links view to links whose parent is the chosen category, then
                // repaints it.
                currentLinksView.ApplyFilter(currentID);
                currentLinksView.Refresh();
            }
            if (infoPanelController != null)
            {
                this.infoPanelController.SetStatusBar();
            }
        } //comboBox_SelectedIndexChanged


        /// <summary>
        /// Filters again for the current category and passes whether deleted links should be
        /// included.
        /// </summary>
        public override void checkBoxShowDeleted_CheckedChanged(object sender, EventArgs e)
        {
            if (currentLinksView != null)
            {
                currentLinksView.ApplyFilter(currentID, checkBoxShowDeleted.Checked);                
            }
        }//checkBoxShowDeleted_CheckedChanged


        /// <summary>
        /// The dialog gets the current row, the "Add" mode, the parent ID, the MDI parent and the
        /// module. The using block disposes it when the block ends, and the field is cleared
        /// afterwards. Menu items are refreshed whether or not a dialog was shown.
        /// </summary>
        public override void buttonAdd_Click(object sender, EventArgs e)
        {
            if (infoPanelController != null)
            {
                this.addEditItem = new CategoryItemWebsiteAddEditItemView(
                    infoPanelController.currentDataRow, "Add", currentID, this.mdiParent, this.currentModule);
                using (IAddEditItemView prop = this.addEditItem)
                {
                    if (addEditItem.ShowDialog(this) == DialogResult.OK)
                    {
                        int parentID = this.currentID;
                        // The new item's ID is read from the dialog after it closes but before it
                        // is disposed at the end of the using block.
                        int childID = addEditItem.currentID;
                        bool isCreated = false;
                        if (this.currentLinksView != null)
                        {
                            // Links the chosen category as parent to the item the dialog returned.
                            // Only a true result leads to marking the panel and links view dirty.
                            isCreated = this.currentLinksView.Add(parentID, childID);
                        }
                        if (isCreated)
                        {
                            SetChartInformationData();
                            SetDirtyFlags(true);
                        }
                    }
                } // using
            }

            if (this.currentModule != null)
                this.currentModule.EnableMenuItems();

            this.addEditItem = null;
        } //buttonAdd_Click

        /// <summary>
        /// Opens the selected link's item as a chart of websiteChartTypeID. Nothing happens without
        /// a selected link panel.
        /// </summary>
        public override void buttonEdit_Click(object sender, EventArgs e)
        {
            int intCategoryItemCategoryItemID = 0;
            if (this.currentLinksView != null)
            {
                if (this.currentLinksView.CurrentSelectedLinkPanel != null)
                {
                    // Tag must hold a boxed int. A null Tag or any other type throws on this
                    // unboxing cast.
                    intCategoryItemCategoryItemID = (int)this.currentLinksView.CurrentSelectedLinkPanel.Tag;

                    if (this.currentModule != null)
                    {
                        this.currentModule.OpenChart(
                            websiteChartTypeID, intCategoryItemCategoryItemID);
                    }
                    // The links view is marked dirty even when there is no module to open the
                    // chart.
                    this.currentLinksView.IsDirty = true;
                }
            }

            if (this.currentModule != null)
                this.currentModule.EnableMenuItems();
        }//buttonEdit_Click


        /// <summary>
        /// With no selected link panel, the child ID stays 0 and the identifier stays empty. The
        /// confirmation still appears, with the links view's own message if it has one.
        /// </summary>
        public override void buttonDelete_Click(object sender, EventArgs e)
        {
            int intCategoryItemCategoryItemID = 0;
            if (this.currentLinksView != null)
            {
                if (this.currentLinksView.CurrentSelectedLinkPanel != null)
                {
                    intCategoryItemCategoryItemID = (int)this.currentLinksView.CurrentSelectedLinkPanel.Tag;
                }
            }

            string identifier = "";
            if (this.currentLinksView != null)
            {
                if (this.currentLinksView.CurrentSelectedLinkPanel != null)
                {
                    identifier = currentLinksView.currentSelectedLinkPanel.Text;
                }
            }
    		
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            string strMsg = "Are you sure you want to delete this website?";
            if (this.currentLinksView != null)
            {
                strMsg = this.currentLinksView.GetDeleteMessage();
            
            }
            string strCaption = "Confirm Delete";
            
            // The message box has no owner window (null) and offers Yes and No; only Yes goes on
            // to the delete.
            DialogResult user_response = commonFormFunctions.MsgBox(null, strMsg, strCaption, MessageBoxButtons.YesNo);
            if (user_response == DialogResult.Yes)
            {
                int parentID = this.currentID;
                bool deleteStatus = false;
                if (this.currentLinksView != null)
                {
                    // Removes the link from the current category to the selected item.
                    deleteStatus = this.currentLinksView.Delete(parentID, intCategoryItemCategoryItemID);
                }
                SetChartInformationData();
                SetDirtyFlags(true);
                if (this.currentLinksView != null)
                {
                    // Rebuilds the links view at this panel's width and the links view's own
                    // current height, so the removed link disappears.
                    currentLinksView.Reload(this.Width, this.currentLinksView.Height);
                }
            }

            if (this.currentModule != null)
                this.currentModule.EnableMenuItems();

            commonFormFunctions = null;
        } //buttonDelete_Click
 
        
        /// <summary>
        /// Everything is placed again from the new width and top. The information bounds come
        /// before buttons and filters because both take their top from its bottom. SetFiltersBounds
        /// calls SetButtonsBounds again with widthMargin, so the final button places come from that
        /// second call.
        /// </summary>
        public override void ResizePanel(int chartWidth, int top)
        {
            int panelHeight;

            if (this.Top != top + this.heightMargin)
                this.Top = top + this.heightMargin;
            if (this.Width != chartWidth)
                this.Width = chartWidth;
         
            this.SetPictureBounds();
            this.SetChartInformationBounds();
            this.SetSwatchBounds();
            this.SetGroupColumnsBounds();
            this.SetButtonsBounds(0);
            this.SetFiltersBounds();

            // The panel ends one margin under the buttons. E.g. buttons top 70 and height 40 with
            // margin 5 give a height of 115.
            panelHeight = this.panelButtons.Top + this.panelButtons.Height + this.heightMargin;
            if (this.Height != panelHeight)
                this.Height = panelHeight;

            this.panelChartInformation.BringToFront();
            this.panelButtons.BringToFront();
        }//ResizePanel


        /// <summary>
        /// Runs the full resize, then passes spacerLeft to the one-argument SetGroupColumnsBounds
        /// after the headings have been hidden.
        /// </summary>
        public override void ResizePanel(int chartWidth, int top, int spacerLeft)
        {
            ResizePanel(chartWidth, top);
            SetGroupColumnsBounds(spacerLeft);
        }  //ResizePanel


        /// <summary>
        /// The image panel and enlarge link are hidden whenever they exist. The layout block also
        /// needs the image panel to be visible, and after InitializePicture that panel is null.
        /// </summary>
        public override void SetPictureBounds()
        {
            int panelLeft;
            int panelItemLeft;
    
            
            if (this.panelWebsiteImage != null)
                panelWebsiteImage.Visible = false;

            if (this.linkLabelEnlargePicture != null)
                linkLabelEnlargePicture.Visible = false;
            
            if ((this.pictureBoxWebsiteImage != null) && (this.pictureBoxWebsiteImage.Visible) &&
                (panelWebsiteImage != null)&&(panelWebsiteImage.Visible))
            {
                // Right-aligns the image panel two margins from the view's right edge.
                panelLeft = this.Width - this.panelWebsiteImage.Width - this.widthMargin*2;
                if (this.panelWebsiteImage.Left != panelLeft)
                    this.panelWebsiteImage.Left = panelLeft;
                // Centres the picture box inside its panel; e.g. a panel 200 wide and a picture
                // 160 wide give a left of 20.
                panelItemLeft = (this.panelWebsiteImage.Width - this.pictureBoxWebsiteImage.Width)/2;
                if (this.pictureBoxWebsiteImage.Left != panelItemLeft)
                    this.pictureBoxWebsiteImage.Left = panelItemLeft;
                this.panelWebsiteImage.Refresh();
            }
        }//SetPictureBounds


        /// <summary>
        /// Unlike InitializeChartInformation, the top here is one margin from the view's top, not
        /// below the toolbar height. The width runs to one margin from the right edge.
        /// </summary>
        public override void SetChartInformationBounds()
        {
            int informationHeight;

            if (this.panelChartInformation != null)
            {
                if (this.panelChartInformation.Top != this.heightMargin)
                    this.panelChartInformation.Top = this.heightMargin;
                if (this.panelChartInformation.Width != this.Width - this.panelChartInformation.Left - this.widthMargin)
                    this.panelChartInformation.Width = this.Width - this.panelChartInformation.Left - this.widthMargin;

                // Height is the content height plus one margin above and four below. E.g. content
                // 50 with margin 5 gives 5+50+20 = 75.
                informationHeight = GetHeightOfPanelControls(this.panelChartInformation);
                if (this.panelChartInformation.Height != 
                    this.heightMargin + informationHeight + this.heightMargin*4)
                    this.panelChartInformation.Height =
                        this.heightMargin + informationHeight + this.heightMargin * 4; 
                if (this.labelChartTitle.Width != this.panelChartInformation.Width - this.labelChartTitle.Left - this.widthMargin)
                    this.labelChartTitle.Width = this.panelChartInformation.Width - this.labelChartTitle.Left - this.widthMargin;
                this.labelChartTitle.BringToFront();
                if (this.labelChartInformationData.Width != this.panelChartInformation.Width - this.labelChartInformationData.Left - this.widthMargin * 2)
                    this.labelChartInformationData.Width = this.panelChartInformation.Width - this.labelChartInformationData.Left - this.widthMargin * 2;
                // When resizing, the line sits four margins under the title instead of one, which
                // leaves more room below the title.
                if (this.panelLine.Top != this.labelChartTitle.Top + this.labelChartTitle.Height + this.heightMargin * 4)
                    this.panelLine.Top = this.labelChartTitle.Top + this.labelChartTitle.Height + this.heightMargin * 4;
                if (this.panelLine.Width != this.panelChartInformation.Width - this.panelLine.Left - this.widthMargin)
                    this.panelLine.Width = this.panelChartInformation.Width - this.panelLine.Left - this.widthMargin;

                this.panelLine.BringToFront();
                this.panelChartInformation.BringToFront();
            }
        } // SetChartInformationBounds


        /// <summary>
        /// Despite its name, this sets text, not bounds. The title, this view's Text and the
        /// parent's Text all get the category name passed through FormatStringForDisplay, and the
        /// data label is cleared.
        /// </summary>
        public override void SetChartInformationDataBounds()
        {
            string strInformationData = "";
            string strCatalog = "Websites By Category";
            if (this.infoPanelController != null)
            {
                if (this.infoPanelController.currentDataRow != null)
                {
                    CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
                    CategoryItems itemsDAO = new CategoryItems();

                    strCatalog = commonFormatFunctions.FormatStringForDisplay(
                        this.infoPanelController.currentDataRow[itemsDAO.FIELD_CATEGORYITEMNAME].ToString());
                    
                    commonFormatFunctions = null;
                    itemsDAO = null;
                }
            }
            this.labelChartTitle.Text = strCatalog;
            this.Text = strCatalog;
            if (this.Parent != null)
            {
                this.Parent.Text = strCatalog;
            }
            this.labelChartInformationData.Text = strInformationData;
            this.labelChartTitle.BringToFront();
            this.labelChartInformationData.BringToFront();

            if (this.infoPanelController != null)
            {
                this.infoPanelController.SetStatusBar();
            }
        } //SetChartInformationDataBounds


        /// <summary>
        /// The body is empty, so the calls from the Add and Delete handlers leave the labels as
        /// they are.
        /// </summary>
        public override void SetChartInformationData()
        {
        } //SetChartInformationData


        /// <summary>
        /// Buttons are placed first, so panelButtons has its fresh width and left before the filter
        /// strip's width is taken from them. The strip runs from one heightMargin at the left to
        /// one heightMargin before the button panel, and matches its height.
        /// </summary>
        public override void SetFiltersBounds()
        {
            int intLeftMarginSize = this.widthMargin;
            // Passing widthMargin picks the right-aligned layout in SetButtonsBounds when it is 0
            // or 1, and otherwise the left-to-right layout starting at that x.
            SetButtonsBounds(intLeftMarginSize);

            int intTop = this.panelChartInformation.Top + this.panelChartInformation.Height + this.heightMargin;
            if (this.panelFilteringObjects.Top != intTop)
                this.panelFilteringObjects.Top = intTop;
            
            int intLeft = this.heightMargin;
            if (this.panelFilteringObjects.Left != intLeft)
                this.panelFilteringObjects.Left = intLeft;

            int intWidth = this.panelButtons.Left - this.heightMargin;
            if (this.panelFilteringObjects.Width != intWidth)
                this.panelFilteringObjects.Width = intWidth;
            int intHeight = this.panelButtons.Height;
            if (this.panelFilteringObjects.Height != intHeight)
                this.panelFilteringObjects.Height = intHeight;
            this.panelFilteringObjects.BringToFront();
            this.panelFilteringObjects.Visible = true;
     
            //checkBoxShowDeleted
            int filterleft = this.panelFilteringObjects.Width - this.checkBoxShowDeleted.Width - this.widthMargin;
            if (this.checkBoxShowDeleted.Left != filterleft)
                this.checkBoxShowDeleted.Left = filterleft;
            
            int filtertop = this.heightMargin*4;
            if (this.checkBoxShowDeleted.Top != filtertop)
                this.checkBoxShowDeleted.Top = filtertop;
            this.checkBoxShowDeleted.Visible = true;
            this.checkBoxShowDeleted.BringToFront();

            //labelComboBox
            int combolabelleft = this.widthMargin;
            if (this.labelComboBox.Left != combolabelleft)
                this.labelComboBox.Left = combolabelleft;

            int combolabeltop = this.heightMargin*4;
            if (this.labelComboBox.Top != combolabeltop)
                this.labelComboBox.Top = combolabeltop;

            //comboBox
            int comboLeft = this.labelComboBox.Left + this.labelComboBox.Width + this.widthMargin;
            if (this.comboBox.Left != comboLeft)
                this.comboBox.Left = comboLeft;
            int comboTop = this.heightMargin * 3;
            if (this.comboBox.Top != comboTop)
                this.comboBox.Top = comboTop;
            // The combo box fills the gap between label and check box. E.g. label at 5, 75 wide,
            // gives combo left 85, and with check box left 195 the width is 195-5-85 = 105. A
            // width of zero or less is not applied, so a narrow view keeps the earlier width.
            int comboWidth = this.checkBoxShowDeleted.Left - this.widthMargin - this.comboBox.Left;
            if ((comboWidth > 0) && (this.comboBox.Width != comboWidth))
                this.comboBox.Width = comboWidth;


        }//SetFiltersBounds


        /// <summary>
        /// Hides the column headings and shrinks them to zero at the origin on every call.
        /// </summary>
        public override void SetGroupColumnsBounds()
        {
            this.panelGroupColumnHeadings.Top = 0;
            this.panelGroupColumnHeadings.Left = 0;
            this.panelGroupColumnHeadings.Width = 0;
            this.panelGroupColumnHeadings.Height = 0;
            this.panelGroupColumnHeadings.Visible = false;
        } //SetGroupColumnsBounds


        /// <summary>
        /// intLeft picks the layout. 0 right-aligns the buttons one margin from the panel's right
        /// edge, 1 uses two margins, and any other value lines them up left to right starting at
        /// that x. All buttons sit at y 8.
        /// </summary>
        public override void SetButtonsBounds(int intLeft)
        {
            int panelTop = this.panelChartInformation.Top + this.panelChartInformation.Height + this.heightMargin;
            if (this.panelButtons.Top != panelTop)
                this.panelButtons.Top = panelTop;

            // Buttons are only moved while Delete exists and is visible. The 0 and 1 cases use
            // panelButtons.Width as it was before it is set again below.
            if (this.buttonDelete != null)
            {
                if (this.buttonDelete.Visible)
                {
                    if (intLeft == 0)
                    {
                        intLeft = this.panelButtons.Width - this.widthMargin - this.buttonDelete.Width;
                        this.buttonDelete.Location = new System.Drawing.Point(intLeft, 8);
                        intLeft = intLeft - this.widthMargin - this.buttonEdit.Width;
                        this.buttonEdit.Location = new System.Drawing.Point(intLeft, 8);
                        intLeft = intLeft - this.widthMargin - this.buttonAdd.Width;
                        this.buttonAdd.Location = new System.Drawing.Point(intLeft, 8);
                    }
                    else if (intLeft == 1)
                    {
                        intLeft = this.panelButtons.Width - this.widthMargin*2 - this.buttonDelete.Width;
                        this.buttonDelete.Location = new System.Drawing.Point(intLeft, 8);
                        intLeft = intLeft - this.widthMargin - this.buttonEdit.Width;
                        this.buttonEdit.Location = new System.Drawing.Point(intLeft, 8);
                        intLeft = intLeft - this.widthMargin - this.buttonAdd.Width;
                        this.buttonAdd.Location = new System.Drawing.Point(intLeft, 8);
                    }
                    else
                    {
                        this.buttonAdd.Location = new System.Drawing.Point(intLeft, 8);
                        intLeft = intLeft + this.buttonAdd.Width  + this.widthMargin;
                        this.buttonEdit.Location = new System.Drawing.Point(intLeft, 8);
                        intLeft = intLeft + this.buttonEdit.Width + this.widthMargin;
                        this.buttonDelete.Location = new System.Drawing.Point(intLeft, 8);
                    }
  
                }
            }

            // The panel is sized to fit the three buttons exactly, with four margins. E.g. margin
            // 5 and three 75-wide buttons give 245.
            if (this.panelButtons.Width != this.widthMargin + 
                this.buttonAdd.Width + this.widthMargin + 
                this.buttonEdit.Width + this.widthMargin + 
                this.buttonDelete.Width + this.widthMargin)
                this.panelButtons.Width = this.widthMargin + 
                this.buttonAdd.Width + this.widthMargin + 
                this.buttonEdit.Width + this.widthMargin + 
                this.buttonDelete.Width + this.widthMargin;
            // Right-aligns the panel in the client area; e.g. client width 400 and panel 245 with
            // margin 5 give a left of 150.
            if (this.panelButtons.Left != this.ClientSize.Width - this.panelButtons.Width - this.widthMargin)
                this.panelButtons.Left = this.ClientSize.Width - this.panelButtons.Width - this.widthMargin;

            int buttonHeight = GetHeightOfPanelControls(this.panelButtons);
            // Height is the buttons' content height plus four margins; e.g. content 31 with margin
            // 5 gives 51.
            if (this.panelButtons.Height != this.heightMargin + buttonHeight + this.heightMargin + this.heightMargin + this.heightMargin)
                this.panelButtons.Height = this.heightMargin + buttonHeight + this.heightMargin + this.heightMargin + this.heightMargin;

            this.panelButtons.BringToFront();
        } //SetButtonsBounds


        public override void enableEditButtons()
        {
            // Add is always enabled. Edit and Delete are enabled only when the links view has
            // controls and one link panel is selected.
            this.buttonAdd.Enabled = true;
            this.buttonEdit.Enabled = false;
            if (this.currentLinksView != null)
            {
                this.buttonAdd.Enabled = true;
                if (this.currentLinksView != null)
                {
                    if (this.currentLinksView.Controls != null)
                    {
                        if (this.currentLinksView.Controls.Count > 0)
                        {
                            if (this.currentLinksView.CurrentSelectedLinkPanel == null)
                            {
                                this.buttonDelete.Enabled = false;
                            }
                            else
                            {
                                this.buttonEdit.Enabled = true;
                                this.buttonDelete.Enabled = true;
                            }
                        }
                        else
                        {
                            this.buttonDelete.Enabled = false;
                        }
                    }
                }
            }
            else
            {
                this.buttonDelete.Enabled = false;
            }
    
        } //enableEditButtons

        /// <summary>
        /// Passes the save to the controller and returns its result; without a controller nothing
        /// is saved and the result is false.
        /// </summary>
        public override bool Save()
        {
            bool isSaved = false;
            if (this.infoPanelController != null)
            {
                isSaved = this.infoPanelController.Save();
            }
            return isSaved;
        } //Save


        /// <summary>
        /// The status text is the selected combo entry, or empty when there is no combo box or no
        /// selection. The status bar is only updated while a links view is attached.
        /// </summary>
        public override void SetStatusBar(ComboBox combobox)
        {
            if (this.currentLinksView != null)
            {
                string statusMsg = "";
                if (combobox != null)
                {
                    if (combobox.SelectedItem != null)
                    {
                        statusMsg = combobox.SelectedItem.ToString();
                    }
                }
                this.suiteStatusBar.UpdateCurrentParentPanel(statusMsg);
            }
    	}  //SetStatusBar


        /// <summary>
        /// Marks this panel dirty and, when a links view is attached, that view too.
        /// </summary>
        public override void SetDirtyFlags(bool isdirty)
        {
            this.IsDirty = true;
            if (this.currentLinksView != null)
            {
                this.currentLinksView.IsDirty = true;
            }
        } //SetDirtyFlags
    }// class
} //namespace 
