namespace QuanoLix.easySuite.easyModules.easySewingPatterns.ConfigDAO
{
    /// <summary>
    /// The sewing patterns module's preferences: the modules' preference rows (PREFERENCE) read
    /// and written under this module's id, 19.
    /// </summary>
    public class Preference : QuanoLix.easySuite.easyModules.ConfigDAO.Preference
    {
        private const int MODULEID = 19;

        public Preference()
            : base(MODULEID)
        {
        }

        /// <summary>
        /// Loads the preference rows; the per-module keys are taken from this module's rows
        /// (setFields filters them by the module id given to the constructor).
        /// </summary>
        public override bool LoadByModule(bool doSetFields)
        {
            return this.Load(doSetFields);
        }
    }
}
