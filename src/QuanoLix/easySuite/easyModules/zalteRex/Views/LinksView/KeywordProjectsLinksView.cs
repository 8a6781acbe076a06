/*
 * Shows the projects linked to one keyword as a vertical stack of tiles, and passes link edits
 * through a KeywordProjectsLinksController. ApplyFilter sets the keyword id and drops the cached
 * table. Reload then clears the tiles and rebuilds them through LoadProjects, which fetches from
 * storage only when that cache is null or unnamed, then filters and sorts it through a DataView.
 * Add and Delete call the controller first, then patch the cached table so the next Reload shows
 * the change without a fresh load. Save hands that same table back to the controller.
 * SetHeaderInfo fills a seven-row grid of text, font, size and style for a page header.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.LinksController;
using QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.LinksView
{
    /// <summary>
    ///  Keyword panels are from a Project Associations perspective.
    /// </summary>
    public class KeywordProjectsLinksView : ILinksView
    {
        #region Required Fields 
        private const string MODULENAME = "KeywordProjectsLinksView.cs";
        #endregion 

        #region Properties 
        /// <summary>
        /// The current association name.
        /// </summary>
        public string CurrentAssociationName
        {
            get 
            {
                // Stays empty when no link panel is current; otherwise it is the panel's text
                // passed through FormatStringForDisplay.
                string currentAssociationName = "";

                if (this.CurrentLinkPanel != null)
                {
                    CommonFormatFunctions cff = new CommonFormatFunctions();
                    currentAssociationName = cff.FormatStringForDisplay(this.CurrentLinkPanel.Text);
                    cff = null;
                }
                
                return currentAssociationName;
            }
        }
        #endregion 

        #region Constructor / Destructor 
        /// <summary>
        /// Sets up the title link panel and the link associations panel.
        /// </summary>
        public KeywordProjectsLinksView(SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            this.InitializeComponent();
            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;
            // The controller gets the same status bar and module this view keeps, so both report
            // to one status bar.
            this.linksController = new KeywordProjectsLinksController(suitestatusbar, currentmodule);
            this.InitializeLinksView();
            this.InitializeToolTip();
        }

        #endregion 

        #region Methods / Functions 
        /// <summary>
        /// This is called when this link panel is loaded
        /// </summary>
        public override void Load()
        {
            // The controller's variables are reset before the view docks to the right and rebuilds
            // its tiles.
            if (this.linksController != null)
            {
                this.linksController.InitializeVariables();
            }

            this.Dock = System.Windows.Forms.DockStyle.Right;
            this.Reload();
        }

        /// <summary>
        /// Reloads/Refreshes the link panel 
        /// </summary>
        public override void Reload()
        {
            // The steps run in this order: show the wait cursor, remove the old tiles, build new
            // ones, update the status bar, then restore the default cursor.
            this.setCursor(Cursors.WaitCursor, "Loading projects ... ");
            this.ClearPanel();
            this.LoadProjects();
            this.SetStatusBar();
            this.setCursor(Cursors.Default, "");
        }

        /// <summary>
        /// Load all the associated Projects
        /// </summary>
        public void LoadProjects()
        {
            Projects systemProjects = new Projects();
            bool isLoadNeeded = false;
            int top, margin, leftMargin;
            DataRowView rowView;
            DataRow dr;
            bool deleted;

            string imageFileName, embeddedImage;

            DataRow projectRow;
            Panel panel;
            

            // A null table, which ApplyFilter sets, or a table with an empty TableName forces a
            // fresh load; otherwise the cached table is reused, including rows that Add and Delete
            // patched in memory.
            if (this.dataTable == null)
            {
                isLoadNeeded = true;
            }
            else if (this.dataTable.TableName == "")
            {
                isLoadNeeded = true;
            }

            if (isLoadNeeded == true)
            {
                // The keyword's projects, which carry the KEYWORDID the filter below reads.
                this.dataTable = systemProjects.LoadByKeyword(this.CurrentParentID);
            }

            // The key column is converted to Int32 inside the filter expression. With
            // CurrentParentID 7 the filter reads Convert(<keyword field>, System.Int32) = 7, and
            // the rows are sorted by project name ascending.
            this.RowFilter = "Convert(" + systemProjects.FIELD_KEYWORDID + ", System.Int32) = " + this.CurrentParentID.ToString();
            this.Sort = systemProjects.FIELD_PROJECTNAME + " ASC";
            // CurrentRows excludes rows removed with DataRow.Delete. Rows only flagged deleted
            // stay in the view and are skipped in the loop below.
            this.CurrentDataView = new DataView(this.dataTable, this.RowFilter, this.Sort, DataViewRowState.CurrentRows);

            // Tiles stack from the top with a 2-pixel gap. Each tile is centred in the width left
            // after a 32-pixel allowance: with Width 300 and a 200-wide tile, x = (300 - 200 - 32)
            // / 2 = 34.
            top = 0;
            margin = 2;
            leftMargin = 32;

            if (this.CurrentDataView != null)
            {
                foreach (DataRowView drv in this.CurrentDataView)
                {
                    rowView = (DataRowView)drv;
                    dr = rowView.Row;

                    // Rows whose project or keyword link is flagged deleted get no panel. The
                    // project's flag is parsed from its string form, so a value other than "True" or
                    // "False" makes Convert.ToBoolean throw; a row added here has no link flag.
                    deleted = System.Convert.ToBoolean(dr[systemProjects.FIELD_PROJECTISDELETED].ToString())
                        || new CommonConvertFunctions().ConvertStringToBoolean(dr[new ModuleItemKeywords().FIELD_MODULEITEMKEYWORDISDELETED].ToString());
                    if (deleted == false)
                    {
                        imageFileName = "";
                        embeddedImage = "";
                        // The project id is parsed from its string form, so a non-numeric value
                        // throws. The image fields are read from the view row only when Find
                        // returns a row; otherwise the tile gets blank image values.
                        projectRow = systemProjects.Find(System.Convert.ToInt32(dr[systemProjects.FIELD_PROJECTID].ToString()));
                        if (projectRow != null)
                        {
                            imageFileName = dr[systemProjects.FIELD_PROJECTIMAGEFILENAME].ToString();
                            embeddedImage = dr[systemProjects.FIELD_PROJECTEMBEDDEDIMAGE].ToString();
                        }


                        panel = this.CreatePanel(
                            System.Convert.ToInt32(dr[systemProjects.FIELD_PROJECTID].ToString()),
                            imageFileName ,
                            embeddedImage, 
                            dr[systemProjects.FIELD_PROJECTNAME].ToString());
                        // CreatePanel can return null; then no tile is added and top does not
                        // advance.
                        if (panel != null)
                        {
                            panel.Location = new System.Drawing.Point((this.Width - panel.Width - leftMargin) / 2, top);
                            this.Controls.Add(panel);
                            panel.BringToFront();

                            // The next tile starts below this one. For example, a tile at top 0
                            // with height 40 puts the next tile at 42.
                            top = panel.Top + panel.Height + margin;

                            // This runs after every tile, so the scroll setting left in place
                            // compares the last tile's bottom edge with Height.
                            if (this.Height < top)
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

            // Tile sizes are adjusted once, after every tile has been added.
            this.resizeLinkPanels();

            systemProjects = null;
        }

        /// <summary>
        /// Resized link views
        /// </summary>
        public override void resizeLinksView(int containerWidth, int containerHeight, int top)
        {
            // Undocking is needed so the Location and Size set below take effect, because Load
            // docks the view to the right.
            this.Dock = System.Windows.Forms.DockStyle.None;

            int myScrollWidth = 15;

            // The view sits heightMargin pixels below the given top. Location is set before Size,
            // so this.Left below already holds the new x of 0.
            System.Drawing.Point point = new Point(0, top + this.heightMargin);
            // Location and Size are assigned only when they change, which avoids a layout pass
            // when nothing moved.
            if (this.Location != point)
            {
                this.Location = point;
            }

            // A 15-pixel scrollbar allowance and 30 pixels at the bottom are taken off. For
            // example, an 800 by 600 container with top 50 gives 785 by 520.
            System.Drawing.Size size = new Size(containerWidth - myScrollWidth - this.Left, containerHeight - top - 30);
            if (this.Size != size)
            {
                this.Size = size;
            }

            resizeLinkPanels();
        }

        /// <summary>
        /// Sets the status bar
        /// </summary>
        public override void SetStatusBar()
        {
            // The status bar's child panel shows the current association name, or an empty string
            // when no panel is current.
            string currAssocName = this.CurrentAssociationName;
            if (this.suiteStatusBar != null)
            {
                this.suiteStatusBar.UpdateCurrentChildPanel(currAssocName);
            }
        }

        /// <summary>
        /// Applies the filter to the object being associated
        /// </summary>
        /// <param name="id"></param>
        public override void ApplyFilter(int id)
        {
            // The keyword id becomes both the parent id and the current id. Clearing dataTable
            // makes LoadProjects load that keyword's projects again.
            this.CurrentParentID = id;
            this.CurrentID = id;

            this.dataTable = null;

            this.Reload();
        }

        /// <summary>
        /// Saves the associated links
        /// </summary>
        /// <returns></returns>
        public override bool Save()
        {
            // Returns false when there is no controller. Otherwise the controller receives the
            // cached table, including rows added by Add and rows flagged by Delete.
            bool result = false;

            if (this.linksController != null)
            {
                result = this.linksController.Save(this.dataTable);
            }

            return result;
        }

        /// <summary>
        /// Adds the associated link
        /// </summary>
        /// <returns></returns>
        public override bool Add(int keywordID, int projectID)
        {
            bool result = false;

            if (this.linksController != null)
            {
                result = this.linksController.Add(keywordID, projectID);
            }

            // The project is copied into the cached table only when it exists, a table is loaded
            // and the controller added its link (none for a project the keyword has), with the
            // keyword LoadProjects filters by, and it is marked not deleted so LoadProjects will
            // draw it.
            Projects projects = new Projects();
            DataRow dr = projects.Find(projectID);
            if (dr != null)
            {
                if (result && this.dataTable != null)
                {
                    DataRow projectRow = this.dataTable.NewRow();

                    projectRow[projects.FIELD_PROJECTID] = projectID;
                    projectRow[projects.FIELD_PROJECTNAME] = dr[projects.FIELD_PROJECTNAME].ToString();
                    projectRow[projects.FIELD_PROJECTIMAGEFILENAME] = dr[projects.FIELD_PROJECTIMAGEFILENAME].ToString();
                    projectRow[projects.FIELD_PROJECTEMBEDDEDIMAGE] = dr[projects.FIELD_PROJECTEMBEDDEDIMAGE].ToString();
                    projectRow[projects.FIELD_PROJECTISDELETED] = false;
                    projectRow[projects.FIELD_KEYWORDID] = keywordID;
                    this.dataTable.Rows.Add(projectRow);
                }
            }

            // The view reloads even when the add failed, so the tiles always redraw from the
            // cached table.
            this.Reload();

            projects = null;

            return result;
        }

        /// <summary>
        /// Tools > Add Project: the project picked in the dialog is given the keyword shown.
        /// </summary>
        public override void OpenAddEditItem(string modeName)
        {
            // The dialog is built with the shown keyword id and the module's MDI parent, and the
            // using block disposes it. Only OK with a selected list item leads to an add, and the
            // project id is looked up by that item's text.
            using (KeywordProjectAddEditItemView addEditItemView = new KeywordProjectAddEditItemView(modeName, this.CurrentParentID, this.currentModule.mdiParent, this.currentModule))
            {
                if (addEditItemView.ShowDialog(this) == DialogResult.OK && addEditItemView.listBoxProjects.SelectedItem != null)
                {
                    this.OpenAddEditItem(modeName, this.linksController.GetProjectID(addEditItemView.listBoxProjects.SelectedItem.ToString()));
                }
            }
        }

        /// <summary>
        /// A project picked by Tools > Add Project, or dropped on the chart, is given the keyword shown.
        /// </summary>
        public override void OpenAddEditItem(string modeName, int projectid)
        {
            // The changed flag is set whether or not Add succeeded.
            this.Add(this.CurrentParentID, projectid);
            this.SetIsDirtyFlags(true);
        }

        /// <summary>
        /// Tools > Delete Project (or the Delete key) on a tile: its project loses the keyword shown.
        /// </summary>
        public override bool Delete(int projectID)
        {
            // Uses the keyword the view is currently showing.
            return this.Delete(this.CurrentParentID, projectID);
        }

        /// <summary>
        /// Deletes the associated link
        /// </summary>
        /// <returns></returns>
        public override bool Delete(int keywordID, int projectID)
        {
            bool result = false;

            if (this.linksController != null)
            {
                result = this.linksController.Delete(keywordID, projectID);
            }

            // The project's links are marked deleted, so LoadProjects leaves its tile out, and the
            // chart is marked changed for File > Save.
            if (result && this.dataTable != null)
            {
                // Every cached row whose project id, converted to Int32, equals projectID is
                // flagged, however many rows match.
                foreach (DataRow dr in this.dataTable.Select("Convert(" + new Projects().FIELD_PROJECTID + ", System.Int32) = " + projectID))
                {
                    dr[new ModuleItemKeywords().FIELD_MODULEITEMKEYWORDISDELETED] = true;
                }
                this.SetIsDirtyFlags(true);
            }

            // The view reloads whether or not the controller reported success.
            this.Reload();

            return result;
        }

        /// <summary>
        /// Names the selected tile's text when a tile is selected; otherwise it uses a general
        /// prompt.
        /// </summary>
        public override string GetDeleteMessage()
        {
            string msg = "Are you sure you want to delete this link?";

            if (this.currentSelectedLinkPanel != null)
            {
                msg = "Are you sure you want to delete the " + this.currentSelectedLinkPanel.Text + " link?";
            }

            return msg;
        }

        /// <summary>
        /// Sets the page header information
        /// </summary>
        public override void SetHeaderInfo()
        {
            string emptyString = "";

            // PadLeft(150, '_') on the one-character string "_" gives a line of 150 underscores,
            // used as the rule rows below.
            char myChar = System.Convert.ToChar("_");
            int colText = 0;
            int colFont = 1;
            int colSize = 2;
            int colStyle = 3;

            string fontName = "";
            decimal fontSize = 0;

            // Without a module or a system preference, the font name stays empty and the size
            // stays 0, so every derived size is also 0.
            if (this.currentModule != null)
            {
                if (this.currentModule.systemPreference != null)
                {
                    fontName = this.currentModule.systemPreference.DefaultFontName;
                    fontSize = System.Convert.ToDecimal(this.currentModule.systemPreference.DefaultFontSize);
                }
            }

            // Each of the seven rows has four columns: text, font name, size and style. Every row
            // starts empty, in the default font and Regular style, so rows left untouched below
            // keep these defaults.
            int rowCount = 7;
            this.pageHeaderRowsCount = rowCount;
            this.pageHeaderRows = new string[this.pageHeaderRowsCount, 4];

            for (int i = 0; i < rowCount; i++)
            {
                this.pageHeaderRows[i, colText] = emptyString;
                this.pageHeaderRows[i, colFont] = fontName;
                this.pageHeaderRows[i, colSize] = System.Convert.ToString(fontSize);
                this.pageHeaderRows[i, colStyle] = System.Convert.ToString(System.Drawing.FontStyle.Regular);
            }

            int currentRow = 0;

            // Sizes are stored as strings. With font size 10 and a multiplier of 2, the string
            // stored is "20".
            string largeSize = System.Convert.ToString(fontSize * System.Convert.ToDecimal(largeMultiplier));
            string mediumLargeSize = System.Convert.ToString(fontSize * System.Convert.ToDecimal(mediumLargeMultiplier));


            Keywords keywords = new Keywords();

            DataTable dataTable = keywords.Load(this.CurrentParentID);
            keywords.currentDataTable = dataTable;

            // The first row from Load is used. Only when Load returns an empty table is Find tried
            // against that same table, and a null table leaves the row null.
            DataRow currentKeywordRow = null;
            if (dataTable != null)
            {
                if (dataTable.Rows.Count > 0)
                {
                    currentKeywordRow = dataTable.Rows[0];
                }
                else
                {
                    currentKeywordRow = keywords.Find(dataTable, this.CurrentParentID);
                }
            }

            string currentKeywordName = "";
            string currentKeywordLastUpdated = "";
            string currentImageFileName = "";
            string currentEmbeddedImage = "";

            if (currentKeywordRow != null)
            {
                currentKeywordName = currentKeywordRow[keywords.FIELD_KEYWORDNAME].ToString();
                currentKeywordLastUpdated = currentKeywordRow[keywords.FIELD_KEYWORDLASTUPDATED].ToString();
                this.currentImageFileName = currentImageFileName;
                this.currentEmbeddedImage = currentEmbeddedImage;
            }

            // The rows are laid out as: blank, large bold title, rule, medium-large bold keyword
            // line, blank, rule, blank. currentRow ends at 7, matching rowCount.
            this.pageHeaderRows[currentRow, colText] = emptyString;
            currentRow++;

            this.pageHeaderRows[currentRow, colText] = "Projects By Keywords";
            this.pageHeaderRows[currentRow, colSize] = largeSize;
            this.pageHeaderRows[currentRow, colStyle] = System.Convert.ToString(System.Drawing.FontStyle.Bold);
            currentRow++;

            this.pageHeaderRows[currentRow, colText] = myChar.ToString().PadLeft(150, myChar);
            currentRow++;

            // The keyword line uses CurrentParentDisplayName, not the name read from the keyword
            // row above.
            this.pageHeaderRows[currentRow, colText] = "Keyword:  " + this.CurrentParentDisplayName;
            this.pageHeaderRows[currentRow, colSize] = mediumLargeSize;
            this.pageHeaderRows[currentRow, colStyle] = System.Convert.ToString(System.Drawing.FontStyle.Bold);
            currentRow++;

            this.pageHeaderRows[currentRow, colText] = emptyString;
            currentRow++;

            this.pageHeaderRows[currentRow, colText] = myChar.ToString().PadLeft(150, myChar);
            currentRow++;

            this.pageHeaderRows[currentRow, colText] = emptyString;
            currentRow++;
        }
        #endregion
    }
}
