/*
 * Shows the designs linked to one keyword as a vertical stack of panels and keeps a cached
 * DataTable of those links in step with edits. ApplyFilter sets the keyword ID and drops the cache
 * when the ID changes. Reload then clears the panels, and LoadDesigns fetches by keyword when the
 * cache is null or unnamed, builds one panel per visible row and sizes them, while the status bar
 * shows the selected panel's text. Add and Delete pass each change to the controller and mirror it
 * in the cached table, which Save hands to the controller and accepts on success. While the table
 * holds unaccepted changes, Add and Delete keep it rather than fetch it again.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.LinksView
{
    /// <summary>
    /// Side panel listing the designs linked to one keyword. It shares the layout and caching rules
    /// of the category-item view.
    /// </summary>
    public class KeywordDesignsLinksView : ILinksView
    {
        private const string MODULENAME = "KeywordDesignsLinksView.cs";

        #region PROPERTIES

        /// <summary>
        /// Returns the selected link panel's text formatted for display, or an empty string when no
        /// panel is current; SetStatusBar passes this value on as it is.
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

        /// <summary>
        /// The controller is built from the same status bar and module handed to the view, and it
        /// exists before InitializeLinksView and InitializeToolTip run.
        /// </summary>
        public KeywordDesignsLinksView(QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar,
                                  easyModule currentmodule)
        {
            InitializeComponent();

            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;

            linksController =
                new QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.LinksController.KeywordDesignsLinksController(suitestatusbar, currentmodule);

            InitializeLinksView();

            InitializeToolTip();
        }

        #endregion

        #region GENERAL METHODS

        /// <summary>
        /// Resets the controller's variables before the first Reload. Docking right holds only
        /// until resizeLinksView sets Dock to None and places the view itself.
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
        /// Keeps the cached table, so a row added by Add or flagged by Delete shows as it stands;
        /// ApplyFilter drops the table for another keyword.
        /// </summary>
        public override void Reload()
        {
            // The panels are cleared first, so each reload rebuilds the whole stack from the
            // cached table.
            setCursor(Cursors.WaitCursor, "Loading designs ... ");
            ClearPanel();
            LoadDesigns();
            SetStatusBar();
            // Selection goes to index 1 after each load, whatever the number of panels.
            SelectPanelByIndex(1);
            setCursor(Cursors.Default, "");
        }

        /// <summary>
        /// Records the size, so later ApplyFilter calls take this sized path. Like the
        /// parameterless Reload, it keeps the cached table.
        /// </summary>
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
        /// Uses the view's current size when no container size is known.
        /// </summary>
        public void LoadDesigns()
        {
            int width = this.Width;
            int height = this.Height;
            LoadDesigns(width, height);
        }

        /// <summary>
        /// Panels are placed using the view's own Width and Height. The width and height passed in
        /// reach only resizeLinkPanels at the end.
        /// </summary>
        public void LoadDesigns(int width, int height)
        {
            SystemUserDAO.Designs currDataDesigns = new SystemUserDAO.Designs();
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions formatCom = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

            bool filldatatable = false;
            if (dataTable == null)
            {
                filldatatable = true;
            }
            else
            {
                // An unnamed table counts as not loaded, so it is fetched again by keyword for
                // CurrentParentID.
                if (dataTable.TableName == "")
                {
                    filldatatable = true;
                }
            }

            if (filldatatable)
            {
                dataTable = currDataDesigns.LoadByKeyword(CurrentParentID);
            }
            RowFilter = "";
            Sort = currDataDesigns.FIELD_DESIGNNAME + " ASC";

            // The view sorts by design name, ascending, with no row filter. CurrentRows leaves out
            // rows removed from the table, but rows flagged as deleted still pass and are sifted
            // below according to showDeleted.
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
                        // The design's own deleted flag and its keyword link's. Each must hold
                        // "True" or "False", otherwise Convert.ToBoolean throws.
                        bool isDeleted = Convert.ToBoolean(drow[currDataDesigns.FIELD_DESIGNISDELETED].ToString())
                            || Convert.ToBoolean(drow[currDataDesigns.FIELD_MODULEITEMKEYWORDISDELETED].ToString());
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

                        // Each panel is keyed by the design ID, which Delete later uses to find
                        // the row.
                        Panel panel = CreatePanel(Convert.ToInt32(drow[currDataDesigns.FIELD_DESIGNID].ToString()), imageFileName, drow[currDataDesigns.FIELD_DESIGNEMBEDDEDIMAGE].ToString(), labelText);

                        if (panel != null)
                        {
                            // Centres the panel in the width less 32 pixels. A 250 pixel view and
                            // a 180 pixel panel give a left edge of (250 - 180 - 32) / 2 = 19.
                            panel.Location = new Point((this.Width - panel.Width - panelWidthMargin) / 2, prevTop);
                            this.Controls.Add(panel);
                            panel.BringToFront();

                            // Each next panel starts 2 pixels below the last, so 50 pixel panels
                            // land at tops 0, 52 and 104. The flag is set after every panel, so
                            // the last panel placed decides whether horizontal scrolling stays
                            // enabled.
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

            currDataDesigns = null;
            formatCom = null;
        }

        /// <summary>
        /// Places the view at x 0, heightMargin below top, and sizes it to the container less 15
        /// pixels on the right and 30 at the bottom. A 1024x768 container with top 40 and Left 0
        /// gives 1009x698. The child panels are then resized to that size.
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
        /// Sends the current association name to the suite status bar's child panel; it is empty
        /// when no panel is selected. Nothing is sent when there is no status bar.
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
        /// A filter change without a flag hides deleted designs.
        /// </summary>
        public override void ApplyFilter(int id)
        {
            bool showdeleted = false;
            ApplyFilter(id, showdeleted);
        }

        /// <summary>
        /// Order matters: the parent ID and showDeleted are set before the reload because
        /// LoadDesigns reads both. Picking the same keyword again keeps the cached table, including
        /// rows added or flagged but not yet saved.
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

            // Zero width or height means no container size has been recorded yet.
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

        #region ADD - SAVE - DELETE METHODS

        /// <summary>
        /// The whole cached table, with its added and flagged rows, goes to the controller. A false
        /// result or a missing controller leaves the changes pending, so later Add and Delete calls
        /// keep building on the same table.
        /// </summary>
        public override bool Save()
        {
            bool success = false;
            if (linksController != null)
            {
                success = linksController.Save(dataTable);
            }
            if (success)
            {
                // Saved: Add and Delete read the designs anew from here on.
                dataTable.AcceptChanges();
            }
            return success;
        }

        /// <summary>
        /// Only the ID, name, image and deleted flags are copied into the new row, which the Reload
        /// below shows.
        /// </summary>
        public override bool Add(int categoryItemID, int embroideryDesignID)
        {
            // The controller's result is what gets returned, but the in-memory row is added
            // whatever that result is.
            bool success = false;

            if (linksController != null)
            {
                success = linksController.Add(categoryItemID, embroideryDesignID);
            }
            
            SystemUserDAO.Designs data = new SystemUserDAO.Designs();
            // The designs are read anew while none is added or flagged here unsaved, as the
            // controller reads its links, so what a design's form stored since shows.
            if (dataTable == null || dataTable.GetChanges() == null)
            {
                dataTable = new SystemUserDAO.Designs().LoadByKeyword(CurrentParentID);
            }

            // If the design is not found, nothing is added, but the list is still reloaded.
            DataRow drow = data.Find(embroideryDesignID);

            if (drow != null)
            {
                if (dataTable != null)
                {
                    DataRow datarow = dataTable.NewRow();
                    datarow[data.FIELD_DESIGNID] = embroideryDesignID;
                    datarow[data.FIELD_DESIGNNAME] = drow[data.FIELD_DESIGNNAME].ToString();
                    datarow[data.FIELD_DESIGNEMBEDDEDIMAGE] = drow[data.FIELD_DESIGNEMBEDDEDIMAGE].ToString();
                    datarow[data.FIELD_DESIGNISDELETED] = false;
                    datarow[data.FIELD_MODULEITEMKEYWORDISDELETED] = false;

                    // The row is left in the Added state, so GetChanges is non-null and the next
                    // Add or Delete keeps this table until Save accepts it.
                    dataTable.Rows.Add(datarow);
                }
            }

            Reload();

            data = null;

            return success;
        }

        public override bool Delete(int categoryItemID, int embroideryDesignID)
        {
            // The controller's result is returned unchanged.
            bool success = false;
            if (linksController != null)
            {
                success = linksController.Delete(categoryItemID, embroideryDesignID);
            }
            
            // Marks the row deleted in memory, whatever the controller returned, so the Reload that
            // follows, which keeps the table, no longer shows it.
            SystemUserDAO.Designs data = new SystemUserDAO.Designs();
            if (dataTable == null || dataTable.GetChanges() == null)
            {
                dataTable = new SystemUserDAO.Designs().LoadByKeyword(CurrentParentID);
            }
            // The row is looked up in the cached table by design ID. If none matches, only the
            // reload runs.
            DataRow drow = data.Find(dataTable, embroideryDesignID);

            if (drow != null)
            {
                // Only the design's own deleted flag is set, and the change is not accepted, so
                // the table now counts as having pending changes. With showDeleted on, the row is
                // still shown.
                drow[data.FIELD_DESIGNISDELETED] = true;
            }

            Reload();

            data = null;

            return success;
        }

        /// <summary>
        /// Uses the selected panel's raw text, not its display-formatted name. With no panel
        /// selected, it falls back to the generic question.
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
        /// The font name and size come from module preferences. Without them the size is 0, and
        /// every size cell, including the scaled ones, stays "0".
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

            // The font settings are reached only through currentModule. A missing module or
            // preference leaves an empty font name as well as size 0.
            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    modulefontname = currentModule.systemPreference.DefaultFontName;
                    modulefontsize = System.Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
                }
            }

            // Seven rows of four cells each: text, font name, font size and font style. Each row
            // starts blank, in the module font at regular style, and only the cells set below
            // change.
            pageHeaderRowsCount = 7;
            pageHeaderRows = new string[pageHeaderRowsCount, 4];

            for (int i = 0; i < pageHeaderRowsCount; i++)
            {
                pageHeaderRows[i, iText] = local;
                pageHeaderRows[i, iFontName] = modulefontname;
                pageHeaderRows[i, iFontSize] = System.Convert.ToString(modulefontsize);
                pageHeaderRows[i, iFontStyle] = System.Convert.ToString(FontStyle.Regular);
            }

            int i2 = 0;
            // The title size is the module size times largeMultiplier, as text. A size of 12 and a
            // multiplier of 2 give "24".
            string bigfontsize = System.Convert.ToString(modulefontsize * (decimal)largeMultiplier);
            // The keyword row is scaled by mediumLargeMultiplier, where the category view uses
            // mediumMultiplier.
            string mediumfontsize = System.Convert.ToString(modulefontsize * (decimal)mediumLargeMultiplier);
 
            SystemUserDAO.Keywords cQuery = new SystemUserDAO.Keywords();

            DataTable currDataTable = cQuery.Load(CurrentParentID);
            cQuery.currentDataTable = currDataTable;

            DataRow drow = null;
            // The first loaded row is used. Find runs only on an empty table, and if it returns
            // null the name and date stay empty.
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

            // Keywords have no image, so the current image fields are reset to empty.
            if (drow != null)
            {
                categoryItemName = drow[cQuery.FIELD_KEYWORDNAME].ToString();
                lastUpdated = drow[cQuery.FIELD_KEYWORDLASTUPDATED].ToString();

                currentImageFileName = imageFileName;
                currentEmbeddedImage = embeddedImage;
            }

            // Rows 0, 4 and 6 stay blank. Row 1 is the bold title and row 3 the bold keyword line.
            // Rows 2 and 5 each hold 150 underscores, made by padding one underscore to length
            // 150. i2 ends at 7, the row count.
            pageHeaderRows[i2, iText] = local;
            i2 += 1;
            pageHeaderRows[i2, iText] = "Fabrics By Keywords";
            pageHeaderRows[i2, iFontSize] = bigfontsize;
            pageHeaderRows[i2, iFontStyle] = System.Convert.ToString(FontStyle.Bold);
            i2 += 1;
            pageHeaderRows[i2, iText] = underline.PadRight(150, underchar);
            i2 += 1;
            // The row shows CurrentParentDisplayName, not the keyword name read from drow above.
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
