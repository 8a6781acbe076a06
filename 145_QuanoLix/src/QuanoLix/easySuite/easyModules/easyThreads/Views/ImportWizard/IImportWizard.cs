using System;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.ImportWizard
{
    public class IImportWizard : UserControl
    {
    }
}
