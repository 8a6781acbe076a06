using System;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.PanelView
{
    public class IPanelView : Panel
    {
    }
}
