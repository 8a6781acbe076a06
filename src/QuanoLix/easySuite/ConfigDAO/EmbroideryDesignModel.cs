/*
 * A plain data holder for one embroidery design: each private field is exposed through a get/set
 * property that stores and returns the value with no validation, conversion or derived logic.
 * Nothing in the class reads one field to compute another, so callers must keep related values
 * consistent themselves, such as width, height and their measurement string.
 */
using System.Collections;

namespace QuanoLix.easySuite.ConfigDAO
{
	public class EmbroideryDesignModel
	{
		private int	embroideryDesignID;
		private	string	embroideryDesignName;
		private	string	embroideryDesignFileLocation;
		private int	embroideryDesignStitchCount;
		/// <summary>
		/// Width and height are decimals with no unit of their own; the unit lives only in the
		/// separate measurement string.
		/// </summary>
		private decimal	embroideryDesignDesignSize_Width;
		private decimal	embroideryDesignDesignSize_Height;
		private string	embroideryDesignDesignSize_Measurement;
		private	string	embroideryDesignDesignedBy;
		private	string	embroideryDesignCompanyName;
		/// <summary>
		/// The list is untyped, so callers must cast each element they read; it stays null until a
		/// caller assigns one.
		/// </summary>
		private ArrayList	embroideryDesignThreads;
		private	string	embroideryDesignEmbeddedImage;
		private	string	embroideryDesignDescription;

		/// <summary>
		/// The empty constructor leaves every field at its default: 0 for the int and decimal
		/// fields, and null for the strings and the thread list.
		/// </summary>
		public EmbroideryDesignModel()
		{
		}

		public int EmbroideryDesignID
		{ get { return embroideryDesignID; }
			set	{ embroideryDesignID	= value; } }

		public string EmbroideryDesignName
		{ get { return embroideryDesignName; }
			set { embroideryDesignName = value; } }

		public string EmbroideryDesignFileLocation
		{ get { return embroideryDesignFileLocation; }
			set { embroideryDesignFileLocation = value; } }

		/// <summary>
		/// The value is stored as given, so a negative or zero count is accepted.
		/// </summary>
		public int EmbroideryDesignStitchCount
		{ get { return embroideryDesignStitchCount; }
			set { embroideryDesignStitchCount = value; } }

		public decimal EmbroideryDesignDesignSize_Width
		{ get { return embroideryDesignDesignSize_Width; }
			set { embroideryDesignDesignSize_Width = value; } }

		public decimal EmbroideryDesignDesignSize_Height
		{ get { return embroideryDesignDesignSize_Height; }
			set { embroideryDesignDesignSize_Height = value; } }

		public string EmbroideryDesignDesignSize_Measurement
		{ get { return embroideryDesignDesignSize_Measurement; }
			set { embroideryDesignDesignSize_Measurement = value; } }

		public string EmbroideryDesignDesignedBy
		{ get { return embroideryDesignDesignedBy; }
			set { embroideryDesignDesignedBy = value; } }

		public string EmbroideryDesignCompanyName
		{ get { return embroideryDesignCompanyName; }
			set { embroideryDesignCompanyName = value; } }

		public string EmbroideryDesignDescription
		{ get { return embroideryDesignDescription; }
			set { embroideryDesignDescription = value; } }

		/// <summary>
		/// The getter hands back the stored list reference itself, so changes made through it
		/// change this model's list.
		/// </summary>
		public ArrayList EmbroideryDesignThreads
		{ get { return embroideryDesignThreads; }
			set { embroideryDesignThreads = value; } }

		public string EmbroideryDesignEmbeddedImage
		{ get { return embroideryDesignEmbeddedImage; }
			set { embroideryDesignEmbeddedImage = value; } }
	}
}
