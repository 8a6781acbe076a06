using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.ChartView
{
	public class MyInventoryProjectChartView : IChartView
	{
	}
}
