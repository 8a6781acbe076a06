/*
 * Displays one keyword as the heading of a websites chart and lets the user pick another keyword,
 * toggle deleted links, and add, open or delete the websites linked to it. InitializePanel loads
 * the keyword table if none is set, lays out the heading, button and filter panels from top to
 * bottom, fills the combobox through the controller and updates the status bar. A combobox
 * selection looks up the keyword row, stores it as infoPanelController.currentDataRow and its id
 * as currentID, refreshes the heading and filters the links view by that id. The Add and Delete
 * buttons change links through currentLinksView using currentID as the parent, mark this panel and
 * the links view dirty, and leave the writing to Save, which hands off to the controller.
 * ResizePanel reruns the bounds methods in an order where each panel's position depends on the
 * panels laid out before it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.InfoPanelController;

using QuanoLix.easySuite.easyModules.easyWebsites.Views.TreeViewView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.LinksView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.PictureView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.AddEditItemView;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.InfoPanelView
{
    /// <summary>
    /// Inherits from the IInfoPanelView class
    /// </summary>
    public class KeywordWebsitesInfoPanelView : IInfoPanelView
    {
        /// <summary>
        /// Name of this file
        /// </summary>
        private const string MODULENAME = "KeywordWebsitesInfoPanelView.cs";
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="suitestatusbar"></param>
        /// <param name="currentlinkview"></param>
        public KeywordWebsitesInfoPanelView(SuiteStatusBar suitestatusbar
            , ILinksView currentlinkview)
        {
            //
            // Required by the Windows Form Designer
            //
            InitializeComponent();
            //
            suiteStatusBar = suitestatusbar;
            // Only the status bar and links view are kept here. This constructor does not assign
            // currentModule, currentID or websiteChartTypeID, and it builds the controller from
            // the status bar alone.
            currentLinksView = currentlinkview;
            //
            infoPanelController = new KeywordWebsitesInfoPanelController(suitestatusbar);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="suitestatusbar"></param>
        /// <param name="currentlinkview"></param>
        /// <param name="currentmodule"></param>
        /// <param name="websitecharttypeid"></param>
        /// <param name="currentid"></param>
        public KeywordWebsitesInfoPanelView(SuiteStatusBar suitestatusbar
            , ILinksView currentlinkview
            , easyModule currentmodule
            , int websitecharttypeid
            , int currentid)
        {
            //
            // Required by the Windows Form Designer
            //
            InitializeComponent();
            //
            suiteStatusBar = suitestatusbar;
            // Unlike the other constructors, this one and the next also keep the module, id and
            // chart type, and build the controller with the chart type.
            currentLinksView = currentlinkview;
            currentModule = currentmodule;
            currentID = currentid;
            websiteChartTypeID = websitecharttypeid;
            //
            infoPanelController = new KeywordWebsitesInfoPanelController(suitestatusbar, currentmodule, websitecharttypeid, currentid);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="suitestatusbar"></param>
        /// <param name="currentlinkview"></param>
        /// <param name="currentmodule"></param>
        /// <param name="websitecharttypeid"></param>
        /// <param name="currentid"></param>
        /// <param name="paneltoolbarpanel"></param>
        public KeywordWebsitesInfoPanelView(SuiteStatusBar suitestatusbar
            , ILinksView currentlinkview
            , easyModule currentmodule
            , int websitecharttypeid
            , int currentid
            , Panel paneltoolbarpanel)
        {
            //
            // Required by the Windows Form Designer
            //
            InitializeComponent();
            //
            suiteStatusBar = suitestatusbar;
            currentLinksView = currentlinkview;
            currentModule = currentmodule;
            currentID = currentid;
            websiteChartTypeID = websitecharttypeid;
            // Besides what the previous constructor stores, this one also keeps the toolbar panel
            // that is passed in.
            panelToolBarPanel = paneltoolbarpanel;
            //
            infoPanelController = new KeywordWebsitesInfoPanelController(suitestatusbar, currentmodule, websitecharttypeid, currentid);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="paneltoolbarheight"></param>
        public override void InitializePanel(int paneltoolbarheight)
        {
            // The height is stored before any layout runs because InitializeChartInformation
            // places panelChartInformation below the toolbar using this value.
            panelToolBarHeight = paneltoolbarheight;
            //
            InitializeData();
            // Order matters here: the filter and button panels take their tops from
            // panelChartInformation, so the chart information must be placed before them.
            InitializeChartInformation();
            InitializePicture();
            InitializeButtons();
            // With 0 as the argument, SetButtonsBounds moves panelButtons below the chart
            // information and right-aligns the three buttons, replacing the positions
            // InitializeButtons just set.
            SetButtonsBounds(0);
            InitializeFilters();
            // Load combobox
            if (infoPanelController != null)
            {
                // The combobox is filled only after InitializeFilters has positioned it and made
                // it visible.
                infoPanelController.LoadComboBox(comboBox);
            }
            InitializeGroupHeadings();
            // Set the status bar
            if (infoPanelController != null)
            {
                infoPanelController.SetStatusBar();
            }
        }
        /// <summary>
        /// Initializes the Panel that Contains the Title and any information to the left of the Chart
        /// </summary>
        public override void InitializeChartInformation()
        {
            // The panel starts at x = 2, one margin below the toolbar, and for now is as tall as
            // the whole control; SetChartInformationBounds later shrinks it to its content.
            panelChartInformation.Location = new Point(2, panelToolBarHeight + heightMargin);
            panelChartInformation.Size = new Size(this.Width - (widthMargin * 2), this.Height);
            // The title goes first because the information label and data take their tops from
            // panelLine, which is placed under the title.
            InitializeChartTitle();
            InitializeInformationLabel();
            InitializeInformationData();
            panelChartInformation.BringToFront();
        }
        /// <summary>
        /// Initializes the Chart's Title
        /// </summary>
        public override void InitializeChartTitle()
        {
            // This Keywords instance is used only for its FIELD_KEYWORDNAME column name.
            Keywords websiteKeywords = new Keywords();
            //
            labelChartTitle.Visible = true;
            labelChartTitle.Location = new Point(widthMargin, heightMargin);
            // The title is fixed at 23 pixels high and stretches to one margin short of the
            // control's right edge.
            labelChartTitle.Size = new Size(this.Width - labelChartTitle.Left - widthMargin, 23);
            if (infoPanelController != null)
            {
                if (infoPanelController.currentDataRow != null)
                {
                    // The raw keyword name is shown here; SetChartInformationDataBounds later
                    // replaces it with the formatted name or with "Websites By Keyword".
                    labelChartTitle.Text = infoPanelController.currentDataRow[websiteKeywords.FIELD_KEYWORDNAME].ToString();
                }
            }
            labelChartTitle.BringToFront();
            // Panel Line Separator
            panelLine.Visible = true;
            // The separator sits one margin below the title and is 4 pixels high;
            // SetChartInformationBounds later moves it to four margins below.
            panelLine.Location = new Point(widthMargin,
                (labelChartTitle.Top + labelChartTitle.Height + heightMargin));
            panelLine.Size = new Size(this.Width - panelLine.Left - widthMargin, 4);
            panelLine.BringToFront();

            websiteKeywords = null;
        }
        /// <summary>
        /// Initialize Information Label
        /// </summary>
        public override void InitializeInformationLabel()
        {
            // The text is always empty, so the titles label shows nothing, but it still reserves a
            // column that the data label is placed beside.
            string strInformationLabelText = "";
            //
            //
            labelChartInformationTitles.Visible = true;
            labelChartInformationTitles.Location = new Point(widthMargin, panelLine.Top + panelLine.Height + heightMargin);
            // The titles column is 140 pixels minus one margin wide; for example, a widthMargin of
            // 5 gives 135.
            labelChartInformationTitles.Size = new Size(140 - widthMargin
                , this.Height - labelChartInformationTitles.Top - heightMargin);
            labelChartInformationTitles.Text = strInformationLabelText;
            labelChartInformationTitles.BringToFront();
        }
        /// <summary>
        /// Initializes Chart Information Data
        /// </summary>
        public override void InitializeInformationData()
        {
            labelChartInformationData.Visible = true;
            // The data label starts one margin to the right of the titles column, at the same top
            // as the titles label.
            labelChartInformationData.Location = new Point(labelChartInformationTitles.Left + labelChartInformationTitles.Width + widthMargin, panelLine.Top + panelLine.Height + heightMargin);
            // Its width runs to one margin short of the separator line's right edge.
            labelChartInformationData.Size = new Size(panelLine.Width - labelChartInformationData.Left - widthMargin
                , this.Height - labelChartInformationData.Top);
            //
            SetChartInformationDataBounds();
            //
        }
        /// <summary>
        /// Initializes the Website Image
        /// </summary>
        public override void InitializePicture()
        {
            // Keyword Websites do not have images.
            panelWebsiteImage = null;
        }
        /// <summary>
        /// Initializes filters
        /// </summary>
        public override void InitializeFilters()
        {
            //
            panelFilteringObjects.Location = new Point(2, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            // The filter panel sits one margin below panelChartInformation with a fixed height of
            // 40; SetFiltersBounds later matches its height to the buttons panel.
            panelFilteringObjects.Size = new Size(this.Width - widthMargin, 40);
            //
            // Filter by comboBox
            labelComboBox.Size = new Size(75, 23);
            // The label is centred slightly above the middle of the panel: with a panel 40 high
            // and a label 23 high, the top is 40/2 - 23/3 = 20 - 7 = 13 with integer division.
            labelComboBox.Location = new Point(2, panelFilteringObjects.Height / 2 - labelComboBox.Height / 3);
            labelComboBox.Text = "Keyword:";
            labelComboBox.Visible = true;
            //
            comboBox.Location = new Point(labelComboBox.Left + labelComboBox.Width, heightMargin);
            // The combobox fills the rest of the filter panel to the right of the label.
            comboBox.Size = new Size(panelFilteringObjects.Width - comboBox.Left, 23);
            comboBox.Visible = true;
            comboBox.BringToFront();
            //
            panelFilteringObjects.Visible = true;
        }
        /// <summary>
        /// Initializes Buttons
        /// </summary>
        public override void InitializeButtons()
        {
            // panelButtons is placed first under the filter panel, but SetButtonsBounds moves it
            // again to sit below the chart information.
            panelButtons.Location = new Point(2, panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin);
            panelButtons.Size = new Size(this.Width - (widthMargin * 2), 40);
            // delete
            buttonDelete.Location = new Point(panelButtons.Width - widthMargin * 2 - buttonDelete.Width, heightMargin);
            // edit
            buttonEdit.Location = new Point(buttonDelete.Left - widthMargin - buttonEdit.Width, heightMargin);
            // add
            buttonAdd.Location = new Point(buttonEdit.Left - widthMargin - buttonAdd.Width, heightMargin);
            // 
            buttonAdd.Visible = true;
            // All three buttons are made visible before any bounds pass, because SetButtonsBounds
            // repositions the buttons only while buttonDelete is visible.
            buttonEdit.Visible = true;
            buttonDelete.Visible = true;
            //
            // Disable when a row is not selected
            this.enableEditButtons();
            //

            //
            panelButtons.BringToFront();
        }
        /// <summary>
        /// Initializes ColumnGroupHeadings - the titles above the data column filters
        /// </summary>
        public override void InitializeGroupHeadings()
        {
            // All three sizes are zero, so every group heading panel collapses to nothing; this
            // panel has no column headings.
            int intGroupHeaderHeight = 0;
            int intSpacerWidth = 0;
            int intWidth = 0;

            //
            panelGroupColumnHeadings.Location = new Point(2, panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin);
            panelGroupColumnHeadings.Size = new Size(0, 0);
            // source 
            panelSource.Size = new Size(0, 0);
            panelSource.Location = new Point(0, 0);
            // spacer
            panelSpacer.Size = new Size(intSpacerWidth, intGroupHeaderHeight);
            // The spacer is placed at the right edge of panelSource, which is x = 0 because the
            // source panel has zero size.
            panelSpacer.Location = new Point(panelSource.Left + panelSource.Width, heightMargin);
            // match
            panelMatch.Size = new Size(intWidth, intGroupHeaderHeight);
            panelMatch.Location = new Point(panelSpacer.Left + panelSpacer.Width, heightMargin);
            //
            panelGroupColumnHeadings.BringToFront();
        }

        /// <summary>
        /// Initializes the data portion of the info panel
        /// </summary>
        public override void InitializeData()
        {
            // The keyword table is loaded only when none is set yet, so a table already assigned
            // is kept and repeated calls do not reload it.
            if (parentDataTable == null)
            {
                Keywords websiteKeywords = new Keywords();
                // This table is what comboBox_SelectedIndexChanged searches with Find when the
                // user picks a keyword.
                parentDataTable = websiteKeywords.Load();

                websiteKeywords = null;
            }
            InitializeCurrentDataRow();
        }
        /// <summary>
        /// Occurs when a user selects an item from the combobox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // find the item that matches the combobox item
            if (comboBox.SelectedItem != null)
            {
                // One Keywords instance provides both the Find lookup and the keyword id column
                // name.
                Keywords websiteKeywordBusinessObject = new Keywords();
                //
                string strOldValue = "";
                //
                // Item
                if (comboBox.SelectedItem != null)
                {
                    // Single quotes are doubled before the lookup, so a keyword such as O'Neil is
                    // searched for as O''Neil.
                    strOldValue = comboBox.SelectedItem.ToString().Replace("'", "''");
                }
                //
                DataRow drSelected = websiteKeywordBusinessObject.Find(parentDataTable, strOldValue);
                //
                if (drSelected != null)
                {
                    // When no row matches, both the controller's current row and currentID stay
                    // unchanged, so the links view below is filtered by the previously selected
                    // keyword.
                    if (infoPanelController != null)
                    {
                        infoPanelController.currentDataRow = drSelected;
                        // The id goes through its string form; a value that is not a whole number,
                        // such as an empty string from a null cell, makes Convert.ToInt32 throw a
                        // FormatException.
                        currentID = Convert.ToInt32(infoPanelController.currentDataRow[websiteKeywordBusinessObject.FIELD_KEYWORDID].ToString());
                    }
                }

                websiteKeywordBusinessObject = null;
            }
            //
            SetChartInformationDataBounds();
            //
            // Filter Links View
            if (currentLinksView != null)
            {
                // The filter runs even when nothing is selected in the combobox, in which case it
                // uses the currentID already held.
                currentLinksView.ApplyFilter(currentID);

                currentLinksView.Refresh();
            }
            // Set the status bar
            if (infoPanelController != null)
            {
                infoPanelController.SetStatusBar();
            }
        }
        /// <summary>
        /// Occurs when the show Deleted checkBox is checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void checkBoxShowDeleted_CheckedChanged(object sender, EventArgs e)
        {
            // show deleted
            if (currentLinksView != null)
            {
                // The current keyword id is kept and only the deleted-row setting changes with the
                // checkbox state.
                currentLinksView.ApplyFilter(currentID, checkBoxShowDeleted.Checked);
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void buttonAdd_Click(object sender, EventArgs e)
        {
            if (infoPanelController != null)
            {
                // The dialog receives the current keyword row, the "Add" mode, the keyword id,
                // mdiParent and the module, and the using block disposes it when the block ends.
                using (addEditItem = new KeywordWebsiteAddEditItemView(infoPanelController.currentDataRow
                        , "Add"
                        , currentID
                        , mdiParent
                        , currentModule))
                {
                    //
                    if (addEditItem.ShowDialog(this) == DialogResult.OK)
                    {
                        // The keyword shown in the heading is the parent of the link, and the
                        // website chosen in the dialog is the child.
                        int intParentID = currentID;
                        int intChildID = addEditItem.currentID;
                        //
                        bool blnAdded = false;
                        if (currentLinksView != null)
                        {
                            // Only a true result from Add marks the panel dirty and reloads the
                            // links; a false result leaves everything unchanged.
                            blnAdded = currentLinksView.Add(intParentID, intChildID);
                        }
                        if (blnAdded)
                        {
                            // SetChartInformationData is empty in this class, so this call has no
                            // effect here.
                            SetChartInformationData();
                            // This marks both this panel and the links view dirty.
                            SetDirtyFlags(true);

                            if (currentLinksView != null)
                            {
                                // The table is kept: the link is in it until Save writes it.
                                currentLinksView.Reload(false);
                            }
                        }
                    }
                }
            }
            // update the menus
            if (currentModule != null) currentModule.EnableMenuItems();

            // The dialog has already been disposed by the using block; clearing the field keeps it
            // from holding a disposed form.
            addEditItem = null;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void buttonEdit_Click(object sender, EventArgs e)
        {
            // open the chart of the selected item
            int intID = 0;
            // Edit does not change the link itself: it opens the chart of the selected website
            // through the module.
            if (currentLinksView != null)
            {
                if (currentLinksView.CurrentSelectedLinkPanel != null)
                {
                    // The selected link panel's Tag must hold a boxed int; any other value makes
                    // this cast throw InvalidCastException.
                    intID = ((int)currentLinksView.CurrentSelectedLinkPanel.Tag);
                    if (currentModule != null)
                    {
                        // websiteChartTypeID comes from the constructor; the shortest constructor
                        // does not assign it.
                        currentModule
                            .OpenChart(websiteChartTypeID
                                        , intID);
                    }
                    // The links view is marked dirty even when there is no module to open the
                    // chart.
                    currentLinksView.IsDirty = true;
                }
            }
            // update the menus
            if (currentModule != null) currentModule.EnableMenuItems();
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void buttonDelete_Click(object sender, EventArgs e)
        {
            // Get the ID for the item to delete
            int intID = 0;
            // If no link panel is selected, intID stays 0, yet the confirmation is still shown and
            // Delete is called with 0 as the child id.
            if (currentLinksView != null)
            {
                if (currentLinksView.CurrentSelectedLinkPanel != null)
                {
                    intID = ((int)currentLinksView.CurrentSelectedLinkPanel.Tag);
                }
            }
            string name = "";
            if (currentLinksView != null)
            {
                if (currentLinksView.CurrentSelectedLinkPanel != null)
                {
                    name = currentLinksView.currentSelectedLinkPanel.Text;
                }
            }
            // verify that the user wants to do this.
            CommonFormFunctions formFunctions = new CommonFormFunctions();
            // This default text applies only when there is no links view; otherwise the links view
            // supplies the message.
            string strMessage = "Are you sure you want to delete this website?";
            if (currentLinksView != null)
            {
                strMessage = currentLinksView.GetDeleteMessage();
            }
            string strTitle = "Confirm Delete";
            // The message box has no owner window and offers Yes and No; any answer other than Yes
            // leaves the links untouched.
            DialogResult result = formFunctions.MsgBox(null, strMessage, strTitle, MessageBoxButtons.YesNo);

            // Yes selected
            if (result == DialogResult.Yes)
            {
                // The keyword shown in the heading is the parent of the link being removed.
                int intParentID = currentID;
                //
                bool blnDeleted = false;
                if (currentLinksView != null)
                {
                    blnDeleted = currentLinksView.Delete(intParentID, intID);
                }
                SetChartInformationData();

                SetDirtyFlags(true);

                if (currentLinksView != null)
                {
                    // Unlike Add, which calls Reload(false), Delete reloads the links view with
                    // this panel's width and the links view's current height.
                    currentLinksView.Reload(this.Width,currentLinksView.Height);
                }
            }
            // update the menus
            if (currentModule != null) currentModule.EnableMenuItems();

            formFunctions = null;
        }
        /// <summary>
        /// Resizes the panel base upon its parent wwindow
        /// </summary>
        /// <param name="chartWidth"></param>
        /// <param name="top"></param>
        public override void ResizePanel(int chartWidth, int top)
        {
            // The bounds methods run in dependency order: the chart information first, then the
            // buttons, which sit below it, then the filters, whose width ends at
            // panelButtons.Left.
            int intHeight;
            //
            if (this.Top != top + heightMargin) this.Top = top + heightMargin;
            if (this.Width != chartWidth) this.Width = chartWidth;
            //
            SetPictureBounds();
            SetChartInformationBounds();
            SetSwatchBounds();
            SetGroupColumnsBounds();
            // SetFiltersBounds, two calls later, calls SetButtonsBounds(widthMargin) again, so the
            // final button layout is left to right starting at widthMargin, unless widthMargin is
            // 0 or 1, which select the right-aligned modes.
            SetButtonsBounds(0);
            SetFiltersBounds();
            //
            intHeight = panelButtons.Top + panelButtons.Height + heightMargin;
            if (this.Height != intHeight) this.Height = intHeight;
            //
            panelChartInformation.BringToFront();
            panelButtons.BringToFront();
        }
        /// <summary>
        /// Resizes the panel base upon its parent wwindow
        /// </summary>
        /// <param name="chartWidth"></param>
        /// <param name="top"></param>
        /// <param name="spacerLeft"></param>
        public override void ResizePanel(int chartWidth, int top, int spacerLeft)
        {
            // The two-argument layout runs first, and only then is the spacer-aware group columns
            // overload applied with spacerLeft.
            ResizePanel(chartWidth, top);
            SetGroupColumnsBounds(spacerLeft);
        }
        /// <summary>
        /// 
        /// </summary>
        public override void SetPictureBounds()
        {
            // Keyword Websites do not have any images.
            if (panelWebsiteImage != null) panelWebsiteImage.Visible = false;
            // The image panel and the enlarge link are hidden whenever they exist, since this
            // panel shows no picture.
            if (linkLabelEnlargePicture != null) linkLabelEnlargePicture.Visible = false;
            // panelWebsiteImage is set to null in InitializePicture, so this block is skipped
            // unless it is assigned elsewhere.
            if (pictureBoxWebsiteImage != null && pictureBoxWebsiteImage.Visible && panelWebsiteImage != null && panelWebsiteImage.Visible)
            {
                // The image panel is right-aligned two margins in from the edge, and the picture
                // is centred within it; for example, a panel 200 wide with a picture 150 wide puts
                // the picture at (200 - 150) / 2 = 25.
                int intPanelImageLeft = this.Width - panelWebsiteImage.Width - widthMargin * 2;
                if (panelWebsiteImage.Left != intPanelImageLeft) panelWebsiteImage.Left = intPanelImageLeft;
                int intImageLeft = (panelWebsiteImage.Width - pictureBoxWebsiteImage.Width) / 2;
                if (pictureBoxWebsiteImage.Left != intImageLeft) pictureBoxWebsiteImage.Left = intImageLeft;
                //
                panelWebsiteImage.Refresh();
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public override void SetChartInformationBounds()
        {
            if (panelChartInformation != null)
            {
                // Resetting Top to heightMargin replaces the toolbar-height offset that
                // InitializeChartInformation applied.
                if (panelChartInformation.Top != heightMargin) panelChartInformation.Top = heightMargin;
                if (panelChartInformation.Width != this.Width - panelChartInformation.Left - widthMargin) panelChartInformation.Width = this.Width - panelChartInformation.Left - widthMargin;
                int intDataHeight = GetHeightOfPanelControls(panelChartInformation);
                // The height is the content height plus five margins in total; for example,
                // content 60 high with a margin of 4 gives 4 + 60 + 16 = 80.
                if (panelChartInformation.Height != heightMargin + intDataHeight + heightMargin * 4) panelChartInformation.Height = heightMargin + intDataHeight + heightMargin * 4;
                //
                if (labelChartTitle.Width != panelChartInformation.Width - labelChartTitle.Left - widthMargin) labelChartTitle.Width = panelChartInformation.Width - labelChartTitle.Left - widthMargin;
                labelChartTitle.BringToFront();
                // The data label leaves two margins on the right, while the title and line leave
                // one.
                if (labelChartInformationData.Width != panelChartInformation.Width - labelChartInformationData.Left - widthMargin * 2) labelChartInformationData.Width = panelChartInformation.Width - labelChartInformationData.Left - (widthMargin * 2);
                // Here the separator sits four margins below the title, compared with one margin
                // in InitializeChartTitle.
                if (panelLine.Top != labelChartTitle.Top + labelChartTitle.Height + heightMargin * 4) panelLine.Top = labelChartTitle.Top + labelChartTitle.Height + heightMargin * 4;
                if (panelLine.Width != panelChartInformation.Width - panelLine.Left - widthMargin) panelLine.Width = panelChartInformation.Width - panelLine.Left - widthMargin;
                panelLine.BringToFront();

                panelChartInformation.BringToFront();

            }
        }
        /// <summary>
        /// Sets the Chart Information Data Bounds
        /// </summary>
        public override void SetChartInformationDataBounds()
        {
            // strKeywordName is never filled, so this method always clears the information data
            // label.
            string strKeywordName = "";
            // This heading is shown when there is no controller or no current row.
            string strHeadingKeywordsForm = "Websites By Keyword";
            //
            if (infoPanelController != null)
            {
                if (infoPanelController.currentDataRow != null)
                {
                    CommonFormatFunctions formatFunctions = new CommonFormatFunctions();
                    Keywords websiteKeywords= new Keywords();
                    //
                    strHeadingKeywordsForm = formatFunctions.FormatStringForDisplay(infoPanelController.currentDataRow[websiteKeywords.FIELD_KEYWORDNAME].ToString());

                    formatFunctions = null;
                    websiteKeywords = null;
                }
            }
            // The same heading goes to the title label, to this control's Text and, when the
            // control is hosted, to its parent's Text, so the window caption matches the heading.
            labelChartTitle.Text = strHeadingKeywordsForm;
            this.Text = strHeadingKeywordsForm;
            if (this.Parent != null)
            {
                this.Parent.Text = strHeadingKeywordsForm;
            }
            labelChartInformationData.Text = strKeywordName;
            labelChartTitle.BringToFront();
            labelChartInformationData.BringToFront();
            // Set the status bar
            if (infoPanelController != null)
            {
                infoPanelController.SetStatusBar();
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public override void SetChartInformationData()
        {
            // There is no data in this chart to edit
        }
        /// <summary>
        /// 
        /// </summary>
        public override void SetFiltersBounds()
        {
            // Passing widthMargin selects the left-to-right button layout, unless widthMargin
            // happens to be 0 or 1, which are the right-aligned modes of SetButtonsBounds.
            int intButtonsLeft = widthMargin;
            SetButtonsBounds(intButtonsLeft);
            //
            int intTop = panelChartInformation.Top + panelChartInformation.Height + heightMargin;
            if (panelFilteringObjects.Top != intTop) panelFilteringObjects.Top = intTop;
            //
            int intLeft = heightMargin;
            if (panelFilteringObjects.Left != intLeft) panelFilteringObjects.Left = intLeft;
            //
            int intWidth = panelButtons.Left - heightMargin;
            if (panelFilteringObjects.Width != intWidth) panelFilteringObjects.Width = intWidth;
            //
            int intHeight = panelButtons.Height;
            if (panelFilteringObjects.Height != intHeight) panelFilteringObjects.Height = intHeight;
            //
            panelFilteringObjects.BringToFront();
            panelFilteringObjects.Visible = true;
            //
            //
            // CheckBoxShowDeleted
            intLeft = panelFilteringObjects.Width - checkBoxShowDeleted.Width - widthMargin;
            if (checkBoxShowDeleted.Left != intLeft) checkBoxShowDeleted.Left = intLeft;
            //
            intTop = heightMargin * 4;
            if (checkBoxShowDeleted.Top != intTop) checkBoxShowDeleted.Top = intTop;
            //
            checkBoxShowDeleted.Visible = true;
            checkBoxShowDeleted.BringToFront();
            //
            // labelComboBox
            intLeft = widthMargin;
            if (labelComboBox.Left != intLeft) labelComboBox.Left = intLeft;
            //
            intTop = heightMargin * 4;
            if (labelComboBox.Top != intTop) labelComboBox.Top = intTop;
            //
            // comboBox
            intLeft = labelComboBox.Left + labelComboBox.Width + widthMargin;
            if (comboBox.Left != intLeft) comboBox.Left = intLeft;
            //
            intTop = heightMargin * 3;
            if (comboBox.Top != intTop) comboBox.Top = intTop;
            //
            intWidth = checkBoxShowDeleted.Left - widthMargin - comboBox.Left;
            if (intWidth > 0 && comboBox.Width != intWidth) comboBox.Width = intWidth;
        }
        /// <summary>
        /// 
        /// </summary>
        public override void SetGroupColumnsBounds()
        {
            // Group headings are not used.
            panelGroupColumnHeadings.Top = 0;
            panelGroupColumnHeadings.Left = 0;
            panelGroupColumnHeadings.Width = 0;
            panelGroupColumnHeadings.Height = 0;
            panelGroupColumnHeadings.Visible = false;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="intLeft"></param>
        public override void SetButtonsBounds(int intLeft)
        {
            int intHeight;
            // The buttons panel always sits one margin below panelChartInformation, so the chart
            // information bounds must be current before this runs.
            int intTop = panelChartInformation.Top + panelChartInformation.Height + heightMargin;
            if (panelButtons.Top != intTop) panelButtons.Top = intTop;
            //
            if (buttonDelete != null)
            {
                if (buttonDelete.Visible)
                {
                    // intLeft is a mode as well as a position: 0 right-aligns the buttons one
                    // margin in, 1 right-aligns them two margins in, and any other value lays them
                    // out left to right starting at intLeft. For example, in mode 0 with a panel
                    // 300 wide, a margin of 5 and buttons 75 wide, Delete goes at 220, Edit at 140
                    // and Add at 60.
                    if (intLeft == 0)
                    {
                        intLeft = panelButtons.Width - widthMargin - buttonDelete.Width;
                        // Every button sits 8 pixels from the top of the buttons panel, whatever
                        // the mode.
                        buttonDelete.Location = new Point(intLeft, 8);
                        //
                        intLeft = intLeft - widthMargin - buttonEdit.Width;
                        buttonEdit.Location = new Point(intLeft, 8);
                        //
                        intLeft = intLeft - widthMargin - buttonAdd.Width;
                        buttonAdd.Location = new Point(intLeft, 8);
                    }
                    else if (intLeft == 1)
                    {
                        intLeft = panelButtons.Width - widthMargin * 2 - buttonDelete.Width;
                        buttonDelete.Location = new Point(intLeft, 8);
                        //
                        intLeft = intLeft - widthMargin - buttonEdit.Width;
                        buttonEdit.Location = new Point(intLeft, 8);
                        //
                        intLeft = intLeft - widthMargin - buttonAdd.Width;
                        buttonAdd.Location = new Point(intLeft, 8);
                    }
                    else
                    {
                        buttonAdd.Location = new Point(intLeft, 8);
                        intLeft = intLeft + buttonAdd.Width + widthMargin;
                        //
                        buttonEdit.Location = new Point(intLeft, 8);
                        intLeft = intLeft + buttonEdit.Width + widthMargin;
                        //
                        buttonDelete.Location = new Point(intLeft, 8);
                    }
                }
            }
            //
            if (panelButtons.Width != widthMargin + buttonAdd.Width + widthMargin + buttonEdit.Width + widthMargin + buttonDelete.Width + widthMargin)
                panelButtons.Width = widthMargin + buttonAdd.Width + widthMargin + buttonEdit.Width + widthMargin + buttonDelete.Width + widthMargin;

            // The buttons panel is right-aligned in the client area, one margin from the edge.
            if (panelButtons.Left != this.ClientSize.Width - panelButtons.Width - widthMargin)
                panelButtons.Left = this.ClientSize.Width - panelButtons.Width - widthMargin;

            intHeight = GetHeightOfPanelControls(panelButtons);
            // The panel height is the content height plus four margins.
            if (panelButtons.Height != heightMargin + intHeight + heightMargin + heightMargin + heightMargin)
                panelButtons.Height = heightMargin + intHeight + heightMargin + heightMargin + heightMargin;

            panelButtons.BringToFront();
        }
        /// <summary>
        /// 
        /// </summary>
        public override void enableEditButtons()
        {
            // Add Button
            buttonAdd.Enabled = true;
            //
            buttonEdit.Enabled = false;
            //
            // Delete Button
            if (currentLinksView != null)
            {
                buttonAdd.Enabled = true;
                if (currentLinksView != null)
                {
                    // When Controls is null, buttonDelete keeps whatever Enabled state it had
                    // before; Edit has already been disabled above.
                    if (currentLinksView.Controls != null)
                    {
                        if (currentLinksView.Controls.Count > 0)
                        {
                            // Edit and Delete are enabled only when the links view has child
                            // controls and a link panel is selected.
                            if (currentLinksView.CurrentSelectedLinkPanel == null)
                            {
                                // Having links but no selection leaves Edit disabled from the
                                // start of the method and disables Delete.
                                buttonDelete.Enabled = false;
                            }
                            else
                            {
                                buttonEdit.Enabled = true;
                                buttonDelete.Enabled = true;
                            }
                        }
                        else
                        {
                            buttonDelete.Enabled = false;
                        }
                    }
                }
            }
            else
            {
                // Without a links view there is nothing to delete, so only Add stays enabled.
                buttonDelete.Enabled = false;
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override bool Save()
        {
            bool blnResult = false;
            //
            if (infoPanelController != null)
            {
                // The controller does the saving; without a controller, Save returns false.
                blnResult = infoPanelController.Save();
            }
            //
            return blnResult;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="combobox"></param>
        public override void SetStatusBar(ComboBox combobox)
        {
            // The status bar is updated only when a links view exists, even though the text comes
            // only from the combobox argument.
            if (currentLinksView != null)
            {
                string strParent = "";
                if (combobox != null)
                {
                    if (combobox.SelectedItem != null)
                    {
                        // strParent stays empty when no combobox is passed or nothing is selected,
                        // so the status bar then receives an empty parent name.
                        strParent = combobox.SelectedItem.ToString();
                    }
                }
                suiteStatusBar.UpdateCurrentParentPanel(strParent);
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="isdirty"></param>
        public override void SetDirtyFlags(bool isdirty)
        {
            // Both this panel and the links view are set to dirty whatever value is passed in
            // isdirty.
            IsDirty = true;
            if (currentLinksView != null)
            {
                currentLinksView.IsDirty = true;
            }
        }

    }
}
