/*
 * Drives the information panel that sits above a data grid of fabric lines. It lays out a title, a
 * manufacturer filter row and Add, Edit and Delete buttons, and passes user actions to the grid
 * and to a LineInfoPanelController. InitializePanel loads the module's manufacturer table once and
 * shares it with the controller, then builds the layout in a fixed order. Picking a manufacturer
 * finds its ID in that table, keeps it in currentID and refilters the grid by it. Add and Edit
 * open a LineAddEditItemView dialog, turn the chosen manufacturer and parent names into IDs
 * through the controller, write the row to the grid and mark the data dirty; Save hands off to the
 * controller.
 */
#region Using
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.Controllers.MenuUtility;
#endregion

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.InfoPanelView
{
    #region LineInfoPanelview
	/// <summary>
	/// Fills in the base panel's layout and event members for lines; fields such as currentID,
	/// parentDataTable, currentDataTable, widthMargin and heightMargin come from the base class.
	/// </summary>
	public class LineInfoPanelView : IInfoPanelView
    {
        private const string MODULENAME = "LineInfoPanelView.cs";

        /// <summary>
        /// Keeps the status bar and grid that the handlers below update later; this overload does
        /// not set currentModuleID, so InitializeData loads manufacturers with whatever value the
        /// base holds.
        /// </summary>
        public LineInfoPanelView(QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid)
        {
            InitializeComponent();
            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            this.currentID = infoPanelController.GetCategoryID("FABRICS");
            infoPanelController = new LineInfoPanelController(suitestatusbar);
        }

        /// <summary>
        /// Also records moduleid, which InitializeData passes to LoadByModule and which is handed
        /// to the controller.
        /// </summary>
        public LineInfoPanelView(QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, int moduleid)
        {
            InitializeComponent();
            this.currentID = infoPanelController.GetCategoryID("FABRICS");
            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            this.currentModuleID = moduleid;
            infoPanelController = new LineInfoPanelController(suitestatusbar, moduleid);
        }

        /// <summary>
        /// The order matters: data comes first so the controller has its tables, chart information
        /// must be placed before buttons, filters and headings, which stack beneath it, and the
        /// headings read panelButtons' bottom edge.
        /// </summary>
        public override void InitializePanel(int paneltoolbarheight)
        {
            panelToolBarHeight = paneltoolbarheight;
            InitializeData();
            InitializeChartInformation();
            InitializePicture();
            InitializeButtons();
            // Replaces the half-width panel from InitializeButtons with one just wide enough for
            // the three buttons, aligned to the right edge.
            this.SetButtonsBounds(0);
            InitializeFilters();
            if (infoPanelController != null)
            {
                // The combo box is filled only after InitializeFilters has made it visible.
                infoPanelController.LoadComboBox(this.comboBox);
            }
            InitializeGroupHeadings();
            if (infoPanelController != null)
            {
                infoPanelController.SetStatusBar();
            }

        }//End of InitializePanel

        /// <summary>
        /// The block starts below the toolbar height passed to InitializePanel, so
        /// panelToolBarHeight must be set before this runs.
        /// </summary>
        public override void InitializeChartInformation()
        {
            panelChartInformation.Location = new Point(2, panelToolBarHeight + heightMargin);
            panelChartInformation.Size = new Size(this.Width - (widthMargin * 2), this.Height);
            // Title, then the titles label, then the data label: each one is positioned from the
            // bottom or right edge of the one placed before it.
            InitializeChartTitle();
            InitializeInformationLabel();
            InitializeInformationData();
            panelChartInformation.BringToFront();
        }

        /// <summary>
        /// The line name taken from the current row does not last: InitializeInformationData,
        /// called next in InitializeChartInformation, runs SetChartInformationDataBounds, which
        /// sets the title text to "Lines".
        /// </summary>
        public override void InitializeChartTitle()
        {
            SystemUserDAO.Lines tblLines = new SystemUserDAO.Lines();
            this.labelChartTitle.Visible = true;
            this.labelChartTitle.Location = new Point(widthMargin, heightMargin);
            this.labelChartTitle.Size = new Size(this.Width - this.labelChartTitle.Left - widthMargin, 23);
            if (infoPanelController != null)
            {
                if (infoPanelController.currentDataRow != null)
                {
                    this.labelChartTitle.Text = infoPanelController.currentDataRow[tblLines.FIELD_LINENAME].ToString();
                } 
            }
            this.labelChartTitle.BringToFront();

            // A 4-pixel bar under the title serves as a divider, and both information labels take
            // their Top from its bottom edge.
            this.panelLine.Visible = true;
            this.panelLine.Location = new Point(widthMargin, this.labelChartTitle.Top + this.labelChartTitle.Height + heightMargin);
            this.panelLine.Size = new Size(this.Width - this.panelLine.Left - widthMargin, 4);
            this.panelLine.BringToFront();
            tblLines = null;
        }//End of InitializeChartTitle()

        /// <summary>
        /// The titles column is a fixed 140 pixels less one margin wide and its text is set empty,
        /// so for lines it only reserves space to the left of the data label.
        /// </summary>
        public override void InitializeInformationLabel()
        {
            string strLabelInfoTitles = "";

            this.labelChartInformationTitles.Visible = true;
            this.labelChartInformationTitles.Location = new Point(widthMargin, this.panelLine.Top + this.panelLine.Height + heightMargin);
            this.labelChartInformationTitles.Size = new Size(140 - widthMargin, this.Height - this.labelChartInformationTitles.Top - heightMargin);
            this.labelChartInformationTitles.Text = strLabelInfoTitles;
            this.labelChartInformationTitles.BringToFront();
        }//End of InitializeInformationLabel

        /// <summary>
        /// Sits one margin to the right of the titles label and fills the rest of the divider's
        /// width, then gets its text from SetChartInformationDataBounds.
        /// </summary>
        public override void InitializeInformationData()
        {
            this.labelChartInformationData.Visible = true;
            this.labelChartInformationData.Location = new Point(this.labelChartInformationTitles.Left + this.labelChartInformationTitles.Width + widthMargin, this.panelLine.Top + this.panelLine.Height + heightMargin);
            this.labelChartInformationData.Size = new Size(this.panelLine.Width - this.labelChartInformationData.Left - widthMargin, this.Height - this.labelChartInformationData.Top);
            SetChartInformationDataBounds();
        }//End of InitializeInformationData()

        /// <summary>
        /// With no design image panel, SetPictureBounds skips its layout for this view.
        /// </summary>
        public override void InitializePicture()
        {
            panelDesignImage = null;
        }//End of InitializePicture()

        /// <summary>
        /// The filter row sits one margin below the chart information block and is 40 pixels high.
        /// With that height and a 23-pixel label, the label's Y is 40/2 - 23/3 = 20 - 7 = 13 in
        /// integer math.
        /// </summary>
        public override void InitializeFilters()
        {
            panelFilteringObjects.Location = new Point(2, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            panelFilteringObjects.Size = new Size(this.Width - widthMargin, 40);
            this.labelComboBox.Size = new Size(100, 23);
            this.labelComboBox.Location = new Point(2, panelFilteringObjects.Height / 2 - this.labelComboBox.Height / 3);
            this.labelComboBox.Text = "Manufacturer:";
            this.labelComboBox.Visible = true;

            // The combo box is left at zero size here; SetFiltersBounds later places it between
            // the label and the Show Deleted check box.
            this.comboBox.Location = new Point(0, 0);
            this.comboBox.Size = new Size(0, 0);
            this.comboBox.Visible = true;

            panelFilteringObjects.Visible = true;
        }

        /// <summary>
        /// The buttons are right-aligned inside the panel in the order Add, Edit, Delete, each
        /// placed from the left edge of the button to its right.
        /// </summary>
        public override void InitializeButtons()
        {
            panelButtons.Location = new Point(panelFilteringObjects.Left + panelFilteringObjects.Width + widthMargin, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            panelButtons.Size = new Size((this.Width - (widthMargin * 2)) / 2, 40);

            this.buttonDelete.Location = new Point(panelButtons.Width - widthMargin * 2 - this.buttonDelete.Width, heightMargin);
            this.buttonEdit.Location = new Point(this.buttonDelete.Left - widthMargin - this.buttonEdit.Width, heightMargin);
            this.buttonAdd.Location = new Point(this.buttonEdit.Left - widthMargin - this.buttonAdd.Width, heightMargin);

            this.buttonAdd.Visible = true;
            this.buttonEdit.Visible = true;
            this.buttonDelete.Visible = true;

            this.EnableEditButtons();
            panelButtons.BringToFront();
        }//End of InitializeButtons()

        /// <summary>
        /// All heading panels are collapsed to zero size; lines show no group column headings.
        /// </summary>
        public override void InitializeGroupHeadings()
        {
            int intMarginHeight = 0;
            int intSpacer2 = 0;
            int intSpacer3 = 0;

            this.panelGroupColumnHeadings.Location = new Point(2, panelButtons.Top + panelButtons.Height + heightMargin);
            this.panelGroupColumnHeadings.Size = new Size(0, 0);

            this.panelSource.Size = new Size(0, 0);
            this.panelSource.Location = new Point(0, 0);

            this.panelSpacer.Size = new Size(intSpacer3, intMarginHeight);
            this.panelSpacer.Location = new Point(this.panelSource.Left + this.panelSource.Width, heightMargin);

            this.panelMatch.Size = new Size(intSpacer2, intMarginHeight);
            this.panelMatch.Location = new Point(this.panelSpacer.Left + this.panelSpacer.Width, heightMargin);
            panelGroupColumnHeadings.BringToFront();

        }//End of InitializeGroupHeadings()

        /// <summary>
        /// The manufacturer table is loaded only when none is held yet, so later calls reuse the
        /// loaded rows. The controller gets references to both tables before the current row is set
        /// up.
        /// </summary>
        public override void InitializeData()
        {
            SystemUserDAO.Manufacturers tblManufacturers;

            if (parentDataTable == null)
            {
                tblManufacturers = new SystemUserDAO.Manufacturers();
                parentDataTable = tblManufacturers.LoadByModule(this.currentModuleID);
                tblManufacturers = null;
            }

            infoPanelController.parentDataTable = parentDataTable;
            infoPanelController.currentDataTable = currentDataTable;
            this.InitializeCurrentDataRow();
        }

        /// <summary>
        /// Finds the selected manufacturer's row, stores its ID in currentID and refilters the grid
        /// by it. If nothing matches, currentID keeps its previous value and the grid is still
        /// refiltered with it.
        /// </summary>
        public override void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SystemUserDAO.Manufacturers tblManufacturers;
            string strItem;
            System.Data.DataRow[] dataRows = null;
            if (comboBox.SelectedItem != null)
            {
                tblManufacturers = new SystemUserDAO.Manufacturers();
                // Single quotes are doubled because the name is put inside a quoted
                // DataTable.Select literal; for example, O'Neil becomes O''Neil.
                strItem = this.comboBox.SelectedItem.ToString().Replace("'", "''");

                if (infoPanelController != null)
                {
                    // When neither the controller nor the view has a current table, the loaded
                    // manufacturer table becomes the table searched.
                    if (infoPanelController.currentDataTable == null)
                    {
                        if (currentDataTable == null)
                        {
                            if (parentDataTable != null)
                            {
                                this.currentDataTable = parentDataTable;
                            }
                        }

                        infoPanelController.currentDataTable = this.currentDataTable;
                    }

                    if (infoPanelController.currentDataTable != null)
                    {
                        // Only the makers not deleted are matched, as the list shows them: a maker
                        // deleted and added again under its name resolves to the one added. Of
                        // several matches, only the first is used below.
                        dataRows = infoPanelController.currentDataTable.Select(tblManufacturers.FIELD_MANUFACTURERNAME + " = '" + strItem + "' and Convert(" + tblManufacturers.FIELD_MANUFACTURERISDELETED + ", 'System.Boolean') = false");
                    }
                    if (dataRows != null && dataRows.Length > 0)
                    {
                        infoPanelController.currentDataRow = dataRows[0];
                        if (infoPanelController.currentDataRow != null)
                        {
                            // The ID is read as text and parsed, so a non-numeric value in that
                            // column would throw here.
                            currentID = System.Convert.ToInt32(infoPanelController.currentDataRow[tblManufacturers.FIELD_MANUFACTURERID].ToString());
                        }

                    }
                } //End of infoPanelController != null

                tblManufacturers = null;
            }

            // Called even when no item is selected, so the title, window caption and status bar
            // are always reset.
            SetChartInformationDataBounds();

            //ApplyFilter and Refresh datagridview
            if (currentDatagridView != null)
            {
                // The grid is filtered by the manufacturer ID together with the Show Deleted
                // state, so both filters always apply together.
                currentDatagridView.ApplyFilter(currentID, checkBoxShowDeleted.Checked);
                currentDatagridView.Refresh();
            }

            if (infoPanelController != null)
            {
                infoPanelController.SetStatusBar();
            }
        }//End of comboBox_SelectedIndexChanged

        /// <summary>
        /// Uses the currentID from the last manufacturer choice; unlike the combo handler, it
        /// neither refreshes the grid nor updates the status bar.
        /// </summary>
        public override void checkBoxShowDeleted_CheckedChanged(object sender, EventArgs e)
        {
            if (currentDatagridView != null)
            {
                currentDatagridView.ApplyFilter(currentID, checkBoxShowDeleted.Checked);
            }
        }//End of checkBoxShowDeleted_CheckedChanged

        /// <summary>
        /// The dialog starts with the current manufacturer as parent. After OK, names chosen in its
        /// combo boxes become IDs through the controller, staying 0 when nothing is chosen or there
        /// is no controller.
        /// </summary>
        public override void buttonAdd_Click(object sender, EventArgs e)
        {
            addEditItem = new LineAddEditItemView(null, "Add", mdiParent, currentModule);
            SystemUserDAO.Lines tblLines;
            int intID;
            string strName, strDescription;
            int intFabricManufacturerID;
            int intParentID;

            try
            {
                
                addEditItem.currentParentID = currentID;
                if (addEditItem.ShowDialog(this) == DialogResult.OK)
                {
                    tblLines = new SystemUserDAO.Lines();

                    intID = this.currentID;
                    strName = this.addEditItem.textBoxName.Text;
                    strDescription = this.addEditItem.textBoxDescription.Text;
                    intFabricManufacturerID = 0;
                    if (this.addEditItem.comboBoxFabricManufacturer.SelectedItem != null)
                    {
                        if (infoPanelController != null)
                        {
                            intFabricManufacturerID = infoPanelController.GetManufacturerID(this.addEditItem.comboBoxFabricManufacturer.SelectedItem.ToString());
                        } 
                    }
                    intParentID = 0;
                    if (this.addEditItem.comboBoxParent.SelectedItem != null)
                    {
                        if (infoPanelController != null)
                        {
                            intParentID = infoPanelController.GetLineID(this.addEditItem.comboBoxParent.SelectedItem.ToString());
                        } 
                    }

                    if (currentDatagridView != null)
                    {
                        if (currentDatagridView.CurrentDataView != null)
                        {
                            // -1: the new row is selected where the view, sorted by name, shows it.
                            currentDatagridView.AddRow(-1, intFabricManufacturerID, strName, strDescription, intParentID);
                            // The data is marked dirty only when a row was actually added to a
                            // view.
                            SetDirtyFlags(true);
                        } 
                        currentDatagridView.EnableMenuItems();
                        this.EnableEditButtons();
                    }
                    tblLines = null; 
                }
            }
            finally
            {
                // The dialog is disposed even if a lookup or AddRow throws, and the field is
                // cleared afterwards so no disposed form is kept.
                if (addEditItem != null) addEditItem.Dispose();
            }
            addEditItem = null; 
        }//End of buttonAdd_Click(object sender, EventArgs e)

        /// <summary>
        /// Opens the dialog on the grid's selected row. After OK, the row keeps its line ID (0 when
        /// no row is selected), gets the new values at the grid's current index, and the data is
        /// marked dirty even when the grid has no view.
        /// </summary>
        public override void buttonEdit_Click(object sender, EventArgs e)
        {
            SystemUserDAO.Lines tblLines;
            int intID;
            string strName, strDescription;
            int intFabricManufacturerID;
            int intParentID;

            if (currentDatagridView != null)
            {
                addEditItem = new LineAddEditItemView(currentDatagridView.CurrentDataRow, "Edit", currentID, mdiParent, currentModule);

                try
                {
                    addEditItem.currentParentID = currentID;
                    if (addEditItem.ShowDialog(this) == DialogResult.OK)
                    {
                        tblLines = new SystemUserDAO.Lines();

                        intID = 0;
                        if (currentDatagridView != null)
                        {
                            if (currentDatagridView.CurrentDataRow != null)
                            {
                                // The line ID is parsed from the row's text value, in the same way
                                // as the manufacturer ID in the combo handler.
                                intID = System.Convert.ToInt32(currentDatagridView.CurrentDataRow[tblLines.FIELD_LINEID].ToString());
                            }
                        }
                        strName = this.addEditItem.textBoxName.Text;
                        strDescription = this.addEditItem.textBoxDescription.Text;
                        intFabricManufacturerID = 0;
                        if (this.addEditItem.comboBoxFabricManufacturer.SelectedItem != null)
                        {
                            if (infoPanelController != null)
                            {
                                intFabricManufacturerID = infoPanelController.GetManufacturerID(this.addEditItem.comboBoxFabricManufacturer.SelectedItem.ToString());
                            } 
                        }
                        intParentID = 0;
                        if (this.addEditItem.comboBoxParent.SelectedItem != null)
                        {
                            if (infoPanelController != null)
                            {
                                intParentID = infoPanelController.GetLineID(this.addEditItem.comboBoxParent.SelectedItem.ToString());
                            } 
                        }

                        if (currentDatagridView != null)
                        {
                            if (currentDatagridView.CurrentDataView != null)
                            {
                                currentDatagridView.UpdateRow(currentDatagridView.CurrentRowIndex, intID, intFabricManufacturerID, strName, strDescription, intParentID);
                            }
                        }
                        // SetChartInformationData has an empty body in this view, so this step
                        // changes nothing; the next call resets the labels and status bar.
                        SetChartInformationData();
               
                        SetChartInformationDataBounds();
                        SetDirtyFlags(true);
                        if (currentDatagridView != null)
                        {
                            currentDatagridView.EnableMenuItems();
                        }
                        this.EnableEditButtons();
                        tblLines = null;

                    }
                }
                finally
                {
                    if (addEditItem != null) addEditItem.Dispose();
                } 
            }
            addEditItem = null; 
        }//End of buttonEdit_Click(object sender, EventArgs e)

        /// <summary>
        /// The grid's own delete message, when a grid is present, replaces the default text. On
        /// Yes, the grid's row is first passed to the controller as its current row and then
        /// deleted from the grid, and the data is marked dirty.
        /// </summary>
        public override void buttonDelete_Click(object sender, EventArgs e)
        {
            SystemUserDAO.Lines tblLines = new SystemUserDAO.Lines();
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions commonFormFunctionClass = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions();
            string strMessage = "Are you sure you want to delete this line?";
            string strCaption;
            DialogResult dmsgRes;

            if (currentDatagridView != null)
            {
                strMessage = currentDatagridView.GetDeleteMessage();
            }
            strCaption = "Confirm Delete";
            // A null owner is passed, so the confirmation box is not tied to this panel.
            dmsgRes = commonFormFunctionClass.MsgBox(null, strMessage, strCaption, MessageBoxButtons.YesNo);
            if (dmsgRes == System.Windows.Forms.DialogResult.Yes)
            {
                if (infoPanelController != null && currentDatagridView != null)
                {
                    infoPanelController.currentDataRow = currentDatagridView.CurrentDataRow;
                }
                if (currentDatagridView != null)
                {
                    currentDatagridView.DeleteRow();
                }
                SetChartInformationData();
                SetDirtyFlags(true);
                if (currentDatagridView != null)
                {
                    currentDatagridView.EnableMenuItems();
                }
                this.EnableEditButtons();
            }
            commonFormFunctionClass = null;
            tblLines = null;
        }//End of buttonDelete_Click(object sender, EventArgs e)

        /// <summary>
        /// A change of top only moves the panel; the full re-layout runs only when the width
        /// changes. Chart information is placed before buttons and filters, which sit below it, and
        /// buttons before filters, whose width ends at panelButtons.Left.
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
                this.SetChartInformationBounds();
                this.SetSwatchBounds();
                this.SetGroupColumnsBounds();
                this.SetButtonsBounds(0);
                this.SetFiltersBounds();
                // The panel's height ends two margins below the button row, so anything placed
                // below the buttons would be clipped.
                this.Height = panelButtons.Top + panelButtons.Height + heightMargin + heightMargin;

                this.panelChartInformation.BringToFront();
                this.panelButtons.BringToFront();
            }
        }//End of ResizePanel

        /// <summary>
        /// Runs the normal resize first, then the base overload that takes an explicit spacer
        /// position.
        /// </summary>
        public override void ResizePanel(int chartWidth, int top, int spacerLeft)
        {
            ResizePanel(chartWidth, top);
            SetGroupColumnsBounds(spacerLeft);
        }//End of ResizePanel

        /// <summary>
        /// Does nothing unless the picture box is visible and a design panel exists;
        /// InitializePicture sets that panel to null for lines.
        /// </summary>
        public override void SetPictureBounds()
        {
            if (this.pictureBoxDesignImage != null)
            {
                if (pictureBoxDesignImage.Visible)
                {
                    if (panelDesignImage != null)
                    {
                        // The image panel is right-aligned with two margins and the picture box is
                        // centred inside it, e.g. a 200-wide panel and 150-wide picture give a
                        // left of 25.
                        panelDesignImage.Left = (this.Width - panelDesignImage.Width - (widthMargin * 2));
                        pictureBoxDesignImage.Left = (panelDesignImage.Width - pictureBoxDesignImage.Width) / 2;
                        panelDesignImage.Refresh();
                    }
                } 
            }
        }//End of SetPictureBounds

        public override void SetChartInformationBounds()
        {
            // Unlike InitializeChartInformation, which places the block below the toolbar height,
            // a resize moves it to the top of the panel.
            this.panelChartInformation.Top = 0;
            this.panelChartInformation.Width = this.Width - widthMargin;
            this.labelChartTitle.Size = new Size(this.Width - this.labelChartTitle.Left - widthMargin, 23);
            this.labelChartTitle.BringToFront();
            this.labelChartInformationData.Width = this.panelChartInformation.Width - this.labelChartInformationData.Left - (widthMargin * 2);
            this.panelLine.Width = this.panelChartInformation.Width - widthMargin * 2;
            this.panelLine.BringToFront();
            this.panelChartInformation.BringToFront();
        }//End of SetChartInformationBounds

        /// <summary>
        /// Sets the title, this control's caption and, when present, the parent's caption to
        /// "Lines" and clears the data label. It calls the controller without a null check, so the
        /// controller must exist first.
        /// </summary>
        public override void SetChartInformationDataBounds()
        {
            string strInformationData = "";
            this.labelChartTitle.Text = "Lines";
            this.Text = "Lines";
            if (this.Parent != null)
            {
                this.Parent.Text = "Lines";
            }
            this.labelChartInformationData.Text = strInformationData;
            labelChartTitle.BringToFront();
            labelChartInformationData.BringToFront();

            infoPanelController.SetStatusBar();
        }//End of SetChartInformationDataBounds

        public override void SetChartInformationData()
        {
        }//End of SetChartInformationData

        /// <summary>
        /// Must run after SetButtonsBounds: the filter row's width ends one margin before
        /// panelButtons.Left.
        /// </summary>
        public override void SetFiltersBounds()
        {
            panelFilteringObjects.Top = panelChartInformation.Top + panelChartInformation.Height + heightMargin;
            panelFilteringObjects.Size = new Size(panelButtons.Left - widthMargin, 40);
            panelFilteringObjects.BringToFront();
            panelFilteringObjects.Visible = true;
            this.checkBoxShowDeleted.Size = new Size(100, 40);
            // The 100-wide check box is right-aligned in the filter row, and the combo box fills
            // the space between the label and it. With the label at Left 2 and Width 100, the
            // combo starts at 102.
            this.checkBoxShowDeleted.Location = new Point(panelFilteringObjects.Width - this.checkBoxShowDeleted.Width - widthMargin, heightMargin);
            this.checkBoxShowDeleted.Visible = true;
            this.checkBoxShowDeleted.BringToFront();
            this.comboBox.Location = new Point(this.labelComboBox.Left + this.labelComboBox.Width, panelFilteringObjects.Height / 2 - this.labelComboBox.Height / 2);
            this.comboBox.Size = new Size(this.checkBoxShowDeleted.Left - widthMargin - this.comboBox.Left, 23);
        }//End of SetFiltersBounds

        /// <summary>
        /// Top and Width are written only when they differ from the computed values; the headings
        /// panel is kept one margin below the chart information block and as wide as the panel.
        /// </summary>
        public override void SetGroupColumnsBounds()
        {
            if (panelGroupColumnHeadings.Top != panelChartInformation.Top + panelChartInformation.Height + heightMargin)
            {
                panelGroupColumnHeadings.Top = panelChartInformation.Top + panelChartInformation.Height + heightMargin;
            }
            if (panelGroupColumnHeadings.Width != this.Width)
            {
                panelGroupColumnHeadings.Width = this.Width;
            }

            panelGroupColumnHeadings.BringToFront();
        }//End of SetGroupColumnsBounds

        /// <summary>
        /// intLeft chooses the layout: 0 right-aligns the buttons leaving one margin, 1 leaves two
        /// margins, and any other value is the X of Add with Edit and Delete following to its
        /// right. Buttons always sit at Y 8.
        /// </summary>
        public override void SetButtonsBounds(int intLeft)
        {
            // The panel width is four margins plus the three button widths. With a margin of 4 and
            // 75-pixel buttons, that is 16 + 225 = 241, and mode 0 places Delete at 162, Edit at
            // 83 and Add at 4.
            panelButtons.Size = new Size((widthMargin + this.buttonAdd.Width + widthMargin + this.buttonEdit.Width + widthMargin + this.buttonDelete.Width + widthMargin), 40);
            panelButtons.Location = new Point(this.Width - panelButtons.Width - widthMargin, panelChartInformation.Top + panelChartInformation.Height + heightMargin);

            if (buttonDelete != null)
            {
                if (buttonDelete.Visible)
                {
                    if (intLeft == 0)
                    {
                        intLeft = panelButtons.Width - widthMargin - this.buttonDelete.Width;
                        buttonDelete.Location = new Point(intLeft, 8);
                        intLeft = intLeft - widthMargin - this.buttonEdit.Width;
                        buttonEdit.Location = new Point(intLeft, 8);
                        intLeft = intLeft - widthMargin - this.buttonAdd.Width;
                        buttonAdd.Location = new Point(intLeft, 8);
                    }
                    else if (intLeft == 1)
                    {
                        intLeft = panelButtons.Width - widthMargin * 2 - this.buttonDelete.Width;
                        buttonDelete.Location = new Point(intLeft, 8);
                        intLeft = intLeft - widthMargin - this.buttonEdit.Width;
                        buttonEdit.Location = new Point(intLeft, 8);
                        intLeft = intLeft - widthMargin - this.buttonAdd.Width;
                        buttonAdd.Location = new Point(intLeft, 8);
                    }
                    else
                    {
                        buttonAdd.Location = new Point(intLeft, 8);
                        intLeft = intLeft + this.buttonAdd.Width + widthMargin;
                        buttonEdit.Location = new Point(intLeft, 8);
                        intLeft = intLeft + this.buttonEdit.Width + widthMargin;
                        buttonDelete.Location = new Point(intLeft, 8);
                    } 
                }
            }
            panelButtons.BringToFront();
        }//End of SetButtonsBounds

        /// <summary>
        /// All three buttons are enabled every time, whatever row is selected or whether the grid
        /// holds any rows.
        /// </summary>
        public override void EnableEditButtons()
        {
                this.buttonAdd.Enabled = true;
                this.buttonEdit.Enabled = true;
                this.buttonDelete.Enabled = true;

        }//End of EnableEditButtons

        /// <summary>
        /// Returns false when there is no controller; otherwise the controller's result.
        /// </summary>
        public override bool Save()
        {
            bool blnSaved = false;
            if (infoPanelController != null)
            {
                blnSaved = infoPanelController.Save();
            }
            return blnSaved;
        }//End of Save

        /// <summary>
        /// The flags are passed by position, so their order must match the parameters of
        /// currentModule.EnableMenuItems_Tools: the first eight menu groups are hidden and the six
        /// lookup-table entries (items, manufacturers, lines, backing types, constructions,
        /// compositions) are shown.
        /// </summary>
        public override void EnableMenuItems_Tools()
        {
            EnableMenuItems_Tools_SystemTables();
            bool showMenu = false;
            bool showDatasets = false;
            bool showInspection = false;
            bool showProcesses = false;
            bool showDesigns = false;
            bool showCustomers = false;
            bool showFabrics = false;
            bool showColors = false;

            bool showItems = true;
            bool showManufacturers = true;
            bool showLines = true;
            bool showBackingTypes = true;
            bool showConstructions = true;
            bool showCompositions = true;

            if (currentModule != null)
            {
                currentModule.EnableMenuItems_Tools(showMenu, showDatasets, showInspection, showProcesses, showDesigns, showCustomers, showFabrics, showColors, showItems, showManufacturers, showLines, showBackingTypes, showConstructions, showCompositions);
            }
        }

    }
    #endregion LineInfoPanelView
}
