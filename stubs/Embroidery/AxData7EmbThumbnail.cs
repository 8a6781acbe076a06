// Stand-in for AxData7EmbThumbnailOCXLib.AxData7EmbThumbnail, the ActiveX wrapper of the Data7
// embroidery thumbnail control (D7Thumbnail.ocx), with the event types its wrapper declares.
// Here it is a plain WinForms control: ShowDesign reads the design file given (through
// StitchDesign: PES, PEC, DST, EXP), after which the control reports the design's stitch count,
// size and thread colours and draws it. Its mouse and key input reaches handlers the way the
// control's events did, through AxData7EmbThumbnailEventMulticaster.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using EmbroideryStandIns;

namespace AxData7EmbThumbnailOCXLib
{
	public class AxData7EmbThumbnail : Control, ISupportInitialize
	{
		// ShowDesign's results.
		private const int Shown = 0;
		private const int NotReadable = -1;
		private const int FileNotFound = -53;

		private StitchDesign design;
		private short colourNumber = 1;
		private AxHost.State ocxState;
		private AxData7EmbThumbnailEventMulticaster eventMulticaster;

		public event EventHandler ClickEvent;
		public event EventHandler DblClick;
		public event _DStitchThumbEvents_MouseDownEventHandler MouseDownEvent;
		public event _DStitchThumbEvents_KeyUpEventHandler KeyUpEvent;

		public AxData7EmbThumbnail() {
			this.eventMulticaster = new AxData7EmbThumbnailEventMulticaster( this );
			this.SetStyle( ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true );
			this.BackColor = Color.White;
		}

		/// <summary>The control's saved state from the form's resources; kept as given.</summary>
		public AxHost.State OcxState {
			get { return this.ocxState; }
			set { this.ocxState = value; }
		}

		/// <summary>Reads and shows a design: 0 when shown, -1 when the file is not a design it reads, -53 when there is no file.</summary>
		public int ShowDesign( string scszFileName ) {
			this.design = null;
			this.colourNumber = 1;
			int result;
			if ( string.IsNullOrEmpty( scszFileName ) || !File.Exists( scszFileName ) ) {
				result = FileNotFound;
			}
			else if ( !StitchDesign.CanRead( Path.GetExtension( scszFileName ) ) ) {
				result = NotReadable;
			}
			else {
				try {
					this.design = StitchDesign.Read( scszFileName );
					result = Shown;
				}
				catch ( StitchFormatException ) {
					result = NotReadable;
				}
			}
			this.Invalidate();
			return result;
		}

		public int Stitches {
			get { return this.design == null ? 0 : this.design.StitchCount; }
		}

		/// <summary>Width of the design in tenths of an inch.</summary>
		public int DesignWidth {
			get { return this.design == null ? 0 : ( int ) Math.Round( this.design.Bounds.Width / 25.4 ); }
		}

		/// <summary>Height of the design in tenths of an inch.</summary>
		public int DesignHeight {
			get { return this.design == null ? 0 : ( int ) Math.Round( this.design.Bounds.Height / 25.4 ); }
		}

		public short Colours {
			get { return ( short ) ( this.design == null ? 0 : this.design.ColourBlockCount ); }
		}

		/// <summary>Which colour (from 1) Red, Green and Blue tell.</summary>
		public short ColourNumber {
			get { return this.colourNumber; }
			set { this.colourNumber = value; }
		}

		/// <summary>-1 when the design's file holds no colour for it.</summary>
		public int Red {
			get { Color? colour = this.currentColour(); return colour.HasValue ? colour.Value.R : -1; }
		}

		public int Green {
			get { Color? colour = this.currentColour(); return colour.HasValue ? colour.Value.G : -1; }
		}

		public int Blue {
			get { Color? colour = this.currentColour(); return colour.HasValue ? colour.Value.B : -1; }
		}

		private Color? currentColour() {
			return this.design == null ? null : this.design.BlockColour( this.colourNumber - 1 );
		}

		public void BeginInit() {
		}

		public void EndInit() {
		}

		#region Events

		internal void RaiseOnClickEvent( object sender, EventArgs e ) {
			if ( this.ClickEvent != null ) this.ClickEvent( sender, e );
		}

