namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.ConfigDAO
{
    /// <summary>
    /// The most recently used charts listed under the File menu (the MRU table), read and written
    /// through easyWebsites' data class for that table.
    /// </summary>
    public class MRUs : QuanoLix.easySuite.easyModules.easyWebsites.ConfigDAO.MRUs
    {
        public MRUs()
        {
        }
    }
}
