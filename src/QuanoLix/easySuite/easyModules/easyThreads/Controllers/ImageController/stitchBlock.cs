/*
 * Holds one block of stitch points with its color, color index, stitch count and jump flag.
 */
using System.Drawing;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.ImageController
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
            // Only the color is set here; the other fields keep their defaults of zero, null and
            // false.
            color = Color.Black;
        }
    }
}
