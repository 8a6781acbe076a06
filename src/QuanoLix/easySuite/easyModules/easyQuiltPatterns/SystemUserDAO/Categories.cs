namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO
{
    /// <summary>
    /// The categories (CATEGORY) the quilt patterns' category items belong to. The table is the
    /// suite's own, so the suite's data class reads it for this module as it is.
    /// </summary>
    public class Categories : QuanoLix.easySuite.UpdateDAO.Categories
    {
        public Categories()
        {
        }
    }
}
