using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.LinksView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.PictureView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.TreeViewView;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.InfoPanelView
{
	/// <summary>
	/// The base of the panels shown over a chart's grid or links, or over the available fabrics
	/// tree: a title, the item's details, a category list and the Add/Edit/Delete buttons.
	/// </summary>
	public class IInfoPanelView : System.Windows.Forms.Panel
	{
		private const string MODULENAME = "IInfoPanelView.cs";

		public IInfoPanelView()
		{
		}

		/// <summary>
		/// Edit and Delete need a current row.
		/// </summary>
		public virtual void EnableEditButtons()
		{
			buttonAdd.Enabled = true;
			buttonEdit.Enabled = (currentDataRow != null);
			buttonDelete.Enabled = (currentDataRow != null);
		}

		public virtual void EnableMenuItems_Tools() { }

		public virtual void InitializeButtons() { }

		public virtual void InitializeChartInformation() { }

		public virtual void InitializeChartTitle() { }

		public virtual void InitializeData() { }

		public virtual void InitializeFilters() { }

		public virtual void InitializeGroupHeadings() { }

		public virtual void InitializeInformationData() { }

		public virtual void InitializeInformationLabel() { }

		/// <summary>
		/// Lays the panel out with the toolbar height it already has.
		/// </summary>
		public virtual void InitializePanel()
		{
			InitializePanel(panelToolBarHeight);
		}

		public virtual void InitializePanel(int paneltoolbarheight)
		{
			panelToolBarHeight = paneltoolbarheight;
		}

		public virtual void InitializePicture() { }

		public virtual void ResizePanel(int width, int paneltoolbarheight) { }

		public virtual void ResizePanel(int chartWidth, int top, int spacerLeft) { }

		/// <summary>
		/// Saves what the panel's controller holds (an inventory or wish list, a maker); true when
		/// there is nothing to save.
		/// </summary>
		public virtual bool Save()
		{
			if (infoPanelController != null)
			{
				return infoPanelController.Save();
			}
			return true;
		}

		public virtual void SetButtonsBounds(int intLeft) { }

		public virtual void SetChartInformationBounds() { }

		public virtual void SetChartInformationData() { }

		public virtual void SetChartInformationDataBounds() { }

		public virtual void SetFiltersBounds() { }

		public virtual void SetGroupColumnsBounds() { }

		public virtual void SetPictureBounds() { }

		public virtual void buttonAdd_Click(object sender, EventArgs e) { }

		public virtual void buttonDelete_Click(object sender, EventArgs e) { }

		public virtual void buttonEdit_Click(object sender, EventArgs e) { }

		public virtual void checkBoxShowDeleted_CheckedChanged(object sender, EventArgs e) { }

		public virtual void comboBox_SelectedIndexChanged(object sender, EventArgs e) { }

		public System.Windows.Forms.Panel panelChartInformation;

		public System.Windows.Forms.Label labelChartTitle;

		public System.Windows.Forms.Panel panelLine;

		public System.Windows.Forms.Label labelChartInformationTitles;

		public System.Windows.Forms.Label labelChartInformationData;

		public System.Windows.Forms.Panel panelDesignImage;

		public System.Windows.Forms.PictureBox pictureBoxDesignImage;

		public System.Windows.Forms.Panel panelFilteringObjects;

		public System.Windows.Forms.Label labelComboBox;

		public System.Windows.Forms.ComboBox comboBox;

		public System.Windows.Forms.CheckBox checkBoxShowDeleted;

		public System.Windows.Forms.Panel panelButtons;

		public System.Windows.Forms.Button buttonAdd;

		public System.Windows.Forms.Button buttonEdit;

		public System.Windows.Forms.Button buttonDelete;

		public System.Windows.Forms.Panel panelGroupColumnHeadings;

		public System.Windows.Forms.Panel panelSource;

		public System.Windows.Forms.Panel panelSpacer;

		public System.Windows.Forms.Panel panelMatch;

		/// <summary>
		/// The panel's controller; a plain one until the panel makes its own, so lookups such as
		/// GetCategoryID work from the start.
		/// </summary>
		public IInfoPanelController infoPanelController = new IInfoPanelController();

		public IDatagridView currentDatagridView;

		public ILinksView currentLinksView;

		public IAddEditFormView currentForm;

		public IAddEditItemView addEditItem;

		public easyModule currentModule;

		public SuiteStatusBar suiteStatusBar;

		public Form mdiParent;

		public DataTable parentDataTable;

		public DataTable currentDataTable;

		public int currentID;

		public int currentModuleID;

		public int panelToolBarHeight;

		public int widthMargin = 4;

		public int heightMargin = 2;

		/// <summary>
		/// True while the panel holds changes that are not saved.
		/// </summary>
		public bool IsDirty
		{
			get { return isDirty; }
			set { isDirty = value; }
		}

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

			// Picture of the fabric (or item), with a link under it.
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

			// Expand/collapse of the fabrics tree.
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
		/// This module's panels show no thread swatches, so there is nothing to place.
		/// </summary>
		public virtual void SetSwatchBounds() { }

		public virtual void SetDirtyFlags(bool isdirty)
		{
			IsDirty = isdirty;
		}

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

		public virtual void EnableMenuItems_Tools_SystemTables() { }

		/// <summary>
		/// Sets every button of the panel; the panels with more than Add/Edit/Delete override it.
		/// </summary>
		public virtual void EnableButtons()
		{
			enableEditButtons();
		}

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

		public System.Windows.Forms.LinkLabel linkLabelEnlargePicture;

		public System.Windows.Forms.Label labelFindBox;

		public System.Windows.Forms.TextBox findBox;

		public System.Windows.Forms.Button buttonShowThreads;

		public System.Windows.Forms.Button buttonShowVariegated;

		public System.Windows.Forms.Button buttonAddThreadToChart;

		public System.Windows.Forms.Button buttonAddMatchToChart;

		public System.Windows.Forms.Panel panelExpandCollapse;

		public System.Windows.Forms.Button buttonExpandAll;

		public System.Windows.Forms.Button buttonCollapseAll;

		public DataRow currentDataRow;

		private bool isDirty = false;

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

		/// <summary>
		/// Sets the module's menus for this panel: File by its unsaved state, then Tools.
		/// </summary>
		public void EnableMenuItems()
		{
			EnableMenuItems_File(IsDirty);
			EnableMenuItems_Tools();
		}

		public virtual void enableEditButtons() { }

		public virtual void FindBox_KeyUp(object sender, KeyEventArgs e) { }

		public virtual void FindBox_TextChanged(object sender, EventArgs e) { }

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

		public ITreeViewView currentTreeViewView;

		public virtual void EnableMenuItems_File(bool isDirty) { }



		/// <summary>
		/// Lines the group headings up with the grid's columns: spacerLeft is where the grid's
		/// first data column starts.
		/// </summary>
		public void SetGroupColumnsBounds(int spacerLeft)
		{
			if (panelGroupColumnHeadings != null && panelGroupColumnHeadings.Visible)
			{
				if (panelGroupColumnHeadings.Left != spacerLeft)
				{
					panelGroupColumnHeadings.Left = spacerLeft;
				}
			}
			SetGroupColumnsBounds();
		}

		/// <summary>
		/// Fills the filter combo box through the controller.
		/// </summary>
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

		public virtual void EnableMenuItems_Edit(TextBox findBox) { }

		public virtual void InitializeComboBox() { }

		public virtual void InitializePanel(int paneltoolbarheight, int currentchartindex, int currentchartnumber)
		{
			currentChartIndex = currentchartindex;
			currentChartNumber = currentchartnumber;
			InitializePanel(paneltoolbarheight);
		}

		public virtual void InitializePicture(Image image) { }

		public virtual void ResetLastUpdated()
		{
			if (infoPanelController != null)
			{
				infoPanelController.ResetLastUpdated();
			}
		}

		public virtual void ResizePanel(int width) { }

		public virtual void SetChartInformationDataBounds(Image image) { }

		/// <summary>
		/// Layouts of the Add/Edit/Delete buttons passed to SetButtonsBounds: right-aligned with one
		/// margin (Delete) or with two (Edit).
		/// </summary>
		public enum ButtonPlacements
		{
			Delete = 0,
			Edit = 1
		}

		/// <summary>
		/// The host's tool bar panel, when the panel is given one.
		/// </summary>
		public System.Windows.Forms.Panel panelToolBarPanel;

		public PictureForm pictureForm;

		public DataTable categoriesDataTable;

		public DataTable categoryItemsDataTable;

		public int currentChartIndex;

		public int currentChartNumber;

		public int fabricChartTypeID;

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
		/// Shows the expand/collapse buttons of the fabrics tree.
		/// </summary>
		public void InitializeExpandCollapse()
		{
			panelExpandCollapse.Visible = true;
			buttonExpandAll.Location = new Point(widthMargin, heightMargin);
			buttonCollapseAll.Location = new Point(buttonExpandAll.Left + buttonExpandAll.Width + widthMargin, heightMargin);
			SetExpandCollapseBounds();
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
						// A grid on an empty view lets go of it while the first row comes in and is bound to
						// it again after, as ColumnInfoPanelView's does: Mono's grid, bound to an empty view
						// that gets a row, fails to make that row current and then moves its current row no
						// more (a click, Edit and Delete stay on that row).
						if (currentDatagridView != null && currentDatagridView.CurrentDataView.Count == 0)
						{
							currentDatagridView.SetDataBinding(null, "");
						}
						isSaved = keywords.Add(dataTable, moduleID, name);
						if (currentDatagridView != null && currentDatagridView.DataSource == null)
						{
							currentDatagridView.SetDataBinding(currentDatagridView.CurrentDataView, "");
						}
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
						// As for a keyword, a grid on an empty view lets go of it while the first row comes in.
						if (currentDatagridView != null && currentDatagridView.CurrentDataView.Count == 0)
						{
							currentDatagridView.SetDataBinding(null, "");
						}
						isSaved = ratings.Add(dataTable, name, value, imageFileName, embeddedImage, DateTime.Now);
						if (currentDatagridView != null && currentDatagridView.DataSource == null)
						{
							currentDatagridView.SetDataBinding(currentDatagridView.CurrentDataView, "");
						}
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
		/// Opens the category dialog to add a category of fabrics ("Add") or edit the given row
		/// ("Edit"); on OK it is saved and shown in the fabrics tree. True when it was saved.
		/// </summary>
		public bool OpenCategoryItemAddEditItemViewForm(string mode, DataRow dataRow)
		{
			bool isSaved = false;
			int categoryID = (infoPanelController != null) ? infoPanelController.GetCategoryID("FABRICS") : 0;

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



		public void ClearComboBox(ComboBox combobox)
		{
			if (infoPanelController != null)
			{
				infoPanelController.ClearComboBox(combobox);
			}
			else if (combobox != null)
			{
				combobox.Items.Clear();
			}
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
			DialogResult result = commonFormFunctions.MsgBox(mdiParent, message, caption, buttons);
			commonFormFunctions = null;
			return result;
		}



		/// <summary>
		/// Shows the picture held in an embedded image string; an empty string clears it.
		/// </summary>
		public void SetImage(string embeddedImage)
		{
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
				linkLabelEnlargePicture.Enabled = (pictureBoxDesignImage.Image != null);
			}
		}

		/// <summary>
		/// The host's tool bar panel the panel lines itself up with.
		/// </summary>
		public System.Windows.Forms.Panel parentToolBarPanel;
	}
}
