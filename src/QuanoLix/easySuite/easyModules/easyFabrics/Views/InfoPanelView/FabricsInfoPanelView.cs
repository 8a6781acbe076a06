using System;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.PictureView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.TreeViewView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.TreeViewController;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.InfoPanelView
{
    public class FabricsInfoPanelView : IInfoPanelView
    {
        private const string MODULENAME = "FabricsInfoPanelView.cs";

        /// <summary>
        /// constructor
        /// </summary>
        public FabricsInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid)
        {
            // Controls must exist before the controller and the layout methods touch them.
            InitializeComponent();

            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;

            // The controller shares the same status bar as this panel, so both write to one place.
            infoPanelController = new FabricsInfoPanelController(suitestatusbar);
        }

        /// <summary>
        /// load the parent Lines table when it is not
        /// yet loaded, then initialize the current DataRow.
        /// </summary>
        public override void InitializeData()
        {
            // The Lines table is loaded only once and kept. Later calls reuse it, so lines added
            // elsewhere are not seen until parentDataTable is cleared.
            if (parentDataTable == null)
            {
                Lines currentDAO = new Lines();
                parentDataTable = currentDAO.Load();
                currentDAO = null;
            }
            InitializeCurrentDataRow();
        }

        /// <summary>
        /// along the width of the screen:
        /// display the information that this panel maintains
        /// </summary>
        public override void InitializePanel(int paneltoolbarheight)
        {
            panelToolBarHeight = paneltoolbarheight;

            InitializeData();

            // Chart information is laid out first because the tops of the buttons, the filters and
            // the group headings are all computed from its bounds.
            InitializeChartInformation();
            InitializePicture();
            InitializeButtons();
            // This replaces the positions set by InitializeButtons, placing the button strip
            // against the right edge of the panel.
            SetButtonsBounds((int)ButtonPlacements.Delete);
            InitializeFilters();

            if (infoPanelController != null)
            {
                infoPanelController.LoadComboBox(comboBox);
            }

            // Group headings come after the filters because their top is taken from the bottom of
            // the filter panel.
            InitializeGroupHeadings();

            if (infoPanelController != null)
            {
                infoPanelController.SetStatusBar();
            }
        }

        /// <summary>
        /// Information for Fabrics includes the:
        /// ChartTitle
        /// ChartInformationTitles
        /// ChartInformationData
        /// </summary>
        public override void InitializeChartInformation()
        {
            panelChartInformation.Location = new Point(2, panelToolBarHeight + heightMargin);
            panelChartInformation.Size = new Size(this.Width - widthMargin * 2, this.Height);

            InitializeChartTitle();
            InitializeInformationLabel();
            InitializeInformationData();

            panelChartInformation.BringToFront();
        }

        /// <summary>
        /// initialize the panel chart title, the Fabrics
        /// name, with a line under it
        /// </summary>
        public override void InitializeChartTitle()
        {
            Fabrics currentDAO = new Fabrics();

            labelChartTitle.Visible = true;
            labelChartTitle.Location = new Point(widthMargin, heightMargin);
            labelChartTitle.Size = new Size(this.Width - labelChartTitle.Left - widthMargin, 23);

            if (infoPanelController != null)
            {
                if (infoPanelController.currentDataRow != null)
                {
                    // The fabric name set here is overwritten with "Fabrics" when
                    // InitializeInformationData calls SetChartInformationDataBounds.
                    labelChartTitle.Text = infoPanelController.currentDataRow[currentDAO.FIELD_FABRICNAME].ToString();
                }
            }
            labelChartTitle.BringToFront();

            panelLine.Visible = true;
            panelLine.Location = new Point(widthMargin, labelChartTitle.Top + labelChartTitle.Height + heightMargin);
            panelLine.Size = new Size(this.Width - panelLine.Left - widthMargin, 4);
            panelLine.BringToFront();

            currentDAO = null;
        }

        /// <summary>
        /// chart Information Titles, left empty for Fabrics
        /// </summary>
        public override void InitializeInformationLabel()
        {
            string labelText = "";

            labelChartInformationTitles.Visible = true;
            labelChartInformationTitles.Location = new Point(widthMargin,
                                                             panelLine.Top + panelLine.Height + heightMargin);
            // The titles column has a fixed width of 140 less one margin, so the data column
            // always starts at the same x position.
            labelChartInformationTitles.Size = new Size(140 - widthMargin,
                                                         this.Height - labelChartInformationTitles.Top - heightMargin);
            labelChartInformationTitles.Text = labelText;
            labelChartInformationTitles.BringToFront();
        }

        /// <summary>
        /// located under line, set to right of chart
        /// information title panel
        /// </summary>
        public override void InitializeInformationData()
        {
            labelChartInformationData.Visible = true;
            labelChartInformationData.Location = new Point(labelChartInformationTitles.Left + labelChartInformationTitles.Width + widthMargin,
                                                           panelLine.Top + panelLine.Height + heightMargin);
            labelChartInformationData.Size = new Size(panelLine.Width - labelChartInformationData.Left - widthMargin,
                                                      this.Height - labelChartInformationData.Top);
            // This sets the title label, this.Text and any parent Text to "Fabrics", and refreshes
            // the status bar.
            SetChartInformationDataBounds();
        }

        /// <summary>
        /// a picture panel exists to manage the Fabrics-specific 
        /// photo used to select the Fabrics.  This is functionality
        /// is not implemented at this time.
        /// </summary>
        public override void InitializePicture()
        {
            // No picture panel is used, so SetPictureBounds skips its work whenever
            // panelDesignImage is null.
            panelDesignImage = null;
        }

        /// <summary>
        /// show the category filter combo box.
        /// </summary>
        public override void InitializeFilters()
        {
            panelFilteringObjects.Location = new Point(2, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            panelFilteringObjects.Size = new Size((this.Width - widthMargin) / 2, 40);

            this.labelComboBox.Size = new System.Drawing.Size(75, 23);
            // The label is centred slightly above the middle of the 40-high strip. With a height
            // of 23: 40/2 - 23/3 = 20 - 7 = 13.
            this.labelComboBox.Location = new System.Drawing.Point(2, panelFilteringObjects.Height / 2 - labelComboBox.Height / 3);
            this.labelComboBox.Text = "Line:";
            this.labelComboBox.Visible = true;

            this.comboBox.Location = new System.Drawing.Point(this.labelComboBox.Left + this.labelComboBox.Width, heightMargin);
            // The combo box fills the rest of the filter panel to the right of its 75-wide label.
            // SetFiltersBounds later narrows it to make room for the show-deleted check box.
            this.comboBox.Size = new System.Drawing.Size(panelFilteringObjects.Width - comboBox.Left, 23);
            this.comboBox.Visible = true;
            comboBox.BringToFront();

            panelFilteringObjects.Visible = true;
        }

        /// <summary>
        /// Details and DataItemView  panels have these three buttons.
        /// </summary>
        public override void InitializeButtons()
        {
            panelButtons.Location = new Point(panelFilteringObjects.Left + panelFilteringObjects.Width + widthMargin,
                                              panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            panelButtons.Size = new Size((this.Width - widthMargin * 2) / 2, 40);

            buttonDelete.Location = new Point(panelButtons.Width - widthMargin * 2 - buttonDelete.Width, heightMargin);
            buttonEdit.Location = new Point(buttonDelete.Left - widthMargin - buttonEdit.Width, heightMargin);
            buttonAdd.Location = new Point(buttonEdit.Left - widthMargin - buttonAdd.Width, heightMargin);

            buttonAdd.Visible = true;
            buttonEdit.Visible = true;
            buttonDelete.Visible = true;

            enableEditButtons();

            panelButtons.BringToFront();
        }

        /// <summary>
        /// no group columns for this infomation panel
        /// </summary>
        public override void InitializeGroupHeadings()
        {
            int groupColumnHeight = 0;
            int matchWidth = 0;
            int spacer = 0;

            panelGroupColumnHeadings.Location = new Point(2, panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin);
            // Zero-sized panels keep the group-heading controls in place while showing nothing,
            // because Fabrics has no group columns.
            panelGroupColumnHeadings.Size = new Size(0, 0);

            panelSource.Size = new Size(0, 0);
            panelSource.Location = new Point(0, 0);

            panelSpacer.Size = new Size(spacer, groupColumnHeight);
            panelSpacer.Location = new Point(panelSource.Left + panelSource.Width, heightMargin);

            panelMatch.Size = new Size(matchWidth, groupColumnHeight);
            panelMatch.Location = new Point(panelSpacer.Left + panelSpacer.Width, heightMargin);

            panelGroupColumnHeadings.BringToFront();
        }

        /// <summary>
        /// assign the current DataRow and line ID from a match in the
        /// parentDataTable, then show that line's fabrics.
        /// </summary>
        /// <param name="sender">ComboBox</param>
        /// <param name="e">information</param>
        public override void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Lines currentDAO;
            DataRow selectDataRow;

            if (comboBox.SelectedItem != null)
            {
                currentDAO = new Lines();

                // The line is found among those not deleted, the ones the list shows; lines of one
                // name (of other makers) are told apart by their order, the n-th of the name in the
                // list being the n-th of the name in the table: the first of the name would be taken for each.
                CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
                selectDataRow = parentDataTable.Select("Convert(" + currentDAO.FIELD_LINEISDELETED + ", 'System.Boolean') = false")
                    .Where(row => commonFormatFunctions.FormatStringForDisplay(row[currentDAO.FIELD_LINENAME].ToString()) == comboBox.SelectedItem.ToString())
                    .ElementAtOrDefault(comboBox.Items.Cast<object>().Take(comboBox.SelectedIndex).Count(item => item.ToString() == comboBox.SelectedItem.ToString()));
                if (selectDataRow != null)
                {
                    if (infoPanelController != null)
                    {
                        infoPanelController.currentDataRow = selectDataRow;
                    }
                    // When no row matches, currentID keeps its previous value, so the grid
                    // filter below runs with the last matched line.
                    currentID = Convert.ToInt32(selectDataRow[currentDAO.FIELD_LINEID].ToString());
                }
                currentDAO = null;
            }

            SetChartInformationDataBounds();

            if (currentDatagridView != null)
            {
                // The grid filter always combines the line id with the show-deleted check box,
                // so both controls must feed the same call.
                currentDatagridView.ApplyFilter(currentID, checkBoxShowDeleted.Checked);
                currentDatagridView.Refresh();
            }

            if (infoPanelController != null)
            {
                infoPanelController.SetStatusBar();
            }
        }

        /// <summary>
        /// Re-filters with the last category id when the show-deleted box changes. Unlike the combo
        /// box handler, it does not refresh the grid or the status bar.
        /// </summary>
        public override void checkBoxShowDeleted_CheckedChanged(object sender, EventArgs e)
        {
            if (currentDatagridView != null)
            {
                currentDatagridView.ApplyFilter(currentID, checkBoxShowDeleted.Checked);
            }
        }

        /// <summary>
        /// Opens the fabric dialog for a new fabric of the line shown, and adds what it returns to
        /// the grid.
        /// </summary>
        public override void buttonAdd_Click(object sender, EventArgs e)
        {
            using (addEditItem = new FabricAddEditItemView(null, "Add", 0, mdiParent, currentModule))
            {
                addEditItem.currentParentID = currentID;
                if (addEditItem.ShowDialog(this) == DialogResult.OK)
                {
                    if (currentDatagridView != null && currentDatagridView.CurrentDataView != null)
                    {
                        currentDatagridView.AddRow(-1,
                            getLineID(), addEditItem.textBoxName.Text, addEditItem.textBoxURL.Text, addEditItem.textBoxDescription.Text,
                            getRatingID(), getColorFamilyID(), addEditItem.labelImageFileName.Text, addEditItem.labelEmbeddedImage.Text);
                        SetDirtyFlags(true);
                        currentDatagridView.EnableMenuItems();
                    }
                    enableEditButtons();
                }
            }
            addEditItem = null;
        }

        /// <summary>
        /// The line chosen in the dialog, or the line shown when none is chosen or the dialog names
        /// it: GetLineID takes the first line of the name, another maker's where lines share it.
        /// </summary>
        private int getLineID()
        {
            int lineID = currentID;
            if (addEditItem.comboBoxFabricLine.SelectedItem != null && addEditItem.addEditItemController != null
                && addEditItem.comboBoxFabricLine.SelectedItem.ToString() != addEditItem.addEditItemController.GetLineName(currentID))
            {
                lineID = addEditItem.addEditItemController.GetLineID(0, addEditItem.comboBoxFabricLine.SelectedItem.ToString());
            }
            return lineID;
        }

        private int getRatingID()
        {
            int ratingID = 0;
            if (addEditItem.comboBoxFabricRating.SelectedItem != null && addEditItem.addEditItemController != null)
            {
                ratingID = addEditItem.addEditItemController.GetRatingID(addEditItem.comboBoxFabricRating.SelectedItem.ToString());
            }
            return ratingID;
        }

        private int getColorFamilyID()
        {
            int colorFamilyID = 0;
            if (addEditItem.comboBoxColorFamily.SelectedItem != null && addEditItem.addEditItemController != null)
            {
                colorFamilyID = addEditItem.addEditItemController.GetCategoryItemID(addEditItem.addEditItemController.GetCategoryID("COLORFAMILY"), addEditItem.comboBoxColorFamily.SelectedItem.ToString());
            }
            return colorFamilyID;
        }

        /// <summary>
        /// Opens the fabric dialog on the selected fabric, and writes what it returns back into
        /// the grid.
        /// </summary>
        public override void buttonEdit_Click(object sender, EventArgs e)
        {
            Fabrics currentDAO = new Fabrics();

            if (currentDatagridView != null && currentDatagridView.CurrentDataRow != null)
            {
                int fabricID = Convert.ToInt32(currentDatagridView.CurrentDataRow[currentDAO.FIELD_FABRICID].ToString());

                using (addEditItem = new FabricAddEditItemView(currentDatagridView.CurrentDataRow, "Edit", fabricID, mdiParent, currentModule))
                {
                    addEditItem.currentParentID = currentID;
                    if (addEditItem.ShowDialog(this) == DialogResult.OK)
                    {
                        currentDatagridView.UpdateRow(currentDatagridView.CurrentRowIndex, fabricID,
                            getLineID(), addEditItem.textBoxName.Text, addEditItem.textBoxURL.Text, addEditItem.textBoxDescription.Text,
                            getRatingID(), getColorFamilyID(), addEditItem.labelImageFileName.Text, addEditItem.labelEmbeddedImage.Text);
                        SetChartInformationData();
                        SetDirtyFlags(true);
                        currentDatagridView.EnableMenuItems();
                        enableEditButtons();
                    }
                }
                addEditItem = null;
            }
            currentDAO = null;
        }

        /// <summary>
        /// Deletes the selected fabrics from the grid after the user confirms.
        /// </summary>
        public override void buttonDelete_Click(object sender, EventArgs e)
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            string message = "Are you sure you want to delete this fabric?";

            if (currentDatagridView != null)
            {
                message = currentDatagridView.GetDeleteMessage();
            }
            if (commonFormFunctions.MsgBox(null, message, "Confirm Delete", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                if (currentDatagridView != null)
                {
                    if (infoPanelController != null)
                    {
                        infoPanelController.currentDataRow = currentDatagridView.CurrentDataRow;
                    }
                    currentDatagridView.DeleteRow();
                    currentDatagridView.EnableMenuItems();
                }
                SetChartInformationData();
                SetDirtyFlags(true);
                enableEditButtons();
            }
            commonFormFunctions = null;
        }

        /// <summary>
        /// resize the Details panel
        /// </summary>
        /// <param name="chartWidth">int</param>
        /// <param name="top">int</param>
        public override void ResizePanel(int chartWidth, int top)
        {
            if (this.Top != top)
            {
                this.Top = top;
            }

            // Layout is recomputed only when the width changes. A call that only moves the panel
            // vertically costs nothing more.
            if (this.Width != chartWidth)
            {
                this.Width = chartWidth;

                // The order matters. Chart information bounds must be set first, because the
                // buttons and the filters take their tops from it. The buttons must be placed
                // before the filters, because the filter width depends on where the buttons start.
                SetPictureBounds();
                SetChartInformationBounds();
                SetSwatchBounds();
                SetGroupColumnsBounds();
                SetButtonsBounds((int)ButtonPlacements.Delete);
                SetFiltersBounds();

                // The panel height follows the bottom of the filter row plus two margins. For
                // example, with a filter top of 80, a height of 40 and a margin of 5, the height
                // is 130.
                this.Height = panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin + heightMargin;

                panelChartInformation.BringToFront();
                panelButtons.BringToFront();
            }
        }

        public override void ResizePanel(int chartWidth, int top, int spacerLeft)
        {
            ResizePanel(chartWidth, top);
            SetGroupColumnsBounds(spacerLeft);
        }

        /// <summary>
        /// move the picture of the Fabrics to the 
        /// right side of the panel
        /// </summary>
        public override void SetPictureBounds()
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
        /// set these chart information panels
        /// to a position on the screen
        /// </summary>
        public override void SetChartInformationBounds()
        {
            panelChartInformation.Top = 0;
            panelChartInformation.Width = this.Width - widthMargin;

            labelChartTitle.Size = new System.Drawing.Size(this.Width - labelChartTitle.Left - widthMargin, 23);
            labelChartTitle.BringToFront();

            labelChartInformationData.Width = panelChartInformation.Width - labelChartInformationData.Left - widthMargin * 2;

            panelLine.Width = panelChartInformation.Width - widthMargin * 2;
            panelLine.BringToFront();

            panelChartInformation.BringToFront();
        }

        public override void SetChartInformationDataBounds()
        {
            // The information data label is left empty for Fabrics.
            string labelDescription = "";
            labelChartTitle.Text = "Fabrics";
            this.Text = "Fabrics";
            if (this.Parent != null)
            {
                this.Parent.Text = "Fabrics";
            }
            labelChartInformationData.Text = labelDescription;

            labelChartTitle.BringToFront();
            labelChartInformationData.BringToFront();

            if (infoPanelController != null)
            {
                infoPanelController.SetStatusBar();
            }
        }

        public override void SetChartInformationData()
        {

        }

        /// <summary>
        /// set these chart information panels
        /// to a position on the screen
        /// </summary>
        public override void SetFiltersBounds()
        {
            this.panelFilteringObjects.Top = panelChartInformation.Top + panelChartInformation.Height + heightMargin;
            // The filter panel width is taken from panelButtons.Left, so SetButtonsBounds must run
            // before this method or the filters will overlap or leave a gap.
            this.panelFilteringObjects.Size = new Size(this.panelButtons.Left, 40);
            panelFilteringObjects.BringToFront();
            panelFilteringObjects.Visible = true;

            checkBoxShowDeleted.Size = new Size(100, 40);
            checkBoxShowDeleted.Location = new Point(panelFilteringObjects.Width - checkBoxShowDeleted.Width - widthMargin, heightMargin);
            checkBoxShowDeleted.Visible = true;
            checkBoxShowDeleted.BringToFront();

            comboBox.Location = new System.Drawing.Point(this.labelComboBox.Left + this.labelComboBox.Width,
                                                         panelFilteringObjects.Height / 2 - labelComboBox.Height / 2);
            comboBox.Size = new System.Drawing.Size(checkBoxShowDeleted.Left - widthMargin - comboBox.Left, 23);
        }

        public override void SetGroupColumnsBounds()
        {
            // Top and width are assigned only when they differ, to avoid triggering layout on
            // every resize.
            if (panelGroupColumnHeadings.Top != panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin)
            {
                panelGroupColumnHeadings.Top = panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin;
            }

            if (panelGroupColumnHeadings.Width != this.Width)
            {
                panelGroupColumnHeadings.Width = this.Width;
            }
            panelGroupColumnHeadings.BringToFront();
        }

        public override void SetButtonsBounds(int intLeft)
        {
            // The button strip is sized to fit three buttons with a margin before, between and
            // after them. For example, with a margin of 5 and buttons 75 wide: 5+75+5+75+5+75+5 =
            // 245. It is then aligned to the right edge of the panel.
            panelButtons.Size = new Size(widthMargin + buttonAdd.Width + widthMargin + buttonEdit.Width + widthMargin + buttonDelete.Width + widthMargin, 40);
            panelButtons.Location = new Point(this.Width - panelButtons.Width - widthMargin, panelChartInformation.Top + panelChartInformation.Height + heightMargin);

            if (buttonDelete != null)
            {
                if (buttonDelete.Visible)
                {
                    // With Delete placement, the buttons are right-aligned from Delete leftwards.
                    // Using the numbers above, Delete sits at 165, Edit at 85 and Add at 5.
                    if (intLeft == (int)ButtonPlacements.Delete)
                    {
                        intLeft = panelButtons.Width - widthMargin - buttonDelete.Width;
                        buttonDelete.Location = new System.Drawing.Point(intLeft, 8);

                        intLeft = intLeft - widthMargin - buttonEdit.Width;
                        buttonEdit.Location = new System.Drawing.Point(intLeft, 8);

                        intLeft = intLeft - widthMargin - buttonAdd.Width;
                        buttonAdd.Location = new System.Drawing.Point(intLeft, 8);
                    }
                    else if (intLeft == (int)ButtonPlacements.Edit)
                    {
                        intLeft = panelButtons.Width - widthMargin * 2 - buttonDelete.Width;
                        buttonDelete.Location = new System.Drawing.Point(intLeft, 8);

                        intLeft = intLeft - widthMargin - buttonEdit.Width;
                        buttonEdit.Location = new System.Drawing.Point(intLeft, 8);

                        intLeft = intLeft - widthMargin - buttonAdd.Width;
                        buttonAdd.Location = new System.Drawing.Point(intLeft, 8);
                    }
                    else
                    {
                        buttonAdd.Location = new System.Drawing.Point(intLeft, 8);

                        intLeft = intLeft + buttonAdd.Width + widthMargin;
                        buttonEdit.Location = new System.Drawing.Point(intLeft, 8);

                        intLeft = intLeft + buttonEdit.Width + widthMargin;
                        buttonDelete.Location = new System.Drawing.Point(intLeft, 8);
                    }
                }
            }
            panelButtons.BringToFront();
        }

        public override void enableEditButtons()
        {
            // Add is always available. Edit and Delete depend on whether the current view has any
            // rows.
            buttonAdd.Enabled = true;

            if (currentDatagridView != null)
            {
                // When a grid exists but has no current view, Edit and Delete keep whatever state
                // they had before.
                if (currentDatagridView.CurrentDataView != null)
                {
                    if (currentDatagridView.CurrentDataView.Count == 0)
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
            }
            else
            {
                buttonEdit.Enabled = false;
                buttonDelete.Enabled = false;
            }
        }

        /// <summary>
        /// Always reports success, so callers treat this panel as having nothing left to save.
        /// </summary>
        public override bool Save()
        {
            return true;
        }

        public override void SetStatusBar(string categoryItemName)
        {
            string sbMessage;

            if (currentForm != null)
            {
                // The status text takes the form "name - N Fabrics", where N is the number of
                // controls on currentForm. Nothing is shown when currentForm is null.
                sbMessage = categoryItemName + " - " + currentForm.Controls.Count + " Fabrics";

                suiteStatusBar.UpdateCurrentParentPanel(sbMessage);
            }
        }

        public override void SetDirtyFlags(bool isdirty)
        {
            this.IsDirty = true;

            if (currentDatagridView != null)
            {
                currentDatagridView.IsDirty = true;
            }
        }

    }
}
