// Stand-in support, not a product part: the stitch reading and writing shared by the three
// embroidery stand-ins in this folder (D7DiscIO.clsDiscIO, the AxData7EmbThumbnail control and
// PESFile). Written from the public descriptions of the formats: Brother PES/PEC, Tajima DST and
// Melco EXP. Positions are kept absolute, in 0.1 mm, with y growing downwards.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

namespace EmbroideryStandIns
{
	internal enum StitchKind { Normal, Jump, Trim, ColourChange, End }

	internal struct Stitch
	{
		public int X, Y;
		public StitchKind Kind;

		public Stitch( int x, int y, StitchKind kind ) {
			X = x; Y = y; Kind = kind;
		}
	}

	/// <summary>A run of stitches sewn in one colour without a jump: one polyline.</summary>
	internal class StitchRun
	{
		public int ColourBlock;
		public List<Point> Points = new List<Point>();
	}

	/// <summary>The format cannot be read or written, or the file is not of its format.</summary>
	internal class StitchFormatException : Exception
	{
		public StitchFormatException( string message ) : base( message ) { }
	}

	internal class StitchDesign
	{
		public List<Stitch> Stitches = new List<Stitch>();

		/// <summary>PEC palette index of each colour block; empty when the format stores no colours.</summary>
		public List<int> PecColours = new List<int>();

		public string Label = "";

		#region Reading and writing by extension

		public static bool CanRead( string extension ) {
			switch ( Normalise( extension ) ) {
				case "pes": case "pec": case "dst": case "exp": return true;
				default: return false;
			}
		}

		public static bool CanWrite( string extension ) {
			switch ( Normalise( extension ) ) {
				case "pes": case "dst": case "exp": return true;
				default: return false;
			}
		}

		public static StitchDesign Read( string path ) {
			byte[] data = File.ReadAllBytes( path );
			StitchDesign design;
			switch ( Normalise( Path.GetExtension( path ) ) ) {
				case "pes": design = ReadPes( data ); break;
				case "pec": design = ReadPec( data, 0 ); break;
				case "dst": design = ReadDst( data ); break;
				case "exp": design = ReadExp( data ); break;
				default: throw new StitchFormatException( "Unsupported design format: " + path );
			}
			if ( string.IsNullOrEmpty( design.Label ) )
				design.Label = Path.GetFileNameWithoutExtension( path );
			return design;
		}

		public void Write( string path ) {
			byte[] data;
			switch ( Normalise( Path.GetExtension( path ) ) ) {
				case "pes": data = WritePes(); break;
				case "dst": data = WriteDst(); break;
				case "exp": data = WriteExp(); break;
				default: throw new StitchFormatException( "Unsupported design format: " + path );
			}
			File.WriteAllBytes( path, data );
		}

		static string Normalise( string extension ) {
			return ( extension ?? "" ).TrimStart( '.' ).ToLowerInvariant();
		}

		#endregion

		#region What the design holds

		/// <summary>Needle penetrations and jumps; colour changes, trims and the end are not counted.</summary>
		public int StitchCount {
			get {
				int count = 0;
				foreach ( Stitch s in Stitches )
					if ( s.Kind == StitchKind.Normal || s.Kind == StitchKind.Jump ) count++;
				return count;
			}
		}

		/// <summary>Number of colour blocks: one, plus one per colour change followed by stitches.</summary>
		public int ColourBlockCount {
			get {
				int blocks = 0;
				bool pendingChange = true;
				foreach ( Stitch s in Stitches ) {
					if ( s.Kind == StitchKind.ColourChange ) pendingChange = true;
					else if ( s.Kind == StitchKind.Normal && pendingChange ) { blocks++; pendingChange = false; }
				}
				return blocks;
			}
		}

		/// <summary>Colour of a block (0-based), or null when the file stores none for it.</summary>
		public Color? BlockColour( int block ) {
			if ( block < 0 || block >= PecColours.Count ) return null;
			return PecPalette( PecColours[block] );
		}

