using System;

namespace QuanoLix.easySuite.easyModules.zalteRex.ConfigDAO
{
	/// <summary>
	/// The chart types of the module's charts: the suite's CHARTTYPE table, read through the
	/// suite's own ChartTypes class.
	/// </summary>
	public class ChartTypes : QuanoLix.easySuite.UpdateDAO.ChartTypes
	{
	}
}
