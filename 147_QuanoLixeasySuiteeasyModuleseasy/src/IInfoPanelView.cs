using System;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView
{
    public class IInfoPanelView : Panel
    {
    }
}