		/// <summary>Extent of the stitched positions, in 0.1 mm.</summary>
		public Rectangle Bounds {
			get {
				bool any = false;
				int minX = 0, minY = 0, maxX = 0, maxY = 0;
				foreach ( Stitch s in Stitches ) {
					if ( s.Kind != StitchKind.Normal ) continue;
					if ( !any ) { minX = maxX = s.X; minY = maxY = s.Y; any = true; continue; }
					minX = Math.Min( minX, s.X ); maxX = Math.Max( maxX, s.X );
					minY = Math.Min( minY, s.Y ); maxY = Math.Max( maxY, s.Y );
				}
				return Rectangle.FromLTRB( minX, minY, maxX, maxY );
			}
		}

		/// <summary>The sewn lines, split at jumps, trims and colour changes.</summary>
		public List<StitchRun> Runs() {
			List<StitchRun> runs = new List<StitchRun>();
			StitchRun current = null;
			int block = -1;
			bool pendingChange = true;
			foreach ( Stitch s in Stitches ) {
				switch ( s.Kind ) {
					case StitchKind.Normal:
						if ( pendingChange ) { block++; pendingChange = false; current = null; }
						if ( current == null ) {
							current = new StitchRun();
							current.ColourBlock = block;
							runs.Add( current );
						}
						current.Points.Add( new Point( s.X, s.Y ) );
						break;
					case StitchKind.ColourChange:
						pendingChange = true;
						current = null;
						break;
					default:
						current = null;
						break;
				}
			}
			return runs;
		}

		#endregion

		#region PES and PEC

		const int PecStitchStart = 532;

		static StitchDesign ReadPes( byte[] data ) {
			if ( data.Length < 12 || Encoding.ASCII.GetString( data, 0, 4 ) != "#PES" )
				throw new StitchFormatException( "Not a PES file" );
			// Only the PEC section is read, found through the offset in the PES header. The thread
			// records that later PES versions keep in the PES section itself are not read, so
			// colours come only from the PEC palette indices.
			int pecStart = BitConverter.ToInt32( data, 8 );
			return ReadPec( data, pecStart );
		}

		static StitchDesign ReadPec( byte[] data, int pecStart ) {
			if ( pecStart < 0 || pecStart + PecStitchStart > data.Length
				|| Encoding.ASCII.GetString( data, pecStart, 3 ) != "LA:" )
				throw new StitchFormatException( "No PEC section found" );

			StitchDesign design = new StitchDesign();
			design.Label = Encoding.ASCII.GetString( data, pecStart + 3, 16 ).Trim();
			int colours = data[pecStart + 48] + 1;
			for ( int i = 0; i < colours; i++ )
				design.PecColours.Add( data[pecStart + 49 + i] );

			int pos = pecStart + PecStitchStart;
			int x = 0, y = 0;
			while ( pos < data.Length ) {
				int b = data[pos];
				if ( b == 0xFF ) break;
				if ( b == 0xFE && pos + 1 < data.Length && data[pos + 1] == 0xB0 ) {
					design.Stitches.Add( new Stitch( x, y, StitchKind.ColourChange ) );
					pos += 3;
					continue;
				}
				int flagsX, flagsY;
				int dx = ReadPecValue( data, ref pos, out flagsX );
				int dy = ReadPecValue( data, ref pos, out flagsY );
				x += dx; y += dy;
				int flags = flagsX | flagsY;
				StitchKind kind = ( flags & 0x20 ) != 0 ? StitchKind.Trim
					: ( flags & 0x10 ) != 0 ? StitchKind.Jump : StitchKind.Normal;
				design.Stitches.Add( new Stitch( x, y, kind ) );
			}
			design.Stitches.Add( new Stitch( x, y, StitchKind.End ) );
			return design;
		}

		/// <summary>One coordinate: 7 bits signed in one byte, or 12 bits signed in two with jump/trim flags.</summary>
		static int ReadPecValue( byte[] data, ref int pos, out int flags ) {
			if ( pos >= data.Length ) throw new StitchFormatException( "PEC stitch data ends early" );
			int b1 = data[pos++];
			flags = 0;
			if ( ( b1 & 0x80 ) == 0 )
				return b1 > 0x3F ? b1 - 0x80 : b1;
			if ( pos >= data.Length ) throw new StitchFormatException( "PEC stitch data ends early" );
			int b2 = data[pos++];
			flags = b1 & 0x30;
			int value = ( ( b1 & 0x0F ) << 8 ) | b2;
			return value > 0x7FF ? value - 0x1000 : value;
		}

