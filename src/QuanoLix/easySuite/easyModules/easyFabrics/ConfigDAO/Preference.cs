namespace QuanoLix.easySuite.easyModules.easyFabrics.ConfigDAO
{
    /// <summary>
    /// The fabrics module's preferences: the modules' preference rows (PREFERENCE) read and written
    /// under this module's id, 5.
    /// </summary>
    public class Preference : QuanoLix.easySuite.easyModules.ConfigDAO.Preference
    {
        private const int MODULEID = (int)ModuleEnum.easyFabrics;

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
