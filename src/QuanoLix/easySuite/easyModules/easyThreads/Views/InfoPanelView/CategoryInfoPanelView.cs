/*
 * Shows categories from a grid in an info panel above it, with a title and Add, Edit and Delete
 * buttons but no filter or heading panels. The constructor stores the status bar, grid, module and
 * toolbar panel in base-view fields and builds a category controller for the data work. Initialize
 * methods run in a chain (chart information, filters, buttons, headings), each placed from the
 * previous panel's edges. Add and Edit open a modal dialog, turn the chosen parent name into a
 * category ID through the controller, and call its Add or Edit. On success they mark the panel and
 * grid dirty, refresh the selection and open charts, and reset the buttons. ResizePanel re-lays
 * the controls out when the chart width changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using QuanoLix.easySuite;
using QuanoLix.easySuite.ConfigDAO;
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
    /// Info panel for categories; layout fields and helpers come from the base view.
    /// </summary>
    public class CategoryInfoPanelView : IInfoPanelView {
        private const string MODULENAME = "CategoryInfoPanelView.cs";

        /// <summary>
        /// The controls are created before the fields are set, and the controller shares the same
        /// status bar, grid and module as the view.
        /// </summary>
        public CategoryInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule, Panel parenttoolbarpanel) {
            InitializeComponent();

            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModule = currentmodule;
            parentToolBarPanel = parenttoolbarpanel;
            infoPanelController = new CategoryInfoPanelController(suitestatusbar, currentdatagrid, currentModule);
        }

        /// <summary>
        /// The info panel goes just below the toolbar; the title, underline and data label are then
        /// laid out in that order, since each is placed from the one above.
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
        /// Modules supplies only the column name; the module name shown here is replaced with
        /// "Categories" by SetChartInformationDataBounds through InitializeInformationData.
        /// </summary>
        public override void InitializeChartTitle() {
            Modules modules = new Modules();

            labelChartTitle.Visible = true;
            labelChartTitle.Location = new Point(widthMargin, heightMargin);
            labelChartTitle.Size = new Size(this.Width - labelChartTitle.Left - widthMargin, 23);
            if (currentDataRow != null) {
                labelChartTitle.Text = currentDataRow[modules.FIELD_MODULENAME].ToString();
            }
            labelChartTitle.BringToFront();

            panelLine.Visible = true;
            panelLine.Location = new Point(widthMargin, labelChartTitle.Top + labelChartTitle.Height + heightMargin);
            panelLine.Size = new Size(this.Width - panelLine.Left - widthMargin, 4);
            panelLine.BringToFront();

            modules = null;
        }


        public override void InitializeInformationLabel() {

        }

        /// <summary>
        /// The data label sits right of the titles label and under the line, runs to the view's
        /// bottom, and is then filled with text.
        /// </summary>
        public override void InitializeInformationData() {
            labelChartInformationData.Visible = true;
            labelChartInformationData.Location = new Point(labelChartInformationTitles.Left + labelChartInformationTitles.Width + widthMargin, panelLine.Top + panelLine.Height + heightMargin);
            labelChartInformationData.Size = new Size(panelLine.Width - labelChartInformationData.Left - widthMargin, this.Height - labelChartInformationData.Top);
            SetChartInformationDataBounds();
        }

        /// <summary>
        /// Categories have no design image panel.
        /// </summary>
        public override void InitializePicture() {
            panelDesignImage = null;
        }

        public override void InitializeFilters() {
            panelFilteringObjects.Location = new Point(2, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            // Zero width and hidden: with no filter, the buttons panel that is placed from this
            // panel's right edge starts at 2 plus one margin.
            panelFilteringObjects.Size = new Size(0, 40);

            panelFilteringObjects.Visible = false;
        }

        public override void InitializeButtons() {
            panelButtons.Location = new Point(panelFilteringObjects.Left + panelFilteringObjects.Width + widthMargin, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            panelButtons.Size = new Size((this.Width - (widthMargin * 2)) / 2, 40);

            // The buttons are right-aligned inside the panel: delete first, then edit and add,
            // each one margin further left.
            buttonDelete.Location = new Point(panelButtons.Width - (widthMargin * 2) - buttonDelete.Width, heightMargin);
            buttonEdit.Location = new Point(buttonDelete.Left - widthMargin - buttonEdit.Width,
                heightMargin);
            buttonAdd.Location = new Point(buttonEdit.Left - widthMargin - buttonAdd.Width, 
                heightMargin);
            buttonAdd.Visible = true;
            buttonEdit.Visible = true;
            buttonDelete.Visible = true;

            EnableEditButtons();

            panelButtons.BringToFront();
        }

        /// <summary>
        /// Zero sizes collapse the group and column heading panels while keeping their
        /// left-to-right chain.
        /// </summary>
        public override void InitializeGroupHeadings() {
            #region Group and Column Headings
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
            #endregion
        }

        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void buttonAdd_Click(Object sender, EventArgs e) {
            DataRow newRow = null;
            if (currentDatagridView != null) {
                if (currentDatagridView.dataTable != null) {
                    // A detached row with the table's schema is built for the dialog to fill; it
                    // is not added to the table here.
                    newRow = currentDatagridView.dataTable.NewRow();
                }
            }

            // create a new add edit item and pass the row for data to be filled in
            using (addEditItem = new CategoryAddEditItemView(newRow, "Add", currentModule)) {
                // if the add edit form gets an OK message
                if (addEditItem.ShowDialog(this) == DialogResult.OK) {
                    // store success in the value
                    bool success = false;

                    if (infoPanelController != null) {
                        int categoryParentID = 0;

                        // With no parent chosen, the parent ID stays 0; otherwise the controller
                        // looks up the category ID by the chosen name.
                        if (addEditItem.comboBoxParent.SelectedItem != null) {
                            categoryParentID = infoPanelController.GetCategoryID(addEditItem.comboBoxParent.SelectedItem.ToString()); 
                        }
                        success = infoPanelController.Add(addEditItem.textBoxName.Text, addEditItem.textBoxDescription.Text, categoryParentID);
                    }
                    if (success) {
                        IsDirty = true;

                        if (currentDatagridView != null) {
                            currentDatagridView.IsDirty = true;
                            currentDatagridView.UnselectAllRows();
                            if (currentDatagridView.CurrentDataView != null) {
                                // The new category is taken to be last in the view: 7 rows after
                                // the add makes index 6 current, selected and scrolled to.
                                currentDatagridView.SetCurrentRow(currentDatagridView.CurrentDataView.Count - 1);
                                currentDatagridView.Select(currentDatagridView.CurrentDataView.Count - 1);
                                currentDatagridView.ScrollToRow(currentDatagridView.CurrentDataView.Count - 1);
                            }
                            if (currentDatagridView.currentModule != null) {
                                currentDatagridView.currentModule.UpdateUnsavedDataInOpenCharts(currentDatagridView.CurrentChartTypeID);
                            }
                            currentDatagridView.EnableMenuItems();
                        }

                        EnableEditButtons();
                    }
                }
            }
            // The dialog was disposed by the using block, so the field is cleared.
            addEditItem = null;
        }

        /// <summary>
        /// Edits the grid's current row; the dialog is built directly from
        /// currentDatagridView.CurrentDataRow.
        /// </summary>
        public override void buttonEdit_Click(Object sender, EventArgs e) {
            Categories categories = new Categories();

            // create a new add edit item and pass the row for data to be filled in
            using (addEditItem = new CategoryAddEditItemView(currentDatagridView.CurrentDataRow, "Edit", currentModule)) {
                // if the add edit form gets an OK message
                if (addEditItem.ShowDialog(this) == DialogResult.OK) {
                    // store success in the value
                    bool success = false;

                    if (infoPanelController != null) {
                        int categoryParentID = 0;
                        if (addEditItem.comboBoxParent.SelectedItem != null) {
                            categoryParentID = infoPanelController.GetCategoryID(addEditItem.comboBoxParent.SelectedItem.ToString());
                        }
                        // The ID stays 0 when there is no grid or no current row, and is otherwise
                        // read from the row's category ID column.
                        int categoryID = 0;
                        if (currentDatagridView != null) {
                            if (currentDatagridView.CurrentDataRow != null) {
                                categoryID = Convert.ToInt32(currentDatagridView.CurrentDataRow[categories.FIELD_CATEGORYID].ToString());
                            }
                        }
                        success = infoPanelController.Edit(categoryID, addEditItem.textBoxName.Text, addEditItem.textBoxDescription.Text, categoryParentID);
                    }

                    // Unlike brands, the captions and the data copy are refreshed only when the
                    // controller reports success.
                    if (success) {
                    // set the chart information labels
                    SetChartInformationData();
                    SetChartInformationDataBounds();

                    IsDirty = true;
                    if (currentDatagridView != null) {
                        currentDatagridView.IsDirty = true;
                        if (currentDatagridView.currentModule != null) {
                            currentDatagridView.currentModule.UpdateUnsavedDataInOpenCharts(currentDatagridView.CurrentChartTypeID);
                        }
                        currentDatagridView.EnableMenuItems();
                    }

                    EnableEditButtons();
                    }
                }
            }

            categories = null;
            addEditItem = null;
        }

        /// <param name="chartWidth"></param>
        /// <param name="top"></param>
        public override void ResizePanel(int chartWidth, int top) {
            if (parentToolBarPanel != null) {
                if (this.Top != parentToolBarPanel.Height) this.Top = parentToolBarPanel.Height;
            }
            // The top is pinned under the toolbar on every call; the rest of the re-layout runs
            // only when the width changes.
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

                panelChartInformation.BringToFront();
                panelButtons.BringToFront();
            }
        }

        /// <param name="chartWidth"></param>
        /// <param name="top"></param>
        /// <param name="spacerLeft"></param>
        public override void ResizePanel(int chartWidth, int top, int spacerLeft) {
            // The normal resize runs first, then the heading panels are aligned with the given
            // spacer position.
            ResizePanel(chartWidth, top);
            SetGroupColumnsBounds(spacerLeft);
        }

        /// <summary>
        /// Sets fixed "Categories" captions on the title, the view and its parent container,
        /// empties the data text, and refreshes the status bar.
        /// </summary>
        public override void SetChartInformationDataBounds() {
            string informationData = "";
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            labelChartTitle.Text = "Categories";

            this.Text = "Categories";
            if (this.Parent != null) {
                this.Parent.Text = "Categories";
            }

            labelChartInformationData.Text = informationData;

            SetImage("");

            labelChartTitle.BringToFront();
            labelChartInformationData.BringToFront();

            SetStatusBar();

            commonFormatFunctions = null;

        }

        /// <summary>
        /// Acts only when the grid table holds exactly one row. It copies the name, parent ID,
        /// description and deleted flag from currentDataRow into that row; with zero or several
        /// rows, nothing changes.
        /// </summary>
        public override void SetChartInformationData() {
            Categories categories = new Categories();

            DataTable dt = currentDatagridView.dataTable;
            if (dt != null) {
                if (dt.Rows.Count == 1) {
                    DataRow dr = dt.Rows[0];
                    dr[categories.FIELD_CATEGORYNAME] = currentDataRow[categories.FIELD_CATEGORYNAME].ToString();
                    dr[categories.FIELD_CATEGORYPARENTID] = currentDataRow[categories.FIELD_CATEGORYPARENTID];
                    dr[categories.FIELD_CATEGORYDESCRIPTION] = currentDataRow[categories.FIELD_CATEGORYDESCRIPTION];
                    // The deleted flag is stored as a real Boolean, whatever type the source
                    // column holds.
                    dr[categories.FIELD_CATEGORYISDELETED] = Convert.ToBoolean(currentDataRow[categories.FIELD_CATEGORYISDELETED]);
                }
            }

            categories = null;
        }


        /// <summary>
        /// All three buttons stay enabled whatever the grid holds, even when it is empty.
        /// </summary>
        public override void EnableEditButtons() {
            buttonAdd.Enabled = true;
            buttonEdit.Enabled = true;
            buttonDelete.Enabled = true;
        }

        /// <summary>
        /// The status bar always shows the fixed text, with no row count.
        /// </summary>
        public override void SetStatusBar() {
            // set the information on the status bar
            string statusString = "Categories";
            SetStatusBar(statusString);
        }
    }
}
