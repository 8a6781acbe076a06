/*
 * Lays out and drives the info panel above a grid of columns: a title strip, a chart type filter
 * combo box and Add, Edit and Delete buttons. InitializePanel builds the layout from top to
 * bottom, loading the chart type table into parentDataTable first, and ResizePanel redoes it when
 * the width changes, with later steps reading bounds that earlier ones set. Picking a chart type
 * stores its row in the controller and its ID in currentID, which then filters the grid and is the
 * parent ID given to added or edited columns. Add and Edit open a modal ColumnAddEditItemView and
 * write through Columns into the grid's data table, while Delete asks for confirmation and lets
 * the grid remove its current row. Each successful change marks both the panel and the grid dirty.
 */
#region

using System;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.easyFabrics.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using ChartTypes = QuanoLix.easySuite.UpdateDAO.ChartTypes;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.DatagridView;
using QuanoLix.easySuite.Views.StatusBarView;

#endregion

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.InfoPanelView
{
    /// <summary>
    /// Every member here is declared with override, so IInfoPanelView is a base class whose virtual
    /// members this view fills in, not an interface in the C# sense.
    /// </summary>
    public class ColumnInfoPanelView : IInfoPanelView
    {
        #region Constructors

        private const string MODULENAME = "ColumnInfoPanelView.cs";

        public ColumnInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // suite status bar
            suiteStatusBar = suitestatusbar;
            // The grid reference may be null, and every handler below checks for that before
            // filtering, adding or marking the grid dirty.
            currentDatagridView = currentdatagrid;

            // get the current embedded files info panel controller
            infoPanelController = new ColumnInfoPanelController(suitestatusbar);
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// The order matters: data is loaded before the chart strip so the title can read the
        /// current row, the strip is placed before the buttons and filters because both sit below
        /// its bottom edge, and SetButtonsBounds(0) then moves the button panel against the right
        /// edge.
        /// </summary>
        public override void InitializePanel(int paneltoolbarheight)
        {
            // set the paramater values
            panelToolBarHeight = paneltoolbarheight;

            // initialize the data for this panel
            InitializeData();

            // initialize the chart information
            InitializeChartInformation();

            // For this view this only clears panelDesignImage, so the later SetPictureBounds calls
            // have nothing to move.
            InitializePicture();
            InitializeButtons();
            // Mode 0 right-aligns the three buttons inside a panel sized to fit them, which
            // replaces the left edge InitializeButtons took from the filter panel before the
            // filter panel was laid out in this call.
            SetButtonsBounds(0);
            InitializeFilters();
            if (infoPanelController != null)
            {
                // The combo box is filled only after InitializeFilters has placed and shown it.
                infoPanelController.LoadComboBox(comboBox);
            }

            // The group headings come last because their top is read from the bottom of the filter
            // panel.
            InitializeGroupHeadings();

            if (infoPanelController != null)
            {
                infoPanelController.SetStatusBar();
            }
        }

        public override void InitializeChartInformation()
        {
            // initialize the chart information
            // panel chart information
            panelChartInformation.Location = new System.Drawing.Point(2, panelToolBarHeight + heightMargin);
            // The height given here is the whole view's height; SetChartInformationBounds later
            // shrinks it to fit the controls inside.
            panelChartInformation.Size = new System.Drawing.Size(Width - (widthMargin * 2), Height);

            // title label
            InitializeChartTitle();

            // information label
            InitializeInformationLabel();

            // information data
            InitializeInformationData();
            panelChartInformation.BringToFront();
        }

        public override void InitializeChartTitle()
        {
            // title label
            Columns fields = new Columns();
            // The column name from the current row shown here does not last, because
            // InitializeInformationData goes on to call SetChartInformationDataBounds, which sets
            // the title to the fixed text "Columns".
            labelChartTitle.Visible = true;
            labelChartTitle.Location = new System.Drawing.Point(widthMargin, heightMargin);
            labelChartTitle.Size = new System.Drawing.Size(Width - labelChartTitle.Left - widthMargin, 23);
            if (infoPanelController.currentDataRow != null)
            {
                // The row is read by the Columns field name, so this step needs the controller's
                // current row to hold that field; without a current row the title text is left as
                // it was.
                labelChartTitle.Text = infoPanelController.currentDataRow[fields.FIELD_COLUMNNAME].ToString();
            }
            labelChartTitle.BringToFront();

            panelLine.Visible = true;
            // The divider sits one margin under the title, and the labels below take their top
            // edge from it.
            panelLine.Location = new System.Drawing.Point(widthMargin, labelChartTitle.Top + labelChartTitle.Height + heightMargin);
            panelLine.Size = new System.Drawing.Size(Width - panelLine.Left - widthMargin, 4);
            panelLine.BringToFront();

            fields = null;
        }

        public override void InitializeInformationLabel()
        {
            // information label
            string strInformationLabel = "";
            labelChartInformationTitles.Visible = true;
            labelChartInformationTitles.Location = new System.Drawing.Point(widthMargin
                , panelLine.Top + panelLine.Height + heightMargin);
            // The titles label has a fixed width of 140 less one margin, and the data label starts
            // one margin to the right of it.
            labelChartInformationTitles.Size = new System.Drawing.Size(140 - widthMargin
                , Height - labelChartInformationTitles.Top - heightMargin);
            // The titles text is always empty in this view.
            labelChartInformationTitles.Text = strInformationLabel;
            labelChartInformationTitles.BringToFront();
        }

        public override void InitializeInformationData()
        {
            // information data
            labelChartInformationData.Visible = true;
            labelChartInformationData.Location = new System.Drawing.Point(labelChartInformationTitles.Left + labelChartInformationTitles.Width + widthMargin
                , panelLine.Top + panelLine.Height + heightMargin);
            labelChartInformationData.Size = new System.Drawing.Size(panelLine.Width - labelChartInformationData.Left - widthMargin
                , Height - labelChartInformationData.Top);
            // This sets the panel, form and parent captions to "Columns", empties the data label
            // and refreshes the status bar.
            SetChartInformationDataBounds();
        }

        public override void InitializePicture()
        {
            // With no fabric image panel, SetPictureBounds never moves anything for this view.
            panelDesignImage = null;
        }

        public override void InitializeFilters()
        {
            // set the filter panel
            panelFilteringObjects.Location = new System.Drawing.Point(2
                , panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            // The filter panel takes half of the width left after one margin; for example, a width
            // of 800 with a margin of 4 gives 398. SetFiltersBounds later gives it a width equal
            // to the button panel's left edge.
            panelFilteringObjects.Size = new System.Drawing.Size(((Width - widthMargin) / 2), 40);

            // set the label combobox
            labelComboBox.Size = new System.Drawing.Size(75, 23);
            // With a 40 pixel panel and a 23 pixel label this gives a top of 20 - 7 = 13, just
            // under the middle.
            labelComboBox.Location = new System.Drawing.Point(2, (panelFilteringObjects.Height / 2) - (labelComboBox.Height / 3));
            labelComboBox.Text = "Chart Type:";
            labelComboBox.Visible = true;

            // The combo box starts right after the 75 pixel label and fills the rest of the filter
            // panel.
            comboBox.Location = new System.Drawing.Point(labelComboBox.Left + labelComboBox.Width, heightMargin);
            comboBox.Size = new System.Drawing.Size(panelFilteringObjects.Width - comboBox.Left, 23);
            comboBox.Visible = true;
            comboBox.BringToFront();

            // show the filter panel
            panelFilteringObjects.Visible = true;
        }

        public override void InitializeButtons()
        {
            // set the button panel
            panelButtons.Location = new System.Drawing.Point(panelFilteringObjects.Left + panelFilteringObjects.Width + widthMargin
                , panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            // This half-width size is only a starting value; SetButtonsBounds resizes the panel to
            // fit exactly the three buttons.
            panelButtons.Size = new System.Drawing.Size(((Width - (widthMargin * 2)) / 2), 40);

            // set the buttons
            buttonDelete.Location = new System.Drawing.Point((panelButtons.Width - (widthMargin * 2) - buttonDelete.Width), heightMargin);
            // The buttons are chained from right to left: Delete at the right edge less two
            // margins, then Edit and Add, each one margin to the left of the one after it.
            buttonEdit.Location = new System.Drawing.Point((buttonDelete.Left - widthMargin - buttonEdit.Width), heightMargin);
            buttonAdd.Location = new System.Drawing.Point((buttonEdit.Left - widthMargin - buttonAdd.Width), heightMargin);

            // visible
            buttonAdd.Visible = true;
            // All three buttons are always shown; enableEditButtons then enables them all as well.
            buttonEdit.Visible = true;
            buttonDelete.Visible = true;

            // enable the edit buttons
            enableEditButtons();

            // bring buttons to front
            panelButtons.BringToFront();
        }

        public override void InitializeGroupHeadings()
        {
            // default the group column headings location
            int intHeight = 0;
            int intWidthA = 0;
            int intWidthC = 0;
            // The headings panel is placed under the filter panel but sized to nothing, so it
            // takes no space in this view.
            panelGroupColumnHeadings.Location = new System.Drawing.Point(2, panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin);
            panelGroupColumnHeadings.Size = new System.Drawing.Size((0), (0));

            panelSource.Size = new System.Drawing.Size(0, 0);
            panelSource.Location = new System.Drawing.Point(0, 0);

            // All widths and heights here stay 0, so the source, spacer and match panels are empty
            // and each one's left edge chains to 0 from the one before it.
            panelSpacer.Size = new System.Drawing.Size(intWidthC, intHeight);
            panelSpacer.Location = new System.Drawing.Point(panelSource.Left + panelSource.Width, heightMargin);

            panelMatch.Size = new System.Drawing.Size(intWidthA, intHeight);
            panelMatch.Location = new System.Drawing.Point(panelSpacer.Left + panelSpacer.Width, heightMargin);

            panelGroupColumnHeadings.BringToFront();
        }

        public override void InitializeData()
        {
            // The chart type table is loaded only the first time; later calls keep the table
            // already in parentDataTable.
            if (parentDataTable == null)
            {
                ChartTypes currentChartTypes = new ChartTypes();
                // The loader object is only needed for this call and is let go right after.
                parentDataTable = currentChartTypes.Load();
                currentChartTypes = null;
            }

            // initialize the current data row for this object
            InitializeCurrentDataRow();
        }

        #endregion

        #region Events

        #region InfoPanelToolBar Events

        public override void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With nothing selected, currentID keeps its earlier value, and the filter and status
            // bar below are still applied with it.
            if (comboBox.SelectedItem != null)
            {
                ChartTypes chartTypes = new ChartTypes();
                string chartTypeName = "";
                if (comboBox.SelectedItem != null)
                {
                    // Single quotes are doubled so the name can sit inside the quoted literal of
                    // the DataTable.Select filter expression below.
                    chartTypeName = comboBox.SelectedItem.ToString().Replace("'", "''");
                }
                System.Data.DataRow chartTypeRow = chartTypes.Find(parentDataTable, chartTypeName);
                // The match is looked up in the loader's own currentDataTable, not in
                // parentDataTable, and the first matching row becomes the current chart type.
                System.Data.DataRow[] chartTypeRows = chartTypes.currentDataTable.
                    Select(chartTypes.FIELD_CHARTTYPENAME + " = '" + chartTypeName + "'");
                if (chartTypeRows.Length > 0)
                {
                    if (infoPanelController != null)
                    {
                        infoPanelController.currentDataRow = chartTypeRows[0];
                        // The ID goes through its string form; a value that is not a whole number
                        // throws here.
                        currentID = Convert.ToInt32(infoPanelController.currentDataRow[chartTypes.FIELD_CHARTTYPEID].ToString());
                    }
                }
                chartTypes = null;
            }

            // This always runs, so the captions and status bar are reset even when no chart type
            // matched.
            SetChartInformationDataBounds();

            if (currentDatagridView != null)
            {
                // The grid shows only the columns of the chosen chart type, and the deleted flag
                // comes from checkBoxShowDeleted even though SetFiltersBounds hides that box.
                currentDatagridView.ApplyFilter(currentID, checkBoxShowDeleted.Checked);
                currentDatagridView.Refresh();
            }

            if (infoPanelController != null)
            {
                infoPanelController.SetStatusBar();
            }
        }

        public override void buttonAdd_Click(object sender, EventArgs e)
        {
            if (infoPanelController != null)
            {
                // The dialog gets the selected chart type row from the controller, not a grid row,
                // since a new column has no row yet.
                addEditItem = new ColumnAddEditItemView(infoPanelController.currentDataRow, "Add", currentModule);
                try
                {
                    // The dialog is modal and owned by this panel; anything but OK leaves the data
                    // untouched.
                    if (addEditItem.ShowDialog(this) == DialogResult.OK)
                    {
                        Columns currentColumns = new Columns();
                        string strParentClass = "";
                        if (addEditItem.comboBoxParent.SelectedItem != null)
                        {
                            // With no parent picked, the parent class is passed as an empty
                            // string.
                            strParentClass = addEditItem.comboBoxParent.SelectedItem.ToString();
                        }
                        if (currentDatagridView != null)
                        {
                            // The new column goes into the grid's own data table under the current
                            // chart type ID. The red numeric value is truncated to an int. The grid
                            // lets go of its view while the column comes in and is bound to it again
                            // after: under Mono a grid bound to an empty view that gets a row ends
                            // in IndexOutOfRange at the Select below.
                            currentDatagridView.SetDataBinding(null, "");
                            // The Add call gets currentID as the parent chart type, so a column
                            // added before any chart type is picked takes whatever currentID
                            // already holds.
                            bool blnReturnValue = currentColumns.Add(
                                currentDatagridView.dataTable
                                , currentID
                                , addEditItem.textBoxName.Text
                                , addEditItem.textBoxDisplayName.Text
                                , Convert.ToInt32(addEditItem.numericUpDownRed.Value)
                                , strParentClass);
                            // The binding is restored to the same view the grid had before, so the
                            // new row shows up in it.
                            currentDatagridView.SetDataBinding(currentDatagridView.CurrentDataView, "");
                            if (blnReturnValue)
                            {
                                IsDirty = true;
                                currentDatagridView.IsDirty = true;
                                currentDatagridView.unselectAllRows();
                                // The new row is taken to be the last one in the view; for
                                // example, with 5 rows after the add it selects, marks and scrolls
                                // to index 4.
                                currentDatagridView.SetCurrentRow(currentDatagridView.CurrentDataView.Count - 1);
                                currentDatagridView.Select(currentDatagridView.CurrentDataView.Count - 1);
                                currentDatagridView.ScrollToRow(currentDatagridView.CurrentDataView.Count - 1);
                                currentDatagridView.EnableMenuItems();
                                enableEditButtons();
                            }
                        }
                        currentColumns = null;
                    }
                }
                finally
                {
                    // The dialog is disposed even if the add throws, and the field is cleared
                    // after the try block.
                    if (addEditItem != null) addEditItem.Dispose();
                }
            }
            addEditItem = null;
        }

        public override void buttonEdit_Click(object sender, EventArgs e)
        {
            // do nothing if the currentDatagridView is null
            if (currentDatagridView != null)
            {
                // The dialog is filled from the grid's current row, so Edit works on whichever
                // column the grid has selected.
                addEditItem = new ColumnAddEditItemView(currentDatagridView.CurrentDataRow, "Edit", currentModule);
                try
                {
                    if (addEditItem.ShowDialog(this) == DialogResult.OK)
                    {
                        Columns currentColumns = new Columns();
                        string strParentClass = "";
                        if (addEditItem.comboBoxParent.SelectedItem != null)
                        {
                            strParentClass = addEditItem.comboBoxParent.SelectedItem.ToString();
                        }
                        bool blnReturnValue = false;
                        if (currentDatagridView.CurrentDataRow != null)
                        {
                            // The column keeps its own ID but is written with the current chart
                            // type ID, so an edited column moves to the chart type picked in the
                            // combo box.
                            blnReturnValue = currentColumns.Change(
                                currentDatagridView.dataTable
                                , Convert.ToInt32(currentDatagridView.CurrentDataRow[currentColumns.FIELD_COLUMNID].ToString())
                                , currentID
                                , addEditItem.textBoxName.Text
                                , addEditItem.textBoxDisplayName.Text
                                , Convert.ToInt32(addEditItem.numericUpDownRed.Value)
                                , strParentClass);
                        }
                        // The dirty flags and menus are set only when a current row was changed.
                        SetChartInformationData();
                        // SetChartInformationData does nothing in this view, so this call resets
                        // the captions and the status bar.
                        SetChartInformationDataBounds();
                        if (blnReturnValue)
                        {
                            IsDirty = true;
                            currentDatagridView.IsDirty = true;
                            currentDatagridView.EnableMenuItems();
                            enableEditButtons();
                        }
                        currentColumns = null;
                    }
                }
                finally
                {
                    // As in Add, the dialog is always disposed, whatever the outcome.
                    if (addEditItem != null) addEditItem.Dispose();
                }
            }
            addEditItem = null;
        }

        public override void buttonDelete_Click(object sender, EventArgs e)
        {
            Columns currentColumns = new Columns();
            CommonFormFunctions cff = new CommonFormFunctions();
            // This text is used only when there is no grid; otherwise the grid supplies its own
            // delete message.
            string strMessage = "Are you sure you want to delete this column?";
            if (currentDatagridView != null)
            {
                strMessage = currentDatagridView.GetDeleteMessage();
            }
            string strCaption = "Confirm Delete";
            System.Windows.Forms.DialogResult retValue =
                cff.MsgBox(null, strMessage, strCaption, MessageBoxButtons.YesNo);
            if (retValue == System.Windows.Forms.DialogResult.Yes)
            {
                bool blnReturnValue = false;
                if (infoPanelController != null)
                {
                    // With a grid, the grid's DeleteRow takes the row picked, saved or not, as
                    // Tools > Delete Row does (the controller has no Delete of its own, so it
                    // would refuse every column).
                    infoPanelController.currentDataRow = currentDatagridView.CurrentDataRow;
                    // Because of the short circuit, the controller's Delete is reached only when
                    // the grid is null; with a grid present the result is always true.
                    blnReturnValue = currentDatagridView != null || infoPanelController.Delete();
                }
                if (blnReturnValue)
                {
                    if (currentDatagridView != null)
                    {
                        // The grid removes its own current row, the same row that was just given
                        // to the controller.
                        currentDatagridView.DeleteRow();
                        SetChartInformationData();
                        IsDirty = true;
                        currentDatagridView.IsDirty = true;
                        currentDatagridView.EnableMenuItems();
                    }
                    enableEditButtons();
                }
            }
            cff = null;
            currentColumns = null;
        }

        #endregion InfoPanelToolBar Events

        #endregion

        #region Private Methods

        /// <summary>
        /// A change of top only moves the panel; the layout is redone only when the width changes,
        /// and it runs in a set order: the chart strip first, because the buttons and filters sit
        /// under its bottom edge, then the buttons, because SetFiltersBounds uses their left edge
        /// as its width.
        /// </summary>
        public override void ResizePanel(int chartWidth, int top)
        {
            // panel positions
            if (Top != top)
            {
                Top = top;
            }

            if (Width != chartWidth)
            {
                // panel positions
                Width = chartWidth;

                // set the right panel picturebox and filename label
                SetPictureBounds();

                // set the right chart information panel bounds
                SetChartInformationBounds();

                // set the right panel chart swatch bounds
                SetSwatchBounds();

                // set the right panel group and column headings bounds
                SetGroupColumnsBounds();

                // set the button panel bounds
                SetButtonsBounds(0);

                // set the filter panel bounds
                SetFiltersBounds();

                // set the height
                Height = panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin + heightMargin;

                // panel order
                panelChartInformation.BringToFront();
                // The chart strip and then the buttons are brought forward, so the buttons end up
                // on top.
                panelButtons.BringToFront();
            }
        }

        public override void ResizePanel(int chartWidth, int top, int spacerLeft)
        {
            // The width and top are handled first, then the headings are placed with the spacer's
            // left edge through the SetGroupColumnsBounds overload that takes it.
            ResizePanel(chartWidth, top);
            SetGroupColumnsBounds(spacerLeft);
        }

        public override void SetPictureBounds()
        {
            // Since InitializePicture clears panelDesignImage, this check chain stops before
            // anything is moved for this view.
            if (pictureBoxDesignImage != null)
            {
                if (pictureBoxDesignImage.Visible)
                {
                    if (panelDesignImage != null)
                    {
                        // The image panel is kept two margins from the right edge and the picture
                        // is centred inside it; for example, a 200 wide panel with a 150 wide
                        // picture puts the picture at 25.
                        panelDesignImage.Left = Width - panelDesignImage.Width - (widthMargin * 2);
                        pictureBoxDesignImage.Left = (panelDesignImage.Width - pictureBoxDesignImage.Width) / 2;
                        panelDesignImage.Refresh();
                    }
                }
            }
        }

        public override void SetChartInformationBounds()
        {
            if (panelChartInformation != null)
            {
                // panel chart information bounds
                if (panelChartInformation.Top != panelToolBarHeight + heightMargin)
                    panelChartInformation.Top = panelToolBarHeight + heightMargin;
                // Each property is written only when it differs, which avoids needless layout and
                // repaint work on every resize.
                if (panelChartInformation.Width != Width - panelChartInformation.Left - widthMargin)
                    panelChartInformation.Width = Width - panelChartInformation.Left - widthMargin;
                int intTotalHeight = GetHeightOfPanelControls(panelChartInformation);
                // The height is the controls' height plus five margins, one above and four below;
                // for example, with a margin of 4 and 60 pixels of controls it is 4 + 60 + 16 =
                // 80.
                if (panelChartInformation.Height != heightMargin + intTotalHeight + (heightMargin * 4))
                    panelChartInformation.Height = heightMargin + intTotalHeight + (heightMargin * 4);

                // chart title bounds
                if (labelChartTitle.Width != panelChartInformation.Width - labelChartTitle.Left - widthMargin)
                    labelChartTitle.Width = panelChartInformation.Width - labelChartTitle.Left - widthMargin;
                labelChartTitle.BringToFront();

                // The data label stops two margins short of the strip's right edge.
                if (labelChartInformationData.Width !=
                    panelChartInformation.Width - labelChartInformationData.Left - (widthMargin * 2))
                    labelChartInformationData.Width = panelChartInformation.Width
                        - labelChartInformationData.Left - (widthMargin * 2);

                // divider line bounds
                if (panelLine.Top != labelChartTitle.Top + labelChartTitle.Height + (heightMargin * 4))
                    panelLine.Top = labelChartTitle.Top + labelChartTitle.Height + (heightMargin * 4);
                // The divider moves to four margins under the title here, while
                // InitializeChartTitle placed it one margin under.
                if (panelLine.Width != panelChartInformation.Width - panelLine.Left - widthMargin)
                    panelLine.Width = panelChartInformation.Width - panelLine.Left - widthMargin;
                panelLine.BringToFront();
                panelChartInformation.BringToFront();
            }
        }

        public override void SetChartInformationDataBounds()
        {
            // The information text is always empty in this view.
            string strInformationData = "";

            // chart title text
            labelChartTitle.Text = "Columns";
            Text = "Columns";
            if (Parent != null)
            {
                // The fixed "Columns" caption is also pushed to the hosting control when there is
                // one.
                Parent.Text = "Columns";
            }
            labelChartInformationData.Text = strInformationData;

            labelChartTitle.BringToFront();
            labelChartInformationData.BringToFront();
            // The controller is used here without a null check, unlike in the event handlers.
            infoPanelController.SetStatusBar();
        }

        public override void SetChartInformationData()
        {
        }

        public override void SetFiltersBounds()
        {
            // The filter panel stretches from the left side up to the button panel, so it must run
            // after SetButtonsBounds has placed the buttons.
            panelFilteringObjects.Top = panelChartInformation.Top + panelChartInformation.Height + heightMargin;
            panelFilteringObjects.Size = new System.Drawing.Size(panelButtons.Left, 40);
            panelFilteringObjects.BringToFront();

            // show the filter panel
            panelFilteringObjects.Visible = true;

            // hide the show deleted checkbox
            checkBoxShowDeleted.Visible = false;

            // set position of combobox
            comboBox.Location = new System.Drawing.Point(labelComboBox.Left + labelComboBox.Width, (panelFilteringObjects.Height / 2) - (labelComboBox.Height / 2));
            // With a 40 pixel panel and a 23 pixel label, the combo box top is 20 - 11 = 9, and
            // its width stops one margin before the panel's right edge.
            comboBox.Size = new System.Drawing.Size(panelFilteringObjects.Width - comboBox.Left - widthMargin, 23);
        }

        public override void SetGroupColumnsBounds()
        {
            // group column headings bounds
            if (panelGroupColumnHeadings.Top != panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin)
            {
                // The headings stay directly under the filter panel and span the full width,
                // though InitializeGroupHeadings gave them a height of zero.
                panelGroupColumnHeadings.Top = panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin;
            }

            if (panelGroupColumnHeadings.Width != Width)
            {
                panelGroupColumnHeadings.Width = Width;
            }
            panelGroupColumnHeadings.BringToFront();
        }

        public override void SetButtonsBounds(int intLeft)
        {
            // width
            if (panelButtons.Width != widthMargin + buttonAdd.Width + widthMargin + buttonEdit.Width + widthMargin + buttonDelete.Width + widthMargin)
                panelButtons.Width = widthMargin + buttonAdd.Width + widthMargin + buttonEdit.Width + widthMargin + buttonDelete.Width + widthMargin;

            // set left: against the right edge, so the chart type filter keeps the space before it
            if (panelButtons.Left != Width - panelButtons.Width - widthMargin)
                panelButtons.Left = Width - panelButtons.Width - widthMargin;

            // set top
            if (panelButtons.Top != panelChartInformation.Top + panelChartInformation.Height + heightMargin)
                panelButtons.Top = panelChartInformation.Top + panelChartInformation.Height + heightMargin;

            // set the buttons
            if (buttonDelete != null)
            {
                if (buttonDelete.Visible)
                {
                    // Mode 0 fills from the right with one margin; for example, in a 241 wide
                    // panel with 75 wide buttons and a margin of 4, Delete goes at 162, Edit at 83
                    // and Add at 4.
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
                        // Mode 1 does the same but keeps two margins to the right of Delete,
                        // moving every button one margin further left.
                        intLeft = panelButtons.Width - (widthMargin * 2) - buttonDelete.Width;
                        buttonDelete.Location = new System.Drawing.Point(intLeft, 8);
                        intLeft = intLeft - widthMargin - buttonEdit.Width;
                        buttonEdit.Location = new System.Drawing.Point(intLeft, 8);
                        intLeft = intLeft - widthMargin - buttonAdd.Width;
                        buttonAdd.Location = new System.Drawing.Point(intLeft, 8);
                    }
                    else
                    {
                        // Any other value is taken as Add's left edge, and the buttons are then
                        // laid out left to right, one margin apart.
                        buttonAdd.Location = new System.Drawing.Point(intLeft, 8);
                        intLeft = intLeft + buttonAdd.Width + widthMargin;
                        buttonEdit.Location = new System.Drawing.Point(intLeft, 8);
                        intLeft = intLeft + buttonEdit.Width + widthMargin;
                        buttonDelete.Location = new System.Drawing.Point(intLeft, 8);
                    }
                }
            }

            // height
            int intTotalHeight = GetHeightOfPanelControls(panelButtons);
            // The panel's height is whatever GetHeightOfPanelControls reports for its controls,
            // plus four margins.
            if (panelButtons.Height != heightMargin + intTotalHeight + heightMargin + heightMargin + heightMargin)
                panelButtons.Height = heightMargin + intTotalHeight + heightMargin + heightMargin + heightMargin;

            // bring buttons to front
            panelButtons.BringToFront();
        }

        public override void enableEditButtons()
        {
            // In this view the buttons do not depend on the selection, so all three are always
            // enabled.
            buttonAdd.Enabled = true;
            buttonEdit.Enabled = true;
            buttonDelete.Enabled = true;
        }

        /// <summary>
        /// The module sets the buttons through this when the chart opens or a row is clicked.
        /// </summary>
        public override void EnableEditButtons()
        {
            enableEditButtons();
        }

        public override void SetStatusBar()
        {
            string strSwatch = "Columns";
            // The status bar is always shown the fixed label "Columns", whatever chart type is
            // picked.
            suiteStatusBar.UpdateCurrentParentPanel(strSwatch);
        }

        #endregion

        public override void EnableMenuItems_Tools()
        {
            // The system table menu items are set first, then the file and development items
            // below.
            EnableMenuItems_Tools_SystemTables();
            bool blnFileMenu = false;
            bool blnFileNew = false;
            bool blnFileClose = false;
            bool blnFileOpen = false;
            bool blnFileOpenFromPlllnFileMenu = false;
            bool blnFileExit = false;
            bool blnDevelopment = false;
            bool blnDevelopmentNew = false;
            // The file menu entries, the development heading and New stay off, while Add, Edit,
            // Delete, Undelete, Approve and Save As Layout are on.
            bool blnDevelopmentAdd = true;
            bool blnDevelopmentEdit = true;
            bool blnDevelopmentDelete = true;
            bool blnDevelopmentUndelete = true;
            bool blnDevelopmentApprove = true;
            bool blnDevelopmentSaveAsLayout = true;
            if (currentModule != null)
            {
                // The flags are passed by position, so their order has to match the module's
                // parameter list.
                currentModule.EnableMenuItems_Tools(blnFileMenu
                    , blnFileNew
                    , blnFileClose
                    , blnFileOpen
                    , blnFileOpenFromPlllnFileMenu
                    , blnFileExit
                    , blnDevelopment
                    , blnDevelopmentNew
                    , blnDevelopmentAdd
                    , blnDevelopmentEdit
                    , blnDevelopmentDelete
                    , blnDevelopmentUndelete
                    , blnDevelopmentApprove
                    , blnDevelopmentSaveAsLayout);
            }
        }

        public override void SetDirtyFlags(bool isdirty)
        {
            // The grid is marked dirty only when there is one.
            IsDirty = true;
            if (currentDatagridView != null)
            {
                currentDatagridView.IsDirty = true;
            }
        }
    }
}
