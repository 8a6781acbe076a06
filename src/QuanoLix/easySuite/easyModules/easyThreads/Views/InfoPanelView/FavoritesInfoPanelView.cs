/*
 * Lays out and drives an information panel for a list of favorites: a title, a last-updated and
 * notes block, a scaled preview picture, a combo box of favorite names, add, edit and delete
 * buttons, and two column headings lined up with a data grid. The constructor gives a
 * FavoritesInfoPanelController the same status bar, grid and module, and that controller performs
 * the data operations and reports success as a bool. A combo selection is the hub: it sets the
 * current row and ID, refreshes the text and picture, filters the grid by that ID, and updates the
 * buttons and status bar. Add, edit and delete open a dialog or a confirmation, call the
 * controller, then patch the combo list and mark both this panel and the grid dirty. Resizing
 * recomputes bounds in a fixed order because each step reads positions that the step before it
 * set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView
{
    /// <summary>
    /// The labels, panels, buttons, combo box, margins and shared state such as currentDataRow,
    /// parentDataTable, currentID and infoPanelController are not declared in this non-partial
    /// class, so they come from the base type. This class only positions those controls and fills
    /// them with favorites data.
    /// </summary>
    public class FavoritesInfoPanelView : IInfoPanelView
    {
        /// <summary>
        /// Passed to the error logger so that a logged exception names the file it came from.
        /// </summary>
        private const string MODULENAME = "FavoritesInfoPanelView.cs";
        /// <summary>
        /// Used only by the catch block of comboBox_SelectedIndexChanged.
        /// </summary>
        private ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// InitializeComponent runs before any field is assigned. The controller is created last
        /// and gets the same status bar, grid and module as the view, so both act on one grid.
        /// </summary>
        public FavoritesInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule, Panel parenttoolbarpanel)
            : base()
        {
			InitializeComponent();
            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModule = currentmodule;
            parentToolBarPanel = parenttoolbarpanel;
            infoPanelController = new FavoritesInfoPanelController(suitestatusbar, currentdatagrid, currentModule);
        }

        /// <summary>
        /// The information panel runs from near the left edge to just left of the picture panel,
        /// and its height reaches the bottom of the enlarge-picture link, so the picture layout has
        /// to be in place for these sizes to mean anything. For example, with panelDesignImage.Left
        /// at 633 and a widthMargin of 5, the panel is 623 wide. The title goes first because the
        /// two information labels position themselves below panelLine, which the title step places.
        /// </summary>
        public override void InitializeChartInformation()
        {
            panelChartInformation.Location = new Point(2, panelToolBarHeight + heightMargin);
            panelChartInformation.Size = new Size(panelDesignImage.Left - (widthMargin * 2), linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height);
            InitializeChartTitle();
            InitializeInformationLabel();
            InitializeInformationData();
            panelChartInformation.BringToFront();
        }

        public override void InitializeChartTitle()
        {
            // The Favorites instance is used only for its column-name properties, here
            // FIELD_FAVORITENAME.
            Favorites favorites = new Favorites();

            labelChartTitle.Visible = true;
            labelChartTitle.Location = new Point(widthMargin, heightMargin);
            labelChartTitle.Size = new Size(panelDesignImage.Left - labelChartTitle.Left - widthMargin, 23);

            // The title text is replaced only for a live row. With no row, or a deleted one, the
            // label keeps whatever text it had.
            if (currentDataRow != null)
            {
                if (currentDataRow.RowState != DataRowState.Deleted)
                {
                    labelChartTitle.Text = currentDataRow[favorites.FIELD_FAVORITENAME].ToString();
                }
            }
            labelChartTitle.BringToFront();

            panelLine.Visible = true;
            // The separator line sits one margin below the title. Both information labels take
            // their Top from its bottom edge.
            panelLine.Location = new Point(widthMargin, labelChartTitle.Top + labelChartTitle.Height + heightMargin);
            panelLine.Size = new Size(panelDesignImage.Left - panelLine.Left - widthMargin, 4);
            panelLine.BringToFront();

            favorites = null;
        }

        public override void InitializeInformationLabel()
        {
            // The two title lines pair with the two lines that SetChartInformationDataBounds
            // writes into the data label: the last-updated value, then the notes.
            string labelData = "";
            labelChartInformationTitles.Visible = true;
            labelChartInformationTitles.Location = new Point(widthMargin, panelLine.Top + panelLine.Height + heightMargin);
            // The titles column is a fixed 140 pixels minus one margin wide. Its height runs from
            // below the separator line down to the bottom of the enlarge-picture link.
            labelChartInformationTitles.Size = new Size(140 - widthMargin, linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height - labelChartInformationTitles.Top - heightMargin);
            labelData = labelData + "Last Updated:  " + Environment.NewLine;
            labelData += "Notes:  ";
            labelChartInformationTitles.Text = labelData;
            labelChartInformationTitles.BringToFront();
        }

        public override void InitializeInformationData()
        {
            labelChartInformationData.Visible = true;
            // The data label starts one margin to the right of the titles label. Its width fills
            // the rest of the separator line's span.
            labelChartInformationData.Location = new Point(labelChartInformationTitles.Left + labelChartInformationTitles.Width + widthMargin, panelLine.Top + panelLine.Height + heightMargin);
            labelChartInformationData.Size = new Size(panelLine.Width - labelChartInformationData.Left - widthMargin, linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height - labelChartInformationData.Top);
            // Fills the label's text and also refreshes the title, picture and status bar from the
            // current row.
            SetChartInformationDataBounds();
        }

        /// <summary>
        /// First places the picture panel at a fixed spot with a 144 by 113 size. It then decodes
        /// the current row's embedded image into the picture box, shrinks the box to the image's
        /// aspect ratio if the image is too tall, and moves the panel to the right edge with the
        /// box centred. The closing SetPictureBounds call then makes the panel a 200 square and the
        /// box the panel's size.
        /// </summary>
        public override void InitializePicture()
        {
            Favorites favorites = new Favorites();
            
            if (panelDesignImage != null)
            {
                panelDesignImage.Visible = true;
                panelDesignImage.Location = new Point(633, panelToolBarHeight);
                panelDesignImage.Size = new Size(144, 113);
            }

            pictureBoxDesignImage.Visible = true;
            if (currentDataRow != null)
            {
                // With no current row, or a deleted one, the picture box keeps its previous image.
                if (currentDataRow.RowState != DataRowState.Deleted)
                {
                    if (currentDataRow[favorites.FIELD_FAVORITEEMBEDDEDIMAGE].ToString() != null)
                    {
                        // The image column holds an encoded string. An empty string clears the
                        // picture, and any other value is decoded by
                        // CommonFormFunctions.GetDecodedImage.
                        if (currentDataRow[favorites.FIELD_FAVORITEEMBEDDEDIMAGE].ToString() != "")
                        {
                            CommonFormFunctions cff = new CommonFormFunctions();
                            pictureBoxDesignImage.Image = cff.GetDecodedImage(currentDataRow[favorites.FIELD_FAVORITEEMBEDDEDIMAGE].ToString());
                            cff = null;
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
                // Scaling happens only when the image is taller than the box. First the width is
                // tried at the height ratio, and if that width still overflows, the height is
                // refitted at the width ratio instead.
                if (pictureBoxDesignImage.Image.Height > pictureBoxDesignImage.Height)
                {
                    decimal designHeight = System.Convert.ToDecimal(pictureBoxDesignImage.Height);
                    decimal imageHeight = System.Convert.ToDecimal(pictureBoxDesignImage.Image.Height);
                    decimal heightMultiple = designHeight / imageHeight;
                    // Example with a 144 by 113 box and a 400 by 300 image: heightMultiple is
                    // 113/300, about 0.3767, so tempWidth is about 150.67, which Convert.ToInt32
                    // rounds to 151. That is over 144, so the width branch runs.
                    int tempWidth = System.Convert.ToInt32(System.Convert.ToDecimal(pictureBoxDesignImage.Image.Width) * heightMultiple);

                    if (tempWidth > pictureBoxDesignImage.Width)
                    {
                        decimal designWidth = System.Convert.ToDecimal(pictureBoxDesignImage.Width);
                        decimal imageWidth = System.Convert.ToDecimal(pictureBoxDesignImage.Image.Width);
                        decimal widthMultiple = designWidth / imageWidth;
                        // Continuing the example: widthMultiple is 144/400, which is 0.36, so the
                        // height becomes 300 × 0.36 = 108 and the width stays 144.
                        pictureBoxDesignImage.Height = System.Convert.ToInt32(System.Convert.ToDecimal(pictureBoxDesignImage.Image.Height) * widthMultiple);
                    }
                    else
                    {
                        // Example with a 200 by 300 image in the same box: tempWidth is about 75,
                        // which fits, so the width becomes 75 and the height stays 113.
                        pictureBoxDesignImage.Width = System.Convert.ToInt32(System.Convert.ToDecimal(pictureBoxDesignImage.Image.Width) * heightMultiple);
                    }
                }
            }

            if (panelDesignImage != null)
            {
                // Pins the panel to the right edge of this panel, two margins in, one margin from
                // the top. The box is then centred inside it by halving the leftover width and
                // height.
                panelDesignImage.Location = new Point(this.Width - panelDesignImage.Width - (widthMargin * 2), heightMargin);
                pictureBoxDesignImage.Left = (panelDesignImage.Width - pictureBoxDesignImage.Width) / 2;
                pictureBoxDesignImage.Top = (panelDesignImage.Height - pictureBoxDesignImage.Height) / 2;
                panelDesignImage.BringToFront();
                pictureBoxDesignImage.BringToFront();
                panelDesignImage.Refresh();
            }
            SetPictureBounds();
            favorites = null;
        }       
    
        /// <summary>
        /// The filter row sits one margin below the information panel and takes half of this
        /// panel's width. The combo box fills whatever the fixed 75-pixel label leaves.
        /// </summary>
        public override void InitializeFilters()
        {
            panelFilteringObjects.Location = new Point(2, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            panelFilteringObjects.Size = new Size((this.Width - widthMargin) / 2, 40);
            labelComboBox.Size = new Size(75, 23);
            // Roughly centres the label vertically. With a 40-pixel panel and a 23-pixel label,
            // integer division gives 20 − 7 = 13.
            labelComboBox.Location = new Point(2, panelFilteringObjects.Height / 2 - labelComboBox.Height / 3);
            labelComboBox.Text = "Favorites List:";
            labelComboBox.Visible = true;
            comboBox.Location = new Point(labelComboBox.Left + labelComboBox.Width, heightMargin);
            comboBox.Size = new Size(panelFilteringObjects.Width - comboBox.Left, 23);
            comboBox.Visible = true;
            comboBox.BringToFront();
            panelFilteringObjects.Visible = true;
        }

        public override void InitializeButtons()
        {
            // The buttons panel sits to the right of the filter row, one margin below the
            // enlarge-picture link, and takes half of the width.
            panelButtons.Location = new Point(panelFilteringObjects.Left + panelFilteringObjects.Width + widthMargin, linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height + heightMargin);
            panelButtons.Size = new Size((this.Width - (widthMargin * 2)) / 2, 40);

            // The buttons are right-aligned in a chain: Delete at the right, then Edit to its
            // left, then Add to Edit's left, each one margin apart. Moving one means recomputing
            // the ones placed after it.
            buttonDelete.Location = new Point(panelButtons.Width - (widthMargin * 2) - buttonDelete.Width, heightMargin);
            buttonEdit.Location = new Point(buttonDelete.Left - widthMargin - buttonEdit.Width, heightMargin);
            buttonAdd.Location = new Point(buttonEdit.Left - widthMargin - buttonAdd.Width, heightMargin);
            buttonAdd.Visible = true;
            buttonEdit.Visible = true;
            buttonDelete.Visible = true;
            // Visibility is set above, but enabled state comes from whether a title is showing.
            EnableEditButtons();
            panelButtons.BringToFront();
        }

        /// <summary>
        /// Provisional layout: two heading columns at 49% of the width each, with a 2% spacer
        /// between them. For a width of 800, the columns are 392 wide at 0 and 408, and the spacer
        /// is 16 wide at 392. SetGroupColumnsBounds later resizes them to match the grid's spacer
        /// column.
        /// </summary>
        public override void InitializeGroupHeadings()
        {
            int spacerColumnHeight = 30;
            int columnWidth = System.Convert.ToInt32(System.Convert.ToDouble(this.Width) * .49);
            // Convert.ToInt32 on a double rounds to the nearest integer, so the three widths can
            // differ from the total by a pixel.
            int spaceWidth = System.Convert.ToInt32(System.Convert.ToDouble(this.Width) * .02);
            panelGroupColumnHeadings.Location = new Point(2, panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin);
            panelGroupColumnHeadings.Size = new Size(this.Width - (widthMargin * 2), spacerColumnHeight);

            panelSource.Size = new Size(columnWidth, spacerColumnHeight);
            panelSource.Location = new Point(0, heightMargin);
            panelSpacer.Size = new Size(spaceWidth, spacerColumnHeight);
            panelSpacer.Location = new Point(panelSource.Left + panelSource.Width, heightMargin);
            panelMatch.Size = new Size(columnWidth, spacerColumnHeight);
            panelMatch.Location = new Point(panelSpacer.Left + panelSpacer.Width, heightMargin);

            panelGroupColumnHeadings.BringToFront();
        }

        /// <summary>
        /// Fills the combo box with the display-formatted name of every row that
        /// parentDataTable.Select returns. It then chooses which favorite starts selected and runs
        /// the selection handler so the rest of the panel follows.
        /// </summary>
        public override void LoadComboBox()
        {
            Favorites favorites = new Favorites();
            CommonFormatFunctions cff = new CommonFormatFunctions();
            ClearComboBox(comboBox);

            if (parentDataTable != null)
            {
                // An empty filter expression selects every current row. DataTable.Select leaves
                // out rows that are marked deleted.
                DataRow[] dataRowArr = parentDataTable.Select("");
                foreach (DataRow dr in dataRowArr)
                {
                    comboBox.Items.Add(cff.FormatStringForDisplay(dr[favorites.FIELD_FAVORITENAME].ToString()));
                }

                // The controller is pointed at the first row's name, or at an empty string when
                // the table has no rows.
                string defaultID = "";
                if (dataRowArr.Length > 0)
                {
                    defaultID = dataRowArr[0][favorites.FIELD_FAVORITENAME].ToString();
                }
                if (infoPanelController != null)
                {
                    infoPanelController.SetCurrentDataRow(defaultID);
                }
            }

            // With a live current row, that row's formatted name is selected. With no current row,
            // the first item is selected and currentDataRow is set to the table's first row after
            // the handler has run. The handler is called directly, so the refresh happens even
            // when the selection did not change.
            if (currentDataRow != null)
            {
                if (currentDataRow.RowState != DataRowState.Deleted)
                {
                    comboBox.SelectedItem = cff.FormatStringForDisplay(currentDataRow[favorites.FIELD_FAVORITENAME].ToString());
                    comboBox_SelectedIndexChanged(new Object(), new EventArgs());
                }
            }
            else
            {
                if (comboBox.Items.Count > 0)
                {
                    comboBox.SelectedIndex = 0;
                    comboBox_SelectedIndexChanged(new Object(), new EventArgs());
                    if (parentDataTable != null)
                    {
                        currentDataRow = parentDataTable.Rows[0];
                    }
                }
            }
            comboBox.Visible = true;

            cff = null;
            favorites = null;
        }

        /// <summary>
        /// Remembers the selected display text, reloads the list through the LoadComboBox(bool)
        /// overload, then reselects by that text. This works because the combo items are plain
        /// strings, so matching is by value and not by index.
        /// </summary>
        public override void ReloadComboBox()
        {
            string selectedindex = null;
            if (comboBox != null)
            {
                if (comboBox.SelectedItem != null)
                {
                    selectedindex = comboBox.SelectedItem.ToString();
                }
            }

            LoadComboBox(true);
            if (comboBox != null)
            {
                // If the remembered text is null or no longer in the list, the handler's guards
                // stop it from touching the current row.
                comboBox.SelectedItem = selectedindex;
                comboBox_SelectedIndexChanged(new Object(), new EventArgs());
            }
        }

        /// <summary>
        /// Each guard below has to pass before the panel changes: a combo exists, an index is
        /// selected and is within range, and the selected item is not null. Any exception in the
        /// update is logged and swallowed, so a failure can leave the panel partly refreshed.
        /// </summary>
        public override void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (comboBox != null)
                {
                    int selectedindex = comboBox.SelectedIndex;
                    if (selectedindex != null)
                    {
                        if (comboBox.SelectedIndex != -1)
                        {
                            if (comboBox.SelectedIndex < comboBox.Items.Count)
                            {
                                if (comboBox.SelectedItem != null)
                                {
                                    string selecteditem = comboBox.SelectedItem.ToString();
                                    // Both lookups take the displayed text, which is the
                                    // FormatStringForDisplay form the list was filled with.
                                    // SetCurrentID has to run before the grid filter below,
                                    // because ApplyFilter reads currentID.
                                    SetCurrentDataRow(selecteditem);
                                    SetCurrentID(selecteditem);
                                    // This also sets the title text, and EnableEditButtons reads
                                    // that text, so the two calls must keep this order.
                                    SetChartInformationDataBounds();
                                    if (currentDatagridView != null)
                                    {
                                        currentDatagridView.ApplyFilter(currentID);
                                    }
                                    EnableEditButtons();
                                    SetStatusBar();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "comboBox_SelectedIndexChanged(object sender, System.EventArgs e)", ex.Message, ex.StackTrace, ex);
            }
        }
            
        /// <summary>
        /// The dialog opens in Add mode with no row. On OK, the name is formatted for saving and
        /// the controller receives the name, the image file name, the embedded image text, the
        /// notes and an empty sort value.
        /// </summary>
        public override void buttonAdd_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog when it ends. The field is cleared afterwards so
            // that it holds no disposed dialog.
            using (addEditItem = new FavoritesAddEditItemView(null, "Add", mdiParent, currentModule))
            {
                if (addEditItem.ShowDialog(this) == DialogResult.OK)
                {
                    Favorites favorites = new Favorites();
                    bool added = false;
                    string tempName = FormatStringForSave(addEditItem.textBoxName.Text);
                    if (infoPanelController != null)
                    {
                        added = infoPanelController.Add(tempName, addEditItem.labelImageFileName.Text, addEditItem.labelEmbeddedImage.Text, addEditItem.textBoxNotes.Text, "");
                    }
                    // A successful add is taken to have appended the new favorite as the table's
                    // last row, and that row becomes current.
                    if (added && parentDataTable != null)
                    {
                        currentDataRow = parentDataTable.Rows[parentDataTable.Rows.Count - 1];
                    }
                    if (added)
                    {
                        ResetData();
                        // The raw text box text is added and selected. The handler is then run so
                        // the row, ID, grid filter and buttons follow the new item.
                        comboBox.Items.Add(addEditItem.textBoxName.Text);
                        comboBox.SelectedItem = addEditItem.textBoxName.Text;
                        comboBox_SelectedIndexChanged(sender, e);
                        // Marks this panel and the grid as having unsaved changes, and refreshes
                        // the grid's menu items so they reflect that state.
                        IsDirty = true;
                        if (currentDatagridView != null)
                        {
                            currentDatagridView.IsDirty = true;
                            currentDatagridView.EnableMenuItems();
                        }
                        EnableButtons();
                    }                    
                }                
            }
            addEditItem = null;
        }

        /// <summary>
        /// The dialog opens with the current row so it can show that row's values. On OK, the ID
        /// and sort value are read from the row, and the existing sort is passed back unchanged.
        /// </summary>
        public override void buttonEdit_Click(object sender, EventArgs e)
        {
            using (addEditItem = new FavoritesAddEditItemView(currentDataRow, "Edit", mdiParent, currentModule))
            {
                if (addEditItem.ShowDialog(this) == DialogResult.OK)
                {
                    Favorites favorites = new Favorites();
                    string tempName = FormatStringForSave(addEditItem.textBoxName.Text);
                    bool edited = false;
                    if (infoPanelController != null)
                    {
                        int favoriteID = 0;
                        string favoriteSort = "";
                        if (currentDataRow != null)
                        {
                            // The ID is parsed from the row's text with Convert.ToInt32. With no
                            // current row, the controller receives an ID of 0 and an empty sort
                            // value.
                            favoriteID = System.Convert.ToInt32(currentDataRow[favorites.FIELD_FAVORITEID].ToString());
                            favoriteSort = currentDataRow[favorites.FIELD_FAVORITESORT].ToString();
                        }
                        edited = infoPanelController.Edit(favoriteID, tempName,
                            addEditItem.labelImageFileName.Text, addEditItem.labelEmbeddedImage.Text,
                            addEditItem.textBoxNotes.Text, favoriteSort);
                    }                    
                    if (edited)
                    {
                        ResetData();
                        // The text at the selected index is replaced in place, which keeps the
                        // list order and the selection. Nothing is replaced when no item is
                        // selected.
                        if (comboBox.SelectedIndex >= 0)
                        {
                            comboBox.Items[comboBox.SelectedIndex] = addEditItem.textBoxName.Text;
                        }
                        IsDirty = true;
                        if (currentDatagridView != null)
                        {
                            currentDatagridView.IsDirty = true;
                            currentDatagridView.EnableMenuItems();
                        }
                        EnableButtons();
                    }                    
                }                
            }
            addEditItem = null;
        }

        /// <summary>
        /// With no selection, only a notice is shown. Otherwise the controller's delete message is
        /// confirmed with Yes or No, and on Yes the current row's ID, or 0 when there is no row,
        /// goes to the controller.
        /// </summary>
        public override void buttonDelete_Click(object sender, EventArgs e)
        {
            CommonFormFunctions cff = new CommonFormFunctions();
            string message = GetDeleteMessage();
            string title = "Confirm Delete";

            if (comboBox.SelectedItem == null)
            {
                message = "Please select Favorites List to delete.";
                title = "No Favorites List Selected";
                cff.MsgBox(null, message, title, MessageBoxButtons.OK);
            }
            else
            {
                message = GetDeleteMessage();
                title = "Confirm Delete";
                DialogResult result = cff.MsgBox(null, message, title, MessageBoxButtons.YesNo);
                
                if (result == DialogResult.Yes)
                {
                    Favorites favorites = new Favorites();
                    bool deleted = false;
                    if (infoPanelController != null)
                    {
                        int favoriteID = 0;
                        if (currentDataRow != null)
                        {
                            favoriteID = System.Convert.ToInt32(currentDataRow[favorites.FIELD_FAVORITEID].ToString());
                        }
                        deleted = infoPanelController.Delete(favoriteID);
                    }                    

                    // The index is captured before the removal so the next selection can be worked
                    // out from it. Items.Remove removes the first item whose text matches.
                    int selectedindex = comboBox.SelectedIndex;
                    if (deleted)
                        comboBox.Items.Remove(comboBox.SelectedItem.ToString());
                    // Selection moves to the previous item. For example, deleting index 3 selects
                    // index 2. Deleting index 0 selects the new index 0, which was the second
                    // item.
                    if (selectedindex - 1 < 0)
                    {
                        selectedindex = 0;
                    }
                    else
                    {
                        selectedindex--;
                    }
                    // Reselection happens only if something is left. When the list ends up empty,
                    // the handler is not run.
                    if (deleted && comboBox.Items.Count > 0)
                    {
                        comboBox.SelectedIndex = selectedindex;
                        comboBox_SelectedIndexChanged(sender, e);
                    }
                    // The panel and grid are only marked dirty when the controller reports a
                    // successful delete, as is the removal of the combo item above.
                    if (deleted)
                    {
                        ResetData();
                        IsDirty = true;
                        if (currentDatagridView != null)
                        {
                            currentDatagridView.IsDirty = true;
                            currentDatagridView.EnableMenuItems();
                        }
                    }
                    // Runs whether or not the delete succeeded, so button state is refreshed after
                    // any confirmed attempt.
                    EnableButtons();
                    favorites = null;
                }
            }
            cff = null;
        }

        /// <summary>
        /// The top is pinned to the toolbar panel's height. The layout is redone only when the
        /// width changes: the picture panel first, because it anchors to the right edge, then the
        /// information panel to its left, then buttons, filters and headings, each placed below the
        /// one before. The panel's height becomes the bottom of the headings plus two margins.
        /// </summary>
        public override void ResizePanel(int chartWidth, int top)
        {
            if (parentToolBarPanel != null)
            {
                if (this.Top != parentToolBarPanel.Height)
                    this.Top = parentToolBarPanel.Height;
            }
            if (this.Width != chartWidth)
            {
                this.Width = chartWidth;
                SetPictureBounds();
                SetChartInformationBounds();
                SetSwatchBounds();
                SetButtonsBounds(0);
                SetFiltersBounds();
                SetGroupColumnsBounds();
                this.Height = panelGroupColumnHeadings.Top + panelGroupColumnHeadings.Height + heightMargin + heightMargin;

                panelChartInformation.BringToFront();
                panelDesignImage.BringToFront();
                panelButtons.BringToFront();
                panelGroupColumnHeadings.BringToFront();
            }
        }

        /// <summary>
        /// After the full resize, the headings are laid out again with the spacer offset that the
        /// caller supplies.
        /// </summary>
        public override void ResizePanel(int chartWidth, int top, int spacerLeft)
        {
            ResizePanel(chartWidth, top);
            SetGroupColumnsBounds(spacerLeft);
        }

        /// <summary>
        /// Lines the information panel up with the top of the picture panel and fits it, the title,
        /// the data label and the separator line into the space left of the picture. Each property
        /// is assigned only when its value differs, so unchanged bounds raise no extra layout work.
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
                    // The height reaches the bottom of the enlarge-picture link plus one margin.
                    if (panelChartInformation.Size != new Size(panelDesignImage.Left - (widthMargin * 2), linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height + heightMargin))
                        panelChartInformation.Size = new Size(panelDesignImage.Left - (widthMargin * 2), linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height + heightMargin);
                    if (labelChartTitle.Size != new Size(panelDesignImage.Left - labelChartTitle.Left - (widthMargin * 2), labelChartTitle.Height))
                        labelChartTitle.Size = new Size(panelDesignImage.Left - labelChartTitle.Left - (widthMargin * 2), labelChartTitle.Height);
                    labelChartTitle.BringToFront();
                }
                if (labelChartInformationData.Width != panelChartInformation.Width - labelChartInformationData.Left - (widthMargin * 2))
                    labelChartInformationData.Width = panelChartInformation.Width - labelChartInformationData.Left - (widthMargin * 2);
                if (panelLine.Width != panelChartInformation.Width - (widthMargin * 2))
                    panelLine.Width = panelChartInformation.Width - (widthMargin * 2);
                panelLine.BringToFront();
                panelChartInformation.BringToFront();
            }
        }

        /// <summary>
        /// Builds the data label's two lines from the current row. The first is the last-updated
        /// value, and the second is the notes, cut to at most 140 characters at a word boundary.
        /// The name goes to the title, to this panel's Text and to the parent's Text, and the
        /// embedded image string goes to SetImage. With no live row, all of these get empty
        /// strings, which also blanks the title that EnableEditButtons checks.
        /// </summary>
        public override void SetChartInformationDataBounds()
        {
            string labelData = "";
            string title = "";
            string image = "";
            if (currentDataRow != null)
            {
                if (currentDataRow.RowState != DataRowState.Deleted)
                {
                    Favorites favorites = new Favorites();
                    CommonFormatFunctions formatter = new CommonFormatFunctions();
                    labelData = formatter.FormatStringForDisplay(currentDataRow[favorites.FIELD_FAVORITELASTUPDATED].ToString()) + Environment.NewLine;

                    if (currentDataRow != null)
                    {
                        int maxcharacters = 140;
                        string notes = formatter.FormatStringForDisplay(currentDataRow[favorites.FIELD_FAVORITENOTES].ToString());
                        if (notes != null)
                        {
                            if (notes.Length > maxcharacters)
                            {
                                // LastIndexOf searches backward from index 140, so a space there
                                // or earlier counts. For example, a 200-character note whose last
                                // such space is at index 133 becomes its first 133 characters
                                // followed by " ... ". A note with no space gets a hard cut at
                                // 140.
                                int pos = notes.LastIndexOf(" ", maxcharacters);
                                if (pos < 0)
                                {
                                    pos = maxcharacters;
                                }
                                notes = notes.Substring(0, pos) + " ... ";
                            }
                            labelData += notes;
                        }
                        title = formatter.FormatStringForDisplay(currentDataRow[favorites.FIELD_FAVORITENAME].ToString());
                        if (currentDataRow[favorites.FIELD_FAVORITEEMBEDDEDIMAGE].ToString() != null)
                        {
                            if (currentDataRow[favorites.FIELD_FAVORITEEMBEDDEDIMAGE].ToString() != "")
                            {
                                image = currentDataRow[favorites.FIELD_FAVORITEEMBEDDEDIMAGE].ToString();
                            }
                        }
                    }
                    formatter = null;
                    favorites = null;
                }
            }
            labelChartTitle.Text = title;

            this.Text = title;
            if (this.Parent != null)
            {
                this.Parent.Text = title;
            }

            labelChartInformationData.Text = labelData;
            // An empty image string reaches SetImage when the row has no image or there is no live
            // row.
            SetImage(image);
            labelChartTitle.BringToFront();
            labelChartInformationData.BringToFront();
            SetPictureBounds();
            SetStatusBar();
        }

        /// <summary>
        /// Works only while the picture box is visible. The picture panel becomes a 200 by 200
        /// square two margins in from the right edge, and the box takes the panel's size at offset
        /// (2, 2). The enlarge link is centred one margin below the panel. For example, with a
        /// width of 800, a widthMargin of 5 and a 100-pixel link, the panel's Left is 590 and the
        /// link's Left is 640.
        /// </summary>
        public override void SetPictureBounds()
        {
            if (pictureBoxDesignImage != null)
            {
                if (pictureBoxDesignImage.Visible)
                {
                    if (panelDesignImage.Height != 200)
                        panelDesignImage.Height = 200;
                    if (panelDesignImage.Width != panelDesignImage.Height)
                        panelDesignImage.Width = panelDesignImage.Height;
                    if (panelDesignImage.Left != this.Width - panelDesignImage.Width - (widthMargin * 2))
                        panelDesignImage.Left = this.Width - panelDesignImage.Width - (widthMargin * 2);
                    if (pictureBoxDesignImage.Size != new Size(panelDesignImage.Width, panelDesignImage.Height))
                        pictureBoxDesignImage.Size = new Size(panelDesignImage.Width, panelDesignImage.Height);
                    if (pictureBoxDesignImage.Left != (panelDesignImage.Width - pictureBoxDesignImage.Width) / 2)
                        pictureBoxDesignImage.Left = (panelDesignImage.Width - pictureBoxDesignImage.Width) / 2;
                    if (pictureBoxDesignImage.Location != new Point(2, 2))
                        pictureBoxDesignImage.Location = new Point(2, 2);
                    if (linkLabelEnlargePicture.Top != panelDesignImage.Top + panelDesignImage.Height + heightMargin)
                        linkLabelEnlargePicture.Top = panelDesignImage.Top + panelDesignImage.Height + heightMargin;
                    if (linkLabelEnlargePicture.Left != (panelDesignImage.Width - linkLabelEnlargePicture.Width) / 2 + panelDesignImage.Left)
                        linkLabelEnlargePicture.Left = (panelDesignImage.Width - linkLabelEnlargePicture.Width) / 2 + panelDesignImage.Left;
                    linkLabelEnlargePicture.BringToFront();
                    panelDesignImage.Refresh();
                    SetImage(pictureBoxDesignImage);
                    if (panelDesignImage != null)
                    {
                        panelDesignImage.Refresh();
                    }
                    // Checked after SetImage, so the enlarge link is enabled only when that call
                    // leaves an image in the box.
                    if (pictureBoxDesignImage.Image == null)
                    {
                        linkLabelEnlargePicture.Enabled = false;
                    }
                    else
                    {
                        linkLabelEnlargePicture.Enabled = true;
                    }
                    // The information panel's width depends on the picture panel's Left, so it is
                    // refitted whenever the picture moves.
                    SetChartInformationBounds();
                }
            }
        }

        /// <summary>
        /// The filter row spans the full width one margin below the buttons panel. The show-deleted
        /// check box is right-aligned, and the combo box stretches from the label to just before
        /// the check box. The check box is placed first because the combo width depends on its
        /// Left.
        /// </summary>
        public override void SetFiltersBounds()
        {
            if (panelFilteringObjects.Top != panelButtons.Top + panelButtons.Height + heightMargin)
                panelFilteringObjects.Top = panelButtons.Top + panelButtons.Height + heightMargin;
            if (panelFilteringObjects.Left != heightMargin)
                panelFilteringObjects.Left = heightMargin;
            if (panelFilteringObjects.Width != this.Width - panelFilteringObjects.Left - widthMargin)
                panelFilteringObjects.Width = this.Width - panelFilteringObjects.Left - widthMargin;
            
            if (checkBoxShowDeleted.Left != panelFilteringObjects.Width - checkBoxShowDeleted.Width - widthMargin)
                checkBoxShowDeleted.Left = panelFilteringObjects.Width - checkBoxShowDeleted.Width - widthMargin;
            checkBoxShowDeleted.Visible = true;
            checkBoxShowDeleted.BringToFront();

            // The cast truncates: with a heightMargin of 5, the label's Top is 12.
            if (labelComboBox.Top != (int)(heightMargin * 2.5))
                labelComboBox.Top = (int)(heightMargin * 2.5);
            if (labelComboBox.Left != heightMargin)
                labelComboBox.Left = heightMargin;
            labelComboBox.Visible = true;
            labelComboBox.BringToFront();

            if (comboBox.Top != heightMargin)
                comboBox.Top = heightMargin;
            if (comboBox.Left != labelComboBox.Left + labelComboBox.Width + widthMargin)
                comboBox.Left = labelComboBox.Left + labelComboBox.Width + widthMargin;
            if (comboBox.Width != checkBoxShowDeleted.Left - widthMargin - comboBox.Left)
                comboBox.Width = checkBoxShowDeleted.Left - widthMargin - comboBox.Left;

            // The row's height wraps the tallest extent of its child controls, with one margin
            // above and one below.
            int controlHeight = GetHeightOfPanelControls(panelFilteringObjects);
            if (panelFilteringObjects.Height != heightMargin + controlHeight + heightMargin)
                panelFilteringObjects.Height = heightMargin + controlHeight + heightMargin;

            panelFilteringObjects.BringToFront();
            panelFilteringObjects.Visible = true;
        }

        /// <summary>
        /// Places the headings panel one margin below the filter row and sizes the Source, spacer
        /// and Match panels to match the grid's spacer column. Source is as wide as the spacer's X
        /// offset, the spacer matches the grid spacer's width, and Match takes the remainder. For
        /// example, with a width of 800, a spacer at X 380 and a spacer 20 wide, Match is 400 wide
        /// and starts at 400.
        /// </summary>
        public override void SetGroupColumnsBounds()
        {
            // Measured from panelSource before any resizing. When it is 0, the column heights are
            // left as they are and only the locations are updated.
            int controlHeight = GetHeightOfPanelControls(panelSource);

            if (panelGroupColumnHeadings.Top != panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin)
            {
                panelGroupColumnHeadings.Top = panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin;
            }
            if (panelGroupColumnHeadings.Width != this.Width - panelGroupColumnHeadings.Left - widthMargin)
            {
                panelGroupColumnHeadings.Width = this.Width - panelGroupColumnHeadings.Left - widthMargin;
            }
            panelGroupColumnHeadings.BringToFront();

            if (currentDatagridView != null)
            {
                Point spacerColumnLocation = currentDatagridView.GetSpacerColumnLocation();
                // Writes the spacer's X back into the grid's spacerLeft so the grid and the
                // headings share one offset.
                currentDatagridView.spacerLeft = spacerColumnLocation.X;
                Size spacerColumnSize = currentDatagridView.GetSpacerColumnSize();

                if (controlHeight != 0)
                {
                    if (panelSource.Size != new Size(spacerColumnLocation.X, heightMargin + controlHeight + heightMargin))
                    {
                        panelSource.Size = new Size(spacerColumnLocation.X, heightMargin + controlHeight + heightMargin);
                    }
                }
                if (controlHeight != 0)
                {
                    if (panelSpacer.Size != new Size(spacerColumnSize.Width, heightMargin + controlHeight + heightMargin))
                    {
                        panelSpacer.Size = new Size(spacerColumnSize.Width, heightMargin + controlHeight + heightMargin);
                    }
                }
                if (panelSpacer.Location != new Point(panelSource.Left + panelSource.Width, heightMargin))
                {
                    panelSpacer.Location = new Point(panelSource.Left + panelSource.Width, heightMargin);
                }
                if (controlHeight != 0)
                {
                    if (panelMatch.Size != new Size(this.Width - spacerColumnLocation.X - spacerColumnSize.Width, heightMargin + controlHeight + heightMargin))
                    {
                        panelMatch.Size = new Size(this.Width - spacerColumnLocation.X - spacerColumnSize.Width, heightMargin + controlHeight + heightMargin);
                    }
                }
                if (panelMatch.Location != new Point(panelSpacer.Left + panelSpacer.Width, heightMargin))
                {
                    panelMatch.Location = new Point(panelSpacer.Left + panelSpacer.Width, heightMargin);
                }
            }

            if (labelSource.Location != new Point(widthMargin, heightMargin))
            {
                labelSource.Location = new Point(widthMargin, heightMargin);
            }
            // The heading texts come from the module's preferences. "Source" and "Match" are used
            // only when there is no module or no preference object.
            string sourceheadingtext = "Source";
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    sourceheadingtext = currentModule.modulePreference.SourceColumnHeadingText;
                }
            }
            labelSource.Text = sourceheadingtext;
            labelSource.BringToFront();

            if (labelMatch.Location != new Point(widthMargin, heightMargin))
            {
                labelMatch.Location = new Point(widthMargin, heightMargin);
            }
            string matchheadingtext = "Match";
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    matchheadingtext = currentModule.modulePreference.MatchColumnHeadingText;
                }
            }
            labelMatch.Text = matchheadingtext;
            labelMatch.BringToFront();

            if (panelGroupColumnHeadings.Top != panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin)
            {
                panelGroupColumnHeadings.Top = panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin;
            }
            if (panelGroupColumnHeadings.Width != this.Width - panelGroupColumnHeadings.Left - widthMargin)
            {
                panelGroupColumnHeadings.Width = this.Width - panelGroupColumnHeadings.Left - widthMargin;
            }
            // The headings panel's height wraps its contents with one margin above and one below.
            // It is measured after the column panels are resized.
            controlHeight = GetHeightOfPanelControls(panelGroupColumnHeadings);
            if (panelGroupColumnHeadings.Height != heightMargin + controlHeight + heightMargin)
            {
                panelGroupColumnHeadings.Height = heightMargin + controlHeight + heightMargin;
            }
            panelGroupColumnHeadings.BringToFront();
        }

        /// <summary>
        /// Has no body. ResizePanel calls it as part of its fixed sequence, and here it does
        /// nothing.
        /// </summary>
        public override void SetSwatchBounds()
        {
        }

        /// <summary>
        /// Add is always enabled. Edit and Delete depend on a non-empty title, which
        /// SetChartInformationDataBounds blanks when there is no live current row.
        /// </summary>
        public override void EnableEditButtons()
        {
            buttonAdd.Enabled = true;
            if (labelChartTitle.Text == "")
            {
                buttonEdit.Enabled = false;
                buttonDelete.Enabled = false;
            }
            else
            {
                buttonEdit.Enabled = true;
                buttonDelete.Enabled = true;
            }
        }

        /// <summary>
        /// After the controller resets the last-updated value, the data label is rebuilt and the
        /// panel repainted so the new value shows.
        /// </summary>
        public override void ResetLastUpdated()
        {
            if (infoPanelController != null)
            {
                infoPanelController.ResetLastUpdated();
            }
            SetChartInformationDataBounds();
            this.Refresh();
        }

     	/// <summary>
     	/// The controller builds the text from the selected display name, or from an empty string
     	/// when nothing is selected. Without a controller, the message is empty.
     	/// </summary>
     	public override string GetDeleteMessage()
        {
            string message = "";
            if (infoPanelController != null)
            {
                string selectedFavorites = "";
                if (comboBox != null) 
                {
                    if (comboBox.SelectedItem != null)
                    {
                        selectedFavorites = comboBox.SelectedItem.ToString(); 
                    }
                }
                message = infoPanelController.GetDeleteMessage(selectedFavorites);
            }
            return message;
        }

        /// <summary>
        /// Produces text of the form "name - N Threads", where N is the row count of the grid's
        /// current data view. For example, "Blue Set - 12 Threads". With no live row, the text
        /// starts with " - ". The result goes to the SetStatusBar(string) overload.
        /// </summary>
        public override void SetStatusBar()
        {
            string statusbarMessage = "";
            if (currentDataRow != null)
            {
                if (currentDataRow.RowState != DataRowState.Deleted)
                {
                    Favorites favorites = new Favorites();
                    CommonFormatFunctions formatter = new CommonFormatFunctions();
                    statusbarMessage = formatter.FormatStringForDisplay(currentDataRow[favorites.FIELD_FAVORITENAME].ToString());
                    favorites = null;
                    formatter = null;
                }
            }
            if (currentDatagridView != null)
            {
                if (currentDatagridView.CurrentDataView != null)
                {
                    statusbarMessage += " - " + currentDatagridView.CurrentDataView.Count + " Threads";
                }
            }
            SetStatusBar(statusbarMessage);
        }
	}
}
