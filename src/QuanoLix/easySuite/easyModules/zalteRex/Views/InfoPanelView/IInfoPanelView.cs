/*
 * Forms the base of the info panels that sit above a chart's grid or tree. InitializeComponent
 * builds every control once, mostly hidden, and wires their events to virtual handlers that do
 * nothing here. A derived panel overrides the handlers and the Initialize, Set and Resize methods
 * it needs. Data work goes through infoPanelController: the current row, id, combo box items,
 * status bar text and saving are taken from or passed to it, and each of these calls checks for a
 * null controller first. Menu state comes from the module, and IsDirty tracks unsaved changes
 * between edits and Save.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules.zalteRex.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.DatagridView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.LinksView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.PictureView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.TreeViewView;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.InfoPanelView
{
	/// <summary>
	/// The panel above a chart, a grid or a tree: a title with the chart's information, a picture,
	/// a row of filters (combo box, find box, show deleted), the Add, Edit and Delete buttons and
	/// the group column headings. The controls all exist from the start and are hidden; each
	/// panel shows, places and fills the ones it uses in its Initialize and Set methods, and does
	/// its work through its info panel controller.
	/// </summary>
	public class IInfoPanelView : System.Windows.Forms.Panel
	{
		#region Members
		private const string MODULENAME = "IInfoPanelView.cs";

		/// <summary>
		/// The name of the category whose items the projects are filed under.
		/// </summary>
		public readonly string CATEGORYNAME_PROJECTS = "Projects";

		public ErrorLogger errorLogger = new ErrorLogger();

		public IInfoPanelController infoPanelController;
		public easyModule currentModule;
		public SuiteStatusBar suiteStatusBar;
		public Form mdiParent;
		public Panel panelToolBarPanel;

		public IDatagridView currentDatagridView;
		public ITreeViewView currentTreeViewView;
		public ILinksView currentLinksView;
		public IAddEditFormView currentForm;
		public IAddEditItemView addEditItem;
		public PictureForm pictureForm;

		public DataTable categoryItemsDataTable;
		public DataTable currentDataTable;
		public DataTable parentDataTable;
		/// <summary>
		/// Decides whether Edit and Delete are enabled; it is copied from the controller in
		/// InitializeCurrentDataRow.
		/// </summary>
		public DataRow currentDataRow;

		public int currentID;
		public int currentModuleID;
		public int currentChartIndex;
		public int currentChartNumber;
		public int panelToolBarHeight;
		/// <summary>
		/// Gaps in pixels used when placing the expand/collapse row and the picture panel.
		/// </summary>
		public int widthMargin = 5;
		public int heightMargin = 5;

		/// <summary>
		/// Backs IsDirty: a successful Save clears it, SetDirtyFlags sets it, and EnableMenuItems
		/// hands it to EnableMenuItems_File.
		/// </summary>
		private bool isDirty;

		/// <summary>
		/// Has the panel's data been changed since it was loaded or saved?
		/// </summary>
		public bool IsDirty
		{
			get { return isDirty; }
			set { isDirty = value; }
		}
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

		public System.Windows.Forms.Panel panelButtons;
		public System.Windows.Forms.Button buttonAdd;
		public System.Windows.Forms.Button buttonEdit;
		public System.Windows.Forms.Button buttonDelete;
		public System.Windows.Forms.Button buttonShowThreads;
		public System.Windows.Forms.Button buttonShowVariegated;

		public System.Windows.Forms.Panel panelExpandCollapse;

		public System.Windows.Forms.Panel panelGroupColumnHeadings;
		public System.Windows.Forms.Panel panelSource;
		public System.Windows.Forms.Panel panelSpacer;
		public System.Windows.Forms.Panel panelMatch;

		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Constructors
		/// <summary>
		/// The panels call InitializeComponent themselves where they need the controls before
		/// their own set up; it runs only once.
		/// </summary>
		public IInfoPanelView()
		{
			InitializeComponent();
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Disposes the designer container; the controls themselves are released by the base
		/// Dispose as children of the panel.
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

		/// <summary>
		/// Creates every control the panels use, hidden, and hooks their events to the virtual
		/// handlers. A second call (a panel calling it again from its own constructor) does
		/// nothing.
		/// </summary>
		public void InitializeComponent()
		{
			if (this.panelChartInformation != null)
			{
				return;
			}

			this.components = new System.ComponentModel.Container();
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
			this.panelButtons = new System.Windows.Forms.Panel();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonEdit = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.buttonShowThreads = new System.Windows.Forms.Button();
			this.buttonShowVariegated = new System.Windows.Forms.Button();
			this.panelExpandCollapse = new System.Windows.Forms.Panel();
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
			this.panelChartInformation.Location = new System.Drawing.Point(2, 2);
			this.panelChartInformation.Name = "panelChartInformation";
			this.panelChartInformation.Size = new System.Drawing.Size(400, 60);
			this.panelChartInformation.TabIndex = 0;
			this.panelChartInformation.Visible = false;
			// 
			// labelChartTitle
			// 
			this.labelChartTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelChartTitle.Location = new System.Drawing.Point(5, 5);
			this.labelChartTitle.Name = "labelChartTitle";
			this.labelChartTitle.Size = new System.Drawing.Size(390, 23);
			this.labelChartTitle.TabIndex = 0;
			this.labelChartTitle.Visible = false;
			// 
			// panelLine
			// 
			this.panelLine.BackColor = System.Drawing.SystemColors.ControlDark;
			this.panelLine.Location = new System.Drawing.Point(5, 33);
			this.panelLine.Name = "panelLine";
			this.panelLine.Size = new System.Drawing.Size(390, 4);
			this.panelLine.TabIndex = 1;
			this.panelLine.Visible = false;
			// 
			// labelChartInformationTitles
			// 
			this.labelChartInformationTitles.Location = new System.Drawing.Point(5, 42);
			this.labelChartInformationTitles.Name = "labelChartInformationTitles";
			this.labelChartInformationTitles.Size = new System.Drawing.Size(135, 13);
			this.labelChartInformationTitles.TabIndex = 2;
			this.labelChartInformationTitles.Visible = false;
			// 
			// labelChartInformationData
			// 
			this.labelChartInformationData.Location = new System.Drawing.Point(145, 42);
			this.labelChartInformationData.Name = "labelChartInformationData";
			this.labelChartInformationData.Size = new System.Drawing.Size(250, 13);
			this.labelChartInformationData.TabIndex = 3;
			this.labelChartInformationData.Visible = false;
			// 
			// panelDesignImage
			// 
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
			this.pictureBoxDesignImage.Size = new System.Drawing.Size(140, 88);
			this.pictureBoxDesignImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBoxDesignImage.TabIndex = 0;
			this.pictureBoxDesignImage.TabStop = false;
			this.pictureBoxDesignImage.Visible = false;
			// 
			// linkLabelEnlargePicture
			// 
			this.linkLabelEnlargePicture.Location = new System.Drawing.Point(2, 92);
			this.linkLabelEnlargePicture.Name = "linkLabelEnlargePicture";
			this.linkLabelEnlargePicture.Size = new System.Drawing.Size(140, 18);
			this.linkLabelEnlargePicture.TabIndex = 1;
			this.linkLabelEnlargePicture.TabStop = true;
			this.linkLabelEnlargePicture.Text = "Enlarge Picture";
			this.linkLabelEnlargePicture.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelEnlargePicture_LinkClicked);
			// 
			// panelFilteringObjects
			// 
			this.panelFilteringObjects.Controls.Add(this.labelComboBox);
			this.panelFilteringObjects.Controls.Add(this.comboBox);
			this.panelFilteringObjects.Controls.Add(this.labelFindBox);
			this.panelFilteringObjects.Controls.Add(this.findBox);
			this.panelFilteringObjects.Controls.Add(this.checkBoxShowDeleted);
			this.panelFilteringObjects.Location = new System.Drawing.Point(2, 64);
			this.panelFilteringObjects.Name = "panelFilteringObjects";
			this.panelFilteringObjects.Size = new System.Drawing.Size(400, 33);
			this.panelFilteringObjects.TabIndex = 2;
			this.panelFilteringObjects.Visible = false;
			// 
			// labelComboBox
			// 
			this.labelComboBox.Location = new System.Drawing.Point(5, 7);
			this.labelComboBox.Name = "labelComboBox";
			this.labelComboBox.Size = new System.Drawing.Size(60, 23);
			this.labelComboBox.TabIndex = 0;
			this.labelComboBox.Visible = false;
			// 
			// comboBox
			// 
			this.comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox.Location = new System.Drawing.Point(70, 5);
			this.comboBox.Name = "comboBox";
			this.comboBox.Size = new System.Drawing.Size(200, 21);
			this.comboBox.TabIndex = 1;
			this.comboBox.Visible = false;
			this.comboBox.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// labelFindBox
			// 
			this.labelFindBox.Location = new System.Drawing.Point(5, 7);
			this.labelFindBox.Name = "labelFindBox";
			this.labelFindBox.Size = new System.Drawing.Size(40, 23);
			this.labelFindBox.TabIndex = 2;
			this.labelFindBox.Text = "Find:";
			this.labelFindBox.Visible = false;
			// 
			// findBox
			// 
			this.findBox.Location = new System.Drawing.Point(50, 5);
			this.findBox.Name = "findBox";
			this.findBox.Size = new System.Drawing.Size(200, 20);
			this.findBox.TabIndex = 3;
			this.findBox.Visible = false;
			this.findBox.TextChanged += new System.EventHandler(this.FindBox_TextChanged);
			this.findBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FindBox_KeyUp);
			// 
			// checkBoxShowDeleted
			// 
			this.checkBoxShowDeleted.Location = new System.Drawing.Point(280, 5);
			this.checkBoxShowDeleted.Name = "checkBoxShowDeleted";
			this.checkBoxShowDeleted.Size = new System.Drawing.Size(110, 23);
			this.checkBoxShowDeleted.TabIndex = 4;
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
			this.panelButtons.Location = new System.Drawing.Point(2, 99);
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(255, 33);
			this.panelButtons.TabIndex = 3;
			// 
			// buttonAdd
			// 
			this.buttonAdd.Location = new System.Drawing.Point(5, 5);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(75, 23);
			this.buttonAdd.TabIndex = 0;
			this.buttonAdd.Text = "&Add";
			this.buttonAdd.Visible = false;
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// buttonEdit
			// 
			this.buttonEdit.Location = new System.Drawing.Point(85, 5);
			this.buttonEdit.Name = "buttonEdit";
			this.buttonEdit.Size = new System.Drawing.Size(75, 23);
			this.buttonEdit.TabIndex = 1;
			this.buttonEdit.Text = "&Edit";
			this.buttonEdit.Visible = false;
			this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.Location = new System.Drawing.Point(165, 5);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(75, 23);
			this.buttonDelete.TabIndex = 2;
			this.buttonDelete.Text = "&Delete";
			this.buttonDelete.Visible = false;
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// buttonShowThreads
			// 
			this.buttonShowThreads.Location = new System.Drawing.Point(5, 5);
			this.buttonShowThreads.Name = "buttonShowThreads";
			this.buttonShowThreads.Size = new System.Drawing.Size(75, 23);
			this.buttonShowThreads.TabIndex = 3;
			this.buttonShowThreads.Visible = false;
			this.buttonShowThreads.Click += new System.EventHandler(this.buttonShowThreads_Click);
			// 
			// buttonShowVariegated
			// 
			this.buttonShowVariegated.Location = new System.Drawing.Point(5, 5);
			this.buttonShowVariegated.Name = "buttonShowVariegated";
			this.buttonShowVariegated.Size = new System.Drawing.Size(75, 23);
			this.buttonShowVariegated.TabIndex = 4;
			this.buttonShowVariegated.Visible = false;
			this.buttonShowVariegated.Click += new System.EventHandler(this.buttonShowVariegated_Click);
			// 
			// panelExpandCollapse
			// 
			this.panelExpandCollapse.Location = new System.Drawing.Point(2, 134);
			this.panelExpandCollapse.Name = "panelExpandCollapse";
			this.panelExpandCollapse.Size = new System.Drawing.Size(400, 0);
			this.panelExpandCollapse.TabIndex = 4;
			this.panelExpandCollapse.Visible = false;
			// 
			// panelGroupColumnHeadings
			// 
			this.panelGroupColumnHeadings.Controls.Add(this.panelSource);
			this.panelGroupColumnHeadings.Controls.Add(this.panelSpacer);
			this.panelGroupColumnHeadings.Controls.Add(this.panelMatch);
			this.panelGroupColumnHeadings.Location = new System.Drawing.Point(2, 134);
			this.panelGroupColumnHeadings.Name = "panelGroupColumnHeadings";
			this.panelGroupColumnHeadings.Size = new System.Drawing.Size(0, 0);
			this.panelGroupColumnHeadings.TabIndex = 5;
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
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.panelChartInformation);
			this.Controls.Add(this.panelDesignImage);
			this.Controls.Add(this.panelFilteringObjects);
			this.Controls.Add(this.panelButtons);
			this.Controls.Add(this.panelExpandCollapse);
			this.Controls.Add(this.panelGroupColumnHeadings);
			// The Enlarge Picture link sits under the picture panel, placed by the panels that show a picture.
			this.Controls.Add(this.linkLabelEnlargePicture);
			this.Name = "IInfoPanelView";
			this.Size = new System.Drawing.Size(780, 140);
			this.panelChartInformation.ResumeLayout(false);
			this.panelDesignImage.ResumeLayout(false);
			this.panelFilteringObjects.ResumeLayout(false);
			this.panelFilteringObjects.PerformLayout();
			this.panelButtons.ResumeLayout(false);
			this.panelGroupColumnHeadings.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Form Events
		/// <summary>
		/// The chart or the module calls this when its window becomes active, so the menus follow
		/// the panel in front.
		/// </summary>
		public virtual void Form_Activated(object sender, EventArgs e)
		{
			// Errors while updating the menus or the status bar are logged, not thrown, so they do
			// not escape the activation event.
			try
			{
				// EnableMenuItems runs before SetStatusBar; if it throws, the status bar is not
				// updated.
				EnableMenuItems();
				SetStatusBar();
			}
			catch (Exception ex)
			{
				errorLogger.LogError(MODULENAME, "Form_Activated()", ex.Message, ex.StackTrace, ex);
			}
		}

		/// <summary>
		/// The handlers from here to buttonShowVariegated_Click are wired to controls by
		/// InitializeComponent and do nothing in this class; a panel overrides the ones for the
		/// controls it shows.
		/// </summary>
		public virtual void comboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		public virtual void FindBox_TextChanged(object sender, EventArgs e)
		{
		}

		public virtual void FindBox_KeyUp(object sender, KeyEventArgs e)
		{
		}

		public virtual void checkBoxShowDeleted_CheckedChanged(object sender, EventArgs e)
		{
		}

		public virtual void buttonAdd_Click(object sender, EventArgs e)
		{
		}

		public virtual void buttonEdit_Click(object sender, EventArgs e)
		{
		}

		public virtual void buttonDelete_Click(object sender, EventArgs e)
		{
		}

		public virtual void buttonShowThreads_Click(object sender, EventArgs e)
		{
		}

		public virtual void buttonShowVariegated_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// These two are not wired to any control by InitializeComponent.
		/// </summary>
		public virtual void buttonAddThreadToChart_Click(object sender, EventArgs e)
		{
		}

		public virtual void buttonAddMatchToChart_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Shows the panel's picture in the picture form.
		/// </summary>
		public virtual void linkLabelEnlargePicture_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Nothing opens while no picture is shown.
			if (pictureBoxDesignImage.Image != null)
			{
				// A plain window is built each time and disposed when its modal dialog closes; it
				// shows the same Image object as the panel, zoomed to fill it.
				using (Form pictureWindow = new Form())
				{
					PictureBox pictureBox = new PictureBox();
					pictureBox.Dock = DockStyle.Fill;
					pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
					pictureBox.Image = pictureBoxDesignImage.Image;
					pictureWindow.Controls.Add(pictureBox);
					pictureWindow.Text = labelChartTitle.Text;
					pictureWindow.StartPosition = FormStartPosition.CenterParent;
					// The window is at least 200 x 150: a 120 x 90 picture gets 200 x 150, and a
					// 640 x 480 one gets 640 x 480.
					pictureWindow.ClientSize = new Size(Math.Max(200, pictureBoxDesignImage.Image.Width), Math.Max(150, pictureBoxDesignImage.Image.Height));
					pictureWindow.ShowDialog(mdiParent);
				}
			}
		}
		#endregion

		#region Initialize
		public virtual void InitializePanel(int paneltoolbarheight)
		{
			panelToolBarHeight = paneltoolbarheight;
		}

		/// <summary>
		/// Stores the chart index and number, then calls the one-argument overload, so a panel that
		/// overrides that overload still runs its own setup.
		/// </summary>
		public virtual void InitializePanel(int paneltoolbarheight, int currentchartindex, int currentchartnumber)
		{
			currentChartIndex = currentchartindex;
			currentChartNumber = currentchartnumber;
			InitializePanel(paneltoolbarheight);
		}

		public virtual void InitializeData()
		{
		}

		/// <summary>
		/// Asks the controller for its current row and keeps it, with its table, here.
		/// </summary>
		public virtual void InitializeCurrentDataRow()
		{
			if (infoPanelController != null)
			{
				// Both the row and its table are taken from the controller, replacing what the
				// panel held; a null row leaves Edit and Delete disabled through
				// EnableEditButtons.
				currentDataRow = infoPanelController.currentDataRow;
				currentDataTable = infoPanelController.currentDataTable;
			}
		}

		/// <summary>
		/// The controller picks its row by the default name first, so the copy below takes the new
		/// row.
		/// </summary>
		public virtual void InitializeCurrentDataRow(string defaultName)
		{
			if (infoPanelController != null)
			{
				infoPanelController.SetCurrentDataRow(defaultName);
			}
			InitializeCurrentDataRow();
		}

		/// <summary>
		/// Takes the controller's current id.
		/// </summary>
		public void InitializeCurrentID()
		{
			// The controller works out its id first; the panel keeps a copy, which does not follow
			// later changes.
			if (infoPanelController != null)
			{
				infoPanelController.InitializeCurrentID();
				currentID = infoPanelController.currentID;
			}
		}

		public virtual void InitializeChartInformation()
		{
		}

		public virtual void InitializeChartTitle()
		{
		}

		public virtual void InitializeInformationLabel()
		{
		}

		public virtual void InitializeInformationData()
		{
		}

		public virtual void InitializePicture()
		{
		}

		/// <summary>
		/// Sets the picture first, then calls the parameterless overload so a panel can lay out
		/// around it.
		/// </summary>
		public virtual void InitializePicture(System.Drawing.Image image)
		{
			pictureBoxDesignImage.Image = image;
			InitializePicture();
		}

		public virtual void InitializeFilters()
		{
		}

		public virtual void InitializeComboBox()
		{
		}

		public virtual void InitializeButtons()
		{
		}

		public virtual void InitializeGroupHeadings()
		{
		}

		/// <summary>
		/// The expand/collapse row sits under the buttons and takes no height of its own.
		/// </summary>
		public void InitializeExpandCollapse()
		{
			// With the buttons at top 99 and height 33, the row starts at 137; a panel 780 pixels
			// wide gives a width of 775.
			panelExpandCollapse.Location = new Point(2, panelButtons.Top + panelButtons.Height + heightMargin);
			panelExpandCollapse.Size = new Size(this.Width - widthMargin, 0);
			panelExpandCollapse.Visible = false;
		}
		#endregion

		#region Resize
		public virtual void ResizePanel(int paneltoolbarheight)
		{
			// Keeps the current width and only passes the tool bar height on.
			ResizePanel(this.Width, paneltoolbarheight);
		}

		public virtual void ResizePanel(int width, int paneltoolbarheight)
		{
			this.Width = width;
		}

		public virtual void ResizePanel(int chartWidth, int top, int spacerLeft)
		{
			ResizePanel(chartWidth, top);
			SetGroupColumnsBounds(spacerLeft);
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

		public virtual void SetChartInformationDataBounds(System.Drawing.Image image)
		{
			// Sets the picture through InitializePicture before the data is placed, so the bounds
			// are worked out with the new picture in place.
			InitializePicture(image);
			SetChartInformationDataBounds();
		}

		public virtual void SetPictureBounds()
		{
		}

		public virtual void SetFiltersBounds()
		{
		}

		public virtual void SetButtonsBounds(int intLeft)
		{
		}

		public virtual void SetGroupColumnsBounds()
		{
		}

		/// <summary>
		/// Lines the group headings up with the grid's columns: spacerLeft is where the grid's
		/// first data column starts.
		/// </summary>
		public void SetGroupColumnsBounds(int spacerLeft)
		{
			// Only a visible heading row is moved; the parameterless overload still runs when it
			// is hidden.
			if (panelGroupColumnHeadings.Visible)
			{
				if (panelGroupColumnHeadings.Left != spacerLeft)
				{
					panelGroupColumnHeadings.Left = spacerLeft;
				}
			}
			SetGroupColumnsBounds();
		}

		/// <summary>
		/// Keeps the picture panel at the right edge, beside the chart information.
		/// </summary>
		public void SetSwatchBounds()
		{
			if (panelDesignImage != null && panelDesignImage.Visible)
			{
				// For example, a client width of 780 and the 144 pixel panel give left 631. When
				// the panel is wider than the client area, left is 0 or less and the panel stays
				// where it is, but it is still brought to the front.
				int left = this.ClientSize.Width - panelDesignImage.Width - widthMargin;
				if (left > 0 && panelDesignImage.Left != left)
				{
					panelDesignImage.Left = left;
				}
				panelDesignImage.BringToFront();
			}
		}

		/// <summary>
		/// The expand/collapse row follows the buttons, or the filters when the buttons are
		/// hidden.
		/// </summary>
		public void SetExpandCollapseBounds()
		{
			// With the filters at top 64, height 33 and visible buttons at top 99, height 33, the
			// candidates are 102 and 137 and the row goes to 137; with the buttons hidden it goes
			// to 102.
			int top = panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin;
			if (panelButtons.Visible)
			{
				top = Math.Max(top, panelButtons.Top + panelButtons.Height + heightMargin);
			}
			if (panelExpandCollapse.Top != top)
			{
				panelExpandCollapse.Top = top;
			}
			// The width runs to widthMargin short of the right edge: a 780 pixel panel with the
			// row at left 2 gives 773.
			if (panelExpandCollapse.Width != this.Width - panelExpandCollapse.Left - widthMargin)
			{
				panelExpandCollapse.Width = this.Width - panelExpandCollapse.Left - widthMargin;
			}
		}

		/// <summary>
		/// Returns the height the visible controls of the panel take, from its top to the lowest
		/// bottom edge.
		/// </summary>
		public int GetHeightOfPanelControls(Panel panel)
		{
			// A null panel, or one whose controls are all hidden, gives 0. Hidden controls are
			// skipped, so with visible controls ending at 28 and 30 the result is 30.
			int height = 0;
			if (panel != null)
			{
				foreach (Control control in panel.Controls)
				{
					if (control.Visible)
					{
						height = Math.Max(height, control.Top + control.Height);
					}
				}
			}
			return height;
		}
		#endregion

		#region Picture
		/// <summary>
		/// Shows the picture held in an embedded image string; an empty string clears it.
		/// </summary>
		public void SetImage(string embeddedImage)
		{
			// Null counts as empty here.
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
			// The link is disabled whenever no picture results, which includes decoding that gives
			// null.
			linkLabelEnlargePicture.Enabled = (pictureBoxDesignImage.Image != null);
		}
		#endregion

		#region Buttons and Menus
		public virtual void EnableButtons()
		{
			EnableEditButtons();
		}

		/// <summary>
		/// Edit and Delete need a current row.
		/// </summary>
		public virtual void EnableEditButtons()
		{
			// Add stays enabled even without a current row.
			buttonAdd.Enabled = true;
			buttonEdit.Enabled = (currentDataRow != null);
			buttonDelete.Enabled = (currentDataRow != null);
		}

		/// <summary>
		/// Shows the Add, Edit and Delete buttons of a panel that adds rows to a chart.
		/// </summary>
		public void enableAddThreadButtons(bool enableAdd, bool enableEditDelete)
		{
			// Unlike EnableEditButtons, the caller decides each state, and the two show buttons
			// are hidden at the same time.
			buttonAdd.Enabled = enableAdd;
			buttonEdit.Enabled = enableEditDelete;
			buttonDelete.Enabled = enableEditDelete;
			buttonShowThreads.Visible = false;
			buttonShowVariegated.Visible = false;
		}

		/// <summary>
		/// A project panel shows no thread buttons.
		/// </summary>
		public void enableThreadButtons()
		{
			buttonShowThreads.Visible = false;
			buttonShowVariegated.Visible = false;
		}

		/// <summary>
		/// Sets the File, Edit and Tools menus for the panel.
		/// </summary>
		public void EnableMenuItems()
		{
			// Runs File, Edit and Tools in turn; the base overloads ignore the dirty flag and the
			// find box and leave the menus to the module.
			EnableMenuItems_File(IsDirty);
			EnableMenuItems_Edit(findBox);
			EnableMenuItems_Tools();
		}

		public virtual void EnableMenuItems_File(bool isDirty)
		{
			if (currentModule != null)
			{
				currentModule.EnableMenuItems_File();
			}
		}

		public virtual void EnableMenuItems_Edit(TextBox findBox)
		{
			if (currentModule != null)
			{
				currentModule.EnableMenuItems_Edit();
			}
		}

		public virtual void EnableMenuItems_Tools()
		{
			if (currentModule != null)
			{
				currentModule.EnableMenuItems_Tools();
			}
		}

		public virtual void EnableMenuItems_Tools_SystemTables()
		{
		}
		#endregion

		#region Status Bar
		public virtual void SetStatusBar()
		{
			// All three SetStatusBar overloads do nothing without a controller.
			if (infoPanelController != null)
			{
				infoPanelController.SetStatusBar();
			}
		}

		public virtual void SetStatusBar(string description)
		{
			if (infoPanelController != null)
			{
				infoPanelController.SetStatusBar(description);
			}
		}

		public virtual void SetStatusBar(ComboBox combobox)
		{
			if (infoPanelController != null)
			{
				infoPanelController.SetStatusBar(combobox);
			}
		}

		/// <summary>
		/// Sets the cursor of the MDI parent and shows what is being done in the status bar.
		/// </summary>
		public void setCursor(Cursor cursor, string currentProcessText)
		{
			// The MDI parent gets the cursor too, so it shows over the whole window; without a
			// parent, only this panel changes.
			if (mdiParent != null)
			{
				mdiParent.Cursor = cursor;
			}
			this.Cursor = cursor;
			if (suiteStatusBar != null)
			{
				suiteStatusBar.UpdateCurrentProcessPanel(currentProcessText);
			}
		}
		#endregion

		#region Data
		public virtual bool Save()
		{
			// Without a controller nothing is saved and the result stays true, which still clears
			// IsDirty; a failed save leaves IsDirty as it was.
			bool saved = true;
			if (infoPanelController != null)
			{
				saved = infoPanelController.Save();
			}
			if (saved)
			{
				IsDirty = false;
			}
			return saved;
		}

		public virtual void SetDirtyFlags(bool isdirty)
		{
			IsDirty = isdirty;
		}

		public virtual void ResetLastUpdated()
		{
			if (infoPanelController != null)
			{
				infoPanelController.ResetLastUpdated();
			}
		}

		public virtual void LoadComboBox()
		{
			if (infoPanelController != null)
			{
				infoPanelController.LoadComboBox(comboBox);
			}
		}

		/// <summary>
		/// With reload, the list is read from the database again instead of from the controller's
		/// table.
		/// </summary>
		public virtual void LoadComboBox(bool reload)
		{
			if (reload && infoPanelController != null)
			{
				infoPanelController.parentDataTable = null;
			}
			LoadComboBox();
		}

		public void ClearComboBox(ComboBox combobox)
		{
			// With no controller, the items are cleared directly; a null box is then left alone.
			if (infoPanelController != null)
			{
				infoPanelController.ClearComboBox(combobox);
			}
			else if (combobox != null)
			{
				combobox.Items.Clear();
			}
		}

		/// <summary>
		/// Returns the id of the category the projects are filed under.
		/// </summary>
		public int GetProjectsCategoryID()
		{
			// Stays 0 when there is no controller.
			int categoryID = 0;
			if (infoPanelController != null)
			{
				categoryID = infoPanelController.GetCategoryID(CATEGORYNAME_PROJECTS);
			}
			return categoryID;
		}

		public bool ConvertStringToBoolean(string booleanString)
		{
			CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();
			bool boolean = commonConvertFunctions.ConvertStringToBoolean(booleanString);
			commonConvertFunctions = null;
			return boolean;
		}

		public DialogResult DisplayMessage(string message, string caption, MessageBoxButtons buttons)
		{
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			// The MDI parent owns the message box.
			DialogResult result = commonFormFunctions.MsgBox(mdiParent, message, caption, buttons);
			commonFormFunctions = null;
			return result;
		}

		/// <summary>
		/// Opens the category item dialog to add a category item under the projects category, or
		/// to edit the category item of the given row, and saves what the dialog holds when it
		/// is closed with OK; a project row is opened in its own chart instead. Returns true when
		/// something was saved or opened.
		/// </summary>
		public bool OpenCategoryItemAddEditItemViewForm(string mode, DataRow dataRow)
		{
			bool success = false;

			// The table name is compared upper-cased, so "Project" and "project" both count; such
			// a row opens its project chart and no dialog is shown.
			if (dataRow != null && dataRow.Table != null && dataRow.Table.TableName.ToUpper() == "PROJECT")
			{
				// Without a module or a controller, nothing opens and false is returned.
				if (currentModule != null && infoPanelController != null)
				{
					Projects projects = new Projects();
					// The project id is read from the row as text and converted, and the chart
					// type id is looked up by the name Project.
					currentModule.OpenChart(infoPanelController.GetChartTypeID("Project"), Convert.ToInt32(dataRow[projects.FIELD_PROJECTID].ToString()));
					projects = null;
					success = true;
				}
				return success;
			}

			int projectsCategoryID = GetProjectsCategoryID();

			// A null row always means Add, even when mode is "Edit"; mode is matched
			// case-sensitively, so "add" with a row edits that row.
			if (mode == "Add" || dataRow == null)
			{
				addEditItem = new CategoryItemAddEditItemView("Add", projectsCategoryID, mdiParent, currentModule);
			}
			else
			{
				addEditItem = new CategoryItemAddEditItemView(dataRow, "Edit", projectsCategoryID, mdiParent, currentModule);
			}

			// The using block disposes the dialog when it ends; the field itself is cleared after
			// the block.
			using (IAddEditItemView addedititem = addEditItem)
			{
				if (addEditItem.ShowDialog(mdiParent) == DialogResult.OK)
				{
					CategoryItems categoryItems = new CategoryItems();
					// The category items are read only after OK, so a cancelled dialog touches no
					// data.
					DataTable categoryItemsTable = categoryItems.LoadByCategory(projectsCategoryID);

					int parentID = 0;
					// The parent id stays 0 when no parent is chosen or there is no controller.
					if (addEditItem.comboBoxParent.SelectedItem != null && infoPanelController != null)
					{
						// The controller keeps the categories it read first; a parent added since is
						// found once they are read again.
						infoPanelController.categoryItemsDataTable = null;
						parentID = infoPanelController.GetCategoryItemID(projectsCategoryID, addEditItem.comboBoxParent.SelectedItem.ToString());
					}

					if (mode == "Add" || dataRow == null)
					{
						// Both the add and the change stamp the row with the current time and take
						// the image file name and embedded image from the dialog's labels.
						success = categoryItems.Add(categoryItemsTable, projectsCategoryID, addEditItem.textBoxName.Text, addEditItem.textBoxDescription.Text,
							parentID, DateTime.Now, addEditItem.labelImageFileName.Text, addEditItem.labelEmbeddedImage.Text);
					}
					else
					{
						int categoryItemID = Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
						success = categoryItems.Change(categoryItemsTable, categoryItemID, projectsCategoryID, addEditItem.textBoxName.Text, addEditItem.textBoxDescription.Text,
							parentID, DateTime.Now, addEditItem.labelImageFileName.Text, addEditItem.labelEmbeddedImage.Text);
					}

					// Save runs only when the add or change succeeded, and its result becomes the
					// return value.
					if (success)
					{
						success = categoryItems.Save();
					}
					categoryItems = null;

					// Open charts and the available panel are reloaded only after a successful
					// save.
					if (success && currentModule != null)
					{
						currentModule.ReloadCategoryItemsInOpenCharts();
						currentModule.ReloadAvailablePanel();
					}
				}
			}
			addEditItem = null;

			return success;
		}
		#endregion
	}
}
