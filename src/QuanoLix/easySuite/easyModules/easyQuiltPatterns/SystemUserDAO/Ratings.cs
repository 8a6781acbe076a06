namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO
{
    /// <summary>
    /// The ratings (RATING) a quilt pattern can be given; LoadByModule gives a module's own.
    /// easyWebsites' data class for that table serves this module as it is.
    /// </summary>
    public class Ratings : QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.Ratings
    {
        public Ratings()
        {
        }
    }
}
