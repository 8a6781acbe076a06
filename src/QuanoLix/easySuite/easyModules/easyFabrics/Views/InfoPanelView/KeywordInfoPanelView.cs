/*
 * Lays out and drives a Windows Forms info panel that sits above a keyword data grid, with a
 * title, a separator line, Add/Edit/Delete buttons and a show-deleted filter. InitializePanel
 * builds the layout once, in a fixed order, and ResizePanel later reflows it: the chart
 * information block comes first, the buttons are right-aligned below it, the filter panel fills
 * the space to their left, and the group headings sit below the buttons with zero height. The
 * button handlers open the keyword add/edit form or confirm a delete, then mark both this panel
 * and the grid dirty and recompute menu items and button states. State is shared through the grid
 * view, the module and the info panel controller passed to or built in the constructors, plus the
 * margins and panels inherited from the base type.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.easyModules;

using QuanoLix.easySuite.easyModules.easyFabrics.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.InfoPanelController;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.InfoPanelView
{
    /// <summary>
    /// Info panel for viewing and editing keywords.
    /// </summary>
	public class KeywordInfoPanelView : IInfoPanelView
    {
        private const string MODULENAME = "KeywordInfoPanelView.cs";
        /// <summary>
        /// The controller is built from the status bar and module even when the module is null; in
        /// that case currentModuleID is not assigned and keeps whatever value it already had.
        /// </summary>
        public KeywordInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule)
		{
			InitializeComponent();
            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModule = currentmodule;
            if (currentmodule != null)
            {
                currentModuleID = currentModule.currentModuleID;
            }
            infoPanelController = new KeywordInfoPanelController(suitestatusbar, currentmodule);
        }

        /// <summary>
        /// Same setup as the other constructor, and it also keeps the toolbar panel that the panel
        /// sits under.
        /// </summary>
        public KeywordInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule,
                                   Panel panelToolBarPanel)
        {
            InitializeComponent();
            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModule = currentmodule;
            if (currentmodule != null)
            {
                currentModuleID = currentModule.currentModuleID;
            }
            this.panelToolBarPanel = panelToolBarPanel;
            infoPanelController = new KeywordInfoPanelController(suitestatusbar, currentmodule);
        }

        //------------------------------
        // InitializePanel
        //------------------------------
        public override void InitializePanel(int paneltoolbarheight)
        {
            // Stored first because InitializeChartInformation offsets the chart information panel
            // by this height.
            panelToolBarHeight = paneltoolbarheight;

            // Order matters: data is loaded first so the controller's current row can feed the
            // title, and chart information is laid out before the buttons, filters and headings
            // because each of those is placed below its bottom edge.
            InitializeData();
            InitializeChartInformation();
            InitializePicture();
            InitializeButtons();
            // Mode 0 right-aligns Delete, Edit and Add inside the button panel and then shrinks
            // the panel to fit them.
            SetButtonsBounds(0);
            InitializeFilters();
            InitializeGroupHeadings();
            if (infoPanelController != null)
            {
                infoPanelController.SetStatusBar();
            }
        }


        //------------------------------
        // InitializeChartInformation
        //------------------------------
        public override void InitializeChartInformation()
        {
            // Height is first set to the whole panel height; SetChartInformationBounds later
            // shrinks it to fit its contents.
            panelChartInformation.Location = new Point(2, panelToolBarHeight + heightMargin);
            panelChartInformation.Size = new Size(this.Width - (widthMargin * 2), this.Height);
            // Title, then label column, then data label: each is positioned relative to the
            // previous one (line under title, labels under line, data to the right of the labels).
            InitializeChartTitle();
            InitializeInformationLabel();
            InitializeInformationData();
            panelChartInformation.BringToFront();
        }


        //------------------------------
        // InitializeChartTitle
        //------------------------------
        public override void InitializeChartTitle()
        {
			// Only used to read the keyword-name column key.
			SystemUserDAO.Keywords tmpKeywords = new SystemUserDAO.Keywords();
            labelChartTitle.Visible = true;
            labelChartTitle.Location = new Point(widthMargin, heightMargin);
            labelChartTitle.Width = this.Width - labelChartTitle.Left - widthMargin;
            // The title comes from the controller's current row only when both exist; otherwise
            // the previous text stays. InitializeInformationData, called afterwards, sets the
            // title to "Keywords" through SetChartInformationDataBounds.
            if (infoPanelController != null)
            {
                if (infoPanelController.currentDataRow != null)
                {
                    labelChartTitle.Text = infoPanelController.currentDataRow[tmpKeywords.FIELD_KEYWORDNAME].ToString();
                }
            }
            labelChartTitle.BringToFront();

            // Hidden here and shown again by InitializeInformationData.
            labelChartInformationData.Visible = false;

            panelLine.Visible = true;
            // A 4-pixel separator placed one margin below the title and stretched to the right
            // margin.
            panelLine.Location = new Point(widthMargin, labelChartTitle.Top + labelChartTitle.Height + heightMargin);
            panelLine.Size = new Size(this.Width - panelLine.Left - widthMargin, 4);
            panelLine.BringToFront();
			tmpKeywords = null;
        }


        //------------------------------
        // InitializeInformationLabel
        //------------------------------
        public override void InitializeInformationLabel()
        {
            // The titles column is left blank for keywords.
            String strLabel = "";

            labelChartInformationTitles.Visible = true;
            labelChartInformationTitles.Location = new Point(widthMargin, panelLine.Top + panelLine.Height + heightMargin);
            // Fixed 140-pixel column less one margin; with a margin of 4 it is 136 wide, running
            // down to one margin above the bottom.
            labelChartInformationTitles.Size = new Size(140 - widthMargin,
                                                        this.Height - labelChartInformationTitles.Top - heightMargin);
            labelChartInformationTitles.Text = strLabel;
            labelChartInformationTitles.BringToFront();
        }


        //------------------------------
        // InitializeInformationData
        //------------------------------
        public override void InitializeInformationData()
        {
            labelChartInformationData.Visible = true;
            // Starts one margin to the right of the titles column, at the same top, and runs to
            // the separator's right end less a margin.
            labelChartInformationData.Location = new Point(labelChartInformationTitles.Left + labelChartInformationTitles.Width + widthMargin,
                                                           panelLine.Top + panelLine.Height + heightMargin);
            labelChartInformationData.Size = new Size(panelLine.Width - labelChartInformationData.Left - widthMargin,
                                                      this.Height - labelChartInformationData.Top);
            // Sets the title, form text and parent text, clears the data label and refreshes the
            // status bar.
            SetChartInformationDataBounds();
        }


        //------------------------------
        // InitializePicture
        //------------------------------
        public override void InitializePicture()
        {
            // Keywords have no fabric image, so the picture panel is cleared, and SetPictureBounds
            // skips it.
            panelDesignImage = null;
        }


        //------------------------------
        // InitializeFilters
        //------------------------------
        public override void InitializeFilters()
        {
            // Placed one margin below the chart information panel at a fixed 40-pixel height;
            // SetFiltersBounds later sizes it against the buttons.
            panelFilteringObjects.Location = new Point(2, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            panelFilteringObjects.Size = new Size(this.Width - (widthMargin), 40);
            panelFilteringObjects.Visible = true;
        }


        //------------------------------
        // InitializeButtons
        //------------------------------
        public override void InitializeButtons()
        {
            // Starts to the right of the filter panel and half the usable width wide;
            // SetButtonsBounds then recomputes position and size.
            panelButtons.Location = new Point(panelFilteringObjects.Left + panelFilteringObjects.Width + widthMargin,
                                              panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            panelButtons.Size = new Size((this.Width - (widthMargin * 2)) / 2, 40);

            // Buttons are placed right to left, each one margin left of the previous, with Delete
            // two margins in from the panel's right edge.
            buttonDelete.Location = new Point(panelButtons.Width - (widthMargin * 2) - buttonDelete.Width, heightMargin);
            buttonEdit.Location = new Point(buttonDelete.Left - widthMargin - buttonEdit.Width, heightMargin);
            buttonAdd.Location = new Point(buttonEdit.Left - widthMargin - buttonAdd.Width, heightMargin);

            buttonAdd.Visible=true;
            buttonEdit.Visible=true;
            buttonDelete.Visible = true;

            // Edit and Delete are greyed out unless the grid has a selected row.
            enableEditButtons();
            panelButtons.BringToFront();
        }


        //------------------------------
        // InitializeGroupHeadings
        //------------------------------
        public override void InitializeGroupHeadings()
        {
			// Every size here is zero, so the headings panel and its source, spacer and match
			// panels take no room in the layout.
			int labelHeight = 0;
			int panelMatchWidth = 0;
			int panelSpacerWidth = 0;

            panelGroupColumnHeadings.Location = new Point(2, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            panelGroupColumnHeadings.Size = new Size(0, 0);

            panelSource.Size = new Size(0, 0);
            panelSource.Location = new Point(0, 0);

            panelSpacer.Size = new Size(panelSpacerWidth, labelHeight);
            panelSpacer.Location = new Point(panelSource.Left + panelSource.Width, heightMargin);

            panelMatch.Size = new Size(panelMatchWidth, labelHeight);
            panelMatch.Location = new Point(panelSpacer.Left + panelSpacer.Width, heightMargin);

            panelGroupColumnHeadings.BringToFront();
        }


        //------------------------------
        // InitializeData
        //------------------------------
        public override void InitializeData()
        {
            // If the value of parentDataTable is null, then ...
            // populate it.
            //
            if (parentDataTable == null)
            {
                // Loaded for currentID only while parentDataTable is null, so later calls reuse
                // the same table.
                Modules tmpModules = new Modules();
                parentDataTable = tmpModules.Load(currentID);
                tmpModules = null;
            }

            // Runs on every call, whether the table was just loaded or reused.
            InitializeCurrentDataRow();
        }


        //------------------------------
        // checkBoxShowDeleted_CheckedChanged
        //------------------------------
        public override void checkBoxShowDeleted_CheckedChanged(object sender, EventArgs e)
        {
            // The grid is filtered by currentID and by the checkbox state; with no grid the click
            // has no effect.
            if (currentDatagridView != null)
            {
                currentDatagridView.ApplyFilter(currentID, checkBoxShowDeleted.Checked);
            }
        }

        //------------------------------
        // buttonAdd_Click
        //------------------------------
        public override void buttonAdd_Click(object sender, EventArgs e)
        {
            // Re-checked because the handler is public and can run while the button is hidden or
            // disabled; then nothing happens.
            if (buttonAdd.Enabled && buttonAdd.Visible)
            {
				// Opened in Add mode with no row; the bool result tells whether a record was
				// saved.
				bool isRecordSaved = OpenKeywordAddEditItemViewForm("Add", null);
                if (isRecordSaved)
                {
                    // Only a saved record marks the panel and grid dirty and triggers the menu and
                    // button updates.
                    SetDirtyFlags(true);
                    if (currentDatagridView != null)
                    {
                        currentDatagridView.EnableMenuItems();
                    }
                    EnableMenuItems();
                    enableEditButtons();
                }
            }
        }

        //------------------------------
        // buttonEdit_Click
        //------------------------------
        public override void buttonEdit_Click(object sender, EventArgs e)
        {
            // Stays false when the button is unusable or there is no grid, which skips every
            // update below.
            bool editButtonAction = false;
            if (buttonEdit.Enabled && buttonEdit.Visible)
            {
                if (currentDatagridView != null)
                {
					// Edits the row currently selected in the grid.
					editButtonAction = OpenKeywordAddEditItemViewForm("Edit", currentDatagridView.CurrentDataRow);
                }
            }

            if (editButtonAction)
            {
                // Redraws the information area, then marks panel and grid dirty.
                SetChartInformationData();
                SetChartInformationDataBounds();
                SetDirtyFlags(true);
                if (currentDatagridView != null)
                {
                    // Passes the grid's current data view to the module's
                    // ReloadKeywordsInOpenCharts.
                    currentModule.ReloadKeywordsInOpenCharts(currentDatagridView.CurrentDataView);
                    currentDatagridView.EnableMenuItems();
                }
                enableEditButtons();
            }
        }

        //------------------------------
        // buttonDelete_Click
        //------------------------------
        public override void buttonDelete_Click(object sender, EventArgs e)
        {
            // Stays false unless a controller exists and either a grid is present or the
            // controller's Delete succeeds.
            bool deleteOk = false;


            string strMessage = "Are you sure you want to delete this keyword?";
            if (currentDatagridView != null)
            {
                currentDatagridView.GetDeleteMessage();
            }

            String strCaption = "Confirm Delete";

            CommonFormFunctions cff = new CommonFormFunctions();
            // Dialog with no owner form; any answer other than Yes leaves everything unchanged.
            DialogResult result = cff.MsgBox(null, strMessage, strCaption, MessageBoxButtons.YesNo);

            if (result == DialogResult.Yes)
            {
                // With no controller, deleteOk stays false and nothing is deleted.
                if (infoPanelController != null)
                {
                    if (currentDatagridView != null)
                    {
                        // The controller is pointed at the grid's selected row; the grid's DeleteRow takes
                        // it, saved or not, as Tools > Delete Row does (the controller finds a keyword in the
                        // database only, so it would refuse one added since the last Save).
                        infoPanelController.currentDataRow = currentDatagridView.CurrentDataRow;
                        deleteOk = true;
                    }
                    else
                    {
                        // Without a grid the controller's result decides whether the flags are updated.
                        deleteOk = infoPanelController.Delete();
                    }
                }

                // The follow-up steps below run only for a confirmed, accepted delete.
                if (deleteOk)
                {
                    if (currentDatagridView != null)
                    {
                        // The row is removed from the grid, flagged deleted for the next Save.
                        currentDatagridView.DeleteRow();
                    }
                    SetChartInformationData();
                    // The deletion is a pending change, so panel and grid are marked dirty.
                    SetDirtyFlags(true);
                    if (currentDatagridView != null)
                    {
                        currentDatagridView.EnableMenuItems();
                        ((Control)currentDatagridView).Refresh();
                    }
                    // Recomputed against whatever row the grid now reports as current, which can
                    // leave Edit and Delete disabled.
                    enableEditButtons();
                }
            }
            // The helper is only needed for the dialog.
            cff = null;
        }

        //------------------------------
        // ResizePanel 2 parms
        //------------------------------
        public override void ResizePanel(int chartWidth, int top)
        {
            // Throughout this file a bound is written only when it differs from the computed
            // value; this keeps the panel one margin below the given top.
            if (this.Top != top + heightMargin) this.Top = top + heightMargin;
            if (this.Width != chartWidth) this.Width = chartWidth;
            // Chart information is sized before the buttons because the buttons' top follows its
            // bottom, and the buttons before the filters because the filter panel takes its width
            // and height from them.
            SetPictureBounds();
            SetChartInformationBounds();
            SetSwatchBounds();
            SetGroupColumnsBounds();
            SetButtonsBounds(0);
            SetFiltersBounds();

            // The panel ends one margin below the buttons; for example, buttons at top 80 and
            // height 40 with a margin of 4 give a height of 124.
            int tmpHeight = (panelButtons.Top + panelButtons.Height+heightMargin);
            if (this.Height != tmpHeight) this.Height = tmpHeight;

            panelChartInformation.BringToFront();
            panelButtons.BringToFront();
        }


        //------------------------------
        // ResizePanel 3 parms
        //------------------------------
        public override void ResizePanel(int chartWidth, int top, int spacerLeft)
        {
            // Does the full two-argument layout first, then repositions the group columns with the
            // given spacer offset.
            ResizePanel(chartWidth, top);
            SetGroupColumnsBounds(spacerLeft);
        }


        //------------------------------
        // SetChartInformationBounds
        //------------------------------
        public override void SetChartInformationBounds()
        {
            if (panelChartInformation != null)
            {
                // On resize the panel is pinned one margin from the top, in place of the
                // toolbar-based offset used by InitializeChartInformation.
                if (panelChartInformation.Top != heightMargin)
                    panelChartInformation.Top = heightMargin;
                if (panelChartInformation.Width != this.Width - panelChartInformation.Left - widthMargin)
                    panelChartInformation.Width = this.Width - panelChartInformation.Left - widthMargin;

                if (labelChartTitle.Width != panelChartInformation.Width - labelChartTitle.Left - widthMargin)
                    labelChartTitle.Width = panelChartInformation.Width - labelChartTitle.Left - widthMargin;
                labelChartTitle.BringToFront();

                // Kept two margins from the right edge, then hidden again.
                if (labelChartInformationData.Width != panelChartInformation.Width - labelChartInformationData.Left - widthMargin * 2)
                    labelChartInformationData.Width = panelChartInformation.Width - labelChartInformationData.Left - widthMargin * 2;
                labelChartInformationData.Visible = false;

                // On resize the separator sits four margins below the title, not one as at
                // initialization.
                if (panelLine.Top != labelChartTitle.Top + labelChartTitle.Height + heightMargin * 4)
                    panelLine.Top = labelChartTitle.Top + labelChartTitle.Height + heightMargin * 4;
                if (panelLine.Width != panelChartInformation.Width - panelLine.Left - widthMargin)
                    panelLine.Width = panelChartInformation.Width - panelLine.Left - widthMargin;
                panelLine.BringToFront();

                // Height is the controls' extent plus five margins; controls spanning 50 pixels
                // with a margin of 4 give 4 + 50 + 16 = 70.
                int tmpHeight = GetHeightOfPanelControls(panelChartInformation);
                if (panelChartInformation.Height != (heightMargin + tmpHeight + heightMargin * 4))
                    panelChartInformation.Height = heightMargin + tmpHeight + heightMargin * 4;

                panelChartInformation.BringToFront();
            }
        }


        //------------------------------
        // SetPictureBounds
        //------------------------------
        public override void SetPictureBounds()
        {
            // InitializePicture sets panelDesignImage to null, so for keywords the innermost block
            // is skipped.
            if (pictureBoxDesignImage != null)
            {
                if (pictureBoxDesignImage.Visible)
                {
                    if (panelDesignImage != null)
                    {
                        // Right-aligns the image panel two margins from the edge and centres the
                        // picture horizontally within it.
                        panelDesignImage.Left = this.Width - panelDesignImage.Width - widthMargin * 2;
                        pictureBoxDesignImage.Left = (panelDesignImage.Width - pictureBoxDesignImage.Width) / 2;
                        panelDesignImage.Refresh();
                    }
                }
            }
        }


        //------------------------------
        // SetButtonsBounds
        //------------------------------
        public override void SetButtonsBounds(int intLeft)
        {
            // intLeft selects the layout: 0 right-aligns with one margin, 1 with two margins, any
            // other value is an x coordinate from which Add, Edit and Delete run left to right.
            // Example for 0: panel width 300, margin 4, buttons 75 wide give Delete at 221, Edit
            // at 142, Add at 63.
            if (buttonDelete != null)
            {
                if (buttonDelete.Visible)
                {
                    if (intLeft == 0)
                    {
                        intLeft = panelButtons.Width - widthMargin - buttonDelete.Width;
                        buttonDelete.Location = new Point(intLeft, 8);
                        intLeft = intLeft - widthMargin - buttonEdit.Width;
                        buttonEdit.Location = new Point(intLeft, 8);
                        intLeft = intLeft - widthMargin - buttonAdd.Width;
                        buttonAdd.Location = new Point(intLeft, 8);
                    }
                    else if (intLeft == 1)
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
                        buttonAdd.Location = new Point(intLeft, 8);
                        intLeft = intLeft + buttonAdd.Width + widthMargin;
                        buttonEdit.Location = new Point(intLeft, 8);
                        intLeft = intLeft + buttonEdit.Width + widthMargin;
                        buttonDelete.Location = new Point(intLeft, 8);
                    }
                }
            }

			// Four margins plus the three button widths; with 75-pixel buttons and a margin of 4
			// this is 16 + 225 = 241.
			int totalMarginWidth = widthMargin + widthMargin + widthMargin + widthMargin;
			int totalButtonWidth = buttonAdd.Width + buttonEdit.Width + buttonDelete.Width;
			int tmpWidth = totalMarginWidth + totalButtonWidth;

            // This width is replaced below by the controls' measured width plus one margin.
            if (panelButtons.Width != tmpWidth)
				panelButtons.Width = tmpWidth;

            // Set the height of the panel to the height of the controls + appropriate margins.
            int intHeight = GetHeightOfPanelControls(panelButtons);
            // Height is the controls' height plus four margins, so 24-pixel-high controls with a
            // margin of 4 give 40.
            if (panelButtons.Height != (heightMargin + intHeight + heightMargin + heightMargin + heightMargin))
                panelButtons.Height = heightMargin + intHeight + heightMargin + heightMargin + heightMargin;

            // Set the width of the panel to the width of the controls + appropriate margins.
            int intWidth = GetWidthOfPanelControls(panelButtons);
            if (panelButtons.Width != (widthMargin + intWidth)) panelButtons.Width = widthMargin + intWidth;

            // Right-aligned to the client area one margin from the edge, and placed one margin
            // below the chart information panel.
            if (panelButtons.Left != (this.ClientSize.Width - panelButtons.Width - widthMargin))
                panelButtons.Left = this.ClientSize.Width - panelButtons.Width - widthMargin;
            if (panelButtons.Top != panelChartInformation.Top + panelChartInformation.Height + heightMargin)
                panelButtons.Top = panelChartInformation.Top + panelChartInformation.Height + heightMargin;
            panelButtons.BringToFront();
        }


        //------------------------------
        // SetChartInformationDataBounds
        //------------------------------
        public override void SetChartInformationDataBounds()
        {
            // Left empty so the data label is cleared.
            string chartTitle = "";

            // The title, this control's text and the parent's text are all set to "Keywords",
            // whichever row is selected.
            labelChartTitle.Text = "Keywords";
            this.Text = "Keywords";
            if (this.Parent != null)
            {
                this.Parent.Text = "Keywords";
            }
            labelChartInformationData.Text = chartTitle;
            labelChartTitle.BringToFront();
            labelChartInformationData.BringToFront();
            // The status bar is refreshed through the controller.
            infoPanelController.SetStatusBar();
        }


        //------------------------------
        // SetChartInformationData
        //------------------------------
        public override void SetChartInformationData()
        {
        }


        //------------------------------
        // SetFiltersBounds
        //------------------------------
        public override void SetFiltersBounds()
        {
            // The filter panel shares the buttons' row and height and fills the gap to their left:
            // with buttons at left 300 and a margin of 4 it is 292 wide.
            if (panelFilteringObjects.Top != panelChartInformation.Top + panelChartInformation.Height + heightMargin)
                panelFilteringObjects.Top = panelChartInformation.Top + panelChartInformation.Height + heightMargin;

            if (panelFilteringObjects.Left != heightMargin)
                panelFilteringObjects.Left = heightMargin;

            if (panelFilteringObjects.Width != panelButtons.Left - panelFilteringObjects.Left - widthMargin)
                panelFilteringObjects.Width = panelButtons.Left - panelFilteringObjects.Left - widthMargin;

            if (panelFilteringObjects.Height != panelButtons.Height)
                panelFilteringObjects.Height = panelButtons.Height;
            panelFilteringObjects.BringToFront();
            panelFilteringObjects.Visible = true;

            // set the show deleted locations.
            if (checkBoxShowDeleted.Left != panelFilteringObjects.Width - checkBoxShowDeleted.Width - widthMargin)
                checkBoxShowDeleted.Left = panelFilteringObjects.Width - checkBoxShowDeleted.Width - widthMargin;
            // Vertically centred with integer division; a 40-pixel panel and a 17-pixel checkbox
            // give a top of 11.
            if (checkBoxShowDeleted.Top != (panelFilteringObjects.Height - checkBoxShowDeleted.Height) / 2)
                checkBoxShowDeleted.Top = (panelFilteringObjects.Height - checkBoxShowDeleted.Height) / 2;


            // The show-deleted checkbox is always shown for keywords.
            checkBoxShowDeleted.Visible = true;
            checkBoxShowDeleted.BringToFront();
        }


        //------------------------------
        // SetGroupColumnBounds
        //------------------------------
        public override void SetGroupColumnsBounds()
        {
            // Placed one margin below the buttons at full width; its height stays zero from
            // InitializeGroupHeadings.
            if (panelGroupColumnHeadings.Top != panelButtons.Top + panelButtons.Height + heightMargin)
            {
                panelGroupColumnHeadings.Top = panelButtons.Top + panelButtons.Height + heightMargin;
            }

            if (panelGroupColumnHeadings.Width != this.Width)
            {
                panelGroupColumnHeadings.Width = this.Width;
            }

            panelGroupColumnHeadings.BringToFront();
        }


        //------------------------------
        // enableEditButtons
        //------------------------------
        public override void enableEditButtons()
        {
            // Add is always enabled.
            // The others are greyed when no row is selected.
            buttonAdd.Enabled = true;
            // With no grid there is no row to act on, so Edit and Delete stay disabled.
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


        //------------------------------
        // SetStatusBar
        //------------------------------
        public override void SetStatusBar()
        {
            // Shows the selected keyword's name in the status bar; with no grid or no selected row
            // the previous text is kept.
            if (currentDatagridView != null)
            {
                if (currentDatagridView.CurrentDataRow != null)
                {
					// Set keywords specific settings.
					SystemUserDAO.Keywords keywordsSchema = new SystemUserDAO.Keywords();
					string strKeyword = currentDatagridView.CurrentDataRow[keywordsSchema.FIELD_KEYWORDNAME].ToString();

					suiteStatusBar.UpdateCurrentParentPanel(strKeyword);

					keywordsSchema = null;
                }
            }
        }


        //------------------------------
        // EnableMenuItems_Tools
        //------------------------------
        public override void EnableMenuItems_Tools()
        {
            // System-table entries are handled first; the flags below then hide builder, drawing,
            // export, backup, restore and system maintenance items and show thread, log, checkout
            // and e-mail items.
            EnableMenuItems_Tools_SystemTables();

            bool unm_Insideeasydata_Tools_Builder = false;
            bool unm_Insideeasydata_Tools_EmbDrawer = false;

            bool unm_Insideeasydata_Tools_Export = false;
            bool unm_Insideeasydata_Tools_MySQLBackup = false;
            bool unm_Insideeasydata_Tools_MySQLRestore = false;

            // System  ------------------------
            bool unm_Insideeasydata_Tools_System_ClearDatabase = false;
            bool unm_Insideeasydata_Tools_System_Purge = false;
            bool unm_Insideeasydata_Tools_System_UpdateSchema = false;

            bool unm_Insideeasydata_Tools_ThreadMonitor = true;

            bool unm_show_SyncDbToThreadSql = true;

            bool unm_show_OpenSystemLogFile = true;
            bool unm_show_ClearSystemLogFile = true;
            bool unm_show_ResetAllCheckoutCycles = true;
            bool unm_show_EmailAdmin = true;

            if (currentModule != null)
            {
                // Flags are passed by position, so their order must match the module's parameter
                // list; with no module only the system-table step runs.
                currentModule.EnableMenuItems_Tools(unm_Insideeasydata_Tools_Builder,
                                       unm_Insideeasydata_Tools_EmbDrawer,
                                       unm_Insideeasydata_Tools_Export,
                                       unm_Insideeasydata_Tools_MySQLBackup,
                                       unm_Insideeasydata_Tools_MySQLRestore,
                                       unm_Insideeasydata_Tools_System_ClearDatabase,
                                       unm_Insideeasydata_Tools_System_Purge,
                                       unm_Insideeasydata_Tools_System_UpdateSchema,
                                       unm_Insideeasydata_Tools_ThreadMonitor,
                                       unm_show_SyncDbToThreadSql,
                                       unm_show_OpenSystemLogFile,
                                       unm_show_ClearSystemLogFile,
                                       unm_show_ResetAllCheckoutCycles,
                                       unm_show_EmailAdmin);
            }
        }


        //------------------------------
        // SetDirtyFlags
        //------------------------------
        public override void SetDirtyFlags(bool isdirty)
        {
            // Keeps the panel's flag and the grid's flag equal; without a grid only the panel's
            // flag changes.
            IsDirty = isdirty;
            if (currentDatagridView != null)
            {
                currentDatagridView.IsDirty = isdirty;
            }
        }
    }
}
