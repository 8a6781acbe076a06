/*
 * Shows one image in a small top-most window, taken either from an embedded string decoded by
 * CommonFormFunctions or from an image file. The constructors only store the image source, the
 * optional parent form and module, and create the controller; nothing is loaded until the Load
 * event runs ImageViewer_Load. That handler places the window, fills the picture box, then calls
 * the resize handler to lay out the panel, picture box and close link. An image read from a file
 * is kept in fileImage so Dispose can release it, and exceptions raised while loading are logged
 * instead of propagating.
 */
namespace QuanoLix.easySuite.easyModules.easyThreads.Views.ImageViewerView
{
    #region Using Directives
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    using QuanoLix.easySuite.Controllers.Logger;
    using QuanoLix.easySuite.Controllers.CommonFunctions;
    using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ImageViewerController;
    #endregion

	public class ImageViewerForm : System.Windows.Forms.Form
	{
        #region Consts
        private const string MODULENAME = "ImageViewerForm.cs";
        #endregion

        #region Enums
		public enum Mode  {Trial, Standard, Pro};
        #endregion

		#region Declarations
		public easyModule currentModule;
		public System.Windows.Forms.Form mdiParent;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Set only when the image comes from a file; a decoded embedded image is not tracked here.
        /// </summary>
        private Image fileImage = null;
        #endregion

		#region Instantiations
        public ErrorLogger errorLogger = new ErrorLogger();
        public CommonFormFunctions commonFormFunctions = 
            new CommonFormFunctions ();
        public ImageViewerFormController imageViewerFormController;
        #endregion

		#region Constructors/Destructor
        public ImageViewerForm ()
		{
			InitializeComponent ();
            imageViewerFormController 
                = new ImageViewerFormController ();
		}
        public ImageViewerForm (easyModule currentmodule)
        {
            InitializeComponent();
			currentModule = currentmodule;
            imageViewerFormController 
                = new ImageViewerFormController (currentModule);
        }
        public ImageViewerForm (string embeddedimage, Form mdiparent)
        {
            InitializeComponent();
            embeddedImage = embeddedimage;
            mdiParent = mdiparent;
            imageViewerFormController 
                = new ImageViewerFormController ();
        }
        public ImageViewerForm (string embeddedimage, Form mdiparent, 
            easyModule currentmodule)
        {
            InitializeComponent();
            embeddedImage = embeddedimage;
			mdiParent = mdiparent;
			currentModule = currentmodule;
            imageViewerFormController 
                = new ImageViewerFormController (currentModule);
        }
        /// <summary>
        /// When a file name and an embedded image are both given, Load uses the embedded image if
        /// it is non-empty and ignores the file name.
        /// </summary>
        public ImageViewerForm (string imagefilename, string embeddedimage, 
            Form mdiparent)
        {
            InitializeComponent();
            imageFileName = imagefilename;
            embeddedImage = embeddedimage;
            mdiParent = mdiparent;
            imageViewerFormController 
                = new ImageViewerFormController ();
        }
        public ImageViewerForm (string imagefilename, string embeddedimage, 
            Form mdiparent, easyModule currentmodule)
        {
            InitializeComponent();
            imageFileName = imagefilename;
            embeddedImage = embeddedimage;
			mdiParent = mdiparent;
            currentModule = currentmodule;
            imageViewerFormController 
                = new ImageViewerFormController (currentModule);
        }
        #endregion

