/*
 * Lays out and fills the information panel for one design chart. It shows a title with a rule
 * beneath it, a column of captions beside a column of values from the current data row, a square
 * picture area at the right with an enlarge link, Add/Edit/Delete buttons, and a heading strip for
 * the Source and Match columns sized from the linked datagrid's spacer column. The constructors
 * store the status bar, datagrid, module and, in the longer forms, the MDI parent, chart view
 * number and toolbar panel, and build a controller from the same objects. The Initialize methods
 * give the first positions, and ResizePanel reflows through the Set*Bounds methods when the width
 * changes. Positions chain: the picture panel's Left sets the information width, the enlarge
 * link's bottom sets the filter and button tops, the buttons set the heading strip's top, and that
 * strip sets the panel height.
 */
namespace QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using QuanoLix.easySuite;
    using QuanoLix.easySuite.Controllers.CommonFunctions;
    using QuanoLix.easySuite.Controllers.Logger;
    using QuanoLix.easySuite.easyModules.easyThreads;
    using QuanoLix.easySuite.easyModules.easyThreads.Controllers.InfoPanelController;
    using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
    using QuanoLix.easySuite.easyModules.easyThreads.Views.AddEditItemView;
    using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
    using QuanoLix.easySuite.Views.StatusBarView;

    /// <summary>
    /// DesignChartInfoPanelView.cs
    /// </summary>
    public class DesignChartInfoPanelView : IInfoPanelView
    {
        #region Class Constants

        private const string MODULENAME = "DesignChartInfoPanelView.cs";

        #endregion

        #region Class Variables

        /// <summary>
        /// Each panel instance creates its own logger.
        /// </summary>
        private ErrorLogger errorLogger = new ErrorLogger();

        #endregion

        #region Class Constructors

        /// <summary>
        /// Public class constructor
        /// </summary>
        public DesignChartInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule)
            : base()
        {
            // Controls are built first so every later step finds them in place; the controller
            // gets the same status bar, datagrid and module objects the view keeps.
            this.InitializeComponent();
            this.suiteStatusBar = suitestatusbar;
            this.currentDatagridView = currentdatagrid;
            this.currentModule = currentmodule;
            this.infoPanelController = new DesignChartInfoPanelController(suitestatusbar, currentdatagrid, currentmodule);
        }

        /// <summary>
        /// Public class constructor
        /// </summary>
        public DesignChartInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, Form mdiparent, easyModule currentmodule)
            : base()
        {
            // The MDI parent is kept because buttonAdd_Click uses it as the owner of the Add
            // dialog, and both dialogs receive it as an argument.
            this.InitializeComponent();
            this.suiteStatusBar = suitestatusbar;
            this.currentDatagridView = currentdatagrid;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.infoPanelController = new DesignChartInfoPanelController(suitestatusbar, currentdatagrid, mdiparent, currentmodule);
        }

        /// <summary>
        /// Public class constructor
        /// </summary>
        public DesignChartInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, Form mdiparent, easyModule currentmodule, int currentchartviewnumber, System.Windows.Forms.Panel parenttoolbarpanel)
            : base()
        {
            // The chart view number is appended to the default title whenever a row has no name,
            // and the toolbar panel lets ResizePanel keep this panel's Top equal to that panel's
            // height.
            this.InitializeComponent();
            this.suiteStatusBar = suitestatusbar;
            this.currentDatagridView = currentdatagrid;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.currentChartViewNumber = currentchartviewnumber;
            this.parentToolBarPanel = parenttoolbarpanel;
            this.infoPanelController = new DesignChartInfoPanelController(suitestatusbar, currentdatagrid, mdiparent, currentmodule, currentchartviewnumber);
        }

        #endregion

        #region Interface Functions

        /// <summary>
        /// Initializes settings for the infopanel
        /// </summary>
        public override void InitializePanel(int paneltoolbarheight, int currentchartindex, int currentchartnumber)
        {
            // The thread and variegated buttons are hidden in this panel whatever their designer
            // state.
            this.buttonShowThreads.Visible = false;
            this.buttonShowVariegated.Visible = false;
            // The toolbar height is the vertical offset used by InitializeChartInformation and
            // InitializePicture; the chart number given here replaces any number set by the
            // constructor.
            this.panelToolBarHeight = paneltoolbarheight;
            this.currentChartIndex = currentchartindex;
            this.currentChartViewNumber = currentchartnumber;
            // The other InitializePanel overload runs only after the three fields are stored, so
            // it sees the new values.
            this.InitializePanel();
        }

        /// <summary>
        /// Initializes labels and data displayed for the information panel display.
        /// Sets bounds of panel controls.
        /// </summary>
        public override void InitializeChartInformation()
        {
            // The block starts just below the toolbar. Its width stops two margins short of the
            // picture panel, and its height reaches the bottom of the enlarge link, so both must
            // already be placed. With the picture panel's Left at 600 and a 5-pixel margin, the
            // width is 590.
            this.panelChartInformation.Location = new Point(2, this.panelToolBarHeight + this.heightMargin);
            this.panelChartInformation.Size = new Size(this.panelDesignImage.Left - this.widthMargin * 2, this.linkLabelEnlargePicture.Top + this.linkLabelEnlargePicture.Height);

            // Initialize chart title
            this.InitializeChartTitle();

            // Initialize chart information Labels
            this.InitializeInformationLabel();

            // Initialize chart information Data
            this.InitializeInformationData();
            // Title, captions and values are built in that order because the captions sit under
            // the rule laid out with the title, and the values sit to the right of the captions.
            this.panelChartInformation.BringToFront();
        }

        /// <summary>
        /// Initializes the chart title.
        /// </summary>
        public override void InitializeChartTitle()
        {
            // The DesignCharts instance is used only for its field-name members that index the
            // data row.
            DesignCharts designCharts = new DesignCharts();

            // Initialize Design Title Label
            this.labelChartTitle.Visible = true;
            // The title fills the width from the left margin to one margin short of the picture
            // panel, at a fixed height of 23.
            this.labelChartTitle.Location = new Point(widthMargin, heightMargin);
            this.labelChartTitle.Size = new Size(this.panelDesignImage.Left - this.labelChartTitle.Left - widthMargin, 23);

            // A row's name field wins. Without a row, the default chart title from the preferences
            // is joined to the view number, so a preference title of "Chart" and view number 2
            // give "Chart 2". With no module or preferences, the text stays as it was.
            if (currentDataRow != null)
            {
                this.labelChartTitle.Text = this.currentDataRow[designCharts.FIELD_DESIGNCHARTNAME].ToString();
            }
            else
            {
                if (this.currentModule != null)
                {
                    if (this.currentModule.modulePreference != null)
                    {
                        // Specify the Title_DefaultThreadChart for Blended Chart title.
                        this.labelChartTitle.Text = this.currentModule.modulePreference.Title_DefaultThreadChart + " " + this.currentChartViewNumber;
                    }
                }
            }
            this.labelChartTitle.BringToFront();

            // Initialize line under the Design Title Label
            this.panelLine.Visible = true;
            // The rule is a 4-pixel panel one margin below the title, with the same right edge as
            // the title.
            this.panelLine.Location = new Point(widthMargin, this.labelChartTitle.Top + this.labelChartTitle.Height + this.heightMargin);
            this.panelLine.Size = new Size(this.panelDesignImage.Left - this.panelLine.Left - widthMargin, 4);
            this.panelLine.BringToFront();

            designCharts = null;
        }

        /// <summary>
        /// Initializes the information label titles
        /// </summary>
        public override void InitializeInformationLabel()
        {
            string chartinformation = "";

            // The captions column has a fixed width of 140 less one margin and runs from just
            // under the rule down to one margin above the bottom of the enlarge link.
            this.labelChartInformationTitles.Visible = true;
            this.labelChartInformationTitles.Location = new Point(widthMargin, this.panelLine.Top + this.panelLine.Height + this.heightMargin);
            this.labelChartInformationTitles.Size = new Size(140 - widthMargin, this.linkLabelEnlargePicture.Top + this.linkLabelEnlargePicture.Height - this.labelChartInformationTitles.Top - this.heightMargin);

            chartinformation = "Design Set Name:  " + Environment.NewLine;
            chartinformation = chartinformation + "Designed By:  " + Environment.NewLine;
            chartinformation = chartinformation + "Company:  " + Environment.NewLine;
            chartinformation = chartinformation + "Copyright:  " + Environment.NewLine;
            chartinformation = chartinformation + "Notes:  ";

            this.labelChartInformationTitles.Text = chartinformation;
            this.labelChartInformationTitles.BringToFront();
        }

        /// <summary>
        /// Initializes the information label data
        /// </summary>
        public override void InitializeInformationData()
        {
            // The values column starts one margin right of the captions label and reads that
            // label's Left and Width, so InitializeInformationLabel has to run first. Its width
            // runs to the end of the rule.
            this.labelChartInformationData.Visible = true;
            this.labelChartInformationData.Location = new Point(this.labelChartInformationTitles.Left + this.labelChartInformationTitles.Width + widthMargin, this.panelLine.Top + this.panelLine.Height + this.heightMargin);
            this.labelChartInformationData.Size = new Size(this.panelLine.Width - this.labelChartInformationData.Left - widthMargin, this.linkLabelEnlargePicture.Top + this.linkLabelEnlargePicture.Height - this.labelChartInformationData.Top);

            // With the bounds in place, the text, title and picture are filled from the current
            // row.
            this.SetChartInformationDataBounds();
        }

        /// <summary>
        /// Initializes the picture frame and retrieves and initializes picture image
        /// </summary>
        public override void InitializePicture()
        {
            // Field names come from DesignCharts; a decoder is created only when there is an
            // embedded image to decode.
            DesignCharts designCharts = new DesignCharts();
            CommonFormFunctions commonFormFunctions;

            if (this.panelDesignImage != null)
            {
                this.panelDesignImage.Visible = true;
                // The frame starts at 144 by 113 against the right edge, below the toolbar. The
                // later steps in this method move it and resize it.
                this.panelDesignImage.Size = new Size(144, 113);
                this.panelDesignImage.Location = new Point(this.Width - this.widthMargin - this.panelDesignImage.Width, this.panelToolBarHeight + this.heightMargin);
            }

            this.pictureBoxDesignImage.Visible = true;

            // The picture is decoded from the row's embedded-image text only when a row exists and
            // that text is non-empty. Otherwise the picture box keeps whatever image it already
            // holds.
            if (this.currentDataRow != null)
            {
                if (this.currentDataRow[designCharts.FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString() != "")
                {
                    if (this.currentDataRow[designCharts.FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString() != "")
                    {
                        commonFormFunctions = new CommonFormFunctions();
                        this.pictureBoxDesignImage.Image = commonFormFunctions.GetDecodedImage(this.currentDataRow[designCharts.FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString());
                        commonFormFunctions = null;
                    }
                    else
                    {
                        this.pictureBoxDesignImage.Image = null;
                    }
                }
            }

            // Set the picture panel bounds
            if (this.panelDesignImage != null)
            {
                // The enlarge link works only when there is an image to enlarge.
                if (this.pictureBoxDesignImage.Image == null)
                {
                    this.linkLabelEnlargePicture.Enabled = false;
                }
                else
                {
                    this.linkLabelEnlargePicture.Enabled = true;
                }
                // The frame is moved to the top margin, two margins in from the right edge. The
                // picture is centred inside it, and the link is placed one margin below it and
                // centred on it.
                this.panelDesignImage.Location = new Point(this.Width - this.panelDesignImage.Width - widthMargin * 2, heightMargin);
                this.pictureBoxDesignImage.Left = (this.panelDesignImage.Width - this.pictureBoxDesignImage.Width) / 2;
                this.pictureBoxDesignImage.Top = (this.panelDesignImage.Height - this.pictureBoxDesignImage.Height) / 2;
                this.linkLabelEnlargePicture.Top = this.panelDesignImage.Top + this.panelDesignImage.Height + this.heightMargin;
                this.linkLabelEnlargePicture.Left = (this.panelDesignImage.Width - this.linkLabelEnlargePicture.Width) / 2 + this.panelDesignImage.Left;
                this.panelDesignImage.BringToFront();
                this.pictureBoxDesignImage.BringToFront();
                this.linkLabelEnlargePicture.BringToFront();
                this.panelDesignImage.Refresh();
            }

            // The module is asked to set up its image only when a picture is present, here with
            // the argument true.
            if (this.pictureBoxDesignImage.Image != null) 
            {
                this.currentModule.InitializeImage(true);
            }
            
            
            // SetPictureBounds then makes the frame a 200-pixel square and sizes the picture box
            // to it, so the final geometry comes from that method rather than from the steps
            // above.
            this.SetPictureBounds();
            designCharts = null;
        }

        /// <summary>
        /// Initializes the picture frame and retrieves and initializes picture image
        /// </summary>
        public override void InitializePicture(bool makeReallyTransparent)
        {
            // This form matches the parameterless InitializePicture, except that it pins the frame
            // to x 633, scales the picture box to the image, and passes its flag on to the module.
            DesignCharts designCharts = new DesignCharts();
            CommonFormFunctions commonFormFunctions;

            if (this.panelDesignImage != null)
            {
                this.panelDesignImage.Visible = true;
                // The frame starts at a fixed x of 633, level with the toolbar's bottom, before
                // the bounds step below moves it.
                this.panelDesignImage.Location = new Point(633, this.panelToolBarHeight);
                this.panelDesignImage.Size = new Size(144, 113);
            }

            this.pictureBoxDesignImage.Visible = true;

            // The image is decoded under the same conditions as in the parameterless form: a row
            // exists and its embedded-image text is non-empty.
            if (this.currentDataRow != null)
            {
                if (this.currentDataRow[designCharts.FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString() != "")
                {
                    if (this.currentDataRow[designCharts.FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString() != "")
                    {
                        commonFormFunctions = new CommonFormFunctions();
                        this.pictureBoxDesignImage.Image = commonFormFunctions.GetDecodedImage(this.currentDataRow[designCharts.FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString());
                        commonFormFunctions = null;
                    }
                    else
                    {
                        this.pictureBoxDesignImage.Image = null;
                    }
                }
            }

            // The image is larger than the PictureBox, resize before displaying picture
            if (this.pictureBoxDesignImage.Image != null)
            {
                // Only the box is resized, never the image, and only when the image is taller than
                // the box. The height ratio is tried first; if the width it gives still overflows,
                // the width ratio sets the box height instead. A 400×200 image in a 144×113 box
                // gives 113/200 = 0.565, a width of 226 > 144, so 144/400 = 0.36 and the box
                // height becomes 72. A 100×226 image gives 0.5 and a box width of 50.
                if (this.pictureBoxDesignImage.Image.Height > this.pictureBoxDesignImage.Height)
                {
                    // Decimal arithmetic keeps the ratios exact, and Convert.ToInt32 rounds the
                    // result to the nearest integer, with ties going to the even one.
                    decimal heightfactor = (decimal)this.pictureBoxDesignImage.Height;
                    decimal imageheight = (decimal)this.pictureBoxDesignImage.Image.Height;
                    decimal heightchangefactor = heightfactor / imageheight;
                    int newwidthvalue = System.Convert.ToInt32((decimal)this.pictureBoxDesignImage.Image.Width * heightchangefactor);

                    // The resulting image is still larger than the PictureBox, resize again
                    if (newwidthvalue > this.pictureBoxDesignImage.Width)
                    {
                        decimal widthfactor = (decimal)this.pictureBoxDesignImage.Width;
                        decimal imagewidth = (decimal)this.pictureBoxDesignImage.Image.Width;
                        decimal widthchangefactor = widthfactor / imagewidth;
                        this.pictureBoxDesignImage.Height = System.Convert.ToInt32((decimal)this.pictureBoxDesignImage.Image.Height * widthchangefactor);
                    }
                    else
                    {
                        this.pictureBoxDesignImage.Width = System.Convert.ToInt32((decimal)this.pictureBoxDesignImage.Image.Width * heightchangefactor);
                    }
                }
            }

            // Set the picture panel bounds
            if (this.panelDesignImage != null)
            {
                // The link's state follows whether an image was found.
                if (this.pictureBoxDesignImage.Image == null)
                {
                    this.linkLabelEnlargePicture.Enabled = false;
                }
                else
                {
                    this.linkLabelEnlargePicture.Enabled = true;
                }
                // These are the same frame, picture and link placements as in the parameterless
                // form.
                this.panelDesignImage.Location = new Point(this.Width - this.panelDesignImage.Width - widthMargin * 2, heightMargin);
                this.pictureBoxDesignImage.Left = (this.panelDesignImage.Width - this.pictureBoxDesignImage.Width) / 2;
                this.pictureBoxDesignImage.Top = (this.panelDesignImage.Height - this.pictureBoxDesignImage.Height) / 2;
                this.linkLabelEnlargePicture.Top = this.panelDesignImage.Top + this.panelDesignImage.Height + this.heightMargin;
                this.linkLabelEnlargePicture.Left = (this.panelDesignImage.Width - this.linkLabelEnlargePicture.Width) / 2 + this.panelDesignImage.Left;
                this.panelDesignImage.BringToFront();
                this.pictureBoxDesignImage.BringToFront();
                this.linkLabelEnlargePicture.BringToFront();
                this.panelDesignImage.Refresh();
            }

            if (this.pictureBoxDesignImage.Image != null)
            {
                // The caller's transparency flag is handed to the module unchanged.
                this.currentModule.InitializeImage(makeReallyTransparent);
            }

            // SetPictureBounds sets the picture box size to the frame's size again, so it has the
            // last word on the box dimensions.
            this.SetPictureBounds();
            designCharts = null;
        }

        /// <summary>
        /// Initializes the picture frame and displays picture image
        /// </summary>
        public override void InitializePicture(Image image)
        {
            // The supplied image is shown only when a row exists and its embedded-image text is
            // non-empty. In that case the decoded image is replaced by the parameter straight
            // away; in every other case the parameter is not used.
            DesignCharts designCharts = new DesignCharts();
            CommonFormFunctions commonFormFunctions;

            if (this.panelDesignImage != null)
            {
                this.panelDesignImage.Visible = true;
                // The same fixed starting frame as the flag overload: x 633, at the toolbar's
                // height, 144 by 113.
                this.panelDesignImage.Location = new Point(633, this.panelToolBarHeight);
                this.panelDesignImage.Size = new Size(144, 113);
            }

            this.pictureBoxDesignImage.Visible = true;

            if (this.currentDataRow != null)
            {
                if (this.currentDataRow[designCharts.FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString() != "")
                {
                    if (this.currentDataRow[designCharts.FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString() != "")
                    {
                        commonFormFunctions = new CommonFormFunctions();
                        this.pictureBoxDesignImage.Image = commonFormFunctions.GetDecodedImage(this.currentDataRow[designCharts.FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString());

                        this.pictureBoxDesignImage.Image = image;

                        commonFormFunctions = null;
                    }
                    else
                    {
                        this.pictureBoxDesignImage.Image = null;
                    }
                }
            }

            // The image is larger than the PictureBox, resize before displaying picture
            if (this.pictureBoxDesignImage.Image != null)
            {
                // The fit-to-box scaling is the same as in the flag overload: the height ratio
                // first, and the width ratio if the scaled width still overflows.
                if (this.pictureBoxDesignImage.Image.Height > this.pictureBoxDesignImage.Height)
                {
                    decimal heightfactor = (decimal)this.pictureBoxDesignImage.Height;
                    decimal imageheight = (decimal)this.pictureBoxDesignImage.Image.Height;
                    decimal heightchangefactor = heightfactor / imageheight;
                    int newwidthvalue = System.Convert.ToInt32((decimal)this.pictureBoxDesignImage.Image.Width * heightchangefactor);

                    // The resulting image is still larger than the PictureBox, resize again
                    if (newwidthvalue > this.pictureBoxDesignImage.Width)
                    {
                        decimal widthfactor = (decimal)this.pictureBoxDesignImage.Width;
                        decimal imagewidth = (decimal)this.pictureBoxDesignImage.Image.Width;
                        decimal widthchangefactor = widthfactor / imagewidth;
                        this.pictureBoxDesignImage.Height = System.Convert.ToInt32((decimal)this.pictureBoxDesignImage.Image.Height * widthchangefactor);
                    }
                    else
                    {
                        this.pictureBoxDesignImage.Width = System.Convert.ToInt32((decimal)this.pictureBoxDesignImage.Image.Width * heightchangefactor);
                    }
                }
            }

            // Set the picture panel bounds
            if (this.panelDesignImage != null)
            {
                // Unlike the other two forms, this one leaves the enlarge link's position and
                // enabled state to SetPictureBounds.
                this.panelDesignImage.Location = new Point(this.Width - this.panelDesignImage.Width - widthMargin * 2, heightMargin);
                this.pictureBoxDesignImage.Left = (this.panelDesignImage.Width - this.pictureBoxDesignImage.Width) / 2;
                this.pictureBoxDesignImage.Top = (this.panelDesignImage.Height - this.pictureBoxDesignImage.Height) / 2;
                this.panelDesignImage.BringToFront();
                this.pictureBoxDesignImage.BringToFront();
                this.panelDesignImage.Refresh();
            }

            if (this.pictureBoxDesignImage.Image != null)
            {
                // Here the module's InitializeImage is called with no argument.
                this.currentModule.InitializeImage();
            }

            this.SetPictureBounds();
            designCharts = null;
        }

        /// <summary>
        /// Initializes the searching filters panel
        /// </summary>
        public override void InitializeFilters()
        {
            // The filter area is collapsed to zero size and hidden, so it takes up no room. It is
            // still given a top below the enlarge link.
            this.panelFilteringObjects.Location = new Point(2, this.panelDesignImage.Top + this.linkLabelEnlargePicture.Top + this.linkLabelEnlargePicture.Height + this.heightMargin);
            this.panelFilteringObjects.Size = new Size(0, 0);
            this.panelFilteringObjects.Visible = false;
        }

        /// <summary>
        /// Initializes the buttons panel
        /// </summary>
        public override void InitializeButtons()
        {
            // The button strip spans the panel less two margins and is 40 pixels tall, starting at
            // the same top as the filter area.
            this.panelButtons.Location = new Point(2, this.panelDesignImage.Top + this.linkLabelEnlargePicture.Top + this.linkLabelEnlargePicture.Height + this.heightMargin);
            this.panelButtons.Size = new Size(this.Width - this.widthMargin * 2, 40);

            // Buttons are placed from the right: Delete two margins from the strip's edge, Edit
            // one margin to its left, Add one margin left of Edit. Each uses the previous button's
            // Left, so the order of these lines matters.
            this.buttonDelete.Location = new Point(this.panelButtons.Width - this.widthMargin * 2 - this.buttonDelete.Width, heightMargin);
            this.buttonEdit.Location = new Point(this.buttonDelete.Left - this.widthMargin - this.buttonEdit.Width, heightMargin);
            this.buttonAdd.Location = new Point(this.buttonEdit.Left - this.widthMargin - this.buttonAdd.Width, heightMargin);

            this.buttonAdd.Visible = true;
            this.buttonEdit.Visible = true;
            this.buttonDelete.Visible = true;
            // All three buttons are made visible first, and EnableEditButtons then decides which
            // of them can be used.
            this.EnableEditButtons();

            this.panelButtons.BringToFront();
        }

        /// <summary>
        /// Initializes the group column headings panel
        /// </summary>
        public override void InitializeGroupHeadings()
        {
            // The first split is 49%, 2% and 49% of the panel width, each rounded to an integer: a
            // width of 800 gives Source 392, spacer 16 and Match 392. SetGroupColumnsBounds then
            // replaces these widths with the datagrid's spacer geometry.
            int heightofcontrols = 30;
            int panelsourcewidth = System.Convert.ToInt32((double)this.Width * 0.49);
            int spacercolumnwidth = System.Convert.ToInt32((double)this.Width * 0.02);

            // Section that holds the Source and Match group columns headings
            this.panelGroupColumnHeadings.Location = new Point(2, this.panelFilteringObjects.Top + this.panelFilteringObjects.Height + this.heightMargin);
            // The strip sits one margin below the filter area and spans the width less two
            // margins, at 30 pixels tall.
            this.panelGroupColumnHeadings.Size = new Size(this.Width - this.widthMargin * 2, heightofcontrols);

            // Source label
            this.panelSource.Size = new Size(panelsourcewidth, heightofcontrols);
            this.panelSource.Location = new Point(0, this.heightMargin);

            // Spacer label
            this.panelSpacer.Size = new Size(spacercolumnwidth, heightofcontrols);
            // The spacer starts where Source ends, and Match starts where the spacer ends, so each
            // Location depends on the Size set just before it.
            this.panelSpacer.Location = new Point(this.panelSource.Left + this.panelSource.Width, this.heightMargin);

            // Match label
            this.panelMatch.Size = new Size(panelsourcewidth, heightofcontrols);
            this.panelMatch.Location = new Point(this.panelSpacer.Left + this.panelSpacer.Width, this.heightMargin);

            this.SetGroupColumnsBounds();
            this.panelGroupColumnHeadings.BringToFront();
        }

    #endregion

        #region Event Handlers

        /// <summary>
        /// Handles the Add item button click event
        /// Opens the Add/Edit window to allow addition of one inventory item
        /// </summary>
        public override void buttonAdd_Click(object sender, EventArgs e)
        {
            // The suggested name for a new chart is the default chart title plus the view number,
            // or empty when there are no preferences.
            string chartname = "";

            if (this.currentModule != null)
            {
                if (this.currentModule.modulePreference != null)
                {
                    chartname = this.currentModule.modulePreference.Title_DefaultThreadChart + " " + this.currentChartViewNumber;
                }
            }
            // The using block disposes the dialog when it closes, and the field keeps a reference
            // only while the block runs. The dialog is owned by the MDI parent.
            using (addEditItem = new DesignChartAddEditItemView(this.currentDataRow, "Add", this.mdiParent, chartname, this.currentModule))
            {
                if (this.addEditItem.ShowDialog(this.mdiParent) == DialogResult.OK)
                {
                    DesignCharts designCharts = new DesignCharts();
                    bool isadded = false;

                    // If a row is already loaded, the dialog's values overwrite it through Edit,
                    // keeping the row's sort number. Otherwise a new row is added with an empty
                    // sort number, and the controller is pointed at it by the entered name.
                    if (this.infoPanelController != null)
                    {
                        string sortnumber = "";
                        if (this.currentDataRow != null)
                        {
                            sortnumber = this.currentDataRow[designCharts.FIELD_DESIGNCHARTSORT].ToString();
                            isadded = this.infoPanelController.Edit(this.currentID, addEditItem.textBoxName.Text, addEditItem.textBoxDisplayName.Text, addEditItem.textBoxFileName.Text, this.addEditItem.textBoxAmount.Text, addEditItem.textBoxInventoryLocation.Text, addEditItem.labelImageFileName.Text, addEditItem.labelEmbeddedImage.Text, addEditItem.textBoxDescription.Text, sortnumber, this.currentFilePath);
                        }
                        else
                        {
                            isadded = this.infoPanelController.Add(addEditItem.textBoxName.Text, addEditItem.textBoxDisplayName.Text, addEditItem.textBoxFileName.Text, this.addEditItem.textBoxAmount.Text, addEditItem.textBoxInventoryLocation.Text, addEditItem.labelImageFileName.Text, addEditItem.labelEmbeddedImage.Text, addEditItem.textBoxDescription.Text, sortnumber, this.currentFilePath);
                            // The controller's current row is pointed at the new record by name
                            // right after the add.
                            this.infoPanelController.SetCurrentDataRow(addEditItem.textBoxName.Text);
                        }
                    }

                    // Nothing on the panel changes unless the controller reports success.
                    if (isadded)
                    {
                        // Set the current data row in the info panel - the new row has been added and the dataset reloaded
                        this.SetCurrentDataRow(addEditItem.textBoxName.Text);

                        // Set the current ID of the data row
                        this.SetCurrentID(addEditItem.textBoxName.Text);

                        // The labels are refreshed and the layout redone from the updated row.
                        this.SetChartInformationData();
                        this.SetChartInformationDataBounds();

                        // Change name of tab on parent form
                        if (this.Parent != null)
                        {
                            // The host's caption, such as a tab, follows the chart's new name.
                            this.Parent.Text = addEditItem.textBoxName.Text;
                        }

                        // Both the panel and the datagrid are marked dirty, and the datagrid's
                        // menus are re-evaluated, so saving becomes available.
                        this.IsDirty = true;

                        if (this.currentDatagridView != null)
                        {
                            this.currentDatagridView.IsDirty = true;
                            this.currentDatagridView.EnableMenuItems();
                        }

                        this.EnableEditButtons();
                    }
                }
            }

            // The field is cleared after disposal so no disposed dialog stays referenced.
            this.addEditItem = null;
        }

        /// <summary>
        /// Handles the Edit item button click event
        /// Opens the Add/Edit window to allow editing of one inventory item
        /// </summary>
        public override void buttonEdit_Click(object sender, EventArgs e)
        {
            // The Edit dialog receives the current picture instead of a suggested name, and it is
            // owned by this panel rather than the MDI parent.
            using (this.addEditItem = new DesignChartAddEditItemView(this.currentDataRow, "Edit", this.mdiParent, this.pictureBoxDesignImage.Image, this.currentModule))
            {
                if (this.addEditItem.ShowDialog(this) == DialogResult.OK)
                {
                    DesignCharts designCharts = new DesignCharts();
                    bool isedited = false;

                    // The sort number is kept from the current row, or left empty when there is no
                    // row, and the record is always saved through Edit by the current ID.
                    if (this.infoPanelController != null)
                    {
                        string sortnumber = "";
                        if (this.currentDataRow != null)
                        {
                            sortnumber = this.currentDataRow[designCharts.FIELD_DESIGNCHARTSORT].ToString();
                        }
                        isedited = this.infoPanelController.Edit(this.currentID, addEditItem.textBoxName.Text, addEditItem.textBoxDisplayName.Text, addEditItem.textBoxFileName.Text, this.addEditItem.textBoxAmount.Text, addEditItem.textBoxInventoryLocation.Text, addEditItem.labelImageFileName.Text, addEditItem.labelEmbeddedImage.Text, addEditItem.textBoxDescription.Text, sortnumber, this.currentFilePath);
                    }

                    if (isedited)
                    {
                        // Set the current data row in the info panel - the new row has been added and the dataset reloaded
                        this.SetCurrentDataRow(addEditItem.textBoxName.Text);

                        // Set the current ID of the data row
                        this.SetCurrentID(addEditItem.textBoxName.Text);

                        // The module re-initialises its image with false before the labels and
                        // picture are refreshed, so an edited embedded image is picked up.
                        if (this.currentModule != null)
                        {
                            this.currentModule.InitializeImage(false);
                        }

                        // The labels and layout are redone, the host caption is updated, and the
                        // dirty flags and menus are set, in the same steps as after an add.
                        this.SetChartInformationData();
                        this.SetChartInformationDataBounds();

                        // Change name of tab on parent form
                        if (this.Parent != null)
                        {
                            this.Parent.Text = addEditItem.textBoxName.Text;
                        }

                        this.IsDirty = true;

                        if (this.currentDatagridView != null)
                        {
                            this.currentDatagridView.IsDirty = true;
                            this.currentDatagridView.EnableMenuItems();
                        }

                        this.EnableEditButtons();
                    }
                }
            }

            // The field is cleared after the using block has disposed the dialog.
            this.addEditItem = null;
        }

        /// <summary>
        /// Handles the Delete button press
        /// Deletes the selected current rows from thie information panel
        /// </summary>
        public virtual void buttonDelete_Click(object sender, EventArgs e)
        {

            // Deletion acts on the rows selected in the datagrid, not on this panel's current row.
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

            string message = "";
            if (this.currentDatagridView != null)
            {
                // The confirmation text comes from the datagrid; with no datagrid, the message box
                // shows an empty message.
                message = this.currentDatagridView.GetDeleteMessage();
            }

            string caption = "Confirm Delete";
            // The confirmation box has no owner and offers Yes and No; only Yes continues.
            DialogResult dialogResult = commonFormFunctions.MsgBox(null, message, caption, MessageBoxButtons.YesNo);

            if (dialogResult == DialogResult.Yes)
            {
                if (this.currentDatagridView != null)
                {
                    // The datagrid removes its selected rows itself.
                    this.currentDatagridView.DeleteSelectedRows();
                }
                
                this.SetChartInformationData();
                // Both the panel and the datagrid are marked dirty after a confirmed delete.
                this.IsDirty = true;
                if (this.currentDatagridView != null)
                {
                    this.currentDatagridView.IsDirty = true;

                    if (this.currentDatagridView.currentModule != null)
                    {
                        // The module is told about unsaved data for the datagrid's chart type, so
                        // other open charts of that type can update.
                        this.currentDatagridView.currentModule.UpdateUnsavedDataInOpenCharts(this.currentDatagridView.CurrentChartTypeID);
                    }

                    // The datagrid's menu items are re-evaluated after the delete.
                    this.currentDatagridView.EnableMenuItems();
                }

                this.EnableEditButtons();

            }

            // The helper reference is released when the method finishes, whichever answer was
            // given.
            commonFormFunctions = null;
        }

        #endregion

        #region Controls COntrol

        /// <summary>
        /// Resizes the panel when the window resizes.
        /// </summary>
        /// <param name="chartWidth">new width of panel</param>
        public override void ResizePanel(int chartWidth, int top)
        {
            // The panel is kept directly below the toolbar panel, with its Top equal to that
            // panel's height whenever the toolbar panel is known.
            if (this.parentToolBarPanel != null)
            {
                if (this.Top != this.parentToolBarPanel.Height)
                    this.Top = this.parentToolBarPanel.Height;
            }

            // A reflow runs only when the width actually changes, so a call with the same width
            // leaves the layout alone.
            if (this.Width != chartWidth)
            {
                this.Width = chartWidth;

                // The order follows the dependencies: the picture first because its Left sets the
                // information width, then the information block, swatches, buttons and filters,
                // and the column headings last because their top follows the buttons.
                this.SetPictureBounds();
                this.SetChartInformationBounds();
                this.SetSwatchBounds();
                this.SetButtonsBounds(0);
                this.SetFiltersBounds();
                this.SetGroupColumnsBounds();

                // The height is the bottom of the heading strip plus two margins: with the strip
                // at top 260 and 30 tall, and a 5-pixel margin, the height is 300.
                this.Height = this.panelGroupColumnHeadings.Top + this.panelGroupColumnHeadings.Height + this.heightMargin + this.heightMargin;

                // The main sections are brought to the front in this order.
                this.panelChartInformation.BringToFront();
                this.panelDesignImage.BringToFront();
                this.panelButtons.BringToFront();
                this.panelGroupColumnHeadings.BringToFront();
            }

        }

        /// <summary>
        /// Resizes the panel when the window resizes
        /// Called when split is changed
        /// </summary>
        /// <param name="chartWidth">new width of panel</param>
        public override void ResizePanel(int chartWidth, int top, int spacerLeft)
        {
            // After the normal reflow, the heading columns are set from the given spacer position.
            this.ResizePanel(chartWidth, top);
            this.SetGroupColumnsBounds(spacerLeft);
        }

        /// <summary>
        /// Sets the size and locations of controls on the Info panel display.
        /// </summary>
        public override void SetChartInformationBounds()
        {
            // Each property is written only when it differs from the computed value. The block is
            // lined up with the picture panel only when that panel exists.
            if (this.panelChartInformation != null)
            {
                if (this.panelDesignImage != null)
                {
                    // The information block's top is aligned with the picture frame's top.
                    if (this.panelChartInformation.Top != this.panelDesignImage.Top)
                        this.panelChartInformation.Top = this.panelDesignImage.Top;

                    if (this.panelChartInformation.Width != (this.panelDesignImage.Left - this.widthMargin))
                        this.panelChartInformation.Width = this.panelDesignImage.Left - this.widthMargin;

                    // The width set just above is replaced here: the final width is the frame's
                    // Left less two margins, and the height runs to the bottom of the enlarge link
                    // plus one margin.
                    if (this.panelChartInformation.Size != new Size(this.panelDesignImage.Left - this.widthMargin * 2, this.linkLabelEnlargePicture.Top + this.linkLabelEnlargePicture.Height + this.heightMargin))
                        this.panelChartInformation.Size = new Size(this.panelDesignImage.Left - this.widthMargin * 2, this.linkLabelEnlargePicture.Top + this.linkLabelEnlargePicture.Height + this.heightMargin);

                    // The title keeps its height, and its width runs to two margins short of the
                    // picture frame.
                    if (this.labelChartTitle.Size != new Size(this.panelDesignImage.Left - this.labelChartTitle.Left - this.widthMargin * 2, this.labelChartTitle.Height))
                        this.labelChartTitle.Size = new Size(this.panelDesignImage.Left - this.labelChartTitle.Left - this.widthMargin * 2, this.labelChartTitle.Height);
                    this.labelChartTitle.BringToFront();
                }

                // The values column and the rule both end two margins inside the block's right
                // edge.
                if (this.labelChartInformationData.Width != this.panelChartInformation.Width - this.labelChartInformationData.Left - this.widthMargin * 2)
                    this.labelChartInformationData.Width = this.panelChartInformation.Width - this.labelChartInformationData.Left - this.widthMargin * 2;

                if (this.panelLine.Width != this.panelChartInformation.Width - this.widthMargin * 2)
                    this.panelLine.Width = this.panelChartInformation.Width - this.widthMargin * 2;
                this.panelLine.BringToFront();

                this.panelChartInformation.BringToFront();
            }
        }

        /// <summary>
        /// Sets the size and locations of controls on the Info panel display.
        /// </summary>
        public override void SetChartInformationDataBounds()
        {
            // The title and the values text are rebuilt from the current row; with no row, both
            // start empty.
            string chartname = "";
            string chartinformation = "";
            string embeddedImage = "";
            DesignCharts designCharts = new DesignCharts();
            // Each value passes through FormatStringForDisplay before it is shown.
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            if (this.currentDataRow != null)
            {

                chartinformation = commonFormatFunctions.FormatStringForDisplay(this.currentDataRow[designCharts.FIELD_DESIGNCHARTPATTERNNAME].ToString()) + Environment.NewLine;
                chartinformation = chartinformation + commonFormatFunctions.FormatStringForDisplay(this.currentDataRow[designCharts.FIELD_DESIGNCHARTDESIGNEDBY].ToString()) + Environment.NewLine;
                chartinformation = chartinformation + commonFormatFunctions.FormatStringForDisplay(this.currentDataRow[designCharts.FIELD_DESIGNCHARTCOMPANY].ToString()) + Environment.NewLine;
                chartinformation = chartinformation + commonFormatFunctions.FormatStringForDisplay(this.currentDataRow[designCharts.FIELD_DESIGNCHARTCOPYRIGHT].ToString()) + Environment.NewLine;

                // Truncate the notes, not all must be displayed
                int length = 140;
                string notes = commonFormatFunctions.FormatStringForDisplay(this.currentDataRow[designCharts.FIELD_DESIGNCHARTNOTES].ToString());
                if (!string.IsNullOrEmpty(notes))
                {
                    if (notes.Length > length)
                    {
                        int ind = notes.LastIndexOf(" ", length);
                        if (ind < 0)
                        {
                            ind = length;
                        }
                        notes = notes.Substring(0, ind) + " ... ";
                    }

                    chartinformation = chartinformation + notes;
                }

                chartname = this.currentDataRow[designCharts.FIELD_DESIGNCHARTNAME].ToString();
                // The embedded-image text is passed on only when the field is non-null and
                // non-empty; otherwise an empty string is used.
                if (this.currentDataRow[designCharts.FIELD_DESIGNCHARTEMBEDDEDIMAGE] != null)
                {
                    if (this.currentDataRow[designCharts.FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString() != "")
                    {
                        embeddedImage = this.currentDataRow[designCharts.FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString();
                    }
                }
            }

            // An unnamed chart takes the default title plus the view number, and when a row exists
            // that name is written back into the row. So the row carries the same name the panel
            // shows.
            if (chartname == "")
            {
                if (this.currentModule != null)
                {
                    if (this.currentModule.modulePreference != null)
                    {
                        chartname = this.currentModule.modulePreference.Title_DefaultThreadChart + " " + this.currentChartViewNumber;
                        if (this.currentDataRow != null)
                        {
                            this.currentDataRow[designCharts.FIELD_DESIGNCHARTNAME] = commonFormatFunctions.FormatStringForDisplay(chartname);
                        }
                    }
                }
            }

            // Set chart information title label values
            if (this.labelChartTitle != null)
            {
                // The title label, the panel's own Text and the host's caption all show the same
                // name.
                this.labelChartTitle.Text = chartname;
            }

            this.Text = chartname;
            if (this.Parent != null)
            {
                this.Parent.Text = chartname;
            }

            // Set chart information data label values
            if (this.labelChartInformationData != null)
            {
                this.labelChartInformationData.Text = chartinformation;
            }

            // The picture is set from the embedded-image text, which is empty when the row has
            // none.
            this.SetImage(embeddedImage);

            // Bring label to front so it does not get buried behind the picture
            if (this.labelChartTitle != null)
            {
                this.labelChartTitle.BringToFront();
            }

            // Bring label to front so it does not get buried behind the picture
            if (this.labelChartInformationData != null)
            {
                this.labelChartInformationData.BringToFront();
            }

            // Set the bounds of picture and information labels
            this.SetPictureBounds();

            this.SetStatusBar();

            this.Refresh();

            commonFormatFunctions = null;
            designCharts = null;
        }

        /// <summary>
        /// Sets the size and locations of controls on the Info panel display.
        /// </summary>
        public override void SetChartInformationDataBounds(Image image)
        {
            // A full refresh from the row runs first, and then the supplied image replaces the
            // picture, so the parameter is what stays displayed.
            this.SetChartInformationDataBounds();

            this.pictureBoxDesignImage.Image = image;
            this.SetPictureBounds();
        }

        /// <summary>
        /// Sets the values for the right hand information panel
        /// </summary>
        public override void SetChartInformationData()
        {
        }

        /// <summary>
        /// Sets the location and size of buttons panel
        /// </summary>
        public override void SetFiltersBounds()
        {
            // The filter area is kept just under the enlarge link with zero width, sent behind the
            // other sections and hidden, so it takes no visible room.
            this.panelFilteringObjects.Top = this.linkLabelEnlargePicture.Top + this.linkLabelEnlargePicture.Height + this.heightMargin;
            this.panelFilteringObjects.Width = 0;

            this.panelFilteringObjects.SendToBack();
            this.panelFilteringObjects.Visible = false;
        }

        /// <summary>
        /// Sets the location and size of columns
        /// </summary>
        public override void SetGroupColumnsBounds()
        {
            // The control height measured in the Source panel drives the heights of all three
            // heading panels. A measurement of 0 leaves their heights unchanged instead of
            // collapsing them.
            int heightofcontrols = this.GetHeightOfPanelControls(this.panelSource);

            // Section that holds the Source and Match group columns headings
            if (this.panelGroupColumnHeadings.Top != this.panelButtons.Top + this.panelButtons.Height + this.heightMargin)
            {
                this.panelGroupColumnHeadings.Top = this.panelButtons.Top + this.panelButtons.Height + this.heightMargin;
            }

            if (this.panelGroupColumnHeadings.Width != this.Width - this.panelGroupColumnHeadings.Left - this.widthMargin)
            {
                this.panelGroupColumnHeadings.Width = this.Width - this.panelGroupColumnHeadings.Left - this.widthMargin;
            }
            this.panelGroupColumnHeadings.BringToFront();

            if (this.currentDatagridView != null)
            {
                // The spacer column's X from the datagrid is also written back into the datagrid's
                // spacerLeft, so both sides keep the same value.
                Point location = this.currentDatagridView.GetSpacerColumnLocation();
                this.currentDatagridView.spacerLeft = location.X;
                Size size = this.currentDatagridView.GetSpacerColumnSize();

                if (heightofcontrols != 0)
                {
                    // The headings line up with the grid columns: Source is as wide as the
                    // spacer's X, the spacer takes the grid spacer's width, and Match gets the
                    // rest. With a width of 800, X 380 and a spacer 20 wide, Source is 0 to 380,
                    // the spacer 380 to 400 and Match 400 to 800.
                    if (this.panelSource.Size != new Size(location.X, this.heightMargin + heightofcontrols + this.heightMargin))
                    {
                        this.panelSource.Size = new Size(location.X, this.heightMargin + heightofcontrols + this.heightMargin);
                    }
                }

                if (heightofcontrols != 0)
                {
                    if (this.panelSpacer.Size != new Size(size.Width, this.heightMargin + heightofcontrols + this.heightMargin))
                    {
                        this.panelSpacer.Size = new Size(size.Width, this.heightMargin + heightofcontrols + this.heightMargin);
                    }
                }

                // The spacer and Match are each placed at the right edge of the panel before them,
                // so the sizes must be settled first.
                if (this.panelSpacer.Location != new Point(this.panelSource.Left + this.panelSource.Width, this.heightMargin))
                {
                    this.panelSpacer.Location = new Point(this.panelSource.Left + this.panelSource.Width, this.heightMargin);
                }

                if (heightofcontrols != 0)
                {
                    if (this.panelMatch.Size != new Size(this.Width - location.X - size.Width, this.heightMargin + heightofcontrols + this.heightMargin))
                    {
                        this.panelMatch.Size = new Size(this.Width - location.X - size.Width, this.heightMargin + heightofcontrols + this.heightMargin);
                    }
                }

                if (this.panelMatch.Location != new Point(this.panelSpacer.Left + this.panelSpacer.Width, this.heightMargin))
                {
                    this.panelMatch.Location = new Point(this.panelSpacer.Left + this.panelSpacer.Width, this.heightMargin);
                }
            }

            // Source label
            if (this.labelSource.Location != new Point(this.widthMargin, this.heightMargin))
            {
                // Each label sits one margin inside its own panel.
                this.labelSource.Location = new Point(this.widthMargin, this.heightMargin);
            }

            // The heading text falls back to "Source" when there is no module or preferences, and
            // likewise to "Match" below.
            string sourceheadingtext = "Source";
            if (this.currentModule != null)
            {
                if (this.currentModule.modulePreference != null)
                {
                    sourceheadingtext = this.currentModule.modulePreference.SourceColumnHeadingText;
                }
            }
            this.labelSource.Text = sourceheadingtext;
            this.labelSource.BringToFront();

            // Match label
            if (this.labelMatch.Location != new Point(this.widthMargin, this.heightMargin))
            {
                this.labelMatch.Location = new Point(this.widthMargin, this.heightMargin);
            }

            string matchheadingtext = "Match";
            if (this.currentModule != null)
            {
                if (this.currentModule.modulePreference != null)
                {
                    matchheadingtext = this.currentModule.modulePreference.MatchColumnHeadingText;
                }
            }
            this.labelMatch.Text = matchheadingtext;
            this.labelMatch.BringToFront();

            // Section that holds the Source and Match group columns headings
            if (this.panelGroupColumnHeadings.Top != this.panelButtons.Top + this.panelButtons.Height + this.heightMargin)
            {
                this.panelGroupColumnHeadings.Top = this.panelButtons.Top + this.panelButtons.Height + this.heightMargin;
            }

            if (this.panelGroupColumnHeadings.Width != this.Width - this.panelGroupColumnHeadings.Left - this.widthMargin)
            {
                this.panelGroupColumnHeadings.Width = this.Width - this.panelGroupColumnHeadings.Left - this.widthMargin;
            }

            // The strip's height is its own contents' height plus a margin above and below.
            heightofcontrols = this.GetHeightOfPanelControls(this.panelGroupColumnHeadings);
            if (this.panelGroupColumnHeadings.Height != this.heightMargin + heightofcontrols + this.heightMargin)
            {
                this.panelGroupColumnHeadings.Height = this.heightMargin + heightofcontrols + this.heightMargin;
            }


            this.panelGroupColumnHeadings.BringToFront();
        }

        /// <summary>
        /// Sets the location and size of the picture panel
        /// </summary>
        public override void SetPictureBounds()
        {
            // The picture layout runs only when the picture box exists and is visible, and it ends
            // by redoing the information block, whose width follows the frame's Left.
            if (this.pictureBoxDesignImage != null && this.pictureBoxDesignImage.Visible)
            {
                // The frame is a fixed 200-pixel square, two margins in from the right edge.
                if (this.panelDesignImage.Height != 200)
                    this.panelDesignImage.Height = 200;

                if (this.panelDesignImage.Width != this.panelDesignImage.Height)
                    this.panelDesignImage.Width = this.panelDesignImage.Height;

                if (this.panelDesignImage.Left != this.Width - this.panelDesignImage.Width - this.widthMargin * 2)
                    this.panelDesignImage.Left = this.Width - this.panelDesignImage.Width - this.widthMargin * 2;

                // The picture box takes the frame's size and ends at offset (2, 2), so the
                // centring on the line before it is replaced.
                if (this.pictureBoxDesignImage.Size != new Size(this.panelDesignImage.Width, this.panelDesignImage.Height))
                    this.pictureBoxDesignImage.Size = new Size(this.panelDesignImage.Width, this.panelDesignImage.Height);

                if (this.pictureBoxDesignImage.Left != (this.panelDesignImage.Width - this.pictureBoxDesignImage.Width) / 2)
                    this.pictureBoxDesignImage.Left = (this.panelDesignImage.Width - this.pictureBoxDesignImage.Width) / 2;

                if (this.pictureBoxDesignImage.Location != new Point(2, 2))
                    this.pictureBoxDesignImage.Location = new Point(2, 2);

                // The enlarge link sits one margin below the frame and is centred on it
                // horizontally.
                if (this.linkLabelEnlargePicture.Top != (this.panelDesignImage.Top + this.panelDesignImage.Height + this.heightMargin))
                    this.linkLabelEnlargePicture.Top = this.panelDesignImage.Top + this.panelDesignImage.Height + this.heightMargin;

                if (this.linkLabelEnlargePicture.Left != (this.panelDesignImage.Width - this.linkLabelEnlargePicture.Width) / 2 + this.panelDesignImage.Left)
                    this.linkLabelEnlargePicture.Left = (this.panelDesignImage.Width - this.linkLabelEnlargePicture.Width) / 2 + this.panelDesignImage.Left;

                this.linkLabelEnlargePicture.BringToFront();

                // The frame is repainted before and after SetImage runs with the picture box.
                this.panelDesignImage.Refresh();
                this.SetImage(this.pictureBoxDesignImage);
                
                if (this.panelDesignImage != null)
                {
                    this.panelDesignImage.Refresh();
                }

                // The link is enabled only when the picture box holds an image.
                if (this.pictureBoxDesignImage.Image == null)
                {
                    this.linkLabelEnlargePicture.Enabled = false;
                }
                else
                {
                    this.linkLabelEnlargePicture.Enabled = true;
                }
                
                // SetChartInformationBounds runs last because the information block's width
                // depends on the frame's Left computed here.
                this.SetChartInformationBounds();
            }

        }

        /// <summary>
        /// Sets the Status Bar that is clicked when the information panel is visible.
        /// </summary>
        public override void SetStatusBar()
        {
            // The text is the panel's title and the datagrid view's row count, as in "Chart 2 - 14
            // Threads". Nothing is set when the datagrid or its view is missing.
            if (this.currentDatagridView != null)
            {
                if (this.currentDatagridView.CurrentDataView != null)
                {
                    this.SetStatusBar(this.Text + " - " + this.currentDatagridView.CurrentDataView.Count + " Threads");
                }
            }
        }

        #endregion

    }

}
