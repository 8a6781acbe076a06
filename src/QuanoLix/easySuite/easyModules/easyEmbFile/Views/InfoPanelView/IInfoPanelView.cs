using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.LinksView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.PictureView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.TreeViewView;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.InfoPanelView
{
	/// <summary>
	/// Base class of easyEmbFile's info panels: the strip at the top of a chart (or beside the
	/// design tree) with the chart's title and information, a picture, the filter controls, the
	/// Add/Edit/Delete buttons and the group column headings. It builds those controls once and
	/// wires their events to the virtual handlers the panels override; the layout hooks do nothing
	/// until a panel overrides them.
	/// </summary>
	public class IInfoPanelView : System.Windows.Forms.Panel
	{
		private const string MODULENAME = "IInfoPanelView.cs";

		#region Enumerations
		/// <summary>
		/// Layouts of the Add/Edit/Delete buttons passed to SetButtonsBounds: right-aligned with one
		/// margin (Delete) or with two (Edit).
		/// </summary>
		public enum ButtonPlacements
		{
			Delete = 0,
			Edit = 1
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
		public System.Windows.Forms.Button buttonAddThreadToChart;
		public System.Windows.Forms.Button buttonAddMatchToChart;

		public System.Windows.Forms.Panel panelExpandCollapse;
		public System.Windows.Forms.Button buttonExpandAll;
		public System.Windows.Forms.Button buttonCollapseAll;

		public System.Windows.Forms.Panel panelGroupColumnHeadings;
		public System.Windows.Forms.Panel panelSource;
		public System.Windows.Forms.Panel panelSpacer;
		public System.Windows.Forms.Panel panelMatch;

		/// <summary>
		/// The host's tool bar panel, when the panel is given one.
		/// </summary>
		public System.Windows.Forms.Panel panelToolBarPanel;
		#endregion

		#region Views and controllers
		/// <summary>
		/// The panel's controller; a plain one until the panel makes its own, so lookups such as
		/// GetCategoryID work from the start.
		/// </summary>
		public IInfoPanelController infoPanelController = new IInfoPanelController();
		public IDatagridView currentDatagridView;
		public ITreeViewView currentTreeViewView;
		public ILinksView currentLinksView;
		public IAddEditFormView currentForm;
		public IAddEditItemView addEditItem;
		public PictureForm pictureForm;

		public easyModule currentModule;
		public SuiteStatusBar suiteStatusBar;
		public Form mdiParent;
		#endregion

		#region Data
		public DataTable parentDataTable;
		public DataTable currentDataTable;
		public DataRow currentDataRow;
		public DataTable categoriesDataTable;
		public DataTable categoryItemsDataTable;

		public int currentID;
		public int currentModuleID;
		public int currentChartIndex;
		public int currentChartNumber;
		public int embroideryDesignChartTypeID;

		public int panelToolBarHeight;
		public int widthMargin = 4;
		public int heightMargin = 2;

		private bool isDirty = false;
		public ErrorLogger errorLogger = new ErrorLogger();
		#endregion

		#region Properties
		/// <summary>
		/// True while the panel holds changes that are not saved.
		/// </summary>
		public bool IsDirty
		{
			get { return isDirty; }
			set { isDirty = value; }
		}
		#endregion

		#region Constructor
		public IInfoPanelView()
		{
			InitializeComponent();
		}
		#endregion

		#region InitializeComponent
		/// <summary>
		/// Builds the panel's controls and wires their events. The controls are built once: the
		/// panels that call this again from their own constructors keep the ones already made.
		/// </summary>
		public void InitializeComponent()
		{
			if (panelChartInformation != null)
			{
				return;
			}

			this.SuspendLayout();

			// Chart information: title, separator line, titles and data.
			this.panelChartInformation = new System.Windows.Forms.Panel();
			this.panelChartInformation.Name = "panelChartInformation";
			this.panelChartInformation.Location = new Point(2, 2);
			this.panelChartInformation.Size = new Size(200, 60);

			this.labelChartTitle = new System.Windows.Forms.Label();
			this.labelChartTitle.Name = "labelChartTitle";
			this.labelChartTitle.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.labelChartTitle.Location = new Point(widthMargin, heightMargin);
			this.labelChartTitle.Size = new Size(190, 23);

			this.panelLine = new System.Windows.Forms.Panel();
			this.panelLine.Name = "panelLine";
			this.panelLine.BorderStyle = BorderStyle.Fixed3D;
			this.panelLine.Location = new Point(widthMargin, 27);
			this.panelLine.Size = new Size(190, 4);

			this.labelChartInformationTitles = new System.Windows.Forms.Label();
			this.labelChartInformationTitles.Name = "labelChartInformationTitles";
			this.labelChartInformationTitles.Location = new Point(widthMargin, 33);
			this.labelChartInformationTitles.Size = new Size(136, 20);

			this.labelChartInformationData = new System.Windows.Forms.Label();
			this.labelChartInformationData.Name = "labelChartInformationData";
			this.labelChartInformationData.Location = new Point(144, 33);
			this.labelChartInformationData.Size = new Size(50, 20);

			this.panelChartInformation.Controls.Add(this.labelChartTitle);
			this.panelChartInformation.Controls.Add(this.panelLine);
			this.panelChartInformation.Controls.Add(this.labelChartInformationTitles);
			this.panelChartInformation.Controls.Add(this.labelChartInformationData);

			// Picture of the design (or item), with a link under it.
			this.panelDesignImage = new System.Windows.Forms.Panel();
			this.panelDesignImage.Name = "panelDesignImage";
			this.panelDesignImage.BorderStyle = BorderStyle.FixedSingle;
			this.panelDesignImage.Size = new Size(144, 113);
			this.panelDesignImage.Visible = false;

			this.pictureBoxDesignImage = new System.Windows.Forms.PictureBox();
			this.pictureBoxDesignImage.Name = "pictureBoxDesignImage";
			this.pictureBoxDesignImage.Location = new Point(2, 2);
			this.pictureBoxDesignImage.Size = new Size(138, 107);
			this.panelDesignImage.Controls.Add(this.pictureBoxDesignImage);

			this.linkLabelEnlargePicture = new System.Windows.Forms.LinkLabel();
			this.linkLabelEnlargePicture.Name = "linkLabelEnlargePicture";
			this.linkLabelEnlargePicture.Text = "Enlarge Picture";
			this.linkLabelEnlargePicture.Size = new Size(90, 17);
			this.linkLabelEnlargePicture.Visible = false;

			// Filters: a combo box with its label, a find box with its label, and "show deleted".
			this.panelFilteringObjects = new System.Windows.Forms.Panel();
			this.panelFilteringObjects.Name = "panelFilteringObjects";
			this.panelFilteringObjects.Size = new Size(200, 40);

			this.labelComboBox = new System.Windows.Forms.Label();
			this.labelComboBox.Name = "labelComboBox";
			this.labelComboBox.Location = new Point(widthMargin, 10);
			this.labelComboBox.Size = new Size(70, 17);

			this.comboBox = new System.Windows.Forms.ComboBox();
			this.comboBox.Name = "comboBox";
			this.comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox.Location = new Point(78, 8);
			this.comboBox.Size = new Size(160, 21);
			this.comboBox.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);

			this.labelFindBox = new System.Windows.Forms.Label();
			this.labelFindBox.Name = "labelFindBox";
			this.labelFindBox.Size = new Size(34, 17);
			this.labelFindBox.Visible = false;

			this.findBox = new System.Windows.Forms.TextBox();
			this.findBox.Name = "findBox";
			this.findBox.Size = new Size(160, 20);
			this.findBox.Visible = false;
			this.findBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FindBox_KeyUp);
			this.findBox.TextChanged += new System.EventHandler(this.FindBox_TextChanged);

			this.checkBoxShowDeleted = new System.Windows.Forms.CheckBox();
			this.checkBoxShowDeleted.Name = "checkBoxShowDeleted";
			this.checkBoxShowDeleted.Text = "Show Deleted";
			this.checkBoxShowDeleted.Size = new Size(100, 17);
			this.checkBoxShowDeleted.Visible = false;
			this.checkBoxShowDeleted.CheckedChanged += new System.EventHandler(this.checkBoxShowDeleted_CheckedChanged);

			this.panelFilteringObjects.Controls.Add(this.labelComboBox);
			this.panelFilteringObjects.Controls.Add(this.comboBox);
			this.panelFilteringObjects.Controls.Add(this.labelFindBox);
			this.panelFilteringObjects.Controls.Add(this.findBox);
			this.panelFilteringObjects.Controls.Add(this.checkBoxShowDeleted);

			// Buttons.
			this.panelButtons = new System.Windows.Forms.Panel();
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new Size(250, 40);

			this.buttonAdd = CreateButton("buttonAdd", "&Add", new System.EventHandler(this.buttonAdd_Click));
			this.buttonEdit = CreateButton("buttonEdit", "&Edit", new System.EventHandler(this.buttonEdit_Click));
			this.buttonDelete = CreateButton("buttonDelete", "&Delete", new System.EventHandler(this.buttonDelete_Click));
			this.buttonShowThreads = CreateButton("buttonShowThreads", "Show &Threads", new System.EventHandler(this.buttonShowThreads_Click));
			this.buttonShowVariegated = CreateButton("buttonShowVariegated", "Show &Variegated", new System.EventHandler(this.buttonShowVariegated_Click));
			this.buttonAddThreadToChart = CreateButton("buttonAddThreadToChart", "Add to &Chart", new System.EventHandler(this.buttonAddThreadToChart_Click));
			this.buttonAddMatchToChart = CreateButton("buttonAddMatchToChart", "Add &Match", new System.EventHandler(this.buttonAddMatchToChart_Click));
			this.buttonShowThreads.Visible = false;
			this.buttonShowVariegated.Visible = false;
			this.buttonAddThreadToChart.Visible = false;
			this.buttonAddMatchToChart.Visible = false;

			this.panelButtons.Controls.Add(this.buttonAdd);
			this.panelButtons.Controls.Add(this.buttonEdit);
			this.panelButtons.Controls.Add(this.buttonDelete);
			this.panelButtons.Controls.Add(this.buttonShowThreads);
			this.panelButtons.Controls.Add(this.buttonShowVariegated);
			this.panelButtons.Controls.Add(this.buttonAddThreadToChart);
			this.panelButtons.Controls.Add(this.buttonAddMatchToChart);

			// Expand/collapse of the design tree.
			this.panelExpandCollapse = new System.Windows.Forms.Panel();
			this.panelExpandCollapse.Name = "panelExpandCollapse";
			this.panelExpandCollapse.Size = new Size(200, 30);
			this.panelExpandCollapse.Visible = false;

			this.buttonExpandAll = CreateButton("buttonExpandAll", "E&xpand All", new System.EventHandler(this.buttonExpandAll_Click));
			this.buttonCollapseAll = CreateButton("buttonCollapseAll", "C&ollapse All", new System.EventHandler(this.buttonCollapseAll_Click));
			this.panelExpandCollapse.Controls.Add(this.buttonExpandAll);
			this.panelExpandCollapse.Controls.Add(this.buttonCollapseAll);

			// Group column headings over the grid.
			this.panelGroupColumnHeadings = new System.Windows.Forms.Panel();
			this.panelGroupColumnHeadings.Name = "panelGroupColumnHeadings";
			this.panelGroupColumnHeadings.Size = new Size(0, 0);

			this.panelSource = new System.Windows.Forms.Panel();
			this.panelSource.Name = "panelSource";
			this.panelSpacer = new System.Windows.Forms.Panel();
			this.panelSpacer.Name = "panelSpacer";
			this.panelMatch = new System.Windows.Forms.Panel();
			this.panelMatch.Name = "panelMatch";
			this.panelGroupColumnHeadings.Controls.Add(this.panelSource);
			this.panelGroupColumnHeadings.Controls.Add(this.panelSpacer);
			this.panelGroupColumnHeadings.Controls.Add(this.panelMatch);

			this.Controls.Add(this.panelChartInformation);
			this.Controls.Add(this.panelDesignImage);
			this.Controls.Add(this.linkLabelEnlargePicture);
			this.Controls.Add(this.panelFilteringObjects);
			this.Controls.Add(this.panelButtons);
			this.Controls.Add(this.panelExpandCollapse);
			this.Controls.Add(this.panelGroupColumnHeadings);

			this.Name = "IInfoPanelView";
			this.BackColor = SystemColors.Control;
			this.Size = new Size(400, 120);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Button CreateButton(string name, string text, System.EventHandler clickHandler)
		{
			System.Windows.Forms.Button button = new System.Windows.Forms.Button();
			button.Name = name;
			button.Text = text;
			button.Size = new Size(75, 23);
			button.BackColor = SystemColors.Control;
			button.Click += clickHandler;
			return button;
		}
		#endregion

		#region Initialize methods
		public virtual void InitializePanel(int paneltoolbarheight)
		{
			panelToolBarHeight = paneltoolbarheight;
		}

		public virtual void InitializePanel(int paneltoolbarheight, int currentchartindex, int currentchartnumber)
		{
			currentChartIndex = currentchartindex;
			currentChartNumber = currentchartnumber;
			InitializePanel(paneltoolbarheight);
		}

		public virtual void InitializeData() { }
		public virtual void InitializeChartInformation() { }
		public virtual void InitializeChartTitle() { }
		public virtual void InitializeInformationLabel() { }
		public virtual void InitializeInformationData() { }
		public virtual void InitializePicture() { }
		public virtual void InitializePicture(Image image) { }
		public virtual void InitializeFilters() { }
		public virtual void InitializeComboBox() { }
		public virtual void InitializeButtons() { }
		public virtual void InitializeGroupHeadings() { }

		/// <summary>
		/// Takes the controller's first row of the current table as the panel's row.
		/// </summary>
		public virtual void InitializeCurrentDataRow()
		{
			if (infoPanelController != null)
			{
				if (currentDataTable != null && currentDataTable.Rows.Count > 0)
				{
					currentDataRow = currentDataTable.Rows[0];
				}
				infoPanelController.currentDataTable = currentDataTable;
				infoPanelController.currentDataRow = currentDataRow;
			}
		}

		/// <summary>
		/// Takes the row of the given name as the panel's row.
		/// </summary>
		public virtual void InitializeCurrentDataRow(string defaultName)
		{
			if (infoPanelController != null)
			{
				infoPanelController.currentDataTable = currentDataTable;
				infoPanelController.SetCurrentDataRow(defaultName);
				currentDataRow = infoPanelController.currentDataRow;
			}
		}

		/// <summary>
		/// Takes the id of the controller's current row as the panel's id.
		/// </summary>
		public void InitializeCurrentID()
		{
			if (infoPanelController != null)
			{
				infoPanelController.InitializeCurrentID();
				currentID = infoPanelController.currentID;
			}
		}

		/// <summary>
		/// Shows the expand/collapse buttons of the design tree.
		/// </summary>
		public void InitializeExpandCollapse()
		{
			panelExpandCollapse.Visible = true;
			buttonExpandAll.Location = new Point(widthMargin, heightMargin);
			buttonCollapseAll.Location = new Point(buttonExpandAll.Left + buttonExpandAll.Width + widthMargin, heightMargin);
			SetExpandCollapseBounds();
		}
		#endregion

		#region Layout
		public virtual void ResizePanel(int paneltoolbarheight) { }
		public virtual void ResizePanel(int width, int paneltoolbarheight) { }
		public virtual void ResizePanel(int chartWidth, int top, int spacerLeft) { }

		public virtual void SetChartInformationBounds() { }
		public virtual void SetChartInformationData() { }
		public virtual void SetChartInformationDataBounds() { }
		public virtual void SetChartInformationDataBounds(Image image) { }
		public virtual void SetPictureBounds() { }
		public virtual void SetFiltersBounds() { }
		public virtual void SetButtonsBounds(int intLeft) { }
		public virtual void SetGroupColumnsBounds() { }

		/// <summary>
		/// This module's panels show no thread swatches, so there is nothing to place.
		/// </summary>
		public virtual void SetSwatchBounds() { }

		/// <summary>
		/// Lines the group headings up with the grid: the spacer starts where the grid's first
		/// data column starts and the match heading follows it.
		/// </summary>
		public virtual void SetGroupColumnsBounds(int spacerLeft)
		{
			if (panelSpacer.Left != spacerLeft)
			{
				panelSpacer.Left = spacerLeft;
			}
			if (panelMatch.Left != panelSpacer.Left + panelSpacer.Width)
			{
				panelMatch.Left = panelSpacer.Left + panelSpacer.Width;
			}
			panelGroupColumnHeadings.BringToFront();
		}

		/// <summary>
		/// Places the expand/collapse strip one margin under the buttons, across the panel.
		/// </summary>
		public void SetExpandCollapseBounds()
		{
			if (panelExpandCollapse.Left != panelButtons.Left) panelExpandCollapse.Left = panelButtons.Left;
			if (panelExpandCollapse.Top != panelButtons.Top + panelButtons.Height + heightMargin)
				panelExpandCollapse.Top = panelButtons.Top + panelButtons.Height + heightMargin;
			if (panelExpandCollapse.Width != this.Width - panelExpandCollapse.Left - widthMargin)
				panelExpandCollapse.Width = this.Width - panelExpandCollapse.Left - widthMargin;

			int height = GetHeightOfPanelControls(panelExpandCollapse);
			if (panelExpandCollapse.Height != heightMargin + height + heightMargin)
				panelExpandCollapse.Height = heightMargin + height + heightMargin;
			panelExpandCollapse.BringToFront();
		}

		/// <summary>
		/// The height the panel's visible controls take, from the top of the highest to the bottom
		/// of the lowest; 0 when none is visible.
		/// </summary>
		public int GetHeightOfPanelControls(System.Windows.Forms.Panel panel)
		{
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

			return (top == int.MaxValue) ? 0 : bottom - top;
		}

		/// <summary>
		/// The width the panel's visible controls reach from its left edge; 0 when none is visible.
		/// </summary>
		public int GetWidthOfPanelControls(System.Windows.Forms.Panel panel)
		{
			int right = 0;

			if (panel != null)
			{
				foreach (Control control in panel.Controls)
				{
					if (control.Visible)
					{
						right = Math.Max(right, control.Left + control.Width);
					}
				}
			}

			return right;
		}

		/// <summary>
		/// Fits the picture box's image into the box, keeping its proportions.
		/// </summary>
		public void SetImage(PictureBox pictureBox)
		{
			if (pictureBox != null && pictureBox.Image != null)
			{
				pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
			}
		}
		#endregion

		#region Save and state
		public virtual bool Save()
		{
			return true;
		}

		public virtual void SetDirtyFlags(bool isdirty)
		{
			IsDirty = isdirty;
		}

		/// <summary>
		/// Shows the cursor over the module and the text on the status bar.
		/// </summary>
		public void setCursor(Cursor cursor, string currentProcessText)
		{
			this.Cursor = cursor;
			if (currentModule != null)
			{
				currentModule.setCursor(cursor, currentProcessText);
			}
			else if (suiteStatusBar != null)
			{
				suiteStatusBar.UpdateCurrentParentPanel(currentProcessText);
			}
		}
		#endregion

		#region Status bar and menus
		public virtual void SetStatusBar()
		{
			if (infoPanelController != null)
			{
				infoPanelController.SetStatusBar();
			}
		}

		public virtual void SetStatusBar(ComboBox combobox)
		{
			if (suiteStatusBar != null && combobox != null && combobox.SelectedItem != null)
			{
				suiteStatusBar.UpdateCurrentParentPanel(combobox.SelectedItem.ToString());
			}
		}

		public virtual void SetStatusBar(string categoryItemName)
		{
			if (suiteStatusBar != null)
			{
				suiteStatusBar.UpdateCurrentParentPanel(categoryItemName);
			}
		}

		/// <summary>
		/// Sets the module's menus for this panel: File by its unsaved state, then Tools.
		/// </summary>
		public void EnableMenuItems()
		{
			EnableMenuItems_File(IsDirty);
			EnableMenuItems_Tools();
		}

		public virtual void EnableMenuItems_File(bool isDirty) { }
		public virtual void EnableMenuItems_Edit(TextBox findBox) { }
		public virtual void EnableMenuItems_Tools() { }
		public virtual void EnableMenuItems_Tools_SystemTables() { }
		#endregion

		#region Buttons
		/// <summary>
		/// Sets every button of the panel; the panels with more than Add/Edit/Delete override it.
		/// </summary>
		public virtual void EnableButtons()
		{
			enableEditButtons();
		}

		public virtual void enableEditButtons() { }

		/// <summary>
		/// The thread buttons work on the panel's current row, so they are enabled only while
		/// there is one.
		/// </summary>
		public void enableThreadButtons()
		{
			bool hasRow = (infoPanelController != null && infoPanelController.currentDataRow != null);
			buttonShowThreads.Enabled = hasRow;
			buttonShowVariegated.Enabled = hasRow;
		}

		/// <summary>
		/// Enables the buttons that add the selected item, or its match, to the current chart.
		/// </summary>
		public void enableAddThreadButtons(bool enableAddToChart, bool enableAddMatchToChart)
		{
			buttonAddThreadToChart.Enabled = enableAddToChart;
			buttonAddMatchToChart.Enabled = enableAddMatchToChart;
		}
		#endregion

		#region Event handlers
		/// <summary>
		/// Called when the chart or module holding the panel is activated: the buttons, menus and
		/// status bar are set for this panel.
		/// </summary>
		public virtual void Form_Activated(object sender, EventArgs e)
		{
			EnableButtons();
			EnableMenuItems();
			SetStatusBar();
		}

		public virtual void comboBox_SelectedIndexChanged(object sender, EventArgs e) { }
		public virtual void checkBoxShowDeleted_CheckedChanged(object sender, EventArgs e) { }
		public virtual void FindBox_KeyUp(object sender, KeyEventArgs e) { }
		public virtual void FindBox_TextChanged(object sender, EventArgs e) { }
		public virtual void buttonAdd_Click(object sender, EventArgs e) { }
		public virtual void buttonEdit_Click(object sender, EventArgs e) { }
		public virtual void buttonDelete_Click(object sender, EventArgs e) { }
		public virtual void buttonShowThreads_Click(object sender, EventArgs e) { }
		public virtual void buttonShowVariegated_Click(object sender, EventArgs e) { }
		public virtual void buttonAddThreadToChart_Click(object sender, EventArgs e) { }
		public virtual void buttonAddMatchToChart_Click(object sender, EventArgs e) { }

		private void buttonExpandAll_Click(object sender, EventArgs e)
		{
			if (currentTreeViewView != null)
			{
				currentTreeViewView.ExpandAll();
			}
		}

		private void buttonCollapseAll_Click(object sender, EventArgs e)
		{
			if (currentTreeViewView != null)
			{
				currentTreeViewView.CollapseAll();
			}
		}
		#endregion

		#region Add/edit item forms
		/// <summary>
		/// Opens the keyword dialog to add a keyword ("Add") or edit the given row ("Edit"); on OK
		/// the keyword is added to, or changed in, the grid's table. True when it was.
		/// </summary>
		public bool OpenKeywordAddEditItemViewForm(string mode, DataRow dataRow)
		{
			bool isSaved = false;
			int moduleID = (currentModule != null) ? currentModule.currentModuleID : currentModuleID;
			DataTable dataTable = (currentDatagridView != null) ? currentDatagridView.dataTable : null;

			using (KeywordAddEditItemView keywordView = (dataRow == null)
				? new KeywordAddEditItemView(mode, moduleID, mdiParent, currentModule)
				: new KeywordAddEditItemView(dataRow, mode, moduleID, mdiParent, currentModule))
			{
				addEditItem = keywordView;
				if (keywordView.ShowDialog(this) == DialogResult.OK)
				{
					Keywords keywords = new Keywords();
					string name = keywordView.textBoxName.Text;
					if (dataRow == null)
					{
						isSaved = keywords.Add(dataTable, moduleID, name);
					}
					else
					{
						int keywordID = Convert.ToInt32(dataRow[keywords.FIELD_KEYWORDID].ToString());
						isSaved = keywords.Change(dataTable, keywordID, moduleID, name);
					}
					keywords = null;
				}
			}
			addEditItem = null;

			return isSaved;
		}

		/// <summary>
		/// Opens the rating dialog to add a rating ("Add") or edit the given row ("Edit"); on OK
		/// the rating (name, value and picture) is added to, or changed in, the grid's table. True
		/// when it was.
		/// </summary>
		public bool OpenRatingAddEditItemViewForm(string mode, DataRow dataRow)
		{
			bool isSaved = false;
			int moduleID = (currentModule != null) ? currentModule.currentModuleID : currentModuleID;
			DataTable dataTable = (currentDatagridView != null) ? currentDatagridView.dataTable : null;

			using (RatingAddEditItemView ratingView = (dataRow == null)
				? new RatingAddEditItemView(mode, moduleID, mdiParent, currentModule)
				: new RatingAddEditItemView(dataRow, mode, moduleID, mdiParent, currentModule))
			{
				addEditItem = ratingView;
				if (ratingView.ShowDialog(this) == DialogResult.OK)
				{
					Ratings ratings = new Ratings();
					string name = ratingView.textBoxName.Text;
					string value = ratingView.textBoxDescription.Text;
					string imageFileName = ratingView.labelImageFileName.Text;
					string embeddedImage = ratingView.labelEmbeddedImage.Text;
					if (dataRow == null)
					{
						isSaved = ratings.Add(dataTable, name, value, imageFileName, embeddedImage, DateTime.Now);
					}
					else
					{
						int ratingID = Convert.ToInt32(dataRow[ratings.FIELD_RATINGID].ToString());
						isSaved = ratings.Change(dataTable, ratingID, name, value, imageFileName, embeddedImage, DateTime.Now);
					}
					ratings = null;
				}
			}
			addEditItem = null;

			return isSaved;
		}

		/// <summary>
		/// Opens the category dialog to add a category of designs ("Add") or edit the given row
		/// ("Edit"); on OK it is saved and shown in the design tree. True when it was saved.
		/// </summary>
		public bool OpenCategoryItemAddEditItemViewForm(string mode, DataRow dataRow)
		{
			bool isSaved = false;
			int categoryID = (infoPanelController != null) ? infoPanelController.GetCategoryID("DESIGNS") : 0;

			using (CategoryItemAddEditItemView categoryItemView = (dataRow == null)
				? new CategoryItemAddEditItemView(mode, categoryID, mdiParent, currentModule)
				: new CategoryItemAddEditItemView(dataRow, mode, categoryID, mdiParent, currentModule))
			{
				addEditItem = categoryItemView;
				if (categoryItemView.ShowDialog(this) == DialogResult.OK)
				{
					CategoryItems categoryItems = new CategoryItems();
					DataTable dataTable = categoryItems.Load();

					string name = categoryItemView.textBoxName.Text;
					string description = categoryItemView.textBoxDescription.Text;
					string imageFileName = categoryItemView.labelImageFileName.Text;
					string embeddedImage = categoryItemView.labelEmbeddedImage.Text;
					int parentID = 0;
					if (categoryItemView.comboBoxParent.SelectedItem != null && infoPanelController != null)
					{
						parentID = infoPanelController.GetCategoryItemID(categoryID, categoryItemView.comboBoxParent.SelectedItem.ToString());
					}

					int categoryItemID = 0;
					if (dataRow == null)
					{
						isSaved = categoryItems.Add(dataTable, categoryID, name, description, parentID, DateTime.Now, imageFileName, embeddedImage);
						if (isSaved)
						{
							categoryItemID = Convert.ToInt32(dataTable.Rows[dataTable.Rows.Count - 1][categoryItems.FIELD_CATEGORYITEMID].ToString());
						}
					}
					else
					{
						categoryItemID = Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
						isSaved = categoryItems.Change(dataTable, categoryItemID, categoryID, name, description, parentID, DateTime.Now, imageFileName, embeddedImage);
					}

					if (isSaved)
					{
						isSaved = categoryItems.Save(dataTable);
					}

					if (isSaved && currentModule != null)
					{
						int chartTypeID = (int)ChartView.IChartView.ChartTypes.CategoryItems;
						if (dataRow == null)
						{
							currentModule.AddToAvailablePanel(chartTypeID, categoryItemID);
						}
						else
						{
							currentModule.UpdateAvailablePanel(chartTypeID, categoryItemID);
						}
						currentModule.ReloadCategoryItemsInOpenCharts();
					}
					categoryItems = null;
				}
			}
			addEditItem = null;

			return isSaved;
		}
		#endregion
	}
}
