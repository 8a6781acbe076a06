/*
 * Shows the embroidery designs linked to one category item as a vertical column of panels, one per
 * design, inside a scrollable links view. ApplyFilter sets the parent ID and whether deleted rows
 * show, then reloads. Every reload clears the panels, fills the designs table from the data layer
 * only when none is held, and builds panels from a name-sorted view of it. Add and Delete pass the
 * change to the links controller, then edit the held table to match and reload without clearing
 * it, so the display changes before Save hands the table to the controller. SetHeaderInfo builds
 * the seven page header rows from the category item's own record.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.LinksView
{
    /// <summary>
    /// Links view whose parent is a category item and whose child panels are designs; the table,
    /// view, sizes and flags it uses are shared by the load, filter and edit methods below.
    /// </summary>
    public class CategoryItemDesignsLinksView : ILinksView
    {
        private const string MODULENAME = "CategoryItemDesignsLinksView.cs";

        #region PROPERTIES

        public string CurrentAssociationName
        {
            get
            {
                // Stays empty when no link panel is current, so the status bar gets a blank rather
                // than a null.
                string value = "";
                if (CurrentLinkPanel != null)
                {
                    QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions com = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
                    value = com.FormatStringForDisplay(CurrentLinkPanel.Text);
                    com = null;
                }
                return value;
            }
        }

        #endregion

        #region PUBLIC CONSTRUCTORS

        public CategoryItemDesignsLinksView(QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar,
                                            easyModule currentmodule)
        {
            // Runs before the fields are set, and the controller is built before
            // InitializeLinksView and InitializeToolTip are called.
            InitializeComponent();

            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;

            // Gets the same status bar and module as this view.
            linksController =
                new QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.LinksController.CategoryItemDesignsLinksController(suitestatusbar, currentmodule);

            InitializeLinksView();

            InitializeToolTip();
        }

        #endregion

        #region GENERAL METHODS

        /// <summary>
        /// Resets the controller's variables, docks to the right, then calls Reload(), which drops
        /// the held table so the designs are read again for CurrentParentID.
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
        /// Parameterless reload always discards the held table; ApplyFilter, Add and Delete call
        /// Reload(false) instead to keep their local edits.
        /// </summary>
        public override void Reload()
        {
            bool clearDataTables = true;
            Reload(clearDataTables);
        }

        /// <summary>
        /// Shows the wait cursor and status text for the whole load and puts the default cursor
        /// back only at the end.
        /// </summary>
        public override void Reload(bool clearDataTables)
        {
            setCursor(Cursors.WaitCursor, "Loading designs ... ");
            ClearPanel();
            if (clearDataTables)
            {
                dataTable = null;
            }
            LoadDesigns();
            SetStatusBar();
            // The status bar is set before a panel is selected by index.
            SelectPanelByIndex(1);
            setCursor(Cursors.Default, "");
        }

        public override void Reload(int width, int height)
        {
            setCursor(Cursors.WaitCursor, "Loading designs ... ");
            containerWidth = width;
            containerHeight = height;
            ClearPanel();
            LoadDesigns(width, height);
            SetStatusBar();
            SelectPanelByIndex(1);
            setCursor(Cursors.Default, "");
        }

        /// <summary>
        /// Unsized loader: builds the panels, then resizes them with the parameterless
        /// resizeLinkPanels.
        /// </summary>
        public void LoadDesigns()
        {
            SystemUserDAO.Designs currDataDesigns = new SystemUserDAO.Designs();
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions formatCom = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonConvertFunctions convertCom = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonConvertFunctions();

            // A table counts as not loaded when it is null or its TableName is empty; only then is
            // it read again, so rows added or flagged locally survive a Reload(false).
            bool filldatatable = false;
            if (dataTable == null)
            {
                filldatatable = true;
            }
            else
            {
                if (dataTable.TableName == "")
                {
                    filldatatable = true;
                }
            }

            if (filldatatable)
            {
                dataTable = currDataDesigns.LoadByCategoryItem(CurrentParentID);
            }
            // No row filter is set, so hiding deleted designs happens in the loop below, not in
            // the view.
            RowFilter = "";
            Sort = currDataDesigns.FIELD_DESIGNNAME + " ASC";
            
            // CurrentRows leaves out rows whose RowState is Deleted; rows only flagged through the
            // deleted columns still come through and are judged in the loop.
            CurrentDataView = new DataView(dataTable, RowFilter, Sort, DataViewRowState.CurrentRows);

            // Panels are stacked from the top with a 2 pixel gap; the 32 pixel width margin is
            // taken off before centring.
            int prevTop = 0;
            int panelVerticalMargin = 2;
            int panelWidthMargin = 32;
            if (CurrentDataView != null)
            {
                foreach (DataRowView r in CurrentDataView)
                {
                    DataRow drow = r.Row;

                    // With showDeleted set every row is shown; otherwise a row is shown only when
                    // neither the design's deleted flag nor its category-item link flag is true.
                    bool showRow = false;
                    if (showDeleted)
                    {
                        showRow = true;
                    }
                    else
                    {
                        bool isDeleted = convertCom.ConvertStringToBoolean(drow[currDataDesigns.FIELD_DESIGNISDELETED].ToString());

                        if (!isDeleted)
                        {
                            isDeleted = convertCom.ConvertStringToBoolean(drow[currDataDesigns.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString());
                        }

                        if (!isDeleted)
                        {
                            showRow = true;
                        }
                        else
                        {
                            showRow = false;
                        }
                    }

                    if (showRow)
                    {
                        // The file name is passed empty, so only the embedded image column reaches
                        // CreatePanel.
                        string imageFileName = "";
                        string labelText = formatCom.FormatStringForDisplay(drow[currDataDesigns.FIELD_DESIGNNAME].ToString());

                        // The panel is keyed by the design ID, as in the sized overload: the info
                        // panel's Delete hands it on as the design to take out of the category item.
                        Panel panel = CreatePanel(Convert.ToInt32(drow[currDataDesigns.FIELD_DESIGNID].ToString()), imageFileName, drow[currDataDesigns.FIELD_DESIGNEMBEDDEDIMAGE].ToString(), labelText);

                        if (panel != null)
                        {
                            // Centres the panel across the view's width: a 300 pixel view and a
                            // 200 pixel panel give x = (300 - 200 - 32) / 2 = 34.
                            panel.Location = new Point((this.Width - panel.Width - panelWidthMargin) / 2, prevTop);
                            this.Controls.Add(panel);
                            panel.BringToFront();

                            // The next panel starts 2 pixels below this one: a panel at top 0 with
                            // height 80 puts the next at 82.
                            prevTop = panel.Top + panel.Height + panelVerticalMargin;
                            if (this.Height < prevTop)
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

            // Panels are resized only once all of them have been added.
            resizeLinkPanels();

            currDataDesigns = null;
            formatCom = null;
            convertCom = null;
        }

        /// <summary>
        /// Sized variant used once the container size is known.
        /// </summary>
        public void LoadDesigns(int width, int height)
        {
            // Sized loader: same table fill, sort and show rules as LoadDesigns(), but the panels
            // are resized to the size given rather than with the parameterless resize.
            SystemUserDAO.Designs currDataDesigns = new SystemUserDAO.Designs();
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions formatCom = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

            // Same reuse rule as the unsized loader: read again only when the table is null or has
            // an empty TableName.
            bool filldatatable = false;
            if (dataTable == null)
            {
                filldatatable = true;
            }
            else
            {
                if (dataTable.TableName == "")
                {
                    filldatatable = true;
                }
            }

            if (filldatatable)
            {
                dataTable = currDataDesigns.LoadByCategoryItem(CurrentParentID);
            }
            RowFilter = "";
            Sort = currDataDesigns.FIELD_DESIGNNAME + " ASC";

            // ApplyFilter clears the table itself before this path when the parent ID changes,
            // since this overload never drops the table.
            CurrentDataView = new DataView(dataTable, RowFilter, Sort, DataViewRowState.CurrentRows);

            int prevTop = 0;
            int panelVerticalMargin = 2;
            int panelWidthMargin = 32;
            if (CurrentDataView != null)
            {
                foreach (DataRowView r in CurrentDataView)
                {
                    DataRow drow = r.Row;

                    bool showRow = false;
                    if (showDeleted)
                    {
                        showRow = true;
                    }
                    else
                    {
                        bool isDeleted = Convert.ToBoolean(drow[currDataDesigns.FIELD_DESIGNISDELETED].ToString());

                        if (!isDeleted)
                        {
                            // The category-item link's flag counts too, as in LoadDesigns(); a
                            // link added on this chart has none yet.
                            isDeleted = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonConvertFunctions().ConvertStringToBoolean(drow[currDataDesigns.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString());
                        }

                        if (!isDeleted)
                        {
                            showRow = true;
                        }
                        else
                        {
                            showRow = false;
                        }
                    }

                    if (showRow)
                    {
                        string imageFileName = "";
                        string labelText = formatCom.FormatStringForDisplay(drow[currDataDesigns.FIELD_DESIGNNAME].ToString());

                        // As in the unsized loader, the panel is keyed by the design ID and gets
                        // only the embedded image.
                        Panel panel = CreatePanel(Convert.ToInt32(drow[currDataDesigns.FIELD_DESIGNID].ToString()), imageFileName, drow[currDataDesigns.FIELD_DESIGNEMBEDDEDIMAGE].ToString(), labelText);

                        if (panel != null)
                        {
                            // Same centring and stacking arithmetic as LoadDesigns().
                            panel.Location = new Point((this.Width - panel.Width - panelWidthMargin) / 2, prevTop);
                            this.Controls.Add(panel);
                            panel.BringToFront();

                            prevTop = panel.Top + panel.Height + panelVerticalMargin;
                            if (this.Height < prevTop)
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

            // Sizes the panels to the width and height passed to Reload(width, height).
            resizeLinkPanels(this.Controls, width, height);

            currDataDesigns = null;
            formatCom = null;
        }

        /// <summary>
        /// Undocks the view and places it under the given top, filling the container minus fixed
        /// margins.
        /// </summary>
        public override void resizeLinksView(int containerWidth, int containerHeight, int top)
        {
            this.Dock = DockStyle.None;

            // The x position is always 0, so Left is 0 when the size below is worked out; the y
            // position is top plus heightMargin.
            Point p = new Point(0, top + heightMargin);

            if (this.Location != p)
            {
                this.Location = p;
            }

            // Leaves 15 pixels on the right and 30 below: a container of 800 by 600 with top 50
            // gives 785 by 520.
            Size s = new Size(containerWidth - 15 - this.Left,
                              containerHeight - top - 30);

            // Location and Size are assigned only when they differ from the current values.
            if (this.Size != s)
            {
                this.Size = s;
            }
            // Panels are resized to the new size after every call, even when the view's size did
            // not change.
            resizeLinkPanels(this.Controls, this.Size.Width, this.Size.Height);
        }

        public override void SetStatusBar()
        {
            // 1 for the current child panel
            string statusbarcurrchildpanelstring = CurrentAssociationName;

            // Without a status bar nothing is shown.
            if (suiteStatusBar != null)
            {
                suiteStatusBar.UpdateCurrentChildPanel(statusbarcurrchildpanelstring);
            }
        }

        #endregion

        #region FILTER METHODS

        /// <summary>
        /// Filtering without a flag hides deleted designs and deleted links.
        /// </summary>
        public override void ApplyFilter(int id)
        {
            bool showdeleted = false;
            ApplyFilter(id, showdeleted);
        }

        /// <summary>
        /// Dropping the table only on a change of parent lets a re-filter of the same item keep
        /// local edits.
        /// </summary>
        public override void ApplyFilter(int id, bool showdeleted)
        {
            // clear out dataTable if the current ID has changed
            if (CurrentParentID != id)
            {
                dataTable = null;
            }

            // The parent and current ID are both set to the category item ID.
            CurrentParentID = id;
            CurrentID = id;
            showDeleted = showdeleted;

            // Once a size has come through Reload(width, height) the sized path is taken; before
            // that the unsized path runs with the table kept.
            if (containerWidth != 0 && containerHeight != 0)
            {
                Reload(containerWidth, containerHeight);
            }
            else
            {
                bool clearDataTables = false;
                Reload(clearDataTables);
            }
        }

        #endregion

        #region ADD - SAVE - DELETE METHODS

        /// <summary>
        /// Returns false without a controller; otherwise returns whatever the controller's Save
        /// gives for the held table.
        /// </summary>
        public override bool Save()
        {
            bool success = false;
            if (linksController != null)
            {
                success = linksController.Save(dataTable);
            }
            return success;
        }

        /// <summary>
        /// The controller gets the new link first; the held table is then given a matching row so
        /// the panel shows before any save.
        /// </summary>
        public override bool Add(int categoryItemID, int embroideryDesignID)
        {
            bool success = false;

            if (linksController != null)
            {
                success = linksController.Add(categoryItemID, embroideryDesignID);
            }
            
            SystemUserDAO.Designs data = new SystemUserDAO.Designs();

            // The design's fields are copied from its own record; with no record found, or no
            // table held, nothing is added locally.
            DataRow drow = data.Find(embroideryDesignID);

            if (drow != null)
            {
                if (dataTable != null)
                {
                    DataRow datarow = dataTable.NewRow();
                    datarow[data.FIELD_DESIGNID] = embroideryDesignID;
                    datarow[data.FIELD_DESIGNNAME] = drow[data.FIELD_DESIGNNAME].ToString();
                    datarow[data.FIELD_DESIGNFILELOCATION] = drow[data.FIELD_DESIGNFILELOCATION].ToString();
                    datarow[data.FIELD_DESIGNSTITCHCOUNT] = drow[data.FIELD_DESIGNSTITCHCOUNT].ToString();
                    datarow[data.FIELD_DESIGNDESIGNSIZE_WIDTH] = drow[data.FIELD_DESIGNDESIGNSIZE_WIDTH].ToString();
                    datarow[data.FIELD_DESIGNDESIGNSIZE_HEIGHT] = drow[data.FIELD_DESIGNDESIGNSIZE_HEIGHT].ToString();
                    datarow[data.FIELD_DESIGNDESIGNSIZE_MEASUREMENT] = drow[data.FIELD_DESIGNDESIGNSIZE_MEASUREMENT].ToString();
                    datarow[data.FIELD_DESIGNDESIGNEDBY] = drow[data.FIELD_DESIGNDESIGNEDBY].ToString();
                    datarow[data.FIELD_DESIGNCOMPANYNAME] = drow[data.FIELD_DESIGNCOMPANYNAME].ToString();
                    datarow[data.FIELD_DESIGNDESCRIPTION] = drow[data.FIELD_DESIGNDESCRIPTION].ToString();
                    datarow[data.FIELD_DESIGNRATINGID] = drow[data.FIELD_DESIGNRATINGID].ToString();
                    datarow[data.FIELD_DESIGNEMBEDDEDIMAGE] = drow[data.FIELD_DESIGNEMBEDDEDIMAGE].ToString();
                    // A new link starts with its design not deleted; its link deleted column is
                    // left unset.
                    datarow[data.FIELD_DESIGNISDELETED] = false;

                    // Left unchanged for the designs' save: the chart edits no design field.
                    dataTable.Rows.Add(datarow);
                    datarow.AcceptChanges();
                }
            }

            // Keeps the table so the new row survives; when no table was held, the reload reads
            // one from the data layer.
            bool clearDataTables = false;
            Reload(clearDataTables);

            data = null;

            return success;
        }

        /// <summary>
        /// The controller is told first; the held table is then changed so the panel goes away at
        /// once.
        /// </summary>
        public override bool Delete(int categoryItemID, int embroideryDesignID)
        {
            bool success = false;
            if (linksController != null)
            {
                success = linksController.Delete(categoryItemID, embroideryDesignID);
            }

            // The controller's delete is written by Save; until then the design's link is flagged
            // here, its row left unchanged for the designs' save, and the reload keeps the table.
            SystemUserDAO.Designs data = new SystemUserDAO.Designs();
            // Selects every row of the held table for that design ID.
            foreach (DataRow drow in dataTable.Select(data.FIELD_DESIGNID + " = " + embroideryDesignID))
            {
                drow[data.FIELD_MODULEITEMCATEGORYITEMISDELETED] = true;
                drow.AcceptChanges();
            }
            // With showDeleted off the flagged design is no longer shown; with it on it stays.
            Reload(false);

            return success;
        }

        /// <summary>
        /// Uses the selected panel's raw text, not the formatted name used for the status bar, and
        /// falls back to a general question when none is selected.
        /// </summary>
        public override string GetDeleteMessage()
        {
            string msg = "Are you sure you want to delete this link?";
            if (currentSelectedLinkPanel != null)
            {
                msg = "Are you sure you want to delete the " + currentSelectedLinkPanel.Text +
                      " link?";
            }

            return msg;
        }
        
        #endregion

        /// <summary>
        /// Fills pageHeaderRows with seven rows of text, font name, size and style, all set to the
        /// module's font first and then overridden where needed.
        /// </summary>
        public override void SetHeaderInfo()
        {
            // note -
            //   the string for the field value
            //   the string for the font name
            //   the string for the font size
            //   the string for the font style
            string d = "";
            // A tab character, used twice to space the last updated value from its label.
            string name = "\t";
            string underline = "_";
            // The single underscore is also the pad character for the rule lines below.
            char underchar = System.Convert.ToChar(underline);

            int iText = 0;
            int iFontName = 1;
            int iFontSize = 2;
            int iFontStyle = 3;

            string modulefontname = GetDefaultFontName();
            decimal modulefontsize = GetDefaultFontSize();

            // The count is fixed at seven, matching the seven rows written below.
            pageHeaderRowsCount = 7;
            pageHeaderRows = new string[pageHeaderRowsCount, 4];

            // Every row starts as empty text in the module font, size and regular style.
            for (int i = 0; i < pageHeaderRowsCount; i++)
            {
                pageHeaderRows[i, iText] = d;
                pageHeaderRows[i, iFontName] = modulefontname;
                pageHeaderRows[i, iFontSize] = System.Convert.ToString(modulefontsize);
                pageHeaderRows[i, iFontStyle] = System.Convert.ToString(FontStyle.Regular);
            }

            int i2 = 0;
            // Sizes for the title and the last updated line are the module size times
            // largeMultiplier and mediumMultiplier.
            string bigfontsize = System.Convert.ToString(modulefontsize * (decimal)largeMultiplier);
            string mediumfontsize = System.Convert.ToString(modulefontsize * (decimal)mediumMultiplier);

            SystemUserDAO.CategoryItems cQuery = new SystemUserDAO.CategoryItems();

            // When the load returns no rows, Find is tried on the same table; with no table or no
            // record the header uses empty strings.
            DataTable currDataTable = cQuery.Load(CurrentParentID);
            cQuery.currentDataTable = currDataTable;

            DataRow drow = null;
            if (currDataTable != null)
            {
                if (currDataTable.Rows.Count > 0)
                {
                    drow = currDataTable.Rows[0];
                }
                else
                {
                    drow = cQuery.Find(currDataTable, CurrentParentID);
                }
            }

            string categoryItemName = "";
            string associationName = "";
            string lastUpdated = "";

            string imageFileName = "";
            string embeddedImage = "";
            if (drow != null)
            {
                categoryItemName = drow[cQuery.FIELD_CATEGORYITEMNAME].ToString();
                lastUpdated = drow[cQuery.FIELD_CATEGORYITEMLASTUPDATED].ToString();
                imageFileName = drow[cQuery.FIELD_CATEGORYITEMIMAGEFILENAME].ToString();
                embeddedImage = drow[cQuery.FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString();
                // An embedded image missing from the record is made from the image file when a
                // file name exists; the results are kept as the current image file name and
                // embedded image.
                if (string.IsNullOrEmpty(embeddedImage))
                {
                    if (!string.IsNullOrEmpty(imageFileName))
                    {
                        Image img = GetImage(imageFileName, embeddedImage);
                        embeddedImage = getEmbeddedImage(img);
                    }
                }

                currentImageFileName = imageFileName;
                currentEmbeddedImage = embeddedImage;
            }

            // Row 0 is blank, row 1 is the item name in bold at the large size, and row 2 is a
            // rule of 100 underscores.
            pageHeaderRows[i2, iText] = d;
            i2 += 1;
            pageHeaderRows[i2, iText] = categoryItemName;
            pageHeaderRows[i2, iFontSize] = bigfontsize;
            pageHeaderRows[i2, iFontStyle] = System.Convert.ToString(FontStyle.Bold);
            i2 += 1;
            pageHeaderRows[i2, iText] = underline.PadRight(100, underchar);
            i2 += 1;
            pageHeaderRows[i2, iText] = d;
            i2 += 1;
            // Row 4 shows the last updated value, two tabs after its label, at the medium size;
            // row 5 is a rule of 200 underscores and rows 3 and 6 are blank.
            pageHeaderRows[i2, iText] = "Last Updated:" + name + name + lastUpdated;
            pageHeaderRows[i2, iFontSize] = mediumfontsize;
            i2 += 1;
            pageHeaderRows[i2, iText] = underline.PadRight(200, underchar);
            i2 += 1;
            pageHeaderRows[i2, iText] = d;
            i2 += 1;

            cQuery = null;
        }
    }
}
