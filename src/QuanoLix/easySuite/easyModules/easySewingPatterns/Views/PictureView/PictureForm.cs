/*
 * Shows and edits pictures in a dialog, in one of three modes chosen by what the constructor was
 * given: one encoded image string, one image file path, or a DataTable of image rows for a single
 * module item that can be paged through, added to, replaced and flagged as deleted. The Load
 * handler picks the mode, and the Resize handler lays out the controls from the client size. In
 * table mode, the add, browse, remove and arrow handlers share the fields currentImageIndex and
 * moduleItemImagesDataTable. SetImage, with the first and last undeleted index helpers, keeps the
 * index on a displayable row and sets which buttons are enabled. Rows are only flagged as deleted
 * and not removed from the table, so their indexes stay stable while the dialog is open. OK checks
 * the file name and encodes it into the hidden label before closing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Drawing.Printing;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.PictureController;
using QuanoLix.easySuite.CommonDialogFunctions;
using QuanoLix.easySuite.Controllers.ImageController;
using System.Data;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.PictureView
{
    /// <summary>
    /// The controls and state fields are public, so code outside the form can read or set them
    /// after the dialog closes; the invisible labelEmbeddedImage holds the encoded text of the
    /// chosen image.
    /// </summary>
    public class PictureForm : Form
    {
        #region Member Variables

        /// <summary>
        /// MODULENAME.
        /// </summary>
        private const string MODULENAME = "PictureForm.cs";

        /// <summary>
        /// errorLogger.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// The current Module.
        /// </summary>
        public easyModule currentModule;

        /// <summary>
        /// The parent Form of this Form.
        /// </summary>
        public Form mdiParent;

        /// <summary>
        /// The PictureController to handle interaction between the View, Data, and Controller Classes.
        /// </summary>
        public PictureFormController pictureFormController;

        /// <summary>
        /// The images of the current ModuleItem.
        /// </summary>
        public DataTable moduleItemImagesDataTable;
        #endregion


        #region Properties

        /// <value>The file name of the image</value>
        private string imageFileName = "";

        /// <value>The embedded image</value>
        private string embeddedImage = "";

        /// <value>The current index of all Images</value>
        public int currentImageIndex = 0;

        /// <value>The ModuleItemID of the current ModuleItem</value>
        public int currentModuleItemID = 0;
        #endregion


        /// <summary>
        /// A white, framed panel that hosts pictureBoxDesignImage; its height is the limit used
        /// when a tall image's width is scaled down.
        /// </summary>
        public Panel panelDesignImage;
        /// <summary>
        /// Uses StretchImage, so the image always fills the box's bounds, and the width scaling in
        /// Load and Browse is what keeps the picture's proportions.
        /// </summary>
        public PictureBox pictureBoxDesignImage;
        public Button buttonOK;
        public Button buttonCancel;
        public Label labelFileName;
        public TextBox textBoxFileName;
        /// <summary>
        /// Never shown; Load, Browse and OK write the encoded image into its Text, so it serves as
        /// a text store rather than a visible label.
        /// </summary>
        public Label labelEmbeddedImage;
        public Button buttonBrowse;
        /// <summary>
        /// Add and Remove get the same designer location; Resize places Remove to the right of Add.
        /// </summary>
        public Button buttonAdd;
        public Button buttonRemove;
        /// <summary>
        /// Prev and Next are only made visible in table mode, and EnablePictureControls enables
        /// them according to where the undeleted rows are.
        /// </summary>
        public Button buttonPrevImage;
        public Button buttonNextImage;
        public enum Mode
        {
            Trial = 0,
            Standard = 1,
            Pro = 2
        }



        /// <summary>
        /// Decodes embedded images and encodes files into embedded text; Cancel sets it to null
        /// just before closing.
        /// </summary>
        public CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

        /// <summary>
        /// The components.
        /// </summary>
        private System.ComponentModel.Container components = null;



        /// <summary>
        /// With no image, parent or table, Load changes nothing and leaves the designer visibility
        /// as it is, and SetLocation places the form at (50, 50).
        /// </summary>
        public PictureForm(easyModule currentmodule)
        {
            InitializeComponent();
            this.currentModule = currentmodule;
            this.pictureFormController = new PictureFormController(currentModule);
        }

        /// <summary>
        /// Embedded-image mode: Load decodes the string, shows it, and hides Add and both arrows.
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
        /// If embeddedimage is not empty it wins in Load, and the file name is only shown in the
        /// text box; with an empty embeddedimage the file itself is loaded.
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

        /// <summary>
        /// Table mode: the rows in moduleitemimagesdatatable are edited in place, and
        /// moduleitemimagesdatatable may be null, in which case Add loads the module's images
        /// itself.
        /// </summary>
        public PictureForm(int currentmoduleitemid, Form mdiparent, easyModule currentmodule, DataTable moduleitemimagesdatatable)
        { 
            InitializeComponent();
            this.currentModuleItemID = currentmoduleitemid;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.moduleItemImagesDataTable = moduleitemimagesdatatable;
            this.pictureFormController = new PictureFormController(currentModule);
        }

        /// <summary>
        /// Disposes the designer container when disposing is true and then lets the base form
        /// dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                    this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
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
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonPrevImage = new System.Windows.Forms.Button();
            this.buttonNextImage = new System.Windows.Forms.Button();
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
            this.buttonCancel.DialogResult = DialogResult.Cancel;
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
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(8, 208);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAdd.TabIndex = 6;
            this.buttonAdd.Text = "&Add";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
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
            // buttonPrevImage
            // 
            this.buttonPrevImage.BackColor = System.Drawing.SystemColors.Control;
            this.buttonPrevImage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonPrevImage.Location = new System.Drawing.Point(2, 2);
            this.buttonPrevImage.Name = "buttonPrevImage";
            this.buttonPrevImage.Size = new System.Drawing.Size(30, 23);
            this.buttonPrevImage.TabIndex = 16;
            this.buttonPrevImage.Text = "<";
            this.buttonPrevImage.UseVisualStyleBackColor = false;
            this.buttonPrevImage.Click += new System.EventHandler(this.buttonPrevImage_Click);
            // 
            // buttonNextImage
            // 
            this.buttonNextImage.BackColor = System.Drawing.SystemColors.Control;
            this.buttonNextImage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonNextImage.Location = new System.Drawing.Point(2, 2);
            this.buttonNextImage.Name = "buttonNextImage";
            this.buttonNextImage.Size = new System.Drawing.Size(30, 23);
            this.buttonNextImage.TabIndex = 16;
            this.buttonNextImage.Text = ">";
            this.buttonNextImage.UseVisualStyleBackColor = false;
            this.buttonNextImage.Click += new System.EventHandler(this.buttonNextImage_Click);
            // 
            // PictureForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(464, 415);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxFileName);
            this.Controls.Add(this.labelFileName);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.panelDesignImage);
            this.Controls.Add(this.buttonPrevImage);
            this.Controls.Add(this.buttonNextImage);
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


        #region Picture Event Handlers

        /// <summary>
        /// Sets the Image for the first time.
        /// </summary>
        public virtual void AddEditPicture_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Placed first because SetLocation centres the form on the parent from the form's
                // current ClientSize.
                SetLocation();
                CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
                textBoxFileName.Text = commonFormatFunctions.FormatStringForDisplay(imageFileName);

                // An embedded image takes precedence over a file name and over the table, so only
                // one of the three modes is ever set up.
                if (!string.IsNullOrEmpty(this.embeddedImage))
                {
                    labelEmbeddedImage.Text = this.embeddedImage;
                    pictureBoxDesignImage.Image = commonFormFunctions.GetDecodedImage(this.embeddedImage);

                    if (pictureBoxDesignImage.Image != null)
                    {
                        // Only an image taller than the panel is scaled; for example, panel 144,
                        // image 300 wide and 288 high gives a factor of 0.5, so the box becomes
                        // 150 wide and StretchImage squeezes the height to match.
                        if (pictureBoxDesignImage.Image.Height > panelDesignImage.Height)
                        {
                            decimal panelHeight = (decimal)panelDesignImage.Height;
                            decimal pictureHeight = (decimal)pictureBoxDesignImage.Image.Height;
                            decimal scaleFactor = (decimal)(panelHeight) / (decimal)(pictureHeight);

                            pictureBoxDesignImage.Width = Convert.ToInt32((decimal)pictureBoxDesignImage.Image.Width * scaleFactor);
                        }

                        // Centres the box horizontally in the panel; the Resize calls at the end
                        // of Load set the box's bounds again.
                        pictureBoxDesignImage.Left = (panelDesignImage.Width - pictureBoxDesignImage.Width) / 2;

                    }
                    // A single fixed image cannot be paged or added to, so Add and both arrows are
                    // hidden, while Remove keeps its designer visibility.
                    this.buttonAdd.Visible = false;
                    this.buttonPrevImage.Visible = false;
                    this.buttonNextImage.Visible = false;
                    this.panelDesignImage.BringToFront();
                    this.pictureBoxDesignImage.BringToFront();
                }
                else
                {

                    if (!string.IsNullOrEmpty(this.imageFileName))
                    {

                        string programDirectory = "";
                        // File names starting with "/" are taken as relative to the program
                        // directory, matching GetImage.
                        // A full path to an existing file (as on Unix) is used as it is.
                        if (this.imageFileName.StartsWith("/") && !System.IO.File.Exists(this.imageFileName))
                        {
                            // Without a controller there is no prefix, and the name is used as it
                            // stands.
                            if (this.pictureFormController != null)
                            {
                                programDirectory = this.pictureFormController.GetProgramDirectory();
                            }
                        }

                        //loads image from existing filename
                        try
                        {
                            // With an empty prefix, the stored name is passed to FromFile
                            // unchanged.
                            Image img = Image.FromFile(programDirectory + this.imageFileName);
                            pictureBoxDesignImage.Image = img;
                        }
                        catch (Exception exc)
                        {
                            // A failed load is only logged, so the dialog still opens, with an
                            // empty picture and the name in the text box.
                            this.errorLogger.LogError(MODULENAME, "AddEditItemView_Load()", exc.Message, exc.StackTrace, exc);
                        }
                        this.buttonAdd.Visible = false;
                        this.buttonPrevImage.Visible = false;
                        this.buttonNextImage.Visible = false;
                    }
                    else
                    {
                        //go to first image for this item
                        if (moduleItemImagesDataTable != null)
                        {
                            // Table mode starts at row 0; passing next as true lets SetImage step
                            // forward past rows flagged as deleted.
                            currentImageIndex = 0;
                            bool next = true;
                            this.SetImage(currentImageIndex, next);
                            this.buttonAdd.Visible = true;
                            this.buttonPrevImage.Visible = true;
                            this.buttonNextImage.Visible = true;
                        }
                    }
                }

                commonFormatFunctions = null;
                
                // Two passes are needed: Resize sets the arrows from the panel's bounds before it
                // resizes the panel, so the second pass places them against the panel size from
                // the first.
                AddEditPicture_Resize(sender, e);
                AddEditPicture_Resize(sender, e);
                
                this.BringToFront();
            }
            catch (Exception exc)
            {
                // Any other failure during load is logged, and the form stays open in whatever
                // state it reached.
                this.errorLogger.LogError(MODULENAME, "AddEditItemView_Load()", exc.Message, exc.StackTrace, exc);
            }
        }

        /// <summary>
        /// Lays out the controls from the bottom up, with a 10-pixel margin. For a 464 by 415
        /// client: Cancel at (379, 382), OK left 294, Browse top 349, text box left 84 and width
        /// 285, arrows top 316, panel 444 by 296 at (10, 10), and picture box 424 by 276 inside the
        /// panel.
        /// </summary>
        public virtual void AddEditPicture_Resize(object sender, System.EventArgs e)
        {
            int grayAreaHeight = 10;

            // Cancel is anchored to the bottom-right corner, and every other position is derived
            // from it in turn.
            this.buttonCancel.Top = this.ClientSize.Height - this.buttonCancel.Height - grayAreaHeight;
            this.buttonCancel.Left = this.ClientSize.Width - this.buttonCancel.Width - grayAreaHeight;

            this.buttonOK.Top = this.buttonCancel.Top;
            this.buttonOK.Left = this.buttonCancel.Left - this.buttonOK.Width - grayAreaHeight;

            this.buttonAdd.Top = this.buttonCancel.Top;
            this.buttonAdd.Left = grayAreaHeight;

            this.buttonRemove.Top = this.buttonCancel.Top;
            this.buttonRemove.Left = this.buttonAdd.Left + this.buttonAdd.Width + grayAreaHeight;

            this.buttonBrowse.Top = this.buttonCancel.Top - this.buttonBrowse.Height - grayAreaHeight;
            this.buttonBrowse.Left = this.ClientSize.Width - this.buttonBrowse.Width - grayAreaHeight;

            this.labelFileName.Top = this.buttonBrowse.Top;
            this.labelFileName.Left = grayAreaHeight;

            this.textBoxFileName.Top = this.buttonBrowse.Top;
            this.textBoxFileName.Left = this.labelFileName.Left + this.labelFileName.Width + grayAreaHeight;
            // The text box stretches to fill the space between the label and Browse.
            this.textBoxFileName.Width = this.buttonBrowse.Left - this.textBoxFileName.Left - grayAreaHeight;

            this.buttonPrevImage.Top = this.textBoxFileName.Top - this.buttonPrevImage.Height - grayAreaHeight;
            this.buttonPrevImage.Left = this.panelDesignImage.Left;

            this.buttonNextImage.Top = this.textBoxFileName.Top - this.buttonNextImage.Height - grayAreaHeight;
            // The next arrow is right-aligned with the panel's current right edge, which is only
            // final after a second pass.
            this.buttonNextImage.Left = this.panelDesignImage.Left + this.panelDesignImage.Width - this.buttonNextImage.Width;

            this.panelDesignImage.Top = grayAreaHeight;
            this.panelDesignImage.Left = grayAreaHeight;
            this.panelDesignImage.Width = this.ClientSize.Width - this.panelDesignImage.Left - grayAreaHeight;
            // The panel's height ends just above the arrows, which is why the arrows must be set
            // before this line.
            this.panelDesignImage.Height = this.buttonNextImage.Top - this.panelDesignImage.Top - grayAreaHeight;

            // These values are relative to the panel, since the picture box is one of the panel's
            // controls.
            this.pictureBoxDesignImage.Top = grayAreaHeight;
            this.pictureBoxDesignImage.Left = grayAreaHeight;
            this.pictureBoxDesignImage.Width = this.panelDesignImage.Width - this.pictureBoxDesignImage.Left - grayAreaHeight;
            this.pictureBoxDesignImage.Height = this.panelDesignImage.Height - this.pictureBoxDesignImage.Top - grayAreaHeight;



            // Repaints at once so the moved controls show without waiting for the next paint.
            this.Refresh();
        }


        public virtual void buttonPrevImage_Click(object sender, System.EventArgs e)
        {
            // Does nothing while the button is disabled; this also covers direct calls to the
            // handler.
            if (this.buttonPrevImage.Enabled == true)
            {

                // Steps back only from a row inside the table that is not row 0. Passing next as
                // false makes SetImage skip deleted rows towards the start, so from index 2 with
                // row 1 deleted the display lands on row 0.
                if (moduleItemImagesDataTable != null && moduleItemImagesDataTable.Rows.Count > 0 && currentImageIndex < moduleItemImagesDataTable.Rows.Count && currentImageIndex != 0)
                {
                    currentImageIndex--;
                    bool next = false;
                    SetImage(currentImageIndex, next);
                }
            }
        }

        public virtual void buttonNextImage_Click(object sender, System.EventArgs e)
        {
            if (this.buttonNextImage.Enabled == true)
            {

                // The index may move one past the current row. SetImage then skips deleted rows
                // forward, and for an index past the last row it shows no picture.
                if (moduleItemImagesDataTable != null && moduleItemImagesDataTable.Rows.Count > 0 && moduleItemImagesDataTable.Rows.Count > currentImageIndex)
                {
                    currentImageIndex++;
                    bool next = true;
                    SetImage(currentImageIndex, next);
                }
            }
        }


        public virtual void buttonBrowse_Click(object sender, System.EventArgs e)
        {
            if (this.pictureFormController != null)
            {
                // An empty path means no file was chosen, and the handler leaves without touching
                // the picture or the table.
                string fileName = pictureFormController.GetFilePath();
                this.Refresh();
                if (fileName.Length == 0)
                {
                    return;
                }
                this.textBoxFileName.Text = fileName;
                if (fileName.Length > 0)
                {
                    string extension;
                    // Takes the last three characters as the extension, so "a.png" gives "png" and
                    // "photo.jpeg" gives "peg".
                    extension = fileName.Substring(fileName.Length - 3);

                    try
                    {
                        // Encodes the file before its type is checked; an encoding failure is
                        // logged and the rest of the handler still runs.
                        this.labelEmbeddedImage.Text = this.commonFormFunctions.EncodeResource(this.textBoxFileName.Text, "System.Image");
                    }
                    catch (Exception exc)
                    {
                        this.errorLogger.LogError(MODULENAME, "buttonBrowse_Click()", "FileName = " + fileName + System.Environment.NewLine + exc.Message, exc.StackTrace, exc);
                    }

                    FileInfo fileInfo = new FileInfo(fileName);

                    // A file that fails the extension check gets a message and a cleared text box,
                    // and the handler returns before any table row is written.
                    bool isLegalImageFileExtension = pictureFormController.IsLegalImageFileExtension(extension);
                    if (isLegalImageFileExtension == true)
                    {
                        // Files with an embroidery extension are rendered by the controller, and
                        // the embedded text is rebuilt from that rendered image, replacing the
                        // encoding from above.
                        bool isEmbroideryFileExtension = pictureFormController.IsEmbroideryFileExtension(extension);
                        if (isEmbroideryFileExtension == true)
                        {
                            try
                            {
                                Image sceneImage = this.pictureFormController.GetImage(fileName);
                                if (sceneImage != null)
                                {
                                    pictureBoxDesignImage.Image = sceneImage;
                                    ImageManager imageManager = new ImageManager();
                                    this.labelEmbeddedImage.Text = imageManager.GetEmbeddedImage(sceneImage, fileName);
                                    imageManager = null;
                                }
                            }
                            catch (Exception exc)
                            {
                                // A rendering failure clears the text box and returns, so the
                                // table row keeps its previous file name.
                                string errorText = "This image is too large or too complex.  Please use a different image.  Generally, an image smaller than 64KB works best.";
                                this.pictureFormController.DisplayMessage(errorText);
                                textBoxFileName.Text = "";
                                this.Refresh();
                                this.errorLogger.LogError(MODULENAME, "buttonBrowse_Click()", "FileName = " + fileName + System.Environment.NewLine + exc.Message, exc.StackTrace, exc);
                                return;
                            }
                        }
                        else
                        {
                            try
                            {
                                // Other image files go through ReplaceImage, so the picture
                                // previously shown is disposed.
                                this.ReplaceImage(System.Drawing.Image.FromFile(fileName));
                            }
                            catch (OutOfMemoryException outOfMemoryExc)
                            {
                                string errorText = "This image is too large or too complex.  Please use a different image.  Generally, an image smaller than 64KB works best.";
                                this.pictureFormController.DisplayMessage(errorText);

                                this.Refresh();
                                this.errorLogger.LogError(MODULENAME, "buttonBrowse_Click()", "FileName = " + fileName + System.Environment.NewLine + outOfMemoryExc.Message, outOfMemoryExc.StackTrace, outOfMemoryExc);
                                return;
                            }
                        }
                    }
                    else
                    {
                        string messageText = "This file is not an image and cannot be used for an image.";
                        this.pictureFormController.DisplayMessage(messageText);

                        this.textBoxFileName.Text = "";
                        this.Refresh();
                        return;
                    }

                    // Uses the same width scaling as Load, against the panel's height at the time
                    // of the call.
                    if (this.pictureBoxDesignImage.Image != null)
                    {
                        if (this.pictureBoxDesignImage.Image.Height > this.panelDesignImage.Height)
                        {
                            decimal panelHeight = (decimal)panelDesignImage.Height;
                            decimal pictureHeight = (decimal)pictureBoxDesignImage.Image.Height;
                            decimal scaleFactor = (decimal)(panelHeight) / (decimal)(pictureHeight);

                            pictureBoxDesignImage.Width = Convert.ToInt32((decimal)pictureBoxDesignImage.Image.Width * scaleFactor);
                        }
                    }
                    this.pictureBoxDesignImage.Left = (panelDesignImage.Width - pictureBoxDesignImage.Width) / 2;
                    panelDesignImage.BringToFront();
                    pictureBoxDesignImage.BringToFront();

                    // Stores the chosen file's folder with the controller, only after a usable
                    // image was shown.
                    this.setLastDirectory(fileName);
                }
            }


            // The current row is written with the file name in the text box.
            if (this.moduleItemImagesDataTable != null)
            {
                ModuleItemImages moduleItemImages = new ModuleItemImages();
                DataRow moduleItemImagesDataRow = null;
                bool addModuleItemImagesDataRow = false;
                // Overwrites the row at the current index when it exists; otherwise a new row is
                // appended. With 3 rows, index 1 overwrites row 1, and index 3 appends.
                if (moduleItemImagesDataTable.Rows.Count > 0 && currentImageIndex < moduleItemImagesDataTable.Rows.Count)
                {
                    moduleItemImagesDataRow = moduleItemImagesDataTable.Rows[currentImageIndex];
                }
                else
                {
                    moduleItemImagesDataRow = moduleItemImagesDataTable.NewRow();
                    addModuleItemImagesDataRow = true;
                }


                // A row gets a new ID when its ID is empty or "0", so rows created before this
                // point receive an ID here.
                if (string.IsNullOrEmpty(moduleItemImagesDataRow[moduleItemImages.FIELD_MODULEITEMIMAGEID].ToString()) || moduleItemImagesDataRow[moduleItemImages.FIELD_MODULEITEMIMAGEID].ToString() == "0")
                {
                    moduleItemImagesDataRow[moduleItemImages.FIELD_MODULEITEMIMAGEID] = moduleItemImages.GetNextID(moduleItemImagesDataTable);
                }

                moduleItemImagesDataRow[moduleItemImages.FIELD_MODULEITEMIMAGEMODULEID] = currentModule.currentModuleID;
                moduleItemImagesDataRow[moduleItemImages.FIELD_MODULEITEMIMAGEMODULEITEMID] = this.currentModuleItemID;
                moduleItemImagesDataRow[moduleItemImages.FIELD_MODULEITEMIMAGEIMAGEFILENAME] = this.textBoxFileName.Text;
                // Clears the embedded text so that GetImage, which prefers embedded text, reads
                // the newly chosen file instead.
                moduleItemImagesDataRow[moduleItemImages.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE] = "";
                moduleItemImagesDataRow[moduleItemImages.FIELD_MODULEITEMIMAGELASTUPDATED] = System.DateTime.Now.ToString();
                // Setting the flag to 0 also makes the row undeleted again if it had been flagged.
                moduleItemImagesDataRow[moduleItemImages.FIELD_MODULEITEMIMAGEISDELETED] = 0;

                if (addModuleItemImagesDataRow == true)
                {
                    moduleItemImagesDataTable.Rows.Add(moduleItemImagesDataRow);
                    // After an append the index points to the new row; with 3 rows and an index
                    // of 3, the new row sits at 3 and the index stays 3.
                    this.currentImageIndex = moduleItemImagesDataTable.Rows.Count - 1;
                }
                moduleItemImages = null;
            }

            this.Refresh();
        }

        /// <summary>
        /// Makes sure a blank row is current, then runs Browse, which writes the chosen file into
        /// that row; if the browse is cancelled, the blank row stays in the table.
        /// </summary>
        public virtual void buttonAdd_Click(object sender, System.EventArgs e)
        {
            ModuleItemImages moduleItemImages = new ModuleItemImages();

            DataRow newModuleItemImagesDataRow = null;
            bool addModuleItemImagesDataRow = false;

            if (moduleItemImagesDataTable == null)
            {
                // With no table yet, loads every image row for the current module by its ID.
                moduleItemImagesDataTable = moduleItemImages.LoadByModule(currentModule.currentModuleID);
            }

            if (currentImageIndex < moduleItemImagesDataTable.Rows.Count)
            {
                // Reuses the current row when its file name is empty, so pressing Add again after
                // a cancelled browse does not stack more blank rows.
                if (moduleItemImagesDataTable.Rows.Count > 0 && string.IsNullOrEmpty(moduleItemImagesDataTable.Rows[currentImageIndex][moduleItemImages.FIELD_MODULEITEMIMAGEIMAGEFILENAME].ToString()))
                {
                    newModuleItemImagesDataRow = moduleItemImagesDataTable.Rows[currentImageIndex];
                }
            }

            if (newModuleItemImagesDataRow == null)
            {
                newModuleItemImagesDataRow = moduleItemImagesDataTable.NewRow();
                addModuleItemImagesDataRow = true;
            }

            if (newModuleItemImagesDataRow != null)
            {
                // Only an empty ID is replaced here, while Browse also replaces an ID of "0".
                if (string.IsNullOrEmpty(newModuleItemImagesDataRow[moduleItemImages.FIELD_MODULEITEMIMAGEID].ToString()))
                {
                    newModuleItemImagesDataRow[moduleItemImages.FIELD_MODULEITEMIMAGEID] = moduleItemImages.GetNextID(this.moduleItemImagesDataTable);
                }

                newModuleItemImagesDataRow[moduleItemImages.FIELD_MODULEITEMIMAGEMODULEID] = currentModule.currentModuleID;
                newModuleItemImagesDataRow[moduleItemImages.FIELD_MODULEITEMIMAGEMODULEITEMID] = this.currentModuleItemID;
                newModuleItemImagesDataRow[moduleItemImages.FIELD_MODULEITEMIMAGEIMAGEFILENAME] = "";
                newModuleItemImagesDataRow[moduleItemImages.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE] = "";
                newModuleItemImagesDataRow[moduleItemImages.FIELD_MODULEITEMIMAGELASTUPDATED] = System.DateTime.Now.ToString();
                newModuleItemImagesDataRow[moduleItemImages.FIELD_MODULEITEMIMAGEISDELETED] = 0;

                if (addModuleItemImagesDataRow == true)
                {
                    this.moduleItemImagesDataTable.Rows.Add(newModuleItemImagesDataRow);
                    // Moves the index to the appended row, the last one in the table.
                    currentImageIndex = moduleItemImagesDataTable.Rows.Count - 1;
                }

                bool next = true;
                // The row is not flagged as deleted, so SetImage stays on it, clearing the picture
                // and text box and updating the buttons.
                this.SetImage(currentImageIndex, next);
            }

            moduleItemImages = null;

            // Browse opens the file chooser and writes its result into the row at
            // currentImageIndex.
            buttonBrowse_Click(sender, e);
        }

        public virtual void buttonRemove_Click(object sender, System.EventArgs e)
        {
            if (this.moduleItemImagesDataTable != null)
            {
                ModuleItemImages moduleItemImages = new ModuleItemImages();
                DataRow moduleItemImagesDataRow = null;
                // Only a row inside the table can be flagged; for an index past the end, the flag
                // step is skipped and only the index moves.
                if (moduleItemImagesDataTable.Rows.Count > 0 && moduleItemImagesDataTable.Rows.Count > currentImageIndex)
                {
                    moduleItemImagesDataRow = moduleItemImagesDataTable.Rows[currentImageIndex];
                }

                if (moduleItemImagesDataRow != null)
                {
                    moduleItemImagesDataRow[moduleItemImages.FIELD_MODULEITEMIMAGELASTUPDATED] = System.DateTime.Now.ToString();
                    // The row is flagged rather than removed, so the indexes of the other rows do
                    // not shift.
                    moduleItemImagesDataRow[moduleItemImages.FIELD_MODULEITEMIMAGEISDELETED] = 1;
                }

                //find the index to set current item to
                int firstUndeletedIndex = this.GetFirstUndeletedIndex();

                // Moves back one and clamps to the first undeleted row. With rows 0 to 2 and row 0
                // removed, the first undeleted row is 1, so -1 is raised to 1.
                this.currentImageIndex--;
                if (currentImageIndex < firstUndeletedIndex)
                {
                    currentImageIndex = firstUndeletedIndex;
                }

                bool next = false;
                // If every row is flagged, both helpers return 0, and SetImage settles on row 0,
                // shows no picture and an empty name, and EnablePictureControls disables Remove
                // and both arrows.
                this.SetImage(currentImageIndex, next);
                moduleItemImages = null;
            }

        }

        #endregion Picture Event Handlers


        #region Common Event Handlers

        /// <summary>
        /// An empty name closes with OK and no checks. Names starting with "http" or "/images" are
        /// accepted as typed, and any other name must pass the controller's existence check, or the
        /// dialog stays open with a message.
        /// </summary>
        public virtual void buttonOK_Click(object sender, System.EventArgs e)
        {
            if (this.textBoxFileName.Text != "")
            {
                bool isReadyToClose = false;
                bool isExistingFile = false;
                // Web addresses and paths starting with "/images" are accepted without checking
                // for a file.
                if (this.textBoxFileName.Text.StartsWith("http") == true)
                {
                    isExistingFile = false;
                    isReadyToClose = true;
                }
                else
                    if (this.textBoxFileName.Text.StartsWith("/images") == true)
                    {
                        isExistingFile = false;
                        isReadyToClose = true;
                    }
                    else
                    {
                        isExistingFile = true;
                    }

                if (isExistingFile == true)
                {
                    // Without a controller, a plain path is never marked ready, so OK leaves the
                    // dialog open silently.
                    if (this.pictureFormController != null)
                    {
                        bool isLegalImageFileExtension = this.pictureFormController.IsExistingFile(this.textBoxFileName.Text);
                        if (isLegalImageFileExtension == false)
                        {
                            string errorText = "This is not an existing file.  Please select an existing file.";
                            this.pictureFormController.DisplayMessage(errorText);
                        }
                        else
                        {
                            isReadyToClose = true;
                        }
                    }
                }

                if (isReadyToClose == true)
                {
                    // Re-encodes from the text box at closing, so the hidden label matches the
                    // final name even if it was typed by hand.
                    string tempEmbeddedImage = this.commonFormFunctions.EncodeResource(this.textBoxFileName.Text, "System.Image");
                    this.labelEmbeddedImage.Text = tempEmbeddedImage;
                    DialogResult = DialogResult.OK;

                    this.Close();
                }
            }
            else
            {
                //OK returns with no image when there is no file name; the caller checks the file name
                DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            // Sets the Cancel result, drops the helper object and closes; the table rows changed
            // by Browse, Add or Remove stay changed.
            DialogResult = DialogResult.Cancel;
            this.commonFormFunctions = null;
            this.Close();
        }

        #endregion Common Event Handlers


        #region Common Functions

        /// <summary>
        /// Every caller in this form passes currentImageIndex as index, and the stepping below
        /// works on that field. A deleted row moves the field one step in the given direction,
        /// clamped to the undeleted range, and the method recurses until it lands on a row that is
        /// not deleted or stops moving.
        /// </summary>
        public void SetImage(int index, bool next)
        {
            bool isDeleted = this.GetIsDeleted(index);
            if (isDeleted == true)
            {
                int firstOrBlankIndex = this.GetFirstUndeletedIndex();
                int lastBlankIndex = this.GetLastUndeletedIndex();
                //set index here
                if (currentImageIndex + 1 > lastBlankIndex)
                {
                    currentImageIndex--;
                }
                else
                {
                    if (next == true)
                    {
                        currentImageIndex++;
                    }
                    else
                    {
                        currentImageIndex--;
                    }
                }

                if (currentImageIndex < firstOrBlankIndex)
                {
                    currentImageIndex = firstOrBlankIndex;
                }

                if (currentImageIndex > lastBlankIndex)
                {
                    currentImageIndex = lastBlankIndex;
                }

                // A nested call shows the new row, and this outer call then falls through and
                // shows the row at the field's value again.
                if (currentImageIndex != index)
                {
                    SetImage(currentImageIndex, next);
                }
            }

            // The index may point past the last row here; GetImage and GetImageFileName then
            // return no image and an empty name.
            Image image = GetImage(currentImageIndex);
            this.ReplaceImage(image);

            string fileName = GetImageFileName(currentImageIndex);
            this.textBoxFileName.Text = fileName;

            EnablePictureControls(currentImageIndex);
        }

        /// <summary>
        /// Prev is disabled on the first undeleted row, and Next is enabled only while an undeleted
        /// row lies further on. For rows where row 0 is deleted and rows 1 and 2 are not, index 1
        /// disables Prev and enables Next. The return value is true on every path.
        /// </summary>
        public bool EnablePictureControls(int index)
        {
            bool result = false;
            if (this.moduleItemImagesDataTable != null)
            {
                int numberOfRows = this.GetNumberOfRows();
                int firstOrBlankIndex = this.GetFirstUndeletedIndex();
                int lastBlankIndex = this.GetLastUndeletedIndex();

                if (numberOfRows > 0)
                {
                    if (index == firstOrBlankIndex) buttonPrevImage.Enabled = false; else buttonPrevImage.Enabled = true;
                    if (lastBlankIndex > index) buttonNextImage.Enabled = true; else buttonNextImage.Enabled = false;

                    // Remove is enabled whenever at least one undeleted row exists, even if the
                    // index points at a blank or appended row.
                    buttonRemove.Enabled = true;
                }
                else
                {
                    buttonPrevImage.Enabled = false;
                    buttonNextImage.Enabled = false;
                    buttonRemove.Enabled = false;
                }
            }
            else
            {
                // With no table, Remove keeps its current state; only the arrows are disabled.
                buttonPrevImage.Enabled = false;
                buttonNextImage.Enabled = false;
            }
            result = true;
            return result;
        }

        /// <summary>
        /// Returns null for a missing table, an out-of-range index, a deleted row, or a row with
        /// neither embedded text nor a file name. Otherwise the embedded text is decoded first, and
        /// the file is read only when there is no embedded text.
        /// </summary>
        public Image GetImage(int index)
        {
            Image image = null;

            ModuleItemImages moduleItemImages = new ModuleItemImages();
            if (this.moduleItemImagesDataTable != null && moduleItemImagesDataTable.Rows.Count > 0 && moduleItemImagesDataTable.Rows.Count > index)
            {
                DataRow moduleItemImagesDataRow = (DataRow)moduleItemImagesDataTable.Rows[index];

                if (moduleItemImagesDataRow != null)
                {

                    string embeddedImage = "";
                    string imageFileName = "";

                    // Reads the row only when its deleted flag renders as the text "False".
                    if (moduleItemImagesDataRow[moduleItemImages.FIELD_MODULEITEMIMAGEISDELETED].ToString() == "False")
                    {
                        embeddedImage = moduleItemImagesDataRow[moduleItemImages.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE].ToString();
                        imageFileName = moduleItemImagesDataRow[moduleItemImages.FIELD_MODULEITEMIMAGEIMAGEFILENAME].ToString();
                        if (!string.IsNullOrEmpty(embeddedImage) || !string.IsNullOrEmpty(imageFileName))
                        {
                            if (!string.IsNullOrEmpty(embeddedImage))
                            {
                                CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
                                image = commonFormFunctions.GetDecodedImage(embeddedImage);
                                commonFormFunctions = null;
                            }
                            else
                            {
                                // A name that is only spaces is treated as having no file.
                                if (!string.IsNullOrEmpty(imageFileName) && !string.IsNullOrEmpty(imageFileName.Trim()))
                                {
                                    string programDirectory = "";
                                    // A name starting with "/" is relative to the program
                                    // directory; any other name is used as a full path.
                                    // A full path to an existing file (as on Unix) is used as it is.
                                    if (imageFileName.StartsWith("/") && !System.IO.File.Exists(imageFileName))
                                    {
                                        // Adds the same program-directory prefix as Load, for
                                        // names starting with "/" that do not exist as given.
                                        programDirectory = this.pictureFormController.GetProgramDirectory();
                                    }

                                    try
                                    {
                                        image = Image.FromFile(programDirectory + imageFileName);
                                    }
                                    catch (Exception exc)
                                    {
                                        // A failed file load is logged and the method returns
                                        // null, so the picture box is cleared.
                                        this.errorLogger.LogError(MODULENAME, "GetImage()", exc.Message, exc.StackTrace, exc);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return image;
        }

        /// <summary>
        /// Returns the stored name for an undeleted row inside the table, and an empty string
        /// otherwise, which clears the text box in SetImage.
        /// </summary>
        public string GetImageFileName(int index)
        {
            string imageFileName = "";
            ModuleItemImages moduleItemImages = new ModuleItemImages();

            if (this.moduleItemImagesDataTable != null && moduleItemImagesDataTable.Rows.Count > 0 && moduleItemImagesDataTable.Rows.Count > index)
            {
                DataRow moduleItemImagesDataRow = (DataRow)moduleItemImagesDataTable.Rows[index];

                if (moduleItemImagesDataRow != null)
                {
                    if (moduleItemImagesDataRow[moduleItemImages.FIELD_MODULEITEMIMAGEISDELETED].ToString() == "False")
                    {
                        imageFileName = moduleItemImagesDataRow[moduleItemImages.FIELD_MODULEITEMIMAGEIMAGEFILENAME].ToString();
                    }
                }
            }

            return imageFileName;
        }

        /// <summary>
        /// An index past the end, or a missing table, counts as not deleted, which lets SetImage
        /// show such an index as a blank entry.
        /// </summary>
        public bool GetIsDeleted(int index)
        {
            bool isDeleted = false;
            ModuleItemImages moduleItemImages = new ModuleItemImages();

            if (moduleItemImagesDataTable != null && moduleItemImagesDataTable.Rows.Count > 0 && moduleItemImagesDataTable.Rows.Count > index)
            {
                DataRow moduleItemImagesDataRow = (DataRow)moduleItemImagesDataTable.Rows[index];

                if (moduleItemImagesDataRow != null)
                {
                    // Parses the flag's text, so the stored value must render as "True" or
                    // "False".
                    isDeleted = Convert.ToBoolean(moduleItemImagesDataRow[moduleItemImages.FIELD_MODULEITEMIMAGEISDELETED].ToString());
                }
            }

            moduleItemImages = null;
            return isDeleted;
        }


        /// <summary>
        /// Counts undeleted rows with a DataTable filter that converts the flag to a boolean before
        /// comparing it.
        /// </summary>
        public int GetNumberOfRows()
        {
            int rows = 0;
            if (this.moduleItemImagesDataTable != null)
            {
                ModuleItemImages moduleItemImages = new ModuleItemImages();

                DataRow[] undeletedImages = this.moduleItemImagesDataTable.Select("Convert(" + moduleItemImages.FIELD_MODULEITEMIMAGEISDELETED + ", 'System.Boolean') = false");
                rows = undeletedImages.Length;
                moduleItemImages = null;
            }

            return rows;
        }

        /// <summary>
        /// Scans from the start for the first row not flagged as deleted. It returns 0 when there
        /// is no table, when the table is empty, and when every row is flagged, which cannot be
        /// told apart from row 0 being undeleted.
        /// </summary>
        public int GetFirstUndeletedIndex()
        {
            int result = 0;
            if (this.moduleItemImagesDataTable != null)
            {
                string isDeletedFieldName = GetIsDeletedFieldName();
                for (int i = 0; i < this.moduleItemImagesDataTable.Rows.Count; i++)
                {
                    if (Convert.ToBoolean(moduleItemImagesDataTable.Rows[i][isDeletedFieldName].ToString()) == false)
                    {
                        result = i;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Scans from the end for the last row not flagged as deleted, with the same result of 0
        /// when none is found; SetImage and EnablePictureControls use it as the upper bound for the
        /// index.
        /// </summary>
        public int GetLastUndeletedIndex()
        {
            int result = 0;
            if (this.moduleItemImagesDataTable != null)
            {
                if (this.moduleItemImagesDataTable.Rows.Count > 0)
                {
                    string isDeletedFieldName = GetIsDeletedFieldName();
                    for (int i = this.moduleItemImagesDataTable.Rows.Count - 1; i >= 0; i--)
                    {
                        if (Convert.ToBoolean(moduleItemImagesDataTable.Rows[i][isDeletedFieldName].ToString()) == false)
                        {
                            result = i;
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the flag's column name from a fresh ModuleItemImages instance, so the index scans
        /// share one column name.
        /// </summary>
        private string GetIsDeletedFieldName()
        {
            ModuleItemImages moduleItemImages = new ModuleItemImages();
            string result = moduleItemImages.FIELD_MODULEITEMIMAGEISDELETED;
            moduleItemImages = null;
            return result;
        }

        /// <summary>
        /// Disposes the image that was shown before, unless the same instance is being set again.
        /// Load and the embroidery branch of Browse assign the picture box directly instead.
        /// </summary>
        private void ReplaceImage(Image image)
        {
            Image oldImage = this.pictureBoxDesignImage.Image;
            this.pictureBoxDesignImage.Image = image;
            if (oldImage != null && oldImage != image)
            {
                oldImage.Dispose();
            }
        }


        /// <summary>
        /// SetLocation sets the location of the Form.
        /// </summary>
        public void SetLocation()
        {
            // Without a parent the form goes to (50, 50). Otherwise it is centred in the parent's
            // client area: a 1024 by 768 parent and a 464 by 415 form give (280, 176).
            if (this.mdiParent == null)
            {
                this.Location = new Point(50, 50);
            }
            else
            {
                int startingWidth = (this.mdiParent.ClientSize.Width - this.ClientSize.Width) / 2;
                int startingHeight = (this.mdiParent.ClientSize.Height - this.ClientSize.Height) / 2;
                this.Location = new Point(startingWidth, startingHeight);
            }
        }



        /// <summary>
        /// Derives the folder from the chosen path with DialogHelper and hands it to the
        /// controller; nothing is stored when there is no controller.
        /// </summary>
        private void setLastDirectory(string fileName)
        {
            if (this.pictureFormController != null)
            {
                DialogHelper dialogHelper = new DialogHelper(this.currentModule);
                string directory = dialogHelper.GetDirectoryFromFileName(fileName);
                this.pictureFormController.SetLastDirectory(directory);
                dialogHelper = null;
            }
        }

        #endregion Common Functions

    }
}
