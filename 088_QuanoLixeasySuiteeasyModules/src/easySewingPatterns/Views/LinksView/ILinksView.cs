using System;
using System.Data;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.LinksView
{
    public class ILinksView : System.Windows.Forms.Panel
    {
    }
}
