// Stand-in for D7DiscIO.clsDiscIO, the embroidery design converter (a COM object, D7DiscIO.dll)
// that the suite calls to convert a design file from one format to another. Only the members the
// suite calls are here. It converts between the formats whose stitch data StitchDesign reads and
// writes (reads PES, PEC, DST, EXP; writes PES, DST, EXP) and answers every other conversion with
// a failure code, using the result codes the suite's callers know.
using System;
using System.IO;
using EmbroideryStandIns;

namespace D7DiscIO
{
	public interface clsDiscIO
	{
		string SourceDesign { get; set; }

		string DestinationDesign { get; set; }

		int EntryKey { get; set; }

		int ConvertDesign();
	}

	public class clsDiscIOClass : clsDiscIO
	{
		// Result codes of ConvertDesign.
		private const int Success = 0;
		private const int FormatNotConvertible = -1;
		private const int FileNotFound = -53;
		private const int PathNotFound = -76;
		private const int PathFileAccessError = -75;
		private const int CannotCreateFile = -17008;
		private const int PermissionDenied = 70;

		public string SourceDesign { get; set; }

		public string DestinationDesign { get; set; }

		/// <summary>The caller's key for the component; kept, as the component is handed it.</summary>
		public int EntryKey { get; set; }

		/// <summary>Converts SourceDesign into DestinationDesign, the format taken from each extension.</summary>
		public int ConvertDesign() {
			if ( string.IsNullOrEmpty( SourceDesign ) || !File.Exists( SourceDesign ) ) {
				string sourceDirectory = string.IsNullOrEmpty( SourceDesign ) ? null : Path.GetDirectoryName( Path.GetFullPath( SourceDesign ) );
				return ( sourceDirectory != null && !Directory.Exists( sourceDirectory ) ) ? PathNotFound : FileNotFound;
			}
			if ( string.IsNullOrEmpty( DestinationDesign ) )
				return CannotCreateFile;
			string destinationDirectory = Path.GetDirectoryName( Path.GetFullPath( DestinationDesign ) );
			if ( !Directory.Exists( destinationDirectory ) )
				return CannotCreateFile;
			if ( !StitchDesign.CanRead( Path.GetExtension( SourceDesign ) ) || !StitchDesign.CanWrite( Path.GetExtension( DestinationDesign ) ) )
				return FormatNotConvertible;

			try {
				StitchDesign design = StitchDesign.Read( SourceDesign );
				design.Label = Path.GetFileNameWithoutExtension( DestinationDesign );
				design.Write( DestinationDesign );
				return Success;
			}
			catch ( StitchFormatException ) {
				return FormatNotConvertible;
			}
			catch ( UnauthorizedAccessException ) {
				return PermissionDenied;
			}
			catch ( IOException ) {
				return PathFileAccessError;
			}
		}
	}
}
