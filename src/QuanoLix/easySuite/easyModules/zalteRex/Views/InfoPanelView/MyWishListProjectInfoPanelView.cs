/*
 * Builds and runs the wish-list info panel: it loads the current module's list rows, shows the
 * selected list's name, last-updated date, notes and embedded picture, and lets the user add, edit
 * or delete lists. InitializeData fills parentDataTable once and picks currentDataRow, which
 * InitializeCurrentDataRow and the combo box handler keep in step with the same fields on
 * infoPanelController. The controller performs Add, Edit, Delete and status bar updates against
 * those shared tables and rows. After each change the view redraws the text and picture and
 * re-filters the links view by currentID. InitializePanel sets up the layout once, and ResizePanel
 * recomputes it whenever the width changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.easyModules.zalteRex.Views.LinksView;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditItemView;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.InfoPanelView
{
    /// <summary>
    /// Info panel for wish lists, shown above a links view that lists the projects of the selected
    /// list.
    /// </summary>
    public class MyWishListProjectInfoPanelView : IInfoPanelView
    {
        private const string MODULENAME = "MyWishListProjectInfoPanelView.cs";

        #region Constructors

        /// <summary>
        /// InitializeComponent runs first so every control exists before anything positions it. No
        /// data is loaded and nothing is laid out here; InitializePanel must be called before the
        /// panel is used.
        /// </summary>
        public MyWishListProjectInfoPanelView(SuiteStatusBar suitestatusbar, ILinksView currentlinksview, easyModule currentmodule, Panel paneltoolbarpanel)
        {
            InitializeComponent();
            suiteStatusBar = suitestatusbar;
            currentLinksView = currentlinksview;
            currentModule = currentmodule;
            panelToolBarPanel = paneltoolbarpanel;
            // The controller is given the same status bar and module. Later the view copies its
            // tables and current row onto the controller, so both work on the same objects.
            infoPanelController = new MyWishListProjectInfoPanelController(suitestatusbar, currentmodule);
        }        
        #endregion //Constructors

        

        #region Multi-Row Data Retrieval and Control

        /// <summary>
        /// retrieves a datatable containing the data loaded from the database into a dataset
        /// </summary>
        public override void InitializeData()
        {
            // The database is read only on the first call. Later calls find parentDataTable set,
            // skip the load and only recompute the current row.
            if (parentDataTable == null)
            {
                MyWishListLists myWishListLists = new MyWishListLists();
                parentDataTable = myWishListLists.LoadByModule(currentModuleID);
                // At first currentDataTable is the very same table object as parentDataTable, not
                // a copy.
                currentDataTable = parentDataTable;
                if (infoPanelController != null)
                {
                    // The controller gets references to the same tables, so rows it adds or
                    // deletes are the rows this view shows.
                    infoPanelController.parentDataTable = parentDataTable;
                    infoPanelController.currentDataTable = currentDataTable;
                }
                myWishListLists = null;
            }
            // This runs on every call, including when the table was already loaded.
            InitializeCurrentDataRow();
        }

        /// <summary>
        /// sets the current data row
        /// </summary>
        public override void InitializeCurrentDataRow()
        {
            #region check input

            // The first row is the default. If the table is empty, currentDataRow keeps whatever
            // it held before, which may be null.
            if (parentDataTable != null)
            {
                if (parentDataTable.Rows.Count > 0)
                {
                    currentDataRow = parentDataTable.Rows[0];
                }

                if (currentDataRow != null)
                {
                    DataRow[] dataRows = null;
                    if (comboBox != null)
                    {
                        if (comboBox.SelectedItem != null)
                        {
                            MyWishListLists myWishListLists = new MyWishListLists();
                            // Single quotes are doubled so a name with an apostrophe, such as
                            // Kid's Toys, becomes 'Kid''s Toys' and stays valid inside the filter
                            // expression. If no row matches the combo text, the first row stays
                            // current.
                            dataRows = parentDataTable.Select(myWishListLists.FIELD_MYWISHLISTLISTNAME + " = '" + comboBox.SelectedItem.ToString().Replace("'", "''") + "'");
                            myWishListLists = null;
                        }
                    }
                    if (dataRows != null)
                    {
                        if (dataRows.Length > 0)
                        {
                            currentDataRow = dataRows[0];
                        }
                    }
                }
            }
            // The controller's row is overwritten on every call, even with null, so both sides
            // always point at the same row.
            if (infoPanelController != null)
            {
                infoPanelController.currentDataRow = currentDataRow;
            }

            #endregion //check input
        }

        #endregion //Multi-Row Data Retrieval and Control

        #region Generics

        /// <summary>
        /// sets the size, position and locations for panels and controls on this form
        /// </summary>
        public override void InitializePanel(int paneltoolbarheight)
        {
            // Every section's top is measured from this toolbar height.
            panelToolBarHeight = paneltoolbarheight;

            // Data is loaded before anything is drawn, because the title, the picture and the
            // button enabling all read currentDataRow.
            InitializeData();
            InitializeChartInformation();
            InitializePicture();            
            InitializeButtons();            
            // SetButtonsBounds(0) recomputes the button panel's size and position from the button
            // widths. It replaces what InitializeButtons just set and right-aligns the three
            // buttons.
            SetButtonsBounds(0);
            InitializeFilters();            
            if (infoPanelController != null)
            {
                // This calls the controller's LoadComboBox and hands it the combo box. It is not
                // this class's parameterless LoadComboBox.
                infoPanelController.LoadComboBox(comboBox);
            }
            InitializeGroupHeadings();
            if (infoPanelController != null)
            {
                infoPanelController.SetStatusBar();
            }
        }

        #endregion //Generics

        #region Chart Information Section

        /// <summary>
        /// sets the size, position and location of the panel around the chart information section
        /// </summary>
        public override void InitializeChartInformation()
        {
            // The section starts two pixels from the left, just below the toolbar. Its height
            // starts as the whole control height; ResizePanel later shrinks it through
            // SetChartInformationBounds.
            panelChartInformation.Location = new Point(2, panelToolBarHeight + heightMargin);
            panelChartInformation.Size = new Size(this.Width - (widthMargin * 2), this.Height);
            InitializeChartTitle();
            InitializeInformationLabel();
            InitializeInformationData();
            panelChartInformation.BringToFront();
        }

        /// <summary>
        /// sets the size, position and location of the chart title
        /// </summary>
        public override void InitializeChartTitle()
        {
            MyWishListLists myWishListLists = new MyWishListLists();
            labelChartTitle.Visible = true;
            labelChartTitle.Location = new Point(widthMargin, heightMargin);
            labelChartTitle.Size = new Size(this.Width - labelChartTitle.Left - widthMargin, 23);
            // If the controller has no current row, the title keeps its previous text.
            if (infoPanelController != null)
            {
                if (infoPanelController.currentDataRow != null)
                {
                    labelChartTitle.Text = infoPanelController.currentDataRow[myWishListLists.FIELD_MYWISHLISTLISTNAME].ToString();;
                }
            }
            labelChartTitle.BringToFront();
            panelLine.Visible = true;
            // A four-pixel rule sits one margin below the title.
            panelLine.Location = new Point(widthMargin, labelChartTitle.Top + labelChartTitle.Height + heightMargin);
            panelLine.Size = new Size(this.Width - panelLine.Left - widthMargin, 4);
            panelLine.BringToFront();

            myWishListLists = null;
        }

        /// <summary>
        /// sets the size, position and location of the information label
        /// </summary>
        public override void InitializeInformationLabel()
        {
            string strInformationTitle = "";

            labelChartInformationTitles.Visible = true;
            labelChartInformationTitles.Location = new Point(widthMargin, panelLine.Top + panelLine.Height + heightMargin);
            // The width is fixed at 140 minus one margin. The height reaches down to the bottom of
            // the enlarge-picture link, wherever that link sits at the time of the call.
            labelChartInformationTitles.Size = new Size(140 - widthMargin, (linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height) - labelChartInformationTitles.Top - heightMargin);

            // The two captions line up with the two parts SetChartInformationDataBounds writes
            // into the data label: the date, a line break, then the notes.
            strInformationTitle = strInformationTitle + "Last Updated:  " + System.Environment.NewLine;
            strInformationTitle = strInformationTitle + "Notes:  ";
            labelChartInformationTitles.Text = strInformationTitle;
            labelChartInformationTitles.BringToFront();
        }

        /// <summary>
        /// sets the size, position and location of the information data
        /// </summary>
        public override void InitializeInformationData()
        {
            labelChartInformationData.Visible = true;
            // The data label starts to the right of the caption label, at the same top, and fills
            // the remaining width and height.
            labelChartInformationData.Location = new Point(labelChartInformationTitles.Left + labelChartInformationTitles.Width + widthMargin, panelLine.Top + panelLine.Height + heightMargin);
            labelChartInformationData.Size = new Size(panelLine.Width - labelChartInformationData.Left - widthMargin, this.Height - labelChartInformationData.Top);

            // The text is filled in only after the label has been positioned.
            SetChartInformationDataBounds();
        }
        #endregion //Chart Information Section

        #region Picture Section

        /// <summary>
        /// sets the size, position and location of any pictures
        /// </summary>
        public override void InitializePicture()
        {
            MyWishListLists myWishListLists = new MyWishListLists();

            // These starting coordinates are temporary; the image panel is moved to the right edge
            // further down.
            if (panelDesignImage != null)
            {
                panelDesignImage.Visible = true;
                panelDesignImage.Location = new Point(633, panelToolBarHeight);
                panelDesignImage.Size = new Size(144, 113);
            }
            pictureBoxDesignImage.Visible = true;
            // With no current row, the picture box keeps its previous image.
            if (currentDataRow != null)
            {
                // A DBNull column converts to an empty string here, so a list with no stored image
                // takes the else branch and the picture is cleared.
                if (currentDataRow[myWishListLists.FIELD_MYWISHLISTLISTEMBEDDEDIMAGE].ToString() != null)
                {
                    if (currentDataRow[myWishListLists.FIELD_MYWISHLISTLISTEMBEDDEDIMAGE].ToString() != "")
                    {
                        CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
                        pictureBoxDesignImage.Image = commonFormFunctions.GetDecodedImage(currentDataRow[myWishListLists.FIELD_MYWISHLISTLISTEMBEDDEDIMAGE].ToString());
                        commonFormFunctions = null;
                    }
                    else
                    {
                        pictureBoxDesignImage.Image = null;
                    }
                }
            }

            // The box is resized only when the image is taller than the box; a wide but short
            // image leaves the box unchanged. The box keeps its new size, so later calls compare
            // against the shrunk box.
            if (pictureBoxDesignImage.Image != null)
            {
                // Example with a 140x100 box and a 400x200 image: ratio = 100/200 = 0.5 and the
                // scaled width is 200, which exceeds 140, so the width ratio 140/400 = 0.35 gives
                // a box height of 70. With a 100x200 image the scaled width is 50, so the box
                // width becomes 50.
                if (pictureBoxDesignImage.Image.Height > pictureBoxDesignImage.Height)
                {
                    decimal height = decimal.Parse(pictureBoxDesignImage.Height.ToString());
                    decimal imageHeight = decimal.Parse(pictureBoxDesignImage.Image.Height.ToString());
                    decimal ratio = height / imageHeight;
                    int intWidth = Convert.ToInt32(pictureBoxDesignImage.Image.Width * ratio);
                    if (intWidth > pictureBoxDesignImage.Width)
                    {
                        decimal width = decimal.Parse(pictureBoxDesignImage.Width.ToString());
                        decimal imageWidth = decimal.Parse(pictureBoxDesignImage.Image.Width.ToString());
                        decimal imageRatio = width / imageWidth;
                        pictureBoxDesignImage.Height = Convert.ToInt32(pictureBoxDesignImage.Image.Height * imageRatio);
                    }
                    else
                    {
                        pictureBoxDesignImage.Width = Convert.ToInt32(pictureBoxDesignImage.Image.Width * ratio);
                    }
                }
            }

            if (panelDesignImage != null)
            {
                // The image panel is pinned to the right edge, two margins in from it and one
                // margin from the top. The picture is centred inside it; for example, a 144-wide
                // panel and a 50-wide box give a left of 47.
                panelDesignImage.Location = new Point(this.Width - panelDesignImage.Width - (widthMargin * 2), heightMargin);
                pictureBoxDesignImage.Left = (panelDesignImage.Width - pictureBoxDesignImage.Width) / 2;
                pictureBoxDesignImage.Top = (panelDesignImage.Height - pictureBoxDesignImage.Height) / 2;
                panelDesignImage.BringToFront();
                pictureBoxDesignImage.BringToFront();
                panelDesignImage.Refresh();
            }

            // SetPictureBounds then places the enlarge link centred under the image panel.
            SetPictureBounds();

            myWishListLists = null;
        }
        #endregion //Picture Section

        #region Filter Section

        /// <summary>
        /// sets the size, position and location of the filter section
        /// </summary>
        public override void InitializeFilters()
        {
            // The filter panel sits one margin below the chart section and takes half the control
            // width. SetFiltersBounds later replaces this width on resize.
            panelFilteringObjects.Location = new Point(2, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            panelFilteringObjects.Size = new Size((this.Width - widthMargin) / 2, 40);

            labelComboBox.Size = new Size(100, 23);
            // With a panel height of 40 and a label height of 23, the top is 40/2 - 23/3 = 20 - 7
            // = 13 in integer arithmetic.
            labelComboBox.Location = new Point(2, (panelFilteringObjects.Height / 2) - (labelComboBox.Height / 3));
            labelComboBox.Text = "WishList List:";
            labelComboBox.Visible = true;

            // The combo box starts one margin from the top. SetFiltersBounds later centres it
            // vertically at 40/2 - 23/2 = 9.
            comboBox.Location = new Point(labelComboBox.Left + labelComboBox.Width, heightMargin);
            comboBox.Size = new Size(panelFilteringObjects.Width - comboBox.Left, 23);
            comboBox.Visible = true;
            comboBox.BringToFront();

            panelFilteringObjects.Visible = true;
        }        
        #endregion //Filter Section

        #region Button Section

        /// <summary>
        /// sets the size, position and location of the button panel and its buttons
        /// </summary>
        public override void InitializeButtons()
        {
            // The buttons start right-aligned in the order Add, Edit, Delete, with Delete two
            // margins in from the panel's right edge.
            panelButtons.Location = new Point(panelFilteringObjects.Left + panelFilteringObjects.Width + widthMargin, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            panelButtons.Size = new Size(((this.Width - (widthMargin * 2)) / 2), 40);

            buttonDelete.Location = new Point(panelButtons.Width - (widthMargin * 2) - buttonDelete.Width, heightMargin);
            buttonEdit.Location = new Point(buttonDelete.Left - widthMargin - buttonEdit.Width, heightMargin);
            buttonAdd.Location = new Point(buttonEdit.Left - widthMargin - buttonAdd.Width, heightMargin);
            buttonAdd.Visible = true;
            buttonEdit.Visible = true;
            buttonDelete.Visible = true;

            // Edit and Delete are enabled only when there is a current row.
            EnableEditButtons();
            panelButtons.BringToFront();
        }        
        #endregion //Button Section

        #region Group Headings Section

        /// <summary>
        /// sets the size, position, and location for the group column headings
        /// </summary>
        public override void InitializeGroupHeadings()
        {
            int intHeight = 0;
            int intSourceWidth = 0;
            int intMatchWidth = 0;
            int intSpacerWidth = 0;

            panelGroupColumnHeadings.Location = new Point(2, panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin);
            // With every width and height at zero, the headings container and its three child
            // panels start with no size. In the shown code only SetGroupColumnsBounds resizes the
            // container, and it sets only its width and top.
            panelGroupColumnHeadings.Size = new Size(0, 0);

            panelSource.Size = new Size(intSourceWidth, 0);
            panelSource.Location = new Point(0, 0);

            panelSpacer.Size = new Size(intSpacerWidth, intHeight);
            panelSpacer.Location = new Point(panelSource.Left + panelSource.Width, heightMargin);

            panelMatch.Size = new Size(intMatchWidth, intHeight);
            panelMatch.Location = new Point(panelSpacer.Left + panelSpacer.Width, heightMargin);
            panelGroupColumnHeadings.BringToFront();
        }

        #endregion //Group Headings Section

        #region ComboBox Section

        /// <summary>
        /// populates the combobox
        /// </summary>
        public override void LoadComboBox()
        {
            MyWishListLists myWishListLists = new MyWishListLists();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            ClearComboBox(comboBox);

            if (parentDataTable != null)
            {
                // An empty filter returns all current rows in table order; rows marked deleted are
                // left out.
                DataRow[] dataRows = parentDataTable.Select("");

                foreach (DataRow currentRow in dataRows)
                {
                    // Items hold the display-formatted name, not the raw stored name. The lookups
                    // in InitializeCurrentDataRow and the combo handler compare item text with the
                    // stored name.
                    comboBox.Items.Add(commonFormatFunctions.FormatStringForDisplay(currentRow[myWishListLists.FIELD_MYWISHLISTLISTNAME].ToString()));
                }
                // The controller is pointed at the first list's name, or at an empty string when
                // the table has no rows.
                string myWishListListName = "";
                if (dataRows.Length > 0)
                {
                    myWishListListName = dataRows[0][myWishListLists.FIELD_MYWISHLISTLISTNAME].ToString();
                }
                if (infoPanelController != null)
                {
                    infoPanelController.SetCurrentDataRow(myWishListListName);
                }
            }
            // The handler is called directly so that the row, currentID, the links filter and the
            // status bar are updated even when setting SelectedItem did not change the selection.
            if (currentDataRow != null)
            {
                if (comboBox != null)
                {
                    comboBox.SelectedItem = commonFormatFunctions.FormatStringForDisplay(currentDataRow[myWishListLists.FIELD_MYWISHLISTLISTNAME].ToString());
                    comboBox_SelectedIndexChanged(new object(), new EventArgs());
                }
            }
            else
            {
                // With no current row, the first item is selected. The first table row is then
                // made current after the handler has run.
                if (comboBox.Items.Count > 0)
                {
                    comboBox.SelectedIndex = 0;
                    comboBox_SelectedIndexChanged(new object(), new EventArgs());
                    if (parentDataTable != null)
                    {
                        currentDataRow = parentDataTable.Rows[0];
                    }
                }
            }

            comboBox.Visible = true;
            commonFormatFunctions = null;
            myWishListLists = null;
        } 
        #endregion //ComboBox Section

        #region Events

        /// <summary>
        /// sets the value for the current data row based on what item in the combobox is selected.  Also sets the chart information for the current data row and filters the linksview
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        public override void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With nothing selected, the row and currentID keep their previous values, but the
            // display, the links filter and the status bar are still refreshed.
            if (comboBox.SelectedItem != null)
            {
                MyWishListLists myWishListLists = new MyWishListLists();
                // Single quotes are doubled so the name can be embedded in the quoted filter
                // expression on the next lines.
                string strSelectedStoredProcedure = comboBox.SelectedItem.ToString().Replace( "'", "''");
                DataRow dataRow = myWishListLists.Find(this.currentDataTable, strSelectedStoredProcedure);
                // The lookup runs against the MyWishListLists object's own currentDataTable, after
                // Find has been called with this view's table.
                DataRow[] dataRows = myWishListLists.currentDataTable.Select(myWishListLists.FIELD_MYWISHLISTLISTNAME + " = '" + strSelectedStoredProcedure + "'");

                // The current row and currentID change only when a match exists and the controller
                // is present. With duplicate names, the first matching row wins.
                if (dataRows.Length > 0)
                {
                    if (infoPanelController != null)
                    {
                        infoPanelController.currentDataRow = dataRows[0];
                        // The ID column is converted through its string form, so a value that is
                        // not numeric throws a FormatException here.
                        currentID = Convert.ToInt32(infoPanelController.currentDataRow[myWishListLists.FIELD_MYWISHLISTLISTID].ToString());
                        this.currentDataRow = infoPanelController.currentDataRow;
                    }
                }
                myWishListLists = null;
            }
            // The text, the title and the picture are redrawn whether or not a new row was found.
            SetChartInformationDataBounds();

            if (currentLinksView != null)
            {
                // The links view shows the projects of currentID, with or without deleted ones
                // depending on the checkbox.
                currentLinksView.ApplyFilter(currentID, checkBoxShowDeleted.Checked);
                currentLinksView.Refresh();
            }

            if (infoPanelController != null)
            {
                infoPanelController.SetStatusBar();
            }
        }

        /// <summary>
        /// filters the linksview items based on the isdeleted property.  Deleted items all have their respective isdeleted property set to 1.  Everything else has it set to 0
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        public override void checkBoxShowDeleted_CheckedChanged(object sender, EventArgs e)
        {
            // Only the filter changes here; the current row and the status bar are left alone, and
            // no Refresh call follows, unlike in the combo handler.
            if (currentLinksView != null)
            {
                currentLinksView.ApplyFilter(currentID, checkBoxShowDeleted.Checked);
            }
        }

        /// <summary>
        /// creates an instance of the add form, shows the add form, reads the add form outputs, writes the add form outputs to the database and adds the new list to the combobox
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        public override void buttonAdd_Click(object sender, EventArgs e)
        {
            if (infoPanelController != null)
            {
                // A null row with the "Add" mode opens the dialog empty. The using block disposes
                // the dialog after it closes, and the field is cleared at the end of the method.
                this.addEditItem = new MyWishListListAddEditItemView(null, "Add", mdiParent, currentModule);
                using (IAddEditItemView formAddEditItem = this.addEditItem)
                {
                    if (addEditItem.ShowDialog(this) == DialogResult.OK)
                    {
                        MyWishListLists myWishListLists = new MyWishListLists();
                        int intParentID = 0;
                        if (currentDataRow != null)
                        {
                            intParentID = Convert.ToInt32(currentDataRow[myWishListLists.FIELD_MYWISHLISTLISTID].ToString());
                        }

                        string strMyWishListListName = addEditItem.textBoxName.Text;
                        string strImageFileName = addEditItem.labelImageFileName.Text;
                        string strEmbeddedImage = addEditItem.labelEmbeddedImage.Text;
                        string strNotes = addEditItem.textBoxNotes.Text;
                        string strMyWishListListSort = "";

                        // The sort value is always an empty string. The controller's Add returns
                        // false when the list is not stored, and then nothing on screen changes.
                        bool boolAdd = infoPanelController.Add(strMyWishListListName, strImageFileName, strEmbeddedImage, strNotes, strMyWishListListSort);
                        if (boolAdd)
                        {
                            // The last row of the shared table is taken as the new current row, so
                            // this step assumes Add placed the new row at the end.
                            if (currentDataTable != null)
                            {
                                if (currentDataTable.Rows.Count > 0)
                                {
                                    currentDataRow = currentDataTable.Rows[currentDataTable.Rows.Count - 1];
                                }
                            }

                            if (comboBox != null)
                            {
                                // The raw dialog name is added, not the display-formatted one that
                                // LoadComboBox uses. The handler then looks the row up by that
                                // name; if another list already has the same name, the earlier row
                                // becomes current.
                                comboBox.Items.Add(addEditItem.textBoxName.Text);
                                comboBox.SelectedItem = addEditItem.textBoxName.Text;
                                comboBox_SelectedIndexChanged(sender, e);
                            }
                            // After any successful change the same sequence runs: copy the row
                            // data, redraw it, mark the data dirty, and refresh the menu and
                            // button enabling.
                            SetChartInformationData();
                            SetChartInformationDataBounds();
                            SetDirtyFlags(true);
                            EnableMenuItems();
                            EnableEditButtons();
                        }
                        myWishListLists = null;
                    }
                }
            }
            addEditItem = null;
        }

        /// <summary>
        /// creates an instance of the edit form, shows the edit form, reads the edit form outputs, writes the edit form outputs to the database and renames the selected list in the combobox
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        public override void buttonEdit_Click(object sender, EventArgs e)
        {
            if (infoPanelController != null)
            {
                // The dialog is opened with the controller's current row, while the ID passed to
                // Edit comes from the view's currentDataRow. The combo handler keeps these two
                // rows the same.
                this.addEditItem = new MyWishListListAddEditItemView(infoPanelController.currentDataRow, "Edit", mdiParent, currentModule);
                using (IAddEditItemView formAddEditItem = this.addEditItem)
                {
                    if (addEditItem.ShowDialog(this) == DialogResult.OK)
                    {
                        int intStartingIndex = comboBox.SelectedIndex;

                        MyWishListLists myWishListLists = new MyWishListLists();
                        int intParentID = 0;
                        if (currentDataRow != null)
                        {
                            intParentID = Convert.ToInt32(currentDataRow[myWishListLists.FIELD_MYWISHLISTLISTID].ToString());
                        }

                        string strMyWishListListName = addEditItem.textBoxName.Text;
                        string strImageFileName = addEditItem.labelImageFileName.Text;
                        string strEmbeddedImage = addEditItem.labelEmbeddedImage.Text;
                        string strNotes = addEditItem.textBoxNotes.Text;
                        string strMyWishListListSort = "";

                        // If currentDataRow is null, ID 0 is sent. EnableEditButtons disables Edit
                        // in that state.
                        bool boolAdd = infoPanelController.Edit(intParentID, strMyWishListListName, strImageFileName, strEmbeddedImage, strNotes, strMyWishListListSort);
                        if (boolAdd)
                        {
                            // The item is renamed in place only when something is selected and the
                            // index is in range. Assigning to Items does not raise the selection
                            // handler.
                            if (comboBox.SelectedIndex < comboBox.Items.Count && comboBox.SelectedIndex != -1)
                            {
                                comboBox.Items[comboBox.SelectedIndex] = addEditItem.textBoxName.Text;
                            }
                            SetChartInformationData();
                            SetChartInformationDataBounds();
                            SetDirtyFlags(true);
                            EnableMenuItems();
                            EnableEditButtons();
                        }
                        myWishListLists = null;
                    }
                }
            }
            addEditItem = null;
        }

        /// <summary>
        /// asks for confirmation to delete the selected list and its projects.  then deletes the list from the database and the combobox
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        public override void buttonDelete_Click(object sender, EventArgs e)
        {
            MyWishListLists myWishListLists = new MyWishListLists();
            string strSLNode = "";
            if (comboBox != null)
            {
                if (comboBox.SelectedItem != null)
                {
                    strSLNode = comboBox.SelectedItem.ToString();
                }
            }
            // The confirmation text names the selected list. When nothing is selected, the user
            // only sees an OK message and nothing is deleted.
            string strMessage = "Are you sure you want to delete the " + strSLNode + " list and all of its projects?";
            string strCaption = "Confirm Delete";
            if (comboBox.SelectedItem == null)
            {
                strMessage = "Please select a list to delete.";
                strCaption = "No List Selected";
                DisplayMessage(strMessage, strCaption, MessageBoxButtons.OK);
            }
            else
            {

                // Deletion goes ahead only when the user answers Yes.
                DialogResult dr = DisplayMessage(strMessage, strCaption, MessageBoxButtons.YesNo);
                if (dr == DialogResult.Yes)
                {
                    int intParentID = 0;
                    if (currentDataRow != null)
                    {
                        intParentID = Convert.ToInt32(currentDataRow[myWishListLists.FIELD_MYWISHLISTLISTID].ToString());
                    }
                    infoPanelController.currentDataRow = currentDataRow;
                    bool boolDelete = false;
                    if (infoPanelController != null)
                    {
                        boolDelete = infoPanelController.Delete(intParentID);
                        if (boolDelete == true)
                        {
                            // The index is read before the removal so the neighbouring item can be
                            // selected afterwards.
                            int intIndex = comboBox.SelectedIndex;
                            // Removal goes by the item's text, so with duplicate names the first
                            // equal item is removed.
                            comboBox.Items.Remove(comboBox.SelectedItem.ToString());

                            // The item before the deleted one is selected, or the first item when
                            // the deleted one was first. With A, B, C and B deleted, index 1
                            // becomes 0 and A is selected; with A deleted, index 0 now selects B.
                            if ((intIndex - 1) >= 0)
                            {
                                intIndex = intIndex - 1;
                            }
                            else
                            {
                                intIndex = 0;
                            }
                            bool boolDeletedFlag = false;
                            if (checkBoxShowDeleted != null)
                            {
                                boolDeletedFlag = checkBoxShowDeleted.Checked;
                            }
                            // Once the last list is gone, no selection is possible, so the links
                            // view is filtered by ID 0 with the current deleted-items setting.
                            if (comboBox.Items.Count > 0)
                            {
                                comboBox.SelectedIndex = intIndex;
                                comboBox_SelectedIndexChanged(sender, e);
                            }
                            else
                            {
                                if (currentLinksView != null)
                                {
                                    currentLinksView.ApplyFilter(0, boolDeletedFlag);
                                }

                            }

                            SetChartInformationData();
                            SetChartInformationDataBounds();
                            SetDirtyFlags(true);
                            EnableMenuItems();
                            EnableEditButtons();
                        }
                    }
                }
            }
            myWishListLists = null;
        }

        #endregion //Events

        #region Bounds and Setting for Controls

        /// <summary>
        /// resizes width of panel based on the resizing of parent form
        /// </summary>
        /// <param name="chartWidth">width of window</param>
        public override void ResizePanel(int chartWidth, int top)
        {
            // A change of top alone only moves the panel; the layout is recomputed only when the
            // width changes.
            if (this.Top != top)
            {
                this.Top = top;
            }

            if (this.Width != chartWidth)
            {
                this.Width = chartWidth;
                // Order matters here. The picture goes first because the chart section is sized to
                // end at the image panel's left. The chart section comes before the buttons and
                // filters, which sit below its bottom. The buttons come before the filters, whose
                // width is taken from the button panel's left.
                SetPictureBounds();
                SetChartInformationBounds();
                SetSwatchBounds();
                SetGroupColumnsBounds();
                SetButtonsBounds(0);
                SetFiltersBounds();
                // The panel height ends two margins below the filter row. For example, a filter
                // top of 130 with a height of 40 and a margin of 5 gives 180.
                this.Height = panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin + heightMargin;
                panelChartInformation.BringToFront();
                panelDesignImage.BringToFront();
                panelButtons.BringToFront();
                panelGroupColumnHeadings.BringToFront();
            }
        }

        /// <summary>
        /// sets the bounds of the controls on this form based on the resizing of parent form
        /// </summary>
        /// <param name="chartWidth">width of window</param>
        public override void ResizePanel(int chartWidth, int top, int spacerLeft)
        {
            // The two-argument resize runs first, then the group columns are positioned from
            // spacerLeft.
            ResizePanel(chartWidth, top);
            SetGroupColumnsBounds(spacerLeft);
        }

        /// <summary>
        /// sets picture bounds
        /// </summary>
        public override void SetPictureBounds()
        {
            // Nothing moves while the picture box is hidden.
            if (pictureBoxDesignImage != null)
            {
                if (pictureBoxDesignImage.Visible)
                {
                    if (panelDesignImage != null)
                    {
                        panelDesignImage.Left = this.Width - panelDesignImage.Width - (widthMargin * 2);
                        pictureBoxDesignImage.Left = (panelDesignImage.Width - pictureBoxDesignImage.Width) / 2;

                        // The enlarge link sits one margin below the image panel, centred on it.
                        // For example, a panel at left 600 with a width of 144 and an 80-wide link
                        // gives a left of 632.
                        linkLabelEnlargePicture.Top = panelDesignImage.Top + panelDesignImage.Height + heightMargin;
                        linkLabelEnlargePicture.Left = ((panelDesignImage.Width - linkLabelEnlargePicture.Width) / 2) + panelDesignImage.Left;
                        linkLabelEnlargePicture.BringToFront();
                        panelDesignImage.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// sets bounds of chart information section
        /// </summary>
        public override void SetChartInformationBounds()
        {
            // The section is aligned with the top of the image panel. It ends two margins before
            // the image panel's left and reaches down to the bottom of the enlarge link, so
            // SetPictureBounds must have run first.
            panelChartInformation.Top = panelDesignImage.Top;
            panelChartInformation.Width = panelDesignImage.Left - widthMargin;

            panelChartInformation.Size = new Size(panelDesignImage.Left - (widthMargin * 2), linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height);
            labelChartTitle.Size = new Size(panelDesignImage.Left - labelChartTitle.Left - widthMargin, 23);
            labelChartTitle.BringToFront();
            // The data label and the rule are sized from the section's new width and height, so
            // the Size line above must come first.
            labelChartInformationData.Width = panelChartInformation.Width - labelChartInformationData.Left - (widthMargin * 2);
            labelChartInformationData.Height = panelChartInformation.Height - labelChartInformationData.Top - heightMargin;
            panelLine.Width = panelChartInformation.Width - (widthMargin * 2);
            panelLine.BringToFront();
            panelChartInformation.BringToFront();
        }

        /// <summary>
        /// sets chart information data bounds
        /// </summary>
        public override void SetChartInformationDataBounds()
        {
            string strInformationData = "";
            string strInformationTitle = "";
            string strEmbeddedImage = "";

            // The strings stay empty when there is no row, when the row's RowState is Deleted, or
            // when its isdeleted field is true. The title, the window text and the data label are
            // then all cleared, and SetImage gets an empty string.
            if (currentDataRow != null)
            {
                if (currentDataRow.RowState != DataRowState.Deleted)
                {
                    MyWishListLists myWishListLists = new MyWishListLists();
                    bool boolIsDeleted = ConvertStringToBoolean(currentDataRow[myWishListLists.FIELD_MYWISHLISTLISTISDELETED].ToString());

                    if (!boolIsDeleted)
                    {
                        CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

                        strInformationData = strInformationData + commonFormatFunctions.FormatStringForDisplay(currentDataRow[myWishListLists.FIELD_MYWISHLISTLISTLASTUPDATED].ToString()) + System.Environment.NewLine;
                        
                        // Notes longer than 140 characters are cut at the last space at or before
                        // index 140, or exactly at 140 when there is no space, and " ... " is
                        // appended. A 200-character note whose last such space is at 133 shows its
                        // first 133 characters.
                        int intMaxLength = 140;
                        string strData = commonFormatFunctions.FormatStringForDisplay(currentDataRow[myWishListLists.FIELD_MYWISHLISTLISTNOTES].ToString());
                        if (strData != null)
                        {
                            if (strData.Length > intMaxLength)
                            {
                                int intIndex = strData.LastIndexOf(" ", intMaxLength);
                                if (intIndex == -1)
                                {
                                    intIndex = intMaxLength;
                                }
                                strData = strData.Substring(0, intIndex) + " ... ";
                            }
                            strInformationData = strInformationData + strData;
                        }
                        
                        strInformationTitle = commonFormatFunctions.FormatStringForDisplay(currentDataRow[myWishListLists.FIELD_MYWISHLISTLISTNAME].ToString());
                        if (currentDataRow[myWishListLists.FIELD_MYWISHLISTLISTEMBEDDEDIMAGE] != null)
                        {
                            if (currentDataRow[myWishListLists.FIELD_MYWISHLISTLISTEMBEDDEDIMAGE].ToString() != "")
                            {
                                strEmbeddedImage = currentDataRow[myWishListLists.FIELD_MYWISHLISTLISTEMBEDDEDIMAGE].ToString();
                            }
                        }

                        commonFormatFunctions = null;
                    }
                    myWishListLists = null;
                }
            }
            // The list name is also used as the title, as this control's Text and as the parent's
            // Text.
            labelChartTitle.Text = strInformationTitle;
            
            this.Text = strInformationTitle;
            if (this.Parent != null)
            {
                this.Parent.Text = strInformationTitle;
            }

            labelChartInformationData.Text = strInformationData;
            // SetImage gets the row's embedded image string, or an empty string when the column is
            // empty.
            SetImage(strEmbeddedImage);
            labelChartTitle.BringToFront();
            labelChartInformationData.BringToFront();
            SetPictureBounds();
            SetStatusBar();
        }

        /// <summary>
        /// sets chart information data
        /// </summary>
        public override void SetChartInformationData()
        {
            // This copies data only when the table holds exactly one row that is not deleted. With
            // several rows, only currentDataTable is reset.
            MyWishListLists myWishListLists = new MyWishListLists();
            if (currentDataRow != null)
            {
                if (currentDataRow.RowState != DataRowState.Deleted)
                {

                    if (parentDataTable != null)
                    {
                        if (parentDataTable.Rows.Count == 1)
                        {
                            if (parentDataTable.Rows[0].RowState != DataRowState.Deleted)
                            {
                                DataRow dataRow = parentDataTable.Rows[0];
                                if (currentDataRow != null)
                                {
                                    // The name, embedded image and sort values are written as
                                    // strings, so DBNull becomes an empty string. The notes,
                                    // last-updated and image file name values are copied as they
                                    // are. When currentDataRow is that same single row, each field
                                    // is written onto itself.
                                    dataRow[myWishListLists.FIELD_MYWISHLISTLISTNAME] = currentDataRow[myWishListLists.FIELD_MYWISHLISTLISTNAME].ToString();
                                    dataRow[myWishListLists.FIELD_MYWISHLISTLISTNOTES] = currentDataRow[myWishListLists.FIELD_MYWISHLISTLISTNOTES];
                                    dataRow[myWishListLists.FIELD_MYWISHLISTLISTLASTUPDATED] = currentDataRow[myWishListLists.FIELD_MYWISHLISTLISTLASTUPDATED];
                                    dataRow[myWishListLists.FIELD_MYWISHLISTLISTIMAGEFILENAME] = currentDataRow[myWishListLists.FIELD_MYWISHLISTLISTIMAGEFILENAME];
                                    dataRow[myWishListLists.FIELD_MYWISHLISTLISTEMBEDDEDIMAGE] = currentDataRow[myWishListLists.FIELD_MYWISHLISTLISTEMBEDDEDIMAGE].ToString();
                                    dataRow[myWishListLists.FIELD_MYWISHLISTLISTSORT] = currentDataRow[myWishListLists.FIELD_MYWISHLISTLISTSORT].ToString();
                                }
                            }
                        }
                    }
                    // currentDataTable is pointed back at parentDataTable whenever the current row
                    // exists and is not deleted.
                    currentDataTable = parentDataTable;
                }
            }
            myWishListLists = null;
        }

        /// <summary>
        /// sets size, location of filter panel and its controls
        /// </summary>
        public override void SetFiltersBounds()
        {
            panelFilteringObjects.Top = panelChartInformation.Top + panelChartInformation.Height + heightMargin;
            // The filter panel's width equals the button panel's left edge, so SetButtonsBounds
            // must have run first.
            panelFilteringObjects.Size = new Size(panelButtons.Left, 40);
            panelFilteringObjects.BringToFront();
            panelFilteringObjects.Visible = true;
            // The show-deleted checkbox is pinned to the panel's right edge. The combo box fills
            // the space between the caption label and the checkbox.
            checkBoxShowDeleted.Size = new Size(100, 40);
            checkBoxShowDeleted.Location = new Point(panelFilteringObjects.Width - checkBoxShowDeleted.Width - widthMargin, heightMargin);
            checkBoxShowDeleted.Visible = true;
            checkBoxShowDeleted.BringToFront();
            comboBox.Location = new Point(labelComboBox.Left + labelComboBox.Width, (panelFilteringObjects.Height / 2) - (labelComboBox.Height / 2));
            comboBox.Size = new Size(checkBoxShowDeleted.Left - widthMargin - comboBox.Left, 23);
        }

        /// <summary>
        /// sets the size and location for the group column headings
        /// </summary>
        public override void SetGroupColumnsBounds()
        {
            // Each value is assigned only when it differs. The headings sit one margin below the
            // filters and span the full control width.
            if (panelGroupColumnHeadings.Top != panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin)
            {
                panelGroupColumnHeadings.Top = panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin;
            }

            if (panelGroupColumnHeadings.Width != this.Width)
            {
                panelGroupColumnHeadings.Width = this.Width;
            }
            panelGroupColumnHeadings.BringToFront();
        }

        /// <summary>
        /// sets the size and location of the button panel and its buttons
        /// </summary>
        /// <param name="intLeft">0 or 1 to align the buttons to the right, otherwise the left position of the first button</param>
        public override void SetButtonsBounds(int intLeft)
        {
            // The panel is wide enough for three buttons plus four margins. With a margin of 5 and
            // 75-wide buttons, that is 20 + 225 = 245, and the panel is right-aligned one margin
            // from the control's edge.
            int intButtonPanelWidth = widthMargin + buttonAdd.Width + widthMargin + buttonEdit.Width + widthMargin + buttonDelete.Width + widthMargin;
            panelButtons.Size = new Size(intButtonPanelWidth, 40);
            panelButtons.Location = new Point(this.Width - panelButtons.Width - widthMargin, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            if (buttonDelete != null)
            {
                if (buttonDelete.Visible)
                {
                    // With 0, buttons are placed right to left with one margin at the right: in a
                    // 245 panel, Delete 165, Edit 85, Add 5. With 1, two margins are left at the
                    // right, giving 160, 80 and 0. Any other value is taken as Add's left, and the
                    // buttons run left to right from there. Buttons move only while Delete is
                    // visible.
                    if (intLeft == 0)
                    {
                        intLeft = panelButtons.Width - widthMargin - buttonDelete.Width;
                        buttonDelete.Location = new Point(intLeft, 8);
                        intLeft = intLeft - widthMargin - buttonEdit.Width;
                        buttonEdit.Location = new Point(intLeft, 8);
                        intLeft = intLeft - widthMargin - buttonAdd.Width;
                        buttonAdd.Location = new Point(intLeft, 8);
                    }
                    else
                    {
                        if (intLeft == 1)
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
                            buttonAdd.Location = new Point(intLeft, 8);
                            intLeft = intLeft + buttonAdd.Width + widthMargin;
                            buttonEdit.Location = new Point(intLeft, 8);
                            intLeft = intLeft + buttonEdit.Width + widthMargin;
                            buttonDelete.Location = new Point(intLeft, 8);
                        }
                    }
                }
            }
            panelButtons.BringToFront();
        }
        
        #endregion //Bounds and Setting for Controls

        #region Methods

        /// <summary>
        /// sets the enabled property of the buttons
        /// </summary>
        public override void EnableEditButtons()
        {
            // Add is always available; Edit and Delete need a current row to act on.
            buttonAdd.Enabled = true;
            if (currentDataRow != null)
            {
                buttonEdit.Enabled = true;
                buttonDelete.Enabled = true;
            }
            else
            {
                buttonEdit.Enabled = false;
                buttonDelete.Enabled = false;
            }
        }

        /// <summary>
        /// update last updated date on form
        /// </summary>
        public override void ResetLastUpdated()
        {
            // The controller updates the date, then the text is rebuilt and the control repainted
            // so the new date shows.
            if (infoPanelController != null)
            {
                infoPanelController.ResetLastUpdated();
            }
            SetChartInformationDataBounds();
            this.Refresh();
        }

        /// <summary>
        /// sets the status bar text
        /// </summary>
        /// <param name="myWishListListName">name of the current list</param>
        public override void SetStatusBar(string myWishListListName)
        {
            // Nothing is shown while currentForm is null. The project count is the number of child
            // controls in the links view, so a list named Books with 12 of them shows "Books - 12
            // Projects".
            if (currentForm != null)
            {
                string strStatusText = myWishListListName + " - " + currentLinksView.Controls.Count + " Projects";
                suiteStatusBar.UpdateCurrentParentPanel(strStatusText);
            }
        }
        #endregion

        #region Overrideable Properties

        /// <summary>
        /// Marks both this panel and the links view as dirty. Every call in this class passes true.
        /// </summary>
        public override void SetDirtyFlags(bool isdirty)
        {
            IsDirty = true;
            if (currentLinksView != null)
            {
                currentLinksView.IsDirty = true;
            }
        }
        #endregion //Overrideable Properties
    }
}
