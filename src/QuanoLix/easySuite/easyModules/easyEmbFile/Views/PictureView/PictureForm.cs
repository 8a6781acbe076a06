/*
 * Lets the user choose, replace or clear one picture and returns the choice through public
 * controls. The constructor keeps the starting file name and embedded text. On load, the embedded
 * text is decoded if present; otherwise the named file is read through GetFullFileName and
 * GetImage. Browse reads a newly picked file through ImageManager and, when it yields a picture,
 * fills the picture box, the file name box and the hidden embedded label together, while Remove
 * clears all three.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using QuanoLix.easySuite.CommonDialogFunctions;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.ImageController;
using QuanoLix.easySuite.Controllers.Logger;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.PictureView
{
	/// <summary>
	/// Dialog that picks the picture of a design, category item or rating: an image file or an
	/// embroidery design file (drawn through the suite's image manager). On OK, textBoxFileName
	/// holds the file's name and labelEmbeddedImage the picture as embedded text.
	/// </summary>
	public class PictureForm : System.Windows.Forms.Form
	{
		private const string MODULENAME = "PictureForm.cs";

		public Form mdiParent;
		public easyModule currentModule;

		public System.Windows.Forms.Panel panelDesignImage;
		public System.Windows.Forms.PictureBox pictureBoxDesignImage;
		public System.Windows.Forms.Label labelFileName;
		public System.Windows.Forms.TextBox textBoxFileName;
		public System.Windows.Forms.Label labelEmbeddedImage;
		public System.Windows.Forms.Button buttonBrowse;
		public System.Windows.Forms.Button buttonRemove;
		public System.Windows.Forms.Button buttonOK;
		public System.Windows.Forms.Button buttonCancel;

		public ErrorLogger errorLogger = new ErrorLogger();
		private CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

		/// <summary>
		/// These are starting values only: they are read once in PictureForm_Load and never
		/// updated, so later picks live only in the controls.
		/// </summary>
		private string imageFileName = "";
		private string embeddedImage = "";

		#region Constructor
		public PictureForm(string imagefilename, string embeddedimage, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();
			// Nulls become empty strings so the != "" tests in PictureForm_Load can choose between
			// the embedded text and the file.
			imageFileName = imagefilename ?? "";
			embeddedImage = embeddedimage ?? "";
			mdiParent = mdiparent;
			currentModule = currentmodule;
		}
		#endregion

		#region InitializeComponent
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PictureForm));
			this.panelDesignImage = new System.Windows.Forms.Panel();
			this.pictureBoxDesignImage = new System.Windows.Forms.PictureBox();
			this.labelFileName = new System.Windows.Forms.Label();
			this.textBoxFileName = new System.Windows.Forms.TextBox();
			this.labelEmbeddedImage = new System.Windows.Forms.Label();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.buttonRemove = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.panelDesignImage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxDesignImage)).BeginInit();
			this.SuspendLayout();
			// 
			// panelDesignImage
			// 
			this.panelDesignImage.BackColor = System.Drawing.Color.White;
			this.panelDesignImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelDesignImage.Controls.Add(this.pictureBoxDesignImage);
			this.panelDesignImage.Location = new System.Drawing.Point(10, 10);
			this.panelDesignImage.Name = "panelDesignImage";
			this.panelDesignImage.Size = new System.Drawing.Size(344, 150);
			this.panelDesignImage.TabIndex = 0;
			// 
			// pictureBoxDesignImage
			// 
			this.pictureBoxDesignImage.BackColor = System.Drawing.Color.White;
			this.pictureBoxDesignImage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxDesignImage.Name = "pictureBoxDesignImage";
			this.pictureBoxDesignImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBoxDesignImage.TabStop = false;
			// 
			// labelFileName
			// 
			this.labelFileName.Location = new System.Drawing.Point(10, 172);
			this.labelFileName.Name = "labelFileName";
			this.labelFileName.Size = new System.Drawing.Size(64, 16);
			this.labelFileName.Text = "File Name:";
			// 
			// textBoxFileName
			// 
			this.textBoxFileName.Location = new System.Drawing.Point(78, 170);
			this.textBoxFileName.Name = "textBoxFileName";
			this.textBoxFileName.Size = new System.Drawing.Size(196, 20);
			this.textBoxFileName.TabIndex = 1;
			// 
			// labelEmbeddedImage
			// 
			this.labelEmbeddedImage.Name = "labelEmbeddedImage";
			this.labelEmbeddedImage.Visible = false;
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Location = new System.Drawing.Point(280, 168);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
			this.buttonBrowse.TabIndex = 2;
			this.buttonBrowse.Text = "&Browse...";
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// buttonRemove
			// 
			this.buttonRemove.Location = new System.Drawing.Point(10, 204);
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Size = new System.Drawing.Size(75, 23);
			this.buttonRemove.TabIndex = 3;
			this.buttonRemove.Text = "&Remove";
			this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(200, 204);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(280, 204);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "&Cancel";
			// 
			// PictureForm
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(364, 237);
			this.Controls.Add(this.panelDesignImage);
			this.Controls.Add(this.labelFileName);
			this.Controls.Add(this.textBoxFileName);
			this.Controls.Add(this.labelEmbeddedImage);
			this.Controls.Add(this.buttonBrowse);
			this.Controls.Add(this.buttonRemove);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "PictureForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add/Edit Picture";
			this.Load += new System.EventHandler(this.PictureForm_Load);
			this.panelDesignImage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxDesignImage)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Event handlers
		/// <summary>
		/// Shows the picture given: the embedded one, else the one in the file.
		/// </summary>
		private void PictureForm_Load(object sender, EventArgs e)
		{
			try
			{
				CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
				textBoxFileName.Text = commonFormatFunctions.FormatStringForDisplay(imageFileName);
				commonFormatFunctions = null;

				labelEmbeddedImage.Text = embeddedImage;
				// The embedded text wins, and the file is read only when none was given. With
				// neither, the picture box stays empty.
				if (embeddedImage != "")
				{
					pictureBoxDesignImage.Image = commonFormFunctions.GetDecodedImage(embeddedImage);
				}
				else if (imageFileName != "")
				{
					pictureBoxDesignImage.Image = GetImage(GetFullFileName(imageFileName));
				}
			}
			catch (Exception ex)
			{
				// A failure is logged, and the dialog still opens with whatever was set before the
				// exception.
				errorLogger.LogError(MODULENAME, "PictureForm_Load()", ex.Message + Environment.NewLine + "imageFileName = " + imageFileName, ex.StackTrace, ex);
			}
		}

		/// <summary>
		/// Picks an image or embroidery design file and shows its picture.
		/// </summary>
		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog openFileDialog = new OpenFileDialog())
			{
				DialogHelper dialogHelper = new DialogHelper(currentModule);
				// Starts in the module's remembered directory, which is updated below only after a
				// picked file yields a picture.
				openFileDialog.InitialDirectory = dialogHelper.GetDefaultDirectory();
				openFileDialog.Filter = "Pictures and embroidery designs|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.pes;*.jef;*.pcs;*.sew;*.xxx;*.dst;*.exp|All files|*.*";
				if (openFileDialog.ShowDialog(this) == DialogResult.OK)
				{
					string fileName = openFileDialog.FileName;
					Image image = GetImage(fileName);
					// GetImage returns null both for files without a picture and on errors it has
					// logged. Then the message is shown, and the previous picture, name and
					// embedded text stay as they were.
					if (image == null)
					{
						commonFormFunctions.MsgBox(this, "This file is not an image and cannot be used for an image.", "Add/Edit Picture", MessageBoxButtons.OK);
					}
					else
					{
						pictureBoxDesignImage.Image = image;
						textBoxFileName.Text = fileName;
						// If encoding throws, GetEmbeddedImage returns an empty string, so the
						// picture shows while the hidden label holds nothing.
						labelEmbeddedImage.Text = GetEmbeddedImage(image, fileName);
						dialogHelper.SetDefaultDirectory(dialogHelper.GetDirectoryFromFileName(fileName));
					}
				}
				dialogHelper = null;
			}
		}

		private void buttonRemove_Click(object sender, EventArgs e)
		{
			// Clears the name, the embedded text and the picture together, so OK returns an empty
			// choice.
			textBoxFileName.Text = "";
			labelEmbeddedImage.Text = "";
			pictureBoxDesignImage.Image = null;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
		#endregion

		#region Images
		/// <summary>
		/// The picture of the file (an image, or the drawing of an embroidery design); null when the
		/// file is missing or holds no picture.
		/// </summary>
		private Image GetImage(string fileName)
		{
			// Stays null when ImageManager throws, because the error is logged rather than passed
			// to the caller.
			Image image = null;
			try
			{
				ImageManager imageManager = new ImageManager(currentModule);
				image = imageManager.GetImage(fileName);
				imageManager = null;
			}
			catch (Exception ex)
			{
				errorLogger.LogError(MODULENAME, "GetImage()", ex.Message + Environment.NewLine + "fileName = " + fileName, ex.StackTrace, ex);
			}
			return image;
		}

		/// <summary>
		/// Returns the picture as text from ImageManager for the hidden label, or an empty string
		/// when that call throws.
		/// </summary>
		private string GetEmbeddedImage(Image image, string fileName)
		{
			string embedded = "";
			try
			{
				ImageManager imageManager = new ImageManager(currentModule);
				embedded = imageManager.GetEmbeddedImage(image, fileName);
				imageManager = null;
			}
			catch (Exception ex)
			{
				errorLogger.LogError(MODULENAME, "GetEmbeddedImage()", ex.Message + Environment.NewLine + "fileName = " + fileName, ex.StackTrace, ex);
			}
			return embedded;
		}

		/// <summary>
		/// A name starting with "/" or "\" is under the program's folder.
		/// </summary>
		private string GetFullFileName(string fileName)
		{
			// The program directory is prefixed by plain concatenation, e.g. Directory_Program
			// C:\App and \pics\a.png give C:\App\pics\a.png. Other names, or a missing module or
			// configuration, leave the name unchanged.
			if ((fileName.StartsWith("/") || fileName.StartsWith("\\")) && currentModule != null && currentModule.systemConfig_System != null)
			{
				fileName = currentModule.systemConfig_System.Directory_Program + fileName;
			}
			return fileName;
		}
		#endregion
	}
}