		internal void RaiseOnDblClick( object sender, EventArgs e ) {
			if ( this.DblClick != null ) this.DblClick( sender, e );
		}

		internal void RaiseOnMouseDownEvent( object sender, _DStitchThumbEvents_MouseDownEvent e ) {
			if ( this.MouseDownEvent != null ) this.MouseDownEvent( sender, e );
		}

		internal void RaiseOnKeyUpEvent( object sender, _DStitchThumbEvents_KeyUpEvent e ) {
			if ( this.KeyUpEvent != null ) this.KeyUpEvent( sender, e );
		}

		protected override void OnClick( EventArgs e ) {
			base.OnClick( e );
			this.eventMulticaster.Click();
		}

		protected override void OnDoubleClick( EventArgs e ) {
			base.OnDoubleClick( e );
			this.eventMulticaster.DblClick();
		}

		protected override void OnMouseDown( MouseEventArgs e ) {
			base.OnMouseDown( e );
			short button = ( short ) ( ( e.Button & MouseButtons.Left ) != 0 ? 1 : ( e.Button & MouseButtons.Right ) != 0 ? 2 : ( e.Button & MouseButtons.Middle ) != 0 ? 4 : 0 );
			this.eventMulticaster.MouseDown( button, shiftState( Control.ModifierKeys ), e.X, e.Y );
		}

		protected override void OnKeyUp( KeyEventArgs e ) {
			base.OnKeyUp( e );
			short keyCode = ( short ) e.KeyCode;
			this.eventMulticaster.KeyUp( ref keyCode, shiftState( e.Modifiers ) );
		}

		/// <summary>Shift 1, Ctrl 2, Alt 4, as ActiveX controls report them.</summary>
		private static short shiftState( Keys modifiers ) {
			return ( short ) ( ( ( modifiers & Keys.Shift ) != 0 ? 1 : 0 ) | ( ( modifiers & Keys.Control ) != 0 ? 2 : 0 ) | ( ( modifiers & Keys.Alt ) != 0 ? 4 : 0 ) );
		}

		#endregion

		protected override void OnPaint( PaintEventArgs e ) {
			base.OnPaint( e );
			if ( this.design == null ) return;
			Rectangle bounds = this.design.Bounds;
			Rectangle area = Rectangle.Inflate( this.ClientRectangle, -2, -2 );
			if ( area.Width <= 0 || area.Height <= 0 ) return;
			float scale = Math.Min( area.Width / ( float ) Math.Max( 1, bounds.Width ), area.Height / ( float ) Math.Max( 1, bounds.Height ) );
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			e.Graphics.TranslateTransform( area.Left + ( area.Width - bounds.Width * scale ) / 2, area.Top + ( area.Height - bounds.Height * scale ) / 2 );
			e.Graphics.ScaleTransform( scale, scale );
			e.Graphics.TranslateTransform( -bounds.Left, -bounds.Top );
			foreach ( StitchRun run in this.design.Runs() ) {
				if ( run.Points.Count < 2 ) continue;
				Color? colour = this.design.BlockColour( run.ColourBlock );
				using ( Pen pen = new Pen( colour.HasValue ? colour.Value : Color.Black, 0 ) ) {
					e.Graphics.DrawLines( pen, run.Points.ToArray() );
				}
			}
		}
	}

	public delegate void _DStitchThumbEvents_MouseDownEventHandler( object sender, _DStitchThumbEvents_MouseDownEvent e );

	public delegate void _DStitchThumbEvents_KeyUpEventHandler( object sender, _DStitchThumbEvents_KeyUpEvent e );

	public class _DStitchThumbEvents_MouseDownEvent
	{
		public short button;
		public short shift;
		public int x;
		public int y;

		public _DStitchThumbEvents_MouseDownEvent( short button, short shift, int x, int y ) {
			this.button = button;
			this.shift = shift;
			this.x = x;
			this.y = y;
		}
	}

	public class _DStitchThumbEvents_KeyUpEvent
	{
		public short keyCode;
		public short shift;

		public _DStitchThumbEvents_KeyUpEvent( short keyCode, short shift ) {
			this.keyCode = keyCode;
			this.shift = shift;
		}
	}
}
