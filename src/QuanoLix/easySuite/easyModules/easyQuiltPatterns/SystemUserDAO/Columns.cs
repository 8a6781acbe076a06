namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO
{
    /// <summary>
    /// The saved column layouts (COLUMN) of the module's grids, keyed by chart or panel type; the
    /// suite's own data class for that table serves this module as it is.
    /// </summary>
    public class Columns : QuanoLix.easySuite.UpdateDAO.Columns
    {
        public Columns()
        {
        }
    }
}
