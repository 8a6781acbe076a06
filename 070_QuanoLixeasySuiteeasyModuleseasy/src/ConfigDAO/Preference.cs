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
    }
}
