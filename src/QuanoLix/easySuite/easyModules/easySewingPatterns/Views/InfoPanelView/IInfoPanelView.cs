/*
 * A Windows Forms panel that sits above a chart and forms the base of the module's info panels.
 * Derived panels fill it through virtual hooks. InitializePanel runs InitializeData, then the
 * chart-information, button and filter layout, and then sizes the panel to the lowest visible
 * sub-panel. Which constructor was used decides whether the Add, Edit and Delete buttons and the
 * combo box act on a data grid or on a links view. The panel keeps the current id and row, the
 * parent table listed in the combo box, and an images table whose rows the previous and next
 * buttons step through, skipping rows marked deleted.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.PictureView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ImageViewerView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.LinksView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.InfoPanelView
{
    /// <summary>
    /// Base of the info panels shown above a chart: a title with a line under it, an information
    /// text, the item's picture with previous/next buttons and an enlarge link, a filter row (a
    /// combo box and a "show deleted" check box), the Add/Edit/Delete buttons and the group column
    /// headings. The derived panels lay these out and fill them; the base versions of the layout
    /// and button hooks do nothing.
    /// </summary>
    public class IInfoPanelView : System.Windows.Forms.Panel
    {
        /// <summary>
        /// Source name passed to the error logger when GetImage fails.
        /// </summary>
        private const string MODULENAME = "IInfoPanelView.cs";

        #region Constants

        public readonly string CATEGORYNAME_SEWINGPATTERNS = "Sewing Patterns";

        #endregion

        #region Variables

        /// <summary>
        /// Created by InitializeComponent and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// When set, InitializeCurrentID copies the current id and row into this controller.
        /// </summary>
        public IInfoPanelController infoPanelController;
        public SuiteStatusBar suiteStatusBar;
        public easyModule currentModule;
        /// <summary>
        /// Owner of the image viewer and of the delete confirmation box.
        /// </summary>
        public Form mdiParent;

        public IAddEditFormView currentForm;
        public IDatagridView currentDatagridView;
        public ILinksView currentLinksView;
        public SewingPatternAddEditItemView addEditItem;
        public PictureForm pictureForm;

        public DataTable currentDataTable;
        public DataRow currentDataRow;
        /// <summary>
        /// The combo box is shown only when this table and parentNameFieldName are both set; a
        /// derived InitializeData fills it only while it is null, so it is loaded once per panel.
        /// </summary>
        public DataTable parentDataTable;
        /// <summary>
        /// Id and name columns of parentDataTable, which the combo box lists; a panel over a links
        /// view picks the list, category item or keyword whose sewing patterns it shows.
        /// </summary>
        public string parentIDFieldName;
        public string parentNameFieldName;
        /// <summary>
        /// Rows browsed by the picture buttons. A row counts as deleted when its RowState is
        /// Deleted or its is-deleted column converts to true.
        /// </summary>
        public DataTable moduleItemImagesDataTable;

        public string COLUMNNAME_SORT = "SORT";

        /// <summary>
        /// Set from the combo box or from the current row's first column; 0 until one of those
        /// runs.
        /// </summary>
        public int currentID = 0;
        public int currentModuleID = 0;
        /// <summary>
        /// The chart index and chart number are stored by the three-argument InitializePanel.
        /// </summary>
        public int currentChartIndex = 0;
        public int currentChartNumber = 0;
        /// <summary>
        /// Index into moduleItemImagesDataTable of the image shown, including rows that are
        /// deleted.
        /// </summary>
        public int currentImageIndex = 0;

        /// <summary>
        /// Replaced by the argument of InitializePanel.
        /// </summary>
        public int panelToolBarHeight = 30;
        /// <summary>
        /// Horizontal gap used between labels, combo box, check box and buttons.
        /// </summary>
        public int widthMargin = 10;
        /// <summary>
        /// Vertical gap between the stacked sub-panels, also added below the lowest one.
        /// </summary>
        public int heightMargin = 2;

        private bool isDirty = false;

        #endregion

        #region Controls

        public System.Windows.Forms.Panel panelChartInformation;
        public System.Windows.Forms.Label labelChartTitle;
        public System.Windows.Forms.Panel panelLine;
        public System.Windows.Forms.Label labelChartInformationTitles;
        public System.Windows.Forms.Label labelChartInformationData;

        public System.Windows.Forms.Panel panelDesignImage;
        public System.Windows.Forms.PictureBox pictureBoxDesignImage;
        public System.Windows.Forms.LinkLabel linkLabelEnlargePicture;
        public System.Windows.Forms.Button buttonPrevImage;
        public System.Windows.Forms.Button buttonNextImage;

        public System.Windows.Forms.Panel panelFilteringObjects;
        public System.Windows.Forms.Label labelComboBox;
        public System.Windows.Forms.ComboBox comboBox;
        public System.Windows.Forms.CheckBox checkBoxShowDeleted;

        public System.Windows.Forms.Panel panelButtons;
        public System.Windows.Forms.Button buttonAdd;
        public System.Windows.Forms.Button buttonEdit;
        public System.Windows.Forms.Button buttonDelete;
        public System.Windows.Forms.Button buttonShowThreads;
        public System.Windows.Forms.Button buttonShowVariegated;

        public System.Windows.Forms.Panel panelGroupColumnHeadings;
        public System.Windows.Forms.Panel panelSource;
        public System.Windows.Forms.Panel panelSpacer;
        public System.Windows.Forms.Panel panelMatch;

        #endregion

        #region Properties

        /// <summary>
        /// Set through SetDirtyFlags: after an Add over a grid it copies the grid's own flag, and
        /// after a confirmed grid delete it becomes true.
        /// </summary>
        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Builds no controls. InitializeComponent must run before any layout or handler method,
        /// because they use the controls directly.
        /// </summary>
        public IInfoPanelView()
        {
        }

        /// <summary>
        /// A panel over a grid of the module: its buttons add, edit and delete the grid's rows.
        /// </summary>
        public IInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule)
        {
            // Runs first so the control fields exist before anything reads them.
            InitializeComponent();
            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModule = currentmodule;
            // With no module, currentModuleID stays 0, so selectModuleRows then keeps rows whose
            // module id reads "0".
            if (currentmodule != null)
            {
                currentModuleID = currentmodule.currentModuleID;
            }
        }

        /// <summary>
        /// A panel over a links view: its buttons add, edit and delete the links.
        /// </summary>
        public IInfoPanelView(SuiteStatusBar suitestatusbar, ILinksView currentlinksview, easyModule currentmodule)
        {
            InitializeComponent();
            suiteStatusBar = suitestatusbar;
            // currentDatagridView stays null here. That null is what sends every button and combo
            // handler down its links-view branch.
            currentLinksView = currentlinksview;
            currentModule = currentmodule;
            if (currentmodule != null)
            {
                currentModuleID = currentmodule.currentModuleID;
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Child controls sit in Controls and are disposed by the base Panel; only the components
        /// container needs explicit disposal here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region InitializeComponent

        /// <summary>
        /// Builds the panel's controls. The derived panels call this first in their constructors.
        /// </summary>
        public void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelChartInformation = new System.Windows.Forms.Panel();
            this.labelChartTitle = new System.Windows.Forms.Label();
            this.panelLine = new System.Windows.Forms.Panel();
            this.labelChartInformationTitles = new System.Windows.Forms.Label();
            this.labelChartInformationData = new System.Windows.Forms.Label();
            this.panelDesignImage = new System.Windows.Forms.Panel();
            this.pictureBoxDesignImage = new System.Windows.Forms.PictureBox();
            this.linkLabelEnlargePicture = new System.Windows.Forms.LinkLabel();
            this.buttonPrevImage = new System.Windows.Forms.Button();
            this.buttonNextImage = new System.Windows.Forms.Button();
            this.panelFilteringObjects = new System.Windows.Forms.Panel();
            this.labelComboBox = new System.Windows.Forms.Label();
            this.comboBox = new System.Windows.Forms.ComboBox();
            this.checkBoxShowDeleted = new System.Windows.Forms.CheckBox();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonShowThreads = new System.Windows.Forms.Button();
            this.buttonShowVariegated = new System.Windows.Forms.Button();
            this.panelGroupColumnHeadings = new System.Windows.Forms.Panel();
            this.panelSource = new System.Windows.Forms.Panel();
            this.panelSpacer = new System.Windows.Forms.Panel();
            this.panelMatch = new System.Windows.Forms.Panel();
            this.panelChartInformation.SuspendLayout();
            this.panelDesignImage.SuspendLayout();
            this.panelFilteringObjects.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.panelGroupColumnHeadings.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelChartInformation
            // 
            this.panelChartInformation.Controls.Add(this.labelChartTitle);
            this.panelChartInformation.Controls.Add(this.panelLine);
            this.panelChartInformation.Controls.Add(this.labelChartInformationTitles);
            this.panelChartInformation.Controls.Add(this.labelChartInformationData);
            this.panelChartInformation.Location = new System.Drawing.Point(2, 32);
            this.panelChartInformation.Name = "panelChartInformation";
            this.panelChartInformation.Size = new System.Drawing.Size(600, 150);
            this.panelChartInformation.TabIndex = 0;
            // 
            // labelChartTitle
            // 
            this.labelChartTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelChartTitle.Location = new System.Drawing.Point(10, 2);
            this.labelChartTitle.Name = "labelChartTitle";
            this.labelChartTitle.Size = new System.Drawing.Size(580, 23);
            this.labelChartTitle.TabIndex = 0;
            // 
            // panelLine
            // 
            this.panelLine.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panelLine.Location = new System.Drawing.Point(10, 27);
            this.panelLine.Name = "panelLine";
            this.panelLine.Size = new System.Drawing.Size(580, 4);
            this.panelLine.TabIndex = 1;
            // 
            // labelChartInformationTitles
            // 
            this.labelChartInformationTitles.Location = new System.Drawing.Point(10, 33);
            this.labelChartInformationTitles.Name = "labelChartInformationTitles";
            this.labelChartInformationTitles.Size = new System.Drawing.Size(130, 100);
            this.labelChartInformationTitles.TabIndex = 2;
            // 
            // labelChartInformationData
            // 
            this.labelChartInformationData.Location = new System.Drawing.Point(150, 33);
            this.labelChartInformationData.Name = "labelChartInformationData";
            this.labelChartInformationData.Size = new System.Drawing.Size(430, 100);
            this.labelChartInformationData.TabIndex = 3;
            // 
            // panelDesignImage
            // 
            this.panelDesignImage.BackColor = System.Drawing.Color.White;
            this.panelDesignImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelDesignImage.Controls.Add(this.pictureBoxDesignImage);
            this.panelDesignImage.Location = new System.Drawing.Point(633, 32);
            this.panelDesignImage.Name = "panelDesignImage";
            this.panelDesignImage.Size = new System.Drawing.Size(144, 144);
            this.panelDesignImage.TabIndex = 1;
            // 
            // pictureBoxDesignImage
            // 
            this.pictureBoxDesignImage.BackColor = System.Drawing.Color.White;
            this.pictureBoxDesignImage.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxDesignImage.Name = "pictureBoxDesignImage";
            this.pictureBoxDesignImage.Size = new System.Drawing.Size(140, 140);
            this.pictureBoxDesignImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxDesignImage.TabIndex = 0;
            this.pictureBoxDesignImage.TabStop = false;
            this.pictureBoxDesignImage.DoubleClick += new System.EventHandler(this.pictureBoxDesignImage_DoubleClick);
            // 
            // linkLabelEnlargePicture
            // 
            this.linkLabelEnlargePicture.AutoSize = true;
            this.linkLabelEnlargePicture.Location = new System.Drawing.Point(670, 178);
            this.linkLabelEnlargePicture.Name = "linkLabelEnlargePicture";
            this.linkLabelEnlargePicture.Size = new System.Drawing.Size(80, 13);
            this.linkLabelEnlargePicture.TabIndex = 2;
            this.linkLabelEnlargePicture.TabStop = true;
            this.linkLabelEnlargePicture.Text = "Enlarge Picture";
            this.linkLabelEnlargePicture.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelEnlargePicture_LinkClicked);
            // 
            // buttonPrevImage
            // 
            this.buttonPrevImage.Location = new System.Drawing.Point(633, 178);
            this.buttonPrevImage.Name = "buttonPrevImage";
            this.buttonPrevImage.Size = new System.Drawing.Size(30, 23);
            this.buttonPrevImage.TabIndex = 3;
            this.buttonPrevImage.Text = "<";
            this.buttonPrevImage.Click += new System.EventHandler(this.buttonPrevious_Click);
            // 
            // buttonNextImage
            // 
            this.buttonNextImage.Location = new System.Drawing.Point(747, 178);
            this.buttonNextImage.Name = "buttonNextImage";
            this.buttonNextImage.Size = new System.Drawing.Size(30, 23);
            this.buttonNextImage.TabIndex = 4;
            this.buttonNextImage.Text = ">";
            this.buttonNextImage.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // panelFilteringObjects
            // 
            this.panelFilteringObjects.Controls.Add(this.labelComboBox);
            this.panelFilteringObjects.Controls.Add(this.comboBox);
            this.panelFilteringObjects.Controls.Add(this.checkBoxShowDeleted);
            this.panelFilteringObjects.Location = new System.Drawing.Point(2, 200);
            this.panelFilteringObjects.Name = "panelFilteringObjects";
            this.panelFilteringObjects.Size = new System.Drawing.Size(400, 40);
            this.panelFilteringObjects.TabIndex = 5;
            this.panelFilteringObjects.Visible = false;
            // 
            // labelComboBox
            // 
            this.labelComboBox.Location = new System.Drawing.Point(2, 10);
            this.labelComboBox.Name = "labelComboBox";
            this.labelComboBox.Size = new System.Drawing.Size(100, 23);
            this.labelComboBox.TabIndex = 0;
            this.labelComboBox.Visible = false;
            // 
            // comboBox
            // 
            this.comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox.Location = new System.Drawing.Point(104, 8);
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new System.Drawing.Size(180, 21);
            this.comboBox.TabIndex = 1;
            this.comboBox.Visible = false;
            this.comboBox.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // checkBoxShowDeleted
            // 
            this.checkBoxShowDeleted.Location = new System.Drawing.Point(290, 2);
            this.checkBoxShowDeleted.Name = "checkBoxShowDeleted";
            this.checkBoxShowDeleted.Size = new System.Drawing.Size(100, 36);
            this.checkBoxShowDeleted.TabIndex = 2;
            this.checkBoxShowDeleted.Text = "Show Deleted";
            this.checkBoxShowDeleted.Visible = false;
            this.checkBoxShowDeleted.CheckedChanged += new System.EventHandler(this.checkBoxShowDeleted_CheckedChanged);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonAdd);
            this.panelButtons.Controls.Add(this.buttonEdit);
            this.panelButtons.Controls.Add(this.buttonDelete);
            this.panelButtons.Controls.Add(this.buttonShowThreads);
            this.panelButtons.Controls.Add(this.buttonShowVariegated);
            this.panelButtons.Location = new System.Drawing.Point(2, 200);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(400, 40);
            this.panelButtons.TabIndex = 6;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(100, 8);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAdd.TabIndex = 0;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonEdit
            // 
            this.buttonEdit.Location = new System.Drawing.Point(185, 8);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size(75, 23);
            this.buttonEdit.TabIndex = 1;
            this.buttonEdit.Text = "Edit";
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(270, 8);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(75, 23);
            this.buttonDelete.TabIndex = 2;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonShowThreads
            // 
            this.buttonShowThreads.Location = new System.Drawing.Point(2, 8);
            this.buttonShowThreads.Name = "buttonShowThreads";
            this.buttonShowThreads.Size = new System.Drawing.Size(40, 23);
            this.buttonShowThreads.TabIndex = 3;
            this.buttonShowThreads.Visible = false;
            // 
            // buttonShowVariegated
            // 
            this.buttonShowVariegated.Location = new System.Drawing.Point(46, 8);
            this.buttonShowVariegated.Name = "buttonShowVariegated";
            this.buttonShowVariegated.Size = new System.Drawing.Size(40, 23);
            this.buttonShowVariegated.TabIndex = 4;
            this.buttonShowVariegated.Visible = false;
            // 
            // panelGroupColumnHeadings
            // 
            this.panelGroupColumnHeadings.Controls.Add(this.panelSource);
            this.panelGroupColumnHeadings.Controls.Add(this.panelSpacer);
            this.panelGroupColumnHeadings.Controls.Add(this.panelMatch);
            this.panelGroupColumnHeadings.Location = new System.Drawing.Point(2, 242);
            this.panelGroupColumnHeadings.Name = "panelGroupColumnHeadings";
            this.panelGroupColumnHeadings.Size = new System.Drawing.Size(0, 0);
            this.panelGroupColumnHeadings.TabIndex = 7;
            // 
            // panelSource
            // 
            this.panelSource.Location = new System.Drawing.Point(0, 0);
            this.panelSource.Name = "panelSource";
            this.panelSource.Size = new System.Drawing.Size(0, 0);
            this.panelSource.TabIndex = 0;
            // 
            // panelSpacer
            // 
            this.panelSpacer.Location = new System.Drawing.Point(0, 0);
            this.panelSpacer.Name = "panelSpacer";
            this.panelSpacer.Size = new System.Drawing.Size(0, 0);
            this.panelSpacer.TabIndex = 1;
            // 
            // panelMatch
            // 
            this.panelMatch.Location = new System.Drawing.Point(0, 0);
            this.panelMatch.Name = "panelMatch";
            this.panelMatch.Size = new System.Drawing.Size(0, 0);
            this.panelMatch.TabIndex = 2;
            // 
            // IInfoPanelView
            // 
            this.Controls.Add(this.panelChartInformation);
            this.Controls.Add(this.panelDesignImage);
            this.Controls.Add(this.linkLabelEnlargePicture);
            this.Controls.Add(this.buttonPrevImage);
            this.Controls.Add(this.buttonNextImage);
            this.Controls.Add(this.panelFilteringObjects);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.panelGroupColumnHeadings);
            this.Name = "IInfoPanelView";
            this.Size = new System.Drawing.Size(800, 250);
            this.panelChartInformation.ResumeLayout(false);
            this.panelDesignImage.ResumeLayout(false);
            this.panelFilteringObjects.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.panelGroupColumnHeadings.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Initialize (overridden by each panel)

        /// <summary>
        /// The title at the top, the buttons under it, and under them the filters: the combo box of
        /// parents when the panel has a parent table, and Show Deleted over a grid.
        /// </summary>
        public virtual void InitializePanel(int paneltoolbarheight)
        {
            // Stored before the hooks run, so overrides can read it.
            panelToolBarHeight = paneltoolbarheight;

            // InitializeData comes first because InitializeFilters reads parentDataTable.
            // SetButtonsBounds must precede SetFiltersBounds, since the filter row is placed under
            // the button panel.
            InitializeData();
            InitializeChartInformation();
            InitializeButtons();
            SetButtonsBounds(0);
            InitializeFilters();
            SetFiltersBounds();
            // Example: the chart information at top 2 with height 27+4+2=33 ends at 35. The
            // buttons then sit at 37 and end at 77, and the filters sit at 79 and end at 119, so
            // Height becomes 119+2=121 when both sub-panels are shown.
            Height = getPanelsBottom() + heightMargin;
        }

        /// <summary>
        /// The one-argument call is virtual, so a derived panel's override runs after the chart
        /// index and number are stored.
        /// </summary>
        public virtual void InitializePanel(int paneltoolbarheight, int currentchartindex, int currentchartnumber)
        {
            currentChartIndex = currentchartindex;
            currentChartNumber = currentchartnumber;
            InitializePanel(paneltoolbarheight);
        }

        /// <summary>
        /// Hook where a derived panel loads parentDataTable and names its id and name columns.
        /// </summary>
        public virtual void InitializeData()
        {
        }

        /// <summary>
        /// Title-only layout: the information labels, picture controls and group headings are
        /// hidden.
        /// </summary>
        public virtual void InitializeChartInformation()
        {
            panelChartInformation.Visible = true;
            panelChartInformation.Location = new Point(2, 2);
            labelChartTitle.Visible = true;
            labelChartInformationTitles.Visible = false;
            labelChartInformationData.Visible = false;
            // Cuts the panel to just under the title line: 27 + 4 + 2 = 33 pixels.
            panelChartInformation.Height = panelLine.Top + panelLine.Height + heightMargin;
            panelDesignImage.Visible = false;
            linkLabelEnlargePicture.Visible = false;
            buttonPrevImage.Visible = false;
            buttonNextImage.Visible = false;
            panelGroupColumnHeadings.Visible = false;
        }

        public virtual void InitializeChartTitle()
        {
        }

        /// <summary>
        /// Places the information titles label under the title line, left of the data label.
        /// </summary>
        public virtual void InitializeInformationLabel()
        {
            labelChartInformationTitles.Visible = true;
            // With the designer values this is x 10, y 27+4+2 = 33, and width 140-10 = 130; the
            // height is kept.
            labelChartInformationTitles.Location = new Point(widthMargin, panelLine.Top + panelLine.Height + heightMargin);
            labelChartInformationTitles.Size = new Size(140 - widthMargin, labelChartInformationTitles.Height);
            // Drawn above any sibling it overlaps.
            labelChartInformationTitles.BringToFront();
        }

        public virtual void InitializeInformationData()
        {
        }

        public virtual void InitializePicture()
        {
        }

        public virtual void InitializePicture(Image image)
        {
            if (pictureBoxDesignImage != null)
            {
                pictureBoxDesignImage.Image = image;
            }
        }

        /// <summary>
        /// The combo box needs both the table and its name column. Show Deleted only appears over a
        /// grid. The filter row is shown when either of them is.
        /// </summary>
        public virtual void InitializeFilters()
        {
            bool hasParents = (parentDataTable != null) && !string.IsNullOrEmpty(parentNameFieldName);

            labelComboBox.Visible = hasParents;
            comboBox.Visible = hasParents;
            checkBoxShowDeleted.Visible = (currentDatagridView != null);
            panelFilteringObjects.Visible = hasParents || (currentDatagridView != null);

            if (hasParents)
            {
                // Filled after the visibility is set, so the layout that follows sees the final
                // state.
                LoadComboBox();
            }
        }

        public virtual void InitializeButtons()
        {
            panelButtons.Visible = true;
            buttonAdd.Visible = true;
            buttonEdit.Visible = true;
            buttonDelete.Visible = true;
            // The thread and variegated buttons are hidden for every panel that keeps this
            // version.
            enableThreadButtons();
        }

        public virtual void InitializeGroupHeadings()
        {
        }

        public virtual void InitializeCurrentDataRow()
        {
        }

        public virtual void InitializeCurrentDataRow(string defaultName)
        {
        }

        /// <summary>
        /// Takes the current id from the current row's key column (the table's first column).
        /// </summary>
        public virtual void InitializeCurrentID()
        {
            // The values of a deleted row cannot be read, so such a row, like a detached one,
            // leaves currentID unchanged. So does a first column that is not an integer.
            if (currentDataRow != null)
            {
                if (currentDataRow.RowState != DataRowState.Deleted && currentDataRow.RowState != DataRowState.Detached)
                {
                    int id = 0;
                    if (int.TryParse(currentDataRow[0].ToString(), out id))
                    {
                        currentID = id;
                    }
                }
            }
            // The controller receives the id and row even when no row is current, so a previous id
            // can be handed on.
            if (infoPanelController != null)
            {
                infoPanelController.currentID = currentID;
                infoPanelController.currentDataRow = currentDataRow;
            }
        }

        #endregion

        #region Layout (overridden by each panel)

        public virtual void ResizePanel(int chartWidth, int top)
        {
            if (Top != top)
            {
                Top = top;
            }
            if (Width != chartWidth)
            {
                Width = chartWidth;
            }

            panelChartInformation.Width = Math.Max(chartWidth - 4, 120);
            labelChartTitle.Width = Math.Max(panelChartInformation.Width - widthMargin * 2, 100);
            panelLine.Width = labelChartTitle.Width;
            // Buttons before filters, because the filter row's top is taken from the button
            // panel's bottom.
            SetButtonsBounds(0);
            SetFiltersBounds();
            Height = getPanelsBottom() + heightMargin;
        }

        public virtual void ResizePanel(int chartWidth, int top, int spacerLeft)
        {
            // The base version lays out exactly as the two-argument overload.
            ResizePanel(chartWidth, top);
        }

        public virtual void SetPictureBounds()
        {
        }

        public virtual void SetChartInformationBounds()
        {
        }

        public virtual void SetChartInformationData()
        {
        }

        public virtual void SetChartInformationDataBounds()
        {
        }

        /// <summary>
        /// Sewing patterns have no swatch column; the spacer heading is kept empty.
        /// </summary>
        public virtual void SetSwatchBounds()
        {
            if (panelSpacer != null)
            {
                // A zero width makes the match heading start right where the spacer starts (see
                // SetGroupColumnsBounds).
                panelSpacer.Width = 0;
            }
        }

        public virtual void SetFiltersBounds()
        {
            // Filters go under the buttons when those are shown, otherwise straight under the
            // chart information. Example: buttons at top 37 and height 40 put the filters at 77+2
            // = 79.
            int top = panelButtons.Visible ? (panelButtons.Top + panelButtons.Height) : (panelChartInformation.Top + panelChartInformation.Height);
            panelFilteringObjects.Location = new Point(2, top + heightMargin);
            panelFilteringObjects.Size = new Size(Math.Max(Width - 4, 120), 40);

            labelComboBox.Location = new Point(widthMargin, 10);
            // The combo box follows the label: 10 + 100 + 10 = 120.
            comboBox.Location = new Point(labelComboBox.Left + labelComboBox.Width + widthMargin, 8);
            // The check box follows the combo box (120 + 180 + 10 = 310) or takes the combo box's
            // place at 10 when the combo box is hidden.
            int checkBoxLeft = comboBox.Visible ? (comboBox.Left + comboBox.Width + widthMargin) : widthMargin;
            checkBoxShowDeleted.Location = new Point(checkBoxLeft, 2);
        }

        /// <summary>
        /// intLeft shifts the whole button row right. With 0: Add at 10, Edit at 10+75+10 = 95, and
        /// Delete at 180.
        /// </summary>
        public virtual void SetButtonsBounds(int intLeft)
        {
            panelButtons.Location = new Point(2, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            panelButtons.Size = new Size(Math.Max(Width - 4, 120), 40);

            buttonAdd.Location = new Point(intLeft + widthMargin, 8);
            buttonEdit.Location = new Point(buttonAdd.Left + buttonAdd.Width + widthMargin, 8);
            buttonDelete.Location = new Point(buttonEdit.Left + buttonEdit.Width + widthMargin, 8);
        }

        /// <summary>
        /// The bottom of the lowest panel shown, which the panel's own height follows.
        /// </summary>
        protected int getPanelsBottom()
        {
            // The chart information panel is always counted; the other three are counted only
            // while visible, so a hidden filter row does not add height.
            int bottom = panelChartInformation.Top + panelChartInformation.Height;
            foreach (Control control in new Control[] { panelButtons, panelFilteringObjects, panelGroupColumnHeadings })
            {
                if (control.Visible)
                {
                    bottom = Math.Max(bottom, control.Top + control.Height);
                }
            }
            return bottom;
        }

        public virtual void SetGroupColumnsBounds()
        {
        }

        /// <summary>
        /// Moves the group headings so the spacer heading starts at the grid's spacer column.
        /// </summary>
        public virtual void SetGroupColumnsBounds(int spacerLeft)
        {
            // The derived layout runs first, and then only the horizontal positions are adjusted.
            // A spacerLeft of 0 or less leaves them as the derived code set them. Example:
            // spacerLeft 300 with panelSource at 0 gives a source width of 300 and a spacer at
            // 300, and the match heading goes to 300 plus the spacer width.
            SetGroupColumnsBounds();
            if (panelSpacer != null && panelSource != null)
            {
                if (spacerLeft > 0)
                {
                    panelSource.Width = spacerLeft - panelSource.Left;
                    panelSpacer.Left = spacerLeft;
                    if (panelMatch != null)
                    {
                        panelMatch.Left = panelSpacer.Left + panelSpacer.Width;
                    }
                }
            }
        }

        #endregion

        #region Enable

        public virtual void EnableButtons()
        {
            // The base version only refreshes Add, Edit and Delete.
            EnableEditButtons();
        }

        /// <summary>
        /// Edit and Delete need a row of the grid, or a link of the links view, to act on.
        /// </summary>
        public virtual void EnableEditButtons()
        {
            bool hasItem = false;

            // The grid is checked first, so a panel holding both views acts on the grid.
            if (currentDatagridView != null)
            {
                hasItem = (currentDatagridView.CurrentDataRow != null);
            }
            else if (currentLinksView != null)
            {
                // Over a links view, an id of 0 means no link is selected.
                hasItem = (currentLinksView.CurrentID != 0);
            }

            // Add needs something to add to but no selection.
            buttonAdd.Enabled = (currentDatagridView != null) || (currentLinksView != null);
            buttonEdit.Enabled = hasItem;
            buttonDelete.Enabled = hasItem;
        }

        /// <summary>
        /// Sewing patterns have no thread or variegated lists, so those buttons stay hidden.
        /// </summary>
        public virtual void enableThreadButtons()
        {
            if (buttonShowThreads != null)
            {
                buttonShowThreads.Visible = false;
            }
            if (buttonShowVariegated != null)
            {
                buttonShowVariegated.Visible = false;
            }
        }

        public virtual void EnableMenuItems()
        {
            EnableMenuItems_Tools();
        }

        public virtual void EnableMenuItems_Tools()
        {
            EnableMenuItems_Tools_SystemTables();
        }

        /// <summary>
        /// The module's system tables (category items, keywords, ratings, columns, manufacturers)
        /// can always be opened from an info panel.
        /// </summary>
        public virtual void EnableMenuItems_Tools_SystemTables()
        {
            if (currentModule != null)
            {
                // Both menu groups are passed as enabled whenever a module is set; with no module
                // nothing is changed.
                bool enableToolsSystemTablesCategoryItems = true;
                bool enableToolsSystemTablesColumns = true;
                currentModule.EnableMenuItems_Tools(enableToolsSystemTablesCategoryItems, enableToolsSystemTablesColumns);
            }
        }

        /// <summary>
        /// Enables the previous and next buttons from the position of index among the rows that
        /// are not deleted.
        /// </summary>
        public virtual bool EnablePictureControls(int index)
        {
            // Example: rows 0 and 3 deleted with 1 and 2 shown give first 1 and last 2. At index 1
            // previous is off and next is on; at index 2 the reverse. With no rows left both are
            // off. It returns true in every branch.
            bool success = false;
            if (moduleItemImagesDataTable != null)
            {
                int numberOfRows = GetNumberOfRows();
                int firstUndeletedIndex = GetFirstUndeletedIndex();
                int lastUndeletedIndex = GetLastUndeletedIndex();
                if (numberOfRows > 0)
                {
                    buttonPrevImage.Enabled = (index != firstUndeletedIndex);
                    buttonNextImage.Enabled = (index < lastUndeletedIndex);
                }
                else
                {
                    buttonPrevImage.Enabled = false;
                    buttonNextImage.Enabled = false;
                }
            }
            else
            {
                buttonPrevImage.Enabled = false;
                buttonNextImage.Enabled = false;
            }
            success = true;
            return success;
        }

        #endregion

        #region Images

        /// <summary>
        /// Returns the image of the row at index of the images table: the embedded image when there
        /// is one, otherwise the image file (a path starting with "/" is under the program folder).
        /// Deleted rows and rows without either give null.
        /// </summary>
        public Image GetImage(int index)
        {
            // Returns null for an index outside the table, a deleted row, a row with neither an
            // embedded image nor a file name, a missing file, or a failure while loading.
            Image image = null;
            ModuleItemImages moduleItemImages = new ModuleItemImages();
            if (moduleItemImagesDataTable != null && moduleItemImagesDataTable.Rows.Count > index && index >= 0)
            {
                DataRow dataRow = moduleItemImagesDataTable.Rows[index];
                // The RowState test comes first because a deleted row's columns cannot be read.
                if (dataRow.RowState != DataRowState.Deleted && !GetIsDeleted(index))
                {
                    string embeddedImage = dataRow[moduleItemImages.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE].ToString();
                    string imageFileName = dataRow[moduleItemImages.FIELD_MODULEITEMIMAGEIMAGEFILENAME].ToString();
                    try
                    {
                        // An embedded image takes precedence over the file name.
                        if (!String.IsNullOrEmpty(embeddedImage))
                        {
                            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
                            image = commonFormFunctions.GetDecodedImage(embeddedImage);
                            commonFormFunctions = null;
                        }
                        else if (!String.IsNullOrEmpty(imageFileName.Trim()))
                        {
                            // Stays empty for relative names and for existing full paths, so those
                            // go to File.Exists unchanged; a relative name is resolved against the
                            // process's working directory.
                            string programDirectory = "";
                            // A full path to an existing file (as on Unix) is used as it is.
                            if (imageFileName.StartsWith("/") && !System.IO.File.Exists(imageFileName))
                            {
                                programDirectory = GetProgramDirectory();
                            }
                            // Example: "/images/a.jpg" that does not exist at the root becomes the
                            // program directory followed by "/images/a.jpg".
                            if (System.IO.File.Exists(programDirectory + imageFileName))
                            {
                                image = Image.FromFile(programDirectory + imageFileName);
                            }
                        }
                    }
                    catch (Exception error)
                    {
                        // A failure is logged under this file's name and the picture is left
                        // empty.
                        ErrorLogger errorLogger = new ErrorLogger();
                        errorLogger.LogError(MODULENAME, "GetImage()", error.Message, error.StackTrace, error);
                        image = null;
                    }
                }
            }
            moduleItemImages = null;
            return image;
        }

        /// <summary>
        /// Shows the image at index. When that row is deleted, the next (or previous) row that is
        /// not deleted is shown instead.
        /// </summary>
        public void SetImage(int index, bool next)
        {
            // Example: with rows 1 and 2 deleted and row 3 shown, SetImage(1, true) moves to 2.
            // Row 2 is deleted and lies strictly inside the first and last undeleted rows, so it
            // recurses and ends at 3. Each recursion moves one step the same way, so it stops at a
            // shown row or at the clamped end.
            currentImageIndex = index;
            if (GetIsDeleted(index))
            {
                int firstUndeletedIndex = GetFirstUndeletedIndex();
                int lastUndeletedIndex = GetLastUndeletedIndex();
                if (next)
                {
                    currentImageIndex = currentImageIndex + 1;
                }
                else
                {
                    currentImageIndex = currentImageIndex - 1;
                }
                // Clamping keeps the move inside the undeleted range. When every row is deleted,
                // both ends are 0, so index 0 is chosen and GetImage returns null for it.
                if (currentImageIndex < firstUndeletedIndex)
                {
                    currentImageIndex = firstUndeletedIndex;
                }
                if (currentImageIndex > lastUndeletedIndex)
                {
                    currentImageIndex = lastUndeletedIndex;
                }
                // The recursion goes on only strictly inside the first and last undeleted rows;
                // those ends were found as undeleted, so the clamp already reaches a shown row.
                if (currentImageIndex != index && GetIsDeleted(currentImageIndex) && currentImageIndex > firstUndeletedIndex && currentImageIndex < lastUndeletedIndex)
                {
                    SetImage(currentImageIndex, next);
                    return;
                }
            }

            if (pictureBoxDesignImage != null)
            {
                pictureBoxDesignImage.Image = GetImage(currentImageIndex);
            }

            // The picture's bounds follow the image shown, and with them the enlarge link and the
            // previous and next buttons.
            SetPictureBounds();
            // The buttons are set from the index finally shown, not the index requested.
            EnablePictureControls(currentImageIndex);
        }

        /// <summary>
        /// Indexes outside the table count as not deleted.
        /// </summary>
        public bool GetIsDeleted(int index)
        {
            bool isDeleted = false;
            if (moduleItemImagesDataTable != null && index >= 0 && index < moduleItemImagesDataTable.Rows.Count)
            {
                DataRow dataRow = moduleItemImagesDataTable.Rows[index];
                if (dataRow.RowState == DataRowState.Deleted)
                {
                    isDeleted = true;
                }
                else
                {
                    ModuleItemImages moduleItemImages = new ModuleItemImages();
                    CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();
                    // The row's is-deleted column is read as text and converted by
                    // CommonConvertFunctions.
                    isDeleted = commonConvertFunctions.ConvertStringToBoolean(dataRow[moduleItemImages.FIELD_MODULEITEMIMAGEISDELETED].ToString());
                    commonConvertFunctions = null;
                    moduleItemImages = null;
                }
            }
            return isDeleted;
        }

        /// <summary>
        /// Number of image rows that are not deleted.
        /// </summary>
        public int GetNumberOfRows()
        {
            // Counts rows shown, not the table's Rows.Count; EnablePictureControls relies on it to
            // tell an empty list from one whose only undeleted row is at index 0.
            int numberOfRows = 0;
            if (moduleItemImagesDataTable != null)
            {
                for (int i = 0; i < moduleItemImagesDataTable.Rows.Count; i++)
                {
                    if (!GetIsDeleted(i))
                    {
                        numberOfRows++;
                    }
                }
            }
            return numberOfRows;
        }

        /// <summary>
        /// Index of the first image row that is not deleted; 0 when there is none.
        /// </summary>
        public int GetFirstUndeletedIndex()
        {
            // 0 is returned both for a real first row and for none, which is why callers check
            // GetNumberOfRows.
            int firstUndeletedIndex = 0;
            if (moduleItemImagesDataTable != null)
            {
                for (int i = 0; i < moduleItemImagesDataTable.Rows.Count; i++)
                {
                    if (!GetIsDeleted(i))
                    {
                        firstUndeletedIndex = i;
                        break;
                    }
                }
            }
            return firstUndeletedIndex;
        }

        /// <summary>
        /// Index of the last image row that is not deleted; 0 when there is none.
        /// </summary>
        public int GetLastUndeletedIndex()
        {
            // Scans backwards so the first hit is the highest index; 0 when none is found, as with
            // the first index.
            int lastUndeletedIndex = 0;
            if (moduleItemImagesDataTable != null)
            {
                for (int i = moduleItemImagesDataTable.Rows.Count - 1; i >= 0; i--)
                {
                    if (!GetIsDeleted(i))
                    {
                        lastUndeletedIndex = i;
                        break;
                    }
                }
            }
            return lastUndeletedIndex;
        }

        public string GetProgramDirectory()
        {
            // Empty when there is no module or system config, so image paths are then used as they
            // are.
            string programDirectory = "";
            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    programDirectory = currentModule.systemConfig_System.Directory_Program;
                }
            }
            return programDirectory;
        }

        public virtual void OpenImageViewer()
        {
            // The viewer gets the whole images table, deleted rows included, and is shown
            // modeless, owned by mdiParent.
            ImageViewerForm viewer = new ImageViewerForm(mdiParent, currentModule, moduleItemImagesDataTable);
            viewer.Show(mdiParent);
        }

        #endregion

        #region Data

        public virtual bool Save()
        {
            // The base panel holds nothing to save and reports success.
            return true;
        }

        public virtual void SetDirtyFlags(bool isdirty)
        {
            IsDirty = isdirty;
        }

        public virtual void SetStatusBar()
        {
            // Shows the chart title as the status bar's current parent.
            SetStatusBar(labelChartTitle.Text);
        }

        public virtual void SetStatusBar(string title)
        {
            if (suiteStatusBar != null)
            {
                suiteStatusBar.UpdateCurrentParentPanel(title);
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// The chart holding the panel came to the front: its buttons follow its current data.
        /// </summary>
        public virtual void Form_Activated(object sender, EventArgs e)
        {
            // The buttons follow the grid's or links view's selection at the time the chart gets
            // focus.
            EnableButtons();
        }

        /// <summary>
        /// Over a grid a new row is appended for the user to fill in; over a links view the add
        /// dialog of a link opens.
        /// </summary>
        public virtual void buttonAdd_Click(object sender, EventArgs e)
        {
            if (currentDatagridView != null)
            {
                // The new row is appended by the grid. Focus moves there so the user can type, and
                // the panel takes over the grid's own dirty flag.
                currentDatagridView.AddRowToChart();
                currentDatagridView.Focus();
                SetDirtyFlags(currentDatagridView.IsDirty);
                currentDatagridView.EnableMenuItems();
            }
            else if (currentLinksView != null)
            {
                // The links view opens its own dialog in Add mode; the panel tracks no dirty state
                // for links.
                currentLinksView.OpenAddEditItem("Add");
            }
            // Refreshes Edit and Delete, since the selection may have changed.
            EnableEditButtons();
        }

        /// <summary>
        /// Over a grid the selected row goes into editing; over a links view the edit dialog of the
        /// selected link opens.
        /// </summary>
        public virtual void buttonEdit_Click(object sender, EventArgs e)
        {
            if ((currentDatagridView != null) && (currentDatagridView.CurrentDataRow != null))
            {
                currentDatagridView.Focus();
                // Editing starts in the second column style, and only when the first table style
                // has at least two. InitializeCurrentID reads the first column as the key.
                if ((currentDatagridView.TableStyles.Count > 0) && (currentDatagridView.TableStyles[0].GridColumnStyles.Count > 1))
                {
                    currentDatagridView.BeginEdit(currentDatagridView.TableStyles[0].GridColumnStyles[1], currentDatagridView.CurrentRowIndex);
                }
            }
            else if (currentLinksView != null)
            {
                currentLinksView.OpenAddEditItem("Edit");
            }
        }

        /// <summary>
        /// Marks the selected row deleted once the user confirms; a link is deleted by its links
        /// view, which asks itself.
        /// </summary>
        public virtual void buttonDelete_Click(object sender, EventArgs e)
        {
            if ((currentDatagridView != null) && (currentDatagridView.CurrentDataRow != null))
            {
                CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
                // The grid supplies the confirmation text; nothing changes unless the user answers
                // Yes.
                DialogResult result = commonFormFunctions.MsgBox(mdiParent, currentDatagridView.GetDeleteMessage(), "Confirm Delete", MessageBoxButtons.YesNo);

                if (result == DialogResult.Yes)
                {
                    currentDatagridView.DeleteRow();
                    // A confirmed delete always marks the panel dirty, whatever the grid reports.
                    SetDirtyFlags(true);
                    currentDatagridView.EnableMenuItems();
                }
                commonFormFunctions = null;
            }
            else if (currentLinksView != null)
            {
                // The links view handles its own deletion and any confirmation.
                currentLinksView.Delete();
            }
            EnableEditButtons();
        }

        /// <summary>
        /// The parent picked in the combo box becomes the panel's current id, and the links view
        /// or grid under the panel shows that parent's rows.
        /// </summary>
        public virtual void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((parentDataTable != null) && (comboBox.SelectedItem != null) && !string.IsNullOrEmpty(parentIDFieldName))
            {
                // Rows are matched by their name text, because the combo box holds only names.
                // With duplicate names, the first row not deleted wins.
                string name = comboBox.SelectedItem.ToString();
                foreach (DataRow dataRow in parentDataTable.Rows)
                {
                    if ((dataRow.RowState != DataRowState.Deleted) && (dataRow[parentNameFieldName].ToString() == name))
                    {
                        currentDataRow = dataRow;
                        // Convert.ToInt32 throws on an id that is not an integer. When no row
                        // matches, the previous currentID and currentDataRow stay and that id is
                        // filtered.
                        currentID = Convert.ToInt32(dataRow[parentIDFieldName].ToString());
                        break;
                    }
                }

                if (currentLinksView != null)
                {
                    // ApplyFilter takes the new parent itself (and reloads only when it changes).
                    currentLinksView.ApplyFilter(currentID);
                }
                else if (currentDatagridView != null)
                {
                    // A grid filter also carries whether deleted rows are to be shown.
                    currentDatagridView.ApplyFilter(currentID, checkBoxShowDeleted.Checked);
                }

                // The status bar shows the parent picked.
                SetStatusBar(name);
                EnableEditButtons();
            }
        }

        /// <summary>
        /// The rows of a table shared by the modules that belong to this module.
        /// </summary>
        protected DataTable selectModuleRows(DataTable dataTable, string moduleIDFieldName)
        {
            // Clone copies the columns but no rows, so a table without the module id column yields
            // an empty table with the same schema.
            DataTable moduleDataTable = dataTable.Clone();

            if (dataTable.Columns.Contains(moduleIDFieldName))
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // Compared as text: a currentModuleID of 3 keeps rows whose id reads "3".
                    // ImportRow copies values and row state into the new table.
                    if ((dataRow.RowState != DataRowState.Deleted) && (dataRow[moduleIDFieldName].ToString() == currentModuleID.ToString()))
                    {
                        moduleDataTable.ImportRow(dataRow);
                    }
                }
            }

            return moduleDataTable;
        }

        /// <summary>
        /// Lists the names of the parents that are not deleted.
        /// </summary>
        public virtual void LoadComboBox()
        {
            // The list is rebuilt from scratch on every call, so a reload shows no stale names.
            comboBox.Items.Clear();

            if ((parentDataTable != null) && !string.IsNullOrEmpty(parentNameFieldName))
            {
                foreach (DataRow dataRow in parentDataTable.Rows)
                {
                    if (dataRow.RowState == DataRowState.Deleted)
                    {
                        continue;
                    }
                    bool isDeleted = false;
                    foreach (DataColumn dataColumn in parentDataTable.Columns)
                    {
                        // Only the first column whose name ends in ISDELETED is read.
                        // bool.TryParse accepts "True" or "False" in any case; any other value
                        // leaves the row listed.
                        if (dataColumn.ColumnName.EndsWith("ISDELETED"))
                        {
                            bool.TryParse(dataRow[dataColumn].ToString(), out isDeleted);
                            break;
                        }
                    }
                    if (!isDeleted)
                    {
                        // Names only; comboBox_SelectedIndexChanged maps the name back to its row.
                        comboBox.Items.Add(dataRow[parentNameFieldName].ToString());
                    }
                }
            }
        }

        public virtual void checkBoxShowDeleted_CheckedChanged(object sender, EventArgs e)
        {
            if (currentDatagridView != null)
            {
                // The grid keeps its current parent and only the Show Deleted setting changes.
                currentDatagridView.ApplyFilter(currentDatagridView.CurrentParentID, checkBoxShowDeleted.Checked);
            }
        }

        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            // Stepping back passes next as false, so a deleted row is skipped towards the start.
            if (buttonPrevImage.Enabled && currentImageIndex > 0)
            {
                bool next = false;
                SetImage(currentImageIndex - 1, next);
            }
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            // The upper bound uses Rows.Count, deleted rows included; SetImage then skips the
            // deleted ones forward.
            if (buttonNextImage.Enabled && moduleItemImagesDataTable != null && currentImageIndex < moduleItemImagesDataTable.Rows.Count - 1)
            {
                bool next = true;
                SetImage(currentImageIndex + 1, next);
            }
        }

        private void linkLabelEnlargePicture_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenImageViewer();
        }

        private void pictureBoxDesignImage_DoubleClick(object sender, EventArgs e)
        {
            // The viewer opens on double-click only while a picture is shown; the link opens it
            // regardless.
            if (pictureBoxDesignImage.Image != null)
            {
                OpenImageViewer();
            }
        }

        #endregion
    }
}