		byte[] WritePes() {
			MemoryStream output = new MemoryStream();
			BinaryWriter writer = new BinaryWriter( output );
			Rectangle bounds = Bounds;
			writer.Write( Encoding.ASCII.GetBytes( "#PES0001" ) );
			writer.Write( 22 );                                                   // where the PEC section starts
			writer.Write( ( short ) ( bounds.Width <= 1000 && bounds.Height <= 1000 ? 0 : 1 ) );  // hoop: 100x100 or 130x180
			writer.Write( ( short ) 1 );
			writer.Write( ( short ) 0 );                                           // no CEmbOne/CSewSeg blocks follow
			writer.Write( new byte[4] );
			writer.Write( WritePec() );
			return output.ToArray();
		}

		byte[] WritePec() {
			List<int> colours = new List<int>( PecColours );
			int blocks = Math.Max( 1, ColourBlockCount );
			// Formats without colours get distinct palette colours, one per block.
			for ( int i = colours.Count; i < blocks; i++ )
				colours.Add( DefaultPecSequence[i % DefaultPecSequence.Length] );

			MemoryStream output = new MemoryStream();
			string label = ( Label ?? "" ).Length > 16 ? Label.Substring( 0, 16 ) : ( Label ?? "" );
			output.Write( Encoding.ASCII.GetBytes( "LA:" + label.PadRight( 16 ) + "\r" ), 0, 20 );
			WriteRepeated( output, 0x20, 12 );
			output.Write( new byte[] { 0xFF, 0x00, 0x06, 0x26 }, 0, 4 );              // thumbnail: 6 bytes x 38 rows
			WriteRepeated( output, 0x20, 12 );
			output.WriteByte( ( byte ) ( blocks - 1 ) );
			for ( int i = 0; i < blocks; i++ ) output.WriteByte( ( byte ) colours[i] );
			WriteRepeated( output, 0x20, 463 - blocks );

			byte[] stitches = EncodePecStitches();
			Rectangle bounds = Bounds;
			BinaryWriter writer = new BinaryWriter( output );
			writer.Write( ( short ) 0 );
			int graphicOffset = 20 + stitches.Length;
			writer.Write( ( byte ) ( graphicOffset & 0xFF ) );
			writer.Write( ( byte ) ( ( graphicOffset >> 8 ) & 0xFF ) );
			writer.Write( ( byte ) ( ( graphicOffset >> 16 ) & 0xFF ) );
			writer.Write( new byte[] { 0x31, 0xFF, 0xF0 } );
			writer.Write( ( short ) bounds.Width );
			writer.Write( ( short ) bounds.Height );
			writer.Write( ( short ) 0x1E0 );
			writer.Write( ( short ) 0x1B0 );
			writer.Write( new byte[] { 0x90, 0x00, 0x90, 0x00 } );
			writer.Write( stitches );
			for ( int image = 0; image <= blocks; image++ )
				writer.Write( PecThumbnail( image == 0 ? -1 : image - 1 ) );
			return output.ToArray();
		}

		byte[] EncodePecStitches() {
			MemoryStream output = new MemoryStream();
			int x = 0, y = 0;
			int changeMarker = 2;
			bool started = false;
			foreach ( Stitch s in Stitches ) {
				if ( s.Kind == StitchKind.End ) break;
				if ( s.Kind == StitchKind.ColourChange ) {
					// A change before anything was sewn is the first colour itself.
					if ( !started ) continue;
					output.WriteByte( 0xFE ); output.WriteByte( 0xB0 ); output.WriteByte( ( byte ) changeMarker );
					changeMarker = changeMarker == 2 ? 1 : 2;
					continue;
				}
				int dx = s.X - x, dy = s.Y - y;
				bool move = s.Kind != StitchKind.Normal;
				// A delta beyond 12 bits is sewn as jumps first.
				while ( Math.Abs( dx ) > 2047 || Math.Abs( dy ) > 2047 ) {
					int stepX = Math.Max( -2047, Math.Min( 2047, dx ) ), stepY = Math.Max( -2047, Math.Min( 2047, dy ) );
					WritePecValue( output, stepX, 0x10, true ); WritePecValue( output, stepY, 0x10, true );
					dx -= stepX; dy -= stepY;
				}
				int flag = s.Kind == StitchKind.Trim ? 0x20 : s.Kind == StitchKind.Jump ? 0x10 : 0;
				WritePecValue( output, dx, flag, move );
				WritePecValue( output, dy, flag, move );
				x = s.X; y = s.Y;
				started = true;
			}
			output.WriteByte( 0xFF );
			output.WriteByte( 0x00 );
			return output.ToArray();
		}

