/*
 * Lays out and drives an information panel for projects: a title with a rule under it, two
 * information labels, a filter strip with a show-deleted checkbox, a row of Add, Edit and Delete
 * buttons, and collapsed group headings, each placed relative to the one laid out before it using
 * widthMargin, heightMargin and the panel's width. The constructor keeps the status bar, grid and
 * toolbar panel, and creates a ProjectsInfoPanelController. InitializePanel must run first, with
 * the toolbar height, because every later bounds method reads positions that it sets. The button
 * handlers open a modal ProjectAddEditItemView; on OK, Add and Delete change the grid directly,
 * while Edit goes through the controller and copies its table back into the grid. Each change then
 * marks the panel dirty and resets the buttons, and Save hands persistence to the controller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.DatagridView;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.InfoPanelView
{
    /// <summary>
    /// Panel for the projects category, built on a base that provides the designer controls,
    /// margins, shared fields and the overridden hooks used here.
    /// </summary>
    public class ProjectsInfoPanelView : IInfoPanelView
    {
        private const string MODULENAME = "ProjectsInfoPanelView.cs";

        /// <summary>
        /// InitializeComponent runs first so the designer controls exist before any layout touches
        /// them; the controller is given the same status bar that this view shows counts on.
        /// </summary>
        public ProjectsInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, Panel paneltoolbarpanel)
        {
            this.InitializeComponent();

            this.suiteStatusBar = suitestatusbar;
            this.currentDatagridView = currentdatagrid;
            this.panelToolBarPanel = paneltoolbarpanel;

            this.infoPanelController = new ProjectsInfoPanelController(suitestatusbar);
        }

        #region Initializing GUI Information Methods

        /// <summary>
        /// Loads the current data row through InitializeCurrentDataRow, which InitializeChartTitle
        /// relies on when it reads the controller's currentDataRow.
        /// </summary>
        public override void InitializeData()
        {
            this.InitializeCurrentDataRow();
        }

        /// <summary>
        /// The toolbar height is stored before anything else because InitializeChartInformation
        /// uses it to place the chart panel below the toolbar.
        /// </summary>
        public override void InitializePanel(int paneltoolbarheight)
        {
            this.panelToolBarHeight = paneltoolbarheight;

            // The order matters: data before the title that reads it, then the chart panel that
            // the buttons and filters sit below. SetButtonsBounds(0) replaces the rough button
            // layout from InitializeButtons, and filters come before group headings, which are
            // placed under the filter strip.
            this.InitializeData();
            this.InitializeChartInformation();
            this.InitializePicture();
            this.InitializeButtons();
            this.SetButtonsBounds(0);
            this.InitializeFilters();

            // currentModule is copied into the controller only after the filters exist and before
            // its status bar text is written.
            if (this.infoPanelController != null)
            {
                this.infoPanelController.currentModule = this.currentModule;
            }

            this.InitializeGroupHeadings();

            if (this.infoPanelController != null)
            {
                this.infoPanelController.SetStatusBar();
            }
        }

        public override void InitializeChartInformation()
        {
            // The chart panel starts heightMargin below the toolbar; for example, a toolbar height
            // of 30 and a margin of 5 give Top 35. Its width leaves a margin on each side, and its
            // height is set to the whole panel height.
            this.panelChartInformation.Location = new Point(2, (this.panelToolBarHeight + this.heightMargin));
            this.panelChartInformation.Size = new Size(this.Width - (this.widthMargin * 2), this.Height);

            // The title comes first, because the two information labels are placed below
            // panelLine, which the title step positions, and the data label is placed to the right
            // of the titles label.
            this.InitializeChartTitle();
            this.InitializeInformationLabel();
            this.InitializeInformationData();

            this.panelChartInformation.BringToFront();
        }

        public override void InitializeChartTitle()
        {
            // A Projects instance is created only to read the FIELD_PROJECTNAME column name.
            Projects projects = new Projects();

            this.labelChartTitle.Visible = true;
            this.labelChartTitle.Location = new Point(this.widthMargin, this.heightMargin);
            // The title spans from its left margin to the right margin at a fixed height of 23;
            // for example, Width 600 with widthMargin 5 gives Left 5 and Width 590.
            this.labelChartTitle.Size = new Size(this.Width - this.labelChartTitle.Left - this.widthMargin, 23);
            if (this.infoPanelController != null)
            {
                // The project name is written only when the controller has a current row;
                // otherwise the label keeps its previous text. Within InitializeChartInformation,
                // SetChartInformationDataBounds then replaces it with CATEGORYNAME_PROJECTS.
                if (this.infoPanelController.currentDataRow != null)
                {
                    this.labelChartTitle.Text = this.infoPanelController.currentDataRow[projects.FIELD_PROJECTNAME].ToString();
                }
            }
            this.labelChartTitle.BringToFront();

            this.panelLine.Visible = true;
            // A 4-pixel rule sits one margin below the title, at Top heightMargin + 23 +
            // heightMargin, and runs to the right margin.
            this.panelLine.Location = new Point(this.widthMargin, this.labelChartTitle.Top + this.labelChartTitle.Height + this.heightMargin);
            this.panelLine.Size = new Size(this.Width - this.panelLine.Left - this.widthMargin, 4);
            this.panelLine.BringToFront();

            projects = null;
        }

        public override void InitializeInformationLabel()
        {
            string strLabelText = "";

            this.labelChartInformationTitles.Visible = true;
            // The titles column is a fixed 140 pixels including its left margin, and reaches down
            // to one margin above the panel's bottom; its text is cleared.
            this.labelChartInformationTitles.Location = new Point(this.widthMargin, this.panelLine.Top + this.panelLine.Height + this.heightMargin);
            this.labelChartInformationTitles.Size = new Size(140 - this.widthMargin, this.Height - this.labelChartInformationTitles.Top - this.heightMargin);
            this.labelChartInformationTitles.Text = strLabelText;
            this.labelChartInformationTitles.BringToFront();
        }

        public override void InitializeInformationData()
        {
            this.labelChartInformationData.Visible = true;
            // The data label shares the titles label's top and starts one margin to its right. Its
            // width is derived from panelLine's width, and SetChartInformationDataBounds then
            // fills in its text.
            this.labelChartInformationData.Location = new Point(this.labelChartInformationTitles.Left + this.labelChartInformationTitles.Width + this.widthMargin, this.panelLine.Top + this.panelLine.Height + this.heightMargin);
            this.labelChartInformationData.Size = new Size(this.panelLine.Width - this.labelChartInformationData.Left - this.widthMargin, this.Height - this.labelChartInformationData.Top);
            this.SetChartInformationDataBounds();
        }

        public override void InitializePicture()
        {
            // With panelDesignImage cleared, SetPictureBounds skips its layout, because it only
            // moves the image when that panel exists.
            this.panelDesignImage = null;
        }

        public override void InitializeFilters()
        {
            // The filter strip sits one margin below the chart panel, with a fixed height of 40;
            // SetFiltersBounds later narrows it to end before the buttons.
            this.panelFilteringObjects.Location = new Point(2, this.panelChartInformation.Top + this.panelChartInformation.Height + this.heightMargin);
            this.panelFilteringObjects.Size = new Size(this.Width - this.widthMargin, 40);
            this.panelFilteringObjects.Visible = true;
        }

        public override void InitializeButtons()
        {
            // This uses the filter strip's position from before InitializeFilters runs in the same
            // InitializePanel pass. Buttons are packed from the right: Delete at the right edge,
            // then Edit and Add each one margin further left. SetButtonsBounds(0) recomputes all
            // of these right after.
            this.panelButtons.Location = new Point(this.panelFilteringObjects.Left + this.panelFilteringObjects.Width + this.widthMargin, this.panelChartInformation.Top + this.panelChartInformation.Height + this.heightMargin);
            this.panelButtons.Size = new Size((this.Width - (this.widthMargin * 2)) / 2, 40);

            this.buttonDelete.Location = new Point(this.panelButtons.Width - (this.widthMargin * 2) - this.buttonDelete.Width, this.heightMargin);
            this.buttonEdit.Location = new Point(this.buttonDelete.Left - this.widthMargin - this.buttonEdit.Width, this.heightMargin);
            this.buttonAdd.Location = new Point(this.buttonEdit.Left - this.widthMargin - this.buttonAdd.Width, this.heightMargin);

            this.buttonAdd.Visible = true;
            this.buttonEdit.Visible = true;
            this.buttonDelete.Visible = true;

            // Add is enabled here, and Edit and Delete follow the row count of the grid's current
            // view.
            this.EnableEditButtons();
            this.panelButtons.BringToFront();
        }

        public override void InitializeGroupHeadings()
        {
            // Zero heights and widths collapse the heading panels; each is still chained to the
            // right of the previous one, so setting real sizes later would line them up side by
            // side.
            int intHeight = 0;
            int intMatchHeaderWidth = 0;
            int intSpacerHeaderWidth = 0;

            this.panelGroupColumnHeadings.Location = new Point(2, this.panelFilteringObjects.Top + this.panelFilteringObjects.Height + this.heightMargin);
            this.panelGroupColumnHeadings.Size = new Size(0, 0);

            // Source Column Heading
            this.panelSource.Size = new Size(0, 0);
            this.panelSource.Location = new Point(0, 0);

            // Pre-Spacer
            this.panelSpacer.Size = new Size(intSpacerHeaderWidth, intHeight);
            this.panelSpacer.Location = new Point(this.panelSource.Left + this.panelSource.Width, this.heightMargin);

            // Match Column Heading
            this.panelMatch.Size = new Size(intMatchHeaderWidth, intHeight);
            this.panelMatch.Location = new Point(this.panelSpacer.Left + this.panelSpacer.Width, this.heightMargin);
            
            this.panelGroupColumnHeadings.BringToFront();
        }

        #endregion

        #region Initializing GUI Control & Object Events

        /// <summary>
        /// Passes the checkbox state to the grid's ApplyFilter, so toggling it re-filters the grid.
        /// </summary>
        public override void checkBoxShowDeleted_CheckedChanged(object sender, EventArgs e)
        {
            if (this.currentDatagridView != null)
            {
                this.currentDatagridView.ApplyFilter(this.checkBoxShowDeleted.Checked);
            }
        }

        /// <summary>
        /// The Add flow opens the dialog with no row, the mode "Add" and id 0, and acts only when
        /// it closes with OK. The finally block disposes the dialog even if adding throws, and the
        /// field is cleared afterwards so no disposed form is kept.
        /// </summary>
        public override void buttonAdd_Click(object sender, EventArgs e)
        {
            if (this.infoPanelController != null)
            {
                this.addEditItem = new ProjectAddEditItemView(null, "Add", 0, this.mdiParent, this.currentModule);

                try
                {
                    this.addEditItem.currentParentID = this.currentID;

                    if (this.addEditItem.ShowDialog(this) == DialogResult.OK)
                    {
                        Projects projects = new Projects();

                        if (this.infoPanelController != null)
                        {
                            // Adding Data
                            int intProjectRatingID = 0;
                            // The rating ID stays 0 when nothing is selected; otherwise the
                            // controller maps the selected item's text to an ID.
                            if (this.addEditItem.comboBoxProjectRating.SelectedItem != null)
                            {
                                intProjectRatingID = this.infoPanelController.GetRatingID(this.addEditItem.comboBoxProjectRating.SelectedItem.ToString());
                            }

                            if (this.currentDatagridView != null)
                            {
                                int intRecordCount = 0;

                                if (this.currentDatagridView.CurrentDataView != null)
                                {
                                    // -1 leaves the new row where the table adds it, and the grid
                                    // makes it current where its sorted view shows it. With no view it gets 0.
                                    intRecordCount = -1;
                                }

                                string strName = "";
                                string strDescription = "";
                                string strImageFilename = "";
                                string strEmbeddedFilename = "";

                                // Each value falls back to an empty string when its dialog control
                                // is null, so AddRow receives no null strings from here. Unlike
                                // Edit, these texts are not passed through FormatStringForSave.
                                if (this.addEditItem != null)
                                {
                                    if (this.addEditItem.textBoxName != null) { strName = this.addEditItem.textBoxName.Text; }
                                    if (this.addEditItem.textBoxDescription != null) { strDescription = this.addEditItem.textBoxDescription.Text; }
                                    if (this.addEditItem.labelImageFileName != null) { strImageFilename = this.addEditItem.labelImageFileName.Text; }
                                    if (this.addEditItem.labelEmbeddedImage != null) { strEmbeddedFilename = this.addEditItem.labelEmbeddedImage.Text; }
                                }

                                // The new row is added straight into the grid; the controller is
                                // not called here, unlike in the Edit flow.
                                this.currentDatagridView.AddRow(intRecordCount, strName, strDescription, intProjectRatingID, strImageFilename, strEmbeddedFilename);

                                this.currentDatagridView.EnableMenuItems();
                            }
                            // After the add, the panel is marked dirty and the buttons are
                            // re-evaluated, so Edit and Delete become enabled once the view has a
                            // row.
                            this.SetDirtyFlags(true);
                            this.EnableEditButtons();
                        }
                        projects = null;
                    }
                }
                finally
                {
                    if (this.addEditItem != null) this.addEditItem.Dispose();
                }
            }
            this.addEditItem = null;
        }

        /// <summary>
        /// Edit works only when the grid has a current row. The project ID is read from
        /// FIELD_PROJECTID as text and converted, so that text must parse as an integer.
        /// </summary>
        public override void buttonEdit_Click(object sender, EventArgs e)
        {
            Projects projects = new Projects();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            if (this.currentDatagridView != null)
            {
                if (this.currentDatagridView.CurrentDataRow != null)
                {
                    this.addEditItem = new ProjectAddEditItemView(this.currentDatagridView.CurrentDataRow, "Edit", Convert.ToInt32(this.currentDatagridView.CurrentDataRow[projects.FIELD_PROJECTID].ToString()), this.mdiParent, this.currentModule);

                    try
                    {
                        this.addEditItem.currentParentID = this.currentID;

                        if (this.addEditItem.ShowDialog(this) == DialogResult.OK)
                        {
                            // The ID is read again from the grid's current row after the dialog
                            // closes, and that value is what goes to the controller.
                            int intProjectID = Convert.ToInt32(this.currentDatagridView.CurrentDataRow[projects.FIELD_PROJECTID].ToString());
                            // Name and description go through FormatStringForSave, while the two
                            // image file names are taken from the dialog labels unchanged.
                            string strName = commonFormatFunctions.FormatStringForSave(this.addEditItem.textBoxName.Text);
                            int intProjectRatingID = 0;
                            if (this.addEditItem.comboBoxProjectRating.SelectedItem != null)
                            {
                                intProjectRatingID = this.infoPanelController.GetRatingID(this.addEditItem.comboBoxProjectRating.SelectedItem.ToString());
                            }
                            string strImageFileName = this.addEditItem.labelImageFileName.Text;
                            string strEmbeddedImageFileName = this.addEditItem.labelEmbeddedImage.Text;
                            string strPrescription = commonFormatFunctions.FormatStringForSave(this.addEditItem.textBoxDescription.Text);

                            bool blnReturn = false;
                            if (this.infoPanelController != null)
                            {
                                // On the first edit the controller has no table yet, so it is
                                // given the grid's dataTable; Edit then works on that table.
                                if (this.infoPanelController.currentDataTable == null)
                                {
                                    this.infoPanelController.currentDataTable = this.currentDatagridView.dataTable;
                                }
                                blnReturn = this.infoPanelController.Edit(intProjectID, strName, intProjectRatingID, strImageFileName, strEmbeddedImageFileName, strPrescription);
                            }
                            // Only a successful Edit updates the view: the grid takes back the
                            // controller's table, the information area and status bar are
                            // refreshed, the dirty flags are set, and the grid repaints. A false
                            // result leaves the screen unchanged.
                            if (blnReturn)
                            {
                                this.currentDatagridView.dataTable = this.infoPanelController.currentDataTable;

                                this.SetChartInformationData();
                                this.SetChartInformationDataBounds();

                                this.SetDirtyFlags(true);
                                if (this.currentDatagridView != null)
                                {
                                    this.currentDatagridView.Refresh();
                                    this.currentDatagridView.EnableMenuItems();
                                }
                                this.EnableEditButtons();
                            }
                        }
                    }
                    finally
                    {
                        if (this.addEditItem != null) this.addEditItem.Dispose();
                    }
                }
            }
            projects = null;
            commonFormatFunctions = null;
            this.addEditItem = null;
        }

        public override void buttonDelete_Click(object sender, EventArgs e)
        {
            Projects projects = new Projects();
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

            // The fixed question is only a fallback; when a grid exists, its GetDeleteMessage
            // supplies the text shown.
            string strMessageBody = "Are you sure you want to delete this project?";
            if (this.currentDatagridView != null)
            {
                strMessageBody = this.currentDatagridView.GetDeleteMessage();
            }

            string strMessageTitle = "Confirm Delete";
            DialogResult dlgResult = commonFormFunctions.MsgBox(null, strMessageBody, strMessageTitle, MessageBoxButtons.YesNo);

            // Only an explicit Yes proceeds. The grid's DeleteRow removes the row, and only when
            // both the grid and the controller are present.
            if (dlgResult == DialogResult.Yes)
            {
                int intParentID = 0;
                int intCurrentID = 0;
                if (this.currentDatagridView != null)
                {
                    intParentID = this.currentDatagridView.CurrentParentID;
                    if (this.currentDatagridView.CurrentDataRow != null)
                    {
                        intCurrentID = Convert.ToInt32(this.currentDatagridView.CurrentDataRow[projects.FIELD_PROJECTID].ToString());
                    }
                    if (this.infoPanelController != null)
                    {
                        if (this.currentDatagridView != null)
                        {
                            this.currentDatagridView.DeleteRow();

                            // After the row goes, the information area, dirty flags, grid menu
                            // items and button states are refreshed; if the view is now empty,
                            // Edit and Delete are disabled.
                            this.SetChartInformationData();
                            this.SetDirtyFlags(true);
                            this.currentDatagridView.EnableMenuItems();
                            this.EnableEditButtons();
                        }
                    }
                }
            }
            projects = null;
            commonFormFunctions = null;
        }

        #endregion

        #region Panel Common Resizing Methods

        /// <summary>
        /// A new top only moves the panel. Layout is redone only when the width changes, so a call
        /// with the same width and top does nothing.
        /// </summary>
        public override void ResizePanel(int chartWidth, int top)
        {
            if (this.Top != top)
            {
                this.Top = top;
            }
            if (this.Width != chartWidth)
            {
                this.Width = chartWidth;

                this.SetPictureBounds();
                // Chart bounds come before the buttons, whose Top is read from the chart panel,
                // and the buttons come before the filters, whose width ends at panelButtons.Left.
                this.SetChartInformationBounds();
                this.SetSwatchBounds();
                this.SetGroupColumnsBounds();
                this.SetButtonsBounds(0);
                this.SetFiltersBounds();

                // The height is fitted to the filter strip's bottom plus two margins; for example,
                // filters at Top 100 with height 40 and a margin of 5 give Height 150.
                this.Height = this.panelFilteringObjects.Top + this.panelFilteringObjects.Height + this.heightMargin + this.heightMargin;

                this.panelChartInformation.BringToFront();
                this.panelButtons.BringToFront();
            }
        }

        /// <summary>
        /// Does the normal width-based layout first, then places the group columns from spacerLeft
        /// through the SetGroupColumnsBounds overload that takes it.
        /// </summary>
        public override void ResizePanel(int chartWidth, int top, int spacerLeft)
        {
            this.ResizePanel(chartWidth, top);
            this.SetGroupColumnsBounds(spacerLeft);
        }

        /// <summary>
        /// The image is laid out only when the picture box is visible and the design panel exists.
        /// The panel is right-aligned inside two margins and the picture is centered in it; for
        /// example, a panel 100 wide and a picture 80 wide give the picture Left 10.
        /// </summary>
        public override void SetPictureBounds()
        {
            if (this.pictureBoxDesignImage != null)
            {
                if (this.pictureBoxDesignImage.Visible)
                {
                    if (this.panelDesignImage != null)
                    {
                        this.panelDesignImage.Left = this.Width - this.panelDesignImage.Width - (this.widthMargin * 2);
                        this.pictureBoxDesignImage.Left = (this.panelDesignImage.Width - this.pictureBoxDesignImage.Width) / 2;
                        this.panelDesignImage.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// On resize, the chart panel moves to Top 0, not to the toolbar-based top set in
        /// InitializeChartInformation, and its width leaves only one margin.
        /// </summary>
        public override void SetChartInformationBounds()
        {
            // Chart Information Panel
            this.panelChartInformation.Top = 0;
            this.panelChartInformation.Width = this.Width - this.widthMargin;
            
            // Chart Title Label
            this.labelChartTitle.Size = new Size(this.Width - this.labelChartTitle.Left - this.widthMargin, 23);
            this.labelChartTitle.BringToFront();

            // Chart Information Label
            this.labelChartInformationData.Width = this.panelChartInformation.Width - this.labelChartInformationData.Left - (this.widthMargin * 2);

            this.panelLine.Width = this.panelChartInformation.Width - (this.widthMargin * 2);
            this.panelLine.BringToFront();
            this.panelChartInformation.BringToFront();
        }

        /// <summary>
        /// Sets the title label, this panel's Text and, if it has a parent, the parent's Text to
        /// CATEGORYNAME_PROJECTS, and clears the data label, then has the controller rewrite the
        /// status bar.
        /// </summary>
        public override void SetChartInformationDataBounds()
        {
            string strText = "";

            this.labelChartTitle.Text = CATEGORYNAME_PROJECTS;
            this.Text = CATEGORYNAME_PROJECTS;
            if (this.Parent != null)
            {
                this.Parent.Text = CATEGORYNAME_PROJECTS;
            }
            this.labelChartInformationData.Text = strText;

            this.labelChartTitle.BringToFront();
            this.labelChartInformationData.BringToFront();

            if (this.infoPanelController != null)
            {
                this.infoPanelController.SetStatusBar();
            }
        }

        public override void SetChartInformationData()
        {

        }

        /// <summary>
        /// The filter strip runs from its left edge to one margin before the buttons panel; for
        /// example, panelButtons.Left 400 and a margin of 5 give a width of 395.
        /// </summary>
        public override void SetFiltersBounds()
        {
            // Left Hand Filters Panel
            this.panelFilteringObjects.Top = this.panelChartInformation.Top + this.panelChartInformation.Height + this.heightMargin;
            this.panelFilteringObjects.Size = new Size(this.panelButtons.Left - this.widthMargin, 40);
            this.panelFilteringObjects.BringToFront();
            this.panelFilteringObjects.Visible = true;

            // checkBoxShowDeleted
            this.checkBoxShowDeleted.Size = new Size(100, 40);
            this.checkBoxShowDeleted.Location = new Point(this.panelFilteringObjects.Width - this.checkBoxShowDeleted.Width - this.widthMargin, this.heightMargin);
            this.checkBoxShowDeleted.Visible = true;
            this.checkBoxShowDeleted.BringToFront();
        }

        /// <summary>
        /// Moves the headings directly under the filter strip and matches the panel width, writing
        /// each property only when it differs.
        /// </summary>
        public override void SetGroupColumnsBounds()
        {
            if (this.panelGroupColumnHeadings.Top != this.panelFilteringObjects.Top + this.panelFilteringObjects.Height + this.heightMargin)
            {
                this.panelGroupColumnHeadings.Top = this.panelFilteringObjects.Top + this.panelFilteringObjects.Height + this.heightMargin;
            }

            if (this.panelGroupColumnHeadings.Width != this.Width)
            {
                this.panelGroupColumnHeadings.Width = this.Width;
            }

            this.panelGroupColumnHeadings.BringToFront();
        }

        /// <summary>
        /// The panel is sized to fit three buttons with four margins; buttons 75 wide and a margin
        /// of 5 give 245, which at Width 600 puts it at Left 350.
        /// </summary>
        public override void SetButtonsBounds(int intLeft)
        {
            this.panelButtons.Size = new Size((this.widthMargin + this.buttonAdd.Width + this.widthMargin + this.buttonEdit.Width + this.widthMargin + this.buttonDelete.Width + this.widthMargin), 40);
            this.panelButtons.Location = new Point(this.Width - this.panelButtons.Width - this.widthMargin, this.panelChartInformation.Top + this.panelChartInformation.Height + this.heightMargin);

            if (this.buttonDelete != null)
            {
                if (this.buttonDelete.Visible)
                {
                    // Mode 0 packs the buttons from the right: with the numbers above, Delete is
                    // at 165, Edit at 85 and Add at 5. Mode 1 adds one extra right margin (160,
                    // 80, 0). Any other value is used as the left edge for Add, with Edit and
                    // Delete following rightwards. All buttons sit at y 8.
                    if (intLeft == 0)
                    {
                        intLeft = this.panelButtons.Width - this.widthMargin - this.buttonDelete.Width;
                        this.buttonDelete.Location = new Point(intLeft, 8);

                        intLeft = intLeft - this.widthMargin - this.buttonEdit.Width;
                        this.buttonEdit.Location = new Point(intLeft, 8);

                        intLeft = intLeft - this.widthMargin - this.buttonAdd.Width;
                        this.buttonAdd.Location = new Point(intLeft, 8);
                    }
                    else if (intLeft == 1)
                    {
                        intLeft = this.panelButtons.Width - (this.widthMargin * 2) - this.buttonDelete.Width;
                        this.buttonDelete.Location = new Point(intLeft, 8);

                        intLeft = intLeft - this.widthMargin - this.buttonEdit.Width;
                        this.buttonEdit.Location = new Point(intLeft, 8);

                        intLeft = intLeft - this.widthMargin - this.buttonAdd.Width;
                        this.buttonAdd.Location = new Point(intLeft, 8);
                    }
                    else
                    {
                        this.buttonAdd.Location = new Point(intLeft, 8);
                        intLeft = intLeft + this.buttonAdd.Width + this.widthMargin;
                        this.buttonEdit.Location = new Point(intLeft, 8);
                        intLeft = intLeft + this.buttonEdit.Width + this.widthMargin;
                        this.buttonDelete.Location = new Point(intLeft, 8);
                    }
                }
            }
            this.panelButtons.BringToFront();
        }

        /// <summary>
        /// Add is always enabled. Edit and Delete follow whether the grid's view has rows. When a
        /// grid exists but has no view, their state is left as it was; when there is no grid, they
        /// are disabled.
        /// </summary>
        public override void EnableEditButtons()
        {
            this.buttonAdd.Enabled = true;

            if (this.currentDatagridView != null)
            {
                if ((this.currentDatagridView.CurrentDataView != null))
                {
                    if (this.currentDatagridView.CurrentDataView.Count == 0)
                    {
                        this.buttonEdit.Enabled = false;
                        this.buttonDelete.Enabled = false;
                    }
                    else
                    {
                        this.buttonEdit.Enabled = true;
                        this.buttonDelete.Enabled = true;
                    }
                }
            }
            else
            {
                this.buttonEdit.Enabled = false;
                this.buttonDelete.Enabled = false;
            }
        }

        #endregion

        #region Save and Undo Methods

        /// <summary>
        /// Returns the controller's Save result, or false when there is no controller.
        /// </summary>
        public override bool Save()
        {
            bool blnReturn = false;

            if (this.infoPanelController != null)
            {
                blnReturn = this.infoPanelController.Save();
            }

            return blnReturn;
        }

        #endregion

        #region Utility Methods

        /// <summary>
        /// The text is written only when currentForm is set, for example "Work - 3 Projects"; the
        /// count is 0 when there is no grid or no view.
        /// </summary>
        public override void SetStatusBar(string categoryItemName)
        {
            if (this.currentForm != null)
            {
                // The count is taken from the rows visible in the grid's current view.
                int intProjectCount = 0;
                if (this.currentDatagridView != null && this.currentDatagridView.CurrentDataView != null)
                {
                    intProjectCount = this.currentDatagridView.CurrentDataView.Count;
                }
                string strText = categoryItemName + " - " + intProjectCount + " Projects";
                this.suiteStatusBar.UpdateCurrentParentPanel(strText);
            }
        }

        /// <summary>
        /// Marks this panel dirty and, when one is attached, the grid too.
        /// </summary>
        public override void SetDirtyFlags(bool isdirty)
        {
            this.IsDirty = true;
            if (this.currentDatagridView != null)
            {
                this.currentDatagridView.IsDirty = true;
            }
        }

        #endregion
    }
}
