namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.ConfigDAO
{
    /// <summary>
    /// The quilt patterns module's preferences: the modules' preference rows (PREFERENCE) read and
    /// written under this module's id, 6.
    /// </summary>
    public class Preference : QuanoLix.easySuite.easyModules.ConfigDAO.Preference
    {
        private const int MODULEID = 6;

        public Preference()
        {
            this.currentModuleID = MODULEID;
        }

        /// <summary>
        /// Loads the preference rows; the per-module keys are taken from this module's rows
        /// (setFields filters them by currentModuleID).
        /// </summary>
        public override bool LoadByModule(bool doSetFields)
        {
            return this.Load(doSetFields);
        }
    }
}
