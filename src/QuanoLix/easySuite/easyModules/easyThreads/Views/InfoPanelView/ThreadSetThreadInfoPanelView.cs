/*
 * Drives a read-only info panel for the threads of a thread set. It lays out the same chart
 * information, filter and heading panels as the thread-set panel, lists active thread sets in its
 * combo box, and creates a ThreadSetThreadInfoPanelController. The Add, Edit and Delete buttons
 * are collapsed, hidden and disabled, and their click handlers are empty, so no item changes start
 * here. Layout flows top-down from the toolbar, with the filter row placed directly below chart
 * information.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView
{
    public class ThreadSetThreadInfoPanelView : IInfoPanelView
    {
        #region "Constants"

        const string MODULENAME = "ThreadSetThreadInfoPanelView.cs";

        #endregion

        #region "Constructor"

        /// <summary>
        /// The inherited fields are set first, then a controller is created that shares the same
        /// status bar and grid.
        /// </summary>
        public ThreadSetThreadInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule, Panel parenttoolbarpanel)
        {
            InitializeComponent();
            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModule = currentmodule;
            parentToolBarPanel = parenttoolbarpanel;
            infoPanelController = new ThreadSetThreadInfoPanelController(suitestatusbar, currentdatagrid, currentModule);
        }

        #endregion

        #region "Chart Information Methods"

        /// <summary>
        /// Chart information starts one margin below the toolbar at the full width less two
        /// margins. The title goes first because InitializeInformationData measures from panelLine.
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
        /// The thread set's display name placed here is overwritten with "Thread Set Threads" when
        /// InitializeInformationData calls SetChartInformationDataBounds.
        /// </summary>
        public override void InitializeChartTitle()
        {
            ThreadSets threadSets = new ThreadSets();
            labelChartTitle.Visible = true;
            labelChartTitle.Location = new Point(widthMargin, heightMargin);
            labelChartTitle.Size = new Size(Width - labelChartTitle.Left - widthMargin, 23);
            if (currentDataRow != null)
            {
                labelChartTitle.Text = currentDataRow[threadSets.FIELD_THREADSETDISPLAYNAME].ToString();
            }
            labelChartTitle.BringToFront();
            panelLine.Visible = true;
            panelLine.Location = new Point(widthMargin, labelChartTitle.Top + labelChartTitle.Height + heightMargin);
            panelLine.Size = new Size(Width - panelLine.Left - widthMargin, 4);
            panelLine.BringToFront();
            threadSets = null;
        }

        public override void InitializeInformationLabel()
        {
        }

        public override void InitializeInformationData()
        {
            labelChartInformationData.Visible = true;
            // The data label sits right of the titles label and below panelLine, and fills down to
            // the bottom of the panel.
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
            // The filter row takes the whole width less one margin, as no button panel shares its
            // row.
            panelFilteringObjects.Size = new Size(Width - widthMargin, 40);
            labelComboBox.Size = new Size(75, 23);
            // With integer division, 40 / 2 - 23 / 3 gives the label a top of 13.
            labelComboBox.Location = new Point(2, panelFilteringObjects.Height / 2 - labelComboBox.Height / 3);
            labelComboBox.Text = "Thread Set:";
            labelComboBox.Visible = true;
            comboBox.Location = new Point(labelComboBox.Left + labelComboBox.Width, heightMargin);
            comboBox.Size = new Size(panelFilteringObjects.Width - comboBox.Left, 23);
            comboBox.Visible = true;
            comboBox.BringToFront();
            panelFilteringObjects.Visible = true;
        }

       
        #endregion

        #region "Button Methods"

        public override void InitializeButtons()
        {
            // The button panel and all three buttons collapse to 0 by 0 at the origin and are
            // hidden; EnableEditButtons also disables them.
            panelButtons.Location = new Point(0, 0);
            panelButtons.Size = new Size(0, 0);
            panelButtons.Visible = false;
            buttonDelete.Location = new Point(0, 0);
            buttonEdit.Location = new Point(0, 0);
            buttonAdd.Location = new Point(0, 0);
            buttonAdd.Visible = false;
            buttonEdit.Visible = false;
            buttonDelete.Visible = false;
            EnableEditButtons();
            panelButtons.BringToFront();
        }

        #endregion

        #region "Group Headings Methods"

        public override void InitializeGroupHeadings()
        {
            // Every bar width is zero, so the heading panel and its bars take no space.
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
            ClearComboBox(comboBox);

            CommonFormatFunctions commonFormatFunction = new CommonFormatFunctions();
            ThreadSets threadSets = new ThreadSets();
            // Thread sets are loaded once and cached in parentDataTable; this overload has no
            // reload flag, so later calls reuse the cached table.
            if (parentDataTable == null)
            {
                parentDataTable = threadSets.Load();
            }
            // The DataTable.Select expression converts each value before comparing. It keeps rows
            // whose ID is a nonzero Int32 and whose deleted flag is false, so a row with ID 0 or
            // deleted set to true is left out.
            string filter = "Convert(" + threadSets.FIELD_THREADSETID + ", 'System.Int32') <> 0  and Convert(" + threadSets.FIELD_THREADSETISDELETED + ", 'System.Boolean') = false";
            DataRow[] parentRows = parentDataTable.Select(filter);
            foreach (DataRow row in parentRows)
            {
                // Items hold display names after FormatStringForDisplay, so they need not match
                // the raw column value.
                comboBox.Items.Add(commonFormatFunction.FormatStringForDisplay(row[threadSets.FIELD_THREADSETDISPLAYNAME].ToString()));
            }
            // Sorting happens after all adds, so index 0 below is the first name in alphabetical
            // order.
            comboBox.Sorted = true;
            // Nothing is selected when no thread set passed the filter.
            if (comboBox.Items.Count > 0)
                comboBox.SelectedIndex = 0;
            // The handler is called directly so its logic runs even when SelectedIndex did not
            // change or the list is empty.
            comboBox_SelectedIndexChanged(new object(), new EventArgs());
            comboBox.Visible = true;
            commonFormatFunction = null;
            threadSets = null;
        }

        public override void ReloadComboBox()
        {
            // The selection is kept as its text and assigned back after LoadComboBox(true)
            // rebuilds the list, and the handler is then run again to see it.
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

        /// <summary>
        /// Add, Edit and Delete do nothing in this view; their buttons are also hidden and
        /// disabled.
        /// </summary>
        public override void buttonAdd_Click(object sender, EventArgs e)
        {

        }

        public override void buttonEdit_Click(object sender, EventArgs e)
        {

        }


        public override void buttonDelete_Click(object sender, EventArgs e)
        {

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
            // Layout is redone only when the width changes, and the height then ends two margins
            // below the filter panel; with filters at 90, 40 high and a margin of 5, Height
            // becomes 140.
            if (Width != chartWidth)
            {
                Width = chartWidth;
                SetPictureBounds();
                SetChartInformationBounds();
                SetSwatchBounds();
                SetGroupColumnsBounds();
                SetButtonsBounds(0);
                // In this view, SetFiltersBounds places the filter panel from
                // panelChartInformation, so it does not depend on where SetButtonsBounds put the
                // buttons.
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
            string format = "";
            // The title, the panel's text and the parent's text are fixed to "Thread Set Threads",
            // the data label is cleared, no image is shown, and the status bar is refreshed last.
            labelChartTitle.Text = "Thread Set Threads";
            Text = "Thread Set Threads";
            if (Parent != null)
            {
                Parent.Text = "Thread Set Threads";
            }
            labelChartInformationData.Text = format;
            SetImage("");
            labelChartTitle.BringToFront();
            labelChartInformationData.BringToFront();
            SetStatusBar();
        }

        public override void SetChartInformationData()
        {
        }

        public override void SetFiltersBounds()
        {
            // Each bound is written only when it differs. The filters sit one margin under chart
            // information and span the width; the left edge uses heightMargin.
            if (panelFilteringObjects.Top != panelChartInformation.Top + panelChartInformation.Height + heightMargin)
                panelFilteringObjects.Top = panelChartInformation.Top + panelChartInformation.Height + heightMargin;
            if (panelFilteringObjects.Left != heightMargin)
                panelFilteringObjects.Left = heightMargin;
            if (panelFilteringObjects.Width != Width - panelFilteringObjects.Left - widthMargin)
                panelFilteringObjects.Width = Width - panelFilteringObjects.Left - widthMargin;

            // The label top is two margins, so 10 for a margin of 5, while the combo box sits at
            // one margin.
            if (labelComboBox.Top != heightMargin * 2)
                labelComboBox.Top = heightMargin * 2;
            if (labelComboBox.Left != heightMargin)
                labelComboBox.Left = heightMargin;
            labelComboBox.Visible = true;
            labelComboBox.BringToFront();

            if (comboBox.Top != heightMargin)
                comboBox.Top = heightMargin;
            if (comboBox.Left != labelComboBox.Left + labelComboBox.Width + widthMargin)
                comboBox.Left = labelComboBox.Left + labelComboBox.Width + widthMargin;
            // No checkbox is positioned in this view, so the combo box stretches to one margin
            // before the filter panel's right edge.
            if (comboBox.Width != panelFilteringObjects.Width - widthMargin - comboBox.Left)
                comboBox.Width = panelFilteringObjects.Width - widthMargin - comboBox.Left;

            // The filter panel's height fits its controls plus one margin above and below.
            int height = GetHeightOfPanelControls(panelFilteringObjects);
            if (panelFilteringObjects.Height != heightMargin + height + heightMargin)
                panelFilteringObjects.Height = heightMargin + height + heightMargin;
            panelFilteringObjects.BringToFront();
            panelFilteringObjects.Visible = true;
        }

        public override void EnableEditButtons()
        {
            // All three buttons are always disabled here.
            buttonAdd.Enabled = false;
            buttonEdit.Enabled = false;
            buttonDelete.Enabled = false;
        }

        public override bool Save()
        {
            // Returns true without saving anything in this class.
            return true;
        }

        public override void SetStatusBar()
        {
            // Builds "<selected thread set> - <count> Threads". With no selection the text starts
            // with " - ", and with no view only the name is shown.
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
