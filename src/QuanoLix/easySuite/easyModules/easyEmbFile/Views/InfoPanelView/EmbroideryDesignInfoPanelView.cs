/*
 * Shows one embroidery design record in a Windows Forms panel: a title, a picture, an information
 * area and Add, Edit Image and Delete buttons. Each constructor stores the status bar, the owning
 * form and any chart, module or parent-form values, then creates an
 * EmbroideryDesignInfoPanelController that holds the same record. InitializePanel runs the setup
 * in a set order: load the design table for currentID, lay out the title, the picture and the
 * buttons, then copy the first row into both the view and the controller. The edit and delete
 * handlers hand the data work to the controller and then refresh titles, buttons, menus and dirty
 * flags. The layout methods place everything relative to panelDesignImage and
 * linkLabelEnlargePicture, so the picture has to be placed before the information area is sized.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.AddEditFormView;

using QuanoLix.easySuite.Views.StatusBarView;
using System.IO;
using QuanoLix.easySuite.easyModules.easyEmbFile;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.TreeViewView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.PictureView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.TreeViewController;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.InfoPanelView
{
    /// <summary>
    /// The class overrides the panel methods of IInfoPanelView and works with fields and controls
    /// it inherits from it (margins, data table, controller, buttons), so that type has to be a
    /// class rather than an interface.
    /// </summary>
    public class EmbroideryDesignInfoPanelView : IInfoPanelView
    {
        private const string MODULENAME = "EmbroideryDesignInfoPanelView.cs";
        private ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// Stores no ID, chart number or module, so currentModule stays unset and the
        /// module-dependent steps (default chart title, Add, closing the chart after a delete) do
        /// nothing.
        /// </summary>
        public EmbroideryDesignInfoPanelView(SuiteStatusBar suitestatusbar, IAddEditFormView currentform)
        {
            InitializeComponent();

            suiteStatusBar = suitestatusbar;
            currentForm = currentform;

            infoPanelController = new EmbroideryDesignInfoPanelController(suitestatusbar);
        }

        /// <summary>
        /// The chart number goes only to the controller; currentChartNumber is set later by
        /// InitializePanel.
        /// </summary>
        public EmbroideryDesignInfoPanelView(SuiteStatusBar suitestatusbar, IAddEditFormView currentform, int chartnumber)
        {
            InitializeComponent();

            suiteStatusBar = suitestatusbar;
            currentForm = currentform;

            infoPanelController = new EmbroideryDesignInfoPanelController(suitestatusbar, chartnumber);
        }

        /// <summary>
        /// Stores the record ID and chart number but no module, so InitializeChartTitle cannot
        /// build a default title from module preferences.
        /// </summary>
        public EmbroideryDesignInfoPanelView(Int32 currentid, SuiteStatusBar suitestatusbar, 
            IAddEditFormView currentform, int chartnumber)
        {
            InitializeComponent();

            currentID = currentid;
            suiteStatusBar = suitestatusbar;
            currentForm = currentform;

            currentChartNumber = chartnumber;

            infoPanelController = new EmbroideryDesignInfoPanelController(currentid, suitestatusbar, chartnumber);
        }

        /// <summary>
        /// mdiParent is kept so the Edit Image dialog can be opened with it.
        /// </summary>
        public EmbroideryDesignInfoPanelView(SuiteStatusBar suitestatusbar, IAddEditFormView currentform, Form mdiparent)
        {
            InitializeComponent();

            suiteStatusBar = suitestatusbar;
            currentForm = currentform;
            mdiParent = mdiparent;

            infoPanelController = new EmbroideryDesignInfoPanelController(suitestatusbar, mdiparent);
        }

        /// <summary>
        /// The single chart number is used as both the chart index and the chart number.
        /// </summary>
        public EmbroideryDesignInfoPanelView(Int32 currentid, SuiteStatusBar suitestatusbar,
            IAddEditFormView currentform, int chartnumber, easyModule currentmodule)
        {
            InitializeComponent();

            currentID = currentid;
            suiteStatusBar = suitestatusbar;
            currentForm = currentform;
            currentChartIndex = chartnumber;
            currentChartNumber = chartnumber;

            currentModule = currentmodule;

            infoPanelController = new EmbroideryDesignInfoPanelController(currentid, suitestatusbar, 
                chartnumber, currentmodule);
        }

        /// <summary>
        /// Same as the previous constructor but also keeps mdiParent for the picture dialog; the
        /// controller gets the same arguments as before and does not receive the parent form.
        /// </summary>
        public EmbroideryDesignInfoPanelView(Int32 currentid, SuiteStatusBar suitestatusbar,
            IAddEditFormView currentform, int chartnumber, easyModule currentmodule, Form mdiparent)
        {
            InitializeComponent();

            currentID = currentid;
            suiteStatusBar = suitestatusbar;
            currentForm = currentform;
            currentChartIndex = chartnumber;
            currentChartNumber = chartnumber;

            mdiParent = mdiparent;
            currentModule = currentmodule;

            infoPanelController = new EmbroideryDesignInfoPanelController(currentid, suitestatusbar,
                chartnumber, currentmodule);
        }

        #region Initialization

        /// <summary>
        /// The data has to load first because the title and picture steps read
        /// infoPanelController.currentDataRow, which InitializeData fills through
        /// InitializeCurrentDataRow. The information panel is first sized from the picture panel's
        /// designer position; InitializePicture then ends in SetPictureBounds, which calls
        /// SetChartInformationBounds to fit it to the final picture position.
        /// </summary>
        public override void InitializePanel(Int32 paneltoolbarheight, int currentchartindex, 
            int currentchartnumber)
        {
            // The thread and variegated buttons stay hidden on this panel.
            buttonShowThreads.Visible = false;
            buttonShowVariegated.Visible = false;

            panelToolBarHeight = paneltoolbarheight;
            currentChartIndex = currentchartindex;
            currentChartNumber = currentchartnumber;

            InitializeData();

            InitializeChartInformation();

            InitializePicture();
            InitializeButtons();

            SetButtonsBounds(0);

            // Binds the first loaded row again, once layout is done, so the view and the
            // controller refer to the same row before the status bar is updated.
            InitializeCurrentDataRow();

            if (infoPanelController != null)
            {
                infoPanelController.SetStatusBar();
            }
        }


        /// <summary>
        /// The information panel runs from the left edge to just left of the picture panel, and
        /// down to one margin below the Enlarge link.
        /// </summary>
        public override void InitializeChartInformation()
        {
            panelChartInformation.Location = new Point(2, panelToolBarHeight + heightMargin);
            // Example: if panelDesignImage.Left were 633 and widthMargin 5, the panel would be 633
            // - 10 = 623 wide.
            panelChartInformation.Size = new Size(panelDesignImage.Left - widthMargin * 2, linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height + heightMargin);

            InitializeChartTitle();
            InitializeInformationLabel();
            InitializeInformationData();

            panelChartInformation.BringToFront();
        }

        /// <summary>
        /// The title is the stored design name when the controller has a row; otherwise it is the
        /// module's default chart title followed by the chart number.
        /// </summary>
        public override void InitializeChartTitle()
        {
            SystemUserDAO.Designs designDAO = new SystemUserDAO.Designs();

            labelChartTitle.Visible = true;
            labelChartTitle.Location = new Point(widthMargin, heightMargin);
            labelChartTitle.Size = new Size(panelDesignImage.Left - labelChartTitle.Left - widthMargin, 23);

            if (infoPanelController != null)
            {
                if (infoPanelController.currentDataRow != null)
                {
                    labelChartTitle.Text = infoPanelController.currentDataRow[designDAO.FIELD_DESIGNNAME].ToString();
                }
                else
                {
                    // A chart number of 0 is changed to 1 in the field itself, so the default
                    // title reads "... 1" and later titles use 1 as well.
                    if (currentChartNumber == 0)
                    {
                        currentChartNumber = 1;
                    }
                    // Without a module or module preference the label keeps whatever text it had
                    // before.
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
            // The 4-pixel line sits one margin under the title and spans the same width.
            panelLine.Location = new Point(widthMargin, labelChartTitle.Top + labelChartTitle.Height + heightMargin);
            panelLine.Size = new Size(panelDesignImage.Left - panelLine.Left - widthMargin, 4);
            panelLine.BringToFront();

            // The DAO instance is only used here to get the column name for the design name.
            designDAO = null;
        }

        /// <summary>
        /// The data label starts one margin to the right of the titles label and one margin under
        /// the line, and stretches down to the bottom of the Enlarge link.
        /// </summary>
        public override void InitializeInformationData()
        {
            labelChartInformationData.Visible = true;
            labelChartInformationData.Location = new Point(labelChartInformationTitles.Left +
                    labelChartInformationTitles.Width + widthMargin, panelLine.Top + panelLine.Height + heightMargin);

            labelChartInformationData.Size = new Size(panelLine.Width - labelChartInformationData.Left -
                widthMargin, linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height - labelChartInformationData.Top);

            SetChartInformationDataBounds();
        }

        /// <summary>
        /// Puts the panel at a fixed start position and size, decodes the record's embedded image
        /// into the picture box, shrinks the box to the image's aspect ratio, centres it, and then
        /// lets SetPictureBounds set the final 200 x 200 layout.
        /// </summary>
        public override void InitializePicture()
        {
            SystemUserDAO.Designs designDAO = new SystemUserDAO.Designs();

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
                    // A null column value becomes an empty string through ToString, so a record
                    // with no embedded image leaves the picture box image unchanged.
                    if (!string.IsNullOrEmpty(infoPanelController.currentDataRow[designDAO.FIELD_DESIGNEMBEDDEDIMAGE].ToString()))
                    {
                        if (infoPanelController.currentDataRow[designDAO.FIELD_DESIGNEMBEDDEDIMAGE].ToString() != "")
                        {
                            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
                            pictureBoxDesignImage.Image =
                                commonFormFunctions.GetDecodedImage(infoPanelController.currentDataRow[designDAO.FIELD_DESIGNEMBEDDEDIMAGE].ToString());
                            commonFormFunctions = null;
                        }
                    }
                }
            }

            if (pictureBoxDesignImage.Image != null)
            {
                if (pictureBoxDesignImage.Image.Height > pictureBoxDesignImage.Height)
                {
                    // Shrinking happens only when the image is taller than the box. Example: box
                    // 140 x 100, image 300 x 200 gives a height factor of 0.5 and a width of 150,
                    // which is too wide, so the width factor 140/300 is used and the box height
                    // becomes 93. For an image of 200 x 200 the width would be 100, which fits, so
                    // the box width is set to 100.
                    decimal decShrinkHeightFactor = ((decimal)pictureBoxDesignImage.Height) / ((decimal)pictureBoxDesignImage.Image.Height);

                    // Convert.ToInt32 on a decimal rounds to the nearest integer, with ties going
                    // to the even number.
                    int newWidth = Convert.ToInt32(((decimal)pictureBoxDesignImage.Image.Width) * decShrinkHeightFactor);
                   
                    if (newWidth > pictureBoxDesignImage.Width)
                    {
                        decimal decShrinkWidthFactor = ((decimal)pictureBoxDesignImage.Width) / ((decimal)pictureBoxDesignImage.Image.Width);

                        pictureBoxDesignImage.Height = Convert.ToInt32(((decimal)pictureBoxDesignImage.Image.Height) * decShrinkWidthFactor);
                    }
                    else
                    {
                        pictureBoxDesignImage.Width = Convert.ToInt32(((decimal)pictureBoxDesignImage.Image.Width) * decShrinkHeightFactor);
                    }
                }
            }

            if (panelDesignImage != null)
            {
                // The Enlarge link works only when there is an image to show.
                if (pictureBoxDesignImage.Image == null)
                {
                    linkLabelEnlargePicture.Enabled = false;
                }
                else
                {
                    linkLabelEnlargePicture.Enabled = true;
                }
                // The picture panel is right-aligned one margin from the panel edge and four
                // margins below the toolbar.
                panelDesignImage.Location = new Point(this.Width - panelDesignImage.Width - widthMargin,
                    panelToolBarHeight + (heightMargin * 4));

                // Centres the box in the panel; for example a 100-wide box in a 144-wide panel
                // gets Left 22.
                pictureBoxDesignImage.Left = (panelDesignImage.Width - pictureBoxDesignImage.Width) / 2;
                pictureBoxDesignImage.Top = (panelDesignImage.Height - pictureBoxDesignImage.Height) / 2;

                linkLabelEnlargePicture.Top = panelDesignImage.Top + panelDesignImage.Height + heightMargin;
                // The link is centred under the picture panel, one margin below it.
                linkLabelEnlargePicture.Left = (panelDesignImage.Width - linkLabelEnlargePicture.Width) / 2 + panelDesignImage.Left;

                panelDesignImage.BringToFront();
                pictureBoxDesignImage.BringToFront();
                linkLabelEnlargePicture.BringToFront();
                panelDesignImage.Refresh();
            }

            SetPictureBounds();

            designDAO = null;
        }

        /// <summary>
        /// Same layout as the overload without an argument. Because the argument is assigned to the
        /// picture box after any decoding, the box ends up showing the passed image; a null
        /// argument leaves it empty, and SetPictureBounds then disables the Enlarge link.
        /// </summary>
        public override void InitializePicture(Image image)
        {
            SystemUserDAO.Designs designDAO = new SystemUserDAO.Designs();
            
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
                    if (infoPanelController.currentDataRow[designDAO.FIELD_DESIGNEMBEDDEDIMAGE].ToString() != "")
                    {
                        if (infoPanelController.currentDataRow[designDAO.FIELD_DESIGNEMBEDDEDIMAGE].ToString() != "")
                        {
                            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
                            pictureBoxDesignImage.Image =
                                commonFormFunctions.GetDecodedImage(infoPanelController.currentDataRow[designDAO.FIELD_DESIGNEMBEDDEDIMAGE].ToString());
                            pictureBoxDesignImage.Image = image;
                            commonFormFunctions = null;
                        }
                        else
                        {
                            pictureBoxDesignImage.Image = null;
                        }
                    }
                }
            }
            pictureBoxDesignImage.Image = image;

            if (pictureBoxDesignImage.Image != null)
            {
                if (pictureBoxDesignImage.Image.Height > pictureBoxDesignImage.Height)
                {
                    decimal decShrinkHeightFactor = ((decimal)pictureBoxDesignImage.Height) / ((decimal)pictureBoxDesignImage.Image.Height);

                    int newWidth = Convert.ToInt32(((decimal)pictureBoxDesignImage.Image.Width) * decShrinkHeightFactor);

                    if (newWidth > pictureBoxDesignImage.Width)
                    {
                        decimal decShrinkWidthFactor = ((decimal)pictureBoxDesignImage.Width) / ((decimal)pictureBoxDesignImage.Image.Width);

                        pictureBoxDesignImage.Height = Convert.ToInt32(((decimal)pictureBoxDesignImage.Image.Height) * decShrinkWidthFactor);
                    }
                    else
                    {
                        pictureBoxDesignImage.Width = Convert.ToInt32(((decimal)pictureBoxDesignImage.Image.Width) * decShrinkHeightFactor);
                    }
                }
            }

            if (panelDesignImage != null)
            {
                // This overload keeps two margins to the right edge, but SetPictureBounds
                // afterwards resets the left position to one margin.
                panelDesignImage.Location = new Point(this.Width - panelDesignImage.Width - (widthMargin * 2),
                    panelToolBarHeight + (heightMargin * 4));

                pictureBoxDesignImage.Left = (panelDesignImage.Width - pictureBoxDesignImage.Width) / 2;
                pictureBoxDesignImage.Top = (panelDesignImage.Height - pictureBoxDesignImage.Height) / 2;

                panelDesignImage.BringToFront();
                pictureBoxDesignImage.BringToFront();
                panelDesignImage.Refresh();
            }

            SetPictureBounds();

            designDAO = null;
        }

        /// <summary>
        /// The filter panel is not used here; it is placed under the Enlarge link with zero width
        /// and hidden.
        /// </summary>
        public override void InitializeFilters()
        {
            panelFilteringObjects.Location = new Point(2, linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height + heightMargin);
            panelFilteringObjects.Size = new Size(0, 40);
            panelFilteringObjects.Visible = false;
        }

        /// <summary>
        /// The buttons panel spans the client width under the Enlarge link, and the buttons are
        /// lined up from the right: Delete, then Edit, then Add, each one margin apart.
        /// </summary>
        public override void InitializeButtons()
        {
            panelButtons.Location = new Point(2, linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height + heightMargin);
            panelButtons.Size = new Size(this.ClientSize.Width - (widthMargin * 2), 40);

            // Example: panel width 760, margin 5 and buttons 75 wide give Delete Left 675, Edit
            // 595 and Add 515.
            buttonDelete.Location = new Point(panelButtons.Width - (widthMargin * 2) - buttonDelete.Width,
                heightMargin);
            buttonEdit.Location = new Point(buttonDelete.Left - widthMargin - buttonEdit.Width,
                heightMargin);
            buttonAdd.Location = new Point(buttonEdit.Left - widthMargin - buttonAdd.Width,
                heightMargin);

            buttonAdd.Visible = true;
            buttonEdit.Visible = true;
            buttonDelete.Visible = true;

            // Edit is relabelled because on this panel it replaces the design's picture.
            buttonEdit.Text = "Edit Image";

            enableEditButtons();

            panelButtons.BringToFront();
        }
        #region Group Functionality not used

        /// <summary>
        /// ResizePanel still takes the bottom of this hidden panel to work out the panel height.
        /// </summary>
        public override void InitializeGroupHeadings()
        {
            panelGroupColumnHeadings.Visible = false;            
        }
      
        #endregion
        #endregion

        #region Data Management
        /// <summary>
        /// Takes the first row of the loaded table and gives the controller the same table and row,
        /// so the controller's title, picture and delete work see this record. A null or empty
        /// table leaves both rows as they were.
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
        }

        /// <summary>
        /// Unlike the overload without an argument, this one does not pass the row to the
        /// controller, and after a new row is added it calls InitializeCurrentID so the ID matches
        /// the row.
        /// </summary>
        public override void InitializeCurrentDataRow(string defaultName)
        {
            if (currentDataTable != null)
            {
                // When no design exists yet, a record is added to the loaded table with the given
                // name and blank or zero fields. The unit of measure is taken, in lower case, from
                // the module preference.
                if (currentDataTable.Rows.Count == 0)
                {
                    // All fields except the name and unit of measure are blank, zero or false.
                    SystemUserDAO.Designs designDAO = new SystemUserDAO.Designs();

                    string rootEmbFileName = "";
                    int chartIndex = 0;
                    decimal decStitchWidth = 0;
                    decimal decStitchHeight = 0;
                    string threadSpecs = "";
                    string measurement = "";

                    string timeUpdated = "";

                    string embeddedImage = "";
                    int defaultNumberOfColors = 0;

                    string notes = "";
                    bool toDelete = false;

                    if (currentModule != null)
                    {
                        if (currentModule.modulePreference != null)
                        {
                            measurement = currentModule.modulePreference.Measurement.ToString().ToLower();
                        }
                    }

                    designDAO.Add(currentDataTable, defaultName, rootEmbFileName, chartIndex,
                       decStitchWidth,
                        decStitchHeight, measurement, threadSpecs,
                        embeddedImage, defaultNumberOfColors,
                        timeUpdated, notes, toDelete);
                    designDAO = null;
                }
                currentDataRow = currentDataTable.Rows[0];
                InitializeCurrentID();
            }
        }

        /// <summary>
        /// Loads the design table for currentID through the DAO and binds its first row; if the ID
        /// matches no record, the table is empty and no row is bound.
        /// </summary>
        public override void InitializeData()
        {
            SystemUserDAO.Designs designDAO = new SystemUserDAO.Designs();

            currentDataTable = designDAO.Load(currentID);

            InitializeCurrentDataRow();
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Add opens a new design through the module's File New handler; without a module the click
        /// does nothing.
        /// </summary>
        public override void buttonAdd_Click(object sender, EventArgs e)
        {
            if (currentModule != null)
            {
                currentModule.menuItemFileNew_Click(sender, e);
            }
        }

        /// <summary>
        /// Opens PictureForm with the form's current image file name and embedded image text. Only
        /// on OK does it pass the title, the chosen file and the embedded image to the controller's
        /// EditPicture, copy them back to the form's labels, show the returned image and mark the
        /// panel and form dirty. Cancel changes nothing, and the dialog is disposed by the using
        /// block.
        /// </summary>
        public override void buttonEdit_Click(object sender, EventArgs e)
        {
            if (currentForm != null)
            {
                if (currentForm.labelImageFileName != null && currentForm.labelEmbeddedImage != null)
                {
                    using (pictureForm =
                        new PictureForm(currentForm.labelImageFileName.Text,
                        currentForm.labelEmbeddedImage.Text, mdiParent, currentModule))
                    {
                        if (pictureForm.ShowDialog(this) == DialogResult.OK)
                        {
                            // The name passed on is whatever the title label shows, set last by
                            // InitializeChartTitle or SetChartInformationDataBounds.
                            string name = labelChartTitle.Text;
                            string fileName = pictureForm.textBoxFileName.Text;
                            string embeddedImage = pictureForm.labelEmbeddedImage.Text;

                            // If there is no controller, the image stays null, so the picture box
                            // is cleared when bounds are redrawn.
                            Image pictureImage = null;
                            if (infoPanelController != null)
                            {
                                pictureImage = infoPanelController.EditPicture(name,
                                    fileName, embeddedImage);
                                
                            }

                            // picture loaded
                            currentForm.labelImageFileName.Text = fileName;
                            currentForm.labelEmbeddedImage.Text = embeddedImage;
                            
                               // will set bounds for both picture and text position
                            SetChartInformationDataBounds(pictureImage); 

                            // The dirty flags are set before the buttons are refreshed, because
                            // for a new record (ID 0) enableEditButtons enables Delete only when
                            // the form is dirty.
                            SetDirtyFlags(true);

                            if (currentForm != null)
                            {
                                currentForm.EnableMenuItems();
                            }
                            enableEditButtons();
                        }
 
                    }
                }
            }

            addEditItem = null;
        }

        /// <summary>
        /// Asks for confirmation, using the form's delete message when there is a form. On Yes, the
        /// controller gets the grid's current row (if a grid is present) and the panel's ID, then
        /// deletes. Only a successful delete refreshes the title, clears the parent's caption,
        /// updates menus and buttons and has the module close the chart and remove the entry from
        /// its available panel under the "DESIGN" key.
        /// </summary>
        public override void buttonDelete_Click(object sender, EventArgs e)
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            string message = "Are you sure you want to delete this embroideryDesign from this category?";
            if (currentForm != null)
            {
                message = currentForm.GetDeleteMessage();
            }
            string caption = "Confirm Delete";
            DialogResult resp = commonFormFunctions.MsgBox(null, message, caption, MessageBoxButtons.YesNo);
            if (resp == DialogResult.Yes)
            {
                if (infoPanelController != null)
                {
                    if (currentDatagridView != null)
                    {
                        infoPanelController.currentDataRow = currentDatagridView.CurrentDataRow;
                    }
                    infoPanelController.currentID = currentID;

                    bool deleted = infoPanelController.Delete();

                    if (deleted)
                    {
                        // SetChartInformationData is called before the bounds method, which then
                        // sets the title from the controller's row and refreshes the status bar.
                        SetChartInformationData();
                        SetChartInformationDataBounds();

                        // Clears the caption that SetChartInformationDataBounds has just given the
                        // parent.
                        this.Parent.Text = "";

                        if (currentForm != null)
                        {
                            currentForm.EnableMenuItems();
                        }
                        enableEditButtons();

                        if (currentModule != null)
                        {
                            currentModule.CloseCurrentChart(true, true);

                            currentModule.DeleteFromAvailablePanel("DESIGN", currentID);
                        }
                    }
                }
            }
            commonFormFunctions = null;

        }
        #endregion

        #region Display and Bounds
        /// <summary>
        /// Moving to a new top only changes Top; a full relayout happens only when the width
        /// changes. The picture is placed first because the information area's width depends on
        /// panelDesignImage.Left, and the height ends two margins below the group headings panel.
        /// </summary>
        public override void ResizePanel(int chartWidth, int top)
        {
            if (this.Top != top)
            {
                this.Top = top;
            }
            if (this.Width != chartWidth)
            {
                this.Width = chartWidth;

                SetPictureBounds();
                SetChartInformationBounds();

                SetSwatchBounds();

                SetGroupColumnsBounds();

                SetButtonsBounds(0);
                SetFiltersBounds();
                this.Height = panelGroupColumnHeadings.Top + panelGroupColumnHeadings.Height +
                    heightMargin+heightMargin;

                panelChartInformation.BringToFront();
                panelDesignImage.BringToFront();
                panelButtons.BringToFront();
                panelGroupColumnHeadings.BringToFront();
            }

        }

        public override void ResizePanel(int chartWidth, int top, int spacerLeft)
        {
            ResizePanel(chartWidth, top);
        }

        /// <summary>
        /// Lines the information panel up with the top of the picture panel, makes it reach one
        /// margin short of the picture's left edge, and extends it down to one margin below the
        /// Enlarge link.
        /// </summary>
        public override void SetChartInformationBounds()
        {

            if (panelChartInformation != null)
            {
                if (panelDesignImage != null)
                {
                    if (panelChartInformation.Top != panelDesignImage.Top)
                        panelChartInformation.Top = panelDesignImage.Top;

                    if (panelChartInformation.Width != panelDesignImage.Left - widthMargin)
                        panelChartInformation.Width = panelDesignImage.Left - widthMargin;

                    // Example: link Top 330, link Height 15, margin 5 and panel Top 50 give a
                    // height of 330 + 15 + 5 - 50 = 300.
                    if (panelChartInformation.Height != linkLabelEnlargePicture.Top
                        + linkLabelEnlargePicture.Height + heightMargin -
                        panelChartInformation.Top)
                        panelChartInformation.Height = linkLabelEnlargePicture.Top
                            + linkLabelEnlargePicture.Height + heightMargin -
                            panelChartInformation.Top;

                    // The title stops two margins before the picture panel, keeping its current
                    // height.
                    if (labelChartTitle.Size != new Size(panelDesignImage.Left - labelChartTitle.Left - (widthMargin*2), labelChartTitle.Height))
                        labelChartTitle.Size = new Size(
                            panelDesignImage.Left - labelChartTitle.Left - (widthMargin*2), labelChartTitle.Height);

                    labelChartTitle.BringToFront();
                }
                if (labelChartInformationData.Width != panelChartInformation.Width - labelChartInformationData.Left -
                    (widthMargin*2))
                    labelChartInformationData.Width = panelChartInformation.Width - labelChartInformationData.Left -
                    (widthMargin*2);
                
                // Here the line is placed four margins under the title, while InitializeChartTitle
                // puts it one margin under.
                if (panelLine.Top != labelChartTitle.Top + labelChartTitle.Height + (heightMargin*4))
                    panelLine.Top = labelChartTitle.Top + labelChartTitle.Height + (heightMargin*4);

                if (panelLine.Width != panelChartInformation.Width - (widthMargin * 2))
                    panelLine.Width = panelChartInformation.Width - (widthMargin * 2);

                panelLine.BringToFront();
                panelChartInformation.BringToFront();
            }
        }

        /// <summary>
        /// Despite its name this method sets the title text: the stored design name, or "Embroidery
        /// File N" when there is no row or the name is empty, with the form's name box taking
        /// priority over that default when it has text. The title is shown in the label, the panel
        /// caption and the parent's caption, and then the status bar is updated.
        /// </summary>
        public override void SetChartInformationDataBounds()
        {
            string title = "";

            string informationData = "";
            // Example: no row, chart number 3 and an empty name box give "Embroidery File 3"; with
            // "Rose" typed in the name box the title is "Rose".
            if (infoPanelController.currentDataRow == null)
            {
                title = "Embroidery File " + currentChartNumber;
                if (currentForm != null)
                {
                    if (currentForm.textBoxName != null)
                    {
                        if (currentForm.textBoxName.Text != "")
                        {
                            title = currentForm.textBoxName.Text;
                        }
                    }
                }
            }
            else
            {
                SystemUserDAO.Designs designDAO = new SystemUserDAO.Designs();
                if (infoPanelController != null)
                {
                    title = infoPanelController.currentDataRow[designDAO.FIELD_DESIGNNAME].ToString();
                }
                designDAO = null;

                // A stored but empty name falls back the same way as a missing row.
                if (title == "")
                {
                    title = "Embroidery File " + currentChartNumber;
                    if (currentForm != null)
                    {
                        if (currentForm.textBoxName != null)
                        {
                            if (currentForm.textBoxName.Text != "")
                            {
                                title = currentForm.textBoxName.Text;
                            }
                        }
                    }
                }
            }

            labelChartTitle.Text = title;
            this.Text = title;
            if (this.Parent != null)
            {
                this.Parent.Text = title;
            }


            labelChartInformationData.Text = informationData;

            labelChartTitle.BringToFront();
            labelChartInformationData.BringToFront();

            if (infoPanelController != null)
            {
                infoPanelController.SetStatusBar();
            }
        }

        /// <summary>
        /// Refreshes the title first, then shows the given image and redoes the picture layout;
        /// passing null clears the picture and disables the Enlarge link.
        /// </summary>
        public override void SetChartInformationDataBounds(Image image)
        {
            SetChartInformationDataBounds();

            pictureBoxDesignImage.Image = image;
            SetPictureBounds();
        }

        /// <summary>
        /// Keeps the unused filter panel at zero width, behind the other controls and hidden.
        /// </summary>
        public override void SetFiltersBounds()
        {
            panelFilteringObjects.Top = linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height + heightMargin;
            panelFilteringObjects.Width = 0;
            panelFilteringObjects.SendToBack();
            panelFilteringObjects.Visible = false;
        }

        /// <summary>
        /// ResizePanel calls this empty hook; a derived class can override it to place group
        /// columns.
        /// </summary>
        public virtual void SetGroupColumnsBounds()
        {
        }

        /// <summary>
        /// Runs only while the picture box is visible. It makes the picture panel a 200 x 200
        /// square right-aligned one margin from the edge, sizes the box to fill it at (2, 2), puts
        /// the Enlarge link under it, draws the image through SetImage and then fits the
        /// information area to the new picture position.
        /// </summary>
        public override void SetPictureBounds()
        {
            if (pictureBoxDesignImage != null && pictureBoxDesignImage.Visible)
            {
                if (panelDesignImage.Height != 200)
                    panelDesignImage.Height = 200;

                if (panelDesignImage.Width != panelDesignImage.Height)
                    panelDesignImage.Width = panelDesignImage.Height;

                if (panelDesignImage.Left != this.Width - panelDesignImage.Width - widthMargin)
                    panelDesignImage.Left = this.Width - panelDesignImage.Width - widthMargin;

                if (pictureBoxDesignImage.Size != new Size(panelDesignImage.Width, panelDesignImage.Height))
                    pictureBoxDesignImage.Size = new Size(panelDesignImage.Width, panelDesignImage.Height);

                // Because the box now has the same width as the panel, this centring gives 0, and
                // the next step moves the box to (2, 2).
                if (pictureBoxDesignImage.Left != (panelDesignImage.Width - pictureBoxDesignImage.Width) / 2)
                    pictureBoxDesignImage.Left = (panelDesignImage.Width - pictureBoxDesignImage.Width) / 2;

                if (pictureBoxDesignImage.Location != new Point(2,2))
                        pictureBoxDesignImage.Location = new Point(2,2);

                if (linkLabelEnlargePicture.Top != panelDesignImage.Top + panelDesignImage.Height + heightMargin)
                    linkLabelEnlargePicture.Top = panelDesignImage.Top + panelDesignImage.Height + heightMargin;
                // Example: panel Left 555 and width 200 with a link 100 wide give a link Left of
                // 50 + 555 = 605.
                if (linkLabelEnlargePicture.Left != (panelDesignImage.Width - linkLabelEnlargePicture.Width) / 2 + panelDesignImage.Left)
                    linkLabelEnlargePicture.Left = (panelDesignImage.Width - linkLabelEnlargePicture.Width) / 2 + panelDesignImage.Left;

                linkLabelEnlargePicture.BringToFront();
                panelDesignImage.Refresh();

                SetImage(pictureBoxDesignImage);

                if (panelDesignImage != null)
                {
                    panelDesignImage.Refresh();
                }
         


                // The link is enabled or disabled from the image left in the box after SetImage.
                if (pictureBoxDesignImage.Image == null)
                {
                    linkLabelEnlargePicture.Enabled = false;
                }
                else
                {
                    linkLabelEnlargePicture.Enabled = true;
                }

                // The information area depends on the picture panel's left edge and on the link's
                // position, so it is refitted after both have moved; SetChartInformationBounds
                // does not call back into this method.
                SetChartInformationBounds();
            }
        }
        #endregion

          #region Button Management

        public override void EnableButtons()
        {
            enableEditButtons();
            enableThreadButtons();
        }

        /// <summary>
        /// Add and Edit are always enabled. Delete is enabled for a saved record (non-zero ID); for
        /// a new record it is enabled only when the owning form has unsaved changes, and it is
        /// disabled when there is no form.
        /// </summary>
        public override void enableEditButtons()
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
        }
        #endregion

        #region Save Management
        // Not used in this form
        public override Boolean Save()
        {
            // Always reports success and writes nothing.
            Boolean saved = true;
            return saved;
        }


        #endregion

        #region Status Bar
        public override void SetStatusBar(string title)
        {
            // Example: "Rose" becomes "Rose EmbroideryDesign" in the status bar's parent panel.
            string defaultTitle = title + " EmbroideryDesign";

            if (suiteStatusBar != null)
            {
                suiteStatusBar.UpdateCurrentParentPanel(defaultTitle);
            }
        }
        #endregion

        #region Tools Menu
        /// <summary>
        /// Updates the shared system-table menu items first, then asks the module to disable the
        /// other tools and enable only refresh, refresh images, delete from filesystem, convert and
        /// export. Thumbnail, rotate, mirror, flip, image manipulation and subagent cleanup stay
        /// off. The flags are passed by position, so their order has to match the module's
        /// parameter list.
        /// </summary>
        public override void EnableMenuItems_Tools()
        {
            EnableMenuItems_Tools_SystemTables();

            Boolean disableallothers = true;
            Boolean enableRefresh = true;
            Boolean enableRefreshImages = true;
            Boolean enableDeleteFilesystem = true;
            Boolean enableConvert = true;
            Boolean enableExport = true;


            Boolean enableRegenerateThumbnail = false;
            Boolean enableImageRotate90 = false;
            Boolean enableImageRotate180 = false;
            Boolean enableImageRotate90CCW = false;
            Boolean enableImageMirror = false;
            Boolean enableImageFlip = false;
            Boolean enableImageManipulations = false;
            Boolean enableCleanSubagents = false;

            if (currentModule != null)
            {
                currentModule.EnableMenuItems_Tools(disableallothers, enableRefresh, enableRefreshImages,
                    enableDeleteFilesystem, enableConvert, enableExport, 
                    enableRegenerateThumbnail, enableImageRotate90, enableImageRotate180, enableImageRotate90CCW, enableImageMirror, enableImageFlip, enableImageManipulations, 
                    enableCleanSubagents);
            }
        }
        #endregion

        #region Module Routines

        /// <summary>
        /// Both this panel and the owning form are set to the given state, so either one can trigger the
        /// unsaved-change handling.
        /// </summary>
        public override void SetDirtyFlags(bool isdirty)
        {
            IsDirty = isdirty;
            if (currentForm != null)
            {
                currentForm.IsDirty = isdirty;
            }
        }

        #endregion
    }
}
