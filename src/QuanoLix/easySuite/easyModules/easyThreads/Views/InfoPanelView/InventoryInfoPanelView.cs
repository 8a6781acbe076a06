/*
 * Shows one inventory record in an information panel above a data grid: a title, last-updated and
 * notes text, an embedded picture, a combo box of inventory names, and Add, Edit and Delete
 * buttons. Both constructors store the status bar, grid and module and create an
 * InventoryInfoPanelController, which handles adds, edits, deletes, last-updated resets and the
 * delete message. The Initialize methods lay the controls out, and LoadComboBox fills the name
 * list from parentDataTable and picks a current row. Each selection change runs through
 * comboBox_SelectedIndexChanged, which refreshes currentDataRow, the displayed text and picture,
 * the grid filter, the buttons and the status bar. ResizePanel reapplies the Set...Bounds methods
 * when the width changes, and the controls, margins and rows they share are inherited members.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ImageViewerController;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView
{
    /// <summary>
    /// Inventories 
    /// </summary>
    public class InventoryInfoPanelView : InfoPanelView.IInfoPanelView
    {
        private const string MODULENAME = "InventoryInfoPanelView.cs";
        private ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// InventoryInfoPanelView creates an instance of the InventoryInfoPanelView class
        /// when given a SuiteStatusBar, IDatagridView, and easyModule to present
        /// </summary>
        /// <param name="suitestatusbar">SuiteStatusBar</param>
        /// <param name="currentdatagrid">IDatagridView</param>
        /// <param name="currentmodule">easyModule</param>
        public InventoryInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule)
        {
            // Runs the inherited control setup before any field is assigned. The two constructors
            // differ only in whether parentToolBarPanel is set.
            InitializeComponent();

            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModule = currentmodule;

			// The controller is given the same status bar, grid and module objects, so the view
			// and the controller act on shared instances.
			infoPanelController = new InventoryInfoPanelController(suitestatusbar,
																currentdatagrid,
																currentmodule);
		}

		/// <summary>
		/// InventoryInfoPanelView creates an instance of the InventoryInfoPanelView class
        /// when given a SuiteStatusBar, IDatagridView, easyModule, and parent Toolbar panel to present
		/// </summary>
		/// <param name="suitestatusbar">SuiteStatusBar</param>
		/// <param name="currentdatagrid">IDatagridView</param>
        /// <param name="currentmodule">easyModule</param>
        /// <param name="parenttoolbarpanel">Panel</param>
        public InventoryInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule, Panel parenttoolbarpanel)
        {
            InitializeComponent();

            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModule = currentmodule;
            // Only this overload assigns parentToolBarPanel. ResizePanel pins this panel's Top to
            // that panel's height whenever it is not null.
            parentToolBarPanel = parenttoolbarpanel;

            infoPanelController = new InventoryInfoPanelController(suitestatusbar,
                                                                currentdatagrid,
                                                                currentmodule);
        }

        /// <summary>
        /// InitializeChartInformation overrides the base IInfoPanelView.InitializeChartInformation
        /// Sets the location and size for the Chart Information and buttons. 
        /// </summary>
        public override void InitializeChartInformation()
		{
			// Set chart information size and location
			panelChartInformation.Location = new Point(2, panelToolBarHeight + heightMargin);
			// The width stops two margins short of the picture panel's left edge, and the height
			// reaches the bottom of the enlarge link. For example, a picture panel at x 633 with a
			// margin of 5 gives a width of 623. The picture layout must therefore be in place
			// before this runs.
			panelChartInformation.Size = new Size(panelDesignImage.Left - (widthMargin * 2), 
                linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height);

			// The order matters because each step positions its control from the one before it.
			// The labels sit below panelLine, which sits below the title, and the data sits to the
			// right of the labels.
			InitializeChartTitle();
			InitializeInformationLabel();
			InitializeInformationData();

			panelChartInformation.BringToFront();
		}

        /// <summary>
        /// InitializeChartTitle sets the chart title information
        /// </summary>
        public override void InitializeChartTitle()
		{
			// The Inventories instance supplies the column names used to index currentDataRow.
			Inventories inventories = new Inventories();

			// Set chart title size and location
			labelChartTitle.Visible = true;
			labelChartTitle.Location = new Point(widthMargin, heightMargin);
			labelChartTitle.Size = new Size(panelDesignImage.Left - labelChartTitle.Left - widthMargin, 23);
			// Set chart title text
			if (currentDataRow != null)
			{
				// With no current row, the title keeps whatever text it already had.
				// EnableEditButtons later reads this text to decide whether Edit and Delete are
				// enabled.
				labelChartTitle.Text = currentDataRow[inventories.FIELD_INVENTORYNAME].ToString();
			}
			labelChartTitle.BringToFront();

			// Set chart title line size and location
			panelLine.Visible = true;
			// The rule line sits one margin below the title and is 4 pixels high. Its bottom edge
			// is the top reference for both information labels.
			panelLine.Location = new Point(widthMargin, labelChartTitle.Top + labelChartTitle.Height + heightMargin);
			panelLine.Size = new Size(panelDesignImage.Left - panelLine.Left - widthMargin, 4);
			panelLine.BringToFront();
			
			inventories = null;
		}

        /// <summary>
        /// InitializeInformationLabel sets the chart information labels
        /// </summary>
        public override void InitializeInformationLabel()
		{
			string textdata = "";

			labelChartInformationTitles.Visible = true;
			labelChartInformationTitles.Location = new Point(widthMargin, panelLine.Top + panelLine.Height + heightMargin);
			// The title column has a fixed width of 140 minus one margin. Its height runs down to
			// one margin above the bottom of the enlarge link.
			labelChartInformationTitles.Size = new Size(140 - widthMargin,
                linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height - labelChartInformationTitles.Top - heightMargin);

			// These two captions line up with the two lines that SetChartInformationDataBounds
			// writes: the last-updated value, a newline, and then the notes.
			textdata = textdata + "Last Updated:  " + Environment.NewLine;
			textdata = textdata + "Notes:  ";
			labelChartInformationTitles.Text = textdata;
			labelChartInformationTitles.BringToFront();
		}

        /// <summary>
        /// InitializeInformationData sets the chart information data
        /// </summary>
        public override void InitializeInformationData()
		{
			labelChartInformationData.Visible = true;
			// The data label starts one margin to the right of the caption label and shares its
			// top edge.
			labelChartInformationData.Location = new Point(labelChartInformationTitles.Left + labelChartInformationTitles.Width + widthMargin,
				panelLine.Top + panelLine.Height + heightMargin);
			// The width ends one margin short of the right end of panelLine.
			labelChartInformationData.Size = new Size(panelLine.Width - labelChartInformationData.Left - widthMargin,
                linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height - labelChartInformationData.Top);

            // Fills the label text, title and picture from the current row.
            SetChartInformationDataBounds();
        }

        /// <summary>
        /// InitializePicture initializes the print director design image information
        /// </summary>
        public override void InitializePicture()
        {
            Inventories inventories = new Inventories();

            if (panelDesignImage != null)
            {
                // Set panel size and location
                panelDesignImage.Visible = true;
                // This fixed starting position and size are provisional. Further down, the panel
                // is moved to the right edge, and SetPictureBounds resizes it.
                panelDesignImage.Location = new Point(633, panelToolBarHeight);
                panelDesignImage.Size = new Size(144, 113);
            }
            // Set picture file filename and size
            pictureBoxDesignImage.Visible = true;
            if (currentDataRow != null)
            {
                if (currentDataRow[inventories.FIELD_INVENTORYEMBEDDEDIMAGE].ToString() != null)
                {
                    // An empty image column clears the picture. A non-empty one is decoded into an
                    // Image by CommonFormFunctions.GetDecodedImage. With no current row, the
                    // previous picture is left as it was.
                    if (currentDataRow[inventories.FIELD_INVENTORYEMBEDDEDIMAGE].ToString() != "")
                    {
                        CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
                        pictureBoxDesignImage.Image = commonFormFunctions.GetDecodedImage(currentDataRow[inventories.FIELD_INVENTORYEMBEDDEDIMAGE].ToString());
                        commonFormFunctions = null;
                    }
                    else
                    {
                        pictureBoxDesignImage.Image = null;
                    }
                }
            }
            // Only an image taller than the picture box changes the box size, and it is the box
            // that is resized, not the image. For example, a 100x100 box and a 400x200 image give
            // a height ratio of 0.5 and a scaled width of 200. Because 200 is more than 100, the
            // width ratio of 0.25 is used instead, and the box height becomes 50.
            if (pictureBoxDesignImage.Image != null)
            {
                if (pictureBoxDesignImage.Image.Height > pictureBoxDesignImage.Height)
                {
                    decimal heightCompare = (decimal)pictureBoxDesignImage.Height;
                    decimal imageHeight = (decimal)pictureBoxDesignImage.Image.Height;
                    decimal heightMultiple = heightCompare / imageHeight;

                    int resizeWidth = Convert.ToInt32(pictureBoxDesignImage.Image.Width * heightMultiple);

                    if (resizeWidth > pictureBoxDesignImage.Width)
                    {
                        decimal widthCompare = (decimal)pictureBoxDesignImage.Width;
                        decimal imageWidth = (decimal)pictureBoxDesignImage.Image.Width;
                        decimal widthMultiple = widthCompare / imageWidth;

                        pictureBoxDesignImage.Height = Convert.ToInt32(pictureBoxDesignImage.Image.Height * widthMultiple);
                    }
                    else
                    {
                        // When the scaled width fits, only the box width shrinks to it and the
                        // height is kept. For example, a 300x100 box and a 400x200 image give a
                        // ratio of 0.5 and a width of 200.
                        pictureBoxDesignImage.Width = Convert.ToInt32(pictureBoxDesignImage.Image.Width * heightMultiple);
                    }
                }
            }
            if (panelDesignImage != null)
            {
                // Set location
                panelDesignImage.Location = new Point(this.Width - panelDesignImage.Width - (widthMargin * 2), heightMargin);

                // Reset picture box location
                pictureBoxDesignImage.Left = (panelDesignImage.Width - pictureBoxDesignImage.Width) / 2;
                pictureBoxDesignImage.Top = (panelDesignImage.Height - pictureBoxDesignImage.Height) / 2;

                panelDesignImage.BringToFront();
                pictureBoxDesignImage.BringToFront();
                panelDesignImage.Refresh();
            }

            // When the picture box reports Visible, SetPictureBounds then sets the panel to 200 by
            // 200 and sizes the picture box to that panel at (2,2). This replaces the size
            // computed above.
            SetPictureBounds();
			 
            inventories = null;
		}

        /// <summary>
        /// InitializeFilters initialized the filter panel location and size
        /// </summary>
        public override void InitializeFilters()
		{
			// The filter panel sits one margin below the chart information panel and takes half of
			// the width left after one margin.
			panelFilteringObjects.Location = new Point(2, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
			panelFilteringObjects.Size = new Size((this.Width - widthMargin) / 2, 40);

			labelComboBox.Size = new Size(75, 23);
			// Vertically places the caption from half the panel height minus a third of its own
			// height. For example, 40 / 2 - 23 / 3 = 20 - 7 = 13 in integer division.
			labelComboBox.Location = new Point(2, (panelFilteringObjects.Height / 2) - (labelComboBox.Height / 3));
			labelComboBox.Text = "Inventory List:";
			labelComboBox.Visible = true;

			// The combo box starts right after the caption and fills the rest of the filter
			// panel's width.
			comboBox.Location = new Point(labelComboBox.Left + labelComboBox.Width, heightMargin);
			comboBox.Size = new Size(panelFilteringObjects.Width - comboBox.Left, 23);
			comboBox.Visible = true;
			comboBox.BringToFront();

			panelFilteringObjects.Visible = true;
		}

        /// <summary>
        /// InitializeButtons initialized the button panel location and size
        /// </summary>
        public override void InitializeButtons()
		{
			// Set Button Height and Width
			panelButtons.Location = new Point(panelFilteringObjects.Left + panelFilteringObjects.Width + widthMargin,
				linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height + heightMargin);
			// The button panel takes the other half of the width, starting one margin to the right
			// of the filter panel and one margin below the enlarge link.
			panelButtons.Size = new Size((this.Width - (widthMargin * 2)) / 2, 40);

			// Set Button Locations
			buttonDelete.Location = new Point(panelButtons.Width - (widthMargin * 2) - buttonDelete.Width, heightMargin);
			// The buttons are chained from the right: Delete sits two margins from the panel's
			// right edge, and Edit and Add each sit one margin to the left of the button after
			// them.
			buttonEdit.Location = new Point(buttonDelete.Left - widthMargin - buttonEdit.Width, heightMargin);
			buttonAdd.Location = new Point(buttonEdit.Left - widthMargin - buttonAdd.Width, heightMargin);

			buttonAdd.Visible = true;
			buttonEdit.Visible = true;
			buttonDelete.Visible = true;

			// Must follow the title setup, because the enabled state depends on whether the title
			// text is empty.
			EnableEditButtons();
			panelButtons.BringToFront();
		}

        /// <summary>
        /// InitializeGroupHeadings initializes the group column headings panel location and size
        /// </summary>
        public override void InitializeGroupHeadings()
		{
			int heightOfGroupName = 0;
			int widthOfGroupMatch = 0;
			int widthOfSpacer = 0;//spacer fills any unused column with colors

			//Set location and size of Group Heading panel
			panelGroupColumnHeadings.Location = new Point(2, panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin);
			// Every group heading size here is zero, so the group column panels are collapsed for
			// inventories.
			panelGroupColumnHeadings.Size = new Size(0, 0);
			panelSource.Size = new Size(0, 0);
			panelSource.Location = new Point(0, 0);
			panelSpacer.Size = new Size(widthOfSpacer, heightOfGroupName);
			panelSpacer.Location = new Point(panelSource.Left + panelSource.Width, heightMargin);
			panelMatch.Size = new Size(widthOfGroupMatch, heightOfGroupName);
			panelMatch.Location = new Point(panelSpacer.Left + panelSpacer.Width, heightMargin);
			panelGroupColumnHeadings.BringToFront();
		}

        /// <summary>
        /// LoadComboBox loads the combo box with the data form the parentDataTable.
        /// </summary>
        /// <remarks>
        /// Sets the currentDataRow
        /// </remarks>
        public override void LoadComboBox()
        {
            // Rebuilds the name list and chooses the current row. If the table has rows, the first
            // row's name is handed to the controller. The selection then follows currentDataRow,
            // or the first item when there is none.
            Inventories inventories = new Inventories();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            //Remove old items from comboBox
            ClearComboBox(comboBox);

            if (parentDataTable != null)
            {
                // Populate DataRow array
                DataRow[] parentDataRows = parentDataTable.Select("");
                // Write each filter item to the combo box
                foreach (DataRow parentDataRow in parentDataRows)
                {
                    // Items hold display-formatted names. Their text is what
                    // comboBox_SelectedIndexChanged later passes to SetCurrentDataRow and
                    // SetCurrentID.
                    comboBox.Items.Add(commonFormatFunctions.FormatStringForDisplay(parentDataRow[inventories.FIELD_INVENTORYNAME].ToString()));
                }
                // Set current item
                string currentFilter = "";
                if (parentDataRows.Length > 0)
                {
                    // The first row's raw, unformatted name is the one sent to the controller. An
                    // empty table leaves it as an empty string.
                    currentFilter = parentDataRows[0][inventories.FIELD_INVENTORYNAME].ToString();
                }
                if (infoPanelController != null)
                {
                    infoPanelController.SetCurrentDataRow(currentFilter);
                }
            }

            // Set combo box
            if (currentDataRow != null)
            {
                if (comboBox != null)
                {
                    // Selection matches by display text, so the row's name goes through the same
                    // FormatStringForDisplay used to build the items.
                    comboBox.SelectedItem = commonFormatFunctions.FormatStringForDisplay(currentDataRow[inventories.FIELD_INVENTORYNAME].ToString());
                    // The handler is called directly so that the row, filter and status bar
                    // refresh even when setting the selection raises no event, for example when
                    // the index did not change.
                    this.comboBox_SelectedIndexChanged(new object(), new EventArgs());
                }
            }
            else
            {
                if (comboBox.Items.Count > 0)
                {
                    comboBox.SelectedIndex = 0;
                    this.comboBox_SelectedIndexChanged(new object(), new EventArgs());
                    // Save current item
                    if (parentDataTable != null)
                    {
                        // When there was no current row, the first row of the table becomes
                        // current after the first item is selected.
                        currentDataRow = parentDataTable.Rows[0];
                    }
                }
            }
            comboBox.Visible = true;

            commonFormatFunctions = null;
            inventories = null;
        }

        /// <summary>
        /// ReloadComboBox reloads the combo box with the data form the parentTable.
        /// </summary>
        /// <remarks>
        /// Restores the previously selected item
        /// </remarks>
        public override void ReloadComboBox()
		{
			// Holds the selected display text so that it can be selected again once the list has
			// been reloaded.
			string currentTreeGroupName = null;
			// Set text to the current value in the comboBox
			if (comboBox != null)
			{
				if (comboBox.SelectedItem != null)
				{
					currentTreeGroupName = comboBox.SelectedItem.ToString();
				}
			}
			LoadComboBox(true);
			// Reset comboBox to the previous Item
			if (comboBox != null)
			{
				// The handler is then called directly so that the restored selection drives the
				// row, filter and status bar.
				comboBox.SelectedItem = currentTreeGroupName;
				this.comboBox_SelectedIndexChanged(new Object(), new EventArgs());
			}
		}

        /// <summary>
        /// comboBox_SelectedIndexChanged sets the datagrid filter when a new combobox selection occurs
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        public override void comboBox_SelectedIndexChanged(Object sender, EventArgs e)
		{
			string TreeGroupName;

			// Set the data grid filter for each selection
			if (comboBox != null)
			{
				// Nothing happens unless a valid index with a non-null item is selected. This
				// covers an empty or cleared list.
				if (comboBox.SelectedIndex != -1)
				{
					if (comboBox.SelectedIndex < comboBox.Items.Count)
					{
						if (comboBox.SelectedItem != null)
						{
							TreeGroupName = comboBox.SelectedItem.ToString();
							// The order matters: the row and the current ID are set from the
							// selected name first. The information text is then redrawn, and the
							// grid is filtered by that ID.
							SetCurrentDataRow(TreeGroupName);
                            SetCurrentID(TreeGroupName);
                            SetChartInformationDataBounds();
                            if (currentDatagridView != null)
							{
								currentDatagridView.ApplyFilter(currentID);
							}
							// Button state and status bar are refreshed last, after the title and
							// row have changed.
							EnableEditButtons();
							SetStatusBar();
						}
					}
				}
			}
		}

        /// <summary>
        /// buttonAdd_Click button event handler that fires when the add menu option is selected
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        public override void buttonAdd_Click(Object sender, EventArgs e)
		{
			// A null row and "Add" open the dialog empty. The using block disposes the dialog once
			// it closes.
			addEditItem = new InventoryAddEditItemView(null, "Add", mdiParent, currentModule);
			using (IAddEditItemView temp = addEditItem)
			{
				if (addEditItem.ShowDialog(this) == DialogResult.OK)
				{
					bool success = false;
					// The saved name goes through FormatStringForSave, while the combo box below
					// receives the text exactly as typed.
					string name = FormatStringForSave(addEditItem.textBoxName.Text);

					if (infoPanelController != null)
					{
						// A new item passes an empty sort value, whereas Edit passes the existing
						// row's sort value.
						success = infoPanelController.Add(name, addEditItem.labelImageFileName.Text, addEditItem.labelEmbeddedImage.Text,
							addEditItem.textBoxNotes.Text, "");
					}

                    if (success && parentDataTable != null && parentDataTable.Rows.Count > 0)
                    {
                        // Only after a successful add is currentDataRow moved to the last row of
                        // the table; it relies on the new row being appended at the end.
                        currentDataRow = parentDataTable.Rows[parentDataTable.Rows.Count - 1];
                    }

					if (success)
					{
						// Reset page to match Database
						ResetData();

						// Add new item to combo box
						if (comboBox != null)
						{
							// The new name is appended to the end of the list and selected. The
							// handler is then run directly to load that row.
							comboBox.Items.Add(addEditItem.textBoxName.Text);
							comboBox.SelectedItem = addEditItem.textBoxName.Text;
							comboBox_SelectedIndexChanged(sender, e);
						}

						// Marking both the panel and the grid dirty and refreshing the grid's menu
						// items only happens after a successful save.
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
			// Clears the reference to the dialog that the using block has already disposed.
			addEditItem = null;
		}

        /// <summary>
        /// buttonEdit_Click button event handler that fires when the Edit menu option is selected
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        public override void buttonEdit_Click(Object sender, EventArgs e)
		{
			// The dialog opens filled from the current row.
			addEditItem = new InventoryAddEditItemView(currentDataRow, "Edit", mdiParent, currentModule);
			using (IAddEditItemView temp = addEditItem)
			{
				if (addEditItem.ShowDialog(this) == DialogResult.OK)
				{
					bool success = false;

					if (infoPanelController != null)
					{
						Inventories inventories = new Inventories();
						string name = FormatStringForSave(addEditItem.textBoxName.Text);
						int id = 0;
						string sort = "";
						if (currentDataRow != null)
						{
							// The ID is read as a string and parsed. With no current row, the ID
							// stays 0 and the sort stays empty.
							id = Convert.ToInt32(currentDataRow[inventories.FIELD_INVENTORYID].ToString());
							sort = currentDataRow[inventories.FIELD_INVENTORYSORT].ToString();
						}
						success = infoPanelController.Edit(id, name, addEditItem.labelImageFileName.Text, addEditItem.labelEmbeddedImage.Text, addEditItem.textBoxNotes.Text, sort);
					}

					if (success)
					{
						// Reset page to match Database
						ResetData();

						// Replace the selected item in the combo box
						if (comboBox.SelectedIndex < comboBox.Items.Count && comboBox.SelectedIndex != -1)
						{
							// Replaces the selected entry in place with the edited name, so its
							// position in the list is kept.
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
        /// buttonDelete_Click button event handler that fires when the Delete menu option is selected
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        public override void buttonDelete_Click(Object sender, EventArgs e)
		{
			CommonFormFunctions commonFunctions = new CommonFormFunctions();
			string messagebox = GetDeleteMessage();
			string messageboxtitle = "Confirm Delete";

			// With nothing selected, only an OK notice is shown and no delete is attempted.
			if (comboBox.SelectedItem == null)
			{
				messagebox = "Please select an Inventory List to delete.";
				messageboxtitle = "No Inventory List Selected";
				commonFunctions.MsgBox(null, messagebox, messageboxtitle, MessageBoxButtons.OK);
			}
			else
			{
				messagebox = GetDeleteMessage();
				messageboxtitle = "Confirm Delete";
				DialogResult result = commonFunctions.MsgBox(null, messagebox, messageboxtitle, MessageBoxButtons.YesNo);
				if (result == DialogResult.Yes)
				{
					bool success = false;

					if (infoPanelController != null)
					{
						// Shows a wait cursor with a status message during the delete. The cursor
						// is restored below whether or not the delete succeeded.
						infoPanelController.SetCursor(Cursors.WaitCursor, "Deleting " + comboBox.SelectedItem.ToString() + " ... ");
						Inventories inventories = new Inventories();
						int id = 0;
                        if (currentDataRow != null)
                        {
                            // With no current row, the delete is sent with ID 0.
                            id = Convert.ToInt32(currentDataRow[inventories.FIELD_INVENTORYID].ToString());
                        }
						success = infoPanelController.Delete(id);
						inventories = null;
					}

					if (success)
					{
					// Remove current comboBox item
					int indexPlacement = comboBox.SelectedIndex;
					// The item is removed from the box only when the delete succeeded.
					comboBox.Items.Remove(comboBox.SelectedItem.ToString());

					// Select previous filter

					// Adjust positiion and preserve first position
					if ((indexPlacement - 1) < 0)
					{
						// Selects the item just before the deleted one. For example, deleting
						// index 3 selects index 2. Deleting index 0 keeps index 0, which is now
						// the former second item.
						indexPlacement = 0;
					}
					else
					{
						indexPlacement--;
					}
					// If combobox is not empty
					// Select the previous value
					if (comboBox.Items.Count > 0)
					{
						comboBox.SelectedIndex = indexPlacement;
						comboBox_SelectedIndexChanged(sender, e);
					}
                    else
                    {
                        if (currentDatagridView != null)
                        {
                            // Once the list is empty, the grid is filtered with ID 0.
                            currentDatagridView.ApplyFilter(0);
                        }
                    }
					}
					// If delete successful
					if (success)
					{
						// Reset page
						ResetData();

						// Dirty flags and grid menu items change only after a successful delete,
						// and only after the new selection has been applied.
						IsDirty = true;
						if (currentDatagridView != null)
						{
							currentDatagridView.IsDirty = true;
							currentDatagridView.EnableMenuItems();
						}
					}
					// If delete unsucessful
					// Don't change the panel
					EnableButtons();

					if (infoPanelController != null)
					{
						// Restores the default cursor and clears the status message set before the
						// delete.
						infoPanelController.SetCursor(Cursors.Default, "");
					}
				}
			}
			commonFunctions = null;
		}
		
		/// <summary>
		/// ResizePanel resizes the panel and its embeded components
		/// Implements a IResizePanel method
		/// </summary>
		/// <param name="chartWidth">int</param>
		/// <param name="top">int</param>
		public override void ResizePanel(int chartWidth, int top)
		{
            if (parentToolBarPanel != null)
            {
                // Keeps this panel directly below the toolbar panel whenever one was supplied.
                if (this.Top != parentToolBarPanel.Height) this.Top = parentToolBarPanel.Height;
            }

            // All re-layout is skipped when the width is unchanged.
            if (this.Width != chartWidth)
            {
                this.Width = chartWidth;

                // The order matters. The picture goes first because the chart information width
                // depends on the picture panel's left edge. Filters come after buttons because the
                // filter panel is placed under the button panel.
                SetPictureBounds();

                SetChartInformationBounds();
                SetSwatchBounds();
                SetGroupColumnsBounds();
                SetButtonsBounds(0);
                SetFiltersBounds();

                // The panel height ends two margins below the filter panel, which is the lowest
                // section.
                this.Height = panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin + heightMargin;

                panelChartInformation.BringToFront();
                panelDesignImage.BringToFront();
                panelButtons.BringToFront();
                panelGroupColumnHeadings.BringToFront();
            }
        }

		/// <summary>
		/// ResizePanel resizes the panel and its embeded components
		/// Implements a IResizePanel method
		/// </summary>
		/// <param name="chartWidth">int</param>
		/// <param name="top">int</param>
		/// <param name="spacerLeft">int</param>
		public override void ResizePanel(int chartWidth, int top, int spacerLeft)
		{
            // Performs the normal resize first, then passes spacerLeft to the group column layout.
            ResizePanel(chartWidth, top);
			SetGroupColumnsBounds(spacerLeft);
		}

		/// <summary>
		/// Sets the locations and size of the chart information components
		/// </summary>
		public override void SetChartInformationBounds()
		{
            if (panelChartInformation != null)
            {
                // Set picture container panel size and locations
                if (panelChartInformation != null)
                {
                    if (panelDesignImage != null)
                    {
                        // Aligns the information panel's top with the picture panel's top.
                        if (panelChartInformation.Top != panelDesignImage.Top) panelChartInformation.Top = panelDesignImage.Top;
                        if (panelChartInformation.Width != panelDesignImage.Left - widthMargin) panelChartInformation.Width = panelDesignImage.Left - widthMargin;

                        // The Size assignment overrides the width set just above. The final width
                        // is the picture panel's left edge minus two margins, and the height
                        // reaches one margin below the enlarge link.
                        if (panelChartInformation.Size != new Size(panelDesignImage.Left - (widthMargin * 2), linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height + heightMargin))
                            panelChartInformation.Size = new Size(panelDesignImage.Left - (widthMargin * 2), linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height + heightMargin);

                        // The title keeps its height while its width is fitted to end two margins
                        // before the picture panel.
                        if (labelChartTitle.Size != new Size(panelDesignImage.Left - labelChartTitle.Left - (widthMargin * 2), labelChartTitle.Height))
                            labelChartTitle.Size = new Size(panelDesignImage.Left - labelChartTitle.Left - (widthMargin * 2), labelChartTitle.Height);

                        labelChartTitle.BringToFront();
                    }

                    // The data label and the rule line follow the information panel's width. For
                    // example, a panel width of 500 with a margin of 5 and a data label at x 150
                    // gives 340.
                    if (labelChartInformationData.Width != panelChartInformation.Width - labelChartInformationData.Left - (widthMargin * 2)) labelChartInformationData.Width = panelChartInformation.Width - labelChartInformationData.Left - (widthMargin * 2);
                    if (panelLine.Width != panelChartInformation.Width - (widthMargin * 2)) panelLine.Width = panelChartInformation.Width - (widthMargin * 2);

                    panelLine.BringToFront();
                    panelChartInformation.BringToFront();
                }
            }
        }

		/// <summary>
		/// Sets the chart information data for the current data row
		/// </summary>
		public override void SetChartInformationDataBounds()
		{
			// All text starts empty, so a missing or deleted row clears the title, window text and
			// data, and passes an empty image string to SetImage.
			string informationData = "";
			string imageFileName = "";
            string embeddedImage = "";

            if (currentDataRow != null)
            {
                if (currentDataRow.RowState != DataRowState.Deleted)
                {
                    Inventories inventories = new Inventories();
                    CommonFormatFunctions stringFormattingFunctions = new CommonFormatFunctions();

                    // The first line is the last-updated value, matching the "Last Updated:"
                    // caption.
                    informationData = stringFormattingFunctions.FormatStringForDisplay(currentDataRow[inventories.FIELD_INVENTORYLASTUPDATED].ToString()) + Environment.NewLine;
                    int limit = 140;

                    string notes = stringFormattingFunctions.FormatStringForDisplay(currentDataRow[inventories.FIELD_INVENTORYNOTES].ToString());

                    if (notes != null)
                    {
                        // Long notes are cut at the last space at or before index 140, and " ... "
                        // is added. For example, 200 characters with a space at 132 keep 132
                        // characters. Without such a space, the cut falls at exactly 140.
                        if (notes.Length > limit)
                        {
                            int position = notes.LastIndexOf(" ", limit);

                            if (position == -1)
                            {
                                position = limit;
                            }

                            notes = notes.Substring(0, position) + " ... ";
                        }
                        informationData = informationData + notes;
                    }

                    // imageFileName holds the formatted inventory name here. It becomes the title
                    // and the window text.
                    imageFileName = stringFormattingFunctions.FormatStringForDisplay(currentDataRow[inventories.FIELD_INVENTORYNAME].ToString());

                    // Only a non-empty image value is passed on, so an empty column results in an
                    // empty string for SetImage.
                    if (currentDataRow[inventories.FIELD_INVENTORYEMBEDDEDIMAGE] != null)
                    {
                        if (currentDataRow[inventories.FIELD_INVENTORYEMBEDDEDIMAGE].ToString() != "")
                        {
                            embeddedImage = currentDataRow[inventories.FIELD_INVENTORYEMBEDDEDIMAGE].ToString();
                        }
                    }
                    stringFormattingFunctions = null;
                    inventories = null;
                }
            }

            labelChartTitle.Text = imageFileName;
            this.Text = imageFileName;
            if (this.Parent != null)
            {
                // The parent control's text mirrors the inventory name as well.
                this.Parent.Text = imageFileName;
            }
            labelChartInformationData.Text = informationData;

            SetImage(embeddedImage);

            labelChartTitle.BringToFront();
            labelChartInformationData.BringToFront();

            // The picture layout is refreshed after the image changes, and the status bar is
            // updated last.
            SetPictureBounds();
		    SetStatusBar();
        }

		/// <summary>
		/// Sets the new chart information data for the updated filter
		/// Implements a IResizePanel method
		/// </summary>
		public override void SetChartInformationData()
		{
			// Works only on a live current row, and in that case also points currentDataTable at
			// parentDataTable.
			if (currentDataRow != null)
            {
                if (currentDataRow.RowState != DataRowState.Deleted)
                {
                    Inventories inventories = new Inventories();

                    if (parentDataTable != null)
                    {
                        // The values are copied only when the table holds exactly one row that is
                        // not deleted.
                        if (parentDataTable.Rows.Count == 1)
                        {
                            if (parentDataTable.Rows[0].RowState != DataRowState.Deleted)
                            {
                                // This local variable hides the field. Values flow from
                                // this.currentDataRow into the table's single row.
                                DataRow currentDataRow = parentDataTable.Rows[0];

                                if (this.currentDataRow != null)
                                {
                                    currentDataRow[inventories.FIELD_INVENTORYNAME] = this.currentDataRow[inventories.FIELD_INVENTORYNAME].ToString();
                                    currentDataRow[inventories.FIELD_INVENTORYNOTES] = this.currentDataRow[inventories.FIELD_INVENTORYNOTES];
                                    currentDataRow[inventories.FIELD_INVENTORYLASTUPDATED] = this.currentDataRow[inventories.FIELD_INVENTORYLASTUPDATED];
                                    currentDataRow[inventories.FIELD_INVENTORYIMAGEFILENAME] = this.currentDataRow[inventories.FIELD_INVENTORYIMAGEFILENAME];
                                    currentDataRow[inventories.FIELD_INVENTORYEMBEDDEDIMAGE] = this.currentDataRow[inventories.FIELD_INVENTORYEMBEDDEDIMAGE].ToString();
                                    currentDataRow[inventories.FIELD_INVENTORYSORT] = this.currentDataRow[inventories.FIELD_INVENTORYSORT].ToString();
                                }
                            }
                        }
                    }
                    currentDataTable = parentDataTable;
                    inventories = null;
                }
            }
        }

		/// <summary>
		/// Sets the locations and size of the print director design image
		/// </summary>
		public override void SetPictureBounds()
		{
            // Does nothing unless the picture box exists and reports Visible.
            if (!(pictureBoxDesignImage == null || pictureBoxDesignImage.Visible == false))
            {
                // Resize panel first then the image
                if (panelDesignImage.Height != 200) panelDesignImage.Height = 200;
                // The panel is a 200-pixel square placed two margins from the right edge. For
                // example, a width of 800 with a margin of 5 puts its left edge at 590.
                if (panelDesignImage.Width != panelDesignImage.Height) panelDesignImage.Width = panelDesignImage.Height;
                if (panelDesignImage.Left != this.Width - panelDesignImage.Width - (widthMargin * 2)) panelDesignImage.Left = this.Width - panelDesignImage.Width - (widthMargin * 2);
                // Resize image
                if (pictureBoxDesignImage.Size != new Size(panelDesignImage.Width, panelDesignImage.Height))
                    pictureBoxDesignImage.Size = new Size(panelDesignImage.Width, panelDesignImage.Height);
                if (pictureBoxDesignImage.Left != (panelDesignImage.Width - pictureBoxDesignImage.Width) / 2) pictureBoxDesignImage.Left = (panelDesignImage.Width - pictureBoxDesignImage.Width) / 2;
                // The picture box fills the panel, and this fixed (2,2) location replaces the
                // centered left computed just before.
                if (pictureBoxDesignImage.Location != new Point(2, 2)) pictureBoxDesignImage.Location = new Point(2, 2);
                // The enlarge link sits one margin below the picture panel and is centered under
                // it horizontally.
                if (linkLabelEnlargePicture.Top != panelDesignImage.Top + panelDesignImage.Height + heightMargin) linkLabelEnlargePicture.Top = panelDesignImage.Top + panelDesignImage.Height + heightMargin;
                if (linkLabelEnlargePicture.Left != ((panelDesignImage.Width - linkLabelEnlargePicture.Width) / 2) + panelDesignImage.Left) linkLabelEnlargePicture.Left = ((panelDesignImage.Width - linkLabelEnlargePicture.Width) / 2) + panelDesignImage.Left;

                linkLabelEnlargePicture.BringToFront();
                panelDesignImage.Refresh();

                SetImage(pictureBoxDesignImage);
                if (panelDesignImage != null)
                {
                    panelDesignImage.Refresh();
                }
                // The enlarge link is enabled only when the picture box holds an image.
                if (pictureBoxDesignImage.Image == null)
                {
                    linkLabelEnlargePicture.Enabled = false;
                }
                else
                {
                    linkLabelEnlargePicture.Enabled = true;
                }
                // Re-fits the information panel, whose width depends on where the picture panel
                // now sits.
                SetChartInformationBounds();
            }
        }

		/// <summary>
		/// Sets the locations and size of the filter components
		/// </summary>
		public override void SetFiltersBounds()
		{
			// Set filter panel Height and Width
			if (panelFilteringObjects.Top != panelButtons.Top + panelButtons.Height + heightMargin) panelFilteringObjects.Top = panelButtons.Top + panelButtons.Height + heightMargin;
			// The filter panel sits one margin below the button panel. Its left edge uses
			// heightMargin, and it stretches to one margin from the right.
			if (panelFilteringObjects.Left != heightMargin) panelFilteringObjects.Left = heightMargin;
			if (panelFilteringObjects.Width != this.Width - panelFilteringObjects.Left - widthMargin) panelFilteringObjects.Width = this.Width - panelFilteringObjects.Left - widthMargin;

			// Set filter locations and sizes
			if (checkBoxShowDeleted.Left != panelFilteringObjects.Width - checkBoxShowDeleted.Width - widthMargin) checkBoxShowDeleted.Left = panelFilteringObjects.Width - checkBoxShowDeleted.Width - widthMargin;
			checkBoxShowDeleted.Visible = true;
			checkBoxShowDeleted.BringToFront();

			// The caption's top is 2.5 margins, truncated to an integer. For example, a margin of
			// 5 gives 12.
			if (labelComboBox.Top != (int)(heightMargin * 2.5)) labelComboBox.Top = (int)(heightMargin * 2.5);
			if (labelComboBox.Left != heightMargin) labelComboBox.Left = heightMargin;
			labelComboBox.Visible = true;
			labelComboBox.BringToFront();

			if (comboBox.Top != heightMargin) comboBox.Top = heightMargin;
			if (comboBox.Left != labelComboBox.Left + labelComboBox.Width + widthMargin) comboBox.Left = labelComboBox.Left + labelComboBox.Width + widthMargin;
			if (comboBox.Width != checkBoxShowDeleted.Left - widthMargin - comboBox.Left) comboBox.Width = checkBoxShowDeleted.Left - widthMargin - comboBox.Left;

			int panelFilteringObjectsHeight = GetHeightOfPanelControls(panelFilteringObjects);
			// The panel height is the height of its controls plus one margin above and one below.
			if (panelFilteringObjects.Height != heightMargin + panelFilteringObjectsHeight + heightMargin) panelFilteringObjects.Height = heightMargin + panelFilteringObjectsHeight + heightMargin;

			panelFilteringObjects.BringToFront();
			panelFilteringObjects.Visible = true;
		}

        /// <summary>
        /// Sets the locations and size of the swatch color panel
        /// </summary>
        public override void SetSwatchBounds()
		{
		}

        /// <summary>
        /// Sets the locations and size of the group columns panel
        /// </summary>
        public override void SetGroupColumnsBounds()
		{
		}

        /// <summary>
        /// EnableEditButtons enables the edit and delete Button if a TreeGroup is available to edit or delete
        /// </summary>
        public override void EnableEditButtons()
		{
			// Add is always available. Edit and Delete need a non-empty title, which
			// SetChartInformationDataBounds clears when there is no live row.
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
		/// ResetLastUpdated resets the LastUpdate information for the currentDataRow
		/// So sets the last Update date and time
		/// </summary>
		public override void ResetLastUpdated()
		{
			if (infoPanelController != null)
			{
				// The controller updates the last-updated value first, so the text rebuilt
				// afterwards shows the new value.
				infoPanelController.ResetLastUpdated();
			}
			// Set new data information
			SetChartInformationDataBounds();
			this.Refresh();
		}

		/// <summary>
		/// GetDeleteMessage returns the delete confirmation message from the controller
		/// </summary>
        /// <returns>string</returns>
        public override string GetDeleteMessage()
		{
			string deleteMessage = "";
			// Without a controller, the message is an empty string. Otherwise the controller
			// builds it from the selected display name, which is empty when nothing is selected.
			if (infoPanelController != null)
			{
				string dataName = "";
				if (comboBox != null)
				{
					if (comboBox.SelectedItem != null)
					{
						dataName = comboBox.SelectedItem.ToString();
					}
				}

				deleteMessage = infoPanelController.GetDeleteMessage(dataName);
			}
			return deleteMessage;
		}

		/// <summary>
		/// Set status bar message to the current form.
		/// Retreive the Filter Name Information and format for use against the total page rows
		/// </summary>
		public override void SetStatusBar()
		{
			string dataName = "";

            // Builds text such as "Garage - 12 Threads", where the count is the number of rows in
            // the grid's current view. With no live row the name part is empty, and with no grid
            // view only the name is shown.
            if (currentDataRow != null)
            {
                if (currentDataRow.RowState != DataRowState.Deleted)
                {
                    Inventories inventories = new Inventories();
                    CommonFormatFunctions stringFormattingFunctions = new CommonFormatFunctions();
                    dataName = stringFormattingFunctions.FormatStringForDisplay(currentDataRow[inventories.FIELD_INVENTORYNAME].ToString());

                    inventories = null;
                    stringFormattingFunctions = null;
                }
            }

            if (currentDatagridView != null)
            {
                if (currentDatagridView.CurrentDataView != null)
                {
                    dataName = dataName + " - " + currentDatagridView.CurrentDataView.Count + " Threads";
                }
            }

			SetStatusBar(dataName);
		}
	}
}
