using System;

namespace QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO
{
    /// <summary>
    /// The easyThreads module's preferences: the modules' preference rows (PREFERENCE) read and
    /// written for module 1, so the per-module keys (new chart window, startup, titles ...) are
    /// this module's own.
    /// </summary>
    public class Preference : QuanoLix.easySuite.easyModules.ConfigDAO.Preference
    {
        #region Declarations
        private const string MODULENAME = "Preference.cs";
        private const int MODULEID_easyThreads = 1;
        #endregion

        #region Constructors
        public Preference() : base(MODULEID_easyThreads)
        {
        }
        #endregion

        #region CRUD Functions
        /// <summary>
        /// Loads the preference rows; the per-module keys are taken from this module's rows only.
        /// </summary>
        public override bool LoadByModule(bool doSetFields)
        {
            return this.Load(doSetFields);
        }
        #endregion
    }
}
