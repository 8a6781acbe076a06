/*
 * Drives the information panel above the thread grids. It lays out a title, a brand filter, a
 * show-deleted check box and Add/Edit/Delete buttons, and it turns button clicks into calls on a
 * ThreadInfoPanelController. The Initialize methods stack the sub-panels from top to bottom, so
 * each one's position is read from the panel placed before it. Because of this they have to run in
 * layout order. The view works with a main thread grid and a child grid of colours. Whichever grid
 * is visible decides what Add and Edit act on: threads of the current brand (currentID), or the
 * colour entries of the thread selected in the main grid. After a successful change, both this
 * panel and the grid are marked dirty so the module can update its other open charts.
 */
#region Namespace Inclusions

using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;

#endregion

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView {

  #region Thread Metadata InfoPanel

  /// <summary>
  /// Uses the fields and sub-panels it inherits from IInfoPanelView. Its override methods adapt
  /// that layout to threads grouped by brand.
  /// </summary>
  public class ThreadInfoPanelView : IInfoPanelView {
    private const string MODULENAME = "ThreadInfoPanelView.cs";

    #region Constructors

    /// <summary>
    /// InitializeComponent must run first, because every later method positions and reads the
    /// controls it creates. The controller gets the same status bar, grid and module as this view,
    /// so it reads and writes the same grid data.
    /// </summary>
    public ThreadInfoPanelView (QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule, Panel parenttoolbarpanel) {
      InitializeComponent();

      suiteStatusBar          = suitestatusbar;
      currentDatagridView     = currentdatagrid;
      currentModule           = currentmodule;
      parentToolBarPanel      = parenttoolbarpanel;

      infoPanelController     = new ThreadInfoPanelController(suitestatusbar, currentdatagrid, currentModule);
    }
    
    
    #endregion



    #region Public Methods for Initializing (configuring) the pieces of the Form

    /// <summary>
    /// The chart-information panel sits below the toolbar height plus one margin. Its children are
    /// then laid out in order. The title must come before the data, because
    /// InitializeInformationData places the data label under panelLine, and panelLine is positioned
    /// from the title's bottom edge.
    /// </summary>
    public override void InitializeChartInformation () {
      // panelChartInformation --------------------------------------------------
      panelChartInformation.Location            = new Point(2, panelToolBarHeight + heightMargin);
      panelChartInformation.Size                = new Size(this.Width - widthMargin * 2, this.Height);
      
      InitializeChartTitle();
      InitializeInformationLabel();
      InitializeInformationData();
      
      panelChartInformation.BringToFront();
    }

    /// <summary>
    /// Shows the brand name of currentDataRow as the title when a row is set. The same call path
    /// later overwrites that text: InitializeInformationData calls SetChartInformationDataBounds,
    /// which sets the title to "Threads".
    /// </summary>
    public override void InitializeChartTitle () {
      Brands brandsObject                       = new Brands();
      
      // labelChartTitle --------------------------------------------------------
      labelChartTitle.Visible                   = true;
      labelChartTitle.Location                  = new Point(widthMargin, heightMargin);
      labelChartTitle.Size                      = new Size(this.Width - labelChartTitle.Left - widthMargin, 23);
      if (currentDataRow != null) {
        labelChartTitle.Text                    = currentDataRow[brandsObject.FIELD_BRANDNAME].ToString();
      }
      labelChartTitle.BringToFront();

      // panelLine --------------------------------------------------------------
      panelLine.Visible                         = true;
      // The 4-pixel line is placed one margin below the title. This makes it the anchor for the
      // data label's Top.
      panelLine.Location                        = new Point(widthMargin, labelChartTitle.Top + labelChartTitle.Height + heightMargin);
      panelLine.Size                            = new Size(this.Width - panelLine.Left - widthMargin, 4);
      panelLine.BringToFront();

      brandsObject                              = null;
    }

    public override void InitializeInformationLabel () {
    }

    /// <summary>
    /// The data label starts one margin to the right of the titles label and one margin below
    /// panelLine. Its height runs from its own Top to the bottom of this panel.
    /// </summary>
    public override void InitializeInformationData () {

      // labelChartInformationData ----------------------------------------------
      labelChartInformationData.Visible         = true;
      labelChartInformationData.Location        = new Point(labelChartInformationTitles.Left + labelChartInformationTitles.Width + widthMargin, panelLine.Top + panelLine.Height + heightMargin);
      labelChartInformationData.Size            = new Size(panelLine.Width - labelChartInformationData.Left - widthMargin, this.Height - labelChartInformationData.Top);
    
      SetChartInformationDataBounds();
    }
  
    /// <summary>
    /// Only the picture panel reference is cleared here. No image panel is laid out for threads.
    /// </summary>
    public override void InitializePicture () {
      panelDesignImage                          = null;
    }

    /// <summary>
    /// The filter panel goes one margin below the chart-information panel and takes about half the
    /// width. InitializeButtons puts panelButtons in the other half, on the same row.
    /// </summary>
    public override void InitializeFilters () {
      // panelFilteringObjects --------------------------------------------------
      panelFilteringObjects.Location            = new Point(2, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
      panelFilteringObjects.Size                = new Size((this.Width - widthMargin) /2, 40);

      // labelComboBox ----------------------------------------------------------
      labelComboBox.Size                        = new Size(75, 23);
      // Centres the label only roughly, using integer division. With the 40-pixel panel and
      // 23-pixel label, Top is 40/2 - 23/3 = 20 - 7 = 13.
      labelComboBox.Location                    = new Point(2, panelFilteringObjects.Height / 2 - labelComboBox.Height / 3);
      labelComboBox.Text                        = "Brand:";
      labelComboBox.Visible                     = true;
      
      // comboBox ---------------------------------------------------------------
      comboBox.Location                         = new Point(labelComboBox.Left + labelComboBox.Width, heightMargin);
      // The combo box fills what is left of the filter panel after the label, less two margins.
      // Its 300-pixel drop-down lets long brand names show in full.
      comboBox.Size                             = new Size(panelFilteringObjects.Width - comboBox.Left - widthMargin - widthMargin, 23);
      comboBox.Visible                          = true;
      comboBox.DropDownWidth                    = 300;
      comboBox.BringToFront();

      // checkBoxShowDeleted ----------------------------------------------------
      checkBoxShowDeleted.TabIndex              = 1;
      checkBoxShowDeleted.Visible               = true;
      checkBoxShowDeleted.BringToFront();

      panelFilteringObjects.Visible             = true;
    }

    /// <summary>
    /// Places the button panel to the right of the filter panel, and on the same row because both
    /// use the chart-information panel's bottom. Delete is right-aligned, then Edit and Add go to
    /// its left, one margin apart each. With panel width W and margin m, Delete.Left is W - 2m -
    /// Delete.Width.
    /// </summary>
    public override void InitializeButtons() {
      // panelButtons -----------------------------------------------------------
      panelButtons.Location                     = new Point(panelFilteringObjects.Left + panelFilteringObjects.Width + widthMargin, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
      panelButtons.Size                         = new Size((this.Width - widthMargin * 2) / 2, 40);

      // buttonDelete -----------------------------------------------------------
      buttonDelete.Location                     = new Point(panelButtons.Width - widthMargin * 2 - buttonDelete.Width, heightMargin);

      // buttonEdit -------------------------------------------------------------
      buttonEdit.Location                       = new Point(buttonDelete.Left - widthMargin - buttonEdit.Width, heightMargin);

      // buttonAdd --------------------------------------------------------------
      buttonAdd.Location                        = new Point(buttonEdit.Left - widthMargin - buttonAdd.Width, heightMargin);

      // setting visibility of buttons  -----------------------------------------
      buttonAdd.Visible                         = true;
      buttonEdit.Visible                        = true;
      buttonDelete.Visible                      = true;
      // The thread and variegated toggle buttons start hidden. EnableButtons then sets the enabled
      // state for the buttons that are shown.
      buttonShowThreads.Visible                 = false;
      buttonShowVariegated.Visible              = false;
      
      EnableButtons();
      panelButtons.BringToFront();
    }

    /// <summary>
    /// For threads, the group heading panels are collapsed. The outer panel and the source panel
    /// get zero size, and the spacer and match panels take the zero widths and heights declared
    /// above. The headings area therefore takes no room under the filters.
    /// </summary>
    public override void InitializeGroupHeadings() {
      int panelHeight                           = 0;
      int matchWidth                            = 0;
      int spacerWidth                           = 0;

      // panelGroupColumnHeadings -----------------------------------------------
      panelGroupColumnHeadings.Location         = new Point(2, panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin);
      panelGroupColumnHeadings.Size             = new Size(0, 0);

      // panelSource ------------------------------------------------------------
      panelSource.Size                          = new Size(0, 0);
      panelSource.Location                      = new Point(0, 0);

      // panelSpacer ------------------------------------------------------------
      panelSpacer.Size                          = new Size(spacerWidth, panelHeight);
      panelSpacer.Location                      = new Point(panelSource.Left + panelSource.Width, heightMargin);

      // panelMatch -------------------------------------------------------------
      panelMatch.Size                           = new Size(matchWidth, panelHeight);
      panelMatch.Location                       = new Point(panelSpacer.Left + panelSpacer.Width, heightMargin);

      panelGroupColumnHeadings.BringToFront();
    }
    #endregion

    #region Public Methods for Loading Data into the Form's Elements 

    /// <summary>
    /// A plain load keeps the cached brand table if one already exists.
    /// </summary>
    public override void LoadComboBox () {
      LoadComboBox(false);
    }

    /// <summary>
    /// Fills the brand combo box from parentDataTable. The table is loaded through Brands only when
    /// none is cached yet or when reload is true, and the same table is kept in brandsDataTable. A
    /// brand is listed only if its manufacturer is not marked deleted. It must also either pass
    /// IsBrandIncluded, or the show-not-included box must be checked, which lists every brand whose
    /// manufacturer is not deleted. When the controller is null, no manufacturer counts as deleted,
    /// but with the box unchecked no brand is included either.
    /// </summary>
    public override void LoadComboBox (bool reload) {
      comboBox.Items.Clear();
      var cfObject                              = new CommonFormatFunctions();
      var brandsObject                          = new Brands();
      DataRow[] dataSetRows;

      bool isLoaded                             = parentDataTable != null && !reload;
      if (!isLoaded) {
        parentDataTable                         = brandsObject.Load();
        brandsDataTable                         = parentDataTable;
      }

      // An empty filter expression makes Select return every row of the table.
      dataSetRows                               = parentDataTable.Select("");
      
      bool added                                = false;
      foreach (DataRow dataRow in dataSetRows) {
        // Check if the manufacturer is marked as deleted
        bool isDeleted                          = false;
        if (infoPanelController != null) {
          isDeleted                             = infoPanelController.IsManufacturerDeleted(Convert.ToInt32(dataRow[brandsObject.FIELD_BRANDMANUFACTURERID].ToString()));
        }
      
        // Do not add item if the manufacturer is marked as deleted.
        if (!isDeleted) {
          // Check to see if we should display added/removed manufacturers...
          if (checkBoxShowNotIncluded.Checked) {
            added                               = true;
          } else {
            // Check if the current manufacturer is in the chart as selected (added).
            added                               = false;
            if (infoPanelController != null) {
              added                             = infoPanelController.IsBrandIncluded(Convert.ToInt32(dataRow[brandsObject.FIELD_BRANDID].ToString())); 
            }
          }
        
          if (added) {
            comboBox.Items.Add(cfObject.FormatStringForDisplay(dataRow[brandsObject.FIELD_BRANDDISPLAYNAME].ToString()));
            // The flag is reset after each add, so the next row is decided on its own.
            added                               = false;
          }
        }
      }
      // Sorting is switched on after the items are filled, so index 0 below is the first brand in
      // alphabetical order. Nothing is selected when no brand passed the filters.
      comboBox.Sorted                           = true;
      if (comboBox.Items.Count > 0) {
        comboBox.SelectedIndex                  = 0;
      }
      // The handler is called directly so that dependent state follows the new list. Setting
      // SelectedIndex to 0 may not raise the event, for example when the index was already 0. It
      // is also not raised when the list ended up empty.
      comboBox_SelectedIndexChanged(new Object(), new EventArgs());
      comboBox.Visible                          = true;
      
      cfObject                                  = null;
      brandsObject                              = null;
    }

    /// <summary>
    /// Rebuilds the brand list from a freshly loaded table but keeps the user's choice. The
    /// selected item is captured before LoadComboBox(true), because that call clears the items and
    /// selects index 0. The controller then restores it by the captured text.
    /// </summary>
    public override void ReloadComboBox () {
      string selecteditem                       = "";
      if (infoPanelController != null) {
        selecteditem                            = infoPanelController.GetSelectedItem(comboBox);
      }
      LoadComboBox(true);
      if (infoPanelController != null) {
        infoPanelController.SetSelectedItem(comboBox, selecteditem);
      }
    }
#endregion

    #region Form Event Methods - for handling events from the form's controls

    /// <summary>
    /// Filters the main grid again for the current brand, hiding or showing deleted rows to match
    /// the check box.
    /// </summary>
    public override void checkBoxShowDeleted_CheckedChanged (Object sender, EventArgs e) {
      if (currentDatagridView != null) {
        currentDatagridView.ApplyFilter(currentID, checkBoxShowDeleted.Checked);
      }
    }

    /// <summary>
    /// Showing or hiding brands that are not included changes which brands pass the filter in
    /// LoadComboBox, so the list is rebuilt while the selection is kept.
    /// </summary>
    public override void checkBoxShowNotIncluded_CheckedChanged (Object sender, EventArgs e) {
      ReloadComboBox();
    }

    /// <summary>
    /// Switches back to the main thread grid and hides the colour grid. On the way, it stores the
    /// colours of the thread into the current thread row as one swatch string. Nothing happens
    /// unless the button exists and is both visible and enabled.
    /// </summary>
    public override void buttonShowThreads_Click (Object sender, EventArgs e) {
      easyThreadsSystemUserDAO_Handler objDAOhandler = new easyThreadsSystemUserDAO_Handler();
      Threads threadsObject                     = new Threads();
      Variegateds variegatedsObject             = new Variegateds();
      string delimiter                          = ",";
      string delimitercolor                     = "/";
      string threadswatch;
      
      if (buttonShowThreads != null) {
        if ((buttonShowThreads.Visible) && (buttonShowThreads.Enabled)) {
          // Display wait cursor
          if (currentDatagridView != null) {
            currentDatagridView.SetCursor(Cursors.WaitCursor);
            currentDatagridView.Visible                 = true;
          }  // if (currentDatagridView != null)
          if (currentChildDatagridView != null) {
            currentChildDatagridView.SetCursor(Cursors.WaitCursor);
            currentChildDatagridView.Visible            = false;
          }  // if (currentChildDatagridView != null)
          
          threadswatch                              = "";
          // Collects every colour row of the child grid's current view that is not deleted. Each
          // row is written as "R,G,B/". A row is skipped if it lacks the deleted column or any of
          // the three colour columns. For example, rows (255,0,0) and (0,128,255) build
          // "255,0,0/0,128,255/".
          if (currentChildDatagridView != null) {
            foreach (System.Data.DataRowView currentrow in currentChildDatagridView.CurrentDataView) {
              if (currentrow.Row.Table.Columns.Contains(variegatedsObject.FIELD_COLORISDELETED)) {
                if (!objDAOhandler.ConvertStringToBoolean(currentrow[variegatedsObject.FIELD_COLORISDELETED].ToString())) {
                  if ((currentrow.Row.Table.Columns.Contains(variegatedsObject.FIELD_COLORRED)) && (currentrow.Row.Table.Columns.Contains(variegatedsObject.FIELD_COLORGREEN)) && (currentrow.Row.Table.Columns.Contains(variegatedsObject.FIELD_COLORBLUE))) {
                    threadswatch = threadswatch + currentrow[variegatedsObject.FIELD_COLORRED].ToString() + delimiter + currentrow[variegatedsObject.FIELD_COLORGREEN].ToString() + delimiter + currentrow[variegatedsObject.FIELD_COLORBLUE].ToString() + delimitercolor;
                  }  // if ((currentrow.Row.Table.Columns.Contains(variegatedsObject.FIELD_COLORRED)) && (). . .
                }  // if (!objDAOhandler.ConvertStringToBoolean(currentrow[variegatedsObject.FIELD_COLORISDELETED].ToString()))
              }  // if (currentrow.Row.Table.Columns.Contains(variegatedsObject.FIELD_COLORISDELETED))
            }  // foreach (DataRowView currentrow in currentChildDatagridView.CurrentDataView)
          }  // if (currentChildDatagridView != null)
          // Removes the trailing "/" so the separator only falls between colours, which gives
          // "255,0,0/0,128,255" in the example. An empty result stays empty.
          if (threadswatch != "") {
            threadswatch                            = threadswatch.Substring(0, threadswatch.Length - delimitercolor.Length);
          }
          if (currentDatagridView != null) {
            if (currentDatagridView.CurrentDataRow.Table.Columns.Contains(threadsObject.FIELD_THREADSWATCH)) {
              // The swatch is written only when the current row's table has the swatch column.
              // With no colours, that column is set to an empty string.
              currentDatagridView.CurrentDataRow[threadsObject.FIELD_THREADSWATCH] = threadswatch;
            }  // if (currentDatagridView.CurrentDataRow.Table.Columns.Contains(threadsObject.FIELD_THREADSWATCH))
          }  // if (currentDatagridView != null)
          enableThreadButtons();
          
          // Release cursor
          if (currentDatagridView != null) {
            currentDatagridView.SetCursor(Cursors.Default);
          }  // if (currentDatagridView != null)
          if (currentChildDatagridView != null) {
            currentChildDatagridView.SetCursor(Cursors.Default);
          }  // if (currentChildDatagridView != null)
        }  // if ((buttonShowThreads.Visible) && (buttonShowThreads.Enabled))
      }  // if (buttonShowThreads != null)
      objDAOhandler                             = null;
      threadsObject                             = null;
      variegatedsObject                         = null;
    }

    /// <summary>
    /// Switches from the main thread grid to the colour grid of the current thread. The child grid
    /// is filtered by that thread's id and the show-deleted state. It is then resized to the
    /// parent's width and height, measured from this panel's bottom edge.
    /// </summary>
    public override void buttonShowVariegated_Click (Object sender, EventArgs e) {
      Threads threadsObject                     = new Threads();

      if ((buttonShowVariegated.Visible) && (buttonShowVariegated.Enabled)) {

        // Display wait cursor
        if (currentDatagridView != null) {
          currentDatagridView.SetCursor(Cursors.WaitCursor);
          currentDatagridView.Visible                   = false;
        }  // if (currentDatagridView != null)
        if (currentChildDatagridView != null) {
          currentChildDatagridView.SetCursor(Cursors.WaitCursor);
          currentChildDatagridView.Visible              = true;
          if (currentDatagridView != null) {
            if (currentDatagridView.CurrentDataRow != null) {
              // The thread id comes from the current row of the main grid. The filter is applied
              // only when the main grid exists and has a current row.
              currentChildDatagridView.ApplyFilter(Convert.ToInt32(currentDatagridView.CurrentDataRow[threadsObject.FIELD_THREADID].ToString()), checkBoxShowDeleted.Checked);
            }  // if (currentDatagridView.CurrentDataRow != null)
          }  // if (currentDatagridView != null)
        }  // if (currentChildDatagridView != null)
        enableThreadButtons();
        if (currentChildDatagridView != null) {
          currentChildDatagridView.resizeGrid(this.Parent.Width, this.Parent.Height, this.Top + this.Height);
        }  // if (currentChildDatagridView != null)
 
        // Release cursor
        if (currentDatagridView != null) {
          currentDatagridView.SetCursor(Cursors.Default);
        }  // if (currentDatagridView != null)
        if (currentChildDatagridView != null) {
          currentChildDatagridView.SetCursor(Cursors.Default);
        }  // if (currentChildDatagridView != null)
      }  // if ((buttonShowVariegated.Visible) && (buttonShowVariegated.Enabled))
      threadsObject                             = null;
    }

    /// <summary>
    /// Opens an add dialog on a new row from the main grid's table. If the main grid is visible,
    /// the dialog adds a thread to the current brand. Otherwise it adds a colour to the thread
    /// selected in the main grid. Nothing changes unless the dialog returns OK.
    /// </summary>
    public override void buttonAdd_Click (Object sender, EventArgs e) {
      DataRow newrow;
      Threads threadsObject;
      CategoryItems categoryObject;
      string strcolor, delimitercolor;
      DataRow catrow;
      int origid;
      bool added;
      int id, threadid;
      Variegateds variegatedsObject;
      
      if (currentDatagridView != null) {
        newrow                                  = null;
        if (currentDatagridView != null) {
          if (currentDatagridView.dataTable != null) {
            newrow                              = currentDatagridView.dataTable.NewRow();
          }
        }
        if (currentDatagridView.Visible) {
          addEditItem                           = new ThreadAddEditItemView(newrow, "Add", mdiParent, currentModule);
        } else {
          addEditItem                           = new VariegatedThreadAddEditItemView(newrow, "Add", mdiParent, currentModule);
        }
        if (addEditItem.ShowDialog(this) == DialogResult.OK) {

          threadsObject                         = new Threads();
          categoryObject                        = new CategoryItems();

          if (categoryItemsDataTable == null) {
            categoryItemsDataTable              = categoryObject.Load();
          }
          delimitercolor                        = ",";
          // Builds the colour string from the dialog's values, separated by commas. For example,
          // red 10, green 20 and blue 30 give "10,20,30".
          strcolor                              = addEditItem.numericUpDownRed.Value.ToString() + delimitercolor + addEditItem.numericUpDownGreen.Value.ToString() + delimitercolor + addEditItem.numericUpDownBlue.Value.ToString();
          // The colour family is matched by the combo box text. When no category row is found,
          // origid stays 0.
          catrow                                = categoryObject.Find(categoryItemsDataTable, addEditItem.comboBoxColorFamily.Text);
          origid                                = 0;
          if (catrow != null) {
            origid                              = Convert.ToInt32(catrow[categoryObject.FIELD_CATEGORYITEMID].ToString());
          }
          added                                 = false;

          id                                    = 0;
          threadid                              = 0;

          if (currentDatagridView.Visible) {
            if (infoPanelController != null) {
              // The new thread goes under the current brand with id 0. Its real id is looked up
              // afterwards by brand and name, which is why it cannot be reused from the add call.
              // The grid lets go of its view while the thread comes in and is bound to it again
              // after: under Mono a grid bound to an empty view that gets a row ended in
              // IndexOutOfRange at the Select below.
              currentDatagridView.SetDataBinding(null, "");
              added                             = infoPanelController.Add(id, currentID, origid, addEditItem.textBoxName.Text, addEditItem.textBoxDisplayName.Text, Convert.ToInt32(addEditItem.numericUpDownRed.Value), Convert.ToInt32(addEditItem.numericUpDownGreen.Value), Convert.ToInt32(addEditItem.numericUpDownBlue.Value), addEditItem.checkBoxIsVariegated.Checked, strcolor);
              currentDatagridView.SetDataBinding(currentDatagridView.CurrentDataView, "");
              
              threadid                          = infoPanelController.GetThreadID(currentID, addEditItem.textBoxName.Text);
              // The inventory entry is made only after the thread was added, because it needs the
              // thread id looked up above. Its result replaces added, so if the inventory step
              // fails, the panel is not marked dirty.
              if (added) {
                if (addEditItem.checkBoxIsInInventory.Checked) {
                  added                         = infoPanelController.AddToInventory(currentID, threadid, addEditItem.textBoxAmount.Text, addEditItem.textBoxInventoryLocation.Text, addEditItem.textBoxNotes.Text);
                }
              }  // if (added)
             
            }  // if (infoPanelController != null)
            
            // On success, both this panel and the grid are flagged as having unsaved data, and the
            // module is told to update the other open charts of the same chart type. The last row
            // of the view is then selected and scrolled into view as the new thread.
            if (added) {
              IsDirty                           = true;
              currentDatagridView.IsDirty       = true;
              if (currentDatagridView.currentModule != null) {
                currentDatagridView.currentModule.UpdateUnsavedDataInOpenCharts(currentDatagridView.CurrentChartTypeID);
              }
              
              currentDatagridView.UnselectAllRows();
              if (currentDatagridView.CurrentDataView != null) {
                currentDatagridView.SetCurrentRow(currentDatagridView.CurrentDataView.Count - 1);
                currentDatagridView.Select(currentDatagridView.CurrentDataView.Count - 1);
                currentDatagridView.ScrollToRow(currentDatagridView.CurrentDataView.Count - 1);
              }
              currentDatagridView.EnableMenuItems(true);
              EnableEditButtons();
            }  // if (added)
          } else {

            // In colour mode, the parent is the thread selected in the main grid, with id 0 when
            // no row is current. The thread name and display name are left empty, and the
            // variegated flag is passed as false.
            variegatedsObject                   = new Variegateds();
            if (currentDatagridView.CurrentDataRow != null) {
              threadid                          = Convert.ToInt32(currentDatagridView.CurrentDataRow[threadsObject.FIELD_THREADID].ToString());
            }

            if (infoPanelController != null) {
              added                             = infoPanelController.Add(id, threadid, origid, "", "", Convert.ToInt32(addEditItem.numericUpDownRed.Value), Convert.ToInt32(addEditItem.numericUpDownGreen.Value), Convert.ToInt32(addEditItem.numericUpDownBlue.Value), false, strcolor);
              
            }  // if (infoPanelController != null)
            variegatedsObject                   = null;
            
            if (added) {
              IsDirty                           = true;
              currentDatagridView.IsDirty       = true;
              currentDatagridView.UnselectAllRows();
              if (currentDatagridView.CurrentDataView != null) {
                currentChildDatagridView.SetCurrentRow(currentChildDatagridView.CurrentDataView.Count - 1);
                currentChildDatagridView.Select(currentChildDatagridView.CurrentDataView.Count - 1);
                currentChildDatagridView.ScrollToRow(currentChildDatagridView.CurrentDataView.Count - 1);
              }
              currentChildDatagridView.EnableMenuItems(true);
              EnableEditButtons();
            }  // if (added)
          }  // if (currentDatagridView.Visible)
          threadsObject                         = null;
          categoryObject                        = null;
        }  // if (addEditItem.ShowDialog() == DialogResult.OK)
      }  // if (currentDatagridView != null)
      addEditItem                               = null;
    }  // buttonAdd_Click()

    /// <summary>
    /// Opens an edit dialog on the current row of the grid that is visible. For a thread, the
    /// changes are saved with Edit, and then the inventory is brought in line with the dialog's
    /// inventory check box. For a colour, only the colour entry is saved. Nothing changes unless
    /// the dialog returns OK.
    /// </summary>
    public override void buttonEdit_Click (Object sender, EventArgs e) {
      Threads threadsObject;
      CategoryItems categoryObject;
      string strcolor, delimitercolor;
      DataRow catrow;
      int origid;
      bool added;
      int id, threadid;
      Variegateds variegatedsObject;
      
      if (currentDatagridView != null) {
        if (currentDatagridView.Visible) {
          addEditItem                           = new ThreadAddEditItemView(currentDatagridView.CurrentDataRow, "Edit", mdiParent, currentModule);
        } else {
          if (currentChildDatagridView != null) {
            addEditItem                         = new VariegatedThreadAddEditItemView(currentChildDatagridView.CurrentDataRow, "Edit", mdiParent, currentModule);
          }
        }
        if (addEditItem.ShowDialog(this) == DialogResult.OK) {

          threadsObject                         = new Threads();
          categoryObject                        = new CategoryItems();

          if (categoryItemsDataTable == null) {
            categoryItemsDataTable              = categoryObject.Load();
          }
          
          delimitercolor                        = ",";
          // The colour string and the category lookup work as in buttonAdd_Click: "R,G,B" from the
          // dialog values, and origid 0 when the family text matches no category.
          strcolor                              = addEditItem.numericUpDownRed.Value.ToString() + delimitercolor + addEditItem.numericUpDownGreen.Value.ToString() + delimitercolor + addEditItem.numericUpDownBlue.Value.ToString();
          catrow                                = categoryObject.Find(categoryItemsDataTable, addEditItem.comboBoxColorFamily.Text);
          origid                                = 0;
          if (catrow != null) {
            origid                              = Convert.ToInt32(catrow[categoryObject.FIELD_CATEGORYITEMID].ToString());
          }
          added                                 = false;
          id                                    = 0;
          threadid                              = 0;
          // The thread id always comes from the main grid's current row, also in colour mode,
          // where it names the thread that owns the colour.
          if (currentDatagridView.CurrentDataRow != null) {
            threadid                            = Convert.ToInt32(currentDatagridView.CurrentDataRow[threadsObject.FIELD_THREADID].ToString());
          }
          if (currentDatagridView.Visible) {
            if (infoPanelController != null) {
              added                             = infoPanelController.Edit(id, threadid, currentID, origid, addEditItem.textBoxName.Text, addEditItem.textBoxDisplayName.Text, Convert.ToInt32(addEditItem.numericUpDownRed.Value), Convert.ToInt32(addEditItem.numericUpDownGreen.Value), Convert.ToInt32(addEditItem.numericUpDownBlue.Value), addEditItem.checkBoxIsVariegated.Checked, strcolor);

              // After a successful edit, an entry is added to inventory when the box is checked
              // and the thread's entry is removed when it is not. The result of that call decides
              // whether the change counts as added.
              if (added) {
                if (addEditItem.checkBoxIsInInventory.Checked) {
                  added                         = infoPanelController.AddToInventory(currentID, threadid, addEditItem.textBoxAmount.Text, addEditItem.textBoxInventoryLocation.Text, addEditItem.textBoxNotes.Text);
                } else {
                  added                         = infoPanelController.RemoveFromInventory(threadid);
                }
              }  // if (added)
            }  // if (infoPanelController != null)
          } else {
            variegatedsObject                   = new Variegateds();
            if (currentChildDatagridView.CurrentDataRow != null) {
              // In colour mode, the colour's own id comes from the child grid's current row. Edit
              // then gets a brand id of 0, empty names, and the variegated flag as true.
              id                                = Convert.ToInt32(currentChildDatagridView.CurrentDataRow[variegatedsObject.FIELD_COLORID].ToString());
            }
            if (infoPanelController != null) {
              added                             = infoPanelController.Edit(id, threadid, 0, origid, "", "", Convert.ToInt32(addEditItem.numericUpDownRed.Value), Convert.ToInt32(addEditItem.numericUpDownGreen.Value), Convert.ToInt32(addEditItem.numericUpDownBlue.Value), true, strcolor);
            }  // if (infoPanelController != null)
            variegatedsObject                   = null;
          }  // if (currentDatagridView.Visible)
          // On success, the information text and its layout are refreshed. The data is marked
          // dirty, and the other open charts are updated before the grid is redrawn and its menu
          // items are re-enabled.
          if (added) {
            
            SetChartInformationData();
            SetChartInformationDataBounds();

            IsDirty                             = true;
            currentDatagridView.IsDirty         = true;
            if (currentDatagridView.currentModule != null) {
              currentDatagridView.currentModule.UpdateUnsavedDataInOpenCharts(currentDatagridView.CurrentChartTypeID);
            }
            
            currentDatagridView.Refresh();
            currentDatagridView.EnableMenuItems();
            EnableEditButtons();
          }  // if (added)
          threadsObject                         = null;
          categoryObject                        = null;
        }  // if (addEditItem.ShowDialog() == DialogResult.OK)
      }  // if (currentDatagridView != null)
      addEditItem                               = null;
    }  // buttonEdit_Click()

    /// <summary>
    /// Adds or removes the current thread's inventory row directly in the inventory table of the
    /// grid's DataSet, then saves through InventoryThreads and refreshes the grid. It does nothing
    /// and returns false when isininventory is false. Otherwise the dialog's inventory check box
    /// picks add or remove.
    /// </summary>
    private bool updateInventory (bool isininventory) {
      bool added                                = false;
      Threads threadsObject                     = new Threads();

      if (isininventory) {
        InventoryThreads threadsInventoryObject = new InventoryThreads();

        if (currentDatagridView != null) {
          int manuid                            = 48;
          int threadid                          = 0;

          if (currentDatagridView != null) {
            threadid                            = Convert.ToInt32(currentDatagridView.CurrentDataRow[threadsObject.FIELD_THREADID].ToString());
          }
          int brandid                           = currentID;
          
          if (currentDatagridView.dataTable != null) {
            if (addEditItem.checkBoxIsInInventory.Checked) {
              added                             = threadsInventoryObject.Add(currentDatagridView.dataTable.DataSet.Tables[threadsInventoryObject.TABLE_NAME], manuid, brandid, threadid, addEditItem.textBoxAmount.Text, addEditItem.textBoxInventoryLocation.Text, addEditItem.textBoxNotes.Text);
            } else {
              added                             = threadsInventoryObject.RemoveByThread(currentDatagridView.dataTable.DataSet.Tables[threadsInventoryObject.TABLE_NAME], threadid);
            }  // if (addEditItem.checkBoxIsInInventory.Checked)
          }  // if (currentDatagridView.dataTable != null)
          threadsInventoryObject.Save();
          currentDatagridView.Refresh();

        }  // if (currentDatagridView != null)
        threadsInventoryObject                  = null;
      }  // if (isininventory)
      threadsObject                             = null;
      return added;
    }

        
    #endregion

    #region Public Methods for validating attributes / arrangements a control can have (sometimes with parameters to set bounds)

    /// <summary>
    /// Keeps the panel right below the toolbar. Sub-panels are laid out again only when the width
    /// changes, so a call with the same width does nothing after that first check. Buttons are laid
    /// out before filters because SetFiltersBounds places the filter panel one margin below
    /// panelButtons. The panel height then wraps the filter panel plus two margins. For example, a
    /// filter Top of 100, a height of 40 and a margin of 5 give 150.
    /// </summary>
    public override void ResizePanel (int chartWidth, int top) {
      // Resize Form
      if (parentToolBarPanel != null) {
        if (this.Top != parentToolBarPanel.Height) this.Top= parentToolBarPanel.Height;
      }
      if (this.Width != chartWidth) {
        this.Width                              = chartWidth;

        SetPictureBounds();
        SetChartInformationBounds();
        SetSwatchBounds();
        SetGroupColumnsBounds();
        SetButtonsBounds(0);
        SetFiltersBounds();

        this.Height                             = panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin + heightMargin;
        panelChartInformation.BringToFront();
        panelButtons.BringToFront();
      }
    }

    /// <summary>
    /// Runs the normal resize, then aligns the group columns with the given spacer position.
    /// </summary>
    public override void ResizePanel (int chartWidth, int top, int spacerLeft) {
      ResizePanel(chartWidth, top);
      SetGroupColumnsBounds(spacerLeft);
    }

    /// <summary>
    /// Sets the title text of the label, of this view and of its parent container to "Threads".
    /// This replaces the brand name that InitializeChartTitle may have set. It also empties the
    /// data text, sets an empty image and refreshes the status bar.
    /// </summary>
    public override void SetChartInformationDataBounds () {
      string labeltext                          = "";

      // set title of view
      labelChartTitle.Text                      = "Threads";
      this.Text                                 = "Threads";
      if (this.Parent != null) {
        this.Parent.Text                        = "Threads";
      }

      labelChartInformationData.Text            = labeltext;
      
      // Set image
      SetImage("");

      // Bring the following pieces to the front to make them visible in the form.
      labelChartTitle.BringToFront();
      labelChartInformationData.BringToFront();

      SetStatusBar();
    }

    public override void SetChartInformationData () {
    }

    /// <summary>
    /// The filter panel is placed one margin below the button panel and spans the width of the
    /// view. Each property is assigned only when it differs from its target value. The show-deleted
    /// box is right-aligned, and the combo box fills the space between the label and that box.
    /// </summary>
    public override void SetFiltersBounds () {
      int controlheight;

      // Now resize panelFilteringObjects
      if (panelFilteringObjects.Top                     != panelButtons.Top + panelButtons.Height + heightMargin)   panelFilteringObjects.Top        = panelButtons.Top + panelButtons.Height + heightMargin;
      if (panelFilteringObjects.Left                    != heightMargin)                panelFilteringObjects.Left                                      = heightMargin;
      if (panelFilteringObjects.Width                   != this.Width - panelFilteringObjects.Left - widthMargin) panelFilteringObjects.Width         = this.Width - panelFilteringObjects.Left - widthMargin;

      // checkBoxShowDeleted
      if (checkBoxShowDeleted.Left                      != panelFilteringObjects.Width - checkBoxShowDeleted.Width - widthMargin) checkBoxShowDeleted.Left = panelFilteringObjects.Width - checkBoxShowDeleted.Width - widthMargin;
      checkBoxShowDeleted.Visible                       = true;
      checkBoxShowDeleted.BringToFront();

      // labelComboBox
      if (labelComboBox.Top                             != heightMargin * 2)            labelComboBox.Top   = heightMargin * 2;
      if (labelComboBox.Left                            != heightMargin)                labelComboBox.Left  = heightMargin;
      labelComboBox.Visible                             = true;
      labelComboBox.BringToFront();

      // comboBox
      if (comboBox.Top                                  != heightMargin)                comboBox.Top        = heightMargin;
      if (comboBox.Left                                 != labelComboBox.Left + labelComboBox.Width + widthMargin) comboBox.Left           = labelComboBox.Left + labelComboBox.Width + widthMargin;
      if (comboBox.Width                                != checkBoxShowDeleted.Left - widthMargin - comboBox.Left) comboBox.Width           = checkBoxShowDeleted.Left - widthMargin - comboBox.Left;

      // The panel height wraps the height of its controls, with one margin above and one below.
      controlheight                                     = GetHeightOfPanelControls(panelFilteringObjects);

      if (panelFilteringObjects.Height                  != heightMargin + controlheight + heightMargin) panelFilteringObjects.Height = heightMargin + controlheight + heightMargin;
      panelFilteringObjects.BringToFront();
      panelFilteringObjects.Visible                     = true;
    }

    /// <summary>
    /// All three edit buttons are enabled with no checks on the current selection.
    /// </summary>
    public override void EnableEditButtons () {
      buttonAdd.Enabled                                 = true;
      buttonEdit.Enabled                                = true;
      buttonDelete.Enabled                              = true;
    }

    /// <summary>
    /// Builds the status text from the selected brand and the row count of the current view. For
    /// example, brand "Cotton" with 12 rows gives "Cotton - 12 Thread Sets". With no selection the
    /// text begins with " - ", and with no view only the brand name is shown.
    /// </summary>
    public override void SetStatusBar () {
      string statustext                                 = "";
      
      if (comboBox != null) {
        if (comboBox.SelectedItem != null) {
          statustext                                    = comboBox.SelectedItem.ToString();
        }
      }
      if (currentDatagridView != null) {
        if (currentDatagridView.CurrentDataView != null) {
          statustext                                    = statustext + " - " + currentDatagridView.CurrentDataView.Count + " Thread Sets";
        }
      }

      SetStatusBar(statustext);
    }
    #endregion
  }

  #endregion
}
