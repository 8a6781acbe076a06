/*
 * A plain data holder for one favorite: an ID, a name, an image file name, an embedded image, a
 * last-updated time, notes and a sort value, each exposed through a get/set property with no
 * checks. Its properties match by name the columns that Favorites selects from the FAVORITE table,
 * apart from the deleted flag, which has no counterpart here.
 */
using System;

namespace QuanoLix.easySuite.UpdateDAO
{
     public class Favorite
    {
        #region Private Variables
        private int favoriteID;
        private string favoriteName;
        private string favoriteImageFileName;
        private string favoriteEmbeddedImage;
        /// <summary>
        /// A DateTime field defaults to DateTime.MinValue, so an instance whose FavoriteLastUpdated
        /// was never set reports that value rather than null.
        /// </summary>
        private DateTime favoriteLastUpdated;
        private string favoriteNotes;
        /// <summary>
        /// Sort is kept as a string, so any ordering done on it is by text and not by number.
        /// </summary>
        private string favoriteSort;
        #endregion

        #region Public Properties
        public int FavoriteID
        {
            get
            {
                return favoriteID;
            }
            set
            {
                favoriteID = value;
            }
        }
        public string FavoriteName
        {
            get
            {
                return favoriteName;
            }
            set
            {
                favoriteName = value;
            }
        }
        public string FavoriteImageFileName
        {
            get
            {
                return favoriteImageFileName;
            }
            set
            {
                favoriteImageFileName = value;
            }
        }
        public string FavoriteEmbeddedImage
        {
            get
            {
                return favoriteEmbeddedImage;
            }
            set
            {
                favoriteEmbeddedImage = value;
            }
        }
        public DateTime FavoriteLastUpdated
        {
            get
            {
                return favoriteLastUpdated;
            }
            set
            {
                favoriteLastUpdated = value;
            }
        }
        public string FavoriteNotes
        {
            get
            {
                return favoriteNotes;
            }
            set
            {
                favoriteNotes = value;
            }
        }
        public string FavoriteSort
        {
            get
            {
                return favoriteSort;
            }
            set
            {
                favoriteSort = value;
            }
        }
        #endregion
    }
}