		static void WritePecValue( Stream output, int value, int flag, bool forceLong ) {
			if ( !forceLong && value >= -64 && value <= 63 ) {
				output.WriteByte( ( byte ) ( value & 0x7F ) );
				return;
			}
			int word = value & 0x0FFF;
			output.WriteByte( ( byte ) ( 0x80 | flag | ( word >> 8 ) ) );
			output.WriteByte( ( byte ) ( word & 0xFF ) );
		}

		/// <summary>48 x 38 one-bit picture of one colour block (or of all, for -1).</summary>
		byte[] PecThumbnail( int block ) {
			byte[] image = new byte[6 * 38];
			Rectangle bounds = Bounds;
			float scale = Math.Min( 44f / Math.Max( 1, bounds.Width ), 34f / Math.Max( 1, bounds.Height ) );
			foreach ( StitchRun run in Runs() ) {
				if ( block >= 0 && run.ColourBlock != block ) continue;
				foreach ( Point p in run.Points ) {
					int px = 2 + ( int ) ( ( p.X - bounds.Left ) * scale ), py = 2 + ( int ) ( ( p.Y - bounds.Top ) * scale );
					if ( px < 0 || px >= 48 || py < 0 || py >= 38 ) continue;
					image[py * 6 + px / 8] |= ( byte ) ( 1 << ( px % 8 ) );
				}
			}
			return image;
		}

		static void WriteRepeated( Stream output, byte value, int count ) {
			for ( int i = 0; i < count; i++ ) output.WriteByte( value );
		}

		static readonly int[] DefaultPecSequence = { 20, 5, 2, 14, 13, 7, 12, 32, 26, 30 };

		/// <summary>The PEC thread palette (Brother's 64 standard threads), index 1 to 64.</summary>
		public static Color PecPalette( int index ) {
			if ( index < 1 || index > PecRgb.Length / 3 ) return Color.Black;
			int i = ( index - 1 ) * 3;
			return Color.FromArgb( PecRgb[i], PecRgb[i + 1], PecRgb[i + 2] );
		}

		static readonly int[] PecRgb = {
			14, 31, 124,    10, 85, 163,    48, 135, 119,   75, 107, 175,   237, 23, 31,    209, 92, 0,
			145, 54, 151,   228, 154, 203,  145, 95, 172,   158, 214, 125,  232, 169, 0,    254, 186, 53,
			255, 255, 0,    112, 188, 31,   186, 152, 0,    168, 168, 168,  125, 111, 0,    255, 255, 179,
			79, 85, 86,     0, 0, 0,        11, 61, 145,    119, 1, 118,    41, 49, 51,     42, 19, 1,
			246, 74, 138,   178, 118, 36,   252, 187, 197,  254, 55, 15,    240, 240, 240,  106, 28, 138,
			168, 221, 196,  37, 132, 187,   254, 179, 67,   255, 243, 107,  208, 166, 96,   209, 84, 0,
			102, 186, 73,   19, 74, 70,     135, 135, 135,  216, 204, 198,  67, 86, 7,      253, 217, 222,
			249, 147, 188,  0, 56, 34,      178, 175, 212,  104, 106, 176,  239, 227, 185,  247, 56, 102,
			181, 75, 100,   19, 43, 26,     199, 1, 86,     254, 158, 50,   168, 222, 235,  0, 103, 62,
			78, 41, 144,    47, 126, 32,    255, 204, 204,  255, 217, 17,   9, 91, 166,     240, 249, 112,
			227, 243, 91,   255, 153, 0,    255, 240, 141,  255, 200, 200
		};

		#endregion

		#region DST

