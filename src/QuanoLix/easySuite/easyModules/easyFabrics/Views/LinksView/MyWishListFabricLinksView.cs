using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.IOFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.LinksController;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditItemView;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.LinksView
{
    public partial class MyWishListFabricLinksView : ILinksView
    {
        /// <summary>
        /// Name passed to the logger to identify this file in its entries.
        /// </summary>
        private const string MODULENAME = "MyWishListFabricLinksView.cs";

        public string CurrentAssociationName
        {
            get
            {
                // Stays empty when no link panel is current, so the status bar is then cleared
                // rather than left showing a stale name.
                String currentChildPanelText = "";

                if (CurrentLinkPanel != null)
                {
                    CommonFormatFunctions currentCommon = new CommonFormatFunctions();
                    currentChildPanelText = currentCommon.FormatStringForDisplay(CurrentLinkPanel.Text);
                    currentCommon = null;
                }

                return currentChildPanelText;
            }
        }

        #region Constructor(s)

        /************************************************************************
       * Constructor: Links
       * 
       * Purpose:  This constructor will initialize the links controller.
       *
       * Inputs: 
       *      Status Bar
       *      Current Module
       *
       *************************************************************************/

        public MyWishListFabricLinksView(SuiteStatusBar suitestatusbar, easyModule currentmodule)
            : base()
        {
            // Designer controls must exist before the controller and the view are set up, because
            // both work on them.
            InitializeComponent();

            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;

            // The controller gets the same status bar and module as the view, so messages from
            // either reach the same place.
            linksController = new MyWishListFabricLinksController(suitestatusbar, currentmodule);
            InitializeLinksView();
            InitializeToolTip();

            // Used for sorting columns in the datagridview
            COLUMNNAME_ID = "MYWISHLISTFABRICID";
        }

        /************************************************************************
       * Constructor: Links
       * 
       * Purpose:  This constructor will initialize the links controller.
       *
       * Inputs: 
       *      Status Bar
       *      Current Module
       *      Fabric ID
       *
       *************************************************************************/

        public MyWishListFabricLinksView(SuiteStatusBar suitestatusbar, easyModule currentmodule, int fabricid)
            : base()
        {
            InitializeComponent();

            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            // Kept so the add/edit dialog and foreign-key lookups start from this fabric.
            currentFabricID = fabricid;

            linksController = new MyWishListFabricLinksController(suitestatusbar, currentmodule);
            InitializeLinksView();
            InitializeToolTip();

            // Used for sorting columns in the datagridview
            COLUMNNAME_ID = "MYWISHLISTFABRICID";
        }

        #endregion

        #region Event Catches

        /// <summary>
        /// Respond to the 'Double Click' event over the link panel.
        /// Open the attached data for edit.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void linkPanel_DoubleClick(object sender, EventArgs e)
        {
            // Exact type comparison, so only plain Panel senders are handled here and a control
            // derived from Panel is ignored.
            if (sender.GetType() == System.Type.GetType("System.Windows.Forms.Panel"))
            {
                Panel currentPanel = (Panel)sender;

                // First set the selection.
                linkPanel_Click(sender, e);

                // The panel Tag holds the wish-list-fabric row ID that CreatePanel gave it; a Tag
                // that is not numeric opens nothing.
                string currentID = currentPanel.Tag.ToString();
                if (isNumber(currentID))
                {
                    int id = Convert.ToInt32(currentID);
                    CurrentID = id;

                    // Automatically enable the edit options.
                    if (currentModule != null)
                    {
                        // Edit buttons are enabled before the dialog opens so the module's toolbar
                        // matches the selection while it is shown.
                        currentModule.EnableEditButtons();

                        // Open the links.
                        OpenAddEditItem("Edit");
                    }
                }
            }
        }

        /************************************************************************
        * panelDesignImage_DoubleClick()
        * 
        * Purpose: Respond to the 'Click' event over the bitmap (Design Image) control.
        * Open the attached data for edit.
        *
        *************************************************************************/
        public override void panelDesignImage_DoubleClick(object sender, System.EventArgs e)
        {
            // Sender can be the parent panel or the picturebox within it.
            PictureBox currentDesignImage = null;
            Panel currentDesignImagePanel = null;
            Panel linkPanel = null;
            // A double click may come from the picture box or from the image panel around it; both
            // lead up to the same link panel.
            if (sender.GetType() == System.Type.GetType("System.Windows.Forms.PictureBox"))
            {
                // From the picture box, get the parent panel.
                currentDesignImage = (PictureBox)sender;
                // The picture box sits inside the image panel, which in turn sits inside the link
                // panel, so two Parent steps reach the tagged panel.
                currentDesignImagePanel = (Panel)currentDesignImage.Parent;
            }
            else if (sender.GetType() == System.Type.GetType("System.Windows.Forms.Panel"))
            {
                currentDesignImagePanel = (Panel)sender;
            }

            // From the panel, get the parent link panel.
            if (currentDesignImagePanel != null)
            {
                // First set the selection.
                panelDesignImage_Click(sender, e);

                linkPanel = (Panel)currentDesignImagePanel.Parent;
            }

            // From the link panel, get the ID from the Tag.
            if (linkPanel != null)
            {
                string currentID = linkPanel.Tag.ToString();
                if (isNumber(currentID))
                {
                    int id = Convert.ToInt32(currentID);
                    CurrentID = id;

                    // Automatically enable the edit options.
                    if (currentModule != null)
                    {
                        currentModule.EnableEditButtons();

                        // Open the links.
                        OpenAddEditItem("Edit");
                    }
                }
            }
        }

        #endregion

        #region Load Links

        /// <summary>
        /// Load all the data for this view.
        /// </summary>
        public override void Load()
        {
            if (linksController != null)
            {
                // Controller state is reset before the first Reload so lookups start fresh.
                linksController.InitializeVariables();
            }

            // Set the Properties of this panel.
            this.Dock = System.Windows.Forms.DockStyle.Right;

            Reload();
        }

        /// <summary>
        /// Repopulate the Type panels' container.
        /// </summary>
        public override void Reload()
        {
            // The wait cursor is restored at the end; an exception in between would leave it
            // showing.
            setCursor(Cursors.WaitCursor, "Loading fabrics ... ");

            // Get the currently selected link,
            // so that we can highlight it again after the reload.
            int currentID = CurrentID;

            ClearPanel();

            LoadFabrics();

            SetStatusBar();

            // if the CurrentID == 0, it means that no new link has been added,
            // after deleting an the current link panel.
            // We have to set a new selected link panel.
            // We select the second link panel, if there is one available.
            // Otherwise, we select the only remaining link panel.
            if (currentID == 0)
            {
                // A zero ID means the selected row was deleted and nothing new was added, so
                // selection falls back by position: the second panel, or the only one left if
                // there is just one.
                SelectPanelByIndex(1);
            }
            else
            {
                // Select the previously selected link.
                SelectPanel(currentID);
            }

            // Menu items are enabled only after the selection is restored, so they reflect the
            // reselected panel.
            EnableMenuItems();

            setCursor(Cursors.Default, "");
        }


        #endregion

        #region Load Splitter Panel Methods

        /// <summary>
        /// Load the fabrics of the current wish list into link panels.
        /// </summary>
        public void LoadFabrics()
        {
            MyWishListFabrics currentDAO = new MyWishListFabrics();

            bool isValidMainID = false;

            // The table is read from the data store only when it has not been loaded yet, or has
            // no name; ApplyFilter sets it to null to force a fresh read.
            if (dataTable == null)
            {
                isValidMainID = true;
            }
            else if (String.IsNullOrEmpty(dataTable.TableName))
            {
                isValidMainID = true;
            }

            if (isValidMainID == true)
            {
                dataTable = currentDAO.Load();

                // If the module was not identified, get it from the instance.
                if (currentModuleID == 0)
                {
                    if (currentModule != null)
                    {
                        currentModuleID = currentModule.currentModuleID;
                    }
                }

                currentDAO.SetForeignKeys(currentModuleID);
            }

            // The Convert casts make the filter compare typed values. With ShowDeleted false and
            // parent 7 the filter reads "Convert(deleted, System.Boolean) = False AND
            // Convert(listID, System.Int32) = 7".
            RowFilter = "Convert(" + currentDAO.FIELD_MYWISHLISTFABRICISDELETED + ", System.Boolean) = " + ShowDeleted;
            RowFilter = RowFilter + " AND Convert(" + currentDAO.FIELD_MYWISHLISTFABRICMYWISHLISTLISTID + ", System.Int32) = " + CurrentParentID;
            // Panels are stacked in this order, so they appear alphabetically by fabric name.
            Sort = currentDAO.FIELD_FABRICNAME + " ASC";

            // Get the Current View
            CurrentDataView = new DataView(dataTable, RowFilter, Sort, DataViewRowState.CurrentRows);

            // Set the data view in the controller.
            if (linksController != null)
            {
                // The controller shares the same filtered view, so its lookups see the same rows
                // as the panels.
                linksController.CurrentDataView = CurrentDataView;
            }

            // Set the panel properties.
            int locationY = 0;
            // margin is the vertical gap between panels; marginWidth leaves room for the scroll
            // bar when centring.
            int margin = 2;
            int marginWidth = 32;

            if (CurrentDataView != null)
            {
                foreach (DataRowView currentRV in CurrentDataView)
                {
                    DataRow currentRow = currentRV.Row;

                    // Rows marked deleted never get a panel, even when ShowDeleted lets them
                    // through the filter.
                    bool isRecordDeleted = System.Convert.ToBoolean(currentRow[currentDAO.FIELD_MYWISHLISTFABRICISDELETED].ToString());
                    if (isRecordDeleted == false)
                    {
                        String imageFileName = "";
                        String embeddedImage = "";
                        // The lookup only checks that the row exists; the image values themselves
                        // are read from the current row.
                        DataRow currentFabricRow = currentDAO.Find(dataTable, Convert.ToInt32(currentRow[currentDAO.FIELD_MYWISHLISTFABRICID].ToString()));
                        if (currentFabricRow != null)
                        {
                            imageFileName = currentRow[currentDAO.FIELD_FABRICIMAGEFILENAME].ToString();
                            embeddedImage = currentRow[currentDAO.FIELD_FABRICEMBEDDEDIMAGE].ToString();
                        }

                        Panel linkPanel = CreatePanel
                            (Convert.ToInt32(currentRow[currentDAO.FIELD_MYWISHLISTFABRICID].ToString()),
                             Convert.ToInt32(currentRow[currentDAO.FIELD_MYWISHLISTFABRICFABRICID].ToString()),
                            imageFileName,
                            embeddedImage,
                            currentRow[currentDAO.FIELD_FABRICNAME].ToString());

                        if (linkPanel != null)
                        {
                            // This will center the panel on the horizontal mid-point of the container.
                            linkPanel.Location = new Point((this.Width - linkPanel.Width - marginWidth) / 2, locationY);

                            this.Controls.Add(linkPanel);
                            // Each new panel is brought to the front so a later panel is never
                            // hidden behind an earlier one.
                            linkPanel.BringToFront();

                            // The next panel starts 2 pixels below this one: a panel at top 0 and
                            // 80 high puts the next one at 82.
                            locationY = linkPanel.Top + linkPanel.Height + margin;

                            // Set a horizontal in the container
                            // to allow for scrolling the panels, if necessary.
                            if (this.Height < locationY)
                            {
                                this.HorizontalScroll.Enabled = true;
                            }
                            else
                            {
                                this.HorizontalScroll.Enabled = false;
                            }
                        }
                    }
                }
            }



            // Resize the link panels to show the full link name.
            resizeLinkPanels();

            currentDAO = null;

        }

        #endregion

        #region OTHER Methods

        /************************************************************************
       * resizeLinksView()
       * 
       * Purpose: A method to resize the Links View in the host split view.
       *
       *************************************************************************/
        public override void resizeLinksView(Int32 containerWidth, Int32 containerHeight, Int32 top)
        {
            // Reverse the location and the size of this panel to avoid exceptions.
            this.Dock = DockStyle.None;

            // Re-locate the panel
            Point currentLocation = new Point(0, top + heightMargin);
            // Location and size are assigned only when they change, to avoid needless layout
            // passes.
            if (this.Location != currentLocation)
            {
                this.Location = currentLocation;
            }

            // Re-size this panel
            Size currentSize = new Size(containerWidth - 15 - this.Left, containerHeight - top - 30);
            if (this.Size != currentSize)
            {
                this.Size = currentSize;
            }

            // Now, reszie all the link panels in this class.
            resizeLinkPanels();
        }

        /// <summary>
        /// Update the Status Bar.
        /// </summary>
        public override void SetStatusBar()
        {
            // Comes from the current link panel's text and is empty when no panel is current.
            String currentChildPanelText = CurrentAssociationName;

            if (suiteStatusBar != null)
            {
                suiteStatusBar.UpdateCurrentChildPanel(currentChildPanelText);
            }

        }

        #endregion

        #region Functional Methods

        /// <summary>
        /// Apply an id filter to this page panel.
        /// </summary>
        /// <param name="id"></param>
        public override void ApplyFilter(int id, bool showDeleted)
        {
            CurrentParentID = id;
            // CurrentID is set to the parent ID as well; the Reload below then selects by that
            // value.
            CurrentID = id;
            ShowDeleted = showDeleted;

            // Get the custome controller;
            if (linksController != null)
            {
                // The controller must get the same parent, ID and deleted flag, or it would save
                // against a different list.
                linksController.CurrentParentID = id;
                linksController.CurrentID = id;
                linksController.ShowDeleted = showDeleted;
            }

            // Make sure that we have not loaded the data.
            dataTable = null;

            // Once we have applied a filtering Criteria.
            // Reset the splitpanel panel.
            Reload();
        }

        /// <summary>
        /// Save changes to the link records.
        /// </summary>
        /// <returns></returns>
        public override bool Save()
        {
            bool isValid = false;

            if (linksController != null)
            {
                isValid = linksController.Save(dataTable);

                // If no errors occur,
                // reset the controllers 'is dirty' flags.
                if (isValid == true)
                {
                    SetIsDirtyFlags(false);
                }
            }

            return isValid;
        }

        /// <summary>
        /// Add a new link record.
        /// </summary>
        /// <param name="fabricID"></param>
        /// <returns></returns>
        public override bool Add(Int32 fabricID)
        {
            bool isValid = false;
            // An entry added with only a fabric gets a zero amount and no measurement, pre-cut or
            // rating.
            decimal amount = 0;
            int measurementid = 0;
            int precutid = 0;
            int ratingid = 0;
            String notes = "";

            isValid = Add(fabricID, amount, measurementid, precutid, ratingid, notes);

            return isValid;
        }

        /// <summary>
        /// Add a new link record.
        /// </summary>
        /// <param name="fabricID"></param>
        /// <returns></returns>
        public override bool Add(Int32 fabricID, decimal amount, int measurementid, int precutid, int ratingid, string description)
        {
            bool isValid = false;

            if (linksController != null)
            {
                isValid = linksController.Add(dataTable, fabricID, amount, measurementid, precutid, ratingid, description);

                if (isValid == true)
                {
                    // The CurrentID was set in the Controller.
                    CurrentID = linksController.CurrentID;

                    // Set Dirty Flags
                    SetIsDirtyFlags(true);
                }
            }


            // Reload this link view.
            Reload();

            // Find the link panel.
            Panel currentPanel = FindPanel(CurrentID);

            // Set the current panel
            SetCurrentPanel(currentPanel);

            return isValid;
        }

        /// <summary>
        /// Update an existing link record.
        /// </summary>
        /// <returns></returns>
        public override bool Edit
            (Int32 id, Int32 fabricID, decimal amount, int measurementid, int precutid, int ratingid, String description)
        {
            bool isValid = false;

            if (linksController != null)
            {
                isValid = linksController.Edit(dataTable, id, fabricID, amount, measurementid, precutid, ratingid, description);

                if (isValid == true)
                {
                    SetIsDirtyFlags(true);
                }
            }

            // Reload this link view.
            Reload();

            return isValid;
        }

        /// <summary>
        /// Delete a record from the database.
        /// </summary>
        /// <returns></returns>
        public override bool Delete(Int32 myWishListFabricID)
        {
            bool isValid = false;

            // Get the index of the panel to be deleted.
            Int32 currentPanelIndex = GetPanelIndex(myWishListFabricID);

            // Panel Index is a 1-Based Enumeration.
            Int32 maxPanelIndex = GetNumberOfPanels();

            // Index adjustment before we reload the links list.
            if (currentPanelIndex == maxPanelIndex)
            {
                currentPanelIndex = maxPanelIndex - 2;
            }

            // No need to offset the index, because the index is 1-base
            // and the count of panels is in a zero-based enumeration.

            if (linksController != null)
            {
                // The index is taken before this call, while the deleted panel still exists.
                isValid = linksController.Delete(dataTable, myWishListFabricID);

                if (isValid == true)
                {
                    SetIsDirtyFlags(true);
                }
            }

            // Reload this link view.
            Reload();

            // Now, select the next panel.
            SelectPanelByIndex(currentPanelIndex);

            return isValid;
        }

        /// <summary>
        /// Get the delete message to be displayed to the user on confirmation..
        /// </summary>
        /// <returns></returns>
        public override string GetDeleteMessage()
        {
            string deleteMessage = "Are you sure you want to delete this link?";

            if (currentSelectedLinkPanel != null)
            {
                // Uses the selected panel's text so the user sees which fabric will be removed.
                deleteMessage = "Are you sure you want to delete the " + currentSelectedLinkPanel.Text + " link?";
            }

            return deleteMessage;
        }
        #endregion

        #region Selection Methods

        /// <summary>
        /// A method to open an add/edit selectedListItem
        /// </summary>
        /// <param name="modeName"></param>
        public override void OpenAddEditItem(String modeName)
        {
            bool isValid = false;

            // Set the CurrentID to zero if this is an Add operation.
            if (modeName == "Add")
            {
                // Add mode clears the ID and row, so the dialog opens empty and the save below
                // takes the Add path.
                CurrentID = 0;
                currentDataRow = null;
            }

            // The using block disposes the dialog when it closes; the addEditItem field then
            // refers to a disposed form.
            using (addEditItem = new MyWishListFabricAddEditItemView(CurrentID, CurrentParentID, mdiParent, currentModule, currentDataRow))
            {
                if (addEditItem.ShowDialog(this) == DialogResult.OK)
                {
                    int fabricID = 0;
                    if (addEditItem.comboBoxFabric.SelectedItem != null)
                    {
                        if (linksController != null)
                        {
                            // Each lookup turns the combo box's display text back into its ID; an
                            // empty choice leaves the ID at zero.
                            fabricID = linksController.GetFabricID(addEditItem.comboBoxFabric.SelectedItem.ToString());
                        }
                    }

                    decimal amount = addEditItem.numericUpDownAmount.Value;

                    int measurementID = 0;
                    if (addEditItem.comboBoxMeasurement.SelectedItem != null)
                    {
                        measurementID = linksController.GetMeasurementID(addEditItem.comboBoxMeasurement.SelectedItem.ToString());
                    }

                    int precutID = 0;
                    if (addEditItem.comboBoxPreCut.SelectedItem != null)
                    {
                        precutID = linksController.GetPreCutID(addEditItem.comboBoxPreCut.SelectedItem.ToString());
                    }

                    int ratingID = 0;
                    if (addEditItem.comboBoxFabricRating.SelectedItem != null)
                    {
                        ratingID = linksController.GetRatingID(addEditItem.comboBoxFabricRating.SelectedItem.ToString());
                    }

                    string notes = addEditItem.textBoxNotes.Text;

                    // This is needed whenever we open an addedit to an associated records that does not
                    // have a valid parent ID.
                    if (linksController.CurrentParentID != CurrentParentID)
                    {
                        linksController.CurrentParentID = CurrentParentID;
                    }

                    // If no link has been added, add it.
                    if (CurrentID == 0)
                    {
                        isValid = Add(fabricID, amount, measurementID, precutID, ratingID, notes);
                    }
                    else
                    {
                        isValid = Edit(CurrentID, fabricID, amount, measurementID, precutID, ratingID, notes);
                    }

                    if (isValid == true)
                    {
                        // Now, select the current panel.
                        SelectPanel(CurrentID);
                    }
                }
            } // USING
        }

        /// <summary>
        /// A method to open an add/edit selectedListItem
        /// </summary>
        /// <param name="modeName"></param>
        /// <param name="fabricid"></param>
        public override void OpenAddEditItem(String modeName, int fabricid)
        {
            bool isValid = false;

            // Set the CurrentID to zero if this is an Add operation.
            if (modeName == "Add")
            {
                CurrentID = 0;
                currentDataRow = null;
            }

            using (addEditItem = new MyWishListFabricAddEditItemView(this.CurrentID, CurrentParentID, mdiParent, currentModule, currentDataRow))
            {
                if (modeName == "Add")
                {
                    // The given fabric is set in before the dialog shows, so it starts with that
                    // fabric chosen; in Edit mode the row's own fabric is kept.
                    addEditItem.currentFabricID = fabricid;
                }

                if (addEditItem.ShowDialog(this) == DialogResult.OK)
                {
                    int fabricID = 0;
                    if (addEditItem.comboBoxFabric.SelectedItem != null)
                    {
                        if (linksController != null)
                        {
                            fabricID = linksController.GetFabricID(addEditItem.comboBoxFabric.SelectedItem.ToString());
                        }
                    }

                    decimal amount = addEditItem.numericUpDownAmount.Value;

                    int measurementID = 0;
                    if (addEditItem.comboBoxMeasurement.SelectedItem != null)
                    {
                        measurementID = linksController.GetMeasurementID(addEditItem.comboBoxMeasurement.SelectedItem.ToString());
                    }

                    int precutID = 0;
                    if (addEditItem.comboBoxPreCut.SelectedItem != null)
                    {
                        precutID = linksController.GetPreCutID(addEditItem.comboBoxPreCut.SelectedItem.ToString());
                    }

                    int ratingID = 0;
                    if (addEditItem.comboBoxFabricRating.SelectedItem != null)
                    {
                        ratingID = linksController.GetRatingID(addEditItem.comboBoxFabricRating.SelectedItem.ToString());
                    }

                    string notes = addEditItem.textBoxNotes.Text;

                    // This is needed whenever we open an add / edit to an associated records 
                    // that does not have a valid parent ID.
                    if (linksController.CurrentParentID != CurrentParentID)
                    {
                        linksController.CurrentParentID = CurrentParentID;
                    }

                    // If no link has been added, add it.
                    if (CurrentID == 0)
                    {
                        isValid = Add(fabricID, amount, measurementID, precutID, ratingID, notes);
                    }
                    else
                    {
                        isValid = Edit(CurrentID, fabricID, amount, measurementID, precutID, ratingID, notes);
                    }

                    if (isValid == true)
                    {
                        // Now, select the current panel.
                        SelectPanel(CurrentID);
                    }
                }
            } // USING
        }

        /// <summary>
        /// A method to extract the programmatically assigned ID of the currently selected item 
        /// and assign it to the CurrentID variable.
        /// </summary>
        public override void setCurrentIDs()
        {
            // The Tag may be missing or non-numeric; in that case the IDs are left unchanged but
            // the status bar is still refreshed.
            if (CurrentSelectedLinkPanel != null && CurrentSelectedLinkPanel.Tag != null)
            {
                String panelID = CurrentSelectedLinkPanel.Tag.ToString();

                if (String.IsNullOrEmpty(panelID) == false)
                {
                    if (isNumber(panelID) == true)
                    {
                        CurrentID = Convert.ToInt32(panelID);

                        // Set DataRow.
                        SetCurrentDataRow();

                        // Set security and systems (foreign key) flags.
                        SetCurrentFabricID();
                    }
                }

                // Update the status bar in the derived class.
                SetStatusBar();
            }
        }

        #region Foreign Key Access Methods

        /// <summary>
        /// A method to set the current data row.
        /// </summary>
        /// <returns></returns>
        public virtual DataRow SetCurrentDataRow()
        {
            DataRow currentDataRow = null;

            // WARNING INEFFICIENT!!!
            // But, is accurate because we need to enforce the filter rules.
            MyWishListFabrics currentDataAccess = new MyWishListFabrics();
            if (CurrentDataView != null)
            {
                for (int i = 0; i < CurrentDataView.Count; i++)
                {
                    currentDataRow = CurrentDataView[i].Row;

                    if (Convert.ToInt32(currentDataRow[currentDataAccess.FIELD_MYWISHLISTFABRICID].ToString()) == CurrentID)
                    {
                        // Found the record.
                        break;
                    }
                }
            }

            // Stored in the field, shadowed by the local of the same name, so later foreign-key
            // reads use it.
            this.currentDataRow = currentDataRow;

            return currentDataRow;
        }

        /// <summary>
        /// Set the current fabric ID.
        /// </summary>
        /// <returns></returns>
        public override bool SetCurrentFabricID()
        {
            bool isValid = false;

            if (currentDataRow != null)
            {
                MyWishListFabrics currentDataAccess = new MyWishListFabrics();
                if (currentDataRow.Table.Columns.Contains(currentDataAccess.FIELD_MYWISHLISTFABRICFABRICID) == true)
                {
                    if (isNumber(currentDataRow[currentDataAccess.FIELD_MYWISHLISTFABRICFABRICID].ToString()) == true)
                    {
                        currentFabricID = Convert.ToInt32(currentDataRow[currentDataAccess.FIELD_MYWISHLISTFABRICFABRICID].ToString());
                    }
                }
                currentDataAccess = null;
            }

            // Returns true whether or not a fabric ID was found.
            isValid = true;

            return isValid;
        }

        /// <summary>
        /// Find a panel based on a matching ID and return the pointer to the panel.        
        /// Returns null if the panel cannot be found.
        /// </summary>
        /// <param name="myWishlistFabricID"></param>
        /// <returns></returns>

        public override Panel FindPanel(Int32 myWishlistFabricID)
        {
            Panel linkPanel = null;
            MyInventoryFabrics fabrics = new MyInventoryFabrics();

            // Loop through all of the child controls of this view.
            foreach (Control currentControl in this.Controls)
            {
                // Controls have abasic infrastructure for being identified
                // and evaluated dynamically. This is the type, or class, of
                // control in this case.
                if (currentControl.GetType() == System.Type.GetType("System.Windows.Forms.Panel"))
                {
                    Panel currentPanel = (Panel)currentControl;

                    if (currentPanel != null && currentPanel.Tag != null)
                    {
                        Int32 panelTag = 0;
                        if (isNumber(currentPanel.Tag.ToString()))
                        {
                            // This cast unboxes, so the Tag has to hold a boxed Int32; a numeric
                            // string would throw here.
                            panelTag = (Int32)currentPanel.Tag;
                        }
                        // The loop does not stop at a match, so if two panels share an ID the last
                        // one found is returned.
                        if (panelTag == myWishlistFabricID)
                        {
                            linkPanel = currentPanel;
                        }
                    }

                }
            }

            return linkPanel;
        }

        #endregion

        #endregion

        #region Print Custom Methods

        /// <summary>
        /// A method to set the header information.
        /// </summary>
        public override void SetHeaderInfo()
        {
            string empty = "";
            // The literal holds a single tab character.
            string tab = @"	";      // 1 tab is technically equal to 8 blank spaces but for formatting purposes it is 16 (found 2009.07.08)

            string symbol = "_";

            char symChar = Convert.ToChar(symbol);

            int fontNameLocation = 0;
            int fontSizeLocation = 1;
            int fontTermLocation = 2;
            int fontStyleLocation = 3;

            // Get the existing font name and font size
            string defaultFontName = GetDefaultFontName();
            decimal fontSize = GetDefaultFontSize();

            // Initialize the Header information
            pageHeaderRowsCount = 8;
            // 8 rows with 4 slots each. Slot 0 holds the line text, slot 1 the font name, slot 2
            // the size and slot 3 the style, whatever the index names say.
            pageHeaderRows = new String[pageHeaderRowsCount, 4];

            for (int i = 0; i < pageHeaderRowsCount; i++)
            {
                pageHeaderRows[i, fontNameLocation] = empty;
                pageHeaderRows[i, fontSizeLocation] = defaultFontName;
                pageHeaderRows[i, fontTermLocation] = Convert.ToString(fontSize);
                pageHeaderRows[i, fontStyleLocation] = Convert.ToString(FontStyle.Regular);
            }

            Int32 row = 0;

            // PL_Name
            String bigFontSize = Convert.ToString(fontSize * (decimal)largeMultiplier);
            String mediumFontSize = Convert.ToString(fontSize * (decimal)mediumMultiplier);
            MyWishListLists lists = new MyWishListLists();
            DataTable currentTable = lists.Load(CurrentParentID);
            lists.currentDataTable = currentTable;

            DataRow currentRow = null;
            if (currentTable != null)
            {
                if (currentTable.Rows.Count > 0)
                {
                    // The table is loaded for this parent, so its first row is taken; Find is
                    // tried only when no rows came back.
                    currentRow = currentTable.Rows[0];
                }
                else
                { 
                currentRow = lists.Find(currentTable, CurrentParentID);
                }
            }

            String name = "";
            String notes = "";
            String lastUpdated = "";
            String fileName = "";
            String embeddedImage = "";
            if (currentRow != null)
            {
                name = currentRow[lists.FIELD_MYWISHLISTLISTNAME].ToString();
                notes = currentRow[lists.FIELD_MYWISHLISTLISTNOTES].ToString();
                lastUpdated = currentRow[lists.FIELD_MYWISHLISTLISTLASTUPDATED].ToString();
                fileName = currentRow[lists.FIELD_MYWISHLISTLISTIMAGEFILENAME].ToString();
                embeddedImage = currentRow[lists.FIELD_MYWISHLISTLISTEMBEDDEDIMAGE].ToString();
                // When the list has an image file but nothing embedded, the file is read and
                // embedded so the printout can carry the image.
                if (String.IsNullOrEmpty(embeddedImage) == true &&
                    String.IsNullOrEmpty(fileName) == false)
                {
                    Image currentImage = GetImage(fileName, embeddedImage);
                    embeddedImage = getEmbeddedImage(currentImage);
                }

                currentImageFileName = fileName;
                currentEmbeddedImage = embeddedImage;
            }

            // Row order here sets the printed order: blank, name, divider, blank, last updated,
            // notes, divider, blank. That is 8 rows, matching pageHeaderRowsCount.
            pageHeaderRows[row, fontNameLocation] = empty;
            row++;
            pageHeaderRows[row, fontNameLocation] = name;
            pageHeaderRows[row, fontTermLocation] = bigFontSize;
            pageHeaderRows[row, fontStyleLocation] = Convert.ToString(FontStyle.Bold);
            row++;
            // Draw a divider
            pageHeaderRows[row, fontNameLocation] = symbol.PadRight(100, symChar);
            row++;
            pageHeaderRows[row, fontNameLocation] = empty;
            row++;

            // Last Updated
            pageHeaderRows[row, fontNameLocation] = "Last Updated:" + tab + tab + lastUpdated;
            pageHeaderRows[row, fontTermLocation] = mediumFontSize;
            row++;

            // Notes
            pageHeaderRows[row, fontNameLocation] = "Notes:" + tab + tab + tab + notes;
            pageHeaderRows[row, fontTermLocation] = mediumFontSize;
            row++;

            // Draw a divider
            pageHeaderRows[row, fontNameLocation] = symbol.PadRight(200, symChar);
            row++;

            // Add an empty line at the end.
            pageHeaderRows[row, fontNameLocation] = empty;
            row++;

            // Clean up
            lists = null;
        }

        #endregion

    }
}
