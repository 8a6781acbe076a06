/*
 * Builds and lays out a header panel for a grid of ratings, loads the rating data for the current
 * module, and sends add, edit and delete actions through a RatingInfoPanelController and the grid
 * view. InitializePanel lays the panel out once in a fixed order; ResizePanel redoes the layout
 * whenever the hosting width or top changes. The loaded ratings table is shared by reference with
 * the controller. The grid's CurrentDataRow drives which buttons are enabled, what the status bar
 * shows and which row a delete removes. After every successful change the panel and the grid are
 * marked dirty and the grid's menu items are refreshed.
 */
#region "Using"

using System;
using System.Windows.Forms;
using System.Drawing;

using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.InfoPanelController;

#endregion

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.InfoPanelView
{
    /// <summary>
    /// Every layout member overrides a base implementation, and the controls, margins and data
    /// fields it uses are inherited, so layout and state are shared with the base panel.
    /// </summary>
    public class RatingInfoPanelView : IInfoPanelView
    {
        #region "Declarations"

        private const string MODULENAME = "RatingInfoPanelView.cs";

        #endregion

        #region "Constructors"

        /// <summary>
        /// The module may be null: then currentModuleID stays at its inherited value and the
        /// controller is still created with the null module.
        /// </summary>
        public RatingInfoPanelView(QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar,
                                            QuanoLix.easySuite.easyModules.easyEmbFile.Views.DatagridView.IDatagridView currentdatagrid,
                                            easyModule currentmodule
                                        )
        {
            InitializeComponent();

            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModule = currentmodule;
            if (currentModule != null)
            {
                currentModuleID = currentModule.currentModuleID;
            }

            // The controller is given the same status bar and module as the view, so both update
            // the same status bar.
            infoPanelController = new RatingInfoPanelController(suitestatusbar, currentmodule);
        }

        /// <summary>
        /// Same as the three-argument constructor, but it also keeps the caller's toolbar panel.
        /// </summary>
        public RatingInfoPanelView(QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar,
                                            QuanoLix.easySuite.easyModules.easyEmbFile.Views.DatagridView.IDatagridView currentdatagrid,
                                            easyModule currentmodule,
                                            System.Windows.Forms.Panel panelToolBarPanel
                                        )
        {
            InitializeComponent();

            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModule = currentmodule;
            if (currentModule != null)
            {
                currentModuleID = currentModule.currentModuleID;
            }
            // An explicit this is needed because the parameter has the same name as the member it
            // is stored in.
            this.panelToolBarPanel = panelToolBarPanel;

            infoPanelController = new RatingInfoPanelController(suitestatusbar, currentmodule);
        }

        #endregion

        #region "Methods (Public)"

        /// <summary>
        /// The order matters. Data is loaded first so a current row exists for the title. The chart
        /// information panel must be placed before the buttons, filters and group headings, because
        /// each of them is positioned at its bottom edge.
        /// </summary>
        override public void InitializePanel(int paneltoolbarheight)
        {
            panelToolBarHeight = paneltoolbarheight;

            // The toolbar height must be stored before this point, because
            // InitializeChartInformation uses it to place the chart information panel below the
            // toolbar.
            InitializeData();
            InitializeChartInformation();
            InitializePicture();
            InitializeButtons();
            // Passing 0 right-aligns the three buttons and shrinks the button panel to fit them,
            // replacing the half-width size set by InitializeButtons.
            SetButtonsBounds(0);
            InitializeFilters();
            InitializeGroupHeadings();

            // The status bar is refreshed last, after data and layout are in place.
            if (infoPanelController != null)
            {
                infoPanelController.SetStatusBar();
            }
        }

        /// <summary>
        /// Title, label and data must be initialized in this order. The information label is placed
        /// under panelLine, which InitializeChartTitle positions. The data label is placed to the
        /// right of the information label.
        /// </summary>
        override public void InitializeChartInformation()
        {
            // The panel starts just below the toolbar. For example, with a toolbar height of 30
            // and a heightMargin of 5, its top is 35. Its height is set to the whole panel height
            // here; SetChartInformationBounds later shrinks it to fit its contents.
            panelChartInformation.Location = new System.Drawing.Point(
                2,
                panelToolBarHeight + heightMargin
                );
            panelChartInformation.Size = new System.Drawing.Size(
                this.Width - widthMargin * 2,
                this.Height
                );


            // The rating name shown by InitializeChartTitle does not last:
            // InitializeInformationData ends in SetChartInformationDataBounds, which sets the
            // title to "Ratings".
            InitializeChartTitle();
            InitializeInformationLabel();
            InitializeInformationData();

            panelChartInformation.BringToFront();
        }

        /// <summary>
        /// The title text comes from the rating-name column of the controller's current row. When
        /// there is no controller or no row, the label keeps its earlier text.
        /// </summary>
        override public void InitializeChartTitle()
        {
            var suRatings = new Ratings();

            labelChartTitle.Visible = true;
            labelChartTitle.Location = new System.Drawing.Point(
                    widthMargin,
                    heightMargin
                    );
            labelChartTitle.Size = new System.Drawing.Size(
                this.Width - labelChartTitle.Left - widthMargin,
                23);
            // The title spans the panel width minus a margin on each side. Its height is fixed at
            // 23.
            if (infoPanelController != null)
            {
                if (infoPanelController.currentDataRow != null)
                {
                    labelChartTitle.Text = infoPanelController.currentDataRow[suRatings.FIELD_RATINGNAME].ToString();
                }
            }
            labelChartTitle.BringToFront();

            // The 4-pixel separator line sits one heightMargin below the title. For example, with
            // a heightMargin of 5 and the title at top 5 with height 23, the line's top is 33.
            panelLine.Visible = true;
            panelLine.Location = new System.Drawing.Point(
                widthMargin,
                labelChartTitle.Top + labelChartTitle.Height + heightMargin
                );
            panelLine.Size = new System.Drawing.Size(
                this.Width - panelLine.Left - widthMargin,
                4);
            panelLine.BringToFront();

            suRatings = null;
        }

        /// <summary>
        /// The titles column is cleared to an empty string here and is given no other text in this
        /// view.
        /// </summary>
        override public void InitializeInformationLabel()
        {
            string strText = "";

            labelChartInformationTitles.Visible = true;
            labelChartInformationTitles.Location = new System.Drawing.Point(
                widthMargin,
                panelLine.Top + panelLine.Height + heightMargin
                );
            // The titles column has a fixed width of 140 minus widthMargin and runs down to one
            // margin above the bottom of the panel.
            labelChartInformationTitles.Size = new System.Drawing.Size(
                140 - widthMargin,
                this.Height - labelChartInformationTitles.Top - heightMargin
                );
            labelChartInformationTitles.Text = strText;
            labelChartInformationTitles.BringToFront();
        }

        /// <summary>
        /// The data column starts one widthMargin to the right of the titles column and ends one
        /// margin before the right end of panelLine, so panelLine must already be positioned.
        /// </summary>
        override public void InitializeInformationData()
        {
            labelChartInformationData.Visible = true;
            // The top matches the titles column, so both columns start right under the separator
            // line.
            labelChartInformationData.Location = new System.Drawing.Point(
                labelChartInformationTitles.Left + labelChartInformationTitles.Width + widthMargin,
                panelLine.Top + panelLine.Height + heightMargin
                );
            labelChartInformationData.Size = new System.Drawing.Size(
                panelLine.Width - labelChartInformationData.Left - widthMargin,
                this.Height - labelChartInformationData.Top
                );

            // This sets the texts and refreshes the status bar through the controller.
            SetChartInformationDataBounds();
        }

        /// <summary>
        /// Clearing the image panel reference makes SetPictureBounds skip its repositioning step,
        /// so this view lays out no design image.
        /// </summary>
        override public void InitializePicture()
        {
            panelDesignImage = null;
        }

        /// <summary>
        /// The filter strip sits directly under the chart information panel, with a fixed height of
        /// 40 until SetFiltersBounds matches it to the button panel.
        /// </summary>
        override public void InitializeFilters()
        {
            panelFilteringObjects.Location = new System.Drawing.Point(
                            2,
                            panelChartInformation.Top + panelChartInformation.Height + heightMargin
                        );
            panelFilteringObjects.Size = new System.Drawing.Size(
                this.Width - widthMargin,
                40
                );
            panelFilteringObjects.Visible = true;
        }

        /// <summary>
        /// The button panel starts to the right of the filter panel's current bounds and takes half
        /// the available width. Its buttons are placed right to left: Delete first, then Edit, then
        /// Add, each one widthMargin apart.
        /// </summary>
        override public void InitializeButtons()
        {
            panelButtons.Location = new System.Drawing.Point(
                panelFilteringObjects.Left + panelFilteringObjects.Width + widthMargin,
                panelChartInformation.Top + panelChartInformation.Height + heightMargin
                );
            // For example, with a width of 400 and a widthMargin of 5, the button panel is (400 -
            // 10) / 2 = 195 wide.
            panelButtons.Size = new System.Drawing.Size(
                (this.Width - widthMargin * 2) / 2,
                40);

            // Delete is anchored two margins in from the right edge, and the other buttons are
            // positioned from its left edge, so Delete must be placed first.
            buttonDelete.Location = new System.Drawing.Point(
                panelButtons.Width - widthMargin * 2 - buttonDelete.Width,
                heightMargin
                );
            buttonEdit.Location = new System.Drawing.Point(
                buttonDelete.Left - widthMargin - buttonEdit.Width,
                heightMargin
                );
            buttonAdd.Location = new System.Drawing.Point(
                buttonEdit.Left - widthMargin - buttonAdd.Width,
                heightMargin
                );
            buttonAdd.Visible = true;
            buttonEdit.Visible = true;
            buttonDelete.Visible = true;
            // Edit and Delete are enabled only when the grid has a selected row.
            enableEditButtons();

            panelButtons.BringToFront();
        }

        /// <summary>
        /// All group-heading panels are collapsed to zero size. Each of the spacer and match panels
        /// starts where the panel before it ends, so with all widths at 0 they stack at the same x.
        /// </summary>
        override public void InitializeGroupHeadings()
        {
            int matchHeight = 0;
            int matchWidth = 0;
            int spacerWidth = 0;

            panelGroupColumnHeadings.Location = new System.Drawing.Point(
                2,
                panelChartInformation.Top + panelChartInformation.Height + heightMargin
                );
            // Setting the size to 0 by 0 hides the headings area without removing it, and
            // SetGroupColumnsBounds can widen it later.
            panelGroupColumnHeadings.Size = new System.Drawing.Size(0, 0);

            panelSource.Size = new System.Drawing.Size(0, 0);
            panelSource.Location = new System.Drawing.Point(0, 0);

            panelSpacer.Size = new System.Drawing.Size(spacerWidth, matchHeight);
            panelSpacer.Location = new System.Drawing.Point(panelSource.Left + panelSource.Width, heightMargin);

            panelMatch.Size = new System.Drawing.Size(matchWidth, matchHeight);
            panelMatch.Location = new System.Drawing.Point(panelSpacer.Left + panelSpacer.Width, heightMargin);

            panelGroupColumnHeadings.BringToFront();
        }

        /// <summary>
        /// Both tables are loaded lazily and kept, so repeated calls reuse the data already in
        /// memory instead of loading it again.
        /// </summary>
        override public void InitializeData()
        {
            // Ratings are loaded for currentID. The controller is given the same table instance,
            // so its Delete and current-row handling work on the rows this view loaded.
            if (currentDataTable == null)
            {
                var suRatings = new Ratings();

                // currentID keys both the ratings load and the module configuration load below.
                currentDataTable = suRatings.LoadByModule(currentID);

                if (infoPanelController != null)
                {
                    infoPanelController.currentDataTable = currentDataTable;
                }

                suRatings = null;
            }

            // The parent table holds the module configuration row for the same ID. It too is
            // loaded only while it is still null.
            if(parentDataTable == null)
            {
                var configModule = new QuanoLix.easySuite.ConfigDAO.Modules();

                parentDataTable = configModule.Load(currentID);

                configModule = null;
            }

            // The current row is picked only after both tables are in place.
            InitializeCurrentDataRow();
        }

        /// <summary>
        /// Re-filters the grid for the current ID, including or excluding deleted rows according to
        /// the checkbox. Without a grid the change has no effect.
        /// </summary>
        override public void checkBoxShowDeleted_CheckedChanged(object sender, EventArgs e)
        {
            if (currentDatagridView != null)
            {
                currentDatagridView.ApplyFilter(currentID, checkBoxShowDeleted.Checked);
            }
        }

        /// <summary>
        /// Opens the shared add/edit dialog in "Add" mode with no source row. All follow-up steps
        /// run only if the dialog reports success.
        /// </summary>
        override public void buttonAdd_Click(object sender, System.EventArgs e)
        {
            // The check means a call made while the button is disabled or hidden does nothing.
            if (buttonAdd.Enabled && buttonAdd.Visible)
            {
                bool addSuccessful;
                addSuccessful = OpenRatingAddEditItemViewForm("Add", null);
                if (addSuccessful)
                {
                    SetDirtyFlags(true);
                    if (currentDatagridView != null)
                    {
                        currentDatagridView.EnableMenuItems();
                    }
                    enableEditButtons();
                }
            }
        }

        /// <summary>
        /// Edit needs a grid, because the row to edit is the grid's current row. If the button is
        /// unavailable or there is no grid, editSuccessful stays false and nothing is refreshed.
        /// </summary>
        override public void buttonEdit_Click(object sender, System.EventArgs e)
        {
            bool editSuccessful = false;
            if (buttonEdit.Enabled && buttonEdit.Visible)
            {
                if (currentDatagridView != null)
                {
                    // The dialog works on the grid's selected row, so the selection must already
                    // be set when Edit is clicked.
                    editSuccessful = OpenRatingAddEditItemViewForm("Edit", currentDatagridView.CurrentDataRow);
                }
            }
            // After a successful edit the information texts and bounds are refreshed. The panel
            // and grid are marked dirty, and the menu and button states are worked out again.
            if (editSuccessful)
            {
                SetChartInformationData();
                SetChartInformationDataBounds();
                SetDirtyFlags(true);
                if (currentDatagridView != null)
                {
                    currentDatagridView.EnableMenuItems();
                }
                enableEditButtons();
            }
        }

        /// <summary>
        /// Asks for confirmation, deletes the selected rating through the controller, then removes
        /// the row from the grid and refreshes state. Choosing No leaves everything as it was.
        /// </summary>
        override public void buttonDelete_Click(object sender, System.EventArgs e)
        {
            var suRatings = new Ratings();
            var commonFunction = new CommonFormFunctions();

            string strMessage = "Are you sure you want to delete this rating?";
            if (currentDatagridView != null)
            {
                // The grid's own delete message replaces the default prompt whenever a grid is
                // attached.
                strMessage = currentDatagridView.GetDeleteMessage();
            }

            string strCaption = "Confirm Delete";
            System.Windows.Forms.DialogResult msgResult = commonFunction.MsgBox(null, strMessage, strCaption, MessageBoxButtons.YesNo);

            if (msgResult == System.Windows.Forms.DialogResult.Yes)
            {
                if (infoPanelController != null)
                {
                    if (currentDatagridView != null)
                    {
                        // The controller deletes its own currentDataRow, so the grid's selection
                        // is copied into it first. Otherwise an older row would be deleted.
                        infoPanelController.currentDataRow = currentDatagridView.CurrentDataRow;
                    }
                }
                if (infoPanelController != null)
                {
                    // The grid row is removed only when the controller reports success, so the
                    // grid and the data stay in step.
                    Boolean deleteSuccessful = infoPanelController.Delete();

                    if (deleteSuccessful == true)
                    {
                        // Once the row is removed, enableEditButtons may disable Edit and Delete
                        // if the grid no longer has a current row.
                        currentDatagridView.DeleteRow();
                        SetChartInformationData();
                        SetDirtyFlags(true);
                        if (currentDatagridView != null)
                        {
                            currentDatagridView.EnableMenuItems();
                        }
                        enableEditButtons();
                    }
                }
            }
            commonFunction = null;
            suRatings = null;
        }

        /// <summary>
        /// Each property is assigned only when its value differs. The steps run in order: the chart
        /// information panel first, then the picture, swatch, group columns, buttons and filters
        /// laid out below or beside it.
        /// </summary>
        override public void ResizePanel(int chartWidth, int top)
        {
            int bottom;

            // The panel sits one heightMargin below the given top. For example, top 100 with a
            // heightMargin of 5 gives a Top of 105.
            if (this.Top != top + heightMargin) this.Top = top + heightMargin;
            if (this.Width != chartWidth) this.Width = chartWidth;

            // SetButtonsBounds must run before SetFiltersBounds, because the filter strip's width
            // and height are taken from the button panel.
            SetPictureBounds();
            SetChartInformationBounds();
            SetSwatchBounds();
            SetGroupColumnsBounds();
            SetButtonsBounds(0);
            SetFiltersBounds();

            // The panel's height ends one margin below the button panel. For example, buttons at
            // top 90 with height 40 and a heightMargin of 5 give a height of 135.
            bottom = panelButtons.Top + panelButtons.Height + heightMargin;
            if (this.Height != bottom) this.Height = bottom;

            panelChartInformation.BringToFront();
            panelButtons.BringToFront();
        }

        /// <summary>
        /// Runs the full two-argument resize, then lays out the group columns again using the given
        /// spacer position.
        /// </summary>
        override public void ResizePanel(int chartWidth, int top, int spacerLeft)
        {
            ResizePanel(chartWidth, top);
            SetGroupColumnsBounds(spacerLeft);
        }

        /// <summary>
        /// Unlike InitializeChartInformation, this pins the panel's top to heightMargin. It then
        /// fits the title, data label and separator to the panel width, and sizes the panel height
        /// to its contents.
        /// </summary>
        override public void SetChartInformationBounds()
        {
            int titleDataHeight;
            if (panelChartInformation != null)
            {
                // Widths follow the panel's own width, so the panel is widened first and its
                // children after it.
                if (panelChartInformation.Top != heightMargin) panelChartInformation.Top = heightMargin;
                if (panelChartInformation.Width != (this.Width - panelChartInformation.Left - widthMargin)) panelChartInformation.Width = this.Width - panelChartInformation.Left - widthMargin;

                if (labelChartTitle.Width != (panelChartInformation.Width - labelChartTitle.Left - widthMargin)) labelChartTitle.Width = panelChartInformation.Width - labelChartTitle.Left - widthMargin;
                labelChartTitle.BringToFront();
                if (labelChartInformationData.Width != (panelChartInformation.Width - labelChartInformationData.Left - widthMargin * 2)) labelChartInformationData.Width = panelChartInformation.Width - labelChartInformationData.Left - widthMargin * 2;
                // The data label is hidden during a resize. The layout above keeps its width in
                // step even though it is not shown.
                labelChartInformationData.Visible = false;


                // The separator is pushed four margins below the title. For example, title top 5,
                // height 23 and a heightMargin of 5 put the line at 48.
                if (panelLine.Top != labelChartTitle.Top + labelChartTitle.Height + heightMargin * 4) panelLine.Top = labelChartTitle.Top + labelChartTitle.Height + heightMargin * 4;

                if (panelLine.Width != (panelChartInformation.Width - panelLine.Left - widthMargin)) panelLine.Width = panelChartInformation.Width - panelLine.Left - widthMargin;
                panelLine.BringToFront();


                // The height is one margin above the contents, plus the contents' height, plus
                // four margins below. For example, content height 60 with a heightMargin of 5
                // gives 5 + 60 + 20 = 85.
                titleDataHeight = GetHeightOfPanelControls(panelChartInformation);
                if (panelChartInformation.Height != heightMargin + titleDataHeight + heightMargin * 4) panelChartInformation.Height = heightMargin + titleDataHeight + heightMargin * 4;

                panelChartInformation.BringToFront();
            }
        }

        /// <summary>
        /// Right-aligns the image panel and centers the picture box inside it. This only happens
        /// when the picture is visible and panelDesignImage is not null, which InitializePicture
        /// prevents.
        /// </summary>
        override public void SetPictureBounds()
        {
            if (pictureBoxDesignImage != null)
            {
                if (pictureBoxDesignImage.Visible)
                {
                    if (panelDesignImage != null)
                    {
                        panelDesignImage.Left = this.Width - panelDesignImage.Width - widthMargin * 2;
                        pictureBoxDesignImage.Left = (panelDesignImage.Width - pictureBoxDesignImage.Width) / 2;
                        panelDesignImage.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// intLeft selects the mode. A value of 0 right-aligns the buttons one widthMargin from the
        /// panel's edge, and 1 does the same two margins from it. Any other value is the x position
        /// where Add starts, with Edit and Delete following to its right. All buttons share y = 8,
        /// and the buttons are placed only while Delete is visible.
        /// </summary>
        override public void SetButtonsBounds(int intLeft)
        {
            if (buttonDelete != null)
            {
                if (buttonDelete.Visible)
                {
                    // The buttons are placed against the panel width as it is on entry; the panel
                    // is resized after this. For example, with a width of 245, buttons 75 wide and
                    // a widthMargin of 5: Delete goes to 165, Edit to 85 and Add to 5.
                    if (intLeft == 0)
                    {
                        intLeft = panelButtons.Width - widthMargin - buttonDelete.Width;
                        buttonDelete.Location = new System.Drawing.Point(intLeft, 8);
                        intLeft = intLeft - widthMargin - buttonEdit.Width;
                        buttonEdit.Location = new System.Drawing.Point(intLeft, 8);
                        intLeft = intLeft - widthMargin - buttonAdd.Width;
                        buttonAdd.Location = new System.Drawing.Point(intLeft, 8);
                    }
                    else if (intLeft == 1)
                    {
                        // Same right-to-left layout, but starting two margins from the right edge.
                        intLeft = panelButtons.Width - widthMargin * 2 - buttonDelete.Width;
                        buttonDelete.Location = new System.Drawing.Point(intLeft, 8);
                        intLeft = intLeft - widthMargin - buttonEdit.Width;
                        buttonEdit.Location = new System.Drawing.Point(intLeft, 8);
                        intLeft = intLeft - widthMargin - buttonAdd.Width;
                        buttonAdd.Location = new System.Drawing.Point(intLeft, 8);
                    }
                    else
                    {
                        // Left-to-right layout: each button starts one margin after the right edge
                        // of the one before it.
                        buttonAdd.Location = new System.Drawing.Point(intLeft, 8);
                        intLeft = intLeft + buttonAdd.Width + widthMargin;
                        buttonEdit.Location = new System.Drawing.Point(intLeft, 8);
                        intLeft = intLeft + buttonEdit.Width + widthMargin;
                        buttonDelete.Location = new System.Drawing.Point(intLeft, 8);
                    }
                }
            }

            // The panel is first sized to three button widths plus four margins. For example,
            // three buttons 75 wide with a widthMargin of 5 give 225 + 20 = 245.
            if (panelButtons.Width != (buttonAdd.Width + buttonEdit.Width + buttonDelete.Width + widthMargin * 4))
                panelButtons.Width = buttonAdd.Width + buttonEdit.Width + buttonDelete.Width + widthMargin * 4;
            int buttonsHeight = GetHeightOfPanelControls(panelButtons);
            // The height is the measured button height plus four margins, one above and three
            // below.
            if (panelButtons.Height != heightMargin + buttonsHeight + heightMargin + heightMargin + heightMargin)
                panelButtons.Height = heightMargin + buttonsHeight + heightMargin + heightMargin + heightMargin;

            // The width is then overwritten with the measured width of the contained controls plus
            // one margin, so this value replaces the sum set above.
            int width = GetWidthOfPanelControls(panelButtons);
            if (panelButtons.Width != (widthMargin + width))
                panelButtons.Width = widthMargin + width;

            // The panel is right-aligned in the client area and placed under the chart information
            // panel, level with the filter strip and the group headings.
            if (panelButtons.Left != (this.ClientSize.Width - panelButtons.Width - widthMargin))
                panelButtons.Left = this.ClientSize.Width - panelButtons.Width - widthMargin;
            if (panelButtons.Top != (panelChartInformation.Top + panelChartInformation.Height + heightMargin))
                panelButtons.Top = panelChartInformation.Top + panelChartInformation.Height + heightMargin;

            panelButtons.BringToFront();
        }

        /// <summary>
        /// Fixes the title, this control's Text and the parent's Text to "Ratings", clears the data
        /// label, then refreshes the status bar through the controller.
        /// </summary>
        override public void SetChartInformationDataBounds()
        {
            string strText = "";

            // This replaces any rating name that InitializeChartTitle put in the title.
            labelChartTitle.Text = "Ratings";

            this.Text = "Ratings";
            if (this.Parent != null)
            {
                this.Parent.Text = "Ratings";
            }
            labelChartInformationData.Text = strText;

            labelChartTitle.BringToFront();
            labelChartInformationData.BringToFront();
            if (infoPanelController != null)
            {
                infoPanelController.SetStatusBar();
            }
        }

        override public void SetChartInformationData()
        {
        }

        /// <summary>
        /// The filter strip sits below the chart information panel and fills the space to the left
        /// of the button panel.
        /// </summary>
        override public void SetFiltersBounds()
        {
            if (panelFilteringObjects.Top != panelChartInformation.Top + panelChartInformation.Height + heightMargin)
                panelFilteringObjects.Top = panelChartInformation.Top + panelChartInformation.Height + heightMargin;
            if (panelFilteringObjects.Left != heightMargin) panelFilteringObjects.Left = heightMargin;
            // The width depends on panelButtons.Left, so SetButtonsBounds must already have run.
            // If the buttons reach the left side, this width could come out zero or negative.
            if (panelFilteringObjects.Width != (panelButtons.Left - panelFilteringObjects.Left - widthMargin))
                panelFilteringObjects.Width = panelButtons.Left - panelFilteringObjects.Left - widthMargin;

            // The strip matches the button panel's height, so the two line up side by side.
            if (panelFilteringObjects.Height != panelButtons.Height) panelFilteringObjects.Height = panelButtons.Height;

            panelFilteringObjects.BringToFront();
            panelFilteringObjects.Visible = true;
            
            if (checkBoxShowDeleted.Left != (panelFilteringObjects.Width - checkBoxShowDeleted.Width - widthMargin))
                checkBoxShowDeleted.Left = panelFilteringObjects.Width - checkBoxShowDeleted.Width - widthMargin;
            // The checkbox is right-aligned and vertically centered using integer division. For
            // example, a height of 40 and a checkbox height of 17 give a top of (40 - 17) / 2 =
            // 11.
            if (checkBoxShowDeleted.Top != (panelFilteringObjects.Height - checkBoxShowDeleted.Height) / 2)
                checkBoxShowDeleted.Top = (panelFilteringObjects.Height - checkBoxShowDeleted.Height) / 2;
            checkBoxShowDeleted.Visible = true;
            checkBoxShowDeleted.BringToFront();
        }

        /// <summary>
        /// Keeps the group headings directly under the chart information panel and as wide as this
        /// panel. Its height is left as set elsewhere.
        /// </summary>
        override public void SetGroupColumnsBounds()
        {
            if (panelGroupColumnHeadings.Top != panelChartInformation.Top + panelChartInformation.Height + heightMargin)
            {
                panelGroupColumnHeadings.Top = panelChartInformation.Top + panelChartInformation.Height + heightMargin;
            }

            if (panelGroupColumnHeadings.Width != this.Width)
            {
                panelGroupColumnHeadings.Width = this.Width;
            }

            panelGroupColumnHeadings.BringToFront();
        }

        /// <summary>
        /// Shows the rating name of the grid's selected row as the status bar's current parent.
        /// Without a grid, a selected row or a status bar, nothing changes.
        /// </summary>
        override public void SetStatusBar()
        {
            if (currentDatagridView != null)
            {
                if (currentDatagridView.CurrentDataRow != null)
                {
                    Ratings suRatings = new Ratings();
                    String parent = currentDatagridView.CurrentDataRow[suRatings.FIELD_RATINGNAME].ToString();
                    if (suiteStatusBar != null)
                    {
                        suiteStatusBar.UpdateCurrentParentPanel(parent);
                    }
                    suRatings = null;
                }
            }
        }

        /// <summary>
        /// Add is always enabled. Edit and Delete need a grid with a current row, because both act
        /// on that row.
        /// </summary>
        override public void enableEditButtons()
        {
            buttonAdd.Enabled = true;

            if (currentDatagridView != null)
            {
                if (currentDatagridView.CurrentDataRow == null)
                {
                    buttonEdit.Enabled = false;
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
                buttonEdit.Enabled = false;
                buttonDelete.Enabled = false;
            }
        }

        /// <summary>
        /// The system-table menu settings are applied first, and then the module receives this
        /// view's tool flags.
        /// </summary>
        override public void EnableMenuItems_Tools()
        {
            EnableMenuItems_Tools_SystemTables();
            
            // The flags are passed by position, so their order must match the module's parameter
            // order. Sign-in through Help are off; the last six, from New Individual through
            // Share, are on.
            bool toolSignIn = false;
            bool toolAddEdit = false;
            bool toolDelete = false;
            bool toolPrint = false;
            bool toolExport = false;
            bool toolFilter = false;
            bool toolSort = false;
            bool toolHelp = false;
            bool toolNewIndividual = true;
            bool toolUndelete = true;
            bool toolMovedToDeleted = true;
            bool toolShowDeleted = true;
            bool toolResetLayout = true;
            bool toolShare = true;

            // Without a module, only the system-table settings above take effect.
            if(currentModule != null){
                currentModule.EnableMenuItems_Tools(
                                                            toolSignIn,
                                                            toolAddEdit,
                                                            toolDelete,
                                                            toolPrint,
                                                            toolExport,
                                                            toolFilter,
                                                            toolSort,
                                                            toolHelp,
                                                            toolNewIndividual,
                                                            toolUndelete,
                                                            toolMovedToDeleted,
                                                            toolShowDeleted,
                                                            toolResetLayout,
                                                            toolShare
                                                        );
            }
        }

        /// <summary>
        /// The isdirty argument is not read: the panel's and the grid's IsDirty are both set to
        /// true whatever is passed. Every caller in this view passes true.
        /// </summary>
        public override void SetDirtyFlags(bool isdirty)
        {
            IsDirty = true;
            if (currentDatagridView != null)
            {
                currentDatagridView.IsDirty = true;
            }
        }

        #endregion
    }
}
