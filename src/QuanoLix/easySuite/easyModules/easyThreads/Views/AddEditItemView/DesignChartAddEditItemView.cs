/*
 * Runs a resizable dialog for adding or editing a design chart record held in a DataRow. Each
 * constructor creates the controls, stores the row, mode, parent form and module, and passes the
 * same arguments to a matching DesignChartAddEditItemController. SetFields copies the row's
 * columns into the text boxes, or puts a default title in the name box when there is no row, and
 * ValidateForm requires the two starred fields. The Picture button opens a PictureForm seeded from
 * two hidden labels, and on OK writes the chosen file name and embedded image back to those labels
 * and to the row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.PictureView;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.AddEditItemView
{
	public class DesignChartAddEditItemView : IAddEditItemView
	{
		private const string MODULENAME	= "DesignChartAddEditItemView.cs";
		/// <summary>
		/// Image shown in the picture dialog's picture box; only the constructor that takes an
		/// image sets it, so the other two leave it null.
		/// </summary>
		public Image currentImage = null;


		public DesignChartAddEditItemView(DataRow datarow, String mode, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();
			currentDataRow = datarow;
			SetMode( mode );
			mdiParent = mdiparent;
			itemName = "Design Chart";
			currentModule = currentmodule;
			addEditItemController = new DesignChartAddEditItemController(datarow, mode, mdiparent, currentModule);
		}
		/// <summary>
		/// For a new chart whose name box should start with a given title; only this constructor
		/// sets defaultChartTitle, which SetFields uses when the row is null.
		/// </summary>
		public DesignChartAddEditItemView(DataRow datarow, String mode, Form mdiparent, String defaultcharttitle, easyModule currentmodule)
		{
			InitializeComponent();
			currentDataRow = datarow;
			SetMode( mode );
			mdiParent = mdiparent;
			itemName = "Design Chart";
			defaultChartTitle = defaultcharttitle;
			currentModule = currentmodule;
			addEditItemController = new DesignChartAddEditItemController(datarow, mode, mdiparent, defaultcharttitle, currentModule);
		}
		public DesignChartAddEditItemView(DataRow datarow, String mode, Form mdiparent, System.Drawing.Image image, easyModule currentmodule)
		{
			InitializeComponent();
			currentDataRow = datarow;
			SetMode( mode );
			mdiParent = mdiparent;
			itemName = "Design Chart";
			currentImage = image;
			currentModule = currentmodule;
			addEditItemController = new DesignChartAddEditItemController(datarow, mode, mdiparent, image, currentModule);
		}

		/// <summary>
		/// Disposes the designer's component container before the base form does its own disposal.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		public override void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DesignChartAddEditItemView));
			labelNameRequired = new System.Windows.Forms.Label();
			labelName = new System.Windows.Forms.Label();
			textBoxName = new System.Windows.Forms.TextBox();
			labelDisplayNameRequired = new System.Windows.Forms.Label();
			labelDisplayName = new System.Windows.Forms.Label();
			textBoxDisplayName = new System.Windows.Forms.TextBox();
			labelFileName = new System.Windows.Forms.Label();
			textBoxFileName = new System.Windows.Forms.TextBox();
			labelAmount = new System.Windows.Forms.Label();
			textBoxAmount = new System.Windows.Forms.TextBox();
			labelInventoryLocation = new System.Windows.Forms.Label();
			textBoxInventoryLocation = new System.Windows.Forms.TextBox();
			labelDescription = new System.Windows.Forms.Label();
			textBoxDescription = new System.Windows.Forms.TextBox();
			labelImageFileName = new System.Windows.Forms.Label();
			labelEmbeddedImage = new System.Windows.Forms.Label();
			labelRequiredText = new System.Windows.Forms.Label();
			buttonPicture = new System.Windows.Forms.Button();
			buttonOK = new System.Windows.Forms.Button();
			buttonCancel = new System.Windows.Forms.Button();
			SuspendLayout();
			// 
			// labelNameRequired
			// 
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
			this.labelName.Visible = true;
			this.labelName.Name = "labelName";
			this.labelName.Location = new System.Drawing.Point(8, 10);
			this.labelName.Size = new System.Drawing.Size(120, 17);
			this.labelName.TabIndex = 0;
			this.labelName.Text = "Design Name:";
			// 
			// textBoxName
			// 
			this.textBoxName.Visible = true;
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Location = new System.Drawing.Point(110, 8);
			this.textBoxName.Size = new System.Drawing.Size(220, 20);
			this.textBoxName.TabIndex = 1;
			this.textBoxName.Text = "";
			this.labelDisplayNameRequired.Location = new System.Drawing.Point(2, 38);
			this.labelDisplayNameRequired.Name = "labelDisplayNameRequired";
			this.labelDisplayNameRequired.Size = new System.Drawing.Size(6, 17);
			this.labelDisplayNameRequired.TabIndex = 0;
			this.labelDisplayNameRequired.Text = "*";
			this.labelDisplayNameRequired.ForeColor = System.Drawing.Color.Red;
			this.labelDisplayNameRequired.Visible = true;
			// 
			// labelDisplayName
			// 
			this.labelDisplayName.Location = new System.Drawing.Point(8, 38);
			this.labelDisplayName.Name = "labelDisplayName";
			this.labelDisplayName.Size = new System.Drawing.Size(120, 17);
			this.labelDisplayName.TabIndex = 2;
			this.labelDisplayName.Visible = true;
			this.labelDisplayName.Text = "Design Set Name:";
			// 
			// textBoxDisplayName
			// 
			this.textBoxDisplayName.Name = "textBoxDisplayName";
			this.textBoxDisplayName.Visible = true;
			this.textBoxDisplayName.Location = new System.Drawing.Point(110, 40);
			this.textBoxDisplayName.Size = new System.Drawing.Size(220, 40);
			this.textBoxDisplayName.Text = "";
			this.textBoxDisplayName.TabIndex = 3;
			// 
			// labelFileName
			// 
			this.labelFileName.Visible = true;
			this.labelFileName.Name = "labelFileName";
			this.labelFileName.Location = new System.Drawing.Point(8, 70);
			this.labelFileName.Size = new System.Drawing.Size(120, 17);
			this.labelFileName.TabIndex = 4;
			this.labelFileName.Text = "Designed by:";
			// 
			// textBoxFileName
			// 
			this.textBoxFileName.Visible = true;
			this.textBoxFileName.Name = "textBoxFileName";
			this.textBoxFileName.Location = new System.Drawing.Point(110, 70);
			this.textBoxFileName.Size = new System.Drawing.Size(220, 40);
			this.textBoxFileName.Text = "";
			this.textBoxFileName.TabIndex = 5;
			// 
			// labelAmount
			// 
			this.labelAmount.Visible = true;
			this.labelAmount.Name = "labelAmount";
			this.labelAmount.Location = new System.Drawing.Point(8, 100);
			this.labelAmount.Size = new System.Drawing.Size(120, 17);
			this.labelAmount.TabIndex = 6;
			this.labelAmount.Text = "Company:";
			// 
			// textBoxAmount
			// 
			this.textBoxAmount.Visible = true;
			this.textBoxAmount.Name = "textBoxAmount";
			this.textBoxAmount.Location = new System.Drawing.Point(110, 100);
			this.textBoxAmount.Size = new System.Drawing.Size(220, 40);
			textBoxAmount.Text = "";
			textBoxAmount.TabIndex = 7;
			// 
			// labelInventoryLocation
			// 
			this.labelInventoryLocation.Visible = true;
			this.labelInventoryLocation.Name = "labelInventoryLocation";
			this.labelInventoryLocation.Location = new System.Drawing.Point(8, 130);
			this.labelInventoryLocation.Size = new System.Drawing.Size(120, 17);
			this.labelInventoryLocation.TabIndex = 82;
			this.labelInventoryLocation.Text = "Copyright:";
			// 
			// textBoxInventoryLocation
			// 
			this.textBoxInventoryLocation.Visible = true;
			this.textBoxInventoryLocation.Name = "textBoxInventoryLocation";
			this.textBoxInventoryLocation.Location = new System.Drawing.Point(110, 130);
			this.textBoxInventoryLocation.Size = new System.Drawing.Size(220, 40);
			textBoxInventoryLocation.Text = "";
			textBoxInventoryLocation.TabIndex = 9;
			// 
			// labelDescription
			// 
			this.labelDescription.Visible = true;
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Location = new System.Drawing.Point(8, 160);
			this.labelDescription.Size = new System.Drawing.Size(120, 17);
			this.labelDescription.TabIndex = 10;
			this.labelDescription.Text = "Notes:";
			// 
			// textBoxDescription
			// 
			this.textBoxDescription.Visible = true;
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxDescription.Location = new System.Drawing.Point(110, 160);
			this.textBoxDescription.Size = new System.Drawing.Size(220, 40);
			this.textBoxDescription.Text = "";
			this.textBoxDescription.TabIndex = 11;
			// 
			// labelImageFileName
			// 
			this.labelImageFileName.Location = new System.Drawing.Point(8, 10);
			this.labelImageFileName.Name = "labelImageFileName";
			this.labelImageFileName.Size = new System.Drawing.Size(8, 17);
			this.labelImageFileName.TabIndex = 12;
			this.labelImageFileName.Visible = false;
			// 
			// labelEmbeddedImage
			// 
			this.labelEmbeddedImage.Location = new System.Drawing.Point(8, 10);
			this.labelEmbeddedImage.Name = "labelEmbeddedImage";
			this.labelEmbeddedImage.Size = new System.Drawing.Size(8, 17);
			this.labelEmbeddedImage.TabIndex = 13;
			this.labelEmbeddedImage.Visible = false;
			// 
			// labelRequiredText
			// 
			this.labelRequiredText.Location = new System.Drawing.Point(2, 207);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new System.Drawing.Size(120, 17);
			this.labelRequiredText.TabIndex = 6;
			this.labelRequiredText.Text = "* Required Field";
			this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
			this.labelRequiredText.Visible = true;
			// 
			// buttonPicture
			// 
			this.buttonPicture.Location = new System.Drawing.Point(8, 210);
			this.buttonPicture.Name = "buttonPicture";
			this.buttonPicture.Visible = true;
			this.buttonPicture.Text = "&Picture...";
			this.buttonPicture.Size = new System.Drawing.Size(75, 23);
			this.buttonPicture.TabIndex = 14;
			this.buttonPicture.Click += new System.EventHandler(buttonPicture_Click);

			buttonOK.Location = new System.Drawing.Point(176, 210);
			buttonOK.Name = "buttonOK";
			buttonOK.Size = new System.Drawing.Size(75, 23);
			buttonOK.TabIndex = 15;
			buttonOK.Text = "&OK";
			buttonOK.Click +=new System.EventHandler(buttonOK_Click);

			buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			buttonCancel.Location = new System.Drawing.Point(256, 210);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Size = new System.Drawing.Size(75, 23);
			buttonCancel.TabIndex = 16;
			buttonCancel.Text = "&Cancel";
			buttonCancel.Click +=new System.EventHandler(buttonCancel_Click);
			// 
			// DesignChartAddEditItemView
			// 
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			ClientSize = new System.Drawing.Size(336, 228);
			Controls.Add(labelNameRequired);
			Controls.Add(labelName);
			Controls.Add(textBoxName);
			Controls.Add(labelDisplayNameRequired);
			Controls.Add(labelDisplayName);
			Controls.Add(textBoxDisplayName);
			Controls.Add(labelFileName);
			Controls.Add(textBoxFileName);
			Controls.Add(labelAmount);
			Controls.Add(textBoxAmount);
			Controls.Add(labelInventoryLocation);
			Controls.Add(textBoxInventoryLocation);
			Controls.Add(labelDescription);
			Controls.Add(textBoxDescription);
			Controls.Add(labelImageFileName);
			Controls.Add(labelEmbeddedImage);
			Controls.Add(labelRequiredText);
			Controls.Add(buttonPicture);
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			Name = "DesignChartAddEditItemView";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Add/Edit Design Chart";
			this.Load +=new System.EventHandler(AddEditItemView_Load);
			this.Activated +=new System.EventHandler(AddEditItemView_Activated);
			Resize += new System.EventHandler(AddEditItemView_Resize);
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			ClientSize = new System.Drawing.Size(342, 240);
			ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Focuses firstTextBox on the first activation where it exists; setFocus then stays true,
		/// so returning to the dialog later leaves the caret where the user left it.
		/// </summary>
		public override void AddEditItemView_Activated(object sender, EventArgs e)
		{
			if(!setFocus)
			{
				if(firstTextBox != null)
				{
					firstTextBox.Focus();
					setFocus = true;
				}
			}
		}

		/// <summary>
		/// Buttons are placed first, measured from the bottom-right corner. With a margin of 8 and
		/// a 342x240 client area, Cancel lands at x 342-8-75 = 259 and y 240-8-23 = 209, and OK at
		/// x 259-8-75 = 176.
		/// </summary>
		public override void AddEditItemView_Resize(object sender, System.EventArgs e)
		{
			buttonPicture.Left = margin;
			buttonPicture.Top = this.ClientSize.Height - margin - buttonPicture.Height;
			buttonCancel.Left = this.ClientSize.Width - margin - buttonCancel.Width;
			buttonCancel.Top = this.ClientSize.Height - margin - buttonCancel.Height;
			buttonOK.Left = buttonCancel.Left - margin - buttonOK.Width;
			buttonOK.Top = buttonCancel.Top;
			labelRequiredText.Left = margin;
			labelRequiredText.Top = buttonOK.Top - margin - labelRequiredText.Height;

			labelNameRequired.Left = margin;
			labelNameRequired.Top = margin;
			labelName.Left = labelNameRequired.Left + margin;
			// Each label is stepped down from the label above plus labelOffset, while each text
			// box is stepped from the box above, so the two columns are placed independently.
			labelName.Top = margin + labelOffset;
			textBoxName.Left = labelName.Left + labelName.Width + margin;
			textBoxName.Top = margin;
			textBoxName.Width = ClientSize.Width - margin - textBoxName.Left;

			labelDisplayName.Left = labelName.Left;
			labelDisplayName.Top = labelName.Top  + labelName.Height + margin + labelOffset;
			textBoxDisplayName.Left = labelDisplayName.Left + labelDisplayName.Width + margin;
			textBoxDisplayName.Top = textBoxName.Top + textBoxName.Height + margin;
			textBoxDisplayName.Width = ClientSize.Width - margin - textBoxDisplayName.Left;

			labelFileName.Left = labelName.Left;
			labelFileName.Top = labelDisplayName.Top + labelDisplayName.Height + margin + labelOffset;
			textBoxFileName.Left = labelFileName.Left + labelFileName.Width + margin;
			textBoxFileName.Top = textBoxDisplayName.Top + textBoxDisplayName.Height + margin;
			textBoxFileName.Width = ClientSize.Width - margin - textBoxFileName.Left;

			labelAmount.Left = labelName.Left;
			labelAmount.Top = labelFileName.Top + labelFileName.Height + margin + labelOffset;
			textBoxAmount.Left = labelAmount.Left + labelAmount.Width + margin;
			textBoxAmount.Top = textBoxFileName.Top + textBoxFileName.Height + margin;
			textBoxAmount.Width = ClientSize.Width - margin - textBoxAmount.Left;

			labelInventoryLocation.Left = labelName.Left;
			labelInventoryLocation.Top = labelAmount.Top + labelAmount.Height + margin + labelOffset;
			textBoxInventoryLocation.Left = labelInventoryLocation.Left + labelInventoryLocation.Width + margin;
			textBoxInventoryLocation.Top = textBoxAmount.Top + textBoxAmount.Height + margin;
			textBoxInventoryLocation.Width = ClientSize.Width - margin - textBoxInventoryLocation.Left;

			labelDescription.Left = labelName.Left;
			labelDescription.Top = labelInventoryLocation.Top + labelInventoryLocation.Height + margin + labelOffset;
			textBoxDescription.Left = labelDescription.Left + labelDescription.Width + margin;
			textBoxDescription.Top = textBoxInventoryLocation.Top + textBoxInventoryLocation.Height + margin;
			textBoxDescription.Width = ClientSize.Width - margin - textBoxDescription.Left;
			// The notes box takes all the height left above the required-field note, so it is the
			// only field that grows when the form gets taller.
			textBoxDescription.Height = labelRequiredText.Top - margin - textBoxDescription.Top;
		}

		public override void buttonPicture_Click(Object sender, System.EventArgs e)
		{
			DesignCharts designChartsDAO = new DesignCharts();
			String fileName = "";
			String embeddedImage = "";
			if(currentDataRow != null)
			{
				fileName = currentDataRow[designChartsDAO.FIELD_DESIGNCHARTIMAGEFILENAME].ToString().Replace("&apos;", "'");
				embeddedImage = currentDataRow[designChartsDAO.FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString();
			}
			// The stored file name holds apostrophes as "&apos;". They are turned back into "'"
			// for the picture dialog and encoded again on OK.
			fileName = labelImageFileName.Text.Replace("&apos;", "'");
			embeddedImage = labelEmbeddedImage.Text;
			// The dialog is owned by this form and is disposed when the block ends, so its file
			// name box and embedded-image label are read inside the block.
			using(pictureForm = new PictureForm(fileName, embeddedImage, mdiParent, currentModule))
			{
				pictureForm.pictureBoxDesignImage.Image = currentImage;
				if(pictureForm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
				{
					// Apostrophes from the dialog are stored again as "&apos;". Without a row, the
					// chosen values are kept only in the hidden labels.
					labelImageFileName.Text = pictureForm.textBoxFileName.Text.Replace("'", "&apos;");
					labelEmbeddedImage.Text = pictureForm.labelEmbeddedImage.Text;
					if(currentDataRow != null)
					{
						currentDataRow[designChartsDAO.FIELD_DESIGNCHARTIMAGEFILENAME] = labelImageFileName.Text;
						currentDataRow[designChartsDAO.FIELD_DESIGNCHARTEMBEDDEDIMAGE] = labelEmbeddedImage.Text;
					}
					
				}
			}
		}

		/// <summary>
		/// Returns true only when a row was loaded; for a new chart it only fills the name box with
		/// defaultChartTitle and returns false.
		/// </summary>
		public override bool SetFields()
		{
			bool				result;
			
			result = false;
			// don't show image names
			labelImageFileName.SendToBack();
			labelEmbeddedImage.SendToBack();
			// In the designer layout, the 120-pixel name labels start at x 8 and overlap the text
			// boxes that start at x 110, so they are moved behind them.
			labelName.SendToBack();
			labelDisplayName.SendToBack();

			if(currentDataRow != null)
			{
				DesignCharts designChartsDAO = new DesignCharts();
				// show data on screen
				textBoxName.Text = currentDataRow[designChartsDAO.FIELD_DESIGNCHARTNAME].ToString();
				textBoxDisplayName.Text = currentDataRow[designChartsDAO.FIELD_DESIGNCHARTPATTERNNAME].ToString();
				textBoxFileName.Text = currentDataRow[designChartsDAO.FIELD_DESIGNCHARTDESIGNEDBY].ToString();
				textBoxAmount.Text = currentDataRow[designChartsDAO.FIELD_DESIGNCHARTCOMPANY].ToString();
				textBoxInventoryLocation.Text = currentDataRow[designChartsDAO.FIELD_DESIGNCHARTCOPYRIGHT].ToString();
				textBoxDescription.Text = currentDataRow[designChartsDAO.FIELD_DESIGNCHARTNOTES].ToString();
				// The hidden labels carry the image file name and embedded image between this
				// method, the Picture dialog and the row.
				labelImageFileName.Text = currentDataRow[designChartsDAO.FIELD_DESIGNCHARTIMAGEFILENAME].ToString();
				labelEmbeddedImage.Text = currentDataRow[designChartsDAO.FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString();
				designChartsDAO = null;
				result = true;
			}
			else
			{
				textBoxName.Text = defaultChartTitle;
			}
			Refresh();
			return result;
		}

		public override bool ValidateForm()
		{
			// The parameterless form validates without asking for a duplicate-name check.
			bool shouldCheckForDuplicateName = false;
			bool result = ValidateForm(shouldCheckForDuplicateName);
			return result;
		}
		/// <summary>
		/// Both checks run. When both boxes are empty, the Design Set Name message is shown and
		/// focus ends in that box, because the later check overwrites reason and message.
		/// </summary>
		public override bool ValidateForm(bool shouldCheckForDuplicateName)
		{
			bool result = true;
			string message = "";
			string reason = "";

			if(textBoxName != null)
			{
				if(textBoxName.Text == "")
				{
					result = false;
					reason = "Missing Design Name";
					message = "You must enter a Design Name.";
					textBoxName.Focus();
				}
				if(textBoxDisplayName.Text == "")
				{
					result = false;
					reason = "Missing Design Set Name";
					message = "You must enter a Design Set Name.";
					textBoxDisplayName.Focus();
				}
			}
			if(message != "")
			{
				commonFormFunctions.MsgBox(this, message, reason, MessageBoxButtons.OK);
			}
			return result;
		}
 	}
}
