/*
 * Plain data holder for one file type record: an integer id, a name and a description, each behind
 * a get/set property that stores whatever value it is given, including null or zero, with no
 * checks.
 */
#region Usings
#endregion

namespace QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO
{
    public class FileType
    {
        private int fileTypeID;
        private string fileTypeName;
        private string fileTypeDescription;

        public FileType()
        {
        }

        public int FileTypeID
        {
            get
            {
                return fileTypeID;
            }
            set
            {
                fileTypeID = value;
            }
        }
        public string FileTypeName
        {
            get
            {
                return fileTypeName;
            }
            set
            {
                fileTypeName = value;
            }
        }
        public string FileTypeDescription
        {
            get
            {
                return fileTypeDescription;
            }
            set
            {
                fileTypeDescription = value;
            }
        }
    }
}
