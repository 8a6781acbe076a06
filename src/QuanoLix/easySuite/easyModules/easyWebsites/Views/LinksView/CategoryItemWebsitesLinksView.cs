/*
 * Shows the websites linked to one category item as tiles sorted by name, and changes those links
 * in an in-memory table that Save hands to the category-item websites controller. ApplyFilter sets
 * the category item and whether deleted links show, then reloads with the recorded container size
 * if there is one. Each reload clears the tiles, builds one per visible row, lays them out,
 * refreshes the status bar and selects the first tile. Add and Delete call the controller and then
 * edit the table, so the tiles change before any refetch. SetHeaderInfo builds the print header
 * from the category item's record.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.LinksView
{
    /// <summary>
    /// Side panel listing the websites linked to one category item. Links are held in the shared
    /// dataTable, which is refetched only when it is null or has an empty TableName.
    /// </summary>
    public class CategoryItemWebsitesLinksView : ILinksView
    {
        private const string MODULENAME = "CategoryItemWebsitesLinksView.cs";

        #region PROPERTIES

        /// <summary>
        /// Display form of CurrentLinkPanel's Text, produced by FormatStringForDisplay; an empty
        /// string while CurrentLinkPanel is null. SetStatusBar puts this value in the status bar's
        /// child panel.
        /// </summary>
        public string CurrentAssociationName
        {
            get
            {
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

        public CategoryItemWebsitesLinksView(QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar,
                                            easyModule currentmodule)
        {
            InitializeComponent();

            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;

            // The implicit base constructor has already made a generic ILinksController. It is
            // replaced here before InitializeLinksView runs, so that method's InitializeDataTable,
            // font and program-directory calls go to the category-item websites controller.
            linksController =
                new QuanoLix.easySuite.easyModules.easyWebsites.Controllers.LinksController.CategoryItemWebsitesLinksController(suitestatusbar, currentmodule);

            InitializeLinksView();

            InitializeToolTip();
        }

        #endregion

        #region GENERAL METHODS

        /// <summary>
        /// Resets the controller's variables, docks the view and does the parameterless reload,
        /// which drops any cached table, so Load always refetches the links for CurrentParentID.
        /// </summary>
        public override void Load()
        {
            if (linksController != null)
            {
                linksController.InitializeVariables();
            }

            // The view stays docked right until resizeLinksView sets Dock to None and places it
            // itself.
            this.Dock = DockStyle.Right;

            Reload();
        }

        /// <summary>
        /// The parameterless reload always drops the cached table, so the websites are read again
        /// for CurrentParentID.
        /// </summary>
        public override void Reload()
        {
            bool clearDataTables = true;
            Reload(clearDataTables);
        }

        /// <summary>
        /// Steps run in this order: wait cursor, dispose the old tiles, optionally drop the table,
        /// rebuild, status bar, select the tile with TabIndex 1, normal cursor. With
        /// clearDataTables false the cached table is shown again, including rows added or flagged
        /// since the last fetch.
        /// </summary>
        public override void Reload(bool clearDataTables)
        {
            setCursor(Cursors.WaitCursor, "Loading websites ... ");
            ClearPanel();
            if (clearDataTables)
            {
                dataTable = null;
            }
            LoadWebsites();
            SetStatusBar();
            // After ClearPanel no tile is left, so CreatePanel numbers the new tiles 1, 2, 3 in
            // the order built, and index 1 is the first website by name. Selecting it also runs
            // setCurrentIDs, which moves CurrentID to that website's id. With no visible rows
            // nothing is selected.
            SelectPanelByIndex(1);
            setCursor(Cursors.Default, "");
        }

        /// <summary>
        /// Sized reload: it stores the container size, which makes later ApplyFilter calls take
        /// this path. It never drops the cached table itself; only ApplyFilter clears it first, and
        /// only on a changed id.
        /// </summary>
        public override void Reload(int width, int height)
        {
            setCursor(Cursors.WaitCursor, "Loading websites ... ");
            containerWidth = width;
            containerHeight = height;
            ClearPanel();
            LoadWebsites(width, height);
            SetStatusBar();
            SelectPanelByIndex(1);
            setCursor(Cursors.Default, "");
        }

        /// <summary>
        /// Unsized build: fills dataTable if needed, wraps it in a DataView sorted by website name,
        /// stacks one centred tile per visible row, then hands layout to resizeLinkPanels.
        /// </summary>
        public void LoadWebsites()
        {
            SystemUserDAO.Websites currDataWebsites = new SystemUserDAO.Websites();
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions formatCom = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonConvertFunctions convertCom = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonConvertFunctions();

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
                dataTable = currDataWebsites.LoadByCategoryItem(CurrentParentID);
            }
            RowFilter = "";
            Sort = currDataWebsites.FIELD_WEBSITENAME + " ASC";
            
            // DataViewRowState.CurrentRows leaves out rows whose RowState is Deleted. Rows only
            // flagged in a deleted column stay in the view and are dropped in the loop below.
            CurrentDataView = new DataView(dataTable, RowFilter, Sort, DataViewRowState.CurrentRows);

            // Tiles are first stacked in one column, each 2 px below the last and centred with a
            // 32 px allowance. In a 174 px wide view, a 126 px tile sits at x = (174 - 126 - 32) /
            // 2 = 8.
            int prevTop = 0;
            int panelVerticalMargin = 2;
            int panelWidthMargin = 32;
            if (CurrentDataView != null)
            {
                foreach (DataRowView r in CurrentDataView)
                {
                    DataRow drow = r.Row;

                    bool showRow = false;
                    // When deleted rows are hidden, a row is dropped if either the website or its
                    // category-item link is flagged as deleted.
                    if (showDeleted)
                    {
                        showRow = true;
                    }
                    else
                    {
                        bool isDeleted = convertCom.ConvertStringToBoolean(drow[currDataWebsites.FIELD_WEBSITEISDELETED].ToString());

                        if (!isDeleted)
                        {
                            isDeleted = convertCom.ConvertStringToBoolean(drow[currDataWebsites.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString());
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
                        // With no file name, GetImage uses the embedded image text, and when that
                        // is empty too, the module's default image.
                        string imageFileName = "";
                        string labelText = formatCom.FormatStringForDisplay(drow[currDataWebsites.FIELD_WEBSITENAME].ToString());

                        // The panel is keyed by the website ID, as in the sized overload: the info
                        // panel's Delete hands it on as the website to take out of the category item.
                        Panel panel = CreatePanel(Convert.ToInt32(drow[currDataWebsites.FIELD_WEBSITEID].ToString()), imageFileName, drow[currDataWebsites.FIELD_WEBSITEEMBEDDEDIMAGE].ToString(), labelText);

                        if (panel != null)
                        {
                            panel.Location = new Point((this.Width - panel.Width - panelWidthMargin) / 2, prevTop);
                            this.Controls.Add(panel);
                            panel.BringToFront();

                            prevTop = panel.Top + panel.Height + panelVerticalMargin;
                            // HorizontalScroll is switched on once the stack runs below the view's
                            // height and off while it fits; the last tile placed decides the final
                            // setting.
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

            // The stacked positions are only provisional: resizeLinkPanels moves the linkPanel_
            // tiles into rows across the view.
            resizeLinkPanels();

            currDataWebsites = null;
            formatCom = null;
            convertCom = null;
        }

        /// <summary>
        /// Sized variant used once the container size is known. Like LoadWebsites(), it hides a
        /// row whose website or category-item link is flagged deleted, and keys each panel by the
        /// website ID.
        /// </summary>
        public void LoadWebsites(int width, int height)
        {
            SystemUserDAO.Websites currDataWebsites = new SystemUserDAO.Websites();
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions formatCom = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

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
                dataTable = currDataWebsites.LoadByCategoryItem(CurrentParentID);
            }
            RowFilter = "";
            Sort = currDataWebsites.FIELD_WEBSITENAME + " ASC";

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
                        // Convert.ToBoolean accepts only "True" or "False", ignoring case. Any
                        // other text in the website's deleted column throws.
                        bool isDeleted = Convert.ToBoolean(drow[currDataWebsites.FIELD_WEBSITEISDELETED].ToString())
                            || new QuanoLix.easySuite.Controllers.CommonFunctions.CommonConvertFunctions().ConvertStringToBoolean(drow[currDataWebsites.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString());

                        // The || stops at a true website flag, so the link's own deleted column is
                        // converted only for websites not already flagged deleted.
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
                        string labelText = formatCom.FormatStringForDisplay(drow[currDataWebsites.FIELD_WEBSITENAME].ToString());

                        Panel panel = CreatePanel(Convert.ToInt32(drow[currDataWebsites.FIELD_WEBSITEID].ToString()), imageFileName, drow[currDataWebsites.FIELD_WEBSITEEMBEDDEDIMAGE].ToString(), labelText);

                        if (panel != null)
                        {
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

            // The width and height are only stored as the container size here; the tiles are
            // placed against this view's own Width.
            resizeLinkPanels(this.Controls, width, height);

            currDataWebsites = null;
            formatCom = null;
        }

        /// <summary>
        /// Places the view heightMargin (2 px) below top at the container's left edge and sizes it
        /// to leave 15 px on the right and 30 px below. A container of 800 x 600 with top 40 gives
        /// Location (0, 42) and Size (785, 530).
        /// </summary>
        public override void resizeLinksView(int containerWidth, int containerHeight, int top)
        {
            this.Dock = DockStyle.None;

            Point p = new Point(0, top + heightMargin);

            if (this.Location != p)
            {
                this.Location = p;
            }

            // this.Left is read after the Location change above, so it is the new left edge.
            Size s = new Size(containerWidth - 15 - this.Left,
                              containerHeight - top - 30);

            if (this.Size != s)
            {
                this.Size = s;
            }
            // Unlike the base version, the tiles are laid out again on every call. The size passed
            // on is recorded as the container size, so later ApplyFilter calls take the sized
            // reload.
            resizeLinkPanels(this.Controls, this.Size.Width, this.Size.Height);
        }

        /// <summary>
        /// Pushes CurrentAssociationName into the status bar's child panel; nothing happens without
        /// a status bar.
        /// </summary>
        public override void SetStatusBar()
        {
            // 1 for the current child panel
            string statusbarcurrchildpanelstring = CurrentAssociationName;

            if (suiteStatusBar != null)
            {
                suiteStatusBar.UpdateCurrentChildPanel(statusbarcurrchildpanelstring);
            }
        }

        #endregion

        #region FILTER METHODS

        /// <summary>
        /// The one-argument filter always hides deleted links.
        /// </summary>
        public override void ApplyFilter(int id)
        {
            bool showdeleted = false;
            ApplyFilter(id, showdeleted);
        }

        /// <summary>
        /// The table is dropped only when the category item changes. Re-filtering the same item,
        /// for example to show deleted links, keeps the rows added or flagged since the last fetch.
        /// </summary>
        public override void ApplyFilter(int id, bool showdeleted)
        {
            // clear out dataTable if the current ID has changed
            if (CurrentParentID != id)
            {
                dataTable = null;
            }

            CurrentParentID = id;
            // CurrentID briefly holds the category item id; the reload's tile selection replaces
            // it with the first tile's website id when any tile shows.
            CurrentID = id;
            showDeleted = showdeleted;

            // Both sizes must be non-zero, as recorded by resizeLinkPanels or Reload(width,
            // height). Until then the unsized reload runs and keeps the table.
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

        #region OPEN ADD EDIT ITEM

        /// <summary>
        /// Add (the Tools menu's Add Website on this chart) asks for the website to link to the
        /// category item shown, as the info panel's Add button does; the link is made only on OK.
        /// </summary>
        public override void OpenAddEditItem(string modeName)
        {
            addEditItem = new QuanoLix.easySuite.easyModules.easyWebsites.Views.AddEditItemView.CategoryItemWebsiteAddEditItemView(
                null, modeName, CurrentParentID, currentModule.mdiParent, currentModule);
            // The using block disposes the dialog once it closes; the field is then set to null so
            // it never holds a disposed dialog.
            using (addEditItem)
            {
                if (addEditItem.ShowDialog(this) == DialogResult.OK)
                {
                    // The link is written on Save.
                    if (Add(CurrentParentID, addEditItem.currentID))
                    {
                        SetIsDirtyFlags(true);
                    }
                }
            }
            addEditItem = null;
        }

        /// <summary>
        /// A website dropped on the chart is linked to the category item shown.
        /// </summary>
        public override void OpenAddEditItem(string modeName, int websiteID)
        {
            // Reached from linkView_DragDrop with the dragged id; the view is marked dirty only
            // when the controller added a link.
            if (Add(CurrentParentID, websiteID))
            {
                SetIsDirtyFlags(true);
            }
        }

        #endregion

        #region ADD - SAVE - DELETE METHODS

        /// <summary>
        /// Hands the whole in-memory table, with the rows Add appended and the flags Delete set, to
        /// the controller; returns false when there is no controller.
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
        /// The link is added through the controller and also copied into the in-memory table, so it
        /// shows before the next fetch. No copy is made when the controller added none (the website
        /// is on a live link there already, its tile shown).
        /// </summary>
        public override bool Add(int categoryItemID, int websiteID)
        {
            bool success = false;

            if (linksController != null)
            {
                success = linksController.Add(categoryItemID, websiteID);
            }
            
            SystemUserDAO.Websites data = new SystemUserDAO.Websites();

            // The website's own record supplies the copied columns. A row is added only when the
            // website is found and the controller succeeded.
            DataRow drow = data.Find(websiteID);

            if (drow != null && success)
            {
                if (dataTable != null)
                {
                    DataRow datarow = dataTable.NewRow();
                    datarow[data.FIELD_WEBSITEID] = websiteID;
                    datarow[data.FIELD_WEBSITENAME] = drow[data.FIELD_WEBSITENAME].ToString();
                    datarow[data.FIELD_WEBSITEURL] = drow[data.FIELD_WEBSITEURL].ToString();
                    datarow[data.FIELD_WEBSITEIMAGEFILENAME] = drow[data.FIELD_WEBSITEIMAGEFILENAME].ToString();
                    datarow[data.FIELD_WEBSITEDESCRIPTION] = drow[data.FIELD_WEBSITEDESCRIPTION].ToString();
                    datarow[data.FIELD_WEBSITERATINGID] = drow[data.FIELD_WEBSITERATINGID].ToString();
                    datarow[data.FIELD_WEBSITEEMBEDDEDIMAGE] = drow[data.FIELD_WEBSITEEMBEDDEDIMAGE].ToString();
                    // The row is flagged not deleted so the new tile passes the filter; the
                    // category-item link's deleted column is left unset on the new row.
                    datarow[data.FIELD_WEBSITEISDELETED] = false;

                    dataTable.Rows.Add(datarow);
                }
            }

            // Reload(false) keeps the table, so the appended row shows. When the table was null
            // nothing was appended, and the reload fetches a new one.
            bool clearDataTables = false;
            Reload(clearDataTables);

            data = null;

            return success;
        }

        public override bool Delete(int categoryItemID, int websiteID)
        {
            bool success = false;
            if (linksController != null)
            {
                success = linksController.Delete(categoryItemID, websiteID);
            }

            // The controller's delete is written by Save; until then the website's rows are hidden
            // here (one added back on the chart stands beside the one taken out before), and the
            // reload keeps the table.
            SystemUserDAO.Websites data = new SystemUserDAO.Websites();
            // Convert(..., 'System.Int32') makes the DataTable expression compare numbers whether
            // the id column holds text or integers. Every matching row is flagged, whatever the
            // controller returned.
            foreach (DataRow drow in dataTable.Select("Convert(" + data.FIELD_WEBSITEID + ", 'System.Int32') = " + websiteID))
            {
                drow[data.FIELD_WEBSITEISDELETED] = true;
            }
            Reload(false);

            return success;
        }

        /// <summary>
        /// The question names the selected tile's Text, the title it was built with; without a
        /// selection a generic question is used.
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
        /// Each of the seven rows starts as blank regular text in the module's default font; only
        /// the cells set below differ.
        /// </summary>
        public override void SetHeaderInfo()
        {
            // note -
            //   the string for the field value
            //   the string for the font name
            //   the string for the font size
            //   the string for the font style
            string d = "";
            // name is a tab character; two of them separate the Last Updated label from its date.
            string name = "\t";
            string underline = "_";
            char underchar = System.Convert.ToChar(underline);

            int iText = 0;
            int iFontName = 1;
            int iFontSize = 2;
            int iFontStyle = 3;

            string modulefontname = GetDefaultFontName();
            decimal modulefontsize = GetDefaultFontSize();

            pageHeaderRowsCount = 7;
            pageHeaderRows = new string[pageHeaderRowsCount, 4];

            for (int i = 0; i < pageHeaderRowsCount; i++)
            {
                pageHeaderRows[i, iText] = d;
                pageHeaderRows[i, iFontName] = modulefontname;
                pageHeaderRows[i, iFontSize] = System.Convert.ToString(modulefontsize);
                pageHeaderRows[i, iFontStyle] = System.Convert.ToString(FontStyle.Regular);
            }

            int i2 = 0;
            // Header sizes are the default size times 1.5 and 1.1. A default of 10 gives 15 for
            // the item name and 11 for the date row.
            string bigfontsize = System.Convert.ToString(modulefontsize * (decimal)largeMultiplier);
            string mediumfontsize = System.Convert.ToString(modulefontsize * (decimal)mediumMultiplier);

            SystemUserDAO.CategoryItems cQuery = new SystemUserDAO.CategoryItems();

            DataTable currDataTable = cQuery.Load(CurrentParentID);
            cQuery.currentDataTable = currDataTable;

            DataRow drow = null;
            // The first row loaded for CurrentParentID is used. When Load returns an empty table,
            // Find is tried on that same table; with no table at all, the header shows a blank
            // name and date.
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
                // A category item with only an image file gets that file loaded through GetImage
                // and encoded, so currentEmbeddedImage can hold image text even when only a file
                // name is stored.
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

            // Row layout: 0 blank, 1 the item name in large bold, 2 a line of 100 underscores, 3
            // blank, 4 Last Updated in medium size, 5 a line of 200 underscores, 6 blank. i2 ends
            // at 7, matching pageHeaderRowsCount.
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
