/*
 * Shows thread swatch colors and scores how closely a matched color fits an original, using two
 * grids: one of original threads and one of matches. The fromShowMatches flag picks which grid
 * supplies the current row index and which column holds the match swatch. Swatch text from a
 * grid's current row is painted onto a panel, either as one color or as a strip of child panels.
 * For the percentage, FilterManager objects built from both grids' current rows give per-channel
 * RGB values, which are averaged and compared. The grid fields and flag come from a constructor;
 * mdiParent is used only for the cursor.
 */
using System;

using QuanoLix.easySuite.easyModules.easyThreads.Controllers.MatchController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using System.Windows.Forms;
using System.Drawing;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.ViewSwatchesController
{
    public class ViewSwatchesManager
    {
        private const string MODULENAME = "ViewSwatchesManager.cs";

        /// <summary>
        /// Both grids are cast to DataGrid in SetCurrentRowIndex, so at run time they must be
        /// DataGrid instances or that cast throws.
        /// </summary>
        public IDatagridView originalDataGrid;
        public IDatagridView matchDataGrid;
        public Form mdiParent;
        
        /// <summary>
        /// Only SetCurrentRowIndex updates this value.
        /// </summary>
        public int currentRowIndex = 0;
        public bool fromShowMatches = false;
        public bool acceptedMatch = false;

        public ViewSwatchesManager() { }
        public ViewSwatchesManager(IDatagridView originaldatagrid, IDatagridView matchdatagrid, bool fromshowmatches)
        {
            this.originalDataGrid = originaldatagrid;
            this.matchDataGrid = matchdatagrid;
            this.fromShowMatches = fromshowmatches;
        }

        public ViewSwatchesManager(IDatagridView originaldatagrid, IDatagridView matchdatagrid, bool fromshowmatches, Form mdiparent)
        {
            this.originalDataGrid = originaldatagrid;
            this.matchDataGrid = matchdatagrid;
            this.fromShowMatches = fromshowmatches;
            this.mdiParent = mdiparent;
        }
        public enum RowType { Original, Match };

        /// <summary>
        /// Takes the current cell's row from the match grid when fromShowMatches is true, otherwise
        /// from the original grid. If the chosen grid is null, the result is 0. The index is stored
        /// in currentRowIndex and returned.
        /// </summary>
        public int SetCurrentRowIndex()
        {
            int index = 0;
            if (fromShowMatches)
            {
                if (matchDataGrid != null)
                {
                    index = ((DataGrid)matchDataGrid).CurrentCell.RowNumber;
                }
            }
            else
            {
                if (originalDataGrid != null)
                {
                    index = ((DataGrid)originalDataGrid).CurrentCell.RowNumber;
                }
            }
            currentRowIndex = index;
            return index;
        }

        /// <summary>
        /// Removes old child swatches first, then copies the row's swatch text into the panel's Tag
        /// and paints from Tag. It returns true in every case, so the result says nothing about
        /// whether anything was drawn.
        /// </summary>
        public bool SetSwatchPanel(IDatagridView dataGrid, Panel currentPanel, string swatchColumnName)
        {
            bool retVal = false;

            ClearSwatchPanel(currentPanel);

            if (dataGrid != null)
            {
                if (currentPanel != null)
                {
                    if (dataGrid.CurrentDataRow != null)
                    {
                        if (dataGrid.CurrentDataRow[swatchColumnName] != null)
                        {
                            currentPanel.Tag = dataGrid.CurrentDataRow[swatchColumnName].ToString();
                        }
                    }
                    // Tag is not cleared beforehand, so with no current row or a null cell the
                    // previously stored swatch is drawn again.
                    if (currentPanel.Tag != null)
                    {
                        int xpos = 0;
                        int width = currentPanel.Width;
                        int height = currentPanel.Height;

                        string MultiSwatchSeperator = "/";
                        char[] multiseperator = MultiSwatchSeperator.ToCharArray();

                        string SwatchSeperator = ",";
                        char[] swatchseperator = SwatchSeperator.ToCharArray();
                        // Text with no "/" is one "r,g,b" swatch; "200,10,30" sets the panel's own
                        // BackColor. Convert.ToInt32 throws on non-numeric parts and
                        // Color.FromArgb throws outside 0 to 255. ClearSwatchPanel does not reset
                        // BackColor, so an unparsable value leaves the old color showing.
                        if (currentPanel.Tag.ToString().IndexOf(MultiSwatchSeperator) == -1)
                        {
                            string[] rgbvalues = currentPanel.Tag.ToString().Split(swatchseperator);
                            if (rgbvalues.Length == 3)
                            {
                                if (rgbvalues[0] != "" && rgbvalues[1] != "" && rgbvalues[2] != "")
                                {
                                    currentPanel.BackColor = System.Drawing.Color.FromArgb(Convert.ToInt32(rgbvalues[0]), Convert.ToInt32(rgbvalues[1]), Convert.ToInt32(rgbvalues[2]));
                                }
                            }
                        }
                        else
                        {
                            // Each "/" segment becomes a child panel; for width 100 and three
                            // segments, panels are 34 wide at x 0, 33 and 66, each overlapping the
                            // next by one pixel and ending at 100.
                            string[] swatches = currentPanel.Tag.ToString().Split(multiseperator);
                            int currentxpos = 0;
                            for (int i = 0; i < swatches.Length; i++)
                            {
                                string[] rgbvalues = swatches[i].Split(swatchseperator);

                                Panel tempPanel = new System.Windows.Forms.Panel();
                                tempPanel.Size = new Size((currentPanel.Width / swatches.Length)+1, currentPanel.Height);
                                tempPanel.Location = new Point(currentxpos, 0);
                                // A segment without exactly three non-empty parts keeps the child
                                // panel's default color.
                                if (rgbvalues.Length == 3)
                                {
                                    if (rgbvalues[0] != "" && rgbvalues[1] != "" && rgbvalues[2] != "")
                                    {
                                        tempPanel.BackColor = System.Drawing.Color.FromArgb(Convert.ToInt32(rgbvalues[0]), Convert.ToInt32(rgbvalues[1]), Convert.ToInt32(rgbvalues[2]));
                                    }
                                }
                                currentPanel.Controls.Add(tempPanel);
                                currentxpos += (currentPanel.Width / swatches.Length);
                            }
                        }
                    }
                }
            }

            retVal = true;
            return retVal;
        }

        /// <summary>
        /// In Windows Forms, disposing a child removes it from its parent's Controls, so disposing
        /// index 0 repeatedly empties the collection. Returns true whether or not the panel was
        /// null.
        /// </summary>
        public bool ClearSwatchPanel(Panel currentPanel)
        {
            bool retVal = false;
            if (currentPanel != null)
            {
                while (currentPanel.Controls.Count > 0)
                {
                    currentPanel.Controls[0].Dispose();
                }
                currentPanel.Controls.Clear();
            }
            retVal = true;
            return retVal;
        }

        #region Percentage Methods
        /// <summary>
        /// Returns 0 when the original grid is null or either FilterManager cannot be built,
        /// including a null match grid. Otherwise each channel's average is scored from 0 to 1, the
        /// three scores are averaged to 4 places, and the result is scaled to a percentage with 2
        /// decimals. Identical averages give 100.00.
        /// </summary>
        public decimal GetPercentageMatch()
        {
            decimal percent = new decimal(0);

            if (originalDataGrid != null)
            {
                FilterManager originalfm = GetFilterManager(originalDataGrid, originalDataGrid.COLUMNNAME_THREADSWATCH);
                FilterManager fm = GetFilterManager(matchDataGrid, GetMatchSwatchColumnName());
                if (originalfm == null || fm == null)
                {
                    return percent;
                }
                int ored = GetAverage(originalfm.red);
                int ogreen = GetAverage(originalfm.green);
                int oblue = GetAverage(originalfm.blue);
                int red = GetAverage(fm.red);
                int green = GetAverage(fm.green);
                int blue = GetAverage(fm.blue);
                int numberOfColors = 255;
                int decimals = 4;

                decimal redPercent = GetPercentageDifference(ored, red, numberOfColors, decimals);
                decimal greenPercent = GetPercentageDifference(ogreen, green, numberOfColors, decimals);
                decimal bluePercent = GetPercentageDifference(oblue, blue, numberOfColors, decimals);

                percent = Math.Round((redPercent + greenPercent + bluePercent) / 3, decimals);
            }

            return Math.Round(percent * 100, 2);
        }

        /// <summary>
        /// Scores closeness as 1 minus the channel gap over numberOfColors. For 200 and 149 with
        /// 255: the gap is 51, 204 / 255 gives 0.8000. A gap of 255 gives 0.
        /// </summary>
        public decimal GetPercentageDifference(int color1, int color2, int numberOfColors, int decimals)
        {
            decimal result = Convert.ToDecimal(Math.Abs(color1 - color2));
            decimal diff = Convert.ToDecimal(numberOfColors - result);
            decimal percent = Math.Round(diff / numberOfColors, decimals);
            return percent;
        }

        #region Multi Color Methods

        /// <summary>
        /// Returns null when the grid or its current row is null. The same cell text is passed to
        /// the constructor and also set as Swatch before the RGB and range setters run. The
        /// FilterManager is returned whatever those setters report.
        /// </summary>
        public FilterManager GetFilterManager(IDatagridView dataGrid, string swatchColumnName)
        {
            bool retVal = true;
            FilterManager fm = null;
            if (dataGrid != null)
            {
                if (dataGrid.CurrentDataRow != null)
                {
                    fm = new FilterManager(dataGrid.CurrentDataRow[swatchColumnName].ToString());
                    string Swatch = dataGrid.CurrentDataRow[swatchColumnName].ToString();
                    fm.Swatch = Swatch;
                    retVal = fm.setRGBValues();
                    retVal = fm.setRGBRangeValues();
                }
            }
            return fm;
        }

        #endregion
        #endregion
        #region Bind Methods

        /// <summary>
        /// Empty when there is no match grid; otherwise the thread swatch column when
        /// fromShowMatches is true, else the match swatch column.
        /// </summary>
        public string GetMatchSwatchColumnName()
        {
            string swatchColumnName = "";
            if (matchDataGrid != null)
            {
                swatchColumnName = matchDataGrid.COLUMNNAME_MATCHSWATCH;
                if (fromShowMatches)
                {
                    swatchColumnName = matchDataGrid.COLUMNNAME_THREADSWATCH;
                }
            }

            return swatchColumnName;
        }
        #endregion
        #region Color Methods
        /// <summary>
        /// A running halving, not an arithmetic mean: later values weigh more. {100, 200, 50} gives
        /// 100, 150, then 100, while the mean is 116. A running value of 0 restarts from the next
        /// color, so {100, 0, 200} gives 100, 50, 125. An empty array gives 0.
        /// </summary>
        public int GetAverage(int[] colors)
        {
            int avg = 0;
            foreach (int color in colors)
            {
                if (avg == 0)
                {
                    avg = color;
                }
                else
                {
                    avg = (avg + color) / 2;
                }
            }
            return avg;
        }
        #endregion
        #region Find Control
        //Searches a Form for the control you entered
        public Control FindControl(Form form, string controlName)
        {
            Control c = null;
            // Only the form's direct children are searched, not controls nested in panels or
            // containers. The first name match wins and null means none was found.
            foreach (Control tempC in form.Controls)
            {
                if (tempC.Name == controlName)
                {
                    c = tempC;
                    break;
                }
            }
            return c;
        } 
        #endregion
        /// <summary>
        /// Does nothing when no MDI parent was passed to the constructor.
        /// </summary>
        public void SetCursor(Cursor cursor)
        {
            if (mdiParent != null)
            {
                mdiParent.Cursor = cursor;
            }
        }
    }
}
