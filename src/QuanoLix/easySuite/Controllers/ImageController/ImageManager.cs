/*
 * Turns picture files and embroidery designs into images, and recolors the indexed palette of a
 * design preview so its colors follow the threads of a design chart. Images go through getBitmap,
 * which redraws them on white and round-trips them through GIF so they carry an editable palette.
 * InitializeImage then runs a fixed pipeline: it shifts pure black and white to greys, pulls
 * palette entries onto the thread colors, applies the matching threads' colors, and finally
 * restores black, white and the background. The instance keeps shared state between calls:
 * bitmappedImage, currentColorPalette and currentImage are overwritten as initialization and
 * ChangeColor run, and getThreadColors must fill threadsDataTable before getThreadRGBValues reads
 * it. Embroidery files other than PES are converted into a temporary PES file, rendered and then
 * deleted, and images can be saved to a temp folder and encoded for embedding.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyThreads;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.Views.EmbroideryDesignView;
using QuanoLix.easySuite.Controllers.IOFunctions;
using Config_System = QuanoLix.easySuite.UpdateDAO.Config_System;

namespace QuanoLix.easySuite.Controllers.ImageController
{
    public class ImageManager
    {
        #region private Controllers
        /// <summary>
        /// Identifies this file in the error log entry written by
        /// getDistinctEntriesCount(string[]).
        /// </summary>
        private const string MODULENAME = "ImageManager.cs";
        ErrorLogger errorLogger = new ErrorLogger();
        #endregion

        #region public classes
        /// <summary>
        /// Supplies the configured extension lists and the embroidery converter. When it is null,
        /// ConvertFile returns the proposed path without converting, and the image extension list
        /// holds a single empty entry.
        /// </summary>
        public QuanoLix.easySuite.easyModules.easyModule currentModule;
        /// <summary>
        /// currentImage is the image the pipeline starts from and, after InitializeImage or
        /// ChangeColor, the recolored bitmap itself. bitmappedImage is the GIF-converted working
        /// copy. currentColorPalette keeps the last edited palette so ChangeColor can reapply it to
        /// a freshly converted bitmap.
        /// </summary>
        public Image currentImage;
        public Bitmap bitmappedImage;
        public Bitmap untransparentBitmappedImage;
        public ColorPalette currentColorPalette;
        /// <summary>
        /// Holds the thread rows loaded by getThreadColors for the IDs in
        /// designChartThreadsDataTable. getThreadRGBValues looks thread IDs up here, so this table
        /// is null or stale until getThreadColors has run.
        /// </summary>
        DataTable threadsDataTable;
        /// <summary>
        /// Holds the design chart thread rows; their order is the order of the arrays
        /// getThreadColors returns, and stage 4 pairs threads with their matches by that position.
        /// </summary>
        DataTable designChartThreadsDataTable;
        #endregion

        #region config variables
        /// <summary>
        /// Source of the embroidery extension list, read only when currentModule is null.
        /// </summary>
        public Config_System config_System;
        /// <summary>
        /// When set, makeTransparent also forces palette entry 40 to white.
        /// </summary>
        public bool makeReallyTransparent = false;
        #endregion


        #region private variables
        /// <summary>
        /// Separates the thread IDs sent to LoadByList and the components of every "R,G,B" string.
        /// isExisting compares against strings built with this same delimiter, so all of them must
        /// agree.
        /// </summary>
        private string delimiter = ",";

        /// <summary>
        /// These are the positions of red, green and blue in a split "R,G,B" string. Any split with
        /// more than blueIndex parts is treated as a full color.
        /// </summary>
        private int redIndex = 0;
        private int greenIndex = 1;
        private int blueIndex = 2;

        /// <summary>
        /// Stages 1 and 2 of InitializeImage shift pure black and white to these greys. The
        /// nearest-match searches, as called here, never pick entries equal to newBlack or
        /// newWhite. makeTransparent shifts them back to pure black and white at the end.
        /// </summary>
        private Color oldBlack = System.Drawing.Color.FromArgb(255, 0, 0, 0);
        private Color newBlack = System.Drawing.Color.FromArgb(255, 97, 97, 97);
        private Color oldWhite = System.Drawing.Color.FromArgb(255, 255, 255, 255);
        private Color newWhite = System.Drawing.Color.FromArgb(255, 197, 197, 197);
        /// <summary>
        /// Fixed scratch folder for converted designs and saved images. It ends with a backslash
        /// because file names are appended to it directly.
        /// </summary>
        private string _tempDirectory = "C:\\temp\\";
        #endregion

        #region constructors, initializers

        /// <summary>
        /// With this constructor, InitializeImage() has nothing to convert until currentImage is
        /// set or an image is passed to it.
        /// </summary>
        public ImageManager()
        {
        }
        public ImageManager(QuanoLix.easySuite.easyModules.easyModule currentmodule)
        {
            currentModule = currentmodule;
        }
        /// <summary>
        /// Converts the image at once, since bitmappedImage is always null on a fresh instance. A
        /// supplied palette replaces the one the GIF round trip produced, so a palette edited
        /// earlier can be carried onto the new image. The threads table is stored for a later
        /// InitializeImage call.
        /// </summary>
        public ImageManager(Image image, ColorPalette colorPalette, DataTable threadsdatatable, QuanoLix.easySuite.easyModules.easyModule currentmodule) 
        {
            currentImage = image;
            currentColorPalette = colorPalette;
            if (bitmappedImage == null)
            {
                bitmappedImage = getBitmap(currentImage);
                
            }
            if (currentColorPalette != null)
            {
                bitmappedImage.Palette = currentColorPalette;
            }
            designChartThreadsDataTable = threadsdatatable;
            currentModule = currentmodule;
        }
        
        /// <summary>
        /// The image argument is used only when no bitmap exists yet; otherwise the existing bitmap
        /// is recolored and returned as currentImage.
        /// </summary>
        public Image InitializeImage(Image image)
        {
            if (bitmappedImage == null)
            {
                bitmappedImage = getBitmap(image);
            }
            currentImage = InitializeImage();
            return currentImage;
            
        }

        /// <summary>
        /// Works like the overload above, but first stores the design chart thread rows that stages
        /// 3 and 4 of the parameterless overload read.
        /// </summary>
        public Image InitializeImage(Image image, DataTable datatable)
        {
            if (bitmappedImage == null)
            {
                bitmappedImage = getBitmap(image);
            }
            designChartThreadsDataTable = datatable;
            currentImage = InitializeImage();
            return currentImage;
        }
        
        /// <summary>
        /// Runs the whole recolor pipeline on bitmappedImage. A bitmap whose palette has no entries
        /// is rebuilt from currentImage, so there is a palette to edit. If no bitmap can be made,
        /// currentImage is returned unchanged.
        /// </summary>
        public Image InitializeImage()
        {
            if (bitmappedImage == null)
            {
                bitmappedImage = getBitmap(currentImage);
            }
            else if (bitmappedImage.Palette.Entries.Length == 0)
            {
                bitmappedImage = getBitmap(currentImage);
            }
            
            if (bitmappedImage != null)
            {
                // The stages edit this copy in place. Their order matters: stages 3 and 4 must not
                // pick the greyed black and white, and stage 5 reverses stages 1 and 2.
                ColorPalette cp = bitmappedImage.Palette;

                //stage 1: change black colors in the design
                cp = changeColors(cp, oldBlack, newBlack);

                //stage 2: change white colors in the design
                cp = changeColors(cp, oldWhite, newWhite);

                //stage 3: get thread colors
                string[] threadColors = getThreadColors(false);
                // Merges palette entries onto the thread colors until few enough distinct entries
                // remain.
                cp = setColorPalette(cp, threadColors);

                //stage 4: get matching thread colors
                string[] matchingThreadColors = getThreadColors(true);
                // Compares each thread's color with its matching thread's color by row position,
                // so both arrays must come from the same table order.
                cp = setColorPalette(cp, threadColors, matchingThreadColors);

                //stage 5: make the background transparent
                cp = makeTransparent(cp);

                // Assigning the palette back is what applies the edits, because Bitmap.Palette
                // hands out a copy.
                bitmappedImage.Palette = cp;
                currentColorPalette = cp;
                currentImage = bitmappedImage;
            }
            return currentImage;
        }

        /// <summary>
        /// Reads the palette color at colorIndex and recolors it. colorIndex must lie within
        /// image.Palette.Entries, which is empty for non-indexed images. A null image is returned
        /// unchanged.
        /// </summary>
        public Image ChangeColor(Image image, int colorIndex, int newRed, int newGreen, int newBlue)
        {
            if (image != null)
            {
                Color currentColor = image.Palette.Entries[colorIndex];
                int oldRed = Convert.ToInt32(currentColor.R);
                int oldGreen = Convert.ToInt32(currentColor.G);
                int oldBlue = Convert.ToInt32(currentColor.B);
                image = ChangeColor(image, oldRed, oldGreen, oldBlue, newRed, newGreen, newBlue);
            }
            return image;
        }

        /// <summary>
        /// Both arrays are read as {R, G, B}. If either has fewer than three values, the image is
        /// returned untouched; values past the third are ignored.
        /// </summary>
        public Image ChangeColor(Image image, int[] oldColors, int[] newColors)
        {
            if (oldColors.Length > 2 && newColors.Length > 2)
            {
                image = ChangeColor(image, oldColors[0], oldColors[1], oldColors[2], newColors[0], newColors[1], newColors[2]);
            }
            return image;
        }

        /// <summary>
        /// Makes image the working image. The fresh GIF conversion brings its own palette, so the
        /// last edited palette is put on it before the core overload runs with the flag false.
        /// </summary>
        public Image ChangeColor(Image image, int oldRed, int oldGreen, int oldBlue, int newRed, int newGreen, int newBlue)
        {
            currentImage = image;
            bitmappedImage = getBitmap(image);
            if (bitmappedImage != null)
            {
                bitmappedImage.Palette = currentColorPalette;
            }
            currentImage = ChangeColor(oldRed, oldGreen, oldBlue, newRed, newGreen, newBlue, false);
            return currentImage;
        }

        /// <summary>
        /// Recolors currentImage, starting from the palette left by the last initialization or
        /// color change.
        /// </summary>
        public Image ChangeColor(int oldRed, int oldGreen, int oldBlue, int newRed, int newGreen, int newBlue)
        {
            currentImage = ChangeColor(oldRed, oldGreen, oldBlue, newRed, newGreen, newBlue, false);
            return currentImage;
        }

        /// <summary>
        /// Rebuilds bitmappedImage from currentImage and puts currentColorPalette on it. The
        /// requested old color need not be in the palette: the nearest entry by squared RGB
        /// distance is found, and every occurrence of it outside the first and last slots becomes
        /// the new color. For example, old (200,0,0) against an entry (198,2,0) gives 4+4+0=8. The
        /// flag goes to the three-argument search, which always runs with both of its flags off.
        /// </summary>
        public Image ChangeColor(int oldRed, int oldGreen, int oldBlue, int newRed, int newGreen, int newBlue, bool ignoreRealBlackAndWhite)
        {
            bitmappedImage = getBitmap(currentImage);
            ColorPalette cp = currentColorPalette;
            // Equal old and new colors skip the search, but the palette is still reapplied below.
            if (oldRed != newRed || oldGreen != newGreen || oldBlue != newBlue)
            {
                Color oldColor = System.Drawing.Color.FromArgb(oldRed, oldGreen, oldBlue);
                Color newColor = System.Drawing.Color.FromArgb(newRed, newGreen, newBlue);

                //find nearest colormatch in palette
                oldColor = findNearestMatchInPalette(cp, oldColor, ignoreRealBlackAndWhite);

                //change color in palette
                cp = changeColors(cp, oldColor, newColor);
            }//end if.. redundant change
            currentColorPalette = cp;
            // A null palette leaves the bitmap's own GIF palette in place.
            if (cp != null)
            {
                if (bitmappedImage != null)
                {
                    bitmappedImage.Palette = cp;
                }
            }//end if.. cp != null
            currentImage = bitmappedImage;

            return currentImage;
        }

        /// <summary>
        /// Replaces every entry equal to oldColor with newColor, editing the palette in place and
        /// returning the same object. Entry 0 and the last entry are never changed, so in a
        /// 256-entry palette only indices 1 to 254 are scanned. A null palette or identical colors
        /// come back as they are.
        /// </summary>
        private ColorPalette changeColors(ColorPalette colorpalette, Color oldColor, Color newColor) 
        {
            if (oldColor != newColor) //don't do anything if they are the same color 
            {
                if (colorpalette != null)
                {
                    for(int colorPaletteCounter = 1; colorPaletteCounter < colorpalette.Entries.Length - 1; colorPaletteCounter++)
                    {
                        if (colorpalette.Entries[colorPaletteCounter] == oldColor)
                        {
                            colorpalette.Entries[colorPaletteCounter] = newColor;
                        }
                    }//end for
                }//end if
            }//end if
            
            return colorpalette;
        }

        /// <summary>
        /// Returns one "R,G,B" string per design chart thread row, in row order. The thread ID
        /// comes from the thread column or, when isMatch is true, from the matching-thread column.
        /// Rows whose ID is 0 leave a null slot, and a null table gives an empty array. As a side
        /// effect it reloads threadsDataTable for these IDs, which getThreadRGBValues depends on.
        /// </summary>
        private string[] getThreadColors(bool isMatch)
        {
            DesignChartThreads dct = new DesignChartThreads();
            Threads threads = new Threads();
            string[] rgb = new string[0];
            if(designChartThreadsDataTable != null)
            {
                rgb = new string[designChartThreadsDataTable.Rows.Count];
            
                string column = dct.FIELD_DESIGNCHARTTHREADTHREADID;
                if (isMatch)
                {
                    column = dct.FIELD_DESIGNCHARTTHREADMATCHTHREADID;
                }

                #region get list
                // Joins the IDs as, for example, "12,15,0" and trims the final delimiter; an empty
                // table leaves an empty list.
                string list = "";
                foreach (DataRow dr in designChartThreadsDataTable.Rows)
                {
                    list += dr[column] + delimiter;
                }
                if (list.Length > 0)
                {
                    if (list.Substring(list.Length - 1) == delimiter)
                    {
                        list = list.Substring(0, list.Length - 1);
                    }
                }
                #endregion

                #region get thread for rgb
                // This must run before the loop below, because getThreadRGBValues searches this
                // table.
                threadsDataTable = threads.LoadByList(list, designChartThreadsDataTable.Rows.Count, false);
                #endregion

                // A thread not found in the loaded table comes back as 0,0,0 and is written as
                // 1,1,1 instead. Found black threads come back as newBlack, so no string produced
                // here reads 0,0,0.
                int[] noColor = new int[] { 0, 0, 0 };
                int[] blackColor = new int[] { 1, 1, 1 };
                int rowcount = 0;
                foreach (DataRow dr in designChartThreadsDataTable.Rows)
                {
                    // Each ID cell must hold an integer. A value of 0 marks a row without a thread
                    // and leaves its slot null.
                    int currentUPC = System.Convert.ToInt32(dr[column].ToString());
                    if (currentUPC != 0)
                    {
                        int[] rgbValues = getThreadRGBValues(currentUPC);
                        if (rgbValues.SequenceEqual(noColor))
                        {

                            rgbValues = blackColor;
                        }
                        rgb[rowcount] = rgbValues[0] + delimiter + rgbValues[1] + delimiter + rgbValues[2];
                    }
                    
                    rowcount++;
                }//end foreach
            }
            dct = null;
            threads = null;
            return rgb;
        }

        /// <summary>
        /// Looks the thread up in threadsDataTable and returns its {R, G, B}. An ID of 0, or a
        /// thread that is not found, gives {0,0,0}. A thread stored as pure black is returned as
        /// newBlack (97,97,97), the same grey that stage 1 puts in place of black in the palette.
        /// </summary>
        private int[] getThreadRGBValues(int threadID)
        {
            int[] rgb = new int[] { 0, 0, 0 };
            if (threadID != 0)
            {
                Threads threads = new Threads();
                DataRow threadRow = threads.Find(threadsDataTable, threadID, false);
                if (threadRow != null)
                {
                    int red = System.Convert.ToInt32(threadRow[threads.FIELD_RED].ToString());
                    int green = System.Convert.ToInt32(threadRow[threads.FIELD_GREEN].ToString());
                    int blue = System.Convert.ToInt32(threadRow[threads.FIELD_BLUE].ToString());

                    if (red == 0 && green == 0 && blue == 0)
                    {
                        red = newBlack.R;
                        green = newBlack.G;
                        blue = newBlack.B;
                    }
                    rgb[0] = red;
                    rgb[1] = green;
                    rgb[2] = blue;
                }
                threads = null;
                threadRow = null;
            }
            return rgb;
        }

        /// <summary>
        /// Pulls palette entries onto the distinct thread colors. In each pass, for every thread
        /// color, it finds the nearest palette entry that is not already a thread color, not slot 0
        /// or 255, and not newBlack or newWhite, then replaces all occurrences of it with the
        /// thread color. Passes repeat until getDistinctEntriesCount is at most the number of
        /// thread colors, or 70000 passes have run. An empty or all-null rgbValues returns the
        /// palette unchanged.
        /// </summary>
        private ColorPalette setColorPalette(ColorPalette colorPalette, string[] rgbValues)
        {
            int maxIterations = 70000;
            int iterations = 0;
            char[] delimiters = delimiter.ToCharArray();
            bool hasNotChanged = false;
            string[] distinct = getDistinct(rgbValues);
            if (distinct.Length > 0)
            {
                do
                {
                    if (iterations < maxIterations)
                    {
                        foreach (string row in distinct)
                        {
                            string[] rgb = row.Split(delimiters);
                            if (rgb.Length > blueIndex)
                            {
                                Color oldColor = Color.FromArgb(Convert.ToInt32(rgb[redIndex]), Convert.ToInt32(rgb[greenIndex]), Convert.ToInt32(rgb[blueIndex]));
                                // Example: for thread 200,0,0, an entry 190,10,5 at distance
                                // 100+100+25=225 is chosen if nothing closer qualifies. The search
                                // starts from the empty color, whose RGB is 0, so only entries
                                // closer than black (40000 here) can be chosen.
                                Color newColor = findNearestMatchInPalette(colorPalette, oldColor, true, distinct);
                                // An empty result means no entry qualified, so nothing changes for
                                // this thread color.
                                if (!newColor.IsEmpty)
                                {
                                    colorPalette = changeColors(colorPalette, newColor, oldColor);
                                }
                            }
                        }

                        // Example: 12 distinct palette entries report 7, which ends the loop once
                        // there are 7 or more thread colors.
                        int distinctEntriesCount = getDistinctEntriesCount(colorPalette);
                        //check setting
                        if (distinctEntriesCount <= distinct.Length)
                        {
                            hasNotChanged = true;
                        }
                        iterations++;
                    }//end if
                    else
                    {
                        break;
                    }
                } while (!hasNotChanged); //end do
            }//end if
            return colorPalette;
        }

        /// <summary>
        /// Recolors by row position. For each thread whose color string differs from its matching
        /// thread's string in all three components, the palette entry nearest the thread color
        /// becomes the matching color. Rows where either string is null, or any component is equal,
        /// are skipped, so they keep the color stage 3 gave them. changeColors edits colorPalette
        /// in place, so newColorPalette always refers to that same object.
        /// </summary>
        private ColorPalette setColorPalette(ColorPalette colorPalette, string[] rgbValues, string[] matchingRGBValues)
        {
            char[] delimiters = delimiter.ToCharArray();
            DesignCharts dc = new DesignCharts();
            DesignChartThreads dct = new DesignChartThreads();
            ColorPalette newColorPalette = colorPalette;
            int rowcount = 0;
            foreach (string row in rgbValues)
            {
                string[] rgb = row != null ? row.Split(delimiters) : new string[0];
                if (matchingRGBValues.Length > rowcount)
                {
                    if (matchingRGBValues[rowcount] != null)
                    {
                        string[] matchingRGB = matchingRGBValues[rowcount].Split(delimiters);
                        if (matchingRGB.Length > blueIndex && rgb.Length > blueIndex)
                        {
                            // Compares the text of each component. For example, "200,0,0" against
                            // "180,0,40" is skipped because green is equal in both.
                            if (rgb[redIndex] != matchingRGB[redIndex] && rgb[greenIndex] != matchingRGB[greenIndex] && rgb[blueIndex] != matchingRGB[blueIndex])
                            {
                                Color oldColor = Color.FromArgb(Convert.ToInt32(rgb[redIndex]), Convert.ToInt32(rgb[greenIndex]), Convert.ToInt32(rgb[blueIndex]));
                                // This search leaves out empty entries, newBlack and newWhite, but
                                // not slot 0 or 255.
                                Color newColor = findNearestMatchInPalette(newColorPalette, oldColor);
                                Color matchColor = Color.FromArgb(Convert.ToInt32(matchingRGB[redIndex]), Convert.ToInt32(matchingRGB[greenIndex]), Convert.ToInt32(matchingRGB[blueIndex]));
                                newColorPalette = changeColors(colorPalette, newColor, matchColor);
                            }
                        }
                    }//end if
                }//end if
                rowcount++;
            }
            return newColorPalette;
        }

        /// <summary>
        /// Counts distinct non-empty palette colors with a pairwise scan, then subtracts five; a
        /// null palette gives -5. The result only decides when the loop in setColorPalette stops.
        /// </summary>
        private int getDistinctEntriesCount(ColorPalette colorPalette)
        {
            int distinctEntryCount = 0;

            int colorCounter = 0;
            bool isDuplicate = false;

            Color[] distinctEntries = new Color[] { };

            if (colorPalette != null && colorPalette.Entries != null)
            {
                distinctEntries = new Color[colorPalette.Entries.Length];
                if (distinctEntries != null)
                {
                    foreach (Color entryColor in colorPalette.Entries)
                    {
                        // Empty colors never count, so unused slots in distinctEntries never match
                        // a real entry.
                        if (!entryColor.IsEmpty)
                        {
                            isDuplicate = false;
                            foreach (Color color in distinctEntries)
                            {
                                if (!color.IsEmpty)
                                {
                                    if (entryColor == color)
                                    {
                                        isDuplicate = true;
                                    }
                                }
                            }//end foreach
                            if (!isDuplicate)
                            {
                                distinctEntries[colorCounter] = entryColor;
                                colorCounter++;
                            }
                        }
                    }//end foreach
                    foreach (Color color in distinctEntries)
                    {
                        if (!color.IsEmpty)
                        {
                            distinctEntryCount++;
                        }
                    }//end foreach
                }
            }//end if
            return distinctEntryCount - 3 - 2; //white, black, alpha?

        }//end method

        /// <summary>
        /// Counts distinct colors among "R,G,B" strings by comparing the parsed colors; null or
        /// short entries are skipped. A parse failure is logged, and the count reached so far is
        /// returned. getDistinct sizes its array with this count.
        /// </summary>
        private int getDistinctEntriesCount(string[] rgbvalues)
        {
            int distinctEntryCount = 0;
            try
            {
                int colorCounter = 0;
                if (rgbvalues != null)
                {
                    char[] delimiters = delimiter.ToCharArray();
                    Color[] distinctEntries = new Color[rgbvalues.Length];
                    foreach (string rgbEntry in rgbvalues)
                    {
                        bool isDuplicate = false;
                        string[] rgb = rgbEntry != null ? rgbEntry.Split(delimiters) : new string[0];
                        if (rgb.Length > blueIndex)
                        {
                            // Colors built with FromArgb are never empty, while unused array slots
                            // are, which is how filled slots are told apart below.
                            Color entryColor = Color.FromArgb(Convert.ToInt32(rgb[redIndex]), Convert.ToInt32(rgb[greenIndex]), Convert.ToInt32(rgb[blueIndex]));
                            foreach (Color color in distinctEntries)
                            {
                                if (!color.IsEmpty)
                                {
                                    if (entryColor == color)
                                    {
                                        isDuplicate = true;
                                    }
                                }
                            }
                            if (!isDuplicate)
                            {
                                distinctEntries[colorCounter] = entryColor;
                                colorCounter++;
                            }
                        }
                    }//end foreach

                    foreach (Color color in distinctEntries)
                    {
                        if (!color.IsEmpty)
                        {
                            distinctEntryCount++;
                        }
                    }//end foreach
                }//end if
            }
            catch (Exception err)
            {
                errorLogger.LogError(MODULENAME, "getDistinctEntriesCount(string[] rgbvalues)", err.Message, err.StackTrace, err);
            }
            return distinctEntryCount;
        }

        /// <summary>
        /// Returns the distinct non-null strings in first-seen order, e.g. {"1,1,1", null, "1,1,1",
        /// "200,0,0"} gives {"1,1,1", "200,0,0"}. Duplicates are found by exact string comparison
        /// with the slots filled so far; unfilled slots are null and never equal a non-null entry.
        /// </summary>
        private string[] getDistinct(string[] rgbvalues)
        {
            string[] distinctEntries = new string[getDistinctEntriesCount(rgbvalues)];
            int colorCounter = 0;
            bool isDuplicate;

            foreach (string rgbEntry in rgbvalues)
            {
                isDuplicate = rgbEntry == null;
                foreach (string color in distinctEntries)
                {
                    if (color != string.Empty)
                    {
                        if (rgbEntry == color)
                        {
                            isDuplicate = true;
                        }
                    }
                }//end foreach

                if (!isDuplicate)
                {
                    distinctEntries[colorCounter] = rgbEntry;
                    colorCounter++;
                }
            }//end foreach

            return distinctEntries;
        }//end method

        /// <summary>
        /// Counts palette entries equal to the color, including the first and last slots that
        /// changeColors skips; a null palette gives 0.
        /// </summary>
        private int getNumberOfOccurrences(ColorPalette colorPalette, Color currentColor)
        {
            int occurrences = 0;
            if (colorPalette != null)
            {
                foreach (Color entryColor in colorPalette.Entries)
                {
                    if (entryColor == currentColor)
                    {
                        occurrences++;
                    }
                }
            }//end if
            return occurrences;
        }//end method

        /// <summary>
        /// Draws the image onto a same-size bitmap over a white background, so transparent areas
        /// become white. It then saves the result as GIF and loads it back, and the GIF encoder
        /// turns it into an indexed bitmap with a palette, which every palette edit here relies on.
        /// A null image returns null.
        /// </summary>
        public Bitmap getBitmap(Image image)
        {

            Bitmap returnImage = null;
            if (image != null)
            {
                using (Bitmap secondBitmappedImage = new Bitmap(image.Width, image.Height))
                {
                    using (Graphics g = Graphics.FromImage(secondBitmappedImage))
                    {
                        g.Clear(Color.White); //The background color is set here
                        g.DrawImageUnscaled(image, 0, 0);
                    }

                    // The stream is left open because a Bitmap loaded from a stream needs that
                    // stream for its whole lifetime.
                    MemoryStream memoryStream = new MemoryStream();
                    secondBitmappedImage.Save(memoryStream, ImageFormat.Gif);


                    returnImage = new Bitmap(memoryStream);
                }

            }
            return returnImage;
        }

        /// <summary>
        /// Gives the plain nearest match, skipping empty entries and entries equal to newBlack or
        /// newWhite.
        /// </summary>
        private Color findNearestMatchInPalette(ColorPalette sourcePalette, Color originalColor)
        {
            Color returnColor = findNearestMatchInPalette(sourcePalette, originalColor, false);
            return returnColor;
        }

        /// <summary>
        /// The flag is not passed on; the search always runs with both flags off.
        /// </summary>
        private Color findNearestMatchInPalette(ColorPalette sourcePalette, Color originalColor, bool ignoreExactMatch)
        {
            Color returnColor = findNearestMatchInPalette(sourcePalette, originalColor, false, false);
            return returnColor;
        }

        /// <summary>
        /// Keeps the entry with the smallest squared RGB distance, starting from the empty color
        /// (RGB 0) as the best so far. So the result is empty when the original is black or when no
        /// eligible entry is closer than black. With ignoreExactMatch set, exact matches and
        /// entries tied with the current best are passed over. Unless ignoreRealBlackAndWhite is
        /// set, newBlack and newWhite are never chosen, and on ties the earlier entry wins.
        /// </summary>
        private Color findNearestMatchInPalette(ColorPalette sourcePalette, Color originalColor, bool ignoreExactMatch, bool ignoreRealBlackAndWhite)
        {

            int colorCounter = 0;
            Color currentColor = new Color();
            if (sourcePalette != null)
            {
                foreach (Color clr in sourcePalette.Entries)
                {
                    long difference = differenceBetweenColors(clr, originalColor);
                    long currentDifference = differenceBetweenColors(currentColor, originalColor);
                    //disallow true black and true white
                    if (ignoreExactMatch)
                    {
                        if (difference != currentDifference)
                        {
                            if (difference != 0)
                            {
                                if (difference < currentDifference)
                                {
                                    if (!sourcePalette.Entries[colorCounter].IsEmpty)
                                    {
                                        if (ignoreRealBlackAndWhite)
                                        {
                                            currentColor = sourcePalette.Entries[colorCounter];
                                        }
                                        else
                                        {
                                            if (sourcePalette.Entries[colorCounter] != newBlack && sourcePalette.Entries[colorCounter] != newWhite)
                                            {
                                                currentColor = sourcePalette.Entries[colorCounter];
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (difference < currentDifference)
                        {
                            if (!sourcePalette.Entries[colorCounter].IsEmpty)
                            {
                                if (ignoreRealBlackAndWhite)
                                {
                                    currentColor = sourcePalette.Entries[colorCounter];
                                }
                                else
                                {
                                    if (sourcePalette.Entries[colorCounter] != newBlack && sourcePalette.Entries[colorCounter] != newWhite)
                                    {
                                        currentColor = sourcePalette.Entries[colorCounter];
                                    }
                                }
                            }
                        }
                    }
                    colorCounter++;
                }//end foreach
            }//end if
            return currentColor;
        }

        /// <summary>
        /// As in the three-argument search, the flag is not passed on: this runs the five-argument
        /// search with exact matches allowed and greyed black and white excluded.
        /// </summary>
        private Color findNearestMatchInPalette(ColorPalette sourcePalette, Color originalColor, bool ignoreExactMatch, string[] rgbValues)
        {
            Color returnColor = findNearestMatchInPalette(sourcePalette, originalColor, false, rgbValues, false);
            return returnColor;
        }

        /// <summary>
        /// Runs the same nearest search with two more exclusions: entries whose "R,G,B" text is
        /// already in rgbValues, and palette slots 0 and 255. Because of this, setColorPalette
        /// never picks an entry that has already become a thread color for another thread.
        /// </summary>
        private Color findNearestMatchInPalette(ColorPalette sourcePalette, Color originalColor, bool ignoreExactMatch, string[] rgbValues, bool ignoreRealBlackAndWhite)
        {

            int colorCounter = 0;
            Color currentColor = new Color();
            if (sourcePalette != null)
            {
                foreach (Color clr in sourcePalette.Entries)
                {
                    bool hasntBeenUsed = false;
                    if (ignoreRealBlackAndWhite)
                    {
                        hasntBeenUsed = true;
                    }
                    else
                    {
                        if (sourcePalette.Entries[colorCounter] != newBlack && sourcePalette.Entries[colorCounter] != newWhite)
                        {
                            hasntBeenUsed = true;
                        }
                    }
                    if (hasntBeenUsed)
                    {

                        long difference = differenceBetweenColors(clr, originalColor);
                        long currentDifference = differenceBetweenColors(currentColor, originalColor);
                        //disallow true black and true white
                        if (ignoreExactMatch)
                        {
                            if (difference != currentDifference)
                            {
                                if (difference != 0)
                                {
                                    if (difference < currentDifference)
                                    {
                                        if (!sourcePalette.Entries[colorCounter].IsEmpty)
                                        {
                                            // The text is built as "R,G,B" with the shared
                                            // delimiter so it matches strings from
                                            // getThreadColors; rgbValues must not be null.
                                            if (!isExisting(rgbValues, sourcePalette.Entries[colorCounter].R + delimiter + sourcePalette.Entries[colorCounter].G + delimiter + sourcePalette.Entries[colorCounter].B))
                                            {
                                                if (colorCounter != 0 && colorCounter != 255)
                                                {
                                                    currentColor = sourcePalette.Entries[colorCounter];
                                                }
                                            }//end if..color hasn't been found
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (difference < currentDifference)
                            {
                                if (!sourcePalette.Entries[colorCounter].IsEmpty)
                                {
                                    if (!isExisting(rgbValues, sourcePalette.Entries[colorCounter].R + delimiter + sourcePalette.Entries[colorCounter].G + delimiter + sourcePalette.Entries[colorCounter].B))
                                    {
                                        if (colorCounter != 0 && colorCounter != 255)
                                        {
                                            currentColor = sourcePalette.Entries[colorCounter];
                                        }
                                    }//end if..color hasn't been found 
                                }
                            }
                        }
                    }//end if..sourcePalette.Entries[colorCounter] != newBlack && sourcePalette.Entries[colorCounter] != newWhite
                    colorCounter++;
                }//end foreach
            }//end if
            return currentColor;
        }

        /// <summary>
        /// Returns the squared Euclidean distance in RGB, ignoring alpha. The largest possible
        /// value is 3×255² = 195075, which fits in an int before widening. Example: (10,20,30)
        /// against (13,24,30) gives 9+16+0 = 25.
        /// </summary>
        private long differenceBetweenColors(Color clr, Color originalColor)
        {
            long returnValue = 0;

            int newR, newG, newB;

            newR = originalColor.R - clr.R;
            newG = originalColor.G - clr.G;
            newB = originalColor.B - clr.B;

            returnValue = newR * newR + newG * newG + newB * newB;

            return returnValue;

        }

        /// <summary>
        /// Uses an exact, case-sensitive string match and stops at the first hit.
        /// </summary>
        private bool isExisting(string[] values, string value)
        {
            bool returnValue = false;
            foreach (string val in values)
            {
                if (val == value)
                {
                    returnValue = true;
                    break;
                }//end if
            }//end foreach
            return returnValue;
        }

        /// <summary>
        /// Treats the color of pixel (1,1) as the background and turns that palette color white. It
        /// forces entry 0 to white, and entry 40 as well if makeReallyTransparent is set, then
        /// restores newBlack and newWhite to pure black and white. GetPixel reads through the
        /// bitmap's current palette, which does not yet hold the edits in colorPalette, because
        /// InitializeImage assigns them only afterwards. The bitmap must be at least 2×2 pixels.
        /// All colors set here are opaque.
        /// </summary>
        private ColorPalette makeTransparent(ColorPalette colorPalette)
        {
            if (bitmappedImage != null)
            {
                Color transparentColor = bitmappedImage.GetPixel(1, 1);
                Color white = System.Drawing.Color.FromArgb(255, 255, 255, 255);
                colorPalette = changeColors(colorPalette, transparentColor, white);
                if (colorPalette != null)
                {
                    // Slot 0 is one that changeColors never touches, so it is set directly.
                    colorPalette.Entries[0] = white;
                    if (makeReallyTransparent)
                    {
                        colorPalette.Entries[40] = white;
                    }
                    colorPalette = changeColors(colorPalette, newBlack, oldBlack);
                    colorPalette = changeColors(colorPalette, newWhite, oldWhite);
                }
            }
            return colorPalette;
        }

        /// <summary>
        /// Replaces every pixel matching pixel (1,1) with white. x runs from 0 to Width-2 and y
        /// from 0 to Height-2, so the last column and row are not visited.
        /// </summary>
        private void makePixelsTransparent()
        {
            if (bitmappedImage != null)
            {
                Color transparentColor = bitmappedImage.GetPixel(1, 1);
                Color white = System.Drawing.Color.FromArgb(255, 255, 255, 255);
                for (int x = 0; x < bitmappedImage.Width - 1; x++)
                {
                    for (int y = 0; y < bitmappedImage.Height - 1; y++)
                    {
                        Color currentColor = bitmappedImage.GetPixel(x, y);
                        if (currentColor == transparentColor)
                        {
                            bitmappedImage.SetPixel(x, y, white);
                        }//end if
                    }//end for
                }//end for
            }//end if
        }
        #endregion

        #region public functions
        /// <summary>
        /// Returns null unless the path is non-empty, the file exists and its extension is on the
        /// embroidery or image list. Embroidery designs are rendered through
        /// GetImageFromEmbroideryFile. Other images load with Image.FromFile, which keeps the file
        /// locked until the image is disposed.
        /// </summary>
        public Image GetImage(string filePath)
        {
            Image image = null;
            if (!string.IsNullOrEmpty(filePath))
            {
                if (IsExistingFile(filePath))
                {
                    string extension = GetExtension(filePath);
                    bool isLegalImageFileExtension = IsLegalImageFileExtension(extension);
                    if (isLegalImageFileExtension)
                    {
                        bool isEmbroideryDesignFileExtension = IsEmbroideryFileExtension(extension);
                        if (isEmbroideryDesignFileExtension)
                        {
                            image = GetImageFromEmbroideryFile(filePath);
                        }
                        else
                        {
                            image = Image.FromFile(filePath);
                        }
                    }
                }
            }//end if
            return image;
        }

        /// <summary>
        /// Renders a design file to an image. A PES file is read in place; any other extension is
        /// first converted into a temporary PES copy, which is deleted after rendering. If
        /// conversion yields an empty path, the result is null.
        /// </summary>
        public Image GetImageFromEmbroideryFile(string filePath)
        {
            Image img = null;
            bool needToDelete = false;
            string newFilePath = "";
            if (!string.IsNullOrEmpty(filePath))
            {
                string extension = GetExtension(filePath);
                if (extension.ToLower() != "pes")
                {
                    newFilePath = ConvertFile(filePath);
                    needToDelete = true;
                }
                else
                {
                    newFilePath = filePath;
                }

                if (!string.IsNullOrEmpty(newFilePath))
                {
                    PESFile pesFile = new PESFile(newFilePath);
                    img = pesFile.designToBitmap(5.0f, true, 75);
                    pesFile = null;
                    if (needToDelete)
                    {
                        File.Delete(newFilePath);
                    }

                }
            }//end if
            return img;
        }

        /// <summary>
        /// Returns an encoded "System.Image" resource string, or "" when nothing qualifies. An
        /// edited image is saved to the temp folder under the source file name with its extension
        /// text replaced by jpg, e.g. "Rose.PES" becomes "rose.jpg". Without an image, embroidery
        /// designs are rendered and saved the same way, while plain image files are encoded
        /// straight from their path.
        /// </summary>
        public string GetEmbeddedImage(Image image, string filePath)
        {
            string embeddedString = "";
            //if there is an image (i.e. user has edited the image)
            if (image != null)
            {
                //get  the new extension
                string extension = GetExtension(filePath);
                string filename = GetFileName(filePath);
                string legalImageFileExtension = filename.ToLower().Replace(extension.ToLower(), "jpg");
                legalImageFileExtension = SaveImageToTempDirectory(image, legalImageFileExtension);
                embeddedString = encodeResource(legalImageFileExtension, "System.Image");
            }
            else
            {
                if (!string.IsNullOrEmpty(filePath))
                {
                    if (IsExistingFile(filePath))
                    {
                        string extension = GetExtension(filePath);
                        bool isLegalImageFileExtension = IsLegalImageFileExtension(extension);
                        if (isLegalImageFileExtension)
                        {
                            bool isEmbroideryDesignFileExtension = IsEmbroideryFileExtension(extension);
                            if (isEmbroideryDesignFileExtension)
                            {

                                //if is a digitized file type
                                //(at the moment only embroidery designs)
                                image = GetImageFromEmbroideryFile(filePath);
                                string filename = GetFileName(filePath);
                                string legalImageFileExtension = filename.ToLower().Replace(extension.ToLower(), "jpg");
                                legalImageFileExtension = SaveImageToTempDirectory(image, legalImageFileExtension);
                                embeddedString = encodeResource(legalImageFileExtension, "System.Image");
                            }
                            else
                            {
                                embeddedString = encodeResource(filePath, "System.Image"); ;
                            }

                        }
                    }
                }
            }
            return embeddedString;
        }

        /// <summary>
        /// Makes sure the temp folder exists and proposes tempembfileN.pes there, where N is a
        /// random number from 0 to 99999. If the folder cannot be made, an empty target path is
        /// passed on. Returns whatever the two-argument overload returns.
        /// </summary>
        public string ConvertFile(string filePath)
        {
            string newFilePath = "";
            bool hasDirectory = false;
            if (IsExistingDirectory(_tempDirectory))
            {
                hasDirectory = true;
            }
            else
            {
                hasDirectory = CreateDirectory(_tempDirectory);
            }
            if (hasDirectory)
            {
                int randomNumber = GetRandomNumber();
                newFilePath = _tempDirectory + "tempembfile" + randomNumber + ".pes";
            }
            newFilePath = ConvertFile(filePath, newFilePath);
            return newFilePath;
        }

        /// <summary>
        /// Converts to PES through an EmbroideryDesignForm built on the current module and its
        /// converter. Without a module, no conversion happens and newFilePath comes back unchanged.
        /// </summary>
        public string ConvertFile(string filePath, string newFilePath)
        {
            string extension = "pes";  //only doing pes conversions now
            if (currentModule != null)
            {
                EmbroideryDesignForm embDesignForm = new EmbroideryDesignForm(currentModule, currentModule.embroideryDesignConverter);
                newFilePath = embDesignForm.ConvertFile(filePath, extension, newFilePath);
            }
            return newFilePath;
        }

        /// <summary>
        /// Returns Cancel without showing anything when the message is empty; otherwise the box has
        /// no owner and an empty caption.
        /// </summary>
        public DialogResult DisplayMessage(string message, MessageBoxButtons messageBoxButtons)
        {
            DialogResult dr = DialogResult.Cancel;
            if (!string.IsNullOrEmpty(message))
            {
                CommonFormFunctions commonFunctions = new CommonFormFunctions();
                dr = commonFunctions.MsgBox(null, message, "", messageBoxButtons);
                commonFunctions = null;
            }
            return dr;
        }

        /// <summary>
        /// Returns the text after the last forward slash or, if there is none, after the last
        /// backslash; "C:\temp\rose.pes" gives "rose.pes". A bare name with no separator gives "".
        /// </summary>
        public string GetFileName(string filePath)
        {
            string returnFilePath = "";
            if (!string.IsNullOrEmpty(filePath))
            {
                int indexOf = filePath.LastIndexOf("/");
                if (indexOf >= 0)
                {
                    returnFilePath = filePath.Substring(indexOf + 1);
                }//end if
                else
                {
                    indexOf = filePath.LastIndexOf(@"\");
                    if (indexOf >= 0)
                    {
                        returnFilePath = filePath.Substring(indexOf + 1);
                    }
                }
            }
            return returnFilePath;
        }

        public bool IsExistingFile(string filePath)
        {
            bool isExistingFile = false;
            FileFunctions fileFunctions = new FileFunctions();
            isExistingFile = fileFunctions.IsExistingFile(filePath);
            fileFunctions = null;
            return isExistingFile;
        }

        /// <summary>
        /// Reports true whenever FileFunctions.CopyTo returns without throwing.
        /// </summary>
        private bool copyFile(string oldDirectory, string newDirectory, string fileName)
        {
            bool hasPerformedCopyFile = false;
            FileFunctions fileFunctions = new FileFunctions();
            fileFunctions.CopyTo(oldDirectory, newDirectory, fileName);
            fileFunctions = null;
            hasPerformedCopyFile = true;
            return hasPerformedCopyFile;
        }

        public bool IsExistingDirectory(string filePath)
        {
            bool isExistingDirectory = false;
            FolderFunctions folderFunctions = new FolderFunctions();
            isExistingDirectory = folderFunctions.IsExistingDirectory(filePath);
            folderFunctions = null;
            return isExistingDirectory;
        }

        /// <summary>
        /// Returns true when FolderFunctions hands back a DirectoryInfo.
        /// </summary>
        public bool CreateDirectory(string filePath)
        {
            bool testCreateDir = false;
            FolderFunctions folderFunctions = new FolderFunctions();
            DirectoryInfo createDir = folderFunctions.CreateDirectory(filePath);
            if (createDir != null)
            {
                testCreateDir = true;
            }
            folderFunctions = null;
            return testCreateDir;
        }

        /// <summary>
        /// Returns a value from 0 to 99999, drawn from a new Random on each call.
        /// </summary>
        public int GetRandomNumber()
        {
            Random random = new Random();
            int number = random.Next(100000);
            random = null;
            return number;
        }
        #endregion

        #region private functions
        /// <summary>
        /// Returns the text after the last dot, lower-cased: "Rose.PES" gives "pes", and a path
        /// with no dot gives "". A dot in a folder name counts if the file name has none, e.g.
        /// "C:\a.b\rose" gives "b\rose".
        /// </summary>
        public string GetExtension(string filePath)
        {
            string returnFilePath = "";
            if (!string.IsNullOrEmpty(filePath))
            {
                int indexOf = filePath.LastIndexOf(".");
                if (indexOf >= 0)
                {
                    returnFilePath = filePath.Substring(indexOf + 1).ToLower();
                }
            }
            return returnFilePath;
        }

        /// <summary>
        /// An extension is legal if it is on the embroidery list or the image list, compared
        /// case-insensitively; fileExtension must not be null.
        /// </summary>
        public bool IsLegalImageFileExtension(string fileExtension)
        {
            bool returnValue = false;
            returnValue = IsEmbroideryFileExtension(fileExtension);
            if (!returnValue)
            {
                string[] legalExtensions = getImageExtensions();
                foreach (string extension in legalExtensions)
                {
                    if (fileExtension.ToLower() == extension.ToLower())
                    {
                        returnValue = true;
                        break;
                    }//end if
                }//end foreach
            }
            return returnValue;
        }

        /// <summary>
        /// Matches case-insensitively against the configured list. Entries are not trimmed, so the
        /// configured value must have no spaces around its commas.
        /// </summary>
        public bool IsEmbroideryFileExtension(string fileExtension)
        {
            bool returnValue = false;
            string[] embroiderExtensions = getEmbroideryExtensions();
            foreach (string extension in embroiderExtensions)
            {
                if (fileExtension.ToLower() == extension.ToLower())
                {
                    returnValue = true;
                    break;
                }//end if
            }//end foreach
            return returnValue;
        }

        /// <summary>
        /// Builds a file-dialog filter such as "*.pes;*.dst" by appending a "*.ext;" pattern for
        /// each extension and dropping the final semicolon.
        /// </summary>
        private string getEmbroideryExtensionList()
        {
            string newList = "";
            string[] embroiderExtensions = getEmbroideryExtensions();
            foreach (string extension in embroiderExtensions)
            {
                newList = newList + "*." + extension + ";";
            }//end foreach
            newList = newList.Substring(0, newList.Length - 1);
            return newList;
        }

        /// <summary>
        /// Reads the comma list from the module's system config, or from config_System only when
        /// there is no module. With neither set, splitting "" yields one empty entry, which an
        /// empty extension matches.
        /// </summary>
        private string[] getEmbroideryExtensions()
        {
            string[] files = null;
            string embroideryExtensions = "";
            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    embroideryExtensions = currentModule.systemConfig_System.Extension_EmbroideryFiles;
                }
            }
            else if (config_System != null)
            {
                embroideryExtensions = config_System.Extension_EmbroideryFiles;
            }

            string splitter = ",";
            char[] splitters = splitter.ToCharArray();
            files = embroideryExtensions.Split(splitters);
            return files;
        }

        /// <summary>
        /// Reads the image list from the module's config only. config_System is not consulted, so
        /// without a module the list holds a single empty entry.
        /// </summary>
        private string[] getImageExtensions()
        {
            string[] files = null;
            string imageTypesConfig = "";
            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    imageTypesConfig = currentModule.systemConfig_System.Extension_ImageFiles;
                }
            }
            string splitter = ",";
            char[] splitters = splitter.ToCharArray();
            files = imageTypesConfig.Split(splitters);
            return files;
        }

        /// <summary>
        /// Copies the file into the temp folder under its own name and returns the new path. The
        /// source folder is the path minus its file name, e.g. "D:\designs\rose.pes" gives
        /// "D:\designs\".
        /// </summary>
        public string CopyFileToTempDirectory(string filePath)
        {
            CommonFormFunctions commonFunctions = new CommonFormFunctions();
            int randomNumber = GetRandomNumber();
            string filename = GetFileName(filePath);
            string newDirectory = filePath.Substring(0, (filePath.Length - filename.Length));

            if (!IsExistingDirectory(_tempDirectory))
            {
                CreateDirectory(_tempDirectory);
            }
            copyFile(newDirectory, _tempDirectory, filename);

            string newFileName = _tempDirectory + filename;
            return newFileName;
        }

        /// <summary>
        /// Saves the image into the temp folder under fileName, creating the folder if needed, and
        /// returns the full path, or "" for a null image.
        /// </summary>
        public string SaveImageToTempDirectory(Image image, string fileName)
        {
            string returnPath = "";
            if (image != null)
            {
                if (!IsExistingDirectory(_tempDirectory))
                {
                    CreateDirectory(_tempDirectory);
                }
                returnPath = _tempDirectory + fileName;
                image.Save(returnPath);
            }
            return returnPath;
        }
        #endregion

        #region EASYOnline
        /// <summary>
        /// Passes the file path and resource type tag to CommonFormFunctions.EncodeResource and
        /// returns its string.
        /// </summary>
        private string encodeResource(string filePath, string resourceType)
        {
            string encodedResource = "";
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            encodedResource = commonFormFunctions.EncodeResource(filePath, resourceType);
            commonFormFunctions = null;
            return encodedResource;
        }
        #endregion

        #region functions superceeded by testing
        /// <summary>
        /// Returns true only if the process runs as a Windows administrator. Otherwise the user is
        /// asked whether to reopen with administrator rights; on Yes the module is asked to reopen,
        /// and false is still returned.
        /// </summary>
        bool HasPrivileges()
        {
            bool isAdmin = false;
            System.Security.Principal.WindowsPrincipal pricipal = new System.Security.Principal.WindowsPrincipal(System.Security.Principal.WindowsIdentity.GetCurrent());
            bool hasAdministratorRight = pricipal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);

            //if not administrator
            if (!hasAdministratorRight)
            {
                //notify user about privileges
                string message = "To retrieve an image of this embroidery design, the program needs administrator privileges.  Would you like to reopen the program with administrator privileges?";
                DialogResult dr = DisplayMessage(message, MessageBoxButtons.YesNo);
                if (dr == DialogResult.Yes)
                {
                    if (currentModule != null)
                    {
                        currentModule.ReopenWithAdministratorPrivileges();
                    }//end if
                }//end if
            }//end if
            else
            {
                isAdmin = true;
            }
            return isAdmin;
        }
        #endregion

    }
}
