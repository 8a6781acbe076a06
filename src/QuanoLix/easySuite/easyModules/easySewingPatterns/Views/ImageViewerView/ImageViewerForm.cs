using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ImageViewerView


{
	/// <summary>
	/// Shows a single image or steps through a table of module item images.
	/// </summary>
	public class ImageViewerForm : System.Windows.Forms.Form
	{
		//---------------------------------------------------------------------
		//-------------------------------------------------------- DECLARATIONS
		//---------------------------------------------------------------------
		//---------------------------------------------------------------------
		//-------------------------------------------------------- CONSTANTS
		//---------------------------------------------------------------------
		private const string MODULENAME = "ImageViewerForm.cs";

		//---------------------------------------------------------------------
		//-------------------------------------------------------- VARIABLES
		//---------------------------------------------------------------------

		public System.Windows.Forms.Form mdiParent;
		public ErrorLogger errorLogger = new ErrorLogger();

		public enum Mode : int
		{

			Trial     = 0,
			Standard  = 1,
			Pro       = 2
		}; 

		public CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
		public QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.ImageViewerController.ImageViewerFormController imageViewerFormController;
		public easyModule currentModule;
		private string imageFileName = "";
		private string embeddedImage = "";
		/// <summary>
		/// This is the position of a row in moduleItemImagesDataTable, counting deleted rows.
		/// </summary>
		public int currentImageIndex = 0;
		/// <summary>
		/// This is set only by the table constructor. When it is null, both paging buttons stay
		/// off.
		/// </summary>
		public DataTable moduleItemImagesDataTable;


    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;
    public System.Windows.Forms.Panel panelDesignImage;
    public System.Windows.Forms.PictureBox pictureBoxDesignImage;
    public System.Windows.Forms.LinkLabel linkLabelCloseWindow;
    public System.Windows.Forms.Button buttonPrevImage;
    public System.Windows.Forms.Button buttonNextImage;
     
		//---------------------------------------------------------------------
		//-------------------------------------------------------- EVENTS
		//---------------------------------------------------------------------
		public ImageViewerForm(easyModule currentmodule)
		{
      InitializeComponent();
			currentModule = currentmodule;
			this.imageViewerFormController = new QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.ImageViewerController.ImageViewerFormController(currentModule);
		}

    public ImageViewerForm(
      string embeddedimage, 
      System.Windows.Forms.Form mdiparent, 
      easyModule currentmodule
      )
    {
      InitializeComponent();
      this.embeddedImage = embeddedimage;
      this.mdiParent = mdiparent;
      currentModule = currentmodule;
      this.imageViewerFormController = new QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.ImageViewerController.ImageViewerFormController(currentModule);

    }

    public ImageViewerForm(
      string imagefilename, 
      string embeddedimage, 
      System.Windows.Forms.Form mdiparent, 
      easyModule currentmodule
      )
    {
      InitializeComponent();
			this.imageFileName = imagefilename;
			this.embeddedImage = embeddedimage;
      this.mdiParent = mdiparent;
      currentModule = currentmodule;
			this.imageViewerFormController = new QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.ImageViewerController.ImageViewerFormController(currentModule);
		}

		public ImageViewerForm(
			System.Windows.Forms.Form mdiparent, 
			easyModule currentmodule, 
			DataTable moduleitemimagesdatatable
			)
		{
			InitializeComponent();
			this.mdiParent = mdiparent;
			currentModule = currentmodule;
			this.moduleItemImagesDataTable = moduleitemimagesdatatable;
			this.imageViewerFormController = new QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.ImageViewerController.ImageViewerFormController(currentModule);
		}



		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
          components.Dispose();
				}
				if (pictureBoxDesignImage != null && pictureBoxDesignImage.Image != null)
				{
					pictureBoxDesignImage.Image.Dispose();
					pictureBoxDesignImage.Image = null;
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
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
			this.buttonPrevImage = new System.Windows.Forms.Button();
			this.buttonNextImage = new System.Windows.Forms.Button();
			this.panelDesignImage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxDesignImage)).BeginInit();
			this.SuspendLayout();
			//
			//panelDesignImage
			//
			this.panelDesignImage.BackColor = System.Drawing.Color.White;
			this.panelDesignImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelDesignImage.Controls.Add(this.pictureBoxDesignImage);
			this.panelDesignImage.Location = new System.Drawing.Point(80, 16);
			this.panelDesignImage.Name = "panelDesignImage";
			this.panelDesignImage.Size = new System.Drawing.Size(144, 144);
			this.panelDesignImage.TabIndex = 0;
			//
			//pictureBoxDesignImage
			//
			this.pictureBoxDesignImage.BackColor = System.Drawing.Color.White;
			this.pictureBoxDesignImage.Location = new System.Drawing.Point(1, 1);
			this.pictureBoxDesignImage.Name = "pictureBoxDesignImage";
			this.pictureBoxDesignImage.Size = new System.Drawing.Size(142, 142);
			this.pictureBoxDesignImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxDesignImage.TabIndex = 0;
			this.pictureBoxDesignImage.TabStop = false;
			//
			//linkLabelCloseWindow
			//
			this.linkLabelCloseWindow.Location = new System.Drawing.Point(181, 204);
			this.linkLabelCloseWindow.Name = "linkLabelCloseWindow";
			this.linkLabelCloseWindow.Size = new System.Drawing.Size(85, 23);
			this.linkLabelCloseWindow.TabIndex = 1;
			this.linkLabelCloseWindow.TabStop = true;
			this.linkLabelCloseWindow.Text = "Close Window";
			this.linkLabelCloseWindow.Click += new System.EventHandler(this.linkLabelCloseWindow_Click);
			//
			//buttonPrevImage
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
			//buttonNextImage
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
			//ImageViewerForm
			//
			this.AcceptButton = this.linkLabelCloseWindow;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.CancelButton = this.linkLabelCloseWindow;
			this.ClientSize = new System.Drawing.Size(464, 415);
			this.Controls.Add(this.linkLabelCloseWindow);
			this.Controls.Add(this.panelDesignImage);
			this.Controls.Add(this.buttonPrevImage);
			this.Controls.Add(this.buttonNextImage);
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

		#region METHODS
		//---------------------------------------------------------------------
		//-------------------------------------------------------- METHODS
		//---------------------------------------------------------------------

		//--------------------------------------------------------------	
		public virtual void ImageViewer_Load(object sender, EventArgs e)
		{
			try 
			{
				//position form
				SetLocation();

				//display image
				System.Drawing.Image image = null;
        CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
				// The source is chosen in a fixed order: embedded image, then file name, then the
				// first row of the table.
				if (!String.IsNullOrEmpty(embeddedImage))
				{
					pictureBoxDesignImage.Image = commonFormFunctions.GetDecodedImage(embeddedImage);
				}
				else
				{
					if (!String.IsNullOrEmpty(imageFileName))
					{
						string programdirectory = "";
						// A full path to an existing file (as on Unix) is used as it is.
						if (imageFileName.StartsWith("/") && !System.IO.File.Exists(imageFileName))
						{
							if (this.imageViewerFormController != null)
							{
								programdirectory = imageViewerFormController.GetProgramDirectory() ;
							}
						}
						// FromFile throws if the file is missing or unreadable. The catch below
						// logs this and leaves the picture empty.
						image = System.Drawing.Image.FromFile(programdirectory + imageFileName) ; 
						pictureBoxDesignImage.Image = image; 
					}
					else
					{
						if (moduleItemImagesDataTable != null)
						{
							image = GetImage(0);
							pictureBoxDesignImage.Image = image;
						}
					}
				}

				//set height and width
				if (pictureBoxDesignImage.Image != null)
				{
					if (pictureBoxDesignImage.Image.Height > panelDesignImage.Height)
					{
						decimal pictureboxdesiredheight = panelDesignImage.Height;
						decimal pictureboxheight = pictureBoxDesignImage.Image.Height;
						// A tall image is narrowed in proportion to its height. For a 200x288
						// image in a 144-high panel, the multiplier is 0.5, so the width becomes
						// 100 and the left edge (144 - 100) / 2 = 22.
						decimal multiplier = pictureboxdesiredheight / pictureboxheight;
						pictureBoxDesignImage.Width = Convert.ToInt32(pictureBoxDesignImage.Image.Width * multiplier);
					}
					pictureBoxDesignImage.Left = (panelDesignImage.Width - pictureBoxDesignImage.Width) / 2 ;
				}

				//move design image panel to front
				panelDesignImage.BringToFront();
				pictureBoxDesignImage.BringToFront();
				
				//free up
				commonFormatFunctions = null;

				//size form to image size on load
				ImageViewer_Resize(sender, e);

				//bring form to front
				this.BringToFront();
			}
			catch (Exception ex) 
			{
				// Errors are only logged, so the form can stay open with no picture.
				errorLogger.LogError(MODULENAME, "ImageViewer_Load()", ex.Message, ex.StackTrace, ex);
			}
		}

		//--------------------------------------------------------------	
		public virtual void ImageViewer_Resize(object sender, EventArgs e) 
		{
		
			int someSpace = 10;
			int someTinySpace = 2;

			// For a 464x415 client area with a 23-high link, the link's top is 382. The panel then
			// gets 444x362 at (10,10) and the picture box 424x342 inside it.
			linkLabelCloseWindow.Top = this.ClientSize.Height - linkLabelCloseWindow.Height - someSpace;
			// The link is centred and then shifted right by the spacing. For the values above, its
			// left edge is (464 - 85) / 2 + 10 = 199.
			linkLabelCloseWindow.Left = (this.ClientSize.Width - linkLabelCloseWindow.Width) / 2 + someSpace;

			panelDesignImage.Top = someSpace;
			panelDesignImage.Left = someSpace;
			panelDesignImage.Width = this.ClientSize.Width - panelDesignImage.Left - someSpace;
      panelDesignImage.Height = linkLabelCloseWindow.Top - panelDesignImage.Top - someSpace;

			pictureBoxDesignImage.Top = someSpace;
			pictureBoxDesignImage.Left = someSpace;
			pictureBoxDesignImage.Width = panelDesignImage.Width - pictureBoxDesignImage.Left - someSpace;
			pictureBoxDesignImage.Height = panelDesignImage.Height - pictureBoxDesignImage.Top - someSpace;

			// Both buttons sit just below the panel, Prev at its left edge and Next at its right.
			buttonPrevImage.Top = panelDesignImage.Top + panelDesignImage.Height + someTinySpace;
			buttonPrevImage.Left = panelDesignImage.Left;

			buttonNextImage.Top = panelDesignImage.Top + panelDesignImage.Height + someTinySpace ;
			buttonNextImage.Left = panelDesignImage.Left + panelDesignImage.Width - buttonNextImage.Width;

			// Every resize also refreshes the button states for the current index.
			EnablePictureControls(currentImageIndex);
		}

		//--------------------------------------------------------------	
		public void linkLabelCloseWindow_Click(object sender, EventArgs e)
		{
			// The window closes once the click has been handled: the link label (Mono's) still
			// repaints itself after its Click, which a disposed label cannot.
			BeginInvoke(new MethodInvoker(Close));
		}

		//------------------------------------------------
		//-------------------------------------- PICTURES
		//------------------------------------------------
		//------------------------------------------------
		public virtual void buttonPrevImage_Click(object sender, System.EventArgs e)
		{
			if (buttonPrevImage.Enabled)
			{
				// Paging back only runs for an index inside the table. The check here stops it
				// going below 0.
				if (moduleItemImagesDataTable != null && moduleItemImagesDataTable.Rows.Count > 0 && currentImageIndex < moduleItemImagesDataTable.Rows.Count)
				{
					//go back 1 index
					if (currentImageIndex > 0)
					{
						currentImageIndex = currentImageIndex - 1 ;
						bool next = false;
						SetImage(currentImageIndex, next);
					}
				}
			}
		}

		//------------------------------------------------
		public virtual void buttonNextImage_Click(object sender, System.EventArgs e)
		{
			// This Enabled check is the real limit on forward paging: EnablePictureControls turns
			// Next off at the last undeleted row.
			if (buttonNextImage.Enabled)
			{
				if (moduleItemImagesDataTable != null && moduleItemImagesDataTable.Rows.Count > 0)
				{
					if (moduleItemImagesDataTable.Rows.Count > currentImageIndex)
					{
						//go forward 1 index
						currentImageIndex = currentImageIndex + 1 ;
						bool next = true;
						SetImage(currentImageIndex, next);
					}
				}
			}
		}

		//------------------------------------------------
		public void SetImage(int index, bool next)
		{
			//is the current image deleted?
			bool isdeleted = GetIsDeleted(index);
			// A deleted row is skipped by stepping one place in the chosen direction, clamping to
			// the first and last undeleted rows, and recursing until the index stops changing.
			// With IsDeleted flags [False, True, True, False] and Next from 0, index 1 steps to 2
			// and then to 3, which is shown.
			if (isdeleted)
			{
				//get first undeleted image index
				int firstundeletedindex = GetFirstUndeletedIndex();
				int lastundeletedindex = GetLastUndeletedIndex();
				// If stepping forward would pass the last undeleted row, the step goes back
				// instead, whatever the direction.
				if (currentImageIndex + 1 > lastundeletedindex)
				{
					currentImageIndex = currentImageIndex - 1;
				}
				else
				{
					if (next)
					{
						currentImageIndex = currentImageIndex + 1;
					}
					else
					{
						currentImageIndex = currentImageIndex - 1;
					}
				}
				if (currentImageIndex < firstundeletedindex)
				{
					currentImageIndex = firstundeletedindex;
				}
				if (currentImageIndex > lastundeletedindex)
				{
					currentImageIndex = lastundeletedindex;
				}
				// When every row is deleted, both bounds are 0, so the index settles on 0 and
				// GetImage returns null there.
				if (currentImageIndex != index)
				{
					SetImage(currentImageIndex, next);
				}
			}

			System.Drawing.Image image = GetImage(currentImageIndex);
			pictureBoxDesignImage.Image = image;

			EnablePictureControls(currentImageIndex);
		}

		//------------------------------------------------
		public bool EnablePictureControls(int index)
		{
			bool enablePictureControls = false;

			if (moduleItemImagesDataTable != null)
			{
				int numberofrows = GetNumberOfRows();
				int firstundeletedindex = GetFirstUndeletedIndex();
				int lastundeletedindex = GetLastUndeletedIndex();

				// When every row is deleted, both buttons are turned off.
				if (numberofrows > 0)
				{
					// Indexes here are row positions that include deleted rows, so Prev turns off
					// at the first undeleted row, not at 0.
					if (index == firstundeletedindex)
					{
						buttonPrevImage.Enabled = false;
					}
					else
					{
						buttonPrevImage.Enabled = true;
					}

					if (lastundeletedindex > index)
					{
						buttonNextImage.Enabled = true;
					}
					else
					{
						buttonNextImage.Enabled = false;
					}
				}
				else
				{
					buttonPrevImage.Enabled = false;
					buttonNextImage.Enabled = false;
				}
			}
			else
			{
				buttonPrevImage.Enabled = false;
				buttonNextImage.Enabled = false;
			}

			// This always returns true, whatever state the buttons end in.
			enablePictureControls = true;
			return enablePictureControls;
		}

		//------------------------------------------------
		public System.Drawing.Image GetImage(int index)
		{
			System.Drawing.Image image = null;
			ModuleItemImages moduleitemimages = new ModuleItemImages();
			if (moduleItemImagesDataTable != null && moduleItemImagesDataTable.Rows.Count > 0)
			{
				if (moduleItemImagesDataTable.Rows.Count > index)
				{
					DataRow dataRow = moduleItemImagesDataTable.Rows[index];
					if (dataRow != null)
					{
						string embeddedimage = "";
						string imagefilename = "";
						// A row's flag must be the text "False" to show. That is the string form
						// of a Boolean false.
						if (dataRow[moduleitemimages.FIELD_MODULEITEMIMAGEISDELETED].ToString() == "False")
						{
							embeddedimage = dataRow[moduleitemimages.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE].ToString();
							imagefilename = dataRow[moduleitemimages.FIELD_MODULEITEMIMAGEIMAGEFILENAME].ToString();
							if (!String.IsNullOrEmpty(embeddedimage) || !String.IsNullOrEmpty(imagefilename))
							{
								// An embedded image takes priority over a file name in the same
								// row.
								if (!String.IsNullOrEmpty(embeddedimage))
								{
          							CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
									image = commonFormFunctions.GetDecodedImage(embeddedimage);
								}
								else
								{
									// A name made only of spaces is treated as no file.
									if (!String.IsNullOrEmpty(imagefilename) && !String.IsNullOrEmpty(imagefilename.Trim()))
									{
										string programdirectory = "";
										// A name starting with "/" is treated as relative to the
										// program directory. Any other name is passed to FromFile
										// as it stands.
										// A full path to an existing file (as on Unix) is used as it is.
										if (imagefilename.StartsWith("/") && !System.IO.File.Exists(imagefilename))
										{
											// Unlike the load path, this has no null check on the
											// controller. Every constructor sets it.
											programdirectory = imageViewerFormController.GetProgramDirectory() ;
										}
										image = System.Drawing.Image.FromFile(programdirectory + imagefilename) ; 
									}
								}
							}
						}
					}
				}
			}
			return image;
		}

		//------------------------------------------------
		public string GetImageFileName(int index)
		{
			string imageFileName = "";
			ModuleItemImages moduleitemimages = new ModuleItemImages();
			if (moduleItemImagesDataTable != null && moduleItemImagesDataTable.Rows.Count > 0)
			{
				if (moduleItemImagesDataTable.Rows.Count > index)
				{
					DataRow dataRow = moduleItemImagesDataTable.Rows[index];
					if (dataRow != null)
					{
						if (dataRow[moduleitemimages.FIELD_MODULEITEMIMAGEISDELETED].ToString() == "False")
						{
							imageFileName = dataRow[moduleitemimages.FIELD_MODULEITEMIMAGEIMAGEFILENAME].ToString();
						}
					}
				}
			}
			return imageFileName;
		}	
	
		//------------------------------------------------
		public bool GetIsDeleted(int index)
		{
			bool isDeleted = false;
			ModuleItemImages moduleitemimages = new ModuleItemImages();
			if (moduleItemImagesDataTable != null && moduleItemImagesDataTable.Rows.Count > 0)
			{
				if (moduleItemImagesDataTable.Rows.Count > index)
				{
					DataRow dataRow = moduleItemImagesDataTable.Rows[index];
					if (dataRow != null)
					{
						// The field must read as True or False. Any other text, including an empty
						// value, makes Convert.ToBoolean throw.
						isDeleted = Convert.ToBoolean(dataRow[moduleitemimages.FIELD_MODULEITEMIMAGEISDELETED].ToString());
					}
				}
			}
			moduleitemimages = null;
			return isDeleted;
		}

		//------------------------------------------------
		public int GetNumberOfRows()
		{
			int numberofrows = 0;
			if (moduleItemImagesDataTable != null)
			{
				ModuleItemImages moduleitemimages = new ModuleItemImages();
				// This counts undeleted rows only. Convert lets the filter work whether the column
				// holds Booleans or their text.
				DataRow[] datarows = moduleItemImagesDataTable.Select("Convert(" + moduleitemimages.FIELD_MODULEITEMIMAGEISDELETED + ", 'System.Boolean') = false");
				numberofrows = datarows.Length;
				moduleitemimages = null;
			}
			return numberofrows;
		}
		//------------------------------------------------
		public int GetFirstUndeletedIndex()
		{
			// This returns 0 both when row 0 is the first undeleted row and when no row is
			// undeleted or the table is null.
			int firstUndeletedIndex = 0;
			if (moduleItemImagesDataTable != null)
			{
				string fieldname = GetIsDeletedFieldName();
				for (int i = 0 ; i < moduleItemImagesDataTable.Rows.Count ; i++)
				{
					if (Convert.ToBoolean(moduleItemImagesDataTable.Rows[i][fieldname].ToString()) == false)
					{
						firstUndeletedIndex = i;
						break;
					}
				}
			}
			return firstUndeletedIndex;
		}

		//------------------------------------------------
		public int GetLastUndeletedIndex()
		{
			// As with the first index, 0 also stands for "none found".
			int lastUndeletedIndex = 0;
			if (moduleItemImagesDataTable != null)
			{
				if (moduleItemImagesDataTable.Rows.Count > 0)
				{
					string fieldname = GetIsDeletedFieldName();
					for (int i = moduleItemImagesDataTable.Rows.Count -1 ; i >= 0  ; i--)
					{
						if (Convert.ToBoolean(moduleItemImagesDataTable.Rows[i][fieldname].ToString()) == false)
						{
							lastUndeletedIndex = i;
							break;
						}
					}
				}
			}
			return lastUndeletedIndex;
		}

	
		//-------------------------------------------------
		private string GetIsDeletedFieldName()
		{
			ModuleItemImages moduleitemimages = new ModuleItemImages();
			string fieldname =	moduleitemimages.FIELD_MODULEITEMIMAGEISDELETED;
			moduleitemimages = null;
			return fieldname;
		}

		//------------------------------------------------
		public void SetLocation()
		{
			if (mdiParent == null)
			{
				// Without a parent, a fixed offset is used.
				this.Location = new System.Drawing.Point(50, 50);
			}
			else
			{
				// The form is centred on the parent's client size. For a 1024x768 parent, this
				// gives (280, 176). The value goes negative if the form is larger than the parent.
				int w = (mdiParent.ClientSize.Width - this.ClientSize.Width) /2  ;
				int h = (mdiParent.ClientSize.Height - this.ClientSize.Height) /2  ;
				this.Location = new System.Drawing.Point(w, h);
			}
		}
		//---------------------------------------------------------------------
		#endregion METHODS

	}
}
