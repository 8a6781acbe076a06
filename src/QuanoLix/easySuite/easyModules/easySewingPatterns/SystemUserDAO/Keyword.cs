/*
 * Holds one keyword's ID, name and deleted flag as plain get/set properties with no checks; a new
 * instance has ID 0, a null name and the flag false.
 */
namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    public class Keyword
    {
        private int keywordID;
        private string keywordName;
        private bool keywordIsDeleted;

        public Keyword()
        {
        }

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
