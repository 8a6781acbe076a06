/*
 * Shows the fabrics linked to the current category item in the current module as one column of
 * picture tiles, sorted by fabric name. ApplyFilter sets the category item, drops the cached
 * fabrics table and calls Reload. Reload clears the tiles, rebuilds them in LoadFabrics from the
 * fabrics table and the controller's link table, and then updates the status bar. Add and Delete
 * pass the change to the CategoryItemFabricsLinksController and rebuild the tiles, and Save hands
 * the cached fabrics table to that controller. SetHeaderInfo fills the seven header rows that the
 * base class Print passes to the print view.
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
    /// <summary>
    /// Lists the fabrics linked to one category item as picture panels, and uses a
    /// CategoryItemFabricsLinksController to link and unlink fabrics.
    /// </summary>
    public class CategoryItemFabricsLinksView : ILinksView
    {
        private const string MODULENAME = "CategoryItemFabricsLinksView.cs";

        /// <summary>
        /// The order matters here. The status bar and module must be stored, and the controller
        /// created, before InitializeLinksView runs, because that method initializes the
        /// controller's table, takes the font from the controller and copies the module's context
        /// menu.
        /// </summary>
        public CategoryItemFabricsLinksView(SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            InitializeComponent();
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            linksController = new easyFabrics.Controllers.LinksController.CategoryItemFabricsLinksController(suitestatusbar, currentmodule);
            InitializeLinksView();
            InitializeToolTip();
        }


        #region Properties

        /// <summary>
        /// Returns an empty string while CurrentLinkPanel is null. Otherwise it returns that
        /// panel's Text after FormatStringForDisplay.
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


        /// <summary>
        /// Lets the controller reset its variables, docks the view to the right edge and builds the
        /// tiles. A later resizeLinksView call sets Dock back to None and places the view itself.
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
        /// ClearPanel must run before LoadFabrics, or a second set of tiles would be added beside
        /// the old ones. The cursor and the status text are changed only on the parent form and
        /// status bar that are present.
        /// </summary>
        public override void Reload()
        {
            setCursor(Cursors.WaitCursor, "Loading fabrics ... ");
            ClearPanel();
            LoadFabrics();
            SetStatusBar();
            setCursor(Cursors.Default, "");
        }


        /// <summary>
        /// One panel per fabric linked to the current category item in this module. The links are
        /// read from the controller's link table, so links added or removed since the last save
        /// show at once, and read anew while it holds none, so links a fabric's form stored show
        /// too; the fabrics table itself is read once and reused.
        /// </summary>
        public void LoadFabrics()
        {
            Fabrics oFabrics = new Fabrics();
            ModuleItemCategoryItems oLinks = new ModuleItemCategoryItems();
            // A table with an empty TableName is treated like a missing one and read again from
            // the fabrics store.
            if (dataTable == null || dataTable.TableName == "")
            {
                dataTable = oFabrics.Load();
            }

            DataTable linksTable = null;
            if (linksController != null)
            {
                linksController.InitializeDataTable();
                linksTable = linksController.currentDataTable;
            }

            // With no module, id 0 goes into the filter, so only links stored under module 0 would
            // match.
            int moduleID = 0;
            if (currentModule != null)
            {
                moduleID = currentModule.currentModuleID;
            }

            int linkPanelTop = 0;
            int linkPanelMarginTop = 2; // verticle space between link panels
            int linkPanelLeftRightMargin = 32;
            // Nothing is shown when either table is missing or when the link table lacks the
            // category item column, but resizeLinkPanels still runs at the end.
            if (dataTable != null && linksTable != null && linksTable.Columns.Contains(oLinks.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID))
            {
                // For example, category item 7 in module 5 gives
                // "Convert(<category item>, System.Int32) = 7 AND Convert(<module>, System.Int32) = 5".
                string linkFilter = "Convert(" + oLinks.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID + ", System.Int32) = " + CurrentParentID
                    + " AND Convert(" + oLinks.FIELD_MODULEITEMCATEGORYITEMMODULEID + ", System.Int32) = " + moduleID;
                // The empty RowFilter keeps every fabric row in the view, and deleted or unlinked
                // fabrics are skipped inside the loop. The ascending name sort sets the order in
                // which tiles are added.
                RowFilter = "";
                Sort = oFabrics.FIELD_FABRICNAME + " ASC";
                CurrentDataView = new DataView(dataTable, RowFilter, Sort, DataViewRowState.CurrentRows);

                foreach (DataRowView drv in CurrentDataView)
                {
                    DataRow dr = drv.Row;
                    int fabricID = System.Convert.ToInt32(dr[oFabrics.FIELD_FABRICID].ToString());
                    // A fabric flagged deleted is never shown, whatever its links say.
                    if (System.Convert.ToBoolean(dr[oFabrics.FIELD_FABRICISDELETED].ToString()) == true)
                    {
                        continue;
                    }

                    // The fabric is shown when a link to it is present and not flagged deleted.
                    bool isLinked = false;
                    // Several link rows can match one fabric, for example an old deleted link and
                    // a newer live one. The first non-deleted row ends the search, so each fabric
                    // gives at most one tile.
                    foreach (DataRow link in linksTable.Select(linkFilter + " AND Convert(" + oLinks.FIELD_MODULEITEMCATEGORYITEMMODULEITEMID + ", System.Int32) = " + fabricID))
                    {
                        if (System.Convert.ToBoolean(link[oLinks.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString()) == false)
                        {
                            isLinked = true;
                            break;
                        }
                    }
                    if (isLinked == false)
                    {
                        continue;
                    }

                    // The base CreatePanel builds the tile with the image, a bold title, the
                    // fabric id as Tag and the name linkPanel_ followed by the id.
                    Panel p = CreatePanel(fabricID, dr[oFabrics.FIELD_FABRICIMAGEFILENAME].ToString(),
                                            dr[oFabrics.FIELD_FABRICEMBEDDEDIMAGE].ToString(), dr[oFabrics.FIELD_FABRICNAME].ToString());
                    if (p != null)
                    {
                        // Centres the tile while leaving the margin. For example, a view 200 wide
                        // and a tile 100 wide give Left (200 - 100 - 32) / 2 = 34.
                        // resizeLinkPanels at the end of the method moves the tiles again into its
                        // grid.
                        p.Location = new System.Drawing.Point((Width - p.Width - linkPanelLeftRightMargin) / 2, linkPanelTop);
                        Controls.Add(p);
                        // BringToFront moves the new tile to index 0 of Controls, so the
                        // collection holds the tiles in reverse order. resizeLinkPanels walks the
                        // collection from the end and so lays the tiles out in name order.
                        p.BringToFront();

                        // Calculate the next line Top
                        linkPanelTop = p.Top + p.Height + linkPanelMarginTop;
                        // Horizontal scrolling is switched on once the stacked tiles pass the
                        // view's height. For example, tiles 100 high with a gap of 2 reach 306
                        // after three tiles, which is past a view 300 high.
                        HorizontalScroll.Enabled = (Height < linkPanelTop);
                    }
                }
            }
            resizeLinkPanels();

            oLinks = null;
            oFabrics = null;
        }


        /// <summary>
        /// This view sits at x 0, heightMargin below top, and keeps 15 pixels free on the right and
        /// 30 at the bottom. For example, a container 800 by 600 with top 50 gives Location (0, 52)
        /// and Size 785 by 520. The tiles are laid out again on every call, even when the size did
        /// not change.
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

        /// <summary>
        /// Puts the current association name, or an empty string when no link panel is current,
        /// into the child panel of the suite status bar.
        /// </summary>
        public override void SetStatusBar()
        {
            string association = CurrentAssociationName;
            if (suiteStatusBar != null)
            {
                suiteStatusBar.UpdateCurrentChildPanel(association);
            }   // end of setting the statusbar
        }


        /// <summary>
        /// Nulling the fabrics table makes the next load read the fabrics again.
        /// </summary>
        public override void ApplyFilter(int id)
        {
            // CurrentParentID feeds the link filter in LoadFabrics and the category lookup in
            // SetHeaderInfo. CurrentID gets the same value until a selected tile's Tag overwrites
            // it in setCurrentIDs.
            CurrentParentID = id;
            CurrentID = id;
            dataTable = null;
            Reload();
        }



        // save the updated fabric/links
        public override bool Save()
        {
            // Returns false when there is no controller, and otherwise the controller's result for
            // the cached fabrics table. The dirty flags are not changed in this method.
            bool retValue = false;
            if (linksController != null)
            {
                retValue = linksController.Save(dataTable);
            }
            return retValue;
        }

        // link a fabric to the category item
        public override bool Add(int categoryItemID, int fabricID)
        {
            bool retValue = false;
            if (linksController != null)
            {
                retValue = linksController.Add(categoryItemID, fabricID);
            }
            // The view and the controller are both marked dirty whatever the controller returned.
            SetIsDirtyFlags(true);
            // Reload rebuilds every tile, so the new tile has to be found again afterwards by
            // fabric name and then highlighted. When no tile matches, SetCurrentPanel gets null
            // and only refreshes the ids and menus.
            Reload();

            Panel foundPanel = FindPanel(fabricID);
            SetCurrentPanel(foundPanel);
            return retValue;
        }


        // remove a fabric from the category item
        public override bool Delete(int categoryItemID, int fabricID)
        {
            // Reload rebuilds the tiles from the controller's link table whatever the result, so a
            // removed link disappears before any Save.
            bool retValue = false;
            if (linksController != null)
            {
                retValue = linksController.Delete(categoryItemID, fabricID);
            }
            Reload();
            return retValue;
        }


        /// <summary>
        /// Names the selected tile by its Text, which CreatePanel sets to the fabric name. For
        /// example, a tile titled Blue Calico gives "Are you sure you want to delete the Blue
        /// Calico link?".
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
        /// Fills pageHeaderRows with rows of four string columns: text, font name, font size and
        /// font style. Every row starts blank in the default font and regular style, and the chosen
        /// rows are then overwritten.
        /// </summary>
        public override void SetHeaderInfo()
        {
            string blankLine = "";
            string underLine = "_";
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

            // The code below writes exactly seven rows, with counter running from 0 to 6, so
            // adding a header row means raising this count as well.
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
            // With a default size of 10, the title uses 15 (times 1.5) and the category line uses
            // 12 (times 1.2).
            string largeFontSize = System.Convert.ToString(fontSize * System.Convert.ToDecimal(largeMultiplier));
            string mediumLargeFontSize = System.Convert.ToString(fontSize * System.Convert.ToDecimal(mediumLargeMultiplier));

            // Category item details
            CategoryItems oCategoryItems = new CategoryItems();
            // The category item is read by CurrentParentID. The first row is used when one comes
            // back, and Find on the returned table is tried only when it has no rows.
            DataTable dataTable = oCategoryItems.Load(CurrentParentID);
            oCategoryItems.currentDataTable = dataTable;
            DataRow dr = null;
            if (dataTable != null)
            {
                if (dataTable.Rows.Count > 0)
                {
                    dr = dataTable.Rows[0];
                }
                else
                {
                    dr = oCategoryItems.Find(dataTable, CurrentParentID);
                }
            }

            string categoryItemName = "";
            string lastUpdated = "";
            string embeddedImage = "";
            string imageFileName = "";
            // Category item details are read only when a row was found; otherwise they stay empty.
            if (dr != null)
            {
                categoryItemName = dr[oCategoryItems.FIELD_CATEGORYITEMNAME].ToString();
                lastUpdated = dr[oCategoryItems.FIELD_CATEGORYITEMLASTUPDATED].ToString();
                currentImageFileName = imageFileName;
                currentEmbeddedImage = embeddedImage;
            }   // end of check if the data row is found

            pageHeaderRows[counter, headerDataPosition] = blankLine;
            counter++;

            // Title
            pageHeaderRows[counter, headerDataPosition] = "Fabrics By Category";
            pageHeaderRows[counter, fontSizePosition] = largeFontSize;
            pageHeaderRows[counter, fontFontStylePosition] = System.Convert.ToString(FontStyle.Bold);
            counter++;

            // Underline
            pageHeaderRows[counter, headerDataPosition] = underLine.PadRight(150, underScore);
            counter++;

            // Module Name
            pageHeaderRows[counter, headerDataPosition] = "Category:  " + CurrentParentDisplayName;
            // The category line prints CurrentParentDisplayName, which is set from outside this
            // class, in the larger bold size.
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
