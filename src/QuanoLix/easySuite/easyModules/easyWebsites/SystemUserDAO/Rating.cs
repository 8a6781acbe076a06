/*
 * Holds one rating's values (id, name, value, image file name, embedded image, last-updated time
 * and deleted flag) in plain get/set properties, with no checks and no defaults beyond the field
 * types' own.
 */
namespace QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO
{
    using System;

	/// <summary>
	/// Summary description for Rating.
	/// </summary>
	public class Rating
	{
        private int ratingID;
        private string ratingName;
        /// <summary>
        /// The rating value is kept as a string, like the value that Ratings.Add and Ratings.Change
        /// take.
        /// </summary>
        private string ratingValue;
        private string ratingImageFileName;
		private string ratingEmbeddedImage;
		/// <summary>
		/// Stays DateTime.MinValue, and ratingIsDeleted stays false, until set, since the
		/// constructor assigns nothing.
		/// </summary>
		private DateTime ratingLastUpdated;
		private bool ratingIsDeleted;

		public Rating()
		{
		}

        public int RatingID
        {
            get
            {
                return ratingID;
            }
            set
            {
                ratingID = value;
            }
        }

        public string RatingName
        {
            get
            {
                return ratingName;
            }
            set
            {
                ratingName = value;
            }
        }

        public string RatingValue
        {
            get
            {
                return ratingValue;
            }
            set
            {
                ratingValue = value;
            }
        }

        public string RatingImageFileName
        {
            get
            {
                return ratingImageFileName;
            }
            set
            {
                ratingImageFileName = value;
            }
        }

        public string RatingEmbeddedImage
        {
            get
            {
                return ratingEmbeddedImage;
            }
            set
            {
                ratingEmbeddedImage = value;
            }
        }

        public DateTime RatingLastUpdated
        {
            get
            {
                return ratingLastUpdated;
            }
            set
            {
                ratingLastUpdated = value;
            }
        }

        public bool RatingIsDeleted
		{
			get
			{
				return ratingIsDeleted;
			}
			set
			{
				ratingIsDeleted = value;
			}
		}

	}
}
