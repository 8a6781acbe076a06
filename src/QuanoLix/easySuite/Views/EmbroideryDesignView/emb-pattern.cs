using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using QuanoLix.easySuite.Controllers.Logger;

namespace QuanoLix.easySuite.Views.EmbroideryDesignView
{
    /// <summary>
    /// A design held as its stitches and threads, for the formats the thumbnail control does not
    /// read. Positions are in hundredths of an inch, the unit EmbroideryDesignForm reads the size
    /// in. Like the other emb_ classes, a pattern is passed as a one-element array.
    /// </summary>
    public class emb_pattern
    {
        #region CONSTANTS
        private const string MODULENAME = "easySuite.EmbroideryDesignView.emb_pattern";

        // stitch flags
        private const int NORMAL = 0;
        private const int JUMP = 1;
        private const int STOP = 4;
        private const int END = 16;

        // HUSFile's stitch flags
        private const int HUS_JUMP = 0x02;
        private const int HUS_STOP = 0x03;
        private const int HUS_END = 0x04;

        // tenths of a millimetre in a hundredth of an inch
        private const double HUS_UNITS_PER_HUNDREDTH_INCH = 2.54;
        #endregion

        #region LOGGERS INITIALIZATION
        private ErrorLogger errorLogger = new ErrorLogger();
        #endregion

        /// <summary>
        /// An empty pattern: no stitches and no threads.
        /// </summary>
        public EmbPatternModel[] embPattern_create()
        {
            EmbPatternModel[] p = new EmbPatternModel[1];
            p[0] = new EmbPatternModel();
            p[0].stitchList = new EmbStitchModel[0];
            p[0].threadList = new EmbThreadListModel[0];
            return p;
        }

        /// <summary>
        /// Reads a design file into the pattern. Returns 1 when read and 0 otherwise. The format
        /// comes from the extension; HUS is read through HUSFile.
        /// </summary>
        public int embPattern_read(EmbPatternModel[] p, string fileName)
        {
            if (p == null || p[0] == null)
            {
                errorLogger.LogError(MODULENAME, "embPattern_read(EmbPatternModel[] p, string fileName)", "emb-pattern.c embPattern_read(), p argument is null\n", "");
                return 0;
            }
            if (string.IsNullOrEmpty(fileName))
            {
                errorLogger.LogError(MODULENAME, "embPattern_read(EmbPatternModel[] p, string fileName)", "emb-pattern.c embPattern_read(), fileName argument is null\n", "");
                return 0;
            }

            string ext = System.IO.Path.GetExtension(fileName).ToLower();
            if (ext == ".hus")
            {
                return readHus(p, fileName);
            }

            errorLogger.LogError(MODULENAME, "embPattern_read(EmbPatternModel[] p, string fileName)", "emb-pattern.c embPattern_read(), unsupported file type: " + ext + "\n", fileName);
            return 0;
        }

        private int readHus(EmbPatternModel[] p, string fileName)
        {
            HUSFile husFile = new HUSFile(fileName);
            if (husFile.stitchlist == null || husFile.colorlist == null || husFile.stitchIndex == 0)
            {
                errorLogger.LogError(MODULENAME, "readHus(EmbPatternModel[] p, string fileName)", "emb-pattern.c readHus(), " + husFile.getLastError() + "\n", fileName);
                return 0;
            }

            p[0].threadList = new EmbThreadListModel[husFile.colorIndex];
            for (int i = 0; i < husFile.colorIndex; i++)
            {
                EmbColorModel color = new EmbColorModel();
                color.r = (byte)husFile.colorlist[i].rgb[0, 0];
                color.g = (byte)husFile.colorlist[i].rgb[0, 1];
                color.b = (byte)husFile.colorlist[i].rgb[0, 2];
                p[0].threadList[i] = new EmbThreadListModel();
                p[0].threadList[i].thread = new EmbThreadModel();
                p[0].threadList[i].thread.color = color;
            }

            p[0].stitchList = new EmbStitchModel[husFile.stitchIndex];
            for (int i = 0; i < husFile.stitchIndex; i++)
            {
                HUSFile.stitch s = husFile.stitchlist[i];
                EmbStitchModel stitch = new EmbStitchModel();
                stitch.x = s.xx / HUS_UNITS_PER_HUNDREDTH_INCH;
                stitch.y = s.yy / HUS_UNITS_PER_HUNDREDTH_INCH;
                stitch.color = s.color;
                switch (s.flags)
                {
                    case HUS_JUMP:
                        stitch.flags = JUMP;
                        break;
                    case HUS_STOP:
                        stitch.flags = STOP;
                        break;
                    case HUS_END:
                        stitch.flags = END;
                        break;
                    default:
                        stitch.flags = NORMAL;
                        break;
                }
                p[0].stitchList[i] = stitch;
            }
            return 1;
        }

