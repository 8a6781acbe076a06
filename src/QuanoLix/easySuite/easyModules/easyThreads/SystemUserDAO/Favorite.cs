/*
 * Holds one favorite's values as plain read-write properties, each backed by its own private
 * field, with no checks and no side effects. The Favorites class in this namespace works on
 * DataTable columns with matching names instead of on instances of this type. A caller fills an
 * instance by setting its properties one at a time after the empty constructor.
 */
using System;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
    /// <summary>
    /// Favorite class
    /// easyThreads : easySuite : QuanoLix
    /// </summary>
    public class Favorite
    {
        /// <summary>
        /// Stays 0 until set, since the constructor assigns nothing. Favorites.Find(int) matches
        /// the same-named column after converting it with Convert to System.Int32.
        /// </summary>
        private int favoriteID;
        private string favoriteName;
        private string favoriteImageFileName;
        /// <summary>
        /// Favorites.Add stores the embedded image text unchanged, but doubles each single quote in
        /// name, image file name and notes. For example, it's is stored as it''s, so values read
        /// back from that table carry the doubled form.
        /// </summary>
        private string favoriteEmbeddedImage;
        /// <summary>
        /// Defaults to DateTime.MinValue rather than the current time, and nothing here stamps it
        /// when other properties change.
        /// </summary>
        private DateTime favoriteLastUpdated;
        private string favoriteNotes;
        private string favoriteSort;

        /// <summary>
        /// Constructor.
        /// </summary>
        public Favorite()
        {
        }

        /// <summary>
        /// FAVORITEID as integer (PK).
        /// </summary>
        public int FavoriteID
        {
            set
            {
                favoriteID = value;
            }
            get
            {
                return favoriteID;
            }
        }

        /// <summary>
        /// FAVORITENAME as string.
        /// </summary>
        public string FavoriteName
        {
            set
            {
                favoriteName = value;
            }
            get
            {
                return favoriteName;
            }
        }

        /// <summary>
        /// FAVORITEIMAGEFILENAME as string.
        /// </summary>
        public string FavoriteImageFileName
        {
            set
            {
                favoriteImageFileName = value;
            }
            get
            {
                return favoriteImageFileName;
            }
        }

        /// <summary>
        /// FAVORITEEMBEDDEDIMAGE as string.
        /// </summary>
        public string FavoriteEmbeddedImage
        {
            set
            {
                favoriteEmbeddedImage = value;
            }
            get
            {
                return favoriteEmbeddedImage;
            }
        }

        /// <summary>
        /// FAVORITELASTUPDATED as datetime.
        /// </summary>
        public DateTime FavoriteLastUpdated
        {
            set
            {
                favoriteLastUpdated = value;
            }
            get
            {
                return favoriteLastUpdated;
            }
        }

        /// <summary>
        /// FAVORITENOTES as string.
        /// </summary>
        public string FavoriteNotes
        {
            set
            {
                favoriteNotes = value;
            }
            get
            {
                return favoriteNotes;
            }
        }

        /// <summary>
        /// FAVORITESORT as string.
        /// </summary>
        public string FavoriteSort
        {
            set
            {
                favoriteSort = value;
            }
            get
            {
                return favoriteSort;
            }
        }
    }
}
