using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Data;

using QuanoLix.easySuite;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.PictureView;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditItemView
{
	/// <summary>
	/// Dialog for linking a fabric to a keyword: lists the fabrics, previews the
	/// selected one and requires a selection before saving.
	/// </summary>
	public class KeywordFabricAddEditItemView : IAddEditItemView
	{
		private const string MODULENAME = "KeywordFabricAddEditItemView.cs";

		public KeywordFabricAddEditItemView(DataRow datarow, string mode, int keywordid, Form mdiparent, easyModule currentmodule)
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
			addEditItemController = new KeywordFabricAddEditItemController(datarow, mode, keywordid, mdiparent, currentModule);
		}

		public KeywordFabricAddEditItemView(DataRow datarow, string mode, int keywordid, int parentid, Form mdiparent, easyModule currentmodule)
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
			addEditItemController = new KeywordFabricAddEditItemController(datarow, mode, keywordid, parentid, mdiparent, currentModule);
		}

		public KeywordFabricAddEditItemView(string mode, int keywordid, Form mdiparent, easyModule currentmodule)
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
			addEditItemController = new KeywordFabricAddEditItemController(mode, keywordid, mdiparent, currentModule);
		}

		public KeywordFabricAddEditItemView(string mode, int keywordid, int parentid, Form mdiparent, easyModule currentmodule)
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
			addEditItemController = new KeywordFabricAddEditItemController(mode, keywordid, parentid, mdiparent, currentModule);
		}

		public KeywordFabricAddEditItemView(string mode, int keywordid, string name, Form mdiparent, easyModule currentmodule)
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
			addEditItemController = new KeywordFabricAddEditItemController(mode, keywordid, name, mdiparent, currentModule);
			
			// The controller must be built first, because it resolves the keyword name to the id
			// used when the fabrics are loaded.
			currentKeywordID = addEditItemController.GetKeywordID(name);
		}

		public KeywordFabricAddEditItemView(string mode, int keywordid, int parentid, string name, Form mdiparent, easyModule currentmodule)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// This constructor sets only the module and controller, so mode, parent id and MDI
			// parent keep their default values.
			currentModule = currentmodule;
			addEditItemController = new KeywordFabricAddEditItemController(mode, keywordid, parentid, name, mdiparent, currentModule);
		}

		public KeywordFabricAddEditItemView(string mode, int keywordid, int parentid, string name, string description, Form mdiparent, easyModule currentmodule)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			currentModule = currentmodule;
			addEditItemController = new KeywordFabricAddEditItemController(mode, keywordid, parentid, name, description, mdiparent, currentModule);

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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(KeywordFabricAddEditItemView));
			this.labelFabricRequired = new System.Windows.Forms.Label();
			this.labelFabric = new System.Windows.Forms.Label();
			this.listBoxFabrics = new System.Windows.Forms.ListBox();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.labelRequiredText = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelFabricRequired
			// 
			this.labelFabricRequired.Location = new System.Drawing.Point(2, 10);
			this.labelFabricRequired.Name = "labelFabricRequired";
			this.labelFabricRequired.Size = new System.Drawing.Size(6, 17);
			this.labelFabricRequired.TabIndex = 0;
			this.labelFabricRequired.Text = "*";
			this.labelFabricRequired.ForeColor = System.Drawing.Color.Red;
			this.labelFabricRequired.Visible = true;
			// 
			// labelFabric
			// 
			this.labelFabric.Location = new System.Drawing.Point(8, 10);
			this.labelFabric.Name = "labelFabric";
			this.labelFabric.Size = new System.Drawing.Size(200, 17);
			this.labelFabric.TabIndex = 0;
			this.labelFabric.Text = "Fabrics:";
			this.labelFabric.Visible = true;
			// 
			// listBoxFabrics
			// 
			this.listBoxFabrics.ItemHeight = 13;
			this.listBoxFabrics.Location = new System.Drawing.Point(8, 39);
			this.listBoxFabrics.Name = "listBoxFabrics";
			this.listBoxFabrics.Size = new System.Drawing.Size(240, 130);
			this.listBoxFabrics.TabIndex = 3;
			this.listBoxFabrics.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
			this.listBoxFabrics.Visible = true;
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
			// KeywordFabricAddEditItemView
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(670, 384);
			this.Controls.Add(this.labelFabricRequired);
			this.Controls.Add(this.labelFabric);
			this.Controls.Add(this.listBoxFabrics);
			this.Controls.Add(this.pictureBox);
			this.Controls.Add(this.labelRequiredText);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "KeywordFabricAddEditItemView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Fabric";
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
				//	Fill the fabrics list through the Controller
				if (addEditItemController != null)
				{
					addEditItemController.LoadFabricsListBox(listBoxFabrics);
				}

				//	Set the text for the Label
				blnResult = SetText("Fabric");
				
				//	Get the Last used form location, if any, and set it
				SetLocation();
				
				//	Set the input focus in the top most control possible
				listBoxFabrics.Focus();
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
			// Cancel is pinned to the bottom-right corner. The OK button is placed relative to
			// it, so it must be positioned first.
			buttonCancel.Left = ClientSize.Width - margin - buttonCancel.Width;
			buttonCancel.Top = ClientSize.Height - margin - buttonCancel.Height;
			
			buttonOK.Left = buttonCancel.Left - margin - buttonOK.Width;
			buttonOK.Top = buttonCancel.Top;

			// The list hangs off the required-text label's left edge and stretches down to just
			// above the OK button.
			listBoxFabrics.Left = labelRequiredText.Left + margin;
			listBoxFabrics.Top = margin;
			// Takes half the width left after the margins. For example, with a margin of 8 and the
			// designer's left of 340+8=348 on a 670 wide client, the width is (670-16-348)/2 =
			// 153.
			listBoxFabrics.Width = (ClientSize.Width - margin * 2 - listBoxFabrics.Left) / 2;
			listBoxFabrics.Height = buttonOK.Top - margin - listBoxFabrics.Top;

			pictureBox.Top = listBoxFabrics.Top;
			// The preview fills the rest of the client area to the right of the list, down to just
			// above the OK and Cancel buttons.
			pictureBox.Left = listBoxFabrics.Left + listBoxFabrics.Width + margin;
			pictureBox.Width = ClientSize.Width - margin - pictureBox.Left;
			pictureBox.Height = buttonOK.Top - margin - pictureBox.Top;
		}
		#endregion
		#region Controller Events

		public override void listBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listBoxFabrics != null)
			{
				if (listBoxFabrics.SelectedItem != null)
				{
					// Clears the old preview first, so a fabric with no stored image shows an
					// empty box instead of the previous picture.
					Image previousImage = pictureBox.Image;
					pictureBox.Image = null;
					if (previousImage != null)
						previousImage.Dispose();
					QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics fabrics = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics();
					string selectedFabricsName = listBoxFabrics.SelectedItem.ToString();

					// Only the fabrics not deleted are matched, as the list shows them: a fabric
					// deleted and added again under its name is the one added.
					DataRow fabricDatarow = fabrics.Find(new DataView(fabricsDataTable ?? fabrics.Load(selectedFabricsName),
						"Convert(" + fabrics.FIELD_FABRICISDELETED + ", 'System.Boolean') = false", "", DataViewRowState.CurrentRows).ToTable(), selectedFabricsName);

					string data = "";
					if (fabricDatarow != null)
					{
						// currentID changes only when the name matches a row in fabricsDataTable.
						currentID = Convert.ToInt32(fabricDatarow[
							fabrics.FIELD_FABRICID].ToString());

						//	Get the encoded image data from the Datarow
						data = fabricDatarow[
							fabrics.FIELD_FABRICEMBEDDEDIMAGE].ToString();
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
					fabrics = null;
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
			QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics fabrics = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics();
			//
			//	We have to initialize the datarow that was not passed to our
			//	constructor
			//
			if (currentDataRow == null)
			{
				// Loads the fabrics for this keyword when no row was passed in. The first row
				// becomes current only if the table has any rows.
				fabricsDataTable = fabrics.Load(currentKeywordID);
				if (fabricsDataTable != null)
				{
					if (fabricsDataTable.Rows.Count > 0)
					{
						currentDataRow = fabricsDataTable.Rows[0];
					}
				}
			}
			else
			{
				currentFabricID = Convert.ToInt32(currentDataRow[
					fabrics.FIELD_FABRICID].ToString());

				currentFabricName = currentDataRow[
					fabrics.FIELD_FABRICNAME].ToString();
				// Selecting by name raises SelectedIndexChanged, which loads the preview. If the
				// name is not in the list, the selection does not change.
				listBoxFabrics.SelectedItem = currentFabricName;
			}
			fabrics = null;
			return result;
		}
		#endregion

		public override bool validateForm()
		{
			bool result = false;
			string msg = "";
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

			if (listBoxFabrics != null)
			{
				// SelectedIndex is -1 when no fabric is chosen.
				if (listBoxFabrics.SelectedIndex == -1)
				{
					result = false;
					msg = "You must select a fabric.";
					listBoxFabrics.Focus();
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
