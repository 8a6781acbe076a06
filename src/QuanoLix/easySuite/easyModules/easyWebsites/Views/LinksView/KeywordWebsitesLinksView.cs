/*
 * Shows one tile per website linked to the keyword whose ID is CurrentParentID. The links are kept
 * in a cached DataTable that is edited in memory until Save. ApplyFilter sets the keyword and
 * discards the cache only when the ID changes. Reload then clears the panel, and LoadWebsites
 * refills the cache from the database when needed, sorts it by website name and stacks a tile for
 * each row not hidden as deleted. Add and Delete call the links controller first, change the
 * cached rows and reload with the cache kept, so unsaved edits stay visible; Save hands the whole
 * table to the controller.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.LinksView
{
    /// <summary>
    /// Side panel listing the websites linked to one keyword. It shares the layout and caching rules
    /// of the category-item view.
    /// </summary>
    public class KeywordWebsitesLinksView : ILinksView
    {
        private const string MODULENAME = "KeywordWebsitesLinksView.cs";

        #region PROPERTIES

        /// <summary>
        /// Returns the current link panel's text passed through FormatStringForDisplay, or an empty
        /// string when no link panel is current.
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

        public KeywordWebsitesLinksView(QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar,
                                  easyModule currentmodule)
        {
            InitializeComponent();

            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;

            // The controller is built from the same status bar and module as the view; Load, Save,
            // Add and Delete each check it for null before using it.
            linksController =
                new QuanoLix.easySuite.easyModules.easyWebsites.Controllers.LinksController.KeywordWebsitesLinksController(suitestatusbar, currentmodule);

            InitializeLinksView();

            InitializeToolTip();
        }

        #endregion

        #region GENERAL METHODS

        /// <summary>
        /// Resets the controller's variables, docks the view on the right, then reloads with the
        /// cached table discarded so the rows come fresh from the database.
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

        public override void Reload()
        {
            bool clearDataTables = true;
            Reload(clearDataTables);
        }

        /// <summary>
        /// Passing false keeps the links that Add put into dataTable, which are written only on
        /// Save.
        /// </summary>
        public override void Reload(bool clearDataTables)
        {
            // The wait cursor and status text stay up until the last step resets them to the
            // default cursor and an empty message.
            setCursor(Cursors.WaitCursor, "Loading websites ... ");
            ClearPanel();
            if (clearDataTables)
            {
                // A null table makes LoadWebsites query the database again; passing false skips
                // this, so in-memory Add and Delete edits survive.
                dataTable = null;
            }
            LoadWebsites();
            SetStatusBar();
            SelectPanelByIndex(1);
            setCursor(Cursors.Default, "");
        }

        /// <summary>
        /// Stores the size in containerWidth and containerHeight, which ApplyFilter checks later to
        /// choose this overload; this overload never nulls the cached table.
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

        public void LoadWebsites()
        {
            // Lays the tiles out for the view's own current size.
            int width = this.Width;
            int height = this.Height;
            LoadWebsites(width, height);
        }

        public void LoadWebsites(int width, int height)
        {
            SystemUserDAO.Websites currDataWebsites = new SystemUserDAO.Websites();
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions formatCom = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

            // The table is reloaded from the database when it is null or has an empty TableName. A
            // table that already has a name is reused as it stands, including rows added or
            // flagged by Add and Delete.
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
                dataTable = currDataWebsites.LoadByKeyword(CurrentParentID);
            }
            RowFilter = "";
            Sort = currDataWebsites.FIELD_WEBSITENAME + " ASC";

            // No row filter is applied and rows are ordered by website name ascending; CurrentRows
            // leaves out rows whose RowState is Deleted but keeps rows in the Added state, such as
            // those Add appends.
            CurrentDataView = new DataView(dataTable, RowFilter, Sort, DataViewRowState.CurrentRows);

            // Tiles stack from the top with 2 pixels between them and are centred less a 32-pixel
            // margin. In a 200-pixel-wide view a 150-pixel tile goes at x (200 - 150 - 32) / 2 =
            // 9, and a tile at top 0 that is 40 high puts the next one at top 42.
            int prevTop = 0;
            int panelVerticalMargin = 2;
            int panelWidthMargin = 32;
            if (CurrentDataView != null)
            {
                foreach (DataRowView r in CurrentDataView)
                {
                    DataRow drow = r.Row;

                    bool showRow = false;
                    // With showDeleted set by ApplyFilter, every row gets a tile, deleted ones
                    // included.
                    if (showDeleted)
                    {
                        showRow = true;
                    }
                    else
                    {
                        // The website's own deleted flag must hold "True" or "False", otherwise
                        // Convert.ToBoolean throws; a row whose keyword link is flagged deleted is
                        // hidden too.
                        bool isDeleted = Convert.ToBoolean(drow[currDataWebsites.FIELD_WEBSITEISDELETED].ToString())
                            || new QuanoLix.easySuite.Controllers.CommonFunctions.CommonConvertFunctions().ConvertStringToBoolean(drow[new SystemUserDAO.ModuleItemKeywords().FIELD_MODULEITEMKEYWORDISDELETED].ToString());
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

                        // Each panel is keyed by the website ID, which Delete later uses to find
                        // the row.
                        Panel panel = CreatePanel(Convert.ToInt32(drow[currDataWebsites.FIELD_WEBSITEID].ToString()), imageFileName, drow[currDataWebsites.FIELD_WEBSITEEMBEDDEDIMAGE].ToString(), labelText);

                        if (panel != null)
                        {
                            panel.Location = new Point((this.Width - panel.Width - panelWidthMargin) / 2, prevTop);
                            this.Controls.Add(panel);
                            panel.BringToFront();

                            // Re-evaluated after each tile, so the scroll setting ends up
                            // following the last tile's bottom edge measured against the view
                            // height.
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

            resizeLinkPanels(this.Controls, width, height);

            currDataWebsites = null;
            formatCom = null;
        }

        /// <summary>
        /// Undocks the view and places it at x 0, heightMargin below top; for an 800 by 600
        /// container with top 100 and Left 0 the size becomes 785 by 470. Location and Size are
        /// assigned only when they differ from the current values, while the tiles are resized
        /// every time.
        /// </summary>
        public override void resizeLinksView(int containerWidth, int containerHeight, int top)
        {
            this.Dock = DockStyle.None;

            Point p = new Point(0, top + heightMargin);

            if (this.Location != p)
            {
                this.Location = p;
            }

            Size s = new Size(containerWidth - 15 - this.Left,
                              containerHeight - top - 30);

            if (this.Size != s)
            {
                this.Size = s;
            }
            resizeLinkPanels(this.Controls, this.Size.Width, this.Size.Height);
        }

        /// <summary>
        /// Puts the formatted name of the current link panel in the status bar's child-panel slot;
        /// does nothing when no status bar was given.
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

        public override void ApplyFilter(int id)
        {
            // The one-argument form always hides deleted websites.
            bool showdeleted = false;
            ApplyFilter(id, showdeleted);
        }

        /// <summary>
        /// Refiltering on the same keyword keeps the cached table, so unsaved links survive, and
        /// CurrentID is set to the keyword ID as well. Reload(width, height) is used once both
        /// stored container sizes are nonzero, otherwise the view's own size.
        /// </summary>
        public override void ApplyFilter(int id, bool showdeleted)
        {
            // clear out dataTable if the current ID has changed
            if (CurrentParentID != id)
            {
                dataTable = null;
            }

            CurrentParentID = id;
            CurrentID = id;
            showDeleted = showdeleted;

            if (containerWidth != 0 && containerHeight != 0)
            {
                Reload(containerWidth, containerHeight);
            }
            else
            {
                Reload();
            }
        }

        #endregion

        #region OPEN ADD EDIT ITEM

        /// <summary>
        /// Add (the Tools menu's Add Website on this chart) asks for the website to link to the
        /// keyword shown, as the info panel's Add button does; the link is made only on OK.
        /// </summary>
        public override void OpenAddEditItem(string modeName)
        {
            // The dialog gets no item, the mode name, the keyword ID and the module's MDI parent;
            // the using block disposes it once ShowDialog returns, and the field is cleared
            // afterwards.
            addEditItem = new QuanoLix.easySuite.easyModules.easyWebsites.Views.AddEditItemView.KeywordWebsiteAddEditItemView(
                null, modeName, CurrentParentID, currentModule.mdiParent, currentModule);
            using (addEditItem)
            {
                if (addEditItem.ShowDialog(this) == DialogResult.OK)
                {
                    // The link is written on Save.
                    if (Add(CurrentParentID, addEditItem.currentID))
                    {
                        // The dialog's currentID is passed as the website ID, and the dirty flags
                        // are raised only when Add reports success.
                        SetIsDirtyFlags(true);
                    }
                }
            }
            addEditItem = null;
        }

        /// <summary>
        /// A website dropped on the chart is linked to the keyword shown.
        /// </summary>
        public override void OpenAddEditItem(string modeName, int websiteID)
        {
            // No dialog is shown here: the dropped website's ID goes straight to Add for the
            // current keyword, and the dirty flags are raised only on success.
            if (Add(CurrentParentID, websiteID))
            {
                SetIsDirtyFlags(true);
            }
        }

        #endregion

        #region ADD - SAVE - DELETE METHODS

        /// <summary>
        /// Returns false when there is no controller; otherwise returns whatever the controller's
        /// Save reports for the cached table.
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
        /// Only the ID, name, image and deleted flag are copied into the new row, and none when the
        /// controller added no link (the website is on a live link there already, its tile shown).
        /// The Reload below keeps the table, so the row copied shows.
        /// </summary>
        public override bool Add(int categoryItemID, int websiteID)
        {
            bool success = false;

            if (linksController != null)
            {
                success = linksController.Add(categoryItemID, websiteID);
            }
            
            // The website is looked up by ID to copy its name and image; a website that is not
            // found adds no row either, yet the reload below runs in every case.
            SystemUserDAO.Websites data = new SystemUserDAO.Websites();

            DataRow drow = data.Find(websiteID);

            if (drow != null && success)
            {
                if (dataTable != null)
                {
                    // Columns not set here keep the new row's default values.
                    DataRow datarow = dataTable.NewRow();
                    datarow[data.FIELD_WEBSITEID] = websiteID;
                    datarow[data.FIELD_WEBSITENAME] = drow[data.FIELD_WEBSITENAME].ToString();
                    datarow[data.FIELD_WEBSITEEMBEDDEDIMAGE] = drow[data.FIELD_WEBSITEEMBEDDEDIMAGE].ToString();
                    // Set to false so the tile passes the deleted check in LoadWebsites.
                    datarow[data.FIELD_WEBSITEISDELETED] = false;

                    dataTable.Rows.Add(datarow);
                }
            }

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
            
            // Marks the website's rows deleted in memory (one added back on the chart stands beside
            // the one taken out before), whatever the controller returned; the reload keeps the
            // table, so the website stays hidden until Save writes the controller's delete.
            SystemUserDAO.Websites data = new SystemUserDAO.Websites();

            // Convert makes the match numeric whatever the ID column's stored type. For website 42
            // the expression reads Convert(<ID column>, 'System.Int32') = 42, and every matching
            // row is flagged, not just the first.
            foreach (DataRow drow in dataTable.Select("Convert(" + data.FIELD_WEBSITEID + ", 'System.Int32') = " + websiteID))
            {
                drow[data.FIELD_WEBSITEISDELETED] = true;
            }

            Reload(false);

            data = null;

            return success;
        }

        /// <summary>
        /// Names the selected panel's raw text, unlike CurrentAssociationName, which formats it;
        /// falls back to a generic question when no panel is selected.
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
        /// Fills pageHeaderRows as a grid of pageHeaderRowsCount rows by four columns, indexed by
        /// the iText, iFontName, iFontSize and iFontStyle constants.
        /// </summary>
        public override void SetHeaderInfo()
        {
            // note -
            //   the string for the field value
            //   the string for the font name
            //   the string for the font size
            //   the string for the font style
            string local = "";
            string underline = "_";
            char underchar = System.Convert.ToChar(underline);
            
            int iText = 0;
            int iFontName = 1;
            int iFontSize = 2;
            int iFontStyle = 3;

            string modulefontname = "";
            decimal modulefontsize = 0;

            // Without a module or preferences, the font name stays empty and the size stays 0, so
            // the scaled sizes are 0 too.
            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    modulefontname = currentModule.systemPreference.DefaultFontName;
                    modulefontsize = System.Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
                }
            }

            pageHeaderRowsCount = 7;
            pageHeaderRows = new string[pageHeaderRowsCount, 4];

            // Every row starts blank in the module font at regular style; the steps below
            // overwrite only the cells they need.
            for (int i = 0; i < pageHeaderRowsCount; i++)
            {
                pageHeaderRows[i, iText] = local;
                pageHeaderRows[i, iFontName] = modulefontname;
                pageHeaderRows[i, iFontSize] = System.Convert.ToString(modulefontsize);
                pageHeaderRows[i, iFontStyle] = System.Convert.ToString(FontStyle.Regular);
            }

            int i2 = 0;
            // The title and keyword rows use the module size scaled by largeMultiplier and
            // mediumLargeMultiplier; a 10-point size with a multiplier of 1.5 gives 15.
            string bigfontsize = System.Convert.ToString(modulefontsize * (decimal)largeMultiplier);
            string mediumfontsize = System.Convert.ToString(modulefontsize * (decimal)mediumLargeMultiplier);
 
            SystemUserDAO.Keywords cQuery = new SystemUserDAO.Keywords();

            // The keyword's first loaded row is used; Find is tried only when Load returns an
            // empty table.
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
                categoryItemName = drow[cQuery.FIELD_KEYWORDNAME].ToString();
                lastUpdated = drow[cQuery.FIELD_KEYWORDLASTUPDATED].ToString();

                currentImageFileName = imageFileName;
                currentEmbeddedImage = embeddedImage;
            }

            // Seven rows are written in order: blank, bold large title, rule, bold medium keyword
            // line with CurrentParentDisplayName, blank, rule, blank. i2 ends at 7, so adding a
            // row needs pageHeaderRowsCount raised first.
            pageHeaderRows[i2, iText] = local;
            i2 += 1;
            pageHeaderRows[i2, iText] = "Websites By Keywords";
            pageHeaderRows[i2, iFontSize] = bigfontsize;
            pageHeaderRows[i2, iFontStyle] = System.Convert.ToString(FontStyle.Bold);
            i2 += 1;
            // PadRight on the single underscore yields a rule 150 underscores long.
            pageHeaderRows[i2, iText] = underline.PadRight(150, underchar);
            i2 += 1;
            pageHeaderRows[i2, iText] = "Keyword:  " + CurrentParentDisplayName;
            pageHeaderRows[i2, iFontSize] = mediumfontsize;
            pageHeaderRows[i2, iFontStyle] = System.Convert.ToString(FontStyle.Bold);
            i2 += 1;
            pageHeaderRows[i2, iText] = local;
            i2 += 1;
            pageHeaderRows[i2, iText] = underline.PadRight(150, underchar);
            i2 += 1;
            pageHeaderRows[i2, iText] = local;
            i2 += 1;
        }
    }
}
