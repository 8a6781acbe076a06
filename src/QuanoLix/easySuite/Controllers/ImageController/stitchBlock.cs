/*
 * Plain data holder for a run of stitch points that share one color, color index and jump flag.
 */
using System.Drawing;

namespace QuanoLix.easySuite.Controllers.ImageController
{
    public class stitchBlock
    {
        public Color color;
        public int colorIndex;
        public int stitchesTotal;
        public Point[] stitches;
        public bool jumpStitch;

        public stitchBlock()
        {
            // Avoids the default Color.Empty when a caller sets no color.
            color = Color.Black;
        }
    }
}
