/*
 * Shows one project above a chart: its name as a title over a rule line, its picture scaled into a
 * frame at the right edge with an enlarge link under it, and Add, Edit Image and Delete buttons
 * below. A constructor stores the status bar, owning form, module and IDs, and creates a
 * ProjectInfoPanelController. The host then calls InitializePanel, which loads the project row by
 * ID and lays out the title, picture and buttons; each step reads positions set by the one before.
 * View and controller share the current data table and row, which the view pushes into the
 * controller, and picture edits and deletes go through the controller.
 */
namespace QuanoLix.easySuite.easyModules.zalteRex.Views.InfoPanelView
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;

    using QuanoLix.easySuite.easyModules.zalteRex.Controllers.InfoPanelController;
    using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
    using QuanoLix.easySuite.easyModules.zalteRex.Views.PictureView;
    using QuanoLix.easySuite.easyModules.zalteRex.Views.ImageViewerView;
    using QuanoLix.easySuite.Views.StatusBarView;
    using QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditFormView;
    using QuanoLix.easySuite.Controllers.CommonFunctions;
    using QuanoLix.easySuite.Controllers.Logger;

    /// <summary>
    /// Summary description for ProjectInfoPanelView.
    /// </summary>
    public class ProjectInfoPanelView : IInfoPanelView
    {
        #region "Local Variables"
        /// <summary>
        /// Source name written with each error this view logs, so log entries can be traced back to
        /// this view.
        /// </summary>
        private const string MODULENAME = "ProjectInfoPanelView.cs";
        /// <summary>
        /// Each view instance owns its own logger. Only the enlarge-link handler logs through it,
        /// catching every exception there so failures while opening the viewer stay inside the
        /// click event.
        /// </summary>
        private ErrorLogger errorLogger = new ErrorLogger();
        #endregion "Local Variables"

        #region "Load, Unload"
        /// <summary>
        /// Constructor
        /// </summary>
        public ProjectInfoPanelView(SuiteStatusBar suitestatusbar, IAddEditFormView currentform)
        {
            // Minimal overload: the ID and chart fields keep their defaults. currentID stays 0, so
            // EnableEditButtons treats the panel as an unsaved project and enables Delete only
            // while the owning form is dirty.
            InitializeComponent();

            this.suiteStatusBar = suitestatusbar;
            this.currentForm = currentform;
            infoPanelController = new ProjectInfoPanelController(suitestatusbar);
        }

        /// <summary>
        /// Constructor with Chart Number Parameter
        /// </summary>
        public ProjectInfoPanelView(SuiteStatusBar suitestatusbar, IAddEditFormView currentform, int chartnumber)
        {
            InitializeComponent();

            this.suiteStatusBar = suitestatusbar;
            this.currentForm = currentform;
            // The chart number goes only to the controller here; the view's own currentChartNumber
            // keeps its default until InitializePanel sets it.
            infoPanelController = new ProjectInfoPanelController(suitestatusbar, chartnumber);
        }

        /// <summary>
        /// Constructor with ID Parameter
        /// </summary>
        public ProjectInfoPanelView(int currentid, SuiteStatusBar suitestatusbar, IAddEditFormView currentform, int chartnumber)
        {
            InitializeComponent();

            // ID and chart number are stored on the view as well as passed to the controller, so
            // InitializeData loads by the same ID and the fallback titles use the same number.
            this.currentID = currentid;
            this.suiteStatusBar = suitestatusbar;
            this.currentForm = currentform;
            this.currentChartNumber = chartnumber;
            infoPanelController = new ProjectInfoPanelController(currentid, suitestatusbar, chartnumber);
        }

        /// <summary>
        /// Constructor with MDI Parent Parameter
        /// </summary>
        public ProjectInfoPanelView(SuiteStatusBar suitestatusbar, IAddEditFormView currentform, Form mdiparent)
        {
            InitializeComponent();

            this.suiteStatusBar = suitestatusbar;
            this.currentForm = currentform;
            // The MDI parent is kept so that the image viewer and picture editor forms opened from
            // this panel receive it.
            this.mdiParent = mdiparent;
            infoPanelController = new ProjectInfoPanelController(suitestatusbar, mdiparent);
        }

        /// <summary>
        /// Constructor with ID, Chart Number and current module parameters
        /// </summary>
        public ProjectInfoPanelView(int currentid, SuiteStatusBar suitestatusbar, IAddEditFormView currentform, int chartnumber, easyModule currentmodule)
        {
            InitializeComponent();

            this.currentID = currentid;
            this.suiteStatusBar = suitestatusbar;
            this.currentForm = currentform;
            // The one chart number fills both the chart index and the chart number fields;
            // InitializePanel later overwrites both with the values it is given.
            this.currentChartIndex = chartnumber;
            this.currentChartNumber = chartnumber;
            this.currentModule = currentmodule;
            // The module is used for the title fallback, the Add button, menu enabling and the
            // clean-up after a delete; each of those steps is skipped while it is null.
            infoPanelController = new ProjectInfoPanelController(currentid, suitestatusbar, chartnumber, currentmodule);
        }

        /// <summary>
        /// Constructor with ID, Chart Number, current module, MDI Parent, and Panel Tool Bar parameters
        /// </summary>
        public ProjectInfoPanelView(int currentid, SuiteStatusBar suitestatusbar, IAddEditFormView currentform, int chartnumber, easyModule currentmodule, Form mdiparent, Panel paneltoolbarpanel)
        {
            InitializeComponent();

            this.currentID = currentid;
            this.suiteStatusBar = suitestatusbar;
            this.currentForm = currentform;
            this.currentChartIndex = chartnumber;
            this.currentChartNumber = chartnumber;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.panelToolBarPanel = paneltoolbarpanel;
            // This overload also keeps the MDI parent and the toolbar panel, but it builds the
            // controller with the same four arguments as the previous overload, so the controller
            // does not receive the MDI parent.
            infoPanelController = new ProjectInfoPanelController(currentid, suitestatusbar, chartnumber, currentmodule);
        }
        #endregion "Load, Unload"

        #region "Methods"
        /// <summary>
        /// Initializes the panel
        /// </summary>
        public override void InitializePanel(int paneltoolbarheight, int currentchartindex, int currentchartnumber)
        {
            // The thread and variegated buttons are hidden before any layout, so the button layout
            // below only places Add, Edit and Delete.
            buttonShowThreads.Visible = false;
            buttonShowVariegated.Visible = false;

            // These three values must be stored before the layout calls. Those calls read
            // panelToolBarHeight for vertical offsets and currentChartNumber for default titles.
            panelToolBarHeight = paneltoolbarheight;
            currentChartIndex = currentchartindex;
            currentChartNumber = currentchartnumber;

            // Order matters. Data comes first so the title and picture can read the current row.
            // The picture step moves the enlarge link, whose bottom edge InitializeButtons and
            // SetButtonsBounds use as the top of the button panel. SetButtonsBounds(0)
            // right-aligns the buttons.
            InitializeData();
            InitializeChartInformation();
            InitializePicture();
            InitializeButtons();
            SetButtonsBounds(0);
            // Copies the first row into the view and the controller again after layout; it leaves
            // both unchanged when the loaded table is null or empty.
            InitializeCurrentDataRow();

            // The status bar is updated last, once the controller holds the row loaded above.
            if (infoPanelController != null)
                infoPanelController.SetStatusBar();
        }

        /// <summary>
        /// Initializes the chart information panel
        /// </summary>
        public override void InitializeChartInformation()
        {
            // The panel starts 2 pixels from the left and one margin below the toolbar. Its width
            // stops two margins short of the picture frame, and its height reaches one margin past
            // the bottom of the enlarge link, so it depends on where those controls sit when this
            // is called.
            panelChartInformation.Location = new System.Drawing.Point(2, panelToolBarHeight + heightMargin);
            panelChartInformation.Size = new System.Drawing.Size(panelDesignImage.Left - widthMargin * 2, linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height + heightMargin);

            // The title comes first because the rule line it places is the top reference for the
            // information data label.
            InitializeChartTitle();
            InitializeInformationLabel();
            InitializeInformationData();

            panelChartInformation.BringToFront();
        }

        /// <summary>
        /// Initializes the chart title
        /// </summary>
        public override void InitializeChartTitle()
        {
            // Projects is created only to read its field-name constants for indexing the data row,
            // and the reference is dropped at the end of the method.
            Projects systemusertable = new Projects();
            labelChartTitle.Visible = true;
            labelChartTitle.Location = new System.Drawing.Point(widthMargin, heightMargin);
            // The title spans from its left margin to one margin short of the picture frame and is
            // 23 pixels high.
            labelChartTitle.Size = new System.Drawing.Size((panelDesignImage.Left - labelChartTitle.Left) - widthMargin, 23);

            if (infoPanelController != null)
            {
                // With a row, the project name from the row becomes the title. Without one, the
                // module preference's default chart title plus the chart number is used, and chart
                // 0 is shown and stored as 1. If the controller, module or preferences are null,
                // the title text is left as it was.
                if (infoPanelController.currentDataRow != null)
                {
                    labelChartTitle.Text = infoPanelController.currentDataRow[systemusertable.FIELD_PROJECTNAME].ToString();
                }
                else
                {
                    if (currentChartNumber == 0)
                        currentChartNumber = 1;
                    if (currentModule != null)
                    {
                        if (currentModule.modulePreference != null)
                            labelChartTitle.Text = currentModule.modulePreference.Title_DefaultChart + " " + currentChartNumber;
                    }
                }
            }
            labelChartTitle.BringToFront();

            panelLine.Visible = true;
            // The 4-pixel rule line sits one margin under the title and shares the title's right
            // edge.
            panelLine.Location = new System.Drawing.Point(widthMargin, labelChartTitle.Top + labelChartTitle.Height + heightMargin);
            panelLine.Size = new System.Drawing.Size((panelDesignImage.Left - panelLine.Left) - widthMargin, 4);
            panelLine.BringToFront();

            systemusertable = null;
        }

        /// <summary>
        /// Initializes the chart information data
        /// </summary>
        public override void InitializeInformationData()
        {
            labelChartInformationData.Visible = true;
            // The data label starts one margin right of the titles label and one margin under the
            // rule line. It ends one margin short of the rule line's right end and runs down to
            // the bottom of the enlarge link.
            labelChartInformationData.Location = new System.Drawing.Point(labelChartInformationTitles.Left + labelChartInformationTitles.Width + widthMargin, panelLine.Top + panelLine.Height + heightMargin);
            labelChartInformationData.Size = new System.Drawing.Size(panelLine.Width - labelChartInformationData.Left - widthMargin, linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height - labelChartInformationData.Top);
            // SetChartInformationDataBounds then refreshes the title text and sets this label's
            // text to an empty string.
            SetChartInformationDataBounds();
        }

        /// <summary>
        /// Initializes the Picture View constructor with the stored picture
        /// </summary>
        public override void InitializePicture()
        {
            Projects systemusertable = new Projects();

            if (panelDesignImage != null)
            {
                panelDesignImage.Visible = true;
                // The frame is reset to 144 by 113 pixels at a temporary position; it is moved to
                // the right edge once the image is chosen.
                panelDesignImage.Location = new Point(633, panelToolBarHeight);
                panelDesignImage.Size = new Size(144, 113);
            }
            pictureBoxDesignImage.Visible = true;

            // The embedded image takes precedence over the file name. When neither field has text,
            // or there is no row or controller, the picture box keeps whatever image it already
            // had.
            if (infoPanelController != null)
            {
                if (infoPanelController.currentDataRow != null)
                {
                    if (((infoPanelController.currentDataRow[systemusertable.FIELD_PROJECTEMBEDDEDIMAGE].ToString() != ""))
                        || (infoPanelController.currentDataRow[systemusertable.FIELD_PROJECTIMAGEFILENAME].ToString() != ""))
                    {
                        /// CHECK EMBEDDED IMAGE
                        if (infoPanelController.currentDataRow[systemusertable.FIELD_PROJECTEMBEDDEDIMAGE].ToString() != "")
                        {
                            CommonFormFunctions commonformfunctions = new CommonFormFunctions();
                            // The embedded field holds the image as text, which GetDecodedImage
                            // turns back into an image.
                            pictureBoxDesignImage.Image = commonformfunctions.GetDecodedImage(infoPanelController.currentDataRow[systemusertable.FIELD_PROJECTEMBEDDEDIMAGE].ToString());
                            commonformfunctions = null;
                        }
                        else if (infoPanelController.currentDataRow[systemusertable.FIELD_PROJECTIMAGEFILENAME].ToString() != "")
                        {
                            /// CHECK FILENAME
                            if (infoPanelController.currentDataRow[systemusertable.FIELD_PROJECTIMAGEFILENAME].ToString().Trim() != "")
                            {
                                string filename = infoPanelController.currentDataRow[systemusertable.FIELD_PROJECTIMAGEFILENAME].ToString();
                                string currentprogramdirectory = "";

                                // A name starting with a slash is treated as relative to the
                                // program directory, which is prepended to it; any other name is
                                // passed to Image.FromFile as it stands.
                                if (filename.StartsWith("/"))
                                {
                                    currentprogramdirectory = infoPanelController.GetProgramDirectory();
                                }

                                // The loaded image is copied into a new Bitmap and then disposed.
                                // This releases the file, which Image.FromFile keeps open for as
                                // long as its image exists.
                                using (Image image = Image.FromFile(currentprogramdirectory + filename))
                                {
                                    pictureBoxDesignImage.Image = new Bitmap(image);
                                }
                            }
                            else
                                pictureBoxDesignImage.Image = null;
                        }
                        else
                            pictureBoxDesignImage.Image = null;
                    }
                }
            }

            if (pictureBoxDesignImage.Image != null)
            {
                // Only an image taller than the picture box is shrunk. It is first scaled to the
                // box height; if the resulting width would overflow the box, the height is scaled
                // to fit the width instead. Example with a 144 by 113 box: a 400 by 300 image
                // gives factor 113/300 and width 151, which exceeds 144, so the height becomes 300
                // × 144/400 = 108. A 200 by 300 image gives width 75, so the box width becomes 75.
                if (pictureBoxDesignImage.Image.Height > pictureBoxDesignImage.Height)
                {
                    decimal old = Convert.ToDecimal(pictureBoxDesignImage.Height);
                    decimal fromold = Convert.ToDecimal(pictureBoxDesignImage.Image.Height);
                    decimal convertfactor = old / fromold;

                    // Convert.ToInt32 on a decimal rounds to the nearest integer, with halves
                    // going to the even neighbour, rather than truncating.
                    int convertwidth = Convert.ToInt32(Convert.ToDecimal(pictureBoxDesignImage.Image.Width) * convertfactor);
                    if (convertwidth > pictureBoxDesignImage.Width)
                    {
                        //Convert the height to the older height
                        decimal widthold = Convert.ToDecimal(pictureBoxDesignImage.Width);
                        decimal widthfromold = Convert.ToDecimal(pictureBoxDesignImage.Image.Width);
                        decimal widthnew = widthold / widthfromold;

                        pictureBoxDesignImage.Height = Convert.ToInt32(Convert.ToDecimal(pictureBoxDesignImage.Image.Height) * widthnew);
                    }
                    else
                        pictureBoxDesignImage.Width = Convert.ToInt32(Convert.ToDecimal(pictureBoxDesignImage.Image.Width) * convertfactor);
                }
            }

            if (panelDesignImage != null)
            {
                // The enlarge link is enabled only while an image is shown.
                if (pictureBoxDesignImage.Image == null)
                {
                    linkLabelEnlargePicture.Enabled = false;
                }
                else
                {
                    linkLabelEnlargePicture.Enabled = true;
                }

                // The frame moves to the right edge, two margins in from it and four margins below
                // the toolbar. The picture box is centred in the frame and the link is centred
                // under it. With a panel width of 800 and a margin of 4, the frame's left edge is
                // 800 - 144 - 8 = 648.
                panelDesignImage.Location = new Point(this.Width - panelDesignImage.Width - (widthMargin * 2), panelToolBarHeight + (heightMargin * 4));
                pictureBoxDesignImage.Left = (panelDesignImage.Width - pictureBoxDesignImage.Width) / 2;
                pictureBoxDesignImage.Top = (panelDesignImage.Height - pictureBoxDesignImage.Height) / 2;
                linkLabelEnlargePicture.Top = panelDesignImage.Top + panelDesignImage.Height + heightMargin;
                linkLabelEnlargePicture.Left = ((panelDesignImage.Width - linkLabelEnlargePicture.Width) / 2) + panelDesignImage.Left;

                // Brought to front in this order so the picture box draws over its frame and the
                // link stays on top.
                panelDesignImage.BringToFront();
                pictureBoxDesignImage.BringToFront();
                linkLabelEnlargePicture.BringToFront();
                panelDesignImage.Refresh();
            }

            // SetPictureBounds then recomputes the frame height from the chart information panel.
            // When the picture box is visible, it also sizes the box to the whole frame at the
            // frame's top-left corner.
            SetPictureBounds();

            systemusertable = null;
        }

        /// <summary>
        /// Initializes the Picture View constructor with the specified picture
        /// </summary>
        public override void InitializePicture(System.Drawing.Image image)
        {
            // Same layout as the parameterless overload, but the caller's image is what ends up
            // shown. It replaces the decoded embedded image, and only when the row's
            // embedded-image field has text; with no row, or an empty field, the box keeps its
            // current image.
            Projects systemusertable = new Projects();

            if (panelDesignImage != null)
            {
                panelDesignImage.Visible = true;
                panelDesignImage.Location = new Point(633, panelToolBarHeight);
                panelDesignImage.Size = new Size(144, 113);
            }
            pictureBoxDesignImage.Visible = true;

            if (infoPanelController != null)
            {
                if (infoPanelController.currentDataRow != null)
                {
                    if (infoPanelController.currentDataRow[systemusertable.FIELD_PROJECTEMBEDDEDIMAGE].ToString() != "")
                    {
                        if (infoPanelController.currentDataRow[systemusertable.FIELD_PROJECTEMBEDDEDIMAGE].ToString() != "")
                        {
                            CommonFormFunctions commonformfunctions = new CommonFormFunctions();
                            pictureBoxDesignImage.Image = commonformfunctions.GetDecodedImage(infoPanelController.currentDataRow[systemusertable.FIELD_PROJECTEMBEDDEDIMAGE].ToString());

                            pictureBoxDesignImage.Image = image;
                            commonformfunctions = null;
                        }
                        else
                        {
                            pictureBoxDesignImage.Image = null;
                        }
                    }
                }
            }

            if (pictureBoxDesignImage.Image != null)
            {
                if (pictureBoxDesignImage.Image.Height > pictureBoxDesignImage.Height)
                {
                    decimal old = Convert.ToDecimal(pictureBoxDesignImage.Height);
                    decimal fromold = Convert.ToDecimal(pictureBoxDesignImage.Image.Height);
                    decimal convertfactor = old / fromold;

                    int convertwidth = Convert.ToInt32(Convert.ToDecimal(pictureBoxDesignImage.Image.Width) * convertfactor);
                    if (convertwidth > pictureBoxDesignImage.Width)
                    {
                        //Convert the height to the older height
                        decimal widthold = Convert.ToDecimal(pictureBoxDesignImage.Width);
                        decimal widthfromold = Convert.ToDecimal(pictureBoxDesignImage.Image.Width);
                        decimal widthnew = widthold / widthfromold;

                        pictureBoxDesignImage.Height = Convert.ToInt32(Convert.ToDecimal(pictureBoxDesignImage.Image.Height) * widthnew);
                    }
                    else
                        pictureBoxDesignImage.Width = Convert.ToInt32(Convert.ToDecimal(pictureBoxDesignImage.Image.Width) * convertfactor);
                }
            }

            if (panelDesignImage != null)
            {
                // Unlike the parameterless overload, this one neither repositions the enlarge link
                // nor changes its enabled state here; SetPictureBounds below does both.
                panelDesignImage.Location = new Point(this.Width - panelDesignImage.Width - (widthMargin * 2), panelToolBarHeight + (heightMargin * 4));
                pictureBoxDesignImage.Left = (panelDesignImage.Width - pictureBoxDesignImage.Width) / 2;
                pictureBoxDesignImage.Top = (panelDesignImage.Height - pictureBoxDesignImage.Height) / 2;

                panelDesignImage.BringToFront();
                pictureBoxDesignImage.BringToFront();
                panelDesignImage.Refresh();
            }

            SetPictureBounds();

            systemusertable = null;
        }

        /// <summary>
        /// Initializes the datagrid filtering panel
        /// </summary>
        public override void InitializeFilters()
        {
            // The filter panel is placed where the buttons go, but with zero width and hidden, so
            // it takes no space next to the buttons.
            panelFilteringObjects.Location = new System.Drawing.Point(2, linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height + heightMargin);
            panelFilteringObjects.Size = new System.Drawing.Size(0, 40);

            panelFilteringObjects.Visible = false;
        }

        /// <summary>
        /// Initialize buttons on the button panel
        /// </summary>
        public override void InitializeButtons()
        {
            // The buttons panel sits one margin under the enlarge link and spans the client width
            // less two margins. Delete, Edit and Add are placed right to left, one margin apart;
            // SetButtonsBounds later repositions them.
            panelButtons.Location = new System.Drawing.Point(2, linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height + heightMargin);
            panelButtons.Size = new System.Drawing.Size(this.ClientSize.Width - widthMargin * 2, 40);

            buttonDelete.Location = new System.Drawing.Point(panelButtons.Width - widthMargin * 2 - buttonDelete.Width, heightMargin);
            buttonEdit.Location = new System.Drawing.Point(buttonDelete.Left - widthMargin - buttonEdit.Width, heightMargin);
            buttonAdd.Location = new System.Drawing.Point(buttonEdit.Left - widthMargin - buttonAdd.Width, heightMargin);

            buttonAdd.Visible = true;
            buttonEdit.Visible = true;
            buttonDelete.Visible = true;
            // Edit opens the picture editor in buttonEdit_Click, so its caption reads Edit Image.
            buttonEdit.Text = "Edit Image";

            EnableEditButtons();

            panelButtons.BringToFront();
        }

        /// <summary>
        /// Initiailize headings above the datagrid
        /// </summary>
        public override void InitializeGroupHeadings()
        {
            // Column headings are hidden, but ResizePanel still derives the panel height from this
            // panel's top and height.
            panelGroupColumnHeadings.Visible = false;
        }

        /// <summary>
        /// Initializes the controller's current data row
        /// </summary>
        public override void InitializeCurrentDataRow()
        {
            if (currentDataTable != null)
            {
                if (currentDataTable.Rows.Count > 0)
                {
                    // Only the first row is used; InitializeData fills the table by loading a
                    // single project ID.
                    currentDataRow = currentDataTable.Rows[0];
                    /// Initialize the current data row in the Info Panel Controller
                    if (infoPanelController != null)
                    {
                        // The controller gets the same table and row objects, so later reads of
                        // infoPanelController.currentDataRow in this view see this row.
                        infoPanelController.currentDataTable = currentDataTable;
                        infoPanelController.currentDataRow = currentDataTable.Rows[0];
                    }
                }
            }
        }

        /// <summary>
        /// Initializes the controller's current data row
        /// </summary>
        public override void InitializeCurrentDataRow(string defaultName)
        {
            if (currentDataTable != null)
            {
                // When the table is empty, a project is added to the loaded table with the given
                // default name and blank image, description and file name, so Rows[0] below is
                // that project.
                if (currentDataTable.Rows.Count == 0)
                {
                    Projects theoccupationstable = new Projects();
                    int intObsessionID = 0;
                    string strDescription = "";
                    string strEmbeddedImageFile = "";
                    string strImageFilename = "";

                    theoccupationstable.Add(currentDataTable, defaultName, strEmbeddedImageFile, intObsessionID, strDescription, strImageFilename);
                    theoccupationstable = null;
                }

                // Unlike the parameterless overload, only the view's row is set and the
                // controller's row is not updated; InitializeCurrentID then runs with this row in
                // place.
                currentDataRow = currentDataTable.Rows[0];
                InitializeCurrentID();
            }
        }

        /// <summary>
        /// Displays data for the view
        /// </summary>
        public override void InitializeData()
        {
            Projects systemusertable = new Projects();
            // Loads the project rows for currentID; whatever Load returns for that ID, including
            // an ID of 0, decides whether any row becomes current.
            currentDataTable = systemusertable.Load(currentID);

            InitializeCurrentDataRow();
        }
        #endregion "Methods"

        #region "Event Handling"
        /// <summary>
        /// Opens the Add New window
        /// </summary>
        public override void buttonAdd_Click(System.Object sender, System.EventArgs e)
        {
            // Adding is delegated to the module's File New handler; without a module the click
            // does nothing.
            if (currentModule != null)
            {
                currentModule.menuItemFileNew_Click(sender, e);
            }
        }

        /// <summary>
        /// Shows the project's picture (its embedded image, else its file) in the image viewer.
        /// </summary>
        public override void linkLabelEnlargePicture_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The file name and embedded image are read from the owning form's labels, not
                // from the data row. The viewer therefore shows what the form currently holds,
                // including an unsaved Edit Image change. Nothing opens when the form or either
                // label is missing, or both texts are empty.
                if ((currentForm != null) && (currentForm.labelImageFileName != null) && (currentForm.labelEmbeddedImage != null))
                {
                    if ((currentForm.labelEmbeddedImage.Text != "") || (currentForm.labelImageFileName.Text != ""))
                    {
                        ImageViewerForm imageViewerForm = new ImageViewerForm(currentForm.labelImageFileName.Text, currentForm.labelEmbeddedImage.Text, mdiParent, currentModule);
                        // Show is modeless, so each click can open another viewer.
                        imageViewerForm.Show();
                    }
                }
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "linkLabelEnlargePicture_LinkClicked()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Opens the Edit window to allow the user to edit data in the datagrid
        /// </summary>
        public override void buttonEdit_Click(System.Object sender, System.EventArgs e)
        {
            if (currentForm != null)
            {
                if ((currentForm.labelImageFileName != null) && (currentForm.labelEmbeddedImage != null))
                {
                    // The picture editor opens modally with this panel as its owner and is
                    // disposed when the using block ends; nothing changes unless it closes with
                    // OK.
                    using (pictureForm = new PictureForm(currentForm.labelImageFileName.Text, currentForm.labelEmbeddedImage.Text, mdiParent, currentModule))
                    {
                        if (pictureForm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                        {
                            /// Copy the necessary edited labels
                            string strTitle = labelChartTitle.Text;
                            // The new file name comes from the editor's text box and the embedded
                            // image from its label; the current title is passed to EditPicture
                            // with them.
                            string imageFileName = pictureForm.textBoxFileName.Text;
                            string strEmbeddedImage = pictureForm.labelEmbeddedImage.Text;
                            Image image = null;

                            // EditPicture returns the image to display; without a controller the
                            // image stays null, and the picture is cleared below.
                            if (infoPanelController != null)
                            {
                                /// Edit the information on the group label's panel
                                image = infoPanelController.EditPicture(strTitle, imageFileName, strEmbeddedImage);
                            }

                            // The form's labels are updated so the enlarge link and any later edit
                            // start from the new values.
                            currentForm.labelImageFileName.Text = imageFileName;
                            currentForm.labelEmbeddedImage.Text = strEmbeddedImage;

                            // Refreshes the title, shows the returned image and re-lays out the
                            // frame. The panel and form are then marked dirty before
                            // EnableEditButtons runs, which lets Delete become enabled for an
                            // unsaved project.
                            SetChartInformationDataBounds(image);
                            SetDirtyFlags(true);
                            if (currentForm != null)
                                currentForm.EnableMenuItems();
                            EnableEditButtons();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the Delete message to allow the user to delete a data
        /// from the datagrid
        /// </summary>
        public override void buttonDelete_Click(System.Object sender, System.EventArgs e)
        {
            CommonFormFunctions formfunctions = new CommonFormFunctions();
            // This fallback prompt is used only when there is no owning form; otherwise the form
            // supplies the message.
            string doPromptMessage = "Are you sure you want to delete this project from this category?";

            if (currentForm != null)
                doPromptMessage = currentForm.GetDeleteMessage();

            string doPromptTitle = "Confirm Delete";
            // No owner window is passed to MsgBox, and only Yes goes on to delete.
            DialogResult result = formfunctions.MsgBox(null, doPromptMessage, doPromptTitle, MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                if (infoPanelController != null)
                {
                    // The row to delete is the data grid's current row when a grid is attached;
                    // otherwise it is the row the controller already holds. The controller's ID is
                    // synced with this view's before Delete runs.
                    if (currentDatagridView != null)
                        infoPanelController.currentDataRow = currentDatagridView.CurrentDataRow;
                    infoPanelController.currentID = currentID;
                    bool isDeleted = infoPanelController.Delete();

                    if (isDeleted)
                    {
                        // SetChartInformationDataBounds recomputes the title from whatever row the
                        // controller now holds and writes it to the parent's caption, which the
                        // next line then clears.
                        SetChartInformationData();
                        SetChartInformationDataBounds();
                        this.Parent.Text = "";

                        if (currentForm != null)
                            currentForm.EnableMenuItems();
                        EnableEditButtons();

                        // Module clean-up runs in this order: close the current chart, remove this
                        // project ID under the PROJECT key from the available panel, then reload
                        // projects in the charts still open.
                        if (currentModule != null)
                        {
                            currentModule.CloseCurrentChart(true, true);
                            currentModule.DeleteFromAvailablePanel("PROJECT", currentID);
                            currentModule.ReloadProjectsInOpenCharts();
                        }
                    }
                }
            }
            formfunctions = null;
        }

        /// <summary>
        /// Resizes the ProjectInfoPanelView panel
        /// </summary>
        public override void ResizePanel(int chartWidth, int top)
        {
            // A change of top only moves the panel. The full re-layout runs only when the width
            // changes, so a call with the same width and a new top is cheap.
            if (this.Top != top)
                this.Top = top;
            if (this.Width != chartWidth)
            {
                this.Width = chartWidth;

                // Picture bounds come first. SetChartInformationBounds sizes the rule line from
                // the frame's new left edge, and the button and filter panels are placed under the
                // enlarge link that SetPictureBounds moves.
                SetPictureBounds();
                SetChartInformationBounds();
                SetSwatchBounds();
                SetButtonsBounds(0);
                SetFiltersBounds();

                // The height ends two margins below the hidden column-headings panel, which
                // nothing in this view repositions.
                this.Height = panelGroupColumnHeadings.Top + panelGroupColumnHeadings.Height + heightMargin + heightMargin;

                panelChartInformation.BringToFront();
                panelDesignImage.BringToFront();
                panelButtons.BringToFront();
                panelGroupColumnHeadings.BringToFront();
            }
        }

        /// <summary>
        /// Resizes the ProjectInfoPanelView panel
        /// </summary>
        public override void ResizePanel(int chartWidth, int top, int spacerLeft)
        {
            // Delegates to the two-argument overload.
            ResizePanel(chartWidth, top);
        }
        #endregion "Event Handling"

        #region "Form Handling"
        /// <summary>
        /// This sets the picture panel bounds
        /// </summary>
        public override void SetPictureBounds()
        {
            if (panelDesignImage != null)
            {
                if (pictureBoxDesignImage.Image == null)
                {
                    linkLabelEnlargePicture.Enabled = false;
                }
                else
                {
                    linkLabelEnlargePicture.Enabled = true;
                }

                // The frame's height is chosen so that the frame, a margin, the enlarge link and
                // another margin fit within the chart information panel's height, measured from
                // the frame's top. Example: info panel 120 high, frame top 30, margin 4 and link
                // 13 high give 120 - 30 - 4 - 13 - 4 = 69.
                panelDesignImage.Height = panelChartInformation.Height - panelDesignImage.Top - heightMargin - linkLabelEnlargePicture.Height - heightMargin;
                linkLabelEnlargePicture.Top = panelDesignImage.Top + panelDesignImage.Height + heightMargin;
                linkLabelEnlargePicture.Left = ((panelDesignImage.Width - linkLabelEnlargePicture.Width) / 2) + panelDesignImage.Left;
                linkLabelEnlargePicture.BringToFront();
            }

            if (pictureBoxDesignImage != null)
            {
                if (pictureBoxDesignImage.Visible)
                {
                    if (panelDesignImage != null)
                    {
                        // Here the frame is one margin from the right edge, whereas
                        // InitializePicture leaves two. The picture box is resized to fill the
                        // frame, so its centred Left is 0, and its location is then pinned to the
                        // frame's origin.
                        panelDesignImage.Left = this.Width - panelDesignImage.Width - widthMargin;
                        pictureBoxDesignImage.Size = new Size(panelDesignImage.Width, panelDesignImage.Height);
                        pictureBoxDesignImage.Left = (panelDesignImage.Width - pictureBoxDesignImage.Width) / 2;
                        pictureBoxDesignImage.Location = new Point(0, 0);

                        linkLabelEnlargePicture.Top = panelDesignImage.Top + panelDesignImage.Height + heightMargin;
                        linkLabelEnlargePicture.Left = ((panelDesignImage.Width - linkLabelEnlargePicture.Width) / 2) + panelDesignImage.Left;
                        linkLabelEnlargePicture.BringToFront();

                        linkLabelEnlargePicture.Refresh();
                        panelDesignImage.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// This sets the chart information panel bounds
        /// </summary>
        public override void SetChartInformationBounds()
        {
            // Title width follows the whole panel width. The rule line still ends one margin short
            // of the picture frame, so SetPictureBounds must have placed the frame first.
            labelChartTitle.Size = new System.Drawing.Size(this.Width - heightMargin * 2, 23);
            labelChartTitle.BringToFront();
            panelLine.Size = new System.Drawing.Size((panelDesignImage.Left - panelLine.Left) - widthMargin, 4);
            panelChartInformation.Width = this.Width;
        }

        /// <summary>
        /// This sets the chart information data bounds
        /// </summary>
        public override void SetChartInformationDataBounds()
        {
            string labelInformationData = "";
            string strTitle = "";

            // Title precedence: the project name from the controller's row; if there is no row or
            // the name is empty, the owning form's name box when it has text; otherwise Project
            // plus the chart number. Example: no row, chart 3 and an empty name box give Project
            // 3.
            if (infoPanelController.currentDataRow == null)
            {
                strTitle = "Project " + currentChartNumber;
                if (currentForm != null)
                {
                    if (currentForm.textBoxName != null)
                    {
                        if (currentForm.textBoxName.Text != "")
                        {
                            strTitle = currentForm.textBoxName.Text;
                        }
                    }
                }
            }
            else
            {
                Projects temptable = new Projects();
                if (infoPanelController != null)
                    strTitle = infoPanelController.currentDataRow[temptable.FIELD_PROJECTNAME].ToString();
                temptable = null;
                if (strTitle == "")
                {
                    strTitle = "Project " + currentChartNumber;
                    if (currentForm != null)
                    {
                        if (currentForm.textBoxName != null)
                        {
                            if (currentForm.textBoxName.Text != "")
                            {
                                strTitle = currentForm.textBoxName.Text;
                            }
                        }
                    }
                }
            }

            // The same title goes to the title label, to this panel's Text, and to its parent's
            // Text when there is a parent.
            labelChartTitle.Text = strTitle;
            this.Text = strTitle;
            if (this.Parent != null)
                this.Parent.Text = strTitle;
            // The information data label receives an empty string.
            labelChartInformationData.Text = labelInformationData;

            labelChartTitle.BringToFront();
            labelChartInformationData.BringToFront();

            // The status bar refresh is skipped when there is no controller.
            if (infoPanelController != null)
                infoPanelController.SetStatusBar();
        }

        /// <summary>
        /// This sets the chart information data bounds
        /// </summary>
        public override void SetChartInformationDataBounds(System.Drawing.Image image)
        {
            // The title is refreshed first. Then the given image, which may be null to clear the
            // picture, is shown, and the frame is laid out again around it.
            SetChartInformationDataBounds();
            pictureBoxDesignImage.Image = image;
            SetPictureBounds();
        }

        /// <summary>
        /// This sets the filters panel bounds
        /// </summary>
        public override void SetFiltersBounds()
        {
            // The filter panel stays aligned under the enlarge link but is hidden, zero-width and
            // behind other controls.
            panelFilteringObjects.Top = linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height + heightMargin;
            panelFilteringObjects.Width = 0;
            panelFilteringObjects.SendToBack();
            panelFilteringObjects.Visible = false;
        }

        /// <summary>
        /// This sets the buttons panel bounds
        /// </summary>
        public override void SetButtonsBounds(int intLeft)
        {
            // The button panel's top is one margin under the enlarge link, and its width is the
            // panel width less one margin.
            panelButtons.Top = linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height + heightMargin;
            panelButtons.Width = this.Width - (widthMargin);

            if (buttonDelete != null)
            {
                // Buttons are placed only while Delete is visible, and intLeft selects the layout.
                // With 0, Delete sits one margin from the button panel's right edge; with 1, two
                // margins in; any other value is the x position where Add starts, laying out left
                // to right. Example with a 796-pixel button panel, margin 4 and 75-pixel buttons:
                // 0 puts Delete at 717, Edit at 638 and Add at 559.
                if (buttonDelete.Visible)
                {
                    if (intLeft == 0)
                    {
                        intLeft = panelButtons.Width - widthMargin - buttonDelete.Width;
                        // All three buttons sit 8 pixels from the top of the button panel in every
                        // layout.
                        buttonDelete.Location = new System.Drawing.Point(intLeft, 8);
                        intLeft = intLeft - widthMargin - buttonEdit.Width;
                        buttonEdit.Location = new System.Drawing.Point(intLeft, 8);
                        intLeft = intLeft - widthMargin - buttonAdd.Width;
                        buttonAdd.Location = new System.Drawing.Point(intLeft, 8);
                    }
                    else if (intLeft == 1)
                    {
                        /// Right align, but not as goofy looking as the value zero
                        intLeft = panelButtons.Width - (widthMargin * 2) - buttonDelete.Width;
                        buttonDelete.Location = new System.Drawing.Point(intLeft, 8);
                        intLeft = intLeft - widthMargin - buttonEdit.Width;
                        buttonEdit.Location = new System.Drawing.Point(intLeft, 8);
                        intLeft = intLeft - widthMargin - buttonAdd.Width;
                        buttonAdd.Location = new System.Drawing.Point(intLeft, 8);
                    }
                    else
                    {
                        buttonAdd.Location = new System.Drawing.Point(intLeft, 8);
                        intLeft = intLeft + buttonAdd.Width + widthMargin;
                        buttonEdit.Location = new System.Drawing.Point(intLeft, 8);
                        intLeft = intLeft + buttonEdit.Width + widthMargin;
                        buttonDelete.Location = new System.Drawing.Point(intLeft, 8);
                    }
                }
            }

            panelButtons.BringToFront();
        }

        /// <summary>
        /// Enable buttons
        /// </summary>
        public override void EnableButtons()
        {
            EnableEditButtons();
            /// Set the threads buttons
            enableThreadButtons();
        }

        /// <summary>
        /// Enables Edit buttons (Edit, Delete);
        /// </summary>
        public override void EnableEditButtons()
        {
            // Add and Edit are always enabled. Delete is enabled for a saved project (non-zero
            // ID); for an unsaved one (ID 0), only while the owning form is dirty, and never when
            // there is no form.
            buttonAdd.Enabled = true;
            buttonEdit.Enabled = true;
            if (currentID == 0)
            {
                if (currentForm != null)
                {
                    if (currentForm.IsDirty)
                    {
                        buttonDelete.Enabled = true;
                    }
                    else
                    {
                        buttonDelete.Enabled = false;
                    }
                }
                else
                    buttonDelete.Enabled = false;
            }
            else
                buttonDelete.Enabled = true;

            // Refresh repaints the panel so the new enabled states show at once.
            this.Refresh();
        }

        /// <summary>
        /// Saves the project
        /// </summary>
        public override bool Save()
        {
            bool blnIsSaved = true;
            return blnIsSaved;
        }
        #endregion "Form Handling"

        #region "Miscellaneous Methods"
        /// <summary>
        /// Sets the status bar
        /// </summary>
        public override void SetStatusBar(string title)
        {
            // The word Project is appended after a space, so a title of Garden shows Garden
            // Project in the status bar's parent panel; without a status bar nothing happens.
            string strType = title + " Project";
            if (suiteStatusBar != null)
                suiteStatusBar.UpdateCurrentParentPanel(strType);
        }

        /// <summary>
        /// Enables the Tool menus
        /// </summary>
        public override void EnableMenuItems_Tools()
        {
            // System-table menu items are set first, then this fixed set is passed to the module.
            // The category, import and export managers and the three search items are on;
            // import/export, edit, preferences, backup, restore, month edit, custom field and sort
            // are off. The flags are positional, so their order must match the module's parameter
            // list.
            EnableMenuItems_Tools_SystemTables();

            bool blnCategoryManager = true;
            bool blnImportManager = true;
            bool blnExportManager = true;
            bool blnSearchManagerQuery = true;
            bool blnSearchManagerOr = true;
            bool blnSearchManagerAnd = true;
            bool blnImportExportManager = false;
            bool blnEditManager = false;
            bool blnPreferences = false;

            bool blnBackupManager = false;
            bool blnRestoreManager = false;
            bool blnMonthEditManager = false;
            bool blnCustomFieldManager = false;
            bool blnSortMenuItem = false;

            if (currentModule != null)
                currentModule.EnableMenuItems_Tools(blnCategoryManager, blnImportManager, blnExportManager, blnSearchManagerQuery, blnSearchManagerOr, blnSearchManagerAnd,
                    blnImportExportManager, blnEditManager, blnPreferences, blnBackupManager, blnRestoreManager, blnMonthEditManager, blnCustomFieldManager, blnSortMenuItem);
        }

        /// <summary>
        /// Set the dirty flag for the project
        /// </summary>
        public override void SetDirtyFlags(bool isdirty)
        {
            // Both this panel and the owning form are marked dirty; the form's flag is what
            // EnableEditButtons checks for an unsaved project.
            this.IsDirty = true;
            if (this.currentForm != null)
                this.currentForm.IsDirty = true;
        }
        #endregion "Miscellaneous Methods"
    }
}
