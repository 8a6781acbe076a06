using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.ImageViewerController;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.ImageViewerView
{
	/// <summary>
	/// This class displays an image-viewer form.
	/// </summary>
	public class ImageViewerForm : System.Windows.Forms.Form
	{
		const string MODULENAME = "ImageViewerForm.cs";
		public Form mdiParent;
		public ImageViewerFormController imageViewerFormController;
		public easyModule currentModule;

		public Panel panelDesignImage;
		public PictureBox pictureBoxDesignImage;

		public LinkLabel linkLabelCloseWindow;

		public ErrorLogger errorLogger = new ErrorLogger();
		public CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

		private string imageFileName = "";
		private string embeddedImage = "";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		//==============================================================
		#region enum Mode
		/// <summary>
		/// The application can run in one of three modes.
		/// </summary>
		public enum Mode
		{
			Trial,
			Standard,
			Pro
		}
		#endregion
		//==============================================================
		#region Constructors
		/// <summary>
		/// This constructor sets the current module.
		/// </summary>
		/// <param name="currentmodule"></param>
		public ImageViewerForm(easyModule currentmodule)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			currentModule = currentmodule;
			imageViewerFormController = new ImageViewerFormController(currentModule);
		}//public ImageViewerForm(easyModule currentmodule)
		//--------------------------------------------------------------
		/// <summary>
		/// This constructor stores the input embedded image.
		/// </summary>
		/// <param name="embeddedimage"></param>
		/// <param name="mdiparent"></param>
		/// <param name="currentmodule"></param>
		public ImageViewerForm(string embeddedimage,
			Form mdiparent,
			easyModule currentmodule)
		{
			InitializeComponent();

			embeddedImage = embeddedimage;
			mdiParent = mdiparent;
			currentModule = currentmodule;
			imageViewerFormController = new ImageViewerFormController(currentModule);
		}//public ImageViewerForm(string embeddedimage, Form mdiparent, easyModule currentmodule)
		//--------------------------------------------------------------
		/// <summary>
		/// This constructor loads the image from the input file name.
		/// </summary>
		/// <param name="imagefilename"></param>
		/// <param name="embeddedimage"></param>
		/// <param name="mdiparent"></param>
		/// <param name="currentmodule"></param>
		public ImageViewerForm(string imagefilename,
			string embeddedimage,
			Form mdiparent,
			easyModule currentmodule)
		{
			InitializeComponent();

			imageFileName = imagefilename;
			embeddedImage = embeddedimage;
			mdiParent = mdiparent;
			currentModule = currentmodule;
			imageViewerFormController = new ImageViewerFormController(currentModule);
		}//public ImageViewerForm(string imagefilename, string embeddedimage, Form mdiparent, easyModule currentmodule)
		#endregion

		#region Dispose()
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
				if (pictureBoxDesignImage != null && pictureBoxDesignImage.Image != null)
				{
					pictureBoxDesignImage.Image.Dispose();
					pictureBoxDesignImage.Image = null;
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region InitializeComponent
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageViewerForm));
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

		}//private void InitializeComponent()
		#endregion
		//--------------------------------------------------------------
		#region ImageViewer_Load(object sender, System.EventArgs e)
		/// <summary>
		/// This method displays the image on the form.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public virtual void ImageViewer_Load(object sender, System.EventArgs e)
		{
			// Positions the form first, so the centring uses the designer client size, not the
			// size after layout.
			try{
				SetLocation();

				CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
				
				//Load the image from either the embeddedImage or the imageFileName.
				if (embeddedImage != "")
				{
					pictureBoxDesignImage.Image = commonFormFunctions.GetDecodedImage(embeddedImage);
					if (pictureBoxDesignImage.Image != null)
					{
						if (pictureBoxDesignImage.Image.Height > panelDesignImage.Height)
						{
							decimal originalHeight = (decimal)panelDesignImage.Height;
							decimal imageHeight = (decimal)pictureBoxDesignImage.Image.Height;
							// Scales the width by the same factor the height must shrink by to fit
							// the panel. For example, a 144 pixel panel and a 288 x 400 image give
							// a ratio of 0.36 and a width of 104.
							decimal ht_ratio = originalHeight / imageHeight;
							pictureBoxDesignImage.Width = Convert.ToInt32((decimal)pictureBoxDesignImage.Image.Width * ht_ratio);
						}
						// Centres the picture box horizontally inside the panel; the result is
						// negative if the box is wider than the panel.
						pictureBoxDesignImage.Left = (panelDesignImage.Width - pictureBoxDesignImage.Width) / 2;
					}
					
					panelDesignImage.BringToFront();
					pictureBoxDesignImage.BringToFront();
				}
				else
				{
					if (imageFileName != "")
					{
						string filePath = "";
						// Only names starting with "/" are prefixed with the program directory;
						// other names are passed to Image.FromFile as given. Without a controller
						// the prefix stays empty.
						if (imageFileName.StartsWith("/"))
						{
							if (imageViewerFormController != null)
							{
								filePath = imageViewerFormController.GetProgramDirectory();
							}
						}
						Image image = Image.FromFile(filePath + imageFileName);
						pictureBoxDesignImage.Image = image;
					}
				}

				commonFormatFunctions = null;
				// Runs the layout once after the image is set, because Resize does not fire on
				// first load; it sets the picture box bounds from the window size, after the
				// scaling and centring above.
				ImageViewer_Resize(sender, e);
				this.BringToFront();
			}
			catch (Exception exceptionObject)
			{
				errorLogger.LogError(MODULENAME, "ImageViewer_Load()", exceptionObject.Message, exceptionObject.StackTrace, exceptionObject);
			}
		}//public virtual void ImageViewer_Load(object sender, System.EventArgs e)
		#endregion
		//--------------------------------------------------------------
		#region ImageViewer_Resize(object sender, System.EventArgs e)
		/// <summary>
		/// This method arranges the controls to fit the window.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public virtual void ImageViewer_Resize(object sender, System.EventArgs e)
		{
			// Gap in pixels around the link and between the window, panel and picture box. With
			// the designer client size of 464 x 415, the link sits at top 382 and left 199, the
			// panel is 444 x 362 and the picture box is 424 x 342.
			int space = 10;
			
			linkLabelCloseWindow.Top = this.ClientSize.Height - linkLabelCloseWindow.Height - space;
			// The added gap shifts the link right of true centre.
			linkLabelCloseWindow.Left = (this.ClientSize.Width - linkLabelCloseWindow.Width) / 2 + space;
			
			panelDesignImage.Top = space;
			panelDesignImage.Left = space;
			panelDesignImage.Width = this.ClientSize.Width - panelDesignImage.Left - space;
			// The panel fills the space above the link, so the link must be placed before the
			// panel.
			panelDesignImage.Height = linkLabelCloseWindow.Top - panelDesignImage.Top - space;
			
			pictureBoxDesignImage.Top = space;
			pictureBoxDesignImage.Left = space;
			pictureBoxDesignImage.Width = panelDesignImage.Width - pictureBoxDesignImage.Left - space;
			pictureBoxDesignImage.Height = panelDesignImage.Height - pictureBoxDesignImage.Top - space;
		}//public virtual void ImageViewer_Resize(object sender, System.EventArgs e)
		#endregion
		//--------------------------------------------------------------
		#region linkLabelCloseWindow_Click(object sender, System.EventArgs e)
		/// <summary>
		/// This method closes the current window.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void linkLabelCloseWindow_Click(object sender, System.EventArgs e)
		{
			this.BeginInvoke(new MethodInvoker(this.Close));
		}//public void linkLabelCloseWindow_Click(object sender, System.EventArgs e)
		#endregion
		//--------------------------------------------------------------
		#region SetLocation()
		/// <summary>
		/// This method sets the location of the form.
		/// </summary>
		public void SetLocation()
		{
			if (mdiParent == null)
			{
				// Without a parent the form opens at a fixed offset.
				this.Location = new Point(50, 50);
			}
			else
			{
				// Centres the form over the parent's client area. For example, a 1000 x 800 parent
				// and a 464 x 415 form give (268, 192); a form larger than the parent gets
				// negative coordinates.
				int horizontalCenter = (mdiParent.ClientSize.Width - this.ClientSize.Width) / 2;
				int verticalCenter = (mdiParent.ClientSize.Height - this.ClientSize.Height) / 2;
				this.Location = new Point(horizontalCenter, verticalCenter);
			}
		}//public void SetLocation()
		#endregion
	}//public class ImageViewerForm : System.Windows.Forms.Form
}//namespace QuanoLix.easySuite.easyModules.zalteRex.Views.ImageViewerView
