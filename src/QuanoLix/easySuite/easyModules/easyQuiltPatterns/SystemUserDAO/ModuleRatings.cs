namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO
{
    /// <summary>
    /// The links between a module and its ratings (MODULERATING), read and written through
    /// easyWebsites' data class for that table.
    /// </summary>
    public class ModuleRatings : QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.ModuleRatings
    {
        public ModuleRatings()
        {
        }
    }
}
