/*
 * Builds and lays out the panel across the top of a chart window, and gives its buttons default
 * behaviour on the chart's grid. The constructor stores the status bar, grid and module, and
 * InitializeComponent creates the controls and wires their events to virtual handlers.
 * InitializePanel then fills and positions the controls in a fixed order. Layout flows downward:
 * the information area's bottom sets the top of the button and filter rows, the button row's left
 * edge limits the filter row's width, and the filter row's bottom gives the panel's height.
 * SetDirtyFlags keeps the dirty flag the same in panel and grid.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.InfoPanelView
{
    /// <summary>
    /// The panel across the top of a chart window: the chart's title over a line, an information
    /// area, a filter row (a combo box and a show-deleted check box) and the Add, Edit and Delete
    /// buttons. This base lays those out and, for the system-table charts that use it as it is,
    /// lets the buttons act on the chart's grid: Add appends a row, Edit moves to the selected
    /// row for typing and Delete marks the selected row deleted. The quilt pattern panels
    /// override the parts that differ.
    /// </summary>
    public class IInfoPanelView : System.Windows.Forms.Panel
    {
        private const string MODULENAME = "IInfoPanelView.cs";

        /// <summary>
        /// Name of the category whose items the quilt pattern panels work with; those panels also
        /// use it as a default chart title.
        /// </summary>
        public readonly string CATEGORYNAME_QUILTPATTERNS = "QuiltPatterns";

        #region members
        public ErrorLogger errorLogger = new ErrorLogger();
        public SuiteStatusBar suiteStatusBar;
        public IDatagridView currentDatagridView;
        public IInfoPanelController infoPanelController;
        public IAddEditItemView addEditItem;
        public IAddEditFormView currentForm;
        public easyModule currentModule;
        public Form mdiParent;

        /// <summary>
        /// The id the panel works on, with 0 meaning none. Subclasses set it, for instance the
        /// category item panel from its combo box.
        /// </summary>
        public int currentID = 0;
        /// <summary>
        /// Copied from the module in the constructor; stays 0 when no module is given.
        /// </summary>
        public int currentModuleID = 0;
        public int panelToolBarHeight = 0;
        /// <summary>
        /// Horizontal and vertical gaps in pixels, used throughout the layout arithmetic.
        /// </summary>
        public int widthMargin = 10;
        public int heightMargin = 2;

        public DataTable currentDataTable;
        public DataTable parentDataTable;
        public DataTable categoryItemsDataTable;
        public DataRow currentDataRow;

        /// <summary>
        /// Backing field of IsDirty. SetDirtyFlags sets it together with the grid's flag so the two
        /// stay equal.
        /// </summary>
        private bool isDirty = false;
        #endregion

        #region controls
        public Panel panelChartInformation;
        public Label labelChartTitle;
        public Panel panelLine;
        public Label labelChartInformationTitles;
        public Label labelChartInformationData;
        public Panel panelDesignImage;
        public PictureBox pictureBoxDesignImage;
        public Panel panelFilteringObjects;
        public Label labelComboBox;
        public ComboBox comboBox;
        public CheckBox checkBoxShowDeleted;
        public Panel panelButtons;
        public Button buttonAdd;
        public Button buttonEdit;
        public Button buttonDelete;
        public Panel panelGroupColumnHeadings;
        public Panel panelSource;
        public Panel panelSpacer;
        public Panel panelMatch;
        #endregion

        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        /// <summary>
        /// The panel builds its controls in InitializeComponent, which the panel subclasses call
        /// from their own constructors.
        /// </summary>
        public IInfoPanelView()
        {
        }

        public IInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule)
        {
            // The controls are built before the references are stored. A null module leaves
            // currentModuleID at 0.
            InitializeComponent();

            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModule = currentmodule;
            if (currentmodule != null)
            {
                currentModuleID = currentmodule.currentModuleID;
            }
        }

        #region initialize
        /// <summary>
        /// Creates every control and sets the sizes the later layout starts from. The combo box,
        /// check box and buttons are hooked to virtual handlers, so a subclass override receives
        /// their events. Layout is suspended while children are added and resumed without a layout
        /// pass, since InitializePanel positions everything afterwards.
        /// </summary>
        public void InitializeComponent()
        {
            this.panelChartInformation = new Panel();
            this.labelChartTitle = new Label();
            this.panelLine = new Panel();
            this.labelChartInformationTitles = new Label();
            this.labelChartInformationData = new Label();
            this.panelDesignImage = new Panel();
            this.pictureBoxDesignImage = new PictureBox();
            this.panelFilteringObjects = new Panel();
            this.labelComboBox = new Label();
            this.comboBox = new ComboBox();
            this.checkBoxShowDeleted = new CheckBox();
            this.panelButtons = new Panel();
            this.buttonAdd = new Button();
            this.buttonEdit = new Button();
            this.buttonDelete = new Button();
            this.panelGroupColumnHeadings = new Panel();
            this.panelSource = new Panel();
            this.panelSpacer = new Panel();
            this.panelMatch = new Panel();
            this.SuspendLayout();
            // 
            // labelChartTitle
            // 
            this.labelChartTitle.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            this.labelChartTitle.Name = "labelChartTitle";
            this.labelChartTitle.Size = new Size(300, 23);
            // 
            // panelLine
            // 
            this.panelLine.BackColor = SystemColors.ControlDark;
            this.panelLine.Name = "panelLine";
            this.panelLine.Size = new Size(300, 4);
            // 
            // labelChartInformationTitles, labelChartInformationData
            // 
            this.labelChartInformationTitles.Name = "labelChartInformationTitles";
            this.labelChartInformationData.Name = "labelChartInformationData";
            // 
            // panelChartInformation
            // 
            this.panelChartInformation.Controls.Add(this.labelChartTitle);
            this.panelChartInformation.Controls.Add(this.panelLine);
            this.panelChartInformation.Controls.Add(this.labelChartInformationTitles);
            this.panelChartInformation.Controls.Add(this.labelChartInformationData);
            this.panelChartInformation.Name = "panelChartInformation";
            this.panelChartInformation.Size = new Size(300, 40);
            // 
            // pictureBoxDesignImage
            // 
            this.pictureBoxDesignImage.Name = "pictureBoxDesignImage";
            this.pictureBoxDesignImage.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBoxDesignImage.Visible = false;
            this.panelDesignImage.Controls.Add(this.pictureBoxDesignImage);
            this.panelDesignImage.Name = "panelDesignImage";
            this.panelDesignImage.Visible = false;
            // 
            // labelComboBox, comboBox, checkBoxShowDeleted
            // 
            this.labelComboBox.Name = "labelComboBox";
            this.labelComboBox.Visible = false;
            this.comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox.Name = "comboBox";
            this.comboBox.Visible = false;
            this.comboBox.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);
            this.checkBoxShowDeleted.Name = "checkBoxShowDeleted";
            this.checkBoxShowDeleted.Text = "Show deleted";
            this.checkBoxShowDeleted.CheckedChanged += new EventHandler(this.checkBoxShowDeleted_CheckedChanged);
            // 
            // panelFilteringObjects
            // 
            this.panelFilteringObjects.Controls.Add(this.labelComboBox);
            this.panelFilteringObjects.Controls.Add(this.comboBox);
            this.panelFilteringObjects.Controls.Add(this.checkBoxShowDeleted);
            this.panelFilteringObjects.Name = "panelFilteringObjects";
            this.panelFilteringObjects.Size = new Size(200, 40);
            // 
            // buttonAdd, buttonEdit, buttonDelete
            // 
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new Size(75, 23);
            this.buttonAdd.Text = "&Add";
            this.buttonAdd.Click += new EventHandler(this.buttonAdd_Click);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new Size(75, 23);
            this.buttonEdit.Text = "&Edit";
            this.buttonEdit.Click += new EventHandler(this.buttonEdit_Click);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new Size(75, 23);
            this.buttonDelete.Text = "&Delete";
            this.buttonDelete.Click += new EventHandler(this.buttonDelete_Click);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonAdd);
            this.panelButtons.Controls.Add(this.buttonEdit);
            this.panelButtons.Controls.Add(this.buttonDelete);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new Size(245, 40);
            // 
            // panelGroupColumnHeadings
            // 
            this.panelGroupColumnHeadings.Controls.Add(this.panelSource);
            this.panelGroupColumnHeadings.Controls.Add(this.panelSpacer);
            this.panelGroupColumnHeadings.Controls.Add(this.panelMatch);
            this.panelGroupColumnHeadings.Name = "panelGroupColumnHeadings";
            // 
            // IInfoPanelView
            // 
            this.Controls.Add(this.panelChartInformation);
            this.Controls.Add(this.panelDesignImage);
            this.Controls.Add(this.panelFilteringObjects);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.panelGroupColumnHeadings);
            this.Name = "IInfoPanelView";
            this.Size = new Size(600, 100);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Lays the panel out under the tool bar and fills it.
        /// </summary>
        public virtual void InitializePanel(int paneltoolbarheight)
        {
            // The order matters. The information area must be placed before the buttons and
            // filters, which take their top from its bottom. The buttons must be placed before
            // SetFiltersBounds, which sizes the filter row up to panelButtons.Left.
            // InitializeButtons also calls EnableEditButtons, so the grid should already be set.
            panelToolBarHeight = paneltoolbarheight;
            InitializeData();
            InitializeChartInformation();
            InitializePicture();
            InitializeButtons();
            InitializeFilters();
            InitializeGroupHeadings();
            SetButtonsBounds(0);
            SetFiltersBounds();
            // The height ends just under the filter row. With the information area at 2 and 40
            // high, the row is at 44 and 40 high, so Height is 44 + 40 + 2 * 2 = 88.
            Height = panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin * 2;
            SetStatusBar();
        }

        public virtual void InitializeData()
        {
            InitializeCurrentDataRow();
        }

        /// <summary>
        /// The grid's selected row becomes the panel's current row.
        /// </summary>
        public virtual void InitializeCurrentDataRow()
        {
            if (currentDatagridView != null)
            {
                // A null grid leaves the current row unchanged.
                currentDataRow = currentDatagridView.CurrentDataRow;
            }
        }

        public virtual void InitializeChartInformation()
        {
            panelChartInformation.Location = new Point(2, heightMargin);
            // The information area is 40 high and 20 narrower than the panel.
            panelChartInformation.Size = new Size(Width - widthMargin * 2, 40);
            InitializeChartTitle();
            InitializeInformationLabel();
            InitializeInformationData();
        }

        public virtual void InitializeChartTitle()
        {
            labelChartTitle.Visible = true;
            // The title sits at (10, 2) and is 23 high. The line goes 2 pixels below it, at y 27,
            // and both are at least 10 wide.
            labelChartTitle.Location = new Point(widthMargin, heightMargin);
            labelChartTitle.Size = new Size(Math.Max(Width - labelChartTitle.Left - widthMargin, 10), 23);
            panelLine.Visible = true;
            panelLine.Location = new Point(widthMargin, labelChartTitle.Top + labelChartTitle.Height + heightMargin);
            panelLine.Size = new Size(Math.Max(Width - panelLine.Left - widthMargin, 10), 4);
        }

        public virtual void InitializeInformationLabel()
        {
            labelChartInformationTitles.Visible = false;
        }

        public virtual void InitializeInformationData()
        {
            labelChartInformationData.Visible = false;
        }

        public virtual void InitializePicture()
        {
        }

        public virtual void InitializeFilters()
        {
            // Puts the filter row under the information area; SetFiltersBounds later sets the same
            // top again.
            panelFilteringObjects.Location = new Point(2, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            checkBoxShowDeleted.Visible = true;
            panelFilteringObjects.Visible = true;
        }

        public virtual void InitializeButtons()
        {
            buttonAdd.Visible = true;
            buttonEdit.Visible = true;
            buttonDelete.Visible = true;
            EnableEditButtons();
        }

        public virtual void InitializeGroupHeadings()
        {
            // A zero size keeps the headings area out of view on charts that do not fill it.
            panelGroupColumnHeadings.Size = new Size(0, 0);
        }
        #endregion

        #region events
        public virtual void Form_Activated(object sender, EventArgs e)
        {
            EnableButtons();
        }

        public virtual void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Keys typed in the panel's find box; the panels with a find box act on them.
        /// </summary>
        public virtual void FindBox_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Shows or hides the grid's deleted rows.
        /// </summary>
        public virtual void checkBoxShowDeleted_CheckedChanged(object sender, EventArgs e)
        {
            if (currentDatagridView != null)
            {
                // Keeps the parent the grid was showing and changes only the show-deleted flag.
                currentDatagridView.ApplyFilter(currentDatagridView.shownParentID, checkBoxShowDeleted.Checked);
            }
        }

        /// <summary>
        /// Appends a row to the grid for the user to fill in.
        /// </summary>
        public virtual void buttonAdd_Click(object sender, EventArgs e)
        {
            if (currentDatagridView != null)
            {
                // After the add, the dirty flags take the grid's own flag rather than being forced
                // to true.
                currentDatagridView.AddRowToChart();
                currentDatagridView.Focus();
                SetDirtyFlags(currentDatagridView.IsDirty);
                currentDatagridView.EnableMenuItems();
            }
            EnableEditButtons();
        }

        /// <summary>
        /// Puts the grid's selected row into editing.
        /// </summary>
        public virtual void buttonEdit_Click(object sender, EventArgs e)
        {
            if ((currentDatagridView != null) && (currentDatagridView.CurrentDataRow != null))
            {
                currentDatagridView.Focus();
                // Editing starts in the second column style of the first table style. If there are
                // fewer than two columns, null is passed as the column.
                currentDatagridView.BeginEdit(currentDatagridView.TableStyles.Count > 0 && currentDatagridView.TableStyles[0].GridColumnStyles.Count > 1
                    ? currentDatagridView.TableStyles[0].GridColumnStyles[1] : null, currentDatagridView.CurrentRowIndex);
            }
        }

        /// <summary>
        /// Marks the grid's selected row deleted once the user confirms.
        /// </summary>
        public virtual void buttonDelete_Click(object sender, EventArgs e)
        {
            if ((currentDatagridView != null) && (currentDatagridView.CurrentDataRow != null))
            {
                CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
                DialogResult result = commonFormFunctions.MsgBox(mdiParent, currentDatagridView.GetDeleteMessage(), "Confirm Delete", MessageBoxButtons.YesNo);

                if (result == DialogResult.Yes)
                {
                    // A confirmed delete marks both panel and grid dirty.
                    currentDatagridView.DeleteRow();
                    SetDirtyFlags(true);
                    currentDatagridView.EnableMenuItems();
                }
                commonFormFunctions = null;
            }
            // Runs after either answer, because a delete can leave the view with no rows, which
            // turns Edit and Delete off.
            EnableEditButtons();
        }
        #endregion

        #region layout
        public virtual void ResizePanel(int chartWidth, int top)
        {
            // Top and Width are set only when they differ. The children are laid out again only
            // when the width changes, but Height is recomputed on every call.
            if (Top != top)
            {
                Top = top;
            }
            if (Width != chartWidth)
            {
                Width = chartWidth;

                SetPictureBounds();
                SetChartInformationBounds();
                SetSwatchBounds();
                SetGroupColumnsBounds();
                SetButtonsBounds(0);
                SetFiltersBounds();
            }
            Height = panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin * 2;
        }

        public virtual void ResizePanel(int chartWidth, int top, int spacerLeft)
        {
            // Applies the normal resize first, then passes the spacer position to the group
            // columns layout.
            ResizePanel(chartWidth, top);
            SetGroupColumnsBounds(spacerLeft);
        }

        public virtual void SetPictureBounds()
        {
        }

        public virtual void SetChartInformationBounds()
        {
            // Each width has a floor of 10, so a very narrow panel still gives positive sizes.
            panelChartInformation.Width = Math.Max(Width - widthMargin, 10);
            labelChartTitle.Width = Math.Max(panelChartInformation.Width - labelChartTitle.Left - widthMargin, 10);
            panelLine.Width = Math.Max(panelChartInformation.Width - widthMargin * 2, 10);
        }

        public virtual void SetSwatchBounds()
        {
        }

        public virtual void SetGroupColumnsBounds()
        {
        }

        public virtual void SetGroupColumnsBounds(int spacerLeft)
        {
        }

        /// <summary>
        /// Right-aligns the three buttons in their panel, Delete last, under the information area.
        /// </summary>
        public virtual void SetButtonsBounds(int intLeft)
        {
            // With the default 75-wide buttons, the panel is 10 + 75 + 10 + 75 + 10 + 75 + 10 =
            // 265 wide. In a 600-wide panel it sits at x 325 (never below 0). Inside it, Delete is
            // at 180, Edit at 95 and Add at 10.
            panelButtons.Size = new Size(widthMargin + buttonAdd.Width + widthMargin + buttonEdit.Width + widthMargin + buttonDelete.Width + widthMargin, 40);
            panelButtons.Location = new Point(Math.Max(Width - panelButtons.Width - widthMargin, 0), panelChartInformation.Top + panelChartInformation.Height + heightMargin);

            int left = panelButtons.Width - widthMargin - buttonDelete.Width;
            buttonDelete.Location = new Point(left, 8);
            left = left - widthMargin - buttonEdit.Width;
            buttonEdit.Location = new Point(left, 8);
            left = left - widthMargin - buttonAdd.Width;
            buttonAdd.Location = new Point(left, 8);
        }

        /// <summary>
        /// The filter row runs from the left edge up to the buttons: the combo box with its label
        /// when shown, and the show-deleted check box at its right end.
        /// </summary>
        public virtual void SetFiltersBounds()
        {
            panelFilteringObjects.Top = panelChartInformation.Top + panelChartInformation.Height + heightMargin;
            // Continuing the 600-wide example, the row is 315 wide (at least 120) and the check
            // box sits at x 205. The combo box starts at x 102 and is 205 - 10 - 102 = 93 wide,
            // with a minimum of 40.
            panelFilteringObjects.Size = new Size(Math.Max(panelButtons.Left - widthMargin, 120), 40);
            checkBoxShowDeleted.Size = new Size(100, 24);
            checkBoxShowDeleted.Location = new Point(Math.Max(panelFilteringObjects.Width - checkBoxShowDeleted.Width - widthMargin, 0), 8);
            labelComboBox.Size = new Size(100, 23);
            labelComboBox.Location = new Point(2, 11);
            comboBox.Location = new Point(labelComboBox.Left + labelComboBox.Width, 8);
            comboBox.Size = new Size(Math.Max(checkBoxShowDeleted.Left - widthMargin - comboBox.Left, 40), 23);
        }

        public virtual void SetChartInformationDataBounds()
        {
        }

        public virtual void SetChartInformationData()
        {
        }
        #endregion

        #region state
        /// <summary>
        /// Add is always on; Edit and Delete only while the grid shows rows.
        /// </summary>
        public virtual void EnableEditButtons()
        {
            buttonAdd.Enabled = true;

            // Counts rows in the grid's current view, so a view filtered down to nothing also
            // turns Edit and Delete off.
            bool hasRows = (currentDatagridView != null) && (currentDatagridView.CurrentDataView != null) && (currentDatagridView.CurrentDataView.Count > 0);
            buttonEdit.Enabled = hasRows;
            buttonDelete.Enabled = hasRows;
        }

        public virtual void EnableButtons()
        {
            EnableEditButtons();
        }

        /// <summary>
        /// Turns the add-to-wish-list and add-to-inventory actions on or off; the panels without
        /// those actions have nothing to change.
        /// </summary>
        public virtual void enableAddThreadButtons(bool enableAddToMyWishListButtons, bool enableAddToInventoryButtons)
        {
        }

        public virtual void LoadComboBox()
        {
            if (infoPanelController != null)
            {
                infoPanelController.LoadComboBox(comboBox);
            }
        }

        public virtual void LoadComboBox(bool reload)
        {
            // With reload set, the controller's parentDataTable is cleared before loading. Without
            // a controller, both overloads do nothing.
            if (reload && (infoPanelController != null))
            {
                infoPanelController.parentDataTable = null;
            }
            LoadComboBox();
        }

        public virtual bool Save()
        {
            // Returns true when there is no controller, so a panel with nothing to save reports
            // success.
            bool isSaved = true;

            if (infoPanelController != null)
            {
                isSaved = infoPanelController.Save();
            }

            return isSaved;
        }

        public virtual void SetDirtyFlags(bool isdirty)
        {
            IsDirty = isdirty;
            if (currentDatagridView != null)
            {
                currentDatagridView.IsDirty = isdirty;
            }
        }

        public virtual void SetStatusBar()
        {
            // The status bar shows the chart title as the current parent.
            SetStatusBar(labelChartTitle.Text);
        }

        public virtual void SetStatusBar(string categoryItemName)
        {
            if (suiteStatusBar != null)
            {
                suiteStatusBar.UpdateCurrentParentPanel(categoryItemName);
            }
        }
        #endregion
    }
}
