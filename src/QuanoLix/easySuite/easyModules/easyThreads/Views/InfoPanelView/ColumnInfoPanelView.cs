using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ImageViewerView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView
{
    public class ColumnInfoPanelView : IInfoPanelView
    {
        private const string MODULENAME = "ColumnInfoPanelView.cs";

        public ColumnInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule, Panel parenttoolbarpanel)
        {
            InitializeComponent();
            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModule = currentmodule;
            parentToolBarPanel = parenttoolbarpanel;
            infoPanelController = new ColumnInfoPanelController(suitestatusbar, currentdatagrid, currentModule);
        }

        // Initializes the Information Panel
        public override void InitializeChartInformation()
        {
            // Panel Location That Holds Grid Type Title, Agency, Letter and Project information.
            panelChartInformation.Location = new Point(2, panelToolBarHeight + heightMargin);
            // The information panel starts below the tool bar plus one margin and is as tall as
            // the whole control; later sections are placed from its bottom edge.
            panelChartInformation.Size = new Size(this.Width - widthMargin * 2, this.Height);
            InitializeChartTitle();
            InitializeInformationLabel();
            InitializeInformationData();
            panelChartInformation.BringToFront();
        }

        // Initializes the Chart Title in the Selected Information InfoPanel
        public override void InitializeChartTitle()
        {
            ChartTypes _chartypes = new ChartTypes();
            labelChartTitle.Visible = true;
            labelChartTitle.Location = new Point(widthMargin, heightMargin);
            labelChartTitle.Size = new Size(this.Width - labelChartTitle.Left - widthMargin, 23);
            if (currentDataRow != null)
            {
                labelChartTitle.Text = currentDataRow[_chartypes.FIELD_CHARTTYPENAME].ToString();
            }
            labelChartTitle.BringToFront();
            panelLine.Visible = true;
            panelLine.Location = new Point(widthMargin, labelChartTitle.Top + labelChartTitle.Height + heightMargin);
            panelLine.Size = new Size(this.Width - panelLine.Left - widthMargin, 4);
            panelLine.BringToFront();
            _chartypes = null;
        }

        // Abstract Functions
        // Initializes the Labels with the Column Names in the Selected Information InfoPanel
        public override void InitializeInformationLabel() 
        {
        }
        // Initializes the Rows with the Column Values in the Selected Information InfoPanel
        public override void InitializeInformationData()
        {
            labelChartInformationData.Visible = true;
            // The data label sits to the right of the titles label and below the divider line, so
            // InitializeChartTitle must run first to place panelLine.
            labelChartInformationData.Location = new Point(labelChartInformationTitles.Left + labelChartInformationTitles.Width + widthMargin, panelLine.Top + panelLine.Height + heightMargin);
            labelChartInformationData.Size = new Size(panelLine.Width - labelChartInformationData.Left - widthMargin, this.Height - labelChartInformationData.Top);
            SetChartInformationDataBounds();
        }

        // Initialize the Picture 
        public override void InitializePicture()
        {
            panelDesignImage = null;
        }

        // Initializes all fo the Filters dataGridView Button and Levels ComboBoxes
        public override void InitializeFilters()
        {
            panelFilteringObjects.Location = new Point(2, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            // The filter panel takes half the width and the button panel in InitializeButtons
            // takes the other half next to it, so the filters must be placed before the buttons.
            panelFilteringObjects.Size = new Size((this.Width - widthMargin) / 2, 40);
            labelComboBox.Size = new Size(75, 23);
            labelComboBox.Location = new Point(2, panelFilteringObjects.Height / 2 - labelComboBox.Height / 3);
            labelComboBox.Text = "Chart Type:";
            labelComboBox.Visible = true;
            comboBox.Location = new Point(labelComboBox.Left + labelComboBox.Width, heightMargin);
            comboBox.Size = new Size(panelFilteringObjects.Width - comboBox.Left, 23);
            comboBox.Visible = true;
            comboBox.BringToFront();
            panelFilteringObjects.Visible = true;
        }

        // Initializes the Buttons on the Panel
        public override void InitializeButtons()
        {
            panelButtons.Location = new Point(panelFilteringObjects.Left + panelFilteringObjects.Width + widthMargin, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            panelButtons.Size = new Size((this.Width - widthMargin * 2) / 2, 40);
            // The buttons are placed from right to left, each one margin to the left of the
            // previous one, so Delete sets the right edge of the row.
            buttonDelete.Location = new Point(panelButtons.Width - widthMargin * 2 - buttonDelete.Width, heightMargin);
            buttonEdit.Location = new Point(buttonDelete.Left - widthMargin - buttonEdit.Width, heightMargin);
            buttonAdd.Location = new Point(buttonEdit.Left - widthMargin - buttonAdd.Width, heightMargin);
            buttonAdd.Visible = true;
            buttonEdit.Visible = true;
            buttonDelete.Visible = true;
            EnableEditButtons();
            panelButtons.BringToFront();
        }

        // This function sets the Group Column Headings at the bottom if the Screen above the Change History.
        // Sets the Bounds of the Group Columns Heading Controls
        public override void InitializeGroupHeadings()
        {
            int _height = 0;
            int _matchesWidth = 0;
            int _spacerWidth = 0;
            panelGroupColumnHeadings.Location = new Point(2, panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin);
            // The group heading panels are kept at zero size because this view shows no group
            // headings.
            panelGroupColumnHeadings.Size = new Size(0, 0);
            panelSource.Size = new Size(0, 0);
            panelSource.Location = new Point(0, 0);
            panelSpacer.Size = new Size(_spacerWidth, _height);
            panelSpacer.Location = new Point(panelSource.Left + panelSource.Width, heightMargin);
            panelMatch.Size = new Size(_matchesWidth, _height);
            panelMatch.Location = new Point(panelSpacer.Left + panelSpacer.Width, heightMargin);
            panelGroupColumnHeadings.BringToFront();
        }

        // Fills data into the controls comboBox
        public override void LoadComboBox()
        {
            ClearComboBox(comboBox);
            CommonFormatFunctions _comFu = new CommonFormatFunctions();
            ChartTypes _chartypes = new ChartTypes();
            // The chart type table is loaded only once and then reused on later calls, so a reload
            // of the picker does not go back to the store.
            if (parentDataTable == null)
            {
                parentDataTable = _chartypes.Load();
            }
            // The filter converts the id column to Int32 before comparing, so ids stored as
            // strings still compare numerically; rows whose id is 0 are left out of the picker.
            string _filter = "Convert(" + _chartypes.FIELD_CHARTTYPEID + ", 'System.Int32') <> 0 ";
            DataRow[] _rows = parentDataTable.Select(_filter);
            foreach (DataRow row in _rows)
            {
                comboBox.Items.Add(_comFu.FormatStringForDisplay(row[_chartypes.FIELD_CHARTTYPENAME].ToString()));
            }
            // Sorted is set after the items are added, so index 0 below is the first name in
            // alphabetical order rather than the first row returned by the filter.
            comboBox.Sorted = true;
            if (comboBox.Items.Count > 0)
            {
                comboBox.SelectedIndex = 0;
                // Setting SelectedIndex may already raise the event through the control; the
                // handler is also called directly here so the first chart type is applied even
                // when no event fires. It is only called when at least one item exists, so an
                // empty table leaves the picker blank.
                comboBox_SelectedIndexChanged(new object(), new EventArgs());
            }
            comboBox.Visible = true;
            _comFu = null;
            _chartypes = null;
        }

        // Add Button On Click Event. This is where the add button dialog box will be displayed.
        public override void buttonAdd_Click(object sender, EventArgs e)
        {
            DataRow _currentRow = null;
            // Without a grid or a data table the dialog is opened with a null row, so the add
            // dialog must cope with having no row to fill.
            if (currentDatagridView != null && currentDatagridView.dataTable != null)
            {
                _currentRow = currentDatagridView.dataTable.NewRow();
            }
            addEditItem = new ColumnAddEditItemView(_currentRow, "Add", currentModule);
            try
            {
                if (addEditItem.ShowDialog(this) == DialogResult.OK)
                {
                    bool _result = false;
                    if (infoPanelController != null)
                    {
                        string _parent = "";
                        // With no parent picked the parent is passed as an empty string, not null.
                        if (addEditItem.comboBoxParent.SelectedItem != null)
                        {
                            _parent = addEditItem.comboBoxParent.SelectedItem.ToString();
                        } 
                        // The red value from the numeric box is converted to Int32, so a
                        // fractional value is rounded by Convert.ToInt32 using banker's rounding,
                        // for example 2.5 becomes 2 and 3.5 becomes 4.
                        _result = infoPanelController.Add(currentID, addEditItem.textBoxName.Text, addEditItem.textBoxDisplayName.Text, Convert.ToInt32(addEditItem.numericUpDownRed.Value), _parent);
                    }
                    // Grid state, open charts and buttons are only refreshed when the controller
                    // reports success; a failed add leaves everything as it was.
                    if (_result)
                    {
                        IsDirty = true;
                        if (currentDatagridView != null)
                        {
                            currentDatagridView.IsDirty = true;
                            currentDatagridView.UnselectAllRows();
                            if (currentDatagridView.CurrentDataView != null)
                            {
                                // The new row is taken to be the last one in the current view, so
                                // with 10 visible rows index 9 is selected and scrolled to. Under
                                // a sort or filter the added row may sit elsewhere.
                                currentDatagridView.SetCurrentRow(currentDatagridView.CurrentDataView.Count - 1);
                                currentDatagridView.Select(currentDatagridView.CurrentDataView.Count - 1);
                                currentDatagridView.ScrollToRow(currentDatagridView.CurrentDataView.Count - 1);
                            }
                            if (currentDatagridView.currentModule != null)
                            {
                                // Open charts of the same chart type are told about unsaved data
                                // so they show the change before it is saved.
                                currentDatagridView.currentModule.UpdateUnsavedDataInOpenCharts(currentDatagridView.CurrentChartTypeID);
                            }
                            currentDatagridView.EnableMenuItems();
                        }
                        EnableEditButtons();
                    }
                }
            }
            finally
            {
                // The dialog is disposed in finally so its handles are released even if the
                // controller or grid update throws.
                if (addEditItem != null) addEditItem.Dispose();
            }
            addEditItem = null;
        }

        // Edit Button On Click Event. This ia where the edit dialog box will be displayed.
        public override void buttonEdit_Click(object sender, EventArgs e)
        {
            // The edit dialog reads the grid's current row directly, so the grid must exist here
            // even though later lines check it for null.
            addEditItem = new ColumnAddEditItemView(currentDatagridView.CurrentDataRow, "Edit", currentModule);
            try
            {
                if (addEditItem.ShowDialog(this) == DialogResult.OK)
                {
                    Columns col = new Columns();
                    bool success = false;
                    string parent  = "";
                    if (addEditItem.comboBoxParent.SelectedItem != null)
                    {
                        parent = addEditItem.comboBoxParent.SelectedItem.ToString();
                    }
                    if (currentDatagridView != null)
                    {
                        if (currentDatagridView.CurrentDataRow != null)
                        {
                            // The column id is read from the current row as text and parsed, so a
                            // missing or non-numeric id throws a FormatException. The panel is
                            // only marked dirty below when Change returns true.
                            success = col.Change(currentDatagridView.dataTable, Convert.ToInt32(currentDatagridView.CurrentDataRow[col.FIELD_COLUMNID].ToString()), currentID, addEditItem.textBoxName.Text, addEditItem.textBoxDisplayName.Text, Convert.ToInt32(addEditItem.numericUpDownRed.Value), parent);
                        }
                    }
                    // The information text and bounds are refreshed after the change so the panel
                    // shows the edited values.
                    SetChartInformationData();
                    SetChartInformationDataBounds();
                    if (success)
                    {
                        IsDirty = true;
                        if (currentDatagridView != null)
                        {
                            currentDatagridView.IsDirty = true;
                            if (currentDatagridView.currentModule != null)
                            {
                                currentDatagridView.currentModule.UpdateUnsavedDataInOpenCharts(currentDatagridView.CurrentChartTypeID);
                            }
                            currentDatagridView.EnableMenuItems();
                        }
                        EnableEditButtons();
                    }
                    col = null;
                }
            }
            finally
            {
                if (addEditItem != null) addEditItem.Dispose();
            }
            addEditItem = null;
        }

        // Set the height of Panels and Controls This is used FROM the PARENT usercontrol
        public override void ResizePanel(int chartWidth, int top)
        {
            // If the Toltipstrip is displayed then move this user control below it
            if (parentToolBarPanel != null)
            {
                // The panel is placed directly under the parent tool bar so the tool strip never
                // covers it.
                if (this.Top != parentToolBarPanel.Height) this.Top = parentToolBarPanel.Height;
            }
            // Layout is only redone when the width changes; a call with the same width keeps the
            // current bounds and height.
            if (this.Width != chartWidth)
            {
                this.Width = chartWidth;
                SetPictureBounds();
                SetChartInformationBounds();
                SetSwatchBounds();
                SetGroupColumnsBounds();
                SetButtonsBounds(0);
                SetFiltersBounds();
                // The panel height ends at the filter row plus two margins, so the filter bounds
                // must be set before this line.
                this.Height = panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin + heightMargin;
                panelChartInformation.BringToFront();
                panelButtons.BringToFront();
            }
        }

        // Set the height of Panels and Controls This is used FROM the PARENT usercontrol
        // This is to be used from the datagridview control to resize the infopanel.
        public override void ResizePanel(int chartWidth, int top, int spacerLeft)
        {
            // The spacer position is applied after the normal resize, since the plain resize would
            // otherwise overwrite the group column bounds.
            ResizePanel(chartWidth, top);
            SetGroupColumnsBounds(spacerLeft);
        }

        // Sets the Data Controls Bounds that are in a column of 2 which depend on the ChartInformationTitles
        public override void SetChartInformationDataBounds()
        {
            string str = "";
            // The title is always set to Columns here, which replaces any chart type name set from
            // the current row in InitializeChartTitle.
            labelChartTitle.Text = "Columns";
            this.Text = "Columns";
            if (this.Parent != null)
            {
                this.Parent.Text = "Columns";
            }
            labelChartInformationData.Text = str;
            SetImage("");
            labelChartTitle.BringToFront();
            labelChartInformationData.BringToFront();
            SetStatusBar();
        }

        // Sets the Data Controls that are in a column the ChartInformationTitles to the currentrow object.
        // NOTES: The currentDataRow is set by the parent class from the user clicking on one of the info controls.
        public override void SetChartInformationData()
        {
        }

        // Enables or Disables the Database Edit Buttons if the use has edit permission.
        public override void EnableEditButtons()
        {
            buttonAdd.Enabled = true;
            buttonEdit.Enabled = true;
            buttonDelete.Enabled = true;
        }

        // This abstract function sets the status bar
        public override void SetStatusBar()
        {
            string title = "Columns";

            SetStatusBar(title);
        }
    }
}
