using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.LinksController
{
	/// <summary>
	/// Base controller of easyEmbFile's links panels (the thumbnails of the designs linked to a
	/// category item or keyword). It holds the links table, the panel's current link and the
	/// print state, and offers the data, menu and print hooks its subclasses override; the base
	/// hooks do nothing.
	/// </summary>
	public class ILinksController
	{
		private const string MODULENAME = "ILinksController.cs";

		#region Enumerations
		public enum ImageSizeType
		{
			None = 0,
			XSmall = 1,
			Small = 2,
			Medium = 3,
			Large = 4,
			XLarge = 5
		}
		#endregion

		#region Variables
		public easyModule currentModule;
		public SuiteStatusBar suiteStatusBar;
		public int currentModuleID;
		public DataTable currentDataTable;

		public string programDirectory = "";
		public string delimiter = ",";
		public char[] charDelimiter;
		public int mode_Pro = 2;

		private System.Windows.Forms.Panel currentLinkPanel;
		private bool isDirty = false;
		#endregion

		#region Print variables
		public PageSetupDialog pageSetupDialog;
		public PrintPreviewDialog printPreviewDialog;
		public PrintDialog printDialog;
		public PrinterSettings printerSettings;
		public string[,] arrPageHeaderRows;
		public int[] arrFirstRowOfPage;
		public int[] arrFirstColumnOfPage;

		public string fontName;
		public decimal fontSize;
		public string largeFontSize;
		public string mediumFontSize;
		public string smallFontSize;
		public double largeMultiplier = 1.50;
		public double mediumMultiplier = 1.10;
		public double smallMultiplier = 0.75;

		public float topMargin = 0;
		public float leftMargin = 0;
		public float rightMargin = 0;
		public float lineHeight = 0;
		public float linesPerPage = 0;
		public float currentLineHeight = 0;
		public float currentY = 0;
		public float footerHeight = 0;
		public float pageBottomYPos = 0;

		public int totalNumberOfPages = 0;
		public int startPage = 0;
		public int endPage = 0;
		public int currentPage = 999;
		public bool hasMorePages = false;
		public string firstPages = "";
		#endregion

		#region Properties
		/// <summary>
		/// The link panel (one design's thumbnail) the panel works on.
		/// </summary>
		public System.Windows.Forms.Panel CurrentLinkPanel
		{
			get { return currentLinkPanel; }
			set { currentLinkPanel = value; }
		}

		public bool IsDirty
		{
			get { return isDirty; }
			set { isDirty = value; }
		}
		#endregion

		#region Constructors
		public ILinksController()
		{
			charDelimiter = delimiter.ToCharArray();
		}

		public ILinksController(easyModule currentmodule)
		{
			charDelimiter = delimiter.ToCharArray();
			currentModule = currentmodule;
		}
		#endregion

		#region Data
		public virtual void InitializeVariables() { }
		public virtual void InitializeDataTable() { }

		public virtual bool Save(DataTable datatable)
		{
			return true;
		}

		public virtual bool Add(int categoryItemID, int embroideryDesignID)
		{
			return false;
		}

		public virtual bool Delete(int categoryItemID, int embroideryDesignID)
		{
			return false;
		}

		public virtual string GetDeleteMessage(string linkName)
		{
			return "Are you sure you want to delete the " + linkName + " link?";
		}

		/// <summary>
		/// The program's folder from the suite's settings; "" when it is not known.
		/// </summary>
		public string GetProgramDirectory()
		{
			string directory = "";
			if (currentModule != null)
			{
				if (currentModule.systemConfig_System != null)
				{
					directory = currentModule.systemConfig_System.Directory_Program;
				}
			}
			return directory;
		}
		#endregion

		#region Menus
		/// <summary>
		/// Sets the module's File and Tools menus for the links panel.
		/// </summary>
		public virtual void EnableMenuItems()
		{
			EnableMenuItems_File();
			EnableMenuItems_Tools();
		}

		public virtual void EnableMenuItems_File() { }
		public virtual void EnableMenuItems_Tools() { }

		/// <summary>
		/// The category items and columns tables are offered only in the Pro edition.
		/// </summary>
		public virtual void EnableMenuItems_Tools_SystemTables()
		{
			bool enableCategoryItems = false;
			bool enableColumns = false;

			if (currentModule != null)
			{
				if (currentModule.currentModeNumber == mode_Pro)
				{
					enableCategoryItems = true;
					enableColumns = true;
				}
				currentModule.EnableMenuItems_Tools(enableCategoryItems, enableColumns);
			}
		}
		#endregion

		#region Display settings
		public string GetDefaultFontName()
		{
			string defaultFontName = "";
			if (currentModule != null && currentModule.systemPreference != null)
			{
				defaultFontName = currentModule.systemPreference.DefaultFontName;
			}
			return defaultFontName;
		}

		public decimal GetDefaultFontSize()
		{
			decimal defaultFontSize = 0;
			if (currentModule != null && currentModule.systemPreference != null)
			{
				defaultFontSize = Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
			}
			return defaultFontSize;
		}

		/// <summary>
		/// The thumbnail size the module's preferences ask for (XSmall to XLarge); Medium when
		/// none or an unknown one is set.
		/// </summary>
		public ImageSizeType GetImageSizeType()
		{
			ImageSizeType imageSizeType = ImageSizeType.Medium;

			if (currentModule != null && currentModule.modulePreference != null)
			{
				string value = currentModule.modulePreference.LinkPanelImageSizeType;
				if (!string.IsNullOrEmpty(value))
				{
					switch (value.ToUpper())
					{
						case "XSMALL":
							imageSizeType = ImageSizeType.XSmall;
							break;
						case "SMALL":
							imageSizeType = ImageSizeType.Small;
							break;
						case "LARGE":
							imageSizeType = ImageSizeType.Large;
							break;
						case "XLARGE":
							imageSizeType = ImageSizeType.XLarge;
							break;
						default:
							imageSizeType = ImageSizeType.Medium;
							break;
					}
				}
			}

			return imageSizeType;
		}

		/// <summary>
		/// The thumbnail's square size in pixels: 32, 48, 64, 128 or 256.
		/// </summary>
		public Size GetImageSize()
		{
			Size imageSize;
			switch (GetImageSizeType())
			{
				case ImageSizeType.XSmall:
					imageSize = new Size(32, 32);
					break;
				case ImageSizeType.Small:
					imageSize = new Size(48, 48);
					break;
				case ImageSizeType.Large:
					imageSize = new Size(128, 128);
					break;
				case ImageSizeType.XLarge:
					imageSize = new Size(256, 256);
					break;
				default:
					imageSize = new Size(64, 64);
					break;
			}
			return imageSize;
		}
		#endregion

		#region Printing
		public virtual void InitializePrinting(PrintPageEventArgs e) { }
		public virtual void WriteFirstPageHeader(PrintPageEventArgs e) { }
		public virtual void WriteHeader(string embeddedImageText, Image currentImage, PrintPageEventArgs e) { }
		public virtual void WriteEmbeddedImage(string embeddedImageText, Rectangle rectangle, PrintPageEventArgs e) { }
		public virtual void WriteImage(Image image, Rectangle rectangle, PrintPageEventArgs e) { }
		public virtual void WriteTextLine(string text, string fontName, decimal fontSize, FontStyle fontStyle, StringFormat stringFormat, PrintPageEventArgs e) { }
		public virtual void WriteTextLine(string text, string fontName, decimal fontSize, FontStyle fontStyle, StringFormat stringFormat, PrintPageEventArgs e, Rectangle rect, int pageWidth, SizeF layoutArea) { }
		public virtual void WriteTextColumn(string text, Font font, Rectangle rectangle, Brush foreBrush, StringFormat stringFormat, PrintPageEventArgs e) { }
		public virtual void WriteUnderlineColumn(Rectangle rectangle, Pen pen, PrintPageEventArgs e) { }
		public virtual void WriteBox(Rectangle rectangle, Pen pen, PrintPageEventArgs e) { }
		public virtual void WriteFooter(int pageNumber, PrintPageEventArgs e) { }
		public virtual void SetFirstPages() { }
		public virtual void SetCurrentY() { }
		public virtual void IncrementCurrentY() { }
		public virtual void IncrementCurrentY(int panelHeight) { }

		public Font SetPrintFont(string fontname, decimal fontsize)
		{
			return SetPrintFont(fontname, fontsize, FontStyle.Regular);
		}

		/// <summary>
		/// The print font of the given name, size and style; Microsoft Sans Serif for an empty
		/// name and 8 points for a size of 0 or less.
		/// </summary>
		public virtual Font SetPrintFont(string fontname, decimal fontsize, FontStyle fontstyle)
		{
			if (string.IsNullOrEmpty(fontname))
			{
				fontname = "Microsoft Sans Serif";
			}
			if (fontsize <= 0)
			{
				fontsize = 8;
			}
			return new Font(fontname, (float)fontsize, fontstyle);
		}

		/// <summary>
		/// The font style of the given name ("Bold", "Italic" ...); Regular for any other text.
		/// </summary>
		public virtual FontStyle CFontStyle(string fontStyleText)
		{
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
			FontStyle fontStyle = commonFormatFunctions.CFontStyle(fontStyleText);
			commonFormatFunctions = null;
			return fontStyle;
		}

		/// <summary>
		/// The image encoded in the text; null when there is none.
		/// </summary>
		public virtual Image GetDecodedImage(string resource)
		{
			Image image = null;
			if (!string.IsNullOrEmpty(resource))
			{
				CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
				image = commonFormFunctions.GetDecodedImage(resource);
				commonFormFunctions = null;
			}
			return image;
		}
		#endregion
	}
}