		#region Properties
		/// <summary>
		/// An empty string means the source was not supplied; Load checks embeddedImage first and
		/// falls back to imageFileName only when it is empty.
		/// </summary>
		private string imageFileName = "";
		private string embeddedImage = "";
		#endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed members are released only on an explicit Dispose, not from the finalizer
            // path.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
                // Image.FromFile keeps the file locked until the image is disposed, so the form
                // releases it here.
                if (fileImage != null)
                {
                    fileImage.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources 
                = new System.ComponentModel.ComponentResourceManager(typeof(ImageViewerForm));
            this.panelDesignImage = new System.Windows.Forms.Panel();
            this.pictureBoxDesignImage = new System.Windows.Forms.PictureBox();
            this.linkLabelCloseWindow = new System.Windows.Forms.LinkLabel();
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
            // linkLabelCloseWindow
            // 
            this.linkLabelCloseWindow.Location = new System.Drawing.Point(181, 204);
            this.linkLabelCloseWindow.Name = "linkLabelCloseWindow";
            this.linkLabelCloseWindow.Size = new System.Drawing.Size(85, 23);
            this.linkLabelCloseWindow.TabIndex = 1;
            this.linkLabelCloseWindow.TabStop = true;
            this.linkLabelCloseWindow.Text = "Close Window";
            this.linkLabelCloseWindow.Click += new System.EventHandler(this.linkLabelCloseWindow_Click);
            // 
            // ImageViewerForm
            // 
            this.AcceptButton = this.linkLabelCloseWindow;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.linkLabelCloseWindow;
            this.ClientSize = new System.Drawing.Size(464, 415);
            this.Controls.Add(this.linkLabelCloseWindow);
            this.Controls.Add(this.panelDesignImage);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ImageViewerForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "View Image";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.ImageViewer_Load);
            this.Resize += new System.EventHandler(this.ImageViewer_Resize);
            this.panelDesignImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDesignImage)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region ImageViewer
		public virtual void ImageViewer_Load (object sender, 
			System.EventArgs e)
		{
			try
			{
				// Positioning comes first so the window is placed before the image is shown.
				SetLocation ();
                CommonFormatFunctions commonFormatFunctions 
                    = new CommonFormatFunctions ();
				if (embeddedImage != "")
				{
					pictureBoxDesignImage.Image 
						= commonFormFunctions
                        .GetDecodedImage (embeddedImage);
                    if (pictureBoxDesignImage.Image != null)
                    {
                        // Scales the width by panel height over image height so the stretched
                        // image keeps its proportions; e.g. a 144-pixel panel and a 200x288 image
                        // give a ratio of 0.5 and a width of 100, then a left of (144 - 100) / 2 =
                        // 22.
                        if (pictureBoxDesignImage.Image.Height > panelDesignImage.Height)
                        {
                            decimal panelheight 
                                = (decimal) panelDesignImage.Height;
                            decimal imageheight 
                                = (decimal)pictureBoxDesignImage.Image.Height;
                            decimal heightflag = panelheight / imageheight;
                            pictureBoxDesignImage.Width
                                = Convert.ToInt32 ((decimal)pictureBoxDesignImage.Image.Width
                                    * heightflag);
                        }

                        pictureBoxDesignImage.Left
                            = (panelDesignImage.Width 
                                - pictureBoxDesignImage
                                    .Width) / 2;
					}
					panelDesignImage.BringToFront();
					pictureBoxDesignImage.BringToFront();
				}
				else
				{
					if (imageFileName != "")
					{
						string imagefilepath = "";
						// A name starting with "/" is appended to the program directory from the
						// controller; any other name, or a null controller, leaves the prefix
						// empty and the name is used as given.
						if (imageFileName.StartsWith ("/"))
						{
							if (imageViewerFormController != null)
							{
								imagefilepath
									= imageViewerFormController
                                    .GetProgramDirectory ();
							}
						}
						Image image 
							= Image.FromFile (imagefilepath
								+ imageFileName);
						pictureBoxDesignImage.Image = image;
						fileImage = image;
					}
				}
                commonFormatFunctions = null;
                // Runs the layout directly so sizes are applied when the form first appears.
                ImageViewer_Resize (sender, e);
                this.BringToFront ();
			}
			catch (Exception ex)
			{
				errorLogger.LogError (MODULENAME, 
					"ImageViewer_Load()", 
					ex.Message, ex.StackTrace, ex);
			}
		}
		public virtual void ImageViewer_Resize (object sender, 
			System.EventArgs e)
		{
			// Layout order matters: the link is placed first because the panel height depends on
			// its top, and the panel before the picture box inside it. With the 464x415 client
			// size, the link top is 415 - 23 - 10 = 382 and its left (464 - 85) / 2 + 10 = 199;
			// the panel is 444x362 and the picture box 424x342.
			int buffer = 10;
			linkLabelCloseWindow.Top = ClientSize.Height 
				- linkLabelCloseWindow.Height - buffer;
			linkLabelCloseWindow.Left = ((ClientSize.Width
				- linkLabelCloseWindow.Width) / 2) + buffer;
			panelDesignImage.Top = buffer;
			panelDesignImage.Left = buffer;
			panelDesignImage.Width = ClientSize.Width 
				- panelDesignImage.Left - buffer;
			panelDesignImage.Height = linkLabelCloseWindow.Top 
				- panelDesignImage.Top - buffer;
			pictureBoxDesignImage.Top = buffer;
			pictureBoxDesignImage.Left = buffer;
			pictureBoxDesignImage.Width = panelDesignImage.Width
				- pictureBoxDesignImage.Left - buffer;
			pictureBoxDesignImage.Height = panelDesignImage.Height
				- pictureBoxDesignImage.Top - buffer;
		}
		public void linkLabelCloseWindow_Click (object sender, 
			System.EventArgs e)
		{
			// BeginInvoke defers Close until the click handler has returned, so the form is not
			// closed from inside its own event.
			BeginInvoke (new MethodInvoker (Close));
		}
        #endregion

		#region Setup
		public void SetLocation ()
		{
			// Without a parent the window goes to a fixed position at 50, 50.
			if (mdiParent == null)
			{
				Location = new Point (50, 50);
			}
			else
			{
				// Centres on the parent's client area; e.g. an 800x600 parent gives (800 - 464) /
				// 2 = 168 and (600 - 415) / 2 = 92, and a form larger than its parent gets
				// negative values.
				int left = (mdiParent.ClientSize.Width - ClientSize.Width)/2;
				int top = (mdiParent.ClientSize.Height - ClientSize.Height)/2;
				Location = new Point (left, top);
			}
		}
        #endregion

        #region Declarations
        /// <summary>
        /// Created and configured in InitializeComponent, so they are usable only after it has run
        /// in the constructor.
        /// </summary>
        public System.Windows.Forms.Panel panelDesignImage;
        public System.Windows.Forms.PictureBox pictureBoxDesignImage;
        public System.Windows.Forms.LinkLabel linkLabelCloseWindow;   
        #endregion
	}
}
