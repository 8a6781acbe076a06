namespace QuanoLix.easySuite.easyModules.zalteRex.ConfigDAO
{
    /// <summary>
    /// The projects module's preferences: the modules' preference rows (PREFERENCE) read and
    /// written under this module's id, 3.
    /// </summary>
    public class Preference : QuanoLix.easySuite.easyModules.ConfigDAO.Preference
    {
        private const int MODULEID = 3;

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
