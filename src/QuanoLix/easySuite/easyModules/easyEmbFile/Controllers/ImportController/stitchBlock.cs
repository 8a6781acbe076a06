/*
 * Plain data holder for one block of stitch points with its color, color index, stitch total and
 * jump flag.
 */
using System.Drawing;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ImportController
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
            // Only color gets a default; stitches stays null, the counts zero and jumpStitch false
            // until a caller fills them.
            color = Color.Black;
        }
    }
}
