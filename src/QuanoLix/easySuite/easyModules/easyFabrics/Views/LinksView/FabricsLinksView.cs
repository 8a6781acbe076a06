/*
 * Shows fabric records as a vertical column of panels, and hands saving, adding and deleting to a
 * FabricsLinksController that the constructor builds. Load resets the controller's variables and
 * docks the view to the right. Reload clears the panels and rebuilds them from a sorted, filtered
 * DataView over a cached fabrics table, then puts the current panel's formatted text on the status
 * bar. That table is fetched only when it is null or unnamed; ApplyFilter nulls it so the next
 * Reload fetches it again for the new parent ID. SetHeaderInfo fills a seven-row header for
 * printing.
 */
using System;
using System.ComponentModel;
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
    public class FabricsLinksView : ILinksView
    {
        private const string MODULENAME = "FabricsLinksView.cs";

        /// <summary>
        /// Stores the status bar and module, then builds the controller from the same two objects,
        /// so the view and the controller share them; the controller exists before
        /// InitializeLinksView and InitializeToolTip run.
        /// </summary>
        public FabricsLinksView(SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            InitializeComponent();
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            linksController = new easyFabrics.Controllers.LinksController.FabricsLinksController(suitestatusbar, currentmodule);
            InitializeLinksView();
            InitializeToolTip();
        }


        #region Properties

        /// <summary>
        /// Empty string when no panel is current; otherwise the current panel's Text run through
        /// FormatStringForDisplay. SetStatusBar reads it on every Reload.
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
            if (linksController != null )
            {
                linksController.InitializeVariables();
            }
            // The view stays docked right until resizeLinksView sets Dock to None and places it
            // with an explicit location and size.
            this.Dock = DockStyle.Right;
            Reload();
        }

        /// <summary>
        /// Panels are cleared before LoadFabrics adds new ones, and the status bar is updated only
        /// after the rebuild, while the wait cursor is showing.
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
            // The cached table is kept unless it is null or its TableName is empty. A plain Reload
            // after Add or Delete therefore reuses the same table object that was passed to the
            // controller, while ApplyFilter forces a new Load.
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
                dataTable = oFabrics.Load();
            }

            // Keeps rows whose fabric ID column, converted to Int32, equals CurrentParentID; with
            // CurrentParentID 12 the expression ends in "= 12". The rows are then sorted by name,
            // ascending.
            RowFilter = "Convert(" + oFabrics.FIELD_FABRICID + ", System.Int32) = " + CurrentParentID;
            Sort = oFabrics.FIELD_FABRICNAME + " ASC";
            // CurrentRows leaves out rows marked Deleted in the table but includes added and
            // modified ones, so unsaved changes to the cached table appear as panels.
            CurrentDataView = new DataView(dataTable, RowFilter, Sort, DataViewRowState.CurrentRows);
            int linkPanelTop = 0;
            int linkPanelMarginTop = 2; // verticle space between link panels
            // Each panel is centred after this margin is taken off: with Width 400 and a panel 300
            // wide, x = (400 - 300 - 32) / 2 = 34.
            int linkPanelLeftRightMargin = 32;
            if (CurrentDataView != null)
            {
                foreach (DataRowView drv in CurrentDataView)
                {
                    DataRow dr = (DataRow)drv.Row;
                    // The flag is read as text, so Convert.ToBoolean accepts only "True" or
                    // "False" in any case; an empty or other value throws FormatException.
                    bool isDeleted = System.Convert.ToBoolean(dr[oFabrics.FIELD_FABRICISDELETED].ToString());
                    if (isDeleted == false)
                    {
                        string fabricImageFileName = "";
                        string fabricEmbeddedImage = "";

                        // check the image stored in a separate table for this fabric
                        DataRow drFabricImages = oFabrics.Find(System.Convert.ToInt32(dr[oFabrics.FIELD_FABRICID].ToString()));
                        // Image data comes from a separate lookup by fabric ID; when Find returns
                        // null, the panel is built with an empty image file name and an empty
                        // embedded image.
                        if (drFabricImages != null)
                        {
                            fabricImageFileName = drFabricImages[oFabrics.FIELD_FABRICIMAGEFILENAME].ToString();
                            fabricEmbeddedImage = drFabricImages[oFabrics.FIELD_FABRICEMBEDDEDIMAGE].ToString();
                        }
                        Panel p = CreatePanel(System.Convert.ToInt32(dr[oFabrics.FIELD_FABRICID].ToString()),
                                                fabricImageFileName, fabricEmbeddedImage, dr[oFabrics.FIELD_FABRICNAME].ToString());

                        // When CreatePanel returns null, nothing is added and linkPanelTop stays
                        // where it was, so the next panel takes this slot.
                        if (p != null)
                        {
                            p.Location = new System.Drawing.Point((Width - p.Width - linkPanelLeftRightMargin) / 2, linkPanelTop);
                            Controls.Add(p);
                            p.BringToFront();

                            // Calculate the next line Top
                            linkPanelTop = p.Top + p.Height + linkPanelMarginTop;
                            // Panels stack with a 2-pixel gap: a panel at Top 0 that is 60 high
                            // puts the next one at 62. The scroll flag is set from whether that
                            // next top passes the view's height, so the last panel placed decides
                            // it.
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
            // Runs once after all panels are added; resizeLinksView calls it again after each size
            // change.
            resizeLinkPanels();

            oFabrics = null;
        }


        /// <summary>
        /// Stops docking so that the explicit Location and Size take effect. Location is set first
        /// with x 0, so Left is 0 when the width is computed: an 800 by 600 container with top 50
        /// gives a size of 785 by 520. Each property is assigned only when it differs.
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
            // The update is skipped when the view was built without a status bar.
            if (suiteStatusBar != null)
            {
                suiteStatusBar.UpdateCurrentChildPanel(association);
            }   // end of setting the statusbar
        }


        /// <summary>
        /// Sets both the parent and the current ID to the same value and nulls the cached table,
        /// which makes LoadFabrics fetch it again during Reload.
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
            // Returns false when there is no controller; otherwise it returns the controller's
            // result for the cached table, which is the same object that earlier Add and Delete
            // calls passed to it.
            bool retValue = false;
            if (linksController != null)
            {
                retValue = linksController.Save(dataTable);
            }
            return retValue;
        }

        // add a new fabric
        public override bool Add(int lineID, string name, string url, string description, int colorFamilyId, int ratingId, string imageFileName, string embeddedImage)
        {
            // Reload runs whether or not the controller succeeded. It keeps the cached table, so
            // the panels are rebuilt from the same table object that was passed to the controller.
            bool retValue = false;
            if (linksController != null)
            {
                retValue = linksController.Add(dataTable, lineID, name, url, description, colorFamilyId, ratingId, imageFileName, embeddedImage);
            }
            Reload();
            return retValue;
        }


        // delete an existing fabric
        public override bool Delete(int fabricID)
        {
            // As in Add, the reload happens even on failure and reuses the cached table.
            bool retValue = false;
            if (linksController != null)
            {
                retValue = linksController.Delete(dataTable, fabricID);
            }
            Reload();
            return retValue;
        }


        /// <summary>
        /// Falls back to a generic question when no panel is selected; otherwise it uses the
        /// panel's unformatted Text, so a panel "Linen" gives "Are you sure you want to delete the
        /// Linen link?".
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
        /// Each header row has four string columns: text, font name, font size and font style.
        /// Without a module or its system preference, the font name is empty and the size is 0.
        /// </summary>
        public override void SetHeaderInfo()
        {
            string blankLine = "";
            string underLine = "_";
            // underScore is the one character of underLine; the underline rows pad it with
            // PadRight to a line of 150 underscores.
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

            // Exactly seven rows: the counter below writes indexes 0 to 6, so adding a row means
            // raising this count first.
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
            // Sizes are the default size times a multiplier, stored as decimal text; with a
            // default of 10 and a multiplier of 1.5, largeFontSize would be "15.0".
            string largeFontSize = System.Convert.ToString(fontSize * System.Convert.ToDecimal((double)largeMultiplier));
            string mediumLargeFontSize = System.Convert.ToString(fontSize * System.Convert.ToDecimal((double)mediumLargeMultiplier));
            pageHeaderRows[counter, headerDataPosition] = blankLine;
            counter++;

            // Title
            pageHeaderRows[counter, headerDataPosition] = "Fabrics";
            // The title row keeps the default font name set in the loop above and overrides only
            // its size and style.
            pageHeaderRows[counter, fontSizePosition] = largeFontSize;
            pageHeaderRows[counter, fontFontStylePosition] = System.Convert.ToString(FontStyle.Bold);
            counter++;

            // Underline
            pageHeaderRows[counter, headerDataPosition] = underLine.PadRight(150, underScore);
            counter++;

            // Module Name
            pageHeaderRows[counter, headerDataPosition] = "Category:  " + CurrentParentDisplayName;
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
