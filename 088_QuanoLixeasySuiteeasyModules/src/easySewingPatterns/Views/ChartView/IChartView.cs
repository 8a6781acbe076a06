using System;
using System.Data;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ChartView
{
    public class IChartView : System.Windows.Forms.Form
    {
    }
}
