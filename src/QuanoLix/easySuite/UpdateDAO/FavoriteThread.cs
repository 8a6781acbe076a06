/*
 * A plain data holder for one link between a favorite and a thread, with a matched brand and
 * thread beside it. Each of the favorite, brand, thread, match brand and match thread has an int
 * ID and a string name. A separate row number sits next to the record's own ID. Every property is
 * a direct get/set over its field, with no validation or cross-checking. Until set, the int fields
 * hold 0 and the string fields hold null.
 */
namespace QuanoLix.easySuite.UpdateDAO
{
    public class FavoriteThread
    {
        #region Private Variables
        private int favoriteThreadID;
        /// <summary>
        /// The row number is a separate value from favoriteThreadID, and nothing here derives one
        /// from the other or keeps them in step.
        /// </summary>
        private int favoriteThreadRowNumber;
        /// <summary>
        /// Each ID field below is followed by an indented name field for the same item. The two are
        /// set on their own, so an ID and its name can disagree if a caller updates only one of
        /// them.
        /// </summary>
        private int favoriteThreadFavoriteID;
            private string favoriteThreadFavoriteName;
        private int favoriteThreadBrandID;
            private string favoriteThreadBrandName;
        private int favoriteThreadThreadID;
            private string favoriteThreadThreadName;
        /// <summary>
        /// The Match pair holds a second brand and thread beside the first pair, with the same
        /// ID-and-name layout and the same lack of checks.
        /// </summary>
        private int favoriteThreadMatchBrandID;
            private string favoriteThreadMatchBrandName;
        private int favoriteThreadMatchThreadID;
            private string favoriteThreadMatchThreadName;
        #endregion

        #region Public Properties
        public int FavoriteThreadID
        {
            get
            {
                return favoriteThreadID;
            }
            set
            {
                favoriteThreadID = value;
            }
        }
        public int FavoriteThreadRowNumber
        {
            get
            {
                return favoriteThreadRowNumber;
            }
            set
            {
                favoriteThreadRowNumber = value;
            }
        }
        public int FavoriteThreadFavoriteID
        {
            get
            {
                return favoriteThreadFavoriteID;
            }
            set
            {
                favoriteThreadFavoriteID = value;
            }
        }
        public string FavoriteThreadFavoriteName
        {
            get
            {
                return favoriteThreadFavoriteName;
            }
            set
            {
                favoriteThreadFavoriteName = value;
            }
        }
        public int FavoriteThreadBrandID
        {
            get
            {
                return favoriteThreadBrandID;
            }
            set
            {
                favoriteThreadBrandID = value;
            }
        }
        public string FavoriteThreadBrandName
        {
            get
            {
                return favoriteThreadBrandName;
            }
            set
            {
                favoriteThreadBrandName = value;
            }
        }
        public int FavoriteThreadThreadID
        {
            get
            {
                return favoriteThreadThreadID;
            }
            set
            {
                favoriteThreadThreadID = value;
            }
        }
        public string FavoriteThreadThreadName
        {
            get
            {
                return favoriteThreadThreadName;
            }
            set
            {
                favoriteThreadThreadName = value;
            }
        }
        public int FavoriteThreadMatchBrandID
        {
            get
            {
                return favoriteThreadMatchBrandID;
            }
            set
            {
                favoriteThreadMatchBrandID = value;
            }
        }
        public string FavoriteThreadMatchBrandName
        {
            get
            {
                return favoriteThreadMatchBrandName;
            }
            set
            {
                favoriteThreadMatchBrandName = value;
            }
        }
        public int FavoriteThreadMatchThreadID
        {
            get
            {
                return favoriteThreadMatchThreadID;
            }
            set
            {
                favoriteThreadMatchThreadID = value;
            }
        }
        public string FavoriteThreadMatchThreadName
        {
            get
            {
                return favoriteThreadMatchThreadName;
            }
            set
            {
                favoriteThreadMatchThreadName = value;
            }
        }
        #endregion        
    }
}
