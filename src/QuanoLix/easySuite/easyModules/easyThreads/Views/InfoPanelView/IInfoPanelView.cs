/*
 * Provides the base Windows Forms panel that sits above a chart's grid. It creates a fixed set of
 * hidden controls, lays them out top to bottom under a toolbar, and hands data and status work to
 * an IInfoPanelController when one is attached. The four data properties read from the controller
 * when it is set and from private fields otherwise, while their setters write both. Values set
 * before a controller is attached therefore stay in the fields and are hidden once it is. Layout
 * runs as a chain in which each Initialize or Set...Bounds step reads the position of the control
 * placed before it. Combo box, check box and delete events go through the controller and then
 * refilter the current grid.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ImageViewerView;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView
{
    /// <summary>
    /// Base of the information panel shown above a chart's grid (and of the Available Threads
    /// panel): a title with the chart's details, a picture, the filtering objects (combo box, find
    /// box, show-deleted check boxes), a row of buttons and the Source/Match column headings.
    /// InitializeComponent builds every control; each derived panel shows, places and fills the
    /// ones it uses by overriding the Initialize and Set...Bounds methods. The panel's data (its
    /// table, parent table, current row and id) is the controller's, so the panel and its
    /// controller always work on the same rows.
    /// </summary>
    public class IInfoPanelView : System.Windows.Forms.Panel
    {
        #region Constants
        /// <summary>
        /// Passed to the error logger as the source name when the enlarge-picture handler catches
        /// an exception.
        /// </summary>
        private const string MODULENAME = "IInfoPanelView.cs";
        #endregion

        #region Variables
        public ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// Margins in pixels between the controls, as in the chart views and controllers.
        /// </summary>
        public int widthMargin = 10;
        /// <summary>
        /// Vertical gap between stacked parts. It is also added above and below the visible
        /// controls when the button and filter panels are sized to their contents.
        /// </summary>
        public int heightMargin = 2;
        /// <summary>
        /// Height of the toolbar above this panel. The information panel starts this many pixels
        /// plus heightMargin from the top.
        /// </summary>
        public int panelToolBarHeight = 0;

        /// <summary>
        /// Status bar used only when no controller is attached. Otherwise status text goes through
        /// the controller.
        /// </summary>
        public SuiteStatusBar suiteStatusBar;
        /// <summary>
        /// Grid that the combo box and Show Deleted filter through ApplyFilter. Its Visible state
        /// decides which of Show Threads and Show Variegated is enabled.
        /// </summary>
        public IDatagridView currentDatagridView;
        /// <summary>
        /// Second grid. Show Variegated can be enabled only when this is set.
        /// </summary>
        public IDatagridView currentChildDatagridView;
        /// <summary>
        /// The grid of the chart the panel's rows are added to, or whose thread it shows.
        /// </summary>
        public IDatagridView currentChartsDatagridView;
        /// <summary>
        /// Passed to the image viewer opened by the Enlarge Picture link.
        /// </summary>
        public easyModule currentModule;
        public int currentModuleID = 0;
        public Panel parentToolBarPanel;
        /// <summary>
        /// Owner of the message boxes this panel shows. Its cursor is changed together with the
        /// panel's.
        /// </summary>
        public Form mdiParent;

        /// <summary>
        /// When null, the panel falls back on its private fields and the status bar, and the data
        /// methods leave the data as it is.
        /// </summary>
        public IInfoPanelController infoPanelController;
        /// <summary>
        /// The add/edit dialog while it is open, so other members can reach it.
        /// </summary>
        public IAddEditItemView addEditItem;

        /// <summary>
        /// Set by the three-argument InitializePanel for derived panels. The base layout does not
        /// read it.
        /// </summary>
        public int currentChartIndex = 0;
        public int currentChartViewNumber = 0;
        public string currentFilePath = "";
        public string COLUMNNAME_SORT = "SORT";
        public ColorPalette currentColorPalette;

        public DataTable brandsDataTable;
        public DataTable manufacturersDataTable;
        public DataTable categoryItemsDataTable;

        /// <summary>
        /// Set to true after a successful delete and back to false after a successful Save.
        /// </summary>
        private bool isDirty = false;
        /// <summary>
        /// The backing fields below are returned only while infoPanelController is null.
        /// </summary>
        private DataTable currentDataTableValue;
        private DataTable parentDataTableValue;
        private DataRow currentDataRowValue;
        private int currentIDValue = 0;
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

        public System.Windows.Forms.Panel panelFilteringObjects;
        public System.Windows.Forms.Label labelComboBox;
        public System.Windows.Forms.ComboBox comboBox;
        public System.Windows.Forms.Label labelFindBox;
        public System.Windows.Forms.TextBox findBox;
        public System.Windows.Forms.CheckBox checkBoxShowDeleted;
        public System.Windows.Forms.CheckBox checkBoxShowNotIncluded;

        public System.Windows.Forms.Panel panelButtons;
        public System.Windows.Forms.Button buttonAdd;
        public System.Windows.Forms.Button buttonEdit;
        public System.Windows.Forms.Button buttonDelete;
        public System.Windows.Forms.Button buttonShowThreads;
        public System.Windows.Forms.Button buttonShowVariegated;
        public System.Windows.Forms.Button buttonAddThreadToChart;
        public System.Windows.Forms.Button buttonAddMatchToChart;

        public System.Windows.Forms.Panel panelGroupColumnHeadings;
        public System.Windows.Forms.Panel panelSource;
        public System.Windows.Forms.Label labelSource;
        public System.Windows.Forms.Panel panelSpacer;
        public System.Windows.Forms.Panel panelMatch;
        public System.Windows.Forms.Label labelMatch;
        #endregion

        #region Properties
        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        /// <summary>
        /// The panel's table: the controller's when there is one, so a row chosen through either
        /// is seen by both.
        /// </summary>
        public DataTable currentDataTable
        {
            // Example: setting table T with no controller stores T in the field. Attaching a
            // controller whose table is U makes the getter return U, not T.
            get { return (infoPanelController != null) ? infoPanelController.currentDataTable : currentDataTableValue; }
            set
            {
                // The field is written even when a controller exists, so the value is still there
                // if the controller is later set to null.
                currentDataTableValue = value;
                if (infoPanelController != null)
                {
                    infoPanelController.currentDataTable = value;
                }
            }
        }

        /// <summary>
        /// The table the combo box lists (brands, lists, categories ...), shared with the
        /// controller.
        /// </summary>
        public DataTable parentDataTable
        {
            get { return (infoPanelController != null) ? infoPanelController.parentDataTable : parentDataTableValue; }
            set
            {
                parentDataTableValue = value;
                if (infoPanelController != null)
                {
                    infoPanelController.parentDataTable = value;
                }
            }
        }

        /// <summary>
        /// Edit, Delete and the delete confirmation all test this for null.
        /// </summary>
        public DataRow currentDataRow
        {
            get { return (infoPanelController != null) ? infoPanelController.currentDataRow : currentDataRowValue; }
            set
            {
                currentDataRowValue = value;
                if (infoPanelController != null)
                {
                    infoPanelController.currentDataRow = value;
                }
            }
        }

        /// <summary>
        /// The id that the combo box passes to ApplyFilter and that the Delete button passes to the
        /// controller's Delete.
        /// </summary>
        public int currentID
        {
            get { return (infoPanelController != null) ? infoPanelController.currentID : currentIDValue; }
            set
            {
                currentIDValue = value;
                if (infoPanelController != null)
                {
                    infoPanelController.currentID = value;
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The derived panels call InitializeComponent themselves and then set the status bar,
        /// grid, module and controller.
        /// </summary>
        public IInfoPanelView()
        {
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Builds every control the derived panels use, all hidden until a panel's Initialize
        /// methods show and place them, and wires their events to the overridable handlers.
        /// </summary>
        public void InitializeComponent()
        {
            this.panelChartInformation = new System.Windows.Forms.Panel();
            this.labelChartTitle = new System.Windows.Forms.Label();
            this.panelLine = new System.Windows.Forms.Panel();
            this.labelChartInformationTitles = new System.Windows.Forms.Label();
            this.labelChartInformationData = new System.Windows.Forms.Label();
            this.panelDesignImage = new System.Windows.Forms.Panel();
            this.pictureBoxDesignImage = new System.Windows.Forms.PictureBox();
            this.linkLabelEnlargePicture = new System.Windows.Forms.LinkLabel();
            this.panelFilteringObjects = new System.Windows.Forms.Panel();
            this.labelComboBox = new System.Windows.Forms.Label();
            this.comboBox = new System.Windows.Forms.ComboBox();
            this.labelFindBox = new System.Windows.Forms.Label();
            this.findBox = new System.Windows.Forms.TextBox();
            this.checkBoxShowDeleted = new System.Windows.Forms.CheckBox();
            this.checkBoxShowNotIncluded = new System.Windows.Forms.CheckBox();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonShowThreads = new System.Windows.Forms.Button();
            this.buttonShowVariegated = new System.Windows.Forms.Button();
            this.buttonAddThreadToChart = new System.Windows.Forms.Button();
            this.buttonAddMatchToChart = new System.Windows.Forms.Button();
            this.panelGroupColumnHeadings = new System.Windows.Forms.Panel();
            this.panelSource = new System.Windows.Forms.Panel();
            this.labelSource = new System.Windows.Forms.Label();
            this.panelSpacer = new System.Windows.Forms.Panel();
            this.panelMatch = new System.Windows.Forms.Panel();
            this.labelMatch = new System.Windows.Forms.Label();
            this.panelChartInformation.SuspendLayout();
            this.panelDesignImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDesignImage)).BeginInit();
            this.panelFilteringObjects.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.panelGroupColumnHeadings.SuspendLayout();
            this.panelSource.SuspendLayout();
            this.panelMatch.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelChartInformation
            // 
            this.panelChartInformation.Controls.Add(this.labelChartTitle);
            this.panelChartInformation.Controls.Add(this.panelLine);
            this.panelChartInformation.Controls.Add(this.labelChartInformationTitles);
            this.panelChartInformation.Controls.Add(this.labelChartInformationData);
            this.panelChartInformation.Location = new System.Drawing.Point(2, 2);
            this.panelChartInformation.Name = "panelChartInformation";
            this.panelChartInformation.Size = new System.Drawing.Size(400, 120);
            this.panelChartInformation.TabIndex = 0;
            // 
            // labelChartTitle
            // 
            this.labelChartTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelChartTitle.Location = new System.Drawing.Point(10, 2);
            this.labelChartTitle.Name = "labelChartTitle";
            this.labelChartTitle.Size = new System.Drawing.Size(380, 23);
            this.labelChartTitle.TabIndex = 0;
            this.labelChartTitle.Visible = false;
            // 
            // panelLine
            // 
            this.panelLine.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panelLine.Location = new System.Drawing.Point(10, 27);
            this.panelLine.Name = "panelLine";
            this.panelLine.Size = new System.Drawing.Size(380, 4);
            this.panelLine.TabIndex = 1;
            this.panelLine.Visible = false;
            // 
            // labelChartInformationTitles
            // 
            this.labelChartInformationTitles.Location = new System.Drawing.Point(10, 33);
            this.labelChartInformationTitles.Name = "labelChartInformationTitles";
            this.labelChartInformationTitles.Size = new System.Drawing.Size(130, 80);
            this.labelChartInformationTitles.TabIndex = 2;
            this.labelChartInformationTitles.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelChartInformationTitles.Visible = false;
            // 
            // labelChartInformationData
            // 
            this.labelChartInformationData.Location = new System.Drawing.Point(150, 33);
            this.labelChartInformationData.Name = "labelChartInformationData";
            this.labelChartInformationData.Size = new System.Drawing.Size(240, 80);
            this.labelChartInformationData.TabIndex = 3;
            this.labelChartInformationData.Visible = false;
            // 
            // panelDesignImage
            // 
            this.panelDesignImage.BackColor = System.Drawing.Color.White;
            this.panelDesignImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDesignImage.Controls.Add(this.pictureBoxDesignImage);
            this.panelDesignImage.Location = new System.Drawing.Point(633, 2);
            this.panelDesignImage.Name = "panelDesignImage";
            this.panelDesignImage.Size = new System.Drawing.Size(144, 113);
            this.panelDesignImage.TabIndex = 1;
            this.panelDesignImage.Visible = false;
            // 
            // pictureBoxDesignImage
            // 
            this.pictureBoxDesignImage.Location = new System.Drawing.Point(2, 2);
            this.pictureBoxDesignImage.Name = "pictureBoxDesignImage";
            this.pictureBoxDesignImage.Size = new System.Drawing.Size(138, 107);
            this.pictureBoxDesignImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxDesignImage.TabIndex = 0;
            this.pictureBoxDesignImage.TabStop = false;
            this.pictureBoxDesignImage.Visible = false;
            // 
            // linkLabelEnlargePicture
            // 
            this.linkLabelEnlargePicture.AutoSize = true;
            this.linkLabelEnlargePicture.Enabled = false;
            this.linkLabelEnlargePicture.Location = new System.Drawing.Point(660, 118);
            this.linkLabelEnlargePicture.Name = "linkLabelEnlargePicture";
            this.linkLabelEnlargePicture.Size = new System.Drawing.Size(81, 13);
            this.linkLabelEnlargePicture.TabIndex = 2;
            this.linkLabelEnlargePicture.TabStop = true;
            this.linkLabelEnlargePicture.Text = "Enlarge Picture";
            this.linkLabelEnlargePicture.Visible = false;
            this.linkLabelEnlargePicture.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelEnlargePicture_LinkClicked);
            // 
            // panelFilteringObjects
            // 
            this.panelFilteringObjects.Controls.Add(this.labelComboBox);
            this.panelFilteringObjects.Controls.Add(this.comboBox);
            this.panelFilteringObjects.Controls.Add(this.labelFindBox);
            this.panelFilteringObjects.Controls.Add(this.findBox);
            this.panelFilteringObjects.Controls.Add(this.checkBoxShowDeleted);
            this.panelFilteringObjects.Controls.Add(this.checkBoxShowNotIncluded);
            this.panelFilteringObjects.Location = new System.Drawing.Point(2, 124);
            this.panelFilteringObjects.Name = "panelFilteringObjects";
            this.panelFilteringObjects.Size = new System.Drawing.Size(400, 40);
            this.panelFilteringObjects.TabIndex = 3;
            // 
            // labelComboBox
            // 
            this.labelComboBox.AutoSize = true;
            this.labelComboBox.Location = new System.Drawing.Point(2, 4);
            this.labelComboBox.Name = "labelComboBox";
            this.labelComboBox.Size = new System.Drawing.Size(35, 13);
            this.labelComboBox.TabIndex = 0;
            this.labelComboBox.Visible = false;
            // 
            // comboBox
            // 
            this.comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox.Location = new System.Drawing.Point(40, 2);
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new System.Drawing.Size(200, 21);
            this.comboBox.TabIndex = 1;
            this.comboBox.Visible = false;
            this.comboBox.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // labelFindBox
            // 
            this.labelFindBox.AutoSize = true;
            this.labelFindBox.Location = new System.Drawing.Point(2, 30);
            this.labelFindBox.Name = "labelFindBox";
            this.labelFindBox.Size = new System.Drawing.Size(30, 13);
            this.labelFindBox.TabIndex = 2;
            this.labelFindBox.Visible = false;
            // 
            // findBox
            // 
            this.findBox.Location = new System.Drawing.Point(40, 28);
            this.findBox.Name = "findBox";
            this.findBox.Size = new System.Drawing.Size(200, 20);
            this.findBox.TabIndex = 3;
            this.findBox.Visible = false;
            this.findBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FindBox_KeyUp);
            this.findBox.TextChanged += new System.EventHandler(this.FindBox_TextChanged);
            // 
            // checkBoxShowDeleted
            // 
            this.checkBoxShowDeleted.AutoSize = true;
            this.checkBoxShowDeleted.Location = new System.Drawing.Point(260, 4);
            this.checkBoxShowDeleted.Name = "checkBoxShowDeleted";
            this.checkBoxShowDeleted.Size = new System.Drawing.Size(92, 17);
            this.checkBoxShowDeleted.TabIndex = 4;
            this.checkBoxShowDeleted.Text = "Show Deleted";
            this.checkBoxShowDeleted.Visible = false;
            this.checkBoxShowDeleted.CheckedChanged += new System.EventHandler(this.checkBoxShowDeleted_CheckedChanged);
            // 
            // checkBoxShowNotIncluded
            // 
            this.checkBoxShowNotIncluded.AutoSize = true;
            this.checkBoxShowNotIncluded.Location = new System.Drawing.Point(260, 22);
            this.checkBoxShowNotIncluded.Name = "checkBoxShowNotIncluded";
            this.checkBoxShowNotIncluded.Size = new System.Drawing.Size(113, 17);
            this.checkBoxShowNotIncluded.TabIndex = 5;
            this.checkBoxShowNotIncluded.Text = "Show Not Included";
            this.checkBoxShowNotIncluded.Visible = false;
            this.checkBoxShowNotIncluded.CheckedChanged += new System.EventHandler(this.checkBoxShowNotIncluded_CheckedChanged);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonAdd);
            this.panelButtons.Controls.Add(this.buttonEdit);
            this.panelButtons.Controls.Add(this.buttonDelete);
            this.panelButtons.Controls.Add(this.buttonShowThreads);
            this.panelButtons.Controls.Add(this.buttonShowVariegated);
            this.panelButtons.Controls.Add(this.buttonAddThreadToChart);
            this.panelButtons.Controls.Add(this.buttonAddMatchToChart);
            this.panelButtons.Location = new System.Drawing.Point(404, 124);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(380, 40);
            this.panelButtons.TabIndex = 4;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(10, 2);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAdd.TabIndex = 0;
            this.buttonAdd.Text = "&Add...";
            this.buttonAdd.Visible = false;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonEdit
            // 
            this.buttonEdit.Location = new System.Drawing.Point(95, 2);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size(75, 23);
            this.buttonEdit.TabIndex = 1;
            this.buttonEdit.Text = "&Edit...";
            this.buttonEdit.Visible = false;
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(180, 2);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(75, 23);
            this.buttonDelete.TabIndex = 2;
            this.buttonDelete.Text = "&Delete";
            this.buttonDelete.Visible = false;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonShowThreads
            // 
            this.buttonShowThreads.Location = new System.Drawing.Point(10, 2);
            this.buttonShowThreads.Name = "buttonShowThreads";
            this.buttonShowThreads.Size = new System.Drawing.Size(100, 23);
            this.buttonShowThreads.TabIndex = 3;
            this.buttonShowThreads.Text = "Show &Threads";
            this.buttonShowThreads.Visible = false;
            this.buttonShowThreads.Click += new System.EventHandler(this.buttonShowThreads_Click);
            // 
            // buttonShowVariegated
            // 
            this.buttonShowVariegated.Location = new System.Drawing.Point(120, 2);
            this.buttonShowVariegated.Name = "buttonShowVariegated";
            this.buttonShowVariegated.Size = new System.Drawing.Size(100, 23);
            this.buttonShowVariegated.TabIndex = 4;
            this.buttonShowVariegated.Text = "Show &Variegated";
            this.buttonShowVariegated.Visible = false;
            this.buttonShowVariegated.Click += new System.EventHandler(this.buttonShowVariegated_Click);
            // 
            // buttonAddThreadToChart
            // 
            this.buttonAddThreadToChart.Location = new System.Drawing.Point(10, 2);
            this.buttonAddThreadToChart.Name = "buttonAddThreadToChart";
            this.buttonAddThreadToChart.Size = new System.Drawing.Size(85, 23);
            this.buttonAddThreadToChart.TabIndex = 5;
            this.buttonAddThreadToChart.Text = "Add &Thread";
            this.buttonAddThreadToChart.Visible = false;
            this.buttonAddThreadToChart.Click += new System.EventHandler(this.buttonAddThreadToChart_Click);
            // 
            // buttonAddMatchToChart
            // 
            this.buttonAddMatchToChart.Location = new System.Drawing.Point(105, 2);
            this.buttonAddMatchToChart.Name = "buttonAddMatchToChart";
            this.buttonAddMatchToChart.Size = new System.Drawing.Size(85, 23);
            this.buttonAddMatchToChart.TabIndex = 6;
            this.buttonAddMatchToChart.Text = "Add &Match";
            this.buttonAddMatchToChart.Visible = false;
            this.buttonAddMatchToChart.Click += new System.EventHandler(this.buttonAddMatchToChart_Click);
            // 
            // panelGroupColumnHeadings
            // 
            this.panelGroupColumnHeadings.Controls.Add(this.panelSource);
            this.panelGroupColumnHeadings.Controls.Add(this.panelSpacer);
            this.panelGroupColumnHeadings.Controls.Add(this.panelMatch);
            this.panelGroupColumnHeadings.Location = new System.Drawing.Point(2, 166);
            this.panelGroupColumnHeadings.Name = "panelGroupColumnHeadings";
            this.panelGroupColumnHeadings.Size = new System.Drawing.Size(780, 24);
            this.panelGroupColumnHeadings.TabIndex = 5;
            // 
            // panelSource
            // 
            this.panelSource.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panelSource.Controls.Add(this.labelSource);
            this.panelSource.Location = new System.Drawing.Point(0, 2);
            this.panelSource.Name = "panelSource";
            this.panelSource.Size = new System.Drawing.Size(380, 20);
            this.panelSource.TabIndex = 0;
            // 
            // labelSource
            // 
            this.labelSource.AutoSize = true;
            this.labelSource.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelSource.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelSource.Location = new System.Drawing.Point(10, 2);
            this.labelSource.Name = "labelSource";
            this.labelSource.Size = new System.Drawing.Size(47, 13);
            this.labelSource.TabIndex = 0;
            this.labelSource.Text = "Source";
            // 
            // panelSpacer
            // 
            this.panelSpacer.Location = new System.Drawing.Point(380, 2);
            this.panelSpacer.Name = "panelSpacer";
            this.panelSpacer.Size = new System.Drawing.Size(10, 20);
            this.panelSpacer.TabIndex = 1;
            // 
            // panelMatch
            // 
            this.panelMatch.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panelMatch.Controls.Add(this.labelMatch);
            this.panelMatch.Location = new System.Drawing.Point(390, 2);
            this.panelMatch.Name = "panelMatch";
            this.panelMatch.Size = new System.Drawing.Size(380, 20);
            this.panelMatch.TabIndex = 2;
            // 
            // labelMatch
            // 
            this.labelMatch.AutoSize = true;
            this.labelMatch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelMatch.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelMatch.Location = new System.Drawing.Point(10, 2);
            this.labelMatch.Name = "labelMatch";
            this.labelMatch.Size = new System.Drawing.Size(41, 13);
            this.labelMatch.TabIndex = 0;
            this.labelMatch.Text = "Match";
            // 
            // IInfoPanelView
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.panelChartInformation);
            this.Controls.Add(this.panelDesignImage);
            this.Controls.Add(this.linkLabelEnlargePicture);
            this.Controls.Add(this.panelFilteringObjects);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.panelGroupColumnHeadings);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "IInfoPanelView";
            this.Size = new System.Drawing.Size(792, 192);
            this.Enter += new System.EventHandler(this.Panel_Enter);
            this.panelChartInformation.ResumeLayout(false);
            this.panelDesignImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDesignImage)).EndInit();
            this.panelFilteringObjects.ResumeLayout(false);
            this.panelFilteringObjects.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.panelGroupColumnHeadings.ResumeLayout(false);
            this.panelSource.ResumeLayout(false);
            this.panelSource.PerformLayout();
            this.panelMatch.ResumeLayout(false);
            this.panelMatch.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region Initialize Methods
        /// <summary>
        /// Lays the panel out under a toolbar of the given height.
        /// </summary>
        public virtual void InitializePanel(int paneltoolbarheight)
        {
            // Stored before the layout runs because InitializeChartInformation places the
            // information panel at this height plus heightMargin.
            panelToolBarHeight = paneltoolbarheight;
            InitializePanel();
        }

        /// <summary>
        /// Lays the panel out for one chart of a module that opens several of them.
        /// </summary>
        public virtual void InitializePanel(int paneltoolbarheight, int currentchartindex, int currentchartnumber)
        {
            // All three values are stored before the parameterless InitializePanel runs, so its
            // virtual steps can read them.
            panelToolBarHeight = paneltoolbarheight;
            currentChartIndex = currentchartindex;
            currentChartViewNumber = currentchartnumber;
            InitializePanel();
        }

        /// <summary>
        /// The order matters: the current row is needed by the title and information, the
        /// picture's place by the information panel, the filters' place by the buttons, and the
        /// buttons' place by the column headings.
        /// </summary>
        public virtual void InitializePanel()
        {
            // Starts at the top of the parent. ResizePanel later moves it to the top the chart
            // gives.
            Top = 0;

            // Without a controller this does nothing, and whatever row was assigned directly stays
            // current.
            InitializeCurrentDataRow();
            InitializePicture();
            InitializeChartInformation();
            InitializeFilters();
            InitializeComboBox();
            InitializeButtons();
            InitializeGroupHeadings();

            // Runs last because the status text is read from labelChartTitle, which the title step
            // fills in derived panels.
            SetStatusBar();
        }

        /// <summary>
        /// Takes the controller's first row as the current row and its id as the current id.
        /// </summary>
        public virtual void InitializeCurrentDataRow()
        {
            if (infoPanelController != null)
            {
                // The id is asked for only after the controller has chosen its row, since the id
                // follows that row.
                infoPanelController.InitializeCurrentDataRow();
                infoPanelController.SetCurrentID();
            }
        }

        public virtual void InitializeChartInformation()
        {
            // Two pixels from the left, just under the toolbar. With a 25-pixel toolbar and
            // heightMargin 2, its top is 27.
            panelChartInformation.Location = new Point(2, panelToolBarHeight + heightMargin);
            // The height covers only the title band. With the title at top 2 and 23 high, it is 2
            // + 23 + 2 = 27. The width is the panel width less two margins, for example 792 - 20 =
            // 772.
            panelChartInformation.Size = new Size(this.Width - (widthMargin * 2), labelChartTitle.Top + labelChartTitle.Height + heightMargin);

            InitializeChartTitle();
            InitializeInformationLabel();
            InitializeInformationData();

            panelChartInformation.Visible = true;
            // Moves it to the top of the z-order among this panel's controls, so it draws over any
            // sibling it overlaps.
            panelChartInformation.BringToFront();
        }

        public virtual void InitializeChartTitle()
        {
            labelChartTitle.Visible = true;
            labelChartTitle.Location = new Point(widthMargin, heightMargin);
            // Uses the outer panel's width, so a 792-wide panel gives 792 - 10 - 10 = 772.
            // SetChartInformationBounds later narrows it to fit inside the information panel.
            labelChartTitle.Size = new Size(this.Width - labelChartTitle.Left - widthMargin, 23);
            labelChartTitle.BringToFront();

            panelLine.Visible = true;
            // Sits just under the title: 2 + 23 + 2 = 27, the same value the information panel's
            // height was given.
            panelLine.Location = new Point(widthMargin, labelChartTitle.Top + labelChartTitle.Height + heightMargin);
            panelLine.Size = new Size(this.Width - panelLine.Left - widthMargin, 4);
            panelLine.BringToFront();
        }

        public virtual void InitializeInformationLabel()
        {
        }

        public virtual void InitializeInformationData()
        {
            // The base panel has no data to show; derived panels fill and size the data label
            // through this override.
            SetChartInformationDataBounds();
        }

        /// <summary>
        /// The base panel shows no picture.
        /// </summary>
        public virtual void InitializePicture()
        {
            // Panels without a picture drop these controls (set them to null).
            if (panelDesignImage != null)
            {
                panelDesignImage.Visible = false;
            }
            if (pictureBoxDesignImage != null)
            {
                pictureBoxDesignImage.Visible = false;
            }
            if (linkLabelEnlargePicture != null)
            {
                linkLabelEnlargePicture.Visible = false;
            }
        }

        /// <summary>
        /// The transparency flag is ignored here; only the parameterless overload runs.
        /// </summary>
        public virtual void InitializePicture(bool makeReallyTransparent)
        {
            InitializePicture();
        }

        public virtual void InitializePicture(Image image)
        {
            // Calls the parameterless overload first, which in the base panel hides the picture
            // controls. The image is therefore set on a hidden box until a derived panel shows it.
            InitializePicture();
            if (pictureBoxDesignImage != null)
            {
                pictureBoxDesignImage.Image = image;
            }
        }

        public virtual void InitializeFilters()
        {
            // Placed under the information panel; with that panel at top 2 and height 27, the
            // filters' top is 31.
            panelFilteringObjects.Location = new Point(2, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            // Collapsing it to 0 by 0 makes the buttons panel that follows start at 2 + 0 + 10 =
            // 12. It also keeps it out of GetBottomOfPanelControls, which skips zero-height
            // controls.
            panelFilteringObjects.Size = new Size(0, 0);
            panelFilteringObjects.Visible = false;
        }

        public virtual void InitializeComboBox()
        {
            LoadComboBox();
        }

        public virtual void InitializeButtons()
        {
            // The left edge follows the filters' right edge plus a margin. The top matches the
            // filters' top, so the two panels share one row.
            panelButtons.Location = new Point(panelFilteringObjects.Left + panelFilteringObjects.Width + widthMargin, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            // Height 0 until SetButtonsBounds sizes it from the visible buttons. The width takes
            // the rest of the row, for example 792 - 12 - 10 = 770.
            panelButtons.Size = new Size(this.Width - panelButtons.Left - widthMargin, 0);
            // The edit buttons take their enabled state from whether a current row exists at this
            // point.
            EnableEditButtons();
        }

        public virtual void InitializeGroupHeadings()
        {
            // Placed under the buttons panel. While that panel is 0 high, this lands heightMargin
            // below the buttons' top.
            panelGroupColumnHeadings.Location = new Point(2, panelButtons.Top + panelButtons.Height + heightMargin);
            panelGroupColumnHeadings.Size = new Size(0, 0);
            panelGroupColumnHeadings.Visible = false;
        }
        #endregion

        #region Combo Box Methods
        /// <summary>
        /// The base panel lists nothing; derived panels fill comboBox here.
        /// </summary>
        public virtual void LoadComboBox()
        {
        }

        /// <summary>
        /// The reload flag is ignored by the base panel.
        /// </summary>
        public virtual void LoadComboBox(bool reload)
        {
            LoadComboBox();
        }

        /// <summary>
        /// Rebuilds the combo box and keeps the item that was selected, when it is still listed.
        /// </summary>
        public virtual void ReloadComboBox()
        {
            // The selection is remembered by its text, since reloading replaces the items.
            string selectedItem = null;
            if (comboBox.SelectedItem != null)
            {
                selectedItem = comboBox.SelectedItem.ToString();
            }

            LoadComboBox(true);

            // Restored only when the new list holds an item equal to that string. Otherwise the
            // selection stays as LoadComboBox left it.
            if (selectedItem != null && comboBox.Items.Contains(selectedItem))
            {
                // Changing SelectedItem raises SelectedIndexChanged when the index moves. That
                // makes the restored item's row current again and refilters the grid.
                comboBox.SelectedItem = selectedItem;
            }
        }

        /// <summary>
        /// Empties the combo box without raising its selection event.
        /// </summary>
        public void ClearComboBox(ComboBox combobox)
        {
            if (combobox != null)
            {
                // The handler is detached because clearing a list with a selection moves the index
                // to -1 and raises the event. A new delegate to the same method on this instance
                // removes the existing subscription.
                combobox.SelectedIndexChanged -= new System.EventHandler(this.comboBox_SelectedIndexChanged);
                combobox.Items.Clear();
                // The handler is reattached to whichever combo box was passed in.
                combobox.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            }
        }
        #endregion

        #region Resize Methods
        public virtual void ResizePanel(int paneltoolbarheight)
        {
            // The current Width is passed on, so the relayout block in the two-argument overload
            // never runs here. Only Top and Height are updated.
            panelToolBarHeight = paneltoolbarheight;
            ResizePanel(this.Width, paneltoolbarheight);
        }

        /// <summary>
        /// Places the panel at the top of its chart and, when the width changed, lays its parts
        /// out again: picture, information, buttons, filters, then the column headings.
        /// </summary>
        public virtual void ResizePanel(int chartWidth, int top)
        {
            if (this.Top != top)
            {
                this.Top = top;
            }

            // The child layout is redone only when the width actually changed.
            if (this.Width != chartWidth)
            {
                this.Width = chartWidth;

                // Picture first, because SetChartInformationBounds stops the information panel at
                // the picture's left edge.
                SetPictureBounds();
                SetChartInformationBounds();
                SetSwatchBounds();
                // Passing 0 keeps the buttons after the filters. SetFiltersBounds below changes
                // only the filters' height, so that left edge is still right afterwards.
                SetButtonsBounds(0);
                SetFiltersBounds();
                SetGroupColumnsBounds();
            }

            // Fits the panel to its lowest visible child. Example: the information panel at top 2
            // and 27 high gives a height of 29 + 2 = 31.
            this.Height = GetBottomOfPanelControls(this) + heightMargin;
        }

        public virtual void ResizePanel(int chartWidth, int top, int spacerLeft)
        {
            ResizePanel(chartWidth, top);
            // Runs after the general resize so the headings are aligned last, using the final
            // Width.
            SetGroupColumnsBounds(spacerLeft);
        }

        public virtual void SetPictureBounds()
        {
        }

        public virtual void SetChartInformationBounds()
        {
            // Example: a 792-wide panel with no visible picture gives right 782. With the
            // information panel at left 2, its width becomes 780.
            int right = this.Width - widthMargin;
            if (panelDesignImage != null && panelDesignImage.Visible)
            {
                // A visible picture shortens the information area so the two don't overlap.
                right = panelDesignImage.Left - widthMargin;
            }

            if (panelChartInformation.Width != right - panelChartInformation.Left)
            {
                // Math.Max keeps widths at 0 when the panel is narrower than its margins.
                panelChartInformation.Width = Math.Max(0, right - panelChartInformation.Left);
            }
            // Continuing the example: the title and line become 780 - 10 - 10 = 760 wide.
            labelChartTitle.Width = Math.Max(0, panelChartInformation.Width - labelChartTitle.Left - widthMargin);
            panelLine.Width = Math.Max(0, panelChartInformation.Width - panelLine.Left - widthMargin);
            // Measured from the line's width rather than the panel's. With the data label at left
            // 150, it is 760 - 150 - 10 = 600.
            labelChartInformationData.Width = Math.Max(0, panelLine.Width - labelChartInformationData.Left - widthMargin);
        }

        public virtual void SetSwatchBounds()
        {
        }

        /// <summary>
        /// Puts the buttons panel at the given left edge (0 keeps it after the filters) and sizes
        /// it to the buttons it shows.
        /// </summary>
        public virtual void SetButtonsBounds(int intLeft)
        {
            if (intLeft == 0)
            {
                // 0 means "after the filters". With hidden zero-size filters at left 2, that is
                // 12.
                intLeft = panelFilteringObjects.Left + panelFilteringObjects.Width + widthMargin;
            }

            if (panelButtons.Left != intLeft)
            {
                panelButtons.Left = intLeft;
            }

            // Example: buttons 23 high at top 2 give 2 + 23 + 2 = 27.
            int height = GetHeightOfPanelControls(panelButtons);
            // When no button is visible, the height is left as it was rather than collapsed.
            if (height != 0)
            {
                panelButtons.Height = heightMargin + height + heightMargin;
            }
            // Keeps the buttons drawn above the filters or headings where they overlap.
            panelButtons.BringToFront();
        }

        public virtual void SetFiltersBounds()
        {
            int height = GetHeightOfPanelControls(panelFilteringObjects);
            if (height != 0)
            {
                // With the 45 from the GetHeightOfPanelControls example, the filters panel becomes
                // 49 high.
                panelFilteringObjects.Height = heightMargin + height + heightMargin;
            }
        }

        public virtual void SetGroupColumnsBounds()
        {
        }

        /// <summary>
        /// Lines the Source/Match headings up with the grid's columns, which start spacerLeft
        /// pixels from the left.
        /// </summary>
        public virtual void SetGroupColumnsBounds(int spacerLeft)
        {
            // The base panel hides the headings, so there this does nothing.
            if (panelGroupColumnHeadings.Visible)
            {
                if (panelGroupColumnHeadings.Left != spacerLeft)
                {
                    panelGroupColumnHeadings.Left = spacerLeft;
                }
                if (panelGroupColumnHeadings.Width != this.Width - spacerLeft - widthMargin)
                {
                    // Example: width 792 and spacerLeft 50 give 792 - 50 - 10 = 732.
                    panelGroupColumnHeadings.Width = Math.Max(0, this.Width - spacerLeft - widthMargin);
                }
            }
        }

        /// <summary>
        /// The height the visible controls of a panel take up, from the top of the highest to the
        /// bottom of the lowest, or 0 when none is visible. Example: a 21-high combo box at y=4
        /// and a 20-high find box at y=29 give 45.
        /// </summary>
        public int GetHeightOfPanelControls(Panel panel)
        {
            // int.MaxValue marks that no visible control has been seen yet.
            int top = int.MaxValue;
            int bottom = 0;

            if (panel != null)
            {
                foreach (Control control in panel.Controls)
                {
                    if (control.Visible)
                    {
                        top = Math.Min(top, control.Top);
                        bottom = Math.Max(bottom, control.Top + control.Height);
                    }
                }
            }

            // A null panel and a panel with no visible controls both return 0.
            return (top == int.MaxValue) ? 0 : bottom - top;
        }

        /// <summary>
        /// Bottom edge of the lowest visible child, used to set this panel's height.
        /// </summary>
        private int GetBottomOfPanelControls(Control parent)
        {
            int bottom = 0;

            foreach (Control control in parent.Controls)
            {
                // Zero-height children are skipped, so the collapsed filters, buttons and headings
                // panels don't count.
                if (control.Visible && control.Height > 0)
                {
                    bottom = Math.Max(bottom, control.Top + control.Height);
                }
            }

            return bottom;
        }
        #endregion

        #region Data Methods
        public virtual void SetChartInformationData()
        {
        }

        public virtual void SetChartInformationDataBounds()
        {
        }

        public virtual void SetChartInformationDataBounds(Image image)
        {
            SetChartInformationDataBounds();
            if (image != null && pictureBoxDesignImage != null)
            {
                pictureBoxDesignImage.Image = image;
            }
        }

        /// <summary>
        /// Returns the row the controller chose for the name. Without a controller, the stored row
        /// is returned unchanged.
        /// </summary>
        public DataRow SetCurrentDataRow(string name)
        {
            if (infoPanelController != null)
            {
                infoPanelController.SetCurrentDataRow(name);
            }
            return currentDataRow;
        }

        /// <summary>
        /// Same pattern as SetCurrentDataRow, but for the id.
        /// </summary>
        public int SetCurrentID(string name)
        {
            if (infoPanelController != null)
            {
                infoPanelController.SetCurrentID(name);
            }
            return currentID;
        }

        /// <summary>
        /// Takes up the controller's data again after it changed its table or row.
        /// </summary>
        public virtual void ResetData()
        {
            if (infoPanelController != null)
            {
                // Only the id is asked for again; the current row stays as the controller holds
                // it.
                infoPanelController.SetCurrentID();
            }
            SetChartInformationDataBounds();
        }

        public virtual void ResetLastUpdated()
        {
            if (infoPanelController != null)
            {
                infoPanelController.ResetLastUpdated();
            }
        }

        /// <summary>
        /// Hands the chart's grid to the controller, which reads and filters its rows.
        /// </summary>
        public virtual void SetDatagridView()
        {
            if (infoPanelController != null)
            {
                // These are plain reference assignments. If either grid is replaced later, this
                // must be called again, or the controller keeps the old grid.
                infoPanelController.currentDatagridView = currentDatagridView;
                infoPanelController.currentChildDatagridView = currentChildDatagridView;
            }
        }

        public virtual bool Save()
        {
            // With no controller there is nothing to save: the result is true and IsDirty is
            // cleared.
            bool success = true;

            if (infoPanelController != null)
            {
                success = infoPanelController.Save();
            }

            if (success)
            {
                IsDirty = false;
            }

            return success;
        }

        public virtual string GetDeleteMessage()
        {
            // Without a selection the name is empty, giving "Are you sure you want to delete the
            // ?".
            string names = "";
            if (comboBox != null && comboBox.SelectedItem != null)
            {
                names = comboBox.SelectedItem.ToString();
            }

            string message = "Are you sure you want to delete the " + names + "?";
            if (infoPanelController != null)
            {
                // When a controller exists, its message replaces the default and receives the
                // selected item's text.
                message = infoPanelController.GetDeleteMessage(names);
            }
            return message;
        }

        public string FormatStringForSave(string text)
        {
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
            string result = commonFormatFunctions.FormatStringForSave(text);
            commonFormatFunctions = null;
            return result;
        }
        #endregion

        #region Image Methods
        /// <summary>
        /// Shows an encoded image in the picture box; empty text clears it. A panel that shows a
        /// swatch instead (the matching threads panel drops its picture box) has nothing to set.
        /// </summary>
        public void SetImage(string embeddedImage)
        {
            // A panel that has dropped its picture box ignores the image, and also leaves the link
            // label unchanged.
            if (pictureBoxDesignImage == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(embeddedImage))
            {
                pictureBoxDesignImage.Image = null;
            }
            else
            {
                CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
                pictureBoxDesignImage.Image = commonFormFunctions.GetDecodedImage(embeddedImage);
                commonFormFunctions = null;
            }

            if (linkLabelEnlargePicture != null)
            {
                // The Enlarge Picture link is usable only while an image is shown. An empty
                // string, or a decode that yields no image, disables it.
                linkLabelEnlargePicture.Enabled = (pictureBoxDesignImage.Image != null);
            }
        }

        /// <summary>
        /// Fits the picture box's image into its panel, keeping the image's proportions and
        /// centring it.
        /// </summary>
        public void SetImage(PictureBox pictureBox)
        {
            if (pictureBox != null && pictureBox.Image != null && pictureBox.Parent != null)
            {
                // Four pixels are taken off to leave a 2-pixel border on each side.
                Size available = new Size(pictureBox.Parent.ClientSize.Width - 4, pictureBox.Parent.ClientSize.Height - 4);
                if (available.Width > 0 && available.Height > 0 && pictureBox.Image.Width > 0 && pictureBox.Image.Height > 0)
                {
                    // The smaller ratio makes the image fit both ways. Example: client area 142 by
                    // 111 gives 138 by 107 available. An image of 276 by 107 gives ratios 0.5 and
                    // 1.0, so 0.5 is used.
                    double ratio = Math.Min((double)available.Width / pictureBox.Image.Width, (double)available.Height / pictureBox.Image.Height);
                    // The example gives 138 by 53. Math.Max keeps a very small result at least 1
                    // pixel each way.
                    Size size = new Size(Math.Max(1, (int)(pictureBox.Image.Width * ratio)), Math.Max(1, (int)(pictureBox.Image.Height * ratio)));
                    pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
                    pictureBox.Size = size;
                    // Centred in the client area: ((142 - 138) / 2, (111 - 53) / 2) = (2, 29).
                    pictureBox.Location = new Point((pictureBox.Parent.ClientSize.Width - size.Width) / 2, (pictureBox.Parent.ClientSize.Height - size.Height) / 2);
                }
            }
        }

        /// <summary>
        /// Opens the shown picture at full size in the image viewer.
        /// </summary>
        public virtual void linkLabelEnlargePicture_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                string embeddedImage = "";
                if (infoPanelController != null && currentDataRow != null)
                {
                    // The encoded image is fetched from the controller rather than from the
                    // picture box, so the viewer gets the full image.
                    embeddedImage = infoPanelController.GetEmbeddedImage();
                }

                // Nothing opens when there is no controller, no current row, or no image.
                if (embeddedImage != "")
                {
                    ImageViewerForm imageViewerForm = new ImageViewerForm("", embeddedImage, mdiParent, currentModule);
                    imageViewerForm.Show();
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; the user sees no message.
                errorLogger.LogError(MODULENAME, "linkLabelEnlargePicture_LinkClicked()", ex.Message, ex.StackTrace, ex);
            }
        }
        #endregion

        #region Buttons Methods
        /// <summary>
        /// Add is always available; Edit and Delete need a current row.
        /// </summary>
        public virtual void EnableEditButtons()
        {
            // Without a controller this tests the row stored in the private field.
            bool hasRow = (currentDataRow != null);

            buttonAdd.Enabled = true;
            buttonEdit.Enabled = hasRow;
            buttonDelete.Enabled = hasRow;
        }

        public virtual void EnableButtons()
        {
            EnableEditButtons();
        }

        /// <summary>
        /// Enables the buttons that add the selected thread, or it as a match, to the current
        /// chart.
        /// </summary>
        public void enableAddThreadButtons(bool enableAddThread, bool enableAddMatch)
        {
            buttonAddThreadToChart.Enabled = enableAddThread;
            buttonAddMatchToChart.Enabled = enableAddMatch;
        }

        /// <summary>
        /// Of Show Threads and Show Variegated, only the one that switches to the hidden grid is
        /// enabled.
        /// </summary>
        public void enableThreadButtons()
        {
            // With no grid set, the threads are treated as shown.
            bool threadsShown = (currentDatagridView == null) || currentDatagridView.Visible;

            // Example: main grid visible leaves Show Threads disabled and Show Variegated enabled
            // only if a child grid exists. Main grid hidden reverses this and disables Show
            // Variegated.
            buttonShowThreads.Enabled = !threadsShown;
            buttonShowVariegated.Enabled = threadsShown && currentChildDatagridView != null;
        }
        #endregion

        #region Event Handlers
        public virtual void Panel_Enter(object sender, EventArgs e)
        {
            // Entering the panel refreshes the buttons and status text, since another panel may
            // have changed them.
            EnableButtons();
            SetStatusBar();
        }

        /// <summary>
        /// The combo box chooses the chart's parent item (a brand, thread set, manufacturer or
        /// category): its row and ID become current, and the grid shows the parent's rows, with
        /// or without the deleted ones.
        /// </summary>
        public virtual void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index -1 comes from clearing or from having no selection, and is ignored.
            if (comboBox != null && comboBox.SelectedIndex != -1 && comboBox.SelectedItem != null)
            {
                string name = comboBox.SelectedItem.ToString();
                // The row is chosen before the id, because the filter below uses the new
                // currentID.
                SetCurrentDataRow(name);
                SetCurrentID(name);
                SetChartInformationDataBounds();
                if (currentDatagridView != null)
                {
                    // A missing Show Deleted box counts as unchecked.
                    currentDatagridView.ApplyFilter(currentID, (checkBoxShowDeleted != null) && checkBoxShowDeleted.Checked);
                }
                // Edit and Delete follow whether the chosen name produced a row.
                EnableEditButtons();
                SetStatusBar();
            }
        }

        public virtual void FindBox_KeyUp(object sender, KeyEventArgs e)
        {
        }

        public virtual void FindBox_TextChanged(object sender, EventArgs e)
        {
        }

        public virtual void checkBoxShowDeleted_CheckedChanged(object sender, EventArgs e)
        {
            if (currentDatagridView != null)
            {
                // The one-argument overload passes only the deleted flag; the current id is not
                // passed.
                currentDatagridView.ApplyFilter(checkBoxShowDeleted.Checked);
            }
        }

        public virtual void checkBoxShowNotIncluded_CheckedChanged(object sender, EventArgs e)
        {
        }

        public virtual void buttonAdd_Click(object sender, EventArgs e)
        {
        }

        public virtual void buttonEdit_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Asks, then deletes the current item through the controller.
        /// </summary>
        public virtual void buttonDelete_Click(object sender, EventArgs e)
        {
            // Without a current row or a controller, the click does nothing.
            if (currentDataRow != null && infoPanelController != null)
            {
                CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
                DialogResult result = commonFormFunctions.MsgBox(mdiParent, GetDeleteMessage(), "Confirm Delete", MessageBoxButtons.YesNo);
                commonFormFunctions = null;

                if (result == DialogResult.Yes)
                {
                    // The follow-up steps below run only when the controller reports that the
                    // delete succeeded.
                    if (infoPanelController.Delete(currentID))
                    {
                        IsDirty = true;
                        // The deleted item leaves the list. The selection is restored only if its
                        // text is still listed.
                        ReloadComboBox();
                        ResetData();
                        if (currentDatagridView != null)
                        {
                            // The grid is marked dirty as well, and its menu items are refreshed
                            // to match.
                            currentDatagridView.IsDirty = true;
                            currentDatagridView.EnableMenuItems();
                        }
                    }
                    // Runs after any Yes answer, including a failed delete, so the buttons match
                    // the current row.
                    EnableEditButtons();
                }
            }
        }

        public virtual void buttonShowThreads_Click(object sender, EventArgs e)
        {
        }

        public virtual void buttonShowVariegated_Click(object sender, EventArgs e)
        {
        }

        public virtual void buttonAddThreadToChart_Click(object sender, EventArgs e)
        {
        }

        public virtual void buttonAddMatchToChart_Click(object sender, EventArgs e)
        {
        }
        #endregion

        #region Status Bar and Cursor Methods
        public virtual void SetStatusBar()
        {
            // The status text is the title label's text, which is empty until a derived panel sets
            // it.
            SetStatusBar(labelChartTitle.Text);
        }

        public void SetStatusBar(string description)
        {
            // The controller takes precedence; the status bar is used directly only when no
            // controller is attached.
            if (infoPanelController != null)
            {
                infoPanelController.SetStatusBar(description);
            }
            else if (suiteStatusBar != null)
            {
                suiteStatusBar.UpdateCurrentParentPanel(description);
            }
        }

        public void SetStatusBar_Process(string description)
        {
            if (infoPanelController != null)
            {
                infoPanelController.SetStatusBar_Process(description);
            }
            else if (suiteStatusBar != null)
            {
                suiteStatusBar.UpdateCurrentProcessPanel(description);
            }
        }

        public void SetCursor(Cursor cursor)
        {
            SetCursor(cursor, null);
        }

        /// <summary>
        /// Sets the cursor on the main window and, when text is given, the status bar's process
        /// text.
        /// </summary>
        public void SetCursor(Cursor cursor, string currentProcessText)
        {
            // The cursor is set on both this panel and the main window, so it shows wherever the
            // pointer is.
            this.Cursor = cursor;
            if (mdiParent != null)
            {
                mdiParent.Cursor = cursor;
            }
            // Null leaves the process text as it is. An empty string is still passed on.
            if (currentProcessText != null)
            {
                SetStatusBar_Process(currentProcessText);
            }
        }

        public DialogResult DisplayMessage(string message, string caption)
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            // Shows an OK-only box owned by mdiParent and returns the user's answer.
            DialogResult result = commonFormFunctions.MsgBox(mdiParent, message, caption, MessageBoxButtons.OK);
            commonFormFunctions = null;
            return result;
        }
        #endregion
    }
}
