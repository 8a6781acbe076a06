/*
 * Shows brand records from a grid in an info panel that sits above it, with a title, a
 * manufacturer filter combo, and Add, Edit and Delete buttons. The constructor stores the status
 * bar, grid, module and toolbar panel in fields of the base view, and builds a brand controller
 * that does the data work. The Initialize methods must run in order (chart information, filters,
 * buttons, group headings), because each panel is placed against the bottom or right edge of the
 * one before it. Add and Edit open a modal dialog and turn its combo choices into category item
 * IDs through the controller. On success they mark the panel and grid dirty, refresh the grid
 * selection and open charts, and re-check the buttons. ResizePanel lays the same controls out
 * again when the chart width changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using QuanoLix.easySuite;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyThreads;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ImageViewerView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView {
    /// <summary>
    /// Info panel for brands; most fields and helpers it uses (comboBox, currentDatagridView,
    /// margins, Set*Bounds) come from the base view.
    /// </summary>
    public class BrandInfoPanelView : IInfoPanelView {
        private const string MODULENAME = "BrandInfoPanelView.cs";

        /// <summary>
        /// InitializeComponent runs first so the designer controls exist before anything touches
        /// them; the controller gets the same status bar, grid and module, so the view and
        /// controller act on one grid.
        /// </summary>
        public BrandInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule, Panel parenttoolbarpanel) {
            InitializeComponent();

            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModule = currentmodule;
            parentToolBarPanel = parenttoolbarpanel;
            infoPanelController = new BrandInfoPanelController(suitestatusbar, currentdatagrid, currentModule);
        }

        /// <summary>
        /// The info panel is placed just below the toolbar and given the whole view height. The
        /// title comes first because the underline is placed from the title's bottom, and the data
        /// label from the underline's bottom.
        /// </summary>
        public override void InitializeChartInformation() {
            // initialize the panels
            panelChartInformation.Location = new Point(2, panelToolBarHeight + heightMargin);
            panelChartInformation.Size = new Size(this.Width - (widthMargin * 2), this.Height);            

            // initialize the label for the title of the chart
            InitializeChartTitle();

            // initialize the label for the information of the chart
            InitializeInformationLabel();

            // initialize the label for the data of the chart
            InitializeInformationData();

            // bring the information panel to the front
            panelChartInformation.BringToFront();
        }

        /// <summary>
        /// The Manufacturers instance only supplies column names. The manufacturer name set here
        /// from currentDataRow is later replaced with "Brands" by SetChartInformationDataBounds,
        /// which InitializeInformationData calls.
        /// </summary>
        public override void InitializeChartTitle() {
            Manufacturers manufacturers = new Manufacturers();

            labelChartTitle.Visible = true;
            labelChartTitle.Location = new Point(widthMargin, heightMargin);
            labelChartTitle.Size = new Size(this.Width - labelChartTitle.Left - widthMargin, 23);
            if (currentDataRow != null) {
                labelChartTitle.Text = currentDataRow[manufacturers.FIELD_MANUFACTURERNAME].ToString();
            }
            labelChartTitle.BringToFront();

            panelLine.Visible = true;
            // Worked example with a margin of 5: the title top is 5 and its height is 23, so the
            // 4-pixel line starts at 5 + 23 + 5 = 33.
            panelLine.Location = new Point(widthMargin, labelChartTitle.Top + labelChartTitle.Height + heightMargin);
            panelLine.Size = new Size(this.Width - panelLine.Left - widthMargin, 4);
            panelLine.BringToFront();

            manufacturers = null;
        }


        /// <summary>
        /// Left empty for brands; labelChartInformationTitles keeps its designer bounds, and the
        /// data label below is still positioned from them.
        /// </summary>
        public override void InitializeInformationLabel() {

        }

        public override void InitializeInformationData() {
            labelChartInformationData.Visible = true;
            // The data label starts one margin to the right of the titles label and one margin
            // below the line, and its height runs down to the bottom of the view.
            labelChartInformationData.Location = new Point(labelChartInformationTitles.Left + labelChartInformationTitles.Width + widthMargin, panelLine.Top + panelLine.Height + heightMargin);
            labelChartInformationData.Size = new Size(panelLine.Width - labelChartInformationData.Left - widthMargin, this.Height - labelChartInformationData.Top);
            // Fills the title, captions, data text and status bar once the label has its bounds.
            SetChartInformationDataBounds();
        }

        public override void InitializePicture() {
            // Brands have no design image panel, so the reference is cleared.
            panelDesignImage = null;
        }

        public override void InitializeFilters() {
            panelFilteringObjects.Location = new Point(2, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            // Half the view width: with a view 805 wide and a margin of 5, the panel is (805 - 5)
            // / 2 = 400 wide.
            panelFilteringObjects.Size = new Size((this.Width - widthMargin)/2, 40);

            labelComboBox.Size = new Size(75, 23);
            // Integer arithmetic centres the label roughly: panel height 40 and label height 23
            // give 20 - 7 = 13.
            labelComboBox.Location = new Point(2, panelFilteringObjects.Height/2 - (labelComboBox.Height/3));
            labelComboBox.Text = "Manufacturer:";
            labelComboBox.Visible = true;

            // The combo starts at the label's right edge and stretches to the panel's right edge.
            comboBox.Location = new Point(labelComboBox.Left + labelComboBox.Width, heightMargin);
            comboBox.Size = new Size(panelFilteringObjects.Width - comboBox.Left, 23);            
            comboBox.Visible = true;
            comboBox.BringToFront();

            panelFilteringObjects.Visible = true;
        }

        public override void InitializeButtons() {
            // The buttons panel sits on the same row as the filter panel, one margin to its right,
            // and takes the other half of the width.
            panelButtons.Location = new Point(panelFilteringObjects.Left + panelFilteringObjects.Width + widthMargin, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            panelButtons.Size = new Size((this.Width - (widthMargin * 2)) / 2, 40);

            // The buttons are right-aligned from the delete button leftwards: panel width 400,
            // margin 5 and buttons 75 wide give delete at 315, edit at 235 and add at 155.
            buttonDelete.Location = new Point(panelButtons.Width - (widthMargin * 2) - buttonDelete.Width, heightMargin);
            buttonEdit.Location = new Point(buttonDelete.Left - widthMargin - buttonEdit.Width, 
                heightMargin);
            buttonAdd.Location = new Point(buttonEdit.Left - widthMargin - buttonAdd.Width, 
                heightMargin);
            buttonAdd.Visible = true;
            buttonEdit.Visible = true;
            buttonDelete.Visible = true;

            // Buttons are made visible first and then enabled or disabled according to how many
            // rows the grid shows.
            EnableEditButtons();
            panelButtons.BringToFront();
        }

        public override void InitializeGroupHeadings() {
            // All widths are zero, so the heading panels collapse; the spacer and match panels are
            // still chained from the source panel's right edge.
            int wIdth = 0;
            int wIdth2 = 0;
            int wIdth3 = 0;

            panelGroupColumnHeadings.Location = new Point(2, panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin);
            panelGroupColumnHeadings.Size = new Size(0, 0);

            panelSource.Size = new Size(0, 0);
            panelSource.Location = new Point(0, 0);

            panelSpacer.Size = new Size(wIdth3, wIdth);
            panelSpacer.Location = new Point(panelSource.Left + panelSource.Width, heightMargin);

            panelMatch.Size = new Size(wIdth2, wIdth);
            panelMatch.Location = new Point(panelSpacer.Left + panelSpacer.Width, heightMargin);
            
            panelGroupColumnHeadings.BringToFront();
        }

        /// <summary>
        /// Fills the manufacturer combo from parentDataTable, sorts it, and selects the first
        /// entry.
        /// </summary>
        public override void LoadComboBox() {
            // clear existing items
            while (comboBox.Items.Count > 0) {
                comboBox.Items.Remove(comboBox.Items[0]);
            }

            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
            Manufacturers manufacturers = new Manufacturers();

            // retrieve new data
            if (parentDataTable == null) {
                if (infoPanelController != null) {
                    infoPanelController.InitializeData();
                }
            }
            
            // DataTable.Select expression: Convert normalises the column types, rows with ID 0 are
            // left out, and so are rows flagged as deleted.
            string queryString = "Convert(" + manufacturers.FIELD_MANUFACTURERID + ", 'System.Int32') <> 0 " +
                " and Convert(" + manufacturers.FIELD_MANUFACTURERISDELETED + ", 'System.Boolean') = false";
            if (parentDataTable != null) {
                DataRow[] foundRows = parentDataTable.Select(queryString);
                foreach (DataRow row in foundRows) {
                    comboBox.Items.Add(commonFormatFunctions.FormatStringForDisplay(row[manufacturers.FIELD_MANUFACTURERNAME].ToString()));
                }
            }

            // Sorting is switched on after the items are added, so index 0 is the alphabetically
            // first manufacturer, and the selection handler is then run directly for it.
            comboBox.Sorted = true;
            if (comboBox.Items.Count > 0) {
                comboBox.SelectedIndex = 0;
                comboBox_SelectedIndexChanged(new Object(), new EventArgs());
            }
            
            comboBox.Visible = true;

            commonFormatFunctions = null;
            manufacturers = null;
        }

        /// <summary>
        /// Reloads the combo but keeps the user's choice, matching it by its display text rather
        /// than by index.
        /// </summary>
        public override void ReloadComboBox() {
            string selectedItem = null;
            if (comboBox != null) {
                if (comboBox.SelectedItem != null) {
                    selectedItem = comboBox.SelectedItem.ToString();
                }
            }
            
            LoadComboBox(true);

            if (comboBox != null) {
                // The saved text is restored, or null if nothing was selected, and the handler is
                // run again so dependent state follows the restored choice.
                comboBox.SelectedItem = selectedItem;
                comboBox_SelectedIndexChanged(new Object(), new EventArgs());
            }
        }

        /// <summary>
        /// Reapplies the grid filter for currentID with the show-deleted flag taken from the check
        /// box.
        /// </summary>
        public override void checkBoxShowDeleted_CheckedChanged(Object sender, EventArgs e) {
            // reapply the filter
            if (currentDatagridView != null) {
                currentDatagridView.ApplyFilter(currentID, checkBoxShowDeleted.Checked);
            }
        }

        public override void buttonAdd_Click(Object sender, EventArgs e) {
            DataRow newRow = null;
            if (currentDatagridView != null) {
                if (currentDatagridView.dataTable != null) {
                    // NewRow gives a row with the table's schema that is not yet in the table; the
                    // dialog fills it.
                    newRow = currentDatagridView.dataTable.NewRow();
                }
            }

            // create a new add edit item and pass the row for data to be filled in
            using (addEditItem = new BrandAddEditItemView(newRow, "Add", 0, mdiParent, currentModule)) {
                // if the add edit form gets an OK message
                if (addEditItem.ShowDialog(this) == DialogResult.OK) {
                    // store success in the value
                    bool success = false;

                    if (infoPanelController != null) {
                        // Each ID takes two lookups: first the category by its key, then the item
                        // in that category by the text chosen in the dialog's combo.
                        int threadTypeID = infoPanelController.GetCategoryItemID(infoPanelController.GetCategoryID("THREADTYPE"), addEditItem.comboBoxBrandType.SelectedItem.ToString());
                        int threadWeightID = infoPanelController.GetCategoryItemID(infoPanelController.GetCategoryID("THREADWEIGHT"), addEditItem.comboBoxBrandWeight.SelectedItem.ToString());
                        int threadSpoolID = infoPanelController.GetCategoryItemID(infoPanelController.GetCategoryID("THREADSPOOL"), addEditItem.comboBoxBrandSpoolSize.SelectedItem.ToString());
                        // The grid lets go of its view while the brand comes in and is bound to it
                        // again after: under Mono a grid bound to an empty view that gets a row
                        // ended in IndexOutOfRange at the Select below.
                        currentDatagridView.SetDataBinding(null, "");
                        success = infoPanelController.Add(currentID, addEditItem.textBoxName.Text, addEditItem.textBoxDisplayName.Text, threadTypeID, threadWeightID, threadSpoolID, addEditItem.textBoxDescription.Text, addEditItem.checkBoxIsIncluded.Checked); 
                        currentDatagridView.SetDataBinding(currentDatagridView.CurrentDataView, "");
                    }
                    if (success) {
                        IsDirty = true;

                        if (currentDatagridView != null) {
                            currentDatagridView.IsDirty = true;
                            currentDatagridView.UnselectAllRows();
                            if (currentDatagridView.CurrentDataView != null) {
                                // Assumes the added brand appears last in the view: with 5 rows
                                // before the add, the count becomes 6 and index 5 is made current,
                                // selected and scrolled to.
                                currentDatagridView.SetCurrentRow(currentDatagridView.CurrentDataView.Count - 1);
                                currentDatagridView.Select(currentDatagridView.CurrentDataView.Count - 1);
                                currentDatagridView.ScrollToRow(currentDatagridView.CurrentDataView.Count - 1);
                            }
                            if (currentDatagridView.currentModule != null) {
                                // Open charts of the current chart type are told that unsaved data
                                // now exists.
                                currentDatagridView.currentModule.UpdateUnsavedDataInOpenCharts(currentDatagridView.CurrentChartTypeID);
                            }
                            currentDatagridView.EnableMenuItems();
                        }

                        EnableEditButtons();
                    }
                }
            }

            // The using block has already disposed the dialog, and the field is cleared so it does
            // not keep pointing at the disposed form.
            addEditItem = null;
        }

        /// <summary>
        /// Edit needs a current grid row; the brand ID is read from that row for the dialog and
        /// again for the controller call.
        /// </summary>
        public override void buttonEdit_Click(Object sender, EventArgs e) {
            Brands brands = new Brands();

            if (currentDatagridView != null) {
                if (currentDatagridView.CurrentDataRow != null) {
                    // create a new add edit item and pass the row for data to be filled in
                    using (addEditItem = new BrandAddEditItemView(
                        currentDatagridView.CurrentDataRow, "Edit", 
                        Convert.ToInt32(currentDatagridView.CurrentDataRow[brands.FIELD_BRANDID].ToString()),
                        mdiParent, currentModule)) {
                        
                        // if the add edit form gets an OK message
                        if (addEditItem.ShowDialog(this) == DialogResult.OK) {
                            // store success in the value
                            bool success = false;

                            if (infoPanelController != null) {
                                int threadTypeID = infoPanelController.GetCategoryItemID(infoPanelController.GetCategoryID("THREADTYPE"), addEditItem.comboBoxBrandType.SelectedItem.ToString());
                                int threadWeightID = infoPanelController.GetCategoryItemID(infoPanelController.GetCategoryID("THREADWEIGHT"), addEditItem.comboBoxBrandWeight.SelectedItem.ToString());
                                int threadSpoolID = infoPanelController.GetCategoryItemID(infoPanelController.GetCategoryID("THREADSPOOL"), addEditItem.comboBoxBrandSpoolSize.SelectedItem.ToString());
                                int brandID = Convert.ToInt32(currentDatagridView.CurrentDataRow[brands.FIELD_BRANDID].ToString());
                                success = infoPanelController.Edit(brandID, currentID, addEditItem.textBoxName.Text, addEditItem.textBoxDisplayName.Text, threadTypeID, threadWeightID, threadSpoolID, addEditItem.textBoxDescription.Text, addEditItem.checkBoxIsIncluded.Checked);
                            }

                            // set the chart information labels
                            SetChartInformationData();
                            SetChartInformationDataBounds();

                            if (success) {
                                IsDirty = true;
                                currentDatagridView.IsDirty = true;
                                if (currentDatagridView.currentModule != null) {
                                    currentDatagridView.currentModule.UpdateUnsavedDataInOpenCharts(currentDatagridView.CurrentChartTypeID);
                                }
                                currentDatagridView.EnableMenuItems();

                                EnableEditButtons();
                            }
                        }
                    }
                }
            }

            brands = null;
            addEditItem = null;
        }

        /// <param name="chartWidth"></param>
        /// <param name="top"></param>
        public override void ResizePanel(int chartWidth, int top) {
            // The panel is always pinned just under the toolbar, but the full re-layout runs only
            // when the width actually changes.
            if (parentToolBarPanel != null) {
                if (this.Top != parentToolBarPanel.Height) this.Top = parentToolBarPanel.Height;
            }
            if (this.Width != chartWidth) {
                this.Width = chartWidth;

                // Set the bounds of the picture
                SetPictureBounds();

                // Set the bounds of the information panel
                SetChartInformationBounds();

                // Set the bounds of the swatch
                SetSwatchBounds();

                // Set the bounds of the group and column headings
                SetGroupColumnsBounds();

                // Set the bounds of the buttons
                SetButtonsBounds(0);

                // Set the bounds of the filters
                SetFiltersBounds();

                // Set the height of the view
                this.Height = panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin + heightMargin;

                // The info and buttons panels are raised last so they stay above the other panels
                // after the re-layout.
                panelChartInformation.BringToFront();
                panelButtons.BringToFront();
            }
        }

        /// <param name="chartWidth"></param>
        /// <param name="top"></param>
        /// <param name="spacerLeft"></param>
        public override void ResizePanel(int chartWidth, int top, int spacerLeft) {
            // Runs the normal resize, then lines the heading panels up with the spacer position
            // passed in.
            ResizePanel(chartWidth, top);
            SetGroupColumnsBounds(spacerLeft);
        }

        /// <summary>
        /// Sets fixed "Brands" captions on the title, the view and its parent container, clears the
        /// data text, and refreshes the status bar.
        /// </summary>
        public override void SetChartInformationDataBounds() {
            string informationData = "";


            labelChartTitle.Text = "Brands";

            this.Text = "Brands";
            if (this.Parent != null) {
                this.Parent.Text = "Brands";
            }

            labelChartInformationData.Text = informationData;

            // set the image of the brand
            SetImage("");

            labelChartTitle.BringToFront();
            labelChartInformationData.BringToFront();

            SetStatusBar();
        }

        public override void SetChartInformationData() {
        }


        public override void SetFiltersBounds() {
            // Here the filter panel is moved below the buttons panel, unlike InitializeFilters,
            // which places it beside them; each property is assigned only when it differs.
            if (panelFilteringObjects.Top != panelButtons.Top + panelButtons.Height + heightMargin) panelFilteringObjects.Top = panelButtons.Top + panelButtons.Height + heightMargin;
            if (panelFilteringObjects.Left != heightMargin) panelFilteringObjects.Left = heightMargin;
            if (panelFilteringObjects.Width != this.Width - panelFilteringObjects.Left - widthMargin) panelFilteringObjects.Width = this.Width - panelFilteringObjects.Left - widthMargin;

            // The check box is right-aligned inside the panel: panel width 600, box width 100 and
            // margin 5 give a left of 495.
            if (checkBoxShowDeleted.Left != panelFilteringObjects.Width - checkBoxShowDeleted.Width - widthMargin) checkBoxShowDeleted.Left = (panelFilteringObjects.Width - checkBoxShowDeleted.Width - widthMargin);
            checkBoxShowDeleted.Visible = true;
            checkBoxShowDeleted.BringToFront();

            if (labelComboBox.Top != heightMargin * 2) labelComboBox.Top = heightMargin * 2;
            if (labelComboBox.Left != heightMargin) labelComboBox.Left = heightMargin;
            labelComboBox.Visible = true;
            labelComboBox.BringToFront();

            if (comboBox.Top != heightMargin) comboBox.Top = heightMargin;
            if (comboBox.Left != labelComboBox.Left + labelComboBox.Width + widthMargin) comboBox.Left = (labelComboBox.Left + labelComboBox.Width + widthMargin);
            // The combo fills the gap between the label and the check box: a label at 5 with width
            // 75 gives a combo left of 85, and a width of 495 - 5 - 85 = 405.
            if (comboBox.Width != (checkBoxShowDeleted.Left - widthMargin - comboBox.Left)) comboBox.Width = (checkBoxShowDeleted.Left - widthMargin - comboBox.Left);
            
            int height = GetHeightOfPanelControls(panelFilteringObjects);
            // The panel height is the height of its controls plus one margin above and one below.
            if (panelFilteringObjects.Height != heightMargin + height + heightMargin) panelFilteringObjects.Height = heightMargin + height + heightMargin;

            panelFilteringObjects.BringToFront();
            panelFilteringObjects.Visible = true;
        }


        /// <summary>
        /// Add is always available, while Edit and Delete need at least one row in the grid's
        /// current view.
        /// </summary>
        public override void EnableEditButtons() {
            buttonAdd.Enabled = true;
            buttonEdit.Enabled = false;
            buttonDelete.Enabled = false;

            if (currentDatagridView != null) {
                if (currentDatagridView.CurrentDataView != null) {
                    if (currentDatagridView.CurrentDataView.Count > 0) {
                        buttonEdit.Enabled = true;
                        buttonDelete.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Nothing is written here; brand changes go through the controller when Add or Edit
        /// succeeds.
        /// </summary>
        public override Boolean Save() {
            return true;
        }

        public override void SetStatusBar() {
            string statusString = "";

            if (comboBox != null) {
                if (comboBox.SelectedItem != null) {
                    statusString = comboBox.SelectedItem.ToString();
                }
            }
            if (currentDatagridView != null) {
                if (currentDatagridView.CurrentDataView != null) {
                    // For example, with "Sample" selected and 12 rows in view this gives "Sample -
                    // 12 Brands"; with no selection it gives " - 12 Brands".
                    statusString = statusString + " - " + currentDatagridView.CurrentDataView.Count + " Brands";
                }
            }
            SetStatusBar(statusString);
        }
    }
}
