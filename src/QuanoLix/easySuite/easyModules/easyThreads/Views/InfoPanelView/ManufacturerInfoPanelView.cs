/*
 * Shows the manufacturers list as an info panel: a title, a rule line, an Add/Edit/Delete button
 * row and a "show deleted" check box, while the picture and group-heading areas are emptied or
 * collapsed. Add and Edit open a modal ManufacturerAddEditItemView, then pass the entered name,
 * file name and description to the Manufacturers DAO, which writes them into the grid's own data
 * table. Delete asks for confirmation and then removes the grid's selected rows. After any
 * successful change, the panel and grid are marked dirty and the module is told about unsaved
 * data. Each Initialize and Set step places its panel below or beside a panel that was placed
 * earlier. So the chart information panel must be positioned before the filters and buttons, and
 * the filters before the group headings.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

using QuanoLix.easySuite.easyModules.easyThreads.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.AddEditItemView;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView
{
    /// <summary>
    /// Fills in the layout and button hooks of the IInfoPanelView base for the manufacturers grid;
    /// controls, margins and the dirty flags are inherited.
    /// </summary>
    public class ManufacturerInfoPanelView : IInfoPanelView
    { 
        const string MODULENAME = "ManufacturerInfoPanelView.cs";



        /// <summary>
        /// The arguments are kept in inherited fields that the click handlers and resize code read
        /// later; the controller is built from the same grid and module.
        /// </summary>
        public ManufacturerInfoPanelView
        (
            QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar,
            IDatagridView currentdatagrid,
            easyModule currentmodule,
            System.Windows.Forms.Panel parenttoolbarpanel
        )
        {
            InitializeComponent();


            //Create the necessary objects
            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModule = currentmodule;
            // ResizePanel uses this panel's height to set this view's Top, so the info panel sits
            // directly under the toolbar.
            parentToolBarPanel = parenttoolbarpanel;


            //Create the InfoPanelController object
            infoPanelController = new ManufacturerInfoPanelController(suitestatusbar, currentdatagrid, currentModule);
        }



        public override void InitializeChartInformation()
        {
            // The panel starts 2 pixels from the left and one margin below the toolbar strip. It
            // is as wide as the view less a margin on each side, and as tall as the whole view.
            panelChartInformation.Location = new System.Drawing.Point(2, panelToolBarHeight + heightMargin);
            panelChartInformation.Size = new System.Drawing.Size(this.Width - (widthMargin * 2), this.Height);

            // Order matters: the title places panelLine, and the data label is positioned under
            // panelLine.
            InitializeChartTitle();
            InitializeInformationLabel();
            InitializeInformationData();

            panelChartInformation.BringToFront();
        }



        public override void InitializeChartTitle()
        {
            // The DAO is created only for its module-name field constant and is released at the
            // end.
            QuanoLix.easySuite.ConfigDAO.Modules modulesConfigDAO = new QuanoLix.easySuite.ConfigDAO.Modules();


            labelChartTitle.Visible = true;
            labelChartTitle.Location = new System.Drawing.Point(widthMargin, heightMargin);
            labelChartTitle.Size = new System.Drawing.Size(this.Width - labelChartTitle.Left - widthMargin, 23);
            // With no current row the title keeps its old text; in any case
            // SetChartInformationDataBounds, reached later through InitializeInformationData,
            // replaces it with "Manufacturers".
            if(currentDataRow != null)
            {
                labelChartTitle.Text = currentDataRow[modulesConfigDAO.FIELD_MODULENAME].ToString();
            }
            labelChartTitle.BringToFront();


            panelLine.Visible = true;
            // The line sits one margin under the title; with heightMargin 5 and the title at 5
            // with height 23, its Top is 5 + 23 + 5 = 33.
            panelLine.Location = new System.Drawing.Point(widthMargin, labelChartTitle.Top + labelChartTitle.Height + heightMargin);
            panelLine.Size = new System.Drawing.Size(this.Width - panelLine.Left - widthMargin, 4);
            panelLine.BringToFront();

            modulesConfigDAO = null;
        }



        /// <summary>
        /// The captions label is left as it is; its current Left and Width still decide where
        /// InitializeInformationData puts the data label.
        /// </summary>
        public override void InitializeInformationLabel()
        {
        }



        public override void InitializeInformationData()
        {
            labelChartInformationData.Visible = true;
            // The data label starts one margin right of the captions label and one margin under
            // the rule line, and runs down to the bottom of the view.
            labelChartInformationData.Location = new System.Drawing.Point(labelChartInformationTitles.Left + labelChartInformationTitles.Width + widthMargin, panelLine.Top + panelLine.Height + heightMargin);
            labelChartInformationData.Size = new System.Drawing.Size(panelLine.Width - labelChartInformationData.Left - widthMargin, this.Height - labelChartInformationData.Top);


            // This also sets the fixed title text and window text, clears the image and updates
            // the status bar.
            SetChartInformationDataBounds();
        }



        public override void InitializePicture()
        {
            // The manufacturer view has no design image, so the picture panel reference is cleared
            // rather than laid out.
            panelDesignImage = null;
        }



        public override void InitializeFilters()
        {
            // The filter panel starts with zero width and hidden; SetFiltersBounds later gives it
            // a width and makes it visible on resize.
            panelFilteringObjects.Location = new System.Drawing.Point(2, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            panelFilteringObjects.Size = new System.Drawing.Size(0, 40);

            comboBox.Visible = false;
            panelFilteringObjects.Visible = false;
        }



        public override void InitializeButtons()
        {
            // Because the filter panel still has zero width here, the buttons start at 2 +
            // widthMargin; they take half of the inner width and are 40 pixels high.
            panelButtons.Location = new System.Drawing.Point(panelFilteringObjects.Left + panelFilteringObjects.Width + widthMargin, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            panelButtons.Size = new System.Drawing.Size((this.Width - (widthMargin * 2))/2, 40);

            // Buttons are right-aligned from Delete leftwards. With a 300-wide panel, margin 5 and
            // 75-wide buttons, Delete is at 215, Edit at 135 and Add at 55.
            buttonDelete.Location = new Point(panelButtons.Width - widthMargin - widthMargin - buttonDelete.Width, heightMargin);
            buttonEdit.Location = new Point(buttonDelete.Left - widthMargin - buttonEdit.Width, heightMargin);
            buttonAdd.Location = new Point(buttonEdit.Left - widthMargin - buttonAdd.Width, heightMargin);

            buttonAdd.Visible = true;
            buttonEdit.Visible = true;
            buttonDelete.Visible = true;

            // For manufacturers all three buttons are enabled without regard to the selection.
            EnableEditButtons();
            panelButtons.BringToFront();
        }



        public override void InitializeGroupHeadings()
        {
            // All group-heading sizes are zero, so the heading, source, spacer and match panels
            // collapse to nothing.
            int intHeight = 0;
            int intMatchWidth = 0;
            int intSpacerWidth = 0;


            //Initialize the grid labels panel.
            panelGroupColumnHeadings.Location = new System.Drawing.Point(2, panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin);
            panelGroupColumnHeadings.Size = new System.Drawing.Size(0, 0);


            //Initialize the Source column data.
            panelSource.Size = new System.Drawing.Size(0, 0);
            panelSource.Location = new System.Drawing.Point(0, 0);


            //Initialize the space between the Source and Match column data.
            panelSpacer.Size = new System.Drawing.Size(intSpacerWidth, intHeight);
            panelSpacer.Location = new System.Drawing.Point(panelSource.Left + panelSource.Width, heightMargin);


            //Initialize the Match  column data.
            panelMatch.Size = new System.Drawing.Size(intMatchWidth, intHeight);
            panelMatch.Location = new System.Drawing.Point(panelSpacer.Left + panelSpacer.Width, heightMargin);


            panelGroupColumnHeadings.BringToFront();
        }



        public override void buttonAdd_Click(object sender, System.EventArgs e)
        {
            // If there is no grid or table, the dialog is given a null row.
            DataRow dataRow = null;
            QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Manufacturers manufacturerSystemUserDAO;
            bool blnReturn;

            if (this.currentDatagridView != null)
            {
                if (this.currentDatagridView.dataTable != null)
                {
                    dataRow = this.currentDatagridView.dataTable.NewRow();
                }
            }

            // The using block disposes the dialog when it closes. The field is cleared afterwards
            // so the disposed form is not reused.
            using (this.addEditItem = new ManufacturerAddEditItemView(dataRow, "Add", mdiParent, currentModule))
            {
                if (this.addEditItem.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    manufacturerSystemUserDAO = new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Manufacturers();

                    // The new row is added to the grid's table itself; the dialog's blank row is
                    // only a template. The grid lets go of its view while the manufacturer comes in
                    // and is bound to it again after: under Mono a grid bound to an empty view that
                    // gets a row ended in IndexOutOfRange at the Select below.
                    this.currentDatagridView.SetDataBinding(null, "");
                    // Add returns whether the manufacturer was written into the table; only a true
                    // result leads to dirty flags and reselection.
                    blnReturn = manufacturerSystemUserDAO.Add(this.currentDatagridView.dataTable, this.addEditItem.textBoxName.Text, this.addEditItem.textBoxFileName.Text, this.addEditItem.textBoxDescription.Text);
                    // The grid is rebound to its view even when Add failed, so it never stays
                    // unbound.
                    this.currentDatagridView.SetDataBinding(this.currentDatagridView.CurrentDataView, "");

                    if (blnReturn == true)
                    {
                        this.IsDirty = true;

                        if (this.currentDatagridView != null)
                        {
                            this.currentDatagridView.IsDirty = true;
                            // The new row is taken to be the last one in the view; with 10 rows
                            // the current row, selection and scroll position all go to index 9.
                            this.currentDatagridView.UnselectAllRows();
                            if (this.currentDatagridView.CurrentDataView != null)
                            {
                                this.currentDatagridView.SetCurrentRow(this.currentDatagridView.CurrentDataView.Count - 1);
                                this.currentDatagridView.Select(this.currentDatagridView.CurrentDataView.Count - 1);
                                this.currentDatagridView.ScrollToRow(this.currentDatagridView.CurrentDataView.Count - 1);
                            }
                            if (this.currentDatagridView.currentModule != null)
                            {
                                // Any open charts showing this data are told about the new unsaved
                                // row.
                                this.currentDatagridView.currentModule.UpdateUnsavedDataInOpenCharts(this.currentDatagridView.CurrentChartTypeID);
                            }
                            this.currentDatagridView.EnableMenuItems();
                        }
                        EnableEditButtons();
                    }
                    manufacturerSystemUserDAO = null;
                }
            }
            this.addEditItem = null;
        }



        public override void buttonEdit_Click(object sender, System.EventArgs e)
        {
            QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Manufacturers manufacturerSystemUserDAO;
            bool blnReturn;

            using (this.addEditItem = new ManufacturerAddEditItemView(this.currentDatagridView.CurrentDataRow, "Edit", mdiParent, currentModule))
            {
                if (this.addEditItem.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    manufacturerSystemUserDAO = new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Manufacturers();
                    blnReturn = false;

                    if (this.currentDatagridView != null)
                    {
                        if (this.currentDatagridView.dataTable != null)
                        {
                            if (this.currentDatagridView.CurrentDataRow != null)
                            {
                                // The manufacturer ID is read from the current row as text and
                                // converted to int, so the column must hold a number.
                                blnReturn = manufacturerSystemUserDAO.Change(this.currentDatagridView.dataTable, Convert.ToInt32(this.currentDatagridView.CurrentDataRow[manufacturerSystemUserDAO.FIELD_MANUFACTURERID].ToString()), this.addEditItem.textBoxName.Text, this.addEditItem.textBoxFileName.Text, this.addEditItem.textBoxDescription.Text);
                            }
                        }
                    }

                    // The panel is refreshed and marked dirty only when Change succeeded.
                    if (blnReturn == true)
                    {
                        // The info text is refreshed first, then its layout and title, which
                        // depend on that text.
                        this.SetChartInformationData();
                        this.SetChartInformationDataBounds();

                        this.IsDirty = true;

                        if (this.currentDatagridView != null)
                        {
                            this.currentDatagridView.IsDirty = true;
                            if (this.currentDatagridView.currentModule != null)
                            {
                                this.currentDatagridView.currentModule.UpdateUnsavedDataInOpenCharts(this.currentDatagridView.CurrentChartTypeID);
                            }
                            this.currentDatagridView.EnableMenuItems();
                        }
                        EnableEditButtons();
                    }
                    manufacturerSystemUserDAO = null;
                }
            }
            this.addEditItem = null;
        }



        public override void buttonDelete_Click(object sender, System.EventArgs e)
        {
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions commonFormFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions();
            // The confirmation wording comes from the grid; nothing is deleted unless the user
            // answers Yes.
            string strMessage = this.currentDatagridView.GetDeleteMessage();
            string strLogCaption = "Confirm Delete";
            DialogResult result = DialogResult.No;



            // No owner form is given to the message box.
            result = commonFormFunctions.MsgBox(null, strMessage, strLogCaption, MessageBoxButtons.YesNo);


            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                if (this.currentDatagridView != null)
                {
                    // After the rows are removed, the module's unsaved-manufacturer handling runs
                    // instead of the chart update used by Add and Edit.
                    this.currentDatagridView.DeleteSelectedRows();
                    if (this.currentDatagridView.currentModule != null)
                    {
                        this.currentDatagridView.currentModule.UpdateUnsavedManufacturers();
                    }

                    this.SetChartInformationData();

                    this.IsDirty = true;
                    this.currentDatagridView.IsDirty = true;
                    this.currentDatagridView.EnableMenuItems();
                }
                EnableEditButtons();
            }


            commonFormFunctions = null;
        }



        public override void checkBoxShowDeleted_CheckedChanged(object sender, EventArgs e)
        {
            if(this.currentDatagridView != null)
            {
                // The grid filter follows the check box, passing whether deleted rows are shown.
                this.currentDatagridView.ApplyFilter(this.checkBoxShowDeleted.Checked);
            }
        }



        /// <summary>
        /// The top argument is not used for placement here; Top always follows the toolbar panel
        /// height.
        /// </summary>
        public override void ResizePanel(int chartWidth, int top)
        {
            if(this.parentToolBarPanel != null)
            {
                if(this.Top != parentToolBarPanel.Height)
                    this.Top = parentToolBarPanel.Height;
            }

            // The layout is redone only when the width changes. Filters come last because they are
            // placed under the buttons, and the view height ends two margins under the filter
            // panel.
            if(this.Width != chartWidth)
            {
                this.Width = chartWidth;

                SetPictureBounds();
                SetChartInformationBounds();
                SetSwatchBounds();
                SetGroupColumnsBounds();
                SetButtonsBounds(0);
                SetFiltersBounds();

                this.Height = panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin + heightMargin;

                panelChartInformation.BringToFront();
                panelButtons.BringToFront();
            }
        }



        public override void ResizePanel(int chartWidth, int top, int spacerLeft)
        {
            // The layout is done first, then the group columns are placed against the given spacer
            // position.
            ResizePanel(chartWidth, top);

            SetGroupColumnsBounds(spacerLeft);
        }



        /// <summary>
        /// The description stays empty, so the data label is blanked. The title, view text and any
        /// parent's text are fixed to "Manufacturers" and the image is cleared.
        /// </summary>
        public override void SetChartInformationDataBounds()
        {
            string strDescription = "";
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions commonFormatFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();


            labelChartTitle.Text = "Manufacturers";
            this.Text = "Manufacturers";
            if (this.Parent != null)
            {
                this.Parent.Text = "Manufacturers";
            }
            labelChartInformationData.Text = strDescription;


            SetImage("");
            labelChartTitle.BringToFront();
            labelChartInformationData.BringToFront();

            SetStatusBar();


            commonFormatFunctions = null;
        }



        /// <summary>
        /// The filter panel is placed one margin under the buttons and stretched to one margin from
        /// the right edge. Each assignment happens only when the value differs.
        /// </summary>
        public override void SetFiltersBounds()
        {
            int intHeight;


            if(this.panelFilteringObjects.Top != panelButtons.Top + panelButtons.Height + heightMargin)
                this.panelFilteringObjects.Top = panelButtons.Top + panelButtons.Height + heightMargin;

            if(this.panelFilteringObjects.Width != this.Width - panelFilteringObjects.Left - widthMargin)
                this.panelFilteringObjects.Width = this.Width - panelFilteringObjects.Left - widthMargin;

            // The height wraps the contained controls with a margin above and below; 20 pixels of
            // controls and a margin of 5 give 30.
            intHeight = GetHeightOfPanelControls(this.panelFilteringObjects);
            if(this.panelFilteringObjects.Height != heightMargin + intHeight + heightMargin)
                this.panelFilteringObjects.Height = heightMargin + intHeight + heightMargin;

            this.panelFilteringObjects.BringToFront();
            this.panelFilteringObjects.Visible = true;


            // The check box is right-aligned inside the filter panel with one margin of space.
            if(this.checkBoxShowDeleted.Left != panelFilteringObjects.Width - checkBoxShowDeleted.Width - widthMargin)
                this.checkBoxShowDeleted.Left = panelFilteringObjects.Width - checkBoxShowDeleted.Width - widthMargin;
            this.checkBoxShowDeleted.Visible = true;
            this.checkBoxShowDeleted.BringToFront();
        }



        /// <summary>
        /// Manufacturers have no group columns, so the heading panel is moved to the top, given
        /// zero width and hidden.
        /// </summary>
        public override void SetGroupColumnsBounds()
        {
            if(this.panelGroupColumnHeadings.Top != 0)
                this.panelGroupColumnHeadings.Top = 0;

            if(this.panelGroupColumnHeadings.Width != 0)
                this.panelGroupColumnHeadings.Width = 0;


            panelGroupColumnHeadings.Visible = false;
            panelGroupColumnHeadings.BringToFront();
        }



        public override void EnableEditButtons()
        {
            this.buttonAdd.Enabled = true;

            this.buttonEdit.Enabled = true;

            this.buttonDelete.Enabled = true;
        }



        /// <summary>
        /// The base overload shows this fixed view name in the suite status bar.
        /// </summary>
        public override void SetStatusBar()
        {
            string strViewName = "Manufacturers";

            SetStatusBar(strViewName);
        }
    }
}
