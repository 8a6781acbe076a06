namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO
{
    /// <summary>
    /// The keywords (KEYWORD) of a module's items; LoadByModule gives a module's own. easyWebsites'
    /// data class for that table serves this module as it is.
    /// </summary>
    public class Keywords : QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.Keywords
    {
        public Keywords()
        {
        }
    }
}
