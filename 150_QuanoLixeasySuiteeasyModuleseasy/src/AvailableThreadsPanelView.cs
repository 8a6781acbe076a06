using System;
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.PanelView
{
    public class AvailableThreadsPanelView : IPanelView
    {
        public AvailableThreadsPanelView(SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, Panel parenttoolbarpanel) {}
    }
}
