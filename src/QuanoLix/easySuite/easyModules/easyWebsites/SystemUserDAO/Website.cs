/*
 * Holds one website record as separate private fields, each exposed through a get/set property
 * that stores and returns the value as given, with no validation, conversion or link between
 * fields.
 */
using System;

namespace QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO
{
  public class Website
  {
    private int websiteID;
    private int websiteCategoryItemID;
    private String websiteCategoryItemName;
    private String websiteName;
    private String websiteUrl;
    private String websiteDescription;
    private int websiteRatingID;
    private String websiteRatingEmbeddedImage;
    private String websiteImageFileName;
    private String websiteEmbeddedImage;
    private DateTime websiteLastUpdated;
    private String websiteKeywords;
    private Boolean websiteIsDeleted;

    /// <summary>
    /// The constructor sets nothing, so until assigned the ints are 0, the strings null, the flag
    /// false and the date DateTime.MinValue; callers must set each value they need.
    /// </summary>
    public Website()
    {
    }

    public int WebsiteID
    {
      get { return this.websiteID; }
      set { this.websiteID = value; }
    }
    public int WebsiteCategoryItemID
    {
      get { return this.websiteCategoryItemID; }
      set { this.websiteCategoryItemID = value; }
    }
		/// <summary>
		/// The category ID and name are stored separately; setting one does not update the other.
		/// </summary>
		public String WebsiteCategoryItemName
		{
			get { return this.websiteCategoryItemName; }
			set { this.websiteCategoryItemName = value; }
		}
    public String WebsiteName
    {
      get { return this.websiteName; }
      set { this.websiteName = value; }
    }
    public String WebsiteUrl
    {
      get { return this.websiteUrl; }
      set { this.websiteUrl = value; }
    }
    public String WebsiteDescription
    {
      get { return this.websiteDescription; }
      set { this.websiteDescription = value; }
    }
    public int WebsiteRatingID
    {
      get { return this.websiteRatingID; }
      set { this.websiteRatingID = value; }
    }
    /// <summary>
    /// Setting the rating ID does not change this image string; both are kept exactly as assigned.
    /// </summary>
    public String WebsiteRatingEmbeddedImage
    {
      get { return this.websiteRatingEmbeddedImage; }
      set { this.websiteRatingEmbeddedImage = value; }
    }
    public String WebsiteImageFileName
    {
      get { return this.websiteImageFileName; }
      set { this.websiteImageFileName = value; }
    }
    public String WebsiteEmbeddedImage
    {
      get { return this.websiteEmbeddedImage; }
      set { this.websiteEmbeddedImage = value; }
    }
    /// <summary>
    /// Stored as given with no time zone handling, and the other setters never refresh it.
    /// </summary>
    public DateTime WebsiteLastUpdated
    {
      get { return this.websiteLastUpdated; }
      set { this.websiteLastUpdated = value; }
    }
    public String WebsiteKeywords
    {
      get { return this.websiteKeywords; }
      set { this.websiteKeywords = value; }
    }
    /// <summary>
    /// Only stores the flag; nothing in this class hides or removes the object when it is true.
    /// </summary>
    public Boolean WebsiteIsDeleted
    {
      get { return this.websiteIsDeleted; }
      set { this.websiteIsDeleted = value; }
    }
  }
}