		// Bit weights of the three bytes of a DST record: x, y and the bit that adds them.
		static readonly int[,] DstBits = {
			// byte, bit, x, y
			{ 0, 0, 1, 0 }, { 0, 1, -1, 0 }, { 0, 2, 9, 0 }, { 0, 3, -9, 0 },
			{ 0, 7, 0, 1 }, { 0, 6, 0, -1 }, { 0, 5, 0, 9 }, { 0, 4, 0, -9 },
			{ 1, 0, 3, 0 }, { 1, 1, -3, 0 }, { 1, 2, 27, 0 }, { 1, 3, -27, 0 },
			{ 1, 7, 0, 3 }, { 1, 6, 0, -3 }, { 1, 5, 0, 27 }, { 1, 4, 0, -27 },
			{ 2, 2, 81, 0 }, { 2, 3, -81, 0 }, { 2, 5, 0, 81 }, { 2, 4, 0, -81 }
		};

		static StitchDesign ReadDst( byte[] data ) {
			if ( data.Length < 512 || Encoding.ASCII.GetString( data, 0, 3 ) != "LA:" )
				throw new StitchFormatException( "Not a DST file" );
			StitchDesign design = new StitchDesign();
			design.Label = Encoding.ASCII.GetString( data, 3, 16 ).Trim();
			int x = 0, y = 0;
			for ( int pos = 512; pos + 2 < data.Length; pos += 3 ) {
				byte[] record = { data[pos], data[pos + 1], data[pos + 2] };
				if ( ( record[2] & 0xF3 ) == 0xF3 ) break;
				int dx = 0, dy = 0;
				for ( int i = 0; i < DstBits.GetLength( 0 ); i++ ) {
					if ( ( record[DstBits[i, 0]] & ( 1 << DstBits[i, 1] ) ) != 0 ) {
						dx += DstBits[i, 2]; dy += DstBits[i, 3];
					}
				}
				// DST's y grows upwards.
				x += dx; y -= dy;
				StitchKind kind = ( record[2] & 0xC3 ) == 0xC3 ? StitchKind.ColourChange
					: ( record[2] & 0x83 ) == 0x83 ? StitchKind.Jump : StitchKind.Normal;
				design.Stitches.Add( new Stitch( x, y, kind ) );
			}
			design.Stitches.Add( new Stitch( x, y, StitchKind.End ) );
			return design;
		}

		byte[] WriteDst() {
			MemoryStream body = new MemoryStream();
			int x = 0, y = 0, records = 0, changes = 0;
			foreach ( Stitch s in Stitches ) {
				if ( s.Kind == StitchKind.End ) break;
				int dx = s.X - x, dy = -( s.Y - y );
				while ( Math.Abs( dx ) > 121 || Math.Abs( dy ) > 121 ) {
					int stepX = Math.Max( -121, Math.Min( 121, dx ) ), stepY = Math.Max( -121, Math.Min( 121, dy ) );
					body.Write( DstRecord( stepX, stepY, 0x83 ), 0, 3 );
					records++;
					dx -= stepX; dy -= stepY;
				}
				byte control = s.Kind == StitchKind.ColourChange ? ( byte ) 0xC3
					: s.Kind == StitchKind.Normal ? ( byte ) 0x03 : ( byte ) 0x83;
				if ( s.Kind == StitchKind.ColourChange ) changes++;
				body.Write( DstRecord( dx, dy, control ), 0, 3 );
				records++;
				x = s.X; y = s.Y;
			}
			body.Write( new byte[] { 0x00, 0x00, 0xF3 }, 0, 3 );
			records++;

			Rectangle bounds = Bounds;
			string label = ( Label ?? "" ).Length > 16 ? Label.Substring( 0, 16 ) : ( Label ?? "" );
			StringBuilder header = new StringBuilder();
			header.Append( "LA:" + label.PadRight( 16 ) + "\r" );
			header.Append( "ST:" + records.ToString().PadLeft( 7 ) + "\r" );
			header.Append( "CO:" + changes.ToString().PadLeft( 3 ) + "\r" );
			header.Append( "+X:" + Math.Max( 0, bounds.Right ).ToString().PadLeft( 5 ) + "\r" );
			header.Append( "-X:" + Math.Max( 0, -bounds.Left ).ToString().PadLeft( 5 ) + "\r" );
			header.Append( "+Y:" + Math.Max( 0, -bounds.Top ).ToString().PadLeft( 5 ) + "\r" );
			header.Append( "-Y:" + Math.Max( 0, bounds.Bottom ).ToString().PadLeft( 5 ) + "\r" );
			header.Append( "AX:" + DstSigned( x ) + "\r" );
			header.Append( "AY:" + DstSigned( -y ) + "\r" );
			header.Append( "MX:+    0\r" + "MY:+    0\r" + "PD:******\r" );
			header.Append( '\x1A' );
			byte[] headerBytes = new byte[512];
			for ( int i = 0; i < headerBytes.Length; i++ ) headerBytes[i] = 0x20;
			byte[] text = Encoding.ASCII.GetBytes( header.ToString() );
			Array.Copy( text, headerBytes, Math.Min( text.Length, 512 ) );

			MemoryStream output = new MemoryStream();
			output.Write( headerBytes, 0, 512 );
			body.WriteTo( output );
			return output.ToArray();
		}

