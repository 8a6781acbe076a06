/*
 * Builds and runs the info panel for one sewing pattern chart: a title, an information area, the
 * pattern's image with previous/next/enlarge controls, and Add/Edit/Delete buttons. The
 * constructors store the status bar, owning form, id, chart number, module and MDI parent, and
 * create a matching SewingPatternInfoPanelController. InitializePanel then loads the pattern row
 * and its image rows, lays out the controls from top to bottom, and hands the first row to the
 * controller. Many layout steps place a control relative to one placed earlier, so the picture
 * area must be laid out before the buttons, whose top is read from buttonPrevImage. The edit and
 * delete handlers change the image table or remove the pattern through the controller and module,
 * then refresh the title, dirty flags and button states, and Save writes the image table back
 * under the current id.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;

using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.PictureView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ImageViewerView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.InfoPanelView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.InfoPanelView
{
    /// <summary>
    /// Every method below is an override. They share the panel's state (currentID, chart number and
    /// index, currentModule, currentForm, the loaded data tables and infoPanelController), so one
    /// method's layout or data step is often the input of the next.
    /// </summary>
    public class SewingPatternInfoPanelView : IInfoPanelView
    {
        private const string MODULENAME = "SewingPatternInfoPanelView.cs";
        ErrorLogger errorLogger = new ErrorLogger();

        #region Constructors
        /// <summary>
        /// Only the status bar and form are stored. currentModule stays unset, so buttonAdd_Click
        /// does nothing and InitializeChartTitle cannot build the default title from module
        /// preferences.
        /// </summary>
        public SewingPatternInfoPanelView(SuiteStatusBar suitestatusbar, IAddEditFormView currentform)
        {
            // The designer controls are created first; the assignments that follow only store
            // references and do not touch the controls.
            InitializeComponent();

            suiteStatusBar = suitestatusbar;
            currentForm = currentform;
            infoPanelController = new SewingPatternInfoPanelController(suitestatusbar);
        }

        /// <summary>
        /// The chart number goes only to the controller. The view's own currentChartNumber keeps
        /// its current value until InitializePanel supplies one.
        /// </summary>
        public SewingPatternInfoPanelView(SuiteStatusBar suitestatusbar, IAddEditFormView currentform, int chartnumber)
        {
            InitializeComponent();

            suiteStatusBar = suitestatusbar;
            currentForm = currentform;
            infoPanelController = new SewingPatternInfoPanelController(suitestatusbar, chartnumber);
        } // End of constructor

        /// <summary>
        /// The view keeps the id and chart number, but currentChartIndex is left for
        /// InitializePanel to set.
        /// </summary>
        public SewingPatternInfoPanelView(int currentid, SuiteStatusBar suitestatusbar, IAddEditFormView currentform, int chartnumber)
        {
            InitializeComponent();
            currentID = currentid;
            suiteStatusBar = suitestatusbar;
            currentForm = currentform;
            currentChartNumber = chartnumber;
            infoPanelController = new SewingPatternInfoPanelController(currentid, suitestatusbar, chartnumber);
        } // End of constructor

        /// <summary>
        /// mdiParent is kept for the dialogs this panel opens: PictureForm in buttonEdit_Click and
        /// ImageViewerForm in OpenImageViewer.
        /// </summary>
        public SewingPatternInfoPanelView(SuiteStatusBar suitestatusbar, IAddEditFormView currentform, Form mdiparent)
        {
            InitializeComponent();

            suiteStatusBar = suitestatusbar;
            currentForm = currentform;
            mdiParent = mdiparent;
            infoPanelController = new SewingPatternInfoPanelController(suitestatusbar, mdiparent);
        } // End of constructor

        /// <summary>
        /// The single chart number sets both currentChartIndex and currentChartNumber. mdiParent is
        /// not set here, so the image forms get whatever that field already holds.
        /// </summary>
        public SewingPatternInfoPanelView(int currentid, SuiteStatusBar suitestatusbar, IAddEditFormView currentform, int chartnumber, easyModule currentmodule)
        {
            InitializeComponent();
            currentID = currentid;
            suiteStatusBar = suitestatusbar;
            currentForm = currentform;
            currentChartIndex = chartnumber;
            currentChartNumber = chartnumber;
            currentModule = currentmodule;
            infoPanelController = new SewingPatternInfoPanelController(currentid, suitestatusbar, chartnumber, currentmodule);
        }

        /// <summary>
        /// The controller gets the same four arguments as in the previous overload; the MDI parent
        /// is kept only by the view.
        /// </summary>
        public SewingPatternInfoPanelView(int currentid, SuiteStatusBar suitestatusbar, IAddEditFormView currentform, int chartnumber, easyModule currentmodule, Form mdiparent)
        {
            InitializeComponent();

            currentID = currentid;
            suiteStatusBar = suitestatusbar;
            currentForm = currentform;
            currentChartIndex = chartnumber;
            currentChartNumber = chartnumber;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            infoPanelController = new SewingPatternInfoPanelController(currentid, suitestatusbar, chartnumber, currentmodule);
        }
        #endregion

        #region InfoPanelView
        /// <summary>
        /// Order matters here. Data is loaded first so the row and image table exist. The picture
        /// is laid out before the buttons because SetPictureBounds places buttonPrevImage, and
        /// SetButtonsBounds reads its Top. The thread and variegated buttons are hidden on this
        /// panel.
        /// </summary>
        public override void InitializePanel(int paneltoolbarheight, int currentchartindex, int currentchartnumber)
        {
            buttonShowThreads.Visible = false;
            buttonShowVariegated.Visible = false;

            panelToolBarHeight = paneltoolbarheight;
            currentChartIndex = currentchartindex;
            currentChartNumber = currentchartnumber;
            // Loads the pattern and its images, then gives the controller the first row that
            // InitializeChartTitle reads.
            InitializeData();

            // Build ChartInformation
            InitializeChartInformation();

            // Build picture displaying image
            InitializePicture();

            // build buttons panel
            InitializeButtons();

            // set buttons panel bounds
            SetButtonsBounds(0);

            // Runs again so the controller holds the first loaded row and table before its status
            // bar is updated.
            InitializeCurrentDataRow();

            if (infoPanelController != null)
            {
                infoPanelController.SetStatusBar();
            }
        } // End of InitializePanel(paneltoolbarheight)

        /// <summary>
        /// The information panel sits one height margin below the toolbar. Its width stops two
        /// width margins short of the image panel's left edge. For example, with
        /// panelDesignImage.Left 633 and a widthMargin of 5, the width is 623. Its height reaches
        /// the bottom of the enlarge link.
        /// </summary>
        public override void InitializeChartInformation()
        {
            panelChartInformation.Location = new Point(2, panelToolBarHeight + heightMargin);
            panelChartInformation.Size = new Size(panelDesignImage.Left - (widthMargin * 2), linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height + heightMargin);
            InitializeChartTitle();
            InitializeInformationLabel();
            InitializeInformationData();
            panelChartInformation.BringToFront();
        }

        public override void InitializeChartTitle()
        {
            // Used only to look up the column name of the pattern name field.
            SewingPatterns system = new SewingPatterns();

            labelChartTitle.Visible = true;
            labelChartTitle.Location = new Point(widthMargin, heightMargin);
            labelChartTitle.Size = new Size(panelDesignImage.Left - labelChartTitle.Left - widthMargin, 23);

            if (infoPanelController != null)
            {
                // With a row loaded, the title is the stored pattern name. Otherwise the title is
                // the module's default chart title, a space and the chart number. A chart number
                // of 0 is first raised to 1, so that title ends in " 1". If there is no
                // controller, or no module preference, the label keeps its text.
                if (infoPanelController.currentDataRow != null)
                {
                    labelChartTitle.Text = infoPanelController.currentDataRow[system.FIELD_SEWINGPATTERNNAME].ToString();
                }
                else
                {
                    if (currentChartNumber == 0)
                    {
                        currentChartNumber = 1;
                    }

                    if (currentModule != null)
                    {
                        if (currentModule.modulePreference != null)
                        {
                            labelChartTitle.Text = currentModule.modulePreference.Title_DefaultChart + " " + currentChartNumber;
                        }
                    }
                }
            }

            labelChartTitle.BringToFront();

            panelLine.Visible = true;
            // A 4-pixel separator placed one margin under the title, spanning the same width as
            // the title.
            panelLine.Location = new Point(widthMargin, labelChartTitle.Top + labelChartTitle.Height + heightMargin);
            panelLine.Size = new Size(panelDesignImage.Left - panelLine.Left - widthMargin, 4);
            panelLine.BringToFront();

            system = null;
        } // End of InitializeChartTitle()

        /// <summary>
        /// The data label sits right of the titles label and under the separator. It stretches down
        /// to the bottom of the enlarge link; SetChartInformationDataBounds then fills in its text
        /// and the title.
        /// </summary>
        public override void InitializeInformationData()
        {
            labelChartInformationData.Visible = true;
            labelChartInformationData.Location = new Point(labelChartInformationTitles.Left + labelChartInformationTitles.Width + widthMargin, panelLine.Top + panelLine.Height + heightMargin);

            labelChartInformationData.Size = new Size(panelLine.Width - labelChartInformationData.Left - widthMargin, linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height - labelChartInformationData.Top);

            SetChartInformationDataBounds();
        } // End of InitializeInformationData()

        /// <summary>
        /// Shows the image GetImage returns for index 0 when image rows exist. Otherwise null is
        /// passed, which clears the picture and leaves the enlarge and previous/next controls
        /// disabled through SetPictureBounds.
        /// </summary>
        public override void InitializePicture()
        {
            Image image = null;

            if (moduleItemImagesDataTable != null)
            {
                if (moduleItemImagesDataTable.Rows.Count > 0)
                {
                    image = GetImage(0);
                }
            }
            InitializePicture(image);

        } // End of InitializePicture()

        /// <summary>
        /// Scaling happens only when the image is taller than the box. Example: box 200x150 and
        /// image 400x600 give heightRatio 150/600 = 0.25 and newWidth 100, which fits, so the box
        /// width becomes 100. An image of 1200x600 gives newWidth 300, which is wider than 200, so
        /// widthRatio is 200/1200 and the box height becomes 100. Decimal keeps the ratio
        /// fractional before Convert.ToInt32 rounds it.
        /// </summary>
        public override void InitializePicture(Image image)
        {
            pictureBoxDesignImage.Image = image;

            #region Adjust main pictureBox
            if (panelDesignImage != null)
            {
                panelDesignImage.Visible = true;
                panelDesignImage.Location = new Point(633, panelToolBarHeight);
            }
            pictureBoxDesignImage.Visible = true;
            if (pictureBoxDesignImage.Image != null)
            {
                if (pictureBoxDesignImage.Image.Height > pictureBoxDesignImage.Height)
                {
                    decimal panelHeight = (decimal)pictureBoxDesignImage.Height;
                    decimal imageHeight = (decimal)pictureBoxDesignImage.Image.Height;
                    decimal heightRatio = panelHeight / imageHeight;
                    int newWidth = Convert.ToInt32(pictureBoxDesignImage.Image.Width * heightRatio);

                    if (newWidth > pictureBoxDesignImage.Width)
                    {
                        decimal panelWidth = (decimal)pictureBoxDesignImage.Width;
                        decimal imageWidth = (decimal)pictureBoxDesignImage.Image.Width;
                        decimal widthRatio = panelWidth / imageWidth;

                        pictureBoxDesignImage.Height = Convert.ToInt32(pictureBoxDesignImage.Image.Height * widthRatio);
                    }
                    else
                    {
                        pictureBoxDesignImage.Width = Convert.ToInt32(pictureBoxDesignImage.Image.Width * heightRatio);
                    }
                }
            }

            if (panelDesignImage != null)
            {
                // Final placement: right-aligned with two width margins and four height margins
                // below the toolbar. The picture box is centred by halving the spare space; for
                // example, a panel 300 wide and a box 100 wide give Left 100.
                panelDesignImage.Location = new Point(this.Width - panelDesignImage.Width - widthMargin * 2, panelToolBarHeight + heightMargin * 4);
                pictureBoxDesignImage.Left = (panelDesignImage.Width - pictureBoxDesignImage.Width) / 2;
                pictureBoxDesignImage.Top = (panelDesignImage.Height - pictureBoxDesignImage.Height) / 2;

                // The enlarge link goes one margin below the image panel, centred on it
                // horizontally.
                linkLabelEnlargePicture.Top = panelDesignImage.Top + panelDesignImage.Height + heightMargin;
                linkLabelEnlargePicture.Left = ((panelDesignImage.Width - linkLabelEnlargePicture.Width) / 2) + panelDesignImage.Left;
                panelDesignImage.BringToFront();
                pictureBoxDesignImage.BringToFront();
                linkLabelEnlargePicture.BringToFront();
                panelDesignImage.Refresh();
            }
            #endregion

            // Recomputes the image panel height from the information panel and sets which image
            // controls are enabled.
            SetPictureBounds();
        } // End of InitializePicture(image)

        /// <summary>
        /// The filter panel is given zero width and hidden; this panel shows no filters.
        /// </summary>
        public override void InitializeFilters()
        {
            panelFilteringObjects.Location = new Point(2, linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height + heightMargin);
            panelFilteringObjects.Size = new Size(0, 40);

            panelFilteringObjects.Visible = false;
        } // End of InitializeFilters()

        /// <summary>
        /// The buttons are placed right to left: Delete at the right edge, Edit one margin to its
        /// left, then Add. InitializePanel replaces these positions through SetButtonsBounds(0).
        /// </summary>
        public override void InitializeButtons()
        {
            panelButtons.Location = new Point(2, linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height + heightMargin);
            panelButtons.Size = new Size(this.ClientSize.Width - (widthMargin * 2), 40);

            buttonDelete.Location = new Point(panelButtons.Width - widthMargin * 2 - buttonDelete.Width, heightMargin);
            buttonEdit.Location = new Point(buttonDelete.Left - widthMargin - buttonEdit.Width, heightMargin);
            buttonAdd.Location = new Point(buttonEdit.Left - widthMargin - buttonAdd.Width, heightMargin);
            buttonAdd.Visible = true;
            buttonEdit.Visible = true;
            buttonDelete.Visible = true;

            // change text of buttons
            buttonEdit.Text = "Edit Image";
            // Delete's enabled state depends on the id and the form's dirty flag; see
            // EnableEditButtons.
            EnableEditButtons();

            panelButtons.BringToFront();
        } // End of InitializeButtons()

        public override void InitializeGroupHeadings()
        {
            panelGroupColumnHeadings.Visible = false;
        }

        /// <summary>
        /// Takes the first row and hands both table and row to the controller. A null or empty
        /// table leaves currentDataRow and the controller's row unchanged.
        /// </summary>
        public override void InitializeCurrentDataRow()
        {
            if (currentDataTable != null)
            {
                if (currentDataTable.Rows.Count > 0)
                {
                    currentDataRow = currentDataTable.Rows[0];
                    if (infoPanelController != null)
                    {
                        infoPanelController.currentDataTable = currentDataTable;
                        infoPanelController.currentDataRow = currentDataTable.Rows[0];
                    }
                }
            }
        } // End of InitializeCurrentDataRow()

        public override void InitializeCurrentDataRow(string defaultName)
        {
            if (currentDataTable != null)
            {
                #region Add if Item Doesn't Exist
                // When no row exists, a record is added to the loaded table, so Rows[0] below is
                // that record.
                if (currentDataTable.Rows.Count == 0)
                {
                    // The new record gets the default name, empty description and entered-by text,
                    // and zero for both numeric arguments.
                    SewingPatterns system = new SewingPatterns();

                    string description = "";
                    int undeleted = 0;
                    int system_sws = 0;
                    string enteredby = "";
                    system.Add(currentDataTable, system_sws, description, defaultName, enteredby, undeleted);
                    system = null;
                } // End of if no rows
                #endregion

                // Rows[0] exists here whether the table came back with rows or just had one added.
                // Unlike the other overload, this one does not pass the row to the controller.
                currentDataRow = currentDataTable.Rows[0];
                InitializeCurrentID();
            }
        } // End of InitializeCurrentDataRow(defaultName)

        /// <summary>
        /// When a module is present, its id is copied onto the loader before Load. The pattern is
        /// loaded by currentID, and its images by module id and item id.
        /// </summary>
        public override void InitializeData()
        {
            SewingPatterns system = new SewingPatterns();
            ModuleItemImages moduleItemImages = new ModuleItemImages();
            if (currentModule != null)
            {
                system.currentModuleID = currentModule.currentModuleID;
            }
            currentDataTable = system.Load(currentID);
            moduleItemImagesDataTable = moduleItemImages.LoadByModuleItem(currentModule.currentModuleID, currentID);

            InitializeCurrentDataRow();
        } // End of InitializeData()

        /// <summary>
        /// Passes the click on to the module's File &gt; New handler with the same sender and
        /// arguments. Without a module nothing happens.
        /// </summary>
        public override void buttonAdd_Click(object sender, EventArgs e)
        {
            if (currentModule != null)
            {
                currentModule.menuItemFileNew_Click(sender, e);
            }

        } // End of buttonAdd_Click(object sender, EventArgs e)

        /// <summary>
        /// Runs only when the form exposes both image labels. PictureForm opens modally on this
        /// item's images and is disposed when the using block ends. Cancelling leaves the table,
        /// image and flags untouched.
        /// </summary>
        public override void buttonEdit_Click(object sender, EventArgs e)
        {
            if (currentForm != null)
            {
                if (currentForm.labelImageFileName != null && currentForm.labelEmbeddedImage != null)
                {
                    using (pictureForm = new PictureForm(currentForm.currentID, mdiParent, currentModule, moduleItemImagesDataTable))
                    {

                        if (pictureForm.ShowDialog(this) == DialogResult.OK)
                        {
                            // The dialog's table replaces the panel's, and the index resets to 0
                            // so the display restarts at the first image of the new set.
                            moduleItemImagesDataTable = pictureForm.moduleItemImagesDataTable;
                            currentImageIndex = 0;
                            bool disableButtons = true;
                            SetImage(currentImageIndex, disableButtons);
                            SetChartInformationDataBounds();
                            // Marks the panel and form dirty. For an unsaved pattern (currentID 0)
                            // this also lets EnableEditButtons turn Delete on, since that case
                            // checks currentForm.IsDirty.
                            SetDirtyFlags(true);

                            if (currentForm != null)
                            {
                                currentForm.EnableMenuItems();
                            }
                            EnableEditButtons();
                        }
                    }
                }
            } // End of if currentForm != null
        } // End of buttonEdit_Click(object sender, EventArgs e)

        /// <summary>
        /// A default prompt is replaced by the form's own message when a form exists. The
        /// confirmation is Yes/No, and anything but Yes does nothing.
        /// </summary>
        public override void buttonDelete_Click(object sender, EventArgs e)
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            string message = "Are you sure you want to delete this sewingPattern from this category?";
            if (currentForm != null)
            {
                message = currentForm.GetDeleteMessage();
            } // End of if currentForm != null

            string caption = "Confirm Delete";
            // The message box is shown with no owner.
            DialogResult result = commonFormFunctions.MsgBox(null, message, caption, MessageBoxButtons.YesNo);

            if (result == DialogResult.Yes)
            {
                if (infoPanelController != null)
                {
                    if (currentDatagridView != null)
                    {
                        // When a grid is attached, its current row is the one deleted, and the
                        // panel's id goes to the controller with it.
                        infoPanelController.currentDataRow = currentDatagridView.CurrentDataRow;
                    } // End of if currentDatagridView !=null

                    infoPanelController.currentID = currentID;
                    // The follow-up below runs only when the controller reports success; a failed
                    // delete leaves the panel as it was.
                    bool result1 = infoPanelController.Delete();

                    if (result1 == true)
                    {
                        SetChartInformationData();
                        SetChartInformationDataBounds();
                        // Clears the parent caption that SetChartInformationDataBounds set just
                        // before.
                        this.Parent.Text = "";

                        if (currentForm != null)
                        {
                            currentForm.EnableMenuItems();
                        }

                        EnableEditButtons();

                        if (currentModule != null)
                        {
                            // The chart is closed before the pattern is taken off the available
                            // panel and the other charts that show it (the SewingPatterns table, View
                            // SewingPatterns By Category) leave it, as at Tools > Delete SewingPattern.
                            // DeleteFromAvailablePanel and CloseDeletedCharts still use this panel's
                            // currentID after the close.
                            currentModule.CloseCurrentChart(true, true);
                            currentModule.CloseDeletedCharts(currentID);
                            currentModule.DeleteFromAvailablePanel("SEWINGPATTERN", currentID);
                        } // End of if currentModule != null

                    }
                }
            } // End of if result

            commonFormFunctions = null;
        } // End of buttonDelete_Click(object sender, EventArgs e)

        /// <summary>
        /// Top is updated whenever it differs, but the layout is redone only when the width
        /// changes, so a move with the same width keeps the layout. The picture goes first because
        /// SetChartInformationBounds reads panelDesignImage.Left, and the buttons and filters read
        /// buttonPrevImage.Top.
        /// </summary>
        public override void ResizePanel(int chartWidth, int top)
        {
            if (Top != top)
            {
                Top = top;
            }
            if (Width != chartWidth)
            {
                Width = chartWidth;
                SetPictureBounds();
                SetChartInformationBounds();
                SetSwatchBounds();
                SetButtonsBounds(0);
                SetFiltersBounds();
                // The height ends two margins under the group headings panel. For example, Top
                // 300, Height 20 and a margin of 5 give 330.
                Height = panelGroupColumnHeadings.Top + panelGroupColumnHeadings.Height + heightMargin + heightMargin;
                panelChartInformation.BringToFront();
                panelDesignImage.BringToFront();
                panelButtons.BringToFront();
                panelGroupColumnHeadings.BringToFront();
                linkLabelEnlargePicture.BringToFront();
                buttonPrevImage.BringToFront();
                buttonNextImage.BringToFront();
            }
        } // End ResizePanel(chartWidth, top)

        /// <summary>
        /// spacerLeft is not used; the call is the same as the two-argument resize.
        /// </summary>
        public override void ResizePanel(int chartWidth, int top, int spacerLeft)
        {
            ResizePanel(chartWidth, top);
        } // End of ResizePanel(int chartWidth, int top, int spacerLeft)

        /// <summary>
        /// The enlarge link and navigation buttons start enabled only when an image is shown.
        /// EnablePictureControls at the end decides the final state of previous/next.
        /// </summary>
        public override void SetPictureBounds()
        {
            if (panelDesignImage != null)
            {
                if (pictureBoxDesignImage.Image == null)
                {
                    buttonPrevImage.Enabled = false;
                    linkLabelEnlargePicture.Enabled = false;
                    buttonNextImage.Enabled = false;
                }
                else
                {
                    buttonPrevImage.Enabled = true;
                    linkLabelEnlargePicture.Enabled = true;
                    buttonNextImage.Enabled = true;
                }

                // The image panel fills the information panel's height, less room for the link and
                // two margins. Example: information height 260, image top 40, link height 15 and
                // margin 5 give 195, and the link Top becomes 240.
                panelDesignImage.Height = panelChartInformation.Height - panelDesignImage.Top - heightMargin - linkLabelEnlargePicture.Height - heightMargin;
                linkLabelEnlargePicture.Top = panelDesignImage.Top + panelDesignImage.Height + heightMargin;
                linkLabelEnlargePicture.Left = ((panelDesignImage.Width - linkLabelEnlargePicture.Width) / 2) + panelDesignImage.Left;
                linkLabelEnlargePicture.BringToFront();

                buttonPrevImage.Top = linkLabelEnlargePicture.Top;
                buttonPrevImage.Left = panelDesignImage.Left;

                buttonNextImage.Top = linkLabelEnlargePicture.Top;
                buttonNextImage.Left = panelDesignImage.Left + panelDesignImage.Width - buttonNextImage.Width;

                linkLabelEnlargePicture.BringToFront();
                buttonPrevImage.BringToFront();
                buttonNextImage.BringToFront();
            }

            if (pictureBoxDesignImage != null)
            {
                if (pictureBoxDesignImage.Visible == true)
                {
                    if (panelDesignImage != null)
                    {
                        // While the picture is visible, the image panel is right-aligned with one
                        // margin, and the picture box is stretched to fill it from (0,0). The link
                        // and buttons are then placed again under the moved panel.
                        panelDesignImage.Left = this.Width - panelDesignImage.Width - widthMargin;
                        pictureBoxDesignImage.Size = new Size(panelDesignImage.Width, panelDesignImage.Height);
                        pictureBoxDesignImage.Left = (panelDesignImage.Width - pictureBoxDesignImage.Width) / 2;
                        pictureBoxDesignImage.Location = new Point(0, 0);

                        linkLabelEnlargePicture.Top = panelDesignImage.Top + panelDesignImage.Height + heightMargin;
                        linkLabelEnlargePicture.Left = ((panelDesignImage.Width - linkLabelEnlargePicture.Width) / 2) + panelDesignImage.Left;
                        linkLabelEnlargePicture.BringToFront();
                        linkLabelEnlargePicture.Refresh();
                        panelDesignImage.Refresh();

                        buttonPrevImage.Top = linkLabelEnlargePicture.Top;
                        buttonPrevImage.Left = panelDesignImage.Left;

                        buttonNextImage.Top = linkLabelEnlargePicture.Top;
                        buttonNextImage.Left = panelDesignImage.Left + panelDesignImage.Width - buttonNextImage.Width;

                        linkLabelEnlargePicture.BringToFront();
                        buttonPrevImage.BringToFront();
                        buttonNextImage.BringToFront();
                    }
                }
            }
            // Sets previous/next from the current image index, overriding the enable state set
            // above.
            EnablePictureControls(currentImageIndex);
                  
            this.Refresh();
        } // End of SetPictureBounds()

        /// <summary>
        /// The title spans the panel width less two margins, and the separator ends one margin
        /// before the image panel.
        /// </summary>
        public override void SetChartInformationBounds()
        {
            labelChartTitle.Size = new Size(this.Width - (heightMargin * 2), 23);
            labelChartTitle.BringToFront();
            panelLine.Size = new Size(panelDesignImage.Left - panelLine.Left - widthMargin, 4);
            panelChartInformation.Width = this.Width;
        } // End of SetChartInformationBounds()

        /// <summary>
        /// Picks the title with fallbacks. With no row, it is "SewingPattern N", or the form's name
        /// box text if that is not empty. With a row, it is the stored name, or if that is empty
        /// "Sewing Pattern N" or the name box text. Example: empty name, chart 3 and an empty name
        /// box give "Sewing Pattern 3". The title then goes on the label, this panel and its
        /// parent.
        /// </summary>
        public override void SetChartInformationDataBounds()
        {
            string titleText =  "";
            string informationData = "";
            if (infoPanelController.currentDataRow == null)
            {
                titleText = "SewingPattern " + currentChartNumber;
                if (currentForm != null)
                {
                    if (currentForm.textBoxName != null)
                    {
                        if (currentForm.textBoxName.Text != "")
                        {
                            titleText = currentForm.textBoxName.Text;
                        }
                    }
                }
            }
            else
            {
                // Get title
                SewingPatterns system = new SewingPatterns();
                if (infoPanelController != null)
                {
                    titleText = infoPanelController.currentDataRow[system.FIELD_SEWINGPATTERNNAME].ToString();
                }
                system = null;

                if (titleText == "")
                {
                    titleText = "Sewing Pattern " + currentChartNumber;
                    if (currentForm != null)
                    {
                        if (currentForm.textBoxName != null)
                        {
                            if (currentForm.textBoxName.Text != "")
                            {
                                titleText = currentForm.textBoxName.Text;
                            }
                        }
                    }
                }
               
            }
            labelChartTitle.Text = titleText;
            this.Text = titleText;
            if (this.Parent != null)
            {
                this.Parent.Text = titleText;
            }

            // informationData is never given a value here, so the data label is emptied.
            labelChartInformationData.Text = informationData;

            labelChartTitle.BringToFront();
            labelChartInformationData.BringToFront();

            if (infoPanelController != null)
            {
                infoPanelController.SetStatusBar();
            }

        } // End of SetChartInformationDataBounds()

        /// <summary>
        /// Hidden and zero-width, placed one margin below the previous-image button.
        /// </summary>
        public override void SetFiltersBounds()
        {
            panelFilteringObjects.Top = buttonPrevImage.Top + buttonPrevImage.Height + heightMargin;
            panelFilteringObjects.Width = 0;
            panelFilteringObjects.SendToBack();

            panelFilteringObjects.Visible = false;
        } // End of SetFiltersBounds()

        /// <summary>
        /// intLeft picks the layout. 0 aligns the buttons right with one margin, and 1 with two.
        /// Any other value lines them up left to right from that x. Example for 0: panel width 800,
        /// margin 5 and buttons 75 wide give Delete 720, Edit 640 and Add 560. No button moves
        /// unless Delete is visible.
        /// </summary>
        public override void SetButtonsBounds(int intLeft)
        {
            panelButtons.Top = buttonPrevImage.Top + buttonPrevImage.Height + heightMargin;
            panelButtons.Width = this.Width - widthMargin;

            if (buttonDelete != null)
            {
                if (buttonDelete.Visible == true)
                {
                    if (intLeft == 0)
                    {
                        intLeft = panelButtons.Width - widthMargin - buttonDelete.Width;
                        buttonDelete.Location = new Point(intLeft, 8);

                        intLeft = intLeft - widthMargin - buttonEdit.Width;
                        buttonEdit.Location = new Point(intLeft, 8);

                        intLeft = intLeft - widthMargin - buttonAdd.Width;
                        buttonAdd.Location = new Point(intLeft, 8);
                    }
                    else if (intLeft == 1)
                    {
                        intLeft = panelButtons.Width - (widthMargin * 2) - buttonDelete.Width;
                        buttonDelete.Location = new Point(intLeft, 8);

                        intLeft = intLeft - widthMargin - buttonEdit.Width;
                        buttonEdit.Location = new Point(intLeft, 8);

                        intLeft = intLeft - widthMargin - buttonAdd.Width;
                        buttonAdd.Location = new Point(intLeft, 8);
                    }
                    else
                    {
                        // Example: a start of 10 with 75-wide buttons and margin 5 puts Add at 10,
                        // Edit at 90 and Delete at 170.
                        buttonAdd.Location = new Point(intLeft, 8);
                        intLeft = intLeft + buttonAdd.Width + widthMargin;
                        buttonEdit.Location = new Point(intLeft, 8);
                        intLeft = intLeft + buttonEdit.Width + widthMargin;
                        buttonDelete.Location = new Point(intLeft, 8);
                    }
                }
            }
            panelButtons.BringToFront();
        } // End of SetButtonsBounds(int intLeft)

        public override void EnableButtons()
        {
            // The edit buttons first, then the thread buttons.
            EnableEditButtons();

            enableThreadButtons();
        }

        /// <summary>
        /// Add and Edit are always enabled. Delete is enabled for a stored pattern (non-zero id),
        /// and for an unsaved one only while the form is dirty. With no form, an unsaved pattern
        /// never gets Delete.
        /// </summary>
        public override void EnableEditButtons()
        {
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
                {
                    buttonDelete.Enabled = false;
                }
            }
            else
            {
                buttonDelete.Enabled = true;
            }
            this.Refresh();
        } // End of EnableEditButtons()

        /// <summary>
        /// Before writing, every image row gets this pattern's id, so rows added or loaded under
        /// another id are saved against the current pattern. success is set once the write call
        /// returns.
        /// </summary>
        public override bool Save()
        {
            bool success = false;
            ModuleItemImages moduleItemImages = new ModuleItemImages();

            foreach (DataRow row in moduleItemImagesDataTable.Rows)
            {
                if (Convert.ToInt32(row[moduleItemImages.FIELD_MODULEITEMIMAGEMODULEITEMID].ToString()) != currentID)
                {
                    row[moduleItemImages.FIELD_MODULEITEMIMAGEMODULEITEMID] = currentID;
                }
            }
            moduleItemImages.Save(moduleItemImagesDataTable);
            moduleItemImages = null;

            success = true;
            return success;
        } // End of Save()

        public override void SetStatusBar(string title)
        {
            // Adds the item name to the caller's word, e.g. "Open" becomes "Open SewingPattern",
            // and passes it to the suite status bar if there is one.
            string statusbarTitle = title + " SewingPattern";
            if (suiteStatusBar != null)
            {
                suiteStatusBar.UpdateCurrentParentPanel(statusbarTitle);
            }
        }

        public override void EnableMenuItems_Tools()
        {
            // The system table items are set first, whether or not a module is present.
            EnableMenuItems_Tools_SystemTables();

            #region Other Enable Menu Item Preferences
            // Tools
            bool addItemSewForFolderHierarchyTreeMenuItem = true;
            // Fourteen flags: the first six are true and the last eight false. They are passed by
            // position, so their order must match the module's EnableMenuItems_Tools parameters.
            bool addItemDyeForFolderHierarchyTreeMenuItem = true;
            bool addItemPanForFolderHierarchyTreeMenuItem = true;
            bool addItemStitchForFolderHierarchyTreeMenuItem = true;
            bool addItemLosForFolderHierarchyTreeMenuItem = true;
            bool addItemRefForFolderHierarchyTreeMenuItem = true;
            bool addItemMetForFolderHierarchyTreeMenuItem = false;
            bool addItemBeadForFolderHierarchyTreeMenuItem = false;
            bool addItemCoordinatesForFolderHierarchyTreeMenuItem = false;
            bool addItemInclusionForFolderHierarchyTreeMenuItem = false;
            bool addItemPeopleForFolderHierarchyTreeMenuItem = false;
            bool addItemStitcherForFolderHierarchyTreeMenuItem = false;
            bool addItemDyerForFolderHierarchyTreeMenuItem = false;
            bool addItemStitcherTypeForFolderHierarchyTreeMenuItem = false;

            #endregion

            if (currentModule != null)
            {
                // Tools
                currentModule.EnableMenuItems_Tools(addItemSewForFolderHierarchyTreeMenuItem,
                    addItemDyeForFolderHierarchyTreeMenuItem,
                    addItemPanForFolderHierarchyTreeMenuItem,
                    addItemStitchForFolderHierarchyTreeMenuItem,
                    addItemLosForFolderHierarchyTreeMenuItem,
                    addItemRefForFolderHierarchyTreeMenuItem,
                    addItemMetForFolderHierarchyTreeMenuItem,
                    addItemBeadForFolderHierarchyTreeMenuItem,
                    addItemCoordinatesForFolderHierarchyTreeMenuItem,
                    addItemInclusionForFolderHierarchyTreeMenuItem,
                    addItemPeopleForFolderHierarchyTreeMenuItem,
                    addItemStitcherForFolderHierarchyTreeMenuItem,
                    addItemDyerForFolderHierarchyTreeMenuItem,
                    addItemStitcherTypeForFolderHierarchyTreeMenuItem);
            }
        } // End of EnableMenuItems_Tools()

        /// <summary>
        /// Both this panel and, when present, the owning form become dirty; EnableEditButtons reads
        /// the form's flag.
        /// </summary>
        public override void SetDirtyFlags(bool isdirty)
        {
            IsDirty = true;
            if (currentForm != null)
            {
                currentForm.IsDirty = true;
            }
        } // End of SetDirtyFlags()

        public override void OpenImageViewer()
        {
            // Opens a viewer on the current image table, owned by mdiParent and not modal. The
            // local reference is dropped while the form stays open.
            ImageViewerForm viewer = new ImageViewerForm(mdiParent, currentModule, moduleItemImagesDataTable);
            viewer.Show(mdiParent);
            viewer = null;
        } // End of OpenImageViewer()

        /// <summary>
        /// Previous is disabled at the first undeleted index, and Next stays enabled only below the
        /// last. Example: if GetFirstUndeletedIndex gives 1 and GetLastUndeletedIndex gives 4,
        /// index 1 disables Previous and enables Next, and index 4 does the reverse. With no table
        /// or no rows, both are off. The method returns true in every case.
        /// </summary>
        public override bool EnablePictureControls(int index)
        {
            bool success = false;
            if (moduleItemImagesDataTable != null)
            {
                // This section is to enable/disable the next and previous image buttons
                int numberOfRows = GetNumberOfRows();
                int firstUndeletedIndex = GetFirstUndeletedIndex();
                int lastUndeletedIndex = GetLastUndeletedIndex();
                if (numberOfRows > 0)
                {
                    if (index == firstUndeletedIndex)
                    {
                        buttonPrevImage.Enabled = false;
                    } 
                    else 
                    {
                        buttonPrevImage.Enabled = true;
                    }
                    if (index < lastUndeletedIndex)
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
            success = true;
            return success;
        } // End of EnablePictureControls()

        #endregion
    } // End of SewingPatternInfoPanelView
} // End of namespace
