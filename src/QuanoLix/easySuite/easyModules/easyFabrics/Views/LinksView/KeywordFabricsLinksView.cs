/*
 * Shows the fabrics linked to one keyword as a vertical column of panels, and hands link changes
 * to a KeywordFabricsLinksController. Reload clears the panels and rebuilds them from fabrics
 * fetched by keyword. A fabric is kept only if it isn't flagged deleted and the controller's link
 * table holds a live link between that keyword, the controller's module and the fabric. Add and
 * Delete take keyword and fabric IDs rather than the cached table, and Add also marks the view
 * dirty and reselects the new fabric's panel. SetHeaderInfo looks up the keyword row while filling
 * a seven-row print header.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.LinksController;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using QuanoLix.easySuite.Views.StatusBarView;


namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.LinksView
{
    public class KeywordFabricsLinksView : ILinksView
    {
        private const string MODULENAME = "KeywordFabricsLinksView.cs";

        /// <summary>
        /// The controller is built from the same status bar and module as the view; LoadFabrics
        /// later reads its currentModuleID and currentDataTable.
        /// </summary>
        public KeywordFabricsLinksView(SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            InitializeComponent();
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            linksController = new easyFabrics.Controllers.LinksController.KeywordFabricsLinksController(suitestatusbar, currentmodule);
            InitializeLinksView();
            InitializeToolTip();
        }


        #region Properties

        /// <summary>
        /// Empty when no panel is current; otherwise the current panel's Text run through
        /// FormatStringForDisplay, for the status bar.
        /// </summary>
        public string CurrentAssociationName
        {
            get
            {
                string association = "";
                if (CurrentLinkPanel != null)
                {
                    CommonFormatFunctions formatFunction = new CommonFormatFunctions();
                    association = formatFunction.FormatStringForDisplay(CurrentLinkPanel.Text);

                    formatFunction = null;
                }
                return association;
            }
        }


        public override void Load()
        {
            if (linksController != null)
            {
                linksController.InitializeVariables();
            }
            // Docking right lasts until resizeLinksView switches the view to explicit placement.
            this.Dock = DockStyle.Right;
            Reload();
        }

        /// <summary>
        /// Panels are cleared before being rebuilt, and the status bar is updated only afterwards,
        /// while the wait cursor is showing.
        /// </summary>
        public override void Reload()
        {
            setCursor(Cursors.WaitCursor, "Loading fabrics ... ");
            ClearPanel();
            LoadFabrics();
            SetStatusBar();
            setCursor(Cursors.Default, "");
        }


        public void LoadFabrics()
        {
            Fabrics oFabrics = new Fabrics();
            bool canContinue = false;
            // The table is reused unless it is null or unnamed. A keyword chosen through
            // ApplyFilter gets a fresh LoadByKeyword call, whereas Add and Delete reload from the
            // cached rows.
            if (dataTable == null)
            {
                canContinue = true;
            }
            else
            {
                if (dataTable.TableName == "")
                {
                    canContinue = true;
                }
            }
            if (canContinue == true)
            {
                // The fabrics linked to the keyword; only these rows carry the KEYWORDID filtered
                // on below.
                dataTable = oFabrics.LoadByKeyword(CurrentParentID);
            }

            // Matches the keyword ID column, converted to Int32, against CurrentParentID, the same
            // ID passed to LoadByKeyword, and sorts by fabric name.
            RowFilter = "Convert(" + oFabrics.FIELD_KEYWORDID + ", System.Int32) = " + CurrentParentID;
            Sort = oFabrics.FIELD_FABRICNAME + " ASC";
            // CurrentRows hides rows removed in memory, and the deleted flag is checked per row
            // below, with the keyword's link in the links the controller holds: a fabric whose link
            // is taken away there, or held deleted in the user's database, gets no panel.
            CurrentDataView = new DataView(dataTable, RowFilter, Sort, DataViewRowState.CurrentRows);
            // InitializeDataTable is called on every build, before the loop reads
            // currentDataTable. linksController is used here without a null check, so this path
            // needs the controller made in the constructor.
            ModuleItemKeywords oLinks = new ModuleItemKeywords();
            linksController.InitializeDataTable();
            // Built once and completed per row by appending the fabric ID after the final "= ".
            // For keyword 7, module 3 and fabric 42, it selects link rows with keyword 7, module
            // 3, a deleted flag of false and item 42.
            string linkFilter = "Convert(" + oLinks.FIELD_MODULEITEMKEYWORDKEYWORDID + ", 'System.Int32') = " + CurrentParentID + " and Convert(" + oLinks.FIELD_MODULEITEMKEYWORDMODULEID + ", 'System.Int32') = " + linksController.currentModuleID
                + " and Convert(" + oLinks.FIELD_MODULEITEMKEYWORDISDELETED + ", 'System.Boolean') = false and Convert(" + oLinks.FIELD_MODULEITEMKEYWORDMODULEITEMID + ", 'System.Int32') = ";
            int linkPanelTop = 0;
            int linkPanelMarginTop = 2; // verticle space between link panels
            int linkPanelLeftRightMargin = 32;
            if (CurrentDataView != null)
            {
                foreach (DataRowView drv in CurrentDataView)
                {
                    DataRow dr = (DataRow)drv.Row;
                    // The flag text must be "True" or "False" in any case; an empty or other value
                    // makes Convert.ToBoolean throw.
                    bool isDeleted = System.Convert.ToBoolean(dr[oFabrics.FIELD_FABRICISDELETED].ToString());
                    // && short-circuits, so the link table is searched only for fabrics not
                    // flagged deleted. One matching link row is enough, and several count the
                    // same.
                    if (isDeleted == false && linksController.currentDataTable.Select(linkFilter + dr[oFabrics.FIELD_FABRICID]).Length > 0)
                    {
                        string fabricImageFileName = "";
                        string fabricEmbeddedImage = "";

                        // check the image stored in a separate table for this fabric
                        DataRow drFabricImages = oFabrics.Find(System.Convert.ToInt32(dr[oFabrics.FIELD_FABRICID].ToString()));
                        // When the separate image lookup finds no row, both image values stay
                        // empty for CreatePanel.
                        if (drFabricImages != null)
                        {
                            fabricImageFileName = drFabricImages[oFabrics.FIELD_FABRICIMAGEFILENAME].ToString();
                            fabricEmbeddedImage = drFabricImages[oFabrics.FIELD_FABRICEMBEDDEDIMAGE].ToString();
                        }
                        Panel p = CreatePanel(System.Convert.ToInt32(dr[oFabrics.FIELD_FABRICID].ToString()),
                                                fabricImageFileName, fabricEmbeddedImage, dr[oFabrics.FIELD_FABRICNAME].ToString());

                        // A null panel is skipped without moving linkPanelTop.
                        if (p != null)
                        {
                            // Centred after a 32-pixel margin is taken off: a 400-wide view and a
                            // 300-wide panel give x = 34.
                            p.Location = new System.Drawing.Point((Width - p.Width - linkPanelLeftRightMargin) / 2, linkPanelTop);
                            Controls.Add(p);
                            p.BringToFront();

                            // Calculate the next line Top
                            linkPanelTop = p.Top + p.Height + linkPanelMarginTop;
                            // The scroll flag follows the last panel placed: it is set when the
                            // stack's bottom goes past the view's height and cleared otherwise.
                            if (Height < linkPanelTop)
                            {
                                HorizontalScroll.Enabled = true;
                            }
                            else
                            {
                                HorizontalScroll.Enabled = false;
                            }
                        }
                    }
                }
            }
            // Runs once the whole column is built; resizeLinksView runs it again on each resize.
            resizeLinkPanels();

            oFabrics = null;
        }


        /// <summary>
        /// Stops docking and places the view at x 0 and y top plus heightMargin. The size is
        /// containerWidth - 15 - Left by containerHeight - top - 30, so a 1000 by 700 container
        /// with top 40 gives 985 by 630. Values are assigned only when they change.
        /// </summary>
        public override void resizeLinksView(int containerWidth, int containerHeight, int top) // Call in the resizeView Function
        {
            this.Dock = DockStyle.None;

            Point p = new Point(0, top + heightMargin);
            if (Location != p)
            {
                Location = p;
            }
            Size s = new Size(containerWidth - 15 - Left, containerHeight - top - 30);
            if (Size != s)
            {
                Size = s;
            }

            resizeLinkPanels();
        }

        #endregion


        #region Functions

        public override void SetStatusBar()
        {
            string association = CurrentAssociationName;
            // The update is skipped when the view has no status bar.
            if (suiteStatusBar != null)
            {
                suiteStatusBar.UpdateCurrentChildPanel(association);
            }   // end of setting the statusbar
        }


        /// <summary>
        /// Both IDs take the keyword ID; nulling the table makes Reload fetch the fabrics for that
        /// keyword.
        /// </summary>
        public override void ApplyFilter(int id)
        {
            CurrentParentID = id;
            CurrentID = id;
            dataTable = null;
            Reload();
        }



        // save the updated fabric/links
        public override bool Save()
        {
            // Returns false without a controller; otherwise it returns the controller's result for
            // the cached fabrics table.
            bool retValue = false;
            if (linksController != null)
            {
                retValue = linksController.Save(dataTable);
            }
            return retValue;
        }

        // link a fabric to the keyword
        public override bool Add(int keywordID, int fabricID)
        {
            // The view is marked dirty and reloaded even when there is no controller or Add
            // returns false.
            bool retValue = false;
            if (linksController != null)
            {
                retValue = linksController.Add(keywordID, fabricID);
            }
            SetIsDirtyFlags(true);
            Reload();

            // The lookup must follow Reload, which rebuilds the panels, so the panel selected is
            // one of the new ones.
            Panel foundPanel = FindPanel(fabricID);
            SetCurrentPanel(foundPanel);
            return retValue;
        }


        // remove a fabric from the keyword
        public override bool Delete(int keywordID, int fabricID)
        {
            // Unlike Add, this neither sets the dirty flags nor reselects a panel; the reload runs
            // whatever the controller returns.
            bool retValue = false;
            if (linksController != null)
            {
                retValue = linksController.Delete(keywordID, fabricID);
            }
            Reload();
            return retValue;
        }


        /// <summary>
        /// Generic text when no panel is selected; otherwise the panel's unformatted Text, so a
        /// panel "Silk" gives "Are you sure you want to delete the Silk link?".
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

        #region Print

        /// <summary>
        /// Header rows hold text, font name, font size and style as strings. They default to the
        /// system preference font, or to an empty name and size 0 when there is no preference.
        /// </summary>
        public override void SetHeaderInfo()
        {
            string blankLine = "";
            string underLine = "_";
            // The underline rows pad this single character to a line of 150 underscores.
            char underScore = System.Convert.ToChar(underLine);
            int headerDataPosition = 0;
            int fontNamePosition = 1;
            int fontSizePosition = 2;
            int fontFontStylePosition = 3;

            string fontName = "";
            decimal fontSize = 0;
            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    fontName = currentModule.systemPreference.DefaultFontName;
                    fontSize = System.Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
                }
            }   // end of assigning default variables

            // Seven rows, matching the indexes 0 to 6 written below; another row needs a larger
            // count.
            pageHeaderRowsCount = 7;
            pageHeaderRows = new string[pageHeaderRowsCount, 4];
            for (int i = 0; i < pageHeaderRowsCount; i++)
            {
                pageHeaderRows[i, headerDataPosition] = blankLine;
                pageHeaderRows[i, fontNamePosition] = fontName;
                pageHeaderRows[i, fontSizePosition] = System.Convert.ToString(fontSize);
                pageHeaderRows[i, fontFontStylePosition] = System.Convert.ToString(FontStyle.Regular);
            }

            // Assign values into header rows
            int counter = 0;
            // Sizes are decimal text: a default size of 12 with a multiplier of 2 gives "24".
            string largeFontSize = System.Convert.ToString(fontSize * System.Convert.ToDecimal((double)largeMultiplier));
            string mediumLargeFontSize = System.Convert.ToString(fontSize * System.Convert.ToDecimal((double)mediumLargeMultiplier));

            // Keyword details
            Keywords oKeywords = new Keywords();
            // The local dataTable hides the view's cached fabrics table, so this keyword lookup
            // leaves that table alone.
            DataTable dataTable = oKeywords.Load(CurrentParentID);
            oKeywords.currentDataTable = dataTable;
            DataRow dr = null;
            if (dataTable != null)
            {
                // The first row is used when the load returns any; when it returns none, Find is
                // tried on the same table with the keyword ID.
                if (dataTable.Rows.Count > 0)
                {
                    dr = dataTable.Rows[0];
                }
                else
                {
                    dr = oKeywords.Find(dataTable, CurrentParentID);
                }
            }

            string keywordName = "";
            string lastUpdated = "";
            string embeddedImage = "";
            string imageFileName = "";
            // The name and last-updated text are read only when a keyword row was found; otherwise
            // they stay empty.
            if (dr != null)
            {
                keywordName = dr[oKeywords.FIELD_KEYWORDNAME].ToString();
                lastUpdated = dr[oKeywords.FIELD_KEYWORDLASTUPDATED].ToString();
                currentImageFileName = imageFileName;
                currentEmbeddedImage = embeddedImage;
            }   // end of check if the data row is found

            pageHeaderRows[counter, headerDataPosition] = blankLine;
            counter++;

            // Title
            pageHeaderRows[counter, headerDataPosition] = "Fabrics By Keywords";
            pageHeaderRows[counter, fontSizePosition] = largeFontSize;
            pageHeaderRows[counter, fontFontStylePosition] = System.Convert.ToString(FontStyle.Bold);
            counter++;

            // Underline
            pageHeaderRows[counter, headerDataPosition] = underLine.PadRight(150, underScore);
            counter++;

            // Module Name
            pageHeaderRows[counter, headerDataPosition] = "Keyword:  " + CurrentParentDisplayName;
            pageHeaderRows[counter, fontSizePosition] = mediumLargeFontSize;
            pageHeaderRows[counter, fontFontStylePosition] = System.Convert.ToString(FontStyle.Bold);
            counter++;


            pageHeaderRows[counter, headerDataPosition] = blankLine;
            counter++;

            // Underline
            pageHeaderRows[counter, headerDataPosition] = underLine.PadRight(150, underScore);
            counter++;

            // Blank Line
            pageHeaderRows[counter, headerDataPosition] = blankLine;
            counter++;
        }   // end of SetHeaderInfo
        #endregion

    } // end of class
} // end of namespace
