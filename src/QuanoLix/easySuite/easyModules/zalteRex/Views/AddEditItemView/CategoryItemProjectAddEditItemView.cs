/*
 * Shows a dialog for choosing one project from a list, previewing its picture and checking that a
 * choice was made. Each constructor stores the parent, mode, module and an optional data row, then
 * hands the same arguments to a CategoryItemProjectAddEditItemController. On Load, the controller
 * fills the list box and the first entry is selected, which runs the selection handler to set
 * currentID and show that project's picture. SetData then finds the edited project's row, loading
 * projectsDataTable if needed, and reselects its name. ValidateForm accepts the form only when an
 * entry is selected.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditItemView
{
	public class CategoryItemProjectAddEditItemView:
		IAddEditItemView
    {
        #region Constants

        /// <summary>
        /// Passed to the error logger so that logged failures name this source.
        /// </summary>
        private const string MODULENAME = "CategoryItemProjectAddEditItemView.cs";

        #endregion

		#region Constructors and Destructors

		/// <summary>
		/// Mode is compared with "add" ignoring case, so "ADD" gives Add while "edit" or any other
		/// text gives Edit. Mode must not be null, because ToLower is called on it. In this
		/// overload the category id also becomes parentID.
		/// </summary>
		public CategoryItemProjectAddEditItemView (DataRow datarow, string mode, int currentcategoryid, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();

			currentDataRow = datarow;
			parentID = currentcategoryid;
			mdiParent = mdiparent;
			if(mode.ToLower() == "add") currentMode = Mode.Add;
			else currentMode = Mode.Edit;
			currentModule = currentmodule;
			this.addEditItemController = new Controllers.AddEditItemController.CategoryItemProjectAddEditItemController(datarow, mode, currentcategoryid, mdiparent, this.currentModule);
		}

		public CategoryItemProjectAddEditItemView(
			DataRow datarow, string mode, int currentcategoryid, int parentid, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();

			currentDataRow = datarow;
			this.parentID = parentid;
			this.mdiParent = mdiparent;
			if(mode.ToLower() == "add")
			{
				currentMode = IAddEditItemView.Mode.Add;
			}
			else
			{
				currentMode = IAddEditItemView.Mode.Edit;
			}
			this.currentModule = currentmodule;
			this.addEditItemController = new Controllers.AddEditItemController.CategoryItemProjectAddEditItemController(datarow, mode, currentcategoryid, parentid, mdiparent, this.currentModule);
		}

		/// <summary>
		/// This overload takes no data row, so SetData has to locate the project through
		/// currentProjectID.
		/// </summary>
		public CategoryItemProjectAddEditItemView(string mode, int currentcategoryid, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();

			parentID = currentcategoryid;
			mdiParent = mdiparent;
			if(mode.ToLower() == "add") currentMode = Mode.Add;
			else currentMode = Mode.Edit;
			this.currentModule = currentmodule;
			this.addEditItemController = new Controllers.AddEditItemController.CategoryItemProjectAddEditItemController(mode, currentcategoryid, mdiparent, this.currentModule);
		}

		public CategoryItemProjectAddEditItemView(string mode, int currentcategoryid, int parentid, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();

			this.parentID = parentid;
			this.mdiParent = mdiparent;
			if(mode.ToLower() == "add")
			{
				currentMode = IAddEditItemView.Mode.Add;
			}
			else
			{
				currentMode = IAddEditItemView.Mode.Edit;
			}
			this.currentModule = currentmodule;
			this.addEditItemController = new Controllers.AddEditItemController.CategoryItemProjectAddEditItemController(mode, currentcategoryid, parentid, mdiparent, this.currentModule);
		}

		public CategoryItemProjectAddEditItemView(string mode, int currentcategoryid, string name, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();

			parentID = currentcategoryid;
			mdiParent = mdiparent;
			if(mode.ToLower() == "add") currentMode = Mode.Add;
			else currentMode = Mode.Edit;
			this.currentModule = currentmodule;
			this.addEditItemController = new Controllers.AddEditItemController.CategoryItemProjectAddEditItemController(mode, currentcategoryid, name, mdiparent, this.currentModule);
			// The name is turned into an id by the controller, so this line must stay after the
			// controller is created.
			this.currentCategoryItemID = this.addEditItemController.GetCategoryItemID(name);
		}

		public CategoryItemProjectAddEditItemView(string mode, int currentcategoryid, int parentid, string name, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();

			// Sets the parent, the mode, the module and the controller.
			this.parentID = parentid;
			this.mdiParent = mdiparent;
			if(mode.ToLower() == "add") currentMode = Mode.Add;
			else currentMode = Mode.Edit;
			this.currentModule = currentmodule;
			this.addEditItemController = new Controllers.AddEditItemController.CategoryItemProjectAddEditItemController(mode, currentcategoryid, parentid, name, mdiparent, this.currentModule);
		}

		public CategoryItemProjectAddEditItemView(string mode, int currentcategoryid, int parentid, string name, string description, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();

			this.parentID = parentid;
			this.mdiParent = mdiparent;
			if(mode.ToLower() == "add") currentMode = Mode.Add;
			else currentMode = Mode.Edit;
			this.currentModule = currentmodule;
			this.addEditItemController = new Controllers.AddEditItemController.CategoryItemProjectAddEditItemController(mode, currentcategoryid, parentid, name, description, mdiparent, currentModule);
			// The boxes are filled only if they exist, and this form's InitializeComponent creates
			// neither of them.
			if(textBoxName != null)
			{
				textBoxName.Text = name;
			}
			if(textBoxDescription != null)
			{
				textBoxDescription.Text = description;
			}
		}

		/// <summary>
		/// Unlike the other overloads, this one fills currentID and currentParentID rather than
		/// parentID. It copies the module's id only when a module is given, and the controller
		/// receives currentparentid as its category id.
		/// </summary>
		public CategoryItemProjectAddEditItemView(
			int currentid, string mode, int currentparentid, Form mdiparent, easyModule currentmodule, DataRow currentdatarow)
		{
			InitializeComponent();

			currentID = currentid;
			currentParentID = currentparentid;
			mdiParent = mdiparent;
			if(mode.ToLower() == "add") currentMode = Mode.Add;
			else currentMode = Mode.Edit;
			this.currentModule = currentmodule;
			if(currentmodule != null)
			{
				this.currentModuleID = currentmodule.currentModuleID;
			}
			currentDataRow = currentdatarow;

			this.addEditItemController = new Controllers.AddEditItemController.CategoryItemProjectAddEditItemController(this.currentDataRow, mode, currentparentid, mdiparent, currentmodule);
		}
		#endregion

		#region Windows Forms Designer Generated Code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		public override void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CategoryItemProjectAddEditItemView));
			this.labelProjectRequired = new System.Windows.Forms.Label();
			this.labelProject = new System.Windows.Forms.Label();
			this.listBoxProjects = new System.Windows.Forms.ListBox();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.labelRequiredText = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelProjectRequired
			// 
			this.labelProjectRequired.Location = new System.Drawing.Point(2, 10);
			this.labelProjectRequired.Name = "labelProjectRequired";
			this.labelProjectRequired.Size = new System.Drawing.Size(6, 17);
			this.labelProjectRequired.TabIndex = 0;
			this.labelProjectRequired.Text = "*";
			this.labelProjectRequired.ForeColor = Color.Red;
			this.labelProjectRequired.Visible = true;
			// 
			// labelProject
			// 
			this.labelProject.Location = new System.Drawing.Point(8, 10);
			this.labelProject.Name = "labelProject";
			this.labelProject.Size = new System.Drawing.Size(80, 17);
			this.labelProject.TabIndex = 0;
			this.labelProject.Text = "Project:";
			this.labelProject.Visible = true;
			// 
			// listBoxProjects
			// 
			this.listBoxProjects.ItemHeight = 13;
			this.listBoxProjects.Location = new System.Drawing.Point(8, 39);
			this.listBoxProjects.Name = "listBoxProjects";
			this.listBoxProjects.Size = new System.Drawing.Size(240, 130);
			this.listBoxProjects.TabIndex = 3;
			this.listBoxProjects.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
			this.listBoxProjects.Visible = true;
			// 
			// pictureBox
			// 
			this.pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox.Location = new System.Drawing.Point(340, 10);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(130, 130);
			this.pictureBox.TabIndex = 3;
			this.pictureBox.Visible = true;
			// 
			// labelRequiredText
			// 
			this.labelRequiredText.Location = new System.Drawing.Point(340, 10);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new System.Drawing.Size(130, 130);
			this.labelRequiredText.TabIndex = 6;
			this.labelRequiredText.Text = "* Required Field";
			this.labelRequiredText.ForeColor = Color.Red;
			this.labelRequiredText.Visible = true;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(176, 141);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 6;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(256, 141);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// CategoryItemProjectAddEditItemView
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(500, 500);
			this.Controls.Add(this.labelProjectRequired);
			this.Controls.Add(this.labelProject);
			this.Controls.Add(this.listBoxProjects);
			this.Controls.Add(this.pictureBox);
			this.Controls.Add(this.labelRequiredText);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "CategoryItemProjectAddEditItemView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Project";
			this.Load += new System.EventHandler(this.AddEditItemView_Load);
			this.Activated += new System.EventHandler(this.AddEditItemView_Activated);
			this.Resize += new System.EventHandler(this.AddEditItemView_Resize);
			this.ResumeLayout(false);
		}
		#endregion

		#region Overriden Methods
		/// <summary>
		/// Selecting index 0 fires listBox_SelectedIndexChanged at once, so the first project's
		/// picture appears before SetData may move the selection to the edited project. Any
		/// exception is logged under this file's name and swallowed, which leaves the dialog open
		/// in whatever state it reached.
		/// </summary>
		public override void AddEditItemView_Load(object sender, System.EventArgs e)
		{
			try
			{
				bool blnReturnValue = false;
				if(this.addEditItemController != null)
				{
					this.addEditItemController.LoadProjectsListBox(this.listBoxProjects);
					if(listBoxProjects != null)
					{
						// An empty list leaves the selection at -1, which ValidateForm later
						// rejects.
						if(listBoxProjects.Items.Count > 0)
						{
							listBoxProjects.SelectedIndex = 0;
						}
					}
				}
				// load any UI objects for this form
				blnReturnValue = SetText("Project");
				SetLocation();
				SetData();
				listBoxProjects.Focus();
				// Lays the controls out for the current client size now, instead of waiting for
				// the first Resize event.
				AddEditItemView_Resize(sender, e);

				// set first focus for the form
				SetFirstFocus();
			}
			catch(Exception err)
			{
				errorLogger.LogError(MODULENAME,"AddEditItemView_Load()", err.Message, err.StackTrace, err);
			}
		}

		/// <summary>
		/// Places the controls from the bottom-right corner upward: Cancel, then OK, then the list,
		/// the label and the picture box filling what remains at the top. Each line reads positions
		/// set above it, so reordering them uses stale values. For example, with margin 8 and 75x23
		/// buttons in a 500x500 client area, Cancel lands at (417, 469) and OK at (334, 469).
		/// </summary>
		public override void AddEditItemView_Resize(object sender, System.EventArgs e)
		{
			// "Esc" cancel button 
			buttonCancel.Left = this.ClientSize.Width - margin - buttonCancel.Width;
			buttonCancel.Top = this.ClientSize.Height - margin - buttonCancel.Height;

			// OK button 
			buttonOK.Left = buttonCancel.Left - margin - buttonOK.Width;
			buttonOK.Top = buttonCancel.Top;

			// "Required Field" Text Label
			labelRequiredText.Left = margin; 
			labelRequiredText.Top = buttonOK.Top;

			// "Projects" List box
			listBoxProjects.Left = margin; 
			listBoxProjects.Top = buttonOK.Top - margin - listBoxProjects.Height;
			listBoxProjects.Width = this.ClientSize.Width - margin - listBoxProjects.Left;
			// "Project" required marker
			labelProjectRequired.Left = margin;
			labelProjectRequired.Top = listBoxProjects.Top - margin - labelProjectRequired.Height;

			// "Project" Label
			labelProject.Left = labelProjectRequired.Left + labelProjectRequired.Width + margin;
			labelProject.Top = labelProjectRequired.Top;

			// "picturebox" background object
			pictureBox.Top = margin;
			pictureBox.Left = margin;
			pictureBox.Width = this.ClientSize.Width - margin - pictureBox.Left;
			// The picture takes whatever height is left above the label, so it shrinks as the form
			// gets shorter.
			pictureBox.Height = labelProject.Top - margin - pictureBox.Top;
		}


		/// <summary>
		/// Finds the project row by matching the entry's display text in projectsDataTable, records
		/// its id in currentID and shows its picture. When no row matches, the box stays empty and
		/// currentID keeps its old value.
		/// </summary>
		public override void listBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(listBoxProjects != null)
			{
				// When the selection is cleared, the previous picture and currentID are left in
				// place.
				if(listBoxProjects.SelectedItem != null)
				{
					// Get Common Format Functions in the Common Level
					CommonFormatFunctions objCommonFormatFunctions = new CommonFormatFunctions();

					// Make the Image Box of the picture blank
					Image objOldImage = pictureBox.Image;
					pictureBox.Image = null;
					// The old image is detached before it is disposed, so the box never paints a
					// disposed image. Disposing it also releases the file that an Image.FromFile
					// image keeps open.
					if(objOldImage != null) objOldImage.Dispose();

					// Create our Projects Object
					Projects objProjects = new Projects();
					string strFind = listBoxProjects.SelectedItem.ToString();
					// Get the Project Data Row
					DataRow drProjectsRow = objProjects.Find(projectsDataTable, strFind);
			
					string strImageFileName = "";
					string strEncodedImage = "";
					if(drProjectsRow!= null)
					{
						// Set the current ID to the project's ID number
						this.currentID = Convert.ToInt32(drProjectsRow[objProjects.FIELD_PROJECTID].ToString());

						// Get the ImageFileName from the row
						strImageFileName = objCommonFormatFunctions.FormatStringForDisplay(drProjectsRow[objProjects.FIELD_PROJECTIMAGEFILENAME].ToString());

						// Get the Encoded Image from the row
						strEncodedImage = drProjectsRow[objProjects.FIELD_PROJECTEMBEDDEDIMAGE].ToString();
					}
					
					// Get the Picture and Set it in the picture box
					string strProgramDirectory = "";
					Image objImage = null;
					// An embedded image takes precedence; the file name is used only when the row
					// has no encoded image.
					if(string.IsNullOrEmpty(strEncodedImage) == false)
					{
						// Get Embedded Image from DataRow
						objImage = GetDecodedImage(strEncodedImage);
					}
					else if(string.IsNullOrEmpty(strImageFileName) == false)
					{
						// Get file picture
						// Check if file name has slash (our indexer)
						if(strImageFileName.StartsWith("/") == true)
						{
							// Attach Program Directory to the front of the image file
							if(this.addEditItemController != null)
							{
								// A leading slash marks a path under the program directory, so
								// "/images/a.png" gets the directory prepended. Other names are
								// used as given.
								strProgramDirectory = addEditItemController.GetProgramDirectory();
							}
						}
						// Use current controller to check if it exists in path specified, if it does then set it up for the image
						if(this.addEditItemController != null)
						{
							// Loading is skipped when the controller reports no such file, so a
							// missing picture leaves the box empty instead of throwing.
							if(addEditItemController.IsExistingFile(strProgramDirectory+strImageFileName) == true)
							{
								objImage = Image.FromFile(strProgramDirectory+strImageFileName);
							}
						}
					}

					// Check if the image is not null so we can let the user continue with the program
					if(objImage != null)
					{
						// Set the Image we got to the image box
						this.pictureBox.Image = objImage;
					}
					objProjects = null;
					objCommonFormatFunctions = null;
				}
			}
		}

		/// <summary>
		/// Always returns true. Without a data row, the projects table is loaded only if not loaded
		/// yet and is kept for the selection handler. The row is then found by currentProjectID,
		/// and when nothing matches the selection is left unchanged.
		/// </summary>
		public override bool SetData()
		{
			bool blnReturnValue = true;

			Projects objProjects = new Projects();
			if(this.currentDataRow == null)
			{
				if(this.projectsDataTable == null)
				{					
					// get the projects
					projectsDataTable = objProjects.Load();
				}
				if(this.projectsDataTable != null)
				{
					// Find out if we have a row with the current project ID.
					DataRow drRow = objProjects.Find(projectsDataTable, currentProjectID);
					if(drRow != null)
					{
						// Set the current data row to the found row
						currentDataRow = drRow;
					}
				}
			}
			// Set data from the current data row
			if(this.currentDataRow != null)
			{
				currentProjectID = Convert.ToInt32(currentDataRow[objProjects.FIELD_PROJECTID].ToString());
				currentProjectName = currentDataRow[objProjects.FIELD_PROJECTNAME].ToString();
				// Selects the entry equal to the project name; if this changes the index, the
				// selection handler shows that project's picture.
				listBoxProjects.SelectedItem = (object)currentProjectName;
			}
			objProjects = null;
			return blnReturnValue;
		}

		/// <summary>
		/// Returns true only when a project is selected. With no selection, it shows a message and
		/// moves focus to the list; if listBoxProjects is null, it returns false without a message.
		/// </summary>
		public override bool ValidateForm()
		{
			bool blnReturnValue = false;

			// Create a string to be filled with our error message
			string strErrMsg = "";

			// Create a Common Form Functions to send message boxes to the user
			CommonFormFunctions objCommonFormFunctions = new CommonFormFunctions();

			// Check if we don't have an erroneous selection
			if(listBoxProjects != null)
			{
				if(listBoxProjects.SelectedIndex == -1)
				{
					blnReturnValue = false;
					strErrMsg = "You must select a project.";
					listBoxProjects.Focus();
				}
				else
				{
					blnReturnValue = true;
				}
			}

			// Check if we have an error message so that we can let the user know what's wrong.
			if(!(strErrMsg == ""))
			{
				objCommonFormFunctions.MsgBox(this, strErrMsg, "", MessageBoxButtons.OK);
			}
			objCommonFormFunctions = null;

			return blnReturnValue;
		}
		#endregion
	}
}
