/*
 * A dialog for picking one project from a list box to link to a keyword, with the selected
 * project's image shown beside the list. Each constructor stores the mode, ids, host form and
 * module and builds a matching controller; on Load that controller fills the list and the form
 * lays out and focuses its controls. Choosing an item looks the project up by its displayed name
 * in projectsDataTable, which SetData loads when no row was passed in, and loads its image file.
 * ValidateForm accepts the dialog only when a project is selected.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditItemView
{
	/// <summary>
	/// Add/edit view that links a project to a keyword.
	/// </summary>
	public class KeywordProjectAddEditItemView: IAddEditItemView
	{
		#region Module Properties
		/// <summary>
		/// Passed to errorLogger as the source name of every error this form logs.
		/// </summary>
		private const string MODULENAME = "KeywordProjectAddEditItemView.cs";
		#endregion

		#region Constructors

		/// <summary>
		/// The keyword id doubles as parentID here. The mode check ignores case, and any value
		/// other than "add" selects Edit mode.
		/// </summary>
		public KeywordProjectAddEditItemView(System.Data.DataRow datarow, string mode, int currentkeywordid, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();
			currentDataRow = datarow;
			parentID = currentkeywordid;
			mdiParent = mdiparent;
			if (mode.ToLower() == "add")
			{
				currentMode = Mode.Add;
			}
			else
			{
				currentMode = Mode.Edit;
			}
			currentModule = currentmodule;
			addEditItemController = new zalteRex.Controllers.AddEditItemController.KeywordProjectAddEditItemController
				(datarow, mode, currentkeywordid, mdiparent, currentModule);
		}

		/// <summary>
		/// Unlike the first overload, parentID comes from its own argument; the keyword id is only
		/// forwarded to the controller.
		/// </summary>
		public KeywordProjectAddEditItemView(System.Data.DataRow datarow, string mode, int currentkeywordid, int parentid, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();
			currentDataRow = datarow;
			this.parentID = parentid;
			this.mdiParent = mdiparent;
			if (mode.ToLower() == "add")
			{
				this.currentMode = Mode.Add;
			}
			else
			{
				this.currentMode = Mode.Edit;
			}
			this.currentModule = currentmodule;
			this.addEditItemController = new zalteRex.Controllers.AddEditItemController.KeywordProjectAddEditItemController
				(datarow, mode, currentkeywordid, parentid, mdiparent, currentModule);
		}

		/// <summary>
		/// No data row is given, so currentDataRow is not assigned here and SetData takes its
		/// load-by-keyword branch if the field is still null.
		/// </summary>
		public KeywordProjectAddEditItemView(string mode, int currentkeywordid, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();
			parentID = currentkeywordid;
			mdiParent = mdiparent;
			if (mode.ToLower() == "add")
			{
				currentMode = Mode.Add;
			}
			else
			{
				currentMode = Mode.Edit;
			}
			currentModule = currentmodule;
			addEditItemController = new zalteRex.Controllers.AddEditItemController.KeywordProjectAddEditItemController
				(mode, currentkeywordid, mdiparent, currentModule);
		}

		public KeywordProjectAddEditItemView(string mode, int currentkeywordid, int parentid, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();
			parentID = parentid;
			mdiParent = mdiparent;
			if (mode.ToLower() == "add")
			{
				currentMode = Mode.Add;
			}
			else
			{
				currentMode = Mode.Edit;
			}
			currentModule = currentmodule;
			addEditItemController = new zalteRex.Controllers.AddEditItemController.KeywordProjectAddEditItemController
				(mode, currentkeywordid, parentid, mdiparent, currentModule);
		}

		/// <summary>
		/// This is the only constructor that sets currentKeywordID. It does so through the
		/// controller, so the controller must be created first.
		/// </summary>
		public KeywordProjectAddEditItemView(string mode, int currentkeywordid, string name, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();
			parentID = currentkeywordid;
			mdiParent = mdiparent;
			if (mode.ToLower() == "add")
			{
				currentMode = Mode.Add;
			}
			else
			{
				currentMode = Mode.Edit;
			}
			currentModule = currentmodule;
			addEditItemController = new zalteRex.Controllers.AddEditItemController.KeywordProjectAddEditItemController
				(mode, currentkeywordid, name, mdiparent, currentModule);
			currentKeywordID = addEditItemController.GetKeywordID(name);
		}

		/// <summary>
		/// Only the module and controller are set; parentID, mdiParent and currentMode are not
		/// assigned by this overload.
		/// </summary>
		public KeywordProjectAddEditItemView(string mode, int currentkeywordid, int parentid, string name, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();

			currentModule = currentmodule;
			addEditItemController = new zalteRex.Controllers.AddEditItemController.KeywordProjectAddEditItemController
				(mode, currentkeywordid, parentid, name, mdiparent, currentModule);
		}

		public KeywordProjectAddEditItemView(string mode, int currentkeywordid, int parentid, string name, 
			string description, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();

			currentModule = currentmodule;
			addEditItemController = new zalteRex.Controllers.AddEditItemController.KeywordProjectAddEditItemController
				(mode, currentkeywordid, parentid, name, description, mdiparent, currentModule);
				
			// This form's InitializeComponent never creates these text boxes, so the null checks
			// keep the assignments from throwing.
			if (textBoxName != null)
			{
				textBoxName.Text = name;
			}
			if (textBoxDescription != null)
			{
				textBoxDescription.Text = description;
			}
		}
		#endregion 
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		public override void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(KeywordProjectAddEditItemView));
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
			this.labelProjectRequired.ForeColor = System.Drawing.Color.Red;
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
			this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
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
			// KeywordProjectAddEditItemView
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(406, 172);
			this.Controls.Add(this.labelProjectRequired);
			this.Controls.Add(this.labelProject);
			this.Controls.Add(this.listBoxProjects);
			this.Controls.Add(this.pictureBox);
			this.Controls.Add(this.labelRequiredText);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "KeywordProjectAddEditItemView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Project";
			this.Load += new System.EventHandler(this.AddEditItemView_Load);
			this.Activated += new System.EventHandler(this.AddEditItemView_Activated);
			this.Resize += new System.EventHandler(this.AddEditItemView_Resize);
			this.ResumeLayout(false);

		}
		#endregion
		#region Event Handlers
		/// <summary>
		/// Process AddEditItemView_Load event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void AddEditItemView_Load(object sender, System.EventArgs e)
		{
			// Any exception during loading is logged and swallowed, so the form still opens.
			try
			{
				bool bret = false;
				if (addEditItemController != null)
				{
					// The list must be filled before focus and layout are applied, and without a
					// controller it stays empty.
					addEditItemController.LoadProjectsListBox(listBoxProjects);
				}
				bret = this.SetText("Project");
				SetLocation();
				listBoxProjects.Focus();
				// Calling the resize handler directly applies the computed layout once before the
				// form is first shown.
				AddEditItemView_Resize(sender, e);
				SetFirstFocus();
			}
			catch (Exception ex)
			{
				errorLogger.LogError(MODULENAME, "AddEditItemView_Load()", ex.Message, ex.StackTrace, ex);
			}
		}

		/// <summary>
		/// Process AddEditItemView_Resize event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void AddEditItemView_Resize(object sender, System.EventArgs e)
		{
			// Buttons keep their default 75 by 23 size. In a 406 by 172 client with margin 8,
			// Cancel lands at Left 406 - 8 - 75 = 323 and Top 172 - 8 - 23 = 141, and OK at Left
			// 323 - 8 - 75 = 240.
			this.buttonCancel.Left = this.ClientSize.Width - margin - buttonCancel.Width;
			this.buttonCancel.Top = this.ClientSize.Height - margin - buttonCancel.Height;
			this.buttonOK.Left = this.buttonCancel.Left - margin - buttonOK.Width;
			this.buttonOK.Top = this.buttonCancel.Top;
			if (this.buttonPicture != null)
			{
				this.buttonPicture.Left = this.buttonOK.Left - margin - buttonOK.Width;
				this.buttonPicture.Top = this.ClientSize.Height - margin - buttonPicture.Height;
			}
			// The list is placed one margin from the left form edge.
			this.listBoxProjects.Left = margin;
			this.listBoxProjects.Top = margin;
			// Half of the width left after the list's left offset and two margins. With a 406-wide
			// client, margin 8 and Left 8, the result is (406 - 16 - 8) / 2 = 191.
			this.listBoxProjects.Width = (this.ClientSize.Width - (margin * 2) - this.listBoxProjects.Left)/2;
			// The list stops one margin above the buttons: 141 - 8 - 8 = 125 high in the default
			// client.
			this.listBoxProjects.Height = this.buttonOK.Top - margin - this.listBoxProjects.Top;
			this.pictureBox.Top = this.listBoxProjects.Top;
			// The picture fills the space right of the list: Left 8 + 191 + 8 = 207, Width 406 - 8
			// - 207 = 191, Height 172 - 8 - 8 = 156.
			this.pictureBox.Left = this.listBoxProjects.Left + this.listBoxProjects.Width + margin;
			this.pictureBox.Width = this.ClientSize.Width - margin - this.pictureBox.Left;
			this.pictureBox.Height = this.ClientSize.Height - margin - this.pictureBox.Top;
		}

		/// <summary>
		/// Process listBox_SelectedIndexChanged event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void listBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listBoxProjects != null)
			{
				if (listBoxProjects.SelectedItem != null)
				{
					// The old image is detached before it is disposed, so the picture box never
					// paints a disposed image. Disposing it also releases the file lock that
					// Image.FromFile holds.
					System.Drawing.Image oldimage = this.pictureBox.Image;
					this.pictureBox.Image = null;
					if (oldimage != null)
					{
						oldimage.Dispose();
					}
					zalteRex.SystemUserDAO.Projects projects = new zalteRex.SystemUserDAO.Projects();
					string projectname = listBoxProjects.SelectedItem.ToString();
					// Rows are matched by the displayed project name. If none matches, currentID
					// keeps its previous value, the file name stays empty and the picture box
					// stays cleared.
					System.Data.DataRow datarow = projects.Find(this.projectsDataTable, projectname);
					string filename = "";
					string embeddedimage = "";
					if (datarow != null)
					{
						currentID = System.Convert.ToInt32(datarow[projects.FIELD_PROJECTID].ToString());
						filename = datarow[projects.FIELD_PROJECTIMAGEFILENAME].ToString();
						embeddedimage = datarow[projects.FIELD_PROJECTEMBEDDEDIMAGE].ToString();
					}
					string programpath = "";
					System.Drawing.Image image = null;
					if (filename != "")
					{
						// File names starting with "/" are treated as relative to the program
						// directory; any other name is passed to Image.FromFile unchanged.
						if (filename.StartsWith("/"))
						{
							if (addEditItemController != null)
							{
								programpath = addEditItemController.GetProgramDirectory();
							}
						}
						// Image.FromFile throws if the file is missing or is not an image; the
						// error is logged and the picture box stays empty.
						try
						{
							image = System.Drawing.Image.FromFile(programpath + filename);
						}
						catch (Exception ex)
						{
							errorLogger.LogError(MODULENAME, "listBox_SelectedIndexChanged()", ex.Message, ex.StackTrace, ex);
							image = null;
						}
					}
					if (image != null)
					{
						this.pictureBox.Image = image;
					}
					projects = null;
				}
			}
		}
		#endregion
		#region Methods
		/// <summary>
		/// Sets the datarow values 
		/// </summary>
		/// <returns>true if successful, false if validation fails</returns>
		public override bool SetData()
		{
			// Always returns true. Without a row it loads the projects for currentKeywordID and
			// adopts the first row, if any, as the current row. With a row it reads the id and
			// name and selects the list item with that name.
			bool bret = true;

			zalteRex.SystemUserDAO.Projects projects = new zalteRex.SystemUserDAO.Projects();
			if (currentDataRow == null)
			{
				// This is the only place the table is filled, and the selection handler looks
				// project names up in it.
				this.projectsDataTable = projects.Load(currentKeywordID);
				if (this.projectsDataTable != null)
				{
					if (this.projectsDataTable.Rows.Count > 0)
					{
						this.currentDataRow = this.projectsDataTable.Rows[0];
					}
				}
			}
			else
			{
				currentProjectID = System.Convert.ToInt32(currentDataRow[projects.FIELD_PROJECTID].ToString());
				currentProjectName = currentDataRow[projects.FIELD_PROJECTNAME].ToString();
				// The name string is only selected if the list holds an item equal to it. Changing
				// the selection raises SelectedIndexChanged, which loads the project's image.
				listBoxProjects.SelectedItem = currentProjectName;
			}
			projects = null;

			return bret;
		}
		/// <summary>
		/// Validates the form inputs
		/// </summary>
		/// <returns>true if successful, false if validation fails</returns>
		public override bool ValidateForm()
		{
			// If the list box is null, the method returns false without showing a message.
			bool bret = false;
			string msg = "";

			easySuite.Controllers.CommonFunctions.CommonFormFunctions comFormControl = new easySuite.Controllers.CommonFunctions.CommonFormFunctions();

			//Validating Project selection
			if (listBoxProjects != null)
			{
				if (listBoxProjects.SelectedIndex == -1)
				{
					bret = false;
					msg = "You must select a project.";
					listBoxProjects.Focus();
				}
				else
				{
					bret = true;
				}
			}
			if (msg != "")
			{
				// Only a missing selection sets a message, so the box appears only in that case.
				comFormControl.MsgBox(this, msg, "", MessageBoxButtons.OK);
			}
			comFormControl = null;
			return bret;
		}
		#endregion
	}
}
