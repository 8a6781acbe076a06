/*
 * Drives the info panel above a thread-set grid. It lays out its child panels, fills a brand combo
 * box, and turns Add and Edit clicks into calls on a ThreadSetInfoPanelController created in the
 * constructor. Layout runs top-down: each Initialize or Set*Bounds step places a panel from the
 * position of the one above it, so chart information comes first, then the filter and button row,
 * then group headings. Add and Edit open a ThreadSetAddEditItemView dialog and pass its text boxes
 * and the shared currentID to the controller. They then refresh the shared grid's binding, dirty
 * flags and selection, and the module's open charts.
 */
using System;
using QuanoLix.easySuite.easyModules.easyThreads.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.InfoPanelController;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView
{
    public class ThreadSetInfoPanelView : IInfoPanelView
    {
        #region "Constants"

        const string MODULENAME = "ThreadSetInfoPanelView.cs";

        #endregion

        #region "Constructor"

        /// <summary>
        /// The inherited fields are set before the controller is created, and the controller gets
        /// the same status bar and grid, so panel and controller act on one grid instance.
        /// </summary>
        public ThreadSetInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule, Panel parenttoolbarpanel)
        {
            InitializeComponent();
            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModule = currentmodule;
            parentToolBarPanel = parenttoolbarpanel;
            infoPanelController = new ThreadSetInfoPanelController(suitestatusbar, currentdatagrid, currentModule);
        }

        #endregion

        #region "Chart Information Methods"

        /// <summary>
        /// The chart information panel starts one margin below the toolbar and spans the width less
        /// two margins. The title is laid out before the data label because
        /// InitializeInformationData measures from panelLine, which InitializeChartTitle positions.
        /// </summary>
        public override void InitializeChartInformation()
        {
            panelChartInformation.Location = new Point(2, panelToolBarHeight + heightMargin);
            panelChartInformation.Size = new Size(Width - widthMargin * 2, Height);
            InitializeChartTitle();
            InitializeInformationLabel();
            InitializeInformationData();
            panelChartInformation.BringToFront();
        }

        /// <summary>
        /// The brand name set here from currentDataRow does not survive InitializeChartInformation.
        /// InitializeInformationData then calls SetChartInformationDataBounds, which replaces the
        /// title with "ThreadSets".
        /// </summary>
        public override void InitializeChartTitle()
        {
            Brands brands = new Brands();
            labelChartTitle.Visible = true;
            labelChartTitle.Location = new Point(widthMargin, heightMargin);
            labelChartTitle.Size = new Size(Width - labelChartTitle.Left - widthMargin, 23);
            if (currentDataRow != null)
            {
                labelChartTitle.Text = currentDataRow[brands.FIELD_BRANDNAME].ToString();
            }
            labelChartTitle.BringToFront();
            panelLine.Visible = true;
            // The 4-pixel separator sits one margin below the title and ends at the same right
            // margin, so later rows are placed from panelLine.Top + panelLine.Height.
            panelLine.Location = new Point(widthMargin, labelChartTitle.Top + labelChartTitle.Height + heightMargin);
            panelLine.Size = new Size(Width - panelLine.Left - widthMargin, 4);
            panelLine.BringToFront();
            brands = null;
        }

        public override void InitializeInformationLabel()
        {
        }

        public override void InitializeInformationData()
        {
            labelChartInformationData.Visible = true;
            // The data label starts to the right of labelChartInformationTitles and below
            // panelLine. Its height runs to the bottom of the panel, so it shrinks as the title
            // area grows.
            labelChartInformationData.Location = new Point(labelChartInformationTitles.Left + labelChartInformationTitles.Width + widthMargin, panelLine.Top + panelLine.Height + heightMargin);
            labelChartInformationData.Size = new Size(panelLine.Width - labelChartInformationData.Left - widthMargin, Height - labelChartInformationData.Top);
            SetChartInformationDataBounds();
        }

        #endregion

        #region "Picture Methods"

        public override void InitializePicture()
        {
            // This view shows no design image, so the reference is cleared.
            panelDesignImage = null;
        }

        #endregion

        #region "Filter Methods"

        public override void InitializeFilters()
        {
            panelFilteringObjects.Location = new Point(2, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            // The filter panel takes half of the width left after one margin and shares its row
            // with panelButtons, which InitializeButtons places to its right.
            panelFilteringObjects.Size = new Size((Width - widthMargin) / 2, 40);
            labelComboBox.Size = new Size(75, 23);
            // Centres the label roughly in the 40-pixel panel: with integer division, 40 / 2 - 23
            // / 3 is 20 - 7, a top of 13.
            labelComboBox.Location = new Point(2, panelFilteringObjects.Height / 2 - labelComboBox.Height / 3);
            labelComboBox.Text = "Brand:";
            labelComboBox.Visible = true;
            comboBox.Location = new Point(labelComboBox.Left + labelComboBox.Width, heightMargin);
            comboBox.Size = new Size(panelFilteringObjects.Width - comboBox.Left, 23);
            comboBox.Visible = true;
            // The drop-down list opens 300 pixels wide whatever the width of the box.
            comboBox.DropDownWidth = 300;

            comboBox.BringToFront();
            panelFilteringObjects.Visible = true;
        }


        #endregion

        #region "Button Methods"

        public override void InitializeButtons()
        {
            // The buttons share the row below chart information with the filter panel and start
            // one margin to its right.
            panelButtons.Location = new Point(panelFilteringObjects.Left + panelFilteringObjects.Width + widthMargin, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            panelButtons.Size = new Size((Width - widthMargin * 2) / 2, 40);
            // Buttons are packed from the right. Delete sits two margins from the panel's right
            // edge, Edit one margin left of Delete, and Add one margin left of Edit. For example,
            // with a 300-pixel panel, 75-pixel buttons and a margin of 5, Delete is at 215, Edit
            // at 135 and Add at 55.
            buttonDelete.Location = new Point(panelButtons.Width - widthMargin * 2 - buttonDelete.Width, heightMargin);
            buttonEdit.Location = new Point(buttonDelete.Left - widthMargin - buttonEdit.Width, heightMargin);
            buttonAdd.Location = new Point(buttonEdit.Left - widthMargin - buttonAdd.Width, heightMargin);
            buttonAdd.Visible = true;
            buttonEdit.Visible = true;
            buttonDelete.Visible = true;
            // Visibility alone does not make them usable; EnableEditButtons sets Edit and Delete
            // from the grid's current row count.
            EnableEditButtons();
            panelButtons.BringToFront();
        }

        #endregion

        #region "Group Headings Methods"

        public override void InitializeGroupHeadings()
        {
            // Every bar width is zero, so the heading panel and its source, spacer and match bars
            // collapse to 0 by 0 and take no space in this view.
            int matchBarWidth = 0;
            int brandsBarWidth = 0;
            int spacerBarWidth = 0;
            panelGroupColumnHeadings.Location = new Point(2, panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin);
            panelGroupColumnHeadings.Size = new Size(0, 0);
            panelSource.Size = new Size(0, 0);
            panelSource.Location = new Point(0, 0);
            panelSpacer.Size = new Size(spacerBarWidth, matchBarWidth);
            panelSpacer.Location = new Point(panelSource.Left + panelSource.Width, heightMargin);
            panelMatch.Size = new Size(brandsBarWidth, matchBarWidth);
            panelMatch.Location = new Point(panelSpacer.Left + panelSpacer.Width, heightMargin);
            panelGroupColumnHeadings.BringToFront();
        }

        #endregion
        #region "Combobox Methods"
        public override void LoadComboBox()
        {
            LoadComboBox(false);
        }

        public override void LoadComboBox(bool reload)
        {
            // The list is rebuilt from scratch on every call, so items never pile up across loads.
            comboBox.Items.Clear();

            CommonFormatFunctions commonFormatFunction = new CommonFormatFunctions();
            Brands brands = new Brands();

            // The brand table is fetched once and cached in parentDataTable and brandsDataTable.
            // Later calls reuse it unless reload is true, which ReloadComboBox passes.
            if (parentDataTable == null || reload)
            {
                parentDataTable = brands.Load();

                brandsDataTable = parentDataTable;
            }
            // An empty filter string selects every row of the cached table.
            DataRow[] parentRows = parentDataTable.Select("");
            bool notIncluded = false;
            foreach (DataRow row in parentRows)
            {
                // A brand is skipped when the controller reports its manufacturer as deleted;
                // without a controller, nothing counts as deleted.
                bool parentDeleted = false;
                if (infoPanelController != null)
                {
                    parentDeleted = infoPanelController.IsManufacturerDeleted(Convert.ToInt32(row[brands.FIELD_BRANDMANUFACTURERID].ToString()));
                }
                if (!parentDeleted)
                {
                    // notIncluded is true when the brand is to be listed. While
                    // checkBoxShowNotIncluded is checked, every remaining brand is listed.
                    // Otherwise only brands for which IsBrandIncluded returns true are listed, and
                    // none when there is no controller.
                    if (checkBoxShowNotIncluded.Checked)
                    {
                        notIncluded = true;
                    }
                    else
                    {
                        notIncluded = false;
                        if (infoPanelController != null)
                        {
                            notIncluded = infoPanelController.IsBrandIncluded(Convert.ToInt32(row[brands.FIELD_BRANDID].ToString()));
                        }
                    }
                    if (notIncluded)
                    {
                        // Items hold display names after FormatStringForDisplay, so the combo text
                        // need not match the raw column value.
                        comboBox.Items.Add(commonFormatFunction.FormatStringForDisplay(row[brands.FIELD_BRANDDISPLAYNAME].ToString()));
                        notIncluded = false;
                    }
                }
            }
            // Sorting after all adds puts the list in alphabetical order, so index 0 below is the
            // first name in sort order, not the first row of the table.
            comboBox.Sorted = true;
            // Nothing is selected when no brand passed the filters.
            if (comboBox.Items.Count > 0)
                comboBox.SelectedIndex = 0;
            // The handler is called directly so its logic runs even when SelectedIndex did not
            // change, or when the list is empty.
            comboBox_SelectedIndexChanged(new object(), new EventArgs());
            comboBox.Visible = true;
            commonFormatFunction = null;
            brands = null;
        }

        public override void ReloadComboBox()
        {
            // The selection is kept as its text because the list is rebuilt, and LoadComboBox
            // selects index 0 before the saved name is assigned back.
            string selectedItem = null;
            if (comboBox != null)
            {
                if (comboBox.SelectedItem != null)
                {
                    selectedItem = comboBox.SelectedItem.ToString();
                }
            }
            LoadComboBox(true);
            if (comboBox != null)
            {
                comboBox.SelectedItem = selectedItem;
                // The handler runs again so it sees the restored selection rather than the one
                // LoadComboBox set.
                comboBox_SelectedIndexChanged(new object(), new EventArgs());
            }
        }

        #endregion

        #region "Checkbox Methods"

        public override void checkBoxShowDeleted_CheckedChanged(object sender, EventArgs e)
        {
            if (currentDatagridView != null)
            {
                // Re-filters the grid for the current ID, including deleted rows while the box is
                // checked.
                currentDatagridView.ApplyFilter(currentID, checkBoxShowDeleted.Checked);
            }
        }

        #endregion

        #region "Button Methods"

        public override void buttonAdd_Click(object sender, EventArgs e)
        {
            // The row comes from the grid's own table, so it carries that table's columns. It
            // stays null when there is no grid or table, and the dialog then receives null.
            DataRow dataRow = null;
            if (currentDatagridView != null)
            {
                if (currentDatagridView.dataTable != null)
                {
                    dataRow = currentDatagridView.dataTable.NewRow();
                }
            }
            // Opens the dialog in Add mode with ID 0. The using block disposes it, and the field
            // is cleared after the method.
            addEditItem = new ThreadSetAddEditItemView(dataRow, "Add", 0, mdiParent, currentModule);
            using (IAddEditItemView f = addEditItem)
            {
                if (addEditItem.ShowDialog(this) == DialogResult.OK)
                {
                    bool result = false;
                    if (infoPanelController != null)
                    {
                        // The grid lets go of its view while the thread set comes in and is bound
                        // to it again after: under Mono a grid bound to an empty view that gets a
                        // row ended in IndexOutOfRange at the Select below.
                        currentDatagridView.SetDataBinding(null, "");
                        // The new thread set is attached to currentID. The grid is rebound to
                        // CurrentDataView straight after the call, whether or not Add returned
                        // true.
                        result = infoPanelController.Add(currentID, addEditItem.textBoxName.Text, addEditItem.textBoxDisplayName.Text, addEditItem.textBoxDescription.Text);
                        currentDatagridView.SetDataBinding(currentDatagridView.CurrentDataView, "");
                        if (result)
                        {
                            IsDirty = true;
                            currentDatagridView.IsDirty = true;
                            if (currentDatagridView.currentModule != null)
                            {
                                currentDatagridView.currentModule.UpdateUnsavedDataInOpenCharts(currentDatagridView.CurrentChartTypeID);
                            }
                            // The last row of the view is made current, selected and scrolled into
                            // view; with 12 rows in the view, that is index 11.
                            currentDatagridView.UnselectAllRows();
                            if(currentDatagridView.CurrentDataView != null)
                            { 
                                currentDatagridView.SetCurrentRow(currentDatagridView.CurrentDataView.Count - 1);
                                currentDatagridView.Select(currentDatagridView.CurrentDataView.Count - 1);
                                currentDatagridView.ScrollToRow(currentDatagridView.CurrentDataView.Count - 1);
                            }

                            // Menu and button states are recomputed from the view as it stands
                            // after the add.
                            currentDatagridView.EnableMenuItems();
                            EnableEditButtons();
                        }
                    }
                }
            }
            addEditItem = null;
        }

        public override void buttonEdit_Click(object sender, EventArgs e)
        {
            // The ThreadSets instance is used here only for its ID column name.
            ThreadSets threadSets = new ThreadSets();
            if (currentDatagridView != null)
            {
                if (currentDatagridView.CurrentDataRow != null)
                {
                    // Edit needs a current row; without one, the click does nothing. The dialog
                    // gets the row itself and its thread-set ID.
                    addEditItem = new ThreadSetAddEditItemView(currentDatagridView.CurrentDataRow, "Edit", Convert.ToInt32(currentDatagridView.CurrentDataRow[threadSets.FIELD_THREADSETID].ToString()), mdiParent, currentModule);
                    using (IAddEditItemView f = addEditItem)
                    {
                        if (addEditItem.ShowDialog(this) == DialogResult.OK)
                        {
                            bool result = false;
                            int id = 0;
                            if (currentDatagridView != null)
                            {
                                if (currentDatagridView.CurrentDataRow != null)
                                {
                                    // The ID is read from the current row again after the dialog
                                    // closes. If no row is current by then, id stays 0 and is
                                    // passed to Edit as is.
                                    id = Convert.ToInt32(currentDatagridView.CurrentDataRow[threadSets.FIELD_THREADSETID].ToString());
                                }
                                if (infoPanelController != null)
                                {
                                    result = infoPanelController.Edit(id, currentID, addEditItem.textBoxName.Text,
                                                                      addEditItem.textBoxDisplayName.Text, addEditItem.textBoxDescription.Text);
                                }
                                // SetChartInformationData is empty in this class;
                                // SetChartInformationDataBounds resets the title text and
                                // refreshes the status bar.
                                SetChartInformationData();
                                SetChartInformationDataBounds();
                                // After a confirmed dialog, the panel and the grid are flagged
                                // dirty and the module's open charts for this chart type are
                                // updated.
                                IsDirty = true;
                                currentDatagridView.IsDirty = true;
                                if (currentDatagridView.currentModule != null)
                                {
                                    currentDatagridView.currentModule.UpdateUnsavedDataInOpenCharts(currentDatagridView.CurrentChartTypeID);
                                }
                                currentDatagridView.EnableMenuItems();
                            }
                            EnableEditButtons();
                        }
                    }
                }
            }
            threadSets = null;
            addEditItem = null;
        }

        #endregion

        #region "Panel Resizing Methods"

        public override void ResizePanel(int chartWidth, int top)
        {
            if (parentToolBarPanel != null)
            {
                if (Top != parentToolBarPanel.Height)
                    Top = parentToolBarPanel.Height;
            }
            // Layout is redone only when the width changes. The order matters: SetFiltersBounds
            // places the filter panel below panelButtons, which SetButtonsBounds positions first.
            // The height then ends two margins below the filter panel; with filters at 100, 40
            // high and a margin of 5, Height becomes 150.
            if (Width != chartWidth)
            {
                Width = chartWidth;
                SetPictureBounds();
                SetChartInformationBounds();
                SetSwatchBounds();
                SetGroupColumnsBounds();
                SetButtonsBounds(0);
                SetFiltersBounds();
                Height = panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin + heightMargin;
                panelChartInformation.BringToFront();
                panelButtons.BringToFront();
            }
        }
        public override void ResizePanel(int chartWidth, int top, int spacerLeft)
        {
            ResizePanel(chartWidth, top);
            // After the normal resize, the group columns are aligned to spacerLeft, even when the
            // width did not change.
            SetGroupColumnsBounds(spacerLeft);
        }

        #endregion


        #region "Setter Methods"

        /// <summary>
        /// Set Chart Information
        /// </summary>
        public override void SetChartInformationDataBounds()
        {
            // The title, the panel's text and the parent's text are fixed to "ThreadSets",
            // overwriting any brand name set by InitializeChartTitle. The data label is cleared
            // and no image is shown.
            string format = "";
            labelChartTitle.Text = "ThreadSets";
            Text = "ThreadSets";
            if (Parent != null)
            {
                Parent.Text = "ThreadSets";
            }
            labelChartInformationData.Text = format;
            SetImage("");
            labelChartTitle.BringToFront();
            labelChartInformationData.BringToFront();
            // The status bar is refreshed last so it reflects the current combo selection and view
            // count.
            SetStatusBar();
        }

        public override void SetChartInformationData()
        {
        }

        public override void SetFiltersBounds()
        {
            // Each bound is written only when it differs from the computed value. The filters sit
            // one margin below panelButtons and span the panel's width; the left edge uses
            // heightMargin.
            if (panelFilteringObjects.Top != panelButtons.Top + panelButtons.Height + heightMargin)
                panelFilteringObjects.Top = panelButtons.Top + panelButtons.Height + heightMargin;
            if (panelFilteringObjects.Left != heightMargin)
                panelFilteringObjects.Left = heightMargin;
            if (panelFilteringObjects.Width != Width - panelFilteringObjects.Left - widthMargin)
                panelFilteringObjects.Width = Width - panelFilteringObjects.Left - widthMargin;

            // The show-deleted checkbox is right-aligned inside the filter panel, and the combo
            // box further down stretches from after its label to one margin before the checkbox.
            if (checkBoxShowDeleted.Left != panelFilteringObjects.Width - checkBoxShowDeleted.Width - widthMargin)
                checkBoxShowDeleted.Left = panelFilteringObjects.Width - checkBoxShowDeleted.Width - widthMargin;
            checkBoxShowDeleted.Visible = true;
            checkBoxShowDeleted.BringToFront();

            // The label top is 2.5 margins truncated to an integer, for example 12 for a margin of
            // 5, while the combo box sits at one margin.
            if (labelComboBox.Top != (int)(heightMargin * 2.5))
                labelComboBox.Top = (int) (heightMargin * 2.5);
            if (labelComboBox.Left != heightMargin)
                labelComboBox.Left = heightMargin;
            labelComboBox.Visible = true;
            labelComboBox.BringToFront();

            if (comboBox.Top != heightMargin)
                comboBox.Top = heightMargin;
            if (comboBox.Left != labelComboBox.Left + labelComboBox.Width + widthMargin)
                comboBox.Left = labelComboBox.Left + labelComboBox.Width + widthMargin;
            if (comboBox.Width != checkBoxShowDeleted.Left - widthMargin - comboBox.Left)
                comboBox.Width = checkBoxShowDeleted.Left - widthMargin - comboBox.Left;

            // The filter panel's height fits its controls plus one margin above and below;
            // controls 27 pixels high with a margin of 5 give 37.
            int height = GetHeightOfPanelControls(panelFilteringObjects);
            if (panelFilteringObjects.Height != heightMargin + height + heightMargin)
                panelFilteringObjects.Height = heightMargin + height + heightMargin;
            panelFilteringObjects.BringToFront();
            panelFilteringObjects.Visible = true;
        }

        public override void EnableEditButtons()
        {
            // Add is always enabled, and Edit and Delete follow whether the view has rows. With a
            // grid but no view, Edit and Delete keep their previous state; with no grid, they are
            // disabled.
            buttonAdd.Enabled = true;
            if (currentDatagridView != null)
            {
                if (currentDatagridView.CurrentDataView != null)
                {
                    if (currentDatagridView.CurrentDataView.Count == 0)
                    {
                        buttonEdit.Enabled = false;
                        buttonDelete.Enabled = false;
                    }
                    else {
                        buttonEdit.Enabled = true;
                        buttonDelete.Enabled = true;
                    }
                }
            }
            else {
                buttonEdit.Enabled = false;
                buttonDelete.Enabled = false;
            }
           
        }

        /// <summary>
        /// Returns true without saving anything in this class.
        /// </summary>
        public override bool Save()
        {
            return true;
        }

        public override void SetStatusBar()
        {
            // Builds "<selected name> - <count> Threads", for example "Brand A - 12 Threads". With
            // no selection the text starts with " - ", and with no view only the name is shown.
            string displayText = "";
            if (comboBox != null)
            {
                if (comboBox.SelectedItem != null)
                {
                  displayText = comboBox.SelectedItem.ToString();
                }
            }
            if (currentDatagridView != null)
            {
                if (currentDatagridView.CurrentDataView != null)
                { 
                   displayText = displayText + " - " + currentDatagridView.CurrentDataView.Count + " Threads";
                }
            }
            SetStatusBar(displayText);
        }
        #endregion
    }
}
