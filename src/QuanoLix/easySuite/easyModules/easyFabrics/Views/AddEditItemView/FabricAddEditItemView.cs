/*
 * Builds a fabric dialog whose controls are created in code and placed only by the resize handler.
 * On Load, a FabricAddEditItemController fills the line, colour-family and rating lists. In add
 * mode, Load then preselects the caller's line, and finally lays out the form and sets focus.
 * SetData copies the edited row into the controls and selects list entries by the names the
 * controller or Ratings returns. Those selections only take effect once the lists are filled,
 * because selectItem ignores text that is not in a list. The picture's file name and embedded
 * image live in two hidden labels, which buttonPicture_Click round-trips through PictureForm.
 */
using System;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.PictureView;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditItemView
{
	/// <summary>
	/// The dialog for adding or editing a fabric: its name, website, line, colour family, rating,
	/// description and picture. The caller reads the chosen values from the controls after OK; the
	/// picture's file name and embedded image travel in the two hidden labels.
	/// </summary>
	public class FabricAddEditItemView : IAddEditItemView
	{
		private const string MODULENAME = "FabricAddEditItemView.cs";

		#region Constructors

		/// <summary>
		/// datarow is the fabric being edited, or null when a fabric is added.
		/// </summary>
		public FabricAddEditItemView(DataRow datarow, string mode, int currentid, Form mdiparent, easyModule currentmodule)
		{
			// The controller is assigned after this call. That works because the Load handler that
			// uses it runs only when the form is shown.
			InitializeComponent();

			currentDataRow = datarow;
			// Any mode other than "add", in any letter case, opens the dialog for editing. A null
			// mode throws here.
			if (mode.ToLower() == "add")
				currentMode = Mode.Add;
			else
				currentMode = Mode.Edit;

			currentID = currentid;
			mdiParent = mdiparent;
			currentModule = currentmodule;
			addEditItemController = new FabricAddEditItemController(datarow, mode, currentid, mdiparent, currentmodule);
		}

		#endregion

		#region Component Designer generated code
		public override void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(FabricAddEditItemView));
			this.SuspendLayout();

			this.labelNameRequired = newLabel("labelNameRequired", "*", 6);
			this.labelNameRequired.ForeColor = System.Drawing.Color.Red;
			this.labelName = newLabel("labelName", "Name:", 80);
			this.textBoxName = newTextBox("textBoxName", 1);
			this.labelURL = newLabel("labelURL", "Website:", 80);
			this.textBoxURL = newTextBox("textBoxURL", 2);
			this.labelFabricLine = newLabel("labelFabricLine", "Line:", 80);
			this.comboBoxFabricLine = newComboBox("comboBoxFabricLine", 3);
			this.labelColorFamily = newLabel("labelColorFamily", "Color Family:", 80);
			this.comboBoxColorFamily = newComboBox("comboBoxColorFamily", 4);
			this.labelFabricRating = newLabel("labelFabricRating", "Rating:", 80);
			this.comboBoxFabricRating = new ComboBoxExView();
			this.comboBoxFabricRating.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxFabricRating.Name = "comboBoxFabricRating";
			this.comboBoxFabricRating.Size = new System.Drawing.Size(240, 21);
			this.comboBoxFabricRating.TabIndex = 5;
			this.labelDescription = newLabel("labelDescription", "Description:", 80);
			this.textBoxDescription = newTextBox("textBoxDescription", 6);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.labelLastUpdated = newLabel("labelLastUpdated", "Last Updated:", 80);
			this.textBoxLastUpdated = newTextBox("textBoxLastUpdated", 7);
			this.textBoxLastUpdated.Enabled = false;
			this.labelImageFileName = newLabel("labelImageFileName", "", 80);
			this.labelImageFileName.Visible = false;
			this.labelEmbeddedImage = newLabel("labelEmbeddedImage", "", 80);
			this.labelEmbeddedImage.Visible = false;
			this.labelRequiredText = newLabel("labelRequiredText", "* Required Field", 100);
			this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
			// buttonPicture
			this.buttonPicture = new System.Windows.Forms.Button();
			this.buttonPicture.Name = "buttonPicture";
			this.buttonPicture.TabIndex = 8;
			this.buttonPicture.Text = "&Picture...";
			this.buttonPicture.Click += new System.EventHandler(this.buttonPicture_Click);
			// buttonOK
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 9;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// buttonCancel
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 10;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// FabricAddEditItemView
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(370, 320);
			this.Controls.AddRange(new Control[] {
				this.labelNameRequired, this.labelName, this.textBoxName, this.labelURL, this.textBoxURL,
				this.labelFabricLine, this.comboBoxFabricLine, this.labelColorFamily, this.comboBoxColorFamily,
				this.labelFabricRating, this.comboBoxFabricRating, this.labelDescription, this.textBoxDescription,
				this.labelLastUpdated, this.textBoxLastUpdated, this.labelImageFileName, this.labelEmbeddedImage,
				this.labelRequiredText, this.buttonPicture, this.buttonOK, this.buttonCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FabricAddEditItemView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add/Edit Fabric";
			this.Load += new System.EventHandler(this.AddEditItemView_Load);
			this.Activated += new System.EventHandler(this.AddEditItemView_Activated);
			this.Resize += new System.EventHandler(this.AddEditItemView_Resize);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Every label is 17 pixels tall, so rows line up with the 20-pixel text boxes through
		/// labelOffset.
		/// </summary>
		private Label newLabel(string name, string text, int width)
		{
			Label label = new Label();
			label.Name = name;
			label.Text = text;
			label.Size = new System.Drawing.Size(width, 17);
			return label;
		}

		private TextBox newTextBox(string name, int tabIndex)
		{
			TextBox textBox = new TextBox();
			textBox.Name = name;
			textBox.Size = new System.Drawing.Size(240, 20);
			textBox.TabIndex = tabIndex;
			return textBox;
		}

		private ComboBox newComboBox(string name, int tabIndex)
		{
			ComboBox comboBox = new ComboBox();
			comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBox.Name = name;
			comboBox.Size = new System.Drawing.Size(240, 21);
			comboBox.TabIndex = tabIndex;
			return comboBox;
		}
		#endregion

		#region Load, Resize, Picture

		public override void AddEditItemView_Load(object sender, System.EventArgs e)
		{
			try
			{
				addEditItemController.LoadFabricLineComboBox(this.comboBoxFabricLine);
				addEditItemController.LoadFabricColorFamilyComboBox(this.comboBoxColorFamily);
				// The list comes with its first colour family selected: a fabric shows none until SetData selects its own.
				this.comboBoxColorFamily.SelectedIndex = -1;
				addEditItemController.LoadFabricRatingComboBox(this.comboBoxFabricRating);

				// A new fabric defaults to the line the caller was showing.
				if (currentMode == Mode.Add && currentParentID != 0)
				{
					selectItem(this.comboBoxFabricLine, addEditItemController.GetLineName(currentParentID));
				}

				SetText("Fabric");
				SetLocation();

				this.firstTextBox = this.textBoxName;
				// Called directly so the layout exists before the first paint, since no control
				// was positioned when it was created.
				AddEditItemView_Resize(sender, e);
				SetFirstFocus();
			}
			catch (Exception ex)
			{
				// Any failure is logged and the dialog still opens, possibly with some lists
				// unfilled.
				errorLogger.LogError(MODULENAME, "AddEditItemView_Load()", ex.Message, ex.StackTrace, ex);
			}
		}

		/// <summary>
		/// Rows of label and control from the top, the description taking the height left above
		/// the last-updated row, the required note and the buttons.
		/// </summary>
		public override void AddEditItemView_Resize(object sender, System.EventArgs e)
		{
			// The buttons are laid out from the bottom-right corner leftward: Cancel, then OK,
			// then Picture, each one margin apart.
			this.buttonCancel.Left = this.ClientSize.Width - this.margin - this.buttonCancel.Width;
			this.buttonCancel.Top = this.ClientSize.Height - this.margin - this.buttonCancel.Height;
			this.buttonOK.Left = this.buttonCancel.Left - this.margin - this.buttonOK.Width;
			this.buttonOK.Top = this.buttonCancel.Top;
			this.buttonPicture.Left = this.buttonOK.Left - this.margin - this.buttonPicture.Width;
			this.buttonPicture.Top = this.buttonCancel.Top;

			this.labelNameRequired.Left = this.margin;
			this.labelNameRequired.Top = this.margin;

			// For example, with a margin of 8 and an 80-pixel name label, controlLeft is 8 + 8 +
			// 80 + 8 = 104. At a client width of 370, controlWidth is then 370 - 8 - 104 = 258.
			int controlLeft = this.labelNameRequired.Left + this.margin + this.labelName.Width + this.margin;
			int controlWidth = this.ClientSize.Width - this.margin - controlLeft;
			int top = this.margin;

			Control[,] rows = new Control[,] {
				{ this.labelName, this.textBoxName },
				{ this.labelURL, this.textBoxURL },
				{ this.labelFabricLine, this.comboBoxFabricLine },
				{ this.labelColorFamily, this.comboBoxColorFamily },
				{ this.labelFabricRating, this.comboBoxFabricRating },
				{ this.labelDescription, this.textBoxDescription } };

			for (int i = 0; i < rows.GetLength(0); i++)
			{
				rows[i, 0].Left = this.labelNameRequired.Left + this.margin;
				rows[i, 0].Top = top + this.labelOffset;
				rows[i, 1].Left = controlLeft;
				rows[i, 1].Top = top;
				rows[i, 1].Width = controlWidth;
				if (rows[i, 1] == this.textBoxDescription)
				{
					// The description takes the height left above the last-updated row, the
					// required note and the buttons. The floor of 20 keeps it visible when the
					// window is made very short.
					this.textBoxDescription.Height = Math.Max(20, this.buttonOK.Top - this.margin - this.labelRequiredText.Height - this.margin
						- this.textBoxLastUpdated.Height - this.margin - top);
				}
				// The next row starts below the control's actual height, so the resized
				// description pushes the last-updated row down.
				top = rows[i, 1].Top + rows[i, 1].Height + this.margin;
			}

			this.labelLastUpdated.Left = this.labelName.Left;
			this.labelLastUpdated.Top = top + this.labelOffset;
			this.textBoxLastUpdated.Left = controlLeft;
			this.textBoxLastUpdated.Top = top;
			this.textBoxLastUpdated.Width = controlWidth;

			this.labelRequiredText.Left = this.margin;
			this.labelRequiredText.Top = this.textBoxLastUpdated.Top + this.textBoxLastUpdated.Height + this.margin;
		}

		/// <summary>
		/// Opens the picture dialog on the fabric's picture; OK keeps the chosen picture in the
		/// hidden labels.
		/// </summary>
		public override void buttonPicture_Click(object sender, System.EventArgs e)
		{
			// The stored file name keeps apostrophes as "&apos;". It is unescaped for PictureForm
			// and escaped again on OK, while Cancel leaves both labels as they were.
			using (this.pictureForm = new PictureForm(this.labelImageFileName.Text.Replace("&apos;", "'"), this.labelEmbeddedImage.Text, this.mdiParent, this.currentModule))
			{
				if (this.pictureForm.ShowDialog(this) == DialogResult.OK)
				{
					this.labelImageFileName.Text = this.pictureForm.textBoxFileName.Text.Replace("'", "&apos;");
					this.labelEmbeddedImage.Text = this.pictureForm.labelEmbeddedImage.Text;
				}
			}
		}

		private void selectItem(ComboBox comboBox, string text)
		{
			// Nothing is selected for null or empty text, or for text that Items.Contains does not
			// match, so a list keeps its current selection.
			if (!string.IsNullOrEmpty(text) && comboBox.Items.Contains(text))
			{
				comboBox.SelectedItem = text;
			}
		}

		#endregion

		#region SetData, validateForm

		/// <summary>
		/// Shows the fabric being edited.
		/// </summary>
		public override bool SetData()
		{
			Fabrics fabrics = new Fabrics();

			if (currentDataRow != null)
			{
				DataColumnCollection columns = currentDataRow.Table.Columns;
				// Each value is copied only if its column exists. A missing column leaves that
				// control as it was.
				if (columns.Contains(fabrics.FIELD_FABRICNAME))
				{
					this.textBoxName.Text = currentDataRow[fabrics.FIELD_FABRICNAME].ToString();
				}
				if (columns.Contains(fabrics.FIELD_FABRICURL))
				{
					this.textBoxURL.Text = currentDataRow[fabrics.FIELD_FABRICURL].ToString();
				}
				if (columns.Contains(fabrics.FIELD_FABRICDESCRIPTION))
				{
					this.textBoxDescription.Text = currentDataRow[fabrics.FIELD_FABRICDESCRIPTION].ToString();
				}
				if (columns.Contains(fabrics.FIELD_FABRICLASTUPDATED))
				{
					this.textBoxLastUpdated.Text = currentDataRow[fabrics.FIELD_FABRICLASTUPDATED].ToString();
				}
				if (columns.Contains(fabrics.FIELD_FABRICIMAGEFILENAME))
				{
					this.labelImageFileName.Text = currentDataRow[fabrics.FIELD_FABRICIMAGEFILENAME].ToString();
				}
				if (columns.Contains(fabrics.FIELD_FABRICEMBEDDEDIMAGE))
				{
					this.labelEmbeddedImage.Text = currentDataRow[fabrics.FIELD_FABRICEMBEDDEDIMAGE].ToString();
				}
				if (addEditItemController != null)
				{
					int id;
					// A DBNull id becomes an empty string, which fails TryParse, so no line is
					// selected.
					if (columns.Contains(fabrics.FIELD_FABRICLINEID) && int.TryParse(currentDataRow[fabrics.FIELD_FABRICLINEID].ToString(), out id))
					{
						selectItem(this.comboBoxFabricLine, addEditItemController.GetLineName(id));
					}
					// An id of 0 is skipped, so the fabric keeps the empty colour-family selection
					// that Load set.
					if (columns.Contains(fabrics.FIELD_FABRICCOLORFAMILYID) && int.TryParse(currentDataRow[fabrics.FIELD_FABRICCOLORFAMILYID].ToString(), out id) && id != 0)
					{
						selectItem(this.comboBoxColorFamily, addEditItemController.GetCategoryItemName(id));
					}
					if (columns.Contains(fabrics.FIELD_FABRICRATINGID) && int.TryParse(currentDataRow[fabrics.FIELD_FABRICRATINGID].ToString(), out id))
					{
						Ratings ratings = new Ratings();
						// When Find returns no row, the rating list keeps its loaded selection.
						DataRow ratingRow = ratings.Find(id);
						if (ratingRow != null)
						{
							selectItem(this.comboBoxFabricRating, ratingRow[ratings.FIELD_RATINGNAME].ToString());
						}
						ratings = null;
					}
				}
			}

			fabrics = null;
			// Always succeeds, whether or not a row was supplied.
			return true;
		}

		/// <summary>
		/// A fabric needs a name.
		/// </summary>
		public override bool validateForm()
		{
			// Only the name is required. Every other field may be left empty.
			return validateRequiredText(this.textBoxName, "You must enter a Name.");
		}

		#endregion
	}
}
