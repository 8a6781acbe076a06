/*
 * Holds one favorite-thread entry as a flat set of read-write properties: the entry's own ID and
 * row number, the favorite it belongs to, and four ID-and-name pairs for a brand, a thread, a
 * match brand and a match thread. Every setter stores its value directly and every getter returns
 * it, with no validation, lookups or change notifications. Each name is held beside its ID rather
 * than derived from it, so a caller that changes an ID has to set the matching name as well or the
 * two will disagree. Ints start at 0 and strings at null until set.
 */
namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
    /// <summary>
    /// FavoriteThread class
    /// easyThreads : easySuite : QuanoLix
    /// </summary>
    public class FavoriteThread
    {
        private int favoriteThreadID;
        /// <summary>
        /// Kept independently of FavoriteThreadID, and nothing here assigns or renumbers it, so two
        /// instances can carry the same row number.
        /// </summary>
        private int favoriteThreadRowNumber;
        /// <summary>
        /// An int of the same kind as the FAVORITEID that Favorites.Remove passes to
        /// FavoriteThreads.RemoveByFavorite. This class itself does no lookup against it.
        /// </summary>
        private int favoriteThreadFavoriteID;
        /// <summary>
        /// Not read from any favorite; it holds whatever string was last set, even if the favorite
        /// with that ID is later renamed.
        /// </summary>
        private string favoriteThreadFavoriteName;
        private int favoriteThreadBrandID;
        private string favoriteThreadBrandName;
        private int favoriteThreadThreadID;
        private string favoriteThreadThreadName;
        /// <summary>
        /// The match pairs sit in fields of their own, separate from the brand and thread pairs
        /// above, so a match entry and its source entry can differ in every value, including 0 for
        /// an unset ID.
        /// </summary>
        private int favoriteThreadMatchBrandID;
        private string favoriteThreadMatchBrandName;
        private int favoriteThreadMatchThreadID;
        private string favoriteThreadMatchThreadName;

        /// <summary>
        /// Constructor.
        /// </summary>
        public FavoriteThread()
        {
        }

        /// <summary>
        /// FAVORITETHREADID as integer (PK).
        /// </summary>
        public int FavoriteThreadID
        {
            set
            {
                favoriteThreadID = value;
            }
            get
            {
                return favoriteThreadID;
            }
        }

        /// <summary>
        /// FAVORITETHREADROWNUMBER as integer.
        /// </summary>
        public int FavoriteThreadRowNumber
        {
            set
            {
                favoriteThreadRowNumber = value;
            }
            get
            {
                return favoriteThreadRowNumber;
            }
        }

        /// <summary>
        /// FAVORITETHREADFAVORITEID as integer.
        /// </summary>
        public int FavoriteThreadFavoriteID
        {
            set
            {
                favoriteThreadFavoriteID = value;
            }
            get
            {
                return favoriteThreadFavoriteID;
            }
        }

        /// <summary>
        /// FAVORITETHREADFAVORITENAME as string.
        /// </summary>
        public string FavoriteThreadFavoriteName
        {
            set
            {
                favoriteThreadFavoriteName = value;
            }
            get
            {
                return favoriteThreadFavoriteName;
            }
        }

        /// <summary>
        /// FAVORITETHREADBRANDID as integer.
        /// </summary>
        public int FavoriteThreadBrandID
        {
            set
            {
                favoriteThreadBrandID = value;
            }
            get
            {
                return favoriteThreadBrandID;
            }
        }

        /// <summary>
        /// FAVORITETHREADBRANDNAME as string.
        /// </summary>
        public string FavoriteThreadBrandName
        {
            set
            {
                favoriteThreadBrandName = value;
            }
            get
            {
                return favoriteThreadBrandName;
            }
        }

        /// <summary>
        /// FAVORITETHREADTHREADID as integer.
        /// </summary>
        public int FavoriteThreadThreadID
        {
            set
            {
                favoriteThreadThreadID = value;
            }
            get
            {
                return favoriteThreadThreadID;
            }
        }

        /// <summary>
        /// FAVORITETHREADTHREADNAME as string.
        /// </summary>
        public string FavoriteThreadThreadName
        {
            set
            {
                favoriteThreadThreadName = value;
            }
            get
            {
                return favoriteThreadThreadName;
            }
        }

        /// <summary>
        /// favoriteThreadMatchBrandID as integer.
        /// </summary>
        public int FavoriteThreadMatchBrandID
        {
            set
            {
                favoriteThreadMatchBrandID = value;
            }
            get
            {
                return favoriteThreadMatchBrandID;
            }
        }

        /// <summary>
        /// favoriteThreadMatchBrandName as string.
        /// </summary>
        public string FavoriteThreadMatchBrandName
        {
            set
            {
                favoriteThreadMatchBrandName = value;
            }
            get
            {
                return favoriteThreadMatchBrandName;
            }
        }

        /// <summary>
        /// favoriteThreadMatchThreadID as integer.
        /// </summary>
        public int FavoriteThreadMatchThreadID
        {
            set
            {
                favoriteThreadMatchThreadID = value;
            }
            get
            {
                return favoriteThreadMatchThreadID;
            }
        }

        /// <summary>
        /// favoriteThreadMatchThreadName as string.
        /// </summary>
        public string FavoriteThreadMatchThreadName
        {
            set
            {
                favoriteThreadMatchThreadName = value;
            }
            get
            {
                return favoriteThreadMatchThreadName;
            }
        }
    }
}
