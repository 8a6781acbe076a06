namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.ConfigDAO
{
    /// <summary>
    /// The chart types of the quilt patterns module. The CHARTTYPE table is shared by the whole
    /// suite, so the suite's own data class does all the work; the tree view controller looks a
    /// chart type up here by its name.
    /// </summary>
    public class ChartTypes : QuanoLix.easySuite.UpdateDAO.ChartTypes
    {
        public ChartTypes()
        {
        }
    }
}
