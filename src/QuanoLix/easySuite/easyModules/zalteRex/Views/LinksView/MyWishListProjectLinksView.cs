 /*
  * Shows the projects of one wish list as a vertical stack of clickable panels and sends add,
  * edit, delete and save requests to a MyWishListProjectLinksController. LoadProjects filters and
  * sorts the cached project table into CurrentDataView. It hands that same view to the controller,
  * then builds one panel per row, with the row id kept in each panel's Tag. Clicks and
  * double-clicks read that Tag back into CurrentID, which drives the edit dialog, the current data
  * row and the status bar. Every change goes through the controller and then Reload, which
  * rebuilds the panels and restores the selection. ApplyFilter switches lists by clearing
  * dataTable, which forces a fresh load.
  */
 using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.zalteRex.Controllers.LinksController;
using QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditItemView;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.LinksView
{
    // mywishlistlist container, iterate through each link and display all links in a list view format 

    public class MyWishListProjectLinksView: ILinksView
    {
        #region Constants
        private const string MODULENAME = "MyWishListProjectLinksView.cs";
        #endregion

        #region Public Properties
        /// <summary>
        /// Built from the selected link panel's caption, passed through FormatStringForDisplay;
        /// empty when no panel is current, so the status bar shows a blank name.
        /// </summary>
        public string CurrentAssociationName
        {
            get
            {
                string associationname = "";

                if (CurrentLinkPanel != null)
                {
                    CommonFormatFunctions myCommonFormatFunctions = new CommonFormatFunctions();
                    associationname = myCommonFormatFunctions.FormatStringForDisplay(CurrentLinkPanel.Text);
                    myCommonFormatFunctions = null;
                }

                return associationname;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Both constructors build the controller before InitializeLinksView runs, and set
        /// COLUMNNAME_ID only after InitializeLinksView and InitializeToolTip have returned.
        /// </summary>
        public MyWishListProjectLinksView(SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            InitializeComponent();
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            linksController = new MyWishListProjectLinksController(suitestatusbar, currentmodule);
            InitializeLinksView();
            InitializeToolTip();
            COLUMNNAME_ID = "MYWISHLISTPROJECTID";
        }

        /// <summary>
        /// Same as the other constructor, but also stores projectid in currentProjectID.
        /// </summary>
        public MyWishListProjectLinksView(SuiteStatusBar suitestatusbar, easyModule currentmodule, int projectid)
        {
            InitializeComponent();
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            currentProjectID = projectid;
            linksController = new MyWishListProjectLinksController(suitestatusbar, currentmodule);
            InitializeLinksView();
            InitializeToolTip();
            COLUMNNAME_ID = "MYWISHLISTPROJECTID";
        }
        #endregion

        #region Events
        /// <summary>
        /// Only a sender whose exact type is Panel is handled; subclasses of Panel fall through and
        /// do nothing.
        /// </summary>
        public override void linkPanel_DoubleClick(object sender, EventArgs e)
        {
            if (sender.GetType() == typeof(Panel))
            {
                Panel currentpanel = (Panel)sender;
                // The single-click handler runs first so the panel is selected before its id is
                // read and the dialog opens.
                linkPanel_Click(sender, e);

                // Get current panel unique id
                String panelid = currentpanel.Tag.ToString();
                // The Tag holds the panel's row id as text; a non-numeric Tag leaves CurrentID
                // unchanged and opens nothing.
                if (isNumber((panelid)))
                {
                    int intID = Convert.ToInt32(panelid);
                    CurrentID = intID;

                    //Popup the view to edit the project.
                    if (currentModule != null)
                    {
                        currentModule.EnableEditButtons();
                        OpenAddEditItem("Edit");
                    }
                }
            }
        }
	
        /// <summary>
        /// The sender is either a PictureBox sitting in a feature panel or that feature panel
        /// itself; both cases climb to the link panel whose Tag carries the row id.
        /// </summary>
        public override void panelDesignImage_DoubleClick(object sender, EventArgs e)
        {
            PictureBox currentimagebox = null;
            Panel currentavailablefeaturepanel = null;
            Panel currentparentpanel = null;

            // For a picture the chain is picture, then feature panel, then link panel; a Panel
            // sender skips the first step.
            if (sender.GetType() == typeof(PictureBox))
            {
                currentimagebox = (PictureBox)sender;
                currentavailablefeaturepanel = (Panel)currentimagebox.Parent;
            }
            else if (sender.GetType() == typeof(Panel))
            {
                currentavailablefeaturepanel = (Panel)sender;
            }

            if (currentavailablefeaturepanel != null)
            {
                panelDesignImage_Click(sender, e);
                // Stays null if the sender was neither type, and then the id lookup below is
                // skipped.
                currentparentpanel = (Panel)currentavailablefeaturepanel.Parent;
            }

            if (currentparentpanel != null)
            {
                // Get current panel unique id
                String panelid = currentparentpanel.Tag.ToString();
                if (isNumber((panelid)))
                {
                    int intID = Convert.ToInt32(panelid);
                    CurrentID = intID;

                    //Popup the view to edit the project.
                    if (currentModule != null)
                    {
                        currentModule.EnableEditButtons();
                        OpenAddEditItem("Edit");
                    }
                }
            }

        }
        #endregion
        
        #region Display Methods
        /// <summary>
        /// Lets the controller reset its variables, docks the view to the right, then builds the
        /// panels through Reload.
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

        /// <summary>
        /// Rebuilds every panel from the data and restores the selection, showing a wait cursor and
        /// a status message while it runs.
        /// </summary>
        public override void Reload()
        {
            setCursor(Cursors.WaitCursor, "Loading projects ... ");

            // Captured before ClearPanel and LoadProjects so the same row can be selected again
            // after the rebuild.
            int prevcurrentid = CurrentID;

            ClearPanel();
            LoadProjects();

            SetStatusBar();
            // A zero id, as after ApplyFilter or an add that returned no id, falls back to the
            // panel at index 1.
            if (prevcurrentid == 0)
            {
                SelectPanelByIndex(1);
            }
            else
            {
                SelectPanel(prevcurrentid);
            }

            EnableMenuItems();

            setCursor(Cursors.Default, "");
        }

        /// <summary>
        /// Reuses the cached dataTable when it's present and named, filters it down to the current
        /// list and creates one positioned panel per visible row.
        /// </summary>
        public void LoadProjects()
        {
            // Create the list of items we need to display in the links view. 
            SystemUserDAO.MyWishListProjects mywishlistproject = new SystemUserDAO.MyWishListProjects();
            Boolean needtoloaddatatable = false;

            // Check to see if our controller has a valid datatable.
            // If the datatable is invalid, you will want to pass in the CurrentParentID.
            //   Problem is, the CurrentParentID isn't saved 
            //   until you click on the panel. We need it to default to the first panel
            //   which is why, we are passing it in.  Never seen this problem
            //   on LinksView before.
            if (dataTable == null)
            {
                needtoloaddatatable = true;
            }
            else if (string.IsNullOrEmpty(dataTable.TableName))
            {
                needtoloaddatatable = true;
            }

            // We will let our linkscontroller handle loading the data table.
            if (needtoloaddatatable == true)
            {
                // Reached only when the cache is null or unnamed; ApplyFilter nulls it on purpose
                // so that switching lists reloads here.
                dataTable = mywishlistproject.Load();
                // The module id is taken from currentModule only once, while it's still zero, and
                // is then passed to SetForeignKeys.
                if (currentModuleID == 0)
                {
                    if (currentModule != null)
                    {
                        currentModuleID = currentModule.currentModuleID;
                    }
                }
                mywishlistproject.SetForeignKeys(currentModuleID);
            }
					
            // Apply the data filter. Sort is setup to sort by WishListProjectName.
            if (ShowDeleted)
            {
                RowFilter = "";
            }
            else
            {
                // do uncommented out stuff because you don't want to run into any situation where the colums aren't populated so check to see if it of type boolean
                RowFilter = "Convert(" + mywishlistproject.FIELD_MYWISHLISTPROJECTISDELETED + ", System.Boolean) = false AND ";
            }
            // The list filter is always appended. With deleted rows hidden and CurrentParentID 5
            // the filter is "Convert(<deleted field>, System.Boolean) = false AND Convert(<list id
            // field>, System.Int32) = 5"; with ShowDeleted it is just the second part.
            RowFilter = RowFilter + "Convert(" + mywishlistproject.FIELD_MYWISHLISTPROJECTMYWISHLISTLISTID + ", System.Int32) = " + CurrentParentID ;

            // Panels come out in ascending project-name order because the loop below walks the
            // view in this order.
            Sort = mywishlistproject.FIELD_PROJECTNAME  + " ASC";

            // Create the dataview which is what we will use to display our panels
            if (dataTable != null)
            {
                // A new view is built only when the table has rows; an empty table leaves
                // CurrentDataView as it was.
                if (dataTable.Rows.Count > 0)
                {
                    CurrentDataView = new DataView(dataTable, RowFilter, Sort, DataViewRowState.CurrentRows);
                }
            }

            
            // Send the dataview to the project controller and to the project edit view.
            // The filter and sort will stay persistent
            if (linksController != null)
            {
                // The controller receives this same DataView instance, so both work with one
                // filter and sort.
                linksController.CurrentDataView = CurrentDataView;
            }

            //Display.
            int nexttop = 0;
            int nextpanelverticalmargin = 2;
            // Offset is subtracted from the width before centering, and vertical margin is the gap
            // between stacked panels.
            int offset = 32;


            // Load Panels.
            if (CurrentDataView != null)
            {
                foreach (DataRowView rowview in CurrentDataView)
                {
                    DataRow currentdatarow = rowview.Row;
                    String embededimage = "";
                    String imagefilename = "";

                    // Load the image stream
                    DataRow currentproject = mywishlistproject.Find(dataTable, Convert.ToInt32(currentdatarow[mywishlistproject.FIELD_MYWISHLISTPROJECTID].ToString()));
									
                    // Image file name and embedded image are read only when Find locates the row
                    // in the table; otherwise both stay empty.
                    if (currentproject != null)
                    {
                        imagefilename = currentdatarow[mywishlistproject.FIELD_PROJECTIMAGEFILENAME].ToString();
                        embededimage = currentdatarow[mywishlistproject.FIELD_PROJECTEMBEDDEDIMAGE].ToString();
                    }

                    // The panel is built from the row id, the project id, both image values and
                    // the project name.
                    Panel newpanel = CreatePanel(Convert.ToInt32(currentdatarow[mywishlistproject.FIELD_MYWISHLISTPROJECTID].ToString()), Convert.ToInt32(currentdatarow[mywishlistproject.FIELD_MYWISHLISTPROJECTPROJECTID].ToString()), imagefilename, embededimage, currentdatarow[mywishlistproject.FIELD_PROJECTNAME].ToString());
                    if (newpanel != null)
                    {
                        // Centered horizontally: with Width 300 and a panel 200 wide, x = (300 -
                        // 200 - 32) / 2 = 34; y is the running nexttop.
                        newpanel.Location = new Point((this.Width - newpanel.Width - offset) / 2, nexttop);
							
                        // Display the panel.
                        this.Controls.Add(newpanel);
                        // Puts each new panel at the front of the z-order as it's added.
                        newpanel.BringToFront();
								   
                        // offset the next panel so it doesn't display ontop of the current panel			   
                        nexttop = newpanel.Top + newpanel.Height + nextpanelverticalmargin;

                        // Once the next top passes the control's height, HorizontalScroll.Enabled
                        // is set; for example, panels 60 high with a 2 gap in a 150-high view turn
                        // it on at the third panel (nexttop 186).
                        if (this.Height < nexttop) 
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

            // Runs once after all panels exist, so sizing covers the full set.
            resizeLinkPanels();

            mywishlistproject = null;
        }
        #endregion

        /// <summary>
        /// Fits the view into the container area below the given top edge, then resizes the panels
        /// to match.
        /// </summary>
        public override void resizeLinksView(int containerWidth, int containerHeight, int top)
        {
            // Undocked so the explicit Location and Size below take effect.
            this.Dock = DockStyle.None;
            
            //set the location.
            Point newlocation = new Point(0, top + heightMargin);
            // Location and Size are assigned only when they differ from the current values.
            if (this.Location != newlocation)
            {		
                this.Location = newlocation;
            }
		
            // set the size.
            Size newsize = new Size(containerWidth - 15 - this.Left, containerHeight - top - 30);
            // Left is already 0 here, so a container of 800 by 600 with top 40 gives 785 by 530.
            if (this.Size != newsize)
            {	
                this.Size = newsize;
            }

            resizeLinkPanels();
        }
		
        /// <summary>
        /// Shows the selected panel's formatted name in the suite status bar's child panel, if a
        /// status bar was supplied.
        /// </summary>
        public override void SetStatusBar()
        {
            //<current linkname>
            string statusbartext = CurrentAssociationName;

            if (suiteStatusBar != null)
            {
                suiteStatusBar.UpdateCurrentChildPanel(statusbartext);
            }
        }

        /// <summary>
        /// Switches the view to another wish list (id) and the deleted-row setting, then rebuilds.
        /// </summary>
        public override void ApplyFilter(int id, bool showDeleted)
        {
            // Set current ID. (category.)
            CurrentParentID = id;
            // CurrentID is cleared here, so Reload selects the first panel of the new list.
            CurrentID = 0;
            // Read by LoadProjects to decide whether the deleted-row condition is added to the
            // filter.
            ShowDeleted = showDeleted;

            if (linksController != null)
            {
                // Change currentparentid,currentid, and insertshowdeleted flag in the controller.
                linksController.CurrentParentID = id;
                linksController.CurrentID = id;
                linksController.ShowDeleted = showDeleted;
            }

            // Invalidate the datatable so that the button click causes the list to change.
            dataTable = null;

            // Because dataTable is now null, this Reload goes back to the data source rather than
            // refiltering the old table.
            Reload();
        }

        #region Update Database Event Request Methods
        /// <summary>
        /// The controller saves the whole cached table; dirty flags are cleared only on success.
        /// </summary>
        public override Boolean Save()
        {
            Boolean success = false;

            if (linksController != null)
            {
                success = linksController.Save(dataTable);
                if (success)
                {
                    // Turning off the Dirty Flags
                    SetIsDirtyFlags(false);
                }
            }

            return success;
        }

        /// <summary>
        /// Convenience overload that adds the project with zero amount, size, rating and an empty
        /// description.
        /// </summary>
        public override Boolean Add(int  projectID)
        {
            Boolean success=false;

            decimal amount =new decimal(0);
            int projectsizeid =0;
            int ratingid =0;
            String description ="";

            success = Add(projectID, amount, projectsizeid, ratingid, description);

            return success;
        }

        /// <summary>
        /// The controller adds the row to the cached table; on success, MergeProject runs,
        /// CurrentID takes the controller's id and the view is marked dirty.
        /// </summary>
        public override Boolean Add(int projectID, decimal amount, int projectSizeid, int ratingid, String description)
        {
            // create database row and insert 
            // pass event request to presenter and update the database with a new record.
            Boolean success = false;
            if (linksController != null)
            {
                success = linksController.Add(dataTable, projectID, amount, projectSizeid, ratingid, description);
                if (success)
                {
                    // Called with the project id only after the controller has added the row.
                    MergeProject(projectID);

                    // Have the linkscontroller set the current view to the one just added.
                    CurrentID = linksController.CurrentID;

                    // Turning on the Dirty Flags.
                    SetIsDirtyFlags(true);
                }
            }

            // Runs whether or not the add succeeded, so the panels always match the table.
            Reload();

            return success;
        }

        /// <summary>
        /// Updates the row with the given id through the controller and marks the view dirty on
        /// success; Reload runs in both cases.
        /// </summary>
        public override Boolean Edit(int id, int projectID, decimal amount, int projectSizeid, int ratingid, String description)
        {
            Boolean success = false;
            if (linksController != null)
            {
                success = linksController.Edit(dataTable, id, projectID, amount, projectSizeid, ratingid, description);
                if (success)
                {
                    // Turning on the Dirty Flags.
                    SetIsDirtyFlags(true);
                }
            }

            Reload();

            return success;
        }

        /// <summary>
        /// Deletes one row and then selects a neighbouring panel instead of the one removed.
        /// </summary>
        public override Boolean Delete(int myWishListProjectID)
        {
            Boolean success =false;
            
            // Retrieve the current workingset
            int nexttodeleteindex = GetPanelIndex(myWishListProjectID);
            // Index and count are read before deletion because the panel is gone after Reload.
            int numofpanels = GetNumberOfPanels();
            // When the deleted panel's index equals the panel count, the target moves back two:
            // with 5 panels, index 5 becomes 3.
            if (nexttodeleteindex == numofpanels)
            {
                nexttodeleteindex = numofpanels - 2;  // zero based
            }
		
            if (linksController != null)
            {
                success = linksController.Delete(dataTable, myWishListProjectID);
                if (success)
                {
                    // Turning on the Dirty Flags.
                    SetIsDirtyFlags(true);
                }
            }
            // Reload first restores the old CurrentID, then SelectPanelByIndex overrides it with
            // the computed neighbour.
            Reload();
            SelectPanelByIndex(nexttodeleteindex);
			
            return success;
        }

        /// <summary>
        /// Names the selected panel's caption in the confirmation text when one is selected,
        /// otherwise uses a generic question.
        /// </summary>
        public override string GetDeleteMessage()
        {
            // Check to see if we have a panel in the context
            string message = "Are you sure you want to delete this link?";

            if (currentSelectedLinkPanel != null)
            {
                message = "Are you sure you want to delete the " + currentSelectedLinkPanel.Text + " link?";
            }
            return message;
        }
        #endregion

        #region Form Display Methods
        /// <summary>
        /// Opens the modal add/edit dialog and turns its combo box texts into ids through the
        /// controller before adding or editing.
        /// </summary>
        public override void OpenAddEditItem(string modeName)
        {
            Boolean success = false;

            // Clearing CurrentID makes the dialog open empty and sends the result down the Add
            // branch below.
            if (modeName == "Add")
            {
                CurrentID = 0;
                currentDataRow = null;
            }

            // The using block disposes the dialog once its values have been read.
            using (addEditItem = new MyWishListProjectAddEditItemView(CurrentID, CurrentParentID, mdiParent, currentModule, currentDataRow))
            {
                if (addEditItem.ShowDialog(this) == DialogResult.OK)
                {
                    // retrieve mywishlistid that was selected from combobox control
                    int projectid = 0;
                    if (addEditItem.comboBoxProject.SelectedItem != null)
                    {
                        if (linksController != null)
                        {
                            // The controller maps the selected project's display text to its id;
                            // with no selection the id stays 0.
                            projectid = linksController.GetProjectID(addEditItem.comboBoxProject.SelectedItem.ToString());
                        }
                    }

                    // retrieve amount
                    decimal amount = addEditItem.numericUpDownAmount.Value;

                    // retrieve projectsize
                    int projectsizeid = 0;
                    // Size and rating also default to 0 when nothing is selected.
                    if (addEditItem.comboBoxProjectSize.SelectedItem != null)
                    {
                        projectsizeid = linksController.GetProjectSizeID(addEditItem.comboBoxProjectSize.SelectedItem.ToString());
                    }

                    // retrieve ratingid
                    int ratingid = 0;
                    if (addEditItem.comboBoxProjectRating.SelectedItem != null)
                    {
                        ratingid = linksController.GetRatingID(addEditItem.comboBoxProjectRating.SelectedItem.ToString());
                    }

                    // retrieve description
                    String description = addEditItem.textBoxNotes.Text;

                    // make sure we're working in the correct category
                    if (linksController.CurrentParentID != CurrentParentID)
                    {
                        linksController.CurrentParentID = CurrentParentID;
                    }

                    // A zero CurrentID means a new row; any other value edits that row.
                    if (CurrentID == 0)
                    {
                        success = Add(projectid, amount, projectsizeid, ratingid, description);
                    }
                    else
                    {
                        success = Edit(CurrentID, projectid, amount, projectsizeid, ratingid, description);
                    }
						
                    if (success)
                    {
                        // After an add, CurrentID has been set from the controller, so the new
                        // row's panel is selected.
                        SelectPanel(CurrentID);
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as the other overload, but in Add mode the dialog is given projectid as its
        /// current project.
        /// </summary>
        public override void OpenAddEditItem(string modeName, int projectid)
        {
            Boolean success = false;

            if (modeName == "Add")
            {
                CurrentID = 0;
                currentDataRow = null;
            }

            using (addEditItem = new MyWishListProjectAddEditItemView(CurrentID, CurrentParentID, mdiParent, currentModule, currentDataRow))
            {
                if (modeName == "Add")
                {
                    // Applied before ShowDialog so the dialog opens with this project.
                    addEditItem.currentProjectID = projectid;
                }

                if (addEditItem.ShowDialog(this) == DialogResult.OK)
                {
                    // retrieve mywishlistid that was selected from combobox control
                    int inventoryid = 0;
                    if (addEditItem.comboBoxProject.SelectedItem != null)
                    {
                        if (linksController != null)
                        {
                            // This variable holds the id of the selected project and is passed as
                            // the project id to Add or Edit.
                            inventoryid = linksController.GetProjectID(addEditItem.comboBoxProject.SelectedItem.ToString());
                        }
                    }

                    // retrieve amount
                    decimal amount = addEditItem.numericUpDownAmount.Value;

                    // retrieve projectsize
                    int projectsizeid = 0;
                    if (addEditItem.comboBoxProjectSize.SelectedItem != null)
                    {
                        projectsizeid = linksController.GetProjectSizeID(addEditItem.comboBoxProjectSize.SelectedItem.ToString());
                    }

                    // retrieve ratingid
                    int ratingid = 0;
                    if (addEditItem.comboBoxProjectRating.SelectedItem != null)
                    {
                        ratingid = linksController.GetRatingID(addEditItem.comboBoxProjectRating.SelectedItem.ToString());
                    }

                    // retrieve description
                    String description = addEditItem.textBoxNotes.Text;

                    // make sure we're working in the correct category
                    if (linksController.CurrentParentID != CurrentParentID)
                    {
                        linksController.CurrentParentID = CurrentParentID;
                    }

                    if (CurrentID == 0)
                    {
                        success = Add(inventoryid, amount, projectsizeid, ratingid, description);
                    }
                    else
                    {
                        success = Edit(CurrentID, inventoryid, amount, projectsizeid, ratingid, description);
                    }

                    if (success)
                    {
                        SelectPanel(CurrentID);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Copies the selected panel's numeric Tag into CurrentID, then refreshes the current row,
        /// the project id and the status bar.
        /// </summary>
        public override void setCurrentIDs()
        {
            if (CurrentSelectedLinkPanel != null)
            {
                if (CurrentSelectedLinkPanel.Tag != null)
                {
                    String nextid = CurrentSelectedLinkPanel.Tag.ToString();
                    if (string.IsNullOrEmpty(nextid) == false)
                    {
                        if (isNumber((nextid)))
                        {
                            CurrentID = System.Convert.ToInt32(nextid);
                            
                            // This order is required: SetCurrentProjectID reads the currentDataRow
                            // that SetCurrentDataRow stores.
                            SetCurrentDataRow();
                            SetCurrentProjectID();
                        }
                    }
                    // The status bar is refreshed even when the Tag isn't numeric.
                    SetStatusBar();
                }
            }
        }

        /// <summary>
        /// Searches CurrentDataView row by row for the row whose id equals CurrentID and stores it
        /// in currentDataRow; the result is null when the view is null or empty.
        /// </summary>
        public virtual DataRow SetCurrentDataRow()
        {
            DataRow currentdatarow = null;
            SystemUserDAO.MyWishListProjects mywishlistproject = new SystemUserDAO.MyWishListProjects();

            if (CurrentDataView != null)
            {
                for (int i = 0; i < CurrentDataView.Count; i++)
                {
                    currentdatarow = CurrentDataView[i].Row;
                    if (Convert.ToInt32(currentdatarow[mywishlistproject.FIELD_MYWISHLISTPROJECTID].ToString()) == CurrentID)
                    {
                        break;
                    }
                }
            }

            this.currentDataRow = currentdatarow;
            return currentdatarow;
        }

        /// <summary>
        /// Takes the project id from currentDataRow when the column exists and holds a number.
        /// </summary>
        public override Boolean SetCurrentProjectID()
        {
            Boolean success = false;

            if (currentDataRow != null)
            {
                SystemUserDAO.MyWishListProjects mywishlistproject = new SystemUserDAO.MyWishListProjects();

                if (currentDataRow.Table.Columns.Contains(mywishlistproject.FIELD_MYWISHLISTPROJECTPROJECTID))
                {
                    if (isNumber(currentDataRow[mywishlistproject.FIELD_MYWISHLISTPROJECTPROJECTID].ToString()))
                    {
                        currentProjectID = Convert.ToInt32(currentDataRow[mywishlistproject.FIELD_MYWISHLISTPROJECTPROJECTID].ToString());
                    }
                }
                mywishlistproject = null;
            }

            // Returns true in every case; currentProjectID is left unchanged when there is no row,
            // no column or a non-numeric value.
            success = true;

            return success;
        }

        #region Helper / Accessor methods
        //find the panel that we will display the selected border around.
        public override Panel FindPanel(int myWishlistProjectID)
        {
            // Scans direct child controls of exact type Panel and compares each Tag with the
            // requested id.
            Panel foundpanel = null;
            SystemUserDAO.MyInventoryProjects myinventoryproject = new SystemUserDAO.MyInventoryProjects();

            foreach (Control ctrl in this.Controls)
            {
                // Exact type match, so only plain Panel children are considered.
                if (ctrl.GetType() == typeof(Panel))
                {
                    Panel currentpanel = (Panel)ctrl;
						
                    if (currentpanel != null)
                    {
                        if (currentpanel.Tag != null)
                        {
                            int panelid = 0;
                            if (isNumber((currentpanel.Tag.ToString())))
                            {
                                // Unboxes the Tag directly as an int once its text has passed
                                // isNumber.
                                panelid = (int)currentpanel.Tag;
                            }
								
                            // There is no break, so if two panels carry the same id, the last one
                            // in Controls is returned.
                            if (panelid == myWishlistProjectID)
                            {
                                foundpanel = currentpanel;
                            }
                        }
                    }
                }
            }
            return foundpanel;
        }

        /// <summary>
        /// Fills pageHeaderRows with the printed page header for the current wish list: its name,
        /// last-updated time, notes and dividers, and records the list's image for printing.
        /// </summary>
        public override void SetHeaderInfo()
        {
            string space = "";
            string spacing = "\t";
            string headerdivider = "_";
            char holderChar = Convert.ToChar(headerdivider);
            // These are the column positions in each header row: text, font name, font size and
            // font style.
            int headerstringtext = 0;
            int headerstringfontname = 1;
            int headerstringfontsize = 2;
            int headerstringfontstyle = 3;

            string fontname = GetDefaultFontName();
            decimal fontsize = GetDefaultFontSize();

            // Exactly eight rows are written below (indexes 0 to 7), so adding a header line also
            // needs this count raised.
            pageHeaderRowsCount = 8;
            pageHeaderRows = new string[pageHeaderRowsCount, 4];

            // Every row starts blank in the default font, size and regular style, and the lines
            // below override only what differs.
            for (int i = 0; i < pageHeaderRowsCount; i++)
            {
                pageHeaderRows[i, headerstringtext] = space;
                pageHeaderRows[i, headerstringfontname] = fontname;
                pageHeaderRows[i, headerstringfontsize] = Convert.ToString(fontsize);
                pageHeaderRows[i, headerstringfontstyle] = Convert.ToString(FontStyle.Regular);
            }

            int headerindex = 0;
            // Sizes are stored as strings, being the default size times the large or medium
            // multiplier.
            string fontsizelarge = Convert.ToString(fontsize * (decimal)largeMultiplier);
            string fontsizemedium = Convert.ToString(fontsize * (decimal)mediumMultiplier);

            SystemUserDAO.MyWishListLists mywishlistlist = new SystemUserDAO.MyWishListLists();
            DataTable mywishlistlistdatatable = mywishlistlist.Load(CurrentParentID);
            mywishlistlist.currentDataTable = mywishlistlistdatatable;
            DataRow mywishlistlistdatarow = null;

            // The first row loaded for CurrentParentID is used; Find is tried only when the load
            // returned no rows.
            if (mywishlistlistdatatable != null)
            {
                if (mywishlistlistdatatable.Rows.Count > 0)
                {
                    mywishlistlistdatarow = mywishlistlistdatatable.Rows[0];
                }
                else
                {
                    mywishlistlistdatarow = mywishlistlist.Find(mywishlistlistdatatable, CurrentParentID);
                }
            }


            string mywishlistlistname = "";
            string notes = "";
            string dateandtimelastupdated = "";
            string imagefilename = "";
            string embeddedimage = "";
				
            if (mywishlistlistdatarow != null)
            {
                mywishlistlistname = mywishlistlistdatarow[mywishlistlist.FIELD_MYWISHLISTLISTNAME].ToString();
                notes = mywishlistlistdatarow[mywishlistlist.FIELD_MYWISHLISTLISTNOTES].ToString();
                dateandtimelastupdated = mywishlistlistdatarow[mywishlistlist.FIELD_MYWISHLISTLISTLASTUPDATED].ToString();
                imagefilename = mywishlistlistdatarow[mywishlistlist.FIELD_MYWISHLISTLISTIMAGEFILENAME].ToString();
                embeddedimage = mywishlistlistdatarow[mywishlistlist.FIELD_MYWISHLISTLISTEMBEDDEDIMAGE].ToString();

                // When only a file name is stored, the image is loaded from it and converted to
                // embedded form so the header has image data.
                if (string.IsNullOrEmpty(embeddedimage) && !string.IsNullOrEmpty(imagefilename))
                {
                    Image headerimage = GetImage(imagefilename, embeddedimage);
                    embeddedimage = getEmbeddedImage(headerimage);
                }

                // Stored for the header image; both stay at their previous values when the list
                // row isn't found.
                currentImageFileName = imagefilename;
                currentEmbeddedImage = embeddedimage;
            }

            pageHeaderRows[headerindex, headerstringtext] = space;  // this blank space is done so that the image is centered above all the data and it doesn't look so weird
            headerindex = headerindex + 1;

            // Row 1 holds the list name in the large size and bold style.
            pageHeaderRows[headerindex, headerstringtext] = mywishlistlistname;
            pageHeaderRows[headerindex, headerstringfontsize] = fontsizelarge;
            pageHeaderRows[headerindex, headerstringfontstyle] = Convert.ToString(FontStyle.Bold);
            headerindex = headerindex + 1;

            // PadRight on a one-character string gives a divider of 100 underscores.
            pageHeaderRows[headerindex, headerstringtext] = holderChar.ToString().PadRight(100, holderChar);
            headerindex = headerindex + 1;
            
            pageHeaderRows[headerindex, headerstringtext] = space;
            headerindex = headerindex + 1;

            pageHeaderRows[headerindex, headerstringtext] = "Last Updated:" + spacing + spacing + dateandtimelastupdated;
            pageHeaderRows[headerindex, headerstringfontsize] = fontsizemedium;
            headerindex = headerindex + 1;

            pageHeaderRows[headerindex, headerstringtext] = "Notes:" + spacing + spacing + spacing + notes;
            pageHeaderRows[headerindex, headerstringfontsize] = fontsizemedium;
            headerindex = headerindex + 1;

            // The lower divider is 200 underscores, twice the upper one.
            pageHeaderRows[headerindex, headerstringtext] = holderChar.ToString().PadRight(200, holderChar);
            headerindex = headerindex + 1;

            // The last row is index 7, which uses the final slot of the eight allocated.
            pageHeaderRows[headerindex, headerstringtext] = space;
            headerindex = headerindex + 1;


            mywishlistlist = null;
        }
        #endregion
    }
}
