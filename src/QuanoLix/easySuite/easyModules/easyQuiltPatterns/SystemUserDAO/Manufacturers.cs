namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO
{
    /// <summary>
    /// The manufacturers (MANUFACTURER) shared by the modules; LoadByModule gives the ones linked
    /// to a module. easyThreads' data class for that table serves this module as it is.
    /// </summary>
    public class Manufacturers : QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Manufacturers
    {
        public Manufacturers()
        {
        }
    }
}