		static string DstSigned( int value ) {
			return ( value < 0 ? "-" : "+" ) + Math.Abs( value ).ToString().PadLeft( 5 );
		}

		/// <summary>Writes dx and dy (each -121 to 121) in balanced ternary over the record's bits.</summary>
		static byte[] DstRecord( int dx, int dy, byte control ) {
			byte[] record = { 0, 0, control };
			SetDstAxis( record, dx, true );
			SetDstAxis( record, dy, false );
			return record;
		}

		static void SetDstAxis( byte[] record, int value, bool isX ) {
			int[] weights = { 81, 27, 9, 3, 1 };
			foreach ( int weight in weights ) {
				int digit = 0;
				if ( value > weight / 2 ) digit = 1;
				else if ( value < -( weight / 2 ) ) digit = -1;
				value -= digit * weight;
				if ( digit == 0 ) continue;
				for ( int i = 0; i < DstBits.GetLength( 0 ); i++ ) {
					int w = isX ? DstBits[i, 2] : DstBits[i, 3];
					if ( w == digit * weight ) record[DstBits[i, 0]] |= ( byte ) ( 1 << DstBits[i, 1] );
				}
			}
		}

		#endregion

		#region EXP

		static StitchDesign ReadExp( byte[] data ) {
			StitchDesign design = new StitchDesign();
			int x = 0, y = 0;
			int pos = 0;
			while ( pos + 1 < data.Length ) {
				int b1 = data[pos], b2 = data[pos + 1];
				pos += 2;
				StitchKind kind = StitchKind.Normal;
				if ( b1 == 0x80 ) {
					if ( ( b2 & 0x01 ) != 0 ) kind = StitchKind.ColourChange;
					else if ( b2 == 0x02 || b2 == 0x04 ) kind = StitchKind.Jump;
					if ( pos + 1 >= data.Length ) break;
					b1 = data[pos]; b2 = data[pos + 1];
					pos += 2;
				}
				// EXP's y grows upwards.
				x += ( sbyte ) b1;
				y -= ( sbyte ) b2;
				design.Stitches.Add( new Stitch( x, y, kind ) );
			}
			design.Stitches.Add( new Stitch( x, y, StitchKind.End ) );
			return design;
		}

		byte[] WriteExp() {
			MemoryStream output = new MemoryStream();
			int x = 0, y = 0;
			foreach ( Stitch s in Stitches ) {
				if ( s.Kind == StitchKind.End ) break;
				int dx = s.X - x, dy = -( s.Y - y );
				while ( Math.Abs( dx ) > 127 || Math.Abs( dy ) > 127 ) {
					int stepX = Math.Max( -127, Math.Min( 127, dx ) ), stepY = Math.Max( -127, Math.Min( 127, dy ) );
					output.Write( new byte[] { 0x80, 0x04, ( byte ) ( sbyte ) stepX, ( byte ) ( sbyte ) stepY }, 0, 4 );
					dx -= stepX; dy -= stepY;
				}
				if ( s.Kind == StitchKind.ColourChange ) output.Write( new byte[] { 0x80, 0x01 }, 0, 2 );
				else if ( s.Kind != StitchKind.Normal ) output.Write( new byte[] { 0x80, 0x04 }, 0, 2 );
				output.WriteByte( ( byte ) ( sbyte ) dx );
				output.WriteByte( ( byte ) ( sbyte ) dy );
				x = s.X; y = s.Y;
			}
			return output.ToArray();
		}

		#endregion
	}
}
