// Stand-in for PESFile, the outside PES reader and renderer that the design viewer and the image
// manager call (new PESFile(path), then designToBitmap). It reads the PES file's stitches and
// thread colours (through StitchDesign) and draws each colour's stitching as lines, one pixel per
// 0.1 mm.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using EmbroideryStandIns;
using QuanoLix.easySuite.Controllers.ImageController;

namespace QuanoLix.easySuite.Views.EmbroideryDesignView
{
	public class PESFile
	{
		private List<stitchBlock> blocks = new List<stitchBlock>();
		private Rectangle bounds;
		private statusEnum readyStatus = statusEnum.NotOpen;

		public PESFile( string filename ) {
			try {
				StitchDesign design = StitchDesign.Read( filename );
				bounds = design.Bounds;
				foreach ( StitchRun run in design.Runs() ) {
					stitchBlock block = new stitchBlock();
					Color? colour = design.BlockColour( run.ColourBlock );
					block.color = colour.HasValue ? colour.Value : Color.Black;
					block.colorIndex = run.ColourBlock;
					block.stitches = run.Points.ToArray();
					block.stitchesTotal = block.stitches.Length;
					blocks.Add( block );
				}
				readyStatus = statusEnum.Ready;
			}
			catch ( StitchFormatException ) {
				readyStatus = statusEnum.ParseError;
			}
			catch ( System.IO.IOException ) {
				readyStatus = statusEnum.IOError;
			}
			catch ( Exception ) {
				readyStatus = statusEnum.ReadError;
			}
		}

		/// <summary>
		/// Draws the design on a white bitmap with lines threadThickness wide. With
		/// filterUglyStitches, a stitch at least filterUglyStitchesThreshold long (in 0.1 mm) is
		/// left out. Returns null when the file could not be read.
		/// </summary>
		public Bitmap designToBitmap( float threadThickness, bool filterUglyStitches, int filterUglyStitchesThreshold ) {
			if ( readyStatus != statusEnum.Ready )
				return null;

			int margin = ( int ) Math.Ceiling( threadThickness );
			Bitmap bitmap = new Bitmap( Math.Max( 1, bounds.Width ) + margin * 2, Math.Max( 1, bounds.Height ) + margin * 2 );
			using ( Graphics graphics = Graphics.FromImage( bitmap ) ) {
				graphics.Clear( Color.White );
				graphics.SmoothingMode = SmoothingMode.HighQuality;
				graphics.TranslateTransform( margin - bounds.Left, margin - bounds.Top );
				foreach ( stitchBlock block in blocks ) {
					using ( Pen pen = new Pen( block.color, threadThickness ) ) {
						pen.StartCap = LineCap.Round;
						pen.EndCap = LineCap.Round;
						pen.LineJoin = LineJoin.Round;
						foreach ( Point[] line in splitLongStitches( block.stitches, filterUglyStitches, filterUglyStitchesThreshold ) ) {
							if ( line.Length > 1 )
								graphics.DrawLines( pen, line );
						}
					}
				}
			}
			return bitmap;
		}

		private static List<Point[]> splitLongStitches( Point[] stitches, bool filter, int threshold ) {
			List<Point[]> lines = new List<Point[]>();
			List<Point> current = new List<Point>();
			for ( int i = 0; i < stitches.Length; i++ ) {
				if ( filter && i > 0 ) {
					double dx = stitches[i].X - stitches[i - 1].X, dy = stitches[i].Y - stitches[i - 1].Y;
					if ( Math.Sqrt( dx * dx + dy * dy ) >= threshold ) {
						lines.Add( current.ToArray() );
						current = new List<Point>();
					}
				}
				current.Add( stitches[i] );
			}
			lines.Add( current.ToArray() );
			return lines;
		}
	}
}
