/*
 * Provides a base Windows Forms panel for add/edit record forms. It builds the shared controls,
 * tracks unsaved edits in a dirty flag and keeps menu state in step through an
 * IAddEditFormController. Every change handler routes through control_Changed, which sets the flag
 * and has the controller refresh its menus. Load and LoadRatingsComboBox reset or restore the flag
 * after they fill the controls, and so does TakeInSavedCategoryItems. The category and keyword
 * helpers open modal dialogs, save the new entry through the controller and add it to the given
 * list. Most handlers and the SetData, Save and validation hooks are virtual, and subclasses
 * override them.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Resources;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.AddEditFormController;
using QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.PictureView;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditFormView
{
	/// <summary>
	/// Derives from Panel rather than Form, so it is hosted inside another container. Most handlers
	/// here are empty virtual hooks for subclasses to fill.
	/// </summary>
	public class IAddEditFormView : System.Windows.Forms.Panel
	{
		#region Const Strings
		private const String MODULENAME = "IAddEditFormView.cs";
		#endregion
		#region Properties
		public IAddEditFormController addEditFormController;
		public easyModule currentModule;
		
		/// <summary>
		/// Each member's value is set explicitly and the values are not in declaration order.
		/// </summary>
		public enum ChartTypes
		{
			Project = 37,
			Projects = 38,
			CategoryItems = 9,
			Columns = 10,
			AvailableProjects = 39,
			Ratings = 17,
			Keywords = 18,
			CategoryItemProjectsChart = 40,
			KeywordProjectsChart = 26,
			MyInventoryProject = 41,
			MyWishListProject = 42
		}
		#endregion
		#region Members
		/// <summary>
		/// Load reports caught exceptions through this logger.
		/// </summary>
		public ErrorLogger errorLogger = new ErrorLogger();		
		public int currentModuleID = 0;

		public PictureForm pictureForm;
		public KeywordAddEditItemView keywordAddEditItemView;
		public CategoryItemAddEditItemView categoryItemAddEditItemView;
		public DataRow currentDataRow; 
		public DataRow[] currentCategoryItemsDataRows;
		public DataRow[] currentKeywordsDataRows;
		public DataTable categoriesDataTable;
		public DataTable categoryItemsDataTable;
		public DataTable ratingsDataTable;
		public DataTable keywordsDataTable;
		
		public DataTable projectsDataTable;
		/// <summary>
		/// Stays true after the first successful focus, so SetFirstFocus moves the caret only once
		/// per instance.
		/// </summary>
		public bool setFocus = false;
		/// <summary>
		/// Load reads this to pick the title, so it must be set before Load runs.
		/// </summary>
		public Mode currentMode = Mode.Add;
		public enum Mode
		{
			Add = 0,
			Edit = 1
		};

		private string tableName = "";
		public string TableName
		{
			get{return tableName;}
			set{tableName = value;}
		}

		public int currentID = 0;
		public int currentCategoryItemID = 0;
		public string currentProjectName = "";
		public string currentProjectDescription = "";
		public string currentProjectRating = "0";
		public int[] currentProjectCategoryItems;
		public int currentProjectKeywords = 0;
		public int currentProjectSizeID = 0;
		/// <summary>
		/// Set true by control_Changed. Load clears it, and the loaders that fire change events
		/// save and restore it around their work.
		/// </summary>
		private bool isDirty = false;
		public bool IsDirty
		{
			get{return isDirty;}
			set{isDirty = value;}
		}
		public Form mdiParent = null;

		public Label labelNameRequired;
		public Label labelName;
		public TextBox textBoxName;

		public Label labelFileNameRequired;
		public Label labelFileName;
		public TextBox textBoxFileName;

		public Label labelProjectRequired;
		public Label labelProject;
		public ComboBox comboBoxProject;

		public Label labelAmount;
		public NumericUpDown numericUpDownAmount;

		public Label labelProjectSize;
		public ComboBox comboBoxProjectSize;
		
		public Label labelProjectRatingRequired;
		public Label labelProjectRating;		
		
		public CheckedListBox checkedListBoxProjectCategoryItems;
		public Label labelProjectCategoryItemsRequired;
		public Label linkLabelProjectCategoryItems;

		public CheckedListBox checkedListBoxProjectKeywords;
		public Label linkLabelProjectKeywords;

		
		public ComboBoxExView comboBoxProjectRating;


		public Label labelDescription;
		public TextBox textBoxDescription;

		public Label labelRequiredText;

		public Label labelImageFileName;
		public Label labelEmbeddedImage;

		/// <summary>
		/// Load points this at textBoxName. SetFirstFocus skips focusing while it is null.
		/// </summary>
		public TextBox firstTextBox;
        private IContainer components;
		public TextBox textBoxLastUpdated;
		public Label labelLastUpdated;
		public Button buttonPicture;
		public CheckedListBox checkedListBoxProjects;

		
		public int margin = 8;
		public int widthMargin = 2;
		public int heightMargin = 8;
		public int labelOffset = 2;
		public int mode_Pro = 2;
			
		#region Header
		private int currentChartTypeID = 0;
		public int CurrentChartTypeID
		{
			get{return currentChartTypeID;}
			set{currentChartTypeID = value;}
		}

		private string currentParentDisplayName;
		public string CurrentParentDisplayName
		{
			get{return currentParentDisplayName;}
			set{currentParentDisplayName = value;}
		}
		#endregion
		#region Page Data
		public int pageHeaderRowsCount = 0;

		public int pageDataRowsCount = 0;
		#endregion		

		#region Font Size
		public double largeMultiplier = 1.5;
		public double mediumLargeMultiplier = 1.2;
		public double mediumMultiplier = 1.1;
		public double smallMultiplier = 0.75;
		#endregion

		#region Page Header and Page Data
		public string[,] pageHeaderRows;

		public string[,] pageDataLabelRows;

		public string[,] pageDataValueRows;
		#endregion
		#endregion
		#region Constructors
		/// <summary>
		/// Builds the controller without a module, so currentModule stays null and currentModuleID
		/// stays 0.
		/// </summary>
		public IAddEditFormView()
		{
			addEditFormController = new IAddEditFormController();
		}
		/// <summary>
		/// A null module is accepted; currentModuleID then keeps its default of 0.
		/// </summary>
		public IAddEditFormView(easyModule currentmodule)
		{
			addEditFormController = new IAddEditFormController(currentmodule);
			currentModule = currentmodule;
			if(currentmodule != null)
			{
				currentModuleID = currentmodule.currentModuleID;
			} 

		}
		#endregion
		#region Dispose
		/// <summary>
		/// Drops the references to the two cached tables along with the designer components.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				this.categoriesDataTable = null;
				this.categoryItemsDataTable = null;
			}
			base.Dispose( disposing );
		}
		#endregion
		#region InitializeComponent
		/// <summary>
		/// Neither constructor calls this, so a subclass or caller must run it before Load, or
		/// textBoxName will still be null. Controls that are created here but not added to Controls
		/// stay off the panel until a subclass adds them.
		/// </summary>
		public virtual void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IAddEditFormView));
			this.SuspendLayout();
						
			// 
			// labelNameRequired
			// 
			this.labelNameRequired = new System.Windows.Forms.Label();
			this.labelNameRequired.Location = new System.Drawing.Point(2, 10);
			this.labelNameRequired.Name = "labelNameRequired";
			this.labelNameRequired.Size = new System.Drawing.Size(6, 17);
			this.labelNameRequired.TabIndex = 0;
			this.labelNameRequired.Text = "*";
			this.labelNameRequired.ForeColor = System.Drawing.Color.Red;
			this.labelNameRequired.Visible = true;
			// 
			// labelName
			// 
			this.labelName = new System.Windows.Forms.Label();
			this.labelName.Location = new System.Drawing.Point(8, 10);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(80, 17);
			this.labelName.TabIndex = 0;
			this.labelName.Text = "Name:";
			this.labelName.Visible = true;
			// 
			// textBoxName
			// 
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.textBoxName.Location = new System.Drawing.Point(88, 8);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(240, 20);
			this.textBoxName.TabIndex = 1;
			this.textBoxName.Text = "";
			this.textBoxName.Visible = true;
			this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);

			

			// 
			// labelProjectCategoryItemsRequired
			// 
			this.labelProjectCategoryItemsRequired = new System.Windows.Forms.Label();
			this.labelProjectCategoryItemsRequired.Location = new System.Drawing.Point(2, 64);
			this.labelProjectCategoryItemsRequired.Name = "labelProjectCategoryItemsRequired";
			this.labelProjectCategoryItemsRequired.Size = new System.Drawing.Size(6, 17);
			this.labelProjectCategoryItemsRequired.TabIndex = 0;
			this.labelProjectCategoryItemsRequired.Text = "*";
			this.labelProjectCategoryItemsRequired.ForeColor = System.Drawing.Color.Red;
			this.labelProjectCategoryItemsRequired.Visible = true;
			// 
			// linkLabelProjectCategoryItems
			// 
			this.linkLabelProjectCategoryItems = new System.Windows.Forms.LinkLabel();
			this.linkLabelProjectCategoryItems.Location = new System.Drawing.Point(8, 64);
			this.linkLabelProjectCategoryItems.Name = "linkLabelProjectCategoryItems";
			this.linkLabelProjectCategoryItems.Size = new System.Drawing.Size(80, 17);
			this.linkLabelProjectCategoryItems.TabIndex = 8;
			this.linkLabelProjectCategoryItems.Text = "Categories:";
			this.linkLabelProjectCategoryItems.Visible = true;
			this.linkLabelProjectCategoryItems.Click += new System.EventHandler(this.linkLabelProjectCategoryItems_Click);
			// 
			// checkedListBoxProjectCategoryItems
			// 
			this.checkedListBoxProjectCategoryItems = new System.Windows.Forms.CheckedListBox();
			this.checkedListBoxProjectCategoryItems.Location = new System.Drawing.Point(88, 64);
			this.checkedListBoxProjectCategoryItems.Name = "checkedListBoxProjectCategoryItems";
			this.checkedListBoxProjectCategoryItems.Size = new System.Drawing.Size(240, 210);
			this.checkedListBoxProjectCategoryItems.TabIndex = 9;
			this.checkedListBoxProjectCategoryItems.Text = "";
			this.checkedListBoxProjectCategoryItems.CheckOnClick = true;
			this.checkedListBoxProjectCategoryItems.Visible = true;
			this.checkedListBoxProjectCategoryItems.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxProjectCategoryItems_MouseUp);
			this.checkedListBoxProjectCategoryItems.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxProjectCategoryItems_ItemCheck);



			this.linkLabelProjectKeywords = new System.Windows.Forms.LinkLabel();
			this.linkLabelProjectKeywords.Location = new System.Drawing.Point(8, 64);
			this.linkLabelProjectKeywords.Name = "linkLabelProjectKeywords";
			this.linkLabelProjectKeywords.Size = new System.Drawing.Size(80, 17);
			this.linkLabelProjectKeywords.TabIndex = 8;
			this.linkLabelProjectKeywords.Text = "Keywords:";
			this.linkLabelProjectKeywords.Visible = true;
			this.linkLabelProjectKeywords.Click += new System.EventHandler(this.linkLabelProjectKeywords_Click);
			// 
			// checkedListBoxProjectKeywords
			// 
			this.checkedListBoxProjectKeywords = new System.Windows.Forms.CheckedListBox();
			this.checkedListBoxProjectKeywords.Location = new System.Drawing.Point(88, 62);
			this.checkedListBoxProjectKeywords.Name = "checkedListBoxProjectKeywords";
			this.checkedListBoxProjectKeywords.Size = new System.Drawing.Size(240, 210);
			this.checkedListBoxProjectKeywords.TabIndex = 9;
			this.checkedListBoxProjectKeywords.Text = "";
			this.checkedListBoxProjectKeywords.CheckOnClick = true;
			this.checkedListBoxProjectKeywords.Visible = true;
			this.checkedListBoxProjectKeywords.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxProjectKeywords_MouseUp);
			this.checkedListBoxProjectKeywords.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxProjectKeywords_ItemCheck);


			// 
			// labelProjectRating
			// 
			this.labelProjectRating = new System.Windows.Forms.Label();
			this.labelProjectRating.Location = new System.Drawing.Point(8, 278);
			this.labelProjectRating.Name = "labelProjectRating";
			this.labelProjectRating.Size = new System.Drawing.Size(80, 17);
			this.labelProjectRating.TabIndex = 6;
			this.labelProjectRating.Text = "Rating:";
			this.labelProjectRating.Visible = true;
			// 
			// comboBoxProjectRating
			// 
			this.comboBoxProjectRating = new ComboBoxExView();
			this.comboBoxProjectRating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxProjectRating.ItemHeight = 13;
			this.comboBoxProjectRating.Location = new System.Drawing.Point(88, 276);
			this.comboBoxProjectRating.Name = "comboBoxProjectRating";
			this.comboBoxProjectRating.Size = new System.Drawing.Size(240, 21);
			this.comboBoxProjectRating.TabIndex = 7;
			this.comboBoxProjectRating.Text = "";
			this.comboBoxProjectRating.Visible = true;
			this.comboBoxProjectRating.SelectedIndexChanged += new System.EventHandler(this.comboBoxProjectRating_SelectedIndexChanged);


			// 
			// labelDescription
			// 
			this.labelDescription = new System.Windows.Forms.Label();
			this.labelDescription.Location = new System.Drawing.Point(8, 311);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(80, 17);
			this.labelDescription.TabIndex = 12;
			this.labelDescription.Text = "Description:";
			this.labelDescription.Visible = true;
			// 
			// textBoxDescription
			// 
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.textBoxDescription.Location = new System.Drawing.Point(88, 309);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxDescription.Size = new System.Drawing.Size(240, 63);
			this.textBoxDescription.TabIndex = 13;
			this.textBoxDescription.Text = "";
			this.textBoxDescription.Visible = true;
			this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);
			
			// 
			// labelLastUpdated
			// 
			this.labelLastUpdated = new System.Windows.Forms.Label();
			this.labelLastUpdated.Location = new System.Drawing.Point(8, 379);
			this.labelLastUpdated.Name = "labelLastUpdated";
			this.labelLastUpdated.Size = new System.Drawing.Size(80, 17);
			this.labelLastUpdated.TabIndex = 41;
			this.labelLastUpdated.Text = "Last Updated:";
			this.labelLastUpdated.Visible = true;
			
			// 
			// textBoxLastUpdated
			// 
			this.textBoxLastUpdated = new System.Windows.Forms.TextBox();
			this.textBoxLastUpdated.Location = new System.Drawing.Point(88, 379);
			this.textBoxLastUpdated.Name = "textBoxLastUpdated";
			this.textBoxLastUpdated.Size = new System.Drawing.Size(240, 20);
			this.textBoxLastUpdated.TabIndex = 42;
			this.textBoxLastUpdated.Visible = true;
			this.textBoxLastUpdated.Enabled = false;

			// 
			// labelImageFileName
			// 
			this.labelImageFileName = new System.Windows.Forms.Label();
			this.labelImageFileName.Location = new System.Drawing.Point(8, 10);
			this.labelImageFileName.Name = "labelImageFileName";
			this.labelImageFileName.Size = new System.Drawing.Size(80, 17);
			this.labelImageFileName.TabIndex = 2;
			this.labelImageFileName.Visible = false;
			// 
			// labelEmbeddedImage
			// 
			this.labelEmbeddedImage = new System.Windows.Forms.Label();
			this.labelEmbeddedImage.Location = new System.Drawing.Point(8, 10);
			this.labelEmbeddedImage.Name = "labelEmbeddedImage";
			this.labelEmbeddedImage.Size = new System.Drawing.Size(80, 17);
			this.labelEmbeddedImage.TabIndex = 2;
			this.labelEmbeddedImage.Visible = false;
			// 
			// labelRequiredText
			// 
			this.labelRequiredText = new System.Windows.Forms.Label();
			this.labelRequiredText.Location = new System.Drawing.Point(2, 379);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
			this.labelRequiredText.TabIndex = 6;
			this.labelRequiredText.Text = "* Required Field";
			this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
			this.labelRequiredText.Visible = true;
			// 
			// buttonPicture
			// 
			this.buttonPicture = new System.Windows.Forms.Button();
			this.buttonPicture.Location = new System.Drawing.Point(8, 576);
			this.buttonPicture.Name = "buttonPicture";
			this.buttonPicture.Size = new System.Drawing.Size(75, 23);
			this.buttonPicture.TabIndex = 43;
			this.buttonPicture.Text = "&Picture...";
			this.buttonPicture.Visible = false;
			this.buttonPicture.Click += new System.EventHandler(this.buttonPicture_Click);
			// 
			// IAddEditFormView
			// 
			this.ClientSize = new System.Drawing.Size(336, 605);
			this.Controls.Add(this.buttonPicture);

			this.Controls.Add(this.textBoxLastUpdated);
			this.Controls.Add(this.textBoxDescription);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelLastUpdated);

			this.Controls.Add(this.checkedListBoxProjectKeywords);

			this.Controls.Add(this.comboBoxProjectRating);	


			this.Controls.Add(this.checkedListBoxProjectCategoryItems);

			this.Controls.Add(this.linkLabelProjectCategoryItems);

			this.Controls.Add(this.labelProjectRating);	
			this.Controls.Add(this.labelDescription);

			this.Controls.Add(this.labelName);



			this.Controls.Add(this.labelNameRequired);
			this.Name = "IAddEditFormView";
			this.Text = "Add/Edit Information";
			this.Resize += new System.EventHandler(this.AddEditFormView_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#region Events
		/// <summary>
		/// Any exception is logged and swallowed, so a failed load leaves the panel partly set up
		/// rather than throwing.
		/// </summary>
		public virtual void AddEditFormView_Load(object sender, System.EventArgs e)
		{
			try
			{				
				if(currentMode == Mode.Add)
				{
					this.Text = "Add ";
				}
				else
				{
					this.Text = "Edit ";
				}
				this.Text = "Add/Edit Item";
				SetLocation();	
				firstTextBox = this.textBoxName;
				// Runs the subclass layout against the current size before focus is set.
				AddEditFormView_Resize(sender, e);
				SetFirstFocus();
				// Filling controls during setup fires change handlers that set the flag, so it is
				// cleared here to start clean.
				this.IsDirty = false;
				// The first call passes the dirty flag to the controller, and the second uses the
				// controller's parameterless overload.
				EnableMenuItems();
			
				if(addEditFormController != null)
				{
					addEditFormController.EnableMenuItems();
				}
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "AddEditFormView_Load()", ex.Message, ex.StackTrace, ex);
			}
		}
		
		/// <summary>
		/// Refreshes menu state whenever the panel becomes active again, since another form may
		/// have changed it.
		/// </summary>
		public virtual void AddEditFormView_Activated(object sender, System.EventArgs e)
		{
			EnableMenuItems();
			if(addEditFormController != null)
			{
				addEditFormController.EnableMenuItems();
			}
		}

		public virtual void AddEditFormView_Resize(object sender, System.EventArgs e)
		{
		}
		
		/// <summary>
		/// The base validateForm always returns true, so any real checking comes from an override.
		/// </summary>
		public virtual void buttonOK_Click(object sender, System.EventArgs e)
		{
			bool valid = validateForm();
			if(valid)
			{
			}
		}
		
		public virtual void buttonCancel_Click(object sender, System.EventArgs e)
		{
		}

		public virtual void buttonPicture_Click(object sender, System.EventArgs e)
		{
		}


		public virtual void textBoxAmount_TextChanged(object sender, System.EventArgs e)
		{
		}

		public virtual void textBoxInventoryLocation_TextChanged(object sender, System.EventArgs e)
		{
		}

		public virtual void textBoxNotes_TextChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Sends a placeholder sender and empty args; the base Load handler does not read either.
		/// </summary>
		public virtual void Load()
		{
			AddEditFormView_Load(new object(), new System.EventArgs());
		}

		
		/// <summary>
		/// Runs on every keystroke, so the module's titles follow the name as it is typed.
		/// </summary>
		public virtual void textBoxName_TextChanged(object sender, System.EventArgs e)
		{
			control_Changed(sender, e);
			if(currentModule != null)
			{
				currentModule.UpdateTitles(this.textBoxName.Text);
			}
		}
		
		public virtual void checkedListBoxProjectKeywords_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}
		public virtual void checkedListBoxProjectKeywords_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			control_Changed(sender, e);
		}
		public virtual void checkedListBoxProjectCategoryItems_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}
		public virtual void checkedListBoxProjectCategoryItems_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			control_Changed(sender, e);
		}
		public virtual void linkLabelProjectCategoryItems_Click(object sender, System.EventArgs e)
		{
		}
		public virtual void linkLabelProjectKeywords_Click(object sender, System.EventArgs e)
		{
		}
		public virtual void comboBoxProjectRating_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			control_Changed(sender, e);
		}

		public virtual void comboBoxProjectColorFamily_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			control_Changed(sender, e);
		}
		
		public virtual void textBoxDescription_TextChanged(object sender, System.EventArgs e)
		{
			control_Changed(sender, e);
		}
		public virtual void comboBoxProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			control_Changed(sender, e);
		}
		public virtual void numericUpDownAmount_ValueChanged(object sender, System.EventArgs e)
		{
			control_Changed(sender, e);
		}

		public virtual void comboBoxProjectSize_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			control_Changed(sender, e);
		}
		
		/// <summary>
		/// The single place that marks the form dirty. Every change handler in this class calls it,
		/// so overrides should call it too to keep menu state right.
		/// </summary>
		public virtual void control_Changed(object sender, System.EventArgs e)
		{
			this.IsDirty = true;
			if(addEditFormController != null)
			{
				addEditFormController.EnableMenuItems();
			}
		}
		#endregion
		#region Methods

		/// <summary>
		/// Select(0,0) puts the caret at the start without highlighting any text.
		/// </summary>
		public virtual void SetFirstFocus()
		{
			if(setFocus == false && firstTextBox != null)
			{
				firstTextBox.Focus();
				firstTextBox.Select(0,0);
				setFocus = true;
			}
		}

		public virtual bool SetData()
		{
			bool retVal = true;
			return retVal;
		}

		/// <summary>
		/// Resizes and re-runs the layout only when the size actually differs, and brings the panel
		/// to the front only in that case.
		/// </summary>
		public virtual void ResizePanel(int chartWidth, int chartHeight, int top)
		{
			if(this.Top != top)
			{
				this.Top = top;
			}
			if(this.Width != chartWidth || this.Height != chartHeight)
			{
				this.Size = new Size(chartWidth, chartHeight);
				AddEditFormView_Resize(new object(), new System.EventArgs());
				this.BringToFront();
			}
		}

		public virtual void ClearComboBox(ComboBox comboBox)
		{
			if(addEditFormController != null)
			{
				addEditFormController.ClearComboBox(comboBox);
			}
		}

		/// <summary>
		/// Adding items and setting SelectedIndex fire SelectedIndexChanged, which marks the form
		/// dirty, so the flag is saved here and restored at the end. The ratings table is loaded
		/// once per instance and reused on later calls.
		/// </summary>
		public virtual void LoadRatingsComboBox(ComboBoxExView comboBox, int ratingID)
		{
			bool savedDirty = this.isDirty;
			CommonFormFunctions cff = new CommonFormFunctions();
			Ratings ratings = new Ratings();
			if(ratingsDataTable == null)
			{
				ratingsDataTable = ratings.LoadByModule(currentModuleID);
			}
			if(addEditFormController != null)
			{
				ImageList imageList = addEditFormController.LoadRatingsImageList(ratingsDataTable);
				if(imageList != null)
				{
					// Clearing the list first makes the combo box take up the newly built image
					// list.
					comboBox.ImageList = null;
					comboBox.ImageList = imageList;
					comboBox.ItemHeight = imageList.ImageSize.Height;
					// The box is made 18 pixels wider than one image. For example, 100-pixel
					// images give a width of 118.
					comboBox.Width = (imageList.ImageSize.Width + 18);
					// MaxDropDownItems rejects values below 1, so an empty image list leaves it
					// unchanged.
					if(imageList.Images.Count > 0)
					{
						comboBox.MaxDropDownItems = imageList.Images.Count;
					}
				}
				
				comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
				string tableName = ratings.TABLE_NAME;
				string orderBy = ratings.FIELD_RATINGVALUE + " DESC";
				// Converts the deleted field to Boolean before comparing, so only rows not marked
				// deleted are listed, with the highest rating value first.
				string filter = "Convert(" + ratings.FIELD_RATINGISDELETED + ", 'System.Boolean') = false";
				System.Data.DataView dv = new DataView(ratingsDataTable, filter, orderBy, DataViewRowState.CurrentRows);
				if(dv != null)
				{
					for(int i = 0; i < dv.Count; i++)
					{
						DataRow dRow = dv[i].Row;
						string ratingString = dRow[ratings.FIELD_RATINGNAME].ToString().Trim();
						// Each item is paired with i, its position in the sorted view. Existing
						// items are not cleared here.
						comboBox.Items.Add(new ComboBoxExItemView(ratingString, i));
						int rID = System.Convert.ToInt32(dRow[ratings.FIELD_RATINGID].ToString());
						if(rID == ratingID)
						{
							// Selects the item just added. For example, if the box starts empty
							// and the third row matches ratingID, SelectedIndex becomes 2. With no
							// match, the selection is left as it was.
							comboBox.SelectedIndex = comboBox.Items.Count - 1;
						}
					}
				}
				dv = null;
			}
			this.isDirty = savedDirty;
			ratings = null;
			cff = null;
		}

		public virtual void LoadProjectRatingComboBox()
		{
		}

		public virtual void LoadProjectSizeComboBox()
		{
		}

		public virtual void SetCategoryItemsData()
		{
		}

		public virtual void SetKeywordsData()
		{
		}

		public virtual void TakeInSavedData()
		{
		}

		public virtual void TakeInSavedKeywords()
		{
		}

		/// <summary>
		/// After a reload of the category list: the record's links are read anew, and each category the user
		/// has not ticked or unticked (ticked as the links the form had loaded have it) takes the link as
		/// stored, so one another chart stored or took away shows and the form's Save keeps it; a tick the
		/// user changed and has not saved stays.
		/// </summary>
		public virtual void TakeInSavedCategoryItems(DataTable loadedLinksDataTable)
		{
			// SetItemChecked fires ItemCheck, which would mark the form dirty, so the flag is
			// saved and restored. The caller must pass the links table from before this call,
			// because the next line replaces the controller's copy with a freshly read one.
			bool wasDirty = IsDirty;
			CategoryItems categoryItems = new CategoryItems();
			addEditFormController.moduleItemCategoryItemsDataTable = new ModuleItemCategoryItems().LoadByModuleItem(currentModuleID, currentID);

			for(int i = 0; i < checkedListBoxProjectCategoryItems.Items.Count; i++)
			{
				// Matches rows by display text; list entries with no matching category row are
				// left untouched.
				DataRow categoryItemRow = categoryItems.Find(addEditFormController.categoryItemsDataTable, checkedListBoxProjectCategoryItems.Items[i].ToString());
				if(categoryItemRow != null)
				{
					string categoryItemID = categoryItemRow[categoryItems.FIELD_CATEGORYITEMID].ToString();
					// A tick equal to the old link state means the user did not touch it. For
					// example, ticked with an old live link becomes unticked if the fresh read no
					// longer has that link, while ticked with no old link stays ticked.
					if(checkedListBoxProjectCategoryItems.GetItemChecked(i) == IsLinked(loadedLinksDataTable, categoryItemID))
					{
						checkedListBoxProjectCategoryItems.SetItemChecked(i, IsLinked(addEditFormController.moduleItemCategoryItemsDataTable, categoryItemID));
					}
				}
			}

			categoryItems = null;
			IsDirty = wasDirty;
		}

		/// <summary>
		/// True when the links hold a live one to the category item.
		/// </summary>
		private bool IsLinked(DataTable linksDataTable, string categoryItemID)
		{
			// Returns false for a null table. Every row is scanned, and any one non-deleted row
			// with the ID gives true. IDs are compared as text, so "12" matches only "12".
			bool isLinked = false;
			ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();

			if(linksDataTable != null)
			{
				foreach(DataRow linkRow in linksDataTable.Rows)
				{
					// Convert.ToBoolean on a string accepts only "True" or "False", ignoring case;
					// other text throws FormatException.
					if((linkRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString() == categoryItemID)
						&& !Convert.ToBoolean(linkRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString()))
					{
						isLinked = true;
					}
				}
			}

			moduleItemCategoryItems = null;

			return isLinked;
		}

		public virtual void ClearListBox(ListBox listBox)
		{
			if(addEditFormController != null)
			{
				addEditFormController.ClearListBox(listBox);
			}
		}

		/// <summary>
		/// Hands the view's table to the controller first, so the controller loads from the view's
		/// copy, even if that copy is null.
		/// </summary>
		public virtual void LoadCategoryItemListBox(ListBox listBox, int categoryID)
		{
			if(addEditFormController != null)
			{
				addEditFormController.categoryItemsDataTable = this.categoryItemsDataTable;
				addEditFormController.LoadCategoryItemListBox(listBox, categoryID);
			}
		}
		
		public virtual void LoadKeywordListBox(ListBox listBox)
		{
			if(addEditFormController != null)
			{
				addEditFormController.LoadKeywordListBox(listBox);
			}
		}
		
		/// <summary>
		/// Replaces the controller's keyword table with the given one before loading, so later
		/// parameterless loads also use it.
		/// </summary>
		public virtual void LoadKeywordListBox(ListBox listBox, DataTable keywordsDataTable)
		{
			if(addEditFormController != null)
			{
				addEditFormController.keywordsDataTable = keywordsDataTable;
				addEditFormController.LoadKeywordListBox(listBox);
			}
		}

		public virtual bool validateForm()
		{
			bool retVal = true;
			return retVal;
		}
		
		public virtual void UpdatePicture(string embeddedImage, string imageFileName)
		{
		}

		/// <summary>
		/// Opens the picture form modeless and owned by mdiParent. The arguments are passed file
		/// name first, unlike UpdatePicture's order.
		/// </summary>
		public void OpenPictureForm(string imageFileName, string embeddedImage)
		{
			PictureForm picForm = new PictureForm(imageFileName, embeddedImage, this.mdiParent, this.currentModule);
			picForm.Show(this.mdiParent);
			picForm = null;
		}

		
		/// <summary>
		/// The base returns false, so saving succeeds only through an override.
		/// </summary>
		public virtual bool Save()
		{
			bool retVal = false;
			return retVal;
		}
		
		/// <summary>
		/// Pins the panel to the top-left corner of its container.
		/// </summary>
		public void SetLocation()
		{
			this.Location = new System.Drawing.Point(0, 0);
		}

		/// <summary>
		/// Shows an OK-only message box owned by this panel and returns the button chosen.
		/// </summary>
		public DialogResult DisplayMessage(string message, string caption)
		{
			CommonFormFunctions cff = new CommonFormFunctions();
			DialogResult dr = cff.MsgBox(this, message, caption, MessageBoxButtons.OK);
			cff = null;
			return dr;
		}

		public virtual bool ValidateRequiredFields()
		{
			bool retVal = true;
			return retVal;
		}
		
		public virtual void Print(object sender, System.Drawing.Printing.PrintPageEventArgs e, PageSetupDialog pageSetupDialog, PrintPreviewDialog printPreviewDialog, PrintDialog printDialog, PrinterSettings printerSettings)
		{
		}
		public virtual void setHeaderInfo()
		{
		}

		public virtual void setPageDataInfo()
		{
		}

		/// <summary>
		/// Falls back to the generic prompt when there is no controller or no name box. Otherwise
		/// the controller builds the text from the current name.
		/// </summary>
		public virtual string GetDeleteMessage()
		{
			string retVal = "Are you sure you want to delete this item?";
			if(addEditFormController != null)
			{
				if(this.textBoxName != null)
				{
					retVal = addEditFormController.GetDeleteMessage(this.textBoxName.Text);
				}
			}
			return retVal;
		}
		
		/// <summary>
		/// Passes the current dirty flag so the controller can enable or disable menu items to
		/// match.
		/// </summary>
		public virtual void EnableMenuItems()
		{

			if(addEditFormController != null)
			{
				addEditFormController.EnableMenuItems(isDirty);
			}
		}



		/// <summary>
		/// Returns 0 when there is no controller.
		/// </summary>
		public int GetCategoryID(string categoryName)
		{
			int retVal = 0;
			if(addEditFormController != null)
			{
				retVal = addEditFormController.GetCategoryID(categoryName);
			}
			return retVal;
		}

		/// <summary>
		/// Looks up the category ID for the literal name "Projects" and opens the add dialog
		/// modally over mdiParent. The dialog's fields are read inside the using block, before it
		/// is disposed.
		/// </summary>
		public DialogResult OpenCategoryItemAddEditItemViewForm(CheckedListBox categoryItemsCheckedListBox)
		{
			DialogResult retVal;
			int categoryID = 0;
			if(addEditFormController != null)
			{
				categoryID = addEditFormController.GetCategoryID("Projects");
			}
			if(categoryItemAddEditItemView != null)
			{
				categoryItemAddEditItemView = null;
			}
			using (categoryItemAddEditItemView = new CategoryItemAddEditItemView("Add", categoryID, this.mdiParent, this.currentModule))
			{
				
				categoryItemAddEditItemView.ShowDialog(this.mdiParent);
				retVal = categoryItemAddEditItemView.DialogResult;
				// The dialog result is returned even when the controller's save fails. Only a
				// successful save adds the name to the list, unticked, and refreshes the module's
				// available panel.
				if(retVal == DialogResult.OK)
				{
					string parentString = "";
					if(categoryItemAddEditItemView.comboBoxParent.SelectedItem != null)
					{
						parentString = categoryItemAddEditItemView.comboBoxParent.SelectedItem.ToString();
					}
					string nameString = categoryItemAddEditItemView.textBoxName.Text;
					string descriptionString = categoryItemAddEditItemView.textBoxDescription.Text;
					string imageFileName = categoryItemAddEditItemView.labelImageFileName.Text;
					string embeddedImage = categoryItemAddEditItemView.labelEmbeddedImage.Text;
					
					bool saved = false;
					if(addEditFormController != null)
					{
						saved = addEditFormController.SaveCategoryItem(parentString, nameString, descriptionString, imageFileName, embeddedImage);
					}
					if(saved == true)
					{
						categoryItemsCheckedListBox.Items.Add(nameString);
						if(this.currentModule != null)
						{
							currentModule.UpdateAvailablePanel();
						}
					}
				}
				// Nulling the field does not stop disposal, because using keeps its own reference
				// to the dialog.
				categoryItemAddEditItemView = null;
			}
			categoryItemAddEditItemView = null;
			return retVal;
		}

		/// <summary>
		/// Works like the category version but passes currentModuleID to the dialog, and on a
		/// successful save only adds the name, unticked, to the list.
		/// </summary>
		public DialogResult OpenKeywordAddEditItemViewForm(CheckedListBox keywordsCheckedListBox)
		{
			DialogResult retVal;
			if(keywordAddEditItemView != null)
			{
				keywordAddEditItemView = null;
			}
			using (keywordAddEditItemView = new KeywordAddEditItemView("Add", currentModuleID, this.mdiParent, this.currentModule))
			{
				
				keywordAddEditItemView.ShowDialog(this.mdiParent);
				retVal = keywordAddEditItemView.DialogResult;
				if(retVal == DialogResult.OK)
				{
					string nameString = keywordAddEditItemView.textBoxName.Text;
					bool saved = false;
					if(addEditFormController != null)
					{
						saved = addEditFormController.SaveKeyword(nameString);
					}
					if(saved == true)
					{
						keywordsCheckedListBox.Items.Add(nameString);
					}
				}
			}
			keywordAddEditItemView = null;
			return retVal;
		}

		
		/// <summary>
		/// Tries Int32 first and then Decimal, both parsed under the current culture. For example,
		/// "12.5" fails as an integer but parses as a decimal, so the result is true. "99999999999"
		/// overflows Int32 but fits Decimal, so it is also true. "abc" fails both and returns
		/// false.
		/// </summary>
		public bool IsNumber(string numberText)
		{
			try
			{
				// A null string converts to 0 without an exception, so null counts as a number.
				int retVal = System.Convert.ToInt32(numberText);
				return true;
			}
			catch
			{
				try
				{
					decimal retVal = System.Convert.ToDecimal(numberText);
					return true;
				}
				catch
				{
					return false;
				}
			}
		}
		#endregion		
	}
}
