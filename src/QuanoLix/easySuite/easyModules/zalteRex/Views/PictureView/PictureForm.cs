/*
 * Shows a picture and lets the user replace it with an image file, handing back both the file name
 * and an encoded copy of the picture. The constructor puts the caller's file name and encoded text
 * into two controls. From then on, any change to the hidden label's text repaints the picture
 * through ShowPicture. Browse and OK write new encoded text into that label, which is how the
 * caller reads the result after the dialog closes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.PictureView
{
	/// <summary>
	/// The dialog a project's (or category item's) picture is chosen in: it shows the picture
	/// held now, lets the user browse for an image file, and on OK gives back the file name in
	/// textBoxFileName and the picture itself, encoded, in labelEmbeddedImage.
	/// </summary>
	public class PictureForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Module name passed to the error logger.
		/// </summary>
		private const string MODULENAME = "PictureForm.cs";

		public ErrorLogger errorLogger = new ErrorLogger();
		public CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

		public easyModule currentModule;
		public Form mdiParent;

		public Panel panelDesignImage;
		public PictureBox pictureBoxDesignImage;
		public Label labelFileName;
		public TextBox textBoxFileName;
		public Label labelEmbeddedImage;
		public Button buttonBrowse;
		public Button buttonOK;
		public Button buttonCancel;

		private System.ComponentModel.IContainer components = null;

		public PictureForm(string imagefilename, string embeddedimage, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();

			mdiParent = mdiparent;
			currentModule = currentmodule;

			// The file name is set before the encoded text. The label's TextChanged handler is
			// already wired by InitializeComponent, and when it runs ShowPicture here, the
			// fallback to the file name must already see this value.
			textBoxFileName.Text = imagefilename;
			labelEmbeddedImage.Text = embeddedimage;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PictureForm));
			this.components = new System.ComponentModel.Container();
			this.panelDesignImage = new System.Windows.Forms.Panel();
			this.pictureBoxDesignImage = new System.Windows.Forms.PictureBox();
			this.labelFileName = new System.Windows.Forms.Label();
			this.textBoxFileName = new System.Windows.Forms.TextBox();
			this.labelEmbeddedImage = new System.Windows.Forms.Label();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.panelDesignImage.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelDesignImage
			// 
			this.panelDesignImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelDesignImage.Controls.Add(this.pictureBoxDesignImage);
			this.panelDesignImage.Location = new System.Drawing.Point(8, 8);
			this.panelDesignImage.Name = "panelDesignImage";
			this.panelDesignImage.Size = new System.Drawing.Size(376, 260);
			this.panelDesignImage.TabIndex = 0;
			// 
			// pictureBoxDesignImage
			// 
			this.pictureBoxDesignImage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxDesignImage.Name = "pictureBoxDesignImage";
			this.pictureBoxDesignImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBoxDesignImage.TabIndex = 0;
			this.pictureBoxDesignImage.TabStop = false;
			// 
			// labelFileName
			// 
			this.labelFileName.Location = new System.Drawing.Point(8, 280);
			this.labelFileName.Name = "labelFileName";
			this.labelFileName.Size = new System.Drawing.Size(64, 20);
			this.labelFileName.TabIndex = 1;
			this.labelFileName.Text = "File name:";
			// 
			// textBoxFileName
			// 
			this.textBoxFileName.Location = new System.Drawing.Point(76, 278);
			this.textBoxFileName.Name = "textBoxFileName";
			this.textBoxFileName.ReadOnly = true;
			this.textBoxFileName.Size = new System.Drawing.Size(224, 20);
			this.textBoxFileName.TabIndex = 2;
			// 
			// labelEmbeddedImage
			// 
			this.labelEmbeddedImage.Location = new System.Drawing.Point(8, 304);
			this.labelEmbeddedImage.Name = "labelEmbeddedImage";
			this.labelEmbeddedImage.Size = new System.Drawing.Size(0, 0);
			this.labelEmbeddedImage.TabIndex = 3;
			this.labelEmbeddedImage.Visible = false;
			this.labelEmbeddedImage.TextChanged += new System.EventHandler(this.labelEmbeddedImage_TextChanged);
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Location = new System.Drawing.Point(308, 276);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(76, 23);
			this.buttonBrowse.TabIndex = 4;
			this.buttonBrowse.Text = "&Browse...";
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(228, 312);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 5;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(309, 312);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 6;
			this.buttonCancel.Text = "&Cancel";
			// 
			// PictureForm
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(392, 344);
			this.Controls.Add(this.panelDesignImage);
			this.Controls.Add(this.labelFileName);
			this.Controls.Add(this.textBoxFileName);
			this.Controls.Add(this.labelEmbeddedImage);
			this.Controls.Add(this.buttonBrowse);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PictureForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Picture";
			this.Load += new System.EventHandler(this.PictureForm_Load);
			this.panelDesignImage.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Shows the embedded picture, or the picture file when nothing is embedded.
		/// </summary>
		private void PictureForm_Load(object sender, EventArgs e)
		{
			ShowPicture();
		}

		private void labelEmbeddedImage_TextChanged(object sender, EventArgs e)
		{
			ShowPicture();
		}

		private void ShowPicture()
		{
			try
			{
				Image image = null;
				// Encoded text wins over the file, and the file is read only when it exists. With
				// both empty, image stays null and the box is cleared.
				if (labelEmbeddedImage.Text != "")
				{
					image = commonFormFunctions.GetDecodedImage(labelEmbeddedImage.Text);
				}
				else if (textBoxFileName.Text != "" && File.Exists(textBoxFileName.Text))
				{
					image = Image.FromFile(textBoxFileName.Text);
				}
				pictureBoxDesignImage.Image = image;
			}
			catch (Exception ex)
			{
				// A decode or load failure clears the box instead of leaving the previous picture,
				// and the failure is logged.
				pictureBoxDesignImage.Image = null;
				errorLogger.LogError(MODULENAME, "ShowPicture()", ex.Message, ex.StackTrace, ex);
			}
		}

		/// <summary>
		/// Lets the user pick an image file; the picture is embedded from it at once.
		/// </summary>
		public virtual void buttonBrowse_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog openFileDialog = new OpenFileDialog())
			{
				openFileDialog.Title = "Choose a Picture";
				openFileDialog.Filter = "Image files (*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tif;*.tiff)|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tif;*.tiff|All files (*.*)|*.*";
				if (textBoxFileName.Text != "")
				{
					try
					{
						// GetDirectoryName throws ArgumentException on a path with invalid
						// characters, and the dialog then opens in its default folder.
						openFileDialog.InitialDirectory = Path.GetDirectoryName(textBoxFileName.Text);
					}
					catch (ArgumentException)
					{
					}
				}
				if (openFileDialog.ShowDialog(this) == DialogResult.OK)
				{
					// The name is set first, so when the label change below triggers ShowPicture,
					// both fields already describe the new file.
					textBoxFileName.Text = openFileDialog.FileName;
					labelEmbeddedImage.Text = commonFormFunctions.EncodeResource(openFileDialog.FileName, "System.Image");
				}
			}
		}

		/// <summary>
		/// Embeds the named file when that has not been done yet, and closes with OK.
		/// </summary>
		public virtual void buttonOK_Click(object sender, EventArgs e)
		{
			// Covers a file name passed in without encoded text: it is encoded only on OK, and
			// only if the file exists. Existing encoded text is kept as it is.
			if (labelEmbeddedImage.Text == "" && textBoxFileName.Text != "" && File.Exists(textBoxFileName.Text))
			{
				labelEmbeddedImage.Text = commonFormFunctions.EncodeResource(textBoxFileName.Text, "System.Image");
			}
			// Cancel needs no handler, because its button's DialogResult and the form's
			// CancelButton close the dialog.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
