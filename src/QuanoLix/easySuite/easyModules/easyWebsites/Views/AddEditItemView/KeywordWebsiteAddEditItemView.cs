using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Data;

using QuanoLix.easySuite;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.PictureView;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.AddEditItemView
{
	/// <summary>
	/// Dialog for linking a website to a keyword: lists the websites, previews the
	/// selected one and requires a selection before saving.
	/// </summary>
	public class KeywordWebsiteAddEditItemView : IAddEditItemView
	{
		private const string MODULENAME = "KeywordWebsiteAddEditItemView.cs";

		public KeywordWebsiteAddEditItemView(DataRow datarow, string mode, int keywordid, Form mdiparent, easyModule currentmodule)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			currentDataRow = datarow;
			parentID = keywordid;
			mdiParent = mdiparent;
			// Any mode other than "add", in any letter case, opens the dialog in Edit mode. A null
			// mode throws here.
			if (mode.ToLower() == "add")
				currentMode = Mode.Add;
			else
				currentMode = Mode.Edit;

			currentModule = currentmodule;
			addEditItemController = new KeywordWebsiteAddEditItemController(datarow, mode, keywordid, mdiparent, currentModule);
		}

		public KeywordWebsiteAddEditItemView(DataRow datarow, string mode, int keywordid, int parentid, Form mdiparent, easyModule currentmodule)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			currentDataRow = datarow;
			parentID = parentid;
			mdiParent = mdiparent;
			if (mode.ToLower() == "add")
				currentMode = Mode.Add;
			else
				currentMode = Mode.Edit;

			currentModule = currentmodule;
			addEditItemController = new KeywordWebsiteAddEditItemController(datarow, mode, keywordid, parentid, mdiparent, currentModule);
		}

		public KeywordWebsiteAddEditItemView(string mode, int keywordid, Form mdiparent, easyModule currentmodule)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			parentID = keywordid;
			mdiParent = mdiparent;
			if (mode.ToLower() == "add")
				currentMode = Mode.Add;
			else
				currentMode = Mode.Edit;

			currentModule = currentmodule;
			addEditItemController = new KeywordWebsiteAddEditItemController(mode, keywordid, mdiparent, currentModule);
		}

		public KeywordWebsiteAddEditItemView(string mode, int keywordid, int parentid, Form mdiparent, easyModule currentmodule)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			parentID = parentid;
			mdiParent = mdiparent;
			if (mode.ToLower() == "add")
				currentMode = Mode.Add;
			else
				currentMode = Mode.Edit;

			currentModule = currentmodule;
			addEditItemController = new KeywordWebsiteAddEditItemController(mode, keywordid, parentid, mdiparent, currentModule);
		}

		public KeywordWebsiteAddEditItemView(string mode, int keywordid, string name, Form mdiparent, easyModule currentmodule)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			parentID = keywordid;
			mdiParent = mdiparent;
			if (mode.ToLower() == "add")
				currentMode = Mode.Add;
			else
				currentMode = Mode.Edit;

			currentModule = currentmodule;
			addEditItemController = new KeywordWebsiteAddEditItemController(mode, keywordid, name, mdiparent, currentModule);
			
			// The controller must be built first, because it resolves the keyword name to the id
			// used when the websites are loaded.
			currentKeywordID = addEditItemController.GetKeywordID(name);
		}

		public KeywordWebsiteAddEditItemView(string mode, int keywordid, int parentid, string name, Form mdiparent, easyModule currentmodule)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// This constructor sets only the module and controller, so mode, parent id and MDI
			// parent keep their default values.
			currentModule = currentmodule;
			addEditItemController = new KeywordWebsiteAddEditItemController(mode, keywordid, parentid, name, mdiparent, currentModule);
		}

		public KeywordWebsiteAddEditItemView(string mode, int keywordid, int parentid, string name, string description, Form mdiparent, easyModule currentmodule)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			currentModule = currentmodule;
			addEditItemController = new KeywordWebsiteAddEditItemController(mode, keywordid, parentid, name, description, mdiparent, currentModule);

			// Sets the name and description boxes only when the designer created them, so a
			// missing box is skipped rather than throwing.
			if (textBoxName != null)
				textBoxName.Text = name;
			if (textBoxDescription != null)
				textBoxDescription.Text = description;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		public override void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(KeywordWebsiteAddEditItemView));
			this.labelWebsiteRequired = new System.Windows.Forms.Label();
			this.labelWebsite = new System.Windows.Forms.Label();
			this.listBoxWebsites = new System.Windows.Forms.ListBox();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.labelRequiredText = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelWebsiteRequired
			// 
			this.labelWebsiteRequired.Location = new System.Drawing.Point(2, 10);
			this.labelWebsiteRequired.Name = "labelWebsiteRequired";
			this.labelWebsiteRequired.Size = new System.Drawing.Size(6, 17);
			this.labelWebsiteRequired.TabIndex = 0;
			this.labelWebsiteRequired.Text = "*";
			this.labelWebsiteRequired.ForeColor = System.Drawing.Color.Red;
			this.labelWebsiteRequired.Visible = true;
			// 
			// labelWebsite
			// 
			this.labelWebsite.Location = new System.Drawing.Point(8, 10);
			this.labelWebsite.Name = "labelWebsite";
			this.labelWebsite.Size = new System.Drawing.Size(200, 17);
			this.labelWebsite.TabIndex = 0;
			this.labelWebsite.Text = "Websites:";
			this.labelWebsite.Visible = true;
			// 
			// listBoxWebsites
			// 
			this.listBoxWebsites.ItemHeight = 13;
			this.listBoxWebsites.Location = new System.Drawing.Point(8, 39);
			this.listBoxWebsites.Name = "listBoxWebsites";
			this.listBoxWebsites.Size = new System.Drawing.Size(240, 130);
			this.listBoxWebsites.TabIndex = 3;
			this.listBoxWebsites.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
			this.listBoxWebsites.Visible = true;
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
			this.buttonOK.Click += new System.EventHandler(buttonOK_Click);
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
			// KeywordWebsiteAddEditItemView
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(670, 384);
			this.Controls.Add(this.labelWebsiteRequired);
			this.Controls.Add(this.labelWebsite);
			this.Controls.Add(this.listBoxWebsites);
			this.Controls.Add(this.pictureBox);
			this.Controls.Add(this.labelRequiredText);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "KeywordWebsiteAddEditItemView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Website";
			this.Load += new System.EventHandler(this.AddEditItemView_Load);
			this.Activated += new System.EventHandler(this.AddEditItemView_Activated);
			this.Resize += new System.EventHandler(this.AddEditItemView_Resize);
			this.ResumeLayout(false);
		}
		#endregion

		#region Form Event Handling

		#region Form Events
		public override void AddEditItemView_Load(object sender, System.EventArgs e)
		{
			try
			{
				bool blnResult = false;
				//	Fill the websites list through the Controller
				if (addEditItemController != null)
				{
					addEditItemController.LoadWebsitesListBox(listBoxWebsites);
				}

				//	Set the text for the Label
				blnResult = SetText("Website");
				
				//	Get the Last used form location, if any, and set it
				SetLocation();
				
				//	Set the input focus in the top most control possible
				listBoxWebsites.Focus();
				// Applies the resize layout once before the form is shown, so the controls leave
				// their designer positions even if the user never resizes.
				AddEditItemView_Resize(sender, e);
				//	Set the first focused control on the form.
				SetFirstFocus();
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "AddEditItemView_Load()",
					ex.Message, ex.StackTrace, ex);
			}
		}

		public override void AddEditItemView_Resize(object sender, System.EventArgs e)
		{
			// Cancel is pinned to the bottom-right corner. The OK button is placed relative to it,
			// so it must be positioned first (this dialog has no picture button).
			buttonCancel.Left = ClientSize.Width - margin - buttonCancel.Width;
			buttonCancel.Top = ClientSize.Height - margin - buttonCancel.Height;
			
			buttonOK.Left = buttonCancel.Left - margin - buttonOK.Width;
			buttonOK.Top = buttonCancel.Top;

			labelRequiredText.Left = margin;
			labelRequiredText.Top = buttonOK.Top;

			// The list sits just above the buttons, with its caption above it, and the preview
			// fills the space above the caption (as in the category's website dialog).
			listBoxWebsites.Left = margin;
			listBoxWebsites.Top = buttonOK.Top - margin - listBoxWebsites.Height;
			listBoxWebsites.Width = ClientSize.Width - margin - listBoxWebsites.Left;

			labelWebsiteRequired.Left = margin;
			labelWebsiteRequired.Top = listBoxWebsites.Top - margin - labelWebsiteRequired.Height;

			labelWebsite.Left = labelWebsiteRequired.Left + labelWebsiteRequired.Width + margin;
			labelWebsite.Top = labelWebsiteRequired.Top;

			pictureBox.Top = margin;
			pictureBox.Left = margin;
			pictureBox.Width = ClientSize.Width - margin - pictureBox.Left;
			pictureBox.Height = labelWebsite.Top - margin - pictureBox.Top;
		}
		#endregion
		#region Controller Events

		public override void listBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listBoxWebsites != null)
			{
				if (listBoxWebsites.SelectedItem != null)
				{
					// Clears the old preview first, so a website with no stored image shows an
					// empty box instead of the previous picture.
					Image previousImage = pictureBox.Image;
					pictureBox.Image = null;
					if (previousImage != null)
						previousImage.Dispose();
					QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.Websites websitesDAO = new QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.Websites();
					string selectedWebsitesName = listBoxWebsites.SelectedItem.ToString();

					// Only the websites not deleted are matched, as the list shows them: a website
					// deleted and added again under its name is the one added.
					DataRow websiteDatarow = websitesDAO.Find(new DataView(websitesDataTable ?? websitesDAO.Load(selectedWebsitesName),
						"Convert(" + websitesDAO.FIELD_WEBSITEISDELETED + ", 'System.Boolean') = false", "", DataViewRowState.CurrentRows).ToTable(), selectedWebsitesName);

					string data = "";
					if (websiteDatarow != null)
					{
						// currentID changes only when the name matches a row in websitesDataTable.
						currentID = Convert.ToInt32(websiteDatarow[
							websitesDAO.FIELD_WEBSITEID].ToString());

						//	Get the encoded image data from the Datarow
						data = websiteDatarow[
							websitesDAO.FIELD_WEBSITEEMBEDDEDIMAGE].ToString();
					}

					Image myImage = null;
					// Decodes only when the row held image data. An empty or missing value leaves
					// the preview blank.
					if (!String.IsNullOrEmpty(data))
					{
						CommonFormFunctions cFunctions = new CommonFormFunctions();
						myImage = cFunctions.GetDecodedImage(data);
						cFunctions = null;
					}

					//	If We have built an image from our encoded data, then
					//	let's display it.
					if (myImage != null)
					{
						pictureBox.Image = myImage;
					}
					websitesDAO = null;
				}
			}
		}
		#endregion

		#endregion

		#region Additional Methods

		#region Display Methods
		public override bool SetData()
		{
			bool result = true;
			QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.Websites websitesDAO = new QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.Websites();
			//
			//	We have to initialize the datarow that was not passed to our
			//	constructor
			//
			if (currentDataRow == null)
			{
				// Loads the websites for this keyword when no row was passed in. The first row
				// becomes current only if the table has any rows.
				websitesDataTable = websitesDAO.Load(currentKeywordID);
				if (websitesDataTable != null)
				{
					if (websitesDataTable.Rows.Count > 0)
					{
						currentDataRow = websitesDataTable.Rows[0];
					}
				}
			}
			else
			{
				currentWebsiteID = Convert.ToInt32(currentDataRow[
					websitesDAO.FIELD_WEBSITEID].ToString());

				currentWebsiteName = currentDataRow[
					websitesDAO.FIELD_WEBSITENAME].ToString();
				// Selecting by name raises SelectedIndexChanged, which loads the preview. If the
				// name is not in the list, the selection does not change.
				listBoxWebsites.SelectedItem = currentWebsiteName;
			}
			websitesDAO = null;
			return result;
		}
		#endregion

		public override bool validateForm()
		{
			bool result = false;
			string msg = "";
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

			if (listBoxWebsites != null)
			{
				// SelectedIndex is -1 when no website is chosen.
				if (listBoxWebsites.SelectedIndex == -1)
				{
					result = false;
					msg = "You must select a website.";
					listBoxWebsites.Focus();
				}
				else
				{
					result = true;
				}
			}
			// A message is shown only for a failed selection. If the list box is null, the result
			// stays false and no message is shown.
			if (msg != "")
			{
				commonFormFunctions.MsgBox(this, msg, "", MessageBoxButtons.OK);
			}
			commonFormFunctions = null;
			return result;
		}
		#endregion
	}
}
