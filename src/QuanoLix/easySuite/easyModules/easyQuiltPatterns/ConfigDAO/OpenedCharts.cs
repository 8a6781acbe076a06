namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.ConfigDAO
{
    /// <summary>
    /// The charts left open when the module closed, kept per module id in the OPENEDCHART table.
    /// easyWebsites' data class reads and writes that table by module id, so it serves this
    /// module as it is.
    /// </summary>
    public class OpenedCharts : QuanoLix.easySuite.easyModules.easyWebsites.ConfigDAO.OpenedCharts
    {
        public OpenedCharts()
        {
        }
    }
}
