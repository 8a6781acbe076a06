using System;
using System.Drawing;
using System.IO;
using System.Text;
using AxData7EmbThumbnailOCXLib;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.Views.EmbroideryDesignView;
using Xunit;

namespace QuanoLix.easySuite.Tests.Embroidery
{
	/// <summary>
	/// The embroidery jobs through EmbroideryDesignForm, on design files the tests write byte by byte: a design
	/// opened in the viewer (size, stitch count, colours, picture), a design converted to another format, and the
	/// thumbnail of a design that is not PES (converted to PES and drawn, as easyEmbFile's tree does).
	/// </summary>
	public class EmbroideryDesignTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "easySuiteEmbroidery" + Guid.NewGuid().ToString("N"));

		public EmbroideryDesignTests()
		{
			Directory.CreateDirectory(folder);
		}

		public void Dispose()
		{
			Directory.Delete(folder, true);
		}

		[Fact]
		public void ViewerShowsADesignWithItsSizeStitchesAndColours()
		{
			string path = Path.Combine(folder, "zigzag.pes");
			File.WriteAllBytes(path, ZigzagPes());

			EmbroideryDesignModel design = NewViewer().GetEmbroideryDesignFromFile(path);

			Assert.NotNull(design);
			Assert.Equal("zigzag", design.EmbroideryDesignName);
			Assert.Equal(20, design.EmbroideryDesignStitchCount);
			// 57 mm by 6 mm (from the first stitch to the last), in inches to a tenth.
			Assert.Equal(2.2m, design.EmbroideryDesignDesignSize_Width);
			Assert.Equal(0.2m, design.EmbroideryDesignDesignSize_Height);
			Assert.Equal(new object[] { "237,23,31", "10,85,163" }, design.EmbroideryDesignThreads.ToArray());

			using (Bitmap picture = DecodePicture(design.EmbroideryDesignEmbeddedImage))
			{
				Assert.True(HasColour(picture, c => c.R > 200 && c.G < 80 && c.B < 80), "red stitching drawn");
				Assert.True(HasColour(picture, c => c.B > 130 && c.R < 60), "blue stitching drawn");
			}
		}

		[Fact]
		public void DesignIsConvertedWhereTheConverterWritesTheFormat()
		{
			string path = Path.Combine(folder, "zigzag.pes");
			File.WriteAllBytes(path, ZigzagPes());
			EmbroideryDesignForm form = NewViewer();

			string converted = form.ConvertFile(path, "dst");

			Assert.Equal(Path.Combine(folder, "zigzag.dst"), converted);
			byte[] dst = File.ReadAllBytes(converted);
			Assert.Equal("LA:zigzag", Encoding.ASCII.GetString(dst, 0, 9));
			AxData7EmbThumbnail thumbnail = new AxData7EmbThumbnail();
			Assert.Equal(0, thumbnail.ShowDesign(converted));
			Assert.Equal(20, thumbnail.Stitches);
			Assert.Equal(22, thumbnail.DesignWidth);
			Assert.Equal(2, thumbnail.Colours);

			// JEF is not a format the converter writes: no file, and the reason is kept.
			Assert.Equal("", form.ConvertFile(path, "jef"));
			Assert.False(File.Exists(Path.Combine(folder, "zigzag.jef")));
			Assert.Contains("zigzag.pes to JEF - Unknown error", form.convertFileResults);
		}

		[Fact]
		public void ThumbnailOfADesignThatIsNotPesIsDrawn()
		{
			string path = Path.Combine(folder, "steps.dst");
			File.WriteAllBytes(path, StepsDst());

			EmbroideryDesignModel design = NewViewer().GetEmbroideryDesignFromFile(path);

			Assert.NotNull(design);
			Assert.Equal(12, design.EmbroideryDesignStitchCount);
			// DST holds no thread colours: the viewer lists each colour as black.
			Assert.Equal(new object[] { "0,0,0" }, design.EmbroideryDesignThreads.ToArray());
			using (Bitmap picture = DecodePicture(design.EmbroideryDesignEmbeddedImage))
			{
				Assert.True(HasColour(picture, c => c.R < 100 && c.G < 100 && c.B < 100), "stitching drawn");
			}

			AxData7EmbThumbnail thumbnail = new AxData7EmbThumbnail();
			thumbnail.Size = new Size(80, 60);
			Assert.Equal(0, thumbnail.ShowDesign(path));
			using (Bitmap drawn = new Bitmap(80, 60))
			{
				thumbnail.DrawToBitmap(drawn, new Rectangle(0, 0, 80, 60));
				Assert.True(HasColour(drawn, c => c.R < 100 && c.G < 100 && c.B < 100), "control draws the design");
			}
		}

		/// <summary>
		/// The viewer as the modules make it, here without a module, with the converter the shell creates.
		/// </summary>
		private static EmbroideryDesignForm NewViewer()
		{
			return new EmbroideryDesignForm((QuanoLix.easySuite.easyModules.easyModule)null, new D7DiscIO.clsDiscIOClass());
		}

		/// <summary>
		/// A PES file holding only its PEC section: 20 stitches of 3 mm steps right, 6 mm up and down, in PEC
		/// colours 5 (red) then 2 (blue).
		/// </summary>
		private static byte[] ZigzagPes()
		{
			MemoryStream pec = new MemoryStream();
			Write(pec, Encoding.ASCII.GetBytes("LA:zigzag          \r"));
			while (pec.Length < 48) pec.WriteByte(0x20);
			Write(pec, new byte[] { 1, 5, 2 });                       // two colours: 5, 2
			while (pec.Length < 532) pec.WriteByte(0x20);             // stitches start at 532
			for (int block = 0; block < 2; block++)
			{
				if (block == 1) Write(pec, new byte[] { 0xFE, 0xB0, 0x02 });   // colour change
				for (int i = 0; i < 10; i++)
				{
					// 7-bit deltas: x +30, y +60 or -60.
					Write(pec, new byte[] { 30, (byte)(i % 2 == 0 ? 60 : 0x80 - 60) });
				}
			}
			pec.WriteByte(0xFF);

			MemoryStream pes = new MemoryStream();
			Write(pes, Encoding.ASCII.GetBytes("#PES0001"));
			Write(pes, BitConverter.GetBytes(22));                    // the PEC section's offset
			Write(pes, new byte[10]);
			Write(pes, pec.ToArray());
			return pes.ToArray();
		}

		/// <summary>A DST file of 12 stitches: six steps of 3 right, then six of 9 up (in 0.1 mm).</summary>
		private static byte[] StepsDst()
		{
			byte[] header = new byte[512];
			for (int i = 0; i < header.Length; i++) header[i] = 0x20;
			Encoding.ASCII.GetBytes("LA:steps          \r").CopyTo(header, 0);
			MemoryStream dst = new MemoryStream();
			Write(dst, header);
			for (int i = 0; i < 6; i++) Write(dst, new byte[] { 0x00, 0x01, 0x03 });   // x +3
			for (int i = 0; i < 6; i++) Write(dst, new byte[] { 0x20, 0x00, 0x03 });   // y +9
			Write(dst, new byte[] { 0x00, 0x00, 0xF3 });                                // end
			return dst.ToArray();
		}

		private static void Write(Stream stream, byte[] bytes)
		{
			stream.Write(bytes, 0, bytes.Length);
		}

		private static Bitmap DecodePicture(string embeddedImage)
		{
			Assert.False(string.IsNullOrEmpty(embeddedImage), "the design has a picture");
			return new Bitmap(new MemoryStream(Convert.FromBase64String(embeddedImage)));
		}

		private static bool HasColour(Bitmap bitmap, Func<Color, bool> wanted)
		{
			for (int x = 0; x < bitmap.Width; x++)
			{
				for (int y = 0; y < bitmap.Height; y++)
				{
					if (wanted(bitmap.GetPixel(x, y))) return true;
				}
			}
			return false;
		}
	}
}
