using System;
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.ChartController
{
    public class IChartController
    {
        public IChartController() {}
        public IChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule) {}
    }
}
