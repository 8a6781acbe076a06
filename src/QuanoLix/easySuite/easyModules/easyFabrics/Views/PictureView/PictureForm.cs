/*
 * Edits one picture, held both as a file name in the text box and as an encoded string in a hidden
 * label, with a preview in the picture box. The caller passes an encoded image, a file name or
 * both through a constructor. On load, the encoded image is decoded and shown when present;
 * otherwise a file name starting with a slash is loaded from the program directory. Browse asks
 * the controller for a file, encodes it, checks its extension and previews it. OK checks the name
 * and asks the controller for the final encoded string before closing with DialogResult.OK; Resize
 * places every control from the client size.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.CommonDialogFunctions;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.PictureController;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.PictureView
{
	/// <summary>Summary description for AddEditPicture.</summary>
    public class PictureForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Passed to the error logger as the source of every entry this form writes.
        /// </summary>
        private const string MODULENAME = "PictureForm.cs";

        //Controllers
        public Form mdiParent;
        /// <summary>
        /// Every step that touches the user or the disk goes through this controller: picking a
        /// file, extension checks, messages, program directory and the final encoding. Each handler
        /// checks it for null first.
        /// </summary>
        public PictureFormController pictureFormController;
        public easyModule currentModule;

        //Bitmap Variables
        private string imageFileName = "";

        //Controls
        public System.Windows.Forms.Panel panelDesignImage;
        public System.Windows.Forms.PictureBox pictureBoxDesignImage;
        public System.Windows.Forms.Button buttonOK;
        public System.Windows.Forms.Button buttonCancel;
        public System.Windows.Forms.Label labelFileName;
        public System.Windows.Forms.TextBox textBoxFileName;
        public System.Windows.Forms.Label labelEmbeddedImage;
        public System.Windows.Forms.Button buttonBrowse;
        public System.Windows.Forms.Button buttonRemove;

        //Error Logger
        public ErrorLogger errorLogger = new ErrorLogger();
        public CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
        /// <summary>
        /// Encoded image from the caller; when it is not empty, Load shows it and ignores
        /// imageFileName.
        /// </summary>
        private string embeddedImage = "";
        private System.ComponentModel.Container components = null;

        //Set Embedded Mode
        public enum Mode
        {
            Trial,
            Standard,
            Pro
        };

        #region Constructors

        /// <summary>
        /// The controller is built without a module, and mdiParent stays null, so SetLocation puts
        /// the form at (50, 50).
        /// </summary>
        public PictureForm()
        {
            //Required for Windows Form Designer support
            InitializeComponent();
            this.pictureFormController = new PictureFormController();
        }

        public PictureForm(easyModule currentmodule)
        {
            //Required for Windows Form Designer support
            InitializeComponent();
            this.currentModule = currentmodule;
            this.pictureFormController = new PictureFormController(currentModule);
        }

        /// <summary>
        /// Used when only an encoded image is known; imageFileName keeps its empty default, so the
        /// text box starts blank.
        /// </summary>
        public PictureForm(string embeddedimage, Form mdiparent, easyModule currentmodule)
        {
            InitializeComponent();
            this.embeddedImage = embeddedimage;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.pictureFormController = new PictureFormController(currentModule);

        }

        /// <summary>
        /// The encoded image still takes precedence over the file name when both are given.
        /// </summary>
        public PictureForm(string imagefilename, string embeddedimage, Form mdiparent, easyModule currentmodule)
        {
            InitializeComponent();
            this.imageFileName = imagefilename;
            this.embeddedImage = embeddedimage;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.pictureFormController = new PictureFormController(currentModule);

        }

        #endregion Constructors

        #region Destructors

        /// <summary>
        /// Releases the designer's component container before the base form cleans up its controls.
        /// </summary>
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

        #endregion Destructors
        #region Windows Form Designer generated code
        /// <summary> Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PictureForm));
            this.panelDesignImage = new System.Windows.Forms.Panel();
            this.pictureBoxDesignImage = new System.Windows.Forms.PictureBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelFileName = new System.Windows.Forms.Label();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.labelEmbeddedImage = new System.Windows.Forms.Label();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.panelDesignImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDesignImage)).BeginInit();
            this.SuspendLayout();
            // 
            // panelDesignImage
            // 
            this.panelDesignImage.BackColor = System.Drawing.Color.White;
            this.panelDesignImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelDesignImage.Controls.Add(this.pictureBoxDesignImage);
            this.panelDesignImage.Location = new System.Drawing.Point(80, 16);
            this.panelDesignImage.Name = "panelDesignImage";
            this.panelDesignImage.Size = new System.Drawing.Size(144, 144);
            this.panelDesignImage.TabIndex = 0;
            // 
            // pictureBoxDesignImage
            // 
            this.pictureBoxDesignImage.BackColor = System.Drawing.Color.White;
            this.pictureBoxDesignImage.Location = new System.Drawing.Point(1, 1);
            this.pictureBoxDesignImage.Name = "pictureBoxDesignImage";
            this.pictureBoxDesignImage.Size = new System.Drawing.Size(142, 142);
            this.pictureBoxDesignImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxDesignImage.TabIndex = 0;
            this.pictureBoxDesignImage.TabStop = false;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(200, 208);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "&OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(280, 208);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelFileName
            // 
            this.labelFileName.Location = new System.Drawing.Point(8, 176);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(64, 16);
            this.labelFileName.TabIndex = 3;
            this.labelFileName.Text = "File Name:";
            // 
            // textBoxFileName
            // 
            this.textBoxFileName.Location = new System.Drawing.Point(72, 176);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.Size = new System.Drawing.Size(200, 20);
            this.textBoxFileName.TabIndex = 4;
            // 
            // labelEmbeddedImage
            // 
            this.labelEmbeddedImage.Location = new System.Drawing.Point(8, 8);
            this.labelEmbeddedImage.Name = "labelEmbeddedImage";
            this.labelEmbeddedImage.Size = new System.Drawing.Size(64, 16);
            this.labelEmbeddedImage.TabIndex = 3;
            this.labelEmbeddedImage.Visible = false;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(280, 176);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowse.TabIndex = 5;
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(8, 208);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(75, 23);
            this.buttonRemove.TabIndex = 6;
            this.buttonRemove.Text = "&Remove";
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // PictureForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(464, 415);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxFileName);
            this.Controls.Add(this.labelFileName);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.panelDesignImage);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PictureForm";
            this.Text = "Add/Edit Picture";
            this.Load += new System.EventHandler(this.AddEditPicture_Load);
            this.Resize += new System.EventHandler(this.AddEditPicture_Resize);
            this.panelDesignImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDesignImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Runs once when the form is first shown: place the form, show the file name, fill the
        /// preview, then lay everything out.
        /// </summary>
        public virtual void AddEditPicture_Load(object sender, System.EventArgs e)
        {
            // Declared outside the try so the catch block can include it in the log message.
            string defaultFolder = "";

            try
            {
                // Set location
                this.SetLocation();

                CommonFormatFunctions cff = new CommonFormatFunctions();
                // The raw file name is passed through the display formatter before it is shown.
                this.textBoxFileName.Text = cff.FormatStringForDisplay(this.imageFileName);
                if (this.embeddedImage != "" && this.embeddedImage != null)
                {
                    this.labelEmbeddedImage.Text = embeddedImage;
                    // The decoded image may be null; the sizing below is then skipped, but the
                    // panel is still brought forward.
                    this.pictureBoxDesignImage.Image = this.commonFormFunctions.GetDecodedImage(embeddedImage);
                    if (this.pictureBoxDesignImage.Image != null)
                    {
                        // A tall image is narrowed to keep its aspect ratio at the panel's height.
                        // Example: panel 144 high, image 200 by 288 gives ratio 0.5, width 100,
                        // and Left (144 - 100) / 2 = 22.
                        if (this.pictureBoxDesignImage.Image.Height > this.panelDesignImage.Height)
                        {
                            decimal canvasheight = (decimal)this.panelDesignImage.Height;
                            decimal imageheight = (decimal)this.pictureBoxDesignImage.Image.Height;
                            decimal ratio = canvasheight / imageheight;
                            this.pictureBoxDesignImage.Width = System.Convert.ToInt32((decimal)this.pictureBoxDesignImage.Image.Width * ratio);
                        }
                        this.pictureBoxDesignImage.Left = (this.panelDesignImage.Width - this.pictureBoxDesignImage.Width) / 2;
                    }
                    this.panelDesignImage.BringToFront();
                    this.pictureBoxDesignImage.BringToFront();
                }
                else
                {
                    //there is no embedded image, load the picture from the image file name
                    if (this.imageFileName != "" && this.imageFileName != null)
                    {
                        // Only names starting with a slash or backslash are joined to the program
                        // directory, e.g. "\images\a.jpg" becomes the directory plus that name.
                        // Any other name leaves defaultFolder empty, so the check below loads
                        // nothing.
                        if (this.imageFileName.StartsWith("/") || this.imageFileName.StartsWith("\\"))
                        {
                            if (pictureFormController != null)
                            {
                                defaultFolder = this.pictureFormController.GetProgramDirectory();
                            }
                        }
                        if (!string.IsNullOrEmpty(defaultFolder) && !string.IsNullOrEmpty(this.imageFileName))
                        {
                            // Image.FromFile keeps the file open while the image exists; a missing
                            // or unreadable file throws and ends up in the catch below.
                            Image pictureImage = Image.FromFile(defaultFolder + this.imageFileName);
                            this.pictureBoxDesignImage.Image = pictureImage;
                        }
                    }

                }

                cff = null;

                // Lays out every control for the current size, which also sets the picture box
                // bounds again from the panel.
                this.AddEditPicture_Resize(sender, e);
                this.BringToFront();
            }
            catch (Exception ex)
            {
                this.errorLogger.LogError(PictureForm.MODULENAME, "AddEditItemView_Load()", ex.Message + Environment.NewLine + "defaultFolder = " + defaultFolder + Environment.NewLine + "this.imageFileName = " + this.imageFileName, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Anchors everything to the client area with a 10 pixel margin. At 464 by 415 with 75 by
        /// 23 buttons: Cancel at (379, 382), OK at Left 294, Browse at Top 349, panel 444 by 329,
        /// picture box 424 by 309.
        /// </summary>
        public virtual void AddEditPicture_Resize(object sender, System.EventArgs e)
        {
            int space = 10;
            //Bottom buttons
            this.buttonCancel.Top = this.ClientSize.Height - this.buttonCancel.Height - space;
            this.buttonCancel.Left = this.ClientSize.Width - this.buttonCancel.Width - space;

            this.buttonOK.Top = this.buttonCancel.Top;
            // OK sits one margin left of Cancel, and both share the bottom row.
            this.buttonOK.Left = this.buttonCancel.Left - this.buttonOK.Width - space;

            this.buttonRemove.Top = this.buttonCancel.Top;
            this.buttonRemove.Left = space;

            // filename line
            this.buttonBrowse.Top = this.buttonCancel.Top - this.buttonBrowse.Height - space;
            this.buttonBrowse.Left = this.ClientSize.Width - this.buttonBrowse.Width - space;

            this.labelFileName.Top = this.buttonBrowse.Top;
            this.labelFileName.Left = space;

            this.textBoxFileName.Top = this.buttonBrowse.Top;
            this.textBoxFileName.Left = this.labelFileName.Left + this.labelFileName.Width + space;
            // The text box fills the gap between the label and Browse: label width 64 gives Left
            // 84 and, with Browse at 379, Width 285.
            this.textBoxFileName.Width = this.buttonBrowse.Left - this.textBoxFileName.Left - space;

            //design panel
            this.panelDesignImage.Top = space;
            this.panelDesignImage.Left = space;
            this.panelDesignImage.Width = this.ClientSize.Width - this.panelDesignImage.Left - space;
            // The panel takes all height above the file name row.
            this.panelDesignImage.Height = this.buttonBrowse.Top - this.panelDesignImage.Top - space;

            this.pictureBoxDesignImage.Top = space;
            this.pictureBoxDesignImage.Left = space;
            this.pictureBoxDesignImage.Width = this.panelDesignImage.Width - this.pictureBoxDesignImage.Left - space;
            this.pictureBoxDesignImage.Height = this.panelDesignImage.Height - this.pictureBoxDesignImage.Top - space;

        }

        /// <summary>
        /// Picks a file, stores its encoding in the hidden label, previews it and records its
        /// folder. A cancelled pick returns early, leaving the previous values in place.
        /// </summary>
        public virtual void buttonBrowse_Click(object sender, System.EventArgs e)
        {
            if (this.pictureFormController != null)
            {
                string fileName = pictureFormController.GetFilePath();
                // Repaints the form right after the file dialog closes.
                this.Refresh();
                if (fileName.Length == 0)
                {
                    return;
                }
                this.textBoxFileName.Text = fileName;
                if (fileName.Length > 0)
                {
                    //get extension
                    string extension = fileName.Substring(fileName.Length - 3);

                    //encode the file
                    try
                    {
                        // A failure to encode is logged only; the preview steps still run.
                        this.labelEmbeddedImage.Text = this.commonFormFunctions.EncodeResource(this.textBoxFileName.Text, "System.Image");
                    }
                    catch (Exception ex)
                    {
                        this.errorLogger.LogError(PictureForm.MODULENAME, "buttonBrowse_Click()", "FileName = " + fileName + Environment.NewLine + ex.Message, ex.StackTrace, ex);

                    }

                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(fileName);

                    //check extension
                    bool isLegalImageFileExtension = this.pictureFormController.IsLegalImageFileExtension(extension);

                    if (isLegalImageFileExtension)
                    {
                        //check to see if it is an embroidery file
                        bool isEmbroideryFileExtension = this.pictureFormController.IsEmbroideryFileExtension(extension);

                        if (isEmbroideryFileExtension)
                        {
                            try
                            {
                                // Embroidery files cannot be read by Image.FromFile, so the
                                // controller turns them into an image.
                                Image embImage = this.pictureFormController.GetImage(fileName);

                                if (embImage != null)
                                {
                                    this.pictureBoxDesignImage.Image = embImage;
                                }
                            }
                            catch (Exception ex)
                            {
                                string msg = "This image is too large or too complex.  Please use a different image.  Generally, an image smaller than 64KB works best.";
                                this.pictureFormController.DisplayMessage(msg);
                                this.textBoxFileName.Text = "";
                                this.Refresh();
                                this.errorLogger.LogError(PictureForm.MODULENAME, "buttonBrowse_Click()", "FileName = " + fileName + Environment.NewLine + ex.Message, ex.StackTrace, ex);
                                return;
                            }
                        }

                        else
                        {
                            try
                            {
                                this.pictureBoxDesignImage.Image = Image.FromFile(fileName);
                            }
                            catch (System.OutOfMemoryException ex)
                            {
                                string msg = "This image is too large or too complex.  Please use a different image.  Generally, an image smaller than 64KB works best.";
                                this.pictureFormController.DisplayMessage(msg);
                                this.textBoxFileName.Text = "";
                                this.Refresh();
                                this.errorLogger.LogError(PictureForm.MODULENAME, "buttonBrowse_Click()", "FileName = " + fileName + Environment.NewLine + ex.Message, ex.StackTrace, ex);
                                return;
                            }
                        }
                    }
                    else
                    {
                        string msg = "This file is not an image and cannot be used for an image.";
                        this.pictureFormController.DisplayMessage(msg);
                        this.textBoxFileName.Text = "";
                        this.Refresh();
                        return;
                    }
                    // Same height scaling as in Load, applied to the newly chosen image.
                    if (this.pictureBoxDesignImage.Image != null)
                    {
                        if (this.pictureBoxDesignImage.Image.Height > this.panelDesignImage.Height)
                        {
                            decimal canvasheight = (decimal)this.panelDesignImage.Height;
                            decimal imageheight = (decimal)this.pictureBoxDesignImage.Image.Height;
                            decimal ratio = canvasheight / imageheight;
                            this.pictureBoxDesignImage.Width = System.Convert.ToInt32((decimal)this.pictureBoxDesignImage.Image.Width * ratio);
                        }
                    }
                    // Centres the picture box horizontally inside the panel, whether or not it was
                    // scaled.
                    this.pictureBoxDesignImage.Left = (this.panelDesignImage.Width - this.pictureBoxDesignImage.Width) / 2;

                    this.panelDesignImage.BringToFront();
                    this.pictureBoxDesignImage.BringToFront();

                    // Reached only after a successful preview, since each error path above returns
                    // first.
                    setLastDirectory(fileName);
                }
            }
            this.Refresh();
        }

        /// <summary>
        /// Takes the folder part of the chosen path with the dialog helper and hands it to the
        /// controller.
        /// </summary>
        private void setLastDirectory(string fileName)
        {
            if (this.pictureFormController != null)
            {
                DialogHelper dh = new DialogHelper(currentModule);
                string folder = dh.GetDirectoryFromFileName(fileName);
                this.pictureFormController.SetLastDirectory(folder);
                dh = null;
            }
        }

        /// <summary>
        /// Clears the name, preview and encoding; pressing OK afterwards closes at once, since an
        /// empty name skips every check.
        /// </summary>
        public virtual void buttonRemove_Click(object sender, System.EventArgs e)
        {
            this.textBoxFileName.Text = "";
            this.pictureBoxDesignImage.Image = null;
            this.labelEmbeddedImage.Text = "";
        }

        /// <summary>
        /// An empty name closes with OK straight away. A name starting with "http" skips the
        /// existence check; any other name must be an existing file, or a message is shown and the
        /// form stays open.
        /// </summary>
        public virtual void buttonOK_Click(object sender, System.EventArgs e)
        {
            if (this.textBoxFileName.Text != "")
            {
                bool legalFile = false;

                bool legalFileExtension = false;

                //Check for http
                if (this.textBoxFileName.Text.StartsWith("http"))
                {
                    legalFileExtension = false;
                    legalFile = true;

                }
                else
                {
                    legalFileExtension = true;
                }
                if (legalFileExtension)
                {
                    // With no controller, a local name is never marked legal, so the form does not
                    // close through this path.
                    if (this.pictureFormController != null)
                    {
                        //Check for existing file
                        bool isExistingFile = this.pictureFormController.IsExistingFile(this.textBoxFileName.Text);
                        if (!isExistingFile)
                        {
                            string msg = "This is not an existing file.  Please select an existing file.";
                            this.pictureFormController.DisplayMessage(msg);
                        }
                        else
                        {
                            legalFile = true;
                        }
                    }
                }
                if (legalFile)
                {
                    if (this.pictureFormController != null)
                    {
                        // Rebuilds the encoded string from the image now shown and the name in the
                        // text box, replacing what Browse stored.
                        this.labelEmbeddedImage.Text = pictureFormController.GetEmbeddedImage(this.pictureBoxDesignImage.Image, this.textBoxFileName.Text);
                    }
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }

            }
            else
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            // Cancel closes with DialogResult.Cancel, and this form no longer uses its form helper
            // afterwards.
            this.commonFormFunctions = null;
            this.Close();
        }

        /// <summary>
        /// Centres the form on the parent's client area from the difference of the two client
        /// sizes. Example: parent 1024 by 768 and form 464 by 415 gives (280, 176). Without a
        /// parent the form goes to (50, 50).
        /// </summary>
        public void SetLocation()
        {
            if (this.mdiParent == null)
            {
                this.Location = new Point(50, 50);
            }
            else
            {
                int x = (this.mdiParent.ClientSize.Width - this.ClientSize.Width) / 2;
                int y = (this.mdiParent.ClientSize.Height - this.ClientSize.Height) / 2;
                this.Location = new Point(x, y);
            }
        }
    }
    #endregion Event Handlers
}
