using System.Drawing;
using System.Windows;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ConvertController
{
    /// <summary>
    /// stitchBlock - represents a single and indivisable chunk of stitches 
    /// containing the color of the stitch, and the collection of stitches (the stitch data)
    /// 
    /// this structure simplifies the previous structure which relied on dictionaries of points
    /// two dictionaries for every stitch block - one for X and one for Y, where the index of the point was the same
    /// </summary>
    public class stitchBlock
    {
        public Color color;
        public int colorIndex;
        public int stitchesTotal;
        /// <summary>
        /// Positions are System.Drawing.Point; the qualified name is needed because System.Windows
        /// is also imported and defines its own Point. The array is null until assigned.
        /// </summary>
        public System.Drawing.Point[] stitches;
        public bool jumpStitch;

        /// <summary>
        /// empty stitch block
        /// </summary>
        public stitchBlock()
        {
            // Only colour gets a default; the other fields keep zero, null and false.
            color = Color.Black;
        }
    }
}
