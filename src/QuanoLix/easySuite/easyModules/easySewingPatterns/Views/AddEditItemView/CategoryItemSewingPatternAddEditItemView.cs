/*
 * Dialog for picking a sewing pattern from a list and previewing its image, built on the shared
 * IAddEditItemView base whose fields (mode, data row, controller, margin) it fills in. Each
 * constructor builds the controls, records the given row, ids and mode, and creates a matching
 * CategoryItemSewPatternAddEditItemController. On Load the controller fills the list. SetData then
 * finds the current pattern and selects it by name, which fires listBox_SelectedIndexChanged; that
 * handler looks the name up in the cached pattern table and shows its embedded or file-based
 * picture. Resize keeps the list and picture side by side above the OK and Cancel buttons, and
 * ValidateForm requires a selection.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditItemView
{
	public class CategoryItemSewingPatternAddEditItemView : IAddEditItemView
	{
		#region Constants
		private const string MODULENAME = "CategoryItemSewingPatternAddEditItemView.cs";
		#endregion Constants

		#region Constructors
		/// <summary>
		/// Mode is matched case-insensitively: only "add" gives Mode.Add, and every other string,
		/// including an empty one, gives Mode.Edit. Here the category id also serves as parentID.
		/// </summary>
		public CategoryItemSewingPatternAddEditItemView(DataRow datarow, string mode, int currentcategoryid, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();
			currentDataRow = datarow;
			parentID = currentcategoryid;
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
			addEditItemController = new CategoryItemSewPatternAddEditItemController(datarow, mode, currentcategoryid, mdiparent, currentModule);
		}

		/// <summary>
		/// Same as the first overload, except that parentID comes from the separate parentid
		/// argument, which is also passed on to the controller.
		/// </summary>
		public CategoryItemSewingPatternAddEditItemView(DataRow datarow, string mode, int currentcategoryid, int parentid, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();
			currentDataRow = datarow;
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
			addEditItemController = new CategoryItemSewPatternAddEditItemController(datarow, mode, currentcategoryid, parentid, mdiparent, currentModule);
		}

		/// <summary>
		/// No data row is kept here, so SetData later looks the pattern up by
		/// currentSewingPatternID in the loaded table.
		/// </summary>
		public CategoryItemSewingPatternAddEditItemView(string mode, int currentcategoryid, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();
			parentID = currentcategoryid;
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
			addEditItemController = new CategoryItemSewPatternAddEditItemController(mode, currentcategoryid, mdiparent, currentModule);
		}

		public CategoryItemSewingPatternAddEditItemView(string mode, int currentcategoryid, int parentid, Form mdiparent, easyModule currentmodule)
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
			addEditItemController = new CategoryItemSewPatternAddEditItemController(mode, currentcategoryid, parentid, mdiparent, currentModule);
		}

		/// <summary>
		/// The item id is resolved from the name through the controller, so the controller has to
		/// be built before this lookup.
		/// </summary>
		public CategoryItemSewingPatternAddEditItemView(string mode, int currentcategoryid, string name, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();
			parentID = currentcategoryid;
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
			addEditItemController = new CategoryItemSewPatternAddEditItemController(mode, currentcategoryid, name, mdiparent, currentModule);
			currentCategoryItemID = addEditItemController.GetCategoryItemID(name);
		}

		public CategoryItemSewingPatternAddEditItemView(string mode, int currentcategoryid, int parentid, string name, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();
			currentModule = currentmodule;
			addEditItemController = new CategoryItemSewPatternAddEditItemController(mode, currentcategoryid, parentid, name, mdiparent, currentModule);
		}

		/// <summary>
		/// The null checks matter because InitializeComponent in this class creates no text boxes.
		/// </summary>
		public CategoryItemSewingPatternAddEditItemView(string mode, int currentcategoryid, int parentid, string name, string description, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();
			currentModule = currentmodule;
			addEditItemController = new CategoryItemSewPatternAddEditItemController(mode, currentcategoryid, parentid, name, description, mdiparent, currentModule);
			if (textBoxName != null)
			{
				textBoxName.Text = name;
			}
			if (textBoxDescription != null)
			{
				textBoxDescription.Text = description;
			}
		}

		/// <summary>
		/// The module id is copied only when a module is given, and the controller receives
		/// currentparentid as its category id.
		/// </summary>
		public CategoryItemSewingPatternAddEditItemView(int currentid, string mode, int currentparentid, Form mdiparent, easyModule currentmodule, DataRow currentdatarow)
		{
			InitializeComponent();
			currentID = currentid;
			currentParentID = currentparentid;
			mdiParent = mdiparent;
			currentModule = currentmodule;
			if (currentmodule != null)
			{
				currentModuleID = currentmodule.currentModuleID;
			}
			currentDataRow = currentdatarow;
			addEditItemController = new CategoryItemSewPatternAddEditItemController(currentDataRow, mode, currentparentid, mdiparent, currentmodule);
		}
		#endregion Constructors

		#region Methods
		#region Methods - InitializeComponent
		/// <summary>
		/// Creates the list, preview picture, labels and buttons at starting positions; the picture
		/// box and required-text label start at the same spot. AddEditItemView_Resize later places
		/// the list, picture and buttons. Load, Activated and Resize are wired here, so those
		/// handlers can only run after this call.
		/// </summary>
		public override void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CategoryItemSewingPatternAddEditItemView));
			labelSewingPatternRequired = new Label();
			labelSewingPattern = new Label();
			listBoxSewingPatterns = new ListBox();
			pictureBox = new PictureBox();
			labelRequiredText = new Label();
			buttonOK = new Button();
			buttonCancel = new Button();
			SuspendLayout();
			// 
			// labelSewingPatternRequired
			// 
			labelSewingPatternRequired.Location = new System.Drawing.Point(2, 10);
			labelSewingPatternRequired.Name = "labelSewingPatternRequired";
			labelSewingPatternRequired.Size = new System.Drawing.Size(6, 17);
			labelSewingPatternRequired.TabIndex = 0;
			labelSewingPatternRequired.Text = "*";
			labelSewingPatternRequired.ForeColor = System.Drawing.Color.Red;
			labelSewingPatternRequired.Visible = true;
			// 
			// labelSewingPattern
			// 
			labelSewingPattern.Location = new System.Drawing.Point(8, 10);
			labelSewingPattern.Name = "labelSewingPattern";
			labelSewingPattern.Size = new System.Drawing.Size(80, 17);
			labelSewingPattern.TabIndex = 0;
			labelSewingPattern.Text = "SewingPattern:";
			labelSewingPattern.Visible = true;
			// 
			// listBoxSewingPatterns
			// 
			listBoxSewingPatterns.ItemHeight = 13;
			listBoxSewingPatterns.Location = new System.Drawing.Point(8, 39);
			listBoxSewingPatterns.Name = "listBoxSewingPatterns";
			listBoxSewingPatterns.Size = new System.Drawing.Size(240, 130);
			listBoxSewingPatterns.TabIndex = 3;
			listBoxSewingPatterns.SelectedIndexChanged += new System.EventHandler(listBox_SelectedIndexChanged);
			listBoxSewingPatterns.Visible = true;
			// 
			// pictureBox
			// 
			pictureBox.BorderStyle = BorderStyle.Fixed3D;
			pictureBox.SizeMode = PictureBoxSizeMode.StretchImage; 
			pictureBox.Location = new System.Drawing.Point(340, 10);
			pictureBox.Name = "pictureBox";
			pictureBox.Size = new System.Drawing.Size(130, 130);
			pictureBox.TabIndex = 3;
			pictureBox.Visible = true;
			// 
			// labelRequiredText
			// 
			labelRequiredText.Location = new System.Drawing.Point(340, 10);
			labelRequiredText.Name = "labelRequiredText";
			labelRequiredText.Size = new System.Drawing.Size(130, 130);
			labelRequiredText.TabIndex = 6;
			labelRequiredText.Text = "* Required Field";
			labelRequiredText.ForeColor = System.Drawing.Color.Red;
			labelRequiredText.Visible = true;
			// 
			// buttonOK
			// 
			buttonOK.Location = new System.Drawing.Point(176, 141);
			buttonOK.Name = "buttonOK";
			buttonOK.TabIndex = 6;
			buttonOK.Text = "&OK";
			buttonOK.Click += new System.EventHandler(buttonOK_Click);
			// 
			// buttonCancel
			// 
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new System.Drawing.Point(256, 141);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.TabIndex = 7;
			buttonCancel.Text = "&Cancel";
			buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
			// 
			// CategoryItemSewingPatternAddEditItemView
			// 
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			ClientSize = new System.Drawing.Size(406, 172);
			Controls.Add(labelSewingPatternRequired);
			Controls.Add(labelSewingPattern);
			Controls.Add(listBoxSewingPatterns);
			Controls.Add(pictureBox);
			Controls.Add(labelRequiredText);
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
			FormBorderStyle = FormBorderStyle.Sizable;
			Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			Name = "CategoryItemSewingPatternAddEditItemView";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Add SewingPattern";
			Load += new EventHandler(AddEditItemView_Load);
			Activated += new EventHandler(AddEditItemView_Activated);
			Resize += new System.EventHandler(AddEditItemView_Resize);
			ResumeLayout(false);
		}
		#endregion Methods - InitializeComponent

		#region Methods - Event Handlers
		#region Methods - Events - AddEditItemView_Load
		/// <summary>
		/// Order matters: the list must be filled before SetData, because setting SelectedItem to a
		/// name the list does not yet hold selects nothing and no preview loads. Any exception is
		/// logged under this module name and swallowed, leaving the form open.
		/// </summary>
		public override void AddEditItemView_Load(object sender, System.EventArgs e)
		{
			try
			{
				bool isGood = false;
				// Populate the list box
				if (addEditItemController != null)
				{
					addEditItemController.LoadSewingPatternsListBox(listBoxSewingPatterns);
				}
				// Set the add/edit mode 
				isGood = SetText("SewingPattern");
				SetLocation();
				// Set data entry values, if needed
				SetData();
				listBoxSewingPatterns.Focus();
				// Runs the layout once by hand so the controls fit the starting client size even
				// if no Resize event has fired.
				AddEditItemView_Resize(sender, e); 
				SetFirstFocus();
			}
			catch (Exception ex)
			{
				errorLogger.LogError(MODULENAME, "AddEditItemView_Load()", ex.Message, ex.StackTrace, ex);
			}
		}
		#endregion Methods - Events - AddEditItemView_Load

		#region Methods - Events - AddEditItemView_Resize
		public override void AddEditItemView_Resize(object sender, System.EventArgs e)
		{
			// Set the bottom line
			buttonCancel.Left = ClientSize.Width - margin - buttonCancel.Width;
			// Cancel is pinned to the bottom-right corner, and OK sits one margin to its left on
			// the same row.
			buttonCancel.Top = ClientSize.Height - margin - buttonCancel.Height;
			buttonOK.Left = buttonCancel.Left - margin - buttonOK.Width;
			buttonOK.Top = buttonCancel.Top;
			// Set the rest of the fields
			listBoxSewingPatterns.Left = labelSewingPattern.Left + margin; 
			listBoxSewingPatterns.Top = labelSewingPattern.Top + labelSewingPattern.Height + margin;
			// Below the label, gives the list half of the width left over, and the picture box fills the rest to
			// the right edge, both above the buttons. For example, at width 406 with margin 8 and list left 16, the list
			// is (406 - 16 - 16) / 2 = 187 wide.
			listBoxSewingPatterns.Width = (ClientSize.Width - margin * 2 - listBoxSewingPatterns.Left) / 2;
			// The list and the picture both stretch down to one margin above the OK button.
			listBoxSewingPatterns.Height = buttonOK.Top - margin - listBoxSewingPatterns.Top; 
			pictureBox.Top = listBoxSewingPatterns.Top;
			pictureBox.Left = listBoxSewingPatterns.Left + listBoxSewingPatterns.Width + margin;
			// With the figures above, the picture starts at 16 + 187 + 8 = 211 and is 406 - 8 -
			// 211 = 187 wide, so both halves match.
			pictureBox.Width = (ClientSize.Width - margin) - pictureBox.Left;
			pictureBox.Height = buttonOK.Top - margin - pictureBox.Top;
		}
		#endregion Methods - Events - AddEditItemView_Resize

		#region Methods - Events - listBox_SelectedIndexChanged
		/// <summary>
		/// Shows the picture for the newly selected pattern and records its id in currentID. The
		/// pattern is found by name in sewingPatternsDataTable; if no row matches, no id is
		/// recorded and the preview stays blank.
		/// </summary>
		public override void listBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listBoxSewingPatterns != null)
			{
				if (listBoxSewingPatterns.SelectedItem != null)
				{
					CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
					// Clear the picture box
					Image previousImage = pictureBox.Image;
					// The picture box lets go of the old image before it is disposed, so it never
					// paints a disposed image. A selection with no picture therefore leaves the
					// box empty instead of showing the previous one.
					pictureBox.Image = null;
					if (previousImage != null)
					{
						previousImage.Dispose();
					}

					// Get the SewingPattern and load the text boxes
					SewingPatterns sewingPatterns = new SewingPatterns();
					string SewingPatternName = listBoxSewingPatterns.SelectedItem.ToString();
					DataRow dataRow = sewingPatterns.Find(sewingPatternsDataTable, SewingPatternName);
					string imagefilename = "";
					string encodedbytes = "";
					if (dataRow != null)
					{
						currentID = Convert.ToInt32(dataRow[sewingPatterns.FIELD_SEWINGPATTERNID].ToString());
						// The file name goes through FormatStringForDisplay before it is used as a
						// path.
						imagefilename = commonFormatFunctions.FormatStringForDisplay(dataRow[sewingPatterns.FIELD_MODULEITEMIMAGEIMAGEFILENAME].ToString());
						encodedbytes = dataRow[sewingPatterns.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE].ToString();
					}
					string folder = "";
					Image image = null;
					// Embedded image data wins over the file name; the file is tried only when no
					// encoded bytes are stored.
					if (!string.IsNullOrEmpty(encodedbytes))
					{
						image = GetDecodedImage(encodedbytes);
					}
					else if (!string.IsNullOrEmpty(imagefilename))
					{
						// Names starting with "/" are taken as relative to the program folder. Any
						// other name is used as it stands.
						// A full path to an existing file (as on Unix) is used as it is.
						if (imagefilename.StartsWith("/") && !System.IO.File.Exists(imagefilename))
						{
							if (addEditItemController != null)
							{
								folder = addEditItemController.GetProgramDirectory();
							}
						}
						if (addEditItemController != null)
						{
							// Image.FromFile throws on a missing file, so existence is checked
							// through the controller first. A missing file, or no controller, just
							// leaves the preview empty.
							if (addEditItemController.IsExistingFile(folder + imagefilename))
							{
								image = Image.FromFile(folder + imagefilename);
							}
						}
					}
					if (image != null)
					{
						pictureBox.Image = image;
					}
					// Clean Up
					sewingPatterns = null;
					commonFormatFunctions = null;
				}
			}
		}
		#endregion Methods - Events - listBox_SelectedIndexChanged

		#region Methods - Events - SetData
		/// <summary>
		/// Fills the form from the current pattern and always returns true. Without a passed-in
		/// row, the pattern table is loaded and searched by currentSewingPatternID. Once a row is
		/// known, its id and name are copied and the name is selected in the list; when that
		/// changes the selection, SelectedIndexChanged fires and loads the preview.
		/// </summary>
		public override bool SetData()
		{
			bool isGood = true;
			SewingPatterns sewingPatterns = new SewingPatterns();
			if (currentDataRow == null)
			{
				// The table is loaded only once and kept in sewingPatternsDataTable, where the
				// selection handler's name lookup also reads it.
				if (sewingPatternsDataTable == null)
				{
					sewingPatternsDataTable = sewingPatterns.Load();
				}
				if (sewingPatternsDataTable != null)
				{
					DataRow dataRow = sewingPatterns.Find(sewingPatternsDataTable, currentSewingPatternID);
					if (dataRow != null)
					{
						currentDataRow = dataRow;
					}
				}
			}
			if (currentDataRow != null)
			{
				currentSewingPatternID = Convert.ToInt32(currentDataRow[sewingPatterns.FIELD_SEWINGPATTERNID].ToString());
				currentSewingPatternName = currentDataRow[sewingPatterns.FIELD_SEWINGPATTERNNAME].ToString();
				listBoxSewingPatterns.SelectedItem = currentSewingPatternName;
			}
			// Clean Up
			sewingPatterns = null;
			
			return isGood;
		}
		#endregion Methods - Events - SetData

		#region Methods - Events - ValidateForm
		/// <summary>
		/// Passes only when a pattern is selected. With nothing selected it shows a message and
		/// moves focus to the list; if the list itself is null it returns false without a message.
		/// </summary>
		public override bool ValidateForm()
		{
			bool isGood = false;
			string messageText = "";
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			if (listBoxSewingPatterns != null)
			{
				if (listBoxSewingPatterns.SelectedIndex == -1)
				{
					isGood = false;
					messageText = "You must select a sewingPattern.";
					listBoxSewingPatterns.Focus();
				}
				else
				{
					isGood = true;
				}
			}
			if (messageText != "")
			{
				commonFormFunctions.MsgBox(this, messageText, "", MessageBoxButtons.OK);
			}
			// Clean Up
			commonFormFunctions = null;
			return isGood;
		}
		#endregion Methods - Events - ValidateForm
		#endregion Methods - Event Handlers
		#endregion Methods
	}
}
