/*
 * Shows the inventory projects linked to one inventory list as a vertical stack of clickable
 * panels, and sends adds, edits and deletes through a MyInventoryProjectLinksController. Reload is
 * the central path: it clears the panels, then LoadProjects fetches or reuses the cached
 * dataTable, filters it into CurrentDataView by CurrentParentID and the deleted flag, and builds
 * one panel per row. Reload then refreshes the status bar and the selection. Add, Edit and Delete
 * pass the shared dataTable to the controller, mark the view dirty and call Reload, while Save
 * hands the same table to the controller. ApplyFilter clears dataTable so the next Reload goes
 * back to the database, and SetHeaderInfo builds printable header rows from the parent list's
 * record.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite;
using QuanoLix.easySuite.Views;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.LinksController;
using QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditItemView;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.LinksView
{
    public class MyInventoryProjectLinksView : ILinksView
    {
        private const string MODULENAME = "MyInventoryProjectLinksView.cs";

        /// <summary>
        /// Returns the current link panel's text run through FormatStringForDisplay, or an empty
        /// string when no link panel is current; SetStatusBar shows this value as it is.
        /// </summary>
        public string CurrentAssociationName
        {
            get
            {
                String associationName = "";

                if (CurrentLinkPanel != null)
                {
                    CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

                    associationName = commonFormatFunctions.FormatStringForDisplay(CurrentLinkPanel.Text);

                    commonFormatFunctions = null;
                }

                return associationName;
            }
        }
        
        #region Constructors
        /// <summary>
        /// Creates the view with the status bar and the current module.
        /// </summary>
        /// <param name="suitestatusbar"></param>
        /// <param name="currentmodule"></param>
        public MyInventoryProjectLinksView(SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            // InitializeComponent runs first, and the status bar, module and controller are all
            // assigned before InitializeLinksView and InitializeToolTip run.
            InitializeComponent();

            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;

            // Each view builds its own controller from the same status bar and module; ApplyFilter
            // and OpenAddEditItem later copy parent id, current id and deleted-filter state into
            // it.
            linksController = new MyInventoryProjectLinksController(suitestatusbar, currentmodule);

            InitializeLinksView();
            InitializeToolTip();

            //Setup the column of the data table that will be used for Disable/Lock
            COLUMNNAME_ID = "MYINVENTORYPROJECTID";
        }

        /// <summary>
        /// Creates the view with the status bar, the current module and the current project id.
	    /// </summary>
	    /// <param name="projectid"></param>
	    public MyInventoryProjectLinksView(SuiteStatusBar suitestatusbar, easyModule currentmodule, int projectid)
	    {
	        InitializeComponent();
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
                                  
            // Same set-up as the two-argument constructor, plus a starting project id that
            // SetCurrentProjectID otherwise takes from the selected row.
            currentProjectID = projectid;

            linksController = new MyInventoryProjectLinksController(suitestatusbar, currentmodule);

            InitializeLinksView();
            InitializeToolTip();

            //Setup the column of the data table that will be used for Disable/Lock
            COLUMNNAME_ID = "MYINVENTORYPROJECTID";
        }
        #endregion
        #region Event Handlers
        #region Mouse Events
        /// <summary>
        /// Double-clicking a link panel first runs the single-click handler so the panel becomes
        /// selected, then treats its Tag as the record id and opens the edit dialog. Only senders
        /// whose exact runtime type is Panel are handled. A non-numeric Tag leaves CurrentID
        /// unchanged and opens nothing, and the dialog opens only when currentModule is set, after
        /// its edit buttons are enabled.
        /// </summary>
        public override void linkPanel_DoubleClick(object sender, EventArgs e)
        {
            Panel linkPanel;
            
            if (sender.GetType() == Type.GetType("System.Windows.Forms.Panel"))
            {
                linkPanel = (Panel) sender;

                linkPanel_Click(sender, e);

                string tagValue = linkPanel.Tag.ToString();

                if (isNumber(tagValue))
                {
                    int currentId = Convert.ToInt32(tagValue);

                    this.CurrentID = currentId;

                    if (currentModule != null)
                    {
                        currentModule.EnableEditButtons();
                        this.OpenAddEditItem("Edit");
                    }
                }
            }
        }

        /// <summary>
        /// The record id sits on the link panel's Tag, so a PictureBox sender is climbed two Parent
        /// levels and a Panel sender one level. The same tag check and edit dialog as in
        /// linkPanel_DoubleClick then follow. Any other sender type leaves tempPanel null and
        /// nothing happens.
        /// </summary>
        public override void panelDesignImage_DoubleClick(object sender, EventArgs e)
        {
            PictureBox designImage = null;
            Panel tempPanel = null;
            Panel linkPanel = null;

            if (sender.GetType() == Type.GetType("System.Windows.Forms.PictureBox"))
            {
                designImage = (PictureBox)sender;
                tempPanel = (Panel)designImage.Parent;
            }
            else if (sender.GetType() == Type.GetType("System.Windows.Forms.Panel"))
            {
                tempPanel = (Panel)sender;
            }

            if (tempPanel != null)
            {
                panelDesignImage_Click(sender, e);
                linkPanel = (Panel)tempPanel.Parent;
            }

            if (linkPanel != null)
            {
                string tagValue = linkPanel.Tag.ToString();

                if (isNumber(tagValue))
                {
                    int currentId = Convert.ToInt32(tagValue);

                    this.CurrentID = currentId;

                    if (currentModule != null)
                    {
                        currentModule.EnableEditButtons();
                        this.OpenAddEditItem("Edit");
                    }
                }
            }
        }
        #endregion
        #region Form Events
        /// <summary>
        /// The controller's variables are initialized before the first Reload. Docking to the right
        /// holds only until resizeLinksView sets Dock to None and places the view explicitly.
        /// </summary>
        public override void Load()
        {
            if (linksController != null)
            {
                linksController.InitializeVariables();
            }

            this.Dock = DockStyle.Right;
            Reload();
        }
        #endregion        
        #endregion
        #region Controller Methods
        #region Data Display        
        /// <summary>
        /// CurrentID is read before ClearPanel and LoadProjects rebuild the panels, so the same
        /// record can be selected again afterwards. When CurrentID is 0 (nothing chosen yet, or an
        /// Add that reset it), the panel at index 1 is selected instead. The wait cursor covers the
        /// whole rebuild and is restored at the end.
        /// </summary>
        public override void Reload()
        {
            setCursor(Cursors.WaitCursor, "Loading projects ... ");
 
            int currentID = CurrentID;
            ClearPanel();
            LoadProjects();
            SetStatusBar();
            if (currentID == 0)
            {
                SelectPanelByIndex(1);
            }
            else
            {
                SelectPanel(currentID);
            }
            EnableMenuItems();
            setCursor(Cursors.Default, "");
        }
        #endregion
        #region Control Methods
        /// <summary>
        /// dataTable acts as a cache: it is reloaded from the database only when it is null or has
        /// no TableName, which is how ApplyFilter forces a fresh load. Filter and sort are rebuilt
        /// on every call, and a new DataView replaces CurrentDataView only when the table has rows.
        /// The controller gets the same view, so its lookups work on the rows being displayed.
        /// </summary>
        public void LoadProjects()
        {
            MyInventoryProjects myInventoryProjects = new MyInventoryProjects();

            // Lets load the data table from the database.
            bool loadProjects = false;
            if (dataTable == null)
            {
                loadProjects = true;
            }
            else
            {
                if (String.IsNullOrEmpty(dataTable.TableName))
                {
                    loadProjects = true;
                }
            }

            if (loadProjects)
            {   
                dataTable = myInventoryProjects.Load();


                // currentModuleID is copied from the module only while it is still 0;
                // SetForeignKeys receives it after every fresh load.
                if (currentModuleID == 0)
                {
                    if (currentModule != null)
                    {
                        currentModuleID = currentModule.currentModuleID;
                    }
                }

                myInventoryProjects.SetForeignKeys(currentModuleID);
            }

            // Example: with ShowDeleted false and CurrentParentID 7, the filter reads
            // Convert(<deleted field>, System.Boolean) = false AND Convert(<list id field>,
            // System.Int32) = 7. With ShowDeleted true only the list-id condition remains, so
            // deleted links are listed too.
            if (ShowDeleted == true)
            {
                RowFilter = "";
            }
            else
            {
                RowFilter = "Convert(" + myInventoryProjects.FIELD_MYINVENTORYPROJECTISDELETED + ", System.Boolean) = false AND ";
            }
            RowFilter = RowFilter + "Convert(" + myInventoryProjects.FIELD_MYINVENTORYPROJECTMYINVENTORYLISTID + ", System.Int32) = " + CurrentParentID;
            Sort = myInventoryProjects.FIELD_PROJECTNAME + " ASC";
            if (dataTable != null && (dataTable.Rows.Count > 0))
            {
                CurrentDataView = new DataView(dataTable, RowFilter, Sort, DataViewRowState.CurrentRows);
            }

            if (linksController != null)
            {
                linksController.CurrentDataView = CurrentDataView;
            }

            //Keep track of the vertical position of the last added text box.
            int verticalTop = 0;
            int verticalOffset = 2;
            // Panels are centred in the view width less a 32-pixel allowance and stacked with a
            // 2-pixel gap. Example: width 400 and panel width 300 give x = (400 - 300 - 32) / 2 =
            // 34, and a panel at top 0 with height 50 puts the next one at top 52.
            int horizontaloffset = 32;

            if (CurrentDataView != null)
            {             
                foreach (DataRowView dataRowView in CurrentDataView)
                {
                    DataRow dataRow = dataRowView.Row;

                    string imageFileName = "";
                    string embeddedImage = "";
                    // The Find result only decides whether the image fields are read; the file
                    // name and embedded image themselves come from the view row. With no match
                    // both stay empty.
                    DataRow projectDataRow = myInventoryProjects.Find(dataTable, Convert.ToInt32(dataRow[myInventoryProjects.FIELD_MYINVENTORYPROJECTID].ToString()));
                    if (projectDataRow != null)
                    {
                        imageFileName = dataRow[myInventoryProjects.FIELD_PROJECTIMAGEFILENAME].ToString();
                        embeddedImage = dataRow[myInventoryProjects.FIELD_PROJECTEMBEDDEDIMAGE].ToString();
                    }

                    // The first argument is the link-row id, followed by the linked project id,
                    // the image data and the project name. The click handlers and FindPanel read a
                    // panel's Tag as this same link-row id.
                    Panel linkPanel = CreatePanel(Convert.ToInt32(dataRow[myInventoryProjects.FIELD_MYINVENTORYPROJECTID].ToString()),
                                                  Convert.ToInt32(dataRow[myInventoryProjects.FIELD_MYINVENTORYPROJECTPROJECTID].ToString()),
                                                  imageFileName,
                                                  embeddedImage,
                                                  dataRow[myInventoryProjects.FIELD_PROJECTNAME].ToString());
                    
                    if (linkPanel != null)
                    {
                        linkPanel.Location = new Point((this.Width - linkPanel.Width - horizontaloffset) / 2, verticalTop);

                        this.Controls.Add(linkPanel);
                        linkPanel.BringToFront();

                        verticalTop = linkPanel.Top + linkPanel.Height + verticalOffset;

                        // If there are not enough panels to have it go beyond the screen
                        // then do not show the horizontal scroll bar
                        if (this.Height >= verticalTop)
                        {
                            this.HorizontalScroll.Enabled = false;
                        }
                        else
                        {
                            // The horizontal scroll bar is switched on only once the stacked
                            // panels run past the view's height.
                            this.HorizontalScroll.Enabled = true;
                        }
                    }



                }
            }

            resizeLinkPanels();
            
            myInventoryProjects = null;
         }
        #endregion
        #region UI Methods
        /// <summary>
        /// This routine resizes the Link home link view.
        /// </summary>
        /// <param name="containerWidth">The width of the container window.</param>
        /// <param name="containerHeight">The height of the container window.</param>
        public override void resizeLinksView(int containerWidth, int containerHeight, int top)
        {
            // Dock must be None for the explicit Location and Size below to take effect, since a
            // docked control has its bounds set by its parent's layout.
            this.Dock = DockStyle.None;

            // The top for this control is the bottom of the multi functional input panel.
            Point newLocation = new Point(0, top + heightMargin);
            if (this.Location != newLocation)
            {
                this.Location = newLocation;
            }

            // Resize the links view
            Size newSize = new Size(containerWidth - 15 - this.Left, containerHeight - top - 30);
            // Example: a container of 800 x 600 with Left 0 and top 100 gives 785 x 470. Location
            // and Size are assigned only when they differ from the current values.
            if (this.Size != newSize)
            {
                this.Size = newSize;
            }

            resizeLinkPanels();
        }
        #endregion
        public override void SetStatusBar()
        {
            string currentAssociationName = CurrentAssociationName;
            
            if (suiteStatusBar != null)
            {
                // Nothing is shown when there is no status bar; an empty association name is
                // passed on as is.
                suiteStatusBar.UpdateCurrentChildPanel(currentAssociationName);
            }
        }

        #endregion
        #region Filter Methods
        /// <summary>
        ///  Filter the DataView
        /// </summary>
        /// <param name="id"></param>
        /// <param name="showDeleted"></param>
        public override void ApplyFilter(int id, bool showDeleted)
        {
            // The same id becomes both the parent-list filter and the current id. The controller
            // gets identical values so its Add and Edit work against the same list, and setting
            // dataTable to null makes LoadProjects query the database again.
            CurrentParentID = id;
            CurrentID = id;
            this.ShowDeleted = showDeleted;

            if (linksController != null)
            {
                linksController.CurrentParentID = id;
                linksController.CurrentID = id;
                linksController.ShowDeleted = showDeleted;
            }

            dataTable = null;
            Reload();
        }
        #endregion
        #region Save Methods
        /// <summary>
        /// Dirty flags are cleared only when the controller reports success, so a failed save
        /// leaves the view marked as changed.
        /// </summary>
        public override bool Save()
        {
            bool savedSuccessfully = false;

            if (linksController != null)
            {
                savedSuccessfully = linksController.Save(dataTable);
                if (savedSuccessfully)
                {
                    SetIsDirtyFlags(false);
                }
            }

            return savedSuccessfully;
        }
        #endregion
        #region Add Methods
        /// <summary>
        /// Adds a link with zero amount, size id and rating id and an empty description by
        /// delegating to the full overload.
        /// </summary>
        public override bool Add(int projectID)
        {
            bool isAdded = false;
            
            Decimal amount = 0.00M;
            int projectSizeid = 0;
            int ratingid = 0;
            String description = "";

            isAdded = Add(projectID, amount, projectSizeid, ratingid, description);

            return isAdded;
        }

        /// <summary>
        /// On success MergeProject is called with the project id, and CurrentID is taken from the
        /// controller so Reload reselects that record. The view is also marked dirty. Reload runs
        /// whether or not the add succeeded.
        /// </summary>
        public override bool Add(int projectID, decimal amount, int projectSizeid, int ratingid, string description)
        {
            bool isAdded = false;
            if (linksController != null)
            {
                isAdded = linksController.Add(dataTable,
                                              projectID,
                                              amount,
                                              projectSizeid,
                                              ratingid,
                                              description);
                if (isAdded)
                {
                    MergeProject(projectID);

                    this.CurrentID = linksController.CurrentID;
                    SetIsDirtyFlags(true);                
                }
            }

            Reload();

            return isAdded;
        }
        #endregion
        #region Edit Methods
        /// <summary>
        /// Passes the shared dataTable and the new values to the controller and marks the view
        /// dirty on success; writing to the database is left to Save. Reload rebuilds the panels
        /// even when the edit fails.
        /// </summary>
        public override bool Edit(int id, int projectID, decimal amount, int projectSizeid, int ratingid, string description)
        {
            bool isEdited = false;
            if (linksController != null)
            {
                isEdited = linksController.Edit(dataTable, id, projectID, amount, projectSizeid, ratingid, description);
                if (isEdited)
                {
                    SetIsDirtyFlags(true);
                }
            }

            Reload();

            return isEdited;
        }
        #endregion
        #region Delete Methods
        public override bool Delete(int myInventoryProjectID)
        {
            bool deleteSuccessful = false;

            // The panel index and count are read before Reload, because Reload rebuilds every
            // panel from the filtered view.
            int tempPanelIndex = GetPanelIndex(myInventoryProjectID);
            int numberOfPanels = GetNumberOfPanels();

            //Since we are deleting a panel, we need to move the panel index up by one when the it is 
            //the last panel since the deleted panel goes away.
            if (tempPanelIndex == numberOfPanels)
            {
                // We decerement by two because the deleted panel has not gone away yet.
                tempPanelIndex = numberOfPanels - 2;
            }

            if (linksController != null)
            {
                deleteSuccessful = linksController.Delete(dataTable, myInventoryProjectID);
                if (deleteSuccessful)
                {
                    SetIsDirtyFlags(true);                    
                }
            }

            Reload();

            // Selection moves to the index worked out above whether or not the delete succeeded.
            SelectPanelByIndex(tempPanelIndex);

            return deleteSuccessful;
        }

        /// <summary>
        /// Falls back to a generic prompt when no panel is selected; otherwise the prompt names the
        /// selected panel's text.
        /// </summary>
        public override string GetDeleteMessage()
        {
            string message = "Are you sure you want to delete this link?";
            if (currentSelectedLinkPanel != null)
            {
                message = "Are you sure you want to delete the " + currentSelectedLinkPanel.Text + " link?";
            }

            return message;
        }
        #endregion
        #region Show Methods
        /// <summary>
        /// In "Add" mode CurrentID is reset to 0 and the current row cleared, so the dialog opens
        /// empty and the later CurrentID == 0 test picks Add; any other mode edits the current
        /// record. Nothing changes unless the dialog returns OK. Combo selections are mapped back
        /// to ids by their displayed text through the controller, and an empty selection gives 0.
        /// </summary>
        public override void OpenAddEditItem(string modeName)
        {
            bool savedSuccessfully = false;
        
            if (modeName == "Add")
            {
                this.CurrentID = 0;
                this.currentDataRow = null;
            }

            // addEditItem is a field: the using statement assigns it and disposes the dialog when
            // the block ends.
            using (addEditItem = new MyInventoryProjectAddEditItemView(CurrentID, CurrentParentID, mdiParent, currentModule, currentDataRow))
            {
                if (addEditItem.ShowDialog(this) == DialogResult.OK)
                {
                    int projectid = 0;

                    if (addEditItem.comboBoxProject.SelectedItem != null)
                    {
                        if (linksController != null)
                        {
                            projectid = linksController.GetProjectID(addEditItem.comboBoxProject.SelectedItem.ToString());
                        }
                    }

                    Decimal amount = addEditItem.numericUpDownAmount.Value;
                                       
                    int projectSizeid = 0;
                    if (addEditItem.comboBoxProjectSize.SelectedItem != null)
                    {
                        projectSizeid = linksController.GetProjectSizeID(addEditItem.comboBoxProjectSize.SelectedItem.ToString());
                    }

                    int ratingid = 0;
                    if (addEditItem.comboBoxProjectRating.SelectedItem != null)
                    {
                        ratingid = linksController.GetRatingID(addEditItem.comboBoxProjectRating.SelectedItem.ToString());
                    }

                    String description = addEditItem.textBoxNotes.Text;
                    
                    // Sometimes this did not match when making an additional add so we need to assign it.
                    if (linksController.CurrentParentID != CurrentParentID)
                    {
                        linksController.CurrentParentID = CurrentParentID;
                    }

                    if (CurrentID == 0)
                    {
                        // Add
                        savedSuccessfully = Add(projectid, amount, projectSizeid, ratingid, description);
                    }
                    else
                    {
                        // Edit
                        savedSuccessfully = Edit(CurrentID, projectid, amount, projectSizeid, ratingid, description);
                    }

                    if (savedSuccessfully)
                    {
                        // After an add, CurrentID holds the id that Add took from the controller,
                        // so the new panel is selected; after an edit the edited record stays
                        // selected.
                        SelectPanel(CurrentID);
                    }
                }
            }
        }
	       
        /// <summary>
        /// Follows the same flow as the other overload, except that in "Add" mode the dialog is
        /// preset with the given project id before it is shown. In any other mode projectid is
        /// ignored.
        /// </summary>
        public override void OpenAddEditItem(string modeName, int projectid)
        {
            bool savedSuccessfully = false;
            
            if (modeName == "Add")
            {
                this.CurrentID = 0;
                this.currentDataRow = null;
            }

            using (addEditItem = new MyInventoryProjectAddEditItemView(CurrentID, CurrentParentID, mdiParent, currentModule, currentDataRow))
            {
                if (modeName == "Add")
                {
                    addEditItem.currentProjectID = projectid;
                }

                if (addEditItem.ShowDialog(this) == DialogResult.OK)
                {
                    int projectid2 = 0;

                    if (addEditItem.comboBoxProject.SelectedItem != null)
                    {
                        if (linksController != null)
                        {
                            projectid2 = linksController.GetProjectID(addEditItem.comboBoxProject.SelectedItem.ToString());
                        }
                    }

                    Decimal amount = addEditItem.numericUpDownAmount.Value;

                    int projectSizeid = 0;
                    if (addEditItem.comboBoxProjectSize.SelectedItem != null)
                    {
                        projectSizeid = linksController.GetProjectSizeID(addEditItem.comboBoxProjectSize.SelectedItem.ToString());
                    }

                    int ratingid = 0;
                    if (addEditItem.comboBoxProjectRating.SelectedItem != null)
                    {
                        ratingid = linksController.GetRatingID(addEditItem.comboBoxProjectRating.SelectedItem.ToString());
                    }

                    String description = addEditItem.textBoxNotes.Text;

                    // Sometimes this did not match when making an additional add so we need to assign it.
                    if (linksController.CurrentParentID != CurrentParentID)
                    {
                        linksController.CurrentParentID = CurrentParentID;
                    }

                    if (CurrentID == 0)
                    {
                        // Add
                        savedSuccessfully = Add(projectid2, amount, projectSizeid, ratingid, description);
                    }
                    else
                    {
                        // Edit
                        savedSuccessfully = Edit(CurrentID, projectid2, amount, projectSizeid, ratingid, description);
                    }

                    if (savedSuccessfully)
                    {
                        SelectPanel(CurrentID);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Order matters: CurrentID comes from the selected panel's Tag, SetCurrentDataRow finds
        /// that row in CurrentDataView, and SetCurrentProjectID reads the project id from that row.
        /// A missing or non-numeric tag keeps the old values. The status bar is still refreshed
        /// whenever a selected panel with a tag exists.
        /// </summary>
        public override void setCurrentIDs()
        {
            if ((CurrentSelectedLinkPanel != null) && (CurrentSelectedLinkPanel.Tag != null))
            {
                string tagValue = CurrentSelectedLinkPanel.Tag.ToString();
                if (!string.IsNullOrEmpty(tagValue))
                {
                    if (isNumber(tagValue))
                    {
                        CurrentID = Convert.ToInt32(tagValue);

                        SetCurrentDataRow();

                        SetCurrentProjectID();
                    }
                }
                SetStatusBar();
            }
        }

        /// <summary>
        /// Scans CurrentDataView row by row for the link id equal to CurrentID and stores the row
        /// in currentDataRow as well as returning it. With no view, or an empty one, the result is
        /// null.
        /// </summary>
        public virtual DataRow SetCurrentDataRow()
        {
            DataRow dataRow = null;

            MyInventoryProjects myInventoryProjects = new MyInventoryProjects();
            if (CurrentDataView != null)
            {
                for (int i = 0; i < CurrentDataView.Count; i++)
                {
                    dataRow = CurrentDataView[i].Row;
                    if (Convert.ToInt32(dataRow[myInventoryProjects.FIELD_MYINVENTORYPROJECTID].ToString()) == CurrentID)
                    {
                        break;
                    }
                }
            }

            currentDataRow = dataRow;

            return dataRow;
        }

        /// <summary>
        /// currentProjectID changes only when currentDataRow exists, has the project-id column and
        /// holds a numeric value; otherwise the old value stays. The method returns true in every
        /// case.
        /// </summary>
        public override bool SetCurrentProjectID()
        {
            bool projectIDWasSet = false;

            if (currentDataRow != null)
            {
                MyInventoryProjects myInventoryProjects = new MyInventoryProjects();
                if (currentDataRow.Table.Columns.Contains(myInventoryProjects.FIELD_MYINVENTORYPROJECTPROJECTID))
                {
                    if (isNumber(currentDataRow[myInventoryProjects.FIELD_MYINVENTORYPROJECTPROJECTID].ToString()))
                    {
                        currentProjectID = Convert.ToInt32(currentDataRow[myInventoryProjects.FIELD_MYINVENTORYPROJECTPROJECTID].ToString());
                    }
                }
                myInventoryProjects = null;
            }

            projectIDWasSet = true;

            return projectIDWasSet;
        }

        /// <summary>
        /// Checks every child control whose exact type is Panel and compares its Tag, as an int,
        /// with the given id; a non-numeric tag counts as 0. When several panels match, the last
        /// one in Controls order is returned, and null when none match.
        /// </summary>
        public override Panel FindPanel(int myInventoryProjectID)
        {
            Panel returnPanel = null;
            MyInventoryProjects myInventoryProjects = new MyInventoryProjects();

            foreach (Control control in this.Controls)
            {
                if (control.GetType() == Type.GetType("System.Windows.Forms.Panel"))
                {
                    Panel panel = (Panel)control;
                    if ((panel != null) && (panel.Tag != null))
                    {
                        int tagNumber = 0;
                        if (isNumber(panel.Tag.ToString()))
                        {
                            tagNumber = (int)panel.Tag;
                        }
                        
                        if (tagNumber == myInventoryProjectID)
                        {
                            returnPanel = panel;
                        }
                    }
                }
            }

            return returnPanel;
        }

        /// <summary>
        /// Builds pageHeaderRows, an 8 x 4 table whose columns hold text, font name, font size and
        /// font style. Every row is first filled with blank text in the default font and regular
        /// style. Rows are then overwritten in order: blank, list name bold at the large size, a
        /// 100-underscore rule, blank, last-updated and notes at the medium size, a 200-underscore
        /// rule, and blank.
        /// </summary>
        public override void SetHeaderInfo()
        {
            string nullString = "";
            string tabString = "\t";
            string underscoreString = "_";
            char underscore = Convert.ToChar(underscoreString);
            int sectionIndex = 0;
            int fontNameIndex = 1;
            int fontSizeIndex = 2;
            int fontStyleIndex = 3;
            string currentFontName = GetDefaultFontName();
            decimal currentFontSize = GetDefaultFontSize();
            pageHeaderRowsCount = 8;
            pageHeaderRows = new string[pageHeaderRowsCount, 4];

            for (int iterator = 0; iterator < pageHeaderRowsCount; iterator++)
            {
                pageHeaderRows[iterator, sectionIndex] = nullString;
                pageHeaderRows[iterator, fontNameIndex] = currentFontName;
                pageHeaderRows[iterator, fontSizeIndex] = Convert.ToString(currentFontSize);
                pageHeaderRows[iterator, fontStyleIndex] = Convert.ToString(FontStyle.Regular);
            }
            
            int currentRow = 0;
            // Both sizes are the default font size scaled by largeMultiplier and mediumMultiplier,
            // and are kept as strings like every other cell.
            string headerLargeFontSize = Convert.ToString(currentFontSize * (decimal)largeMultiplier);
            string headerMediumFontSize = Convert.ToString(currentFontSize * (decimal)mediumMultiplier);

            MyInventoryLists myInventoryLists = new MyInventoryLists();
            // Header data comes from the parent inventory list named by CurrentParentID. The first
            // loaded row is used, and Find is tried only when the load returned no rows.
            DataTable headerDataTable = myInventoryLists.Load(CurrentParentID);
            myInventoryLists.currentDataTable = headerDataTable;
            
            DataRow headerDataRow = null;
            if (headerDataTable != null)
            {
                if (headerDataTable.Rows.Count > 0)
                {
                    headerDataRow = headerDataTable.Rows[0];
                }
                else
                {
                    headerDataRow = myInventoryLists.Find(headerDataTable, CurrentParentID);
                }
            }

            string name = "";             
            string description = "";
            string lastUpdated = "";
            string imageFileName = "";
            string embeddedImage = "";

            if (headerDataRow != null)
            {
                name = headerDataRow[myInventoryLists.FIELD_MYINVENTORYLISTNAME].ToString();
                description = headerDataRow[myInventoryLists.FIELD_MYINVENTORYLISTNOTES].ToString();
                lastUpdated = headerDataRow[myInventoryLists.FIELD_MYINVENTORYLISTLASTUPDATED].ToString();
                imageFileName = headerDataRow[myInventoryLists.FIELD_MYINVENTORYLISTIMAGEFILENAME].ToString();
                embeddedImage = headerDataRow[myInventoryLists.FIELD_MYINVENTORYLISTEMBEDDEDIMAGE].ToString();

                // When a file name exists but no embedded image, the image is loaded from the file
                // and converted, so currentEmbeddedImage is filled either way.
                if (String.IsNullOrEmpty(embeddedImage) && (!string.IsNullOrEmpty(imageFileName)))
                {
                    Image tempImage = GetImage(imageFileName, embeddedImage);
                    embeddedImage = getEmbeddedImage(tempImage);                    
                }

                currentImageFileName = imageFileName;
                currentEmbeddedImage = embeddedImage;
            }

            pageHeaderRows[currentRow, sectionIndex] = nullString;

            currentRow++;
            pageHeaderRows[currentRow, sectionIndex] = name;
            pageHeaderRows[currentRow, fontSizeIndex] = headerLargeFontSize;
            pageHeaderRows[currentRow, fontStyleIndex] = Convert.ToString(FontStyle.Bold);

            currentRow++;
            // PadRight(100, '_') on a one-character string gives a rule of exactly 100
            // underscores.
            pageHeaderRows[currentRow, sectionIndex] = underscoreString.PadRight(100, underscore);

            currentRow++;
            pageHeaderRows[currentRow, sectionIndex] = nullString;

            currentRow++;
            pageHeaderRows[currentRow, sectionIndex] = "Last Updated:" + tabString + tabString + lastUpdated;
            pageHeaderRows[currentRow, fontSizeIndex] = headerMediumFontSize;

            currentRow++;
            pageHeaderRows[currentRow, sectionIndex] = "Notes: " + tabString + tabString + tabString + description;
            pageHeaderRows[currentRow, fontSizeIndex] = headerMediumFontSize;

            currentRow++;
            pageHeaderRows[currentRow, sectionIndex] = underscoreString.PadRight(200, underscore);

            currentRow++;
            pageHeaderRows[currentRow, sectionIndex] = nullString;

            myInventoryLists = null;
        }
    }
}
