/*
 * Holds one website URL entry as three plain values (an integer ID, a name and a value), each
 * exposed through a get/set property over a private field, with no checks or side effects.
 */
#region NameSpaces
using System;
using System.Data.OleDb;

using QuanoLix.easySuite.DALController;
#endregion

namespace QuanoLix.easySuite.UpdateDAO
{
    /// <summary>
    /// Object containing WebsiteURL information.
    /// </summary>
    public class WebsiteURL
    {
        /// <summary>
        /// Stays 0 until set, because the empty constructor assigns nothing.
        /// </summary>
        private int websiteURLID;
        /// <summary>
        /// Unique ID of WebsiteURL.
        /// </summary>
        public int WebsiteURLID
        {
            get
            {
                return this.websiteURLID;
            }
            set
            {
                // Accepts any int, including zero or negative; nothing here enforces the
                // uniqueness the summary describes.
                this.websiteURLID = value;
            }
        }

        /// <summary>
        /// Stays null until set, and the setter also accepts null.
        /// </summary>
        private string websiteURLName;
        /// <summary>
        /// Website url name.
        /// </summary>
        public string WebsiteURLName
        {
            get
            {
                return this.websiteURLName;
            }
            set
            {
                this.websiteURLName = value;
            }
        }

        /// <summary>
        /// Stays null until set; stored as given, with no URL format check.
        /// </summary>
        private string websiteURLValue;
        /// <summary>
        /// Website url value.
        /// </summary>
        public string WebsiteURLValue
        {
            get
            {
                return this.websiteURLValue;
            }
            set
            {
                this.websiteURLValue = value;
            }
        }


        /// <summary>
        /// Constructor
        /// </summary>
        public WebsiteURL()
        {
        }
    }
}
