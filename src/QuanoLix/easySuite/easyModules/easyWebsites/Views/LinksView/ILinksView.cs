/*
 * Base panel for the website link views: it builds picture-and-title tiles, arranges them in rows,
 * highlights one as the selection, and turns clicks, the Delete key and drops into calls on
 * virtual methods that subclasses override. Each tile is a plain Panel named linkPanel_ plus an
 * id, with the id in Tag. setCurrentIDs copies the selected tile's Tag into the current ids used
 * by Delete and the status bar. Fonts, image size, default image, program directory and data calls
 * go to linksController, and most of those helpers return an empty value when it is null. Print
 * rebuilds the header rows each page and drives one LinksPrintView until the last page.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Drawing.Printing;
using Microsoft.Win32;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.LinksController;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.LinksView;
using QuanoLix.easySuite.Controllers.IOFunctions;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.LinksView
{
	public class ILinksView : System.Windows.Forms.Panel
	{
		private const string MODULENAME = "ILinksView.cs";
		/// <summary>
		/// Windows message number of a key press, compared with msg.Msg in PreProcessMessage.
		/// </summary>
		private const int WM_KEYDOWN = 0x100;
		/// <summary>
		/// Public and replaced by subclasses with their own controller; the helpers below check it
		/// for null before each call.
		/// </summary>
		public QuanoLix.easySuite.easyModules.easyWebsites.Controllers.LinksController.ILinksController linksController;
		public DataSet dataSet;//Internal data
		/// <summary>
		/// The links table a subclass loads and keeps between reloads; Delete(int) passes it to the
		/// controller.
		/// </summary>
		public DataTable dataTable;//Internal data
		public DataTable websitesDataTable;//Internal data
		public DataRow currentDataRow;//Internal data
		private ToolTip toolTip1;
		public MouseButtons currentMouseButton;//View data
		public LinksPrintView linksPrintView;
		public Form mdiParent;//Passed external data
		public easyModule currentModule;//Passed external data
		public string currentImageFileName;//Internal data
		public string currentEmbeddedImage;//Internal data
		/// <summary>
		/// Id of the item being dragged in. linkView_DragDrop adds it and resets it to 0, and 0
		/// means no item.
		/// </summary>
		public int currentDragID;//Internal data

		//Filter data to be passed externaly
		private int currentID;//Private data
		public int currentWebsiteID;//Internal data
		private int currentParentID;//Private data
		private string currentParentDisplayName;//Private data
		public int currentModuleID;//Passed external data
		public int currentModuleItemID;//Passed external data
		/// <summary>
		/// CategoryItemWebsitesLinksView hides rows flagged deleted while this is false.
		/// </summary>
		protected bool showDeleted;//Private data
		// The size of the container the views were last laid out for; 0 until one is known.
		protected int containerWidth = 0;
		protected int containerHeight = 0;
		private string rowFilter;//Private data
		private string sort;//Private data
		private System.Data.DataView currentDataView;//Private data
		private System.Windows.Forms.Panel currentLinkPanel;//Private data

		//Status bar data
		public QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suiteStatusBar;//Received externaly

		//IAddEditItem data
		public QuanoLix.easySuite.easyModules.easyWebsites.Views.AddEditItemView.IAddEditItemView addEditItem;

		//Print Data
		public PageSetupDialog pageSetupDialog;
		public PrintPreviewDialog printPreviewDialog;
		public PrintDialog printDialog;
		public PrinterSettings printerSettings;
		public int[] defaultColumnWidths;//Received external data
		public int[] maximumColumnWidths;//Received external data
		public string[] columnNames;//Received external data
		public int[] readOnlyColumnIndexes;//Received external data
		public string[,] pageHeaderRows;//Received external data

		//Scroll Bar Data
		public int spacerLeft = 0;//Internal data

		//Arrow Key Data
		public bool preProcessMessage = false;

		//Common Functions Data
		public CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
		public CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

		//Links Data
		public char[] charDelimiter;//Local data
		/// <summary>
		/// The highlighted tile: SetCurrentPanel sets it, and setCurrentIDs and the undo helpers
		/// read its Tag.
		/// </summary>
		public System.Windows.Forms.Panel currentSelectedLinkPanel;//Local data

		//Properties
		public int CurrentID
		{
			get
			{
				return currentID;
			}
			set
			{
				currentID = value;
			}
		}

		public int CurrentParentID
		{
			get
			{
				return currentParentID;
			}
			set
			{
				currentParentID = value;
			}
		}

		public string CurrentParentDisplayName
		{
			get
			{
				return currentParentDisplayName;
			}
			set
			{
				currentParentDisplayName = value;
			}
		}

		public bool ShowDeleted
		{
			get
			{
				return showDeleted;
			}
			set
			{
				showDeleted = value;
			}
		}

		public System.Data.DataView CurrentDataView
		{
			get
			{
				return currentDataView;
			}
			set
			{
				currentDataView = value;
			}
		}

		public System.Windows.Forms.Panel CurrentLinkPanel
		{
			get
			{
				return currentLinkPanel;
			}
			set
			{
				currentLinkPanel = value;
			}
		}

		public int CurrentModuleID
		{
			get
			{
				return currentModuleID;
			}
			set
			{
				currentModuleID = value;
			}
		}

		public int CurrentModuleItemID
		{
			get
			{
				return currentModuleItemID;
			}
			set
			{
				currentModuleItemID = value;
			}
		}

		public string RowFilter
		{
			get
			{
				return rowFilter;
			}
			set
			{
				rowFilter = value;
			}
		}

		public string Sort
		{
			get
			{
				return sort;
			}
			set
			{
				sort = value;
			}
		}

		protected string Delimiter
		{
			get
			{
				return delimiter;
			}
			set
			{
				delimiter = value;
			}
		}

		public System.Windows.Forms.Panel CurrentSelectedLinkPanel
		{
			get
			{
				return currentSelectedLinkPanel;
			}
			set
			{
				currentSelectedLinkPanel = value;
			}
		}

		/// <summary>
		/// SetIsDirtyFlags keeps this and the controller's IsDirty equal; it is set after a link is
		/// added or removed.
		/// </summary>
		public bool IsDirty
		{
			get
			{
				return isDirty;
			}
			set
			{
				isDirty = value;
			}
		}

		//Database Data
		public string COLUMNNAME_ROWID = "ROWID";
		public string COLUMNNAME_ROWNUMBER = "ROWNUMBER";

		//Associations
		public string COLUMNNAME_ASSOCIATIONID = "ASSOCIATIONID";

		public string COLUMNNAME_ASSOCIATIONPARENTMODULEID = "ASSOCIATIONPARENTMODULEID";
		public string COLUMNNAME_ASSOCIATIONPARENTMODULEITEMID = "ASSOCIATIONPARENTMODULEITEMID";
		public string COLUMNNAME_ASSOCIATIONPARENTMODULEITEMNAME = "ASSOCIATIONPARENTMODULEITEMNAME";
		public string COLUMNNAME_ASSOCIATIONPARENTMODULEITEMIMAGEFILENAME = "ASSOCIATIONPARENTMODULEITEMIMAGEFILENAME";
		public string COLUMNNAME_ASSOCIATIONPARENTMODULEITEMEMBEDDEDIMAGE = "ASSOCIATIONPARENTMODULEITEMEMBEDDEDIMAGE";

		public string COLUMNNAME_ASSOCIATIONCHILDMODULEID = "ASSOCIATIONCHILDMODULEID";
		public string COLUMNNAME_ASSOCIATIONCHILDMODULEITEMID = "ASSOCIATIONCHILDMODULEITEMID";
		public string COLUMNNAME_ASSOCIATIONCHILDMODULEITEMNAME = "ASSOCIATIONCHILDMODULEITEMNAME";
		public string COLUMNNAME_ASSOCIATIONCHILDMODULEITEMIMAGEFILENAME = "ASSOCIATIONCHILDMODULEITEMIMAGEFILENAME";
		public string COLUMNNAME_ASSOCIATIONCHILDMODULEITEMEMBEDDEDIMAGE = "ASSOCIATIONCHILDMODULEITEMEMBEDDEDIMAGE";

		public string COLUMNNAME_ASSOCIATIONLASTUPDATED = "ASSOCIATIONLASTUPDATED";
		public string COLUMNNAME_ASSOCIATIONISDELETED = "ASSOCIATIONTYPEISDELETED";
		public string COLUMNNAME_ID = "ASSOCIATIONID";
		public string COLUMNNAME_NAME = "ASSOCIATIONNAME";
		public string COLUMNNAME_IMAGEFILENAME = "ASSOCIATIONIMAGEFILENAME";
		public string COLUMNNAME_EMBEDDEDIMAGE = "ASSOCIATIONEMBEDDEDIMAGE";
		public string COLUMNNAME_LASTUPDATED = "ASSOCIATIONLASTUPDATED";
		public string COLUMNNAME_ISDELETED = "ASSOCIATIONISDELETED";

		private System.ComponentModel.Container components = null;
		public ErrorLogger errorLogger = new ErrorLogger();
		public string programDirectory = "";

		//Constants
		public int mode_Pro = 2;
		public int undoRedo_ActionIndex_Text = 0;
		public int undoRedo_ActionIndex_AddRow = 1;
		public int undoRedo_ActionIndex_DeleteRow = 3;
		public int undoRedo_ActionIndex_ClearRows = 6;
		//Print Data
		public int pageHeaderRowsCount = 0;
		public int firstColumnOfPage = 0;
		public int firstRowOfPage = 0;
		/// <summary>
		/// SetHeaderInfo overrides multiply the default font size by these to get larger or smaller
		/// header text.
		/// </summary>
		public double largeMultiplier = 1.5;
		public double mediumLargeMultiplier = 1.2;
		public double mediumMultiplier = 1.1;
		public double smallMultiplier = 0.75;
		/// <summary>
		/// Gaps in pixels that resizeLinksView leaves around the view.
		/// </summary>
		public int heightMargin = 2;
		public int widthMargin = 2;
		public string delimiter = ",";
		public string undoRedoDelimiter = ";";
		private bool isDirty = false;
		/// <summary>
		/// Set while getEmbeddedImage retries, so a second GDI+ failure is logged without another
		/// retry.
		/// </summary>
		private bool retryingEmbeddedImage = false;

		/// <summary>
		/// Builds only the component container and a generic controller. Unlike the other
		/// constructors it skips InitializeLinksView and InitializeToolTip, which a subclass using
		/// it calls itself, as CategoryItemWebsitesLinksView does.
		/// </summary>
		public ILinksView()
		{
			InitializeComponent();
			linksController = new QuanoLix.easySuite.easyModules.easyWebsites.Controllers.LinksController.ILinksController();
		}

		public ILinksView(easyModule currentmodule)
		{
			InitializeComponent();
			currentModule = currentmodule;
			linksController = new QuanoLix.easySuite.easyModules.easyWebsites.Controllers.LinksController.ILinksController(currentmodule);

			InitializeLinksView();
			InitializeToolTip();
		}

		public ILinksView(int currentmoduleid)
		{
			InitializeComponent();
			currentModuleID = currentmoduleid;
			linksController = new QuanoLix.easySuite.easyModules.easyWebsites.Controllers.LinksController.ILinksController(currentmoduleid);

			InitializeLinksView();
			InitializeToolTip();
		}

		/// <summary>
		/// Disposes the component container before the base Panel disposes its child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
				commonFormatFunctions = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the component container and shows both scroll bars; InitializeLinksView later
		/// turns on AutoScroll.
		/// </summary>
		public void InitializeComponent()
		{
			components = new System.ComponentModel.Container();

			this.HorizontalScroll.Visible = true;
			this.VerticalScroll.Visible = true;
		}
			
		//View

		private void linkView_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			// A left-button drag moves the item and a right-button drag copies it.
			if(e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				DoDragDrop(e.Item, System.Windows.Forms.DragDropEffects.Move);
			}
			else if(e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				DoDragDrop(e.Item, System.Windows.Forms.DragDropEffects.Copy);
			}
		}

		/// <summary>
		/// Accepts any drop with whatever effect the source allows.
		/// </summary>
		private void linkView_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			e.Effect = e.AllowedEffect;
		}

		private void linkView_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			Point targetPoint = this.PointToClient(new System.Drawing.Point(e.X, e.Y));
		}

		/// <summary>
		/// Two paths add the dragged item: a Copy drop carrying a string or an int, and any drop
		/// while currentDragID is set. The first path resets currentDragID to 0, so one drop never
		/// adds twice. The id comes from currentDragID, not from the dropped data.
		/// </summary>
		public void linkView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(e != null
				&& e.Data != null)
			{
				if((e.Data.GetDataPresent(typeof(System.String))
					|| e.Data.GetDataPresent(typeof(System.Int32)))
					&& e.Effect == System.Windows.Forms.DragDropEffects.Copy)
				{
					OpenAddEditItem("Add", currentDragID);
					currentDragID = 0;
				}

				if(currentDragID != 0)
				{
					OpenAddEditItem("Add", currentDragID);
					currentDragID = 0;
				}
			}
		}
			
		/// <summary>
		/// Override points: this class keeps no list of its own, so Load and every Reload overload
		/// do nothing here.
		/// </summary>
		public virtual void Load()
		{
		}

		public virtual void Reload()
		{
		}

		public virtual void Reload(bool clearDataTables)
		{
		}

		public virtual void Reload(int width, int height)
		{
		}
			
		/// <summary>
		/// Builds a tile from the website's stored record through CreateWebsitePanel; if that
		/// throws, the empty Panel made first is returned.
		/// </summary>
		public virtual System.Windows.Forms.Panel CreatePanel(int websiteid)
		{
			System.Windows.Forms.Panel createdPanel = new Panel();

			try
			{
				createdPanel = CreateWebsitePanel(websiteid);
				return createdPanel;
			}
			catch(System.Exception exception)
			{
				string DisplayMessage = exception.Message;
				string StackTrace = exception.StackTrace;
				return createdPanel;
			}
		}

		/// <summary>
		/// Tile geometry: the panel starts at twice the image size, with the image panel centred 2
		/// px from the top. The title goes under it, 23 px high and 4 px narrower than the panel,
		/// and then the tile shrinks to fit. With a 64 x 64 image size, the image panel sits at
		/// (32, 2) and the title at (0, 68), 124 wide; the title is wider, so the tile ends 126 x
		/// 93.
		/// </summary>
		public virtual System.Windows.Forms.Panel CreatePanel(int id,
												string imageFileName,
												string embeddedImage,
												string title)
		{
			int padding = 2;
			Size imageSize = GetImageSize();
			Size panelSize = new Size(imageSize.Width * 2, imageSize.Height * 2);

			System.Windows.Forms.Panel designPanel = new Panel();
			designPanel.Size = panelSize;
			designPanel.BorderStyle = BorderStyle.Fixed3D;

			System.Windows.Forms.Panel designImagePanel = new Panel();
			designImagePanel.Name = "panelDesignImage";
			designImagePanel.Size = imageSize;

			System.Windows.Forms.PictureBox designPictureBox = new PictureBox();
			designPictureBox.Name = "pictureBoxDesignImage";
			designPictureBox.Size = new Size(designImagePanel.Width - (padding * 2), designImagePanel.Height);

			//Add the image to the design picture
			System.Drawing.Image theImage = GetImage(imageFileName, embeddedImage);
			if(theImage != null)
			{
				designPictureBox.Image = theImage;

				designPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
				designPictureBox.Left = (designImagePanel.Width - designPictureBox.Width)/2;
				designPictureBox.Top = (designImagePanel.Height - designPictureBox.Height)/2;
				designPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;

				// Only images taller than the box are fitted: the height scales to the box, or, if
				// the width would then overflow, the width scales instead. A 300 x 128 image in a
				// 60 x 64 box gives ratio 0.5 and width 150, which is too wide, so the box becomes
				// 60 x 26 (128 x 0.2, rounded). A 64 x 128 image makes it 32 x 64. Shorter images
				// are stretched to the full box.
				if(designPictureBox.Image.Height > designPictureBox.Height)
				{
					decimal newHeight = designPictureBox.Height;
					decimal originalHeight = designPictureBox.Image.Height;
					decimal heightRatio = newHeight/originalHeight;
					int newWidth = System.Convert.ToInt32(designPictureBox.Image.Width * heightRatio);
					if(newWidth > designPictureBox.Width)
					{
						decimal newWidth2 = designPictureBox.Width;
						decimal originalWidth2 = designPictureBox.Image.Width;
						decimal widthRatio = newWidth2/originalWidth2;
						designPictureBox.Height = System.Convert.ToInt32(designPictureBox.Image.Height * widthRatio);
					}
					else
					{
						designPictureBox.Width = System.Convert.ToInt32(designPictureBox.Image.Width * heightRatio);
					}
				}
			}

			designImagePanel.Location = new System.Drawing.Point((designPanel.Width - designImagePanel.Width)/2, padding);
			designImagePanel.Click += new System.EventHandler(panelDesignImage_Click);
			designImagePanel.DoubleClick += new System.EventHandler(panelDesignImage_DoubleClick);

			designPictureBox.Click += new System.EventHandler(panelDesignImage_Click);
			designPictureBox.DoubleClick += new System.EventHandler(panelDesignImage_DoubleClick);

			designImagePanel.Controls.Add(designPictureBox);

			System.Windows.Forms.LinkLabel designLinkTitle = new LinkLabel();
			designLinkTitle.Name = "linkLabelTitle";
			designLinkTitle.Text = title;
			designLinkTitle.TextAlign = ContentAlignment.MiddleCenter;
			designLinkTitle.Font = new Font(designLinkTitle.Font, FontStyle.Bold);
			designLinkTitle.Location = new System.Drawing.Point(0, (designImagePanel.Top + designImagePanel.Height) + padding);
			designLinkTitle.Size = new System.Drawing.Size(designPanel.Width - (padding * 2), 23);
			// The title keeps the id for linkLabelTitle_Click, which opens that item's chart.
			designLinkTitle.Tag = id;
			designLinkTitle.Click += new System.EventHandler(linkLabelTitle_Click);

			designPanel.Controls.Add(designImagePanel);
			designPanel.Controls.Add(designLinkTitle);
			// resizeLinkPanels looks for the linkPanel_ prefix, and setCurrentIDs and SelectPanel
			// read the id held in Tag.
			designPanel.Name = "linkPanel_" + id;
			designPanel.Text = title;
			designPanel.Tag = id;
			// One above the highest tile, so after ClearPanel new tiles are numbered 1, 2, 3 in
			// creation order; SelectPanelByIndex depends on this.
			designPanel.TabIndex = GetMaxPanelTabIndex() + 1;

			designPanel.Click += new System.EventHandler(linkPanel_Click);
			designPanel.DoubleClick += new System.EventHandler(linkPanel_DoubleClick);

			int width = 0;
			if(designLinkTitle.Width > designImagePanel.Width)
			{
				width = (designLinkTitle.Left + designLinkTitle.Width) + padding;
			}
			else
			{
				width = (designImagePanel.Left + designImagePanel.Width) + padding;
			}

			int height = (designLinkTitle.Top + designLinkTitle.Height) + padding;
			designPanel.Size = new System.Drawing.Size(width, height);
			return designPanel;
		}


		/// <summary>
		/// Builds the same tile, but the title's Tag gets subid while the panel keeps id. The width
		/// stays at twice the image width instead of fitting the contents, so a 64 x 64 image size
		/// gives 128 x 93.
		/// </summary>
		public virtual System.Windows.Forms.Panel CreatePanel(int id,
												int subid,
												string imageFileName,
												string embeddedImage,
												string title)
		{
			int padding = 2;
			Size imageSize = GetImageSize();
			Size panelSize = new Size(imageSize.Width * 2, imageSize.Height * 2);

			System.Windows.Forms.Panel designPanel = new Panel();
			designPanel.Size = panelSize;
			designPanel.BorderStyle = BorderStyle.Fixed3D;

			System.Windows.Forms.Panel designImagePanel = new Panel();
			designImagePanel.Name = "panelDesignImage";
			designImagePanel.Size = imageSize;

			System.Windows.Forms.PictureBox designPictureBox = new PictureBox();
			designPictureBox.Name = "pictureBoxDesignImage";
			designPictureBox.Size = new Size(designImagePanel.Width - (padding * 2), designImagePanel.Height);

			//Add the image to the design picture
			System.Drawing.Image theImage = GetImage(imageFileName, embeddedImage);
			if(theImage != null)
			{
				designPictureBox.Image = theImage;

				designPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
				designPictureBox.Left = (designImagePanel.Width - designPictureBox.Width)/2;
				designPictureBox.Top = (designImagePanel.Height - designPictureBox.Height)/2;
				designPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;

				if(designPictureBox.Image.Height > designPictureBox.Height)
				{
					decimal newHeight = designPictureBox.Height;
					decimal originalHeight = designPictureBox.Image.Height;
					decimal heightRatio = newHeight/originalHeight;
					int newWidth = System.Convert.ToInt32(designPictureBox.Image.Width * heightRatio);
					if(newWidth > designPictureBox.Width)
					{
						decimal newWidth2 = designPictureBox.Width;
						decimal originalWidth2 = designPictureBox.Image.Width;
						decimal widthRatio = newWidth2/originalWidth2;
						designPictureBox.Height = System.Convert.ToInt32(designPictureBox.Image.Height * widthRatio);
					}
					else
					{
						designPictureBox.Width = System.Convert.ToInt32(designPictureBox.Image.Width * heightRatio);
					}
				}
			}

			designImagePanel.Location = new System.Drawing.Point((designPanel.Width - designImagePanel.Width)/2, padding);
			designImagePanel.Click += new System.EventHandler(panelDesignImage_Click);
			designImagePanel.DoubleClick += new System.EventHandler(panelDesignImage_DoubleClick);

			designPictureBox.Click += new System.EventHandler(panelDesignImage_Click);
			designPictureBox.DoubleClick += new System.EventHandler(panelDesignImage_DoubleClick);

			designImagePanel.Controls.Add(designPictureBox);

			System.Windows.Forms.LinkLabel designLinkTitle = new LinkLabel();
			designLinkTitle.Name = "linkLabelTitle";
			designLinkTitle.Text = title;
			designLinkTitle.TextAlign = ContentAlignment.MiddleCenter;
			designLinkTitle.Font = new Font(designLinkTitle.Font, FontStyle.Bold);
			designLinkTitle.Location = new System.Drawing.Point(0, (designImagePanel.Top + designImagePanel.Height) + padding);
			designLinkTitle.Size = new System.Drawing.Size(designPanel.Width - (padding * 2), 23);
			designLinkTitle.Tag = subid;
			designLinkTitle.Click += new System.EventHandler(linkLabelTitle_Click);

			designPanel.Controls.Add(designImagePanel);
			designPanel.Controls.Add(designLinkTitle);
			designPanel.Name = "linkPanel_" + id;
			designPanel.Text = title;
			designPanel.Tag = id;
			designPanel.TabIndex = GetMaxPanelTabIndex() + 1;

			designPanel.Click += new System.EventHandler(linkPanel_Click);
			designPanel.DoubleClick += new System.EventHandler(linkPanel_DoubleClick);

			int height = (designLinkTitle.Top + designLinkTitle.Height) + padding;
			designPanel.Size = new System.Drawing.Size(panelSize.Width, height);
			return designPanel;
		}

		/// <summary>
		/// Loads the website by id and builds its tile from the first row. With no row, or on any
		/// exception, an empty Panel without children is returned.
		/// </summary>
		public virtual System.Windows.Forms.Panel CreateWebsitePanel(int websiteid)
		{
			System.Windows.Forms.Panel designPanel = new System.Windows.Forms.Panel();

			try
			{
				//First, get the data
				Websites websitesDAO = new Websites();
				DataTable dataTable = websitesDAO.Load(websiteid);
				DataRow dataRow = null;
				if(dataTable != null)
				{
					if(dataTable.Rows.Count > 0)
					{
						dataRow = dataTable.Rows[0];
					}
				}
				if(dataRow != null)
				{
					designPanel = CreatePanel(websiteid
											, dataRow[websitesDAO.FIELD_WEBSITEIMAGEFILENAME].ToString()
											, dataRow[websitesDAO.FIELD_WEBSITEEMBEDDEDIMAGE].ToString()
											, dataRow[websitesDAO.FIELD_WEBSITENAME].ToString());
					if(designPanel != null)
					{
						designPanel.Tag = websiteid;
					}
				}
				websitesDAO = null;
				dataTable = null;
				dataRow = null;
				return designPanel;
			}
			catch(System.Exception exception)
			{
				string DisplayMessage = exception.Message;
				string StackTrace = exception.StackTrace;
				return designPanel;
			}
		}

		/// <summary>
		/// Walks backwards because disposing a child removes it from Controls; going forwards would
		/// skip the control after each one removed. Only children whose type is exactly Panel are
		/// disposed.
		/// </summary>
		public void ClearPanel()
		{
			for(int i = this.Controls.Count - 1; i>=0; i--)
			{
				if(this.Controls[i].GetType() == System.Type.GetType("System.Windows.Forms.Panel"))
				{
					this.Controls[i].Dispose();
				}
			}
		}

		/// <summary>
		/// Returns 0 when there are no tiles, so the first tile created gets TabIndex 1.
		/// </summary>
		public int GetMaxPanelTabIndex()
		{
			int maxTabIndex = 0;
			foreach (System.Windows.Forms.Control control in this.Controls)
			{
				if(control.GetType() == System.Type.GetType("System.Windows.Forms.Panel"))
				{
					Panel theControl = (Panel)control;
					int temp = theControl.TabIndex;

					if(maxTabIndex < temp)
					{
						maxTabIndex = temp;
					}
				}
			}
			return maxTabIndex;
		}

		/// <summary>
		/// Override point; does nothing here.
		/// </summary>
		public virtual void AddLinkPanel(
			int parentmoduleid,
			int parentmoduleitemid,
			int childmoduleid,
			int childmoduleitemid,
			string childname,
			string imagefilename,
			string embeddedimage)
		{
		}

		/// <summary>
		/// Picks the image in this order: decoded embedded text, then the file, then the module
		/// default. A file name starting with / is put after the program directory, so
		/// /images/a.gif becomes that directory plus /images/a.gif; other names are opened as
		/// given.
		/// </summary>
		public virtual System.Drawing.Image GetImage(string imageFileName, string embeddedImage)
		{
			System.Drawing.Image theImage = null;

			if(embeddedImage!="")
			{
				CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
				theImage = commonFormFunctions.GetDecodedImage(embeddedImage);
				commonFormFunctions = null;
			}
			else if(imageFileName.Trim() != "")
			{
				string programDirectory = "";
				if(imageFileName.StartsWith("/"))
				{
					programDirectory = GetProgramDirectory();
				}
				// A missing or unreadable picture file is logged and the tile gets the default image.
				try
				{
					theImage = System.Drawing.Image.FromFile(programDirectory + imageFileName);
				}
				catch(Exception ex)
				{
					errorLogger.LogError(MODULENAME, "GetImage()", ex.Message, ex.StackTrace, ex);
				}
			}

			if(theImage == null)
			{
				theImage = GetDefaultImage(currentModuleID);
			}
			return theImage;
		}

		/// <summary>
		/// Only module id 13 (Websites) has a default image, and it is fetched from the controller.
		/// Every other id returns null, so its tiles show no picture.
		/// </summary>
		public virtual System.Drawing.Image GetDefaultImage(int moduleID)
		{
			System.Drawing.Image theImage = null;

			switch (moduleID)
			{
			//Websites
			case 13:
				if(linksController != null)
				{
					theImage = linksController.GetDefaultImage(currentModuleID);
				}
				break;

			default:
				break;
			}
			return theImage;
		}

		public virtual void linkView_Resize(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Delete on key-up only reselects the highlighted tile; the delete itself starts in
		/// PreProcessMessage.
		/// </summary>
		public void linkView_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Delete)
			{
				if(currentSelectedLinkPanel != null)
				{
					SetCurrentPanel(currentSelectedLinkPanel);
				}
			}
		}

		public override bool PreProcessMessage(ref System.Windows.Forms.Message msg)
		{
			// The low 16 bits of WParam carry the virtual-key code of a WM_KEYDOWN message.
			System.Windows.Forms.Keys keyPressed = (System.Windows.Forms.Keys)((int)msg.WParam&0xffff);

			if (msg.Msg == WM_KEYDOWN && keyPressed == System.Windows.Forms.Keys.Delete)
			{
				//We are using the key so we don't want
				//Windows to process it. We indicate this by
				//returning true.
				Delete();
				return true;
			}
			else if (msg.Msg == WM_KEYDOWN && keyPressed == System.Windows.Forms.Keys.Delete)
			{
				preProcessMessage = false;
				MessageBox.Show("Deleting is not allowed in the Available Associations panel.", "Deleting Not Allowed", MessageBoxButtons.OK);

				return false;
			}
			return base.PreProcessMessage (ref msg);
		}
		
		/// <summary>
		/// Delete is sent to PreProcessMessage while preProcessMessage is false; when the flag is
		/// true, the key is swallowed once and the flag is reset.
		/// </summary>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			if (keyData == System.Windows.Forms.Keys.Delete)
			{
				if(!preProcessMessage)
				{
					return PreProcessMessage(ref msg);
				}
				else
				{
					preProcessMessage = false;
					return true;
				}
			}
			//Evaluation continues with the base class
			return base.ProcessCmdKey(ref msg, keyData);
		}

		
		/// <summary>
		/// Focus refreshes the controller's menu items and the module's edit buttons.
		/// </summary>
		public virtual void linkView_GotFocus(object sender, System.EventArgs e)
		{
		    if(linksController != null) linksController.EnableMenuItems();
		    if(currentModule != null)
		    {
		    	currentModule.EnableEditButtons();
		    }
		}

		public virtual void linkView_Scroll(object sender, System.EventArgs e)
		{
		}

		private void linkView_Dispose(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Only a sender whose type is exactly Label counts; its parent panel becomes the
		/// selection.
		/// </summary>
		public void	labelType_Click(object sender, System.EventArgs e)
		{
			if(sender.GetType() == System.Type.GetType("System.Windows.Forms.Label"))
			{
				System.Windows.Forms.Label labelSender = (System.Windows.Forms.Label)sender;
				System.Windows.Forms.Panel targetPanel = (System.Windows.Forms.Panel)labelSender.Parent;
				SetCurrentPanel(targetPanel);
			}
		}

		/// <summary>
		/// Climbs from the picture box to its image panel and then to the tile. Any other sender
		/// leaves the tile null, so SetCurrentPanel keeps the old highlight but still reruns
		/// setCurrentIDs.
		/// </summary>
		public void	panelDesignImage_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.PictureBox thePictureBox = null;
			System.Windows.Forms.Panel theImagePanel = null;
			System.Windows.Forms.Panel thePanel = null;

			if(sender.GetType() == System.Type.GetType("System.Windows.Forms.PictureBox"))
			{
				thePictureBox = (System.Windows.Forms.PictureBox)sender;
				theImagePanel = (System.Windows.Forms.Panel)thePictureBox.Parent;
			}
			else if(sender.GetType() == System.Type.GetType("System.Windows.Forms.Panel"))
			{
				theImagePanel = (System.Windows.Forms.Panel)sender;
			}

			if(theImagePanel != null)
			{
				thePanel = (System.Windows.Forms.Panel)theImagePanel.Parent;
			}

			SetCurrentPanel(thePanel);
		}

		/// <summary>
		/// Only a Panel sender with a numeric Tag opens a chart. The image panel has no Tag set by
		/// CreatePanel, so a double click on it uses the Tag of its tile.
		/// </summary>
		public virtual void panelDesignImage_DoubleClick(object sender, System.EventArgs e)
		{
			if(sender.GetType() == System.Type.GetType("System.Windows.Forms.Panel"))
			{
				System.Windows.Forms.Panel senderPanel = (System.Windows.Forms.Panel)sender;
				if(senderPanel.Tag == null && senderPanel.Parent != null && senderPanel.Parent.GetType() == System.Type.GetType("System.Windows.Forms.Panel"))
				{
					senderPanel = (System.Windows.Forms.Panel)senderPanel.Parent;
				}
				string idString = senderPanel.Tag.ToString();
				if(isNumber(idString))
				{
					int moduleItemID = System.Convert.ToInt32(idString);
					currentWebsiteID = moduleItemID;
					if(currentModule != null){
						currentModule.EnableEditButtons();
						currentModule.OpenChart(currentWebsiteID);
					}
				}
			}
		}

		/// <summary>
		/// A click on the tile itself selects it and refreshes the edit buttons; opening a chart is
		/// left to the image and title handlers.
		/// </summary>
		public void	linkPanel_Click(object sender, System.EventArgs e)
		{
			if(sender.GetType() == System.Type.GetType("System.Windows.Forms.Panel"))
			{
				System.Windows.Forms.Panel senderPanel = (System.Windows.Forms.Panel)sender;

				SetCurrentPanel(senderPanel);
				setCurrentIDs();

				if(currentModule != null)
				{
					currentModule.EnableEditButtons();
				}
			}
		}

		/// <summary>
		/// In this class a double click on the tile only selects it, the same as a single click.
		/// </summary>
		public virtual void linkPanel_DoubleClick(object sender, System.EventArgs e)
		{
			if(sender.GetType() == System.Type.GetType("System.Windows.Forms.Panel"))
			{
				System.Windows.Forms.Panel senderPanel = (System.Windows.Forms.Panel)sender;

				SetCurrentPanel(senderPanel);
				setCurrentIDs();

				if(currentModule != null)
				{
					currentModule.EnableEditButtons();
				}
			}
		}

		/// <summary>
		/// Only the part of the title's Tag before the first delimiter is used, as the id of the
		/// item whose chart opens.
		/// </summary>
		public void linkLabelTitle_Click(object sender, System.EventArgs e)
		{
			if(sender.GetType() == System.Type.GetType("System.Windows.Forms.Panel")
			    || sender.GetType() == System.Type.GetType("System.Windows.Forms.LinkLabel"))
			{
				System.Windows.Forms.LinkLabel senderLinkLabel = (System.Windows.Forms.LinkLabel)sender;
				string idString = senderLinkLabel.Tag.ToString();
				string[] tagParts = idString.Split(charDelimiter);
				int moduleItemID = System.Convert.ToInt32(tagParts[0]);
				if(currentModule != null)
				{
					currentModule.OpenChart(moduleItemID);
				}
			}
		}

		//Tool Tip

		public void InitializeToolTip()
		{
			// Tips wait 1000 ms before showing, and each mouse move over the view also refreshes
			// the controller's menu items.
			toolTip1 = new ToolTip();
			toolTip1.InitialDelay = 1000;

			this.MouseMove += new System.Windows.Forms.MouseEventHandler(HandleMouseMove);
		}

		public void InitializeLinksView()
		{
			System.Drawing.Image spacerImage;
			// linksController must already be the final controller here, since the data-table
			// setup, the font and the program directory all come from it.
			if(linksController != null)
			{
				linksController.InitializeDataTable();
			}

			// Location and Size have no effect while Dock is Fill; resizeLinksView sets Dock to
			// None and places the view itself.
			this.Location = new System.Drawing.Point(100, 100);
			this.Name = "linkView";
			this.Size = new System.Drawing.Size(174, 360);
			this.TabIndex = 0;

			this.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Padding = new System.Windows.Forms.Padding(5);

			this.KeyUp += new System.Windows.Forms.KeyEventHandler(linkView_KeyUp);

			this.GotFocus += new System.EventHandler(linkView_GotFocus);
			this.Resize += new System.EventHandler(this.linkView_Resize);

			//Drag-drop events
			this.DragDrop += new System.Windows.Forms.DragEventHandler(linkView_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(linkView_DragEnter);
			this.DragOver += new System.Windows.Forms.DragEventHandler(linkView_DragOver);
			this.AllowDrop = true;
				
				this.HScroll = true;
				this.VScroll = true;
				this.AutoScroll = true;  

			this.Font = GetUneditableFont();
			if(currentModule != null)
			{
				// The view shares the module's context menu.
				this.ContextMenu = ((System.Windows.Forms.Control)currentModule).ContextMenu;
			}

			//Get the spacer image
			if(linksController != null)
			{
				string programDirectory = linksController.GetProgramDirectory();
				// The spacer stays null when the picture is missing from the program's images folder.
				if(!string.IsNullOrEmpty(programDirectory) && System.IO.File.Exists(programDirectory + "/images/clearpixel.gif"))
				{
					spacerImage = System.Drawing.Image.FromFile(programDirectory + "/images/clearpixel.gif");
					spacerImage.Dispose();
				}
			}
		}

		/// <summary>
		/// Places the view widthMargin in from the left at top and leaves the margins on the other
		/// sides. A container of 800 x 600 with top 40 gives Location (2, 40) and Size (794, 558).
		/// Tiles are laid out again only when the size changes.
		/// </summary>
		public virtual void resizeLinksView(int containerWidth, int containerHeight, int top)
		{
			this.Dock = System.Windows.Forms.DockStyle.None;
			System.Drawing.Point newLocation = new Point(widthMargin, top);
			if(this.Location != newLocation)
			{
				this.Location = newLocation;
			}

			//Resize links panel
			System.Drawing.Size newSize = new Size(containerWidth - (widthMargin*2) - this.Left, containerHeight - (top) - heightMargin);
			if(this.Size != newSize)
			{
				this.Size = newSize;
				resizeLinkPanels();
			}
		}

		public virtual void resizeLinksView()
		{
		}

		/// <summary>
		/// Lays the tiles out from the top left, and a second time while the view is visible.
		/// </summary>
		public virtual void resizeLinkPanels()
		{
			int resizeHeight = 0;

			//Reset the location for each panel
			resizeHeight = resizeLinkPanels(this.Controls, resizeHeight);
			if(resizeHeight > this.Height)
			{
				this.HorizontalScroll.Enabled = true;
				if(this.Visible == true)
				{
					resizeHeight = resizeLinkPanels(this.Controls, 0);
				}
			}
			else
			{
				this.HorizontalScroll.Enabled = false;
				if(this.Visible == true)
				{
					resizeHeight = resizeLinkPanels(this.Controls, 0);
				}
			}
		}

		/// <summary>
		/// Lays out the tiles left to right in rows and wraps after panelsPerRow tiles. Despite its
		/// name, resizedHeight holds the x position of the next tile. Only controls whose type is
		/// exactly Panel and whose name starts with "linkPanel" are placed. The returned value is
		/// the height passed in, unchanged.
		/// </summary>
		/// <summary>
		/// Records the container size the tiles are laid out for, then lays them out from the
		/// top left.
		/// </summary>
		public virtual void resizeLinkPanels(System.Windows.Forms.Control.ControlCollection controls, int width, int height)
		{
			containerWidth = width;
			containerHeight = height;
			resizeLinkPanels(controls, 0);
		}

		public virtual int resizeLinkPanels(System.Windows.Forms.Control.ControlCollection controls, int height)
		{
			//Use the design panel size as the standard size of all panels for consistency
			int padding = 2;
			Size imageSize = GetImageSize();
			// Tiles per row is the view width divided by the standard tile width plus 4, so a 300
			// px view with a 64 px image size fits 300 / 132 = 2. When the view is narrower than
			// one tile plus 4, the count is 0, the wrap test never matches, and all tiles stay on
			// one row.
			int standardPanelWidth = imageSize.Width * 2;

			//Calculate the number of panels per row
			int panelsPerRow = this.Width/(standardPanelWidth+(padding*2));

			//Calculate the available width for display taking into account the scroll bar
			int availableWidth = this.Width - (padding*2);
			if(this.HorizontalScroll.Visible)
			{
				int scrollBarWidth = 30;
				availableWidth = (this.Width - scrollBarWidth) - (padding*2);
			}

			int resizedHeight = padding;
			int y = 0;

			int panelCount = 1;
			if(controls != null)
			{
				// BringToFront moves a control to index 0. When each tile was brought to front
				// after Controls.Add, as CategoryItemWebsitesLinksView does, walking from the end
				// places the tiles in creation order.
				for(int i = controls.Count - 1; i>=0; i--)
				{
					Control theControl = controls[i];
					if(theControl.GetType() == System.Type.GetType("System.Windows.Forms.Panel"))
					{
						if(theControl.Name.StartsWith("linkPanel"))
						{
							if(theControl.Top != y)
							{
								theControl.Top = y;
							}
							if(theControl.Left != resizedHeight)
							{
								theControl.Left = resizedHeight;
							}

							resizedHeight += padding + theControl.Width;

							panelCount += 1;
							// With 2 per row and 126 px tiles, the first tile goes to x 2 and the
							// second to x 130; then x returns to 2 and y drops by the tile height
							// plus 2.
							if(panelCount == panelsPerRow+1)
							{
								panelCount = 1;
								resizedHeight = padding;
								y += padding + theControl.Height;
							}

						}
					}
				}
			}
			return height;
		}

		/// <summary>
		/// Rescales the children of one tile to its width: labels and the title become the tile
		/// width minus 10 at x 2, and the image panel and picture box become a centred square half
		/// that size. A 126 px tile gives 116 px labels and a 58 x 58 image. The title then moves 2
		/// px below the image, the tile height fits the title, and the tile's bottom plus 2 is
		/// returned; the result is 0 when the tile has no title.
		/// </summary>
		public virtual int resizeLinkPanelControls(int width, System.Windows.Forms.Control control)
		{
			int padding = 2;

	        System.Windows.Forms.Label labelType = null;
	        System.Windows.Forms.Panel designImagePanel = null;
	        System.Windows.Forms.LinkLabel linkLabelTitle = null;
			int height = 0;
			int adjustedWidth = control.Width - (padding*5);
            foreach (System.Windows.Forms.Control theControl in control.Controls)
            {
                switch (theControl.Name)
                {
                    case "labelType":
                        labelType = (System.Windows.Forms.Label)theControl;
						if(theControl.Width != adjustedWidth)
						{
							theControl.Width = adjustedWidth;
							theControl.Left = padding;
						}
                        break;
                    case "panelDesignImage":
                        designImagePanel = (System.Windows.Forms.Panel)theControl;
						Size standardSize = new Size(System.Convert.ToInt32(adjustedWidth * .5), System.Convert.ToInt32(adjustedWidth * .5));
						if(theControl.Size != standardSize)
						{
							theControl.Size = standardSize;
							theControl.Left = (control.Width - theControl.Width)/2;
						}
						foreach (System.Windows.Forms.Control theControl2 in theControl.Controls)
			            {
							if(theControl2.Name == "pictureBoxDesignImage")
							{
								if(theControl2.Size != standardSize)
								{
									theControl2.Size = standardSize;
									theControl2.Left = (theControl.Width - theControl2.Width)/2;
								}
							}
						}
                        break;
                    case "linkLabelTitle":
                        linkLabelTitle = (System.Windows.Forms.LinkLabel)theControl;
						if(theControl.Width != adjustedWidth)
						{
					        theControl.Width = adjustedWidth;
					        theControl.Left = padding;
						}
                        break;
                    default:
                        break;
                }
            }

			if(linkLabelTitle != null
				&& designImagePanel != null)
			{
				int newTop = designImagePanel.Top + designImagePanel.Height + padding;
				if(linkLabelTitle.Top != newTop)
				{
					linkLabelTitle.Top = newTop;
				}
			}
			if(control != null
				&& linkLabelTitle != null)
			{
				if(control.Height != linkLabelTitle.Top + linkLabelTitle.Height + padding)
				{
					control.Height = linkLabelTitle.Top + linkLabelTitle.Height + padding;
				}
					height = control.Top + control.Height + padding;
			}
			return height;
		}

		/// <summary>
		/// Finds the current tile by the website name for CurrentID and, when that tile is
		/// highlighted, tells the controller a tile is selected; this method only ever sets that
		/// flag to true.
		/// </summary>
		public virtual void EnableMenuItems()
		{
			Panel currentPanel = null;
			if(linksController != null)
			{
				currentPanel = FindPanel(CurrentID);

				if(IsPanelSelected(currentPanel))
				{
					linksController.isAPanelSelected = true;
				}
				linksController.EnableMenuItems();
			}
		}

		private void HandleMouseMove(object sender, MouseEventArgs e)
		{
			if(linksController != null)
			{
				linksController.EnableMenuItems();
			}
		}

		/// <summary>
		/// Compares Tag text with currentID, so it only finds tiles whose Tag is the single website
		/// id. A Panel child with a null Tag throws here.
		/// </summary>
		public System.Windows.Forms.Panel GetCurrentLinkPanel()
		{
			System.Windows.Forms.Panel FoundPanel = null;
			string findID = currentID.ToString();

			foreach (System.Windows.Forms.Control control in this.Controls)
			{
				if(control.GetType() == System.Type.GetType("System.Windows.Forms.Panel"))
				{
					System.Windows.Forms.Panel theControl = (System.Windows.Forms.Panel)control;
					if(theControl.Tag.ToString() == findID)
					{
						FoundPanel = theControl;
						break;
					}
				}
			}

			return FoundPanel;
		}

		public System.Drawing.Point getMousePositionPoint()
		{
			int mouseX = System.Windows.Forms.Control.MousePosition.X;
			int mouseY = System.Windows.Forms.Control.MousePosition.Y;
			System.Drawing.Point clientPoint = this.PointToClient(new System.Drawing.Point(mouseX, mouseY));
			return clientPoint;
		}

		/// <summary>
		/// Any press that includes the right button counts as Right; every other button, middle
		/// included, is recorded as Left.
		/// </summary>
		public void setMouseButton(MouseEventArgs e)
		{
			//Set mouse activity
			if((e.Button & MouseButtons.Right) == MouseButtons.Right)
			{
				currentMouseButton = MouseButtons.Right;
			}
			else
			{
				currentMouseButton = MouseButtons.Left;
			}
		}

		public virtual void DeleteLinkPanel()
		{
			Delete();
		}

		/// <summary>
		/// Walks the visible children whose type is exactly Panel, in Controls order, and returns
		/// the one just before currentPanel. The result is null when currentPanel is first, and the
		/// last visible tile when currentPanel is not found.
		/// </summary>
		public System.Windows.Forms.Panel FindPreviousPanel(System.Windows.Forms.Panel currentPanel)
		{
			System.Windows.Forms.Panel previousPanel = null;
			foreach (System.Windows.Forms.Control control in this.Controls)
			{
				if(control.GetType() == System.Type.GetType("System.Windows.Forms.Panel") && control.Visible == true)
				{
					System.Windows.Forms.Panel theControl = (System.Windows.Forms.Panel)control;
					if(theControl == currentPanel)
					{
						break;
					}
					else
					{
						previousPanel = theControl;
					}
				}
			}

			return previousPanel;
		}

		//Undo/Redo
		public void AddToUndoRedoList(int actionTypeNumber, string undoData, string redoData)
		{
			if(currentModule != null)
			{
				currentModule.AddToUndoRedoList(actionTypeNumber, undoData, redoData);
			}
		}

		/// <summary>
		/// With the ; delimiter, the result is 1;Associations;0; with a trailing separator.
		/// </summary>
		public virtual string getUndoMetaData()
		{
            //View name|Item text box ID(s)|Row count|Do/Undo data
			string metaData = "1"
				+ undoRedoDelimiter
				+ "Associations" + undoRedoDelimiter + "0"
				+ undoRedoDelimiter;
			return metaData;
		}
		
		public virtual string getUndoDataForSelectedLink()
		{
			string undoData = "";
			if(CurrentSelectedLinkPanel != null)
			{
				undoData = getDataFromPanel(CurrentSelectedLinkPanel);
			}
			return undoData;
		}
		
		public string getDataFromPanel()
		{
			return getDataFromPanel(CurrentSelectedLinkPanel);
		}
		
		/// <summary>
		/// The tile's Tag as text, or an empty string for a null panel or Tag.
		/// </summary>
		public string getDataFromPanel(System.Windows.Forms.Panel panel)
		{
			string result = "";
			if(panel != null)
			{
				if(panel.Tag != null)
				{
					result = panel.Tag.ToString();
				}
			}
			return result;
		}
		
		//Selects the panel under the mouse pointer
		public void SetCurrentPanel()
		{
			int mouseX = System.Windows.Forms.Control.MousePosition.X;
			int mouseY = System.Windows.Forms.Control.MousePosition.Y;
			System.Drawing.Point clientPoint = this.PointToClient(new System.Drawing.Point(mouseX, mouseY));

			foreach (System.Windows.Forms.Control control in this.Controls)
			{
				if(control.GetType() == System.Type.GetType("System.Windows.Forms.Panel"))
				{
					int controlLeft = control.Left;
					int controlRight = control.Left + control.Width;
					int controlTop = control.Top;
					int controlBottom = control.Top + control.Height;

					// Edges count as inside; the first tile in Controls order that contains the
					// point wins.
					if((clientPoint.X >= controlLeft && clientPoint.X <= controlRight)
						&& (clientPoint.Y >= controlTop && clientPoint.Y <= controlBottom))
					{
						SetCurrentPanel((Panel)control);
						break;
					}
				}
			}
		}

		/// <summary>
		/// With a null panel, the old highlight and CurrentSelectedLinkPanel stay, but the ids,
		/// edit buttons and menus are still refreshed. Otherwise every tile's highlight is cleared
		/// first, so only the new tile is left highlighted.
		/// </summary>
		public void SetCurrentPanel(System.Windows.Forms.Panel panel)
		{
			//Check to make sure there is a panel to set
			if(panel != null)
			{
				ClearPanelBorders();
				CurrentSelectedLinkPanel = panel;
				SetPanelBorder(panel);
			}
			setCurrentIDs();

			if(currentModule != null)
			{
				currentModule.EnableEditButtons();
			}

			if(linksController != null)
			{
				linksController.isAPanelSelected = true;
				linksController.EnableMenuItems();
			}

		}

		public void ClearPanelBorders()
		{
			foreach (System.Windows.Forms.Control control in this.Controls)
			{
				if(control.GetType() == System.Type.GetType("System.Windows.Forms.Panel"))
				{
					System.Windows.Forms.Panel theControl = (System.Windows.Forms.Panel)control;
					theControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
					theControl.BackColor = System.Drawing.SystemColors.Control;
				}
			}
		}

		/// <summary>
		/// FixedSingle with the Highlight colour is the selected look. IsPanelSelected tests for
		/// exactly this pair, and ClearPanelBorders restores Fixed3D with the Control colour.
		/// </summary>
		public void SetPanelBorder(System.Windows.Forms.Panel panel)
		{
			if(panel != null)
			{
				panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
				panel.BackColor = System.Drawing.SystemColors.Highlight;
			}
		}

		public bool IsPanelSelected(System.Windows.Forms.Panel panel)
		{
			bool result = false;
			if(panel != null)
			{
				if(panel.BorderStyle == System.Windows.Forms.BorderStyle.FixedSingle
					&& panel.BackColor == System.Drawing.SystemColors.Highlight)
				{
					result = true;
				}
			}
			return result;
		}

		
		/// <summary>
		/// Tiles whose Tag text is not an integer are skipped; the first tile with a Tag equal to
		/// id is selected.
		/// </summary>
		public void SelectPanel(int id)
		{
			foreach (System.Windows.Forms.Control control in this.Controls)
			{
				if(control.GetType() == System.Type.GetType("System.Windows.Forms.Panel"))
				{
					System.Windows.Forms.Panel theControl = (System.Windows.Forms.Panel)control;
					string temp = theControl.Tag.ToString();
					if(isNumber(temp))
					{
						if(System.Convert.ToInt32(temp) == id)
						{
							SetCurrentPanel(theControl);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Nothing is selected when no tile has that TabIndex.
		/// </summary>
		public void SelectPanelByIndex(int index)
		{
			foreach (System.Windows.Forms.Control control in this.Controls)
			{
				if(control.GetType() == System.Type.GetType("System.Windows.Forms.Panel"))
				{
					System.Windows.Forms.Panel theControl = (System.Windows.Forms.Panel)control;
					if(theControl.TabIndex == index)
					{
						SetCurrentPanel(theControl);
						break;
					}
				}
			}
		}

		//Returns the panel that holds the the current website
		public virtual System.Windows.Forms.Panel FindPanel(int websiteID)
		{
			// Looks the name up through the controller, then matches it against tile Text, the
			// title given to CreatePanel. An unknown id gives an empty name and null, and tiles
			// with equal titles return the first.
			System.Windows.Forms.Panel panel = null;
			//Websites
			string panelName = GetWebsiteName(websiteID);
			if(!string.IsNullOrEmpty(panelName))
			{
				panel = FindPanel(panelName);
			}
			return panel;
		}
		
		public virtual System.Windows.Forms.Panel FindPanel(string name)
		{
			System.Windows.Forms.Panel panel = null;
			foreach (System.Windows.Forms.Control control in this.Controls)
			{
				if(control.GetType() == System.Type.GetType("System.Windows.Forms.Panel"))
				{
					System.Windows.Forms.Panel theControl = (System.Windows.Forms.Panel)control;
					if(theControl != null)
					{
						if(theControl.Text == name)
						{
							panel = theControl;
							break;
						}
					}
				}
			}
			return panel;
		}
		
		public int GetNumberOfPanels()
		{
			int numberOfPanels = 0;
			foreach (System.Windows.Forms.Control control in this.Controls)
			{
				if(control.GetType() == System.Type.GetType("System.Windows.Forms.Panel"))
				{
					numberOfPanels += 1;
				}
			}
			return numberOfPanels;
		}

		/// <summary>
		/// Returns 0 when no tile matches; no tile built by CreatePanel has TabIndex 0.
		/// </summary>
		public virtual int GetPanelIndex(int websiteID)
		{
			int panelIndex = 0;
			System.Windows.Forms.Panel panel = FindPanel(websiteID);
			if(panel != null)
			{
				panelIndex = panel.TabIndex;
			}
			return panelIndex;
		}

		//Sets the value of the currentID number to the panel tag value
		public virtual void setCurrentIDs()
		{
			// The number of Tag parts decides which ids are set. With a delimiter of ',', a Tag of
			// 42 sets CurrentID and currentWebsiteID to 42, 13,7 sets module 13 and item 7, and
			// 42,13,x sets website 42 and module 13. Any other count changes no id, but the status
			// bar is refreshed whenever the Tag is set; a non-integer part throws FormatException.
			if(CurrentSelectedLinkPanel != null)
			{
				if(CurrentSelectedLinkPanel.Tag != null)
				{
					string tagData = CurrentSelectedLinkPanel.Tag.ToString();
					// While charDelimiter is null, Split breaks on white space, so a plain integer
					// Tag gives one part.
					string[] tagParts = tagData.Split(charDelimiter);
					if(tagParts.Length == 1)
					{
						currentID = System.Convert.ToInt32(tagParts[0]);
						currentWebsiteID = System.Convert.ToInt32(tagParts[0]);
					}
					if(tagParts.Length == 2)
					{
						currentModuleID = System.Convert.ToInt32(tagParts[0]);
						currentModuleItemID = System.Convert.ToInt32(tagParts[1]);
					}
					if(tagParts.Length == 3)
					{
						currentWebsiteID = System.Convert.ToInt32(tagParts[0]);
						currentModuleID = System.Convert.ToInt32(tagParts[1]);
					}
					SetStatusBar();
				}
			}
		}
		
		public virtual System.Data.DataRow SetCurrentDataRow()
		{
			return null;
		}
		
		/// <summary>
		/// Reads the website id from the current row only when that column exists and holds an
		/// integer. Returns true even when there is no current row.
		/// </summary>
		public virtual bool SetCurrentWebsiteID()
		{
			bool result = false;

			if(currentDataRow != null)
			{
				//Websites
				Websites websitesDAO = new Websites();

				if(currentDataRow.Table.Columns.Contains(websitesDAO.FIELD_WEBSITEID))
				{
					if(isNumber(currentDataRow[websitesDAO.FIELD_WEBSITEID].ToString()))
					{
						currentWebsiteID = System.Convert.ToInt32(currentDataRow[websitesDAO.FIELD_WEBSITEID].ToString());
					}
				}
				websitesDAO = null;
			}
			result = true;

			return result;
		}
		
		/// <summary>
		/// Shows the message through CommonFormFunctions with mdiParent as the owner and returns
		/// the button chosen.
		/// </summary>
		public System.Windows.Forms.DialogResult MsgBox(string message, string caption,
			MessageBoxButtons buttons)
		{
			System.Windows.Forms.DialogResult resultDialog = System.Windows.Forms.DialogResult.None;
			CommonFormFunctions commonFormFunctions17 = new CommonFormFunctions();
			resultDialog = commonFormFunctions17.MsgBox(mdiParent, message, caption, buttons);
			commonFormFunctions17 = null;
			return resultDialog;
		}

		/// <summary>
		/// These font and colour getters return null or an empty Color when there is no controller.
		/// </summary>
		public Font GetEditableFont()
		{
			Font theFont = null;
			if(linksController != null)
			{
				theFont = linksController.GetEditableFont();
			}
			return theFont;
		}

		public Font GetUneditableFont()
		{
			Font theFont = null;
			if(linksController != null)
			{
				theFont = linksController.GetUneditableFont();
			}
			return theFont;
		}

		public Color GetEditableFontColor()
		{
			Color theColor = new Color();
			if(linksController != null)
			{
				theColor = linksController.GetEditableFontColor();
			}
			return theColor;
		}

		public Color GetUneditableFontColor()
		{
			Color theColor = new Color();
			if(linksController != null)
			{
				theColor = linksController.GetUneditableFontColor();
			}
			return theColor;
		}

		public virtual void SetStatusBar()
		{
		}

		//Filter

		public virtual void ApplyFilter(int moduleid, int moduleitemid)
		{
		}

		/// <summary>
		/// Filter overrides; they do nothing in this class.
		/// </summary>
		public virtual void ApplyFilter(int id)
		{
		}
		
		public virtual void ApplyFilter(bool showDeleted)
		{
		}
		
		public virtual void ApplyFilter(int id, bool showDeleted)
		{
		}

		//Misc.

		public bool isNumber(string numberText)
		{
			//try parsing
			try
			{
				// Anything Convert.ToInt32 accepts counts, so digits with surrounding spaces pass,
				// while empty text and 4.2 fail. A null string passes, because Convert.ToInt32
				// returns 0 for it.
				int parseVal = System.Convert.ToInt32(numberText);
				return true;
			}
			//catch any type of exception
			catch
			{
				//if we end up here, then the
				//parse failed, which suggests
				//that the string doesn't represent
				//a number
				return false;
			}
		}

		/// <summary>
		/// Override point; nothing is saved here and false is returned.
		/// </summary>
		public virtual bool Save()
		{
			return false;
		}
		
		/// <summary>
		/// Reload() is virtual, so a subclass's own reload runs after the controller call.
		/// </summary>
		public virtual bool Add(int categoryItemID, int websiteID)
		{
			bool result = false;

			if(linksController != null)
			{
				result = linksController.Add(categoryItemID, websiteID);
			}

			Reload();

			return result;
		}

		public virtual bool Add(
			string name,
			string description,
			 string imageFileName,
			 string embeddedImage)
		{
			bool result = false;

			if(linksController != null)
			{
				linksController.Add(name, description, imageFileName, embeddedImage);
			}
			Reload();
			return result;
		}

		public virtual bool Add(
			int categoryID,
			string name,
			string description,
			int parentID,
			string imageFileName,
			string embeddedImage)
		{
			bool result = false;

			if(linksController != null)
			{
				result = linksController.Add(categoryID, name, description, parentID, imageFileName, embeddedImage);
			}
			Reload();
			return result;
		}

		public virtual bool Add(
			string name,
			string description,
			int ratingId,
			string imageFileName,
			string embeddedImage)
		{
			return false;
		}
		
		public virtual bool Add(		 
			int websiteID,
			decimal amount,
			int websiteSizeid,
			int ratingid,
			string description)
		{
			return false;
		}
		
		public virtual bool Add(int websiteID)
		{
			return false;
		}
		
		/// <summary>
		/// Passes the arguments on in the controller's order: id, name, image file name, embedded
		/// image, description.
		/// </summary>
		public virtual bool Edit(
			int id,
			string name,
			string description,
			 string imageFileName,
			 string embeddedImage)
		{
			bool result = false;
			if(linksController != null)
			{
				result = linksController.Edit(id, name, imageFileName, embeddedImage, description);
			}
			return result;
		}

		public virtual bool Edit(
			int id,
			string name,
			int ratingID,
			string imageFileName,
			string embeddedImage,
			string description)
		{
			bool result = false;
			if(linksController != null)
			{
				result = linksController.Edit(id, name, ratingID, imageFileName, embeddedImage, description);
			}
			return result;
		}

		public virtual bool Edit(
			int categoryItemID,
			int categoryID,
			string name,
			string description,
			int parentID,
			string imageFileName,
			string embeddedImage)
		{
			bool result = false;
			if(linksController != null)
			{
				result = linksController.Edit(categoryItemID, categoryID, name, description, parentID, imageFileName, embeddedImage);
			}
			return result;
		}
		
		public virtual bool Edit(
			int id,
			int websiteID,
		 decimal amount,
		 int websiteSizeid,
		 int ratingid,
			string description)
		{
			return false;
		}
				
		/// <summary>
		/// Asks Yes or No with the subclass's GetDeleteMessage, and on Yes deletes CurrentID
		/// through the one-argument Delete.
		/// </summary>
		public virtual bool Delete()
		{
			bool result = false;
			string message = GetDeleteMessage();
			string caption = "Confirm Delete";
			System.Windows.Forms.DialogResult dialogResult = MsgBox(message, caption, MessageBoxButtons.YesNo);
			if(dialogResult == DialogResult.Yes)
			{
				Delete(CurrentID);
			}
			return result;
		}

		/// <summary>
		/// The view is marked dirty only on success; the reload runs either way.
		/// </summary>
		public virtual bool Delete(int categoryItemID, int websiteID)
		{
			bool result = false;

			if(linksController != null)
			{
				result = linksController.Delete(categoryItemID, websiteID);
				if(result)
				{
					SetIsDirtyFlags(true);
				}
			}

			Reload();

			return result;
		}

		/// <summary>
		/// The controller removes the website within the shared dataTable; the view is marked dirty
		/// only on success, and the reload runs either way.
		/// </summary>
		public virtual bool Delete(int websiteID)
		{
			bool result = false;

			if(linksController != null)
			{
				result = linksController.Delete(dataTable, websiteID);
				if(result)
				{
					SetIsDirtyFlags(true);
				}
			}

			Reload();
			return result;
		}
		
		public virtual string GetDeleteMessage()
		{
			return "";
		}

		public void setCursor(System.Windows.Forms.Cursor cursor)
		{
			if(mdiParent != null)
			{
				mdiParent.Cursor = cursor;
			}
		}

		/// <summary>
		/// The status bar's process text is updated even when there is no MDI parent whose cursor
		/// could change.
		/// </summary>
		public void setCursor(System.Windows.Forms.Cursor cursor, string currentProcessText)
		{
			if(mdiParent != null)
			{
				mdiParent.Cursor = cursor;
			}

			//Set status bar
			if(suiteStatusBar != null)
			{
				suiteStatusBar.UpdateCurrentProcessPanel(currentProcessText);
			}
		}

		public string GetProgramDirectory()
		{
			string programDirectory = "";
			if(linksController != null)
			{
				programDirectory = linksController.GetProgramDirectory();
			}
			return programDirectory;
		}

		/// <summary>
		/// For another module, its menu item, found by the module name loaded from Modules, is
		/// clicked. For the current module, the item's chart is opened with 0 as the first
		/// argument. It returns true on every path.
		/// </summary>
		private bool openModule(int moduleID, int moduleItemID)
		{
			bool result = false;
			int currentModuleID = 0;

			if(currentModule != null)
			{
				currentModuleID = currentModule.currentModuleID;
			}

			if(currentModuleID != moduleID)
			{
				string moduleName = "";
				//Get module name based on id
				Modules modulesDAO = new Modules();
				System.Data.DataTable dataTable = modulesDAO.Load(moduleID);
				if(dataTable != null)
				{
					if(dataTable.Rows.Count > 0)
					{
						moduleName = dataTable.Rows[0][modulesDAO.FIELD_MODULENAME].ToString();
					}
				}

				if(currentModule != null)
				{
					//Open module
					System.Windows.Forms.MenuItem menuItem = currentModule.getMenuItem(moduleName);
					menuItem.PerformClick();
				}
			}
			else
			{
				if(currentModule != null)
				{
					int deleteThis = 0;
					if(currentModule != null)
					{
						currentModule.OpenChart(deleteThis, moduleItemID);
					}
				}
			}

			result = true;
			return result;
		}

		public virtual void OpenAddEditItem(string modeName)
		{
		}

		public virtual void OpenAddEditItem(string modeName, int id)
		{
		}

		/// <summary>
		/// Keeps the view's and the controller's IsDirty the same.
		/// </summary>
		public void SetIsDirtyFlags(bool isdirty)
		{
			IsDirty = isdirty;
			if(linksController != null)
			{
				linksController.IsDirty = isdirty;
			}
		}

		public string GetDefaultFontName()
		{
			string fontName = "";
			if(linksController != null)
			{
				fontName = linksController.GetDefaultFontName();
			}
			return fontName;
		}

		public decimal GetDefaultFontSize()
		{
			decimal fontSize = new decimal(0);
			if(linksController != null)
			{
				fontSize = linksController.GetDefaultFontSize();
			}
			return fontSize;
		}

		public string GetDefaultMargins()
		{
			string margins = "";
			if(linksController != null)
			{
				margins = linksController.GetDefaultMargins();
			}
			return margins;
		}

		/// <summary>
		/// Falls back to XLarge when there is no controller.
		/// </summary>
		public ILinksController.ImageSizeType GetImageSizeType()
		{
			ILinksController.ImageSizeType imageSizeType = ILinksController.ImageSizeType.XLarge;
			if(linksController != null)
			{
				imageSizeType = linksController.GetImageSizeType();
			}
			return imageSizeType;
		}

		/// <summary>
		/// Returns 0 x 0 without a controller; resizeLinkPanels then divides Width by 4 alone, so a
		/// 300 px view counts 75 tiles per row.
		/// </summary>
		public System.Drawing.Size GetImageSize()
		{
			System.Drawing.Size size = new System.Drawing.Size(0,0);
			if(linksController != null)
			{
				size = linksController.GetImageSize();
			}
			return size;
		}

		//Print
		public void Print(
		    object sender,
            PrintPageEventArgs e,
          	PageSetupDialog pageSetupDialog,
    		PrintPreviewDialog printPreviewDialog,
    		PrintDialog printDialog,
		    PrinterSettings printerSettings)
		{
			//Set the page headers
			SetHeaderInfo();
			// Header rows are rebuilt on every page call. The LinksPrintView made on the first
			// call, starting at page 1, is reused until HasMorePages is false and then dropped, so
			// the next print makes a new one.
			if(linksPrintView == null)
			{
				linksPrintView = new LinksPrintView(this,
									pageSetupDialog,
									printPreviewDialog,
									printDialog,
									printerSettings,
									pageHeaderRows,
									currentModule);
				linksPrintView.currentPage = 1;
			}

			//Begin printing
			linksPrintView.Print(sender, e);

			if(e.HasMorePages == false)
			{
				//Release resources
				linksPrintView = null;
			}
		}

		//Override in derived classes
		public virtual void SetHeaderInfo()
		{
		}

		public virtual void WriteTextColumn(string text,
									System.Drawing.Font font,
									System.Drawing.Rectangle rectangle,
									System.Drawing.Brush foreBrush,
									System.Drawing.StringFormat stringFormat,
									System.Drawing.Printing.PrintPageEventArgs e)
		{
		}


		/// <summary>
		/// Saves the bitmap to a temporary .jpg named with a random number below 100000, encodes
		/// that file with EncodeResource, then deletes it; exceptions are not caught here.
		/// </summary>
		public string getEmbeddedImage(System.Drawing.Bitmap image)
		{
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			System.Random random = new System.Random();
			int rd = random.Next(100000);
			random = null;
			string tempFileName = "C:\\temp\\tempimage" + rd + ".jpg";
			image.Save(tempFileName);
			string embeddedImage = commonFormFunctions.EncodeResource(tempFileName, "System.Image");
			System.IO.File.Delete(tempFileName);
			commonFormFunctions = null;
			return embeddedImage;
		}

		/// <summary>
		/// A Bitmap passed as an Image comes here. On a GDI+ ExternalException the failure is
		/// logged and the encode is tried once more through a recursive call. Any other exception
		/// is logged and an empty string is returned, as for a null image.
		/// </summary>
		public string getEmbeddedImage(System.Drawing.Image image)
		{
			string result = "";
			string tempFileName = "";
			if(image != null)
			{
				try
				{
					CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
					tempFileName = getTempImageFileName();
					image.Save(tempFileName);
					result = commonFormFunctions.EncodeResource(tempFileName, "System.Image");
					commonFormFunctions = null;
				}
				catch(System.Runtime.InteropServices.ExternalException exception)
				{
					string explainError = "First attempt to get embedded image string failed.  Trying again.";
					errorLogger.LogError(MODULENAME, "getEmbeddedImage(Image image)", explainError + System.Environment.NewLine
						+ "File Name: " + tempFileName
						+ System.Environment.NewLine
						+ exception.Message, exception.StackTrace, exception);
					if(!retryingEmbeddedImage)
					{
						retryingEmbeddedImage = true;
						try
						{
							result = getEmbeddedImage(image);
						}
						finally
						{
							retryingEmbeddedImage = false;
						}
					}

				}
				catch(System.Exception exception)
				{
					errorLogger.LogError(MODULENAME, "getEmbeddedImage(Image image)", exception.Message + System.Environment.NewLine
						+ "File Name: " + tempFileName, exception.StackTrace, exception);
				}
			}
			return result;
		}

		/// <summary>
		/// Draws names with a random number below 100000 and a .gif extension until one does not
		/// exist as a file.
		/// </summary>
		private string getTempImageFileName()
		{
			string newName = "";

			string baseFilePath = "C:\\temp\\";
			string baseFileName = "tempImage";
			string fileExtension = ".gif";
			int randomNumber = getRandomNumber();
			newName = baseFilePath + baseFileName + randomNumber + fileExtension;

			FileFunctions fileFunctions = new FileFunctions();

			do
			{
				randomNumber = getRandomNumber();
				newName = baseFilePath + baseFileName + randomNumber + fileExtension;
			}
			while(fileFunctions.IsExistingFile(newName));

			return newName;
		}

		private int getRandomNumber()
		{
			System.Random random = new System.Random();
			int randomNumber = random.Next(100000);
			random = null;
			return randomNumber;
		}

		/// <summary>
		/// These lookups return 0 or an empty name when there is no controller.
		/// </summary>
		public int GetWebsiteID(string websiteName)
		{
			int websiteID = 0;
			if(linksController != null)
			{
				websiteID = linksController.GetWebsiteID(websiteName);
			}
			return websiteID;
		}

		public string GetWebsiteName(int websiteID)
		{
			string websiteName = "";
			if(linksController != null)
			{
				websiteName = linksController.GetWebsiteName(websiteID);
			}
			return websiteName;
		}
	}

}
