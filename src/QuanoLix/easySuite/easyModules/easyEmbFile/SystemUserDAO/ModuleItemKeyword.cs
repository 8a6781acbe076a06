/*
 * Holds one link between a module item and a keyword as plain values: the IDs and names of the
 * module, module item and keyword, a last-updated time and a deleted flag. Every property only
 * reads or writes its backing field, with no checks and no database access.
 */
using System;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO
{
    /// <summary>
    /// A new instance has zero IDs, null names, DateTime.MinValue and false, because the
    /// constructor assigns nothing.
    /// </summary>
    public class ModuleItemKeyword
    {
         #region Private Variables

            private int moduleItemKeywordID;

            private int moduleItemKeywordModuleID;
            private string moduleItemKeywordModuleName;

            private int moduleItemKeywordModuleItemID;
            private string moduleItemKeywordModuleItemName;

            private int moduleItemKeywordKeywordID;
            private string moduleItemKeywordKeywordName;

            /// <summary>
            /// Nothing in this class sets this time. It holds whatever a caller assigns.
            /// </summary>
            private DateTime moduleItemKeywordLastUpdated;
            /// <summary>
            /// Only a flag: clearing or setting it changes no other field.
            /// </summary>
            private bool moduleItemKeywordIsDeleted;

        #endregion

        #region Public Variables

            public int ModuleItemKeywordID
            {
                get { return moduleItemKeywordID; }
                set { moduleItemKeywordID = value; }
            }

            public int ModuleItemKeywordModuleID
            {
                get { return moduleItemKeywordModuleID; }
                set { moduleItemKeywordModuleID = value; }
            }

            public string ModuleItemKeywordModuleName
            {
                get { return moduleItemKeywordModuleName; }
                set { moduleItemKeywordModuleName = value; }
            }

            public int ModuleItemKeywordModuleItemID
            {
                get { return moduleItemKeywordModuleItemID; }
                set { moduleItemKeywordModuleItemID = value; }
            }

            public string ModuleItemKeywordModuleItemName
            {
                get { return moduleItemKeywordModuleItemName; }
                set { moduleItemKeywordModuleItemName = value; }
            }

            public int ModuleItemKeywordKeywordID
            {
                get { return moduleItemKeywordKeywordID; }
                set { moduleItemKeywordKeywordID = value; }
            }

            /// <summary>
            /// This property exposes the keyword name field under this spelling, so callers must
            /// use the name exactly as written.
            /// </summary>
            public string ModuleItemKeyworKeyworddName
            {
                get { return moduleItemKeywordKeywordName; }
                set { moduleItemKeywordKeywordName = value; }
            }

            public DateTime ModuleItemKeywordLastUpdated
            {
                get { return moduleItemKeywordLastUpdated; }
                set { moduleItemKeywordLastUpdated = value; }
            }

            public bool ModuleItemKeywordIsDeleted
            {
                get { return moduleItemKeywordIsDeleted; }
                set { moduleItemKeywordIsDeleted = value; }
            }

        #endregion
     
        // Default Constructor
            #region Constructor

            public ModuleItemKeyword()
            {
                // The bare return ends the constructor without setting any field.
                return;
            }

            #endregion
    }
}
