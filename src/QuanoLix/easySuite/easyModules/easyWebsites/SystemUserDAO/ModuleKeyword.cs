/*
 * Holds one module keyword link as plain values: the ids of the link, module and keyword, the
 * module and keyword names, a last-updated time and a soft-delete flag. Each property reads or
 * writes its backing field directly with no checks, so it accepts any id, including 0 or a
 * negative one, and null names.
 */
using System;

namespace QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO
{
    public class ModuleKeyword
    {
        #region Fields
        /// <summary>
        /// Backing fields for the properties below. Nothing ties ModuleKeywordModuleName to
        /// ModuleKeywordModuleID or the name to the keyword id, so callers must keep each pair
        /// consistent.
        /// </summary>
        private int moduleKeywordID;
        private int moduleKeywordModuleID;
        private string moduleKeywordModuleName;
        private int moduleKeywordKeywordID;
        private string moduleKeywordName;
        /// <summary>
        /// Stored exactly as given, with no time zone conversion; a value that is never set stays
        /// DateTime.MinValue.
        /// </summary>
        private DateTime moduleKeywordLastUpdated;
        /// <summary>
        /// Soft-delete flag only; setting it changes nothing but this field.
        /// </summary>
        private bool moduleKeywordIsDeleted;
        #endregion

        #region Constructors
        /// <summary>
        /// Sets nothing, so a new object has ids of 0, null names, DateTime.MinValue as its last
        /// update and IsDeleted false until its properties are assigned.
        /// </summary>
        public ModuleKeyword()
        {
        }
        #endregion

        #region Properties
        ///<summary>
        ///The ModuleKeyword's ID.
        ///</summary>
        public int ModuleKeywordID
        {
            get
            {
                return moduleKeywordID;
            }
            set
            {
                moduleKeywordID = value;
            }
        }

        ///<summary>
        ///The ModuleKeyword's Module ID.
        ///</summary>
        public int ModuleKeywordModuleID
        {
            get
            {
                return moduleKeywordModuleID;
            }
            set
            {
                moduleKeywordModuleID = value;
            }
        }

        ///<summary>
        ///The ModuleKeyword's Module Name.
        ///</summary>
        public string ModuleKeywordModuleName
        {
            get
            {
                return moduleKeywordModuleName;
            }
            set
            {
                moduleKeywordModuleName = value;
            }
        }

        ///<summary>
        ///The ModuleKeyword's Keyword ID.
        ///</summary>
        public int ModuleKeywordKeywordID
        {
            get
            {
                return moduleKeywordKeywordID;
            }
            set
            {
                moduleKeywordKeywordID = value;
            }
        }

        ///<summary>
        ///The ModuleKeyword's Name.
        ///</summary>
        public string ModuleKeywordName
        {
            get
            {
                return moduleKeywordName;
            }
            set
            {
                moduleKeywordName = value;
            }
        }

        ///<summary>
        ///The ModuleKeyword's Last Updated date/time.
        ///</summary>
        public DateTime ModuleKeywordLastUpdated
        {
            get
            {
                return moduleKeywordLastUpdated;
            }
            set
            {
                moduleKeywordLastUpdated = value;
            }
        }

        ///<summary>
        ///The ModuleKeyword's Is Deleted.
        ///</summary>
        public bool ModuleKeywordIsDeleted
        {
            get
            {
                return moduleKeywordIsDeleted;
            }
            set
            {
                moduleKeywordIsDeleted = value;
            }
        }
        #endregion
    }
}
