/*
 * Shows a read-only summary of the thread selected in the charts grid. A "Thread:" caption sits
 * next to text made from the brand display name, thread color and thread name, and a swatch panel
 * is painted from that row's swatch string. A swatch string is either one "r,g,b" color or several
 * joined by "/", drawn as equal vertical stripes. Title, rule line and labels are sized against
 * panelDesignImage's Left and Height, so the picture panel's placement drives the rest of the
 * layout. Buttons and filters are hidden and disabled, several Set overrides do nothing, and Save
 * has nothing to write.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

using QuanoLix.easySuite.easyModules.easyThreads.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.AddEditItemView;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView
{
    /// <summary>
    /// Fills in the IInfoPanelView layout hooks for a display-only panel; every edit button is
    /// disabled.
    /// </summary>
    public class MatchingThreadInfoPanelView : IInfoPanelView
    { 
        const string MODULENAME = "MatchingThreadInfoPanelView.cs";



        /// <summary>
        /// Two grids are taken: the charts grid supplies the current thread row, and the controller
        /// gets both grids to look up brand names.
        /// </summary>
        public MatchingThreadInfoPanelView
        (
            QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar,
            IDatagridView currentdatagrid,
            IDatagridView currentchartsdatagrid,
            easyModule currentmodule
        )
        {
            InitializeComponent();
            

            //Create the necessary objects
            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
			currentChartsDatagridView = currentchartsdatagrid;
            currentModule = currentmodule;


            //Create the InfoPanelController object
            infoPanelController = new MatchingThreadInfoPanelController(suitestatusbar, currentdatagrid, currentchartsdatagrid, currentModule);
        }



        public override void InitializeChartInformation()
        {
            panelChartInformation.Location = new System.Drawing.Point(2, panelToolBarHeight + heightMargin);
            // The information area stops two margins short of the picture panel's left edge and
            // has the same height as the picture.
            panelChartInformation.Size = new System.Drawing.Size(this.panelDesignImage.Left - (widthMargin * 2), this.panelDesignImage.Height);

            InitializeChartTitle();
            InitializeInformationLabel();
            InitializeInformationData();

            panelChartInformation.BringToFront();
        }



        public override void InitializeChartTitle()
        {
            labelChartTitle.Visible = true;
            labelChartTitle.Location = new System.Drawing.Point(widthMargin, heightMargin);
            // The title is fixed to "Matching Threads" and ends one margin before the picture.
            labelChartTitle.Size = new System.Drawing.Size(this.panelDesignImage.Left - labelChartTitle.Left - widthMargin, 23);
            labelChartTitle.Text = "Matching Threads";
            labelChartTitle.BringToFront();


            panelLine.Visible = true;
            panelLine.Location = new System.Drawing.Point(widthMargin, labelChartTitle.Top + labelChartTitle.Height + heightMargin);
            panelLine.Size = new System.Drawing.Size(this.panelDesignImage.Left - panelLine.Left - widthMargin, 4);
            panelLine.BringToFront();
        }



        public override void InitializeInformationLabel()
        {
            string strDescription = "";


            labelChartInformationTitles.Visible = true;
            labelChartInformationTitles.Location = new System.Drawing.Point(widthMargin, panelLine.Top + panelLine.Height + heightMargin);
            // The captions column is 70 pixels wide minus one margin and runs down to one margin
            // above the picture's bottom.
            labelChartInformationTitles.Size = new System.Drawing.Size(70 - widthMargin,  panelDesignImage.Height - labelChartInformationTitles.Top - heightMargin);


            strDescription = "Thread:  " + System.Environment.NewLine;
            labelChartInformationTitles.Text = strDescription;
            labelChartInformationTitles.BringToFront();
        }



        public override void InitializeInformationData()
        {
            labelChartInformationData.Visible = true;
            labelChartInformationData.Location = new System.Drawing.Point(labelChartInformationTitles.Left + labelChartInformationTitles.Width + widthMargin, panelLine.Top + panelLine.Height + heightMargin);
            // The data label sits right of the captions column, under the rule line. It runs to
            // one margin before the line's right end.
            labelChartInformationData.Size = new System.Drawing.Size(panelLine.Width - labelChartInformationData.Left - widthMargin, panelDesignImage.Height - labelChartInformationData.Top);


            SetChartInformationDataBounds();
        }



        /// <summary>
        /// The picture is first given a fixed place and a 200×50 size so the swatch stripes are
        /// sized to it, and is then moved to the right edge.
        /// </summary>
        public override void InitializePicture()
        {
            if(this.panelDesignImage != null)
            {
                this.panelDesignImage.Visible = true;
                this.panelDesignImage.Location = new System.Drawing.Point(633, heightMargin * 2);
                this.panelDesignImage.Size = new System.Drawing.Size(200, 50);
                setSwatch();
            }
            // Only the picture box is dropped; the swatch is drawn on panelDesignImage itself.
            this.pictureBoxDesignImage = null;
            if(this.panelDesignImage != null)
            {
                // It is right-aligned with two margins; for a view width of 900 and margin 5 the
                // Left is 900 - 200 - 10 = 690.
                this.panelDesignImage.Location = new System.Drawing.Point(this.Width - panelDesignImage.Width - widthMargin * 2, heightMargin * 2);
                this.panelDesignImage.BringToFront();
                this.panelDesignImage.Refresh();
            }
        }



        /// <summary>
        /// Paints panelDesignImage from the swatch string in its Tag and always returns true. If
        /// the current row has no swatch column, the Tag from the last call is drawn again.
        /// </summary>
        private bool setSwatch()
        {
            bool blnReturn = true;
            char[] colorsCharArray = "/".ToCharArray();
            char[] colorCharArray = ",".ToCharArray();


            if (this.currentChartsDatagridView != null)
            {
                if (this.currentChartsDatagridView.CurrentDataRow != null)
                {
                    if (this.currentChartsDatagridView.CurrentDataRow.Table.Columns.Contains(this.currentChartsDatagridView.COLUMNNAME_THREADSWATCH))
                    {
                        this.panelDesignImage.Tag = this.currentChartsDatagridView.CurrentDataRow[this.currentChartsDatagridView.COLUMNNAME_THREADSWATCH].ToString();
                    }
                }

                if (this.panelDesignImage.Tag != null)
                {
                    string[] rgb = this.panelDesignImage.Tag.ToString().Split(colorCharArray);

                    // Stripe panels from any earlier swatch are disposed, which also takes them
                    // out of Controls. Going from the last index down keeps the remaining indexes
                    // valid.
                    for (int j = this.panelDesignImage.Controls.Count - 1; j >= 0; j--)
                    {
                        if (this.panelDesignImage.Controls[j] is Panel)
                        {
                            this.panelDesignImage.Controls[j].Dispose();
                        }
                    }


                    // Without a "/" the string is one color. Fewer than three parts, or a part
                    // outside 0..255, leave the BackColor unchanged, and a non-numeric part makes
                    // Convert.ToInt32 throw.
                    if (this.panelDesignImage.Tag.ToString().IndexOf(colorsCharArray[0]) == -1)
                    {
                        if (rgb.Length > 2)
                        {
                            if (Convert.ToInt32(rgb[0]) >= 0 &&
                                Convert.ToInt32(rgb[0]) <= 255 &&
                                Convert.ToInt32(rgb[1]) >= 0 &&
                                Convert.ToInt32(rgb[1]) <= 255 &&
                                Convert.ToInt32(rgb[2]) >= 0 &&
                                Convert.ToInt32(rgb[2]) <= 255)
                            {
                                this.panelDesignImage.BackColor = Color.FromArgb(Convert.ToInt32(rgb[0]), Convert.ToInt32(rgb[1]), Convert.ToInt32(rgb[2]));
                            }
                        }
                    }
                    else
                    {
                        // Stripe panels from an earlier call were removed above, so only the
                        // current thread's stripes are added.
                        string[] rgbs = this.panelDesignImage.Tag.ToString().Split(colorsCharArray);

                        int intLeftPosition = 0;

                        for (int i = 0; i < rgbs.Length; i++)
                        {
                            string[] rgb0 = rgbs[i].Split(colorCharArray);
                            Panel panelColor = new Panel();

                            // Each stripe is one pixel wider than the step between stripes so
                            // neighbours overlap. For width 200 and 3 colors the step is 66 and
                            // the width 67, giving lefts 0, 66 and 132.
                            panelColor.Size = new Size(this.panelDesignImage.Width / rgbs.Length + 1, this.panelDesignImage.Height);
                            panelColor.Location = new Point(intLeftPosition, 0);

                            // A stripe with a bad or short color keeps the new panel's default
                            // BackColor but is still added, so the stripe positions do not shift.
                            if (rgb0.Length > 2)
                            {
                                if (Convert.ToInt32(rgb0[0]) >= 0 &&
                                    Convert.ToInt32(rgb0[0]) <= 255 &&
                                    Convert.ToInt32(rgb0[1]) >= 0 &&
                                    Convert.ToInt32(rgb0[1]) <= 255 &&
                                    Convert.ToInt32(rgb0[2]) >= 0 &&
                                    Convert.ToInt32(rgb0[2]) <= 255)
                                {
                                    panelColor.BackColor = Color.FromArgb(Convert.ToInt32(rgb0[0]), Convert.ToInt32(rgb0[1]), Convert.ToInt32(rgb0[2]));
                                }
                            }
                            this.panelDesignImage.Controls.Add(panelColor);
                            intLeftPosition = intLeftPosition + this.panelDesignImage.Width / rgbs.Length;
                        }
                    }
                }
            }


            return blnReturn;
        }



        /// <summary>
        /// Builds "brand - color name" from the charts grid's current row. For brand "B", color
        /// "12" and name "Red" it gives "B - 12 Red"; with no grid or row it returns an empty
        /// string.
        /// </summary>
        private string getText()
        {
            string strReturn = "";


            if (this.currentChartsDatagridView != null)
            {
                if(this.currentChartsDatagridView.CurrentDataRow != null)
                {
                    int intBrandID = 0;
                    string strBrandDisplayName, strThreadColor, strThreadName;

                    if(this.currentChartsDatagridView.CurrentDataRow.Table.Columns.Contains(this.currentChartsDatagridView.COLUMNNAME_BRANDID))
                    {
                        // Missing columns fall back to brand ID 0 and empty color and name
                        // strings. The controller turns the ID into a display name.
                        intBrandID = Convert.ToInt32(currentChartsDatagridView.CurrentDataRow[this.currentChartsDatagridView.COLUMNNAME_BRANDID].ToString());
                    }
                    strBrandDisplayName = "";
                    if (this.infoPanelController != null)
                    {
                        strBrandDisplayName = this.infoPanelController.GetBrandDisplayName(intBrandID);
                    }

                    strThreadColor = "";
                    if (this.currentChartsDatagridView.CurrentDataRow.Table.Columns.Contains(this.currentChartsDatagridView.COLUMNNAME_THREADCOLOR))
                    {
                        strThreadColor = this.currentChartsDatagridView.CurrentDataRow[this.currentChartsDatagridView.COLUMNNAME_THREADCOLOR].ToString();
                    }

                    strThreadName = "";
                    if (this.currentChartsDatagridView.CurrentDataRow.Table.Columns.Contains(this.currentChartsDatagridView.COLUMNNAME_THREADNAME))
                    {
                        strThreadName = this.currentChartsDatagridView.CurrentDataRow[this.currentChartsDatagridView.COLUMNNAME_THREADNAME].ToString();
                    }
                    
                    strReturn = strBrandDisplayName + " - " + strThreadColor + " " + strThreadName;
                }
            }


            return strReturn;
        }



        public override void InitializeFilters()
        {
            panelFilteringObjects.Location = new Point(2, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
            // The filter panel is sized under the information area but kept hidden, since this
            // view has no filters.
            panelFilteringObjects.Size = new Size(this.Width - widthMargin, 40);

            panelFilteringObjects.Visible = false;
        }



        public override void InitializeButtons()
        {
            // The button row is collapsed to nothing and hidden; EnableEditButtons then disables
            // the buttons.
            panelButtons.Location = new System.Drawing.Point(0, 0);
            panelButtons.Size = new System.Drawing.Size(0, 0);
            panelButtons.Visible = false;

            EnableEditButtons();
            panelButtons.BringToFront();
        }



        public override void InitializeGroupHeadings()
        {
            int intHeight = 0;
            int intMatchWidth = 0;
            int intSpacerWidth = 0;


            //Initialize the grid labels panel.
            panelGroupColumnHeadings.Location = new System.Drawing.Point(2, panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin);
            panelGroupColumnHeadings.Size = new System.Drawing.Size(0, 0);


            //Initialize the Source column data.
            panelSource.Size = new System.Drawing.Size(0, 0);
            panelSource.Location = new System.Drawing.Point(0, 0);


            //Initialize the space between the Source and Match column data.
            panelSpacer.Size = new System.Drawing.Size(intSpacerWidth, intHeight);
            panelSpacer.Location = new System.Drawing.Point(panelSource.Left + panelSource.Width, heightMargin);


            //Initialize the Match  column data.
            panelMatch.Size = new System.Drawing.Size(intMatchWidth, intHeight);
            panelMatch.Location = new System.Drawing.Point(panelSpacer.Left + panelSpacer.Width, heightMargin);


            panelGroupColumnHeadings.BringToFront();
        }



        public override void ResizePanel(int chartWidth, int top)
        {
            // Unlike the manufacturer view, Top follows the caller's top argument.
            if(this.Top != top)
            {
                this.Top = top;
            }

            if(this.Width != chartWidth)
            {
                // Relayout happens only on a width change. The view height ends two margins under
                // the information panel, because the filters and buttons are hidden.
                this.Width = chartWidth;

                SetPictureBounds();
                SetChartInformationBounds();
                SetSwatchBounds();
                SetGroupColumnsBounds();
                SetButtonsBounds(0);
                SetFiltersBounds();

                this.Height = panelChartInformation.Top + panelChartInformation.Height + heightMargin + heightMargin;

                panelChartInformation.BringToFront();
                panelDesignImage.BringToFront();
                panelButtons.BringToFront();
            }
        }



        public override void ResizePanel(int chartWidth, int top, int spacerLeft)
        {
            ResizePanel(chartWidth, top);

            SetGroupColumnsBounds(spacerLeft);
        }



        public override void SetPictureBounds()
        {
            if (this.panelDesignImage != null)
            {
                // On resize the picture is right-aligned with one margin, not the two margins
                // InitializePicture uses.
                this.panelDesignImage.Left = this.Width - this.panelDesignImage.Width - widthMargin;
                this.panelDesignImage.BringToFront();
                this.panelDesignImage.Refresh();
            }
        }



        public override void SetChartInformationBounds()
        {
            // The information panel moves to the top and takes the full width less one margin. Its
            // height wraps its controls with a margin above and below.
            this.panelChartInformation.Top = 0;
            this.panelChartInformation.Width = this.Width - widthMargin;

            int intHeight = GetHeightOfPanelControls(this.panelChartInformation);
            this.panelChartInformation.Height = heightMargin + intHeight + heightMargin;


            // The title again ends one margin before the picture, which SetPictureBounds has just
            // moved.
            this.labelChartTitle.Size = new System.Drawing.Size(this.panelDesignImage.Left - labelChartTitle.Left - widthMargin, 23);
            labelChartTitle.BringToFront();


            this.labelChartInformationData.Width = this.panelChartInformation.Width - this.labelChartInformationData.Left - (widthMargin * 2);

            // This refreshes the thread text from the current charts row, so a resize also picks
            // up a changed selection.
            SetChartInformationDataBounds();


            // The rule line spans the information width less the picture width and two margins.
            this.panelLine.Width = this.panelChartInformation.Width - this.panelDesignImage.Width - (widthMargin * 2);
            panelLine.BringToFront();


            panelChartInformation.BringToFront();
        }



        public override void SetChartInformationDataBounds()
        {
            // The text is rebuilt from the charts grid's current row on every call.
            string strDescription = getText();

            this.labelChartInformationData.Text = strDescription;

            labelChartTitle.Text = "Matching Threads";
            this.Text = "Matching Threads";
            if (this.Parent != null)
            {
                this.Parent.Text = "Matching Threads";
            }

            SetImage("");
            labelChartTitle.BringToFront();
            labelChartInformationData.BringToFront();

            SetStatusBar();
        }



        /// <summary>
        /// There is no separate data refresh; the text is rebuilt in SetChartInformationDataBounds.
        /// </summary>
        public override void SetChartInformationData()
        {
        }



        /// <summary>
        /// The button row stays collapsed, so there is nothing to position.
        /// </summary>
        public override void SetButtonsBounds(int intLeft)
        {
        }



        /// <summary>
        /// The filters stay hidden, so their layout is not updated on resize.
        /// </summary>
        public override void SetFiltersBounds()
        {
        }



        public override void EnableEditButtons()
        {
            // All edit buttons stay disabled because this view only displays the selected thread.
            this.buttonAdd.Enabled = false;

            this.buttonEdit.Enabled = false;

            this.buttonDelete.Enabled = false;
        }



        /// <summary>
        /// Nothing is edited here, so saving always reports success.
        /// </summary>
        public override bool Save()
        {
            bool blnReturn = true;


            return blnReturn;
        }



        public override void SetStatusBar()
        {
            // The base overload shows this fixed view name in the suite status bar.
            string strViewName = "Matching Threads";

            SetStatusBar(strViewName);
        }
    }
}
