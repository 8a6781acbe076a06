/*
 * Carries one sewing pattern's values through plain get/set properties with no validation,
 * conversion or change tracking: IDs, number, name, description, image file name, embedded image,
 * last-update time and deleted flag. Nothing in it reads the database or checks that the
 * manufacturer and rating IDs exist.
 */
using System;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    public class SewingPattern
    {
        private int sewingPatternID;
        private string sewingPatternNumber;
        private string sewingPatternName;
        private string sewingPatternDescription;
        /// <summary>
        /// Manufacturer and rating are held only as integer IDs; a new instance has 0 for both and
        /// this class does not resolve them to names.
        /// </summary>
        private int sewingPatternManufacturerID;
        private int sewingPatternRatingID;
        private string sewingPatternImageFileName;
        /// <summary>
        /// The embedded image is kept as a string, separate from the image file name; either may be
        /// null, which is also the default.
        /// </summary>
        private string sewingPatternEmbeddedImage;
        /// <summary>
        /// Until set, this is DateTime's default value (DateTime.MinValue), not the current time.
        /// </summary>
        private DateTime sewingPatternLastUpdated;
        private bool sewingPatternIsDeleted;

        public SewingPattern()
        {
        }

        public int SewingPatternID
        {
            get { return sewingPatternID; }
            set { sewingPatternID = value; }
        }

        public string SewingPatternNumber
        {
            get { return sewingPatternNumber; }
            set { sewingPatternNumber = value; }
        }

        public string SewingPatternName
        {
            get { return sewingPatternName; }
            set { sewingPatternName = value; }
        }

        public string SewingPatternDescription
        {
            get { return sewingPatternDescription; }
            set { sewingPatternDescription = value; }
        }

        public int SewingPatternManufacturerID
        {
            get { return sewingPatternManufacturerID; }
            set { sewingPatternManufacturerID = value; }
        }

        public int SewingPatternRatingID
        {
            get { return sewingPatternRatingID; }
            set { sewingPatternRatingID = value; }
        }

        public string SewingPatternImageFileName
        {
            get { return sewingPatternImageFileName; }
            set { sewingPatternImageFileName = value; }
        }

        public string SewingPatternEmbeddedImage
        {
            get { return sewingPatternEmbeddedImage; }
            set { sewingPatternEmbeddedImage = value; }
        }

        public DateTime SewingPatternLastUpdated
        {
            get { return sewingPatternLastUpdated; }
            set { sewingPatternLastUpdated = value; }
        }

        public bool SewingPatternIsDeleted
        {
            get { return sewingPatternIsDeleted; }
            set { sewingPatternIsDeleted = value; }
        }
    }
}
