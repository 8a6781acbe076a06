/*
 * Holds one keyword's ID, name and deleted flag as plain properties with no logic. A new instance
 * starts with ID 0, a null name and not deleted.
 */
namespace QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO
{
    public class Keyword
    {
        private int keywordID;
        private string keywordName;
        private bool keywordIsDeleted;

        public Keyword()
        { }

        public int KeywordID
        {
            get { return keywordID; }
            set { keywordID = value; }
        }

        public string KeywordName
        {
            get { return keywordName; }
            set { keywordName = value; }
        }

        public bool KeywordIsDeleted
        {
            get { return keywordIsDeleted; }
            set { keywordIsDeleted = value; }
        }
    }
}
