/*
 * A Windows Forms dialog for adding or editing one wish-list project entry: a project, an amount,
 * a size, a rating and notes. The constructors store the IDs, module and optional data row, and
 * create a controller that does all data lookups and saving. On Load the three combo boxes are
 * filled through the controller, then SetData copies the row's values into them, then layout runs
 * and focus goes to the amount box. The resize handlers stack the controls using the inherited
 * margin and labelOffset values. Save resolves the chosen names through the controller, saves,
 * re-reads the stored row for its ID, and refreshes the module's available panel and open charts.
 */
using System;
using System.Data;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.zalteRex.Views.PictureView;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditItemView
{
	/// <summary>
	/// Summary description for AddEditItemView.
	/// </summary>
	public class MyWishListProjectAddEditItemView : IAddEditItemView
    {
		/// <summary>
		/// Passed as the source name to errorLogger when Load fails.
		/// </summary>
		private const String MODULENAME = "MyWishListProjectAddEditItemView.cs";

		//Data Fields
		public DataTable moduleItemCategoryItemsDataTable;
		public DataTable moduleItemKeywordsDataTable;
		public string delimStr = ",";

		#region Access Functions

		/// <summary>
		/// No data row is handed to the controller here, so Add or Edit mode on Load depends only
		/// on what the controller's currentDataRow holds after LoadProjectData.
		/// </summary>
		public MyWishListProjectAddEditItemView(int currentid, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();

			// Instantiate and load the member variables.
			currentID = currentid;
			mdiParent = mdiparent;
			currentModule = currentmodule;
			// currentModuleID is set only when a module is given and otherwise keeps its default;
			// the controller still receives the null module.
			if (currentmodule != null)
			{
				currentModuleID = currentmodule.currentModuleID;
			}
			addEditItemController = new MyWishListProjectAddEditItemController(currentid, mdiparent,currentmodule);
		}

		/// <summary>
		/// The row is stored both on the view and on the controller; SetData and the Load*ComboBox
		/// methods read the controller's copy, not the view's.
		/// </summary>
		public MyWishListProjectAddEditItemView(int currentid, Form mdiparent, easyModule currentmodule, DataRow currentdatarow)
		{
			InitializeComponent();

			// Instantiate and load the member variables.
			currentID = currentid;
			mdiParent = mdiparent;
			currentModule = currentmodule;
			if (currentmodule != null)
			{
				currentModuleID = currentmodule.currentModuleID;
			}
			currentDataRow = currentdatarow;
			addEditItemController = new MyWishListProjectAddEditItemController(currentid, mdiparent, currentmodule);
			addEditItemController.currentDataRow = currentdatarow;
		}

		/// <summary>
		/// Also records the parent ID, which Save later passes to the controller's Save.
		/// </summary>
		public MyWishListProjectAddEditItemView(int currentid, int currentparentid, Form mdiparent, easyModule currentmodule, DataRow currentdatarow)
		{
			InitializeComponent();

			// Instantiate and load the member variables.
			currentID = currentid;
			currentParentID = currentparentid;
			mdiParent = mdiparent;
			currentModule = currentmodule;
			if (currentmodule != null)
			{
				currentModuleID = currentmodule.currentModuleID;
			}
			currentDataRow = currentdatarow;
            addEditItemController = new MyWishListProjectAddEditItemController(currentid, mdiparent, currentmodule);
			addEditItemController.currentDataRow = currentdatarow;
		}

		#endregion

		#region Form Designer Function

		/// <summary>
		/// Builds the controls and wires their events; most locations and sizes set here are
		/// overwritten by AddEditItemView_Resize and the two group box Resize handlers.
		/// </summary>
		public override void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(MyWishListProjectAddEditItemView));
			
			// 
			// groupBoxProject
			// 
			this.groupBoxProject = new GroupBox();
			this.groupBoxProject.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelProjectRequired
			// 
			this.labelProjectRequired = new Label();
			this.labelProjectRequired.Location = new Point(2, 10);
			this.labelProjectRequired.Name = "labelProjectRequired";
			this.labelProjectRequired.Size = new Size(6, 17);

			this.labelProjectRequired.TabIndex = 0;
			this.labelProjectRequired.Text = "*";
			this.labelProjectRequired.ForeColor = Color.Red;
			this.labelProjectRequired.Visible = true;
			// 
			// labelProject
			// 
			this.labelProject = new Label();
			this.labelProject.Location = new Point(8, 10);
			this.labelProject.Name = "labelProject";
			this.labelProject.Size = new Size(75, 17);

			this.labelProject.TabIndex = 1;
			this.labelProject.Text = "Project:";
			this.labelProject.Visible = true;

			// 
			// comboBoxProject
			// 
			this.comboBoxProject = new ComboBox();
			this.comboBoxProject.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxProject.ItemHeight = 13;
			this.comboBoxProject.Location = new Point(88, 276);
			this.comboBoxProject.Name = "comboBoxProject";
			this.comboBoxProject.Size = new Size(240, 21);

			this.comboBoxProject.TabIndex = 7;
			this.comboBoxProject.Text = "";
			this.comboBoxProject.Visible = true;
			this.comboBoxProject.SelectedIndexChanged += new EventHandler(comboBoxProject_SelectedIndexChanged);
			// 
			// pictureBoxProject
			// 
			this.pictureBoxProject = new PictureBox();
			this.pictureBoxProject.BorderStyle = BorderStyle.Fixed3D;
			this.pictureBoxProject.SizeMode = PictureBoxSizeMode.StretchImage;
			this.pictureBoxProject.Location = new Point(340, 10);
			this.pictureBoxProject.Name = "pictureBoxProject";
			this.pictureBoxProject.Size = new Size(130, 130);

			this.pictureBoxProject.TabIndex = 3;
			this.pictureBoxProject.Visible = true;

			// groupBoxProject
			this.groupBoxProject.Controls.Add(this.labelProjectRequired);
			this.groupBoxProject.Controls.Add(this.labelProject);
			this.groupBoxProject.Controls.Add(this.comboBoxProject);
			this.groupBoxProject.Controls.Add(this.pictureBoxProject);
			
			this.groupBoxProject.Location = new Point(280,40);
			this.groupBoxProject.Name = "groupBoxProject";
			this.groupBoxProject.Size = new Size(128, 100);

			this.groupBoxProject.TabIndex = 8;
			this.groupBoxProject.TabStop = false;
			this.groupBoxProject.Text = "PROJECT";
			this.groupBoxProject.Resize += new EventHandler(this.groupBoxProject_Resize);

			// 
			// groupBoxDetails
			// 
			this.groupBoxDetails = new GroupBox();
			this.groupBoxDetails.SuspendLayout();

			// 
			// labelAmount
			// 
			this.labelAmount = new Label();
			this.labelAmount.Location = new Point(8, 10);
			this.labelAmount.Name = "labelAmount";
			this.labelAmount.Size = new Size(80, 17);

			this.labelAmount.TabIndex = 1;
			this.labelAmount.Text = "Amount:";
			this.labelAmount.Visible = true;

			this.numericUpDownAmount = new NumericUpDown();
			this.numericUpDownAmount.Location = new Point(88, 36);
			this.numericUpDownAmount.Name = "numericUpDownAmount";
			this.numericUpDownAmount.Size = new Size(240, 20);

			this.numericUpDownAmount.TabIndex = 3;
			this.numericUpDownAmount.Text = "";
			this.numericUpDownAmount.DecimalPlaces = 2;
			this.numericUpDownAmount.Maximum = Int32.MaxValue;
			this.numericUpDownAmount.Visible = true;
			this.numericUpDownAmount.ValueChanged += new EventHandler(numericUpDownAmount_ValueChanged);

			// 
			// labelProjectSize
			// 
			this.labelProjectSize = new Label();
			this.labelProjectSize.Location = new Point(8, 10);
			this.labelProjectSize.Name = "labelProjectSize";
			this.labelProjectSize.Size = new Size(80, 17);

			this.labelProjectSize.TabIndex = 1;
			this.labelProjectSize.Text = "ProjectSize:";
			this.labelProjectSize.Visible = true;

			// 
			// comboBoxProjectSize
			// 
			this.comboBoxProjectSize = new ComboBox();
			this.comboBoxProjectSize.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxProjectSize.ItemHeight = 13;
			this.comboBoxProjectSize.Location = new Point(88, 276);
			this.comboBoxProjectSize.Name = "comboBoxProjectSize";
            this.comboBoxProjectSize.Size = new Size(240, 21);

			this.comboBoxProjectSize.TabIndex = 7;
			this.comboBoxProjectSize.Text = "";
			this.comboBoxProjectSize.Visible = true;
			this.comboBoxProjectSize.SelectedIndexChanged += new EventHandler(this.comboBoxProjectSize_SelectedIndexChanged);

			// 
			// labelProjectRating
			// 
			this.labelProjectRating = new Label();
			this.labelProjectRating.Location = new Point(8, 10);
			this.labelProjectRating.Name = "labelProjectRating";
			this.labelProjectRating.Size = new Size(80, 17);

			this.labelProjectRating.TabIndex = 1;
			this.labelProjectRating.Text = "Rating:";
			this.labelProjectRating.Visible = true;

			// 
			// comboBoxProjectRating
			// 
			this.comboBoxProjectRating = new ComboBoxExView();
			this.comboBoxProjectRating.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxProjectRating.ItemHeight = 13;
			this.comboBoxProjectRating.Location = new Point(88, 276);
			this.comboBoxProjectRating.Name = "comboBoxProjectRating";
			this.comboBoxProjectRating.Size = new Size(240, 21);

			this.comboBoxProjectRating.TabIndex = 7;
			this.comboBoxProjectRating.Text = "";
			this.comboBoxProjectRating.Visible = true;
			this.comboBoxProjectRating.SelectedIndexChanged += new EventHandler(this.comboBoxProjectRating_SelectedIndexChanged);

			//groupBoxDetails
			this.groupBoxDetails.Controls.Add(this.labelAmount);
			this.groupBoxDetails.Controls.Add(this.numericUpDownAmount);
			this.groupBoxDetails.Controls.Add(this.labelProjectSize);
			this.groupBoxDetails.Controls.Add(this.comboBoxProjectSize);
			this.groupBoxDetails.Controls.Add(this.labelProjectRating);
			this.groupBoxDetails.Controls.Add(this.comboBoxProjectRating);
			
			this.groupBoxDetails.Location = new Point(280,40);
			this.groupBoxDetails.Name = "groupBoxDetails";
			this.groupBoxDetails.Size = new Size(128, 150);

			this.groupBoxDetails.TabIndex = 8;
			this.groupBoxDetails.TabStop = false;
			this.groupBoxDetails.Text = "DETAILS";
			this.groupBoxDetails.Resize += new EventHandler(this.groupBoxDetails_Resize);

			// labelNotes
			this.labelNotes = new Label();
			this.labelNotes.Location = new Point(8, 464);
			this.labelNotes.Name = "labelNotes";
			this.labelNotes.Size = new Size(80, 17);

			this.labelNotes.TabIndex = 37;
			this.labelNotes.Text = "Notes:";
			this.labelNotes.Visible = true;

			// textBoxNotes
			this.textBoxNotes = new System.Windows.Forms.TextBox();
			this.textBoxNotes.Location = new Point(88, 464);
			this.textBoxNotes.Multiline = true;
			this.textBoxNotes.Name = "textBoxNotes";
			this.textBoxNotes.ScrollBars = ScrollBars.Both;
			this.textBoxNotes.Size = new Size(240, 40);

			this.textBoxNotes.TabIndex = 38;
			this.textBoxNotes.Visible = true;
			this.textBoxNotes.TextChanged += new EventHandler(this.textBoxNotes_TextChanged);

			// labelRequiredText
			this.labelRequiredText = new Label();
			this.labelRequiredText.Location = new Point(2, 379);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new Size(100, 17);

			this.labelRequiredText.TabIndex = 20;
			this.labelRequiredText.Text = "* Required Field";
			this.labelRequiredText.ForeColor = Color.Red;
			this.labelRequiredText.Visible = true;

			//buttonOK
			this.buttonOK = new Button();
			this.buttonOK.Location = new Point(176, 120);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 6;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);

			//buttonCancel
			this.buttonCancel = new Button();
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(256, 120);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);

			//
			//AddEditItemView
			//
			this.ClientSize = new Size(600, 400);
			this.Load += new EventHandler(this.AddEditItemView_Load);
			this.Resize += new EventHandler(this.AddEditItemView_Resize);

			this.Controls.Add(this.groupBoxProject);
			this.Controls.Add(this.groupBoxDetails);

			this.Controls.Add(this.labelNotes);
			this.Controls.Add(this.textBoxNotes);

			this.Controls.Add(this.labelRequiredText);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);

			this.Name = "MyWishListProjectAddEditItemView";
			this.Text = "Add/Edit My WishList Project";

			this.groupBoxProject.ResumeLayout(false);
			this.groupBoxDetails.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Custom Events

		/// <summary>
		/// Order matters: the project data is loaded first, then the combo boxes are filled so that
		/// SetData can select items that exist in their lists. Any exception is logged, not
		/// rethrown, so the form stays open with whatever was filled so far.
		/// </summary>
		public override void AddEditItemView_Load(Object sender, System.EventArgs e)
		{
			try
			{
				bool success = false;

				if (addEditItemController != null)
				{
					success = addEditItemController.LoadProjectData(currentID);

                    this.LoadProjectComboBox();
                    this.LoadProjectSizeComboBox();
                    this.LoadProjectRatingComboBox();

					// SetData runs for both modes; in Edit mode it runs a second time below. The
					// success values are overwritten and not checked.
					success = SetData();
					
					// Add versus Edit is decided by whether the controller holds a row, not by
					// currentID.
					if (addEditItemController.currentDataRow == null)
					{
						this.currentMode = IAddEditItemView.Mode.Add;
						this.Text = "Add";
					}
					else
					{
						this.currentMode = IAddEditItemView.Mode.Edit;
						this.Text = "Edit";
						success = SetData();
					}
				}
	
				// This replaces the "Add" or "Edit" title set in the branch above.
				this.Text = "Add/Edit My WishList Project";	
				SetLocation();

				// clean first textbox so it can be queried for focus.
				this.firstTextBox = null;
				
				// Lays the controls out once before focus is set, since the Designer positions are
				// placeholders.
				AddEditItemView_Resize(sender, e);

				SetFirstFocus();
				// Setting values above raises the change events wired in InitializeComponent, so
				// the dirty flag is cleared only after all loading is done.
				this.IsDirty = false;
				EnableMenuItems();

				if (addEditItemController != null)
				{
					addEditItemController.EnableMenuItems();
				}
			}
			catch (Exception ex)
			{
				errorLogger.LogError(MODULENAME, "AddEditItemView_Load()", ex.Message, ex.StackTrace, ex);
			}

		} 

		/// <summary>
		/// Stacks the project group, the details group, the notes and the required-field label from
		/// the top; the buttons sit at the bottom right. The notes box takes the remaining height.
		/// </summary>
		public override void AddEditItemView_Resize(Object sender, System.EventArgs e)
		{
			// *** Set the groupBoxProject dimensions
			groupBoxProject.Left = margin;
			groupBoxProject.Top = margin;
			groupBoxProject.Width = this.ClientSize.Width - margin * 2;

			// *** Set the groupBoxDetails dimensions
			groupBoxDetails.Left = margin;
			groupBoxDetails.Top = groupBoxProject.Top + groupBoxProject.Height + margin;
			groupBoxDetails.Width = this.ClientSize.Width - margin * 2;

			// *** Set the Notes dimensions
			labelNotes.Left = margin;
			labelNotes.Top = (groupBoxDetails.Top + groupBoxDetails.Height) + margin + labelOffset;

			textBoxNotes.Left = labelNotes.Left + labelNotes.Width + (margin*2);
			textBoxNotes.Top = groupBoxDetails.Top + groupBoxDetails.Height + margin;
			textBoxNotes.Width = this.ClientSize.Width - textBoxNotes.Left - margin;
			// Height left between the notes top and the required label above the buttons. Example
			// with margin 8, client height 400, button height 23, label height 17, notes top 200:
			// 400-8-23-8-17-8-200 = 136.
			textBoxNotes.Height = (this.ClientSize.Height - margin - buttonOK.Height) - margin -labelRequiredText.Height - margin - 
				textBoxNotes.Top;

			labelRequiredText.Left = margin;
			labelRequiredText.Top = textBoxNotes.Top + textBoxNotes.Height + margin;
	
			// *** Set the OK and Cancel
			buttonCancel.Left = (int)this.ClientSize.Width - buttonCancel.Width - margin;
			buttonCancel.Top = ((int)this.ClientSize.Height - buttonCancel.Height - margin);
			
			buttonOK.Left = buttonCancel.Left - margin - buttonOK.Width;	
			buttonOK.Top = ((int)this.ClientSize.Height - buttonCancel.Height - margin);
	
			// Grows the form when it is too short to fit the label plus the buttons; this compares
			// the outer Height with sums of client coordinates.
			if (this.Height < labelRequiredText.Top + labelRequiredText.Height + margin + margin + buttonOK.Height + margin)
			{
				this.Height = labelRequiredText.Top + labelRequiredText.Height + margin + margin + buttonOK.Height + margin;
			}
		}
	
		/// <summary>
		/// The picture is pinned to the group's right edge, filling its height less two margins,
		/// and the project combo stretches from its label to just left of the picture.
		/// </summary>
		public override void groupBoxProject_Resize(System.Object sender, System.EventArgs e)
		{
			pictureBoxProject.Left = groupBoxProject.Width - margin - pictureBoxProject.Width;
			pictureBoxProject.Top = margin*2 + labelOffset;
			pictureBoxProject.Height = groupBoxProject.Height - (margin*2);

			labelProjectRequired.Left = margin;
			labelProjectRequired.Top = pictureBoxProject.Top;

			labelProject.Left = labelProjectRequired.Left + labelProjectRequired.Width + (margin/2);
			labelProject.Top = pictureBoxProject.Top;

			comboBoxProject.Left = labelProject.Left + labelProject.Width + margin;
			comboBoxProject.Top = labelProject.Top;
			comboBoxProject.Width = pictureBoxProject.Left - margin - comboBoxProject.Left;
		}

		/// <summary>
		/// Lays out two rows: amount and size on the first, rating on the second. The group's
		/// height then snaps to fit the rating combo.
		/// </summary>
		public override void groupBoxDetails_Resize(System.Object sender, System.EventArgs e)
		{
			labelAmount.Left = margin;
			labelAmount.Top = margin*2 + labelOffset;

			numericUpDownAmount.Left = labelAmount.Left + labelAmount.Width + margin;
			numericUpDownAmount.Top = labelAmount.Top;
			numericUpDownAmount.Width = 100;	

			labelProjectSize.Left = numericUpDownAmount.Left + numericUpDownAmount.Width + margin;
			labelProjectSize.Top = margin*2 + labelOffset;

			comboBoxProjectSize.Left = labelProjectSize.Left + labelProjectSize.Width + margin;
			comboBoxProjectSize.Top = labelProjectSize.Top;
			comboBoxProjectSize.Width = groupBoxDetails.Width - comboBoxProjectSize.Left - margin;

			labelProjectRating.Left = labelAmount.Left;
			labelProjectRating.Top = comboBoxProjectSize.Top + comboBoxProjectSize.Height + margin + labelOffset;

			comboBoxProjectRating.Left = labelProjectRating.Left + labelProjectRating.Width + margin;
			comboBoxProjectRating.Top = labelProjectRating.Top;
			comboBoxProjectRating.Width = groupBoxDetails.Width - margin - comboBoxProjectRating.Left;
			
			// Changing Height raises this group's Resize event again; the inequality check stops
			// that from repeating once the height matches.
			if (groupBoxDetails.Height != comboBoxProjectRating.Top + comboBoxProjectRating.Height + margin)
			{
				groupBoxDetails.Height = comboBoxProjectRating.Top + comboBoxProjectRating.Height + margin;
			}		
		}

		/// <summary>
		/// A project ID of 0 means nothing is selected or the name was not resolved; the picture is
		/// then cleared and disabled.
		/// </summary>
		public override void comboBoxProject_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			int projectID = 0;

			if (comboBoxProject.SelectedItem != null)
			{
				projectID = addEditItemController.GetProjectID(comboBoxProject.SelectedItem.ToString());
			}

			if (projectID != 0)
			{
				pictureBoxProject.Image = addEditItemController.GetProjectImage(projectID);
				pictureBoxProject.Enabled = true;
			}
			else
			{
				pictureBoxProject.Image = null;
				pictureBoxProject.Enabled = false;
			}
			
			pictureBoxProject.Refresh();	
		}

		#endregion
	
		#region Form Functions
		
		/// <summary>
		/// In Add mode every value stays empty or 0. In Edit mode the values come from the
		/// controller's row, with size and rating IDs turned into display names. Convert.ToInt32
		/// throws a FormatException on an empty field value.
		/// </summary>
		public override bool SetData()
		{
			bool success = true;
			
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

			MyWishListProjects myWishListProjects = new MyWishListProjects();
			int currentProjectID = this.currentProjectID;
			string projectName = "";
			decimal amount = 0;
			string projectSizeName = "";
			string ratingName = "";
			string notes = "";

			if (addEditItemController != null)
			{
				if (addEditItemController.currentDataRow != null)
				{
					currentProjectID = Convert.ToInt32(addEditItemController.currentDataRow[myWishListProjects.FIELD_MYWISHLISTPROJECTPROJECTID].ToString());

					// A non-numeric amount leaves the amount at 0 instead of failing the
					// conversion.
					if (isNumber(addEditItemController.currentDataRow[myWishListProjects.FIELD_MYWISHLISTPROJECTAMOUNT].ToString()))
						amount = Convert.ToDecimal(addEditItemController.currentDataRow[myWishListProjects.FIELD_MYWISHLISTPROJECTAMOUNT].ToString());

					projectSizeName = addEditItemController.GetCategoryItemName(Convert.ToInt32(addEditItemController.currentDataRow[myWishListProjects.FIELD_MYWISHLISTPROJECTPROJECTSIZEID].ToString()));
					ratingName = addEditItemController.GetCategoryItemName(Convert.ToInt32(addEditItemController.currentDataRow[myWishListProjects.FIELD_MYWISHLISTPROJECTRATINGID].ToString()));
					notes = addEditItemController.currentDataRow[myWishListProjects.FIELD_MYWISHLISTPROJECTDESCRIPTION].ToString();
				}
				this.CurrentParentDisplayName = "";
				projectName = addEditItemController.GetProjectName(currentProjectID);
			}
			
			// Selection matches by item text, so it relies on the Load*ComboBox methods having
			// filled the lists first. Selecting a project raises
			// comboBoxProject_SelectedIndexChanged, which updates the picture.
			comboBoxProject.SelectedItem = projectName;
			numericUpDownAmount.Value = amount;
			comboBoxProjectSize.SelectedItem = projectSizeName;
			comboBoxProjectRating.SelectedItem = ratingName;
			textBoxNotes.Text = notes;
			
			commonFormatFunctions = null;
			myWishListProjects = null;

			return success;
		}

		/// <summary>
		/// The setFocus flag makes this act only on the first call.
		/// </summary>
		public override void SetFirstFocus()
		{				
			if (!setFocus)
			{
				if (numericUpDownAmount != null)
				{ 
					numericUpDownAmount.Focus();
					// Places the caret at the start with no text selected.
					numericUpDownAmount.Select(0, 0);
					setFocus = true;
				}
			}
		}

		public override void LoadProjectComboBox()
		{
			if (addEditItemController != null)
			{
				int projectID = 0;

				if (addEditItemController.currentDataRow != null)
				{
					MyWishListProjects myWishListProjects = new MyWishListProjects();	
					projectID = Convert.ToInt32(addEditItemController.currentDataRow[myWishListProjects.FIELD_MYWISHLISTPROJECTPROJECTID].ToString());
					myWishListProjects = null;
				}

				bool displayImages = false;
				// The controller returns the combo box to use, and it replaces the field; images
				// are not shown in the list.
				comboBoxProject = addEditItemController.LoadProjectComboBox(comboBoxProject, displayImages);

				string selectedItem = "";
				if (projectID != 0)
				{
					selectedItem = addEditItemController.GetProjectName(projectID);
				}

				// SetSelectedItem ignores an empty name, so in Add mode, or with a project ID of
				// 0, nothing is selected.
				SetSelectedItem(comboBoxProject, selectedItem);
			}

		}

		/// <summary>
		/// The list is cleared before the base LoadRatingsComboBox refills it; ratingID stays 0
		/// when there is no row.
		/// </summary>
		public override void LoadProjectRatingComboBox()
		{
			if (addEditItemController != null)
			{
				addEditItemController.ClearComboBox(comboBoxProjectRating);

				int ratingID = 0;
				if (addEditItemController.currentDataRow != null)
				{
					MyWishListProjects myWishListProjects = new MyWishListProjects();	
					ratingID = Convert.ToInt32(addEditItemController.currentDataRow[myWishListProjects.FIELD_MYWISHLISTPROJECTRATINGID].ToString());
					myWishListProjects = null;
				}

				this.LoadRatingsComboBox(comboBoxProjectRating, ratingID);
			}
		}

		public override void LoadProjectSizeComboBox()
		{
			if (addEditItemController != null)
			{
				comboBoxProjectSize = addEditItemController.LoadProjectSizesComboBox(comboBoxProjectSize);
				
				int projectSizeID = 0;
				string selectedItem = "";

				if (addEditItemController.currentDataRow != null)
				{
					MyWishListProjects myWishListProjects = new MyWishListProjects();	
					projectSizeID = Convert.ToInt32(addEditItemController.currentDataRow[myWishListProjects.FIELD_MYWISHLISTPROJECTPROJECTSIZEID].ToString());
					
					if (projectSizeID != 0)
					{
						selectedItem = addEditItemController.GetProjectSizeName(projectSizeID);
						// currentProjectSizeID is updated only for a non-zero size ID from the
						// row.
						this.currentProjectSizeID = projectSizeID;
					}
					myWishListProjects = null;
				}

				SetSelectedItem(comboBoxProjectSize, selectedItem);
			}
		}

		/// <summary>
		/// Does nothing for a null combo box or for a null or empty name, so an earlier selection
		/// is kept.
		/// </summary>
		public void SetSelectedItem(ComboBox comboBox, string selectedItem)
		{
			if (comboBox != null)
			{
				if (selectedItem != null && selectedItem != "")
				{
					comboBox.SelectedItem = selectedItem;
				}
			}
		}

		/// <summary>
		/// Only the project is required; the message goes through CommonFormFunctions.MsgBox.
		/// </summary>
		public override bool ValidateForm()
		{
			bool success = true;
			
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			string errorMessage = "";

			if (comboBoxProject.SelectedItem == null)
			{
				success = false;
				errorMessage = "You must select a Project.";
				comboBoxProject.Focus();
			}

			if (errorMessage != "")
			{
				commonFormFunctions.MsgBox(this, errorMessage, "", MessageBoxButtons.OK);
			}

			commonFormFunctions = null;

			return success;
		}

		/// <summary>
		/// Reads every control, saves through the controller, and on success fetches the stored row
		/// and updates the module's panel and charts. A failed controller save shows a message and
		/// returns false.
		/// </summary>
		public override bool Save()
		{
			bool success = false;

			if (addEditItemController != null)
			{
				bool setAdd = false;
				// Captured before currentID is replaced below, so this decides add versus update
				// for the panel even after the ID changes.
				if (currentID == 0)
				{
					setAdd = true;
				}
				int currentProjectID = 0;
				string currentProjectName = "";
				if (comboBoxProject.SelectedItem != null)
				{
					currentProjectName = comboBoxProject.SelectedItem.ToString();
					currentProjectID = Convert.ToInt32(addEditItemController.GetProjectID(comboBoxProject.SelectedItem.ToString()));
				}

				decimal amount = numericUpDownAmount.Value;

				int currentProjectSizeID = 0;
				string currentProjectSize = "";
				if (comboBoxProjectSize.SelectedItem != null)
				{
					currentProjectSize = comboBoxProjectSize.SelectedItem.ToString();
					currentProjectSizeID = addEditItemController.GetProjectSizeID(currentProjectSize);
				}

				int currentRatingID = 0;
				string currentRating = "";
				if (comboBoxProjectRating.SelectedItem != null)
				{
					currentRating = comboBoxProjectRating.SelectedItem.ToString();
					currentRatingID = addEditItemController.GetRatingID(currentRating);
				}

				string notes = textBoxNotes.Text;

				if (addEditItemController != null)
				{
					// The controller receives the selected display names and the combo boxes
					// themselves, not the IDs resolved above.
					success = addEditItemController.Save(currentProjectName, amount, currentProjectSize, currentRating, currentParentID, notes,
						checkedListBoxProjectCategoryItems, checkedListBoxProjectKeywords,
						comboBoxProject, comboBoxProjectSize, comboBoxProjectRating);
				}

				if (success)
				{
					//Retrieve the record so we have a currentID
					MyWishListProjects myWishListProjects = new MyWishListProjects();
					// The saved row is looked up by the ID the controller saved it under to get
					// back the entry's own ID. A missing row leaves currentID unchanged. This form
					// makes no last-updated box of its own.
					DataRow currentDataRow = myWishListProjects.Find(addEditItemController.currentID);
					if (currentDataRow != null)
					{
						// From here on currentID holds the saved entry's ID, so a later Save on
						// this form counts as an update.
						currentID = Convert.ToInt32(currentDataRow[myWishListProjects.FIELD_MYWISHLISTPROJECTID].ToString());
						if (this.textBoxLastUpdated != null)
						{
							this.textBoxLastUpdated.Text = currentDataRow[myWishListProjects.FIELD_MYWISHLISTPROJECTLASTUPDATED].ToString();
						}
					}

					//Update the AvailablePanel
					int chartTypeID = 0;

					if (addEditItemController != null)
					{
						// The chart type is looked up by the name "Project"; the ID stays 0 when
						// there is no controller.
						chartTypeID = addEditItemController.GetChartTypeID("Project");
					}

					if (setAdd)
					{
						success = currentModule.AddToAvailablePanel(chartTypeID, currentID);
					}
					else
					{
						success = currentModule.UpdateAvailablePanel(chartTypeID, currentID);
					}

					// Open charts are refreshed only when the panel change succeeded, and the
					// method returns the result of the last step run.
					if (success)
					{
						success = currentModule.UpdateOpenCharts();
					}

					//clean up
					myWishListProjects = null;

				}
				else
				{
					string errorMessage = "There was a problem saving the record.";
					string errorTitle = "Record Not Saved";
					this.DisplayMessage(errorMessage, errorTitle);
					success = false;
				}
			}

			return success;
		}

		/// <summary>
		/// Same project check as ValidateForm, but reported through DisplayMessage with a title.
		/// errorFocusField is non-null whenever success is false, because only the failing branch
		/// sets both.
		/// </summary>
		public override bool ValidateRequiredFields()
		{
			bool success = false;
			string errorMessage = "";
			string errorTitle = "Missing Required Field";
			Control errorFocusField = null;

			if (comboBoxProject.SelectedItem == null)
			{
				errorMessage = "You must select a project.";
				errorFocusField = comboBoxProject;
			}
			else
			{
				success = true;
			}

			if (!success)
			{
				DisplayMessage(errorMessage, errorTitle);
				errorFocusField.Focus();
			}

			return success;
		}

		#endregion

	}
}
