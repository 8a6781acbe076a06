/*
 * Shows the items linked to one module item as a vertical stack of cards inside a scrolling panel.
 * The five-integer CreatePanel picks which end of an association to show and passes it to a
 * per-module builder. Each builder reads the item's first data row and calls the seven-argument
 * CreatePanel. That overload lays out the card and tags the card, image panel and title with an
 * "association,module,item" string. Click handlers find the card from whichever child control was
 * clicked, highlight it through SetCurrentPanel and forward selection, open and delete requests to
 * linkController. ResizeLinkView and ResizeLinkPanels restack the cards whenever the view's size
 * changes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.LinkController;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyThreads;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

using Form=System.Windows.Forms.Form;

namespace QuanoLix.easySuite.Views.LinkView
{
	/// <summary>
	/// Base panel that lists linked module items as link panels.
	/// </summary>
	public class ILinkView:Panel
	{
		/// <summary>
		/// Passed as the source name to every errorLogger.LogError call in this class.
		/// </summary>
		private const string MODULENAME = "ILinkView.cs";
		/// <summary>
		/// The Windows key-down message ID that PreProcessMessage compares msg.Msg against to
		/// detect a Delete key press.
		/// </summary>
		private const int WM_KEYDOWN = 0x0100;

        #region The first part... fields
        /// <summary>
        /// Receives selection, delete, open, cursor and menu requests; nearly every call to it is
        /// guarded by a null check, so the view still runs without one.
        /// </summary>
        public ILinkController linkController;

        public ErrorLogger errorLogger = new ErrorLogger();

        private System.Windows.Forms.ToolTip toolTip1;
        public MouseButtons currentMouseButton;

        /// <summary>
        /// Given to linkController in SetCursor, and only when the controller has no MDI parent of
        /// its own.
        /// </summary>
        public Form mdiParent;
        public easyModule currentModule;

        public string currentEmbeddedImage;

        /// <summary>
        /// The three current IDs below are overwritten by panelDesignImage_DoubleClick from a
        /// card's tag; CreatePanel reads currentModuleID and currentModuleItemID to decide which
        /// end of an association is "this" item.
        /// </summary>
        public int currentAssociationID;
        public int currentModuleID;
        public int currentModuleItemID;

        public string programDirectory = "";

        /// <summary>
        /// The margins below feed the bounds computed in ResizeLinkView.
        /// </summary>
        public int spacerLeft = 0;
        public int heightMargin = 2;
        public int widthMargin = 2;

        /// <summary>
        /// Set after PreProcessMessage has confirmed and handled a Delete, so that ProcessCmdKey
        /// consumes the same key once instead of prompting a second time.
        /// </summary>
        public bool preProcessMessage = false;

        public DataSet dataSet;
		public DataTable dataTable;
		public DataTable associationsDataTable;

		private string rowFilter;
		private string sort;

        private int currentID = 0;
		private int currentParentID = 0;
		private string currentParentDisplayName = "";

		public int undoRedo_ActionIndex_Text = 0;
		public int undoRedo_ActionIndex_AddRow = 1;
		public int undoRedo_ActionIndex_DeleteRow = 3;
		public int undoRedo_ActionIndex_ClearRows = 6;

        public string commaDelimiter = ",";
        /// <summary>
        /// Filled once by each constructor from commaDelimiter. Tags are built with commaDelimiter
        /// but split with this array, so changing commaDelimiter after construction makes the two
        /// disagree.
        /// </summary>
        public char[] charCommaDelimiter;
        public string undoRedoCommaDelimiter = ";";

        public string COLUMNNAME_ROWID = "ROWID";
        public string COLUMNNAME_ROWNUMBER = "ROWNUMBER";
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

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		public int CurrentID
		{
			get { return currentID; } 
            set { currentID = value; }
		}

		public int CurrentParentID
		{
			get { return currentParentID; }
			set { currentParentID = value; }
		}

		public string CurrentParentDisplayName
		{
			get { return currentParentDisplayName; }
			set { currentParentDisplayName = value; }
		}

		public DataView CurrentDataView
		{
			get { return currentDataView ; }
			set { currentDataView = value; }
		}

		public Panel CurrentLinkPanel
		{
			get { return currentLinkPanel ; }
			set { currentLinkPanel = value; }
		}

		public int CurrentModuleID
		{
			get { return currentModuleID ; }
			set { currentModuleID = value; }
		}

        public int CurrentModuleItemID
        {
            get { return currentModuleItemID; }
            set { currentModuleItemID = value; }
        }

		public string RowFilter
		{
			get { return rowFilter ; }
			set { rowFilter = value; }
		}

		public string Sort
		{
			get { return sort ; }
            set { sort = value; }
		}

        protected string CommaDelimiter
        {
            get { return commaDelimiter; }
            set { commaDelimiter = value; }
        }

        /// <summary>
        /// Recorded by SetCurrentPanel; the Delete KeyUp handler reselects it.
        /// </summary>
        public Panel currentSelectedLinkPanel;
        public Panel CurrentSelectedLinkPanel
        {
            get { return currentSelectedLinkPanel; }
            set { currentSelectedLinkPanel = value; }
        }

        private Panel currentLinkPanel = null;
		private DataView currentDataView = null;
        #endregion

        /// <summary>
        /// At this point currentModule is still null, so the controller is built without a module.
        /// This constructor also skips InitializeLinkView and InitializeToolTip, which leaves the
        /// KeyUp, GotFocus, Resize and MouseMove handlers unattached and the layout defaults unset.
        /// </summary>
        public ILinkView()
        {
            InitializeComponent();
            // Must run before any tag is split by the click handlers.
            charCommaDelimiter = commaDelimiter.ToCharArray();

            linkController = new ILinkController(currentModule);
            linkController.InitializeVariables();
        }

		/// <summary>
		/// The full setup path: it stores the module, builds and initializes the controller, and
		/// then runs the view and tooltip initialization.
		/// </summary>
		public ILinkView(easyModule currentmodule)
		{
			InitializeComponent();
            charCommaDelimiter = commaDelimiter.ToCharArray();

			currentModule = currentmodule;
			
            linkController = new ILinkController(currentmodule);
            linkController.InitializeVariables();

            // linkController is assigned before this call, so the controller-dependent
            // branches inside InitializeLinkView run on this path.
            InitializeLinkView();
			InitializeToolTip();

		}

		/// <summary>
		/// Disposes the designer container only on an explicit dispose, then lets the base Panel
		/// release its own resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Creates the component container and switches on both scroll bars and automatic scrolling
        /// for the stacked cards.
        /// </summary>
        public void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            this.HorizontalScroll.Visible = true;
            this.VerticalScroll.Visible = true;
            this.AutoScroll = true;
        }

		/// <summary>
		/// An empty virtual hook; it does nothing unless a subclass overrides it.
		/// </summary>
		public virtual void Load()
		{
		}

		public virtual void Reload()
		{
		}
        
        #region Panel Creation Overridables
		/// <summary>
		/// An association has a parent end and a child end. If the parent end is the item currently
		/// being viewed, the card shows the child end; otherwise it shows the parent end. Example:
		/// with module 7, item 12 current, parent (7,12) and child (3,40) give a card for (3,40),
		/// while parent (3,40) and child (7,12) also give (3,40). Module IDs with no case, and case
		/// 4, return the bare new Panel.
		/// </summary>
		public virtual System.Windows.Forms.Panel CreatePanel(
			int associationid, int parentmoduleid, int parentmoduleitemid,
			int childmoduleid, int childmoduleitemid)
		{
			Panel mainPanel = new Panel();
			int moduleID = parentmoduleid;
			int moduleItemID = parentmoduleitemid;

			// Both the module ID and the item ID must match. A parent in the same module but with
			// another item still shows the parent end.
			if ((parentmoduleid == currentModuleID)
				&& (parentmoduleitemid == currentModuleItemID))
			{
				moduleID = childmoduleid;
				moduleItemID = childmoduleitemid;
			}

			try 
			{
				switch (moduleID)
				{
					case (int)Constants.Module.DESIGNCHART:
						mainPanel = (Panel)CreateDesignChartPanel(associationid, moduleID, moduleItemID);
						break;
					case (int)Constants.Module.EMBROIDERYFILE:
						mainPanel = (Panel)CreateEmbroideryFilePanel(associationid, moduleID, moduleItemID);
						break;
					case (int)Constants.Module.PROJECTS:
						mainPanel = (Panel)CreateProjectPanel(associationid, moduleID, moduleItemID);
						break;
					case (int)Constants.Module.FABRICS:
						mainPanel = (Panel)CreateFabricPanel(associationid, moduleID, moduleItemID);
						break;
					case (int)Constants.Module.QUILTPATTERNS:
						mainPanel = (Panel)CreateQuiltPatternPanel(associationid, moduleID, moduleItemID);
						break;
					case (int)Constants.Module.WEBSITES:
						mainPanel = (Panel)CreateWebsitePanel(associationid, moduleID, moduleItemID);
						break;
					case (int)Constants.Module.SEWINGPATTERNS:
						mainPanel = (Panel)CreateSewingPatternPanel(associationid, moduleID, moduleItemID);
						break;
					// The result is an unnamed, untagged empty panel. ResizeLinkPanels skips it
					// because its name lacks the "linkPanel" prefix.
					case 4: //ASSOCIATIONS
						break;
				} // switch

				return mainPanel;
			}
			catch (Exception eCreate)
			{
				string errorMsg = eCreate.Message;
				string stackTrace = eCreate.StackTrace;

				errorLogger.LogError(MODULENAME, "CreatePanel()", errorMsg, stackTrace, eCreate);
				return mainPanel;
			}
		}//CreatePanel

		/// <summary>
		/// Builds a 160-pixel-wide card with a 23-pixel type label at the top, an 80x80 image panel
		/// centred below it at y=25, and a 23-pixel title link at y=25+80+2=107. The card's final
		/// height is 107+23+2=132. The card's name, "linkPanel_&lt;module&gt;-&lt;item&gt;", is the
		/// prefix ResizeLinkPanels looks for.
		/// </summary>
		public virtual System.Windows.Forms.Panel CreatePanel(
			int associationid, int moduleID, int moduleItemID,
			string type, string imageFileName, string embeddedImage, string title)
		{
			int margin = 2;

            Panel mainPanel = new Panel();
            mainPanel.Size = new System.Drawing.Size(160, 160);
            mainPanel.BorderStyle = BorderStyle.Fixed3D;

            Label labelType = new Label();
            labelType.Name = "labelType";
			labelType.Text = type;
			labelType.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			labelType.Font = new System.Drawing.Font(labelType.Font, FontStyle.Bold);
			labelType.Location = new System.Drawing.Point(0,0);
			// Width 160-4=156; ResizeLinkPanelControls later recomputes it from the card's actual
			// width.
			labelType.Size = new System.Drawing.Size(mainPanel.Width - (margin * 2), 23);
			labelType.Click += new System.EventHandler(this.labelType_Click);

			Panel designPanel = new Panel();
			designPanel.Name = "panelDesignImage";
			designPanel.Size = new System.Drawing.Size(80, 80);
			// Example: association 5, module 3, item 40 gives the tag "5,3,40". The double-click
			// handler splits it back apart with charCommaDelimiter.
			designPanel.Tag = associationid + commaDelimiter + moduleID + commaDelimiter + moduleItemID;

			PictureBox pictureBoxDesignImage = new PictureBox();
            pictureBoxDesignImage.Name = "pictureBoxDesignImage";
            // Starts at 76x80, which is the image panel's width minus two margins by its full
            // height.
            pictureBoxDesignImage.Size = new Size(designPanel.Width - (margin * 2), designPanel.Height);

            Image currentImage = null;
			// With no controller, or when GetImage returns null, the picture box stays empty and
			// keeps its 76x80 size.
			if (linkController != null)
			{
				currentImage = linkController.GetImage(moduleID, imageFileName, embeddedImage);
			}
			if (currentImage != null)
			{
                pictureBoxDesignImage.Image = currentImage;
                pictureBoxDesignImage.BorderStyle = BorderStyle.FixedSingle;

                // The centring uses the box size before the scaling below, which gives Left=2 and
                // Top=0.
                pictureBoxDesignImage.Left = (designPanel.Width - pictureBoxDesignImage.Width) / 2;
                pictureBoxDesignImage.Top = (designPanel.Height - pictureBoxDesignImage.Height) / 2;
                pictureBoxDesignImage.SizeMode = PictureBoxSizeMode.StretchImage;

                // Only images taller than 80 pixels are rescaled; smaller ones are stretched to
                // fill the box by StretchImage. The height ratio is tried first. If the width that
                // ratio gives overflows the box, the width ratio sets the height instead. Example:
                // 100x200 gives ratio 0.4 and width 40, so the box becomes 40x80. A 400x200 image
                // gives width 160, which is more than 76, so the width ratio 76/400=0.19 makes the
                // box 76x38.
                if (pictureBoxDesignImage.Image.Height > pictureBoxDesignImage.Height)
                {

                    decimal fixedHeight = (decimal)pictureBoxDesignImage.Height;
                    decimal actualHeight = (decimal)pictureBoxDesignImage.Image.Height;
                    decimal heightRatio = fixedHeight / actualHeight;
                    int width = Convert.ToInt32(((decimal)pictureBoxDesignImage.Image.Width * heightRatio));

                    if (width > pictureBoxDesignImage.Width)
                    {
                        decimal fixedWidth = (decimal)pictureBoxDesignImage.Width;
                        decimal actualWidth = (decimal)pictureBoxDesignImage.Image.Width;
                        decimal widthRatio = fixedWidth / actualWidth;
                        pictureBoxDesignImage.Height = Convert.ToInt32(((decimal)pictureBoxDesignImage.Image.Height * widthRatio));
                    }
                    else
                    {
                        pictureBoxDesignImage.Width = Convert.ToInt32(((decimal)pictureBoxDesignImage.Image.Width * heightRatio));
                    }
                }
			}
			// Placed two pixels below the type label and centred horizontally: (160-80)/2=40.
			designPanel.Location = new Point((mainPanel.Width - designPanel.Width) / 2, labelType.Top + labelType.Height + margin);
			designPanel.Click += new System.EventHandler(panelDesignImage_Click);
			designPanel.DoubleClick  += new System.EventHandler(panelDesignImage_DoubleClick);
			// The image panel and its picture box share handlers, and those handlers work back
			// from the sender to the card.
			pictureBoxDesignImage.Click += new System.EventHandler(panelDesignImage_Click);
			pictureBoxDesignImage.DoubleClick  += new System.EventHandler(panelDesignImage_DoubleClick);
			designPanel.Controls.Add(pictureBoxDesignImage);

			LinkLabel titleLabel = new LinkLabel();
			titleLabel.Name = "linkLabelTitle";
			titleLabel.Text = title;
			titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// Copies the type label's already-bold font, so the title matches it.
			titleLabel.Font = new System.Drawing.Font(labelType.Font, FontStyle.Bold);
			titleLabel.Location = new System.Drawing.Point(0,designPanel.Top + designPanel.Height + margin);
			titleLabel.Size = new System.Drawing.Size(mainPanel.Width - (margin * 2), 23);
			titleLabel.Tag = associationid + commaDelimiter + moduleID + commaDelimiter + moduleItemID;
			titleLabel.Click += new System.EventHandler(linkLabelTitle_Click);

			mainPanel.Controls.Add(labelType);
			mainPanel.Controls.Add(designPanel);
			mainPanel.Controls.Add(titleLabel);
			mainPanel.Name = "linkPanel_" + moduleID + "-" + moduleItemID;
            mainPanel.Text = title;
			mainPanel.Tag = associationid + commaDelimiter + moduleID + commaDelimiter + moduleItemID;
			mainPanel.Click += new System.EventHandler(linkPanel_Click);
			// Shrinks the height so the card ends two pixels below the title link.
			mainPanel.Size = new System.Drawing.Size(160, titleLabel.Top + titleLabel.Height + margin);

			return mainPanel;
		}//CreatePanel

		/// <summary>
		/// Loads the chart by item ID and uses only the first row. With no table or no rows, it
		/// returns an unnamed, untagged empty panel, which resize and selection-by-tag then treat
		/// as a non-card.
		/// </summary>
		public virtual Panel CreateDesignChartPanel(int associationid, int moduleID, int moduleItemID)
		{
			Panel chartPanel = new Panel();
			try 
			{
				QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.DesignCharts designCharts = new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.DesignCharts();
				DataTable dataTable = designCharts.Load(moduleItemID);
				DataRow row = null;
				if (dataTable != null)
				{
					if (dataTable.Rows.Count > 0)
					{
						row = dataTable.Rows[0];
					}
				}
				if (row != null)
				{
					// The chart name is passed as-is, without formatText, so any '&' in it is not
					// doubled.
					chartPanel = (Panel)CreatePanel(
						associationid, moduleID, moduleItemID,
						"Thread Chart", 
						row[designCharts.FIELD_DESIGNCHARTIMAGEFILENAME].ToString(), 
						row[designCharts.FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString(), 
						row[designCharts.FIELD_DESIGNCHARTNAME].ToString());

					if (chartPanel != null)
					{
						// Writes the same tag CreatePanel already set.
						chartPanel.Tag = associationid + commaDelimiter + moduleID + commaDelimiter + moduleItemID;
					}
				}
				designCharts = null;
				dataTable = null;
				row = null;

				return chartPanel;
			}
			catch (Exception eCreate)
			{
				string errorMsg = eCreate.Message;
				string stackTrace = eCreate.StackTrace;

				// Logged failures return the empty panel assigned at the top of the method.
				errorLogger.LogError(MODULENAME, "CreateDesignChartPanel()", errorMsg, stackTrace, eCreate);
				return chartPanel;
			}
		}//CreateDesignChartPanel

		/// <summary>
		/// Passes an empty image file name, so the image comes only from the embedded-image column.
		/// </summary>
		public virtual Panel CreateEmbroideryFilePanel(int associationid, int moduleID, int moduleItemID)
		{
			Panel linkPanel = new Panel();
			try 
			{
				Designs embroideryFile = new Designs();
				DataTable dataTable = embroideryFile.Load(moduleItemID);
				DataRow row = null;
				if (dataTable != null)
				{
					if (dataTable.Rows.Count > 0)
					{
						row = dataTable.Rows[0];
					}
				}
				if (row != null)
				{
					string imageFile = "";

					linkPanel = (Panel)CreatePanel(
						associationid, moduleID, moduleItemID, 
						"Embroidery File", 
						imageFile, 
						row[embroideryFile.FIELD_DESIGNEMBEDDEDIMAGE].ToString(), 
						formatText(row[embroideryFile.FIELD_DESIGNNAME].ToString()));

					if (linkPanel != null)
					{
						linkPanel.Tag = associationid + commaDelimiter + moduleID + commaDelimiter + moduleItemID;
					}
				}
				embroideryFile = null;
				dataTable = null;
				row = null;

				return linkPanel;
			}
			catch (Exception eCreate)
			{
				string errorMsg = eCreate.Message;
				string stackTrace = eCreate.StackTrace;

				return linkPanel;
			}
		}//CreateEmbroideryFilePanel

		/// <summary>
		/// Follows the same first-row pattern as the embroidery builder: an empty file name, the
		/// embedded image, and the name passed through formatText.
		/// </summary>
		public virtual System.Windows.Forms.Panel CreateProjectPanel(int associationid, int moduleID, int moduleItemID)
		{
			Panel linkPanel = new Panel();
			try 
			{
                Projects project = new Projects();
				DataTable dataTable = project.Load(moduleItemID);
				DataRow row = null;
                if (dataTable != null)
                {
                    if (dataTable.Rows.Count > 0)
                    {
                        row = dataTable.Rows[0];
                    }
                }
                if (row != null)
				{
                    string imageFile = "";

					linkPanel = (Panel)CreatePanel(
						associationid, moduleID, moduleItemID, 
                        "Project",
						imageFile, 
                        row[project.FIELD_PROJECTEMBEDDEDIMAGE].ToString(), 
                        formatText(row[project.FIELD_PROJECTNAME].ToString()));

					if (linkPanel != null)
					{
						linkPanel.Tag = associationid + commaDelimiter + moduleID + commaDelimiter + moduleItemID;
					}
				}

                project = null;
				dataTable = null;
				row = null;

				return linkPanel;
			}
			catch (Exception eCreate)
			{
				string errorMsg = eCreate.Message;
				string stackTrace = eCreate.StackTrace;

				return linkPanel;
			}
		}//CreateProjectPanel

		/// <summary>
		/// Passes both the image file name and the embedded image to CreatePanel. The site name is
		/// used raw, without formatText.
		/// </summary>
		public virtual System.Windows.Forms.Panel CreateWebsitePanel(int associationid, int moduleID, int moduleItemID)
		{
			Panel linkPanel = new Panel();
			try 
			{
				Websites website = new Websites();
				DataTable dataTable = website.Load(moduleItemID);
				DataRow row = null;
				if (dataTable != null)
				{
					if (dataTable.Rows.Count > 0)
					{
						row = dataTable.Rows[0];
					}
				}
				if (row != null)
				{
					linkPanel = (Panel)CreatePanel(
						associationid, moduleID, moduleItemID, 
						"Website", 
						row[website.FIELD_WEBSITEIMAGEFILENAME].ToString(), 
						row[website.FIELD_WEBSITEEMBEDDEDIMAGE].ToString(), 
						row[website.FIELD_WEBSITENAME].ToString());

					if (linkPanel != null)
					{
						linkPanel.Tag = associationid + commaDelimiter + moduleID + commaDelimiter + moduleItemID;
					}
				}
				website = null;
				dataTable = null;
				row = null;

				return linkPanel;
			}
			catch (Exception eCreate)
			{
				string errorMsg = eCreate.Message;
				string stackTrace = eCreate.StackTrace;

				return linkPanel;
			}
		}//CreateWebsitePanel

		/// <summary>
		/// Passes an empty file name, so only the embedded-image column can supply a picture.
		/// </summary>
		public virtual System.Windows.Forms.Panel CreateQuiltPatternPanel(int associationid, int moduleID, int moduleItemID)
		{
			Panel linkPanel = new Panel();
			try 
			{
				QuiltPatterns quiltPattern = new QuiltPatterns();
				DataTable dataTable = quiltPattern.Load(moduleItemID);
				DataRow row = null;
                if (dataTable != null)
                {
                    if (dataTable.Rows.Count > 0)
                    {
                        row = dataTable.Rows[0];
                    }
                }
				if (row != null)
				{
					linkPanel = (Panel)CreatePanel(
						associationid, moduleID, moduleItemID, 
						"QuiltPattern", 
						"", 
						row[quiltPattern.FIELD_QUILTPATTERNEMBEDDEDIMAGE].ToString(), 
						formatText(row[quiltPattern.FIELD_QUILTPATTERNNAME].ToString()));

					if (linkPanel != null)
					{
						linkPanel.Tag = associationid + commaDelimiter + moduleID + commaDelimiter + moduleItemID;
					}
				}
				quiltPattern = null;
				dataTable = null;
				row = null;

				return linkPanel;
			}
			catch (Exception eCreate)
			{
				string errorMsg = eCreate.Message;
				string stackTrace = eCreate.StackTrace;

				return linkPanel;
			}
		}//CreateQuiltPatternPanel

		/// <summary>
		/// Passes the item-image file name together with the embedded image; the pattern name goes
		/// through formatText.
		/// </summary>
		public virtual System.Windows.Forms.Panel CreateSewingPatternPanel(int associationid, int moduleID, int moduleItemID)
		{
			Panel linkPanel = new Panel();
			try 
			{
				SewingPatterns dressPattern = new SewingPatterns();
				DataTable dataTable = dressPattern.Load(moduleItemID);
				DataRow row = null;
                if (dataTable != null)
                {
                    if (dataTable.Rows.Count > 0)
                    {
                        row = dataTable.Rows[0];
                    }
                }
				if (row != null)
				{
					linkPanel = (Panel)CreatePanel(
						associationid, moduleID, moduleItemID, 
						"SewingPattern", 
						row[dressPattern.FIELD_MODULEITEMIMAGEIMAGEFILENAME].ToString(), 
						row[dressPattern.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE].ToString(),
						formatText(row[dressPattern.FIELD_SEWINGPATTERNNAME].ToString()));

					if (linkPanel != null)
					{
						linkPanel.Tag = associationid + commaDelimiter + moduleID + commaDelimiter + moduleItemID;
					}
				}
				dressPattern = null;
				dataTable = null;
				row = null;

				return linkPanel;
			}
			catch (Exception eCreate)
			{
				string errorMsg = eCreate.Message;
				string stackTrace = eCreate.StackTrace;

				return linkPanel;
			}
		}//CreateSewingPatternPanel

		/// <summary>
		/// Passes an empty file name; the fabric name goes through formatText.
		/// </summary>
		public virtual System.Windows.Forms.Panel CreateFabricPanel(int associationid, int moduleID, int moduleItemID)
		{
			Panel linkPanel = new Panel();
			try 
			{
				Fabrics fabric = new Fabrics();
				DataTable dataTable = fabric.Load(moduleItemID);
				DataRow row = null;
				if (dataTable != null)
				{
					if (dataTable.Rows.Count > 0)
					{
						row = dataTable.Rows[0];
					}
				}
				if (row != null)
				{
					linkPanel = (Panel)CreatePanel(
						associationid, moduleID, moduleItemID, 
						"Fabric", 
						"",
						row[fabric.FIELD_FABRICEMBEDDEDIMAGE].ToString(),
						formatText(row[fabric.FIELD_FABRICNAME].ToString()));

					if (linkPanel != null)
					{
						linkPanel.Tag = associationid + commaDelimiter + moduleID + commaDelimiter + moduleItemID;
					}
				}
				fabric = null;
				dataTable = null;
				row = null;

				return linkPanel;
			}
			catch (Exception eCreate)
			{
				string errorMsg = eCreate.Message;
				string stackTrace = eCreate.StackTrace;

				return linkPanel;
			}
		}//CreateFabricPanel

		/// <summary>
		/// An empty virtual hook; it adds nothing unless a subclass overrides it.
		/// </summary>
		public virtual void AddLinkPanel(
			int parentmoduleid, int parentmoduleitemid,
			int childmoduleid, int childmoduleitemid, 
			string childname, string imagefilename, string embeddedimage)
		{
		}
        #endregion Panel Creation Overridables

		public virtual void linkView_Resize(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Delete on key-up only reapplies the selection to the recorded card. The confirmation and
		/// deletion happen on key-down in PreProcessMessage.
		/// </summary>
		public void linkView_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				if (currentSelectedLinkPanel != null)
				{
                    SetCurrentPanel(currentSelectedLinkPanel);
				}
			}
		}

        /// <summary>
        /// The key code is the low 16 bits of WParam. On a Delete key-down, a "No" answer consumes
        /// the message. Any other result, including DialogResult.None when there is no controller,
        /// goes on to delete through the controller and sets the flag.
        /// </summary>
        public override bool PreProcessMessage(ref Message msg)
        {
            Keys key = (Keys)(ushort)((int)(long)msg.WParam);

            if ((msg.Msg == WM_KEYDOWN) && (key == Keys.Delete))
            {
                DialogResult result = DialogResult.None;
                if (linkController != null)
                {
                    result = linkController.MsgBox(linkController.GetDeleteMessage(), "Confirm Delete", System.Windows.Forms.MessageBoxButtons.YesNo);
                }
                if (result == DialogResult.No)
                {
                    return true;
                }
                else
                {
                    if (linkController != null)
                    {
                        linkController.DeleteLinkPanel(this);
                    }
                    preProcessMessage = true;
                }
            }

            // For key-down messages the base Control.PreProcessMessage calls ProcessCmdKey.
            // Because the flag is set, ProcessCmdKey clears it and consumes the key instead of
            // prompting again.
            return base.PreProcessMessage(ref msg);
        }//PreProcessMessage


        /// <summary>
        /// Matches only a plain Delete; with Shift or Ctrl held, keyData differs and the key goes
        /// to the base class.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Delete)
            {
                // When no key-down pass has run yet, this path performs the confirm-and-delete
                // itself.
                if (preProcessMessage == false)
                    return PreProcessMessage(ref msg);
                else
                {
                    preProcessMessage = false;
                    return true;
                }
            }
            else
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        /// <summary>
        /// Every time the view gains focus, it refreshes the menu state and the module's edit
        /// buttons.
        /// </summary>
        public virtual void linkView_GotFocus(object sender, System.EventArgs e)
        {
            if (linkController != null)
            {
                linkController.EnableMenuItems();
            }
            if (currentModule != null)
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
        /// The exact-type check excludes LinkLabel, which derives from Label, so title clicks are
        /// handled only by linkLabelTitle_Click. The label's parent is the card.
        /// </summary>
        public void labelType_Click(object sender, System.EventArgs e)
        {
            if (sender.GetType() == typeof(System.Windows.Forms.Label))
            {
                Label labelType = (Label)sender;
                Panel panel = (Panel)labelType.Parent;
                SetCurrentPanel(panel);
            }
        }//labelType_Click

        /// <summary>
        /// A picture box's grandparent is the card, and an image panel's parent is the card. Any
        /// other sender leaves linkPanel null, so SetCurrentPanel clears every highlight and
        /// records no selection.
        /// </summary>
        public void panelDesignImage_Click(object sender, System.EventArgs e)
        {
            PictureBox picturebox = null;
            Panel designPanel = null;
			Panel linkPanel = null;
            if (sender.GetType() == typeof(System.Windows.Forms.PictureBox))
            {
                picturebox = (PictureBox)sender;
                designPanel = (Panel)picturebox.Parent;
            }
            else
            {
                if (sender.GetType() == typeof(System.Windows.Forms.Panel))
                {
                    designPanel = (Panel)sender;
                }
            }
			if (designPanel != null)
			{
				linkPanel = (Panel)designPanel.Parent;
			}
            SetCurrentPanel(linkPanel);
        }//panelDesignImage_Click

        /// <summary>
        /// Gets the tag from the image panel: either the sender itself, or the picture box's
        /// parent. The picture-box branch also requires the grandparent to be a Panel. Example:
        /// "5,3,40" gives association 5, module 3 and item 40, and missing trailing parts stay 0.
        /// An untagged sender leaves splits empty, so nothing happens.
        /// </summary>
        public void panelDesignImage_DoubleClick(object sender, System.EventArgs e)
        {
            Panel panel = null;
            string tagString = "";
            string[] splits = new string[0];
            if (sender != null)
            {
                if (sender.GetType() == typeof(System.Windows.Forms.Panel))
                {
                    panel = (Panel)sender;
                    if (panel != null)
                    {
                        if (panel.Tag != null)
                        {
                            tagString = panel.Tag.ToString();
                            if (tagString != null)
                            {
                                splits = tagString.Split(charCommaDelimiter);
                            }
                        }
                    }
                }
                else 
                {
                    if (sender.GetType() == typeof(System.Windows.Forms.PictureBox))
					{
						PictureBox pictureBox = (PictureBox)sender;
						if (pictureBox.Parent != null)
						{
							if (pictureBox.Parent.Parent != null)
							{
								if (pictureBox.Parent.Parent.GetType() == typeof(System.Windows.Forms.Panel))
								{
									panel = (Panel)pictureBox.Parent;
									if (panel != null)
									{
										if (panel.Tag != null)
										{
											tagString = panel.Tag.ToString();
											if (tagString != null)
											{
												splits = tagString.Split(charCommaDelimiter);
											}
										}
									}
								}
							}
						}
					}
                }

                if (splits != null)
                {
                    if (splits.Length > 0)
                    {
                        int associationID = 0;
                        int moduleID = 0;
                        int moduleItemID = 0;
                        // Each part must be an integer string. Convert.ToInt32 throws on anything
                        // else, including an empty tag, whose split is [""], and nothing here
                        // catches it.
                        associationID = Convert.ToInt32(splits[0]);
                        if (splits.Length > 1)
                        {
                            moduleID = Convert.ToInt32(splits[1]);
                        }
                        if (splits.Length > 2)
                        {
                            moduleItemID = Convert.ToInt32(splits[2]);
                        }

                        // These IDs now point at the opened item. Any card built afterwards by the
                        // five-integer CreatePanel chooses its association end relative to this
                        // item.
                        currentAssociationID = associationID;
                        currentModuleID = moduleID;
                        currentModuleItemID = moduleItemID;

                        if (currentModule != null)
                        {
                            currentModule.EnableEditButtons();
                        }

                        if (linkController != null)
                        {
                            linkController.OpenModule(currentModuleID, currentModuleItemID);
                        }                        
                    }
                }
            }
        }//panelDesignImage_DoubleClick

        /// <summary>
        /// Only a click on the card's own background arrives here. After highlighting the card, the
        /// controller refreshes its current IDs and the module re-enables its edit buttons.
        /// </summary>
        public void linkPanel_Click(object sender, System.EventArgs e)
        {
            Panel panel;
            if (sender.GetType() == typeof(System.Windows.Forms.Panel))
            {
                panel = (Panel)sender;
                SetCurrentPanel(panel);

				if (linkController != null)
				{
					linkController.SetCurrentIDs();
				}

				if (currentModule != null)
				{
					currentModule.EnableEditButtons();
				}
            }
        }

        /// <summary>
        /// Needs at least three tag parts; fewer throw IndexOutOfRangeException. Unlike the
        /// double-click, this opens the item without changing the selection or the current IDs.
        /// </summary>
        public void linkLabelTitle_Click(object sender, System.EventArgs e)
        {
            LinkLabel label;
            if (sender.GetType() == typeof(System.Windows.Forms.LinkLabel))
            {
                label = (LinkLabel)sender;
                if (label.Tag != null)
                {
                    string tagString = label.Tag.ToString();
                    string[] splits = tagString.Split(charCommaDelimiter);
                    int associationID = Convert.ToInt32(splits[0]);
                    int moduleID = Convert.ToInt32(splits[1]);
                    int moduleItemID = Convert.ToInt32(splits[2]);

                    if (linkController != null)
                    {
                        linkController.OpenModule(moduleID, moduleItemID);
                    }
                }
            }
        }

        /*
        * Method name: InitializeToolTip()
        * Description: Called by the constructors to create the ToolTip object,
        * initializes the ToolTip and attaches the MouseMove handler
        * to the form so that the ToolTip can be generated.
        */
        public void InitializeToolTip()
        {
            // Create the ToolTip.
            this.toolTip1 = new System.Windows.Forms.ToolTip();

            // Initialize the ToolTip.
            toolTip1.InitialDelay = 1000;

            // Attach the MouseMove event handler.
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HandleMouseMove);
        }

		/// <summary>
		/// Prepares the controller's table and sets the view's layout defaults and event handlers.
		/// It then borrows the context menu from the module's MDI parent, when there is one. Dock
		/// is Fill until ResizeLinkView switches it to None.
		/// </summary>
		public void InitializeLinkView()
		{
			if (linkController != null)
			{
				linkController.InitializeDataTable();
			}

			this.Location = new System.Drawing.Point(100, 100);
			this.Name = "linkView";
			this.Size = new System.Drawing.Size(174, 360);
			this.TabIndex = 0;
			this.Dock = DockStyle.Fill;
			this.Padding = new Padding(5);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.linkView_KeyUp);
			this.GotFocus += new System.EventHandler(this.linkView_GotFocus);
			this.Resize  += new System.EventHandler(this.linkView_Resize);
			this.AllowDrop = false;

            if (linkController != null)
            {
                this.Font = linkController.GetUneditableFont();
            }
			
			if (currentModule != null)
			{
				if (currentModule.mdiParent != null)
				{
					this.ContextMenu = currentModule.mdiParent.ContextMenu;
				}
			}

			try
			{
				Image currentImage = null;
				if (linkController != null)
				{
					// Re-initializes the controller's variables when the program directory is
					// still empty, so that the image path below can be built.
					if (linkController.programDirectory == null || linkController.programDirectory == "")
					{
						linkController.InitializeVariables();
					}
					if (linkController.programDirectory != null && linkController.programDirectory != "")
					{
						// The path is joined by plain concatenation, so programDirectory must end
						// with a directory separator.
						currentImage = Image.FromFile(linkController.programDirectory + "images/" + "clearpixel.gif");
					}
				}
			}
			catch (Exception eCreateImage)
			{
				// The logged stack trace is prefixed with the attempted image path.
				errorLogger.LogError(MODULENAME, "InitializeLinkView()", eCreateImage.Message,
					"IMAGE FILE PATH: " + linkController.programDirectory + "images/" + "clearpixel.gif" + Environment.NewLine + eCreateImage.StackTrace,
					eCreateImage);
			}
		}//InitializeLinkView

		/// <summary>
		/// Switches Dock to None so the bounds can be set by hand. Example: a 500x400 container
		/// with top 30 and margins of 2 gives location (2,30) and size (500-4-2, 400-30-2) =
		/// 494x368. Cards are restacked only when that size actually changes.
		/// </summary>
		public virtual void ResizeLinkView(int containerWidth, int containerHeight, int top)
		{
			this.Dock = DockStyle.None;

			Point containerLocation = new Point(widthMargin, top);
			if (this.Location != containerLocation)
			{
				this.Location = containerLocation;
			}
			Size containerSize = new Size(containerWidth - (widthMargin * 2) - this.Left, containerHeight - top - heightMargin);

			if (this.Size != containerSize)
			{
				this.Size = containerSize;

				ResizeLinkPanels();
			}
		}//ResizeLinkView

		public virtual void ResizeLinkView()
		{
		}//ResizeLinkView

		/// <summary>
		/// The first pass starts at height 0, places every card, and returns the stack's bottom.
		/// Scrolling is enabled only when that bottom exceeds the view's height. Either way, a
		/// second layout pass runs only while the view is visible, and its result is ignored.
		/// </summary>
		public virtual void ResizeLinkPanels()
		{
			int height = 0;

			// Determine containter size height
			height = ResizeLinkPanels(this.Controls, height);
			if (height > this.Height)
			{
				this.VerticalScroll.Enabled = true;
				if (this.Visible == true)
				{
					height = ResizeLinkPanels(this.Controls, 0);
				}
			}
			else
			{
				this.VerticalScroll.Enabled = false;
                if (this.Visible == true)
                {
                    height = ResizeLinkPanels(this.Controls, 0);
                }
			}
		}//ResizeLinkPanels

		/// <summary>
		/// The cards span the view's width less two margins, and 30 more while the horizontal
		/// scroll bar is visible. Only children whose type is exactly Panel and whose name starts
		/// with "linkPanel" are stacked. Each one starts where the previous card ended plus a
		/// 2-pixel gap. Example: a 132-pixel card at top 0 puts the next card at 134.
		/// </summary>
		public virtual int ResizeLinkPanels(Control.ControlCollection controls, int height)
		{
			int margin = 2;
			int width = this.Width - (margin * 2);
            int ii = 30;
			if (this.HorizontalScroll.Visible == true)
			{
				width = this.Width - ii - (margin * 2);
			}
			

			for(int i = 0; i < controls.Count; i++)
			{
				Control control = (Control)controls[i];

				if (control.GetType() == typeof(System.Windows.Forms.Panel))
				{
					if (control.Name.StartsWith("linkPanel"))
					{
						if (control.Top != height)
						{
							control.Top = height;
						}
						if (control.Left != margin)
						{
							control.Left = margin;
						}
						if (control.Width != width)
						{
							control.Width = width;
						}
						height = ResizeLinkPanelControls(width, control);
					}//if is panel
				}
			}
			return height;
		}//ResizeLinkPanels

		/// <summary>
		/// The inner width is the card width minus 10. The labels take that width at left 2, and
		/// the image panel and picture box become a square of half that width. Example: a 300-wide
		/// card gives 290, then a 145x145 square at left (300-145)/2=77. Width 291 gives 145.5,
		/// which Convert.ToInt32 rounds to even, 146. This square replaces the aspect-ratio box
		/// chosen in CreatePanel.
		/// </summary>
		public virtual int ResizeLinkPanelControls(int width, Control control)
		{
			int margin = 2;

			Label labelType = null;
			Panel designPanel = null;
			LinkLabel linkLabelTitle = null;

			int nextHeight = 0;
			int newWidth;
			newWidth = control.Width - (margin * 5);

			// Size all of the child controls of panel - controls in each panel.
			foreach (Control subcontrol in control.Controls)
			{
				string subcontrolName = subcontrol.Name;
				switch (subcontrolName)
				{
					case "labelType":
						labelType = (Label)subcontrol;
						if (subcontrol.Width != newWidth)
						{
							subcontrol.Width = newWidth;
							subcontrol.Left = margin;
						}
						break;
					case "panelDesignImage":
						designPanel = (Panel)subcontrol;
						Size containerSize = new Size(Convert.ToInt32(newWidth * .50), Convert.ToInt32(newWidth * .50));

						if (subcontrol.Size != containerSize)
						{
							subcontrol.Size = containerSize;
							subcontrol.Left = (control.Width - subcontrol.Width) / 2;
						}
						foreach (Control innercontrol in subcontrol.Controls)
						{
							if (innercontrol.Name == "pictureBoxDesignImage")
							{
								if (innercontrol.Size != containerSize)
								{
									innercontrol.Size = containerSize;
									innercontrol.Left = (subcontrol.Width - innercontrol.Width) / 2;
								}
							}
						} // foreach innercontrol
						break;
					case "linkLabelTitle":
						linkLabelTitle = (LinkLabel)subcontrol;
						if (subcontrol.Width != newWidth)
						{
							subcontrol.Width = newWidth;
							subcontrol.Left = margin;
						}
						break;
				}//switch
			} // foreach control
			// Only when both the title and the image panel are found are the title re-seated two
			// pixels below the image and the card refit around it.
			if (linkLabelTitle != null && designPanel != null)
			{
				int top = designPanel.Top + designPanel.Height + margin;
				if (linkLabelTitle.Top != top)
				{
					linkLabelTitle.Top = top;
				}
				if (control.Height != linkLabelTitle.Top + linkLabelTitle.Height + margin)
				{
					control.Height = linkLabelTitle.Top + linkLabelTitle.Height + margin;
				}
			}

			// Returns the card's bottom plus the margin, which is the top for the next card.
			nextHeight = control.Top + control.Height + margin;
			return nextHeight;
		}//ResizeLinkPanelControls

		/// <summary>
		/// Every mouse move over the view re-enables the menu items through the controller.
		/// </summary>
		private void HandleMouseMove(object sender, MouseEventArgs e)
		{
			if (linkController != null)
			{
				linkController.EnableMenuItems();
			}
		}

		#region Control Methods
		/// <summary>
		/// Converts the cursor's screen position into this view's client coordinates.
		/// </summary>
		public System.Drawing.Point GetMousePositionPoint()
		{
			int x = Control.MousePosition.X;
			int y = Control.MousePosition.Y;
			Point mousePoint = this.PointToClient(new Point(x,y));
			return mousePoint;
		}

        /// <summary>
        /// An empty virtual hook; nothing is filtered unless a subclass overrides it.
        /// </summary>
        public virtual void ApplyFilter(int moduleid, int moduleitemid)
		{
		}//ApplyFilter

		public void EnableMenuItems()
		{
			if (linkController != null)
			{
				linkController.EnableMenuItems();
			}
		}

		/// <summary>
		/// Returns an empty string when there is no controller.
		/// </summary>
		public string GetDeleteMessage()
		{
			string message = "";
			if (linkController != null)
			{
				message = linkController.GetDeleteMessage();
			}
			return message;
		}

		public virtual void SetStatusBar()
		{
			if (linkController != null)
			{
				linkController.SetStatusBar();
			}
		}
		#endregion Control Methods

		#region cursor Methods
		/// <summary>
		/// Gives the controller this view's MDI parent only if the controller has none, then lets
		/// the controller set the cursor and the process text.
		/// </summary>
		public void SetCursor(Cursor cursor, string currentProcessText)
		{
            if (linkController != null)
            {
                if (linkController.mdiParent == null)
                {
                    linkController.mdiParent = this.mdiParent;
                }
                linkController.SetCursor(cursor, currentProcessText);
            }
		}
		#endregion cursor Methods

		#region Sel
		/// <summary>
		/// Clears every highlight first, so at most one card is highlighted. A null panel leaves
		/// the view with nothing selected.
		/// </summary>
		public void SetCurrentPanel(Panel panel)
		{
			ClearPanelBorders();
            this.CurrentSelectedLinkPanel = panel;
			if (linkController != null)
			{
				linkController.SetCurrentPanel(panel);
			}
			SetPanelBorder(panel);
		}

		/// <summary>
		/// Resets every direct child of exact type Panel, including the untagged placeholders, to
		/// the unselected style.
		/// </summary>
		public void ClearPanelBorders()
		{
			Panel panel;
			foreach (Control control in this.Controls)
			{
				if (control.GetType() == typeof(System.Windows.Forms.Panel))
				{
					panel = (Panel)control;
					panel.BorderStyle = BorderStyle.Fixed3D;
					panel.BackColor = SystemColors.Control;
				}
			}//foreach Control
		}//ClearPanelBorders

		public void SetPanelBorder(Panel panel)
		{
			if (panel != null)
			{
				panel.BorderStyle = BorderStyle.FixedSingle;
				panel.BackColor = SystemColors.ButtonHighlight;
			}
		}//SetPanelBorder

		/// <summary>
		/// Only a Panel whose Tag is a single integer can match; comma tags such as "5,3,40" fail
		/// isNumber and are skipped. Tag.ToString() requires each Panel child to have a tag. The
		/// first match is selected.
		/// </summary>
		public void SelectPanel(int id)
		{
			Panel panel;
			string panelCompareTag;
			foreach (Control control in this.Controls)
			{
				if (control.GetType() == typeof(System.Windows.Forms.Panel))
				{
					panel = (Panel)control;
					panelCompareTag = panel.Tag.ToString();
					if (isNumber(panelCompareTag))
					{
						if (Convert.ToInt32(panelCompareTag) == id)
						{
							SetCurrentPanel(panel);
							break;
						}
					}
				}
			}//foreach Control
		}

		/// <summary>
		/// Selects the first Panel child whose TabIndex equals the index.
		/// </summary>
		public void SelectPanelByIndex(int index)
		{
			Panel panel;
			foreach (Control control in this.Controls)
			{
				if (control.GetType() == typeof(System.Windows.Forms.Panel))
				{
					panel = (Panel)control;
					if (panel.TabIndex == index)
					{
						SetCurrentPanel(panel);
						break;
					}
				}
			}//foreach Control
		}
		#endregion Sel

		#region Misc
        /// <summary>
        /// After FormatStringForDisplay, doubles every '&amp;' so labels show it literally instead
        /// of treating it as a mnemonic prefix.
        /// </summary>
        private string formatText(string text)
        {
            string formattedText = text;
            CommonFormatFunctions utility = new CommonFormatFunctions();
            formattedText = utility.FormatStringForDisplay(formattedText);
            formattedText = formattedText.Replace("&", "&&");
            utility = null;
            return formattedText;
        }

        /// <summary>
        /// True when Convert.ToInt32 succeeds. A null string converts to 0 and so counts as a
        /// number. Text like "abc", or a value beyond Int32 such as "99999999999", returns false.
        /// </summary>
        public bool isNumber(string numberText)
		{
			try
			{
				int value = Convert.ToInt32(numberText);
				return true;
			}
			catch
			{
				return false;
			}
		}
		#endregion Misc
	} // ILinkView
}