        /// <summary>
        /// The smallest rectangle holding every stitch. An empty pattern gives an empty rectangle
        /// at 0, 0.
        /// </summary>
        public EmbRectModel embPattern_calcBoundingBox(EmbPatternModel[] p)
        {
            EmbRectModel bounds = new EmbRectModel();
            if (p == null || p[0] == null || p[0].stitchList == null || p[0].stitchList.Length == 0)
            {
                return bounds;
            }

            bounds.left = bounds.right = p[0].stitchList[0].x;
            bounds.top = bounds.bottom = p[0].stitchList[0].y;
            foreach (EmbStitchModel s in p[0].stitchList)
            {
                bounds.left = Math.Min(bounds.left, s.x);
                bounds.right = Math.Max(bounds.right, s.x);
                bounds.top = Math.Min(bounds.top, s.y);
                bounds.bottom = Math.Max(bounds.bottom, s.y);
            }
            return bounds;
        }

        /// <summary>
        /// Draws the stitches one pixel to a hundredth of an inch, each in its thread's colour
        /// (black where the pattern has no thread for it), with lines threadThickness wide. Jumps
        /// and colour changes are not drawn. Returns null for an empty pattern.
        /// </summary>
        public Image embPattern_getImage(EmbPatternModel[] p, float threadThickness)
        {
            if (p == null || p[0] == null || p[0].stitchList == null || p[0].stitchList.Length == 0)
            {
                return null;
            }

            EmbRectModel bounds = embPattern_calcBoundingBox(p);
            int margin = (int)Math.Ceiling(threadThickness);
            Bitmap image = new Bitmap((int)Math.Ceiling(bounds.right - bounds.left) + margin * 2 + 1, (int)Math.Ceiling(bounds.bottom - bounds.top) + margin * 2 + 1);
            using (Graphics graphics = Graphics.FromImage(image))
            {
                graphics.Clear(Color.White);
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                EmbStitchModel previous = null;
                foreach (EmbStitchModel s in p[0].stitchList)
                {
                    if (previous != null && s.flags == NORMAL && previous.flags == NORMAL && s.color == previous.color)
                    {
                        Color color = Color.Black;
                        if (p[0].threadList != null && s.color >= 0 && s.color < p[0].threadList.Length)
                        {
                            EmbColorModel c = p[0].threadList[s.color].thread.color;
                            color = Color.FromArgb(c.r, c.g, c.b);
                        }
                        using (Pen pen = new Pen(color, threadThickness))
                        {
                            pen.StartCap = LineCap.Round;
                            pen.EndCap = LineCap.Round;
                            graphics.DrawLine(pen,
                                (float)(previous.x - bounds.left + margin), (float)(previous.y - bounds.top + margin),
                                (float)(s.x - bounds.left + margin), (float)(s.y - bounds.top + margin));
                        }
                    }
                    previous = s;
                }
            }
            return image;
        }

        /// <summary>
        /// Empties the pattern. The caller's array is left holding null.
        /// </summary>
        public void embPattern_free(EmbPatternModel[] p)
        {
            if (p != null)
            {
                Array.Clear(p, 0, p.Length);
            }
        }
    }

    /// <summary>
    /// A design: its stitches in sewing order and its threads in colour order.
    /// </summary>
    public class EmbPatternModel
    {
        private EmbStitchModel[] stitchList_;
        private EmbThreadListModel[] threadList_;

        public EmbStitchModel[] stitchList
        {
            get { return this.stitchList_; }
            set { this.stitchList_ = value; }
        }

        public EmbThreadListModel[] threadList
        {
            get { return this.threadList_; }
            set { this.threadList_ = value; }
        }
    }

    /// <summary>
    /// One stitch at an absolute position; color is the index of its thread in the pattern's
    /// thread list, and flags one of emb_pattern's stitch flags.
    /// </summary>
    public class EmbStitchModel
    {
        private double x_;
        private double y_;
        private int flags_;
        private int color_;

        public double x
        {
            get { return this.x_; }
            set { this.x_ = value; }
        }

        public double y
        {
            get { return this.y_; }
            set { this.y_ = value; }
        }

        public int flags
        {
            get { return this.flags_; }
            set { this.flags_ = value; }
        }

        public int color
        {
            get { return this.color_; }
            set { this.color_ = value; }
        }
    }
}
