/*
 * Holds one inventory quilt pattern entry as plain fields behind get and set properties, with no
 * logic of its own. The IDs for the pattern, quilt size and rating sit beside their display names
 * and image values, and category items and keywords are held as arrays. Nothing is validated,
 * computed or cross-checked, so any mix of values can be set.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Serialization;


namespace QuanoLix.easySuite.easyModules.easyMyInventoryQuiltPatterns.SystemUserDAO
{
	/// <summary>
	/// A plain value holder: every property reads or writes its backing field directly, with no
	/// change tracking or events.
	/// </summary>
	public class MyInventoryQuiltPattern
	{
		private int myInventoryQuiltPatternID;
		private int myInventoryQuiltPatternQuiltPatternID;
		private decimal myInventoryQuiltPatternAmount;
		private int myInventoryQuiltPatternQuiltSizeID;
		private string myInventoryQuiltPatternQuiltSizeName;
		/// <summary>
		/// Array fields start as null, not as empty arrays, until a caller sets them; the separate
		/// ID and name arrays for categories and keywords are not kept the same length by anything
		/// here.
		/// </summary>
		private int[] myInventoryQuiltPatternCategoryItemID;
		private string[] myInventoryQuiltPatternCategoryItemName;
		private int[] myInventoryQuiltPatternKeywordID;
		private string[] myInventoryQuiltPatternKeywordName;
		private int myInventoryQuiltPatternRatingID;
		private string myInventoryQuiltPatternRatingName;
		private string myInventoryQuiltPatternRatingImageFileName;
		private string myInventoryQuiltPatternRatingEmbeddedImage;
		/// <summary>
		/// These three fields have no access modifier and so are private like the rest; until set,
		/// the description is null, the date is DateTime.MinValue and the flag is false.
		/// </summary>
		string myInventoryQuiltPatternDescription;
		DateTime myInventoryQuiltPatternLastUpdated;
		bool myInventoryQuiltPatternIsDeleted;
		
		/// <summary>
		/// Leaves every field at its default, so a new instance has zero IDs, a zero amount and
		/// null strings and arrays.
		/// </summary>
		public MyInventoryQuiltPattern()
		{
		}
		
		public int MyInventoryQuiltPatternID
		{
			get {return this.myInventoryQuiltPatternID;}
			set {this.myInventoryQuiltPatternID = value;}
		}
		
		public int MyInventoryQuiltPatternQuiltPatternID
		{
			get {return this.myInventoryQuiltPatternQuiltPatternID;}
			set {this.myInventoryQuiltPatternQuiltPatternID = value;}
		}
		
		public decimal MyInventoryQuiltPatternAmount
		{
			get {return this.myInventoryQuiltPatternAmount;}
			set {this.myInventoryQuiltPatternAmount = value;}
		}
		
		public int MyInventoryQuiltPatternQuiltSizeID
		{
			get {return this.myInventoryQuiltPatternQuiltSizeID;}
			set {this.myInventoryQuiltPatternQuiltSizeID = value;}
		}
		
		public string MyInventoryQuiltPatternQuiltSizeName
		{
			get {return this.myInventoryQuiltPatternQuiltSizeName;}
			set {this.myInventoryQuiltPatternQuiltSizeName = value;}
		}
		
		/// <summary>
		/// The getter returns the stored array itself, not a copy, so a caller that changes its
		/// elements changes this object's data too.
		/// </summary>
		public int[] MyInventoryQuiltPatternCategoryItemID
		{
			get {return this.myInventoryQuiltPatternCategoryItemID;}
			set {this.myInventoryQuiltPatternCategoryItemID = value;}
		}
		
		public string[] MyInventoryQuiltPatternCategoryItemName
		{
			get {return this.myInventoryQuiltPatternCategoryItemName;}
			set {this.myInventoryQuiltPatternCategoryItemName = value;}
		}
		
		public int[] MyInventoryQuiltPatternKeywordID
		{
			get {return this.myInventoryQuiltPatternKeywordID;}
			set {this.myInventoryQuiltPatternKeywordID = value;}
		}
		
		public string[] MyInventoryQuiltPatternKeywordName
		{
			get {return this.myInventoryQuiltPatternKeywordName;}
			set {this.myInventoryQuiltPatternKeywordName = value;}
		}
		
		public int MyInventoryQuiltPatternRatingID
		{
			get {return this.myInventoryQuiltPatternRatingID;}
			set {this.myInventoryQuiltPatternRatingID = value;}
		}
		
		public string MyInventoryQuiltPatternRatingName
		{
			get {return this.myInventoryQuiltPatternRatingName;}
			set {this.myInventoryQuiltPatternRatingName = value;}
		}
		
		public string MyInventoryQuiltPatternRatingImageFileName
		{
			get {return this.myInventoryQuiltPatternRatingImageFileName;}
			set {this.myInventoryQuiltPatternRatingImageFileName = value;}
		}
		
		public string MyInventoryQuiltPatternRatingEmbeddedImage
		{
			get {return this.myInventoryQuiltPatternRatingEmbeddedImage;}
			set {this.myInventoryQuiltPatternRatingEmbeddedImage = value;}
		}
		
		public string MyInventoryQuiltPatternDescription
		{
			get {return this.myInventoryQuiltPatternDescription;}
			set {this.myInventoryQuiltPatternDescription = value;}
		}
		
		public DateTime MyInventoryQuiltPatternLastUpdated
		{
			get {return this.myInventoryQuiltPatternLastUpdated;}
			set {this.myInventoryQuiltPatternLastUpdated = value;}
		}
		
		/// <summary>
		/// Setting this flag removes nothing; every other value stays in place.
		/// </summary>
		public bool MyInventoryQuiltPatternIsDeleted
		{
			get {return this.myInventoryQuiltPatternIsDeleted;}
			set {this.myInventoryQuiltPatternIsDeleted = value;}
		}
	}
}
