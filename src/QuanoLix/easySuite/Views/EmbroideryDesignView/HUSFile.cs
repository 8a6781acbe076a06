/*
 * Reads a HUS embroidery file into arrays of colors and stitches, and draws blocks of stitches
 * into a bitmap. The constructor runs OpenFile. OpenFile checks a fixed four-byte signature and
 * decodes a 42-byte little-endian header. It then maps each color-table entry through
 * getColorFromIndex into colorlist via add_color, and appends a fixed run of relative stitches
 * into stitchlist via add_stitch_rel. readCSewFigSeg fills the blocks list from a stitch section,
 * and designToBitmap draws those blocks, optionally passing them through filterStitches first.
 * Parse failures are not thrown to the caller; they set readyStatus and lastError, which callers
 * read with getStatus and getLastError after construction.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;

using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.ImageController;

namespace QuanoLix.easySuite.Views.EmbroideryDesignView
{
    /// <summary>
    /// Keeps all parse state in instance fields, so one HUSFile object describes exactly one file,
    /// parsed once in the constructor.
    /// </summary>
    public class HUSFile
    {
        // control codes
        const int NORMAL = 0x00;
        const int UNKNOWN = 0x01;
        const int JUMP = 0x02;
        /// <summary>
        /// add_stitch_abs compares a stitch's flags against STOP to advance the color number. The
        /// values of LINE through TRIANGLE (10 to 14) also serve as byte positions into the header
        /// buffer in OpenFile.
        /// </summary>
        const int STOP = 0x03;
        const int END = 0x04;
        const int LINE = 0x0a;
        const int SATINLINE = 0x0b;
        const int ZIGZAGLINE = 0x0c;
        const int REGION = 0x0d;
        const int TRIANGLE = 0x0e;

        private const int STITCHLIST_XX_INDEX = 0;
        private const int STITCHLIST_YY_INDEX = 1;
        private const int STITCHLIST_FLAGS_INDEX = 2;
        private const int STITCHLIST_SELECTED_INDEX = 3;
        private const int STITCHLIST_COLOR_INDEX = 4;
        private const int COLORLIST_RED_INDEX = 0;
        private const int COLORLIST_GREEN_INDEX = 1;
        private const int COLORLIST_BLUE_INDEX = 2;

        //width and height of the pattern
        private int imageWidth;
        /// <summary>
        /// Read by GetWidth and GetHeight, which size the bitmap in designToBitmap; imageHeight is
        /// also added to every Y coordinate in readCSewFigSeg.
        /// </summary>
        private int imageHeight;

        //HUS header
        public List<Int64> husHeader = new List<Int64>();
        //CEmbOne header
        public List<short> embOneHeader = new List<short>();
        //CSewSegHeader or CSewSegHeader2
        public List<short> sewSegHeader = new List<short>();
        //CEmbPunchHeader
        public List<short> embPunchHeader = new List<short>();
        //CSewFigSegHeader - header for secondary section
        public List<short> sewFigSegHeader = new List<short>();
        public List<stitchBlock> blocks = new List<stitchBlock>();
        public List<stitchBlock> subblocks = new List<stitchBlock>();

        //color table for HUS sewing segment
        public List<intPair> colorTable = new List<intPair>();

        //used to calculate translations to fit design on positive coordinate axis
        private Point translateStart;

        //number of bytes preceeding stitch data
        private long startStitches = 0;

        //Local variables
        private string _filename;
        /// <summary>
        /// Stays at NotOpen when the file does not exist, with lastError left empty; the catch
        /// blocks and the header checks replace it with IOError or ParseError.
        /// </summary>
        private statusEnum readyStatus = statusEnum.NotOpen;

        private string lastError = "";
        private string husNum = "";
        /// <summary>
        /// colorWarning is set by getColorFromIndex for any index outside 0x01 to 0x1e.
        /// formatWarning, when true, makes designToBitmap skip filterStitches.
        /// </summary>
        private bool colorWarning = false;
        private bool formatWarning = false;
        private bool classWarning = false;
        private BinaryReader fileIn;
        /// <summary>
        /// Capacity counters compared against stitchIndex and colorIndex before each write;
        /// add_stitch_abs grows stitchlist by BLOCK_ALLOCATE_SIZE, and add_color grows colorlist by
        /// 64.
        /// </summary>
        private int allocated_stitches = 0;
        private int allocated_colors = 0;
        private int allocated_variables = 0;

        /// <summary>
        /// One needle position in stitchlist: xx and yy are absolute coordinates summed by
        /// add_stitch_rel, and color is the number of STOP stitches seen so far.
        /// </summary>
        public struct stitch
        {
            public int flags;
            public double xx, yy;
            public int color;
            public double a, da, l;
            public bool selected;
            public Point point;
        }

        public struct color
        {
            public int[,] rgb;
            public string description;
            public string catalog_number;
        }

        /// <summary>
        /// The first stitchlist holds this many entries, and each growth adds this many more: the
        /// stitch at index 1000 causes a resize to 2000.
        /// </summary>
        private const int BLOCK_ALLOCATE_SIZE = 1000;

        //descriptions of the interpreted embroidery data
        public color[] colorlist;
        public int colorIndex = 0;
        /// <summary>
        /// stitchIndex is both the count of filled stitches and the slot for the next one;
        /// colorIndex works the same way for colorlist.
        /// </summary>
        public stitch[] stitchlist;
        public int stitchIndex = 0;

        //constructor for hus embroidery file
        public HUSFile(string filename)
        {
            // All parsing happens here, so a finished constructor does not mean a usable design;
            // check getStatus afterwards.
            OpenFile(filename);
        }

        //opens and parses hus file, will set status values if anything goes wrong
        private void OpenFile(string filename)
        {
            try
            {
                // A missing file skips everything and leaves the object with null arrays.
                if (IsExistingFile(filename))
                {
                    allocated_stitches = BLOCK_ALLOCATE_SIZE;
                    _filename = filename;

                    // With Latin-1 encoding each ReadChar consumes exactly one byte and keeps its
                    // value, so buffer[i] lines up with byte i of the file.
                    using (fileIn = new BinaryReader(File.Open(filename, FileMode.Open, FileAccess.Read), System.Text.Encoding.GetEncoding(28591)))
                    {
                        // Only the first 42 entries are filled, one per header byte, because
                        // Latin-1 maps each byte to a char of the same value (0 to 255).
                        char[] buffer = new char[65];
                        for (int i = 0; i < 42; i++)
                        {
                            char val = fileIn.ReadChar();
                            buffer[i] = val;
                        }

                        // The file must start with a fixed four-byte signature; anything else is
                        // rejected before more bytes are read.
                        if (buffer[0] != '[' || buffer[1] != 0xaf || buffer[2] != 0xc8 || buffer[3] != 0x00)
                        {
                            readyStatus = statusEnum.ParseError;
                            lastError = "This is not a HUS file";
                            fileIn.Close();
                            return;
                        }
                        // Fields are little-endian. For bytes 0x10 0x27 0x00 0x00 the count is
                        // 0x10 + (0x27 << 8) = 10000.
                        int numberOfStitches = buffer[4] + (buffer[5] << 8) + (buffer[6] << 16) + (buffer[7] << 24);
                        // buffer[LINE], buffer[SATINLINE], buffer[ZIGZAGLINE], buffer[REGION] and
                        // buffer[TRIANGLE] are bytes 10 to 14, because those constants hold the
                        // values 0x0a to 0x0e.
                        int numberOfColors = buffer[8] + (buffer[9] << 8) + (buffer[LINE] << 16) + (buffer[SATINLINE] << 24);
                        int colorTableOffset = buffer[ZIGZAGLINE] + (buffer[REGION] << 8);
                        int colorTableEndOffset = buffer[TRIANGLE] + (buffer[15] << 8);
                        int unknownFieldOne = buffer[16] + (buffer[17] << 8);
                        int unknownFieldTwo = buffer[18] + (buffer[19] << 8);
                        int unknownFieldThree = buffer[20] + (buffer[21] << 8) + (buffer[22] << 16) + (buffer[23] << 24);
                        int unknownFieldFour = buffer[24] + (buffer[25] << 8) + (buffer[26] << 16) + (buffer[27] << 24);
                        int decorationsOffset = buffer[28] + (buffer[29] << 8) + (buffer[30] << 16) + (buffer[31] << 24);
                        int subitemsOffset = buffer[32] + (buffer[33] << 8) + (buffer[34] << 16) + (buffer[35] << 24);
                        int fillOffset = buffer[36] + (buffer[37] << 8) + (buffer[38] << 16) + (buffer[39] << 24);
                        int borderOffset = buffer[40] + (buffer[41] << 8);

                        // After the 42-byte header the stream sits at byte 42, so this is the size
                        // of everything that follows the header.
                        long remainingBytes = fileIn.BaseStream.Length - fileIn.BaseStream.Position;
                        // A top byte of 0x80 or more makes the shifted sum negative. Each color
                        // entry takes two bytes, so a count larger than half the remaining bytes
                        // cannot fit in the file and is rejected before any array is allocated.
                        if (numberOfStitches < 0 || numberOfColors < 0 || numberOfColors > remainingBytes / 2)
                        {
                            readyStatus = statusEnum.ParseError;
                            lastError = "The HUS file header does not match the file contents";
                            fileIn.Close();
                            return;
                        }

                        // The stitch array starts at 1000 slots. The color array matches the
                        // header count, which reallocateColorlist keeps as a minimum length when
                        // add_color grows it.
                        stitchlist = new stitch[allocated_stitches];
                        colorlist = new color[numberOfColors];

                        //color table
                        for (int i = 0; i < numberOfColors; i++)
                        {
                            //grab 2 bytes
                            char val = fileIn.ReadChar();
                            // The second byte is read only to step over the two-byte entry; just
                            // the first byte chooses the palette color.
                            char val2 = fileIn.ReadChar();
                            int colVal = Convert.ToInt32(val);
                            // Indices outside the palette come back white and set colorWarning, so
                            // an unknown entry does not stop the parse.
                            Color col = getColorFromIndex(colVal);
                            int[,] rgb = { { col.R, col.G, col.B } };
                            add_color(rgb, "", "");
                        }

                        // Appends nine stitches by relative offsets, starting from the origin:
                        // (10,0), (20,10), (30,20), (30,20), (40,30), (50,30), (60,40), (70,40)
                        // and (75,45). The flags of 3 on the second, fifth and seventh stitches
                        // are STOP, so the stored colors run 0,1,1,1,2,2,3,3,3.
                        int ff = 0;
                        add_stitch_rel(10, 0, ff, false);

                        ff = 3;
                        add_stitch_rel(10, 10, ff, false);

                        ff = 0;
                        add_stitch_rel(10, 10, ff, false);

                        ff = 0;
                        add_stitch_rel(0, 0, ff, false);

                        ff = 3;
                        add_stitch_rel(10, 10, ff, false);

                        ff = 0;
                        add_stitch_rel(10, 0, ff, false);

                        ff = 3;
                        add_stitch_rel(10, 10, ff, false);

                        ff = 0;
                        add_stitch_rel(10, 0, ff, false);

                        // The final stitch carries flag 4 (END); add_stitch_abs does not treat it
                        // specially, so it keeps color 3.
                        ff = 4;
                        add_stitch_rel(5, 5, ff, false);
                    }

                    // The using block has already disposed the reader, so this Close runs on a
                    // closed reader.
                    fileIn.Close();
                }
            }
            catch (IOException ex)
            {
                // A truncated file ends up here, because EndOfStreamException from ReadChar or
                // ReadInt16 is an IOException. Every other exception is treated as a ParseError
                // below.
                readyStatus = statusEnum.IOError;
                lastError = ex.Message;
                if (fileIn != null)
                {
                    fileIn.Close();
                }
            }
            catch (Exception ex)
            {
                readyStatus = statusEnum.ParseError;
                lastError = ex.Message;
                if (fileIn != null)
                {
                    fileIn.Close();
                }
            }
        }

        //reads the stitch sections until an end marker is found
        private void readCSewFigSeg(BinaryReader file)
        {
            // Records the offset where stitch data begins, for getDebugInfo. This uses the shared
            // fileIn stream, while all reads below go through the file parameter.
            startStitches = fileIn.BaseStream.Position;
            bool done = false;
            int xx = -100;
            int yy = -100;
            stitchBlock s;
            int xVal1;
            int color = 0;
            int xVal2;
            List<Point> stitch = new List<Point>();
            s = new stitchBlock();
            // Each record is three Int16 values: one checked only for the sentinel, a color
            // number, and a point count. After these come count pairs of x and y, then one more
            // Int16 and the end-of-block bytes.
            while (!done)
            {
                xx = 0;
                yy = 0;
                xVal1 = file.ReadInt16();
                // The value 16716 in any of the three record fields stops the whole section at
                // once. The points gathered so far go through the final check below the loop.
                if (xVal1 == 16716)
                {
                    break;
                }
                color = file.ReadInt16(); //this represents a color number
                if (color == 16716)
                {
                    break;
                }
                xVal2 = file.ReadInt16();
                if (xVal2 == 16716)
                {
                    break;
                }
                // A negative count skips the inner loop, and the outer loop reads the next record
                // while the points gathered so far are kept.
                while (xVal2 >= 0)
                {
                    xx = file.ReadInt16();
                    // This value leaves the inner loop without closing the block, so the points
                    // gathered so far carry on into the next record.
                    if (xx == -32765) //0x8003
                    {
                        break;
                    }
                    //are we on a new block?
                    if (xVal2 == 0)
                    {
                        // Reached after the count has been decremented to zero. The Int16 just
                        // read into xx is consumed here, then 24 bytes are skipped; a following -1
                        // marks the last block. For a count of 2 this means two x,y pairs, one
                        // extra Int16, 24 bytes, the flag word, and 48 more bytes.
                        file.ReadBytes(24);
                        if (file.ReadInt16() == -1)
                        {
                            done = true;
                        }
                        // Copies the points into a fresh array so that clearing the list below
                        // does not touch the stored block.
                        s.stitches = new Point[stitch.Count];
                        stitch.CopyTo(s.stitches);
                        s.colorIndex = color;
                        s.color = getColorFromIndex(color);
                        s.stitchesTotal = stitch.Count;
                        blocks.Add(s);
                        stitch = new List<Point>();
                        s = new stitchBlock();
                        // Skips the 48 bytes that follow a block before the next record begins.
                        file.ReadBytes(48);

                        break;
                    }
                    // A coordinate of 16716 or 8224 ends the section, and the unfinished block
                    // goes through the final check below the loop.
                    if (xx == 16716 || xx == 8224) //0x2020
                    {
                        done = true;
                        break;
                    }
                    yy = file.ReadInt16();
                    if (yy == 16716 || yy == 8224) //0x2020
                    {
                        done = true;
                        break;
                    }
                    // Shifts each point by minus translateStart and down by imageHeight.
                    // designToBitmap adds translateStart back through its transform.
                    stitch.Add(new Point(xx - translateStart.X, yy + imageHeight - translateStart.Y));
                    // The count falls once per point. When it reaches zero, the next pass still
                    // reads one Int16 before the block-end branch runs.
                    xVal2--;
                }
            }

            // Points left over when the loop ends form a last block only if there are at least
            // two, the minimum that DrawLines can draw.
            if (stitch.Count > 1)
            {
                s.stitches = new Point[stitch.Count];
                stitch.CopyTo(s.stitches);
                s.colorIndex = color;
                s.color = getColorFromIndex(color);
                s.stitchesTotal = stitch.Count;
                blocks.Add(s);
            }
        }

        /* filters out stitches that are too far away from each other
         * and returns a list of the stitches that are close together */
        private List<stitchBlock> filterStitches(List<stitchBlock> input, int threshold)
        {
            // Splits each block into runs of consecutive points that are closer together than
            // threshold, and keeps only runs of more than two points. With threshold 10 and points
            // (0,0),(1,0),(50,0),(51,0),(52,0), the first run of two is dropped at the 49-unit
            // jump. The output is one block, (50,0),(51,0),(52,0). Output blocks copy color and
            // colorIndex but not stitchesTotal.
            List<stitchBlock> output = new List<stitchBlock>();
            List<Point> localStitch = new List<Point>();
            for (int i = 0; i < input.Count; i++)//step through block
            {
                for (int j = 0; j < input[i].stitches.Length; j++)
                {
                    if (j > 0)
                    {
                        double xdiff = Math.Abs(input[i].stitches[j].X - input[i].stitches[j - 1].X);
                        double ydiff = Math.Abs(input[i].stitches[j].Y - input[i].stitches[j - 1].Y);
                        if (Math.Sqrt(Math.Pow(xdiff, 2) + Math.Pow(ydiff, 2)) < threshold)
                        {
                            // A run that starts after a long jump also takes the point just before
                            // it, since that point begins the first short segment.
                            if (localStitch.Count == 0 && j > 1)
                            {
                                localStitch.Add(input[i].stitches[j - 1]);
                            }
                            localStitch.Add(input[i].stitches[j]);
                        }
                        else
                        {
                            // Runs of two or fewer points are discarded when a long jump ends
                            // them.
                            if (localStitch.Count > 2)
                            {
                                stitchBlock s = new stitchBlock();
                                s.color = input[i].color;
                                s.colorIndex = input[i].colorIndex;
                                s.stitches = new Point[localStitch.Count];
                                localStitch.CopyTo(s.stitches);
                                output.Add(s);
                                localStitch = new List<Point>();
                            }
                            else
                            {
                                localStitch = new List<Point>();
                            }
                        }
                    }
                    else
                    {
                        localStitch.Add(input[i].stitches[j]);
                    }
                }
                // Flushes the run still open at the end of the block under the same more-than-two
                // rule.
                if (localStitch.Count > 2)
                {
                    stitchBlock s = new stitchBlock();
                    s.color = input[i].color;
                    s.colorIndex = input[i].colorIndex;
                    s.stitches = new Point[localStitch.Count];
                    localStitch.CopyTo(s.stitches);
                    output.Add(s);
                    localStitch = new List<Point>();
                }
                // Resetting for each block keeps a run from joining points of different colors.
                localStitch = new List<Point>();
            }
            return output;
        }

        public int GetWidth()
        {
            return imageWidth;
        }

        public int GetHeight()
        {
            return imageHeight;
        }

        public string GetFileName()
        {
            // Returns an empty string when the file did not exist, because _filename is set only
            // after the existence check.
            if (_filename == null)
            {
                return "";
            }
            return _filename;
        }

        public void saveDebugInfo()
        {
            // Writes next to the design, using the same path with a .txt extension, and overwrites
            // any file already there.
            StreamWriter outFile = new StreamWriter(Path.ChangeExtension(_filename, ".txt"));
            outFile.Write(getDebugInfo());
            outFile.Close();
        }

        public string getDebugInfo()
        {
            // Builds a tab-separated text dump of the header lists, block colors and sizes, the
            // color table and every block point; saveDebugInfo writes this same text.
            StringWriter outFile = new StringWriter();
            String Row = "";
            outFile.WriteLine("HUS header");
            outFile.WriteLine("HUS number:\t" + husNum);
            for (int i = 0; i < husHeader.Count; i++)
            {
                Row = (i + 1).ToString();
                outFile.WriteLine(Row + "\t" + husHeader[i].ToString());
            }
            if (embOneHeader.Count > 0)
            {
                outFile.WriteLine("CEmbOne header");
                for (int i = 0; i < embOneHeader.Count; i++)
                {
                    // Positions 22 to 25 of the CEmbOne header get names; every other position is
                    // labelled with its 1-based number.
                    switch (i + 1)
                    {
                        case 22:
                            Row = "translate x";
                            break;
                        case 23:
                            Row = "translate y";
                            break;
                        case 24:
                            Row = "width";
                            break;
                        case 25:
                            Row = "height";
                            break;
                        default:
                            Row = (i + 1).ToString();
                            break;
                    }
                    outFile.WriteLine(Row + "\t" + embOneHeader[i].ToString());
                }
            }
            if (embPunchHeader.Count > 0)
            {
                outFile.WriteLine("CEmbPunch header");
                for (int i = 0; i < embPunchHeader.Count; i++)
                {
                    Row = (i + 1).ToString();
                    outFile.WriteLine(Row + "\t" + embPunchHeader[i].ToString());
                }
            }
            outFile.WriteLine("stitches start: " + startStitches.ToString());
            outFile.WriteLine("block info");
            outFile.WriteLine("number\tcolor\tstitches");
            for (int i = 0; i < blocks.Count; i++)
            {
                outFile.WriteLine((i + 1).ToString() + "\t" + blocks[i].colorIndex.ToString() + "\t" + blocks[i].stitchesTotal.ToString());
            }

            outFile.WriteLine("color table");
            outFile.WriteLine("number\ta\tb");
            for (int i = 0; i < colorTable.Count; i++)
            {
                outFile.WriteLine((i + 1).ToString() + "\t" + colorTable[i].a + ", " + colorTable[i].b);
            }
            if (blocks.Count > 0)
            {
                outFile.WriteLine("Extended stitch debug info");
                for (int i = 0; i < blocks.Count; i++)
                {
                    outFile.WriteLine("block " + (i + 1).ToString() + " start");
                    for (int j = 0; j < blocks[i].stitches.Length; j++)
                    {
                        outFile.WriteLine(blocks[i].stitches[j].X.ToString() + ", " + blocks[i].stitches[j].Y.ToString());
                    }
                }

            }
            // A StringWriter still returns its text after Close, so the dump is not lost.
            outFile.Close();
            return outFile.ToString();
        }

        public statusEnum getStatus()
        {
            return readyStatus;
        }

        public string getLastError()
        {
            return lastError;
        }

        public bool getColorWarning()
        {
            return colorWarning;
        }

        public bool getFormatWarning()
        {
            return formatWarning;
        }

        public bool getClassWarning()
        {
            return classWarning;
        }

        private Color getColorFromIndex(int index)
        {
            Color color;
            Color color2;
            // Maps palette indices 0x01 to 0x1e to fixed RGB values; 0x0d and 0x11 both give
            // white.
            switch (index)
            {
                case 0x01:
                    color = System.Drawing.Color.FromArgb(0, 0, 0);
                    color2 = System.Drawing.Color.FromArgb(0, 0, 0);
                    break;
                case 0x02:
                    color = System.Drawing.Color.FromArgb(0, 0, 255);
                    color2 = System.Drawing.Color.FromArgb(0, 0, 255);
                    break;
                case 0x03:
                    color = System.Drawing.Color.FromArgb(0, 255, 0);
                    color2 = System.Drawing.Color.FromArgb(0, 255, 0);
                    break;
                case 0x04:
                    color = System.Drawing.Color.FromArgb(255, 0, 0);
                    color2 = System.Drawing.Color.FromArgb(255, 0, 0);
                    break;
                case 0x05:
                    color = System.Drawing.Color.FromArgb(255, 0, 255);
                    color2 = System.Drawing.Color.FromArgb(255, 0, 255);
                    break;
                case 0x06:
                    color = System.Drawing.Color.FromArgb(255, 255, 0);
                    color2 = System.Drawing.Color.FromArgb(255, 255, 0);
                    break;
                case 0x07:
                    color = System.Drawing.Color.FromArgb(127, 127, 127);
                    color2 = System.Drawing.Color.FromArgb(127, 127, 127);
                    break;
                case 0x08:
                    color = System.Drawing.Color.FromArgb(51, 154, 255);
                    color2 = System.Drawing.Color.FromArgb(51, 154, 255);
                    break;
                case 0x09:
                    color = System.Drawing.Color.FromArgb(51, 204, 102);
                    color2 = System.Drawing.Color.FromArgb(51, 204, 102);
                    break;
                case 0x0a:
                    color = System.Drawing.Color.FromArgb(255, 127, 0);
                    color2 = System.Drawing.Color.FromArgb(255, 127, 0);
                    break;
                case 0x0b:
                    color = System.Drawing.Color.FromArgb(255, 160, 180);
                    color2 = System.Drawing.Color.FromArgb(255, 160, 180);
                    break;
                case 0x0c:
                    color = System.Drawing.Color.FromArgb(153, 75, 0);
                    color2 = System.Drawing.Color.FromArgb(153, 75, 0);
                    break;
                case 0x0d:
                    color = System.Drawing.Color.FromArgb(255, 255, 255);
                    color2 = System.Drawing.Color.FromArgb(255, 255, 255);
                    break;
                case 0x0e:
                    color = System.Drawing.Color.FromArgb(0, 0, 127);
                    color2 = System.Drawing.Color.FromArgb(0, 0, 127);
                    break;
                case 0x0f:
                    color = System.Drawing.Color.FromArgb(0, 127, 0);
                    color2 = System.Drawing.Color.FromArgb(0, 127, 0);
                    break;
                case 0x10:
                    color = System.Drawing.Color.FromArgb(127, 0, 0);
                    color2 = System.Drawing.Color.FromArgb(127, 0, 0);
                    break;
                case 0x11:
                    color = System.Drawing.Color.FromArgb(255, 255, 255);
                    color2 = System.Drawing.Color.FromArgb(255, 255, 255);
                    break;
                case 0x12:
                    color = System.Drawing.Color.FromArgb(255, 127, 127);
                    color2 = System.Drawing.Color.FromArgb(255, 127, 127);
                    break;
                case 0x13:
                    color = System.Drawing.Color.FromArgb(127, 0, 127);
                    color2 = System.Drawing.Color.FromArgb(127, 0, 127);
                    break;
                case 0x14:
                    color = System.Drawing.Color.FromArgb(255, 127, 255);
                    color2 = System.Drawing.Color.FromArgb(255, 127, 255);
                    break;
                case 0x15:
                    color = System.Drawing.Color.FromArgb(200, 200, 0);
                    color2 = System.Drawing.Color.FromArgb(200, 200, 0);
                    break;

                case 0x16:
                    color = System.Drawing.Color.FromArgb(255, 255, 153);
                    color2 = System.Drawing.Color.FromArgb(255, 255, 153);
                    break;
                case 0x17:
                    color = System.Drawing.Color.FromArgb(60, 60, 60);
                    color2 = System.Drawing.Color.FromArgb(60, 60, 60);
                    break;
                case 0x18:
                    color = System.Drawing.Color.FromArgb(192, 192, 192);
                    color2 = System.Drawing.Color.FromArgb(192, 192, 192);
                    break;
                case 0x19:
                    color = System.Drawing.Color.FromArgb(232, 63, 0);
                    color2 = System.Drawing.Color.FromArgb(232, 63, 0);
                    break;
                case 0x1a:
                    color = System.Drawing.Color.FromArgb(255, 165, 65);
                    color2 = System.Drawing.Color.FromArgb(255, 165, 65);
                    break;
                case 0x1b:
                    color = System.Drawing.Color.FromArgb(255, 102, 122);
                    color2 = System.Drawing.Color.FromArgb(255, 102, 122);
                    break;
                case 0x1c:
                    color = System.Drawing.Color.FromArgb(255, 204, 204);
                    color2 = System.Drawing.Color.FromArgb(255, 204, 204);
                    break;
                case 0x1d:
                    color = System.Drawing.Color.FromArgb(115, 40, 0);
                    color2 = System.Drawing.Color.FromArgb(115, 40, 0);
                    break;
                case 0x1e:
                    color = System.Drawing.Color.FromArgb(175, 90, 10);
                    color2 = System.Drawing.Color.FromArgb(175, 90, 10);
                    break;
                // Index 0 and anything above 0x1e fall back to white and raise colorWarning
                // instead of failing.
                default:
                    color = System.Drawing.Color.White;
                    color2 = System.Drawing.Color.White;
                    colorWarning = true;
                    break;
            }
            return color;
        }
        public Bitmap designToBitmap(float threadThickness, bool filterUglyStitches, int filterUglyStitchesThreshold)
        {
            try
            {
                // Adds one thread width of margin on each side so that round caps at the edges are
                // not clipped. A thickness of 2.5 adds 5 pixels to each dimension after
                // truncation.
                Bitmap returnBitmap = new Bitmap(System.Convert.ToInt32(GetWidth()) + (int)(threadThickness * 2), System.Convert.ToInt32(GetHeight()) + (int)(threadThickness * 2));
                Graphics criticalGraphics = Graphics.FromImage(returnBitmap);
                // Adding translateStart back cancels the offset subtracted in readCSewFigSeg, so a
                // point read at x is drawn at x plus threadThickness.
                criticalGraphics.TranslateTransform(threadThickness + translateStart.X, threadThickness + translateStart.Y);
                List<stitchBlock> localBlocks;
                // Filtering works on a copy; the stored blocks are never changed.
                if (filterUglyStitches && !formatWarning)
                {
                    localBlocks = filterStitches(blocks, filterUglyStitchesThreshold);
                }
                else
                {
                    localBlocks = blocks;
                }
                for (int i = 0; i < localBlocks.Count; i++)
                {
                    // DrawLines needs at least two points, so single-point blocks are skipped.
                    if (localBlocks[i].stitches.Length > 1)
                    {
                        Pen blockPen = new Pen(localBlocks[i].color, threadThickness);
                        blockPen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                        blockPen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                        blockPen.LineJoin = LineJoin.Round;
                        criticalGraphics.SmoothingMode = SmoothingMode.HighQuality;
                        criticalGraphics.DrawLines(blockPen, localBlocks[i].stitches);
                        blockPen.Dispose();
                    }
                }
                criticalGraphics.Dispose();
                return returnBitmap;
            }
            catch (Exception ex)
            {
                // Any drawing error makes the method return null, and the exception details are
                // not kept.
                string another = ex.Message;
                string another2 = ex.StackTrace;
                return null;
            }
        }
        public bool IsExistingFile(string filePath)
        {
            bool isExisting = false;
            FileFunctions ff = new FileFunctions();
            // Delegates the check to FileFunctions, so its handling of null or malformed paths
            // decides what OpenFile does.
            isExisting = ff.IsExistingFile(filePath);
            ff = null;
            return isExisting;
        }

        /** used to copy the stitchlist when we run out of memory **/
        private stitch[] reallocateStitchlist(stitch[] oldstitchlist, int allocatedBlockSize)
        {
            // The new array is at least as long as the old one, so every old entry fits at its own
            // index, and indices beyond the old length stay default.
            stitch[] newstitchlist = new stitch[Math.Max(oldstitchlist.Length, allocatedBlockSize)];
            int i = 0;
            foreach (stitch s in oldstitchlist)
            {
                newstitchlist[i] = s;
                i++;
            }
            return newstitchlist;
        }
        private color[] reallocateColorlist(color[] oldcolorlist, int allocatedBlockSize)
        {
            color[] newcolorlist = new color[Math.Max(oldcolorlist.Length, allocatedBlockSize)];
            int i = 0;
            foreach (color c in oldcolorlist)
            {
                newcolorlist[i] = c;
                i++;
            }
            return newcolorlist;
        }

        private int add_color(int[,] rgb, string description, string catalog_number)
        {
            //if we need more bytes than are allocated,
            //increase by 64
            if (allocated_colors < colorIndex + 1)
            {
                // Colors grow 64 slots at a time. The first call always enters here, because
                // allocated_colors starts at zero even when colorlist was sized from the header.
                allocated_colors += 64;
                colorlist = reallocateColorlist(colorlist, allocated_colors);
            }

            // An empty list here means the array could not be grown.
            if (colorlist.Length == 0)
            {
                readyStatus = statusEnum.ParseError;
                lastError = "ERROR: failed to realloc %d bytes in add_color().\n" + allocated_colors;
                return 0;
            }
            else
            {
                colorlist[colorIndex].rgb = rgb;
                colorlist[colorIndex].description = description;
                colorlist[colorIndex].catalog_number = catalog_number;
                colorIndex++;
                return colorIndex;
            }

        }

        /**
         Appends stitches to stitchlist (arranged in an array of stitches) at absolute coordinates
         **/
        private int add_stitch_abs(double x, double y, int flags, bool selected)
        {
            // Grows the array when the next write would reach past the tracked capacity, so the
            // write below always has a slot.
            if (allocated_stitches < stitchIndex + 1)
            {
                allocated_stitches += BLOCK_ALLOCATE_SIZE;
                stitchlist = reallocateStitchlist(stitchlist, allocated_stitches);
            }
            if (stitchlist.Length == 0)
            {
                readyStatus = statusEnum.ParseError;
                lastError = "ERROR: failed to realloc %d bytes in add_stitch_abs().\n" + allocated_stitches;
                return 0;
            }
            else
            {
                stitchlist[stitchIndex].xx = x;
                stitchlist[stitchIndex].yy = y;
                stitchlist[stitchIndex].flags = flags;
                stitchlist[stitchIndex].selected = selected;
                // A stitch inherits the previous stitch's color number; only the first stitch
                // starts at 0, whatever its flags.
                if (stitchIndex == 0)//first stitch
                {
                    stitchlist[stitchIndex].color = 0;
                }
                else
                {
                    stitchlist[stitchIndex].color = stitchlist[stitchIndex - 1].color;
                    // Each STOP stitch starts the next color. Three STOP stitches after color 0
                    // give color 3.
                    if (flags == STOP)
                        stitchlist[stitchIndex].color++;
                }
                stitchIndex++;
                return stitchIndex; //success!
            }
        }
        private int add_stitch_rel(double dx, double dy, int flags, bool selected)
        {
            double new_x, new_y;
            // Positions are cumulative: each offset is added to the previous stitch's absolute
            // position, and the first one is taken from the origin.
            if (stitchIndex > 0)
            {
                new_x = stitchlist[stitchIndex - 1].xx + (dx);
                new_y = stitchlist[stitchIndex - 1].yy + (dy);
            }
            else
            {
                new_x = dx;
                new_y = dy;
            }
            return add_stitch_abs(new_x, new_y, flags, selected);
        }
        private bool isNumber(String numberText)
        {
            try
            {
                // Any parse failure returns false. A null string returns true, because
                // Convert.ToInt32 returns 0 for null.
                int tester = Convert.ToInt32(numberText);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
