namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO
{
    /// <summary>
    /// The keywords given to each quilt pattern (MODULEITEMKEYWORD, by module and item), read and
    /// written through easyWebsites' data class for that table.
    /// </summary>
    public class ModuleItemKeywords : QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.ModuleItemKeywords
    {
        public ModuleItemKeywords()
        {
        }
    }
}
