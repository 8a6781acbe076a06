/*
 * Shows projects as a stack of link panels, filtered to the project whose id equals
 * CurrentParentID, and passes adds, deletes and saves to a ProjectsLinksController. Reload clears
 * the panels and calls LoadProjects, then updates the status bar. LoadProjects reuses the cached
 * dataTable unless it is null or unnamed, builds CurrentDataView, skips rows flagged deleted and
 * creates one centred panel per remaining row. ApplyFilter sets the parent id and clears dataTable
 * so the next Reload reads the database again. SetHeaderInfo prepares printable header rows using
 * the module's font preferences.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite;
using QuanoLix.easySuite.Views;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;

using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.LinksController;
using QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditItemView;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.LinksView
{
    public class ProjectsLinksView : ILinksView
    {
        private const string MODULENAME = "ProjectsLinksView.cs";
        /// <summary>
        /// Returns the current link panel's text run through FormatStringForDisplay, or an empty
        /// string when no link panel is current.
        /// </summary>
        public string CurrentAssociationName
        {
            get
            {
                String associationName = "";

                if (CurrentLinkPanel != null)
                {
                    CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

                    associationName = commonFormatFunctions.FormatStringForDisplay(CurrentLinkPanel.Text);

                    commonFormatFunctions = null;
                }

                return associationName;
            }
        }

        #region Constructors
        /// <summary>
        /// Creates the view with the status bar and the current module.
        /// </summary>
        /// <param name="suitestatusbar"></param>
        /// <param name="currentmodule"></param>
        public ProjectsLinksView(SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            // The status bar, module and controller are all assigned before InitializeLinksView
            // and InitializeToolTip run.
            InitializeComponent();

            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;

            linksController = new ProjectsLinksController(suitestatusbar, currentmodule);

            InitializeLinksView();
            InitializeToolTip();
        }
        #endregion
        #region Event Handlers
        #region Mouse Events        
        #endregion
        #region Form Events
        /// <summary>
        /// The controller's variables are initialized before the first Reload. Docking to the right
        /// holds only until resizeLinksView sets Dock to None and gives explicit bounds.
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
        #endregion               
        #endregion
        #region Controller Methods
        #region Data Display        
        /// <summary>
        /// Rebuilds the panels and the status bar under a wait cursor; this Reload does not
        /// reselect any panel afterwards.
        /// </summary>
        public override void Reload()
        {
            setCursor(Cursors.WaitCursor, "Loading projects ... ");
 
            ClearPanel();
            LoadProjects();
            SetStatusBar();

            setCursor(Cursors.Default, "");
        }
        #endregion
        #region Control Methods
        /// <summary>
        /// dataTable is reloaded only when it is null or its TableName is empty. The filter keeps
        /// rows whose project id equals CurrentParentID, e.g. Convert(&lt;project id field&gt;,
        /// System.Int32) = 12, sorted by name. Deleted rows are skipped inside the loop, because
        /// the filter has no deleted-flag condition.
        /// </summary>
        public void LoadProjects()
        {
            Projects projects = new Projects();

            // Lets load the data table from the database.
            bool loadProjects = false;
            if (dataTable == null)
            {
                loadProjects = true;
            }
            else
            {
                if (dataTable.TableName == "")
                {
                    loadProjects = true;
                }
            }

            if (loadProjects)
            {   
                dataTable = projects.Load();
            }
                        
            RowFilter = "Convert(" + projects.FIELD_PROJECTID + ", System.Int32) = " + CurrentParentID;
            Sort = projects.FIELD_PROJECTNAME + " ASC";
            CurrentDataView = new DataView(dataTable, RowFilter, Sort, DataViewRowState.CurrentRows);

            //Keep track of the vertical position of the last added text box.
            int verticalTop = 0;
            int verticalOffset = 2;
            int horizontaloffset = 32;

            if (CurrentDataView != null)
            {
                foreach (DataRowView dataRowView in CurrentDataView)
                {
                    DataRow dataRow = dataRowView.Row;

                    // The deleted flag is parsed from its text, so Convert.ToBoolean needs it to
                    // read as True or False.
                    bool isDeleted = Convert.ToBoolean(dataRow[projects.FIELD_PROJECTISDELETED].ToString());
                    if (!isDeleted)
                    {
                        string imageFileName = "";
                        string embeddedImage = "";
                        // The Find result only decides whether the image fields are read; the
                        // values come from the view row, and with no match both stay empty.
                        DataRow projectDataRow = projects.Find(Convert.ToInt32(dataRow[projects.FIELD_PROJECTID].ToString()));
                        if (projectDataRow != null)
                        {
                            imageFileName = dataRow[projects.FIELD_PROJECTIMAGEFILENAME].ToString();
                            embeddedImage = dataRow[projects.FIELD_PROJECTEMBEDDEDIMAGE].ToString();
                        }

                        Panel linkPanel = CreatePanel(Convert.ToInt32(dataRow[projects.FIELD_PROJECTID].ToString()),
                                                      imageFileName,
                                                      embeddedImage,
                                                      dataRow[projects.FIELD_PROJECTNAME].ToString());
                        if (linkPanel != null)
                        {
                            // Panels are centred with a 32-pixel allowance and stacked with a
                            // 2-pixel gap. Width 400 and panel width 300 give x = 34, and a
                            // 50-pixel panel at top 0 puts the next one at 52.
                            linkPanel.Location = new Point((this.Width - linkPanel.Width - horizontaloffset) / 2, verticalTop);

                            this.Controls.Add(linkPanel);
                            linkPanel.BringToFront();

                            verticalTop = linkPanel.Top + linkPanel.Height + verticalOffset;

                            // If there are not enough panels to have it go beyond the screen
                            // then do not show the horizontal scroll bar
                            if (this.Height >= verticalTop)
                            {
                                // The horizontal scroll bar stays off while the stacked panels
                                // still fit within the view's height.
                                this.HorizontalScroll.Enabled = false;
                            }
                            else
                            {
                                this.HorizontalScroll.Enabled = true;
                            }
                        }
                    }
                }
            }

            resizeLinkPanels();
            projects = null;
         }
        #endregion
        #region UI Methods
        /// <summary>
        /// This routine resizes the Link home link view.
        /// </summary>
        /// <param name="containerWidth">The width of the container window.</param>
        /// <param name="containerHeight">The height of the container window.</param>
        public override void resizeLinksView(int containerWidth, int containerHeight, int top)
        {
            // Dock is cleared so the explicit bounds take effect. Width is the container width
            // minus 15 and Left, and height is the container height minus top and 30; e.g. 800 x
            // 600 with top 100 and Left 0 gives 785 x 470.
            this.Dock = DockStyle.None;

            // The top for this control is the bottom of the multi functional input panel.
            Point newLocation = new Point(0, top + heightMargin);
            if (this.Location != newLocation)
            {
                this.Location = newLocation;
            }

            // Resize the links view
            Size newSize = new Size(containerWidth - 15 - this.Left, containerHeight - top - 30);
            if (this.Size != newSize)
            {
                this.Size = newSize;
            }

            resizeLinkPanels();
        }
        #endregion
        #region Button Methods
        /// <summary>
        /// This is a simple routine that sets the status bar.
        /// </summary>
        public override void SetStatusBar()
        {
            string currentAssociationName = CurrentAssociationName;
            
            if (suiteStatusBar != null)
            {
                suiteStatusBar.UpdateCurrentChildPanel(currentAssociationName);
            }
        }

        #endregion
        #endregion
        #region Filter Methods
        /// <summary>
        ///  Filter the DataView
        /// </summary>
        /// <param name="id"></param>
        public override void ApplyFilter(int id)
        {
            // The id becomes both the parent filter and the current id, and clearing dataTable
            // forces a fresh database load on Reload.
            CurrentParentID = id;
            CurrentID = id;

            dataTable = null;
            Reload();
        }
        #endregion
        #region Save Methods
        /// <summary>
        /// Unlike Add and Delete, Save does not call Reload and does not touch any dirty flags; it
        /// only returns the controller's result.
        /// </summary>
        public override bool Save()
        {
            bool savedSuccessfully = false;

            if (linksController != null)
            {
                savedSuccessfully = linksController.Save(dataTable);
            }

            return savedSuccessfully;
        }        
        #endregion
        #region Add Methods
        /// <summary>
        /// The controller receives the shared dataTable and the new project's fields. Reload runs
        /// even when the add fails.
        /// </summary>
        public override bool Add(string name, string description, int ratingId, string imageFileName, string embeddedImage)
        {
            bool isAdded = false;
            if (linksController != null)
            {
                isAdded = linksController.Add(dataTable, name, description, ratingId, imageFileName, embeddedImage);
            }

            Reload();

            return isAdded;
        }
        #endregion
        #region Delete Methods
        /// <summary>
        /// The controller receives the shared dataTable and the project id. Reload rebuilds the
        /// panels whatever the result.
        /// </summary>
        public override bool Delete(int projectID)
        {
            bool deleteSuccessful = false;

            if (linksController != null)
            {
                deleteSuccessful = linksController.Delete(dataTable, projectID);
            }

            Reload();

            return deleteSuccessful;
        }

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

        /// <summary>
        /// Builds a 7 x 4 header table of text, font name, font size and font style. The font comes
        /// from the module's system preferences; without a module or preferences the name is empty
        /// and the size 0, so the scaled sizes are also 0. Rows are: blank, "Projects" bold at the
        /// large size, a 150-underscore rule, the bold category line at the mediumLargeMultiplier
        /// size, blank, another rule, and blank.
        /// </summary>
        public override void SetHeaderInfo()
        {
            string nullString = "";
            string underscoreString = "_";
            char underscore = Convert.ToChar(underscoreString);
            int sectionIndex = 0;
            int fontNameIndex = 1;
            int fontSizeIndex = 2;
            int fontStyleIndex = 3;
            string currentFontName = "";
            decimal currentFontSize = 0;
            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    currentFontName = currentModule.systemPreference.DefaultFontName;
                    currentFontSize = Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
                }
            }
            pageHeaderRowsCount = 7;
            
            pageHeaderRows = new string[pageHeaderRowsCount, 4];
            
            for (int iterator = 0; iterator < pageHeaderRowsCount; iterator++)
            {
                pageHeaderRows[iterator, sectionIndex] = nullString;
                pageHeaderRows[iterator, fontNameIndex] = currentFontName;
                pageHeaderRows[iterator, fontSizeIndex] = Convert.ToString(currentFontSize);
                pageHeaderRows[iterator, fontStyleIndex] = Convert.ToString(FontStyle.Regular);
            }

            int currentRow = 0;
            string headerLargeFontSize = Convert.ToString(currentFontSize * (decimal)largeMultiplier);
            string headerMediumFontSize= Convert.ToString(currentFontSize * (decimal)mediumLargeMultiplier);
            
            pageHeaderRows[currentRow, sectionIndex] = nullString;

            currentRow++;
            pageHeaderRows[currentRow, sectionIndex] = "Projects";
            pageHeaderRows[currentRow, fontSizeIndex] = headerLargeFontSize;
            pageHeaderRows[currentRow, fontStyleIndex] = Convert.ToString(FontStyle.Bold);

            currentRow++;
            pageHeaderRows[currentRow, sectionIndex] = underscoreString.PadRight(150, underscore);

            currentRow++;
            pageHeaderRows[currentRow, sectionIndex] = "Category:  " + this.CurrentParentDisplayName;
            pageHeaderRows[currentRow, fontSizeIndex] = headerMediumFontSize;
            pageHeaderRows[currentRow, fontStyleIndex] = Convert.ToString(FontStyle.Bold);

            currentRow++;
            pageHeaderRows[currentRow, sectionIndex] = nullString;

            currentRow++;
            pageHeaderRows[currentRow, sectionIndex] = underscoreString.PadRight(150, underscore);

            currentRow++;
            pageHeaderRows[currentRow, sectionIndex] = nullString;
        }
    }
}
