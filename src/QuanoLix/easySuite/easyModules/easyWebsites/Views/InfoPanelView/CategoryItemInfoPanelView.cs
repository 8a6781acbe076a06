/*
 * Drives an info panel that sits above a category-item data grid for the websites module. It lays
 * out a title, a rule line, a filter strip and an Add/Edit/Delete button strip, and relays edits
 * made in CategoryItemAddEditItemView dialogs to the grid view. It shares the selected category id
 * (currentID) with those dialogs and with the grid's filter. A CategoryItemInfoPanelController
 * holds the current row and table, updates the status bar and performs Save. InitializePanel must
 * run before ResizePanel, because the resize code derives each strip's Top from the bounds that
 * initialization gives the chart information panel.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.InfoPanelController;

using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;

using QuanoLix.easySuite.Controllers.CommonFunctions;

using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules.easyWebsites.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.AddEditItemView;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.InfoPanelView
{
    /// <summary>
    /// Overrides the layout steps and control event handlers of IInfoPanelView for category items;
    /// every layout value is built from widthMargin, heightMargin and the current Width and Height
    /// of the view.
    /// </summary>
    public class CategoryItemInfoPanelView : IInfoPanelView
    {
        private const string MODULENAME = "CategoryItemInfoPanelView.cs";

        /// <summary>
        /// Runs InitializeComponent first so the controls exist before any field or layout code
        /// touches them. The controller is built without a module id, and currentModuleID keeps its
        /// default value. currentID starts as the category id the controller returns for
        /// "WEBSITES".
        /// </summary>
        public CategoryItemInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid)
        {
            InitializeComponent();

            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            
            infoPanelController = new CategoryItemInfoPanelController(suitestatusbar);

            currentID = infoPanelController.GetCategoryID("WEBSITES");
        }

        /// <summary>
        /// Keeps the module id so InitializeData can load the parent categories of that module, and
        /// passes the same id to the controller before looking up the "WEBSITES" category id.
        /// </summary>
        public CategoryItemInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, int moduleid)
        {
            InitializeComponent();

            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModuleID = moduleid;

            infoPanelController = new CategoryItemInfoPanelController(suitestatusbar, moduleid);
            currentID = infoPanelController.GetCategoryID("WEBSITES");
        }

        /// <summary>
        /// Same as the module-id constructor, and also keeps the toolbar panel passed in by the
        /// caller.
        /// </summary>
        public CategoryItemInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, int moduleid, Panel panelToolBarPanel)
        {
            InitializeComponent();

            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModuleID = moduleid;
            this.panelToolBarPanel = panelToolBarPanel;

            infoPanelController = new CategoryItemInfoPanelController(suitestatusbar, moduleid);
            currentID = infoPanelController.GetCategoryID("WEBSITES");
        }

        #region initializes panel

        /// <summary>
        /// The order of these steps matters. Data comes first so the controller has a current row
        /// before the title is set. The chart information panel is placed before buttons, filters
        /// and group headings, because each of those takes its Top from the bottom of that panel.
        /// The status bar is set last, once the data and layout are in place.
        /// </summary>
        public override void InitializePanel(int paneltoolbarheight)
        {
            // InitializeChartInformation uses this height to push the chart panel below the
            // toolbar.
            panelToolBarHeight = paneltoolbarheight;

            InitializeData();

            InitializeChartInformation();

            InitializePicture();
            
            InitializeButtons();
            
            // Mode 0 right-aligns the buttons and then moves the whole button strip to the right
            // edge of the view. This replaces the Left that InitializeButtons computed from the
            // filter panel.
            SetButtonsBounds(0);

            InitializeFilters();

            // Both controller calls are guarded, so a view without a controller still finishes its
            // layout.
            if (infoPanelController != null)
            {
                infoPanelController.LoadComboBox();
            }
            
            InitializeGroupHeadings();

            if (infoPanelController != null)
            {
                infoPanelController.SetStatusBar();
            }
        }

        /// <summary>
        /// The panel starts at x = 2, just below the toolbar plus one margin, and at first takes
        /// the full view height. SetChartInformationBounds later shrinks it to fit its contents.
        /// </summary>
        public override void InitializeChartInformation()
        {
            this.panelChartInformation.Location = new Point(2, this.panelToolBarHeight + this.heightMargin);

            //set size
            this.panelChartInformation.Size = new Size(this.Width - this.widthMargin * 2, this.Height);

            // Each step positions its control from the one before it: the rule line sits below the
            // title, and the data label sits to the right of the titles label.
            InitializeChartTitle();

            InitializeInformationLabel();

            InitializeInformationData();

            this.panelChartInformation.BringToFront();
        }

        /// <summary>
        /// The title spans the width left after a margin on each side and is 23 pixels high. For
        /// example, with heightMargin 5 the title sits at y = 5 and the rule line at y = 5 + 23 + 5
        /// = 33.
        /// </summary>
        public override void InitializeChartTitle()
        {
            CategoryItems singleton = new CategoryItems();

            //set position - labelChartTitle
            this.labelChartTitle.Visible = true;
            this.labelChartTitle.Location = new Point(this.widthMargin, this.heightMargin);
            this.labelChartTitle.Size = new Size(this.Width - this.labelChartTitle.Left - this.widthMargin, 23);

            //set text
            if (infoPanelController != null)
            {
                // The title comes from the category item name of the controller's current row, if
                // there is one. Later in the same InitializeChartInformation run,
                // SetChartInformationDataBounds replaces it with "Categories".
                if (infoPanelController.currentDataRow != null)
                {
                    this.labelChartTitle.Text = infoPanelController.currentDataRow[singleton.FIELD_CATEGORYITEMNAME].ToString();
                }
            }

            this.labelChartTitle.BringToFront();

            //set position - panelLine
            this.panelLine.Visible = true;
            this.panelLine.Location = new Point(this.widthMargin, this.labelChartTitle.Top + this.labelChartTitle.Height + this.heightMargin);
            this.panelLine.Size = new Size(this.Width - this.panelLine.Left - this.widthMargin, 4);

            this.panelLine.BringToFront();

            singleton = null;
        }

        /// <summary>
        /// The titles column has a fixed width of 140 minus one margin and runs from just below the
        /// rule line down to one margin above the bottom of the view. Its text is set to empty
        /// here.
        /// </summary>
        public override void InitializeInformationLabel()
        {
            string text = "";

            //set position
            this.labelChartInformationTitles.Visible = true;
            this.labelChartInformationTitles.Location = new System.Drawing.Point(this.widthMargin, this.panelLine.Top + this.panelLine.Height + this.heightMargin);

            //set size
            this.labelChartInformationTitles.Size = new System.Drawing.Size(140 - this.widthMargin, this.Height - this.labelChartInformationTitles.Top - this.heightMargin);

            //set text
            this.labelChartInformationTitles.Text = text;

            this.labelChartInformationTitles.BringToFront();
        }

        /// <summary>
        /// The data label begins one margin to the right of the titles label and stretches to one
        /// margin short of the rule line's right end. SetChartInformationDataBounds then fills in
        /// its text and the title.
        /// </summary>
        public override void InitializeInformationData()
        {
            this.labelChartInformationData.Visible = true;
            this.labelChartInformationData.Location = new Point(this.labelChartInformationTitles.Left + this.labelChartInformationTitles.Width
                                                                                                        + this.widthMargin,
                                                                 this.panelLine.Top + this.panelLine.Height + this.heightMargin);

            this.labelChartInformationData.Size = new Size(this.panelLine.Width - this.labelChartInformationData.Left - this.widthMargin,
                                                            this.Height - this.labelChartInformationData.Top);

            SetChartInformationDataBounds();
        }

        public override void InitializePicture()
        {
            // This view has no website image. SetPictureBounds checks for null, so resizing skips
            // the picture.
            this.panelWebsiteImage = null;
        }

        /// <summary>
        /// The filter strip sits one margin below the chart panel and is 40 pixels high. The
        /// category combo box and its label are hidden at zero size, which leaves
        /// checkBoxShowDeleted as the only visible filter; SetFiltersBounds positions it.
        /// </summary>
        public override void InitializeFilters()
        {
            this.panelFilteringObjects.Location = new Point(2, this.panelChartInformation.Top +
                                                               this.panelChartInformation.Height +
                                                               this.heightMargin);

            this.panelFilteringObjects.Size = new Size(this.Width - this.widthMargin, 40);

            //don't initialize filters
            this.labelComboBox.Size = new Size(0, 0);
            this.labelComboBox.Location = new Point(0, 0);
            this.labelComboBox.Text = "Category:";
            this.labelComboBox.Visible = false;

            this.comboBox.Location = new Point(0, 0);
            this.comboBox.Size = new Size(0, 0);
            this.comboBox.Visible = false;

            //do initialize checkBoxShowDeleted
            this.panelFilteringObjects.Visible = true;
        }

        /// <summary>
        /// The strip is placed to the right of the filter panel and is half the inner width of the
        /// view. Buttons are placed right to left, one margin apart. For example, with a strip
        /// width of 300, widthMargin 5 and 75-pixel buttons, Delete goes at 300 - 10 - 75 = 215,
        /// Edit at 215 - 5 - 75 = 135 and Add at 135 - 5 - 75 = 55.
        /// </summary>
        public override void InitializeButtons()
        {
            this.panelButtons.Location = new Point(this.panelFilteringObjects.Left +
                                                    this.panelFilteringObjects.Width +
                                                    this.widthMargin,
                                                    this.panelChartInformation.Top +
                                                    this.panelChartInformation.Height +
                                                    this.heightMargin);

            this.panelButtons.Size = new Size((this.Width - this.widthMargin * 2) / 2, 40);

            this.buttonDelete.Location = new Point(this.panelButtons.Width - this.widthMargin * 2 - this.buttonDelete.Width, this.heightMargin);
            this.buttonEdit.Location = new Point(this.buttonDelete.Left - this.widthMargin - this.buttonEdit.Width, this.heightMargin);
            this.buttonAdd.Location = new Point(this.buttonEdit.Left - this.widthMargin - this.buttonAdd.Width, this.heightMargin);

            this.buttonAdd.Visible = true;
            this.buttonEdit.Visible = true;
            this.buttonDelete.Visible = true;

            // Buttons are enabled at once, since enableEditButtons enables all three whatever is
            // selected.
            this.enableEditButtons();

            this.panelButtons.BringToFront();
        }

        /// <summary>
        /// Every width and height local here is 0, so the headings panel and its source, spacer and
        /// match panels collapse to zero size. Only the Top of the headings panel, one margin below
        /// the button strip, carries any layout.
        /// </summary>
        public override void InitializeGroupHeadings()
        {
            int panelSpacerHeight = 0;
            int panelMatchWidth = 0;
            int panelSpacerWidth = 0;

            this.panelGroupColumnHeadings.Location = new Point(2, this.panelButtons.Top + this.panelButtons.Height + this.heightMargin);
            this.panelGroupColumnHeadings.Size = new Size(0, 0);

            this.panelSource.Size = new Size(0, 0);
            this.panelSource.Location = new Point(0, 0);
            this.panelSpacer.Size = new Size(panelSpacerWidth, panelSpacerHeight);
            this.panelSpacer.Location = new Point(this.panelSource.Left + this.panelSource.Width, this.heightMargin);
            this.panelMatch.Size = new Size(panelMatchWidth, panelSpacerHeight);
            this.panelMatch.Location = new Point(this.panelSpacer.Left + this.panelSpacer.Width, this.heightMargin);

            this.panelGroupColumnHeadings.BringToFront();
        }

        #endregion

        /// <summary>
        /// Parent categories are loaded for currentModuleID only while parentDataTable is null, so
        /// repeated calls reuse the first result. The controller then receives this view's
        /// currentDataTable before the current row is chosen from it.
        /// </summary>
        public override void InitializeData()
        {
            if (this.parentDataTable == null)
            {
                Categories singleton = new Categories();

                this.parentDataTable = singleton.LoadByModule(this.currentModuleID);

                singleton = null;
            }

            this.infoPanelController.currentDataTable = this.currentDataTable;

            InitializeCurrentDataRow();
        }

        #region overrides
        /// <summary>
        /// Single quotes in the selected name are doubled so the name can sit inside the quoted
        /// Select filter; for example Kid's becomes Kid''s. The first matching row becomes the
        /// controller's current row, and its category id becomes currentID. If no row matches,
        /// currentID keeps its previous value.
        /// </summary>
        public override void comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (comboBox.SelectedItem != null)
            {
                Categories singleton = new Categories();

                string catName = "";
                if (comboBox.SelectedItem != null)
                {
                    catName = comboBox.SelectedItem.ToString().Replace("'", "''");
                }
                DataRow dr = singleton.Find(this.parentDataTable, catName);

                DataRow[] drs = singleton.currentDataTable.Select(singleton.FIELD_CATEGORYNAME + " = '" + catName + "'");
                if (drs.Length > 0)
                {
                    if (infoPanelController != null)
                    {
                        infoPanelController.currentDataRow = drs[0];

                        if (infoPanelController.currentDataRow != null)
                        {
                            this.currentID = Convert.ToInt32(infoPanelController.currentDataRow[singleton.FIELD_CATEGORYID].ToString());
                        }
                    }
                }

                singleton = null;
            }

            // These steps run even when nothing is selected. The grid is then filtered again with
            // the existing currentID, and the status bar is refreshed.
            this.SetChartInformationDataBounds();

            if (this.currentDatagridView != null)
            {
                this.currentDatagridView.ApplyFilter(this.currentID, this.checkBoxShowDeleted.Checked);
                this.currentDatagridView.Refresh();
            }

            this.infoPanelController.SetStatusBar();
        }

        /// <summary>
        /// Re-filters the grid with the same currentID and the new show-deleted state. Unlike the
        /// combo handler, it does not call Refresh or update the status bar.
        /// </summary>
        public override void  checkBoxShowDeleted_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.currentDatagridView != null)
            {
                this.currentDatagridView.ApplyFilter(this.currentID, this.checkBoxShowDeleted.Checked);
            }
        }

        /// <summary>
        /// The dialog opens with no row, in "Add" mode, for the current category. It is also stored
        /// in addEditItem while open; the using block disposes it, and the field is cleared
        /// afterwards. Changes go only to the grid, and SetDirtyFlags marks them as needing Save.
        /// </summary>
        public override void buttonAdd_Click(object sender, System.EventArgs e)
        {
            using (IAddEditItemView iuserview1 = this.addEditItem = new CategoryItemAddEditItemView(null, "Add", this.currentID, this.mdiParent, this.currentModule))
            {
                if (this.addEditItem.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    CategoryItems singleton = new CategoryItems();

                    int istID = this.currentID;
                    string objName = this.addEditItem.textBoxName.Text;
                    string objDescription = this.addEditItem.textBoxDescription.Text;
                    int objParentID = 0;
                    if (this.addEditItem.comboBoxParent.SelectedItem != null)
                    {
                        if (this.infoPanelController != null)
                        {
                            // The parent is resolved from the selected parent name within the
                            // current category. It stays 0 when no parent is selected or there is
                            // no controller.
                            objParentID = infoPanelController.GetCategoryItemID(currentID, this.addEditItem.comboBoxParent.SelectedItem.ToString());
                        }
                    }
                    string objImageFileName = this.addEditItem.labelImageFileName.Text;
                    string objImageFilePath = this.addEditItem.labelEmbeddedImage.Text;

                    if (this.currentDatagridView != null)
                    {
                        if (this.currentDatagridView.CurrentDataView != null)
                        {
                            // The new row is appended at index Count, so the last index after
                            // adding is Count - 1. For example, with 4 rows the row is added at 4,
                            // the count becomes 5, and row 4 is selected and scrolled into view.
                            this.currentDatagridView.AddRow(this.currentDatagridView.CurrentDataView.Count,
                                                         istID, objName, objDescription, objParentID, objImageFileName, objImageFilePath);
                            SetDirtyFlags(true);

                            // Clearing the selection first leaves the new row as the only selected
                            // row.
                            this.currentDatagridView.unselectAllRows();
                            this.currentDatagridView.SetCurrentRow(this.currentDatagridView.CurrentDataView.Count - 1);

                            this.currentDatagridView.Select(this.currentDatagridView.CurrentDataView.Count - 1);
                            this.currentDatagridView.ScrollToRow(this.currentDatagridView.CurrentDataView.Count - 1);
                        }
                        this.currentDatagridView.EnableMenuItems();
                        this.enableEditButtons();
                    }

                    singleton = null;
                }
            }

            this.addEditItem = null;
        }

        /// <summary>
        /// Edit works only when a grid is present. The dialog is pre-filled from the grid's current
        /// row and, on OK, the edited values overwrite that same row in place.
        /// </summary>
        public override void buttonEdit_Click(object sender, System.EventArgs e)
        {
            CategoryItems singleton;
            int objID;
            int istID;
            string objName;
            string objDescription;
            int objParentID;
            string objImageFileName;
            string objImageFilePath;

            if (this.currentDatagridView != null)
            {
                using (IAddEditItemView iuserview2 = this.addEditItem = new CategoryItemAddEditItemView(this.currentDatagridView.CurrentDataRow, "Edit", this.currentID, this.mdiParent, this.currentModule))
                {
                    if (this.addEditItem.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        singleton = new CategoryItems();

                        objID = 0;
                        if (this.currentDatagridView != null)
                        {
                            if (this.currentDatagridView.CurrentDataRow != null)
                            {
                                // The item id is read from the grid's current row and stays 0 if
                                // there is none.
                                objID = Convert.ToInt32(this.currentDatagridView.CurrentDataRow[singleton.FIELD_CATEGORYITEMID].ToString());
                            }
                        }
                        istID = this.currentID;
                        objName = this.addEditItem.textBoxName.Text;
                        objDescription = this.addEditItem.textBoxDescription.Text;
                        objParentID = 0;
                        if (this.addEditItem.comboBoxParent.SelectedItem != null)
                        {
                            if (this.infoPanelController != null)
                            {
                                objParentID = infoPanelController.GetCategoryItemID(currentID, this.addEditItem.comboBoxParent.SelectedItem.ToString());
                            }
                        }
                        objImageFileName = this.addEditItem.labelImageFileName.Text;
                        objImageFilePath = this.addEditItem.labelEmbeddedImage.Text;

                        if (this.currentDatagridView != null)
                        {
                            if (this.currentDatagridView.CurrentDataView != null)
                            {
                                // The row is updated at the grid's current row index, which is the
                                // row the dialog was opened with, as long as the selection has not
                                // changed.
                                this.currentDatagridView.UpdateRow(this.currentDatagridView.CurrentRowIndex,
                                objID, istID, objName, objDescription, objParentID, objImageFileName, objImageFilePath);
                            }
                        }

                        // SetChartInformationData has an empty body in this view. The bounds call
                        // then resets the title and labels and updates the status bar.
                        this.SetChartInformationData();
                        this.SetChartInformationDataBounds();
                        this.SetDirtyFlags(true);

                        if (this.currentDatagridView != null)
                        {
                            this.currentDatagridView.EnableMenuItems();
                        }
                        this.enableEditButtons();

                        singleton = null;
                    }
                }
            }
            this.addEditItem = null;
        }

        /// <summary>
        /// Asks for confirmation with a Yes/No box. The grid supplies the message when present;
        /// otherwise the fixed text is shown. Nothing changes unless the answer is Yes.
        /// </summary>
        public override void buttonDelete_Click(object sender, System.EventArgs e)
        {
            CategoryItems singleton = new CategoryItems();
            CommonFormFunctions singleton2 = new CommonFormFunctions();

            //shows a dialog
            string strMessage = "Are you sure you want to delete this column?";
            if (this.currentDatagridView != null)
            {
                strMessage = this.currentDatagridView.GetDeleteMessage();
            }
            string strTitle = "Confirm Delete";
            DialogResult result;
            result = singleton2.MsgBox(null, strMessage, strTitle, MessageBoxButtons.YesNo);

            if (result == DialogResult.Yes)
            {
                if (this.infoPanelController != null)
                {
                    if (this.currentDatagridView != null)
                    {
                        // The controller's current row is pointed at the grid's selected row
                        // before DeleteRow runs, so the controller holds the row being removed.
                        this.infoPanelController.currentDataRow = this.currentDatagridView.CurrentDataRow;
                    }
                }

                if (this.currentDatagridView != null)
                {
                    this.currentDatagridView.DeleteRow();
                }

                this.SetChartInformationData();
                // The deletion stays pending in the grid until Save, as the dirty flag records.
                this.SetDirtyFlags(true);

                if (this.currentDatagridView != null)
                {
                    this.currentDatagridView.EnableMenuItems();
                }
                this.enableEditButtons();
            }

            singleton2 = null;
            singleton = null;
        }

        /// <summary>
        /// Each bound is assigned only when it differs from the computed value. The chart panel is
        /// laid out before the buttons and filters, which take their Top from its bottom, and the
        /// buttons are laid out before the filters, whose width runs up to panelButtons.Left. The
        /// view's height ends one margin below the button strip; for example, a strip at Top 80 and
        /// 40 high with heightMargin 5 gives a height of 125.
        /// </summary>
        public override void ResizePanel(int chartWidth, int top)
        {
            //sets the bounds
            if (this.Top != top + this.heightMargin) this.Top = top + this.heightMargin;
            if (this.Width != chartWidth) this.Width = chartWidth;

            SetPictureBounds();
            SetChartInformationBounds();
            SetSwatchBounds();
            SetGroupColumnsBounds();
            SetButtonsBounds(0); 
            SetFiltersBounds();

            //sets the bounds
            int panelHeight = this.panelButtons.Top + this.panelButtons.Height + this.heightMargin;
            if (this.Height != panelHeight) this.Height = panelHeight;

            //bring the controls to the front
            this.panelChartInformation.BringToFront();
            this.panelButtons.BringToFront();
        }

        /// <summary>
        /// After the normal resize, the group column bounds are recomputed from spacerLeft through
        /// the overload that takes it.
        /// </summary>
        public override void ResizePanel(int chartWidth, int top, int spacerLeft)
        {
            //sets the bounds
            ResizePanel(chartWidth, top);

            SetGroupColumnsBounds(spacerLeft);
        }

        /// <summary>
        /// Acts only if the picture is visible and its panel exists. InitializePicture sets the
        /// panel to null in this view, so the body is skipped here. Otherwise the panel is
        /// right-aligned two margins from the edge and the picture is centered in it; for example,
        /// a 120-wide panel with a 100-wide picture gives Left = 10.
        /// </summary>
        public override void SetPictureBounds()
        {
            if (pictureBoxWebsiteImage != null)
            {
                if (pictureBoxWebsiteImage.Visible)
                {
                    if (this.panelWebsiteImage != null)
                    {
                        this.panelWebsiteImage.Left = this.Width - this.panelWebsiteImage.Width - this.widthMargin * 2;
                        pictureBoxWebsiteImage.Left = (panelWebsiteImage.Width - pictureBoxWebsiteImage.Width) / 2;

                        panelWebsiteImage.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// The chart panel is pinned to Top = heightMargin and stretches to one margin short of the
        /// right edge. The data label is hidden here. The rule line moves to four margins below the
        /// title.
        /// </summary>
        public override void SetChartInformationBounds()
        {
            int panelInfoHeight;

            if (this.panelChartInformation != null)
            {
                //sets the panelChartInformation
                if (this.panelChartInformation.Top != this.heightMargin) this.panelChartInformation.Top = this.heightMargin;
                if (this.panelChartInformation.Width != this.Width - this.panelChartInformation.Left - this.widthMargin)
                    this.panelChartInformation.Width = this.Width - this.panelChartInformation.Left - this.widthMargin;

                //set label chart title
                if (this.labelChartTitle.Width != this.panelChartInformation.Width - this.labelChartTitle.Left - this.widthMargin)
                    this.labelChartTitle.Width = this.panelChartInformation.Width - this.labelChartTitle.Left - this.widthMargin;
                this.labelChartTitle.BringToFront();

                //set labelChartInformationData
                if (this.labelChartInformationData.Width != this.panelChartInformation.Width -
                                                            this.labelChartInformationData.Left - this.widthMargin * 2)
                    this.labelChartInformationData.Width = this.panelChartInformation.Width -
                                                            this.labelChartInformationData.Left - this.widthMargin * 2;
                this.labelChartInformationData.Visible = false;

                //set panelLine
                if (this.panelLine.Top != this.labelChartTitle.Top + this.labelChartTitle.Height + this.heightMargin * 4)
                    this.panelLine.Top = this.labelChartTitle.Top + this.labelChartTitle.Height + this.heightMargin * 4;
                if (this.panelLine.Width != this.panelChartInformation.Width - this.panelLine.Left - this.widthMargin)
                    this.panelLine.Width = this.panelChartInformation.Width - this.panelLine.Left - this.widthMargin;
                this.panelLine.BringToFront();

                //set panelChartInformationHeight
                panelInfoHeight = this.GetHeightOfPanelControls(this.panelChartInformation);
                if (this.panelChartInformation.Height != this.heightMargin + panelInfoHeight + this.heightMargin * 4)
                    this.panelChartInformation.Height = this.heightMargin + panelInfoHeight + this.heightMargin * 4;

                //brings to front
                this.panelChartInformation.BringToFront();
            }
        }

        /// <summary>
        /// Sets fixed texts: "Categories" for the title, for this control and for its parent, and
        /// an empty string for the information label. This replaces any row-based title. The
        /// controller is not null-checked here before SetStatusBar is called.
        /// </summary>
        public override void SetChartInformationDataBounds()
        {
            //Set labels
            string infoText = "";
            this.labelChartTitle.Text = "Categories";
            this.Text = "Categories";
            if (this.Parent != null)
            {
                this.Parent.Text = "Categories";
            }

            //Set information
            this.labelChartInformationData.Text = infoText;

            //Brings to front
            this.labelChartTitle.BringToFront();
            this.labelChartInformationData.BringToFront();

            infoPanelController.SetStatusBar();
        }

        /// <summary>
        /// Empty in this view; edit and delete still call it, so any content added here runs after
        /// each of those actions.
        /// </summary>
        public override void SetChartInformationData()
        {

        }

        /// <summary>
        /// The filter strip sits one margin below the chart panel and takes heightMargin as its
        /// Left. It runs up to one margin before the button strip and matches that strip's height.
        /// The checkbox is right-aligned and centered vertically; for example, a 40-high strip with
        /// a 24-high checkbox gives Top = 8.
        /// </summary>
        public override void SetFiltersBounds()
        {
            //set panelFilteringObjects
            if (this.panelFilteringObjects.Top != this.panelChartInformation.Top + this.panelChartInformation.Height + this.heightMargin)
                this.panelFilteringObjects.Top = this.panelChartInformation.Top + this.panelChartInformation.Height + this.heightMargin;
            if (this.panelFilteringObjects.Left != this.heightMargin)
                this.panelFilteringObjects.Left = this.heightMargin;
            if (this.panelFilteringObjects.Width != this.panelButtons.Left - this.panelFilteringObjects.Left - this.widthMargin)
                this.panelFilteringObjects.Width = this.panelButtons.Left - this.panelFilteringObjects.Left - this.widthMargin;
            if (this.panelFilteringObjects.Height != this.panelButtons.Height) this.panelFilteringObjects.Height = this.panelButtons.Height;

            this.panelFilteringObjects.BringToFront();
            this.panelFilteringObjects.Visible = true;

            //set checkBoxShowDeleted
            if (this.checkBoxShowDeleted.Left != this.panelFilteringObjects.Width - this.checkBoxShowDeleted.Width - this.widthMargin)
                this.checkBoxShowDeleted.Left = this.panelFilteringObjects.Width - this.checkBoxShowDeleted.Width - this.widthMargin;
            if (this.checkBoxShowDeleted.Top != (panelFilteringObjects.Height - checkBoxShowDeleted.Height) / 2)
                this.checkBoxShowDeleted.Top = (panelFilteringObjects.Height - checkBoxShowDeleted.Height) / 2;
            this.checkBoxShowDeleted.Visible = true;
            this.checkBoxShowDeleted.BringToFront();
        }

        /// <summary>
        /// The headings panel stays one margin below the chart panel and as wide as the view.
        /// </summary>
        public override void SetGroupColumnsBounds()
        {
            if (this.panelGroupColumnHeadings.Top != this.panelChartInformation.Top + this.panelChartInformation.Height + this.heightMargin)
            {
                this.panelGroupColumnHeadings.Top = this.panelChartInformation.Top + this.panelChartInformation.Height + this.heightMargin;
            }
            if (this.panelGroupColumnHeadings.Width != this.Width)
            {
                this.panelGroupColumnHeadings.Width = this.Width;
            }

            this.panelGroupColumnHeadings.BringToFront();
        }

        /// <summary>
        /// intLeft selects the layout. With 0, the buttons are right-aligned from the strip width
        /// with one margin, and with 1 the same is done with two margins. Any other value is the x
        /// of Add, and the buttons are laid out left to right. Buttons move only while Delete is
        /// visible, and every button sits at y = 8.
        /// </summary>
        public override void SetButtonsBounds(int intLeft)
        {
            int panelButtonHeight;
            int panelButtonWidth;

            //set button bounds
            if (this.buttonDelete != null)
            {
                if (this.buttonDelete.Visible == true)
                {
                    if (intLeft == 0)
                    {
                        // For example, with a strip 260 wide, widthMargin 5 and 75-pixel buttons:
                        // Delete goes at 260 - 5 - 75 = 180, Edit at 180 - 5 - 75 = 100 and Add at
                        // 100 - 5 - 75 = 20.
                        intLeft = this.panelButtons.Width - this.widthMargin - this.buttonDelete.Width;
                        this.buttonDelete.Location = new Point(intLeft, 8);

                        intLeft = intLeft - this.widthMargin - this.buttonEdit.Width;
                        this.buttonEdit.Location = new Point(intLeft, 8);

                        intLeft = intLeft - this.widthMargin - this.buttonAdd.Width;
                        this.buttonAdd.Location = new Point(intLeft, 8);
                    }
                    else
                    {
                        if (intLeft == 1)
                        {
                            intLeft = this.panelButtons.Width - this.widthMargin * 2 - this.buttonDelete.Width;
                            this.buttonDelete.Location = new Point(intLeft, 8);

                            intLeft = intLeft - this.widthMargin - this.buttonEdit.Width;
                            this.buttonEdit.Location = new Point(intLeft, 8);

                            intLeft = intLeft - this.widthMargin - this.buttonAdd.Width;
                            this.buttonAdd.Location = new Point(intLeft, 8);
                        }
                        else
                        {
                            this.buttonAdd.Location = new Point(intLeft, 8);

                            intLeft = intLeft + buttonAdd.Width + this.widthMargin;
                            this.buttonEdit.Location = new Point(intLeft, 8);

                            intLeft = intLeft + buttonEdit.Width + this.widthMargin;
                            this.buttonDelete.Location = new Point(intLeft, 8);
                        }
                    }
                }
            }

            // The strip width is first set to the three button widths plus four margins. The later
            // GetWidthOfPanelControls step sets it again, so the value from that step is what
            // remains.
            if (this.panelButtons.Width != this.widthMargin + this.buttonAdd.Width +
                                                this.widthMargin + this.buttonEdit.Width +
                                                this.widthMargin + this.buttonDelete.Width +
                                                this.widthMargin)
                this.panelButtons.Width = this.widthMargin + this.buttonAdd.Width +
                                                this.widthMargin + this.buttonEdit.Width +
                                                this.widthMargin + this.buttonDelete.Width +
                                                this.widthMargin;
            panelButtonHeight = this.GetHeightOfPanelControls(this.panelButtons);
            // The height is the height of the strip's controls plus four margins.
            if (this.panelButtons.Height != this.heightMargin + panelButtonHeight + this.heightMargin + this.heightMargin + this.heightMargin) this.panelButtons.Height = this.heightMargin + panelButtonHeight + this.heightMargin + this.heightMargin + this.heightMargin;
            panelButtonWidth = this.GetWidthOfPanelControls(this.panelButtons);
            if (this.panelButtons.Width != this.widthMargin + panelButtonWidth) this.panelButtons.Width = this.widthMargin + panelButtonWidth;

            //set panelButtonss bounds
            if (this.panelButtons.Left != this.ClientSize.Width - panelButtons.Width - this.widthMargin)
                this.panelButtons.Left = this.ClientSize.Width - panelButtons.Width - this.widthMargin;
            if (this.panelButtons.Top != this.panelChartInformation.Top + this.panelChartInformation.Height + this.heightMargin)
                this.panelButtons.Top = this.panelChartInformation.Top + this.panelChartInformation.Height + this.heightMargin;

            this.panelButtons.BringToFront();
        }

        /// <summary>
        /// Enables all three buttons unconditionally; this view does not check the selection or the
        /// row count.
        /// </summary>
        public override void enableEditButtons()
        {
            this.buttonAdd.Enabled = true;
            this.buttonEdit.Enabled = true;
            this.buttonDelete.Enabled = true;
        }

        /// <summary>
        /// Returns false when there is no controller; otherwise returns the controller's Save
        /// result, which is where the dirty grid changes get persisted.
        /// </summary>
        public override bool Save()
        {
            bool saved = false;
            if (this.infoPanelController != null)
            {
                saved = infoPanelController.Save();
            }
            return saved;
        }

        #region Edit Menu Items
        //used by embedded frm
        public override void EnableMenuItems_Tools()
        {
            // The system-table menu state is applied first. Then create, open, save, render and
            // clipboard items are turned off, while stitching, print, customize, options and help
            // stay on. The flags are passed by position, so their order must match the parameter
            // order of EnableMenuItems_Tools. Nothing is sent when there is no current module.
            this.EnableMenuItems_Tools_SystemTables();

            bool menuCreate = false;
            bool menuOpen = false;
            bool menuSave = false;
            bool menuRender = false;
            bool menuCut = false;
            bool menuCopy = false;
            bool menuPaste = false;
            bool menuPasteAppend = false;
            bool menuStitchImage = true;
            bool menuStitchList = true;
            bool menuPrint = true;
            bool menuCustomize = true;
            bool menuOptions = true;
            bool menuHelp = true;

            //get the current moudle
            if (this.currentModule != null)
            {
                //enables or disables the menu items
                currentModule.EnableMenuItems_Tools(menuCreate, menuOpen, menuSave, menuRender, menuCut, menuCopy, menuPaste, menuPasteAppend, menuStitchImage, menuStitchList, menuPrint, menuCustomize, menuOptions, menuHelp);
            }
        }
        #endregion

        #endregion
    }
}
